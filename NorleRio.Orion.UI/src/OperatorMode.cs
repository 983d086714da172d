/*
 * Runs a locked-down operator screen where the user picks a print station and a message, previews
 * the message's substrate bitmaps, and sends the message to a printer from the Print button or
 * from a barcode scan. Control flows in a chain: Load fills the station list, picking a station
 * fills the message list, and picking a message starts selectionTimer. The tick extracts the
 * message and fills substrateComboBox, and picking a substrate shows its bitmap. _printNodeId and
 * _messageName are filled by GetUIData and read by the print paths. The form can only be closed
 * through CloseForm, and the main window stays disabled while it is shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class OperatorMode : OrionFormBaseWithScanner
    {
        /// <summary>
        /// Set through SetData; LoadPrintNodeList reads it to preselect a station, and null falls
        /// back to the first listed station.
        /// </summary>
        PrintNodeModel _currentPrintNode = null;
        /// <summary>
        /// Stays Cancel until the logout dialog returns another choice.
        /// </summary>
        LogOutForm.LogOutUserSelectEnum _userLogoutSelection = LogOutForm.LogOutUserSelectEnum.Cancel;
        /// <summary>
        /// Filled by GetUIData and LoadPrintNodeList; both print paths read it.
        /// </summary>
        string _printNodeId = string.Empty;
        string _messageName = string.Empty;
        /// <summary>
        /// Zero until the first SizeChanged records the preview's designed bottom edge, which later
        /// resizes build on.
        /// </summary>
        int _originalBottomPos = 0;
        /// <summary>
        /// Lets FormClosing tell a CloseForm call apart from a user attempt to close.
        /// </summary>
        bool _programmatcallyClose = false;
        /// <summary>
        /// Null until ExtractMessageFiles fills it by ref; later previews reuse and empty the same
        /// folder.
        /// </summary>
        string _previewMessageFolder = null;

        public LogOutForm.LogOutUserSelectEnum UserLogoutSelection
        {
            get { return _userLogoutSelection; }
        }

        /// <summary>
        /// Must be called before the form loads, since OperatorMode_Load reads the value once.
        /// </summary>
        public void SetData(PrintNodeModel currentPrintNode)
        {
            _currentPrintNode = currentPrintNode;
        }

        public OperatorMode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when the scan was recognised and acted on; an unknown command or a blank
        /// message name returns false.
        /// </summary>
        protected override bool ProcessBarcodeScannedData(string scannedData)
        {
            bool result = true;

            // With prefix "#", a scan of "# ok " gives the command "ok", which matches OK
            // case-insensitively; without a configured prefix every scan is treated as a message
            // name.
            if (!string.IsNullOrEmpty(Host.Settings.BarcodeCommandPrefix) && scannedData.StartsWith(Host.Settings.BarcodeCommandPrefix))
            {
                // The whole configured prefix is skipped, whatever its length.
                string command = scannedData.Substring(Host.Settings.BarcodeCommandPrefix.Length).Trim();

                if (command.Equals("OK", StringComparison.OrdinalIgnoreCase))
                {
                    if (button_Print.Visible && button_Print.Enabled)
                    {
                        // BeginInvoke queues the click on the form's thread, so the print runs
                        // after this handler returns, and only while the button could be clicked
                        // by hand.
                        this.BeginInvoke(new EventHandler(button_Print_Click), button_Print, null);
                    }
                }
                else if (command.Equals("Cancel", StringComparison.OrdinalIgnoreCase) ||
                            command.Equals("Close", StringComparison.OrdinalIgnoreCase))
                {
                    if (button_LogOut.Visible && button_LogOut.Enabled)
                    {
                        this.BeginInvoke(new EventHandler(button_Logout_Click), button_LogOut, null);
                    }
                }
                else if (command.Equals("Refresh", StringComparison.OrdinalIgnoreCase))
                {
                    // Toggling the box raises CheckedChanged, which stores the new value in the
                    // settings.
                    refreshPreviewBmpCheckBox.Checked = !refreshPreviewBmpCheckBox.Checked;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // Trailing CR/LF from the scanner and surrounding spaces are removed before the
                // name is used.
                string messageName = scannedData.Trim(new char[] { '\r', '\n' }).Trim();

                if (!string.IsNullOrEmpty(messageName))
                {
                    // The send is queued rather than run inline, the same way as the button
                    // commands.
                    this.BeginInvoke(new ScanAndSendMessageToPrintDelegate(ScanAndSendMessageToPrint), messageName);
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        // 6.4 Support <printer name>\<message name> syntax in barcode command line
        delegate void ScanAndSendMessageToPrintDelegate (string messageName);

        /// <summary>
        /// A scan of "Line2\Label A" or "Line2/Label A" selects printer "Line2" and message "Label
        /// A"; a plain "Label A" uses the currently selected station.
        /// </summary>
        protected void ScanAndSendMessageToPrint(string messageNameFromBarcode)
        {
            string printNodeId = _printNodeId;
            string messageName = messageNameFromBarcode;

            int separatorPos = messageNameFromBarcode.IndexOfAny(new char[] {'\\', '/' });

            // A separator at position 0 is not taken as a printer prefix, so the whole text stays
            // the message name.
            if (separatorPos > 0)
            {
                string printerNameFromBarcode = messageNameFromBarcode.Substring(0, separatorPos).Trim();
                PrintNodeModel printer = Host.PrintNodeManagerInstance.GetItemByName(printerNameFromBarcode);

                if (printer != null)
                {
                    printNodeId = printer.Id;
                }
                else
                {
                    // An unknown printer name empties the id, which sends the scan to the
                    // file-not-found message below.
                    printNodeId = string.Empty;
                }

                messageName = messageNameFromBarcode.Substring(separatorPos + 1).Trim();
            }

            string msgFileName = null;
            if (!string.IsNullOrEmpty(printNodeId) && !string.IsNullOrEmpty(messageName))
            {
                msgFileName = Host.PrintNodeStorageAgentInstance.GetMessage(printNodeId, messageName);
            }

            // Nothing is selected or sent unless the storage agent returns a path to an existing
            // file.
            if (string.IsNullOrEmpty(msgFileName) || !File.Exists(msgFileName))
            {
                errorLabel.Text = ThisUtils.GetResourceString("GLOBAL_FILENOTFOUND")
                    + ": " + messageNameFromBarcode;
                return;
            }

            // The combo boxes are moved to the scanned printer and message first, so the screen
            // and preview match what is printed.
            SetCurrentSelectedMessage(printNodeId, messageName);

            // The guard reads the fields last filled by GetUIData, while the send below uses the
            // ids parsed from the scan.
            if (!string.IsNullOrEmpty(_printNodeId) &&
                !string.IsNullOrEmpty(_messageName))
            {
                Host.PrintNodePanelInstance.SendMessageToPrinter(printNodeId, messageName, true, this);
            }
        }

        private void SetCurrentSelectedMessage(string printNodeId, string messageName)
        {
            // The message name is captured before any printer change, because changing the printer
            // reloads the message list.
            string currentMessageName = comboBox_MessageList.SelectedItem as string;
            PrintNodeModel currentSelectedPrintNode = comboBox_PrintNodeList.SelectedItem as PrintNodeModel;

            // Stations are matched by id ignoring case; an id missing from the list leaves the
            // station selection unchanged.
            if (currentSelectedPrintNode == null ||
                !currentSelectedPrintNode.Id.Equals(printNodeId, StringComparison.OrdinalIgnoreCase))
            {
                foreach (PrintNodeModel printer in comboBox_PrintNodeList.Items)
                {
                    if (printer.Id.Equals(printNodeId, StringComparison.OrdinalIgnoreCase))
                    {
                        comboBox_PrintNodeList.SelectedItem = printer;
                        break;
                    }
                }
            }

            // Setting a different name raises SelectedIndexChanged and starts the preview timer;
            // the same name raises no event, so the preview is redrawn directly.
            if (currentMessageName != messageName)
            {
                comboBox_MessageList.SelectedItem = messageName;
            }
            else
            {
                substrateComboBox_SelectedIndexChanged(null, null);
            }
        }

        private void OperatorMode_Load(object sender, EventArgs e)
        {
            InitializeFormUI();
            LoadPrintNodeList();
        }

        private void OperatorMode_Shown(object sender, EventArgs e)
        {
            // The main window stays disabled while this form is shown and is enabled again in
            // FormClosed.
            Host.MainWindow.Enabled = false;
        }

        private void OperatorMode_FormClosed(object sender, FormClosedEventArgs e)
        {
            Host.MainWindow.Enabled = true;
        }

        private void OperatorMode_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close such as Alt+F4 is cancelled; only CloseForm, which sets the flag first,
            // lets the form close.
            if (e.CloseReason == CloseReason.UserClosing && !_programmatcallyClose)
            {
                e.Cancel = true;
            }
        }

        private void OperatorMode_SizeChanged(object sender, EventArgs e)
        {
            // Sizes grow by how far the form exceeds MinimumSize; with a minimum width of 800 and
            // a width of 1000, the preview's right edge sits 200 px past substrateComboBox's right
            // edge.
            if (_originalBottomPos == 0)
                _originalBottomPos = previewPictureBox.Bottom;
            // adjust the preview size 
            int previewWidth = substrateComboBox.Right + this.Size.Width - this.MinimumSize.Width - previewPictureBox.Left;
            int previewHeight = _originalBottomPos + this.Size.Height - this.MinimumSize.Height - previewPictureBox.Top;
            previewPictureBox.Size = new Size(previewWidth, previewHeight);

            // The logout button keeps the print button's left edge and lines its bottom up with
            // the preview's bottom.
            button_LogOut.Location = new Point(button_Print.Left, previewPictureBox.Bottom - button_LogOut.Height);

            // The main window copies this form's bounds only in the normal state, so maximizing or
            // minimizing does not change it.
            if (this.WindowState == FormWindowState.Normal)
            {
                Host.MainWindow.Location = this.Location;
                Host.MainWindow.Size = this.Size;
            }
        }

        private void comboBox_PrintNodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            PrintNodeModel printNode = comboBox_PrintNodeList.SelectedItem as PrintNodeModel;
            LoadMessageList(printNode);
            // Called directly so the print button state updates even when the reloaded list is
            // empty and no selection event fires.
            comboBox_MessageList_SelectedIndexChanged(this, null);
        }

        private void comboBox_MessageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_MessageList.SelectedIndex >= 0)
            {
                // The preview load runs on the next timer tick, 250 ms by the designer interval,
                // instead of inside the selection event.
                selectionTimer.Enabled = true;
            }

            UpdateControlStatus();
        }

        private void substrateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous image is disposed before it is replaced, unless it is a cached
            // PreviewBitmap.
            ClearPreviewImage();

            Cursor = Cursors.WaitCursor;
            try
            {
                if (substrateComboBox.SelectedIndex >= 0)
                {
                    // Items can hold objects other than MessagePreviewData; those leave the
                    // preview blank.
                    MessagePreviewData msgPreviewData = substrateComboBox.Items[substrateComboBox.SelectedIndex] as MessagePreviewData;

                    if (msgPreviewData != null)
                    {
                        if (msgPreviewData.PreviewBitmap != null)
                        {
                            previewPictureBox.Image = msgPreviewData.PreviewBitmap;
                        }
                        else
                        {
                            try
                            {
                                // don't lock the file, otherwise it won't work for operator mode replay
                                using (FileStream fs = File.OpenRead(msgPreviewData.PreviewBitmapFileName))
                                {
                                    using (Image loaded = Image.FromStream(fs))
                                    {
                                        previewPictureBox.Image = new Bitmap(loaded);
                                    }
                                    fs.Close();
                                }
                            }
                            catch
                            {
                                // An unreadable bitmap file leaves the preview blank without an
                                // error dialog.
                                previewPictureBox.Image = null;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
                previewPictureBox.Image = null;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void selectionTimer_Tick(object sender, EventArgs e)
        {
            // The timer turns itself off so each selection triggers one preview load.
            selectionTimer.Enabled = false;
            RetrieveMessageFilePreviewBitmaps();
        }

        private void button_Print_Click(object sender, EventArgs e)
        {
            errorLabel.Text = string.Empty;

            // With false, a missing selection shows no dialog; GetUIData only focuses the empty
            // combo box.
            if (!GetUIData(false))
                return;

            if (_printNodeId != string.Empty && _messageName != string.Empty)
            {
                Host.PrintNodePanelInstance.SendMessageToPrinter( 
                _printNodeId, _messageName, false, this);
            }
        }

        private void button_Logout_Click(object sender, EventArgs e)
        {
            // The flag is reset so that FormClosing again blocks user closes until one of the
            // branches below calls CloseForm.
            _programmatcallyClose = false;
            _userLogoutSelection = LogOutForm.GetUserSelection(this);
            switch (_userLogoutSelection)
            {
                case LogOutForm.LogOutUserSelectEnum.DesignMode:
                    CloseForm();
                    break;
                case LogOutForm.LogOutUserSelectEnum.Exit:
                    // The form closes only if the exit check agrees.
                    if (OperatorModeSetup.CheckAndExitOrion(this))
                    {
                        CloseForm();
                    }
                    break;
                case LogOutForm.LogOutUserSelectEnum.Logout:
                    // This loop repeats the login until it succeeds. UserLogin returns false even
                    // when it has already closed the form, so the loop stops in that case.
                    while (true)
                    {
                        if (UserLogin(ref _userLogoutSelection)) break;
                        if (_userLogoutSelection == LogOutForm.LogOutUserSelectEnum.Exit) return;
                    }
                    // After a successful login the logout dialog is queued again, so the new user
                    // picks design mode, exit or another logout.
                    this.BeginInvoke(new EventHandler(button_Logout_Click), sender, e);
                    break;
            }
        }

        private void refreshPreviewBmpCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The choice is saved to the settings and read by the next preview load.
            Host.Settings.OpModeRefreshPreviewBmp = refreshPreviewBmpCheckBox.Checked;
        }

        bool UserLogin(ref LogOutForm.LogOutUserSelectEnum userSelection)
        {
            using (UserLoginForm frm = new UserLoginForm())
            {
                UserModel lastUser = Host.User;

                // With no current user, the last login id from the settings picks the user shown
                // in the dialog.
                if (lastUser == null)
                    lastUser = Host.UserManagerInstance.GetUser(Host.Settings.LastLoginID);

                if (frm.SelectDataUI(this, new object[] { lastUser, false, true }))
                {
                    UserModel user = frm.GetData() as UserModel;

                    // The incoming user's id is stored as LastLoginID before Host.User is
                    // replaced.
                    Host.Settings.LastLoginID = user.LoginId;
                    Host.User = user;
                    return true;
                }
                else
                {
                    // A cancelled login closes the form only when the feature allows a return to
                    // design mode; otherwise false makes the caller show the login again.
                    if (Host.IsUserFeatureEnabled(UserFeatureEnum.OperatorModeReturnToDesignMode))
                    {
                        // Exit tells the caller's loop that the form has already been closed.
                        userSelection = LogOutForm.LogOutUserSelectEnum.Exit;
                        CloseForm();
                    }
                }
            }

            return false;
        }

        void CloseForm()
        {
            // The flag must be set before Close, because FormClosing reads it during the call.
            _programmatcallyClose = true;
            Close();
        }

        private void InitializeFormUI()
        {
            // Setting Checked raises CheckedChanged, which writes the same value back to the
            // settings.
            refreshPreviewBmpCheckBox.Checked = Host.Settings.OpModeRefreshPreviewBmp;
            OperatorMode_ResizeOperatorModeForm();
        }

        private void LoadPrintNodeList()
        {
            // The station id is preset from the passed station, so the print paths have an id
            // before any selection is made.
            comboBox_PrintNodeList.Items.Clear();

            if (_currentPrintNode != null)
            {
                _printNodeId = _currentPrintNode.Id;
            }

            foreach (PrintNodeModel printNode in Host.PrintNodeManagerInstance.PrintNodes)
            {
                if (printNode.Id != null && printNode.Id.Length > 0)
                {
                    // A station is listed only if its message list is non-empty and the first
                    // entry is neither "{Invalid}" nor "{Error}".
                    string[] messageNames = PrintNodeManager.StorageAgent.GetMessageList(printNode.Id);
                    if (messageNames.Length > 0 &&
                        messageNames[0] != "{Invalid}" &&
                        messageNames[0] != "{Error}")
                    {
                        comboBox_PrintNodeList.Items.Add(printNode);
                    }
                }
            }

            if (comboBox_PrintNodeList.Items.Count == 0)
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("OPERATORMODE_INFO_NOPRINTSTATION"));
            }
            else
            {
                // A passed station that is null or not in the list leaves the index at -1, so the
                // first station is selected instead; either selection loads its messages.
                comboBox_PrintNodeList.SelectedItem = _currentPrintNode;

                if (comboBox_PrintNodeList.SelectedIndex == -1 &&
                    comboBox_PrintNodeList.Items.Count > 0)
                    comboBox_PrintNodeList.SelectedIndex = 0;
            }

            UpdateControlStatus();
        }

        void UpdateControlStatus()
        {
            // Printing needs both a station and a message; a combo box is enabled only with two or
            // more items, since a single item gives nothing to choose.
            button_Print.Enabled = (comboBox_PrintNodeList.SelectedIndex >= 0 && comboBox_MessageList.SelectedIndex >= 0);
            comboBox_PrintNodeList.Enabled = comboBox_PrintNodeList.Items.Count > 1;
            comboBox_MessageList.Enabled = comboBox_MessageList.Items.Count > 1;
            substrateComboBox.Enabled = substrateComboBox.Items.Count > 1;
        }

        void LoadMessageList(PrintNodeModel printNode)
        {
            comboBox_MessageList.Items.Clear();
            if (printNode == null)
            {
                comboBox_MessageList.Text = ThisUtils.GetResourceString("OPERATORMODE_INFO_NOMESSAGE");
                comboBox_MessageList.Enabled = false;
            }
            else
            {
                // Names whose file info is null are skipped; the rest are shown as the file name
                // without its extension.
                string[] messageNames = PrintNodeManager.StorageAgent.GetMessageList(printNode.Id);

                for (int i = 0; i < messageNames.Length; i++)
                {
                    FileInfo fileInfo = PrintNodeManager.StorageAgent.GetMessageFileInfo(printNode.Id, messageNames[i]);

                    if (fileInfo != null)
                        comboBox_MessageList.Items.Add(Path.GetFileNameWithoutExtension(fileInfo.Name));
                }

                if (comboBox_MessageList.Items.Count > 0)
                {
                    // Selecting index 0 raises SelectedIndexChanged, which starts the preview
                    // timer.
                    comboBox_MessageList.SelectedIndex = 0;
                    comboBox_MessageList.Enabled = true;
                }
                else
                {
                    comboBox_MessageList.Text = ThisUtils.GetResourceString("OPERATORMODE_INFO_NOMESSAGE");
                    comboBox_MessageList.Enabled = false;
                }
            }
        }

        bool GetUIData(bool promptError)
        {
            // Both fields are cleared first, so a failure leaves the message name empty and the
            // send guards skip printing.
            _printNodeId = string.Empty;
            _messageName = string.Empty;
            Control errorControl = null;

            try
            {
                PrintNodeModel printNode = comboBox_PrintNodeList.SelectedItem as PrintNodeModel;

                if (printNode == null)
                {
                    errorControl = comboBox_PrintNodeList;
                    // Exceptions carry the message and errorControl carries the combo box to focus
                    // in the catch.
                    throw new Exception("No print station selected.");
                }

                // The station id is kept even if the message check below fails.
                _printNodeId = printNode.Id;

                if (comboBox_MessageList.SelectedIndex < 0)
                {
                    errorControl = comboBox_MessageList;
                    throw new Exception("No message selected.");
                }

                _messageName = comboBox_MessageList.SelectedItem.ToString();

                return true;
            }
            catch (Exception ex)
            {
                if (ex.Message != null && promptError)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }

                if (errorControl != null && errorControl.CanFocus)
                    errorControl.Focus();
            }

            return false;
        }

        void ClearPreviewImage()
        {
            Image img = previewPictureBox.Image;
            if (img != null)
            {
                previewPictureBox.Image = null;
                // A bitmap that still belongs to a substrate item is only detached from the
                // picture box, not disposed.
                if (!substrateComboBox.Items.OfType<MessagePreviewData>().Any(d => d.PreviewBitmap == img))
                    img.Dispose();
            }
        }

        bool RetrieveMessageFilePreviewBitmaps()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // The previous extraction folder is emptied and recreated before the next
                // extraction reuses it.
                if (_previewMessageFolder != null)
                {
                    FileIOUtility.DeleteFolder(_previewMessageFolder);
                    FileIOUtility.CreateFolder(_previewMessageFolder);
                }

                foreach (object objMsg in substrateComboBox.Items)
                {
                    MessagePreviewData msgPreview = objMsg as MessagePreviewData;

                    if (msgPreview != null)
                        msgPreview.Dispose();
                }

                substrateComboBox.Items.Clear();
                ClearPreviewImage();

                if (!GetUIData(false))
                    return false;

                string filePath = PrintNodeManager.StorageAgent.GetMessage(_printNodeId, _messageName);
                FileInfo fileInfo = new FileInfo(filePath);

                // An empty message file skips extraction and leaves the substrate list empty.
                if (fileInfo.Length > 0)
                {
                    if (!PrintNodeManager.StorageAgent.ExtractMessageFiles(filePath, ref _previewMessageFolder))
                        throw new Exception(ThisUtils.GetResourceString("MESSAGENAMESELECTOR_ERROR_EXTRACTMESSAGE", new object[] { _messageName }));

                    // Preview bitmaps and preview.xml are read from Graphics\Preview under the
                    // extraction folder.
                    string graphicsFolder = FileIOUtility.NormalizeFolderName(_previewMessageFolder) + "Graphics\\Preview\\";
                    string propFile = graphicsFolder + "preview.xml";

                    // there is not necessarily to be a 'preview.xml' thought
                    if (File.Exists(propFile))
                    {
                        PropertyList propList = new PropertyList();
                        try
                        {
                            propList.Load(propFile);
                            int substrateCount = propList.GetIntProperty("count", 0);
                            // Entries are 1-based: with count 2 the keys read are substrate1/file1
                            // and substrate2/file2, and a listed file that does not exist is
                            // skipped.
                            for (int substrateIndex = 1; substrateIndex <= substrateCount; substrateIndex++)
                            {
                                string substrate = propList.GetProperty("substrate" + substrateIndex, string.Empty);
                                string bitmapFile = graphicsFolder + propList.GetProperty("file" + substrateIndex, string.Empty);

                                if (File.Exists(bitmapFile))
                                {
                                    MessagePreviewData msgPreview = new MessagePreviewData(_messageName, substrateIndex, substrate, bitmapFile);
                                    substrateComboBox.Items.Add(msgPreview);
                                }
                            }
                        }
                        catch
                        {
                            // fail silently
                        }
                    }
                    else
                    {
                        // Without preview.xml, every PNG in the folder becomes one substrate item.
                        string[] bitmapFiles = Directory.GetFiles(graphicsFolder, "*.png");
                        for (int bitmapIndex = 0; bitmapIndex < bitmapFiles.Count(); bitmapIndex++)
                        {
                            MessagePreviewData msgPreview = new MessagePreviewData(_messageName, bitmapFiles[bitmapIndex]);
                            substrateComboBox.Items.Add(msgPreview);
                        }
                    }
                }
                
                // When refresh is on, each substrate's bitmap is rebuilt from the message itself
                // and assigned to the combo item at the same index; errors are shown and the rest
                // of the method still runs.
                if (Host.Settings.OpModeRefreshPreviewBmp)
                {
                    try
                    {
                        MessageModel message = new MessageModel();
                        message.OpenMessage(filePath);

                        for (int substrateIndex = 0; substrateIndex < message.Substrates.Count; substrateIndex++)
                        {
                            SubstrateModel substrate = message.Substrates[substrateIndex];
                            MessagePreviewData msgPreview = substrateComboBox.Items[substrateIndex] as MessagePreviewData;
                            msgPreview.PreviewBitmap = message.GenerateSubstrateBitmap(substrate, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ex.Message);
                    }
                }

                if (substrateComboBox.Items.Count > 0)
                {
                    // Selecting the first substrate raises SelectedIndexChanged, which displays
                    // its preview.
                    substrateComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // On failure the error is shown and false is returned before UpdateControlStatus
                // runs.
                GeneralUtility.ShowError(this, ex.Message);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            UpdateControlStatus();
            
            return true;
        }
    }
}
