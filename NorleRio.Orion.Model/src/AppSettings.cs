/*
 * Holds the application's system and user settings in one XmlSetting store and exposes them as
 * typed properties and helper methods. Load reads the system file and then, if it exists, the user
 * file into that same store, and SaveSystemSettings and SaveUserSettings each write a fixed list
 * of sections back out. Most getters read one named option on every access and fall back to a
 * built-in default. Many look in a user section first and use the General entry only when the user
 * entry is absent. Writes made through SetOption raise SettingChangedEventHandler when the stored
 * text changes, and communication timeouts are also copied into CommunicationTimeout as they are
 * set.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

#endregion

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Nothing is cached between calls except the X-hits dictionary, so each property re-reads
    /// _settings every time it is accessed. A change made through SetOption or a load is therefore
    /// seen by the very next read of any property.
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// These three section names are the whole export list of SaveSystemSettings. Any other
        /// section that sits in the store is left out of the system file.
        /// </summary>
        public const string SECTIONNAME_GENERAL = "General";
        public const string SECTIONNAME_FOLDER = "Folder";
        public const string SECTIONNAME_LANGUAGE = "Language";

        /// <summary>
        /// All twenty User.* section names declared below appear in SaveUserSettings' export array.
        /// A new user section has to be added there too, or its values stay in memory and are lost
        /// on the next save.
        /// </summary>
        public const string SECTIONNAME_USER_GENERAL = "User.General";
        public const string SECTIONNAME_USER_RECENTDOCUMENT = "User.RecentDocument";
        public const string SECTIONNAME_USER_OPERATORMODE = "User.OperatorMode";
        public const string SECTIONNAME_USER_DEFAULTGENERAL = "User.DefaultGeneral";
        public const string SECTIONNAME_USER_DEFAULTTEXT = "User.DefaultText";
        public const string SECTIONNAME_USER_DEFAULTBARCODE = "User.DefaultBarcode";
        /// <summary>
        /// The stored section name differs from the constant's name. The date-time word lists and
        /// flags read and written further down all live in this section.
        /// </summary>
        public const string SECTIONNAME_USER_DEFAULTDATETIME = "User.DefaultCustomDatetime";
        public const string SECTIONNAME_USER_DEFAULTCOUNTER = "User.DefaultCounter";
        public const string SECTIONNAME_USER_DEFAULTTEMPLATE = "User.DefaultTemplate";
        public const string SECTIONNAME_USER_COMMUNICATION = "User.Communication";
        public const string SECTIONNAME_USER_INKUSAGE = "User.InkUsage";
        public const string SECTIONNAME_USER_RANDOMCODE = "User.RandomCode";
        public const string SECTIONNAME_USER_CHECKUPDATES = "User.CheckUpdates";
        public const string SECTIONNAME_USER_RELOADCFGFROMMSG = "User.ReloadCfgFromMsg";
        public const string SECTIONNAME_USER_DBSQL = "User.DBSQL";
        public const string SECTIONNAME_USER_FORMLOCATION = "User.FormLocation";
        public const string SECTIONNAME_USER_SORTCOLUMN = "User.SortColumn";
        public const string SECTIONNAME_USER_DONOTSHOWDLG = "User.DoNotShowDlg";
        public const string SECTIONNAME_USER_PRINTNODE = "User.PrintNode";
        public const string SECTIONNAME_USER_APISERVER = "User.APIServer";

        /// <summary>
        /// Used by MulticastIp when no user entry exists, and by MulticastPort when the entry is
        /// missing or outside 1..65535.
        /// </summary>
        public const string DEFAULT_MULTICASTGROUP_IP = "239.77.69.66";
        public const int DEFAULT_MULTICASTGROUP_PORT = 46810;
        public const int DEFAULT_MULTICASTGROUP_PORT_DBSERVER = 46811;

        /// <summary>
        /// PrinterPort falls back to this value when the stored port is missing or outside
        /// 1..65535.
        /// </summary>
        public const int DEFAULT_TCP_PORT = 4000;
        public const int DEFAULT_TCP_PORT_DBSERVER = 4002;

        #region Setting Changed Event Handling

        /// <summary>
        /// Raised with the section name plus an old and a new PropertyList. From SetOption both
        /// lists hold just the one changed option. From SaveRecentDocumentList the old list is null
        /// and the new list is the whole recent-document section.
        /// </summary>
        public event PropertiesChangedHandler SettingChangedEventHandler;
        /// <summary>
        /// The sender argument is not forwarded: listeners always receive this instance as sender.
        /// The pause flag is tested before the subscriber check, so a paused instance raises
        /// nothing even when handlers are attached.
        /// </summary>
        private void NotifySettingChanged(object sender, string sectionName, PropertyList oldValues, PropertyList newValues)
        {
            // Dropped events are not queued. Clearing the pause flag later does not replay them.
            if (_pauseNotification) return;   // no notification
            if (SettingChangedEventHandler != null)
            {
                SettingChangedEventHandler(this, sectionName, oldValues, newValues);
            }
        }

        /// <summary>
        /// While true, SetOption and SaveRecentDocumentList still change the store but raise no
        /// event. A listener that must see those changes has to re-read the values after the flag
        /// is cleared.
        /// </summary>
        public bool PauseChangeNotification
        {
            get { return _pauseNotification; }
            set
            {
                _pauseNotification = value;
            }
        }
        private bool _pauseNotification = false;
        #endregion

        /// <summary>
        /// Set by Load and returned by GetAppFolder. It stays null until Load runs.
        /// </summary>
        private string _appFolder;
        /// <summary>
        /// One store for both files. Sections from the system file and the user file end up side by
        /// side in it, and the save methods choose which sections go to which file.
        /// </summary>
        private XmlSetting _settings;

        /// <summary>
        /// Lazily built from the LastXHits text on the first GetLastXHits or SetLastXHits call.
        /// After that, SetLastXHits keeps it in step with the stored text, and the text is only
        /// parsed again while this field is null.
        /// </summary>
        private Dictionary<string, int> _lastXHitsList = null;

        #region Properties and Methods

        /// <summary>
        /// The store starts empty. Every getter returns its built-in default until Load has filled
        /// it.
        /// </summary>
        public AppSettings()
        {
            _settings = new XmlSetting();
        }

        /// <summary>
        /// Formats the bytes as two-digit uppercase hex values, each followed by a space, and
        /// prints them to the debug output. For example, the prefix "rx" with bytes 0x0A and 0xFF
        /// prints "rx: 0A FF ".
        /// </summary>
        private void PrintBytes(string prefix, byte[] t)
        {
            StringBuilder sb = new StringBuilder(prefix);
            sb.Append(": ");

            byte b;
            foreach(byte t1 in t)
            {
                b = t1;
                sb.Append(b.ToString("X2"));
                sb.Append(" ");
            }

            System.Diagnostics.Debug.Print(sb.ToString());
        }

        /// <summary>
        /// Order matters here. The system file is read first, then the user file into the same
        /// store. After that the user communication entries that equal built-in defaults are
        /// stripped, and the older boolean sync option is converted.
        /// </summary>
        public void Load(string appFolder, string systemSettingsFile, string userSettingsFile)
        {
            _appFolder = appFolder;

            // This load is not wrapped in a try block, so a missing or unreadable system file
            // throws out of Load before anything else runs.
            _settings.Load(systemSettingsFile, true);

            // The user file is optional. When it is absent the store holds only system sections,
            // and every user-first getter falls back to General or to its default.
            if (File.Exists(userSettingsFile))
            {
                // Any exception from reading the user file, or from stripping defaults afterwards,
                // is swallowed. The system settings already loaded stay in place.
                try
                {
                    _settings.Load(userSettingsFile, false);                    
                    ClearDefaultCommunicationTimeout();
                }
                catch { }
            }

            // Older user files kept this option as a boolean. When GetBoolOption reads the entry
            // as true, it is rewritten as the SkipSync enum name, which the enum-typed property
            // can then parse.
            if (GetBoolOption(SECTIONNAME_USER_GENERAL, "AlwaysSkipMessageSyncWhenOpen", false))
            {
                AlwaysSkipMessageSyncWhenOpen = SyncOperation.SkipSync;
            }

        }

        /// <summary>
        /// Writes only General, Folder and Language, tagged with the Id "system". User sections in
        /// the store are not written to this file.
        /// </summary>
        public void SaveSystemSettings(string systemSettingsFile)
        {
            string[] exportSectionNameList = new string[] {SECTIONNAME_GENERAL,SECTIONNAME_FOLDER,SECTIONNAME_LANGUAGE};
            // Id is shared by both save paths. Each save method sets it just before saving, and it
            // stays at that value afterwards.
            _settings.Id = "system";
            _settings.Save(systemSettingsFile, exportSectionNameList);
        }

        /// <summary>
        /// Prepares the user sections and saves them under the Id "user". Removing the old ink key
        /// and stripping default timeouts first keeps those entries out of the file.
        /// </summary>
        public void SaveUserSettings(string userSettingsFile)
        {
            // The ink quantity is kept in User.InkUsage under QtyToPrint, so this old key in
            // User.General is deleted before export.
            RemoveOption(SECTIONNAME_USER_GENERAL, "InkQtyToPrint");

            // Removes user communication entries whose effective value equals the built-in
            // default, so the file only carries values that differ.
            ClearDefaultCommunicationTimeout();

            // Sections missing from this array are not written. This is also why General, Folder
            // and Language never appear in the user file.
            string[] exportSectionNameList = new string[] { SECTIONNAME_USER_GENERAL, SECTIONNAME_USER_COMMUNICATION, SECTIONNAME_USER_RECENTDOCUMENT, SECTIONNAME_USER_OPERATORMODE, SECTIONNAME_USER_DEFAULTGENERAL, SECTIONNAME_USER_DEFAULTTEXT, SECTIONNAME_USER_DEFAULTBARCODE, SECTIONNAME_USER_DEFAULTDATETIME, SECTIONNAME_USER_DEFAULTCOUNTER, SECTIONNAME_USER_DEFAULTTEMPLATE, SECTIONNAME_USER_INKUSAGE, SECTIONNAME_USER_RANDOMCODE, SECTIONNAME_USER_CHECKUPDATES, SECTIONNAME_USER_RELOADCFGFROMMSG, SECTIONNAME_USER_DBSQL, SECTIONNAME_USER_FORMLOCATION, SECTIONNAME_USER_DONOTSHOWDLG,SECTIONNAME_USER_PRINTNODE,SECTIONNAME_USER_APISERVER,SECTIONNAME_USER_SORTCOLUMN };
            _settings.Id = "user";
            _settings.Save(userSettingsFile, exportSectionNameList);
        }

        /// <summary>
        /// The user entry counts as present when the two-argument GetOption returns non-null. Only
        /// when it is absent does the lookup switch to General, and GetBoolOption there returns
        /// defaultValue if General lacks the key too.
        /// </summary>
        private bool GetBoolOptionWithUserOverriden(string propName, bool defaultValue)
        {
            string userSectionName = SECTIONNAME_USER_GENERAL;
            bool found = GetOption(userSectionName, propName) != null;
            if (!found) userSectionName = SECTIONNAME_GENERAL;

            return GetBoolOption(userSectionName, propName, defaultValue);
        }

        /// <summary>
        /// Same lookup as the one-argument form, but the user section can be chosen. A null or
        /// empty section name falls back to User.General, and the fallback target is always
        /// General.
        /// </summary>
        private bool GetBoolOptionWithUserOverriden(string userSectionName, string propName, bool defaultValue)
        {
            string userSectionName2 = string.IsNullOrEmpty(userSectionName) ? SECTIONNAME_USER_GENERAL : userSectionName;
            bool found = GetOption(userSectionName2, propName) != null;
            if (!found) userSectionName2 = SECTIONNAME_GENERAL;

            return GetBoolOption(userSectionName2, propName, defaultValue);
        }

        /// <summary>
        /// Integer version of the User.General-then-General lookup. For example, if User.General
        /// has no "ShowPrinterAck" and General holds "1", the result is 1; if neither has it, the
        /// result is defaultValue.
        /// </summary>
        private int GetIntOptionWithUserOverriden(string propName, int defaultValue)
        {
            string userSectionName = SECTIONNAME_USER_GENERAL;
            bool found = GetOption(userSectionName, propName) != null;
            if (!found) userSectionName = SECTIONNAME_GENERAL;

            return GetIntOption(userSectionName, propName, defaultValue);
        }

        /// <summary>
        /// Behaves exactly like the three-argument GetBoolOptionWithUserOverriden overload. A null
        /// or empty section name means User.General.
        /// </summary>
        private bool GetBoolOptionWithUserSectionOverriden(string userSectionName, string propName, bool defaultValue)
        {
            string userSectionName2 = string.IsNullOrEmpty(userSectionName) ? SECTIONNAME_USER_GENERAL : userSectionName;
            bool found = GetOption(userSectionName2, propName) != null;
            if (!found) userSectionName2 = SECTIONNAME_GENERAL;

            return GetBoolOption(userSectionName2, propName, defaultValue);
        }

        /// <summary>
        /// Used by most communication timeouts with User.Communication as the user section. If that
        /// section lacks the key, the General entry is read, and then defaultValue.
        /// </summary>
        private int GetIntOptionWithUserSectionOverriden(string userSectionName, string propName, int defaultValue)
        {
            string userSectionName2 = string.IsNullOrEmpty(userSectionName) ? SECTIONNAME_USER_GENERAL : userSectionName;
            bool found = GetOption(userSectionName2, propName) != null;
            if (!found) userSectionName2 = SECTIONNAME_GENERAL;

            return GetIntOption(userSectionName2, propName, defaultValue);
        }

        /// <summary>
        /// Double version of the User.General-then-General lookup. It is used by properties that
        /// are cast to float afterwards.
        /// </summary>
        private double GetDoubleOptionWithUserOverriden(string propName, double defaultValue)
        {
            string userSectionName = SECTIONNAME_USER_GENERAL;
            bool found = GetOption(userSectionName, propName) != null;
            if (!found) userSectionName = SECTIONNAME_GENERAL;

            return GetDoubleOption(userSectionName, propName, defaultValue);
        }

        /// <summary>
        /// String version of the same lookup. The result is the user text when the user entry
        /// exists, even if that text is empty.
        /// </summary>
        private string GetStringOptionWithUserOverriden(string propName, string defaultValue)
        {
            string userSectionName = SECTIONNAME_USER_GENERAL;
            bool found = GetOption(userSectionName, propName) != null;
            if (!found) userSectionName = SECTIONNAME_GENERAL;

            return GetOption(userSectionName, propName, defaultValue);
        }


        /// <summary>
        /// Read from General only; a user entry is not consulted.
        /// </summary>
        public int UndoBufferSize
        {
            get
            {
                int undoBufferSize = GetIntOption(SECTIONNAME_GENERAL, "Undo Buffer Size", 1000);
                // Clamps the stored size. For example, -5 becomes 500, 50000 becomes 20000, and 0
                // passes through unchanged.
                if (undoBufferSize < 0) undoBufferSize = 500;
                if (undoBufferSize > 20000) undoBufferSize = 20000;

                return undoBufferSize;
            }
        }

        /// <summary>
        /// The getter returns whatever is stored, without clamping; only the setter enforces the
        /// range.
        /// </summary>
        public int IpUpdateInterval
        {
            get {
                // User.Communication first, then General, with a built-in fallback of 300000.
                return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION, "IpUpdateInterval", 300000); 
            }
            set {
                // Clamps to 60000..7200000 before storing. For example, 30000 is stored as 60000
                // and 9000000 as 7200000. The same clamped value is copied into
                // CommunicationTimeout, so the stored setting and the live value stay equal.
                int valueChecked = value;
                if (value < 60000)
                    valueChecked = 60000;
                else if (value > 7200000)
                    valueChecked = 7200000;

                SetOption(SECTIONNAME_USER_COMMUNICATION, "IpUpdateInterval", valueChecked);
                CommunicationTimeout.IpUpdateInterval = valueChecked;
            }
        }

        public bool OrionCreatedMessageOnly
        {
            // Default true when neither User.General nor General has the key.
            get { return GetBoolOptionWithUserOverriden("OrionCreatedMessageOnly", true); }

        }

        public bool SkipIPChecking
        {
            // Default false when neither User.General nor General has the key.
            get { return GetBoolOptionWithUserOverriden("SkipIPChecking", false); }

        }

        /// <summary>
        /// show printer acknowledgment
        /// </summary>
        public int ShowPrinterAck
        {
            // Read from User.General when present, else from General, else 0.
            get { return GetIntOptionWithUserOverriden("ShowPrinterAck", 0); } 

        }

        #region OTA: waiting time

        public int SoftwareUpdateWaitingSeconds
        {
            // Read from General only, so a user file cannot change it. The same holds for the
            // other waiting times in this region.
            get { return GetIntOption(SECTIONNAME_GENERAL, "SoftwareUpdateWaitingSeconds", 300); } 
        }

        public int FirmwareUpdateWaitingSeconds
        {
            get { return GetIntOption(SECTIONNAME_GENERAL, "FirmwareUpdateWaitingSeconds", 120); } 
        }

        public int PrintheadSoftwareUpdateWaitingSeconds
        {
            get { return GetIntOption(SECTIONNAME_GENERAL, "PrintheadSoftwareUpdateWaitingSeconds", 60); } 
        }

        public int PrinterRebootTimeout
        {
            // The default is written as 150*1000, which gives 150000.
            get { return GetIntOption(SECTIONNAME_GENERAL, "PrinterRebootTimeout", 150*1000); } 
        }

        public int FileCleanWaitingSeconds
        {
            get { return GetIntOption(SECTIONNAME_GENERAL, "FileCleanWaitingSeconds", 300); } 
        }
        
        #endregion

        /// <summary>
        /// Each getter returns the effective value: the user entry, else the General entry, else
        /// the built-in default (MulticastTimeout reads the user section only). When that value
        /// equals the built-in default, the user entry is removed. For example, a user
        /// ConnectTimeout of 3000 is dropped. After removal, a General entry for the same key, if
        /// any, is what the next read sees. RemoveOption raises no change event.
        /// </summary>
        private void ClearDefaultCommunicationTimeout()
        {
            if (ConnectTimeout == 3000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "ConnectTimeout");
            if (PingTimeout == 3000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "PingTimeout");
            if (MulticastTimeout == 3000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "MulticastTimeout");
            if(GeneralTcpCommandTimeout==10000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "GeneralTcpCommandTimeout");
            if(BuildMessageTcpCommandTimeout==30000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "BuildMessageTcpCommandTimeout");
            if(ReloadConfigTcpCommandTimeout==15000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "ReloadConfigTcpCommandTimeout");
            if (FtpCommandTimeout == 8000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "FtpCommandTimeout");
            if (LocalAddressFtpCommandTimeout == 100000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "LocalAddressFtpCommandTimeout");
            if (FtpReadWriteBytesTimeout == 8000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "FtpReadWriteBytesTimeout");
            if (PrinterConnectionIdleKeepAliveSeconds == 18000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "PrinterConnectionIdleKeepAliveSeconds");
            if(PrinterOnDemandConnectionKeepAliveSeconds==10) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "PrinterOnDemandConnectionKeepAliveSeconds");
            if (UpdatePrinterStatusInterval == 10000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "UpdatePrinterStatusInterval");
            if (TabletQueryPrintStatusInterval == 10000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "TabletQueryPrintStatusInterval");
            if (TabletReconnectInterval == 60000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "TabletReconnectInterval");
            if(TabletConnectFailureTimeout==120000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "TabletConnectFailureTimeout");
            if (IpUpdateInterval == 300000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "IpUpdateInterval");
            if (DBServerPrinterAckTimeout == 150000) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "DBServerPrinterAckTimeout");
            if (ProductionCounterRefreshInterval == 800) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "ProductionCounterRefreshInterval");
            if (CounterInfoSaveInterval == 15) RemoveOption(SECTIONNAME_USER_COMMUNICATION, "CounterInfoSaveInterval");
        }


        /// <summary>
        /// Each communication setter below follows the same pattern: it writes the user entry
        /// without a range check and copies the value into CommunicationTimeout, so the copy used
        /// by the communication code matches the setting.
        /// </summary>
        public int ConnectTimeout
        {
            // User.Communication, then General, then 3000. The value 3000 also counts as a default
            // in ClearDefaultCommunicationTimeout.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION, "ConnectTimeout", 3000); }
            set{
                SetOption(SECTIONNAME_USER_COMMUNICATION, "ConnectTimeout", value);                 
                CommunicationTimeout.ConnectTimeout=value;
            }
        }

        public int PingTimeout
        {
            // Same lookup order as ConnectTimeout, with the same default of 3000.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"PingTimeout",3000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "PingTimeout", value);
                CommunicationTimeout.PingTimeout=value;
            }
        }

        public int MulticastTimeout
        {
            // Unlike the other timeouts, this reads User.Communication only. A General entry for
            // MulticastTimeout is not consulted, so the result is the user value or 3000.
            get { return GetIntOption(SECTIONNAME_USER_COMMUNICATION, "MulticastTimeout", 3000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "MulticastTimeout", value);
                CommunicationTimeout.MulticastTimeout = value;
            }
        }

        public int GeneralTcpCommandTimeout
        {
            // Default 10000, which ClearDefaultCommunicationTimeout treats as the value not worth
            // saving.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"GeneralTcpCommandTimeout",10000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "GeneralTcpCommandTimeout", value);
                CommunicationTimeout.GeneralTcpCommandTimeout = value;
            }
        }

        public int BuildMessageTcpCommandTimeout
        {
            // Default 30000. It must match the number checked in ClearDefaultCommunicationTimeout,
            // or default values will start being written to the user file.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION, "BuildMessageTcpCommandTimeout", 30000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "BuildMessageTcpCommandTimeout", value);
                CommunicationTimeout.BuildMessageTcpCommandTimeout = value;
            }
        }

        public int ReloadConfigTcpCommandTimeout
        {
            // Default 15000, checked against the same number when user defaults are stripped.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"ReloadConfigTcpCommandTimeout",15000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "ReloadConfigTcpCommandTimeout", value);
                CommunicationTimeout.ReloadConfigTcpCommandTimeout = value;
            }
        }

        public int FtpCommandTimeout
        {
            // Default 8000. FtpReadWriteBytesTimeout uses the same default under a different key.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"FtpCommandTimeout",8000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "FtpCommandTimeout", value);
                CommunicationTimeout.FtpCommandTimeout=value;
            }
        }

        public int LocalAddressFtpCommandTimeout
        {
            // Default 100000, the largest default among these FTP timeouts.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION, "LocalAddressFtpCommandTimeout", 100000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "LocalAddressFtpCommandTimeout", value);
                CommunicationTimeout.LocalAddressFtpCommandTimeout=value;
            }
        }

        public int FtpReadWriteBytesTimeout
        {
            // Default 8000, removed from the user file when equal to it.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"FtpReadWriteBytesTimeout",8000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "FtpReadWriteBytesTimeout", value);
                CommunicationTimeout.FtpReadWriteBytesTimeout=value;
            }
        }

        public int PrinterConnectionIdleKeepAliveSeconds
        {
            // Default 18000. Since the name says seconds, that is five hours.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION, "PrinterConnectionIdleKeepAliveSeconds", 18000); }
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "PrinterConnectionIdleKeepAliveSeconds", value);
                CommunicationTimeout.PrinterConnectionIdleKeepAliveSeconds = value;
            }
        }

        public int PrinterOnDemandConnectionKeepAliveSeconds
        {
            // Default 10 seconds by name, far shorter than the idle keep-alive above.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"PrinterOnDemandConnectionKeepAliveSeconds",10); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "PrinterOnDemandConnectionKeepAliveSeconds", value);
                CommunicationTimeout.PrinterOnDemandConnectionKeepAliveSeconds=value;
            }
        }

        public int UpdatePrinterStatusInterval
        {
            // Default 10000, the same default as TabletQueryPrintStatusInterval.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"UpdatePrinterStatusInterval",10000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "UpdatePrinterStatusInterval", value);
                CommunicationTimeout.UpdatePrinterStatusInterval=value;
            }
        }

        public int TabletQueryPrintStatusInterval
        {
            // Default 10000, stripped from the user file at that value.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"TabletQueryPrintStatusInterval",10000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "TabletQueryPrintStatusInterval", value);
                CommunicationTimeout.TabletQueryPrintStatusInterval = value;
            }
        }

        public int TabletReconnectInterval
        {
            // Default 60000, stripped from the user file at that value.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"TabletReconnectInterval",60000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "TabletReconnectInterval", value);
                CommunicationTimeout.TabletReconnectInterval=value;
            }
        }

        public int TabletConnectFailureTimeout
        {
            // Default 120000, stripped from the user file at that value.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"TabletConnectFailureTimeout",120000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "TabletConnectFailureTimeout", value);
                CommunicationTimeout.TabletConnectFailureTimeout=value;
            }
        }

        public int DBServerPrinterAckTimeout
        {
            // Default 150000, stripped from the user file at that value.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"DBServerPrinterAckTimeout", 150000); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "DBServerPrinterAckTimeout", value);
                CommunicationTimeout.DBServerPrinterAckTimeout =value;
            }
        }

        public int ProductionCounterRefreshInterval
        {
            // Default 800, stripped from the user file at that value.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION,"ProductionCounterRefreshInterval",800); }
            set { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "ProductionCounterRefreshInterval", value);
                CommunicationTimeout.ProductionCounterRefreshInterval=value;
            }
        }

        public int CounterInfoSaveInterval
        {
            // Default 15, stripped from the user file at that value.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION, "CounterInfoSaveInterval", 15); }
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "CounterInfoSaveInterval", value);
                CommunicationTimeout.CounterInfoSaveInterval=value;
            }
        }

        public int AckDataThreadCheckInterval
        {
            // Default 25. Its setter also updates CommunicationTimeout like the others.
            get { return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_COMMUNICATION, "AckDataThreadCheckInterval", 25); }
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "AckDataThreadCheckInterval", value);
                CommunicationTimeout.AckDataThreadCheckInterval = value;
            }
        }

        /// <summary>
        /// print element (dot array) at main thread every specified interval
        /// so that user can see print progress. But this will slow barcode mass printing
        /// set it to 0 to disable this feature.
        /// no public setter
        /// </summary>
        public int BarcodeDrawLaterJetCount
        {
            // Default 500 when neither User.General nor General has the key. There is no setter.
            get { return GetIntOptionWithUserOverriden("BarcodeDrawLaterJetCount", 500); }

        }

                /// <summary>
        /// Only for CP: some old firmware: real resolution = dividing factor * encoder dpi / divider
        /// so 4 x 64 printhead can not reach 150 dpi (4x64/150dpi = 1.0667 jet per pulse).
        /// here, for some branch of firmware: the real resolution = the nearest max number = 1 jet per pulse
        /// </summary>
        public bool CPMax150DpiSkipEven
        {
            // Default true when neither section has the key.
            get { return GetBoolOptionWithUserOverriden("CPMax150DpiSkipEven", true); }

        }

        /// <summary>
        /// Show printer log when press check button
        /// </summary>
        public bool ShowSquidCheckLog
        {
            // Default false when neither section has the key.
            get { return GetBoolOptionWithUserOverriden("ShowSquidCheckLog", false); }

        }


        /// <summary>
        /// max display row count in UserDbview dlg. 0 means no max limit
        /// </summary>
        public int DBPreviewRowCount
        {
            get
            {
                // Default 2000 when neither User.General nor General has the key.
                int rowCount =  GetIntOptionWithUserOverriden("DBPreviewRowCount", 2000);
                // A negative stored value is reported as 0. For example, -10 returns 0.
                if (rowCount < 0) rowCount = 0;

                return rowCount;
            }
            set
            {
                // The setter applies the same rule, so -3 is stored as 0.
                SetOption(SECTIONNAME_USER_GENERAL, "DBPreviewRowCount", value<0?0:value);
            }
        }


        public string DBSQLSelectAllFrom
        {
            // Each SQL template is read from User.DBSQL only, with no General fallback, and falls
            // back to the matching DataSourceDBSqlGenerator constant. This lets a user file
            // replace one statement shape without touching the others.
            get { return GetOption(SECTIONNAME_USER_DBSQL, "SQLSelectAllFrom", DataSourceDBSqlGenerator.SQL_SELECT_ALL_FROM); }

        }
        public string DBSQLSelectColumnsFrom
        {
            get { return GetOption(SECTIONNAME_USER_DBSQL, "SQLSelectColumnsFrom", DataSourceDBSqlGenerator.SQL_SELECT_COLUMNS_FROM); }

        }

        public string DBSQLWhereFalse
        {
            get { return GetOption(SECTIONNAME_USER_DBSQL, "SQLWhereFalse", DataSourceDBSqlGenerator.SQL_WHERE_FALSE); }

        }
        public string DBSQLWhereColumnEquals
        {
            get { return GetOption(SECTIONNAME_USER_DBSQL, "SQLWhereColumnEquals", DataSourceDBSqlGenerator.SQL_WHERE_COL_EQUALS); }

        }
        public string DBSQLInsertIntoColumns
        {
            get { return GetOption(SECTIONNAME_USER_DBSQL, "SQLInsertIntoColumns", DataSourceDBSqlGenerator.SQL_INSERT_INTO_COLVALUES); }

        }
        public string DBSQLUpdateSetColumns
        {
            get { return GetOption(SECTIONNAME_USER_DBSQL, "SQLUpdateSetColumns", DataSourceDBSqlGenerator.SQL_UPDATE_SET_COLUMNS); }

        }
        public string DBSQLDeleteFrom
        {
            get { return GetOption(SECTIONNAME_USER_DBSQL, "SQLDeleteFrom", DataSourceDBSqlGenerator.SQL_DELETE_FROM); }

        }
        /// <summary>
        /// When scanning the network for printers, this parameter configures if VM Host Adapters are required to be skipped.
        /// </summary>
        public bool SkipVMHostAdapters
        {
            get
            {
                // Default false when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("SkipVMHostAdapters", false);
            }
        }

        /// <summary>
        /// config how many random codes are saved (maximum) in counter file
        /// </summary>
        public int MaxRandomCodeCount
        {
            get 
            {
                // Read from User.RandomCode only.
                int maxRandomCodeCount = GetIntOption(SECTIONNAME_USER_RANDOMCODE, "MaxRandomCodeCount", 10000000);
                // Zero or a negative value is replaced by the default. For example, 0 returns
                // 10000000, while 5 returns 5.
                if (maxRandomCodeCount < 1) maxRandomCodeCount = 10000000;

                return maxRandomCodeCount;
            }
        }

        public bool FtpUsePassive
        {
            // Uses the section-aware overload, so the lookup is User.Communication, then General,
            // then true. The setter writes only the user section.
            get { return GetBoolOptionWithUserOverriden(SECTIONNAME_USER_COMMUNICATION, "FtpUsePassive", true); }
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "FtpUsePassive", value);
            }
        }

        /// <summary>
        /// if text direction is vertical, this flag control RenderingHint for inverse video text
        /// 0, dvSingleBitPerPixelGridFit  - anti-aliasing for falling edge, default
        /// 1, dvSingleBitPerPixel   - anti-aliasing for rising edge
        /// 2, dvClearTypeAntiAlias
        /// 3, dvAntiAlias, 
        /// </summary>
        public TextRenderingHint TtfRenderingHint
        {
            get
            {
                TextRenderingHint t;
                // The two-argument GetOption returns null when the section or key is missing.
                // TryParse then fails and the grid-fit hint is used. Parsing ignores case, so
                // "antialias" matches AntiAlias.
                string value =GetOption(SECTIONNAME_GENERAL, "TtfRenderingHint"); 
                if (!Enum.TryParse<TextRenderingHint>(value, true, out t))
                {
                    t = TextRenderingHint.SingleBitPerPixelGridFit;
                }

                return t;
            }
        }

        /// <summary>
        /// web site URL
        /// not user configurable
        /// </summary>
        public string SquidOrionURL
        {
            get
            {
                // Read from General only, with an empty default.
                return GetOption(SECTIONNAME_GENERAL, "SquidOrionURL", string.Empty);
            }
        }

        /// <summary>
        /// not user configurable
        /// </summary>
        public string DefaultMessageName
        {
            // Read from General only. The text "default" is returned when the key is missing.
            get { return GetOption(SECTIONNAME_GENERAL, "DefaultMessageName", "default"); }

        }

        /// <summary>
        /// not user configurable
        /// </summary>
        public int MaxRecentDocumentCount
        {
            get
            {
                // Read from General only, default 20. AddToRecentDocumentList uses it as the list
                // limit.
                return GetIntOption(SECTIONNAME_GENERAL, "MaxRecentDocumentCount", 20);
            }

        }

        #region FTP Runtime setting

        public string FtpMessageFolder
        {
            // The FTP folder names come from the Folder section only, which is saved in the system
            // file. Each returns an empty string when missing.
            get { return GetOption(SECTIONNAME_FOLDER, "FtpMessageFolder", string.Empty); }

        }

        public string FtpConfigFolder
        {
            get { return GetOption(SECTIONNAME_FOLDER, "FtpConfigFolder", string.Empty); }

        }

        public string FtpFontFolder
        {
            get { return GetOption(SECTIONNAME_FOLDER, "FtpFontFolder", string.Empty); }

        }
        public string FtpAutoDataFolder
        {
            get { return GetOption(SECTIONNAME_FOLDER, "FtpAutoDataFolder", string.Empty); }

        }
        public string FtpUpdatesFolder
        {
            // The stored key is "FtpUpdateFolder", not the property name.
            get { return GetOption(SECTIONNAME_FOLDER, "FtpUpdateFolder",string.Empty); }

        }

        public string FtpPreviewImageFolder
        {
            get { return GetOption(SECTIONNAME_FOLDER, "FtpPreviewImageFolder", string.Empty); }
        }

        #endregion

        /// <summary>
        /// Ink License Place Order URL
        /// </summary>
        public string LicenseStoreURL
        {
            // Uses the two-argument GetOption, so the result can be null when General or the key
            // is missing.
            get { return GetOption(SECTIONNAME_GENERAL, "LicenseStoreURL"); }

        }

        public string LicenseUnlockCodeURL
        {
            // May return null, like LicenseStoreURL.
            get { return GetOption(SECTIONNAME_GENERAL, "LicenseUnlockCodeURL"); }


        }

        public string LicenseDeactivateURL
        {
            // May return null, like LicenseStoreURL.
            get { return GetOption(SECTIONNAME_GENERAL, "LicenseDeactivateURL"); }

        }


        public string ServiceEmailAddress
        {
            // Read from General only, with a built-in fallback.
            get { return GetOption(SECTIONNAME_GENERAL, "ServiceEmailAddress", "service@vendor.example"); }

        }
        /// <summary>
        /// enable font inverse and outline style
        /// </summary>
        public bool SupportSpecialFontStyles
        { 
            get 
            {
                // Default false when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("SupportSpecialFontStyles", false);
            }
        }


        public bool ShowTestVersion
        {
            get 
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowTestVersion", false);
            }
            set 
            {
                // True is stored in User.General. False removes the user entry, after which the
                // getter reports General's value, or false if General has none. Several boolean
                // setters below use this same store-or-remove pattern.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "ShowTestVersion", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ShowTestVersion");
            }
        }

        /// <summary>
        /// Check latest firmware and software version of printer
        /// </summary>
        public bool AllowTSSUpdate
        {
            get 
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowTSSUpdate", true);
            }
        }

        /// <summary>
        /// close document when enter operatuor mode
        /// </summary>
        public bool CloseDocForOperatorMode
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("CloseDocForOperatorMode", false);
            }

        }

        public bool ShowAutoDataServer
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowAutoDataServer", true);
            }

        }

        public bool EnableAutoDataForAll
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableAutoDataForAll", false);
            }

        }

        /// <summary>
        /// show upgrade printers in update dlg
        /// </summary>
        public bool ShowUpgradePrinters
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowUpgradePrinters", false);
            }
            set
            {
                // Store-or-remove pattern: true is written, false drops the user entry.
                if(value) SetOption(SECTIONNAME_USER_GENERAL, "ShowUpgradePrinters", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ShowUpgradePrinters");
            }
        }

        #region operator mode
        /// <summary>
        /// show all available printers for selection
        /// </summary>
        public bool ShowAllOnlinePrinters
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowAllOnlinePrinters", false);
            }
            set
            {
                // Store-or-remove pattern: false drops the user entry and lets General decide.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "ShowAllOnlinePrinters", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ShowAllOnlinePrinters");
            }
        }

        public string OperatorModeLastConnectedPrinter
        {
            get
            {
                // Read from User.General only, with no General fallback.
                return GetOption(SECTIONNAME_USER_GENERAL, "OperatorModeLastConnectedPrinter", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "OperatorModeLastConnectedPrinter",value);
            }
        }

        /// <summary>
        /// show error detail (text), used for printer status control
        /// </summary>
        public bool ShowErrorDetails
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowErrorDetails", false);
            }

        }
        
        /// <summary>
        /// if true, when data source is DB record, set QTY
        /// </summary>
        public bool EnableQtyColumn
        {
            get
            {
                return GetBoolOptionWithUserOverriden("EnableQtyColumn", false);
            }
            set
            {
                // Writes the value unconditionally, so false is kept in the user file as well.
                SetOption(SECTIONNAME_USER_GENERAL, "EnableQtyColumn", value);
            }
        }

        public bool AutoSyncPrinterTime
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AutoSyncPrinterTime", false);
            }
            set
            {
                // Writes the value unconditionally, so false is kept in the user file as well.
                SetOption(SECTIONNAME_USER_GENERAL, "AutoSyncPrinterTime", value);
            }
        }

        /// <summary>
        /// Also show print node that don't have permission for this printer
        /// </summary>
        public bool EnableAllPrinterTypes
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableAllPrinterTypes", false);
            }

        }

        public bool ShadowPrinter
        {
            get
            {
                return GetBoolOptionWithUserOverriden("ShadowPrinter", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "ShadowPrinter", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ShadowPrinter");
            }
        }

        public bool DBEnableMessageCache
        {
            get
            {
                // Default true when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("DBEnableMessageCache", true);
            }
            set
            {
                if (!value) SetOption(SECTIONNAME_USER_GENERAL, "DbEnableMessageCache", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "DbEnableMessageCache");
            }
        }

        public bool OpenFileEnabled
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("OpenFileEnabled", true);
            }

        }
        /// <summary>
        /// allow change communication port
        /// </summary>
        public bool EnablePortChange
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnablePortChange", true);
            }

        }
        /// <summary>
        /// if (or 1) use software keyboard. 2 means replace characters
        /// </summary>
        public int CustomKeyboardMaxChar
        {
            get
            {
                // Default 1 when neither User.General nor General has the key.
                return GetIntOptionWithUserOverriden("CustomKeyboardMaxChar", 1);
            }

        }

        /// <summary>
        /// enable One-Shot Print Mode (mode 130)
        /// </summary>
        public bool OneShotModeEnabled
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("OneShotModeEnabled", true);
            }

        }
       
        /// <summary>
        /// check element layout when edit text element
        /// </summary>
        public bool DisplayPlaceHolderChar
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("DisplayPlaceHolderChar", false);
            }

        }
         
        /// <summary>
        /// This is used to mark length of field that supports (automatic) reformat/convert
        /// </summary>
        public char MaskCharToCalculateWidth
        {
            get
            {
                // User.DefaultGeneral is checked first and User.General second; General is not
                // consulted.
                string value1 = GetOption(SECTIONNAME_USER_DEFAULTGENERAL, "MaskCharToCalculateWidth", string.Empty);
                if (string.IsNullOrEmpty(value1))
                {
                    value1 = GetOption(SECTIONNAME_USER_GENERAL, "MaskCharToCalculateWidth", string.Empty);
                }

                // Whitespace-only text also falls back. For example, "  " yields 'X', while "#9"
                // yields '#', since only the first character is returned.
                if (string.IsNullOrWhiteSpace(value1)) value1 = "X";
                return value1[0];
            }

        }

  
        public int MaximumAutoData
        {
            // The stored key is "MaxAutoData". The default is 32.
            get { return GetIntOptionWithUserOverriden("MaxAutoData", 32); }
            set 
            {
                // Stores only values other than 32. Setting 32 removes the user entry, so a
                // General value, if any, then applies.
                if (value != 32) SetOption(SECTIONNAME_USER_GENERAL, "MaxAutoData", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "MaxAutoData"); 
            }
        }

        /// <summary>
        /// 2015/05/01: only show invert/inverse mode for Linear Bar/GS1 DataBar/Code 128
        /// </summary>
        public bool BarcodeInvertInverseEnabled
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("BarcodeInvertInverseEnabled", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "BarcodeInvertInverseEnabled", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "BarcodeInvertInverseEnabled");
            }

        }

        /// <summary>
        /// if true, support TRANSPARENT background color of bitmap when export/save
        /// </summary>
        public bool EnableBitmapTransparency
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableBitmapTransparency", false);
            }

        }
      

        /// <summary>
        /// 20160902: show (serial port and) socket connect/disconnect button
        /// </summary>
        public bool ShowConnectDisconnect
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowConnectDisconnect", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "ShowConnectDisconnect", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ShowConnectDisconnect");
            }
        }
        /// <summary>
        /// for export: allow to use message name in Chinese character
        /// </summary>
        public bool EnableUnicodeMessageName
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableUnicodeMessageName", true);
            }

        }

     
        /// <summary>
        /// if not supported, hide justify format in toolbar and context menu
        /// </summary>
        public bool EnableTextJustify
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableTextJustify", true);
            }

        }

        public bool EnableScanIPMode
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableScanIPMode", true);
            }

        }

        public bool EnablePrintStationSupport
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnablePrintStationSupport", true);
            }

        }

        public bool EnableDBServerExportToUSB
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableDBServerExportToUSB", true);
            }

        }

        /// <summary>
        /// when input from keyboard, display data entry dlg
        /// </summary>
        public bool ShowTextDataDlg
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowTextDataDlg", false);
            }

        }

        /// <summary>
        /// if true, always use FreeType rendering engine, 
        /// no matter whether font is InQkSmart supported font file
        /// </summary>
        public bool ForceTrueTypeFontSupport
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ForceTrueTypeFontSupport", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "ForceTrueTypeFontSupport", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ForceTrueTypeFontSupport");
            }
        }

        /// <summary>
        /// for pz mode, use true type font or DOD font
        /// </summary>
        public string PZFontFile
        {
            // The PZ and DOD font settings live in User.DefaultText only. There is no General
            // fallback, just the built-in default text.
            get => GetOption(SECTIONNAME_USER_DEFAULTTEXT, "PZ Font File", "* Arial,Regular");
            set => SetOption(SECTIONNAME_USER_DEFAULTTEXT, "PZ Font File", value);
        }

        public int PZFontHeight
        {
            // Default height 64 when the key is missing.
            get => GetIntOption(SECTIONNAME_USER_DEFAULTTEXT, "PZ Font Height", 64);
            set => SetOption(SECTIONNAME_USER_DEFAULTTEXT, "PZ Font Height", value);
        }

        public string PZFontWidthX
        {
            // Kept as text rather than a number. The default is "1".
            get => GetOption(SECTIONNAME_USER_DEFAULTTEXT, "PZ Font Width", "1");
            set => SetOption(SECTIONNAME_USER_DEFAULTTEXT, "PZ Font Width", value);
        }

        /// <summary>
        /// for CIJ or PZ mode, one DOD font to export
        /// </summary>
        public string DODFontFile
        {
            get
            {
                // Default font file name when the key is missing.
                return GetOption(SECTIONNAME_USER_DEFAULTTEXT, "DOD Font File", "7x7.DOD");
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTTEXT, "DOD Font File", value);
            }
        }

        public string CIJFontFile
        {
            get
            {
                // Default CIJ font file name when the key is missing.
                return GetOption(SECTIONNAME_USER_DEFAULTTEXT, "CIJ Font File", "CIJ_6x7.DOD");
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTTEXT, "CIJ Font File", value);
            }
        }

        /// <summary>
        /// for CIJ or PZ mode, printer raster mode
        /// </summary>
        public string CIJRasterMode
        {
            get
            {
                // Stored as the enum member's name, with None's name as the default. Callers parse
                // this text themselves.
                return GetOption(SECTIONNAME_USER_DEFAULTTEXT, "CIJ Raster Mode", MessageModel.PrinterData.RasterModeEnum.None.ToString());
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTTEXT, "CIJ Raster Mode", value);
            }
        }

        /// <summary>
        /// if enabled, allow automatic change between portrait and landscape mode, and other mode if needed
        /// </summary>
        public bool AllowAutoUserDataRotation
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowAutoUserDataRotation", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "AllowAutoUserDataRotation", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "AllowAutoUserDataRotation");
            }
        }

        /// <summary>
        /// for cj400, printer/firmware may support 9x7C direct, or simulate 9x7
        /// each row 7 jets
        /// </summary>
        public bool AllowRasterMode9x7C
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowRasterMode9x7C", false);
            }
        }

        /// <summary>
        /// true: manually input data source table name
        /// </summary>
        public bool AllowInputTableName
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowInputTableName", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "AllowInputTableName", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "AllowInputTableName"); 
            }
        }

        /// <summary>
        /// use EXP_VWBL in operator mode
        /// </summary>
        public bool   OperatorModeMsgEditor
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("OperatorModeMsgEditor", true);
            }

        }

        /// <summary>
        /// test element property editor
        /// </summary>
        public bool TestElementPropertyEditor
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("TestElementPropertyEditor", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "TestElementPropertyEditor", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "TestElementPropertyEditor"); 
            }

        }
        /// <summary>
        /// render barcdoe and draw finish elements tinted image on main thread, with provided integer dpi
        /// 2016/01/05: use as dpi simulation of real dpi (1200/600/300) for 1500 ZT4.
        /// if this value has fraction (such as 1500/64), 
        /// </summary>
        public int SimulateDpiTint
        {
            get
            {
                // Default 0 when neither section has the key.
                return GetIntOptionWithUserOverriden("SimulateDpiTint", 0);
            }
            set 
            {
                // Zero removes the user entry. Any other value is stored.
                if(value!=0) SetOption(SECTIONNAME_USER_GENERAL, "SimulateDpiTint", value); 
                else RemoveOption(SECTIONNAME_USER_GENERAL, "SimulateDpiTint");
            }
        }


        /// <summary>
        /// Only the printer type's middle values defer to the user. Always and No are fixed
        /// answers. For any other value, the per-printer choice is looked up by serial number in
        /// User.ReloadCfgFromMsg.
        /// </summary>
        public bool GetReloadConfigFromMessageSettingForPrinter(PrinterModel printer)
        {
            PrinterTypeModel.ReloadConfigFromMessageEnum t = printer.PrinterType.ReloadConfigFromMessage;
            if (t == PrinterTypeModel.ReloadConfigFromMessageEnum.Always) return true;
            else if (t == PrinterTypeModel.ReloadConfigFromMessageEnum.No) return false;
            else
            {
                bool defaultValue = false;
                // The type's UserSelectYes value only supplies the default when no per-printer
                // choice has been saved. For example, a printer with no entry reports true under
                // UserSelectYes, and false otherwise.
                if (t == PrinterTypeModel.ReloadConfigFromMessageEnum.UserSelectYes) defaultValue = true;

                return GetBoolOption(SECTIONNAME_USER_RELOADCFGFROMMSG, printer.SerialNo, defaultValue);
            }
        }
        /// <summary>
        /// Stores the choice keyed by the printer's serial number. The getter reads that key only
        /// when the type leaves the decision to the user.
        /// </summary>
        public void SetReloadConfigFromMessageSettingForPrinter(PrinterModel printer, bool newValue)
        {
            SetOption(SECTIONNAME_USER_RELOADCFGFROMMSG, printer.SerialNo, newValue);
        }


        public OpModeTrackCounterEnum OpModeTrackCounter
        { 
            get
            {
                // Read as int through the User.General-then-General lookup and narrowed through
                // short. Always is the default when neither section has the key.
                return (OpModeTrackCounterEnum)(short)GetIntOptionWithUserOverriden("OpModeTrackCounter", (int)OpModeTrackCounterEnum.Always);
            }
            set
            {
                // Writes the short value as plain digits, so GetIntOption can read it back.
                SetOption(SECTIONNAME_USER_GENERAL, "OpModeTrackCounter", ((short)value).ToString());
            }

        }

        public bool ShowMessageBuildTime
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowMessageBuildTime", true);
            }
            set
            {
                // Writes "True" or "False", the text bool.ToString produces.
                SetOption(SECTIONNAME_USER_GENERAL, "ShowMessageBuildTime", value.ToString());
            }

        }

        /// <summary>
        /// allow user to select from previous input
        /// </summary>
        public bool EnableUserDataDropDown
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableUserDataDropDown", true);
            }
        }

        /// <summary>
        /// for cij, to compensate remaining DPI errors
        /// first introduce to another project, 2013: (299.9/0.074738*6.36/6.466945/300)=0.999258
        /// but we found powder plate is the project is oval:
        /// with length on X axis = 39.2/40, and 32.2/40 on Y axis
        /// X dpi = 300/(1 + (300/64.0)*0.074738*6.36/(2*pi*6.4777725)) = 284.445 .
        /// with this dpi, moving ball actual x distance = 10.04 inches
        /// bump: 32.2/40 * 10.04 = 8.064 . seems not correct
        /// A: this is not direct result of calculation
        /// if we set dpi = 284.445, make barcode module height/width integer
        /// 2014/11/19: this applies only to send message to printer. 
        /// </summary>
        public float DpiCorrection
        {
            get
            {
                // for compatibility, CJ: 0
                return (float)GetDoubleOptionWithUserOverriden("DpiCorrection", 0.0);
            }
            set
            {
                
                float dpiCorrection0 = DpiCorrection;
                if (value <= 0f || value >= 1f)
                {
                    dpiCorrection0 = 0f;
                }
                else if (dpiCorrection0 <= 0f || dpiCorrection0 >= 1f)
                {
                    dpiCorrection0 = 0.6f;
                }

                SetOption(SECTIONNAME_USER_GENERAL, "DpiCorrection", dpiCorrection0);
            }
        }

        /// <summary>
        /// same as above: but read firmware version
        /// It is a bug for PZ/CIJ dynamic dpi:
        /// when message is saved, will change hard dpi and we can not change back
        /// </summary>
        public bool DynaDpiCorrection
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("DynaDpiCorrection", false);

            }
            set 
            {
                // Writes the value unconditionally to User.General.
                SetOption(SECTIONNAME_USER_GENERAL, "DynaDpiCorrection", value);
            
            }
        }

          
        /// <summary>
        /// show dyna element info in message editor statusbar
        /// </summary>
        public bool ShowDynaElementInfo
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowDynaElementInfo", false);
            }
            // Writes the bool's text form to User.General.
            set { SetOption(SECTIONNAME_USER_GENERAL, "ShowDynaElementInfo", value.ToString()); }

        }

        /// <summary>
        /// not in use now
        /// </summary>
        public bool AllowCIJShortTermClean
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowCIJShortTermClean", false);
            }

        }

        /// <summary>
        /// if true, font characters are embedded into bitmap, 
        /// otherwise, bitmap is each printable text element is persisted as single file
        /// </summary>
        public bool AllowCIJEmbedADText
        {
            // Default true when neither section has the key.
            get { return GetBoolOptionWithUserOverriden("AllowCIJEmbedADText", true); }

        }
        /// <summary>
        /// usually 8.35, 9.67, 10.2 (CJ600)
        /// </summary>
        public double MaxSubstrateWidth
        {
            get
            {
                // Default 240.0 when neither User.General nor General has the key.
                return GetDoubleOptionWithUserOverriden("MaxSubstrateWidth", 240.0);
                
            }
            set
            {
                // Only a value other than 240.0 is stored. 240.0 removes the user entry, so
                // General then decides.
                if (value != 240.0) SetOption(SECTIONNAME_USER_GENERAL, "MaxSubstrateWidth", value); //in Inch, for CIJ, range is usually 0-6.3
                else RemoveOption(SECTIONNAME_USER_GENERAL, "MaxSubstrateWidth");
            }
        }


        public bool AllowResizingOperatorMode
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowResizingOperatorMode", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "AllowResizingOperatorMode", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "AllowResizingOperatorMode"); 
            }

        }

        public bool EnableSecurityMode
        {
            get
            {
                // The stored key is "EnableSecurityMode7041", not the property name. The default
                // is true.
                return GetBoolOptionWithUserOverriden("EnableSecurityMode7041", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "EnableSecurityMode7041", value);
            }
        }

        public bool KeepTempMessage
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("KeepTempMessage",false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "KeepTempMessage", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "KeepTempMessage");

            }

        }

        public string LastPrinterUpdatePackage
        {
            // User.General text, else General, else empty.
            get { return GetStringOptionWithUserOverriden("LastPrinterUpdatePackage", string.Empty); }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "LastPrinterUpdatePackage", value);
            }
        }

        public string LastInkSystemUpdatePackage
        {
            // Same lookup as LastPrinterUpdatePackage, under its own key.
            get { return GetStringOptionWithUserOverriden("LastInkSystemUpdatePackage", string.Empty); }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "LastInkSystemUpdatePackage", value);
            }
        }

        /// <summary>
        /// fixed/dynamic variable DB field
        /// </summary>
        public bool EnableDBFieldFormat
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableDBFieldFormat", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "EnableDBFieldFormat", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "EnableDBFieldFormat");

            }
        }

        public bool AllowEditDBData
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowEditDBData",false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if(value) SetOption(SECTIONNAME_USER_GENERAL, "AllowEditDBData",value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "AllowEditDBData");
            }
        }

        public bool EmailWithOutlook
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EmailWithOutlook", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "EmailWithOutlook", value);
            }

        }

        public bool AllowEditDBDataForAll
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowEditDBDataForAll",false);
            }
            set 
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "AllowEditDBDataForAll", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "AllowEditDBDataForAll");
            }
        }

        public bool AllowElementTint
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowElementTint", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "AllowElementTint", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "AllowElementTint");
            }
        }
        /// <summary>
        /// arabic/hebrew
        /// </summary>
        public bool   EnableRightToLeftLayout
        {
            get
            {
                // The stored key is "EnableRtoL". The default is true.
                return GetBoolOptionWithUserOverriden("EnableRtoL", true);
            }

        }

        /// <summary>
        /// 2014/03/29: control whether barcode element support is enabled in editor, to fix bug.
        /// 2015/09: if disabled, barcode element is supported. only not allow to edit
        /// </summary>
        public bool   ForceBarcodeSupport
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ForceBarcodeSupport",false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "ForceBarcodeSupport", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ForceBarcodeSupport");
            }

        }

        /// <summary>
        /// for cj400 mo, ci, Model # (for MarkIT and QuickPrint)
        /// </summary>
        public string   BarcodeCommandPrefix
        {
            get
            {
                // User.General text, else General, else the built-in prefix.
                return GetStringOptionWithUserOverriden("BarcodeCommandPrefix", "~@");
            }
           
        }

        public string AllowedMessageNameChars
        {
            get
            {
                // Two-argument GetOption on General, so the result is null when the key is
                // missing.
                return GetOption(SECTIONNAME_GENERAL, "AllowedMessageNameChars");
            }

        }

        public bool EnableConvertToGraphic
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableConvertToGraphic", true);
            }

        }


        /// <summary>
        /// default false: 2014/06/13
        /// </summary>
        public bool   KeepOriginalGraphicSize
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("KeepOriginalGraphicSize",false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "KeepOriginalGraphicSize", value);
            }
        }

        public bool DisableLicenseCheck
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("DisableLicenseCheck", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "DisableLicenseCheck", value);
            }
        }

        /// <summary>
        /// When set, makes it possible to split a dynaelement into lineflow and (LowerPower) static.
        /// </summary>
        public bool AllowSplitDynaElement
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowSplitDynaElement", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "AllowSplitDynaElement", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "AllowSplitDynaElement");
            }
        }

        public MessageAutoScaleModeEnum   PasteScaleMode
        {
            get
            {
                MessageAutoScaleModeEnum t = MessageAutoScaleModeEnum.AutoScaleFit;
                // The fallback text is AutoScaleFit's own name, so a missing key parses back to
                // AutoScaleFit.
                string value = GetOption(SECTIONNAME_USER_GENERAL, "PasteScaleMode", t.ToString());

                Enum.TryParse<MessageAutoScaleModeEnum>(value, out t);

                return t;
            }
            set
            {
                // Stored as the enum member's name, which the getter parses back.
                SetOption(SECTIONNAME_USER_GENERAL, "PasteScaleMode", value.ToString());
            }

        }

        /// <summary>
        /// Tablet Operator Mode license part #: 1890001
        /// cj400: 1892010 : no longer
        /// </summary>
        public string TabletOperatorModeLicensePartNo
        {
            get
            {
                // User.General, then General, then the built-in part number text.
                return GetStringOptionWithUserOverriden("TabletOperatorModeLicensePartNo", "1890001");
            }
        }

        /// <summary>
        /// DB Message Server license part #: 1890003
        /// </summary>
        public string DBMessageServerLicensePartNo
        {
            get
            {
                // User.General, then General, then the built-in part number text.
                return GetStringOptionWithUserOverriden("DBMessageServerLicensePartNo", "1890003");
            }
        }

        /// <summary>
        ///  2014/04/22: always true for all users
        /// </summary>
        public bool  TabletShowDeleteButton
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("TabletShowDeleteButton", true);
            }

        }

        /// <summary>
        /// default false: draw message with good size calculation
        /// </summary>
        public bool TabletPreviewSubstrateSize
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("TabletPreviewSubstrateSize", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "TabletPreviewSubstrateSize", value);
            }
        }



        /// <summary>
        /// If true, total document range with margin
        /// </summary>
        public bool ExtraDocumentBound
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ExtraDocumentBound",false);
            }

        }
        /// <summary>
        /// Pure white bg trick: set substrate head side automatically
        /// </summary>
        public bool   UpdateSubstratePrintheadSide
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("UpdateSubstratePrintheadSide", true);
            }

        }

        /// <summary>
        /// auto-start mode: operator/api/normal
        /// </summary>
        public bool AutoStartOperatorMode
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("AutoStartOperatorMode", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "AutoStartOperatorMode",value);
            }
        }

        /// <summary>
        /// Has no key of its own: it always reports the same value as AutoStartOperatorMode.
        /// </summary>
        public bool AutoStopOperatorMode { get { return AutoStartOperatorMode; } }

        /// <summary>
        /// Always true now
        /// </summary>
        public bool DBFieldSupport   
        { 
            // A constant with no stored option behind it.
            get{return true;} 
        }

        /// <summary>
        /// in additition to OrionRemoteVersionInfo.xml inside FTP working folder, 
        /// additional remote version info file (in additional FTP site)
        /// </summary>
        public string RemoteVersionInfoFile
        {
            get
            {
                // User.General text, else General, else empty.
                return GetStringOptionWithUserOverriden("RemoteVersionInfoFile", string.Empty);
            }
            set
            {
                // A null or empty value removes the user entry instead of storing an empty string.
                if (!string.IsNullOrEmpty(value)) SetOption(SECTIONNAME_USER_GENERAL, "RemoteVersionInfoFile", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "RemoteVersionInfoFile");
            }

        }

        /// <summary>
        /// support some valid expression to change TtfFirstImageRenderHint
        /// </summary>
        public bool    TtfFlexibleWidthX
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("TtfFlexibleWidthX", true);
            }

        }
        

        /// <summary>
        /// not in use now (>= Feb 2014)
        /// xmldata over this length can not generate 2D barcode
        /// </summary>
        public int MaxXmlDataLength
        {
            // Default 2450 when neither section has the key.
            get {return GetIntOptionWithUserOverriden("MaxXmlDataLength", 2450); }
            set 
            {
                // Only a value other than 2450 is stored. 2450 removes the user entry.
                if(value!=2450) SetOption(SECTIONNAME_USER_GENERAL, "MaxXmlDataLength", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "MaxXmlDataLength");
            }
        }
        /// <summary>
        /// not in use now (>= Feb 2014)
        /// max len of textdata which is binded to linear barcode or 2d barcodes
        /// but Text element itself has no limit
        /// </summary>
        public int MaxTextDataLength
        {
            // Default 512 when neither section has the key.
            get { return GetIntOptionWithUserOverriden("MaxTextDataLength", 512); }
            set
            {
                // Only a value other than 512 is stored. 512 removes the user entry.
                if (value != 512) SetOption(SECTIONNAME_USER_GENERAL, "MaxTextDataLength", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "MaxTextDataLength");
            }
        }

        /// <summary>
        /// 2/12/2014: for ZT4: driver compare PRINTER version to FIRMWARE version
        /// </summary>
        public bool SkipPrinterVersionCheck
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("SkipPrinterVersionCheck",false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "SkipPrinterVersionCheck", value);
            }
        }

        public int SendMessageAutoCloseTime
        {
            get
            {
                // Default 0 when neither section has the key.
                return GetIntOptionWithUserOverriden("SendMessageAutoCloseTime", 0);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "SendMessageAutoCloseTime", value);
            }
        }

        public bool   CIJAutoTrimLeadingSpace
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("CIJAutoTrimLeadingSpace",false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "CIJAutoTrimLeadingSpace", value);
            }
        }

        /// <summary>
        /// 2015/12/26: file transfer time for liquids: text element is filled one by one
        /// </summary>
        public bool   CheckAndSkipExistingFontFromConfig
        {
            get
            {
                // The stored key is "SkipExistingFont". The default is false.
                return GetBoolOptionWithUserOverriden("SkipExistingFont",false);
            }

        }
        /// <summary>
        /// 2014/09/09: 0: exactly match by default for train print; 
        /// 254: type exactly matching counted: head 2nd level match
        /// 255: type exactly matching counted: head 1st level match
        /// </summary>
        public int PrinterExactMatchLevel
        {
            get
            {
                // The getter can also write to the store: it migrates the older boolean option the
                // first time it finds level 0.
                int m = GetIntOptionWithUserOverriden("PrinterExactMatchLevel", 0);
                // Only 0, 252, 254 and 255 are accepted. Anything else is treated as 0. For
                // example, a stored 7 becomes 0, while 252 passes through.
                if ((m != 0 && m != 255 && m != 254) && m!=252) m = 0;
                if (m == 0)
                {
                    // The older boolean PrinterExactMatch set to false means level 254. That level
                    // is written under the new key and the old key is removed, so the next read
                    // finds 254 directly. Since SetOption is used, this read can raise a change
                    // event.
                    if(!GetBoolOptionWithUserOverriden("PrinterExactMatch",true))
                    {
                        m = 254;
                        SetOption(SECTIONNAME_USER_GENERAL, "PrinterExactMatchLevel", m);
                        RemoveOption(SECTIONNAME_USER_GENERAL, "PrinterExactMatch");
                    }
                }
                return m;
            }
            set
            {
                // Zero is the default and removes the user entry. Any other value is stored as
                // given, without the getter's range check.
                if(value!=0)SetOption(SECTIONNAME_USER_GENERAL, "PrinterExactMatchLevel", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "PrinterExactMatchLevel");
            }
        }

        /// <summary>
        /// exclude hit/head number from printer match for train printer: vehicle scan
        /// </summary>
        public bool   SkipPrintheadCountCheck
        {
            get
            {
                // Default true when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("SkipPrintheadCountCheck", true);
            }
            set
            {
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "SkipPrintheadCountCheck", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "SkipPrintheadCountCheck");
                
            }

        }

        /// <summary>
        /// 2015/07/01: manually select import print node
        /// </summary>
        public bool   SkipImportPrintNodeCheck
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("SkipImportPrintNodeCheck", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "SkipImportPrintNodeCheck", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "SkipImportPrintNodeCheck");
            }

        }

        public bool   SkipSyncSubstrateSize
        {
            get
            {
                // A constant with no stored option behind it.
                return true;
            }

        }
        /// <summary>
        /// if printer dpi is changed (future), printer may not be able to contain message.
        /// if true, send it anyway
        /// </summary>
        public bool   IgnoreIfMessageSizeIsLarger
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("IgnoreIfMessageSizeIsLarger",true);
            }

        }

        /// <summary>
        /// if true, save all element bitmaps to bitmap folder,
        /// even if tolerated font is not in use, 
        /// even if original element is dynamic. this will increase file size
        /// default false in (final) released editor
        /// </summary>
        public bool SaveAllElementsBitmap
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("SaveAllElementsBitmap", false);

            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "SaveAllElementsBitmap", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "SaveAllElementsBitmap");
            }
        }

        /// <summary>
        /// InkUsageInfo.BitmapDataMemorySize = Core.MessageRenderer.MemoryMonitor.TotalReservedBytes in Editor.MessageView
        /// InkUsageInfo.MessageMemorySize = Core.MessageRenderer.MemorySizeOfMessage
        /// when manually clean up, Core.MessageRenederer.MemoryMonItor.TotalReservedBytes = 0
        /// </summary>
        public bool SaveStaticElementsBitmap           
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("SaveStaticElementsBitmap",true);
            }

        }

        /// <summary>
        /// build message and caculate ink usage for editor InkUsage.MemorySize
        /// </summary>
        public bool   ExcludeStaticElementsFont      
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("ExcludeStaticElementsFont", true);
            }

        }

        public string   BarcodeNewLineFlag          
        {
            get
            {
                // The default is the two-character text backslash followed by n, not a newline
                // character.
                return GetStringOptionWithUserOverriden("BarcodeNewLineFlag", "\\n");
            }
            set
            {
                // The default text removes the user entry. Any other text is stored.
                if (value != "\\n") SetOption(SECTIONNAME_USER_GENERAL, "BarcodeNewLineFlag", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "BarcodeNewLineFlag");
            }

        }
        public NewLineCharEnum BarcodeNewLineChar
        { 
            get
            {
                NewLineCharEnum nl;
                // The fallback text is CR's name. Unparsable text also yields CR.
                string lineChar = GetOption(SECTIONNAME_USER_GENERAL, "BarcodeNewLineChar", NewLineCharEnum.CR.ToString());
                if (!Enum.TryParse<NewLineCharEnum>(lineChar, out nl))
                {
                    nl = NewLineCharEnum.CR;
                }

                return nl;
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "BarcodeNewLineChar", value.ToString());
            }
        }

        public float FreeTypeItalicFactor
        {
            get
            {
                // Read as double and narrowed to float. The default is 0.
                return (float)GetDoubleOptionWithUserOverriden("FreeTypeItalicFactor", 0.0);
            }
            set
            {
                // Zero removes the user entry. Any other value is stored.
                if (value != 0f) SetOption(SECTIONNAME_USER_GENERAL, "FreeTypeItalicFactor", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "FreeTypeItalicFactor");
            }
        }

        public float FreeTypeBoldFactor
        {
            get
            {
                // Read as double and narrowed to float. The default is 0.
                return (float)GetDoubleOptionWithUserOverriden("FreeTypeBoldFactor", 0.0);
            }
            set
            {
                // Zero removes the user entry. Any other value is stored.
                if (value != 0f) SetOption(SECTIONNAME_USER_GENERAL, "FreeTypeBoldFactor", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "FreeTypeBoldFactor");
            }
        }

        public bool FreeTypeBoldSimulate
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("FreeTypeBoldSimulate", true);
            }
            set
            {
                // Inverse of the usual pattern: false is stored, while true removes the user entry
                // and lets General or the default of true apply.
                if (!value) SetOption(SECTIONNAME_USER_GENERAL, "FreeTypeBoldSimulate", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "FreeTypeBoldSimulate");
            }
        }
        #endregion 

        #region MyRegion : Form Settings

        public Point LastLocation
        {
            get
            {
                // Stored as "x,y" text in User.General. A missing or unreadable entry yields (0,0)
                // through StringToPoint's default.
                string s = GetOption(SECTIONNAME_USER_GENERAL, "LastLocation", string.Empty);
                return GeneralUtility.StringToPoint(s, new Point(0, 0));
            }
            set
            {
                // Writes "x,y", the same shape the getter parses.
                string s = string.Format("{0},{1}", value.X, value.Y);
                SetOption(SECTIONNAME_USER_GENERAL, "LastLocation", s);
            }
        }
        public Size LastSize
        {
            get
            {
                string s = GetOption(SECTIONNAME_USER_GENERAL, "LastSize", string.Empty);
                // Width and height are parsed as a point. The default (-1,-1) yields Size(-1,-1)
                // when nothing has been saved.
                Point pt = GeneralUtility.StringToPoint(s, new Point(-1, -1));
                return new Size(pt.X, pt.Y);
            }
            set
            {
                string s = string.Format("{0},{1}", value.Width, value.Height);
                SetOption(SECTIONNAME_USER_GENERAL, "LastSize", s);
            }
        }
        public bool ShowLogOnConnect
        {
            // From here on, many getters read User.General with GetBoolOption directly, so General
            // is not consulted and the built-in default applies when the user key is missing.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowLogOnConnect", false); }

        }

        /// <summary>
        /// show price in dlgs
        /// </summary>
        public bool HideInkCostEstimate
        {
            // Default true, read from User.General only.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "HideInkCostEstimate", true); }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "HideInkCostEstimate", value);
            }
        }

        /// <summary>
        /// export/import from file
        /// </summary>
        public bool UseEncoderDividerDpi
        {
            // Default false, read from User.General only.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "UseEncoderDividerDpi", false); }
            // Store-or-remove pattern: false removes the user entry.
            set { if(value)SetOption(SECTIONNAME_USER_GENERAL, "UseEncoderDividerDpi", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "UseEncoderDividerDpi");
            }

        }

        public string LastExportFolder
        {
            // The stored key is "ExportFolder". The default is empty.
            get { return GetOption(SECTIONNAME_USER_GENERAL, "ExportFolder", string.Empty); }
            set{ SetOption(SECTIONNAME_USER_GENERAL, "ExportFolder", value);}

        }

        public bool LastExportClearFolderFirst
        {
            // The stored key is "ExportClearFolderFirst". The default is false.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ExportClearFolderFirst", false); }
            set{ SetOption(SECTIONNAME_USER_GENERAL, "ExportClearFolderFirst", value);}

        }

        public bool LastExportReferencedPrintersOnly
        {
            // The stored key is "ExportReferencedPrintersOnly". The default is true.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ExportReferencedPrintersOnly", true); }
            set{ SetOption(SECTIONNAME_USER_GENERAL, "ExportReferencedPrintersOnly", value);}

        }

        public string LastImportFolder
        {
            // The stored key is "ImportFolder". The default is empty.
            get { return GetOption(SECTIONNAME_USER_GENERAL, "ImportFolder", string.Empty); }
            set{ SetOption(SECTIONNAME_USER_GENERAL, "ImportFolder", value);}

        }

        public bool LastImportClearFolderFirst
        {
            // The stored key is "ImportClearFolderFirst". The default is false.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ImportClearFolderFirst", false); }
            set{ SetOption(SECTIONNAME_USER_GENERAL, "ImportClearFolderFirst", value);}

        }

        public bool LastImportReferencedPrintersOnly
        {
            // The stored key is "ImportReferencedPrintersOnly". The default is true.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ImportReferencedPrintersOnly", true); }
            set{ SetOption(SECTIONNAME_USER_GENERAL, "ImportReferencedPrintersOnly", value);}

        }

        public string LastLoginID
        {
            // The stored key is "LoginID". The default is empty.
            get { return GetOption(SECTIONNAME_USER_GENERAL, "LoginID", string.Empty); }
            set{ SetOption(SECTIONNAME_USER_GENERAL, "LoginID", value);}

        }


        /// <summary>
        /// Stored by member name in User.General. Load also writes SkipSync here when the older
        /// boolean form of the option is found.
        /// </summary>
        public enum SyncOperation
        {
            SkipSync,
            AlwaysSync,
            PromptUser
        }
        /// <summary>
        /// if always skip message sync when open
        /// </summary>
        public SyncOperation AlwaysSkipMessageSyncWhenOpen
        {
            get 
            {
                SyncOperation t = SyncOperation.PromptUser;
                string value = GetOption(SECTIONNAME_USER_GENERAL, "AlwaysSkipMessageSyncWhenOpen", SyncOperation.PromptUser.ToString());

                // Text that is no member name, such as "true" left from the older format, falls
                // back to PromptUser.
                if (!Enum.TryParse<SyncOperation>(value, out t))
                {
                    t = SyncOperation.PromptUser;
                }

                return t;
            }
            set
            {
                // Writes the member name, for example "AlwaysSync".
                SetOption(SECTIONNAME_USER_GENERAL, "AlwaysSkipMessageSyncWhenOpen", value.ToString());
            }
        }

        public bool RefreshPrinterListOnMessageSend
        {
            get
            {
                // Default true, read from User.General only.
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "RefreshPrinterListOnMessageSend", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "RefreshPrinterListOnMessageSend", value);
            }

        }

        #endregion

        public PropertyList GetLanguageList()
        {
            // Returns the Language section from the store, or whatever GetItem returns when that
            // section is missing.
            return GetSection(SECTIONNAME_LANGUAGE);
        }
        #endregion

        #region LogCommunication section 
        /// <summary>
        /// To setup: log key commands or detailed commands
        /// 0: KeyCommandsOnly, 1: NoLog, 2 :Detailed
        /// </summary>
        public CommunicationLogEnum LogCommunication
        {
            get
            {
                // An empty default means a missing key goes down the migration path below.
                string p=GetOption(SECTIONNAME_USER_GENERAL, "LogCommunication", string.Empty);

                CommunicationLogEnum t = CommunicationLogEnum.KeyCommandsOnly;
                // Text that is no member name is treated as the older boolean form of the same
                // key. False maps to NoLog, and anything else to KeyCommandsOnly. The result is
                // written back as a member name, so later reads parse it directly. For example, a
                // stored "False" becomes "NoLog".
                if (!Enum.TryParse<CommunicationLogEnum>(p, out t))
                {
                    if (!GetBoolOptionWithUserOverriden("LogCommunication", true))
                    {
                        t = CommunicationLogEnum.NoLog;
                    }
                    else
                    {
                        t = CommunicationLogEnum.KeyCommandsOnly;
                    }
                    SetOption(SECTIONNAME_USER_GENERAL, "LogCommunication", t.ToString());
                }

                return t;
            }
            set
            {
                // Writes the member name.
                SetOption(SECTIONNAME_USER_GENERAL, "LogCommunication", value.ToString());
            }
        }
        #endregion

        #region Customized QAT for main from settings

        public string QatItemNames
        {
            get 
            {
                // Stored in User.General under "QAT". The default is empty.
                return GetOption(SECTIONNAME_USER_GENERAL, "QAT", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "QAT", value);
            }
        }

        public bool RibbonMinimized
        { 
            get
            {
                // Default false, read from User.General only.
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "RibbonMinimized", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "RibbonMinimized", value);
            }
        }
        /// <summary>
        /// false: show qat above(top) the ribbon for main ui
        /// </summary>
        public bool QatBelowRibbon
        {
            get
            {
                // Default false, read from User.General only.
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "QatBelowRibbon", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "QatBelowRibbon", value);
            }
        }
        #endregion
        #region Ink Usage

        public double InkUsageQtyToPrint
        {
            get
            {
                // Read through GetIntOption from User.InkUsage, default 1000, and widened to
                // double. The setter writes the double's text under the same key.
                return GetIntOption(SECTIONNAME_USER_INKUSAGE, "QtyToPrint", 1000);
            }
            set
            {
                SetOption(SECTIONNAME_USER_INKUSAGE, "QtyToPrint", value);
            }
        }

        #endregion

        #region Main Window Docking settings

        public bool ShowPrintNodeExplorer
        {
            get
            {
                // The docking flags below read User.General only. Most default to true.
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowPrintNodeExplorer", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ShowPrintNodeExplorer", value);
            }
        }

        public bool ShowDefaultPanel
        {
            get
            {
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowDefaultPanel", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ShowDefaultPanel", value);
            }
        }

        public bool ShowPrinterConnections
        {
            get
            {
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowPrinterConnections", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ShowPrinterConnections", value);
            }
        }


        public bool ShowMessageExplorer
        {
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowMessageExplorer", true); }
            set{SetOption(SECTIONNAME_USER_GENERAL, "ShowMessageExplorer", value);}
        }

        public bool ShowPrinthead
        {
            // Default false, unlike the other docking flags.
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowPrinthead", false); }
            set{SetOption(SECTIONNAME_USER_GENERAL, "ShowPrinthead", value);}
        }

        /// <summary>
        /// toggled by shortbar
        /// </summary>
        public bool ShowGrid
        {
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowGrid", true); }
            set{SetOption(SECTIONNAME_USER_GENERAL, "ShowGrid", value);}
        }

        /// <summary>
        /// toggled by shortbar
        /// </summary>
        public bool ShowRuler
        {
            get { return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowRuler", true); }
            set{SetOption(SECTIONNAME_USER_GENERAL, "ShowRuler", value);}

        }
        #endregion

        #region properties

        public MeasureUnitEnum MeasureUnit
        {
            get
            {
                MeasureUnitEnum t= MeasureUnitEnum.Inches;
                // Two-argument GetOption returns null when the key is missing, and Inches is used
                // then or for unparsable text.
                string p=GetOption(SECTIONNAME_USER_GENERAL, "MeasureUnit");
                if (!Enum.TryParse<MeasureUnitEnum>(p, out t)) t = MeasureUnitEnum.Inches;
                return t;
            }
            set
            {
                // The enum value is passed as an object, and SetOption stores its ToString()
                // member name, which the getter parses back.
                SetOption(SECTIONNAME_USER_GENERAL, "MeasureUnit", value);

            }

        }

        /// <summary>
        /// for element position
        /// </summary>
        public string ElementPosUnit
        {
            get
            {
                // Default "column" when the key is missing.
                return GetOption(SECTIONNAME_USER_GENERAL, "ElementPosUnit", "column");
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ElementPosUnit", value);

            }

        }

        /// <summary>
        /// if D, show inches/mm/pixel 
        /// if T, show other units, the same as ruler measure unit
        /// </summary>
        public ElementDisplayFormatEnum ElementDisplayFormat
        {
            get
            {
                ElementDisplayFormatEnum t = ElementDisplayFormatEnum.RealData;
                string p = GetOption(SECTIONNAME_USER_GENERAL, "ElementDisplayFormat");
                // Parsing ignores case. Null or unknown text falls back to RealData.
                if (!Enum.TryParse<ElementDisplayFormatEnum>(p, true, out t)) t = ElementDisplayFormatEnum.RealData;
                return t;
            }
            set
            {
                // Stored as the member name through SetOption's ToString().
                SetOption(SECTIONNAME_USER_GENERAL, "ElementDisplayFormat", value);

            }
        }

        public int MaxUserDataLines
        {
            get
            {
                // Default 1000 when neither User.General nor General has the key.
                return GetIntOptionWithUserOverriden("MaxUserDataLines",1000);
            }

        }
        #endregion 

        #region OperatorMode section, Username takeover
        public string OperatorModePassword
        {
            get
            {
                // Kept in User.OperatorMode under "Password" and written to the user file with the
                // other operator-mode options.
                return GetOption(SECTIONNAME_USER_OPERATORMODE, "Password", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "Password", value);
            }
        }

        public string OperatorModeDisabledFeatures
        {
            get
            {
                // Every read also removes the older "Features" key, so it disappears from the
                // store and from the next saved user file.
                RemoveOption(SECTIONNAME_USER_OPERATORMODE, "Features");
                string results=GetOption(SECTIONNAME_USER_OPERATORMODE, "DisabledFeatures", string.Empty);
                return results;
            }
            set
            {
                // Null removes the entry, so the getter then returns an empty string.
                if (value == null)
                {
                    RemoveOption(SECTIONNAME_USER_OPERATORMODE, "DisabledFeatures");
                    return;
                }
                // Blank text is stored as ";" so the entry stays present. The getter then returns
                // ";" rather than the empty default.
                if (value.Trim() == string.Empty) value = ";";
                SetOption(SECTIONNAME_USER_OPERATORMODE, "DisabledFeatures", value);
            }
        }

        public bool ShowOperatorModeOnStartup
        {
            get
            {
                // The stored key is "Start-up". The default is false.
                return GetBoolOption(SECTIONNAME_USER_OPERATORMODE, "Start-up", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "Start-up", value);
            }
        }

        public string TabletAutoConnectPrinterSN
        {
            get
            {
                // The stored key is "AutoConnectSN". The default is empty.
                return GetOption(SECTIONNAME_USER_OPERATORMODE, "AutoConnectSN", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "AutoConnectSN", value);
            }
        }

        /// <summary>
        /// if set, when exit, reboot or power off application dont exit or show dlg
        /// </summary>
        public bool DontAllowOperatorModeExit
        {
            get
            {
                // The stored key is "DontAllowExit". The default is true.
                return GetBoolOption(SECTIONNAME_USER_OPERATORMODE, "DontAllowExit", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "DontAllowExit", value);
            }
        }
        /// <summary>
        /// select between Tablet Operator Mode and DB Message Server
        /// </summary>
        public OperatorModeEnum CurrentOperatorMode
        {
            get
            {
                // The fallback text is TabletOperatorMode's name.
                string s=GetOption(SECTIONNAME_USER_OPERATORMODE, "Current", OperatorModeEnum.TabletOperatorMode.ToString());
                OperatorModeEnum v = OperatorModeEnum.TabletOperatorMode;
                // Unknown text also yields TabletOperatorMode.
                if (!Enum.TryParse<OperatorModeEnum>(s, out v))
                {
                    v = OperatorModeEnum.TabletOperatorMode;
                }

                return v;
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "Current", value.ToString());
            }
        }

        public int OpModeAutoDataCount
        {
            get
            {
                // Default 0, read from User.OperatorMode only.
                return GetIntOption(SECTIONNAME_USER_OPERATORMODE, "AutoDataCount", 0);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "AutoDataCount", value);
            }
        }

        public string[] OpModeMonitoredPrinters
        {
            get
            {
                // Stored as one semicolon-separated string.
                string s = GetOption(SECTIONNAME_USER_OPERATORMODE, "MonitoredPrinters", string.Empty);
                // Empty pieces are dropped. For example, "A;;B;" gives ["A","B"], and an empty
                // string gives an empty array.
                return s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            }
            set
            {
                // Joins the names with ';'. For example, ["A","B"] is stored as "A;B". An empty
                // array removes the entry instead of storing an empty string.
                StringBuilder sb = new StringBuilder();
                foreach (string s in value)
                {
                    if (sb.Length > 0) sb.Append(';');
                    sb.Append(s);
                }

                if (sb.Length == 0) RemoveOption(SECTIONNAME_USER_OPERATORMODE, "MonitoredPrinters");
                else SetOption(SECTIONNAME_USER_OPERATORMODE, "MonitoredPrinters", sb.ToString());
            }
        }

        public string  OpModePrintersMonitorAutoData
        {
            get
            {
                // Stored under "PrintersAutoData". The default is empty.
                return GetOption(SECTIONNAME_USER_OPERATORMODE, "PrintersAutoData", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "PrintersAutoData", value);
            }
        }
        public int OpModePrintersMonitorPrintQTY
        {
            get
            {
                // Stored under "PrintersPrintQTY". The default is 0.
                return GetIntOption(SECTIONNAME_USER_OPERATORMODE, "PrintersPrintQTY", 0);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "PrintersPrintQTY", value);
            }
        }

        public bool OpModePrintersMonitorClearADQ
        {
            get
            {
                // Stored under "PrintersClearADQ". The default is false.
                return GetBoolOption(SECTIONNAME_USER_OPERATORMODE, "PrintersClearADQ", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "PrintersClearADQ", value);
            }
        }

        public float OpModePrintersMonitorFontSize
        {
            get
            {
                // Read as float. The default 0 is what callers see when nothing has been saved.
                return GetFloatOption(SECTIONNAME_USER_OPERATORMODE, "PrintersMonitorFontSize", 0f);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "PrintersMonitorFontSize", value);
            }

        }

        public bool OpModePrintersMonitor
        { 
            get
            {
                // The stored key is "OpModePrintersMonitor". The default is true. No setter is
                // defined.
                return GetBoolOption(SECTIONNAME_USER_OPERATORMODE, "OpModePrintersMonitor",true);
            }
        }

        public float OpModePrintNodesMonitorFontSize
        {
            get
            {
                // Read as float. The default is 0.
                return GetFloatOption(SECTIONNAME_USER_OPERATORMODE, "PrintNodesMonitorFontSize", 0f);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "PrintNodesMonitorFontSize", value);
            }

        }

        public bool OpModeRefreshPreviewBmp
        {
            get
            {
                // Stored under "RefreshPreviewBmp". The default is false.
                return GetBoolOption(SECTIONNAME_USER_OPERATORMODE, "RefreshPreviewBmp", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_OPERATORMODE, "RefreshPreviewBmp", value);
            }

        }
        #endregion

        #region defaultGeneral section
        /// <summary>
        /// used in view zoom option
        /// 2015/04/21: remove false (bool) option
        /// </summary>
        public AutoZoomModeEnum AutoZoomMode
        { 
            get
            {
                AutoZoomModeEnum v=AutoZoomModeEnum.Auto;
                // The fallback text is "false", so both a missing key and an older boolean entry
                // go down the migration path below.
                string value = GetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Auto Zoom", "false");
                // When TryParse fails, v holds the enum's zero value. An older boolean true is
                // turned into MessageView. The result is then written back as a member name, so
                // this getter can write to the store and raise a change event.
                if (!Enum.TryParse<AutoZoomModeEnum>(value, out v))
                {
                    if (GetBoolOption(SECTIONNAME_USER_DEFAULTGENERAL, "Auto Zoom", false))
                    {
                        v = AutoZoomModeEnum.MessageView;
                    }

                    SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Auto Zoom", v.ToString());
                }

                return v;
            }
            set
            {
                // Writes the member name.
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Auto Zoom", value.ToString());
            }
 
        }

        /// <summary>
        /// work with AutoZoomEnum enum
        /// </summary>
        public MessageViewZoomEnum LastInUseView
        {
            get
            {
                MessageViewZoomEnum t;
                string p = GetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Last In Use View", string.Empty);
                // Missing or unknown text leaves t at the enum's zero value, which TryParse
                // assigns on failure.
                Enum.TryParse<MessageViewZoomEnum>(p, out t);
                return t;
            }
            set
            {
                // Writes the member name.
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Last In Use View", value.ToString());
            }
        }

        public double LastInUseZoomFactor
        {
            get
            {
                // Read from User.DefaultGeneral. The default is 0.
                return GetDoubleOption(SECTIONNAME_USER_DEFAULTGENERAL, "Last In Use Zoom Factor", 0.0);
            }
            set
            {
                // The "0" format drops the fraction. For example, 1.6 is stored as "2" and 0.4 as
                // "0".
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Last In Use Zoom Factor", value.ToString("0"));
            }

        }
        /// <summary>
        /// view zoom model
        /// </summary>
        /// <returns></returns>
        public MessageViewZoomEnum GetDefaultAutoZoomView()
        { 
            // This is the view returned for Auto.
            MessageViewZoomEnum zoomModel=MessageViewZoomEnum.SubstrateTopLeftScale100;
            // Each read of AutoZoomMode goes back to the store and may run its migration. This
            // method reads it up to three times.
            if (AutoZoomMode == AutoZoomModeEnum.Auto)
            {
            }
            else if (AutoZoomMode == AutoZoomModeEnum.LastInUseView)
            {
                // Uses the stored LastInUseView.
                zoomModel = LastInUseView;
            }
            else
            {
                // Any other mode is mapped to the view enum member with the same name. If no
                // member has that name, TryParse leaves the view enum's zero value.
                Enum.TryParse<MessageViewZoomEnum>(AutoZoomMode.ToString(), out zoomModel);
            }

            return zoomModel;
        }

        /// <summary>
        /// message preview: convert to gray scale, then set pixels with absolute gray value under this are black
        /// </summary>
        public float  BackgroundColorTollerance          
        {
            get
            {
                // Read as double from User.DefaultGeneral and narrowed to float. The default is
                // 0.2.
                return (float)GetDoubleOption(SECTIONNAME_USER_DEFAULTGENERAL, "Background Color Tollerance", 0.2);
            }
        }

        /// <summary>
        /// 2014/03/29: add another option: if true, go ahead delete, no confirmation to delete element
        /// </summary>
        public bool DeleteElementWithoutConfirmation
        {
            get
            {
                // The stored key is "Delete Without Confirmation". The default is false.
                return GetBoolOption(SECTIONNAME_USER_DEFAULTGENERAL, "Delete Without Confirmation", false);
            }
            set 
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Delete Without Confirmation", value);
            }
        }

        public bool MidnightAs2400
        {
            // The stored key is "Midnight As 24". The default is false.
            get { return GetBoolOption(SECTIONNAME_USER_DEFAULTGENERAL, "Midnight As 24", false); }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Midnight As 24", value);
            }

        }


        /// <summary>
        /// to overcome bug: when text mask is not visible
        /// Export to folder dlg: by default select all messages
        /// </summary>
        public bool SelectAllMessagesByDefaultInExport
        {
            // Default false, read from User.DefaultGeneral.
            get { return GetBoolOption(SECTIONNAME_USER_DEFAULTGENERAL, "Select All Messages By Default In Export", false); }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Select All Messages By Default In Export", value);
            }

        }

        /// <summary>
        /// export to folder dlg: when export, to fix file overwrite failure bug
        /// </summary>
        public PrinterMessagesOperationEnum PrinterMessagesOperationInExport
        {
            get
            {
                PrinterMessagesOperationEnum t;
                // Two-argument GetOption, so null is passed to TryParse when the key is missing.
                string s = GetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Printer Messages Operation in Export");
                // Parsing ignores case. Null or unknown text falls back to KeepAndOverwrite.
                if (!Enum.TryParse<PrinterMessagesOperationEnum>(s,true, out t))
                {
                    t = PrinterMessagesOperationEnum.KeepAndOverwrite;
                }

                return t;
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Printer Messages Operation in Export", value.ToString());
            }
        }

        /// <summary>
        /// when Send Message to Printer
        /// </summary>
        public bool RemoveMessagesFirstInSendToPrinter
        {
            get
            {
                // Default false, read from User.DefaultGeneral.
                return GetBoolOption(SECTIONNAME_USER_DEFAULTGENERAL, "Remove Messages First in SendToPrinter", false);
            }
            set
            {
                // Writes the bool's text form.
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Remove Messages First in SendToPrinter", value.ToString());
            }
        }

        /// <summary>
        /// if printer does not support this feature, should true
        /// 2014/04/08: CIJ: should be in expert mode: dangerous in some place; we should not turn it on
        /// </summary>
        public bool   EnableRemoveMessagesFirst
        {
            get
            {
                // Default true when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("EnableRemoveMessagesFirst",true);
            }

        }

        /// <summary>
        /// 2014/06/08: not in use now        
        /// /// if not supported, never latex DBCalcField
        /// changed 2013/08/01: if this feature is not enabled but DBCalcField is in message
        /// user is prompted to disable it
        /// </summary>
        public bool   EnableDBCalcField
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("EnableDBCalcField",false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "EnableDBCalcField", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "EnableDBCalcField");

            }

        }

        /// <summary>
        /// export to folder dlg: clear usb disk before export
        /// </summary>
        public bool ClearUSBDiskBeforeExport
        {
            get
            {
                // Default false, read from User.DefaultGeneral.
                return GetBoolOption(SECTIONNAME_USER_DEFAULTGENERAL, "Clear USB Disk before Export", false);
            }

            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Clear USB Disk before Export", value);
            }
        }
        /// <summary>
        /// no more in use: determined by ActualZoomLevel
        /// </summary>
        public MessageViewModeEnum MessageViewMode
        {
            get
            {
                MessageViewModeEnum viewMode = MessageViewModeEnum.Auto;
                // The fallback text is Auto's name. Unknown text also yields Auto.
                if (!Enum.TryParse<MessageViewModeEnum>(GetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Message View Mode", MessageViewModeEnum.Auto.ToString()), out viewMode))
                {
                    viewMode = MessageViewModeEnum.Auto;
                }

                return viewMode;
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Message View Mode", value.ToString());
            }
        }

        public string LastImportFileExtension
        {
            get
            {
                // The default extension ".orion" is returned when the key is missing.
                return GetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Last Import File Extension", ".orion");
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "Last Import File Extension", value);
            }

        }

        public bool StartJetButtonWithoutClean
        {
            get
            {
                // Default false when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("StartJetButtonWithoutClean", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "StartJetButtonWithoutClean",value);
            }

        }

        public bool SkipBarcodeErrorMsg
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("SkipBarcodeErrorMsg",true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "SkipBarcodeErrorMsg", value);
            }

        }

        public MessageExportModeEnum MessageExportMode
        {
            get
            {
                // The getter returns the result of TryParse directly, so it relies on stored text
                // being a member name.
                MessageExportModeEnum em = MessageExportModeEnum.USBStickMode;
                string value = GetOption(SECTIONNAME_USER_GENERAL, "MessageExportMode", string.Empty); 
                Enum.TryParse<MessageExportModeEnum>(value,out em);
                return em;
            }
            set
            {
                // Writes the member name.
                SetOption(SECTIONNAME_USER_GENERAL, "MessageExportMode", value.ToString());
            }

        }
        /// <summary>
        /// must ends with folder separator
        /// </summary>
        public string MessageExportFolder
        {
            get
            {
                // Empty text is returned as is. Non-empty text is passed through
                // FileIOUtility.NormalizeFolderName before it is returned.
                string s = GetOption(SECTIONNAME_USER_GENERAL, "MessageExportFolder", string.Empty);
                if (!string.IsNullOrEmpty(s)) s = FileIOUtility.NormalizeFolderName(s);
                return s;
            }

            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "MessageExportFolder", value);
            }
        }

        #endregion

        #region Barcode scanner encoding: utf-8 by default
        /// <summary>
        /// Maps the five shared framework encodings to short names. Any other encoding instance
        /// yields "UTF8". StringToEncoding accepts these names back.
        /// </summary>
        public static string EncodingToString(Encoding encoding)
        {
            string encodingText = "UTF8";
            if (encoding == Encoding.UTF7) encodingText = "UTF7";
            else if (encoding == Encoding.UTF8) encodingText = "UTF8";
            else if(encoding==Encoding.UTF32)encodingText = "UTF32";
            else if (encoding == Encoding.Unicode) encodingText = "Unicode";
            else if (encoding == Encoding.BigEndianUnicode) encodingText = "BigEndianUnicode";

            return encodingText;
        }
        /// <summary>
        /// Matching ignores case and accepts aliases. For example, "ule" gives Unicode, "UBE" gives
        /// BigEndianUnicode, and an unknown name such as "latin1" gives UTF8.
        /// </summary>
        public static Encoding StringToEncoding(string str)
        {
            string t=str.ToUpper();
            if (t == "UTF8") return Encoding.UTF8;
            else if (t == "UTF7") return Encoding.UTF7;
            else if (t == "UTF32") return Encoding.UTF32;
            else if (t == "UNICODE" || t == "ULE" || t == "UNICODELE") return Encoding.Unicode;
            else if (t=="UBE" || t=="UNICODEBE" || t=="BIGENDIANUNICODE") return Encoding.BigEndianUnicode;
            else return Encoding.UTF8;
        }

        /// <summary>
        /// Converts the stored name through StringToEncoding, so unknown stored text gives UTF8.
        /// </summary>
        public Encoding GetBarcodeScannerEncoding()
        {
            return StringToEncoding(BarcodeScannerEncoding);
        }

        public string BarcodeScannerEncoding
        {
            get
            {
                // User.General text, else General, else "UTF8".
                return GetStringOptionWithUserOverriden("BarcodeScannerEncoding", "UTF8");
            }
            set
            {
                // The name is normalised through both converters before it is stored. For example,
                // "ube" is stored as "BigEndianUnicode". Any name that resolves to UTF8, including
                // unknown ones, removes the user entry instead.
                Encoding enc = StringToEncoding(value);
                string t=EncodingToString(enc);

                if (t != "UTF8") SetOption(SECTIONNAME_USER_GENERAL, "BarcodeScannerEncoding", t);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "BarcodeScannerEncoding");

            }
        }

        /// <summary>
        /// 20170129: when not checked for scanning gs1 data (from keyboard): proceed as datamatrix
        /// </summary>
        public bool GS1DataStrictValidation
        {
            get 
            {
                // User.DefaultBarcode first, then General, default true. The setter writes
                // User.DefaultBarcode.
                return GetBoolOptionWithUserSectionOverriden(SECTIONNAME_USER_DEFAULTBARCODE, "GS1DataStrictValidation", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTBARCODE,"GS1DataStrictValidation", value);
            }
        }
        #endregion

        #region PDF: Import to folder
        #region page layout import/export(open/save) file, dpi, maximum dpi allowed
        /// <summary>
        /// import pdf: Page No
        /// </summary>
        public int PdfImportPageIndex
        {
            get
            {
                // Default 1 when neither User.General nor General has the key.
                return GetIntOptionWithUserOverriden("PdfImportPageIndex", 1);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "PdfImportPageIndex", value);
            }

        }

        /// <summary>
        /// create file to folder: import pdf: DPI-Y
        /// 4800: 1200*4
        /// </summary>
        public int PdfImportDpiY
        {
            get
            {
                // Default 0 when neither section has the key.
                return GetIntOptionWithUserOverriden("PdfImportDpiY", 0);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "PdfImportDpiY", value);
            }

        }

        public bool PdfImportDpiCorrection
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("PdfImportDpiCorrection",false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "PdfImportDpiCorrection", value);
            }
        }

        public string PdfImportLib
        {
            get
            {
                // The stored key is "PDFImportLib". User.General text is used, else General, else
                // a built-in library name.
                return GetStringOptionWithUserOverriden("PDFImportLib", "Spire");
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "PDFImportLib", value);
            }

        }

        /// <summary>
        /// graphic convert to png
        /// </summary>
        public bool ConvertToGraphicDpiCorrection
        {
            get
            {
                //2015/09/23: this method works on top level: first get correction factor, 
                //then re-calculate dpi, then call sub convert-to-graphic method: protects from looping
                return GetBoolOptionWithUserOverriden("ConvertToGraphicDpiCorrection", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ConvertToGraphicDpiCorrection", value);
            }
        }

        /// <summary>
        /// 2015/06/12: only supports 0/90/180/270
        /// </summary>
        public float ConvertToGraphicRotation
        {
            get
            {
                // Read as double and narrowed to float. The default is 0.
                return (float)GetDoubleOptionWithUserOverriden("ConvertToGraphicRotation", 0.0);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ConvertToGraphicRotation", value);
            }
        }

        #endregion
        #endregion

        #region API Web service
        public bool ShowAPIServer
        {
            get
            {
                // Default false, read from User.General only.
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "ShowAPIServer", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ShowAPIServer",value);
            }
        }
       
        public int APIServerPort
        {
            // Stored in User.APIServer under "Port". The default is 4003. No range check is
            // applied here.
            get { return GetIntOption(SECTIONNAME_USER_APISERVER, "Port", 4003); }
            set
            {
                SetOption(SECTIONNAME_USER_APISERVER, "Port",value);
            }
        }

        /// <summary>
        /// POST log ... : operator mode, mode, input data
        /// </summary>
        public bool APIServerLogOperation
        {
            // The stored key is "Log" in User.APIServer. The default is false.
            get { return GetBoolOption(SECTIONNAME_USER_APISERVER, "Log", false); }
            set
            {
                SetOption(SECTIONNAME_USER_APISERVER, "Log",value);
            }
        }

        /// <summary>
        /// SaveMessageFile=anything: save message to msg file with new name:
        /// </summary>
        public bool APIServerSaveMessageFile
        {
            // Default false, read from User.APIServer.
            get { return GetBoolOption(SECTIONNAME_USER_APISERVER, "SaveMessageFile", false); }
            set
            {
                SetOption(SECTIONNAME_USER_APISERVER, "SaveMessageFile",value);
            }
        }

        /// <summary>
        /// AutoSendFontFile=true: auto transfer missing font definition file
        /// </summary>
        public bool APIServerAutoSendFontFile
        {
            // Default true, read from User.APIServer.
            get { return GetBoolOption(SECTIONNAME_USER_APISERVER, "AutoSendFontFile", true); }
            set
            {
                SetOption(SECTIONNAME_USER_APISERVER, "AutoSendFontFile",value);
            }
        }

        /// <summary>
        /// max waiting delay 60 seconds
        /// </summary>
        public int APIServerDelayForADQFull
        {
            // Default 60, read from User.APIServer. The stored value is returned without a range
            // check.
            get { return GetIntOption(SECTIONNAME_USER_APISERVER, "DelayForADQFull", 60); }
            set
            {
                SetOption(SECTIONNAME_USER_APISERVER, "DelayForADQFull",value);
            }
        }
        #endregion

        #region SERVERS (Host application): auto start command line
        /// <summary>
        /// /StartMode:API
        /// </summary>
        public bool AutoStartAPIServer
        {
            get 
            {
                // Default false when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("AutoStartAPIServer", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "AutoStartAPIServer",value);
            }
        }
       
        /// <summary>
        /// /StartMode:Database
        /// </summary>
        public bool AutoStartDBServer
        {
            get
            {
                // Default false when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("AutoStartDBServer",false);
            }
            set { SetOption(SECTIONNAME_USER_GENERAL, "AutoStartDBServer",value); }
        }
        #endregion

        #region LogLines

        public int LogLines
        {
            get
            {
                // Default 5000 when neither section has the key.
                return GetIntOptionWithUserOverriden("LogLines", 5000);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "LogLines", value);
            }

        }
        #endregion


        #region MessageConvert section

        public string MessageConvertSourceFolder
        {
            get
            {
                // The message conversion options below live in User.General only. The text options
                // default to empty.
                return GetOption(SECTIONNAME_USER_GENERAL, "MessageConvertSourceFolder", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "MessageConvertSourceFolder", value);
            }
        }

        public string MessageConvertTargetFolder
        {
            get
            {
                return GetOption(SECTIONNAME_USER_GENERAL, "MessageConvertTargetFolder", string.Empty);
            }

            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "MessageConvertTargetFolder", value);
            }
        }

        public string MessageConvertTargetPrintNode
        {
            get
            {
                return GetOption(SECTIONNAME_USER_GENERAL, "MessageConvertTargetPrintNode", string.Empty);
            }

            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "MessageConvertTargetPrintNode", value);
            }
        }

        public bool MessageConvertIncludeSubFolder
        {
            get
            {
                // Default false, read from User.General only.
                return GetBoolOption(SECTIONNAME_USER_GENERAL, "MessageConvertIncludeSubFolder", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "MessageConvertIncludeSubFolder", value);
            }

        }
        #endregion


        #region GraphicFileFilterIndex

        public int GraphicFileFilterIndex
        {
            get
            {
                // Default 1 when neither User.General nor General has the key.
                return GetIntOptionWithUserOverriden("GraphicFileFilterIndex", 1);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "GraphicFileFilterIndex", value);
            }

        }
        #endregion


        #region LastXHits section

        /// <summary>
        /// get last X dividing factor for this printheadtype. 
        /// </summary>
        /// <param name="printheadTypeId"></param>
        /// <returns></returns>
        public int GetLastXHits(string printheadTypeId)
        {
            // Keys are compared in upper-invariant form, so "p10" and "P10" share an entry.
            string t = printheadTypeId.ToUpperInvariant();
            int xhit = 1;
            // First call only: parses the stored text "ID=n;ID=n" into the cache.
            if (_lastXHitsList == null)
            {
                _lastXHitsList = new Dictionary<string, int>();
                string v = GetStringOptionWithUserOverriden("LastXHits", string.Empty);
                if (!string.IsNullOrEmpty(v))
                {
                    string[] z;
                    foreach (string t1 in v.Split(';'))
                    {
                        if (!string.IsNullOrEmpty(t1))
                        {
                            z = t1.Split('=');
                            // Keeps a piece only when it has exactly one '=', a parsable number
                            // greater than 1, and a non-blank trimmed ID. For example,
                            // "P10=2;p11=3;X=1;bad" caches {P10:2, P11:3}.
                            if (z.Length == 2 && GeneralUtility.TryParseStringToInt32(z[1], out xhit))
                            {
                                if (!string.IsNullOrEmpty(z[0].Trim()) && xhit > 1)
                                {
                                    _lastXHitsList.Add(z[0].Trim().ToUpperInvariant(), xhit);
                                }
                            }
                        }
                    }

                }


            }

            // xhit was reused by the parse loop, so it is reset before the lookup. An ID that is
            // not cached returns 1.
            xhit = 1;
            if (_lastXHitsList.ContainsKey(t))
            {
                xhit = _lastXHitsList[t];
            }

            return xhit;
        }

        /// <summary>
        /// this function covers 10/11/13 and 1000/1001/1002 printer head types 
        /// </summary>
        /// <param name="printheadTypeId"></param>
        /// <param name="xHits"></param>
        public void SetLastXHits(string printheadTypeId, int xHits)
        {
            // The cache is built from the stored text first when GetLastXHits has not run yet.
            if (_lastXHitsList == null) GetLastXHits(printheadTypeId);
            // The cache is keyed in upper-invariant form, matching what GetLastXHits parsed.
            string t = printheadTypeId.ToUpperInvariant();
            if (_lastXHitsList.ContainsKey(t))
            {
                _lastXHitsList[t] = xHits;
            }
            else
            {
                _lastXHitsList.Add(t, xHits);
            }


            // Rebuilds the whole stored text from the cache.
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> v in _lastXHitsList)
            {
                // A value of 1 stays in the cache but is left out of the text, because 1 is what
                // GetLastXHits returns for a missing ID. For example, setting P10 to 1 drops
                // "P10=..." from the stored string.
                if (v.Value == 1) continue;
                if (sb.Length > 0) sb.Append(";");
                sb.Append(v.Key + "=" + v.Value);
            }

            // When every entry is 1, or the cache is empty, the key is removed instead of storing
            // an empty string.
            if (sb.Length == 0) RemoveOption(SECTIONNAME_USER_GENERAL, "LastXHits");
            else SetOption(SECTIONNAME_USER_GENERAL, "LastXHits",sb.ToString());
        }

        /// <summary>
        /// Raw text of the same "LastXHits" key that GetLastXHits parses and SetLastXHits rebuilds.
        /// </summary>
        private string LastXHits
        {
            get
            {
                return GetStringOptionWithUserOverriden("LastXHits", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "LastXHits", value);
            }
        }


        #endregion

        public bool FastUpdateProductionCounter
        {
            get
            {
                // Default false when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("FastUpdateProductionCounter", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "FastUpdateProductionCounter", value);
            }
        }

        public bool UserSelectImportHeadMapping
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("UserSelectImportHeadMapping", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "UserSelectImportHeadMapping", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "UserSelectImportHeadMapping");
            }
        }

        /// <summary>
        /// 2016/09/12: true: create message with label mode in import dlg
        /// </summary>
        public bool ZPLLabel
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ZPLLabel", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "ZPLLabel", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ZPLLabel");
            }
        }

        public IList<int> ZplDpiList
        {
            get
            {
                // Read from General only, as comma-separated text.
                string p = GetOption(SECTIONNAME_GENERAL, "ZplDpiList", "152,203,300,600");
                // Keeps positive, parsable values in their first-seen order and drops repeats. For
                // example, "203,0,203,x,600" gives [203,600].
                string[] p1 = p.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<int> q = new List<int>();
                int t;
                foreach (string v in p1)
                {
                    if (GeneralUtility.TryParseStringToInt32(v, out t))
                    {
                        if (t > 0 && q.IndexOf(t) < 0) q.Add(t);
                    }
                }

                return q;
            }
        }

        public int ZplImportDpi
        {
            get
            {
                // Default 300 when neither User.General nor General has the key.
                return GetIntOptionWithUserOverriden("ZplImportDpi", 300);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZplImportDpi", value);
            }
        }

        public bool ZplImportKeepAspect
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("ZplImportKeepAspect", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZplImportKeepAspect", value);
            }
        }

        public bool ZPLAllowChangeDpi
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ZPLAllowChangeDpi", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZPLAllowChangeDpi", value);
            }
        }

        public bool ZPLOriginalDPI
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ZPLOriginalDPI", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZPLOriginalDPI", value);
            }
        }

        public float ZplLabelWidth
        {
            get
            {
                // Default 15, read from User.General only.
                return GetFloatOption(SECTIONNAME_USER_GENERAL, "ZplLabelWidth", 15);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZplLabelWidth", value);
            }
        }

        public float ZplLabelHeight
        {
            get
            {
                // Default 6, read from User.General only.
                return GetFloatOption(SECTIONNAME_USER_GENERAL, "ZplLabelHeight", 6);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZplLabelHeight", value);
            }
        }

        public MessageModel.LabelAlignmentEnum ZplLabelAlignment
        {
            get
            {
                MessageModel.LabelAlignmentEnum t = MessageModel.LabelAlignmentEnum.None;
                // Two-argument GetOption, so the key may be missing.
                string p = GetOption(SECTIONNAME_USER_GENERAL, "ZplLabelAlignment");
                // Empty or missing text keeps None without parsing. Unknown text also falls back
                // to None.
                if (!string.IsNullOrEmpty(p) && !Enum.TryParse<MessageModel.LabelAlignmentEnum>(p, out t))
                {
                    t = MessageModel.LabelAlignmentEnum.None;
                }

                return t;
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZplLabelAlignment", value.ToString());
            }
        }

        public int ZplAutoDataLength
        {
            get
            {
                // Default 24 when neither User.General nor General has the key.
                return GetIntOptionWithUserOverriden("ZplAutoDataLength", 24);

            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZplAutoDataLength", value);
            }
        }

        public int ZplOrientation
        {
            get
            {
                // Default 0 when neither section has the key.
                return GetIntOptionWithUserOverriden("ZplOrientation", 0);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ZplOrientation", value);
            }
        }

        public bool LongCounter
        {
            get
            {
                // Default false when neither section has the key. No setter is defined.
                return GetBoolOptionWithUserOverriden("LongCounter", false);
            }
        }


        public int MaxFontFilenameLenOnPrinter
        {
            get
            {
                // Default 31 when neither section has the key.
                return GetIntOptionWithUserOverriden("MaxFontFilenameLenOnPrinter", 31);
            }

        }

        public bool ForceCIJPrintheadHeater
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ForceCIJPrintheadHeater", false);
            }
        }

        /// <summary>
        /// cath every second ... 
        /// </summary>
        public bool NotPrintOnSendMessage
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("NotPrintOnSendMessage",false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "NotPrintOnSendMessage", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "NotPrintOnSendMessage");
            }

        }

        public bool NoPreviewFile
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("NoPreviewFile", false);
            }
            set
            {
                // Store-or-remove pattern: false removes the user entry.
                if (value) SetOption(SECTIONNAME_USER_GENERAL, "NoPreviewFile", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "NoPreviewFile");
            }

        }

        public int Ink500mlTimeMin
        {
            get
            {
                // 90 * 60 gives a default of 5400.
                return GetIntOptionWithUserOverriden("Ink500mlTimeMin", 90 * 60);   //1.5 hour
            }
            set
            {
                // Only a value other than 5400 is stored. 5400 removes the user entry.
                if (value != 90 * 60) SetOption(SECTIONNAME_USER_GENERAL, "Ink500mlTimeMin", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "Ink500mlTimeMin");
            }
        }

        public bool ShowEnablePrint
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("ShowEnablePrint", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "ShowEnablePrint", value);
            }

        }

        /// <summary>
        /// NET 4.5 supports explictly to control TLS1.2. 
        /// </summary>
        public long SecurityProtocol
        {
            get
            {
                //https://msdn.microsoft.com/en-us/library/system.net.securityprotocoltype(v=vs.110).aspx
                long values = (long)3072;    //Tls 1.2 : ?: Tls11: 768
                // Read from User.General only. The default text is the number in values, so a
                // missing key returns that number.
                string p = GetOption(SECTIONNAME_USER_GENERAL, "SecurityProtocol", values.ToString());
                long.TryParse(p, out values);

                return values;
                
            }

        }

        public int ShowTestFeatures
        {
            get
            {
                // Default 0 when neither User.General nor General has the key.
                return GetIntOptionWithUserOverriden("ShowTestFeatures", 0);
            }
            set
            {
                // Zero removes the user entry. Any other value is stored.
                if (value != 0) SetOption(SECTIONNAME_USER_GENERAL, "ShowTestFeatures", value);
                else RemoveOption(SECTIONNAME_USER_GENERAL, "ShowTestFeatures");
            }
        }

        /// <summary>
        /// we need this option to test resend fixed image file to QdxNet, but not one by one (require restart service)
        /// </summary>
        public bool AllowAutoDataPreBuild
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("AllowAutoDataPreBuild",false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "AllowAutoDataPreBuild", value);
            }

        }

        #region DateTime Elementressiv



        private string[] GetCustomStringDataArray(string propName, string[] defaultDataArray)
        {
            // The default array's length is the minimum number of items a stored list must have. A
            // null default sets that minimum to 0, so any split result is accepted.
            int t1 = defaultDataArray==null ? 0 : defaultDataArray.Length;
            string p=GetOption(SECTIONNAME_USER_DEFAULTDATETIME, propName, string.Empty);
            string[] t;
            // Tries '|' first and then '~', matching the separator choice in
            // SetCustomStringFromDataArray. For example, with a 7-item default, "M~T~W~T~F~S~S"
            // splits into 1 piece on '|' and 7 on '~', so the '~' result is used.
            t = p.Split('|');
            if (t.Length < t1) t = p.Split('~');
            // A missing key splits into one empty piece, so with a non-empty default the default
            // array is returned.
            if (t.Length < t1) t = defaultDataArray;

            return t;
        }

        private string SetCustomStringFromDataArray(string propName, string[] dataArray)
        {
            StringBuilder sb=new StringBuilder();

            // '|' is the separator unless any item contains '|'; then '~' is used for the whole
            // list. For example, ["A|B","C"] is stored as "A|B~C".
            char s='|';
            for (int i = 0; i < dataArray.Length; i++)
            {
                if (dataArray[i].IndexOf(s) >= 0)
                {
                    s = '~';
                    break;
                }
            }

            for (int i = 0; i < dataArray.Length; i++)
            { 
                if(sb.Length>0) sb.Append(s);
                sb.Append(dataArray[i]);
            }

            // Writes to User.DefaultCustomDatetime and also returns the joined text.
            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, propName, sb.ToString());

            return sb.ToString();
        }

        public void GetUserSavedDatetimeCustomData(out string[] AMPM1Char,out string[] AMPM2Char,
            out int firstWeekofYearNumber, out int firstWeekdayNumber, out string firstWeekdayName,
            out string[] weekday1Char, out string[] weekday3Char, out string[] weekdayName, 
            out string[] month1Char, out string[] month3Char, out string[] monthName, out string custom1CharDayString,
            out string[] hour1Char, out string[] timeDigits,
            out bool enableDateDigitReplacement,out bool enableWeekDigitReplacement,out bool enableTimeDigitReplacement)
        {
            // Each list falls back to its uppercase default when the stored list is missing or
            // shorter than that default.
            weekday1Char = GetCustomStringDataArray("1CharWeekdays", DatetimeElementModel.Default1CharWeekdaysUCase);
            weekday3Char = GetCustomStringDataArray("3CharWeekdays", DatetimeElementModel.Default3CharWeekdaysUCase);
            weekdayName = GetCustomStringDataArray("Weekdays", DatetimeElementModel.DefaultWeekdaysUCase);

            month1Char = GetCustomStringDataArray("1CharMonths", DatetimeElementModel.Default1CharMonthsUCase);
            month3Char = GetCustomStringDataArray("3CharMonths", DatetimeElementModel.Default3CharMonthsUCase);
            monthName = GetCustomStringDataArray("Months", DatetimeElementModel.DefaultMonthsUCase);

            // Plain text with no list parsing. The default is empty.
            custom1CharDayString = GetOption(SECTIONNAME_USER_DEFAULTDATETIME, "1CharDayString", string.Empty);
            hour1Char = GetCustomStringDataArray("1CharHours", DatetimeElementModel.Default1CharHourUCase);
            AMPM1Char = GetCustomStringDataArray("1CharAMPM", DatetimeElementModel.Default1CharAMPMs);
            AMPM2Char = GetCustomStringDataArray("2CharAMPM", DatetimeElementModel.Default2CharAMPMs);
            timeDigits = GetCustomStringDataArray("TimeDigits", DatetimeElementModel.DefaultTimeDigits);

            firstWeekofYearNumber = GetIntOption(SECTIONNAME_USER_DEFAULTDATETIME, "FirstWeekofYearNumber", 1);
            firstWeekdayNumber = GetIntOption(SECTIONNAME_USER_DEFAULTDATETIME, "FirstWeekdayNumber", 1);
            // Must come after weekdayName is filled, since its default is the first weekday name
            // just read.
            firstWeekdayName = GetOption(SECTIONNAME_USER_DEFAULTDATETIME, "FirstWeekdayName", weekdayName[0]);
            enableDateDigitReplacement = GetBoolOption(SECTIONNAME_USER_DEFAULTDATETIME, "EnableDateDigitReplacement", false);
            enableWeekDigitReplacement = GetBoolOption(SECTIONNAME_USER_DEFAULTDATETIME, "EnableWeekDigitReplacement", false);
            enableTimeDigitReplacement = GetBoolOption(SECTIONNAME_USER_DEFAULTDATETIME, "EnableTimeDigitReplacement", false);
        }

        public void SetUserSavedDatetimeCustomData(string[] AMPM1Char, string[] AMPM2Char,
            int firstWeekofYearNumber, int firstWeekdayNumber, string firstWeekdayName,
            string[] weekday1Char, string[] weekday3Char, string[] weekdayName, 
            string[] month1Char, string[] month3Char, string[] monthName, string custom1CharDayString,
            string[] hour1Char, string[] timeDigits, 
            bool enableDateDigitReplacement,bool enableWeekDigitReplacement,bool enableTimeDigitReplacement)
        {
            // Writes every date-time value with SetOption, one call each. Each changed value
            // raises its own change event unless notifications are paused.
            SetCustomStringFromDataArray("1CharWeekdays", weekday1Char);
            SetCustomStringFromDataArray("3CharWeekdays", weekday3Char);
            SetCustomStringFromDataArray("Weekdays", weekdayName);

            SetCustomStringFromDataArray("1CharMonths", month1Char);
            SetCustomStringFromDataArray("3CharMonths", month3Char);
            SetCustomStringFromDataArray("Months", monthName);

            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, "1CharDayString", custom1CharDayString);

            SetCustomStringFromDataArray("1CharHours", hour1Char);
            SetCustomStringFromDataArray("1CharAMPM", AMPM1Char);
            SetCustomStringFromDataArray("2CharAMPM", AMPM2Char);
            SetCustomStringFromDataArray("TimeDigits", timeDigits);
            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, "FirstWeekofYearNumber", firstWeekofYearNumber);
            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, "FirstWeekdayNumber", firstWeekdayNumber);
            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, "FirstWeekdayName", firstWeekdayName);

            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, "EnableDateDigitReplacement", enableDateDigitReplacement);
            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, "EnableWeekDigitReplacement", enableWeekDigitReplacement);
            SetOption(SECTIONNAME_USER_DEFAULTDATETIME, "EnableTimeDigitReplacement", enableTimeDigitReplacement);
        }

        //default weekday 1 for plain format

        public void GetSystemDefaultDatetimeCustomData(out string[] AMPM1Char, out string[] AMPM2Char,
            out int firstWeekofYearNumber, out int firstWeekdayNumber, out string firstWeekdayName,
            out string[] weekday1Char, out string[] weekday3Char, out string[] weekdayName, 
            out string[] month1Char, out string[] month3Char, out string[] monthName,
            out string[] hour1Char, out string[] timeDigits, 
            out bool enableDateDigitReplacement, out bool enableWeekDigitReplacement, out bool enableTimeDigitReplacement)
        {
            // Returns the built-in mixed-case defaults and neither reads nor writes the store.
            weekday1Char = DatetimeElementModel.Default1CharWeekdays;
            weekday3Char = DatetimeElementModel.Default3CharWeekdays;
            weekdayName = DatetimeElementModel.DefaultWeekdays;
            month1Char = DatetimeElementModel.Default1CharMonths;
            month3Char = DatetimeElementModel.Default3CharMonths;
            monthName = DatetimeElementModel.DefaultMonths;

            hour1Char = DatetimeElementModel.Default1CharHours;
            AMPM1Char = DatetimeElementModel.Default1CharAMPMs;
            AMPM2Char = DatetimeElementModel.Default2CharAMPMs;
            timeDigits = DatetimeElementModel.DefaultTimeDigits;

            firstWeekofYearNumber = 1;
            firstWeekdayNumber = 1;
            // The first weekday name is item 0 of the default weekday list.
            firstWeekdayName=weekdayName[0];

            enableDateDigitReplacement = false;
            enableWeekDigitReplacement = false;
            enableTimeDigitReplacement = false;
        }

        //plain format default uses upper case
        public void GetSystemDefaultDatetimeCustomDataUCase(out string[] AMPM1Char, out string[] AMPM2Char,
            out int firstWeekofYearNumber, out int firstWeekdayNumber, out string firstWeekdayName,
            out string[] weekday1Char, out string[] weekday3Char, out string[] weekdayName, 
            out string[] month1Char, out string[] month3Char, out string[] monthName,
            out string[] hour1Char, out string[] timeDigits, 
            out bool enableDateDigitReplacement, out bool enableWeekDigitReplacement, out bool enableTimeDigitReplacement)
        {
            // Same as GetSystemDefaultDatetimeCustomData but with the uppercase lists. The AM/PM
            // lists are shared with it, and the time digits use DefaultTimeDigitsUCase.
            weekday1Char = DatetimeElementModel.Default1CharWeekdaysUCase;
            weekday3Char = DatetimeElementModel.Default3CharWeekdaysUCase;
            weekdayName = DatetimeElementModel.DefaultWeekdaysUCase;
            month1Char = DatetimeElementModel.Default1CharMonthsUCase;
            month3Char = DatetimeElementModel.Default3CharMonthsUCase;
            monthName = DatetimeElementModel.DefaultMonthsUCase;

            hour1Char = DatetimeElementModel.Default1CharHourUCase;
            AMPM1Char = DatetimeElementModel.Default1CharAMPMs;
            AMPM2Char = DatetimeElementModel.Default2CharAMPMs;
            timeDigits = DatetimeElementModel.DefaultTimeDigitsUCase;

            firstWeekofYearNumber = 1;
            firstWeekdayNumber = 1;
            firstWeekdayName = weekdayName[0];

            enableDateDigitReplacement = false;
            enableWeekDigitReplacement = false;
            enableTimeDigitReplacement = false;
        }


        /// <summary>
        /// the mystery of first sunday in ISO: first week 2017-01-01,01	,W01-7,Jan-7,January-7,-7,7,7 ...
        /// </summary>
        /// <param name="AMPM1Char"></param>
        /// <param name="AMPM2Char"></param>
        /// <param name="firstWeekofYearNumber"></param>
        /// <param name="firstWeekdayNumber"></param>
        /// <param name="firstWeekdayName"></param>
        /// <param name="weekday1Char"></param>
        /// <param name="weekday3Char"></param>
        /// <param name="weekdayName"></param>
        /// <param name="month1Char"></param>
        /// <param name="month3Char"></param>
        /// <param name="monthName"></param>
        /// <param name="hour1Char"></param>
        /// <param name="timeDigits"></param>
        /// <param name="enableDateDigitReplacement"></param>
        /// <param name="enableWeekDigitReplacement"></param>
        /// <param name="enableTimeDigitReplacement"></param>
        public void GetISODefaultDatetimeCustomData(out string[] AMPM1Char, out string[] AMPM2Char,
            out int firstWeekofYearNumber, out int firstWeekdayNumber, out string firstWeekdayName,
            out string[] weekday1Char, out string[] weekday3Char, out string[] weekdayName, 
            out string[] month1Char, out string[] month3Char, out string[] monthName,
            out string[] hour1Char, out string[] timeDigits, 
            out bool enableDateDigitReplacement, out bool enableWeekDigitReplacement, out bool enableTimeDigitReplacement)
        {
            // The same defaults as GetSystemDefaultDatetimeCustomData except for the first weekday
            // name set below.
            weekday1Char = DatetimeElementModel.Default1CharWeekdays;
            weekday3Char = DatetimeElementModel.Default3CharWeekdays;
            weekdayName = DatetimeElementModel.DefaultWeekdays;
            month1Char = DatetimeElementModel.Default1CharMonths;
            month3Char = DatetimeElementModel.Default3CharMonths;
            monthName = DatetimeElementModel.DefaultMonths;

            hour1Char = DatetimeElementModel.Default1CharHours;
            AMPM1Char = DatetimeElementModel.Default1CharAMPMs;
            AMPM2Char = DatetimeElementModel.Default2CharAMPMs;
            timeDigits = DatetimeElementModel.DefaultTimeDigits;

            firstWeekofYearNumber = 1;
            firstWeekdayNumber = 1;
            // Uses item 1 of the weekday list rather than item 0.
            firstWeekdayName = weekdayName[1];

            enableDateDigitReplacement = false;
            enableWeekDigitReplacement = false;
            enableTimeDigitReplacement = false;
        }
        #endregion 

        #region Communication section settings - global (or overriden by user settings)

        #region Multi-cast (IP change, and DBServer Ack, auto-republish IP), 
        /// <summary>
        /// allow editable OK/Cancel edit box
        /// </summary>
        public bool MulticastEditable
        {
            get
            {
                // Default false, read from User.Communication only.
                return GetBoolOption(SECTIONNAME_USER_COMMUNICATION, "MulticastEditable", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "MulticastEditable", value);
            }

        }

        public bool CustomizedMulticastSettings
        {
            // Default false, read from User.Communication only.
            get{return GetBoolOption(SECTIONNAME_USER_COMMUNICATION, "CustomizedMulticastSettings", false);}
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "CustomizedMulticastSettings", value);
            }

        }


        public string MulticastIp
        {
            // User.Communication text, else DEFAULT_MULTICASTGROUP_IP. General is not consulted.
            get { return GetOption(SECTIONNAME_USER_COMMUNICATION, "MulticastIp",DEFAULT_MULTICASTGROUP_IP); }
            set 
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "MulticastIp",value);
            }
        }

        public int MulticastPort
        {
            get 
            {
                int port= GetIntOption(SECTIONNAME_USER_COMMUNICATION, "MulticastPort", DEFAULT_MULTICASTGROUP_PORT);
                // Ports outside 1..65535 fall back to the default. For example, 0 or 70000 gives
                // 46810.
                if (port <= 0 || port>65535) port = DEFAULT_MULTICASTGROUP_PORT;
                
                return port;
            }
            set 
            { 
                // Stores the value as given. The getter's range check applies only when reading.
                SetOption(SECTIONNAME_USER_COMMUNICATION, "MulticastPort", value);
            
            }

        }

        /// <summary>
        /// if ContainsKey, single selection. otherwise, select all nic marked as UP?
        /// </summary>
        public string MulticastNIC
        {
            get 
            { 
                // Default empty, read from User.Communication.
                return GetOption(SECTIONNAME_USER_COMMUNICATION, "MulticastNIC", string.Empty);
  
            }
            set 
            { 
                SetOption(SECTIONNAME_USER_COMMUNICATION, "MulticastNIC", value);

            }

        }
        #endregion

        #region Scan IP mode

        public bool ScanIPMode
        {
            get
            {
                // Default false, read from User.Communication.
                return GetBoolOption(SECTIONNAME_USER_COMMUNICATION, "ScanIPMode", false);
            }
            set 
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "ScanIPMode", value);
            }
        }

        public string StartIP
        {
            // The scan range and extra addresses are kept as plain text in User.Communication and
            // default to empty.
            get { return GetOption(SECTIONNAME_USER_COMMUNICATION,"StartIP",string.Empty); }
            set { SetOption(SECTIONNAME_USER_COMMUNICATION,"StartIP",value); }
        }

        public string EndIP
        {
            get { return GetOption(SECTIONNAME_USER_COMMUNICATION,"EndIP",string.Empty);}
            set { SetOption(SECTIONNAME_USER_COMMUNICATION,"EndIP",value); }
        }

        public string ExtraIPs
        {
            get { return GetOption(SECTIONNAME_USER_COMMUNICATION,"ExtraIPs",string.Empty); }
            set { SetOption(SECTIONNAME_USER_COMMUNICATION, "ExtraIPs", value); }
        }
        #endregion

        /// <summary>
        /// schemas that are filtered out from Oracle table lists
        /// </summary>
        public string OracleFilterSchema
        {
            // Read from General only. The default is a semicolon-separated list of schema names.
            get { return GetOption(SECTIONNAME_GENERAL, "OracleFilterSchema", "system;sys;xdb;ctxsys;mdsys;ordsys"); }
        }

        #region DBAcknowledgment, AutoPublishIpChange

        /// <summary>
        /// 2015-01-15
        /// if true, DB server will build image when DB content is updated (DB refresh time is small), 
        /// but this may run into database connection issue
        /// </summary>
        public bool DBServerPrintItOnSend
        {
            get 
            {
                // The stored key is "DBServerBuildMessageOnSend", not the property name. The
                // default is true.
                return GetBoolOption(SECTIONNAME_USER_COMMUNICATION, "DBServerBuildMessageOnSend", true);
            }
        }

        #endregion

        #region printer port
        public int PrinterPort
        {
            get
            {
                int port= GetIntOption(SECTIONNAME_USER_COMMUNICATION, "PrinterPort", DEFAULT_TCP_PORT);
                // Ports outside 1..65535 fall back to DEFAULT_TCP_PORT. For example, -1 gives
                // 4000.
                if (port <= 0 || port > 65535) port = DEFAULT_TCP_PORT;
                return port;
            }
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "PrinterPort", value);
                // Also updates TcpClientWrapper's static default port, with the value as given.
                TcpClientWrapper.DEFAULT_TCP_PORT = value;

            }

        }

        #endregion 

        #region printer time

        public bool SyncPrinterTime
        {
            get
            {
                // Default true, read from User.Communication.
                return GetBoolOption(SECTIONNAME_USER_COMMUNICATION, "SyncPrinterTime",true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_COMMUNICATION, "SyncPrinterTime", value);
            }

        }

        #endregion
        #endregion

        #region CheckUpdates section

        /// <summary>
        /// enable check update 
        /// </summary>
        public bool CheckUpdatesOnStartup
        {
            get
            {
                // Three-argument overload: User.CheckUpdates first, then General, default true.
                // The setter writes User.CheckUpdates.
                return GetBoolOptionWithUserOverriden(SECTIONNAME_USER_CHECKUPDATES, "CheckOnStartup", true);
            }
            set
            {
                SetOption(SECTIONNAME_USER_CHECKUPDATES, "CheckOnStartup", value);
            }
        }

        public int CheckUpdatesInterval
        {
            get
            {
                // User.CheckUpdates first, then General, default 72.
                return GetIntOptionWithUserSectionOverriden(SECTIONNAME_USER_CHECKUPDATES, "CheckUpdatesInterval", 72);
            }
            set
            {
                SetOption(SECTIONNAME_USER_CHECKUPDATES, "CheckUpdatesInterval", value);
            }

        }

        public DateTime CheckUpdatesLastTime
        {
            get
            {
                DateTime t = DateTime.MinValue;
                string p = GetOption(SECTIONNAME_USER_CHECKUPDATES, "LastTime", string.Empty);
                // Parsed with the en-US culture as local time. Missing or unreadable text gives
                // DateTime.MinValue, which reads as never checked.
                if (!DateTime.TryParse(p, GeneralUtility.EnglishUSCultureInfo, DateTimeStyles.AssumeLocal, out t))
                {
                    t = DateTime.MinValue;
                }

                return t;
            }
            set
            {
                // Written with the general "G" format in the same en-US culture, so the getter
                // parses it back regardless of the machine's culture.
                SetOption(SECTIONNAME_USER_CHECKUPDATES, "LastTime", value.ToString("G", GeneralUtility.EnglishUSCultureInfo));
            }
        }
        #endregion

        #region Some default true

        /// <summary>
        /// do not show auto-ip banner
        /// </summary>
        public bool DBServerBackground
        {
            get 
            {
                // Default true when neither User.General nor General has the key.
                return GetBoolOptionWithUserOverriden("DBServerBackground",true);
            }
        }

        /// <summary>
        /// do not show auto-data banner: in case, print dialog....
        /// 5.6: amp: more and more info to display on screen
        /// </summary>
        public bool ADServerBackground
        {
            get 
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("ADServerBackground",true);
            }
        }


        public bool APIServerBackground
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("APIServerBackground", true);
            }
        }

        /// <summary>
        /// rate of up-to-date message settings:
        /// 1/5 to broadcast evey 1 second, 12 portions a min.
        /// Real: the printer scanning (background task) has X% cpu to run
        /// In d600, minor (all other) cpu is 1.5%
        /// 5/5 to broadcast every 5 seconds
        /// every 5 seconds:~
        /// max printers update rate: 25 printers per second: single background task, depends on printer, depends on message type
        /// (phase 1: send saving json file command to printer: socket async: not working: so SOCKET TIMEOUT: 3 seconds in theory
        /// </summary>
        public int AutoMonitorPrinterCount
        {
            get
            {
                // Default 12 when neither section has the key.
                return GetIntOptionWithUserOverriden("AutoMonitorPrinterCount", 12);
            }
        }

        public bool DBDataNewLineHtmlTag
        {
            // Default true when neither section has the key.
            get { return GetBoolOptionWithUserOverriden("DBDataNewLineHtmlTag", true); }
        }
        public bool DBBlobField
        {
            // Default false when neither section has the key.
            get { return GetBoolOptionWithUserOverriden("DBBlobField",false); }
            set
            {
                SetOption(SECTIONNAME_USER_GENERAL, "DBBlobField", value);
            }
        }

        /// <summary>
        /// 2014/04/28: add this parameter (without user override)to disable java bc api (which requires internet connect)
        /// </summary>
        public bool AzureBCAPI
        {
            get
            {
                // Default true when neither section has the key.
                return GetBoolOptionWithUserOverriden("AzureBCAPI", true);
            }
        }


        public bool BarcodeScaling
        {
            get
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("BarcodeScaling", false);
            }
        }

        /// <summary>
        /// by default, provide font generation function by button click on datetime dlg. but for comparison of ttf fonts, comment outter
        /// </summary>
        public bool GenerateFontButton
        {
            get 
            {
                // Default false when neither section has the key.
                return GetBoolOptionWithUserOverriden("GenerateFontButton", false);
            }

        }
        #endregion 

        #region Recent Document section
        public List<RecentDocument> GetRecentDocumentList()
        {
            List<RecentDocument> list = new List<RecentDocument>();
            // The section stores "count" plus entries doc1..docN. A missing count gives 0 and an
            // empty list.
            int count = GetIntOption(SECTIONNAME_USER_RECENTDOCUMENT, "count", 0);
            string doc;
            string[] param;
            string printNodeId;
            string messageName;
            bool pinned;
            RecentDocument item;
            for (int i = 1; i <= count; i++)
            {
                // The entry numbers start at 1, matching what SaveRecentDocumentList writes.
                doc = GetOption(SECTIONNAME_USER_RECENTDOCUMENT, "doc" + i, string.Empty);
                if (doc != string.Empty)
                {
                    param = doc.Split(new char[] { '|' });
                    // Each entry is "printNodeId|messageName|pinned". Entries with fewer than
                    // three parts are skipped.
                    if (param.Length >= 3)
                    {
                        printNodeId = param[0].Trim();
                        messageName = param[1].Trim();
                        pinned = false;
                        // Unreadable pinned text leaves the value false.
                        bool.TryParse(param[2],out pinned);

                        // Entries whose file or managed message no longer exists are dropped, so
                        // the list returned never contains them.
                        if (RecentDocument.IsValid(printNodeId, messageName))
                        {
                            item = new RecentDocument();
                            item.PrintNodeId = printNodeId;
                            item.MessageName = messageName;
                            item.Pinned = pinned;
                            list.Add(item);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// purge (remove) records that file not in use any more
        /// </summary>
        public void UpdateRecentDocumentList(bool notify)
        {
            // Reading already filters out invalid entries, so saving the result rewrites the
            // section without them and renumbers the rest from 1.
            List<RecentDocument> list = GetRecentDocumentList();
            SaveRecentDocumentList(list, notify);
        }

        public void SaveRecentDocumentList(List<RecentDocument> list, bool notify)
        {
            int i;
            // Walks backwards so each RemoveAt leaves the indices still to be visited unchanged.
            for (i = list.Count - 1; i >= 0; i--)  //20150506: remove invalid items first
            {
                if (!list[i].IsValid())
                {
                    list.RemoveAt(i);
                }
            }
            
            // The old section is captured before removal, for the change comparison below.
            PropertyList oldValues = _settings.GetItem(SECTIONNAME_USER_RECENTDOCUMENT);
            // The section is replaced wholesale rather than edited, so no stale docN keys survive
            // from a longer list. The writes go straight to the PropertyList, so SetOption's
            // per-option events do not fire here.
            _settings.RemoveItem(SECTIONNAME_USER_RECENTDOCUMENT);
            PropertyList newValues = _settings.AddItem(SECTIONNAME_USER_RECENTDOCUMENT);
            string itemValue;
            // An empty list leaves an empty section without "count", which GetRecentDocumentList
            // reads as 0 entries.
            if (list.Count > 0)
            {
                newValues.SetProperty("count", list.Count);
                for (i = 0; i < list.Count; i++)
                {
                    // Written in the same three-part form that GetRecentDocumentList splits.
                    // Pinned is written as bool text.
                    itemValue = string.Format("{0}|{1}|{2}", list[i].PrintNodeId, list[i].MessageName, list[i].Pinned);
                    newValues.SetProperty("doc" + (i + 1).ToString(), itemValue);
                }
            }
            if (notify)
            {
                bool changeOccured = true;
                // With no previous section the change is assumed. Otherwise the event fires only
                // when the new properties differ from the old ones.
                if (oldValues != null) changeOccured = !newValues.ContainsSameProperties(oldValues);
                if (changeOccured)
                {
                    // The old values are passed as null, and the new values are the whole section
                    // just written.
                    NotifySettingChanged(this, SECTIONNAME_USER_RECENTDOCUMENT, null, _settings.GetItem(SECTIONNAME_USER_RECENTDOCUMENT));
                }
            }

        }

        public void AddToRecentDocumentList(MessageModel message)
        {
            List<RecentDocument> list = GetRecentDocumentList();
            RecentDocument doc = new RecentDocument();
            // Managed messages are keyed by print node id and message name. Other files use an
            // empty node id and the full file path.
            if (message.IsManagedMessage())
            {
                doc.MessageName = message.MessageName;
                doc.PrintNodeId = message.PrintNode.Id;
            }
            else
            {
                doc.PrintNodeId = string.Empty;
                doc.MessageName = message.MessageFileFullName;
            }
            doc.Pinned = false;

            int i;
            // Removes every existing entry for the same document. The node id must match exactly
            // and the name ignoring case. The pinned state is carried over to the new entry.
            for(i =list.Count-1;i>=0;i--)
            {
                if (doc.PrintNodeId == list[i].PrintNodeId && doc.MessageName.Equals(list[i].MessageName,StringComparison.OrdinalIgnoreCase))
                {
                    doc.Pinned = list[i].Pinned;
                    list.RemoveAt(i);
                }
            }
            // The opened document always goes to the front.
            list.Insert(0, doc);

            //clean up: since 2012/02/16: always root folder to recent documents, even though it doesn't exist
            int limit = MaxRecentDocumentCount;
            // The first pass trims from the end while the list is over the limit, removing only
            // unpinned entries and never index 0. For example, with a limit of 20 and 22 entries,
            // the last two unpinned entries go.
            for(i=list.Count-1;i>0;i--)
            {
                if (list.Count > limit)
                {
                    if (!list[i].Pinned)
                    {
                        list.RemoveAt(i);
                    }
                }

            }
            // If pinned entries alone still exceed the limit, this pass removes entries from the
            // end regardless of pinning, again sparing index 0.
            for (i = list.Count - 1; i >0; i--)
            {
                if (list.Count > limit)
                {
                    list.RemoveAt(i);
                }

            }
            // Saves with notification, so listeners see the new order.
            SaveRecentDocumentList(list, true);

            // Also records the file in the operating system's recent list. DllNotFoundException is
            // caught there, and any other exception from this call propagates.
            try { User32Api.AddFileToSystemRecentFilesList(message.MessageFileFullName); } catch (DllNotFoundException) { } // no shell32 under Mono
        }

        /// <summary>
        /// Matches entries the same way as AddToRecentDocumentList. It saves without notification,
        /// so listeners are not told about pin changes.
        /// </summary>
        public void SetRecentDocumentPinned(string printNodeId, string messageName, bool pinned)
        {
            List<RecentDocument> list = GetRecentDocumentList();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (printNodeId == list[i].PrintNodeId && messageName.Equals(list[i].MessageName, StringComparison.OrdinalIgnoreCase))
                {
                    list[i].Pinned = pinned;
                }
            }

            SaveRecentDocumentList(list, false);
 
        }
        #endregion 

        #region Customized default template filename per print node


        public string GetDefaultTemplateMessageName(string printNodeId)
        {
            // The print node id is used directly as the key in User.DefaultTemplate. The result is
            // empty when no template is set.
            string messageName = GetOption(SECTIONNAME_USER_DEFAULTTEMPLATE, printNodeId, string.Empty);
            return messageName;
        }
        public void SetDefaultTemplateMessageName(string printNodeId, string templateMessageName)
        {
           // Goes through SetOption, so a changed template name raises a change event.
           SetOption(SECTIONNAME_USER_DEFAULTTEMPLATE, printNodeId, templateMessageName);

        }
        #endregion

        #region DONOTSHOW: dlg not in use now

        public bool GetDonotShowOptionDlg(string dlgName)
        {
	        // User.DoNotShowDlg first, then General, default false.
	        return GetBoolOptionWithUserSectionOverriden(SECTIONNAME_USER_DONOTSHOWDLG,dlgName, false);
        }

        public void SetDonotShowOptionDlg(string dlgName, bool doNotShow)
        {
            // Only true is stored. False removes the entry, after which General or false applies.
            if (doNotShow) SetOption(SECTIONNAME_USER_DONOTSHOWDLG, dlgName, doNotShow);
            else RemoveOption(SECTIONNAME_USER_DONOTSHOWDLG, dlgName);
        }
        #endregion 

        #region FormLocation section settings
        public Point GetFormLastLocation(string formName, Point defaultValue)
        {
            // The key is the form name plus ".Location", stored as "x,y" in User.FormLocation.
            // defaultValue is returned when the key is missing or unreadable.
            return GetPointOption(SECTIONNAME_USER_FORMLOCATION, formName + ".Location", defaultValue);
        }
        public Size GetFormLastSize(string formName, Size defaultValue)
        {
            // The key is the form name plus ".Size", parsed as "w,h".
            return GetSizeOption(SECTIONNAME_USER_FORMLOCATION, formName + ".Size", defaultValue);
        }
        public void SetFormLastLocation(string formName, Point value)
        {
            // Writes "x,y" through SetPointOption.
            SetPointOption(SECTIONNAME_USER_FORMLOCATION, formName + ".Location", value);
        }
        public void SetFormLastSize(string formName, Size value)
        {
            // Writes "w,h" through SetSizeOption.
            SetSizeOption(SECTIONNAME_USER_FORMLOCATION, formName + ".Size", value);
        }
        #endregion

        #region ListView SortColumns


        public int GetFormListViewSortColumn(string formName, string listViewName)
        {
            // The key is "formName.listViewName" in User.SortColumn. The default is column 0.
            return GetIntOption(SECTIONNAME_USER_SORTCOLUMN, formName + "." + listViewName, 0);
        }
        public void SetFormListViewSortColumn(string formName, string listViewName, int value)
        {
            // Same key shape as the getter.
            SetOption(SECTIONNAME_USER_SORTCOLUMN, formName + "." + listViewName, value);
        }

        #endregion

        #region PrintNode based printer settings

        /// <summary>
        /// <=0: not set
        /// </summary>
        /// <param name="printNodeId"></param>
        /// <param name="printerName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int GetPrintNodePrinterVerticalSpace(string printNodeId, string printerName, int defaultValue = -1)
        {
            // The key is "printNodeId.printerName.VerticalSpace" in User.PrintNode.
            return GetPrintNodePrinterIntSetting(printNodeId, printerName, "VerticalSpace", defaultValue);
        }

        public void SetPrintNodePrinterVerticalSpace(string printNodeId, string printerName, int value)
        {
            // Stores the number's text under the same three-part key.
            SetPrintNodePrinterSetting(printNodeId, printerName, "VerticalSpace", value);
        }

        public void RemovePrintNodePrinterVerticalSpace(string printNodeId, string printerName)
        {
            // Removes the entry, so the getter then returns its default.
            RemovePrintNodePrinterSetting(printNodeId, printerName, "VerticalSpace");
        }

        public string GetPrintNodePrinterSetting(string printNodeId, string propName, string defaultValue=null)
        {
            // This overload uses a two-part key, "printNodeId.propName", with no printer name, so
            // it does not see values written by SetPrintNodePrinterSetting.
            string t= string.Format("{0}.{1}",printNodeId,propName);
            return GetOption(SECTIONNAME_USER_PRINTNODE, t, defaultValue);
        }

        public int GetPrintNodePrinterIntSetting(string printNodeId, string printerName, string propName, int defaultValue=-1)
        {
            // Three-part key, "printNodeId.printerName.propName".
            string t = string.Format("{0}.{1}.{2}", printNodeId,printerName,propName);
            return GetIntOption(SECTIONNAME_USER_PRINTNODE, t,defaultValue);
        }

        public void SetPrintNodePrinterSetting(string printNodeId, string printerName, string propName, object value)
        {
            string t = string.Format("{0}.{1}.{2}", printNodeId, printerName,propName);
            // Stores the value's ToString() text under the three-part key.
            SetOption(SECTIONNAME_USER_PRINTNODE, t, value.ToString());
        }

        public void RemovePrintNodePrinterSetting(string printNodeId, string printerName, string propName)
        {
            // Same three-part key as the setter.
            string t = string.Format("{0}.{1}.{2}", printNodeId, printerName,propName);
            RemoveOption(SECTIONNAME_USER_PRINTNODE, t);
        }


        #endregion 

        #region Settings File Manipulation

        /// <summary>
        /// Returns null until Load has run.
        /// </summary>
        public string GetAppFolder() { return _appFolder; }

        private string GetFolder(string folderOptionName)
        {
            // Looks up folderOptionName in the section named "folder", using the name itself when
            // the key is missing. The result is appended to _appFolder and normalised.
            return FileIOUtility.NormalizeFolderName(_appFolder + GetOption("folder", folderOptionName, folderOptionName));

        }
        #endregion

        #region FileStorage

        public string PrintNodeStorageLocation
        {
            get
            {
                // The stored key is "FileStorageLocation" in User.DefaultGeneral. The default is
                // empty.
                return GetOption(SECTIONNAME_USER_DEFAULTGENERAL, "FileStorageLocation", string.Empty);
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "FileStorageLocation", value);
            }
        }

        public bool UseLocalServerSetting
        {
            get
            {
                // Default false, read from User.DefaultGeneral.
                return GetBoolOption(SECTIONNAME_USER_DEFAULTGENERAL, "UseLocalServerSetting", false);
            }
            set
            {
                SetOption(SECTIONNAME_USER_DEFAULTGENERAL, "UseLocalServerSetting", value);
            }
        }

        #endregion

        #region Option setting functions
        public PropertyList GetSection(string sectionName)
        {
            // Returns whatever the store's GetItem gives for the name. Callers of GetOption and
            // related methods check it for null.
            return _settings.GetItem(sectionName);
        }

        public void SetSection(PropertyList section)
        {
            // Passes the section straight to the store. No change event is raised.
            _settings.UpdateItem(section);
        }

        public string GetOption(string sectionName, string optionName)
        {
            PropertyList section = _settings.GetItem(sectionName);
            // Returns null when the section or the key is missing. The user-first helpers rely on
            // that null to decide whether a user entry exists.
            if (section != null) return section.GetProperty(optionName);
            else return null;
        }

        public string GetOption(string sectionName, string optionName, string defaultValue)
        {
            PropertyList section = _settings.GetItem(sectionName);
            // A missing section yields defaultValue. A missing key is resolved by the section's
            // GetProperty with the same default.
            if (section != null) return section.GetProperty(optionName, defaultValue);
            else return defaultValue;

        }

        public int GetIntOption(string sectionName, string optionName, int defaultValue)
        {
            PropertyList section = _settings.GetItem(sectionName);
            // The same pattern as GetOption. The section's GetIntProperty decides how missing or
            // unreadable text falls back.
            if (section != null) return section.GetIntProperty(optionName, defaultValue);
            else return defaultValue;
        }

        public float GetFloatOption(string sectionName, string optionName, float defaultValue)
        {
            PropertyList section = _settings.GetItem(sectionName);
            // Float variant of the same pattern.
            if (section != null) return section.GetFloatProperty(optionName, defaultValue);
            else return defaultValue;
        }

        public double GetDoubleOption(string sectionName, string optionName, double defaultValue)
        {
            PropertyList section = _settings.GetItem(sectionName);
            // Double variant of the same pattern.
            if (section != null) return section.GetDoubleProperty(optionName, defaultValue);
            else return defaultValue;
        }

        public Size GetSizeOption(string section, string propName, Size defaultValue)
        {
            string text = GetOption(section, propName, string.Empty);
            // The "w,h" text is parsed as a point. The default size is passed as a point so that
            // missing or unreadable text returns it unchanged.
            Point pt = GeneralUtility.StringToPoint(text, new Point(defaultValue.Width, defaultValue.Height));
            return new Size(pt.X, pt.Y);
        }


        public Point GetPointOption(string section, string propName, Point defaultValue)
        {
            string s = GetOption(section, propName, string.Empty);
            // Parses "x,y". defaultValue is returned when the text is missing or unreadable.
            return GeneralUtility.StringToPoint(s, defaultValue);
        }

        public bool GetBoolOption(string sectionName, string optionName, bool defaultValue)
        {
            PropertyList section = _settings.GetItem(sectionName);
            // Boolean variant of the same pattern.
            if (section != null) return section.GetBoolProperty(optionName, defaultValue);
            else return defaultValue;

        }


        public void RemoveOption(string sectionName, string optionName)
        {
            PropertyList section = _settings.GetItem(sectionName);
            // A missing section is ignored. Removals raise no change event.
            if (section != null) section.RemoveProperty(optionName);
        }

        public void SetOption(string sectionName, string optionName, object optionValue)
        {
            PropertyList section = _settings.GetItem(sectionName); 
            // A missing section is created, so a first write to a new user section works.
            if (section == null) section = _settings.AddItem(sectionName);
            
            string oldPropValue = section.GetProperty(optionName);
            section.SetProperty(optionName, optionValue);
            // Compares the old stored text with the new value's ToString(), or null with null. For
            // example, writing 3000 over a stored "3000" raises nothing, while writing 2000 raises
            // one event.
            if (optionValue == null ? oldPropValue != null : oldPropValue != optionValue.ToString())
            {
                // The event carries one-entry lists holding just this option's old and new values.
                PropertyList oldTempValue = new PropertyList();
                oldTempValue.SetProperty(optionName, oldPropValue);
                PropertyList newTempValue = new PropertyList();
                newTempValue.SetProperty(optionName, optionValue);

                NotifySettingChanged(this, sectionName, oldTempValue, newTempValue);   // notify change event
            }
        }


        public void SetSizeOption(string section, string propName, Size value)
        {
            // Writes "w,h", which GetSizeOption parses back.
            string s = string.Format("{0},{1}", value.Width, value.Height);
            SetOption(section, propName, s);
        }

        public void SetPointOption(string section, string propName, Point value)
        {
            // Writes "x,y", which GetPointOption parses back.
            string s = string.Format("{0},{1}", value.X, value.Y);
            SetOption(section, propName, s);
        }

        #endregion

        #region sub classes

        /// <summary>
        /// RecentDocModel combines filename and pripnodeid together
        /// </summary>
        public class RecentDocument
        {
            /// <summary>
            /// An empty id marks a file outside any print node. In that case MessageName holds a
            /// full file path.
            /// </summary>
            public string PrintNodeId;
            public string MessageName;

            /// <summary>
            /// Pinned entries survive the first trimming pass in AddToRecentDocumentList.
            /// </summary>
            public bool Pinned;

            public string DisplayName
            {
                get
                {
                    // A single '&' is doubled, following the WinForms convention in which "&&"
                    // displays a literal ampersand instead of marking a shortcut key.
                    string t = MessageName.Replace("&", "&&");
                    if (!string.IsNullOrEmpty(PrintNodeId))
                    {
                        PrintNodeModel printNode = Host.PrintNodeManagerInstance.GetItem(PrintNodeId);
                        // Managed messages are shown as the print node's name, a backslash, then
                        // the message name.
                        t = printNode.Name + "\\" + t;
                    }
                    return t;
                }
            }

            public static bool IsValid(string printNodeId, string messageName)
            {
                // A document without a print node is valid when its file exists on disk.
                if (string.IsNullOrEmpty(printNodeId))
                {
                    return File.Exists(messageName);
                }

                // A managed message is valid only when its print node is known and the node's
                // storage reports the message as present.
                if (Host.PrintNodeManagerInstance.GetItem(printNodeId) != null)
                {
                    return Host.PrintNodeStorageAgentInstance.ExistsMessage(printNodeId, messageName);
                }
                else return false;
            }
            public bool IsValid()
            {
                // Checks this entry's own node id and name with the static rule.
                return IsValid(PrintNodeId, MessageName);
            }
        }
        #endregion

    }
}
