/*
 * Exercises the message element models against the printhead of the shared MessageFixture: saving,
 * reopening and drawing a message with one element of each kind, counter and date formatting,
 * barcode validation, database-field filling, bitmap rotation, undo batches and system-id
 * substitution. Most tests make their own message through the fixture and close it at the end,
 * because the fixture's print station and printer are shared by every test in the "Message"
 * collection. Elements are compared through their saved XML, so everything SaveData writes takes
 * part in the round-trip check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.Model.Tests
{
    /// <summary>
    /// Joining the "Message" collection makes these tests share the one MessageFixture, so the host
    /// starts once, and with parallelization switched off for the assembly they run one after
    /// another.
    /// </summary>
    [Collection("Message")]
    public class ElementTests
    {
        private readonly MessageFixture _fixture;

        public ElementTests(MessageFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Every test works on the fixture's single printhead, so this gives the message's element
        /// container for that head.
        /// </summary>
        private MessageModel.PrintheadData Head(MessageModel message)
        {
            return message.GetPrintheadData(_fixture.Printhead);
        }

        /// <summary>
        /// A message with one element of each kind, placed one below the other.
        /// </summary>
        private MessageModel MessageWithElements(string name)
        {
            MessageModel message = _fixture.NewMessage(name);
            MessageModel.PrintheadData head = Head(message);

            TextElementModel text = new TextElementModel(head);
            text.SetFontData(_fixture.TestFont());
            text.Data = "LOT 42";
            text.Location = new Point(10, 4);
            head.AddElement(text, false);

            // The elements sit 26 dots apart for the 16-dot test font, while the barcode gets the
            // larger gap from 82 to 180 before the graphic.
            DatetimeElementModel date = new DatetimeElementModel(head);
            date.SetFontData(_fixture.TestFont());
            date.Location = new Point(10, 30);
            head.AddElement(date, false);

            CounterElementModel counter = new CounterElementModel(head);
            counter.SetFontData(_fixture.TestFont());
            counter.Location = new Point(10, 56);
            head.AddElement(counter, false);

            BarcodeElementModel barcode = new BarcodeElementModel(head);
            barcode.SetFontData(_fixture.TestFont());
            barcode.BarcodeSymbology = BarcodeSymbologyEnum.Code128;
            barcode.BarcodeTextPosition = BarcodeTextPositionEnum.BelowCenter;
            barcode.Data = "ABC123";
            barcode.Location = new Point(10, 82);
            head.AddElement(barcode, false);

            GraphicElementModel graphic = new GraphicElementModel(head);
            graphic.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Rectangle(2, true);
            graphic.GraphicSize = new Size(20, 12);
            graphic.Location = new Point(10, 180);
            head.AddElement(graphic, false);
            return message;
        }

        /// <summary>
        /// Keys each element by its Id and takes its saved XML as the value, so two messages can be
        /// compared element by element; ToDictionary throws if two elements share an Id.
        /// </summary>
        private static Dictionary<string, string> SavedElements(MessageModel.PrintheadData head)
        {
            return head.GetElementList().ToDictionary(e => e.Id, e => e.SaveData(false).SaveXml());
        }

        [Fact]
        public void MessageWithEveryKindOfElementIsSavedAndLoadedBackEqual()
        {
            MessageModel message = MessageWithElements("RoundTrip");
            string file = Path.Combine(Host.TempFolder, "RoundTrip.oms");
            message.SaveMessage(file, true, false);
            // The snapshot is taken after the file is written and before Close, while the
            // message's elements still exist.
            Dictionary<string, string> saved = SavedElements(Head(message));
            message.Close();

            MessageModel loaded = new MessageModel();
            loaded.OpenMessage(file);
            PrintheadModel printhead = loaded.Substrates[0].Printheads[0];
            // A barcode's bound is not read from the file; it is measured again when the
            // element is drawn.
            Rectangle content;
            // Only the drawing's effect on the bounds is wanted, so the bitmap is disposed at
            // once.
            loaded.GeneratePrintheadBitmap(printhead, false, false, false, out content).Dispose();
            Dictionary<string, string> read = SavedElements(loaded.GetPrintheadData(printhead));
            // The barcode keeps its human-readable text (a position the barcode settings list).
            Assert.Equal(BarcodeTextPositionEnum.BelowCenter, ((BarcodeElementModel)loaded.GetPrintheadData(printhead).GetElementById("Barcode 1")).BarcodeTextPosition);
            loaded.Close();

            // Each kind's single element carries the suffix 1, and sorting the keys makes the
            // check independent of the order in which elements are listed.
            Assert.Equal(new[] { "Barcode 1", "Counter 1", "Datetime 1", "Graphic 1", "Text 1" }, read.Keys.OrderBy(k => k).ToArray());
            // Every element's XML from before saving must match the XML after reopening, string
            // for string.
            foreach (KeyValuePair<string, string> element in saved)
                Assert.Equal(element.Value, read[element.Key]);
        }

        [Fact]
        public void PrintheadBitmapHasDotsWhereTheElementsStand()
        {
            MessageModel message = MessageWithElements("Bitmap");
            MessageModel.PrintheadData head = Head(message);
            Rectangle content;
            using (Bitmap bmp = message.GeneratePrintheadBitmap(_fixture.Printhead, false, false, false, out content))
            {
                // The bitmap has one row per jet, so the elements' y coordinates are bitmap rows
                // as they stand.
                Assert.Equal(head.Jets, bmp.Height);
                foreach (ElementModel element in head.GetElementList())
                {
                    Rectangle bound = element.Bound;
                    // An empty bound would let the loops below count nothing, so it is rejected
                    // first, with the element's Id as the failure message.
                    Assert.False(bound.IsEmpty, element.Id);
                    int dots = 0;
                    // Columns are shifted by content.Left because the bitmap starts at the left
                    // edge of the content; a pixel darker than half brightness counts as a dot.
                    for (int y = bound.Top; y < bound.Bottom; y++)
                        for (int x = bound.Left - content.Left; x < bound.Right - content.Left; x++)
                            if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) dots++;
                    Assert.True(dots > 0, element.Id + " has no dots in " + bound);
                }
                // Beside the elements the printhead stays blank.
                Assert.True(bmp.GetPixel(bmp.Width - 1, head.Jets - 1).GetBrightness() > 0.5f);
            }
            message.Close();
        }

        [Fact]
        public void CounterValuesAreWrittenInTheirFormat()
        {
            // 27 in base 16 is 1×16+11, written 1B, and in base 8 it is 3×8+3, written 33; in the
            // letter format A stands for 1, so AA is 1×26+1.
            Assert.Equal("27", CounterElementModel.CounterToString(27, CounterElementDataFormatEnum.Numeric, false));
            Assert.Equal("AA", CounterElementModel.CounterToString(27, CounterElementDataFormatEnum.Alpha, false));
            Assert.Equal("1B", CounterElementModel.CounterToString(27, CounterElementDataFormatEnum.Hex, false));
            Assert.Equal("33", CounterElementModel.CounterToString(27, CounterElementDataFormatEnum.Octal, false));
            // 27 in base 36, with digits 0 to 9 followed by letters, falls on the letter r.
            Assert.Equal("r", CounterElementModel.CounterToString(27, CounterElementDataFormatEnum.AlphaNumeric, true));

            long value;
            // Lower-case letters parse back too, so aa gives the same 27 as AA; G is no hex digit,
            // so 1G is refused.
            Assert.True(CounterElementModel.TryParseCounterString("aa", CounterElementDataFormatEnum.Alpha, out value));
            Assert.Equal(27, value);
            Assert.False(CounterElementModel.TryParseCounterString("1G", CounterElementDataFormatEnum.Hex, out value));
        }

        [Fact]
        public void DateIsShownInItsPrinterFormat()
        {
            MessageModel message = _fixture.NewMessage("Date");
            DatetimeElementModel date = new DatetimeElementModel(Head(message));
            date.SetFontData(_fixture.TestFont());
            // The pattern is turned into printer code letters here and back at the end, so the
            // mapping is checked both ways.
            date.Format = DatetimeElementModel.WindowsFormatToPrinterCode("DD/MM/YYYY");
            Assert.Equal("I/E/C", date.Format);   // printer code letters
            date.CurrentDateTime = new DateTime(2024, 3, 9, 14, 5, 7);
            Assert.Equal("09/03/2024", date.GetDisplayData(ElementDisplayFormatEnum.RealData));
            // Offset counts in days: 9 March plus 30 days runs past the 31 days of March and lands
            // on 8 April.
            date.Offset = 30;
            Assert.Equal("08/04/2024", date.GetDisplayData(ElementDisplayFormatEnum.RealData));
            Assert.Equal("DD/MM/YYYY", DatetimeElementModel.PrinterCodeToWindowsFormat(date.Format));
            message.Close();
        }

        [Fact]
        public void BarcodeDataIsValidatedForItsSymbology()
        {
            MessageModel message = _fixture.NewMessage("Barcode");
            BarcodeElementModel barcode = new BarcodeElementModel(Head(message));
            barcode.SetFontData(_fixture.TestFont());
            // With the check digit off, the data carries its own thirteenth digit: weighting the
            // first twelve digits 1,3,1,3… sums to 83, so the check digit is 7 and a final 8 is
            // rejected.
            barcode.BarcodeSymbology = BarcodeSymbologyEnum.Ean13;
            barcode.BarcodeTextPosition = BarcodeTextPositionEnum.None;
            barcode.BarcodeCheckDigit = false;

            barcode.Data = "5901234123457";
            Assert.True(barcode.IsDataValid);
            barcode.Data = "5901234123458";
            Assert.False(barcode.IsDataValid);
            message.Close();
        }

        [Fact]
        public void IntelligentMailDataOfAValidLengthIsKept()
        {
            MessageModel message = _fixture.NewMessage("IntelligentMail");
            BarcodeElementModel barcode = new BarcodeElementModel(Head(message));
            barcode.SetFontData(_fixture.TestFont());
            // A 20-digit tracking code, alone and with a 5-, 9- and 11-digit routing code.
            foreach (string data in new[] { "01234567094987654321", "0123456709498765432101234", "01234567094987654321012345678", "0123456709498765432101234567891" })
                Assert.Equal(data, barcode.ValidateBarcodeData(data, BarcodeSymbologyEnum.UspsIntelligentMail, null));
            message.Close();
        }

        [Fact]
        public void DatabaseRowFillsAFieldOfAMessageWithoutADataSource()
        {
            // A template as the DB message server takes it: the server has the data source, the
            // message none.
            MessageModel message = _fixture.NewMessage("DatabaseRow");
            MessageModel.PrintheadData head = Head(message);
            TextElementModel weight = new TextElementModel(head);
            weight.SetFontData(_fixture.TestFont());
            weight.Data = "WEIGHT";
            // Once the element is a database field, the row's value overwrites Data, which is why
            // WEIGHT ends up as 5.
            weight.ElementType = ElementTypeEnum.DatabaseField;
            weight.DatabaseField = "Weight";
            // Numeric, format "0", no date offsets, expression "?*2" (the value doubled).
            weight.DatabaseFieldFormat = "2|0|0|0|?*2";
            weight.DoNotPrintCondition = "[Weight] IsEmpty";
            head.AddElement(weight, false);

            // On a machine with a decimal comma the field's value reads "2,5".
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so 2,5 reads as 2.5, the expression
            // doubles it to 5.0, and format 0 writes 5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                PropertyList row = new PropertyList();
                row.SetProperty("Weight", "2,5");
                head.PrinterData.ApplyDBFieldData(row, Host.TempFolder, false, null);
            }
            finally
            {
                // The culture is restored in finally, so later tests on this thread parse numbers
                // as before even if the apply step throws.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal("5", weight.Data);
            message.Close();
        }

        [Fact]
        public void BitmapTurnedPastAHalfTurnStaysOnItsCanvas()
        {
            // Convert to graphic turns the elements' bitmap by minus the chosen angle; 200 degrees
            // gives -200.
            Bitmap bmp = new Bitmap(40, 10);
            bmp.SetResolution(300, 300);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(Color.Black);
            // All 400 pixels of the 40 by 10 bitmap start black, and more than 360 of them, over
            // 90 percent, must still be dark after the turn, which fails if the turned image is
            // cut off at the canvas edge.
            using (Bitmap turned = MonoBitmapDotMatrixHelper.RotateBmpAtDegrees(bmp, -200))
            {
                int dots = 0;
                for (int y = 0; y < turned.Height; y++)
                    for (int x = 0; x < turned.Width; x++)
                        if (turned.GetPixel(x, y).GetBrightness() < 0.5f) dots++;
                Assert.True(dots > 360, dots + " of 400 dots on the canvas");
            }
        }

        [Fact]
        public void PropertyChangeBatchIsUndoneAndRedoneAsOneStep()
        {
            MessageModel message = MessageWithElements("Undo");
            MessageModel.PrintheadData head = Head(message);
            TextElementModel text = head.GetElementById("Text 1") as TextElementModel;
            // Undo and Redo raise events and leave the restoring to the handler, so the test wires
            // ApplySteps to them.
            UndoManager undo = new UndoManager(message);
            undo.MonitorPrintheadData(head);
            // What the message editor does with a step (008 MessageEditorForm.UndoAction/RedoAction).
            undo.UndoRequested += (sender, item, e) => ApplySteps(item, true);
            undo.RedoRequested += (sender, item, e) => ApplySteps(item, false);

            // Both property changes between BeginBatchRecord and EndBatchRecord go into one
            // recorded item, which is why Count is 1 and not 2.
            undo.BeginBatchRecord(ActionTypeEnum.Update, text);
            text.BeginBatchSetProperties();
            text.Data = "LOT 43";
            text.Location = new Point(40, 8);
            text.EndBatchSetProperties();
            undo.EndBatchRecord();
            Assert.Equal(1, undo.Count);
            Assert.True(undo.CanUndo);

            undo.Undo();
            Assert.Equal("LOT 42", text.Data);
            Assert.Equal(new Point(10, 4), text.Location);
            Assert.True(undo.CanRedo);
            // Current reads 0 once the only step is undone.
            Assert.Equal(0, undo.Current);

            undo.Redo();
            Assert.Equal("LOT 43", text.Data);
            Assert.Equal(new Point(40, 8), text.Location);
            // After the redo no step lies ahead, so nothing is left to redo.
            Assert.False(undo.CanRedo);
            message.Close();
        }

        [Fact]
        public void SystemIdsInADatabaseRowAreReplacedWithThePrinters()
        {
            // The system id is set on the shared fixture printer and stays set for later tests of
            // the collection.
            PrinterModel printer = _fixture.Printhead.Printer;
            printer.Configuration.SetSysID(1, "LINE7");
            PropertyList row = new PropertyList();
            row.SetProperty("Lot", "{sysid 1}-A");
            row.SetProperty("Qty", "12");
            // The placeholder in Lot takes the printer's id 1 value and Qty passes through, while
            // the input row keeps its placeholder, so the result is a separate list.
            PropertyList applied = ElementModel.ApplySysIDOnDbData(row, printer);
            Assert.Equal("LINE7-A", applied.GetProperty("Lot"));
            Assert.Equal("12", applied.GetProperty("Qty"));
            Assert.Equal("{sysid 1}-A", row.GetProperty("Lot"));

            PropertyList plain = new PropertyList();
            plain.SetProperty("Qty", "12");
            // A row without any placeholder yields null instead of a list.
            Assert.Null(ElementModel.ApplySysIDOnDbData(plain, printer));
        }

        /// <summary>
        /// Replays one recorded item and its children. A ModifyElement item holds the element's
        /// properties as XML, the old state for undo and the new one for redo, and these are set
        /// back onto the affected element. On undo the children are replayed in reverse order, so
        /// later changes are taken back before earlier ones. Other item types only pass on to their
        /// children.
        /// </summary>
        private static void ApplySteps(ActionItem item, bool undo)
        {
            if (item.ActionType == ActionTypeEnum.ModifyElement)
            {
                PropertyList properties = new PropertyList();
                properties.LoadXml((undo ? item.OldStatus : item.NewStatus) as string);
                (item.AffectedObject as ElementModel).SetProperties(properties);
            }
            IEnumerable<ActionItem> children = undo ? item.ChildActions.AsEnumerable().Reverse() : item.ChildActions;
            foreach (ActionItem child in children) ApplySteps(child, undo);
        }
    }
}
