/*
 * Contract for one printer TCP protocol. A caller can record the software and firmware versions
 * and ask whether a command or feature is supported. It can map a command to its internal form,
 * build the input bytes and parse a TcpRequest's reply into a result type and strings, with UI
 * text for both directions. Alarm data arrives as a string, which can be checked and parsed into
 * AlarmLogItemData items.
 */
namespace NorleRio.Orion.Communication
{
    public interface ITcpProtocol
    {
        void SetVersion(string softwareVersion, string firmwareVersion);
        string GetSoftwareVersion();
        string GetFirmwareVersion();

        string GetPreviewImageFileName();

        bool IsCommandSupported(TcpCommandEnum command);
        bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck);

        TcpCommandEnum MapToInternalCommand(TcpCommandEnum originalCommand);

        byte[] GenerateInputCommand(TcpCommandEnum command, string[] parameters);

        /// <summary>
        /// The reply comes back through two out parameters, a result type and its strings.
        /// </summary>
        void ParseCommandOutput(TcpCommandEnum command, TcpRequest request, out TcpFtpCommandResultEnum resultType, out string[] results);

        string GenerateInputCommandUIMessage(TcpCommandEnum command, string[] parameters);

        /// <summary>
        /// Takes the resultType and results pair that ParseCommandOutput yields, so the two calls
        /// chain.
        /// </summary>
        string GenerateCommandOutputUIMessage(TcpCommandEnum command, TcpFtpCommandResultEnum resultType, string[] results);

        string GetPowerCyclePrompt();

        AlarmLogItemData[] ParseAlarmData(string alarmData);
        bool IsAlarmDataOK(string alarmData);

        string GetAlarmLogString(string alarmDataProp);
    }
}
