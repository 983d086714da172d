namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Date orders a printer can be set to; ANSI comes first, so it is the default value 0.
    /// </summary>
    public enum DateFormatEnum
    {
        ANSI,
        MDY,
        DMY,

        // The name the callers use for year-month-day, the ANSI order.
        YMD = ANSI
    }
}
