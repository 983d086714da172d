/*
 * Queues printer jobs for the operator tablet form and handles their results. It covers status
 * polling, remote mode, counters, message download, upload and deletion, print previews, and
 * starting or stopping printing. Each request method builds an ordered list of PrinterJob objects,
 * attaches a completion handler to the jobs whose result matters, and passes the list to
 * ExecuteJobs or ExecuteJobsIfNotExists. Completion handlers first hop onto the UI thread with
 * BeginInvoke. They then call ValidateJobResultAndDoJobCleanup, which removes the job from
 * _jobQuene and decides success, and finally copy job output into the _printerInfo properties.
 * Head loops depend on _connectedHeadCount, which GetSystemInfoJob_JobCompletedEvent refreshes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class OperatorTabletForm : OrionFormBaseWithScanner
    {
        #region Get Indivital data

        /// <summary>
        /// Builds one batch of status queries. Print status, trigger status and LoadPrintStatusData
        /// are always queued; manual repeat, repeat trigger, jetting, alarm and head temperature
        /// jobs are added only when the printer reports the matching feature, type or data.
        /// </summary>
        protected void ReloadPrintStatus(bool forceDownloadMessage)
        {
            if (_printer == null)
                return;
            // When forceDownloadMessage is set, PROP_PRINTING_MESSAGE is emptied before any job is
            // queued.
            if (forceDownloadMessage)
            {
                SetPrinterInfo(PROP_PRINTING_MESSAGE, String.Empty);
            }
            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job;
            job = new PrinterJob(PrinterJobTypeEnum.GetPrintStatus);
            jobList.Add(job);
            job = new PrinterJob(PrinterJobTypeEnum.GetPrintTriggerStatus);
            job.JobCompletedEvent += PrintTriggerStatusChanged_JobCompletedEvent;
            jobList.Add(job);
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.ManualRepeatPrint))
            {
                job = new PrinterJob(PrinterJobTypeEnum.GetManualRepeatPrint);
                job.JobCompletedEvent += ManualRepeatPrintChanged_JobCompletedEvent;
                jobList.Add(job);
            }
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.RepeatTrigger))
            {
                job = new PrinterJob(PrinterJobTypeEnum.GetPrintTriggerRepeatMode);
                job.JobCompletedEvent += RepeatTriggerChanged_JobCompletedEvent;
                jobList.Add(job);
            }
            if (_printer != null && _printer.PrinterType.IsCIJPrinter())
            {
                job = new PrinterJob(PrinterJobTypeEnum.GetJettignStatus);
                job.JobCompletedEvent += JettingStatusChanged_JobCompletedEvent;
                jobList.Add(job);
            }
            bool isSPITSupported = false;
            if (_printer != null)
            {
                isSPITSupported = _printer.GetSupportedSettings().Contains("SPIT");
            }
            // LoadPrintStatusData receives three flags: the first two are always true and the
            // third is true only when "SPIT" appears in the printer's supported settings.
            bool[] settings = { true, true, isSPITSupported };
            
            job = new PrinterJob(PrinterJobTypeEnum.LoadPrintStatusData, settings);
            job.JobCompletedEvent += ReloadPrintStatusJob_JobCompletedEvent;
            jobList.Add(job);



            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.AlarmContents))
            {
                job = new PrinterJob(PrinterJobTypeEnum.ForceToGetAlarmData);
                job.JobCompletedEvent += GetAlarmData_JobCompletedEvent;
                jobList.Add(job);
            }
            if (_printer != null)
            {
                // Head temperature jobs are queued only when the printer has a head temperature
                // limit.
                if (_printer.GetHeadTemperatureLimit() != null)
                {
                    // Headtemperature and overtemperature
                    string[] printheadVersions = _printer.PrintheadVersions;
                    for (int i = 0; i < _connectedHeadCount; i++)
                    {
                        // One job per connected head that has a non-empty version string; the job
                        // input is the 1-based head number. Example: _connectedHeadCount 3 and
                        // versions ["A", ""] give a single job for head 1, since index 1 is empty
                        // and index 2 is past the array.
                        if (i < printheadVersions.Length && !string.IsNullOrEmpty(printheadVersions[i]))
                        {
                            job = new PrinterJob(PrinterJobTypeEnum.GetHeadTemperature, (i + 1));
                            job.JobCompletedEvent += GetHeadTemperatureJob_JobCompletedEvent;
                            jobList.Add(job);
                        }
                    }
                }
            }
            // Both reload timestamps get the same instant, so a status reload also counts as a
            // production counter reload.
            _lastReloadPrintStatusTime = DateTime.Now;
            _lastReloadProductionCounter = _lastReloadPrintStatusTime;

            ExecuteJobsIfNotExists(jobList, true);
        }

        protected void ReloadRemoteMode()
        {
            // Without RemoteMode support nothing is queued and PROP_REMOTE_MODE keeps whatever it
            // held before.
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.RemoteMode))
            {
                List<PrinterJob> jobList = new List<PrinterJob>();
                PrinterJob job;
                job = new PrinterJob(PrinterJobTypeEnum.GetRemoteMode);
                job.JobCompletedEvent += GetRemoteMode_JobCompletedEvent;
                jobList.Add(job);

                ExecuteJobsIfNotExists(jobList, true);
            }
        }

        protected void CheckAndGetCounterList()
        {

            if (_counterInfoTracking != null)
            {
                // The tracking session is re-initialized with the current _printer on every call,
                // before the active counter list is requested.
                _counterInfoTracking.InitializeSession(_printer);
                _counterInfoTracking.GetActiveCountersJobList();
            }
        }

        protected void CheckAndGetCounterInformation()
        {
            if (_counterInfoTracking != null)
            {
                // Counter details are requested only when the production counter has moved since
                // the last request. Example: last 120, now 125 gives a request and stores 125; a
                // repeat call at 125 does nothing. A missing property reads as -1.
                int prodStatusCounter = _printerInfo.GetIntProperty(PROP_PRODUCTION_COUNTER, -1);
                if (_prodCounterForLastReadCounters != prodStatusCounter)
                {
                    _prodCounterForLastReadCounters = prodStatusCounter;
                    _counterInfoTracking.GetCounterInfoJobList();
                }

            }
        }

        protected void DownloadPrintingMessage()
        {
            // An empty printing message name queues nothing, because
            // DownloadMessageFileFromPrinter returns early.
            string printingMessage = GetPrintingMessage();
            DownloadMessageFileFromPrinter(printingMessage, DownloadPrintingMessageJob_JobCompletedEvent);
        }


        protected void DownloadPrintingMessageToSetPrintingMessage(string messageName)
        {
            // The form is disabled before the download is queued.
            EnableForm(false);
            DownloadMessageFileFromPrinter(messageName, DownloadMessageFromPrinterToSetPrintingMessage_JobCompletedEvent);
        }

        /// <summary>
        /// Downloads "&lt;name&gt;.orion" from the printer into _tempFolder and fires the given
        /// handler on completion. Example: "Label1" gives a local path _tempFolder + "Label1.orion"
        /// and a remote path from PrinterModel.GetRemoteMessageFile.
        /// </summary>
        private void DownloadMessageFileFromPrinter(string messageName, EventHandler handler)
        {
            if (String.IsNullOrEmpty(messageName)) return;
            _needAdjustZoomFactor = true;
            string messageFileName = messageName + ".orion";
            // Plain string concatenation, so _tempFolder has to end with a path separator.
            string filePath = _tempFolder + messageFileName;
            string printerPath = PrinterModel.GetRemoteMessageFile(messageFileName);

            List<PrinterJob> jobList = new List<PrinterJob>();
            // Job input is a two-element array in the order local path, remote path; Title carries
            // only the file name.
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.DownloadMessageFile, new[] { filePath, printerPath });
            if (handler != null)
            {
                job.JobCompletedEvent += handler;
            }
            job.Title = messageFileName;
            jobList.Add(job);
            ExecuteJobs(jobList);
        }

        private void RebuildMessageAndReloadPrintPreview()
        {
            if (_printer == null)
                return;
            // Returns early when there is no printer, no printing message, or printing is active.
            string printingMessage = _printer.PrinterConnection.StatusData.PrintingMessage;
            if (string.IsNullOrEmpty(printingMessage))
                return;
            int printstatus = _printerInfo.GetIntProperty(PROP_PRINT_STATUS, -1);
            int manualRepeatPrint = _printerInfo.GetIntProperty(PROP_MANUAL_REPEAT_PRINT, -1);
            string repeatTrigger = _printerInfo.GetProperty(PROP_REPEAT_TRIGGER, string.Empty);
            bool isRepeatModeMessage = _printerInfo.GetBoolProperty(PROP_IS_REPEATMODE_MESSAGE, false);
            bool isManual = repeatTrigger.Equals("Manual", StringComparison.OrdinalIgnoreCase);
            // For a non-repeat-mode message the manual repeat value is forced to 0, so only
            // PROP_PRINT_STATUS decides whether printing is active.
            if (!isRepeatModeMessage)
                manualRepeatPrint = 0;
            // Example: a repeat-mode message with trigger "manual" (case is ignored) and manual
            // repeat equal to Start counts as active. The same message with trigger "Auto" falls
            // through to the print status test.
            bool message_printing_active = isRepeatModeMessage && isManual!= false && manualRepeatPrint == (int)StartFlag.Start;
            bool nomessage_printing_active = (!isRepeatModeMessage || !isManual) && printstatus == (int)StartFlag.Start;
            if (message_printing_active || nomessage_printing_active)
                return;

            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job;
            // Printers with UpdateMessageFields rebuild through one XML update job. Others use a
            // two-job sequence, and the completion handler sits only on the second job,
            // BuildMessageWithPackets.
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.UpdateMessageFields))
            {
                job = new PrinterJob(PrinterJobTypeEnum.UpdatePrintingMessageWithXML, printingMessage);
                job.JobCompletedEvent += BuildMessageJob_JobCompletedEvent;
                jobList.Add(job);
            }
            else
            {
                job = new PrinterJob(PrinterJobTypeEnum.UseBasicMessageStructure, printingMessage);
                jobList.Add(job);

                job = new PrinterJob(PrinterJobTypeEnum.BuildMessageWithPackets);
                job.JobCompletedEvent += BuildMessageJob_JobCompletedEvent;
                jobList.Add(job);
            }
            ExecuteJobs(jobList);

            // update message preview
            ReloadPrintPreview(true);
        }

        private IList<PrinterJob> GenerateReloadPrintPreviewJobs()
        {
            // Old local preview files are deleted first, so images from an earlier preview do not
            // remain in the temp folder.
            string[] filenames = GetPreviewImageFileNames();
            for (int i = 0; i < filenames.Length; i++)
            {
                FileIOUtility.TryDeleteFile(filenames[i]);
            }

            List<PrinterJob> previewJobs = new List<PrinterJob>();
            // The loop condition rechecks _printer, so a null printer yields an empty list.
            for (int headIndex = 0; _printer != null && headIndex < _connectedHeadCount; headIndex++)
            {
                if (IsPrintheadInMessage(headIndex))
                {

                    // Local names use PREVIEW_FILENAME_FORMAT with the temp folder and the 1-based
                    // head number; the remote name comes from the TCP connection by 0-based index.
                    string localFileName = string.Format(PREVIEW_FILENAME_FORMAT, _tempFolder, headIndex + 1);
                    string remoteFileName = _printer.PrinterConnection.TcpConnection.GetPreviewImageFileName(headIndex);
                    if (!string.IsNullOrEmpty(remoteFileName))
                    {
                        // Heads without a remote preview file name get no job. Errors on preview
                        // downloads are ignored through IgnoreError.
                        PrinterJob previewJob = new PrinterJob(PrinterJobTypeEnum.DownloadImageFile,
                             new object[] { localFileName, remoteFileName, 3, 1000 });
                        previewJob.JobCompletedEvent += ReloadPrintPreviewJob_JobCompletedEvent;
                        previewJob.IgnoreError = true;
                        previewJobs.Add(previewJob);
                    }
                }
            }
            return previewJobs;
        }

        private bool IsPrintheadInMessage(int index)
        {
            // Out-of-range indexes count as not in the message.
            if (index < 0 || index >= _connectedHeadCount)
                return false;
            // A head is in the message when its jets property, keyed by the 1-based head number,
            // is above zero. Example: index 1 reads the property for head 2; a missing property
            // reads -1 and gives false.
            return _printerInfo.GetIntProperty(string.Format(PROP_PRINTHEADJETS_BASE, (index + 1)), -1) > 0;
        }

        private int GetPrintheadCountInMessage()
        {
            // Returns 0 when _connectedHeadCount is 0 or no head has jets in the message.
            int count = 0;
            for (int i = 0; i < _connectedHeadCount; i++)
            {
                if (IsPrintheadInMessage(i))
                    count++;
            }
            return count;
        }


        private void ReloadPrintPreview(bool skipIfExists)
        {
            // The image counter is reset before new downloads are queued, so each reload counts
            // from zero.
            _printPreviewImageCount = 0;
            IList<PrinterJob> jobs = GenerateReloadPrintPreviewJobs();
            if (skipIfExists)
                ExecuteJobsIfNotExists(jobs, true);
            else
                ExecuteJobs(jobs);
        }

        private void StartStopPrint(bool start)
        {
            // Both buttons are disabled before the trigger job is queued; this method does not
            // re-enable them.
            startPrintButton.Enabled = false;
            stopPrintButton.Enabled = false;
            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.SetPrintTriggerStatus, start);
            job.JobCompletedEvent += PrintTriggerStatusChanged_JobCompletedEvent;
            jobList.Add(job);
            ExecuteJobs(jobList);
        }

        private void StartStopRepeatPrint(bool start)
        {
            startRepeatButton.Enabled = false;
            stopRepeatButton.Enabled = false;
            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job;
            // Starting sets the print trigger first and then manual repeat. Stopping sends only
            // the manual repeat change and leaves the trigger untouched.
            if (start)
            {
                job = new PrinterJob(PrinterJobTypeEnum.SetPrintTriggerStatus, start);
                job.JobCompletedEvent += PrintTriggerStatusChanged_JobCompletedEvent;
                jobList.Add(job);
            }
            job = new PrinterJob(PrinterJobTypeEnum.SetManualRepeatPrint, start);
            job.JobCompletedEvent += ManualRepeatPrintChanged_JobCompletedEvent;
            jobList.Add(job);
            ExecuteJobs(jobList);
        }

        protected void ReloadMessageList()
        {
            // The form is disabled and the printer's message folder is listed;
            // ListMessageFileJob_JobCompletedEvent receives the listing.
            EnableForm(false);

            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job;
            string remotePath = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER;
            job = new PrinterJob(PrinterJobTypeEnum.ListMessageFolder, remotePath);
            job.JobCompletedEvent += ListMessageFileJob_JobCompletedEvent;
            jobList.Add(job);
            ExecuteJobs(jobList);
        }

        private void SetAsPrintingMessage(string messageFile, bool uploadMessage)
        {
            // Works on the file name without its extension. An empty name returns before the form
            // is disabled and queues nothing.
            string messageFileName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(messageFile);
            if (String.IsNullOrEmpty(messageFileName)) return;

            EnableForm(false);

            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job;
            // The upload keeps the file name with its extension under the printer message folder.
            // It is queued ahead of the build jobs, which refer to the message only by name.
            if (uploadMessage)
            {
                string localFilePath = messageFile;
                string remoteFilePath = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER +
                                        FileIOUtility.GetFileNameFromFullPath(messageFile);
                job = new PrinterJob(PrinterJobTypeEnum.UploadMessageFile, new[] { localFilePath, remoteFilePath });
                jobList.Add(job);
            }
            // The same XML-or-packets choice as the rebuild path, except that the fallback
            // decompresses the named file and loads it in packets.
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.UpdateMessageFields))
            {
                job = new PrinterJob(PrinterJobTypeEnum.UpdatePrintingMessageWithXML, messageFileName);
                job.JobCompletedEvent += BuildMessageJob_JobCompletedEvent;
                jobList.Add(job);
            }
            else
            {
                job = new PrinterJob(PrinterJobTypeEnum.DecompressMessageFile, messageFileName);
                jobList.Add(job);

                job = new PrinterJob(PrinterJobTypeEnum.LoadMessageWithPackets);
                job.JobCompletedEvent += BuildMessageJob_JobCompletedEvent;
                jobList.Add(job);
            }

            // SetPrintingMessage is always queued last, after the build step.
            job = new PrinterJob(PrinterJobTypeEnum.SetPrintingMessage);
            job.JobCompletedEvent += SetPrintingMessage_JobCompletedEvent;
            jobList.Add(job);

            ExecuteJobs(jobList);
        }

        private void DeleteMessagesFromPrinter(string[] messageFiles)
        {
            EnableForm(false);
            List<PrinterJob> jobList = new List<PrinterJob>();
            PrinterJob job;
            // One delete job per file name, followed by a folder listing, so the list handler
            // receives the contents after deletion. An empty array queues only the listing.
            foreach (var messageFile in messageFiles)
            {
                job = new PrinterJob(PrinterJobTypeEnum.DeleteMessageFile, messageFile);
                jobList.Add(job);
            }
            string remotePath = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER;
            job = new PrinterJob(PrinterJobTypeEnum.ListMessageFolder, remotePath);
            job.JobCompletedEvent += ListMessageFileJob_JobCompletedEvent;
            jobList.Add(job);
            ExecuteJobs(jobList);
        }
        #endregion

        #region Event handlers

        private void AlarmLogDlg_AlarmLogClearedHandler(object sender, EventArgs e)
        {
            // Re-posts itself onto the UI thread before touching alarm data and controls.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(AlarmLogDlg_AlarmLogClearedHandler), new[] { sender, e });
                return;
            }

            _alarmData.Reset();
            UpdateUIData_AlarmData();
        }



        #endregion

        #region Job

        /// <summary>
        /// Returns the first job whose type matches and whose input matches by ToString, or null
        /// when none matches. Two null inputs match; null never matches a non-null input. Example:
        /// input 2 matches a job input of "2". For array inputs ToString yields the type name, so
        /// any two string arrays compare equal.
        /// </summary>
        private static PrinterJob GetJobFromList(List<PrinterJob> jobList, PrinterJobTypeEnum jobType, object input = null)
        {
            foreach (var job in jobList)
            {
                if (job.JobType == jobType)
                {
                    if ((input == null && job.Input == null) ||
                        (input != null && job.Input != null && input.ToString() == job.Input.ToString()))
                        return job;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the job from _jobQuene and returns job.Succeeded.
        /// </summary>
        private bool ValidateJobResultAndDoJobCleanup(PrinterJob job, EventHandler jobComleteHandler)
        {
            job.JobCompletedEvent -= jobComleteHandler.Invoke;
            _jobQuene.Remove(job);
            var succeeded = true;
            if (!job.Succeeded)
            {

                // A failure that did not come from a cancel, a pending cancel or a forced stop
                // makes the connection cancel all queued jobs; canceled jobs return false without
                // that cascade.
                if (!job.Canceled && !job.CancelPending && job.CompleteType != ProcessCompleteTypeEnum.ForcedToStop)
                {
                    if (_printer != null)
                    {
                        _printer.PrinterConnection.NotifyToCancelAllJobs();
                    }
                }
                succeeded = false;
            }
            return succeeded;
        }

        private void SetCommunicationStatus(string printerStatusImageKey, string printerRequestImageKey, string infoText, bool errorStatus)
        {
            // Re-posts onto the UI thread, then does nothing if the form is disposed or disposing.
            if (InvokeRequired)
            {
                BeginInvoke(new SetCommunicationStatusDelegate(SetCommunicationStatus), printerStatusImageKey, printerRequestImageKey, infoText, errorStatus);
                return;
            }

            try
            {
                if (IsDisposed || Disposing)
                    return;
                // A null or empty image key leaves that label's image unchanged, and a null
                // infoText leaves the text and color unchanged.
                if (printerStatusImageKey != null)
                {
                    if (printerStatusImageKey != string.Empty)
                    {
                        printerStatusToolStripStatusLabel.Image = printerStatusImageList.Images[printerStatusImageKey];
                    }
                }
                if (printerRequestImageKey != null)
                {
                    if (printerRequestImageKey != string.Empty)
                    {
                        communicationStatusToolStripStatusLabel.Image = printerStatusImageList.Images[printerRequestImageKey];
                    }
                }
                if (infoText != null)
                {
                    communicationInfoToolStripStatusLabel.ForeColor = errorStatus ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
                    // Only the first line is shown, cut at 150 characters with "..." appended.
                    // Example: "Timeout\nDetails" shows "Timeout"; a 200-character single line
                    // shows its first 150 characters plus "...". Error text is red.
                    int endIndex = infoText.IndexOf('\n');
                    if (endIndex < 0)
                        endIndex = infoText.Length;
                    bool truncated = endIndex > 150;
                    if (truncated)
                        endIndex = 150;
                    communicationInfoToolStripStatusLabel.Text = GeneralUtility.Left(infoText, endIndex) + (truncated ? "..." : null);
                }

                statusStrip.Update();
            }
            catch
            {
            }
        }

        private void GeneralJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(GeneralJob_JobCompletedEvent), sender, e);
                return;
            }
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                // Performs only the cleanup; the job's output is not used.
                ValidateJobResultAndDoJobCleanup(job, GeneralJob_JobCompletedEvent);
            }
        }

        private void GetNetIFTypeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(GetNetIFTypeJob_JobCompletedEvent), sender, e);
                return;
            }
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetNetIFTypeJob_JobCompletedEvent))
                {
                    // On success the output is stored as a string and the network interface
                    // display is refreshed.
                    string strNetIFType = job.Output as string;
                    SetPrinterInfo(PROP_NET_IFTYPE, strNetIFType);
                    UpdateUIData_NetIFType();
                }
            }
        }

        private void GetSystemInfoJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(GetSystemInfoJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetSystemInfoJob_JobCompletedEvent))
                {
                    string output = job.Output as string;
                    SetPrinterInfo(PROP_SYSTEM_INFORMATION, output);
                    // _connectedHeadCount is taken from the printer after system info arrives; the
                    // head temperature and preview loops use it.
                    _connectedHeadCount = _printer.ConnectedHeads;
                }

            }
        }

        private void GetPrinterNameJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(GetPrinterNameJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetPrinterNameJob_JobCompletedEvent))
                {
                    SetPrinterInfo(PROP_PRINTER_NAME, job.Output as string);
                }


            }
        }

        private void GetPrintheadVersionJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(GetPrintheadVersionJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetPrintheadVersionJob_JobCompletedEvent))
                {
                    // Stores the printer's combined version string rather than the job output.
                    SetPrinterInfo(PROP_PRINTHEAD_VERSION, _printer.PrintheadVersionString);
                }
            }
        }

        private void GetRemoteMode_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(GetRemoteMode_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetRemoteMode_JobCompletedEvent))
                {
                    // The raw output object is stored without conversion.
                    SetPrinterInfo(PROP_REMOTE_MODE, job.Output);
                }
            }
        }

        private void CIJGetVersion_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(CIJGetVersion_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, CIJGetVersion_JobCompletedEvent))
                {
                    SetPrinterInfo(PROP_CIJ_VERSION, job.Output);
                }
            }
        }

        private void CIJGetRFIDChipMode_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(CIJGetRFIDChipMode_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, CIJGetRFIDChipMode_JobCompletedEvent))
                {
                    SetPrinterInfo(PROP_CIJ_RFID_CHIP_MODE, job.Output);
                }
            }
        }

        private void GetInitialOperatorMode_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(GetInitialOperatorMode_JobCompletedEvent), sender, e);
                return;
            }
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetInitialOperatorMode_JobCompletedEvent))
                {
                    // The cast expects Output to hold a PrinterOperatorModeEnum value.
                    _originalOperatorMode = (PrinterOperatorModeEnum)job.Output;
                }
            }
        }

        private void BuildMessageJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(BuildMessageJob_JobCompletedEvent), sender, e);
                return;
            }
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                // Cleanup always runs. An error dialog appears only when the completion type is
                // neither Success nor ValidationFail and the job carries a UI message.
                ValidateJobResultAndDoJobCleanup(job, BuildMessageJob_JobCompletedEvent);
                if (job.CompleteType != ProcessCompleteTypeEnum.Success && job.CompleteType != ProcessCompleteTypeEnum.ValidationFail && !string.IsNullOrEmpty(job.CommandResultUIMessage))
                {
                    GeneralUtility.ShowError(this, job.CommandResultUIMessage, null);

                }
            }
        }
        #endregion
    }
}
