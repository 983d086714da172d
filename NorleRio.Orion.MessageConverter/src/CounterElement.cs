/*
 * Holds one counter section's settings, with defaults that count up from 1 to 9999 in steps of 1;
 * DailyCounterElement inherits these defaults but lowers Stop to 999.
 */
namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// A "[Counter n]" section of an ImageMaster message file.
    /// </summary>
    public class CounterElement
    {
        public int Index { get; set; }
        public int Start { get; set; } = 1;
        public int Stop { get; set; } = 9999;
        public int Step { get; set; } = 1;
        public int Current { get; set; } = 1;
        public string Direction { get; set; } = "UP";
        public string LeadingCharacter { get; set; } = "NONE";
        public string PCell { get; set; } = "A";
        public string Status { get; set; } = "RUN";
    }
}
