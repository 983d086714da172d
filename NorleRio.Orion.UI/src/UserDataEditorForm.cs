/*
 * Shows a modal dialog for editing a list of UserData items. It builds one tab per distinct
 * message and, per substrate, one input row per item, and it writes validated text back into the
 * items when OK is pressed. SetData supplies the list and EditDataUI shows the form. Load then
 * builds the controls while the form is transparent and off-screen. Shown waits for layout, sizes
 * prompt labels and the form from measured bounds, centres the form and makes it visible. Barcode
 * scans either run a prefixed command or fill the focused input, and duplicate items mirror the
 * text of the first matching entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1InputPanel;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using UserData = NorleRio.Orion.Model.MessageModel.UserData;

namespace NorleRio.Orion.UI
{
    public partial class UserDataEditorForm : OrionFormBaseWithScanner, IDataEditorUI
    {
        /// <summary>
        /// Item names are built as prefix_message_index. Lookups test only StartsWith on these
        /// letters, so every prefix must be distinct and must not begin another prefix.
        /// </summary>
        private static string _substrateHeaderNamePrefix = "H";
        private static string _promptLabelNamePrefix = "P";
        private static string _dataEntryNamePrefix = "D";
        private static string _requiredLabelNamePrefix = "R";
        private static string _constraitLabelNamePrefix = "C";
        /// <summary>
        /// Holds designer components. The Dispose override in the designer part disposes them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set only by SetData. When it is null, Load skips building the UI and EditDataUI refuses
        /// to show the form.
        /// </summary>
        private List<UserData> _data = null;
        /// <summary>
        /// Holds every created input in creation order across all tabs, disabled ones included.
        /// Enter/Shift+Enter navigation follows this order, and the first entry gets focus when the
        /// form is shown.
        /// </summary>
        private List<InputComponent> _dataEntryTextBoxes = new List<InputComponent>();
        /// <summary>
        /// Cached on first scan from Host.Settings. While the setting stays empty it is read again
        /// on every scan and commands are never recognised.
        /// </summary>
        private string _barcodeCommandPrefix = String.Empty;

        public UserDataEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false when the scan is neither a known command nor data that can go into a
        /// focused TextBox or ComboBox.
        /// </summary>
        protected override bool ProcessBarcodeScannedData(string scannedData)
        {
            if (String.IsNullOrEmpty(_barcodeCommandPrefix))
            {
                _barcodeCommandPrefix = Host.Settings.BarcodeCommandPrefix;
            }
            bool ret = true;
            // Without a configured prefix, every scan is treated as data, even text such as "ok".
            if (!String.IsNullOrEmpty(_barcodeCommandPrefix) && scannedData.StartsWith(_barcodeCommandPrefix))
            {	// Command
                // Drops the prefix, whatever its length: with "##", "##ok" gives "ok".
                string command = scannedData.Substring(_barcodeCommandPrefix.Length).Trim();
                if (command.Equals("ok", StringComparison.OrdinalIgnoreCase))
                {	// Accept
                    // Goes through Invoke so the OK handler runs on the form's UI thread. That
                    // handler validates and closes only on success.
                    this.Invoke(new EventHandler(okButton_Click), okButton, null);
                }
                else if (command.Equals("cancel", StringComparison.OrdinalIgnoreCase))
                {	// Cancel
                    // Closing without DialogResult.OK raises the cancel confirmation in
                    // UserDataEditorForm_FormClosing.
                    this.Close();
                }
                else if (command.Equals("next", StringComparison.OrdinalIgnoreCase))
                {	// next input
                    // Moves focus in tab order with wrap-around. Selecting all text lets the next
                    // scan or typed value replace the field rather than append to it.
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    if (this.ActiveControl is TextBox) (this.ActiveControl as TextBox).SelectAll();
                }
                else if (command.Equals("prev", StringComparison.OrdinalIgnoreCase))
                {	// previous input
                    this.SelectNextControl(this.ActiveControl, false, true, true, true);
                    if (this.ActiveControl is TextBox) (this.ActiveControl as TextBox).SelectAll();
                }
                else
                {	// unknown command
                    ret = false;
                }
            }
            else
            {	// data
                // Strips scanner line endings first, then whitespace, so a trailing CR/LF does not
                // count toward MaxLength.
                string barcodeText = scannedData.Trim(new char[] { '\r', '\n' }).Trim();
                if (this.ActiveControl is TextBox)
                {
                    TextBox activeTextBox = this.ActiveControl as TextBox;
                    // Truncates to the field limit when one is set. With MaxLength 5, "1234567"
                    // becomes "12345". A MaxLength of 0 means no truncation.
                    if ((activeTextBox.MaxLength > 0) && (barcodeText.Length > activeTextBox.MaxLength))
                        activeTextBox.Text = barcodeText.Substring(0, activeTextBox.MaxLength);
                    else
                        activeTextBox.Text = barcodeText;
                    // The synthetic Enter reaches dataEntryTextBox_KeyUp, which advances focus to
                    // the next entry, so consecutive scans fill consecutive fields.
                    SendKeys.Send("{Enter}");
                }
                else if (this.ActiveControl is ComboBox)
                {
                    ComboBox activeComboBox = this.ActiveControl as ComboBox;
                    if ((activeComboBox.MaxLength > 0) && (barcodeText.Length > activeComboBox.MaxLength))
                        activeComboBox.Text = barcodeText.Substring(0, activeComboBox.MaxLength);
                    else
                        activeComboBox.Text = barcodeText;
                    SendKeys.Send("{Enter}");
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }

        private void UserDataEditorForm_Load(object sender, EventArgs e)
        {
            if (_data == null)
                return;
            // Places the form just above the top edge of the screen so the tab pages and rows can
            // be built and laid out out of view. Shown moves it to the centre afterwards.
            System.Drawing.Point pt = new Point(0, -this.Size.Height - 2);
            this.Location = pt;

            InitializeUI();
            UpdateUIData();
        }

        private void UserDataEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close that was not an accepted OK asks for confirmation, whether it came from
            // the Cancel button, Escape via CancelButton, the window close box or a barcode
            // cancel. Answering no keeps the form open.
            if (this.DialogResult != DialogResult.OK)
            {
                string msg = ThisUtils.GetResourceString("USERDATA_CONFIRMCANCEL");
                if (GeneralUtility.YesToPrompt(this, msg))
                    e.Cancel = false;
                else
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Bounds of C1InputPanel items are only valid once laid out. Each tab is selected in turn
        /// and messages are pumped until the first row item (Items[1], after the substrate header)
        /// has a width, so ResizeUserDataEntryLabel measures real sizes.
        /// </summary>
        private void UserDataEditorForm_Shown(object sender, EventArgs e)
        {
            foreach (TabPage tabPage in this.messageTabControl.TabPages)
            {
                this.messageTabControl.SelectedTab = tabPage;
                C1InputPanel inputPanel = tabPage.Controls[0] as C1InputPanel;
                int loopBlock = 0;
                while (inputPanel.Items[1].Bounds.Width == 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    loopBlock++;
                }
            }

            //Show the first tab
            if (messageTabControl.SelectedIndex != 0)
            {
                messageTabControl.SelectedIndex = 0;
            }

            // Must come after the layout loop above, because it reads the measured Bounds of the
            // labels.
            ResizeUserDataEntryLabel();

            // move to center position
            Form parent = this.Owner;
            if (parent == null)
                parent = Host.MainWindow;
            // Centres on the owner, or on the host main window when there is no owner. A 400x300
            // form over an 800x600 parent at (100,50) lands at (300,200).
            this.Location = new System.Drawing.Point(parent.Location.X + (parent.Width - this.Width) / 2, parent.Location.Y + (parent.Height - this.Height) / 2);
            this.Update();

            // Makes the form visible only now, after it has been sized and centred, because the
            // designer starts it at opacity 0.
            this.Opacity = 100;
            if (_dataEntryTextBoxes.Count > 0)
            {
                _dataEntryTextBoxes[0].Focus();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Shows the validation error and keeps the form open on failure. Setting OK before
            // Close lets FormClosing skip the cancel confirmation.
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Mirrors typed text to duplicate items. Tag lists from GetAssociatedUserDataItems hold
        /// the owning item at both index 0 and 1, so matching items start at index 2. Each
        /// duplicate's own disabled box is found and given the same trimmed text, which GetUIData
        /// then stores.
        /// </summary>
        private void dataEntryTextBox_TextChanged(object sender, EventArgs e)
        {
            InputComponent textBox = sender as InputComponent;

            if (textBox.Enabled)
            {
                List<UserData> list = textBox.Tag as List<UserData>;
                if (list.Count > 2)
                {
                    string txt = textBox.Text.Trim();

                    for (int i = 2; i < list.Count; i++)
                    {
                        InputComponent textBox1 = GetUserDataEntryTextBox(list[i]);
                        textBox1.Text = txt;
                    }
                }
            }
        }

        /// <summary>
        /// Fails validation on a blank value when the item does not allow blanks, or on non-digits
        /// when it is numeric-only. It sets ErrorText and cancels so focus stays in the field.
        /// </summary>
        private void dataEntryTextBox_Validating(object sender, CancelEventArgs e)
        {
            InputComponent textBox = sender as InputComponent;

            if (textBox != null && textBox.Enabled)
            {
                string txt = textBox.Text.Trim();

                List<UserData> list = textBox.Tag as List<UserData>;
                UserData item = list[0];
                if (txt == String.Empty && !item.AllowBlank)
                {
                    textBox.ErrorText = ThisUtils.GetResourceString("USERDATA_ERROR_CANNOTBLANK");
                    e.Cancel = true;
                }
                else if (item.NumericOnly && !GeneralUtility.IsStringAllDigits(txt))
                {
                    textBox.ErrorText = ThisUtils.GetResourceString("USERDATA_ERROR_NUMERICONLY");
                    e.Cancel = true;
                }
                else
                    textBox.ErrorText = String.Empty;
            }
            // Leaving toward the Cancel button is never blocked, so the user can always reach
            // Cancel from an invalid field.
            if (this.ActiveControl == cancelButton)
                e.Cancel = false;
        }

        /// <summary>
        /// For an empty field this only refreshes the error indicator. The CancelEventArgs is
        /// local, so its Cancel result is discarded and focus is not held.
        /// </summary>
        private void dataEntryTextBox_LostFocus(object sender, EventArgs e)
        {
            InputComponent textBox = sender as InputComponent;

            if (textBox.Text == String.Empty)
            {
                this.dataEntryTextBox_Validating(sender, new CancelEventArgs(false));
            }
        }

        /// <summary>
        /// Enter moves to the next entry in _dataEntryTextBoxes and Shift+Enter to the previous
        /// one, switching tabs when the target lives on another page. Going past the last entry
        /// focuses OK, and going before the first does nothing.
        /// </summary>
        private void dataEntryTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                InputComponent txtBoxSender = sender as InputComponent;

                if (txtBoxSender != null && txtBoxSender.Enabled)
                {
                    int index = _dataEntryTextBoxes.IndexOf(txtBoxSender);

                    if (e.Shift)
                        --index;
                    else
                        ++index;
                    if (index >= 0 && index < _dataEntryTextBoxes.Count)
                    {
                        TabPage tabpage = null;
                        Control parentControl = _dataEntryTextBoxes[index].Parent as Control;
                        // Walks up the parent chain to the TabPage that hosts the target input,
                        // because inputs sit inside a C1InputPanel on the page.
                        for (; parentControl != null && !(parentControl is TabPage); parentControl = parentControl.Parent as Control) ;
                        if (parentControl != null)
                            tabpage = parentControl as TabPage;
                        if (tabpage != this.messageTabControl.SelectedTab)
                        {
                            this.messageTabControl.SelectedTab = tabpage;
                        }
                        _dataEntryTextBoxes[index].Focus();
                    }
                    else if (index >= _dataEntryTextBoxes.Count)
                    {
                        this.okButton.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Wired only for numeric-only combo boxes. It swallows any key that is neither a digit nor
        /// a shortcut character.
        /// </summary>
        private void comboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Collects distinct messages in first-seen order from _data. Each message becomes a tab
        /// whose Tag is the message, which GetUserDataEntryTextBox relies on to find entries.
        /// </summary>
        private void InitializeUI()
        {
            //Create message UI pages
            List<MessageModel> managedMessages = new List<MessageModel>();
            foreach (UserData userData in _data)
            {
                if (managedMessages.IndexOf(userData.Message) < 0)
                    managedMessages.Add(userData.Message);
            }

            messageTabControl.TabPages.Clear();
            for (int i = 0; i < managedMessages.Count; i++)
            {
                TabPage page = new TabPage(managedMessages[i].MessageName);
                page.Tag = managedMessages[i];
                CreateUserDataEntriesForMessage(i, page, managedMessages[i]);
                messageTabControl.TabPages.Add(page);
            }
        }

        /// <summary>
        /// For example, prefix "D", message 0 and index 3 give "D_0_3".
        /// </summary>
        private string GenerateControlName(string prefix, int messageIndex, int index)
        {
            return string.Format("{0}_{1}_{2}", prefix, messageIndex, index);
        }
        /// <summary>
        /// Finds the tab whose Tag is the item's message, then the data-entry item whose Tag list
        /// begins with that exact item. It returns null when either is not found.
        /// </summary>
        private InputComponent GetUserDataEntryTextBox(UserData userData)
        {
            TabPage tabpage = null;
            foreach (TabPage page in this.messageTabControl.TabPages)
            {
                if (page.Tag == userData.Message)
                {
                    tabpage = page;
                    break;
                }
            }
            if (tabpage != null)
            {
                C1InputPanel thispage = tabpage.Controls[0] as C1InputPanel;
                foreach (InputComponent item in thispage.Items)
                {
                    if (item.Name.StartsWith(_dataEntryNamePrefix))
                    {
                        if (userData == (item.Tag as List<UserData>)[0])
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a one-element list when the item was already claimed by an earlier entry, which
        /// makes that entry disabled. Otherwise it returns the item twice, followed by every other
        /// unclaimed item of the same message whose prompt, name, numeric, prompt-source, blank and
        /// length settings all match.
        /// </summary>
        private List<UserData> GetAssociatedUserDataItems(UserData item, List<UserData> list)
        {
            List<UserData> ret = new List<UserData>();
            ret.Add(item);
            if (list.IndexOf(item) < 0) // item not in the list
            {
                ret.Add(item);
                foreach (UserData userData in _data)
                {
                    if ((userData != item) && (userData.Message == item.Message) && userData.PromptString == item.PromptString && userData.Name == item.Name &&
                        userData.NumericOnly == item.NumericOnly && userData.PromptFromOrion == item.PromptFromOrion && userData.AllowBlank == item.AllowBlank &&
                        userData.DataLength == item.DataLength && (list.IndexOf(userData) < 0))
                    {
                        ret.Add(userData);
                    }
                }
            }
            return ret;
        }

        private void CreateUserDataEntriesForMessage(int messageIndex, TabPage page, MessageModel message)
        {
            // The row counter runs across all substrates of this message, so names stay unique
            // within one tab.
            int index = 0;
            // Gathers every item already represented by an enabled entry. Later items found here
            // get their own disabled row that mirrors the earlier one.
            List<UserData> relatedData = new List<UserData>();
            C1InputPanel inputPanel = new C1InputPanel();
            inputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            inputPanel.Tag = message;
            page.Controls.Add(inputPanel);

            for (int i = 0; i < message.Substrates.Count; i++)
            {
                SubstrateModel substrate = message.Substrates[i];
                List<UserData> allSubstrateData = new List<UserData>();
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    foreach (UserData userData in _data)
                    {
                        // Items are matched to the substrate through their printhead, so each
                        // substrate header groups the data of all its printheads.
                        if (userData.Message == message && userData.Printhead == printhead)
                        {
                            allSubstrateData.Add(userData);
                        }
                    }
                }
                // Substrates without data get no header. Only a substrate that has data is shown,
                // with a header followed by four panel items per item: prompt label, input,
                // required asterisk and constraint label.
                if (allSubstrateData.Count > 0)
                {
                    InputGroupHeader header = new InputGroupHeader();
                    header.Text = substrate.Name;
                    header.Tag = substrate;
                    header.TextAlign = HorizontalAlignment.Left;
                    header.Collapsible = false;
                    header.Name = GenerateControlName(_substrateHeaderNamePrefix, messageIndex, i + 1);
                    inputPanel.Items.Add(header);
                    foreach (UserData ud in allSubstrateData)
                    {
                        index++;
                        InputLabel label = new InputLabel();
                        string prompt = ud.GetPromptString();
                        label.Text = String.Format("{0}: ", prompt);
                        label.Break = BreakType.None;
                        label.VerticalAlign = InputContentAlignment.MiddleLeft;
                        label.AutoEllipsis = true;
                        label.ToolTipText = String.Format("{0} - {1}.{2}", prompt, ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO", ud.Printhead.Printer.Id, ud.Printhead.Index), ud.Element.InfoName);
                        label.Name = GenerateControlName(_promptLabelNamePrefix, messageIndex, index);
                        InputComponent textBox = null;
                        // The input type is chosen in this order: a value list gives a combo box,
                        // editable only when free input is allowed; numeric-only gives a masked
                        // box; anything else gives a plain text box limited to DataLength.
                        if (ud.UserDataValueCount > 0)
                        {
                            InputComboBox cb = new InputComboBox();
                            if (ud.UserDataValueAllowInput)
                            {
                                cb.DropDownStyle = InputComboBoxStyle.DropDown;
                                cb.AutoCompleteMode = InputAutoCompleteMode.SuggestAppend;
                            }
                            else
                            {
                                cb.DropDownStyle = InputComboBoxStyle.DropDownList;
                            }
                            cb.Items.AddText(ud.UserDataValueList);
                            cb.MaxLength = (int)ud.DataLength;

                            if (ud.NumericOnly)
                            {
                                cb.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                            }
                            textBox = cb;
                        }
                        else if (ud.NumericOnly)
                        {
                            // The mask holds one required digit per allowed character, so
                            // DataLength 4 gives "0000".
                            textBox = new InputMaskedTextBox()
                            {
                                Mask = new string('0', (int)ud.DataLength),
                                CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals,
                                HidePromptOnLeave = true,
                                PromptChar = '#',
                                ResetOnSpace = false,
                                ResetOnPrompt = false,
                                SkipLiterals = false,
                            };
                        }
                        else
                        {
                            textBox = new InputTextBox()
                            {
                                MaxLength = (int)ud.DataLength,
                            };
                        }

                        textBox.Width = 150;
                        textBox.VerticalAlign = InputContentAlignment.MiddleLeft;
                        textBox.Break = BreakType.None;
                        // Stored data takes precedence over the default. The text is truncated to
                        // DataLength, so "12345" with length 3 becomes "123", and a numeric-only
                        // value that is not all digits starts empty.
                        string txt = String.IsNullOrEmpty(ud.Data) ? ud.DefaultData : ud.Data;
                        if (txt.Length > ud.DataLength)
                            txt = txt.Substring(0, (int)ud.DataLength);
                        if (ud.NumericOnly && !GeneralUtility.IsStringAllDigits(txt))
                            txt = String.Empty;
                        textBox.Text = txt;
                        textBox.Name = GenerateControlName(_dataEntryNamePrefix, messageIndex, index);
                        // Adds every item of this entry to relatedData so later duplicates are
                        // detected and disabled.
                        List<UserData> userDatas = GetAssociatedUserDataItems(ud, relatedData);
                        foreach (UserData ss in userDatas)
                        {
                            if (relatedData.IndexOf(ss) < 0)
                                relatedData.Add(ss);
                        }
                        textBox.Tag = userDatas;

                        _dataEntryTextBoxes.Add(textBox);

                        InputLabel requiredLabel = new InputLabel();
                        requiredLabel.Text = "*";
                        requiredLabel.Width = 16;
                        requiredLabel.HorizontalAlign = InputContentAlignment.MiddleLeft;
                        requiredLabel.VerticalAlign = InputContentAlignment.MiddleLeft;
                        requiredLabel.Visibility = ud.AllowBlank ? Visibility.Hidden : Visibility.Visible;
                        requiredLabel.AutoEllipsis = false;
                        requiredLabel.Name = GenerateControlName(_requiredLabelNamePrefix, messageIndex, index);

                        InputLabel constraintLabel = new InputLabel();
                        string constraintString = ud.NumericOnly ? "USERDATA_NUMERICONLY" : "USERDATA_ALPHANUMERIC";
                        constraintLabel.Text = ThisUtils.GetResourceString(constraintString, ud.DataLength);
                        // Break Row ends the row after the constraint label, so each item occupies
                        // one line of four components.
                        constraintLabel.Break = BreakType.Row;
                        constraintLabel.VerticalAlign = InputContentAlignment.MiddleLeft;
                        constraintLabel.AutoEllipsis = false;
                        constraintLabel.Name = GenerateControlName(_constraitLabelNamePrefix, messageIndex, index);

                        // A count above 1 means the item was unclaimed and owns this entry, so it
                        // gets validation, mirroring and Enter navigation. A duplicate row is
                        // disabled and only shows the mirrored text.
                        if (userDatas.Count > 1)
                        {
                            textBox.Validating += new CancelEventHandler(dataEntryTextBox_Validating);
                            textBox.LostFocus += new EventHandler(dataEntryTextBox_LostFocus);
                            textBox.TextChanged += new EventHandler(this.dataEntryTextBox_TextChanged);
                            textBox.KeyUp += new KeyEventHandler(this.dataEntryTextBox_KeyUp);
                        }
                        else
                        {
                            textBox.Enabled = false;
                            label.Enabled = false;
                            requiredLabel.Enabled = false;
                            constraintLabel.Enabled = false;
                        }

                        inputPanel.Items.Add(label);
                        inputPanel.Items.Add(textBox);
                        inputPanel.Items.Add(requiredLabel);
                        inputPanel.Items.Add(constraintLabel);
                    }
                }
            }
        }

        /// <summary>
        /// For each tab, finds the widest prompt and constraint labels and the first input and
        /// asterisk widths. It then fixes prompt labels to a common width and sums the header and
        /// label heights, and finally grows the form to fit the largest tab.
        /// </summary>
        private void ResizeUserDataEntryLabel()
        {
            int maxWidth = 0;
            int maxHeight = 0;
            foreach (TabPage page in messageTabControl.TabPages)
            {
                C1InputPanel panel = page.Controls[0] as C1InputPanel;
                int promptWidth = 0;
                int constraintWidth = 0;
                int dataEntryWidth = 0;
                int requiredWidth = 0;
                foreach (InputComponent item in panel.Items)
                {
                    if (item.Name.StartsWith(_promptLabelNamePrefix))
                    {
                        if (promptWidth < item.Bounds.Width)
                            promptWidth = item.Bounds.Width;
                    }
                    else if (item.Name.StartsWith(_constraitLabelNamePrefix))
                    {
                        if (constraintWidth < item.Bounds.Width)
                            constraintWidth = item.Bounds.Width;
                    }
                    else if (item.Name.StartsWith(_dataEntryNamePrefix))
                    {
                        if (dataEntryWidth == 0)
                            dataEntryWidth = item.Bounds.Width;
                    }
                    else if (item.Name.StartsWith(_requiredLabelNamePrefix))
                    {
                        if (requiredWidth == 0)
                            requiredWidth = item.Bounds.Width;
                    }
                }
                // Clamps the prompt width to 150..420: a measured 100 becomes 150, 200 stays 200
                // and 500 becomes 420.
                if (promptWidth < 150)
                    promptWidth = 150;
                if (promptWidth > 420)
                    promptWidth = 420;

                for (int i = 0; i < panel.Items.Count; i++)
                {
                    InputComponent item = panel.Items[i];
                    if (item.Name.StartsWith(_promptLabelNamePrefix))
                    {
                        item.Width = promptWidth;
                        // Adds 20 pixels of row spacing to the measured height. Each call adds it
                        // again, and Shown calls this once.
                        item.Height = item.Bounds.Height + 20;
                    }
                }

                int width = promptWidth + constraintWidth + dataEntryWidth + requiredWidth;

                if (maxWidth < width)
                    maxWidth = width;

                int height = 0;
                foreach (InputComponent item in panel.Items)
                {
                    if (item.Visibility == Visibility.Visible)
                    {
                        if (item is InputGroupHeader)
                            height += item.Bounds.Height;
                        else if (item.Name.StartsWith(_promptLabelNamePrefix))
                            height += item.Height;
                    }
                }

                if (maxHeight < height)
                    maxHeight = height;
            }

            // Adds padding plus room for a vertical scrollbar before comparing with the first
            // tab's client area, since all tabs share the same size.
            maxWidth += 30 + System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
            maxHeight += 50 + System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
            if (maxWidth > this.messageTabControl.TabPages[0].ClientSize.Width)
            {
                this.Width = this.Width + (maxWidth - this.messageTabControl.TabPages[0].ClientSize.Width);
            }
            if (maxHeight > this.messageTabControl.TabPages[0].ClientSize.Height)
            {
                int newh = this.Height + maxHeight - this.messageTabControl.TabPages[0].ClientSize.Height;

                // Uses 800 when no screen is found, and caps the form height at 100 pixels below
                // the screen height so a long list scrolls instead.
                int screenHeight = 800;
                Screen screen = Screen.FromControl(this);
                if (screen != null)
                    screenHeight = screen.Bounds.Height;
                if (newh > (screenHeight - 100))
                    newh = screenHeight - 100;
                this.Height = newh;
            }
        }

        /// <summary>
        /// Checks every data entry on every tab in order and writes valid text into its first
        /// UserData. The first failure stops the walk, so entries before it have already been
        /// updated.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            TabPage currentPage = null;
            InputComponent errorTextBox = null;
            try
            {
                string errMsg = String.Empty;
                foreach (TabPage page in this.messageTabControl.TabPages)
                {
                    currentPage = page;
                    C1InputPanel thispage = page.Controls[0] as C1InputPanel;
                    foreach (InputComponent item in thispage.Items)
                    {
                        if (item.Name.StartsWith(_dataEntryNamePrefix))
                        {
                            UserData userdata = (item.Tag as List<UserData>)[0];
                            string txt = item.Text.Trim();
                            if (!userdata.AllowBlank && txt == String.Empty)
                            {	// Not allow blank, but blank
                                errorTextBox = item;
                                errMsg = ThisUtils.GetResourceString("USERDATA_ERROR_INPUTCANTBLANK");
                            }
                            else if (userdata.NumericOnly && !GeneralUtility.IsStringAllDigits(txt))
                            {	// Numeric Only, but not a number
                                errorTextBox = item;
                                errMsg = ThisUtils.GetResourceString("USERDATA_ERROR_INPUTMUSTBENNUMERIC");
                            }
                            else
                            {
                                // Stores at most DataLength characters. Disabled duplicate entries
                                // also pass through here, which is how mirrored values reach their
                                // own items.
                                userdata.Data = GeneralUtility.Left(item.Text, userdata.DataLength);
                            }
                            if (errorTextBox != null)
                            {
                                break;
                            }
                        }
                    }
                    if (errorTextBox != null)
                    {
                        break;
                    }
                }
                if (errorTextBox != null)
                {
                    // Throwing sends the validation failure into the catch below. Any other
                    // exception raised in the loop also lands there, but with no entry to focus.
                    throw new Exception(errMsg);
                }
                return true;
            }
            catch (Exception e)
            {
                if (errorTextBox != null)
                {
                    // Switches to the failing entry's tab before focusing it, so the user sees the
                    // field the error message refers to.
                    if (messageTabControl.SelectedTab != currentPage)
                    {
                        messageTabControl.SelectedTab = currentPage;
                    }
                    errorTextBox.Focus();
                }
                if (displayError)
                    GeneralUtility.ShowError(this, e.Message);
                return false;
            }
        }

        private void UpdateUIData()
        {
            UpdateControlStatus();
        }

        private void UpdateControlStatus()
        {
        }

        //IDataEditorUI
        public void SetData(object data)
        {
            // A value that is not a List<UserData> leaves _data null, so EditDataUI returns false.
            _data = data as List<UserData>;
        }

        public object GetData()
        {
            return _data;
        }

        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            // Adding is not supported by this editor, so the call always returns false.
            return false;
        }

        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            // A null list returns false and an empty list returns true at once, without showing
            // the form.
            if (_data == null)
                return false;
            if (_data.Count == 0)
                return true;
            DialogResult ret = this.ShowDialog(parent);
            this.Close();
            // True only when OK passed validation. Every other way of closing the form returns
            // false.
            return ret == DialogResult.OK;
        }
    }
}
