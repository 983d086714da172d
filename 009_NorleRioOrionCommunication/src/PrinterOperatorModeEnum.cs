namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Unknown is -1 so it cannot be mistaken for Off, which is 0.
    /// </summary>
    public enum PrinterOperatorModeEnum
    {
        Unknown = -1,
        Off = 0,
        On = 1,
        Persistent = 2
    }
}
