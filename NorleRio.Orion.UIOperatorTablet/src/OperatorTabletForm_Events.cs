/*
 * Handles the completion of printer jobs and shows their results on the operator tablet form. Each
 * handler that may run off the UI thread first re-queues itself onto it with BeginInvoke. It then
 * checks the job with ValidateJobResultAndDoJobCleanup, copies the job's Output into printer info
 * properties, and refreshes only the parts of the form picked by UIUpdateFlagEnum flags. Message
 * handling shares several fields: CheckAndInputUserDataAndSetAsPrintingMessage fills the head
 * arrays, repeat mode, user data flag, raster mode and downloaded file path, and
 * SetPrintingMessage_JobCompletedEvent writes those stored values into printer info. The download
 * handlers take the local message path from Input[0] and pass it on to setting, previewing or
 * describing the message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.Host;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    partial class OperatorTabletForm
    {
        #region Event handlers

        /// <summary>
        /// Stores the field values left by CheckAndInputUserDataAndSetAsPrintingMessage as printer
        /// info. It then refreshes the message list, user data button and trigger status, reloads
        /// the preview and switches the form to the home view.
        /// </summary>
        private void SetPrintingMessage_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job events can be raised on a worker thread, and controls may only be touched on the
            // UI thread. BeginInvoke queues this same handler with the same sender and args and
            // returns at once without waiting. The real work happens on that second call.
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(SetPrintingMessage_JobCompletedEvent), sender, e);
                return;
            }

            // Called before the null and validation checks, so the form is re-enabled on every
            // path of the UI-thread call, including a missing or failed job.
            EnableForm(true);

            PrinterJob job = sender as PrinterJob;
            if (job == null)
                return;
            // The check receives this handler itself. When it returns false, none of the stored
            // message state is applied.
            if (!ValidateJobResultAndDoJobCleanup(job, SetPrintingMessage_JobCompletedEvent))
                return;
            // The result is null when Output is not a string, and that null is stored as the
            // printing message.
            string resultMessage = job.Output as string;

            SetPrinterInfo(PROP_PRINTING_MESSAGE, resultMessage);
            SetPrinterInfo(PROP_LOCAL_MESSAGE_FILE, _downloadedPrintingMessage);
            SetPrinterInfo(PROP_IS_USERDATA_MESSAGE, _containsUserData);
            SetPrinterInfo(PROP_IS_REPEATMODE_MESSAGE, _repeatMode);
            SetPrinterInfo(PROP_CIJ_RASTER_MODE, (int)_rasterMode);
            // The three head arrays are allocated together at _connectedHeadCount, so one bound
            // serves all three. Property names are 1-based, so with i = 0 the format gives the
            // name for head 1.
            for (int i = 0; i < _printheadMargins.Length; i++)
            {
                SetPrinterInfo(string.Format(PROP_SUBSTRATEWIDTH_BASE, i + 1), _substrateWidths[i]);
                SetPrinterInfo(string.Format(PROP_PRINTHEADMARGIN_BASE, i + 1), _printheadMargins[i]);
                SetPrinterInfo(string.Format(PROP_PRINTHEADJETS_BASE, i + 1), _printheadJets[i]);
            }

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.CurrentPrintingInMessageList | UIUpdateFlagEnum.UserDataButton | UIUpdateFlagEnum.PrintTriggerStatus);

            ReloadPrintPreview(true);
            // Acts as if the home navigator button had been clicked, with null event args.
            navigatorRadioButton_Clicked(this.homeRadioButton, null);

            NotifyPrintingMessageChanged();
        }

        /// <summary>
        /// Replaces the message file list with the parsed entries whose names end in .orion. Empty
        /// lines and lines that Parse rejects are skipped. A null or failed job leaves the previous
        /// list untouched. EnableForm at the end runs on every UI-thread path.
        /// </summary>
        private void ListMessageFileJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(ListMessageFileJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, ListMessageFileJob_JobCompletedEvent))
                {
                    List<MessageModel.MessageFileInfo> messageFileList = new List<MessageModel.MessageFileInfo>();
                    string[] resultMessage = job.Output as string[];
                    MessageModel.MessageFileInfo info = null;
                    // A null or empty output gives an empty list, and that empty list still
                    // replaces the old one.
                    if (resultMessage != null && resultMessage.Length > 0)
                    {
                        foreach (string one in resultMessage)
                        {
                            if (string.IsNullOrEmpty(one))
                                continue;
                            // A new info object is made for each line, so every list entry is its
                            // own instance. An entry that fails to parse is dropped.
                            info = new MessageModel.MessageFileInfo();
                            if (info.Parse(one))
                            {
                                // The match ignores case, so "Label.ORION" is accepted while
                                // "Label.orion.bak" is not.
                                if (info.FileName.EndsWith(".orion", StringComparison.OrdinalIgnoreCase))
                                {
                                    messageFileList.Add(info);
                                }
                            }
                        }
                    }

                    // A new list is assigned rather than the old one being changed, then the
                    // message list tab is redrawn from it.
                    _messageFileList = messageFileList;
                    UpdateUIData_MessageListTab();
                }
            }
            EnableForm(true);
        }

        /// <summary>
        /// Counts completed preview jobs and refreshes the preview once the count reaches the
        /// printhead count in the message, then resets. With two heads, the first completion gives
        /// count 1 and nothing happens; the second gives 2, so the preview refreshes and the count
        /// returns to 0. A count of zero or less refreshes on every completion.
        /// </summary>
        private void ReloadPrintPreviewJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(ReloadPrintPreviewJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job == null)
                return;
            bool isJobOK = ValidateJobResultAndDoJobCleanup(job, ReloadPrintPreviewJob_JobCompletedEvent);
            if (!isJobOK)
            {
                string[] input = job.Input as string[];
                if (input != null && input.Length > 0)
                    FileIOUtility.TryDeleteFile(input[0]);  // The temporary bitmap file which is generated from the printer preview file
            }

            // Failed jobs are counted too, so one failing head does not hold back the refresh for
            // the others. Only a null sender is left uncounted.
            _printPreviewImageCount++;
            if (_printPreviewImageCount >= GetPrintheadCountInMessage())
            {
                UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrintPreview);
                _printPreviewImageCount = 0;
            }
        }

        /// <summary>
        /// Stores the jetting status from the job. Output must be a boxed int for the cast. The
        /// trigger status area is redrawn even when the job is null or failed, so it shows the last
        /// stored value.
        /// </summary>
        private void JettingStatusChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(JettingStatusChanged_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, JettingStatusChanged_JobCompletedEvent))
                {
                    SetPrinterInfo(PROP_JETTING_STATUS, (int)job.Output);
                }
            }

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrintTriggerStatus);
        }

        private void ReadProductionCounter_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(ReadProductionCounter_JobCompletedEvent), sender, e);
                return;
            }

            // Stamped before any check, so a failed read still counts as a reload for timing
            // purposes.
            _lastReloadProductionCounter = DateTime.Now;
            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, ReadProductionCounter_JobCompletedEvent))
                {
                    // Output must be a boxed int; the counter goes straight to the counter display
                    // without being stored as printer info here.
                    int count = (int)job.Output;
                    UpdateUIData_ProductionCounter(count);
                }
            }
        }

        /// <summary>
        /// Same pattern as the jetting handler: a boxed int Output goes to the print status
        /// property, and the trigger area is always redrawn.
        /// </summary>
        private void PrintTriggerStatusChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(PrintTriggerStatusChanged_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, PrintTriggerStatusChanged_JobCompletedEvent))
                {
                    SetPrinterInfo(PROP_PRINT_STATUS, (int)job.Output);
                }
            }

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrintTriggerStatus);
        }

        private void RepeatTriggerChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(RepeatTriggerChanged_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, RepeatTriggerChanged_JobCompletedEvent))
                {
                    // Unlike the sibling handlers, Output is stored without an int cast, whatever
                    // type it has.
                    SetPrinterInfo(PROP_REPEAT_TRIGGER, job.Output);
                }
            }

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrintTriggerStatus);
        }

        /// <summary>
        /// Stores the manual repeat print state from a boxed int Output and always redraws the
        /// trigger status area.
        /// </summary>
        private void ManualRepeatPrintChanged_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(ManualRepeatPrintChanged_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, ManualRepeatPrintChanged_JobCompletedEvent))
                {
                    SetPrinterInfo(PROP_MANUAL_REPEAT_PRINT, (int)job.Output);
                }
            }

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrintTriggerStatus);
        }

        /// <summary>
        /// Applies a fresh status read from the printer connection. It compares the read with the
        /// values stored before, then picks which UI parts to redraw and which follow-up work to
        /// start.
        /// </summary>
        private void ReloadPrintStatusJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(ReloadPrintStatusJob_JobCompletedEvent), sender, e);
                return;
            }

            // Both timestamps are set because this status read also carries the production
            // counter, so a separate counter read is not needed straight away.
            _lastReloadPrintStatusTime = DateTime.Now;
            _lastReloadProductionCounter = _lastReloadPrintStatusTime;

            PrinterJob job = sender as PrinterJob;
            if (job == null)
                return;
            if (!ValidateJobResultAndDoJobCleanup(job, ReloadPrintStatusJob_JobCompletedEvent))
                return;
            if (_printer == null)
                return;
            // The previous values must be read before the SetPrinterInfo calls below overwrite
            // them, or every comparison would see no change. The -1 default makes the first read
            // always differ from the current counter.
            int prevCounter = _printerInfo.GetIntProperty(PROP_PRODUCTION_COUNTER, -1);
            var curCounter = _printer.PrinterConnection.StatusData.ProductionCounter;
            string prevPrintingMessage = GetPrinterInfo(PROP_PRINTING_MESSAGE);
            string messageFile = _printer.PrinterConnection.StatusData.PrintingMessage;
            string prevOperatorMode = _printerInfo.GetProperty(PROP_PRINTER_OPERATORMODE, string.Empty);
            string curOperatorMode = _printer.PrinterConnection.StatusData.PrinterOperatorMode.ToString();

            SetPrinterInfo(PROP_PRINTER_TIME_OFFSET, _printer.PrinterConnection.StatusData.PrinterTimeSpanSeconds);
            SetPrinterInfo(PROP_PRINTER_TIME, _printer.PrinterConnection.StatusData.PrinterTime);
            SetPrinterInfo(PROP_PRODUCTION_COUNTER, curCounter);
            SetPrinterInfo(PROP_INK_LEVELS, _printer.PrinterConnection.StatusData.InkLevelData);
            SetPrinterInfo(PROP_PRINTING_MESSAGE, messageFile);
            SetPrinterInfo(PROP_PRINTER_OPERATORMODE, curOperatorMode);
            SetPrinterInfo(PROP_PRINTER_SPITMODE, _printer.PrinterConnection.StatusData.SpitMode);

            // These parts are redrawn on every successful read. The message list highlight and the
            // operator mode are added only when their values changed.
            UIUpdateFlagEnum uiUpdateFlag = UIUpdateFlagEnum.PrinterTime | UIUpdateFlagEnum.PrintingMessage | UIUpdateFlagEnum.ProductionCounter | UIUpdateFlagEnum.InkLevels | UIUpdateFlagEnum.SpitMode;
            if (messageFile != prevPrintingMessage)
                uiUpdateFlag |= UIUpdateFlagEnum.CurrentPrintingInMessageList;
            if (curOperatorMode != prevOperatorMode)
                uiUpdateFlag |= UIUpdateFlagEnum.PrinterOperatorMode;
            UpdateUIData_PrinterStatus(uiUpdateFlag);

            // An empty message name means nothing is printing. The form is re-enabled only on that
            // branch.
            if (!string.IsNullOrEmpty(messageFile))
            {
                if (messageFile != prevPrintingMessage)
                {
                    // A new printing message triggers a download of its file and of the counter
                    // list, so local data follows the printer.
                    DownloadPrintingMessage();
                    CheckAndGetCounterList();
                }

                // The flag is a one-shot: it is cleared before the rebuild, so the rebuild runs
                // once per setting and replaces the plain preview reload for that pass.
                if (_syncDatetime)
                {
                    _syncDatetime = false;
                    RebuildMessageAndReloadPrintPreview();
                }
                else
                {
                    // Any one condition is enough. For example, the counter moving from 100 to 101
                    // with the same message reloads the preview.
                    if ((messageFile != prevPrintingMessage) || (prevCounter != curCounter) || !IsPreviewBitmapOK())
                    {
                        ReloadPrintPreview(true);
                    }
                }
            }
            else
            {
                EnableForm(true);
            }
        }

        /// <summary>
        /// Updates one printhead's temperature inside the stored comma list, which holds one entry
        /// per connected head. Input is the 1-based head number and Output the temperature. For
        /// example, with "35,40", three connected heads and head 3 reporting 42, the stored list
        /// becomes "35,40,42".
        /// </summary>
        private void GetHeadTemperatureJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(GetHeadTemperatureJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetHeadTemperatureJob_JobCompletedEvent))
                {
                    int printheadNumber = (int)job.Input;
                    float[] ret = GeneralUtility.DelimitedStringToFloatArray(_printerInfo.GetProperty(PROP_HEAD_TEMPERATURE, string.Empty), ",", -1f);
                    // The list is resized to the current connected head count. Entries past the
                    // end of the old list are filled with -1000, and old entries past the new
                    // count are dropped.
                    float[] temperatures = new float[_connectedHeadCount];
                    for (int i = 0; i < temperatures.Length; i++)
                    {
                        if (ret != null && i < ret.Length)
                            temperatures[i] = ret[i];
                        else
                            temperatures[i] = -1000f;
                    }
                    if ((printheadNumber - 1) < temperatures.Length)
                    {
                        // A NotSupported result still passes validation and reaches this point. It
                        // marks the head with the same -1000 value used for missing entries rather
                        // than reading Output.
                        if (job.CommandResult == TcpFtpCommandResultEnum.NotSupported)
                            temperatures[printheadNumber - 1] = -1000f;
                        else
                            temperatures[printheadNumber - 1] = (int)job.Output;
                    }
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < temperatures.Length; i++)
                    {
                        if (sb.Length > 0)
                            sb.Append(",");
                        // The "0" format rounds earlier float entries to whole numbers, so 35.6 is
                        // written as 36.
                        sb.Append(temperatures[i].ToString("0"));   // Yes should be output as temperature degree without precision
                    }

                    _printerInfo.SetProperty(PROP_HEAD_TEMPERATURE, sb.ToString());
                    // The alarm data receives the same joined string that was just stored, so high
                    // temperature alarms follow the new values.
                    _alarmData.SetHeadTemperatureHighData(_printer, sb.ToString());
                    UpdateUIData_PrinterStatus(UIUpdateFlagEnum.HeadTemperature);
                }
            }

            // The alarm areas are redrawn on every UI-thread path, including a null or failed job.
            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.AlarmData | UIUpdateFlagEnum.NeedConfirmOnFixAlarm);
        }

        private void GetAlarmData_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(GetAlarmData_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetAlarmData_JobCompletedEvent))
                {
                    // Output is passed as a string; a non-string Output arrives as null.
                    _alarmData.SetData(_printer, job.Output as string);
                }
            }

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.AlarmData | UIUpdateFlagEnum.NeedConfirmOnFixAlarm);
        }

        /// <summary>
        /// Applies a downloaded printing message's settings to printer info. Local arrays are used
        /// here instead of the shared fields. Input[0] is the local file path, and it is read
        /// before validation so the error message can name the file.
        /// </summary>
        private void DownloadPrintingMessageJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(DownloadPrintingMessageJob_JobCompletedEvent), sender, e);
                return;
            }

            EnableForm(true);

            PrinterJob job = sender as PrinterJob;
            if (job == null)
                return;
            string[] input = job.Input as string[];
            string messageFile = input[0];
            if (!ValidateJobResultAndDoJobCleanup(job, DownloadPrintingMessageJob_JobCompletedEvent))
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_RETRIEVEPRINTINGMESSAGE") + "\r\n\r\n" + FileIOUtility.GetFileNameFromFullPath(messageFile));
                return;
            }

            string printerId;
            bool repeatMode, containsUserData;
            int[] substrateWidths = new int[_connectedHeadCount], printheadMargins = new int[_connectedHeadCount], printheadJets = new int[_connectedHeadCount];
            MessageModel.PrinterData.RasterModeEnum rasterMode;
            List<PropertyList> userDataList = new List<PropertyList>();
            List<PropertyList> elementNameList = new List<PropertyList>();
            // If the message cannot be read, the freshly allocated arrays keep their zero values
            // and are stored as such, along with repeat off and raster None.
            GetMessageInformation(messageFile, out printerId, out repeatMode, out containsUserData, out rasterMode, ref substrateWidths, ref printheadMargins, ref printheadJets, null, elementNameList);
            SetPrinterInfo(PROP_LOCAL_MESSAGE_FILE, messageFile);
            SetPrinterInfo(PROP_IS_USERDATA_MESSAGE, containsUserData);
            SetPrinterInfo(PROP_IS_REPEATMODE_MESSAGE, repeatMode);
            SetPrinterInfo(PROP_CIJ_RASTER_MODE, (int)rasterMode);
            // Read before the per-head properties are rewritten and compared afterwards, so the
            // preview is reloaded only when the two calls give different counts.
            int prevPrintheadCount = GetPrintheadCountInMessage();
            for (int i = 0; i < printheadMargins.Length; i++)
            {
                SetPrinterInfo(string.Format(PROP_SUBSTRATEWIDTH_BASE, i + 1), substrateWidths[i]);
                SetPrinterInfo(string.Format(PROP_PRINTHEADMARGIN_BASE, i + 1), printheadMargins[i]);
                SetPrinterInfo(string.Format(PROP_PRINTHEADJETS_BASE, i + 1), printheadJets[i]);
            }
            if (prevPrintheadCount != GetPrintheadCountInMessage())
            {
                ReloadPrintPreview(true);
            }

            // Clear and AddRange keep the same list instance, so any holder of _elementNameList
            // sees the new names.
            _elementNameList.Clear();
            _elementNameList.AddRange(elementNameList);

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.UserDataButton | UIUpdateFlagEnum.PrintTriggerStatus);
        }

        /// <summary>
        /// Downloads a message file and then makes it the printing message. Passing true means even
        /// a message without user data is set.
        /// </summary>
        private void DownloadMessageFromPrinterToSetPrintingMessage_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(DownloadMessageFromPrinterToSetPrintingMessage_JobCompletedEvent), sender, e);
                return;
            }

            EnableForm(true);

            PrinterJob job = sender as PrinterJob;
            if (job == null)
                return;
            string[] input = job.Input as string[];
            string messageFile = input[0];
            if (ValidateJobResultAndDoJobCleanup(job, DownloadMessageFromPrinterToSetPrintingMessage_JobCompletedEvent))
            {
                CheckAndInputUserDataAndSetAsPrintingMessage(messageFile, true);
            }
            else
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_RETRIEVEPRINTINGMESSAGE") + "\r\n\r\n" + FileIOUtility.GetFileNameFromFullPath(messageFile));
            }
        }

        /// <summary>
        /// Passing false means only a user data message is sent through SetAsPrintingMessage. The
        /// preview is reloaded in every success case, including when the user cancels the data
        /// entry.
        /// </summary>
        private void DownloadMessageFromPrinterDBServerMessage_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(DownloadMessageFromPrinterDBServerMessage_JobCompletedEvent), sender, e);
                return;
            }

            EnableForm(true);

            PrinterJob job = sender as PrinterJob;
            if (job == null)
                return;
            string[] input = job.Input as string[];
            string messageFile = input[0];
            if (ValidateJobResultAndDoJobCleanup(job, DownloadMessageFromPrinterDBServerMessage_JobCompletedEvent))
            {
                CheckAndInputUserDataAndSetAsPrintingMessage(messageFile, false);
                ReloadPrintPreview(true);
            }
            else
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_RETRIEVEPRINTINGMESSAGE") + "\r\n\r\n" + FileIOUtility.GetFileNameFromFullPath(messageFile));
            }
        }

        /// <summary>
        /// Opens the downloaded file in the preview dialog, which also deletes the file afterwards.
        /// </summary>
        private void DownloadMessageFromPrinterToPreview_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(DownloadMessageFromPrinterToPreview_JobCompletedEvent), sender, e);
                return;
            }

            EnableForm(true);

            PrinterJob job = sender as PrinterJob;
            if (job == null)
                return;
            string[] input = job.Input as string[];
            string messageFile = input[0];
            if (ValidateJobResultAndDoJobCleanup(job, DownloadMessageFromPrinterToPreview_JobCompletedEvent))
            {
                PreviewMessage(messageFile);
            }
            else
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_RETRIEVEPRINTINGMESSAGE") + "\r\n\r\n" + FileIOUtility.GetFileNameFromFullPath(messageFile));
            }
        }

        /// <summary>
        /// Unpacks the message into a folder, looks for Graphics\Preview\preview.xml and shows it
        /// in a modal dialog. It tells the user when no preview exists and shows any failure as an
        /// error.
        /// </summary>
        private void PreviewMessage(string messageFile)
        {
            string extractFolder = string.Empty;

            try
            {
                string messageName = FileIOUtility.GetFileNameFromFullPath(messageFile);

                // Extract the data files
                if (!PrintNodeStorageAgentInstance.ExtractMessageFiles(messageFile, ref extractFolder))
                {
                    // Throwing sends the failure to the catch below, which shows it to the user.
                    // The finally block still cleans up.
                    throw new Exception("Failed to extract message " + messageName);
                }

                string previewFolder = FileIOUtility.NormalizeFolderName(extractFolder) + "Graphics\\Preview\\";
                string previewFile = previewFolder + "preview.xml";
                if (Directory.Exists(previewFolder) && File.Exists(previewFile))
                {
                    using (MessagePreviewForm frm = new MessagePreviewForm())
                    {
                        frm.Initialize(messageName, previewFile);
                        frm.ShowDialog();
                    }
                }
                else
                {
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("OPERATOR_INFO_NOPREVIEWFILE"));
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                // Runs on every path, after the dialog closes or an error occurs. The extracted
                // folder and the downloaded message file are both removed, so the file cannot be
                // used after this call.
                FileIOUtility.DeleteFolder(extractFolder);
                FileIOUtility.TryDeleteFile(messageFile);
            }
        }

        /// <summary>
        /// Reads the message into the shared head arrays and message flags that
        /// SetPrintingMessage_JobCompletedEvent later stores. Those fields are overwritten even
        /// when the message turns out to be invalid. It returns false for an invalid message or
        /// cancelled user data.
        /// </summary>
        private bool CheckAndInputUserDataAndSetAsPrintingMessage(string messageFile, bool forceSetAsPrintingMessage)
        {
            bool ok = false;
            string printerId;
            List<PropertyList> userDataList = new List<PropertyList>();
            _substrateWidths = new int[_connectedHeadCount];
            _printheadMargins = new int[_connectedHeadCount];
            _printheadJets = new int[_connectedHeadCount];
            List<PropertyList> elementNameList = new List<PropertyList>();
            bool validMsg = GetMessageInformation(messageFile, out printerId, out _repeatMode, out _containsUserData, out _rasterMode, ref _substrateWidths, ref _printheadMargins, ref _printheadJets, userDataList, elementNameList);
            if (validMsg)
            {
                _downloadedPrintingMessage = messageFile;

                // If the message is a user data message, ask for user data inputs
                if (_containsUserData)
                    ok = InputUserDataAndUpdateMessageFile(messageFile, printerId, userDataList);
                else
                    ok = true;
                if (ok)
                {
                    // With user data and entry done, the message is set with user data. Without
                    // user data it is set only when forced; otherwise nothing is sent and true is
                    // still returned.
                    if (_containsUserData || forceSetAsPrintingMessage)
                    {
                        SetAsPrintingMessage(messageFile, _containsUserData);
                    }
                }
                else
                {
                    // If user cancel it, refresh the current printing message, it may be different to the one selected from message file list
                    UpdateUIData_PrinterStatus(UIUpdateFlagEnum.CurrentPrintingInMessageList | UIUpdateFlagEnum.UserDataButton | UIUpdateFlagEnum.PrintTriggerStatus);
                }
            }
            else
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_INVALIDMSGFILE", messageFile));
            }
            return ok;
        }

        /// <summary>
        /// Loads the auto data entries of the current printing message from its copy in the temp
        /// folder. For a printing message named "Box", the path is the temp folder plus
        /// "Box.orion". It returns true only when at least one entry was found.
        /// </summary>
        private bool GetMessageInformation_AutoDataList(List<PropertyList> autoDataList)
        {
            bool ok = false;
            autoDataList.Clear();
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string pathName = _tempFolder + GetPrintingMessage() + ".orion";
                string printerType = string.Empty;
                MessageModel.QuickGetMessageAutoDataList(pathName, out printerType, autoDataList);
                // The wait cursor is restored on both paths before any message box is shown.
                this.Cursor = Cursors.Default;
                if (autoDataList.Count == 0)
                {
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("OPERATOR_ERROR_NOAUTODATA"));
                }
                else
                {
                    ok = true;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_LOADAUTODATAFAILURE", ex.Message));
            }

            return ok;
        }

        /// <summary>
        /// Reads repeat mode, raster mode and per-head layout from a message file. Head slots with
        /// no valid auto data are marked with -1 for margin and jets. It returns false when the
        /// quick read fails, leaving the arrays as the caller passed them.
        /// </summary>
        private bool GetMessageInformation(string messageFile, out string printerId, out bool repeatMode, out bool containsUserData, out MessageModel.PrinterData.RasterModeEnum rasterMode, ref int[] substrateWidths, ref int[] printheadMargins, ref int[] printheadJets, IList<PropertyList> userDataList, IList<PropertyList> elementNameList)
        {
            // Out parameters must be assigned on every path, so the defaults are set before the
            // read.
            repeatMode = false;
            rasterMode = MessageModel.PrinterData.RasterModeEnum.None;
            PropertyList props = new PropertyList();
            List<PropertyList> autoDataList = new List<PropertyList>();

            if (MessageModel.QuickGetMessageInformation(messageFile, out printerId, out containsUserData, props, autoDataList, userDataList, elementNameList))
            {
                repeatMode = props.GetBoolProperty("Repeat Mode", false);
                string tmp = props.GetProperty("Raster Mode", string.Empty);
                if (!string.IsNullOrWhiteSpace(tmp))
                {
                    // Parsing ignores case. A failed parse sets rasterMode to the enum's zero
                    // value, which replaces the None assigned above.
                    Enum.TryParse<MessageModel.PrinterData.RasterModeEnum>(tmp, true, out rasterMode);
                }
                // Only margins and jets are reset. Substrate widths keep the caller's values,
                // which are zero for fresh arrays. The loop bound assumes the three arrays are at
                // least as long as printheadMargins.
                for (int i = 0; i < printheadMargins.Length; i++)
                {
                    printheadMargins[i] = -1;
                    printheadJets[i] = -1;
                }
                int substrateWidth, leftMargin, rightMargin, jetsCount, printheadNumber;

                foreach (PropertyList autoData in autoDataList)
                {
                    substrateWidth = autoData.GetIntProperty("Substrate Jet Width", 0);
                    leftMargin = autoData.GetIntProperty("Element Left Margin", 0);
                    rightMargin = autoData.GetIntProperty("Element Right Margin", 0);
                    jetsCount = autoData.GetIntProperty("@jets", 0);
                    printheadNumber = 0;
                    // The auto data Id is taken as a 1-based head number, and non-numeric Ids are
                    // skipped.
                    if (int.TryParse(autoData.Id, out printheadNumber))
                    {
                        // A head is accepted only when the width is positive and the margins fit
                        // inside it. With width 500, left 20 and right 30, the sum 50 fits, and Id
                        // "2" is stored at index 1. With left 300 and right 250 the sum 550 does
                        // not fit, so that head stays at -1.
                        if (substrateWidth > 0 && leftMargin + rightMargin < substrateWidth)
                        {
                            if (printheadNumber - 1 < printheadMargins.Length)
                            {
                                substrateWidths[printheadNumber - 1] = substrateWidth;
                                printheadMargins[printheadNumber - 1] = leftMargin;
                                printheadJets[printheadNumber - 1] = jetsCount;
                            }
                        }
                    }
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Asks the user for the message's user data and writes the answers into the message file.
        /// For printer types with ExtendedStaticBmp, the message is also opened and saved again
        /// through MessageModel. An exception there is shown in full and gives false.
        /// </summary>
        private bool InputUserDataAndUpdateMessageFile(string messageFile, string printerId, List<PropertyList> userDataList)
        {
            // A cancelled dialog returns false before the file is changed.
            if (GetUserDataUI(userDataList, messageFile) == false)
                return false;
            bool ret = MessageModel.QuickUpdateMessageUserData(messageFile, printerId, userDataList);
            if (ret && _printer != null && _printer.PrinterType.ExtendedStaticBmp)
            {
                try
                {
                    MessageModel message = new MessageModel();
                    message.OpenMessage(null, messageFile);
                    message.Save();
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(this, ex.ToString());
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Shows the user data dialog and returns true only when it closes with OK. A null or empty
        /// list returns false without a dialog, so the caller treats it like a cancel.
        /// </summary>
        private bool GetUserDataUI(List<PropertyList> userDataList, string messageFile)
        {
            bool ret = false;
            if (userDataList != null && userDataList.Count > 0)
            {
                using (UserDataForm frm = new UserDataForm())
                {
                    frm.Initialize(messageFile, _printer, userDataList);
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// When the system resumes from sleep and a printer is attached, a fresh status read is
        /// started through ReloadPrintStatus.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (e.Mode == Microsoft.Win32.PowerModes.Resume && _printer != null)
            {
                ReloadPrintStatus(false);
            }
        }

        #endregion
    }
}
