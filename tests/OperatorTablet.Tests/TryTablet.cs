// SCRATCH (not committed): tries with screenshots.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;
using Xunit.Abstractions;

namespace NorleRio.Orion.UIOperatorTablet.Tests
{
    [Collection("Operator tablet")]
    public class TryTablet
    {
        readonly TabletFixture _f; readonly ITestOutputHelper _out;
        public TryTablet(TabletFixture f, ITestOutputHelper o) { _f = f; _out = o; }

        void Shot(string name)
        {
            Thread.Sleep(800);
            Process.Start("import", "-window root /tmp/tries/" + name + ".png").WaitForExit();
        }

        [Fact]
        public void Try1()
        {
            OperatorTabletForm tablet = null;
            _f.Press(() => { tablet = new OperatorTabletForm(new C1.Win.C1Ribbon.C1Ribbon()); tablet.SetLastConnectedPrinter(null, false); tablet.ShowDialog(_f.MainWindow); });
            PrinterSelectorForm sel = _f.WaitForm<PrinterSelectorForm>();
            Shot("01-selector");
            _f.Run(() => TabletFixture.Call(sel, "refreshButton_Click", null, EventArgs.Empty));
            ListView list = TabletFixture.Field<ListView>(sel, "printersListView");
            try { _f.WaitUntil(() => list.Items.Count >= 2, "printers listed", 40); } finally { Shot("02-selector-list"); }
            _f.Run(() => { foreach (ListViewItem i in list.Items) _out.WriteLine(string.Join(" | ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))); });
            _f.Run(() => { list.Items[0].Selected = true; TabletFixture.Call(sel, "okButton_Click", null, EventArgs.Empty); });
            Thread.Sleep(8000);
            Shot("03-tablet");
            _out.WriteLine("prompts: " + string.Join(" | ", _f.Prompts));
        }
    }
}
