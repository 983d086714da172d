using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NorleRio.Orion.Tests
{
    [Collection("Orion")]
    public class OutputTests
    {
        private readonly MainFormFixture _orion;

        public OutputTests(MainFormFixture orion)
        {
            _orion = orion;
            _orion.Reset();
        }

        [Fact]
        public void PrintPreview_PrintToAFilePrinter_AndSaveSelectionAsBitmap()
        {
            _orion.NewMessage("Output");
            _orion.Press("ribbonButton_Element_Text_Click");

            bool previewShown = false;
            _orion.WhenShown<PrintPreviewDialog>(f => { previewShown = f.Document != null; f.Close(); });
            _orion.Press("ribbonButton_App_PrintPreview_Click");
            Assert.True(previewShown, string.Join(" | ", _orion.Prompts));

            // Print to the file printer (.ci/run: CUPS queue OrionFile, device file:///tmp/orion-file-printer.ps), chosen in the print dialog.
            string printed = "/tmp/orion-file-printer.ps";
            File.Delete(printed);
            _orion.WhenShown<Form>(f =>
            {
                PrintDialog dialog = (PrintDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                MainFormFixture.Field<ComboBox>(dialog, "printer_combo").SelectedItem = "OrionFile";
                MainFormFixture.Field<Button>(dialog, "accept_button").PerformClick();
            });
            _orion.Press("ribbonButton_App_Print_Click");
            _orion.WaitUntil(() => File.Exists(printed) && File.ReadAllText(printed).Contains("%%EOF"), "the file printer's output (is the OrionFile queue set up?)", 30);
            Assert.Contains("%%Pages: 1", File.ReadAllText(printed));   // the message's one substrate

            string bmp = Path.Combine(_orion.Root, "Bitmaps", "selection.bmp");
            Directory.CreateDirectory(Path.GetDirectoryName(bmp));
            _orion.Run(() => _orion.Editor.SelectedView.SelectElements(_orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList()));
            _orion.WhenFileDialog(bmp);
            _orion.Press("ribbonButton_App_SaveSelectedAsBmp_Click");
            Assert.True(File.Exists(bmp), string.Join(" | ", _orion.Prompts));

            _orion.CloseAll();
        }
    }
}
