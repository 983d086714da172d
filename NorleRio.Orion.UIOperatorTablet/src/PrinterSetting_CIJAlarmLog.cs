/*
 * Shows a printer's alarm log in a list and lets the operator refresh, export or clear it. A
 * refresh queues two printer jobs in this order: one reads the filter time left into
 * _filterCycleHoursLeft, and one copies the remote log file into a local cache path. When the
 * download job succeeds, LoadAlarmLogData parses each cached line into typed entries and lists
 * them red or dark red by severity. It adds a filter-timer row when 400 or fewer hours remain. The
 * parent form stays disabled from queuing a job until its completion handler runs on the UI
 * thread. Clearing backs up the cached file, asks the printer to clear its log, then empties the
 * cache and raises AlarmLogClearedHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Security;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using PrinterJob = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
using PrinterJobTypeEnum = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum;
using PropertyList = NorleRio.Orion.Utility.PropertyList;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_CIJAlarmLog : PrinterSettingPanelBaseForm
    {
        #region Declaration

        /// <summary>
        /// Serves both as the path sent to the printer for download and clear and as the name the
        /// storage agent maps to the local cached copy.
        /// </summary>
        private const string REMOTE_LOG_FILE = "/alarmdata.log";

        /// <summary>
        /// One alarm entry from a log line: its type, and the raw text after "=" (empty when the
        /// line had none). The value is appended to the type name to look up display text.
        /// </summary>
        private class CIJAlarmLogStruct
        {
            public CIJAlarmLogEnum LogType;
            public string Value;
        }

        /// <summary>
        /// Member names are matched case-insensitively against the type tokens in log lines, and
        /// tokens that match nothing are dropped. ToString() of each member also prefixes the
        /// protocol's text lookup keys, so renaming a member changes which text is found.
        /// </summary>
        private enum CIJAlarmLogEnum
        {
            Pressure = 0,
            ElecTempHigh,
            AirTempHigh,
            AirTempLow,
            Speed,
            PrintheadCover,
            Gutter,
            ViscoMeter,
            InkLevelLow,
            SolventLevelLow,
            MixLevelOverflow,
            MixLevelLow,
            HighVoltageLeak,
            Heater,
            ChipInk,
            ChipSolvent,
            ChipFilter,
            Filter,
            MixTankElectrical,
            USB,
            InkSystemFault,
            Network,
            ImproperShutOff,
            AlarmStopJetting,
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.ListView logListView;
        private System.Windows.Forms.ColumnHeader TypeColumn;
        private System.Windows.Forms.ColumnHeader DatetimeColumn;
        private System.Windows.Forms.ColumnHeader DescColumn;
        /// <summary>
        /// Holds the "error" and "warning" keys that LoadAlarmLogData assigns to rows by severity.
        /// </summary>
        private System.Windows.Forms.ImageList logImageList;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel titleTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button exportButton;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJAlarmLog));
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.refreshButton = new System.Windows.Forms.Button();
            this.logListView = new System.Windows.Forms.ListView();
            this.TypeColumn = new System.Windows.Forms.ColumnHeader();
            this.DatetimeColumn = new System.Windows.Forms.ColumnHeader();
            this.DescColumn = new System.Windows.Forms.ColumnHeader();
            this.logImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.titleTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.clearButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.mainTableLayoutPanel.SuspendLayout();
            this.titleTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cijalarmlog;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // refreshButton
            // 
            resources.ApplyResources(this.refreshButton, "refreshButton");
            this.refreshButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // logListView
            // 
            this.logListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TypeColumn,
            this.DatetimeColumn,
            this.DescColumn});
            resources.ApplyResources(this.logListView, "logListView");
            this.logListView.FullRowSelect = true;
            this.logListView.GridLines = true;
            this.logListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.logListView.Name = "logListView";
            this.logListView.SmallImageList = this.logImageList;
            this.logListView.UseCompatibleStateImageBehavior = false;
            this.logListView.View = System.Windows.Forms.View.Details;
            // 
            // TypeColumn
            // 
            resources.ApplyResources(this.TypeColumn, "TypeColumn");
            // 
            // DatetimeColumn
            // 
            resources.ApplyResources(this.DatetimeColumn, "DatetimeColumn");
            // 
            // DescColumn
            // 
            resources.ApplyResources(this.DescColumn, "DescColumn");
            // 
            // logImageList
            // 
            this.logImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("logImageList.ImageStream")));
            this.logImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.logImageList.Images.SetKeyName(0, "error");
            this.logImageList.Images.SetKeyName(1, "error3d.png");
            this.logImageList.Images.SetKeyName(2, "warning");
            this.logImageList.Images.SetKeyName(3, "warning3d.png");
            this.logImageList.Images.SetKeyName(4, "warning-blue.png");
            this.logImageList.Images.SetKeyName(5, "warning-thin.png");
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.logListView, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.titleTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.SizeChanged += new System.EventHandler(this.mainTableLayoutPanel_SizeChanged);
            // 
            // titleTableLayoutPanel
            // 
            resources.ApplyResources(this.titleTableLayoutPanel, "titleTableLayoutPanel");
            this.titleTableLayoutPanel.Controls.Add(this.titlePictureBox, 0, 0);
            this.titleTableLayoutPanel.Controls.Add(this.titleLabel, 1, 0);
            this.titleTableLayoutPanel.Name = "titleTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.clearButton, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.exportButton, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.closeButton, 4, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.refreshButton, 3, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // clearButton
            // 
            resources.ApplyResources(this.clearButton, "clearButton");
            this.clearButton.Name = "clearButton";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // PrinterSetting_CIJAlarmLog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "PrinterSetting_CIJAlarmLog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrinterSetting_CIJAlarmLog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.titleTableLayoutPanel.ResumeLayout(false);
            this.titleTableLayoutPanel.PerformLayout();
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor

        public PrinterSetting_CIJAlarmLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The stored property list supplies PrinterTimeOffset when the filter-timer row is
        /// stamped.
        /// </summary>
        public PrinterSetting_CIJAlarmLog(PropertyList printerInfo)
            : this()
        {
            _printerInfo = printerInfo;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised with null EventArgs, and only after a clear job succeeds.
        /// </summary>
        public event EventHandler AlarmLogClearedHandler;

        /// <summary>
        /// The clear button is shown only when the DeleteLog user feature is enabled. The list is
        /// then filled from whatever cached file exists at this point.
        /// </summary>
        private void PrinterSetting_CIJAlarmLog_Load(object sender, EventArgs e)
        {
            clearButton.Visible = Host.IsUserFeatureEnabled(UserFeatureEnum.DeleteLog);

            UpdateUI();
        }

        /// <summary>
        /// Columns are refitted only while the list is visible.
        /// </summary>
        private void mainTableLayoutPanel_SizeChanged(object sender, EventArgs e)
        {
            if (logListView.Visible)
            {
                GeneralUtility.AutoResizeListViewColumns(logListView, 2);
            }
        }

        /// <summary>
        /// The proposed name has the form "&lt;serial&gt;_&lt;yyyyMMddHH&gt;.log". It is built once
        /// and kept in _logFilename, so later exports in the same session propose the same name. A
        /// cancelled dialog returns an empty path and nothing is written.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_logFilename))
            {
                _logFilename = string.Format("{0}_{1}.log", _printer.SerialNo, DateTime.Now.ToString("yyyyMMddHH"));
            }

            string saveAsFileFilter = ThisUtils.GetResourceString("OPERATOR_INFO_ALARMLOGFILEFILTER");
            string logFile = FileIOUtility.SaveAsFileDialog(this, saveAsFileFilter, null, _logFilename);
            if (!string.IsNullOrEmpty(logFile))
            {
                ExportAlarmLog(logFile);
            }
        }

        /// <summary>
        /// After confirmation, the cached file is copied only if the list has rows. The clear job
        /// is sent whether or not that copy worked, because the result of TrySafeCopyFile is
        /// ignored.
        /// </summary>
        private void clearButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_WARNING_CLEARLOG")))
            {
                #region Back up the log before clearing
                if (logListView.Items.Count > 0)
                {
                    string sourceFile = GetAlarmLogDataFile();
                    // The backup goes in the same folder: the base name, then "-" and a
                    // yyMMddHHmmss stamp, then the original extension.
                    string destFile = FileIOUtility.GetPathNameFromFullPath(sourceFile) + FileIOUtility.GetFileNameWithoutExtensionFromFullPath(sourceFile) + "-" + DateTime.Now.ToString("yyMMddHHmmss") + FileIOUtility.GetFileExtensionName(sourceFile);
                    FileIOUtility.TrySafeCopyFile(sourceFile, destFile);
                }
                #endregion

                ClearAlarmDataLog();
            }
        }

        /// <summary>
        /// Queues the same two jobs the host gets from PrepareRetrieveDataJobList.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            DownloadAlarmDataLogFile();
        }

        /// <summary>
        /// The hosting form must implement IPrinterSettingParent, or the cast throws.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            ((IPrinterSettingParent)ParentForm).NotifyToClose();
        }
        #endregion

        #region PrinterSettingPanelBaseForm Overrides

        /// <summary>
        /// Any previously cached log is deleted here, so LoadAlarmLogData finds a file only after a
        /// new download writes one.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("Resizable", true);
            props.SetProperty("NoButton", true);

            closeButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");

            FileIOUtility.TryDeleteFile(GetAlarmLogDataFile());
        }

        /// <summary>
        /// Hands the host the same filter-time and download jobs that the refresh button queues.
        /// </summary>
        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            return GenerateDownloadAlarmLogDataJobList();
        }

        /// <summary>
        /// The panel has no editable settings to collect, and it returns true.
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
                if ((control != null) && control.CanFocus)
                {
                    control.Focus();
                }

                if (prompt && (!string.IsNullOrEmpty(ex.Message)))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
            return true;
        }

        #endregion

        #region Job Completed Event Handlers


        #region Get Chip info

        /// <summary>
        /// Starts at int.MaxValue, which is above the 400-hour threshold, so no filter row appears
        /// until the chip job reports. The handler sets -1 first. If the job fails, -1 stays,
        /// passes the threshold and then produces an empty string, so no row is added. If the job
        /// succeeds but CycleTime_F is absent, the value goes back to int.MaxValue.
        /// </summary>
        private long _filterCycleHoursLeft = int.MaxValue;

        /// <summary>
        /// Re-invokes itself on the UI thread before touching state, and detaches from the job so
        /// one job fires this handler once. The job output is a parameter string parsed into
        /// properties.
        /// </summary>
        private void GetChipInfo_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetChipInfo_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            _filterCycleHoursLeft = -1;

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= GetChipInfo_JobCompletedEvent;

                if (job.Succeeded)
                {
                    string outputString = job.Output as string;

                    PropertyList AttributeList = TcpProtocolBase.ParseParamsString(outputString);

                    _filterCycleHoursLeft = AttributeList.GetLongProperty("CycleTime_F", int.MaxValue);
                }
            }
        }
        #endregion


        #region Download AlarmDataLog File

        /// <summary>
        /// The parent form is re-enabled whether the download succeeded or not. The list is
        /// reloaded only on success, and that reload also picks up any filter time stored by the
        /// earlier job.
        /// </summary>
        private void DownloadAlarmDataLogFile_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(DownloadAlarmDataLogFile_JobCompletedEvent), new object[] { sender, e });
                return;
            }
            ParentForm.Enabled = true;

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= DownloadAlarmDataLogFile_JobCompletedEvent;

                if (job.Succeeded)
                {
                    UpdateUI();
                }
            }
        }
        #endregion


        #region Clear AlarmDataLog File

        /// <summary>
        /// On failure the list and the cached file are left as they were. On success the cache is
        /// deleted, the rows are removed, listeners are told, and the export and clear buttons are
        /// disabled by UpdateUIStatus.
        /// </summary>
        private void ClearAlarmDataLog_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ClearAlarmDataLog_JobCompletedEvent), new object[] { sender, e });
                return;
            }
            ParentForm.Enabled = true;

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= ClearAlarmDataLog_JobCompletedEvent;

                if (job.Succeeded)
                {
                    string localFile = GetAlarmLogDataFile();
                    FileIOUtility.TryDeleteFile(localFile);

                    logListView.Items.Clear();
                    if (AlarmLogClearedHandler != null)
                    {
                        AlarmLogClearedHandler(this, null);
                    }
                    UpdateUIStatus();
                }
            }
        }
        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// The filter-time job is added first, so its handler can set _filterCycleHoursLeft ahead
        /// of the download handler that calls UpdateUI. Each job carries its own completion
        /// handler.
        /// </summary>
        private IList<PrinterJob> GenerateDownloadAlarmLogDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob tempJob;

            tempJob = new PrinterJob(PrinterJobTypeEnum.GetFilterTimeLeft, null);
            tempJob.JobCompletedEvent += GetChipInfo_JobCompletedEvent;
            jobList.Add(tempJob);

            string localFile = GetAlarmLogDataFile();
            string remoteFile = REMOTE_LOG_FILE;
            object[] parms = new object[3] { localFile, remoteFile, false };
            tempJob = new PrinterJob(PrinterJobTypeEnum.RetrieveFileFromPrinter, parms);
            tempJob.JobCompletedEvent += DownloadAlarmDataLogFile_JobCompletedEvent;
            jobList.Add(tempJob);

            return jobList;
        }

        /// <summary>
        /// Disables the parent form until DownloadAlarmDataLogFile_JobCompletedEvent re-enables it,
        /// then queues the jobs and starts execution.
        /// </summary>
        private void DownloadAlarmDataLogFile()
        {
            ParentForm.Enabled = false;

            IList<PrinterJob> jobList = GenerateDownloadAlarmLogDataJobList();
            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        /// <summary>
        /// Sends one job that carries the remote log path. The parent form stays disabled until
        /// ClearAlarmDataLog_JobCompletedEvent runs.
        /// </summary>
        private void ClearAlarmDataLog()
        {
            ParentForm.Enabled = false;

            #region Clear AlarmDataLog file
            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob tempJob;

            string remoteFile = REMOTE_LOG_FILE;
            tempJob = new PrinterJob(PrinterJobTypeEnum.ClearAlarmDataLog, remoteFile);
            tempJob.JobCompletedEvent += ClearAlarmDataLog_JobCompletedEvent;
            jobList.Add(tempJob);

            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
            #endregion
        }

        /// <summary>
        /// Update the UI
        /// </summary>
        private void UpdateUI()
        {
            LoadAlarmLogData();
            UpdateUIStatus();
        }

        /// <summary>
        /// Export and clear are allowed only when at least one row is listed.
        /// </summary>
        private void UpdateUIStatus()
        {
            exportButton.Enabled = logListView.Items.Count > 0;
            clearButton.Enabled = logListView.Items.Count > 0;
        }

        /// <summary>
        /// Shows the Log data on the list view
        /// </summary>
        private void LoadAlarmLogData()
        {
            // Rows are cleared before BeginUpdate, so a missing file leaves an empty list.
            logListView.Items.Clear();
            logListView.BeginUpdate();

            try
            {
                string localFile = GetAlarmLogDataFile();
                if (File.Exists(localFile))
                {
                    // Ends up holding the last entry parsed from the file. The filter-timer row is
                    // compared with it so an identical trailing ChipFilter entry is not added
                    // twice.
                    CIJAlarmLogStruct cijAlarmLog = null;
                    using (StreamReader sr = new StreamReader(localFile))
                    {
                        string oneLine;
                        DateTime logTime;
                        CIJAlarmLogStruct[] cijAlarmLogs = null;

                        while (!sr.EndOfStream)
                        {
                            oneLine = sr.ReadLine();

                            // A line with no recognised entries returns null and adds no rows.
                            cijAlarmLogs = ParseLogData(oneLine, out logTime);
                            if (cijAlarmLogs != null && cijAlarmLogs.Length > 0)
                            {
                                for (int i = 0; i < cijAlarmLogs.Length; i++)
                                {
                                    cijAlarmLog = cijAlarmLogs[i];
                                    // Each row is inserted at the top, so later lines appear above
                                    // earlier ones. A line with three entries gives three rows
                                    // with the same timestamp, and its last entry is on top.
                                    ListViewItem lvi = logListView.Items.Insert(0, string.Empty);
                                    // If the timestamp could not be parsed, the row shows
                                    // DateTime.MinValue in this format.
                                    lvi.SubItems.Add(logTime.ToString("yyyy-MM-dd HH:mm:ss"));
                                    lvi.SubItems.Add(GetAlarmLogString(cijAlarmLogs[i]));

                                    if (IsCriticalErrorAlarmLog(cijAlarmLogs[i]))
                                    {
                                        lvi.ImageKey = "error";
                                        lvi.ForeColor = Color.Red;
                                    }
                                    else
                                    {
                                        lvi.ImageKey = "warning";
                                        lvi.ForeColor = Color.DarkRed;
                                    }
                                }
                            }
                        }
                        sr.Close();
                    }

                    // update filter timer time
                    if (_filterCycleHoursLeft <= 400)
                    {
                        // adjust datatime with printer offset
                        double printerTimeOffset = _printerInfo.GetDoubleProperty("PrinterTimeOffset", 0);
                        // The row is stamped with local time shifted by PrinterTimeOffset seconds,
                        // which defaults to 0. For example, an offset of -60 shows a time one
                        // minute earlier.
                        DateTime t2 = DateTime.Now.AddSeconds(printerTimeOffset);

                        CIJAlarmLogStruct tempCIJAlarmLog = new CIJAlarmLogStruct();
                        string tempAlarmLog = GenerateAlarmLogStringForFilterCycleTime(_filterCycleHoursLeft, out tempCIJAlarmLog);
                        if (!string.IsNullOrEmpty(tempAlarmLog))
                        {
                            // Adds the row unless the file's last entry has the same type and
                            // value. For example, a file ending in "ChipFilter=120" with 120 hours
                            // left adds nothing.
                            if (cijAlarmLog == null || cijAlarmLog.LogType != tempCIJAlarmLog.LogType || cijAlarmLog.Value != tempCIJAlarmLog.Value)
                            {
                                ListViewItem lvi = logListView.Items.Insert(0, string.Empty);
                                lvi.SubItems.Add(t2.ToString("yyyy-MM-dd HH:mm:ss"));
                                lvi.SubItems.Add(tempAlarmLog);

                                if (IsCriticalErrorAlarmLog(tempCIJAlarmLog))
                                {
                                    lvi.ImageKey = "error";
                                    lvi.ForeColor = Color.Red;
                                }
                                else
                                {
                                    lvi.ImageKey = "warning";
                                    lvi.ForeColor = Color.DarkRed;
                                }
                            }
                        }
                    }

                    // Columns are refitted only when a cached file was found.
                    GeneralUtility.AutoResizeListViewColumns(logListView, 2);
                }
            }
            catch { }
            finally
            {
                // Runs even if reading or parsing throws, so the list is never left in update
                // mode. Rows added before the error stay.
                logListView.EndUpdate();
            }
        }

        /// <summary>
        /// Overwrites the target file as UTF-16 text, with one line per row in the order shown (top
        /// first): "[time]&lt;tab&gt;description". The empty type column is not written. Any error
        /// is shown with the file name and the exception message.
        /// </summary>
        private void ExportAlarmLog(string fileName)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Unicode))
                {
                    StringBuilder exportString = new StringBuilder();

                    foreach (ListViewItem lvi in logListView.Items)
                    {
                        exportString.Clear();

                        exportString.Append(string.Format("[{0}]\t{1}", lvi.SubItems[1].Text, lvi.SubItems[2].Text));
                        sw.WriteLine(exportString.ToString());
                    }

                    sw.Flush();
                    sw.Close();
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("OPERATOR_INFO_ALARMLOGEXPORTED", fileName));
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_ALARMLOGEXPORT", fileName, ex.Message));
                return;
            }
        }

        /// <summary>
        /// The storage agent resolves the local path from the printer id and the remote file name.
        /// </summary>
        string GetAlarmLogDataFile()
        {
            return Host.PrintNodeStorageAgentInstance.GetPrinterFile(_printer.Id, REMOTE_LOG_FILE);
        }

        /// <summary>
        /// More than zero hours: the "ChipFilterTIMER" text is used as a format string with the
        /// hours as {0}, so 120 fills in "120". Exactly zero: Value becomes "1000" and the lookup
        /// key is "ChipFilter1000", falling back to "ChipFilter". Negative: returns an empty string
        /// and no row is added. The Value set here is what the duplicate check compares.
        /// </summary>
        private string GenerateAlarmLogStringForFilterCycleTime(double hours, out CIJAlarmLogStruct cijAlarmLog)
        {
            cijAlarmLog = new CIJAlarmLogStruct();

            cijAlarmLog.LogType = CIJAlarmLogEnum.ChipFilter;
            cijAlarmLog.Value = hours.ToString();

            if (hours > 0)
            {
                string matchedTimerLog = _printer.PrinterConnection.TcpConnection.Protocol.GetAlarmLogString(CIJAlarmLogEnum.ChipFilter.ToString() + "TIMER");
                return string.Format(matchedTimerLog, hours);
            }
            else if (hours == 0)
            {
                cijAlarmLog.Value = "1000";     // hack
                return GetAlarmLogString(cijAlarmLog);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// First tries the type name joined with the value, for example Pressure with "2" gives
        /// "Pressure2". If that lookup returns null or empty, it tries the bare type name
        /// "Pressure".
        /// </summary>
        private string GetAlarmLogString(CIJAlarmLogStruct log)
        {
            string alarmLog = _printer.PrinterConnection.TcpConnection.Protocol.GetAlarmLogString(log.LogType.ToString() + log.Value);
            if (string.IsNullOrEmpty(alarmLog))
                alarmLog = _printer.PrinterConnection.TcpConnection.Protocol.GetAlarmLogString(log.LogType.ToString());
            return alarmLog;
        }

        /// <summary>
        /// Tab and comma both split the line. The first part must match "yyyy-MM-dd HH:mm:ss"
        /// exactly, or logTime stays DateTime.MinValue. Each later part is "type=value", split at
        /// the first "=", or a bare "type" with an empty value. For example,
        /// "&lt;time&gt;&lt;tab&gt;Pressure=2,USB" yields Pressure/"2" and USB/"". Enum.TryParse
        /// also accepts numeric tokens. Returns null for an empty line or when no part matches.
        /// </summary>
        private CIJAlarmLogStruct[] ParseLogData(string oneLine, out DateTime logTime)
        {
            logTime = DateTime.MinValue;

            string timeString = string.Empty;
            if (!string.IsNullOrEmpty(oneLine))
            {
                // date_time\talarm_type=value
                char[] delimiterTimeChars = new char[2] { '\t', ',' };

                string[] parts = oneLine.Split(delimiterTimeChars);
                if (parts.Length > 0)
                {
                    timeString = parts[0].Trim();
                    DateTime.TryParseExact(timeString, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out logTime);

                    List<CIJAlarmLogStruct> tempLogsList = new List<CIJAlarmLogStruct>();
                    for (int i = 1; i < parts.Length; i++)
                    {
                        int index = parts[i].IndexOf("=");
                        string tempType, tempValue;
                        if (index >= 0)
                        {
                            tempType = parts[i].Substring(0, index).Trim();
                            tempValue = parts[i].Substring(index + 1).Trim();
                        }
                        else
                        {
                            tempType = parts[i].Trim();
                            tempValue = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(tempType))
                        {
                            CIJAlarmLogEnum logType;
                            if (Enum.TryParse<CIJAlarmLogEnum>(tempType, true, out logType))
                            {
                                CIJAlarmLogStruct log = new CIJAlarmLogStruct();

                                log.LogType = logType;
                                log.Value = tempValue;
                                tempLogsList.Add(log);
                            }
                        }
                    }
                    if (tempLogsList.Count > 0)
                    {
                        return tempLogsList.ToArray();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// These six types are treated as warnings (dark red). Every other type is critical (red,
        /// error icon).
        /// </summary>
        private bool IsCriticalErrorAlarmLog(CIJAlarmLogStruct log)
        {
            if (log.LogType == CIJAlarmLogEnum.PrintheadCover || log.LogType == CIJAlarmLogEnum.InkLevelLow || log.LogType == CIJAlarmLogEnum.SolventLevelLow ||
                log.LogType == CIJAlarmLogEnum.Network || log.LogType == CIJAlarmLogEnum.USB || log.LogType == CIJAlarmLogEnum.ViscoMeter)
                return false;

            return true;
        }

        /// <summary>
        /// The export name proposed by exportButton_Click, kept for later exports in the same
        /// session.
        /// </summary>
        private string _logFilename = string.Empty;

        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        private PropertyList _printerInfo = null;
        #endregion
    }
}
