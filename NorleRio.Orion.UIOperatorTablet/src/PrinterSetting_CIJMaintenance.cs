/*
 * Runs the CIJ printer maintenance panel on the operator tablet. It fetches system parameters and
 * live status data as printer jobs, keeps both in fields, and pushes them to an embedded child
 * form through UpdateUI. A 3000 ms timer started on Load keeps re-queuing the status job. Each
 * button starts a maintenance sequence: viscosity detection, adding solvent, emptying tubes,
 * reading chip info, or a long-term or short-term shutdown clean. Job-completion handlers may fire
 * off the UI thread, so each one re-enters itself through Invoke before it touches fields or
 * controls. UpdateUI relies on _statusDataForm, which InitializeUI creates during Load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;

using PrinterJob = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
using PrinterJobTypeEnum = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum;

using System.Collections;
using static NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_CIJMaintenance : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// Parsed output of the GetCIJSystemParams job. It stays null until that job succeeds and
        /// parses. DetectViscosity reads "Viscosity" from it and falls back to 60 while it is null.
        /// </summary>
        private PropertyList _systemParms = null;
        /// <summary>
        /// Latest parsed status data, replaced by each successful status job. If parsing throws,
        /// the assignment is skipped and the previous value is kept and shown again.
        /// </summary>
        private PropertyList _statusData = null;

        /// <summary>
        /// Child form that renders _statusData and _systemParms inside statusPanel. It is created
        /// in InitializeUI and refreshed only through UpdateUI.
        /// </summary>
        private PrinterSetting_CIJStatusDataChildForm _statusDataForm = null;

        public PrinterSetting_CIJMaintenance()
        {
            InitializeComponent();
        }

        #region Events
        /// <summary>
        /// The UI is built before the timer is enabled, so the first tick's status result always
        /// finds _statusDataForm already created.
        /// </summary>
        private void PrinterSetting_CIJMaintenance_Load(object sender, EventArgs e)
        {
            InitializeUI();

            getstatusTimer.Enabled = true;
        }

        /// <summary>
        /// Fires every 3000 ms, as set in the designer. Each tick queues one fresh status-data job,
        /// and its result returns through GetStatusDataJob_JobCompletedEvent.
        /// </summary>
        private void getstatusTimer_Tick(object sender, EventArgs e)
        {
            GetPrinterStatusData();
        }

        private void detectViscosityButton_Click(object sender, EventArgs e)
        {
            DetectViscosity();
        }

        private void addSolventButton_Click(object sender, EventArgs e)
        {
            AddSolvent();
        }

        private void emptyTubesButton_Click(object sender, EventArgs e)
        {
            EmptyTubes();
        }

        private void consumptionInfoButton_Click(object sender, EventArgs e)
        {
            ShowChipInfo();
        }

        private void longTermShutDownCleanButton_Click(object sender, EventArgs e)
        {
            // The long-term clean is fixed at two cycles here, so its titles number the cycles 1
            // of 2 and then 2 of 2.
            LongTermShutDownClean(2);
        }

        private void shortTermShutDownCleanButton_Click(object sender, EventArgs e)
        {
            ShortTermShutDownClean();
        }
        #endregion

        #region PrinterSettingPanelBaseForm members
        /// <summary>
        /// Tells the hosting container to show a close button. The panel is resizable only when the
        /// host is not a tablet PC.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("CloseButton", true);
            props.SetProperty("Resizable", !Model.Host.IsTabletPC);
        }

        /// <summary>
        /// Returns the initial load jobs in order: system parameters first, then status data. Each
        /// job carries its own completion handler, and that handler unsubscribes itself when it
        /// runs.
        /// </summary>
        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // first, we need to get printer's system parameters for detecting viscosity
            PrinterJob job1 = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_GetCIJSystemParams, null, null);
            job1.JobCompletedEvent += new EventHandler(GetSystemParamsJob_JobCompletedEvent);
            jobList.Add(job1);

            // then, we need to get printer's real-time status data for status dynamic updates
            PrinterJob job2 = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_GetCIJStatusData, null, null);
            job2.JobCompletedEvent += new EventHandler(GetStatusDataJob_JobCompletedEvent);
            jobList.Add(job2);

            return jobList;
        }

        /// <summary>
        /// Always yields true. The try block returns at once, and the catch path also falls through
        /// to return true, so this panel never blocks on validation.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            Control controlToFocus = null;
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                if (controlToFocus != null && controlToFocus.CanFocus)
                {
                    controlToFocus.Focus();
                }

                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
            return true;
        }
        #endregion


        #region Event Handler
        /// <summary>
        /// Handles a finished status-data job, whether it came from the initial load list or from a
        /// timer poll.
        /// </summary>
        private void GetStatusDataJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Re-posts the same call onto the UI thread with the original sender and args. The
                // return makes the body below run once, on that thread only.
                this.Invoke(new EventHandler(GetStatusDataJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                // A new delegate for the same instance method compares equal to the subscribed
                // one, so this removes the handler and a job cannot notify twice.
                job.JobCompletedEvent -= new EventHandler(GetStatusDataJob_JobCompletedEvent);
                if (job.Succeeded)
                {
                    try
                    {
                        // Job output is expected to be a parameter string. A parse failure shows
                        // the exception text followed by the raw output for diagnosis.
                        _statusData = TcpProtocolBase.ParseParamsString(job.Output as String);
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    // Runs even after a parse error, so the child form is refreshed with whatever
                    // data is current. A failed job skips both parsing and refresh.
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Same pattern as the status handler, but it fills _systemParms. This feeds both the child
        /// form and the viscosity value used by DetectViscosity.
        /// </summary>
        private void GetSystemParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetSystemParamsJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetSystemParamsJob_JobCompletedEvent);
                if (job.Succeeded)
                {
                    try
                    {
                        _systemParms = TcpProtocolBase.ParseParamsString(job.Output as String);
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Reacts only to success, with an information message formatted from job.Input, which is
        /// the viscosity value sent by DetectViscosity. A failed job produces no message here.
        /// </summary>
        private void CIJViscosityAdjustJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(CIJViscosityAdjustJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }
            
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(CIJViscosityAdjustJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    GeneralUtility.ShowInformation(
                        this, 
                        ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_DETECT_VISCOSITY", job.Input));
                }
            }
        }
        #endregion

        #region Action Members
        /// <summary>
        /// Hosts the status child form, which uses the base form's _printer, inside statusPanel
        /// with right-to-left layout applied.
        /// </summary>
        private void InitializeUI()
        {
            _statusDataForm = new PrinterSetting_CIJStatusDataChildForm(_printer);
            OrionFormBase.ApplyRightToLeftLayoutForForm(_statusDataForm);
            _statusDataForm.PlugIn(statusPanel.Controls);

            // The designer puts the long-term button at column 0, row 2 spanning two columns, and
            // the short-term button at column 1, row 1. With short-term cleaning allowed, both
            // buttons get a span of 1 and sit side by side in row 2 at columns 0 and 1. They
            // borrow margins from the row-0 buttons above them so the columns line up. The
            // short-term button is made visible only on this path.
            if (Host.Settings.AllowCIJShortTermClean)
            {
                buttonTableLayoutPanel.SetColumnSpan(shortTermShutDownCleanButton, 1);
                buttonTableLayoutPanel.SetColumnSpan(longTermShutDownCleanButton, 1);

                longTermShutDownCleanButton.Margin = detectViscosityButton.Margin;
                shortTermShutDownCleanButton.Margin = addSolventButton.Margin;

                buttonTableLayoutPanel.SetCellPosition(longTermShutDownCleanButton, new TableLayoutPanelCellPosition(0, 2));
                buttonTableLayoutPanel.SetCellPosition(shortTermShutDownCleanButton, new TableLayoutPanelCellPosition(1, 2));
                shortTermShutDownCleanButton.Visible = true;
            }

            // Both data fields are still null at this point unless a load job has already
            // completed. The child form therefore receives whatever is currently set.
            UpdateUI();
        }
        /// <summary>
        /// Queues a single status job with the same completion handler used at load time, then asks
        /// the connection to execute. The second argument here is true, while DetectViscosity
        /// passes false.
        /// </summary>
        private void GetPrinterStatusData()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // get printer's real-time status data for status dynamic updates
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_GetCIJStatusData, null, null);
            job.JobCompletedEvent += new EventHandler(GetStatusDataJob_JobCompletedEvent);
            jobList.Add(job);

            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, true);
        }
        #region Detect Viscosity
        /// <summary>
        /// Sends the viscosity-adjust job with one value. That value is the printer's own
        /// "Viscosity" system parameter when known, otherwise 60. For example, parameters holding
        /// Viscosity=72 send 72, and the success message is then formatted with 72. The result
        /// arrives in CIJViscosityAdjustJob_JobCompletedEvent.
        /// </summary>
        private void DetectViscosity()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // This job will get the printer into viscosity detection state, triggers the viscosity detection criterion comparing to the printer default config
            int viscosity = 60;
            if (_systemParms != null)
            {
                // GetIntProperty also returns 60 when the property is absent, so a missing key and
                // missing parameters give the same input.
                viscosity = _systemParms.GetIntProperty("Viscosity", 60);
            }
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_CIJViscosityAdjust, viscosity, null);
            job.JobCompletedEvent += new EventHandler(CIJViscosityAdjustJob_JobCompletedEvent);
            jobList.Add(job);

            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }
        #endregion
        /// <summary>
        /// Queues the ink-operation job with a localized "initiate" title built from the
        /// add-solvent title, followed by a printer-status job. The shared helper then waits for
        /// the operation to reach SupplementSolventCompleted, with no pre-match or failure statuses
        /// and 10000 and 2000 as its timing arguments.
        /// </summary>
        private void AddSolvent()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();
            
            #region Form and send command
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_ExecuteCIJInkOperation, null, null);
            String tempStr = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_ADDSOLVENT");
            job.Title = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_TITLE_INITIATE", tempStr);
            jobList.Add(job);

            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_GetPrinterStatus, null, null);
            jobList.Add(job);

            String desc = ThisUtils.GetResourceString("OPERATOR_DESC_CIJINKMAN");

            PrinterSetting_CIJInkOperation.InkOperationStatus[] preMatchList = null;
            PrinterSetting_CIJInkOperation.InkOperationStatus[] successMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                                { PrinterSetting_CIJInkOperation.InkOperationStatus.SupplementSolventCompleted };
            PrinterSetting_CIJInkOperation.InkOperationStatus[] failedMatchList = null;

            PrinterSetting_CIJInkOperation.DoAndWaitForInkOperationComplete(this, this._printer, tempStr, desc, jobList, preMatchList, successMatchList, failedMatchList, 10000, 2000, false, false);
            #endregion
        }

        /// <summary>
        /// Shows the waste-bottle preparation notice, then runs the empty-tubes dialog modally. It
        /// returns that dialog's OperationStarted flag, which the long-term clean uses to decide
        /// whether to go on.
        /// </summary>
        private bool EmptyTubes()
        {
            bool ret = false;
            
            string message = ThisUtils.GetResourceString( "OPERATOR_INFO_CIJ_PREPAREWASTEBOTTLE" );
            GeneralUtility.ShowInformation(this, message, emptyTubesButton.Text);

            using (PrinterSetting_CIJMaintenance_EmtptyTube form = new PrinterSetting_CIJMaintenance_EmtptyTube())
            {
                form.Initialize(this._printer);
                form.ShowDialog(this);
                ret = form.OperationStarted;
            }
            return ret;
        }

        /// <summary>
        /// Runs the chip-info job through the host's simple job runner. Only when that succeeds
        /// does it parse the job's output and show it in a modal chip-info form. The job variable
        /// still refers to the queued job, which is how its Output is read afterwards.
        /// </summary>
        private void ShowChipInfo()
        {
            string title = ThisUtils.GetResourceString("OPERATOR_CIJ_TITLE_GETCHIPINFO");
            string desc = ThisUtils.GetResourceString("OPERATOR_CIJ_DESC_GETCHIPINFO");

            PrinterJob job;
            List<PrinterJob> jobs = new List<PrinterJob>();
            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_GetCIJChipInfo, null, null);
            jobs.Add(job);
            if (Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobsOnTablet(this, _printer, title, desc, jobs))
            {
                string chipInfo = job.Output as String;
                PropertyList chipParms = TcpProtocolBase.ParseParamsString(chipInfo);

                using (CIJPrinterChipInfoForm f = new CIJPrinterChipInfoForm())
                {
                    f.Initialize(this._printer, chipParms);
                    f.ShowDialog(this);
                }               
            }
        }

        /// <summary>
        /// Special clean operation. Clean device the given number of times.
        /// </summary>
        /// <param name="totalCycles">number of clean cycles</param>
        private void LongTermShutDownClean(int totalCycles)
        {
            // The drain prompt gets four trailing newlines added, and the answer picks the path.
            // Cancel stops everything. No runs EmptyTubes first and stops unless that operation
            // started. Yes goes straight to cleaning.
            string inkOperationTitle = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_TITLE_DRAINBEFORCLEAN_LONGTERM");
            string wasteDrainPrompt = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_PROMPT_DRAINBEFORCLEAN_LONGTERM") + new string('\n', 4);

            switch ((DialogResult)GeneralUtility.ShowYesNoCancel(this, wasteDrainPrompt, inkOperationTitle))
            {
                case DialogResult.Cancel: //Stop current job
                    return;
                case DialogResult.No: //Empty the tubes 
                    {
                        if (!EmptyTubes())
                            return;
                        break;
                    }
                case DialogResult.Yes: //Continue to clean device
                    break;
            }

            // Each cycle follows the same steps: confirm, send jobs, wait for solvent injection,
            // wait for the clean to finish, then empty the tubes. Any refusal or non-success
            // outcome returns from the whole method, and the remaining cycles and the final
            // EmptyTubes are skipped.
            for (int i = 0; i < totalCycles; i++)
            {
                inkOperationTitle = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_TITLE_CLEAN_LONGTERM", i + 1, totalCycles);
                wasteDrainPrompt = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_PROMPT_CLEAN_LONGTERM", i + 1, totalCycles);

                if (!GeneralUtility.YesToPrompt(this, wasteDrainPrompt, false, inkOperationTitle))
                    return;

                //Add solvent command
                inkOperationTitle = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_TITLE_CLEAN_LONGTERM", i + 1, totalCycles);
                wasteDrainPrompt = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_CLEAN_ADDSOLVENT");
                List<PrinterJob> jobList = new List<PrinterJob>();
            
                PrinterJob job;
                // The waste-warning flag is cleared only ahead of the first cycle. Later cycles
                // send the clean job alone.
                if (i == 0)
            	{
                    job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_CIJClearWasteWarnFlag, null, null);
                    jobList.Add(job);
                }
                job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_CIJLongTermShutDownClean, 0, null);
                jobList.Add(job);

                if (!Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobsOnTablet(this, this._printer, inkOperationTitle, wasteDrainPrompt, jobList)) 
                {
                    return;
                }

                // First wait: the operation must be seen starting solvent injection. Success also
                // accepts the later clean statuses, so a printer that has already moved into
                // cleaning counts as finished here. Timing is 120000 ms (2 × 60 × 1000) with 5000
                // ms as the second value.
                PrinterSetting_CIJInkOperation.InkOperationStatus[] preMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                                { PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventStarted };

                PrinterSetting_CIJInkOperation.InkOperationStatus[] successMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                                { PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventCompleted,
                                  PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffStarted,
                                  PrinterSetting_CIJInkOperation.InkOperationStatus.COMPLETE_CLEAN_DEVICE_LONG_TIME_INK,
                                  PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffCompleted};

                PrinterSetting_CIJInkOperation.InkOperationStatus[] failedMatchList = null;
                
                ProcessCompleteTypeEnum ret = PrinterSetting_CIJInkOperation.WaitInkOperationStatus(this, _printer, inkOperationTitle, wasteDrainPrompt, preMatchList, successMatchList, failedMatchList
                                                                                                   ,2 * 60 * 1000, 5 * 1000);
                if (ret != ProcessCompleteTypeEnum.Succeeded)
                {
                    return;
                }

                //Clean Device command
                preMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                                { PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffStarted };

                // Second wait: it starts from the long-term clean start status and succeeds on
                // either completion status. CleanDeviceLongTermShutOffFailed is matched as
                // failure, and timing is 420000 ms (7 × 60 × 1000).
                successMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                                { PrinterSetting_CIJInkOperation.InkOperationStatus.COMPLETE_CLEAN_DEVICE_LONG_TIME_INK,
                                  PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffCompleted};

                failedMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                                { PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceLongTermShutOffFailed};

                wasteDrainPrompt = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_CLEAN_CLEANDEVICE");
                ret = PrinterSetting_CIJInkOperation.WaitInkOperationStatus(this, _printer, inkOperationTitle, wasteDrainPrompt, preMatchList, successMatchList, failedMatchList
                                                                            , 7 * 60 * 1000, 5 * 1000);

                if (ret != ProcessCompleteTypeEnum.Succeeded)
                {
                    return;
                }

                //EmptyTubes must be called for shut-off.
                EmptyTubes();
            }
        }

        /// <summary>
        /// Special clean operation. Clean device once.
        /// </summary>
        private void ShortTermShutDownClean()
        {
            // Single-pass version of the long-term clean. There is one confirmation, the
            // waste-warning flag is always cleared before the short-term clean job, and there is
            // no initial drain choice.
            string inkOperationTitle = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_TITLE_CLEAN_SHORTTERM");
            string wasteDrainPrompt = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_PROMPT_CLEAN_SHORTTERM");

            if (!GeneralUtility.YesToPrompt(this, wasteDrainPrompt, false, inkOperationTitle))
                return;

            //Add solvent command
            List<PrinterJob> jobList = new List<PrinterJob>();

            PrinterJob job;
            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_CIJClearWasteWarnFlag, null, null);
            jobList.Add(job);
            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobTypeEnum_CIJShortTermShutDownClean, 0, null);
            jobList.Add(job);

            inkOperationTitle = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_TITLE_CLEAN_SHORTTERM");
		    wasteDrainPrompt = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_CLEAN_ADDSOLVENT");

            if (!Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobsOnTablet(this, this._printer, inkOperationTitle, wasteDrainPrompt, jobList)) 
            {
                return;
            }

            PrinterSetting_CIJInkOperation.InkOperationStatus[] preMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                            { PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventStarted };

            // As in the long-term clean, the first wait also accepts the short-term clean
            // statuses, so an already advanced printer still counts as success. It allows 120000
            // ms.
            PrinterSetting_CIJInkOperation.InkOperationStatus[] successMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                            { PrinterSetting_CIJInkOperation.InkOperationStatus.InjectSolventCompleted,
                              PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffStarted,
                              PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffCompleted};

            PrinterSetting_CIJInkOperation.InkOperationStatus[] failedMatchList = null;

            ProcessCompleteTypeEnum ret = PrinterSetting_CIJInkOperation.WaitInkOperationStatus(this, _printer, inkOperationTitle, wasteDrainPrompt, preMatchList, successMatchList, failedMatchList
                                                                                               , 2 * 60 * 1000, 5 * 1000);
            if (ret != ProcessCompleteTypeEnum.Succeeded)
            {
                return;
            }

            //Clean Device command
            wasteDrainPrompt = ThisUtils.GetResourceString("OPERATOR_CIJ_INKMAN_CLEAN_CLEANDEVICE");

            // The second wait succeeds only on CleanDeviceShortTermShutOffCompleted and has no
            // failure list. It allows 420000 ms.
            preMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                            { PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffStarted };

            successMatchList = new PrinterSetting_CIJInkOperation.InkOperationStatus[] 
                            { PrinterSetting_CIJInkOperation.InkOperationStatus.CleanDeviceShortTermShutOffCompleted};

            failedMatchList = null;

            ret = PrinterSetting_CIJInkOperation.WaitInkOperationStatus(this, _printer, inkOperationTitle, wasteDrainPrompt, preMatchList, successMatchList, failedMatchList
                                                                        , 7 * 60 * 1000, 5 * 1000);

            if (ret != ProcessCompleteTypeEnum.Succeeded)
            {
                return;
            }

            //EmptyTubes must be called for shut-off.
            EmptyTubes();
        }
        #endregion

        #region UI Actions
        /// <summary>
        /// Pushes both current property lists, either of which may be null, to the child form. It
        /// is called from InitializeUI and from both data-job handlers, always on the UI thread.
        /// </summary>
        private void UpdateUI()
        {
            _statusDataForm.SetData(_statusData);
            _statusDataForm.SetSystemParms(_systemParms);
        }
        #endregion
    }
}
