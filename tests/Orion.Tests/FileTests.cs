using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.Tests
{
    [Collection("Orion")]
    public class FileTests
    {
        private readonly MainFormFixture _orion;

        public FileTests(MainFormFixture orion)
        {
            _orion = orion;
            _orion.Reset();
        }

        [Fact]
        public void NewSaveSaveAsCloseOpenAndRecent()
        {
            MessageModel message = _orion.NewMessage("Carton");
            Assert.Equal("Carton", message.MessageName);
            _orion.Press("ribbonButton_File_Save_Click");
            string file = message.MessageFileFullName;
            Assert.True(File.Exists(file), file);

            _orion.WhenShown<NorleRio.Orion.UI.MessageNameEditorForm>(f =>
            {
                MainFormFixture.Field<System.Windows.Forms.TextBox>(f, "messageNameTextBox").Text = "Carton 2";
                MainFormFixture.Call(f, "okButton_Click", null, System.EventArgs.Empty);
            });
            _orion.Press("ribbonButton_File_SaveAs_Click");
            Assert.Equal("Carton 2", _orion.Document.MessageName);
            Assert.True(File.Exists(_orion.Document.MessageFileFullName));

            _orion.Press("ribbonButton_File_Close_Click");
            Assert.Null(_orion.Document);

            // The file dropped on the window: the drag is taken as a copy, the drop opens it; it joins the recent documents.
            DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            _orion.Run(() => MainFormFixture.Call(_orion.Main, "MainForm_DragEnter", _orion.Main, drop));
            Assert.Equal(DragDropEffects.Copy, drop.Effect);
            _orion.Run(() => MainFormFixture.Call(_orion.Main, "MainForm_DragDrop", _orion.Main, drop));
            Assert.Equal("Carton", _orion.Document.MessageName);
            _orion.Press("ribbonButton_File_Close_Click");
            AppSettings.RecentDocument recent = _orion.Run(() => Host.Settings.GetRecentDocumentList().First());
            _orion.Run(() => MainFormFixture.Call(_orion.Main, "recentDocumentItem_Click", new C1.Win.C1Ribbon.RibbonListItem { Tag = recent }, System.EventArgs.Empty));
            Assert.Equal("Carton", _orion.Document.MessageName);
            _orion.Press("ribbonButton_File_Close_Click");
        }
    }
}
