/*
 * Runs a list of printer jobs on one printer's connection and shows their outcome. Initialize
 * copies the jobs, makes this form each job's monitor and subscribes to each job's completion.
 * When the form is shown, it lays out the labels, marks itself ready and hands the jobs to the
 * printer connection. The connection reports back through the IProgressMonitor methods. Each
 * completion is marshalled to the UI thread and removes that job from the list, and when the list
 * is empty the result is shown and the close timer closes the form. GetResult returns the recorded
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class SimplePrinterJobMonitorForm : OrionFormBase, IProgressMonitor
    {
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Label successLabel;
        private System.Windows.Forms.Label failureLabel;
        private System.Windows.Forms.Timer closeTimer;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;

        private PrinterModel _printer = null;
        private List<PrinterConnectionModel.PrinterJob> _jobList = null;
        /// <summary>
        /// Set once nothing runs (no printer) or after the last job completes; the FormClosing
        /// handler and the close timer both depend on it.
        /// </summary>
        private bool _okToClose = false;
        /// <summary>
        /// Stays Invalid until a job completes with something other than Canceled; it then holds
        /// the outcome of the most recent such job.
        /// </summary>
        private ProcessCompleteTypeEnum _jobResult = ProcessCompleteTypeEnum.Invalid;
        /// <summary>
        /// Earlier value of the connection panel's error-message flag, saved in Shown and put back
        /// on closing.
        /// </summary>
        private bool _oldConnInitErrorStatus = true;

        /// <summary>
        /// Only read here, through IsCanceled.
        /// </summary>
        protected bool _progressMonitorCanceled = false;
        protected bool _progressMonitorIsReady = false;

        public SimplePrinterJobMonitorForm()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Must run before the form is shown, because the Shown handler passes _jobList to the
        /// connection.
        /// </summary>
        public void Initialize(string title, string description, PrinterModel printer, IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            Text = title;
            descriptionLabel.Text = description;

            _printer = printer;

            if (_jobList == null)
                _jobList = new List<PrinterConnectionModel.PrinterJob>();
            else
                _jobList.Clear();
            // The jobs are copied into this form's own list, so removing completed jobs later
            // leaves the caller's list unchanged.
            _jobList.AddRange(jobList);

            foreach (PrinterConnectionModel.PrinterJob job in _jobList)
            {
                job.Monitor = this;
                // The handler detaches itself when it runs, so each job reports its outcome here
                // at most once.
                job.JobCompletedEvent += new EventHandler(job_JobCompletedEvent);
            }
        }

        protected void Initialize(string title, string description, PrinterModel printer, PrinterConnectionModel.PrinterJob job)
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
            jobs.Add(job);

            Initialize(title, description, printer, jobs);
        }

        public ProcessCompleteTypeEnum GetResult()
        {
            return _jobResult;
        }

        private void SimplePrinterJobMonitorForm_Shown(object sender, EventArgs e)
        {
            // Without a printer no job is executed and the form is only marked as allowed to
            // close.
            if (_printer == null)
            {
                _okToClose = true;
            }
            else
            {
                // Initialize error messages are turned on for the run, and the earlier setting is
                // kept for restoring.
                _oldConnInitErrorStatus = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(true);

                successLabel.Visible = failureLabel.Visible = false;
                // Right-aligns the result label with the progress bar and ends it 2 pixels above
                // the bar. The failure label gets the same bounds, so they share one spot, and the
                // description fills the space to their left with a 2-pixel gap.
                successLabel.Left = progressBar.Right - successLabel.Width;
                successLabel.Height = progressBar.Top - successLabel.Top - 2;
                failureLabel.Bounds = successLabel.Bounds;
                descriptionLabel.Size = new Size(successLabel.Left - descriptionLabel.Left - 2, successLabel.Height);
                // Repaints the new layout now, before the jobs start.
                Update();

                // Mark this monitor ready
                _progressMonitorIsReady = true;

                PrinterConnectionModel connection = _printer.PrinterConnection;
                connection.AddJobs(_jobList);
                connection.ExecutePrinterJob(this, false);
            }
        }

        private void SimplePrinterJobMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are blocked; the timer's Close and system shutdowns
            // pass through.
            if (!_okToClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }

            // Runs on every closing attempt, including a cancelled one.
            Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(_oldConnInitErrorStatus);
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            if (_okToClose)
            {
                Close();
            }
        }

        private void job_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            job.JobCompletedEvent -= new EventHandler(job_JobCompletedEvent);

            if (job.CompleteType == ProcessCompleteTypeEnum.Succeeded)
            {
                _jobResult = job.CompleteType;
            }
            else if (job.CompleteType != ProcessCompleteTypeEnum.Canceled)
            {
                // A result other than success or cancel asks every job still in _jobList to
                // cancel.
                NotifyToCancelAllLeftJobs();
                _jobResult = job.CompleteType;
            }
        }

        private void NotifyToCancelAllLeftJobs()
        {
            foreach (PrinterConnectionModel.PrinterJob job in _jobList)
            {
                job.NotifyToCancelJob();
            }
        }
        #region Implementation of IProgressMonitor

        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            // Posts the update without waiting; SetJobProgressInternal does nothing in this class.
            this.BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), progress, status, data, jobId);
        }

        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            // Blocks the calling thread until the UI thread has handled the completion, so
            // _jobList is only changed on the UI thread.
            this.Invoke(new SetJobCompletedDelegate(SetJobCompletedInternal), completeFlag, data, jobId);
        }

        public bool IsCanceled()
        {
            return _progressMonitorCanceled;
        }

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
        }
        #endregion

        protected void SetJobProgressInternal(int progress, string status, object data, string jobId = null)
        {
        }

        private void ShowJobResult(PrinterConnectionModel.PrinterJob job, bool lastJob)
        {
            if (job.CompleteType == ProcessCompleteTypeEnum.NotSupported)
            {
                successLabel.Visible = false;
                failureLabel.Visible = true;
                // Shows the job's output, or "Not supported - " followed by the job type when
                // there is no output.
                GeneralUtility.ShowWarning(this, job.Output == null ? "Not supported - " + job.JobType : job.Output.ToString());
            }
            else if (!job.Succeeded && !job.Canceled)
            {
                successLabel.Visible = false;
                failureLabel.Visible = true;
                if (job.Output != null)
                    GeneralUtility.ShowError(this, job.Output.ToString());
            }

            // Only the last job sets the final state: success shows the success label and fills
            // the bar; otherwise the failure label shown above stays.
            if (lastJob)
            {
                if (job.Succeeded)
                {
                    failureLabel.Visible = false;
                    successLabel.Visible = true;

                    progressBar.Style = ProgressBarStyle.Blocks;
                    progressBar.Value = progressBar.Maximum;
                    Update();
                }
                else
                {
                    closeTimer.Interval = 200;
                }

                _okToClose = true;
                // The next tick, about 200 ms later, sees _okToClose and closes the form.
                closeTimer.Enabled = true;
            }
        }

        protected void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            PrinterConnectionModel.PrinterJob thisJob = null;
            // When data is not a PrinterJob, nothing is removed and no result is shown.
            if (data is PrinterConnectionModel.PrinterJob)
            {
                thisJob = data as PrinterConnectionModel.PrinterJob;
            }
            if (thisJob != null)
            {
                _jobList.Remove(thisJob);
            }

            // With three jobs, the third completion empties the list, so lastJob is true only for
            // that one.
            bool lastJob = _jobList.Count == 0;
            if (thisJob != null)
                ShowJobResult(thisJob, lastJob);
        }
    }
}
