namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// An "[AUTO DATA n]" section of an ImageMaster message file.
    /// </summary>
    public class AutoDataElement
    {
        public int Index { get; set; }
        public string FieldID { get; set; } = string.Empty;
        public int FieldLength { get; set; } = 45;
    }
}
