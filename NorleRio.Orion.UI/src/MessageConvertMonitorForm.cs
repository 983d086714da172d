/*
 * Finds the .orion message files under a source folder, lists them and converts each one to the
 * structure of a target print node, saving the result under a target folder with the same relative
 * path. Initialize builds the file list and stores the settings, and the Shown handler then fills
 * the list view and runs StartMessageFileConversion. That method calls ConvertBatchMessages, which
 * passes each pending file through ConvertMessage, CheckAndSyncMessageWithPrintNode and
 * SyncMessageWithPrintNode. Printhead mappings the user picks can be cached by the source
 * print-node layout, so later files with the same layout skip the mapping dialog. Each file's
 * status in MessageFileItem drives its row icon, the counters and the progress bar, while
 * _okToClose blocks closing during a batch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class MessageConvertMonitorForm : OrionFormBase
    {
        #region class MessageFileItem
        /// <summary>
        /// One entry per found message file, holding its path, its conversion status and its row in
        /// filesListView.
        /// </summary>
        private class MessageFileItem
        {
            /// <summary>
            /// Path left after the source folder prefix is cut off; ConvertMessage appends it to
            /// both _sourceFolder and _targetFolder to build the input and output paths.
            /// </summary>
            public string RelativeFilePathName;

            public MessageConvertStatusEnum Status;

            /// <summary>
            /// -1 until set; Initialize sets it to the list position and LoadData overwrites it
            /// with the list view row index, which UpdateFileItemStatus uses to find the row.
            /// </summary>
            public int Index;

            #region Constructor
            public MessageFileItem()
            {
                this.RelativeFilePathName = String.Empty;
                this.Status = MessageConvertStatusEnum.Initial;
                this.Index = -1;
            }

            public MessageFileItem(string relativeFilePathName)
                : this()
            {
                this.RelativeFilePathName = relativeFilePathName;
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// Per-file lifecycle: Initial, then Execute while converting, then one of the final
        /// states. ConvertBatchMessages only picks up Initial items, and StartMessageFileConversion
        /// resets every non-Success item back to Initial.
        /// </summary>
        public enum MessageConvertStatusEnum
        {
            Initial,
            Execute,
            Success,
            Failure,
            Skipped,
            Canceled
        }

        /// <summary>
        /// Cache entry that pairs a source print-node layout key with the printhead mapping and
        /// auto-scale mode chosen for it.
        /// </summary>
        internal class PrintNodeMappingData
        {
            public PrintNodeMappingData(string printNodeHashKey, IList<PrintheadModel> mappingHeads, MessageAutoScaleModeEnum autoScaleMode)
            {
                this.PrintNodeHashKey = printNodeHashKey;
                this.MappingPrintheads = mappingHeads;
                this.AutoScaleMode = autoScaleMode;
            }

            /// <summary>
            /// Key produced by GeneratePrintNodeHashKey from the source message's print node.
            /// </summary>
            public string PrintNodeHashKey { get; set; }

            public IList<PrintheadModel> MappingPrintheads { get; set; }

            public MessageAutoScaleModeEnum AutoScaleMode { get; set; }
        }

        #region Constant
        /// <summary>
        /// Image keys that InitializeComponent assigns to imageList slots 0 to 4;
        /// UpdateFileItemStatus picks one per status.
        /// </summary>
        private const string IMAGEKEY_EXECUTING = "Executing";
        private const string IMAGEKEY_SUCCESS = "Success";
        private const string IMAGEKEY_FAILURE = "Failure";
        private const string IMAGEKEY_SKIPPED = "Skipped";
        private const string IMAGEKEY_CANCELED = "Canceled";
        #endregion

        /// <summary>
        /// False while a batch runs, so FormClosing cancels the close and asks for confirmation
        /// instead.
        /// </summary>
        private bool _okToClose = true;
        private bool _includeSubFolder;
        /// <summary>
        /// Set by Initialize; when false, the Retry button stays hidden and its click handler does
        /// nothing.
        /// </summary>
        private bool _allowRetry = true;

        private List<MessageFileItem> _messageFiles = new List<MessageFileItem>();
        private int _totalFiles;
        private int _totalFilesFinished;
        /// <summary>
        /// Set when the user confirms a close during a batch; the loop checks it before each file
        /// and StartMessageFileConversion closes the form after the batch when it is set.
        /// </summary>
        private bool _userCanceled;
        /// <summary>
        /// Auto-scale mode last confirmed in SyncMessageForm; it seeds the next dialog and is kept
        /// across batches and retries.
        /// </summary>
        private MessageAutoScaleModeEnum _lastAutoScaleMode;
        /// <summary>
        /// Reset at the start of each batch; becomes true once the user agrees to reuse a mapping,
        /// after which the reuse prompt is not shown again in that batch.
        /// </summary>
        private bool _applyMappingToAllSameStructure;
        private PrintNodeModel _targetPrintNode;
        /// <summary>
        /// Target node the cache was built for; GetCachedMappingPrintheads ignores the cache unless
        /// the current target is this same object.
        /// </summary>
        private PrintNodeModel _cachedTargetPrintNode;
        private IDictionary<string, PrintNodeMappingData> _cachedPrintNodeMappingData;

        private string _sourceFolder;
        private string _targetFolder;
        /// <summary>
        /// Format template read from percentLabel's designer text at load, with {0} replaced by the
        /// percent value.
        /// </summary>
        protected string _progressMonitorPercentMacro;

        public MessageConvertMonitorForm()
        {
            this.InitializeComponent();
        }

        #region Form Event Handlers
        /// <summary>
        /// Saves the label's template before clearing it, so later String.Format calls still have
        /// the placeholder.
        /// </summary>
        private void MessageConvertForm_Load(object sender, EventArgs e)
        {
            this._progressMonitorPercentMacro = percentLabel.Text;
            percentLabel.Text = String.Empty;
            _userCanceled = false;
        }


        /// <summary>
        /// Conversion runs on the UI thread once the form is visible; Application.DoEvents calls in
        /// the batch loop keep it responsive.
        /// </summary>
        private void MessageConvertForm_Shown(object sender, EventArgs e)
        {
            LoadData();
            StartMessageFileConversion();
        }

        /// <summary>
        /// While a batch runs, every close attempt is cancelled. A confirmed prompt only sets
        /// _userCanceled; the batch loop stops at the next file and the form closes itself
        /// afterwards. The Cancel button is disabled so the prompt is not raised again.
        /// </summary>
        private void MessageConvertForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_okToClose)
            {
                e.Cancel = true;

                string msg = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");
                if (GeneralUtility.YesToPrompt(this, msg, true, this.Text))
                {
                    _userCanceled = true;
                    cancelButton.Enabled = false;
                }
            }
        }
        #endregion

        #region Control Event Handlers
        /// <summary>
        /// The same button reads Close once the batch ends; either way it goes through the
        /// FormClosing guard.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reruns the batch; only files not already Success are reset and converted again.
        /// </summary>
        private void retryButton_Click(object sender, EventArgs e)
        {
            if (!_allowRetry) return;

            StartMessageFileConversion();
        }
        #endregion

        #region Helper
        /// <summary>
        /// Collects matching files from the folder itself, then recurses into each subfolder whose
        /// attributes lack ReparsePoint, so symbolic links and junctions are not followed. The
        /// results list a folder's own files before those of its subfolders; Initialize sorts them
        /// afterwards.
        /// </summary>
        private List<string> GetFileFromDirectorySkipSymbolicLink(string folder, string pattern, bool includeSubFolder)
        {
            List<string> resultList = new List<string>();

            IEnumerable<string> fileList = Directory.GetFiles(folder, pattern, SearchOption.TopDirectoryOnly);
            resultList.AddRange(fileList);

            if (includeSubFolder)
            {
                foreach (string dirFullName in Directory.EnumerateDirectories(folder))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(dirFullName);
                    if (!dirInfo.Attributes.HasFlag(FileAttributes.ReparsePoint))
                    {
                        List<string> subFolderFileList = GetFileFromDirectorySkipSymbolicLink(dirFullName, pattern, includeSubFolder);
                        resultList.AddRange(subFolderFileList);
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Stores the folders and options and rebuilds _messageFiles. It returns true on success; a
        /// missing source folder or a folder with no .orion files raises an exception that is
        /// caught here, shown as an error, and turned into false.
        /// </summary>
        public bool Initialize(string sourceFolder, string targetFolder, PrintNodeModel targetPrintNode, bool includeSubFolder, bool allowRetry)
        {
            _sourceFolder = FileIOUtility.NormalizeFolderName(sourceFolder);
            _targetFolder = FileIOUtility.NormalizeFolderName(targetFolder);
            _targetPrintNode = targetPrintNode;
            _includeSubFolder = includeSubFolder;
            _allowRetry = allowRetry;

            try
            {
                if (!Directory.Exists(this._sourceFolder))
                {
                    throw new Exception("Message folder not found - " + sourceFolder);
                }

                this._messageFiles.Clear();

                string orionFilePostfix = "*.orion";
                // The raw sourceFolder argument is used here and for folderLength, not the
                // normalized _sourceFolder.
                List<string> messageFileList = this.GetFileFromDirectorySkipSymbolicLink(sourceFolder, orionFilePostfix, includeSubFolder);
                // Sorting fixes the order in which files are listed and converted.
                messageFileList.Sort();

                int folderLength = sourceFolder.Length;
                foreach (var messageFullName in messageFileList)
                {
                    // Removes the first sourceFolder.Length characters of the full path to get the
                    // relative name.
                    string messageRelativeName = messageFullName.Substring(folderLength);

                    MessageFileItem messageFileItem = new MessageFileItem(messageRelativeName);
                    messageFileItem.Index = this._messageFiles.Count;
                    this._messageFiles.Add(messageFileItem);
                }

                // An empty result counts as an error, so the form never starts with nothing to
                // convert.
                if (this._messageFiles.Count == 0)
                {
                    throw new Exception("No message file found in source folder - " + sourceFolder);
                }

                _totalFiles = this._messageFiles.Count;
                _totalFilesFinished = 0;

                return true;
            }
            catch (Exception ex)
            {
                // Errors are shown with Host.MainWindow as the owner, and only when the exception
                // carries a message.
                if (!String.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(Host.MainWindow, ex.Message);
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Appends the source folder to the window title and adds one row per file. Column 0 holds
        /// the status text, the sub-item holds the relative path, and Tag points back to the
        /// MessageFileItem.
        /// </summary>
        private void LoadData()
        {
            this.Text = this.Text + " - " + _sourceFolder;

            filesListView.Items.Clear();
            ListViewItem listViewItem;
            for (int i = 0; i < _messageFiles.Count; i++)
            {
                MessageFileItem messageFileItem = _messageFiles[i];

                listViewItem = filesListView.Items.Add(String.Empty);
                listViewItem.SubItems.Add(messageFileItem.RelativeFilePathName);
                listViewItem.Tag = messageFileItem;

                // Rows are added in list order after Clear, so the row index matches the list
                // position.
                messageFileItem.Index = listViewItem.Index;

            }

            GeneralUtility.AutoResizeListViewColumns(filesListView, 1);
        }

        /// <summary>
        /// Shows an item's status on its row, marshalling to the UI thread with Invoke first if
        /// needed. Initial gets no icon and blank text, Execute gets an icon but no text, and the
        /// final states get an icon plus a localized label. When select is true, the row is
        /// scrolled into view and selected.
        /// </summary>
        private void UpdateFileItemStatus(MessageFileItem item, bool select)
        {
            if (this.InvokeRequired)
            {
                UpdateJobStatusDelegate del = new UpdateJobStatusDelegate(UpdateFileItemStatus);
                this.Invoke(del, new object[] { item, select });
                return;
            }
            string imageKey;
            string text = String.Empty;

            if (item.Status == MessageConvertStatusEnum.Execute)
            {
                imageKey = IMAGEKEY_EXECUTING;
            }
            else if (item.Status == MessageConvertStatusEnum.Success)
            {
                imageKey = IMAGEKEY_SUCCESS;
                text = ThisUtils.GetResourceString("JOBCOMPLETE_SUCCESS");
            }
            else if (item.Status == MessageConvertStatusEnum.Failure)
            {
                imageKey = IMAGEKEY_FAILURE;
                text = ThisUtils.GetResourceString("JOBCOMPLETE_FAILURE");
            }
            else if (item.Status == MessageConvertStatusEnum.Canceled)
            {
                imageKey = IMAGEKEY_CANCELED;
                text = ThisUtils.GetResourceString("JOBCOMPLETE_CANCELED");
            }
            else if (item.Status == MessageConvertStatusEnum.Skipped)
            {
                imageKey = IMAGEKEY_SKIPPED;
                text = ThisUtils.GetResourceString("JOBCOMPLETE_SKIPPED");
            }
            else
                imageKey = null;

            ListViewItem listViewItem = filesListView.Items[item.Index];
            listViewItem.ImageKey = imageKey;
            listViewItem.SubItems[0].Text = text;

            if (select)
            {
                filesListView.EnsureVisible(item.Index);
                listViewItem.Selected = true;
            }

        }

        #region Message File Convert
        /// <summary>
        /// Used both for the first run and for Retry. Only non-Success files are reset and counted
        /// in _totalFiles, so progress on a retry covers just those files. For example, 10 files
        /// with 7 already successful give _totalFiles = 3, and the first finished file shows 1 / 3
        /// and 33%.
        /// </summary>
        private void StartMessageFileConversion()
        {
            retryButton.Visible = false;
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            _okToClose = false;

            this._totalFilesFinished = 0;
            this._totalFiles = 0;
            foreach (MessageFileItem fileItem in _messageFiles)
            {
                if (fileItem.Status != MessageConvertStatusEnum.Success)
                {
                    fileItem.Status = MessageConvertStatusEnum.Initial;
                    this.UpdateFileItemStatus(fileItem, false);
                    this._totalFiles++;
                }
            }
            progressBar.Value = 0;
            progressBar.Maximum = 100;
            percentLabel.Text = String.Format(this._progressMonitorPercentMacro, 0);
            statusLabel.Text = String.Format("{0} / {1}", this._totalFilesFinished, this._totalFiles);
            this.Update();

            // Runs synchronously; control returns only after the loop finishes or breaks.
            ConvertBatchMessages();

            // After the batch, closing is allowed again, so a Close call triggered by an earlier
            // confirmed cancel is no longer blocked.
            _okToClose = true;
            if (this._userCanceled)
                this.Close();
        }

        /// <summary>
        /// Converts every Initial file in list order. The mapping cache and the reuse-prompt flag
        /// are reset first, so mappings from an earlier batch are not reused.
        /// </summary>
        private void ConvertBatchMessages()
        {
            ResetMappingPrintheadsCache(this._targetPrintNode);

            Cursor.Current = Cursors.WaitCursor;
            int totalSuccess = 0;
            int totalFailure = 0;
            bool canceled = false;
            string lastPrintNodeHashKey = String.Empty;
            string lastPrintNodeName = String.Empty;

            this._applyMappingToAllSameStructure = false;
            for (int i = 0; i < _messageFiles.Count; i++)
            {
                if (this._userCanceled)
                {
                    break;
                }

                // Lets queued UI messages, such as a Cancel click and its confirmation, run before
                // the next file.
                Application.DoEvents();

                MessageFileItem fileItem = _messageFiles[i];
                if (fileItem.Status != MessageConvertStatusEnum.Initial)
                {
                    continue;
                }

                fileItem.Status = MessageConvertStatusEnum.Execute;
                UpdateFileItemStatus(fileItem, true);

                // ConvertMessage returns 0 when the file was saved and non-zero otherwise;
                // canceled reports a Cancel answer in the mapping prompt.
                int result = ConvertMessage(fileItem, out canceled);
                if (result == 0)
                    totalSuccess++;
                else
                    totalFailure++;

                // Counts the file as finished and refreshes the progress and counters.
                SetFileConversionCompleted(fileItem, true);

                Application.DoEvents();

                // A Cancel answer in the mapping prompt stops the batch. Every later entry in the
                // list is marked Canceled and passed to SetFileConversionCompleted without
                // selecting its row.
                if (canceled)
                {
                    //Skip the rest message to convert
                    for (int j = i + 1; j < _messageFiles.Count; j++)
                    {
                        _messageFiles[j].Status = MessageConvertStatusEnum.Canceled;
                        SetFileConversionCompleted(_messageFiles[j], false);

                        totalFailure++;
                    }

                    //Exit loop
                    break;
                }

            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns 0 when the converted message was saved, 1 when the user cancelled, and -1 on
        /// failure or skip, and it sets the item's status to match. Files that fail to open, lack a
        /// print node or cannot be converted to the target structure throw; the error is shown and
        /// the file is marked Failure.
        /// </summary>
        private int ConvertMessage(MessageFileItem messageFileItem, out bool canceled)
        {
            canceled = false;

            int result = -1;
            MessageModel srcMessage = null;

            try
            {
                string sourceFile = _sourceFolder + messageFileItem.RelativeFilePathName;
                string targetFile = _targetFolder + messageFileItem.RelativeFilePathName;

                srcMessage = Host.PrintNodePanelInstance.OpenMessageFile(null, sourceFile);

                string errorMsg;

                if (srcMessage == null || srcMessage.PrintNode == null)
                {
                    errorMsg = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_INVALIDMESSAGEFILE", messageFileItem.RelativeFilePathName);
                    throw new InvalidDataException(errorMsg);
                }


                if (!MessageModel.MessageCanConvertToPrintNodeStructure(srcMessage, _targetPrintNode))
                {
                    errorMsg = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_PRINTNODESTRUCTURENOTMATCH", messageFileItem.RelativeFilePathName, _targetPrintNode.Name);
                    throw new Exception(errorMsg);
                }

                // The returned message may be a new object; the original is then closed inside
                // CheckAndSyncMessageWithPrintNode, so srcMessage is replaced to keep exactly one
                // open message to close in finally.
                srcMessage = CheckAndSyncMessageWithPrintNode(srcMessage, _targetPrintNode, out canceled);
                if (canceled)
                {
                    result = 1;
                    messageFileItem.Status = MessageConvertStatusEnum.Canceled;
                }
                else
                {
                    if (srcMessage != null)
                    {
                        srcMessage.SaveAsFile(targetFile);

                        result = 0;
                        messageFileItem.Status = MessageConvertStatusEnum.Success;
                    }
                    else
                    {
                        // A null result without cancel means the user chose No, or no mapping was
                        // produced, so nothing is written.
                        messageFileItem.Status = MessageConvertStatusEnum.Skipped;
                    }
                }
            }
            catch (Exception exception)
            {
                if (!String.IsNullOrEmpty(exception.Message))
                {
                    GeneralUtility.ShowError(this, exception.Message);
                }

                messageFileItem.Status = MessageConvertStatusEnum.Failure;
            }
            finally
            {
                // Runs on every path, including exceptions, so the row always shows the final
                // status.
                UpdateFileItemStatus(messageFileItem, true);

                if (srcMessage != null)
                {
                    srcMessage.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the message unchanged when it already matches the print node. Otherwise a cached
        /// mapping counts as Yes with no prompt; if there is none, the user is asked Yes/No/Cancel.
        /// Cancel returns null and sets canceled, No returns null, and Yes returns the synced copy
        /// marked as modified.
        /// </summary>
        private MessageModel CheckAndSyncMessageWithPrintNode(MessageModel message, PrintNodeModel printNode,
            out bool canceled)
        {
            canceled = false;

            MessageModel resultMessage = message;
            //Check and import message with print node
            if (message.IsMessageDifferentFromPrintNode(printNode))
            {
                DialogResult syncResult = DialogResult.Yes;
                PrintNodeMappingData mappingData = this.GetCachedMappingPrintheads(message, printNode);
                bool hasCachedMapping = mappingData != null;

                if (!hasCachedMapping)
                {
                    string syncPromptMsg = ThisUtils.GetResourceString("MESSAGEMGMT_MESSAGEDIFFERENTFROMPRINTNODEWARNING", message.MessageName, printNode.Name);
                    syncResult = GeneralUtility.ShowYesNoCancel(this, syncPromptMsg);
                }
                if (syncResult == DialogResult.Cancel)
                {
                    resultMessage = null;
                    canceled = true;
                }
                else if (syncResult == DialogResult.Yes)
                {
                    resultMessage = SyncMessageWithPrintNode(message, printNode, mappingData);

                    //It is successful to convert reuslt message
                    //Then mark the result message as modified flag so that user can save it
                    if (resultMessage != null)
                    {
                        resultMessage.SetModifiedFlag(true);
                    }
                }
                else
                { //No
                    resultMessage = null;
                }
            }

            // Also true when the result is null, so the input message is closed whenever the
            // caller will not get it back.
            if (message != resultMessage)
            {
                message.CloseMessage();
            }

            return resultMessage;
        }

        /// <summary>
        /// Builds a new message on the target print node from a source message.
        /// GenerateAutoMappingList proposes a head mapping and reports through findNameMatch
        /// whether head names matched. The user reviews the mapping when names did not match or
        /// settings demand it; otherwise the automatic mapping is used and cached quietly. Returns
        /// null when the mapping is empty, the dialog is cancelled or copying fails.
        /// </summary>
        private MessageModel SyncMessageWithPrintNode(MessageModel message, PrintNodeModel printNode, PrintNodeMappingData cachedMappingData)
        {
            bool findNameMatch = false;
            List<PrintheadModel> mappingPrintheads = message.GenerateAutoMappingList(printNode, out findNameMatch);
            MessageAutoScaleModeEnum autoScaleMode = this._lastAutoScaleMode;

            //Show the Setup form to allow user to change the mapping again
            //or to show when the mapping been decided is incorrect or incomplete
            if ((!findNameMatch || Host.Settings.UserSelectImportHeadMapping) && mappingPrintheads.Count > 0)
            {

                if (cachedMappingData != null)
                {//User cached, use cache directly!
                    // A cached mapping replaces the automatic one and also brings its auto-scale
                    // mode.
                    mappingPrintheads.Clear();
                    mappingPrintheads.AddRange(cachedMappingData.MappingPrintheads);
                    autoScaleMode = cachedMappingData.AutoScaleMode;
                }
                else
                {//No Cached, show popup form for user
                    using (SyncMessageForm syncMessageForm = new SyncMessageForm())
                    {
                        syncMessageForm.SetData(message, printNode, autoScaleMode);

                        if (syncMessageForm.ShowDialog(this) == DialogResult.OK)
                        {
                            mappingPrintheads = syncMessageForm.GetData(out autoScaleMode);

                            //Remember the autoscale mode for next time use
                            this._lastAutoScaleMode = autoScaleMode;
                        }
                        else
                        {
                            // Cancelling the dialog leaves no mapping, so no result message is
                            // built.
                            mappingPrintheads = null;
                        }
                        syncMessageForm.Close();
                    }
                    // Until the user answers Yes once in this batch, this question follows each
                    // confirmed dialog; Yes caches the mapping under the source print node's key.
                    if (mappingPrintheads != null && !this._applyMappingToAllSameStructure)
                    {
                        string MsgStr = ThisUtils.GetResourceString("MESSAGEMGMT_PROMPT_IMPORTMAPPINGPRINTHEADS");
                        if (GeneralUtility.YesToPrompt(this, MsgStr))
                        {
                            _applyMappingToAllSameStructure = true;
                            UpdateMappingPrintheadsCache(message.PrintNode, mappingPrintheads, autoScaleMode);
                        }
                    }
                }
            }
            else if ((findNameMatch) && mappingPrintheads.Count > 0)
            {//Only update Cache, no Form
                // Name-matched mappings are cached without a prompt, keyed by the source print
                // node.
                UpdateMappingPrintheadsCache(message.PrintNode, mappingPrintheads, autoScaleMode);
            }


            //Update new converted message
            MessageModel resultMessage = null;
            if (mappingPrintheads != null && mappingPrintheads.Count > 0)
            {
                resultMessage = new MessageModel();
                resultMessage.NewMessage(printNode, message.MessageName, message.MessageFileFullName);
                // A failed copy closes the half-built message so no open model is left behind.
                if (!resultMessage.CopyMessageData(message, mappingPrintheads, autoScaleMode))
                {
                    resultMessage.Close();
                    resultMessage = null;
                }
            }

            return resultMessage;
        }

        /// <summary>
        /// Ties the cache to the given target node and empties it, creating the dictionary on first
        /// use.
        /// </summary>
        private void ResetMappingPrintheadsCache(PrintNodeModel targetPrintNode)
        {
            this._cachedTargetPrintNode = targetPrintNode;
            if (_cachedPrintNodeMappingData == null)
            {
                this._cachedPrintNodeMappingData = new Dictionary<string, PrintNodeMappingData>();
            }
            else
            {
                this._cachedPrintNodeMappingData.Clear();
            }
        }

        /// <summary>
        /// Returns a cached mapping only when the target node is the same object the cache was
        /// built for and the source layout key is found. Each cached printhead must also appear in
        /// one of this message's printers; one missing head discards the hit and returns null.
        /// </summary>
        private PrintNodeMappingData GetCachedMappingPrintheads(MessageModel message, PrintNodeModel targetPrintNode)
        {
            PrintNodeMappingData cachedMappingData = null;
            //Check target print node first
            if (ReferenceEquals(this._cachedTargetPrintNode, targetPrintNode))
            {
                string hashKey = GeneratePrintNodeHashKey(message.PrintNode);
                if (_cachedPrintNodeMappingData.TryGetValue(hashKey, out cachedMappingData))
                {
                    //1. PrintNode is same
                    //2. Message name (if one of mapping printhead founded in the message)

                    //Check whether message has printheads in the cached list
                    foreach (PrintheadModel head in cachedMappingData.MappingPrintheads)
                    {
                        bool fnd = false;
                        foreach (PrinterModel p in message.GetPrinters())
                        {
                            if (p.GetPrintheads().IndexOf(head) >= 0)
                            {
                                fnd = true;
                                break;
                            }
                        }
                        if (!fnd)
                        {
                            cachedMappingData = null;
                            break;
                        }
                    }
                }
            }//else, target print node changed, ignore it 
            return cachedMappingData;
        }

        /// <summary>
        /// Inserts or overwrites the entry for the print node's layout key, so the newest mapping
        /// for a layout wins.
        /// </summary>
        private void UpdateMappingPrintheadsCache(PrintNodeModel printNode, IList<PrintheadModel> mappingPrintheads, MessageAutoScaleModeEnum autoScaleMode)
        {
            PrintNodeMappingData cachedMappingData = null;
            string hashKey = GeneratePrintNodeHashKey(printNode);
            if (this._cachedPrintNodeMappingData.TryGetValue(hashKey, out cachedMappingData))
            {
                cachedMappingData.MappingPrintheads = mappingPrintheads;
                cachedMappingData.AutoScaleMode = autoScaleMode;
            }
            else
            {
                cachedMappingData = new PrintNodeMappingData(hashKey, mappingPrintheads, autoScaleMode);
                this._cachedPrintNodeMappingData.Add(hashKey, cachedMappingData);
            }
        }

        /// <summary>
        /// Joins each printhead of every substrate, in order, as printer Id and head index
        /// separated by a dot, with "+" between heads. For example, two heads on printer 3 with
        /// indices 0 and 1 give "3.0+3.1".
        /// </summary>
        private string GeneratePrintNodeHashKey(PrintNodeModel printNode)
        {
            StringBuilder keyBuilder = new StringBuilder();
            foreach (SubstrateModel substrate in printNode.Substrates)
            {
                foreach (PrintheadModel ph in substrate.Printheads)
                {
                    if (keyBuilder.Length > 0)
                        keyBuilder.Append("+");


                    keyBuilder.Append(ph.Printer.Id + "." + ph.Index);    
                }
            }
            return keyBuilder.ToString();
        }

        #endregion

        #region Set Status
        /// <summary>
        /// Delegate types used to re-enter the matching method on the UI thread through Invoke.
        /// </summary>
        private delegate void SetFileConversionCompletedDelegate(MessageFileItem fileItem, bool select);
        private delegate void UpdateJobStatusDelegate(MessageFileItem item, bool select);
        /// <summary>
        /// Refreshes the row, counts the file as finished and recomputes progress and counters,
        /// marshalling to the UI thread if needed. The percent uses integer division, so 2 of 3
        /// gives 66, and it is clamped to 0 to 100.
        /// </summary>
        private void SetFileConversionCompleted(MessageFileItem fileItem, bool select)
        {
            if (this.InvokeRequired)
            {
                SetFileConversionCompletedDelegate del = new SetFileConversionCompletedDelegate(SetFileConversionCompleted);
                this.Invoke(del, new object[] { fileItem, select });
            }
            else
            {
                UpdateFileItemStatus(fileItem, select);

                // Maximum is restored before Value is set, because the step below can lower it to
                // 99 and a Value of 100 would then be out of range.
                progressBar.Maximum = 100;

                this._totalFilesFinished++;

                int percent = this._totalFilesFinished * 100 / this._totalFiles;
                if (percent < 0)
                    percent = 0;
                if (percent > 100) percent = 100;
                progressBar.Value = percent;
                // Lowering Maximum below the current Value makes the ProgressBar pull Value down
                // to 99.
                if (percent == 100)
                    progressBar.Maximum = 99;

                percentLabel.Text = String.Format(this._progressMonitorPercentMacro, percent);
                statusLabel.Text = String.Format("{0} / {1}", this._totalFilesFinished, this._totalFiles);

                int successCount = 0;
                int failedCount = 0;
                // Items still Initial are not counted, while every other non-Success status,
                // Execute included, counts as failed.
                foreach (MessageFileItem item in _messageFiles)
                {
                    if (item.Status == MessageConvertStatusEnum.Success)
                        successCount++;
                    else if (item.Status == MessageConvertStatusEnum.Initial)
                    {
                        //not convert some file yet
                    }
                    else
                    {
                        failedCount++;
                    }
                }
                // Once the batch is done, every file not Success counts as failed, whatever its
                // status.
                if (this._totalFiles == this._totalFilesFinished)
                {
                    failedCount = this._messageFiles.Count - successCount;
                }

                successCountLabel.Text = successCount.ToString();
                failedCountLabel.Text = failedCount.ToString();

                this.Update();
                // At the end, closing is allowed, the button becomes Close and is enabled again
                // after a cancel confirmation disabled it, and Retry appears only when allowed and
                // some file failed.
                if (this._totalFiles == this._totalFilesFinished)
                {
                    this._okToClose = true;
                    cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
                    cancelButton.Enabled = true;

                    retryButton.Visible = _allowRetry && failedCount > 0;
                }
            }
        }
        #endregion
    }
}
