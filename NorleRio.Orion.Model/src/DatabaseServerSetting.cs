/*
 * Holds the configuration of a database-driven print server and reads and writes it as an XML
 * setting file under a server folder. The configuration covers network endpoints, refresh
 * intervals, database column mappings, print-station targets and the rules for naming messages. A
 * new instance starts at defaults. InitializeServer then sets the folder and loads the file, and
 * SaveDatabaseServerSettingFile writes the values back. Static helpers parse and compose
 * backslash-separated node\message\printer names. Instance methods resolve which template a data
 * id prints: they fall back from a per-id mapper to a database column to a default template, then
 * pick one of the pipe-separated candidates by printer. A static LastDatabaseServerSetting
 * snapshot lets callers read a few values without opening the file again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using NorleRio.Orion.Utility;
using System.Net.NetworkInformation;
using System.Linq;

namespace NorleRio.Orion.Model
{
    public class DatabaseServerSetting
    {
        /// <summary>
        /// File name appended to the normalized server folder to form the main setting path; both
        /// static readers and the instance load and save use it.
        /// </summary>
        private const string DBSETTING_FILENAME = "DB.Setting";
        /// <summary>
        /// Bounds applied by LoadData to the loaded print bitmap refresh interval. A stored 5
        /// becomes 15 and a stored 4000 becomes 1800.
        /// </summary>
        public const int AutoUpdatePrintBitmapInterval_Min = 15; //Seconds
        public const int AutoUpdatePrintBitmapInterval_Max = 1800;
        /// <summary>
        /// Bounds for the status update interval, clamped the same way on load. The Reset default
        /// of 8 already lies inside them.
        /// </summary>
        public const int StatusUpdateInterval_Min = 5; //Seconds
        public const int StatusUpdateInterval_Max = 1800;
        /// <summary>
        /// Special MessageNameOnPrinter values, both matched without regard to case and both
        /// starting with a backslash. The template marker selects the template file name as the
        /// printer message name. The DB prefix marks a setting whose remaining text is a column
        /// name.
        /// </summary>
        public const string MESSAGE_NAME_TEMPLATE_NAME = "\\$Template Name$";
        public const string MESSAGE_NAME_DB_COLUMN_PREFIX = "\\$DB$";
        /// <summary>
        /// Column key read from a row's data when MessageNameOnPrinter is empty; the data id is the
        /// fallback if the column is absent.
        /// </summary>
        public const string DBFIELD_MESSAGE_NAME_ON_PRINTER = "_MESSAGE_NAME_";

        /// <summary>
        /// Process-wide snapshot that GetDatabaseServerSetting consults instead of reading the
        /// file. Callers assign it; nothing in this class sets it.
        /// </summary>
        private static DatabaseServerSetting _lastDatabaseServerSetting;
        public static DatabaseServerSetting LastDatabaseServerSetting
        {
            get { return _lastDatabaseServerSetting; }
            set { _lastDatabaseServerSetting = value; }
        }

        /// <summary>
        /// An empty value makes the GraphicFolder getter compute the Graphic subfolder of
        /// ServerFolder. Reset and LoadData store a computed path here, so the field is normally
        /// filled.
        /// </summary>
        private string _graphicFolder;
        /// <summary>
        /// Ordered station entries. The same list instance lives as long as the object, and every
        /// setter and loader clears and refills it instead of replacing it.
        /// </summary>
        private List<string> _printStationList = new List<string>();
        /// <summary>
        /// Owned data source, changed in place by Reset, LoadData, Copy and the DataSource setter;
        /// it is never swapped for another object.
        /// </summary>
        private DataSourceModel _dataSource = new DataSourceModel();
        /// <summary>
        /// Maps a data id to a template message name. LoadDataIdMessageMapper fills it from its own
        /// file, and Reset replaces it with an empty list.
        /// </summary>
        private PropertyList _dataIdMessageMapper;
        /// <summary>
        /// Temp folder path built on first use and unique per instance through a GUID. Reset clears
        /// it and Copy shares it.
        /// </summary>
        private string _cachedMessageFolder = null;

        private string _serverFolder;
        private string _defaultTemplateMessage;
        private bool _printDefaultForEmpty;

        private string _serverId;
        private string _networkInterfaceName;
        private string _mcastGroupIP;
        private int _mcastGroupPort;
        private int _tcpPort;
        private bool _printItOnSend;

        private int _statusUpdateInterval;
        private bool _autoUpdatePrintBitmap;
        private int _printBitmapUpdateInterval;

        private bool _logOperation;
        private bool _autoStartServer;

        private string _idColumn;
        private string _templateColumn;
        private string _qtyColumn;

        private bool _sendToPrintStation;
        private bool _sendToShadowPrinter;

        private bool _autoStartMonitoring;
        private bool _autoSendFontFile;

        private string _messageNameOnPrinter;
        /// <summary>
        /// Start index and length taken from the DataIDSpec entry. After Reset they are 0 and -1,
        /// and SaveData writes a spec only when the start is at least 0 and the length is positive.
        /// </summary>
        private int _dataIDSpecStartIndex;
        private int _dataIDSpecLength;

        /// <summary>
        /// Reset runs while ServerFolder is still null, so the graphic folder it stores is the bare
        /// string "Graphic" until LoadData runs Reset again with a folder set.
        /// </summary>
        public DatabaseServerSetting()
        {
            Reset();
        }

        /// <summary>
        /// Convenience overload that discards the id column and message name outputs and returns
        /// only the graphic folder and the empty-print flag.
        /// </summary>
        public static string GetDatabaseServerSetting(string dbServerFolder, out bool printDefaultForEmpty)
        {
            string _unused;
            string _unused2;
            return GetDatabaseServerSetting(dbServerFolder, out printDefaultForEmpty, out _unused, out _unused2);
        }

        /// <summary>
        /// Returns the graphic folder and fills three outputs. If a LastDatabaseServerSetting
        /// snapshot exists, the values come from it without touching disk. Otherwise the General
        /// and Database sections of the setting file are read. Any exception during that read is
        /// swallowed, and the outputs keep their defaults of false and empty strings.
        /// </summary>
        public static string GetDatabaseServerSetting(string dbServerFolder, out bool printDefaultForEmpty, out string idColumn, out string messageName)
        {
            printDefaultForEmpty = false;
            idColumn = String.Empty;
            messageName = String.Empty;
            string graphicFolder = null;
            if (LastDatabaseServerSetting != null)
            {
                // The snapshot's getter substitutes its own computed default when its field is
                // empty, so this value is never empty and the fallback below does not change it.
                graphicFolder = LastDatabaseServerSetting.GraphicFolder;
                printDefaultForEmpty = LastDatabaseServerSetting.PrintDefaultForEmpty;
                idColumn = LastDatabaseServerSetting.IdColumn;
                messageName = LastDatabaseServerSetting.MessageNameOnPrinter;
            }
            else
            {
                // Built from the folder passed in, not from any instance, so this static path can
                // run before any setting object exists.
                string settingFile = FileIOUtility.NormalizeFolderName(dbServerFolder) + DBSETTING_FILENAME;
                try
                {
                    if (File.Exists(settingFile))
                    {
                        XmlSetting settings = new XmlSetting();
                        settings.Load(settingFile, true);
                        PropertyList General = settings.GetItem("General");
                        if (General != null)
                        {
                            graphicFolder = General.GetProperty("GraphicFolder", String.Empty);
                            // The current value, false, is passed as the default, so a missing key
                            // leaves the flag false.
                            printDefaultForEmpty = General.GetBoolProperty("PrintDefaultForEmpty", printDefaultForEmpty);
                            messageName = General.GetProperty("MessageNameOnPrinter", String.Empty);
                        }
                        PropertyList Database = settings.GetItem("Database");
                        if (Database != null)
                        {
                            idColumn = Database.GetProperty("IDColumn", String.Empty);
                        }
                    }
                }
                catch { }
            }
            // Covers both a missing file and a file with no GraphicFolder entry or an empty one; a
            // swallowed read error also ends here.
            if (String.IsNullOrEmpty(graphicFolder)) graphicFolder = FileIOUtility.NormalizeFolderName(dbServerFolder) + @"Graphic";

            return graphicFolder;
        }

        /// <summary>
        /// Resolves the message name used on the printer for one row. An empty setting reads the
        /// _MESSAGE_NAME_ column, defaulting to the data id. A DB-prefixed setting reads the named
        /// column, and the template marker uses the template file name. Any other text is a pattern
        /// whose %TEMPLATE% and %DATAID% placeholders are replaced. For example, "Line1_%DATAID%"
        /// with data id "A7" gives "Line1_A7".
        /// </summary>
        public static string GenerateMessageNameOnPrinter(string messageNameSetting, string dataId, PropertyList dbData, string templateFileName)
        {
            string messageName = null;
            if (String.IsNullOrEmpty(messageNameSetting))
            {
                // Unlike the prefixed column branch, this read already falls back to the data id
                // inside the lookup.
                messageName = dbData.GetProperty(DatabaseServerSetting.DBFIELD_MESSAGE_NAME_ON_PRINTER, dataId);
            }
            else
            {
                // A prefix with no column name after it leaves messageName null, so the fallbacks
                // below pick the data id.
                if (messageNameSetting.StartsWith(MESSAGE_NAME_DB_COLUMN_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    string dbColumn = messageNameSetting.Substring(MESSAGE_NAME_DB_COLUMN_PREFIX.Length);
                    if (!String.IsNullOrEmpty(dbColumn))
                    {
                        messageName = dbData.GetProperty(dbColumn, null);
                    }
                }
                else if (messageNameSetting.Equals(MESSAGE_NAME_TEMPLATE_NAME, StringComparison.OrdinalIgnoreCase))
                {
                    messageName = templateFileName;
                }
                else
                {
                    // String.Replace matches exactly and is case-sensitive, so only upper-case
                    // placeholders are replaced; a null replacement value removes the placeholder.
                    messageName = messageNameSetting.Replace("%TEMPLATE%", templateFileName).Replace("%DATAID%", dataId);
                }
            }
            // Two-step fallback: an empty result becomes the data id, and if that is empty too,
            // the template file name. The result can still be null or empty when all three are.
            if (String.IsNullOrEmpty(messageName)) messageName = dataId;
            if (String.IsNullOrEmpty(messageName)) messageName = templateFileName;
            return messageName;
        }

        /// <summary>
        /// Reads only the AutoStartServer flag straight from the file and ignores any snapshot. A
        /// missing file, a missing section or any read error gives false.
        /// </summary>
        public static bool GetAutoStartServer(string dbServerFolder)
        {
            bool autoStartServer = false;
            string settingFile = FileIOUtility.NormalizeFolderName(dbServerFolder) + DBSETTING_FILENAME;
            try
            {
                if (File.Exists(settingFile))
                {
                    XmlSetting settings = new XmlSetting();
                    settings.Load(settingFile, true);
                    PropertyList General = settings.GetItem("General");
                    if (General != null)
                    {
                        autoStartServer = General.GetBoolProperty("AutoStartServer", false);
                    }
                }
            }
            catch { }

            return autoStartServer;
        }

        /// <summary>
        /// Splits a stored key of the form node\message\printer on backslashes and drops empty
        /// segments, so "N1\\Msg" parses like "N1\Msg". For example, "N1\Label\P2" gives node id
        /// N1, message Label and printer P2. Missing segments stay empty strings, and segments
        /// beyond the third are ignored.
        /// </summary>
        public static void ParseDataIdMessageName(string dataIdMessageName, out PrintNodeModel printNode, out string printNodeId, out string messageName, out string printerId)
        {
            printNode = null;
            printNodeId = String.Empty;
            messageName = String.Empty;
            printerId = String.Empty;

            if(!String.IsNullOrEmpty(dataIdMessageName))
            {
                string[] items = dataIdMessageName.Split(new char[] { '\\' }, 
                    StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0) printNodeId = items[0];
                if (items.Length > 1) messageName = items[1];
                if (items.Length > 2) printerId = items[2];

                if (!String.IsNullOrEmpty(printNodeId))
                {
                    // Looked up by id in the host's print node manager; printNode stays null when
                    // no id is present or the lookup finds nothing.
                    printNode = Host.PrintNodeManagerInstance.GetItem(printNodeId);
                }
            }
        }

        /// <summary>
        /// Turns an id-based key into display form by putting the node's name in place of its id.
        /// For example, "N1\Label" for a node named Line A gives "Line A\Label". Returns null when
        /// the node is unknown or the message segment is empty, and keeps the printer segment only
        /// when one exists.
        /// </summary>
        public static string GetFriendlyDataIdMessageName(string dataIdMessageName)
        {
            string messageName = null;

            PrintNodeModel printNode;
            string printNodeId;
            string printMessageName;
            string printerId;
            DatabaseServerSetting.ParseDataIdMessageName(dataIdMessageName,
                out printNode, out printNodeId, out printMessageName, out printerId);
            if(printNode != null && !String.IsNullOrEmpty(printMessageName))
            {
                if (String.IsNullOrEmpty(printerId))
                    messageName = String.Format("{0}\\{1}", printNode.Name, printMessageName);
                else messageName = String.Format("{0}\\{1}\\{2}", 
                    printNode.Name, printMessageName, printerId);
            }
            
            return messageName;
        }

        /// <summary>
        /// Parses one entry as stored in a database template column, where the node is given by
        /// name rather than id. With two or more segments, the first segment, trimmed, is looked up
        /// by name and the second becomes the message without trimming. With a single segment, the
        /// whole input, trimmed, becomes the message and printNode stays null.
        /// </summary>
        public static void ParseDBTemplateMessageName(string templateMessageName, out PrintNodeModel printNode, out string messageName)
        {
            printNode = null;
            messageName = String.Empty;

            if(!String.IsNullOrEmpty(templateMessageName))
            {
                string[] items = templateMessageName.Split(new char[] { '\\' },
                    StringSplitOptions.RemoveEmptyEntries);
                if (items.Length>1)
                {
                    string printNodeName = items[0].Trim();
                    // A name that matches no node leaves printNode null while the message is still
                    // set, so callers keep only the message part.
                    printNode = Host.PrintNodeManagerInstance.GetItemByName(printNodeName);
                    messageName = items[1];
                }
                else
                {
                    messageName = templateMessageName.Trim();
                }
            }
        }

        /// <summary>
        /// Converts a pipe-separated list of name-based entries into id-based node\message entries
        /// joined by the first separator. Blank entries are skipped. Entries whose node name is not
        /// found keep only their message. For example, "Line A\Lbl1|Lbl2" with Line A having id N1
        /// gives "N1\Lbl1|Lbl2".
        /// </summary>
        public static string DBTemplateMessageNameToPrintNodeMessage(string templateMessageName)
        {
            StringBuilder builder = new StringBuilder();
            
            if(!String.IsNullOrEmpty(templateMessageName))
            {
                PrintNodeModel printNode;
                string messageName;
                string[] messageNames = templateMessageName.Split(MultiTemplateSeparator, StringSplitOptions.RemoveEmptyEntries);
                foreach(string name in messageNames)
                {
                    if(!String.IsNullOrEmpty(name.Trim()))
                    {
                        ParseDBTemplateMessageName(name, out printNode, out messageName);
                        // The separator goes only between written entries, so the result never
                        // starts or ends with a pipe.
                        if (builder.Length > 0) builder.Append(MultiTemplateSeparator[0]);
                        if (printNode != null)
                        {
                            builder.Append(printNode.Id + "\\" + messageName);
                        }
                        else
                        {
                            builder.Append(messageName);
                        }
                    }
                }
            }
            
            return builder.ToString();
        }

        /// <summary>
        /// Succeeds only when splitting on backslash or forward slash gives exactly two parts.
        /// Empty parts are kept here, so "N1\\Lbl" yields three parts and returns false. On failure
        /// both outputs stay null. The input must be non-null.
        /// </summary>
        public static bool SplitMessageFileToPrintNodeAndTempalte(string templateFullName, out string printNodeId, out string templateName)
        {
            printNodeId = null;
            templateName = null;
            string[] items = templateFullName.Split(new char[] { '\\', '/' });
            if(items.Length == 2)
            {
                printNodeId = items[0].Trim();
                templateName = items[1].Trim();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// The setter is private: only InitializeServer, with a normalized folder, and Copy assign
        /// it.
        /// </summary>
        public string ServerFolder
        {
            get { return _serverFolder; }
            private set { _serverFolder = value; }
        }

        /// <summary>
        /// The getter never returns empty. With no stored folder it computes the Graphic subfolder
        /// of ServerFolder at each read.
        /// </summary>
        public string GraphicFolder
        {
            get
            {
                if (String.IsNullOrEmpty(_graphicFolder))
                    return GetDefaultGraphicFolder();
                else return _graphicFolder;
            }
            set { _graphicFolder = value; }
        }

        public string DefaultTemplateMessage
        {
            get { return _defaultTemplateMessage; }
            set { _defaultTemplateMessage = value; }
        }

        public bool PrintDefaultForEmpty
        {
            get { return _printDefaultForEmpty; }
            set { _printDefaultForEmpty = value; }
        }

        public string ServerID
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        public string ServerNIC
        {
            get { return _networkInterfaceName; }
            set { _networkInterfaceName = value; }
        }

        public string MulticastGroupIP
        {
            get { return _mcastGroupIP; }
            set { _mcastGroupIP = value; }
        }

        public int MulticastGroupPort
        {
            get { return _mcastGroupPort; }
            set { _mcastGroupPort = value; }
        }

        public int TcpPort
        {
            get { return _tcpPort; }
            set { _tcpPort = value; }
        }

        public bool PrintItOnSend
        {
            get { return _printItOnSend; }
            set { _printItOnSend = value; }
        }

        public int StatusUpdateInterval
        {
            get { return _statusUpdateInterval; }
            set { _statusUpdateInterval = value; }
        }

        public bool AutoUpdatePrintBitmap
        {
            get { return _autoUpdatePrintBitmap; }
            set { _autoUpdatePrintBitmap = value; }
        }

        public int PrintBitmapUpdateInterval
        {
            get { return _printBitmapUpdateInterval; }
            set { _printBitmapUpdateInterval = value; }
        }

        public bool LogOperation
        {
            get { return _logOperation; }
            set { _logOperation = value; }
        }
        
        public bool AutoStartServer
        {
            get { return _autoStartServer; }
            set { _autoStartServer = value; }
        }

        public string IdColumn
        {
            get { return _idColumn; }
            set { _idColumn = value; }
        }

        public string TemplateColumn
        {
            get { return _templateColumn; }
            set { _templateColumn = value; }
        }

        public string QtyColumn
        {
            get { return _qtyColumn; }
            set { _qtyColumn = value; }
        }

        public bool SendToPrintStation
        {
            get { return _sendToPrintStation; }
            set { _sendToPrintStation = value; }
        }

        public bool SendToShadowPrinter
        {
            get { return _sendToShadowPrinter; }
            set { _sendToShadowPrinter = value; }
        }

        public bool AutoStartMonitoring
        {
            get { return _autoStartMonitoring; }
            set { _autoStartMonitoring = value; }
        }

        public bool AutoSendFontFile
        {
            get { return _autoSendFontFile; }
            set { _autoSendFontFile = value; }
        }

        public string MessageNameOnPrinter
        {
            get { return _messageNameOnPrinter; }
            set { _messageNameOnPrinter = value; }
        }

        public int DataIDSpecStartIndex
        {
            get { return _dataIDSpecStartIndex; }
            set { _dataIDSpecStartIndex = value; }
        }

        public int DataIDSpecLength
        {
            get { return _dataIDSpecLength; }
            set { _dataIDSpecLength = value; }
        }

        /// <summary>
        /// The getter returns the live list, so changes a caller makes through it alter this
        /// setting directly. The setter copies the given items into the existing list.
        /// </summary>
        public IList<string> PrintStationList
        {
            get
            {
                return _printStationList;
            }
            set
            {
                _printStationList.Clear();
                _printStationList.AddRange(value);
            }
        }

        /// <summary>
        /// Replaces the list with the comma-separated entries. Empty entries are skipped but none
        /// are trimmed, so "a, b" yields "a" and " b". The string must be non-null.
        /// </summary>
        public void ParsePrintStations(string printStationString)
        {
            _printStationList.Clear();

            string[] items = printStationString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in items)
            {
                _printStationList.Add(item);
            }
        }

        /// <summary>
        /// Inverse of ParsePrintStations: joins the entries with bare commas for SaveData.
        /// </summary>
        private string GeneratePrintStations()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string ip in _printStationList)
            {
                if (sb.Length > 0) sb.Append(",");
                sb.Append(ip);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the owned data source only when it holds at least one property and yields a
        /// database helper. Otherwise it returns null, which callers can treat as not configured.
        /// </summary>
        public DataSourceModel DataSource
        {
            get
            {
                if (_dataSource.Properties.Properties.Count > 0
                && _dataSource.GetDBHelper() != null)
                    return _dataSource;
                else return null;
            }
            set
            {
                // Null resets the owned instance. Any other value is applied through
                // CopyProperties onto the owned object, which stays the same instance.
                if (value == null) _dataSource.Reset();
                else _dataSource.CopyProperties(value);
            }
        }

        /// <summary>
        /// Read-only view of the id-to-template map; Reset and LoadDataIdMessageMapper replace it.
        /// </summary>
        public PropertyList DataIdMessageMapper
        {
            get { return _dataIdMessageMapper; }
        }

        /// <summary>
        /// Must run before loading, saving or building file names, because they all prefix
        /// ServerFolder. When the setting file is absent, the construction defaults remain. The
        /// data-id mapper is not loaded here and needs its own LoadDataIdMessageMapper call.
        /// </summary>
        public void InitializeServer(string serverFolder)
        {
            ServerFolder = FileIOUtility.NormalizeFolderName(serverFolder);
            LoadDatabaseServerSettingFile();
        }

        /// <summary>
        /// Restores every field to its default. PrintItOnSend comes from host-wide settings rather
        /// than a constant. The graphic folder is computed from the current ServerFolder and
        /// stored, so later folder changes do not move it. Clearing the cached folder means a new
        /// GUID folder is made on next use. LoadData calls this first, so any key missing from the
        /// file gets these values.
        /// </summary>
        public void Reset()
        {
            ServerID = "DB Server";
            GraphicFolder = GetDefaultGraphicFolder();
            ServerNIC = String.Empty;
            MulticastGroupIP = "239.77.69.66";
            MulticastGroupPort = 46811;
            TcpPort = 4002;
            PrintItOnSend = Host.Settings.DBServerPrintItOnSend;
            LogOperation = true;
            DefaultTemplateMessage = String.Empty;
            PrintDefaultForEmpty = false;
            AutoStartServer = false;
            StatusUpdateInterval = 8; // Default to 8 seconds
            AutoUpdatePrintBitmap = false;
            PrintBitmapUpdateInterval = 30;
            IdColumn = String.Empty;
            TemplateColumn = String.Empty;
            QtyColumn = String.Empty;
            DataIDSpecStartIndex = 0;
            DataIDSpecLength = -1;
            SendToPrintStation = false;
            SendToShadowPrinter = false;
            AutoStartMonitoring = false;
            AutoSendFontFile = false;
            MessageNameOnPrinter = String.Empty;
            _printStationList.Clear();
            _dataSource.Reset();
            _dataIdMessageMapper = new PropertyList();
            _cachedMessageFolder = null;
        }

        /// <summary>
        /// Treats null and empty lists as equal, then compares element by element in order with the
        /// given comparison. The same stations in a different order therefore count as a change.
        /// </summary>
        private bool IsSameStringList(IList<string> a, IList<string> b, StringComparison comparisonType)
        {
            if ((a == null || a.Count == 0) && (b == null || b.Count == 0))
                return true;
            else if (a == null || b == null) return false;
            else if (a.Count != b.Count) return false;
            else
            {
                for (int i = 0; i < a.Count; i++)
                {
                    // Calls Equals on each element of a, so elements of a must be non-null.
                    if (!a[i].Equals(b[i], comparisonType)) return false;
                }

                return true;
            }
        }

        /// <summary>
        /// True when any stored setting differs from the other instance. ServerID, ServerNIC,
        /// GraphicFolder and the three column names compare without regard to case, while the
        /// multicast IP, default template and message name compare exactly. ServerFolder and the
        /// data-id mapper are not compared.
        /// </summary>
        public bool IsServerSettingChanged(DatabaseServerSetting setting)
        {
            // Equals is called on this instance's strings, so ServerID, ServerNIC and
            // GraphicFolder here must be non-null.
            if(!ServerID.Equals(setting.ServerID, StringComparison.OrdinalIgnoreCase)
                || !ServerNIC.Equals(setting.ServerNIC, StringComparison.OrdinalIgnoreCase)
                || MulticastGroupIP != setting.MulticastGroupIP
                || MulticastGroupPort != setting.MulticastGroupPort
                || TcpPort != setting.TcpPort
                || PrintItOnSend != setting.PrintItOnSend
                || LogOperation != setting.LogOperation
                || DefaultTemplateMessage != setting.DefaultTemplateMessage
                || PrintDefaultForEmpty != setting.PrintDefaultForEmpty
                || AutoStartServer != setting.AutoStartServer
                || StatusUpdateInterval != setting.StatusUpdateInterval
                || AutoUpdatePrintBitmap != setting.AutoUpdatePrintBitmap
                || PrintBitmapUpdateInterval != setting.PrintBitmapUpdateInterval
                || AutoSendFontFile != setting.AutoSendFontFile
                || MessageNameOnPrinter != setting.MessageNameOnPrinter
                || DataIDSpecStartIndex != setting.DataIDSpecStartIndex
                || PrintDefaultForEmpty != setting.PrintDefaultForEmpty
                || !GraphicFolder.Equals(setting.GraphicFolder, StringComparison.OrdinalIgnoreCase)
                || AutoStartMonitoring != setting.AutoStartMonitoring
                || DataIDSpecLength != setting.DataIDSpecLength)
            {
                return true;
            }
            else if (!IdColumn.Equals(setting.IdColumn, StringComparison.OrdinalIgnoreCase)) return true;
            else if (!TemplateColumn.Equals(setting.TemplateColumn, StringComparison.OrdinalIgnoreCase)) return true;
            else if (!QtyColumn.Equals(setting.QtyColumn, StringComparison.OrdinalIgnoreCase)) return true;
            else if (_dataSource.ConnectionString != setting._dataSource.ConnectionString) return true;
            else if (_dataSource.Table != setting._dataSource.Table) return true;
            else if (!_dataSource.Properties.ContainsSameProperties(setting._dataSource.Properties))
                return true;
            else if (SendToPrintStation != setting.SendToPrintStation
                || !IsSameStringList(PrintStationList, setting.PrintStationList, StringComparison.OrdinalIgnoreCase))
                return true;
            else if (SendToShadowPrinter != setting.SendToShadowPrinter) return true;
            else if (AutoStartMonitoring != setting.AutoStartMonitoring) return true;
            else return false;
        }

        /// <summary>
        /// Copies every setting field and the station list from another instance and applies its
        /// data source through CopyProperties. The data-id mapper is not copied, so this instance
        /// keeps its own. The cached folder path is shared afterwards, so ClearCachedMessageFiles
        /// on either instance deletes the same folder.
        /// </summary>
        public void Copy(DatabaseServerSetting setting)
        {
            ServerID = setting.ServerID;
            ServerNIC = setting.ServerNIC;
            ServerFolder = setting.ServerFolder;
            // Read through the getter, so a source with no stored folder gives this instance an
            // explicit computed path based on the source's ServerFolder.
            GraphicFolder = setting.GraphicFolder;
            MulticastGroupIP = setting.MulticastGroupIP;
            MulticastGroupPort = setting.MulticastGroupPort;
            TcpPort = setting.TcpPort;
            PrintItOnSend = setting.PrintItOnSend;
            LogOperation = setting.LogOperation;
            DefaultTemplateMessage = setting.DefaultTemplateMessage;
            PrintDefaultForEmpty = setting.PrintDefaultForEmpty;
            AutoStartServer = setting.AutoStartServer;
            StatusUpdateInterval = setting.StatusUpdateInterval;
            AutoUpdatePrintBitmap = setting.AutoUpdatePrintBitmap;
            PrintBitmapUpdateInterval = setting.PrintBitmapUpdateInterval;
            IdColumn = setting.IdColumn;
            TemplateColumn = setting.TemplateColumn;
            QtyColumn = setting.QtyColumn;
            SendToPrintStation = setting.SendToPrintStation;
            SendToShadowPrinter = setting.SendToShadowPrinter;
            AutoStartMonitoring = setting.AutoStartMonitoring;
            AutoSendFontFile = setting.AutoSendFontFile;
            MessageNameOnPrinter = setting.MessageNameOnPrinter;
            DataIDSpecStartIndex = setting.DataIDSpecStartIndex;
            DataIDSpecLength = setting.DataIDSpecLength;
            _printStationList.Clear();
            _printStationList.AddRange(setting.PrintStationList);
            _dataSource.CopyProperties(setting._dataSource);
            _cachedMessageFolder = setting._cachedMessageFolder;
        }

        /// <summary>
        /// A null or empty setting counts as the data-id choice for the message name.
        /// </summary>
        public static bool IsDataIDAsMessageName(string name)
        {
            return String.IsNullOrEmpty(name);
        }

        /// <summary>
        /// Case-insensitive match against the template marker; the name must be non-null.
        /// </summary>
        public static bool IsTemplateNameAsMessageName(string name)
        {
            return name.Equals(DatabaseServerSetting.MESSAGE_NAME_TEMPLATE_NAME, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// On a prefix match, returns true and outputs the text after the prefix, which may be
        /// empty; for example "\$DB$Lot" gives "Lot". Otherwise it returns false with an empty
        /// column. The name must be non-null.
        /// </summary>
        public static bool IsDBColumnAsMessageName(string name, out string dbColumn)
        {
            dbColumn = String.Empty;

            if(name.StartsWith(MESSAGE_NAME_DB_COLUMN_PREFIX, StringComparison.OrdinalIgnoreCase))
            {
                dbColumn = name.Substring(MESSAGE_NAME_DB_COLUMN_PREFIX.Length);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inverse of IsDBColumnAsMessageName: adds the prefix so a column choice can be stored in
        /// MessageNameOnPrinter.
        /// </summary>
        public static string GenerateDBColumnMessageName(string dbColumn)
        {
            return MESSAGE_NAME_DB_COLUMN_PREFIX + dbColumn;
        }

        public bool IsDataIDAsMessageName()
        {
            return IsDataIDAsMessageName(this.MessageNameOnPrinter);
        }

        public bool IsTemplateNameMessageName()
        {
            return IsTemplateNameAsMessageName(this.MessageNameOnPrinter);
        }

        /// <summary>
        /// Returns the column after the prefix, or an empty string when MessageNameOnPrinter is not
        /// a column setting.
        /// </summary>
        public string GetDBColumnMessageName()
        {
            string name;

            IsDBColumnAsMessageName(this.MessageNameOnPrinter, out name);

            return name;
        }

        /// <summary>
        /// Built on first use as a GUID-named subfolder of DBMessageCache in the host temp folder.
        /// The trailing backslash lets file names be appended directly. The folder is not created
        /// here; ClearCachedMessageFiles with recreate does that.
        /// </summary>
        private string GetCachedMessageFolder()
        {
            if (String.IsNullOrEmpty(_cachedMessageFolder))
            {
                _cachedMessageFolder = Host.TempFolder
                    + @"DBMessageCache\"
                    + GeneralUtility.GenerateGUID() + @"\";
            }

            return _cachedMessageFolder;
        }

        private string GetDatabaseServerSettingFile()
        {
            return ServerFolder + DBSETTING_FILENAME;
        }

        private string GetDataIdMessageMapperSettingFile()
        {
            return ServerFolder + @"DataIdMessage.Setting";
        }

        private string GetDefaultGraphicFolder()
        {
            return ServerFolder + "Graphic";
        }

        public string GetJobFileWatcherSettingFile()
        {
            return ServerFolder + @"JobFileWatcher.Setting";
        }

        /// <summary>
        /// Parameter file for one data id, named from the same sanitized id as its message file.
        /// </summary>
        public string GetDataParamFileName(string dataId)
        {
            return String.Format("{0}{1}.setting", 
                GetCachedMessageFolder(), GetValidDataIDAsFileName(dataId));
        }

        /// <summary>
        /// Shared sanitizer, so the parameter file and the message files for one id use the same
        /// base name.
        /// </summary>
        public static string GetValidDataIDAsFileName(string dataId)
        {
            return FileIOUtility.ValidatePathName(dataId, 64, '_');
        }        
                
        /// <summary>
        /// Passes an empty printer id, giving the name form used for the data id alone.
        /// </summary>
        public string GetDataMessageFileName(string dataId)
        {
            return GetDataMessageFileNameForPrinter(dataId, String.Empty);
        }

        /// <summary>
        /// Composed as cache folder, sanitized id, a dot, sanitized printer id and ".orion". For
        /// example, data id A7 and printer P2 give A7.P2.orion in the cache folder.
        /// </summary>
        public string GetDataMessageFileNameForPrinter(string dataId, string printerId)
        {
            return String.Format("{0}{1}.{2}{3}", GetCachedMessageFolder(),
                GetValidDataIDAsFileName(dataId),
                FileIOUtility.ValidatePathName(printerId, 0, '_'), ".orion");
        }

        /// <summary>
        /// Deletes the whole cache folder. With recreate it is created again, empty, at the same
        /// path. The cached path is kept either way, so later file names still point into it.
        /// </summary>
        public void ClearCachedMessageFiles(bool recreate)
        {
            string folder = GetCachedMessageFolder();
            FileIOUtility.DeleteFolder(folder);
            if (recreate)
            {
                FileIOUtility.CreateFolder(folder);
            }
        }

        /// <summary>
        /// Overload that discards which source supplied the template.
        /// </summary>
        public string GetDataIdMappedTemplateMessageName(string dataId, PropertyList dbData, string printerId)
        {
            TemplateSourceEnum source;
            return GetDataIdMappedTemplateMessageName(dataId, dbData, printerId, out source);
        }

        /// <summary>
        /// Reads the template name from the row's TemplateColumn only when both the column setting
        /// and row data are present, then defers to the string overload.
        /// </summary>
        public string GetDataIdMappedTemplateMessageName(string dataId, PropertyList dbData, string printerId, out TemplateSourceEnum source)
        {
            string templateNameFromDB = String.Empty;
            if (!String.IsNullOrEmpty(TemplateColumn) && dbData != null)
            {
                templateNameFromDB = dbData.GetProperty(TemplateColumn, String.Empty);
            }

            return GetDataIdMappedTemplateMessageName(dataId, templateNameFromDB, printerId, out source);
        }

        public string GetDataIdMappedTemplateMessageName(string dataId, string templateNameFromDB, string printerId)
        {
            TemplateSourceEnum source;
            return GetDataIdMappedTemplateMessageName(dataId, templateNameFromDB, printerId, out source);
        }

        /// <summary>
        /// Picks a template message for a data id in priority order: the user mapping for the id,
        /// then the row's template column converted to id form, then DefaultTemplateMessage. source
        /// reports which of these gave a non-empty value, or Unknown. With a printer id, the chosen
        /// value is split on pipes and one entry is picked by printer match. Without one, the whole
        /// value, possibly several entries, is returned.
        /// </summary>
        public string GetDataIdMappedTemplateMessageName(string dataId, string templateNameFromDB, string printerId, out TemplateSourceEnum source)
        {
            source = TemplateSourceEnum.Unknown;

            string templateMessageName = String.Empty;
            if (_dataIdMessageMapper != null)
            {
                templateMessageName = _dataIdMessageMapper.GetProperty(dataId, String.Empty);
                if (!String.IsNullOrEmpty(templateMessageName))
                {
                    source = TemplateSourceEnum.UserSelection;
                }
            }

            if (String.IsNullOrEmpty(templateMessageName))
            {
                if (!String.IsNullOrEmpty(templateNameFromDB))
                {
                    // Converts node names to ids so the entries can later be split and looked up
                    // by id in the matching passes.
                    templateMessageName = DBTemplateMessageNameToPrintNodeMessage(templateNameFromDB);
                    if (!String.IsNullOrEmpty(templateMessageName))
                    {
                        source = TemplateSourceEnum.DatabaseTemplateColumn;
                    }
                }
            }

            if (String.IsNullOrEmpty(templateMessageName))
            {
                templateMessageName = DefaultTemplateMessage;
                if (!String.IsNullOrEmpty(templateMessageName))
                {
                    source = TemplateSourceEnum.DefaultTemplate;
                }
            }

            //Get printer type
            if (!String.IsNullOrEmpty(templateMessageName)
                && !String.IsNullOrEmpty(printerId))
            {
                // The result is cleared so that only a matched entry or the first entry survives.
                // A value made only of pipes leaves no entries and returns empty.
                string[] messageNames = templateMessageName.Split(MultiTemplateSeparator, StringSplitOptions.RemoveEmptyEntries);
                templateMessageName = String.Empty;
                PrinterModel printer = Host.PrinterManagerInstance.GetItem(printerId);

                // With a single entry the matching passes are skipped and that entry is taken
                // below.
                if (messageNames.Length > 1)
                {
                    string printNodeId;
                    string templateName;

                    //Find the printer with same id
                    foreach (string messageName in messageNames)
                    {
                        string msgToTest = messageName;
                        // Entries that are not exactly node\template are skipped by every pass,
                        // such as a message whose node name could not be resolved.
                        if (SplitMessageFileToPrintNodeAndTempalte(msgToTest, out printNodeId, out templateName))
                        {
                            PrintNodeModel printNode = Host.PrintNodeManagerInstance.GetItem(printNodeId);
                            // Strongest match: the entry's node already uses this exact printer,
                            // and the first such entry in list order wins.
                            if (printNode != null && printNode.IsPrinterInUse(printerId))
                            {
                                templateMessageName = msgToTest;
                                break;
                            }
                        }
                    }

                    //Find the printer with same printhead type
                    if (String.IsNullOrEmpty(templateMessageName))
                    {
                        foreach (string messageName in messageNames)
                        {
                            string msgToTest = messageName;
                            if (SplitMessageFileToPrintNodeAndTempalte(msgToTest, out printNodeId, out templateName))
                            {
                                PrintNodeModel printNode = Host.PrintNodeManagerInstance.GetItem(printNodeId);
                                if (printNode != null)
                                {
                                    foreach (PrinterModel pt in printNode.GetPrinters())
                                    {
                                        // Compares the print head type of the first head on the
                                        // target printer with that of the first head on each
                                        // printer of the entry's node. The break leaves only the
                                        // printer loop, so later entries are still tested and the
                                        // last matching entry is the one kept.
                                        if (Host.PrintheadTypeManagerInstance.IsSamePrintheadTypeId(printer.Printheads[0].PrintheadTypeId,
                                            pt.Printheads[0].PrintheadTypeId))
                                        {
                                            templateMessageName = msgToTest;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Find the printer with same printer type
                    if (String.IsNullOrEmpty(templateMessageName))
                    {
                        foreach (string messageName in messageNames)
                        {
                            string msgToTest = messageName;
                            if (SplitMessageFileToPrintNodeAndTempalte(msgToTest, out printNodeId, out templateName))
                            {
                                PrintNodeModel printNode = Host.PrintNodeManagerInstance.GetItem(printNodeId);
                                if (printNode != null)
                                {
                                    foreach (PrinterModel pt in printNode.GetPrinters())
                                    {
                                        // Same loop shape as the print head pass, with
                                        // PrinterTypeMatch given true and 0. The next pass repeats
                                        // it with false, which its comment describes as a series
                                        // match. Here too, the last matching entry is kept.
                                        if (PrinterModel.PrinterTypeMatch(printer, pt, true, 0))
                                        {
                                            templateMessageName = msgToTest;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Find the printer with same printer series
                    if (String.IsNullOrEmpty(templateMessageName))
                    {
                        foreach (string messageName in messageNames)
                        {
                            string msgToTest = messageName;
                            if (SplitMessageFileToPrintNodeAndTempalte(msgToTest, out printNodeId, out templateName))
                            {
                                PrintNodeModel printNode = Host.PrintNodeManagerInstance.GetItem(printNodeId);
                                if (printNode != null)
                                {
                                    foreach (PrinterModel pt in printNode.GetPrinters())
                                    {
                                        if (PrinterModel.PrinterTypeMatch(printer, pt, false, 0))
                                        {
                                            templateMessageName = msgToTest;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Just take the first one
                if (String.IsNullOrEmpty(templateMessageName) 
                    && messageNames.Length >= 1)
                {
                    // Used when no pass matched or when there was only one entry.
                    templateMessageName = messageNames[0];
                }
            }

            return templateMessageName;
        }

        /// <summary>
        /// Same priority order as the string overload but with no printer-based choice among
        /// several entries. The template column is read only when no user mapping exists.
        /// </summary>
        public string GetDataIdMappedTemplateMessageName_obsolete(string dataId, PropertyList dbData, out TemplateSourceEnum source)
        {
            source = TemplateSourceEnum.Unknown;

            string templateMessageName = String.Empty;
            if (_dataIdMessageMapper != null)
            {
                templateMessageName = _dataIdMessageMapper.GetProperty(dataId, String.Empty);
                if (!String.IsNullOrEmpty(templateMessageName))
                {
                    source = TemplateSourceEnum.UserSelection;
                }
            }

            if (String.IsNullOrEmpty(templateMessageName))
            {
                if (!String.IsNullOrEmpty(TemplateColumn) && dbData != null)
                {
                    string templateNameFromDB = dbData.GetProperty(TemplateColumn, String.Empty);
                    templateMessageName = DBTemplateMessageNameToPrintNodeMessage(templateNameFromDB);
                    if (!String.IsNullOrEmpty(templateMessageName))
                    {
                        source = TemplateSourceEnum.DatabaseTemplateColumn;
                    }
                }
            }

            if (String.IsNullOrEmpty(templateMessageName))
            {
                templateMessageName = DefaultTemplateMessage;
                if (!String.IsNullOrEmpty(templateMessageName))
                {
                    source = TemplateSourceEnum.DefaultTemplate;
                }
            }

            return templateMessageName;
        }

        /// <summary>
        /// A missing file is not an error; the current values stay as they are.
        /// </summary>
        private void LoadDatabaseServerSettingFile()
        {
            string settingFile = GetDatabaseServerSettingFile();
            if (File.Exists(settingFile))
            {
                LoadData(settingFile);
            }
        }

        /// <summary>
        /// Always writes, whether or not anything changed; SaveData first merges with any existing
        /// file.
        /// </summary>
        public void SaveDatabaseServerSettingFile()
        {
            string settingFile = GetDatabaseServerSettingFile();
            SaveData(settingFile);
        }

        /// <summary>
        /// Loads the General section of DataIdMessage.Setting as the id-to-template map. When the
        /// file is absent, the current map is kept. When the file lacks that section, the map
        /// becomes an empty list, so it is never left null.
        /// </summary>
        public void LoadDataIdMessageMapper()
        {
            string settingFile = GetDataIdMessageMapperSettingFile();
            if (File.Exists(settingFile))
            {
                XmlSetting settings = new XmlSetting();
                settings.Load(settingFile, false);
                _dataIdMessageMapper = settings.GetItem("General");
            }

            if (_dataIdMessageMapper == null)
            {
                _dataIdMessageMapper = new PropertyList();
            }
        }

        /// <summary>
        /// Reset comes first so any key absent from the file takes its default, because most reads
        /// below pass the current value as their fallback.
        /// </summary>
        private void LoadData(string settingFile)
        {
            Reset();

            XmlSetting settings = new XmlSetting();
            if (File.Exists(settingFile))
            {
                settings.Load(settingFile, true);
            }

            PropertyList General = settings.GetItem("General");
            if (General != null)
            {
                ServerID = General.GetProperty("ServerID", this.ServerID);
                ServerNIC = General.GetProperty("ServerNIC", this.ServerNIC);
                MulticastGroupIP = General.GetProperty("MulticastIP", this.MulticastGroupIP);
                MulticastGroupPort = General.GetIntProperty("MulticastPort", this.MulticastGroupPort);
                TcpPort = General.GetIntProperty("TcpPort", this.TcpPort);
                StatusUpdateInterval = General.GetIntProperty("StatusUpdateInterval", this.StatusUpdateInterval);
                // Clamped after reading; a stored 2 becomes 5 and a stored 3600 becomes 1800.
                if (StatusUpdateInterval < StatusUpdateInterval_Min) StatusUpdateInterval = StatusUpdateInterval_Min;
                if (StatusUpdateInterval > StatusUpdateInterval_Max) StatusUpdateInterval = StatusUpdateInterval_Max;
                PrintBitmapUpdateInterval = General.GetIntProperty("PrintBitmapUpdateInterval", PrintBitmapUpdateInterval);
                if (PrintBitmapUpdateInterval < AutoUpdatePrintBitmapInterval_Min) PrintBitmapUpdateInterval = AutoUpdatePrintBitmapInterval_Min;
                if (PrintBitmapUpdateInterval > AutoUpdatePrintBitmapInterval_Max) PrintBitmapUpdateInterval = AutoUpdatePrintBitmapInterval_Max;
                AutoUpdatePrintBitmap = General.GetBoolProperty("AutoUpdatePrintBitmap", AutoUpdatePrintBitmap);
                AutoStartServer = General.GetBoolProperty("AutoStartServer", AutoStartServer);
                LogOperation = General.GetBoolProperty("LogCommunication", LogOperation);
                // These two fall back to constants rather than current values, which match the
                // Reset defaults.
                DefaultTemplateMessage = General.GetProperty("DefaultTemplate", String.Empty);
                PrintDefaultForEmpty = General.GetBoolProperty("PrintDefaultForEmpty", false);
                // Using the getter as the fallback stores the computed default path explicitly
                // when the file has no entry.
                GraphicFolder = General.GetProperty("GraphicFolder", this.GraphicFolder);
                AutoStartMonitoring = General.GetBoolProperty("AutoStartMonitoring", this.AutoStartMonitoring);
                AutoSendFontFile = General.GetBoolProperty("AutoSendFontFile", this.AutoSendFontFile);
                MessageNameOnPrinter = General.GetProperty("MessageNameOnPrinter", this.MessageNameOnPrinter);
                // Expected as "start,length"; for example "3,6" gives start 3 and length 6. Fewer
                // than two numbers leave the Reset values 0 and -1.
                string dataIDSpec = General.GetProperty("DataIDSpec", String.Empty);
                if (!String.IsNullOrEmpty(dataIDSpec))
                {
                    int[] intValues = GeneralUtility.DelimitedStringToIntArray(dataIDSpec, ",", 0);
                    if (intValues != null && intValues.Length>1)
                    {
                        DataIDSpecStartIndex = intValues[0];
                        DataIDSpecLength = intValues[1];
                    }
                }
            }

            PropertyList Database = settings.GetItem("Database");
            if (Database != null)
            {
                // The data source takes the whole Database section, then the id and template
                // column keys are removed from its property set so they live only in their own
                // fields. QtyColumn is not removed here.
                _dataSource.LoadData(Database);
                _dataSource.Properties.RemoveProperty("IDColumn");
                _dataSource.Properties.RemoveProperty("TemplateColumn");
                IdColumn = Database.GetProperty("IDColumn", String.Empty);
                TemplateColumn = Database.GetProperty("TemplateColumn", String.Empty);
                QtyColumn = Database.GetProperty("QtyColumn", String.Empty);
            }
            else
            {
                _dataSource.Reset();
                IdColumn = String.Empty;
                TemplateColumn = String.Empty;
                QtyColumn = String.Empty;
            }
            // A host-level switch overrides the file: with quantity columns disabled, any stored
            // column is dropped.
            if (!Host.Settings.EnableQtyColumn) QtyColumn = String.Empty;

            PropertyList PrintStationSupport = settings.GetItem("Print Station Support");
            if (PrintStationSupport != null)
            {
                SendToPrintStation = PrintStationSupport.GetBoolProperty("SendToPrintStation", SendToPrintStation);
                // Rebuilds the station list from the comma string that GeneratePrintStations
                // writes.
                ParsePrintStations(PrintStationSupport.GetProperty("PrintStations", String.Empty));
                SendToShadowPrinter = PrintStationSupport.GetBoolProperty("SendToShadowPrinter", SendToShadowPrinter);
            }
            else
            {
                SendToPrintStation = false;
                _printStationList.Clear();
                SendToShadowPrinter = false;
            }
        }

        /// <summary>
        /// Loads the existing file first, so sections and keys this class does not set are kept. A
        /// failing load is ignored and the file is rebuilt from this object's values alone.
        /// </summary>
        private void SaveData(string settingFile)
        {
            XmlSetting settings = new XmlSetting();
            if (File.Exists(settingFile))
            {
                try
                {
                    settings.Load(settingFile, true);
                }
                catch (Exception) { }
            }

            PropertyList General = settings.GetItem("General");
            if (General == null)
            {
                General = settings.AddItem("General");
            }
            General.SetProperty("ServerID", this.ServerID);
            General.SetProperty("ServerNIC", this.ServerNIC);
            General.SetProperty("MulticastIP", this.MulticastGroupIP);
            General.SetProperty("MulticastPort", this.MulticastGroupPort);
            General.SetProperty("TcpPort", this.TcpPort);
            General.SetProperty("StatusUpdateInterval", this.StatusUpdateInterval);
            General.SetProperty("PrintBitmapUpdateInterval", this.PrintBitmapUpdateInterval);
            General.SetProperty("AutoUpdatePrintBitmap", this.AutoUpdatePrintBitmap);
            General.SetProperty("AutoStartServer", this.AutoStartServer);
            General.SetProperty("LogCommunication", this.LogOperation);
            General.SetProperty("DefaultTemplate", this.DefaultTemplateMessage);
            General.SetProperty("PrintDefaultForEmpty", this.PrintDefaultForEmpty);
            // Writes the raw field rather than the getter.
            General.SetProperty("GraphicFolder", this._graphicFolder);
            General.SetProperty("AutoStartMonitoring", this.AutoStartMonitoring);
            General.SetProperty("AutoSendFontFile", this.AutoSendFontFile);
            General.SetProperty("MessageNameOnPrinter", this.MessageNameOnPrinter);
            string dataIDSpec = String.Empty;
            // Only a non-negative start with a positive length is written, so start 2 and length 5
            // give "2,5". Anything else stores an empty spec, which LoadData treats as no spec.
            if(DataIDSpecStartIndex>=0 && DataIDSpecLength>0)
            {
                dataIDSpec = DataIDSpecStartIndex + "," + DataIDSpecLength;
            }
            General.SetProperty("DataIDSpec", dataIDSpec);
            
            // The Database section is replaced outright rather than merged, so only what the data
            // source writes plus the three column keys remain.
            settings.RemoveItem("Database");
            PropertyList Database = _dataSource.SaveData();
            // Given the same section name, so it takes the place of the section removed above.
            Database.Id = "Database";
            Database.SetProperty("IDColumn", IdColumn);
            Database.SetProperty("TemplateColumn", TemplateColumn);
            Database.SetProperty("QtyColumn", QtyColumn);
            settings.AddItem(Database);

            PropertyList PrintStationSupport = settings.GetItem("Print Station Support");
            if (PrintStationSupport == null)
            {
                PrintStationSupport = settings.AddItem("Print Station Support");
            }
            PrintStationSupport.SetProperty("SendToPrintStation", SendToPrintStation);
            PrintStationSupport.SetProperty("PrintStations", GeneratePrintStations());
            PrintStationSupport.SetProperty("SendToShadowPrinter", SendToShadowPrinter);

            FileIOUtility.RenameToBakFile(settingFile);
            settings.Save(settingFile);
        }
        
        /// <summary>
        /// True only when a server folder, an id column, a known DBMS and a non-null connection
        /// string are all set; the template and quantity columns are optional for this check.
        /// </summary>
        public bool IsDataCompleted()
        {
            return  (!String.IsNullOrEmpty(ServerFolder)
                && !String.IsNullOrEmpty(IdColumn)
                && _dataSource.DBMS != DBMSTypeEnum.Unknown
                && _dataSource.ConnectionString != null);
        }

        /// <summary>
        /// Separator between alternative template entries in the mapper, the template column or the
        /// default template; its first element is also used when joining entries.
        /// </summary>
        public static char[] MultiTemplateSeparator = new char[] { '|' };

        /// <summary>
        /// Reports which source supplied the template in GetDataIdMappedTemplateMessageName.
        /// Unknown is -1, so the other values are 0, 1 and 2 in declared order.
        /// </summary>
        public enum TemplateSourceEnum
        {
            Unknown = -1,
            UserSelection,
            DatabaseTemplateColumn,
            DefaultTemplate,
        }
    }
}
