using System.IO;
using System.Linq;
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
        public void PrintPreviewAndSaveSelectionAsBitmap()
        {
            _orion.NewMessage("Output");
            _orion.Press("ribbonButton_Element_Text_Click");

            bool previewShown = false;
            _orion.WhenShown<PrintPreviewDialog>(f => { previewShown = f.Document != null; f.Close(); });
            _orion.Press("ribbonButton_App_PrintPreview_Click");
            Assert.True(previewShown, string.Join(" | ", _orion.Prompts));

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
