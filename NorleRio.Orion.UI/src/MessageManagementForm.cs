/*
 * Modal dialog for managing the message files stored for a print node: it lists them, previews the
 * selected one, and renames, deletes, imports, exports, copies, emails, sends or exports them to
 * USB. StartManagement supplies the print node manager, document container and panel, then shows
 * the dialog. Load fills the node list, whose selection change loads the message list, and may
 * then post a start command. Most actions first call GetUIData, which rebuilds _printNodeId and
 * _selectedMessageNames from the controls, so those fields hold what the latest call saw. Imports
 * and copies run each file through ImportMessageFile, which converts or opens it, maps it onto the
 * target structure using a per-batch head-mapping cache, and saves it into the target's storage.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Reflection;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.MessageConverter;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Printstation message file management GUI for specified host PC
    /// </summary>
    public partial class MessageManagementForm : OrionFormBase
    {
        /// <summary>
        /// Set by StartManagement from its first argument; Load returns at once while it is null,
        /// so the dialog only works when opened through StartManagement.
        /// </summary>
        private PrintNodeManager _printNodeManager = null;
        /// <summary>
        /// Holds the editor tabs. It is consulted to refuse renaming or importing over an open
        /// message, to offer closing an open message before deleting it, and to decide which
        /// prepared messages to close after an export.
        /// </summary>
        private DocumentContainer _docContainer = null;
        /// <summary>
        /// Panel used to open message files for import without binding them to a print node yet.
        /// </summary>
        private IPrintNodePanel _printNodePanel = null;
        /// <summary>
        /// Id of the node being worked on. GetUIData clears and refills it from the combo box,
        /// CopyMessagesToPrintNode switches it to the copy target, and ImportMessageFile reads it
        /// as the destination, so its value depends on whichever of these ran last.
        /// </summary>
        private string _printNodeId = string.Empty;
        /// <summary>
        /// Message to select when the first list is loaded. Load clears it right after
        /// UpdateUIData, so later node switches select index 0 instead.
        /// </summary>
        private string _initialSelectedMessageName = null;
        /// <summary>
        /// Optional action posted after Load: Import, Export or CopyTo, compared without case. Any
        /// other value is ignored.
        /// </summary>
        private string _startCommand = string.Empty;

        /// <summary>
        /// Texts of the selected list items as collected by the last GetUIData call. The export
        /// handler may remove entries whose overwrite the user declined.
        /// </summary>
        private List<string> _selectedMessageNames = new List<string>();
        /// <summary>
        /// Item most recently selected, or null after an item was deselected. The preview shows
        /// this item while it is still selected, otherwise the first selected item.
        /// </summary>
        private ListViewItem _lastSelectionChangedItem = null;
        /// <summary>
        /// Sort state as a signed one-based column: 2 sorts the second column ascending, -2 sorts
        /// it descending. int.MaxValue means the saved setting has not been read yet;
        /// SortMessageList replaces it on first use.
        /// </summary>
        private int _lastClickedColumn = int.MaxValue;

        /// <summary>
        /// Print node the head-mapping cache was reset for. Cached mappings are only used while the
        /// import target is this same node.
        /// </summary>
        private PrintNodeModel _cachedTargetPrintNode = null;
        /// <summary>
        /// Head mappings chosen during the current import or copy batch, keyed by the source
        /// message's structure string from GeneratePrintNodeHashKey. ResetMappingPrintheadsCache
        /// creates or clears it, and must run before UpdateMappingPrintheadsCache, which assumes
        /// the dictionary exists.
        /// </summary>
        private IDictionary<string, PrintNodeMappingData> _cachedPrintNodeMappingData = null;
        /// <summary>
        /// Folder the previewed message is extracted into. ExtractMessageFiles fills it through its
        /// ref argument; it is emptied before each new extraction and deleted when the form closes.
        /// </summary>
        private string _previewMessageFolder = null;
        /// <summary>
        /// Auto-scale mode offered in the next head-mapping dialog. It is updated whenever the user
        /// confirms that dialog, so the choice carries over for the life of the form.
        /// </summary>
        private MessageAutoScaleModeEnum _lastAutoScaleMode = MessageAutoScaleModeEnum.AutoScaleFit;
        /// <summary>
        /// Set when the user agrees to reuse a manual head mapping for all messages of the same
        /// structure; reset at the start of each import and copy batch. While it is set, later
        /// manual mappings in the batch are neither offered for reuse nor cached.
        /// </summary>
        private bool _applyMappingToAllSameStructure = false;

        /// <summary>
        /// Returns the smallest filename_limit found in the supported-features section of the
        /// node's printers, with 105 used for a printer that does not set it. nLimitLen == 0 stands
        /// for 'no value yet'. Example: limits 105, 64 and 80 give 64. A node without printers
        /// gives 0.
        /// </summary>
        public static int GetMessageFileNameMaxLength(PrintNodeModel printNode)
        {
            //Check the message file name length limit of all printers
            int nLimitLen = 0;
            List<PrinterModel> lstPrinters = printNode.GetPrinters();
            int fileNameLimitLen = 105;
            foreach (PrinterModel printer in lstPrinters)
            {
                fileNameLimitLen = printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION,
                    "filename_limit", 105);
                if (nLimitLen == 0 || fileNameLimitLen < nLimitLen)
                    nLimitLen = fileNameLimitLen;
            }

            return nLimitLen;
        }


        /// <summary>
        /// Builds only the controls; the collaborators and the starting state arrive through
        /// StartManagement before the dialog is shown.
        /// </summary>
        public MessageManagementForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the dialog is shown. UpdateUIData changes the combo box selection, which
        /// raises its SelectedIndexChanged; that loads the message list and selects
        /// _initialSelectedMessageName. This is why the name is cleared only after UpdateUIData.
        /// </summary>
        private void MessageManagementForm_Load(object sender, EventArgs e)
        {
            if (_printNodeManager == null)
                return;

            GeneralUtility.SetControlDoubleBuffered(messageListView);
            InitializeUI();
            UpdateUIData();
            _initialSelectedMessageName = null;

            //Call once to auto resize the listview column
            messageListView_SizeChanged(messageListView, null);

            // BeginInvoke posts the start command to the message queue. It therefore runs after
            // Load has returned and the dialog is on screen, with the message list already filled.
            if (!string.IsNullOrEmpty(_startCommand))
            {
                if (_startCommand.Equals("Import", StringComparison.OrdinalIgnoreCase))
                {
                    BeginInvoke(new EventHandler(importButton_Click), importButton, null);
                }
                else if (_startCommand.Equals("Export", StringComparison.OrdinalIgnoreCase))
                {
                    BeginInvoke(new EventHandler(exportButton_Click), exportButton, null);
                }
                else if (_startCommand.Equals("CopyTo", StringComparison.OrdinalIgnoreCase))
                {
                    // CopyTo works on every message of the node. All items are selected here so
                    // that the posted copy handler's GetUIData picks all of them up.
                    foreach (ListViewItem item in messageListView.Items)
                    {
                        item.Selected = true;
                    }
                    BeginInvoke(new EventHandler(copyToButton_Click), copyToButton, null);
                }
            }
        }

        /// <summary>
        /// Removes the preview extraction folder, which stays null until the first preview
        /// extraction sets it.
        /// </summary>
        private void MessageManagementForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_previewMessageFolder != null && _previewMessageFolder != string.Empty)
            {
                FileIOUtility.DeleteFolder(_previewMessageFolder);
            }
        }

        /// <summary>
        /// Reloads the list whenever the selected node changes. It selects
        /// _initialSelectedMessageName while that is still set (only during Load) and otherwise the
        /// first item.
        /// </summary>
        private void printNodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PrintNodeModel sPrintNode = printNodeComboBox.SelectedItem as PrintNodeModel;
            if (sPrintNode != null)
            {
                LoadMessageList(sPrintNode, 0, _initialSelectedMessageName);
            }
        }

        //message serial number list view double clicked event, +2012-4-9
        private void messageListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // HitTest maps the click point to an item. A double click on empty space yields null
            // and does nothing.
            ListViewItem item = this.messageListView.HitTest(e.Location).Item;
            if (item != null)
            {
                // GetUIData(false) refreshes _printNodeId without showing errors. The message then
                // opens in the main print node panel while this dialog stays open.
                if (GetUIData(false))
                {
                    Model.Host.PrintNodePanelInstance.LoadMessage(_printNodeId, item.Text);
                }
            }
        }

        //Timer trigged by selection changed in message listview
        private void selectionTimer_Tick(object sender, EventArgs e)
        {
            //make sure timer is only triggered once
            selectionTimer.Enabled = false;
            // Runs 50 ms after the last selection change, so a shift-click range or Ctrl+A, which
            // raise many events, extracts only one preview.
            RetrieveMessageFilePreviewBitmaps();
        }

        //Selection changed in message listview
        private void messageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Turning the timer off and on again restarts the 50 ms wait on each change. An empty
            // selection does not start it, so the old preview stays until something is selected
            // again.
            if (messageListView.SelectedItems.Count > 0)
            {
                //start/trigger timer (to wait for more changes to come and trigger the timer)
                selectionTimer.Enabled = false;
                selectionTimer.Enabled = true;
            }
        }

        //To check wether a selection event only to unselect a item (by shift or ctrl + click)
        private void messageListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Keeps the item selected most recently. A deselection clears it, so
            // RetrieveMessageFilePreviewBitmaps falls back to the first selected item rather than
            // previewing one that is no longer selected.
            if (e.IsSelected)
                _lastSelectionChangedItem = e.Item;
            else
                _lastSelectionChangedItem = null;
        }

        //Make sure the message list column width adjust to the list width when size changed
        private void messageTableLayoutPanel_Resize(object sender, EventArgs e)
        {
            // A hidden list is skipped; the columns are sized again on a later resize while the
            // list is visible.
            if (messageListView.Visible)
            {
                GeneralUtility.AutoResizeListViewColumns(messageListView, 0);
            }
        }

        //sort by column when column header clicked
        //column header click event, +2012-4-9
        private void messageListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int columnIndex = -1;

            // With a null e the sort state stays as it is and is only saved and applied again.
            if (e != null) //if column header clicked
            {
                // ColumnClick gives a zero-based column. It is stored one-based so that zero never
                // occurs and the sign can carry the direction. Example: clicking the first column
                // when it is not the sort column gives 1 (ascending); clicking it again gives -1,
                // then 1 again; clicking another column starts that column ascending.
                columnIndex = e.Column + 1;

                if (_lastClickedColumn == columnIndex || _lastClickedColumn == -columnIndex) // +2012-4-9
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = columnIndex;
            }

            // The state is saved under the form and list names, so the sort survives reopening the
            // dialog.
            Model.Host.Settings.SetFormListViewSortColumn(this.Name, messageListView.Name, _lastClickedColumn);
            SortMessageList();
        }


        //Sort print node list by column number
        //column header click event, +2012-4-9
        private void SortMessageList()
        {
            // The saved state is read only once; after that the field is what counts.
            if (_lastClickedColumn == int.MaxValue)
            {
                _lastClickedColumn = Model.Host.Settings.GetFormListViewSortColumn(this.Name, messageListView.Name);
            }
            int columnIndex = Math.Abs(_lastClickedColumn);
            // A stored value whose column does not exist, such as 0, leaves the list unsorted.
            if (columnIndex >= 1 && columnIndex <= this.messageListView.Columns.Count)
            { // sort
                bool fAscendingOrder = _lastClickedColumn > 0;
                // Assigning ListViewItemSorter makes the ListView sort its items at once and keep
                // items added later in order.
                messageListView.ListViewItemSorter = new MessageListViewItemComparer((columnIndex - 1), fAscendingOrder);
                // Shows the ascending or descending arrow on the header of the sorted column.
                User32Api.SetListViewSortOrder(messageListView, columnIndex - 1, fAscendingOrder ? SortOrder.Ascending : SortOrder.Descending);
            }
        }

        /// <summary>
        /// Gives the first column whatever width the other columns leave, but never less than 50
        /// pixels. Example: a 400-pixel client area with other columns of 120 and 80 leaves 200. At
        /// 150 pixels the result would be -50 and is raised to 50. Other senders are ignored.
        /// </summary>
        private void messageListView_SizeChanged(object sender, EventArgs e)
        {
            //Make sure the message list column width adjust to the list width when size changed
            if (sender == messageListView)
            {
                int width = messageListView.ClientSize.Width;
                for (int index = 1; index < messageListView.Columns.Count; index++)
                    width -= messageListView.Columns[index].Width;
                if (width < 50)
                    width = 50;
                messageListView.Columns[0].Width = width;
            }
        }

        /// <summary>
        /// Ends an in-place rename that was started by F2 or by clicking a selected item. Setting
        /// e.CancelEdit keeps the ListView from applying the typed text. The item then either keeps
        /// its old text or is set directly to the name actually used on disk.
        /// </summary>
        private void messageListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            PrintNodeModel printNode = _printNodeManager.GetItem(_printNodeId);
            // e.Label is null when the user leaves the text unchanged or presses Escape; an empty
            // name is refused as well.
            if (e.Item < 0 || string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
            }
            else
            {
                ListViewItem item = messageListView.Items[e.Item];
                string oldMessageName = item.Text;
                string label = e.Label;
                // A typed .orion ending is dropped, because items show names without it. Example:
                // typing 'Box.orion' over 'Box' leaves 'Box', and the edit is cancelled as no
                // change.
                if (label.EndsWith(".orion"))
                {
                    label = label.Remove(label.Length - ".orion".Length);
                }
                if (label == oldMessageName)
                {
                    e.CancelEdit = true;
                    return;
                }

                //Check wether the message is open, we don't allow to rename the opening message document
                String messageDocumentId = MessageModel.GetDocumentId(_printNodeId, oldMessageName);
                // Renaming is refused while the message has a document in the container, and a
                // warning names the message.
                MessageModel openMessage = _docContainer.GetDocument(DocumentTypeEnum.Message, messageDocumentId) as MessageModel;
                if (openMessage != null)
                {
                    GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_RENAMEOPENMESSAGE", oldMessageName));
                    e.CancelEdit = true;
                    return;
                }

                //Check the message file name length limit
                int nLimitLen = GetMessageFileNameMaxLength(printNode);

                // ValidatePathName turns the name into a valid file name within the length limit,
                // so label may now differ from what was typed.
                label = FileIOUtility.ValidatePathName(label, nLimitLen);

                // If another message already has the adjusted name, a unique name is generated in
                // the same folder and its extension is stripped again.
                string sourceFile = PrintNodeManager.StorageAgent.GetMessage(_printNodeId, label);
                if (File.Exists(sourceFile))
                {
                    string folderName = FileIOUtility.GetPathNameFromFullPath(sourceFile);
                    label = FileIOUtility.GenerateUniqueFileNameInFolder(sourceFile, folderName, false);
                    label = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(label);
                }

                // When the name had to change, the user confirms the adjusted name first; the typed
                // extension alone is no change. Declining keeps the old name.
                if (label != e.Label && label + ".orion" != e.Label)
                {
                    if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_INVALIDMSGNAME", label), false))
                    {
                        e.CancelEdit = true;
                        return;
                    }
                }

                // Skipped when the adjustments lead back to the old name.
                if (oldMessageName != label) // file name 
                {
                    string srcFile = PrintNodeManager.StorageAgent.GetMessage(_printNodeId, oldMessageName);
                    string dstFile = PrintNodeManager.StorageAgent.GetMessage(_printNodeId, label);
                    // If the target file exists at rename time, a unique name is generated and
                    // turned back into a storage path before renaming.
                    if (File.Exists(dstFile))
                    { //A message file with the same name already exists!
                        string dstPath = FileIOUtility.GetPathNameFromFullPath(dstFile);
                        string dstFile2 = FileIOUtility.GenerateUniqueFileNameInFolder(dstFile, dstPath, false);
                        dstFile = PrintNodeManager.StorageAgent.GetMessage(_printNodeId, dstFile2);
                    }

                    // On success the name is read back from the final path. If it differs from the
                    // typed text, the edit is cancelled and the item text is set directly; if it
                    // matches, the ListView applies the edit itself. A failed rename cancels the
                    // edit, so the old text stays.
                    if(FileIOUtility.RenameFile(srcFile, dstFile))
                    {
                        label = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(dstFile);

                        if (item.Text != label && label != e.Label)
                        {
                            e.CancelEdit = true;
                            item.Text = label;
                        }
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }                
                }
            }
        }

        /// <summary>
        /// Shows the preview image of the chosen substrate entry. ClearPreviewImage disposes the
        /// old image first.
        /// </summary>
        private void substrateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearPreviewImage();
            try
            {
                if (substrateComboBox.SelectedIndex >= 0)
                {
                    MessagePreviewData preview = substrateComboBox.Items[substrateComboBox.SelectedIndex] as MessagePreviewData;
                    if (preview != null)
                    {
                        Stream fs = null;
                        try
                        {
                            fs = File.OpenRead(preview.PreviewBitmapFileName); // the filestream is closed in the finally block
                            // The decoded image is copied into a new Bitmap before the stream is
                            // closed, because an Image from Image.FromStream needs its stream open
                            // for as long as it lives. With the copy, the file can be closed and
                            // later deleted with the preview folder.
                            using (Image loaded = Image.FromStream(fs))
                            {
                                this.previewPictureBox.Image = new Bitmap(loaded);
                            }
                        }
                        catch
                        {
                            // An unreadable preview file just leaves the picture blank, without an
                            // error box.
                            this.previewPictureBox.Image = null;
                        }
                        finally
                        {
                            if (fs != null)
                            {
                                fs.Close();
                                fs.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
                previewPictureBox.Image = null;
            }
        }

        /// <summary>
        /// Prepares the selected messages for the current node through the print node panel and
        /// hands them to its USB export. An exception with an empty message shows no box. On
        /// failure lstObjects stays null and nothing is exported.
        /// </summary>
        private void exportToUSBButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                PrintNodeModel sPrintNode = _printNodeManager.GetItem(_printNodeId);
                List<MessageModel> lstObjects = null;
                try
                {
                    lstObjects = PrepareMessages(sPrintNode, _selectedMessageNames);
                }
                catch (Exception exp)
                {
                    if (exp.Message != string.Empty)
                    {
                        string error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_OPENMESSAGETOEXPORTTOUSB", exp.Message, exp.InnerException == null ? string.Empty : exp.InnerException.Message);
                        GeneralUtility.ShowError(this, error);
                    }
                }

                if (lstObjects != null && lstObjects.Count > 0)
                {
                    Model.Host.PrintNodePanelInstance.ExportMessageToUSBDisk(ref lstObjects, false);
                }
            }
        }

        /// <summary>
        /// Uses the same preparation as the USB export. The prepared list is passed by ref to
        /// SendMessageToPrinter, with this dialog as owner.
        /// </summary>
        private void sendToPrinterButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                PrintNodeModel sPrintNode = _printNodeManager.GetItem(_printNodeId);
                List<MessageModel> lstObjects = null;
                try
                {
                    lstObjects = PrepareMessages(sPrintNode, _selectedMessageNames);
                }
                catch (Exception exp)
                {
                    if (exp.Message != string.Empty)
                    {
                        string error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_OPENMESSAGETOSENDTOPRINTER", exp.Message, exp.InnerException == null ? string.Empty : exp.InnerException.Message);
                        GeneralUtility.ShowError(this, error);
                    }
                }

                if (lstObjects != null && lstObjects.Count > 0)
                {
                    Model.Host.PrintNodePanelInstance.SendMessageToPrinter(ref lstObjects, false, this);
                }
            }
        }

        void message_MessageOpenWarningHandler(object sender, GeneralErrorEventArgs e)
        {
            if (e.Message != null && e.Message != string.Empty)
            {
                GeneralUtility.ShowWarning(this, e.Message);
            }
        }

        /// <summary>
        /// Deletes the selected message files after one confirmation that names the node.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                // Finds the smallest selected index, starting from Count. After the reload, the
                // item now at that position is selected, and LoadMessageList clamps it to the last
                // item. Example: deleting items 3 and 4 of 6 selects index 3 of the remaining 4.
                int itemIndex = this.messageListView.Items.Count;
                foreach (int index in this.messageListView.SelectedIndices)
                {
                    if (itemIndex > index)
                        itemIndex = index;
                }
                
                // confirm delete
                PrintNodeModel printNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                int deletedMsgNum = 0;
                string msg = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_DELETECONFIRMATION", printNode.Name);
                if (GeneralUtility.YesToPrompt(this, msg, true))
                {
                    foreach (string fileName in _selectedMessageNames)
                    {
                        string documentId = MessageModel.GetDocumentId(_printNodeId, fileName);
                        MessageModel openMessage = _docContainer.GetDocument(DocumentTypeEnum.Message, documentId) as MessageModel;
                        // An open message is deleted only if the user agrees to close its tab and
                        // the close succeeds; otherwise it is skipped and stays on disk.
                        if (openMessage != null)
                        {
                            msg = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_DELETEOPENMESSAGE", fileName);
                            if (GeneralUtility.YesToPrompt(this, msg, true))
                            {
                                if (_docContainer.CloseTabDocument(openMessage, true, true))
                                {
                                    openMessage = null; // continue to delete it
                                }
                            }
                        }
                        if (openMessage == null)
                        {
                            string messageFile = PrintNodeManager.StorageAgent.GetMessage(_printNodeId, fileName);
                            try
                            {
                                // A failed delete reports the file and its path, and the loop goes
                                // on with the next name.
                                FileIOUtility.DeleteFile(messageFile);
                                deletedMsgNum++;
                            }
                            catch (Exception exp)
                            {
                                msg = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_DELETEMESSAGE", fileName, exp.Message, PrintNodeManager.StorageAgent.GetMessage(_printNodeId, fileName));
                                GeneralUtility.ShowError(this, msg);
                            }
                        }
                    }
                }

                // refresh UI
                if (deletedMsgNum > 0)
                {
                    // The list is reloaded only when at least one file was deleted; otherwise the
                    // selection stays as it was.
                    LoadMessageList(printNode, itemIndex, null);
                }
            }
        }

        /// <summary>
        /// Starts an empty mapping cache for a batch aimed at targetPrintNode and reuses the
        /// dictionary instance if one exists. Both import and copy call it before their loops.
        /// </summary>
        private void ResetMappingPrintheadsCache(PrintNodeModel targetPrintNode)
        {
            _cachedTargetPrintNode = targetPrintNode;
            if (_cachedPrintNodeMappingData == null)
            {
                _cachedPrintNodeMappingData = new Dictionary<string, PrintNodeMappingData>();
            }
            else
            {
                _cachedPrintNodeMappingData.Clear();
            }
        }

        /// <summary>
        /// Returns a mapping saved earlier in this batch for a source message with the same
        /// structure string, or null. The target must be the node the cache was reset for. The
        /// entry is rejected (null) if any of its heads is not found with IndexOf among the heads
        /// of this message's printers.
        /// </summary>
        private PrintNodeMappingData GetCachedMappingPrintheads(MessageModel message, PrintNodeModel targetPrintNode)
        {
            PrintNodeMappingData mappingData = null;
            if (_cachedTargetPrintNode == targetPrintNode)
            {
                string hashKey = GeneratePrintNodeHashKey(message.PrintNode);
                if (_cachedPrintNodeMappingData.TryGetValue(hashKey, out mappingData))
                {
                    bool found;
                    foreach (PrintheadModel mappingHead in mappingData.MappingPrintheads)
                    {
                        found = false;
                        foreach (PrinterModel printer in message.GetPrinters())
                        {
                            if (printer.GetPrintheads().IndexOf(mappingHead) >= 0)
                            { // found
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        { // invalid cache
                            mappingData = null;
                            break;
                        }
                    }
                }
            }
            return mappingData;
        }

        /// <summary>
        /// Stores or overwrites the mapping and auto-scale mode under the structure string of
        /// printNode. Callers pass the source message's print node, so the key matches what
        /// GetCachedMappingPrintheads looks up.
        /// </summary>
        private void UpdateMappingPrintheadsCache(PrintNodeModel printNode, IList<PrintheadModel> mappingPrintheads,  MessageAutoScaleModeEnum autoScaleMode)
        {
            PrintNodeMappingData mappingData = null;
            string hashKey = GeneratePrintNodeHashKey(printNode);
            if (_cachedPrintNodeMappingData.TryGetValue(hashKey, out mappingData))
            {
                mappingData.MappingPrintheads = mappingPrintheads;
                mappingData.AutoScaleMode = autoScaleMode;
            }
            else
            {
                mappingData = new PrintNodeMappingData(hashKey, mappingPrintheads, autoScaleMode);
                _cachedPrintNodeMappingData.Add(hashKey, mappingData);
            }
        }

        /// <summary>
        /// Builds a structure string from every printhead of every substrate, in order, as printer
        /// id, '.', head index, joined by '+'. Example: printer A with heads 0 and 1 on one
        /// substrate and printer B head 0 on another give 'A.0+A.1+B.0'. Nodes with the same
        /// printers and head layout share a key; a node without printheads gives an empty string.
        /// </summary>
        private string GeneratePrintNodeHashKey(PrintNodeModel printNode)
        {
            StringBuilder hashKey = new StringBuilder();
            foreach (SubstrateModel substrate in printNode.Substrates)
            {
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    if (hashKey.Length > 0) hashKey.Append("+");
                    hashKey.Append(printhead.Printer.Id + "." + printhead.Index);
                }
            }
            return hashKey.ToString();
        }

        //TEST MESSAGE CONVERT
        private void importButton_Click_Test(object sender, EventArgs e)
        {
            ZPLMessageConverter converter = new ZPLMessageConverter();

            String ProductsListfileName = @"D:\test.zpl";
            String OrionMessageFile = @"D:\test.orion";
            PrintNodeModel printnode = _printNodeManager.GetItem(_printNodeId);
            converter.ConvertToFile(ProductsListfileName, 300, 300, 0, false, false, 0, 0, -1, 100, printnode, true, false, MessageModel.LabelAlignmentEnum.Top, OrionMessageFile, null, string.Empty, false);

        }

        /// <summary>
        /// Opens the message conversion dialog for the node selected in the combo box; Import
        /// reaches it while Shift is held.
        /// </summary>
        private void ConvertMessage()
        {
            PrintNodeModel sPrintNode = printNodeComboBox.SelectedItem as PrintNodeModel;

            using (MessageConvertForm sMsgCovertForm = new MessageConvertForm())
            {
                sMsgCovertForm.Initialize(sPrintNode);
                sMsgCovertForm.ShowDialog(this);                
            }
        }        


        //import message file
        private void importButton_Click(object sender, EventArgs e)
        {
            // Holding Shift turns Import into the conversion dialog. Otherwise files are picked
            // and imported into the current node.
            if (Model.Host.IsShiftKeyPressed()) // convert message
            {
                ConvertMessage();
            }
            else // import message
            {
                string title = ThisUtils.GetResourceString("MESSAGEMGMT_IMPORT_TITLE");
                // The filter always starts with the storage extension. A .txt entry is added only
                // when the converter reports allowed printers, and a ZPL entry only when the
                // setting enables it, so the position of each entry varies.
                string defaultExt = PrintNodeManager.StorageAgent.GetMessageExtensionName();
                string filter = ThisUtils.GetResourceString("PRINTNODEPANEL_ORIONMESSAGEFILTER", defaultExt);
                MessageConverter.MessageConverter sMessageConverter = new MessageConverter.MessageConverter(Model.Host.PrintNodeManagerInstance, string.Empty);
                if (sMessageConverter.AllowedPrinterList.Count > 0)
                {
                    filter += "|" + ThisUtils.GetResourceString("MESSAGEMGMT_IMAGEMASTERMESSAGEFILTER", ".txt");
                }

                if (Model.Host.Settings.ZPLLabel)
                {
                   filter = filter + "|ZPL Label(*.zpl)|*.ZPL";
                }

                if (!string.IsNullOrEmpty(Model.Host.Settings.LastImportFileExtension))
                {
                    defaultExt = Model.Host.Settings.LastImportFileExtension;
                }

                // Preselects the filter that matches the last import extension. Example: with all
                // three filters, .txt selects 2 and .zpl selects 3; without the .txt filter, .zpl
                // selects 2. Anything else selects 1.
                int filterIndex = 1;
                if (defaultExt.ToLowerInvariant() == ".txt" && filter.Contains("(*.txt)"))
                    filterIndex = 2;
                else if (defaultExt.ToLowerInvariant() == ".zpl" && filter.Contains("(*.zpl)"))
                    filterIndex = filter.Contains("(*.txt)") ? 3 : 2;

                String[] messageFiles = NorleRio.Orion.Utility.FileIOUtility.OpenFileDialogMultiSelect(this, filter, Environment.SpecialFolder.Desktop.ToString(), null, ref filterIndex, title, defaultExt);
                // From here on, filterIndex is a file type rather than a dialog position: 1
                // message file, 2 .txt conversion, 3 ZPL. ImportMessageFile uses the same
                // numbering.
                if (filterIndex == 2 && !filter.Contains("(*.txt)")) filterIndex = 3;   // without the text filter ZPL stands second
                // The chosen type becomes the preselected extension of the next import.
                defaultExt = ".orion";
                if (filterIndex == 2)
                    defaultExt = ".txt";
                else if (filterIndex == 3)
                    defaultExt = ".zpl";
                Model.Host.Settings.LastImportFileExtension = defaultExt;

                string promptMessageFile = string.Empty;

                //sequentially copy message file to corresponding target printnode
                if (messageFiles != null && messageFiles.Length > 0)
                {
                    // Only the first file is checked. If it already lies in the current node's
                    // storage, the whole import is refused with an error.
                    PrintNodeModel targetPrintNode = _printNodeManager.GetPrintNodeFromMessageFileFullName(messageFiles[0]);
                    if (targetPrintNode == null || !targetPrintNode.Id.Equals(_printNodeId, StringComparison.OrdinalIgnoreCase))
                    { // not equal to target print node
                        targetPrintNode = _printNodeManager.GetItem(_printNodeId);

                        // ZPL options start from the saved settings. zplDpi starts at 0, so the
                        // options dialog appears once, at the first ZPL file, and its answers
                        // serve the rest of the batch.
                        int zplDpi = 0, zplOrientation = 0;
                        float zplLabelWidth = 0, zplLabelHeight = 0;
                        bool zplOriginalDpi = Model.Host.Settings.ZPLOriginalDPI, zplKeepAspect = Model.Host.Settings.ZplImportKeepAspect;
                        int zplAutoDataLength = Model.Host.Settings.ZplAutoDataLength;
                        zplOrientation = Model.Host.Settings.ZplOrientation;
                        zplLabelWidth = Model.Host.Settings.ZplLabelWidth;
                        zplLabelHeight = Model.Host.Settings.ZplLabelHeight;
                        MessageModel.LabelAlignmentEnum zplLabelAlignment = Model.Host.Settings.ZplLabelAlignment;

                        int duplicatedCount = 0;
                        StringBuilder duplicatedMessages = new StringBuilder();
                        string fileName;
                        // First pass: works out each file's message name without importing, to
                        // count names that already exist in the node's storage.
                        for (int index = 0; index < messageFiles.Length; index++)
                        {
                            fileName = messageFiles[index];

                            if (filterIndex == 2) //if imagemaster import, use the message name given by the converter
                            {
                                // For .txt files the converter's name for the message is used;
                                // without one, the file name without its extension is used.
                                string realname = sMessageConverter.GetPrettyName(fileName);
                                if (!string.IsNullOrEmpty(realname))
                                {
                                    fileName = realname;
                                }
                                else
                                {
                                    fileName = Path.GetFileNameWithoutExtension(fileName);
                                }
                            }
                            else if (filterIndex == 3) //if zpl import, +Apr 24, 2012
                            {
                                // Cancelling the ZPL options dialog ends the whole import before
                                // anything is written.
                                if (zplDpi <= 0)
                                {
                                    using (SelectZplDpiForm dialogForm = new SelectZplDpiForm())
                                    {
                                        dialogForm.SetData(new object[] { Model.Host.Settings.ZplImportDpi, zplOriginalDpi, zplKeepAspect, zplOrientation, zplLabelWidth, zplLabelHeight, zplLabelAlignment, zplAutoDataLength });
                                        if (dialogForm.SelectDataUI(this))
                                        {
                                            // Values are read by position, in the order they were
                                            // passed to SetData; a shorter array keeps the
                                            // remaining earlier values. The confirmed values are
                                            // then saved as the new defaults.
                                            object[] data = dialogForm.GetData() as object[];
                                            if (data.Length > 0) // get data
                                                zplDpi = (int)data[0];
                                            if (data.Length > 1)
                                                zplOriginalDpi = (bool)data[1];
                                            if (data.Length > 2)
                                                zplKeepAspect = (bool)data[2];
                                            if (data.Length > 3)
                                                zplOrientation = (int)data[3];
                                            if (data.Length > 4)
                                                zplLabelWidth = (float)data[4];
                                            if (data.Length > 5)
                                                zplLabelHeight = (float)data[5];
                                            if (data.Length > 6)
                                                zplLabelAlignment = (MessageModel.LabelAlignmentEnum)data[6];
                                            if (data.Length > 7)
                                                zplAutoDataLength = (int)data[7];

                                            //save data
                                            Model.Host.Settings.ZplImportDpi = zplDpi;
                                            Model.Host.Settings.ZPLOriginalDPI = zplOriginalDpi;
                                            Model.Host.Settings.ZplImportKeepAspect = zplKeepAspect;
                                            Model.Host.Settings.ZplOrientation = zplOrientation;
                                            Model.Host.Settings.ZplLabelWidth = zplLabelWidth;
                                            Model.Host.Settings.ZplLabelHeight = zplLabelHeight;
                                            Model.Host.Settings.ZplLabelAlignment = zplLabelAlignment;
                                            Model.Host.Settings.ZplAutoDataLength = zplAutoDataLength;

                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                }
                                fileName = Path.GetFileNameWithoutExtension(fileName);
                            }


                            // Every duplicate is counted but at most 10 are listed. Example: 13
                            // duplicates list 10 names followed by '...'.
                            if (Model.PrintNodeManager.StorageAgent.ExistsMessage(_printNodeId, fileName))
                            {
                                duplicatedCount++;
                                if (duplicatedCount <= 10)
                                {
                                    duplicatedMessages.Append(string.Format("* {0}\n", FileIOUtility.GetFileNameWithoutExtensionFromFullPath(fileName)));
                                }
                            }
                        }

                        if (duplicatedCount > 0)
                        { //prompt to overwrite
                            if (duplicatedCount > 10)
                            {
                                duplicatedMessages.Append("...\n");
                            }
                            string duplicatedWarning = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_IMPORTOVERWRITEALL", targetPrintNode.Name, duplicatedCount, duplicatedMessages.ToString());
                            // One confirmation covers every duplicate; No aborts before any file
                            // is imported.
                            if (!GeneralUtility.YesToPrompt(this, duplicatedWarning, true))
                            {
                                return;
                            }
                        }

                        // Each batch starts with an empty mapping cache and no apply-to-all
                        // choice.
                        ResetMappingPrintheadsCache(targetPrintNode);
                        Cursor.Current = Cursors.WaitCursor;

                        int importSuccessCount = 0, importFailureCount = 0;
                        bool canceled = false;
                        string lastMessageName = string.Empty;
                        string convertLogFile = string.Empty;
                        _applyMappingToAllSameStructure = false;

                        for (int index = 0; index < messageFiles.Length; index++)
                        {
                            // Files are imported one at a time. After each success the list is
                            // reloaded with the new message selected and repainted, so progress
                            // shows. A cancel from a prompt or a failed conversion stops the loop;
                            // other failures are counted and the loop goes on.
                            if (ImportMessageFile(messageFiles[index], filterIndex, zplDpi, zplOrientation, zplOriginalDpi, zplKeepAspect, zplLabelWidth, zplLabelHeight, zplLabelAlignment, out canceled, out lastMessageName, out convertLogFile))
                            {// success
                                promptMessageFile = messageFiles[index];
                                importSuccessCount++;
                                targetPrintNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                                LoadMessageList(targetPrintNode, 0, lastMessageName);
                                messageListView.Refresh();
                            }
                            else
                            {
                                importFailureCount++;
                            }
                            if (canceled)
                            {
                                break;
                            }
                        }

                        // The final reload selects the last imported message. lastMessageName is
                        // empty if the last file failed, and index 0 is then selected.
                        targetPrintNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                        LoadMessageList(targetPrintNode, 0, lastMessageName);

                        string msg;
                        if (importFailureCount == 0)
                        {
                            msg = ThisUtils.GetResourceString("MESSAGEMGMT_INFO_IMPORTDONE", importSuccessCount);
                        }
                        else
                        {
                            msg = ThisUtils.GetResourceString("MESSAGEMGMT_INFO_IMPORTDONEWITHFAILURE", importSuccessCount, importFailureCount);
                        }
                        GeneralUtility.ShowInformation(this, msg);
                        Cursor.Current = Cursors.Default;

                        // convertLogFile holds the value from the last ImportMessageFile call,
                        // which sets it only for ZPL files. Yes opens the log with the shell's
                        // default program.
                        if (!string.IsNullOrEmpty(convertLogFile))
                        {
                            if (GeneralUtility.YesToPrompt(this, string.Format("You can check the conversion log file for conversion details:\r\n\r\n{0}\r\n\r\nDo you want to open the log file?", convertLogFile), false))
                            {
                                try
                                {
                                    Process.Start(new ProcessStartInfo(convertLogFile) { Verb = "open" });
                                }
                                catch (Exception ex)
                                {
                                    GeneralUtility.ShowError(this, ex.Message);
                                }
                            }
                        }
                    }
                    else
                    { //show error
                        // Reached when the first picked file already lies in this node's storage.
                        string msg = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_IMPORTFROMPRINTNODESTORAGE", targetPrintNode.Name);
                        GeneralUtility.ShowError(this, msg);
                    }
                }
            }
        }
        
        /// <summary>
        /// Copies the selected messages, with the files they need, into a folder the user picks.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                string folderName = FileIOUtility.BrowseFolderDialog(this, true, ThisUtils.GetResourceString("MESSAGEMGMT_BROWSEEXPORTFOLDER"), null, Environment.SpecialFolder.Desktop);
                if (folderName != null)
                {
                    string filePathName, message;
                    // detect overwrite message
                    List<string> exportNames = new List<string>();
                    // Walks backward so that RemoveAt does not shift entries still to be visited;
                    // exportNames therefore ends up in reverse order. Declined names are removed
                    // from _selectedMessageNames as well.
                    for (int index = _selectedMessageNames.Count - 1; index >= 0; index--)
                    {
                        string name = _selectedMessageNames[index];
                        filePathName = folderName + name + PrintNodeManager.StorageAgent.GetMessageExtensionName();
                        if (File.Exists(filePathName))
                        {
                            message = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_EXPORTOVERWRITE", name, filePathName);
                            if (!GeneralUtility.YesToPrompt(this, message, true))
                            {
                                _selectedMessageNames.RemoveAt(index);
                                continue; // do not export
                            }
                        }
                        exportNames.Add(name); // add the message to export
                    }

                    if (exportNames.Count > 0)
                    {
                        // The success box appears only when ExportMessageFiles returns true; that
                        // method reports its own errors.
                        if (ExportMessageFiles(exportNames, folderName, false))
                        {
                            message = ThisUtils.GetResourceString("MESSAGEMGMT_INFO_EXPORTDONE", exportNames.Count, folderName);
                            GeneralUtility.ShowInformation(this, message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a target node, passing the dialog title, a prompt and the current node id, then
        /// copies the selected messages there through the import path.
        /// </summary>
        private void copyToButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                using (PrintNodeSelectorForm targetSelectorForm = new PrintNodeSelectorForm())
                {
                    // show up to select target print node
                    targetSelectorForm.SetData(new object[] { 
                        ThisUtils.GetResourceString("MESSAGEMGMT_INFO_SELECTTARGETPRINTNODE"),
                        ThisUtils.GetResourceString("MESSAGEMGMT_INFO_SELECTCOPYTOPRINTNODE"), 
                        _printNodeId });
                    if (targetSelectorForm.SelectDataUI(this))
                    {
                        string targetPrintNodeId = targetSelectorForm.GetData() as string;
                        if (!string.IsNullOrEmpty(targetPrintNodeId))
                        {
                            CopyMessagesToPrintNode(_selectedMessageNames.ToArray(), _printNodeId, targetPrintNodeId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies messages by importing each source file into the target node, so the structure
        /// checks and head mapping of a normal import apply.
        /// </summary>
        private void CopyMessagesToPrintNode(string[] fileNames, string sourcePrintNodeId, string targetPrintNodeId)
        {
            if (fileNames != null && fileNames.Length > 0)
            {
                string errorMessage;
                PrintNodeModel targetPrintNode = _printNodeManager.GetItem(targetPrintNodeId);

                //check wether there are conflict
                int conflictingCount = 0;
                StringBuilder conflictingMessages = new StringBuilder();
                // Same duplicate handling as the import: every conflict is counted, at most 10 are
                // listed, and one prompt covers them all.
                for (int index = 0; index < fileNames.Length; index++)
                {
                    if (PrintNodeManager.StorageAgent.ExistsMessage(targetPrintNodeId, fileNames[index]))
                    {
                        conflictingCount++;
                        if (conflictingCount <= 10)
                        {
                            conflictingMessages.Append(string.Format("* {0}\n", FileIOUtility.GetFileNameWithoutExtensionFromFullPath(fileNames[index])));
                        }
                    }
                }

                if (conflictingCount > 0)
                { //prompt to overwrite
                    if (conflictingCount > 10)
                    {
                        conflictingMessages.Append("...\n");
                    }
                    string conflictingWarning = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_IMPORTOVERWRITEALL", targetPrintNode.Name, conflictingCount, conflictingMessages.ToString());
                    if (!GeneralUtility.YesToPrompt(this, conflictingWarning, true))
                    {
                        return;
                    }
                }

                // The form switches to the target before importing. Selecting it in the combo box
                // reloads the list for that node, and _printNodeId must name the target because
                // ImportMessageFile imports into _printNodeId.
                ResetMappingPrintheadsCache(targetPrintNode);
                //switch target print node
                printNodeComboBox.SelectedItem = targetPrintNode;
                _printNodeId = targetPrintNodeId;
                Cursor.Current = Cursors.WaitCursor;

                //sequentially import message
                int importSuccessCount = 0, importFailureCount = 0;
                bool canceled = false;
                string sourceMessageFile = string.Empty;
                string lastMessageName = string.Empty;
                string convertLogFile = string.Empty;
                _applyMappingToAllSameStructure = false;

                for (int index = 0; index < fileNames.Length; index++)
                {
                    // Source files are resolved with sourcePrintNodeId, which the caller passed
                    // before _printNodeId was switched.
                    sourceMessageFile = PrintNodeManager.StorageAgent.GetMessage(sourcePrintNodeId, fileNames[index]);
                    // Type 1 with zero ZPL values: copies go through the plain message-file path.
                    if (ImportMessageFile(sourceMessageFile, 1, 0, 0, false, false, 0, 0, MessageModel.LabelAlignmentEnum.Top , out canceled, out lastMessageName, out convertLogFile))
                    { // success
                        importSuccessCount++;
                        targetPrintNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                        LoadMessageList(targetPrintNode, 0, lastMessageName);
                        messageListView.Refresh();
                    }
                    else
                    {
                        importFailureCount++;
                    }
                    if (canceled)
                    {
                        break;
                    }
                }

                targetPrintNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                LoadMessageList(targetPrintNode, 0, lastMessageName);

                if (importFailureCount == 0)
                {
                    errorMessage = ThisUtils.GetResourceString("MESSAGEMGMT_INFO_IMPORTDONE", importSuccessCount);
                }
                else
                {
                    errorMessage = ThisUtils.GetResourceString("MESSAGEMGMT_INFO_IMPORTDONEWITHFAILURE", importSuccessCount, importFailureCount);
                }
                GeneralUtility.ShowInformation(this, errorMessage);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Packs the selected messages into a zip and hands it to the email preparation, addressed
        /// to the service address from the settings.
        /// </summary>
        private void emailButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                PrintNodeModel sPrintNode = _printNodeManager.GetItem(_printNodeId);
                string packFile = PackMessageFilesForEmailAttachment(_selectedMessageNames);
                if (packFile != null && packFile != string.Empty)
                {
                    bool exception = false;
                    try
                    {
                        Cursor = Cursors.WaitCursor;

                        //prepare email content
                        string subject = ThisUtils.GetResourceString("MESSAGEMGMT_MESSAGEEMAILSUBJECT");
                        string body;
                        StringBuilder messageNames = new StringBuilder();
                        foreach (string messageName in _selectedMessageNames)
                        {
                            messageNames.Append(messageName + "\r\n");
                        }
                        // Drops the line break after the last name. GetUIData guarantees at least
                        // one name, so the buffer is never shorter than 2.
                        messageNames.Remove(messageNames.Length - 2, 2);
                        if (_selectedMessageNames.Count == 1)
                        {
                            body = ThisUtils.GetResourceString("MESSAGEMGMT_MESSAGEEMAILBODY", sPrintNode.Name, messageNames.ToString());
                        }
                        else
                        {
                            body = ThisUtils.GetResourceString("MESSAGEMGMT_MESSAGEEMAILBODY_MULTIPLE", _selectedMessageNames.Count, sPrintNode.Name, messageNames.ToString());
                        }

                        // email UI
                        string email = Model.Host.Settings.ServiceEmailAddress;
                        string[] attachments = new string[] { packFile };
                        // When PrepareAndSendEmail returns false, the zip is kept and not deleted
                        // in finally. In every other case, an exception included, it is removed.
                        if (!UIFactory.PrepareAndSendEmail(this, subject, body, email, attachments))
                        {
                            exception = true;
                        }
                    }
                    catch (Exception exp)
                    {
                        if (exp.Message != string.Empty)
                        {
                            GeneralUtility.ShowError(this, exp.Message);
                        }
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                        if (!exception)
                            FileIOUtility.TryDeleteFile(packFile);
                    }
                }
            }
        }
        #region Private Methods
        /// <summary>
        /// Fills the combo box with the manager's sorted print node list.
        /// </summary>
        private void InitializeUI()
        {
            //Fill the print node list
            List<PrintNodeModel> lstAllPrintNodes = _printNodeManager.GetSortedPrintNodeList(true);
            printNodeComboBox.Items.Clear();
            printNodeComboBox.Items.AddRange(lstAllPrintNodes.ToArray());
        }

        /// <summary>
        /// Selects the entry whose id equals _printNodeId, ignoring case, or else the first node.
        /// When SelectedIndex changes, printNodeComboBox_SelectedIndexChanged loads the message
        /// list.
        /// </summary>
        private void UpdateUIData()
        {
            PrintNodeModel printNode = null;
            for (int index = 0; index < printNodeComboBox.Items.Count; index++)
            {
                printNode = printNodeComboBox.Items[index] as PrintNodeModel;
                if (_printNodeId.Equals(printNode.Id, StringComparison.OrdinalIgnoreCase))
                {
                    printNodeComboBox.SelectedIndex = index;
                    break;
                }
            }
            if (printNodeComboBox.SelectedIndex < 0 && printNodeComboBox.Items.Count > 0)
            {
                printNodeComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Rebuilds _printNodeId and _selectedMessageNames from the controls and returns true only
        /// when a node and at least one message are selected. Both fields are cleared first.
        /// Failures are thrown to one handler, which shows them when displayError is set and moves
        /// focus: to the node list when there is no node or no message at all, otherwise to the
        /// message list.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control toFocusControl = null;
            try
            {
                _printNodeId = string.Empty;
                _selectedMessageNames.Clear();

                //Get selected print node
                PrintNodeModel sPrintNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                if (sPrintNode != null)
                {
                    _printNodeId = sPrintNode.Id;
                }

                foreach (ListViewItem item in messageListView.SelectedItems)
                {
                    _selectedMessageNames.Add(item.Text);
                }

                //All printnodes has been removed from printnode list
                if (_printNodeId == string.Empty)
                {
                    toFocusControl = printNodeComboBox;
                    throw new Exception(ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_PRINTNODEEMPTY"));
                }

                //No message has been selected
                if (_selectedMessageNames.Count == 0)
                {
                    if (messageListView.Items.Count == 0)
                        toFocusControl = printNodeComboBox;
                    else
                        toFocusControl = messageListView;
                    throw new Exception(ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_NOMESSAGESELECTED"));
                }

                return true;
            }
            catch (Exception exp)
            {
                if (displayError && exp.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, exp.Message);
                }
                if (toFocusControl != null && toFocusControl.CanFocus)
                {
                    toFocusControl.Focus();
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the index of the item whose text equals the file name, with the path and a
        /// .orion ending removed, ignoring case; -1 if none. Example: 'folder\Label1.ORION' matches
        /// an item 'label1'.
        /// </summary>
        private int GetIndexByMessageFileName(string fileName)
        {
            int index = -1;
            string messageFileName = FileIOUtility.GetFileNameFromFullPath(fileName);
            if (messageFileName.EndsWith(".orion", StringComparison.InvariantCultureIgnoreCase))
            {
                messageFileName = messageFileName.Substring(0, messageFileName.Length - ".orion".Length);
            }

            if (!string.IsNullOrEmpty(messageFileName))
            {
                for(int i = 0; i < messageListView.Items.Count; i++)
                {
                    if (messageFileName.Equals(messageListView.Items[i].Text, StringComparison.OrdinalIgnoreCase))
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Rebuilds the list from the node's storage and selects one item. The subitem tags of each
        /// item keep the full path, last-write time and byte length behind the displayed strings.
        /// </summary>
        private void LoadMessageList(PrintNodeModel printNode, int selectedIndex, string selectedMessageFileName)
        {
            // BeginUpdate stops repainting until EndUpdate, which comes after the items are added,
            // the columns sized and the sort applied.
            messageListView.BeginUpdate();
            //Clear folder existed lists
            messageListView.Items.Clear();

            string[] messageFileList = PrintNodeManager.StorageAgent.GetMessageList(printNode.Id);

            // Add new items
	        string[] strItems = new string[3];
            for (int index = 0; index < messageFileList.Length; index++)
            {
                FileInfo info = new FileInfo(messageFileList[index]);
                if (info != null)
                {
                    strItems[0] = Path.GetFileNameWithoutExtension(info.Name);
                    strItems[1] = info.LastWriteTime.ToShortDateString() + " " + info.LastWriteTime.ToShortTimeString();
                    strItems[2] = GeneralUtility.GetFileSizeString(info.Length);
            
            		ListViewItem item = new ListViewItem(strItems);
                    item.SubItems[0].Tag = info.FullName;
                    item.SubItems[1].Tag = info.LastWriteTime;
                    item.SubItems[2].Tag = info.Length;
                    messageListView.Items.Add(item);
                }
            }
			
			//refresh to display list item
			GeneralUtility.AutoResizeListViewColumns(messageListView, 0);
			
			//sort actively if required
			SortMessageList();

            messageListView.EndUpdate();

            //Default select one item
            int selectItem = selectedIndex;
            // Selection order: the named message if found, otherwise selectedIndex, clamped to the
            // list. Example: with 5 items, index 7 becomes 4 and -1 becomes 0.
            if (!string.IsNullOrEmpty(selectedMessageFileName))
            {
                int index = GetIndexByMessageFileName(selectedMessageFileName);
                if (index >= 0) selectItem = index;
            }
            if (selectItem >= messageListView.Items.Count) selectItem = messageListView.Items.Count - 1;
            if (selectItem < 0) selectItem = 0;
            if (messageListView.Items.Count > 0)
            {
                // Selecting the item raises the selection events, which start the preview timer.
                messageListView.Items[selectItem].Selected = true;
                try { messageListView.EnsureVisible(selectItem); } catch (ArgumentOutOfRangeException) { }   // Mono: no scroll range before the list is laid out (Load)
            }
            else
            {
                // An empty list raises no selection event, so the preview is cleared here
                // directly.
                RetrieveMessageFilePreviewBitmaps();
            }

        }

        /// <summary>
        /// Detaches the image from the picture box before disposing it, so the box never paints a
        /// disposed image.
        /// </summary>
        private void ClearPreviewImage()
        {
            Image preview = previewPictureBox.Image;
            if (preview != null)
            {
                previewPictureBox.Image = null;
                preview.Dispose();
            }
        }

        /// <summary>
        /// Extracts the previewed message into _previewMessageFolder and fills the substrate combo
        /// with its preview images; selecting the first entry then loads its image. Returns false
        /// after showing an error. The combo is enabled only when it has entries, also after an
        /// error.
        /// </summary>
        private bool RetrieveMessageFilePreviewBitmaps()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Empties the folder of the previous preview before the next message is extracted.
                if (_previewMessageFolder != null)
                {
                    FileIOUtility.DeleteFolder(_previewMessageFolder);
                    FileIOUtility.CreateFolder(_previewMessageFolder);
                }

                this.substrateComboBox.Items.Clear();
                ClearPreviewImage();
                // A silent GetUIData refreshes _printNodeId, which GetMessage needs below.
                GetUIData(false);
                string fileName = string.Empty;
                string messageName = string.Empty;

                if (messageListView.SelectedItems.Count > 0)
                {
                    if (_lastSelectionChangedItem != null && _lastSelectionChangedItem.Selected)
                        messageName = _lastSelectionChangedItem.Text;
                    else
                        messageName = messageListView.SelectedItems[0].Text;
                    // find full path
                    if (messageName != string.Empty)
                    {
                        fileName = PrintNodeManager.StorageAgent.GetMessage(_printNodeId, messageName);
                    }

                    if (!string.IsNullOrEmpty(fileName))
                    {
                        FileInfo info = new FileInfo(fileName);
                        // Zero-length files are not extracted and give no preview.
                        if (info.Length > 0)
                        {

                            if (!PrintNodeManager.StorageAgent.ExtractMessageFiles(fileName, ref _previewMessageFolder))
                                throw new Exception(ThisUtils.GetResourceString("MESSAGENAMESELECTOR_ERROR_EXTRACTMESSAGE", messageName));

                            //load preview data
                            string storagePath = FileIOUtility.NormalizeFolderName(_previewMessageFolder) + @"Graphics\Preview\";
                            string previewDataFile = storagePath + "preview.xml";
                            if (File.Exists(previewDataFile))
                            {
                                PropertyList previewData = new PropertyList();
                                try
                                {
                                    previewData.Load(previewDataFile);
                                    int count = previewData.GetIntProperty("count", 0);
                                    for (int i = 1; i <= count; i++)
                                    {
                                        string substrate = previewData.GetProperty("substrate" + i, string.Empty);
                                        string previewFile = storagePath + previewData.GetProperty("file" + i, string.Empty);
                                        if (File.Exists(previewFile))
                                        {
                                            MessagePreviewData preview = new MessagePreviewData(messageName, i, substrate, previewFile);
                                            this.substrateComboBox.Items.Add(preview);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (Directory.Exists(storagePath))
                            { // old version preview files
                                // Without preview.xml, each PNG in the folder becomes an entry
                                // built from the message name and the file path.
                                string[] files = Directory.GetFiles(storagePath, "*.png");
                                for (int i = 0; i < files.Length; i++)
                                {
                                    MessagePreviewData preview = new MessagePreviewData(messageName, files[i]);
                                    this.substrateComboBox.Items.Add(preview);
                                }
                            }
                        }
                    }
                }

                if (this.substrateComboBox.Items.Count > 0)
                {
                    this.substrateComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception error)
            {
                GeneralUtility.ShowError(this, error.Message);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;

                this.substrateComboBox.Enabled = this.substrateComboBox.Items.Count > 0;
            }
            return true;
        }

        //method to prepare message list for print
        private List<MessageModel> PrepareMessages(PrintNodeModel printNode, List<string> messageNames)
        {
            return Model.Host.PrintNodePanelInstance.PrepareMessages(printNode, messageNames);
        }

        /// <summary>
        /// Prepares the messages, asks PrinterCopyingFilesList for the package file list
        /// (optionally without TrueType fonts) and copies each file to targetFolder plus its
        /// relative target name. A target file that already exists is left as it is. The first
        /// failed copy stops with an error; true is returned only when the whole list was handled.
        /// </summary>
        private bool ExportMessageFiles(List<string> messageNames, string targetFolder, bool excludeTTFFont)
        {
            bool success = false;
            string error = string.Empty;
            PrintNodeModel printNode = _printNodeManager.GetItem(_printNodeId);
            List<MessageModel> lstMessages = new List<MessageModel>();
            MessageModel prevMessage = null;
            Cursor cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                lstMessages = PrepareMessages(printNode, messageNames);

                #region Export
                PrinterCopyingFilesList filesList = new PrinterCopyingFilesList(lstMessages, null);
                filesList.GenerateExportPackageFileList(targetFolder, excludeTTFFont);
                foreach (PrinterCopyingFilesList.PrinterFileData file in filesList.Files)
                {
                    string sourceFile = file.SourceFile;
                    string exportTargetFile = targetFolder + file.TargetFile;
                    if (!File.Exists(exportTargetFile))
                    {
                        if (!FileIOUtility.TrySafeCopyFile(sourceFile, exportTargetFile))
                        {
                            error = ThisUtils.GetResourceString("PRINTNODEPANEL_ERROR_EXPORTMESSAGE_COPYFILE", file.MessageName, exportTargetFile);
                            throw new Exception(error);
                        }
                    }
                }

                Cursor.Current = Cursors.Default;
                success = true;
                #endregion
            }
            catch (Exception exp)
            {
                Cursor.Current = Cursors.Default;
                if (exp.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, exp.Message);
                }
            }
            finally
            {
                // Prepared messages without an editor tab are closed again whether or not the
                // export succeeded; those open in a tab stay open.
                for (int i = 0; i < lstMessages.Count; i++)
                {
                    if (lstMessages[i] == prevMessage)
                        prevMessage = null;
                    if (_docContainer.GetTabPage(lstMessages[i]) == null) // was not opened prior to the export operation
                    {
                        lstMessages[i].CloseMessage();
                    }
                }
                if (prevMessage != null && _docContainer.GetTabPage(prevMessage) == null)
                {
                    prevMessage.CloseMessage();
                }
                // Restores the cursor that was current on entry, which may already be a wait
                // cursor set by a caller such as PackMessageFilesForEmailAttachment.
                Cursor.Current = cursor;
            }
            return success;
        }

        /// <summary>
        /// Returns the message to save for printNode, or null to skip the file. A message whose
        /// structure already matches is returned unchanged. Otherwise a cached mapping skips the
        /// question and counts as Yes. Yes maps the message onto the node, No skips this file, and
        /// Cancel skips it and sets canceled so the batch stops.
        /// </summary>
        private MessageModel CheckAndSyncMessageWithPrintNode(MessageModel message, PrintNodeModel printNode, out bool canceled)
        {
            canceled = false;
            MessageModel returnMessage = message;
            if (message.IsMessageDifferentFromPrintNode(printNode))
            {
                DialogResult result = DialogResult.Yes;

                // check cache
                PrintNodeMappingData cachedMappingData = GetCachedMappingPrintheads(message, printNode);
                bool generateByCache = (cachedMappingData != null);

                // prompt the message
                if (!generateByCache)
                {
                    string warning = ThisUtils.GetResourceString("MESSAGEMGMT_MESSAGEDIFFERENTFROMPRINTNODEWARNING", message.MessageName, printNode.Name);
                    result = GeneralUtility.ShowYesNoCancel(this, warning);
                }

                if (result == DialogResult.Cancel)
                {
                    returnMessage = null;
                    canceled = true;
                }
                else if (result == DialogResult.Yes)
                {
                    returnMessage = SyncMessageWithPrintNode(message, printNode, cachedMappingData);
                    if (returnMessage != null)
                    {
                        returnMessage.SetModifiedFlag(true); // force to save as a new message, try avoid exception of failure of saving
                    }
                }
                else
                {
                    returnMessage = null;
                }
            }
            // When a new message replaces the input, or none is returned, the input is closed
            // here; the caller closes only what it gets back.
            if (message != returnMessage)
            {
                message.CloseMessage();
            }
            return returnMessage;
        }

        /// <summary>
        /// Creates a new message for printNode from the given one by way of a head mapping.
        /// GenerateAutoMappingList proposes the mapping and reports whether auto-scaling can apply
        /// it.
        /// </summary>
        private MessageModel SyncMessageWithPrintNode(MessageModel message, PrintNodeModel printNode, PrintNodeMappingData cachedMappingData)
        {
            bool autoScaleAvailable = false;
            List<PrintheadModel> mappingPrintheads = message.GenerateAutoMappingList(printNode, out autoScaleAvailable);
            MessageAutoScaleModeEnum autoScaleMode = _lastAutoScaleMode;

            // The user picks the mapping when auto-scaling is unavailable or the setting asks for
            // manual selection, unless the batch cache already holds one for this structure. With
            // auto-scaling and no manual setting, the proposal is used and cached. An empty
            // proposal leads to null.
            if ((!autoScaleAvailable || Model.Host.Settings.UserSelectImportHeadMapping) && mappingPrintheads.Count > 0)
            {
                if (cachedMappingData != null)
                {
                    mappingPrintheads.Clear();
                    mappingPrintheads.AddRange(cachedMappingData.MappingPrintheads);
                    autoScaleMode = cachedMappingData.AutoScaleMode;
                }
                else
                {
                    using (SyncMessageForm mappingForm = new SyncMessageForm())
                    {
                        mappingForm.SetData(message, printNode, autoScaleMode);
                        if (mappingForm.ShowDialog(this) == DialogResult.OK)
                        {
                            // Cancel sets the mapping to null, so no message is created and the
                            // import of this file fails.
                            mappingPrintheads = mappingForm.GetData(out autoScaleMode);
                            _lastAutoScaleMode = autoScaleMode;
                        }
                        else
                        {
                            mappingPrintheads = null;
                        }
                        mappingForm.Close();
                    }
                    if (mappingPrintheads != null
                        && !_applyMappingToAllSameStructure)
                    {
                        // Yes caches this mapping under the source structure, so later messages of
                        // the same structure in the batch skip the dialog; after that, the
                        // question is not asked again in this batch.
                        if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("MESSAGEMGMT_PROMPT_IMPORTMAPPINGPRINTHEADS"), false))
                        {
                            _applyMappingToAllSameStructure = true;
                            UpdateMappingPrintheadsCache(message.PrintNode, mappingPrintheads, autoScaleMode);
                        }
                    }
                }
            }
            else if (autoScaleAvailable && mappingPrintheads.Count > 0)
            {
                UpdateMappingPrintheadsCache(message.PrintNode, mappingPrintheads, autoScaleMode);
            }
            MessageModel newMessage = null;
            // If CopyMessageData fails, the new message is closed and null is returned.
            if (mappingPrintheads != null && mappingPrintheads.Count > 0)
            {
                newMessage = new MessageModel();
                newMessage.NewMessage(printNode, message.MessageName, message.MessageFileFullName);
                if (!newMessage.CopyMessageData(message, mappingPrintheads, autoScaleMode))
                {
                    newMessage.Close();
                    newMessage = null;
                }
            }
            return newMessage;
        }

        /// <summary>
        /// Cached mapping for one source structure: its key, the heads chosen and the auto-scale
        /// mode used with them.
        /// </summary>
        internal class PrintNodeMappingData
        {
            public PrintNodeMappingData(string printNodeHashKey, IList<PrintheadModel> mappingHeads, MessageAutoScaleModeEnum autoScaleMode)
            {
                PrintNodeHashKey = printNodeHashKey;
                MappingPrintheads = mappingHeads;
                AutoScaleMode = autoScaleMode;
            }
            public string PrintNodeHashKey { get; set; }
            public IList<PrintheadModel> MappingPrintheads { get; set; }
            public MessageAutoScaleModeEnum AutoScaleMode { get; set; }
        }
        
        //import
        private bool ImportMessageFile(string messageFileFullName, int fileType, int zplDpi, int zplOrientation, bool originalDpi, bool keepAspect, float zplLabelWidth, float zplLabelHeight, MessageModel.LabelAlignmentEnum zplLabelAlignment, out bool canceled, out string LastImportedMessageName, out string convertLogFile)
        {
            // Imports one file into the node named by _printNodeId as type 1 (message file), 2
            // (.txt conversion) or 3 (ZPL) and returns true once it is saved. canceled asks the
            // caller to stop the batch. LastImportedMessageName is the saved name, or empty on
            // failure. convertLogFile is set only for ZPL.
            canceled = false;
            convertLogFile = string.Empty;
            MessageModel message = null;
            PrintNodeModel printNode = _printNodeManager.GetItem(_printNodeId); //destination printnode to import
            try
            {
                #region Type check
                string error = null;
                string fileName = FileIOUtility.GetFileNameFromFullPath(messageFileFullName);
                string messageNameToCheck = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(fileName);
                // The name taken from the file is checked against open documents before any
                // conversion. For converted files the converter's name is checked again below,
                // because it can differ from the file name.
                if (PrintNodeManager.StorageAgent.ExistsMessage(printNode.Id, messageNameToCheck))
                {
                    string documentId = MessageModel.GetDocumentId(printNode.Id, messageNameToCheck);
                    if (_docContainer.IsDocumentOpen(DocumentTypeEnum.Message, documentId))
                    {
                        error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_IMPORTOPENDOCUMENT", messageNameToCheck, printNode.Name);
                        throw new InvalidOperationException(error);
                    }
                }
                if (fileType == 2)
                {
                    // convert imagemaster message into Orion message format
                    MessageConverter.MessageConverter imConverter = new MessageConverter.MessageConverter(Model.Host.PrintNodeManagerInstance, Model.Host.LogFolder);
                    // Without allowed printers there is no conversion: message stays null and the
                    // file is reported as invalid below.
                    if (imConverter.AllowedPrinterList.Count > 0)
                    {
                        List<string> conversionErrors = new List<string>();
                        try
                        {
                            message = imConverter.ConvertMessage(messageFileFullName, printNode, conversionErrors);
                        }
                        catch (Exception convertError)
                        {
                            GeneralUtility.ShowError(this, convertError.Message);
                            // A conversion exception sets canceled, so the caller stops the batch
                            // after this file.
                            canceled = true;
                        }

                        string conversionMessage;
                        // A converted message with errors is kept, but the errors are listed. An
                        // empty result is deleted from disk and counts as a failure.
                        if (message != null)
                        {
                            if (conversionErrors.Count > 0)
                            {
                                if (conversionErrors.Count == 1)
                                    conversionMessage = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_CONVERSION_SINGLE");
                                else
                                    conversionMessage = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_CONVERSION_MULTIPLE");
                                for (int i = 0; i < conversionErrors.Count; i++)
                                {
                                    conversionMessage = conversionMessage + "• " + conversionErrors[i] + "\n";
                                }
                                GeneralUtility.ShowError(this, conversionMessage);
                            }
                            if (message.IsMessageEmtpy())
                            {
                                FileIOUtility.TryDeleteFile(message.MessageFileFullName);
                                LastImportedMessageName = string.Empty;
                                return false;
                            }
                        }
                        else
                        {
                            // Without a message, any collected errors are shown as validation
                            // errors; the converter cleans up and the file counts as failed.
                            if (conversionErrors.Count > 0)
                            {
                                if (conversionErrors.Count == 1)
                                    conversionMessage = ThisUtils.GetResourceString("MESSAGEMGMT_VALIDATION_ERROR_SINGLE");
                                else
                                    conversionMessage = ThisUtils.GetResourceString("MESSAGEMGMT_VALIDATION_ERROR_MULILTPLE");
                                for (int i = 0; i < conversionErrors.Count; i++)
                                {
                                    conversionMessage = conversionMessage + "• " + conversionErrors[i] + "\n";
                                }
                                GeneralUtility.ShowError(this, conversionMessage);
                            }
                            imConverter.Cleanup();
                            LastImportedMessageName = string.Empty;
                            return false;
                        }
                        imConverter.Cleanup();
                    }
                    else
                    {
                        message = null;
                    }

                    if (message == null || message.PrintNode == null)
                    {
                        error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_INVALIDIMMESSAGEFILE", fileName);
                        throw new System.IO.InvalidDataException(error);
                    }

                    if (PrintNodeManager.StorageAgent.ExistsMessage(printNode.Id, message.MessageName))
                    {
                        string documentId = MessageModel.GetDocumentId(printNode.Id, message.MessageName);
                        if (_docContainer.IsDocumentOpen(DocumentTypeEnum.Message, documentId))
                        {
                            error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_IMPORTOPENDOCUMENT", message.MessageName, printNode.Name);
                            throw new InvalidOperationException(error);
                        }
                    }

                    // From here on fileName is the converter's message name, which names the
                    // destination file.
                    fileName = message.MessageName;
                }
                else if (fileType == 3)
                {
                    // convert ZPL message language into Orion message format
                    ZPLMessageConverter converter = new ZPLMessageConverter();
                    // The log file name carries the current date, so all ZPL imports of one day
                    // share one log.
                    convertLogFile = Model.Host.LogFolder + string.Format("ZPLConvert_{0}.log", DateTime.Now.ToString("yyyyMMdd"));
                    message = converter.Convert(messageFileFullName, zplDpi, zplDpi, zplOrientation, originalDpi, keepAspect, zplLabelWidth, zplLabelHeight, -1, 100, printNode, true, true, zplLabelAlignment, convertLogFile, false);
                    if (message == null || message.PrintNode == null)
                    {
                        error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_INVALIDIMMESSAGEFILE", fileName);
                        throw new System.IO.InvalidDataException(error);
                    }

                    if (PrintNodeManager.StorageAgent.ExistsMessage(printNode.Id, message.MessageName))
                    {
                        string documentId = MessageModel.GetDocumentId(printNode.Id, message.MessageName);
                        if (_docContainer.IsDocumentOpen(DocumentTypeEnum.Message, documentId))
                        {
                            error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_IMPORTOPENDOCUMENT", message.MessageName, printNode.Name);
                            throw new InvalidOperationException(error);
                        }
                    }

                    fileName = message.MessageName;
                }
                else
                {
                    // open message, the message is not bound to the specified print node yet
                    message = _printNodePanel.OpenMessageFile(null, messageFileFullName);
                    if (message == null || message.PrintNode == null)
                    {
                        error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_INVALIDMESSAGEFILE", fileName);
                        throw new System.IO.InvalidDataException(error);
                    }
                    // A file whose structure cannot be converted to the node is refused. Others
                    // are checked and mapped if needed by CheckAndSyncMessageWithPrintNode.
                    if (!MessageModel.MessageCanConvertToPrintNodeStructure(message, printNode))
                    {
                        error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_PRINTNODESTRUCTURENOTMATCH", fileName, printNode.Name);
                        throw new Exception(error);
                    }
                    //check and sync structure of message with print node structure
                    message = CheckAndSyncMessageWithPrintNode(message, printNode, out canceled);
                }

                if (canceled || message == null)
                {
                    LastImportedMessageName = string.Empty;
                    return false;
                }
                #endregion

                // fileName is the name taken from the source path, or the converter's name for
                // types 2 and 3. It names both the destination file and LastImportedMessageName.
                string destinationFile = PrintNodeManager.StorageAgent.GetMessage(printNode.Id, fileName);
                LastImportedMessageName = fileName;
                message.SaveAsFile(destinationFile);

                message.Close();
                return true;
            }
            catch (Exception exp)
            {
                // The error is shown and also logged. canceled keeps its value, so the batch goes
                // on with the next file.
                GeneralUtility.ShowError(this, exp.Message);
                Model.Host.ForceLogRunningStatus(exp.ToString(), true); // force log this situation and keep running on
            }
            finally
            {
                if (message != null)
                    message.Close();
            }
            LastImportedMessageName = string.Empty;
            return false;
        }

        private bool ImportMessageFile_obsolete(string messageFileFullName, out bool canceled)
        {
            canceled = false;

            try
            {
                #region Type check
                string error = null;
                string fileName = FileIOUtility.GetFileNameFromFullPath(messageFileFullName);
                String messageId = MessageModel.GetPrintNodeIdFromMessage(messageFileFullName);
                if ((messageId == null) || (messageId == String.Empty))
                {
                    error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_INVALIDMESSAGEFILE", fileName);
                    throw new System.IO.InvalidDataException(error);
                }

                PrintNodeModel printNode = _printNodeManager.GetItem(messageId);
                if (printNode == null)
                {
                    error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_PRINTNODEIDNOTMATCH", fileName);
                    throw new System.IO.InvalidDataException(error);
                }

                if (PrintNodeManager.StorageAgent.ExistsMessage(printNode.Id, fileName))
                {
                    string documentId = MessageModel.GetDocumentId(printNode.Id, fileName);
                    if (_docContainer.IsDocumentOpen(DocumentTypeEnum.Message, documentId))
                    {
                        error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_IMPORTOPENDOCUMENT", fileName, printNode.Name);
                        throw new InvalidOperationException(error);
                    }

                    error = ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_IMPORTOVERWRITE", fileName, printNode.Name);
                    if (!GeneralUtility.YesToPrompt(this, error, true))
                    {
                        return false;
                    }
                }
                #endregion

                #region Import
                string destinationFile = PrintNodeManager.StorageAgent.GetMessage(printNode.Id, fileName);
                try
                {
                    FileIOUtility.SafeCopyFile(messageFileFullName, destinationFile);
                    return true;
                }
                catch (Exception copyErr)
                {
                    error = ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_IMPORTCOPYFAILURE", fileName, copyErr.Message);
                    throw new FieldAccessException(error);
                }
                #endregion
            }
            catch (Exception exp)
            {
                GeneralUtility.ShowError(this, exp.Message);
            }

            return false;
        }

        //Pack message files to a temp zip file with fonts unzipped out from message files, +2012-3-28
        private string PackMessageFilesForEmailAttachment(List<string> messageFiles)
        {
            // Returns the path of the zip, or an empty string on failure.
            string targetTempFolder = string.Empty;
            string zipFile = string.Empty;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                targetTempFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();
                // ExportMessageFiles has already shown its error, so the exception with an empty
                // message ends here without a second box.
                if (!ExportMessageFiles(messageFiles, targetTempFolder, true))
                    throw new OperationCanceledException(string.Empty);

                //Package
                zipFile = Model.Host.TempFolder + string.Format("OrionExportMessage_{0}.zip", DateTime.Now.ToString("yyyyMMddHHmmss"));
                // The zip in the temp folder is named with a timestamp down to the second.
                PrintNodeManager.StorageAgent.ZipFolderToFile(targetTempFolder, zipFile);
            }
            catch (Exception exp)
            {
                if (exp.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, exp.Message);
                }
                zipFile = string.Empty;
            }
            finally
            {
                // The unpacked copy is removed in every case; only the zip remains.
                FileIOUtility.DeleteFolder(targetTempFolder);
                Cursor.Current = Cursors.Default;
            }
            return zipFile;
        }

        //start up manager UI
        public void StartManagement(IWin32Window parent, params object[] args)
        {
            // Expects args in a fixed order: print node manager, document container, print node
            // panel, then optionally the node id to show, a message name to select and a start
            // command. Without a node id, the manager's first node is used. ShowDialog blocks
            // until the dialog closes, and Close is called afterwards.
            this._printNodeManager = args[0] as PrintNodeManager;
            this._docContainer = args[1] as DocumentContainer;
            this._printNodePanel = args[2] as IPrintNodePanel;

            if (args.Length > 3)
            {
                _printNodeId = args[3] as String;
            }

            if (args.Length > 4)
            {
                _initialSelectedMessageName = args[4] as String;
            }

            if (args.Length > 5)
            {
                _startCommand = args[5] as string;
            }

            if (string.IsNullOrEmpty(_printNodeId) && _printNodeManager.PrintNodes.Count > 0)
            {
                _printNodeId = _printNodeManager.PrintNodes[0].Id;
            }
            
            DialogResult res = ShowDialog(parent);

            Close();
        }
        #endregion

        /// <summary>
        /// Keyboard shortcuts: Ctrl+A selects all items, Delete runs the delete handler, Enter
        /// opens the focused item after selecting it, and F2 starts renaming the first selected
        /// item, which ends in messageListView_AfterLabelEdit.
        /// </summary>
        private void messageListView_KeyUp(object sender, KeyEventArgs e)
        {
            ListViewItem item;
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A) // Select All handler
            {
                foreach (Object obj in messageListView.Items)
                {
                    item = (ListViewItem)obj;
                    item.Selected = true;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.None && e.KeyCode == Keys.Delete) // Del handler
            {
                // The delete handler does its own checks and confirmation. With nothing selected,
                // GetUIData shows the error.
                deleteButton_Click(sender, null);

                e.Handled = true;
            }
            else if (e.Modifiers == Keys.None && e.KeyCode == Keys.Return) // Enter handler, to process open current message
            {
                item = messageListView.FocusedItem;
                if (item != null) // select and open
                {
                    if (!item.Selected) 
                    {
                        item.Selected = true; 
                    }

                    if (GetUIData(false))
                    {
                        Model.Host.PrintNodePanelInstance.LoadMessage(_printNodeId, item.Text);
                    }
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F2) // start edit
            {
                if (messageListView.SelectedItems.Count > 0)
                {
                    // LabelEdit is enabled on the list, so BeginEdit opens the in-place editor on
                    // that item.
                    messageListView.SelectedItems[0].BeginEdit();
                }
            }
        }
    }
}
