/*
 * Exports print nodes, their message files, printers and two settings lists into a folder, and
 * shows each step as a row with its status in a modal dialog. SetData stores the inputs. ShowUI
 * then builds the job list, asking about clearing and overwriting on the calling thread, and opens
 * the dialog only if the user did not back out. When the form is shown it fills the list view from
 * _jobs and starts a BackgroundWorker that runs the jobs in order, stopping at the first failure
 * or cancel request. The completion handler records the outcome in _dialogResult, which ShowUI
 * turns into its return value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Threading;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public class PrintNodeExportMonitorForm : OrionFormBase
    {
        private List<PrintNodeModel> _printNodeList = null;
        private PrinterManager _printerManager = null;
        /// <summary>
        /// Stored normalized; the export methods append sub-folder and file names straight onto it
        /// without adding a separator here.
        /// </summary>
        private string _exportFolder = null;
        private bool _referencedPrintersOnly = false;
        private bool _clearFirst = false;
        /// <summary>
        /// Set to true only by the worker completion handler, after which FormClosing no longer
        /// intercepts a close.
        /// </summary>
        private bool _okToClose = false;
        /// <summary>
        /// Kept apart from the form's own DialogResult, because the Cancel button's DialogResult is
        /// Cancel; only the worker outcome decides what ShowUI returns.
        /// </summary>
        private DialogResult _dialogResult = DialogResult.None;

        /// <summary>
        /// Shared by the UI and worker threads; row i of jobsListView always shows _jobs[i], so the
        /// list must not be reordered once LoadJobList has run.
        /// </summary>
        private List<ExportJobItem> _jobs = new List<ExportJobItem>();
        private List<PrinterModel> _printers = new List<PrinterModel>();

        private BackgroundWorker _exportWorker = null;

        public PrintNodeExportMonitorForm() { InitializeComponent(); }

        /// <summary>
        /// Must be called before ShowUI, since InitializeJobList reads every field set here.
        /// </summary>
        public void SetData(List<PrintNodeModel> printNodeList, PrinterManager printerManager,
            string exportFolder, bool clearFolderFirst, bool referencedPrintersOnly)
        {
            _printNodeList = printNodeList;
            _printerManager = printerManager;
            _exportFolder = FileIOUtility.NormalizeFolderName(exportFolder);
            _clearFirst = clearFolderFirst;
            _referencedPrintersOnly = referencedPrintersOnly;
        }

        /// <summary>
        /// Returns false without showing the dialog if the user declines a clear or overwrite
        /// prompt; otherwise returns true only when the worker finished every job without error or
        /// cancel.
        /// </summary>
        public bool ShowUI(IWin32Window ownerWindow)
        {
            bool result = false;
            if (InitializeJobList(ownerWindow))
            {
                ShowDialog(ownerWindow);
                this.Close();

                if (_dialogResult == DialogResult.OK)
                {
                    result = true;
                }
            }
            return result;
        }
        #region UI Events
        private void PrintNodeExportMonitorForm_Load(object sender, EventArgs e) { }

        /// <summary>
        /// Work starts on Shown rather than Load, so the rows are visible before the first progress
        /// report arrives.
        /// </summary>
        private void PrintNodeExportMonitorForm_Shown(object sender, EventArgs e)
        {
            LoadJobList();
            DoExport();
        }

        private void PrintNodeExportMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After completion the close button just closes; before that a running export needs
            // confirmation.
            if (_okToClose) return;

            if (e.CloseReason != System.Windows.Forms.CloseReason.WindowsShutDown)
            {
                if (_exportWorker != null && _exportWorker.IsBusy)
                {
                    string warning = ThisUtils.GetResourceString("PRINTNODEEXPORT_WARNING_CANCEL");
                    if (GeneralUtility.YesToPrompt(this, warning, true, null))
                    {
                        // IsBusy is checked again because the worker may have finished while the
                        // prompt was open; in that case the user is told it already completed.
                        if (_exportWorker.IsBusy)
                        {
                            try { _exportWorker.CancelAsync(); }
                            catch { }
                        }
                        else
                        {
                            string msg = ThisUtils.GetResourceString("PRINTNODEEXPORT_INFO_ALREADYFINISHED");
                            GeneralUtility.ShowInformation(this, msg);
                        }
                    }
                    else
                    {
                        // Answering no keeps the dialog open and the export running; answering yes
                        // lets the close go ahead while FormClosed waits for the worker to stop.
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                // During a Windows shutdown no prompt is shown; cancellation is requested
                // directly.
                if (_exportWorker.IsBusy)
                {
                    try { _exportWorker.CancelAsync(); }
                    catch { }
                }
            }
        }

        private void PrintNodeExportMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Waits for a cancelled worker to reach a job boundary; DoEvents keeps the message
            // loop running so queued progress and completion callbacks can still run on this
            // thread meanwhile.
            while (_exportWorker != null && _exportWorker.IsBusy)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            if (_exportWorker != null)
            {
                _exportWorker.Dispose();
                _exportWorker = null;
            }
        }

        private void PrintNodeExportMonitorForm_Resize(object sender, EventArgs e)
        {
            // Gives the first column the width left after the status column, a scrollbar and a
            // 6-pixel margin, but never less than 200. Example: a 600-pixel list with a 150-pixel
            // status column and a 17-pixel scrollbar gives 600 - 150 - 17 - 6 = 427.
            int w = jobsListView.Width - jobsListView.Columns[1].Width - SystemInformation.VerticalScrollBarWidth - 6;
            if (w < 200) w = 200;
            jobsListView.Columns[0].Width = w;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Asks before clearing only when at least one of the items that DoClearFolderJob deletes
        /// already exists; if none exist it returns true without a prompt. Returning false aborts
        /// the whole export.
        /// </summary>
        private bool ConfirmClearFolderFirst(IWin32Window ownerWindow, string folder)
        {
            // These names must match the ones DoClearFolderJob deletes and the ones the export
            // jobs write.
            List<string> dirList = new List<string>();
            dirList.Add("Graphics");
            dirList.Add("Messages");
            dirList.Add("Printers");

            List<string> fileList = new List<string>();
            fileList.Add("Printers.Setting");
            fileList.Add("PrintNodes.Setting");

            string folderName = FileIOUtility.NormalizeFolderName(folder);
            bool found = false;

            if (!found) 
            {
                foreach (string name in dirList)
                {
                    if (Directory.Exists(folderName + name))
                    {
                        found = true;
                        break;
                    }
                }
            }

            if (!found) 
            {
                foreach (string name in fileList)
                {
                    if (File.Exists(folderName + name))
                    {
                        found = true;
                        break;
                    }
                }
            }

            if (found)
            {
                string warning = ThisUtils.GetResourceString("PRINTNODEEXPORT_WARNING_CLEARALL");
                if (!GeneralUtility.YesToPrompt(ownerWindow, warning, false, null)) return false;
            }
            
            return true;
        }

        /// <summary>
        /// Builds _printers and _jobs in their run order: an optional clear, one copy per message
        /// file, one job per printer, then the printer list and the print node list. The clear must
        /// come first because it deletes the Messages and Printers folders the later jobs fill.
        /// Returns false if the user declines a prompt.
        /// </summary>
        private bool InitializeJobList(IWin32Window ownerWindow)
        {
            _printers.Clear();
            if (_referencedPrintersOnly)
            {
                foreach (PrintNodeModel stationModel in _printNodeList)
                {
                    List<PrinterModel> printerList = stationModel.GetPrinters();
                    foreach (PrinterModel printerModel in printerList)
                    {
                        // Skips a printer that several print nodes share, as judged by IndexOf, so
                        // it is exported once.
                        if (_printers.IndexOf(printerModel) < 0)
                        {
                            _printers.Add(printerModel);
                        }
                    }
                }
            }
            else
            {
                _printers.AddRange(_printerManager.Printers);
            }

            _jobs.Clear();
            ExportJobItem job = null;
            if (_clearFirst)
            {
                if (!ConfirmClearFolderFirst(ownerWindow, _exportFolder)) { return false; }
                job = new ExportJobItem(ExportJobItemTypeEnum.ClearFolder, string.Empty, _exportFolder, null);
                _jobs.Add(job);
            }

            List<string> overwriteFileList = new List<string>();
            System.Text.StringBuilder overwriteFileNames = new System.Text.StringBuilder();
            string source, target;
            foreach (PrintNodeModel stationModel in _printNodeList)
            {
                string[] messageList = MessageModel.StorageAgent.GetMessageList(stationModel.Id);
                foreach (string messageFile in messageList)
                {
                    source = MessageModel.StorageAgent.GetMessage(stationModel.Id, messageFile);
                    target = _exportFolder
                        + string.Format("{0}\\{1}\\{2}", "Messages", stationModel.Id, FileIOUtility.GetFileNameFromFullPath(messageFile));

                    job = new ExportJobItem(ExportJobItemTypeEnum.ExportMessage, source, target, stationModel);
                    _jobs.Add(job);

                    // Existing targets are only collected when no clear is planned, because a
                    // clear would remove them first.
                    if ((!_clearFirst) && File.Exists(target))
                    {
                        // The prompt lists at most 15 names; the 16th adds a single "..." line and
                        // later ones add nothing, though every one is counted. Example: 20
                        // existing files give 15 names, one "...", and a count of 20.
                        if (overwriteFileList.Count < 15)
                            overwriteFileNames.Append(string.Format("* {0}\\{1}\n", stationModel.Name, FileIOUtility.GetFileNameFromFullPath(messageFile)));
                        else if (overwriteFileList.Count == 15)
                            overwriteFileNames.Append("* ...\n");
                        overwriteFileList.Add(target);
                    }
                }
            }

            if (overwriteFileList.Count > 0)
            {
                string warning =
                    ThisUtils.GetResourceString("PRINTNODEEXPORT_WARNING_OVERWRITEMESSAGE", overwriteFileList.Count, overwriteFileNames.ToString());
                DialogResult result = GeneralUtility.ShowYesNoCancel(ownerWindow, warning);
                // Cancel gives up the whole export; No keeps going but skips the files that
                // already exist; Yes leaves every job in place so they are overwritten.
                if (result == DialogResult.Cancel) return false;
                else if (result == DialogResult.No)
                {
                    // Walks backward so that removing an item does not shift the indices still to
                    // be visited.
                    for (int i = _jobs.Count - 1; i >= 0; i--)
                    {
                        job = _jobs[i];
                        if (job.JobType == ExportJobItemTypeEnum.ExportMessage && overwriteFileList.IndexOf(job.Target) >= 0)
                        {
                            _jobs.RemoveAt(i);
                        }
                    }
                }
            }

            foreach (PrinterModel printerModel in _printers)
            {
                job = new ExportJobItem(ExportJobItemTypeEnum.ExportPrinter, null, null, printerModel);
                _jobs.Add(job);
            }

            // These two jobs are always added, so a returned job list never has fewer than two
            // items, which LoadJobList relies on when it reads _jobs[0].
            job = new ExportJobItem(ExportJobItemTypeEnum.GeneratePrinterList, null, "Printers.Setting",  null);
            _jobs.Add(job);

            job = new ExportJobItem(ExportJobItemTypeEnum.GeneratePrintStationList, null, "PrintNodes.Setting", null);
            _jobs.Add(job);
            return true;
        }

        /// <summary>
        /// Creates one row per job in _jobs order, with one empty sub-item for each column after
        /// the first so SubItems[1] exists for the status text.
        /// </summary>
        private void LoadJobList()
        {
            for (int i = 0; i < _jobs.Count; i++)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.Text = string.Empty;
                for (int j = 0; j < jobsListView.Columns.Count - 1; j++)
                {
                    lvi.SubItems.Add(string.Empty);
                }

                jobsListView.Items.Add(lvi);
                UpdateJobStatus(lvi, _jobs[i]);
            }

            // Refreshes the first row again so the view scrolls back to the top after
            // EnsureVisible moved it to the last row.
            UpdateJobStatus(_jobs[0]);
            PrintNodeExportMonitorForm_Resize(this, null);
        }

        /// <summary>
        /// Finds the row by the job's position in _jobs; ExportJobItem does not override equality
        /// here, so IndexOf matches the same instance that the worker reported.
        /// </summary>
        private void UpdateJobStatus(ExportJobItem job)
        {
            int index = _jobs.IndexOf(job);
            if (index >= 0 && index < jobsListView.Items.Count)
            {
                ListViewItem lvi = jobsListView.Items[index];
                UpdateJobStatus(lvi, job);
            }
        }

        private void UpdateJobStatus(ListViewItem lvi, ExportJobItem job)
        {
            // The image key is the status name, which matches the keys set on imageList, such as
            // Waiting or Done.
            lvi.ImageKey = job.Status.ToString();
            lvi.Text = job.Description;

            string status = string.Empty;
            switch (job.Status)
            {
                case ExportJobStatusEnum.Waiting: status = "PRINTNODEEXPORT_STATUS_WAITING"; break;
                case ExportJobStatusEnum.InProcess: status = "PRINTNODEEXPORT_STATUS_INPROCESS"; break;
                case ExportJobStatusEnum.Done: status = "PRINTNODEEXPORT_STATUS_DONE"; break;
                case ExportJobStatusEnum.Canceled: status = "PRINTNODEEXPORT_STATUS_CANCELED"; break;
                case ExportJobStatusEnum.Failed: status = "PRINTNODEEXPORT_STATUS_FAILED"; break;
            }
            if (status != string.Empty)
            {
                lvi.SubItems[1].Text = ThisUtils.GetResourceString(status);
            }
            else
            {
                lvi.SubItems[1].Text = string.Empty;
            }
            lvi.EnsureVisible();
        }

        /// <summary>
        /// Passes _jobs itself to the worker, so status changes made on the worker thread are seen
        /// by the progress handler through the same objects.
        /// </summary>
        private void DoExport()
        {
            _okToClose = false;

            _exportWorker = new BackgroundWorker();
            _exportWorker.WorkerReportsProgress = true;
            _exportWorker.WorkerSupportsCancellation = true;
            _exportWorker.ProgressChanged += new ProgressChangedEventHandler(_exportWorker_ProgressChanged);
            _exportWorker.DoWork += new DoWorkEventHandler(_exportWorker_DoWork);
            _exportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_exportWorker_RunWorkerCompleted);
            _exportWorker.RunWorkerAsync(_jobs);
        }

        /// <summary>
        /// Throws on the first folder or file it cannot delete, which marks the job Failed and
        /// stops the run.
        /// </summary>
        private void DoClearFolderJob(ExportJobItem job)
        {
            List<string> dirList = new List<string>();
            dirList.Add("Graphics");
            dirList.Add("Messages");
            dirList.Add("Printers");

            List<string> fileList = new List<string>();
            fileList.Add("Printers.Setting");
            fileList.Add("PrintNodes.Setting");

            string folderName = _exportFolder;
            foreach (string name in dirList)
            {
                if (!FileIOUtility.DeleteFolder(folderName + name)) throw new Exception("Failed to clear folder - " + folderName + name);
            }
            foreach (string name in fileList)
            {
                if (!FileIOUtility.TryDeleteFile(folderName + name)) throw new Exception("Failed to clear folder - " + folderName + name);
            }
        }

        private void DoExportMessageJob(ExportJobItem job)
        {
            FileIOUtility.SafeCopyFile(job.Source, job.Target);
        }

        private void DoExportPrinterJob(ExportJobItem job)
        {
            PrinterModel printerModel = job.Data as PrinterModel;

            string fileName = printerModel.PrinterType.GetConfigurationFile(true);
            string sourceFile = MessageModel.StorageAgent.GetPrinterFile(printerModel.Id, fileName);
            string targetFile = _exportFolder
                + string.Format("{0}\\{1}\\{2}", "Printers", printerModel.Id, fileName);

            FileIOUtility.SafeCopyFile(sourceFile, targetFile);
        }

        /// <summary>
        /// Writes the printer set chosen in InitializeJobList, so with referencedPrintersOnly it
        /// lists only printers used by the exported nodes.
        /// </summary>
        private void DoGeneratePrinterListJob(ExportJobItem job)
        {
            string file = _exportFolder + "Printers.Setting";
            PrinterManager.SaveData(_printers, file);
        }

        /// <summary>
        /// Copies the bitmap file of each bitmap substrate into the Graphics folder first, then
        /// saves the print node settings list.
        /// </summary>
        private void DoGeneratePrintNodeListJob(ExportJobItem job)
        {
            List<string> graphicsList = new List<string>();
            foreach (PrintNodeModel stationModel in _printNodeList)
            {
                foreach (SubstrateModel substrateModel in stationModel.Substrates)
                {
                    if (substrateModel.IsBitmapSubstrate())
                    {
                        graphicsList.Add(substrateModel.SubstrateBmpFileName);
                    }
                }
            }

            string source, target;
            foreach (string graphicFile in graphicsList)
            {
                source = Host.PrintNodeStorageAgentInstance.GetRelatedGraphicFileFullPath(graphicFile);
                target = string.Format("{0}{1}\\{2}", _exportFolder, "Graphics", graphicFile);

                FileIOUtility.SafeCopyFile(source, target);
            }

            target = _exportFolder + "PrintNodes.Setting";
            PrintNodeManager.SaveData(_printNodeList, target);
        }
        #endregion

        #region Worker events
        /// <summary>
        /// Runs on the UI thread after DoWork ends. An exception rethrown by DoWork arrives as
        /// e.Error and gives Abort, a cancel request gives Cancel, and only a full run gives OK.
        /// </summary>
        private void _exportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                GeneralUtility.ShowError(this, e.Error.Message);
                _dialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                _dialogResult = DialogResult.Cancel;
            }
            else
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("PRINTNODEEXPORT_INFO_EXPORTSUCCESS"));
                _dialogResult = DialogResult.OK;
            }

            // The dialog stays open to show the final row states; the button now only closes it.
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
            inProgressLabel.Text = _dialogResult == DialogResult.OK ? ThisUtils.GetResourceString("PRINTNODEEXPORT_INFO_EXPORTSUCCESS") : string.Empty;
            statusLabel.Text = string.Empty;

            _okToClose = true;
        }

        /// <summary>
        /// Runs on a background thread and touches the UI only through ReportProgress. Each job is
        /// reported once before it runs and once after; the loop ends at the first job that is not
        /// Done, leaving later jobs at Waiting.
        /// </summary>
        private void _exportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<ExportJobItem> jobList = e.Argument as List<ExportJobItem>;
            BackgroundWorker worker = sender as BackgroundWorker;

            int progress;
            Exception error = null;
            for (int i = 0; i < jobList.Count; i++)
            {
                ExportJobItem job = jobList[i];
                // Cancellation is checked only between jobs, so a running copy or delete is never
                // cut off midway.
                if (worker.CancellationPending)
                {
                    job.Status = ExportJobStatusEnum.Canceled;
                    e.Cancel = true;
                }
                else
                {
                    job.Status = ExportJobStatusEnum.InProcess;
                }
                // The percentage before a job counts the jobs already finished. Example: with 4
                // jobs, the third job (i = 2) reports 50 before it runs and 75 after.
                progress = (int)Math.Round((float)(100.0f * i / jobList.Count), 0);
                worker.ReportProgress(progress, job);

                if (job.Status == ExportJobStatusEnum.InProcess)
                {
                    try
                    {
                        if (job.JobType == ExportJobItemTypeEnum.ClearFolder) DoClearFolderJob(job);
                        else if (job.JobType == ExportJobItemTypeEnum.ExportMessage) DoExportMessageJob(job);
                        else if (job.JobType == ExportJobItemTypeEnum.ExportPrinter) DoExportPrinterJob(job);
                        else if (job.JobType == ExportJobItemTypeEnum.GeneratePrinterList) DoGeneratePrinterListJob(job);
                        else if (job.JobType == ExportJobItemTypeEnum.GeneratePrintStationList) DoGeneratePrintNodeListJob(job);

                        job.Status = ExportJobStatusEnum.Done;
                    }
                    catch (Exception exp) 
                    {
                        error = exp;
                        job.Status = ExportJobStatusEnum.Failed;
                    }

                    progress = (int)Math.Round((float)(100.0f * (i + 1) / jobList.Count), 0);

                    worker.ReportProgress(progress, job);
                }

                // A Failed or Canceled job stops the loop; a Canceled job was never run.
                if (job.Status != ExportJobStatusEnum.Done)
                {
                    break;
                }
            }

            // Rethrowing hands the failure to RunWorkerCompleted through e.Error.
            if (error != null) throw error;
        }

        /// <summary>
        /// Runs on the UI thread. The status line changes only when a job starts, so it keeps
        /// naming the last job started until completion clears it.
        /// </summary>
        private void _exportWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ExportJobItem job = e.UserState as ExportJobItem;

            string str = job.Description + "...";
            if (job.Status == ExportJobStatusEnum.InProcess)
            {
                statusLabel.Text = str;
            }

            progressBar.Value = e.ProgressPercentage;
            percentLabel.Text = string.Format("{0}%", e.ProgressPercentage);

            UpdateJobStatus(job);
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintNodeExportMonitorForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.statusLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.jobsListView = new System.Windows.Forms.ListView();
            this.jobColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.statusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.percentLabel = new System.Windows.Forms.Label();
            this.inProgressLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.progressTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.jobsListView, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.progressBar, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.progressTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.statusLabel, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 1, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // jobsListView
            // 
            this.jobsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.jobColumnHeader,
            this.statusColumnHeader});
            resources.ApplyResources(this.jobsListView, "jobsListView");
            this.jobsListView.FullRowSelect = true;
            this.jobsListView.Name = "jobsListView";
            this.jobsListView.SmallImageList = this.imageList;
            this.jobsListView.UseCompatibleStateImageBehavior = false;
            this.jobsListView.View = System.Windows.Forms.View.Details;
            // 
            // jobColumnHeader
            // 
            resources.ApplyResources(this.jobColumnHeader, "jobColumnHeader");
            // 
            // statusColumnHeader
            // 
            resources.ApplyResources(this.statusColumnHeader, "statusColumnHeader");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Waiting");
            this.imageList.Images.SetKeyName(1, "InProcess");
            this.imageList.Images.SetKeyName(2, "Done");
            this.imageList.Images.SetKeyName(3, "Failed");
            this.imageList.Images.SetKeyName(4, "Canceled");
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // progressTableLayoutPanel
            // 
            resources.ApplyResources(this.progressTableLayoutPanel, "progressTableLayoutPanel");
            this.progressTableLayoutPanel.Controls.Add(this.percentLabel, 1, 0);
            this.progressTableLayoutPanel.Controls.Add(this.inProgressLabel, 0, 0);
            this.progressTableLayoutPanel.Name = "progressTableLayoutPanel";
            // 
            // percentLabel
            // 
            resources.ApplyResources(this.percentLabel, "percentLabel");
            this.percentLabel.Name = "percentLabel";
            // 
            // inProgressLabel
            // 
            resources.ApplyResources(this.inProgressLabel, "inProgressLabel");
            this.inProgressLabel.Name = "inProgressLabel";
            // 
            // PrintNodeExportMonitorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintNodeExportMonitorForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintNodeExportMonitorForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintNodeExportMonitorForm_FormClosed);
            this.Load += new System.EventHandler(this.PrintNodeExportMonitorForm_Load);
            this.Shown += new System.EventHandler(this.PrintNodeExportMonitorForm_Shown);
            this.Resize += new System.EventHandler(this.PrintNodeExportMonitorForm_Resize);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.PerformLayout();
            this.progressTableLayoutPanel.ResumeLayout(false);
            this.progressTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.ListView jobsListView;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TableLayoutPanel progressTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label percentLabel;
        private System.Windows.Forms.Label inProgressLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ColumnHeader jobColumnHeader;
        private System.Windows.Forms.ColumnHeader statusColumnHeader;
        private System.Windows.Forms.ImageList imageList;
        #endregion

        #region ExportJobItem class
        /// <summary>
        /// The order of the values does not decide run order; InitializeJobList sets that.
        /// </summary>
        protected enum ExportJobItemTypeEnum
        {
            ClearFolder = 0,
            ExportMessage = 1,
            ExportPrinter = 2,
            GeneratePrinterList = 3,
            GeneratePrintStationList = 4
        }

        /// <summary>
        /// The names are used as image keys and must stay the same as the keys set on imageList.
        /// </summary>
        protected enum ExportJobStatusEnum
        {
            Waiting = 0,
            InProcess = 1,
            Done = 2,
            Failed = 3,
            Canceled = 4
        }

        /// <summary>
        /// One step of the export. Source and Target are file paths for message jobs and a folder
        /// or file name for others, and Data holds the PrintNodeModel or PrinterModel that the job
        /// concerns.
        /// </summary>
        protected class ExportJobItem
        {
            public ExportJobItem(ExportJobItemTypeEnum type, string source, string target, object data)
            {
                JobType = type;
                Source = source;
                Target = target;
                Data = data;
                Status = ExportJobStatusEnum.Waiting;
            }

            public ExportJobItemTypeEnum JobType { get; private set; }
            public string Source { get; private set; }
            public string Target { get; private set; }
            public object Data { get; private set; }
            /// <summary>
            /// Set by the worker thread as the job runs and read by the UI thread when a report
            /// arrives.
            /// </summary>
            public ExportJobStatusEnum Status { get; set; }

            /// <summary>
            /// Builds the row text from a resource string for the job type. Message jobs show the
            /// node name and the source file name without its extension; printer jobs show the
            /// printer id.
            /// </summary>
            public string Description
            {
                get
                {
                    string message = string.Empty;
                    switch (JobType)
                    {
                        case ExportJobItemTypeEnum.ClearFolder:
                            message = ThisUtils.GetResourceString("PRINTNODEEXPORT_JOB_CLEAR");
                            break;
                        case ExportJobItemTypeEnum.ExportMessage:
                            message = ThisUtils.GetResourceString("PRINTNODEEXPORT_JOB_EXPORTMESSAGE",
                                (Data as PrintNodeModel).Name, FileIOUtility.GetFileNameWithoutExtensionFromFullPath(Source));
                            break;
                        case ExportJobItemTypeEnum.ExportPrinter:
                            message = ThisUtils.GetResourceString("PRINTNODEEXPORT_JOB_EXPORTPRINTER", (Data as PrinterModel).Id);
                            break;
                        case ExportJobItemTypeEnum.GeneratePrinterList:
                            message = ThisUtils.GetResourceString("PRINTNODEEXPORT_JOB_GENERATEPRINTERLIST");
                            break;
                        case ExportJobItemTypeEnum.GeneratePrintStationList:
                            message = ThisUtils.GetResourceString("PRINTNODEEXPORT_JOB_GENERATEPRINTNODELIST");
                            break;
                    }
                    return message;
                }
            }
        }
        #endregion
    }
}
