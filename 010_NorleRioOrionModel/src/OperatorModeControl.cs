using System;

namespace NorleRio.Orion.Model
{
    public enum OperatorModeEnum
    {
        Unknown = -1,
        TabletOperatorMode = 0,
        ScanAndPrintMode = 1,
        PrintersMonitorMode = 2,
        PrintNodesMonitorMode = 3,

        // Names of the same modes in Program.cs (/OpMode:), MainForm and the operator mode setup.
        UnKnown = Unknown,
        Invalid = Unknown,
        OPERATORMODE_TABLET = TabletOperatorMode,
        None = TabletOperatorMode,
        Normal = TabletOperatorMode,
        OPERATORMODE_STANDARD = ScanAndPrintMode,
        ScanAndPrint = ScanAndPrintMode,
        SingleOnlyNoRun = ScanAndPrintMode,
        OPERATORMODE_PRINTER = PrintersMonitorMode,
        PrintersMonitor = PrintersMonitorMode,
        MultiPrintersNoRun = PrintersMonitorMode,
        OPERATORMODE_PRINTSTATION = PrintNodesMonitorMode,
        PrintNodesMonitor = PrintNodesMonitorMode
    }

    /// <summary>
    /// Backed by short; tracking both counters is MessageCounter | LifetimeCounter, 0x3.
    /// </summary>
    [Flags]
    public enum OpModeTrackCounterEnum : short
    {
        None = 0,
        MessageCounter = 0x1,
        LifetimeCounter = 0x2,
        Always = MessageCounter | LifetimeCounter
    }

}
