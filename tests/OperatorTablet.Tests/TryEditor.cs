// SCRATCH (not committed): tries with screenshots.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UIMessageEditor;
using Xunit;
using Xunit.Abstractions;

namespace NorleRio.Orion.UIOperatorTablet.Tests
{
    [Collection("Operator tablet")]
    public class TryEditor
    {
        readonly TabletFixture _f; readonly ITestOutputHelper _out;
        public TryEditor(TabletFixture f, ITestOutputHelper o) { _f = f; _out = o; }

        void Shot(string name)
        {
            Thread.Sleep(800);
            Process.Start("import", "-window root /tmp/tries/" + name + ".png").WaitForExit();
        }

        public static OperatorTabletForm Open(TabletFixture f, object ribbon, string serial)
        {
            OperatorTabletForm tablet = null;
            f.Press(() => { tablet = new OperatorTabletForm(ribbon); tablet.SetLastConnectedPrinter(null, false); tablet.ShowDialog(f.MainWindow); });
            PrinterSelectorForm sel = f.WaitForm<PrinterSelectorForm>();
            ListView list = TabletFixture.Field<ListView>(sel, "printersListView");
            f.WaitUntil(() => list.Items.Count >= 2, "printers listed", 40);
            f.Run(() => { foreach (ListViewItem i in list.Items) i.Selected = false; list.Items.Cast<ListViewItem>().First(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(x => x.Text == serial)).Selected = true; TabletFixture.Call(sel, "okButton_Click", null, EventArgs.Empty); });
            f.WaitUntil(() => TabletFixture.Field<PrinterModel>(tablet, "_printer") != null && TabletFixture.Field<System.Windows.Forms.Timer>(tablet, "mainTimer").Enabled, "connected", 60);
            return tablet;
        }

        [Fact]
        public void TryNew()
        {
            object ribbon = _f.Run(() => TabletFixture.Field<object>(new NorleRio.Orion.MainForm(), "mainRibbon"));
            OperatorTabletForm tablet = Open(_f, ribbon, TabletFixture.CoPilotSerial);
            Thread.Sleep(2000);
            _f.Press(() => TabletFixture.Call(tablet, "newMessageToolStripMenuItem_Click", null, EventArgs.Empty));
            MessageNameEditorForm name = _f.WaitForm<MessageNameEditorForm>();
            Shot("e1-name");
            _f.Run(() => { foreach (var fi in name.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)) _out.WriteLine("field " + fi.Name + " " + fi.FieldType.Name); });
        }
    }
}
