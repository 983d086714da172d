namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        /// <summary>
        /// One clock token of a ^FC field: the indicator and format character found at StartPos in
        /// the field data, and the date/time element created for it.
        /// </summary>
        private class ZplClockData
        {
            public ZplClockData(int clockIndex, char indicator, int startPos, int length)
            {
                ClockIndex = clockIndex;
                Indicator = indicator;
                StartPos = startPos;
                Length = length;
            }

            public int ClockIndex { get; private set; }
            public char Indicator { get; private set; }
            public int StartPos { get; private set; }
            public int Length { get; private set; }
            public NorleRio.Orion.Model.ElementModel Element { get; set; }

            /// <summary>
            /// Extends this token to the end of the following one, so both and the separators
            /// between them become one format.
            /// </summary>
            public void Merge(ZplClockData next)
            {
                Length = next.StartPos + next.Length - StartPos;
            }
        }
    }
}
