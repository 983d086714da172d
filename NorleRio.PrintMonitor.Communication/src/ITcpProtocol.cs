/*
 * Defines the printer TCP command set and the result codes a command can yield. It also declares
 * the protocol contract that turns a command plus string parameters into request bytes, and turns
 * a TcpRequest back into a result code and string results. Other methods build log text for both
 * directions, check command and feature support, map a command to another command, and parse alarm
 * data into log items.
 */
using System;
using NorleRio.PrintMonitor.Utility;

namespace NorleRio.PrintMonitor.Communication
{
	/// <summary>
	/// Members take implicit values from 0 in declaration order, so inserting or reordering one
	/// shifts every later value. Only Disconnect is pinned, at 10000.
	/// </summary>
	public enum TcpCommandEnum
	{
		Connect,
		PromptUser,
		EnablePrintCompleteAck,
		DisablePrintCompleteAck,
		BuildMessage,
		ReadBuildTime,
		ReadAutoDataStatus,
		WriteAutoData,
		WriteWorkingFileName,
		WriteWorkingFileNameAndBuildMessage,
		ReadLastMessageBuilt,
		WriteInkLevel,
		ReadInkLevel,
		CreatePrintBitmap,
		WriteSystemDateTime,
		ReadSystemDateTime,
		ReadDiskUsage,
		ReadVersion,
		GetFirmwareVersion,
		ReadPrintheadVersion,
		GetInkSystemConfigVersion,
		GetPrintDirection,
		SetPrintDirection,
		GetManualSpeed,
		SetManualSpeed,
		GetEncoderTimeout,
		SetEncoderTimeout,
		GetPrintDelay,
		SetPrintDelay,
		GetEncoderStatus,
		SetEncoderStatus,
		GetEncoderSpeed,
		GetRepeatTrigger,
		SetRepeatTrigger,
		ReadPrintStatus,
		WritePrintStatus,
		StartPrinting,
		StopPrinting,
		GetManualRepeatPrint,
		SetManualRepeatPrint,
		StartRepeatPrinting,
		StopRepeatPrinting,
		GetSpitSettings,
		SetSpitSettings,
		GetSpitActive,
		ReadProductionCounter,
		WriteProductionCounter,
		ReadNonResetProductionCounter,
		ReadPurgeCount,
		ReadSerialNumber,
		GetPrinterName,
		GetActiveCounters,
		GetCounterInfo,
		SetCounterInfo,
		GetInkCountDrops,
		SetInkCountDrops,
		GetInkCombineBags,
		SetInkCombineBags,
		GetCustomKeyboard,
		SetCustomKeyboard,
		WriteConfigFile,
		GetOperatorMode,
		SetOperatorMode,
		GetDotSize,
		SetDotSize,
		GetCharacterWidth,
		SetCharacterWidth,
		GetHeadSpacing,
		SetHeadSpacing,
		StartPurge,
		StopPurge,
		GetEncoderDivider,
		SetEncoderDivider,
		ReadMD5CheckSum,
		ReadPrintRegister,
		GetSystemInformation,
		ReloadConfig,
		SetBacklight,
		ReadSystemStatus,
        GetNetworkConfig,
		StartSoftwareUpdate,
		CheckSoftwareUpdatingStatus,
		StartFPGAUpdate,
		CheckFPGAUpdatingStatus,
		StartPrintheadSoftwareUpdate,
		CheckPrintheadSoftwareUpdatingStatus,
		StartFileCleaning,
		CheckFileCleaningStatus,
		ResetPrinter,
		GetRemoteMulticastIP,
		SetRemoteMulticastIP,
		GetRemoteMulticastPort,
		SetRemoteMulticastPort,
		GetRemoteTcpPort,
		SetRemoteTcpPort,
		GetRemoteServerName,
		SetRemoteServerName,
		GetRemoteServerIP,
		SetRemoteServerIP,
		GetRemoteMode,
		SetRemoteMode,
		GetPeakEncoderSpeed,
		ResetPeakEncoderSpeed,
		GetStaticIP,
		SetStaticIP,
		GetNetIFType,
		SetNetIFType,
		GetWifiSSID,
		SetWifiSSID,
		SetWifiPassword,
		GetLanguage,
		SetLanguage,
		GetLanguageList,
		GetDateFormat,
		SetDateFormat,
		SetWriteDelay,
		GetAlarmData,
		ClearAlarmData,
		GetHeadTemperature,
		GetPrintheadInkType,
		GetDpiX,
		SetDpiX,

		/// <summary>
		/// PrintCompleteAck and PurgeCompleteAck follow SetDpiX, so their numeric values depend on
		/// every command declared above them.
		/// </summary>
		PrintCompleteAck,
		PurgeCompleteAck,

		// CIJ
		CIJGetPrintParams,
		CIJSetPrintParams,
		CIJGetSystemParams,
		CIJSetSystemParams,
		CIJGetAlarmParams,
		CIJSetAlarmParams,
		CIJInkOperation,
		CIJInkOperationStatus,
		CIJInkJettingStatus,
		CIJGetStatusData,
		CIJGetAlarmData,
		CIJClearAlarmData,
		CIJViscosityAdjust,
		CIJSolventSupplement,
		CIJEmtpyTubeStart,
		CIJEmtpyTubeStop,
		CIJDeviceDiagnostic,
		CIJCleanForLongTermShutOff,
		CIJCleanForShortTermShutOff,
		CIJGetVersion,
		CIJGetChipInfo,
		CIJGetPressureState,
		CIJGetPrintheadHeaterState,
		CIJCancelPrintheadHeating,
		CIJInkValueOnOff,
		CIJGetRFIDChipMode,

		Disconnect = 10000
	}

	/// <summary>
	/// Result codes fall in bands. Success is 0 and Success1 to Success10 are 1 to 10. Failure is
	/// 100 and Failure1 to Failure10 are 101 to 110. InProgress is 200 and NotSupported is 201.
	/// Unknown is -1 and Exception is -100.
	/// </summary>
	public enum TcpFtpCommandResultEnum
	{
		Unknown = -1,
		Success = 0,
		Success1,
		Success2,
		Success3,
		Success4,
		Success5,
		Success6,
		Success7,
		Success8,
		Success9,
		Success10,
		Failure = 100,
		Failure1,
		Failure2,
		Failure3,
		Failure4,
		Failure5,
		Failure6,
		Failure7,
		Failure8,
		Failure9,
		Failure10,
		InProgress = 200,
		NotSupported,
		Exception = -100
	}

	public interface ITcpProtocol
	{
		void SetVersion(string softwareVersion, string firmwareVersion);
		string GetSoftwareVersion();
		string GetFirmwareVersion();
		string GetPreviewImageFileName();

		/// Command check
		bool IsCommandSupported(TcpCommandEnum command);
		/// <summary>
		/// Unlike IsCommandSupported, this takes a PrinterFeatureEnum and a flag to skip the
		/// version check.
		/// </summary>
		bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck);

		/// Command mapping
		TcpCommandEnum MapToInternalCommand(TcpCommandEnum originalCommand);

		/// Command Input
		byte[] GenerateInputCommand(TcpCommandEnum command, string[] parameters);

		/// Command output
		void ParseCommandOutput(TcpCommandEnum command, TcpRequest request,
			out TcpFtpCommandResultEnum resultType, out string[] results);

		/// UI message
		// We can't display the full command in case it contains password.
		string GenerateInputCommandUIMessage(TcpCommandEnum command, string[] parameters);
		/// <summary>
		/// Takes the same result type and results that ParseCommandOutput returns through its out
		/// parameters, so the log text for a reply can be built right after parsing it.
		/// </summary>
		string GenerateCommandOutputUIMessage(TcpCommandEnum command,
			TcpFtpCommandResultEnum resultType, string[] results);

		// Misc
		string GetPowerCyclePrompt();

		// alarm data
		AlarmLogItemData[] ParseAlarmData(string alarmData);
		/// <summary>
		/// Like ParseAlarmData, which returns AlarmLogItemData entries, this and GetAlarmLogString
		/// take the raw alarm string.
		/// </summary>
		bool IsAlarmDataOK(string alarmData);
		string GetAlarmLogString(string alarmDataProp);
	}
}
