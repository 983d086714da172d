/*
 * Shows one printer's live status as a borderless tile: serial number and address, current
 * message, production counter, printer clock, ink level and head temperature per head, operator
 * mode, print state and a preview image. The PrinterStatusModel given to the constructor drives
 * it. Its StatusDataChanged event carries a set of flags, and the handler moves to the UI thread
 * and refreshes only the flagged parts. Connection, TCP and FTP events from the printer's
 * connection are attached on Load and detached on close, and they drive the two status icons and
 * which controls are enabled. Label and picture clicks go to the same handlers as the context
 * menu, which show confirmation prompts, setting dialogs and printer job batches, and a mouse
 * press on the form raises events for the owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterMonitorForm : Form
    {
        #region Private Member Data

        #region Member Data - Image Keys

        /// <summary>
        /// The connecting state and the offline state use the same image key, so a printer being
        /// connected to shows the same icon as one that is offline. Every key must match a name
        /// given to printerStatusImageList in InitializeComponent, or the lookup yields no image.
        /// </summary>
        private const string IMGKEY_CONNECTING = "offline";
        private const string IMGKEY_CONNECTED = "connected";
        private const string IMGKEY_ONLINE = "online";
        private const string IMGKEY_OFFLINE = "offline";
        private const string IMGKEY_REQUESTING = "requesting";

        #endregion



        #region Member Data - Data Access

        /// <summary>
        /// Source of every displayed value. Only the public constructor sets it, and almost every
        /// handler dereferences it without a null check.
        /// </summary>
        private PrinterStatusModel _printerStatusData = null;
        /// <summary>
        /// Read once at construction. When it is null, Load removes the temperature column and
        /// leaves _headTemperatureLabels null, and UpdateUIData_HeadTemperature uses that null as
        /// its reason to skip.
        /// </summary>
        private float[] _headTemperatureLimit = null;

        #endregion



        #region Member Data - UI Objects

        /// <summary>
        /// Per-head controls, indexed by head number minus one. Element 0 is the row made in the
        /// designer and Load builds the rest, so these arrays share one length, as does
        /// _headTemperatureLabels when it exists.
        /// </summary>
        private Label[] _inkLevelHeadNoLabels = null;
        private Label[] _inkLevelLabels = null;
        private ProgressBar[] _inkLevelProgressBars = null;
        private Label[] _headTemperatureLabels = null;

        #endregion



        #region Member Data - UI Status

        /// <summary>
        /// Backing flag for MonitorActivated. GrayBorderControl_Paint also reads it to choose the
        /// form border colour.
        /// </summary>
        private bool _monitorActivated = false;

        #endregion



        #region Member Data - UI Misc.

        /// <summary>
        /// Preview bitmap being shown in the enlarged dialog opened by picturePanel_Click, or null.
        /// UpdateUIData_PrintPreview never disposes an old background image equal to it, so a
        /// preview change while the dialog is open does not dispose the image being viewed.
        /// </summary>
        private Bitmap _inUseBitmap = null;

        #endregion



        #endregion



        #region Constructor and Creator Mehotds

        /// <summary>
        /// Parameterless constructor for the designer. It leaves _printerStatusData null, so a
        /// working form needs the public constructor.
        /// </summary>
        private PrinterMonitorForm()
        {
            InitializeComponent();
        }


        public PrinterMonitorForm(
            PrinterStatusModel statusData
            )
            : this()
        {
            // The subscription is made before Load, so no status change after construction is
            // missed. PrinterMonitorForm_FormClosed removes it. statusData and its Printer must
            // not be null, because both are dereferenced here.
            _printerStatusData = statusData;
            _printerStatusData.StatusDataChanged += new EventHandler(_printerStatusData_StatusDataChanged);

            _headTemperatureLimit = _printerStatusData.Printer.GetHeadTemperatureLimit();
        }

        #endregion




        #region Public Events

        /// <summary>
        /// Raised only when MonitorActivated changes from false to true, not on every click on the
        /// tile.
        /// </summary>
        public event EventHandler MonitorActivatedHandler;

        /// <summary>
        /// Each Notify method checks for subscribers first and passes null as the event arguments,
        /// so handlers must not read e.
        /// </summary>
        private void NotifyMonitorActivated()
        {
            if (MonitorActivatedHandler != null) {
                MonitorActivatedHandler(this, null);
            }
        }


        /// <summary>
        /// Raised from monitorCheckBox_CheckedChanged, so setting IsChecked in code raises it as
        /// well.
        /// </summary>
        public event EventHandler MonitorCheckStatusChanged;

        private void NotifyMonitorCheckStatusChanged()
        {
            if (MonitorCheckStatusChanged != null) {
                MonitorCheckStatusChanged(this, null);
            }
        }


        /// <summary>
        /// Raised just before the tablet operator dialog opens. TabletOperatorModeStopped follows
        /// from the finally block when the dialog closes or throws.
        /// </summary>
        public event EventHandler TabletOperatorModeStarted;

        private void NotifyTabletOperatorModeStarted()
        {
            if (TabletOperatorModeStarted != null) {
                TabletOperatorModeStarted(this, null);
            }
        }


        public event EventHandler TabletOperatorModeStopped;

        private void NotifyTabletOperatorModeStopped()
        {
            if (TabletOperatorModeStopped != null) {
                TabletOperatorModeStopped(this, null);
            }
        }

        #endregion




        #region Public Properties

        public PrinterStatusModel PrinterStatusData
        {
            get {
                return _printerStatusData;
            }
        }


        public bool MonitorActivated
        {
            get {
                return _monitorActivated;
            }
            set {
                // The old value is kept so the event below fires only on the change to true.
                // Setting false recolours and repaints the tile but raises nothing.
                bool oldValue = _monitorActivated;
                _monitorActivated = value;

                // Serial number, address and check box get the active-caption gradient colour
                // while the tile is active. The two Invalidate calls make the form border and the
                // picture panel border repaint to match.
                monitorCheckBox.BackColor =
                    snLabel.BackColor =
                    printerIPLabel.BackColor =
                        _monitorActivated ? SystemColors.GradientActiveCaption : SystemColors.Control;
                this.Invalidate();
                picturePanel.Invalidate();

                if (_monitorActivated && (_monitorActivated != oldValue)) {
                    NotifyMonitorActivated();
                }
            }
        }


        /// <summary>
        /// Passes straight through to the check box. A change made in code therefore fires
        /// CheckedChanged, and with it MonitorCheckStatusChanged.
        /// </summary>
        public bool IsChecked
        {
            get {
                return monitorCheckBox.Checked;
            }
            set {
                monitorCheckBox.Checked = value;
            }
        }
        #endregion




        #region Protected Implementation - overriding base class

        protected const int WM_MOUSEACTIVATE = 0x0021;
        protected const int WM_LBUTTONDOWN = 0x0201;
        protected const int WM_RBUTTONDOWN = 0x0204;
        /// <summary>
        /// Watches WM_MOUSEACTIVATE, which arrives when a click is about to activate the window.
        /// For a left or right button press the tile marks itself active and returns 1
        /// (MA_ACTIVATE) without calling the base handler. Every other message, and activation by
        /// other mouse messages, goes to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE) {
                // The high word of LParam holds the mouse message that caused activation, and the
                // low word holds the hit-test code. For example, 0x02010001 shifted right by 16
                // gives 0x0201, a left button press.
                int action = m.LParam.ToInt32() >> 16;
                if (action == WM_LBUTTONDOWN || action == WM_RBUTTONDOWN) {
                    MonitorActivated = true;

                    m.Result = new IntPtr(1);
                    return;
                }
            }

            base.WndProc(ref m);
        }

        #endregion




        #region Event Handlers of Controls and Components

        /// <summary>
        /// Builds one row of ink and temperature controls per head from the designer's first row,
        /// sizes the layout to fit, drops the temperature column when the printer has no limits,
        /// and ends by applying the current connection state.
        /// </summary>
        private void PrinterMonitorForm_Load(object sender, EventArgs e)
        {
            // The menu texts come from resources using the same OPERATOR_SETTINGS_ keys that
            // PrinterSetting uses for its dialog titles.
            resetInkLevelToolStripMenuItem.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_RESETINKLEVEL");
            cpMaxToolStripMenuItem.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_CPMAX");

            // Handlers are attached before the first status image is set, so connection events
            // from this point on reach the icons.
            AttachPrinterEventHandlers();
            // Starts on the connecting image with an empty request icon until a connection event
            // changes them.
            SetCommunicationStatus(IMGKEY_CONNECTING, string.Empty, null, false);
            UpdateUIData_UserData();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            PrinterModel printer = _printerStatusData.Printer;
            snLabel.Text = string.Format("[{0}]  {1}", printer.SerialNo, printer.PrettyName);
            printerIPLabel.Text = printer.IP;

            // A printer reporting 0 heads falls back to the maximum for its type: Heads 0 with
            // MaxHeadCount 4 gives four rows. Index 0 is written below without a check, so the
            // result must be at least 1.
            int head = (printer.Heads == 0) ? printer.PrinterType.MaxHeadCount : printer.Heads;
            _inkLevelHeadNoLabels = new Label[head];
            _inkLevelLabels = new Label[head];
            _inkLevelProgressBars = new ProgressBar[head];
            if (_headTemperatureLimit != null) _headTemperatureLabels = new Label[head];

            _inkLevelHeadNoLabels[0] = inkLevelHead1Label;
            _inkLevelLabels[0] = inkLevelPercent1Label;
            _inkLevelProgressBars[0] = inkLevel1ProgressBar;
            if (_headTemperatureLabels != null) _headTemperatureLabels[0] = head1TempLabel;

            // The head table's row in the main table is found at run time. The row above it, rowNo
            // - 1, holds the top panel and is fixed at 80. The head row grows with the head count:
            // 3 heads with a 30-pixel designer row give 90.
            int rowNo = mainTableLayoutPanel.GetRow(headTableLayoutPanel);
            int row1No = headTableLayoutPanel.GetRow(head1TempLabel);
            float rowHeight = headTableLayoutPanel.RowStyles[row1No].Height;
            mainTableLayoutPanel.RowStyles[rowNo - 1].Height = 80.0f;
            mainTableLayoutPanel.RowStyles[rowNo].Height = head * rowHeight;

            // RowStyles can hold fewer entries than RowCount, so the missing styles are added
            // before the loop indexes them.
            headTableLayoutPanel.RowCount = head;
            while (headTableLayoutPanel.RowStyles.Count < head) {
                headTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            }
            // Each extra row copies docking, margins and alignment from row 0. The counter c
            // places its controls left to right: head number in column 0, progress bar in 1,
            // percent label in 2, temperature label in 3. This order must match the designer's
            // columns for row 0.
            for (int i = 1; i < head; ++i) {
                headTableLayoutPanel.RowStyles[i].SizeType = SizeType.Absolute;
                headTableLayoutPanel.RowStyles[i].Height = headTableLayoutPanel.RowStyles[0].Height;

                int c = 0;

                this._inkLevelHeadNoLabels[i] = new Label();
                headTableLayoutPanel.Controls.Add(this._inkLevelHeadNoLabels[i]);
                headTableLayoutPanel.SetCellPosition(this._inkLevelHeadNoLabels[i], new TableLayoutPanelCellPosition(c++, i));

                this._inkLevelHeadNoLabels[i].Dock = this._inkLevelHeadNoLabels[0].Dock;
                this._inkLevelHeadNoLabels[i].Margin = this._inkLevelHeadNoLabels[0].Margin;
                this._inkLevelHeadNoLabels[i].AutoSize = false;
                this._inkLevelHeadNoLabels[i].TextAlign = this._inkLevelHeadNoLabels[0].TextAlign;
                // Rows are zero-based but head numbers are shown from 1, so row i shows i + 1.
                this._inkLevelHeadNoLabels[i].Text = (i + 1).ToString();



                this._inkLevelProgressBars[i] = new ProgressBar();
                headTableLayoutPanel.Controls.Add(this._inkLevelProgressBars[i]);
                headTableLayoutPanel.SetCellPosition(this._inkLevelProgressBars[i], new TableLayoutPanelCellPosition(c++, i));

                this._inkLevelProgressBars[i].Dock = this._inkLevelProgressBars[0].Dock;
                this._inkLevelProgressBars[i].Margin = this._inkLevelProgressBars[0].Margin;
                this._inkLevelProgressBars[i].AutoSize = false;



                this._inkLevelLabels[i] = new Label();
                headTableLayoutPanel.Controls.Add(this._inkLevelLabels[i]);
                headTableLayoutPanel.SetCellPosition(this._inkLevelLabels[i], new TableLayoutPanelCellPosition(c++, i));

                this._inkLevelLabels[i].Dock = this._inkLevelLabels[0].Dock;
                this._inkLevelLabels[i].Margin = this._inkLevelLabels[0].Margin;
                this._inkLevelLabels[i].AutoSize = false;
                this._inkLevelLabels[i].TextAlign = this._inkLevelLabels[0].TextAlign;
                // Extra rows start with the first row's placeholder text until the first InkLevels
                // update.
                this._inkLevelLabels[i].Text = this._inkLevelLabels[0].Text;

                if (_headTemperatureLabels != null) {
                    this._headTemperatureLabels[i] = new Label();
                    headTableLayoutPanel.Controls.Add(this._headTemperatureLabels[i]);
                    headTableLayoutPanel.SetCellPosition(this._headTemperatureLabels[i], new TableLayoutPanelCellPosition(c++, i));

                    this._headTemperatureLabels[i].Dock = this._headTemperatureLabels[0].Dock;
                    this._headTemperatureLabels[i].Margin = this._headTemperatureLabels[0].Margin;
                    this._headTemperatureLabels[i].AutoSize = false;
                    this._headTemperatureLabels[i].TextAlign = this._headTemperatureLabels[0].TextAlign;
                    this._headTemperatureLabels[i].Text = this._headTemperatureLabels[0].Text;
                }
            }
            // With no temperature limits, the designer's temperature label is removed and the last
            // column dropped. The extra rows were never given a fourth control in that case.
            if (_headTemperatureLabels == null) {
                headTableLayoutPanel.Controls.Remove(head1TempLabel);
                headTableLayoutPanel.ColumnCount--;
            }

            // Sets the enabled state of the controls just built, because the connection may
            // already be up or down before any connection event arrives.
            UpdatePrinterConnectStatus(this, null);
        }

        /// <summary>
        /// Unsubscribes from both the status model and the connection. Without this the models
        /// would keep a reference to the closed form and keep calling its handlers.
        /// </summary>
        private void PrinterMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _printerStatusData.StatusDataChanged -= _printerStatusData_StatusDataChanged;
            DetachPrinterEventHandlers();
        }


        private void monitorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            NotifyMonitorCheckStatusChanged();
        }


        private void picturePanel_Click(object sender, EventArgs e)
        {
            // The bitmap is held in _inUseBitmap while the dialog is open, so
            // UpdateUIData_PrintPreview does not dispose it if the preview changes in the
            // meantime.
            _inUseBitmap = _printerStatusData.PreviewBitmap;
            if (_inUseBitmap != null) {
                string printerName = _printerStatusData.Printer.DisplayInfoName;
                // The dialog's message name joins serial number and printing message with an
                // underscore: serial 1234 and message Label1 give 1234_Label1.
                string messageName = string.Format("{0}_{1}", _printerStatusData.Printer.SerialNo, _printerStatusData.PrintingMessage);
                using (ShowBitmapForm form = new ShowBitmapForm(_inUseBitmap)) {
                    form.Initialize(printerName, messageName);
                    form.ShowDialog(this);
                }

                // After the dialog the bitmap is disposed only if it is no longer the panel's
                // background, that is, if the preview was replaced while the dialog was open. Any
                // exception from Dispose is ignored, and the field is cleared either way.
                try {
                    if (_inUseBitmap != picturePanel.BackgroundImage) {
                        _inUseBitmap.Dispose();
                    }
                }
                catch { }
                _inUseBitmap = null;
            }
        }


        private void snLabel_Click(object sender, EventArgs e)
        {
        }

        private void printerIPLabel_Click(object sender, EventArgs e)
        {
        }


        private void messageNameLabel_Click(object sender, EventArgs e)
        {
            // Clicking the message name opens the database data-ID setting by the same path as the
            // menu item, including its Enabled check.
            pullDBServerMessageToolStripMenuItem_Click(messageNameLabel, e);
        }

        private void userDataPictureBox_Click(object sender, EventArgs e)
        {
            // The picture box shares the menu item's handler, which checks the picture box's own
            // state before doing anything.
            userDataToolStripMenuItem_Click(userDataToolStripMenuItem, e);
        }


        private void printerStatusPictureBox_Click(object sender, EventArgs e)
        {
            // The printer status icon and, through it, the communication icon both open the
            // printer information dialog.
            informationToolStripMenuItem_Click(sender, e);
        }

        private void commStatusPictureBox_Click(object sender, EventArgs e)
        {
            printerStatusPictureBox_Click(sender, e);
        }


        private void datetimeLabel_Click(object sender, EventArgs e)
        {
            // Clicking the clock asks to sync the printer time, subject to the menu item's Enabled
            // state.
            syncDateTimeToolStripMenuItem_Click(sender, e);
        }

        private void cpMaxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CPMAX and RESETINKLEVEL are keys that PrinterSetting handles, and they are the same
            // strings the menu looks for in the printer's supported settings.
            PrinterSetting("CPMAX");
        }

        private void resetInkLevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterSetting("RESETINKLEVEL");
        }


        private void opModePictureBox_Click(object sender, EventArgs e)
        {
            // The operator-mode icon runs the same feature check and mode dialog as the menu item.
            setPrinterOperatorModeToolStripMenuItem_Click(sender, e);
        }


        private void printingStatusLabel_Click(object sender, EventArgs e)
        {
            bool repeatPrinting;
            // Acts as a toggle: a printer that reports printing is offered stop, and any other
            // printer is offered start. Both paths still ask for confirmation.
            if (_printerStatusData.IsPrinting(out repeatPrinting)) {
                stopPrintingToolStripMenuItem_Click(sender, e);
            }
            else {
                startPrintingToolStripMenuItem_Click(sender, e);
            }
        }

        private void printingStatusLabel_Paint(object sender, PaintEventArgs e)
        {
            Control control = sender as Control;
            if (control != null) {
                // Draws a one-pixel AppWorkspace frame around the print-state label over its
                // coloured background.
                ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle, SystemColors.AppWorkspace, ButtonBorderStyle.Solid);
            }
        }


        private void GrayBorderControl_Paint(object sender, PaintEventArgs e)
        {
            Control control = sender as Control;
            if (control != null) {
                // The form border is drawn in ControlText while this tile is the active monitor
                // and in AppWorkspace otherwise. MonitorActivated invalidates the form, so the
                // border repaints when the flag changes.
                ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle, this._monitorActivated ? SystemColors.ControlText : SystemColors.AppWorkspace, ButtonBorderStyle.Solid);
            }
        }

        private void picturePanel_Paint(object sender, PaintEventArgs e)
        {
            Control control = sender as Control;
            if (control != null) {
                Rectangle rect = control.ClientRectangle;
                // Inflating by one pixel on each side puts the left and right edges outside the
                // client area, so only the top and bottom lines are visible.
                rect.Inflate(1, 0);
                ControlPaint.DrawBorder(e.Graphics, rect, SystemColors.AppWorkspace, ButtonBorderStyle.Solid);
            }
        }


        #endregion




        #region Event Handlers of Menu Itmes

        private void printerContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Recomputed every time the menu opens. Printer commands are enabled only while the
            // connection is up, while refresh and information are left as they are so they still
            // work offline.
            bool connected = _printerStatusData.Printer.PrinterConnection.IsConnected();

            userDataToolStripMenuItem.Enabled =
                pullDBServerMessageToolStripMenuItem.Enabled =
                setPrinterOperatorModeToolStripMenuItem.Enabled =
                syncDateTimeToolStripMenuItem.Enabled =
                startTabletOperatorToolStripMenuItem.Enabled =
                stopPrintingToolStripMenuItem.Enabled =
                startPrintingToolStripMenuItem.Enabled = connected;

            IList<string> settings = _printerStatusData.Printer.GetSupportedSettings();
            PrintheadTypeModel printheadType = _printerStatusData.Printer.Printheads[0].GetPrintheadType();

            // Each optional setting item is shown only when the printer lists its key, and is
            // enabled only when it is both listed and connected.
            bool visible = settings.Contains("CPMAX");
            cpMaxToolStripMenuItem.Visible = visible;
            cpMaxToolStripMenuItem.Enabled = connected && visible;

            visible = settings.Contains("RESETINKLEVEL");
            resetInkLevelToolStripMenuItem.Visible = visible;
            resetInkLevelToolStripMenuItem.Enabled = connected && visible;

            // The database item is hidden when the monitor has no setting object or the setting
            // turns database server support off.
            pullDBServerMessageToolStripMenuItem.Visible =
                (_printerStatusData.Setting != null) && _printerStatusData.Setting.DBServerSupport;

            // Visible follows whether the message has user data. Enabled was set a few lines up
            // from the connection state, which replaces the feature-flag value
            // UpdateUIData_UserData gave it.
            userDataToolStripMenuItem.Visible = _printerStatusData.IsUserDataMessage;
        }


        private void startPrintingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Enabled holds the connection state from the last time the menu opened, so a click on
            // the print-state label is refused when the printer was disconnected at that time.
            // Nothing is sent unless the user answers yes.
            if (!startPrintingToolStripMenuItem.Enabled) return;

            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNM_PROMPT_STARTPRINTING", _printerStatusData.Printer.DisplayInfoName))) {
                _printerStatusData.StartStopPrinting(true);
            }
        }


        private void stopPrintingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same guard and confirmation as start printing, with false asking the model to stop.
            if (!stopPrintingToolStripMenuItem.Enabled) return;

            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNM_PROMPT_STOPPRINTING", _printerStatusData.Printer.DisplayInfoName))) {
                _printerStatusData.StartStopPrinting(false);
            }
        }


        private void syncDateTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the printer a time sync only after confirmation. Clicks on the clock label
            // pass through this same check.
            if (!syncDateTimeToolStripMenuItem.Enabled) return;

            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNM_PROMPT_SYNCTIME", _printerStatusData.Printer.DisplayInfoName))) {
                _printerStatusData.SyncTime();
            }
        }


        private void setPrinterOperatorModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!setPrinterOperatorModeToolStripMenuItem.Enabled) return;

            // Only printers with the OMEnable feature are handled. The mode dialog returns NA when
            // cancelled, and only a real choice queues a SetOpMode job.
            if (_printerStatusData.Printer.IsFeatureSupported(PrinterFeatureEnum.OMEnable)) {
                PrinterOperatorModeEnum mode = SelectPrinterOperatorMode(_printerStatusData.Printer);
                if (mode != PrinterOperatorModeEnum.NA) {
                    StartStopPrintersOperatorMode(_printerStatusData.Printer, mode);
                }
            }
        }


        private void startTabletOperatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!startTabletOperatorToolStripMenuItem.Enabled) return;

            try {
                // Status updates for this printer stay off while the tablet dialog is open. The
                // finally block turns them back on and raises TabletOperatorModeStopped even when
                // the dialog throws. The error text is shown to the user.
                _printerStatusData.UpdateStatusEnabled = false;

                NotifyTabletOperatorModeStarted();
                using (OperatorTabletForm tabletForm = new OperatorTabletForm()) {
                    // The tablet form gets this printer as its last connected printer and, through
                    // DirectCloseMode, settings for a direct close. It runs modally, so this
                    // method returns only after it closes.
                    tabletForm.DirectCloseMode = true;
                    tabletForm.SetLastConnectedPrinter(_printerStatusData.Printer, true);
                    tabletForm.ShowDialog(this);
                }
            }
            catch (Exception ex) {
                GeneralUtility.ShowError(this, ex.Message);
            }
            finally {
                _printerStatusData.UpdateStatusEnabled = true;

                NotifyTabletOperatorModeStopped();
            }
        }


        private void pullDBServerMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!pullDBServerMessageToolStripMenuItem.Enabled) return;

            // DATAID opens the database data-ID setting, filled with server details and the
            // current message when database support is on.
            PrinterSetting("DATAID");
        }


        private void userDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The check uses the picture box, not the menu item. UpdateUIData_UserData sets both
            // together, and unlike the menu item the picture box keeps its feature-flag Enabled
            // value when the menu opens.
            if (!userDataPictureBox.Visible || !userDataPictureBox.Enabled) return;

            string messageFile = _printerStatusData.LocalMessageFile;
            // Without a local copy of the message file there is nothing to edit, so the click does
            // nothing.
            if (string.IsNullOrEmpty(messageFile)) return;

            // Passing false means the message is set as printing again only when it actually has
            // user data.
            CheckAndInputUserDataAndSetAsPrintingMessage(messageFile, false);
        }


        private void informationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowPrinterInformation();
        }


        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks the status model to refresh. The screen changes later through
            // StatusDataChanged.
            _printerStatusData.Refresh();
        }


        #endregion




        #region Private Implementation - UI Action

        private void ShowPrinterInformation()
        {
            // Modal dialog showing the printer and its last-read information. The using block
            // disposes it after Close.
            using (InformationForm form = new InformationForm()) {
                form.Initialize(_printerStatusData.Printer, _printerStatusData.PrinterInfo);
                form.ShowDialog(this);

                form.Close();
            }
        }


        /// <summary>
        /// Reads the message file's metadata together with its user-data and database field lists.
        /// A message with user data lets the user edit the fields, and on confirmation the file is
        /// updated, uploaded, set as the printing message and the preview reloaded. A message
        /// without user data is set as printing, without upload, only when
        /// forceSetAsPrintingMessage is true. Cancelling refreshes the user-data button, and an
        /// unreadable file shows an error naming the file.
        /// </summary>
        private void CheckAndInputUserDataAndSetAsPrintingMessage(string messageFile, bool forceSetAsPrintingMessage)
        {
            bool confirmSelection = true;

            string printerId;
            bool useDbImage, hasUsedData;
            MessageModel.PrinterData.RasterModeEnum rasterStatus;
            List<PropertyList> userDataList = new List<PropertyList>();
            List<PropertyList> dbDataList = new List<PropertyList>();
            if (_printerStatusData.GetMessageInformation(
                    messageFile,
                    out printerId,
                    out useDbImage,
                    out hasUsedData,
                    out rasterStatus,
                    null,
                    null,
                    null,
                    userDataList,
                    dbDataList)) {

                if (hasUsedData) {
                    confirmSelection = InputUserDataAndUpdateMessageFile(messageFile, printerId, userDataList);
                }
                else {
                    // With no user data there is nothing to confirm, so the flow goes on as if the
                    // user had accepted.
                    confirmSelection = true;
                }
                if (confirmSelection) {
                    if (hasUsedData || forceSetAsPrintingMessage) {
                        SetAsPrintingMessage(messageFile, hasUsedData);
                        _printerStatusData.ReloadPrintPreview(false);
                    }
                }
                else {
                    // After a cancel or failed update, the user-data button and menu item are
                    // brought back in step with the model.
                    UpdateUIData_UserData();
                }
            }
            else {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_INVALIDMSGFILE", messageFile));
            }
        }


        /// <summary>
        /// Returns true only when the user confirmed the dialog and the file update succeeded. For
        /// printer types with ExtendedStaticBmp the message is then opened and saved again through
        /// MessageModel. Any exception there is shown in full and makes the result false.
        /// </summary>
        private bool InputUserDataAndUpdateMessageFile(string messageFile, string printerId, List<PropertyList> userDataList)
        {
            if (GetUserDataUI(userDataList, messageFile)) {
                bool isSucceeded = MessageModel.QuickUpdateMessageUserData(messageFile, printerId, userDataList);
                if (isSucceeded && _printerStatusData.Printer.PrinterType.ExtendedStaticBmp) {
                    try {
                        MessageModel msgModel = new MessageModel();
                        msgModel.OpenMessage(null, messageFile);
                        msgModel.Save();
                    }
                    catch (Exception ex) {
                        GeneralUtility.ShowError(this, ex.ToString());
                        isSucceeded = false;
                    }
                }
                return isSucceeded;
            }

            return false;
        }


        private bool GetUserDataUI(List<PropertyList> userDataList, string messageFile)
        {
            bool isUserDataUIOK = false;
            // A null or empty list skips the dialog and counts as not confirmed. A message flagged
            // as having user data but with no fields is therefore never uploaded.
            if ((userDataList != null) && (userDataList.Count > 0)) {
                // Using UserDataForm class.
                using (UserDataForm frm = new UserDataForm()) {
                    frm.Initialize(messageFile, _printerStatusData.Printer, userDataList);
                    if (frm.ShowDialog(this) == DialogResult.OK) {
                        isUserDataUIOK = true;
                    }
                }
            }
            return isUserDataUIOK;
        }


        private bool SetAsPrintingMessage(string messageFile, bool uploadMessage)
        {
            // The message name comes from the file path. If it is null or empty, no job is built
            // and false is returned.
            string messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(messageFile);
            if (string.IsNullOrEmpty(messageName)) return false;

            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job;

            // The upload comes first so the printer holds the edited file before it is modified or
            // selected. The target is the printer's FTP message folder followed by the local file
            // name.
            if (uploadMessage) {
                job = new PrinterJob(PrinterJobTypeEnum.UploadPrintMeta,
                    new string[] {
                        messageFile,
                        Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + FileIOUtility.GetFileNameFromFullPath(messageFile)
                    });
                jobList.Add(job);
            }

            // Printers with remote message select get one job that selects the message. Others get
            // a modify job followed by a separate select job. The completion handler goes on the
            // selecting job only, so failures are reported once, for that step.
            if (_printerStatusData.Printer.IsFeatureSupported(PrinterFeatureEnum.RemoteMessageSelectEnabled)) {
                job = new PrinterJob(PrinterJobTypeEnum.GenerateRemoteSelectRipMeta, messageName);
                job.JobCompletedEvent += new EventHandler(BuildMessageJob_JobCompletedEvent);
                jobList.Add(job);
            }
            else {
                job = new PrinterJob(PrinterJobTypeEnum.ModifyPrintMeta, messageName);
                jobList.Add(job);

                job = new PrinterJob(PrinterJobTypeEnum.SelectPrintingMessage);
                job.JobCompletedEvent += new EventHandler(BuildMessageJob_JobCompletedEvent);
                jobList.Add(job);
            }

            // A flush job ends every batch, whichever branch ran.
            job = new PrinterJob(PrinterJobTypeEnum.FlushPrintMeta);
            jobList.Add(job);

            // All jobs run as one cancellable batch through the host connection panel, with a
            // progress title and description, and the panel's result is returned.
            return Host.PrinterConnectionPanelInstance.ExecuteCancellableSimplePrinterJobs(
                this,
                _printerStatusData.Printer,
                ThisUtils.GetResourceString("OPERATOR_UPLOADMSG_TITLE"),
                ThisUtils.GetResourceString("OPERATOR_UPLOADMSG_DESC"),
                jobList);
        }

        private void BuildMessageJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Completion may arrive on a worker thread, so the handler posts itself to the UI
            // thread with BeginInvoke before touching any control.
            if (this.InvokeRequired) {
                this.BeginInvoke(new EventHandler(BuildMessageJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null) {
                // Consider the following situations as error:
                //      1. Error Code is not NO_ERROR.
                //      2. If user cancels the job.
                ValidateJobResultAndDoJobCleanup(job, BuildMessageJob_JobCompletedEvent);

                // After cleanup an error is shown unless the job finished without error, was
                // cancelled by the user, or left no UI message.
                if ((job.CompleteType != ProcessCompleteTypeEnum.NoError) &&
                    (job.CompleteType != ProcessCompleteTypeEnum.UserCancelled) &&
                    !string.IsNullOrEmpty(job.CommandResultUIMessage)) {
                    GeneralUtility.ShowError(this, job.CommandResultUIMessage);
                }
            }
        }


        private bool ValidateJobResultAndDoJobCleanup(PrinterJob job, EventHandler jobComleteHandler)
        {
            // The handler is removed first, so it runs at most once for each subscription.
            job.JobCompletedEvent -= jobComleteHandler;

            bool isSucceeded = true;
            // A failed job that was not cancelled and had no pending cancel cancels every
            // remaining job on the printer's connection, unless the failure was a printer error.
            // Either way the result is false.
            if (!job.Succeeded) {
                if (!job.Canceled && !job.CancelPending) {
                    if (job.CompleteType != ProcessCompleteTypeEnum.PrinterError) {
                        _printerStatusData.Printer.PrinterConnection.NotifyToCancelAllJobs();
                    }
                }

                isSucceeded = false;
            }

            return isSucceeded;
        }


        private PrinterOperatorModeEnum SelectPrinterOperatorMode(PrinterModel printer)
        {
            // On is the preselected mode when there is no printer to ask.
            PrinterOperatorModeEnum mode = PrinterOperatorModeEnum.On;

            if (printer != null) {
                // Runs a GetOpMode job and then reads the mode from the connection's status data,
                // so the dialog opens on the printer's current mode.
                Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(
                    this,
                    printer,
                    ThisUtils.GetResourceString("PRINTERJOB_TITLE_GETOPMODE"),
                    ThisUtils.GetResourceString("PRINTERJOB_DESC_GETOPMODE"),
                    PrinterJobTypeEnum.GetOpMode);

                mode = printer.PrinterConnection.StatusData.PrinterOperatorMode;
            }

            // Using form class.
            using (SelectPrinterOperatorModeForm frm = new SelectPrinterOperatorModeForm()) {
                // The dialog's font is enlarged to 10 points in its own family before the current
                // mode is loaded.
                frm.Font = new Font(frm.Font.FontFamily, 10.0f);
                frm.SetData(mode);
                if (frm.SelectDataUI(this, printer)) {
                    return (PrinterOperatorModeEnum)frm.GetData();
                }
            }

            // Reached when the dialog is cancelled. Callers treat NA as "change nothing".
            return PrinterOperatorModeEnum.NA;
        }


        private void StartStopPrintersOperatorMode(PrinterModel printer, PrinterOperatorModeEnum mode)
        {
            // The feature is checked again here, so calls that reach this method without the
            // earlier check still send nothing to printers without OMEnable.
            if ((printer != null) && printer.IsFeatureSupported(PrinterFeatureEnum.OMEnable)) {
                PrinterJob getOpModeJob = new PrinterJob(PrinterJobTypeEnum.SetOpMode, mode);
                getOpModeJob.JobCompletedEvent += new EventHandler(setOperatorModeJob_JobCompletedEvent);
                // The job is queued on the printer's own connection and execution started. The
                // result arrives later in setOperatorModeJob_JobCompletedEvent.
                printer.PrinterConnection.AddJob(getOpModeJob);
                printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }

        private void setOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Nothing is done while the form is being disposed. This handler uses Invoke, which
            // waits for the UI thread, unlike the BeginInvoke used by the other completion
            // handlers.
            if (this.Disposing) return;

            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(setOperatorModeJob_JobCompletedEvent), sender, e);
                return;
            }
            PrinterJob job = sender as PrinterJob;
            if (job != null) {
                // Unsubscribes, then refreshes the operator-mode icon only if the job succeeded. A
                // failed change leaves the old icon.
                job.JobCompletedEvent -= setOperatorModeJob_JobCompletedEvent;

                if (job.Succeeded) {
                    UpdateUIData_OpMode();
                }
            }
        }


        protected void UpdateUIData_OpMode()
        {
            // Off is assumed when there is no connection. On and InkOnly have their own icons, and
            // every other mode shows the off icon.
            PrinterOperatorModeEnum mode = PrinterOperatorModeEnum.Off;
            if (_printerStatusData.Printer.PrinterConnection != null) {
                mode = _printerStatusData.Printer.PrinterConnection.StatusData.PrinterOperatorMode;
            }

            if (mode == PrinterOperatorModeEnum.On)
                opModePictureBox.Image = ThisUtils.GetResourceImage("status_opmode_on");
            else if (mode == PrinterOperatorModeEnum.InkOnly)
                opModePictureBox.Image = ThisUtils.GetResourceImage("status_opmode_persistent");
            else
                opModePictureBox.Image = ThisUtils.GetResourceImage("status_opmode_off");
        }

        #endregion




        #region Private Implementation - UI Data Update

        private void AttachPrinterEventHandlers()
        {
            // Detaching first means calling this more than once still leaves each handler
            // subscribed exactly once.
            DetachPrinterEventHandlers();

            PrinterConnectionModel printerConn = _printerStatusData.Printer.PrinterConnection;

            printerConn.PrinterConnectedHandler += new EventHandler(conn_PrinterConnectedHandler);
            printerConn.PrinterConnectFailureHandler += new EventHandler(conn_PrinterConnectedFailureHandler);
            printerConn.PrinterDisconnectedHandler += new EventHandler(conn_PrinterDisconnectedHandler);

            printerConn.TcpConnection.TcpRequestingEvent += new TcpConnectionEventHandler(TcpConnection_TcpRequestingEvent);
            printerConn.TcpConnection.TcpRequestCompletedEvent += new TcpConnectionEventHandler(TcpConnection_TcpRequestCompletedEvent);
            printerConn.TcpConnection.TcpConnectingEvent += new TcpConnectionEventHandler(TcpConnection_TcpConnectingEvent);
            printerConn.TcpConnection.TcpConnectCompletedEvent += new TcpConnectionEventHandler(TcpConnection_TcpConnectCompletedEvent);

            printerConn.FtpConnection.FtpRequestingEvent += new FtpConnectionEventHandler(FtpConnection_FtpRequestingEvent);
            printerConn.FtpConnection.FtpRequestCompletedEvent += new FtpConnectionEventHandler(FtpConnection_FtpRequestCompletedEvent);
        }


        private void DetachPrinterEventHandlers()
        {
            PrinterConnectionModel printerConn = _printerStatusData.Printer.PrinterConnection;

            // Removing freshly created delegates works with default event accessors because
            // delegate equality compares target and method. Removing a handler that was never
            // added does nothing, which is why AttachPrinterEventHandlers can call this first.
            printerConn.PrinterConnectedHandler -= new EventHandler(conn_PrinterConnectedHandler);
            printerConn.PrinterConnectFailureHandler -= new EventHandler(conn_PrinterConnectedFailureHandler);
            printerConn.PrinterDisconnectedHandler -= new EventHandler(conn_PrinterDisconnectedHandler);

            printerConn.TcpConnection.TcpConnectingEvent -= new TcpConnectionEventHandler(TcpConnection_TcpConnectingEvent);
            printerConn.TcpConnection.TcpConnectCompletedEvent -= new TcpConnectionEventHandler(TcpConnection_TcpConnectCompletedEvent);
            printerConn.TcpConnection.TcpRequestingEvent -= new TcpConnectionEventHandler(TcpConnection_TcpRequestingEvent);
            printerConn.TcpConnection.TcpRequestCompletedEvent -= new TcpConnectionEventHandler(TcpConnection_TcpRequestCompletedEvent);

            printerConn.FtpConnection.FtpRequestingEvent -= new FtpConnectionEventHandler(FtpConnection_FtpRequestingEvent);
            printerConn.FtpConnection.FtpRequestCompletedEvent -= new FtpConnectionEventHandler(FtpConnection_FtpRequestCompletedEvent);
        }


        private void conn_PrinterConnectedHandler(object sender, EventArgs e)
        {
            // Shows the connected image without touching the request icon, reads the address text
            // again from the printer, then updates which controls are enabled.
            SetCommunicationStatus(IMGKEY_CONNECTED, null, null, false);
            printerIPLabel.Text = _printerStatusData.Printer.IP;

            UpdatePrinterConnectStatus(sender, e);
        }

        private void conn_PrinterConnectedFailureHandler(object sender, EventArgs e)
        {
            // A failed connection shows the connecting image, which is the offline image, and
            // clears the request icon.
            SetCommunicationStatus(IMGKEY_CONNECTING, string.Empty, null, false);

            UpdatePrinterConnectStatus(sender, e);
        }

        private void conn_PrinterDisconnectedHandler(object sender, EventArgs e)
        {
            string imageKey = Host.PrinterManagerInstance.IsPrinterOnline(_printerStatusData.Printer) ? IMGKEY_ONLINE : IMGKEY_OFFLINE;
            imageKey = IMGKEY_OFFLINE;

            // The status icon gets the key chosen above and the request icon is cleared before
            // controls are enabled or disabled.
            SetCommunicationStatus(imageKey, string.Empty, null, false);

            UpdatePrinterConnectStatus(sender, e);
        }


        private void TcpConnection_TcpConnectingEvent(object sender, TcpConnectionEventArgs e)
        {
            // While a TCP connection is being made, the status shows the connecting image and the
            // request icon is lit. The event's UI message is passed along as info text.
            SetCommunicationStatus(IMGKEY_CONNECTING, IMGKEY_REQUESTING, e.UIMessage, false);
        }

        private void TcpConnection_TcpConnectCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            // A null status key means the connected image appears only if the connection is now
            // up. The request icon is cleared.
            SetCommunicationStatus(null, string.Empty, e.UIMessage, false);
        }

        private void TcpConnection_TcpRequestingEvent(object sender, TcpConnectionEventArgs e)
        {
            // TCP and FTP request events only light or clear the request icon, and leave the
            // status icon to the null rule in SetCommunicationStatus.
            SetCommunicationStatus(null, IMGKEY_REQUESTING, e.UIMessage, false);
        }

        private void TcpConnection_TcpRequestCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            SetCommunicationStatus(null, string.Empty, e.UIMessage, false);
        }


        private void FtpConnection_FtpRequestingEvent(object sender, FtpConnectionEventArgs e)
        {
            SetCommunicationStatus(null, IMGKEY_REQUESTING, e.UIMessage, false);
        }

        private void FtpConnection_FtpRequestCompletedEvent(object sender, FtpConnectionEventArgs e)
        {
            SetCommunicationStatus(null, string.Empty, e.UIMessage, false);
        }


        private void _printerStatusData_StatusDataChanged(object sender, EventArgs e)
        {
            // Status changes can be raised off the UI thread, so the handler posts itself back
            // with BeginInvoke before reading the flags.
            if (this.InvokeRequired) {
                this.BeginInvoke(new EventHandler(_printerStatusData_StatusDataChanged), sender, e);
                return;
            }

            DataEventArgs dataEventArgs = e as DataEventArgs;
            // e must be a DataEventArgs whose Data holds the flag set, because any other argument
            // gives a null reference here. Each set flag refreshes one area: ProductionCounter
            // together with InkLevels updates only the counter label and the ink rows.
            PrinterStatusModel.UIUpdateFlagEnum flag = (PrinterStatusModel.UIUpdateFlagEnum)dataEventArgs.Data;

            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.ProductionCounter)) {
                productionCounterLabel.Text = _printerStatusData.ProductionCounter.ToString();
            }
            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.PrinterTime)) {
                // The g format is the culture's short date and short time, without seconds.
                datetimeLabel.Text = _printerStatusData.CurrentTime.ToString("g");
            }
            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.PrintingMessage)) {
                messageNameLabel.Text = _printerStatusData.PrintingMessage;
            }

            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.InkLevels)) {
                UpdateUIData_InkLevels(_printerStatusData.InkLevel);
            }
            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.HeadTemperature)) {
                UpdateUIData_HeadTemperature(_printerStatusData.HeadTemperature);
            }
            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.PrinterOperatorMode)) {
                UpdateUIData_OpMode();
            }
            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.PrintPreview)) {
                UpdateUIData_PrintPreview();
            }
            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.PrintTriggerStatus)) {
                UpdateUIData_PrintTriggerStatus();
            }

            if (flag.HasFlag(PrinterStatusModel.UIUpdateFlagEnum.UserDataButton)) {
                UpdateUIData_UserData();
            }
        }




        #region Device Communication Status Update

        /// <summary>
        /// Lets BeginInvoke carry the four arguments of SetCommunicationStatus to the UI thread.
        /// </summary>
        private delegate void SetCommunicationStatusDelegate(string printerStatusImageKey, string printerRequestImageKey, string infoText, bool errorStatus);

        private void SetCommunicationStatus(string printerStatusImageKey, string printerRequestImageKey, string infoText, bool errorStatus)
        {
            // Calls made during or after disposal are dropped, because the posted call would
            // otherwise reach disposed controls.
            if (this.IsDisposed || this.Disposing) return;

            if (this.InvokeRequired) {
                this.BeginInvoke(new SetCommunicationStatusDelegate(SetCommunicationStatus), printerStatusImageKey, printerRequestImageKey, infoText, errorStatus);
                return;
            }

            try {

                // Each key has three meanings: null leaves that icon alone, an empty string clears
                // it, and any other value is looked up in printerStatusImageList. For the status
                // icon, null still switches to the connected image when the connection is up.
                // Exceptions while setting images are swallowed.
                if (printerStatusImageKey != null) {
                    // A key missing from the list gives a null image, which clears the icon.
                    if (printerStatusImageKey != string.Empty) printerStatusPictureBox.Image = printerStatusImageList.Images[printerStatusImageKey];
                    else printerStatusPictureBox.Image = null;
                }
                else if (_printerStatusData.Printer.PrinterConnection.IsConnected()) {
                    printerStatusPictureBox.Image = printerStatusImageList.Images[IMGKEY_CONNECTED];
                }

                if (printerRequestImageKey != null) {
                    if (printerRequestImageKey != string.Empty) commStatusPictureBox.Image = printerStatusImageList.Images[printerRequestImageKey];
                    else commStatusPictureBox.Image = null;
                }
            }
            catch (Exception) { }
        }


        private void UpdatePrinterConnectStatus(object sender, EventArgs e)
        {
            if (this.InvokeRequired) {
                this.BeginInvoke(new EventHandler(UpdatePrinterConnectStatus), sender, e);
                return;
            }

            // Controls are usable when the connection is up or the printer manager reports the
            // printer online.
            bool isConnectedOrOnline = _printerStatusData.Printer.PrinterConnection.IsConnected()
                    || Host.PrinterManagerInstance.IsPrinterOnline(_printerStatusData.Printer);

            // Serial number and address are also drawn in grey when neither holds, and a disabled
            // print-state label loses its status colour.
            snLabel.Enabled = printerIPLabel.Enabled = isConnectedOrOnline;
            snLabel.ForeColor = printerIPLabel.ForeColor = isConnectedOrOnline ? SystemColors.ControlText : SystemColors.GrayText;

            picturePanel.Enabled = isConnectedOrOnline;
            messageNameLabel.Enabled = isConnectedOrOnline;
            productionCounterLabel.Enabled = isConnectedOrOnline;
            datetimeLabel.Enabled = isConnectedOrOnline;
            opModePictureBox.Enabled = isConnectedOrOnline;
            printingStatusLabel.Enabled = isConnectedOrOnline;
            if (!isConnectedOrOnline) {
                printingStatusLabel.BackColor = SystemColors.Control;
            }

            // Every control in the head table gets the same state, including the rows built in
            // Load.
            foreach (Control control in this.headTableLayoutPanel.Controls) {
                control.Enabled = isConnectedOrOnline;
            }
            // Disabled bars are reset to 0. Since the loop above gave every head control the same
            // state, either all bars keep their values or all are zeroed.
            foreach (ProgressBar progressBar in _inkLevelProgressBars) {
                if (!progressBar.Enabled) {
                    progressBar.Value = 0;
                }
            }
        }


        #endregion




        #region Status UI Data Update

        protected void UpdateUIData_PrintTriggerStatus()
        {
            // Chooses one of four texts and colours from the printing and repeat flags. Repeat
            // printing is blue and normal printing green, and both not-printing cases share the
            // same red. The designer gives the label white text.
            string printingStatus = string.Empty;
            Color backColor = Color.Transparent;
            bool repeatPrinting;
            bool isPrinting = _printerStatusData.IsPrinting(out repeatPrinting);
            if (repeatPrinting) {
                if (isPrinting) {
                    printingStatus = ThisUtils.GetResourceString("OPERATOR_STATUS_REPEATPRINTING");
                    backColor = Color.Blue;
                }
                else {
                    printingStatus = ThisUtils.GetResourceString("OPERATOR_STATUS_REPEATNOTPRINTING");
                    backColor = Color.FromArgb(218, 38, 38);
                }
            }
            else {
                if (isPrinting) {
                    printingStatus = ThisUtils.GetResourceString("OPERATOR_STATUS_PRINTING");
                    backColor = Color.FromArgb(6, 176, 37);
                }
                else {
                    printingStatus = ThisUtils.GetResourceString("OPERATOR_STATUS_NOTPRINTING");
                    backColor = Color.FromArgb(218, 38, 38);
                }
            }
            printingStatusLabel.Text = printingStatus;
            printingStatusLabel.BackColor = backColor;
        }



        private void UpdateUIData_UserData()
        {
            // Visible follows whether the current message has user data, and Enabled follows the
            // PrintingUserData user feature. The picture box and the menu item are set together,
            // which userDataToolStripMenuItem_Click relies on.
            userDataPictureBox.Visible = userDataToolStripMenuItem.Visible = _printerStatusData.IsUserDataMessage;
            userDataPictureBox.Enabled = userDataToolStripMenuItem.Enabled = Host.IsUserFeatureEnabled(UserFeatureEnum.PrintingUserData);
        }


        private void UpdateUIData_InkLevels(float[] values)
        {
            // Both thresholds are inclusive: 10 and below is red, 11 to 15 yellow, above 15
            // normal.
            const int LEVEL_RED = 10;
            const int LEVEL_YELLOW = 15;

            for (int i = 0; i < _inkLevelLabels.Length; ++i) {
                // Rows beyond the supplied values, or all rows when values is null, are disabled,
                // blanked and set to 0.
                if ((values != null) && (values.Length > i)) {
                    _inkLevelLabels[i].Enabled = true;
                    _inkLevelProgressBars[i].Enabled = true;

                    // Math.Round rounds halves to even by default: 10.5 becomes 10 and shows red,
                    // 12.4 becomes 12 and shows yellow, 15.6 becomes 16 and shows normal.
                    int value = (int)Math.Round(values[i]);

                    // Sends the progress bar set-state message (PBM_SETSTATE): 1 is normal, 2
                    // error and 3 paused. This colours the bar's fill to match the label: red at
                    // the low threshold, yellow at the warning one.
                    IntPtr state = new IntPtr(1);
                    if (value <= LEVEL_RED) state = new IntPtr(2);
                    else if (value <= LEVEL_YELLOW) state = new IntPtr(3);
                    User32Api.SendMessage(_inkLevelProgressBars[i].Handle, 0x0410, state, IntPtr.Zero);

                    if (value <= LEVEL_RED) {
                        _inkLevelLabels[i].ForeColor = System.Drawing.Color.White;
                        _inkLevelLabels[i].BackColor = System.Drawing.Color.FromArgb(218, 38, 38);
                    }
                    else if (value <= LEVEL_YELLOW) {
                        _inkLevelLabels[i].ForeColor = System.Drawing.Color.White;
                        _inkLevelLabels[i].BackColor = System.Drawing.Color.FromArgb(218, 203, 38);
                    }
                    else {
                        _inkLevelLabels[i].ForeColor = SystemColors.ControlText;
                        _inkLevelLabels[i].BackColor = SystemColors.Control;
                    }
                    _inkLevelLabels[i].Text = value + "%";

                    // The value is set and painted under a maximum of 101, then the maximum goes
                    // back to 100. A rounded value below 0 or above 101 makes the Value setter
                    // throw.
                    _inkLevelProgressBars[i].Maximum = 101;
                    _inkLevelProgressBars[i].Value = value;
                    _inkLevelProgressBars[i].Invalidate();
                    _inkLevelProgressBars[i].Update();
                    _inkLevelProgressBars[i].Maximum = 100;
                }
                else {
                    _inkLevelLabels[i].Enabled = false;
                    _inkLevelProgressBars[i].Enabled = false;

                    _inkLevelLabels[i].Text = string.Empty;
                    _inkLevelProgressBars[i].Value = 0;
                    _inkLevelLabels[i].ForeColor = SystemColors.ControlText;
                    _inkLevelLabels[i].BackColor = SystemColors.Control;
                }
            }
        }


        private void UpdateUIData_HeadTemperature(float[] values)
        {
            // Does nothing when the printer gave no limits at construction, because then Load
            // built no temperature labels.
            if (_headTemperatureLabels == null) return;

            // Limits are read again on every update. Index 0 is a lower bound, and indexes 1 and 2
            // are two upper bounds, with 2 checked first. A limit of 0 or less turns its check
            // off. values must not be null.
            float[] temperedLimits = _printerStatusData.Printer.GetHeadTemperatureLimit();
            if (temperedLimits != null) {
                for (int i = 0; i < _headTemperatureLabels.Length; ++i) {
                    // With limits 20, 40 and 50: 15 shows blue, 55 red, 45 orange and 30 green. A
                    // reading of 0 or less, or a head with no reading, is blanked and disabled.
                    if ((i < values.Length) && (values[i] > 0)) {
                        if ((values[i] < temperedLimits[0]) && (temperedLimits[0] > 0)) {
                            _headTemperatureLabels[i].BackColor = Color.Blue;
                            _headTemperatureLabels[i].ForeColor = Color.Yellow;
                        }
                        else if ((values[i] > temperedLimits[2]) && (temperedLimits[2] > 0)) {
                            _headTemperatureLabels[i].BackColor = Color.Red;
                            _headTemperatureLabels[i].ForeColor = Color.White;
                        }
                        else if ((values[i] > temperedLimits[1]) && (temperedLimits[1] > 0)) {
                            _headTemperatureLabels[i].BackColor = Color.Orange;
                            _headTemperatureLabels[i].ForeColor = Color.DarkRed;
                        }
                        else {
                            _headTemperatureLabels[i].BackColor = Color.ForestGreen;
                            _headTemperatureLabels[i].ForeColor = Color.White;
                        }
                        _headTemperatureLabels[i].Text = GeneralUtility.GetTemperatureWithUnit(values[i]);
                        _headTemperatureLabels[i].Enabled = true;
                    }
                    else {
                        _headTemperatureLabels[i].Text = string.Empty;
                        _headTemperatureLabels[i].Enabled = false;
                    }
                }
            }
        }


        private void UpdateUIData_PrintPreview()
        {
            // The old background is kept so it can be disposed after the swap. Nothing happens
            // when the model still holds the same bitmap.
            Image picture = picturePanel.BackgroundImage;

            if (picture != _printerStatusData.PreviewBitmap) {
                picturePanel.BackgroundImage = _printerStatusData.PreviewBitmap;

                if (picture != null) {
                    // The old image is disposed only when it is neither the new background nor the
                    // bitmap open in the enlarged dialog. In that second case picturePanel_Click
                    // disposes it after the dialog closes.
                    if ((picture != picturePanel.BackgroundImage) && (picture != _inUseBitmap)) {
                        picture.Dispose();
                    }
                }
            }
        }

        #endregion

        #endregion




        #region Private Implementation -- Printer Settings

        /// <summary>
        /// Printer settings.
        /// </summary>
        /// <param name="itemKey">
        /// Which kind of printer setting panel to display.
        /// If the value is "DATAID_AUTO", it accepts [required extra parameter] messageName.
        /// </param>
        /// <param name="extraParams">
        /// [required extra parameter] Some settings require extra parameters.
        /// </param>
        /// <returns>
        /// Indicates whether the setting task is cancelled or not.
        /// </returns>
        private bool PrinterSetting(string itemKey, params object[] extraParams)
        {
            // Maps itemKey to a settings panel. DATAID uses the server details from the monitor
            // setting when database support is on, and a default panel otherwise. INFORMATION only
            // shows the information dialog, and an unknown key builds no panel. The result is true
            // only when the settings dialog closes with OK, so INFORMATION and unknown keys return
            // false.
            IPrinterSettingPanel settingPanel = null;

            PrinterMonitorSetting setting;
            if (itemKey == "DATAID") {
                setting = _printerStatusData.Setting;
                if ((setting != null) && setting.DBServerSupport) {
                    settingPanel = new PrinterSetting_DBServerDataID(
                        setting.DBServerName,
                        setting.DBServerIP,
                        setting.DBServerTcpPort,
                        _printerStatusData.PrintingMessage);
                }
                else {
                    settingPanel = new PrinterSetting_DBServerDataID();
                }
            }
            else if (itemKey == "RESETINKLEVEL") {
                settingPanel = new PrinterSetting_ResetInkLevel();
            }
            else if (itemKey == "CPMAX") {
                settingPanel = new PrinterSetting_CpMax();
            }

            // Extra parameterized settings.
            else if (itemKey == "DATAID_AUTO") {
                // extraParams must have at least one element, or this line throws. A first element
                // that is not a string is passed as null.
                settingPanel = new PrinterSetting_DBServerDataID(extraParams[0] as string);
            }

            else if (itemKey == "INFORMATION") {
                ShowPrinterInformation();
                settingPanel = null;
            }

            bool isSucceeded = false;
            if (settingPanel != null) {
                using (PrinterSettingContainerForm frm = new PrinterSettingContainerForm()) {
                    try {
                        // The title key is built from itemKey: CPMAX reads
                        // OPERATOR_SETTINGS_CPMAX, the same key Load uses for the menu text.
                        string title = ThisUtils.GetResourceString("OPERATOR_SETTINGS_" + itemKey);
                        if (!frm.Initialize(settingPanel, _printerStatusData.Printer, title)) {
                            // A failed Initialize throws with an empty message. The catch below
                            // shows no error for an empty message, so this ends the dialog
                            // silently and leaves the result false.
                            throw new Exception(string.Empty);
                        }

                        if (frm.ShowDialog(this) == DialogResult.OK) {
                            isSucceeded = true;
                        }
                    }
                    catch (Exception e) {
                        if (!string.IsNullOrEmpty(e.Message)) {
                            GeneralUtility.ShowError(this, e.Message);
                        }
                    }
                    finally {
                        // Close runs after success, cancel or error alike, and the using block
                        // then disposes the form.
                        frm.Close();
                    }
                }
            }
            return isSucceeded;
        }

        #endregion
    }
}
