/*
 * Printer settings panel that starts and stops a purge on a chosen head and nozzle by queuing jobs
 * on the printer connection. _status drives the whole UI: StartPurge and StopPurge set it to -1 so
 * every control is disabled while a job is pending, and the job-completed handlers set it to 0 or
 * 1 from the result and call UpdateUI. The job list returned by PrepareRetrieveDataJobList carries
 * the stop handler, so a successful initial stop is what moves the panel from -1 to 0 and enables
 * Start. While _status is 1, the timer blinks an elapsed-time label.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_Purge : PrinterSettingPanelBaseForm
    {
        string _purgeInProcessTextFormat = null;
        int _head = 1;
        int _nozzle = 0;
        int _status = -1;   // -1: between stop and start; 0: stopped; 1: in purging
        /// <summary>
        /// Set when the start job completes, whether it succeeded or not; MinValue means no start
        /// has completed yet and keeps the timer from drawing.
        /// </summary>
        DateTime _startTime = DateTime.MinValue;

        public PrinterSetting_Purge()
        {
            InitializeComponent();
        }

        private void PrinterSetting_Purge_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The stop is sent without a completion handler, so its result is not applied to the
            // controls of the closed form.
            StopPurge(false);
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            StopPurge(true);
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            if (!GetUIData(true))
                return;

            StartPurge();
        }

        private void purgingTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 500 ms, and because the label is toggled on each tick it blinks about
            // once a second, showing elapsed seconds rounded, e.g. 12.6 s shows 13.
            if (_status == 1 && _startTime != DateTime.MinValue)
            {
                TimeSpan delta = DateTime.Now - _startTime;
                purgingLabel.Text = string.Format(_purgeInProcessTextFormat, (int)Math.Round(delta.TotalSeconds, 0));
                purgingLabel.Visible = !purgingLabel.Visible;
            }
        }

        #region Overrides of PrinterSettingPanelBaseForm

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("CloseButton", true);

            // The designer text of purgingLabel is kept as the format string, filled later with
            // the elapsed seconds as argument 0.
            _purgeInProcessTextFormat = purgingLabel.Text;

            this.headComboBox.Items.Clear();
            for (int head = 1; head <= _printer.Heads; head++)
            {
                this.headComboBox.Items.Add(head.ToString());
            }
            this.headComboBox.SelectedIndex = 0;

            this.nozzleComboBox.Items.Clear();
            // Index 0 is the all-nozzles entry, so the other indexes equal the nozzle numbers
            // 1..Jets.
            this.nozzleComboBox.Items.Add(ThisUtils.GetResourceString("SETTING_PURGE_ALLNOZZLES"));
            for (int nozzle = 1; nozzle <= _printer.Jets; nozzle++)
            {
                this.nozzleComboBox.Items.Add(nozzle.ToString());
            }
            this.nozzleComboBox.SelectedIndex = 0;

            // Controls stay disabled until the stop job from PrepareRetrieveDataJobList completes.
            _status = -1;
            UpdateUI();
        }

        public override System.Collections.Generic.IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            System.Collections.Generic.List<PrinterConnectionModel.PrinterJob> jobList = new System.Collections.Generic.List<PrinterConnectionModel.PrinterJob>();

            // Parameter 0 here, unlike StopPurge, which passes the selected head.
            PrinterConnectionModel.PrinterJob pj = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.PurgeStop, 0, null);
            pj.JobCompletedEvent += new EventHandler(StopPurgeJob_JobCompletedEvent);

            jobList.Add(pj);

            return jobList;
        }

        public override bool GetUIData(bool prompt)
        {
            try
            {
                // SelectedIndex is -1 with no selection, so _head 0 means none; head 1 is index 0.
                _head = this.headComboBox.SelectedIndex + 1;
                if (_head <= 0)
                {
                    throw new Exception(ThisUtils.GetResourceString("SETTING_PURGE_ERROR_SELECTHEAD"));
                }

                // 0 means all nozzles; StartPurge maps it to a nozzle number before sending.
                _nozzle = this.nozzleComboBox.SelectedIndex;
                if (_nozzle < 0)
                {
                    throw new Exception(ThisUtils.GetResourceString("SETTING_PURGE_ERROR_SELECTNOZZLE"));
                }
            }
            catch (Exception ex)
            {
                if (prompt && !string.IsNullOrWhiteSpace(ex.Message))
                    GeneralUtility.ShowError(this, ex.Message, null);

                // Focus goes to the nozzle box for either error.
                this.nozzleComboBox.Focus();
                return false;
            }

            return true;
        }

        #endregion

        #region Private Helpers

        void StartPurgeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completion may be raised off the UI thread, so the call is re-posted through
            // Invoke before any control is touched.
            if (this.InvokeRequired)
            {
                base.Invoke(new EventHandler(StartPurgeJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob pj = sender as PrinterConnectionModel.PrinterJob;
            if (pj != null)
            {
                // The handler detaches itself so the finished job no longer refers to this panel.
                pj.JobCompletedEvent -= new EventHandler(StartPurgeJob_JobCompletedEvent);
                _startTime = DateTime.Now;

                if (pj.Succeeded)
                {
                    _status = 1;
                    UpdateUI();
                }
                else
                {
                    // A failed start returns to stopped and shows the printer's message if it gave
                    // one.
                    _status = 0;
                    UpdateUI();
                    if (!string.IsNullOrEmpty(pj.CommandResultUIMessage))
                    {
                        GeneralUtility.ShowError(this, pj.CommandResultUIMessage, pj.Title);
                    }
                }
            }
        }

        void StopPurgeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                base.Invoke(new EventHandler(StopPurgeJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob pj = sender as PrinterConnectionModel.PrinterJob;
            if (pj != null)
            {
                pj.JobCompletedEvent -= new EventHandler(StopPurgeJob_JobCompletedEvent);

                if (pj.Succeeded)
                {
                    _status = 0;
                    UpdateUI();
                }
                else
                {
                    // A failed stop is taken as still purging, so Stop stays enabled for another
                    // try.
                    _status = 1;
                    UpdateUI();
                    if (!string.IsNullOrEmpty(pj.CommandResultUIMessage))
                    {
                        GeneralUtility.ShowError(this, pj.CommandResultUIMessage, pj.Title);
                    }
                }
            }
        }

        void StartPurge()
        {
            _status = -1;
            UpdateUI();

            System.Collections.Generic.List<PrinterConnectionModel.PrinterJob> jobList = new System.Collections.Generic.List<PrinterConnectionModel.PrinterJob>();
            
            PrinterConnectionModel.PrinterJob pj;
            int[] parameters;
            int head = _head;
            int nozzle = _nozzle;
            // All nozzles is sent as Jets + 1; with 4 jets, selecting index 0 sends nozzle 5.
            if (nozzle == 0)
                nozzle = _printer.Jets + 1;
            parameters = new int[] { head, nozzle };
            pj = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.PurgeStart, parameters, null);
            pj.JobCompletedEvent += new EventHandler(StartPurgeJob_JobCompletedEvent);

            jobList.Add(pj);

            _printer.PrinterConnection.AddJobs(jobList);
            // The job is queued first, then ExecutePrinterJob is called; the result arrives
            // through StartPurgeJob_JobCompletedEvent.
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        void StopPurge(bool attachHandler)
        {
            _status = -1;
            UpdateUI();

            System.Collections.Generic.List<PrinterConnectionModel.PrinterJob> jobList = new System.Collections.Generic.List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob pj;
            int head = _head;
            pj = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.PurgeStop, head, null);
            // Only with the handler does a stop result change _status; without it, _status stays
            // -1.
            if (attachHandler)
                pj.JobCompletedEvent += new EventHandler(StopPurgeJob_JobCompletedEvent);

            jobList.Add(pj);

            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        void UpdateUI()
        {
            // Head choice is only offered when stopped and the printer has more than one head.
            this.headComboBox.Enabled = _status == 0 && this.headComboBox.Items.Count > 1;
            this.nozzleComboBox.Enabled = _status == 0;
            this.startButton.Enabled = _status == 0;
            this.stopButton.Enabled = _status == 1;

            if (_status == 1)
            {
                if (!this.purgingTimer.Enabled)
                {
                    this.purgingTimer.Enabled = true;
                }
            }
            else
            {
                // Leaving status 1 stops the timer and hides the label, which could have been left
                // shown mid-blink.
                if (this.purgingTimer.Enabled)
                {
                    this.purgingTimer.Enabled = false;
                }

                this.purgingLabel.Visible = false;
            }
        }

        #endregion
    }
}
