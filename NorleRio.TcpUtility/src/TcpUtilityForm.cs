/*
 * Holds the defaults and the static settings fields of the form. LoadAppSettings overrides them
 * from the file, GetUIData refreshes them from the controls, and SaveAppSettings persists them.
 * Being static, they are shared by every instance of the form.
 */
namespace NorleRio.TcpUtility.TcpUtility
{
    /// <summary>
    /// Default value declare for this assembly
    /// </summary>
    public partial class TcpUtilityForm
    {
        #region Constant and Member Variables

        /// <summary>
        /// The group and TCP port defaults are used by the Set to Default buttons and as fallbacks
        /// when saved or typed values are invalid.
        /// </summary>
        private const string DEFAULT_PRINTER_GROUP_IP = "239.77.69.66";
        private const int DEFAULT_PRINTER_GROUP_PORT = 46810;
        private const int DEFAULT_PRINTER_TCP_PORT = 4000;

        private const string DEFAULT_DBSERVER_GROUP_IP = "239.77.69.66";
        private const int DEFAULT_DBSERVER_GROUP_PORT = 46811;
        private const int DEFAULT_DBSERVER_TCP_PORT = 4002;

        private const int DEFAULT_COMMAND_TIMEOUT = 10000;
        /// <summary>
        /// Lower bound applied to DB-server command timeouts in sendButton_Click.
        /// </summary>
        private const int DEFAULT_COMMAND_TIMEOUT_DBSERVER = 5000;

        /// <summary>
        /// The wrapper that marks a saved or typed command as hex. It is matched ignoring case.
        /// </summary>
        private static string HEXINPUT_PREFIX = @"HEX:[";
        private static string HEXINPUT_SUFFIX = @"]";

        /// <summary>
        /// File name relative to the exe folder.
        /// </summary>
        private static string APPSETTING_FILE = @"NorleRio.TcpUtility.Setting";

        /// <summary>
        /// The history caps passed to AddComboBoxRecentData. The file's SavedCommandCount and
        /// SavedIPCount values can override them.
        /// </summary>
        private static int _commandCountLimit = 200;
        private static int _ipCountLimit = 25;

        private static bool _showHexInLog = false;
        private static int _tcpTimeout = DEFAULT_COMMAND_TIMEOUT;
        /// <summary>
        /// Discovery timeout in milliseconds, clamped to 500–30,000 when loaded.
        /// </summary>
        private static int _groupUdpTimeout = 3000;
        /// <summary>
        /// When true, UpdateControlStatus enables the printer group address and port controls.
        /// </summary>
        private static bool _multicastEditable = false;

        private static string _printerGroupIP = DEFAULT_PRINTER_GROUP_IP;
        private static int _printerGroupPort = DEFAULT_PRINTER_GROUP_PORT;
        private static string _printerIPAddress = string.Empty;
        private static int _printerTcpPort = DEFAULT_PRINTER_TCP_PORT;
        private static string _printerNICAdapter = string.Empty;

        private static string _dbServerGroupIP = DEFAULT_DBSERVER_GROUP_IP;
        private static int _dbServerGroupPort = DEFAULT_DBSERVER_GROUP_PORT;
        private static string _dbServerIPAddress = string.Empty;
        private static int _dbServerTcpPort = DEFAULT_DBSERVER_TCP_PORT;
        private static string _dbServerNICAdapter = string.Empty;

        #endregion
    }
}
