/*
 * Holds the values of one bitmap barcode section as plain settable properties; a property nothing
 * assigns keeps its initializer, and string properties start empty rather than null.
 */
namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// A ";IM;[BMP Barcode n]" section of an ImageMaster message file: a barcode sent as a bitmap.
    /// </summary>
    public class BitmapBarcodeElement
    {
        public int Index { get; set; }
        public string Type { get; set; } = string.Empty;
        public string Data { get; set; } = string.Empty;
        public string GraphicFileName { get; set; } = string.Empty;
        public int Height { get; set; } = 64;
        public int NarrowBar { get; set; } = 2;
        public string Ratio { get; set; } = "2";
        public int SpreadFactor { get; set; } = 1;
        public int PDF417Columns { get; set; } = 1;
        /// <summary>
        /// PDF417Rows and PDF417DataLength default to 0, unlike PDF417Columns at 1 and
        /// PDF417ErrorLevel at 2.
        /// </summary>
        public int PDF417Rows { get; set; }
        public int PDF417DataLength { get; set; }
        public int PDF417ErrorLevel { get; set; } = 2;
        /// <summary>
        /// A text flag defaulting to "FALSE", not a bool.
        /// </summary>
        public string PDF417Truncate { get; set; } = "FALSE";
        public string QRECLevel { get; set; } = "L";
        public string QRMode { get; set; } = "Auto";
        public string QRVersion { get; set; } = "Auto";
    }
}
