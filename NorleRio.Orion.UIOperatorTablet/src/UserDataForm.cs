/*
 * A dialog that builds one input row per distinct group of user-data property lists and lets the
 * operator fill them in by typing, through the on-screen touch keyboard, or with a barcode
 * scanner. Initialize must be called after construction. It runs CreateUserDataEntries, which
 * merges lists with matching prompt settings into a single row, and stores each row's group in the
 * input control's Tag. KeyPress, Validating, KeyUp and GetUIData find their row's settings through
 * that Tag by reading the first list in the group. On OK, GetUIData writes the entered text to the
 * "Data" property of every list in the group. The id of the touch keyboard process is kept in a
 * field that is shared by the open, close and running-check helpers, and the keyboard is closed
 * when the form closes.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class UserDataForm : NorleRio.Orion.UI.OrionFormBaseWithScanner
    {
        private String _messageFile = null;
        private PrinterModel _printer;

        /// <summary>
        /// The caller's property lists. Rows are built from these, and GetUIData calls
        /// SetProperty("Data") on these same elements, grouped per row.
        /// </summary>
        private List<PropertyList> _userDataList;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Filled lazily by ProcessBarcodeScannedData from Host.Settings.
        /// </summary>
        private string _barcodeCommandPrefix = String.Empty;
        /// <summary>
        /// The most recent focused text-capable control, set by the Enter handlers from
        /// AttachEnterEventForControl. OpenTouchKeyboard gives focus back to it after the checkbox
        /// click has taken focus away.
        /// </summary>
        private Control _lastEnteredControl = null;
        /// <summary>
        /// Holds the id returned by GeneralUtility.OpenTouchKeyboard and is reset to -1 after every
        /// close.
        /// </summary>
        private int _keyboardProcessId = -1; // -1: invalid process ID, it will lead to close and open virual keyboard.

        public UserDataForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the form is shown, because the input rows exist only after
        /// CreateUserDataEntries.
        /// </summary>
        public void Initialize(String messageFile, PrinterModel printer, List<PropertyList> userDataList)
        {
            _messageFile = messageFile;
            _printer = printer;
            _userDataList = userDataList;

            if (!String.IsNullOrEmpty(messageFile))
                this.Text += " - " + FileIOUtility.GetFileNameWithoutExtensionFromFullPath(messageFile);

            CreateUserDataEntries();

            // Runs after CreateUserDataEntries so that the text boxes and editable combo boxes
            // created there also receive Enter handlers.
            AttachEnterEventForControl(userDataTableLayoutPanel, new Control[] { touchKeyboardCheckBox });
        }

        /// <summary>
        /// Returns true when the scan was consumed. A prefixed scan is a command (ok, cancel, next,
        /// prev, matched case-insensitively). Any other scan is data for the focused TextBox or
        /// ComboBox.
        /// </summary>
        protected override bool ProcessBarcodeScannedData(string scannedData)
        {
            // The prefix is read from settings the first time a scan arrives. If the setting is
            // empty, it is read again on every scan. An empty prefix means no scan is treated as a
            // command.
            if (String.IsNullOrEmpty(_barcodeCommandPrefix))
                _barcodeCommandPrefix = Host.Settings.BarcodeCommandPrefix;

            // Stays true unless the command is unknown or no text-capable control has focus.
            bool triggered = true;
            if (!String.IsNullOrEmpty(_barcodeCommandPrefix) && scannedData.StartsWith(_barcodeCommandPrefix))
            {
                // Example: with prefix "#C:", the scan "#C: Next " gives " Next ", which trims to
                // "Next" and matches "next".
                String barcodeCommand = scannedData.Substring(_barcodeCommandPrefix.Length).Trim();
                // "ok" calls the same handler as the OK button, so a scanned OK goes through the
                // same validation as a click.
                if (barcodeCommand.Equals("ok", StringComparison.OrdinalIgnoreCase))
                    Invoke(new EventHandler(okButton_Click), okButton, null);
                else if (barcodeCommand.Equals("cancel", StringComparison.OrdinalIgnoreCase))
                    Close();
                else if (barcodeCommand.Equals("next", StringComparison.OrdinalIgnoreCase))
                {
                    // Moves focus forward in tab order, wrapping at the end. The text is then
                    // selected so the next scan or keystroke replaces it.
                    SelectNextControl(ActiveControl, true, true, true, true);
                    if (ActiveControl is TextBox)
                        (ActiveControl as TextBox).SelectAll();
                }
                else if (barcodeCommand.Equals("prev", StringComparison.OrdinalIgnoreCase))
                {
                    SelectNextControl(ActiveControl, false, true, true, true);
                    if (ActiveControl is TextBox)
                        (ActiveControl as TextBox).SelectAll();
                }
                else
                    triggered = false;
            }
            else
            {
                // Removes any CR/LF the scanner adds, then the surrounding whitespace.
                String inputData = scannedData.Trim('\r', '\n').Trim();
                if (ActiveControl is TextBox)
                {
                    TextBox tb = ActiveControl as TextBox;
                    // MaxLength 0 means no cut. Example: MaxLength 10 and a 14-character scan keep
                    // the first 10 characters.
                    if (tb.MaxLength > 0 && inputData.Length > tb.MaxLength)
                        tb.Text = inputData.Substring(0, tb.MaxLength);
                    else
                        tb.Text = inputData;
                    // The Enter key reaches inputTextBox_KeyUp, which moves focus to the next row,
                    // so back-to-back scans fill the rows in order.
                    System.Windows.Forms.SendKeys.Send("{Enter}");
                }
                else if (ActiveControl is ComboBox)
                {
                    ComboBox cb = ActiveControl as ComboBox;
                    if (cb.MaxLength > 0 && inputData.Length > cb.MaxLength)
                        cb.Text = inputData.Substring(0, cb.MaxLength);
                    else
                        cb.Text = inputData;
                    // Same truncation and Enter as for a TextBox. The combo's MaxLength was set
                    // from "User Data Length".
                    System.Windows.Forms.SendKeys.Send("{Enter}");
                }
                else
                    triggered = false;
            }

            return triggered;
        }

        private void UserDataForm_Load(object sender, EventArgs e)
        {
            // Resource strings replace the button texts applied by the designer.
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            RepositionUserDataPanel();
        }

        private void UserDataForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes the keyboard opened by this form whatever the dialog result is.
            CloseTouchKeyboard();
        }

        /// <summary>
        /// Hooked by the designer to mainTableLayoutPanel.ClientSizeChanged. It refits the data
        /// panel to the new width.
        /// </summary>
        private void childPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            RepositionUserDataPanel();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // On failure GetUIData has already shown the error and focused the failing row, so the
            // dialog stays open.
            if (GetUIData(true))
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Can only uncheck, never check. Unchecking raises CheckedChanged, which calls
        /// CloseTouchKeyboard and resets the stored id.
        /// </summary>
        private void touchKeyboardCheckBox_GotFocus(object sender, EventArgs e)
        {
            // Get whether touch keyboard running or not, if it's not consistent with what we describe, reset it.
            bool isRunning = IsTouchKeyboardRunning();
            
            // If user directly close touch keyboard by click the close 'x' button of keyboard, check if button need to be updated.
            if (touchKeyboardCheckBox.Checked && !isRunning)
                touchKeyboardCheckBox.Checked = isRunning;
        }

        private void touchKeyboardCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (touchKeyboardCheckBox.Checked)
                OpenTouchKeyboard();
            else
                CloseTouchKeyboard();
        }

        /// <summary>
        /// Tries "User Data Prompt", then "_name_", then "_id_". Example: no prompt and a name of
        /// "Lot" gives "Lot". The result can be empty.
        /// </summary>
        private string GetUserDataPromptString(PropertyList userDataProps)
        {
            string userDataPrompt = userDataProps.GetProperty("User Data Prompt");
            if (String.IsNullOrEmpty(userDataPrompt))
            {
                userDataPrompt = userDataProps.GetProperty("_name_", String.Empty);
                if (String.IsNullOrEmpty(userDataPrompt))
                    userDataPrompt = userDataProps.GetProperty("_id_", String.Empty);
            }
            return userDataPrompt;
        }

        private void CreateUserDataEntries()
        {
            // remove duplicated items
            List<PropertyList> userDataList = new List<PropertyList>();
            // Entry i holds the group of lists that share row i, in step with userDataList.
            List<List<PropertyList>> rowPromptDataList = new List<List<PropertyList>>();
            List<PropertyList> workingList = new List<PropertyList>();
            workingList.AddRange(_userDataList);
            // Takes the first remaining item, collects it together with its duplicates, and
            // removes them all. Example: A, B, C where C matches A gives rows [A, C] and [B]. Each
            // group contains the item itself, so every pass removes at least one entry and the
            // loop ends.
            while (workingList.Count > 0)
            {
                PropertyList item = workingList[0];
                userDataList.Add(item);

                List<PropertyList> duplicatedItems = GetDuplicateUserDataItems(item, workingList);
                foreach (PropertyList duplicatedItem in duplicatedItems)
                {
                    workingList.Remove(duplicatedItem);
                }
                rowPromptDataList.Add(duplicatedItems);
            }

            userDataTableLayoutPanel.RowCount = userDataList.Count;
            // Each row is the text box height plus 16. The designer text box gets 9-pixel top and
            // bottom margins first, so every input copied from it later inherits them.
            int height = inputTextBox1.Height + 16;
            Padding margin = inputTextBox1.Margin;
            margin.Top = 9;
            margin.Bottom = 9;
            inputTextBox1.Margin = margin;
            for (int i = 0; i < userDataList.Count; i++)
            {
                // Reuses the designer's row styles and adds more as needed. All of them are set to
                // absolute height so RepositionUserDataPanel can add up the heights.
                if (i < userDataTableLayoutPanel.RowStyles.Count)
                {
                    userDataTableLayoutPanel.RowStyles[i].SizeType = SizeType.Absolute;
                    userDataTableLayoutPanel.RowStyles[i].Height = height;
                }
                else
                    userDataTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, height));
            }

            Control inputControl = null;
            ComboBox comboBox = null;
            for (int i = 0; i < userDataList.Count; i++)
            {
                PropertyList userDataProps = userDataList[i];

                // settings dependent variables
                String userDataPrompt = GetUserDataPromptString(userDataProps);
                // Missing settings default to length 256 and alphanumeric. The usage tip is
                // formatted with the length.
                int userDataLength = userDataProps.GetIntProperty("User Data Length", 256);
                bool userDataNumericOnly = userDataProps.GetBoolProperty("User Data Numeric Only", false);
                String userDataUsage = ThisUtils.GetResourceString(userDataNumericOnly ? "USERDATA_NUMERICONLY" : "USERDATA_ALPHANUMERIC", userDataLength);
                bool userDataAllowBlank = userDataProps.GetBoolProperty("User Data Allow Blank", false);

                // A stored "Data" value wins over "User Data Default".
                String userDataValue = userDataProps.GetProperty("Data");
                if (String.IsNullOrEmpty(userDataValue))
                    userDataValue = userDataProps.GetProperty("User Data Default"); // for backward-compatibility with existing User Data elements
                // Example: length 4 and value "12345" give "1234". On a numeric-only row, a value
                // with non-digits is cleared instead.
                if (userDataValue.Length > userDataLength)
                    userDataValue = userDataValue.Substring(0, userDataLength);
                if (userDataNumericOnly && !GeneralUtility.IsStringAllDigits(userDataValue))
                    userDataValue = String.Empty;

                // valued mode
                int totalValueCount = ElementModel.GetUserDataValueList(userDataProps, false).Length;
                if (totalValueCount > 0)
                {
                    comboBox = new ComboBox();
                    if (userDataProps.GetBoolProperty("User Data Value Allow Input", false))
                    {
                        comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                        comboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
                        comboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    }
                    else
                        comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                    comboBox.MaxLength = userDataLength;
                    comboBox.Items.AddRange(ElementModel.GetUserDataValueList(userDataProps, false));

                    inputControl = comboBox;
                }
                else
                {
                    // Cleared so that a row without values gets a new TextBox rather than the
                    // previous row's combo.
                    comboBox = null;
                    inputControl = null;
                }

                Label promptLabel;
                Label requiredLabel;
                Label tipsLabel;
                // Row 0 reuses the designer's controls. If the row needs a combo, the designer
                // text box is removed from column 1 and the combo takes its place.
                if (i == 0)
                {
                    promptLabel = this.promptLabel1;
                    requiredLabel = this.requiredLabel1;
                    tipsLabel = this.tipLabel1;

                    if (inputControl != null)
                    {
                        userDataTableLayoutPanel.Controls.Remove(this.inputTextBox1);
                        userDataTableLayoutPanel.Controls.Add(inputControl, 1, i);
                    }
                    else
                    {
                        this.inputTextBox1.MaxLength = userDataLength;
                        inputControl = this.inputTextBox1;
                    }
                }
                else
                {
                    // setup controls
                    promptLabel = new Label();
                    userDataTableLayoutPanel.Controls.Add(promptLabel, 0, i);
                    promptLabel.Dock = this.promptLabel1.Dock;
                    promptLabel.TextAlign = this.promptLabel1.TextAlign;
                    promptLabel.Margin = this.promptLabel1.Margin;
                    promptLabel.Padding = this.promptLabel1.Padding;
                    promptLabel.Font = this.promptLabel1.Font;

                    if (inputControl == null)
                        inputControl = new TextBox() { TextAlign = this.inputTextBox1.TextAlign, MaxLength = userDataLength };
                    userDataTableLayoutPanel.Controls.Add(inputControl, 1, i);

                    requiredLabel = new Label();
                    userDataTableLayoutPanel.Controls.Add(requiredLabel, 2, i);
                    requiredLabel.Dock = this.requiredLabel1.Dock;
                    requiredLabel.TextAlign = this.requiredLabel1.TextAlign;
                    requiredLabel.Margin = this.requiredLabel1.Margin;
                    requiredLabel.Padding = this.requiredLabel1.Padding;
                    requiredLabel.Text = this.requiredLabel1.Text;
                    requiredLabel.Font = this.requiredLabel1.Font;

                    tipsLabel = new Label();
                    userDataTableLayoutPanel.Controls.Add(tipsLabel, 3, i);
                    tipsLabel.Dock = this.tipLabel1.Dock;
                    tipsLabel.TextAlign = this.tipLabel1.TextAlign;
                    tipsLabel.Margin = this.tipLabel1.Margin;
                    tipsLabel.Padding = this.tipLabel1.Padding;
                    tipsLabel.Font = this.tipLabel1.Font;
                }
                // Every input, whether reused, combo or new, takes its dock, margin, padding and
                // font from inputTextBox1.
                inputControl.Dock = this.inputTextBox1.Dock;
                inputControl.Margin = this.inputTextBox1.Margin;
                inputControl.Padding = this.inputTextBox1.Padding;
                inputControl.Font = this.inputTextBox1.Font;
                inputControl.Text = userDataValue;
                inputControl.Validating += new System.ComponentModel.CancelEventHandler(inputTextBox_Validating);
                inputControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(inputTextBox_KeyPress);
                inputControl.KeyUp += new System.Windows.Forms.KeyEventHandler(inputTextBox_KeyUp);
                // The handlers and GetUIData read settings from index 0 of this group and write
                // the result to every member.
                inputControl.Tag = rowPromptDataList[i];
                // set the text and/or tags
                promptLabel.Text = userDataPrompt + ":";
                // The required marker shows only when the row may not be left blank.
                requiredLabel.Visible = !userDataAllowBlank;
                tipsLabel.Text = userDataUsage;
            }

            // Lays out the panel first, because the height calculation below reads
            // userDataTableLayoutPanel.Height.
            RepositionUserDataPanel();

            // resize the dialog so that the content fits nicely
            const int MIN_WIDTH = 240;
            Screen screen = Screen.FromControl(this);

            // calcuate the non-client height (dialog border + title bar)
            int nonClientHeight = this.Height - this.childPanel.ClientRectangle.Height + 16;
            // calcuate the desired width
            int desiredWidth = screen.WorkingArea.Width - MIN_WIDTH;
            // calculate the desired height, at least to fit the data
            int desiredHeight = userDataTableLayoutPanel.Height + nonClientHeight;

            if (desiredWidth < 720)
                desiredWidth = 720;
            if (desiredWidth > 1500)
                desiredWidth = 1500;
            // make sure other UI elements are visible
            if (desiredHeight > screen.WorkingArea.Height * 3 / 4)
                desiredHeight = screen.WorkingArea.Height * 3 / 4;

            this.Size = new Size(desiredWidth, desiredHeight);
        }

        /// <summary>
        /// Enter moves to the same column one row down, and Shift+Enter one row up. Past the last
        /// row focus goes to the next control in tab order (the buttons); before the first row it
        /// goes to the previous one.
        /// </summary>
        private void inputTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Control control = sender as Control;
                if (control == null || !control.Enabled || !control.Visible)
                    return;

                TableLayoutPanelCellPosition controlPos = userDataTableLayoutPanel.GetPositionFromControl(control);
                int row = controlPos.Row;
                if (e.Shift)
                    row--;
                else
                    row++;

                // Within the grid, focus moves only if that cell holds a control that can take
                // focus.
                if (row >= 0 && row < userDataTableLayoutPanel.RowCount)
                {
                    Control nextControl = userDataTableLayoutPanel.GetControlFromPosition(controlPos.Column, row);
                    if (nextControl != null && nextControl.CanFocus)
                    {
                        nextControl.Focus();
                    }
                }
                else if (row >= userDataTableLayoutPanel.RowCount)
                    SelectNextControl(ActiveControl, true, true, true, true);
                else if (row < 0)
                    SelectNextControl(ActiveControl, false, true, true, true);

                // Marked handled so the key is not processed any further.
                e.Handled = true;
            }
        }

        /// <summary>
        /// On numeric-only rows, keys that IsNumericKeyCharOrShortcutChar rejects are swallowed.
        /// GetUIData still checks the whole text for digits on OK.
        /// </summary>
        private void inputTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            Control textBoxCtrl = sender as Control;
            if (textBoxCtrl == null)
                return;

            List<PropertyList> userDataList = textBoxCtrl.Tag as List<PropertyList>;
            PropertyList userDataProps = userDataList[0];
            bool userDataNumericOnly = userDataProps.GetBoolProperty("User Data Numeric Only", false);
            if (userDataNumericOnly && !GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Only recolors the row red when a required field is empty and never cancels, so focus can
        /// still leave the field. Blank required rows are rejected in GetUIData.
        /// </summary>
        private void inputTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Control textBoxCtrl = sender as Control;
            if (textBoxCtrl == null)
                return;

            List<PropertyList> userDataList = textBoxCtrl.Tag as List<PropertyList>;
            PropertyList userDataProps = userDataList[0];
            bool userDataNumericOnly = userDataProps.GetBoolProperty("User Data Numeric Only", false);
            bool userDataAllowBlank = userDataProps.GetBoolProperty("User Data Allow Blank", false);

            // The row's labels sit in columns 0, 2 and 3 of the same row as the input.
            TableLayoutPanelCellPosition pos = userDataTableLayoutPanel.GetCellPosition(textBoxCtrl);
            Label promptLabel = (userDataTableLayoutPanel.GetControlFromPosition(0, pos.Row) as Label);
            Label requiredLabel = userDataTableLayoutPanel.GetControlFromPosition(2, pos.Row) as Label;
            Label tipsLabel = (userDataTableLayoutPanel.GetControlFromPosition(3, pos.Row) as Label);
            if (!userDataAllowBlank && String.IsNullOrEmpty(textBoxCtrl.Text))
            {
                promptLabel.ForeColor = Color.Red;
                requiredLabel.ForeColor = Color.Red;
                tipsLabel.ForeColor = Color.Red;
            }
            else
            {
                promptLabel.ForeColor = SystemColors.ControlText;
                requiredLabel.ForeColor = SystemColors.ControlText;
                tipsLabel.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// An entry counts as a duplicate if it is the same object or if its prompt, numeric-only,
        /// prompt-from-Orion and length strings all compare equal with ==. The item itself is
        /// always part of the result.
        /// </summary>
        private List<PropertyList> GetDuplicateUserDataItems(PropertyList item, List<PropertyList> list)
        {
            List<PropertyList> duplicatedItems = new List<PropertyList>();
            foreach (PropertyList l in list)
            {
                if (item == l || 
                    (item.GetProperty("User Data Prompt") == l.GetProperty("User Data Prompt") &&
                    item.GetProperty("User Data Numeric Only") == l.GetProperty("User Data Numeric Only") &&
                    item.GetProperty("User Data Prompt from Orion") == l.GetProperty("User Data Prompt from Orion") &&
                    item.GetProperty("User Data Length") == l.GetProperty("User Data Length")))
                    duplicatedItems.Add(l);
            }
            return duplicatedItems;
        }

        /// <summary>
        /// Walks the inputs in column 1 row by row and stops at the first invalid row by throwing.
        /// Rows before it have already had "Data" written.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            Control toFocusControl = null;
            try
            {
                for (int i = 0; i < userDataTableLayoutPanel.RowCount; i++)
                {
                    System.Windows.Forms.Control control = userDataTableLayoutPanel.GetControlFromPosition(1, i);
                    // Tracked so that the failing row's input gets focus in the catch block.
                    toFocusControl = control;
                    List<PropertyList> userDataList = control.Tag as List<PropertyList>;
                    PropertyList userDataProps = userDataList[0];
                    bool userDataNumericOnly = userDataProps.GetBoolProperty("User Data Numeric Only", false);
                    bool userDataAllowBlank = userDataProps.GetBoolProperty("User Data Allow Blank", false);

                    String data = control.Text;
                    // Only numeric rows are trimmed. Example: " 42 " becomes "42". Alphanumeric
                    // text is kept as typed.
                    if (userDataNumericOnly)
                        data = data.Trim();
                    if (!userDataAllowBlank && String.IsNullOrEmpty(data))
                        throw new Exception(ThisUtils.GetResourceString("USERDATA_ERROR_INPUTCANTBLANK"));
                    if (userDataNumericOnly && !GeneralUtility.IsStringAllDigits(data))
                        throw new Exception(ThisUtils.GetResourceString("USERDATA_ERROR_INPUTMUSTBENNUMERIC"));

                    // Every list merged into this row receives the same value.
                    foreach (PropertyList prop in userDataList)
                        prop.SetProperty("Data", data);
                }
            }
            catch (System.Exception ex)
            {
                // With prompt false the failure is silent and only the focus moves.
                if (prompt && !String.IsNullOrWhiteSpace(ex.Message))
                    GeneralUtility.ShowError(this, ex.Message);
                if (toFocusControl != null && toFocusControl.CanFocus)
                    toFocusControl.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Puts the panel at y = 8, using the full client width of childPanel and the sum of the
        /// row heights. Example: three rows of 39 give 117.
        /// </summary>
        private void RepositionUserDataPanel()
        {
            userDataTableLayoutPanel.SuspendLayout();
            int userDataPanelHeight = 0;
            foreach (RowStyle rs in userDataTableLayoutPanel.RowStyles)
                userDataPanelHeight += (int)rs.Height;
            userDataTableLayoutPanel.Location = new System.Drawing.Point(0, 8);
            userDataTableLayoutPanel.Size = new System.Drawing.Size(childPanel.ClientSize.Width, userDataPanelHeight);
            userDataTableLayoutPanel.ResumeLayout(true);
        }

        /// <summary>
        /// DropDownList combos are left out because they accept no typed text.
        /// </summary>
        private bool IsKeyboardInputControl(Control control)
        {
            return (control is TextBox || control is NumericUpDown || control is DateTimePicker ||
                   (control is ComboBox && (control as ComboBox).DropDownStyle != ComboBoxStyle.DropDownList));
        }

        /// <summary>
        /// Searches the control and its children depth-first and returns true at the first
        /// text-capable control.
        /// </summary>
        private bool ExistKeyboardInputControl(Control control)
        {
            if (IsKeyboardInputControl(control))
                return true;

            foreach (Control ctrl in control.Controls)
            {
                if (ExistKeyboardInputControl(ctrl))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Recursively hooks every text-capable control that is not in the exception list, so that
        /// focus updates _lastEnteredControl.
        /// </summary>
        private void AttachEnterEventForControl(Control control, Control[] exceptedControl)
        {
            if (IsKeyboardInputControl(control) && Array.IndexOf(exceptedControl, control) < 0)
                control.Enter += (sender, e) => { this._lastEnteredControl = (Control)sender; };

            foreach (Control childControl in control.Controls)
            {
                AttachEnterEventForControl(childControl, exceptedControl);
            }
        }

        /// <summary>
        /// Passes the stored id and then marks it invalid, so the next open starts a new process.
        /// </summary>
        private void CloseTouchKeyboard()
        {
            GeneralUtility.CloseTouchKeyboard(_keyboardProcessId);
            _keyboardProcessId = -1;
        }

        /// <summary>
        /// True if any process is named "TabTip" or has the stored keyboard id.
        /// </summary>
        private bool IsTouchKeyboardRunning()
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                if (process.ProcessName == "TabTip" || process.Id == _keyboardProcessId)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Any keyboard opened earlier is closed first so only one is open. After opening, focus
        /// returns to the last input control so typing goes there.
        /// </summary>
        private void OpenTouchKeyboard()
        {
            if (_keyboardProcessId != -1)
                CloseTouchKeyboard(); // Close current virtual keyboard to avoid multiple keyboard.

            _keyboardProcessId = GeneralUtility.OpenTouchKeyboard();
            
            if (_lastEnteredControl != null && _lastEnteredControl.CanFocus)
                _lastEnteredControl.Focus();
        }
    }
}
