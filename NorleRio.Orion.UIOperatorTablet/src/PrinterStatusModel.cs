/*
 * Keeps the operator tablet's view of one printer's status current by queuing jobs on the printer
 * connection and storing their results in a string-keyed property bag. Polling through
 * CheckAndUpdateStatus or Refresh builds the job lists. Each job's completion handler first passes
 * through ValidateJobResultAndDoJobCleanup, then writes values into _printerInfo and raises
 * StatusDataChanged with flags that name what changed. A change of printing message starts a
 * download of the message file, whose per-head jet data decides which heads get preview images;
 * the preview bitmap is built once those downloads have completed. Connection events track the
 * time of failure, and each production counter sample goes to a rate calculator that raises
 * ProductionRateUpdated.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using System.Runtime.CompilerServices;

#endregion

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Subscribes to the printer connection's events and owns the production rate calculator;
    /// Dispose undoes both.
    /// </summary>
    public class PrinterStatusModel : IDisposable
    {
        #region Properties

        // User may rename the operator UI, therefore, the tag must NOT be used as the ID
        // We use a constant string instead
        public const string PROP_SYSTEM_INFORMATION = "SystemInformation";
        /// <summary>
        /// Each constant is a key into _printerInfo. Completion handlers write values under these
        /// keys, and the properties below read them back, with a default when the key is absent.
        /// </summary>
        public const string PROP_PRINTHEAD_VERSION = "PrintheadVersion";
        public const string PROP_PRINTER_NAME = "PrinterName";
        public const string PROP_PRINTING_MESSAGE = "PrintingMessage";
        public const string PROP_NET_IFTYPE = "IFType";
        public const string PROP_IP_ADDRESS = "IP";
        public const string PROP_TCP_PORT = "Port";
        public const string PROP_PREVIEWBMP_OK = "PreviewOK";

        /// <summary>
        /// Status values written by the status completion handlers; IsPrinting combines the print,
        /// manual repeat, trigger and repeat-mode entries.
        /// </summary>
        public const string PROP_PRINT_STATUS = "PrintStatus";
        public const string PROP_JETTING_STATUS = "JettingStatus";
        public const string PROP_PRODUCTION_COUNTER = "ProductionCounter";
        public const string PROP_MANUAL_REPEAT_PRINT = "ManualRepeatPrint";
        public const string PROP_REPEAT_TRIGGER = "RepeatTrigger";
        public const string PROP_IS_REPEATMODE_MESSAGE = "IsRepeatMode";
        public const string PROP_LOCAL_MESSAGE_FILE = "LocalMessageFile";
        public const string PROP_IS_USERDATA_MESSAGE = "ContainsUserData";

        /// <summary>
        /// Per-head keys. {0} takes the 1-based head number, so head index 0 is stored under
        /// "SubstrateWidth1", "Margin1" and "Jets1".
        /// </summary>
        public const string PROP_SUBSTRATEWIDTH_BASE = "SubstrateWidth{0}";
        public const string PROP_PRINTHEADMARGIN_BASE = "Margin{0}";
        public const string PROP_PRINTHEADJETS_BASE = "Jets{0}";
        const string PROP_INK_LEVELS = "InkLevels";
        /// <summary>
        /// Holds StatusData.PrinterTimeSpanSeconds from the last status reply; CurrentTime adds it
        /// to the local clock.
        /// </summary>
        public const string PROP_PRINTER_TIME_OFFSET = "PrinterTimeOffset";

        const string PROP_PRINTER_TIME = "PrinterTime";
        const string PROP_REMOTE_MODE = "RemoteMode";
        const string PROP_HEAD_TEMPERATURE = "HeadTemperature";
        const string PROP_PRINTER_SPITMODE = "SpitMode";

        const string IMGKEY_CONNECTING = "connecting";
        const string IMGKEY_CONNECTED = "connected";
        const string IMGKEY_DISCONNECTED = "disconnected";
        const string IMGKEY_REQUESTING = "requesting";
        const string IMGKEY_REQUEST_INFO = "request_info";
        const string IMGKEY_REQUEST_ERROR = "request_error";

        #endregion

        /// <summary>
        /// Starts with an empty property bag and cleared timestamps. ResetPrinterInfo also falls
        /// back to the host temp folder, which the public constructor then replaces.
        /// </summary>
        protected PrinterStatusModel()
        {
            ResetPrinterInfo();
        }

        /// <summary>
        /// The head count starts at the configured Heads value and is replaced by ConnectedHeads
        /// after the first system-information reply. The per-printer temp folder is the given
        /// folder plus the serial number, so printers sharing one base folder keep separate message
        /// and preview files. Handlers are attached last, after every field they read has been set.
        /// </summary>
        public PrinterStatusModel(PrinterModel printer, string tempFolder)
            : this()
        {
            this._printer = printer;
            _connectedHeadCount = printer.Heads;
            this._productionRateCalculator.Printer = printer;

            if (!string.IsNullOrEmpty(tempFolder))
            {
                _tempFolder =
                    FileIOUtility.NormalizeFolderName(tempFolder) + _printer.SerialNo + "\\";
            }
            else
            {
                _tempFolder = Host.GetTempFolder();
            }

            AttachEventHanlders();
        }

        /// <summary>
        /// Maps the three known operator modes to localized resource strings. Any other value
        /// returns an empty string without a resource lookup.
        /// </summary>
        public static string GetOperatorModeStatusString(PrinterOperatorModeEnum operatorMode)
        {
            string statusKey = string.Empty;
            if (operatorMode == PrinterOperatorModeEnum.Yes)
                statusKey = "OPERATOR_MODE_YES";
            else if (operatorMode == PrinterOperatorModeEnum.No)
                statusKey = "OPERATOR_MODE_NO";
            else if (operatorMode == PrinterOperatorModeEnum.Persist)
                statusKey = "OPERATOR_MODE_PERSIST";

            // The resource lookup runs only when one of the three modes matched.
            if (statusKey != string.Empty)
                statusKey = ThisUtils.GetResourceString(statusKey, new object[0]);
            return statusKey;
        }


        private PrinterMonitorSetting _setting = null;
        private PrinterModel _printer = null;
        private string _tempFolder;
        // The heads connected to the printer
        private int _connectedHeadCount = 0;
        /// <summary>
        /// Holds every status value the UI reads. Handlers write it through SetPrinterInfo, and
        /// getters parse it back with a default for each missing key.
        /// </summary>
        private PropertyList _printerInfo = new PropertyList();

        /// <summary>
        /// Alarm state, filled from alarm-data replies and from the combined head-temperature
        /// string.
        /// </summary>
        private PrinterAlarmData _alarmData = new PrinterAlarmData();

        /// <summary>
        /// Receives the printer in the constructor and a counter sample after each successful
        /// status reload; Dispose disposes it.
        /// </summary>
        private ProductionRateCalculator _productionRateCalculator = new ProductionRateCalculator();


        /// <summary>
        /// Time of the last status reload. It is set when the jobs are queued and again when the
        /// status-information job completes, and CheckAndUpdateStatus measures its polling interval
        /// from it. MinValue makes the first poll run at once.
        /// </summary>
        private DateTime _lastReloadPrintStatusTime = DateTime.MinValue;
        /// <summary>
        /// MaxValue means the last contact succeeded; any other value counts as failed. It starts
        /// at MinValue, so ConnectFailed is true until the first successful job or connect event.
        /// </summary>
        private DateTime _lastConnectFailureTime = DateTime.MinValue;
        /// <summary>
        /// Timestamp paired with each production counter sample given to the rate calculator. Every
        /// assignment sets it together with _lastReloadPrintStatusTime.
        /// </summary>
        private DateTime _lastReloadProductionCounter = DateTime.MinValue;

        /// <summary>
        /// When false, CheckAndUpdateStatus does nothing; Refresh and explicit commands still queue
        /// jobs.
        /// </summary>
        private bool _updateStatusEnabled = true;

        /// <summary>
        /// Number of preview download jobs completed in the current round. It is compared with the
        /// number of heads in the message to decide when to build the bitmap.
        /// </summary>
        private int _printPreviewImageCount = 0;
        /// <summary>
        /// Replaced by a freshly generated bitmap at the end of each preview round.
        /// </summary>
        private Bitmap _previewBitmap = null;

        /// <summary>
        /// Detaching comes last, so connection events raised while jobs are cancelled and the link
        /// is closed still reach this instance; after that nothing does.
        /// </summary>
        public void Dispose()
        {
            // cancel all jobs so that the operator UI doesn't get blocked
            this._printer.PrinterConnection.NotifyToCancelAllJobs();
            this._printer.Disconnect();
            // Dispose the calculator first, so that it won't write to the file again
            _productionRateCalculator.Dispose();
            DetachEventHanlders();
        }

        #region Notifier

        public event EventHandler StatusDataChanged;
        /// <summary>
        /// The DataEventArgs carries a UIUpdateFlagEnum combination, so listeners can repaint only
        /// the parts that are named.
        /// </summary>
        protected void NotifyStatusDataChanged(UIUpdateFlagEnum dataChangeFlag)
        {
            if (StatusDataChanged != null)
            {
                DataEventArgs arg = new DataEventArgs(dataChangeFlag);
                StatusDataChanged(this, arg);
            }
        }

        public event EventHandler ProductionRateUpdated;
        /// <summary>
        /// The rate is -1 after a connection failure; otherwise it is whatever the calculator
        /// returned for the newest counter sample.
        /// </summary>
        protected void NotifyProductionRateUpdated(float newRate)
        {
            if (ProductionRateUpdated != null)
            {
                DataEventArgs arg = new DataEventArgs(newRate);
                ProductionRateUpdated(this, arg);
            }
        }

        #region Events Firing

        public event EventHandler PrinterConnectionFailed;
        /// <summary>
        /// Raised with null EventArgs, so listeners get no detail beyond the sender.
        /// </summary>
        protected void NotifyPrinterConnectionFailed()
        {
            if (PrinterConnectionFailed != null)
            {
                EventArgs e = null;
                PrinterConnectionFailed(this, e);
            }
        }

        #endregion

        #endregion

        #region Properties

        public PrinterModel Printer
        {
            get { return _printer; }
        }

        public PrinterMonitorSetting Setting
        {
            get { return _setting; }
            set { _setting = value; }
        }

        public PropertyList PrinterInfo
        {
            get { return _printerInfo; }
        }

        public long ProductionCounter
        {
            // Returns 0 until a status reload has stored a counter.
            get { return _printerInfo.GetLongProperty(PROP_PRODUCTION_COUNTER, 0); }
        }

        const string PROP_PRINTER_OPERATORMODE = "OpMode";
        public OperatorModeEnum OperatorMode
        {
            get
            {
                // SetPrinterOpMode's handler and the status reload store the mode's string form;
                // an empty string is used when nothing has been stored yet.
                string modeStr = _printerInfo.GetProperty(PROP_PRINTER_OPERATORMODE, string.Empty);

                OperatorModeEnum mode = OperatorModeEnum.Unknown;
                // An unparsable or empty value leaves the mode at Unknown, because TryParse
                // failure yields the default and this enum's default is assumed to be Unknown only
                // if Unknown is zero.
                Enum.TryParse(modeStr, out mode);

                return mode;
            } 
        }

        /// <summary>
        /// Estimates the printer clock from the local clock. An offset of 90 gives a time 90
        /// seconds ahead of DateTime.Now; before any reload the offset defaults to 0 and the local
        /// time is returned.
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                double offset = _printerInfo.GetDoubleProperty(PROP_PRINTER_TIME_OFFSET, 0);
                return DateTime.Now.AddSeconds(offset);
            }
        }

        public string PrintingMessage
        {
            get { return _printerInfo.GetProperty(PROP_PRINTING_MESSAGE, string.Empty); }
        }

        public float[] InkLevel
        {
            get
            {
                // Raw ink-level text from the last status reload, or empty before one arrives;
                // parsing is left to the connection's status data type.
                string inkLevel = _printerInfo.GetProperty(PROP_INK_LEVELS, string.Empty);
                return(PrinterConnectionModel.PrinterStatusData.ParseInkLevelData(inkLevel));
            }
        }

        /// <summary>
        /// Reads the comma-separated string built in GetHeadTemperatureJob_JobCompletedEvent, in
        /// which heads without a reading hold -1.
        /// </summary>
        public float[] HeadTemperature
        {
            get
            {
                string temperature = _printerInfo.GetProperty(PROP_HEAD_TEMPERATURE, string.Empty);
                return GeneralUtility.DelimitedStringToFloatArray(temperature, ",", -1);
            }
        }

        #region Preview

        public Bitmap PreviewBitmap
        {
            get { return _previewBitmap; }
        }

        #endregion

        #endregion

        public bool UpdateStatusEnabled
        {
            get { return _updateStatusEnabled; }
            set { _updateStatusEnabled = value; }
        }

        public ProductionRateCalculator ProductionRateCalculator
        {
            get { return _productionRateCalculator; }
        }

        /// <summary>
        /// Local path of the last downloaded printing message, or empty before the first download
        /// has completed.
        /// </summary>
        public string LocalMessageFile
        {
            get { return GetPrinterInfo(PROP_LOCAL_MESSAGE_FILE); }
        }

        /// <summary>
        /// False until a downloaded message reports that it contains user data.
        /// </summary>
        public bool IsUserDataMessage
        {
            get { return GetPrinterInfo_Bool(PROP_IS_USERDATA_MESSAGE, false); }
        }

        #region Private Methods

        /// <summary>
        /// Clears status and alarms and rewinds the reload and failure timestamps to MinValue. As a
        /// result the next CheckAndUpdateStatus polls at once, and ConnectFailed reads true until
        /// contact succeeds.
        /// </summary>
        private void ResetPrinterInfo()
        {
            if (string.IsNullOrEmpty(_tempFolder))
            {
                _tempFolder = Host.GetTempFolder();
            }

            _printerInfo.Reset();
            _alarmData.Reset();

            _lastReloadPrintStatusTime = DateTime.MinValue;
            _lastConnectFailureTime = DateTime.MinValue;

            _lastReloadProductionCounter = DateTime.MinValue;
        }

        private string GetPrinterInfo(string propName)
        {
            return _printerInfo.GetProperty(propName, string.Empty);
        }

        private bool GetPrinterInfo_Bool(string propName, bool defaultValue)
        {
            return _printerInfo.GetBoolProperty(propName, defaultValue);
        }

        private void SetPrinterInfo(string propName, object propValue)
        {
            _printerInfo.SetProperty(propName, propValue);
        }

        private string GetPrintingMessage()
        {
            return GetPrinterInfo(PROP_PRINTING_MESSAGE);
        }

        private bool IsPreviewBitmapOK()
        {
            return GetPrinterInfo_Bool(PROP_PREVIEWBMP_OK, false);
        }

        /// <summary>
        /// Stored in the property bag so that, after a failed generation, the next status reply
        /// reloads the preview.
        /// </summary>
        private void SetPreviewBitampOK(bool ok)
        {
            SetPrinterInfo(PROP_PREVIEWBMP_OK, ok);
        }




        #region Event Handlers Atcion

        /// <summary>
        /// Detaching first keeps repeated calls from subscribing the same handler twice. Removing
        /// with a new delegate works because delegates compare equal by target and method. The
        /// initialize-error event and the connect-failure event both go to the same failure
        /// handler.
        /// </summary>
        private void AttachEventHanlders()
        {
            DetachEventHanlders();

            _printer.PrinterConnection.PrinterConnectionInitializeErrorHandler +=
                new EventHandler(PrinterConnection_PrinterConnectFailureHandler);
            _printer.PrinterConnection.PrinterConnectedHandler +=
                new EventHandler(PrinterConnection_PrinterConnectedHandler);
            _printer.PrinterConnection.PrinterDisconnectedHandler +=
                new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);

            _printer.PrinterConnection.PrinterConnectFailureHandler +=
                new EventHandler(PrinterConnection_PrinterConnectFailureHandler);
        }

        private void DetachEventHanlders()
        {
            _printer.PrinterConnection.PrinterConnectionInitializeErrorHandler -=
                new EventHandler(PrinterConnection_PrinterConnectFailureHandler);
            _printer.PrinterConnection.PrinterConnectFailureHandler -=
                new EventHandler(PrinterConnection_PrinterConnectFailureHandler);
            _printer.PrinterConnection.PrinterConnectedHandler -=
                new EventHandler(PrinterConnection_PrinterConnectedHandler);
            _printer.PrinterConnection.PrinterDisconnectedHandler -=
                new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);
        }

        /// <summary>
        /// Marks the connection healthy, stores the address and port of the printer model, and
        /// queues the one-off printer information jobs.
        /// </summary>
        private void PrinterConnection_PrinterConnectedHandler(object sender, System.EventArgs e)
        {
            _lastConnectFailureTime = DateTime.MaxValue;

            SetPrinterInfo(PROP_IP_ADDRESS, _printer.IP);
            SetPrinterInfo(PROP_TCP_PORT, _printer.Port);

            ReloadPrinterInformation();
        }

        /// <summary>
        /// True when the last recorded contact was a failure, and also before any contact at all,
        /// because the field starts at MinValue.
        /// </summary>
        public bool ConnectFailed
        {
            get
            {
                return (_lastConnectFailureTime != DateTime.MaxValue);
            }
        }

        /// <summary>
        /// Only the first failure after a success records its time, so _lastConnectFailureTime
        /// keeps the start of the outage. Listeners are told of the failure and receive a rate of
        /// -1, so the last production rate doesn't stay on screen.
        /// </summary>
        private void PrinterConnection_PrinterConnectFailureHandler(object sender, System.EventArgs e)
        {
            if (_lastConnectFailureTime == DateTime.MaxValue)
            {
                _lastConnectFailureTime = DateTime.Now;
            }

            NotifyPrinterConnectionFailed();
            NotifyProductionRateUpdated(-1);
        }

        /// <summary>
        /// Clears only the stored IP; every other status value keeps its last reading.
        /// </summary>
        private void PrinterConnnection_PrinterDisconnectedHandler(object sender, System.EventArgs e)
        {
            SetPrinterInfo(PROP_IP_ADDRESS, string.Empty);
        }

        #endregion

        /// <summary>
        /// Meant to be called repeatedly. It returns early while updates are disabled, while the
        /// connection reports a job available, or while the printer address is invalid. The
        /// interval check subtracts 200 ms: with an interval of 1000 ms, a poll happens once more
        /// than 800 ms have passed since the last reload.
        /// </summary>
        public void CheckAndUpdateStatus()
        {
            if (!_updateStatusEnabled) return;
            // Skipping while a job is available keeps status rounds from queuing behind commands
            // that are already waiting.
            if (_printer.PrinterConnection.IsJobAvailable()) return;

            if (!GeneralUtility.IsValidIpAddress(_printer.IP)) return;

            double timespan = (DateTime.Now - _lastReloadPrintStatusTime).TotalMilliseconds;
            if (timespan > CommunicationTimeout.TabletQueryPrintStatusInterval - 200)
            {
                // if the connection has been succesfully connected
                // OR connection failed, but the time passed since the last connected time has exceeded RECONNECT_INTERVAL seconds
                // let's try to connect again
                if (_printer.PrinterConnection.IsConnected() || timespan >= CommunicationTimeout.TabletReconnectInterval)
                {
                    // Passing false keeps the cached printing message, so the file is downloaded
                    // again only when the printer reports a different message.
                    ReloadPrintStatus(false);
                }
            }
        }

        /// <summary>
        /// Reloads the static information, then forces a status reload with the printing message
        /// cleared. The next status reply then looks like a new message, which triggers a download
        /// and a preview reload.
        /// </summary>
        public void Refresh()
        {
            ReloadPrinterInformation();
            ReloadPrintStatus(true);
        }

        /// <summary>
        /// Combines stored values, each with a default when absent. Repeat handling applies only
        /// when the message is in repeat mode and the trigger is "Manual", compared without case;
        /// then the manual repeat status decides, otherwise the normal print status decides.
        /// Example: a repeat message with trigger "manual" and manual status 1 gives true with
        /// repeat true; a non-repeat message with print status 1 gives true with repeat false; with
        /// no stored status (-1) the result is false.
        /// </summary>
        public bool IsPrinting(out bool repeat)
        {
            repeat = false;

            int printStatus = PrinterInfo.GetIntProperty(PROP_PRINT_STATUS, -1);
            int manualRepeatStatus = PrinterInfo.GetIntProperty(PROP_MANUAL_REPEAT_PRINT, -1);
            string repeatTrigger = PrinterInfo.GetProperty(PROP_REPEAT_TRIGGER, string.Empty);
            bool repeatModeMessage = PrinterInfo.GetBoolProperty(PROP_IS_REPEATMODE_MESSAGE, false);
            bool manualRepeatMode = repeatTrigger.Equals("Manual", StringComparison.OrdinalIgnoreCase);

            if (!repeatModeMessage)
                manualRepeatStatus = 0;

            repeat = (repeatModeMessage && manualRepeatMode);

            bool repeatPrinting = ((repeatModeMessage && manualRepeatMode) && (manualRepeatStatus == 1));
            bool normalPrinting = ((!repeatModeMessage || !manualRepeatMode) && (printStatus == 1));

            return (repeatPrinting || normalPrinting);
        }

        /// <summary>
        /// Uses only the repeat output of IsPrinting to choose the command path; start then selects
        /// starting or stopping on that path.
        /// </summary>
        public void StartStopPrinting(bool start)
        {
            bool repeat;
            IsPrinting(out repeat);
            if (repeat)
                StartStopRepeatPrint(start);
            else
                StartStopNormalPrint(start);
        }

        /// <summary>
        /// Queues the set command followed by a combined print-status read. If a matching pair is
        /// already queued, nothing is added.
        /// </summary>
        private void StartStopNormalPrint(bool start)
        {
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetNormalPrintStatus, start, null);

            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            jobs.Add(job);

            // Get the print status here, otherwise 
            // the print status logo may delay until the next status refresh
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetCombinedPrintStatus, null, null);
            job.JobCompletedEvent += new EventHandler(PrintTriggerStatusChanged_JobCompletedEvent);
            jobs.Add(job);

            ExecuteJobsIfNotExists(jobs, false);
        }

        /// <summary>
        /// Starting a repeat print first turns normal printing on and then sets the manual repeat
        /// status; stopping only clears the manual repeat status. Each job's completion handler
        /// stores the resulting status. These jobs go straight to ExecuteJobs, so they are queued
        /// even when matching ones are pending.
        /// </summary>
        private void StartStopRepeatPrint(bool start)
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job;
            if (start)
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetNormalPrintStatus, start, null);
                job.JobCompletedEvent += new EventHandler(PrintTriggerStatusChanged_JobCompletedEvent);
                jobs.Add(job);
            }
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetManualRepeatPrintStatus, start, null);
            job.JobCompletedEvent += new EventHandler(ManualRepeatPrintChanged_JobCompletedEvent);
            jobs.Add(job);

            ExecuteJobs(jobs);
        }

        /// <summary>
        /// Sends the local time, then reloads status information with only the first reload flag
        /// set, so the stored time offset reflects the new printer clock. The duplicate check
        /// ignores inputs, so a pending sync carrying an older timestamp counts as the same job and
        /// the pair is skipped.
        /// </summary>
        public void SyncTime()
        {
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SyncTime, DateTime.Now, null);
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            jobs.Add(job);

            // Update time shift
            bool[] reloadData = { true, false, false };
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrintStatusInformation, reloadData, null);
            job.JobCompletedEvent += new EventHandler(ReloadPrintStatusJob_JobCompletedEvent);
            jobs.Add(job);

            ExecuteJobsIfNotExists(jobs, true);
        }

        /// <summary>
        /// Does nothing on printers without the operator-mode feature. The single job is added
        /// directly, without a duplicate check.
        /// </summary>
        public void SetPrinterOpMode(PrinterOperatorModeEnum mode)
        {
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.PrinterOperatorMode))
            {
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.SetPrinterOperatorMode, mode, null);

                job.JobCompletedEvent += new EventHandler(setOperatorModeJob_JobCompletedEvent);
                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }

        /// <summary>
        /// Reads the mode back from the connection's StatusData instead of from the job output, and
        /// raises PrinterOperatorMode only when the stored string changes.
        /// </summary>
        void setOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= setOperatorModeJob_JobCompletedEvent;

                if (job.Succeeded)
                {
                    string oldOpMode = _printerInfo.GetProperty(PROP_PRINTER_OPERATORMODE, string.Empty);
                    string newOpMode = _printer.PrinterConnection.StatusData.PrinterOperatorMode.ToString();
                    SetPrinterInfo(PROP_PRINTER_OPERATORMODE, newOpMode);
                    if (newOpMode != oldOpMode)
                        NotifyStatusDataChanged(UIUpdateFlagEnum.PrinterOperatorMode);
                }
            }
        }

        /// <summary>
        /// ExistJobs receives the ignoreInputParam flag and the whole list, so either all the jobs
        /// are queued or none is. Nothing is queued when there is no printer.
        /// </summary>
        private void ExecuteJobsIfNotExists(IList<PrinterConnectionModel.PrinterJob> jobList, bool ignoreInputParam)
        {
            if (_printer != null && !_printer.PrinterConnection.ExistJobs(jobList, ignoreInputParam))
            {
                ExecuteJobs(jobList);
            }
        }

        /// <summary>
        /// Jobs whose JobCompleteEventHandled flag is false get GeneralJob_JobCompletedEvent, so
        /// their result still passes through ValidateJobResultAndDoJobCleanup. An empty list
        /// neither queues anything nor starts execution.
        /// </summary>
        private void ExecuteJobs(IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            if (jobList.Count > 0)
            {
                foreach (PrinterConnectionModel.PrinterJob job in jobList)
                {
                    if (!job.JobCompleteEventHandled)
                    {
                        job.JobCompletedEvent += new EventHandler(GeneralJob_JobCompletedEvent);
                    }
                }
                if (_printer != null)
                {
                    _printer.PrinterConnection.AddJobs(jobList);
                    _printer.PrinterConnection.ExecutePrinterJob(null, true);
                }
            }
        }

        /// <summary>
        /// Builds the one-off information jobs. System information, name and network type are
        /// always included; printhead version and remote mode are added only when the printer type
        /// or its features support them. The list is queued only when no matching jobs are pending.
        /// </summary>
        protected void ReloadPrinterInformation()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;

            // Get system info
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetSystemInformation, null, null);
            job.JobCompletedEvent += new EventHandler(GetSystemInfoJob_JobCompletedEvent);
            jobList.Add(job);

            // Get printer name
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrinterName, null, null);
            job.JobCompletedEvent += new EventHandler(GetPrinterNameJob_JobCompletedEvent);
            jobList.Add(job);

            //Get network type
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetNetIFType, null, null);
            job.JobCompletedEvent += new EventHandler(GetNetIFTypeJob_JobCompletedEvent);
            jobList.Add(job);

            // Without a printer, the three jobs built above are dropped and nothing is queued.
            if (_printer == null) return;

            if (_printer != null && _printer.PrinterType.SupportPrintheadSoftwareUpdate)
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrintheadVersion, null, null);
                job.JobCompletedEvent += new EventHandler(GetPrintheadVersionJob_JobCompletedEvent);
                jobList.Add(job);
            }

            if (_printer != null &&
                _printer.IsFeatureSupported(PrinterFeatureEnum.RemoteMode))
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetRemoteMode, null, null);
                job.JobCompletedEvent += new EventHandler(GetRemoteMode_JobCompletedEvent);
                jobList.Add(job);
            }

            ExecuteJobsIfNotExists(jobList, true);
        }

        /// <summary>
        /// Queues one round of status queries. Optional queries depend on printer features, and one
        /// head-temperature job is added for each connected head when a temperature limit exists.
        /// The timestamps are set before queuing, so CheckAndUpdateStatus doesn't start another
        /// round while this one waits.
        /// </summary>
        protected void ReloadPrintStatus(bool forceDownloadMessage)
        {
            if (_printer == null) return;

            if (forceDownloadMessage)
            {
                // Clearing the stored message makes the next status reply differ from it, which
                // forces the message download and the preview reload.
                SetPrinterInfo(PROP_PRINTING_MESSAGE, string.Empty);
            }

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            // Get power status
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPowerStatus, null, null);
            jobList.Add(job);

            // Get print status
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetCombinedPrintStatus, null, null);
            job.JobCompletedEvent += new EventHandler(PrintTriggerStatusChanged_JobCompletedEvent);
            jobList.Add(job);

            if (_printer != null &&
                _printer.IsFeatureSupported(PrinterFeatureEnum.TriggerStatus))
            {
                // Get manual repeat print status
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetManualRepeatPrintStatus, null, null);
                job.JobCompletedEvent += new EventHandler(ManualRepeatPrintChanged_JobCompletedEvent);
                jobList.Add(job);
            }

            if (_printer != null &&
                _printer.IsFeatureSupported(PrinterFeatureEnum.ManualRepeatRePrint))
            {
                // Get repeat print trigger
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetRepeatPrinterTrigger, null, null);
                job.JobCompletedEvent += new EventHandler(RepeatTriggerChanged_JobCompletedEvent);
                jobList.Add(job);
            }

            // Get shift time, production counter and ink-level
            bool[] reloadList = { true, true, false };
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrintStatusInformation, reloadList, null);
            job.JobCompletedEvent += new EventHandler(ReloadPrintStatusJob_JobCompletedEvent);
            jobList.Add(job);

            // Get alarm data
            if (_printer != null &&
                _printer.IsFeatureSupported(PrinterFeatureEnum.PrinterStatusData2))
            {
                // Get alarm
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetAlarmData, null, null);
                job.JobCompletedEvent += new EventHandler(GetAlarmData_JobCompletedEvent);
                jobList.Add(job);
                
            }

            // Get head temperature
            if (_printer != null)
            {
                // Temperature jobs are added only when the printer has a temperature limit, and
                // one per head counted in _connectedHeadCount.
                if (_printer.GetHeadTemperatureLimit() != null)
                {
                    for (int headIndex = 0; headIndex < _connectedHeadCount; headIndex++)
                    {
                        // Head numbers sent to the printer are 1-based; the handler converts back
                        // with headIndex - 1.
                        job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetHeadTemperature, headIndex + 1, null);
                        job.JobCompletedEvent += new EventHandler(GetHeadTemperatureJob_JobCompletedEvent);
                        jobList.Add(job);
                    }
                }
            }

            _lastReloadPrintStatusTime = DateTime.Now;
            // We use the same timestamp to check the print status and production counter
            _lastReloadProductionCounter = _lastReloadPrintStatusTime;

            ExecuteJobsIfNotExists(jobList, true);
        }

        private void GetInitialOperatorMode()
        {
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.PrinterOperatorMode))
            {
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.GetPrinterOperatorMode, null, null);

                job.JobCompletedEvent += new EventHandler(GetInitialOperatorMode_JobCompletedEvent);
                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, true);
            }
        }

        #region Preview

        /// <summary>
        /// First deletes the cached preview file of every connected head, so a head that is no
        /// longer in the message can't leave an old image for the generator. It then adds a
        /// download job only for heads whose stored jet count is positive and whose source file
        /// name is known.
        /// </summary>
        private IList<PrinterConnectionModel.PrinterJob> GenerateReloadPrintPreviewJobs()
        {
            // Delete all cached files so that they can be new copies
            string[] previewFiles = GetPreviewImageFileNames();
            for (int i = 0; i < previewFiles.Length; i++)
            {
                FileIOUtility.TryDeleteFile(previewFiles[i]);
            }

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            for (int i = 0; (_printer != null) && (i < _connectedHeadCount); i++)
            {
                if (IsPrintheadInMessage(i))
                {
                    string destFile = GetPreviewImageFileName(i);
                    string srcFile = _printer.PrinterConnection.TcpConnection.GetPreviewImageFileName(i);

                    // The source file name may be null, skip the head in that case
                    if (!string.IsNullOrEmpty(srcFile))
                    {
                        // The destination is read back from index 0 by the completion handler,
                        // which deletes it when the download fails; the source and the two numbers
                        // are passed through to the download job.
                        object[] param = { destFile, srcFile, 3, 1000 };

                        PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                            PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileAndCompareContent, param, null);

                        job.JobCompletedEvent += new EventHandler(ReloadPrintPreviewJob_JobCompletedEvent);

                        // We have to ignore the error to ensure
                        //   all print previews can be loaded
                        job.IgnoreError = true;

                        jobList.Add(job);
                    }
                }
            }

            return jobList;
        }
        #endregion

        #region Message Downloads

        /// <summary>
        /// Downloads the message currently named in the property bag; the callee returns at once
        /// for an empty name.
        /// </summary>
        protected void DownloadPrintingMessage()
        {
            string messageName = GetPrintingMessage();

            DownloadMessageFileFromPrinter(messageName, DownloadPrintingMessageJob_JobCompletedEvent);
        }

        /// <summary>
        /// The local file is the message name plus ".orion" inside this printer's temp folder.
        /// Example: with temp folder C:\T\ and name ..\a, the path C:\T\..\a.orion resolves to
        /// C:\a.orion, which doesn't start with C:\T\, so nothing is downloaded. The job's Title is
        /// set to the file name, and the caller's handler is added only when one is given.
        /// </summary>
        private void DownloadMessageFileFromPrinter(string messageName, EventHandler handler)
        {
            if (string.IsNullOrEmpty(messageName))
                return;

            string messageNameOnly = messageName + ".orion";

            string localFile = _tempFolder + messageNameOnly;
            if (!IsPathInsideFolder(localFile, _tempFolder))
                return;
            string remoteFile = PrinterModel.GetRemoteMessageFile(messageNameOnly);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            string[] param = { localFile, remoteFile };
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileIfNewerOrDifferentSize, param, null);
            if (handler != null)
            {
                job.JobCompletedEvent += handler;
            }

            job.Title = messageNameOnly;
            jobList.Add(job);

            // This operation runs in background, we don't have to execute it synchronously
            ExecuteJobs(jobList);
        }

        /// <summary>
        /// Both paths are made absolute before a case-insensitive prefix test. A trailing separator
        /// is appended to the folder so that C:\T doesn't match C:\Temp\x. An empty folder stands
        /// for the current directory, and any exception during path resolution counts as outside.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)
        {
            try
            {
                string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Environment.CurrentDirectory : folder);
                if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                    !fullFolder.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    fullFolder += Path.DirectorySeparatorChar;
                }
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }


        #endregion

        

        /// <summary>
        /// Catch-all handler for jobs without their own; it only runs the shared failure and
        /// success bookkeeping.
        /// </summary>
        private void GeneralJob_JobCompletedEvent(object sender, System.EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            ValidateJobResultAndDoJobCleanup(job, GeneralJob_JobCompletedEvent);
        }

        /// <summary>
        /// Shared first step of every completion handler. It removes the given handler from the
        /// job, then reports whether the job succeeded. A failure cancels all queued jobs, so the
        /// rest of that round is dropped; cancellations, pending cancellations and command timeouts
        /// don't cancel anything. Success marks the connection healthy. A null job returns false.
        /// </summary>
        private bool ValidateJobResultAndDoJobCleanup(PrinterConnectionModel.PrinterJob job, EventHandler jobComleteHandler)
        {
            if (job == null)
                return false;

            job.JobCompletedEvent -= jobComleteHandler;

            bool executed = true;
            if (!job.Succeeded)
            {
                if (!job.Canceled && !job.CancelPending &&
                    job.CompleteType != ProcessCompleteTypeEnum.CommandTimeout)
                {
                    if (_printer != null)
                    {
                        _printer.PrinterConnection.NotifyToCancelAllJobs();
                    }
                }

                executed = false;
            }
            else
            {
                _lastConnectFailureTime = DateTime.MaxValue;
            }
            return executed;
        }

        /// <summary>
        /// Stores the raw system-information text and refreshes the head count from the printer
        /// model; later preview, temperature and message loops use that count.
        /// </summary>
        private void GetSystemInfoJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetSystemInfoJob_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_SYSTEM_INFORMATION, job.Output as string);
                _connectedHeadCount = _printer.ConnectedHeads;
            }
        }

        private void GetPrinterNameJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetPrinterNameJob_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_PRINTER_NAME, job.Output as string);
            }
        }

        private void GetNetIFTypeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetNetIFTypeJob_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_NET_IFTYPE, job.Output as string);
                // Only this reply among the information jobs raises a change event; the others
                // just update the property bag.
                NotifyStatusDataChanged(UIUpdateFlagEnum.NetIFType);
            } 
        }

        /// <summary>
        /// Stores the printer model's version string rather than the job output.
        /// </summary>
        private void GetPrintheadVersionJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetPrintheadVersionJob_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_PRINTHEAD_VERSION, _printer.PrintheadVersionString);
            }
        }

        private void GetRemoteMode_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetRemoteMode_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_REMOTE_MODE, job.Output);
            }
        }


        private void GetInitialOperatorMode_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetInitialOperatorMode_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_PRINTER_OPERATORMODE, (PrinterOperatorModeEnum)job.Output);
            }
        }

        /// <summary>
        /// Resets the completed-download count before queuing a new round. With skipIfExists, a
        /// matching pending round is left in place and no new one is added.
        /// </summary>
        public void ReloadPrintPreview(bool skipIfExists)
        {
            _printPreviewImageCount = 0;

            IList<PrinterConnectionModel.PrinterJob> jobList = GenerateReloadPrintPreviewJobs();

            if (skipIfExists)
                ExecuteJobsIfNotExists(jobList, true);
            else
                ExecuteJobs(jobList);
        }

        /// <summary>
        /// Every completed download is counted, failed ones included, so one failure doesn't stall
        /// the round. A failed download's destination file is deleted so that the generator doesn't
        /// pick up a partial image.
        /// </summary>
        private void ReloadPrintPreviewJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                bool executed = ValidateJobResultAndDoJobCleanup(job, ReloadPrintPreviewJob_JobCompletedEvent);
                if (!executed)
                {
                    object[] param = job.Input as object[];
                    if (param != null && param.Length > 0) FileIOUtility.TryDeleteFile(param[0] as string);
                }

                _printPreviewImageCount++;

                // When we reach target number of head, create the bitmap and notify the preview changed
                if (_printPreviewImageCount >= GetPrintheadCountInMessage())
                {
                    PreviewBitmapGenerator generator = new PreviewBitmapGenerator();
                    // Receives the full list of preview file names for the connected heads,
                    // including heads whose files were deleted and not downloaded again.
                    generator.Initialize(_printer, _printerInfo, _connectedHeadCount, GetPreviewImageFileNames());

                    bool previewOK;
                    _previewBitmap = generator.GenerateBitmap(false, out previewOK);

                    NotifyStatusDataChanged(UIUpdateFlagEnum.PrintPreview);

                    _printPreviewImageCount = 0;

                    // Stored so that the next status reply reloads the preview if generation
                    // failed.
                    SetPreviewBitampOK(previewOK);
                }
            }
        }

        private void JettingStatusChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, JettingStatusChanged_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_JETTING_STATUS, (int)job.Output);
                NotifyStatusDataChanged(UIUpdateFlagEnum.PrintTriggerStatus);
            }
        }

        /// <summary>
        /// Stores the combined print status; IsPrinting treats 1 as printing.
        /// </summary>
        private void PrintTriggerStatusChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, PrintTriggerStatusChanged_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_PRINT_STATUS, (int)job.Output);
                NotifyStatusDataChanged(UIUpdateFlagEnum.PrintTriggerStatus);
            }
        }

        private void RepeatTriggerChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, RepeatTriggerChanged_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_REPEAT_TRIGGER, job.Output);
                NotifyStatusDataChanged(UIUpdateFlagEnum.PrintTriggerStatus);
            }
        }

        private void ManualRepeatPrintChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, ManualRepeatPrintChanged_JobCompletedEvent))
            {
                SetPrinterInfo(PROP_MANUAL_REPEAT_PRINT, (int)job.Output);
                NotifyStatusDataChanged(UIUpdateFlagEnum.PrintTriggerStatus);
            }
        }
        /// <summary>
        /// The timestamps are updated before validation, so even a failed reply restarts the
        /// polling interval.
        /// </summary>
        private void ReloadPrintStatusJob_JobCompletedEvent(object sender, EventArgs e)
        {
            _lastReloadPrintStatusTime = DateTime.Now;

            // We use the same timestamp to check the print status and production counter
            _lastReloadProductionCounter = _lastReloadPrintStatusTime;
            
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, ReloadPrintStatusJob_JobCompletedEvent) && 
                _printer != null)
            {
                // -1 when no counter is stored yet, so the first successful reply always counts as
                // a change and reloads the preview.
                int oldProductionCounter = _printerInfo.GetIntProperty(PROP_PRODUCTION_COUNTER, -1);
                int newProductionCounter = _printer.PrinterConnection.StatusData.ProductionCounter;

                string oldPrintingMessage = GetPrinterInfo(PROP_PRINTING_MESSAGE);
                string newPrintingMessage = _printer.PrinterConnection.StatusData.PrintingMessage;

                string oldOpMode = _printerInfo.GetProperty(PROP_PRINTER_OPERATORMODE, string.Empty);
                string newOpMode = _printer.PrinterConnection.StatusData.PrinterOperatorMode.ToString();


                SetPrinterInfo(PROP_PRINTER_TIME_OFFSET, _printer.PrinterConnection.StatusData.PrinterTimeSpanSeconds);
                SetPrinterInfo(PROP_PRINTER_TIME, _printer.PrinterConnection.StatusData.PrinterTime); 
                SetPrinterInfo(PROP_PRODUCTION_COUNTER, newProductionCounter);
                SetPrinterInfo(PROP_INK_LEVELS, _printer.PrinterConnection.StatusData.InkLevelData);
                SetPrinterInfo(PROP_PRINTING_MESSAGE, newPrintingMessage);
                SetPrinterInfo(PROP_PRINTER_OPERATORMODE, newOpMode);
                SetPrinterInfo(PROP_PRINTER_SPITMODE, _printer.PrinterConnection.StatusData.SpitMode);

                // The sample uses the reload timestamp set above, not the printer's clock.
                UpdateProductionCounterToCalculateProdRate(_lastReloadProductionCounter, newProductionCounter);

                // These parts refresh after every successful reply; the message-list and
                // operator-mode flags are added only when their values changed.
                UIUpdateFlagEnum flag = (UIUpdateFlagEnum.PrinterTime | UIUpdateFlagEnum.PrintingMessage | 
                                         UIUpdateFlagEnum.ProductionCounter | UIUpdateFlagEnum.InkLevels |
                                         UIUpdateFlagEnum.SpitMode);
                if (newPrintingMessage != oldPrintingMessage)
                    flag |= UIUpdateFlagEnum.CurrentPrintingInMessageList;
                if (newOpMode != oldOpMode)
                    flag |= UIUpdateFlagEnum.PrinterOperatorMode;

                NotifyStatusDataChanged(flag);
                // An empty printing message skips both the download and the preview reload.
                if (!string.IsNullOrEmpty(newPrintingMessage))
                {
                    if (newPrintingMessage != oldPrintingMessage)
                    {
                        DownloadPrintingMessage();
                    }

                    // Example: with the same message and a counter going from 120 to 121 the
                    // preview reloads; with the same message, the same counter and a good previous
                    // preview it is skipped. Passing true skips a round that is already pending.
                    if ((newPrintingMessage != oldPrintingMessage) || // new message
                        (newProductionCounter != oldProductionCounter) || // message is printing
                        (!IsPreviewBitmapOK())) // We need update print preview if we have failure last time
                    {
                        ReloadPrintPreview(true);
                    }
                }
            }
        }

        #region Analyze Results

        /// <summary>
        /// The calculator returns the rate for the new sample, and that rate goes straight to
        /// listeners.
        /// </summary>
        private void UpdateProductionCounterToCalculateProdRate(DateTime time, long newProductionCounterValue)
        {
            float rate = _productionRateCalculator.AddCounterValue(time, newProductionCounterValue);
            NotifyProductionRateUpdated(rate);
        }

        #endregion

        #region Head Status (Temperature/Humidity/Status)

        /// <summary>
        /// Each job reports a single head, so the stored string is rebuilt: existing readings are
        /// kept, missing positions become -1, and this head's value replaces its own slot. Example
        /// with 3 heads, stored "35,36" and head 3 reporting 40: the array becomes 35,36,-1 and
        /// then 35,36,40. Values are written without decimals.
        /// </summary>
        private void GetHeadTemperatureJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetHeadTemperatureJob_JobCompletedEvent))
            {
                int headIndex = (int)job.Input;

                // The head temperature information is a string of format (Temp_H1, Temp_H2, Temp_H3, ..., Temp_Hn
                //  n is # of Heads
                //
                // We have to parse it before we can update the head's temperature
                string headTemperature = _printerInfo.GetProperty(PROP_HEAD_TEMPERATURE, string.Empty);
                float[] tempTemperature = GeneralUtility.DelimitedStringToFloatArray(headTemperature, ",", -1);
                float[] newTemperature = new float[_connectedHeadCount];
                for (int i = 0; i < newTemperature.Length; i++)
                {
                    if (tempTemperature != null && i < tempTemperature.Length)
                        newTemperature[i] = tempTemperature[i];
                    else
                        newTemperature[i] = -1;
                }

                // A head number past the current head count is dropped, for example when the count
                // has shrunk since the job was queued.
                if (headIndex - 1 < newTemperature.Length)
                    newTemperature[headIndex - 1] = (int)job.Output;

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < newTemperature.Length; i++)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append(newTemperature[i].ToString("0"));
                }
                _printerInfo.SetProperty(PROP_HEAD_TEMPERATURE, sb.ToString());

                // The alarm data derives the high-temperature state from the same combined string.
                _alarmData.SetHeadTemperatureHighData(_printer, sb.ToString());
                NotifyStatusDataChanged(UIUpdateFlagEnum.AlarmData | UIUpdateFlagEnum.HeadTemperature);
            }
        }
        #endregion


        private void GetAlarmData_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, GetAlarmData_JobCompletedEvent))
            {
                // The raw alarm text is handed to the alarm data together with the printer model.
                _alarmData.SetData(_printer, job.Output as string);

                NotifyStatusDataChanged(UIUpdateFlagEnum.AlarmData);
            }
        }

        #region Message Downloads

        /// <summary>
        /// The job input is the {localFile, remoteFile} array built in
        /// DownloadMessageFileFromPrinter, so index 0 is the local path. The arrays are sized to
        /// the connected head count; if the file can't be read they keep zeros, so every head's jet
        /// count becomes 0 and no head counts as in the message. A change in the number of heads in
        /// the message reloads the preview, because the completion count is compared against that
        /// number.
        /// </summary>
        private void DownloadPrintingMessageJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (ValidateJobResultAndDoJobCleanup(job, DownloadPrintingMessageJob_JobCompletedEvent))
            {
                // This is the local message file name
                string[] param = job.Input as string[];
                string messageFile = param[0];

                string printerId;
                bool repeatMode;
                bool containsUserData;
                MessageModel.PrinterData.RasterModeEnum rasterMode;
                int[] substrateWidths = new int[_connectedHeadCount];
                int[] printheadMargins = new int[_connectedHeadCount];
                int[] printheadJets = new int[_connectedHeadCount];
                List<PropertyList> elementNameList = new List<PropertyList>();

                GetMessageInformation(messageFile, out printerId, out repeatMode, out containsUserData, 
                    out rasterMode, substrateWidths, printheadMargins, printheadJets, null, elementNameList);

                SetPrinterInfo(PROP_LOCAL_MESSAGE_FILE, messageFile);
                SetPrinterInfo(PROP_IS_USERDATA_MESSAGE, containsUserData);
                SetPrinterInfo(PROP_IS_REPEATMODE_MESSAGE, repeatMode);
                // Read before the per-head values are overwritten, so that a change can be
                // detected.
                int oldPrintheadCountInMessage = GetPrintheadCountInMessage();
                for (int i = 0; i < printheadJets.Length; i++)
                {
                    // Every connected head is rewritten, including heads absent from the message,
                    // which get -1 margins and jets.
                    SetPrinterInfo(string.Format(PROP_SUBSTRATEWIDTH_BASE, i + 1), substrateWidths[i]);
                    SetPrinterInfo(string.Format(PROP_PRINTHEADMARGIN_BASE, i + 1), printheadMargins[i]);
                    SetPrinterInfo(string.Format(PROP_PRINTHEADJETS_BASE, i + 1), printheadJets[i]);
                }

                if (oldPrintheadCountInMessage != GetPrintheadCountInMessage())
                {
                    ReloadPrintPreview(true);
                }

                // Refreshes the user-data button and the trigger status, since IsPrinting reads
                // the repeat-mode value just stored.
                NotifyStatusDataChanged(UIUpdateFlagEnum.UserDataButton | UIUpdateFlagEnum.PrintTriggerStatus);
            }
        }
        #endregion


        #region Config Information

        /// <summary>
        /// Preview files are named preview.1, preview.2 and so on in the temp folder, one for each
        /// 1-based head number.
        /// </summary>
        const string PREVIEW_FILENAME_FORMAT = "{0}preview.{1}";

        private string GetPreviewImageFileName(int headIndex)
        {
            return string.Format(PREVIEW_FILENAME_FORMAT, _tempFolder, headIndex + 1);
        }

        private string[] GetPreviewImageFileNames()
        {
            string[] array = new string[_connectedHeadCount];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = GetPreviewImageFileName(i);
            }

            return array;
        }

        /// <summary>
        /// A head is in the message when its stored jet count is positive; heads out of range, or
        /// never set (-1), are not.
        /// </summary>
        private bool IsPrintheadInMessage(int index)
        {
            if (index < 0 || index >= _connectedHeadCount)
                return false;
            int jetWidth = _printerInfo.GetIntProperty(string.Format(PROP_PRINTHEADJETS_BASE, index + 1), -1);
            return (jetWidth > 0);
        }

        /// <summary>
        /// Counts the connected heads that IsPrintheadInMessage accepts; the result is 0 before any
        /// message has been read.
        /// </summary>
        private int GetPrintheadCountInMessage()
        {
            int count = 0;
            for (int i = 0; i < _connectedHeadCount; i++)
            {
                if (IsPrintheadInMessage(i))
                    count++;
            }
            return count;
        }

        /// <param name="printheadMargins">Left margin of each printhead; if null, do not return</param>
        public bool GetMessageInformation(string messageFile, out string printerId, out bool repeatMode, out bool containsUserData,
            out MessageModel.PrinterData.RasterModeEnum rasterMode, int[] substrateWidths, int[] printheadMargins, int[] printheadJets, IList<PropertyList> userDataList, IList<PropertyList> elementNameList)
        {
            // Margins and jets are reset to -1 here, but substrateWidths isn't reset, so the
            // caller's initial values stay for heads without valid data. A head element is applied
            // only when its Id is numeric, its substrate width is positive and its margins add up
            // to less than the width. Example: width 1000 with margins 100 and 200 is applied;
            // margins 600 and 500 are skipped. When the file can't be read, it returns false
            // without touching the arrays.
            repeatMode = false;
            rasterMode = MessageModel.PrinterData.RasterModeEnum.None;
            PropertyList masterPrintData = new PropertyList();
            List<PropertyList> printheads = new List<PropertyList>();
            if (MessageModel.QuickGetMessageInformation(messageFile, out printerId, out containsUserData, masterPrintData, printheads, userDataList, elementNameList))
            {
                repeatMode = masterPrintData.GetBoolProperty("Repeat Mode", false);
                string rasterModeStr = masterPrintData.GetProperty("Raster Mode", string.Empty);
                if (!string.IsNullOrWhiteSpace(rasterModeStr))
                {
                    // The match ignores case; an unrecognized name makes TryParse return false and
                    // set rasterMode to default(RasterModeEnum).
                    Enum.TryParse(rasterModeStr, true, out rasterMode);
                }

                if (printheadMargins != null)
                    for (int i = 0; i < printheadMargins.Length; i++) printheadMargins[i] = -1;
                if (printheadJets != null)
                    for (int i = 0; i < printheadJets.Length; i++) printheadJets[i] = -1;

                foreach (var element in printheads)
                {
                    int substrateWidth = element.GetIntProperty("Substrate Jet Width", 0);
                    int marginLeft = element.GetIntProperty("Element Left Margin", 0);
                    int marginRight = element.GetIntProperty("Element Right Margin", 0);
                    int jets = element.GetIntProperty("@jets", 0);
                    int headIndex = 0;
                    // Element Ids are 1-based head numbers, and each array is written only when
                    // the index fits its length.
                    if (int.TryParse(element.Id, out headIndex) && substrateWidth > 0 && marginLeft + marginRight < substrateWidth && 
                        (substrateWidths != null || printheadMargins != null || printheadJets != null))
                    {
                        if(substrateWidths != null && headIndex - 1 < substrateWidths.Length)
                        {
                            substrateWidths[headIndex - 1] = substrateWidth;
                        }

                        if (printheadMargins != null && headIndex - 1 < printheadMargins.Length)
                        {
                            printheadMargins[headIndex - 1] = marginLeft;
                        }

                        if (printheadJets != null && headIndex - 1 < printheadJets.Length)
                        {
                            printheadJets[headIndex - 1] = jets;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handlers combine these bits. All sets every bit of a positive int, so it covers any
        /// combination of the named flags.
        /// </summary>
        [Flags]
        public enum UIUpdateFlagEnum
        {
            All = 0x7FFFFFFF,
            None = 0,

            PrinterTime = 0x1,
            PrintingMessage = 0x2,
            ProductionCounter = 0x4,
            InkLevels = 0x8,

            CurrentPrintingInMessageList = 0x10,  // State flag

            UserDataButton = 0x20, // State flag

            PrintTriggerStatus = 0x40,

            PrintPreview = 0x80,
            NetIFType = 0x100,

            PrinterSN = 0x200,
            AlarmData = 0x400,

            HeadTemperature = 0x800,

            NeedConfirmOnFixAlarm = 0x1000,
            PrinterOperatorMode = 0x2000,

            SpitMode = 0x4000
        }

        #endregion

        #endregion
    }
}
