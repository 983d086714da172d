/*
 * Sends a message from a print station to printers, then starts and stops printing. The results
 * are checked on the fixture's printers: the written message file, the last built message and the
 * production counter. First, the panel's own SendMessageToPrinter must stop at the trial prompt.
 * Send then repeats the later steps by hand: one file list per printer, then the job monitor. A
 * second station with two printers must be refused.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;
using static NorleRio.Orion.Printers.Tests.OrionFixture;

namespace NorleRio.Orion.Printers.Tests
{
    [Collection("Orion printers")]
    public class SendTests
    {
        private readonly OrionFixture _o;

        public SendTests(OrionFixture o)
        {
            _o = o;
        }

        /// <summary>
        /// Reads a localized string through the host assembly's non-public
        /// ThisUtils.GetResourceString with no format arguments, so the expected prompt matches the
        /// text the host shows.
        /// </summary>
        private static string Resource(string key)
        {
            return (string)typeof(Host).Assembly.GetType("NorleRio.Orion.Model.ThisUtils").GetMethod("GetResourceString", new[] { typeof(string), typeof(object[]) })
                .Invoke(null, new object[] { key, new object[0] });
        }

        /// <summary>PrintNodesPanelChildForm.SendMessageToPrinter's steps 3 and 4 (after its licence check).</summary>
        private bool Send(PrintNodeModel node, string name, params PrinterModel[] printers)
        {
            MessageModel message = _o.PrintNodes.OpenMessageFile(node, name);
            string folder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();
            List<PrinterCopyingFilesList> lists = new List<PrinterCopyingFilesList>();
            foreach (PrinterModel printer in printers)
            {
                // One copying list per printer for the single opened message, all generated into
                // the same temporary folder.
                PrinterCopyingFilesList files = new PrinterCopyingFilesList(new List<MessageModel> { message }, printer);
                files.GenerateSendingToPrinterFileList(printer.Id, folder);
                lists.Add(files);
            }
            using (SendMessagePrinterJobMonitorForm monitor = new SendMessagePrinterJobMonitorForm())
            {
                // A false Initialize ends the send before any form is shown; the two-printer case
                // relies on this.
                if (!monitor.Initialize(lists, message, null, null, false)) return false;
                monitor.ShowUI(_o.MainWindow);
                return true;
            }
        }

        [Fact]
        public void O7_MessageIsSentBuiltAndPrintedOnOnePrinterAndTwoPrintersExceedTheTrialLicence()
        {
            PrinterModel printer = _o.Printer(0);
            PrintNodeModel node = _o.Station("Send 41", printer);
            _o.Message(node, "Label41", "LOT 41");
            // The panel's send stops at Host.CheckTrialLicenseMode in the trial state (the licence stand-in refuses) ...
            _o.WhenShown<SendMessageToPrinterForm>(f => Call(f, "okButton_Click", null, System.EventArgs.Empty));
            _o.Run(() => _o.PrintNodes.SendMessageToPrinter(node.Id, "Label41", false, null));
            // The trial prompt must be the only prompt, and no message file may reach the printer.
            Assert.Equal(new[] { Resource("HOST_ERROR_TRIALMODE_LIMITEATION") }, _o.Prompts);
            Assert.False(File.Exists(_o.PrinterFile(0, "messages/Label41.orion")));

            // ... so the test goes on as the panel does past the check: file lists, then the job monitor.
            _o.Press(() => Send(node, "Label41", printer));
            SendMessagePrinterJobMonitorForm monitor = null;
            _o.WaitUntil(() => (monitor = Application.OpenForms.OfType<SendMessagePrinterJobMonitorForm>().FirstOrDefault(f => f.Visible)) != null
                && Field<bool>(monitor, "_okToClose"), "the sending");
            // The single printer task's jobs must all succeed; a failure names the job type and
            // its output.
            var jobs = _o.Run(() => Field<List<PrinterConnectionModel.PrinterTaskItem>>(monitor, "_printerTasks")).Single().Jobs;
            Assert.All(jobs, j => Assert.True(j.Succeeded, j.JobType + ": " + j.Output));
            _o.Run(() => monitor.Close());
            Assert.True(File.Exists(_o.PrinterFile(0, "messages/Label41.orion")));
            Assert.Equal("Label41", _o.StandIn.Printers[0].LastBuiltMessage);

            // Printing counts as started once the production counter rises above zero; after
            // stopping, the trigger must be off.
            Assert.True(_o.Run(() => _o.Connections.StartPrinting(printer)));
            _o.WaitUntil(() => _o.StandIn.Printers[0].ProductionCounter > 0, "a print");
            Assert.True(_o.Run(() => _o.Connections.StopPrinting(printer)));
            Assert.False(_o.StandIn.Printers[0].TriggerOn);

            // The trial licence sends to one printer only.
            PrintNodeModel two = _o.Station("Send 41+42", printer, _o.Printer(1));
            _o.Message(two, "Label42", "LOT 42");
            Assert.False(_o.Run(() => Send(two, "Label42", printer, _o.Printer(1))));
            Assert.Contains(_o.Prompts, p => p.Contains(" 1 "));
            Assert.False(File.Exists(_o.PrinterFile(1, "messages/Label42.orion")));
        }
    }
}
