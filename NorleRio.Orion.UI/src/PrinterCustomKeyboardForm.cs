/*
 * Edits a printer's custom keyboard map: four key sets (regular, shift, alt, shift+alt), each
 * mapping key numbers 1 to 43 to a string, held in one XmlSetting. The map is shown twice: in a
 * grid with rows for key numbers and columns 1 to 4 for the sets, and as a drawn keyboard preview
 * of one set. SetData must supply the printer and connection panel before the form loads. Load
 * then builds the buttons and grid, reads the printer's definition file (falling back to
 * defaults), and snapshots the data to detect unsaved edits at close. Grid edits flow through
 * CellChanged into the settings and back out to the preview. OK validates, saves the file locally
 * and asks the connection panel to upload it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// As an IPropertiesPanel it takes its inputs through SetData, and it reports its outcome only
    /// through DialogResult and the uploaded file: ValidateData always returns true and GetData
    /// returns null.
    /// </summary>
    public class PrinterCustomKeyboardForm : OrionFormBase, IPropertiesPanel
    {
        #region Fields

        //Total Keys on printer - update this whenever key count changes.
        private const int TOTAL_KEYS = 43;

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Set by SetData; Load dereferences it, so SetData has to run before the form is shown.
        /// </summary>
        private PrinterModel _printer = null;
        private IPrinterConnectionPanel _connectionPanel = null;
        /// <summary>
        /// Index i holds the button for key number i+1, which is also grid row i+1; built once by
        /// InitializeKeyboardKeys.
        /// </summary>
        private Button[] _keyButtons = null;

        /// <summary>
        /// Working copy edited by the grid. It has one section per key set named by GetKeySetId,
        /// and each section's property names are key numbers as strings ("1" to "43").
        /// </summary>
        private XmlSetting _customKeySettings = new XmlSetting();

        /// <summary>
        /// True while code itself writes grid cells, so CellChanged does not write those values
        /// back into the settings; callers save and restore it rather than clearing it.
        /// </summary>
        private bool _settingData = false;

        #endregion

        #region Constructor, Dtor, Load

        public PrinterCustomKeyboardForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void PrinterConfigurationCustomKeyboardChildForm_Load(object sender, EventArgs e)
        {
            // The designer title acts as a format string whose {0} receives the printer's display
            // name.
            this.Text = String.Format(this.Text, _printer.DisplayInfoName);
            
            //Resize form - 80% width, 60% height
            Rectangle r = this.Bounds;
            // Height is 60% of the screen height and width is height / 0.8; e.g. a 1080-pixel
            // screen gives height 648 and width 810.
            Rectangle r2 = this.Bounds;
            Screen screen = Screen.FromControl(this);
            r2.Height = (int)(screen.Bounds.Height * .6f);
            r2.Width = (int)(r2.Height / 0.8f);   //.8 => Keyboard width to height ratio
            //Make it centered
            this.Bounds = r2;
            // r keeps the old bounds; shifting by half the size change keeps the centre, e.g. old
            // width 1000 and new width 810 moves Left right by 95.
            this.Left += (r.Width - this.Width) / 2;
            this.Top += (r.Height - this.Height) / 2;

            // Buttons and grid must exist before loading, because SetUIData writes grid cells and
            // UpdateKeyboardPreview loops over _keyButtons.
            InitializeKeyboardKeys();
            InitializeCustomKeyGrid();

            // Shows an error on a bad file and falls back to the default key set.
            LoadCustomKeySetting(_printer.GetCustomKeyboardDefinitionFile(), true, true);

            // Taken after loading, so closing without edits raises no prompt.
            _oldDataSnapshot = SnapshotData(_customKeySettings);
        }

        #endregion

        #region UI Input Events

        private void PrinterConfigurationCustomKeyboardChildForm_Resize(object sender, EventArgs e)
        {
            UpdateCustomKeyGridColumnWidth();
        }

        /// <summary>
        /// Flattened copy of all four key sets as last loaded or uploaded; FormClosing compares
        /// against it.
        /// </summary>
        private string _oldDataSnapshot;

        private void PrinterConfigurationCustomKeyboardChildForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // OK refreshes the snapshot before Close, so only edits that were not uploaded trigger
            // the confirmation.
            if (SnapshotData(_customKeySettings) != _oldDataSnapshot)
            {
                //Data changed
                //Ask user for confirmation
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_CLOSEWARNING"), true, null))
                {
                    //Don't close
                    e.Cancel = true;
                }
            }
        }

        private void disableCustomKeyboardButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.None;
            // The form closes only after confirmation and a successful disable by the connection
            // panel; FormClosing still runs its unsaved-edit check afterwards.
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_DISABLEWARNING", _printer.DisplayInfoName), true, null))
            {
                if (_connectionPanel.EnableCustomKeyboard(_printer, false))
                {
                    DialogResult = DialogResult.None;
                    Close();
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.None;
            // GetUIData warns about empty and duplicate keys and saves the definition file
            // locally; false means the user backed out or saving failed, and the form stays open.
            if (!GetUIData(true))
                return;
            // Upload happens only after the local save; on failure the snapshot is left as it was,
            // so unsaved edits are still detected.
            if (_connectionPanel.UploadCustomKeyboardDefinitionFile(_printer))
            {
                _oldDataSnapshot = SnapshotData(_customKeySettings);
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_UPDATESUCCESS"), null);
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_RESETWARNING"), true, null))
            {
                // Loads the defaults straight into the working settings and repaints the grid and
                // preview.
                LoadDefaultKeySetting(_customKeySettings);
                SetUIData();
            }
        }

        private void loadButton_Click(object sender, EventArgs e)
        {
            // The folder is created so the dialog can open there even on first use.
            FileIOUtility.CreateFolder(Host.CustomKeyboardFolder);
            string filePath = Host.CustomKeyboardFolder;
            string fileFilter = ThisUtils.GetResourceString("CUSTOMKEYBOARD_FILEFILTER");
            filePath = FileIOUtility.OpenFileDialog(this, fileFilter, filePath, null, null);

            if (!String.IsNullOrEmpty(filePath))
            {
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_LOADPRESETWARNING"), true, null))
                {
                    // Passing false for resetToDefaultOnFailure means a bad preset file only shows
                    // the error and leaves the current map untouched.
                    LoadCustomKeySetting(filePath, true, false);
                }
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            FileIOUtility.CreateFolder(Host.CustomKeyboardFolder);
            string filePath = string.Empty;
            string fileFilter = ThisUtils.GetResourceString("CUSTOMKEYBOARD_FILEFILTER");
            // Exports the in-memory map as a preset file; it neither uploads nor updates the
            // snapshot, so closing afterwards can still prompt.
            filePath = FileIOUtility.SaveAsFileDialog(this, fileFilter, Host.CustomKeyboardFolder, filePath, null, null);
            if (!String.IsNullOrEmpty(filePath))
            {
                try
                {
                    // A write failure is reported with the exception text and the form stays open.
                    _customKeySettings.Save(filePath);
                }
                catch (Exception ex)
                {
                    string message = ThisUtils.GetResourceString("CUSTOMKEYBOARD_SAVEPRESETERROR", ex.Message);
                    GeneralUtility.ShowError(this, message, null);
                }
            }
        }

        private void keyButton_GetFocus(object sender, EventArgs e)
        {
            // IndexOf gives -1 for a sender not in the array, so index is 0 there and 1 to 43 (the
            // key number and grid row) otherwise.
            int index = Array.IndexOf(_keyButtons, sender) + 1;
            if (index > 0)
            {
                HighlightCurrentKey(index);
                // While the button holds focus, AfterRowColChange ignores this row change because
                // the grid is not focused.
                keysFlexGrid.Row = index;
            }
        }

        private void keyButton_Click(object sender, EventArgs e)
        {
            // Focus moves to the grid and the editor opens on the cell that keyButton_GetFocus
            // already moved to this key's row.
            keysFlexGrid.Focus();
            keysFlexGrid.StartEditing();
        }

        private void keysFlexGrid_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // The focus check limits this to user navigation; row and column changes made by code
            // while another control has focus leave the preview alone.
            if (keysFlexGrid.Focused && e != null)
            {
                // Row 0 holds captions and column 0 key numbers, neither editable.
                if (e.NewRange.TopRow > 0 && e.NewRange.LeftCol > 0)
                {
                    UpdateKeyboardPreview(e.NewRange.LeftCol, e.NewRange.TopRow);
                    keysFlexGrid.StartEditing();
                }
            }
        }

        private void keysFlexGrid_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (!_settingData)
            {
                string keySetId = GetKeySetId(e.Col);
                // The column picks the set and the row the key; e.g. editing row 5, column 2 sets
                // property "5" of the "shift" set.
                UpdateCustomKey(keySetId, e.Row, keysFlexGrid.Rows[e.Row][e.Col].ToString());
                UpdateKeyboardPreview(e.Col, e.Row);
            }
        }

        private void shiftCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // UpdateKeyboardPreview sets Checked on both boxes during grid navigation; this check
            // ignores those changes and reacts only to the user toggling a box.
            if (shiftCheckBox.Focused || altCheckBox.Focused)
            {
                // E.g. shift checked with alt unchecked selects column 2.
                keysFlexGrid.Col = ShiftAltStatusToColumn(shiftCheckBox.Checked, altCheckBox.Checked);
                UpdateKeyboardPreview(keysFlexGrid.Col, keysFlexGrid.Row);
            }
        }

        private void altCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            shiftCheckBox_CheckedChanged(sender, e);
        }

        #endregion

        #region Helper Functions

        private void InitializeKeyboardKeys()
        {
            // Guards against building a second set of buttons if Load runs again.
            if (_keyButtons != null)
                return;

            keyboardPanel.SuspendLayout();
            int left, top, w, h;
            // Keys sit on a 13-column by 4-row grid. Each slot is panel/13.5 by panel/4.5, the gap
            // is one eighth of a slot (at least 1 pixel) and is taken off the button. E.g. a
            // 675x180 panel gives 44x35 buttons, gaps of 6 and 5, left 15 and top 12.
            int wbtn = (int)(keyboardPanel.Width / 13.5f);
            int hbtn = (int)(keyboardPanel.Height / 4.5f);
            w = wbtn / 8;
            h = hbtn / 8;
            if (w < 1) w = 1;
            if (h < 1) h = 1;
            wbtn -= w;
            hbtn -= h;
            left = (keyboardPanel.Width - (13 * wbtn + 12 * w)) / 2;
            top = (keyboardPanel.Height - (4 * hbtn + 3 * h)) / 2;

            _keyButtons = new Button[TOTAL_KEYS];

            //Add buttons and position them at their intended location
            for (int i = 0; i < TOTAL_KEYS; i++)
            {
                _keyButtons[i] = new Button();
                _keyButtons[i].GotFocus += new EventHandler(keyButton_GetFocus);
                _keyButtons[i].Click += new EventHandler(keyButton_Click);
                _keyButtons[i].Text = string.Empty;
                _keyButtons[i].Enabled = true;
                _keyButtons[i].Name = string.Format("key{0:02}Button", i + 1);
                _keyButtons[i].Size = new Size(wbtn, hbtn);
                // Tab order follows key number, starting just after the panel.
                _keyButtons[i].TabIndex = keyboardPanel.TabIndex + (i + 1);
                _keyButtons[i].TabStop = true;
                _keyButtons[i].Visible = true;
                _keyButtons[i].FlatStyle = FlatStyle.Standard;
                keyboardPanel.Controls.Add(_keyButtons[i]);
            }

            // Backspace fills columns 11 and 12 of the top row: two buttons plus the gap between
            // them.
            backspaceButton.Location = new Point(left + (wbtn + w) * 11, top);
            backspaceButton.Size = new Size(wbtn * 2 + w, hbtn);
            // Shift and Alt fill columns 0 and 1 of the last two rows, which is why those rows'
            // keys start at column 2.
            shiftCheckBox.Location = new Point(left, top + (hbtn + h) * 2);
            shiftCheckBox.Size = new Size(wbtn * 2 + w, hbtn);
            altCheckBox.Location = new Point(left, top + (hbtn + h) * 3);
            altCheckBox.Size = new Size(wbtn * 2 + w, hbtn);
            // Space spans columns 5 to 7 of the bottom row, between keys 36-38 (columns 2-4) and
            // keys 39-43 (columns 8-12).
            spaceButton.Location = new Point(left + (wbtn + w) * 5, top + (hbtn + h) * 3);
            spaceButton.Size = new Size(wbtn * 3 + w * 2, hbtn);

            //First Row (_keyButtons: 1-11)
            for (int i = 0; i < 11; i++)
            {
                _keyButtons[i].Location = new Point(left + (wbtn + w) * i, top);
            }

            //Second Row (_keyButtons: 12-24)
            for (int i = 0; i < 13; i++)
            {
                _keyButtons[i + 11].Location = new Point(left + (wbtn + w) * i, top + (hbtn + h));
            }

            //Third Row (_keyButtons: 25-35)
            for (int i = 0; i < 11; i++)
            {
                _keyButtons[i + 24].Location = new Point(left + (wbtn + w) * (i + 2), top + (hbtn + h) * 2);
            }

            //Bottom Row part 1 (_keyButtons: 36-38) - [Next from Shift button]
            for (int i = 0; i < 3; i++)
            {
                _keyButtons[i + 35].Location = new Point(left + (wbtn + w) * (i + 2), top + (hbtn + h) * 3);
            }

            //Bottom Row part 2 (_keyButtons: 39-43) - [From Space forward]
            for (int i = 0; i < 5; i++)
            {
                _keyButtons[i + 38].Location = new Point(left + (wbtn + w) * (i + 8), top + (hbtn + h) * 3);
            }

            // Positions are absolute, so no layout pass is forced here.
            keyboardPanel.ResumeLayout(false);
        }

        private void InitializeCustomKeyGrid()
        {
            // Raising the flag keeps the cell writes below out of CellChanged; the previous value
            // is restored at the end.
            bool saveSettingData = _settingData;
            _settingData = true;

            // Column 0 holds key numbers and columns 1 to 4 the four key sets; row 0 is the header
            // and rows 1 to 43 the keys.
            keysFlexGrid.Cols.Count = 5;
            keysFlexGrid.Rows.Count = 44;

            keysFlexGrid.Cols[0].AllowEditing = false;
            keysFlexGrid.Cols[0].AllowDragging = false;
            keysFlexGrid.Cols[0].AllowSorting = false;
            keysFlexGrid.Cols[0].AllowResizing = false;
            keysFlexGrid.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            keysFlexGrid.Cols[0].Width = 40;
            charInputBox.ImeMode = System.Windows.Forms.ImeMode.Inherit;
            for (int i = 1; i < keysFlexGrid.Cols.Count; i++)
            {
                keysFlexGrid.Cols[i].AllowEditing = true;
                keysFlexGrid.Cols[i].AllowDragging = false;
                keysFlexGrid.Cols[i].AllowSorting = false;
                keysFlexGrid.Cols[i].AllowResizing = true;
                keysFlexGrid.Cols[i].DataType = typeof(string);
                // One shared TextBox edits every set column, so its MaxLength caps the length of
                // every key string.
                keysFlexGrid.Cols[i].Editor = charInputBox;
                keysFlexGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            }

            keysFlexGrid.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            for (int i = 1; i < keysFlexGrid.Rows.Count; i++)
            {
                // Each row shows its own index, which equals the key number.
                keysFlexGrid.Rows[i][0] = i;
            }

            keysFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            keysFlexGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.None;
            // The host setting decides how many characters a single key may produce.
            charInputBox.MaxLength = Host.Settings.CustomKeyboardMaxChar;
            charInputBox.TextAlign = HorizontalAlignment.Center;
            charInputBox.BorderStyle = BorderStyle.None;
            UpdateCustomKeyGridCaption();
            UpdateCustomKeyGridColumnWidth();
            _settingData = saveSettingData;
        }

        private void UpdateCustomKeyGridCaption()
        {
            // Captions land in row 0; GetUIData reads them back from there to label its duplicate
            // list.
            keysFlexGrid.Cols[0].Caption = ThisUtils.GetResourceString("CUSTOMKEYBOARD_COL_INDEX");
            keysFlexGrid.Cols[1].Caption = ThisUtils.GetResourceString("CUSTOMKEYBOARD_COL_REGULAR");
            keysFlexGrid.Cols[2].Caption = ThisUtils.GetResourceString("CUSTOMKEYBOARD_COL_SHIFT");
            keysFlexGrid.Cols[3].Caption = ThisUtils.GetResourceString("CUSTOMKEYBOARD_COL_ALT");
            keysFlexGrid.Cols[4].Caption = ThisUtils.GetResourceString("CUSTOMKEYBOARD_COL_SHIFTALT");
        }

        private void UpdateCustomKeyGridColumnWidth()
        {
            // Resize can fire before Load has configured the grid, so widths are set only once all
            // five columns exist.
            if (keysFlexGrid.Cols.Count < 5)
                return;

            // The space left after column 0 is split evenly over the four set columns, less 1
            // pixel each; e.g. client width 500 with column 0 at 40 gives 114.
            int width = (keysFlexGrid.ClientSize.Width - keysFlexGrid.Cols[0].WidthDisplay) / (keysFlexGrid.Cols.Count - 1) - 1;
            for (int i = 1; i < keysFlexGrid.Cols.Count; i++)
            {
                keysFlexGrid.Cols[i].Width = width;
            }
        }

        private void ColumnToShiftAltStatus(int col, out bool shiftPresed, out bool altPressed)
        {
            // Inverse of ShiftAltStatusToColumn for columns 1 to 4; any other column reports
            // neither modifier.
            shiftPresed = (col == 2 || col == 4);
            altPressed = (col == 3 || col == 4);
        }

        private int ShiftAltStatusToColumn(bool shiftPresed, bool altPressed)
        {
            int col = 1;
            if (shiftPresed && altPressed)
                col = 4;
            else if (shiftPresed)
                col = 2;
            else if (altPressed)
                col = 3;
            return col;
        }

        /// <summary>
        /// These ids are the section names in the settings file; column 0 or any other column
        /// yields an empty string.
        /// </summary>
        private string GetKeySetId(int col)
        {
            if (col == 1)
                return "default";
            else if (col == 2)
                return "shift";
            else if (col == 3)
                return "alt";
            else if (col == 4)
                return "shift_alt";
            else
                return string.Empty;
        }

        private string GetKeySetId(bool shiftPressed, bool altPressed)
        {
            return GetKeySetId(ShiftAltStatusToColumn(shiftPressed, altPressed));
        }

        private void UpdateKeyboardPreview(int col, int index)
        {
            string keySetId = GetKeySetId(col);
            // Null for a column without a key set, in which case nothing in the preview changes.
            PropertyList keySet = _customKeySettings.GetItem(keySetId);
            if (keySet != null)
            {
                bool shiftPressed, altPressed;
                ColumnToShiftAltStatus(col, out shiftPressed, out altPressed);
                // Syncs the checkboxes with the shown set; shiftCheckBox_CheckedChanged ignores
                // these changes because neither box has focus.
                shiftCheckBox.Checked = shiftPressed;
                altCheckBox.Checked = altPressed;

                string keyString;
                for (int i = 0; i < _keyButtons.Length; i++ )
                {
                    keyString = keySet.GetProperty((i + 1).ToString(), string.Empty);
                    // An unassigned key shows its two-digit number in red, e.g. key 7 shows "07".
                    if (keyString == string.Empty)
                    {
                        _keyButtons[i].ForeColor = Color.Tomato;
                        keyString = (i + 1).ToString("00");
                    }
                    else
                    {
                        _keyButtons[i].ForeColor = this.backspaceButton.ForeColor;  //ChildForm - ForeColor
                        // Button text treats a single & as a mnemonic prefix, so a key of exactly
                        // "&" is doubled to display it literally.
                        if (keyString == "&")
                            keyString = "&&";
                    }
                    _keyButtons[i].Text = keyString;
                }

                HighlightCurrentKey(index);
            }
        }

        private void HighlightCurrentKey(int index)
        {
            for (int i = 0; i < _keyButtons.Length; i++)
            {
                // index is a 1-based key number; 0 or an out-of-range value leaves every button
                // unhighlighted.
                if (i + 1 == index)
                {
                    _keyButtons[i].FlatStyle = FlatStyle.Flat;
                    _keyButtons[i].BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                }
                else
                {
                    _keyButtons[i].FlatStyle = FlatStyle.Standard;
                    _keyButtons[i].BackColor = this.backspaceButton.BackColor;  //ChildForm - BackColor
                }
            }
        }

        #endregion

        #region Data File Functions - Load, Snapshot, Update

        /// <summary>
        /// Reads into a temporary XmlSetting so a bad file cannot damage the working map. A file
        /// missing any of the four sets counts as a failure. A missing file acts like an empty one,
        /// taking defaults only when resetToDefaultOnFailure is set.
        /// </summary>
        private void LoadCustomKeySetting(string file, bool promptError, bool resetToDefaultOnFailure)
        {
            XmlSetting customKeySettings = new XmlSetting();
            int i;
            if (System.IO.File.Exists(file))
            {
                try
                {
                    customKeySettings.Load(file, true);
                    //Replace default setting with printer setting if available
                    for (i = 1; i <= 4; i++)
                    {
                        if (customKeySettings.GetItem(GetKeySetId(i)) == null)
                        {
                            // Thrown only to reach the catch block; the message is never shown.
                            throw new Exception(string.Empty);
                        }
                    }
                }
                catch
                {
                    // Discards whatever was partly loaded before the failure.
                    customKeySettings.Reset();
                    if (promptError)
                    {
                        GeneralUtility.ShowError(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_LOADERROR"), null);
                    }
                    if (!resetToDefaultOnFailure)
                    {
                        // Leaves the current settings and grid as they were.
                        return;
                    }
                }
            }

            // Copies only the four key sets; any other sections in the file are dropped.
            if (customKeySettings.Sections.Count > 0)
            {
                _customKeySettings.Reset();
                for (i = 1; i <= 4; i++)
                {
                    PropertyList keySet = customKeySettings.GetItem(GetKeySetId(i));
                    if (keySet != null)
                        _customKeySettings.AddItem(keySet);
                }
            }
            else if (resetToDefaultOnFailure)
            {
                LoadDefaultKeySetting(_customKeySettings);
            }

            // Guarantees all four sets exist, since SnapshotData, GetUIData and SetUIData call
            // GetProperty on each set without null checks.
            for (i = 1; i <= 4; i++)
            {
                string keySetId = GetKeySetId(i);
                if (_customKeySettings.GetItem(keySetId) == null)
                {
                    _customKeySettings.AddItem(keySetId);
                }
            }

            SetUIData();
        }

        private void LoadDefaultKeySetting(XmlSetting setting)
        {
            // If the defaults file is missing, the sets already in setting are kept; if it fails
            // to parse, everything is cleared and the sets come back empty.
            string fileName = Host.DefaultCustomKeyboardSettingFile;
            if (System.IO.File.Exists(fileName))
            {
                try
                {
                    setting.Load(fileName, true);
                }
                catch
                {
                    setting.Reset();
                }
            }
            for (int i = 1; i <= 4; i++)
            {
                string keySetId = GetKeySetId(i);
                if (setting.GetItem(keySetId) == null)
                {
                    setting.AddItem(keySetId);
                }
            }
        }

        private void UpdateCustomKey(string keySetId, int index, string data)
        {
            PropertyList keySet = _customKeySettings.GetItem(keySetId);
            if (keySet != null)
            {
                // "\0" is the marker SnapshotData uses for an empty key, so a cell holding it is
                // stored as an empty string.
                if (data == "\0")
                    keySet.SetProperty(index.ToString(), string.Empty);
                else
                    keySet.SetProperty(index.ToString(), data);
            }
        }

        /// <summary>
        /// Concatenates all 4 x 43 key strings in column order (regular, shift, alt, shift+alt)
        /// with "\0" for each empty key. Used both to detect changes and to find the first empty
        /// key.
        /// </summary>
        private string SnapshotData(XmlSetting customKeySettings)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 1; i <= 4; i++)
            {
                string keySetId = GetKeySetId(i);
                PropertyList keySet = customKeySettings.GetItem(keySetId);
                for (int j = 1; j <= TOTAL_KEYS; j++)
                {
                    string keyString = keySet.GetProperty(j.ToString(), string.Empty);
                    if (string.IsNullOrEmpty(keyString))
                        keyString = "\0";

                    sb.Append(keyString);
                }
            }
            return sb.ToString();
        }

        #endregion

        #region GetData & SetData

        private bool GetUIData(bool promptError)
        {
            Control errorControl = null;
            try
            {
                int index;
                //Check for empty keys
                //This still allows empty keys if the user chooses to continue
                {
                    string snapshot = SnapshotData(_customKeySettings);
                    // Any "\0" means at least one key in some set is empty.
                    index = snapshot.IndexOf('\0');
                    if (index >= 0)
                    {
                        // Declining moves focus to the grid cell computed below and aborts;
                        // accepting goes on with empty keys allowed.
                        if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_EMPTYWARNING"), true, null))
                        {
                            // E.g. index 45 gives column 45 / 43 + 1 = 2 and row 45 % 43 + 1 = 3.
                            int col = index / TOTAL_KEYS + 1;
                            int key = index % TOTAL_KEYS + 1;
                            this.keysFlexGrid.Focus();
                            this.keysFlexGrid.Row = key;
                            this.keysFlexGrid.Col = col;
                            errorControl = this.keysFlexGrid;
                            // Empty message: the catch block shows no error box but still
                            // refocuses and returns false.
                            throw new Exception(string.Empty);
                        }
                    }
                }

                // Compares each non-empty key with every later key in the same set and appends one
                // entry per matching pair, under the set's column caption. E.g. "a" on keys 3, 9
                // and 20 of the shift set yields three pairs: "Shift: a, a, a".
                StringBuilder dupMap = new StringBuilder();
                int parseCount = 0;
                string keyString;
                for (int i = 1; i <= 4; i++)
                {
                    string keySetId = GetKeySetId(i);
                    PropertyList keySet = _customKeySettings.GetItem(keySetId);
                    parseCount = 0;
                    for (int j = 1; j <= TOTAL_KEYS; j++)
                    {
                        keyString = keySet.GetProperty(j.ToString(), string.Empty);
                        if (!string.IsNullOrEmpty(keyString))
                        {
                            for (int k = j + 1; k <= TOTAL_KEYS; k++)
                            {
                                string keyString2 = keySet.GetProperty(k.ToString(), string.Empty);
                                if (keyString2 == keyString)
                                {
                                    if (parseCount == 0)
                                    {
                                        dupMap.Append(string.Format("{0}: ", this.keysFlexGrid.Rows[0][i]));
                                    }
                                    parseCount++;
                                    dupMap.Append(string.Format("{0}, ", keyString2));
                                }
                            }
                        }
                    }
                    if (parseCount > 0)
                    {
                        // Removes the trailing ", " and ends this set's line.
                        dupMap.Remove(dupMap.Length - 2, 2);
                        dupMap.Append("\n");
                    }
                }
                if (dupMap.Length > 0)
                {
                    // Removes the final newline before the list goes into the warning text.
                    dupMap.Remove(dupMap.Length - 1, 1);
                    if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMKEYBOARD_DUPLICATESWARNING", dupMap.ToString()), true, null))
                    {
                        int col = index / TOTAL_KEYS + 1;
                        int key = index % TOTAL_KEYS + 1;
                        this.keysFlexGrid.Focus();
                        this.keysFlexGrid.Row = key;
                        this.keysFlexGrid.Col = col;
                        errorControl = this.keysFlexGrid;
                        throw new Exception(string.Empty);
                    }
                }

                // Writes the validated map to the printer's local definition file; okButton_Click
                // uploads it afterwards.
                string file = _printer.GetCustomKeyboardDefinitionFile();
                _customKeySettings.Save(file);
            }
            catch (Exception ex)
            {
                // Exceptions with an empty message come from the user declining a prompt and need
                // no error box.
                if (promptError && ex.Message != null && ex.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }
                return false;
            }
            return true;
        }

        private void SetUIData()
        {
            // Nothing to show before any settings are loaded.
            if (_customKeySettings.Sections.Count == 0)
                return;
            // Order matches grid columns 1 to 4.
            string[] keySetIds = new string[4] {GetKeySetId(false, false), GetKeySetId(true, false),
                GetKeySetId(false, true), GetKeySetId(true, true)};
            bool saveSettingData = this._settingData;
            this._settingData = true;

            PropertyList keySet;
            for (int i = 0; i < keySetIds.Length; i++)
            {
                keySet = _customKeySettings.GetItem(keySetIds[i]);
                for (int j = 1; j <= TOTAL_KEYS; j++)
                {
                    // Each set must exist here; LoadCustomKeySetting and LoadDefaultKeySetting
                    // both make sure of that.
                    keysFlexGrid.Rows[j][i + 1] = keySet.GetProperty(j.ToString(), string.Empty);
                }
            }
            // Moves the cursor to key 1 of the regular set; the preview below shows that set.
            keysFlexGrid.Row = 1;
            keysFlexGrid.Col = 1;
            this._settingData = saveSettingData;
            // Runs after the flag is restored; it reads from the settings, not the grid.
            UpdateKeyboardPreview(keysFlexGrid.Col, keysFlexGrid.Row);
        }

        public bool ValidateData(bool promptError)
        {
            // Always succeeds; the real checks run in GetUIData when OK is pressed.
            return true;
        }

        public void SetData(object data)
        {
            // Expects an object[] whose first two elements are the PrinterModel and the
            // IPrinterConnectionPanel; further elements are ignored.
            object[] parameters = data as object[];
            if (parameters == null || parameters.Length < 2)
            {
                throw new ArgumentNullException("Too few parameters.");
            }

            this._printer = parameters[0] as PrinterModel;
            if (_printer == null)
            {
                throw new ArgumentNullException("Invalid Printer object.");
            }

            this._connectionPanel = parameters[1] as IPrinterConnectionPanel;
            if (_connectionPanel == null)
            {
                throw new ArgumentNullException("Invalid Printer Connection Panel object.");
            }
        }

        public object GetData(bool promptError)
        {
            // Always null; the result travels through DialogResult and the uploaded file.
            return null;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.Panel keyboardPanel;
        private System.Windows.Forms.CheckBox altCheckBox;
        private System.Windows.Forms.CheckBox shiftCheckBox;
        private System.Windows.Forms.Button backspaceButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel keyboardTableLayoutPanel;
        private System.Windows.Forms.Label mainLabel;
        private System.Windows.Forms.Label keyboardLabel;
        private C1.Win.C1FlexGrid.C1FlexGrid keysFlexGrid;
        private System.Windows.Forms.Button spaceButton;
        /// <summary>
        /// Sits in the toolbar row but also serves as the in-cell editor for all four key set
        /// columns.
        /// </summary>
        private System.Windows.Forms.TextBox charInputBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button loadButton;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button disableCustomKeyboardButton;

        /// <summary>
        /// Both checkboxes start checked, but the first UpdateKeyboardPreview overwrites them.
        /// cancelButton is the form's CancelButton with DialogResult Cancel, so Escape and Cancel
        /// both close through the FormClosing unsaved-edit check.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterCustomKeyboardForm));
            this.keyboardPanel = new System.Windows.Forms.Panel();
            this.altCheckBox = new System.Windows.Forms.CheckBox();
            this.shiftCheckBox = new System.Windows.Forms.CheckBox();
            this.backspaceButton = new System.Windows.Forms.Button();
            this.spaceButton = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.keyboardTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mainLabel = new System.Windows.Forms.Label();
            this.keyboardLabel = new System.Windows.Forms.Label();
            this.keysFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.disableCustomKeyboardButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.charInputBox = new System.Windows.Forms.TextBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.loadButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.keyboardPanel.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.keyboardTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keysFlexGrid)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // keyboardPanel
            // 
            this.keyboardPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.keyboardPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.keyboardPanel.Controls.Add(this.altCheckBox);
            this.keyboardPanel.Controls.Add(this.shiftCheckBox);
            this.keyboardPanel.Controls.Add(this.backspaceButton);
            this.keyboardPanel.Controls.Add(this.spaceButton);
            resources.ApplyResources(this.keyboardPanel, "keyboardPanel");
            this.keyboardPanel.Name = "keyboardPanel";
            // 
            // altCheckBox
            // 
            resources.ApplyResources(this.altCheckBox, "altCheckBox");
            this.altCheckBox.Checked = true;
            this.altCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.altCheckBox.Name = "altCheckBox";
            this.altCheckBox.UseVisualStyleBackColor = true;
            this.altCheckBox.CheckedChanged += new System.EventHandler(this.altCheckBox_CheckedChanged);
            // 
            // shiftCheckBox
            // 
            resources.ApplyResources(this.shiftCheckBox, "shiftCheckBox");
            this.shiftCheckBox.Checked = true;
            this.shiftCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.shiftCheckBox.Name = "shiftCheckBox";
            this.shiftCheckBox.UseVisualStyleBackColor = true;
            this.shiftCheckBox.CheckedChanged += new System.EventHandler(this.shiftCheckBox_CheckedChanged);
            // 
            // backspaceButton
            // 
            resources.ApplyResources(this.backspaceButton, "backspaceButton");
            this.backspaceButton.Name = "backspaceButton";
            this.backspaceButton.UseVisualStyleBackColor = true;
            // 
            // spaceButton
            // 
            resources.ApplyResources(this.spaceButton, "spaceButton");
            this.spaceButton.Name = "spaceButton";
            this.spaceButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
            this.tableLayoutPanelMain.Controls.Add(this.keyboardTableLayoutPanel, 0, 4);
            this.tableLayoutPanelMain.Controls.Add(this.mainLabel, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.keyboardLabel, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.keysFlexGrid, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 6);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // keyboardTableLayoutPanel
            // 
            resources.ApplyResources(this.keyboardTableLayoutPanel, "keyboardTableLayoutPanel");
            this.keyboardTableLayoutPanel.Controls.Add(this.keyboardPanel, 1, 0);
            this.keyboardTableLayoutPanel.Name = "keyboardTableLayoutPanel";
            // 
            // mainLabel
            // 
            resources.ApplyResources(this.mainLabel, "mainLabel");
            this.mainLabel.Name = "mainLabel";
            // 
            // keyboardLabel
            // 
            resources.ApplyResources(this.keyboardLabel, "keyboardLabel");
            this.keyboardLabel.Name = "keyboardLabel";
            // 
            // keysFlexGrid
            // 
            resources.ApplyResources(this.keysFlexGrid, "keysFlexGrid");
            this.keysFlexGrid.ExtendLastCol = true;
            this.keysFlexGrid.Name = "keysFlexGrid";
            this.keysFlexGrid.Rows.DefaultSize = 20;
            this.keysFlexGrid.StyleInfo = resources.GetString("keysFlexGrid.StyleInfo");
            this.keysFlexGrid.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.keysFlexGrid_AfterRowColChange);
            this.keysFlexGrid.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.keysFlexGrid_CellChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.disableCustomKeyboardButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.okButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cancelButton, 4, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // disableCustomKeyboardButton
            // 
            resources.ApplyResources(this.disableCustomKeyboardButton, "disableCustomKeyboardButton");
            this.disableCustomKeyboardButton.Name = "disableCustomKeyboardButton";
            this.disableCustomKeyboardButton.UseVisualStyleBackColor = true;
            this.disableCustomKeyboardButton.Click += new System.EventHandler(this.disableCustomKeyboardButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.charInputBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.saveButton, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.loadButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.resetButton, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // charInputBox
            // 
            resources.ApplyResources(this.charInputBox, "charInputBox");
            this.charInputBox.Name = "charInputBox";
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.Name = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // loadButton
            // 
            resources.ApplyResources(this.loadButton, "loadButton");
            this.loadButton.Name = "loadButton";
            this.loadButton.UseVisualStyleBackColor = true;
            this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // PrinterCustomKeyboardForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.MinimizeBox = false;
            this.Name = "PrinterCustomKeyboardForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterConfigurationCustomKeyboardChildForm_FormClosing);
            this.Load += new System.EventHandler(this.PrinterConfigurationCustomKeyboardChildForm_Load);
            this.Resize += new System.EventHandler(this.PrinterConfigurationCustomKeyboardChildForm_Resize);
            this.keyboardPanel.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.keyboardTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.keysFlexGrid)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

}
