/*
 * Lets the user choose a key column and a set of editable columns for a data source, and writes
 * both back to the DataSourceModel when OK is pressed. Initialize must be called before the form
 * loads, because Load reads the model straight away. Load fills a checklist with columns of types
 * I, N, S or D and a key combo box with types I, N or S, then keeps the key checked. On OK,
 * GetUIData checks that a key is chosen, puts the key first in the editable list and stores both.
 * On any failure it shows the message and leaves the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public class DBEditDataOptionsForm : OrionFormBase
    {
        private System.Windows.Forms.Label keyColumnLabel;
        private System.Windows.Forms.ComboBox keyColumnComboBox;
        private System.Windows.Forms.ListView dataColumnsListView;
        private System.Windows.Forms.Label editableColumnsLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button checkAllButton;
        private System.Windows.Forms.Button checkNoneButton;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBEditDataOptionsForm));
            this.keyColumnLabel = new System.Windows.Forms.Label();
            this.keyColumnComboBox = new System.Windows.Forms.ComboBox();
            this.dataColumnsListView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.editableColumnsLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.checkNoneButton = new System.Windows.Forms.Button();
            this.checkAllButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // keyColumnLabel
            // 
            resources.ApplyResources(this.keyColumnLabel, "keyColumnLabel");
            this.keyColumnLabel.Name = "keyColumnLabel";
            // 
            // keyColumnComboBox
            // 
            resources.ApplyResources(this.keyColumnComboBox, "keyColumnComboBox");
            this.keyColumnComboBox.DropDownHeight = 150;
            this.keyColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.keyColumnComboBox.FormattingEnabled = true;
            this.keyColumnComboBox.Name = "keyColumnComboBox";
            this.keyColumnComboBox.SelectedIndexChanged += new System.EventHandler(this.keyColumnComboBox_SelectedIndexChanged);
            // 
            // dataColumnsListView
            // 
            this.dataColumnsListView.CheckBoxes = true;
            this.dataColumnsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader});
            resources.ApplyResources(this.dataColumnsListView, "dataColumnsListView");
            this.dataColumnsListView.FullRowSelect = true;
            this.dataColumnsListView.Name = "dataColumnsListView";
            this.dataColumnsListView.UseCompatibleStateImageBehavior = false;
            this.dataColumnsListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, "nameColumnHeader");
            // 
            // editableColumnsLabel
            // 
            resources.ApplyResources(this.editableColumnsLabel, "editableColumnsLabel");
            this.editableColumnsLabel.Name = "editableColumnsLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.keyColumnLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.keyColumnComboBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.editableColumnsLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.dataColumnsListView, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonTableLayoutPanel, 0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.checkNoneButton, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.checkAllButton, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 3, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 4, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // checkNoneButton
            // 
            resources.ApplyResources(this.checkNoneButton, "checkNoneButton");
            this.checkNoneButton.Name = "checkNoneButton";
            this.checkNoneButton.UseVisualStyleBackColor = true;
            this.checkNoneButton.Click += new System.EventHandler(this.checkNoneButton_Click);
            // 
            // checkAllButton
            // 
            resources.ApplyResources(this.checkAllButton, "checkAllButton");
            this.checkAllButton.Name = "checkAllButton";
            this.checkAllButton.UseVisualStyleBackColor = true;
            this.checkAllButton.Click += new System.EventHandler(this.checkAllButton_Click);
            // 
            // DBEditDataOptionsForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBEditDataOptionsForm";
            this.Load += new System.EventHandler(this.DBEditDataOptionsForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Model this dialog edits; Load reads its column info, key and editable columns, and OK
        /// writes the result back into it.
        /// </summary>
        private DataSourceModel _dataSource = null;


        public DBEditDataOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Provides for dependency injection (constructor injection doesn't work for Form designer)
        /// <param name="dataSource">data source</param>
        /// </summary>
        public void Initialize(DataSourceModel dataSource)
        {
            _dataSource = dataSource;
        }

        private void DBEditDataOptionsForm_Load(object sender, EventArgs e)
        {
            UpdateUIData();
        }

        /// <summary>
        /// Turns the selection into a string, empty when nothing is selected, so SetKeyColumn can
        /// also check the key in the editable list.
        /// </summary>
        private void keyColumnComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string keyColumn = string.Empty;

            if (keyColumnComboBox.SelectedItem != null)
                keyColumn = keyColumnComboBox.SelectedItem.ToString();

            SetKeyColumn(keyColumn);
        }


        private void checkAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in dataColumnsListView.Items)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// Unchecks every column except the one whose text exactly matches the current key,
        /// case-sensitively, so the key stays checked.
        /// </summary>
        private void checkNoneButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in dataColumnsListView.Items)
            {
                if (item.Text == keyColumnComboBox.Text)
                    item.Checked = true;
                else
                    item.Checked = false;
            }

        }

        /// <summary>
        /// Closes with OK only when GetUIData validated and stored the choices; otherwise the form
        /// stays open after showing the error.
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
        /// Returns true after storing key and editable columns. Every failure ends in the catch,
        /// which shows the message only when prompt is true and the message is non-empty, then
        /// returns false.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            Control invalidControl = null;
            try
            {
                string keyColumn = keyColumnComboBox.Text;
                IList<string> editables = GetDataSourceEditableColumns();
                // With DropDownList style the text is empty when nothing is selected, so a missing
                // key fails either check.
                if (keyColumnComboBox.SelectedItem == null ||
                    string.IsNullOrEmpty(keyColumn))
                {
                    invalidControl = keyColumnComboBox;
                    throw new Exception(ThisUtils.GetResourceString("DBEDITDATA_ERROR_SELECTKEYCOLUMN"));
                }

                //Ensure keyColumn is not part of the editable columns, then add it into the first place
                //of the list
                if (editables.IndexOf(keyColumn) >= 0)
                {
                    editables.Remove(keyColumn);
                }
                // Example: with Name, Id and Qty checked and key Id, the list becomes Id, Name,
                // Qty. With only Name checked and key Id, it becomes Id, Name. IndexOf matches
                // case-sensitively.
                editables.Insert(0, keyColumn);


                //Persist data to the data source
                _dataSource.KeyColumn = keyColumn;
                _dataSource.EditableColumns = editables.ToArray();
                return true;
            }
            catch (Exception ex)
            {
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                return false;
            }
        }

        private void UpdateUIData()
        {
            //Get source columns from data source
            XmlSetting columns = _dataSource.GetColumnsInfo(true);

            // The checklist is filled before the combo box because selecting the key raises
            // SelectedIndexChanged, which checks that key in the list.
            LoadDataSourceEditableColumns(columns, _dataSource.EditableColumns);
            LoadDataSourceColumns(columns, _dataSource.KeyColumn);


            // Called directly so the key gets checked even when loading the combo box raised no
            // change event.
            keyColumnComboBox_SelectedIndexChanged(this, null);
        }

        #region UI Updating

        /// <summary>
        /// A key already shown in the combo box takes precedence over selectedColumn, so reloading
        /// keeps the user's pick. Sections without an Id are skipped.
        /// </summary>
        private void LoadDataSourceColumns(XmlSetting columnsInfo, string selectedColumn)
        {
            string keyColumn = keyColumnComboBox.Text.Trim();
            if (string.IsNullOrEmpty(keyColumn)) keyColumn = selectedColumn;

            keyColumnComboBox.Items.Clear();
            if (columnsInfo != null)
            {
                foreach (PropertyList list in columnsInfo.Sections)
                {
                    if (!string.IsNullOrEmpty(list.Id))
                    {
                        string oriontype = list.GetProperty("oriontype", string.Empty);
                        if (oriontype == "I" ||
                            oriontype == "N" ||
                            oriontype == "S")
                        {
                            keyColumnComboBox.Items.Add(list.Id);
                        }
                    }
                }
                // Selects the remembered key by value among the rebuilt items; a change of
                // selection raises SelectedIndexChanged.
                keyColumnComboBox.SelectedItem = keyColumn;
            }
        }

        /// <summary>
        /// A column starts checked when its Id matches an entry of editableColumns, ignoring case.
        /// When editableColumns is null or empty, every listed column starts checked.
        /// </summary>
        private void LoadDataSourceEditableColumns(
            XmlSetting columnsInfo,
            string[] editableColumns)
        {
            dataColumnsListView.Items.Clear();
            if (columnsInfo != null)
            {
                foreach (PropertyList list in columnsInfo.Sections)
                {
                    if (!string.IsNullOrEmpty(list.Id))
                    {
                        string oriontype = list.GetProperty("oriontype", string.Empty);
                        if (oriontype == "I" ||
                            oriontype == "N" ||
                            oriontype == "S" ||
                            oriontype == "D")
                        {
                            ListViewItem itm = dataColumnsListView.Items.Add(list.Id);
                            if (editableColumns != null && editableColumns.Length > 0)
                            {
                                foreach (string column in editableColumns)
                                {
                                    if (column.Equals(list.Id, StringComparison.OrdinalIgnoreCase))
                                    {
                                        itm.Checked = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                itm.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list of checked names in list order, which GetUIData then reorders.
        /// </summary>
        private IList<string> GetDataSourceEditableColumns()
        {
            List<string> ret = new List<string>();
            foreach (ListViewItem itm in dataColumnsListView.CheckedItems)
            {
                ret.Add(itm.Text);
            }

            return ret;
        }

        //Check the key column in editable column list, so it also appears there
        private void SetKeyColumn(string keyColumn)
        {
            // Blank or whitespace keys change nothing. Otherwise the first item matching ignoring
            // case is checked, and nothing is ever unchecked here.
            if (!string.IsNullOrWhiteSpace(keyColumn))
            {
                foreach (ListViewItem itm in dataColumnsListView.Items)
                {
                    if (keyColumn.Equals(itm.Text, StringComparison.OrdinalIgnoreCase))
                    {
                        itm.Checked = true;
                        break;
                    }
                }
            }
        }
        #endregion

        #region Refresh Utility Methods
        private void RefreshTableColumnList()
        {
            if (_dataSource == null || !_dataSource.IsReadyToConnect())
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBEDITDATA_ERROR_NODB"));
            }
            else
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    _dataSource.RetrieveColumnsInfo();
                    UpdateUIData();
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBEDITDATA_ERROR_RETRIEVECOLUMNFAIL", ex.Message));
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }
        #endregion
    }
}
