/*
 * Runs an operator tablet window that lets the user pick a printer, connects to it, reflects the
 * printer's state in the UI, and routes barcode scans to printer actions. Load builds the UI with
 * the form disabled and takes the shared connection panels from Host. Shown then turns off the
 * panel's own initialize-error popups and calls SelectAndConnectToPrinter, which subscribes to
 * connection events and retries until the user stops. Printer state is kept in the _printerInfo
 * property list, which is shared by reference with the ink operation classes and the counter
 * tracker. A half-second timer refreshes status. Closing is refused unless it is programmatic, and
 * it is deferred while jobs are queued.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Microsoft.Win32;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.Communication;
using System.Diagnostics.CodeAnalysis;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class OperatorTabletForm : OrionFormBaseWithScanner
    {
        /// <summary>
        /// String.Format with "C:\\tmp\\" and "bmp" gives "C:\\tmp\\preview.bmp", because the first
        /// argument is prepended with no separator added.
        /// </summary>
        private const String PREVIEW_FILENAME_FORMAT = "{0}preview.{1}";

        #region printer property names
        // for GetPrinterInfo/SetPrinterInfo
        public const String PROP_SYSTEM_INFORMATION = "SystemInformation";
        /// <summary>
        /// Keys into _printerInfo, so a misspelled or renamed value silently reads back the default
        /// instead of failing.
        /// </summary>
        public const String PROP_PRINTHEAD_VERSION = "PrintheadVersion";
        public const String PROP_CIJ_VERSION = "CIJVersion";
        public const String PROP_PRINTER_NAME = "PrinterName";
        public const String PROP_PRINTING_MESSAGE = "PrintingMessage";
        public const String PROP_NET_IFTYPE = "IFType";
        public const String PROP_IP_ADDRESS = "IP";
        public const String PROP_TCP_PORT = "Port";
        public const String PROP_CIJ_RFID_CHIP_MODE = "RFIDMode";
        public const String PROP_PREVIEWBMP_OK = "PreviewOK";
        public const String PROP_PRINT_STATUS = "PrintStatus";
        public const String PROP_JETTING_STATUS = "JettingStatus";
        public const String PROP_PRODUCTION_COUNTER = "ProductionCounter";
        const String PROP_MANUAL_REPEAT_PRINT = "ManualRepeatPrint";
        const String PROP_REPEAT_TRIGGER = "RepeatTrigger";
        const String PROP_LOCAL_MESSAGE_FILE = "LocalMessageFile";
        const String PROP_IS_REPEATMODE_MESSAGE = "IsRepeatMode";
        const String PROP_IS_USERDATA_MESSAGE = "ContainsUserData";
        const String PROP_CIJ_RASTER_MODE = "RasterMode";
        /// <summary>
        /// The three "{0}" keys are formatted with an index, so index 2 gives "SubstrateWidth2",
        /// "Margin2" and "Jets2" as separate entries.
        /// </summary>
        const String PROP_SUBSTRATEWIDTH_BASE = "SubstrateWidth{0}";
        const String PROP_PRINTHEADMARGIN_BASE = "Margin{0}";
        const String PROP_PRINTHEADJETS_BASE = "Jets{0}";
        const String PROP_INK_LEVELS = "InkLevels";
        public const String PROP_PRINTER_TIME_OFFSET = "PrinterTimeOffset";
        const String PROP_PRINTER_TIME = "PrinterTime";
        const String PROP_REMOTE_MODE = "RemoteMode";
        const String PROP_HEAD_TEMPERATURE = "HeadTemperature";
        const String PROP_PRINTER_OPERATORMODE = "OpMode";
        const String PROP_PRINTER_SPITMODE = "SpitMode";

        // not stored into _printerInfo
        const String IMGKEY_CONNECTING = "connecting";
        const String IMGKEY_CONNECTED = "connected";
        const String IMGKEY_DISCONNECTED = "disconnected";
        const String IMGKEY_REQUESTING = "requesting";
        const String IMGKEY_REQUEST_INFO = "request_info";
        const String IMGKEY_REQUEST_ERROR = "request_error";
        #endregion

        #region private member vars
        /// <summary>
        /// Both panels are null until Load copies them from Host, so anything reached before Load
        /// must tolerate null.
        /// </summary>
        IPrinterConnectionPanel _connectionPanel = null;
        IPrintNodePanel _printNodePanel = null;
        PrinterModel _printer = null;
        String _tempFolder = null;

        /// <summary>
        /// Stays Cancel until something else assigns it, and callers can only read it through the
        /// property below.
        /// </summary>
        LogOutForm.LogOutUserSelectEnum _userLogoutSelection = LogOutForm.LogOutUserSelectEnum.Cancel;
        public LogOutForm.LogOutUserSelectEnum UserLogoutSelection
        {
            get { return _userLogoutSelection; }
        }
        /// <summary>
        /// Created in Load only when Host.Settings.OpModeTrackCounter is not None, and otherwise
        /// stays null, so every use must check it.
        /// </summary>
        OpModeCounterInfoModel _counterInfoTracking = null;
        /// <summary>
        /// Set from _printer.Heads just before each connection attempt, so it describes the most
        /// recently selected printer.
        /// </summary>
        int _connectedHeadCount = 0;

        /// <summary>
        /// One instance for the form's lifetime. Load passes this same object to the ink operation
        /// classes and the counter tracker, so ResetPrinterInfo clears what they see too.
        /// </summary>
        PropertyList _printerInfo = new PropertyList();
        List<PropertyList> _elementNameList = new List<PropertyList>();

        static TcpCommandEnum[] filterRequestCommands = new TcpCommandEnum[]
        {
            TcpCommandEnum.GetSystemInformation, TcpCommandEnum.GetPrintheadVersion, TcpCommandEnum.GetPrinterVersion, 
            TcpCommandEnum.GetPrintStatus, TcpCommandEnum.GetAlarms, TcpCommandEnum.GetNozzleVersion, 
            TcpCommandEnum.GetPrinterInformation,TcpCommandEnum.GetPrinterInformationEx, TcpCommandEnum.GetPrinterTemperature, 
            TcpCommandEnum.ClearScreen, 
            // alarm log button
            TcpCommandEnum.ListErrors, TcpCommandEnum.UploadErrors, 
            TcpCommandEnum.GetMessageName, 
        };

        static TcpCommandEnum[] filterRequestCompleteCommands = new TcpCommandEnum[]
        {
            TcpCommandEnum.UploadDatetimeToPrinter, TcpCommandEnum.SendMessageData, 
            TcpCommandEnum.Download, TcpCommandEnum.BackupErrors, 
        };

        EventHandler<DataEventArgs> _dataEventHandler;

        /// <summary>
        /// Reset together with _printerInfo and the job queue whenever printer info is reset.
        /// </summary>
        PrinterAlarmData _alarmData = new PrinterAlarmData();

        IList<MessageModel.MessageFileInfo> _messageFileList = null;
        List<C1.Win.C1Gauge.C1Gauge> _inkLevelGauges = new List<C1.Win.C1Gauge.C1Gauge>();
        List<Label> _headTemperatureLabels = new List<Label>();
        InkLevelGaugeManager _inkLevelGaugeManager = null;

        object _hostRibbon = null;
        /// <summary>
        /// Presets go from 25% to 200% in steps of 25, eight entries in all.
        /// </summary>
        float _zoomStep = 0.05f;
        String[] _preDefinedZoomFactors = new String[] { "25%", "50%", "75%", "100%", "125%", "150%", "175%", "200%" };

        /// <summary>
        /// Cleared by ResetPrinterInfo. While it holds any job, FormClosing cancels the close and
        /// asks the pending jobs to stop instead.
        /// </summary>
        List<PrinterConnectionModel.PrinterJob> _jobQuene = new List<PrinterConnectionModel.PrinterJob>();
        /// <summary>
        /// These three values are the starting state. ResetPrinterInfo and a confirmed retry in
        /// ShowConnectionLostErrorAndPromptToRetry restore exactly these sentinels.
        /// </summary>
        DateTime _lastReloadPrintStatusTime = DateTime.MinValue;
        DateTime _lastConnectFailureTime = DateTime.MaxValue;
        DateTime _lastReloadProductionCounter = DateTime.MinValue;

        /// <summary>
        /// Comes from SetLastConnectedPrinter before Shown, is cleared when a connection fails, and
        /// is replaced by the new printer when one succeeds.
        /// </summary>
        PrinterModel _lastConnectedPrinter = null;
        /// <summary>
        /// When true and a printer is given, Shown connects straight to it without the selector
        /// dialog.
        /// </summary>
        bool _quickConnect = false;
        /// <summary>
        /// Set only at the end of Shown, so the size handlers do nothing while the first connection
        /// dialog runs.
        /// </summary>
        bool _formInitialized = false;

        /// <summary>
        /// Starts as -1 cast to the enum. unchecked lets the negative constant convert even if the
        /// enum has an unsigned underlying type.
        /// </summary>
        PrinterOperatorModeEnum _originalOperatorMode = unchecked((PrinterOperatorModeEnum)(-1));

        /// <summary>
        /// Holds the connection panel's setting from before Shown switched it off, and FormClosed
        /// puts it back.
        /// </summary>
        Boolean _oldConnInitErrorStatus = true;
        /// <summary>
        /// Cleared at the start of every FormClosing and set only when the close is deferred
        /// because jobs are still queued.
        /// </summary>
        Boolean _formClosing = false;
        /// <summary>
        /// Re-entrancy guard that keeps the initialize-error handler from stacking a second modal
        /// prompt while one is showing.
        /// </summary>
        Boolean _initializeErrorMessageOnScreen = false;

        /// <summary>
        /// Counts halfSecondTimer ticks. The printer time and alarm refresh runs on even counts, so
        /// it runs on every second tick.
        /// </summary>
        int _timerTickCount = 0;
        private Font nonEnglishFont = null;
        int _lastClickedColumn = int.MaxValue;
        bool _syncDatetime = false;

        // ProductionCounter==0 for printing 1st timer 
        // the printer may retry printing, 
        // for the 1st timer printing, the printer may retry printing
        // => check prodCounter to prevent reset prodCounter to 1
        int _prodCounterForLastReadCounters = -1;
        bool _needAdjustZoomFactor = false;
        int _printPreviewImageCount = 0;

        #region Manual Repeat Mode for Print Counter Item Event
        string _downloadedPrintingMessage = null;
        bool _repeatMode = false;
        bool _containsUserData = false;
        int[] _substrateWidths = null;
        int[] _printheadMargins = null;
        int[] _printheadJets = null;
        /// <summary>
        /// Same -1 sentinel pattern as _originalOperatorMode, which needs unchecked for the same
        /// reason.
        /// </summary>
        MessageModel.PrinterData.RasterModeEnum _rasterMode = unchecked((MessageModel.PrinterData.RasterModeEnum)(-1));
        #endregion

        /// <summary>
        /// 1f is 100%. The 25% preset corresponds to 0.25f.
        /// </summary>
        float _previewZoomFactor = 1f;
        #endregion

        #region controls
        private System.ComponentModel.IContainer components = null;
        private Button startPrintButton;
        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel buttonTableLayoutPanel;
        private Panel tabButtonPanel;
        private RadioButton homeRadioButton;
        private RadioButton messageRadioButton;
        private RadioButton settingRadioButton;
        private Panel commonButtonPanel;
        private Button logoutButton;
        private ImageList settingImageList;
        private WizardPageTabControl mainTabControl;
        private TabPage homeTabPage;
        private TableLayoutPanel homeTableLayoutPanel;
        private TabPage messageTabPage;
        private TabPage settingTabPage;
        private MouseWheelPanel previewPanel;
        private TableLayoutPanel messageInfoButtonTableLayoutPanel;
        private Label prodCounterLabel;
        private Label messageLabel;
        private Panel inkLevelPanel;
        private TableLayoutPanel messageTableLayoutPanel;
        private ListView messageListView;
        private ColumnHeader FileName;
        private ColumnHeader UpdateTime;
        private ColumnHeader FileSize;
        private TableLayoutPanel messageButtonsTableLayoutPanel;
        private Button exportMessageButton;
        private Button importMessageButton;
        private Button previewMessageButton;
        private Button printMessageButton;
        private ListView settingListView;
        private Button refreshButton;
        private ImageList messageImageList;
        private System.Windows.Forms.Timer mainTimer;
        private Button stopPrintButton;
        private PictureBox previewPictureBox;
        private ImageList printerStatusImageList;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel communicationInfoToolStripStatusLabel;
        private ToolStripStatusLabel datetimeToolStripStatusLabel;
        private ToolStripStatusLabel printingToolStripStatusLabel;
        private Panel zoomPanel;
        private ComboBox zoomFactorComboBox;
        private Button zoomOutButton;
        private Button zoom100Button;
        private Button zoomInButton;
        private ToolStripStatusLabel printerStatusToolStripStatusLabel;
        private ToolStripStatusLabel communicationStatusToolStripStatusLabel;
        private Button userDataButton;
        private Button startRepeatButton;
        private Button stopRepeatButton;
        private Button zoomFitButton;
        private Button selectPrinterButton;
        private ToolStripStatusLabel networkToolStripStatusLabel;
        private CheckBox substrateSizeCheckBox;
        private ToolStripStatusLabel printerSNStripStatusLabel;
        private ToolStripDropDownButton languageDropDownButton;
        private Label printerInfoLabel;
        private TextBox filterTextBox;
        private TableLayoutPanel filterTableLayoutPanel;
        private Label filterLabel;
        private TableLayoutPanel messageInfoTableLayoutPanel;
        private Panel printButtonPanel;
        private Panel jettingButtonPanel;
        private Button startJettingButton;
        private Button stopJettingButton;
        private Button alarmLogButton;
        private ContextMenuStrip previewContextMenuStrip;
        private ToolStripMenuItem saveBitmapToolStripMenuItem;
        private ToolStripMenuItem printBitmapToolStripMenuItem;
        private Button updateConfigButton;
        private System.Windows.Forms.Timer halfSecondTimer;
        private ToolStripSplitButton confirmOnFixToolStripSplitButton;
        private Button deleteMessageButton;
        private ToolStripStatusLabel operatorModeToolStripStatusLabel;
        private Button counterInfoButton;
        private ToolStripStatusLabel spitModeToolStripStatusLabel;
        private ContextMenuStrip messageContextMenuStrip;
        private ToolStripMenuItem newMessageToolStripMenuItem;
        private ToolStripMenuItem editMessageToolStripMenuItem;
        private ToolStripMenuItem deleteMessageToolStripMenuItem;
        private ToolStripSeparator messageSepToolStripMenuItem;
        private ToolStripMenuItem previewMessageToolStripMenuItem;
        private ToolStripMenuItem exportMessageToolStripMenuItem;
        private ToolStripMenuItem importMessageToolStripMenuItem;
        private ToolStripMenuItem printMessageToolStripMenuItem;
        #endregion

        #region constructor
        public OperatorTabletForm()
        {
            InitializeComponent();
            // Only the right padding changes, to match the left. With Left 1 and Right 14, the
            // result is Left 1, Top and Bottom unchanged, and Right 1.
            statusStrip.Padding = new Padding(statusStrip.Padding.Left, statusStrip.Padding.Top, statusStrip.Padding.Left, statusStrip.Padding.Bottom);
        }

        /// <summary>
        /// Chains to the default constructor, so InitializeComponent and the padding change run
        /// before the host object is stored.
        /// </summary>
        public OperatorTabletForm(object hostRibbon)
            : this()
        {
            _hostRibbon = hostRibbon;
        }
        #endregion

        #region Properties
        /// <summary>
        /// get the printer connection info for Ink Supply & SHS clean
        /// </summary>
        /// <returns></returns>
        public IPrinterConnectionPanel GetPrinterConnectionPanel()
        {
            // Returns null until Load has run.
            return _connectionPanel;
        }

        /// <summary>
        /// While false, a close with CloseReason.UserClosing is always cancelled in FormClosing.
        /// </summary>
        Boolean _programmaticallyClose = false;
        Boolean _directCloseMode = false;
        /// <summary>
        /// When true, FormClosing returns at once without checking jobs, and FormClosed skips the
        /// disconnect but still deletes the temp folder.
        /// </summary>
        public Boolean DirectCloseMode
        {
            get 
            {
                return _directCloseMode; 
            }
            set 
            {
                _directCloseMode = value;
            }
        }
        #endregion

        #region printer info related
        /// <summary>
        /// Clears all cached printer state and restores the timestamp sentinels, so the next status
        /// reload starts from scratch. The communication status text is blanked too.
        /// </summary>
        private void ResetPrinterInfo()
        {
            _printerInfo.Reset();
            _alarmData.Reset();
            _jobQuene.Clear();

            _lastReloadPrintStatusTime = DateTime.MinValue;
            _lastConnectFailureTime = DateTime.MaxValue;
            _lastReloadProductionCounter = DateTime.MinValue;
            communicationInfoToolStripStatusLabel.Text = string.Empty;
        }

        /// <summary>
        /// A missing key yields String.Empty, never null.
        /// </summary>
        private String GetPrinterInfo(String propName)
        {
            return _printerInfo.GetProperty(propName, String.Empty);
        }

        /// <summary>
        /// The default is used when the key is absent. The conversion of stored values is up to
        /// PropertyList.
        /// </summary>
        private Boolean GetPrinterInfo_Bool(String propName, Boolean defaultValue)
        {
            return _printerInfo.GetBoolProperty(propName, defaultValue);
        }

        private void SetPrinterInfo(String propName, Object propValue)
        {
            _printerInfo.SetProperty(propName, propValue);
        }

        private String GetPrintingMessage()
        {
            return GetPrinterInfo(PROP_PRINTING_MESSAGE);
        }

        /// <summary>
        /// Reads false until SetPreviewBitampOK has stored a value.
        /// </summary>
        private Boolean IsPreviewBitmapOK()
        {
            return GetPrinterInfo_Bool(PROP_PREVIEWBMP_OK, false);
        }

        private void SetPreviewBitampOK(Boolean ok)
        {
            SetPrinterInfo(PROP_PREVIEWBMP_OK, ok);
        }

        /// <summary>
        /// A setting of " ink " looks up "OPERATOR_SETTINGS_INK". If the lookup returns null or
        /// empty, or the input is null or blank, the original string is returned as it is, so null
        /// input returns null.
        /// </summary>
        public static String GetSettingTitle(String setting)
        {
            string title = string.Empty;
            if (setting != null && setting.Trim().Length > 0)
            {
                title = ThisUtils.GetResourceString("OPERATOR_SETTINGS_" + setting.ToUpper().Trim());
            }
            if (String.IsNullOrEmpty(title))
                title = setting;
            return title;
        }

        /// <summary>
        /// Shown reads these two values, so they must be set before the form is shown for quick
        /// connect to take effect.
        /// </summary>
        public void SetLastConnectedPrinter(PrinterModel quickConnectPrinter, Boolean quickConnect)
        {
            _lastConnectedPrinter = quickConnectPrinter;
            _quickConnect = quickConnect;
        }

        public PrinterModel GetLastConnectedPrinter()
        {
            return _lastConnectedPrinter;
        }
        #endregion

        #region scanner related
        /// <summary>
        /// Returns true when the scan was handled. A scan that starts with the configured prefix
        /// but is not "ud" is left unconsumed. Both actions are queued with BeginInvoke, so the
        /// method returns before they run.
        /// </summary>
        protected override Boolean ProcessBarcodeScannedData(String scannedData)
        {
            Boolean dataConsumed = false;
            
            // The user data function should ask for the printer to operate and only occur
            // with Object printing messages that contain User Data.
            // An empty prefix means no scan is treated as a command.
            if (!String.IsNullOrEmpty(Host.Settings.BarcodeCommandPrefix) && scannedData.StartsWith(Host.Settings.BarcodeCommandPrefix))
            {
                // The whole configured prefix is skipped, whatever its length.
                String command = scannedData.Substring(Host.Settings.BarcodeCommandPrefix.Length).Trim();
                // With prefix "#", the scan "#UD \r" becomes "UD" after the prefix is skipped and
                // the string is trimmed, and it matches case-insensitively.
                if (command.Equals("ud", StringComparison.OrdinalIgnoreCase))
                {
                    BeginInvoke(new EventHandler(userDataButton_Click), userDataButton, null);
                    dataConsumed = true;
                }
            }
            else
            {
                // Strips CR and LF from both ends first, then whitespace. A scan made of only line
                // endings becomes empty and is not consumed.
                String barcode = scannedData.Trim(new char[] { '\r', '\n' }).Trim();
                if (!String.IsNullOrEmpty(barcode))
                {
                    // In remote mode the barcode is passed as the sender of PullRemoteDBMessage
                    // rather than downloaded as a printing message.
                    if (GetPrinterInfo_Bool(PROP_REMOTE_MODE, false))
                    {
                        BeginInvoke(new EventHandler(PullRemoteDBMessage), barcode, null);
                    }
                    else
                    {
                        // now always set the barcode/scanned string as printing message
                        BeginInvoke(new DownloadPrintingMessageDelegate(DownloadPrintingMessageToSetPrintingMessage), barcode);
                    }
                    dataConsumed = true;
                }
            }
            return dataConsumed;
        }
        #endregion

        #region form events handlers
        private void OperatorTabletForm_Load(object sender, EventArgs e)
        {
            // The UI must exist before EnableForm and the status refresh below touch its controls.
            InitializeFormUI();
            // display the client area first and then bring up the connection dialog
            EnableForm(false);
            _connectionPanel = Host.PrinterConnectionPanelInstance;
            _printNodePanel = Host.PrintNodePanelInstance;
            _tempFolder = Host.GetTempFolder();
            // The tracker gets the same _printerInfo instance, so it sees every later
            // SetPrinterInfo.
            if (Host.Settings.OpModeTrackCounter != OpModeTrackCounterEnum.None)
            {
                _counterInfoTracking = new OpModeCounterInfoModel(this, _printerInfo);
            }

            // Both ink operation classes receive this form's list through static setters, so they
            // share state with the most recent form that loaded.
            PrinterSetting_CIJInkOperation.SetPrinterInfo(_printerInfo);
            PrinterSetting_CIJInkOperation_Process.SetPrinterInfo(_printerInfo);

            // Forces a full status redraw before any printer is connected, then Update paints it
            // at once.
            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.All);

            Update();
        }

        /// <summary>
        /// On a tablet PC the form is sized to the screen's working area but placed at the screen's
        /// full-bounds origin.
        /// </summary>
        void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (Host.IsTabletPC)
            {
                Screen screen = Screen.FromControl(this);
                Size = screen.WorkingArea.Size;
                Location = screen.Bounds.Location;
            }
        }

        /// <summary>
        /// Returns false when the dialog is cancelled, without disconnecting the current printer.
        /// After a selection, the previous connection is always torn down first. The return value
        /// reports whether a printer remains selected, not whether connectedOk is true.
        /// </summary>
        private Boolean SelectAndConnectToPrinter(PrinterModel selectedPrinter, Boolean skipSelectDialog)
        {
            PrinterModel printerToConnect = selectedPrinter;
            // The dialog appears unless both a printer was given and skipSelectDialog is true. The
            // given printer is passed in only as the preselection.
            if (printerToConnect == null || !skipSelectDialog)
            {
                printerToConnect = null;
                using (PrinterSelectorForm dlg = new PrinterSelectorForm())
                {
                    dlg.SetData(selectedPrinter);
                    if (dlg.SelectDataUI(this, Host.Settings.ShowAllOnlinePrinters))
                    {
                        Object[] retData = dlg.GetData() as Object[];
                        printerToConnect = retData[0] as PrinterModel;
                    }
                }
                // Re-enabled even when the dialog is cancelled, so the existing session keeps
                // refreshing.
                mainTimer.Enabled = true;
            }

            if (printerToConnect == null)
                return false;

            // Pending jobs on a connection that is already down are told to cancel before the
            // disconnect below.
            if (_printer != null && !_printer.PrinterConnection.IsConnected())
            {
                _printer.PrinterConnection.NotifyToCancelAllJobs();
            }
            DisconnectCurrentPrinterConnection(true);
            EnableForm(false);
            mainTimer.Enabled = false;

            Boolean connectedOk = false;
            _printer = printerToConnect;
            // Starts from a disconnected state so ConnectToPrinter runs a fresh connect. The
            // handlers are attached afterwards so this disconnect does not reach this form's
            // handlers.
            _printer.PrinterConnection.Disconnect();
            _connectedHeadCount = _printer.Heads;
            AttachPrinterConnectionHandlers(_printer);
            // Each failed attempt asks the user whether to retry. The loop also ends if _printer
            // is null after an attempt.
            while (!connectedOk && _printer != null)
            {
                connectedOk = ConnectToPrinter();
                if (connectedOk ||
                    _printer == null ||
                    !GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_ERROR_CONNECTRETRY"), false, null))
                {
                    break;
                }
            }

            if (!connectedOk)
            {
                _lastConnectedPrinter = null;
            }
            // A failed connect that still has a printer selected is torn down the same way as the
            // previous connection.
            if (!connectedOk && _printer != null)
            {
                DisconnectCurrentPrinterConnection(true);
            }
            // UI setup, the optional auto-start of operator mode, the zoom refresh and the switch
            // to the home tab run only while a printer is selected, and _lastConnectedPrinter is
            // updated at the same point.
            if (_printer != null) 
            {
                InitializeUI();

                if (Host.Settings.AutoStartOperatorMode)
                {
                    AutoStartStopPrinterOperatorMode(true, false);
                }

                previewPanel_ZoomFactorChanged(null, null);
                navigatorRadioButton_Clicked(homeRadioButton, null);
                mainTimer.Enabled = true;

                _lastConnectedPrinter = _printer;
            }
            else
            {
                // back to connect panel and ui status 
                EnableForm(false);
            }

            // The alarm log button and the jetting panel depend on the selected printer's features
            // and type, and they are hidden when none is selected.
            alarmLogButton.Visible = _printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.ShowAlarmLog);
            jettingButtonPanel.Visible = _printer != null && _printer.PrinterType.IsCIJPrinter();

            updateConfigButton.Visible = false;
            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrinterSN);

            return _printer != null;

        }
        /// <summary>
        /// Runs once. The connection panel's own init-error messages are turned off first so that
        /// this form's handler shows the retry prompt instead. Layout and the half-second timer
        /// start only after the connect attempt.
        /// </summary>
        private void OperatorTabletForm_Shown(object sender, EventArgs e)
        {
            _oldConnInitErrorStatus = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(false);
            SelectAndConnectToPrinter(_lastConnectedPrinter, _quickConnect);
            _formInitialized = true;
            OperatorTabletForm_ClientSizeChanged(sender, null);
            halfSecondTimer.Enabled = true;
        }

        /// <summary>
        /// Keeps Host.MainWindow in step: maximizing this form returns the main window to Normal,
        /// and a Normal state copies these bounds to it.
        /// </summary>
        private void OperatorTabletForm_SizeChanged(object sender, EventArgs e)
        {
            if (!_formInitialized)
                return;

            if (WindowState == FormWindowState.Maximized)
            {
                Host.MainWindow.WindowState = FormWindowState.Normal;
            }
            if (WindowState == FormWindowState.Normal)
            {
                Host.MainWindow.Bounds = Bounds;
            }
        }

        /// <summary>
        /// The finally block unsubscribes from display changes and restores the panel setting even
        /// if the disconnect or folder delete throws.
        /// </summary>
        private void OperatorTabletForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (_printer != null && _printer.PrinterConnection != null && !DirectCloseMode)
                {
                    _printer.PrinterConnection.Disconnect();
                }
                if (!String.IsNullOrEmpty(_tempFolder))
                    FileIOUtility.DeleteFolder(_tempFolder);
            }
            finally
            {
                SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
                Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(_oldConnInitErrorStatus);
            }
        }

        /// <summary>
        /// There are three outcomes: a user close is refused unless it was started in code; queued
        /// jobs are asked to cancel and the close is postponed; otherwise the timer stops, jobs are
        /// cancelled and the printer is disconnected.
        /// </summary>
        private void OperatorTabletForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DirectCloseMode) return;
            _formClosing = false;
            if (e.CloseReason == CloseReason.UserClosing && !_programmaticallyClose)
            {
                e.Cancel = true;
            }
            else if (_jobQuene.Count > 0)
            {
                JobQuene_NotifyToCancelAllPendingJobs();
                e.Cancel = true;
                _formClosing = true;
            }
            else
            {
                mainTimer.Enabled = false;
                JobQuene_NotifyToCancelAllPendingJobs();
                DisconnectCurrentPrinterConnection(false);
            }
        }

        /// <summary>
        /// Layout is suspended so that resizing the tab control, the gauges, the preview and the
        /// buttons causes a single layout pass.
        /// </summary>
        private void OperatorTabletForm_ClientSizeChanged(object sender, EventArgs e)
        {
            if (!_formInitialized)
                return;
            SuspendLayout();
            mainTabControl.SuspendLayout();
            try
            {
                mainTabControl.Size = ClientSize;
                RepositionAndShowHideInkLevelGauges();
                RepositionPreviewImage();
                AdjustButtonHeightForSmallScreen();
            }
            finally
            {
                mainTabControl.ResumeLayout();
                ResumeLayout();
            }
        }
        #endregion

        #region init UI/behaviors
        /// <summary>
        /// Detaching first means repeated calls for the same printer do not stack handlers. Removal
        /// with a new delegate works because delegates compare by target and method.
        /// </summary>
        private void AttachPrinterConnectionHandlers(PrinterModel printer)
        {
            DetachPrinterConnectionHandlers(printer);
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            if (printer != null && printer.PrinterConnection != null)
            {
                printer.PrinterConnection.PrinterConnectionInitializeErrorHandler += new EventHandler(PrinterConnection_PrinterConnectionInitializeErrorHandler);
                printer.PrinterConnection.PrinterConnectedHandler += new EventHandler(PrinterConnection_PrinterConnectedHandler);
                printer.PrinterConnection.PrinterDisconnectedHandler += new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);
                printer.PrinterConnection.PrinterConnectFailureHandler += new EventHandler(PrinterConnection_PrinterConnectFailureHandler);

                printer.PrinterConnection.TcpConnection.TcpConnectingEvent += new TcpConnectionEventHandler(TcpConnection_TcpConnectingEvent);
                printer.PrinterConnection.TcpConnection.TcpConnectCompletedEvent += new TcpConnectionEventHandler(TcpConnection_TcpConnectCompletedEvent);
                printer.PrinterConnection.TcpConnection.TcpRequestCompletedEvent += new TcpConnectionEventHandler(TcpConnection_TcpRequestCompletedEvent);

                printer.PrinterConnection.TcpConnection.TcpRequestingEvent += new TcpConnectionEventHandler(TcpConnection_TcpRequestingEvent);
                printer.PrinterConnection.TcpConnection.TcpRequestCompletedEvent += new TcpConnectionEventHandler(TcpConnection_TcpRequestCompletedEvent);
                printer.PrinterConnection.FtpConnection.FtpRequestingEvent += new FtpConnectionEventHandler(FtpConnection_FtpRequestingEvent);
                printer.PrinterConnection.FtpConnection.FtpRequestCompletedEvent += new FtpConnectionEventHandler(FtpConnection_FtpRequestCompletedEvent);
            }
        }

        /// <summary>
        /// The sender is an Object[] holding the connection in slot 0 and an optional message in
        /// slot 1. Errors from any connection other than the current printer's are ignored.
        /// </summary>
        void PrinterConnection_PrinterConnectionInitializeErrorHandler(object sender, EventArgs e)
        {
            if (_initializeErrorMessageOnScreen)
                return;
            _initializeErrorMessageOnScreen = true;
            Object[] args = sender as Object[];
            if (args != null && args.Length > 0)
            {
                PrinterConnectionModel connInitializer = args[0] as PrinterConnectionModel;
                if (connInitializer != null && _printer != null && connInitializer == _printer.PrinterConnection)
                {
                    String errMsg = null;
                    if (args.Length > 1)
                        errMsg = args[1].ToString();
                    ShowConnectionLostErrorAndPromptToRetry(errMsg);
                }
            }
            _initializeErrorMessageOnScreen = false;
        }

        /// <summary>
        /// Removes the same handlers that AttachPrinterConnectionHandlers adds. Removing a handler
        /// that was never added has no effect, so this is safe to call first.
        /// </summary>
        private void DetachPrinterConnectionHandlers(PrinterModel printer)
        {
            SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            if (printer != null && printer.PrinterConnection != null)
            {
                printer.PrinterConnection.PrinterConnectionInitializeErrorHandler -= new EventHandler(PrinterConnection_PrinterConnectionInitializeErrorHandler);
                printer.PrinterConnection.PrinterConnectedHandler -= new EventHandler(PrinterConnection_PrinterConnectedHandler);
                printer.PrinterConnection.PrinterDisconnectedHandler -= new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);
                printer.PrinterConnection.PrinterConnectFailureHandler -= new EventHandler(PrinterConnection_PrinterConnectFailureHandler);

                printer.PrinterConnection.TcpConnection.TcpConnectingEvent -= new TcpConnectionEventHandler(TcpConnection_TcpConnectingEvent);
                printer.PrinterConnection.TcpConnection.TcpConnectCompletedEvent -= new TcpConnectionEventHandler(TcpConnection_TcpConnectCompletedEvent);
                printer.PrinterConnection.TcpConnection.TcpRequestCompletedEvent -= new TcpConnectionEventHandler(TcpConnection_TcpRequestCompletedEvent);

                printer.PrinterConnection.TcpConnection.TcpRequestingEvent -= new TcpConnectionEventHandler(TcpConnection_TcpRequestingEvent);
                printer.PrinterConnection.TcpConnection.TcpRequestCompletedEvent -= new TcpConnectionEventHandler(TcpConnection_TcpRequestCompletedEvent);
                printer.PrinterConnection.FtpConnection.FtpRequestingEvent -= new FtpConnectionEventHandler(FtpConnection_FtpRequestingEvent);
                printer.PrinterConnection.FtpConnection.FtpRequestCompletedEvent -= new FtpConnectionEventHandler(FtpConnection_FtpRequestCompletedEvent);
            }
        }

        /// <summary>
        /// The main timer is paused so that status polling does not run while the modal prompt is
        /// open. A null or empty message falls back to the connection-lost text with the printer
        /// name. Yes restores the reload sentinels, and No disconnects. The timer resumes in either
        /// case.
        /// </summary>
        private Boolean ShowConnectionLostErrorAndPromptToRetry(String errorMessage)
        {
            mainTimer.Enabled = false;
            Boolean shouldRetry = false;
            if (_printer != null)
            {
                StringBuilder sb = new StringBuilder(errorMessage);
                if (sb.Length == 0)
                {
                    sb.Append(ThisUtils.GetResourceString("OPERATOR_ERROR_CONNECTIONLOST", _printer.DisplayInfoName));
                }
                sb.Append("\n\r\n\r");
                sb.Append(ThisUtils.GetResourceString("OPERATOR_ERROR_CONNECTIONLOST_RETRY"));
                shouldRetry = GeneralUtility.YesToPrompt(this, sb.ToString(), true, null);
                if (shouldRetry)
                {
                    _lastReloadPrintStatusTime = DateTime.MinValue;
                    _lastConnectFailureTime = DateTime.MaxValue;
                    _lastReloadProductionCounter = DateTime.MinValue;
                }
                else
                {
                    DisconnectCurrentPrinterConnection(true);
                }
            }
            mainTimer.Enabled = true;
            return shouldRetry;
        }
        #endregion

        #region main timer event

        /// <summary>
        /// The blink update runs on every tick. The printer time and alarm refresh runs when the
        /// count is even, so ticks 2 and 4 refresh and ticks 1 and 3 only blink.
        /// </summary>
        private void halfSecondTimer_Tick(object sender, EventArgs e)
        {
            _timerTickCount++;

            UpdateUIData_BlinkPrintStatus();

            if ((_timerTickCount % 2) == 0)
            {
                UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrinterTime | UIUpdateFlagEnum.AlarmData);
            }
        }
        #endregion
    }
}
