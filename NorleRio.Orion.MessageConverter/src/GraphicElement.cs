namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// One graphic of the "[GRAPHIC DATA]" section of an ImageMaster message file. FoundGraphic
    /// and FoundGraphicType are set by the validation when the file is located.
    /// </summary>
    public class GraphicElement
    {
        public int Index { get; set; }
        public string GraphicFileName { get; set; } = string.Empty;
        public string OriginalGraphicFileName { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public int EagleFormattedGraphic { get; set; }
        public int FlipGraphic { get; set; }
        public int Rotation { get; set; }
        public int TintPercentage { get; set; } = 100;
        public int Width { get; set; }
        public int Height { get; set; }
        public float XScale { get; set; } = 100f;
        public float YScale { get; set; } = 100f;
        public string FoundGraphic { get; set; } = string.Empty;
        public string FoundGraphicType { get; set; } = string.Empty;
    }
}
