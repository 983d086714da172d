/*
 * Drives the DB message server form end to end through a shared fixture. Buttons are pressed with
 * PerformClick inside _fx.Run, printer requests come in as REMOTE_MESSAGE lines, and results are
 * checked in the files on the printer and in the setting files the server writes. Modal dialogs
 * are worked by a WinForms timer that is started before the button that opens them: each tick
 * looks for the visible dialog, waits while a message box is up, then stops itself, uses the
 * dialog's controls and closes it. Tests that start the server stop it and close the form in
 * finally, so a failed assertion does not leave it running for the next test in the collection.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.UIDbMessageServer.Tests
{
    /// <summary>
    /// The DB message server as the user runs it: the form opened behind the feature licence check, its Start
    /// button pressed, the data ID entered on the printer (the stand-in asks the server with REMOTE_MESSAGE).
    /// </summary>
    [Collection("DB server")]
    public class ServerTests
    {
        /// <summary>
        /// The collection fixture, shared by every test here; it supplies the printer, station,
        /// server setting and the Run method used to touch forms.
        /// </summary>
        private readonly DbServerFixture _fx;

        public ServerTests(DbServerFixture fx)
        {
            _fx = fx;
        }

        /// <summary>
        /// The form is returned so that the caller can stop the server in a finally block.
        /// </summary>
        private DBServerForm StartServer()
        {
            DBServerForm form = _fx.OpenServerForm();
            _fx.Run(() => DbServerFixture.Field<Button>(form, "startServerButton").PerformClick());
            return form;
        }

        private void StopServer(DBServerForm form)
        {
            // The server is stopped with its own button before the form is closed.
            _fx.Run(() => { DbServerFixture.Field<Button>(form, "stopServerButton").PerformClick(); form.Close(); });
        }

        private string PrinterFile(string name)
        {
            // Message files sit in the messages subfolder of the printer folder, named by the
            // message name (in these tests the data ID) with the .orion extension.
            return Path.Combine(_fx.Printer.Folder, "messages", name + ".orion");
        }

        /// <summary>The message XML of a message file on the printer (a zip holding message.xml).</summary>
        private string MessageXml(string name)
        {
            // The second argument to StreamReader turns on detection of a byte order mark.
            using (ZipArchive zip = ZipFile.OpenRead(PrinterFile(name)))
            using (StreamReader reader = new StreamReader(zip.GetEntry("message.xml").Open(), true))
                return reader.ReadToEnd();
        }

        [Fact]
        public void DataIdEnteredOnThePrinterBringsTheRowsMessageBuiltOnThePrinter()
        {
            DBServerForm form = StartServer();
            try
            {
                // The request asks for data ID 1001 and must get exactly one reply; the server
                // must also have built message 1001 on the printer with the row's lot value.
                Assert.Equal(new[] { "ACK-1001 sent" }, _fx.PrinterCommands("READ_REMOTE_MESSAGE 1 1001"));
                Assert.Contains("value=\"LOT1001\"", MessageXml("1001"));
                Assert.Equal("1001", _fx.Printer.LastBuiltMessage);
            }
            finally
            {
                StopServer(form);
            }
        }

        [Fact]
        public void RequestsThatNameNoRowOrPrinterAreAnsweredWithTheError()
        {
            DBServerForm form = StartServer();
            try
            {
                string[] replies = _fx.PrinterCommands("READ_REMOTE_MESSAGE 1 9999", "READ_REMOTE_MESSAGE 1 LOT-A");
                // 9999 is numeric but has no row, while LOT-A is not a valid value for the id
                // column; each gets its own ACK-ERROR text and no message file is written.
                Assert.Equal("ACK-ERROR: Data ID \"9999\" not found in the database.", replies[0]);
                Assert.Equal("ACK-ERROR: Data ID \"LOT-A\" is not a valid value of column id.", replies[1]);
                Assert.False(File.Exists(PrinterFile("9999")));

                // A printer the station does not know.
                using (TcpClient client = new TcpClient("127.0.0.1", _fx.Setting.TcpPort))
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\n", AutoFlush = true })
                {
                    Assert.StartsWith("Connected to Orion DB Server", reader.ReadLine());
                    writer.WriteLine("REMOTE_MESSAGE CP2409999 1001");
                    Assert.Equal("ACK-ERROR: Unknown printer - CP2409999", reader.ReadLine());
                }
            }
            finally
            {
                StopServer(form);
            }
        }

        /// <summary>
        /// Server settings opened on the saved setting (custom TCP and UDP ports, no column list kept with the data
        /// source): the dialog shows the saved ports and group, the user lists the columns again and presses OK, and
        /// the file keeps every value.
        /// </summary>
        [Fact]
        public void TheSettingsDialogShowsTheSavedSettingAndOkKeepsIt()
        {
            DBServerForm form = _fx.OpenServerForm();
            // These are filled inside the timer callback and read after Run returns.
            decimal tcpPort = 0, udpPort = 0;
            bool custom = false;
            string group = null;
            _fx.Run(() =>
            {
                // The timer must be running before the settings button is pressed, because
                // PerformClick does not return while the dialog is shown modally; the ticks still
                // fire inside the dialog's message loop.
                System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 100 };
                driver.Tick += (s, e) =>
                {
                    DBServerSettingForm dialog = Application.OpenForms.OfType<DBServerSettingForm>().FirstOrDefault(f => f.Visible);
                    // The tick does nothing while no dialog is visible yet or a message box is up,
                    // so it neither reads a half-opened form nor clicks underneath a prompt.
                    if (dialog == null || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")) return;
                    driver.Stop();
                    tcpPort = DbServerFixture.Field<NumericUpDown>(dialog, "tcpPortNumericUpDown").Value;
                    udpPort = DbServerFixture.Field<NumericUpDown>(dialog, "udpPortNumericUpDown").Value;
                    custom = DbServerFixture.Field<CheckBox>(dialog, "customCheckBox").Checked;
                    group = DbServerFixture.Field<Control>(dialog, "udpGroupIpAddressControl").Text;
                    // The saved data source keeps no column list, so the columns are listed again
                    // before OK is pressed.
                    DbServerFixture.Field<Button>(dialog, "refreshColumnsButton").PerformClick();
                    DbServerFixture.Field<Button>(dialog, "okButton").PerformClick();
                    // If OK left the dialog open, for example behind a validation prompt, Cancel
                    // ends the modal loop so the settings button's click returns and the test does
                    // not hang.
                    if (dialog.DialogResult != DialogResult.OK) dialog.DialogResult = DialogResult.Cancel;
                };
                driver.Start();
                DbServerFixture.Field<Button>(form, "serverSettingsButton").PerformClick();
                form.Close();
            });

            // The dialog must have shown the fixture's TCP port, the saved UDP port and group, and
            // the custom box checked.
            Assert.Equal(new object[] { (decimal)_fx.Setting.TcpPort, 46818m, true, "239.77.69.66" }, new object[] { tcpPort, udpPort, custom, group });
            // A fresh setting reads the file back from the server folder, so the check is against
            // what OK saved rather than against the object in memory.
            DatabaseServerSetting saved = new DatabaseServerSetting();
            saved.InitializeServer(_fx.Setting.ServerFolder);
            Assert.Equal(new object[] { _fx.Setting.TcpPort, 46818, "239.77.69.66", "id" }, new object[] { saved.TcpPort, saved.MulticastGroupPort, saved.MulticastGroupIP, saved.IdColumn });
        }

        /// <summary>
        /// The data ID mapping dialog on a data ID whose mapping stands only among the old ones (kept while the row was
        /// gone from the table): the row shows that message again, and OK keeps the mapping.
        /// </summary>
        [Fact]
        public void TheMappingDialogShowsAnOldMappingOfADataIdAgainAndOkKeepsIt()
        {
            // A mapping value is the station id and the template name joined by a backslash.
            string mapping = _fx.Station.Id + "\\" + DbServerFixture.Template;
            XmlSetting old = new XmlSetting();
            old.Id = "Mapper";
            // The mapping for data ID 1002 is written only to the obsolete mapping file, under the
            // General item of a setting with id Mapper.
            old.AddItem("General").SetProperty("1002", mapping);
            // The file name constant is joined to the folder by plain string concatenation, not by
            // Path.Combine.
            old.Save(_fx.Setting.ServerFolder + DataIdMessageMapperForm.SETTINGFILE_DATAIDMESSAGE_OBSOLETE);
            DBServerForm form = _fx.OpenServerForm();
            try
            {
                _fx.Run(() =>
                {
                    System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 100 };
                    driver.Tick += (s, e) =>
                    {
                        DataIdMessageMapperForm dialog = Application.OpenForms.OfType<DataIdMessageMapperForm>().FirstOrDefault(f => f.Visible);
                        if (dialog == null || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")) return;
                        driver.Stop();
                        DbServerFixture.Field<Button>(dialog, "okButton").PerformClick();
                        if (dialog.DialogResult != DialogResult.OK) dialog.DialogResult = DialogResult.Cancel;
                    };
                    driver.Start();
                    DbServerFixture.Field<Button>(form, "dataIdMessageMapButton").PerformClick();
                    form.Close();
                });

                DatabaseServerSetting saved = new DatabaseServerSetting();
                saved.InitializeServer(_fx.Setting.ServerFolder);
                // After OK the mapping for 1002 must be readable through the loaded mapper, which
                // shows the old mapping was kept.
                saved.LoadDataIdMessageMapper();
                Assert.Equal(mapping, saved.DataIdMessageMapper.GetProperty("1002", string.Empty));
            }
            finally
            {
                // Every file starting with DataIdMessage is removed, old and new alike, so later
                // tests start with no mapping.
                foreach (string file in Directory.GetFiles(_fx.Setting.ServerFolder, "DataIdMessage*"))
                    File.Delete(file);
            }
        }

        /// <summary>
        /// Messages pushed to a printer: the data ID the user picks stays picked when a filter is applied, and OK
        /// hands it on.
        /// </summary>
        [Fact]
        public void ThePickedDataIdStaysPickedThroughTheFilter()
        {
            DBServerForm form = _fx.OpenServerForm();
            object[] picked = null;
            _fx.Run(() =>
            {
                System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 100 };
                driver.Tick += (s, e) =>
                {
                    DBDataIdSelectorForm dialog = Application.OpenForms.OfType<DBDataIdSelectorForm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")) return;
                    ListView ids = DbServerFixture.Field<ListView>(dialog, "dataIdListView");
                    // The data IDs can arrive after the dialog is visible, so the tick also waits
                    // for a filled list.
                    if (ids.Items.Count == 0) return;
                    driver.Stop();
                    ids.Items.Cast<ListViewItem>().Single(item => item.Text == "1002").Selected = true;
                    // The filter 100* keeps 1002 in view; the point is that applying it does not
                    // drop the selection.
                    DbServerFixture.Field<TextBox>(dialog, "filterTextBox").Text = "100*";
                    DbServerFixture.Field<Button>(dialog, "applyFilterButton").PerformClick();
                    DbServerFixture.Field<Button>(dialog, "okButton").PerformClick();
                    // GetData returns an object array whose first item is the list of picked IDs.
                    if (dialog.DialogResult == DialogResult.OK) picked = (object[])dialog.GetData();
                    else dialog.DialogResult = DialogResult.Cancel;
                };
                driver.Start();
                // SendMessages is private, so it is invoked through reflection with the printer
                // that the printer manager holds under the fixture's serial.
                form.GetType().GetMethod("SendMessages", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { Host.PrinterManagerInstance.GetItem(DbServerFixture.Serial) });
                form.Close();
            });

            Assert.NotNull(picked);
            Assert.Equal(new[] { "1002" }, (System.Collections.Generic.IList<string>)picked[0]);
        }

        [Fact]
        public void JobFileInAWatchedFolderIsSentAndRemovedAndAFailedOneSetAside()
        {
            string folder = Path.Combine(_fx.Folder, "jobs");
            Directory.CreateDirectory(folder);
            DBServerJobFileWatcherManager manager = new DBServerJobFileWatcherManager();
            manager.Initialize(_fx.Setting.GetJobFileWatcherSettingFile());
            // The watcher, which takes *.job files in the jobs folder for the fixture's printer,
            // is saved before Start is pressed.
            manager.JobFileWatchers.Add(new DBServerJobFileWatcher { Folder = folder, FileNamePattern = "*.job", PrinterSNs = DbServerFixture.Serial });
            manager.Save();

            DBServerForm form = StartServer();
            try
            {
                foreach (string job in new[] { "good", "bad" })
                {
                    // Each job is written under .tmp and then renamed, so the *.job pattern only
                    // ever sees a complete file.
                    File.WriteAllText(Path.Combine(folder, job + ".tmp"), job == "good" ? "1003\r\n" : "9999\r\n");
                    File.Move(Path.Combine(folder, job + ".tmp"), Path.Combine(folder, job + ".job"));
                }
                // Polls up to 300 times every 100 ms, about 30 seconds, until no .job file
                // remains.
                for (int i = 0; i < 300 && Directory.GetFiles(folder, "*.job").Length > 0; i++) Thread.Sleep(100);

                Assert.Empty(Directory.GetFiles(folder, "*.job"));
                Assert.Contains("value=\"LOT1003\"", MessageXml("1003"));
                // The job naming 9999, which has no row, is moved into an Error subfolder instead
                // of being deleted.
                Assert.True(File.Exists(Path.Combine(folder, "Error", "bad.job")));
            }
            finally
            {
                StopServer(form);
                // The watcher setting file is deleted so later tests start the server without this
                // watcher.
                File.Delete(_fx.Setting.GetJobFileWatcherSettingFile());
            }
        }
    }
}
