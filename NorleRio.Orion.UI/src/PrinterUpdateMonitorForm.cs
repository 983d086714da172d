/*
 * Runs and monitors a printer update from a modal dialog. CheckUpdateAndInitialize compares the
 * printer's installed versions with one or two update packages, lists what would change and asks
 * the user to confirm. It then calls Initialize, which builds a single task of printer jobs kept
 * in per-group lists: create the update folder, upload and apply software, upload and apply the
 * ink system config, then reset or power-cycle and reconnect. When the form is shown it subscribes
 * to every job's start and completion events, fills a tree grid with one row per job, and hands
 * the unfinished jobs to the printer connection. Progress and completion reports arrive through
 * the IProgressMonitor methods, are marshalled to the UI thread, and drive per-row progress bars,
 * the overall counter and, on failure, cancellation of the affected groups. When every submitted
 * job has finished, Retry appears if any group failed, and GetUpdateResult summarises the groups
 * that succeeded.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Acts as the IProgressMonitor for its own jobs, so the job runner reads the cancel, pause and
    /// ready flags from here. The per-group job lists let results be judged per group and let a
    /// failed group be rerun as a whole.
    /// </summary>
    public class PrinterUpdateMonitorForm : OrionFormBase, IProgressMonitor
    {
        /// <summary>
        /// Task built by one of the Initialize methods; its Jobs list feeds the grid and
        /// StartPrinterTasks, and RemoveSuccessJobs trims it before a retry. While it is null, the
        /// Shown handler does nothing.
        /// </summary>
        private PrinterConnectionModel.PrinterTaskItem _printerTask;

        /// <summary>
        /// Format string copied from percentLabel's designer text in the Load handler and filled
        /// with the percent as {0}. Load runs before Shown, so it is set before StartPrinterTasks
        /// first uses it.
        /// </summary>
        protected string _progressMonitorPercentMacro;

        /// <summary>
        /// Pen for the outline of each progress cell and a gradient bitmap stretched inside it.
        /// Both are created in InitializeGrid and released in Dispose.
        /// </summary>
        private Pen _progressBarBorderPen;
        private Bitmap _progresBarBitmap;

        /// <summary>
        /// Cleared while jobs run so FormClosing cancels every close attempt, and set again when
        /// the finished count reaches the total. It starts true, so a form with no task can close
        /// normally.
        /// </summary>
        private bool _okToClose = true;

        /// <summary>
        /// Denominator and numerator of the overall progress. Both are reset by StartPrinterTasks,
        /// so after a retry they count only the jobs submitted in that run.
        /// </summary>
        private int _totalJobs = 0;   
        private int _totalJobsFinished = 0;
        /// <summary>
        /// Maps a job's JobId to its grid row. LoadData rebuilds it whenever the rows are rebuilt.
        /// </summary>
        private Dictionary<int, int> _jobIdUIDataMapping = new Dictionary<int, int>();

        /// <summary>
        /// First job of every task. If it fails, every group is cancelled, and on retry every group
        /// is reset.
        /// </summary>
        private PrinterConnectionModel.PrinterJob _createUpdateDirectoryJob = null;
        /// <summary>
        /// Filled only by Initialize_Obsolete. With the other Initialize methods this list stays
        /// empty, and the status methods then treat the group as not attempted.
        /// </summary>
        private List<PrinterConnectionModel.PrinterJob> _fpgaUpdateJobs = new List<PrinterConnectionModel.PrinterJob>();
        /// <summary>
        /// Software group: upload, start, wait. Its last job's result decides whether the software
        /// counts as updated.
        /// </summary>
        private List<PrinterConnectionModel.PrinterJob> _swUpdateJobs = new List<PrinterConnectionModel.PrinterJob>();
        /// <summary>
        /// Ink system config group: the upload, plus an apply job when no reboot follows.
        /// </summary>
        private List<PrinterConnectionModel.PrinterJob> _inkUpdateJobs = new List<PrinterConnectionModel.PrinterJob>();
        /// <summary>
        /// Printhead software group, filled only by Initialize_Obsolete. Unlike the other groups,
        /// every job in it is checked, not just the last one.
        /// </summary>
        private List<PrinterConnectionModel.PrinterJob> _phswUpdateJobs = new List<PrinterConnectionModel.PrinterJob>();
        /// <summary>
        /// Ends the task: a reset or power-cycle job followed by a reconnect job. The reconnect
        /// result decides overall success whenever this list is non-empty.
        /// </summary>
        private List<PrinterConnectionModel.PrinterJob> _resetJobs = new List<PrinterConnectionModel.PrinterJob>();

        /// <summary>
        /// Printer and packages stored by Initialize so that GetUpdateResult can re-read the
        /// version strings after the dialog closes.
        /// </summary>
        private PrinterModel _printer = null;
        private ProductItemVersionDataModel _printerUpdateVersionData = null;
        private ProductItemVersionDataModel _inkSystemUpdateVersionData = null;
        /// <summary>
        /// Ink config version worked out by CheckUpdateAndInitialize, possibly specific to this
        /// printer. It stays empty when Initialize is called directly, and GetUpdateResult then
        /// leaves out the ink line.
        /// </summary>
        private string _printerUpdteInkSystemVersion = string.Empty;



        /// <summary>
        /// Read by the job runner through IsCanceled, IsPaused and IsReady. Ready is set in Shown.
        /// Paused is set when a ResetPrinter job starts and cleared by ConfirmOnResetPrinter.
        /// </summary>
        protected bool _progressMonitorCanceled = false;
        protected bool _progressMonitorIsReady = false;
        protected bool _progressMonitorPaused = false;

        private System.ComponentModel.IContainer components = null;

        public PrinterUpdateMonitorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true only when the user confirmed and Initialize built a task. It returns false
        /// with a warning for nothing to update or an Orion version that is too old, and silently
        /// when the user declines or no package is usable. An update is chosen per part: when
        /// allowDowngrade is true, or when the package version compares greater than the printer's.
        /// </summary>
        public bool CheckUpdateAndInitialize(
            IWin32Window parentWnd,
            PrinterModel printer,
            ProductItemVersionDataModel printerUpdateVersionData,
            ProductItemVersionDataModel inkSystemUpdateVersionData,
            bool allowDowngrade)
        {
            // No package at all, so nothing can be updated.
            if (printerUpdateVersionData == null && inkSystemUpdateVersionData == null)
                return false;

            // Both packages were given but neither file is on disk. If only one package is given
            // and its file is missing, the checks continue.
            if (printerUpdateVersionData != null && 
                !printerUpdateVersionData.LocalFilenameExists && 
                inkSystemUpdateVersionData != null &&
                !inkSystemUpdateVersionData.LocalFilenameExists)
                return false;


            // Printheads[0] must exist. The first printhead's type picks which firmware version
            // the package reports, through FWVersionFlag.
            PrinterTypeModel printerType = printer.PrinterType;
            PrintheadTypeModel phType = printer.Printheads[0].GetPrintheadType();


            // A missing property reads as "0.0.0", the lowest version the comparisons below can
            // see.
            string currentPrinterSWversion = printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION,
                    "software_version", "0.0.0");
            string currentPrinterFWversion = printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, 
                    "firmware_version", "0.0.0");
            string currentPrintheadSoftwareVersion = printer.GetOldestPrintheadVersion().ToString();
            string currentInkSystemConfigVersion = printer.InkSystemConfigVersion;

            // An unreported printhead version that starts with 0.0.0 is replaced with 999999
            // before it is compared with the package's printhead software version.
            if (currentPrintheadSoftwareVersion.StartsWith("0.0.0"))
                currentPrintheadSoftwareVersion = "999999";

            string firmwareVersion = string.Empty;
            string softwareVersion = string.Empty;
            string printheadSoftwareVersion = string.Empty;
            string inkSystemConfigVersion = string.Empty;

            bool updateFW = false;
            bool updateSW = false;
            bool updatePSW = false;
            bool updateISC = false;


            // A firmware version is only available when the printhead type is known; otherwise it
            // stays empty. The printhead software flag also needs SupportPrintheadSoftwareUpdate
            // on the printer type, even when downgrade is allowed.
            if (printerUpdateVersionData != null)
            {
                firmwareVersion = phType != null ? printerUpdateVersionData.GetFirmwareVersion(phType.FWVersionFlag) : string.Empty;
                softwareVersion = printerUpdateVersionData.SoftwareVersion;
                printheadSoftwareVersion = printerUpdateVersionData.PrintheadSoftwareVersion;

                if (allowDowngrade || GeneralUtility.CompareVersionString(firmwareVersion, currentPrinterFWversion) > 0)
                    updateFW = true;
                if (allowDowngrade || GeneralUtility.CompareVersionString(softwareVersion, currentPrinterSWversion) > 0)
                    updateSW = true;
                if (printerType.SupportPrintheadSoftwareUpdate && 
                    (allowDowngrade || GeneralUtility.CompareVersionString(printheadSoftwareVersion, currentPrintheadSoftwareVersion) > 0))
                    updatePSW = true;
            }

            // The ink package counts only when its local file exists, unlike the printer package,
            // which is evaluated whenever it is non-null.
            if (inkSystemUpdateVersionData != null && inkSystemUpdateVersionData.LocalFilenameExists)
            {
                

                // Starts from the package's own Version. It is replaced with the version specific
                // to this printer when the printer reports an ink system file name. If that lookup
                // throws, an error box is shown and the package Version is kept.
                inkSystemConfigVersion = inkSystemUpdateVersionData.Version;

                try
                {

                    string inkSystemFileName = printer.GetInkSystemFileName();

                
                    if (!string.IsNullOrEmpty(inkSystemFileName))
                    {
                        inkSystemConfigVersion = ProductVersionDataModel.GetInkSystemVersionForPrinter(inkSystemUpdateVersionData.LocalFilename, printer);
                    }
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }


                if (allowDowngrade || GeneralUtility.CompareVersionString(inkSystemConfigVersion, currentInkSystemConfigVersion) > 0)
                    updateISC = true;
            }

            // Saved whether or not the ink config is updated, for GetUpdateResult to report later.
            _printerUpdteInkSystemVersion = inkSystemConfigVersion;
            

            // Builds the bullet list for the confirmation prompt. Every entry is prefixed "* " and
            // separated by "\n".
            if (printerUpdateVersionData != null ||  inkSystemUpdateVersionData != null)
            {
                string str;

                // A printer package that needs a newer Orion stops the whole process before any
                // prompt.
                if (printerUpdateVersionData != null && !printerUpdateVersionData.IsOrionVersionOKToInstall())
                {
                    str = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_ORIONTOOLOW",  printerUpdateVersionData.DependentOrionVersion);
                    GeneralUtility.ShowWarning(parentWnd, str);
                    return false;
                }


                List<int> printheadIndexes = new List<int>();
                StringBuilder sb = new StringBuilder();

                Version v;

                v =  GeneralUtility.ConvertVersionStringToNumbers(softwareVersion);
                // An item is listed only when its flag is set and its version string does not
                // convert to 0.0.0.0. An item flagged for update can therefore still be left out
                // of the list.
                if (updateSW && v.ToString(4) != "0.0.0.0")
                {
                    if (sb.Length > 0)
                        sb.Append("\n");

                    sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_SOFTWAREVERSION",
                        softwareVersion));
                }

                v =  GeneralUtility.ConvertVersionStringToNumbers(firmwareVersion);
                if (updateFW && v.ToString(4) != "0.0.0.0")
                {
                    if (sb.Length > 0)
                        sb.Append("\n");

                    sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_FIRMWAREVERSION",
                        firmwareVersion));
                }


                v =  GeneralUtility.ConvertVersionStringToNumbers(printheadSoftwareVersion);
                if (updatePSW && v.ToString(4) != "0.0.0.0")
                {
                    // Lists each printhead, numbered from 1, whose reported version is older than
                    // the package's. For example, versions {"1.0", "", "2.0"} against "1.5" list
                    // only head 1: the empty entry is skipped and 2.0 is not older. This per-head
                    // test ignores allowDowngrade.
                    string[] sa = printer.PrintheadVersions;
                    for (int i = 0; i < sa.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(sa[i]))
                        {
                            if (GeneralUtility.CompareVersionString(printheadSoftwareVersion, sa[i]) > 0)
                            {
                                if (sb.Length > 0)
                                    sb.Append("\n");

                                sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_PRINTHEADSOFTWAREVERSION",
                                    printheadSoftwareVersion, (i + 1)));
                                printheadIndexes.Add(i+1);
                            }
                        }
                    }
                }


                // The ink line needs a non-empty version as well as the flag.
                if (inkSystemUpdateVersionData != null && !string.IsNullOrEmpty(inkSystemConfigVersion))
                {
                    v =  GeneralUtility.ConvertVersionStringToNumbers(inkSystemConfigVersion);
                    if (updateISC && v.ToString(4) != "0.0.0.0")
                    {
                        if (sb.Length > 0)
                            sb.Append("\n");

                        sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_INKSYSTEMCONFIGVERSION",
                            inkSystemConfigVersion));
                    }
                }



                // Nothing made it into the list, even if some flag was set, so the user is told
                // there is nothing to update.
                if (sb.Length == 0)
                {
                    GeneralUtility.ShowWarning(parentWnd, ThisUtils.GetResourceString("PRINTERCONFIG_INFO_NOTHINGTOUPDATE"));
                    return false;
                }

                // A reboot is needed if either package asks for one. The printer type then decides
                // whether the prompt warns about a power cycle or a reboot.
                bool reboot = false;
                if (printerUpdateVersionData != null)
                    reboot |= printerUpdateVersionData.RebootRequired;
                if (inkSystemUpdateVersionData != null)
                    reboot |= inkSystemUpdateVersionData.RebootRequired;



                string extra = string.Empty;
                if (reboot)
                {
                    if (printer.PrinterType.PowerCycleRequiredOnUpdate)
                        extra = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_APPLYUPDATES_POWERCYCLE");
                    else
                        extra = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_APPLYUPDATES_REBOOT");
                }


                str = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_APPLYUPDATES", sb.ToString(), extra);


                // Declining returns false before any job is built.
                if (!GeneralUtility.YesToPrompt(parentWnd, str, false))
                    return false;


                ProductItemVersionDataModel updateVersionDataFW = null;
                // The printer package is passed on only when at least one of its parts needs
                // updating. The ink package is passed only when its config needs updating.
                if (updateFW || updateSW || updatePSW)
                {
                    updateVersionDataFW = printerUpdateVersionData;
                }

                ProductItemVersionDataModel updateVersionDataISC = updateISC ? inkSystemUpdateVersionData : null;

                // When only one part of the printer package needs updating, the whole package is
                // still passed on, and Initialize uploads its full file.
                if (updateVersionDataFW != null || updateVersionDataISC != null)
                {
                    return Initialize(printer, updateVersionDataFW, updateVersionDataISC);
                }
            }

            return false;
        }



        /// <summary>
        /// Meant to be called after the dialog closes. It returns a reload-config message listing
        /// each group that AnyUpdateSuccessful reports as updated, or an empty string when nothing
        /// succeeded. The firmware and printhead lines depend on lists that only
        /// Initialize_Obsolete fills.
        /// </summary>
        public string GetUpdateResult()
        {
            bool fpgaUpdated, swUpdated, inkUpdated, phswUpdated;

            if (AnyUpdateSuccessful(out fpgaUpdated, out swUpdated, out inkUpdated, out phswUpdated))
            {
                string fwVersion = string.Empty;
                string swVersion = string.Empty;
                string phswVersion = string.Empty;
                // Taken from CheckUpdateAndInitialize rather than from the stored ink package, so
                // it matches the version shown in the confirmation prompt.
                string iscVersion = _printerUpdteInkSystemVersion;

                if (_printerUpdateVersionData != null)
                {
                    // The firmware version is recomputed exactly as in CheckUpdateAndInitialize,
                    // from the first printhead's type.
                    PrintheadTypeModel phType = _printer.Printheads[0].GetPrintheadType();
                    fwVersion = phType != null ? _printerUpdateVersionData.GetFirmwareVersion(phType.FWVersionFlag) : string.Empty;
                    swVersion = _printerUpdateVersionData.SoftwareVersion;
                    phswVersion = _printerUpdateVersionData.PrintheadSoftwareVersion;
                }

                StringBuilder sb = new StringBuilder();
                if (fpgaUpdated)
                {
                    if (sb.Length > 0)
                        sb.Append("\n");
                    sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_FIRMWAREUPDATED", fwVersion));
                }
                if (swUpdated)
                {
                    if (sb.Length > 0)
                        sb.Append("\n");
                    sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_SOFTWAREUPDATED", swVersion));
                }
                if (phswUpdated)
                {
                    if (sb.Length > 0)
                        sb.Append("\n");
                    sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_PRINTHEADSOFTWAREUPDATED", phswVersion));
                }
                if (inkUpdated && !string.IsNullOrEmpty(iscVersion))
                {
                    if (sb.Length > 0)
                        sb.Append("\n");
                    sb.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_INKSYSTEMCONFIGUPDATED", iscVersion));
                }

                // The flags can be set while no line is added: an ink success with an empty
                // version adds nothing, and then an empty string is returned.
                if (sb.Length > 0)
                {
                    return ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_RELOADCONFIGAFTERUPDATE", sb.ToString());
                }
            }

            return string.Empty;
        }

        

        /// <summary>
        /// Stores its inputs for GetUpdateResult, clears every group, and builds the task in a
        /// fixed order: create the folder, the software group, the ink group, then either reset or
        /// power-cycle plus reconnect, or an ink apply job. Either package may be null. Returns
        /// true.
        /// </summary>
        public bool Initialize(
            PrinterModel printer,
            ProductItemVersionDataModel printerUpdateVersionData,
            ProductItemVersionDataModel inkSystemUpdateVersionData)
        {
            _printer = printer;
            _printerUpdateVersionData = printerUpdateVersionData;
            _inkSystemUpdateVersionData = inkSystemUpdateVersionData;

            _swUpdateJobs.Clear();
            _fpgaUpdateJobs.Clear();
            _inkUpdateJobs.Clear();
            _phswUpdateJobs.Clear();
            _resetJobs.Clear();

            string softwareFile = null;
            string softwareVersion = null;

            // When both packages are present, reboot needs are ORed and the times take the larger
            // value. For example, a printer package with UpdateTime 120 and an ink package with
            // 300 give updateTime 300.
            bool rebootRequired = false;
            bool powerCycleRequired = printer.PrinterType.PowerCycleRequiredOnUpdate;
            int updateTime = 0;
            int rebootTime = 0;

            if (printerUpdateVersionData != null)
            {
                softwareFile = printerUpdateVersionData.LocalFilename;
                softwareVersion = printerUpdateVersionData.Version;


                rebootRequired = printerUpdateVersionData.RebootRequired;
                updateTime = printerUpdateVersionData.UpdateTime;
                rebootTime = printerUpdateVersionData.RebootTime;
            }


            if (inkSystemUpdateVersionData != null)
            {

                rebootRequired |= inkSystemUpdateVersionData.RebootRequired;
                updateTime = Math.Max(updateTime, inkSystemUpdateVersionData.UpdateTime);
                rebootTime = Math.Max(rebootTime, inkSystemUpdateVersionData.RebootTime);
            }


            // Remote file names are appended to this folder directly with +.
            string toDir = Host.ORION_PRINTER_FTP_UPDATES_FOLDER;
            _createUpdateDirectoryJob
                = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CreateDir, toDir, this);
            _createUpdateDirectoryJob.Title = ThisUtils.GetResourceString("PRINTERUPDATE_CREATEUPDATEDIR");

            // The software group uploads the whole printer package as update.tar.gz, starts the
            // update, then waits for it to finish.
            if (!string.IsNullOrEmpty(softwareFile))
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendFile,
                    new string[]{
						softwareFile,
						toDir + "update.tar.gz"
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADSWUPDATE", softwareVersion);
                _swUpdateJobs.Add(job);

                job
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.StartSoftwareUpdate, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_STARTSWUPDATE");
                _swUpdateJobs.Add(job);

                int waits;
                // The wait is in milliseconds. UpdateTime is in seconds, and the Host setting is
                // used when the package gives none. The poll interval is one hundredth of the wait
                // but at least 1000 ms. For example, 300 s gives waits 300000 and interval 3000,
                // while a setting of 60 s gives 60000 and 600, raised to 1000.
                if (updateTime > 0)
                    waits = updateTime * 1000;
                else
                    waits = Host.Settings.SoftwareUpdateWaitingSeconds * 1000;

                int interval = waits / 100;
                if (interval < 1000)
                    interval = 1000;

                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WaitForSoftwareUpdateComplete,
                    new int[] { 
						waits, 
						interval,
						2000
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITSWUPDATE");
                _swUpdateJobs.Add(job);
            }


            string inkSystemConfigFile = null;
            if (inkSystemUpdateVersionData != null)
                inkSystemConfigFile = inkSystemUpdateVersionData.LocalFilename;
            // The ink config upload needs printer-type support and a local file. Its remote name
            // is the package's ExportFilename with surrounding spaces trimmed.
            if (printer.PrinterType.SupportInkSystemConfigUpdate &&
                !string.IsNullOrEmpty(inkSystemConfigFile))
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendFile,
                    new string[]{
						inkSystemConfigFile,
						toDir + inkSystemUpdateVersionData.ExportFilename.Trim()
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADINKSYSTEMCONFIGUPDATE",
                    inkSystemUpdateVersionData.Version);
                _inkUpdateJobs.Add(job);
            }


            // The reset group replaces the ink apply job. With a reboot scheduled, the ink group
            // ends with its upload job, and that job's result is what the ink status checks read.
            if (rebootRequired)
            {
                if (powerCycleRequired)
                {
                    // The prompt text comes from the connection's protocol.
                    // PrinterConnection_PromptUserJobHandler shows it when the connection raises
                    // PromptUserJobHandler.
                    string powerCyclePrompt = printer.PrinterConnection.TcpConnection.Protocol.GetPowerCyclePrompt();
                    PrinterConnectionModel.PrinterJob job
                        = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.NotifyUserPowerCyclePrinter,
                            new object[] { powerCyclePrompt, 3000, 1000 }, this);
                    job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_POWERCYCLEPRINTER");
                    _resetJobs.Add(job);
                    // Removing before adding keeps exactly one subscription from this form even
                    // when Initialize runs more than once.
                    printer.PrinterConnection.PromptUserJobHandler -= PrinterConnection_PromptUserJobHandler;
                    printer.PrinterConnection.PromptUserJobHandler += PrinterConnection_PromptUserJobHandler;
                }
                else
                {
                    PrinterConnectionModel.PrinterJob job
                        = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ResetPrinter, null, this);
                    job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_RESETPRINTER");
                    _resetJobs.Add(job);
                }

                // A package RebootTime in seconds is scaled to milliseconds, while the Host
                // timeout is used without scaling. For example, RebootTime 90 gives 90000 ms,
                // polled every 10000 ms.
                int waits = rebootTime <= 0 ? Host.Settings.PrinterRebootTimeout : rebootTime * 1000;
                int interval = 10000; // 10 seconds
                PrinterConnectionModel.PrinterJob job2
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReconnectPrinter,
                        new int[] { 
							waits, 
							interval,
							8000
						},
                        this);
                job2.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITUNTILCONNECT");
                _resetJobs.Add(job2);
            }
            else if (_inkUpdateJobs.Count > 0)
            {
                PrinterConnectionModel.PrinterJob job;

                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ApplyInkSystemConfig, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_APPLYINKSYSTEMCONFIG");
                _inkUpdateJobs.Add(job);
            }

            // Each group stays contiguous in the task, and the create-folder job always runs
            // first. The group lists hold the same job objects, so results seen through either
            // view agree.
            PrinterConnectionModel.PrinterTaskItem task = new PrinterConnectionModel.PrinterTaskItem(printer);
            task.Jobs.Add(_createUpdateDirectoryJob);
            task.Jobs.AddRange(_swUpdateJobs);
            task.Jobs.AddRange(_inkUpdateJobs);
            task.Jobs.AddRange(_resetJobs);


            _printerTask = task;


            
            return true;
        }

        /// <summary>
        /// May be raised off the UI thread, so it re-invokes itself synchronously on the form's
        /// thread. It unsubscribes first, so each subscription handles a single prompt, and it
        /// shows the text only when e.Data is a non-empty string.
        /// </summary>
        private void PrinterConnection_PromptUserJobHandler(object sender, DataEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DataEventArgs>(PrinterConnection_PromptUserJobHandler), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel pc = sender as PrinterConnectionModel;
            pc.PromptUserJobHandler -= PrinterConnection_PromptUserJobHandler;

            string userText = e.Data as string;


            if (!string.IsNullOrEmpty(userText))
            {
                GeneralUtility.ShowWarning(this, userText);
            }
        }


        /// <summary>
        /// Builds a task from explicit arguments: the create-folder job, the software group, and a
        /// ResetPrinter plus reconnect pair when reboot is set. No ink or power-cycle jobs are
        /// created, and the wait times are in seconds with the same fallbacks as Initialize.
        /// </summary>
        public bool Initialize_Obsolete1(
            PrinterModel printer,
            string softwareFile,
            string softwareVersion,
            bool reboot,
            int updateWaitTime,
            int rebootWaitTime)
        {
            _swUpdateJobs.Clear();
            _fpgaUpdateJobs.Clear();
            _inkUpdateJobs.Clear();
            _phswUpdateJobs.Clear();
            _resetJobs.Clear();


            string toDir = Host.ORION_PRINTER_FTP_UPDATES_FOLDER;
            _createUpdateDirectoryJob
                = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CreateDir, toDir, this);
            _createUpdateDirectoryJob.Title = ThisUtils.GetResourceString("PRINTERUPDATE_CREATEUPDATEDIR");

            if (softwareFile != null && softwareFile != string.Empty)
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendFile,
                    new string[]{
						softwareFile,
						toDir + "update.tar.gz"
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADSWUPDATE", softwareVersion);
                _swUpdateJobs.Add(job);

                job
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.StartSoftwareUpdate, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_STARTSWUPDATE");
                _swUpdateJobs.Add(job);

                int waits;
                if (updateWaitTime > 0)
                    waits = updateWaitTime * 1000;
                else
                    waits = Host.Settings.SoftwareUpdateWaitingSeconds * 1000;

                int interval = waits / 100;
                if (interval < 1000)
                    interval = 1000;

                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WaitForSoftwareUpdateComplete,
                    new int[] { 
						waits, 
						interval,
						2000
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITSWUPDATE");
                _swUpdateJobs.Add(job);
            }

            if (reboot)
            {
                PrinterConnectionModel.PrinterJob job
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ResetPrinter, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_RESETPRINTER");
                _resetJobs.Add(job);

                int waits = rebootWaitTime <= 0 ? Host.Settings.PrinterRebootTimeout : rebootWaitTime * 1000;
                int interval = 10000; // 10 seconds
                PrinterConnectionModel.PrinterJob job2
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReconnectPrinter,
                        new int[] { 
							waits, 
							interval,
							8000
						},
                        this);
                job2.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITUNTILCONNECT");
                _resetJobs.Add(job2);
            }

            PrinterConnectionModel.PrinterTaskItem task = new PrinterConnectionModel.PrinterTaskItem(printer);
            task.Jobs.Add(_createUpdateDirectoryJob);
            task.Jobs.AddRange(_swUpdateJobs);
            task.Jobs.AddRange(_resetJobs);


            _printerTask = task;



            return true;
        }


        /// <summary>
        /// Builds every group from explicit file names, using fixed remote names and wait times
        /// from Host settings only. The reset pair is added whenever software or printhead jobs
        /// exist; otherwise an ink apply job is added. Its task order differs from Initialize:
        /// software, FPGA, ink, printhead, reset.
        /// </summary>
        public bool Initialize_Obsolete(
            PrinterModel printer,
            string fpgaBinFile,
            string fpgaVersion,
            string softwareFile,
            string softwareVersion,
            string inkSystemConfigFile,
            string inkSystemConfigVersion,
            string printheadSoftwareFile,
            string printheadSoftwareVersion,
            List<int> printheadIndexes)
        {
            _swUpdateJobs.Clear();
            _fpgaUpdateJobs.Clear();
            _inkUpdateJobs.Clear();
            _phswUpdateJobs.Clear();
            _resetJobs.Clear();


            string toDir = Host.ORION_PRINTER_FTP_UPDATES_FOLDER;
            _createUpdateDirectoryJob
                = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CreateDir, toDir, this);
            _createUpdateDirectoryJob.Title = ThisUtils.GetResourceString("PRINTERUPDATE_CREATEUPDATEDIR");


            if (softwareFile != null && softwareFile != string.Empty)
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendFile,
                    new string[]{
						softwareFile,
						toDir + "update.tar.gz"
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADSWUPDATE",
                    softwareVersion);
                _swUpdateJobs.Add(job);

                job
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.StartSoftwareUpdate, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_STARTSWUPDATE");
                _swUpdateJobs.Add(job);

                int waits = Host.Settings.SoftwareUpdateWaitingSeconds * 1000;
                int interval = waits / 100;
                if (interval < 1000)
                    interval = 1000;

                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WaitForSoftwareUpdateComplete,
                    new int[] { 
						waits, 
						interval,
						2000
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITSWUPDATE");
                _swUpdateJobs.Add(job);
            }

            if (fpgaBinFile != null && fpgaBinFile != string.Empty)
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendFile,
                    new string[]{
						fpgaBinFile,
						toDir + "fpga.bin"
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADFPGAUPDATE",
                    fpgaVersion);
                _fpgaUpdateJobs.Add(job);

                job
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.StartFPGAUpdate, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_STARTFPGAUPDATE");
                _fpgaUpdateJobs.Add(job);

                int waits = Host.Settings.FirmwareUpdateWaitingSeconds * 1000;
                int interval = waits / 100;
                if (interval < 1000)
                    interval = 1000;

                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WaitForFPGAUpdateComplete,
                    new int[] { 
						waits, 
						interval,
						2000
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITFPGAUPDATE");
                _fpgaUpdateJobs.Add(job);
            }

            if (printer.PrinterType.SupportInkSystemConfigUpdate &&
                inkSystemConfigFile != null && inkSystemConfigFile != string.Empty)
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendFile,
                    new string[]{
						inkSystemConfigFile,
						toDir + "INK_UPDATE.XML"
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADINKSYSTEMCONFIGUPDATE",
                    inkSystemConfigVersion);
                _inkUpdateJobs.Add(job);
            }

            // Needs printer-type support, a file and at least one printhead index. The file is
            // uploaded once and then started and waited on per head.
            if (printer.PrinterType.SupportPrintheadSoftwareUpdate &&
                printheadSoftwareFile != null && printheadSoftwareFile != string.Empty &&
                printheadIndexes.Count > 0)
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendFile,
                    new string[]{
						printheadSoftwareFile,
						toDir + "printhead.bin"
					},
                    this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADPRINTHEADUPDATE",
                    printheadSoftwareVersion);
                _phswUpdateJobs.Add(job);

                // Each index adds a start job and a wait job. For example, indexes {1, 3} give
                // upload, start 1, wait 1, start 3, wait 3: five jobs.
                foreach (int index in printheadIndexes)
                {
                    job
                        = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.StartPrintheadSoftwareUpdate, index, this);
                    job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_STARTPRINTHEADSOFTWAREUPDATE", index);
                    _phswUpdateJobs.Add(job);

                    int waits = Host.Settings.PrintheadSoftwareUpdateWaitingSeconds * 1000;
                    int interval = waits / 100;
                    if (interval < 1000)
                        interval = 1000;

                    job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WaitForPrintheadSoftwareUpdateComplete,
                        new int[] { 
							waits, 
							interval,
							5000
						},
                        this);
                    job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITPRINTHEADSOFTWAREUPDATE", index);
                    _phswUpdateJobs.Add(job);
                }
            }

            // A software or printhead update forces a reset and reconnect, while an ink-only
            // update is applied in place.
            if (_swUpdateJobs.Count > 0 || _phswUpdateJobs.Count > 0)
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ResetPrinter, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_RESETPRINTER");
                _resetJobs.Add(job);

                PrinterConnectionModel.PrinterJob job2
                    = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReconnectPrinter,
                        new int[] { 
							Host.Settings.PrinterRebootTimeout, 
							10000,
							8000
						},
                        this);
                job2.Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITUNTILCONNECT");
                _resetJobs.Add(job2);
            }
            else if (_inkUpdateJobs.Count > 0)
            {
                PrinterConnectionModel.PrinterJob job;
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ApplyInkSystemConfig, null, this);
                job.Title = ThisUtils.GetResourceString("PRINTERUPDATE_APPLYINKSYSTEMCONFIG");
                _inkUpdateJobs.Add(job);
            }


            PrinterConnectionModel.PrinterTaskItem task = new PrinterConnectionModel.PrinterTaskItem(printer);
            task.Jobs.Add(_createUpdateDirectoryJob);
            task.Jobs.AddRange(_swUpdateJobs);
            task.Jobs.AddRange(_fpgaUpdateJobs);
            task.Jobs.AddRange(_inkUpdateJobs);
            task.Jobs.AddRange(_phswUpdateJobs);
            task.Jobs.AddRange(_resetJobs);

            _printerTask = task;


            return true;
        }



        /// <summary>
        /// A group counts as updated when its last job's command result is Successful. The
        /// printhead group counts when any of its jobs succeeded. With reset jobs present, the
        /// return value depends only on the last one, the reconnect. Without them, an FPGA, ink or
        /// printhead success makes it true, but a software success alone does not. For example, an
        /// ink-only run without a reboot returns true once the apply job succeeds.
        /// </summary>
        public bool AnyUpdateSuccessful(out bool fpgaUpdated, out bool swUpdated, out bool inkUpdated, out bool phswUpdated)
        {
            if (_fpgaUpdateJobs.Count > 0)
                fpgaUpdated = fpgaUpdated = _fpgaUpdateJobs[_fpgaUpdateJobs.Count - 1].CommandResult == TcpFtpCommandResultEnum.Successful;
            else
                fpgaUpdated = false;

            if (_swUpdateJobs.Count > 0)
                swUpdated = _swUpdateJobs[_swUpdateJobs.Count - 1].CommandResult == TcpFtpCommandResultEnum.Successful;
            else
                swUpdated = false;

            if (_inkUpdateJobs.Count > 0)
                inkUpdated = _inkUpdateJobs[_inkUpdateJobs.Count - 1].CommandResult == TcpFtpCommandResultEnum.Successful;
            else
                inkUpdated = false;

            phswUpdated = false;
            foreach (PrinterConnectionModel.PrinterJob job in _phswUpdateJobs)
            {
                if (job.CommandResult == TcpFtpCommandResultEnum.Successful)
                {
                    phswUpdated = true;
                    break;
                }
            }


            if ((_resetJobs.Count > 0 && _resetJobs[_resetJobs.Count - 1].CommandResult == TcpFtpCommandResultEnum.Successful) ||
                    (_resetJobs.Count == 0 && (phswUpdated || fpgaUpdated || inkUpdated)))
                return true;

            return false;
        }

        /// <summary>
        /// Mirrors AnyUpdateSuccessful for failures. A group fails when it has jobs and its last
        /// one is not Successful, so a job that never ran counts as failed. A printhead job counts
        /// when any of its jobs is not Successful.
        /// </summary>
        private bool AnyUpdateFailed(out bool fpgaFailed, out bool swFailed, out bool inkFailed, out bool phswFailed, out bool reconnectFailed)
        {
            fpgaFailed = _fpgaUpdateJobs.Count > 0 && _fpgaUpdateJobs[_fpgaUpdateJobs.Count - 1].CommandResult != TcpFtpCommandResultEnum.Successful;
            swFailed = _swUpdateJobs.Count > 0 && _swUpdateJobs[_swUpdateJobs.Count - 1].CommandResult != TcpFtpCommandResultEnum.Successful;
            inkFailed = _inkUpdateJobs.Count > 0 && _inkUpdateJobs[_inkUpdateJobs.Count - 1].CommandResult != TcpFtpCommandResultEnum.Successful;
            reconnectFailed = _resetJobs.Count > 0 && _resetJobs[_resetJobs.Count - 1].CommandResult != TcpFtpCommandResultEnum.Successful;

            phswFailed = false;
            foreach (PrinterConnectionModel.PrinterJob job in _phswUpdateJobs)
            {
                if (job.CommandResult != TcpFtpCommandResultEnum.Successful)
                {
                    phswFailed = true;
                    break;
                }
            }



            // Equivalent to ORing all five flags, so a failed reconnect on its own also shows
            // Retry.
            return fpgaFailed || swFailed || phswFailed || inkFailed ? true : reconnectFailed;
        }


        /// <summary>
        /// Scans jobs in task order, and the first problem found decides the result: Aborted, then
        /// Canceled, then not Succeeded (reported as NotSet, which covers jobs that have not run),
        /// then a failed command (reported as Aborted). An empty task, or one with no problems, is
        /// Successful.
        /// </summary>
        private ProcessCompleteTypeEnum GetTaskResult(PrinterConnectionModel.PrinterTaskItem task)
        {
            if (task.Jobs.Count > 0)
            {
                foreach (PrinterConnectionModel.PrinterJob job in task.Jobs)
                {
                    if (job.CompleteType == ProcessCompleteTypeEnum.Aborted)
                        return ProcessCompleteTypeEnum.Aborted;
                    if (job.Canceled)
                        return ProcessCompleteTypeEnum.Canceled;
                    if (!job.Succeeded)
                        return ProcessCompleteTypeEnum.NotSet;
                    if (!job.IsCommandResultSuccess)
                    {
                        return ProcessCompleteTypeEnum.Aborted;
                    }
                }
            }

            return ProcessCompleteTypeEnum.Successful;
        }


        /// <summary>
        /// Decides whether a group must be rerun: always when the create-folder job failed,
        /// otherwise when any job in the group is not Successful. A group is reset as a whole,
        /// successful jobs included, and its row icons and results are cleared. It returns true
        /// even for an empty group when the folder job failed.
        /// </summary>
        private bool ResetJobListForRetart(List<PrinterConnectionModel.PrinterJob> jobs)
        {
            bool toReset = _createUpdateDirectoryJob.CommandResult != TcpFtpCommandResultEnum.Successful;
            if (!toReset)
            {
                foreach (PrinterConnectionModel.PrinterJob pj in jobs)
                {
                    if (pj.CommandResult != TcpFtpCommandResultEnum.Successful)
                    {
                        toReset = true;
                        break;
                    }
                }
            }

            if (toReset)
            {
                foreach (PrinterConnectionModel.PrinterJob pj in jobs)
                {
                    pj.ResetJobForRestart();
                    SetJobIconStatus(pj, null, string.Empty);
                }
            }

            return toReset;
        }

        /// <summary>
        /// Returns 1 when the group has no jobs, 0 when its last job succeeded, and -1 otherwise.
        /// The same scheme is used by the next three methods.
        /// </summary>
        private int GetFPGAUpdateStatus()
        {
            if (_fpgaUpdateJobs.Count == 0)
                return 1;// ignored ;

            return _fpgaUpdateJobs[_fpgaUpdateJobs.Count - 1].CommandResult == TcpFtpCommandResultEnum.Successful ? 0 : -1;
        }

        private int GetSoftwareUpdateStatus()
        {
            if (_swUpdateJobs.Count == 0)
                return 1;// ignored

            return _swUpdateJobs[_swUpdateJobs.Count - 1].CommandResult == TcpFtpCommandResultEnum.Successful ? 0 : -1;
        }

        private int GetInkSystemUpdateStatus()
        {
            if (_inkUpdateJobs.Count == 0)
                return 1;// ignored

            return _inkUpdateJobs[_inkUpdateJobs.Count - 1].CommandResult == TcpFtpCommandResultEnum.Successful ? 0 : -1;
        }

        /// <summary>
        /// Unlike the other groups, every printhead job must succeed for a 0.
        /// </summary>
        private int GetPrintheadSoftwareUpdateStatus()
        {
            if (_phswUpdateJobs.Count == 0)
                return 1;// ignored

            for (int i = 0; i < _phswUpdateJobs.Count; i++)
            {
                if (_phswUpdateJobs[i].CommandResult != TcpFtpCommandResultEnum.Successful)
                    return -1;
            }

            return 0;
        }

        /// <summary>
        /// Prepares a retry. When the task did not fully succeed, failed groups and a failed folder
        /// job are reset. The reset group is reset whole when anything else was reset; otherwise
        /// only its reconnect job is reset, and only if that job failed. Jobs whose CompleteType is
        /// not NotSet are then dropped from the task, and the grid is rebuilt. The group lists are
        /// not trimmed, so the status methods still see dropped jobs.
        /// </summary>
        private void RemoveSuccessJobs()
        {
            ProcessCompleteTypeEnum taskResult = GetTaskResult(_printerTask);

            int removedJobCount = 0;

            if (taskResult != ProcessCompleteTypeEnum.Successful)
            {
                // removedJobCount adds up the sizes of reset groups. For example, a failed
                // software wait adds 3, which then forces the whole reset group to run again.
                if (ResetJobListForRetart(_fpgaUpdateJobs))
                {
                    removedJobCount += _fpgaUpdateJobs.Count;
                }

                if (ResetJobListForRetart(_swUpdateJobs))
                {
                    removedJobCount += _swUpdateJobs.Count;
                }
                if (ResetJobListForRetart(_inkUpdateJobs))
                {
                    removedJobCount += _inkUpdateJobs.Count;
                }
                if (ResetJobListForRetart(_phswUpdateJobs))
                {
                    removedJobCount += _phswUpdateJobs.Count;
                }


                if (_createUpdateDirectoryJob.CommandResult != TcpFtpCommandResultEnum.Successful)
                {
                    _createUpdateDirectoryJob.ResetJobForRestart();
                    SetJobIconStatus(_createUpdateDirectoryJob, null, string.Empty);
                    removedJobCount++;
                }

                if (_resetJobs.Count > 0)
                {
                    if (removedJobCount > 0)
                    {
                        ResetJobListForRetart(_resetJobs);
                    }
                    else
                    {
                        if (_resetJobs[_resetJobs.Count - 1].CommandResult != TcpFtpCommandResultEnum.Successful)
                        {
                            _resetJobs[_resetJobs.Count - 1].ResetJobForRestart();
                        }
                    }
                }
            }

            // Walks backward so that RemoveAt does not shift indexes still to be visited.
            for (int i = _printerTask.Jobs.Count - 1; i >= 0; i--)
            {
                if (_printerTask.Jobs[i].CompleteType != ProcessCompleteTypeEnum.NotSet)
                {
                    _printerTask.Jobs.RemoveAt(i);
                }
            }

            LoadData();
        }

        /// <summary>
        /// Starts or restarts a run: it hides Retry, blocks closing, resets the counters to the
        /// task's job count, and passes the jobs whose CompleteType is NotSet to the printer
        /// connection. The reboot argument is true only when the single job submitted is
        /// ReconnectPrinter, for example on a retry after only the reconnect failed.
        /// </summary>
        private void StartPrinterTasks()
        {
            retryButton.Visible = false;
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            Cursor.Current = Cursors.WaitCursor;


            _progressMonitorCanceled = false;

            _okToClose = false;

            _totalJobsFinished = 0;
            _totalJobs = _printerTask.Jobs.Count;

            progressBar.Value = 0;
            progressBar.Maximum = 100;


            percentLabel.Text = string.Format(_progressMonitorPercentMacro, 0);
            statusLabel.Text = string.Format("{0} / {1}", _totalJobsFinished, _totalJobs);


            // try to find the one with all jobs uncompeleted
            List<PrinterConnectionModel> pcs = new List<PrinterConnectionModel>();
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
            foreach (PrinterConnectionModel.PrinterJob job in _printerTask.Jobs)
            {
                if (job.CompleteType == ProcessCompleteTypeEnum.NotSet)
                {
                    jobs.Add(job);
                }
            }
            if (jobs.Count > 0)
            {
                PrinterConnectionModel pc3 = _printerTask.Printer.PrinterConnection;
                pc3.AddJobs(jobs);
                pcs.Add(pc3);
            }


            foreach (PrinterConnectionModel pc in pcs)
            {
                if (pc.IsJobAvailable())
                {
                    bool reboot = jobs.Count == 1 && jobs[0].JobType == PrinterConnectionModel.PrinterJobTypeEnum.ReconnectPrinter;
                    pc.ExecutePrinterJob(this, reboot);
                }
            }

            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Sets up three columns: the job tree in column 0, an owner-drawn progress bar in column
        /// 1, and result text in column 2. It defines the "Printer" style and draws a 100x20 bitmap
        /// with a horizontal gradient from transparent to semi-transparent green. OwnerDrawCell
        /// stretches that bitmap to each cell's percentage.
        /// </summary>
        private void InitializeGrid()
        {
            jobsFlexGrid.Rows.Count = 1;
            jobsFlexGrid.Cols.Count = 3;
            jobsFlexGrid.Cols.Fixed = 0;
            jobsFlexGrid.ExtendLastCol = true;

            jobsFlexGrid[0, 0] = ThisUtils.GetResourceString("PRINTERUPDATE_COLUMNTITLE_TODO");
            jobsFlexGrid[0, 1] = ThisUtils.GetResourceString("PRINTERUPDATE_COLUMNTITLE_PROGRESS");
            jobsFlexGrid[0, 2] = ThisUtils.GetResourceString("PRINTERUPDATE_COLUMNTITLE_RESULT");

            jobsFlexGrid.Cols[0].Width = jobsFlexGrid.Width / 2 - 70;
            jobsFlexGrid.Cols[0].AllowMerging = true;
            jobsFlexGrid.Cols[0].AllowEditing = false;
            jobsFlexGrid.Cols[1].Width = jobsFlexGrid.Width / 2 - 70;
            jobsFlexGrid.Cols[1].AllowMerging = true;
            jobsFlexGrid.Cols[1].AllowEditing = false;
            jobsFlexGrid.Cols[2].Width = 100;
            jobsFlexGrid.Cols[2].AllowMerging = true;
            jobsFlexGrid.Cols[2].AllowEditing = false;


            jobsFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            jobsFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            jobsFlexGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            jobsFlexGrid.Tree.Column = 0;
            jobsFlexGrid.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Complete;
            jobsFlexGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Custom;
            jobsFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;

            C1.Win.C1FlexGrid.CellStyle printerStyle = jobsFlexGrid.Styles.Add("Printer");
            printerStyle.BackColor = SystemColors.Info;
            printerStyle.ForeColor = SystemColors.ControlText;



            Color barColor = Color.FromArgb(150, Color.Green);
            _progressBarBorderPen = new Pen(barColor, 1.0f);
            _progresBarBitmap = new Bitmap(100, 20);
            Rectangle rc = Rectangle.Empty;
            rc.Size = _progresBarBitmap.Size;
            using (Graphics g = Graphics.FromImage(_progresBarBitmap))
            {
                using (Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(
                    rc, Color.Transparent, barColor, System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                {
                    g.FillRectangle(b, rc);
                }
            }
        }
        /// <summary>
        /// Keeps header row 0, adds the printer as a level-0 node and each task job as a level-1
        /// node, and records each JobId against its row. Dictionary.Add throws if two jobs share a
        /// JobId. Setting Row to -1 clears the selection.
        /// </summary>
        private void LoadData()
        {
            _jobIdUIDataMapping.Clear();
            jobsFlexGrid.Rows.Count = 1;
            string info = _printerTask.Printer.DisplayInfoName;
            AddRowNode(info, 0);

            int row;
            foreach (PrinterConnectionModel.PrinterJob job in _printerTask.Jobs)
            {
                info = job.Title;
                row = AddRowNode(info, 1);
                _jobIdUIDataMapping.Add(job.JobId, row);
            }
            

            jobsFlexGrid.AutoSizeCol(0, 5);
            jobsFlexGrid.AutoSizeCol(2, 10);
            
            jobsFlexGrid.Row = -1;
        }

        /// <summary>
        /// Appends a row and returns its index. For example, with only the header present, the
        /// printer lands on row 1 and the first job on row 2. A printer row merges columns 1 and 2
        /// and uses the "Printer" style, so it never shows a progress bar.
        /// </summary>
        private int AddRowNode(string text, int level)
        {
            int row = jobsFlexGrid.Rows.Count;
            jobsFlexGrid.Rows.Add();
            jobsFlexGrid[row, 0] = text;
            jobsFlexGrid.Rows[row].IsNode = true;
            jobsFlexGrid.Rows[row].Node.Level = level;

            Image image = null;
            switch (level)
            {
                case 0:
                    image = treeNodeImageList.Images["Printer"];
                    break;
                case 1:
                    image = treeNodeImageList.Images["Item"];
                    break;
            }
            jobsFlexGrid.Rows[row].Node.Image = image;


            if (level == 0)
            {
                // printer
                C1.Win.C1FlexGrid.CellRange range = jobsFlexGrid.GetCellRange(row, 1, row, 2);
                jobsFlexGrid.MergedRanges.Add(range);
                jobsFlexGrid.SetCellStyle(row, 0, jobsFlexGrid.Styles["Printer"]);
                jobsFlexGrid.SetCellStyle(row, 1, jobsFlexGrid.Styles["Printer"]);
            }


            return row;
        }
        /// <summary>
        /// Returns -1 for a job that is not in the grid, which every caller treats as nothing to
        /// update.
        /// </summary>
        private int GetRow(int jobId)
        {
            if (_jobIdUIDataMapping.ContainsKey(jobId))
                return _jobIdUIDataMapping[jobId];

            return -1;
        }

        private void StartJobUI(PrinterConnectionModel.PrinterJob job)
        {
            string resultString = ThisUtils.GetResourceString("JOBCOMPLETE_EXECUTING");
            SetJobIconStatus(job, "Executing", resultString);
        }
        /// <summary>
        /// The order of the checks matters. An aborted job, or one that ran but whose command
        /// failed, shows Failure with the job's own message. Then come success, NotSupported and
        /// Canceled. NotSet falls back to the plain item icon with an empty result. Any other
        /// outcome keeps Failure with an empty text.
        /// </summary>
        private void CompleteJobUI(PrinterConnectionModel.PrinterJob job)
        {
            string iconKey = "Failure";
            string resultString = string.Empty;
            if (job.CompleteType == ProcessCompleteTypeEnum.Aborted ||
                (job.Succeeded && !job.IsCommandResultSuccess))
            {
                iconKey = "Failure";
                resultString = job.CommandResultUIMessage;
            }
            else if (job.Succeeded)
            {
                iconKey = "Success";
                resultString = ThisUtils.GetResourceString("JOBCOMPLETE_SUCCESS");
            }
            else if (job.CompleteType == ProcessCompleteTypeEnum.NotSupported)
            {
                iconKey = "NotSupported";
                resultString = ThisUtils.GetResourceString("JOBCOMPLETE_NOTSUPPORTED");
            }
            else if (job.CompleteType == ProcessCompleteTypeEnum.Canceled)
            {
                iconKey = "Canceled";
                resultString = ThisUtils.GetResourceString("JOBCOMPLETE_CANCELED");
            }
            else if (job.CompleteType == ProcessCompleteTypeEnum.NotSet)
                iconKey = null;

            SetJobIconStatus(job, iconKey, resultString);
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed. A null or empty key restores the "Item"
        /// icon. A job back at NotSet loses its old percentage, so retried rows start blank. A null
        /// string leaves the result column alone, while string.Empty clears it.
        /// </summary>
        private void SetJobIconStatus(PrinterConnectionModel.PrinterJob job, string imageKey, string completeString)
        {
            if (this.InvokeRequired)
            {
                SetJobIconStatusCallback cb = new SetJobIconStatusCallback(this.SetJobIconStatus);
                this.Invoke(cb, new object[] { job, imageKey, completeString });
                return;
            }


            int row = GetRow(job.JobId);
            if (row < 0)
                return;

            if (imageKey == null || imageKey == string.Empty)
                jobsFlexGrid.Rows[row].Node.Image = treeNodeImageList.Images["Item"];
            else
                jobsFlexGrid.Rows[row].Node.Image = treeNodeImageList.Images[imageKey];

            if (job.CompleteType == ProcessCompleteTypeEnum.NotSet && jobsFlexGrid[row, 1] != null)
            {
                jobsFlexGrid[row, 1] = null;
            }

            if (completeString != null)
            {
                jobsFlexGrid[row, 2] = completeString;
            }
        }

        /// <summary>
        /// Stores the integer in the progress column, where OwnerDrawCell parses it back for
        /// drawing. It runs on the UI thread because SetJobProgress posts it there.
        /// </summary>
        private void SetJobCompletePercent(int jobId, int percent)
        {
            int row = GetRow(jobId);
            if (row < 0)
                return;

            jobsFlexGrid[row, 1] = percent;
        }

        /// <summary>
        /// The designer text of percentLabel serves as the percent format, and the label stays
        /// blank until the first run starts.
        /// </summary>
        private void PrinterUpdateMonitorForm_Load(object sender, EventArgs e)
        {
            _progressMonitorPercentMacro = percentLabel.Text;
            percentLabel.Text = string.Empty;
        }

        /// <summary>
        /// Update paints the dialog before the work starts. Events are subscribed before
        /// StartPrinterTasks, so that no start or completion is missed.
        /// </summary>
        private void PrinterUpdateMonitorForm_Shown(object sender, EventArgs e)
        {
            if (_printerTask == null)
                return;

            Update();

            _progressMonitorIsReady = true;

            for (int i = 0; i < _printerTask.Jobs.Count; i++)
            {
                _printerTask.Jobs[i].JobStartedEvent += new EventHandler(job_JobStartedEvent);
                _printerTask.Jobs[i].JobCompletedEvent += new EventHandler(job_JobCompletedEvent);
            }

            InitializeGrid();
            LoadData();

            StartPrinterTasks();
        }

        /// <summary>
        /// While jobs run, every close is cancelled. The first attempt asks for confirmation, and a
        /// yes sets the flag read through IsCanceled. Later attempts are cancelled silently until
        /// the last job finishes. The cancel button has DialogResult.Cancel, so clicking it also
        /// comes through here.
        /// </summary>
        private void PrinterUpdateMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_okToClose)
            {
                e.Cancel = true;

                if (!_progressMonitorCanceled)
                {
                    string msg = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");

                    if (GeneralUtility.YesToPrompt(this, msg, true, this.Text))
                    {
                        _progressMonitorCanceled = true;
                        cancelButton.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// A new EventHandler with the same target and method compares equal to the subscribed one,
        /// so -= removes the subscriptions made in Shown.
        /// </summary>
        private void PrinterUpdateMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            for (int i = 0; _printerTask != null && i < _printerTask.Jobs.Count; i++)
            {
                _printerTask.Jobs[i].JobStartedEvent -= new EventHandler(job_JobStartedEvent);
                _printerTask.Jobs[i].JobCompletedEvent -= new EventHandler(job_JobCompletedEvent);
            }

            _printer.PrinterConnection.PromptUserJobHandler -= PrinterConnection_PromptUserJobHandler;

        }

        /// <summary>
        /// Only jobs still at NotSet after RemoveSuccessJobs run again, and the counters restart
        /// from the reduced task.
        /// </summary>
        private void retryButton_Click(object sender, EventArgs e)
        {
            RemoveSuccessJobs();

            StartPrinterTasks();
        }

        /// <summary>
        /// Handles only progress cells whose text parses as an integer. It draws an outline inset
        /// by 2 px, then the gradient bitmap inset by 3 px and scaled to the percent. For example,
        /// a 200 px cell gives an inner width of 194, and 50% draws 97 px. Other cells use default
        /// drawing.
        /// </summary>
        private void jobsFlexGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Col == 1 && e.Row > 0 && jobsFlexGrid[e.Row, e.Col] != null)
            {
                string text = jobsFlexGrid[e.Row, e.Col].ToString();
                int percent = 0;
                if (int.TryParse(text, out percent))
                {
                    e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Background);
                    e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Border);

                    Rectangle rc = e.Bounds;

                    rc.Inflate(-2, -2);
                    rc.Width -= 1;
                    rc.Height -= 1;
                    e.Graphics.DrawRectangle(_progressBarBorderPen, rc);


                    rc = e.Bounds;
                    rc.Inflate(-3, -3);
                    rc.Width = rc.Width * percent / 100;
                    e.Graphics.DrawImage(_progresBarBitmap, rc);


                    e.Text = string.Format("{0}%", percent);
                    e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Content);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// StartJobUI does its own marshalling. A ResetPrinter job pauses the monitor, and
        /// ConfirmOnResetPrinter lifts the pause on the UI thread.
        /// </summary>
        private void job_JobStartedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            StartJobUI(job);

            if (job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.ResetPrinter)
            {
                _progressMonitorPaused = true;

                ConfirmOnResetPrinter(job);
            }
        }
        /// <summary>
        /// BeginInvoke posts the work without blocking the job thread. A job that did not succeed,
        /// or whose command failed, first triggers cancellation of the jobs that depend on it.
        /// </summary>
        private void job_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(job_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (!job.Succeeded || !job.IsCommandResultSuccess)
            {
                NotifyToCancelAllLeftJobs(job);
            }

            CompleteJobUI(job);
        }

        /// <summary>
        /// A job that did not succeed, or a failure of the create-folder job, cancels every group.
        /// A command failure elsewhere cancels only the group that holds the job. The reset jobs
        /// are then cancelled when FPGA, software and printhead are all flagged, when the failed
        /// job is the first reset job, or when no FPGA, software or printhead wait job remains that
        /// is either not cancel-pending or already Successful.
        /// </summary>
        private void NotifyToCancelAllLeftJobs(PrinterConnectionModel.PrinterJob job)
        {
            bool fpgaToCheck = false;
            bool swToCheck = false;
            bool inkToCheck = false;
            bool phswToCheck = false;


            if (!job.Succeeded || job == _createUpdateDirectoryJob)
            {
                fpgaToCheck = true;
                swToCheck = true;
                inkToCheck = true;
                phswToCheck = true;
            }
            else
            {
                fpgaToCheck = _fpgaUpdateJobs.IndexOf(job) >= 0;
                swToCheck = _swUpdateJobs.IndexOf(job) >= 0;
                inkToCheck = _inkUpdateJobs.IndexOf(job) >= 0;
                phswToCheck = _phswUpdateJobs.IndexOf(job) >= 0;
            }


            if (fpgaToCheck)
            {
                foreach (PrinterConnectionModel.PrinterJob pj in _fpgaUpdateJobs)
                {
                    pj.NotifyToCancelJob();
                }
            }
            if (swToCheck)
            {
                foreach (PrinterConnectionModel.PrinterJob pj in _swUpdateJobs)
                {
                    pj.NotifyToCancelJob();
                }
            }
            if (inkToCheck)
            {
                foreach (PrinterConnectionModel.PrinterJob pj in _inkUpdateJobs)
                {
                    pj.NotifyToCancelJob();
                }
            }
            if (phswToCheck)
            {
                foreach (PrinterConnectionModel.PrinterJob pj in _phswUpdateJobs)
                {
                    pj.NotifyToCancelJob();
                }
            }
            if (_resetJobs.Count > 0)
            {
                // With all groups flagged, or when the reset job itself failed, rebooting serves
                // no purpose, so the reset jobs are cancelled without checking the wait jobs.
                bool cancelReboot = fpgaToCheck && swToCheck && phswToCheck ? true : (job == _resetJobs[0] ? true : false);
                if (!cancelReboot)
                {
                    cancelReboot = true;
                    foreach (PrinterConnectionModel.PrinterJob pj in _printerTask.Jobs)
                    {
                        if ((pj.JobType == PrinterConnectionModel.PrinterJobTypeEnum.WaitForFPGAUpdateComplete ||
                            pj.JobType == PrinterConnectionModel.PrinterJobTypeEnum.WaitForSoftwareUpdateComplete ||
                            pj.JobType == PrinterConnectionModel.PrinterJobTypeEnum.WaitForPrintheadSoftwareUpdateComplete) &&
                            (!pj.CancelPending || pj.CommandResult == TcpFtpCommandResultEnum.Successful))
                            {
                                cancelReboot = false;
                                break;
                            }
                    }
                }

                if (cancelReboot)
                {
                    foreach (PrinterConnectionModel.PrinterJob pj in _resetJobs)
                    {
                        pj.NotifyToCancelJob();
                    }
                }
            }

        }

        #region IProgressMonitor Members

        /// <summary>
        /// Called from the job thread. BeginInvoke queues the update without making the job wait
        /// for the UI.
        /// </summary>
        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            this.BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), progress, status, data, jobId);
        }

        /// <summary>
        /// Invoke blocks the job thread until the counters and the grid are updated, so completions
        /// are counted in order.
        /// </summary>
        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            this.Invoke(new SetJobCompletedDelegate(SetJobCompletedInternal), completeFlag, data, jobId);
        }

        public bool IsCanceled()
        {
            return _progressMonitorCanceled;
        }

        public bool IsPaused()
        {
            return _progressMonitorPaused;
        }

        public bool IsReady()
        {
            return _progressMonitorIsReady;
        }

        #endregion

        #region Show Helper

        /// <summary>
        /// Shows the dialog modally and closes it once ShowDialog returns.
        /// </summary>
        public void ShowUI(IWin32Window owner)
        {
            ShowDialog(owner);
            Close();
        }

        #endregion

        

        private delegate void ConfirmOnResetPrinterDelegate(PrinterConnectionModel.PrinterJob job);
        /// <summary>
        /// Posts itself to the UI thread with BeginInvoke when needed. On the UI thread it composes
        /// the reboot message and clears the pause flag.
        /// </summary>
        protected void ConfirmOnResetPrinter(PrinterConnectionModel.PrinterJob job)
        {
            if (this.InvokeRequired)
            {
                ConfirmOnResetPrinterDelegate cd = new ConfirmOnResetPrinterDelegate(ConfirmOnResetPrinter);
                this.BeginInvoke(cd, new object[] { job });
            }
            else
            {
                string resultMessage = GenerateUpdateResultMessage();

                _progressMonitorPaused = false;
            }
        }

        #region Compose Confirm Message

        /// <summary>
        /// Starts with the reboot prompt naming the printer. When any group's status is -1, it adds
        /// the retry text after a blank line. For example, a failed software wait adds it, while an
        /// empty FPGA group, with status 1, does not.
        /// </summary>
        private string GenerateUpdateResultMessage()
        {
            StringBuilder status = new StringBuilder();

            status.Append(ThisUtils.GetResourceString("PRINTERUPDATE_REBOOTPROMPT", _printerTask.Printer.DisplayInfoName));

            int fpga = GetFPGAUpdateStatus();
            int sw = GetSoftwareUpdateStatus();
            int phsw = GetPrintheadSoftwareUpdateStatus();
            int isc = GetInkSystemUpdateStatus();
            if (fpga == -1 || sw == -1 || isc == -1 || phsw == -1)
            {
                status.Append("\n\n");
                string failedText = ThisUtils.GetResourceString("PRINTERUPDATE_FAILEDRETRYPROMPT");
                status.Append(failedText);
            }


            return status.ToString();
        }

        #endregion

        /// <summary>
        /// Reports without a job id are ignored. int.TryParse leaves 0 on failure, so an
        /// unparseable id updates the row mapped to job id 0, if there is one.
        /// </summary>
        protected void SetJobProgressInternal(int progress, string status, object data, string jobId = null)
        {
            if (jobId != null)
            {
                int jid = 0;
                int.TryParse(jobId, out jid);
                SetJobCompletePercent(jid, progress);
                Update();
            }
        }

        /// <summary>
        /// Turns Cancel into Close and shows Retry when any group failed. When the last finished
        /// job is a reconnect that was aborted, or ended in UxException, because another connection
        /// is active, an error names the company from the rebrand helper.
        /// </summary>
        private void ShowUpdateJobsResult(PrinterConnectionModel.PrinterJob job)
        {
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
            cancelButton.Enabled = true;

            bool a, b, c, d, e;
            retryButton.Visible = AnyUpdateFailed(out a, out b, out c, out d, out e);

            if (job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.ReconnectPrinter)
            {
                if ((job.CompleteType == ProcessCompleteTypeEnum.Aborted ||
                    job.CompleteType == ProcessCompleteTypeEnum.UxException) &&
                    job.CommandResult == TcpFtpCommandResultEnum.AnotherConnectionActive)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PRINTERUPDATE_ERROR_RECONNECT", Host.ReBrandHelperInstance.GetCompanyNameWithEnglish()));
                }
            }
        }

        /// <summary>
        /// Counts each completion and sets the bar to finished*100/total, clamped to 0..100. For
        /// example, 5 of 7 gives 71. At 100 the Maximum is lowered to 99; it is set back to 100 at
        /// the top of this method and in StartPrinterTasks. The last completion allows closing and
        /// shows the results.
        /// </summary>
        protected void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            progressBar.Maximum = 100;

            PrinterConnectionModel.PrinterJob job = null;
            if (data is PrinterConnectionModel.PrinterJob)
            {
                job = data as PrinterConnectionModel.PrinterJob;
            }


            _totalJobsFinished++;
            int percent = _totalJobsFinished * 100 / _totalJobs;
            if (percent < 0) percent = 0;
            if (percent > 100) percent = 100;
            progressBar.Value = percent;

            if( percent == 100)
                progressBar.Maximum = 99;

            percentLabel.Text = string.Format(_progressMonitorPercentMacro, percent);
            statusLabel.Text = string.Format("{0} / {1}", _totalJobsFinished, _totalJobs);

            ProcessCompleteTypeEnum taskResult = GetTaskResult(_printerTask);
            Update();

            if (_totalJobs == _totalJobsFinished)
            {
                _okToClose = true;
                ShowUpdateJobsResult(job);
            }
        }

        #region Dispose
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The pen and bitmap are released whatever the disposing flag. Both are still null if
            // the form was never shown, because InitializeGrid creates them.
            if (_progresBarBitmap != null)
            {
                _progresBarBitmap.Dispose();
            }
            if (_progressBarBorderPen != null)
            {
                _progressBarBorderPen.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Lets SetJobIconStatus re-invoke itself on the UI thread.
        /// </summary>
        private delegate void SetJobIconStatusCallback(PrinterConnectionModel.PrinterJob job, string imageKey, string completeString);
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterUpdateMonitorForm));
            this.statusLabel = new System.Windows.Forms.Label();
            this.percentLabel = new System.Windows.Forms.Label();
            this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.jobsFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.retryButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jobsFlexGrid)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // percentLabel
            // 
            resources.ApplyResources(this.percentLabel, "percentLabel");
            this.percentLabel.Name = "percentLabel";
            // 
            // treeNodeImageList
            // 
            this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
            this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeNodeImageList.Images.SetKeyName(0, "Printer");
            this.treeNodeImageList.Images.SetKeyName(1, "Executing");
            this.treeNodeImageList.Images.SetKeyName(2, "Success");
            this.treeNodeImageList.Images.SetKeyName(3, "Failure");
            this.treeNodeImageList.Images.SetKeyName(4, "NotSupported");
            this.treeNodeImageList.Images.SetKeyName(5, "Failure2");
            this.treeNodeImageList.Images.SetKeyName(6, "Canceled");
            this.treeNodeImageList.Images.SetKeyName(7, "Item");
            this.treeNodeImageList.Images.SetKeyName(8, "Executing1");
            this.treeNodeImageList.Images.SetKeyName(9, "Success1");
            this.treeNodeImageList.Images.SetKeyName(10, "Canceled1");
            this.treeNodeImageList.Images.SetKeyName(11, "Canceled2");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.jobsFlexGrid, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // jobsFlexGrid
            // 
            resources.ApplyResources(this.jobsFlexGrid, "jobsFlexGrid");
            this.jobsFlexGrid.Name = "jobsFlexGrid";
            this.jobsFlexGrid.Rows.Count = 1;
            this.jobsFlexGrid.Rows.DefaultSize = 20;
            this.jobsFlexGrid.StyleInfo = resources.GetString("jobsFlexGrid.StyleInfo");
            this.jobsFlexGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.jobsFlexGrid_OwnerDrawCell);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.percentLabel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.statusLabel, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.cancelButton, 7, 0);
            this.tableLayoutPanel3.Controls.Add(this.retryButton, 5, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // retryButton
            // 
            resources.ApplyResources(this.retryButton, "retryButton");
            this.retryButton.Name = "retryButton";
            this.retryButton.UseVisualStyleBackColor = true;
            this.retryButton.Click += new System.EventHandler(this.retryButton_Click);
            // 
            // PrinterUpdateMonitorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimizeBox = false;
            this.Name = "PrinterUpdateMonitorForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterUpdateMonitorForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterUpdateMonitorForm_FormClosed);
            this.Load += new System.EventHandler(this.PrinterUpdateMonitorForm_Load);
            this.Shown += new System.EventHandler(this.PrinterUpdateMonitorForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jobsFlexGrid)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label percentLabel;
        /// <summary>
        /// The code uses the keys "Printer", "Item", "Executing", "Success", "Failure",
        /// "NotSupported" and "Canceled" from this list.
        /// </summary>
        private System.Windows.Forms.ImageList treeNodeImageList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ProgressBar progressBar;
        private C1.Win.C1FlexGrid.C1FlexGrid jobsFlexGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Hidden at the start of every run, and made visible by ShowUpdateJobsResult when
        /// AnyUpdateFailed returns true.
        /// </summary>
        private System.Windows.Forms.Button retryButton;
    }
}
