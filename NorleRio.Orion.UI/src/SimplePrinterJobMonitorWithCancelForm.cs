/*
 * Runs a list of printer jobs on one printer's connection while showing progress, the current
 * job's title and status, and lets the user cancel. Initialize stores the jobs and attaches this
 * form as their monitor; the Shown handler lays out the labels, marks the monitor ready and hands
 * the jobs to the connection. Progress and completion calls arrive through the IProgressMonitor
 * methods and are marshalled onto the UI thread, where each finished job leaves the list and the
 * percentage is worked out from how many remain. Closing is refused until the last job completes,
 * after which a timer closes the form and GetResult reports the merged outcome.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using PrinterJob = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class SimplePrinterJobMonitorWithCancelForm : OrionFormBase, IProgressMonitor
    {
        private PrinterModel _printer = null;
        private List<PrinterJob> _jobList = null;
        /// <summary>
        /// Fixed at Initialize while _jobList shrinks as jobs complete; the difference is the
        /// number of finished jobs used for the percentage.
        /// </summary>
        private int _totalJobs = 0;
        /// <summary>
        /// Set only by the last completion or by a missing printer; FormClosing refuses every close
        /// while it is false.
        /// </summary>
        private bool _okToClose = false;
        private ProcessCompleteTypeEnum _jobResult = ProcessCompleteTypeEnum.UNKNOWN;

        /// <summary>
        /// Holds the connection panel's earlier error-message setting so FormClosing can put it
        /// back; it stays true if Shown returns before changing it.
        /// </summary>
        private bool _oldConnInitErrorStatus = true;

        protected bool _progressMonitorCanceled = false;
        protected bool _progressMonitorIsReady = false;
        /// <summary>
        /// The percent label's designer text, used as a format string with {0} for the percentage;
        /// captured at Load before the label is cleared.
        /// </summary>
        protected string _progressMonitorPercentMacro = null;

        public SimplePrinterJobMonitorWithCancelForm()
        {
            InitializeComponent();
        }


        public void Initialize(string title, string description, PrinterModel printer, IList<PrinterJob> jobList)
        {
            // initialize      
            this.Text = title;
            descriptionLabel.Text = description;

            _printer = printer;

            // The list is reused, so a later Initialize replaces the jobs rather than adding to
            // them.
            if (_jobList == null)
                _jobList = new List<PrinterJob>();
            else
                _jobList.Clear();

            _jobList.AddRange(jobList);

            // Each job reports to this form as monitor and raises JobCompletedEvent into
            // job_JobCompletedEvent, which merges its outcome into _jobResult.
            foreach (PrinterJob job in _jobList)
            {
                job.Monitor = this;
                job.JobCompletedEvent += new EventHandler(job_JobCompletedEvent);
            }

            _totalJobs = _jobList.Count;
        }

        protected void Initialize(string title, string description, PrinterModel printer, PrinterJob job)
        {
            List<PrinterJob> jobList = new List<PrinterJob>();
            jobList.Add(job);
            Initialize(title, description, printer, jobList);
        }

        public ProcessCompleteTypeEnum GetResult()
        {
            return _jobResult;
        }

        private void SimplePrinterJobMonitorWithCancelForm_Load(object sender, EventArgs e)
        {
            _progressMonitorPercentMacro = percentLabel.Text;
            percentLabel.Text = string.Empty;
            statusLabel.Text = string.Empty;
        }

        private void SimplePrinterJobExecutationProgressForm_Shown(object sender, EventArgs e)
        {
            // With no printer nothing runs; closing is allowed at once, but no timer starts, so
            // the form stays open until the user closes it.
            if (_printer == null)
            {
                _okToClose = true;
                return;
            }

            _oldConnInitErrorStatus = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(true);

            // Right-aligns the percent label with the bar and sizes the description to fill the
            // space to its left, then stacks the title and status labels below the bar, 6 pixels
            // apart.
            percentLabel.Left = progressBar.Right - percentLabel.Width;
            percentLabel.Height = progressBar.Top - percentLabel.Top - 2;

            descriptionLabel.Size = new Size(percentLabel.Left - descriptionLabel.Left - 2, percentLabel.Height);

            jobTitleLabel.Top = progressBar.Bottom + 6;
            statusLabel.Top = jobTitleLabel.Bottom + 6;

            Update();

            _progressMonitorIsReady = true;   // must do here to avoid race condition

            PrinterConnectionModel pconn = _printer.PrinterConnection;
            pconn.AddJobs(_jobList);
            pconn.ExecutePrinterJob(this, false);
        }

        private void SimplePrinterJobExecutationProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close attempt arrives here, including the Cancel button, which is the form's
            // CancelButton. While jobs run the close is refused; a confirmed prompt only sets the
            // flag that IsCanceled reports and disables the button, and later attempts are refused
            // without asking again.
            if (!_okToClose)
            {
                e.Cancel = true;

                if (!_progressMonitorCanceled)
                {
                    string promptString = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");
                    if (GeneralUtility.YesToPrompt(this, promptString, true, this.Text))
                    {
                        _progressMonitorCanceled = true;
                        cancelButton.Enabled = false;
                    }
                }
            }

            Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(_oldConnInitErrorStatus);
        }

        /// <summary>
        /// Runs only after ShowJobResult enables it for the last job; by then _okToClose is true,
        /// so FormClosing lets Close through.
        /// </summary>
        private void closeTimer_Tick(object sender, EventArgs e)
        {
            if (_okToClose)
            {
                this.Close();
            }
        }

        private void job_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterJob job = sender as PrinterJob;
            // Detaching with a new delegate works because delegates to the same method on the same
            // object compare equal.
            job.JobCompletedEvent -= new EventHandler(job_JobCompletedEvent);

            // A failure already recorded is kept; later completions do not replace it.
            if (_jobResult != ProcessCompleteTypeEnum.UNKNOWN && _jobResult != ProcessCompleteTypeEnum.SUCCEEDED && _jobResult != ProcessCompleteTypeEnum.CANCELED)
                return;

            // Example: SUCCEEDED then CANCELED leaves CANCELED, while NOTSUPPORTED followed by
            // SUCCEEDED leaves NOTSUPPORTED, because the check above returns first.
            _jobResult = job.CompleteType;

            if (job.CompleteType == ProcessCompleteTypeEnum.SUCCEEDED)
            {
                _jobResult = job.CompleteType;
            }
            else if (job.CompleteType == ProcessCompleteTypeEnum.CANCELED)
            {
                // do nothing
            }
            else
            {
                // Any outcome other than success or cancel also asks every job still in the list
                // to cancel.
                _jobResult = job.CompleteType;
                NotifyToCancelAllLeftJobs();
            }
        }
        private void NotifyToCancelAllLeftJobs()
        {
            foreach (PrinterJob job in _jobList)
            {
                job.NotifyToCancelJob();
            }
        }

        #region IProgressMonitor-self-defined Implementation
        /// <summary>
        /// BeginInvoke queues the update on the UI thread and returns at once, so the reporting
        /// thread does not wait for drawing.
        /// </summary>
        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            // This is executed asynchronizedly
            BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), new object[] { progress, status, data, jobId });
        }

        /// <summary>
        /// Invoke waits until the UI thread has removed the job and shown its result before the
        /// caller goes on.
        /// </summary>
        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            // This is executed synchronizedly
            Invoke(new SetJobCompletedDelegate(SetJobCompletedInternal), new object[] { completeFlag, data, jobId });
        }
        #endregion

        #region IProgressMonitor Implementation
        public bool IsCanceled()
        {
            return _progressMonitorCanceled;
        }

        public bool IsReady()
        {
            return _progressMonitorIsReady;
        }
        /// <summary>
        /// This monitor has no pause state, so it always reports not paused.
        /// </summary>
        public bool IsPaused()
        {
            return false;
        }

        public void ShowUI(IWin32Window owner)
        {
        }
        #endregion

        /// <summary>
        /// Matches on the text of JobId; a job already removed after completing is not found, and
        /// null is returned.
        /// </summary>
        private PrinterJob GetJob(string jobId)
        {
            foreach (PrinterJob job in _jobList)
            {
                if (job.JobId.ToString() == jobId) return job;
            }

            return null;
        }


        protected void SetJobProgressInternal(int jobProgress, string status, object data, string jobId = null)
        {
            progressBar.Maximum = 100;

            // Example: 4 jobs with 3 left means 1 finished; a current job at 50 gives (100 + 50) /
            // 4 = 37.5, which Math.Round turns into 38 by rounding a half to the even neighbour.
            int jobsFinished = _totalJobs - _jobList.Count;
            int progressValue = (int)Math.Round((double)(jobsFinished * 100 + jobProgress) / _totalJobs);

            if (progressValue > 100)
                progressValue = 100;

            // A negative job progress switches the bar to marquee; nothing here switches it back.
            if (jobProgress < 0)
            {
                if (progressBar.Style != ProgressBarStyle.Marquee)
                {
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.MarqueeAnimationSpeed = 10;
                }
            }
            else
            {
                if (progressValue != progressBar.Value)
                {
                    progressBar.Value = progressValue;

                    // Lowering Maximum below Value makes the ProgressBar clamp Value to 99, so the
                    // bar still reads full; the next call sets Maximum back to 100 first.
                    if (progressValue == 100)
                    {
                        progressBar.Maximum = 99;
                    }

                    progressBar.Update();

                    percentLabel.Text = string.Format(_progressMonitorPercentMacro, progressValue);
                }
            }

            PrinterJob job = GetJob(jobId);
            if (job != null && jobTitleLabel.Text != job.Title)
            {
                jobTitleLabel.Text = job.Title;
            }

            if (status != null)
            {
                statusLabel.Text = status;
            }

            Update();
        }

        /// <summary>
        /// NOTSUPPORTED always gives a warning, naming the job type when there is no output; other
        /// failures give an error only when there is output, and succeeded or cancelled jobs show
        /// nothing.
        /// </summary>
        private void ShowJobResult(PrinterJob job, bool lastJob)
        {
            if (job.CompleteType == ProcessCompleteTypeEnum.NOTSUPPORTED)
            {
                GeneralUtility.ShowWarning(this, job.Output == null ? "Not supported - " + job.JobType : job.Output.ToString(), null);
            }
            else if (!job.Succeeded && !job.Canceled)
            {
                if (job.Output != null)
                    GeneralUtility.ShowError(this, job.Output.ToString(), null);
            }

            if (!string.IsNullOrEmpty(job.Title)) jobTitleLabel.Text = job.Title;

            // Only the last job ends the run: a success fills the bar and closes after 400 ms,
            // anything else after 100 ms.
            if (lastJob)
            {
                if (job.Succeeded)
                {
                    progressBar.Value = progressBar.Maximum;
                    this.Update();
                    closeTimer.Interval = 400;
                }
                else
                {
                    closeTimer.Interval = 100;
                }
                _okToClose = true;
                closeTimer.Enabled = true;
            }
        }

        /// <summary>
        /// The completed job is taken from data, not from jobId; when it is a PrinterJob it is
        /// removed, and the run ends once the list is empty.
        /// </summary>
        protected void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            PrinterJob pjob = null;
            if (data is PrinterJob)
            {
                pjob = data as PrinterJob;
            }

            if (pjob != null)
            {
                _jobList.Remove(pjob);
            }

            bool lastJob = (_jobList.Count == 0);

            ShowJobResult(pjob, lastJob);
        }
    }
}
