// SCRATCH (not committed): tries with screenshots.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;
using Xunit.Abstractions;

namespace NorleRio.Orion.UIOperatorTablet.Tests
{
    [Collection("Operator tablet")]
    public class TrySettings
    {
        readonly TabletFixture _f; readonly ITestOutputHelper _out;
        public TrySettings(TabletFixture f, ITestOutputHelper o) { _f = f; _out = o; }
        void Log(string s) { _out.WriteLine(s); Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + s); }
        void Shot(string name) { Thread.Sleep(800); Process.Start("import", "-window root /tmp/tries/" + name + ".png").WaitForExit(); }

        void OneKey(string serial, string key)
        {
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), serial);
            Console.Error.WriteLine("=== open " + key);
            _f.Press(() => TabletFixture.Call(tablet, "PrinterSetting", key, new object[0]));
            Thread.Sleep(5000);
            Shot("one-" + key);
            Log(key + " prompts " + string.Join(" | ", _f.Prompts));
        }

        void Sweep(string serial)
        {
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), serial);
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "settingRadioButton"), EventArgs.Empty));
            ListView list = TabletFixture.Field<ListView>(tablet, "settingListView");
            Thread.Sleep(1000);
            Shot("s-" + serial + "-list");
            string[] keys = _f.Run(() => list.Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToArray());
            Log("keys " + string.Join(";", keys));
            foreach (string key in keys)
            {
                _f.Prompts.Clear();
                _f.Press(() => TabletFixture.Call(tablet, "PrinterSetting", key, new object[0]));
                Form shown = null;
                try
                {
                    _f.WaitUntil(() => (shown = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x != tablet && x != _f.MainWindow && !(x is NorleRio.Orion.UI.OrionFormBase && x.TopLevel == false) && x.GetType().Name != "PrintNodesPanelChildForm" && x.GetType().Name != "ConnectionMonitorPanelChildForm" && x.GetType().Name != "SimplePrinterJobMonitorForm")) != null || _f.Prompts.Count > 0, key + " shown", 20);
                }
                catch (Exception ex) { Log(key + ": " + ex.Message); }
                Thread.Sleep(2500);
                Shot("s-" + serial + "-" + key);
                Log(key + ": form " + (shown == null ? "none" : shown.GetType().Name) + " prompts " + string.Join(" | ", _f.Prompts));
                // close whatever is open on top of the tablet
                for (int k = 0; k < 5; k++)
                {
                    Form top = _f.Run(() => Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.TopLevel && x != tablet && x != _f.MainWindow));
                    if (top == null) break;
                    _f.Run(() => { top.DialogResult = DialogResult.Cancel; top.Close(); });
                    Thread.Sleep(700);
                }
            }
            _f.Run(() => tablet.Close());
        }

        [Fact] public void TrySetCP() { Sweep(TabletFixture.CoPilotSerial); }
        [Fact] public void TryOne() { OneKey(TabletFixture.CoPilotSerial, Environment.GetEnvironmentVariable("KEY")); }
        [Fact] public void TrySetCIJ() { Sweep(TabletFixture.CijSerial); }
    }
}
