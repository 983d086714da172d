using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using MessageEditorContainerForm = NorleRio.Orion.UIMessageEditor.MessageEditorContainerForm;
using MessageNameEditorForm = NorleRio.Orion.UIMessageEditor.MessageNameEditorForm;
using ElementPropertyChildFormBase = NorleRio.Orion.UIMessageEditor.ElementPropertyChildFormBase;
using ElementPropertyDateTimeChildForm = NorleRio.Orion.UIMessageEditor.ElementPropertyDateTimeChildForm;
using Xunit;

namespace NorleRio.Orion.UIOperatorTablet.Tests
{
    /// <summary>The operator tablet's jobs, run through its own buttons against the printer stand-ins.</summary>
    [Collection("Operator tablet")]
    public class TabletTests
    {
        private readonly TabletFixture _f;

        public TabletTests(TabletFixture fixture)
        {
            _f = fixture;
        }

        [Fact]
        public void PickedPrintersAreConnectedAndEachOfTheirSettingPanelsOpens()
        {
            // The CoPilot's panels, then the CIJ printer's own; AUTODATA needs a printing message with auto data,
            // SAVEMSG and INFORMATION open no setting panel.
            string[] coPilotSettings = _f.Printer(TabletFixture.CoPilotSerial).GetSupportedSettings().ToArray();
            // The CoPilot pass runs first, so the CIJ pass can skip the panels it shares with the
            // CoPilot.
            foreach (string serial in new[] { TabletFixture.CoPilotSerial, TabletFixture.CijSerial })
            {
                // Each printer gets its own tablet, closed at the end of its pass before the next
                // one opens.
                OperatorTabletForm tablet = _f.OpenTablet(serial);
                _f.ShowPage(tablet, "settingRadioButton");
                // The setting keys are the Tag of each list item, read in list order, and
                // Assert.Equal compares them as a sequence, so the tablet must list the printer's
                // supported settings in the same order.
                string[] settings = _f.Run(() => TabletFixture.Field<ListView>(tablet, "settingListView").Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToArray());
                Assert.Equal(_f.Printer(serial).GetSupportedSettings(), settings);
                // Each panel opens with what it read from the printer (the diagnostic panel reads nothing and is usable at once).
                foreach (string key in settings.Except(serial == TabletFixture.CijSerial ? coPilotSettings : new[] { "AUTODATA", "SAVEMSG", "INFORMATION" }))
                {
                    IPrinterSettingPanel panel;
                    // OpenSetting gives back the container form and, through the out argument, the
                    // panel inside it; only the container is needed here.
                    PrinterSettingContainerForm container = _f.OpenSetting(tablet, key, out panel);
                    _f.Run(() => container.Close());
                    // Waiting until the container is hidden keeps the next panel from opening
                    // while this one is still closing.
                    _f.WaitUntil(() => !container.Visible, key + " closed");
                }
                // No closed panel stays on the printer's status updates (the job thread would call into it and die).
                Delegate updated = (Delegate)typeof(PrinterConnectionModel).GetField("PrinterStatusDataUpdatedHandler",
                    BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_f.Printer(serial).PrinterConnection);
                Assert.DoesNotContain(updated.GetInvocationList(), h => h.Target is Control && ((Control)h.Target).IsDisposed);
                _f.CloseTablet(tablet);
            }
        }

        [Fact]
        public void MessageIsSetPrintingWithTheUserDataTheOperatorEnters()
        {
            // The message is put on the printer first, so the tablet's message list shows it when
            // the tablet opens.
            _f.SendMessage(TabletFixture.CoPilotSerial, "Batch");
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            _f.SelectMessage(tablet, "Batch");
            // The test expects the print button to ask for user data through a UserDataForm before
            // the message is set printing.
            _f.Press(() => TabletFixture.Call(tablet, "printMessageButton_Click", null, EventArgs.Empty));
            UserDataForm userData = _f.WaitForm<UserDataForm>();
            _f.Run(() =>
            {
                // The first input box takes the operator's text, and the OK click hands it on to
                // the print.
                TabletFixture.Field<TextBox>(userData, "inputTextBox1").Text = "B1234";
                TabletFixture.Call(userData, "okButton_Click", null, EventArgs.Empty);
            });
            _f.WaitUntil(() => (string)TabletFixture.Call(tablet, "GetPrintingMessage") == "Batch", "the printing message");
            Assert.Equal("Batch", _f.StandInPrinter(TabletFixture.CoPilotSerial).LastBuiltMessage);
            // The entered text has to reach the message file stored on the printer, not only the
            // tablet's screen.
            Assert.True(TabletFixture.MessageHolds(_f.PrinterMessageFile(TabletFixture.CoPilotSerial, "Batch"), "B1234"));
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void PreviewShowsThePictureOfTheMessage()
        {
            _f.SendMessage(TabletFixture.CoPilotSerial, "Look");
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            _f.SelectMessage(tablet, "Look");
            _f.Press(() => TabletFixture.Call(tablet, "previewMessageButton_Click", null, EventArgs.Empty));
            MessagePreviewForm preview = _f.WaitForm<MessagePreviewForm>();
            // A non-null Image in the preview box means a picture of the message was rendered; it
            // is read through Run like the other form reads.
            Assert.NotNull(_f.Run(() => TabletFixture.Field<PictureBox>(preview, "previewPictureBox").Image));
            _f.Run(() => preview.Close());
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void SelectedMessageIsDeletedFromThePrinter()
        {
            _f.SendMessage(TabletFixture.CoPilotSerial, "Old");
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            _f.SelectMessage(tablet, "Old");
            _f.Press(() => TabletFixture.Call(tablet, "deleteMessageButton_Click", null, EventArgs.Empty));
            // The delete button brings up the same selector form used for export; its OK click
            // confirms the selected message.
            ExportMessagesSelectorForm selector = _f.WaitForm<ExportMessagesSelectorForm>();
            _f.Run(() => TabletFixture.Call(selector, "okButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !File.Exists(_f.PrinterMessageFile(TabletFixture.CoPilotSerial, "Old")), "the message deleted");
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void MessagesAreExportedToAndImportedFromAUsbFolder()
        {
            // The export target is a plain folder under the fixture's folder, standing in for a
            // USB drive.
            string usb = Path.Combine(_f.Folder, "usb");
            Directory.CreateDirectory(usb);
            _f.SendMessage(TabletFixture.CoPilotSerial, "Carry");
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            _f.SelectMessage(tablet, "Carry");
            // Holding Shift picks a folder instead of a USB drive (none are found under Mono).
            TabletFixture.HoldShift(true);
            _f.Press(() => TabletFixture.Call(tablet, "exportMessageButton_Click", null, EventArgs.Empty));
            ExportMessagesSelectorForm selector = _f.WaitForm<ExportMessagesSelectorForm>();
            _f.Run(() => TabletFixture.Call(selector, "okButton_Click", null, EventArgs.Empty));
            _f.PickFolder(usb);
            // The export is expected under a NorleRio, Orion, Messages folder chain, in a
            // subfolder for the printer, as a .orion file named after the message.
            string exported = Path.Combine(usb, "NorleRio", "Orion", "Messages", "COPILOT_256", "Carry.orion");
            _f.WaitUntil(() => File.Exists(exported), "the export");

            string onPrinter = _f.PrinterMessageFile(TabletFixture.CoPilotSerial, "Carry");
            // Removing the printer's copy means the import can only pass by writing the file back.
            File.Delete(onPrinter);
            // Reloading drops the deleted message from the tablet's list before the import runs.
            _f.Run(() => TabletFixture.Call(tablet, "ReloadMessageList"));
            _f.Press(() => TabletFixture.Call(tablet, "importMessageButton_Click", null, EventArgs.Empty));
            _f.PickFolder(usb);
            // Shift is released only after the import folder is picked, because both folder picks
            // depend on it being held.
            TabletFixture.HoldShift(false);
            ImportMessagesSelectorForm import = _f.WaitForm<ImportMessagesSelectorForm>();
            _f.Run(() => TabletFixture.Call(import, "okButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => File.Exists(onPrinter), "the import");
            // A byte-for-byte match shows the export and import round trip changes nothing in the
            // message file.
            Assert.Equal(File.ReadAllBytes(exported), File.ReadAllBytes(onPrinter));
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void NewAndEditedMessagesAreSavedToThePrinterFromTheMessageEditor()
        {
            // The tablet is opened with the ribbon of a freshly made MainForm, created through
            // Run, for the new and edit menu items used below.
            object ribbon = _f.Run(() => TabletFixture.Field<object>(new MainForm(), "mainRibbon"));
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial, ribbon);
            _f.Press(() => TabletFixture.Call(tablet, "newMessageToolStripMenuItem_Click", null, EventArgs.Empty));
            MessageNameEditorForm name = _f.WaitForm<MessageNameEditorForm>();
            _f.Run(() =>
            {
                TabletFixture.Field<TextBox>(name, "messageNameTextBox").Text = "Fresh";
                TabletFixture.Call(name, "okButton_Click", null, EventArgs.Empty);
            });
            MessageEditorContainerForm editor = _f.WaitForm<MessageEditorContainerForm>();
            _f.Run(() =>
            {
                // Adding a text element makes it the editor's active element, which is what
                // GetActiveElement returns next.
                TabletFixture.Call(editor, "ribbonButton_Element_Text_Click", null, EventArgs.Empty);
                TabletFixture.Field<MessageEditorForm>(editor, "_editor").GetActiveElement().Data = "HELLO 123";
                // Save writes the document to the printer, and the editor is closed in the same
                // Run.
                TabletFixture.Call(editor, "ribbonButton_File_Save_Click", null, EventArgs.Empty);
                editor.Close();
            });
            string onPrinter = _f.PrinterMessageFile(TabletFixture.CoPilotSerial, "Fresh");
            // The file is checked without waiting, so the save must have reached the printer file
            // by the time the save handler returns.
            Assert.True(TabletFixture.MessageHolds(onPrinter, "HELLO 123"));

            _f.SelectMessage(tablet, "Fresh");
            // Editing the selected message reopens it from the printer in a new editor container.
            _f.Press(() => TabletFixture.Call(tablet, "editMesageToolStripMenuItem_Click", null, EventArgs.Empty));
            editor = _f.WaitForm<MessageEditorContainerForm>();
            _f.Run(() =>
            {
                MessageModel message = TabletFixture.Field<MessageEditorForm>(editor, "_editor").GetDocument();
                // Single throws unless the first printer data's first printhead holds exactly one
                // text element, the one added above.
                message.PrintersData[0].PrintheadData[0].GetElementList().OfType<TextElementModel>().Single().Data = "EDITED 456";
                TabletFixture.Call(editor, "ribbonButton_File_Save_Click", null, EventArgs.Empty);
                editor.Close();
            });
            // The same file path is checked again, so the edit overwrites the saved message
            // instead of making a new one.
            Assert.True(TabletFixture.MessageHolds(onPrinter, "EDITED 456"));
            _f.CloseTablet(tablet);
        }

        /// <summary>
        /// A date element with a month offset: the day the user picks in the day offset's calendar of its property
        /// dialog is the date printed (today plus the day offset, then the month offset).
        /// </summary>
        [Fact]
        public void DateElementPrintsTheDayPickedInItsPropertiesBesideAMonthOffset()
        {
            object ribbon = _f.Run(() => TabletFixture.Field<object>(new MainForm(), "mainRibbon"));
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial, ribbon);
            _f.Press(() => TabletFixture.Call(tablet, "newMessageToolStripMenuItem_Click", null, EventArgs.Empty));
            MessageNameEditorForm name = _f.WaitForm<MessageNameEditorForm>();
            _f.Run(() =>
            {
                TabletFixture.Field<TextBox>(name, "messageNameTextBox").Text = "Dated";
                TabletFixture.Call(name, "okButton_Click", null, EventArgs.Empty);
            });
            MessageEditorContainerForm editor = _f.WaitForm<MessageEditorContainerForm>();
            // The date element is captured inside the Run below so the assertion can read its
            // offsets after the calendar closes.
            DatetimeElementModel date = null;
            ElementPropertyDateTimeChildForm page = _f.Run(() =>
            {
                TabletFixture.Call(editor, "ribbonButton_Element_Date_Click", null, EventArgs.Empty);
                date = (DatetimeElementModel)TabletFixture.Field<MessageEditorForm>(editor, "_editor").GetActiveElement();
                TabletFixture.Call(editor, "ribbonButton_ElementProperties_Click", null, EventArgs.Empty);
                // The element property container keeps its pages in a private list; exactly one of
                // them must be the date-time page.
                ElementPropertyDateTimeChildForm datePage = TabletFixture.Field<System.Collections.Generic.IList<ElementPropertyChildFormBase>>(
                    TabletFixture.Field<Form>(editor, "_elementPropContainer"), "_propertyPages").OfType<ElementPropertyDateTimeChildForm>().Single();
                // The month offset is set before the day is picked, so the day pick has to account
                // for the month offset already in place.
                TabletFixture.Field<NumericUpDown>(datePage, "monthOffsetNumericUpDown").Value = 1;
                return datePage;
            });
            // The picked day is ten days ahead and then one month on, added in the same order as
            // the summary and the assertion. AddMonths clamps to the last day of a shorter month,
            // so adding the month first could give another day.
            DateTime picked = DateTime.Today.AddDays(10).AddMonths(1);
            _f.Press(() => TabletFixture.Call(page, "dayOffsetButton_Click", null, EventArgs.Empty));
            CalendarDateForm calendar = _f.WaitForm<CalendarDateForm>();
            _f.Run(() =>
            {
                // SetData puts the picked day into the calendar as if the user had chosen it, and
                // OK hands it back to the property page.
                calendar.SetData(picked);
                TabletFixture.Call(calendar, "okButton_Click", null, EventArgs.Empty);
            });
            // Waiting for the calendar to hide makes sure the page has taken the day before the
            // offsets are read.
            _f.WaitUntil(() => !calendar.Visible, "the calendar closed");

            // Rebuilding the date from today plus Offset days, then MonthOffset months, must give
            // back the picked day exactly.
            Assert.Equal(picked, _f.Run(() => DateTime.Today.AddDays(date.Offset).AddMonths(date.MonthOffset)));
            _f.Run(() =>
            {
                TabletFixture.Call(editor, "ribbonButton_File_Save_Click", null, EventArgs.Empty);
                editor.Close();
            });
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void PrintingStartsAndStopsAndTheProductionCounterFollows()
        {
            _f.SendMessage(TabletFixture.CoPilotSerial, "Run");
            _f.PrinterCommands(TabletFixture.CoPilotSerial, "BUILD_MESSAGE Run", "PRODUCTION_COUNTER=0");
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            _f.ShowPage(tablet, "homeRadioButton");
            _f.Run(() => TabletFixture.Call(tablet, "startPrintButton_Click", null, EventArgs.Empty));
            // At least two prints show that printing keeps going after the start, not just a
            // single print.
            _f.WaitUntil(() => _f.StandInPrinter(TabletFixture.CoPilotSerial).ProductionCounter >= 2, "two prints");
            _f.Run(() => TabletFixture.Call(tablet, "stopPrintButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(TabletFixture.CoPilotSerial).TriggerOn, "printing stopped");
            // The counter is read after printing stops, so it no longer changes while the tablet's
            // label catches up.
            string counted = "Production counter: " + _f.StandInPrinter(TabletFixture.CoPilotSerial).ProductionCounter;
            // The label must show exactly this text with the final count.
            _f.WaitUntil(() => TabletFixture.Field<Label>(tablet, "prodCounterLabel").Text == counted, "the counter shown");
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void CijPrinterJetsBeforePrintingAndStopsJetting()
        {
            // The CIJ printer has to be jetting before it prints, so this test starts jetting
            // first and stops it last.
            const string cij = TabletFixture.CijSerial;
            _f.SendMessage(cij, "Jet");
            _f.PrinterCommands(cij, "BUILD_MESSAGE Jet");
            OperatorTabletForm tablet = _f.OpenTablet(cij);
            _f.ShowPage(tablet, "homeRadioButton");
            // The ink operation's progress window stays up (modal) until it has seen the printer's completed status.
            Func<bool> inkOperationClosed = () => !Application.OpenForms.OfType<PrinterSetting_CIJInkOperation_Process>().Any();
            _f.Press(() => TabletFixture.Call(tablet, "startJettingButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.PrinterCommands(cij, "CIJ_INKJETTING_STATUS")[0] == "ACK-CIJ_INKJETTING_STATUS 2", "jetting");
            _f.WaitUntil(inkOperationClosed, "the ink operation closed");
            // The stop-jetting button appears once the tablet has seen jetting, so printing is
            // started only after that.
            _f.WaitUntil(() => TabletFixture.Field<Button>(tablet, "stopJettingButton").Visible, "the stop-jetting button");
            _f.Press(() => TabletFixture.Call(tablet, "startPrintButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(cij).TriggerOn, "printing");
            _f.Run(() => TabletFixture.Call(tablet, "stopPrintButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(cij).TriggerOn, "printing stopped");
            // Printing is stopped before jetting is stopped, the reverse of the start order.
            _f.Press(() => TabletFixture.Call(tablet, "stopJettingButton_Click", null, EventArgs.Empty));
            // The stopped-jetting reply is polled for, and then the ink operation's window must
            // close again.
            _f.WaitUntil(() => _f.PrinterCommands(cij, "CIJ_INKJETTING_STATUS")[0] == "ACK-CIJ_INKJETTING_STATUS 3", "jetting stopped");
            _f.WaitUntil(inkOperationClosed, "the ink operation closed");
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void CijSystemPanelKeepsTheHighVoltageAndTheHeaterApart()
        {
            const string cij = TabletFixture.CijSerial;
            OperatorTabletForm tablet = _f.OpenTablet(cij);
            IPrinterSettingPanel panel;
            // The printer's high voltage is on and its heater off; applied unchanged, both stay so.
            _f.ApplySetting(_f.OpenSetting(tablet, "CIJSYSTEM", out panel));
            string answer = _f.PrinterCommands(cij, "CIJ_SYSTEMPARAM_GET")[0];
            Assert.Contains("HighVoltage=1", answer);
            Assert.Contains("Heater=0", answer);
            _f.PrinterCommands(cij, "CIJ_SYSTEMPARAM_SET HighVoltage=300,Heater=False");
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void CountersPanelSetsTheCounterOfThePrintingMessage()
        {
            // The message is sent with an extra true argument, which this test alone passes.
            _f.SendMessage(TabletFixture.CoPilotSerial, "Count", true);
            _f.PrinterCommands(TabletFixture.CoPilotSerial, "BUILD_MESSAGE Count");
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            // The counters panel works on the printing message, so the test waits until the tablet
            // reports Count as printing.
            _f.WaitUntil(() => (string)TabletFixture.Call(tablet, "GetPrintingMessage") == "Count", "the printing message");
            IPrinterSettingPanel panel;
            PrinterSettingContainerForm setting = _f.OpenSetting(tablet, "COUNTERS", out panel);
            // The new counter value is typed into the panel before it is applied.
            _f.Run(() => TabletFixture.Field<NumericUpDown>(panel, "valueNumericUpDown").Value = 500);
            _f.ApplySetting(setting);
            Assert.Equal("ACK-GET_COUNTER_INFO=0,999,500,Up,Numeric", _f.PrinterCommands(TabletFixture.CoPilotSerial, "GET_COUNTER_INFO 1 1")[0]);
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void AlarmLogListsTheAlarmsOfTheCijPrinter()
        {
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CijSerial);
            _f.PrinterCommands(TabletFixture.CijSerial, "O5 0");                 // the ink runs low
            _f.Press(() => TabletFixture.Call(tablet, "alarmLogButton_Click", null, EventArgs.Empty));
            PrinterSettingContainerForm container = _f.WaitForm<PrinterSettingContainerForm>();
            // The container keeps the alarm log in a private panel field, from which the list view
            // is taken.
            PrinterSetting_CIJAlarmLog log = TabletFixture.Field<PrinterSetting_CIJAlarmLog>(container, "_settingPanel");
            ListView entries = TabletFixture.Field<ListView>(log, "logListView");
            // Polled because the log is filled after the container opens.
            _f.WaitUntil(() => entries.Items.Count > 0, "the alarm listed");
            // The third column of the first entry holds the alarm's text.
            Assert.Equal("Ink level low", _f.Run(() => entries.Items[0].SubItems[2].Text));
            _f.PrinterCommands(TabletFixture.CijSerial, "O100 0");
            _f.Run(() => container.Close());
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void SettingsOfEachKindReachThePrinter()
        {
            const string cp = TabletFixture.CoPilotSerial;
            OperatorTabletForm tablet = _f.OpenTablet(cp);
            IPrinterSettingPanel panel;
            // A measure (inches at the encoder's resolution: the stand-in's divider 1 gives 2667 dpi).
            PrinterSettingContainerForm setting = _f.OpenSetting(tablet, "DELAY", out panel);
            // 2.5 inches at 2667 dpi is 6667.5, which the expected 6668 shows rounded up.
            _f.Run(() => TabletFixture.Field<UcMeasureUnit>(panel, "head1DelayMeasureUnit").InchesValue = 2.5);
            _f.ApplySetting(setting);
            Assert.Equal("ACK-GET_PRINT_DELAY=6668", _f.PrinterCommands(cp, "GET_PRINT_DELAY")[0]);
            // Applied again unchanged, the delay stays.
            _f.ApplySetting(_f.OpenSetting(tablet, "DELAY", out panel));
            Assert.Equal("ACK-GET_PRINT_DELAY=6668", _f.PrinterCommands(cp, "GET_PRINT_DELAY")[0]);
            // Addresses.
            setting = _f.OpenSetting(tablet, "NETSTATICIP", out panel);
            Assert.Equal("127.0.0.31", _f.Run(() => TabletFixture.Field<IPAddressControlLib.IPAddressControl>(panel, "ipAddressControl").Text));
            _f.Run(() =>
            {
                TabletFixture.Field<IPAddressControlLib.IPAddressControl>(panel, "subnetMaskAddressControl").Text = "255.255.0.0";
                TabletFixture.Field<IPAddressControlLib.IPAddressControl>(panel, "gatewayAddressControl").Text = "127.0.0.254";
            });
            _f.ApplySetting(setting);
            // The reply lists address, mask and gateway in that order, with the unchanged address
            // kept.
            Assert.Equal("ACK-STATIC_IP=127.0.0.31,255.255.0.0,127.0.0.254", _f.PrinterCommands(cp, "GET_STATIC_IP")[0]);
            // A choice (radio buttons).
            setting = _f.OpenSetting(tablet, "DIRECTION", out panel);
            // Checking one radio button of the group is the choice the apply sends.
            _f.Run(() => TabletFixture.Field<RadioButton>(panel, "rtl1RadioButton").Checked = true);
            _f.ApplySetting(setting);
            Assert.Equal("ACK-GET_PRINT_DIRECTION=R-L", _f.PrinterCommands(cp, "GET_PRINT_DIRECTION")[0]);
            // A check box: the checked head's ink level is reset.
            _f.PrinterCommands(cp, "O40 1");
            setting = _f.OpenSetting(tablet, "RESETINKLEVEL", out panel);
            _f.Run(() => TabletFixture.Field<CheckBox>(panel, "head1CheckBox").Checked = true);
            _f.ApplySetting(setting);
            Assert.Equal("ACK-Ink Level=100%", _f.PrinterCommands(cp, "o")[0]);
            // A drop-down list and a date picker.
            setting = _f.OpenSetting(tablet, "DATETIME", out panel);
            _f.Run(() =>
            {
                // The combo box index is taken from the enum value, so the list's item order has
                // to follow the enum's order.
                TabletFixture.Field<ComboBox>(panel, "formatComboBox").SelectedIndex = (int)NorleRio.Orion.Communication.DateFormatEnum.DMY;
                TabletFixture.Field<DateTimePicker>(panel, "dateDateTimePicker").Value = new DateTime(2021, 3, 4);
            });
            _f.ApplySetting(setting);
            // Both commands are sent together; the answers come back in the same order.
            string[] answers = _f.PrinterCommands(cp, "GET_DATEFORMAT", "t");
            Assert.Equal("ACK-GET_DATEFORMAT=DMY", answers[0]);
            // StartsWith because the time follows the date. The expected reply puts the month
            // first, the same order the clock is set in below, so the DMY display format does not
            // change this reply.
            Assert.StartsWith("ACK-Date = 03/04/2021", answers[1]);
            _f.PrinterCommands(cp, "T" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            // Text boxes: Wi-Fi with a network name and password (the operator confirms the unlisted network and the change).
            setting = _f.OpenSetting(tablet, "NETIFTYPE", out panel);
            _f.Run(() =>
            {
                TabletFixture.Field<RadioButton>(panel, "wifiOnRadioButton").Checked = true;
                TabletFixture.Field<ComboBox>(panel, "ssidComboBox").Text = "Line1";
                // The chained assignment puts the same password into both boxes, so the
                // confirmation matches.
                TabletFixture.Field<TextBox>(panel, "passwordTextBox").Text = TabletFixture.Field<TextBox>(panel, "confirmPasswordTextBox").Text = "s3cret";
            });
            _f.ApplySetting(setting);
            // Interface type, network name and the configuration write are all checked, in the
            // order the three commands are sent.
            Assert.Equal(new[] { "ACK-IFTYPE=WIFI", "ACK-WIFI_SSID=Line1", "ACK-Configuration Written" }, _f.PrinterCommands(cp, "GET_IFTYPE", "GET_WIFI_SSID", "WRITE_CONFIG_FILE"));
            Assert.Contains("\"s3cret\"", File.ReadAllText(Path.Combine(_f.StandInPrinter(cp).Folder, "FLASH0", "CONFIG.XML")));
            _f.PrinterCommands(cp, "SET_IFTYPE=ETH");
            _f.CloseTablet(tablet);
        }

        [Fact]
        public void LogoutReturnsToDesignMode()
        {
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            _f.Press(() => TabletFixture.Call(tablet, "logoutButton_Click", null, EventArgs.Empty));
            LogOutForm logout = _f.WaitForm<LogOutForm>();
            // Choosing return on the logout form closes the tablet and records the design-mode
            // choice.
            _f.Run(() => TabletFixture.Call(logout, "returnButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !tablet.Visible, "the tablet closed");
            // UserLogoutSelection stays readable on the tablet after it has closed.
            Assert.Equal(LogOutForm.LogOutUserSelectEnum.DesignMode, tablet.UserLogoutSelection);
        }

        [Fact]
        public void CancellingTheLoginOfTheNextOperatorClosesTheTablet()
        {
            OperatorTabletForm tablet = _f.OpenTablet(TabletFixture.CoPilotSerial);
            _f.Press(() => TabletFixture.Call(tablet, "logoutButton_Click", null, EventArgs.Empty));
            LogOutForm logout = _f.WaitForm<LogOutForm>();
            _f.Run(() => TabletFixture.Call(logout, "logoutButton_Click", null, EventArgs.Empty));
            // The operator may cancel the login (feature CancelCloseApplication): the tablet closes and no login is asked again.
            UserLoginForm login = _f.WaitForm<UserLoginForm>();
            // PerformClick goes through the button's own click handling rather than a handler
            // called by name.
            _f.Run(() => TabletFixture.Field<Button>(login, "cancelButton").PerformClick());
            _f.WaitUntil(() => !tablet.Visible, "the tablet closed");
            Assert.Equal(LogOutForm.LogOutUserSelectEnum.Exit, tablet.UserLogoutSelection);
            // No login form may still be showing once the tablet has closed.
            Assert.False(_f.Run(() => Application.OpenForms.OfType<UserLoginForm>().Any(f => f.Visible)));
        }

        [Fact]
        public void PrinterMonitorListStartsAndStopsPrintingAndSyncsTheTime()
        {
            const string cp = TabletFixture.CoPilotSerial;
            _f.SendMessage(cp, "Mon");
            _f.PrinterCommands(cp, "BUILD_MESSAGE Mon", "T01/01/2020 10:00:00");
            // The monitor modes need more than one licensed printer: the list is opened as MainForm opens it.
            Host.Settings.OpModeMonitoredPrinters = new[] { cp, TabletFixture.CijSerial };
            // The list is shown modally, owned by the fixture's main window, so it goes through
            // Press.
            _f.Press(() => new PrinterMonitorListForm().ShowDialog(_f.MainWindow));
            PrinterMonitorListForm list = _f.WaitForm<PrinterMonitorListForm>();
            PrinterMonitorForm monitor = null;
            // The assignment inside the lambda keeps the monitor whose private status data belongs
            // to the CoPilot, for use below.
            _f.WaitUntil(() => (monitor = Application.OpenForms.OfType<PrinterMonitorForm>().FirstOrDefault(m =>
                TabletFixture.Field<PrinterStatusModel>(m, "_printerStatusData").Printer.SerialNo == cp)) != null, "the printer's monitor");
            _f.Run(() => TabletFixture.Call(monitor, "startPrintingToolStripMenuItem_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(cp).TriggerOn, "printing");
            _f.Run(() => TabletFixture.Call(monitor, "stopPrintingToolStripMenuItem_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(cp).TriggerOn, "printing stopped");
            _f.Run(() => TabletFixture.Call(monitor, "syncDateTimeToolStripMenuItem_Click", null, EventArgs.Empty));
            // Only today's date in month/day/year order is checked, as the time part moves on.
            _f.WaitUntil(() => _f.PrinterCommands(cp, "t")[0].Contains(DateTime.Now.ToString("MM/dd/yyyy")), "the time synced");
            _f.Run(() => list.Close());
        }

        [Fact]
        public void PrintNodeMonitorListStartsAndStopsPrintingOfAStation()
        {
            const string cp = TabletFixture.CoPilotSerial;
            _f.SendMessage(cp, "Node");
            _f.PrinterCommands(cp, "BUILD_MESSAGE Node");
            _f.Press(() => new PrintNodeMonitorListForm().ShowDialog(_f.MainWindow));
            PrintNodeMonitorListForm list = _f.WaitForm<PrintNodeMonitorListForm>();
            // The stations are shown as nodes of a private tree view, filled after the list opens.
            TreeView stations = TabletFixture.Field<TreeView>(list, "printNodesTreeView");
            _f.WaitUntil(() => stations.Nodes.Count > 0, "the stations listed");
            _f.Run(() =>
            {
                // The node is found by comparing its Tag with the fixture's station object.
                stations.SelectedNode = stations.Nodes.Cast<TreeNode>().First(n => n.Tag == _f.Station);
                // Adding the selected station opens a monitor form for it.
                TabletFixture.Call(list, "addPrintNodeButton_Click", null, EventArgs.Empty);
            });
            _f.WaitUntil(() => Application.OpenForms.OfType<PrinterMonitorForm>().Any(), "the station's monitor");
            // All printers are selected first, so the start and stop buttons act on them.
            _f.Run(() => TabletFixture.Call(list, "selectAllPrintersToolStripMenuItem_Click", null, EventArgs.Empty));
            _f.Run(() => TabletFixture.Call(list, "startPrintToolStripButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => _f.StandInPrinter(cp).TriggerOn, "printing");
            _f.Run(() => TabletFixture.Call(list, "stopPrintToolStripButton_Click", null, EventArgs.Empty));
            _f.WaitUntil(() => !_f.StandInPrinter(cp).TriggerOn, "printing stopped");
            // Leaving the list goes through the logout choice.
            _f.Press(() => list.Close());
            LogOutForm logout = _f.WaitForm<LogOutForm>();
            _f.Run(() => TabletFixture.Call(logout, "returnButton_Click", null, EventArgs.Empty));
            // The list only closes after the return choice is made.
            _f.WaitUntil(() => !list.Visible, "the list closed");
        }
    }
}
