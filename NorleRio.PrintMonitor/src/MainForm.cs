/*
 * Main window of the print monitor. On load it reads the application settings, builds the printer,
 * print-station and print-document managers, and wires their change events to the list views. It
 * then starts the label-file finder, the TCP print servers and the tray icon, and hands each of
 * them the managers they use. Manager and detector events can arrive on worker threads, so each
 * handler re-posts itself to the UI thread with BeginInvoke before it touches a control. Documents
 * come in from the command-line ini file and from WM_COPYDATA messages, and go to a print station
 * chosen by the default-printer override setting. A normal close only hides the window; a real
 * exit confirms, saves settings and may start a downloaded update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;
using NorleRio.PrintMonitor.Properties;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Class: MainForm
    /// </summary>
    public partial class MainForm : Form
    {
        #region Form Constants

        /// <summary>
        /// Command ids for the three items appended to the window's system menu by
        /// AddCustomItemsToSystemMenu. WndProc compares the WParam of each WM_SYSCOMMAND with these
        /// same ids to run the settings, about and exit handlers, so the values must stay distinct
        /// from each other and from the standard system commands.
        /// </summary>
        public const int ID_CUSTOMITEM_SETTINGS = 0x03E9;
        public const int ID_CUSTOMITEM_ABOUT = 0x03EA;
        public const int ID_CUSTOMITEM_EXIT = 0x03EB;

        /// <summary>
        /// Column positions in printDocListView, in the order the designer adds its headers:
        /// status, document name, pages, copies, printer, info file, error. UpdatePrintDocListItem
        /// and ReportPrintDocProgress write SubItems at these same positions. The error column is
        /// also the last one, so it is the column that ResizeListViewLastColumn stretches to fill
        /// the view.
        /// </summary>
        private const int ColumnIndex_Status = 0;
        private const int ColumnIndex_DocName = 1;
        private const int ColumnIndex_Pages = 2;
        private const int ColumnIndex_Copies = 3;
        private const int ColumnIndex_PrinterSN = 4;
        private const int ColumnIndex_FileName = 5;
        private const int ColumnIndex_Error = 6;
        private const int ColumnIndex_LastColumn = 6;

        #endregion

        #region Member Variables
        
        // Flag whether form load fail or not
        private bool _formLoadedOK;

        // If pass -hide argument, then the form is hide
        private bool _hideWindow;

        // Application
        private Host _host;

        // IniFile which is got from specifed argument
        private string _iniFilename;

        // Print Document Manager
        private PrintDocManager _printDocManager;

        // Printer Manager
        private PrinterManager _printerManager;

        // Print Station Manager
        private PrintStationManager _printStationManager;

        // The object for monitoring label file creation
        private PrintFileFinderManager _printFileFinderManager;

        // TCP print service demon class
        private TcpPrintServerManager _tcpPrintServerManager;

        // Flag for background refresh printer process
        private bool _refreshPrinterStatusInProcess;

        // Ui display icon in notification baar
        private NotifyIcon _notificationIcon;

        // Flag for setting menu process
        private bool _inIconSettingMenuProcess;

        // Flag for About menu process
        private bool _inIconAboutMenuProcess;

        // Flag to indicate real exit, used only in the case click self draw command menu
        private bool _realExit;

        // Flag for Exit menu process
        private bool _inIconExitMenuProcess;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of MainForm
        /// </summary>
        public MainForm()
        {
            // Only creates the designer controls. The managers and Host are set up later in
            // MainForm_Load, so nothing that needs them can run from the constructor.
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize the MainForm
        /// </summary>
        /// <param name="iniFilename">File</param>
        /// <param name="hideWindow">Flag</param>
        public void Initialize(string iniFilename, bool hideWindow)
        {
            // Must be called before the form is shown. MainForm_Load reads _hideWindow, and
            // MainForm_Shown reads _iniFilename and replaces an empty value with the test document
            // from the settings.
            _iniFilename = iniFilename;
            _hideWindow = hideWindow;
        }

        /// <summary>
        /// Handle MainForm event - MainForm_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Startup order matters here. LoadAppSettings creates the Host instance and settings
            // that every later step reads, such as BinFolder, Language and DebugMode. The printer
            // manager loads before the print-station manager, and the print-document manager must
            // exist before the file-finder and TCP server managers, whose constructors receive it.
            // A failure inside LoadAppSettings leaves _formLoadedOK false, which makes
            // MainForm_Shown close the form.
            if (_hideWindow)
            {
                Hide();
            }
            // Double buffering is switched on for all four list views, because their rows are
            // rewritten often by progress and change events.
            GeneralUtility.SetControlDoubleBuffered(printStationListView);
            GeneralUtility.SetControlDoubleBuffered(printDocListView);
            GeneralUtility.SetControlDoubleBuffered(docInfoListView);
            GeneralUtility.SetControlDoubleBuffered(pageListView);
            LoadAppSettings();
            CheckAndConvertOldPrintersSettingFile();
            InitializePrinterManager();
            InitializePrintStationManager();
            InitializePrintDocManager();
            // OrionLib receives this form, the application folder and the current language.
            // MainForm_FormClosed calls OrionLib.Cleanup as the first teardown step to pair with
            // this call.
            OrionLib.Initialize(this, Host.AppFolder, Host.Language);
            InitializePrintFileFinderManager();
            InitializeTcpPrintServerManager();
            InitializeNotificationIcon();
            Host.RegisterMindFusionDiagramLicense();
            SetDebugMode(Host.Settings.DebugMode);
            // Calling the language handler directly, with null arguments, applies the current
            // language's texts once at startup. Later language changes arrive through
            // Host.LanguageChangedEventHandler, which LoadAppSettings subscribes.
            _LanguageChangedEventHandler(null, null);
        }

        /// <summary>
        /// Joins the assembly's company and product names with a space and keeps a trailing space.
        /// For company "C" and product "P" the result is "C P ".
        /// </summary>
        public static string GenerateMainFormTitleWithoutVersion()
        {
            return string.Format("{0} {1} ", Application.CompanyName, Application.ProductName);
        }

        /// <summary>
        /// Handle MainForm event - MainForm_Shown
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // When LoadAppSettings failed, the form closes at once. MainForm_FormClosing then lets
            // the close through because _formLoadedOK is false, and MainForm_FormClosed skips the
            // printer disconnect, the settings save and the update launch.
            if (_formLoadedOK)
            {
                if (_hideWindow)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                RestoreWindowPosition();
                CheckAndShowUpdatedInfo();
                // With no printers registered, ShowAddPrinterWizard opens the settings dialog and
                // then the add-printer dialog before any document is added. This order matters
                // because AddPrintDocFile refuses every document while the printer list is empty.
                if (_printerManager.Printers.Count == 0)
                {
                    ShowAddPrinterWizard();
                    
                    // Add this after wizard show
                    _hideWindow = false;
                }

                // If no ini is specified, use the test document specified in config
                if (string.IsNullOrEmpty(_iniFilename))
                {
                    _iniFilename = Host.Settings.TestDoc;
                }
                
                // If ini file is not empty, direct add to the print monitor
                if (!string.IsNullOrEmpty(_iniFilename))
                {
                    // The ini file goes through AddPrintDocFile, which reports failures in an
                    // error box instead of throwing. The license check and the auto-refresh start
                    // below therefore still run when the document cannot be added.
                    AddPrintDocFile(_iniFilename);
                }

                // If Licence is needed, and not registered, Show register dialog here...
                if (Host.LicenseRequired && !Host.LicenseHelper.IsLicensed())
                {
                    // The registration dialog is modal and its result is not examined. Startup
                    // continues to the auto-refresh step however the dialog is closed.
                    using (RegisterForm registerForm = new RegisterForm())
                    {
                        registerForm.ShowDialog(this);
                        registerForm.Close();
                    }
                }
                // Passing true starts one status refresh right away instead of waiting for the
                // first timer tick.
                TurnOnOffAutoRefreshPrinterStatus(true);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Applies the auto-refresh settings to the timer. The interval is stored in seconds, so a
        /// setting of 30 becomes 30000 ms, and the timer runs only while AutoRefreshPrinterStatus
        /// is on. With checkOnce, one refresh also starts now through
        /// UpdatePrinterConnectionStatus, which ignores the request when there are no printers or a
        /// refresh is already running.
        /// </summary>
        private void TurnOnOffAutoRefreshPrinterStatus(bool checkOnce)
        {
            autoRefreshPrinterStatusTimer.Interval = Host.Settings.AutoRefreshInterval * 1000; // Seconds to milliseconds
            autoRefreshPrinterStatusTimer.Enabled = Host.Settings.AutoRefreshPrinterStatus;
            if (checkOnce)
            {
                UpdatePrinterConnectionStatus();
            }
        }

        /// <summary>
        /// Handle MainForm event - MainForm_ResizeEnd
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            // Only the last column of each detail list is stretched when a resize ends; the widths
            // of the other columns are left as they are. printStationListView is not in this set.
            ResizeListViewLastColumn(pageListView);
            ResizeListViewLastColumn(printDocListView);
            ResizeListViewLastColumn(docInfoListView);
        }

        /// <summary>
        /// Handle MainForm event - MainForm_FormClosing
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is only intercepted after a successful load. With DisableExitWarning set,
            // the close goes through with no prompt at all. Otherwise the close is cancelled first
            // and allowed again only on a confirmed real exit, so a plain click on the close
            // button just hides the window.
            if (_formLoadedOK)
            {
                if (Host.Settings.DisableExitWarning)
                {
                    return;
                }

                // Because Cancel is true by default from here on, every path below that does not
                // set it back to false keeps the application running.
                e.Cancel = true;
                
                // When HideOnClose be added, also exit when close
                if (Host.ExitWithoutPrompt)
                {
                    // ExitWithoutPrompt makes every close a real exit and also skips the
                    // confirmation below.
                    _realExit = true;
                }

                // If shift key is pressed, directly exit
                if (_realExit || Host.IsShiftKeyPressed())
                {
                    // Check exit confirm first
                    string resStrKey =
                        _printDocManager.PrintDocCount > 0 ? "APP_WARNING_EXITWITHDOC" : "APP_WARNING_EXIT";
                    // The prompt text depends on the queue. With at least one print document
                    // listed, the APP_WARNING_EXITWITHDOC text is shown; otherwise the plain exit
                    // warning is shown.
                    string warningInfo = ThisUtils.GetResourceString(resStrKey);
                    if (Host.ExitWithoutPrompt || GeneralUtility.YesToPrompt(this, warningInfo, true))
                    {
                        e.Cancel = false;
                    }
                    // _realExit is cleared whether or not the user confirmed. After a declined
                    // exit, the next plain close therefore hides the window again instead of
                    // asking.
                    _realExit = false;
                }
                else
                {
                    // Hide first
                    Hide();
                }
            }
        }

        /// <summary>
        /// Handle MainForm event - MainForm_FormClosed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">FormClosedEventArgs</param>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // All teardown steps share one try block, so a failure ends the later steps of this
            // block but not the rest of the method. Printer and station settings are saved first.
            // Then the printing pool, the file finder and the TCP servers are shut down, and
            // temporary data is removed.
            OrionLib.Cleanup();
            try
            {
                SavePrinterPrintStationSetting();
                _printDocManager.ExitPrintingPool();
                _printFileFinderManager.Clear();
                _tcpPrintServerManager.ClearAllServers();
                _host.RemoveTemporaryData();
            }
            catch
            {
                // Prevent exception when exiting application
            }
            // These steps run only after a successful load: disconnecting the printers, saving the
            // window settings and starting a downloaded update. They depend on the managers and
            // Host that MainForm_Load set up.
            if (_formLoadedOK)
            {
                try
                {
                    // Every registered printer is disconnected. An exception ends the loop for the
                    // remaining printers and is swallowed, so closing goes on.
                    foreach (PrinterModel printer in _printerManager.Printers)
                    {
                        printer.Disconnect();
                    }
                }
                catch
                {
                    // Prevent exception when exiting application
                }
                string warningInfo;
                try
                {
                    // A failed save is logged and shown, but it does not stop the update launch
                    // that follows.
                    SaveAppSettings();
                }
                catch (Exception ex)
                {
                    Host.LogRunningStatus("  SaveAppSetting - " + ex.ToString());
                    warningInfo = ThisUtils.GetResourceString("APP_ERROR_SAVESETTINGFAILURE", ex.Message);
                    GeneralUtility.ShowError(this, warningInfo);
                }
                // Exec the update process
                if (!string.IsNullOrEmpty(Host.DownloadedUpdateFile))
                {
                    // The update runs only when a downloaded file was recorded and still exists on
                    // disk. A failure to start it is shown as an error.
                    if (File.Exists(Host.DownloadedUpdateFile))
                    {
                        try
                        {
                            // The update file is started with fixed silent-mode switches followed
                            // by its own name without the extension. A file ending in "Setup.exe",
                            // for example, gets "/Update Setup" at the end of its arguments.
                            string param = "/nocancel /sp /silent /Update " +
                                                FileIOUtility.GetFileNameWithoutExtensionFromFullPath(Host.DownloadedUpdateFile);
                            Host.LogRunningStatus("Start Application Update process..." + param);
                            Process.Start(Host.DownloadedUpdateFile, param);
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, ex.Message);
                        }
                    }
                }
                Host.LogRunningStatus("Mainform Closed OK.");
            }
        }

        /// <summary>
        /// Windows Proc function for add custom menu of system menu
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            // If the message is WM_COPYDATA, check and add the print doc
            if (m.Msg == User32Api.WM_COPYDATA)
            {
                // Another process can hand a document to this running instance with WM_COPYDATA.
                // The lParam is unpacked into COPYDATASTRUCT, and only when dwData equals the tag
                // 0x1234 is lpData read as a null-terminated UTF-16 path and passed to
                // AddPrintDocFile. WM_COPYDATA messages are never forwarded to base.WndProc.
                User32Api.COPYDATASTRUCT cds = (User32Api.COPYDATASTRUCT)m.GetLParam(typeof(User32Api.COPYDATASTRUCT));
                // COPY_DATA structure redefine dwData
                if (cds.dwData == (IntPtr)0x1234)
                {
                    // Add the print document            
                    string printDocFile = Marshal.PtrToStringUni(cds.lpData);
                    AddPrintDocFile(printDocFile);
                }
            }
            else
            {
                // If not, handle system menu message
                if (m.Msg == 0x112)
                {
                    // For WM_SYSCOMMAND (0x112), WParam holds the chosen menu id. About returns
                    // before base.WndProc is called. Settings and Exit run their handler and then
                    // fall through to base.WndProc. Every other system command, such as move or
                    // minimize, only reaches base.WndProc.
                    IntPtr selectedMenuId = m.WParam;
                    switch (selectedMenuId.ToInt32())
                    {
                        case ID_CUSTOMITEM_ABOUT:
                            iconAboutToolStripMenuItem_Click(this, null);
                            return;
                        case ID_CUSTOMITEM_SETTINGS:
                            iconSettingsToolStripMenuItem_Click(this, null);
                            break;
                        case ID_CUSTOMITEM_EXIT:
                            iconExitToolStripMenuItem_Click(this, null);
                            break;
                    }
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Handle timer event - autoRefreshPrinterStatusTimer_Tick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void autoRefreshPrinterStatusTimer_Tick(object sender, EventArgs e)
        {
            // The setting is read again on each tick, so turning auto refresh off stops the
            // refresh from the next tick even while the timer itself is still enabled.
            if (Host.Settings.AutoRefreshPrinterStatus)
            {
                UpdatePrinterConnectionStatus();
            }
        }

        /// <summary>
        /// Reapplies all localized texts. This covers the control and column resources, every
        /// print-document row (its status text is looked up from resources), the main window title
        /// and the print-station tooltips. It runs at startup with null arguments and again
        /// whenever Host raises LanguageChangedEventHandler.
        /// </summary>
        private void _LanguageChangedEventHandler(object sender, EventArgs e)
        {
            ApplyLangugageResource(Host.Language);
            foreach (ListViewItem item in printDocListView.Items)
            {
                UpdatePrintDocListItem(item.Tag as PrintDocModel);
            }
            Host.UpdateMainFormTitle();
            foreach (ListViewItem item in printStationListView.Items)
            {
                PrintStationModel printStation = item.Tag as PrintStationModel;
                if (printStation != null)
                {
                    item.ToolTipText = printStation.Description;
                }
            }
        }

        /// <summary>
        /// Handle Host setting change
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="oldValues">Old setting</param>
        /// <param name="newValues">New setting</param>
        private void HostSettings_SettingChangedEventHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues)
        {
        }

        /// <summary>
        /// Show printer wizard
        /// </summary>
        private void ShowAddPrinterWizard()
        {
            // The settings dialog runs first. PerformClick then raises the add-printer menu item's
            // Click event, which runs printStationAddPrinterToolStripMenuItem_Click just as a user
            // click would.
            ChangeSystemSettings();
            printStationAddPrinterToolStripMenuItem.PerformClick();
        }

        /// <summary>
        /// Update and show results after install update
        /// </summary>
        private void CheckAndShowUpdatedInfo()
        {
            // Finds the first command-line argument that starts with "-UPDATE=", in any letter
            // case, and keeps the text after those 8 characters, trimmed. For example, "-update=
            // abc " gives "abc". With such an argument the user is told the update was installed
            // and the updates folder is deleted; without one, nothing happens.
            string[] commandArgs = Environment.GetCommandLineArgs();

            // Get update argument if any
            string version = string.Empty;
            foreach (string arg in commandArgs)
            {
                if (arg.StartsWith("-UPDATE=", StringComparison.OrdinalIgnoreCase))
                {
                    version = arg.Substring(8).Trim();
                    break;
                }
            }

            if (!string.IsNullOrEmpty(version))
            {
                Host.LogRunningStatus("  CheckAndShowUpdatedInfo..." + version);
                string warningInfo = ThisUtils.GetResourceString("CHECKUPDATE_INFO_UPDATEDTOVERSION", version);
                GeneralUtility.ShowInformation(this, warningInfo, ThisUtils.GetResourceString("CHECKUPDATE_TITLE_UPDATEINSTALLED"));
                FileIOUtility.DeleteFolder(Host.UpdatesFolder);
            }
        }

        /// <summary>
        /// Apply the desired language resource to the ui   
        /// </summary>
        /// <param name="lang">Language resource</param>
        private void ApplyLangugageResource(string lang)
        {
            // ComponentResourceManager looks up texts for this form type in the current UI
            // culture. Column headers are applied one by one because ColumnHeader objects are not
            // part of any Controls collection, so the controls pass below cannot reach them.
            ComponentResourceManager resources = new ComponentResourceManager(GetType());
            GeneralUtility.ApplyLangugageResourceForForm(this, "$this", resources);
            GeneralUtility.ApplyLangugageResourceForControls(Controls, resources, true, false);
            resources.ApplyResources(docItemColumnHeader, "docItemColumnHeader");
            resources.ApplyResources(docValueColumnHeader, "docValueColumnHeader");
            resources.ApplyResources(pageFileColumnHeader, "pageFileColumnHeader");
            resources.ApplyResources(pageIndexColumnHeader, "pageIndexColumnHeader");
            resources.ApplyResources(printDocListCopiesColumnHeader, "printDocListCopiesColumnHeader");
            resources.ApplyResources(printDocListErrorColumnHeader, "printDocListErrorColumnHeader");
            resources.ApplyResources(printDocListIniFileColumnHeader, "printDocListIniFileColumnHeader");
            resources.ApplyResources(printDocListPagesColumnHeader, "printDocListPagesColumnHeader");
            resources.ApplyResources(printDocListPrinterColumnHeader, "printDocListPrinterColumnHeader");
            resources.ApplyResources(printDocListStatusColumnHeader, "printDocListStatusColumnHeader");
            resources.ApplyResources(printDocListDocNameColumnHeader, "printDocListDocNameColumnHeader");
            // Components such as the context menus, image lists and timers live in
            // components.Components rather than in Controls, so they get a pass of their own.
            GeneralUtility.ApplyLangugageResourceForFormComponents(components.Components, resources);
            // The system menu items take their texts from the tray menu items, so they are rebuilt
            // only after those items have been re-localized above.
            AddCustomItemsToSystemMenu();
            resources.ReleaseAllResources();

            // Process opened form
            foreach (Form openedForm in Application.OpenForms)
            {
                // Every other open form, such as a modal dialog, is re-localized with a resource
                // manager for its own type, using its Name as the root key.
                if (openedForm != this)
                {
                    resources = new ComponentResourceManager(openedForm.GetType());
                    GeneralUtility.ApplyLangugageResourceForForm(openedForm, openedForm.Name, resources);
                    GeneralUtility.ApplyLangugageResourceForControls(openedForm.Controls, resources, true, false);
                    resources.ReleaseAllResources();
                }
            }
        }

        /// <summary>
        /// Update printer connection status when monitor's printer list changed
        /// </summary>
        private void UpdatePrinterConnectionStatus()
        {
            // Starts at most one background refresh. Nothing happens when there are no printers or
            // while _refreshPrinterStatusInProcess is set. The flag is cleared both at the end of
            // DoWork and in RunWorkerCompleted, so a new request is accepted as soon as the worker
            // has finished its pass.
            if (_printerManager.Printers.Count == 0)
            {
                return;
            }
            if (_refreshPrinterStatusInProcess)
            {
                return;
            }
            _refreshPrinterStatusInProcess = true;
            // The IsBusy check matters because RunWorkerAsync throws InvalidOperationException
            // while the worker is still running.
            if (!autoRefreshPrinterStatusBackgroundWorker.IsBusy)
            {
                autoRefreshPrinterStatusBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns or throws, so the in-process flag is cleared
        /// even when the refresh itself fails.
        /// </summary>
        private void autoRefreshPrinterStatusBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _refreshPrinterStatusInProcess = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread and touches no controls. It asks the printer manager to
        /// refresh the IP addresses of online printers, and only when printers exist.
        /// </summary>
        private void autoRefreshPrinterStatusBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_printerManager.Printers.Count > 0)
            {
                _printerManager.UpdateOnlinePrintersIPAddress(false);
            }
            _refreshPrinterStatusInProcess = false;
        }

        #endregion
        #region Code to split window vertically

        /// <summary>
        /// Brush for the five dots drawn on the splitter bar. HighlightSplitter switches it between
        /// ControlLight and MenuHighlight.
        /// </summary>
        private Brush _splitterBarBrush = SystemBrushes.ControlLight;

        /// <summary>
        /// The container is repainted only when the colour really changes, so a stream of mouse
        /// events causes at most one repaint per change. The false argument leaves the child
        /// controls out of the invalidation.
        /// </summary>
        private void HighlightSplitter(bool highlight)
        {
            Brush wantedBrush = highlight ? SystemBrushes.MenuHighlight : SystemBrushes.ControlLight;
            if (_splitterBarBrush != wantedBrush)
            {
                _splitterBarBrush = wantedBrush;
                mainSplitContainer.Invalidate(false); // Don't erase background
            }
        }

        /// <summary>
        /// MouseMove events from the panels and the label inside the split container turn the
        /// highlight off. Mouse enter, hover and leave on the container itself all turn it on.
        /// </summary>
        private void mainSplitContainer_MouseMove(object sender, MouseEventArgs e)
        {
            HighlightSplitter(false);
        }

        private void mainSplitContainer_MouseHover(object sender, EventArgs e)
        {
            HighlightSplitter(true);
        }

        private void mainSplitContainer_Paint(object sender, PaintEventArgs e)
        {
            // Draws five 5x5 dots, 10 pixels apart, centred on the splitter bar. For a vertical
            // bar at SplitterDistance 300 with SplitterWidth 4, in a container 400 pixels high,
            // the centres are at x 302 and at y 180, 190, 200, 210 and 220.
            SplitContainer container = sender as SplitContainer;

            if (container == null)
            {
                return;
            }

            Point[] dots = new Point[5];
            int width = container.Width;
            int height = container.Height;
            int split = container.SplitterDistance;
            int splitterSize = container.SplitterWidth;

            // Horizontal orientation stacks the panels, so the bar runs across the form. The dots
            // are then spread along x at the bar's y; otherwise they are spread along y at the
            // bar's x.
            if (container.Orientation == Orientation.Horizontal)
            {
                // Drawing Horizontal split bar, with 5 dots in the center...
                for (int i = 0; i < dots.Length; i++)
                {
                    dots[i] = new Point(width / 2 - (dots.Length / 2 - i) * 10, split + splitterSize / 2);
                }
            }
            else
            {
                // Drawing Vertical split bar, with 5 dots in the center...
                for (int i = 0; i < dots.Length; i++)
                {
                    dots[i] = new Point(split + splitterSize / 2, height / 2 - (dots.Length / 2 - i) * 10);
                }
            }

            Size size = new Size(5, 5);
            Brush brush = _splitterBarBrush;

            // Each dot is painted twice, first with ControlDark and then with the current splitter
            // brush.
            foreach (Point point in dots)
            {
                point.Offset(-(size.Width + 1) / 2, -(size.Height + 1) / 2);
                e.Graphics.FillEllipse(SystemBrushes.ControlDark, new Rectangle(point, size));
                point.Offset(1, 1);
                e.Graphics.FillEllipse(brush, new Rectangle(point, size));
            }
        }

        private void mainSplitContainer_ClientSizeChanged(object sender, EventArgs e)
        {
            // A size change invalidates the container together with its children, so dots drawn at
            // the old centre are cleared.
            mainSplitContainer.Invalidate(true); // Erase background on resize...
        }

        #endregion

        #region NotificationIcon Menu

        /// <summary>
        /// Initialize the notification icon
        /// </summary>
        private void InitializeNotificationIcon()
        {
            // Creates the tray icon only once, and only when ShowNoficationIcon is set. The icon
            // is added to components, so it is disposed with the form. Its menu is the designer's
            // notificationIconContextMenuStrip, and a double click on it reopens the window.
            if (_notificationIcon == null && Host.Settings.ShowNoficationIcon)
            {
                _notificationIcon = new NotifyIcon(components);
                _notificationIcon.Text = Host.GenerateApplicationTitle();
                _notificationIcon.Icon = Icon;
                _notificationIcon.ContextMenuStrip = notificationIconContextMenuStrip;
                _notificationIcon.Visible = true;
                _notificationIcon.DoubleClick += notificationIcon_DoubleClick;
                _notificationIcon.BalloonTipClosed += _notificationIcon_BalloonTipClosed;

                // Set the picture in menu strip
                iconOpenPrintMonitorToolStripMenuItem.Image = Icon.ToBitmap();
            }
        }

        private void _notificationIcon_BalloonTipClosed(object sender, EventArgs e)
        {
            // When a balloon tip closes, the icon that raised it is hidden and disposed, and the
            // field is cleared so it no longer refers to the disposed icon.
            NotifyIcon ni = sender as NotifyIcon;
            if (ni != null)
            {
                ni.Visible = false;
                ni.Dispose();
                _notificationIcon = null;
            }
        }

        /// <summary>
        /// When double click the notification icon, just Open the monitor UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notificationIcon_DoubleClick(object sender, EventArgs e)
        {
            // A double click shares the Open item's handler, which restores the Normal state and
            // shows the window.
            iconOpenPrintMonitorToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Dynamically populate the default printer list 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notificationIconContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // set default printer menu from printers list
            iconSetDefaultPrinterToolStripMenuItem.DropDownItems.Clear();
            // The submenu is rebuilt on every opening so that it lists the current stations. Each
            // new item carries its station in Tag for the click handler, and the default station's
            // item gets a check mark. With no stations the parent item is disabled.
            foreach (PrintStationModel printStation in _printStationManager.PrintStations)
            {
                ToolStripMenuItem printerMenuItem = iconSetDefaultPrinterToolStripMenuItem.DropDownItems.Add(printStation.DisplayInfoName) as ToolStripMenuItem;
                printerMenuItem.Tag = printStation;
                if (_printStationManager.DefaultPrintStation == printStation)
                {
                    printerMenuItem.CheckState = CheckState.Checked;
                }
                else
                {
                    printerMenuItem.CheckState = CheckState.Unchecked;
                }
                printerMenuItem.Click += iconSetDefaultPrinterSubMenuItem_Click;
            }
            iconSetDefaultPrinterToolStripMenuItem.Enabled = iconSetDefaultPrinterToolStripMenuItem.DropDownItems.Count > 0;
        }

        /// <summary>
        /// Received the popup menu item-click message
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconSetDefaultPrinterSubMenuItem_Click(object sender, EventArgs e)
        {
            // The station is checked against the manager's list again because it may have been
            // deleted between opening the menu and clicking the item. Only a station still in the
            // list becomes the default.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                PrintStationModel printStation = item.Tag as PrintStationModel;
                if (printStation != null && _printStationManager.PrintStations.IndexOf(printStation) >= 0)
                {
                    _printStationManager.DefaultPrintStation = printStation;
                }
            }
        }

        /// <summary>
        /// The "Print Monitor" menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconOpenPrintMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Normal state is set before Show, so a minimized window comes back at its normal
            // size.
            WindowState = FormWindowState.Normal;
            Show();
        }

        /// <summary>
        /// The "Setting" menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shared with F2 Hotkey
            ChangeSystemSettings();
        }

        #endregion

        #region Menu Command Message Handler

        /// <summary>
        /// Handle call setting menu item click event
        /// </summary>
        /// <returns>bool</returns>
        private bool ChangeSystemSettings()
        {
            // Shows the program options dialog and guards against re-entry. While the dialog is
            // open, a second request from the tray menu, the system menu or the wizard only
            // activates this form and returns false. On OK the timer settings are applied again
            // and the file finder is rebuilt, so poll or watch changes and interval changes take
            // effect. Returns true only on OK.
            if (_inIconSettingMenuProcess)
            {
                Activate();
                return false;
            }
            bool isOk = false;
            _inIconSettingMenuProcess = true;
            using (ProgramOptionsForm psettings = new ProgramOptionsForm())
            {
                if (psettings.ShowDialog(this) == DialogResult.OK)
                {
                    isOk = true;
                }
                psettings.Close();
            }
            _inIconSettingMenuProcess = false;
            if (isOk)
            {
                // Passing the AutoRefreshPrinterStatus setting as checkOnce starts an immediate
                // refresh only when auto refresh is turned on.
                TurnOnOffAutoRefreshPrinterStatus(Host.Settings.AutoRefreshPrinterStatus);
                InitializePrintFileFinderManager();
            }
            return isOk;
        }
        
        /// <summary>
        /// Handle About menu item-click command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconAboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same re-entry guard as the settings dialog. WndProc also reaches this
            // handler from the system-menu About item, passing null EventArgs.
            if (_inIconAboutMenuProcess)
            {
                Activate();
                return;
            }
            // Show AboutForm
            _inIconAboutMenuProcess = true;
            using (AboutForm pabout = new AboutForm())
            {
                pabout.ShowDialog(this);
            }
            _inIconAboutMenuProcess = false;
        }

        /// <summary>
        /// Handle the event when Exit menu item is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // _realExit is set before Close, so MainForm_FormClosing takes the confirm-and-exit
            // path instead of hiding the window. If the user declines, Close returns with the form
            // still open, and FormClosing has already cleared the flag.
            if (_inIconExitMenuProcess)
            {
                Activate();
                return;
            }
            _inIconExitMenuProcess = true;
            _realExit = true;
            Close();
            _inIconExitMenuProcess = false;
        }

        #endregion

        #region PrinterList Control Event Handler

        /// <summary>
        /// Handle when context menu opening by user
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">CancelEventArgs</param>
        private void printerContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Adding a multi-printer station is offered only when at least two printers share a
            // DPI. Properties, Set As Default and Delete need a selected station. Set As Default
            // is then computed again so that it is disabled, and shown checked, when the selection
            // is already the default. Clear Data is blocked while the selected station is
            // printing.
            printStationAddPrintStationToolStripMenuItem.Enabled = ExistTwoPrintersWithSameDpi();
            PrintStationModel printStation = GetCurrentSelectedPrintStation();
            printStationPropertiesToolStripMenuItem.Enabled =
                printStationSetAsDefaultToolStripMenuItem.Enabled =
                printStationDeletePrinterToolStripMenuItem.Enabled = (printStation != null);
            printStationSetAsDefaultToolStripMenuItem.Enabled = (printStation != null) && (_printStationManager.DefaultPrintStation != printStation);
            printStationSetAsDefaultToolStripMenuItem.Checked = (printStation != null) && (_printStationManager.DefaultPrintStation == printStation);
            printStationClearDataToolStripMenuItem.Enabled = printStation != null && !printStation.InPrintingDoc;
        }

        /// <summary>
        /// Compares each pair once, with j always greater than i. DPIs of 203, 300 and 203 return
        /// true at the pair (0, 2). With fewer than two printers no pair is compared and the result
        /// is false.
        /// </summary>
        private bool ExistTwoPrintersWithSameDpi()
        {
            for (int i = 0; i < _printerManager.Printers.Count; i++)
            {
                for (int j = i + 1; j < _printerManager.Printers.Count; j++)
                {
                    if (_printerManager.Printers[i].Dpi == _printerManager.Printers[j].Dpi)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void addButtonPrinterContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // The add button's drop-down uses the same DPI rule for its add-print-station item.
            addButtonAddPrintStationContextMenuStripToolStripMenuItem.Enabled = ExistTwoPrintersWithSameDpi();
        }

        /// <summary>
        /// Handle the command from right click menu - Properties
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printerPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the printer options dialog for the selected station. On OK the dialog writes
            // its values into the station and the manager is told about the update. The station
            // becomes the default if the dialog's DefaultPrintStation flag is set; clearing that
            // flag does not remove an existing default. The file finder and the TCP server list
            // are then refreshed from the edited station settings.
            PrintStationModel printStation = GetCurrentSelectedPrintStation();
            if (printStation == null)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("APP_PROMPT_SELECTPRINTER"));
                return;
            }
            using (PrinterOptionsForm printerOptionsForm = new PrinterOptionsForm())
            {
                printerOptionsForm.Initialize(printStation);
                printerOptionsForm.DefaultPrintStation = (printStation == _printStationManager.DefaultPrintStation);
                if (printerOptionsForm.ShowDialog(this) == DialogResult.OK)
                {
                    printerOptionsForm.GetData(printStation);
                    _printStationManager.UpdateItem(printStation);
                    if (printerOptionsForm.DefaultPrintStation)
                    {
                        _printStationManager.DefaultPrintStation = printStation;
                    }
                    UpdatePrintFileFinderListForPrintStation(printStation, false);
                    LoadTcpPrintServerList();
                }
            }
        }

        /// <summary>
        /// Handle the command from right click menu - Set As Default
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printerSetAsDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shared by the Set As Default button and menu item. With no selection an error box is
            // shown and the default stays unchanged.
            PrintStationModel printStation = GetCurrentSelectedPrintStation();
            if (printStation == null)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("APP_PROMPT_SELECTPRINTER"));
                return;
            }
            _printStationManager.DefaultPrintStation = printStation;
        }

        /// <summary>
        /// Handle the command from right click menu - Clear Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printerClearDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses exceptions as its exit path. A missing selection or a busy station throws with
            // a message that is shown. A declined confirmation throws with an empty message, which
            // the catch block skips silently. The wait cursor is reset in finally on every path.
            PrintStationModel printStation = GetCurrentSelectedPrintStation();
            try
            {
                if (printStation == null)
                {
                    throw new Exception(ThisUtils.GetResourceString("APP_PROMPT_SELECTPRINTER"));
                }
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("APP_PROMPT_CLEARDATACONFIRM", printStation.DisplayInfoName), true))
                {
                    throw new Exception(string.Empty);
                }
                // The printing check comes after the prompt, so a job that started while the
                // confirmation dialog was open is still caught.
                if (printStation.InPrintingDoc)
                {
                    throw new Exception(ThisUtils.GetResourceString("APP_ERROR_PRINTERINPRINTING"));
                }
                Cursor = Cursors.WaitCursor;
                foreach (PrinterModel printer in printStation.Printers)
                {
                    // Each printer is connected for the clear, and afterwards it is disconnected
                    // only if it was not connected before, which leaves existing connections as
                    // they were. A failed clear throws out of the loop, so image files are deleted
                    // only after a successful clear and later printers are left untouched.
                    bool printerConnected = false;
                    try
                    {
                        printerConnected = printer.IsConnected();
                        printer.EnsurePrintConnect(false);
                        if (!printer.ClearAutoData())
                        {
                            throw new Exception(ThisUtils.GetResourceString("APP_ERROR_CLEARDATA"));
                        }
                    }
                    finally
                    {
                        // Disconnect only printer is not connected originally
                        if (!printerConnected)
                        {
                            printer.Disconnect();
                        }
                    }
                    printer.ClearAllAutoDataImageFiles();
                }
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("APP_INFO_CLEARDATAOK"));
            }
            catch (Exception exception)
            {
                if (!string.IsNullOrEmpty(exception.Message))
                {
                    GeneralUtility.ShowError(this, exception.Message);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void printStationAddPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectDataUI receives the printer manager and the printer type manager. On success,
            // GetData returns an array whose first element is the list of new printers. Each
            // printer is added to the printer manager and wrapped in its own single-printer
            // station. index ends up as the position of the last station added; that station
            // becomes the default if none is set, and it is then selected.
            using (PrinterRegisterForm printerRegister = new PrinterRegisterForm())
            {
                printerRegister.SetData(null);
                if (printerRegister.SelectDataUI(this, new object[] { _printerManager, Host.PrinterTypeManagerInstance }))
                {
                    object[] res = printerRegister.GetData() as object[];
                    var printers = res[0] as List<PrinterModel>;
                    _printerManager.AddItems(printers);
                    // If the printer list is empty, the loop never runs and index stays 0.
                    int index = 0;
                    foreach (PrinterModel printer in printers)
                    {
                        PrintStationModel printStation = PrintStationModel.CreateFromPrinter(printer);
                        index = _printStationManager.AddItem(printStation);
                    }
                    CheckAndSetDefaultPrintStation(index);
                    SelectPrintStation(index);
                }
            }
        }

        private void CheckAndSetDefaultPrintStation(int index)
        {
            // Only fills an empty default. The station at index is named in an information box and
            // then made the default. Adding the first printer to an empty monitor, for example,
            // makes that printer's station the default; when a default already exists, nothing
            // changes.
            if (_printStationManager.DefaultPrintStation == null && _printStationManager.PrintStations.Count > 0)
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("APP_INFO_SETDEFAULTPRINTER", _printStationManager.PrintStations[index].DisplayInfoName));
                _printStationManager.DefaultPrintStation = _printStationManager.PrintStations[index];
            }
        }

        private void SelectPrintStation(int index)
        {
            // An index outside the list, such as -1 or one past the end, leaves the selection as
            // it was.
            if (index >= 0 && index < printStationListView.Items.Count)
            {
                printStationListView.SelectedItems.Clear();
                printStationListView.Items[index].Selected = true;
            }
        }

        private void printStationAddPrintStationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selector lets the user check several printers from the shared printer manager.
            // CreateFromPrinters builds one station from the checked printers, and a null result
            // adds nothing. The new station becomes the default only when none is set.
            using (PrinterSelectorForm printerSelector = new PrinterSelectorForm())
            {
                if (printerSelector.SelectDataUI(this, new object[] {Host.PrinterManagerInstance, 2,
                            ThisUtils.GetResourceString("PRINTERSELECTOR_TITLE_PRINTSTATION"), ThisUtils.GetResourceString("PRINTERSELECTOR_LABEL_PRINTSTATION") , true}))
                {
                    object[] res = printerSelector.GetData() as object[];
                    if (res != null && res.Length > 0)
                    {
                        IList<PrinterModel> allChecked = res[0] as IList<PrinterModel>;
                        PrintStationModel printStation = PrintStationModel.CreateFromPrinters(allChecked);
                        if (printStation != null)
                        {
                            int index = _printStationManager.AddItem(printStation);
                            CheckAndSetDefaultPrintStation(index);
                        }
                    }
                }
            }
        }

        private void printStationAddVirtualPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The editor returns a VirtualPrinterModel. It is added to the printer manager, or
            // updated if already there, and wrapped in a single-printer station that becomes the
            // default when none is set.
            using (VirtualPrinterEditorForm vpEditor = new VirtualPrinterEditorForm())
            {
                if (vpEditor.AddDataUI(this, new object[] {Host.PrinterManagerInstance }))
                {
                    var data = vpEditor.GetData() as VirtualPrinterModel;
                    _printerManager.AddOrUpdateItem(data);
                    var printStation = PrintStationModel.CreateFromPrinter(data);
                    int index = _printStationManager.AddItem(printStation);
                    CheckAndSetDefaultPrintStation(index);
                }
            }
        }

        /// <summary>
        /// Handle the command from right click menu - Delete Printer
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printStationDeletePrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // When the selected station is a single printer, every other station that contains
                // that printer is deleted too, after one prompt that lists them. If no other
                // station uses the printer, or the selection is a multi-printer station, the plain
                // delete confirmation is asked instead. Errors, including the no-selection case,
                // are shown by the catch block.
                PrintStationModel printStation = GetCurrentSelectedPrintStation();
                if (printStation == null)
                {
                    throw new Exception(ThisUtils.GetResourceString("APP_PROMPT_SELECTPRINTER"));
                }

                var toDeletePrintStations = new List<PrintStationModel>();
                if (printStation.IsPrinter)
                {
                    // For a printer used by stations X and Y, the prompt text receives "* X\n* Y".
                    StringBuilder refStationNames = new StringBuilder();
                    foreach (PrintStationModel printStationItem in _printStationManager.PrintStations)
                    {
                        if (printStationItem != printStation && printStationItem.Printers.Contains(printStation.Printer))
                        {
                            if (refStationNames.Length > 0)
                            {
                                refStationNames.Append("\n");
                            }
                            refStationNames.Append("* " + printStationItem.PrettyName);
                            toDeletePrintStations.Add(printStationItem);
                        }
                    }
                    if (toDeletePrintStations.Count > 0)
                    {
                        if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("APP_PROMPT_DELETEALLREFPRINTSTATION", refStationNames.ToString()), true))
                        {
                            return;
                        }
                    }
                }
                // The selected station goes last in the list. A count of 1 means no dependent
                // stations were found, and only then is the ordinary confirmation shown.
                toDeletePrintStations.Add(printStation);
                if (toDeletePrintStations.Count == 1 && !GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("APP_PROMPT_DELETEPRINTERCONFIRM")))
                {
                    return;
                }

                // The default is captured before removal. If it was among the deleted stations,
                // the first remaining station becomes the default with a warning, or the default
                // is cleared when no station is left.
                PrintStationModel oldDefaultPrintStation = _printStationManager.DefaultPrintStation;

                if (printStation.IsPrinter)
                {
                    // Only a single-printer station removes its printer from the printer manager.
                    // Deleting a multi-printer station leaves its printers registered.
                    _printerManager.RemoveItem(printStation.Printer);
                }
                _printStationManager.RemoveItems(toDeletePrintStations);
                if (!_printStationManager.PrintStations.Contains(oldDefaultPrintStation))
                {
                    if (_printStationManager.PrintStations.Count > 0)
                    {
                        GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("APP_WARNING_SETDEFAULTPRINTER"));
                        _printStationManager.DefaultPrintStation = _printStationManager.PrintStations[0];
                    }
                    else
                    {
                        _printStationManager.DefaultPrintStation = null;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        /// <summary>
        /// Handle the command from right click menu - Refresh Printer's Status
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printStationRefreshPrinterStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // First check NIC
            if (!PrinterDetectorProgressMonitorForm.IsNICAvailable(this, true))
            {
                return;
            }
            // The refresh runs synchronously on the UI thread behind a wait cursor, and -1 and
            // false are passed to the printer manager as they are. When the out flag
            // savePrinterSetting comes back true, printers and stations are saved to disk.
            Cursor.Current = Cursors.WaitCursor;
            bool savePrinterSetting;
            _printerManager.UpdateOnlinePrintersIPAddress(-1, false, out savePrinterSetting);
            Cursor.Current = Cursors.Default;

            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("PRINTERLIST_INFO_REFRESHIPADDRESS"));
            if (savePrinterSetting)
            {
                SavePrinterPrintStationSetting();
            }
        }

        private void PrinterDetector_OnlinePrinterListUpdatedHandler(object sender, EventArgs e)
        {
            // PrinterDetector may raise this event on another thread. The handler then re-posts
            // itself with BeginInvoke and returns. On the UI thread, every station row is redrawn
            // without related updates, so the online and offline icons follow the detector.
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler(PrinterDetector_OnlinePrinterListUpdatedHandler), new object[] { sender, e });
                return;
            }
            foreach (ListViewItem item in printStationListView.Items)
            {
                UpdatePrintStationListItem(item.Tag as PrintStationModel, false);
            }
        }

        private bool IsPrinterOnline(PrinterModel printer)
        {
            // The online state comes from PrinterDetector by serial number, not from the printer
            // object's own connection.
            return PrinterDetector.IsPrinterOnline(printer.SerialNo);
        }

        /// <summary>
        /// Handle event OnDrawItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">DrawListViewItemEventArgs</param>
        private void printStationListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Highlight the selected item with rounded corner
            if (printStationListView.View == View.LargeIcon && e.Item.Selected)
            {
                // In large-icon view, a selected item gets a frame around its image area. The
                // frame uses the item bounds shrunk by 32 pixels on each side, moved down one
                // pixel, and as tall as the image list's images plus one. It uses the highlight
                // pen only while both the list and the item have focus. DrawDefault then lets the
                // list draw the item itself.
                Rectangle rc = e.Item.Bounds;
                rc.Inflate(-32, 0);
                rc.Y += 1;
                rc.Height = printStationListView.LargeImageList.ImageSize.Height + 1;
                e.Graphics.DrawRectangle(printStationListView.Focused && e.Item.Focused ? SystemPens.Highlight : SystemPens.ButtonShadow, rc);
            }
            e.DrawDefault = true;
        }

        /// <summary>
        /// Handle when item changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printStationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Handle double click on items
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printStationListView_DoubleClick(object sender, EventArgs e)
        {
            // A double click with nothing selected does nothing. Otherwise it opens the properties
            // dialog through the button handler.
            if (printStationListView.SelectedItems.Count == 0)
            {
                return;
            }
            propertiesButton_Click(sender, e);
        }

        /// <summary>
        /// Handle Button-Click on Properties Button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void propertiesButton_Click(object sender, EventArgs e)
        {
            printerPropertiesToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Handle Button-Click on Set As Default
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void setDefaultButton_Click(object sender, EventArgs e)
        {
            printerSetAsDefaultToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Handle Button-Click on Add Printer
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void addPrintStationButton_Click(object sender, EventArgs e)
        {
            // The menu opens at x 0 and y Bounds.Bottom, measured from the button. With the button
            // at Top 3 and Height 23, that is 26 pixels below its top edge.
            addButtonPrinterContextMenuStrip.Show(addPrintStationButton, 0, addPrintStationButton.Bounds.Bottom);
        }

        /// <summary>
        /// Handle Button-Click on Delete Printer
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void deletePrintStationButton_Click(object sender, EventArgs e)
        {
            printStationDeletePrinterToolStripMenuItem_Click(sender, e);
        }

        private void printStationListView_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key runs the delete-button handler with this as sender and null
            // EventArgs, so it follows the same confirmation path as the button.
            if (e.KeyCode == Keys.Delete)
            {
                deletePrintStationButton_Click(this, null);
            }
        }

        /// <summary>
        /// Handle image item clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void pageListView_DoubleClick(object sender, EventArgs e)
        {
            if (pageListView.SelectedItems.Count == 0)
            {
                return;
            }
            // The second column holds the page file path. The shell "open" verb opens it with
            // whatever program is registered for its type, and any failure, such as a missing
            // file, is shown as an error.
            string img = pageListView.SelectedItems[0].SubItems[1].Text;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(img);
                psi.Verb = "open";
                Process.Start(psi);
                return;
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        /// <summary>
        /// The add button's drop-down items forward to the matching context-menu handlers, so both
        /// menus share one implementation.
        /// </summary>
        private void addPrinterPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printStationAddPrinterToolStripMenuItem_Click(sender, e);
        }

        private void addButtonPrintStationContextMenuStripToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printStationAddPrintStationToolStripMenuItem_Click(sender, e);
        }

        private void addButtonVirtualPrinterContextMenuStrip_Click(object sender, EventArgs e)
        {
            printStationAddVirtualPrinterToolStripMenuItem_Click(sender, e);
        }

        #endregion

        #region PrintDocList Control Event Handler

        /// <summary>
        /// Handle when item changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printDocListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a document fills the info and page lists first, then updates which buttons
            // are enabled.
            PrintDocModel printDoc = GetCurrentSelectedPrintDoc();
            LoadPrintDocumentInfo(printDoc);
            UpdateControlStatus();
        }

        private void printDocContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // With no document selected, the menu does not open. Pause, Resume and Delete follow
            // the document's own Can flags. Manual print is visible only in debug mode and is
            // enabled under the same CanRemove flag as Delete.
            PrintDocModel printDoc = GetCurrentSelectedPrintDoc();
            if (printDoc == null)
            {
                e.Cancel = true;
                return;
            }
            printDocPauseToolStripMenuItem.Enabled = printDoc.CanPause;
            printDocResumeToolStripMenuItem.Enabled = printDoc.CanResume;
            printDocDeleteToolStripMenuItem.Enabled = printDoc.CanRemove;
            printDocManualPrintToolStripMenuItem.Visible = Host.Settings.DebugMode;
            printDocManualPrintToolStripMenuItem.Enabled = printDoc.CanRemove;
        }

        private void printDocPauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Errors thrown by the manager are shown in a message box instead of escaping from the
            // menu click.
            try
            {
                PrintDocModel printDoc = GetCurrentSelectedPrintDoc();
                if (printDoc != null)
                {
                    _printDocManager.PauseItem(printDoc);
                }
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        private void printDocResumeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                PrintDocModel printDoc = GetCurrentSelectedPrintDoc();
                if (printDoc != null)
                {
                    _printDocManager.ResumeItem(printDoc);
                }
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        private void printDocDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletion needs a selected document and a confirmed prompt. The list row is not
                // removed here; RemovePrintDocListItem removes it when the manager reports
                // ItemRemoved.
                PrintDocModel printDoc = GetCurrentSelectedPrintDoc();
                if (printDoc == null)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("APP_ERROR_SELECTDOCTODELETE"));
                    return;
                }
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("APP_PROMPT_DELETEDOCCONFIRM")))
                {
                    _printDocManager.RemoveItem(printDoc);
                }
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        private void printDocManualPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Manual print needs a selected document that has a target station. If either check
            // fails, an error is shown and the manager is never called.
            PrintDocModel printDoc = GetCurrentSelectedPrintDoc();
            if (printDoc == null)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("APP_ERROR_NODOCSELECTEDTOPRINT"));
                return;
            }
            if (printDoc.PrintStation == null)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("APP_ERROR_NOTARGETPRINTER"));
                return;
            }
            _printDocManager.ManualPrintItem(printDoc);
        }

        /// <summary>
        /// Handle button click for manual print the doc
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void printPrintDocButton_Click(object sender, EventArgs e)
        {
            printDocManualPrintToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Handle button click for delete item
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void deletePrintDocButton_Click(object sender, EventArgs e)
        {
            printDocDeleteToolStripMenuItem_Click(sender, e);
        }

        private void printDocListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                deletePrintDocButton_Click(this, null);
            }
        }

        #endregion

        #region Virtualize PrintStation Manupulation

        private void CheckAndConvertOldPrintersSettingFile()
        {
            // Runs before the printer and station managers load from the same bin folder, so they
            // read the settings file only after any conversion.
            PrinterManager.CheckAndConvertOldPrintersSettingFile(Host.BinFolder);
        }

        private void InitializePrintStationManager()
        {
            // The manager is a shared instance. Subscribing before Load means any change event
            // raised while loading is already handled. A load error is shown, and startup goes on
            // with whatever the manager holds.
            _printStationManager = PrintStationManager.GetInstance();
            _printStationManager.PrintStationItemChangeEventHandler += _printStationManager_PrintStationItemChangeEventHandler;
            try
            {
                _printStationManager.Load(Host.BinFolder);
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        private void _printStationManager_PrintStationItemChangeEventHandler(object sender, Model.DataChangeEventArgs<PrintStationModel> e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<Model.DataChangeEventArgs<PrintStationModel>>(_printStationManager_PrintStationItemChangeEventHandler), new object[] { sender, e });
                return;
            }
            // Adds and updates refresh the affected rows, together with rows related through
            // shared printers, then save printers and stations. Removals drop the rows and save. A
            // full refresh reloads the whole list without saving.
            if (e.DataChangeFlag == DataChangeFlagEnum.ItemAdded || e.DataChangeFlag == DataChangeFlagEnum.ItemUpdated)
            {
                foreach (PrintStationModel item in e.ItemsAffected)
                {
                    UpdatePrintStationListItem(item, true);
                }
                SavePrinterPrintStationSetting();
            }
            else if (e.DataChangeFlag == DataChangeFlagEnum.ItemRemoved)
            {
                foreach (PrintStationModel item in e.ItemsAffected)
                {
                    RemovePrintStationListItem(item);
                }
                SavePrinterPrintStationSetting();
            }
            else if (e.DataChangeFlag == DataChangeFlagEnum.DataRefreshed)
            {
                LoadPrintStationList(e.ItemsAffected);
            }
            // Icon spacing and button states are reapplied after every kind of change, including a
            // refresh.
            UpdatePrintStationListViewIconSpacing();
            UpdateControlStatus();
        }

        private void LoadPrintStationList(List<PrintStationModel> list)
        {
            // The list is rebuilt from empty. Each station is added without related updates,
            // because every station is visited anyway, and the first row is selected. A null list
            // leaves the view empty.
            printStationListView.Items.Clear();
            if (list != null)
            {
                foreach (PrintStationModel item in list)
                {
                    UpdatePrintStationListItem(item, false);
                }
                if (printStationListView.Items.Count > 0)
                {
                    printStationListView.Items[0].Selected = true;
                }
            }
        }

        private void UpdatePrintStationListViewIconSpacing()
        {
            SetListViewSpacing(printStationListView, Host.Settings.IconSpaceX, Host.Settings.IconSpaceY);
        }

        public static void SetListViewSpacing(ListView lv, int x, int y)
        {
            // Sends LVM_SETICONSPACING (LVM_FIRST + 53) to the native list view. The low word of
            // lParam is the horizontal spacing and the high word the vertical one, so x 100 and y
            // 80 pack to (80 << 16) + 100 = 5242980. Refresh then repaints the view with the new
            // spacing.
            const int LVM_FIRST = 0x1000;                
            const int LVM_SETICONSPACING = LVM_FIRST + 53;
            User32Api.SendMessage(lv.Handle, LVM_SETICONSPACING, IntPtr.Zero, (IntPtr)((y << 16) + x));            
            lv.Refresh();
        }

        private PrintStationModel GetCurrentSelectedPrintStation()
        {
            // The row's Tag is used only for its Id. The returned object is the manager's current
            // instance for that Id, so a row whose station has left the manager yields null.
            PrintStationModel item = null;
            if (printStationListView.SelectedItems.Count > 0)
            {
                item = printStationListView.SelectedItems[0].Tag as PrintStationModel;
                if (item != null)
                {
                    item = _printStationManager.GetItem(item.Id); 
                }
            }
            return item;
        }

        /// <summary>
        /// Matches by reference or by Id compared without regard to case, so a new object with the
        /// same Id as a listed station still finds that station's row. Returns null when no row
        /// matches.
        /// </summary>
        private ListViewItem GetPrintStationListItem(PrintStationModel item)
        {
            // Find result by reference first
            foreach (ListViewItem lvItem in printStationListView.Items)
            {
                PrintStationModel currItem = lvItem.Tag as PrintStationModel;
                if (item == currItem || (currItem != null && item.Id.Equals(currItem.Id, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return lvItem;
                }
            }
            // Not find the result
            return null;
        }

        private void UpdatePrintStationListItem(PrintStationModel item, bool updateRelatedItem)
        {
            // A missing row is added where it keeps the groups in order: single physical printers
            // first, then virtual printers, then multi-printer stations. A new virtual printer
            // goes before the first multi-printer station. A new physical printer goes before the
            // first virtual printer or multi-printer station. Anything else, or a row with nothing
            // after it, is appended. Existing rows keep their place and only get new text, tooltip
            // and icon.
            ListViewItem lvItem = GetPrintStationListItem(item);
            if (lvItem == null)
            {
                // Item not find, add new item                
                var insertBegin = -1;
                if (item.IsVirtualPrinter)
                {
                    foreach (ListViewItem listItem in printStationListView.Items)
                    {
                        PrintStationModel printStationItem = listItem.Tag as PrintStationModel;
                        if (!printStationItem.IsPrinter)
                        {
                            insertBegin = listItem.Index;
                            break;
                        }
                    }
                }
                else if (item.IsPrinter)
                {
                    foreach (ListViewItem listItem in printStationListView.Items)
                    {
                        PrintStationModel printStationItem = listItem.Tag as PrintStationModel;
                        if (!printStationItem.IsPrinter || printStationItem.IsVirtualPrinter)
                        {
                            insertBegin = listItem.Index;
                            break;
                        }
                    }
                }
                if (insertBegin >= 0)
                {
                    lvItem = printStationListView.Items.Insert(insertBegin, item.PrettyName);
                    // Workaround to bypass the grouping rearrange issue
                    printStationListView.Alignment = ListViewAlignment.Default;
                    printStationListView.Alignment = ListViewAlignment.Top;
                }
                else
                {
                    lvItem = printStationListView.Items.Add(item.PrettyName);
                }
                lvItem.Tag = item;
            }

            // Update item info
            lvItem.Text = GeneratePrintStationName(item);
            lvItem.ToolTipText = item.Description;
            lvItem.ImageKey = GetPrintStationImageKey(item);

            // Update related item if needed
            if (updateRelatedItem)
            {
                // With updateRelatedItem set, rows linked through printers are renamed too,
                // because GeneratePrintStationName lists member serial numbers. For a printer,
                // these are all multi-printer stations that contain it. For a multi-printer
                // station, they are each member's own station, looked up by using the printer's
                // serial number as the station Id.
                ListViewItem relatedLvItem;
                if (item.IsPrinter)
                {
                    foreach (ListViewItem listItem in printStationListView.Items)
                    {
                        PrintStationModel stationItem = listItem.Tag as PrintStationModel;
                        if (stationItem != item && !stationItem.IsPrinter && stationItem.Printers.IndexOf(item.Printer) >= 0)
                        {
                            relatedLvItem = listItem;
                            relatedLvItem.Text = GeneratePrintStationName(stationItem);
                            relatedLvItem.ToolTipText = stationItem.Description;
                        }
                    }
                }
                else
                {
                    foreach (PrinterModel printer in item.Printers)
                    {
                        PrintStationModel stationItem = _printStationManager.GetItem(printer.SerialNo);
                        if (stationItem != null)
                        {
                            relatedLvItem = GetPrintStationListItem(stationItem);
                            if (relatedLvItem != null)
                            {
                                relatedLvItem.Text = GeneratePrintStationName(stationItem);
                                relatedLvItem.ToolTipText = stationItem.Description;
                            }
                        }
                    }
                }
            }
        }

        private string GeneratePrintStationName(PrintStationModel printStation)
        {
            // Shows the pretty name and, on a second line, the serial numbers of member printers
            // that the name does not already contain. Station "Line A" with printers S1 and S2
            // gives "Line A\nS1, S2". A single printer whose pretty name already contains S1 gives
            // just the name.
            var namesWithoutSn = new StringBuilder();
            string name = printStation.PrettyName;
            foreach (PrinterModel pi in printStation.Printers)
            {
                if (!name.Contains(pi.SerialNo))
                {
                    if (namesWithoutSn.Length > 0)
                    {
                        namesWithoutSn.Append(", ");
                    }
                    namesWithoutSn.Append(pi.SerialNo);
                }
            }
            if (namesWithoutSn.Length > 0)
            {
                namesWithoutSn.Insert(0, "\n");
            }
            namesWithoutSn.Insert(0, name);
            return namesWithoutSn.ToString();
        }

        private string GetPrintStationImageKey(PrintStationModel item)
        {
            // Builds one of the key names given to printStationImageList in the designer. The key
            // is "VirtualPrinter", or "Printer" or "Printers" followed by "On", "Off" or "OnOff"
            // from the online state of the members, and "Default" is appended for the default
            // station. Three printers with one offline give "PrintersOnOff"; an online single
            // printer that is the default gives "PrinterOnDefault".
            var imageKey = new StringBuilder();
            if (item.IsVirtualPrinter)
            {
                imageKey.Append("VirtualPrinter");
            }
            else
            {
                imageKey.Append("Printer");
                if (item.Printers.Count > 1)
                {
                    imageKey.Append("s");
                }
                bool onlinedPrinter = false;
                bool offlinedPrinter = false;
                foreach (PrinterModel printer in item.Printers)
                {
                    if (IsPrinterOnline(printer))
                    {
                        onlinedPrinter = true;
                    }
                    else
                    {
                        offlinedPrinter = true;
                    }
                }
                if (onlinedPrinter)
                {
                    imageKey.Append("On");
                }
                if (offlinedPrinter)
                {
                    imageKey.Append("Off");
                }
            }
            if (_printStationManager.DefaultPrintStation == item)
            {
                imageKey.Append("Default");
            }
            return imageKey.ToString();
        }

        private void RemovePrintStationListItem(PrintStationModel item)
        {
            // When the removed row was selected, the row that now sits at the same index is
            // selected, or the last row if the removed one was last. Removing index 2 of three
            // rows selects the new last row at index 1. With no rows left, nothing is selected.
            ListViewItem lvItem = GetPrintStationListItem(item);
            if (lvItem != null)
            {
                ListViewItem currSelItem = null;
                if (printStationListView.SelectedItems.Count > 0)
                {
                    currSelItem = printStationListView.SelectedItems[0];
                }
                int indexToReselect = lvItem.Index;
                printStationListView.Items.Remove(lvItem);
                if (lvItem == currSelItem)
                {
                    // Ensure the index not exceeds list index
                    if (indexToReselect > printStationListView.Items.Count - 1)
                    {
                        indexToReselect = printStationListView.Items.Count - 1;
                    }
                    if (indexToReselect >= 0)
                    {
                        printStationListView.Items[indexToReselect].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Update item column width
        /// </summary>
        private void UpdatePrintDocListColumnWidths()
        {
            // Widths are set only when the list holds exactly one row, which happens when the
            // first document arrives or when all but one are gone. The status column is set to
            // 100. Columns 1 to 5 are fitted to the wider of header and content, and the last
            // column is stretched.
            if (printDocListView.Items.Count == 1)
            {
                printDocListView.Columns[0].Width = 100;
                AutoResizeListViewColumns(printDocListView, 1);
            }
        }

        /// <summary>
        /// Save printer & print station setting
        /// </summary>
        public void SavePrinterPrintStationSetting()
        {
            // Both managers write to the bin folder, printers first. A failure in either is logged
            // with its stack trace and shown, and it is not rethrown, so callers such as the
            // change handler and the closing code go on.
            try
            {
                _printerManager.Save(Host.BinFolder);
                _printStationManager.Save(Host.BinFolder);
            }
            catch (Exception exception)
            {
                Host.LogRunningStatus("  SavePrinterPrintStationSetting - " + exception.StackTrace);
                string warningInfo = ThisUtils.GetResourceString("APP_ERROR_SAVEPRINTERSETTINGFAILURE", exception.Message);
                GeneralUtility.ShowError(this, warningInfo);
            }
        }

        #endregion
        #region Printer Manupulation Helpers

        private void InitializePrinterManager()
        {
            // The printer manager is a shared instance. A load error is shown, and startup
            // continues with whatever the manager holds.
            _printerManager = PrinterManager.GetInstance();
            try
            {
                _printerManager.Load(Host.BinFolder);
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        #endregion

        #region Initialize Print Document Related Managers

        private void InitializePrintFileFinderManager()
        {
            // Replaces any existing finder, clearing the old one before the reference is dropped.
            // PollPrintFile selects a poller that uses the configured interval; otherwise a
            // FileSystemWatcher-based finder is used. Both are given _printDocManager. Every
            // station with ZPL file printing enabled is then registered, and files already present
            // are optionally loaded.
            if (_printFileFinderManager != null)
            {
                _printFileFinderManager.Clear();
                _printFileFinderManager = null;
            }
            if (Host.Settings.PollPrintFile)
            {
                _printFileFinderManager = new PrintFilePollerManager(_printDocManager, Host.Settings.PollPrintFileInterval);
                PrintDocModel.LogPrintStatus("Use Print File Poller to find new label file.", -1);
            }
            else
            {
                _printFileFinderManager = new PrintFileWatcherManager(_printDocManager);
                PrintDocModel.LogPrintStatus("Use FileSystemWatcher to find new label file.", -1);
            }

            LoadPrintFileFinderList(Host.Settings.LoadExistingZPL);            
        }

        /// <summary>
        /// Only stations with ZPL file printing enabled are registered, and loadExistingZPL is
        /// passed on for each one.
        /// </summary>
        private void LoadPrintFileFinderList(bool loadExistingZPL)
        {
            foreach (PrintStationModel printStation in _printStationManager.PrintStations)
            {
                if (printStation.EnableZplFilePrint)
                {
                    UpdatePrintFileFinderListForPrintStation(printStation, loadExistingZPL);
                }
            }            
        }

        private void UpdatePrintFileFinderListForPrintStation(PrintStationModel printStation,bool loadExistingDoc)
        {
            // The station is looked up again by Id, so only a station still in the manager is
            // registered. A station that is gone, or that has ZPL file printing off, is removed
            // from the finder, which is how turning the option off in the properties dialog takes
            // effect. A registration error is shown and logged, and the station is removed from
            // the finder again.
            PrintStationModel validPrintStation = _printStationManager.GetItem(printStation.Id); // Get print station from list
            if (validPrintStation != null && validPrintStation.EnableZplFilePrint)
            {
                try
                {
                    _printFileFinderManager.AddItem(validPrintStation, loadExistingDoc);
                }
                catch (Exception exception)
                {
                    GeneralUtility.ShowError(this, exception.Message);
                    OrionLib.OrionForceLogRunningStatus(exception.Message + exception.StackTrace);
                    _printFileFinderManager.RemoveItem(validPrintStation);
                }
            }
            else
            {
                _printFileFinderManager.RemoveItem(printStation);
            }
        }

        private void InitializeTcpPrintServerManager()
        {
            // The TCP server manager receives all three managers, so the printer and
            // print-document managers must be created before it.
            _tcpPrintServerManager = new TcpPrintServerManager(_printerManager,_printStationManager, _printDocManager);
            LoadTcpPrintServerList();
        }

        /// <summary>
        /// Load TCP print service's port
        /// </summary>
        private void LoadTcpPrintServerList()
        {
            // Collects each distinct port of the stations that have TCP printing enabled. Stations
            // on 9100, 9100 and 9101 give [9100, 9101]. The full list is handed over on every
            // call, including an empty list when no station uses TCP.
            var portList = new List<int>();
            foreach (PrintStationModel printStation in _printStationManager.PrintStations)
            {
                if (printStation.EnableTcpPrint && portList.IndexOf(printStation.TcpPrintPort)<0)
                {
                    portList.Add(printStation.TcpPrintPort);
                }
            }
            _tcpPrintServerManager.UpdateTcpPrintServerList(portList);
        }

        /// <summary>
        /// Initlizat the label printing machine
        /// </summary>
        private void InitializePrintDocManager()
        {
            // The manager is created with the debug-mode setting, and its progress and change
            // events are wired before anything can add a document.
            _printDocManager = new PrintDocManager();
            _printDocManager.Initialize(Host.Settings.DebugMode);
            _printDocManager.ProgressChanged += _printDocManager_ProgressChanged;
            _printDocManager.PrintDocChangeEventHandler += _printDocManager_PrintDocChangeEventHandler;
        }

        /// <summary>
        /// Handle print document item progress handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">ProgressChangedEventArgs</param>
        private void _printDocManager_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new ProgressChangedEventHandler(_printDocManager_ProgressChanged), new object[] { sender, e });
                return;
            }
            // UserState is read as an object array of up to three entries: document, printer and
            // status text. Missing trailing entries leave null or an empty string, so { doc, null,
            // "Sending" } reports without a printer prefix.
            object[] state = e.UserState as object[];
            PrintDocModel printDoc = null;
            PrinterModel printer = null;
            string info = string.Empty;
            if (state.Length > 0)
            {
                printDoc = state[0] as PrintDocModel;
            }
            if (state.Length > 1)
            {
                printer = state[1] as PrinterModel;
            }
            if (state.Length > 2)
            {
                info = state[2] as string;
            }
            ReportPrintDocProgress(printDoc, printer, e.ProgressPercentage, info);
        }

        /// <summary>
        /// Handle print document item change event handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">DataChangeEventArgs</param>
        private void _printDocManager_PrintDocChangeEventHandler(object sender, DataChangeEventArgs<PrintDocModel> e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<DataChangeEventArgs<PrintDocModel>>(_printDocManager_PrintDocChangeEventHandler), new object[] { sender, e });
                return;
            }
            // Single-item adds and updates use ItemAffected, while a full refresh uses the
            // ItemsAffected list.
            if (e.DataChangeFlag == DataChangeFlagEnum.ItemAdded || e.DataChangeFlag == DataChangeFlagEnum.ItemUpdated)
            {
                UpdatePrintDocListItem(e.ItemAffected);
            }
            else if (e.DataChangeFlag == DataChangeFlagEnum.ItemRemoved)
            {
                RemovePrintDocListItem(e.ItemAffected);
            }
            else if (e.DataChangeFlag == DataChangeFlagEnum.DataRefreshed)
            {
                LoadPrintDocList(e.ItemsAffected);
            }
        }

        /// <summary>
        /// Get print station from printer/station name or SN
        /// </summary>
        /// <param name="printerNameOrSN"></param>
        /// <returns></returns>
        private PrintStationModel GetPrintStationFromNameOrSN(string printerNameOrSN)
        {
            // Resolves the name in two passes, ignoring case. The first pass looks for a station
            // whose pretty name matches, and the second for a single-printer station whose serial
            // number matches, so a pretty name wins over an equal serial number. Null or empty
            // input, or no match, returns null.
            PrintStationModel printStation = null;
            if (!string.IsNullOrEmpty(printerNameOrSN))
            {
                // Firstly find pretty name matches
                foreach (PrintStationModel station in _printStationManager.PrintStations)
                {
                    if (printerNameOrSN.Equals(station.PrettyName, StringComparison.OrdinalIgnoreCase))
                    {
                        printStation = station;
                        break;
                    }
                }

                // Then find serial number matches
                if (printStation == null)
                {
                    foreach (PrintStationModel station in _printStationManager.PrintStations)
                    {
                        if (station.IsPrinter && printerNameOrSN.Equals(station.Printer.SerialNo, StringComparison.OrdinalIgnoreCase))
                        {
                            printStation = station;
                            break;
                        }
                    }
                }
            }

            return printStation;
        }

        /// <summary>
        /// Get specified printer from external file
        /// </summary>
        /// <param name="invalidPrinterName"></param>
        /// <param name="deleteFile"></param>
        /// <returns></returns>
        private PrintStationModel[] GetFileSpecifiedPrintStation(bool deleteFile, out string invalidPrinterName)
        {
            // Reads the external default-printer file line by line, trims each line and skips
            // blank ones. Lines that resolve are returned in file order, and the rest are joined
            // with commas into invalidPrinterName. Lines "Line A", "" and "X9", with only Line A
            // known, return [Line A] and "X9". The file is deleted after reading when deleteFile
            // is set. A missing file returns null, which differs from an empty array.
            invalidPrinterName = string.Empty;
            string defaultPrinterNameFile = Host.Settings.DefaultPrinterExternalFileName;
            if (File.Exists(defaultPrinterNameFile))
            {
                List<PrintStationModel> specifiedPrinter = new List<PrintStationModel>();
                string line;

                using (TextReader reader = File.OpenText(defaultPrinterNameFile))
                {
                    while (true)
                    {
                        line = reader.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        line = line.Trim();
                        if (!string.IsNullOrEmpty(line))
                        {
                            PrintStationModel printStation = GetPrintStationFromNameOrSN(line);
                            if (printStation == null)
                            {
                                if (invalidPrinterName.Length > 0)
                                {
                                    invalidPrinterName += ",";
                                }
                                invalidPrinterName += line;
                            }
                            else
                            {
                                specifiedPrinter.Add(printStation);
                            }
                        }
                    }
                    reader.Close();
                }
                if (deleteFile)
                {
                    FileIOUtility.TryDeleteFile(defaultPrinterNameFile);
                }
                return specifiedPrinter.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Document paths waiting for the user to pick a station. Access to the list and to
        /// _promptUserRunning is guarded by locking the list itself.
        /// </summary>
        private readonly List<string> _printDocQueueForPromptUser = new List<string>();        
        private bool _promptUserRunning;

        private void promptUserTimer_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread every second while enabled. The running flag and the disabled
            // timer keep later ticks from stacking modal selector dialogs. The queue is drained
            // one file at a time, and each file is taken out under the lock. A picked station
            // becomes the default and the file is added with the default; cancelling the dialog
            // drops the file. The timer is enabled again once the queue is empty.
            lock (_printDocQueueForPromptUser)
            {
                if (_promptUserRunning)
                {
                    return;
                }
                _promptUserRunning = true;                
                promptUserTimer.Enabled = false;
            }
            while (_printDocQueueForPromptUser.Count > 0)
            {
                string printDocFile = null;
                lock (_printDocQueueForPromptUser)
                {
                    printDocFile = _printDocQueueForPromptUser[0];
                    _printDocQueueForPromptUser.RemoveAt(0);
                }
                using (var printStationSelector = new PrintStationSelector())
                {
                    if (printStationSelector.SelectDataUI(null, new object[] { Host.PrintStationManagerInstance, printDocFile }))
                    {
                        var printStation = printStationSelector.GetData() as PrintStationModel;
                        if (printStation != null)
                        {
                            _printStationManager.DefaultPrintStation = printStation;
                        }
                        _printDocManager.AddItem_ImageDoc(printDocFile, _printStationManager.DefaultPrintStation, null);
                    }
                }
            }
            promptUserTimer.Enabled = true;
            _promptUserRunning = false;
        }

        /// <summary>
        /// Add print doc files with default printer override
        /// </summary>
        /// <param name="printDocFile">The print doc file to be added</param>
        private void OverrideDefaultPrinterAndAddPrintDoc(string printDocFile)
        {
            // Chooses the target station according to DefaultPrinterOverride. With ExternalFile,
            // when the file exists, the first station it names becomes the default and receives
            // the document; if none of its names resolve, the document is added with no station
            // and a warning naming the bad entries. With PromptUser, the path is queued for
            // promptUserTimer_Tick. Otherwise the current default is used, and if none is set the
            // user is asked to make the first station the default.
            PrintStationModel printStation = _printStationManager.DefaultPrintStation;
             
            // Get default printer from external file first, 
            // this file can be generated by ext. application from specified printer which linked to doc
            if (Host.Settings.DefaultPrinterOverride == DefaultPrinterOverrideEnum.ExternalFile)
            {
                string invalidExternalPrinterName = string.Empty;
                PrintStationModel[] targetPrintStations = GetFileSpecifiedPrintStation(true,
                                                                                out invalidExternalPrinterName);
                if (targetPrintStations != null)
                {
                    string warningInformation = null;
                    if (targetPrintStations.Length == 0)
                    {
                        warningInformation = "Invalid printer name - " + invalidExternalPrinterName;
                        printStation = null; // Clear the default printer if no specified printer is found
                    }
                    else
                    {                        
                        // Set the first available print station as the default print station and using it print the label
                        foreach (PrintStationModel ps in targetPrintStations)
                        {
                            if (ps != null)
                            {
                                printStation = ps;
                                _printStationManager.DefaultPrintStation = ps;
                                break;
                            }
                        }
                    }
                    _printDocManager.AddItem_ImageDoc(printDocFile, printStation, warningInformation);
                    return;
                }
            }
            else if (Host.Settings.DefaultPrinterOverride == DefaultPrinterOverrideEnum.PromptUser)
            {
                lock (_printDocQueueForPromptUser)
                {
                    _printDocQueueForPromptUser.Add(printDocFile);
                    if (!_promptUserRunning) // Minimize to trigger the timer to popup dialog
                    {
                        autoRefreshPrinterStatusTimer.Enabled = true; 
                    }
                }
            }
            else
            {
                // No default printer is availble
                if (printStation == null)
                {
                    // Prompt user to confirm set the first available printer as the  default, and using it print the label
                    if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("APP_PROMPT_SETDEFAULTPRINTERTO",
                                                                                     _printStationManager.PrintStations[0].DisplayInfoName)))
                    {
                        _printStationManager.DefaultPrintStation = _printStationManager.PrintStations[0];
                        printStation = _printStationManager.PrintStations[0];
                    }
                    else
                    {
                        throw new Exception(ThisUtils.GetResourceString("APP_ERROR_NODEFAULTPRINTER"));
                    }
                }
                _printDocManager.AddItem_ImageDoc(printDocFile, printStation, null);
            }
        }

        /// <summary>
        /// Add print doc file to the list and (if possible) print it out..
        /// </summary>
        /// <param name="printDocFile">The print doc file to be printed</param>
        private void AddPrintDocFile(string printDocFile)
        {
            // Entry point for every document path. Documents are rejected while no printer is
            // registered, and any exception from the routing below becomes an error box, so
            // callers such as WndProc never receive it.
            try
            {
                if (_printerManager.Printers.Count == 0)
                {
                    throw new Exception(ThisUtils.GetResourceString("APP_ERROR_NOPRINTERINSTALLED"));
                }
                // Add printDocFile item to the manager  
                OverrideDefaultPrinterAndAddPrintDoc(printDocFile);
            }
            catch (Exception exception)
            {
                GeneralUtility.ShowError(this, exception.Message);
            }
        }

        private void LoadPrintDocList(List<PrintDocModel> list)
        {
            // All three document views are cleared before rebuilding. UpdatePrintDocListItem
            // inserts each row at the top, so the last document in the list ends up as row 0,
            // which is then selected.
            printDocListView.Items.Clear();
            docInfoListView.Items.Clear();
            pageListView.Items.Clear();

            // Load all print doc items
            if (list != null)
            {
                foreach (PrintDocModel doc in list)
                {
                    // Show refresh list UI                 
                    UpdatePrintDocListItem(doc);                    
                }
            }
            if (printDocListView.Items.Count > 0)
            {
                printDocListView.Items[0].Selected = true;
            }
            UpdatePrintDocListColumnWidths();
        }

        /// <summary>
        /// Get the current selected print doc item from the list
        /// </summary>
        /// <returns>PrintDocModel</returns>
        private PrintDocModel GetCurrentSelectedPrintDoc()
        {
            if (printDocListView.SelectedItems.Count > 0)
            {
                return printDocListView.SelectedItems[0].Tag as PrintDocModel;
            }
            return null;
        }

        /// <summary>
        /// Retrieve the matched ListViewItem from index
        /// </summary>
        /// <param name="item">PrintDocModel</param>
        /// <returns>ListViewItem</returns>
        private ListViewItem GetPrintDocListItem(PrintDocModel item)
        {
            // Matches by reference only, unlike the Id comparison used for station rows.
            foreach (ListViewItem lvItem in printDocListView.Items)
            {
                if (lvItem.Tag == item)
                {
                    return lvItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Update ListView item, this method should be called whenever new item add or update existing item to ListView
        /// </summary>
        /// <param name="item"></param>
        private void UpdatePrintDocListItem(PrintDocModel item)
        {
            // A new document is inserted at the top with six empty sub-items, which gives the
            // seven columns that the ColumnIndex constants name. It is selected only when nothing
            // else is. Every call then rewrites all columns from the model.
            ListViewItem lvItem = GetPrintDocListItem(item);
            string docInfo = FileIOUtility.GetFileNameFromFullPath(item.DocInfoFile);

            if (lvItem == null)
            {
                // Add item
                lvItem = printDocListView.Items.Insert(0, string.Empty);
                lvItem.Tag = item;
                for (int i = 1; i <= 6; i++)
                {
                    lvItem.SubItems.Add(string.Empty);
                }

                // Select the new item row if select nothing
                if (printDocListView.SelectedItems.Count == 0)
                {
                    lvItem.Selected = true;
                }
            }

            // The status enum name serves as both the image key in printDocImageList and,
            // upper-cased after "PRINTDOCSTATUS_", the resource key of the status text. The Error
            // status gives the image "Error" and the resource "PRINTDOCSTATUS_ERROR".
            string statusKey = ((PrintDocStatusEnum) item.PrintStatus).ToString();
            lvItem.SubItems[0].Text = ThisUtils.GetResourceString("PRINTDOCSTATUS_" + statusKey.ToUpper());
            lvItem.SubItems[1].Text = item.DocName;
            // A page count of 0 shows an empty cell instead of "0".
            if (item.PageCount == 0)
            {
                lvItem.SubItems[2].Text = string.Empty;
            }
            else
            {
                lvItem.SubItems[2].Text = item.PageCount.ToString();
            }
            lvItem.SubItems[3].Text = item.Copies.ToString();
            // A document with no station shows a single space in the printer column.
            lvItem.SubItems[4].Text = item.PrintStation != null ? item.PrintStation.GetSerialNos() : " ";
            lvItem.SubItems[5].Text = docInfo;
            string errorInfo = (item.PrintStatus == PrintDocStatusEnum.Error) ? item.ErrorMessage : string.Empty;
            // Per-sub-item colours apply only when UseItemStyleForSubItems is false, so it is
            // turned off exactly when there is an error text. The red error column then shows, and
            // the same text becomes the row's tooltip.
            lvItem.UseItemStyleForSubItems = string.IsNullOrEmpty(errorInfo);
            lvItem.ToolTipText = errorInfo;
            lvItem.SubItems[6].ForeColor = Color.Red;
            lvItem.SubItems[6].Text = errorInfo;
            lvItem.ImageKey = statusKey;

            // Update the column width of ListView in the lowest frequency
            UpdatePrintDocListColumnWidths();
        }

        /// <summary>
        /// Remove doc list item from the column 
        /// </summary>
        /// <param name="item">Doc to be removed</param>
        private void RemovePrintDocListItem(PrintDocModel item)
        {
            // Uses the same reselection rule as RemovePrintStationListItem: the row now at the
            // removed index is selected, or the new last row.
            ListViewItem lvItem = GetPrintDocListItem(item);
            if (lvItem != null)
            {
                ListViewItem currSelItem = null;
                if (printDocListView.SelectedItems.Count > 0)
                {
                    currSelItem = printDocListView.SelectedItems[0];
                }

                // Record the selected item's index for reselect.
                int indexToReselect = lvItem.Index;
                printDocListView.Items.Remove(lvItem);

                // If the item removed is the selected item, need to reselect a index.
                if (lvItem == currSelItem)
                {
                    // Ensure the index not exceeds list index
                    if (indexToReselect > printDocListView.Items.Count - 1)
                    {
                        indexToReselect = printDocListView.Items.Count - 1;
                    }
                    if (indexToReselect >= 0)
                    {
                        printDocListView.Items[indexToReselect].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Load print doc's INI file and image file
        /// </summary>
        /// <param name="printDoc">Print doc</param>
        private void LoadPrintDocumentInfo(PrintDocModel printDoc)
        {
            try
            {
                // Both detail lists are cleared inside BeginUpdate, and the finally block ends the
                // updates on every path, including the early return for a null document and any
                // swallowed exception. The info list gets one row per property key and value.
                // Image documents add one row per page, numbered from 1, with the zero-based page
                // index in Tag.
                docInfoListView.BeginUpdate();
                pageListView.BeginUpdate();
                docInfoListView.Items.Clear();
                pageListView.Items.Clear();
                if (printDoc == null)
                {
                    return;
                }
                if (printDoc.PrintDocInfo != null)
                {
                    foreach (var pi in printDoc.PrintDocInfo.Properties)
                    {
                        ListViewItem item = docInfoListView.Items.Add(pi.Key);
                        item.SubItems.Add(pi.Value);
                    }
                }
                var imageDoc = printDoc as ImagePrintDocModel;
                if (imageDoc != null)
                {
                    if (imageDoc.PrintPages != null)
                    {
                        for (int i = 0; i < imageDoc.PrintPages.Count; i++)
                        {
                            ListViewItem item = pageListView.Items.Add((i + 1).ToString());
                            item.SubItems.Add(imageDoc.PrintPages[i]);
                            item.Tag = i;
                            item.Checked = true;
                        }
                    }
                }
                AutoResizeListViewColumns(docInfoListView);
                AutoResizeListViewColumns(pageListView);
            }
            catch { }
            finally
            {
                docInfoListView.EndUpdate();
                pageListView.EndUpdate();
            }
        }

        /// <summary>
        /// Update print progress in the print list
        /// Both random thread and main UI thread could call this method
        /// </summary>
        /// <param name="printDoc">Print doc</param>
        /// <param name="printer">Printer</param>
        /// <param name="percent">Percent</param>
        /// <param name="info">Infomation</param>
        private void ReportPrintDocProgress(PrintDocModel printDoc, PrinterModel printer, int percent, string info)
        {
            // The document's status cell is overwritten with the progress text, prefixed by the
            // printer's serial number when a printer is given, as in "S1: Sending". A percent from
            // 0 to 100 also rewrites the error column: with the error message when the document is
            // in Error, otherwise with text like "45%...". The status column is widened to at
            // least 140, and Update repaints at once.
            if (printDoc != null)
            {
                ListViewItem lvItem = GetPrintDocListItem(printDoc);
                if (lvItem != null)
                {
                    if (printer != null)
                    {
                        lvItem.Text = printer.SerialNo + ": " + info;
                    }
                    else
                    {
                        lvItem.Text = info;
                    }
                    if (percent >= 0 && percent <= 100)
                    {
                        if (printDoc.PrintStatus == PrintDocStatusEnum.Error)
                        {
                            lvItem.SubItems[6].Text = printDoc.ErrorMessage;
                        }
                        else
                        {
                            lvItem.SubItems[6].Text = percent + "%...";
                        }
                    }
                }
                if (printDocListView.Columns[0].Width < 140)
                {
                    printDocListView.Columns[0].Width = 140;
                }
                printDocListView.Update();
            }
        }

        #endregion
        #region Load/Save App Settings

        /// <summary>
        /// Load application settings
        /// </summary>
        private void LoadAppSettings()
        {
            // Publishes this form and its icon on Host before loading settings, checking the
            // application files and folders, and loading application data. The printer and
            // printhead type files are read from the printer type folder, the temp folder is
            // deleted, and the host and detector events are subscribed. _formLoadedOK becomes true
            // only if every step succeeds. An exception with a message is shown; one with an empty
            // message is ignored.
            _host = Host.GetInstance();
            Host.MainWindow = this;
            Host.AppIcon = Icon;
            try
            {
                _host.LoadAppSettings();
                _host.CheckAppFilesAndFolders(this);
                _host.LoadAppData(this);
                PrinterTypeManager.GetInstance().Load(Host.PrinterTypeFolder + @"PrinterTypes.Setting");
                PrintheadTypeManager.GetInstance().Load(Host.PrinterTypeFolder + @"PrintheadTypes.Setting");
                FileIOUtility.DeleteFolder(Host.TempFolder);
                Host.LanguageChangedEventHandler += _LanguageChangedEventHandler;
                Host.Settings.SettingChangedEventHandler += HostSettings_SettingChangedEventHandler;
                HostSettings_SettingChangedEventHandler(null, null, null, null);
                PrinterDetector.OnlinePrinterListUpdatedHandler += PrinterDetector_OnlinePrinterListUpdatedHandler;
                InitializeFormStatusAndControls();
                _formLoadedOK = true;
            }
            catch (Exception exception)
            {                
                if (exception.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, exception.Message);
                }
            }
        }

        /// <summary>
        /// Save application settings
        /// </summary>
        private void SaveAppSettings()
        {
            // Size and location are kept only from the Normal state. For a maximized or minimized
            // window, a size of (-1, -1) and a location of (0, 0) are stored, and
            // RestoreWindowPosition then skips the bounds because the width is not positive. The
            // splitter distance is saved in every state.
            if (WindowState == FormWindowState.Normal)
            {
                Host.Settings.LastSize = Size;
                Host.Settings.LastLocation = Location;
            }
            else
            {
                Host.Settings.LastSize = new Size(-1, -1);
                Host.Settings.LastLocation = new Point(0, 0);
            }

            // Saving splitter distance for render next time...
            Host.Settings.SplitterDistance = mainSplitContainer.SplitterDistance;
            Host.SaveAppSettings();
        }

        #endregion

        #region Initialize MainForm Settings

        private void SetDebugMode(bool debugMode)
        {
            // Debug mode shows the delete and print buttons and the manual-print menu item.
            // Without it, every printDocTableLayoutPanel row from index 2 on is hidden and given
            // zero height. In the designer layout these rows hold the button panel and the
            // document-info and page labels and lists.
            deletePrintDocButton.Visible = printPrintDocButton.Visible = printDocManualPrintToolStripMenuItem.Visible = debugMode;

            if (!debugMode)
            {
                for (int i = 2; i < printDocTableLayoutPanel.RowCount; i++)
                {
                    Control ctrlToHide = printDocTableLayoutPanel.GetControlFromPosition(0, i);
                    if (ctrlToHide != null)
                    {
                        ctrlToHide.Visible = false;
                    }
                    printDocTableLayoutPanel.RowStyles[i].Height = 0;
                }
            }
        }

        /// <summary>
        /// Enable/Disable buttons according to selected item's status
        /// </summary>
        private void UpdateControlStatus()
        {
            // Button states follow the same rules as the station context menu. Set as default is
            // enabled only for a selected station that is not already the default, and both
            // document buttons need a selected document.
            PrintStationModel printStation = GetCurrentSelectedPrintStation();
            propertiesButton.Enabled = deletePrintStationButton.Enabled = (printStation != null);
            setDefaultButton.Enabled = (printStation != null) && (_printStationManager.DefaultPrintStation != printStation);

            PrintDocModel printDoc = GetCurrentSelectedPrintDoc();
            deletePrintDocButton.Enabled = (printDoc != null);
            printPrintDocButton.Enabled = (printDoc != null);
        }

        /// <summary>
        /// Initialize the buttons status
        /// </summary>
        private void InitializeFormStatusAndControls()
        {
            AddCustomItemsToSystemMenu();
        }

        /// <summary>
        /// Add custom menu items to the "System menu"
        /// </summary>
        private void AddCustomItemsToSystemMenu()
        {
            try
            {
                // ResetSystemMenu runs first on every call. The method runs both at load and after
                // each language change, and then appends the three items using the tray menu's
                // current texts together with the ids that WndProc checks.
                User32Api.ResetSystemMenu(this);

                // Add custom options
                User32Api.AddMenuItemToSystemMenu(this, ID_CUSTOMITEM_SETTINGS, iconSettingsToolStripMenuItem.Text, true);
                User32Api.AddMenuItemToSystemMenu(this, ID_CUSTOMITEM_ABOUT, iconAboutToolStripMenuItem.Text, false);
                User32Api.AddMenuItemToSystemMenu(this, ID_CUSTOMITEM_EXIT, iconExitToolStripMenuItem.Text, true);
            }
            catch (EntryPointNotFoundException)
            {
                // No Win32 system menu (Mono); the same commands stay on the tray icon menu.
            }
        }

        /// <summary>
        /// Restore the last form position
        /// </summary>
        private void RestoreWindowPosition()
        {
            // Bounds are restored only when the saved location lies inside the bounds of the
            // screen found for it, the saved size is positive, and neither coordinate is at or
            // below -10000; negative coordinates are then set to 0. With the (-1, -1) size stored
            // for a window that was not Normal, only WindowState is reset to Normal.
            Point p = Host.Settings.LastLocation;
            Size s = Host.Settings.LastSize;
            Rectangle rc = Screen.GetBounds(p);

            // First check position value
            if (p.X > -10000 && p.Y > -10000)
            {
                // Restore last location
                if (rc.Contains(p) && s.Width > 0 && s.Height > 0)
                {
                    if (p.X < 0)
                    {
                        p.X = 0;
                    }
                    if (p.Y < 0)
                    {
                        p.Y = 0;
                    }
                    Bounds = new Rectangle(p, s);
                }

                // Restore windowstate
                WindowState = FormWindowState.Normal;
            }

            // Restore the splitter distance
            int distance = Host.Settings.SplitterDistance;
            // A saved splitter distance below Panel1MinSize is ignored, and the designer's
            // distance stays.
            if (distance >= mainSplitContainer.Panel1MinSize)
            {
                mainSplitContainer.SplitterDistance = distance;
            }
        }

        #endregion
        #region Column Resizing Help Methods

        /// <summary>
        /// Setting a column width to -2 makes the list view size the column to fill the remaining
        /// width, or to fit its header. Reading Width back then gives the real pixel width, and one
        /// pixel is taken off it.
        /// </summary>
        private void ResizeListViewLastColumn(ListView lv)
        {
            lv.Columns[lv.Columns.Count - 1].Width = -2;
            lv.Columns[lv.Columns.Count - 1].Width -= 1;
        }

        /// <summary>
        /// Each column from startCol up to, but not including, the last is measured twice, once by
        /// header and once by content, and keeps the wider width. A header of 60 with content of 40
        /// keeps 60; a header of 60 with content of 150 keeps 150. The last column is then
        /// stretched to fill the view.
        /// </summary>
        private void AutoResizeListViewColumns(ListView lv, int startCol = 0)
        {
            for (int i = startCol; i < lv.Columns.Count - 1; i++)
            {
                ColumnHeader col = lv.Columns[i];
                col.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                int headerWidth = col.Width;
                col.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                if (col.Width < headerWidth)
                {
                    col.Width = headerWidth;
                }
            }
            ResizeListViewLastColumn(lv);
        }

        #endregion
    }
}
