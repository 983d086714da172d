using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIAutoDataServer;
using Xunit;

namespace NorleRio.Orion.Server.Tests
{
    /// <summary>
    /// The host with the printer stand-in (127.0.0.71), the table ad_items in the PostgreSQL database that .ci/run
    /// starts (ODBC DSN), and the template message "AutoLabel": two texts taking auto data 1 and 2.
    /// </summary>
    public class AutoDataFixture : ServerHostFixture
    {
        public DataSourceModel DataSource { get; private set; }
        public string Template { get; private set; }

        public AutoDataFixture() : base("127.0.0.71", 4071, "CP2401071") { }

        protected override void Prepare()
        {
            Directory.CreateDirectory(Folder);
            // The DSN is defined in an odbc.ini inside the fixture folder, and ODBCINI points the
            // driver manager at it before the data source is first used. The PostgreSQL port comes
            // from ORION_PG_PORT, or 5432 when that is unset.
            File.WriteAllText(Path.Combine(Folder, "odbc.ini"), "[orion_ad_test]\nDriver=PostgreSQL Unicode\nServername=127.0.0.1\nPort="
                + (Environment.GetEnvironmentVariable("ORION_PG_PORT") ?? "5432") + "\nDatabase=orion_test\n");
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(Folder, "odbc.ini"));
            DataSource = new DataSourceModel(DBMSTypeEnum.OdbcDSN) { DataSourceName = "orion_ad_test", UserID = "orion", Password = "orion" };
            using (ODBCDataSourceDBHelper helper = (ODBCDataSourceDBHelper)DataSource.GetDBHelper())
            {
                // The table is dropped and refilled on every fixture start, so the three rows are
                // always known. Their code and lot give the records the tests expect; for example,
                // row 1 (A1001, L7) is sent as "DA1001~L7~".
                foreach (string sql in new[] { "DROP TABLE IF EXISTS ad_items",
                    "CREATE TABLE ad_items (id integer PRIMARY KEY, code varchar(20), lot varchar(10))",
                    "INSERT INTO ad_items VALUES (1, 'A1001', 'L7'), (2, 'A1002', 'L7'), (3, 'A1003', 'L8')" })
                    helper.ExecuteSQL(DataSource.ConnectionString, sql);
            }
            DataSource.Table = "public.ad_items";
            DataSource.RetrieveColumnsInfo();   // as the data source selector keeps them (the settings grid reads them)

            MessageModel message = new MessageModel();
            message.NewMessage(Station, "AutoLabel");
            MessageModel.PrintheadData head = message.GetPrintheadData(Printer.Printheads[0]);
            // Two auto data texts, at x = 10 and x = 210 (10 + 200 * (i - 1)). Their indexes 1 and
            // 2 are the keys that OpenServer maps to the columns code and lot.
            for (int i = 1; i <= 2; i++)
            {
                TextElementModel text = new TextElementModel(head);
                text.SetFontData(Host.FontManagerInstance.CreateFontData(Host.FontManagerInstance.GetTrueTypeFont("DejaVu Sans"), 24));
                text.Data = "DATA" + i;
                text.ElementType = ElementTypeEnum.AutoData;
                text.AutoDataIndex = i;
                text.Location = new Point(10 + 200 * (i - 1), 10);
                head.AddElement(text, false);
            }
            // The saved file's full name is kept so OpenServer can set it as the template. The
            // message is closed once it is saved.
            message.SaveMessage("AutoLabel", false, false);
            Template = message.MessageFileFullName;
            message.Close();
        }
    }

    [CollectionDefinition("Auto data server")]
    public class AutoDataCollection : ICollectionFixture<AutoDataFixture> { }

    [Collection("Auto data server")]
    public class AutoDataServerTests
    {
        private readonly AutoDataFixture _f;

        public AutoDataServerTests(AutoDataFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// The form as MainForm.StartAutoDataServer opens it, with the settings the settings dialog saves: records
        /// 1-3, code -> auto data 1, lot -> 2, each record once, wait for the print-complete acknowledgement.
        /// </summary>
        private AutoDataServerForm OpenServer()
        {
            _f.PrinterCommands("PRINT_TRIGGER=OFF");
            AutoDataServerForm form = _f.Show<AutoDataServerForm>();
            _f.Run(() =>
            {
                // The form's own settings object is changed in place on the UI thread. The history
                // file is removed so records left over by an earlier test are not offered again.
                // TotalSelectedRecords must agree with the range "1-3".
                AutoDataServerSetting setting = ServerHostFixture.Field<AutoDataServerSetting>(form, "_setting");
                setting.DataSource = _f.DataSource;
                setting.RemoveDatabaseHistoryFile();
                setting.SelectedRecords = "1-3";
                setting.TotalSelectedRecords = 3;
                setting.TemplateMessage = _f.Template;
                setting.AutoDataIndexToDatabaseFieldList = new List<Dictionary<int, string>> { new Dictionary<int, string> { { 1, "code" }, { 2, "lot" } } };
                setting.PrintQuantityOption = (int)AutoDataServerSetting.PrintQuantityOptions.Once;
                setting.PrintModeOption = (int)AutoDataServerSetting.PrintModeOptions.Loop;
                setting.StatusUpdateInterval = 30;
                setting.WaitForAckBeforeSendingNextRecord = true;
                setting.LogAllPrintedRecords = true;
                setting.LogFolder = _f.Folder;
                setting.SaveAutoDataServerSettingFile();
                // As after the settings dialog: the buttons follow the new settings.
                form.GetType().GetMethod("UpdateControlStatus", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, null);
            });
            return form;
        }

        /// <summary>
        /// The server object is private to the form, so its IsRunning state is read through
        /// reflection on the UI thread.
        /// </summary>
        private bool Running(AutoDataServerForm form)
        {
            return _f.Run(() => ServerHostFixture.Field<AutoDataServer>(form, "_autoDataServer").IsRunning());
        }

        /// <summary>
        /// Settings, "Copy graphic files to printer": the picked image is converted for the template's printer (1 bpp,
        /// turned to the printhead) after a disk-space query, and uploaded to its auto data folder.
        /// </summary>
        [Fact]
        public void GraphicFilesAreConvertedAndCopiedToTheTemplatePrinter()
        {
            // The picked image is 60 wide and 40 high. The copy on the printer is expected to be
            // 40 by 60, with width and height swapped by the turn to the printhead.
            string image = Path.Combine(_f.Folder, "logo.png"), copied = Path.Combine(_f.Folder, "printer", "autodata", "logo.bmp");
            using (Bitmap b = new Bitmap(60, 40)) b.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            AutoDataServerForm form = OpenServer();
            _f.Press(form, "button_ServerSettings");
            AutoDataServerSettingsForm settings = null;
            // Press only queues the click, so the settings window is polled for (WaitFor defaults
            // to 30 s) until it is visible.
            Assert.True(ServerHostFixture.WaitFor(() => (settings = _f.Run(() => Application.OpenForms.OfType<AutoDataServerSettingsForm>().FirstOrDefault(f => f.Visible))) != null));
            _f.Press(settings, "button_ProcessAndCopyGraphicFilesToPrinter");
            Form dialog = null;
            // The modal file dialog is found by its internal form type. The file path is typed
            // into the dialog's private file name box and its open button is clicked, both from
            // the UI thread.
            Assert.True(ServerHostFixture.WaitFor(() => (dialog = _f.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))) != null));
            _f.Run(() =>
            {
                FileDialog files = ServerHostFixture.Field<FileDialog>(dialog, "owner");
                Func<string, object> part = n => typeof(FileDialog).GetField(n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(files);
                ((ComboBox)part("fileNameComboBox")).Text = image;
                ((Button)part("openSaveButton")).PerformClick();
            });
            SendMessagePrinterJobMonitorForm monitor = null;
            // The job monitor counts as done only once its private _okToClose flag is true, not
            // merely when it is visible.
            Assert.True(ServerHostFixture.WaitFor(() => (monitor = _f.Run(() => Application.OpenForms.OfType<SendMessagePrinterJobMonitorForm>().FirstOrDefault(f => f.Visible))) != null
                && _f.Run(() => ServerHostFixture.Field<bool>(monitor, "_okToClose"))));
            // Received returns each command's first line from its prefix on, so this passes only
            // if a command that is exactly "U" reached the printer.
            Assert.Contains("U", _f.Received("U"));
            using (Bitmap b = new Bitmap(copied))
                Assert.Equal(new Size(40, 60), b.Size);
            _f.Run(() => { monitor.Close(); settings.Close(); form.Close(); });
        }

        [Fact]
        public void RecordsGoToThePrinterInOrderOneAfterEachPrintCompleteAcknowledgement()
        {
            AutoDataServerForm form = OpenServer();
            // Records sent by earlier tests stay in the shared log, so only those after this count
            // are checked.
            int sent = _f.Received("D").Count;
            _f.Press(form, "button_StartServer");
            Assert.True(ServerHostFixture.WaitFor(() => _f.Received("D").Count > sent), "no record sent: " + _f.Run(() => ServerHostFixture.Field<RichTextBox>(form, "richTextBox_ServerLog").Text));
            // The wait gives the server time to send a second record. One record still being the
            // only one shows it waits for the acknowledgement.
            System.Threading.Thread.Sleep(2000);
            // The template went first and the printer has not printed: the next record waits.
            Assert.Equal(new[] { "DA1001~L7~" }, _f.Received("D").Skip(sent));
            Assert.Contains("NAutoLabel", _f.Received("N"));

            _f.PrinterCommands("PRINT_TRIGGER=ON");
            // With each record printed once, the server stops by itself after record 3.
            Assert.True(ServerHostFixture.WaitFor(() => !Running(form)), "server did not finish");
            Assert.Equal(new[] { "DA1001~L7~", "DA1002~L7~", "DA1003~L8~" }, _f.Received("D").Skip(sent));
            List<string> printed;
            lock (_f.PrinterLog) printed = _f.PrinterLog.Where(l => l.Contains("printed AutoLabel")).ToList();
            // Only the last three prints belong to this test. The record data follows " with ",
            // whose 6 characters are skipped.
            Assert.Equal(new[] { "A1001~L7~", "A1002~L7~", "A1003~L8~" }, printed.Skip(printed.Count - 3).Select(l => l.Substring(l.IndexOf(" with ") + 6)));
            // The printed-records log is the only file in the folder whose name contains the table
            // name; its last three lines are this run's records.
            string log = Directory.GetFiles(_f.Folder, "*ad_items*.log").Single();
            Assert.Equal(new[] { "A1001~L7~", "A1002~L7~", "A1003~L8~" }, File.ReadAllLines(log).Skip(File.ReadAllLines(log).Length - 3));
            _f.Run(() => form.Close());
        }

        [Fact]
        public void WithoutAcknowledgementTheServerWaitsAndAStopKeepsTheRecordForTheNextStart()
        {
            AutoDataServerForm form = OpenServer();
            int sent = _f.Received("D").Count;
            _f.Press(form, "button_StartServer");
            Assert.True(ServerHostFixture.WaitFor(() => _f.Received("D").Count > sent), "no record sent");
            System.Threading.Thread.Sleep(2000);
            // Exactly one record was sent: the server holds the second one back while it has no
            // acknowledgement.
            Assert.Single(_f.Received("D").Skip(sent));

            // Stop while waiting: "was the record printed?" - No: it is sent again next time.
            _f.Answers.Enqueue(DialogResult.No);
            _f.Press(form, "button_StopServer");
            Assert.True(ServerHostFixture.WaitFor(() => !Running(form)), "server did not stop");
            AutoDataServerSetting setting = _f.Run(() => ServerHostFixture.Field<AutoDataServerSetting>(form, "_setting"));
            _f.Run(() => setting.LoadDatabaseHistoryFile());
            // The history keeps all of "1-3" because record 1 was never confirmed.
            Assert.Equal("1-3", setting.RemainingSelectedRecords);

            // The next start offers to continue (Yes) and sends the kept records from the first.
            sent = _f.Received("D").Count;
            _f.Press(form, "button_StartServer");
            Assert.True(ServerHostFixture.WaitFor(() => _f.Received("D").Count > sent), "no record sent after restart");
            // The fixture's default Yes answers the offer to continue. The prompt text must name
            // the three kept records.
            Assert.Contains(_f.Prompts, p => p.Contains("3 records (1-3)"));
            // The restart begins again at record 1, the unconfirmed one.
            Assert.Equal("DA1001~L7~", _f.Received("D")[sent]);
            _f.PrinterCommands("PRINT_TRIGGER=ON");
            Assert.True(ServerHostFixture.WaitFor(() => !Running(form)), "server did not finish");
            Assert.Equal(3, _f.Received("D").Count - sent);
            _f.Run(() => form.Close());
        }

        [Fact]
        public void ClosingTheWindowOfARunningServerKeepsTheUnsentRecordsForTheNextStart()
        {
            AutoDataServerForm form = OpenServer();
            AutoDataServerSetting setting = _f.Run(() => ServerHostFixture.Field<AutoDataServerSetting>(form, "_setting"));
            // No acknowledgement, 10 s between records: the server waits between its steps.
            _f.Run(() =>
            {
                // With no acknowledgement and a 10 000 ms delay after each record, the server is
                // still inside its delay when the form is closed one second later.
                setting.WaitForAckBeforeSendingNextRecord = false;
                setting.DelayAfterSendingRecordStatus = true;
                setting.DelayAfterSendingRecordValue = 10000;
            });
            try
            {
                int sent = _f.Received("D").Count;
                _f.Press(form, "button_StartServer");
                Assert.True(ServerHostFixture.WaitFor(() => _f.Received("D").Count > sent), "no record sent");
                System.Threading.Thread.Sleep(1000);

                // Closed by the user, "stop the server?" - Yes: the step that stops the server keeps the records not
                // yet confirmed (the last one at least) in the history file before the window closes.
                _f.Run(() => form.Close());
                Assert.True(ServerHostFixture.WaitFor(() => _f.Run(() => form.IsDisposed)), "window not closed");
                _f.Run(() => setting.LoadDatabaseHistoryFile());
                // Only the end of the kept range is checked: whatever else is kept, record 3 is
                // still waiting.
                Assert.EndsWith("3", setting.RemainingSelectedRecords);
            }
            finally
            {
                _f.PrinterCommands("D_CLEAR_ADQ_");
            }
        }
    }
}
