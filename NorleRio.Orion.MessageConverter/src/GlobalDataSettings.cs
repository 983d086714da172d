/*
 * Holds the global section's settings; the four per-date values are parallel arrays indexed 0 to
 * 3, one slot per date format, and every other value is a single property with a default.
 */
namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// The "[GLOBAL DATA]" section of an ImageMaster message file. The four date slots hold
    /// dtFormat1..4 and their offsets, database fields and start-of-day hours.
    /// </summary>
    public class GlobalDataSettings
    {
        public string PrettyFileName { get; set; } = string.Empty;
        public string PrinterType { get; set; } = string.Empty;
        public int DontPrintUntilAutoDataReceived { get; set; }
        /// <summary>
        /// Get-only arrays of length four: callers write DateFormat[i] in place and cannot replace
        /// the array itself, and the string slots start empty, never null.
        /// </summary>
        public string[] DateFormat { get; } = { string.Empty, string.Empty, string.Empty, string.Empty };
        public int[] ExpOffset { get; } = new int[4];
        public string[] DateDatabaseField { get; } = { string.Empty, string.Empty, string.Empty, string.Empty };
        public int[] StartOfDayHour { get; } = new int[4];
        /// <summary>
        /// A single minute value serves all slots, while StartOfDayHour has one hour per slot.
        /// </summary>
        public int StartOfDayMinute { get; set; }
        public int EncoderDivider { get; set; } = 1;
        public int EncoderTimeOut { get; set; } = 5000;
        public int BoxRight { get; set; } = 2400;
        public int ObjectXAdjustment { get; set; } = -1;
        public bool HeadOnTheLeft { get; set; }
        public int Margin { get; set; }
        /// <summary>
        /// Defaults to 2400, the same as BoxRight.
        /// </summary>
        public int MarginOpposite { get; set; } = 2400;
        public int ShowingHeads { get; set; }
        public string SubstrateType { get; set; } = string.Empty;
        public string SubstrateBitmap { get; set; } = string.Empty;
        public string DatabaseFilename { get; set; } = string.Empty;
        public string DatabaseTable { get; set; } = string.Empty;
    }
}
