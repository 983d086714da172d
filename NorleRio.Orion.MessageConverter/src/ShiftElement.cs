namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// One shift of the "[SHIFT DATA]" section of an ImageMaster message file.
    /// </summary>
    public class ShiftElement
    {
        public int Index { get; set; }
        public int ResetHour { get; set; }
        public int ResetMinute { get; set; }
        public string ShiftName { get; set; } = string.Empty;
        public int ShiftNumber { get; set; }
    }
}
