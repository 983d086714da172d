/*
 * Holds one printhead section's settings; string switches such as PreBuild and PrintEnable default
 * to "OFF", and the two message data strings start empty.
 */
namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// A "[HEAD n]" section of an ImageMaster message file.
    /// </summary>
    public class PrintheadSettings
    {
        public int Index { get; set; }
        public string MessageData_Print { get; set; } = string.Empty;
        public string MessageData_DoNotPrint { get; set; } = string.Empty;
        public string PreBuild { get; set; } = "OFF";
        public string PrintEnable { get; set; } = "OFF";
        public int PrintDelay { get; set; } = 2;
        public int RepeatLength { get; set; }
        public bool RepeatMode { get; set; }
        public int RepeatQuantity { get; set; }
        public int MaximumJetCount { get; set; } = 128;
        /// <summary>
        /// Width and height are floats left at 0 by default, unlike the integer MaximumJetCount,
        /// which starts at 128.
        /// </summary>
        public float PrintheadWidth { get; set; }
        public float PrintheadHeight { get; set; }
        public bool ConveyorDirectionRightToLeft { get; set; }
    }
}
