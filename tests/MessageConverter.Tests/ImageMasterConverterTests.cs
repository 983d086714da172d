/*
 * Tests MessageConverter.ConvertMessage on sectioned message files. Each test writes a file with a
 * global header, one head section and the element sections it needs. It converts that file for the
 * print node of the shared host fixture, then reads the resulting elements from the node's first
 * printhead. The constructor first writes the converter's settings file beside the binaries,
 * allowing only the "Eagle" printer type. Problems go into the errors list rather than stopping
 * the conversion, and Cleanup runs after each conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.MessageConverter.Tests
{
    /// <summary>
    /// This reuses the ZPL tests' host fixture class. xUnit creates one instance for this class and
    /// passes it to every test.
    /// </summary>
    public class ImageMasterConverterTests : IClassFixture<ZPLConverterTests.OrionHostFixture>
    {
        private readonly ZPLConverterTests.OrionHostFixture _host;

        public ImageMasterConverterTests(ZPLConverterTests.OrionHostFixture host)
        {
            // xUnit builds a new instance of the test class for each test, so this settings file
            // is rewritten before every test.
            _host = host;
            // The converter takes only printers named in its settings file beside the binaries.
            File.WriteAllText(Path.Combine(Host.BinFolder, "NorleRio.Orion.MessageConverter.Setting"),
                "<setting><section id=\"AllowedPrinters\"><prop name=\"Eagle\" value=\"true\" /></section>" +
                "<section id=\"Eagle\"><prop name=\"PrinterName\" value=\"Eagle\" /></section></setting>");
        }

        /// <summary>
        /// An ImageMaster message file as LoadImageMasterMessage reads it: sections end at the next
        /// header, the last one at "^Z".
        /// </summary>
        private static string WriteMessageFile(string printerType, params string[] sections)
        {
            // The temp file is named by Host. "Pretty File Name" becomes the message name, and the
            // printer type is checked against the allowed printers.
            string file = Host.GetTempFilename(".txt");
            File.WriteAllLines(file, new[] { "IMAGEMASTER CREATED", "[GLOBAL DATA]", "Pretty File Name=LOT LABEL",
                ";IM;Printer Type=" + printerType, "[HEAD 1]", ";IM;Head Jet Count=128" }.Concat(sections).Concat(new[] { "^Z" }));
            return file;
        }

        [Fact]
        public void CounterAndBarcodeSectionsBecomeElementsOfTheMessage()
        {
            // The counter starts at 500, stops at 5, steps by 5, counts down and is currently at
            // 25. The first barcode is supported and the second is not.
            string file = WriteMessageFile("Eagle",
                "[Counter 1]", "Current=25", "Direction=DN", "Leading Char=ZERO", "Start=500", "Step=5", "Stop=5",
                "[BarCode 1]", "Type=Code 39", "Data=ABC123", "Height=80",
                "[BarCode 2]", "Type=MaxiCode", "Data=X");
            MessageConverter converter = new MessageConverter(Host.PrintNodeManagerInstance, string.Empty);
            List<string> errors = new List<string>();
            MessageModel message = converter.ConvertMessage(file, _host.PrintNode, errors);
            converter.Cleanup();

            Assert.NotNull(message);
            Assert.Equal("LOT LABEL", message.MessageName);
            // Orion has no MaxiCode: that barcode is left out and reported.
            Assert.Equal(new[] { "The barcode type \"MaxiCode\" is not supported." }, errors);
            List<ElementModel> elements = message.GetPrintheadData(_host.PrintNode.Substrates[0].Printheads[0]).GetElementList();
            // Three element sections give two elements, because the MaxiCode section is dropped.
            Assert.Equal(2, elements.Count);

            CounterElementModel counter = elements.OfType<CounterElementModel>().Single();
            // The array order is Start, Stop, Step, Current, so the values 500, 5, 5, 25 come
            // through unchanged.
            Assert.Equal(new long[] { 500, 5, 5, 25 }, new[] { counter.Start, counter.Stop, counter.Step, counter.Current });
            Assert.Equal(CounterElementDirectionEnum.Down, counter.Direction);
            Assert.Equal(PaddingEnum.Zero, counter.Padding);

            BarcodeElementModel barcode = elements.OfType<BarcodeElementModel>().Single();
            Assert.Equal(BarcodeSymbologyEnum.Code39, barcode.BarcodeSymbology);
            Assert.Equal("ABC123", barcode.Data);
            Assert.Equal(80, barcode.BarcodeHeight);
            // placed one below the other, as the editor places new elements
            Assert.True(barcode.Location.Y >= counter.Bound.Bottom);
            message.Close();
        }

        [Fact]
        public void MessageOfAPrinterNotAllowedIsNotConverted()
        {
            // "Ranger" is not in AllowedPrinters, so no message is made. The error starts with the
            // message's pretty name, "LOT LABEL".
            string file = WriteMessageFile("Ranger", "[Counter 1]", "Start=1");
            MessageConverter converter = new MessageConverter(Host.PrintNodeManagerInstance, string.Empty);
            List<string> errors = new List<string>();
            Assert.Null(converter.ConvertMessage(file, _host.PrintNode, errors));
            converter.Cleanup();
            Assert.Equal(new[] { "LOT LABEL: the printer type \"Ranger\" is not supported." }, errors);
        }
    }
}
