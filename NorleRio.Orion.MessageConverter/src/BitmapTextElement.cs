namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// A ";IM;[BMP Text n]" section of an ImageMaster message file: artistic text sent as a bitmap.
    /// </summary>
    public class BitmapTextElement
    {
        public int Index { get; set; }
        public string FontFileName { get; set; } = string.Empty;
        public int FontSizeIndex { get; set; }
        public string GraphicFileName { get; set; } = string.Empty;
        public string TextData { get; set; } = string.Empty;
        public string Width { get; set; } = string.Empty;
    }
}
