/*
 * A modal WinForms dialog for editing a dictionary that maps integer keys to strings, shown as a
 * two-column list of key and text. The caller passes a dictionary to SetData, which copies it into
 * _dataList. EditDataUI then shows the dialog, and its Load handler fills the list view from
 * _dataList. While the dialog is open, the list view is the only working copy. Pressing OK
 * rebuilds _dataList from the list rows, and GetData returns that same instance afterwards.
 */
#region Namespaces

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using NorleRio.Orion.Utility;

#endregion

namespace NorleRio.Orion.UI
{
    public class DictEditForm : OrionFormBase, Model.IDataEditorUI
    {
        #region Fields

        private TableLayoutPanel mainTableLayoutPanel;
        private Button cancelButton;
        private Button addButton;
        private Button deleteButton;
        private Button clearAllButton;
        private Button okButton;
        private ListView dictListView;
        private ColumnHeader dictKeyColumnHeader;
        private ColumnHeader dictValueColumnHeader;
        private TableLayoutPanel inputTableLayoutPanel;
        private Label valueLabel;
        private TextBox valueTextBox;
        private NumericUpDown keyNumericUpDown;
        private RadioButton keyRadioButton;
        private RadioButton allOtherKeysRadioButton;
        private GroupBox groupBox1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the data between SetData and GetData; it is rewritten from the list view only when
        /// OK is accepted.
        /// </summary>
        private Dictionary<int, string> _dataList = new Dictionary<int, string>();
        /// <summary>
        /// Caps how many rows AddOrUpdateItem will create; updating an existing key is not affected
        /// by it.
        /// </summary>
        private int _maxKey = 4;
        /// <summary>
        /// The sort column, 1-based, whose sign gives the direction: positive is ascending,
        /// negative descending. It starts as 1, so the key column sorts ascending.
        /// </summary>
        private int _lastClickedColumn = 1;

        #endregion

        #region Constructors

        public DictEditForm()
        {
            InitializeComponent();
        }

        #endregion

        #region UI Event Handlers

        private void DictEditForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            // A range of 0 to int.MaxValue keeps the int cast in addButton_Click from overflowing.
            keyNumericUpDown.Minimum = 0;
            keyNumericUpDown.Maximum = int.MaxValue;
            keyNumericUpDown.Value = 0;

            // Runs after the button texts are set, so the list is filled, sorted and given a
            // selection before the form is shown.
            SetUIData();
        }

        private void keyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            keyNumericUpDown.Visible = keyRadioButton.Checked;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // With "All Other Values" checked, the typed number is ignored and the shared default
            // key is used instead.
            int key = (keyRadioButton.Checked ? (int)keyNumericUpDown.Value : Model.CalcFieldElementModel.DICT_KEY_DEFAULTVALUE);
            string value = valueTextBox.Text;

            AddOrUpdateItem(key, value);
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (dictListView.SelectedIndices.Count == 0)
                return;

            if (GeneralUtility.YesToPrompt(this, "Are you sure you want to delete the selected item(s)?", false))
            {
                // Walks backwards so that removing an item does not shift the indices of the
                // selected items still to be removed.
                for (int i = dictListView.SelectedIndices.Count - 1; i >= 0; --i)
                {
                    dictListView.Items.RemoveAt(dictListView.SelectedIndices[i]);
                }
            }
        }

        private void clearAllButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, "Are you sure you want to clear all input item(s)?", false))
            {
                dictListView.Items.Clear();
            }
        }

        private void dictListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A false result leaves the dialog open with its rows untouched.
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        #endregion

        #region Methods

        private void SetUIData()
        {
            dictListView.Items.Clear();
            foreach (KeyValuePair<int, string> kvp in _dataList)
            {
                AddOrUpdateItem(kvp.Key, kvp.Value);
            }
            // A null event argument reapplies the remembered sort without toggling its direction.
            dictListView_ColumnClick(this, null);

            if (dictListView.Items.Count > 0)
            {
                dictListView.Items[0].Selected = true;
            }
            UpdateControlStatus();
        }

        private void AddOrUpdateItem(int key, string value)
        {
            ListViewItem item = null;
            foreach (ListViewItem lvi in dictListView.Items)
            {
                // Rows are matched by the int key stored in Tag, not by their displayed text.
                if ((int)lvi.Tag == key)
                {
                    item = lvi;
                    break;
                }
            }

            if (item == null)
            {
                // Only new keys count against the limit. With 4 rows present, adding key 7 shows
                // the message and changes nothing, while re-entering key 2 still updates its text.
                if (dictListView.Items.Count >= _maxKey)
                {
                    GeneralUtility.ShowInformation(this, string.Format("Max {0} value pairs are supported for now.", _maxKey));
                    return;
                }

                item = new ListViewItem();
                item.SubItems.Add(value);
                item.Tag = key;
                dictListView.Items.Add(item);
            }
            else
            {
                item.SubItems[1].Text = value;
            }

            // The default key is labelled "(All Other)"; every other key shows its number.
            item.Text = key == Model.CalcFieldElementModel.DICT_KEY_DEFAULTVALUE ? "(All Other)" : key.ToString();
            // Clears the old selection so only the added or updated row ends up selected.
            dictListView.SelectedItems.Clear();
            item.Selected = true;
        }

        private void UpdateControlStatus()
        {
            addButton.Enabled = true;
            deleteButton.Enabled = (dictListView.SelectedItems.Count > 0);
            clearAllButton.Enabled = (dictListView.Items.Count > 0);
        }

        #endregion

        #region Validations

        private bool GetUIData(bool displayError)
        {
            Control errorControl = null;

            try
            {
                // Duplicate keys cannot reach Add here, because AddOrUpdateItem updates an
                // existing row instead of adding a second one.
                _dataList.Clear();
                foreach (ListViewItem lvi in dictListView.Items)
                {
                    _dataList.Add((int)lvi.Tag, lvi.SubItems[1].Text);
                }

                if (_dataList.Count == 0)
                {
                    if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DATALIST_WARNING_NODATA"), false))
                    {
                        errorControl = valueTextBox;
                        // The empty message makes the catch block skip ShowError. It still focuses
                        // the text box and returns false, so the dialog stays open.
                        throw new Exception("");
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }

                if (errorControl != null) errorControl.Focus();
                return false;
            }
        }

        #endregion

        #region IDataEditorUI implementation

        public void SetData(object data)
        {
            _dataList.Clear();
            // A null argument or any other type leaves _dataList empty.
            Dictionary<int, string> dict = data as Dictionary<int, string>;
            if (dict != null)
            {
                foreach (KeyValuePair<int, string> kvp in dict)
                {
                    _dataList.Add(kvp.Key, kvp.Value);
                }
            }
        }

        public object GetData()
        {
            // Returns the live field, so later SetData or OK calls change what the caller holds.
            return _dataList;
        }

        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            // Add/insert new item is not supported yet.
            return false;
        }

        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            // EditDataUI gives true only when the dialog ended through OK. Esc or Cancel end it
            // with DialogResult.Cancel.
            DialogResult result = this.ShowDialog(parent);
            this.Close();

            return (result == DialogResult.OK);
        }

        #endregion

        #region ListViewItem Sorter

        private void dictListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Calculate the column number that was clicked,
            // note that the first column is numbered 1.
            int colToSort = -1;
            if (e != null)
            {
                // Shifting to 1-based numbering lets the sign carry direction, since 0 cannot be
                // negated. For example, with the state at 1, a click on column 0 gives 1 and flips
                // the state to -1 (descending). A click on column 1 then gives 2, ascending.
                colToSort = e.Column + 1;

                // If they clicked the same column twice in a row,
                // change the sort direction, increasing and decreasing
                // indicated by the + and -.
                if ((_lastClickedColumn == colToSort) || (_lastClickedColumn == -colToSort))
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = colToSort;
            }

            // Reached in both cases: a real click and the null call from SetUIData both use the
            // stored column.
            colToSort = Math.Abs(_lastClickedColumn);

            // Check to make sure they clicked a real item.
            if (colToSort >= 1 && colToSort <= dictListView.Columns.Count)
            {
                // Assigning a new sorter makes the ListView re-sort immediately, and the User32Api
                // call then updates the header's sort indicator.
                bool sortIncreasing = (_lastClickedColumn > 0);

                // Create a comparer.
                dictListView.ListViewItemSorter =
                    new DictListItemComparer(colToSort - 1, sortIncreasing);

                // Sort.
                User32Api.SetListViewSortOrder(dictListView, colToSort - 1, sortIncreasing ? SortOrder.Ascending : SortOrder.Descending);
            }
        }
        #endregion

        #region UI Initialization

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.clearAllButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.dictListView = new System.Windows.Forms.ListView();
            this.dictKeyColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.dictValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.inputTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.valueLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.keyRadioButton = new System.Windows.Forms.RadioButton();
            this.allOtherKeysRadioButton = new System.Windows.Forms.RadioButton();
            this.keyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.mainTableLayoutPanel.SuspendLayout();
            this.inputTableLayoutPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 2;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.mainTableLayoutPanel.Controls.Add(this.cancelButton, 1, 4);
            this.mainTableLayoutPanel.Controls.Add(this.addButton, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.deleteButton, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.clearAllButton, 1, 2);
            this.mainTableLayoutPanel.Controls.Add(this.okButton, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.dictListView, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.inputTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.Padding = new System.Windows.Forms.Padding(10);
            this.mainTableLayoutPanel.RowCount = 5;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 124F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(444, 398);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(327, 358);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(104, 28);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // addButton
            // 
            this.addButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.addButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.addButton.Location = new System.Drawing.Point(327, 13);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(104, 28);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "&Add / Update";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.deleteButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.deleteButton.Location = new System.Drawing.Point(327, 137);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(104, 28);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "&Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // clearAllButton
            // 
            this.clearAllButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.clearAllButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.clearAllButton.Location = new System.Drawing.Point(327, 173);
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.Size = new System.Drawing.Size(104, 28);
            this.clearAllButton.TabIndex = 4;
            this.clearAllButton.Text = "&Clear All";
            this.clearAllButton.UseVisualStyleBackColor = true;
            this.clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
            // 
            // okButton
            // 
            this.okButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.okButton.Location = new System.Drawing.Point(208, 358);
            this.okButton.Margin = new System.Windows.Forms.Padding(3, 6, 12, 2);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(104, 28);
            this.okButton.TabIndex = 5;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // dictListView
            // 
            this.dictListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dictKeyColumnHeader,
            this.dictValueColumnHeader});
            this.dictListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dictListView.FullRowSelect = true;
            this.dictListView.GridLines = true;
            this.dictListView.HideSelection = false;
            this.dictListView.Location = new System.Drawing.Point(13, 137);
            this.dictListView.Name = "dictListView";
            this.mainTableLayoutPanel.SetRowSpan(this.dictListView, 3);
            this.dictListView.Size = new System.Drawing.Size(308, 212);
            this.dictListView.TabIndex = 1;
            this.dictListView.UseCompatibleStateImageBehavior = false;
            this.dictListView.View = System.Windows.Forms.View.Details;
            this.dictListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.dictListView_ColumnClick);
            this.dictListView.SelectedIndexChanged += new System.EventHandler(this.dictListView_SelectedIndexChanged);
            // 
            // dictKeyColumnHeader
            // 
            this.dictKeyColumnHeader.Text = "Calculated Value";
            this.dictKeyColumnHeader.Width = 129;
            // 
            // dictValueColumnHeader
            // 
            this.dictValueColumnHeader.Text = "Print String";
            this.dictValueColumnHeader.Width = 160;
            // 
            // inputTableLayoutPanel
            // 
            this.inputTableLayoutPanel.ColumnCount = 2;
            this.inputTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            this.inputTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.inputTableLayoutPanel.Controls.Add(this.valueTextBox, 1, 1);
            this.inputTableLayoutPanel.Controls.Add(this.valueLabel, 0, 1);
            this.inputTableLayoutPanel.Controls.Add(this.groupBox1, 0, 0);
            this.inputTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            this.inputTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.inputTableLayoutPanel.Name = "inputTableLayoutPanel";
            this.inputTableLayoutPanel.RowCount = 2;
            this.inputTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.inputTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.inputTableLayoutPanel.Size = new System.Drawing.Size(314, 124);
            this.inputTableLayoutPanel.TabIndex = 0;
            // 
            // valueTextBox
            // 
            this.valueTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valueTextBox.Location = new System.Drawing.Point(136, 91);
            this.valueTextBox.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.valueTextBox.MaxLength = 512;
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(175, 21);
            this.valueTextBox.TabIndex = 2;
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new System.Drawing.Point(3, 96);
            this.valueLabel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(64, 13);
            this.valueLabel.TabIndex = 1;
            this.valueLabel.Text = "Print String:";
            // 
            // groupBox1
            // 
            this.inputTableLayoutPanel.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.keyRadioButton);
            this.groupBox1.Controls.Add(this.allOtherKeysRadioButton);
            this.groupBox1.Controls.Add(this.keyNumericUpDown);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(308, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Calculated Value";
            // 
            // keyRadioButton
            // 
            this.keyRadioButton.AutoSize = true;
            this.keyRadioButton.Checked = true;
            this.keyRadioButton.Location = new System.Drawing.Point(16, 23);
            this.keyRadioButton.Name = "keyRadioButton";
            this.keyRadioButton.Size = new System.Drawing.Size(94, 17);
            this.keyRadioButton.TabIndex = 0;
            this.keyRadioButton.TabStop = true;
            this.keyRadioButton.Text = "Specific &Value:";
            this.keyRadioButton.UseVisualStyleBackColor = true;
            this.keyRadioButton.CheckedChanged += new System.EventHandler(this.keyRadioButton_CheckedChanged);
            // 
            // allOtherKeysRadioButton
            // 
            this.allOtherKeysRadioButton.AutoSize = true;
            this.allOtherKeysRadioButton.Location = new System.Drawing.Point(16, 51);
            this.allOtherKeysRadioButton.Name = "allOtherKeysRadioButton";
            this.allOtherKeysRadioButton.Size = new System.Drawing.Size(101, 17);
            this.allOtherKeysRadioButton.TabIndex = 2;
            this.allOtherKeysRadioButton.TabStop = true;
            this.allOtherKeysRadioButton.Text = "All &Other Values";
            this.allOtherKeysRadioButton.UseVisualStyleBackColor = true;
            this.allOtherKeysRadioButton.CheckedChanged += new System.EventHandler(this.keyRadioButton_CheckedChanged);
            // 
            // keyNumericUpDown
            // 
            this.keyNumericUpDown.Location = new System.Drawing.Point(132, 22);
            this.keyNumericUpDown.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.keyNumericUpDown.Name = "keyNumericUpDown";
            this.keyNumericUpDown.Size = new System.Drawing.Size(98, 21);
            this.keyNumericUpDown.TabIndex = 1;
            // 
            // DictEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(444, 398);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DictEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dictionary Editor - CalcField";
            this.Load += new System.EventHandler(this.DictEditForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.inputTableLayoutPanel.ResumeLayout(false);
            this.inputTableLayoutPanel.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region ListViewItem Sorter class

        // Implements the manual sorting of items by columns.
        internal class DictListItemComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Zero-based column index: 0 compares keys and 1 compares text. Any other value makes
            /// every pair compare equal.
            /// </summary>
            private int col;
            private bool _increasing;

            public DictListItemComparer()
            {
                col = 0;
                _increasing = true;
            }

            public DictListItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }

            public int Compare(object x, object y)
            {
                // Null items count as equal rather than raising an error.
                if (x == null || y == null)
                    return 0;

                ListViewItem item1 = x as ListViewItem;
                ListViewItem item2 = y as ListViewItem;
                int result = 0;

                if (col == 0)
                {
                    // Compares the int keys numerically, not the displayed labels, so 10 sorts
                    // after 9 and "(All Other)" sorts by its key value.
                    result = ((int)item1.Tag).CompareTo((int)item2.Tag);
                }
                else if (col == 1)
                {
                    // string.CompareTo is culture-sensitive, so the order of the text column
                    // follows the current culture.
                    result = item1.SubItems[1].Text.CompareTo(item2.SubItems[1].Text);
                }

                // Descending order is produced by negating the ascending result.
                if (!_increasing)
                    result = -result;

                return result;
            }
        }
        #endregion
    }
}
