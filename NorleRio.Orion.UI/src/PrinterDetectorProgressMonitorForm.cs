/*
 * Shows a modal dialog that reports printer detection progress through IProgressMonitor. Callers
 * on any thread use SetJobProgress and SetJobCompleted, which queue the matching Internal methods
 * onto the UI thread with BeginInvoke. Each progress update moves the bar and status label, then
 * adds or updates one list row per PrinterDetectData instance: jobId "ip" goes to the IP-scan path
 * and every other id to the UDP/TCP path. After every row update the rows are re-sorted by the
 * last clicked column. The form refuses to close until completion is signalled, then closes itself
 * after CloseDelay unless a detection error row has been kept and IgnoreError is off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	public class PrinterDetectorProgressMonitorForm : OrionFormBase, IProgressMonitor
	{
        #region Fields

        // percentage text
        private string _percentMacro;

	    /// <summary>
	    /// Set when the user answers Yes to the cancel prompt, or on any close after completion.
	    /// IsCanceled reports it, and it cuts short the close-delay wait loop.
	    /// </summary>
	    private bool _canceled = false;
		/// <summary>
		/// Stays false until SetJobCompletedInternal runs. Until then FormClosing cancels every
		/// close attempt: the button, the title bar or the Escape key mapped through CancelButton.
		/// </summary>
		private bool _okToClose = false;
		/// <summary>
		/// True from Load until FormClosed, so callers can tell whether the form is shown and can
		/// take queued updates.
		/// </summary>
		private bool _isReady = false;
        /// <summary>
        /// Only the UDP/TCP path sets this. Once true, it stops the automatic close at completion
        /// unless IgnoreError is set or the run was cancelled.
        /// </summary>
        private bool _printerDetectError = false; // indicate whether there is printer detected error
	    /// <summary>
	    /// When true, the form closes automatically after completion even if error rows were seen.
	    /// </summary>
	    private bool _ignoreError = false;
        /// <summary>
        /// Turned into 100 ms waits at completion; the default 1000 gives 10 waits.
        /// </summary>
        private int _closeDelay = 1000; // milli second

        // TCP multicast f/b sends multiple results
        private bool _tcpStarted = false;

        private Label label1;
        private ProgressBar progressBar;
        private Button cancelButton;
        private Label percentLabel;
        /// <summary>
        /// Columns are added in this order in InitializeComponent: Result, Printer, Type, SerialNo,
        /// Heads, Jets, IP, DetectError, Mac. This order matches the column index constants and the
        /// SubItems indices 0 to 8 used below.
        /// </summary>
        private ListView printersListView;
        private ColumnHeader IP;
        private ColumnHeader Type;
        private ColumnHeader SerialNo;
        private Label label2;
        private Label currentStatusLabel;
        private ColumnHeader Printer;
        private ColumnHeader Heads;
        private ColumnHeader Jets;
        private ColumnHeader DetectError;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private ImageList imageList;
	    private ColumnHeader Result;
	    private ColumnHeader Mac;

        // index of column user last clicked. -1 indicates they last click the same column (to set DESC)
        private int _lastClickedColumn = int.MaxValue;

        private IContainer components = null;

        #endregion

        #region Constructor

        public PrinterDetectorProgressMonitorForm()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

    	#endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when PrinterDetector.GetNICAdapters returns a non-null, non-empty
        /// list. Any exception gives false, and its message is shown with parent as owner only when
        /// promptError is set.
        /// </summary>
        public static bool IsNICAvailable(IWin32Window parent, bool promptError)
        {
            IList<NetworkInterface> nics;
	        try
	        {
				nics = PrinterDetector.GetNICAdapters(string.Empty, true);
				return (nics != null && nics.Count > 0);
	        }
	        catch (Exception err)
	        {
				if (promptError) GeneralUtility.ShowError(parent, err.Message, null);
	        }
	        return false;
        }

        public bool IgnoreError
        {
            get { return _ignoreError; }
            set { _ignoreError = value; }
        }

        /// <summary>
        /// Set delay (in millisecond) to close form after job is completed
        /// </summary>
        public int CloseDelay
        {
            get { return _closeDelay; }
            set { _closeDelay = value; }
        }

	    #endregion

        #region Private Methods
        #region GUI Event Methods

        /// <summary>
        /// The designer text of percentLabel is kept as the format string for string.Format with
        /// the progress value. It must be captured here, before the first SetJobProgressInternal
        /// call below uses it.
        /// </summary>
        private void PrinterDectorProgressMonitorForm_Load(object sender, EventArgs e)
        {
            GeneralUtility.SetControlDoubleBuffered(printersListView);
            _percentMacro = percentLabel.Text;
            _isReady = true;
            _canceled = false;
            SetJobProgressInternal(0, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// Before completion, answering Yes only raises _canceled so the running job can stop; the
        /// close is still refused either way. After completion the close goes ahead and _canceled
        /// is raised so the wait loop in SetJobCompletedInternal exits.
        /// </summary>
        private void PrinterDectorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_okToClose)
            {
                string message = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");
                if (GeneralUtility.YesToPrompt(this, message, false, Text))
                {
                    _canceled = true;
                }

                e.Cancel = true;
            }
            else
            {
                _canceled = true;
            }
        }

        private void PrinterDectorProgressMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _isReady = false;
        }
        
        /// <summary>
        /// Returns without waiting; the update runs later on the UI thread. BeginInvoke needs the
        /// window handle, so calls should come only while IsReady is true.
        /// </summary>
        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal),
                        new object[] {progress, status, data, jobId});
        }

        public bool IsCanceled()
        {
            return _canceled;
        }

        public bool IsPaused()
        {
            // Pausing is not supported; this always reports not paused.
            return false;
        }

        /// <summary>
        /// Queued like SetJobProgress, so completion is handled after any progress updates queued
        /// before it.
        /// </summary>
        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            BeginInvoke(new SetJobCompletedDelegate(SetJobCompletedInternal),
                        new object[] {completeFlag, data, jobId});

        }

        public bool IsReady()
        {
            return _isReady;
        }

        /// <summary>
        /// ShowDialog blocks the calling thread until the form closes, so progress must come from
        /// another thread.
        /// </summary>
        public void ShowUI(IWin32Window owner)
        {
            ShowDialog(owner);
        }

        /// <summary>
        /// Goes through FormClosing, so before completion this only asks for confirmation.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Negative progress never moves the bar. Zero is always applied, and other values only
        /// when they differ from the current value. Once TCP has started, only larger values are
        /// accepted: with the bar at 60, a late 40 is dropped. A value of 100 sets Maximum to 99
        /// while the label still reads 100%, and the next call resets Maximum to 100.
        /// </summary>
        private void SetJobProgressInternal(int progress, string status, object data, string jobId)
        {
            // restore obsolete maximum as the wireless & tether print monitor reuses the same UI
            progressBar.Maximum = 100;

            // ignore invalid progress (when TCP listner is also running) and duplicate progress (when ...)
            if (progress >= 0 && (progress == 0 || progress != progressBar.Value))
            {
                // Since TCP udp might returns later, don't use smaller progress
                // resulting in going back and forth on progress bar
                if (!_tcpStarted || progress > progressBar.Value)
                {
                    progressBar.Value = progress;

                    // sometime display 100%, but printer detection is still going on.
                    // therefore, hop it further down so that the user is not confused
                    if (progress == 100) progressBar.Maximum = 99;
                    percentLabel.Text = string.Format(_percentMacro, progress);
                }
            }

            // show most recent status
            if (status != null)
            {
                currentStatusLabel.Text = status;

                // A negative progress with a status also shows that status as a modal error dialog
                // on the UI thread.
                if (progress < 0)
                {
                    GeneralUtility.ShowError(this, status, null);
                }
            }


            // Only the exact id "ip" takes the scan path; null, "tcp" and any other id take the
            // UDP/TCP path.
            if (jobId == "ip")
            {
                SetJobProgressInternal_scanip(data, jobId);
            }
            else
            {
                SetJobProgressInternal_udptcp(data, jobId);
            }

            // update UI immediately
            this.Update();
        }

        /// <summary>
        /// The first "tcp" call switches every row still showing the "Item" icon to "Executing".
        /// Rows are found by reference equality on Tag, so only the same PrinterDetectData instance
        /// updates an existing row; a different instance always adds a new row.
        /// </summary>
        private void SetJobProgressInternal_udptcp(object data, string jobId)
        {
            ListViewItem lvi;
            if (!_tcpStarted && jobId == "tcp")
            {
                _tcpStarted = true;

                // udp is ongoing until all responses are received (from prior step)
                foreach (ListViewItem li in printersListView.Items)
                {
                    lvi = (ListViewItem)li;
                    if (lvi.ImageKey == "Item") lvi.ImageKey = "Executing";
                }
            }

            var pdd = data as PrinterDetectData;
            if (pdd != null)
            {
                // has each display item go through
                lvi = null;
                foreach (ListViewItem li in printersListView.Items)
                {
                    if (li.Tag == pdd)
                    {
                        lvi = li;
                        break;
                    }
                }

                // this is a new printer; create a row for it
                if (lvi == null)
                {
                    // SubItems is padded to the column count so that indices 1 to 8 below exist;
                    // cell 0 holds only the status icon.
                    lvi = new ListViewItem();
                    lvi.Text = string.Empty; // leave treevalue blank; it is used for responses later
                    while (lvi.SubItems.Count < printersListView.Columns.Count) lvi.SubItems.Add(string.Empty);

                    printersListView.Items.Add(lvi);

                    // A new row shows "Executing", or "Failure" when the first report already has
                    // an error. The final icon is set when the same instance is reported again.
                    lvi.ImageKey = pdd.ErrorLevel == 0 ? "Executing" : "Failure";

                    // ask them to use item style so color change in each cell
                    lvi.UseItemStyleForSubItems = false;

                    lvi.Tag = pdd;
                }
                else
                {
                    // ErrorLevel 0 shows "Printer", 1 shows "Warning", and any other value shows
                    // "Failure".
                    if (pdd.ErrorLevel == 0)
                    {
                        lvi.ImageKey = "Printer";
                    }
                    else if (pdd.ErrorLevel == 1)
                    {
                        lvi.ImageKey = "Warning";
                    }
                    else
                    {
                        lvi.ImageKey = "Failure";
                    }
                }

                // A missing value shows as "?". The type falls back from PrinterType.Id to
                // PrinterTypeId, then to "?" only when that id is empty.
                lvi.SubItems[1].Text = pdd.Printer.PrettyName != null ? pdd.Printer.PrettyName : "?";
                lvi.SubItems[2].Text = pdd.Printer.PrinterType != null
                                            ? pdd.Printer.PrinterType.Id
                                            : pdd.Printer.PrinterTypeId != string.Empty ? pdd.Printer.PrinterTypeId : "?";
                lvi.SubItems[3].Text = pdd.Printer.SerialNo != null ? pdd.Printer.SerialNo : "?";
                lvi.SubItems[4].Text = pdd.Printer.Heads > 0 ? pdd.Printer.Heads.ToString() : "?";
                // The jet count is read from the first printhead, so Heads > 0 is taken to mean
                // Printheads has at least one entry.
                lvi.SubItems[5].Text = pdd.Printer.Heads > 0 ? pdd.Printer.Printheads[0].Jets.ToString() : "?";
                lvi.SubItems[6].Text = pdd.Printer.IP;
                lvi.SubItems[7].Text = pdd.ErrorMessage;
                lvi.SubItems[8].Text = pdd.Printer.MacAddress;

                // Level 2 greys the whole row and leaves only the error text dark red. Level 1
                // colours only the error cell.
                if (pdd.ErrorLevel == 2)
                {
                    for (int i = 0; i <= lvi.SubItems.Count - 1; i++)
                        lvi.SubItems[i].ForeColor = Color.DarkGray;

                    lvi.SubItems[7].ForeColor = Color.DarkRed;
                }
                else if (pdd.ErrorLevel != 0)
                {
                    // one cell's color not changed; two steps to ensure the color changes are shown
                    lvi.UseItemStyleForSubItems = false;
                    lvi.SubItems[7].ForeColor = Color.DarkRed;
                }

                // Any nonzero level holds the form open at completion, even if a later report for
                // the same row is clean.
                if (pdd.ErrorLevel != 0) _printerDetectError = true;

                // sort rows
                printersListView_ColumnClick(printersListView, null);

                // ajust column width
                printersListView.AutoResizeColumn(6, ColumnHeaderAutoResizeStyle.HeaderSize);
                printersListView.AutoResizeColumn(7, ColumnHeaderAutoResizeStyle.HeaderSize);
                printersListView.AutoResizeColumn(8, ColumnHeaderAutoResizeStyle.HeaderSize);
                lvi.EnsureVisible();
            }
        }

        /// <summary>
        /// Reports with a null or empty PrinterTypeId are ignored here. Unlike the UDP/TCP path,
        /// the icon is set from ErrorLevel on every call, including the first.
        /// </summary>
        private void SetJobProgressInternal_scanip(object data, string jobId)
        {   
            var pdd = data as PrinterDetectData;
            if (pdd != null && !string.IsNullOrEmpty(pdd.Printer.PrinterTypeId))
            {
                // has each display item go through
                ListViewItem lvi = null;
                foreach (ListViewItem li in printersListView.Items)
                {
                    if (li.Tag == pdd)
                    {
                        lvi = li;
                        break;
                    }
                }

                // this is a new printer; create a row for it
                if (lvi == null)
                {
                    lvi = new ListViewItem();
                    lvi.Text = string.Empty; // leave treevalue blank; it is used for responses later
                    while (lvi.SubItems.Count < printersListView.Columns.Count) lvi.SubItems.Add(string.Empty);

                    printersListView.Items.Add(lvi);
                    lvi.UseItemStyleForSubItems = false;
                    lvi.Tag = pdd;
                }

                if (pdd.ErrorLevel == 0)
                {
                    lvi.ImageKey = "Printer";
                }
                else if (pdd.ErrorLevel == 1)
                {
                    lvi.ImageKey = "Warning";
                }
                else
                {
                    lvi.ImageKey = "Failure";
                }

                lvi.SubItems[1].Text = pdd.Printer.PrettyName != null ? pdd.Printer.PrettyName : "?";
                lvi.SubItems[2].Text = pdd.Printer.PrinterType != null
                                            ? pdd.Printer.PrinterType.Id
                                            : pdd.Printer.PrinterTypeId != string.Empty ? pdd.Printer.PrinterTypeId : "?";
                lvi.SubItems[3].Text = pdd.Printer.SerialNo != null ? pdd.Printer.SerialNo : "?";
                lvi.SubItems[4].Text = pdd.Printer.Heads > 0 ? pdd.Printer.Heads.ToString() : "?";
                lvi.SubItems[5].Text = pdd.Printer.Heads > 0 ? pdd.Printer.Printheads[0].Jets.ToString() : "?";
                lvi.SubItems[6].Text = pdd.Printer.IP;
                lvi.SubItems[7].Text = pdd.ErrorMessage;
                lvi.SubItems[8].Text = pdd.Printer.MacAddress;

                if (pdd.ErrorLevel == 2)
                {
                    for (int i = 0; i <= lvi.SubItems.Count - 1; i++)
                        lvi.SubItems[i].ForeColor = Color.DarkGray;

                    lvi.SubItems[7].ForeColor = Color.DarkRed;
                }
                else if (pdd.ErrorLevel != 0)
                {
                    // one cell's color not changed; two steps to ensure the color changes are shown
                    lvi.UseItemStyleForSubItems = false;
                    lvi.SubItems[7].ForeColor = Color.DarkRed;
                }

                // This method is only called with "ip", so any row with an error is removed right
                // after it is built. Scan errors therefore never stay listed and never set
                // _printerDetectError.
                if (pdd.ErrorLevel != 0 && jobId == "ip")
                {
                    printersListView.Items.Remove(lvi);
                }
                else
                {
                    // sort rows
                    printersListView_ColumnClick(printersListView, null);

                    // ajust column width
                    printersListView.AutoResizeColumn(6, ColumnHeaderAutoResizeStyle.HeaderSize);
                    printersListView.AutoResizeColumn(7, ColumnHeaderAutoResizeStyle.HeaderSize);
                    printersListView.AutoResizeColumn(8, ColumnHeaderAutoResizeStyle.HeaderSize);
                    lvi.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Marks the form closable and relabels the button first. If the form is not closed
        /// automatically, it stays open for the user to close.
        /// </summary>
        private void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            _okToClose = true;
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");

            // if there are error, don't close the form automatically
            // monitor will show error message and close the form when done
            if (!_printerDetectError || _ignoreError || _canceled)
            {
                // wait a bit so user see the progress again (because sometimes
				// we display less than 100% for prog bar value
				var retries = (int)Math.Round((CloseDelay * 1f) / 100); // esasier to convert to sec
				// The retry count is CloseDelay/100 rounded: 1000 gives 10 passes of about 100 ms,
				// and 150 gives 2. A negative delay skips the loop. DoEvents keeps the form
				// responsive, and a close during the wait raises _canceled and ends the loop
				// early.
				while (retries-- > 0 && !_canceled)
				{
					Application.DoEvents();
					Thread.Sleep(100); 
				}
				// Close passes through FormClosing with _okToClose set. Dispose then releases the
				// form.
				Close();
                Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Called both by the header click and with e null after each row update. A null e
        /// reapplies the stored sort without toggling it. _lastClickedColumn holds the column plus
        /// one, with its sign giving the direction: clicking column 2 stores 3 (ascending),
        /// clicking it again stores -3 (descending), and a third click stores 3 again.
        /// </summary>
        private void printersListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var k = -1;
            if (e != null)
            {
                k = e.Column + 1; // shift one becuz -0 equals 0
                // Matching either sign flips the direction. Any other column starts ascending.
                if (_lastClickedColumn == k || _lastClickedColumn == -k)_lastClickedColumn = -_lastClickedColumn;
                else _lastClickedColumn = k; // ASC
            }

            // convert from one-based + signed number to 0 based
            k = Math.Abs(_lastClickedColumn);
            // The initial int.MaxValue fails this range check, so rows stay unsorted until the
            // first header click.
            if (k >= 1 && k <= printersListView.Columns.Count)
            {
                var asc = _lastClickedColumn > 0; 
                // Assigning a new sorter re-sorts the rows. The same zero-based column and
                // direction are also passed to User32Api.SetListViewSortOrder.
                printersListView.ListViewItemSorter = new PrinterDetectListItemComparer(k - 1, asc);

                User32Api.SetListViewSortOrder(printersListView, k - 1, asc ? SortOrder.Ascending : SortOrder.Descending);
            }
        }

        /// <summary>
        /// These indices must stay in step with the column order set in InitializeComponent and
        /// with the SubItems indices written in the update methods.
        /// </summary>
        private const int StatusIconColumnIndex = 0;
        private const int PrinterNameColumnIndex = 1;
        private const int PrinterTypeColumnIndex = 2;
        private const int PrinterSerialNoColumnIndex = 3;
        private const int PrinterHeadsColumnIndex = 4;
        private const int PrinterJetsColumnIndex = 5;
        private const int IpAddressColumnIndex = 6;
        private const int ErrorMessageColumnIndex = 7;
        private const int MacAddressColumnIndex = 8;

        /// <summary>
        /// Compares two ListViewItems by the chosen column: the status icon by the Tag's
        /// ErrorLevel, text columns case-insensitively, IP addresses by numeric value, and head or
        /// jet counts as integers.
        /// </summary>
        public class PrinterDetectListItemComparer : IComparer
        {
            private int col;
            private bool _increasing;
            
            public PrinterDetectListItemComparer()
            {
                col = 0;
                _increasing = true;
            }
            
            public PrinterDetectListItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }

            public int Compare(object x, object y)
            {
                // A null on either side counts as equal.
                if (x == null || y == null) return 0;

                int rt = 0;

                if (col == StatusIconColumnIndex)
                {
                    // Assumes every row's Tag is a PrinterDetectData, which both update methods
                    // ensure.
                    rt = ((PrinterDetectData) ((ListViewItem) x).Tag).ErrorLevel.CompareTo(((PrinterDetectData) ((ListViewItem) y).Tag).ErrorLevel);
                }
                else if (col == PrinterNameColumnIndex || col == PrinterTypeColumnIndex || col == PrinterSerialNoColumnIndex ||
                        col == ErrorMessageColumnIndex || col == MacAddressColumnIndex)
                {
                    rt = string.Compare(((ListViewItem) x).SubItems[col].Text, ((ListViewItem) y).SubItems[col].Text, true);
                }
                else if (col == IpAddressColumnIndex)
                {
                    string ip1 = ((ListViewItem)x).SubItems[col].Text;
                    string ip2 = ((ListViewItem)y).SubItems[col].Text;

                    if (!GeneralUtility.IsValidIpAddress((ip1))) ip1 = "0.0.0.0";
                    if (!GeneralUtility.IsValidIpAddress((ip2))) ip2 = "0.0.0.0";

                    uint dwip1 = GeneralUtility.InternetStringToNumber(ip1);
                    uint dwip2 = GeneralUtility.InternetStringToNumber(ip2);

                    rt = dwip1.CompareTo(dwip2);
                }
                else if (col == PrinterHeadsColumnIndex || col == PrinterJetsColumnIndex)
                {
                    int val1 = 0;
                    int val2 = 0;

                    // A failed parse leaves the value 0, so "?" sorts together with zero.
                    int.TryParse(((ListViewItem)x).SubItems[col].Text, out val1);
                    int.TryParse(((ListViewItem)y).SubItems[col].Text, out val2);
                    rt = val1.CompareTo(val2);
                }

                // reverse the value sign for descending order
                if (!_increasing) rt = -rt;

                // For descending order the sign was reversed just above.
                return rt;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Releases the designer container, which owns the image list, then lets the base form
			// dispose the controls.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterDetectorProgressMonitorForm));
			this.percentLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.printersListView = new System.Windows.Forms.ListView();
			this.Result = new System.Windows.Forms.ColumnHeader();
			this.Printer = new System.Windows.Forms.ColumnHeader();
			this.Type = new System.Windows.Forms.ColumnHeader();
			this.SerialNo = new System.Windows.Forms.ColumnHeader();
			this.Heads = new System.Windows.Forms.ColumnHeader();
			this.Jets = new System.Windows.Forms.ColumnHeader();
			this.IP = new System.Windows.Forms.ColumnHeader();
			this.DetectError = new System.Windows.Forms.ColumnHeader();
			this.Mac = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.currentStatusLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// percentLabel
			// 
			resources.ApplyResources(this.percentLabel, "percentLabel");
			this.percentLabel.Name = "percentLabel";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// printersListView
			// 
			this.printersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Result,
            this.Printer,
            this.Type,
            this.SerialNo,
            this.Heads,
            this.Jets,
            this.IP,
            this.DetectError,
            this.Mac});
			resources.ApplyResources(this.printersListView, "printersListView");
			this.printersListView.FullRowSelect = true;
			this.printersListView.Name = "printersListView";
			this.printersListView.SmallImageList = this.imageList;
			this.printersListView.UseCompatibleStateImageBehavior = false;
			this.printersListView.View = System.Windows.Forms.View.Details;
			this.printersListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.printersListView_ColumnClick);
			// 
			// Result
			// 
			resources.ApplyResources(this.Result, "Result");
			// 
			// Printer
			// 
			resources.ApplyResources(this.Printer, "Printer");
			// 
			// Type
			// 
			resources.ApplyResources(this.Type, "Type");
			// 
			// SerialNo
			// 
			resources.ApplyResources(this.SerialNo, "SerialNo");
			// 
			// Heads
			// 
			resources.ApplyResources(this.Heads, "Heads");
			// 
			// Jets
			// 
			resources.ApplyResources(this.Jets, "Jets");
			// 
			// IP
			// 
			resources.ApplyResources(this.IP, "IP");
			// 
			// DetectError
			// 
			resources.ApplyResources(this.DetectError, "DetectError");
			// 
			// Mac
			// 
			resources.ApplyResources(this.Mac, "Mac");
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "Printer0");
			this.imageList.Images.SetKeyName(1, "Executing");
			this.imageList.Images.SetKeyName(2, "Success");
			this.imageList.Images.SetKeyName(3, "Failure");
			this.imageList.Images.SetKeyName(4, "Warning");
			this.imageList.Images.SetKeyName(5, "Item");
			this.imageList.Images.SetKeyName(6, "Printer");
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// currentStatusLabel
			// 
			resources.ApplyResources(this.currentStatusLabel, "currentStatusLabel");
			this.currentStatusLabel.Name = "currentStatusLabel";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.printersListView, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.cancelButton, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.percentLabel, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.currentStatusLabel, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// PrinterDetectorProgressMonitorForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.tableLayoutPanel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterDetectorProgressMonitorForm";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterDectorForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterDectorProgressMonitorForm_FormClosed);
			this.Load += new System.EventHandler(this.PrinterDectorProgressMonitorForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
