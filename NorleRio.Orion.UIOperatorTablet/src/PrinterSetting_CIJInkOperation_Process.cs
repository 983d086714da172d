/*
 * Shows a progress dialog that polls a printer about a CIJ ink operation until the reported status
 * lands in a caller-supplied completed or failure list, drops out of the intermediate list, or
 * time runs out. Initialize supplies the printer and lists before the form is shown; the Shown
 * handler then starts checkTimer, which keeps at most one status job in flight and feeds each
 * reply to UpdateStatus. If the operation succeeds with pressure checking on, checkPressureTimer
 * pairs each status job with a pressure query, and a one-off jetting query feeds
 * UpdateStatus_PressureState. Job callbacks are marshalled to the UI thread and share _okToClose,
 * _result, _timeout and two stopwatches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Dialog which shows the process of CIJ_InkOperation, and return the result and status after CIJ_InkOperation.
    /// </summary>
    public partial class PrinterSetting_CIJInkOperation_Process : Form
    {
        /// <summary>
        /// Expected duration, in milliseconds, of an ink injection stage. GetStatusTimeOut returns
        /// it for InkInjectStarted, and UpdateStatus subtracts it from _timeout once the injection
        /// stage is left, so both rely on this same value.
        /// </summary>
        public const int TIMEESTIMATE_INKINJECT = 720000; //12 Minutes
        /// <summary>
        /// Extra milliseconds that Initialize adds to the caller's timeout when the pressure phase
        /// will run, so the first phase's progress percentage and its 1.2 times timeout check both
        /// allow for it.
        /// </summary>
        public const int TIMEESTIMATE_ADJUSTPRESSURE = 30000; //30 Seconds

        /// <summary>
        /// Minimum time, in milliseconds, that must remain on _timeout when StopInkProvidingStarted
        /// is first reported outside a stop-ink-providing run; both status handlers stretch
        /// _timeout to reach it.
        /// </summary>
        public const int TIMEESTIMATE_STOPINKJETTING = 100000; //100 Seconds

        // Timeout for adjust pressure.
        public const int TIMEOUT_ADJUSTPRESSURE = 140000; //140 Seconds

        /// <summary>
        /// Monitor the process of CIJ ink operation.
        /// </summary>
        private PrinterModel _printer = null;

        /// <summary>
        /// Shown as the window caption and used as fallback text whenever the description or a
        /// status has no text of its own.
        /// </summary>
        private string _title = null;

        /// <summary>
        /// Initial description text; when empty, the title is shown instead.
        /// </summary>
        private string _description = null;

        /// <summary>
        /// True only when the caller asked for it and the printer reports support for
        /// CheckPressureState; it decides whether first-phase success starts the pressure phase or
        /// closes the dialog at once.
        /// </summary>
        private bool _checkPressureState = false;

        // use the JETSTATUS operation to determine if stream is up at the end of pressure control. 
        private OperatorTabletForm.JettingStatusEnum _jettingStatus = OperatorTabletForm.JettingStatusEnum.Unknown;

        /// <summary>
        /// Statuses that end the first phase successfully. Initialize replaces null with an empty
        /// array, so Array.IndexOf can be called without checks and such a list simply never
        /// matches.
        /// </summary>
        private PrinterSetting_CIJInkOperation.InkOperationStatus[] _completedStatusList = null;
        /// <summary>
        /// Statuses that end either phase as FAILED.
        /// </summary>
        private PrinterSetting_CIJInkOperation.InkOperationStatus[] _failureStatusList = null;
        /// <summary>
        /// Statuses that mean the operation is still running; a status found in none of the three
        /// lists ends the first phase as FAILED with an invalid-status message.
        /// </summary>
        private PrinterSetting_CIJInkOperation.InkOperationStatus[] _intermediateStatusList = null;

        /// <summary>
        /// Set once a phase has reached an outcome. It stops further job polling, and together with
        /// a disabled close button its false value makes FormClosing refuse a user close.
        /// </summary>
        private bool _okToClose = false;

        /// <summary>
        /// The pending status job, shared by both phases; non-null while a reply is awaited, so the
        /// timers never queue a second one.
        /// </summary>
        private PrinterJob _checkStatusJob = null;
        /// <summary>
        /// Pending pressure-state query of the second phase, also used to keep only one query in
        /// flight.
        /// </summary>
        private PrinterJob _checkPressureStateJob = null;

        /// <summary>
        /// One-off jetting status query issued when the pressure phase starts; its handler clears
        /// this field only on a successful reply.
        /// </summary>
        private PrinterJob _checkJettingStatusJob = null;

        /// <summary>
        /// Started at the first job completion and restarted after replies, it measures the gap
        /// since the last reply so polls are at least _checkInterval milliseconds apart. Until it
        /// runs, the first tick polls at once.
        /// </summary>
        private Stopwatch _jobWatch = new Stopwatch();
        /// <summary>
        /// Measures total time since the dialog was shown; compared with _timeout for the progress
        /// bar and for every timeout decision.
        /// </summary>
        private Stopwatch _waitWatch = new Stopwatch();

        /// <summary>
        /// Last status reported by the printer; reset to Unknown before each reply is read, so a
        /// failed job leaves Unknown. GetStatus returns it.
        /// </summary>
        private PrinterSetting_CIJInkOperation.InkOperationStatus _detectedStatus = PrinterSetting_CIJInkOperation.InkOperationStatus.Unknown;
        /// <summary>
        /// Last pressure state read; kept unchanged when a pressure query fails.
        /// </summary>
        private PrinterSetting_CIJInkOperation.PressureStateEnum _detectedPressureState = PrinterSetting_CIJInkOperation.PressureStateEnum.Unknown;

        /// <summary>
        /// Builds the controls only; Initialize must still be called before the form is shown.
        /// </summary>
        public PrinterSetting_CIJInkOperation_Process()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Form the dialog is positioned under when shown; may be null.
        /// </summary>
        private Form _ownerForm;
        /// <summary>
        /// Expected total duration in milliseconds. It is the denominator of the progress
        /// percentage and is changed at run time by the stop-ink extension, the ink-inject
        /// adjustment and the start of the pressure phase.
        /// </summary>
        private int _timeout;
        /// <summary>
        /// Minimum milliseconds between the last reply and the next poll.
        /// </summary>
        private int _checkInterval;

        /// <summary>
        /// Stores the settings for one run. Pressure checking is turned on only if requested, a
        /// printer is given and it supports CheckPressureState; then TIMEESTIMATE_ADJUSTPRESSURE is
        /// added, so for example a 120000 ms timeout becomes 150000 ms. Null status lists become
        /// empty arrays.
        /// </summary>
        public void Initialize(Form ownerForm,
                               PrinterModel printer,
                               String title,
                               String description,
                               PrinterSetting_CIJInkOperation.InkOperationStatus[] intermediateStatusList,
                               PrinterSetting_CIJInkOperation.InkOperationStatus[] completedStatusList,
                               PrinterSetting_CIJInkOperation.InkOperationStatus[] failureStatusList,
                               int timeout,
                               int checkInterval,
                               bool checkPressureState)
        {
            _ownerForm = ownerForm;
            _printer = printer;
            _title = title;
            _description = description;
            _timeout = timeout;
            _checkInterval = checkInterval;

            // Reset first so the flag depends only on this call's arguments.
            _checkPressureState = false;

            if (checkPressureState && _printer != null
                                   && _printer.IsFeatureSupported(PrinterFeatureEnum.CheckPressureState) == true)
            {
                _checkPressureState = true;
            }

            if (_checkPressureState)
                _timeout += PrinterSetting_CIJInkOperation_Process.TIMEESTIMATE_ADJUSTPRESSURE;

            _completedStatusList = completedStatusList;
            if (_completedStatusList == null)
                _completedStatusList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] { };

            _failureStatusList = failureStatusList;
            if (_failureStatusList == null)
                _failureStatusList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] { };

            _intermediateStatusList = intermediateStatusList;
            if (_intermediateStatusList == null)
                _intermediateStatusList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] { };
        }

        /// <summary>
        /// Outcome of the run: CMD_NOT_EXECUTED until a phase decides SUCCEEDED, FAILED or TIMEOUT.
        /// A status still in the intermediate list resets it to CMD_NOT_EXECUTED.
        /// </summary>
        public ProcessCompleteTypeEnum GetResult()
        {
            return _result;
        }

        /// <summary>
        /// Last status read from the printer, or Unknown if the last status reply failed.
        /// </summary>
        public PrinterSetting_CIJInkOperation.InkOperationStatus GetStatus()
        {
            return _detectedStatus;
        }

        /// <summary>
        /// Static, so the value set through SetPrinterInfo is shared by every instance of the
        /// dialog.
        /// </summary>
        private static PropertyList _printerInfo = null;

        public static void SetPrinterInfo(PropertyList printerInfo)
        {
            _printerInfo = printerInfo;
        }

        /// <summary>
        /// Starting value, kept if the dialog closes before any outcome, such as when no printer
        /// was given.
        /// </summary>
        private ProcessCompleteTypeEnum _result = ProcessCompleteTypeEnum.CMD_NOT_EXECUTED;

        /// <summary>
        /// Fills the texts and starts polling. With no printer, _okToClose is set and no timer
        /// starts, so the user can close the dialog straight away; otherwise the close button stays
        /// disabled until a phase ends without success.
        /// </summary>
        private void PrinterSetting_CIJInkOperation_Process_Shown(object sender, EventArgs e)
        {
            Text = String.IsNullOrEmpty(_title) ? " " : _title;
            descriptionLabel.Text = String.IsNullOrEmpty(_description) ? _title : _description;
            resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_INPROCESS");

            closeButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");

            if (_printer == null)
            {
                _okToClose = true;
            }
            else
            {
                // Position it relative to the owner form.
                if (_ownerForm != null)
                {
                    // Keeps the current X position and places the dialog 50 pixels below the
                    // owner's top edge.
                    Location = new Point(Location.X, _ownerForm.Location.Y + 50);
                }

                // Labels defined assuming success/failure text - subsequent update might shrink
                // the length.
                resultLabel.Left = this.progressBar.Right - this.resultLabel.Width; // Right Align.

                // Fill the whole width of the dialog with the description area.
                descriptionLabel.Size = new Size(resultLabel.Left - descriptionLabel.Left - 2, progressBar.Top - descriptionLabel.Top - 2);

                // Repaints the resized labels before polling starts.
                this.Update();
                // The wait watch starts here, so time spent before the dialog is shown is not
                // counted in progress or timeouts.
                _waitWatch.Start();
                checkTimer.Enabled = true;

                // Disabled while running; with _okToClose false this also makes FormClosing cancel
                // user closes.
                closeButton.Enabled = false;
            }
            
        }

        /// <summary>
        /// Cancels a close with reason UserClosing while no outcome is reached and the close button
        /// is disabled; other close reasons pass.
        /// </summary>
        private void PrinterSetting_CIJInkOperation_Process_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_okToClose == false
                && closeButton.Enabled == false
                && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Both timers are stopped first so no further tick queues a job while the form is
            // closing.
            checkTimer.Enabled = false;
            checkPressureTimer.Enabled = false;
            Close();
        }

        /// <summary>
        /// Fires every 500 ms during the first phase. A new status job is queued only when none is
        /// pending and _checkInterval milliseconds have passed since the last reply; the first tick
        /// polls at once because _jobWatch has not started yet.
        /// </summary>
        private void checkTimer_Tick(object sender, EventArgs e)
        {
            if (_okToClose == true || _checkStatusJob != null)
                return;

            if (_jobWatch.IsRunning
                && _jobWatch.ElapsedMilliseconds < _checkInterval)
                return;

            _checkStatusJob = new PrinterJob(PrinterJobTypeEnum.CIJ_INKOPERATION_CHECK_STATUS, null, null);

            // Register for the job's CompletedEvent to retrieve results when finished.
            _checkStatusJob.JobCompletedEvent += new EventHandler(_checkStatusJob_JobCompletedEvent);

            _printer.PrinterConnection.AddJob(_checkStatusJob);
            _printer.PrinterConnection.ExecutePrinterJob(null, true);

            // Progress is elapsed time over expected time, capped at 100; for example 60000 ms
            // elapsed of a 120000 ms timeout gives 50. It can sit at 100 while the operation still
            // runs.
            int percent = (int)Math.Round((100f * _waitWatch.ElapsedMilliseconds) / _timeout);
            if (percent > 100)
                percent = 100;
            progressBar.Value = percent;
        }

        /// <summary>
        /// True only when the intermediate list holds exactly two entries, StopInkProvidingStarted
        /// and StopInkProvidingCompleted, which marks a stop-ink-providing run. In such a run those
        /// statuses are expected, so the time extension and the pressure-phase jetting failure for
        /// them are skipped.
        /// </summary>
        private bool IsStopInkProvidingProcess()
        {
            if (_intermediateStatusList != null
                && _intermediateStatusList.Length == 2
                && Array.IndexOf(_intermediateStatusList, PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted) >= 0
                && Array.IndexOf(_intermediateStatusList, PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingCompleted) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the reply to a first-phase status job. It may run on another thread, so it
        /// re-invokes itself on the UI thread before touching fields or controls.
        /// </summary>
        void _checkStatusJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler(_checkStatusJob_JobCompletedEvent),
                         new object[2] { sender, e });

                return;
            }

            PrinterJob job = sender as PrinterJob;
            job.JobCompletedEvent -= new EventHandler(_checkStatusJob_JobCompletedEvent);

            // The previous status is kept to detect transitions, both here and in UpdateStatus.
            PrinterSetting_CIJInkOperation.InkOperationStatus oldStatus = _detectedStatus;

            _detectedStatus = PrinterSetting_CIJInkOperation.InkOperationStatus.Unknown;

            if (job.CompleteType == ProcessCompleteTypeEnum.SUCCEEDED)
            {
                _detectedStatus = (PrinterSetting_CIJInkOperation.InkOperationStatus)job.Output;

                // On the first report of StopInkProvidingStarted in a run that is not itself a
                // stop-ink-providing run, the timeout is stretched so at least
                // TIMEESTIMATE_STOPINKJETTING remains. Example: timeout 120000 with 50000 elapsed
                // leaves 70000, so 30000 is added and the timeout becomes 150000.
                if (IsStopInkProvidingProcess() == false && oldStatus != PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted
                    && _detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted)
                {
                    if (_timeout - _waitWatch.ElapsedMilliseconds < TIMEESTIMATE_STOPINKJETTING)
                    {
                        // StopInkProvidingStarted cost so much time that remain to complete
                        _timeout = _timeout + (TIMEESTIMATE_STOPINKJETTING - (int)(_timeout - _waitWatch.ElapsedMilliseconds));
                    }
                }
            }
            else
            {
                // A failed job leaves _detectedStatus Unknown and sets _okToClose without setting
                // _result; UpdateStatus then classifies Unknown like any other status.
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("CIJ_INKOPERATION_ERRORMSG", job.CommandResultUIMessage), null);
                _okToClose = true;
            }

            _checkStatusJob = null;
            // Restarting here makes the poll interval count from this reply, not from when the job
            // was queued.
            _jobWatch.Restart();

            UpdateStatus(oldStatus);
        }

        /// <summary>
        /// Checks _detectedStatus against the completed, failure and intermediate lists in that
        /// order, so a status in several lists counts as its first match. It then adjusts _timeout
        /// after an ink injection stage, updates the description and, once an outcome exists,
        /// starts the pressure phase, closes on success or enables the close button.
        /// </summary>
        private void UpdateStatus(PrinterSetting_CIJInkOperation.InkOperationStatus oldStatus)
        {
            int index = -1;

            index = Array.IndexOf(_completedStatusList, _detectedStatus);

            if (index >= 0)
            {
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.SUCCEEDED;

                // With a pressure phase to follow, the success text and full bar wait until the
                // pressure becomes stable.
                if (_checkPressureState == false)
                {
                    resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_SUCCESS");
                    progressBar.Value = progressBar.Maximum;
                }
            }
            else
            {
                index = Array.IndexOf(_failureStatusList, _detectedStatus);

                if (index >= 0)
                {
                    _okToClose = true;
                    _result = ProcessCompleteTypeEnum.FAILED;
                    resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_FAILURE");
                }
                else
                {
                    index = Array.IndexOf(_intermediateStatusList, _detectedStatus);
                    // An intermediate status means still running, so any earlier outcome is
                    // cleared.
                    _result = ProcessCompleteTypeEnum.CMD_NOT_EXECUTED;

                    // A status in none of the lists, including the Unknown left by a failed job
                    // unless a list holds it, ends the run as FAILED.
                    if (index < 0)
                    {
                        _okToClose = true;
                        _result = ProcessCompleteTypeEnum.FAILED;
                        resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_INVALID", (int)_detectedStatus);
                    }
                    else
                    {
                        // The run times out only 20 percent beyond the estimate; for a 120000 ms
                        // timeout that is 144000 ms.
                        if (_waitWatch.ElapsedMilliseconds >= (_timeout * 1.2))
                        {
                            _okToClose = true;
                            _result = ProcessCompleteTypeEnum.TIMEOUT;
                            resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_TIMEOUT", (int)_detectedStatus);
                        }
                    }
                }
            }

            //_detectedStatus == InkOperationStatus.INKINJECTING, time count to complete is 12 minutes, change label to make user know
            if (_timeout > TIMEESTIMATE_INKINJECT && oldStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectStarted
                && (_detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectCompleted
                    || _detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectFailed
                    || _detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingStarted
                    || _detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingToCleanStarted))
            {
                //Change timeout to Current elapsed time + real time left
                _timeout = (int)_waitWatch.ElapsedMilliseconds + _timeout - TIMEESTIMATE_INKINJECT;

                // After leaving InkInjectStarted for one of the four following statuses, the full
                // injection estimate in _timeout was replaced by the time actually spent, leaving
                // only what was budgeted beyond injection. Example: an 840000 ms timeout left
                // after 300000 ms becomes 300000 + 840000 - 720000 = 420000, and the bar jumps to
                // 71 percent.
                int percent = (int)Math.Round((100f * _waitWatch.ElapsedMilliseconds) / _timeout);
                if (percent > 100)
                    percent = 100;
                progressBar.Value = percent;
            }

            // Statuses without their own text fall back to the title.
            string statusText = GetStatusText(_detectedStatus);
            if (String.IsNullOrEmpty(statusText) == true)
                statusText = _title;
            descriptionLabel.Text = statusText;


            // Execute Adjust Pressure...

            if (_okToClose == true)
            {
                // The first-phase timer stops whatever the outcome.
                checkTimer.Enabled = false;

                if (_result == ProcessCompleteTypeEnum.SUCCEEDED)
                {
                    if (_checkPressureState == true)
                    {
                        // Cleared again so polling resumes and the user still cannot close during
                        // the pressure phase.
                        _okToClose = false;

                        descriptionLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_ADJUSTPRESSURE");

                        // The pressure phase gets TIMEOUT_ADJUSTPRESSURE from now; the amount
                        // added in Initialize only affected the first phase.
                        _timeout = (int)_waitWatch.ElapsedMilliseconds +
                                   PrinterSetting_CIJInkOperation_Process.TIMEOUT_ADJUSTPRESSURE;

                        checkPressureTimer.Enabled = true;

                        // Jetting status is read once, at the start of the phase; until its reply
                        // arrives _jettingStatus stays Unknown, which UpdateStatus_PressureState
                        // treats as no jetting failure.
                        _checkJettingStatusJob = new PrinterJob(PrinterJobTypeEnum.CIJ_GET_JETTINGSTATUS, null, null);
                        _checkJettingStatusJob.JobCompletedEvent += new EventHandler(JettingStatusChanged_JobCompletedEvent);
                        _printer.PrinterConnection.AddJob(_checkJettingStatusJob);
                        _printer.PrinterConnection.ExecutePrinterJob(null, true);
                    }
                    else
                    {
                        // Success without a pressure phase closes the dialog straight away;
                        // _okToClose lets FormClosing pass.
                        Close();
                    }
                }
                else
                {
                    // Failure and timeout leave the dialog open with its message until the user
                    // closes it.
                    closeButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Stores the jetting status on the UI thread. On a failed reply the status stays as it was
        /// and the field keeps the job.
        /// </summary>
        void JettingStatusChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler(JettingStatusChanged_JobCompletedEvent),
                            new object[2] { sender, e });

                return;
            }

            PrinterJob job = sender as PrinterJob;

            if (job != null && job.CompleteType == ProcessCompleteTypeEnum.SUCCEEDED)
            {
                _checkJettingStatusJob = null;
                _jettingStatus = (OperatorTabletForm.JettingStatusEnum)job.Output;
            }
        }

        /// <summary>
        /// Polls every 500 ms during the pressure phase, queuing a status job and a pressure query
        /// together, and only when neither is pending and _checkInterval has passed since the last
        /// pressure reply. Once _okToClose is set, ticks return at once even if the timer is still
        /// enabled.
        /// </summary>
        private void checkPressureTimer_Tick(object sender, EventArgs e)
        {
            if (_okToClose == true || _checkPressureStateJob != null || _checkStatusJob != null)
                return;

            if (_jobWatch.IsRunning
                && _jobWatch.ElapsedMilliseconds < _checkInterval)
                return;

            _checkStatusJob = new PrinterJob(PrinterJobTypeEnum.CIJ_INKOPERATION_CHECK_STATUS, null, null);

            // Register for the job's CompletedEvent to retrieve results when finished.
            _checkStatusJob.JobCompletedEvent += new EventHandler(_checkStatusWhenCheckingPressureJob_JobCompletedEvent);

            _checkPressureStateJob = new PrinterJob(PrinterJobTypeEnum.QUERY_PRESSURESTATE, null, null);

            // Register for the job's CompletedEvent to retrieve results when finished.
            _checkPressureStateJob.JobCompletedEvent += new EventHandler(_checkPressureStateJob_JobCompletedEvent);

            // Both jobs are added in one call before execution starts.
            IList<PrinterJob> jobs = new List<PrinterJob>();
            jobs.Add(_checkStatusJob);
            jobs.Add(_checkPressureStateJob);

            _printer.PrinterConnection.AddJobs(jobs);
            _printer.PrinterConnection.ExecutePrinterJob(null, true);

            // Same capped percentage as the first phase, now against the pressure-phase timeout.
            int percent = (int)Math.Round((100f * _waitWatch.ElapsedMilliseconds) / _timeout);
            if (percent > 100)
                percent = 100;
            progressBar.Value = percent;
        }

        /// <summary>
        /// Handles a pressure-state reply on the UI thread. A failed query ends the run as FAILED;
        /// either way the job is cleared, the poll interval restarts and the pressure rules are
        /// applied.
        /// </summary>
        void _checkPressureStateJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler(_checkPressureStateJob_JobCompletedEvent),
                         new object[2] { sender, e });

                return;
            }

            PrinterJob job = sender as PrinterJob;
            job.JobCompletedEvent -= new EventHandler(_checkPressureStateJob_JobCompletedEvent);

            if (job.CompleteType == ProcessCompleteTypeEnum.SUCCEEDED)
            {
                _detectedPressureState = (PrinterSetting_CIJInkOperation.PressureStateEnum)job.Output;
            }
            else
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("CIJ_INKOPERATION_ERRORMSG", job.CommandResultUIMessage), null);
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.FAILED;
                resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_FAILURE");
            }

            _checkPressureStateJob = null;
            // Only the pressure reply restarts _jobWatch in this phase, so the pause between
            // pressure polls counts from this reply.
            _jobWatch.Restart();

            UpdateStatus_PressureState();
        }

        /// <summary>
        /// Applies the pressure rules in order, so an earlier rule wins: stable pressure means
        /// success; a known jetting status other than IsJetting, or a stop-ink-providing status
        /// outside such a run, means failure; a reported pressure timeout or _waitWatch reaching
        /// _timeout means timeout. Stable pressure reported after the deadline still counts as
        /// success.
        /// </summary>
        private void UpdateStatus_PressureState()
        {
            if (_detectedPressureState == PrinterSetting_CIJInkOperation.PressureStateEnum.StablePressureState)
            {
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.SUCCEEDED;

                resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_SUCCESS");
                progressBar.Value = progressBar.Maximum;
            }
                // if jetting fails, change label and stop process
            else if (_jettingStatus != OperatorTabletForm.JettingStatusEnum.IsJetting
                && _jettingStatus != OperatorTabletForm.JettingStatusEnum.Unknown)
            {
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.FAILED;
                resultLabel.Text = ThisUtils.GetResourceString("OPERATOR_JETSTATUS_JETTINGFAIL");
            }
                //not stopinkproviding process and stop inkproging status, change label and stop process
            else if (IsStopInkProvidingProcess() == false
                && (_detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingCompleted
                    || _detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted))
            {
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.FAILED;
                resultLabel.Text = ThisUtils.GetResourceString("OPERATOR_JETSTATUS_JETTINGFAIL");
            }
            else if (_detectedPressureState == PrinterSetting_CIJInkOperation.PressureStateEnum.TimeoutPressureState || _waitWatch.ElapsedMilliseconds >= _timeout)
            {
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.TIMEOUT;
                resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_TIMEOUT", (int)_detectedStatus);
            }

            if (_okToClose == true)
            {
                // Once an outcome is set the pressure timer stops; success closes the dialog,
                // anything else enables the close button.
                checkPressureTimer.Enabled = false;

                if (_result == ProcessCompleteTypeEnum.SUCCEEDED)
                    Close();
                else
                    closeButton.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the status reply sent with each pressure query on the UI thread, with the same
        /// Unknown reset and stop-ink time extension as the first-phase handler. Unlike that
        /// handler it records FAILED itself on a failed job and does not restart _jobWatch.
        /// </summary>
        void _checkStatusWhenCheckingPressureJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new EventHandler(_checkStatusWhenCheckingPressureJob_JobCompletedEvent),
                         new object[2] { sender, e });

                return;
            }

            PrinterJob job = sender as PrinterJob;
            job.JobCompletedEvent -= new EventHandler(_checkStatusWhenCheckingPressureJob_JobCompletedEvent);

            PrinterSetting_CIJInkOperation.InkOperationStatus oldStatus = _detectedStatus;

            _detectedStatus = PrinterSetting_CIJInkOperation.InkOperationStatus.Unknown;

            if (job.CompleteType == ProcessCompleteTypeEnum.SUCCEEDED)
            {
                _detectedStatus = (PrinterSetting_CIJInkOperation.InkOperationStatus)job.Output;

                // Same extension as in the first phase; here it moves the pressure-phase deadline
                // as well.
                if (IsStopInkProvidingProcess() == false && oldStatus != PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted
                    && _detectedStatus == PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted)
                {
                    if (_timeout - _waitWatch.ElapsedMilliseconds < TIMEESTIMATE_STOPINKJETTING)
                    {
                        // StopInkProvidingStarted cost so much time that remain to complete
                        _timeout = _timeout + (TIMEESTIMATE_STOPINKJETTING - (int)(_timeout - _waitWatch.ElapsedMilliseconds));
                    }
                }
            }
            else
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("CIJ_INKOPERATION_ERRORMSG", job.CommandResultUIMessage), null);
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.FAILED;
                resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_FAILURE");
            }

            _checkStatusJob = null;

            UpdateStatusWhenCheckingPressure(oldStatus);
        }

        /// <summary>
        /// During the pressure phase, a status in the failure list ends the run as FAILED, and
        /// reaching _timeout plus another TIMEOUT_ADJUSTPRESSURE ends it as TIMEOUT. Completed and
        /// intermediate statuses are not checked here, so only the pressure rules decide success.
        /// </summary>
        private void UpdateStatusWhenCheckingPressure(PrinterSetting_CIJInkOperation.InkOperationStatus oldStatus)
        {
            int index = -1;

            index = Array.IndexOf(_failureStatusList, _detectedStatus);

            if (index >= 0)
            {
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.FAILED;
                resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_FAILURE");
            }
            else if (_waitWatch.ElapsedMilliseconds >= (_timeout + TIMEOUT_ADJUSTPRESSURE))
            {
                _okToClose = true;
                _result = ProcessCompleteTypeEnum.TIMEOUT;
                resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_TIMEOUT", (int)_detectedStatus);
            }

            // This path never closes the dialog; it shows the status text and enables the close
            // button, and further pressure polls stop because checkPressureTimer_Tick returns once
            // _okToClose is set.
            if (_okToClose == true)
            {
                checkTimer.Enabled = false;

                string statusText = GetStatusText(_detectedStatus);
                if (String.IsNullOrEmpty(statusText) == true)
                    statusText = _title;
                descriptionLabel.Text = statusText;

                closeButton.Enabled = true;
            }
        }

        /// <summary>
        /// Maps a status to its localized description. PoweredOn, the CleanStealPress and
        /// CleanDevice statuses and any status not listed return null, and callers then show the
        /// title.
        /// </summary>
        private static string GetStatusText(PrinterSetting_CIJInkOperation.InkOperationStatus status)
        {
            string text = null;

            switch (status)
            {
                case PrinterSetting_CIJInkOperation.InkOperationStatus.PoweredOn:
                    break;

                // Hot Start
                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_JETTINGSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_JETTINGDONE");
                    break;

                // Shut Off
                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_STOPJETTINGSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_STOPJETTINGDONE");
                    break;

                // CleanDeviceShutOff
                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingForCleanStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_STOPJETTINGCLEANSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingForCleanCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_STOPJETTINGCLEANDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.PurgeStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_PURGESTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.PurgeCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_PURGEDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkCleanVentStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_CLEANGUNBODYSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkCleanVentCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_CLEANGUNBODYDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanStealPressStarted:
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanStealPressCompleted:
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceStarted:
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceCompleted:
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.FastInkOnStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_FASTADDINKSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.FastInkOnCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_FASTADDINKDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_ADDINGINKSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_ADDINGINKDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectFailed:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_ADDINGINKFAILED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingToCleanStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_JETTINGCLEANSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingToCleanCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_JETTINGCLEANDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.SupplementSolventCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_ADDSOLVENTDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StartEmptyTubeStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_EMPTYTUBESTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StartEmptyTubeCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_EMPTYTUBEDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopEmptyTubeStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_STOPEMPTYTUBESTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopEmptyTubeCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_STOPEMPTYTUBEDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_INJECTSOLVENTSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_INJECTSOLVENTDONE");
                    break;

                // Long-term
                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_CLEANLONGTERMSTARTED");
                    break;

                // Both statuses share the long-term clean done text.
                case PrinterSetting_CIJInkOperation.InkOperationStatus.COMPLETE_CLEAN_DEVICE_LONG_TIME_INK:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_CLEANLONGTERMDONE");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffFailed:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_CLEANLONGTERMFAILED");
                    break;

                // Short-term
                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffStarted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_CLEANSHORTTERMSTARTED");
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffCompleted:
                    text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_CLEANSHORTTERMDONE");
                    break;
            }

            return text;
        }

        /// <summary>
        /// Suggested poll spacing in milliseconds for an operation starting with the given status:
        /// 10000 for most, 5000 for fast ink on, 2000 for solvent injection, 0 for any other. Used
        /// as _checkInterval, 0 leaves only the 500 ms timer and the one-job-in-flight rule to pace
        /// polling.
        /// </summary>
        public static int GetStatusCheckInterval(PrinterSetting_CIJInkOperation.InkOperationStatus status)
        {
            int result = 0;

            switch (status)
            {
                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingStarted:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingForCleanStarted:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.PurgeStarted:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkCleanVentStarted:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectStarted:
                    result = 10000;
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.FastInkOnStarted:
                    result = 5000;
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingToCleanStarted:
                    result = 10000;
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventStarted:
                    result = 2000;
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffStarted:
                    result = 10000;
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffStarted:
                    result = 10000;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Expected duration in milliseconds for an operation starting with the given status, or 0
        /// when it has no entry. InkInjectStarted returns TIMEESTIMATE_INKINJECT, so when a
        /// caller's timeout includes it, UpdateStatus can later remove exactly this share.
        /// </summary>
        public static int GetStatusTimeOut(PrinterModel printer, PrinterSetting_CIJInkOperation.InkOperationStatus status)
        {
            int result = 0;

            switch (status)
            {
                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingStarted:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.PurgeStarted:
                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkCleanVentStarted:
                    result = 120000; //FE 2 Minutes
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.FastInkOnStarted:
                    result = 10000; //10 Seconds
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingStarted:
                    result = 90000; //1.5 Minutes
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.StopInkProvidingForCleanStarted:
                    result = 150000; //2.5 Minutes
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkProvidingToCleanStarted: // FE shows end of Maintenance.
                    result = 120000; //2 Minutes
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventStarted:
                    //Solvent inject 30 seconds + Tariff Payment 30 Seconds, add 100% time
                    result = 120000; //2 Minutes
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.InkInjectStarted:
                    result = PrinterSetting_CIJInkOperation_Process.TIMEESTIMATE_INKINJECT;
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffStarted:
                    result = 300000; //FE 5 Minutes
                    break;

                case PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffStarted:
                    //All models are estimated to take 5 minutes
                    result = 300000; //FE 5 Minutes
                    break;
            }

            return result;
        }
    }
}
