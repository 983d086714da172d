/*
 * Lets the user choose how a printer message is named: by data id (stored as an empty string), by
 * a fixed template-name marker, by a database column, or by a trimmed custom name. The caller
 * passes the current name through SetData and the column info as the first argument of
 * SelectDataUI, which shows the form modally. On load the form fills the column list and checks
 * the radio button that matches the stored name. OK runs GetUIData, which validates the choice and
 * writes _messageName back for GetData. SetData must come before SelectDataUI, because Load reads
 * _messageName.
 */
using System;
using System.Windows.Forms;

using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class PrinterMessageNameForm : OrionFormBase, IDataSelectorUI
    {
        private string _messageName = null;
        /// <summary>
        /// Holds the first SelectDataUI argument; when null the column list stays empty, so the
        /// column choice stays disabled.
        /// </summary>
        private NorleRio.Orion.Utility.XmlSetting _columnsInfo = null;

        public PrinterMessageNameForm()
        {
            InitializeComponent();
        }

        private void PrinterMessageNameForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
        }

        private void messageNameRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #region Utilites

        private void InitializeUI()
        {
            string dbColumn = null;
            // The return value is ignored; dbColumn only serves as the preselected column when the
            // combo box has no text yet.
            NorleRio.Orion.Model.DatabaseServerSetting.IsDBColumnAsMessageName(_messageName, out dbColumn);
            LoadDataSourceColumns(dbColumnComboBox, _columnsInfo, dbColumn, false);
        }

        private void SetUIData()
        {
            string dbColumn = null;

            // A null or empty name means data id, matching the string.Empty that GetUIData writes
            // for that choice.
            if (string.IsNullOrEmpty(_messageName))
            {
                dataIdRadioButton.Checked = true;
            }
            else if (NorleRio.Orion.Model.DatabaseServerSetting.IsTemplateNameAsMessageName(_messageName))
            {
                templateNameRadioButton.Checked = true;
            }
            else if (NorleRio.Orion.Model.DatabaseServerSetting.IsDBColumnAsMessageName(_messageName, out dbColumn))
            {
                dbColumnRadioButton.Checked = true;
                dbColumnComboBox.Text = dbColumn;
            }
            else
            {
                customNameRadioButton.Checked = true;
                customNameTextBox.Text = _messageName;
            }
        }

        private bool GetUIData(bool prompt)
        {
            Control ctrlFocus = null;
            try
            {
                if (dataIdRadioButton.Checked)
                {
                    _messageName = string.Empty;
                }
                else if (templateNameRadioButton.Checked)
                {
                    // Fixed marker string for the template-name choice; no user text is involved.
                    _messageName = "\\$Template Name$";
                }
                else if (dbColumnRadioButton.Checked)
                {
                    if (string.IsNullOrEmpty(dbColumnComboBox.Text))
                    {
                        ctrlFocus = dbColumnComboBox;
                        // Failures throw, so the catch below shows the message and focuses
                        // ctrlFocus; _messageName is only assigned after all checks pass, so it
                        // keeps its old value on failure.
                        throw (new Exception(ThisUtils.GetResourceString("DBSETTING_ERROR_NOMESSAGENAMECOLUMN")));
                    }

                    _messageName = NorleRio.Orion.Model.DatabaseServerSetting.GenerateDBColumnMessageName(dbColumnComboBox.Text);
                }
                else if (customNameRadioButton.Checked)
                {
                    // Trimming means a name of only spaces counts as blank and is rejected.
                    string customName = customNameTextBox.Text.Trim();

                    if (string.IsNullOrEmpty(customName))
                    {
                        ctrlFocus = customNameTextBox;
                        throw (new Exception(ThisUtils.GetResourceString("DBSETTING_ERROR_CUSTOMMSGNAMEBLANK")));
                    }

                    if (!FileIOUtility.IsValidWindowsLinuxFileName(customName))
                    {
                        ctrlFocus = customNameTextBox;
                        throw (new Exception(ThisUtils.GetResourceString("DBSETTING_ERROR_INVALIDCUSTOMMSG")));
                    }

                    _messageName = customName;
                }

                return true;
            }
            catch (Exception exp)
            {
                // With prompt false the error box is skipped, but focus still moves and the method
                // still returns false.
                if (prompt && !string.IsNullOrEmpty(exp.Message))
                {
                    GeneralUtility.ShowError(this, exp.Message);
                }
                if (ctrlFocus != null && ctrlFocus.CanFocus)
                {
                    ctrlFocus.Focus();
                }
            }

            return false;
        }

        private void UpdateControlStatus()
        {
            customNameTextBox.Enabled = customNameRadioButton.Checked;
            // With no columns loaded the combo box stays disabled even when its radio button is
            // checked.
            dbColumnComboBox.Enabled = (dbColumnComboBox.Items.Count > 0 && dbColumnRadioButton.Checked);
        }

        private void LoadDataSourceColumns(ComboBox comboBox, XmlSetting columnsInfo, string selectedColumn, bool addNoneItem)
        {
            // Text already in the box wins over selectedColumn, so reloading keeps the current
            // choice.
            string columnName = comboBox.Text.Trim();
            if (string.IsNullOrEmpty(columnName)) columnName = selectedColumn;

            comboBox.Items.Clear();
            if (addNoneItem)
            {
                comboBox.Items.Add(ThisUtils.GetResourceString("SELECTDATAID_ITEM_NONE"));
            }

            if (columnsInfo != null)
            {
                foreach (PropertyList section in columnsInfo.Sections)
                {
                    if (!string.IsNullOrEmpty(section.Id))
                    {
                        string type = section.GetProperty("oriontype", string.Empty);
                        // Only sections with a non-empty Id whose oriontype is I, N or S are
                        // offered; other sections are skipped.
                        if (type == "I" ||
                            type == "N" ||
                            type == "S")
                        {
                            comboBox.Items.Add(section.Id);
                        }
                    }
                }

                // If columnName is not among the added items, no item is selected, so the column
                // choice then fails the empty-text check in GetUIData.
                comboBox.SelectedItem = columnName;
            }

            // When a none item was added and nothing matched, the none item at index 0 is
            // selected.
            if (addNoneItem && comboBox.SelectedIndex < 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        #endregion

        #region IDataSelectorUI Members

        public void SetData(object data)
        {
            // Data that is not a string becomes null, which SetUIData treats as the data id
            // choice.
            _messageName = data as string;
        }

        public object GetData()
        {
            return _messageName;
        }

        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // Reset on every call so column info from an earlier call is not reused.
            _columnsInfo = null;
            if (args != null && args.Length > 0)
            {
                _columnsInfo = args[0] as XmlSetting;
            }

            DialogResult dr = ShowDialog(parent);
            Close();

            // True only when okButton passed validation and set OK; Cancel or closing the window
            // returns false.
            return (dr == DialogResult.OK);
        }

        #endregion
    }
}
