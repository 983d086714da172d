// SCRATCH (not committed): tries with screenshots.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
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
    public class TryMessages
    {
        readonly TabletFixture _f; readonly ITestOutputHelper _out;
        public TryMessages(TabletFixture f, ITestOutputHelper o) { _f = f; _out = o; }

        void Log(string s) { _out.WriteLine(s); Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + s); }
        void Shot(string name)
        {
            Thread.Sleep(1000);
            Process.Start("import", "-window root /tmp/tries/" + name + ".png").WaitForExit();
        }

        /// <summary>A message made in Orion (text + a user-data text) saved and sent to the printer.</summary>
        string MakeMessage(PrinterModel printer, string name, bool counter = false)
        {
            return _f.Run(() =>
            {
                PrintNodeModel node = new PrintNodeModel();
                node.SubstrateType = SubstrateTypeManager.SubstrateTypes[0];
                node.AddSubstrate(SubstrateSurfaceEnum.Front, 15, 6);
                for (int i = 0; i < printer.Printheads.Count; i++) node.Substrates[0].AddPrinthead(printer.Printheads[i], 0, i);
                MessageModel msg = new MessageModel();
                msg.NewMessage(node, name);
                MessageModel.PrintheadData head = msg.GetPrintheadData(printer.Printheads[0]);
                IFont font = Host.FontManagerInstance.GetTrueTypeFont("DejaVu Sans");
                TextElementModel text = new TextElementModel(head);
                text.SetFontData(Host.FontManagerInstance.CreateFontData(font, 40));
                text.Data = "LOT";
                text.Location = new Point(10, 10);
                head.AddElement(text, false);
                TextElementModel user = new TextElementModel(head);
                user.SetFontData(Host.FontManagerInstance.CreateFontData(font, 40));
                user.Data = "0000";
                user.ElementType = ElementTypeEnum.UserData;
                user.UserDataPrompt = "Batch";
                user.UserDataLength = 8;
                user.Location = new Point(150, 10);
                head.AddElement(user, false);
                if (counter)
                {
                    CounterElementModel c = new CounterElementModel(head);
                    c.SetFontData(Host.FontManagerInstance.CreateFontData(font, 40));
                    c.Location = new Point(300, 10);
                    head.AddElement(c, false);
                }
                string file = Host.GetTempFolder() + name + ".orion";
                msg.SaveAsFile(file);
                msg.Close();
                return file;
            });
        }

        [Fact]
        public void TryMsg()
        {
            Log("start");
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), TabletFixture.CoPilotSerial);
            PrinterModel printer = TabletFixture.Field<PrinterModel>(tablet, "_printer");
            Log("connected");
            string file = MakeMessage(printer, "Label");
            Log("message file " + file + " " + new FileInfo(file).Length);
            bool up = _f.Run(() => Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(tablet, printer, "Upload", "Upload", PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, new[] { file, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + "Label.orion" }));
            Log("uploaded " + up + " files: " + string.Join(",", Directory.GetFiles(Path.Combine(_f.StandInPrinter(TabletFixture.CoPilotSerial).Folder, "messages")).Select(Path.GetFileName)));
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "messageRadioButton"), EventArgs.Empty));
            ListView list = TabletFixture.Field<ListView>(tablet, "messageListView");
            try { _f.WaitUntil(() => list.Items.Count > 0, "message list"); } finally { Shot("m1-list"); Log("prompts " + string.Join(" | ", _f.Prompts)); }
            _f.Run(() => { list.Items[0].Selected = true; });
            _f.Press(() => TabletFixture.Call(tablet, "printMessageButton_Click", null, EventArgs.Empty));
            UserDataForm ud = _f.WaitForm<UserDataForm>();
            Shot("m2-userdata");
            _f.Run(() => { TabletFixture.Field<TextBox>(ud, "inputTextBox1").Text = "B1234"; TabletFixture.Call(ud, "okButton_Click", null, EventArgs.Empty); });
            try { _f.WaitUntil(() => _f.StandInPrinter(TabletFixture.CoPilotSerial).LastBuiltMessage == "Label", "built"); } finally { Shot("m3-after-ud"); Log("prompts " + string.Join(" | ", _f.Prompts)); }
            _f.WaitUntil(() => (string)TabletFixture.Call(tablet, "GetPrintingMessage") == "Label", "printing message", 20);
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "homeRadioButton"), EventArgs.Empty));
            Thread.Sleep(4000);
            Shot("m4-home");
            string msgFile = Path.Combine(_f.StandInPrinter(TabletFixture.CoPilotSerial).Folder, "messages", "Label.orion");
            Log("printer message has B1234: " + ZipHas(msgFile, "B1234"));
            _f.Run(() => TabletFixture.Call(tablet, "startPrintButton_Click", null, EventArgs.Empty));
            try { _f.WaitUntil(() => _f.StandInPrinter(TabletFixture.CoPilotSerial).TriggerOn, "trigger on"); } finally { Shot("m5-printing"); Log("prompts " + string.Join(" | ", _f.Prompts)); }
            Thread.Sleep(3000);
            Shot("m6-printing2");
            _f.Run(() => TabletFixture.Call(tablet, "stopPrintButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(TabletFixture.CoPilotSerial).TriggerOn, "trigger off");
            Thread.Sleep(2000);
            Shot("m7-stopped");
            Log("prompts " + string.Join(" | ", _f.Prompts));
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "messageRadioButton"), EventArgs.Empty));
            _f.WaitUntil(() => list.Items.Count > 0, "message list");
            _f.Run(() => { list.Items[0].Selected = true; });
            _f.Press(() => TabletFixture.Call(tablet, "previewMessageButton_Click", null, EventArgs.Empty));
            MessagePreviewForm pv = _f.WaitForm<MessagePreviewForm>();
            Shot("m8-preview");
            _f.Run(() => pv.Close());
            // export with Shift held (folder instead of a USB drive)
            string usb = Path.Combine(_f.Folder, "usb");
            Directory.CreateDirectory(usb);
            Host.Settings.MessageExportFolder = usb;
            Process.Start("xdotool", "keydown shift").WaitForExit();
            _f.Press(() => TabletFixture.Call(tablet, "exportMessageButton_Click", null, EventArgs.Empty));
            ExportMessagesSelectorForm ex = _f.WaitForm<ExportMessagesSelectorForm>();
            Shot("m9-export-select");
            _f.Run(() => TabletFixture.Call(ex, "okButton_Click", null, EventArgs.Empty));
            PickFolder(usb);
            Process.Start("xdotool", "keyup shift").WaitForExit();
            _f.WaitUntil(() => _f.Prompts.Any(x => x.Contains("exported")), "export done");
            Log("prompts " + string.Join(" | ", _f.Prompts));
            Log("usb: " + string.Join(",", Directory.GetFiles(usb, "*", SearchOption.AllDirectories)));
            // delete a second message
            string file2 = MakeMessage(printer, "Other");
            _f.Run(() => Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(tablet, printer, "Upload", "Upload", PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, new[] { file2, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + "Other.orion" }));
            _f.Run(() => TabletFixture.Call(tablet, "ReloadMessageList"));
            _f.WaitUntil(() => list.Items.Count == 2, "two messages");
            _f.Run(() => { foreach (ListViewItem it in list.Items) it.Selected = it.Text.Contains("Other"); });
            _f.Press(() => TabletFixture.Call(tablet, "deleteMessageButton_Click", null, EventArgs.Empty));
            ExportMessagesSelectorForm del = _f.WaitForm<ExportMessagesSelectorForm>();
            Shot("m11-delete-select");
            _f.Run(() => TabletFixture.Call(del, "okButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !File.Exists(Path.Combine(_f.StandInPrinter(TabletFixture.CoPilotSerial).Folder, "messages", "Other.orion")), "deleted");
            _f.WaitUntil(() => list.Items.Count == 1, "one message");
            Shot("m12-deleted");
            // import Label back under another name: remove it from the printer first
            File.Delete(msgFile);
            _f.Run(() => TabletFixture.Call(tablet, "ReloadMessageList"));
            _f.WaitUntil(() => list.Items.Count == 0, "no messages");
            Process.Start("xdotool", "keydown shift").WaitForExit();
            _f.Press(() => TabletFixture.Call(tablet, "importMessageButton_Click", null, EventArgs.Empty));
            PickFolder(usb);
            Process.Start("xdotool", "keyup shift").WaitForExit();
            ImportMessagesSelectorForm imp = _f.WaitForm<ImportMessagesSelectorForm>();
            Shot("m13-import-select");
            _f.Run(() => TabletFixture.Call(imp, "okButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => File.Exists(msgFile), "imported");
            _f.WaitUntil(() => list.Items.Count == 1, "imported listed");
            Shot("m14-imported");
            Log("prompts " + string.Join(" | ", _f.Prompts));

        }

        [Fact]
        public void TryCounters()
        {
            string sn = TabletFixture.CoPilotSerial;
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), sn);
            PrinterModel printer = TabletFixture.Field<PrinterModel>(tablet, "_printer");
            string file = MakeMessage(printer, "Count", true);
            _f.Run(() => Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(tablet, printer, "Upload", "Upload", PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, new[] { file, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + "Count.orion" }));
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "messageRadioButton"), EventArgs.Empty));
            ListView list = TabletFixture.Field<ListView>(tablet, "messageListView");
            _f.WaitUntil(() => list.Items.Count > 0, "message list");
            _f.Run(() => { list.Items[0].Selected = true; });
            _f.Press(() => TabletFixture.Call(tablet, "printMessageButton_Click", null, EventArgs.Empty));
            UserDataForm ud = _f.WaitForm<UserDataForm>();
            _f.Run(() => TabletFixture.Call(ud, "okButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(sn).LastBuiltMessage == "Count", "built");
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "homeRadioButton"), EventArgs.Empty));
            Thread.Sleep(2000);
            _f.Run(() => TabletFixture.Call(tablet, "startPrintButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(sn).ProductionCounter >= 3, "3 prints");
            _f.Run(() => TabletFixture.Call(tablet, "stopPrintButton_Click", null, EventArgs.Empty));
            Log("printer: " + string.Join(" ; ", _f.PrinterCommands(sn, "GET_ACTIVE_COUNTERS 1", "GET_COUNTER_INFO 1 1")));
            Thread.Sleep(3000);
            // counters panel
            _f.Prompts.Clear();
            _f.Press(() => TabletFixture.Call(tablet, "PrinterSetting", "COUNTERS", new object[0]));
            PrinterSettingContainerForm c = _f.WaitForm<PrinterSettingContainerForm>();
            Thread.Sleep(2500);
            Shot("k1-counters");
            IPrinterSettingPanel panel = TabletFixture.Field<IPrinterSettingPanel>(c, "_settingPanel");
            _f.Run(() => { TabletFixture.Field<NumericUpDown>(panel, "valueNumericUpDown").Value = 500; });
            _f.Run(() => TabletFixture.Call(c, "okButton_Click", null, EventArgs.Empty));
            Thread.Sleep(3000);
            Log("prompts " + string.Join(" | ", _f.Prompts));
            Log("printer: " + string.Join(" ; ", _f.PrinterCommands(sn, "GET_COUNTER_INFO 1 1")));
            // counter info on the message tab
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "messageRadioButton"), EventArgs.Empty));
            _f.Run(() => { list.Items[0].Selected = true; });
            _f.Prompts.Clear();
            _f.Answers.Enqueue(DialogResult.OK);
            _f.Press(() => TabletFixture.Call(tablet, "counterInfoButton_Click", null, EventArgs.Empty));
            Thread.Sleep(2000);
            Log("counter info: " + string.Join(" | ", _f.Prompts));
        }

        [Fact]
        public void TryCounterFile()
        {
            PrinterModel printer = _f.Printer(TabletFixture.CoPilotSerial);
            string file = _f.Run(() =>
            {
                PrintNodeModel node = new PrintNodeModel();
                node.SubstrateType = SubstrateTypeManager.SubstrateTypes[0];
                node.AddSubstrate(SubstrateSurfaceEnum.Front, 15, 6);
                node.Substrates[0].AddPrinthead(printer.Printheads[0], 0, 0);
                MessageModel msg = new MessageModel();
                msg.NewMessage(node, "Count");
                MessageModel.PrintheadData head = msg.GetPrintheadData(printer.Printheads[0]);
                IFont font = Host.FontManagerInstance.GetTrueTypeFont("DejaVu Sans");
                CounterElementModel c = new CounterElementModel(head);
                c.SetFontData(Host.FontManagerInstance.CreateFontData(font, 40));
                c.Location = new Point(10, 10);
                head.AddElement(c, false);
                string f = Host.GetTempFolder() + "Count.orion";
                msg.SaveAsFile(f);
                msg.Close();
                return f;
            });
            using (var z = System.IO.Compression.ZipFile.OpenRead(file))
                foreach (var e in z.Entries) { Log("ENTRY " + e.FullName); if (e.FullName.EndsWith(".xml") || e.FullName.EndsWith(".msg") || !e.FullName.Contains(".")) using (var r = new StreamReader(e.Open())) Log(r.ReadToEnd()); }
        }

        [Fact]
        public void TryCij()
        {
            string sn = TabletFixture.CijSerial;
            OperatorTabletForm tablet = TryEditor.Open(_f, new C1.Win.C1Ribbon.C1Ribbon(), sn);
            PrinterModel printer = TabletFixture.Field<PrinterModel>(tablet, "_printer");
            string file = MakeMessage(printer, "Cij1");
            _f.Run(() => Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(tablet, printer, "Upload", "Upload", PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, new[] { file, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + "Cij1.orion" }));
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "messageRadioButton"), EventArgs.Empty));
            ListView list = TabletFixture.Field<ListView>(tablet, "messageListView");
            _f.WaitUntil(() => list.Items.Count > 0, "message list");
            _f.Run(() => { list.Items[0].Selected = true; });
            _f.Press(() => TabletFixture.Call(tablet, "printMessageButton_Click", null, EventArgs.Empty));
            UserDataForm ud = _f.WaitForm<UserDataForm>();
            _f.Run(() => { TabletFixture.Field<TextBox>(ud, "inputTextBox1").Text = "C77"; TabletFixture.Call(ud, "okButton_Click", null, EventArgs.Empty); });
            _f.WaitUntil(() => _f.StandInPrinter(sn).LastBuiltMessage == "Cij1", "built");
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "homeRadioButton"), EventArgs.Empty));
            Thread.Sleep(3000);
            Shot("c1-home");
            _f.Press(() => TabletFixture.Call(tablet, "startJettingButton_Click", null, EventArgs.Empty));
            Thread.Sleep(1200);
            Shot("c2-jetting");
            _f.WaitUntil(() => _f.PrinterCommands(sn, "CIJ_INKJETTING_STATUS")[0].EndsWith(" 2"), "jetting");
            Thread.Sleep(4000);
            Shot("c3-jetting-done");
            Log("prompts " + string.Join(" | ", _f.Prompts));
            _f.Press(() => TabletFixture.Call(tablet, "startPrintButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(sn).TriggerOn, "cij printing");
            Thread.Sleep(3000);
            Shot("c4-printing");
            _f.Run(() => TabletFixture.Call(tablet, "stopPrintButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(sn).TriggerOn, "cij stopped");
            _f.Press(() => TabletFixture.Call(tablet, "stopJettingButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.PrinterCommands(sn, "CIJ_INKJETTING_STATUS")[0].EndsWith(" 3"), "jet stopped");
            Thread.Sleep(4000);
            Shot("c5-jet-stopped");
            Log("prompts " + string.Join(" | ", _f.Prompts));
            // ink low: alarm
            _f.PrinterCommands(sn, "O5 0");
            Thread.Sleep(6000);
            Shot("c6-alarm");
            _f.Press(() => TabletFixture.Call(tablet, "alarmLogButton_Click", null, EventArgs.Empty));
            Thread.Sleep(4000);
            Shot("c7-alarmlog");
            Log("prompts " + string.Join(" | ", _f.Prompts));
        }

        void PickFolder(string path)
        {
            Form dlg = null;
            _f.WaitUntil(() => (dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")) != null, "folder dialog");
            _f.Run(() =>
            {
                var owner = (FolderBrowserDialog)typeof(CommonDialog).GetNestedType("DialogForm", System.Reflection.BindingFlags.NonPublic).GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dlg);
                owner.SelectedPath = path;
                All(dlg).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }
        static bool ZipHas(string file, string text)
        {
            using (var z = System.IO.Compression.ZipFile.OpenRead(file))
                foreach (var e in z.Entries) using (var r = new StreamReader(e.Open())) if (r.ReadToEnd().Contains(text)) return true;
            return false;
        }
        static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; } }
    }
}
