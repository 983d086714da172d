/*
 * Drives continuous-ink-jet ink operations from an operator panel: six buttons each map to an
 * InkOperationEnum value, and the static DoInkOperation turns that value into a job list. That
 * list is an optional StopJetting, the operation itself and a status query.
 * DoAndWaitForInkOperationComplete runs the list and then shows a modal progress dialog that waits
 * for the expected status codes, followed, for the start operations, by a printhead-heating wait.
 * While the panel is open, a 3-second timer requests status data, and each reply refreshes the
 * embedded status child form. Button enablement and the printing check read the static
 * _printerInfo without a null check, so SetPrinterInfo has to be called before the panel loads or
 * a button is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIOperatorTablet.Properties;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_CIJInkOperation : PrinterSettingPanelBaseForm
    {
        #region Fields
        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel buttonTableLayoutPanel;
        private Button purgeButton;
        private Button stopInkForCleanButton;
        private Button stopInkProvidingButton;
        private Button startInkProvidingButton;
        private Panel statusPanel;

        /// <summary>
        /// Stays null when the parameterless constructor is used; Load and FormClosed then skip the
        /// print-trigger subscription.
        /// </summary>
        private OperatorTabletForm _hostForm = null;
        /// <summary>
        /// System parameters parsed from the last GetSystemParams reply; reset to null before each
        /// parse, so a failed parse leaves it null.
        /// </summary>
        private PropertyList _systemParms = null;
        /// <summary>
        /// Status data parsed from the last GetStatusData reply; it is never reset, so a failed
        /// reply keeps the previous data on screen.
        /// </summary>
        private PropertyList _statusData = null;
        private PrinterSetting_CIJStatusDataChildForm _statusDataForm = null;
        /// <summary>
        /// Holds the integer status code from a status-query job, or -1 when none has been read.
        /// </summary>
        private int _inkOperationResult = -1;
        /// <summary>
        /// Static, so one property list is shared by every instance and by the static helpers
        /// below; it is read by DoInkOperation, UpdateControlStatus and
        /// IsPrintheadHeaterHardwareAvailable.
        /// </summary>
        private static PropertyList _printerInfo = null;
        #endregion

        #region Enums
        /// <summary>
        /// Values are passed as the argument of the InkOperation printer job; the buttons on this
        /// panel use six of them.
        /// </summary>
        public enum InkOperationEnum : int
        {
            StartInkProviding = 0,
            StopInkProviding = 1,
            StopInkProvidingWithCleaning = 2,
            Purge = 3,
            InkCleanVent = 4,
            InkCleanDevice = 5,
            FastInkOn = 6,
            FastInkOff = 7,
            StartInkProvidingWithCleaning = 8,
            CleanStealPress = 9,
            InkInject = 10,
        }

        /// <summary>
        /// Codes compared against the integer output of a GetInkOperationStatus job; the values 83
        /// to 85 are absent here and appear in PressureStateEnum instead.
        /// </summary>
        public enum InkOperationStatus : int
        {
            Unknown = -1,
            PoweredOn = 48,
            InkProvidingStarted = 49,
            InkProvidingCompleted = 50,
            StopInkProvidingStarted = 51,
            StopInkProvidingCompleted = 52,
            StopInkProvidingForCleanStarted = 53,
            StopInkProvidingForCleanCompleted = 54,
            PurgeStarted = 55,
            PurgeCompleted = 56,
            InkCleanVentStarted = 57,
            InkCleanVentCompleted = 58,
            CleanStealPressStarted = 59,
            CleanStealPressCompleted = 60,
            CleanDeviceStarted = 61,
            CleanDeviceCompleted = 62,
            FastInkOnStarted = 63,
            FastInkOnCompleted = 64,
            InkInjectStarted = 65,
            InkInjectCompleted = 66,
            InkInjectFailed = 67,
            InkProvidingToCleanStarted = 68,
            InkProvidingToCleanCompleted = 69,
            SupplementSolventCompleted = 70,
            StartEmptyTubeStarted = 71,
            StartEmptyTubeCompleted = 72,
            StopEmptyTubeStarted = 73,
            StopEmptyTubeCompleted = 74,
            InjectSolventStarted = 75,
            InjectSolventCompleted = 76,
            CleanDeviceLongTermShutOffStarted = 77,
            COMPLETE_CLEAN_DEVICE_LONG_TIME_INK = 78,
            CleanDeviceLongTermShutOffCompleted = 79,
            CleanDeviceLongTermShutOffFailed = 80,
            CleanDeviceShortTermShutOffStarted = 81,
            CleanDeviceShortTermShutOffCompleted = 82,
            InkProvidingFailed = 86,
            InkProvidingToCleanFailed = 87,
        }

        public enum PressureStateEnum : int
        {
            Unknown = -1,
            StablePressureState = 83,
            BadPressureState = 84,
            TimeoutPressureState = 85,
        }

        public enum PrintheadHeaterEnum : int
        {
            Unknown = -1,
            NotHeating = 0,
            InHeating = 1,
        }
        #endregion

        #region Constructors
        public PrinterSetting_CIJInkOperation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the designer controls exist before the host
        /// form is stored.
        /// </summary>
        public PrinterSetting_CIJInkOperation(OperatorTabletForm hostForm)
            : this()
        {
            _hostForm = hostForm;
        }
        #endregion

        #region Internal logic

        /// <summary>
        /// Replaces the shared info for all instances at once; later calls overwrite earlier ones.
        /// </summary>
        public static void SetPrinterInfo(PropertyList printerInfo)
        {
            _printerInfo = printerInfo;
        }

        /// <summary>
        /// The UI is built before the timer starts, so the status child form exists before any
        /// timer-driven status reply reaches UpdateUI.
        /// </summary>
        void PrinterSetting_CIJInkOperation_Load(object sender, EventArgs e)
        {
            if (_hostForm != null)
            {
                _hostForm.PrintTriggerStatusChangeHanlder += new EventHandler<DataEventArgs>(hostForm_PrintTriggerStatusChangeHanlder);
            }

            InitializeUI();
            getstatusTimer.Enabled = true;
        }

        /// <summary>
        /// A new delegate for the same method and target compares equal to the one added in Load,
        /// so this removes that subscription.
        /// </summary>
        void PrinterSetting_CIJInkOperation_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_hostForm != null)
            {
                _hostForm.PrintTriggerStatusChangeHanlder -= new EventHandler<DataEventArgs>(hostForm_PrintTriggerStatusChangeHanlder);
            }
        }

        /// <summary>
        /// BeginInvoke queues the call on the UI thread without blocking the thread that raised the
        /// event, then the button states are recomputed there.
        /// </summary>
        void hostForm_PrintTriggerStatusChangeHanlder(object sender, DataEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<DataEventArgs>(hostForm_PrintTriggerStatusChangeHanlder), sender, e);
            }
            else
            {
                UpdateControlStatus();
            }
        }

        /// <summary>
        /// Fires every 3000 ms, the interval set in InitializeComponent; each tick only requests
        /// data, and the reply arrives through GetStatusDataJob_JobCompletedEvent.
        /// </summary>
        void getstatusTimer_Tick(object sender, EventArgs e)
        {
            GetPrinterStatusData();
        }

        private void startInkProvidingButton_Click(object sender, EventArgs e)
        {
            DoInkOperation(InkOperationEnum.StartInkProviding);
        }

        private void stopInkProvidingButton_Click(object sender, EventArgs e)
        {
            DoInkOperation(InkOperationEnum.StopInkProviding);
        }

        private void startInkForCleanButton_Click(object sender, EventArgs e)
        {
            DoInkOperation(InkOperationEnum.StartInkProvidingWithCleaning);
        }

        private void stopInkForCleanButton_Click(object sender, EventArgs e)
        {
            DoInkOperation(InkOperationEnum.StopInkProvidingWithCleaning);
        }

        /// <summary>
        /// This button runs the InkCleanVent operation.
        /// </summary>
        private void cleanGunBodyButton_Click(object sender, EventArgs e)
        {
            DoInkOperation(InkOperationEnum.InkCleanVent);
        }

        private void purgeButton_Click(object sender, EventArgs e)
        {
            DoInkOperation(InkOperationEnum.Purge);
        }
        #endregion

        #region PrinterSettingPanelBaseForm

        /// <summary>
        /// The panel gets a close button and is resizable only when the host is not a tablet PC.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("CloseButton", true);
            props.SetProperty("Resizable", !Host.IsTabletPC);
        }

        /// <summary>
        /// Each job carries its own completion handler, and those handlers fill _systemParms and
        /// _statusData and refresh the status child form.
        /// </summary>
        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> list = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetSystemParams, null, null);
            job.JobCompletedEvent += new EventHandler(GetSystemParamsJob_JobCompletedEvent);
            list.Add(job);

            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetStatusData, null, null);
            job.JobCompletedEvent += new EventHandler(GetStatusDataJob_JobCompletedEvent);
            list.Add(job);

            return list;
        }

        /// <summary>
        /// No editable fields are read on this panel; every path returns true.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            Control control = null;

            try
            {
                return true;
            }
            catch (Exception ex)
            {
                if (control != null && control.CanFocus)
                {
                    control.Focus();
                }

                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }

            return true;
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// Invoke blocks the job thread until the UI-thread call finishes, and the return stops the
        /// same work from running twice. A failed job leaves _systemParms null without a UI
        /// refresh, while a parse error is shown along with the raw output and is still followed by
        /// UpdateUI with null parameters.
        /// </summary>
        void GetSystemParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetSystemParamsJob_JobCompletedEvent), sender, e);
                return;
            }

            _systemParms = null;
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                // Each job object is used once, so the handler detaches itself to avoid holding a
                // reference from the job to this form.
                job.JobCompletedEvent -= new EventHandler(GetSystemParamsJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        _systemParms = TcpProtocolBase.ParseParamsString(job.Output as string);
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Handles both the initial status job and every job queued by the timer. A parse error
        /// shows the raw reply but still calls UpdateUI, which then shows the older _statusData.
        /// </summary>
        void GetStatusDataJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetStatusDataJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetStatusDataJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        _statusData = TcpProtocolBase.ParseParamsString(job.Output as string);
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// The result is reset before the thread check, so a call from a worker thread resets it
        /// again after marshaling. The cast to int throws when the output is not a boxed int, and
        /// the catch then shows the message together with the output.
        /// </summary>
        void GetInkOperationStatusJob_JobCompletedEvent(object sender, EventArgs e)
        {
            _inkOperationResult = -1;

            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetInkOperationStatusJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetInkOperationStatusJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        _inkOperationResult = (int)job.Output;
                        GeneralUtility.ShowInformation(this, string.Format("Current Ink Operation status is - {0}", job.Output));
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }
                }
            }
        }

        /// <summary>
        /// _printer comes from the base class. The child form is laid out for right-to-left and
        /// plugged into statusPanel before UpdateUI, because UpdateUI calls it directly.
        /// </summary>
        private void InitializeUI()
        {
            _statusDataForm = new PrinterSetting_CIJStatusDataChildForm(_printer);
            OrionFormBase.ApplyRightToLeftLayoutForForm(_statusDataForm);
            _statusDataForm.PlugIn(statusPanel.Controls);
            UpdateUI();
            UpdateControlStatus();
        }

        /// <summary>
        /// Builds a single GetStatusData job that reuses the same completion handler as the initial
        /// data load.
        /// </summary>
        private void GetPrinterStatusData()
        {
            List<PrinterConnectionModel.PrinterJob> list = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetStatusData, null, null);
            job.JobCompletedEvent += new EventHandler(GetStatusDataJob_JobCompletedEvent);
            list.Add(job);

            // The queue is executed only when AddJobsIfNotExists returns true, so a tick that adds
            // nothing starts no new run.
            if (_printer.PrinterConnection.AddJobsIfNotExists(list, true))
            {
                _printer.PrinterConnection.ExecutePrinterJob(null, true);
            }
        }

        /// <summary>
        /// A missing PrintStatus defaults to 0 and counts as not printing. The parent form owns the
        /// prompt and the dialogs.
        /// </summary>
        private void DoInkOperation(InkOperationEnum inkOperation)
        {
            bool isPrinting = (_printerInfo.GetIntProperty("PrintStatus", 0) != 0);
            DoInkOperation(this.ParentForm, _printer, isPrinting, inkOperation);
        }

        /// <summary>
        /// Runs the job list on the tablet and, if it succeeds, waits for the operation to finish,
        /// returning the status the wait ended on. It returns Unknown when the jobs fail or the
        /// last job reports InkInjectFailed. For example, StartInkProviding passes 90000 ms; if its
        /// status query returns InkInjectStarted, the wait gets 90000 + 720000 = 810000 ms.
        /// </summary>
        public static InkOperationStatus DoAndWaitForInkOperationComplete(Form owner, PrinterModel printer, string title, string description,
            List<PrinterConnectionModel.PrinterJob> jobList, InkOperationStatus[] intermediateStatusList,
            InkOperationStatus[] completedStatusList, InkOperationStatus[] failureStatusList,
            int timeout, int checkInterval, bool checkPressureState, bool checkPrintheadHeaterState)
        {
            InkOperationStatus inkOperationStatus = InkOperationStatus.Unknown;

            if (Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobsOnTablet(owner, printer, title, description, jobList))
            {
                int actualTimeout = timeout;

                // if ink injection has started, adjust the timeout.
                if (jobList.Count > 0)
                {
                    // DoInkOperation always appends the status query last, so the last job is the
                    // one whose output tells whether ink injection has begun.
                    PrinterConnectionModel.PrinterJob job = jobList[jobList.Count - 1];
                    if (job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.GetInkOperationStatus && job.Output != null)
                    {
                        // The output is unboxed straight to int, so any other output type throws
                        // here.
                        int status = (int)job.Output;

                        if (status == (int)InkOperationStatus.InkInjectFailed)
                        {
                            GeneralUtility.ShowError(owner, ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_ADDINGINKFAILED"));
                            // inkOperationStatus is still Unknown at this point, so callers see
                            // Unknown after the error has been shown.
                            return inkOperationStatus;
                        }
                        else if (status == (int)InkOperationStatus.InkInjectStarted)
                        {
                            actualTimeout += 720000; // 720 sec = 12 mins
                        }
                    }
                }

                WaitInkOperationStatus(owner, printer, title, description,
                        intermediateStatusList, completedStatusList, failureStatusList, actualTimeout, checkInterval,
                        checkPressureState, checkPrintheadHeaterState, out inkOperationStatus);
            }

            return inkOperationStatus;
        }

        /// <summary>
        /// Convenience overload that discards the final status code; the pressure and heater checks
        /// default to off.
        /// </summary>
        public static ProcessCompleteTypeEnum WaitInkOperationStatus(Form ownerForm, PrinterModel printer, string title, string description,
            InkOperationStatus[] intermediateStatusList, InkOperationStatus[] completedStatusList, InkOperationStatus[] failureStatusList,
            int timeout, int checkInterval, bool checkPressureState = false, bool checkPrintheadHeaterState = false)
        {
            InkOperationStatus inkOperationStatus;
            return WaitInkOperationStatus(ownerForm, printer, title, description,
                intermediateStatusList, completedStatusList, failureStatusList, timeout, checkInterval,
                checkPressureState, checkPrintheadHeaterState, out inkOperationStatus);
        }

        /// <summary>
        /// The forced setting wins over everything. Otherwise, a CIJVersion string is parsed as its
        /// own parameter list, and a missing or false PrintheadHeater entry in it returns false. If
        /// _printerInfo is null or CIJVersion is empty, the decision falls to the printer's
        /// CIJPrintheadHeater feature flag, and a null printer yields false.
        /// </summary>
        public static bool IsPrintheadHeaterHardwareAvailable(PrinterModel printer)
        {
            if (Host.Settings.ForceCIJPrintheadHeater)
                return true;
            if (_printerInfo != null)
            {
                string CIJVersion = _printerInfo.GetProperty("CIJVersion");
                if (!string.IsNullOrEmpty(CIJVersion))
                {
                    PropertyList cijVersion = TcpProtocolBase.ParseParamsString(CIJVersion);
                    if (!cijVersion.GetBoolProperty("PrintheadHeater", false))
                    {
                        return false;
                    }
                }
            }
 
            bool isSupported = false;
            if (printer != null)
            {
                isSupported = printer.IsFeatureSupported(PrinterFeatureEnum.CIJPrintheadHeater);
            }
            
            return isSupported;
        }

        /// <summary>
        /// The result starts as Canceled and is replaced by the progress dialog's result. The
        /// heater flag is not passed to the dialog; it is only used after the dialog closes.
        /// </summary>
        public static ProcessCompleteTypeEnum WaitInkOperationStatus(Form ownerForm, PrinterModel printer, string title, string description,
            InkOperationStatus[] intermediateStatusList, InkOperationStatus[] completedStatusList, InkOperationStatus[] failureStatusList,
            int timeout, int checkInterval, bool checkPressureState, bool checkPrintheadHeaterState, out InkOperationStatus inkOperationStatus)
        {
            inkOperationStatus = InkOperationStatus.Unknown;
            ProcessCompleteTypeEnum result = ProcessCompleteTypeEnum.Canceled;

            using (PrinterSetting_CIJInkOperation_Process process = new PrinterSetting_CIJInkOperation_Process())
            {
                process.Initialize(ownerForm, printer, title, description, intermediateStatusList, completedStatusList, failureStatusList,
                    timeout, checkInterval, checkPressureState);
                // ShowDialog blocks until the process dialog closes, so the status and result are
                // read only after the wait is over.
                process.ShowDialog(ownerForm);
                process.Close();

                inkOperationStatus = process.GetStatus();
                result = process.GetResult();
            }

            // Heating is waited on only after a successful ink operation, and its result replaces
            // the dialog's Succeeded.
            if (result == ProcessCompleteTypeEnum.Succeeded)
            {
                // Because Heating time is so long that the progress process will be closed 
                // so we have to create a new progress window.
                if (checkPrintheadHeaterState)
                {
                    result = WaitPrintheadHeating(ownerForm, printer);
                }
            }

            return result;
        }

        /// <summary>
        /// Starts as Succeeded, so hardware without a heater, or a board that reports no active
        /// heater, skips the heating dialog and counts as success.
        /// </summary>
        public static ProcessCompleteTypeEnum WaitPrintheadHeating(Form ownerForm, PrinterModel printer)
        {
            ProcessCompleteTypeEnum result = ProcessCompleteTypeEnum.Succeeded;

            // Check if the configuration supports print head heater
            if (IsPrintheadHeaterHardwareAvailable(printer))
            {
                bool isHeaterBoardActive = false;

                // Retrieve printer to check if the heating circuit board is present or not, and whether the print head is ready or not
                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetSystemParams, null, null);
                jobList.Add(job);
                // A failed GetSystemParams job gives FailedToExecuteJob and skips the heating
                // dialog. A parse error shows the raw output, leaves the board inactive and keeps
                // Succeeded.
                if (Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobsOnTablet(ownerForm, printer, ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_GETSYSTEMPARAM"), ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_GETSYSTEMPARAM"), jobList))
                {
                    try
                    {
                        PropertyList systemParms = TcpProtocolBase.ParseParamsString(job.Output as string);
                        isHeaterBoardActive = systemParms.GetBoolProperty("Heater", false);
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(ownerForm, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }
                }
                else
                {
                    result = ProcessCompleteTypeEnum.FailedToExecuteJob;
                }

                // Bypass heating if heater board is not active
                if (isHeaterBoardActive)
                {
                    // The heating dialog is modal, and its result becomes the method's result.
                    using (PrinterSetting_CIJInkOperation_PrintheadHeating process = new PrinterSetting_CIJInkOperation_PrintheadHeating())
                    {
                        process.Initialize(ownerForm, printer);
                        process.ShowDialog(ownerForm);
                        process.Close();

                        result = process.GetResult();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only the six cases in the switch set up status lists, a title and confirmToStopPrinting.
        /// Any other value keeps the 60000 ms timeout, empty lists and titles, and no StopJetting
        /// job. The wait result is not returned to the caller.
        /// </summary>
        public static void DoInkOperation(Form owner, PrinterModel printer, bool isPrinting, InkOperationEnum inkOperation)
        {
            bool confirmToStopPrinting = false;
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;

            List<InkOperationStatus> intermediateStatusList = new List<InkOperationStatus>();
            List<InkOperationStatus> completedStatusList = new List<InkOperationStatus>();
            List<InkOperationStatus> failureStatusList = new List<InkOperationStatus>();

            string title = string.Empty;
            string description = string.Empty;
            // Timeouts are in milliseconds and are later passed to the progress dialog with a 4000
            // ms check interval.
            int timeout = 60000;
            bool checkPressureState = false;
            bool checkPrintheadHeaterState = false;

            switch (inkOperation)
            {
                // The status query may still report an inject or stop stage after starting, so
                // those stages are listed as intermediate, and both the providing and stop
                // completions end the wait.
                case InkOperationEnum.StartInkProviding:
                    intermediateStatusList.Add(InkOperationStatus.InkProvidingStarted);
                    intermediateStatusList.Add(InkOperationStatus.InkInjectStarted);
                    intermediateStatusList.Add(InkOperationStatus.InkInjectCompleted);
                    intermediateStatusList.Add(InkOperationStatus.StopInkProvidingStarted);
                    completedStatusList.Add(InkOperationStatus.InkProvidingCompleted);
                    completedStatusList.Add(InkOperationStatus.StopInkProvidingCompleted);
                    failureStatusList.Add(InkOperationStatus.InkInjectFailed);
                    failureStatusList.Add(InkOperationStatus.InkProvidingFailed);

                    timeout = 90000; // Add 30 seconds more for longer stop jetting.
                    confirmToStopPrinting = true;
                    title = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_STARTJETTING");
                    description = ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_STARTJETTING");
                    checkPressureState = true;
                    checkPrintheadHeaterState = true;
                    break;

                // Only the stop-started and stop-completed codes are expected; no failure code is
                // listed, so this wait ends only on completion or timeout.
                case InkOperationEnum.StopInkProviding:
                    intermediateStatusList.Add(InkOperationStatus.StopInkProvidingStarted);
                    completedStatusList.Add(InkOperationStatus.StopInkProvidingCompleted);

                    timeout = 90000;
                    confirmToStopPrinting = true;
                    title = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_STOPJETTING");
                    description = ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_STOPJETTING");
                    break;

                // The most codes are tracked here: the clean stage adds its own started, completed
                // and failed codes to those of StartInkProviding.
                case InkOperationEnum.StartInkProvidingWithCleaning:
                    intermediateStatusList.Add(InkOperationStatus.InkProvidingToCleanStarted);
                    intermediateStatusList.Add(InkOperationStatus.InkProvidingStarted);
                    intermediateStatusList.Add(InkOperationStatus.InkInjectStarted);
                    intermediateStatusList.Add(InkOperationStatus.InkInjectCompleted);
                    intermediateStatusList.Add(InkOperationStatus.StopInkProvidingStarted);
                    completedStatusList.Add(InkOperationStatus.InkProvidingToCleanCompleted);
                    completedStatusList.Add(InkOperationStatus.InkProvidingCompleted);
                    completedStatusList.Add(InkOperationStatus.StopInkProvidingCompleted);
                    failureStatusList.Add(InkOperationStatus.InkInjectFailed);
                    failureStatusList.Add(InkOperationStatus.InkProvidingFailed);
                    failureStatusList.Add(InkOperationStatus.InkProvidingToCleanFailed);

                    timeout = 120000; // Add 30 seconds more for Cleaning job.
                    confirmToStopPrinting = true;
                    title = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_STARTJETTINGCLEAN");
                    description = ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_STARTJETTINGCLEAN");
                    checkPressureState = true;
                    checkPrintheadHeaterState = true;
                    break;

                // Either the clean-stop or the plain-stop completion code ends the wait.
                case InkOperationEnum.StopInkProvidingWithCleaning:
                    intermediateStatusList.Add(InkOperationStatus.StopInkProvidingForCleanStarted);
                    intermediateStatusList.Add(InkOperationStatus.StopInkProvidingStarted);
                    completedStatusList.Add(InkOperationStatus.StopInkProvidingForCleanCompleted);
                    completedStatusList.Add(InkOperationStatus.StopInkProvidingCompleted);

                    timeout = 120000;
                    confirmToStopPrinting = true;
                    title = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_STOPJETTINGCLEAN");
                    description = ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_STOPJETTINGCLEAN");
                    break;

                // The shortest timeout among the listed operations, 40000 ms.
                case InkOperationEnum.Purge:
                    intermediateStatusList.Add(InkOperationStatus.PurgeStarted);
                    completedStatusList.Add(InkOperationStatus.PurgeCompleted);

                    timeout = 40000;
                    confirmToStopPrinting = true;
                    title = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_PURGE");
                    description = ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_PURGE");
                    break;

                case InkOperationEnum.InkCleanVent:
                    intermediateStatusList.Add(InkOperationStatus.InkCleanVentStarted);
                    completedStatusList.Add(InkOperationStatus.InkCleanVentCompleted);

                    timeout = 180000; // See progress bar, max time is 160 seconds, add 20s.
                    confirmToStopPrinting = true;
                    title = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_CLEANGUNBODY");
                    description = ThisUtils.GetResourceString("CIJ_INKOPERATION_DESC_CLEANGUNBODY");
                    break;
            }

            // The prompt appears only while printing; declining returns before any job is built or
            // sent.
            if (isPrinting && confirmToStopPrinting)
            {
                if (!GeneralUtility.YesToPrompt(owner, ThisUtils.GetResourceString("CIJ_INKOP_PROMPT_STOPPRINTING"), false, null))
                {
                    return;
                }
            }

            // StopJetting is queued first, so jetting is stopped before the requested operation
            // runs.
            if (confirmToStopPrinting)
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.StopJetting, null, null);
                jobList.Add(job);
            }

            // The enum value is the job's argument, and the job title is formatted from the
            // operation's title resource.
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.InkOperation, inkOperation, null);
            job.Title = ThisUtils.GetResourceString("OPERATOR_CIJ_INKOP_TITLE_INITIATE", title);
            jobList.Add(job);

            // Must stay last in the list, because DoAndWaitForInkOperationComplete inspects the
            // last job's output.
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetInkOperationStatus, null, null);
            jobList.Add(job);

            DoAndWaitForInkOperationComplete(owner, printer, title, description,
                jobList, intermediateStatusList.ToArray(), completedStatusList.ToArray(), failureStatusList.ToArray(),
                timeout, 4000, checkPressureState, checkPrintheadHeaterState);
        }
        #endregion

        #region UI methods
        /// <summary>
        /// Either list may be null, for example before the first reply or after a failed
        /// system-parameter parse.
        /// </summary>
        private void UpdateUI()
        {
            _statusDataForm.SetData(_statusData);
            _statusDataForm.SetSystemParms(_systemParms);
        }


        /// <summary>
        /// A missing JettingStatus defaults to -1 and is cast straight to the enum. The start
        /// buttons are enabled after a completed stop, while the stop, clean and purge buttons are
        /// enabled after a completed jet. InvalidStatus and JetFailed enable all six.
        /// </summary>
        private void UpdateControlStatus()
        {
            int jettingStatusValue = _printerInfo.GetIntProperty("JettingStatus", -1);
            OperatorTabletForm.JettingStatusEnum jettingStatus = (OperatorTabletForm.JettingStatusEnum)jettingStatusValue;

            int printStatus = _printerInfo.GetIntProperty("PrintStatus", -1);

            startInkProvidingButton.Enabled = ((jettingStatus == OperatorTabletForm.JettingStatusEnum.StopJettingCompleted)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.InvalidStatus)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.JetFailed));
            startInkForCleanButton.Enabled = ((jettingStatus == OperatorTabletForm.JettingStatusEnum.StopJettingCompleted)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.InvalidStatus)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.JetFailed));
            stopInkProvidingButton.Enabled = ((jettingStatus == OperatorTabletForm.JettingStatusEnum.JetCompleted)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.InvalidStatus)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.JetFailed));
            stopInkForCleanButton.Enabled = ((jettingStatus == OperatorTabletForm.JettingStatusEnum.JetCompleted)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.InvalidStatus)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.JetFailed));
            cleanGunBodyButton.Enabled = ((jettingStatus == OperatorTabletForm.JettingStatusEnum.JetCompleted)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.InvalidStatus)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.JetFailed));
            purgeButton.Enabled = ((jettingStatus == OperatorTabletForm.JettingStatusEnum.JetCompleted)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.InvalidStatus)
                || (jettingStatus == OperatorTabletForm.JettingStatusEnum.JetFailed));

        }
        #endregion


        #region Private members

        /// <summary>
        /// Holds the timer, so Dispose releases it with this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Button cleanGunBodyButton;
        private Button startInkForCleanButton;
        private Timer getstatusTimer;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container, and with it the status timer, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout, text and sizes come from the form's resources; the only values set in code are
        /// the 3000 ms timer interval and the event hookups for the buttons, Load and FormClosed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJInkOperation));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.startInkForCleanButton = new System.Windows.Forms.Button();
            this.cleanGunBodyButton = new System.Windows.Forms.Button();
            this.purgeButton = new System.Windows.Forms.Button();
            this.stopInkForCleanButton = new System.Windows.Forms.Button();
            this.stopInkProvidingButton = new System.Windows.Forms.Button();
            this.startInkProvidingButton = new System.Windows.Forms.Button();
            this.statusPanel = new System.Windows.Forms.Panel();
            this.getstatusTimer = new System.Windows.Forms.Timer(this.components);
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.statusPanel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.startInkForCleanButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cleanGunBodyButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.purgeButton, 2, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.stopInkForCleanButton, 1, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.stopInkProvidingButton, 0, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.startInkProvidingButton, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // startInkForCleanButton
            // 
            resources.ApplyResources(this.startInkForCleanButton, "startInkForCleanButton");
            this.startInkForCleanButton.Name = "startInkForCleanButton";
            this.startInkForCleanButton.UseVisualStyleBackColor = true;
            this.startInkForCleanButton.Click += new System.EventHandler(this.startInkForCleanButton_Click);
            // 
            // cleanGunBodyButton
            // 
            resources.ApplyResources(this.cleanGunBodyButton, "cleanGunBodyButton");
            this.cleanGunBodyButton.Name = "cleanGunBodyButton";
            this.cleanGunBodyButton.UseVisualStyleBackColor = true;
            this.cleanGunBodyButton.Click += new System.EventHandler(this.cleanGunBodyButton_Click);
            // 
            // purgeButton
            // 
            resources.ApplyResources(this.purgeButton, "purgeButton");
            this.purgeButton.Name = "purgeButton";
            this.purgeButton.UseVisualStyleBackColor = true;
            this.purgeButton.Click += new System.EventHandler(this.purgeButton_Click);
            // 
            // stopInkForCleanButton
            // 
            resources.ApplyResources(this.stopInkForCleanButton, "stopInkForCleanButton");
            this.stopInkForCleanButton.Name = "stopInkForCleanButton";
            this.stopInkForCleanButton.UseVisualStyleBackColor = true;
            this.stopInkForCleanButton.Click += new System.EventHandler(this.stopInkForCleanButton_Click);
            // 
            // stopInkProvidingButton
            // 
            resources.ApplyResources(this.stopInkProvidingButton, "stopInkProvidingButton");
            this.stopInkProvidingButton.Name = "stopInkProvidingButton";
            this.stopInkProvidingButton.UseVisualStyleBackColor = true;
            this.stopInkProvidingButton.Click += new System.EventHandler(this.stopInkProvidingButton_Click);
            // 
            // startInkProvidingButton
            // 
            resources.ApplyResources(this.startInkProvidingButton, "startInkProvidingButton");
            this.startInkProvidingButton.Name = "startInkProvidingButton";
            this.startInkProvidingButton.UseVisualStyleBackColor = true;
            this.startInkProvidingButton.Click += new System.EventHandler(this.startInkProvidingButton_Click);
            // 
            // statusPanel
            // 
            resources.ApplyResources(this.statusPanel, "statusPanel");
            this.statusPanel.Name = "statusPanel";
            // 
            // getstatusTimer
            // 
            this.getstatusTimer.Interval = 3000;
            this.getstatusTimer.Tick += new System.EventHandler(this.getstatusTimer_Tick);
            // 
            // PrinterSetting_CIJInkOperation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "PrinterSetting_CIJInkOperation";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterSetting_CIJInkOperation_FormClosed);
            this.Load += new System.EventHandler(this.PrinterSetting_CIJInkOperation_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
