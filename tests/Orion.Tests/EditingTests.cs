using System.Collections.Generic;
using System.Linq;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.Tests
{
    [Collection("Orion")]
    public class EditingTests
    {
        private readonly MainFormFixture _orion;

        public EditingTests(MainFormFixture orion)
        {
            _orion = orion;
            _orion.Reset();
        }

        private int Count()
        {
            return _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().Count);
        }

        [Fact]
        public void InsertEveryKind_UndoRedo_CopyPasteDelete_AlignAndZoom()
        {
            _orion.NewMessage("Editing");
            string[] kinds = { "Text", "ParaText", "Date", "Time", "Shift", "Counter", "Barcode", "Graphic_Line", "Graphic_Rectangle", "Graphic_Ellipse", "Graphic_HorizontalVerticalLine" };
            foreach (string kind in kinds)
            {
                int before = Count();
                _orion.Press("ribbonButton_Element_" + kind + "_Click");
                Assert.True(Count() == before + 1, kind + ": " + string.Join(" | ", _orion.Prompts));
            }

            _orion.Press("ribbonButton_Message_Undo_Click");
            Assert.Equal(kinds.Length - 1, Count());
            _orion.Press("ribbonButton_Message_Redo_Click");
            Assert.True(Count() == kinds.Length, "redo: " + string.Join(" | ", _orion.Prompts));

            // The two first elements: align them left, copy, paste, delete.
            List<ElementModel> two = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().Take(2).ToList());
            _orion.Run(() => _orion.Editor.SelectedView.SelectElements(two));
            _orion.Press("ribbonButton_Align_Left_Click");
            Assert.Equal(two[0].Location.X, two[1].Location.X);
            int count = Count();
            _orion.Press("ribbonButton_Clipboard_Copy_Click");
            _orion.Press("ribbonButton_Clipboard_Paste_Click");
            Assert.Equal(count + 2, Count());
            _orion.Press("ribbonButton_Clipboard_Delete_Click");
            Assert.Equal(count, Count());

            float zoom = _orion.Run(() => _orion.Editor.ZoomFactor);
            _orion.Press("ribbonButton_Zoom_ZoomIn_Click");
            Assert.True(_orion.Run(() => _orion.Editor.ZoomFactor) > zoom);

            _orion.CloseAll();
        }
    }
}
