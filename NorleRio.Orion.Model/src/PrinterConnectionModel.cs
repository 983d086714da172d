/*
 * Queues work for one printer and runs it one job at a time on a background thread that owns the
 * printer's TCP and FTP connections. Callers build PrinterJob objects (a PrinterJobTypeEnum value,
 * an untyped Input and an optional progress monitor), add them with AddJob or AddJobs, and then
 * call ExecutePrinterJob. ExecutePrinterJob checks the network and starts the thread when none is
 * running. The thread takes jobs first in, first out, connects when a job needs it, and dispatches
 * each job by the numeric range of its type to the TCP or FTP command layer. It writes Output and
 * CommandResult back onto the job and raises completion events on the job, its monitor and this
 * connection. When the queue is empty, the thread refreshes a cached PrinterStatusData, closes the
 * connection after a keep-alive period and ends; the next ExecutePrinterJob starts a new thread.
 * The queue is shared between callers and the thread under _jobListLock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.IO;
using System.Diagnostics;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using System.Windows.Forms;

namespace NorleRio.Orion.Model
{
    public class PrinterConnectionModel
    {
        /// <summary>
        /// Job kinds, where the numeric blocks decide who runs a job. PrinterJob treats every value
        /// from 1001 (TcpJobStart) through 2000 (TcpJobEnd) as a TCP command, and every value from
        /// 2001 through 3000 as an FTP transfer. A new TCP member must therefore stay inside 1001
        /// to 2000, and a new FTP member inside 2001 to 3000. Values below 1001 (Connect through
        /// PromptUser) are matched one by one in ExecuteJob. Unknown matches no branch there and
        /// completes as ProcessCompleteTypeEnum.None.
        /// </summary>
        public enum PrinterJobTypeEnum {
            Unknown = -1,

            // Connection related jobs
            Connect = 0,
            Disconnect,
            WaitUntilConnect,
            Pause,
            PromptUser,

            //
            // TCP related jobs
            //
            TcpEnablePrintCompleteAck = 1001, TcpJobStart = 1001,
            TcpDisablePrintCompleteAck,
            TcpBuildMessage,

            // Manual print related TCP jobs
            TcpReadBuildTime,
            TcpReadAutoDataStatus,
            TcpWriteAutoData,
            TcpWriteWorkingFileName,
            TcpWriteWorkingFileNameAndBuildMessage,
            TcpReadLastMessageBuilt,
            TcpWriteInkLevel,
            TcpReadInkLevel,

            // Image print related TCP jobs
            TcpCreatePrintBitmap,

            // Time related TCP jobs
            TcpWriteSystemDateTime,
            TcpReadSystemDateTime,

            // System status TCP jobs
            TcpReadDiskUsage,
            TcpReadVersion,
            TcpReadFirmwareVersion,
            TcpReadPrintheadVersion,
            TcpGetInkSystemConfigVersion,

            TcpGetManualSpeed,
            TcpSetManualSpeed,
            TcpSetEncoderTimeout,
            TcpGetEncoderTimeout,
            TcpSetEncoderDirection,
            TcpGetEncoderDirection,
            TcpSetPrintDirection,
            TcpGetPrintDirection,

            TcpGetPrintDelay,
            TcpSetPrintDelay,

            TcpSetEncoderStatus,
            TcpGetEncoderStatus,
            TcpGetEncoderSpeed,

            TcpGetRepeatTrigger,
            TcpSetRepeatTrigger,

            TcpReadPrintStatus,
            TcpWritePrintStatus,
            TcpStartPrinting,
            TcpStopPrinting,

            TcpGetManualRepeatPrint,
            TcpSetManualRepeatPrint,
            TcpStartRepeatPrinting,
            TcpStopRepeatPrinting,

            TcpGetSpitSettings,
            TcpSetSpitSettings,
            TcpGetSpitActive,

            TcpReadProductionCounter,
            TcpReadNonResetProductionCounter,
            TcpWriteProductionCounter,
            TcpReadPurgeCount,

            TcpReadSerialNumber,
            TcpGetPrinterName,

            TcpGetActiveCounters,       // 1052
            TcpGetCounterInfo,
            TcpSetCounterInfo,

            TcpGetInkCountDrops,        // 1055
            TcpSetInkCountDrops,

            TcpGetInkCombineBags,       // 1057
            TcpSetInkCombineBags,

            TcpGetCustomKeyboard,       // 1059
            TcpSetCustomKeyboard,

            TcpWriteConfigFile,         // 1061

            TcpGetOperatorMode,         // 1062
            TcpSetOperatorMode,

            TcpGetDotSize,              // 1064
            TcpSetDotSize,

            TcpGetCharacterWidth,
            TcpSetCharacterWidth,

            TcpGetHeadSpacing,
            TcpSetHeadSpacing,

            TcpGetPrintheadEnable,      // 1070
            TcpSetPrintheadEnable,

            TcpGetGeminiHorizontal,     // 1072
            TcpSetGeminiHorizontal,
            TcpGetGeminiVertical,
            TcpSetGeminiVertical,

            TcpStartPurge,              // 1076
            TcpStopPurge,

            TcpGetEncoderDivider,       // 1078
            TcpSetEncoderDivider,

            TcpReadMD5CheckSum,
            TcpReadPrintRegister,

            TcpGetSystemInformation,
            TcpReloadConfig,
            TcpSetBacklight,
            TcpReadSystemStatus,
            TcpGetNetworkConfig,

            // Product software update job
            TcpStartFPGAUpdate,
            TcpCheckFPGAUpdatingStatus,
            TcpWaitFPGAUpdateFinish,

            TcpStartSoftwareUpdate,
            TcpCheckSoftwareUpdatingStatus,
            TcpWaitSoftwareUpdateFinish,

            TcpStartPrintheadSoftwareUpdate,            // 1093
            TcpCheckPrintheadSoftwareUpdatingStatus,
            TcpWaitPrintheadSoftwareUpdateFinish,

            TcpStartFileClean,
            TcpCheckFileCleaningStatus,
            TcpWaitFileCleanFinish,

            TcpResetPrinter,                            // 1099

            //
            // Peanut commands
            //
            TcpGetRemoteMulticastIP,                    // 1100
            TcpSetRemoteMulticastIP,
            TcpGetRemoteMulticastPort,
            TcpSetRemoteMulticastPort,
            TcpGetRemoteTcpPort,
            TcpSetRemoteTcpPort,
            TcpGetRemoteServerName,
            TcpSetRemoteServerName,
            TcpGetRemoteServerIP,                       // 1108
            TcpSetRemoteServerIP,
            TcpGetRemoteMode,
            TcpSetRemoteMode,
            TcpSetWriteDelay,

            TcpGetPeakEncoderSpeed,
            TcpResetPeakEncoderSpeed,

            TcpGetStaticIP,
            TcpSetStaticIP,
            TcpGetNetIFType,
            TcpSetNetIFType,
            TcpGetWifiSSID,                             // 1119
            TcpSetWifiSSID,
            TcpSetWifiPassword,
            TcpGetLanguage,
            TcpSetLanguage,
            TcpGetLanguageList,

            TcpGetDateFormat,
            TcpSetDateFormat,
            TcpUpdatePrinterStatus,

            TcpGetAlarmData,                            // 1128
            TcpClearAlarmData,
            TcpGetHeadTemperature,

            TcpGetPrintheadInkType,

            TcpGetDpiX,                                 // 1132
            TcpSetDpiX,

            TcpSetInkCartridgeChange,

            TcpCognexScan,                              // 1135
            TcpCognexGetEnabled,
            TcpCognexSetEnabled,

            //
            // Squidconnect
            //
            TcpGetSquidConnectPrintEnabled,
            TcpSetSquidConnectPrintEnabled,
            TcpGetSquidConnectStatus,

            TcpGetSysID,                                // 1141
            TcpSetSysID,

            // CIJ Printer
            TcpCIJGetPrintParams,
            TcpCIJSetPrintParams,
            TcpCIJGetSystemParams,
            TcpCIJSetSystemParams,
            TcpCIJGetAlarmParams,
            TcpCIJSetAlarmParams,
            TcpCIJGetStatusData,                        // 1149
            TcpCIJInkOperation,
            TcpCIJGetInkOperationStatus,
            TcpCIJGetInkJettingStatus,
            TcpCIJWaitInkOperation,
            TcpCIJViscosityAdjust,
            TcpCIJAddSolvent,
            TcpCIJEmptyTubeStart,
            TcpCIJEmptyTubeStop,
            TcpCIJDeviceDiagnostic,
            TcpCIJCleanForLongTermShutOff,
            TcpCIJCleanForShortTermShutOff,
            TcpCIJGetVersion,
            TcpCIJGetChipInfo,
            TcpCIJGetRFIDChipMode,
            TcpCIJGetPressureState,
            TcpCIJGetPrintheadHeaterState,
            TcpCIJCancelPrintheadHeating,               // 1166
            TcpCIJInkValueOnOff,

            /// <summary>
            /// The end marker lies far past the last TCP member, which leaves room to add more.
            /// Because the range test is inclusive, a member equal to 2000 would still count as
            /// TCP.
            /// </summary>
            TcpJobEnd = 2000,

            //
            // FTP related jobs
            //
            FtpUploadFile = 2001, FtpJobStart = 2001,
            FtpCheckAndUploadFile,
            FtpDownloadFile,
            FtpDownloadFileWithRetry,
            FtpCheckAndDownloadFile,
            FtpDeleteFile,
            FtpListFiles,
            FtpCreateDirectory,
            FtpSetCurrentDirectory,
            FtpGetFileSize,
            // Downloads the printer's configuration into its stored configuration file and reloads it.
            FtpDownloadConfigurationFile,
            /// <summary>
            /// Closes the inclusive FTP range that FtpConnectionRequired tests against.
            /// </summary>
            FtpJobEnd = 3000,

            // Names the panels (008, 015, 002, 003, 007, 016, 001) create the same jobs under.
            ConnectPrinter = Connect, SendConnectCommand = Connect, InitializeConnection = Connect,
            SendDisconnectCommand = Disconnect, ClearConnection = Disconnect,
            PT_CONNECT = WaitUntilConnect, ReconnectPrinter = WaitUntilConnect, WaitingForPrinterReady = WaitUntilConnect,
            WaitForEvent = Pause,
            NotifyUserPowerCyclePrinter = PromptUser,
            EnablePrintComplete = TcpEnablePrintCompleteAck,
            DisablePrintComplete = TcpDisablePrintCompleteAck,
            PT_BUILDMESSAGE = TcpBuildMessage, BuildMessage = TcpBuildMessage, RebuildMessage = TcpBuildMessage, BuildMessageWithPackets = TcpBuildMessage, LoadMessageWithPackets = TcpBuildMessage, FlushPrintMeta = TcpBuildMessage, SetRotationCurMsg = TcpBuildMessage, SelectPrintingMessage = TcpBuildMessage, SetPrintingMessage = TcpBuildMessage,
            ReadBuildTime = TcpReadBuildTime, GetBuildTimeJob = TcpReadBuildTime,
            CheckAutoDataQueue = TcpReadAutoDataStatus,
            PT_SENDAUTODATA = TcpWriteAutoData, SendAutoData = TcpWriteAutoData, SendAutoDataRecord = TcpWriteAutoData, PrinterCmd_WriteAutoDataText = TcpWriteAutoData,
            PT_SETMESSAGENAME = TcpWriteWorkingFileName, SetMessageFile = TcpWriteWorkingFileName, OpenMessageOnPrinter = TcpWriteWorkingFileName, ModifyPrintMeta = TcpWriteWorkingFileName, DecompressMessageFile = TcpWriteWorkingFileName, UseBasicMessageStructure = TcpWriteWorkingFileName,
            PT_MAKEBMP_BYNAME = TcpWriteWorkingFileNameAndBuildMessage, SetMemoryMessageName = TcpWriteWorkingFileNameAndBuildMessage, ReloadMessage = TcpWriteWorkingFileNameAndBuildMessage, UpdateMessage = TcpWriteWorkingFileNameAndBuildMessage, BuildMessageToTemp = TcpWriteWorkingFileNameAndBuildMessage, BuildMessageToTempNoDelete = TcpWriteWorkingFileNameAndBuildMessage, BuildMessageFromPCFiles = TcpWriteWorkingFileNameAndBuildMessage, UpdatePrintingMessageWithXML = TcpWriteWorkingFileNameAndBuildMessage, GenerateRemoteSelectRipMeta = TcpWriteWorkingFileNameAndBuildMessage,
            GetMessageNameOnPrinter = TcpReadLastMessageBuilt,
            InkHeadSetInkLevel = TcpWriteInkLevel, SetInkLevel = TcpWriteInkLevel,
            ReadInkLevel = TcpReadInkLevel,
            PT_SETTIME_DATETIME = TcpWriteSystemDateTime, WriteSystemDateTime = TcpWriteSystemDateTime, SetDateTime = TcpWriteSystemDateTime, SyncPrintTime = TcpWriteSystemDateTime, SyncTime = TcpWriteSystemDateTime,
            ReadSystemDateTime = TcpReadSystemDateTime, SyncDateTime = TcpReadSystemDateTime,
            GetPrintheadVersion = TcpReadPrintheadVersion, PrinterHead_GetSoftwareVersion = TcpReadPrintheadVersion, GetPrintheadExtendedInfo = TcpReadPrintheadVersion,
            InkHeadSystemInfo = TcpUpdatePrinterStatus, RetrieveInkSystemConfiguration = TcpGetInkSystemConfigVersion,
            PrinterJobType_GetManualSpeed = TcpGetManualSpeed,
            PrinterJobType_SetManualSpeed = TcpSetManualSpeed,
            PrinterJobType_SetEncoderTimeout = TcpSetEncoderTimeout,
            PrinterJobType_GetEncoderTimeout = TcpGetEncoderTimeout,
            PrinterJobType_SetEncoderDirection = TcpSetEncoderDirection,
            PrinterJobType_GetEncoderDirection = TcpGetEncoderDirection,
            SetPrintDirection = TcpSetPrintDirection,
            GetPrintDirection = TcpGetPrintDirection, FetchPrintDirectionJob = TcpGetPrintDirection,
            GetPrintDelayJob = TcpGetPrintDelay,
            SetPrintDelayJob = TcpSetPrintDelay,
            PrinterJobType_SetEncoderStatus = TcpSetEncoderStatus,
            PrinterJobType_GetEncoderStatus = TcpGetEncoderStatus, GetEncoderStatusJob = TcpGetEncoderStatus,
            PrinterJobType_GetEncoderSpeed = TcpGetEncoderSpeed,
            RetrievePrintingTrigger = TcpGetRepeatTrigger, GetRepeatPrinterTrigger = TcpGetRepeatTrigger, GetPrintTriggerRepeatMode = TcpGetRepeatTrigger,
            ChangePrintingTrigger = TcpSetRepeatTrigger,
            GetPrintStatus = TcpReadPrintStatus, GetPrintTriggerStatus = TcpReadPrintStatus,
            SetPrintTriggerStatus = TcpWritePrintStatus, SetNormalPrintStatus = TcpWritePrintStatus,
            RemoteUIStartPrinting = TcpStartPrinting,
            RemoteUIStopPrinting = TcpStopPrinting, SP_END_PRINT = TcpStopPrinting, StopJetting = TcpStopPrinting,
            GetManualRepeatPrint = TcpGetManualRepeatPrint, GetManualRepeatPrintStatus = TcpGetManualRepeatPrint,
            SetManualRepeatPrint = TcpSetManualRepeatPrint, SetManualRepeatPrintStatus = TcpSetManualRepeatPrint,
            GetPrintheadParam_SPIT = TcpGetSpitSettings,
            SetPrintheadParam_SPIT = TcpSetSpitSettings,
            ReadProductionCounter = TcpReadProductionCounter, PrinterMsg_GetProductionCounter = TcpReadProductionCounter,
            ReadNonResetProdCounter = TcpReadNonResetProductionCounter, GetLifetimeCounter = TcpReadNonResetProductionCounter,
            SetProductionCounter = TcpWriteProductionCounter, IndustrialProductionCounter = TcpWriteProductionCounter,
            GetPrinterName = TcpGetPrinterName, PrinterMsg_GetPrinterName = TcpGetPrinterName,
            GetActiveCounters = TcpGetActiveCounters,
            GetCounterInfo = TcpGetCounterInfo, GetCounterValue = TcpGetCounterInfo,
            SetCounterCurrent = TcpSetCounterInfo,
            ReadPassiveInkCountDrops = TcpGetInkCountDrops,
            WritePassiveInkCountDrops = TcpSetInkCountDrops,
            ReadPassiveInkCombineBags = TcpGetInkCombineBags,
            WritePassiveInkCombineBags = TcpSetInkCombineBags,
            IsCustomKeyboardEnabled = TcpSetCustomKeyboard,
            SavePassiveInkSettings = TcpWriteConfigFile, SaveSettingsToPrinter = TcpWriteConfigFile, CommitPrinterChanges = TcpWriteConfigFile, FlashData = TcpWriteConfigFile,
            GetOperatorMode = TcpGetOperatorMode, GetPrinterOperatorMode = TcpGetOperatorMode, GetPrinterOperationMode = TcpGetOperatorMode, GetSystemOperatorMode = TcpGetOperatorMode, GetOpMode = TcpGetOperatorMode, CIJMsg_QueryStartOpModeIdleOpMode = TcpGetOperatorMode, GetOptModeEnabled = TcpGetOperatorMode, GetTemporaryOptMode = TcpGetOperatorMode,
            SetPrinterOperatorMode = TcpSetOperatorMode, SetPrinterOperationMode = TcpSetOperatorMode, SetSystemOperatorMode = TcpSetOperatorMode, SetOpMode = TcpSetOperatorMode, PrinterMsg_SetPrinterOperatorMode = TcpSetOperatorMode, ApplyPrinterOperatorMode = TcpSetOperatorMode, SettingMode = TcpSetOperatorMode, SetOptModeEnabled = TcpSetOperatorMode,
            BDHPC_GET = TcpGetDotSize,
            BDHPC_SET = TcpSetDotSize,
            GetCharWidth = TcpGetCharacterWidth,
            SetCharWidth = TcpSetCharacterWidth,
            HG_GET = TcpGetHeadSpacing,
            HG_SET = TcpSetHeadSpacing,
            FetchPrintheadEnableJob = TcpGetPrintheadEnable,
            SetPrintheadEnableJob = TcpSetPrintheadEnable,
            GetGeminiHorizontal = TcpGetGeminiHorizontal,
            SetGeminiHorizontal = TcpSetGeminiHorizontal,
            GetGeminiVertical = TcpGetGeminiVertical, GetVerticalSpace = TcpGetGeminiVertical,
            SetGeminiVertical = TcpSetGeminiVertical,
            PurgeStart = TcpStartPurge,
            PurgeStop = TcpStopPurge,
            GetPrinterEncoderDivider = TcpGetEncoderDivider, PrinterJobType_GetEncoderDivider = TcpGetEncoderDivider, PrinterJobType_GetCoPilotEncoderDivider = TcpGetEncoderDivider, GetPrintBufferEncoderDividerJob = TcpGetEncoderDivider,
            PrinterJobType_SetEncoderDivider = TcpSetEncoderDivider, PrinterJobType_SetCoPilotEncoderDivider = TcpSetEncoderDivider,
            GetSystemInformation = TcpGetSystemInformation, GetMachineSystemInfo = TcpGetSystemInformation, PrinterMsg_GetSystemInfo = TcpGetSystemInformation, ProductInfo = TcpReadDiskUsage,
            PT_REFRESH_INK_SYSTEM = TcpReloadConfig, ApplyInkSystemConfig = TcpReloadConfig, NotifyOptModeSettingsUpdated = TcpReloadConfig, NotifyPrinterCalibrationFileHasChanged = TcpReloadConfig, RefreshSquidCheckScannerList = TcpReloadConfig,
            GetPowerStatus = TcpReadSystemStatus, GetCommunicationStatus = TcpReadSystemStatus,
            StartFPGAUpdate = TcpStartFPGAUpdate,
            WaitForFPGAUpdateComplete = TcpWaitFPGAUpdateFinish,
            PT_STARTSWUPDATE = TcpStartSoftwareUpdate, StartSoftwareUpdate = TcpStartSoftwareUpdate,
            PT_WAITUNTIL = TcpWaitSoftwareUpdateFinish, WaitForSoftwareUpdateComplete = TcpWaitSoftwareUpdateFinish,
            StartPrintheadSoftwareUpdate = TcpStartPrintheadSoftwareUpdate,
            WaitForPrintheadSoftwareUpdateComplete = TcpWaitPrintheadSoftwareUpdateFinish,
            PT_CLEANFILE = TcpStartFileClean, FileClean = TcpStartFileClean, FileCleanStart = TcpStartFileClean, PrepareToSend = TcpStartFileClean,
            PT_WAIT_CLEANFILE = TcpWaitFileCleanFinish, Mediaset = TcpWaitFileCleanFinish, CheckIfFilesCleaned = TcpWaitFileCleanFinish,
            PT_RESET = TcpResetPrinter, ResetPrinter = TcpResetPrinter, SendRebootCommand = TcpResetPrinter, RebootPrinter = TcpResetPrinter,
            GetRemoteServerMulticastIP = TcpGetRemoteMulticastIP, TcpClientDbServerMulticastIP = TcpGetRemoteMulticastIP,
            SetRemoteServerMulticastIP = TcpSetRemoteMulticastIP,
            GetRemoteServerMulticastPortNumber = TcpGetRemoteMulticastPort, TcpClientDbServerMulticastPort = TcpGetRemoteMulticastPort,
            SetRemoteServerMulticastPortNumber = TcpSetRemoteMulticastPort,
            GetRemoteServerTcpPortNumber = TcpGetRemoteTcpPort, TcpClientDbServerTcpPort = TcpGetRemoteTcpPort,
            SetRemoteServerTcpPortNumber = TcpSetRemoteTcpPort,
            GetRemoteServerName = TcpGetRemoteServerName, TcpClientDbServerName = TcpGetRemoteServerName,
            SetRemoteServerName = TcpSetRemoteServerName,
            GetRemoteServerIP = TcpGetRemoteServerIP, TcpClientDbServerIP = TcpGetRemoteServerIP,
            SetRemoteServerIP = TcpSetRemoteServerIP,
            GetRemoteMode = TcpGetRemoteMode, GetRemoteServerMode = TcpGetRemoteMode, PrinterMsg_GetPrinterRemoteMode = TcpGetRemoteMode, TcpClientDbServerInquiryMode = TcpGetRemoteMode,
            SetRemoteServerMode = TcpSetRemoteMode,
            CustomizeRestartRemoteDelay = TcpSetWriteDelay,
            GetPrinterPeakEncoderSpeed = TcpGetPeakEncoderSpeed,
            ResetPrinterPeakEncoderSpeed = TcpResetPeakEncoderSpeed,
            GetNetIFType = TcpGetNetIFType, PrinterMsg_GetPrinterNetIFType = TcpGetNetIFType,
            SetNetIFType = TcpSetNetIFType,
            GetWifiSSID = TcpGetWifiSSID,
            SetWifiSSID = TcpSetWifiSSID,
            SetWifiPassword = TcpSetWifiPassword,
            GetPrinterLanguage = TcpGetLanguage,
            SetPrinterLanguage = TcpSetLanguage,
            GetLanguageList = TcpGetLanguageList,
            ReadDateFormat = TcpGetDateFormat,
            WriteDateFormat = TcpSetDateFormat,
            PrintStatus = TcpUpdatePrinterStatus, GetCombinedPrintStatus = TcpUpdatePrinterStatus, GetPrintStatusInformation = TcpUpdatePrinterStatus, LoadPrintStatusData = TcpUpdatePrinterStatus,
            GetAlarmData = TcpGetAlarmData, ForceToGetAlarmData = TcpGetAlarmData,
            ClearAlarmLog = TcpClearAlarmData, ClearAlarmDataLog = TcpClearAlarmData, PrinterJobTypeEnum_CIJClearWasteWarnFlag = TcpClearAlarmData,
            GetHeadTemperature = TcpGetHeadTemperature,
            GetPageStatus = TcpGetPrintheadInkType,
            PrinterJobType_GetDpiX = TcpGetDpiX, GetHorzPrintMode = TcpGetDpiX,
            SetHorzPrintMode = TcpSetDpiX,
            ReplaceInkSac = TcpSetInkCartridgeChange,
            CheckCognexEnable = TcpCognexGetEnabled,
            ChangeCognexEnable = TcpCognexSetEnabled,
            IsPrintTriggerEnabled = TcpGetSquidConnectPrintEnabled,
            ChangeEnableSquidConnect = TcpSetSquidConnectPrintEnabled,
            IsSquidConnectOn = TcpGetSquidConnectStatus,
            GetPacketSystemId = TcpGetSysID,
            SetPacketSystemId = TcpSetSysID,
            GetPrintParams = TcpCIJGetPrintParams, GetCharWidthHeight = TcpCIJGetPrintParams, SDK_PrinterSettingGroup_Trigger_Get = TcpCIJGetPrintParams,
            SetPrintParams = TcpCIJSetPrintParams, SetCharWidthHeight = TcpCIJSetPrintParams, SDK_PrinterSettingGroup_Trigger_Set = TcpCIJSetPrintParams,
            GetSystemParams = TcpCIJGetSystemParams, PrinterJobTypeEnum_GetCIJSystemParams = TcpCIJGetSystemParams, PrinterJobType_GetSystemParams = TcpCIJGetSystemParams,
            PrinterJobType_SetSystemParams = TcpCIJSetSystemParams,
            GetAlarmParams = TcpCIJGetAlarmParams,
            SetAlarmParams = TcpCIJSetAlarmParams,
            GetStatusData = TcpCIJGetStatusData, PrinterJobTypeEnum_GetCIJStatusData = TcpCIJGetStatusData, PrinterJobTypeEnum_GetPrinterStatus = TcpCIJGetStatusData, GetPrintheadTemp = TcpCIJGetStatusData,
            InkOperation = TcpCIJInkOperation,
            GetInkOperationStatus = TcpCIJGetInkOperationStatus, CIJ_INKOPERATION_CHECK_STATUS = TcpCIJGetInkOperationStatus,
            CIJ_GET_JETTINGSTATUS = TcpCIJGetInkJettingStatus, GetJettignStatus = TcpCIJGetInkJettingStatus,
            CIJ_MonitorReceivedMessageJob = TcpCIJWaitInkOperation,
            PrinterJobTypeEnum_CIJViscosityAdjust = TcpCIJViscosityAdjust,
            PrinterJobTypeEnum_ExecuteCIJInkOperation = TcpCIJAddSolvent,
            CIJ_StartEmptyTubeJob = TcpCIJEmptyTubeStart,
            CIJ_StopEmptyTubeJob = TcpCIJEmptyTubeStop,
            PerformDeviceDiagnostic = TcpCIJDeviceDiagnostic,
            PrinterJobTypeEnum_CIJLongTermShutDownClean = TcpCIJCleanForLongTermShutOff,
            PrinterJobTypeEnum_CIJShortTermShutDownClean = TcpCIJCleanForShortTermShutOff,
            CIJMsg_GetFirmwareVersion = TcpCIJGetVersion,
            PrinterJobTypeEnum_GetCIJChipInfo = TcpCIJGetChipInfo, GetFilterTimeLeft = TcpCIJGetChipInfo,
            CIJMsg_CIJRFIDChipMode = TcpCIJGetRFIDChipMode,
            QUERY_PRESSURESTATE = TcpCIJGetPressureState,
            GetPrintheadHeaterState = TcpCIJGetPrintheadHeaterState,
            CancelPrintheadHeating = TcpCIJCancelPrintheadHeating,
            INK_V = TcpCIJInkValueOnOff,
            PT_WRITEFILE = FtpUploadFile, UploadFile = FtpUploadFile, SendFile = FtpUploadFile, WriteFile = FtpUploadFile, TransferFileToPrinter = FtpUploadFile, UploadFontFile = FtpUploadFile, UploadMessageFile = FtpUploadFile, SendMessageFile = FtpUploadFile, SendMessageFont = FtpUploadFile, UploadPrintMeta = FtpUploadFile,
            PT_WRITEFILEADD = FtpCheckAndUploadFile, WriteFileIfNotExists = FtpCheckAndUploadFile, TransferFileToPrinterSkipOnExist = FtpCheckAndUploadFile,
            DownloadFile = FtpDownloadFile, DownloadFileWithoutValidation = FtpDownloadFile, DownloadMessageFile = FtpDownloadFile, RetrieveFileFromPrinter = FtpDownloadFile, DownloadFileIfNewerOrDifferentSize = FtpDownloadFile,
            DownloadFileWithRetry = FtpDownloadFileWithRetry, DownloadImageFile = FtpDownloadFileWithRetry, DownloadFileAndCompareContent = FtpDownloadFileWithRetry,
            DeleteMessageFile = FtpDeleteFile, DeleteFileOrEmptyDirectory = FtpDeleteFile, ResetOperatorPasscode = FtpDeleteFile,
            GetFileList = FtpListFiles, ListMessageFolder = FtpListFiles, EnumeratesFileByFileSystemData = FtpListFiles,
            PT_MAKEDIR = FtpCreateDirectory, CreateDir = FtpCreateDirectory, CreateDirectoryRecursive = FtpCreateDirectory,
            GetFileSize = FtpGetFileSize, CheckIfRemoteFileExists = FtpGetFileSize,
            GetConfigurationFile = FtpDownloadConfigurationFile,
        };

        /// <summary>
        /// One unit of queued work: what to do (the job type and Input), how to report it (a
        /// monitor and two events), and, once it has run, what happened (Output, CommandResult and
        /// the complete type). A job is created on a caller's thread and normally run and completed
        /// on the connection's job thread. Jobs that ExecutePrinterJob fails before any thread
        /// starts are completed on that caller's thread instead.
        /// </summary>
        public class PrinterJob
        {
            /// <summary>
            /// Shared across all jobs of all connections. Interlocked.Increment in the constructor
            /// hands out 1, 2, 3 and so on without duplicates, even when jobs are built on several
            /// threads at once.
            /// </summary>
            private static int _lastJobId = 0;
            private int _jobId;
            private int _jobGroupId;
            /// <summary>
            /// Set once in the constructor. TcpConnectionRequired and FtpConnectionRequired derive
            /// from it which executor runs the job.
            /// </summary>
            private PrinterJobTypeEnum _jobType;
            /// <summary>
            /// This counts total attempts, not extra retries. ExecuteTcpJob and ExecuteFtpJob keep
            /// looping while the attempt count is below this value, so the default of 1 means a
            /// single try.
            /// </summary>
            private int _retryTimes;
            private bool _jobToBeCanceled;
            /// <summary>
            /// Stays None until the job finishes. Canceled, Succeeded and
            /// PrinterTaskItem.GetTaskResult all read it.
            /// </summary>
            private ProcessCompleteTypeEnum _completeType;
            private object _input;
            private object _output;
            private string _commandResultUIMessage;
            private TcpFtpCommandResultEnum _commandResult;
            public string Title
            {
                get;
                set;
            }
            /// <summary>
            /// JobStartedEvent fires from ExecuteJob on the job thread. JobCompletedEvent fires
            /// from CompleteJob: on the job thread, or on the thread that called ExecutePrinterJob
            /// for jobs failed before a thread started.
            /// </summary>
            public event EventHandler JobStartedEvent;
            public event EventHandler JobCompletedEvent;
            IProgressMonitor _monitor = null;
            bool _ignoreError = false;

            /// <summary>
            /// Every job starts with no group (-1), no connection and a fresh id. AddJob or AddJobs
            /// later attach it to a connection, and only AddJobs assigns a group.
            /// </summary>
            public PrinterJob(PrinterJobTypeEnum jobType, object input = null, IProgressMonitor montior = null)
            {
                PrinterConnection = null;
                _jobId = Interlocked.Increment(ref _lastJobId);
                _jobGroupId = -1;
                _jobType = jobType;
                _monitor = montior;
                _jobToBeCanceled = false;
                _completeType = ProcessCompleteTypeEnum.None;
                _commandResultUIMessage = string.Empty;
                _commandResult = TcpFtpCommandResultEnum.None;
                _input = input;
                _output = null;
                _ignoreError = false;
                _retryTimes = 1;
                if (FtpConnectionRequired)
                {
                    _retryTimes = 1;
                }
            }

            /// <summary>
            /// The shared counter still advances once, and then the caller's id replaces the
            /// generated one. Monitors are called with JobId.ToString() as the key, so this caller
            /// decides which jobs share a key.
            /// </summary>
            public PrinterJob(PrinterJobTypeEnum jobType, object input, IProgressMonitor montior, int jobId)
                : this(jobType, input, montior)
            {
                _jobId = jobId;
            }

            /// <summary>
            /// Set by AddJob, AddJobs or PrinterTaskItem.AddJob. It stays null for a job that was
            /// never handed to a connection.
            /// </summary>
            public PrinterConnectionModel PrinterConnection
            {
                get;
                internal set;
            }

            public int JobId
            {
                get
                {
                    return _jobId;
                }
            }

            /// <summary>
            /// Stays -1 until AddJobs stamps a batch. NotifiyToCancelAllJobsInGroup selects jobs by
            /// this value.
            /// </summary>
            public int JobGroupId
            {
                get
                {
                    return _jobGroupId;
                }
                set
                {
                    _jobGroupId = value;
                }
            }

            /// <summary>
            /// A monitor set after the job is queued still takes effect, because CancelPending and
            /// the executors read the monitor when the job runs.
            /// </summary>
            public IProgressMonitor Monitor
            {
                get
                {
                    return _monitor;
                }
                set
                {
                    _monitor = value;
                }
            }

            /// <summary>
            /// Inclusive test on the enum's numeric value, 1001 through 2000. ExecuteJob tests this
            /// before the FTP range and before any single job type.
            /// </summary>
            public bool TcpConnectionRequired
            {
                get
                {
                    return _jobType>=PrinterJobTypeEnum.TcpJobStart && _jobType<=PrinterJobTypeEnum.TcpJobEnd;
                }
            }

            /// <summary>
            /// The same inclusive test over 2001 through 3000. ExecuteJob only reaches it when the
            /// TCP range test has failed.
            /// </summary>
            public bool FtpConnectionRequired
            {
                get
                {
                    return _jobType >= PrinterJobTypeEnum.FtpJobStart && _jobType <= PrinterJobTypeEnum.FtpJobEnd;
                }
            }

            /// <summary>
            /// When true, an Error result does not make the job thread close the connection
            /// (JobExecutionThread, step 2.1). The error is still recorded on the job and reported
            /// through its events.
            /// </summary>
            public bool IgnoreError
            {
                get
                {
                    return _ignoreError;
                }
                set
                {
                    _ignoreError = value;
                }
            }

            /// <summary>
            /// A value of 0 or less still gives one attempt, because both retry loops are do-while
            /// loops that run their body once before testing the count.
            /// </summary>
            public int RetryTimes
            {
                get
                {
                    return _retryTimes;
                }
                set
                {
                    _retryTimes = value;
                }
            }

            public PrinterJobTypeEnum JobType
            {
                get
                {
                    return _jobType;
                }
            }

            public object Input
            {
                get
                {
                    return _input;
                }
            }

            /// <summary>
            /// Stored separately from Input; no method in this class reads it.
            /// </summary>
            public object InputParams
            {
                get;
                set;
            }

            /// <summary>
            /// The job's Input, for callers that give it after creating the job.
            /// </summary>
            public object JobData
            {
                get { return _input; }
                set { _input = value; }
            }

            /// <summary>
            /// Holds whatever the executor produced: a bool, number, string, array or DateTime
            /// depending on the job type. It can also hold a "TCP - " or "FTP - " message when an
            /// exception ended the job, or a localized connect error. A caller can only interpret
            /// it by knowing both the job type and the outcome.
            /// </summary>
            public object Output
            {
                get
                {
                    return _output;
                }
                set
                {
                    _output = value;
                }
            }

            /// <summary>
            /// The status the printer command reported, separate from the complete type. A job can
            /// complete as Success while CommandResult is Other, for example when an FTP transfer
            /// returned false.
            /// </summary>
            public TcpFtpCommandResultEnum CommandResult
            {
                get
                {
                    return _commandResult;
                }
                set
                {
                    _commandResult = value;
                }
            }

            /// <summary>
            /// ExecuteJob fills this with a "TCP - " or "FTP - " prefix plus the last message
            /// reported by the connection's completed or acknowledge events. ExecutePrinterJob
            /// instead writes its own error text, and only into the first queued job.
            /// </summary>
            public string CommandResultUIMessage
            {
                get
                {
                    return _commandResultUIMessage;
                }
                set
                {
                    _commandResultUIMessage = value;
                }
            }

            /// <summary>
            /// Raises JobStartedEvent on the calling thread with null event data. Unlike
            /// CompleteJob, it does not catch exceptions thrown by handlers.
            /// </summary>
            public void StartJob()
            {
                if (JobStartedEvent != null)
                {
                    JobStartedEvent(this, null);
                }
            }

            /// <summary>
            /// True when at least one handler is attached to JobCompletedEvent.
            /// </summary>
            public bool JobCompleteEventHandled
            {
                get
                {
                    return JobCompletedEvent != null;
                }
            }

            /// <summary>
            /// Stores the outcome before raising the event, so handlers already see Canceled and
            /// Succeeded updated. An exception from a handler is printed to debug output and
            /// swallowed. Because a multicast delegate stops at the first handler that throws,
            /// later subscribers are skipped in that case.
            /// </summary>
            public void CompleteJob(ProcessCompleteTypeEnum completeType)
            {
                _completeType = completeType;
                if (JobCompletedEvent != null)
                {
                    try
                    {
                        JobCompletedEvent(this, null);
                    }
                    catch (Exception ex)
                    {
                        Debug.Print(ex.Message);
                    }
                }
            }

            /// <summary>
            /// Only sets a flag. The job thread removes flagged jobs from the queue on its next
            /// pass, and a running TCP or FTP job checks the flag between attempts.
            /// </summary>
            public void NotifyToCancelJob()
            {
                _jobToBeCanceled = true;
            }

            /// <summary>
            /// True after NotifyToCancelJob or when the job's monitor reports cancellation, so a
            /// monitor can cancel a job without a reference to it.
            /// </summary>
            public bool CancelPending
            {
                get
                {
                    return _jobToBeCanceled || (_monitor != null && _monitor.IsCanceled());
                }
            }

            public bool Canceled
            {
                get
                {
                    return _completeType == ProcessCompleteTypeEnum.Canceled;
                }
            }

            /// <summary>
            /// Reflects only the complete type. A job can be Succeeded while its CommandResult
            /// reports a printer-side failure; IsCommandResultSuccess checks that part.
            /// </summary>
            public bool Succeeded
            {
                get
                {
                    return _completeType == ProcessCompleteTypeEnum.Success;
                }
            }

            /// <summary>
            /// Depends on the numeric order of TcpFtpCommandResultEnum: every value declared from
            /// Ok through WarnManualSpeedTooSmall counts as success, warnings included.
            /// </summary>
            public bool IsCommandResultSuccess
            {
                get
                {
                    return (_commandResult >= TcpFtpCommandResultEnum.Ok && _commandResult <= TcpFtpCommandResultEnum.WarnManualSpeedTooSmall);
                }
            }

            public ProcessCompleteTypeEnum CompleteType
            {
                get
                {
                    return _completeType;
                }
            }

            /// <summary>
            /// Clears the result state and the cancel flag but keeps the id, group, type, Input,
            /// monitor, retry count and IgnoreError. It does not re-queue the job; the caller has
            /// to add it again.
            /// </summary>
            public void ResetJobForRestart()
            {
                _completeType = ProcessCompleteTypeEnum.None;
                _commandResult = TcpFtpCommandResultEnum.None;
                _output = null;
                _commandResultUIMessage = string.Empty;
                _jobToBeCanceled = false;
            }
        }

        #region PrinterConnectionModel Members
        #region PrinterConnectionModel Members Events
        /// <summary>
        /// Raised by ExecutePrinterJob after the network check. The sender is an object[] { this
        /// connection, printerOnline bool }, not the connection itself, and a handler can veto the
        /// start by setting Cancel.
        /// </summary>
        public event CancelEventHandler InitializeHandler;
        /// <summary>
        /// Returns true when nobody is subscribed or no handler set Cancel. All handlers share one
        /// CancelEventArgs, so any one of them can veto the start.
        /// </summary>
        private bool NotifyInitialize(bool printerOnline)
        {
            if (InitializeHandler != null)
            {
                CancelEventArgs e = new CancelEventArgs(false);
                InitializeHandler(new object[] { this, printerOnline}, e);
                return !e.Cancel;
            }
            return true;
        }

        /// <summary>
        /// The sender is object[] { this, errorMessage } and the event data is null, so handlers
        /// must unpack the array.
        /// </summary>
        public event EventHandler PrinterConnectionInitializeErrorHandler;
        private void NotifyPrinterConnectionInitializeError(string errorMessage)
        {
            if (PrinterConnectionInitializeErrorHandler != null)
            {
                PrinterConnectionInitializeErrorHandler(new object[] { this, errorMessage }, null);
            }
        }

        /// <summary>
        /// Raised by Connect after every failed connect, with sender object[] { this, errorMessage
        /// }. The message is empty when the attempts ended without an exception.
        /// </summary>
        public event EventHandler PrinterConnectFailureHandler;
        private void NotifyPrinterConnectFailure(string errorMessage)
        {
            if (PrinterConnectFailureHandler != null)
            {
                PrinterConnectFailureHandler(new object[] { this, errorMessage }, null);
            }
        }

        /// <summary>
        /// Both thread events fire on the job thread itself. The started event fires before the
        /// first pass of the loop; the completed event fires after the thread has already cleared
        /// _jobExecutionThread.
        /// </summary>
        public event EventHandler JobExecutionThreadStartedHandler;
        private void NotifyJobExecutionThreadStarted()
        {
            if (JobExecutionThreadStartedHandler != null) JobExecutionThreadStartedHandler(this, null);
        }

        public event EventHandler JobExecutionThreadCompletedHandler;
        private void NotifyJobExecutionThreadCompleted()
        {
            Debug.Print(DateTime.Now + " ```````````` JobExecuationThread completed");
            if (JobExecutionThreadCompletedHandler != null) JobExecutionThreadCompletedHandler(this, null);
        }

        /// <summary>
        /// Also raised by RetrievePrinterStatusData with a null job, and then the event data is
        /// null rather than a DataEventArgs. Handlers that track activity must allow for that.
        /// </summary>
        public event EventHandler<DataEventArgs> BeginJobExecutionHandler;
        private void NotifyBeginJobExecution(PrinterJob job)
        {
            if (BeginJobExecutionHandler != null) 
            {
                DataEventArgs data = null;
                if (job != null) data = new DataEventArgs(job);
                BeginJobExecutionHandler(this, data);
            }
        }
        
        /// <summary>
        /// Raised after each job completes, and with null data after each status refresh. It pairs
        /// with BeginJobExecutionHandler, so a begin/completed count stays balanced.
        /// </summary>
        public event EventHandler<DataEventArgs> JobExecutionCompletedHandler;
        private void NotifyJobExecutionCompleted(PrinterJob job)
        {
            if (JobExecutionCompletedHandler != null)
            {
                DataEventArgs data = null;
                if (job != null) data = new DataEventArgs(job);
                JobExecutionCompletedHandler(this, data);
            }
        }

        public event EventHandler<DataEventArgs> PromptUserJobHandler;
        /// <summary>
        /// Input is object[] { message, delay before in ms, delay after in ms }; the trailing
        /// elements are optional. For { "Cycle power", 500, 2000 } the job thread sleeps 0.5 s,
        /// raises PromptUserJobHandler with the message, then sleeps 2 s. The delays run on the job
        /// thread, so the whole queue waits through them. Elements 1 and 2 are read as boxed ints.
        /// </summary>
        private void NotifyPromptUser(PrinterJob job)
        {
            object[] parameters = job.Input as object[];
            if (parameters.Length>1 && (int)parameters[1] > 0)
                System.Threading.Thread.Sleep((int)parameters[1]);

            // A missing, non-string or empty message skips the event, but both delays still apply.
            if (PromptUserJobHandler != null && parameters.Length > 0 && !string.IsNullOrEmpty(parameters[0] as string))
            {
                DataEventArgs data = new DataEventArgs(parameters[0] as string);
                PromptUserJobHandler(this, data);
            }

            if (parameters.Length > 2 && (int)parameters[2] > 0)
                System.Threading.Thread.Sleep((int)parameters[2]);
        }

        public event EventHandler PrinterConnectedHandler;
        private void NotifyPrinterConnected()
        {
            if (PrinterConnectedHandler != null) PrinterConnectedHandler(this, null);
        }

        /// <summary>
        /// Raised by every call to the private Disconnect, including calls that found nothing open.
        /// </summary>
        public event EventHandler PrinterDisconnectedHandler;
        private void NotifyPrinterDisconnected()
        {
            if (PrinterDisconnectedHandler != null) PrinterDisconnectedHandler(this, null);
        }

        /// <summary>
        /// Raised after each status refresh, including one that stopped part-way through. Read
        /// StatusData to get the values.
        /// </summary>
        public event EventHandler PrinterStatusDataUpdatedHandler;
        private void NotifyPrinterStatusDataUpdated()
        {
            if (PrinterStatusDataUpdatedHandler != null) PrinterStatusDataUpdatedHandler(this, null);
        }
        #endregion

        #region PrinterConnectionModel Members Fields
        private PrinterModel _printer;
        private TcpConnection _tcpConnection;
        private IFtpConnection _ftpConnection;
        /// <summary>
        /// The FIFO queue shared between callers and the job thread. Every change to it is made
        /// under _jobListLock; Count is also read without the lock in a few places as a quick
        /// check.
        /// </summary>
        private List<PrinterJob> _jobList = null;
        private object _jobListLock = new object();
        private ICommunicationLogListener _communicationLog = null;
        private ICommunicationLogListener _communicationMonitor = null;
        /// <summary>
        /// Non-null while a job thread runs. It is set under _executionThreadLock when the thread
        /// starts, and the thread clears it under _jobListLock just before it exits, so
        /// ExecutePrinterJob starts a new thread whenever it finds null.
        /// </summary>
        private Thread _jobExecutionThread = null;
        private object _executionThreadLock = new object();
        /// <summary>
        /// Written by the request-completed, print-ack and FTP-completed handlers during a job.
        /// ExecuteJob copies it onto the job, and resets it before each job starts.
        /// </summary>
        private string _lastCommandResultUIMessage = null;
        /// <summary>
        /// Created on the first status refresh. UpdatePrinterStatusData uses it to time the gap
        /// between refreshes.
        /// </summary>
        private Stopwatch _printerDataUpdateIntervalWatch = null;
        /// <summary>
        /// Exposed through StatusData. It is refreshed while the thread is idle, partly updated by
        /// some TCP jobs, and cleared on every disconnect.
        /// </summary>
        private PrinterStatusData _printerStatusData = new PrinterStatusData();
        #endregion

        #region PrinterConnectionModel Members Constructor
        /// <summary>
        /// Builds both connection objects but opens neither; the first job that needs the printer
        /// connects. Version and FirmwareVersion reach both connections through one shared
        /// PropertyList, and UpdateProtocolVersion refreshes the TCP side later.
        /// </summary>
        public PrinterConnectionModel(PrinterModel printer)
        {
            _printer = printer;
            PropertyList connectionArguments = new PropertyList();
            connectionArguments.SetProperty("Version", printer.Version);
            connectionArguments.SetProperty("FirmwareVersion", printer.FirmwareVersion);

            _tcpConnection = new TcpConnection();
            _tcpConnection.Initialize(printer.PrinterTypeId, printer.PrinterType.ProductId, printer.IP, printer.Port, connectionArguments);

            _ftpConnection = new FtpWebRequestConnection();
            _ftpConnection.Initialize(printer.PrinterTypeId, printer.IP, "root", "<FTP_PASSWORD>", connectionArguments);

            InitializeJobList();
            
            // Connecting and requesting events share one logging handler, as do connect-completed
            // and request-completed, so connection attempts show up in the logs the same way as
            // commands do.
            _tcpConnection.TcpConnectingEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
            _tcpConnection.TcpConnectCompletedEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
            _tcpConnection.TcpRequestingEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
            _tcpConnection.TcpRequestCompletedEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
            // Print-complete acknowledgements are logged only when bit 0 of ShowPrinterAck is set:
            // a value of 3 subscribes, a value of 2 does not. The setting is read once here, so a
            // later change only applies to connection models created afterwards.
            if ((Host.Settings.ShowPrinterAck & 1) == 1)
            {
                _tcpConnection.TcpPrintCompleteAckEvent += new TcpConnectionEventHandler(tcpConn_TcpPrintCompletAckEvent);
            }

            _ftpConnection.FtpRequestingEvent += new FtpConnectionEventHandler(ftpConn_FtpRequestingEvent);
            _ftpConnection.FtpRequestCompletedEvent += new FtpConnectionEventHandler(ftpConn_FtpRequestCompletedEvent);
            // Subscribes to a Host event so the job thread's culture follows language changes. The
            // finalizer removes this subscription.
            Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);
        }

        /// <summary>
        /// Detaches every handler the constructor attached. The new delegate instances still match,
        /// because delegates to the same method on the same target compare equal. The print-ack
        /// handler is removed even if it was never added, which has no effect in that case.
        /// </summary>
        ~PrinterConnectionModel()
        {
            if (_tcpConnection != null)
            {
                _tcpConnection.TcpConnectingEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
                _tcpConnection.TcpConnectCompletedEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
                _tcpConnection.TcpRequestingEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
                _tcpConnection.TcpRequestCompletedEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
                _tcpConnection.TcpPrintCompleteAckEvent -= new TcpConnectionEventHandler(tcpConn_TcpPrintCompletAckEvent);
            }

            if (_ftpConnection != null)
            {
                _ftpConnection.FtpRequestingEvent -= new FtpConnectionEventHandler(ftpConn_FtpRequestingEvent);
                _ftpConnection.FtpRequestCompletedEvent -= new FtpConnectionEventHandler(ftpConn_FtpRequestCompletedEvent);
            }
            
            Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);
        }
        #endregion
        public PrinterModel Printer
        {
            get
            {
                return _printer;
            }
        }

        /// <summary>
        /// Replacing the listener with a different one, or with null, closes the old one first.
        /// Assigning the same instance again leaves it open.
        /// </summary>
        public ICommunicationLogListener CommunicationLog
        {
            get
            {
                return _communicationLog;
            }
            set
            {
                if (_communicationLog != null && _communicationLog != value)
                {
                    _communicationLog.Close();
                }
                _communicationLog = value;
            }
        }

        /// <summary>
        /// NoLog removes and closes any current log. Otherwise an existing PrinterCommunicationLog
        /// is pointed at the current printer object, and a listener of another type is left
        /// unchanged. Only when no listener exists is a new per-printer log created under
        /// Host.LogFolder, named by the printer's serial number.
        /// </summary>
        public void CheckAndCreateCommunicationLogFile(CommunicationLogEnum logRequired)
        {
            if (logRequired!=CommunicationLogEnum.NoLog)
            {
                if (CommunicationLog == null)
                {
                    // The literal {0} stays in the path and is passed to PrinterCommunicationLog
                    // unformatted.
                    string logPath = Host.LogFolder + _printer.SerialNo + "_{0}.log";
                    CommunicationLog = new PrinterCommunicationLog(_printer, logPath);
                }
                else if (CommunicationLog is PrinterCommunicationLog)
                {
                    (CommunicationLog as PrinterCommunicationLog).SetPrinter(_printer);
                }
            }
            else
            {
                CommunicationLog = null;
            }
        }

        /// <summary>
        /// A second listener that receives every log call alongside CommunicationLog. Unlike
        /// CommunicationLog, replacing this one does not close the previous listener.
        /// </summary>
        public ICommunicationLogListener CommunicationMonitor
        {
            get
            {
                return _communicationMonitor;
            }
            set
            {
                _communicationMonitor = value;
            }
        }

        /// <summary>
        /// This is the same connection object the job thread uses. Calling it directly from another
        /// thread bypasses the queue's one-at-a-time order.
        /// </summary>
        public TcpConnection TcpConnection
        {
            get
            {
                return _tcpConnection;
            }
        }

        public IFtpConnection FtpConnection
        {
            get
            {
                return _ftpConnection;
            }
        }

        /// <summary>
        /// Asks the TCP connection with its check flag set to false, whereas Connect passes its
        /// checkConnection argument. The FTP connection is not considered.
        /// </summary>
        public bool IsConnected()
        {
            return _tcpConnection.IsConnected(false);
        }

        /// <summary>
        /// Reads Count without the queue lock, so a job can be added or taken right after this
        /// returns.
        /// </summary>
        public bool IsJobAvailable()
        {
            return _jobList.Count > 0;
        }

        /// <summary>
        /// With a job thread running, the disconnect is queued behind the pending jobs instead of
        /// closing the connection during a command. The thread loop never removes Disconnect jobs
        /// as canceled. Without a thread, the connection is closed at once on the calling thread.
        /// </summary>
        public void Disconnect()
        {
            if (_jobExecutionThread != null)
            {
                PrinterJob disconnectJob = new PrinterJob(PrinterJobTypeEnum.Disconnect, null, null);
                AddJob(disconnectJob);
            }
            else
            {
                Disconnect(_tcpConnection, _ftpConnection);
            }
        }
        #region Private Methods
        /// <summary>
        /// Only the thread that is running now is updated. A thread started later takes
        /// Application.CurrentCulture when ExecutePrinterJob creates it. Both culture properties
        /// are set from the same CurrentCulture.
        /// </summary>
        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            if (_jobExecutionThread != null)
            {
                _jobExecutionThread.CurrentCulture = Application.CurrentCulture;
                _jobExecutionThread.CurrentUICulture = Application.CurrentCulture;
            }
        }

        /// <summary>
        /// Call this after the printer's Version or FirmwareVersion changes; the constructor passed
        /// those values only once.
        /// </summary>
        public void UpdateProtocolVersion()
        {
            _tcpConnection.Protocol.SetVersion(_printer.Version, _printer.FirmwareVersion);
        }

        /// <summary>
        /// Starts an asynchronous ExecutePrinterJob for this PrinterModel and Job.
        /// </summary>
        public bool ExecutePrinterJob(IProgressMonitor monitor, bool skipIPChecking)
        {
            // Returns false only when the pre-start check failed and every queued job was
            // completed as Error. Otherwise it returns true, including when nothing was queued and
            // no thread started. The lock keeps two callers from starting two threads.
            lock (_executionThreadLock)
            {
                bool unknownIP = string.IsNullOrEmpty(_printer.IP) || _printer.IP == "0.0.0.0";

                if (_jobList.Count > 0 && (_jobExecutionThread == null || unknownIP))
                {
                    bool foundPrinterOnNetwork = false;
                    string errorMessage = null;

                    // Step #1 - Check network connectivity before connecting to printer
                    if (!PrinterDetector.IsNICAdapterAvailable())
                    {
                        errorMessage = ThisUtils.GetResourceString("PD_ERROR_NONIC");
                        // This flag is set here and after a vetoed initialize, and it marks a
                        // failure that fails the whole queue below. A printer that is merely not
                        // found online does not set it.
                        foundPrinterOnNetwork = true;
                    }
                    else
                    {
                        // Step #2 - Check printer online status

                        bool skipIPUpdate = skipIPChecking;
                        // The global setting can only turn skipping on; it never overrides a
                        // caller's request to skip.
                        if (Host.Settings.SkipIPChecking)
                            skipIPUpdate = true;

                        bool updateIp = !skipIPUpdate;
                        // updateIp lets the printer manager refresh the stored address while it
                        // checks. A null result means the printer was not seen.
                        PrinterDetectData printerDetectData = Host.PrinterManagerInstance.CheckPrinterOnlineStatus(Printer, updateIp);
                        bool printerFound = printerDetectData != null;

                        // A detected address only replaces an unknown IP. A known IP is kept even
                        // if detection saw a different one.
                        if (printerFound && unknownIP)
                        {
                            _printer.IP = printerDetectData.Printer.IP;
                        }

                        // Handlers receive the online result and may veto. With no handlers, the
                        // start goes ahead whether or not the printer was found.
                        if (!NotifyInitialize(printerFound))
                        {
                            errorMessage = ThisUtils.GetResourceString("MODEL_PRINTERCONN_INITFAILURE_ERROR", _printer.Id);
                            foundPrinterOnNetwork = true;
                        }
                    }

                    // Fail if connect job is not the next job in line.
                    if (foundPrinterOnNetwork && _jobList[0].JobType != PrinterJobTypeEnum.WaitUntilConnect)
                    {
                        // When the first job is WaitUntilConnect, the failure is ignored and the
                        // thread starts anyway, because that job waits for the printer itself.
                        // Otherwise the error text goes onto the first job only, and every queued
                        // job completes as Error here, on the caller's thread, while the queue
                        // lock is held.
                        lock (_jobListLock)
                        {
                            _jobList[0].CommandResultUIMessage = errorMessage;
                            PrinterJob[] failedJobs = _jobList.ToArray();
                            _jobList.Clear();
                            foreach (PrinterJob printerJob in failedJobs)
                            {
                                CompleteJob(printerJob, ProcessCompleteTypeEnum.Error);
                            }
                        }
                        
                        // Raised after the jobs have been failed and outside the queue lock, with
                        // object[] { this, message } as the sender.
                        NotifyPrinterConnectionInitializeError(errorMessage);
                        // Jobs queued while the jobs above completed or the error notification
                        // ran, for example by one of their handlers, are failed the same way.
                        lock (_jobListLock)
                        {
                            PrinterJob[] failedJobs = _jobList.ToArray();
                            _jobList.Clear();
                            foreach (PrinterJob printerJob in failedJobs)
                            {
                                CompleteJob(printerJob, ProcessCompleteTypeEnum.Error);
                            }
                        }
                        return false;
                    }
                }

                if (_jobExecutionThread == null && _jobList.Count > 0)
                {
                    // The clients are re-initialized with the current IP and port every time a
                    // thread starts, so an address filled in above takes effect.
                    _tcpConnection.InitializeTcpClient(_printer.IP, _printer.Port);
                    _ftpConnection.InitializeFtpClient(_printer.IP);
                    Thread jobExecutionThread = new Thread(new ParameterizedThreadStart(JobExecutionThread));
                    _jobExecutionThread = jobExecutionThread;
                    // As a background thread, it does not keep the process alive when the
                    // application exits.
                    jobExecutionThread.IsBackground = true;
                    jobExecutionThread.Name = "PC.JobExecutionThread";
                    jobExecutionThread.CurrentCulture = Application.CurrentCulture;
                    jobExecutionThread.CurrentUICulture = Application.CurrentCulture;
                    // The connection is passed in as the thread argument, and JobExecutionThread
                    // reads its TCP and FTP connections from it.
                    jobExecutionThread.Start(this);
                    Debug.Print(DateTime.Now + "`````````` ExecutePrinterJob exit (PC.JobExecutionThread started) `````````````");
                }
            }

            return true;
        }

        /// <summary>
        /// Appends to the end of the queue without a group id. While a thread runs, it picks the
        /// job up on its next pass. When no thread is running, only ExecutePrinterJob starts one.
        /// </summary>
        public void AddJob(PrinterJob job)
        {
            AddJob(job, -1);
        }

        /// <summary>
        /// Get a number (count) of the most recent jobs. 
        /// </summary>
        public IList<PrinterJob> GetLastJobs(int count)
        {
            // Returns the newest count queued jobs in queue order, or an empty list when count
            // exceeds the queue length. With five queued, count 2 gives indexes 3 and 4 and count
            // 6 gives nothing. A job that is running or finished has left the queue and never
            // appears here.
            List<PrinterJob> jobs = new List<PrinterJob>();
            int i;

            lock (_jobListLock)
            {
                if (count <= _jobList.Count)
                {
                    i = _jobList.Count - count;
                    while (i < _jobList.Count)
                    {
                        jobs.Add(_jobList[i]);
                        ++i;
                    }
                }
            }
            return jobs;
        }

        public bool ExistJobs(IList<PrinterJob> jobs, bool ignoreInput)
        {
            bool found;
            int i;
            // Returns false at once when the queue is shorter than the list. Otherwise each listed
            // job must find a queued job of the same type; the match is on type alone when
            // ignoreInput is true, and otherwise only against queued jobs whose Input is null. The
            // listed jobs' own Input is never compared. The search covers indexes 0 to Count −
            // jobs.Count − 1: with four queued and two listed, indexes 0 and 1. An empty list
            // gives true.
            lock (_jobListLock)
            {
                if (_jobList.Count < jobs.Count) return false;
                foreach (PrinterJob job in jobs)
                {
                    found = false;
                    for (i=0; i<(_jobList.Count-jobs.Count); ++i)
                    {
                        if (_jobList[i].JobType == job.JobType && (ignoreInput || _jobList[i].Input==null))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Returns true if there are jobs added to the list otherwise false. This is to indicate that polling should be temporarily stopped.
        /// </summary>
        public bool AddJobsIfNotExists(IList<PrinterJob> jobs, bool ignoreInput)
        {
            // Adds all of the jobs as one group when ExistJobs reports any of them missing, and
            // adds nothing when all are present.
            if (!ExistJobs(jobs, ignoreInput))
            {
                AddJobs(jobs);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by every connection, so group ids are unique across printers.
        /// </summary>
        static int _lastJobGroupId = 0;
        public void AddJobs(IList<PrinterJob> jobs)
        {
            // Stamps the whole batch with one new group id and appends it in one step under the
            // lock, so the batch stays contiguous even when other threads add jobs.
            lock (_jobListLock)
            {
                _lastJobGroupId = Interlocked.Increment(ref _lastJobGroupId);
                foreach (PrinterJob job in jobs)
                {
                    job.JobGroupId = _lastJobGroupId;
                    job.PrinterConnection = this;
                }
                _jobList.AddRange(jobs);
            }
        }

        /// <summary>
        /// Notify the printer connection to cancel all pending jobs. Do not cancel jobs after the connect or wait until connect job.
        /// </summary>
        public void NotifyToCancelAllJobs()
        {
            lock (_jobListLock)
            {
                // Walks from the head of the queue and stops at the first Connect or
                // WaitUntilConnect: for [A, B, WaitUntilConnect, C] only A and B are flagged. The
                // job that is already running has left the queue and is not flagged here, though
                // it can still stop through its monitor.
                foreach (PrinterJob job in _jobList)
                {
                    if (job.JobType == PrinterJobTypeEnum.Connect || job.JobType == PrinterJobTypeEnum.WaitUntilConnect)
                    {
                        break;
                    }
                    job.NotifyToCancelJob();
                }
            }
        }

        /// <summary>
        /// Notify the printer connection to cancel all pending jobs.
        /// </summary>
        public void NotifiyToCancelAllJobsInGroup(int groupId)
        {
            lock (_jobListLock)
            {
                // Flags every queued job of the group wherever it sits, connect jobs included,
                // unlike NotifyToCancelAllJobs.
                foreach (PrinterJob job in _jobList)
                {
                    if (job.JobGroupId == groupId)
                    {
                        job.NotifyToCancelJob();
                    }
                }
            }
        }

        private void InitializeJobList()
        {
            // Creates the empty queue; the constructor calls this.
            lock (_jobListLock)
            {
                _jobList = new List<PrinterJob>();
            }
        }

        /// <summary>
        /// A negative index appends the job. An index of 0 or more inserts it at that position, so
        /// 0 puts the job at the head and it runs next.
        /// </summary>
        private void AddJob(PrinterJob job, int index)
        {
            lock (_jobListLock)
            {
                job.PrinterConnection = this;
                if (index < 0) _jobList.Add(job);
                else _jobList.Insert(index, job);
            }
        }

        /// <summary>
        /// Removes the job without completing it, so no completion event or monitor call follows.
        /// </summary>
        private void RemoveJob(PrinterJob job)
        {
            lock (_jobListLock)
            {
                _jobList.Remove(job);
            }
        }
        #endregion

        #region Execution Thread Methods

        private void JobExecutionThread(object data)
        {
            // Each pass of the loop sweeps out canceled jobs, runs at most one job, and, while
            // idle, refreshes status and decides whether to disconnect and exit. The loop ends
            // only from the idle branch, and only when it finds the queue empty under the lock, so
            // a job queued before that check keeps the thread alive. The timeouts are read once
            // here, so later changes apply only to the next thread.
            PrinterConnectionModel printerConnection = data as PrinterConnectionModel;
            TcpConnection tcpConnection = printerConnection._tcpConnection;
            IFtpConnection ftpConnection = printerConnection._ftpConnection;
            // The two keep-alives are in seconds; an idle timeout of 0 or less turns the idle
            // cutoff off. The status interval is in milliseconds, because UpdatePrinterStatusData
            // compares it with ElapsedMilliseconds.
            int connectionIdleTimeoutInSeconds = CommunicationTimeout.PrinterConnectionIdleKeepAliveSeconds;
            int onDemandConnectionTimeoutInSeconds = CommunicationTimeout.PrinterOnDemandConnectionKeepAliveSeconds;
            int updatePrinterStatusInterval = CommunicationTimeout.UpdatePrinterStatusInterval;

            // Runs only while the queue is empty. Its elapsed time is the idle time the keep-alive
            // checks compare against.
            Stopwatch waitTimer = new System.Diagnostics.Stopwatch();
            PrinterJob job = null;
            List<PrinterJob> cancelPendingJobs = new List<PrinterJob>();
            // True when the current connection was opened by an explicit Connect or
            // WaitUntilConnect job. Such a connection is exempt from the on-demand keep-alive and
            // is closed by the idle timeout or a lost link.
            bool onDemandConnection = false;

            NotifyJobExecutionThreadStarted();

            while (true)
            {
                //
                // 1. Handle cancel pending jobs
                //
                lock (_jobListLock)
                {
                    // Walks backwards so RemoveAt does not shift entries not yet visited, and
                    // inserts at 0 so the canceled jobs keep their queue order. Disconnect jobs
                    // stay queued even when flagged, so a requested disconnect still happens.
                    for (int i = _jobList.Count - 1; i >= 0; --i)
                    {
                        if (_jobList[i].CancelPending)
                        {
                            if (_jobList[i].JobType != PrinterJobTypeEnum.Disconnect)
                            {
                                cancelPendingJobs.Insert(0, _jobList[i]);
                                _jobList.RemoveAt(i);
                            }
                        }
                    }
                }

                if (cancelPendingJobs.Count > 0)
                {
                    // Completion runs outside the lock, so callers adding or canceling jobs are
                    // not held up by these handlers.
                    foreach (PrinterJob currentJob in cancelPendingJobs)
                    {
                        CompleteJob(currentJob, ProcessCompleteTypeEnum.Canceled);
                    }
                    cancelPendingJobs.Clear();
                }

                //
                // 2. Execute pending jobs, take out the next job in line (FIFO)
                //
                if (_jobList.Count > 0)
                {
                    if (waitTimer.IsRunning)
                    {
                        // Any queued job ends the idle period; the timer restarts from zero the
                        // next time the queue empties.
                        waitTimer.Stop();
                        waitTimer.Reset();
                    }

                    lock (_jobListLock)
                    {
                        // The job leaves the queue before it runs, so the cancel-all methods no
                        // longer reach it; only its monitor can still cancel it.
                        job = _jobList[0];
                        _jobList.RemoveAt(0);
                    }
                    // ExecuteJob completes the job and fires its events before it returns.
                    ProcessCompleteTypeEnum completeType = ExecuteJob(tcpConnection, ftpConnection, job);

                    //
                    // 2.1. Handle non-successful job execution
                    //
                    if (completeType == ProcessCompleteTypeEnum.Error)        // failure except warnings
                    {
                        // Disconnect on failure. This is usually
                        //  caused by network disconnection.
                        if (!job.IgnoreError)
                        {
                            // Among failures, only Error closes the connection; Timeout,
                            // NotSupported and Canceled leave it open. The next job reconnects
                            // through Connect.
                            Disconnect(tcpConnection, ftpConnection);
                        }
                    }

                    //
                    // 2.2. Special job handling - need to disconnect for these jobs
                    //
                    if (completeType == ProcessCompleteTypeEnum.Success)
                    {
                        if (job.JobType == PrinterJobTypeEnum.TcpResetPrinter)
                        {
                            // After a successful TcpResetPrinter the connection is closed here,
                            // and the next job opens a new one.
                            Disconnect(tcpConnection, ftpConnection);
                        }
                    }

                    //
                    // 2.3. Is this an on demand connection?
                    // 
                    if (job.JobType == PrinterJobTypeEnum.Connect || job.JobType == PrinterJobTypeEnum.WaitUntilConnect)
                    {
                        // An explicit connect job marks the connection as on-demand only if it
                        // actually ended up connected. A Disconnect or reset job clears the mark.
                        onDemandConnection = IsConnected();
                    }
                    else if (job.JobType == PrinterJobTypeEnum.Disconnect || job.JobType == PrinterJobTypeEnum.TcpResetPrinter)
                    {
                        onDemandConnection = false;
                    }
                }
                else
                {
                    if (!waitTimer.IsRunning)
                    {
                        waitTimer.Reset();
                        // The timer starts on the first pass that finds the queue empty and keeps
                        // running across the following idle passes.
                        waitTimer.Start();
                    }
                }

                //
                // 3. Action to take when there are no jobs left
                //
                if (waitTimer.IsRunning)
                {
                    if (IsConnected())
                    {
                        // While idle and connected, status is refreshed no more often than
                        // updatePrinterStatusInterval allows. A failed refresh closes the
                        // connection; the next pass then finds it disconnected and ends the thread
                        // if the queue is still empty.
                        if (!UpdatePrinterStatusData(updatePrinterStatusInterval, null))
                        {
                            Disconnect(tcpConnection, ftpConnection);
                        }

                        // Don't first disconnect these connection sessions so
                        // MS gun doesn't switch back to remote mode.
                        if (!onDemandConnection && waitTimer.Elapsed.TotalSeconds >= onDemandConnectionTimeoutInSeconds
                            || (connectionIdleTimeoutInSeconds > 0 && waitTimer.Elapsed.TotalSeconds >= connectionIdleTimeoutInSeconds))
                        {
                            // && binds tighter than ||, so the connection closes when it was not
                            // on-demand and has been idle for the on-demand keep-alive, or, for
                            // any connection, when a positive idle timeout has passed. With an
                            // on-demand keep-alive of 30 s and an idle timeout of 0, a connection
                            // opened by an ordinary job closes after 30 idle seconds, while one
                            // opened by a connect job stays open.
                            Disconnect(tcpConnection, ftpConnection);
                            lock (_jobListLock)
                            {
                                // The thread ends only if nothing was queued meanwhile. Otherwise
                                // the loop goes on, and the next job reconnects.
                                if (_jobList.Count == 0)
                                {
                                    _jobExecutionThread = null;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Idle and not connected: the thread ends. Disconnect still runs, so the
                        // status cache is cleared and PrinterDisconnectedHandler fires even though
                        // nothing is open; the thread is already cleared then, so a job a handler
                        // queues starts a new thread.
                        lock (_jobListLock)
                        {
                            if (_jobList.Count == 0)
                            {
                                _jobExecutionThread = null;
                                Disconnect(tcpConnection, ftpConnection);
                                break;
                            }
                        }
                    }
                }

                // A lost link ends the on-demand mark, so a later connection opened by an ordinary
                // job falls under the on-demand keep-alive again.
                if (onDemandConnection && !IsConnected())
                {
                    onDemandConnection = false;
                }

                // Sleeps only when idle, so queued jobs run back to back. The Count read here is
                // outside the lock and only decides whether to pause for 50 ms.
                if (_jobList.Count == 0) System.Threading.Thread.Sleep(50);
            }

            // The thread was cleared under the queue lock where it decided to end, so a job queued
            // from then on, also by a completed-notification handler, starts a new thread.
            NotifyJobExecutionThreadCompleted();
        }

        /// <summary>
        /// Connection-level listeners hear about the job before the job's own JobStartedEvent
        /// fires.
        /// </summary>
        private void StartJob(PrinterJob job)
        {
            NotifyBeginJobExecution(job);

            job.StartJob();
        }

        /// <summary>
        /// The job records its outcome and raises its own event first, then its monitor is told
        /// with JobId as the key, then connection listeners are notified. By the last step the
        /// job's state is final.
        /// </summary>
        private void CompleteJob(PrinterJob job, ProcessCompleteTypeEnum result)
        {
            job.CompleteJob(result);
            if (job.Monitor != null) job.Monitor.SetJobCompleted(result, job, job.JobId.ToString());

            NotifyJobExecutionCompleted(job);
        }

        private ProcessCompleteTypeEnum ExecuteJob(TcpConnection tcpConnection, IFtpConnection ftpConnection, PrinterJob job)
        {
            // Dispatches by range first (TCP, then FTP) and then by the single local types. A job
            // whose cancel is already pending completes as Canceled without contacting the
            // printer, and its CommandResultUIMessage is left unchanged. Unknown and any other
            // unmatched type complete as None.
            ProcessCompleteTypeEnum completeType = ProcessCompleteTypeEnum.None;

            // Reset so that a message left over from the previous job or a status refresh does not
            // carry into this job's text.
            _lastCommandResultUIMessage = string.Empty;
            StartJob(job);
            if (job.CancelPending)
            {
                completeType = ProcessCompleteTypeEnum.Canceled;
            }
            else
            {
                if (job.TcpConnectionRequired)
                {
                    completeType = ExecuteTcpJob(tcpConnection, job);
                }
                else if (job.FtpConnectionRequired)
                {
                    completeType = ExecuteFtpJob(tcpConnection, ftpConnection, job);
                }
                else if (job.JobType == PrinterJobTypeEnum.Connect)
                {
                    completeType = ExecuteConnectJob(tcpConnection, ftpConnection, job);
                }
                else if (job.JobType == PrinterJobTypeEnum.WaitUntilConnect)
                {
                    completeType = ExecuteWaitUntilConnectJob(tcpConnection, ftpConnection, job);
                }
                else if (job.JobType == PrinterJobTypeEnum.Disconnect)
                {
                    completeType = ExecuteDisconnectJob(tcpConnection, ftpConnection, job);
                }
                else if (job.JobType == PrinterJobTypeEnum.Pause)
                {
                    // Input is the pause length in milliseconds as a boxed int; the whole queue
                    // waits through it.
                    System.Threading.Thread.Sleep((int)job.Input);
                    job.Output = true;
                    job.CommandResult = TcpFtpCommandResultEnum.Ok;
                    completeType = ProcessCompleteTypeEnum.Success;
                }
                else if (job.JobType == PrinterJobTypeEnum.PromptUser)
                {
                    // ExecuteTcpJobCore's PromptUser case sends Input[0] to the printer, and then
                    // the local handler and delays run. Whatever the TCP step returned, the job is
                    // reported as Success with Ok.
                    completeType = ExecuteTcpJob(TcpConnection, job);
                    NotifyPromptUser(job);
                    job.Output = true;
                    job.CommandResult = TcpFtpCommandResultEnum.Ok;
                    completeType = ProcessCompleteTypeEnum.Success;
                }

                // Pause, PromptUser and the connection jobs get no prefix, so their text is just
                // the last reported message.
                string prefix = job.TcpConnectionRequired ? "TCP - " : job.FtpConnectionRequired ? "FTP - " : "" ;
                job.CommandResultUIMessage = prefix + _lastCommandResultUIMessage;
            }
            CompleteJob(job, completeType);
            return completeType;
        }

        private ProcessCompleteTypeEnum ExecuteConnectJob(TcpConnection tcpConnection, IFtpConnection ftpConnection, PrinterJob job)
        {
            ProcessCompleteTypeEnum completeType = ProcessCompleteTypeEnum.Error;
            TcpFtpCommandResultEnum commandResult = TcpFtpCommandResultEnum.Other;
            string jobResultString = string.Empty;

            job.Output = string.Empty ;
            string errorMessage = string.Empty;

            int retries = 3;

            if (Connect(tcpConnection, ftpConnection, true, retries, out errorMessage))
            {
                completeType = ProcessCompleteTypeEnum.Success;
                commandResult = TcpFtpCommandResultEnum.Ok;
            }
            else
            {
                jobResultString = ThisUtils.GetResourceString("MODEL_CONNECTJOB_ERROR", new object[]{_printer.PrettyName, (tcpConnection.IpAddress==null || tcpConnection.IpAddress==string.Empty) ? "0.0.0.0" : tcpConnection.IpAddress, tcpConnection.Port, errorMessage});
                commandResult = TcpFtpCommandResultEnum.Other;
            }

            if (job != null)
            {
                job.CommandResult = commandResult;
                job.Output = jobResultString;
            }
            return completeType;
        }
        private ProcessCompleteTypeEnum ExecuteDisconnectJob(TcpConnection tcpConnection, IFtpConnection ftpConnection, PrinterJob job)
        {
            // Always reports Success, even when nothing was open. The private Disconnect still
            // clears the status cache and raises PrinterDisconnectedHandler.
            Disconnect(tcpConnection, ftpConnection);
            job.Output = true;
            job.CommandResult = TcpFtpCommandResultEnum.Ok;
            return ProcessCompleteTypeEnum.Success;
        }

        private ProcessCompleteTypeEnum ExecuteWaitUntilConnectJob(TcpConnection tcpConnection, IFtpConnection ftpConnection, PrinterJob job)
        {
            // Waits until the printer manager's online list contains this printer's Id (compared
            // ignoring case), then connects. Returns Timeout if the printer never appeared,
            // Canceled if the monitor canceled, and otherwise the connect result. Only the monitor
            // can cancel during the wait; the job's own cancel flag is not checked here.
            ProcessCompleteTypeEnum completeType = ProcessCompleteTypeEnum.Timeout;
            // Instead of doing a Printer Detection broadcast over network, the printer manager will do this instead so that
            // we don't appear to have mutliple users trying to sign on. Printer manager will notify the printer connection
            // if the target printer is seen. Just sleep in a loop until then.
            if (job.Monitor != null)
            {
                job.Monitor.SetJobProgress(0, null, null, job.JobId.ToString());
            }

            // Gather additional parameters:
            //   1. total wait time before giving up"
            //   2. time between checks
            //   3. overlapping time after check
            int[] parameters = job.Input as int[];
            // A total of 0, less, or over 1,800,000 ms becomes 1,800,000; an interval of 0, less,
            // or over 60,000 becomes 60,000. The overlap defaults to 8,000 ms and is clamped to 0
            // to 60,000. For example, Input { 120000, 5000 } waits up to 2 minutes, checks every 5
            // s, and keeps the 8 s default overlap.
            long totalWaitTimeMilliseconds = parameters[0];
            if (totalWaitTimeMilliseconds <= 0 || totalWaitTimeMilliseconds > 1800000)totalWaitTimeMilliseconds = 1800000;    // 30 minutes
            long checkIntervalMilliseconds = parameters[1];
            if (checkIntervalMilliseconds <= 0 || checkIntervalMilliseconds > 60000) checkIntervalMilliseconds = 60000;        // 1 minute
            long overlappingTimeMilliseconds = 8000;
            if (parameters!=null && parameters.Length>2)overlappingTimeMilliseconds = parameters[2];
            if (overlappingTimeMilliseconds < 0) overlappingTimeMilliseconds = 0;
            if (overlappingTimeMilliseconds > 60000) overlappingTimeMilliseconds = 60000;        // 1 minute

            Stopwatch watchTimer = new Stopwatch();
            watchTimer.Start();
            bool found = false;
            // Because this starts at 0, the first check comes only after one full interval, not at
            // once: with a 5,000 ms interval the list is first read at about 5 s.
            long lastCheckTime = 0;
            int elapsedProgress = 0;

            Debug.Print("Target Printer ID: " + _printer.Id + 
                          " Watch Elapsed: " + watchTimer.ElapsedMilliseconds + 
                          " timeout: " + totalWaitTimeMilliseconds + 
                          " checkInterval: " + checkIntervalMilliseconds) ;
            
            while (watchTimer.ElapsedMilliseconds < totalWaitTimeMilliseconds)
            {
                if (!found)
                {
                    Debug.Print("Watch Elapsed: " + watchTimer.ElapsedMilliseconds + " Last: " + lastCheckTime);
                    if (watchTimer.ElapsedMilliseconds - lastCheckTime >= checkIntervalMilliseconds)
                    {
                        Debug.Print("Calling GetOnlinePrinterList - Watch Elapsed: " + watchTimer.ElapsedMilliseconds + " Last: " + lastCheckTime);
                        List<PrinterDetectData> printerList = Host.PrinterManagerInstance.GetOnlinePrintersList(false);
                        foreach(PrinterDetectData data in printerList)
                        {
                            Debug.Print("  Found Printer ID: " + data.Printer.Id);
                            if (_printer.Id.Equals(data.Printer.Id, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                                // Once the printer is seen, the deadline moves to now plus the
                                // overlap, and the loop keeps running that long before connecting.
                                // Found at 20,000 ms with an 8,000 ms overlap, the loop ends near
                                // 28,000 ms. No more list checks happen after this, so the 500 ms
                                // interval is not used again by this loop.
                                totalWaitTimeMilliseconds = watchTimer.ElapsedMilliseconds + overlappingTimeMilliseconds;
                                checkIntervalMilliseconds = 500;
                                break;
                            }
                        }
                        lastCheckTime = watchTimer.ElapsedMilliseconds;
                    }
                }

                // Progress is elapsed time over the current deadline, capped at 100. When the
                // deadline moves in, progress jumps: 20,000 of 28,000 gives 71.
                elapsedProgress = (int)Math.Round(100.0f * watchTimer.ElapsedMilliseconds / totalWaitTimeMilliseconds, 0);
                if (elapsedProgress > 100) elapsedProgress = 100;

                if (job.Monitor != null)
                {
                    // The monitor receives found as extra data with each update and is asked about
                    // cancellation once per pass.
                    job.Monitor.SetJobProgress(elapsedProgress, null, found, job.JobId.ToString());
                    if (job.Monitor.IsCanceled())
                    {
                        completeType = ProcessCompleteTypeEnum.Canceled;
                        break;
                    }
                }
                // Each pass sleeps one second, so the deadline can be overshot by up to about a
                // second, and list checks never come more often than once per pass.
                Thread.Sleep(1000);

                elapsedProgress = (int)Math.Round(100.0f * watchTimer.ElapsedMilliseconds / totalWaitTimeMilliseconds, 0);
                if (elapsedProgress > 100) elapsedProgress = 100;

                if (job.Monitor != null)
                {
                    job.Monitor.SetJobProgress(elapsedProgress, null, found, job.JobId.ToString());
                }
            }
            watchTimer.Stop();
            // Set before the outcome is known. ExecuteConnectJob overwrites it with Ok or Other
            // when it runs, so a wait that timed out or was canceled reports Other.
            job.CommandResult = TcpFtpCommandResultEnum.Other;
            if (completeType!=ProcessCompleteTypeEnum.Canceled)
            {
                if (found)
                {
                    // Reached only when the printer was found; a timeout or cancel never attempts
                    // to connect.
                    completeType = ExecuteConnectJob(tcpConnection, ftpConnection, job);
                    if (completeType == ProcessCompleteTypeEnum.Success && job.Monitor != null)
                    {
                        job.Monitor.SetJobProgress(100, null, found, job.JobId.ToString());
                    }
                }
            }
            return completeType;
        }

        private ProcessCompleteTypeEnum ExecuteTcpJob(TcpConnection tcpConnection, PrinterJob job)
        {
            // Each attempt connects first (one try, leaving FTP alone) and then runs the command.
            // NotSupported ends the loop at once, and Success or Canceled stop it; anything else,
            // Timeout included, is retried after 500 ms until RetryTimes attempts have been made.
            // With RetryTimes 3 and an unreachable printer, that is three connect tries and three
            // 500 ms pauses, the last pause taken even though no retry follows.
            ProcessCompleteTypeEnum completeType = ProcessCompleteTypeEnum.Error;
            int retries = 0;
            do
            {
                string errorMessage;
                if (Connect(tcpConnection, null, true, 1, out errorMessage))
                {
                    completeType = ExecuteTcpJobCore(tcpConnection, job);
                }
                else
                {
                    completeType = ProcessCompleteTypeEnum.Error;
                    // The connect error text becomes the job's message and a localized message
                    // goes into Output. ExecuteJob later adds the "TCP - " prefix to the message.
                    _lastCommandResultUIMessage = errorMessage;
                    job.Output = ThisUtils.GetResourceString(
                            "MODEL_CONNECTJOB_ERROR",
                            _printer.PrettyName,
                            tcpConnection.IpAddress,
                            tcpConnection.Port,
                            errorMessage);
                }

                retries++;
                if (completeType == ProcessCompleteTypeEnum.NotSupported)
                {
                    retries = job.RetryTimes;
                }
                if (completeType != ProcessCompleteTypeEnum.Success)
                {
                    // A cancel requested during an attempt turns that attempt's failure into
                    // Canceled. A successful attempt stays Success even if a cancel was requested.
                    if (job.CancelPending)
                    {
                        completeType = ProcessCompleteTypeEnum.Canceled;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
            } while (completeType != ProcessCompleteTypeEnum.Success &&
                        completeType != ProcessCompleteTypeEnum.Canceled && retries < job.RetryTimes);

            return completeType;
        }


        private ProcessCompleteTypeEnum ExecuteFtpJob(TcpConnection tcpConnection, IFtpConnection ftpConnection, PrinterJob job)
        {
            // Re-initializes the FTP client with the printer's current IP for every job, connects
            // if needed and runs the transfer, retrying up to RetryTimes attempts with no pause
            // between them. The TCP connection is not checked. When the printer reports
            // IsLocalLink, a warm-up call runs once before the first attempt.
            ProcessCompleteTypeEnum completeType = ProcessCompleteTypeEnum.Success;

            if (_printer.IsLocalLink())
            {
                FtpWebRequestConnection.LocalLinkFtpConnectWarmup(_printer.IP);
            }

            if (completeType == ProcessCompleteTypeEnum.Success)
            {
                completeType = ProcessCompleteTypeEnum.Error;
                ftpConnection.InitializeFtpClient(_printer.IP);

                int retries = 0;
                do
                {
                    if (!ftpConnection.IsConnected())
                    {
                        ftpConnection.Connect();
                    }

                    if (ftpConnection.IsConnected())
                    {
                        completeType = ExecuteFtpJobCore(ftpConnection, job);
                    }
                    else
                    {
                        completeType = ProcessCompleteTypeEnum.Error;
                    }

                    // NotSupported stops the retries at once. Any other failure with a pending
                    // cancel becomes Canceled.
                    retries++;
                    if (completeType == ProcessCompleteTypeEnum.NotSupported)
                    {
                        retries = job.RetryTimes;
                    }
                    else if (completeType != ProcessCompleteTypeEnum.Success && job.CancelPending)
                    {
                        completeType = ProcessCompleteTypeEnum.Canceled;
                    }

                } while (completeType != ProcessCompleteTypeEnum.Success &&
                         completeType != ProcessCompleteTypeEnum.Canceled && retries < job.RetryTimes);
            }
            return completeType;
        }

        private int ReadPortFromConfigXml()
        {
            // Downloads the printer's configuration file over FTP to a temporary file and reads
            // tcp_port from its network section. A missing section, a missing port or a value of 0
            // or less throws. Every failure is rethrown wrapped with a "Failed to read port"
            // message, and the temporary file is deleted in all cases. Connect calls this when TCP
            // is refused, so it needs FTP to work while the TCP port is wrong.
            string filename = Host.GetTempFilename();
            try
            {
                _ftpConnection.DownloadFile(filename, _printer.GetRemoteConfigurationFile());
                XmlSetting xmlSetting = new XmlSetting("section", "prop", "name");
                xmlSetting.Load(filename, false);

                PropertyList networkConfig = xmlSetting.GetItem(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION);
                if (networkConfig != null)
                {
                    int port = networkConfig.GetIntProperty("tcp_port", 0);
                    if (port<=0) throw new Exception("TCP port # not set in Config.xml or invalid - " + port);
                    return port;
                }
                else
                {
                    throw new Exception("Invalid CONFIG.XML file.");
                }

            }
            catch(Exception ex)
            {
                throw new Exception("Failed to read port # from CONFIG.XML - " + ex.Message, ex);
            }
            finally
            {
                FileIOUtility.TryDeleteFile(filename);
            }
        }

        private bool Connect(TcpConnection tcpConnection, IFtpConnection ftpConnection, bool checkConnection, int retries, out string errorMessage)
        {
            // Returns at once when the TCP connection is already up (with checkConnection passed
            // through), and only updates LastConnected in that case. Otherwise it makes up to
            // retries attempts, re-initializing the TCP client with the printer's current IP and
            // port each time so a port discovered along the way is used. An exception on the last
            // attempt, or one thrown by the port lookup, ends the attempts and becomes
            // errorMessage. With retries 0 nothing is tried and the result is false with an empty
            // message.
            errorMessage = string.Empty;

            bool connected = tcpConnection.IsConnected(checkConnection);
            if (!connected)
            {
                try
                {
                    if (ftpConnection != null)
                    {
                        ftpConnection.InitializeFtpClient(_printer.IP);
                    }

                    int i = 0;
                    while (i < retries)
                    {
                        try
                        {
                            tcpConnection.InitializeTcpClient(_printer.IP, _printer.Port);
                            connected = tcpConnection.Connect(true);
                            if (connected)
                            {
                                break;
                            }
                        }

                        catch (Exception e)
                        {
                            // On the last attempt the exception leaves the loop for the outer
                            // catch, which turns it into errorMessage.
                            if (i + 1 >= retries)
                            {
                                Debug.Print("Orion thrown Exception below for - Connect error - " + e.Message);
                                throw e;
                            }

                            if (e is System.Net.Sockets.SocketException)
                            {
                                // A refused connection may mean the port changed. The port is read
                                // from the printer's configuration over FTP, and a different value
                                // is saved on the printer and pushed to the printer manager before
                                // the next attempt. If that lookup throws, the remaining attempts
                                // are skipped.
                                if ((e as System.Net.Sockets.SocketException).SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused)
                                {
                                    // P1 did not able to connect, try to detect the actual port # in case it has changed.
                                    int port = ReadPortFromConfigXml();
                                    if (port != _printer.Port)
                                    {
                                        _printer.Port = port;
                                        Host.PrinterManagerInstance.UpdateItem(_printer, true);
                                    }
                                }
                            }
                            // After an exception the wait totals 500 ms (this sleep plus the one
                            // after the catch); when Connect simply returns false, the wait is 250
                            // ms.
                            System.Threading.Thread.Sleep(250);
                        }
                        System.Threading.Thread.Sleep(250);
                        ++i;
                    }


                    if (connected)
                    {
                        // Success updates LastConnected and raises PrinterConnectedHandler. Any
                        // failure raises PrinterConnectFailureHandler below.
                        this.Printer.LastConnected = GeneralUtility.DateTimeToSortableString(DateTime.Now);
                        NotifyPrinterConnected();
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                this.Printer.LastConnected = GeneralUtility.DateTimeToSortableString(DateTime.Now);
            }
            if (!connected) NotifyPrinterConnectFailure(errorMessage);
            return connected;
        }

        private bool Disconnect(TcpConnection tcpConnection, IFtpConnection ftpConnection)
        {
            // Closes TCP and FTP only when TCP reports connected without the live check, and
            // returns whether it closed anything. The status cache is cleared and
            // PrinterDisconnectedHandler raised in every case, so listeners also hear about
            // disconnects that found nothing open.
            bool disconnected = false;
            if (tcpConnection.IsConnected(false))
            {
                disconnected = true;
                // LastConnected is also updated at disconnect, so it records the last moment a
                // connection was known to be up.
                this.Printer.LastConnected = GeneralUtility.DateTimeToSortableString(DateTime.Now);
                tcpConnection.Disconnect(false);
                ftpConnection.Disconnect();
            }
            _printerStatusData.Reset();
            NotifyPrinterDisconnected();
            return disconnected;
        }

        #endregion

        private ProcessCompleteTypeEnum ExecuteFtpJobCore(IFtpConnection ftpConnection, PrinterJob job)
        {
            // Runs one FTP command chosen by job type. The job completes as Success whenever no
            // exception is thrown, even when the transfer returned false; then CommandResult is
            // Other and Output is false. Only an exception produces Error, with "FTP - " and its
            // message in Output, and that makes the job thread close the connection unless
            // IgnoreError is set. Each case calls Connect on the _ftpConnection field, which is
            // the same object the job thread passes in as ftpConnection.
            ProcessCompleteTypeEnum completeType = ProcessCompleteTypeEnum.Error;
            try
            {
                completeType = ProcessCompleteTypeEnum.Success;
                job.Output = true;
                job.CommandResult = TcpFtpCommandResultEnum.None;

                bool success = true;
                string[] files = null;

                object[] ta2;
                string[] ta1;
                switch (job.JobType)
                {
                    case PrinterJobTypeEnum.FtpUploadFile:
                        // Input is an object[] of two path strings, passed in its order to
                        // UploadFile. With a monitor, the transfer reports progress under the job
                        // id.
                        ta2 = job.Input as object[];
                        _ftpConnection.Connect();
                        if (job.Monitor != null) job.Output = success = ftpConnection.UploadFile(ta2[0] as string, ta2[1] as string, job.JobId.ToString(), job.Monitor);
                        else job.Output = success = ftpConnection.UploadFile(ta2[0] as string, ta2[1] as string);
                        break;

                    case PrinterJobTypeEnum.FtpCheckAndUploadFile:
                        ta2 = job.Input as object[];
                        _ftpConnection.Connect();
                        long destSize = -1;
                        // The optional third element is the expected destination size as a boxed
                        // long; it is -1 when absent.
                        if (ta2.Length > 2) destSize = (long)ta2[2];
                        if (job.Monitor != null) job.Output = success = ftpConnection.CheckAndUploadFile((string)ta2[0], (string)ta2[1], destSize, job.JobId.ToString(), job.Monitor);
                        else job.Output = success = ftpConnection.CheckAndUploadFile((string)ta2[0], (string)ta2[1], destSize);
                        break;

                    case PrinterJobTypeEnum.FtpDownloadFile:
                        // Input is { local file, printer file } as string[] or object[]. DownloadFile's
                        // callers also pass { local, printer, removeLocalFirst } and { local, printer, tries, delay }.
                        ta2 = job.Input as object[];
                        // A string[] passes the object[] cast through array covariance. A
                        // three-element Input jumps to the CheckAndDownload case and a
                        // four-element one to the DownloadWithRetry case, which read a bool and
                        // two ints respectively from the extra elements.
                        if (ta2.Length == 3) goto case PrinterJobTypeEnum.FtpCheckAndDownloadFile;
                        if (ta2.Length == 4) goto case PrinterJobTypeEnum.FtpDownloadFileWithRetry;
                        _ftpConnection.Connect();
                        if (job.Monitor != null)
                        {
                            job.Output = success = ftpConnection.DownloadFile(ta2[0] as string, ta2[1] as string, job.JobId.ToString(), job.Monitor);
                        }
                        else
                        {
                            job.Output = success = ftpConnection.DownloadFile(ta2[0] as string, ta2[1] as string);
                        }
                        break;

                    case PrinterJobTypeEnum.FtpDownloadConfigurationFile:
                        _ftpConnection.Connect();
                        // Both paths come from the printer model, so Input is not used. The local
                        // folder is created first so the download has a folder to write into.
                        string localConfigFile = _printer.GetConfigurationFile();
                        FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(localConfigFile));
                        job.Output = success = ftpConnection.DownloadFile(localConfigFile, _printer.GetRemoteConfigurationFile());
                        // The printer's own file is in step with it (as DownloadConfigurationForm marks it).
                        if (success) PrinterConfigurationModel.SetConfigFileModifiedStatus(localConfigFile, PrinterConfigurationModel.ModifiedStatusEnum.Synchronized);
                        // The reload runs only after a successful download, so a failed download
                        // keeps the current configuration.
                        if (success) _printer.ReloadConfiguration();
                        break;

                    case PrinterJobTypeEnum.FtpDownloadFileWithRetry:
                        ta2 = job.Input as object[];
                        _ftpConnection.Connect();
                        if (job.Monitor != null)
                        {
                            job.Output = success = ftpConnection.DownloadFileWithRetry(ta2[0] as string, ta2[1] as string, (int)ta2[2], (int)ta2[3], job.JobId.ToString(), job.Monitor);
                        }
                        else
                        {
                            job.Output = success = ftpConnection.DownloadFileWithRetry(ta2[0] as string, ta2[1] as string, (int)ta2[2], (int)ta2[3]);
                        }
                        break;

                    case PrinterJobTypeEnum.FtpCheckAndDownloadFile:
                        ta2 = job.Input as object[];
                        _ftpConnection.Connect();
                        if (job.Monitor != null)
                        {
                            job.Output = success = ftpConnection.CheckAndDownloadFile(ta2[0] as string, ta2[1] as string, (bool)ta2[2], job.JobId.ToString(), job.Monitor);
                        }
                        else
                        {
                            job.Output = success = ftpConnection.CheckAndDownloadFile(ta2[0] as string, ta2[1] as string, (bool)ta2[2]);
                        }
                        break;

                    case PrinterJobTypeEnum.FtpDeleteFile:
                        _ftpConnection.Connect();
                        job.Output = success = ftpConnection.DeleteFile((string)job.Input);
                        break;

                    case PrinterJobTypeEnum.FtpListFiles:
                        _ftpConnection.Connect();
                        // Input is the remote folder. Success means a list came back, and that
                        // list may be empty.
                        job.Output = files = ftpConnection.ListFiles((string)job.Input);
                        success = (files != null);

                        break;

                    case PrinterJobTypeEnum.FtpCreateDirectory:
                        _ftpConnection.Connect();
                        job.Output = success = ftpConnection.CreateDirectory((string)job.Input);
                        break;

                    case PrinterJobTypeEnum.FtpGetFileSize:
                        _ftpConnection.Connect();
                        // Whatever TryGetFileSize returns becomes Output, and success stays true,
                        // so CommandResult is Ok whatever the size lookup found.
                        job.Output = ftpConnection.TryGetFileSize((string)job.Input);
                        break;
                }

                // A job type with no case above keeps Output true and ends with Ok.
                job.CommandResult = success ? TcpFtpCommandResultEnum.Ok : TcpFtpCommandResultEnum.Other;
                completeType = ProcessCompleteTypeEnum.Success;
            }
            catch (Exception ex)
            {
                job.Output = "FTP - " + ex.Message;
                completeType = ProcessCompleteTypeEnum.Error;
            }
            return completeType;
        }

        private ProcessCompleteTypeEnum ExecuteTcpJobCore(TcpConnection tcpConnection, PrinterJob job)
        {
            // Maps each TCP job type to one TcpCmd_ call, reading its arguments from Input and
            // storing the result in Output; CommandResult is the status the command reported
            // through cmdResult. The complete type is Success unless an exception escapes:
            // NotSupportedException gives NotSupported, TimeoutException gives Timeout, and
            // anything else gives Error, each with "TCP - " and the message in Output. Inputs are
            // unboxed with exact casts, so a boxed long where an int is read throws
            // InvalidCastException and ends as Error.
            ProcessCompleteTypeEnum completeType = ProcessCompleteTypeEnum.Error;

            try
            {
                completeType = ProcessCompleteTypeEnum.Success;
                // The default Output for cases that produce nothing else, such as the connection
                // types below.
                job.Output = true;

                bool success = true;
                int resultInt = 0;
                decimal decSpeed = 0;
                long resultLong = 0;
                float resultFloat = 0;
                string resultString = string.Empty;
                DateTime resultDateTime = DateTime.MinValue;
                // Stays None for cases that report no status, so those jobs end with CommandResult
                // None.
                TcpFtpCommandResultEnum cmdResult = TcpFtpCommandResultEnum.None;

                int[] ta;
                object[] ta1;
                string parameter1;
                int parameter2 = 0;
                switch (job.JobType)
                {
                    case PrinterJobTypeEnum.Connect:
                    case PrinterJobTypeEnum.Disconnect:
                    case PrinterJobTypeEnum.WaitUntilConnect:
                        break;

                    case PrinterJobTypeEnum.PromptUser:
                        // PromptUser reaches this case through ExecuteJob's call to ExecuteTcpJob.
                        // Input[0] is the message text, the same element NotifyPromptUser then
                        // raises locally.
                        ta1 = job.Input as object[];
                        parameter1 = ta1[0] as string;
                        job.Output = success = tcpConnection.TcpCmd_PromptUser(parameter1, out cmdResult);
                        break;
                    //
                    // Print Task commands
                    //
                    case PrinterJobTypeEnum.TcpEnablePrintCompleteAck:
                        job.Output = success = tcpConnection.TcpCmd_EnablePrintCompleteAck(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpDisablePrintCompleteAck:
                        job.Output = success = tcpConnection.TcpCmd_DisablePrintCompleteAck(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpBuildMessage:
                        job.Output = success = tcpConnection.TcpCmd_BuildMessage(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadBuildTime:
                        job.Output = resultInt = tcpConnection.TcpCmd_ReadBuildTime(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadAutoDataStatus:
                        job.Output = resultInt = tcpConnection.TcpCmd_ReadAutoDataStatus(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpWriteAutoData:
                        parameter1 = job.Input as string;
                        job.Output = success = tcpConnection.TcpCmd_WriteAutoData(parameter1, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpWriteWorkingFileName:
                        parameter1 = job.Input as string;
                        job.Output = success = tcpConnection.TcpCmd_WriteWorkingFileName(parameter1, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpWriteWorkingFileNameAndBuildMessage:
                        parameter1 = job.Input as string;
                        job.Output = success = tcpConnection.TcpCmd_WriteWorkingFileNameAndBuildMessage(parameter1, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadLastMessageBuilt:
                        job.Output = resultString = tcpConnection.TcpCmd_ReadLastMessageBuilt(out cmdResult);
                        success = (resultString != null);
                        break;

                    case PrinterJobTypeEnum.TcpWriteInkLevel:
                        ta = job.Input as int[];
                        int head = ta[0];
                        int value = ta[1];
                        job.Output = success = tcpConnection.TcpCmd_WriteInkLevel(head, value, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadInkLevel:
                        job.Output = resultString = tcpConnection.TcpCmd_ReadInkLevel(out cmdResult);
                        // A reply counts as valid only if it contains a percent sign, the format
                        // ParseInkLevelData expects.
                        success = (resultString != null && resultString.IndexOf('%')>=0);
                        break;
                    //
                    // Print Image Task commands
                    //
                    case PrinterJobTypeEnum.TcpCreatePrintBitmap:
                        job.Output = success = tcpConnection.TcpCmd_CreatePrintBitmap(out cmdResult);
                        break;

                    //
                    // Job: WriteSystemDateTime, Input: System.DateTime
                    // 
                    case PrinterJobTypeEnum.TcpWriteSystemDateTime:
                        // Without an input the printer is set to this computer's time.
                        job.Output = success = tcpConnection.TcpCmd_WriteSystemDateTime(job.Input is System.DateTime ? (System.DateTime)job.Input : System.DateTime.Now, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadSystemDateTime:
                        job.Output = resultDateTime = tcpConnection.TcpCmd_ReadSystemDateTime(out cmdResult);
                        // A reply equal to DateTime.MinValue is treated as no reading.
                        success = (resultDateTime != DateTime.MinValue);
                        break;

                    //
                    // Job: ReadDiskUsage, Input: none
                    // 
                    case PrinterJobTypeEnum.TcpReadDiskUsage:
                        double freeSpaceMB, usedSpaceMB;
                        success = tcpConnection.TcpCmd_ReadDiskUsage(out freeSpaceMB, out usedSpaceMB, out cmdResult);
                        // Output is { free MB, used MB }, filled in even when the command failed.
                        job.Output = new double[2] { freeSpaceMB, usedSpaceMB };
                        break;

                    // 
                    // Job: ReadVersion, Input: none
                    //
                    case PrinterJobTypeEnum.TcpReadVersion:
                        job.Output = resultString = tcpConnection.TcpCmd_ReadVersion(out cmdResult);
                        success = (resultString != null);
                        break;

                    //
                    // Job: ReadFirmwareVersion, Input: none
                    // 
                    case PrinterJobTypeEnum.TcpReadFirmwareVersion:
                        job.Output = resultString = tcpConnection.TcpCmd_GetFirmwareVersion(out cmdResult);
                        success = (resultString != null);
                        break;

                    // 
                    // Job: ReadPrintheadID, Input: none
                    //
                    case PrinterJobTypeEnum.TcpReadPrintheadVersion:
                        job.Output = resultString = tcpConnection.TcpCmd_ReadPrintheadVersion(out cmdResult);
                        if (resultString != null)
                        {
                            // A version string that came back is also stored on the printer model.
                            _printer.UpdatePrintheadVersion(resultString);
                        }
                        break;

                    case PrinterJobTypeEnum.TcpGetInkSystemConfigVersion:
                        // Input, when given, is a boxed bool asking that a failure be reported as
                        // Ok.
                        bool ignoreError = job.Input != null ? (bool)job.Input : false;
                        // Printers older than version 2.0.61, by CompareVersionString, are not
                        // asked at all. The job then reports Ok with Output true, so the caller
                        // sees success but no version.
                        if (GeneralUtility.CompareVersionString(_printer.Version, "2.0.61") >= 0)
                        {
                            job.Output = resultString = tcpConnection.TcpCmd_GetInkSystemConfigVersion(out cmdResult);
                            if (resultString != null)
                            {
                                _printer.InkSystemConfigVersion = resultString;
                            }
                        }
                        else
                        {
                            ignoreError = true;
                        }
                        if (cmdResult != TcpFtpCommandResultEnum.Ok && ignoreError)
                        {
                            cmdResult = TcpFtpCommandResultEnum.Ok;
                        }
                        break;

                    //
                    // Print control commands
                    //
                    case PrinterJobTypeEnum.TcpSetPrintDirection:
                        job.Output = success = tcpConnection.TcpCmd_SetPrintDirection(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetPrintDirection:
                        job.Output = tcpConnection.TcpCmd_GetPrintDirection(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetManualSpeed:
                        // Printers with the DecimalFeetSpeed feature use the decimal form, so
                        // Output is a decimal there and an int elsewhere. The setter below expects
                        // Input boxed as the matching type.
                        if (_printer.IsFeatureSupported(PrinterFeatureEnum.DecimalFeetSpeed))
                        {
                            job.Output = decSpeed = tcpConnection.TcpCmd_GetManualSpeedDecimal(out cmdResult);
                        }
                        else
                        {
                            job.Output = resultInt = tcpConnection.TcpCmd_GetManualSpeed(out cmdResult);
                        }
                        break;

                    case PrinterJobTypeEnum.TcpSetManualSpeed:
                        if (_printer.IsFeatureSupported(PrinterFeatureEnum.DecimalFeetSpeed))
                        {
                            job.Output = success = tcpConnection.TcpCmd_SetManualSpeedDecimal((decimal)job.Input, out cmdResult);
                        }
                        else
                        {
                            job.Output = success = tcpConnection.TcpCmd_SetManualSpeed((int)job.Input, out cmdResult);
                        }
                        break;

                    case PrinterJobTypeEnum.TcpGetEncoderTimeout:
                        job.Output = resultInt = tcpConnection.TcpCmd_GetEncoderTimeout(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetEncoderTimeout:
                        job.Output = success = tcpConnection.TcpCmd_SetEncoderTimeout((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetEncoderDirection:
                        job.Output = success = tcpConnection.TcpCmd_SetEncoderDirection(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetEncoderDirection:
                        job.Output = tcpConnection.TcpCmd_GetEncoderDirection(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetPrintDelay:
                        job.Output = tcpConnection.TcpCmd_GetPrintDelay(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetPrintDelay:
                        ta = job.Input as int[];
                        // Accepts either an int[] or a single boxed int; a single int is wrapped
                        // in a one-element array.
                        if (ta == null && job.Input is int) ta = new int[] { (int)job.Input };
                        job.Output = success = tcpConnection.TcpCmd_SetPrintDelay(ta, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetEncoderStatus:
                        // Some cases call the _tcpConnection field instead of the tcpConnection
                        // argument. The job thread passes that same field in, so both reach the
                        // same connection.
                        job.Output = success = _tcpConnection.TcpCmd_SetEncoderStatus((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetEncoderStatus:
                        job.Output = resultInt = _tcpConnection.TcpCmd_GetEncoderStatus(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetEncoderSpeed:
                        job.Output = resultInt = _tcpConnection.TcpCmd_GetEncoderSpeed(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetRepeatTrigger:
                        job.Output = success = _tcpConnection.TcpCmd_SetRepeatTrigger(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetRepeatTrigger:
                        job.Output = _tcpConnection.TcpCmd_GetRepeatTrigger(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadPrintStatus:
                        job.Output = resultInt = tcpConnection.TcpCmd_ReadPrintStatus(out cmdResult);
                        success = (resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpWritePrintStatus:
                        // Input is a boxed bool; Output is the int the command returned.
                        job.Output = resultInt = tcpConnection.TcpCmd_WritePrintStatus((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpStartPrinting:
                        job.Output = success = tcpConnection.TcpCmd_StartPrinting(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpStopPrinting:
                        job.Output = success = tcpConnection.TcpCmd_StopPrinting(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetManualRepeatPrint:
                        job.Output = resultInt = tcpConnection.TcpCmd_GetManualRepeatPrint(out cmdResult);
                        success = (resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpSetManualRepeatPrint:
                        job.Output = resultInt = tcpConnection.TcpCmd_SetManualRepeatPrint((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpStartRepeatPrinting:
                        job.Output = success = tcpConnection.TcpCmd_StartRepeatPrinting(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpStopRepeatPrinting:
                        job.Output = success = tcpConnection.TcpCmd_StopRepeatPrinting(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetSpitSettings:
                        parameter2 = (int)job.Input;
                        job.Output = resultString = tcpConnection.TcpCmd_GetSpitSettings(parameter2, out cmdResult);
                        // The cached spit mode changes only on an Ok reply, so a failed read keeps
                        // the previous value.
                        if (cmdResult == TcpFtpCommandResultEnum.Ok) _printerStatusData.SpitMode = resultString;
                        break;

                    case PrinterJobTypeEnum.TcpSetSpitSettings:
                        ta1 = job.Input as object[];
                        parameter2 = (int)ta1[0];
                        parameter1 = ta1[1] as string;
                        job.Output = success = tcpConnection.TcpCmd_SetSpitSettings(parameter2, parameter1, out cmdResult);
                        // Once the printer accepts the write, the cache takes the requested value
                        // without reading it back.
                        if (success) _printerStatusData.SpitMode = parameter1;
                        break;

                    case PrinterJobTypeEnum.TcpGetSpitActive:
                        job.Output = resultInt = tcpConnection.TcpCmd_GetSpitActive(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadProductionCounter:
                        job.Output = resultInt = tcpConnection.TcpCmd_ReadProductionCounter(out cmdResult);
                        // A reading of -1 is treated as failure, here and in the other counter
                        // reads below.
                        success = (resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpReadNonResetProductionCounter:
                        job.Output = resultLong = tcpConnection.TcpCmd_ReadNonResetProductionCounter(out cmdResult);
                        success = (resultLong != -1);
                        break;

                    case PrinterJobTypeEnum.TcpWriteProductionCounter:
                        job.Output = success = tcpConnection.TcpCmd_WriteProductionCounter((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadPurgeCount:
                        parameter2 = (int)job.Input;
                        job.Output = resultInt = tcpConnection.TcpCmd_ReadPurgeCount(parameter2, out cmdResult);
                        success = (resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpReadSerialNumber:
                        job.Output = resultString = tcpConnection.TcpCmd_ReadSerialNumber(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetPrinterName:
                        job.Output = resultString = tcpConnection.TcpCmd_GetPrinterName(out cmdResult);
                        // A non-empty name replaces the printer's PrettyName, which later connect
                        // error messages use.
                        if (!string.IsNullOrEmpty(resultString)) _printer.PrettyName = resultString;
                        break;

                    case PrinterJobTypeEnum.TcpGetActiveCounters:
                        parameter2 = (int)job.Input;
                        job.Output = tcpConnection.TcpCmd_GetActiveCounters(parameter2, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetCounterInfo:
                        ta = job.Input as int[];
                        // Input is int[] { counter, field }. The next case takes object[] {
                        // counter, field, value } and reuses these locals.
                        int counter = ta[0];
                        int field = ta[1];
                        job.Output = resultString = tcpConnection.TcpCmd_GetCounterInfo(counter, field, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetCounterInfo:
                        ta1 = job.Input as object[];
                        counter = (int)ta1[0];
                        field = (int)ta1[1];
                        parameter1 = ta1[2] as string;
                        job.Output = success = tcpConnection.TcpCmd_SetCounterInfo(counter, field, parameter1, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetInkCountDrops:
                        job.Output = success = _tcpConnection.TcpCmd_GetInkCountDrops(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetInkCountDrops:
                        job.Output = success = _tcpConnection.TcpCmd_SetInkCountDrops((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetInkCombineBags:
                        job.Output = success = _tcpConnection.TcpCmd_GetInkCombineBags(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetInkCombineBags:
                        job.Output = success = _tcpConnection.TcpCmd_SetInkCombineBags((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetCustomKeyboard:
                        job.Output = success = _tcpConnection.TcpCmd_GetCustomKeyboard(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetCustomKeyboard:
                        job.Output = success = _tcpConnection.TcpCmd_SetCustomKeyboard((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpWriteConfigFile:
                        job.Output = success = _tcpConnection.TcpCmd_WriteConfigFile(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetOperatorMode:
                        PrinterOperatorModeEnum mode = _tcpConnection.TcpCmd_GetOperatorMode(out cmdResult);
                        job.Output = resultInt = (int)mode;
                        // Like spit mode, the cached operator mode follows an Ok read or an
                        // accepted write. RetrievePrinterStatusData asks the printer only while
                        // this cache is Unknown.
                        if (cmdResult == TcpFtpCommandResultEnum.Ok) _printerStatusData.PrinterOperatorMode = mode;
                        break;

                    case PrinterJobTypeEnum.TcpSetOperatorMode:
                        mode = (PrinterOperatorModeEnum)job.Input;
                        job.Output = success = _tcpConnection.TcpCmd_SetOperatorMode(mode, out cmdResult);
                        if (success) _printerStatusData.PrinterOperatorMode = mode;
                        break;

                    case PrinterJobTypeEnum.TcpGetDotSize:
                        job.Output = resultInt = _tcpConnection.TcpCmd_GetDotSize(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetDotSize:
                        job.Output = success = _tcpConnection.TcpCmd_SetDotSize((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetCharacterWidth:
                        job.Output = resultInt = tcpConnection.TcpCmd_GetCharacterWidth(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetCharacterWidth:
                        job.Output = success = tcpConnection.TcpCmd_SetCharacterWidth(
                            (int)job.Input,
                            out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetPrintheadEnable:
                        ta1 = job.Input as object[]; 
                        // Input is object[] { head number, enable bool }.
                        head = (int)ta1[0];
                        job.Output = success = tcpConnection.TcpCmd_SetPrintheadEnable(head, (bool)ta1[1], out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetPrintheadEnable:
                        job.Output = success = tcpConnection.TcpCmd_GetPrintheadEnable((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetSysID:
                        ta1 = job.Input as object[];
                        int sysID = (int)ta1[0];
                        // Input is object[] { system id int, string value }.
                        job.Output = success = tcpConnection.TcpCmd_SetSysID(sysID, (string)ta1[1], out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetSysID:
                        job.Output = resultString = tcpConnection.TcpCmd_GetSysID((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetHeadSpacing:
                        ta = job.Input as int[];
                        // Input is int[] { head, value }; the same shape is used for a purge
                        // start.
                        head = ta[0];
                        value = ta[1];
                        job.Output = success = tcpConnection.TcpCmd_SetHeadSpacing(head, value, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetHeadSpacing:
                        job.Output = resultInt = tcpConnection.TcpCmd_GetHeadSpacing((int)job.Input, out cmdResult);
                        // int.MinValue marks a failed read, both here and for the horizontal and
                        // vertical reads that follow.
                        success = (resultInt != int.MinValue);
                        break;

                    case PrinterJobTypeEnum.TcpGetGeminiHorizontal:
                        job.Output = resultInt = _tcpConnection.TcpCmd_GetGeminiHorizontal(out cmdResult);
                        success = (resultInt != int.MinValue);
                        break;

                    case PrinterJobTypeEnum.TcpSetGeminiHorizontal:
                        job.Output = success =_tcpConnection.TcpCmd_SetGeminiHorizontal((int)job.Input, out cmdResult);
                        success = (resultInt != int.MinValue);
                        break;

                    case PrinterJobTypeEnum.TcpGetGeminiVertical:
                        job.Output = resultInt = _tcpConnection.TcpCmd_GetGeminiVertical(out cmdResult);
                        success = (resultInt != int.MinValue);
                        break;

                    case PrinterJobTypeEnum.TcpSetGeminiVertical:
                        job.Output = success = _tcpConnection.TcpCmd_SetGeminiVertical((int)job.Input, out cmdResult);
                        success = (resultInt != int.MinValue);
                        break;

                    case PrinterJobTypeEnum.TcpStartPurge:
                        ta = job.Input as int[];
                        head = ta[0];
                        value = ta[1];
                        job.Output = success = tcpConnection.TcpCmd_StartPurge(head, value, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpStopPurge:
                        job.Output = success = tcpConnection.TcpCmd_StopPurge((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetEncoderDivider:
                        job.Output = resultInt = _tcpConnection.TcpCmd_GetEncoderDivider(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetEncoderDivider:
                        job.Output = success = _tcpConnection.TcpCmd_SetEncoderDivider((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadMD5CheckSum:
                        job.Output = resultString = tcpConnection.TcpCmd_ReadMD5CheckSum(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadPrintRegister:
                        int specialfunc = (int)job.Input;
                        job.Output = resultInt = tcpConnection.TcpCmd_ReadPrintRegister(specialfunc, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetSystemInformation:
                        job.Output = resultString = tcpConnection.TcpCmd_GetSystemInformation(out cmdResult);
                        // Non-empty system information is passed to the printer model so it can
                        // update its fields.
                        if (!string.IsNullOrEmpty(resultString)) _printer.UpdatePrinterInformation(resultString);
                        break;

                    case PrinterJobTypeEnum.TcpReloadConfig:
                        job.Output = success = tcpConnection.TcpCmd_ReloadConfig(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetBacklight:
                        job.Output = success = tcpConnection.TcpCmd_SetBacklight((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpReadSystemStatus:
                        job.Output = resultInt = tcpConnection.TcpCmd_ReadSystemStatus(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetNetworkConfig:
                        job.Output = resultString = tcpConnection.TcpCmd_GetNetworkConfig(out cmdResult);
                        break;

                    //
                    // Product software update job
                    //
                    case PrinterJobTypeEnum.TcpStartFPGAUpdate:
                        // The start commands succeed only on 0. The status and wait commands treat
                        // -1 and -2 as failure and any other value as a state.
                        job.Output = resultInt = tcpConnection.TcpCmd_StartFPGAUpdate(out cmdResult);
                        success = (resultInt == 0);
                        break;

                    case PrinterJobTypeEnum.TcpCheckFPGAUpdatingStatus:
                        job.Output = resultInt = tcpConnection.TcpCmd_CheckFPGAUpdatingStatus(out cmdResult);
                        success = (resultInt != -2 && resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpWaitFPGAUpdateFinish:
                        // Input is int[] { total wait ms, check interval ms, optional initial wait
                        // ms }. The initial wait sleeps on the job thread before polling begins,
                        // and polling reports to the monitor under the job id.
                        ta = job.Input as int[];
                        int totalWaitTimeMilliseconds = ta[0];
                        int checkIntervalMilliseconds = ta[1];
                        int initWaitMilliseconds = ta.Length>2 ? ta[2] : 0;
                        if (initWaitMilliseconds > 0) System.Threading.Thread.Sleep(initWaitMilliseconds);
                        job.Output = resultInt = tcpConnection.TcpCmd_WaitFPGAUpdateFinish(
                            totalWaitTimeMilliseconds, checkIntervalMilliseconds, job.Monitor, job.JobId.ToString(),
                            out cmdResult);
                        success = (resultInt != -2 && resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpStartSoftwareUpdate:
                        job.Output = resultInt = tcpConnection.TcpCmd_StartSoftwareUpdate(out cmdResult);
                        success = (resultInt == 0);
                        break;

                    case PrinterJobTypeEnum.TcpCheckSoftwareUpdatingStatus:
                        job.Output = resultInt = tcpConnection.TcpCmd_CheckSoftwareUpdatingStatus(out cmdResult);
                        success = (resultInt != -2 && resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpWaitSoftwareUpdateFinish:
                        ta = job.Input as int[];
                        totalWaitTimeMilliseconds = ta[0];
                        checkIntervalMilliseconds = ta[1];
                        initWaitMilliseconds = ta.Length > 2 ? ta[2] : 0;
                        if (initWaitMilliseconds > 0) System.Threading.Thread.Sleep(initWaitMilliseconds);
                        job.Output = resultInt = tcpConnection.TcpCmd_WaitSoftwareUpdateFinish(
                            totalWaitTimeMilliseconds, checkIntervalMilliseconds, job.Monitor, job.JobId.ToString(),
                            out cmdResult);
                        success = (resultInt != -2 && resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpStartPrintheadSoftwareUpdate:
                        // Input is the head number as a boxed int.
                        head = (int)job.Input;
                        job.Output = resultInt = tcpConnection.TcpCmd_StartPrintheadSoftwareUpdate(
                            head, out cmdResult);
                        success = (resultInt == 0);
                        break;

                    case PrinterJobTypeEnum.TcpCheckPrintheadSoftwareUpdatingStatus:
                        job.Output = resultInt = tcpConnection.TcpCmd_CheckPrintheadSoftwareUpdatingStatus(out cmdResult);
                        success = (resultInt != -2 && resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpWaitPrintheadSoftwareUpdateFinish:
                        ta = job.Input as int[];
                        totalWaitTimeMilliseconds = ta[0];
                        checkIntervalMilliseconds = ta[1];
                        initWaitMilliseconds = ta.Length > 2 ? ta[2] : 0;
                        if (initWaitMilliseconds > 0) System.Threading.Thread.Sleep(initWaitMilliseconds);
                        job.Output = resultInt = tcpConnection.TcpCmd_WaitPrintheadSoftwareUpdateFinish(
                            totalWaitTimeMilliseconds, checkIntervalMilliseconds, job.Monitor, job.JobId.ToString(),
                            out cmdResult);
                        success = (resultInt != -2 && resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpStartFileClean:
                        job.Output = success = tcpConnection.TcpCmd_StartFileCleaning(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCheckFileCleaningStatus:
                        job.Output = resultInt = tcpConnection.TcpCmd_CheckFileCleaningStatus(out cmdResult);
                        success = (resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpWaitFileCleanFinish:
                        // File cleaning takes only { total wait ms, check interval ms }, with no
                        // initial wait.
                        ta = job.Input as int[];
                        totalWaitTimeMilliseconds = ta[0];
                        checkIntervalMilliseconds = ta[1];
                        job.Output = resultInt = tcpConnection.TcpCmd_WaitFileCleaningFinish(
                            totalWaitTimeMilliseconds, checkIntervalMilliseconds, job.Monitor, job.JobId.ToString(),
                            out cmdResult);
                        success = (resultInt != -1);
                        break;

                    case PrinterJobTypeEnum.TcpResetPrinter:
                        job.Output = success = tcpConnection.TcpCmd_ResetPrinter(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpUpdatePrinterStatus:
                        bool[] flags = job.Input as bool[];
                        // Input is bool[] { time, printing message, spit mode }, choosing the
                        // optional reads; without it only the basic reads run. With -1 as the
                        // interval, a refresh happens whenever the interval stopwatch is running,
                        // which it always is after the first refresh, so this job always
                        // refreshes.
                        if (flags == null) flags = new bool[3] { false, false, false };
                        job.Output = success = UpdatePrinterStatusData(-1, flags);
                        // Only a full refresh sets Ok; a failed refresh leaves CommandResult as
                        // None.
                        if (success) cmdResult = TcpFtpCommandResultEnum.Ok;
                        break;

                    //
                    // Peanut commands
                    //
                    case PrinterJobTypeEnum.TcpGetRemoteMulticastIP:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetRemoteMulticastIP(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetRemoteMulticastIP:
                        job.Output = success = _tcpConnection.TcpCmd_SetRemoteMulticastIP(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetRemoteMulticastPort:
                        job.Output = _tcpConnection.TcpCmd_GetRemoteMulticastPort(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetRemoteMulticastPort:
                        job.Output = success = _tcpConnection.TcpCmd_SetRemoteMulticastPort((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetRemoteTcpPort:
                        job.Output = _tcpConnection.TcpCmd_GetRemoteTcpPort(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetRemoteTcpPort:
                        job.Output = success = _tcpConnection.TcpCmd_SetRemoteTcpPort((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetRemoteServerName:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetRemoteServerName(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetRemoteServerName:
                        job.Output = success = _tcpConnection.TcpCmd_SetRemoteServerName(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetRemoteServerIP:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetRemoteServerIP(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetRemoteServerIP:
                        job.Output = success = _tcpConnection.TcpCmd_SetRemoteServerIP(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetRemoteMode:
                        job.Output = _tcpConnection.TcpCmd_GetRemoteMode(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetRemoteMode:
                        job.Output = success = _tcpConnection.TcpCmd_SetRemoteMode((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetWriteDelay:
                        job.Output = success = _tcpConnection.TcpCmd_SetWriteDelay((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetInkCartridgeChange:
                        ta = job.Input as int[];
                        // Input is int[] with two values passed in order to the cartridge command.
                        job.Output = success = _tcpConnection.TcpCmd_SetInkCartridgeChange(ta[0], ta[1], out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCognexScan:
                        job.Output = success = _tcpConnection.TcpCmd_CognexScan(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCognexGetEnabled:
                        job.Output = success = _tcpConnection.TcpCmd_CognexGetEnabled(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCognexSetEnabled:
                        job.Output = success = _tcpConnection.TcpCmd_CognexSetEnabled((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetSquidConnectPrintEnabled:
                        job.Output = success = _tcpConnection.TcpCmd_GetSquidConnectPrintEnabled(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetSquidConnectPrintEnabled:
                        job.Output = success = _tcpConnection.TcpCmd_SetSquidConnectPrintEnabled((bool)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetSquidConnectStatus:
                        job.Output = success = _tcpConnection.TcpCmd_GetSquidConnectStatus(out cmdResult);
                        break;
                    
                    case PrinterJobTypeEnum.TcpGetPeakEncoderSpeed:
                        // A reading of -1 is treated as failure.
                        job.Output = resultFloat = tcpConnection.TcpCmd_GetPeakEncoderSpeed(out cmdResult);
                        success = (resultFloat != -1);
                        break;

                    case PrinterJobTypeEnum.TcpResetPeakEncoderSpeed:
                        job.Output = success = tcpConnection.TcpCmd_ResetPeakEncoderSpeed(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetStaticIP:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetStaticIP(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetStaticIP:
                        job.Output = success = _tcpConnection.TcpCmd_SetStaticIP(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetNetIFType:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetNetIFType(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetNetIFType:
                        job.Output = success = _tcpConnection.TcpCmd_SetNetIFType(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetWifiSSID:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetWifiSSID(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetWifiSSID:
                        job.Output = success = _tcpConnection.TcpCmd_SetWifiSSID(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetWifiPassword:
                        job.Output = success = _tcpConnection.TcpCmd_SetWifiPassword(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetLanguage:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetLanguage(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetLanguage:
                        job.Output = success = _tcpConnection.TcpCmd_SetLanguage(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetLanguageList:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetLanguageList(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetDateFormat:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetDateFormat(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetDateFormat:
                        job.Output = success = _tcpConnection.TcpCmd_SetDateFormat(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetAlarmData:
                        job.Output = resultString = _tcpConnection.TcpCmd_GetAlarmData(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpClearAlarmData:
                        job.Output = resultString = _tcpConnection.TcpCmd_ClearAlarmData(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetHeadTemperature:
                        job.Output = resultInt = tcpConnection.TcpCmd_GetHeadTemperature((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpGetPrintheadInkType:
                        job.Output = resultString = tcpConnection.TcpCmd_GetPrintheadInkType((int)job.Input, out cmdResult);
                        // The printer's ink type is overwritten with whatever string came back,
                        // without any check.
                        _printer.PrintheadInkType = resultString;
                        break;

                    case PrinterJobTypeEnum.TcpGetDpiX:
                        job.Output = resultInt = _tcpConnection.TcpCmd_GetDpiX(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpSetDpiX:
                        job.Output = success = _tcpConnection.TcpCmd_SetDpiX((int)job.Input, out cmdResult);
                        break;

                    //
                    // CIJ Printer
                    //
                    case PrinterJobTypeEnum.TcpCIJGetPrintParams:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJGetPrintParams(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJSetPrintParams:
                        // The CIJ setters return the printer's reply as a string, which becomes
                        // Output.
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJSetPrintParams(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetSystemParams:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJGetSystemParams(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJSetSystemParams:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJSetSystemParams(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetAlarmParams:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJGetAlarmParams(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJSetAlarmParams:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJSetAlarmParams(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetStatusData:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJGetStatusData(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJInkOperation:
                        job.Output = success = _tcpConnection.TcpCmd_CIJInkOperation((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetInkOperationStatus:
                        job.Output = resultInt = _tcpConnection.TcpCmd_CIJGetInkOperationStatus(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetInkJettingStatus:
                        job.Output = resultInt = _tcpConnection.TcpCmd_CIJGetInkJettingStatus(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJWaitInkOperation:
                        // Input is int[] { poll interval, timeout, delay in interval, check type,
                        // optional wait timeout }, passed straight to the wait command; the wait
                        // timeout is -1 when absent.
                        ta = job.Input as int[];
                        int pollInterval = ta[0];
                        int timeout = ta[1];
                        int delayInInterval = ta[2];
                        int checkType = ta[3];
                        int waitTimeout = -1;
                        if (ta.Length > 4) waitTimeout = ta[4];
                        job.Output = resultInt = tcpConnection.TcpCmd_CIJWaitInkOperationFinish(
                            pollInterval, timeout, delayInInterval, checkType, waitTimeout, job.Monitor,
                            job.JobId.ToString(), out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJViscosityAdjust:
                        job.Output = success = _tcpConnection.TcpCmd_CIJViscosityAdjust((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJAddSolvent:
                        job.Output = success = _tcpConnection.TcpCmd_CIJAddSolvent(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJEmptyTubeStart:
                        job.Output = success = _tcpConnection.TcpCmd_CIJEmtpyTubeStart(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJEmptyTubeStop:
                        job.Output = success = _tcpConnection.TcpCmd_CIJEmtpyTubeStop(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJDeviceDiagnostic:
                        job.Output = success = _tcpConnection.TcpCmd_CIJDeviceDiagnostic((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJCleanForLongTermShutOff:
                        job.Output = success = _tcpConnection.TcpCmd_CIJCleanForLongTermShutOff((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJCleanForShortTermShutOff:
                        job.Output = success = _tcpConnection.TcpCmd_CIJCleanForShortTermShutOff((int)job.Input, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetVersion:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJGetVersion(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetChipInfo:
                        job.Output = resultString = _tcpConnection.TcpCmd_CIJGetChipInfo(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetRFIDChipMode:
                        job.Output = resultInt = _tcpConnection.TcpCmd_CIJGetRFIDChipMode(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetPressureState:
                        job.Output = resultInt = _tcpConnection.TcpCmd_CIJGetPressureState(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJGetPrintheadHeaterState:
                        job.Output = resultInt = _tcpConnection.TcpCmd_CIJGetPrintheadHeaterState(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJCancelPrintheadHeating:
                        job.Output = success = _tcpConnection.TcpCmd_CIJCancelPrintheadHeating(out cmdResult);
                        break;

                    case PrinterJobTypeEnum.TcpCIJInkValueOnOff:
                        job.Output = success = _tcpConnection.TcpCmd_CIJInkValveOnOff(job.Input as string, out cmdResult);
                        break;

                    case PrinterJobTypeEnum.Pause:
                        break;
                }
                // The job's status is cmdResult exactly as the command reported it. The local
                // success values above reach the job only through Output.
                job.CommandResult = cmdResult;
                completeType = ProcessCompleteTypeEnum.Success;
            }
            catch(NotSupportedException ex)
            {
                job.Output = "TCP - " + ex.Message;
                // NotSupported makes ExecuteTcpJob stop retrying. Timeout is retried, but since it
                // is not Error it never closes the connection.
                completeType = ProcessCompleteTypeEnum.NotSupported;
            }
            catch (TimeoutException ex)
            {
                job.Output = "TCP - " + ex.Message;
                completeType = ProcessCompleteTypeEnum.Timeout;
            }
            catch (Exception ex)
            {
                job.Output = "TCP - " + ex.Message;
                completeType = ProcessCompleteTypeEnum.Error;
            }

            return completeType;
        }

        /// <summary>
        /// Groups the jobs of one task for one printer and judges the task's outcome from them; it
        /// queues nothing itself. Jobs are tied to the printer's connection when added, but the
        /// caller still hands them to that connection to run.
        /// </summary>
        public class PrinterTaskItem
        {
            private PrinterModel _printer;
            private List<PrinterJob> _jobList;

            public PrinterTaskItem(PrinterModel printer)
            {
                _printer = printer;
                _jobList = new List<PrinterJob>();
            }

            public PrinterModel Printer
            {
                get
                {
                    return _printer;
                }
            }

            public List<PrinterJob> Jobs
            {
                get
                {
                    return _jobList;
                }
            }
            /// <summary>
            /// Only forgets the jobs; jobs already queued on a connection keep running.
            /// </summary>
            public void Reset()
            {
                _jobList.Clear();
            }

            /// <summary>
            /// Sets the job's connection from the printer when there is one, then keeps the job in
            /// this task's own list.
            /// </summary>
            public void AddJob(PrinterJob job)
            {
                if (_printer != null)
                {
                    job.PrinterConnection = _printer.PrinterConnection;
                }
                _jobList.Add(job);
            }

            public ProcessCompleteTypeEnum GetTaskResult()
            {
                // If the last job succeeded, the task is Success when that job's CommandResult
                // lies from Ok through WarnManualSpeedTooSmall, and Error otherwise; earlier jobs'
                // results are ignored then. Otherwise any Error makes the task Error, then any
                // Canceled job makes it Canceled, and else the result is None. [Success, Canceled,
                // not run] gives Canceled; a last job ending in Timeout with no errors or cancels
                // gives None, as does an empty list.
                if (_jobList.Count > 0)
                {
                    if (_jobList[_jobList.Count - 1].Succeeded)
                    {
                        if ((_jobList[_jobList.Count - 1].CommandResult >= TcpFtpCommandResultEnum.Ok &&
                            _jobList[_jobList.Count - 1].CommandResult <= TcpFtpCommandResultEnum.WarnManualSpeedTooSmall))
                        {
                            return ProcessCompleteTypeEnum.Success;
                        }
                        return ProcessCompleteTypeEnum.Error;
                    }

                    int i;
                    for (i = 0; i < _jobList.Count; ++i)
                    {
                        if (_jobList[i].CompleteType == ProcessCompleteTypeEnum.Error) return ProcessCompleteTypeEnum.Error;
                    }
                    for (i = _jobList.Count - 1; i >= 0; --i)
                    {
                        if (_jobList[i].CompleteType == ProcessCompleteTypeEnum.Canceled) return ProcessCompleteTypeEnum.Canceled;
                    }
                }
                return ProcessCompleteTypeEnum.None;
            }
        }

        #region EventHandlers
        void tcpConn_TcpRequestingEvent(object sender, TcpConnectionEventArgs e)
        {
            // Both listeners are logged to when present. Requesting events, connect attempts
            // included, leave the stored message unchanged.
            if (_communicationLog != null) _communicationLog.LogTcpRequesting(e.Request, e.UIMessage);
            if (_communicationMonitor != null) _communicationMonitor.LogTcpRequesting(e.Request, e.UIMessage);
        }

        void tcpConn_TcpRequestCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            if (_communicationLog != null) _communicationLog.LogTcpRequestCompleted(e.Request, e.UIMessage);
            if (_communicationMonitor != null) _communicationMonitor.LogTcpRequestCompleted(e.Request, e.UIMessage);
            // The latest completed request's message is kept for ExecuteJob, so with several
            // requests in one job the last one wins, and status refreshes overwrite it too.
            _lastCommandResultUIMessage = e.UIMessage;
        }

        void tcpConn_TcpPrintCompletAckEvent(object sender, TcpConnectionEventArgs e)
        {
            if (_communicationLog != null) _communicationLog.LogPrintAck(e.Request, e.UIMessage);
            if (_communicationMonitor != null) _communicationMonitor.LogPrintAck(e.Request, e.UIMessage);
            // Print acknowledgements also replace the stored message, so an acknowledgement that
            // arrives during a job becomes that job's message.
            _lastCommandResultUIMessage = e.UIMessage;
        }

        void ftpConn_FtpRequestingEvent(object sender, FtpConnectionEventArgs e)
        {
            if (_communicationLog != null) _communicationLog.LogFtpRequesting(e.Request, e.Response, e.UIMessage);
            if (_communicationMonitor != null) _communicationMonitor.LogFtpRequesting(e.Request, e.Response, e.UIMessage);
        }

        void ftpConn_FtpRequestCompletedEvent(object sender, FtpConnectionEventArgs e)
        {
            if (_communicationLog != null) _communicationLog.LogFtpRequestCompleted(e.Result, e.Request, e.Response, e.UIMessage);
            if (_communicationMonitor != null) _communicationMonitor.LogFtpRequestCompleted(e.Result, e.Request, e.Response, e.UIMessage);
            // FTP completions set the message the same way, so an FTP job's text comes from its
            // last request.
            _lastCommandResultUIMessage = e.UIMessage;
        }

        #endregion
        #endregion

        #region Printer Status Data
        private bool UpdatePrinterStatusData(int updateInterval, bool[] flags)
        {
            //
            // This method is called at the end of job(s) - async call)
            //
            bool result = true;
            // Refreshes the cache at most once per updateInterval milliseconds. The first call
            // creates the stopwatch and refreshes at once; later calls refresh only when more than
            // updateInterval has passed since the last refresh. With 5,000, the idle loop, passing
            // about every 50 ms, refreshes about every 5 s and otherwise gets true without
            // contacting the printer. The updated event fires and the stopwatch restarts even
            // after a failed refresh.
            bool update = false;

            if (_printerDataUpdateIntervalWatch == null)
            {
                _printerDataUpdateIntervalWatch = new Stopwatch();
                update = true;
            }
            else
            {
                if (_printerDataUpdateIntervalWatch.IsRunning && _printerDataUpdateIntervalWatch.ElapsedMilliseconds > updateInterval)
                {
                    update = true;
                }
            }
            if (update)
            {
                result = RetrievePrinterStatusData(_printerStatusData, flags);
                NotifyPrinterStatusDataUpdated();
                _printerDataUpdateIntervalWatch.Stop();
                _printerDataUpdateIntervalWatch.Reset();
                _printerDataUpdateIntervalWatch.Start();
            }
            return result;
        }
        #endregion
        #region Printer Status Data
        /// <summary>
        /// Cached printer readings for display. RetrievePrinterStatusData and a few TCP jobs fill
        /// it, and Reset clears it on every disconnect.
        /// </summary>
        public class PrinterStatusData
        {
            private double _printerTimeSpanSeconds = 0;
            public DateTime PrinterTime
            {
                get
                {
                    return _printerTime;
                }
                set
                {
                    _printerTime = value;
                    // The offset is taken when the value is assigned: a printer reading of
                    // 12:00:30 stored while this computer shows 12:00:00 gives +30 seconds. It is
                    // not recomputed later.
                    _printerTimeSpanSeconds = (this._printerTime - System.DateTime.Now).TotalSeconds;
                }
            }
            public double PrinterTimeSpanSeconds
            {
                get
                {
                    return _printerTimeSpanSeconds;
                }
            }
            private DateTime _printerTime = DateTime.MinValue;

            public string PrintingMessage = string.Empty;
            public string SpitMode = string.Empty;
            public int ProductionCounter = 0;
            public string PurgeCount = string.Empty;
            public string InkLevelData = string.Empty;
            public PrinterOperatorModeEnum PrinterOperatorMode = PrinterOperatorModeEnum.Unknown;

            public float[] GetInkLevels()
            {
                // Never returns null; empty or unparseable data gives an empty array.
                float[] inkLevels = ParseInkLevelData(InkLevelData);
                if (inkLevels == null)
                    inkLevels = new float[0];
                return inkLevels;            
            }

            public string GetFormattedInkLevelData()
            {
                // One entry per head, separated by two spaces. Below 0 shows the empty text, above
                // 100 the OK text, and otherwise the whole-number percent, truncated, so 45.7
                // becomes 45%.
                float[] inkLevels = GetInkLevels();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < inkLevels.Length; ++i)
                {
                    if (i > 0) sb.Append("  ");
                    if (inkLevels[i] < 0)
                        sb.Append(ThisUtils.GetResourceString("MODEL_CIJ_EMPTY"));
                    else if (inkLevels[i] > 100)
                        sb.Append(ThisUtils.GetResourceString("MODEL_CIJ_OK"));
                    else
                        sb.Append(((int)inkLevels[i]).ToString() + '%');
                }
                return sb.ToString();
            }

            private float GetMinimumInkLevel()
            {
                // -1 when there are no levels, otherwise the smallest level. Starting at 101 caps
                // the result at 101, so [150] gives 101.
                float min = -1;
                float[] inkLevels = GetInkLevels();
                if (inkLevels!=null && inkLevels.Length > 0)
                {
                    min = 101;
                    foreach(float inkLevel in inkLevels)
                    {
                        if (min > inkLevel) min = inkLevel;
                    } 
                }
                return min;
            }

            public static float[] ParseInkLevelData(string inkLevelData)
            {
                // Expects space-separated tokens, each a number followed by '%', so "80% 45%"
                // gives [80, 45] and "80%x" reads as 80. Returns null when the text is blank or
                // has no '%', and when any token has no number before its '%' or fails to parse:
                // both "80% n/a" and "%50" give null.
                float[] inkLevels = null;
                if (!string.IsNullOrWhiteSpace(inkLevelData) && inkLevelData.IndexOf('%') >= 0)
                {
                    string[] values = inkLevelData.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
                    if (values!=null && values.Length>0)
                    {
                                        inkLevels = new float[values.Length];
                        int idx;
                        for (int i=0; i<values.Length; ++i)
                        {
                            idx = values[i].IndexOf('%');
                            if (idx <= 0 || !GeneralUtility.TryParseStringToFloat(values[i].Substring(0, idx), ref inkLevels[i]))
                            {
                                return null;
                            }
                        }
                    }
                }
                return inkLevels;
            }

            public void Reset()
            {
                // Clears every cached reading except PrinterTime and its offset. Setting the
                // operator mode back to Unknown makes the next refresh ask the printer again.
                ProductionCounter = 0;
                PrintingMessage = string.Empty;
                PurgeCount = string.Empty;
                PrinterOperatorMode = PrinterOperatorModeEnum.Unknown;
                InkLevelData = string.Empty;
                SpitMode = string.Empty;
            }
        }

        public PrinterStatusData StatusData
        {
            get
            {
                return _printerStatusData;
            }
        }

        private bool RetrievePrinterStatusData(PrinterStatusData statusData, bool[] flags)
        {
            // Reads status straight from the TCP connection, outside the job queue, and brackets
            // the reads with begin and completed notifications carrying a null job. It always
            // reads the production counter (a negative value is stored as 0), the raw ink level
            // text, the purge counts when the first printhead's type supports them, and the
            // operator mode while it is unknown. The flags { time, printing message, spit mode }
            // add the optional reads. Any exception stops the remaining reads and gives false,
            // while values already written stay in the cache.
            bool success = false;

            try
            {
                NotifyBeginJobExecution(null);

                bool time = false;
                bool printMsg = false;
                bool spitMode = false;
                if (flags != null)
                {
                    if (flags.Length > 0) time = flags[0];
                    if (flags.Length > 1) printMsg = flags[1];
                    if (flags.Length > 2) spitMode = flags[2];
                }

                // The time read also updates the printer-to-computer offset through the
                // PrinterTime setter.
                if (time) statusData.PrinterTime = _tcpConnection.TcpCmd_ReadSystemDateTime();

                if (printMsg) statusData.PrintingMessage = _tcpConnection.TcpCmd_ReadLastMessageBuilt();

                if (spitMode)
                {
                    TcpFtpCommandResultEnum cmdResert;
                    string mode;
                    statusData.SpitMode = string.Empty;
                    // Heads are numbered from 1 for the command. The first mode not starting with
                    // "0" is kept; if every head's mode starts with "0", the cache stays empty.
                    for (int head = 0; head < _printer.Heads; ++head)
                    {
                        cmdResert = TcpFtpCommandResultEnum.None;
                        mode = _tcpConnection.TcpCmd_GetSpitSettings(head+1, out cmdResert);
                        if (!mode.StartsWith("0"))
                        {
                            statusData.SpitMode = mode;
                            break;
                        }
                    }
                }

                int count = 0;
                count = _tcpConnection.TcpCmd_ReadProductionCounter();
                if (count < 0) statusData.ProductionCounter = 0;
                else statusData.ProductionCounter = count;

                string inkLevelData = string.Empty;
                inkLevelData = _tcpConnection.TcpCmd_ReadInkLevel();

                statusData.InkLevelData = inkLevelData;

                StringBuilder sb = new StringBuilder();
                // Support for purge counts is decided by the first printhead's type alone.
                PrintheadTypeModel printhead = Printer.Printheads[0].GetPrintheadType();
                if (printhead.SupportPurgeCount)
                {
                    // One count per printhead, numbered from 1 and joined by ", "; a negative
                    // reading shows as "?", so three heads might give "12, ?, 7".
                    for (int i = 1; i <= Printer.Printheads.Count; ++i)
                    {
                        if (sb.Length > 0) sb.Append(", ");
                        count = _tcpConnection.TcpCmd_ReadPurgeCount(i);
                        if (count >= 0) sb.Append(count);
                        else sb.Append("?");
                    }
                }
                statusData.PurgeCount = sb.ToString();

                // The operator mode is read only while unknown, so once known it changes only
                // through operator mode jobs or a Reset on disconnect.
                if (statusData.PrinterOperatorMode == PrinterOperatorModeEnum.Unknown)
                {
                    statusData.PrinterOperatorMode = _tcpConnection.TcpCmd_GetOperatorMode();
                }

                success = true;
            }
            catch
            {
            }
            finally
            {
                // Runs even after an exception, so every begin notification above is matched by a
                // completed one.
                NotifyJobExecutionCompleted(null);
            }

            return success;
        }
        #endregion
    }
}
