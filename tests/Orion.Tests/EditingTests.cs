/*
 * Drives the running Orion main window through the shared fixture to check message editing:
 * inserting each element kind, undo and redo, clipboard commands, alignment, zoom, the property
 * and element dialogs, PDF page import and moving a non-printing element to the edge. Most tests
 * open a new message, press ribbon handlers by name, and read the model back on the UI thread
 * through Run. Element counts and elements are always read from the first printhead of the first
 * substrate of the station the fixture set up. The tests share one main window, so each closes its
 * messages with CloseAll and restores any setting it changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;

namespace NorleRio.Orion.Tests
{
    /// <summary>
    /// The collection name makes every test here share the one MainFormFixture instance, and with
    /// it one running main window.
    /// </summary>
    [Collection("Orion")]
    public class EditingTests
    {
        private readonly MainFormFixture _orion;

        public EditingTests(MainFormFixture orion)
        {
            _orion = orion;
            // xUnit builds a new instance for each test, so this clears drivers and queued answers
            // left behind by the previous test.
            _orion.Reset();
        }

        private int Count()
        {
            // Reads the model through Run so it is touched only on the UI thread; the result is
            // the element count of the station's first printhead.
            return _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().Count);
        }

        [Fact]
        public void InsertEveryKind_UndoRedo_CopyPasteDelete_AlignAndZoom()
        {
            _orion.NewMessage("Editing");
            // Each name completes a handler name, for example "ribbonButton_Element_Date_Click";
            // there are eleven kinds.
            string[] kinds = { "Text", "ParaText", "Date", "Time", "Shift", "Counter", "Barcode", "Graphic_Line", "Graphic_Rectangle", "Graphic_Ellipse", "Graphic_HorizontalVerticalLine" };
            foreach (string kind in kinds)
            {
                int before = Count();
                _orion.Press("ribbonButton_Element_" + kind + "_Click");
                // Each press must add exactly one element; the failure text names the kind and the
                // prompts collected.
                Assert.True(Count() == before + 1, kind + ": " + string.Join(" | ", _orion.Prompts));
            }

            _orion.Press("ribbonButton_Message_Undo_Click");
            // Undo takes back only the last insertion, so 11 kinds leave 10 elements; redo must
            // restore all 11.
            Assert.Equal(kinds.Length - 1, Count());
            _orion.Press("ribbonButton_Message_Redo_Click");
            Assert.True(Count() == kinds.Length, "redo: " + string.Join(" | ", _orion.Prompts));

            // The two first elements: align them left, copy, paste, delete.
            List<ElementModel> two = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().Take(2).ToList());
            // The selection makes the following ribbon commands act on these two elements.
            _orion.Run(() => _orion.Editor.SelectedView.SelectElements(two));
            _orion.Press("ribbonButton_Align_Left_Click");
            // two holds the model objects themselves, so their locations show what Align Left did
            // to them.
            Assert.Equal(two[0].Location.X, two[1].Location.X);
            int count = Count();
            _orion.Press("ribbonButton_Clipboard_Copy_Click");
            _orion.Press("ribbonButton_Clipboard_Paste_Click");
            // Paste adds a copy of each of the two copied elements, and Delete on the current
            // selection must bring the count back to its value before the paste.
            Assert.Equal(count + 2, Count());
            _orion.Press("ribbonButton_Clipboard_Delete_Click");
            Assert.Equal(count, Count());

            float zoom = _orion.Run(() => _orion.Editor.ZoomFactor);
            _orion.Press("ribbonButton_Zoom_ZoomIn_Click");
            // The zoom factor must strictly grow from its value before Zoom In.
            Assert.True(_orion.Run(() => _orion.Editor.ZoomFactor) > zoom);

            // Closes without saving, so the next test starts with no message open.
            _orion.CloseAll();
        }

        [Fact]
        public void DeleteOfSelectedElements_IsUndoneAndRedone()
        {
            _orion.NewMessage("Undo delete");
            foreach (string kind in new[] { "Text", "Barcode", "Graphic_Rectangle" })
                _orion.Press("ribbonButton_Element_" + kind + "_Click");
            // Each element becomes its type name, data and bounds, sorted, so comparing two
            // snapshots checks content and position regardless of list order.
            System.Func<IEnumerable<string>> shown = () => _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList()
                .Select(e => e.GetType().Name + " " + e.Data + " " + e.Bound).OrderBy(t => t).ToList());
            // Copied into a list so the snapshot stays fixed as the elements change.
            List<string> before = shown().ToList();

            // Two of the three selected, deleted (the prompt answered Yes), then the delete undone and redone.
            List<ElementModel> two = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().Take(2).ToList());
            _orion.Run(() => _orion.Editor.SelectedView.SelectElements(two));
            // The fixture answers the delete prompt with Yes when no answer is queued.
            _orion.Press("ribbonButton_Clipboard_Delete_Click");
            // Three elements minus the two deleted leaves one.
            Assert.Equal(1, Count());
            _orion.Press("ribbonButton_Message_Undo_Click");
            // Undo must restore both deleted elements with the same data and bounds.
            Assert.Equal(before, shown());
            _orion.Press("ribbonButton_Message_Redo_Click");
            Assert.Equal(1, Count());
            _orion.CloseAll();
        }

        [Fact]
        public void PropertyDialog_AppliesAChange_AndCutRemovesTheSelection()
        {
            _orion.NewMessage("Properties");
            _orion.Press("ribbonButton_Element_Text_Click");
            // The only element on the new message is the text just inserted.
            TextElementModel text = _orion.Run(() => (TextElementModel)_orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList()[0]);
            // Saved so the finally block can restore it; Host.Settings is shared with every later
            // test.
            bool setting = _orion.Run(() => Host.Settings.TestElementPropertyEditor);
            try
            {
                // The property window (Options, test features) opens from the Properties button for the editor's element.
                _orion.Run(() => { Host.Settings.TestElementPropertyEditor = true; _orion.Editor.SelectedView.SelectElement(text); _orion.Main.ActiveControl = _orion.Editor; });
                _orion.Press("ribbonButton_PrintNode_Properties_Click");
                _orion.Run(() =>
                {
                    Form window = MainFormFixture.Field<Form>(_orion.Main, "_elementPropContainer");
                    // The window keeps its pages in _propertyPages; the text data page is picked
                    // by its type name.
                    Form page = MainFormFixture.Field<System.Collections.IList>(window, "_propertyPages").OfType<Form>().First(f => f.GetType().Name == "ElementPropertyTextDataChildForm");
                    MainFormFixture.Field<TextBox>(page, "dataTextBox").Text = "Lot 42";
                    // Calling the change handler applies the typed text to the model as the UI
                    // event would.
                    MainFormFixture.Call(page, "generalUIDataChangedEventHandler", null, System.EventArgs.Empty);
                    window.Close();
                });
                // text is the same model object, so its Data shows the applied change.
                Assert.Equal("Lot 42", _orion.Run(() => text.Data));
            }
            finally
            {
                _orion.Run(() => Host.Settings.TestElementPropertyEditor = setting);
            }

            _orion.Run(() => _orion.Editor.SelectedView.SelectElement(text));
            _orion.Press("ribbonButton_Clipboard_Cut_Click");
            // Cut removes the only element; paste must then bring back one with the same data,
            // proving the cut kept it on the clipboard.
            Assert.Equal(0, Count());
            _orion.Press("ribbonButton_Clipboard_Paste_Click");
            Assert.Equal("Lot 42", _orion.Run(() => ((TextElementModel)_orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList()[0]).Data));
            _orion.CloseAll();
        }

        [Fact]
        public void CalcFieldAndShiftDialogs_KeepWhatTheUserChose()
        {
            _orion.NewMessage("Dialogs");
            // A calc field with a group separator (its dialog opens as it is inserted).
            _orion.WhenShown<ElementPropCalcFieldForm>(f =>
            {
                MainFormFixture.Field<TextBox>(f, "formulaTextBox").Text = "1234567";
                // The combo box index is taken to be the enum's integer value.
                MainFormFixture.Field<ComboBox>(f, "dataTypeComboBox").SelectedIndex = (int)CalcFieldElementDataTypeEnum.Integer;
                // The assertion below expects this choice to give a "," separator.
                MainFormFixture.Field<ComboBox>(f, "groupSepComboBox").SelectedIndex = 2;
                MainFormFixture.Call(f, "okButton_Click", null, System.EventArgs.Empty);
            });
            // The driver is registered before the press because the dialog opens during the insert
            // and is handed over once shown.
            _orion.Press("ribbonButton_Element_CalcField_CalcField_Click");
            CalcFieldElementModel calc = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().OfType<CalcFieldElementModel>().Single());
            Assert.Equal(",", _orion.Run(() => calc.GroupSeparator));

            // A shift: the number of shifts goes no higher than the printer type takes.
            _orion.Press("ribbonButton_Element_Shift_Click");
            ShiftElementModel shift = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().OfType<ShiftElementModel>().Single());
            int max = _orion.Run(() => shift.PrintheadData.Printhead.Printer.PrinterType.MaxTotalShifts);
            _orion.Run(() => _orion.Editor.SelectedView.SelectElement(shift));
            // The driver runs posted on the UI thread, so an exception there is captured here for
            // the test thread; closing the form on failure lets the press return.
            System.Exception raised = null;
            bool shown = false;
            _orion.WhenShown<ElementPropShiftDataForm>(f =>
            {
                shown = true;
                try
                {
                    NumericUpDown total = MainFormFixture.Field<NumericUpDown>(f, "totalShiftsNumericUpDown");
                    total.Value = max;
                    // Steps one past the printer type's limit; the final assertion expects
                    // TotalShifts to stay at max.
                    total.UpButton();
                    MainFormFixture.Call(f, "okButton_Click", null, System.EventArgs.Empty);
                }
                catch (System.Exception ex)
                {
                    raised = ex;
                    f.Close();
                }
            });
            _orion.Press("ribbonButton_MoreShifts_Click");
            // Proves the dialog really opened, so the following checks are not passed vacuously.
            Assert.True(shown);
            Assert.Null(raised);
            Assert.Equal(max, _orion.Run(() => shift.TotalShifts));
            _orion.CloseAll();
        }

        [Fact]
        public void CalcFieldPropertyPage_KeepsTheGroupSeparatorTheUserPicks()
        {
            _orion.NewMessage("Calc page");
            _orion.WhenShown<ElementPropCalcFieldForm>(f =>
            {
                MainFormFixture.Field<TextBox>(f, "formulaTextBox").Text = "1234567";
                MainFormFixture.Field<ComboBox>(f, "dataTypeComboBox").SelectedIndex = (int)CalcFieldElementDataTypeEnum.Integer;
                MainFormFixture.Call(f, "okButton_Click", null, System.EventArgs.Empty);
            });
            _orion.Press("ribbonButton_Element_CalcField_CalcField_Click");
            CalcFieldElementModel calc = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList().OfType<CalcFieldElementModel>().Single());
            bool setting = _orion.Run(() => Host.Settings.TestElementPropertyEditor);
            try
            {
                // On the calc field page the whole number is grouped with ",", checked and then applied.
                _orion.Run(() => { Host.Settings.TestElementPropertyEditor = true; MainFormFixture.Call(_orion.Main, "ShowElementProperties", calc, _orion.Editor); });
                string preview = _orion.Run(() =>
                {
                    Form window = MainFormFixture.Field<Form>(_orion.Main, "_elementPropContainer");
                    Form page = MainFormFixture.Field<System.Collections.IList>(window, "_propertyPages").OfType<Form>().First(f => f.GetType().Name == "ElementPropertyCalcFieldChildForm");
                    MainFormFixture.Field<ComboBox>(page, "groupSepComboBox").SelectedIndex = 2;
                    // Validation refreshes the preview: 1234567 grouped by thousands with ","
                    // reads "1,234,567".
                    MainFormFixture.Call(page, "ValidateUIData", false);
                    string shown = MainFormFixture.Field<TextBox>(page, "previewTextBox").Text;
                    MainFormFixture.Call(page, "generalUIDataChangedEventHandler", null, System.EventArgs.Empty);
                    window.Close();
                    return shown;
                });
                Assert.Equal("1,234,567", preview);
                Assert.Equal(",", _orion.Run(() => calc.GroupSeparator));
            }
            finally
            {
                _orion.Run(() => Host.Settings.TestElementPropertyEditor = setting);
            }
            _orion.CloseAll();
        }

        [Fact]
        public void PdfPageImport_ForAHeadWithMoreDotsAcross_WidensThePage()
        {
            // A one inch square page, for a head type of 300 dots down and 600 across an inch.
            string folder = System.IO.Path.Combine(_orion.Root, "Temp");
            System.IO.Directory.CreateDirectory(folder);
            string pdf = System.IO.Path.Combine(folder, "Square.pdf");
            // A minimal one-page PDF whose MediaBox of 72 by 72 points is one inch square.
            System.IO.File.WriteAllText(pdf, "%PDF-1.1\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n"
                + "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 72 72]>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n");
            // 300 jets over a 1.0 inch orifice height give 300 dots down an inch; DpiX gives 600
            // across.
            NorleRio.Orion.Utility.PropertyList wide = new NorleRio.Orion.Utility.PropertyList { Id = "Wide300x600" };
            wide.SetProperty("JetCount", "300");
            wide.SetProperty("OrificeHeight", "1.0");
            wide.SetProperty("DpiX", "600");
            string image = _orion.Run(() =>
            {
                Host.PrintheadTypeManagerInstance.PrintheadTypes.Add(new PrintheadTypeModel(wide));
                Host.Settings.PdfImportPageIndex = 1;
                Host.Settings.PdfImportDpiY = 0;
                Host.Settings.PdfImportDpiCorrection = true;
                // Suppressing the options dialog keeps the import from stopping for a window no
                // driver answers.
                Host.Settings.SetDonotShowOptionDlg("PDFImportOptionsForm", true);
                // The printhead carries only the type id, which selects the head type added above.
                return MessageEditorForm.GenerateImageFromPDFPage_C1("C1", null, pdf, System.IO.Path.Combine(folder, "Square.jpg"), new PrintheadModel { PrintheadTypeId = "Wide300x600" });
            });
            // One inch at 600 dots across and 300 down gives 600 by 300; using disposes the image
            // so the file is released.
            using (System.Drawing.Image page = System.Drawing.Image.FromFile(image))
                Assert.Equal(new System.Drawing.Size(600, 300), page.Size);
        }

        [Fact]
        public void MoveToLeftMost_OfAnElementThatDoesNotPrint_PutsItAtTheEdge()
        {
            _orion.NewMessage("Do not print");
            _orion.Press("ribbonButton_Element_Text_Click");
            ElementModel text = _orion.Run(() => _orion.Document.GetPrintheadData(_orion.Station.Substrates[0].Printheads[0]).GetElementList()[0]);
            _orion.Run(() => _orion.Editor.SelectedView.SelectElement(text));
            // Checks the Do-not-print ribbon box directly through its field, which must make the
            // selected element not visible.
            _orion.Run(() => MainFormFixture.Field<C1.Win.C1Ribbon.RibbonCheckBox>(_orion.Main, "ribbonCheckBox_ElementDoNotPrint").Checked = true);
            Assert.False(_orion.Run(() => text.Visible));

            _orion.Press("ribbonButton_Moveto_Left_Most_Click");
            // Move Left Most must still put the element's left bound at 0 although it does not
            // print.
            Assert.Equal(0, _orion.Run(() => text.Bound.Left));
            _orion.CloseAll();
        }
    }
}
