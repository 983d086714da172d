/*
 * Shows a dialog for editing a list of unique strings that can be typed, imported from a text
 * file, deleted, moved and sorted. SetData unpacks an object array into fields, and Load copies
 * those fields into the list box, which is the working copy while the dialog is open. Every
 * handler that edits the list box or changes the selection ends with UpdateControlStatus, which
 * refreshes the button states and the count label. OK copies the list box back into _dataList, and
 * GetData returns it. SetData must be called before EditDataUI, because Load reads the fields.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class DataListEditForm : OrionFormBase, IDataEditorUI
    {
        /// <summary>
        /// Holds the list given to SetData and, after OK, the edited list that GetData returns.
        /// </summary>
        List<string> _dataList = new List<string>();
        Boolean _allowManualInput = false;
        /// <summary>
        /// Value length limit; 0 or less gives the text box a 1024-character limit.
        /// </summary>
        Int32 _dataLength = 0;
        Boolean _numericOnly = false;
        /// <summary>
        /// Maximum number of entries; Load replaces it with the host setting.
        /// </summary>
        Int32 _maxLines = 1000;
        /// <summary>
        /// Last imported path, reused as the starting file in the next open dialog.
        /// </summary>
        String _importFileName = String.Empty;
        /// <summary>
        /// Designer text of the count label, used as a format string with the item count and the
        /// maximum.
        /// </summary>
        String _valueCountFormat;

        public DataListEditForm() {
            InitializeComponent();
        }

        #region Form Event

        /// <summary>
        /// _maxLines and _valueCountFormat must be set before SetUIData, because
        /// UpdateControlStatus uses both for the Add button and the label.
        /// </summary>
        private void DataListEditForm_Load(object sender, EventArgs e) {
            _maxLines = Host.Settings.MaxUserDataLines;
            _valueCountFormat = valueAddedLabel.Text;
            GeneralUtility.UpdateBackColorAndFontAsParent(this, Host.MainWindow, 0.9f);

            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            SetUIData();
            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("DATALIST_WARNING_TABLETOPMODEONLY"));
        }

        private void dataTextBox_TextChanged(object sender, EventArgs e) {
            UpdateControlStatus();
        }

        private void dataTextBox_KeyPress(object sender, KeyPressEventArgs e) {
            // In numeric-only mode, keys that fail the utility check are dropped before they reach
            // the text box.
            if (_numericOnly && !GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar)) {
                e.Handled = true;
            }
        }

        private void addButton_Click(object sender, EventArgs e) {
            String txtData = this.dataTextBox.Text;
            // Trimming here matches UpdateControlStatus, so the stored value is the same one the
            // Add button was enabled for.
            if (_numericOnly) txtData = txtData.Trim();
            if (dataListBox.Items.IndexOf(txtData) >= 0) {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("DATALIST_WARNING_VALUEADDED", txtData));
                return;
            }

            // Inserts after the first selected item; with no selection SelectedIndex is -1, so the
            // value goes to index 0.
            dataListBox.Items.Insert(dataListBox.SelectedIndex+1, txtData);
            dataListBox.SelectedItems.Clear();
            dataListBox.SelectedItem = txtData;
            dataTextBox.SelectAll();
            UpdateControlStatus();
        }

        private void deleteButton_Click(object sender, EventArgs e) {

            // Finds the span of the selection to choose what gets selected after deletion. For
            // items 0..4 with 1 and 3 selected, item 4 is chosen; with 3 and 4 selected, item 2.
            Int32 minIndex = Int32.MaxValue;
            Int32 maxIndex = Int32.MinValue;
            foreach (Object item in dataListBox.SelectedIndices) {
                Int32 index = (Int32)item;
                if ( minIndex > index ) minIndex = index;
                if ( maxIndex < index ) maxIndex = index;
            }
            Object nextSelectItem = null;
            if (maxIndex < dataListBox.Items.Count - 1)
                nextSelectItem = dataListBox.Items[maxIndex+1];
            else if (minIndex > 0)
                nextSelectItem = dataListBox.Items[minIndex-1];

            // The indices are copied and sorted because the live collection changes while items
            // are removed.
            int[] indices = new int[dataListBox.SelectedIndices.Count];
            dataListBox.SelectedIndices.CopyTo(indices, 0);
            Array.Sort(indices);

            dataListBox.BeginUpdate();
            dataListBox.SelectedItems.Clear();
            // The next item is selected by object before any removal, so later index shifts do not
            // affect it.
            dataListBox.SelectedItem = nextSelectItem;
            // Removing from the highest index down keeps each lower index valid.
            for ( Int32 i=indices.Length-1; i>=0; i-- ) {
                dataListBox.Items.RemoveAt(indices[i]);
            }
            dataListBox.EndUpdate();
            UpdateControlStatus();
        }

        private void clearAllButton_Click(object sender, EventArgs e) {
            dataListBox.Items.Clear();
            UpdateControlStatus();
        }

        private void importButton_Click(object sender, EventArgs e) {
            String filter = ThisUtils.GetResourceString("DBCONN_TEXT_DBFILTER");
            String title = ThisUtils.GetResourceString("DATALIST_TITLE_IMPORT");
            String fileName = FileIOUtility.OpenFileDialog(this, filter, _importFileName, null, title);
            // A null or empty name means the dialog was cancelled, and nothing changes.
            if (!String.IsNullOrEmpty(fileName)) {
                _importFileName = fileName;
                dataListBox.BeginUpdate();
                try {
                    String data;
                    Int32 notNumericCount = 0;
                    Int32 duplicateCount = 0;
                    StringBuilder messageBuilder = new StringBuilder();

                    using (StreamReader sr = File.OpenText(fileName)) {
                        while ((data = sr.ReadLine()) != null) {
                            // Blank lines are skipped without being counted in any warning.
                            if (data.Trim().Length == 0) continue;
                            if (_numericOnly) {
                                data = data.Trim();
                                if (!GeneralUtility.IsStringAllDigits(data)) {
                                    notNumericCount++;
                                    continue;
                                }
                            }
                            data = GeneralUtility.Left(data, _dataLength);
                            if (dataListBox.Items.IndexOf(data) < 0) {
                                // Reading stops at the first new value that would exceed the
                                // limit, so lines after it are not counted as duplicates or
                                // non-numeric.
                                if (dataListBox.Items.Count >= _maxLines) {
                                    messageBuilder.Append(ThisUtils.GetResourceString("DATALIST_WARNING_MAXLINES", _maxLines));
                                    messageBuilder.Append("\n");
                                    break;
                                }
                                else {
                                    dataListBox.Items.Add(data);
                                }
                            }
                            else {
                                duplicateCount ++;
                            }
                        }
                        sr.Close();
                    }

                    // All skip counts are joined into one warning after reading ends.
                    if (notNumericCount > 0) {
                        messageBuilder.Append(ThisUtils.GetResourceString("DATALIST_WARNING_NONNUMERICSKIP", notNumericCount));
                        messageBuilder.Append("\n");
                    }
                    if (duplicateCount > 0) {
                        messageBuilder.Append(ThisUtils.GetResourceString("DATALIST_WARNING_DUPLICATESKIP", duplicateCount));
                        messageBuilder.Append("\n");
                    }
                    if (messageBuilder.Length > 0) {
                        GeneralUtility.ShowWarning(this, messageBuilder.ToString());
                    }
                } catch (Exception ex) {
                    // Items added before a read error stay in the list.
                    GeneralUtility.ShowError(this, ex.Message);
                }
                finally {
                    dataListBox.EndUpdate();
                }
                UpdateControlStatus();
            }
        }

        private void sortAscButton_Click(object sender, EventArgs e) {
            SortList(true);
        }

        private void sortDesButton_Click(object sender, EventArgs e) {
            SortList(false);
        }

        private void moveUpButton_Click(object sender, EventArgs e) {
            MoveUpDown(true);
        }

        private void moveDownButton_Click(object sender, EventArgs e) {
            MoveUpDown(false);
        }

        private void dataListBox_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e) {
            // The dialog closes only when GetUIData accepts the list; otherwise it stays open.
            if ( GetUIData(true) ) {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion

        #region UI Logic

        private void SetUIData() {
            dataListBox.Items.Clear();
            dataListBox.Items.AddRange(_dataList.ToArray());
            // The first item is selected so that Delete is enabled at once.
            if (dataListBox.Items.Count > 0) dataListBox.SelectedIndex = 0;
            allowInputCheckBox.Checked = _allowManualInput;
            if (_dataLength > 0)
                this.dataTextBox.MaxLength = _dataLength;
            else
                this.dataTextBox.MaxLength = 1024;

            UpdateControlStatus();
        }

        /// <summary>
        /// Recomputes every button state and the count label from the text box and the list box.
        /// </summary>
        private void UpdateControlStatus() {
            String txtData = this.dataTextBox.Text;
            if (_numericOnly) txtData = txtData.Trim();

            Int32 minIndex = Int32.MaxValue;
            Int32 maxIndex = Int32.MinValue;
            foreach(Int32 index in dataListBox.SelectedIndices) {
                if ( minIndex > index ) minIndex = index;
                if ( maxIndex < index ) maxIndex = index;
            }
            // The selection is contiguous when its span equals its count: 2,3,4 gives 4-2+1=3, but
            // 2 and 4 gives 3, not 2. With nothing selected, default unchecked arithmetic wraps
            // the span to 2, which is not 0, so both move buttons stay disabled.
            bool isSelectContinous = maxIndex - minIndex + 1 == dataListBox.SelectedIndices.Count;

            Boolean isLeftValueAddable = !String.IsNullOrEmpty(txtData.Trim()) && 
                                         dataListBox.Items.IndexOf(txtData) < 0;
            // Add needs non-blank text that is not already listed and room below _maxLines.
            addButton.Enabled = isLeftValueAddable && dataListBox.Items.Count < _maxLines;
            deleteButton.Enabled = dataListBox.SelectedIndex >= 0;
            clearAllButton.Enabled = dataListBox.Items.Count > 0;
            moveUpButton.Enabled = isSelectContinous && minIndex > 0;
            moveDownButton.Enabled = isSelectContinous && maxIndex < dataListBox.Items.Count - 1;
            sortAscButton.Enabled = dataListBox.Items.Count > 1;
            valueAddedLabel.Text = String.Format(_valueCountFormat, dataListBox.Items.Count, _maxLines);
        }

        /// <summary>
        /// The list is copied back first. An empty list asks for confirmation, and declining throws
        /// an exception with an empty message: the catch then shows no error, focuses the text box
        /// and returns false.
        /// </summary>
        private Boolean GetUIData(Boolean displayError) {
            Control errorControl = null;
            try {
                _dataList.Clear();
                foreach (String item in dataListBox.Items) {
                    _dataList.Add(item);
                }
                if (_dataList.Count == 0) {
                    if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DATALIST_WARNING_NODATA"), false)) {
                        errorControl = dataTextBox;
                        throw new Exception("");
                    }
                }
                // The check box is read only on success, so a declined empty list leaves the flag
                // unchanged.
                _allowManualInput = allowInputCheckBox.Checked;

                return true;
            }
            catch (Exception ex) {
                if (!String.IsNullOrEmpty(ex.Message)) {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                if (errorControl != null) errorControl.Focus();
                return false;
            }
        }

        /// <summary>
        /// Sorting uses culture-aware string comparison, and descending order negates it; numbers
        /// sort as text, so "10" comes before "9".
        /// </summary>
        private void SortList(Boolean ascending) {
            List<string> strList = new List<string>();
            foreach (String item in dataListBox.Items) {
                strList.Add(item);
            }
            if (ascending) strList.Sort();
            else strList.Sort(delegate(string a, string b) { return -(a.CompareTo(b)); });
            dataListBox.BeginUpdate();
            dataListBox.Items.Clear();
            dataListBox.Items.AddRange(strList.ToArray());
            dataListBox.EndUpdate();
        }

        /// <summary>
        /// The block is not moved as a whole. The single neighbour is moved to its other side
        /// instead: with 2..4 selected, moving up takes item 1 out and puts it back at index 4.
        /// </summary>
        private void MoveUpDown(Boolean up) {
            Int32 minIndex = Int32.MaxValue;
            Int32 maxIndex = Int32.MinValue;
            foreach (Int32 index in dataListBox.SelectedIndices) {
                if (minIndex > index) minIndex = index;
                if (maxIndex < index) maxIndex = index;
            }
            if (maxIndex - minIndex + 1 == dataListBox.SelectedIndices.Count && (up ? minIndex > 0 : maxIndex < dataListBox.Items.Count - 1)) {
                Int32 fromIndex = up ? minIndex - 1 : maxIndex + 1;
                Int32 toIndex = up ? maxIndex : minIndex;
                dataListBox.BeginUpdate();
                String item = dataListBox.Items[fromIndex].ToString();
                dataListBox.Items.RemoveAt(fromIndex);
                dataListBox.Items.Insert(toIndex, item);
                dataListBox.EndUpdate();
                UpdateControlStatus();
            }
        }

        #endregion

        #region IDataEditorUI Members

        /// <summary>
        /// Expects an Object[]: [0] an IList&lt;String&gt; or null, [1] a Boolean, [2] an Int32 and
        /// [3] a Boolean. Any trailing elements can be left out, and _numericOnly keeps its earlier
        /// value when [3] is missing.
        /// </summary>
        public void SetData(Object data) {
            _dataList.Clear();
            _allowManualInput = false;
            _dataLength = 0;
            
            Object[] dataArray = data as Object[];
            _dataList.Clear();
            if (dataArray[0] != null) {
                _dataList.AddRange(dataArray[0] as IList<String>);
            }
            if (dataArray.Length > 1) _allowManualInput = (Boolean)dataArray[1];
            if (dataArray.Length > 2) _dataLength = (Int32)dataArray[2];
            if (dataArray.Length > 3) _numericOnly = (Boolean)dataArray[3];
        }

        /// <summary>
        /// Returns the field list itself with the manual-input flag; the length and numeric
        /// settings are not returned.
        /// </summary>
        public Object GetData() {
            return new Object[] { _dataList, _allowManualInput };
        }

        /// <summary>
        /// Shows nothing and always returns false.
        /// </summary>
        public Boolean AddDataUI(IWin32Window parent, params Object[] args) {
            return false;
        }

        public Boolean EditDataUI(IWin32Window parent, params Object[] args) {
            // Showing the dialog raises Load, which fills the controls from the fields set by
            // SetData.
            DialogResult result = this.ShowDialog(parent);
            this.Close();
            return result == DialogResult.OK;
        }
        #endregion
    }

}
