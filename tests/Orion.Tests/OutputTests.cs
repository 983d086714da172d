using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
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

        [Fact]
        public void SaveSelectionAsBitmap_RightAfterSelectingAll_DrawsEachElementAsItIs()
        {
            _orion.NewMessage("Selection");
            foreach (string kind in new[] { "Text", "Barcode", "Graphic_Rectangle" })
                _orion.Press("ribbonButton_Element_" + kind + "_Click");
            List<ElementModel> all = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList());
            TextElementModel text = all.OfType<TextElementModel>().First(e => !(e is BarcodeElementModel));
            string data = _orion.Run(() => text.Data);
            Rectangle bounds = _orion.Run(() => all.Select(e => e.Bound).Aggregate(Rectangle.Union));

            // The barcode picked, its data looked at in the ribbon's data box; then all selected and saved at once,
            // before the ribbon follows the selection (it does so on a 200 ms timer).
            BarcodeElementModel barcode = all.OfType<BarcodeElementModel>().First();
            _orion.Run(() => _orion.Editor.SelectedView.SelectElement(barcode));
            RibbonMultilineTextBox box = _orion.Run(() => MainFormFixture.Field<RibbonMultilineTextBox>(_orion.Main, "ribbonTextBox_Data_Text"));
            _orion.WaitUntil(() => box.Text == barcode.Data && box.TextBox.CanFocus, "the barcode's data in the ribbon");
            string bmp = Path.Combine(_orion.Root, "Bitmaps", "all.bmp");
            Directory.CreateDirectory(Path.GetDirectoryName(bmp));
            _orion.WhenFileDialog(bmp);
            _orion.Run(() =>
            {
                box.TextBox.Focus();
                _orion.Editor.SelectedView.SelectElements(all);
                MainFormFixture.Call(_orion.Main, "ribbonButton_App_SaveSelectedAsBmp_Click", _orion.Main, System.EventArgs.Empty);
            });

            Assert.Equal(data, _orion.Run(() => text.Data));
            using (Bitmap saved = new Bitmap(bmp))
                Assert.Equal(bounds.Size, saved.Size);
            _orion.CloseAll();
        }
    }
}
