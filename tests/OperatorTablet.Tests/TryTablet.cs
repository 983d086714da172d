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
        public void Try2()
        {
            Form a = null, b = null;
            _f.Press(() => {
                a = new Form { Text = "A" };
                a.Shown += (s, e) => {
                    b = new Form { Text = "B", ControlBox = false, ShowInTaskbar = false, MinimizeBox = false, MaximizeBox = false };
                    var t = new System.Windows.Forms.Timer { Interval = 500 };
                    t.Tick += (x, y) => { _out.WriteLine("closing B"); b.Close(); };
                    b.Shown += (x, y) => t.Start();
                    b.ShowDialog(a);
                    _out.WriteLine("B returned");
                    t.Stop();
                };
                a.ShowDialog(_f.MainWindow);
            });
            Thread.Sleep(4000);
            _f.Run(() => _out.WriteLine("B visible=" + (b != null && b.Visible)));
            _f.Run(() => a.Close());
        }

        [Fact]
        public void Try1()
        {
            AppDomain.CurrentDomain.FirstChanceException += (s, e) => { if (e.Exception is NullReferenceException || e.Exception is InvalidCastException || e.Exception is IndexOutOfRangeException) Console.Error.WriteLine("FCE: " + e.Exception + "\n----");  };
            OperatorTabletForm tablet = null;
            _f.Press(() => { tablet = new OperatorTabletForm(new C1.Win.C1Ribbon.C1Ribbon()); tablet.SetLastConnectedPrinter(null, false); tablet.ShowDialog(_f.MainWindow); });
            PrinterSelectorForm sel = _f.WaitForm<PrinterSelectorForm>();
            Shot("01-selector");
            _f.Run(() => TabletFixture.Call(sel, "refreshButton_Click", null, EventArgs.Empty));
            ListView list = TabletFixture.Field<ListView>(sel, "printersListView");
            try { _f.WaitUntil(() => list.Items.Count >= 2, "printers listed", 40); } finally { Shot("02-selector-list"); }
            _f.Run(() => { foreach (ListViewItem i in list.Items) _out.WriteLine(string.Join(" | ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))); });
            _f.Run(() => { foreach (ListViewItem i in list.Items) i.Selected = false; list.Items.Cast<ListViewItem>().First(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(x => x.Text == TabletFixture.CoPilotSerial)).Selected = true; TabletFixture.Call(sel, "okButton_Click", null, EventArgs.Empty); });
            Thread.Sleep(8000);
            Shot("03-tablet");
            _f.Run(() => { foreach (Form fm in Application.OpenForms) _out.WriteLine("form " + fm.GetType().Name + " visible=" + fm.Visible + " " + fm.Bounds); });
            _f.Run(() => { foreach (Form fm in Application.OpenForms) if (fm.GetType().Name == "SimplePrinterJobMonitorForm") { _out.WriteLine("ok=" + TabletFixture.Field<bool>(fm, "_okToClose") + " timer=" + TabletFixture.Field<System.Windows.Forms.Timer>(fm, "closeTimer").Enabled + " modal=" + fm.Modal); var t = TabletFixture.Field<System.Windows.Forms.Timer>(fm, "closeTimer"); t.Tick += (a, b) => _out.WriteLine("tick"); fm.FormClosing += (a, b) => _out.WriteLine("formclosing cancel=" + b.Cancel + " reason=" + b.CloseReason); fm.FormClosed += (a, b) => _out.WriteLine("formclosed"); foreach (var fi in typeof(Form).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)) if (fi.FieldType == typeof(bool)) _out.WriteLine("  " + fi.Name + "=" + fi.GetValue(fm)); _out.WriteLine("enabled=" + fm.Enabled + " dr=" + fm.DialogResult + " disposed=" + fm.IsDisposed + " handle=" + fm.IsHandleCreated); } });
            Thread.Sleep(1000);
            _f.Run(() => _out.WriteLine("STACK " + Environment.StackTrace));
            _f.Run(() => { foreach (Form fm in Application.OpenForms.Cast<Form>().ToList()) if (fm.GetType().Name == "SimplePrinterJobMonitorForm") { fm.Close(); _out.WriteLine("after close visible=" + fm.Visible); } });
            _f.Run(() => tablet.Refresh());
            Thread.Sleep(3000);
            Shot("04-tablet");
            _out.WriteLine("prompts: " + string.Join(" | ", _f.Prompts));
        }
    }
}
