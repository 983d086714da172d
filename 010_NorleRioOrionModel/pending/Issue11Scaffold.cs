// TEMPORARY BUILD SCAFFOLD - NOT PART OF THE PROJECT, NEVER COMMITTED.
// Stands for the element/message types of issue 11 (MessageModel, ElementModel, BarcodeElementModel,
// BarcodeSymbologyEnum, FontManager) so that the core half of 010 can be compiled and tested before
// the elements half joins. Delete this folder and its csproj lines when the element files come in.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NorleRio.Orion.Model
{
    public partial class MessageModel
    {
        public enum LabelAlignmentEnum { None }
        public partial class PrinterData { public enum RasterModeEnum { None } }
        public class MessageFileInfo { }
        public partial class PrintheadData { public PrintheadModel Printhead { get { throw new NotImplementedException(); } } public int Jets { get { throw new NotImplementedException(); } } }
        public PrintheadData GetPrintheadData(PrintheadModel printhead) { throw new NotImplementedException(); }
        public bool IsManagedMessage() { throw new NotImplementedException(); }
        public string MessageName { get { throw new NotImplementedException(); } }
        public string MessageFileFullName { get { throw new NotImplementedException(); } }
        public PrintNodeModel PrintNode { get { throw new NotImplementedException(); } }
    }

    public class ElementModel
    {
        public MessageModel.PrintheadData PrintheadData { get { throw new NotImplementedException(); } }
        public string GetDisplayData(ElementDisplayFormatEnum format) { throw new NotImplementedException(); }
    }

    public class BarcodeElementModel : ElementModel
    {
        public BarcodeSymbologyEnum BarcodeSymbology { get { throw new NotImplementedException(); } }
        public static string BarcodeSymbologyEnumToString(BarcodeSymbologyEnum s) { throw new NotImplementedException(); }
        public static bool SymbologyContainsSupplementBarcode(BarcodeSymbologyEnum s) { throw new NotImplementedException(); }
        public static void SplitBarcodeCode(BarcodeSymbologyEnum s, string code, out string mainCode, out string checkdigit, out string supplementCode) { throw new NotImplementedException(); }
    }

    public enum BarcodeSymbologyEnum { Codabar, Code128, Code39, Ean8, Ean13, Interleaved2of5, Itf14, Msi, Scc14, Sscc18, UpcA, GS1128, DataMatrix, Pdf417, QRCode, GS1DataBarExpandedStacked, GS1DataBar14 }

    public class DatetimeElementModel
    {
        public static string[] Default1CharAMPMs = new string[] { "x" };
        public static string[] Default1CharHourUCase = new string[] { "x" };
        public static string[] Default1CharHours = new string[] { "x" };
        public static string[] Default1CharMonths = new string[] { "x" };
        public static string[] Default1CharMonthsUCase = new string[] { "x" };
        public static string[] Default1CharWeekdays = new string[] { "x" };
        public static string[] Default1CharWeekdaysUCase = new string[] { "x" };
        public static string[] Default2CharAMPMs = new string[] { "x" };
        public static string[] Default3CharMonths = new string[] { "x" };
        public static string[] Default3CharMonthsUCase = new string[] { "x" };
        public static string[] Default3CharWeekdays = new string[] { "x" };
        public static string[] Default3CharWeekdaysUCase = new string[] { "x" };
        public static string[] DefaultMonths = new string[] { "x" };
        public static string[] DefaultMonthsUCase = new string[] { "x" };
        public static string[] DefaultTimeDigits = new string[] { "x" };
        public static string[] DefaultTimeDigitsUCase = new string[] { "x" };
        public static string[] DefaultWeekdays = new string[] { "x" };
        public static string[] DefaultWeekdaysUCase = new string[] { "x" };
    }
    public class ShiftElementModel { public const int DEFAULT_TOTAL_SHIFTS = 3; }


    public class FontManager
    {
        static FontManager _instance = new FontManager();
        public static FontManager GetInstance() { return _instance; }
        public void Initialize(string fontFolder) { }
        public void Load() { }
        public IFont GetFont(string name, FontTypeEnum type) { return null; }
        public class FontSorter : IComparer<IFont> { public int Compare(IFont x, IFont y) { return 0; } }
    }
}
