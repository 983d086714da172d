namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// The "[DAILY COUNTER]" section of an ImageMaster message file: a counter that restarts at
    /// ResetHour:ResetMinute each day.
    /// </summary>
    public class DailyCounterElement : CounterElement
    {
        public int ResetHour { get; set; }
        public int ResetMinute { get; set; }

        public DailyCounterElement()
        {
            Stop = 999;
        }
    }
}
