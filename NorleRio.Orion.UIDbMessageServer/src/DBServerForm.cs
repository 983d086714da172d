/*
 * Hosts the database message server module as a window. Load binds the host's printer manager,
 * builds the printer grid, creates the server, reads its settings from the server folder and
 * initializes it with them. Shown may open the settings dialog, then starts the timer and can
 * start the server automatically. Each timer tick polls every monitored printer for status and
 * preview bitmaps. Grid selection drives the buttons and context menus that start or stop
 * monitors, refresh, send, export and clear messages. Closing saves the grid sort, removes
 * monitors and stops and cleans up the server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using C1.Win.C1FlexGrid;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class DBServerForm : OrionFormBase, IServerModule
    {
        #region Fields

        /// <summary>
        /// Filled from Host.PrinterManagerInstance on Load, but only while still null, so a value
        /// set earlier is kept.
        /// </summary>
        PrinterManager _printerManager = null;

        /// <summary>
        /// Set on Load from GetDBServerLocation and used as the folder from which
        /// LoadDatabaseServerSetting reads _setting.
        /// </summary>
        string _serverFolder;
        /// <summary>
        /// The double-click preview path is built by plain string concatenation with this value, so
        /// any separator must already be part of it.
        /// </summary>
        string _tempFolder;
        /// <summary>
        /// Loaded on Load and replaced through the settings dialog. A null DataSource makes Shown
        /// open that dialog. The timer multiplies StatusUpdateInterval and
        /// PrintBitmapUpdateInterval by 1000, so both are in seconds.
        /// </summary>
        DatabaseServerSetting _setting;
        /// <summary>
        /// Created in InitializeDatabaseServer before Initialize is called on Load.
        /// ApplyLanguageChangeInternal and the closing handlers call it directly, so it must exist
        /// by then.
        /// </summary>
        DatabaseServer _databaseServer;

        /// <summary>
        /// Rebuilt as an empty list on every Load, so monitor data never carries over from an
        /// earlier load.
        /// </summary>
        List<PrinterMonitorData> _printerMonitorDataList = null;

        /// <summary>
        /// Three placeholders joined with no separator. For example, "C:\tmp\", "ABC" and "bmp"
        /// give "C:\tmp\ABC_preview.bmp".
        /// </summary>
        const string PREVIEW_FILENAME_FORMAT = "{0}{1}_preview.{2}";
        /// <summary>
        /// The picture box whose bitmap menu was opened last. It is set on right-click and cleared
        /// after a save or print, even when either is cancelled.
        /// </summary>
        PictureBox _currentBitmapPictureBox = null;
        int _contextTabPageIndex = 0;

        /// <summary>
        /// Set once a close has been accepted. serverTimer_Tick then calls CloseForm instead of
        /// polling printers.
        /// </summary>
        bool _formClosing = false;
        /// <summary>
        /// When true, a user close skips the confirmation prompt even while the server runs.
        /// </summary>
        bool _programmaticallyClose = false;
        /// <summary>
        /// Passed back to the connection panel's EnableConnectionInitializeErrorMessage in
        /// FormClosed. It defaults to true.
        /// </summary>
        bool _oldConnInitErrorStatus = true;

        IList<string> _lastSelectedDataIds = null;
        string _lastDataIdToPrint = string.Empty;
        PrinterMessagesOperationEnum _lastPrinterMessageOperation = PrinterMessagesOperationEnum.KeepAndOverwrite;

        object _printerMonitorDataLock = new object();
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button startServerButton;
        private System.Windows.Forms.Button stopServerButton;
        private RichTextBox50W serverLogRichTextBox;
        private System.Windows.Forms.SplitContainer serverSplitContainer;
        private System.Windows.Forms.TabControl printerTabControl;
        private System.Windows.Forms.TabPage printersTabPage;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Button serverSettingsButton;
        private System.Windows.Forms.StatusStrip serverStatusStrip;
        private System.Windows.Forms.TableLayoutPanel printersTableLayoutPanel;
        private C1FlexGrid printersFlexGrid;
        private System.Windows.Forms.Button dataIdMessageMapButton;
        private System.Windows.Forms.Timer serverTimer;
        private System.Windows.Forms.ContextMenuStrip printerContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem startMonitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopMonitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator separatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMessageToPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshPrintStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshPrintBitmapToolStripMenuItem;
        private System.Windows.Forms.ImageList printerStatusImageList;
        private System.Windows.Forms.ImageList printerOperationImageList;
        private System.Windows.Forms.ToolStripStatusLabel statusToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel messageCountToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel serverStatusToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel datetimeToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel serverIdToolStripStatusLabel;
        private System.Windows.Forms.TableLayoutPanel serverLogTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel serverOperationTableLayoutPanel;
        private System.Windows.Forms.Label serverStatusLabel;
        private System.Windows.Forms.Button sendMessageButton;
        private System.Windows.Forms.ContextMenuStrip tabPageContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem stopMonitor2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshPrintStatus2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshPrintBitmap2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMessageToPrinter2ToolStripMenuItem;
        private System.Windows.Forms.Button clearPrinterMessagesButton;
        private System.Windows.Forms.ToolStripMenuItem clearPrinterMessagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearPrinterMessages2ToolStripMenuItem;
        private System.Windows.Forms.Button startMonitorPrinterButton;
        private System.Windows.Forms.Button stopMonitorPrinterButton;
        private System.Windows.Forms.ContextMenuStrip bitmapContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem saveBitmapToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printBitmapToolStripMenuItem;
        private SimpleSplitButton exportMessageButton;
        private System.Windows.Forms.ToolStripMenuItem exportMessageToUSBStickToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exportMessageToUSBStick2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator2ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip exportMessageContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem exportToUSBStickToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToShareFolderToolStripMenuItem;
        private System.Windows.Forms.Button jobFileWatcherButton;

        #endregion

        #region Constructor

        /// <summary>
        /// Only creates the designer controls. Printer manager, lists, server and settings stay
        /// null until Load runs.
        /// </summary>
        public DBServerForm()
        {
            InitializeComponent();
        }

        #endregion

        #region IServerModule Implementation

        /// <summary>
        /// Raised with null event args, ModuleLoaded first thing in Load and ModuleUnloaded last
        /// thing in FormClosed.
        /// </summary>
        public event EventHandler ModuleLoaded;
        public event EventHandler ModuleUnloaded;

        /// <summary>
        /// The host unloads the module through CloseForm, the same call the timer makes once a
        /// close has been accepted.
        /// </summary>
        public void Unload()
        {
            CloseForm();
        }

        #endregion

        #region OrionFormBase Abstract Method

        /// <summary>
        /// Refreshes grid header captions, resource texts and right-to-left layout for the form and
        /// its components, then updates the server's culture. This dereferences _databaseServer, so
        /// it assumes Load has already run.
        /// </summary>
        protected override void ApplyLanguageChangeInternal(System.ComponentModel.ComponentResourceManager rm)
        {
            InitializePrinterListHeaderCaptions();
            GeneralUtility.ApplyLangugageResourceForFormComponents(components.Components, rm);
            OrionFormBase.ApplyRightToLeftLayoutForForm(this);
            OrionFormBase.ApplyRightToLeftLayoutForComponents(components.Components);

            _databaseServer.UpdateCultureInfo();
        }

        #endregion

        #region Form Event Handlers

        private void DBServerForm_Load(object sender, EventArgs e)
        {
            // Raised before any initialization, so handlers see the form with its lists still
            // unset.
            if (ModuleLoaded != null) ModuleLoaded(this, null);

            // Binding to Host.PrinterManager based on current database location setting
            if (_printerManager == null) _printerManager = Host.PrinterManagerInstance;

            // Initializing the printer monitor data list
            _printerMonitorDataList = new List<PrinterMonitorData>();

            // Clears the log box so each load starts with an empty log.
            serverLogRichTextBox.Clear();

            // The grid is set up before LoadPrinterItems fills it with rows.
            InitializePrinterListView();

            // Instantiate Database Server instance and Initialzing
            InitializeDatabaseServer();

            // Retrieving the list of printers being imported or monitored by current database server setting
            LoadPrinterItems();                      
            
            // Loading Database server setting
            _serverFolder = GetDBServerLocation();
            // The temp folder is later used for double-click bitmap previews.
            _tempFolder = Host.GetTempFolder();
            // _setting is passed by ref so the loader can replace it. It must be filled before the
            // Initialize call on the next line.
            LoadDatabaseServerSetting(_serverFolder, ref _setting);

            // Initializes the server with the settings just loaded and the host log folder.
            // Nothing starts here; starting happens in Shown or through the buttons.
            _databaseServer.Initialize(_setting, Host.LogFolder);            

            // Turn On/Off the visibility of specific controls based on current software settings
            exportMessageButton.Visible =
                exportMessageToUSBStickToolStripMenuItem.Visible = exportMessageToUSBStick2ToolStripMenuItem.Visible = Host.Settings.EnableDBServerExportToUSB;

            // Updating the Database server controls and startup/shutdown status based
            UpdateControlStatus();

            // Update datetime of the application status bar
            UpdateStatusBar_Datetime();

            // Setting the MenuStrip object to help render of SplitButton in skinning mode
            exportMessageButton.SetMenuStrip(exportMessageContextMenuStrip);
        }

        /// <summary>
        /// Runs after Load, so _setting is available. The settings dialog opens before the timer
        /// starts and before any automatic start.
        /// </summary>
        private void DBServerForm_Shown(object sender, EventArgs e)
        {
            // DB database and message server configuration setting
            if (_setting.DataSource == null)
            {
                // start the server-database setting dialog if not yet define
                serverSettingsButton_Click(this, e);
            }

            // Start server statue monitor
            serverTimer.Enabled = true;

            // Start the Message DB Server if the command lien paramter was so required.
            if (Host.CommandLineStartDBMessageServer || Host.Settings.AutoStartDBServer)
            {
                // Starts when either the command-line switch or the AutoStartDBServer setting asks
                // for it.
                StartDBServer();
            }
        }

        /// <summary>
        /// Minimizing hides the window entirely instead of leaving it minimized.
        /// </summary>
        private void DBServerForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {                
                Visible = false;
            }            
        }

        private void DBServerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close that was not requested programmatically, made while the server
            // runs, asks for confirmation. Every other close reason passes straight through.
            if ((e.CloseReason == CloseReason.UserClosing && !_programmaticallyClose)
                && _databaseServer.IsRunning())
            {
                bool bolClose = GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBSERVER_PROMPT_CLOSEDBSERVER"), false, null);
                if (!bolClose)
                {
                    // Cancelling leaves the timer and the closing flag untouched, so the form
                    // keeps working.
                    e.Cancel = true;
                    return;
                }
            }

            // The timer stops as soon as a close is accepted, before FormClosed tears down
            // monitors and the server.
            serverTimer.Enabled = false;
            _formClosing = true;
        }

        private void DBServerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The sort is saved as a 1-based column index, negated when descending, so column 0
            // still carries a sign. For example, index 2 descending is saved as -3. Nothing is
            // saved when the grid is unsorted.
            int sortValue;
            if (printersFlexGrid.SortColumn != null)
            {
                sortValue = printersFlexGrid.SortColumn.Index + 1;
                if (printersFlexGrid.SortDefinition.Contains("Descending"))
                {
                    sortValue = -sortValue;
                }
                Host.Settings.SetFormListViewSortColumn(Name, printersFlexGrid.Name, sortValue);
            }

            // Remove all monitoring printers before unloadign the db server module
            RemoveAllPrinterMonitors();

            // Stops the server first, then runs CleanupDatabaseServer, restores the
            // connection-panel error flag and calls the server's own Cleanup.
            StopDBServer(false);
            CleanupDatabaseServer();
            Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(_oldConnInitErrorStatus);

            _databaseServer.Cleanup();
            // Clears the static last setting, so anything reading it after this form closes gets
            // null.
            DatabaseServerSetting.LastDatabaseServerSetting = null;

            if (ModuleUnloaded != null) ModuleUnloaded(this, null);
        }

        #endregion

        #region Timer Event Handler

        /// <summary>
        /// The status bar clock updates on every tick, even during a pending close.
        /// </summary>
        private void serverTimer_Tick(object sender, EventArgs e)
        {
            // Runs ahead of the closing check so the time stays current to the end.
            UpdateStatusBar_Datetime();

            if (_formClosing)
            {
                CloseForm();
                return;
            }

            // With no monitored printers, the tick does nothing beyond the clock.
            IList<PrinterModel> monitoredPrnList = GetMonitoredPrinters();
            if (monitoredPrnList.Count == 0) return;

            // Updating Monitor Data for Printer Status
            foreach (PrinterModel prn in monitoredPrnList)
            {
                // Updating status bitmap for printer monitored by Message Server and any
                // other OADProPC or PrinterConfig which uses the same printer setting                
                UpdatePrintStatusDataUI(prn);

                // Don't update print status counter data continuously and exclude
                // the updates initiated by OADProPC and PrinterConfig
                ReloadPrintStatusData(prn, _setting.StatusUpdateInterval * 1000, true);
            }

            // Reload the print bitmap data for the selected printer
            // this is necessary if the print sample bitmap was update continously
            // otherwise the print bitmap is not supposed to be updated
            // except the software was freshly started and there are any pending printing 
            if (_setting.AutoUpdatePrintBitmap && _setting.PrintBitmapUpdateInterval > 0)
            {
                // Bitmaps reload only when AutoUpdatePrintBitmap is on and the interval is
                // positive. An interval of 3 gives 3000 ms, mirroring the status interval above.
                foreach (PrinterModel prn in monitoredPrnList)
                {
                    ReloadPrintBitmapData(prn, _setting.PrintBitmapUpdateInterval * 1000);
                }
            }
        }

        #endregion

        #region Server Log Control Event Handler

        /// <summary>
        /// After a resize, focuses the log and puts the caret at the end so the newest entries stay
        /// in view.
        /// </summary>
        private void serverLogRichTextBox_Resize(object sender, EventArgs e)
        {
            serverLogRichTextBox.Focus();
            serverLogRichTextBox.Select(serverLogRichTextBox.TextLength, 0);
            serverLogRichTextBox.ScrollToCaret();
        }

        #endregion

        #region Server Button Handlers

        private void startServerButton_Click(object sender, EventArgs e)
        {
            StartDBServer();
        }

        private void stopServerButton_Click(object sender, EventArgs e)
        {
            StopDBServer(true);
        }

        /// <summary>
        /// Also called from Shown when no data source is configured.
        /// </summary>
        private void serverSettingsButton_Click(object sender, EventArgs e)
        {
            // Server settings                                       
            if (ModifyDatabaseServerSetting(ref _setting))
            {
                // The file is written and the server restarted only when
                // ModifyDatabaseServerSetting returns true.
                _setting.SaveDatabaseServerSettingFile();

                // restart the DB server to activate new setting
                RestartDBServer();
            }
        }

        private void dataIdMessageMapButton_Click(object sender, EventArgs e)
        {            
            // The server restarts only when the mapping dialog reports a change.
            if (ModifyDataIDMessageMapping())
            {
                // restart the DB server to activate new setting
                RestartDBServer();
            }
        }
        
        /// <summary>
        /// Edits the job-file-watcher list stored in the file named by the current settings. After
        /// OK, only the watcher part of a running server is restarted. Errors are shown and not
        /// rethrown.
        /// </summary>
        private void jobFileWatcherButton_Click(object sender, EventArgs e)
        {
            using (JFWListForm frm = new JFWListForm())
            {
                string jfwFile = _setting.GetJobFileWatcherSettingFile();
                frm.Initialize(jfwFile);

                // A stopped server is left alone and only picks up the edited file when it starts.
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    if (_databaseServer.IsRunning())
                    {
                        try
                        {
                            _databaseServer.StopJFWServer();
                            _databaseServer.StartJFWServer();
                        }
                        catch (Exception exp)
                        {
                            GeneralUtility.ShowError(this, exp.Message);
                        }
                    }
                }
            }
        }

        private void startMonitorPrinterButton_Click(object sender, EventArgs e)
        {
            // The buttons reuse the context-menu handlers, so both act on the current grid
            // selection.
            startMonitorToolStripMenuItem_Click(sender, e);
        }

        private void stopMonitorPrinterButton_Click(object sender, EventArgs e)
        {
            stopMonitorToolStripMenuItem_Click(sender, e);
        }

        private void sendMessageButton_Click(object sender, EventArgs e)
        {
            SendMessages(null);
        }

        private void exportMessageButton_Click(object sender, EventArgs e)
        {
            ExportMessages(null, Host.Settings.MessageExportMode);
        }

        private void clearPrinterMessagesButton_Click(object sender, EventArgs e)
        {
            ClearPrinterMessages(null);
        }

        #endregion

        #region TabPage Event Handlers

        /// <summary>
        /// Keeps the preview bitmap placed correctly when the tab page is resized.
        /// </summary>
        private void PrinterMonitorTabPage_ClientSizeChanged(object sender, EventArgs e)
        {
            TabPage tp = sender as TabPage;
            if (tp != null) RepositionTabPagePrintBitmap(tp);
        }

        #endregion

        #region ServerStatusStrip Event Handlers

        /// <summary>
        /// Browsing the server folder needs Shift held together with a right-click on the server ID
        /// label.
        /// </summary>
        private void serverIdToolStripStatusLabel_MouseUp(object sender, MouseEventArgs e)
        {
            if (Host.IsShiftKeyPressed() && e.Button == MouseButtons.Right)
            {
                // Open specific DB server folder
                BrowseServerFolder();
            }
        }

        #endregion

        #region Printer List FlexGrid Event Handlers

        /// <summary>
        /// Every selection change re-evaluates which printer buttons are enabled.
        /// </summary>
        private void printersFlexGrid_AfterSelChange(object sender, RangeEventArgs e)
        {
            UpdatePrinterButtonStatus();
        }

        private void printersFlexGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Row 0 is the header, so only data rows open the menu.
                HitTestInfo hti = printersFlexGrid.HitTest(e.X, e.Y);
                if (hti.Row > 0)
                {
                    // Clicking an unselected row selects it first, so the menu acts on that row.
                    // Clicking inside an existing selection keeps the whole selection.
                    if (printersFlexGrid.Rows[hti.Row].Selected == false)
                    {
                        printersFlexGrid.Select(hti.Row, hti.Column);
                    }
                    printerContextMenuStrip.Show(printersFlexGrid, e.X, e.Y);
                }
            }
        }

        #endregion

        #region Printer Monitor ContextMenuStrip Event Handlers

        /// <summary>
        /// Walks the grid from row 1, skipping the header, group node rows, unselected rows and
        /// rows without a PrinterModel in UserData. Results follow grid order and are empty when
        /// nothing matches.
        /// </summary>
        IList<PrinterModel> GetSelectedPrinters()
        {
            IList<PrinterModel> prnList = new List<PrinterModel>();

            for (int index = 1; index < printersFlexGrid.Rows.Count; index++)
            {
                if (printersFlexGrid.Rows[index].IsNode
                    || printersFlexGrid.Rows[index].Selected == false) continue;
                PrinterModel prn = printersFlexGrid.Rows[index].UserData as PrinterModel;
                if (prn != null) prnList.Add(prn);
            }

            return prnList;
        }

        /// <summary>
        /// A mixed selection enables both start and stop. For example, one monitored and one
        /// unmonitored printer enables both items. Refresh items need at least one monitored
        /// printer. Clear, send and export need only a non-empty selection.
        /// </summary>
        private void printerContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            bool hasMonitoredPrn = false, hasUnmonitoredPrn = false;

            IList<PrinterModel> monitoredPrnList = GetSelectedPrinters();
            foreach (PrinterModel prn in monitoredPrnList)
            {
                if (IsPrinterMonitored(prn)) hasMonitoredPrn = true;
                else hasUnmonitoredPrn = true;
            }

            startMonitorToolStripMenuItem.Enabled = monitoredPrnList.Count > 0 ? hasUnmonitoredPrn : false;
            stopMonitorToolStripMenuItem.Enabled = monitoredPrnList.Count > 0 ? hasMonitoredPrn : false;
            refreshPrintStatusToolStripMenuItem.Enabled = monitoredPrnList.Count > 0 ? hasMonitoredPrn : false;
            refreshPrintBitmapToolStripMenuItem.Enabled = monitoredPrnList.Count > 0 ? hasMonitoredPrn : false;

            clearPrinterMessagesToolStripMenuItem.Enabled = monitoredPrnList.Count > 0;
            sendMessageToPrinterToolStripMenuItem.Enabled = monitoredPrnList.Count > 0;

            exportMessageToUSBStickToolStripMenuItem.Enabled = monitoredPrnList.Count > 0;
        }

        private void startMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset only after all processing, including any caught exception.
            this.Cursor = Cursors.WaitCursor;

            // Get selected printer list
            IList<PrinterModel> prnList = GetSelectedPrinters();
            StringBuilder warningMsg = new StringBuilder(); int noAddedPrinters = 0, skippedOfflinePrn = 0;

            if (prnList.Count > 0)
            {
                try
                {
                    // Printer IP addresses are refreshed once before the loop, so the online
                    // checks below see current addresses.
                    _printerManager.UpdateOnlinePrintersIPAddress(-1, true, CommunicationTimeout.MulticastTimeout);

                    // Add printer monitor to each one
                    foreach (PrinterModel prn in prnList)
                    {
                        // Starting a new printer monitor for printer if not already monitored
                        if (!IsPrinterMonitored(prn))
                        {
                            // Starting a new printer monitor for printer if the printer is online.
                            if (PrinterDetector.IsPrinterOnline(prn.SerialNo))
                            {
                                // The bitmap reload with interval 0 runs for every online printer,
                                // whatever AddPrinterMonitor returns.
                                if (AddPrinterMonitor(prn)) noAddedPrinters++;

                                // Always update the bitmap of the newly added printer
                                ReloadPrintBitmapData(prn, 0);
                            }
                            else
                            {
                                // Offline printers are listed one per line, each prefixed with "*
                                // ", for the warning after the loop.
                                skippedOfflinePrn++;
                                if (warningMsg.Length > 0) warningMsg.Append("\n");
                                warningMsg.Append("* " + prn.DisplayInfoName);
                            }
                        }
                    }

                    // Zero added and zero skipped means every selected printer was already
                    // monitored. For example, two selected and both monitored gives 0 + 0.
                    if (noAddedPrinters + skippedOfflinePrn == 0)
                    {
                        // That means all printers are already monitored
                        GeneralUtility.ShowInformation(this, "Selected printer(s) already under monitored.");
                    }
                }
                catch (Exception exp)
                {
                    // An exception stops the loop, so the remaining printers are not processed.
                    // Offline entries already gathered are still warned about below.
                    GeneralUtility.ShowError(this, exp.Message);
                }
            }
            else
            {
                GeneralUtility.ShowError(this, "No printer selected.");
            }

            this.Cursor = Cursors.Default;

            UpdatePrinterButtonStatus();

            if (warningMsg.Length > 0)
            {
                // The offline warning appears after the cursor is reset and the buttons are
                // updated.
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("DBSERVER_WARNING_SKIPOFFLINEPRINTERS", warningMsg.ToString()));
            }
        }

        /// <summary>
        /// Calls RemovePrinterMonitor for every selected printer, monitored or not.
        /// </summary>
        private void stopMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Get selected printer list
            IList<PrinterModel> prnList = GetSelectedPrinters();
            foreach (PrinterModel prn in prnList)
            {
                RemovePrinterMonitor(prn, false, true);
            }

            UpdatePrinterButtonStatus();
        }

        /// <summary>
        /// Returns true only when the adapter list is non-null and non-empty. Any exception gives
        /// false, and the error is shown only when promptError is set.
        /// </summary>
        public static bool IsNICAvailable(IWin32Window parent, bool promptError)
        {
            bool isNACIntfcAvail = false;
            try
            {
                IList<NetworkInterface> nicList = PrinterDetector.GetNICAdapters(string.Empty, true);
                isNACIntfcAvail = nicList != null && nicList.Count > 0;
            }
            catch (Exception exp)
            {
                if (promptError) GeneralUtility.ShowError(parent, exp.Message);
            }

            return isNACIntfcAvail;
        }
        
        /// <summary>
        /// With no network adapter, the refresh stops here, after the adapter check has shown any
        /// error it hit.
        /// </summary>
        private void refreshPrintStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isNetworkInterfacesAvailable = IsNICAvailable(this, true);
            if (!isNetworkInterfacesAvailable) return;

            // Get selected printer list
            IList<PrinterModel> prnList = GetSelectedPrinters();
            foreach (PrinterModel prn in prnList)
            {
                if (IsPrinterMonitored(prn))
                {
                    // Passes interval 0, where the timer passes the configured interval in
                    // milliseconds. Unmonitored selected printers are skipped.
                    ReloadPrintStatusData(prn, 0, false);
                }
            }
        }

        private void refreshPrintBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            // Get selected printer list
            IList<PrinterModel> prnList = GetSelectedPrinters();
            foreach (PrinterModel prn in prnList)
            {
                if (IsPrinterMonitored(prn))
                {
                    // Unlike the status refresh, this does not check for network adapters first.
                    ReloadPrintBitmapData(prn, 0);
                }
            }
        }

        private void clearPrinterMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearPrinterMessagesButton_Click(sender, e);
        }

        private void sendMessageToPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendMessageButton_Click(sender, e);
        }

        private void exportMessageToUSBStickToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exportMessageButton_Click(sender, e);
        }

        #endregion

        #region Printer Bitmap Context Menu Event Handlers

        /// <summary>
        /// Remembers which preview was right-clicked so the bitmap menu items act on it.
        /// </summary>
        private void bitmapPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                PictureBox pb = sender as PictureBox;
                if (pb != null)
                {
                    _currentBitmapPictureBox = pb;
                    bitmapContextMenuStrip.Show(pb, e.X, e.Y); 
                }
            }
        }

        /// <summary>
        /// Expects the picture box's grandparent to be a TabPage whose Tag holds
        /// PrinterMonitorData. Any mismatch or exception, or no printing message, gives an empty
        /// string.
        /// </summary>
        private string GetMessageNameForPictureBox(PictureBox pictureBox)
        {
            string msgName = string.Empty;
            try
            {
                TabPage tp = pictureBox.Parent.Parent as TabPage;
                PrinterMonitorData monitorData = tp.Tag as PrinterMonitorData;
                if (monitorData != null && !string.IsNullOrEmpty(monitorData.PrintingMessage))
                {
                    msgName = monitorData.PrintingMessage;
                }
            }
            catch { }

            return msgName;
        }

        /// <summary>
        /// Writes the image to the temp folder as GUID plus message name plus ".bmp" and opens it
        /// through the shell. Every failure is swallowed silently.
        /// </summary>
        private void bitmapPictureBox_DoubleClick(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (pb != null)
            {
                try
                {
                    string msgName = GetMessageNameForPictureBox(pb);
                    string filename = _tempFolder + GeneralUtility.GenerateGUID() + msgName + ".bmp";
                    FileIOUtility.SaveBitmapFile(pb.Image, filename, System.Drawing.Imaging.ImageFormat.Bmp);
                    System.Diagnostics.Process.Start(filename);
                }
                catch { }
            }            
        }

        private void bitmapContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Both items are enabled only when a picture box was recorded and it holds an image.
            saveBitmapToFileToolStripMenuItem.Enabled = printBitmapToolStripMenuItem.Enabled = 
                _currentBitmapPictureBox != null && _currentBitmapPictureBox.Image != null;
        }

        /// <summary>
        /// The message name is offered as the default file name.
        /// </summary>
        private void saveBitmapToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Get bitmap
            if (_currentBitmapPictureBox != null)
            {
                Image bitmap = _currentBitmapPictureBox.Image;
                if (bitmap != null)
                {
                    string filter = ThisUtils.GetResourceString("DBSERVER_SAVEBITMAPFILE_FILTER");
                    string title = ThisUtils.GetResourceString("DBSERVER_SAVEBITMAPFILE_TITLE");
                    string defaultFilename = GetMessageNameForPictureBox(_currentBitmapPictureBox);
                    
                    string filename = FileIOUtility.SaveAsFileDialog(this, filter, null, defaultFilename, ".bmp", title);
                    if (!string.IsNullOrEmpty(filename))
                    {
                        // The format comes from the extension, compared without case: ".jpg" gives
                        // Jpeg, ".png" gives Png, and anything else, ".jpeg" included, gives Bmp.
                        // For example, "label.PNG" is saved as Png.
                        ImageFormat imgFormat = ImageFormat.Bmp;
                        if (filename.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)) imgFormat = ImageFormat.Jpeg;
                        else if (filename.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) imgFormat = ImageFormat.Png;
                        FileIOUtility.SaveBitmapFile(bitmap, filename, imgFormat);
                    }
                }
            }

            // Cleared whether the dialog was cancelled or not, so the next menu opening needs a
            // fresh right-click.
            _currentBitmapPictureBox = null;
        }

        /// <summary>
        /// Prints the remembered preview through printBitmapFunction after the user confirms the
        /// print dialog.
        /// </summary>
        private void printBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Get bitmap
            if (_currentBitmapPictureBox != null)
            {
                Image bitmap = _currentBitmapPictureBox.Image;
                if (bitmap != null)
                {
                    using (System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument())
                    {
                        using (PrintDialog print = new PrintDialog())
                        {
                            print.Document = pd;
                            if (print.ShowDialog(this) == DialogResult.OK)
                            {
                                // The page handler is attached only after the dialog returns OK,
                                // and the document is disposed once Print returns.
                                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printBitmapFunction);
                                // A wider-than-tall bitmap prints landscape. For example, 800×600
                                // is landscape and 600×800 is portrait.
                                pd.DefaultPageSettings.Landscape = bitmap.Width > bitmap.Height;
                                pd.Print();
                            }
                        }
                    }
                }
            }

            _currentBitmapPictureBox = null;
        }

        #endregion
    }
}
