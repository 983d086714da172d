/*
 * Keeps a queue of print jobs and prints them one at a time on a background worker. Jobs arrive
 * through the AddItem methods, which refuse a job whose doc info file is missing, already queued
 * or recently recorded in a history list. Each accepted job sets a ready event, and the worker
 * thread wakes on that event and prints the oldest Waiting job. State changes are reported through
 * PrintDocChangeEventHandler, and worker progress is forwarded through ProgressChanged. Initialize
 * must run before any other member, because it creates the lists, event and worker that the others
 * use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    internal class PrintDocManager
    {
        #region Properties
        /// <summary>
        /// Newest job first, because AddItem inserts at index 0; GetNextItemToPrint scans from the
        /// end, so the oldest Waiting job is printed first.
        /// </summary>
        private List<PrintDocModel> _printDocList;
        /// <summary>
        /// History of doc info files already accepted, kept even after jobs are removed, so the
        /// same file is not queued twice until its entry ages out.
        /// </summary>
        private List<PrintDocFileInfo> _printDocFileInfoList;
        /// <summary>
        /// Runs the print loop in _printingWorker_DoWork and carries progress reports back through
        /// _printingWorker_ProgressChanged.
        /// </summary>
        private BackgroundWorker _printingWorker;
        /// <summary>
        /// Manual-reset event that wakes the worker when a job is added or resumed; it stays set
        /// until the worker resets it.
        /// </summary>
        private ManualResetEvent _printDocReadyEvent;
        /// <summary>
        /// Its token's wait handle is the worker's second wait handle, so cancelling it ends the
        /// print loop.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        #endregion

        #region OBSERVER
        //------------------
        //  OBSERVER
        //------------------

        public event EventHandler<DataChangeEventArgs<PrintDocModel>> PrintDocChangeEventHandler;

        /// <summary>
        /// Sends one change notification holding a list with the affected item, or an empty list
        /// when the item is null; nothing happens when no handler is attached.
        /// </summary>
        private void NotifyPrintDocItemChange(DataChangeFlagEnum flag, PrintDocModel itemAffected)
        {
            if (PrintDocChangeEventHandler != null)
            {
                var itemList = new List<PrintDocModel>();
                if (itemAffected != null)
                {
                    itemList.Add(itemAffected);
                }

                var eventArgs = new DataChangeEventArgs<PrintDocModel>(flag, itemList, null);
               
                PrintDocChangeEventHandler(this, eventArgs);
            }
        }

        public event ProgressChangedEventHandler ProgressChanged;
        #endregion

        #region Public methods
        /// <summary>
        /// Reads the count without taking the lock, so it can be stale while another thread adds or
        /// removes jobs.
        /// </summary>
        public int PrintDocCount
        {
            get { return _printDocList.Count; }
        }

        /// <summary>
        /// Sets up all shared state and starts the worker; with debugMode true the worker is never
        /// started, so queued jobs are printed only through ManualPrintItem.
        /// </summary>
        public void Initialize(bool debugMode)
        {
            _printDocList = new List<PrintDocModel>();
            _printDocFileInfoList = new List<PrintDocFileInfo>();
            _printDocReadyEvent = new ManualResetEvent(false);

            _cancellationTokenSource = new CancellationTokenSource();

            _printingWorker = new BackgroundWorker();
            _printingWorker.ProgressChanged += _printingWorker_ProgressChanged;
            _printingWorker.DoWork += _printingWorker_DoWork;

            // Cancellation goes through the token instead; progress reporting must be on, or
            // ReportProgress would throw.
            _printingWorker.WorkerSupportsCancellation = false;
            _printingWorker.WorkerReportsProgress = true;

            if (!debugMode)
            {
                _printingWorker.RunWorkerAsync(_cancellationTokenSource);
            }
        }

        /// <summary>
        /// Signals the worker to stop; the null check lets this be called before Initialize without
        /// failing.
        /// </summary>
        public void ExitPrintingPool()
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
            }
        }

        public void AddItem_ImageDoc(string docInfoFile, PrintStationModel printStation, string errorMsg = null)
        {
            AddItem(PrintDocTypeEnum.ImageDoc, docInfoFile, printStation, errorMsg);
        }

        public void AddItem_ZplFile(string docInfoFile, PrintStationModel printStation)
        {
            AddItem(PrintDocTypeEnum.ZplFile, docInfoFile, printStation, null);
        }

        /// <summary>
        /// Builds the job model for the given type, loads it and then queues it; any type other
        /// than ImageDoc or ZplFile throws.
        /// </summary>
        private void AddItem(PrintDocTypeEnum docType, string docInfoFile, PrintStationModel printStation, string errorMsg)
        {
            PrintDocModel newItem = null;

            if (docType == PrintDocTypeEnum.ImageDoc)
            {
                newItem = new ImagePrintDocModel(docInfoFile, printStation);
            }
            else if (docType == PrintDocTypeEnum.ZplFile)
            {
                newItem = new ZplFilePrintDocModel(docInfoFile, printStation);
            }
            else
            {
                throw new Exception("No doc type specified.");
            }

            if (newItem != null)
            {
                newItem.LoadPrintDoc();

                // Applied after LoadPrintDoc so that the Error status is the one that is kept; an
                // Error job is still queued but is never picked for printing, since only Waiting
                // jobs are picked.
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    newItem.PrintStatus = PrintDocStatusEnum.Error;
                    newItem.ErrorMessage += " " + errorMsg;
                }

                if (this.AddItem(newItem))
                {
                    var logMsg = String.Format("{0} Job - {1}: {2} to Print Station: {3}. {4}",
                                                            docType.ToString(), FileIOUtility.GetFileNameFromFullPath(docInfoFile),
                                                            newItem.DocName, printStation != null ? printStation.PrettyName : "N/A",
                                                            newItem.ErrorMessage);
                    PrintDocModel.LogPrintStatus(logMsg, newItem.JobId);

                    // Only jobs that are ready to print get their Waiting status logged as a
                    // separate entry.
                    if (newItem.PrintStatus == PrintDocStatusEnum.Waiting)
                    {
                        PrintDocModel.LogPrintStatus(newItem.PrintStatus.ToString(), newItem.JobId);
                    }
                }
            }
        }

        /// <summary>
        /// Queues the job under the lock and wakes the worker. It returns false only when the file
        /// is missing or already known. If the same object is already in the list, it returns true
        /// without adding it again.
        /// </summary>
        protected bool AddItem(PrintDocModel item)
        {
            PrintDocModel existingPrintDoc;
            PrintDocFileInfo existingFileInfo;

            lock (this)
            {
                if (_printDocList.IndexOf(item) < 0)
                {
                    string logMsg;

                    // if the doc info file is missing, do nothing
                    var docFile = new FileInfo(item.DocInfoFile);
                    if (!docFile.Exists)
                    {
                        logMsg = string.Format("{0} Job - Skipped. Doc file {1} not found {2}: {3}",
                                                    item.DocType.ToString(), item.DocName, item.PrintStation != null ? item.PrintStation.PrettyName : "N/A", item.DocInfoFile);
                        PrintDocModel.LogPrintStatus(logMsg, item.JobId);
                        return false;
                    }

                    existingPrintDoc = null;
                    existingFileInfo = null;

                    var printDocAlreadyExists = PrintDocExists(item, out existingPrintDoc, out existingFileInfo);

                    if (printDocAlreadyExists)
                    {
                        logMsg = string.Format("{0} Job - Skipped. Doc {1} already in the list {2}: {3} {4}",
                                                    item.DocType.ToString(), item.DocName, item.PrintStation != null ? item.PrintStation.PrettyName : "N/A", item.DocInfoFile,
                                                    existingFileInfo != null ? existingFileInfo.Timestamp.ToString() : string.Empty);
                        PrintDocModel.LogPrintStatus(logMsg, item.JobId);
                        return false;
                    }

                    // Added at the front, so with jobs A, B and C added in that order the list is
                    // [C, B, A] and A prints first.
                    _printDocList.Insert(0, item);
                    
                    // Records the file in the history list so that a later AddItem for the same
                    // path is refused even after this job is removed.
                    AddToPrintDocFileInfoList(item);

                    this.NotifyPrintDocItemChange(DataChangeFlagEnum.ItemAdded, item);
                    // Set after the job is in the list, so the worker always finds it when it
                    // wakes.
                    _printDocReadyEvent.Set();
                }
            }

            return true;
        }

        /// <summary>
        /// The queue is matched by path with a case-insensitive comparison, and the history is
        /// matched through IsSameFile. The method returns true if either one matches. It takes no
        /// lock and relies on callers such as AddItem to hold it.
        /// </summary>
        public bool PrintDocExists(PrintDocModel printDoc, out PrintDocModel existingPrintDoc, out PrintDocFileInfo existingFileInfo)
        {
            existingPrintDoc = null;
            existingFileInfo = null;

            //find the doc in the queue
            foreach (var prtDoc in _printDocList)
            {
                if (prtDoc.DocInfoFile.Equals(printDoc.DocInfoFile, StringComparison.InvariantCultureIgnoreCase))
                {
                    existingPrintDoc = prtDoc;
                    break;
                }
            }

            //find the doc in the history cache
            foreach (var printedDoc in _printDocFileInfoList)
            {
                if (printedDoc.IsSameFile(printDoc.DocInfoFile))
                {
                    existingFileInfo = printedDoc;
                    break;
                }
            }

            //return false if not found in both queue and history
            return existingPrintDoc != null || existingFileInfo != null;
        }
        public void AddToPrintDocFileInfoList(PrintDocModel printDoc)
        {
            //remove too old fileinfo and fileinfo with same file name
            for (int i = _printDocFileInfoList.Count - 1; i >= 0; i--)
            {
                if (_printDocFileInfoList[i].isOldEnough() ||
                    _printDocFileInfoList[i].FileName.Equals(printDoc.DocInfoFile, StringComparison.InvariantCultureIgnoreCase))
                {
                    _printDocFileInfoList.RemoveAt(i);
                }
            }

            var fileInfo = new PrintDocFileInfo(printDoc.DocInfoFile);
            _printDocFileInfoList.Add(fileInfo);
        }

        /// <summary>
        /// Only the check and the list removal happen under the lock. The file deletion runs
        /// outside it, and a failed deletion is logged instead of thrown, so the job still leaves
        /// the list and the removal is still reported.
        /// </summary>
        public void RemoveItem(PrintDocModel item)
        {
            lock (this)
            {
                if (!item.CanRemove)
                {
                    throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_CANTDELETE"));
                }

                _printDocList.Remove(item);
            }

            if (!Host.Settings.KeepOriginalPrintImages)
            {
                try
                {
                    item.DeleteOriginalPrintDocFile();
                    var logMsg = "Original print doc file deleted - " + item.DocInfoFile;
                    PrintDocModel.LogPrintStatus(logMsg, item.JobId);
                }
                catch (Exception ex)
                {
                    var logMsg = "Failed to delete original print doc file - " + item.DocInfoFile + Environment.NewLine + ex.ToString();
                    PrintDocModel.LogPrintStatus(logMsg, item.JobId);
                }                
            }

            this.NotifyPrintDocItemChange(DataChangeFlagEnum.ItemRemoved, item);
        }

        public void PauseItem(PrintDocModel item)
        {
            lock (this)
            {
                if (!item.CanPause)
                {
                    throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_CANTPAUSE"));
                }

                this.ChangePrintDocStatus(item, PrintDocStatusEnum.Pause);
            }
        }

        /// <summary>
        /// Setting the ready event wakes an idle worker so the resumed job is picked up without
        /// waiting for another job to be added.
        /// </summary>
        public void ResumeItem(PrintDocModel item)
        {
            lock (this)
            {
                if (!item.CanResume)
                {
                    throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_CANTRESUME"));
                }

                this.ChangePrintDocStatus(item, PrintDocStatusEnum.Waiting);
                _printDocReadyEvent.Set();
            }
        }

        /// <summary>
        /// Does nothing when the status is unchanged, so repeated calls do not send duplicate
        /// notifications or log entries.
        /// </summary>
        public void ChangePrintDocStatus(PrintDocModel item, PrintDocStatusEnum newStatus)
        {
            if (item.PrintStatus != newStatus)
            {
                item.PrintStatus = newStatus;
                this.NotifyPrintDocItemChange(DataChangeFlagEnum.ItemUpdated, item);

                PrintDocModel.LogPrintStatus(item.PrintStatus.ToString(), item.JobId);
            }
        }
        #endregion

        #region Printing
        /// <summary>
        /// Prints on the caller's thread with no cancellation source. Progress is still reported
        /// through the shared worker, so subscribers see it the same way as automatic prints.
        /// </summary>
        public void ManualPrintItem(PrintDocModel item)
        {
            lock (this)
            {
                if (item.PrintStatus == PrintDocStatusEnum.Printing)
                {
                    throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_ALREADYINPRINT"));
                }

                // The status is set under the lock so that the worker skips this job, because it
                // only picks Waiting jobs.
                this.ChangePrintDocStatus(item, PrintDocStatusEnum.Printing);
            }

            item.ProcessPrintDoc(this, null, _printingWorker);
        }

        /// <summary>
        /// Packs the job, printer and info text into an object array as the progress user state, so
        /// subscribers must unpack it in that order; a null worker makes this a no-op.
        /// </summary>
        public void ReportProgress(BackgroundWorker worker, PrintDocModel printDoc, PrinterModel printer, int percent, string info)
        {
            if (worker != null)
            {
                worker.ReportProgress(percent, new object[] { printDoc, printer, info });
            }
        }

        /// <summary>
        /// Exceptions thrown by subscribers are swallowed so that a failing listener cannot break
        /// progress reporting.
        /// </summary>
        void _printingWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                try
                {
                    ProgressChanged(sender, e);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Loops until cancellation. Each time the ready event fires, the loop prints every Waiting
        /// job in turn, oldest first.
        /// </summary>
        private void _printingWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var cts = e.Argument as CancellationTokenSource;

            // WaitAny returns the lowest signalled index, so when a job is ready and a stop is
            // requested at the same time, index 0 wins and the stop is seen afterwards.
            var waitHandles = new WaitHandle[] { _printDocReadyEvent, cts.Token.WaitHandle };
            int handleIndex;

            var worker = sender as BackgroundWorker;

            while (true)
            {
                handleIndex = WaitHandle.WaitAny(waitHandles);

                //0: waiting for new doc to be ready, 1: notified to quit
                if (handleIndex == 1)
                {
                    return;
                }

                // Reset before draining the queue, so a job added during the drain sets the event
                // again and gets its own pass instead of being missed.
                _printDocReadyEvent.Reset();

                //if something is ready to be printed, start printing the first ready item
                for (PrintDocModel item = GetNextItemToPrint(null, true); item != null; item = GetNextItemToPrint(null, true))
                {
                    // set the culture - culture is lost when entering the worker
                    // reference http://www.codeproject.com/Articles/21533/Background-worker-threads-and-UI-culture-in-NET-2 
                    Thread.CurrentThread.CurrentCulture = Host.CurrentCultrueInfo;
                    Thread.CurrentThread.CurrentUICulture = Host.CurrentCultrueInfo;

                    this.ChangePrintDocStatus(item, PrintDocStatusEnum.Printing);
                    item.ProcessPrintDoc(this, cts, worker);

                    // Waits half a second after each job before checking its final status and
                    // taking the next job.
                    Thread.Sleep(500);

                    // Completed jobs are taken out of the list unless the settings keep them.
                    if (item.PrintStatus == PrintDocStatusEnum.Complete && !Host.Settings.KeepCompletedPrintDoc)
                    {
                        this.RemoveItem(item);
                    }

                    // Checked only after a job finishes, so a stop request never interrupts the
                    // job in progress through this loop.
                    if (cts.IsCancellationRequested)
                    {
                        // abort printing
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the oldest Waiting job, optionally limited to one print station, or null when
        /// there is none. With setPrintStatus true, the job is marked Printing inside the same lock
        /// so that no other caller can pick it as well.
        /// </summary>
        private PrintDocModel GetNextItemToPrint(PrintStationModel targetPrintStation, bool setPrintStatus)
        {
            lock (this)
            {
                // get the first item in the queue to be printed
                PrintDocModel item = null;

                for (int i = _printDocList.Count - 1; i >= 0; i--)
                {
                    item = _printDocList[i];

                    if (item.PrintStatus == PrintDocStatusEnum.Waiting)
                    {
                        if (targetPrintStation == null || item.PrintStation == targetPrintStation)
                        {
                            if (setPrintStatus)
                            {
                                this.ChangePrintDocStatus(item, PrintDocStatusEnum.Printing);
                            }

                            return item;
                        }
                    }
                }

                return null;
            }
        }
        #endregion

    }
}
