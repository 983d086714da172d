/*
 * User roles, and the features access is granted by, in value blocks: 0 for security mode, 1001 up
 * for printer types, 2001 up for design mode and exit, 2101 up for operator mode settings, 2201 up
 * for CIJ settings and tablet operations, and 2301 up for administration and printhead pages.
 */
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// The user editor lists the roles in value order and casts its index: the equipment
    /// administrator (every feature) first. The second names are the ones callers also use.
    /// </summary>
    public enum UserRoleEnum
    {
        Unknown = -1,
        EquipmentAdministrator = 0,
        Administrator = 1,
        User = 2,

        Admin = EquipmentAdministrator,
        Supervisor = Administrator,
        Operator = User
    }

    public enum UserFeatureEnum
    {
        EnableSecurityMode,

        /// <summary>
        /// Unvalued members count on from the one above: PrinterType_SoloPilot to
        /// PrinterType_Jetline are 1002 to 1004.
        /// </summary>
        PrinterType_CoPilot = 1001,
        PrinterType_SoloPilot,
        PrinterType_CIJ,
        PrinterType_Jetline,

        DesignMode = 2001,

        /// <summary>
        /// Follows DesignMode as 2002, outside the 2101 block.
        /// </summary>
        ExitOrionFromOpMode,
        /// <summary>
        /// OpMode_DELAY is 2102 and so on down to OpMode_PURGE at 2122.
        /// </summary>
        OpMode_ENCODER = 2101,
        OpMode_DELAY,
        OpMode_DIRECTION,
        OpMode_REPEATTRIGGER,
        OpMode_COUNTERS,
        OpMode_SPIT,
        OpMode_PEAKENCODERSPEED,
        OpMode_RESETINKLEVEL,
        OpMode_RESETPRODCOUNTER,
        OpMode_RESETCALIBRATION,
        OpMode_PASSIVEINK,
        OpMode_HEADSPACING,
        OpMode_DATETIME,
        OpMode_DBSERVER,
        OpMode_NETIFTYPE,
        OpMode_NETSTATICIP,
        OpMode_AUTODATA,
        OpMode_LANGUAGE,
        OpMode_UPGRADE,
        OpMode_DOTSIZE,
        OpMode_CHARWIDTH,
        OpMode_PURGE,

        OpMode_CIJTRIGGER = 2201,
        OpMode_CIJDIRECTION,
        OpMode_CIJCHARWIDTH,
        OpMode_CIJENCODER,
        OpMode_CIJSYSTEM,
        OpMode_CIJALARM,
        OpMode_CIJINKOP,
        OpMode_CIJINKMAN,
        OpMode_CIJDIAG,
        OpMode_CIJALARMLOG,

        /// <summary>
        /// These have no value of their own and continue after OpMode_CIJALARMLOG at 2210, running
        /// 2211 to 2218, so a member added to the CIJ list shifts them all.
        /// </summary>
        OpModeMessageOperation,
        OpModeClearAlarmLog,
        OpModeCounterInfo,
        OpModeNewMessage,
        OpModeEditMessage,
        OpModeDeleteMessage,
        OpModeInputUserData,
        OpModeStartStopPrint,

        // Design-mode administration and the operator mode's printhead pages.
        Administration = 2301,
        /// <summary>
        /// Counting on from 2301, these run 2302 to 2307.
        /// </summary>
        SystemSettingEditor,
        CancelCloseApplication,
        ACCESS_PREVIOUS_PRINT_MODE,
        ACCESS_PRINTHEAD_WAVEFORM,
        ACCESS_PRINTHEAD_TEMPERATURE,
        ACCESS_PRINTHEAD_VOLTAGE,

        // Names the forms use for the features above.
        UserLoginEditor = EnableSecurityMode,
        ArtworkEditor = DesignMode,
        CoPilotSetting = PrinterType_CoPilot,
        SoloPilotSetting = PrinterType_SoloPilot,
        CIJSetting = PrinterType_CIJ,
        JetlineSetting = PrinterType_Jetline,
        /// <summary>
        /// Several names share a value, such as DesignMode, ArtworkEditor and both
        /// return-to-design-mode names at 2001, so a switch cannot list two of them as separate
        /// cases.
        /// </summary>
        UserFeatureReturntoDesignMode = DesignMode,
        OperatorModeReturnToDesignMode = DesignMode,
        UserFeatureOperatorModeExit = ExitOrionFromOpMode,
        ExitApplication = ExitOrionFromOpMode,
        ResetProductCounter = OpMode_RESETPRODCOUNTER,
        Tablet_MessageTab = OpModeMessageOperation,
        DeleteLog = OpModeClearAlarmLog,
        Tablet_CounterInfoButton = OpModeCounterInfo,
        Tablet_MessageNew = OpModeNewMessage,
        Tablet_MessageEdit = OpModeEditMessage,
        CanRunTabletOpMsgAndMessageEditor = OpModeEditMessage,
        Tablet_MessageDelete = OpModeDeleteMessage,
        Tablet_UserDataButton = OpModeInputUserData,
        PrintingUserData = OpModeInputUserData,
        PrintingStartStop = OpModeStartStopPrint
    }
}
