using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;
using static NorleRio.Orion.Printers.Tests.OrionFixture;

namespace NorleRio.Orion.Printers.Tests
{
    [Collection("Orion printers")]
    public class MessageTests
    {
        private readonly OrionFixture _o;

        public MessageTests(OrionFixture o)
        {
            _o = o;
        }

        private void Choose(MessageManagementForm form, string name)
        {
            _o.Run(() => { foreach (ListViewItem item in Field<ListView>(form, "messageListView").Items) item.Selected = item.Text == name; });
        }

        /// <summary>Picks the file in the file dialog a step opened and presses Open, as a user would.</summary>
        private void PickFile(string file)
        {
            Form dialog = null;
            _o.WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")) != null, "the file dialog");
            _o.Run(() =>
            {
                FileDialog files = Field<FileDialog>(dialog, "owner");
                Func<string, object> part = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(files);
                ((ComboBox)part("fileNameComboBox")).Text = file;
                ((Button)part("openSaveButton")).PerformClick();
            });
        }

        [Fact]
        public void O10_PrinterMessagesAreListedAndStationMessagesCopiedImportedFromZplAndDeleted()
        {
            File.WriteAllText(_o.PrinterFile(0, "messages/OnPrinter.orion"), "message");
            Assert.Contains(_o.Run(() => _o.Connections.GetMessageFileList(_o.Printer(0))), m => m.FileName.StartsWith("OnPrinter"));

            PrintNodeModel node = _o.Station("Manage", _o.Printer(0)), target = _o.Station("Manage copy", _o.Printer(0));
            _o.Message(node, "Keep", "KEEP");
            _o.Message(node, "Drop", "DROP");
            _o.Press(() => _o.PrintNodes.MessageManagement(null, node.Id, "Keep"));
            MessageManagementForm form = null;
            _o.WaitUntil(() => (form = Application.OpenForms.OfType<MessageManagementForm>().FirstOrDefault(f => f.Visible)) != null
                && Field<ListView>(form, "messageListView").Items.Count == 2, "the station's messages");

            // ZPL -> message (004).
            string zpl = Path.Combine(_o.Root, "Lot.zpl");
            File.WriteAllText(zpl, "^XA\r\n^FO50,40^A0N,30,30^FDLOT 41^FS\r\n^XZ\r\n");
            Host.Settings.ZPLLabel = true;
            Host.Settings.LastImportFileExtension = ".zpl";
            _o.WhenShown<SelectZplDpiForm>(f => Field<Button>(f, "okButton").PerformClick());
            _o.Press(() => Call(form, "importButton_Click", null, EventArgs.Empty));
            PickFile(zpl);
            _o.WaitUntil(() => PrintNodeManager.StorageAgent.ExistsMessage(node.Id, "Lot") && Field<ListView>(form, "messageListView").Items.Count == 3, "the converted message");

            Choose(form, "Drop");
            _o.Run(() => Call(form, "deleteButton_Click", null, EventArgs.Empty));
            Assert.False(PrintNodeManager.StorageAgent.ExistsMessage(node.Id, "Drop"));
            Assert.True(PrintNodeManager.StorageAgent.ExistsMessage(node.Id, "Keep"));
            Choose(form, "Keep");
            _o.WhenShown<PrintNodeSelectorForm>(f =>
            {
                ListBox nodes = Field<ListBox>(f, "printNodesListBox");
                nodes.SelectedItem = nodes.Items.Cast<object>().First(i => i.ToString() == "Manage copy");
                Call(f, "okButton_Click", null, EventArgs.Empty);
            });
            _o.Run(() => Call(form, "copyToButton_Click", null, EventArgs.Empty));
            Assert.True(PrintNodeManager.StorageAgent.ExistsMessage(target.Id, "Keep"));

            _o.CloseAll<MessageManagementForm>();
        }

        [Fact]
        public void O10_MessageRenamedWithTheExtensionTypedIsHeldToTheNameLimitWithoutIt()
        {
            PrintNodeModel node = _o.Station("Rename", _o.Printer(0));
            _o.Message(node, "Old", "OLD");
            string name = new string('n', MessageManagementForm.GetMessageFileNameMaxLength(node) - 2);
            _o.Press(() => _o.PrintNodes.MessageManagement(null, node.Id, "Old"));
            MessageManagementForm form = null;
            _o.WaitUntil(() => (form = Application.OpenForms.OfType<MessageManagementForm>().FirstOrDefault(f => f.Visible)) != null
                && Field<ListView>(form, "messageListView").Items.Count == 1, "the station's message");

            _o.Run(() => Call(form, "messageListView_AfterLabelEdit", null, new LabelEditEventArgs(0, name + ".orion")));
            Assert.True(PrintNodeManager.StorageAgent.ExistsMessage(node.Id, name));
            Assert.Equal(name, _o.Run(() => Field<ListView>(form, "messageListView").Items[0].Text));

            _o.CloseAll<MessageManagementForm>();
        }
    }
}
