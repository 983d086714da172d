/*
 * Edits a calculated-field element: the formula, the output type, digit and decimal counts,
 * padding, decimal and group separators, and a value dictionary. Values pass from the model into
 * private fields in SetDataInternal, then into the controls in SetControlData; on the way back,
 * GetControlData and ValidateUIDataInternal read the controls into the fields, and GetDataInternal
 * copies the fields onto the model. Control events call UpdateElementProperties through
 * generalUIDataChangedEventHandler, and formula edits refresh the preview. Every preview goes
 * through EvaluateAndOutput, which formats using whatever the fields hold at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIMessageEditor
{
    public partial class ElementPropertyCalcFieldChildForm : ElementPropertyChildFormBase
    {
        /// <summary>
        /// Typed view of the base class's _element, set in InitializeDataAndControls; the other
        /// methods dereference it, and only UpdatePreviewData checks it for null.
        /// </summary>
        private CalcFieldElementModel _calcFieldElement = null;

        /// <summary>
        /// Working copies of the element's properties, kept between the controls and the model;
        /// EvaluateAndOutput formats with these, not with the live control values.
        /// </summary>
        private string _formula = string.Empty;
        private CalcFieldElementDataTypeEnum _dataType = CalcFieldElementDataTypeEnum.String;
        private int _digits = 4;
        private int _decimals = 0;
        private bool _padding = false;
        private string _decimalSeparator = string.Empty;
        private string _groupSeparator = string.Empty;
        /// <summary>
        /// Serialized dictionary text, converted to and from Dictionary&lt;int, string&gt; by
        /// CalcFieldElementModel.
        /// </summary>
        private string _dictionary = string.Empty;

        public ElementPropertyCalcFieldChildForm()
        {
            InitializeComponent();
        }

        private void formulaTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdatePreviewData();
            UpdateUIStatus();
        }

        /// <summary>
        /// Opens the dictionary editor and, if the user confirms, stores the result and sizes the
        /// digit count to the longest value.
        /// </summary>
        private void dictButton_Click(object sender, EventArgs e)
        {
            using (DictEditForm form = new DictEditForm())
            {
                form.Font = this.Font;

                Dictionary<int, string> dictData = CalcFieldElementModel.StringToDictionary(_dictionary);
                form.SetData(dictData);

                if (form.EditDataUI(this))
                {
                    dictData = form.GetData() as Dictionary<int, string>;
                    _dictionary = CalcFieldElementModel.DictionaryToString(dictData);

                    // Digits becomes the length of the longest non-empty value, with a minimum of
                    // 1; for values "ON", "OFF" and "" it ends at 3.
                    _digits = 1;
                    foreach (var kvp in dictData)
                    {
                        if (!string.IsNullOrEmpty(kvp.Value) && _digits < kvp.Value.Length)
                        {
                            _digits = kvp.Value.Length;
                        }
                    }
                    // Setting the control raises ValueChanged, which already calls
                    // generalUIDataChangedEventHandler before the explicit calls below.
                    digitsNumericUpDown.Value = _digits;

                    UpdatePreviewData();
                    generalUIDataChangedEventHandler(sender, e);
                }
            }
        }

        /// <summary>
        /// Inserts the chosen token at the caret, or replaces the selected text in the formula.
        /// </summary>
        private void embedButton_Click(object sender, EventArgs e)
        {
            if (dataToEmbedComboBox.SelectedItem != null)
            {
                EmbedElementItem item = dataToEmbedComboBox.SelectedItem as EmbedElementItem;

                formulaTextBox.SelectedText = item.DataToEmbed;
            }
        }

        /// <summary>
        /// Pressing Return commits the formula at once instead of waiting for the text box to lose
        /// focus.
        /// </summary>
        private void generalTextBoxKeyUpEventHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                generalUIDataChangedEventHandler(sender, e);
            }
        }

        private void generalUIDataChangedEventHandler(object sender, EventArgs e)
        {
            UpdateElementProperties();
        }

        #region Overrides
        protected override void SetDataInternal()
        {
            _formula = _calcFieldElement.Data;
            _dataType = _calcFieldElement.DataType;

            _decimals = _calcFieldElement.Decimals;
            // The model keeps padding as a string: "0" means padding is on, and any other value
            // means it is off. GetDataInternal writes back "0" or an empty string.
            _padding = _calcFieldElement.Padding == "0";
            _digits = _calcFieldElement.Digits;

            _decimalSeparator = _calcFieldElement.DecimalSeparator;
            _groupSeparator = _calcFieldElement.GroupSeparator;
            _dictionary = _calcFieldElement.Dictionary;

            SetControlData();
        }

        protected override void GetDataInternal()
        {
            // Refreshes the fields from the controls first so that the model gets the values
            // currently on screen.
            GetControlData();

            _calcFieldElement.Data = _formula;
            _calcFieldElement.DataType = _dataType;

            _calcFieldElement.Decimals = _decimals;
            _calcFieldElement.Padding = _padding ? "0" : string.Empty;
            _calcFieldElement.Digits = _digits;

            _calcFieldElement.DecimalSeparator = _decimalSeparator;
            _calcFieldElement.GroupSeparator = _groupSeparator;
            _calcFieldElement.Dictionary = _dictionary;
        }

        protected override void InitializeDataAndControls()
        {
            _calcFieldElement = _element as CalcFieldElementModel;

            LoadEmbedDataList(_calcFieldElement, dataToEmbedComboBox);

            // this ComboBox will help the user to avoid typos, considering that he may not see the invisible characters.
            if (decimalSepComboBox.Items.Count == 0)
            {
                decimalSepComboBox.Items.Add(".");
                decimalSepComboBox.Items.Add(",");
            }

            // this ComboBox will help the user to avoid typos, considering that he may not see the invisible characters.
            if (groupSepComboBox.Items.Count == 0)
            {
                groupSepComboBox.Items.Add(UIFactory.GetResourceString("ALL_ITEM_NONE"));
                groupSepComboBox.Items.Add(".");
                groupSepComboBox.Items.Add(",");
            }

            // If the printer doesn't support the last two data types, remove them from the UI unless the element already uses one.
            if (!_calcFieldElement.PrintheadData.PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.CalcFieldDecimalFromRight))
            {
                if (_calcFieldElement.DataType != CalcFieldElementDataTypeEnum.Free
                    && _calcFieldElement.DataType != CalcFieldElementDataTypeEnum.Dictionary)
                {
                    // Removes index 5 before index 4 so that the second call still refers to the
                    // original fifth item.
                    dataTypeComboBox.Items.RemoveAt(5);
                    dataTypeComboBox.Items.RemoveAt(4);
                }
            }
        }

        protected override void ValidateUIDataInternal(bool promptError, ref Control errorCtrl)
        {
            _formula = formulaTextBox.Text;
            if (string.IsNullOrEmpty(_formula))
            {
                errorCtrl = formulaTextBox;
                throw new Exception("Please input a valid formula.");
            }

            // The selected index is cast straight to the enum, so the item order in
            // dataTypeComboBox must follow the enum's values.
            _dataType = (CalcFieldElementDataTypeEnum)dataTypeComboBox.SelectedIndex;

            // Free always uses one digit; Dictionary keeps the count already in _digits, as set by
            // dictButton_Click or loaded from the model; every other type reads the spinner.
            if (_dataType == CalcFieldElementDataTypeEnum.Free)
            {
                _digits = 1;
            }
            else if (_dataType != CalcFieldElementDataTypeEnum.Dictionary)
            {
                _digits = (int)digitsNumericUpDown.Value;
            }

            if (_dataType == CalcFieldElementDataTypeEnum.String)
            {
                _decimals = (int)decimalsNumericUpDown.Value;
            }
            else
            {
                _decimals = 0;
            }
            _padding = paddingCheckBox.Checked;

            // An empty decimal separator is an error only when decimals will be printed; otherwise
            // it falls back to ".".
            _decimalSeparator = decimalSepComboBox.Text;
            if (string.IsNullOrEmpty(_decimalSeparator))
            {
                if (_decimals > 0)
                {
                    errorCtrl = decimalSepComboBox;
                    throw new System.Exception(UIFactory.GetResourceString("CALCFIELD_ERROR_DECIMALSEP"));
                }

                _decimalSeparator = ".";
            }

            // Index 0 is the localized "none" entry added in InitializeDataAndControls, so it maps
            // to an empty group separator.
            if (groupSepComboBox.SelectedIndex == 0)
                _groupSeparator = string.Empty;
            else
                _groupSeparator = groupSepComboBox.Text;

            System.Exception ex = null;
            string data = _calcFieldElement.GetDisplayData(_formula, ElementDisplayFormatEnum.RealData);
            // When the formula gives no display data, a fixed sample number is formatted instead,
            // so the formatting settings are still checked.
            if (string.IsNullOrEmpty(data)) data = "1234.56789";

            // The preview also acts as the check: any evaluation error comes back through ex and
            // is raised as a localized formula error.
            previewTextBox.Text = EvaluateAndOutput(data, out ex);
            if (ex != null)
            {
                errorCtrl = formulaTextBox;
                throw new Exception(UIFactory.GetResourceString("CALCFIELD_ERROR_FORMULA", ex.Message), ex);
            }
        }

        /// <summary>
        /// Enables or disables controls according to the selected type. With nothing selected, the
        /// type is treated as String.
        /// </summary>
        protected override void UpdateUIStatus()
        {
            CalcFieldElementDataTypeEnum dataType = CalcFieldElementDataTypeEnum.String;
            if (dataTypeComboBox.SelectedIndex >= 0)
            {
                dataType = (CalcFieldElementDataTypeEnum)dataTypeComboBox.SelectedIndex;
            }

            if (dataType != CalcFieldElementDataTypeEnum.String)
            {
                // Types other than String print no decimals, so the spinner is reset to 0. This
                // changes its value, which raises ValueChanged.
                this.decimalsNumericUpDown.Value = 0;
            }

            this.dictButton.Visible = dataType == CalcFieldElementDataTypeEnum.Dictionary;
            this.decimalsLabel.Enabled = this.decimalsNumericUpDown.Enabled = dataType == CalcFieldElementDataTypeEnum.String;
            // The decimal separator matters only when String shows at least one decimal.
            this.decimalSepLabel.Enabled = this.decimalSepComboBox.Enabled = dataType == CalcFieldElementDataTypeEnum.String && decimalsNumericUpDown.Value > 0;
            this.groupSepComboBox.Enabled = this.groupSepLabel.Enabled = dataType == CalcFieldElementDataTypeEnum.Numeric || dataType == CalcFieldElementDataTypeEnum.String;
            this.paddingCheckBox.Enabled = this.digitsNumericUpDown.Enabled = this.digitsLabel.Enabled = dataType != CalcFieldElementDataTypeEnum.Free && dataType != CalcFieldElementDataTypeEnum.Dictionary;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reloads the embed list from the element. It keeps the previous selection by matching
        /// DataToEmbed and otherwise selects the first item.
        /// </summary>
        private static void LoadEmbedDataList(ElementModel element, ComboBox comboBox)
        {
            EmbedElementItem prevItem = comboBox.SelectedItem as EmbedElementItem;

            comboBox.Items.Clear();
            comboBox.Text = string.Empty;

            if (element != null)
            {
                EmbedElementItem[] items = element.PrintheadData.GetEmbedElementList(element, false, true);
                comboBox.Items.AddRange(items);

                if (prevItem != null)
                {
                    foreach (EmbedElementItem item in comboBox.Items)
                    {
                        if (item.DataToEmbed == prevItem.DataToEmbed)
                        {
                            comboBox.SelectedItem = item;
                            break;
                        }
                    }
                }
            }

            if (comboBox.SelectedItem == null && comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reads the controls into the fields and updates the preview. Unlike
        /// ValidateUIDataInternal it raises no error, and any evaluation failure is silently
        /// ignored.
        /// </summary>
        protected void GetControlData()
        {
            previewTextBox.Text = string.Empty;

            _formula = formulaTextBox.Text;
            _dataType = (CalcFieldElementDataTypeEnum)dataTypeComboBox.SelectedIndex;
            _padding = paddingCheckBox.Checked;
            _digits = (int)digitsNumericUpDown.Value;
            _decimals = (int)decimalsNumericUpDown.Value;
            // Only String keeps a decimal count; every other type is stored with 0.
            if (_dataType != CalcFieldElementDataTypeEnum.String) _decimals = 0;

            _decimalSeparator = decimalSepComboBox.Text;
            if (string.IsNullOrEmpty(_decimalSeparator))
            {
                _decimalSeparator = ".";
            }

            if (groupSepComboBox.SelectedIndex == 0)
                _groupSeparator = string.Empty;
            else
                _groupSeparator = groupSepComboBox.Text;

            string data = _calcFieldElement.GetDisplayData(_formula, ElementDisplayFormatEnum.RealData);
            if (string.IsNullOrEmpty(data)) data = "1234.56789";

            System.Exception ex = null;
            previewTextBox.Text = EvaluateAndOutput(data, out ex);
        }

        /// <summary>
        /// Pushes the fields into the controls inside a BeginSettingData and EndSettingData
        /// bracket, so the change events raised by these assignments see IsInSettingData.
        /// </summary>
        protected void SetControlData()
        {
            BeginSettingData();

            // The formula text comes from the base _element, not from _formula, although
            // SetDataInternal fills both from the same Data property.
            formulaTextBox.Text = _element.Data;

            dataTypeComboBox.SelectedIndex = (int)_dataType;

            digitsNumericUpDown.Value = _digits;
            decimalsNumericUpDown.Value = _decimals;

            paddingCheckBox.Checked = _padding;

            if (string.IsNullOrEmpty(_decimalSeparator))
                decimalSepComboBox.SelectedIndex = 0;
            else
            {
                // A saved separator that is not in the list is appended first, so that setting
                // Text shows it as an item.
                int idx = decimalSepComboBox.Items.IndexOf(_decimalSeparator);
                if (idx < 0) decimalSepComboBox.Items.Add(_decimalSeparator);
                decimalSepComboBox.Text = _decimalSeparator;
            }

            if (string.IsNullOrEmpty(_groupSeparator))
                groupSepComboBox.SelectedIndex = 0;
            else
            {
                int idx = groupSepComboBox.Items.IndexOf(_groupSeparator);
                if (idx < 0) groupSepComboBox.Items.Add(_groupSeparator);
                groupSepComboBox.Text = _groupSeparator;
            }

            UpdatePreviewData();

            EndSettingData();
        }

        /// <summary>
        /// Refreshes the preview from the current formula text, using the formatting values last
        /// stored in the fields.
        /// </summary>
        private void UpdatePreviewData()
        {
            // Skipped while controls are being filled, because the events raised then would
            // evaluate with half-loaded values, and skipped before the element is bound.
            if (IsInSettingData() || _calcFieldElement == null) return;

            string data = _calcFieldElement.GetDisplayData(formulaTextBox.Text, ElementDisplayFormatEnum.RealData);
            if (string.IsNullOrEmpty(data)) data = "12345.6789";

            System.Exception ex = null;
            previewTextBox.Text = EvaluateAndOutput(data, out ex);
        }

        /// <summary>
        /// Returns an empty string when there is no expression, and ex stays null. Otherwise the
        /// formatter and number format are built from the current fields, and the model reports any
        /// failure through ex instead of throwing.
        /// </summary>
        private string EvaluateAndOutput(string expression, out System.Exception ex)
        {
            // prepare for return value
            ex = null;
            string result = string.Empty;

            // evaluate an expression
            if (!string.IsNullOrEmpty(expression))
            {
                string formatter = CalcFieldElementModel.GenerateFormatter(_dataType, _digits, _decimals, _padding, _decimalSeparator, _groupSeparator);
                System.IFormatProvider formatInfo = CalcFieldElementModel.GetNumberFormatInfo(_decimalSeparator, _groupSeparator);
                result = CalcFieldElementModel.EvaluateAndOutput(_dataType, expression, formatter, formatInfo, _dictionary, out ex);
            }

            return result;
        }
        #endregion
    }
}
