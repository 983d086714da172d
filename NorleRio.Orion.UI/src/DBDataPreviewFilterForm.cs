/*
 * Builds and edits a single-column filter condition of the form "[column] operator value" from a
 * set of column definitions, and reads an existing condition back into its controls. The caller
 * goes through SelectDataUI, whose SetData stores the column settings and condition and creates
 * the nested helper; only then does Load fill the combo boxes and parse the condition into them.
 * Each change to column, operator or value rebuilds the condition quietly and shows it in the
 * read-only box. OK rebuilds it again with error display and closes only when the input is valid,
 * after which GetData hands back the string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.Text;

namespace NorleRio.Orion.UI
{
    public class DBDataPreviewFilterForm : OrionFormBase, IDataSelectorUI
    {
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox conditionTextBox;
        private System.Windows.Forms.TextBox valueTextBox;
        private System.Windows.Forms.ComboBox opCodeComboBox;
        private System.Windows.Forms.ComboBox columnComboBox;
        private System.Windows.Forms.Label columnLabel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Column definitions: each section's Id is offered as a column name, and its "oriontype"
        /// property decides how values are quoted.
        /// </summary>
        private XmlSetting _dbColumns = null;
        /// <summary>
        /// Holds the incoming condition at first, then the last successfully built one; an empty
        /// string means no filter.
        /// </summary>
        private string _condition = null;
        /// <summary>
        /// Created in SetData, so SetData must run before the form loads, because InitializeUI and
        /// SetUIData both call it.
        /// </summary>
        private DBFilterConditionHelper _dbConditionHelper = null;

        public DBDataPreviewFilterForm()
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBDataPreviewFilterForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.conditionTextBox = new System.Windows.Forms.TextBox();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.opCodeComboBox = new System.Windows.Forms.ComboBox();
            this.columnComboBox = new System.Windows.Forms.ComboBox();
            this.columnLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            // conditionTextBox
            // 
            resources.ApplyResources(this.conditionTextBox, "conditionTextBox");
            this.conditionTextBox.Name = "conditionTextBox";
            this.conditionTextBox.ReadOnly = true;
            // 
            // valueTextBox
            // 
            resources.ApplyResources(this.valueTextBox, "valueTextBox");
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);
            // 
            // opCodeComboBox
            // 
            resources.ApplyResources(this.opCodeComboBox, "opCodeComboBox");
            this.opCodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.opCodeComboBox.FormattingEnabled = true;
            this.opCodeComboBox.Name = "opCodeComboBox";
            this.opCodeComboBox.SelectedIndexChanged += new System.EventHandler(this.opCodeComboBox_SelectedIndexChanged);
            // 
            // columnComboBox
            // 
            resources.ApplyResources(this.columnComboBox, "columnComboBox");
            this.columnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.columnComboBox.DropDownWidth = 300;
            this.columnComboBox.FormattingEnabled = true;
            this.columnComboBox.Name = "columnComboBox";
            this.columnComboBox.SelectedIndexChanged += new System.EventHandler(this.fieldComboBox_SelectedIndexChanged);
            // 
            // columnLabel
            // 
            resources.ApplyResources(this.columnLabel, "columnLabel");
            this.columnLabel.Name = "columnLabel";
            // 
            // DBDataPreviewFilterForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.columnLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.conditionTextBox);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.opCodeComboBox);
            this.Controls.Add(this.columnComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBDataPreviewFilterForm";
            this.Load += new System.EventHandler(this.DBDataPreviewFilterForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Order matters: the combo boxes must be filled before SetUIData tries to select items in
        /// them.
        /// </summary>
        private void DBDataPreviewFilterForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
        }

        private void fieldComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RetrieveAndUpdateData();
        }

        private void opCodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RetrieveAndUpdateData();
        }

        private void valueTextBox_TextChanged(object sender, EventArgs e)
        {
            RetrieveAndUpdateData();
        }

        /// <summary>
        /// When GetUIData fails it has already shown the message and focused the offending control,
        /// so the dialog simply stays open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void InitializeUI()
        {
            // load text resource
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            // build combobox
            columnComboBox.Items.Clear();
            opCodeComboBox.Items.Clear();

            List<DBConditionOpCode> opCodeList = DBFilterConditionHelper.GetOpCodeList();
            String[] columnList = _dbConditionHelper.GetColumnsList();
            opCodeComboBox.Items.AddRange(opCodeList.ToArray());
            // Index 0 is the "none" entry and real columns start at index 1; SetUIData,
            // UpdateControlStatus and GetUIData all test for index 0.
            columnComboBox.Items.Add(ThisUtils.GetResourceString("ALL_ITEM_NONE"));   //* for wildchard
            columnComboBox.Items.AddRange(columnList);
        }

        private void SetUIData()
        {
            String column = String.Empty;
            String opCode = String.Empty;
            String value = String.Empty;

            try
            {
                // A false return is not checked, and a thrown error is only shown. In both cases
                // whatever column text was extracted before parsing stopped decides which branch
                // below runs.
                _dbConditionHelper.ParseCondition(_condition, out column, out opCode, out value);
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }

            // An empty or unreadable condition selects the "none" entry, which leaves the
            // condition empty.
            if (string.IsNullOrEmpty(column))
            {
                columnComboBox.SelectedIndex = 0; //* for wildchard
                opCodeComboBox.SelectedItem = null;
                valueTextBox.Text = string.Empty;
            }
            else
            {
                columnComboBox.SelectedItem = column;
                opCodeComboBox.SelectedItem = DBFilterConditionHelper.GetOpCodeItem(opCode);
                valueTextBox.Text = value;
            }

            // Visibility depends on the selections just made, so it is refreshed after them.
            UpdateControlStatus();
        }

        /// <summary>
        /// Runs without showing errors, so while input is incomplete _condition and the preview
        /// keep the last valid condition.
        /// </summary>
        private void RetrieveAndUpdateData()
        {
            GetUIData(false);
            UpdateControlStatus();
            conditionTextBox.Text = _condition;
        }

        private void UpdateControlStatus()
        {
            // The operator and value are hidden while "none" is chosen. The value box appears only
            // for operators with a parameter count above zero, so it shows for "=" but not for "Is
            // Null".
            if (columnComboBox.SelectedIndex == 0)
            {
                //do not display as not valid condition string
                opCodeComboBox.Visible = false;
                valueTextBox.Visible = false;
            }
            else
            {
                opCodeComboBox.Visible = true;
                DBConditionOpCode selectedOpCode = opCodeComboBox.SelectedItem as DBConditionOpCode;
                valueTextBox.Visible = (selectedOpCode != null && selectedOpCode.ParamCount > 0);
            }
        }

        private Boolean GetUIData(Boolean displayError)
        {
            Control controlToFocus = null;

            try
            {
                // The "<= 0" test also covers index -1, when nothing is selected.
                if (columnComboBox.SelectedIndex <= 0)  //* for wildchard
                {
                    _condition = string.Empty;
                    return true;
                }

                string column = columnComboBox.SelectedItem.ToString();
                DBConditionOpCode opCodeItem = opCodeComboBox.SelectedItem as DBConditionOpCode;
                string value = valueTextBox.Text;

                // Each check records the control to focus before throwing, so the catch block can
                // move the cursor to the field at fault.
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

                // generate condition sting
                _condition = _dbConditionHelper.GenerateCondition(column, opCodeItem.Code, value);
                return true;
            }
            catch (Exception ex)
            {
                // Callers pass false while the user is typing so that incomplete input raises no
                // message box; the method still returns false.
                if (displayError && ex.Message != String.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                    if (controlToFocus != null && controlToFocus.CanFocus)
                        controlToFocus.Focus();
                }
                return false;
            }
        }

        #region IDataSelectorUI

        /// <summary>
        /// Expects an object array with the column settings at index 0 and the condition string at
        /// index 1. A non-array argument makes parmList null, and the indexing then throws.
        /// </summary>
        public void SetData(object parms)
        {
            object[] parmList = parms as object[];
            _dbColumns = parmList[0] as XmlSetting;
            _condition = parmList[1] as String; // DB condition string
            _dbConditionHelper = new DBFilterConditionHelper(_dbColumns);
        }

        public object GetData()
        {
            return _condition; // DB condition string
        }

        /// <summary>
        /// The params array has the same layout that SetData expects and is passed to it unchanged.
        /// The result is OK only when okButton_Click accepted the input.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            SetData(args);
            DialogResult resultCode = ShowDialog(parent);
            Close();
            return resultCode == DialogResult.OK;
        }

        #endregion

        #region DBFilterConditionHelper

        /// <summary>
        /// Converts between the three condition parts and the condition text, and looks up column
        /// types in the column settings.
        /// </summary>
        private class DBFilterConditionHelper
        {
            private XmlSetting _columns = null;
            /// <summary>
            /// Static cache that GetOpCodeList builds on its first call and that every helper
            /// instance shares.
            /// </summary>
            private static List<DBConditionOpCode> _opCodeList = null;

            public static List<DBConditionOpCode> GetOpCodeList()
            {
                if (_opCodeList == null)
                {
                    _opCodeList = new List<DBConditionOpCode>();
                    _opCodeList.Add(new DBConditionOpCode("Like", "Contains", 1));
                    _opCodeList.Add(new DBConditionOpCode("Is Null", "Is Empty", 0));
                    _opCodeList.Add(new DBConditionOpCode("Is Not Null", "Not Empty", 0));
                    _opCodeList.Add(new DBConditionOpCode("=", "=", 1));
                    _opCodeList.Add(new DBConditionOpCode("<>", "<>", 1));
                    _opCodeList.Add(new DBConditionOpCode("<=", "<=", 1));
                    _opCodeList.Add(new DBConditionOpCode("<", "<", 1));
                    _opCodeList.Add(new DBConditionOpCode(">=", ">=", 1));
                    _opCodeList.Add(new DBConditionOpCode(">", ">", 1));
                }

                return _opCodeList;
            }

            public static DBConditionOpCode GetOpCodeItem(String opCode)
            {
                foreach (DBConditionOpCode item in GetOpCodeList())
                {
                    // Matching ignores case, and the first match wins; when nothing matches, the
                    // loop ends and the method returns null.
                    if (opCode.Equals(item.Code, StringComparison.InvariantCultureIgnoreCase))
                        return item;
                }

                return null;
            }

            public static int GetOpCodeParameterCount(String opCode)
            {
                DBConditionOpCode opCodeItem = GetOpCodeItem(opCode);
                // -1 marks an unknown operator; GenerateCondition then appends no value part.
                return opCodeItem == null ? -1 : opCodeItem.ParamCount;
            }

            public DBFilterConditionHelper(XmlSetting columns)
            {
                _columns = columns;
            }

            public string GetColumnDataType(string column)
            {
                // A missing column or an empty name gives an empty type, which GenerateValuePart
                // treats as not "S".
                if (!string.IsNullOrEmpty(column))
                {
                    PropertyList propList = _columns.GetItem(column);
                    if (propList != null)
                    {
                        return propList.GetProperty("oriontype");
                    }
                }

                return String.Empty;
            }

            public string[] GetColumnsList()
            {
                List<String> colList = new List<string>();
                foreach (PropertyList prop in _columns.Sections)
                {
                    colList.Add(prop.Id);
                }

                return colList.ToArray();
            }

            public string GenerateColumnNamePart(string column)
            {
                return "[" + column.Trim() + "]";
            }

            public string GenerateOpCodePart(string opCode)
            {
                return opCode;
            }

            /// <summary>
            /// For type "S" the value is quoted with single quotes doubled, and "Like" wraps it in
            /// % signs, so O'Brien becomes '%O''Brien%'. Any other type gives the trimmed value
            /// unquoted, so " 42 " becomes 42.
            /// </summary>
            public string GenerateValuePart(string column, string value, string opCode)
            {
                string colType = this.GetColumnDataType(column).ToUpperInvariant();
                if (colType == "S")
                {
                    string strValue = (value ?? String.Empty).Replace("'", "''");
                    if (opCode.Equals("Like", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // add wildchar for like clause
                        strValue = "%" + strValue + "%";
                    }

                    return "'" + strValue + "'";
                }
                else
                    return value.Trim().ToString();
            }

            /// <summary>
            /// For example, ("Name", "Like", "ab") with Name of type "S" gives "[Name] Like
            /// '%ab%'". A column missing from the settings gives an empty string.
            /// </summary>
            public string GenerateCondition(string column, string opCode, string value)
            {
                StringBuilder sb = new StringBuilder();

                if (!string.IsNullOrEmpty(column))
                {
                    //column name
                    PropertyList propItem = _columns.GetItem(column);
                    if (propItem != null)
                    {
                        sb.Append(GenerateColumnNamePart(column));
                        sb.Append(" " + GenerateOpCodePart(opCode));
                        if (GetOpCodeParameterCount(opCode) > 0)
                        {
                            sb.Append(" " + GenerateValuePart(column, value, opCode));
                        }
                    }
                }

                return sb.ToString();
            }

            /// <summary>
            /// Reverses GenerateCondition. Malformed text returns false, a column missing from the
            /// settings throws, and an empty input returns true with all three outputs empty.
            /// </summary>
            public Boolean ParseCondition(String conditionStr, out String column, out String opCode, out String value)
            {
                value = opCode = column = String.Empty;

                if (String.IsNullOrEmpty(conditionStr))
                    return true;

                string actualConditionStr = conditionStr;

                if (!string.IsNullOrEmpty(actualConditionStr))
                {
                    // [column]<>value
                    int idxRight = actualConditionStr.IndexOf("]");
                    // Rejects text with no ']' at all, and text whose first character is ']'.
                    if (idxRight <= 0)
                        return false;

                    column = actualConditionStr.Substring(0, idxRight + 1).Trim();
                    if (!column.StartsWith("[") || !column.EndsWith("]"))
                        return false;

                    column = column.Substring(1, column.Length - 2).Trim();

                    // An empty trim-character array makes TrimStart remove leading whitespace.
                    string actualConditionExpr = actualConditionStr.Substring(idxRight + 1).TrimStart(new char[] { });
                    if (actualConditionExpr.Length == 0)
                        return false;

                    // The operator runs up to the first space; with no space, the whole remainder
                    // is taken as the operator.
                    int idxCondition = actualConditionExpr.IndexOf(" ");
                    if (idxCondition <= 0)
                        idxCondition = actualConditionExpr.Length;

                    // get opCode
                    opCode = actualConditionExpr.Substring(0, idxCondition).Trim();

                    // The whole remainder is tried first so that multi-word operators match. In
                    // "[A] Is Null" the first word "Is" would fail, but "Is Null" matches. In "[A]
                    // = 5", "= 5" fails and the first word "=" matches.
                    DBConditionOpCode item = GetOpCodeItem(actualConditionExpr.Trim()) ?? GetOpCodeItem(opCode);
                    if (item == null)
                        return false;

                    // Replaces the typed text with the list's own spelling, so "like" becomes
                    // "Like".
                    opCode = item.Code;

                    // no parameters required for specific op code
                    if (item.ParamCount <= 0)
                        return true;

                    // get column type
                    PropertyList propItem = _columns.GetItem(column);
                    // Unlike the other failures this one throws, and SetUIData shows its message.
                    if (propItem == null)
                        throw new Exception("Invalid Column detected in condition - " + column);

                    // The value is the raw text after the operator, still in any quotes, for
                    // example "'%ab%'".
                    value = actualConditionExpr.Substring(idxCondition).TrimStart(new char[] { });
                    string strType = propItem.GetProperty("oriontype").ToUpper();

                    if (strType == "S")
                    {
                        // string = "zz" OR = 'zz'
                        if ((value.StartsWith("\"") && value.EndsWith("\"")) ||
                            (value.StartsWith("'") && value.EndsWith("'")))
                        {
                            // Strips one pair of matching quotes, and doubled single quotes then
                            // collapse, so 'O''Brien' becomes O'Brien.
                            value = value.Substring(1, value.Length - 2);
                        }

                        value = value.Replace("''", "'");

                        if (opCode.Equals("Like", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Removes one leading and one trailing % or * wildcard, so '%ab%' ends
                            // as ab, the same text GenerateValuePart started from.
                            if (value.StartsWith("%") || value.StartsWith("*"))
                                value = value.Substring(1);
                            if (value.EndsWith("%") || value.EndsWith("*"))
                                value = value.Substring(0, value.Length - 1);
                        }
                    }
                }

                return true;
            }
        }

        #endregion
    }
}
