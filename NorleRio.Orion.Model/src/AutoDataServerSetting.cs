/*
 * Holds the settings of one auto-data server, stores them as an XML setting file in a server
 * folder, and keeps a separate history file of the record selection for each data source and
 * table. InitializeServer must run first: it sets ServerFolder, from which both file paths are
 * built, and then loads the setting file if one exists. LoadData resets every value to its
 * default, reads the General and Database sections through XmlSetting, pulls out-of-range values
 * back into range, and then parses the file again with XmlDocument to build the per-printer field
 * mappings from the third section. SaveData writes those same three sections in the same order.
 * IsServerSettingChanged and Copy compare and move the same values between two instances, and the
 * embedded DataSourceModel is owned by this object and is only ever updated in place.
 */
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace NorleRio.Orion.Model
{
    public class AutoDataServerSetting
    {
        /// <summary>PrintQuantityOption values: one print, the user's quantity, or a quantity column.</summary>
        public enum PrintQuantityOptions { Once = 1, Multiple = 2, Field = 3 }

        /// <summary>PrintModeOption values (print modes 1 to 3); mode 3 starts the selection again when it ends.</summary>
        public enum PrintModeOptions { SingleRecordRepeat = 1, Loop = 2, SequentialRepeat = 3 }

        /// <summary>
        /// Set only by InitializeServer and Copy. Both file paths are built by appending a file
        /// name straight onto this string.
        /// </summary>
        private string _serverFolder = null;
        private string _defaultMessage = null;
        private string _serverId = null;
        private string _serverNIC = null;
        private string _selectedRecords = null;
        private string _remainingSelectedRecords = null;
        /// <summary>
        /// Record count stored next to SelectedRecords. It is written to both the setting file and
        /// the history file.
        /// </summary>
        private int _totalSelectedRecords = 0;
        private int _totalRemainingSelectedRecords = 0;
        /// <summary>
        /// Kept between 1 and 3 by LoadData. A value of 3 with an empty PrintQuantityFieldValue
        /// falls back to 1.
        /// </summary>
        private int _printQuantityOption = 0;
        /// <summary>
        /// LoadData keeps this between 2 and 65535 and falls back to 2 outside that range.
        /// </summary>
        private int _printQuantityUserValue = 0;
        private string _printQuantityFieldValue = null;

        /// <summary>
        /// LoadData keeps this between 1 and 300 and falls back to 10 outside that range, while
        /// Reset starts it at 30.
        /// </summary>
        private int _statusUpdateInterval = 0;
        private bool _logOperation = false;
        private string _logFolder = null;
        private string _templateMessage = null;
        /// <summary>
        /// Filled only from the history file's TemplateMessage entry, so after LoadDatabaseHistory
        /// it holds the template that was recorded together with the last saved selection.
        /// </summary>
        private string _previousTemplateMessage = null;
        /// <summary>
        /// One dictionary per printer, in the order of the printer elements in the DataAssignments
        /// section. Each dictionary maps an auto-data index to a database field name.
        /// </summary>
        private List<Dictionary<int,string>> _autoDataIndexToDatabaseFieldList = null;
        /// <summary>
        /// Kept between 1 and 3 by LoadData. In mode 1, WaitForAckBeforeSendingNextRecord is forced
        /// to false on load.
        /// </summary>
        private int _printModeOption = 0;
        private bool _waitForAckBeforeSendingNextRecord = false;
        private bool _delayAfterSendingRecordStatus = false;
        /// <summary>
        /// LoadData accepts 0 to 5000 and falls back to 0 outside that range.
        /// </summary>
        private int _delayAfterSendingRecordValue = 0;
        private int _printBitmapUpdateInterval = 0;
        private bool _autoUpdatePrintBitmap = false;
        private bool _autoStartServer = false;
        private string _idColumn = null;
        private bool _logAllPrintedRecords = false;
        private bool _doNotPrintDuplicateRecords = false;
        private bool _doNotSendMessage = false;
        private bool _clearAutoDataQueueBeforeSendingDataToPrinter = false;

        /// <summary>
        /// Created once and never replaced. The DataSource setter and Copy write into this instance
        /// with CopyProperties or Reset, so any reference handed out by the getter stays tied to
        /// this setting.
        /// </summary>
        private DataSourceModel _dataSource = new DataSourceModel();

        public AutoDataServerSetting()
        {
            // Gives every value its default before any file is read. Reset reads Host.Settings, so
            // those settings must be usable at construction time.
            Reset();
        }

        /// <summary>
        /// Set only by InitializeServer and Copy. Reset leaves it alone, so a reload keeps the same
        /// folder.
        /// </summary>
        public string ServerFolder
        {
            get { return _serverFolder; }
            private set { _serverFolder = value; }
        }

        public string DefaultMessage
        {
            get { return _defaultMessage; }
            private set { _defaultMessage = value; }
        }

        public string ServerID
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        public string ServerNIC
        {
            get { return _serverNIC; }
            set { _serverNIC = value; }
        }      

        public string SelectedRecords
        {
            get { return _selectedRecords; }
            set { _selectedRecords = value; }
        }

        public string RemainingSelectedRecords
        {
            get { return _remainingSelectedRecords; }
            set { _remainingSelectedRecords = value; }
        }

        public int TotalSelectedRecords
        {
            get { return _totalSelectedRecords; }
            set { _totalSelectedRecords = value; }
        }

        public int TotalRemainingSelectedRecords
        {
            get { return _totalRemainingSelectedRecords; }
            set { _totalRemainingSelectedRecords = value; }
        }

        public int PrintQuantityOption
        {
            get { return _printQuantityOption; }
            set { _printQuantityOption = value; }
        }

        public int PrintQuantityUserValue
        {
            get { return _printQuantityUserValue; }
            set { _printQuantityUserValue = value; }
        }

        public string PrintQuantityFieldValue
        {
            get { return _printQuantityFieldValue; }
            set { _printQuantityFieldValue = value; }
        }

        public int StatusUpdateInterval
        {
            get { return _statusUpdateInterval; }
            set { _statusUpdateInterval = value; }
        }      

        public bool LogOperation
        {
            get { return _logOperation; }
            set { _logOperation = value; }
        }

        public string LogFolder
        {
            get { return _logFolder; }
            set { _logFolder = value; }
        }

        public string TemplateMessage
        {
            get { return _templateMessage; }
            set { _templateMessage = value; }
        }

        public string PreviousTemplateMessage
        {
            get { return _previousTemplateMessage; }
            set { _previousTemplateMessage = value; }
        }

        public List<Dictionary<int, string>> AutoDataIndexToDatabaseFieldList
        {
            get { return _autoDataIndexToDatabaseFieldList; }
            set { _autoDataIndexToDatabaseFieldList = value; }
        }

        public int PrintModeOption
        {
            get { return _printModeOption; }
            set { _printModeOption = value; }
        }

        public bool WaitForAckBeforeSendingNextRecord
        {
            get { return _waitForAckBeforeSendingNextRecord; }
            set { _waitForAckBeforeSendingNextRecord = value; }
        }

        public bool DelayAfterSendingRecordStatus
        {
            get { return _delayAfterSendingRecordStatus; }
            set { _delayAfterSendingRecordStatus = value; }
        }          

        public int DelayAfterSendingRecordValue
        {
            get { return _delayAfterSendingRecordValue; }
            set { _delayAfterSendingRecordValue = value; }
        }      

        public int PrintBitmapUpdateInterval
        {
            get { return _printBitmapUpdateInterval; }
            set { _printBitmapUpdateInterval = value; }
        }

        public bool AutoUpdatePrintBitmap
        {
            get { return _autoUpdatePrintBitmap; }
            set { _autoUpdatePrintBitmap = value; }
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

        public bool LogAllPrintedRecords
        {
            get { return _logAllPrintedRecords; }
            set { _logAllPrintedRecords = value; }
        }

        public bool DoNotPrintDuplicateRecords
        {
            get { return _doNotPrintDuplicateRecords; }
            set { _doNotPrintDuplicateRecords = value; }
        }

        public bool DoNotSendMessage
        {
            get { return _doNotSendMessage; }
            set { _doNotSendMessage = value; }
        }

        public bool ClearAutoDataQueueBeforeSendingDataToPrinter
        {
            get { return _clearAutoDataQueueBeforeSendingDataToPrinter; }
            set { _clearAutoDataQueueBeforeSendingDataToPrinter = value; }
        }

        public DataSourceModel DataSource
        {
            // Returns the owned instance only when it holds at least one property and GetDBHelper
            // returns a helper. Otherwise it returns null, which IsServerSettingChanged treats as
            // "no data source". The returned object is the live field, so changing it changes this
            // setting.
            get
            {
                if (_dataSource.Properties.Properties.Count > 0 && _dataSource.GetDBHelper() != null)
                {
                    return _dataSource;
                }
                else
                    return null;
            }
            set
            {
                // Null clears the owned data source in place. Any other value has its properties
                // copied into the owned instance rather than replacing the reference.
                if (value == null)
                {
                    _dataSource.Reset();
                }
                else
                {
                    _dataSource.CopyProperties(value);
                }
            }
        }

        public void InitializeServer(string serverFolder)
        {
            // ServerFolder has to be set before loading, because GetAutoDataServerSettingFile
            // builds its path from it.
            this.ServerFolder = FileIOUtility.NormalizeFolderName(serverFolder);              

            // load server setting from the AutoData.Setting file
            LoadAutoDataServerSettingFile();
        }

        /// <summary>
        /// Sets each value to its default. ServerNIC and LogOperation come from Host.Settings, and
        /// LogOperation is true for any log setting other than NoLog. The field list is replaced
        /// with a new empty list that LoadData then appends to. ServerFolder is left unchanged.
        /// </summary>
        public void Reset()
        {
            ServerID = "Auto Data Server";
            ServerNIC = Host.Settings.MulticastNIC;
            SelectedRecords = string.Empty;
            RemainingSelectedRecords = string.Empty;
            TotalSelectedRecords = 0;
            TotalRemainingSelectedRecords = 0;
            PrintQuantityOption = 1;
            PrintQuantityUserValue = 2;
            PrintQuantityFieldValue = string.Empty;
            StatusUpdateInterval = 30;
            LogOperation = Host.Settings.LogCommunication == CommunicationLogEnum.NoLog ? false : true;
            LogFolder = string.Empty;
            TemplateMessage = string.Empty;
            PreviousTemplateMessage = string.Empty;
            AutoDataIndexToDatabaseFieldList = new List<Dictionary<int, string>>();
            PrintModeOption = 2;
            WaitForAckBeforeSendingNextRecord = false;
            DelayAfterSendingRecordStatus = false;
            DelayAfterSendingRecordValue = 0;
            PrintBitmapUpdateInterval = 30;
            AutoUpdatePrintBitmap = false;
            AutoStartServer = false;
            IdColumn = string.Empty;            
            LogAllPrintedRecords = false;
            DoNotPrintDuplicateRecords = false;   
            this._dataSource.Reset();
        }

        /// <summary>
        /// Returns true at the first value that differs and false only when all checked values
        /// match. Several strings are compared with OrdinalIgnoreCase through Equals on this
        /// instance, so those strings must not be null here. ServerFolder is not compared.
        /// </summary>
        public bool IsServerSettingChanged(AutoDataServerSetting setting)
        {
            if (!this.ServerID.Equals(setting.ServerID, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (!this.ServerNIC.Equals(setting.ServerNIC, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // True when exactly one side reports a data source. For example, one side with
            // properties and a DB helper and the other side reset counts as a change.
            if (this.DataSource == null && setting.DataSource != null ||
                this.DataSource != null && setting.DataSource == null)
            {
                return true;
            }

            if (this.DataSource != null && setting.DataSource != null)
            {
                // Name and table are compared with ==, which is case-sensitive, unlike the
                // OrdinalIgnoreCase checks used for the other strings.
                if(this.DataSource.DataSourceName != setting.DataSource.DataSourceName)
                {
                    return true;
                }

                if(this.DataSource.Table != setting.DataSource.Table)
                {
                    return true;
                }
            }

            // Selection strings use a case-sensitive == comparison.
            if (this.SelectedRecords != setting.SelectedRecords)
            {
                return true;
            }

            if (this.RemainingSelectedRecords != setting.RemainingSelectedRecords)
            {
                return true;
            }

            if(this.TotalSelectedRecords != setting.TotalSelectedRecords)
            {
                return true;
            }

            if (this.TotalRemainingSelectedRecords != setting.TotalRemainingSelectedRecords)
            {
                return true;
            }

            if(this.PrintQuantityOption != setting.PrintQuantityOption)
            {
                return true;
            }

            if(this.PrintQuantityUserValue != setting.PrintQuantityUserValue)
            {
                return true;
            }
           
            if(!this.PrintQuantityFieldValue.Equals(setting.PrintQuantityFieldValue, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if(this.StatusUpdateInterval != setting.StatusUpdateInterval)
            {
                return true;
            }

            if(this.LogOperation != setting.LogOperation)
            {
                return true;
            }

            if(!this.LogFolder.Equals(setting.LogFolder,StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (!this.TemplateMessage.Equals(setting.TemplateMessage,StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (!this.PreviousTemplateMessage.Equals(setting.PreviousTemplateMessage, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if(this.PrintModeOption != setting.PrintModeOption)
            {
                return true;
            }

            if(this.WaitForAckBeforeSendingNextRecord != setting.WaitForAckBeforeSendingNextRecord)
            {
                return true;
            }

            if(this.DelayAfterSendingRecordStatus != setting.DelayAfterSendingRecordStatus)
            {
                return true;
            }

            if(this.DelayAfterSendingRecordValue != setting.DelayAfterSendingRecordValue)
            {
                return true;
            }

            if (this.PrintBitmapUpdateInterval != setting.PrintBitmapUpdateInterval)
            {
                return true;
            }

            if(this.AutoUpdatePrintBitmap != setting.AutoUpdatePrintBitmap)
            {
                return true;
            }

            if (this.AutoStartServer != setting.AutoStartServer)
            {
                return true;
            }

            if (this.LogAllPrintedRecords != setting.LogAllPrintedRecords)
            {
                return true;
            }

            if (this.DoNotPrintDuplicateRecords != setting.DoNotPrintDuplicateRecords)
            {
                return true;
            }

            if (this.DoNotSendMessage != setting.DoNotSendMessage)
            {
                return true;
            }

            if (this.ClearAutoDataQueueBeforeSendingDataToPrinter!= setting.ClearAutoDataQueueBeforeSendingDataToPrinter)
            {
                return true;
            }

            // Both list order and dictionary contents matter. See AreFieldListsEqual for how null
            // entries are handled.
            if (!AreFieldListsEqual(this.AutoDataIndexToDatabaseFieldList, setting.AutoDataIndexToDatabaseFieldList))
            {
                return true;
            }

            if (!this.IdColumn.Equals(setting.IdColumn, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Reads the private field directly, so connection strings are compared even when the
            // DataSource getter would return null for either side.
            if(this._dataSource.ConnectionString != setting._dataSource.ConnectionString)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Two null lists are equal, and a null list never equals a non-null one. Lists are
        /// compared position by position. At each position two null dictionaries match. Non-null
        /// dictionaries must have the same count, and every key in a must map to an equal,
        /// case-sensitive value in b. For example, [{1:"A",2:"B"}] equals [{2:"B",1:"A"}], but
        /// [{1:"A"},{2:"B"}] does not equal [{2:"B"},{1:"A"}].
        /// </summary>
        private static bool AreFieldListsEqual(List<Dictionary<int, string>> a, List<Dictionary<int, string>> b)
        {
            if (a == null || b == null) return a == b;
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] == null || b[i] == null)
                {
                    if (a[i] != b[i]) return false;
                    continue;
                }
                // Because the counts match and each key of a is found in b with the same value, b
                // cannot hold extra keys, so a one-way scan is enough.
                if (a[i].Count != b[i].Count) return false;
                foreach (KeyValuePair<int, string> pair in a[i])
                {
                    string value;
                    if (!b[i].TryGetValue(pair.Key, out value) || value != pair.Value) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies every value that IsServerSettingChanged checks, plus ServerFolder. The data
        /// source is copied into this object's own instance with CopyProperties, so the two
        /// settings do not share a DataSourceModel afterwards.
        /// </summary>
        public void Copy(AutoDataServerSetting setting)
        {
            this.ServerID = setting.ServerID;
            this.ServerNIC = setting.ServerNIC;
            this.SelectedRecords = setting.SelectedRecords;
            this.RemainingSelectedRecords = setting.RemainingSelectedRecords;
            this.TotalSelectedRecords = setting.TotalSelectedRecords;
            this.TotalRemainingSelectedRecords = setting.TotalRemainingSelectedRecords;
            this.PrintQuantityOption = setting.PrintQuantityOption;
            this.PrintQuantityUserValue = setting.PrintQuantityUserValue;
            this.PrintQuantityFieldValue = setting.PrintQuantityFieldValue;
            this.StatusUpdateInterval = setting.StatusUpdateInterval;
            this.LogOperation = setting.LogOperation;
            this.LogFolder = setting.LogFolder;
            this.TemplateMessage = setting.TemplateMessage;
            this.PreviousTemplateMessage = setting.PreviousTemplateMessage;
            // The list and its dictionaries are copied, not shared.
            this.AutoDataIndexToDatabaseFieldList = setting.AutoDataIndexToDatabaseFieldList == null ? null :
                setting.AutoDataIndexToDatabaseFieldList.ConvertAll(d => d == null ? null : new Dictionary<int, string>(d));
            this.PrintModeOption = setting.PrintModeOption;
            this.WaitForAckBeforeSendingNextRecord = setting.WaitForAckBeforeSendingNextRecord;
            this.DelayAfterSendingRecordStatus = setting.DelayAfterSendingRecordStatus;
            this.DelayAfterSendingRecordValue = setting.DelayAfterSendingRecordValue;
            this.PrintBitmapUpdateInterval = setting.PrintBitmapUpdateInterval;
            this.AutoUpdatePrintBitmap = setting.AutoUpdatePrintBitmap;
            this.AutoStartServer = setting.AutoStartServer;
            this.ServerFolder = setting.ServerFolder;
            this.IdColumn = setting.IdColumn;            
            this.LogAllPrintedRecords = setting.LogAllPrintedRecords;
            this.DoNotPrintDuplicateRecords = setting.DoNotPrintDuplicateRecords;
            this.DoNotSendMessage = setting.DoNotSendMessage;
            this.ClearAutoDataQueueBeforeSendingDataToPrinter = setting.ClearAutoDataQueueBeforeSendingDataToPrinter;
            this._dataSource.CopyProperties(setting._dataSource);
        }

        /// <summary>
        /// Does nothing when the file is missing. That is why a new server folder keeps the current
        /// values instead of being reset.
        /// </summary>
        private void LoadAutoDataServerSettingFile()
        {
            String path = GetAutoDataServerSettingFile();
            if (File.Exists(path))
            {
                LoadData(path);
            }
        }

        /// <summary>
        /// Creates ServerFolder if needed before writing. Any exception from the directory check or
        /// creation is passed to the caller.
        /// </summary>
        public void SaveAutoDataServerSettingFile()
        {
            String path = GetAutoDataServerSettingFile();

            try
            {
                if (!Directory.Exists(ServerFolder))
                {
                    Directory.CreateDirectory(ServerFolder);
                }
            }
            catch (Exception)
            {
                throw;
            }

            SaveData(path);
        }    
                
        /// <summary>
        /// Loads the history file for the current data source name and table. The file name depends
        /// on DataSource, so the data source must be set before this call. A missing file leaves
        /// the values unchanged.
        /// </summary>
        public void LoadDatabaseHistoryFile()
        {
            String path = GetDatabaseHistoryFile();
            if (File.Exists(path))
            {
                LoadDatabaseHistory(path);
            }
        }

        /// <summary>
        /// Creates ServerFolder if needed and then writes the history file. Any exception from
        /// directory creation goes to the caller.
        /// </summary>
        public void SaveDatabaseHistoryFile()
        {
            String path = GetDatabaseHistoryFile();

            try
            {
                if (!Directory.Exists(ServerFolder))
                {
                    Directory.CreateDirectory(ServerFolder);
                }
            }
            catch (Exception)
            {
                throw;
            }

            SaveDatabaseHistory(path);
        }

        /// <summary>
        /// Deletes the history file for the current data source and table if it exists. Errors from
        /// the delete are passed to the caller.
        /// </summary>
        public void RemoveDatabaseHistoryFile()
        {
            String path = GetDatabaseHistoryFile();

            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }                
            }
            catch (Exception)
            {
                throw;
            }
        }

        //below are load and save functions
        private void LoadData(string settingFile)
        {
            // Reset runs before reading, so each GetProperty call below falls back to the default
            // value when its key is missing. For example, a file without StatusUpdateInterval
            // leaves it at 30.
            XmlSetting setting = new XmlSetting();
            this.Reset();

            if (File.Exists(settingFile))
            {
                setting.Load(settingFile, true);
            }
            
            // General Property
            PropertyList general = setting.GetItem("General");
            if (general != null)
            {
                this.ServerID = general.GetProperty("ServerID", ServerID);
                this.ServerNIC = general.GetProperty("ServerNIC", ServerNIC);
                this.SelectedRecords = general.GetProperty("SelectedRecords", SelectedRecords);
                this.TotalSelectedRecords = general.GetIntProperty("TotalSelectedRecords", TotalSelectedRecords);
                this.PrintQuantityOption = general.GetIntProperty("PrintQuantityOption", PrintQuantityOption);
                this.PrintQuantityUserValue = general.GetIntProperty("PrintQuantityUserValue", PrintQuantityUserValue);
                this.PrintQuantityFieldValue = general.GetProperty("PrintQuantityFieldValue", PrintQuantityFieldValue);
                this.StatusUpdateInterval = general.GetIntProperty("StatusUpdateInterval", StatusUpdateInterval);
                // The value is stored under the key LogCommunication, matching the name SaveData
                // writes.
                this.LogOperation = general.GetBoolProperty("LogCommunication", LogOperation);
                this.LogFolder = general.GetProperty("LogFolder", LogFolder);
                this.TemplateMessage = general.GetProperty("TemplateMessage", TemplateMessage);
                this.PrintModeOption = general.GetIntProperty("PrintModeOption", PrintModeOption);
                this.WaitForAckBeforeSendingNextRecord = general.GetBoolProperty("WaitForAckBeforeSendingNextRecord", WaitForAckBeforeSendingNextRecord);
                this.DelayAfterSendingRecordStatus = general.GetBoolProperty("DelayAfterSendingRecordStatus", DelayAfterSendingRecordStatus);
                this.DelayAfterSendingRecordValue = general.GetIntProperty("DelayAfterSendingRecordValue", DelayAfterSendingRecordValue);
                this.PrintBitmapUpdateInterval = general.GetIntProperty("PrintBitmapUpdateInterval", PrintBitmapUpdateInterval);
                this.AutoUpdatePrintBitmap = general.GetBoolProperty("AutoUpdatePrintBitmap", AutoUpdatePrintBitmap);
                this.AutoStartServer = general.GetBoolProperty("AutoStartServer", AutoStartServer);
                this.LogAllPrintedRecords = general.GetBoolProperty("LogAllPrintedRecords", LogAllPrintedRecords);
                this.DoNotPrintDuplicateRecords = general.GetBoolProperty("DoNotPrintDuplicateRecords", DoNotPrintDuplicateRecords);
                this.DoNotSendMessage = general.GetBoolProperty("DoNotSendMessage", DoNotSendMessage);
                this.ClearAutoDataQueueBeforeSendingDataToPrinter = general.GetBoolProperty("ClearAutoDataQueueBeforeSendingDataToPrinter", ClearAutoDataQueueBeforeSendingDataToPrinter);

                // The range checks run after all values are read, so rules that depend on two
                // values see the values from the file. For example, PrintQuantityOption 3 with an
                // empty PrintQuantityFieldValue ends up as 1.
                if (this.PrintQuantityOption < 1 || this.PrintQuantityOption > 3)
                {
                    this.PrintQuantityOption = 1;
                }

                if (this.PrintQuantityUserValue < 2 || this.PrintQuantityUserValue > 65535)
                {
                    this.PrintQuantityUserValue = 2;
                }

                if (this.PrintQuantityOption == 3 && this.PrintQuantityFieldValue == "")
                {
                    this.PrintQuantityOption = 1;
                }

                if (this.StatusUpdateInterval < 1 || this.StatusUpdateInterval > 300)
                {
                    this.StatusUpdateInterval = 10;
                }

                // A log folder is kept only if it exists on disk. It is then normalized through
                // FileIOUtility. A folder that no longer exists becomes an empty string.
                if (Directory.Exists(this.LogFolder))
                {
                    this.LogFolder = FileIOUtility.NormalizeFolderName(this.LogFolder);
                }
                else
                {
                    this.LogFolder = string.Empty;
                }

                // TemplateMessage holds a file path, and a path that does not point to an existing
                // file is cleared.
                if (!File.Exists(this.TemplateMessage))
                {
                    this.TemplateMessage = string.Empty;
                }

                if (this.PrintModeOption < 1 || this.PrintModeOption > 3)
                {
                    this.PrintModeOption = 1;
                }

                // In print mode 1 the wait-for-acknowledge option is always turned off, whatever
                // the file says.
                if (this.PrintModeOption == 1)
                {
                    this.WaitForAckBeforeSendingNextRecord = false;
                }

                // Skipping duplicate records is allowed only when all printed records are logged.
                // Otherwise it is turned off.
                if (!this.LogAllPrintedRecords)
                {
                    this.DoNotPrintDuplicateRecords = false;
                }

                if (this.PrintBitmapUpdateInterval < 1 || this.PrintBitmapUpdateInterval > 300)
                {
                    this.PrintBitmapUpdateInterval = 10;
                }

                if (this.DelayAfterSendingRecordValue < 0 || this.DelayAfterSendingRecordValue > 5000)
                {
                    this.DelayAfterSendingRecordValue = 0;
                }

            }

            // Database Property
            PropertyList database = setting.GetItem("Database");
            // The whole Database property list is passed to the data source, and IDColumn is read
            // from the same list. Without that section, both the data source and IdColumn are
            // cleared.
            if (database != null)
            {
                this._dataSource.LoadData(database);
                this.IdColumn = database.GetProperty("IDColumn", string.Empty);            
            }
            else
            {
                this._dataSource.Reset();
                this.IdColumn = string.Empty;
            }

            // section data    
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(settingFile);
            XmlElement root = doc.DocumentElement;

            // Sections are matched by position, not by id. The third section element is taken as
            // DataAssignments, which matches the General, Database, DataAssignments order that
            // SaveData writes. With two or fewer sections, the mapping list stays empty.
            XmlNodeList sections = root.SelectNodes("section");
            if (sections.Count > 2) {
                XmlNode sec = sections[2];
                // Each child node of the section becomes one list entry, in document order. The
                // printer element's own index attribute is not read.
                foreach (XmlNode printerSection in sec)
                {
                    Dictionary<int,string> newDataIndexToDatabaseFieldDictionary = new Dictionary<int,string>();
                    foreach (XmlElement xmlElement in printerSection.SelectNodes("autodata"))
                    {
                        string index = xmlElement.GetAttribute("index");
                        string field = xmlElement.GetAttribute("field");

                        // Convert.ToInt16 requires each index to be an integer from -32768 to
                        // 32767. Dictionary.Add throws if the same index appears twice under one
                        // printer.
                        newDataIndexToDatabaseFieldDictionary.Add(Convert.ToInt16(index),field);
                    }

                    // Adds to the list that Reset created at the start of this method, so the
                    // mappings are not added on top of earlier ones.
                    AutoDataIndexToDatabaseFieldList.Add(newDataIndexToDatabaseFieldDictionary);
                }
            }

        }

        private void SaveData(string settingFile)
        {
            // The document is rebuilt from scratch, with one section per group in the fixed order
            // that LoadData relies on.
            XDocument xDoc = new XDocument(new XDeclaration("1.0", "utf-16", "yes"));
            XElement root = new XElement("setting");

            // general section
            XElement section = new XElement("section");
            section.SetAttributeValue("id", "General");

            XElement prop = new XElement("prop");
            prop.Add(new XAttribute("name", "ServerID"));
            // XAttribute rejects a null value, so each string setting must be non-null when
            // saving. Booleans are written as "true" or "false".
            prop.Add(new XAttribute("value", this.ServerID));
            section.Add(prop);  
 
            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "ServerNIC"));
            prop.Add(new XAttribute("value", this.ServerNIC));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "SelectedRecords"));
            prop.Add(new XAttribute("value", this.SelectedRecords));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "TotalSelectedRecords"));
            prop.Add(new XAttribute("value", this.TotalSelectedRecords));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "PrintQuantityOption"));
            prop.Add(new XAttribute("value", this.PrintQuantityOption));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "PrintQuantityUserValue"));
            prop.Add(new XAttribute("value", this.PrintQuantityUserValue));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "PrintQuantityFieldValue"));
            prop.Add(new XAttribute("value", this.PrintQuantityFieldValue));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "StatusUpdateInterval"));
            prop.Add(new XAttribute("value", this.StatusUpdateInterval));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "LogCommunication"));
            prop.Add(new XAttribute("value", this.LogOperation));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "LogFolder"));
            prop.Add(new XAttribute("value", this.LogFolder));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "TemplateMessage"));
            prop.Add(new XAttribute("value", this.TemplateMessage));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "PrintModeOption"));
            prop.Add(new XAttribute("value", this.PrintModeOption));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "WaitForAckBeforeSendingNextRecord"));
            prop.Add(new XAttribute("value", this.WaitForAckBeforeSendingNextRecord));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "DelayAfterSendingRecordStatus"));
            prop.Add(new XAttribute("value", this.DelayAfterSendingRecordStatus));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "DelayAfterSendingRecordValue"));
            prop.Add(new XAttribute("value", this.DelayAfterSendingRecordValue));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "PrintBitmapUpdateInterval"));
            prop.Add(new XAttribute("value", this.PrintBitmapUpdateInterval));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "AutoUpdatePrintBitmap"));
            prop.Add(new XAttribute("value", this.AutoUpdatePrintBitmap));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "AutoStartServer"));
            prop.Add(new XAttribute("value", this.AutoStartServer));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "LogAllPrintedRecords"));
            prop.Add(new XAttribute("value", this.LogAllPrintedRecords));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "DoNotPrintDuplicateRecords"));
            prop.Add(new XAttribute("value", this.DoNotPrintDuplicateRecords));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "DoNotSendMessage"));
            prop.Add(new XAttribute("value", this.DoNotSendMessage));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "ClearAutoDataQueueBeforeSendingDataToPrinter"));
            prop.Add(new XAttribute("value", this.ClearAutoDataQueueBeforeSendingDataToPrinter));
            section.Add(prop);

            root.Add(section);
           
            // database section
            XElement sectionDB = new XElement("section");
            sectionDB.SetAttributeValue("id", "Database");

            // The data source supplies its own properties, and IDColumn is added after them in the
            // same section. This is why LoadData reads IDColumn from the Database list.
            PropertyList dbProperty = this._dataSource.SaveData();
            foreach (KeyValuePair<string, string> pair in dbProperty.Properties)
            {
                prop = new XElement("prop");
                prop.Add(new XAttribute("name", pair.Key));
                prop.Add(new XAttribute("value", pair.Value));
                sectionDB.Add(prop);
            }

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "IDColumn"));
            prop.Add(new XAttribute("value", this.IdColumn));
            sectionDB.Add(prop);
          
            root.Add(sectionDB);
            
  
            //data section
            XElement sectionData = new XElement("section");
            sectionData.SetAttributeValue("id", "DataAssignments");       
 
            for (int i = 0; i < AutoDataIndexToDatabaseFieldList.Count; i++)            
            {           
                XElement printer = new XElement("printer");
                // The printer index is written one-based, for example 1 for the first list entry,
                // but on load only element order decides the list position.
                printer.SetAttributeValue("index", (i + 1).ToString());  

                foreach (var item in AutoDataIndexToDatabaseFieldList[i])
                {                    
                    prop = new XElement("autodata");
                    prop.Add(new XAttribute("index", item.Key));
                    prop.Add(new XAttribute("field", item.Value));
                    printer.Add(prop);
                }

                sectionData.Add(printer);
            }

            root.Add(sectionData); 
                        
            xDoc.Add(root);     
                  
            // The existing setting file is passed to FileIOUtility.RenameToBakFile before the new
            // document is saved to the same path.
            FileIOUtility.RenameToBakFile(settingFile);

            xDoc.Save(settingFile); 
        }

        /// <summary>
        /// Writes only the template path and the selection state. The key names differ from the
        /// setting file: SelectedRecords is stored as InitialSelectedRecords and
        /// TotalSelectedRecords as TotalInitialSelectedRecords. The file is overwritten directly
        /// without a backup step.
        /// </summary>
        private void SaveDatabaseHistory(string historyFile)
        {
            XDocument xDoc = new XDocument(new XDeclaration("1.0", "utf-16", "yes"));
            XElement root = new XElement("setting");

            // general section
            XElement section = new XElement("section");
            section.SetAttributeValue("id", "General");
            
            XElement prop = new XElement("prop");
            prop.Add(new XAttribute("name", "TemplateMessage"));
            prop.Add(new XAttribute("value", this.TemplateMessage));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "InitialSelectedRecords"));
            prop.Add(new XAttribute("value", this.SelectedRecords));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "RemainingSelectedRecords"));
            prop.Add(new XAttribute("value", this.RemainingSelectedRecords));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "TotalInitialSelectedRecords"));
            prop.Add(new XAttribute("value", this.TotalSelectedRecords));
            section.Add(prop);

            prop = new XElement("prop");
            prop.Add(new XAttribute("name", "TotalRemainingSelectedRecords"));
            prop.Add(new XAttribute("value", this.TotalRemainingSelectedRecords));
            section.Add(prop);
          
            root.Add(section);                        

            xDoc.Add(root);

            xDoc.Save(historyFile);
        }

        /// <summary>
        /// Reset is not called here, so any key missing from the history file keeps its current
        /// value.
        /// </summary>
        private void LoadDatabaseHistory(string historyFile)
        {
            XmlSetting setting = new XmlSetting();            

            if (File.Exists(historyFile))
            {
                setting.Load(historyFile, true);
            }
            

            // General Property
            PropertyList general = setting.GetItem("General");
            if (general != null)
            {
                // The recorded template goes into PreviousTemplateMessage, not TemplateMessage, so
                // the current template stays as loaded from the setting file. If the key is
                // missing, the current TemplateMessage is used.
                this.PreviousTemplateMessage = general.GetProperty("TemplateMessage", TemplateMessage);
                this.SelectedRecords = general.GetProperty("InitialSelectedRecords", SelectedRecords);
                this.RemainingSelectedRecords = general.GetProperty("RemainingSelectedRecords", RemainingSelectedRecords);
                this.TotalSelectedRecords = general.GetIntProperty("TotalInitialSelectedRecords", TotalSelectedRecords);
                this.TotalRemainingSelectedRecords = general.GetIntProperty("TotalRemainingSelectedRecords", TotalRemainingSelectedRecords);

                // As with TemplateMessage in LoadData, a path that no longer points to an existing
                // file is cleared.
                if (!File.Exists(this.PreviousTemplateMessage))
                {
                    this.PreviousTemplateMessage = string.Empty;
                }
            }
            
        }

        /// <summary>
        /// True only when ServerFolder and IdColumn are non-empty, the data source has a known
        /// DBMS, and the connection string is not null. An empty connection string still passes.
        /// </summary>
        public bool IsDataCompleted()
        {
            if (!String.IsNullOrEmpty(this.ServerFolder) &&                
                !String.IsNullOrEmpty(this.IdColumn) &&
                this._dataSource.DBMS != DBMSTypeEnum.Unknown && 
                this._dataSource.ConnectionString != null)
            {
                return true;
            }

            return false;
        }

        private String
        GetAutoDataServerSettingFile()
        {
            // The path is a plain concatenation, so ServerFolder must end with a separator. For
            // example, "C:\Srv\" gives "C:\Srv\AutoData.Setting".
            return this.ServerFolder + "AutoData.Setting";
        }

        private String
        GetDatabaseHistoryFile()
        {
            // GetFileNameWithoutExtension drops both the directory and the extension. For example,
            // DataSourceName "D:\db\Orders.mdb" with Table "Items" gives ServerFolder +
            // "Orders_Items.History", so each data source and table pair has its own history file.
            string historyFileName = Path.GetFileNameWithoutExtension(this._dataSource.DataSourceName);
            string tableName = this._dataSource.Table;
            return this.ServerFolder + historyFileName + "_" + tableName + ".History";
        }
    }
}
