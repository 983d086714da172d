/*
 * Shows a modal picker that lists the message files of a print node, or of a folder the user
 * browses to when Shift is held as the form loads. The user can pick one or several files, rename
 * them in place, and preview each file's bitmaps per substrate. A caller passes a node id and a
 * starting message name to SetData, then calls SelectDataUI with the manager, the document
 * container and optional flags, and finally reads the node id and the chosen names or paths from
 * GetData. Each change of selection restarts a short timer. Its tick extracts the selected message
 * into _previewMessageFolder, fills the substrate box, and that box loads the matching preview
 * image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class MessageNameSelectorForm : OrionFormBase, IDataSelectorUI
    {
        #region Class Data
        /// <summary>
        /// Id of the listed print node. It comes from SetData and is rewritten by GetUIData, and an
        /// empty value marks browse-folder mode (see IsBrowseFolder).
        /// </summary>
        private String _printNodeId = String.Empty;
        /// <summary>
        /// Last folder picked in the browse dialog. It is the dialog's starting folder, and it is
        /// put directly in front of message names and the extension to build file paths, with no
        /// separator added here.
        /// </summary>
        private String _browseMessageFolder = String.Empty;
        /// <summary>
        /// Index of the browse-folder string entry in printNodeComboBox, or -1 when InitializeUI
        /// did not add it.
        /// </summary>
        private int _browseFolderItemIndex = -1;

        PrintNodeManager _printNodeManager = null;
        DocumentContainer _docContainer = null;

        /// <summary>
        /// Name that UpdateUIData selects once the list is loaded, unless pre-select-all is on.
        /// </summary>
        String _messageName = String.Empty;                // input
        /// <summary>
        /// Filled by GetUIData from the text of the selected items and returned by GetData.
        /// </summary>
        List<String> _selectedMessageNames = new List<String>();     // output

        String _title = String.Empty;
        /// <summary>
        /// These three options are set only from the optional arguments of SelectDataUI.
        /// </summary>
        Boolean _disablePrintNodeSelection = false;
        Boolean _multiSelection = false;
        Boolean _preSelectAll = false;
        /// <summary>
        /// Most recently selected item, so the preview follows the item just clicked instead of the
        /// first item of a multi-selection. Any deselection clears it.
        /// </summary>
        ListViewItem _lastSelectionChangedItem = null;

        /// <summary>
        /// Signed, one-based sort column: positive means ascending and negative means descending.
        /// int.MaxValue means it has not yet been read from settings. Example: clicking column 0
        /// gives 1, clicking it again gives -1, and a third click gives 1.
        /// </summary>
        int _lastClickedColumn = int.MaxValue;

        /// <summary>
        /// Null until the first ExtractMessageFiles call assigns it through its ref parameter.
        /// After that it is reused for every preview and deleted when the form closes.
        /// </summary>
        String _previewMessageFolder = null;
        #endregion

        #region Constructors
        public MessageNameSelectorForm()
        {
            InitializeComponent();
        }
        #endregion

        #region System Event Handling
        /// <summary>
        /// Returns early when no manager was passed, because InitializeUI and UpdateUIData both
        /// need it. The node list must be filled before UpdateUIData runs, because that method only
        /// selects entries already in the combo box.
        /// </summary>
        private void MessageNameSelectorForm_Load(object sender, EventArgs e)
        {
            // notice: workaround for design mode loadding
            if (_printNodeManager == null) return;

            GeneralUtility.SetControlDoubleBuffered(messageListView);

            // initialize UI
            InitializeUI();

            // update UI management
            UpdateUIData();
        }

        /// <summary>
        /// Selecting the browse entry fires printNodeComboBox_SelectedIndexChanged, which opens the
        /// folder dialog once the form is visible. Clearing the list selection first fires
        /// messageListView_SelectedIndexChanged with no items, which stops the preview timer.
        /// </summary>
        private void MessageNameSelectorForm_Shown(object sender, EventArgs e)
        {
            if (_browseFolderItemIndex >= 0)
            {
                messageListView.SelectedItems.Clear();
                printNodeComboBox.SelectedIndex = _browseFolderItemIndex;
            }
        }

        /// <summary>
        /// Refits the columns whenever the panel resizes, but only while the list is visible.
        /// </summary>
        private void tableLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            if (messageListView.Visible)
            {
                GeneralUtility.AutoResizeListViewColumns(messageListView);
            }
        }

        /// <summary>
        /// Removes the preview extraction folder, but only if an extraction ever assigned one.
        /// </summary>
        private void MessageNameSelectorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_previewMessageFolder != null && _previewMessageFolder != String.Empty)
            {
                FileIOUtility.DeleteFolder(_previewMessageFolder);
            }
        }

        /// <summary>
        /// Closes with OK only when at least one message is selected. Otherwise GetUIData shows the
        /// error and focuses a control, and the dialog stays open. The double-click handler also
        /// calls this, with null arguments.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        /// <summary>
        /// Each item that becomes selected raises the selection events, so the preview timer
        /// restarts and the preview ends on the last item selected. Does nothing in
        /// single-selection mode.
        /// </summary>
        private void selectAllButton_Click(object sender, EventArgs e)
        {
            if (_multiSelection)
            {
                foreach (ListViewItem item in messageListView.Items)
                {
                    if (!item.Selected) item.Selected = true;
                }
            }
        }
        /// <summary>
        /// A PrintNodeModel entry turns on renaming and loads that node's files. Any other entry is
        /// the browse string: renaming is turned off and a folder dialog opens.
        /// </summary>
        private void printNodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PrintNodeModel printNode = printNodeComboBox.SelectedItem as PrintNodeModel;

            if (printNode != null)
            {
                messageListView.LabelEdit = true;
                LoadMessageList(printNode);
            }
            else
            {
                messageListView.LabelEdit = false;

                # region Browse for Shared Message Files
                String folder = FileIOUtility.BrowseFolderDialog(this, 
                    false, ThisUtils.GetResourceString("MESSAGENAMESELECTOR_BROWSEMESSAGEFOLDER"), 
                    _browseMessageFolder, Environment.SpecialFolder.Desktop);

                if (folder != null)
                {
                    _browseMessageFolder = folder;
                    LoadMessageList(_browseMessageFolder);
                }
                else
                {
                    // Cancelling the dialog reselects the node whose id is in _printNodeId, if one
                    // matches. That change fires this handler again and reloads that node's list.
                    // If none matches, the browse entry stays selected.
                    UpdateUIData();
                }
                #endregion
            }
        }

        private void selectionTimer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it fire once, so a burst of selection changes leads
            // to a single preview extraction.
            selectionTimer.Enabled = false;
            RetrieveMessageFilePreviewBitmaps();
        }

        /// <summary>
        /// Disabling and re-enabling the 50 ms timer on every change restarts it, so fast changes
        /// such as select-all or arrow keys collapse into one retrieval. With nothing selected the
        /// timer stays off and the preview is left unchanged.
        /// </summary>
        private void messageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectionTimer.Enabled = false;

            if (messageListView.SelectedItems.Count > 0)
            {
                selectionTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Fires once per item, while SelectedIndexChanged fires once per change of the whole
        /// selection. It tracks the newest selected item, and any deselection clears it so the
        /// preview falls back to the first selected item.
        /// </summary>
        private void messageListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
                _lastSelectionChangedItem = e.Item;
            else
                _lastSelectionChangedItem = null;
        }

        private void messageListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int col = -1;

            if (e != null)
            {
                // One is added so that column 0 can still carry a sign. Clicking the same column
                // flips the direction and a different column starts ascending. Example: the stored
                // value is 2 and column 1 is clicked, so col is 2 and the value becomes -2
                // (descending).
                col = e.Column + 1;

                if (_lastClickedColumn == col || _lastClickedColumn == -col)
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = col;
            }
            
            // The signed value is saved per form and list name, and SortMessageList reads it back
            // the next time the form opens. A null e skips the update and only saves and reapplies
            // the current value.
            Host.Settings.SetFormListViewSortColumn(this.Name, messageListView.Name, _lastClickedColumn);

            SortMessageList();
        }

        /// <summary>
        /// On the first call it replaces the int.MaxValue marker with the saved setting. Any value
        /// whose magnitude is outside 1 to the column count, such as 0 or a stale setting, leaves
        /// the current order unchanged. The comparer and the header arrow both use the zero-based
        /// index col-1.
        /// </summary>
        private void SortMessageList()
        {
            if (_lastClickedColumn == int.MaxValue)
            {
                _lastClickedColumn = Host.Settings.GetFormListViewSortColumn(this.Name, messageListView.Name);
            }

            int col = Math.Abs(_lastClickedColumn);

            if (col >= 1 && col <= messageListView.Columns.Count)
            {
                bool ascending = _lastClickedColumn > 0;

                messageListView.ListViewItemSorter = new MessageListViewItemComparer(col-1, ascending);

                SortOrder sortOrder = ascending ? SortOrder.Ascending : SortOrder.Descending;

                User32Api.SetListViewSortOrder(messageListView, col-1, sortOrder);
            }
        }
        /// <summary>
        /// A double-click on an item acts as OK. Clicks on empty space are ignored.
        /// </summary>
        private void messageListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = messageListView.HitTest(e.Location).Item;

            if (item != null && messageListView.SelectedItems.Count > 0)
            { 
                okButton_Click(messageListView, null);
            }
        }

        /// <summary>
        /// F2 starts renaming the first selected item. This works only while LabelEdit is on, which
        /// is only when a print node, not a browsed folder, is listed.
        /// </summary>
        private void messageListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (messageListView.LabelEdit && messageListView.SelectedItems.Count > 0)
                {
                    messageListView.SelectedItems[0].BeginEdit();
                }
            }
        }

        /// <summary>
        /// Renames the file behind the edited item in the node's storage. The edit is cancelled for
        /// an empty label, an unchanged name, or a message open in the document container.
        /// Otherwise the name is cleaned and made unique, and the user confirms any change from
        /// what was typed. When the final name differs from the typed label, the edit is cancelled
        /// and the item text is set directly, so the row shows the real file name.
        /// </summary>
        private void messageListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Used only for the maximum name length of the node.
            PrintNodeModel printNode = _printNodeManager.GetItem(_printNodeId);

            if (e.Item < 0 || String.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true; 
                return; 
            }

            ListViewItem item = messageListView.Items[e.Item];

            #region Check if we are okay to change
            string origMsgName = item.Text;
            string newMsgName = e.Label;
            // A typed extension is dropped before the comparison, so "Logo.orion" becomes "Logo".
            // The match is case-sensitive.
            if (newMsgName.EndsWith(".orion"))
            {
                newMsgName = newMsgName.Remove(newMsgName.Length - ".orion".Length);
            }
            
            if (newMsgName == origMsgName)
            {
                e.CancelEdit = true; 
                return;
            }

            // An open message is found by a document id built from the node id and the old name.
            // Renaming its file while it is open is refused.
            string docId = MessageModel.GetDocumentId(_printNodeId, origMsgName);

            MessageModel msg = _docContainer.GetDocument(DocumentTypeEnum.Message, 
                docId) as MessageModel;

            if (msg != null)
            {
                GeneralUtility.ShowWarning(this, 
                    ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_RENAMEOPENMESSAGE", 
                    origMsgName), null);
                e.CancelEdit = true; 
                return;
            }
            #endregion

            #region Verify new message name
            int maxLen = MessageManagementForm.GetMessageFileNameMaxLength(printNode);
            // The name is sanitised from the typed name without its extension, with invalid
            // characters replaced by '_' and the result held to the node's maximum length.
            newMsgName = FileIOUtility.ValidatePathName(newMsgName, maxLen, '_');

            string filePath = PrintNodeManager.StorageAgent.
                GetMessage(_printNodeId, newMsgName);

            // When the name is taken, a unique file name is generated and its extension is
            // stripped, so newMsgName stays a bare message name.
            if (File.Exists(filePath))
            {
                string dir = FileIOUtility.GetPathNameFromFullPath(filePath);
                newMsgName = FileIOUtility.GenerateUniqueFileNameInFolder(
                    filePath, dir, false);
                newMsgName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(newMsgName);
            }
            // The user confirms any name that differs from what was typed (its extension aside),
            // whether it was changed by sanitising or by the uniqueness check.
            if (newMsgName != e.Label && newMsgName + ".orion" != e.Label)
            {
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("MESSAGEMGMT_WARNING_INVALIDMSGNAME",
                    newMsgName)))
                {
                    e.CancelEdit = true; return;
                }
            }
            #endregion

            #region Rename Message
            if (origMsgName != newMsgName)                // changed
            {
                string orig = PrintNodeManager.StorageAgent.GetMessage(
                    _printNodeId, origMsgName);
                string dest = PrintNodeManager.StorageAgent.GetMessage(
                    _printNodeId, newMsgName);

                // Checks the final destination path again. If it is taken, another unique name is
                // generated and passed back through GetMessage.
                if (File.Exists(dest))
                {
                    string dir = FileIOUtility.GetPathNameFromFullPath(dest);
                    string newFileName = FileIOUtility.GenerateUniqueFileNameInFolder(
                        dest, dir, false);
                    dest = PrintNodeManager.StorageAgent.GetMessage(
                        _printNodeId, newFileName);
                }

                // On success the shown name is read from the real destination path. When that path
                // holds a different name, CancelEdit stops the ListView from applying the typed
                // label. A failed rename cancels the edit, so the row keeps its old name.
                if (FileIOUtility.RenameFile(orig, dest))
                {
                    newMsgName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(dest);

                    if (item.Text != newMsgName && newMsgName != e.Label)
                    {
                        e.CancelEdit = true;
                        item.Text = newMsgName;
                    }
                }
                else
                {
                    e.CancelEdit = true;
                }
            }
            #endregion
        }
        private void substrateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old image is disposed before the new one is loaded, so an entry without a
            // readable file leaves the preview empty.
            ClearPreviewImage();

            try
            {
                if (substrateComboBox.SelectedIndex >= 0 && 
                    substrateComboBox.SelectedItem is MessagePreviewData)
                {
                    MessagePreviewData mpd = substrateComboBox.Items[
                        substrateComboBox.SelectedIndex] as MessagePreviewData;

                    if (mpd != null)
                    {
                        Stream stream = null;

                        try
                        {
                            // Image.FromStream needs its stream for the whole life of the image.
                            // Copying into a new Bitmap lets both be released, so the file is not
                            // held open when the preview folder is later deleted and rebuilt.
                            stream = File.OpenRead(mpd.PreviewBitmapFileName);
                            using (Image loaded = Image.FromStream(stream))
                            {
                                previewPictureBox.Image = new Bitmap(loaded);
                            }
                        }
                        catch
                        {
                            // An unreadable or invalid bitmap only empties the preview and shows
                            // no message.
                            previewPictureBox.Image = null;
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                stream.Close();
                                stream.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                GeneralUtility.ShowError(this, x.Message);
                previewPictureBox.Image = null;
            }
        }

        /// <summary>
        /// Opens the bitmap file of the chosen substrate with the shell's default program for its
        /// type. Any failure is shown as an error.
        /// </summary>
        private void previewPictureBox_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (substrateComboBox.SelectedIndex >= 0)
                {
                    MessagePreviewData mpd = substrateComboBox.Items[
                        substrateComboBox.SelectedIndex] as MessagePreviewData;

                    if (mpd != null)
                    {
                        System.Diagnostics.Process.Start(mpd.PreviewBitmapFileName);
                    }
                }
            }
            catch (Exception x)
            {
                GeneralUtility.ShowError(this, x.Message);
            }
        }
        #endregion

        #region User Interface
        /// <summary>
        /// Applies the caller's options and fills the node list. The browse entry is a plain string
        /// appended after the nodes, and only when Shift is held as the form loads.
        /// </summary>
        private void InitializeUI()
        {
            if (_title != null && _title != String.Empty)
            {
                Text = _title;
            }

            printNodeComboBox.Enabled = !_disablePrintNodeSelection;
            messageListView.MultiSelect = _multiSelection;
            selectAllButton.Visible = _multiSelection;

            // printer list
            List<PrintNodeModel> nodeList = _printNodeManager.GetSortedPrintNodeList(false);

            printNodeComboBox.BeginUpdate();

            printNodeComboBox.Items.Clear();
            printNodeComboBox.Items.AddRange(nodeList.ToArray());

            printNodeComboBox.EndUpdate();

            if (Host.IsShiftKeyPressed())
            {
                String item = ThisUtils.GetResourceString("MESSAGENAMESELECTOR_BROWSEFOLDERITEM");

                // The Shown handler selects this index.
                _browseFolderItemIndex = printNodeComboBox.Items.Add(item);
            }
        }

        /// <summary>
        /// update messages names 
        /// </summary>
        private void UpdateUIData()
        {
            // Selecting the node fires printNodeComboBox_SelectedIndexChanged, which loads and
            // selects that node's list before the name loop below runs. If no node matches,
            // nothing is selected and the list stays empty.
            PrintNodeModel printNode = null;

            //*********************************************************************
            // process printerComboBox content when _printerId has been initialized
            //*********************************************************************
            // update printer ComboBox selected item
            for (int i = 0; i < printNodeComboBox.Items.Count; i++)
            {
                if (printNodeComboBox.Items[i] is PrintNodeModel)
                {
                    printNode = printNodeComboBox.Items[i] as PrintNodeModel;

                    // Ids are compared without regard to case, so "abc" matches a node with id
                    // "ABC".
                    if (_printNodeId.Equals(printNode.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        printNodeComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }
            // Replaces the first-item selection made by LoadMessageFilesToListView with the first
            // item whose text equals _messageName. If there is no match, nothing remains selected.
            if (!_preSelectAll && _messageName != String.Empty)
            {
                messageListView.BeginUpdate();

                messageListView.SelectedItems.Clear();
                foreach (ListViewItem item in messageListView.Items)
                {
                    if (item.Text == _messageName)
                    {
                        item.Selected = true;
                        break;
                    }
                }
                messageListView.EndUpdate();
            }
        }

        /// <summary>
        /// Copies the combo and list selection into _printNodeId and _selectedMessageNames,
        /// clearing both first. A non-node entry leaves _printNodeId empty, which switches to
        /// browse mode. An empty selection is reported by throwing and catching here. The message
        /// is shown only when displayError is set, and the focus moves to the node box when the
        /// list is empty or to the list otherwise.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control control = null;

            try
            {
                _printNodeId = String.Empty;
                _selectedMessageNames.Clear();

                PrintNodeModel printNode = printNodeComboBox.SelectedItem as PrintNodeModel;

                if (printNode != null)
                {
                    _printNodeId = printNode.Id;
                }

                foreach (ListViewItem item in messageListView.SelectedItems)
                {
                    _selectedMessageNames.Add(item.Text);
                }

                if (_selectedMessageNames.Count == 0)
                {
                    if (messageListView.Items.Count == 0) control = printNodeComboBox;
                    else control = messageListView;

                    throw new Exception(ThisUtils.GetResourceString("MESSAGEMGMT_ERROR_NOMESSAGESELECTED"));
                }

                return true;
            }
            catch (Exception x)
            {
                if (displayError && x.Message != String.Empty)
                {
                    GeneralUtility.ShowError(this, x.Message);
                }

                if (control != null && control.CanFocus)
                {
                    control.Focus();
                }

                return false;
            }
        }

        /// <summary>
        /// A node's list honours pre-select-all. A browsed folder's list never pre-selects all.
        /// </summary>
        private void LoadMessageList(PrintNodeModel printNode)
        {
            string[] messageFiles = PrintNodeManager.StorageAgent.GetMessageList(printNode.Id);

            LoadMessageFilesToListView(messageFiles, 0, _preSelectAll);
        }
        private void LoadMessageList(string folder)
        {
            string[] messageFiles = PrintNodeManager.StorageAgent.GetMessageListFromFolder(folder);

            LoadMessageFilesToListView(messageFiles, 0, false);
        }
        /// <summary>
        /// Rebuilds the list and skips zero-length files. Each cell's Tag keeps the raw value (full
        /// path, DateTime, byte length) beside its display string. The saved sort is applied before
        /// EndUpdate, so the list is drawn once in sorted order.
        /// </summary>
        private void LoadMessageFilesToListView(string[] messageFiles, int selectedIndex, bool preSelectAll)
        {
            messageListView.BeginUpdate();

            messageListView.Items.Clear();

            for (int i = 0; i < messageFiles.Length; i++)
            {
                FileInfo fileInfo = new FileInfo(messageFiles[i]);

                if (fileInfo.Length > 0)
                {
                    ListViewItem newItem = new ListViewItem(new string[]
                    { 
                        Path.GetFileNameWithoutExtension(fileInfo.Name),
                        fileInfo.LastWriteTime.ToShortDateString() + " " +
                        fileInfo.LastWriteTime.ToShortTimeString(),
                        GeneralUtility.GetFileSizeString(fileInfo.Length)
                    });

                    newItem.SubItems[0].Tag = fileInfo.FullName;
                    newItem.SubItems[1].Tag = fileInfo.LastWriteTime;
                    newItem.SubItems[2].Tag = fileInfo.Length;

                    messageListView.Items.Add(newItem);
                }
            }

            GeneralUtility.AutoResizeListViewColumns(messageListView);
            SortMessageList();

            messageListView.EndUpdate();
            
            // Invoke runs the select-all handler on the UI thread before continuing. It does
            // nothing in single-selection mode.
            if (preSelectAll)
            {
                this.Invoke(new EventHandler(selectAllButton_Click), this, null);
            }
            else
            {
                // The index is clamped to the item range: 5 with three items becomes 2, and -1
                // becomes 0. Selecting an item starts the preview timer.
                int selIdx = selectedIndex;

                if (selIdx >= messageListView.Items.Count) selIdx = messageListView.Items.Count - 1;
                if (selIdx < 0) selIdx = 0;

                if (messageListView.Items.Count > 0)
                {
                    messageListView.Items[selIdx].Selected = true;
                    messageListView.EnsureVisible(selIdx);
                }
                else
                {
                    // With no items no selection event fires, so the preview is rebuilt directly,
                    // which leaves it empty.
                    RetrieveMessageFilePreviewBitmaps();
                }
            }
        }

        private void ClearPreviewImage()
        {
            // The image is detached before being disposed, so the PictureBox never keeps a
            // disposed image.
            Image prevImage = previewPictureBox.Image;

            if (prevImage != null)
            {
                previewPictureBox.Image = null;
                prevImage.Dispose();
            }
        }
        /// <summary>
        /// Rebuilds the substrate entries for one selected message. It returns false after showing
        /// an error and true otherwise.
        /// </summary>
        private Boolean RetrieveMessageFilePreviewBitmaps()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Deleting and recreating the folder drops the files of the previously previewed
                // message. On the first call it is still null, and ExtractMessageFiles chooses it.
                if (_previewMessageFolder != null)
                {
                    FileIOUtility.DeleteFolder(_previewMessageFolder);
                    FileIOUtility.CreateFolder(_previewMessageFolder);
                }

                substrateComboBox.Items.Clear();

                ClearPreviewImage();

                // Called only to refresh _printNodeId, so IsBrowseFolder below reflects the
                // current combo entry. No error is shown.
                GetUIData(false);

                string messageFile = String.Empty;
                string selectedMsgName = String.Empty;

                if (messageListView.SelectedItems.Count > 0)
                {
                    if (_lastSelectionChangedItem != null && _lastSelectionChangedItem.Selected)
                        selectedMsgName = _lastSelectionChangedItem.Text;
                    else
                        selectedMsgName = messageListView.SelectedItems[0].Text;

                    // In browse mode the path is built from the folder, the name and the storage
                    // extension. Otherwise storage resolves the path from the node id.
                    if (IsBrowseFolder())
                    {
                        messageFile = _browseMessageFolder + selectedMsgName + 
                            PrintNodeManager.StorageAgent.GetMessageExtensionName();
                    }
                    else
                    {
                        messageFile = PrintNodeManager.StorageAgent.GetMessage(
                            _printNodeId, selectedMsgName);
                    }
                }

                if (!String.IsNullOrEmpty(messageFile))
                {
                    FileInfo msgFileInfo = new FileInfo(messageFile);

                    // Zero-length files give no previews, in line with the list filter. If the
                    // file has been removed, Length throws and the outer catch shows the error.
                    if (msgFileInfo.Length > 0)
                    {
                        if (!PrintNodeManager.StorageAgent.ExtractMessageFiles(
                            messageFile, ref _previewMessageFolder))
                            throw new Exception(ThisUtils.GetResourceString(
                                "MESSAGENAMESELECTOR_ERROR_EXTRACTMESSAGE", 
                                selectedMsgName));

                        string previewFolder = FileIOUtility.NormalizeFolderName(
                            _previewMessageFolder) + "Graphics\\Preview\\";

                        string previewXml = previewFolder + "preview.xml";

                        // see if we can find the preview xml file, if not, 
                        // then just grab the preview png's from the preview folder
                        if (File.Exists(previewXml))
                        {
                            PropertyList pl = new PropertyList();

                            try
                            {
                                pl.Load(previewXml);

                                int count = pl.GetIntProperty("count", 0);

                                // Entries are numbered from 1 to count. For count 2,
                                // "substrate1"/"file1" and "substrate2"/"file2" are read, with
                                // file names relative to the preview folder. Entries whose bitmap
                                // is missing are skipped, and a malformed file keeps the entries
                                // added before the failure.
                                for (int n = 1; n <= count; n++)
                                {
                                    String substrate = pl.GetProperty("substrate" + n, String.Empty);
                                    String previewBitmapFilePath = previewFolder + pl.GetProperty(
                                        "file" + n, String.Empty);

                                    if (File.Exists(previewBitmapFilePath))
                                    {
                                        MessagePreviewData mpd = new MessagePreviewData(
                                            selectedMsgName, n, substrate, previewBitmapFilePath);

                                        substrateComboBox.Items.Add(mpd);
                                    }
                                }
                            }
                            catch
                            { }
                        }
                        else if (Directory.Exists(previewFolder))
                        {
                            // Without preview.xml, every .png in the preview folder becomes an
                            // entry with no substrate name.
                            string[] previewBitmapFiles = Directory.GetFiles(previewFolder, "*.png");
                            for (int n = 0; n < previewBitmapFiles.Length; n++)
                            {
                                MessagePreviewData mpd = new MessagePreviewData(
                                        selectedMsgName, previewBitmapFiles[n]);

                                substrateComboBox.Items.Add(mpd);
                            }
                        }
                    }
                }

                if (substrateComboBox.Items.Count > 0)
                {
                    // Selecting the first entry fires substrateComboBox_SelectedIndexChanged,
                    // which loads its bitmap.
                    substrateComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception x)
            {
                GeneralUtility.ShowError(this, x.Message);

                return false;
            }
            finally
            {
                // Runs on both success and failure, so the cursor is always reset and the
                // substrate box is disabled whenever it has no entries.
                this.Cursor = Cursors.Default;
                substrateComboBox.Enabled = substrateComboBox.Items.Count > 0;
            }

            return true;
        }
        #endregion

        #region Implements IDataSelectorUI
        private Boolean IsBrowseFolder()
        {
            // Browse mode depends only on the node id being null or empty.
            return _printNodeId == null || _printNodeId == String.Empty;
        }
        public void SetData(object data)
        {
            // Only an exact string[] is accepted, read as (node id, message name). An array
            // shorter than two throws IndexOutOfRangeException.
            if (data.GetType() != typeof(String[])) throw new ArgumentException("Invalid argument type - data.");

            String[] args = data as String[];

            _printNodeId = args[0];
            _messageName = args[1];
        }

        /// <summary>
        /// Returns {node id, names}, which are filled by GetUIData when OK is pressed. The second
        /// element is a List&lt;string&gt; in both modes. In browse mode it holds full file paths
        /// built from _browseMessageFolder. Otherwise it holds bare names, and that list is the
        /// form's own _selectedMessageNames.
        /// </summary>
        public object GetData()
        {
            object[] args = new object[2];

            args[0] = _printNodeId;

            if (IsBrowseFolder())
            {
                List<string> fullPathToSelection = new List<string>();
                foreach (string selection in _selectedMessageNames)
                {
                    fullPathToSelection.Add(_browseMessageFolder + selection + 
                        PrintNodeManager.StorageAgent.GetMessageExtensionName());
                }

                args[1] = fullPathToSelection;
            }
            else
            {
                args[1] = _selectedMessageNames;
            }

            return args;
        }

        /// <summary>
        /// args[0] and args[1] are read with "as", so a wrong type becomes null, and a null manager
        /// makes Load skip all setup. The optional args[2] to args[5] are the title,
        /// multi-selection, the node-box lock and pre-select-all. Their bool casts throw for any
        /// other type.
        /// </summary>
        public Boolean SelectDataUI(IWin32Window parent, params object[] args)
        {
            _printNodeManager = args[0] as PrintNodeManager;
            _docContainer = args[1] as DocumentContainer;

            if (args.Length > 2)
            {
                _title = args[2].ToString();
            }
            if (args.Length > 3)
            {
                _multiSelection = (bool)args[3];
            }
            if (args.Length > 4)
            {
                _disablePrintNodeSelection = (bool)args[4];
            }
            if (args.Length > 5)
            {
                _preSelectAll = (bool)args[5];
            }

            DialogResult result = ShowDialog(parent);

            Close();

            // True only when the dialog ended with OK, that is, after okButton_Click found a
            // selection.
            return result == DialogResult.OK;
        }
        #endregion
    }
}
