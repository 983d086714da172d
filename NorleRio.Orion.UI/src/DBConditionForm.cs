/*
 * Dialog that builds a database condition string from a column, an operation, a value and an
 * optional named flag. SelectDataUI passes its arguments to SetData and shows the dialog modally.
 * Load parses the incoming condition into the controls and regenerates it once. After that, every
 * control change calls GetUIData quietly to refresh the preview, and OK calls it with errors
 * shown, closing only on success. GetData returns the last condition that was generated
 * successfully.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Edit a database condition ([column] op value, with an optional named option such as ClearData):
    /// SelectDataUI(parent, columns, condition, title, description, option text, option name); GetData gives the condition string.
    /// </summary>
    public partial class DBConditionForm : OrionFormBase, IDataSelectorUI
    {
        private XmlSetting _dbColumns = null;
        private DBConditionHelper _dbConditionHelper = null;
        private string _condition = string.Empty;
        private string _title = null;
        private string _description = null;
        private string _optionText = null;
        private string _optionName = null;
        /// <summary>
        /// Set during Load so that change events fired while the controls are filled do not rebuild
        /// the condition from half-filled controls.
        /// </summary>
        private bool _loading = false;

        public DBConditionForm()
        {
            InitializeComponent();
        }

        private void DBConditionForm_Load(object sender, EventArgs e)
        {
            _loading = true;
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            if (!string.IsNullOrEmpty(_title)) Text = _title;
            descriptionLabel.Text = _description;
            optionCheckBox.Text = _optionText;
            optionCheckBox.Visible = !string.IsNullOrEmpty(_optionName);

            columnComboBox.Items.Clear();
            // Index 0 is a "none" entry, so SelectedIndex > 0 means that a real column is chosen.
            columnComboBox.Items.Add(ThisUtils.GetResourceString("ALL_ITEM_NONE"));
            columnComboBox.Items.AddRange(_dbConditionHelper.GetColumnsList());
            opCodeComboBox.Items.Clear();
            opCodeComboBox.Items.AddRange(DBConditionHelper.GetOpCodeList().ToArray());

            string column, opCode, value, optionName, optionValue;
            // A condition that cannot be parsed is treated as empty, which selects the "none"
            // entry below.
            if (!_dbConditionHelper.ParseCondition(_condition, out column, out opCode, out value, out optionName, out optionValue))
                column = opCode = value = optionName = optionValue = string.Empty;

            // A column that is not in the list also falls back to "none"; the operation and value
            // are then left unset.
            if (string.IsNullOrEmpty(column) || columnComboBox.Items.IndexOf(column) < 0)
            {
                columnComboBox.SelectedIndex = 0;
            }
            else
            {
                columnComboBox.SelectedItem = column;
                opCodeComboBox.SelectedItem = DBConditionHelper.GetOpCodeItem(opCode);
                valueTextBox.Text = value;
            }
            // Checked only when an option name is configured, matches the parsed name ignoring
            // case, and its value reads as true (false by default).
            optionCheckBox.Checked = !string.IsNullOrEmpty(_optionName)
                && _optionName.Equals(optionName, StringComparison.InvariantCultureIgnoreCase)
                && GeneralUtility.StringToBool(optionValue, false);
            _loading = false;

            // Runs once with events back on, to set control visibility and the preview from the
            // loaded values.
            GetUIData(false);
        }

        private void conditionChanged(object sender, EventArgs e)
        {
            if (!_loading) GetUIData(false);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void UpdateControlStatus()
        {
            // The operation controls show once a column is chosen, and the value controls show
            // only if the chosen operation takes a parameter.
            bool hasColumn = columnComboBox.SelectedIndex > 0;
            DBConditionOpCode opCodeItem = opCodeComboBox.SelectedItem as DBConditionOpCode;
            opCodeLabel.Visible = opCodeComboBox.Visible = hasColumn;
            valueLabel.Visible = valueTextBox.Visible = hasColumn && opCodeItem != null && opCodeItem.ParamCount > 0;
        }

        /// <summary>
        /// Validation failures are thrown and caught here. With displayError false, only the
        /// preview is cleared. With it true, the message is shown and the failing control is
        /// focused.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control controlToFocus = null;
            UpdateControlStatus();
            try
            {
                // The option is passed only while its check box is both visible and checked.
                string optionName = (optionCheckBox.Visible && optionCheckBox.Checked) ? _optionName : null;
                string column = null;
                string opCode = null;
                string value = valueTextBox.Text;

                // With "none" chosen, column and opCode stay null, and the condition is generated
                // from the option alone.
                if (columnComboBox.SelectedIndex > 0)
                {
                    column = columnComboBox.SelectedItem.ToString();
                    DBConditionOpCode opCodeItem = opCodeComboBox.SelectedItem as DBConditionOpCode;
                    if (opCodeItem == null)
                    {
                        controlToFocus = opCodeComboBox;
                        throw new Exception("No operation code selected.");
                    }
                    if (opCodeItem.ParamCount > 0 && string.IsNullOrEmpty(value))
                    {
                        controlToFocus = valueTextBox;
                        throw new Exception("Please input a value here.");
                    }
                    opCode = opCodeItem.Code;
                }

                // The option value is always bool.TrueString, which Load reads back through
                // StringToBool.
                _condition = _dbConditionHelper.GenerateCondition(column, opCode, value, optionName, bool.TrueString);
                conditionTextBox.Text = _condition;
                return true;
            }
            catch (Exception ex)
            {
                // On failure _condition keeps its previous value; only the preview is cleared.
                conditionTextBox.Text = string.Empty;
                if (displayError)
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                    if (controlToFocus != null && controlToFocus.CanFocus) controlToFocus.Focus();
                }
                return false;
            }
        }

        #region IDataSelectorUI

        /// <summary>
        /// Expects an object array: [0] the column settings, [1] the condition, and optional [2]
        /// title, [3] description, [4] option text and [5] option name; missing trailing entries
        /// leave those fields null. The helper is built here because Load needs it.
        /// </summary>
        public void SetData(object args)
        {
            object[] parmList = args as object[];
            _dbColumns = parmList[0] as XmlSetting;
            _condition = parmList[1] as string ?? string.Empty;
            _title = parmList.Length > 2 ? parmList[2] as string : null;
            _description = parmList.Length > 3 ? parmList[3] as string : null;
            _optionText = parmList.Length > 4 ? parmList[4] as string : null;
            _optionName = parmList.Length > 5 ? parmList[5] as string : null;
            _dbConditionHelper = new DBConditionHelper(_dbColumns);
        }

        public object GetData()
        {
            return _condition;
        }

        /// <summary>
        /// Returns true only when OK closed the dialog; the cancel button and closing the window
        /// return false.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            SetData(args);
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }

        #endregion
    }
}
