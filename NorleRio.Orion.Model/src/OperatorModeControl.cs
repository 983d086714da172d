/*
 * Operator modes and the counters operator mode can track.
 */
using System;

namespace NorleRio.Orion.Model
{
    public enum OperatorModeEnum
    {
        Unknown = -1,
        TabletOperatorMode = 0,
        ScanAndPrintMode = 1,
        PrintersMonitorMode = 2,
        PrintNodesMonitorMode = 3
    }

    [Flags]
    public enum OpModeTrackCounterEnum : short
    {
        None = 0,
        MessageCounter = 0x1,
        LifetimeCounter = 0x2,
        Always = MessageCounter | LifetimeCounter
    }

}
