/*
 * A modal dialog that edits how a database field's value is shown: its data type and format, date
 * offsets or a numeric expression, letter case, a substring, and prefix/suffix text. Callers pass
 * a serialized format string to SetData, show the dialog with SelectDataUI, and read the result
 * back with GetData; ElementModel does both conversions. On load the private fields are pushed
 * into the controls. After that, every control change reads the controls back into those same
 * fields and rebuilds a preview from a fixed sample value. So once the form has loaded, the fields
 * follow the controls.
 */
using System;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using DBFieldFormatTypeEnum = NorleRio.Orion.Model.ElementModel.DBFieldFormatTypeEnum;
using LetterCaseTypeEnum = NorleRio.Orion.Model.ElementModel.LetterCaseTypeEnum;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Database field data format form class.
    /// </summary>
    public partial class DBFieldDataFormatForm : OrionFormBase, IDataSelectorUI
    {
        #region Private data members

        /// <summary>
        /// Field name put into the title's {0} placeholder; SelectDataUI sets it before the form
        /// loads.
        /// </summary>
        private string _dbField = string.Empty;
        private DBFieldFormatTypeEnum _formatType = DBFieldFormatTypeEnum.Text;
        private string _format = string.Empty;
        private int _monthOffset = 0;
        private int _dayOffset = 0;
        private string _expression = string.Empty;
        private LetterCaseTypeEnum _caseChange = LetterCaseTypeEnum.NoChange;
        /// <summary>
        /// Substring encoding, decoded in SetUIData: start 1 with length 0 is All Text, start 1
        /// with length 1 or more is Left, start 0 is Right, and any other start is Middle.
        /// </summary>
        private int _subStringStartPos = 1;
        private int _subStringLength = 0;
        private string _prefix = string.Empty;
        private string _suffix = string.Empty;

        /// <summary>
        /// Guards SetUIData. Each control assignment fires controlDataChanged, which would call
        /// GetUIData and overwrite fields that have not yet been pushed to their controls.
        /// </summary>
        private bool _isSettingData = false;

        #endregion

        #region Constructor and event handlers

        public DBFieldDataFormatForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeUI must run before SetUIData so the title is formatted and the combo lists are
        /// filled before values are selected.
        /// </summary>
        private void DbFieldDataFormatForm_Load(object sender, EventArgs e)
        {
            GeneralUtility.UpdateBackColorAndFontAsParent(this, Host.MainWindow, 0.9f);
            // The preview box is read-only, so it takes the form's back color.
            exampleTextBox.BackColor = BackColor;

            InitializeUI();
            SetUIData();
        }

        /// <summary>
        /// Shared handler for every input control: it refreshes enabled states and the preview.
        /// </summary>
        private void controlDataChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// GetUIData always returns true, so OK always closes the dialog with OK.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
            }
        }

        #endregion

        #region Private UI handling methods

        private void InitializeUI()
        {
            // The designer title holds a {0} placeholder, which is replaced once with the field
            // name.
            Text = string.Format(Text, _dbField);

            string[] dateTimeFormats = new string[]
            {
                "dd-MM-yyyy", "dd/MM/yyyy", "dd.MM.yyyy",
                "MM-dd-yyyy", "MM/dd/yyyy", "MMM dd, yyyy",
                "MM-dd-yy", "MM/dd/yy", "MMM dd, yy",
                "ddd MMM dd, yyyy", "ddd MMMM dd, yyyy",
                "yyyy-MM-dd", "yyyy/MM/dd",
                "JJJ", "JJ",
            };

            string[] timeFormats = new string[]
            {
                "h:m", "hh:mm", "hh:mm:ss", "hh:mm:ss t", "hh:mm tt",
                "H:m", "HH:mm", "HH:mm:ss", "HH:mm:ss tt", "HH:mm tt",
            };

            string[] numericFormats = new string[]
            {
                "#.#", "#,#.#", "0.0", "0.00", "0.000", "00.00", "0,0.00",
                "X", "X2", "X4"
            };

            // Each list is sorted on its own, so in the combo box all date formats stay ahead of
            // the time formats instead of being interleaved.
            Array.Sort(dateTimeFormats);
            Array.Sort(timeFormats);
            Array.Sort(numericFormats);

            datetimeFormatComboBox.Items.Clear();
            foreach (string s in dateTimeFormats)
            {
                datetimeFormatComboBox.Items.Add(s);
            }
            foreach (string s in timeFormats)
            {
                datetimeFormatComboBox.Items.Add(s);
            }

            foreach (string s in numericFormats)
            {
                numericFormatComboBox.Items.Add(s);
            }
        }

        /// <summary>
        /// Copies the control values into the fields. Offsets and expression are cleared first so
        /// values from a type that is not selected are never kept; switching to Text stores month
        /// offset 0.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            _monthOffset = _dayOffset = 0;
            _expression = string.Empty;
            if (datetimeRadioButton.Checked)
            {
                _formatType = DBFieldFormatTypeEnum.DateTime;
                _format = datetimeFormatComboBox.Text;
                _monthOffset = (int)monthOffsetNumericUpDown.Value;
                _dayOffset = (int)dayOffsetNumericUpDown.Value;
            }
            else if (numericRadioButton.Checked)
            {
                _formatType = DBFieldFormatTypeEnum.Numeric;
                _format = numericFormatComboBox.Text;
                _expression = expressionTextBox.Text.Trim();
            }
            else
            {
                _formatType = DBFieldFormatTypeEnum.Text;
                _format = string.Empty;
            }

            if (upperCaseRadioButton.Checked)
                _caseChange = LetterCaseTypeEnum.UpperCase;
            else if (lowerCaseRadioButton.Checked)
                _caseChange = LetterCaseTypeEnum.LowerCase;
            else
                _caseChange = LetterCaseTypeEnum.NoChange;

            _subStringStartPos = 1;
            _subStringLength = 0;
            if (subStringLeftTextRadioButton.Checked)
            {
                _subStringStartPos = 1;
                _subStringLength = (int)subStringLengthNumericUpDown.Value;
            }
            else if (subStringRightRadioButton.Checked)
            {
                // Right is encoded as start 0. With length 0 it would be a useless
                // right-substring, so it becomes start 1, length 0, which reloads as All Text.
                _subStringStartPos = 0;
                _subStringLength = (int)subStringLengthNumericUpDown.Value;
                if (_subStringLength == 0)
                    _subStringStartPos = 1;
            }
            else if (subStringMiddleRadioButton.Checked)
            {
                _subStringStartPos = (int)subStringStartPosNumericUpDown.Value;
                _subStringLength = (int)subStringLengthNumericUpDown.Value;
            }

            _prefix = prefixTextBox.Text;
            _suffix = suffixTextBox.Text;

            return true;
        }

        /// <summary>
        /// Pushes the fields into the controls. A format that is not in a combo list still appears,
        /// because it is set through Text.
        /// </summary>
        private void SetUIData()
        {
            _isSettingData = true;
            if (_formatType == DBFieldFormatTypeEnum.DateTime)
            {
                datetimeRadioButton.Checked = true;
                datetimeFormatComboBox.Text = _format;

                GeneralUtility.SetNumericUpDownIntValue(monthOffsetNumericUpDown, _monthOffset);
                GeneralUtility.SetNumericUpDownIntValue(dayOffsetNumericUpDown, _dayOffset);
            }
            else if (_formatType == DBFieldFormatTypeEnum.Numeric)
            {
                numericRadioButton.Checked = true;
                numericFormatComboBox.Text = _format;
            }
            else
            {
                textRadioButton.Checked = true;
            }
            // Set for every type; GetUIData clears it again unless Numeric is selected.
            expressionTextBox.Text = _expression;

            if (_caseChange == LetterCaseTypeEnum.UpperCase)
                upperCaseRadioButton.Checked = true;
            else if (_caseChange == LetterCaseTypeEnum.LowerCase)
                lowerCaseRadioButton.Checked = true;
            else
                noChangeRadioButton.Checked = true;

            // Example: start 5, length 3 selects Middle; start 1, length 4 selects Left; start 0,
            // length 2 selects Right.
            if (_subStringStartPos == 1 && _subStringLength == 0)
                subStringAllTextRadioButton.Checked = true;
            else if (_subStringStartPos == 1 && _subStringLength >= 1)
                subStringLeftTextRadioButton.Checked = true;
            else if (_subStringStartPos == 0)
                subStringRightRadioButton.Checked = true;
            else
                subStringMiddleRadioButton.Checked = true;
            // Both numeric boxes receive the stored values even when their mode disables them.
            GeneralUtility.SetNumericUpDownIntValue(subStringStartPosNumericUpDown, _subStringStartPos);
            GeneralUtility.SetNumericUpDownIntValue(subStringLengthNumericUpDown, _subStringLength);

            prefixTextBox.Text = _prefix;
            suffixTextBox.Text = _suffix;
            _isSettingData = false;

            // Called once after the guard is cleared, to apply enabled states and the preview for
            // the loaded data.
            UpdateControlStatus();
        }

        private void UpdateControlStatus()
        {
            if (_isSettingData)
            {
                return;
            }

            // Start position applies only to Middle; length applies to every mode except All Text.
            subStringStartPositionLabel.Enabled = subStringStartPosNumericUpDown.Enabled = subStringMiddleRadioButton.Checked;
            subStringLengthLabel.Enabled = subStringLengthNumericUpDown.Enabled = !subStringAllTextRadioButton.Checked;

            monthOffsetNumericUpDown.Enabled = monthOffsetLabel.Enabled = dayOffsetNumericUpDown.Enabled = dayOffsetLabel.Enabled = datetimeFormatComboBox.Enabled = datetimeRadioButton.Checked;
            expressionTextBox.Enabled = expressionLabel.Enabled = numericFormatComboBox.Enabled = numericRadioButton.Checked;

            // GenerateExampleData calls GetUIData, so each refresh also re-syncs the fields with
            // the controls.
            exampleTextBox.Text = GenerateExampleData();
        }

        private string GenerateExampleData()
        {
            // Refreshes the fields so the preview matches the current controls.
            GetUIData(false);

            string result = string.Empty;
            if (_formatType == DBFieldFormatTypeEnum.DateTime)
            {
                // The current time is the sample; the label shows it unformatted for comparison.
                DateTime dt = DateTime.Now;
                sampleValueLabel.Text = dt.ToString("yyyy/MM/dd HH:mm:ss");
                result = TextElementModel.FormatDBFieldDateTime(dt, _monthOffset, _dayOffset, _format);
            }
            else if (_formatType == DBFieldFormatTypeEnum.Numeric)
            {
                double dv = 12345.6789;
                sampleValueLabel.Text = dv.ToString();

                try
                {
                    // Hex specifiers such as X are only accepted by integer types, so the sample
                    // is cast to long first: 12345.6789 becomes 12345, and "X4" gives "3039".
                    if (_format.StartsWith("X", StringComparison.OrdinalIgnoreCase))
                        result = ((long)dv).ToString(_format);
                    else
                        result = dv.ToString(_format);
                }
                catch
                {
                    // Any format exception yields null, which shows the error text in place of a
                    // preview.
                    result = null;
                }
            }
            else
            {
                // The sample mixes upper case, lower case and digits so that case and substring
                // effects are visible.
                result = "ABCDEabcde1234567890";
                sampleValueLabel.Text = result;
            }

            // Order matters: case is changed before the substring is taken, and prefix and suffix
            // are added last, so they are neither re-cased nor cut.
            if (result == null)
            {
                result = "Invalid format!";
            }
            else
            {
                // change letter case
                if (_caseChange == LetterCaseTypeEnum.UpperCase)
                {
                    result = result.ToUpperInvariant();
                }
                else if (_caseChange == LetterCaseTypeEnum.LowerCase)
                {
                    result = result.ToLowerInvariant();
                }

                // sub text
                result = TextElementModel.GetSubString(result, _subStringStartPos, _subStringLength);

                // concat prefix and suffix
                result = _prefix + result + _suffix;
            }

            return result;
        }

        #endregion

        #region IDataSelectorUI Members

        public void SetData(object data)
        {
            // Data that is not a string becomes null before it reaches the parser.
            string formatData = data as string;
            // The fields are passed as out arguments, so parsing writes straight into the form state.
            ElementModel.ParseDBFieldFormatData(formatData, out _formatType, out _format, out _monthOffset, out _dayOffset,
                out _expression, out _caseChange, out _subStringStartPos, out _subStringLength, out _prefix, out _suffix);
        }

        /// <summary>
        /// Serializes the current fields; call after SelectDataUI returns.
        /// </summary>
        public object GetData()
        {
            return ElementModel.GenerateDBFieldFormatData(_formatType, _format,
                _monthOffset, _dayOffset, _expression,
                _caseChange, _subStringStartPos, _subStringLength, _prefix, _suffix);
        }

        /// <summary>
        /// args[0], if it is present, names the field for the title. It must be stored before
        /// ShowDialog, because Load formats the title.
        /// </summary>
        public bool SelectDataUI(System.Windows.Forms.IWin32Window parent, params object[] args)
        {
            if (args.Length > 0)
            {
                _dbField = args[0] as string;
            }

            DialogResult result = ShowDialog(parent);
            Close();

            // True only when the dialog closed with OK.
            return result == DialogResult.OK;
        }

        #endregion
    }
}
