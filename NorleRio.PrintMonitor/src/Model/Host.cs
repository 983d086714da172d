/*
 * Acts as the process-wide host of the print monitor. A single Host instance, created on the first
 * GetInstance call, reads install and language values from the registry, derives every working
 * folder from the install root and applies the selected language culture. Most members are static,
 * so folder paths, settings, DPI and license state are shared globals. They stay null, zero or
 * false until GetInstance has run, and settings, DPI and license data stay unloaded until
 * LoadAppSettings is called on the instance after MainWindow is assigned. Changing Language swaps
 * the application and thread culture, passes the language to OrionLib and raises
 * LanguageChangedEventHandler. The other members build temp paths, write settings, license data
 * and the language choice back to disk and the current-user registry, set network security
 * defaults and close the application.
 */
using System;
using System.Text;
using System.IO;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Net;
using System.Management;
using System.Threading;

using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Security.AccessControl;
using System.Security.Principal;

using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.MessageConverter;
using MindFusion.Diagramming.WinForms;
using Microsoft.Win32;
using MindFusion.Licensing;

namespace NorleRio.PrintMonitor.Model
{
    // Static Class - application host
    public class Host
    {
        // AppData folder
        private const string APP_REGISTRY_KEY = @"SOFTWARE\NorleRio\Print Monitor";       // To get Language
        private const string APP_PROGID = @"NorleRio.PrintMonitor";
        private const string APP_BIN_FOLDER = "Bin";
        private const string APP_GRAPHICS_FOLDER = "Graphics";
        private const string APP_LOG_FOLDER = "Log";
        private const string APP_UPDATES_FOLDER = "Updates";
        private const string APP_PRINTERTYPE_FOLDER = "PrinterType";
        private const string APP_PRINTER_FOLDER = "Printer";
        private const string APP_PRINTSTATION_FOLDER = "PrintStation";
        private const string APP_TEMP_FOLDER = "Temp";
        /// <summary>
        /// Relative to the install root. Because it contains a backslash, it yields a nested folder
        /// such as &lt;root&gt;PrintNode\Printers after normalization.
        /// </summary>
        private const string ORIONLIB_PRINTER_FOLDER = @"PrintNode\Printers";

        // Data file
        public const string APP_SYSSETTING_FILE = "NorleRio.PrintMonitor.Sys.Setting";
        /// <summary>
        /// Both settings files live in the Bin folder. LoadAppSettings passes both names to
        /// AppSettings.Load, while SaveAppSettings writes only the user settings file.
        /// </summary>
        public const string APP_SETTING_FILE = "NorleRio.PrintMonitor.Setting";
        public const string APP_GRAPHIC_LANGFLAGS_FILE = "SYLANG.DAT";
        /// <summary>
        /// Read by LoadLicenseData and written by SaveLicenseData, both from the Bin folder and
        /// only in license mode.
        /// </summary>
        public const string APP_LICENSEDATA_FILE = "NorleRio.PrintMonitor.Dat";

        // NorleRio printer driver
        public const string NORLERIO_PRINTER_DRIVER = "NorleRio CoPilot Series Printer";

        // OrionLib
        private const string ORION_GRAPHIC_PHOTOCELL_FILE = "photocell.png";
        private const string ORION_GRAPHIC_NOTAVAILABLE_FILE = "notavailable.bmp";
        private const string ORION_GRAPHIC_PRINTHEADTEXTURE_FILE = "printheadtexture.png";

        // Events
        public static event EventHandler LanguageChangedEventHandler;
        /// <summary>
        /// Backing delegate for the instance event ErrorEventHandler. Only LoadAppSettings raises
        /// it, just before rethrowing.
        /// </summary>
        private GeneralErrorEventHandler _onErrorEventHandler;

        // 
        // Property
        // 

        private static String _appFolder;                             // application folder
        /// <summary>
        /// Every folder field is filled by LoadRootAndLanguageSettings during the first GetInstance
        /// call and is null before it. All of them are built by appending a sub-folder name to
        /// _appFolder.
        /// </summary>
        private static String _binFolder;                             // bin folder
        private static String _graphicsFolder;                        // graphics folder
        private static String _logFolder;                             // log folder
        private static String _tempFolder;                            // temp folder
        private static String _updatesFolder;                         // app updates folder
        private static String _printerTypeFolder;                     // PrinterType folder
        private static String _printerFolder;                         // Printer folder
        private static String _printStationFolder;                    // PrintStation folder
        private static String _orionLibPrinterFolder;                 // PrintNode Printer folder
        
        /// <summary>
        /// Created in the private constructor, so Settings returns null until GetInstance has run.
        /// Its contents are only filled by LoadAppSettings.
        /// </summary>
        private static AppSettings _settings;                         // application settings

        private static LicenseHelper _licenseHelper = null;
        /// <summary>
        /// Set once, from the registry 'ssim' value or from the Ssim dll in Bin. It gates license
        /// loading, license saving and the trial suffix in the title.
        /// </summary>
        private static bool _licenseRequired = false;

        /// <summary>
        /// Captured from the main window in LoadAppSettings; both values are zero until then.
        /// </summary>
        private static float _screenDpiX, _screenDpiY;

        /// <summary>
        /// The single instance handed out by GetInstance; the constructor is private, so no other
        /// instance is made.
        /// </summary>
        private static Host _thisInstance = null;
        private static String _language;                              // current language
        /// <summary>
        /// Starts as the application culture when the type is first used. It is replaced only when
        /// the Language setter applies a different culture.
        /// </summary>
        private static CultureInfo _cultureInfo = Application.CurrentCulture;

        /// <summary>
        /// Reachable only through GetInstance. It creates the empty settings object and then
        /// resolves folders, license mode and language, which runs the Language setter.
        /// </summary>
        private Host()
        {
            _settings = new AppSettings();

            LoadRootAndLanguageSettings();
        }

        private static void NotifyLanguageChanged()
        {
            // The cursor is only touched when someone has subscribed, so MainWindow must be
            // assigned before a handler is added and a language change happens. Handlers run
            // synchronously with the singleton as sender and null event args, and the wait cursor
            // covers their whole run.
            if ( LanguageChangedEventHandler != null )
            {
                // Show waiting cursor
                Cursor oldCursor = Host.MainWindow.Cursor;
                Host.MainWindow.Cursor = Cursors.WaitCursor;

                LanguageChangedEventHandler( Host.GetInstance(), null );

                // Restore cursor
                Host.MainWindow.Cursor = oldCursor;
            }
        }

        public event GeneralErrorEventHandler ErrorEventHandler
        {
            add
            {
                _onErrorEventHandler += value;
            }
            remove
            {
                _onErrorEventHandler -= value;
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached; the exception is wrapped together with the
        /// message in GeneralErrorEventArgs.
        /// </summary>
        private void RaiseGeneralErrorEvent( string message, Exception e )
        {
            if ( _onErrorEventHandler != null )
            {
                _onErrorEventHandler( this, new GeneralErrorEventArgs( message, e ) );
            }
        }

        /// <summary>
        /// Lazily creates the single instance. The first call also reads the registry and sets the
        /// culture, so it must happen before any static folder or settings property is read.
        /// </summary>
        public static Host GetInstance()
        {
            if ( _thisInstance == null )
            {
                _thisInstance = new Host();
            }

            return _thisInstance;
        }

        public static Form MainWindow
        {
            get;
            set;
        }

        public static System.Drawing.Icon AppIcon
        {
            set;
            get;
        }

        public static String AppFolder
        {
            get
            {
                return _appFolder;
            }
        }

        public static String BinFolder
        {
            get
            {
                return _binFolder;
            }
        }

        public static String GraphicsFolder
        {
            get
            {
                return _graphicsFolder;
            }
        }
        public static String LogFolder
        {
            get
            {
                return _logFolder;
            }
        }
        /// <summary>
        /// Built on each read, without normalization and without creating the folder. It relies on
        /// _appFolder ending in a backslash, e.g. C:\Root\ gives C:\Root\TcpPrint\.
        /// </summary>
        public static String TcpPrintFolder
        {
            get
            {
                return _appFolder + "TcpPrint\\";
            }
        }

        public static String TempFolder
        {
            get
            {
                return _tempFolder;
            }
        }

        public static String UpdatesFolder
        {
            get
            {
                return _updatesFolder;
            }
        }

        public static String PrinterTypeFolder
        {
            get
            {
                return _printerTypeFolder;
            }
        }

        public static String PrinterFolder
        {
            get
            {
                return _printerFolder;
            }
        }

        public static String PrintStationFolder
        {
            get
            {
                return _printStationFolder;
            }
        }

        public static String OrionPrinterFolder
        {
            get
            {
                return _orionLibPrinterFolder;
            }
        }

        public static AppSettings Settings
        {
            get
            {
                return _settings;
            }
        }

        public static LicenseHelper LicenseHelper
        {
            get
            {
                // The helper is fetched from LicenseHelper.GetInstance on first access and cached
                // in _licenseHelper afterwards.
                if ( _licenseHelper == null )
                {
                    _licenseHelper = LicenseHelper.GetInstance();
                }
                return _licenseHelper;
            }
        }

        public static float ScreenDpiX
        {
            get
            {
                return _screenDpiX;
            }
        }

        public static float ScreenDpiY
        {
            get
            {
                return _screenDpiY;
            }
        }

        public static CultureInfo CurrentCultrueInfo
        {
            get
            {
                return _cultureInfo;
            }
        }

        public static bool Is64Bit
        {
            get
            {
                // IntPtr is 8 bytes only in a 64-bit process, so a 32-bit process running on
                // 64-bit Windows reports false.
                return IntPtr.Size == 8;
            }
        }        
        
        // Modify language property (Global Change)
        public static string Language
        {
            get
            {
                return _language;
            }
            set
            {
                // A null or empty value keeps the previous language, so the assignment then only
                // re-applies that language.
                if ( !String.IsNullOrEmpty( value ) )
                    _language = value;

                if ( !String.IsNullOrEmpty( _language ) )
                {
                    // The culture switch is skipped when the current culture already is the
                    // language or a regional form of it. With _language 'de', a current culture of
                    // 'de' or 'de-AT' is kept, while 'en-US' leads to new CultureInfo("de").
                    if ( !( Application.CurrentCulture.Name.Equals( _language, StringComparison.OrdinalIgnoreCase )
                        || Application.CurrentCulture.Name.StartsWith( _language + "-", StringComparison.OrdinalIgnoreCase) ) )                     // Important: Check culture name is still lanauge preferece
                    {                    
                        // A name the system does not know as a culture makes the CultureInfo
                        // constructor throw, and the exception leaves the setter.
                        CultureInfo newCulture = new CultureInfo( _language );
                        if ( newCulture != null && !_cultureInfo.Equals( newCulture ) )
                        {
                            _cultureInfo = newCulture;

                            // Change UI culture and it will reset SystemNumberFormat
                            newCulture.NumberFormat = GetSystemNumberFormatInfo();

                            // Both the application culture and the calling thread's cultures are
                            // set; threads that are already running keep theirs.
                            Application.CurrentCulture = newCulture;
                            Thread.CurrentThread.CurrentCulture = newCulture;   // Apply new culture in current thread
                            Thread.CurrentThread.CurrentUICulture = newCulture;   // Apply new culture in current thread

                            // Setup Orion language
                            OrionLib.SetLanguage( _language );

                            // Notify language changed
                            NotifyLanguageChanged();
                        }
                        
                    }

                    // Runs whenever a language is known, even when no culture change was needed,
                    // so OrionLib always gets the current language. On a change this is the second
                    // call.
                    OrionLib.SetLanguage( _language );                                 // Orion language
                }
            }
        }

        public static PrinterManager PrinterManagerInstance
        {
            get
            {
                // Each manager property forwards to that manager's own GetInstance on every read;
                // Host keeps no reference to it.
                return PrinterManager.GetInstance();
            }
        }

        public static PrintStationManager PrintStationManagerInstance
        {
            get
            {
                return PrintStationManager.GetInstance();
            }
        }

        public static PrinterTypeManager PrinterTypeManagerInstance
        {
            get
            {
                return PrinterTypeManager.GetInstance();
            }
        }

        public static PrintheadTypeManager PrintheadTypeManagerInstance
        {
            get
            {
                return PrintheadTypeManager.GetInstance();
            }
        }

        private static NumberFormatInfo GetSystemNumberFormatInfo()
        {
            // CurrentCulture not refresh if thread is single or running by Power Shell
            CultureInfo.InstalledUICulture.ClearCachedData();
            // The thread is never started; only its default CurrentCulture is read. Cloning gives
            // a writable copy that can be assigned to the new culture without sharing that
            // thread's data.
            Thread t = new Thread( () => { } );
            return (NumberFormatInfo)t.CurrentCulture.NumberFormat.Clone();
        }

        public static bool IsEnglishLanguge
        {
            get 
            {
                // An unset language counts as English. A regional name such as 'en-GB' does not,
                // since the whole string is compared.
                return ( String.IsNullOrEmpty( _language ) || _language.Equals( "en", StringComparison.InvariantCultureIgnoreCase ) ); 
            }
        }

        public static string DownloadedUpdateFile
        {
            get;
            set;
        }

        public static bool ExitWithoutPrompt
        {
            // Only AppExit sets this. It stays set afterwards, so close handlers can read it.
            private set;
            get;
        }

        public static bool AppExit( bool exitWithoutPrompt )
        {
            // Set before closing so that code running during the close already sees the new value.
            ExitWithoutPrompt = exitWithoutPrompt;  // Inform other classes to exit without prompt

            try
            {
                // Close the Main Window
                MainWindow.Invoke( (MethodInvoker)delegate
                {
                    MainWindow.Close();
                } );

                // With prompts allowed, only the window close is requested, and closing handlers
                // may cancel it. The return value then reports whether the window went away.
                if ( ExitWithoutPrompt )
                {
                    Application.Exit();
                }
            }
            catch ( Exception e )
            {
                // Any failure while closing is shown to the user, and the application exits
                // anyway.
                GeneralUtility.ShowError( null, e.Message );

                Application.Exit();
            }

            // True when the main window was closed and disposed; false when the close was
            // cancelled.
            return MainWindow.IsDisposed;
        }

        // Force traceLogger log info for user checking (Error message for most cases, e.g. invalid input)
        public static void LogRunningStatus( string log )
        {
            // Forwarded to OrionLib, which logs the text as running status.
            OrionLib.OrionForceLogRunningStatus( log );
        }

        // Get Temp File for generating temporary file
        public static string GetTempFilename()
        {
            // The Temp folder is created on demand and each name is a fresh GUID, so calls do not
            // collide. The file itself is not created here.
            FileIOUtility.CreateFolder( TempFolder );

            return TempFolder + GeneralUtility.GenerateGUID() + ".tmp";
        }

        public static string GetTempFilename( string extName )
        {
            FileIOUtility.CreateFolder( TempFolder );

            // extName is appended as given, so it must carry its own dot, e.g. '.xml'. An empty
            // string gives a name with no extension.
            return TempFolder + GeneralUtility.GenerateGUID() + extName;
        }

        // Get a temporary folder
        public static string GetTempFolder()
        {
            FileIOUtility.CreateFolder( TempFolder );

            // Only the parent Temp folder is created. The returned GUID sub-folder path ends with
            // a backslash and has to be created by the caller.
            return TempFolder + GeneralUtility.GenerateGUID() + @"\";
        }

        private void LoadRootAndLanguageSettings()
        {
            // Load Root folder from Registry                      
            string rootFolder = string.Empty;
            string langSelected = string.Empty;
            string lang = string.Empty;
            string softwareID = string.Empty;
            object registryValue = null;
            int isSsim = 0;

            // Read Root and Language ( Saved previous language from App data )
            using ( RegistryKey machineKey = Registry.LocalMachine.OpenSubKey( APP_REGISTRY_KEY ) )
            {
                // A missing key or missing values leave the defaults: empty root, empty language,
                // empty software id and ssim 0.
                if ( machineKey != null )
                {
                    registryValue = machineKey.GetValue( "root" );
                    if ( registryValue != null )
                        rootFolder = registryValue.ToString();

                    registryValue = machineKey.GetValue( "lang" );
                    if ( registryValue != null )
                        lang = registryValue.ToString();

                    registryValue = machineKey.GetValue( "id" );
                    if ( registryValue != null )
                        softwareID = registryValue.ToString();

                    registryValue = machineKey.GetValue( "ssim" );
                    // A non-numeric ssim value leaves isSsim at 0, because TryParse writes 0 on
                    // failure.
                    if ( registryValue != null )
                        int.TryParse( registryValue.ToString(), out isSsim );

                    machineKey.Close();
                }
            }

            {
                // Load Current user - preferring display language
                // Get exeucutable file object
                FileInfo exe = new FileInfo( Application.ExecutablePath );

                // Without a registry root, the install root is the folder above the executable:
                // C:\Apps\PM\Bin\pm.exe gives C:\Apps\PM. An executable in a drive root uses its
                // own folder.
                if ( string.IsNullOrEmpty( rootFolder ) )     // Set from Registry
                {
                    if ( exe.Directory.Parent != null )
                        rootFolder = exe.Directory.Parent.FullName;    // System app data folder
                    else
                        rootFolder = exe.Directory.FullName;
                }

                // The root is normalized first because the sub-folders are formed by concatenating
                // onto it. All folders must be set before BinFolder is read further down.
                _appFolder = FileIOUtility.NormalizeFolderName( rootFolder );
                _binFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_BIN_FOLDER );
                _graphicsFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_GRAPHICS_FOLDER );
                _logFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_LOG_FOLDER );
                _tempFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_TEMP_FOLDER );
                _updatesFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_UPDATES_FOLDER );
                _printerTypeFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_PRINTERTYPE_FOLDER );
                _printerFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_PRINTER_FOLDER );
                _printStationFolder = FileIOUtility.NormalizeFolderName( _appFolder + APP_PRINTSTATION_FOLDER );
                _orionLibPrinterFolder = FileIOUtility.NormalizeFolderName( _appFolder + ORIONLIB_PRINTER_FOLDER );
                

                // The machine-wide language defaults to English. It is only used when the current
                // user has no saved preference.
                if ( string.IsNullOrEmpty( lang ) )            // If not found set as English
                    lang = "en";

                // Should get display language preferred by current user
                {
                    string preferLang = string.Empty;

                    // Read Preference lang from current login user
                    using ( RegistryKey machineKey = Registry.CurrentUser.OpenSubKey( APP_REGISTRY_KEY ) )
                    {
                        if ( machineKey != null )
                        {
                            // The default of string.Empty makes a missing value fall through to
                            // the machine language.
                            registryValue = machineKey.GetValue( "lang", string.Empty );
                            if ( registryValue != null )
                                preferLang = registryValue.ToString();

                            machineKey.Close();
                        }
                    }

                    if ( preferLang != null && preferLang != string.Empty )
                    {
                        langSelected = preferLang;
                    }
                    else
                    {
                        langSelected = lang;
                    }
                }

                // Check License requirement
                string ssimExe = BinFolder + "NorleRio.PrintMonitor.Ssim.dll";
                {
                    FileInfo fileSsimExe = new FileInfo( ssimExe );

                    // License mode is on if the registry flag is non-zero, or if the Ssim dll in
                    // Bin exists with non-zero length. An empty dll file does not count.
                    _licenseRequired = isSsim != 0 || ( fileSsimExe.Exists && fileSsimExe.Length > 0 );
                    if ( _licenseRequired )
                    {
                        // The software id is handed to the license helper only in license mode,
                        // before LoadAppSettings later loads the license data.
                        LicenseHelper.SoftwareID = softwareID;
                    }

                    // Assigning through the property, not the field, applies the culture and the
                    // OrionLib language. This runs inside the constructor, so only handlers
                    // attached before the first GetInstance are notified.
                    Language = langSelected;
                }
            }
        }

        /// <summary>
        /// Opens the current-user key for writing and creates it when absent. On the next start,
        /// the saved language is then preferred over the machine value.
        /// </summary>
        private static void SaveLanaguageSetting()
        {
            // Save language setting to current user setting
            RegistryKey machineKey = Registry.CurrentUser.OpenSubKey( APP_REGISTRY_KEY, true );

            // Create Registry Subkey if not found
            if ( machineKey == null )
            {
                machineKey = Registry.CurrentUser.CreateSubKey( APP_REGISTRY_KEY );
            }

            if ( machineKey != null )
            {
                string langPrevious = string.Empty;
                object registryValue = machineKey.GetValue( "lang" );
                if ( registryValue != null )
                    langPrevious = registryValue.ToString();

                // Skip saving same value
                if ( langPrevious != Language )
                {
                    // Writes only when the stored value differs, e.g. stored 'en' and Language
                    // 'fr' writes 'fr'; equal values leave the registry unchanged.
                    machineKey.SetValue( "lang", Language, RegistryValueKind.String );
                }
            }
        }      

        // return SecurityProtocol value if successfully initialized
        // promptError - show error message if failed to set
        public static bool InitializeSecurityTtl( IWin32Window owner = null, bool promptError = false )
        {
            // Kept so that the log and error messages can show the protocol that was set before
            // the change.
            SecurityProtocolType oldTlsType = ServicePointManager.SecurityProtocol;

            try
            {
                string logMessage = string.Format( "    Setting SecurityProtocol from {0} to {1}", oldTlsType, (SecurityProtocolType)Settings.SecurityProtocol );
                Host.LogRunningStatus( logMessage );

                // The configured protocol is added to the existing flags, never replacing them:
                // with Tls (192) already set and Tls12 (3072) configured, the result is 3264. A
                // configured value of 0 counts as already present, so nothing changes.
                if ( !ServicePointManager.SecurityProtocol.HasFlag( (SecurityProtocolType)Settings.SecurityProtocol ) )
                {
                    ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | (SecurityProtocolType)Settings.SecurityProtocol;
                }

                // 20150122: Larger max connection limit needed for update multiple printers
                ServicePointManager.DefaultConnectionLimit = 20;

                // Success is reported only after both the protocol and the connection limit of 20
                // have been set.
                return true;
            }
            catch ( Exception e )
            {
                Host.LogRunningStatus( string.Format(
                    "Error occurs set SecurityProtocol from {0} to {1}:\n{2}\n{3}",
                    oldTlsType, (SecurityProtocolType)Settings.SecurityProtocol,
                    e.Message, e.StackTrace ) );

                // A failure is always logged, but shown to the user only when promptError is true.
                // The method then returns false.
                if ( promptError )
                {
                    GeneralUtility.ShowError(
                        owner,
                        string.Format( "Error occurs in setting Internet Security Protocol from {0} to {1}. File download may fail.\n\n{2}",
                            oldTlsType, (SecurityProtocolType)Settings.SecurityProtocol, e.Message ) );
                }
            }

            return false;
        }

        // Setting Loading and Initialization
        public void LoadAppSettings()
        {
            try
            {
                // Call order matters: GetInstance must have set the folders, and MainWindow must
                // be assigned, because the DPI is read from the main window's graphics.
                string AppSysSettingFilename = BinFolder + APP_SYSSETTING_FILE;
                string AppSettingFilename = BinFolder + APP_SETTING_FILE;

                // Load Application Settings
                _settings.Load( AppFolder, BinFolder, AppSysSettingFilename, AppSettingFilename );

                // Setup global timeout
                CommunicationTimeout.ConnectTimeout = _settings.ConnectTimeout;                          // Communication Connect timeout
                // These timeouts are copied into the static CommunicationTimeout and
                // TcpPrintServer fields right after loading, so communication code reads the
                // loaded values.
                CommunicationTimeout.PingTimeout = _settings.PingTimeout;                                // Communication Ping timeout
                CommunicationTimeout.MulticastTimeout = _settings.MulticastTimeout;                      // Communication Multicast timeout
                CommunicationTimeout.GeneralTcpCommandTimeout = _settings.GeneralTcpCommandTimeout;      // TCP Command timeout
                CommunicationTimeout.BuildMessageTcpCommandTimeout = _settings.BuildMessageTcpCommandTimeout;      // TCP Command timeout
                CommunicationTimeout.ReloadConfigTcpCommandTimeout = _settings.ReloadConfigTcpCommandTimeout;      // TCP Command timeout
                CommunicationTimeout.FtpCommandTimeout = _settings.FtpCommandTimeout;                    // FTP Command timeout

                TcpPrintServer.TcpPrintTimeout = _settings.TcpPrintTimeout;                              // TCP Print timeout

                // Save Screen Dpi
                using ( Graphics g = Host.MainWindow.CreateGraphics() )
                {
                    // DPI is taken from a Graphics object of the main window, which the using
                    // block disposes right after reading.
                    _screenDpiX = g.DpiX;
                    _screenDpiY = g.DpiY;
                }

                
                // Load license
                if (LicenseRequired)
                    LoadLicenseData();
            }
            catch ( Exception e )
            {
                // Subscribers to ErrorEventHandler first receive a localized message, and then the
                // exception goes on to the caller.
                RaiseGeneralErrorEvent( ThisUtils.GetResourceString( "HOST_ERROR_LOADAPPSETTINGS" ), e );
                throw e;
            }
        }

        // Save App settings to App Data (Initialize->3)
        public static void SaveAppSettings()
        {
            string AppSettingFilename = BinFolder + APP_SETTING_FILE;

            try
            {
                // The existing settings file is first moved aside by RenameToBakFile. The current
                // settings are then written under the original name, and finally the language is
                // stored in the current-user registry.
                FileIOUtility.RenameToBakFile( AppSettingFilename );      // Rename legacy file

                _settings.Save( AppSettingFilename );

                SaveLanaguageSetting();
            }
            catch ( Exception e )
            {
                // A failure in any of the three steps reaches the caller, which does its own
                // logging.
                throw e; // Use caller logger
            }
        }

        // Test & remove temporary data
        public void RemoveTemporaryData()
        {
            // Deletes the whole Temp folder, including every file and folder that GetTempFilename
            // and GetTempFolder handed out.
            FileIOUtility.DeleteFolder( TempFolder );
        }

        private bool CheckAppFiles( out string missingFiles )
        {
            // Builds a list of every named file that is missing or has zero length, one '* name'
            // line each. It returns true only when that list is empty; null or empty names are
            // skipped.
            missingFiles = string.Empty;

            // Get System Files
            string[] files = new string[0];

            StringBuilder sb = new StringBuilder();
            foreach ( string filename in files )
            {
                if ( !String.IsNullOrEmpty( filename ) )
                {
                    FileInfo file = new FileInfo( filename );
                    if ( !file.Exists || file.Length == 0 )
                        sb.Append( "* " + filename + "\n" );
                }
            }

            if ( sb.Length > 0 )
            {
                missingFiles = sb.ToString();
            }

            return ( sb.Length == 0 );
        }

        // Check all files
        public void CheckAppFilesAndFolders( IWin32Window ownerWindow )
        {
            string missingFiles;
            if ( !CheckAppFiles( out missingFiles ) )
            {
                // The collected list is put into the localized message and thrown as a
                // FileNotFoundException, so callers must catch it to keep running.
                string ErrorFileNotFound = ThisUtils.GetResourceString( "HOST_ERROR_CRITICALFILESNOTFOUND", missingFiles );
                throw new FileNotFoundException( ErrorFileNotFound );
            }
        }

        public void LoadAppData( IWin32Window ownerWindow )
        {
        }

        #region Others
        // Testing using
        public static bool IsShiftKeyPressed()
        {
            // Comparing for equality with Keys.Shift means Shift must be the only modifier held,
            // so Shift+Ctrl returns false.
            return ( Control.ModifierKeys == Keys.Shift );
        }

        public static string GenerateApplicationTitle()
        {
            string suffix = string.Empty;
            // The trial suffix appears only in license mode without a valid license.
            if ( LicenseRequired && !LicenseHelper.IsLicensed() )
            {
                suffix = " " + ThisUtils.GetResourceString( "APP_INFO_TRIALMODE" );
            }

            string bt = string.Empty;
            if ( Is64Bit )
            {
                bt  = " (64-bit)";
            }

            return string.Format( "{0} {1}{2} {3}{4}", 
                Application.CompanyName,
                Application.ProductName, 
                bt,
                Application.ProductVersion.ToString(),
                suffix
            );
        }

        public static void UpdateMainFormTitle()
        {
            // Does nothing before MainWindow is assigned.
            if ( MainWindow != null )
                MainWindow.Text = GenerateApplicationTitle();
        }

        public static bool LicenseRequired
        {
            get
            {
                return _licenseRequired;
            }
        }

        private static void LoadLicenseData()
        {
            if ( !_licenseRequired )
                return;

            StreamReader appDataFile = null;
            try
            {
                string filename = BinFolder + APP_LICENSEDATA_FILE;
                string data = string.Empty;
                // A missing file leaves data empty, and the empty string is still passed to
                // LoadData.
                if ( File.Exists( filename ) )
                {
                    appDataFile = File.OpenText( filename );
                    data = appDataFile.ReadToEnd();
                }

                // Exceptions from reading the file or from LoadData are swallowed, so startup
                // continues.
                LicenseHelper.LoadData( data );
            }
            catch ( Exception )
            {
                // Untrusted license information will cause trail mode
            }
            finally
            {
                // The reader is closed in finally, so the file is released on both the success
                // path and the error path.
                if ( appDataFile != null )
                {
                    appDataFile.Close();
                    appDataFile.Dispose();
                }
            }
        }

        public static bool SaveLicenseData()
        {
            // Outside license mode nothing is written and success is reported.
            if ( !_licenseRequired )
                return true;

            bool success = false;

            StreamWriter appDataFile = null;
            try
            {
                string filename = BinFolder + APP_LICENSEDATA_FILE;

                string data = LicenseHelper.SaveData();

                // The read-only attribute is cleared first so that the StreamWriter can overwrite
                // an existing file.
                FileIOUtility.MakeFileAttributeWritable( filename ); // Fix read-only error
                appDataFile = new StreamWriter( filename );
                appDataFile.Write( data );
                success = true;
            }
            catch ( Exception )
            {
                // Untrusted license information will cause trail mode
            }
            finally
            {
                if ( appDataFile != null )
                {
                    appDataFile.Close();
                    appDataFile.Dispose();
                }
            }

            // The title is refreshed whether or not saving worked, since the license state may
            // have changed.
            UpdateMainFormTitle();

            return success;
        }

        //
        // MindFusion Diagram Library - Activate licensed release account
        //
        public static void RegisterMindFusionDiagramLicense()
        {
            // The decryption key comes from LicenseHelper. A FormatException from decryption
            // returns before Clear, so licenses already registered with the diagram library stay
            // as they are; other exceptions propagate.
            string key = LicenseHelper.GenerateEncryptionKey(null);
            string cipherText = "<ENCRYPTED_MINDFUSION_LICENSE>";
            string plaintText;
            try
            {
                plaintText = GeneralUtility.DecryptString( cipherText, key );
            }
            catch ( FormatException )
            {
                // The stored licence text is a placeholder that does not decrypt; the diagram
                // library then runs unlicensed.
                return;
            }

            // Clear followed by AddLicense replaces any earlier license with the decrypted one.
            MindFusion.Licensing.LicenseManager.Clear();
            MindFusion.Licensing.LicenseManager.AddLicense( plaintText );
        }
        #endregion

        #region Printer Connection
        /// <summary>
        /// The printer-side FTP folders use forward slashes and end with a slash, so file names can
        /// be appended directly. The font and config folders are both FLASH0/.
        /// </summary>
        public static string ORION_PRINTER_FTP_MESSAGE_FOLDER = "messages/";
        public static string ORION_PRINTER_FTP_UPDATES_FOLDER = "updates/";
        public static string ORION_PRINTER_FTP_AUTODATA_FOLDER = "autodata/";
        public static string ORION_PRINTER_FTP_FONT_FOLDER = "FLASH0/";
        public static string ORION_PRINTER_FTP_CONFIG_FOLDER = "FLASH0/";
        public static string ORION_PRINTER_FTP_PREVIEW_IMAGE_FOLDER = "RAM0/";

        /// <summary>
        /// CONFIG.XML is given both as a bare name, for use with the config folder, and as an
        /// absolute path. The two ARIALUNI entries are separate font file paths on the printer.
        /// </summary>
        public static string ORION_PRINTER_FTP_CONFIG_FILE = "CONFIG.XML";
        public static string ORION_PRINTER_FTP_CONFIGXML_FULLPATH = "/squid/FLASH0/CONFIG.XML";
        public static string ORION_PRINTER_FTP_ARIALUNI_FILENAME = "//usr/share/fonts/msttcorefonts/ARIALUNI.TTF";
        public static string ORION_PRINTER_FTP_ARIALUNI_FILENAME2 = "//usr/share/fonts/ARIALUNI.TTF";   // Temporarily use msttcorefonts for TTF
        #endregion

        #region PrintMonitor specific
        /// <summary>
        /// These are static fields rather than const, so code using them reads the field at run
        /// time instead of having the value copied in at compile time.
        /// </summary>
        public static string PRINTMONITOR_DEFAULTAD_TEMPLATE = "DefaultAD";
        public static string PRINTMONITOR_ADGRAPHICFILE_PREFIX = "__PM__";
        #endregion        
    }
}
