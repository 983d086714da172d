/*
 * Tests the ZPL label converter against a Host started once through the nested OrionHostFixture.
 * That fixture turns on ZPL labels, registers one printer and builds a print node; the node is not
 * added to the manager. Each test writes a label to a temp file and converts it through Convert
 * with both dpi values at 300, so ZPL dot positions are compared directly with element locations.
 * It then inspects the elements on the node's only printhead, the converter's ConvertErrors and,
 * in one test, the log file. An assembly attribute turns off parallel test runs, because the tests
 * share the process-wide Host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using NorleRio.Orion.Model;
using Xunit;
using static NorleRio.Orion.MessageConverter.ZPLMessageConverter;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.MessageConverter.Tests
{
    /// <summary>
    /// One fixture instance, built before the first test, is shared by every test of this class.
    /// </summary>
    public class ZPLConverterTests : IClassFixture<ZPLConverterTests.OrionHostFixture>
    {
        /// <summary>
        /// Starts Orion's Host the way MainForm does in the test's own installation (bin/Orion/Bin and
        /// its sibling folders), and makes a print station with one CoPilot printhead (256 jets, 300 dpi).
        /// </summary>
        public class OrionHostFixture
        {
            public PrintNodeModel PrintNode { get; private set; }

            public OrionHostFixture()
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
                // PrintNode and Temp under root are deleted so nothing from an earlier run is
                // loaded.
                foreach (string folder in new[] { "PrintNode", "Temp" })
                    if (Directory.Exists(Path.Combine(root, folder))) Directory.Delete(Path.Combine(root, folder), true);

                Host host = Host.GetInstance();
                host.LoadRootAndLanguageSettings();
                host.LoadAppSettings();
                // ZPLLabel is set after LoadAppSettings, so the loaded settings cannot overwrite
                // it, and before the app data is loaded.
                Host.Settings.ZPLLabel = true;
                host.CheckAppFilesAndFolders(null);
                host.LoadAppData(null, true);

                PrinterModel printer = new PrinterModel();
                printer.Id = printer.SerialNo = "CP2401020";
                printer.PrinterType = PrinterModel.RetrievePrinterType(printer.SerialNo, null);
                printer.UpdatePrinterPrintheadJetsAndType(0, null);
                // The printer is registered with the manager, but the print node below stays local
                // to the fixture.
                Host.PrinterManagerInstance.UpdateItem(printer, false);

                SubstrateModel substrate = new SubstrateModel(SubstrateSurfaceEnum.Front, "Front", 4.0, 1.0);
                // The printhead comes from the local printer model, and the substrate is 4.0 by
                // 1.0.
                substrate.AddPrinthead(printer.Printheads[0], 0.0, 0);
                PrintNode = new PrintNodeModel();
                PrintNode.Name = "ZPL";
                PrintNode.Substrates.Add(substrate);
                PrintNode.SyncDimensionsFromSubstrate(substrate);
            }
        }

        private readonly OrionHostFixture _host;

        public ZPLConverterTests(OrionHostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Converts the label at 300 dpi into a message of the same dpi, so ZPL dots are Orion dots.
        /// </summary>
        private MessageModel Convert(ZPLMessageConverter converter, string zpl, out string logFile)
        {
            // Each call writes its own temp label and log file, so a log holds only that
            // conversion's entries.
            string zplFile = Host.GetTempFilename(".zpl");
            File.WriteAllText(zplFile, zpl);
            logFile = Host.GetTempFilename(".log");
            // The two 300 arguments are the label and message resolutions. The log file name is
            // passed so errors are written there.
            return converter.Convert(zplFile, 300, 300, 0, true, false, 0, 0, -1, 100, _host.PrintNode,
                false, false, MessageModel.LabelAlignmentEnum.None, logFile, true);
        }

        private List<ElementModel> Elements(MessageModel message)
        {
            // This reads the only printhead of the only substrate, where every converted element
            // is placed.
            return message.GetPrintheadData(_host.PrintNode.Substrates[0].Printheads[0]).GetElementList();
        }

        [Fact]
        public void TextAndBarcodeFieldsBecomeElementsAtTheirFieldOrigins()
        {
            ZPLMessageConverter converter = new ZPLMessageConverter();
            string logFile;
            // ^FO sets each field's origin and ^FS ends the field. The ^BC field is a Code 128
            // barcode 60 dots high with its interpretation line on, and ^BY2 sets its module
            // width.
            MessageModel message = Convert(converter,
                "^XA\r\n^FO50,40^A0N,30,30^FDLOT 42^FS\r\n^BY2^FO60,100^BCN,60,Y,N,N^FDABC123^FS\r\n^XZ\r\n", out logFile);

            Assert.NotNull(message);
            // Only Error entries fail the test. Entries of other types are allowed here.
            Assert.DoesNotContain(converter.ConvertErrors, e => e.ErrorType == ConvertErrorModel.ConvertErrorTypeEnum.Error);
            List<ElementModel> elements = Elements(message);
            Assert.Equal(2, elements.Count);

            ElementModel text = elements.Single(e => !(e is BarcodeElementModel));
            Assert.IsType<TextElementModel>(text);
            Assert.Equal("LOT 42", text.Data);
            // The text sits exactly at its ^FO origin of 50,40 because label and message share 300
            // dpi.
            Assert.Equal(new Point(50, 40), text.Location);

            BarcodeElementModel barcode = elements.OfType<BarcodeElementModel>().Single();
            Assert.Equal(BarcodeSymbologyEnum.Code128, barcode.BarcodeSymbology);
            Assert.Equal("ABC123", barcode.Data);
            Assert.Equal(new Point(60, 100), barcode.Location);
            Assert.Equal(BarcodeTextPositionEnum.BelowCenter, barcode.BarcodeTextPosition); // ^BC interpretation line Y
            message.Close();
        }

        [Fact]
        public void UnknownAndMalformedCommandsAreLoggedAndTheOtherFieldsConverted()
        {
            ZPLMessageConverter converter = new ZPLMessageConverter();
            string logFile;
            // ^QQ5 is not a known command, and ^FOx,70 has a non-numeric x. Both ^GB boxes are
            // still converted.
            MessageModel message = Convert(converter,
                "^XA^FO20,30^GB100,20,3^FS^QQ5^FOx,70^GB40,40,2^FS^XZ", out logFile);

            string[] errors = converter.ConvertErrors
                .Where(e => e.ErrorType == ConvertErrorModel.ConvertErrorTypeEnum.Error)
                .Select(e => e.Message).ToArray();
            // Errors appear in label order, and each ends with the offending command text.
            Assert.Equal(new[] { "Command not supported - ^QQ5", "X position should be an integer - ^FOx,70" }, errors);
            string log = File.ReadAllText(logFile);
            // The log repeats each error, prefixed with "Error: ".
            Assert.Contains("Error: Command not supported - ^QQ5", log);
            Assert.Contains("Error: X position should be an integer - ^FOx,70", log);

            // the malformed origin falls back to x = 0; the label still converts
            Assert.Equal(new[] { new Point(20, 30), new Point(0, 70) },
                Elements(message).OrderBy(e => e.Location.Y).Select(e => e.Location).ToArray());
            // Close releases the message once the assertions are done.
            message.Close();
        }

        [Fact]
        public void ASerialFieldKeepsTheDataLeftOfItsMaskAndAFieldNumberTakesItsName()
        {
            // ^SF masks the ^FD data from the right: "LOT" stays text before the counter made of "0001".
            // ^FN in its documented form "number,name".
            ZPLMessageConverter converter = new ZPLMessageConverter();
            string logFile;
            // In the first field, ^SFdddd,1 turns the four rightmost data characters "0001" into a
            // counter with step 1. ^FN7,Lot makes the second field an auto-data element with index
            // 7 and name Lot.
            MessageModel message = Convert(converter,
                "^XA^FO10,10^A0N,30,30^FDLOT0001^SFdddd,1^FS^FO10,60^A0N,30,30^FN7,Lot^FS^XZ", out logFile);

            Assert.DoesNotContain(converter.ConvertErrors, e => e.ErrorType == ConvertErrorModel.ConvertErrorTypeEnum.Error);
            List<ElementModel> elements = Elements(message);
            CounterElementModel counter = elements.OfType<CounterElementModel>().Single();
            Assert.Equal(new long[] { 1, 1 }, new[] { counter.Current, counter.Step });
            // The remaining text "LOT" is followed by the counter's embedded id, which is how the
            // text element refers to the counter.
            Assert.Equal("LOT" + counter.GetEmbeddedElementIdString(), elements.Single(e => e.Location.Y == 10 && !(e is CounterElementModel)).Data);

            ElementModel field = elements.Single(e => e.ElementType == ElementTypeEnum.AutoData);
            Assert.Equal(7, field.AutoDataIndex);
            Assert.Equal("Lot", field.Name);
            message.Close();
        }

        [Fact]
        public void ADataMatrixWithItsDefaultsAndASerialFieldAfterAnEmptyDataFieldAreConverted()
        {
            ZPLMessageConverter converter = new ZPLMessageConverter();
            string logFile;
            // ^BXN gives no size or quality, so the Data Matrix takes its defaults. The second
            // field's ^FD is empty before its ^SF.
            MessageModel message = Convert(converter, "^XA^FO10,10^BXN^FDAB12^FS^FO10,80^A0N,30,30^FD^SFdddd,1^FS^XZ", out logFile);

            Assert.NotNull(message);
            BarcodeElementModel barcode = Elements(message).OfType<BarcodeElementModel>().Single();
            Assert.Equal(BarcodeSymbologyEnum.DataMatrix, barcode.BarcodeSymbology);
            Assert.Equal("AB12", barcode.Data);
            // the serial field has nothing to count: reported, no counter made
            Assert.Contains(converter.ConvertErrors, e => e.ErrorType == ConvertErrorModel.ConvertErrorTypeEnum.Error && e.Message.EndsWith("^SFdddd,1"));
            Assert.Empty(Elements(message).OfType<CounterElementModel>());
            message.Close();
        }

        [Fact]
        public void CompressedGraphicFieldDataIsDecodedRowByRow()
        {
            // ^GF ASCII hex, 2 bytes a row: "HF00" = FF00 ('H' repeats F twice), ':' repeats that
            // row, '!' fills a row with 1s, ',' with 0s
            ZPLMessageConverter converter = new ZPLMessageConverter();
            // In ^GFA,8,8,2 there are 8 bytes in all at 2 bytes a row: 4 rows of 16 dots. That
            // gives the Size(16, 4) checked below.
            string logFile;
            MessageModel message = Convert(converter, "^XA^FO10,20^GFA,8,8,2,HF00:!,^FS^XZ", out logFile);

            // Unlike the other tests, this one requires no entries of any type, not only no
            // errors.
            Assert.Empty(converter.ConvertErrors);
            GraphicElementModel graphic = Assert.IsType<GraphicElementModel>(Elements(message).Single());
            Assert.Equal(new Point(10, 20), graphic.Location);
            Assert.Equal(new Size(16, 4), graphic.GraphicSize);
            // The converter writes the decoded image to a file, which SourceGraphicFileNameHint
            // names.
            using (Bitmap bitmap = new Bitmap(graphic.SourceGraphicFileNameHint))
            {
                // A pixel darker than half brightness prints as "#". So the row FF00 gives eight
                // "#" followed by eight ".".
                string[] rows = Enumerable.Range(0, 4).Select(y => new string(Enumerable.Range(0, 16)
                    .Select(x => bitmap.GetPixel(x, y).GetBrightness() < 0.5f ? '#' : '.').ToArray())).ToArray();
                Assert.Equal(new[] { "########........", "########........", "################", "................" }, rows);
            }
            message.Close();
        }
    }
}
