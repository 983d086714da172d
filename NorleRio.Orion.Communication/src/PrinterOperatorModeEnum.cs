/*
 * Printer operator mode with four distinct values: Unknown at -1, and Off, On and Persistent at 0
 * to 2. Every other name is an alias of one of these.
 */
namespace NorleRio.Orion.Communication
{
    public enum PrinterOperatorModeEnum
    {
        Unknown = -1,
        Off = 0,
        On = 1,
        Persistent = 2,

        // Names the callers use for the same modes.
        None = Unknown, NA = Unknown, NotStarted = Unknown, ON_AT_OPERATION_MODE = Unknown,
        /// <summary>
        /// Aliases share values, so Standby equals Off. A switch cannot list both names, and
        /// ToString on 0 may return any name bound to it.
        /// </summary>
        Idle = Off, No = Off, Normal = Off, Production = Off, Prod = Off, Ready = Off, Standby = Off, DoNotChange = Off,
        OperatorMode = On, Yes = On, TemporaryOn = On, OneTime = On, SystemOperator = On,
        Persist = Persistent, PersistentOn = Persistent, InkOnly = Persistent, StopSpit = Persistent
    }
}
