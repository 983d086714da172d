// SCRATCH (not committed): tries with screenshots.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;
using Xunit.Abstractions;

namespace NorleRio.Orion.UIOperatorTablet.Tests
{
    [Collection("Operator tablet")]
    public class TryMonitors
    {
        readonly TabletFixture _f; readonly ITestOutputHelper _out;
        public TryMonitors(TabletFixture f, ITestOutputHelper o) { _f = f; _out = o; }
        void Log(string s) { _out.WriteLine(s); Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + s); }
        void Shot(string name) { Thread.Sleep(800); Process.Start("import", "-window root /tmp/tries/" + name + ".png").WaitForExit(); }

        [Fact]
        public void TryLogout()
        {
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), TabletFixture.CoPilotSerial);
            _f.Press(() => TabletFixture.Call(tablet, "logoutButton_Click", null, EventArgs.Empty));
            LogOutForm lo = _f.WaitForm<LogOutForm>();
            Shot("l1-logout");
            _f.Run(() => TabletFixture.Call(lo, "returnButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !tablet.Visible, "tablet closed");
            Log("selection " + tablet.UserLogoutSelection + " prompts " + string.Join(" | ", _f.Prompts));
        }

        void Built(string serial, string name)
        {
            string folder = Path.Combine(_f.StandInPrinter(serial).Folder, "messages");
            File.WriteAllText(Path.Combine(folder, name + ".orion"), "x");
            Log("build: " + string.Join(";", _f.PrinterCommands(serial, "BUILD_MESSAGE " + name, "T01/01/2020 10:00:00")));
        }

        [Fact]
        public void TryPrinterMonitors()
        {
            Built(TabletFixture.CoPilotSerial, "M1");
            Built(TabletFixture.CijSerial, "M2");
            Host.Settings.OpModeMonitoredPrinters = new[] { TabletFixture.CoPilotSerial, TabletFixture.CijSerial };
            PrinterMonitorListForm list = null;
            _f.Press(() => { list = new PrinterMonitorListForm(); list.ShowDialog(_f.MainWindow); });
            list = _f.WaitForm<PrinterMonitorListForm>();
            Thread.Sleep(5000);
            Shot("p1-monitors");
            PrinterMonitorForm cp = _f.Run(() => Application.OpenForms.OfType<PrinterMonitorForm>().First(m => TabletFixture.Field<PrinterStatusModel>(m, "_printerStatusData").Printer.SerialNo == TabletFixture.CoPilotSerial));
            _f.Run(() => TabletFixture.Call(cp, "startPrintingToolStripMenuItem_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(TabletFixture.CoPilotSerial).TriggerOn, "monitor start");
            Thread.Sleep(3000);
            Shot("p2-printing");
            _f.Run(() => TabletFixture.Call(cp, "stopPrintingToolStripMenuItem_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(TabletFixture.CoPilotSerial).TriggerOn, "monitor stop");
            _f.Run(() => TabletFixture.Call(cp, "syncDateTimeToolStripMenuItem_Click", null, EventArgs.Empty));
            Thread.Sleep(2000);
            Log("time after sync: " + _f.PrinterCommands(TabletFixture.CoPilotSerial, "t")[0] + " prompts " + string.Join(" | ", _f.Prompts));
            _f.Run(() => list.Close());
        }

        [Fact]
        public void TryNodeMonitors()
        {
            Built(TabletFixture.CoPilotSerial, "M1");
            PrintNodeMonitorListForm list = null;
            _f.Press(() => { list = new PrintNodeMonitorListForm(); list.ShowDialog(_f.MainWindow); });
            list = _f.WaitForm<PrintNodeMonitorListForm>();
            Thread.Sleep(3000);
            Shot("n1-nodes");
            TreeView tree = TabletFixture.Field<TreeView>(list, "printNodesTreeView");
            _f.Run(() => { tree.SelectedNode = tree.Nodes[0]; TabletFixture.Call(list, "addPrintNodeButton_Click", null, EventArgs.Empty); });
            Thread.Sleep(4000);
            Shot("n2-added");
            _f.Run(() => TabletFixture.Call(list, "selectAllPrintersToolStripMenuItem_Click", null, EventArgs.Empty));
            _f.Run(() => TabletFixture.Call(list, "startPrintToolStripButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(TabletFixture.CoPilotSerial).TriggerOn, "node start");
            Thread.Sleep(3000);
            Shot("n3-printing");
            _f.Run(() => TabletFixture.Call(list, "stopPrintToolStripButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(TabletFixture.CoPilotSerial).TriggerOn, "node stop");
            _f.Run(() => TabletFixture.Call(list, "syncDateTimeToolStripButton_Click", null, EventArgs.Empty));
            Thread.Sleep(2000);
            Log("time after sync: " + _f.PrinterCommands(TabletFixture.CoPilotSerial, "t")[0] + " prompts " + string.Join(" | ", _f.Prompts));
        }
    }
}
