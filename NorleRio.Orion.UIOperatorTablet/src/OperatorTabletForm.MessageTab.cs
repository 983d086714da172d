/*
 * Runs the message tab of the operator tablet form: sorting and sizing the message list, enabling
 * buttons from the current selection, and the print, delete, preview, counter-info, config-update,
 * import and export actions on the connected printer's messages. Most actions build a list of
 * PrinterConnectionModel.PrinterJob objects and hand it to
 * ExecuteCancellableSimplePrinterJobsOnTablet, whose bool result decides whether the next step
 * runs. The handlers share _printer, messageListView, _lastClickedColumn and _counterInfoTracking.
 * Several handlers abort by throwing an Exception with an empty message, and their catch blocks
 * show an error only when the message is non-empty, so a cancel ends the action silently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UIOperatorTablet;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class OperatorTabletForm : OrionFormBaseWithScanner
    {
        #region -- ListView Sorting --
        /// <summary>
        /// _lastClickedColumn holds a one-based column number whose sign gives the direction
        /// (positive ascending, negative descending). Clicking column 0 twice goes 1 then -1, and a
        /// third click gives 1 again. A null event skips the toggle and just reapplies the stored
        /// sort.
        /// </summary>
        private void messageListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int column = -1;
            if (e != null)
            {
                // The column is shifted by one so that the first column can carry a sign, which
                // would be impossible with 0.
                column = e.Column + 1;
                if (_lastClickedColumn == column || _lastClickedColumn == -column) _lastClickedColumn = -_lastClickedColumn;
                else _lastClickedColumn = column;
            }
            // A stored value of 0, or one beyond the current column count, passes this check with
            // no match, so no sorter is applied.
            column = Math.Abs(_lastClickedColumn);
            if (column >= 1 && column <= messageListView.Columns.Count)
            {
                bool ascend = _lastClickedColumn > 0;
                messageListView.ListViewItemSorter = new MessageListViewItemComparer(column - 1, ascend);
                // The same zero-based column index and direction go to both the item comparer and
                // User32Api, so the two stay in step.
                User32Api.SetListViewSortOrder(messageListView, column - 1, ascend ? SortOrder.Ascending : SortOrder.Descending);
            }
        }
        /// <summary>
        /// Gives the first column whatever width the other columns leave free, with a floor of 80.
        /// For example, a client width of 500 with other columns of 150 and 120 gives 230, while
        /// other columns totalling 600 give 80 and the list scrolls horizontally.
        /// </summary>
        private void messageListView_SizeChanged(object sender, EventArgs e)
        {
            if (sender == messageListView)
            {
                int w = messageListView.ClientSize.Width;
                for (int i = 1; i < messageListView.Columns.Count; i++) w -= messageListView.Columns[i].Width;
                if (w < 80) w = 80;
                messageListView.Columns[0].Width = w;
            }
        }
        private void messageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Despite its name, hasPrinter is true only when a printer is connected and at least
            // one item is selected.
            bool hasPrinter = (_printer != null && messageListView.SelectedItems.Count > 0);
            printMessageButton.Enabled = hasPrinter;
            deleteMessageButton.Enabled = hasPrinter;
            previewMessageButton.Enabled = hasPrinter;
            updateConfigButton.Enabled = hasPrinter;
            // Import and export need a printer and a non-empty list, but no selection.
            importMessageButton.Enabled = (_printer != null && messageListView.Items.Count > 0);
            exportMessageButton.Enabled = (_printer != null && messageListView.Items.Count > 0);
        }
        #endregion

        #region -- Print Message --
        private void printMessageButton_Click(object sender, EventArgs e)
        {
            // Printing needs exactly one selected message; zero or several each get their own
            // error.
            if (messageListView.SelectedItems.Count == 0) {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_SELECTMSGTOPRINT"));
                return;
            }
            else if (messageListView.SelectedItems.Count > 1)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_SELECTONEMSGTOPRINT"));
                return;
            }
            string selectedMessage = GetCurrentSelectedMessageName();
            DownloadPrintingMessageToSetPrintingMessage(selectedMessage);
        }
        #endregion

        #region -- Delete Messages --
        private void deleteMessageButton_Click(object sender, EventArgs e)
        {
            string title = ThisUtils.GetResourceString("SELECTMSG_TITLE_DELETE");
            string desc = ThisUtils.GetResourceString("SELECTMSG_DESC_DELETE");
            string noSelectedError = ThisUtils.GetResourceString("SELECTMSG_ERROR_NOSELECTION_DELETE");
            List<string> excludeMessages = new List<string>();
            // "default" is removed from the choices by a case-insensitive match of the name
            // without its extension, so "DEFAULT.orion" is excluded too.
            excludeMessages.Add("default"); //cannot be deleted as this is used by the system
            string currentPrintingMsg = GetPrinterInfo(PROP_PRINTING_MESSAGE);
            if (!string.IsNullOrEmpty(currentPrintingMsg)) excludeMessages.Add(currentPrintingMsg); //cannot be the current printing message
            // GetSelectedMessages returns null when exclusion leaves nothing to choose, and an
            // empty array when the selection dialog is cancelled. Only the null case shows the
            // error below; a cancel does nothing.
            string[] selectedMessages = GetSelectedMessages(title, desc, noSelectedError, null, excludeMessages.ToArray());
            if (selectedMessages == null)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_CANTDELETEDEFAULTORCURRENT"));
            }
            else if (selectedMessages.Length > 0)
            {
                if (selectedMessages.Length > 0 && GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_PROMPT_CONFIRMDELETE")))
                {
                    // The entries are full printer paths, because GetSelectedMessages prefixes
                    // each chosen name with the printer's message folder.
                    DeleteMessagesFromPrinter(selectedMessages);
                }
            }
        }
        #endregion

        #region -- Preview Message --
        private void previewMessageButton_Click(object sender, EventArgs e)
        {
            // Only the first selected item is previewed when several are selected.
            if (messageListView.SelectedItems.Count == 0) {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_SELECTMSGTOPRINT"));
                return;
            }
            string selectedMessage = GetCurrentSelectedMessageName();
            // The form is disabled before the download starts. The download is given a completion
            // handler, so the preview goes on there rather than in this method.
            EnableForm(false);
            DownloadMessageFileFromPrinter(selectedMessage, new EventHandler(DownloadMessageFromPrinterToPreview_JobCompletedEvent));
        }
        #endregion

        #region -- Counter Info --
        private void counterInfoButton_Click(object sender, EventArgs e)
        {
            // Returns with no message when there is no printer, no selection or no counter
            // tracking object.
            if (_printer == null || messageListView.SelectedItems.Count == 0 || _counterInfoTracking == null)
                return;
            string messageName = GetCurrentSelectedMessageName();
            PropertyList pl = null;
            try
            {
                pl = _counterInfoTracking.GetSavedCounterInfoForMessage(messageName);
            }
            catch (Exception ex)
            {
                // A load failure shows the exception text and stops before any counters are shown.
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_COUNTERINFO_ERRORLOAD", ex.Message));
                return;
            }
            if (pl != null)
            {
                StringBuilder sb = new StringBuilder();
                if (pl.Exists("ProdCounter"))
                {
                    // Missing counters are skipped entirely rather than shown as 0; the 0 default
                    // in GetIntProperty only covers a value that is present but unreadable.
                    sb.Append(ThisUtils.GetResourceString("OPERATOR_COUNTERINFO_PRODCOUNTER", pl.GetIntProperty("ProdCounter", 0).ToString()));
                    sb.Append("\n\r\n\r");
                }
                if (pl.Exists("LifetimeCounter"))
                {
                    sb.Append(ThisUtils.GetResourceString("OPERATOR_COUNTERINFO_LIFETIMECOUNTER", pl.GetIntProperty("LifetimeCounter", 0).ToString()));
                    sb.Append("\n\r");
                    sb.Append("\n\r\n\r");
                }
                foreach (KeyValuePair<string, string> property in pl.Properties)
                {
                    if (property.Key.StartsWith("MsgCounter."))
                    {
                        // Substring(11) drops the 11-character "MsgCounter." prefix, so a key
                        // "MsgCounter.Batch" is shown as "Batch" with its stored value.
                        sb.Append(ThisUtils.GetResourceString("OPERATOR_COUNTERINFO_MSGCOUNTER", property.Key.Substring(11), property.Value));
                        sb.Append("\n\r");
                    }
                }
                sb.Append("\n\r");
                // ReadTime falls back to an empty string, so the read-time line is always added
                // even when the property is missing.
                sb.Append(ThisUtils.GetResourceString("OPERATOR_COUNTERINFO_READTIME", pl.GetProperty("ReadTime", string.Empty)));
                sb.Append("\n\r");
                GeneralUtility.ShowInformation(this, sb.ToString());
            }
            else
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("OPERATOR_COUNTERINFO_NODATA"));
            }
        }
        #endregion

        #region -- Update Config --
        private void updateConfigButton_Click(object sender, EventArgs e)
        {
            // Returns silently with no printer, unlike the missing-selection case below, which
            // shows an error.
            if (_printer == null) return;
            if (messageListView.SelectedItems.Count == 0)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_SELECTMSGTOPRINT"));
                return;
            }
            // The ".orion" extension is added here because the list shows names without it, and
            // UpdateMessageConfigFile uses this name as the file name on both the printer and the
            // local side.
            string selectedMessage = GetCurrentSelectedMessageName() + ".orion";
            string messagePrompt = ThisUtils.GetResourceString("OPERATOR_PROMPT_SAVEMESSAGECONFIG", selectedMessage);
            if (GeneralUtility.YesToPrompt(this, messagePrompt))
            {
                UpdateMessageConfigFile(selectedMessage);
            }
        }
        /// <summary>
        /// Downloads the selected message file (e.g. M00000051.orion) and the printer's config file from the printer, updates the config file's 
        /// modified status and reloads the printer configuration, updates the message with the latest configuration. Finally, uploads the message 
        /// back to the printer.
        /// </summary>
        private bool UpdateMessageConfigFile(string messageName)
        {
            // Stays false until the configuration reload succeeds, and is then reused to carry the
            // upload result.
            bool ret = false;
            string localFolder = Host.GetTempFolder();
            try
            {
                // The temp folder is removed in the finally block whatever happens after this
                // point.
                if (!FileIOUtility.CreateFolder(localFolder)) throw new Exception("Failed to create temp folder - " + localFolder);
                string printerFile = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName;
                string localFile = localFolder + messageName;

                // Both downloads go into one job batch. If it fails or is cancelled, no error is
                // shown here and false is returned.
                List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
                //Download: printer message file
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.DownloadFile,
                    new string[] { localFile, printerFile }, null);
                job.Title = messageName;
                jobs.Add(job);

                //Download: printer config file
                string printerConfigFile = _printer.GetRemoteConfigurationFile();
                // The downloaded config keeps the same file name as the local config but goes into
                // the temp folder, so the local config is replaced only after it has been marked
                // Synchronized.
                string localPrinterConfigFileOld = _printer.GetConfigurationFile();
                string localPrinterConfigFile = localFolder + FileIOUtility.GetFileNameFromFullPath(localPrinterConfigFileOld);
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.DownloadFile,
                    new string[] { localPrinterConfigFile, printerConfigFile }, null);
                job.Title = printerConfigFile;
                jobs.Add(job);

                string title = ThisUtils.GetResourceString("OPERATOR_DOWNLOADMSGCONFIG_TITLE");
                string desc = ThisUtils.GetResourceString("OPERATOR_DOWNLOADMSGCONFIG_DESC");
                if (Host.PrinterConnectionPanelInstance.ExecuteCancellableSimplePrinterJobsOnTablet(this, _printer, title, desc, jobs))
                {
                    // Marking, copying over the local config and reloading must all succeed before
                    // the message is touched; any failure throws the exception below, whose
                    // message is shown.
                    if (PrinterConfigurationModel.SetConfigFileModifiedStatus(localPrinterConfigFile, PrinterConfigurationModel.ModifiedStatusEnum.Synchronized))
                    {
                        if (FileIOUtility.TrySafeCopyFile(localPrinterConfigFile, localPrinterConfigFileOld))
                        {
                            _printer.ReloadConfiguration();
                            ret = true;
                        }
                    }
                    if (!ret) throw new Exception("Failed to update printer's configuration.");

                    // Rewrites the downloaded message file in place from _printer, which by now
                    // holds the reloaded configuration.
                    if (!MessageModel.UpdateMessageConfigFile(localFile, _printer))
                    {
                        throw new Exception("Failed to update message with latest configuration.");
                    }

                    title = ThisUtils.GetResourceString("OPERATOR_UPLOADMSG_TITLE");
                    desc = ThisUtils.GetResourceString("OPERATOR_UPLOADMSG_DESC");
                    // The same job list is emptied and reused for the single upload, which writes
                    // the updated file back to the same printer path it came from.
                    jobs.Clear();
                    job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.UploadFile,
                        new string[] { localFile, printerFile }, null); //Upload: printer message file
                    job.Title = messageName;
                    jobs.Add(job);

                    // The final result is the upload outcome; a cancelled upload returns false
                    // without an error dialog.
                    ret = Host.PrinterConnectionPanelInstance.ExecuteCancellableSimplePrinterJobsOnTablet(this, _printer, title, desc, jobs); //Perform jobs
                }
            }
            catch (Exception e)
            {
                // Exceptions with an empty message are swallowed without a dialog.
                if (!string.IsNullOrEmpty(e.Message))
                    GeneralUtility.ShowError(this, e.Message);
            }
            finally
            {
                // Deletes the temp folder on success, failure and cancel alike.
                FileIOUtility.DeleteFolder(localFolder);
            }
            return ret;
        }
        #endregion

        #region -- Import Messages --
        /// <summary>
        /// List of all existing printer message files
        /// </summary>
        private IList<string> GetPrinterMessageFileList()
        {
            // Each item's Text is the message name that GetCurrentSelectedMessageName also
            // returns; the import dialog receives this list of existing messages.
            List<string> ret = new List<string>();
            foreach (ListViewItem item in messageListView.Items)
            {
                ret.Add(item.Text);
            }
            return ret;
        }
        private string[] GetMessageFilesInFolder(string folder)
        {
            string searchPattern = "*.orion";
            // Searches only the top level of the folder and returns full paths, so Font or other
            // subfolders are never picked up as messages.
            return Directory.GetFiles(folder, searchPattern, SearchOption.TopDirectoryOnly);
        }
        private void importMessageButton_Click(object sender, EventArgs e)
        {
            try
            {
                string title = ThisUtils.GetResourceString("OPERATOR_TITLE_IMPORT");
                bool clearPrinterMessages = false;

                string usbRootFolder = null;
                // Holding Shift while clicking switches to a free folder browser instead of the
                // USB drive picker, and that path leaves clearPrinterMessages false.
                if (Host.IsShiftKeyPressed()) //explicit import folder
                {
                    using (FolderBrowserDialog fdUI = new FolderBrowserDialog())
                    {
                        fdUI.Description = ThisUtils.GetResourceString("OPERATOR_INFO_IMPORTFOLDERDESC");
                        fdUI.ShowNewFolderButton = false;
                        fdUI.RootFolder = Environment.SpecialFolder.Desktop; //default start at root folder
                        if (fdUI.ShowDialog(this) == DialogResult.OK)
                        {
                            usbRootFolder = FileIOUtility.NormalizeFolderName(fdUI.SelectedPath);
                        }
                    }
                }
                else
                {
                    // The USB drive picker may set clearPrinterMessages through the ref argument.
                    // The import dialog later overwrites it in either case.
                    usbRootFolder = UIFactory.SelectUSBDrive(this, title, null, false, ref clearPrinterMessages);
                }
                if (usbRootFolder == null)
                {
                    // A cancelled picker ends the import silently through the empty-message
                    // exception.
                    throw new Exception(string.Empty);
                }

                // Messages are expected under NorleRio\Orion\Messages\ in a subfolder named after
                // the printer.
                string usbMessagesFolder = usbRootFolder + "NorleRio\\Orion\\Messages\\";
                string[] messageFilesInUSB = null;
                //Try using the serialNo of the printer to find the corresponding messages
                string usbPrinterMessageFolder = usbMessagesFolder + _printer.SerialNo + "\\";
                // The folder named by the printer's serial number is tried first. The generic
                // printer id folder is used when the serial folder is missing or holds no .orion
                // files. Export writes under the generic id, so exported sets are found through
                // this fallback.
                if (Directory.Exists(usbPrinterMessageFolder)) messageFilesInUSB = GetMessageFilesInFolder(usbPrinterMessageFolder);
                if (messageFilesInUSB == null || messageFilesInUSB.Length == 0)
                {
                    //Try using the generic printer id
                    usbPrinterMessageFolder = usbMessagesFolder + _printer.GetGenericPrinterId() + "\\";
                    if (Directory.Exists(usbPrinterMessageFolder)) messageFilesInUSB = GetMessageFilesInFolder(usbPrinterMessageFolder);
                }
                if (messageFilesInUSB == null || messageFilesInUSB.Length == 0)
                {
                    // Reached when neither folder exists or both lack .orion files; the error
                    // names the root folder that was searched.
                    throw new Exception(ThisUtils.GetResourceString("OPERATOR_ERROR_NOMSGTOIMPORT", usbRootFolder));
                }
                
                IList<string> printerMessageFiles = GetPrinterMessageFileList();
                using (ImportMessagesSelectorForm importUI = new ImportMessagesSelectorForm())
                {
                    //Show messages inside USB folder for user to select.
                    if (importUI.SelectDataUI(this, new object[] { usbPrinterMessageFolder, printerMessageFiles, this.Size }))
                    {
                        //Process the options recorded in the selection dialog.
                        object[] options = importUI.GetData() as object[];
                        // options[0] holds the chosen file paths and options[1] the clear-messages
                        // choice. The paths are reduced to file names when the upload jobs are
                        // built.
                        messageFilesInUSB = (options[0] as List<string>).ToArray();
                        clearPrinterMessages = (bool)options[1];
                    }
                    else
                    {
                        // Cancelling the selection dialog aborts silently.
                        throw new Exception(string.Empty);
                    }
                }
                //Copy all the selected file
                ImportUSBStickToPrinter(usbPrinterMessageFolder, messageFilesInUSB, clearPrinterMessages);
                // The list is rebuilt after the import jobs run; the bool result of
                // ImportUSBStickToPrinter is not checked before this.
                ReloadMessageList();
            }
            catch (Exception ex)
            {
                // Resets the cursor in case an earlier step changed it before failing.
                Cursor = Cursors.Default;
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
        }
        /// <summary>
        /// Imports the given messages from the USB bay to the printer.
        /// </summary>
        /// <param name="usbPrinterMessageFolder">USB message folder associated with the printer.</param>
        /// <param name="messageFiles">Path of USB message files to be imported.</param>
        /// <param name="clearPrinterMessages">True to clear all the existing messages in the printer before importing.</param>
        private bool ImportUSBStickToPrinter(string usbPrinterMessageFolder, string[] messageFiles, bool clearPrinterMessages)
        {
            string[] fontFilesInUSB = null;
            // Fonts are read from a Font subfolder beside the messages. Every file there is
            // uploaded, whatever its extension.
            string usbFontsFolder = FileIOUtility.NormalizeFolderName(usbPrinterMessageFolder) + "Font\\";
            if (Directory.Exists(usbFontsFolder)) fontFilesInUSB = Directory.GetFiles(usbFontsFolder);
            else fontFilesInUSB = new string[] { };
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;
            object param;
            // Clearing queues two jobs ahead of all uploads: a start job, then a check job that
            // polls until the files are gone.
            if (clearPrinterMessages)
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.FileCleanStart, null, null);
                job.Title = ThisUtils.GetResourceString("OPERATOR_TITLE_STARTFILECLEAN");
                jobs.Add(job);
                // The first value converts the configured seconds into milliseconds, so a setting
                // of 20 gives 20000.
                param = new int[] { Host.Settings.FileCleanWaitingSeconds * 1000, 3000 };
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CheckIfFilesCleaned, param, null);
                job.Title = ThisUtils.GetResourceString("OPERATOR_TITLE_CLEANMSGS");
                jobs.Add(job);
            }
            string localFile, printerMsgFile, printerFontFile;
            // All fonts are queued before any message, so the messages that use them arrive after
            // them.
            foreach (string usbFontFile in fontFilesInUSB)
            { //Upload all font files first
                printerFontFile = FileIOUtility.GetFileNameFromFullPath(usbFontFile);
                // Despite the name, localFile here is the target path on the printer; the job
                // parameters are ordered as USB source, then printer target.
                localFile = Host.ORION_PRINTER_FTP_FONT_FOLDER + printerFontFile;
                param = new object[] { usbFontFile, localFile };
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.UploadFontFile, param, null);
                job.Title = printerFontFile;
                jobs.Add(job);
            }
            foreach (string usbMsgFile in messageFiles)
            { //Then upload all message files
                printerMsgFile = FileIOUtility.GetFileNameFromFullPath(usbMsgFile);
                localFile = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + printerMsgFile;
                param = new string[] { usbMsgFile, localFile };
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, param, null);
                job.Title = printerMsgFile;
                jobs.Add(job);
            }
            string title = ThisUtils.GetResourceString("OPERATOR_TITLE_IMPORT");
            string desc = ThisUtils.GetResourceString("OPERATOR_INFO_IMPORTUSBDESC", usbPrinterMessageFolder);
            // All jobs run as one cancellable batch, and its bool result is returned.
            return this._connectionPanel.ExecuteCancellableSimplePrinterJobsOnTablet(this, _printer, title, desc, jobs);
        }
        #endregion

        #region -- Selection message(s) --
        /// <param name="excludeMessages">List of messages (extension not needed) to be excluded.</param>
        private string[] GetSelectedMessages(string title, string desc, string noSelectedErrorMsg, string[] preSelectedMessages, string[] excludeMessages)
        {
            // Only list items whose first sub-item Tag is a MessageFileInfo are offered; other
            // items are skipped.
            List<MessageModel.MessageFileInfo> printerMessages = new List<MessageModel.MessageFileInfo>();
            foreach (ListViewItem item in messageListView.Items)
            {
                MessageModel.MessageFileInfo message = item.SubItems[0].Tag as MessageModel.MessageFileInfo;
                if (message != null)
                {
                    if (excludeMessages != null)
                    {
                        foreach (string exc in excludeMessages)
                        {
                            // Exclusions compare against the file name without its extension,
                            // ignoring case, so callers pass bare names.
                            if (exc.Equals(FileIOUtility.GetFileNameWithoutExtensionFromFullPath(message.FileName), StringComparison.OrdinalIgnoreCase))
                            {
                                message = null;
                                break;
                            }
                        }
                    }
                    if (message != null)
                    {
                        printerMessages.Add(message);
                    }
                }
            }
            // Stays null when no messages survive the filter, which callers read as "nothing
            // available". It becomes an empty list once the dialog is shown, so a cancel returns
            // an empty array.
            List<string> selectedMessages = null;
            if (printerMessages.Count > 0)
            {
                selectedMessages = new List<string>();
                using (ExportMessagesSelectorForm selectorUI = new ExportMessagesSelectorForm())
                {
                    object[] param = new object[] { printerMessages, preSelectedMessages };
                    // With no preselection given, the dialog's second parameter becomes a single
                    // name rather than an array: the selected list item if there is one, otherwise
                    // the printing message.
                    if (preSelectedMessages == null)
                    { //auto selection
                        if (messageListView.SelectedItems.Count > 0)
                        {
                            param[1] = GetCurrentSelectedMessageName();
                        }
                        else
                        {
                            param[1] = GetPrintingMessage();
                        }
                    }
                    selectorUI.SetData(param);
                    if (selectorUI.SelectDataUI(this, new object[] { this.Size, title, desc, noSelectedErrorMsg }))
                    {
                        selectedMessages = selectorUI.GetData() as List<string>;
                        for (int i = 0; i < selectedMessages.Count; i++)
                        {
                            // Turns each chosen name into a full printer path by prefixing the
                            // printer's message folder.
                            selectedMessages[i] = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + selectedMessages[i];
                        }
                    }
                }
            }
            if (selectedMessages != null) return selectedMessages.ToArray();
            else return null;
        }
        #endregion

        #region -- Export Messages --
        private void exportMessageButton_Click(object sender, EventArgs e)
        {
            try
            { //1.Allow user to select which printer messages they want to export
                string title = ThisUtils.GetResourceString("SELECTMSG_TITLE_EXPORT");
                string desc = ThisUtils.GetResourceString("SELECTMSG_DESC_EXPORT");
                string noSelectedError = ThisUtils.GetResourceString("SELECTMSG_ERROR_NOSELECTION_EXPORT");
                // Nothing is excluded for export, and cancelling or having no messages both end
                // the action silently.
                string[] selectedMessages = GetSelectedMessages(title, desc, noSelectedError, null, null);
                if (selectedMessages == null || selectedMessages.Length == 0)
                {
                    throw new Exception(string.Empty);
                }
                //2.Allow user to select the target USB folder on the USB bay
                bool clearTargetUSBFile = false;
                // The folder picker also reports, through the out argument, whether the target
                // should be cleared first.
                string usbRootFolder = UIFactory.SelectExportUSBFolder(this, false, out clearTargetUSBFile);
                if (usbRootFolder == null)
                {
                    throw new Exception(string.Empty);
                }
                string usbMessagesFolder = usbRootFolder + "NorleRio\\Orion\\Messages\\";
                //3.Download all selected messages from printer to a temporary folder first
                string printerFolder = DownloadPrinterFiles(selectedMessages);
                if (printerFolder == null) throw new Exception(string.Empty);
                //4.Copy selected message files from printer folder to USB bay
                List<string> sourceFiles = new List<string>();
                List<string> targetFiles = new List<string>();
                // Exports always go under the generic printer id subfolder, never the serial
                // number folder.
                string messageSubFolder = _printer.GetGenericPrinterId() + "\\";
                foreach (string messageFile in selectedMessages)
                {
                    string messageFileOnly = FileIOUtility.GetFileNameFromFullPath(messageFile);
                    sourceFiles.Add(printerFolder + messageFileOnly);
                    // Source and target lists are built in the same order, so index i pairs the
                    // temp copy with its USB destination.
                    targetFiles.Add(usbMessagesFolder + messageSubFolder + messageFileOnly);
                }
                //5.Clear the USB folder
                if (clearTargetUSBFile)
                {
                    // The whole Messages folder is passed for clearing, not only this printer's
                    // subfolder.
                    if (!UIFactory.ClearExportUSBDrive(this, usbMessagesFolder))
                    {
                        throw new Exception(string.Empty);
                    }
                }
                //6.Copies message files from temp folder to the target USB bay
                Cursor = Cursors.WaitCursor;
                // The copy must report one success per file. For example, 4 files with 3 copied
                // aborts silently, before the temp folder is removed.
                int count = UIFactory.CopyFileNoUI(sourceFiles, targetFiles, true, this);
                if (count != sourceFiles.Count)
                {
                    throw new Exception(string.Empty);
                }
                Cursor = Cursors.Default;
                //7.Cleanup the temp folder
                FileIOUtility.DeleteFolder(printerFolder);
                //8.Show confirmation
                string msg = ThisUtils.GetResourceString("OPERATOR_INFO_EXPORTDONE", count, usbRootFolder);
                GeneralUtility.ShowInformation(this, msg);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
        }
        #endregion

        #region -- Download Printer Files --
        /// <summary>
        /// Downloads the listed printer files locally to a temp folder.
        /// </summary>
        private string DownloadPrinterFiles(IList<string> remoteFileList)
        {
            // Each remote file is saved under its own file name directly in one new temp folder.
            // The folder path is returned on success and null when the batch fails or is
            // cancelled.
            string localFolder = Host.GetTempFolder();
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;
            for (int i = 0; i < remoteFileList.Count; i++ )
            {
                string remoteFile = remoteFileList[i];
                string localFile = localFolder + FileIOUtility.GetFileNameFromFullPath(remoteFile);
                // Downloads in this batch use the parameter set {local, remote, 3, 500}; the
                // single-file download below uses 2 in place of 3.
                object[] param = new object[] { localFile, remoteFile, 3, 500 };
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileWithRetry, param, null);
                job.Title = FileIOUtility.GetFileNameFromFullPath(remoteFile);
                jobs.Add(job);
            }
            string title = ThisUtils.GetResourceString("OPERATOR_TITLE_EXPORT");
            string desc = ThisUtils.GetResourceString("OPERATOR_INFO_DOWNLOADMSGDESC");
            // A failed or cancelled batch returns null without deleting the temp folder.
            if (_connectionPanel.ExecuteCancellableSimplePrinterJobsOnTablet(this, _printer, title, desc, jobs))
            {
                return localFolder;
            }
            return null;
        }
        /// <summary>
        /// Downloads the given printer message file locally to temp folder, directly in root.
        /// </summary>
        private string DownloadPrinterFileInTempFolder(string messageName)
        {
            List<string> remoteFileList = new List<string>();
            remoteFileList.Add(Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName);
            string localFolder = DownloadPrinterFiles(remoteFileList);
            // Failure surfaces as an empty-message exception, so a caller that skips empty
            // messages stays silent.
            if (localFolder == null) throw new Exception(string.Empty);
            return localFolder;
        }
        private bool DownloadPrinterFile(string remoteFile, string localFile, string title, string desc)
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;
            // Unlike DownloadPrinterFiles, the caller chooses the local path, and the bool result
            // is returned instead of a folder.
            object[] param = new object[] { localFile, remoteFile, 2, 500 };
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileWithRetry, param, null);
            job.Title = FileIOUtility.GetFileNameFromFullPath(remoteFile);
            jobs.Add(job);
            // An empty or null title or description falls back to the generic download texts.
            if (string.IsNullOrEmpty(title)) title = ThisUtils.GetResourceString("OPERATOR_TITLE_DOWNLOADMSG");
            if (string.IsNullOrEmpty(desc)) desc = ThisUtils.GetResourceString("OPERATOR_INFO_DOWNLOADMSGDESC");
            return _connectionPanel.ExecuteCancellableSimplePrinterJobsOnTablet(this, _printer, title, desc, jobs);
        }
        #endregion

        private void messageListView_MouseUp(object sender, MouseEventArgs e)
        {
            // The context menu opens on right-click only when the operator-mode editor setting and
            // the user feature are both enabled.
            if (e.Button == MouseButtons.Right && Host.Settings.OperatorModeMsgEditor
                && Host.IsUserFeatureEnabled(UserFeatureEnum.CanRunTabletOpMsgAndMessageEditor))
            {
                // The menu is placed at the mouse position, which is given relative to the list
                // view.
                this.messageContextMenuStrip.Show(this.messageListView, e.X, e.Y);
            }
        }

        private string GetCurrentSelectedMessageName()
        {
            // Returns the first selected item when several are selected, and an empty string when
            // none is, so callers check the selection count before relying on it.
            if (messageListView.SelectedItems.Count > 0)
            {
                return messageListView.SelectedItems[0].Text;
            }
            return string.Empty;
        }
    }
}
