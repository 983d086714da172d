/*
 * Runs the empty-tube maintenance step of a CIJ printer from a dialog. Start and Stop each queue a
 * command job followed by a monitor job on the printer connection. The monitor job's completion
 * handler moves _status between unknown (-1), stopped (0) and running (1), and UpdateUI derives
 * the buttons, the timer and the status label from _status alone. On load the dialog sends a stop
 * first, so it opens from a printer-confirmed state. Closing while not stopped sends one more
 * stop. While running, a 500 ms timer blinks an elapsed-seconds message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_CIJMaintenance_EmtptyTube : OrionFormBase
    {
        /// <summary>
        /// Supplies PrinterConnection for both job lists. Initialize must set it before the form
        /// loads, since Load sends a stop at once.
        /// </summary>
        private PrinterModel _printer = null;

        /// <summary>
        /// -1 also marks a command in flight. StartEmptyTube and StopEmptyTube set it before
        /// queuing, which disables both buttons until a completion handler settles it to 0 or 1.
        /// </summary>
        private int _status = -1; // -1: Unknown, 0: Stop, 1: Start
        /// <summary>
        /// Set when a start completes, on success or failure. Until then MinValue keeps
        /// processTimer_Tick from showing a time.
        /// </summary>
        private DateTime _startTime = DateTime.MinValue;
        /// <summary>
        /// Holds the designer text of statusLabel, captured on Load and used as the format string
        /// that receives the elapsed seconds.
        /// </summary>
        private string _inProcessTextFormat;

        /// <summary>
        /// Becomes true after the first successful start and is never reset here, so callers can
        /// tell whether the operation ran at any time during the dialog.
        /// </summary>
        private bool _operationStarted = false;
        public bool OperationStarted { get { return _operationStarted; } }

        /// <summary>
        /// Set in FormClosed. Completion handlers that arrive later still unsubscribe, but then
        /// return without touching controls.
        /// </summary>
        private bool _closed = false;

        public PrinterSetting_CIJMaintenance_EmtptyTube()
        {
            InitializeComponent();
        }

        public void Initialize(PrinterModel printer)
        {
            _printer = printer;
        }

        private void PrinterSetting_CIJMaitenance_EmtptyTube_Load(object sender, EventArgs e)
        {
            // Captured before anything changes statusLabel.Text, since the timer later overwrites
            // it with formatted text.
            _inProcessTextFormat = statusLabel.Text;
            closeButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");

            // Stops with the handler attached, so both buttons stay disabled until the printer
            // answers and Start or Stop becomes available.
            StopEmptyTube(true);
        }


        /// <summary>
        /// When closing during a run or while a command is pending, sends a stop without a
        /// completion handler, because the form will no longer be there to update.
        /// </summary>
        private void PrinterSetting_CIJMaitenance_EmtptyTube_FormClosed(object sender, FormClosedEventArgs e)
        {
            _closed = true;
            if (_status != 0)
            {
                StopEmptyTube(false);
            }
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            StopEmptyTube(true);
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            StartEmptyTube();
        }

        private void processTimer_Tick(object sender, EventArgs e)
        {
            // A run reached through a failed stop before any start leaves _startTime at MinValue,
            // so nothing is shown and the label stays hidden.
            if (_status == 1 && _startTime != DateTime.MinValue)
            {
                TimeSpan timeElapsed = DateTime.Now - _startTime;
                // Math.Round uses banker's rounding here: 12.6 s shows 13, and 12.5 s shows 12.
                statusLabel.Text = string.Format(_inProcessTextFormat, (int)Math.Round(timeElapsed.TotalSeconds, 0));
                // Toggling on every 500 ms tick makes the message blink with a one-second period.
                statusLabel.Visible = !statusLabel.Visible;
            }
        }


        private void StartEmptyTubeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completion may be raised off the UI thread, so the handler re-invokes itself on
            // that thread before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(StartEmptyTubeJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = sender as NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    // Unsubscribing before the _closed check detaches the handler from the job
                    // whether or not the form is still open.
                    job.JobCompletedEvent -= new EventHandler(StartEmptyTubeJob_JobCompletedEvent);
                    if (_closed) return;

                    // Taken on both outcomes, but the timer reads it only while _status is 1.
                    _startTime = DateTime.Now;
                    if (job.Succeeded)
                    {
                        _status = 1;
                        UpdateUI();

                        _operationStarted = true;
                    }
                    else
                    {
                        // A failed start is treated as stopped, so Start can be pressed again.
                        _status = 0;
                        UpdateUI();

                        if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
                        {
                            GeneralUtility.ShowError(this, job.CommandResultUIMessage, job.Title);
                        }

                    }
                }
            }
        }

        private void StopEmptyTubeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(StopEmptyTubeJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = sender as NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(StopEmptyTubeJob_JobCompletedEvent);
                    if (_closed) return;

                    if (job.Succeeded)
                    {
                        _status = 0;
                        UpdateUI();
                    }
                    else
                    {
                        // A failed stop is treated as still running. Stop stays enabled, and the
                        // timer resumes counting from the earlier _startTime.
                        _status = 1;
                        UpdateUI();

                        if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
                        {
                            GeneralUtility.ShowError(this, job.CommandResultUIMessage, job.Title);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Queues the start command and then a monitor job. The monitor job gets two numeric
        /// arguments as they stand, plus the started, completed and error statuses to watch for.
        /// Only the monitor job reports back to this form.
        /// </summary>
        private void StartEmptyTube()
        {
            _status = -1;
            UpdateUI();

            List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob> jobList = new List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob>();
            NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = null;

            job = new NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob(NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum.CIJ_StartEmptyTubeJob, null, null);
            jobList.Add(job);

            PrinterSetting_CIJInkOperation.InkOperationStatus statusStart = PrinterSetting_CIJInkOperation.InkOperationStatus.StartEmptyTubeStarted;
            PrinterSetting_CIJInkOperation.InkOperationStatus statusComplete = PrinterSetting_CIJInkOperation.InkOperationStatus.StartEmptyTubeCompleted;
            PrinterSetting_CIJInkOperation.InkOperationStatus statusError = PrinterSetting_CIJInkOperation.InkOperationStatus.Unknown;
            job = new NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob(NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum.CIJ_MonitorReceivedMessageJob, new int[] { 10000, 1000, (int)statusStart, (int)statusComplete, (int)statusError }, null);
            job.JobCompletedEvent += new EventHandler(StartEmptyTubeJob_JobCompletedEvent);
            jobList.Add(job);

            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        /// <summary>
        /// Mirror of StartEmptyTube for the stop command. attachHandler is false only from
        /// FormClosed, where no UI remains to update.
        /// </summary>
        private void StopEmptyTube(bool attachHandler)
        {
            _status = -1;
            UpdateUI();

            List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob> jobList = new List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob>();
            NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = null;

            job = new NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob(NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum.CIJ_StopEmptyTubeJob, null, null);
            jobList.Add(job);

            PrinterSetting_CIJInkOperation.InkOperationStatus statusStart = PrinterSetting_CIJInkOperation.InkOperationStatus.StopEmptyTubeStarted;
            PrinterSetting_CIJInkOperation.InkOperationStatus statusComplete = PrinterSetting_CIJInkOperation.InkOperationStatus.StopEmptyTubeCompleted;
            PrinterSetting_CIJInkOperation.InkOperationStatus statusError = PrinterSetting_CIJInkOperation.InkOperationStatus.Unknown;
            job = new NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob(NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum.CIJ_MonitorReceivedMessageJob, new int[] { 10000, 1000, (int)statusStart, (int)statusComplete, (int)statusError }, null);
            if (attachHandler) job.JobCompletedEvent += new EventHandler(StopEmptyTubeJob_JobCompletedEvent);
            jobList.Add(job);

            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        /// <summary>
        /// Example: _status -1 disables both buttons, stops the timer and hides the label. A value
        /// of 1 enables only Stop and starts the timer without showing the label, which the first
        /// tick then makes visible.
        /// </summary>
        private void UpdateUI()
        {
            startButton.Enabled = (_status == 0);
            stopButton.Enabled = (_status == 1);

            if (_status == 1)
            {
                if (!processTimer.Enabled)
                {
                    processTimer.Enabled = true;
                }
            }
            else
            {
                if (processTimer.Enabled)
                {
                    processTimer.Enabled = false;
                }
                statusLabel.Visible = false;
            }
        }
    }
}
