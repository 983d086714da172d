/*
 * Modal progress dialog driven through IProgressMonitor by a job on another thread. SetJobProgress
 * and SetJobCompleted marshal their work to the UI thread with BeginInvoke. The job can poll
 * IsReady to learn that the dialog is shown, and IsCanceled to learn that the user confirmed
 * cancelling. Closing is refused until SetJobCompleted has run, so Cancel only sets the flag, and
 * the job must still report completion to dismiss the dialog.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Progress of a background job (IProgressMonitor): the job reports progress from its thread and ends the dialog
    /// with SetJobCompleted; Cancel asks, then marks the monitor canceled for the job to poll.
    /// </summary>
    public partial class ProgressMonitorForm : OrionFormBase, IProgressMonitor
    {
        /// <summary>
        /// Both flags are written on the UI thread and read from the job's thread, hence volatile.
        /// </summary>
        private volatile bool _isReady = false;
        private volatile bool _isCanceled = false;
        /// <summary>
        /// Read and written only on the UI thread, by the completion handler and the closing
        /// handler.
        /// </summary>
        private bool _completed = false;

        public ProgressMonitorForm()
        {
            InitializeComponent();
        }

        public void Initialize(string title, string description)
        {
            Text = title;
            descriptionLabel.Text = description;
        }

        private void ProgressMonitorForm_Load(object sender, EventArgs e)
        {
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
        }

        private void ProgressMonitorForm_Shown(object sender, EventArgs e)
        {
            // By the time Shown fires the window handle exists, which BeginInvoke needs, so a job
            // should wait for this flag before it reports.
            _isReady = true;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ProgressMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // the window stays until the job has seen the cancel and reported its end
            if (!_completed)
            {
                // Every close attempt is blocked until completion, including the one from the
                // Cancel button.
                e.Cancel = true;
                // The confirmation is asked only once; after the user confirms, further close
                // attempts are blocked without prompting again.
                if (!_isCanceled && GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PD_CONFIRMCANCEL"), true, Text))
                {
                    _isCanceled = true;
                    cancelButton.Enabled = false;
                }
            }
        }

        private void SetJobProgressInternal(int progress, string status, object data, string jobId)
        {
            // A negative value switches to marquee for unknown progress; values above 100 are
            // capped, so 150 shows as 100.
            if (progress >= 0)
            {
                progressBar.Style = ProgressBarStyle.Blocks;
                progressBar.Value = Math.Min(100, progress);
            }
            else
            {
                progressBar.Style = ProgressBarStyle.Marquee;
            }
            // A null status keeps the previous text.
            if (status != null)
                statusLabel.Text = status;
        }

        private void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId)
        {
            _completed = true;
            // Any outcome other than Success closes the dialog with Cancel.
            DialogResult = (completeFlag == ProcessCompleteTypeEnum.Success) ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        #region IProgressMonitor

        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), progress, status, data, jobId);
        }

        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            BeginInvoke(new SetJobCompletedDelegate(SetJobCompletedInternal), completeFlag, data, jobId);
        }

        public void ShowUI(IWin32Window owner)
        {
            // Blocks the caller until SetJobCompleted closes the dialog.
            ShowDialog(owner);
        }

        public bool IsCanceled()
        {
            return _isCanceled;
        }

        public bool IsReady()
        {
            return _isReady;
        }

        public bool IsPaused()
        {
            return false;
        }

        #endregion
    }
}
