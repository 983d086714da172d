/*
 * Keeps the application's configuration as named sections of key/value properties held in one
 * XmlSetting, and exposes each option as a typed property with a built-in default. Load reads an
 * optional system file into a separate XmlSetting and an optional user file into _settings, then
 * appends the system sections to _settings so that every lookup goes through one store. Getters
 * read through the Get*Option helpers and fall back to the default when the section or key is
 * absent. Setters write through SetOption, which creates a missing section and raises
 * SettingChangedEventHandler when the stored text changes. Several communication setters also copy
 * the new value into static fields of other classes, so the change takes effect at once and not
 * only after a reload.
 */
using System;
using System.Collections.Generic;
using System.IO;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

using System.Drawing;
using System.Management;

namespace NorleRio.PrintMonitor.Model {
    /// <summary>
    /// Until Load runs, _settings holds no sections, so every getter returns its default value.
    /// </summary>
    public class AppSettings {
        /// <summary>
        /// Fallbacks for the communication getters below: MulticastIp returns this when the key is
        /// absent, and MulticastPort and PrinterPort return theirs when the stored number is absent
        /// or outside 1..65535.
        /// </summary>
        public const string DEFAULT_MULTICASTGROUP_IP = "239.77.69.66";
        public const int DEFAULT_MULTICASTGROUP_PORT = 46810;
        public const int DEFAULT_TCP_PORT = 4000;
        public const int DEFAULT_TCPPRINT_PORT = 4003;
        public const string SECTIONNAME_SYS_GENERAL = "_sys_";
        /// <summary>
        /// Section names used as keys into _settings. Save writes only General, Printer and
        /// Communication, so values in System or Language come only from the files that Load reads.
        /// </summary>
        public const string SECTIONNAME_SYSTEM = "System";
        public const string SECTIONNAME_LANGUAGE = "Language";
        public const string SECTIONNAME_GENERAL = "General";
        public const string SECTIONNAME_PRINTER = "Printer";
        public const string SECTIONNAME_COMMUNICATION = "Communication";

        /// <summary>
        /// Raised only by SetOption, and only when the option's stored text differs from the new
        /// value's ToString(). Each event carries one-entry old and new lists.
        /// </summary>
        public event PropertiesChangedHandler SettingChangedEventHandler;
        /// <summary>
        /// The sender parameter is ignored; this instance is always passed as the sender.
        /// </summary>
        private void NotifySettingChanged( object sender, string sectionName, PropertyList oldValues, PropertyList newValues )
        {
            // With no subscribers the delegate is null, so the check prevents a
            // NullReferenceException.
            if ( SettingChangedEventHandler != null )
            {
                SettingChangedEventHandler( this, sectionName, oldValues, newValues );
            }
        }


        private string _appFolder;
        private string _binFolder;
        /// <summary>
        /// The single store that every getter, setter and section helper works on. After Load it
        /// also holds the sections from the system file.
        /// </summary>
        private XmlSetting _settings;

        /// <summary>
        /// Built-in language codes and display names, exposed by LanguageList and extended by Load
        /// from the system file's Language section.
        /// </summary>
        private PropertyList _langList = new PropertyList();
        public AppSettings() {
            _settings = new XmlSetting();
            _langList.SetProperty("en", "English");
            _langList.SetProperty("zh-Hans", "简体中文");
            _langList.SetProperty("zh-Hant", "繁体中文");
        }

        /// <summary>
        /// Returns the Language section from _settings, not _langList, so it lacks the three
        /// built-in entries and is null when no loaded file had that section.
        /// </summary>
        public PropertyList GetLanguageList() {
            return this.GetSection(AppSettings.SECTIONNAME_LANGUAGE);
        }

        /// <summary>
        /// Call order matters: the user file fills _settings first, and the system sections are
        /// appended afterwards. A missing file is skipped, and its values then come from the
        /// property defaults.
        /// </summary>
        public void Load(string appFolder, string binFolder, string systemSettingsFile, string settingsFile) {
            _appFolder = appFolder;
            _binFolder = binFolder;

            // The system file goes into its own XmlSetting so that its Language section can be
            // read separately before its sections are merged.
            XmlSetting sysSetting = new XmlSetting();     
            if (File.Exists(systemSettingsFile)) {
                sysSetting.Load(systemSettingsFile, true);
            }

            if (File.Exists(settingsFile)) {
                _settings.Load(settingsFile, false);
            }

            // AddRange appends, so a section name found in both files can appear twice in
            // Sections. Which copy GetItem returns depends on XmlSetting's lookup.
            _settings.Sections.AddRange(sysSetting.Sections);


            // Language entries from the system file are merged into _langList through Update, on
            // top of the three built-in ones.
            PropertyList langSetting = sysSetting.GetItem(AppSettings.SECTIONNAME_LANGUAGE);
            if (langSetting != null) {
                _langList.Update(langSetting);                
            }
        }

        /// <summary>
        /// The selection keeps the System and Language sections, merged in by Load, out of the user
        /// file. Values set in any other section are not written.
        /// </summary>
        public void Save(string settingsFile) {
            string[] saveSelection = {AppSettings.SECTIONNAME_GENERAL,
                                      AppSettings.SECTIONNAME_PRINTER,
                                      AppSettings.SECTIONNAME_COMMUNICATION};
            // Id is set on each save, just before writing, so the saved root always carries this
            // value whatever Load read.
            _settings.Id = "options";
            _settings.Save(settingsFile, saveSelection);
        }
              
        /// <summary>
        /// Read-only and held in the System section, so only a loaded file can change it. The
        /// default is "JPEG".
        /// </summary>
        public string PrintDocType {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_SYSTEM, "PrintDocType", "JPEG");
            }
        }

        public string PrinterName {
            get {
                return GetOption(AppSettings.SECTIONNAME_SYSTEM, "PrinterName", "NorleRio CoPilot Series Printer");
            }
        }

        
        /// <summary>
        /// Read-only, and true when no value is stored.
        /// </summary>
        public bool SkipVMHostAdapters {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "SkipVMHostAdapters", true);
            }
        }

        public string TestDoc {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_GENERAL, "TestDoc", string.Empty);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "TestDoc", value);
            }
        }

        public bool KeepOriginalPrintImages {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "KeepOriginalPrintImages", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "KeepOriginalPrintImages", value);
            }
        }

        /// <summary>
        /// GetOption without a default returns null when the key or section is missing.
        /// Enum.TryParse fails on null or unknown text, which yields Inches.
        /// </summary>
        public MeasureUnitEnum MeasureUnit {
            get {
                MeasureUnitEnum unit = MeasureUnitEnum.Inches;
                string unitString = GetOption(AppSettings.SECTIONNAME_GENERAL, "MeasureUnit");
                // Enum.TryParse also accepts numeric text, so a stored "1" maps to whichever
                // member has that value.
                if (!Enum.TryParse(unitString, out unit)) {
                    unit = MeasureUnitEnum.Inches;
                }

                return unit;
            }
            set {
                // The enum is boxed, so SetOption stores its name through ToString(), and the
                // getter parses that name back.
                SetOption(AppSettings.SECTIONNAME_GENERAL, "MeasureUnit", value);
            }
        }

        public float MaxLabelWidth {
            get {
                // Read as a double with a default of 100, then narrowed to float. MaxLabelHeight
                // works the same way with a default of 40.
                return (float)GetDoubleOption(AppSettings.SECTIONNAME_GENERAL, "MaxLabelWidth", 100);
            }
        }

        public float MaxLabelHeight {
            get {
                return (float)GetDoubleOption(AppSettings.SECTIONNAME_GENERAL, "MaxLabelHeight", 40);
            }
        }

        public bool KeepCompletedPrintDoc {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "KeepCompletedPrintDoc", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "KeepCompletedPrintDoc", value);
            }
        }

        
        public bool SplitElement {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "SplitElement", true);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "SplitElement", value);
            }
        }

        public bool LoadExistingZPL {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "LoadExistingZPL", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "LoadExistingZPL", value);
            }
        }


        public bool PollPrintFile {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "PollPrintFile", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "PollPrintFile", value);
            }
        }

        /// <summary>
        /// Default of 10 when absent. The setter stores any int without a range check.
        /// </summary>
        public int PollPrintFileInterval {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_GENERAL, "PollPrintFileInterval", 10);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "PollPrintFileInterval", value);
            }
        }

        public bool NotToPrintRefImage {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "NotToPrintRefImage", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "NotToPrintRefImage", value);
            }
        }

        public bool DebugMode {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "DebugMode", false);
            }
        }

        public bool DisableExitWarning {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "DisableExitWarning", false);
            }
        }


        public bool ZPLAllowOriginalDpi {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "ZPLAllowOriginalDpi", false);
            }
        }

        public bool ShowTestVersion {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "ShowTestVersion", false);
            }
        }
        /// <summary>
        /// The option key is "RemoteVersionFile" and not the property name. Empty when not
        /// configured.
        /// </summary>
        public string RemoteVersionInfoFile {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_GENERAL, "RemoteVersionFile", "");
            }
        }

        public bool ShowNoficationIcon {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "ShowNoficationIcon", true);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "ShowNoficationIcon", value);
            }
        }

        public bool CheckSpace {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_GENERAL, "CheckSpace", true);
            }
        }

        /// <summary>
        /// Stored as "X,Y" text in General. The getter hands (-10000,-10000) to StringToPoint as
        /// the fallback for a missing or unreadable value, so callers can tell that no saved
        /// location exists.
        /// </summary>
        public Point LastLocation {
            get {
                string pointString = this.GetOption(AppSettings.SECTIONNAME_GENERAL, "LastLocation", string.Empty);
                Point point = GeneralUtility.StringToPoint(pointString, new Point(-10000, -10000));
                return point;
            }
            set {
                // The format matches the comma-separated pair that StringToPoint parses in the
                // getter.
                string pointString = string.Format("{0},{1}", value.X, value.Y);
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "LastLocation", pointString);
            }
        }

        /// <summary>
        /// Reuses the point parser for "Width,Height" text, with (-1,-1) as the fallback for no
        /// saved size.
        /// </summary>
        public Size LastSize {
            get {
                string sizeString = this.GetOption(AppSettings.SECTIONNAME_GENERAL, "LastSize", string.Empty);
                Point point = GeneralUtility.StringToPoint(sizeString, new Point(-1, -1));
                return new Size(point.X, point.Y);
            }
            set {
                string sizeString = string.Format("{0},{1}", value.Width, value.Height);
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "LastSize", sizeString);
            }
        }

        /// <summary>
        /// Stored as "X,Y,Width,Height". A value with a size that is zero or negative is never
        /// stored: the setter removes the key instead.
        /// </summary>
        public Rectangle LastPrintAreaPosSize
        {
            get                
            {
                Rectangle theRect = Rectangle.Empty;
                string rectString = this.GetOption(AppSettings.SECTIONNAME_GENERAL, "LastPrintAreaPosSize", string.Empty);
                if ( !string.IsNullOrEmpty(rectString))
                {
                    // Fields are filled left to right and parsing stops at the first part that is
                    // not an int. For example, "10,20,abc,5" gives X=10, Y=20 with Width and
                    // Height left at 0. "10,20,300,200" gives the full rectangle.
                    string [] rectArr = rectString.Split(new char[] { ',' });
                    int k;
                    if ( rectArr.Length == 4 && int.TryParse(rectArr[0], out k))
                    {
                        theRect.X = k;
                        if (int.TryParse(rectArr[1], out k))
                        {
                            theRect.Y = k;

                            if (int.TryParse(rectArr[2], out k))
                            {
                                theRect.Width = k;
                                if (int.TryParse(rectArr[3], out k))
                                {
                                    theRect.Height = k;
                                }
                            }
                        }
                    }

                    // Only a negative size resets the result to Empty. A zero size from partial
                    // parsing is returned with its position kept.
                    if (theRect.Width < 0 || theRect.Height < 0)
                    {
                        theRect = Rectangle.Empty;
                    }
                }

                return theRect;
            }
            set
            {
                // Removing the key, rather than storing a zero size, leaves the getter returning
                // Rectangle.Empty. RemoveOption raises no change event.
                if (value.Width <= 0 || value.Height <= 0)
                {
                    RemoveOption(AppSettings.SECTIONNAME_GENERAL, "LastPrintAreaPosSize");
                    return;
                }

                string rectString = string.Format("{0},{1},{2},{3}",
                    value.X, value.Y, value.Width, value.Height);
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "LastPrintAreaPosSize", rectString);
            }
        }


        public int SplitterDistance {
            get {
                // -1 is returned when nothing is stored.
                return this.GetIntOption(AppSettings.SECTIONNAME_GENERAL, "SplitterDistance", -1);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "SplitterDistance", value);
            }
        }

        public int IconSpaceX {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_GENERAL, "IconSpaceX", 150);
            }
        }

        public int IconSpaceY {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_GENERAL, "IconSpaceY", 120);
            }
        }

        /// <summary>
        /// The live list itself is returned, so changes made by a caller affect every later reader.
        /// </summary>
        public PropertyList LanguageList {
            get {
                return _langList;
            }
        }

        /// <summary>
        /// Defaults to 3072 when the key or section is missing. If stored text is present but does
        /// not parse, long.TryParse sets protocol to 0, and 0 is returned.
        /// </summary>
        public long SecurityProtocol {
            get {
                long protocol = 3072;
                string protocolString = this.GetOption(AppSettings.SECTIONNAME_GENERAL, "SecurityProtocol", protocol.ToString());
                long.TryParse(protocolString, out protocol);
                return protocol;
            }
        }

        public int PrintDocKeepTime {
            get {
                // The default is 60*60 = 3600.
                return this.GetIntOption(AppSettings.SECTIONNAME_GENERAL, "PrintDocKeepTime", 60*60);
            }
        }

        /// <summary>
        /// The stored value is clamped on read to 20..7200 (2*60*60). For example, a stored 5
        /// returns 20 and a stored 10000 returns 7200. The setter stores the raw value, so the file
        /// can hold numbers outside this range.
        /// </summary>
        public int AutoRefreshInterval {
            get {
                int interval = this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "AutoRefreshInterval", 300);

                if (interval < 20)
                {
                    interval = 20;
                }
                else if ( interval> 2*60*60)
                {
                    interval = 2 * 60 * 60;
                }

                return interval;
                
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "AutoRefreshInterval", value);
            }
        }

        public bool AutoRefreshPrinterStatus {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_COMMUNICATION, "AutoRefreshPrinterStatus", true);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "AutoRefreshPrinterStatus", value);
            }
        }


        public bool LogCommunication {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_COMMUNICATION, "LogCommunication", true);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "LogCommunication", value);
            }
        }


        public bool FtpUsePassive {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_COMMUNICATION, "FtpUsePassive", true);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "FtpUsePassive", value);
            }
        }

        public bool MulticastEditable {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastEditable", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastEditable", value);
            }
        }


        public bool CustomizedMulticastSettings {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_COMMUNICATION, "CustomizedMulticastSettings", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "CustomizedMulticastSettings", value);
            }
        }

        public string MulticastIp {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastIp", AppSettings.DEFAULT_MULTICASTGROUP_IP);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastIp", value);
            }
        }

        /// <summary>
        /// Values outside 1..65535 (UInt16.MaxValue), including 0 and negatives, fall back to
        /// DEFAULT_MULTICASTGROUP_PORT. The setter stores any int unchecked.
        /// </summary>
        public int MulticastPort {
            get {
                int port = this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastPort", AppSettings.DEFAULT_MULTICASTGROUP_PORT);
                if (port <= 0 || port > UInt16.MaxValue) {
                    port = AppSettings.DEFAULT_MULTICASTGROUP_PORT;
                }
                return port;
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastPort", value);
            }
        }

        public string MulticastNIC {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastNIC", string.Empty);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastNIC", value);
            }
        }

        public bool ScanIPMode {
            get {
                return this.GetBoolOption(AppSettings.SECTIONNAME_COMMUNICATION, "ScanIPMode", false);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "ScanIPMode", value);
            }
        }

        public string StartIP {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_COMMUNICATION, "StartIP", string.Empty);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "StartIP", value);
            }
        }

        public string EndIP {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_COMMUNICATION, "EndIP", string.Empty);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "EndIP", value);
            }
        }

        public string ExtraIPs {
            get {
                return this.GetOption(AppSettings.SECTIONNAME_COMMUNICATION, "ExtraIPs", string.Empty);
            }
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "ExtraIPs", value);
            }
        }

        /// <summary>
        /// The getter applies the same 1..65535 check as MulticastPort, with DEFAULT_TCP_PORT as
        /// the fallback.
        /// </summary>
        public int PrinterPort
        {
            get 
            {
                int port = this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "PrinterPort",
                    AppSettings.DEFAULT_TCP_PORT);
                if (port <= 0 || port > UInt16.MaxValue )
                {
                    port = AppSettings.DEFAULT_TCP_PORT;
                }
                return port; 
            }
            set
            {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "PrinterPort", value);
                // Also updates the static default in TcpClientWrapper. This happens only in the
                // setter and with the unchecked value, so a loaded file alone does not change that
                // static.
                TcpClientWrapper.DEFAULT_TCP_PORT = value;                
            }
        }        

        private void ClearDefaultCommunicationTimeout()
        {
            if ( this.ConnectTimeout == CommunicationTimeout.DefaultConnectTimeout)
            {
                RemoveOption(AppSettings.SECTIONNAME_COMMUNICATION, "ConnectTimeout");
            }

            if (this.PingTimeout == CommunicationTimeout.DefaultPingTimeout)
            {
                RemoveOption(AppSettings.SECTIONNAME_COMMUNICATION, "PingTimeout");
            }

            if (this.MulticastTimeout == CommunicationTimeout.DefaultMulticastTimeout)
            {
                RemoveOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastTimeout");
            }

            if (this.GeneralTcpCommandTimeout == CommunicationTimeout.DefaultGeneralTcpCommandTimeout)
            {
                RemoveOption(AppSettings.SECTIONNAME_COMMUNICATION, "GeneralTcpCommandTimeout");
            }

            if (this.BuildMessageTcpCommandTimeout == CommunicationTimeout.DefaultBuildMessageTcpCommandTimeout)
            {
                RemoveOption(AppSettings.SECTIONNAME_COMMUNICATION, "BuildMessageTcpCommandTimeout");
            }

            if (this.ReloadConfigTcpCommandTimeout == CommunicationTimeout.DefaultReloadConfigTcpCommandTimeout)
            {
                RemoveOption(AppSettings.SECTIONNAME_COMMUNICATION, "ReloadConfigTcpCommandTimeout");
            }

            if (this.FtpCommandTimeout == CommunicationTimeout.DefaultFtpCommandTimeout)
            {
                RemoveOption(AppSettings.SECTIONNAME_COMMUNICATION, "FtpCommandTimeout");
            }
        }

        /// <summary>
        /// Defaults to CommunicationTimeout.DefaultConnectTimeout when absent. The getter does not
        /// check the range.
        /// </summary>
        public int ConnectTimeout {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "ConnectTimeout", CommunicationTimeout.DefaultConnectTimeout);
            }
            set {

                // Values outside 500..120000 are silently ignored: they are neither stored nor
                // copied into CommunicationTimeout. The ping, TCP command, FTP and TCP print
                // timeouts below use the same rule.
                if (value >= 500 && value <= 120000)
                {
                    this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "ConnectTimeout", value);
                    // Copying into the static CommunicationTimeout makes the new value apply
                    // without reloading the settings.
                    CommunicationTimeout.ConnectTimeout = value;
                }
            }
        }

        public int PingTimeout {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "PingTimeout", CommunicationTimeout.DefaultPingTimeout);
            }
            set {
                if (value >= 500 && value <= 120000)
                {
                    this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "PingTimeout", value);
                    CommunicationTimeout.PingTimeout = value;
                }
            }
        }

        public int MulticastTimeout {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastTimeout", CommunicationTimeout.DefaultMulticastTimeout);
            }
            // Unlike the other timeouts, this setter stores and applies any value with no range
            // check.
            set {
                this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "MulticastTimeout", value);
                CommunicationTimeout.MulticastTimeout = value;
            }
        }

        public int GeneralTcpCommandTimeout
        {
            get 
            {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "GeneralTcpCommandTimeout", 
                    CommunicationTimeout.DefaultGeneralTcpCommandTimeout);
            }
            set 
            {
                if (value >= 500 && value <= 120000)
                {
                    this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "GeneralTcpCommandTimeout", value);
                    CommunicationTimeout.GeneralTcpCommandTimeout = value;
                }
            }
        }

        public int BuildMessageTcpCommandTimeout {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "BuildMessageTcpCommandTimeout", 
                    CommunicationTimeout.DefaultBuildMessageTcpCommandTimeout);
            }
            set {
                if ( value >= 500 && value <= 120000)
                {                   
                    this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "BuildMessageTcpCommandTimeout", value);
                    CommunicationTimeout.BuildMessageTcpCommandTimeout = value;
                }
            }
        }

        public int ReloadConfigTcpCommandTimeout
        {
            get 
            {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "ReloadConfigTcpCommandTimeout", 
                    CommunicationTimeout.DefaultReloadConfigTcpCommandTimeout);
            }
            set
            {

                if (value >= 500 && value <= 120000)
                {                    
                    this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "ReloadConfigTcpCommandTimeout", value);
                    CommunicationTimeout.ReloadConfigTcpCommandTimeout = value;
                }
            }
        }

        public int FtpCommandTimeout {
            get {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "FtpCommandTimeout", 
                    CommunicationTimeout.DefaultFtpCommandTimeout);
            }
            set {
                if (value >= 500 && value <= 120000)
                {                   
                    this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "FtpCommandTimeout", value);
                    CommunicationTimeout.FtpCommandTimeout = value;
                }
            }
        }

        /// <summary>
        /// The default and the live value belong to TcpPrintServer, not CommunicationTimeout.
        /// </summary>
        public int TcpPrintTimeout
        {
            get 
            {
                return this.GetIntOption(AppSettings.SECTIONNAME_COMMUNICATION, "TcpPrintTimeout", TcpPrintServer.DefaultTcpPrintTimeout);
            }
            set 
            {
                if (value >= 500 && value <= 120000)
                {
                    this.SetOption(AppSettings.SECTIONNAME_COMMUNICATION, "TcpPrintTimeout", value);
                    TcpPrintServer.TcpPrintTimeout = value;
                }
            }
        }

        /// <summary>
        /// Parsed like MeasureUnit: a missing key, missing section or unknown text yields
        /// NoOverride. The setter stores the enum name.
        /// </summary>
        public DefaultPrinterOverrideEnum DefaultPrinterOverride
        {
            get
            {
                DefaultPrinterOverrideEnum overrideEnum = DefaultPrinterOverrideEnum.NoOverride;
                string s = this.GetOption(AppSettings.SECTIONNAME_GENERAL, "DefaultPrinterOverride");
                if (!Enum.TryParse(s, out overrideEnum))
                {
                    overrideEnum =  DefaultPrinterOverrideEnum.NoOverride;
                }
                return overrideEnum;
                        
            }
            set
            {                
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "DefaultPrinterOverride", value);
            }
        }

        /// <summary>
        /// The property name and the option key differ: the value is kept under
        /// "DefaultPrinterFileName".
        /// </summary>
        public string DefaultPrinterExternalFileName
        {
            get
            {
                return this.GetOption(AppSettings.SECTIONNAME_GENERAL, "DefaultPrinterFileName", string.Empty);
            }
            set
            {
                this.SetOption(AppSettings.SECTIONNAME_GENERAL, "DefaultPrinterFileName", value);
            }
        }

        /// <summary>
        /// Returns whatever GetItem gives, which is null when the section does not exist.
        /// </summary>
        public PropertyList GetSection(string sectionName) {
            return _settings.GetItem(sectionName);
        }

        /// <summary>
        /// Replaces or merges a whole section through UpdateItem and raises no
        /// SettingChangedEventHandler event, unlike SetOption.
        /// </summary>
        public void SetSection(PropertyList section) {
            _settings.UpdateItem(section);
        }

        /// <summary>
        /// Returns null both when the section is missing and when GetProperty finds no key. Enum
        /// getters rely on that null to reach their fallback.
        /// </summary>
        public string GetOption(string sectionName, string optionName) {
            PropertyList theSection = _settings.GetItem(sectionName);
            if (theSection != null) {
                return theSection.GetProperty(optionName);
            }

            return null;
        }

        public string GetOption(string sectionName, string optionName, string defaultValue) {
            PropertyList theSection = _settings.GetItem(sectionName);
            if (theSection != null) {
                return theSection.GetProperty(optionName, defaultValue);
            }

            return defaultValue;
        }

        /// <summary>
        /// The default covers a missing section. A missing key or unparsable text within the
        /// section is handled by GetIntProperty with the same default. GetDoubleOption and
        /// GetBoolOption follow this pattern.
        /// </summary>
        public int GetIntOption(string sectionName, string optionName, int defaultValue) {
            PropertyList theSection = _settings.GetItem(sectionName);
            if (theSection != null) {
                return theSection.GetIntProperty(optionName, defaultValue);
            }

            return defaultValue;
        }

        public double GetDoubleOption(string sectionName, string optionName, double defaultValue) {
            PropertyList theSection = _settings.GetItem(sectionName);
            if (theSection != null) {
                return theSection.GetDoubleProperty(optionName, defaultValue);
            }

            return defaultValue;
        }

        public bool GetBoolOption(string sectionName, string optionName, bool defaultValue) {
            PropertyList theSection = _settings.GetItem(sectionName);
            if (theSection != null) {
                return theSection.GetBoolProperty(optionName, defaultValue);
            }

            return defaultValue;
        }

        /// <summary>
        /// When the section is missing there is nothing to remove, so the call does nothing. No
        /// change event is raised in either case.
        /// </summary>
        public void RemoveOption(string sectionName, string optionName)
        {
            PropertyList theSection = _settings.GetItem(sectionName);
            if ( theSection != null)
            {
                theSection.RemoveProperty(optionName);
            }

            return;
        }

        /// <summary>
        /// The value is stored as an object and compared as text. Callers pass strings, ints, bools
        /// and enums, and each is reduced by ToString().
        /// </summary>
        public void SetOption(string sectionName, string optionName, object optionValue) {
            PropertyList theSection = _settings.GetItem(sectionName);
            if (theSection == null) {
                // A set into an absent section creates that section, so later reads find the
                // stored value.
                theSection = _settings.AddItem(sectionName);
            }

            // oldValue is null when the key is new, so the first set of any option always raises
            // the event.
            string oldValue = theSection.GetProperty(optionName);
            // The value is stored before the comparison, so a null optionValue reaches SetProperty
            // and then throws NullReferenceException at optionValue.ToString().
            theSection.SetProperty(optionName, optionValue);
            // Only the text is compared. For example, a stored "true" against a new bool true
            // ("True") differs and raises the event, while a stored "True" does not.
            if ( oldValue!=optionValue.ToString())
            {
                // Each event carries one-entry lists holding just this option's old and new
                // values, so handlers can read the key from either list.
                PropertyList oldSetting = new PropertyList();
                oldSetting.SetProperty(optionName, oldValue);

                PropertyList newSetting = new PropertyList();
                newSetting.SetProperty(optionName, optionValue);

                NotifySettingChanged(this, sectionName, oldSetting, newSetting);
            }
        }
    }    
}
