/*
 * Runs the connections panel's printer tools against the fixture's second printer. Each effect is
 * checked in the printer's files or in its replies to Command. Tools that open a dialog get their
 * answers queued with WhenShown before the tool is called. The upgrade test writes a package and
 * Version.xml into Host.UpdatesFolder, then replays the main form's upgrade path: the printers
 * selector, the download configuration dialog and the task monitor. Meanwhile it watches the
 * printer's updates folder for the uploaded package.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;
using static NorleRio.Orion.Printers.Tests.OrionFixture;

namespace NorleRio.Orion.Printers.Tests
{
    [Collection("Orion printers")]
    public class ToolTests
    {
        private readonly OrionFixture _o;

        public ToolTests(OrionFixture o)
        {
            _o = o;
        }

        [Fact]
        public void O9_ToolsCleanFilesSetTimeInkCounterCalibrationKeyboardAndPasscodeOnThePrinter()
        {
            PrinterModel printer = _o.Printer(1);
            // A file left in the printer's messages folder, which FileClean must remove.
            File.WriteAllText(_o.PrinterFile(1, "messages/Old.orion"), "old");
            Assert.True(_o.Run(() => _o.Connections.FileClean(printer)));
            Assert.False(File.Exists(_o.PrinterFile(1, "messages/Old.orion")));

            // The date is read back with the "t" command; the comparison stops at the minutes, so
            // the seconds are not checked.
            Assert.True(_o.Run(() => _o.Connections.SetPrinterDateTime(printer, new DateTime(2030, 1, 2, 3, 4, 5))));
            Assert.StartsWith("ACK-Date = 01/02/2030 03:04", _o.Command(1, "t"));
            // Resets ink 1 to 40 percent, which the "o" command's reply must confirm.
            Assert.True(_o.Run(() => _o.Connections.ResetInkLevel(printer, 1, 40)));
            Assert.Equal("ACK-Ink Level=40%", _o.Command(1, "o"));
            // Sets the counter to a nonzero value first, so that the reset to 0 can be seen.
            _o.Command(1, "PRODUCTION_COUNTER=7");
            Assert.True(_o.Run(() => _o.Connections.ResetProductionCounter(printer, 0)));
            Assert.Equal(0, _o.StandIn.Printers[1].ProductionCounter);

            Assert.True(_o.Run(() => _o.Connections.ResetCalibration(printer)));
            // The pointercal file in the printer type folder must have been copied unchanged to
            // the printer's etc folder.
            Assert.Equal(File.ReadAllText(Path.Combine(Host.PrinterTypeFolder, "pointercal")), File.ReadAllText(_o.PrinterFile(1, "etc/pointercal")));

            // The keyboard dialog is accepted as shown. The custom key file must then exist on the
            // printer, and the printer must report the custom keyboard as on.
            _o.WhenShown<PrinterCustomKeyboardForm>(f => Call(f, "okButton_Click", null, EventArgs.Empty));
            Assert.True(_o.Run(() => _o.Connections.CustomizeKeyboard(printer)));
            Assert.True(File.Exists(_o.PrinterFile(1, printer.GetRemoteCustomKeyFile())));
            Assert.Equal("ACK-CUSTOM_KEYBOARD=True", _o.Command(1, "GET_CUSTOM_KEYBOARD"));

            _o.WhenShown<PrinterOperatorPasscodeForm>(f =>
            {
                // Both code boxes get the same value, so the new code and its confirmation agree.
                Field<TextBox>(f, "newCodeTextBox").Text = Field<TextBox>(f, "confirmCodeTextBox").Text = "2468";
                Call(f, "okButton_Click", null, EventArgs.Empty);
            });
            Assert.True(_o.Run(() => _o.Connections.SetOperatorPasscode(printer, false)));
            Assert.True(File.Exists(_o.PrinterFile(1, printer.GetRemoteOperatorPasscodeFile())));
        }

        [Fact]
        public void O9_UpgradeSendsThePackageOfTheUpdatesFolderAndTheUpdateRuns()
        {
            // An update downloaded for CoPilot printers: Updates/Version.xml and its package.
            Directory.CreateDirectory(Path.Combine(Host.UpdatesFolder, "CoPilot"));
            // The filename property in Version.xml below names this package.
            File.WriteAllText(Path.Combine(Host.UpdatesFolder, "CoPilot", "update.tar.gz"), "package");
            File.WriteAllText(Path.Combine(Host.UpdatesFolder, "Version.xml"), "<setting id=\"Versions\"><section id=\"CoPilot\"><prop name=\"version\" value=\"9.0.1\" />" +
                "<prop name=\"software_version\" value=\"9.0.1\" /><prop name=\"filename\" value=\"update.tar.gz\" /><prop name=\"update_time\" value=\"3\" /></section></setting>");
            PrinterModel printer = _o.Printer(1);
            string upload = _o.PrinterFile(1, "updates/update.tar.gz");
            // The watcher only records that a file was created in the printer's updates folder;
            // the flag is checked after the monitor has finished.
            FileSystemWatcher watcher = new FileSystemWatcher(Path.GetDirectoryName(upload)) { EnableRaisingEvents = true };
            bool uploaded = false;
            watcher.Created += (s, e) => uploaded = true;

            // 001 MainForm ribbonButton_Tools_UpgradePrinters_Click: the printers selector (online printers), the user ticks one.
            _o.WhenShown<PrintersSelectorForm>(f =>
            {
                // Checks only the row whose printer has the test printer's serial number and
                // unchecks all others.
                foreach (ListViewItem item in Field<ListView>(f, "printersListView").Items) item.Checked = ((PrinterModel)item.Tag).SerialNo == printer.SerialNo;
                Call(f, "okButton_Click", null, EventArgs.Empty);
            });
            // Created outside Press so the test can poll the monitor once the upgrade path
            // returns.
            PrinterTasksMonitorForm monitor = new PrinterTasksMonitorForm();
            _o.Press(() =>
            {
                PrinterModel[] printers;
                using (PrintersSelectorForm selector = new PrintersSelectorForm())
                {
                    selector.SetData(null);
                    Assert.True(selector.SelectDataUI(_o.MainWindow, "Upgrade", null, null, false, null, null, false, false, true, false, !Host.Settings.ShowAllOnlinePrinters));
                    // GetData returns an object array whose third element holds the chosen
                    // printers; exactly one is expected.
                    printers = (PrinterModel[])((object[])selector.GetData())[2];
                    Assert.Equal(printer.SerialNo, Assert.Single(printers).SerialNo);
                }
                using (DownloadConfigurationForm download = new DownloadConfigurationForm())
                {
                    download.Initialize(printers);
                    download.ShowDialog(_o.MainWindow);
                    Assert.True(download.GetResult());
                }
                // GenerateUpdatePrinterTasks may return null; the monitor is shown only when there
                // are tasks and Initialize accepts them.
                var tasks = PrinterTasksGenerator.GenerateUpdatePrinterTasks(printers, monitor);
                if (tasks != null && monitor.Initialize("Upgrade", tasks, true)) monitor.ShowUI(_o.MainWindow);
            });
            // Waits with a limit of 120 instead of the default for the monitor's _okToClose flag.
            _o.WaitUntil(() => monitor.Visible && Field<bool>(monitor, "_okToClose"), "the upgrade", 120);
            _o.Run(() => monitor.Close());
            Assert.True(uploaded);
            // The printer reports the result of the update through SW_UPDATE_STATUS.
            Assert.Equal("ACK-SW Update Successful", _o.Command(1, "SW_UPDATE_STATUS"));
        }
    }
}
