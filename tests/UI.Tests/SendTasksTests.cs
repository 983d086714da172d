/*
 * Checks how the send-message monitor turns per-printer file lists into job queues. For one
 * printer with clean-first, the expected order is a file clean, a wait, the two file writes,
 * setting the message file and a build. A build-time read follows when that setting is on. With
 * two printers, the licence's one-printer limit must make Initialize fail with a prompt.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRio.Orion.Model;
using Xunit;
using static NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class SendTasksTests
    {
        private readonly UiFixture _ui;

        public SendTasksTests(UiFixture ui)
        {
            _ui = ui;
        }

        /// <summary>
        /// Builds two entries: the message, written always, and a font marked SkipIfExists with a
        /// pretty name. cleanFirst sets whether the printer's files are cleaned first.
        /// </summary>
        private static PrinterCopyingFilesList Files(PrinterModel printer, bool cleanFirst)
        {
            PrinterCopyingFilesList list = new PrinterCopyingFilesList(printer) { FileCleanFirst = cleanFirst };
            list.Files.Add(new PrinterCopyingFilesList.PrinterFileData { SourceFile = "/tmp/send/Label.msg", TargetFile = "Label.msg" });
            list.Files.Add(new PrinterCopyingFilesList.PrinterFileData { SourceFile = "/tmp/send/FONT16.FNT", TargetFile = "FONT16.FNT", SkipIfExists = true, PrettyName = "Font 16" });
            return list;
        }

        [Fact]
        public void EachPrinterGetsCleanUploadSelectAndBuildJobsWithinTheLicensedPrinterCount()
        {
            PrinterModel first = PrinterEditorTests.RegisterPrinter("CP2401070", "127.0.0.1");
            PrinterModel second = PrinterEditorTests.RegisterPrinter("CP2401071", "127.0.0.2");
            MessageModel message = new MessageModel { MessageName = "Label.msg" };

            List<PrinterTaskItem> tasks = _ui.Run(() =>
            {
                using (SendMessagePrinterJobMonitorForm monitor = new SendMessagePrinterJobMonitorForm())
                {
                    Assert.True(monitor.Initialize(new List<PrinterCopyingFilesList> { Files(first, true) }, message, null, null, false));
                    // The private task list is taken while the monitor is alive; the returned
                    // reference is asserted after the form is disposed.
                    return UiFixture.Field<List<PrinterTaskItem>>(monitor, "_printerTasks");
                }
            });
            PrinterTaskItem task = Assert.Single(tasks);
            Assert.Same(first, task.Printer);
            var expected = new List<PrinterJobTypeEnum> { PrinterJobTypeEnum.FileClean, PrinterJobTypeEnum.WaitForEvent,
                PrinterJobTypeEnum.WriteFile, PrinterJobTypeEnum.WriteFileIfNotExists, PrinterJobTypeEnum.SetMessageFile, PrinterJobTypeEnum.BuildMessage };
            // ReadBuildTime is expected only when ShowMessageBuildTime is on, so the check follows
            // the loaded settings.
            if (Host.Settings.ShowMessageBuildTime) expected.Add(PrinterJobTypeEnum.ReadBuildTime);
            Assert.Equal(expected, task.Jobs.Select(j => j.JobType));
            // The wait job's input is two integers: the clean waiting time in milliseconds, then
            // 3000. For example, 5 waiting seconds give {5000, 3000}.
            Assert.Equal(new[] { Host.Settings.FileCleanWaitingSeconds * 1000, 3000 }, (int[])task.Jobs[1].Input);
            // The plain write job's input is the source path followed by the target name.
            Assert.Equal(new[] { "/tmp/send/Label.msg", "Label.msg" }, (string[])task.Jobs[2].Input);
            // The skip-if-exists upload is titled with the file's pretty name, not its file name.
            Assert.Equal(ThisUtilsText.Get("SENDMSGMONITOR_UPLOADFILE", "Font 16"), task.Jobs[3].Title);
            // The set-message job's input is the message name.
            Assert.Equal("Label.msg", task.Jobs[4].Input);

            // The trial licence sends to one printer at a time.
            Assert.Equal(1, NLSV10LicenseHelper.LicenseData.SupportedPrinters);
            // Two file lists exceed the one licensed printer, so Initialize returns false.
            Assert.False(_ui.Run(() =>
            {
                using (SendMessagePrinterJobMonitorForm monitor = new SendMessagePrinterJobMonitorForm())
                    return monitor.Initialize(new List<PrinterCopyingFilesList> { Files(first, false), Files(second, false) }, message, null, null, false);
            }));
            // The prompt is formatted with the licensed count 1 and the rebranded company name.
            Assert.Equal(new[] { ThisUtilsText.Get("SENDMSG_ERROR_EXCEEDINGLICENSEPRINTERS", 1, Host.ReBrandHelperInstance.GetCompanyNameWithEnglish()) }, _ui.Prompts);
        }
    }
}
