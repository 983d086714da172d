/*
 * Runs an import of print-node settings, printers and message files from a folder as an ordered
 * queue of jobs on a BackgroundWorker, showing each job's status in a list view. The caller calls
 * SetData, then ShowUI. ShowUI builds the queue in InitializeJobList, which may ask the user about
 * clearing or overwriting and can abandon the import, and then shows the form modally. The Shown
 * handler fills the list and starts the worker, which runs jobs in order and stops at the first
 * job that does not finish. On completion the worker sets _dialogResult and _okToClose, which
 * ShowUI and FormClosing then read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using System.IO;
using System.Threading;
using System.ComponentModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI {
    /// <summary>
    /// PrintNodeImportMonitorForm.
    /// </summary>
    public partial class PrintNodeImportMonitorForm : OrionFormBase {

        #region Constructor
        //*********************************************************
        //  PrintNodeImportMonitorForm Constructor.
        //*********************************************************
        public PrintNodeImportMonitorForm() {
            this.InitializeComponent();
        }
        #endregion

        #region Fields
        //*********************************************************
        //  Fields.
        //*********************************************************
        private List<PrintNodeModel> _printNodeList = null;
        private PrinterManager _printerManager = null;
        private String _importFolder = null;
        private Boolean _referencedPrintersOnly = false;
        private Boolean _clearFirst = false;
        /// <summary>
        /// Ids of the nodes in _printNodeList, rebuilt by SetData; they select which nodes are read
        /// from the import files and which are imported.
        /// </summary>
        private List<String> _printNodeIds = new List<String>();
        /// <summary>
        /// Set false when the worker starts and true only in RunWorkerCompleted; while false,
        /// FormClosing treats a close as a request to cancel the running import.
        /// </summary>
        private Boolean _okToClose = false;
        /// <summary>
        /// Outcome set in RunWorkerCompleted: OK on success, Cancel when cancelled, Abort on an
        /// exception; stays None when the worker never completes.
        /// </summary>
        private DialogResult _dialogResult = DialogResult.None;
        /// <summary>
        /// Ordered job queue; job i is shown in list view row i, and UpdateJobStatus(job) depends
        /// on that match.
        /// </summary>
        private List<ImportJobItem> _jobs = new List<ImportJobItem>();
        /// <summary>
        /// Printers chosen by InitializeJobList to be copied and added by the UpdatePrinterList
        /// job.
        /// </summary>
        private List<PrinterModel> _printers = new List<PrinterModel>();
        private BackgroundWorker _importWorker = null;
        #endregion

        #region Public Methods
        //*********************************************************
        //  Public Methods.
        //*********************************************************

        /// <summary>
        /// SetData.
        /// </summary>
        /// <param name="printNodeList">printNodeList.</param>
        /// <param name="printerManager">printerManager.</param>
        /// <param name="importFolder">importFolder.</param>
        /// <param name="clearFolderFirst">clearFolderFirst.</param>
        /// <param name="referencedPrintersOnly">referencedPrintersOnly.</param>
        public void SetData(List<PrintNodeModel> printNodeList, PrinterManager printerManager, String importFolder, Boolean clearFolderFirst, Boolean referencedPrintersOnly) {
            this._printNodeList = printNodeList;
            this._printerManager = printerManager;
            // Later code appends file and folder names straight to this value, e.g. _importFolder
            // + "PrintNodes.Setting".
            this._importFolder = NorleRio.Orion.Utility.FileIOUtility.NormalizeFolderName(importFolder);
            this._clearFirst = clearFolderFirst;
            this._referencedPrintersOnly = referencedPrintersOnly;

            // Cleared first so repeated SetData calls replace the ids instead of adding to them.
            this._printNodeIds.Clear();
            foreach (PrintNodeModel pnm in this._printNodeList) {
                this._printNodeIds.Add(pnm.Id);
            }
        }

        /// <summary>
        /// ShowUI.
        /// </summary>
        /// <param name="ownerWindow">ownerWindow.</param>
        public Boolean ShowUI(IWin32Window ownerWindow) {
            //initialize the jobs queue
            Boolean success = false;
            // When InitializeJobList returns false, because the user cancelled a prompt or
            // declined the clear, the dialog is never shown and false is returned.
            if (this.InitializeJobList(ownerWindow)) {
                this.ShowDialog(ownerWindow);
                this.Close();

                // The ShowDialog return value is not used: the cancel button carries
                // DialogResult.Cancel, so it would report Cancel even after a successful import.
                if (this._dialogResult == DialogResult.OK) {
                     success = true;
                }
            }
            return success;
        }
        #endregion

        #region Protected Methods

        #region Protected classes
        //*************************************************************************
        //  Protected classes.
        //*************************************************************************
        protected class ImportJobItem {
            /// <summary>
            /// One queued step; the meaning of the fields depends on JobType. Clear has the import
            /// folder as Target; ImportMessage has the source file, the target path and the owning
            /// PrintNodeModel as Data; UpdatePrintStationList has a Boolean overwrite flag as Data;
            /// UpdatePrinterList uses none.
            /// </summary>
            private ImportJobItemTypeEnum _jobType;
            private String _source;
            private String _target;
            private Object _data;
            private ImportJobStatusEnum _status;

            public ImportJobItem(ImportJobItemTypeEnum type, String source, String target, Object data) {
                this.JobType = type;
                this.Source = source;
                this.Target = target;
                this.Data = data;
                // Every job starts as Waiting; the worker moves it to InProcess or Canceled, and
                // then to Done or Failed.
                this.Status = ImportJobStatusEnum.Waiting;
            }
            public ImportJobItemTypeEnum JobType {
                get { return this._jobType; }
                private set { this._jobType = value; }
            }
            public String Source {
                get { return this._source; }
                set { this._source = value; }
            }
            public String Target {
                get { return this._target; }
                private set { this._target = value; }
            }

            public Object Data {
                get { return this._data; }
                set { this._data = value; }
            }

            public ImportJobStatusEnum Status {
                get { return this._status; }
                set { this._status = value; }
            }

            public String Description {
                get {
                    // Any job type not handled below yields an empty description.
                    String rId = String.Empty;
                    switch (this.JobType) {
                        case ImportJobItemTypeEnum.Clear:
                            rId = ThisUtils.GetResourceString("PRINTNODEIMPORT_JOB_CLEAR");
                            break;
                        case ImportJobItemTypeEnum.ImportMessage:
                            // Data must be a PrintNodeModel here; any other value makes the cast
                            // give null and reading Name throws.
                            rId = ThisUtils.GetResourceString("PRINTNODEIMPORT_JOB_IMPORTMESSAGE"
                                , new Object[]{
                                    (this.Data as PrintNodeModel).Name, 
                                    NorleRio.Orion.Utility.FileIOUtility.GetFileNameWithoutExtensionFromFullPath(this.Source)});
                            break;
                        case ImportJobItemTypeEnum.UpdatePrinterList:
                            rId = ThisUtils.GetResourceString("PRINTNODEIMPORT_JOB_UPDATEPRINTERLIST");
                            break;
                        case ImportJobItemTypeEnum.UpdatePrintStationList:
                            rId = ThisUtils.GetResourceString("PRINTNODEIMPORT_JOB_UPDATEPRINTNODELIST");
                            break;
                    }
                    return rId;
                }
            }
        }

        protected enum ImportJobItemTypeEnum {
            Clear = 0,
            UpdatePrinterList = 1,
            UpdatePrintStationList = 2,
            ImportMessage = 3

        };

        /// <summary>
        /// These names must match the image keys set on imageList, because UpdateJobStatus uses
        /// Status.ToString() as the row's ImageKey.
        /// </summary>
        protected enum ImportJobStatusEnum {
            Waiting = 0,
            InProcess = 1,
            Done = 2,
            Failed = 3,
            Canceled = 4
        };
        #endregion

        #region Event Handlers
        //*********************************************************
        //  Event Handlers.
        //*********************************************************
        private void PrintNodeImportMonitorForm_Load(Object sender, EventArgs e) {

        }
        /// <summary>
        /// Filling the list and starting the work wait until the form is visible, since progress is
        /// written into its controls.
        /// </summary>
        private void PrintNodeImportMonitorForm_Shown(Object sender, EventArgs e) {
            this.LoadJobList();
            this.DoImport();
        }

        private void PrintNodeImportMonitorForm_FormClosing(Object sender, FormClosingEventArgs e) {
            // Once the import has completed, the form closes with no prompt.
            if (this._okToClose) return;
            // For a user close while the worker runs: Yes requests cancellation and lets the form
            // close, and FormClosed then waits for the worker; No sets e.Cancel and keeps the form
            // open.
            if (e.CloseReason != CloseReason.WindowsShutDown) {
                //user triggered event
                if (this._importWorker != null && this._importWorker.IsBusy) {
                    String rId = ThisUtils.GetResourceString("PRINTNODEIMPORT_WARNING_CANCEL");
                    if (GeneralUtility.YesToPrompt(
                          this, 
                          rId,
                          true)) {
                        // Checked again because the worker may have finished while the prompt was
                        // open.
                        if (this._importWorker.IsBusy) {
                            try {
                                this._importWorker.CancelAsync();
                            }catch{
                            }
                        } else {
                            GeneralUtility.ShowInformation(
                                this, 
                                ThisUtils.GetResourceString("PRINTNODEIMPORT_INFO_ALREADYFINISHED"));
                        }
                    } else {
                        e.Cancel = true;
                    }
                }
            } else {
                // windows shut down
                if (this._importWorker.IsBusy) {
                    try {
                        this._importWorker.CancelAsync();
                    }catch{
                    }
                }
            }
        }

        private void PrintNodeImportMonitorForm_FormClosed(Object sender, FormClosedEventArgs e) {
            // BackgroundWorker delivers its progress and completion through this thread's message
            // loop, and IsBusy only clears when completion is handled, so messages are pumped
            // every 100 ms while waiting.
            while (this._importWorker != null && this._importWorker.IsBusy) {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            if (this._importWorker != null) {
                this._importWorker.Dispose();
                this._importWorker = null;
            }
        }

        private void PrintNodeImportMonitorForm_Resize(Object sender, EventArgs e) {
            // The job column takes the width left over, e.g. list 600, status column 120, scroll
            // bar 17, minus 6 gives 457; the floor is 200.
            Int32 w = this.jobsListView.Width - this.jobsListView.Columns[1].Width - SystemInformation.VerticalScrollBarWidth - 6;
            if (w < 200) w = 200;
            this.jobsListView.Columns[0].Width = w;
        }
        #endregion

        #region Private Methods
        //*********************************************************
        //  Private Methods.
        //*********************************************************
        private Boolean ConfirmClearFirst(IWin32Window ownerWindow, String folder) {
            // True at once when no print nodes exist; otherwise the user must confirm the clear,
            // and if any documents are open must also agree to close them.
            Boolean r = false;

            if (Host.PrintNodeManagerInstance.PrintNodes.Count == 0) r = true; else {
                String msg = ThisUtils.GetResourceString("PRINTNODEIMPORT_WARNING_CLEARALL");
                if (GeneralUtility.YesToPrompt(ownerWindow, msg, false)) {
                    r = true;
                    //need to check if there's any docs opened
                    DocumentContainer dc = Host.DocumentContainer as DocumentContainer;
                    if (dc.GetDocumentList(DocumentTypeEnum.All).Count > 0) {
                        msg = ThisUtils.GetResourceString("PRINTNODEIMPORT_WARNING_CLOSEMESSAGES");
                        if (GeneralUtility.YesToPrompt(ownerWindow, msg, false)) {
                            // The answer becomes the result of SafeClose, so a failed close
                            // abandons the whole import.
                            r = dc.SafeClose();
                        } else {
                            r = false;
                        }
                    }
                }
            }
            return r;
        }

        private Boolean InitializeJobList(IWin32Window ownerWindow) {
            // Both setting files are read from the top of the import folder.
            String printNodeFile = this._importFolder + "PrintNodes.Setting";
            String printerFile = this._importFolder + "Printers.Setting";

            //find out which printer ids we are dealing with
            List<String> printerIds = PrintNodeManager.GetReferencedPrinterIds(printNodeFile, false, this._printNodeIds);

            //load the printer list
            List<PrinterModel> printersToImport = PrinterManager.LoadPrinterList(printerFile, null);
            // Shared by the printer filter and the later loop that removes message jobs.
            Int32 i;
            // Walks backward so RemoveAt does not shift entries not yet checked.
            if (this._referencedPrintersOnly) {
                //retain only the referenced printers
                for (i = printersToImport.Count - 1; i >= 0; i--) {
                    if (printerIds.IndexOf(printersToImport[i].Id) < 0) printersToImport.RemoveAt(i);
                }
            }

            this._printers.Clear();
            PrinterModel pm2;
            foreach (PrinterModel pm in printersToImport) {
                pm2 = this._printerManager.GetItem(pm.Id);
                // A printer is imported when it is missing locally, exists only as temporary, or
                // the local one has fewer heads, e.g. local 2 heads and imported 4 is taken, local
                // 4 and imported 2 is skipped.
                if (pm2 == null || pm2.IsTemporary || pm2.Heads < pm.Heads) {
                    this._printers.Add(pm);
                }
            }

            this._jobs.Clear();
            ImportJobItem job = null;
            // The clear is confirmed before any job is queued; declining it abandons the import.
            if (this._clearFirst) {
                if (!this.ConfirmClearFirst(ownerWindow, this._importFolder)) {
                    return false;
                }
                job = new ImportJobItem(ImportJobItemTypeEnum.Clear, string.Empty, this._importFolder, null);
                this._jobs.Add(job);
            }

            // Queue order is: Clear (optional), UpdatePrinterList, UpdatePrintStationList, then
            // one job per message file.
            job = new ImportJobItem(ImportJobItemTypeEnum.UpdatePrinterList, null, null, null);
            this._jobs.Add(job);

			String msg;
            // Data starts as false and is set to true if the user answers Yes to overwriting
            // existing print nodes; job1 is kept so it can be changed later.
            ImportJobItem job1 = new ImportJobItem(ImportJobItemTypeEnum.UpdatePrintStationList, null, null, false);
            job = job1;
            this._jobs.Add(job);

            List<PrintNodeModel> printNodesAlreadyExist = new List<PrintNodeModel>();
            List<String> messagesAlreadyExist = new List<String>();
            StringBuilder sb3 = new StringBuilder();
            PrintNodeManager pnm1 = Host.PrintNodeManagerInstance;
            PrintNodeModel pnm2;

            //collect job items
            foreach (PrintNodeModel pnm in this._printNodeList) {
                //print node job
                pnm2 = pnm1.GetItem(pnm.Id);
                // Nodes already present locally are collected for the overwrite prompt below.
                if (pnm2 != null) {
                    printNodesAlreadyExist.Add(pnm2);
                }

                //messages job
                String folder = this._importFolder + string.Format(@"{0}\{1}\", "Messages", pnm.Id);
                if (!Directory.Exists(folder)) continue;
                // Only top-level *.orion files become jobs.
                String[] files = Directory.GetFiles(folder, "*.orion", SearchOption.TopDirectoryOnly);
                foreach (String file in files) {
                    String source = file;
                    String target = MessageModel.StorageAgent.GetMessage(pnm.Id, file);
                    job = new ImportJobItem(ImportJobItemTypeEnum.ImportMessage, source, target, pnm);
                    this._jobs.Add(job);
                    // Existing targets are only tracked when the folder is not cleared first. The
                    // prompt lists at most 15 names plus one "* ..." line, e.g. 20 conflicts give
                    // 15 names, the ellipsis and a count of 20.
                    if (!this._clearFirst && File.Exists(target)) {
                        if (messagesAlreadyExist.Count < 15) sb3.Append(string.Format("* {0}\\{1}\n", pnm.Name, FileIOUtility.GetFileNameFromFullPath(file)));
                        else if (messagesAlreadyExist.Count == 15) sb3.Append("* ...\n");
                        messagesAlreadyExist.Add(target);
                    }
                }
            }

            // Yes keeps all message jobs, No drops the ones whose target exists, and Cancel
            // abandons the import.
            if (messagesAlreadyExist.Count > 0) {
                msg = ThisUtils.GetResourceString("PRINTNODEIMPORT_WARNING_OVERWRITEMESSAGE", messagesAlreadyExist.Count, sb3.ToString());
                DialogResult dr = GeneralUtility.ShowYesNoCancel(ownerWindow, msg);
                if (dr == DialogResult.Cancel) return false;
                if (dr == DialogResult.No) {
                    // Backward, so RemoveAt keeps the indices still to be checked valid.
                    for (i = this._jobs.Count - 1; i >= 0; i--) {
                        job = this._jobs[i];
                        if (job.JobType == ImportJobItemTypeEnum.ImportMessage && messagesAlreadyExist.IndexOf(job.Target) >= 0) {
                            this._jobs.RemoveAt(i);
                        }
                    }
                }
            }

            if (printNodesAlreadyExist.Count > 0) {
                // The builder is reused for the node list after being emptied.
                sb3.Clear();
                foreach (PrintNodeModel pnm in printNodesAlreadyExist) {
                    sb3.Append(string.Format("* {0}\n", pnm.Name));
                }
                msg = ThisUtils.GetResourceString("PRINTNODEIMPORT_WARNING_OVERWRITEPRINTSTATION", printNodesAlreadyExist.Count, sb3.ToString());
                DialogResult dr = GeneralUtility.ShowYesNoCancel(ownerWindow, msg);
                if (dr == DialogResult.Cancel) return false;
                // Yes makes the print-node job overwrite; No leaves false and the import still
                // goes ahead.
                if (dr == DialogResult.Yes) {
                    job1.Data = true;
                }
            }


            return true;
        }

        private void LoadJobList() {
            // One row per job, with empty sub-items up to the column count, so SubItems[1] exists
            // when UpdateJobStatus writes the status.
            for (Int32 i = 0; i < this._jobs.Count; i++) {
                ListViewItem lvi = new ListViewItem();
                lvi.Text = string.Empty;
                for (Int32 j = 0; j < this.jobsListView.Columns.Count - 1; j++) {
                    lvi.SubItems.Add(string.Empty);                    
                }
                this.jobsListView.Items.Add(lvi);
                this.UpdateJobStatus(lvi, this._jobs[i]);
            }
            // Each update scrolls its row into view, so this brings the first row back into view;
            // the queue always holds at least the two list-update jobs.
            this.UpdateJobStatus(this._jobs[0]);
            // Sizes the job column to the list now that the rows exist.
            this.PrintNodeImportMonitorForm_Resize(this, null);
        }

        private void UpdateJobStatus(ImportJobItem job) {
            // Finds the row by the job's index in _jobs, which matches the row order built by
            // LoadJobList.
            Int32 i = this._jobs.IndexOf(job);
            if (i >= 0 && i < this.jobsListView.Items.Count) {
                ListViewItem lvi = this.jobsListView.Items[i];
                this.UpdateJobStatus(lvi, job);
            }
        }

        private void UpdateJobStatus(ListViewItem lvi, ImportJobItem job) {            
            // The image key is the status name, one of the keys set on imageList.
            lvi.ImageKey = job.Status.ToString();
            lvi.Text = job.Description;
            String str = String.Empty;
            switch (job.Status) { 
                case ImportJobStatusEnum.Waiting:
                    str = "PRINTNODEIMPORT_STATUS_WAITING";
                    break;
                case ImportJobStatusEnum.InProcess:
                    str = "PRINTNODEIMPORT_STATUS_INPROCESS";
                    break;
                case ImportJobStatusEnum.Done:
                    str = "PRINTNODEIMPORT_STATUS_DONE";
                    break;
                case ImportJobStatusEnum.Canceled:
                    str = "PRINTNODEIMPORT_STATUS_CANCELED";
                    break;
                case ImportJobStatusEnum.Failed:
                    str = "PRINTNODEIMPORT_STATUS_FAILED";
                    break;
            }

            // Any status not handled above leaves the status column empty.
            if (str != string.Empty) {
                lvi.SubItems[1].Text = ThisUtils.GetResourceString(str);
            } else {
                lvi.SubItems[1].Text = string.Empty;
            }
            // Keeps the row being updated in view, so the list follows the running job.
            lvi.EnsureVisible();
        }


        private void DoImport() {
            // Reset so a close during the run goes through the cancel prompt.
            this._okToClose = false;

            this._importWorker = new BackgroundWorker();
            this._importWorker.WorkerReportsProgress = true;
            this._importWorker.WorkerSupportsCancellation = true;

            this._importWorker.ProgressChanged += new ProgressChangedEventHandler(_importWorker_ProgressChanged);
            this._importWorker.DoWork += new DoWorkEventHandler(_importWorker_DoWork);
            this._importWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_importWorker_RunWorkerCompleted);
            // The worker gets _jobs itself and sets Status on the same objects the UI reads in
            // ProgressChanged.
            this._importWorker.RunWorkerAsync(this._jobs);
        }


        private void DoClearJob(ImportJobItem job) {


            // Runs on the worker thread; removes every print node starting from the end.
            List<PrintNodeModel> list = Host.PrintNodeManagerInstance.PrintNodes;
            for (Int32 i = list.Count - 1; i >= 0; i--) {
                Host.PrintNodeManagerInstance.RemoveItem(list[i]);
            }

        }

        private void DoImportMessageJob(ImportJobItem job) {
            FileIOUtility.SafeCopyFile(job.Source, job.Target);
        }

        private void DoUpdatePrinterListJob(ImportJobItem job) {
            foreach (PrinterModel pm in this._printers) {
                String fileName = pm.PrinterType.GetConfigurationFile(true);
                String source = this._importFolder + string.Format(@"{0}\{1}\{2}", "Printers", pm.Id, fileName);
                String target = MessageModel.StorageAgent.GetPrinterFile(pm.Id, fileName);

                FileIOUtility.SafeCopyFile(source, target);
            }

            this._printerManager.AddItems(this._printers, true);
        }

        private void DoUpdatePrintNodeListJob(ImportJobItem job) {
            String mainFile = Host.PrintNodeStorageAgentInstance.GetPrintNodeDefintionFile();
            // The backup name is the main file name plus "_", a timestamp to the second and
            // ".bak".
            String backupFile = mainFile + DateTime.Now.ToString("_yyyyMMddHHmmss.bak");
            //copy the current main file to another backup file first
            FileIOUtility.TrySafeCopyFile(mainFile, backupFile);
            Thread.Sleep(1000);

            // job.Data holds the overwrite flag chosen in InitializeJobList.
            Host.PrintNodeManagerInstance.ImportPrintNodes(
                this._importFolder, 
                this._printNodeIds, 
                (Boolean) job.Data);            
        }

        #endregion
        #region Event Handlers
        private void _importWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // An exception from DoWork appears here as e.Error, so a failed job ends as Abort with
            // its message shown.
            if (e.Error != null) {
                GeneralUtility.ShowError(this, e.Error.Message);
                this._dialogResult = DialogResult.Abort;
            } else if (e.Cancelled) {
                this._dialogResult = DialogResult.Cancel;
            } else {
                GeneralUtility.ShowInformation(
                    this, 
                    ThisUtils.GetResourceString("PRINTNODEIMPORT_INFO_IMPORTSUCCESS"));
                this._dialogResult = DialogResult.OK;
            }

            // After completion the button only closes the form, and FormClosing lets it close
            // because _okToClose is set.
            this.cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
            this.inProgressLabel.Text = this._dialogResult == DialogResult.OK ? ThisUtils.GetResourceString("PRINTNODEIMPORT_INFO_IMPORTSUCCESS") : string.Empty;
            this.statusLabel.Text = string.Empty;
            this._okToClose = true;
        }

        void _importWorker_DoWork(object sender, DoWorkEventArgs e) {
            List<ImportJobItem> jobList = e.Argument as List<ImportJobItem>;
            BackgroundWorker bgw = sender as BackgroundWorker;
            Int32 progress;
            Exception ex = null;

            // Cancellation is checked once before each job; a cancelled job is marked Canceled and
            // the run is flagged as cancelled.
            for (Int32 i = 0; i < jobList.Count; i++) {
                ImportJobItem job = jobList[i];

                if (bgw.CancellationPending) {
                    job.Status = ImportJobStatusEnum.Canceled;
                    e.Cancel = true;
                } else {
                    job.Status = ImportJobStatusEnum.InProcess;
                }
                // Progress before and after a job run, e.g. 4 jobs with i = 1 reports 25 then 50.
                progress = (Int32)Math.Round(100f * i/jobList.Count, 0);
                bgw.ReportProgress(progress, job);

                if (job.Status == ImportJobStatusEnum.InProcess) {
                    try {
                        if (job.JobType == ImportJobItemTypeEnum.Clear) this.DoClearJob(job);
                        else if (job.JobType == ImportJobItemTypeEnum.ImportMessage) this.DoImportMessageJob(job);
                        else if (job.JobType == ImportJobItemTypeEnum.UpdatePrinterList) this.DoUpdatePrinterListJob(job);
                        else if (job.JobType == ImportJobItemTypeEnum.UpdatePrintStationList) this.DoUpdatePrintNodeListJob(job);
                        job.Status = ImportJobStatusEnum.Done;
                    }catch(Exception jobException){
                        // The exception is kept and thrown after the loop so it reaches
                        // RunWorkerCompleted as e.Error.
                        ex = jobException;
                        job.Status = ImportJobStatusEnum.Failed;
                    }
                    progress = (Int32)Math.Round(100f * (i+1) / jobList.Count, 0);
                    bgw.ReportProgress(progress, job);
                }
                // Stops at the first job that is not Done; later jobs stay Waiting.
                if (job.Status != ImportJobStatusEnum.Done) break;
            }

            if (ex != null) throw ex;

        }

        void _importWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // ReportProgress posts asynchronously with the live job object, so its Status may
            // already be newer than when it was reported.
            ImportJobItem job = e.UserState as ImportJobItem;
            
            String msg = job.Description + "...";
            // The status line only changes when a job starts, not when it finishes or fails.
            if (job.Status == ImportJobStatusEnum.InProcess) {
                this.statusLabel.Text = msg;
            }
            this.progressBar.Value = e.ProgressPercentage;
            this.percentLabel.Text = string.Format("{0}%", e.ProgressPercentage);
            this.UpdateJobStatus(job);
        }
        #endregion

        #endregion

    }
}
