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
    public class TryApply
    {
        readonly TabletFixture _f; readonly ITestOutputHelper _out;
        public TryApply(TabletFixture f, ITestOutputHelper o) { _f = f; _out = o; }
        void Log(string s) { _out.WriteLine(s); Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + s); }
        void Shot(string name) { Thread.Sleep(800); Process.Start("import", "-window root /tmp/tries/" + name + ".png").WaitForExit(); }

        void Apply(OperatorTabletForm tablet, string serial, string key, Action<IPrinterSettingPanel> set)
        {
            _f.Prompts.Clear();
            _f.Press(() => TabletFixture.Call(tablet, "PrinterSetting", key, new object[0]));
            PrinterSettingContainerForm c = _f.WaitForm<PrinterSettingContainerForm>();
            Thread.Sleep(2500);
            IPrinterSettingPanel panel = TabletFixture.Field<IPrinterSettingPanel>(c, "_settingPanel");
            _f.Run(() => set(panel));
            Shot("a-" + serial + "-" + key);
            _f.Run(() => TabletFixture.Call(c, "okButton_Click", null, EventArgs.Empty));
            try { _f.WaitUntil(() => !c.Visible, key + " closed", 20); }
            catch (Exception ex) { Log(key + ": " + ex.Message); Shot("a-" + serial + "-" + key + "-stuck"); _f.Run(() => c.Close()); }
            Thread.Sleep(500);
            Log(key + " prompts: " + string.Join(" | ", _f.Prompts));
        }

        [Fact]
        public void TryApplyCP()
        {
            string sn = TabletFixture.CoPilotSerial;
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), sn);
            Log("before: " + string.Join(" ; ", _f.PrinterCommands(sn, "ENCODER=QUERY", "GET_PRINT_DIRECTION", "GET_PRINT_DELAY", "GET_STATIC_IP", "o", "GET_REPEAT_TRIGGER", "t")));
            Apply(tablet, sn, "ENCODER", p => TabletFixture.Field<RadioButton>(p, "encoderOnRadioButton").Checked = true);
            Apply(tablet, sn, "DIRECTION", p => TabletFixture.Field<RadioButton>(p, "rtl1RadioButton").Checked = true);
            Apply(tablet, sn, "DELAY", p => TabletFixture.Field<NorleRio.Orion.UI.UcMeasureUnit>(p, "head1DelayMeasureUnit").InchesValue = 2.5);
            Apply(tablet, sn, "NETSTATICIP", p => { TabletFixture.Field<IPAddressControlLib.IPAddressControl>(p, "subnetMaskAddressControl").Text = "255.255.0.0"; TabletFixture.Field<IPAddressControlLib.IPAddressControl>(p, "gatewayAddressControl").Text = "127.0.0.254"; });
            _f.PrinterCommands(sn, "O50 0");
            Apply(tablet, sn, "RESETINKLEVEL", p => TabletFixture.Field<CheckBox>(p, "head1CheckBox").Checked = true);
            Apply(tablet, sn, "REPEATTRIGGER", p => TabletFixture.Field<RadioButton>(p, "manualRadioButton").Checked = true);
            Apply(tablet, sn, "DATETIME", p => { });
            Log("after: " + string.Join(" ; ", _f.PrinterCommands(sn, "ENCODER=QUERY", "GET_PRINT_DIRECTION", "GET_PRINT_DELAY", "GET_STATIC_IP", "o", "GET_REPEAT_TRIGGER", "t")));
        }

        [Fact]
        public void TryApplyCIJ()
        {
            string sn = TabletFixture.CijSerial;
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), sn);
            Log("before: " + string.Join(" ; ", _f.PrinterCommands(sn, "CIJ_PRINTPARAM_GET", "CIJ_SYSTEMPARAM_GET")));
            Apply(tablet, sn, "CIJTRIGGER", p => TabletFixture.Field<NumericUpDown>(p, "printsPerTriggerNumericUpDown").Value = 3);
            Apply(tablet, sn, "CIJSYSTEM", p => TabletFixture.Field<NumericUpDown>(p, "viscosityNumericUpDown").Value = 70);
            Log("after: " + string.Join(" ; ", _f.PrinterCommands(sn, "CIJ_PRINTPARAM_GET", "CIJ_SYSTEMPARAM_GET")));
        }
    }
}
