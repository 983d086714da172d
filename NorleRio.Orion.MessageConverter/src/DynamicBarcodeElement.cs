/*
 * Holds one printer-drawn barcode section; it shares the defaults Height 64, NarrowBar 2, Ratio
 * "2" and SpreadFactor 1 with BitmapBarcodeElement, but has a FieldName instead of a graphic file
 * name and no PDF417 or QR settings.
 */
namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// A "[BarCode n]" section of an ImageMaster message file: a barcode the printer draws.
    /// </summary>
    public class DynamicBarcodeElement
    {
        public int Index { get; set; }
        public string Type { get; set; } = string.Empty;
        public string Data { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public int Height { get; set; } = 64;
        public int NarrowBar { get; set; } = 2;
        public string Ratio { get; set; } = "2";
        public int SpreadFactor { get; set; } = 1;
        /// <summary>
        /// These on/off options are text defaulting to "OFF", not bools.
        /// </summary>
        public string ConsSmalls { get; set; } = "OFF";
        public string PIATS { get; set; } = "OFF";
        public string DataMatrixMode { get; set; } = string.Empty;
        public string DataMatrixSize { get; set; } = string.Empty;
        public bool DataMatrixMirror { get; set; }
    }
}
