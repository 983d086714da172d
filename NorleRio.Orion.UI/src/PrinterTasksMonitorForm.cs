/*
 * Runs print jobs for one or more printers while showing each job's live progress and result in a
 * tree grid, and acts as the progress monitor the printer connections report to. Callers must call
 * Initialize with the task list before showing the form; the Shown handler then subscribes to each
 * job's start and complete events, builds the grid, maps job ids to grid rows and starts every
 * task not yet successful. Connections report through the IProgressMonitor methods, which marshal
 * onto the UI thread to update percent cells, counters and the overall progress bar. Closing is
 * blocked while jobs run, and a retry reruns only the tasks that did not succeed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

using C1.Win.C1FlexGrid;

namespace NorleRio.Orion.UI
{
	public partial class PrinterTasksMonitorForm : OrionFormBase, IProgressMonitor
	{
        /// <summary>
        /// Keys into treeNodeImageList; each must match a key name set on that image list in the
        /// designer code, or the lookup returns no image.
        /// </summary>
        private const string IMAGEKEY_EXECUTING = "Executing";
        private const string IMAGEKEY_SUCCESS = "Success";
        private const string IMAGEKEY_FAILURE = "Failure";
        private const string IMAGEKEY_NOTSUPPORTED = "NotSupported";
        private const string IMAGEKEY_CANCELED = "Canceled";

        /// <summary>
        /// Both are created in InitializeGrid, used by the owner-draw handler for the in-cell
        /// progress bars, and released in Dispose; they stay null if the grid was never built.
        /// </summary>
        private Pen _progressBarBorderPen = null;
        private Bitmap _progresBarBitmap = null;

        /// <summary>
        /// The percent label's designer text, kept at Load and used as the string.Format pattern
        /// with the overall percent as argument {0}.
        /// </summary>
        protected string _progressMonitorPercentMacro;

        /// <summary>
        /// False from the moment StartPrinterTasks runs until every counted job has reported
        /// completion; while false, FormClosing refuses to close the form.
        /// </summary>
        bool _okToClose = true;
        List<PrinterConnectionModel.PrinterTaskItem> _printerTasks = new List<PrinterConnectionModel.PrinterTaskItem>();

        /// <summary>
        /// _totalJobs counts only the jobs of tasks being (re)run in the current pass, and
        /// _totalJobsFinished counts completions reported in that pass; both are reset by
        /// StartPrinterTasks.
        /// </summary>
        int _totalJobs = 0;
        int _totalJobsFinished = 0;
        /// <summary>
        /// Job id to grid row index, filled by LoadData; GetRow returns -1 for ids that are not
        /// present.
        /// </summary>
        Dictionary<int, int> _jobIdUIDataMapping = new Dictionary<int, int>();
        bool _allowRetry = true;

        /// <summary>
        /// Set when the user confirms cancelling; jobs learn of it only through IsCanceled, so
        /// cancelling is cooperative. _progressMonitorIsReady turns true once the form has been
        /// shown.
        /// </summary>
        protected bool _progressMonitorCanceled = false;
        protected bool _progressMonitorIsReady = false;

        #region Initialize

        public PrinterTasksMonitorForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Returns false without changing state when the list is null or empty. Otherwise it copies
        /// the tasks and points every job's Monitor at this form so progress comes back here; any
        /// exception is shown to the user over the host main window and yields false.
        /// </summary>
        public bool Initialize(string windowTitle, IList<PrinterConnectionModel.PrinterTaskItem> printerTasks, bool allowRetry = true)
        {
            if (printerTasks == null || printerTasks.Count == 0)
            {
                return false;
            }

            _allowRetry = allowRetry;

            try
            {
                this.Text = windowTitle;

                _printerTasks.Clear();
                _printerTasks.AddRange(printerTasks);

                foreach (var item in _printerTasks)
                {
                    foreach (var job in item.Jobs)
                    {
                        job.Monitor = this;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(Host.MainWindow, ex.Message);
                }
                return false;
            }

            return true;
        }

        #endregion

        #region UI

        /// <summary>
        /// Builds an empty grid with one header row and three columns: job tree, progress and
        /// result. For a grid 500 pixels wide, columns 0 and 1 each start at 500 / 2 - 70 = 180
        /// pixels. Custom merging means only ranges added explicitly in AddRowNode are merged, and
        /// owner drawing routes every cell through jobsFlexGrid_OwnerDrawCell. Must run before
        /// LoadData, which relies on the Printer style.
        /// </summary>
        private void InitializeGrid()
        {
            // 设置行列数
            jobsFlexGrid.Rows.Count = 1;
            jobsFlexGrid.Cols.Count = 3;

            jobsFlexGrid.Cols.Fixed = 0;

            jobsFlexGrid.ExtendLastCol = true;
            jobsFlexGrid.ShowThemedHeaders = ShowThemedHeadersEnum.Both;
            jobsFlexGrid.Cols[0].Caption = ThisUtils.GetResourceString("SENDMSGMONITOR_COLUMNTITLE_TODO");
            jobsFlexGrid.Cols[0].Width = jobsFlexGrid.Width / 2 - 70;
            jobsFlexGrid.Cols[0].AllowMerging = true;
            jobsFlexGrid.Cols[0].AllowEditing = false;

            jobsFlexGrid.Cols[1].Caption = ThisUtils.GetResourceString("SENDMSGMONITOR_COLUMNTITLE_PROGRESS");
            jobsFlexGrid.Cols[1].Width = jobsFlexGrid.Width / 2 - 70;
            jobsFlexGrid.Cols[1].AllowMerging = true;
            jobsFlexGrid.Cols[1].AllowEditing = false;

            jobsFlexGrid.Cols[2].Caption = ThisUtils.GetResourceString("SENDMSGMONITOR_COLUMNTITLE_RESULT");
            jobsFlexGrid.Cols[2].Width = 100;
            jobsFlexGrid.Cols[2].AllowMerging = true;
            jobsFlexGrid.Cols[2].AllowEditing = false;

            jobsFlexGrid.AllowSorting = AllowSortingEnum.None;
            jobsFlexGrid.AllowDragging = AllowDraggingEnum.None;

            // 设置树形风格
            jobsFlexGrid.DrawMode = DrawModeEnum.OwnerDraw;
            jobsFlexGrid.Tree.Column = 0;
            jobsFlexGrid.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines;
            jobsFlexGrid.AllowMerging = AllowMergingEnum.Custom;
            jobsFlexGrid.SelectionMode = SelectionModeEnum.Row;

            CellStyle style = jobsFlexGrid.Styles.Add("Printer");
            style.BackColor = System.Drawing.SystemColors.Info;
            style.ForeColor = System.Drawing.SystemColors.ControlText;

            // The same translucent green serves as the bar outline colour and as the end colour of
            // a horizontal gradient prerendered into a 100 by 20 bitmap that the draw handler
            // stretches to each bar's width.
            Color progressColor = Color.FromArgb(150, Color.Green);
            _progressBarBorderPen = new Pen(progressColor);

            _progresBarBitmap = new Bitmap(100, 20);
            Rectangle rc = Rectangle.Empty;
            rc.Size = _progresBarBitmap.Size;
            using (Graphics memgraph = Graphics.FromImage(_progresBarBitmap))
            {
                using (Brush backgroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rc, Color.Transparent, progressColor, System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                {
                    memgraph.FillRectangle(backgroundBrush, rc);
                }
            }
        }

        /// <summary>
        /// Adds one level 0 row per printer followed by a level 1 row for each of its jobs, so a
        /// job's printer is the nearest level 0 row above it. A job id appearing twice makes
        /// Dictionary.Add throw.
        /// </summary>
        private void LoadData()
        {
            _jobIdUIDataMapping.Clear();

            string text;
            int row;
            foreach (var printerTask in _printerTasks)
            {
                text = printerTask.Printer.DisplayInfoName;
                AddRowNode(text, 0);

                foreach (var job in printerTask.Jobs)
                {
                    text = job.Title;
                    row = AddRowNode(text, 1);

                    _jobIdUIDataMapping.Add(job.JobId, row);
                }
            }

            // 自动调整列宽
            jobsFlexGrid.AutoSizeCol(0, 5);
            jobsFlexGrid.AutoSizeCol(2, 10);

            // 不选中任何行
            jobsFlexGrid.Row = -1;
        }

        /// <summary>
        /// Appends a row at the current count, so the first node lands at row 1 below the header.
        /// Printer rows merge the progress and result columns into one cell so a printer-level
        /// message can span both.
        /// </summary>
        private int AddRowNode(string text, int level)
        {
            int row = jobsFlexGrid.Rows.Count;
            jobsFlexGrid.Rows.Add();
            jobsFlexGrid[row, 0] = text;

            jobsFlexGrid.Rows[row].IsNode = true;
            jobsFlexGrid.Rows[row].Node.Level = level;

            Image image = null;
            switch (level)
            {
                case 0: 
                    image = this.treeNodeImageList.Images["Printer"];
                    break;
                case 1:
                    image = this.treeNodeImageList.Images["Item"];
                    break;
            }
            jobsFlexGrid.Rows[row].Node.Image = image;

            if(level == 0)
            {
                CellRange cr = jobsFlexGrid.GetCellRange(row, 1, row, 2);
                jobsFlexGrid.MergedRanges.Add(cr);
                jobsFlexGrid.SetCellStyle(row, 0, jobsFlexGrid.Styles["Printer"]);
                jobsFlexGrid.SetCellStyle(row, 1, jobsFlexGrid.Styles["Printer"]);
            }

            return row;
        }

        /// <summary>
        /// Returns -1 for an unknown job id, which callers treat as nothing to update.
        /// </summary>
        private int GetRow(int jobId)
        {
            if (_jobIdUIDataMapping.ContainsKey(jobId))
                return _jobIdUIDataMapping[jobId];

            return -1;
        }

        /// <summary>
        /// Marks a job as running; SetJobIconStatus handles the thread switch.
        /// </summary>
        private void StartJobUI(PrinterConnectionModel.PrinterJob job)
        {
            string text = ThisUtils.GetResourceString("JOBCOMPLETE_EXECUTING");
            SetJobIconStatus(job, IMAGEKEY_EXECUTING, text, true);
        }

        /// <summary>
        /// Chooses icon and result text from the job's outcome, checked in this order: error
        /// (including a job that succeeded but whose command result failed), success, not
        /// supported, cancelled, not executed. If no case matches, the failure icon is shown with
        /// empty result text; NotExecuted passes a null key, which restores the plain Item icon.
        /// </summary>
        private void CompleteJobUI(PrinterConnectionModel.PrinterJob job)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<PrinterConnectionModel.PrinterJob>(CompleteJobUI), new object[] { job });
                return;
            }

            string imageKey = IMAGEKEY_FAILURE;
            string completeString = string.Empty;

            if (job.CompleteType == ProcessCompleteTypeEnum.CompleteWithError ||
                (job.Succeeded == true && job.IsCommandResultSuccess == false))
            {
                imageKey = IMAGEKEY_FAILURE;
                completeString = ThisUtils.GetResourceString("JOBCOMPLETE_FAILURE");

                if (completeString != string.Empty)
                {
                    // Walks up from the job row to its printer row to write the failure text
                    // there. Example: printer at row 1, jobs at rows 2 and 3; for row 3 the loop
                    // steps to 2 and then 1, where level is 0, and the text goes into row 1 column
                    // 1.
                    int index = GetRow(job.JobId);
                    while (jobsFlexGrid.Rows[index].Node.Level > 0 && index > 1) index--;
                    if (index > 0)
                    {
                        jobsFlexGrid[index, 1] = completeString;
                    }
                }

                // The per-job result cell shows the command's own message rather than the generic
                // failure text placed on the printer row.
                completeString = job.CommandResultUIMessage;
            }
            else if (job.Succeeded == true)
            {
                imageKey = IMAGEKEY_SUCCESS;
                completeString = ThisUtils.GetResourceString("JOBCOMPLETE_SUCCESS");
            }
            else if (job.CompleteType == ProcessCompleteTypeEnum.CompleteNotSupport)
            {
                imageKey = IMAGEKEY_NOTSUPPORTED;
                completeString = ThisUtils.GetResourceString("JOBCOMPLETE_NOTSUPPORTED");
            }
            else if (job.CompleteType == ProcessCompleteTypeEnum.CompleteWithCanceled)
            {
                imageKey = IMAGEKEY_CANCELED;
                completeString = ThisUtils.GetResourceString("JOBCOMPLETE_CANCELED");
            }
            else if (job.CompleteType == ProcessCompleteTypeEnum.NotExecuted)
            {
                imageKey = null;
            }
            SetJobIconStatus(job, imageKey, completeString, true);
        }

        private delegate void SetJobIconStatusCallback(PrinterConnectionModel.PrinterJob job, string imageKey, string completeString, bool select);

        /// <summary>
        /// Invokes itself on the UI thread when needed, then updates the job row's icon, clears its
        /// progress cell for not-executed jobs, and writes the result text; a null completeString
        /// leaves the result cell unchanged while an empty one clears it.
        /// </summary>
        private void SetJobIconStatus(PrinterConnectionModel.PrinterJob job, string imageKey, string completeString, bool select)
        {
            if (this.InvokeRequired)
            {
                SetJobIconStatusCallback mydelegate = new SetJobIconStatusCallback(SetJobIconStatus);
                this.Invoke(mydelegate, new object[] { job, imageKey, completeString, select });
            }
            else
            {
                int index = GetRow(job.JobId);
                if (index >= 0)
                {
                    if (imageKey == null || imageKey == string.Empty)
                        jobsFlexGrid.Rows[index].Node.Image = this.treeNodeImageList.Images["Item"];
                    else
                        jobsFlexGrid.Rows[index].Node.Image = this.treeNodeImageList.Images[imageKey];

                    if (job.CompleteType == ProcessCompleteTypeEnum.NotExecuted && jobsFlexGrid[index, 1] != null)
                    {
                        jobsFlexGrid[index, 1] = null;
                    }

                    if (completeString != null)
                    {
                        jobsFlexGrid[index, 2] = completeString;
                        if (imageKey == IMAGEKEY_EXECUTING)
                        {
                            // While a job runs, column 1 takes whatever width remains. Example:
                            // client width 600, column 0 at 200 and column 2 at 100 gives 600 -
                            // 200 - 100 - 15 = 285; anything under 60 is raised to 60.
                            jobsFlexGrid.AutoSizeRows(index, 2, index, 2, 0, AutoSizeFlags.None);
                            int cx = jobsFlexGrid.ClientSize.Width - jobsFlexGrid.Cols[0].Width - jobsFlexGrid.Cols[2].Width - 15;
                            if (cx < 60) cx = 60;
                            jobsFlexGrid.Cols[1].Width = cx;
                            jobsFlexGrid.Update();
                        }
                    }

                    // Autoscrolling happens only with a single printer task. A row outside the
                    // visible range is centred: with TopRow 1, BottomRow 11 and row 15, the new
                    // top is 15 - 10 / 2 = 10, then held between 1 and the row count.
                    if (select && _printerTasks.Count == 1)
                    {
                        int TopRow = jobsFlexGrid.TopRow;
                        if (index < jobsFlexGrid.TopRow || index > jobsFlexGrid.BottomRow - 1)
                        {
                            TopRow = index - (jobsFlexGrid.BottomRow - jobsFlexGrid.TopRow) / 2;
                        }
                        if (TopRow < 1)
                            TopRow = 1;
                        else if (TopRow > jobsFlexGrid.Rows.Count)
                            TopRow = jobsFlexGrid.Rows.Count;
                        jobsFlexGrid.TopRow = TopRow;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the percent as an integer in the progress column; the owner-draw handler
        /// recognises numeric cells there and paints them as bars. Called on the UI thread via
        /// SetJobProgressInternal.
        /// </summary>
        private void SetJobCompletePercent(int jobId, int percent)
        {
            int index = GetRow(jobId);
            if (index >= 0)
            {
                jobsFlexGrid[index, 1] = percent;
            }
        }
        #endregion
        #region handle event

        /// <summary>
        /// The label's designer text is the percent format pattern, so it is saved before the label
        /// is blanked.
        /// </summary>
        private void PrinterTasksMonitorForm_Load(object sender, EventArgs e)
        {
            _progressMonitorPercentMacro = percentLabel.Text;
            percentLabel.Text = string.Empty;
        }

        /// <summary>
        /// Does nothing if Initialize never supplied tasks. Events are hooked before the grid is
        /// built and work starts so no job notification is missed, and LoadData must precede
        /// StartPrinterTasks because row lookups depend on the mapping it fills.
        /// </summary>
        private void PrinterTasksMonitorForm_Shown(object sender, EventArgs e)
        {
            if (_printerTasks.Count == 0)
            {
                return; 
            }

            this.Update();
            _progressMonitorIsReady = true;

            for(int i = 0; i < _printerTasks.Count; i++)
            {
                for(int j = 0; j < _printerTasks[i].Jobs.Count; j++)
                {
                    _printerTasks[i].Jobs[j].JobStartedEvent += new EventHandler(job_JobStartedEvent);
                    _printerTasks[i].Jobs[j].JobCompletedEvent += new EventHandler(job_JobCompletedEvent);
                }
            }

            InitializeGrid();
            LoadData();
            StartPrinterTasks();
        }

        /// <summary>
        /// While jobs run, closing is always refused; the first refusal asks the user to confirm,
        /// and a yes only flags cancellation and disables the button. The form closes later, once
        /// the last job reports and _okToClose is true.
        /// </summary>
        private void PrinterTasksMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_okToClose)
            {
                e.Cancel = true;
                if (!_progressMonitorCanceled)
                {
                    string text = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");

                    if (GeneralUtility.YesToPrompt(this, text, true, this.Text))
                    {
                        //用户确认取消
                        if (!_okToClose)//防止出现后台操作已经完成,但是界面已经变为关闭的bug
                        {
                            _progressMonitorCanceled = true;
                            cancelButton.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal by target and method,
        /// so this undoes the subscriptions made in the Shown handler.
        /// </summary>
        private void PrinterTasksMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            for (int i = 0; i < _printerTasks.Count; i++)
            {
                for (int j = 0; j < _printerTasks[i].Jobs.Count; j++)
                {
                    _printerTasks[i].Jobs[j].JobStartedEvent -= new EventHandler(job_JobStartedEvent);
                    _printerTasks[i].Jobs[j].JobCompletedEvent -= new EventHandler(job_JobCompletedEvent);
                }
            }
        }

        /// <summary>
        /// Refreshes printer addresses before rerunning; StartPrinterTasks skips tasks whose result
        /// is already success.
        /// </summary>
        private void retryButton_Click(object sender, EventArgs e)
        {
            if (!_allowRetry)
                return;

            PrinterDetector.ForceUpdateIPAddress();
            StartPrinterTasks();
        }

        #endregion

        #region Process the tasks

        /// <summary>
        /// Resets counters and UI, then for each task not yet successful resets all its jobs,
        /// clears their icons and the printer row's message, marks the first job as executing and
        /// adds its job count to the total. Example: two printers with three jobs each, one already
        /// successful, gives _totalJobs = 3. The matching connections then receive their jobs and
        /// each with work available starts executing with this form as monitor.
        /// </summary>
        private void StartPrinterTasks()
        {
            retryButton.Visible = false;
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            Cursor.Current = Cursors.WaitCursor;

            //初始化数据
            _progressMonitorCanceled = false;
            _okToClose = false;
            _totalJobsFinished = 0;
            _totalJobs = 0;
            //重置所有未成功任务的状态
            foreach (PrinterConnectionModel.PrinterTaskItem printerTask in _printerTasks)
            {
                ProcessCompleteTypeEnum bResult = printerTask.GetTaskResult();
                if (bResult != ProcessCompleteTypeEnum.CompleteWithSuccess)
                {
                    for (int taskIdx = 0; taskIdx < printerTask.Jobs.Count; taskIdx++)
                    {
                        printerTask.Jobs[taskIdx].ResetJobForRestart();
                        SetJobIconStatus(printerTask.Jobs[taskIdx], null, string.Empty, false);
                    }

                    int index = GetRow(printerTask.Jobs[0].JobId);
                    while (jobsFlexGrid.Rows[index].Node.Level > 0 && index > 1) index--;
                    if (index > 0)
                        jobsFlexGrid[index, 1] = string.Empty;

                    StartJobUI(printerTask.Jobs[0]);
                    _totalJobs += printerTask.Jobs.Count;
                }
            }

            progressBar.Value = 0;
            progressBar.Maximum = 100;
            percentLabel.Text = string.Format(_progressMonitorPercentMacro, 0);
            statusLabel.Text = string.Format("{0} / {1}", _totalJobsFinished, _totalJobs);
            this.Update();

            List<PrinterConnectionModel> needPrintingConnections = new List<PrinterConnectionModel>();

            foreach (PrinterConnectionModel.PrinterTaskItem printerTask in _printerTasks)
            {
                ProcessCompleteTypeEnum bResult = printerTask.GetTaskResult();
                if (bResult != ProcessCompleteTypeEnum.CompleteWithSuccess)
                {
                    //启动任务
                    PrinterConnectionModel detectedConnection = printerTask.Printer.PrinterConnection;
                    detectedConnection.AddJobs(printerTask.Jobs);
                    needPrintingConnections.Add(detectedConnection);
                }
            }

            foreach (PrinterConnectionModel printerConnection in needPrintingConnections)
            {
                if (printerConnection.IsJobAvailable())
                {
                    printerConnection.ExecutePrinterJob(this, false);
                }
            }

            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region drawing

        /// <summary>
        /// Only numeric cells in the progress column below the header are custom drawn; printer-row
        /// failure text is not numeric and falls through to default drawing. Example: a cell 206
        /// pixels wide, inset by 3 on each side to 200, at 45 percent fills 90 pixels and shows
        /// "45%". Handled stops the grid from drawing the cell again.
        /// </summary>
        private void jobsFlexGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Col == 1 && e.Row > 0 && jobsFlexGrid[e.Row, e.Col] != null)
            {
                string text = jobsFlexGrid[e.Row, e.Col].ToString();
                int complete = 0;
                if (int.TryParse(text, out complete))
                {
                    e.DrawCell(DrawCellFlags.Border);
                    e.DrawCell(DrawCellFlags.Background);
                    Rectangle rc = e.Bounds;
                    rc.Inflate(-2, -2);
                    rc.Width -= 1;
                    rc.Height -= 1;
                    e.Graphics.DrawRectangle(_progressBarBorderPen, rc);

                    rc = e.Bounds;
                    rc.Inflate(-3, -3);
                    rc.Width = (rc.Width * complete) / 100;
                    e.Graphics.DrawImage(_progresBarBitmap, rc);

                    e.Text = string.Format("{0}%", complete);
                    e.DrawCell(DrawCellFlags.Content);
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by a job when it starts; the sender is the job itself.
        /// </summary>
        private void job_JobStartedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = (sender as PrinterConnectionModel.PrinterJob);
            StartJobUI(job);
        }

        /// <summary>
        /// A failed job, or one whose command result failed, makes every job of the same printer
        /// task get a cancel notice before the grid shows the outcome.
        /// </summary>
        private void job_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = (sender as PrinterConnectionModel.PrinterJob);
            if (!job.Succeeded || !job.IsCommandResultSuccess)
            {
                NotifyToCancelAllLeftJobs(job);
            }

            CompleteJobUI(job);
        }

        /// <summary>
        /// Linear search for the task that owns the job; null when no task lists it.
        /// </summary>
        private PrinterConnectionModel.PrinterTaskItem GetPrinterTaskItem(PrinterConnectionModel.PrinterJob job)
        {
            foreach (PrinterConnectionModel.PrinterTaskItem item in _printerTasks)
            {
                if (item.Jobs.IndexOf(job) >= 0)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Notifies every job of the printer task, including the one that triggered it.
        /// </summary>
        private void NotifyToCancelAllLeftJobs(PrinterConnectionModel.PrinterJob job)
        {
            PrinterConnectionModel.PrinterTaskItem printerTask = GetPrinterTaskItem(job);
            if (printerTask != null)
            {
                foreach (PrinterConnectionModel.PrinterJob curJob in printerTask.Jobs)
                {
                    curJob.NotifyToCancelJob();
                }
            }
        }

        #endregion

        #region IProgressMonitor members

        /// <summary>
        /// Queued with BeginInvoke, so the reporting thread does not wait for the grid to repaint.
        /// </summary>
        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            this.BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), new object[] { progress, status, data, jobId });
        }

        /// <summary>
        /// Uses Invoke, so the reporting thread blocks until counters and labels are updated on the
        /// UI thread.
        /// </summary>
        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            Invoke(new SetJobCompletedDelegate(SetJobCompletedInternal), new object[] { completeFlag, data, jobId });
        }

        public bool IsCanceled()
        {
            return _progressMonitorCanceled;
        }

        /// <summary>
        /// This monitor offers no pause, so it always reports not paused.
        /// </summary>
        public bool IsPaused()
        {
            return false;
        }

        public bool IsReady()
        {
            return _progressMonitorIsReady;
        }

        public void ShowUI(IWin32Window owner)
        {
            this.ShowDialog(owner);
        }

        /// <summary>
        /// Progress without a job id is ignored. The id arrives as text; an unparsable one becomes
        /// 0 and updates a row only if some job has id 0.
        /// </summary>
        protected void SetJobProgressInternal(int progress, string status, object data, string jobId = null)
        {
            if(jobId != null)
            {
                int intJobId = 0;
                int.TryParse(jobId, out intJobId);
                SetJobCompletePercent(intJobId, progress);
                this.Update();
            }
        }

        /// <summary>
        /// Once everything has finished, the cancel button becomes an enabled close button; its
        /// dialog result closes the form now that _okToClose is true.
        /// </summary>
        private void ShowJobResult(PrinterConnectionModel.PrinterJob job)
        {
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
            cancelButton.Enabled = true;
        }

        /// <summary>
        /// Counts one more finished job and recomputes the overall percent with integer division: 2
        /// of 3 jobs gives 200 / 3 = 66. Then recounts printers by their task result.
        /// </summary>
        protected void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            PrinterConnectionModel.PrinterJob job = null;
            if(data is PrinterConnectionModel.PrinterJob)
            {
                job = data as PrinterConnectionModel.PrinterJob;
            }
            
            progressBar.Maximum = 100;

            _totalJobsFinished++;
            int percent = (_totalJobsFinished) * 100 / _totalJobs;
            if (percent < 0) percent = 0;
            if (percent > 100) percent = 100;
            progressBar.Value = percent;
            if (percent == 100) progressBar.Maximum = 99;
            percentLabel.Text = string.Format(_progressMonitorPercentMacro, percent);
            statusLabel.Text = string.Format("{0} / {1}", _totalJobsFinished, _totalJobs);

            // While work is still running, only tasks ending in error or cancellation count as
            // failed, so pending tasks are in neither count. Once every job has finished, every
            // task not successful counts as failed.
            int successPrinterCount = 0;
            int failurePrinterCount = 0;//包括没有执行、执行失败还有取消的
            foreach (PrinterConnectionModel.PrinterTaskItem printerTask in _printerTasks)
            {
                ProcessCompleteTypeEnum bResult = printerTask.GetTaskResult();
                if (bResult == ProcessCompleteTypeEnum.CompleteWithSuccess)
                    successPrinterCount++;
                else if (bResult == ProcessCompleteTypeEnum.CompleteWithError || bResult == ProcessCompleteTypeEnum.CompleteWithCanceled)
                {
                    failurePrinterCount++;
                }
            }
            if (_totalJobs == _totalJobsFinished)
            {
                failurePrinterCount = _printerTasks.Count - successPrinterCount;
            }
            successCountLabel.Text = successPrinterCount.ToString();
            failedCountLabel.Text = failurePrinterCount.ToString();

            this.Update();

            // Completion is when the finished count reaches the total for this pass; retry is
            // offered only if allowed and at least one printer failed.
            if (_totalJobs == _totalJobsFinished)
            {
                _okToClose = true;

                ShowJobResult(job);

                retryButton.Visible = _allowRetry && failurePrinterCount > 0;
            }
        }

        #endregion

        /// <summary>
        /// The pen and bitmap are released whenever they exist, independently of the components
        /// container and the disposing flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_progresBarBitmap != null)
            {
                _progresBarBitmap.Dispose();
            }
            if (_progressBarBorderPen != null)
            {
                _progressBarBorderPen.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
