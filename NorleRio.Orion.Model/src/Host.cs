using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Orion's application host: the installation folders (Bin and its siblings), the settings, the
    /// manager and panel instances, the running-status log, the licence data and the command-line
    /// options. One instance exists; most members are static.
    /// </summary>
    public class Host
    {
        #region Constants
        private const string APP_REGISTRY_KEY = @"SOFTWARE\NorleRio\Orion";
        private const string APP_HELPER_EXE = "NorleRio.Orion.OrionHelper.exe";

        private const string APP_GRAPHICS_FOLDER = "Graphics";
        private const string APP_LOG_FOLDER = "Log";
        private const string APP_TEMP_FOLDER = "Temp";
        private const string APP_UPDATES_FOLDER = "Updates";
        private const string APP_PRINTERTYPE_FOLDER = "PrinterType";
        private const string APP_PRINTNODE_FOLDER = "PrintNode";
        private const string APP_FONTS_FOLDER = "Fonts";
        private const string APP_TEMPLATES_FOLDER = "Templates";
        private const string APP_REBRAND_FOLDER = "ReBrand";
        private const string APP_DOCUMENTATION_FOLDER = "Documentation";
        private const string APP_CUSTOMKEYBOARD_FOLDER = "CustomKeyboard";

        public const string APP_SYSSETTING_FILE = "NorleRio.Orion.Sys.Setting";
        public const string APP_SETTING_FILE = "NorleRio.Orion.Setting";
        public const string APP_LICENSEDATA_FILE = "NorleRio.Orion.Dat";
        public const string APP_THEME_FILE = "NorleRio.Orion.Theme";
        public const string APP_DOCKINGLAYOUT_FILE = "NorleRio.Orion.Layout";
        public const string APP_DOCUMENTATION_FILE = "Documentation.Setting";
        public const string APP_CUSTOMKEYBOARD_FILE = "CustomKeyboard.Setting";
        public const string APP_BARCODE_SETTING_FILE = "NorleRio.Orion.Barcode.Setting";

        private const string ORION_GRAPHIC_PHOTOCELL_FILE = "photocell.png";
        private const string ORION_GRAPHIC_NOTAVAILABLE_FILE = "notavailable.bmp";
        private const string ORION_GRAPHIC_PRINTHEADTEXTURE_FILE = "printheadtexture.png";
        private const string ORION_GRAPHIC_LOGO_FILE = "logo.png";
        private const string ORION_GRAPHIC_LIBRARY_FOLDER = "Library";
        private const string ORION_GRAPHIC_LANGUAGE_FOLDER = "Language";
        private const string ORION_GRAPHIC_LOGO_FOLDER = "Logo";
        private const string ORION_GRAPHIC_INKLEVEL_FOLDER = "InkLevel";
        #endregion

        #region Printer file locations
        public static string ORION_PRINTER_FTP_MESSAGE_FOLDER = "messages/";
        public static string ORION_PRINTER_FTP_UPDATES_FOLDER = "updates/";
        public static string ORION_PRINTER_FTP_AUTODATA_FOLDER = "autodata/";
        public static string ORION_PRINTER_FTP_FONT_FOLDER = "FLASH0/";
        public static string ORION_PRINTER_FTP_CONFIG_FOLDER = "FLASH0/";
        public static string ORION_PRINTER_FTP_RAM0_FOLDER = "RAM0/";
        public static string ORION_PRINTER_FTP_PREVIEW_IMAGE_FOLDER = "RAM0/";

        public static string ORION_PRINTER_FTP_CONFIG_FILE = "CONFIG.XML";
        public static string ORION_PRINTER_FTP_CUSTKEY_FILE = "CUSTKEY.XML";
        public static string ORION_PRINTER_FTP_PASSCODE_FILE = "PASSCODE.XML";
        public static string ORION_PRINTER_FTP_SQUIDCHECK_FILE = "SCANNERS.XML";
        public static string ORION_PRINTER_FTP_CONFIGXML_FULLPATH = "/squid/FLASH0/CONFIG.XML";
        public static string ORION_PRINTER_FTP_ARIALUNI_FILENAME = "//usr/share/fonts/msttcorefonts/ARIALUNI.TTF";
        public static string ORION_PRINTER_FTP_ARIALUNI_FILENAME2 = "//usr/share/fonts/ARIALUNI.TTF";
        #endregion

        #region Events
        public static event EventHandler LanguageChangedEventHandler;
        public static event EventHandler<DataEventArgs> MessageFilesDroppedEventHandler;
        public static event EventHandler<DataEventArgs> LoginUserChangedEventHander;
        public static event EventHandler PrinterUpdateDownloadedHandler;
        private GeneralErrorEventHandler _onErrorEventHandler;

        public event GeneralErrorEventHandler ErrorEventHandler
        {
            add { _onErrorEventHandler += value; }
            remove { _onErrorEventHandler -= value; }
        }

        private void RaiseGeneralErrorEvent(string message, Exception e)
        {
            if (_onErrorEventHandler != null)
            {
                _onErrorEventHandler(this, new GeneralErrorEventArgs(message, e));
            }
        }
        #endregion

        #region Fields
        private static Host _thisInstance = null;
        private static AppSettings _settings = new AppSettings();
        private static PaintTheme _paintTheme = new PaintTheme();

        private static string _appFolder;
        private static string _binFolder;
        private static string _graphicsFolder;
        private static string _logFolder;
        private static string _tempFolder;
        private static string _updatesFolder;
        private static string _printerTypeFolder;
        private static string _printNodeFolder;
        private static string _fontsFolder;
        private static string _templatesFolder;
        private static string _reBrandFolder;
        private static string _documentationFolder;
        private static string _customKeyboardFolder;

        private static string _language = string.Empty;
        private static float _screenDpiX = 96, _screenDpiY = 96;
        private static string _licenseData = string.Empty;
        private static UserModel _user = null;
        private static List<LanguageItem> _supportedLanguages = null;
        private static Dictionary<SystemImageEnum, Bitmap> _systemImages = new Dictionary<SystemImageEnum, Bitmap>();
        private static BufferedFileLog _runningStatusLog = null;
        private static object _runningStatusLogLock = new object();

        private List<PrinterModel> _unregisteredPrinters = new List<PrinterModel>();
        #endregion

        #region Instance
        private Host()
        {
        }

        /// <summary>
        /// Lazy creation without locking; the first call comes from the UI thread.
        /// </summary>
        public static Host GetInstance()
        {
            if (_thisInstance == null)
            {
                _thisInstance = new Host();
            }
            return _thisInstance;
        }
        #endregion

        #region Folders
        public static string AppFolder { get { return _appFolder; } }
        public static string BinFolder { get { return _binFolder; } }
        public static string GraphicsFolder { get { return _graphicsFolder; } }
        public static string LogFolder { get { return _logFolder; } }
        public static string TempFolder { get { return _tempFolder; } }
        public static string UpdatesFolder { get { return _updatesFolder; } }
        public static string PrinterTypeFolder { get { return _printerTypeFolder; } }
        public static string PrintNodeFolder { get { return _printNodeFolder; } }
        public static string DocumentationFolder { get { return _documentationFolder; } }
        public static string CustomKeyboardFolder { get { return _customKeyboardFolder; } }

        public static string PrinterTypeLogoFolder
        {
            get { return FileIOUtility.NormalizeFolderName(_printerTypeFolder + ORION_GRAPHIC_LOGO_FOLDER); }
        }

        public static string PrinterTypeInkLevelFolder
        {
            get { return FileIOUtility.NormalizeFolderName(_printerTypeFolder + ORION_GRAPHIC_INKLEVEL_FOLDER); }
        }

        /// <summary>
        /// Graphics copied with elements; the editor empties it before each copy.
        /// </summary>
        public static string ClipboardGraphicFolder
        {
            get { return FileIOUtility.NormalizeFolderName(_tempFolder + "Clipboard"); }
        }

        public static string DefaultCustomKeyboardSettingFile
        {
            get { return _binFolder + APP_CUSTOMKEYBOARD_FILE; }
        }

        public string DockingLayoutFilename
        {
            get { return _binFolder + APP_DOCKINGLAYOUT_FILE; }
        }

        public static string GetLanguageResourceFolder()
        {
            return FileIOUtility.NormalizeFolderName(_graphicsFolder + ORION_GRAPHIC_LANGUAGE_FOLDER);
        }

        /// <summary>
        /// One counter track file per printer and message, kept in the operator mode folder.
        /// </summary>
        public static string GetOpModeCounterTrackFilename(string serialNo, string messageName)
        {
            string folder = FileIOUtility.NormalizeFolderName(_printNodeFolder + PrintNodeStorageAgent.PRINTNODE_OPMODE_FOLDER + "\\" + serialNo);
            FileIOUtility.CreateFolder(folder);
            return folder + messageName + ".Counter";
        }

        /// <summary>
        /// A new GUID name in the temp folder, which is created on demand; the file itself is not.
        /// </summary>
        public static string GetTempFilename()
        {
            return GetTempFilename(".tmp");
        }

        /// <summary>
        /// extName is appended as it is, so it includes its leading dot.
        /// </summary>
        public static string GetTempFilename(string extName)
        {
            FileIOUtility.CreateFolder(TempFolder);
            return TempFolder + Guid.NewGuid().ToString("N") + extName;
        }

        /// <summary>
        /// A new, empty folder under the temp folder, with a trailing separator.
        /// </summary>
        public static string GetTempFolder()
        {
            string folder = FileIOUtility.NormalizeFolderName(TempFolder + Guid.NewGuid().ToString("N"));
            FileIOUtility.CreateFolder(folder);
            return folder;
        }
        #endregion

        #region Settings and managers
        public static AppSettings Settings { get { return _settings; } }

        public static PaintTheme PaintTheme { get { return _paintTheme; } }

        public static PrinterManager PrinterManagerInstance { get { return PrinterManager.GetInstance(); } }

        public static PrintNodeManager PrintNodeManagerInstance { get { return PrintNodeManager.GetInstance(); } }

        public static PrinterTypeManager PrinterTypeManagerInstance { get { return PrinterTypeManager.GetInstance(); } }

        public static PrintheadTypeManager PrintheadTypeManagerInstance { get { return PrintheadTypeManager.GetInstance(); } }

        public static FontManager FontManagerInstance { get { return FontManager.GetInstance(); } }

        public static DataSourceManager DatasourceManagerInstance { get { return DataSourceManager.GetInstance(); } }

        public static PrintNodeStorageAgent PrintNodeStorageAgentInstance { get { return PrintNodeStorageAgent.GetInstance(); } }

        public static UserManager UserManagerInstance { get { return UserManager.GetInstance(); } }

        public static ReBrandHelper ReBrandHelperInstance { get { return ReBrandHelper.GetInstance(); } }

        public static Form MainWindow { get; set; }

        public static object DocumentContainer { get; set; }

        public static IPrintNodePanel PrintNodePanelInstance { get; set; }

        public static IPrinterConnectionPanel PrinterConnectionPanelInstance { get; set; }

        public static float ScreenDpiX { get { return _screenDpiX; } }

        public static float ScreenDpiY { get { return _screenDpiY; } }

        public static bool Is64Bit { get { return IntPtr.Size == 8; } }

        /// <summary>
        /// Printers referenced by print stations but missing from the printer list, found by
        /// LoadAppData.
        /// </summary>
        public List<PrinterModel> UnregisteredPrinters { get { return _unregisteredPrinters; } }
        #endregion

        #region Command line
        public static OperatorModeEnum CommandLineStartOperatorMode { get; set; } = OperatorModeEnum.Unknown;
        public static bool CommandLineStartDBMessageServer { get; set; }
        public static bool CommandLineStartAutoDataServer { get; set; }
        public static bool CommandLineStartAPIServer { get; set; }

        /// <summary>
        /// The arguments Orion was started with, quoted where they hold spaces, for a restart.
        /// </summary>
        public static string GetAppCommandLineArgs()
        {
            string[] args = Environment.GetCommandLineArgs();
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < args.Length; i++)
            {
                if (sb.Length > 0) sb.Append(' ');
                if (args[i].IndexOf(' ') >= 0) sb.Append('"').Append(args[i]).Append('"');
                else sb.Append(args[i]);
            }
            return sb.ToString();
        }

        public static string GetApplicationVersion()
        {
            return typeof(Host).Assembly.GetName().Version.ToString();
        }
        #endregion

        #region Language
        public static CultureInfo CurrentCultrueInfo { get { return Application.CurrentCulture; } }

        public static bool IsEnglishLanguge
        {
            get { return (string.IsNullOrEmpty(_language) || _language.Equals("en", StringComparison.InvariantCultureIgnoreCase)); }
        }

        /// <summary>
        /// A new language changes the culture of the application and this thread, is saved for the
        /// current user and raises LanguageChangedEventHandler. An empty value keeps the language.
        /// </summary>
        public static string Language
        {
            get { return _language; }
            set
            {
                if (string.IsNullOrEmpty(value) || value.Equals(_language, StringComparison.OrdinalIgnoreCase))
                    return;

                CultureInfo newCulture = new CultureInfo(value);
                _language = value;
                Application.CurrentCulture = newCulture;
                Thread.CurrentThread.CurrentCulture = newCulture;
                Thread.CurrentThread.CurrentUICulture = newCulture;

                SaveLanguageSetting();
                NotifyLanguageChanged();
            }
        }

        private static void NotifyLanguageChanged()
        {
            if (LanguageChangedEventHandler != null)
            {
                Cursor oldCursor = null;
                if (MainWindow != null)
                {
                    oldCursor = MainWindow.Cursor;
                    MainWindow.Cursor = Cursors.WaitCursor;
                }

                LanguageChangedEventHandler(GetInstance(), null);

                if (MainWindow != null)
                    MainWindow.Cursor = oldCursor;
            }
        }

        private static void SaveLanguageSetting()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(APP_REGISTRY_KEY))
            {
                if (key != null && !_language.Equals(key.GetValue("lang", string.Empty) as string))
                {
                    key.SetValue("lang", _language, RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// The languages of the Language section of the settings: key is the culture name, value
        /// the display name; the flag comes from the language resource folder.
        /// </summary>
        public static void InitializeSupportedLanguageList()
        {
            List<LanguageItem> list = new List<LanguageItem>();
            PropertyList languages = Settings.GetLanguageList();
            if (languages != null)
            {
                foreach (KeyValuePair<string, string> kv in languages.Properties)
                {
                    Image image = null;
                    string imageFile = GetLanguageResourceFolder() + kv.Key + ".png";
                    if (File.Exists(imageFile))
                    {
                        using (Image img = Image.FromFile(imageFile))
                        {
                            image = new Bitmap(img);
                        }
                    }
                    list.Add(new LanguageItem(kv.Key, image, kv.Value));
                }
            }

            _supportedLanguages = list;

            // A language that is no longer offered falls back to English.
            if (list.Count > 0 && !list.Exists(l => l.Id.Equals(_language, StringComparison.OrdinalIgnoreCase)))
            {
                Language = "en";
            }
        }

        public static IList<LanguageItem> GetSupportedLanguges()
        {
            if (_supportedLanguages == null) InitializeSupportedLanguageList();
            return _supportedLanguages;
        }

        public static string GetResourceString(string name, params object[] args)
        {
            return ThisUtils.GetResourceString(name, args);
        }
        #endregion

        #region Loading
        /// <summary>
        /// Lays out the folders from the installation (Bin holds the programs, its parent the data
        /// folders) and applies the language saved for the current user, else the machine's, else
        /// English.
        /// </summary>
        public void LoadRootAndLanguageSettings()
        {
            string binFolder = FileIOUtility.NormalizeFolderName(AppDomain.CurrentDomain.BaseDirectory);
            DirectoryInfo bin = new DirectoryInfo(binFolder);
            string rootFolder = (bin.Parent != null) ? bin.Parent.FullName : bin.FullName;

            _appFolder = FileIOUtility.NormalizeFolderName(rootFolder);
            _binFolder = binFolder;
            _graphicsFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_GRAPHICS_FOLDER);
            _logFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_LOG_FOLDER);
            _tempFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_TEMP_FOLDER);
            _updatesFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_UPDATES_FOLDER);
            _printerTypeFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_PRINTERTYPE_FOLDER);
            _printNodeFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_PRINTNODE_FOLDER);
            _fontsFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_FONTS_FOLDER);
            _templatesFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_TEMPLATES_FOLDER);
            _reBrandFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_REBRAND_FOLDER);
            _documentationFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_DOCUMENTATION_FOLDER);
            _customKeyboardFolder = FileIOUtility.NormalizeFolderName(_appFolder + APP_CUSTOMKEYBOARD_FOLDER);

            string lang = ReadRegistryString(Registry.CurrentUser, "lang");
            if (string.IsNullOrEmpty(lang)) lang = ReadRegistryString(Registry.LocalMachine, "lang");
            if (string.IsNullOrEmpty(lang)) lang = "en";

            _language = lang;
            CultureInfo culture = new CultureInfo(lang);
            Application.CurrentCulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            ReBrandHelperInstance.Initialize(_reBrandFolder);
        }

        private static string ReadRegistryString(RegistryKey hive, string name)
        {
            using (RegistryKey key = hive.OpenSubKey(APP_REGISTRY_KEY))
            {
                if (key == null) return string.Empty;
                object value = key.GetValue(name);
                return (value != null) ? value.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Reads the system settings and the user settings from Bin, passes the timeouts to the
        /// communication layer, the theme and the licence data.
        /// </summary>
        public void LoadAppSettings()
        {
            try
            {
                _settings.Load(AppFolder, BinFolder + APP_SYSSETTING_FILE, BinFolder + APP_SETTING_FILE);

                CommunicationTimeout.ConnectTimeout = _settings.ConnectTimeout;
                CommunicationTimeout.PingTimeout = _settings.PingTimeout;
                CommunicationTimeout.MulticastTimeout = _settings.MulticastTimeout;
                CommunicationTimeout.GeneralTcpCommandTimeout = _settings.GeneralTcpCommandTimeout;
                CommunicationTimeout.BuildMessageTcpCommandTimeout = _settings.BuildMessageTcpCommandTimeout;
                CommunicationTimeout.ReloadConfigTcpCommandTimeout = _settings.ReloadConfigTcpCommandTimeout;
                CommunicationTimeout.FtpCommandTimeout = _settings.FtpCommandTimeout;
                CommunicationTimeout.LocalAddressFtpCommandTimeout = _settings.LocalAddressFtpCommandTimeout;
                CommunicationTimeout.FtpReadWriteBytesTimeout = _settings.FtpReadWriteBytesTimeout;
                CommunicationTimeout.PrinterConnectionIdleKeepAliveSeconds = _settings.PrinterConnectionIdleKeepAliveSeconds;
                CommunicationTimeout.PrinterOnDemandConnectionKeepAliveSeconds = _settings.PrinterOnDemandConnectionKeepAliveSeconds;
                CommunicationTimeout.UpdatePrinterStatusInterval = _settings.UpdatePrinterStatusInterval;
                CommunicationTimeout.TabletQueryPrintStatusInterval = _settings.TabletQueryPrintStatusInterval;
                CommunicationTimeout.TabletReconnectInterval = _settings.TabletReconnectInterval;
                CommunicationTimeout.TabletConnectFailureTimeout = _settings.TabletConnectFailureTimeout;
                CommunicationTimeout.IpUpdateInterval = _settings.IpUpdateInterval;
                CommunicationTimeout.DBServerPrinterAckTimeout = _settings.DBServerPrinterAckTimeout;
                CommunicationTimeout.ProductionCounterRefreshInterval = _settings.ProductionCounterRefreshInterval;
                CommunicationTimeout.CounterInfoSaveInterval = _settings.CounterInfoSaveInterval;
                CommunicationTimeout.AckDataThreadCheckInterval = _settings.AckDataThreadCheckInterval;

                PrinterCommunicationLog.LogCommunication = _settings.LogCommunication;

                using (Graphics g = (MainWindow != null) ? MainWindow.CreateGraphics() : Graphics.FromHwnd(IntPtr.Zero))
                {
                    _screenDpiX = g.DpiX;
                    _screenDpiY = g.DpiY;
                }

                _paintTheme.LoadData(BinFolder + APP_THEME_FILE, _settings);

                LoadLicenseData();
            }
            catch (Exception e)
            {
                RaiseGeneralErrorEvent(ThisUtils.GetResourceString("HOST_ERROR_LOADSYSTEMSETTINGS"), e);
                throw;
            }
        }

        public static void SaveAppSettings()
        {
            string settingFile = BinFolder + APP_SETTING_FILE;
            FileIOUtility.RenameToBakFile(settingFile);
            _settings.SaveUserSettings(settingFile);
        }

        /// <summary>
        /// The settings files must be there; the data folders are created when missing.
        /// </summary>
        public void CheckAppFilesAndFolders(IWin32Window ownerWindow)
        {
            string[] files = new string[] { BinFolder + APP_SYSSETTING_FILE };
            foreach (string file in files)
            {
                if (!File.Exists(file))
                {
                    string error = ThisUtils.GetResourceString("HOST_ERROR_CRITICALFILENOTFOUND", file);
                    RaiseGeneralErrorEvent(error, null);
                    throw new FileNotFoundException(error, file);
                }
            }

            foreach (string folder in new string[] { LogFolder, TempFolder, UpdatesFolder, PrintNodeFolder, CustomKeyboardFolder })
            {
                FileIOUtility.CreateFolder(folder);
            }
        }

        public bool IsDefaultPrintNodeStorageLocation()
        {
            return string.IsNullOrEmpty(Settings.PrintNodeStorageLocation);
        }

        /// <summary>
        /// Loads the catalogues (printer, printhead and substrate types, templates, fonts), then the
        /// stored data (data sources, printers, print stations, users) from the print station
        /// storage. Warnings found while loading are shown to the owner unless silent.
        /// </summary>
        public void LoadAppData(IWin32Window ownerWindow, bool silent)
        {
            List<string> warnings = new List<string>();
            try
            {
                PrinterTypeManagerInstance.Initialize(PrinterTypeFolder);
                PrinterTypeManagerInstance.Load(null);
                PrintheadTypeManagerInstance.Initialize(PrinterTypeFolder);
                PrintheadTypeManagerInstance.Load(null);
                SubstrateTypeManager.Load(PrinterTypeFolder);
                TemplateManager.Load(_templatesFolder);

                FontManagerInstance.Initialize(_fontsFolder);
                FontManagerInstance.Load();
                BarcodeElementModel.InitializeBarcodeSettings(BinFolder);

                string storageFolder = Settings.PrintNodeStorageLocation;
                PrintNodeStorageAgent agent = PrintNodeStorageAgentInstance;
                agent.Initialize(AppFolder, storageFolder, PrintNodeFolder, TempFolder, Settings.UseLocalServerSetting);
                PrinterManager.StorageAgent = agent;
                PrintNodeManager.StorageAgent = agent;
                DataSourceManager.StorageAgent = agent;

                DatasourceManagerInstance.Load();
                PrinterManagerInstance.Load(warnings);
                string invalidConfig = PrinterManagerInstance.VerifyData();
                if (!string.IsNullOrEmpty(invalidConfig)) warnings.Add(invalidConfig);

                _unregisteredPrinters.Clear();
                PrintNodeManagerInstance.Load(_unregisteredPrinters, warnings);

                UserManagerInstance.Load(agent.GetUserDefinitionFile());
            }
            catch (Exception e)
            {
                RaiseGeneralErrorEvent(ThisUtils.GetResourceString("HOST_ERROR_LOADAPPLICATIONDATA"), e);
                throw;
            }

            if (!silent && warnings.Count > 0)
            {
                GeneralUtility.ShowWarning(ownerWindow, string.Join("\n", warnings.ToArray()));
            }
        }

        /// <summary>
        /// Disconnects the printers and removes what the session left in the temp folder.
        /// </summary>
        public void Cleanup()
        {
            PrinterManagerInstance.RemoveTemporaryItemData();
            PrinterManagerInstance.DisconnectAll();
            FileIOUtility.DeleteFolder(TempFolder);

            lock (_runningStatusLogLock)
            {
                if (_runningStatusLog != null)
                {
                    _runningStatusLog.Close();
                    _runningStatusLog = null;
                }
            }
        }

        /// <summary>
        /// The documentation list: one section per document, read from the documentation folder.
        /// </summary>
        public static XmlSetting LoadDocumentationSetting()
        {
            XmlSetting setting = new XmlSetting();
            string file = DocumentationFolder + APP_DOCUMENTATION_FILE;
            if (File.Exists(file))
            {
                setting.Load(file, true);
            }
            return setting;
        }

        /// <summary>
        /// Each flag in the default configuration files of the installation is compared with the
        /// one Orion last copied: true once after the installation brings newer ones.
        /// </summary>
        public static bool NeedUpdateDefaultPrinterConfig()
        {
            return CheckInstallationStamp("PrinterConfigStamp", PrinterTypeFolder);
        }

        public static bool NeedUpdateTemplatePrinterConfig()
        {
            return CheckInstallationStamp("TemplateConfigStamp", _templatesFolder);
        }

        /// <summary>
        /// Compares the newest write time in the folder with the stamp kept in the user settings,
        /// and stores the new stamp when it differs.
        /// </summary>
        private static bool CheckInstallationStamp(string optionName, string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return false;

            DateTime newest = DateTime.MinValue;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                DateTime t = File.GetLastWriteTimeUtc(file);
                if (t > newest) newest = t;
            }
            string stamp = newest.Ticks.ToString();
            if (stamp == Settings.GetOption(AppSettings.SECTIONNAME_USER_GENERAL, optionName, string.Empty))
                return false;

            Settings.SetOption(AppSettings.SECTIONNAME_USER_GENERAL, optionName, stamp);
            return true;
        }
        #endregion

        #region Licence
        /// <summary>
        /// The licence check is skipped only when the settings say so; the setting is off unless
        /// someone turns it on in the settings file.
        /// </summary>
        public static bool SkipLicenseCheck()
        {
            return Settings.DisableLicenseCheck;
        }

        public static bool IsDemoLicense()
        {
            return NLSV10LicenseHelper.LicenseData.IsDemoLicense();
        }

        /// <summary>
        /// Throws while Orion runs on a trial (running or expired) or on a licence state it could
        /// not read, so that the caller stops what the trial does not allow; a licence and the free
        /// one-printer licence pass.
        /// </summary>
        public static void CheckTrialLicenseMode()
        {
            if (SkipLicenseCheck()) return;

            LicenseStatusEnum status = NLSV10LicenseHelper.LicenseData.LicenseStatus;
            if (status != LicenseStatusEnum.Licensed && status != LicenseStatusEnum.NoLicense)
            {
                throw new Exception(ThisUtils.GetResourceString("HOST_ERROR_TRIALMODE_LIMITEATION"));
            }
        }

        /// <summary>
        /// The licence record kept by the licence helper (encrypted); setting it saves it in Bin.
        /// </summary>
        public static string LicenseData
        {
            get { return _licenseData; }
            set
            {
                _licenseData = value ?? string.Empty;
                SaveLicenseData();
            }
        }

        private static void LoadLicenseData()
        {
            string filename = BinFolder + APP_LICENSEDATA_FILE;
            _licenseData = File.Exists(filename) ? File.ReadAllText(filename) : string.Empty;
        }

        public static bool SaveLicenseData()
        {
            try
            {
                string filename = BinFolder + APP_LICENSEDATA_FILE;
                FileIOUtility.MakeFileAttributeWritable(filename);
                File.WriteAllText(filename, _licenseData);
                return true;
            }
            catch (Exception e)
            {
                ForceLogRunningStatus(ThisUtils.GetResourceString("HOST_ERROR_SAVELICENSEDATA") + " " + e.Message, true);
                return false;
            }
        }
        #endregion

        #region Users
        /// <summary>
        /// The user logged in; setting it raises LoginUserChangedEventHander with the new user.
        /// </summary>
        public static UserModel User
        {
            get { return _user; }
            set
            {
                _user = value;
                if (value != null) Settings.LastLoginID = value.LoginId;
                if (LoginUserChangedEventHander != null)
                {
                    LoginUserChangedEventHander(GetInstance(), new DataEventArgs(value));
                }
            }
        }

        /// <summary>
        /// With security on the logged-in user decides (nobody logged in has no feature); with it
        /// off every feature is enabled except those the operator mode setup turned off.
        /// </summary>
        public static bool IsUserFeatureEnabled(UserFeatureEnum feature)
        {
            if (UserManager.SecurityModeEnabled)
                return (_user != null && _user.IsFeatureEnabled(feature));

            return UserModel.ParseUserFeatureString(Settings.OperatorModeDisabledFeatures).IndexOf(feature) < 0;
        }
        #endregion

        #region Logging
        public static bool RunningStatusLogEnabled { get; set; }

        /// <summary>
        /// Written only when /log turned the running-status log on.
        /// </summary>
        public static void LogRunningStatus(string log)
        {
            LogRunningStatus(log, true);
        }

        public static void LogRunningStatus(string log, bool newLine)
        {
            if (RunningStatusLogEnabled)
            {
                ForceLogRunningStatus(log, newLine);
            }
        }

        /// <summary>
        /// Always written, with a time stamp, to Log\Orion_RunningStatus_{date}.log. Without newLine
        /// the next text goes on the same line.
        /// </summary>
        public static void ForceLogRunningStatus(string log, bool newLine)
        {
            if (string.IsNullOrEmpty(LogFolder)) return;

            lock (_runningStatusLogLock)
            {
                if (_runningStatusLog == null)
                {
                    FileIOUtility.CreateFolder(LogFolder);
                    _runningStatusLog = new BufferedFileLog(LogFolder + "Orion_RunningStatus_{0}.log", 1024 * 1024, 10);
                }
                _runningStatusLog.LogData(log + (newLine ? "\r\n" : string.Empty), true);
            }
        }

        public static void ForceLogRunningStatus(string log)
        {
            ForceLogRunningStatus(log, true);
        }

        /// <summary>
        /// Logs an exception that a handler did not expect and shows it to the user; an empty message
        /// (a silent cancel) is only logged.
        /// </summary>
        public static void ProcessUnhandledException(object sender, Exception e)
        {
            ForceLogRunningStatus(string.Format("Unhandled exception in {0}: {1}", sender, e), true);
            if (e.Message != string.Empty) GeneralUtility.ShowError(sender as IWin32Window, e.Message);
        }
        #endregion

        #region Files, images
        /// <summary>
        /// Images the views draw from the graphics folder; each is loaded once and kept, so callers
        /// must not dispose it (IsSystemImage tells).
        /// </summary>
        public static Bitmap GetSystemImage(SystemImageEnum image)
        {
            lock (_systemImages)
            {
                Bitmap bmp;
                if (!_systemImages.TryGetValue(image, out bmp))
                {
                    string file;
                    switch (image)
                    {
                        case SystemImageEnum.Photocell: file = ORION_GRAPHIC_PHOTOCELL_FILE; break;
                        case SystemImageEnum.PrintheadTexture: file = ORION_GRAPHIC_PRINTHEADTEXTURE_FILE; break;
                        case SystemImageEnum.NorleRioLogo: file = ORION_GRAPHIC_LOGO_FILE; break;
                        default: file = ORION_GRAPHIC_NOTAVAILABLE_FILE; break;
                    }
                    using (Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(GraphicsFolder + file)))) // File.* maps the path under MONO_IOMAP, Image.FromFile does not
                    {
                        bmp = new Bitmap(img);
                    }
                    _systemImages.Add(image, bmp);
                }
                return bmp;
            }
        }

        public static bool IsSystemImage(Bitmap image)
        {
            lock (_systemImages)
            {
                return _systemImages.ContainsValue(image);
            }
        }

        /// <summary>
        /// The images of the graphic library folder, for the editor's gallery.
        /// </summary>
        public static IList<Bitmap> GetGraphicLibraryGalleryItems()
        {
            List<Bitmap> items = new List<Bitmap>();
            string folder = FileIOUtility.NormalizeFolderName(GraphicsFolder + ORION_GRAPHIC_LIBRARY_FOLDER);
            if (Directory.Exists(folder))
            {
                string[] extensions = GetSupportedDragDropFileExtensions(true, false);
                foreach (string file in Directory.GetFiles(folder))
                {
                    if (Array.Exists(extensions, ext => file.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
                    {
                        using (Image img = Image.FromFile(file))
                        {
                            Bitmap bmp = new Bitmap(img);
                            bmp.Tag = file;
                            items.Add(bmp);
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// File extensions the views accept by drag and drop: images and/or message files.
        /// </summary>
        public static string[] GetSupportedDragDropFileExtensions(bool images, bool messages)
        {
            List<string> list = new List<string>();
            if (images) list.AddRange(new string[] { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".webp" });
            if (messages) list.Add(PrintNodeStorageAgent.PRINTNODE_MESSAGE_FILE_EXTNAME);
            return list.ToArray();
        }

        /// <summary>
        /// The open-file filter for images, with PDF files and/or an all-files entry.
        /// </summary>
        public static string GetSupportedImagesFilter(bool includePdf, bool includeAllFiles)
        {
            string filter = ThisUtils.GetResourceString("HOST_FILTER_SUPPORTEDIMAGES");
            // The stored text ends with the all-files entry.
            string allFiles = ThisUtils.GetResourceString("HOST_FILTER_ALLFILES");
            if (!includeAllFiles && filter.EndsWith("|" + allFiles))
                filter = filter.Substring(0, filter.Length - allFiles.Length - 1);
            if (includePdf)
                filter = ThisUtils.GetResourceString("HOST_FILTER_PDFFILE") + "|" + filter;
            return filter;
        }

        /// <summary>
        /// The dropped files with the given extension (all when it is empty); folders are searched
        /// when includeSubFolders.
        /// </summary>
        public static List<string> GetFilesListFromFileDropData(IDataObject data, bool includeSubFolders, string extension)
        {
            List<string> list = new List<string>();
            string[] paths = data.GetData(DataFormats.FileDrop) as string[];
            if (paths == null) return list;

            foreach (string path in paths)
            {
                if (Directory.Exists(path))
                {
                    if (includeSubFolders)
                    {
                        string pattern = string.IsNullOrEmpty(extension) ? "*" : "*" + extension;
                        list.AddRange(Directory.GetFiles(path, pattern, SearchOption.AllDirectories));
                    }
                }
                else if (string.IsNullOrEmpty(extension) || path.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(path);
                }
            }
            return list;
        }

        public static List<string> GetFilesListFromFileDropData(IDataObject data, bool includeSubFolders, string[] extensions)
        {
            List<string> list = new List<string>();
            foreach (string extension in extensions) list.AddRange(GetFilesListFromFileDropData(data, includeSubFolders, extension));
            return list;
        }

        public static void NotifyMessageFilesDropped(object sender, List<string> files)
        {
            if (MessageFilesDroppedEventHandler != null)
            {
                MessageFilesDroppedEventHandler(sender, new DataEventArgs(files));
            }
        }

        public static void NotifyPrinterUpdateDownloaded(object sender)
        {
            if (PrinterUpdateDownloadedHandler != null)
            {
                PrinterUpdateDownloadedHandler(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Extracts an update package (a zip file) into the folder, replacing files of the same name.
        /// </summary>
        public static void UnzipPackFile(string packFile, string targetFolder)
        {
            FileIOUtility.CreateFolder(targetFolder);
            using (ZipArchive zip = ZipFile.OpenRead(packFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(targetFolder, entry.FullName);
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }

        /// <summary>
        /// The date and time halves, in printer codes, of the format a new date/time element gets
        /// ("E/I/C Q:R:S", MM/DD/YYYY HH:NN:SS).
        /// </summary>
        public static string GetDefaultDateFormat()
        {
            return "E/I/C";
        }

        public static string GetDefaultTimeFormat()
        {
            return "Q:R:S";
        }
        #endregion

        #region Application
        public static bool IsShiftKeyPressed()
        {
            return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
        }

        /// <summary>
        /// True on a tablet PC (Windows reports a tablet); Mono reports none.
        /// </summary>
        public static bool IsTabletPC
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && GetSystemMetrics(SM_TABLETPC) != 0; }
        }

        private const int SM_TABLETPC = 86;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int index);

        /// <summary>
        /// True while the operator (tablet) mode window runs.
        /// </summary>
        public static bool IsInTabletMode { get; set; }

        /// <summary>
        /// TLS versions from the settings are added to the ones in use, for downloads.
        /// </summary>
        public static bool InitializeSecurityTtl(IWin32Window owner = null, bool promptError = false)
        {
            SecurityProtocolType oldType = ServicePointManager.SecurityProtocol;
            try
            {
                SecurityProtocolType wanted = (SecurityProtocolType)Settings.SecurityProtocol;
                if (!ServicePointManager.SecurityProtocol.HasFlag(wanted))
                {
                    ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | wanted;
                }
                ServicePointManager.DefaultConnectionLimit = 20;
                return true;
            }
            catch (Exception e)
            {
                LogRunningStatus(string.Format("Error occurs set SecurityProtocol from {0} to {1}:\n{2}", oldType, Settings.SecurityProtocol, e.Message));
                if (promptError)
                {
                    GeneralUtility.ShowError(owner, e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs OrionHelper (beside Orion in Bin) with the arguments; waits for it when asked.
        /// </summary>
        public static int RunAppHelper_Normal(string arguments, bool waitForExit)
        {
            ProcessStartInfo info = new ProcessStartInfo(BinFolder + APP_HELPER_EXE, arguments);
            info.WorkingDirectory = BinFolder;
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                if (!waitForExit) return 0;
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public static bool ExitWithoutPrompt { get; private set; }

        public static string DownloadedUpdateFile { get; set; }

        /// <summary>
        /// Closes the main window on its thread; without prompt the application also exits. Returns
        /// whether the window is closed (its closing handlers may cancel).
        /// </summary>
        public static bool AppExit(bool exitWithoutPrompt)
        {
            ExitWithoutPrompt = exitWithoutPrompt;
            try
            {
                MainWindow.Invoke((MethodInvoker)delegate { MainWindow.Close(); });
                if (ExitWithoutPrompt)
                {
                    Application.Exit();
                }
            }
            catch (Exception e)
            {
                GeneralUtility.ShowError(null, e.Message);
                Application.Exit();
            }
            return MainWindow.IsDisposed;
        }

        /// <summary>
        /// Starts Orion again with the same arguments and closes this one.
        /// </summary>
        public static void RestartApplication()
        {
            if (AppExit(true))
            {
                Process.Start(Application.ExecutablePath, ("/force_restart " + GetAppCommandLineArgs()).Trim());
            }
        }
        #endregion
    }
}
