using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using Xunit;
using static NorleRio.Orion.Printers.Tests.OrionFixture;

namespace NorleRio.Orion.Printers.Tests
{
    [Collection("Orion printers")]
    public class ExportTests
    {
        private readonly OrionFixture _o;

        public ExportTests(OrionFixture o)
        {
            _o = o;
        }

        private Form Dialog()
        {
            Form dialog = null;
            _o.WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")) != null, "the dialog");
            return dialog;
        }

        [Fact]
        public void O11_MessagesExportedToAShareFolderAreImportedBackIntoAStation()
        {
            PrinterModel printer = _o.Printer(0);
            PrintNodeModel node = _o.Station("Export", printer), back = _o.Station("Import", printer);
            _o.Message(node, "Out", "OUT");
            string share = Path.Combine(_o.Root, "share") + "/";
            Directory.CreateDirectory(share);

            // The panel asks for the printers and the folder, then stops at the trial state (Host.CheckTrialLicenseMode) ...
            _o.WhenShown<SendMessageToPrinterForm>(f => Call(f, "okButton_Click", null, EventArgs.Empty));
            _o.Press(() => _o.PrintNodes.ExportMessageToUSBDisk(_o.PrintNodes.OpenMessageFile(node, "Out"), true));
            Form folder = Dialog();
            _o.Run(() =>
            {
                ((FolderBrowserDialog)Field<object>(folder, "owner")).SelectedPath = share;
                Descendants(folder).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
            _o.WaitUntil(() => _o.Prompts.Count > 0, "the answer");
            Assert.Contains(_o.Prompts, p => p.Contains("trial"));
            Assert.Equal(share, Host.Settings.MessageExportFolder);

            // ... so the test goes on as the panel does past the check: export option file, file list, copy to the folder.
            _o.Run(() =>
            {
                MessageModel message = _o.PrintNodes.OpenMessageFile(node, "Out");
                string temp = PrintNodeManager.StorageAgent.CreateMessageTempFolder(), error;
                Assert.True(PrinterCopyingFilesList.CreateExportOptionFile(temp, Host.Settings.PrinterMessagesOperationInExport, out error));
                PrinterCopyingFilesList files = new PrinterCopyingFilesList(new System.Collections.Generic.List<MessageModel> { message }, printer);
                files.GenerateExportFileList(printer.Id, temp, error);
                foreach (PrinterCopyingFilesList.PrinterFileData file in files.Files)
                    Assert.True(FileIOUtility.TrySafeCopyFile(file.SourceFile, share + "NorleRio\\Orion\\Messages\\" + file.TargetFile));
                message.CloseMessage();
            });
            string exported = Directory.GetFiles(share, "Out.orion", SearchOption.AllDirectories).Single();

            // Import (the station's Import menu item) from the folder.
            Host.Settings.LastImportFileExtension = ".orion";
            _o.Press(() => _o.PrintNodes.MessageManagement("import", back.Id, string.Empty));
            Form files2 = Dialog();
            _o.Run(() =>
            {
                FileDialog dialog = Field<FileDialog>(files2, "owner");
                Func<string, object> part = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                ((ComboBox)part("fileNameComboBox")).Text = exported;
                ((Button)part("openSaveButton")).PerformClick();
            });
            _o.WaitUntil(() => PrintNodeManager.StorageAgent.ExistsMessage(back.Id, "Out"), "the imported message");
            _o.CloseAll<MessageManagementForm>();
        }
    }
}
