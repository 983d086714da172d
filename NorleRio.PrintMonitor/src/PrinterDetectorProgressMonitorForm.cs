/*
 * A modal WinForms dialog that shows printer-detection progress: a worker thread calls
 * SetJobProgress and SetJobCompleted, which queue the Internal methods onto the UI thread through
 * BeginInvoke. Those methods update the progress bar, the status label and one list row per
 * reported PrinterDetectData, found again later by matching the row's Tag. A jobId of "ip" routes
 * reports to a scan path that drops failed printers; any other id goes to a UDP/TCP path that
 * keeps them and records the error. Until completion, closing the form only asks whether to cancel
 * and sets the flag that the worker reads through IsCanceled. After completion the form waits
 * CloseDelay and closes itself, unless an error was seen and IgnoreError is off.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio.PrintMonitor.Model;
namespace NorleRio.PrintMonitor
{
    public class PrinterDetectorProgressMonitorForm : FormBase, IProgressMonitor
    {
        /// <summary>
        /// These indices must follow the column order added in InitializeComponent (Result,
        /// Printer, Type, SerialNo, Heads, Jets, IP, DetectError, Mac). Both row updaters and the
        /// sort comparer index SubItems with them.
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
        /// Taken from the percent label's design-time text in Load. Its {0} placeholder receives
        /// the progress number through string.Format.
        /// </summary>
        private string _percentMacro;
        /// <summary>
        /// In milliseconds. SetJobCompletedInternal waits in 100 ms steps, so the default 1000
        /// gives 10 steps.
        /// </summary>
        private int _closeDelay = 1000;
        private bool _canceled;  // Cancel button on GUI was clicked
        private bool _ignoreError;  // ignore error when detecting printer fails
        /// <summary>
        /// Set only by SetJobCompletedInternal. Until then, FormClosing turns every close request
        /// into a cancel prompt and keeps the form open.
        /// </summary>
        private bool _okToClose;
        /// <summary>
        /// True from Load until FormClosed. IsReady reports it to callers.
        /// </summary>
        private bool _isReady;
        /// <summary>
        /// Set by any UDP/TCP report with a nonzero ErrorLevel. Nothing here clears it. It stops
        /// the automatic close unless IgnoreError or a cancel applies.
        /// </summary>
        private bool _printerDetectError;
        /// <summary>
        /// Set by the first report whose jobId is "tcp". From then on, the progress bar only moves
        /// forward.
        /// </summary>
        private bool _tcpStarted;
        /// <summary>
        /// Sort state as a signed 1-based column index: positive means ascending and negative means
        /// descending. Int32.MaxValue fails the range check in the click handler, so the list stays
        /// unsorted until a header is clicked.
        /// </summary>
        private int _lastClickedColumn = Int32.MaxValue;

        public PrinterDetectorProgressMonitorForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Properties
        /// <summary>
        /// If set, this form closes automatically after all the works are done,
        /// even when detecting some printer failed.
        /// </summary>
        public bool IgnoreError
        {
            get { return _ignoreError; }
            set { _ignoreError = value; }
        }

        /// <summary>
        /// If upper App want this form to automatically close after seconds after all the works are done,
        /// set this value to nonzero, which is default value.
        /// unit: milliseconds
        /// </summary>
        public int CloseDelay
        {
            get { return _closeDelay; }
            set { _closeDelay = value; }
        }
        #endregion

        #region Event Handlers
        private void PrinterDectorProgressMonitorForm_Load(object sender, EventArgs e)
        {
            NorleRio.Orion.Utility.GeneralUtility.SetControlDoubleBuffered(printersListView);
            // Read before the first SetJobProgressInternal call, because that call overwrites the
            // label text with the formatted value.
            _percentMacro = percentLabel.Text;
            _isReady = true;
            _canceled = false;
            // Shows 0% and an empty status. The empty jobId and null data go to the UDP/TCP path,
            // which does nothing without data.
            SetJobProgressInternal(0, string.Empty, null, string.Empty);
        }

        private void PrinterDectorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Before completion, every close request (title bar, Escape, Cancel button) is vetoed.
            // Answering yes only sets _canceled, and the form stays open until SetJobCompleted
            // sets _okToClose.
            if (!_okToClose)
            {
                string message = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");
                if (GeneralUtility.YesToPrompt(this, message, false, this.Text))
                {
                    _canceled = true;
                }
                e.Cancel = true;
            }
            else
            {
                // After completion, this also stops the wait loop in SetJobCompletedInternal, so
                // closing during the delay ends it at once.
                _canceled = true;
            }
        }

        private void PrinterDectorProgressMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _isReady = false;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region IProgressMonitor implementation

        /// <summary>
        /// Callable from a worker thread. BeginInvoke queues the update on the UI thread and
        /// returns without waiting, and queued calls run in the order they were made. BeginInvoke
        /// needs the form's window handle, which exists while IsReady is true.
        /// </summary>
        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), progress, status, data, jobId);
        }

        public bool IsCanceled()
        {
            // Written on the UI thread and polled by the worker to learn that the user asked to
            // stop.
            return _canceled;
        }

        public bool IsPaused()
        {
            // Pausing is not offered by this dialog.
            return false;
        }

        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            // Queued after any earlier progress calls, so every pending row update is applied
            // before the completion handling runs.
            BeginInvoke(new SetJobCompletedDelegate(SetJobCompletedInternal), completeFlag, data, jobId);
        }

        #endregion

        #region IThreadDelegator implementation

        public bool IsReady()
        {
            return _isReady;
        }

        public void ShowUI(IWin32Window owner)
        {
            // ShowDialog blocks the calling thread until the form closes, so progress must come
            // from another thread.
            ShowDialog(owner);
        }
        #endregion

        #region Gadgets
        private void SetJobProgressInternal(int progress, string status, object data, string jobId)
        {
            // A negative value leaves the bar alone. Zero is always applied, so a reset works even
            // when the bar already shows 0. Any other value equal to the bar's current Value is
            // skipped. The value must lie within the bar's range, because setting Value outside it
            // throws.
            if ((progress >= 0) && ((progress == 0) || (progress != progressBar.Value)))
            {
                // if already tcp starts, don't dare to jump prograss bar backward
                if (!_tcpStarted || (progress > progressBar.Value))
                {
                    // Without this code, progress bar will not update until we move mouse.
                    if (progress >= 1)
                    {
                        // For example, 50 is set as 50, then 49, then 50. The guard on progress >=
                        // 1 keeps progress - 1 from going below zero.
                        progressBar.Value = progress;
                        progressBar.Value = progress - 1;
                    }
                    progressBar.Value = progress;

                    percentLabel.Text = string.Format(_percentMacro, progress);
                }
            }

            if (status != null)
            {
                currentStatusLabel.Text = status;
                // A negative progress marks this status as an error, so it is also shown in an
                // error box, which blocks until dismissed.
                if (progress< 0) GeneralUtility.ShowError(this, status);
            }

            // Only the exact string "ip" selects the scan path. Null and every other id, including
            // "tcp", go to the UDP/TCP path.
            if (jobId == "ip")
            {
                SetJobProgressInternal_scanip(data, jobId);
            }
            else
            {
                SetJobProgressInternal_udptcp(data, jobId);
            }

            // Repaints at once instead of waiting for later paint messages.
            this.Update();
        }

        private void SetJobProgressInternal_udptcp(object data, string jobId)
        {
            // Runs once, on the first "tcp" report. Every row still showing the "Item" icon
            // switches to "Executing".
            if (!_tcpStarted && jobId == "tcp")
            {
                _tcpStarted = true;

                // tcp of udptcp starts
                foreach (ListViewItem lvItemExecuting in printersListView.Items)
                {
                    if (lvItemExecuting.ImageKey == "Item")
                    {
                        lvItemExecuting.ImageKey = "Executing";
                    }
                }
            }

            PrinterDetectData printerDetectData = data as PrinterDetectData;
            if (printerDetectData != null)
            {
                ListViewItem lvItem = null;

                // Find present lvItem 
                foreach (ListViewItem itemTmp in printersListView.Items)
                {
                    // Rows are matched with == against the object stored in Tag. To update an
                    // existing row, the worker must report the same PrinterDetectData again, or
                    // one its == treats as equal; otherwise a second row is added.
                    if ((itemTmp.Tag as PrinterDetectData) == printerDetectData)
                    {
                        lvItem = itemTmp;
                        break;
                    }
                }

                if (lvItem == null)
                {
                    // Since we didn't find lvItem having printerDetectData as Tag,
                    // insert new lvItem
                    lvItem = new ListViewItem();
                    lvItem.Text = string.Empty;
                    // A new item already holds one subitem (its Text). This adds an empty one for
                    // each remaining column, so the column-index assignments below cannot go out
                    // of range.
                    while (lvItem.SubItems.Count < printersListView.Columns.Count)
                    {
                        lvItem.SubItems.Add(string.Empty);
                    }
                    printersListView.Items.Add(lvItem);

                    // A new row starts as "Executing", or as "Failure" if it arrives with an
                    // error. Later reports for the same row map ErrorLevel 0 to "Printer", 1 to
                    // "Warning" and any other value to "Failure". So a printer that is fine shows
                    // "Executing" until its second report.
                    lvItem.ImageKey = printerDetectData.ErrorLevel == 0 ? "Executing" : "Failure";
                    lvItem.UseItemStyleForSubItems = false; // for error message
                    lvItem.Tag = printerDetectData; // for item search
                }
                else if (printerDetectData.ErrorLevel == 0)
                {
                    lvItem.ImageKey = "Printer";
                }
                else if (printerDetectData.ErrorLevel == 1)
                {
                    lvItem.ImageKey = "Warning";
                }
                else
                {
                    lvItem.ImageKey = "Failure";
                }

                // update lvItem common to new and old
                lvItem.SubItems[PrinterNameColumnIndex].Text = printerDetectData.Printer.PrettyName ?? "?";
                lvItem.SubItems[PrinterTypeColumnIndex].Text = printerDetectData.Printer.PrinterType != null ? printerDetectData.Printer.PrinterType.Id : (printerDetectData.Printer.PrinterType != null ? printerDetectData.Printer.PrinterType.Id : "?");
                lvItem.SubItems[PrinterSerialNoColumnIndex].Text = printerDetectData.Printer.SerialNo ?? "?";
                // A head count of zero or less shows "?". The comparer parses that as 0 when
                // sorting.
                lvItem.SubItems[PrinterHeadsColumnIndex].Text = printerDetectData.Printer.Heads > 0 ? printerDetectData.Printer.Heads.ToString() : "?";
                lvItem.SubItems[PrinterJetsColumnIndex].Text = printerDetectData.Printer.PrintheadType != null ? printerDetectData.Printer.PrintheadType.Jets.ToString() : "?";
                lvItem.SubItems[IpAddressColumnIndex].Text = printerDetectData.Printer.IP;
                lvItem.SubItems[ErrorMessageColumnIndex].Text = printerDetectData.ErrorMessage;
                lvItem.SubItems[MacAddressColumnIndex].Text = printerDetectData.Printer.MacAddress;

                // ErrorLevel 2 greys every cell and then turns the message cell dark red. Per-cell
                // colours take effect because UseItemStyleForSubItems is false.
                if (printerDetectData.ErrorLevel == 2)
                {
                    int subItemCount = lvItem.SubItems.Count;
                    for (int i = 0; i <= subItemCount - 1; i++)
                    {
                        lvItem.SubItems[i].ForeColor = Color.DarkGray;
                    }
                    lvItem.SubItems[ErrorMessageColumnIndex].ForeColor = Color.DarkRed;
                }
                else if (printerDetectData.ErrorLevel != 0)
                {
                    lvItem.UseItemStyleForSubItems = false;
                    lvItem.SubItems[ErrorMessageColumnIndex].ForeColor = Color.DarkRed;
                }

                if (printerDetectData.ErrorLevel != 0)
                {
                    _printerDetectError = true;
                }

                // Passing null arguments keeps _lastClickedColumn unchanged and reapplies the
                // current sort, so the added or changed row moves to its sorted place.
                printersListView_ColumnClick(printersListView, null);

                printersListView.AutoResizeColumn(IpAddressColumnIndex, ColumnHeaderAutoResizeStyle.HeaderSize);
                printersListView.AutoResizeColumn(ErrorMessageColumnIndex, ColumnHeaderAutoResizeStyle.HeaderSize);
                printersListView.AutoResizeColumn(MacAddressColumnIndex, ColumnHeaderAutoResizeStyle.HeaderSize);
                // Scrolls so that the row just added or updated is visible.
                lvItem.EnsureVisible();
            }
        }

        private void SetJobProgressInternal_scanip(object data, string jobId)
        {
            PrinterDetectData printerDetectData = data as PrinterDetectData;
            // Scan reports without a PrinterType are ignored entirely, with no row and no error
            // flag.
            if (printerDetectData != null && printerDetectData.Printer.PrinterType != null)
            {
                ListViewItem lvItem = null;

                // Find present lvItem 
                foreach (ListViewItem itemTmp in printersListView.Items)
                {
                    if ((itemTmp.Tag as PrinterDetectData) == printerDetectData)
                    {
                        lvItem = itemTmp;
                        break;
                    }
                }

                if (lvItem == null)
                {
                    // Since we didn't find lvItem having printerDetectData as Tag,
                    // insert new lvItem
                    lvItem = new ListViewItem();
                    lvItem.Text = string.Empty;
                    while (lvItem.SubItems.Count < printersListView.Columns.Count)
                    {
                        lvItem.SubItems.Add(string.Empty);
                    }
                    printersListView.Items.Add(lvItem);

                    lvItem.UseItemStyleForSubItems = false; // for error message
                    lvItem.Tag = printerDetectData; // for item search
                }

                // Unlike the UDP/TCP path, a new row gets its final icon straight away instead of
                // starting as "Executing".
                if (printerDetectData.ErrorLevel == 0)
                {
                    lvItem.ImageKey = "Printer";
                }
                else if (printerDetectData.ErrorLevel == 1)
                {
                    lvItem.ImageKey = "Warning";
                }
                else
                {
                    lvItem.ImageKey = "Failure";
                }

                // update lvItem common to new and old
                lvItem.SubItems[PrinterNameColumnIndex].Text = printerDetectData.Printer.PrettyName ?? "?";
                lvItem.SubItems[PrinterTypeColumnIndex].Text = printerDetectData.Printer.PrinterType != null ? printerDetectData.Printer.PrinterType.Id : (printerDetectData.Printer.PrinterType != null ? printerDetectData.Printer.PrinterType.Id : "?");
                lvItem.SubItems[PrinterSerialNoColumnIndex].Text = printerDetectData.Printer.SerialNo ?? "?";
                lvItem.SubItems[PrinterHeadsColumnIndex].Text = printerDetectData.Printer.Heads > 0 ? printerDetectData.Printer.Heads.ToString() : "?";
                lvItem.SubItems[PrinterJetsColumnIndex].Text = printerDetectData.Printer.PrintheadType != null ? printerDetectData.Printer.PrintheadType.Jets.ToString() : "?";
                lvItem.SubItems[IpAddressColumnIndex].Text = printerDetectData.Printer.IP;
                lvItem.SubItems[ErrorMessageColumnIndex].Text = printerDetectData.ErrorMessage;
                lvItem.SubItems[MacAddressColumnIndex].Text = printerDetectData.Printer.MacAddress;

                if (printerDetectData.ErrorLevel == 2)
                {
                    int subItemCount = lvItem.SubItems.Count;
                    for (int i = 0; i <= subItemCount - 1; i++)
                    {
                        lvItem.SubItems[i].ForeColor = Color.DarkGray;
                    }
                    lvItem.SubItems[ErrorMessageColumnIndex].ForeColor = Color.DarkRed;
                }
                else if (printerDetectData.ErrorLevel != 0)
                {
                    lvItem.UseItemStyleForSubItems = false;
                    lvItem.SubItems[ErrorMessageColumnIndex].ForeColor = Color.DarkRed;
                }

                // On this path jobId is "ip", so any nonzero ErrorLevel removes the row just added
                // or updated and skips sorting and resizing. _printerDetectError is never set
                // here, so scan failures do not prevent the automatic close.
                if (printerDetectData.ErrorLevel != 0 && jobId == "ip")
                {
                    printersListView.Items.Remove(lvItem);
                    return;
                }

                printersListView_ColumnClick(printersListView, null);

                printersListView.AutoResizeColumn(IpAddressColumnIndex, ColumnHeaderAutoResizeStyle.HeaderSize);
                printersListView.AutoResizeColumn(ErrorMessageColumnIndex, ColumnHeaderAutoResizeStyle.HeaderSize);
                printersListView.AutoResizeColumn(MacAddressColumnIndex, ColumnHeaderAutoResizeStyle.HeaderSize);
                lvItem.EnsureVisible();
            }
        }

        /// <summary>
        /// After this runs, close requests are honoured and the button reads "Close". The form
        /// closes itself only if no UDP/TCP error was recorded, IgnoreError is set, or the user
        /// already cancelled. Otherwise it stays open so the user can read the list and close it
        /// manually.
        /// </summary>
        private void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            _okToClose = true;

            // Delay to let the user watch until end
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
            if (!_printerDetectError || _ignoreError || _canceled)
            {
                // Turns the delay into 100 ms ticks: 1000 gives 10 and 0 gives 0, which closes
                // immediately. Math.Round rounds halves to even, so 250 gives 2. A negative delay
                // skips the loop.
                int t = (int)System.Math.Round(_closeDelay / 100.0);
                while ((t-- > 0) && !_canceled)
                {
                    // DoEvents keeps the dialog responsive while waiting. A close by the user
                    // during the wait sets _canceled through FormClosing, which ends the loop
                    // early.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }

                // A form shown with ShowDialog is not disposed when it closes, so Dispose releases
                // it here.
                Close();
                Dispose();
            }
        }

        /// <summary>
        /// Orders ListViewItems by a 0-based column, using a comparison suited to that column's
        /// content. A descending sort negates the result.
        /// </summary>
        public class PrinterDetectListItemComparer : System.Collections.IComparer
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
                // A null item compares as equal to anything.
                if (x == null || y == null) return 0;

                int rtn = 0;

                // The status column sorts by the ErrorLevel in each row's Tag rather than by the
                // icon. Both row updaters store a PrinterDetectData there.
                if (col == StatusIconColumnIndex)
                {
                    rtn = ((PrinterDetectData)((ListViewItem)x).Tag).ErrorLevel.CompareTo(
                          ((PrinterDetectData)((ListViewItem)y).Tag).ErrorLevel);
                }
                else if (col == PrinterNameColumnIndex ||
                         col == PrinterTypeColumnIndex ||
                         col == PrinterSerialNoColumnIndex ||
                         col == ErrorMessageColumnIndex ||
                         col == MacAddressColumnIndex)
                {
                    // Text columns compare case-insensitively with String.Compare.
                    rtn = String.Compare(
                                ((ListViewItem)x).SubItems[col].Text,
                                ((ListViewItem)y).SubItems[col].Text,
                                true); // ignore case
                }
                else if (col == IpAddressColumnIndex)
                {
                    string ipx = ((ListViewItem)x).SubItems[col].Text;
                    string ipy = ((ListViewItem)y).SubItems[col].Text;

                    if (!GeneralUtility.IsValidIpAddress(ipx)) ipx = "0.0.0.0";
                    if (!GeneralUtility.IsValidIpAddress(ipy)) ipy = "0.0.0.0";

                    // Addresses are compared as the unsigned numbers that InternetStringToNumber
                    // returns, not as text.
                    uint onx = GeneralUtility.InternetStringToNumber(ipx);
                    uint ony = GeneralUtility.InternetStringToNumber(ipy);
                    rtn = onx.CompareTo(ony);
                }
                else if (col == PrinterHeadsColumnIndex || col == PrinterJetsColumnIndex)
                {
                    // compare as number if possible
                    int nx = 0;
                    int ny = 0;
                    // A failed parse, such as for "?", leaves the value at 0, so unknown head or
                    // jet counts sort with zero.
                    int.TryParse(((ListViewItem)x).SubItems[col].Text, out nx);
                    int.TryParse(((ListViewItem)y).SubItems[col].Text, out ny);
                    rtn = nx.CompareTo(ny);
                }

                if (!_increasing) rtn = -rtn;

                return rtn;
            }
        }

        private void printersListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A null e is the internal call made after a row update. It only reapplies the stored
            // sort.
            int clickedColumn = -1;

            if (e != null)
            {
                // The column is stored 1-based so its sign can carry the direction, since column 0
                // could not be negated. For example, clicking Type (column 2) stores 3
                // (ascending), a second click stores -3 (descending), and a third stores 3 again.
                // Clicking another column starts it ascending.
                clickedColumn = e.Column + 1;
                if (_lastClickedColumn == clickedColumn || _lastClickedColumn == -clickedColumn)
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = clickedColumn;
            }

            clickedColumn = Math.Abs(_lastClickedColumn);
            // Rejects the initial Int32.MaxValue, so no sorter is set before the first header
            // click.
            if (clickedColumn >= 1 && clickedColumn <= printersListView.Columns.Count)
            {
                bool increasing = _lastClickedColumn > 0;
                printersListView.ListViewItemSorter = new PrinterDetectListItemComparer(clickedColumn - 1, increasing);
                // Draws the ascending or descending arrow on the sorted column's header to match
                // the sorter.
                NorleRio.Orion.Utility.User32Api.SetListViewSortOrder(printersListView, clickedColumn - 1,
                    increasing ? SortOrder.Ascending : SortOrder.Descending);
            }
        }
        #endregion

        /// <summary>
        /// Reports whether GetNICAdapters returns at least one adapter. A null or empty list gives
        /// false. Any exception also gives false, and its message is shown to the user when
        /// promptError is set.
        /// </summary>
        public static bool IsNICAvailable(IWin32Window parent, bool promptError)
        {
            try
            {
                IList<NetworkInterface> NICAdapters =
                PrinterDetector.GetNICAdapters(string.Empty, true);

                return NICAdapters != null && NICAdapters.Count > 0;
            }
            catch (Exception x)
            {
                if (promptError)
                {
                    GeneralUtility.ShowError(parent, x.Message);
                }
            }

            return false;
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label percentLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.ListView printersListView;
        private System.Windows.Forms.ColumnHeader IP;
        private System.Windows.Forms.ColumnHeader Type;
        private System.Windows.Forms.ColumnHeader SerialNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label currentStatusLabel;
        private System.Windows.Forms.ColumnHeader Printer;
        private System.Windows.Forms.ColumnHeader Heads;
        private System.Windows.Forms.ColumnHeader Jets;
        private System.Windows.Forms.ColumnHeader DetectError;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ColumnHeader Result;
        private System.Windows.Forms.ColumnHeader Mac;

        /// <summary>
        /// The order of the column headers added here defines the column index constants. The image
        /// list keys set here are the strings assigned to ImageKey in the row updaters.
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
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            resources.ApplyResources(this.printersListView, "printersListView");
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
            this.printersListView.FullRowSelect = true;
            this.printersListView.Name = "printersListView";
            this.printersListView.SmallImageList = this.imageList;
            this.printersListView.UseCompatibleStateImageBehavior = false;
            this.printersListView.View = System.Windows.Forms.View.Details;
            this.printersListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.printersListView_ColumnClick);
            // 
            // column headers
            // 
            resources.ApplyResources(this.Result, "Result");
            resources.ApplyResources(this.Printer, "Printer");
            resources.ApplyResources(this.Type, "Type");
            resources.ApplyResources(this.SerialNo, "SerialNo");
            resources.ApplyResources(this.Heads, "Heads");
            resources.ApplyResources(this.Jets, "Jets");
            resources.ApplyResources(this.IP, "IP");
            resources.ApplyResources(this.DetectError, "DetectError");
            resources.ApplyResources(this.Mac, "Mac");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Executing");
            this.imageList.Images.SetKeyName(1, "Success");
            this.imageList.Images.SetKeyName(2, "Failure");
            this.imageList.Images.SetKeyName(3, "Warning");
            this.imageList.Images.SetKeyName(4, "Item");
            this.imageList.Images.SetKeyName(5, "Printer");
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
            this.ShowIcon = false;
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
        #endregion
    }


}
