/*
 * Edits a calculated-field element's formula and output format in a modal dialog with a live
 * preview. SelectDataUI passes the element to SetData, which copies its settings into the working
 * fields, and then shows the form; Load fills the lists, pushes the fields into the controls, and
 * forces a first refresh. Every control change goes through formulaTextBox_TextChanged, which
 * reads the controls back into the fields through GetUIData(false) to redraw the preview, then
 * enables or disables controls for the selected type. OK runs the same read with errors shown and
 * closes only if it succeeds. GetData then returns the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class ElementPropCalcFieldForm : OrionFormBase, IDataSelectorUI
    {
        CalcFieldElementModel _element = null;

        /// <summary>
        /// Working copies of the output settings. SetData loads them from the element, GetUIData
        /// overwrites them from the controls, and GetData returns them, so they hold the last
        /// values that were read.
        /// </summary>
        string _formula = String.Empty;
        CalcFieldElementDataTypeEnum _dataType = CalcFieldElementDataTypeEnum.Numeric;
        int _digits = 4;
        int _decimals = 0;
        bool _padding = false;
        string _decimalSeparator = String.Empty;
        string _groupSeparator = String.Empty;
        string _dictionary = String.Empty;

        /// <summary>
        /// Set while SetUIData fills the controls, so that the change events it raises skip the
        /// preview until every control holds its loaded value.
        /// </summary>
        bool _setUIData = false;

        public ElementPropCalcFieldForm()
        {
            this.InitializeComponent();
        }

        #region Private Methods

        private void ElementPropCalcFieldForm_Load(Object sender, EventArgs e)
        {
            // The order matters: the lists must be filled before SetUIData selects indexes in
            // them. The final call runs the first preview after _setUIData has been cleared again.
            this.InitializeUI();
            this.SetUIData();
            this.formulaTextBox_TextChanged(null, e);
        }

        private void embedButton_Click(Object sender, EventArgs e)
        {
            // insert the selected embeded element to the cursor position
            if (this.dataToEmbedComboBox.SelectedItem != null)
            {
                EmbedElementItem _item = this.dataToEmbedComboBox.SelectedItem as EmbedElementItem;
                // Assigning SelectedText replaces the current selection, or inserts at the caret
                // when nothing is selected. It also raises TextChanged, which refreshes the
                // preview.
                this.formulaTextBox.SelectedText = _item.DataToEmbed;
            }
        }

        private void formulaTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreviewData();
            this.UpdateControlStatus();
        }

        private void dataTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.formulaTextBox_TextChanged(sender, e);
        }

        private void dictButton_Click(Object sender, EventArgs e)
        {
            using (DictEditForm _form = new DictEditForm())
            {
                Dictionary<int, String> _dic = CalcFieldElementModel.StringToDictionary(this._dictionary);
                _form.SetData(_dic);

                // The stored dictionary is replaced only when the editor returns true.
                if (_form.EditDataUI(this))
                {
                    _dic = _form.GetData() as Dictionary<int, String>;
                    this._dictionary = CalcFieldElementModel.DictionaryToString(_dic);

                    // The digit count becomes the length of the longest non-empty value, with a
                    // minimum of 1. For example, the values "A" and "BCD" give 3 digits.
                    this._digits = 1;
                    foreach (var item in _dic)
                    {
                        if (!String.IsNullOrEmpty(item.Value) && this._digits < item.Value.Length)
                        {
                            this._digits = item.Value.Length;
                        }
                    }
                    // Setting the value raises digitsNumericUpDown_ValueChanged when the number
                    // changes, and that handler also refreshes the preview.
                    this.digitsNumericUpDown.Value = this._digits;

                    this.UpdatePreviewData();
                }
            }
        }

        private void paddingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.formulaTextBox_TextChanged(sender, e);
        }

        private void digitsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.formulaTextBox_TextChanged(sender, e);
        }

        private void decimalsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            int _decimals = (int)this.decimalsNumericUpDown.Value;
            int _digits = (int)this.digitsNumericUpDown.Value;
            // Keeps the digit count at least one above the decimal count. For example, if decimals
            // goes to 3 while digits is 2, the minimum becomes 4 and digits is raised to 4.
            // Raising digits triggers its own refresh through its change handler, so the else
            // branch refreshes only when no adjustment was needed.
            this.digitsNumericUpDown.Minimum = _decimals + 1;
            if (_digits < _decimals + 1)
            {
                _digits = _decimals + 1;
                this.digitsNumericUpDown.Value = _digits;
            }
            else
            {
                this.formulaTextBox_TextChanged(sender, e);
            }
        }

        private void decimalSepComboBox_TextChanged(object sender, EventArgs e)
        {
            this.formulaTextBox_TextChanged(sender, e);
        }

        private void groupSepComboBox_TextChanged(object sender, EventArgs e)
        {
            this.formulaTextBox_TextChanged(sender, e);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK only when validation and preview evaluation both succeed.
            // On failure GetUIData has already shown the error and moved focus.
            if (this.GetUIData(true))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void InitializeUI()
        {
            EmbedElementItem[] _emUserItems = this._element.PrintheadData.GetEmbedElementList(this._element, false, true);
            this.dataToEmbedComboBox.Items.AddRange(_emUserItems.ToArray());

            // Index 0 of each separator list acts as the default. For decimals it is "."; for
            // grouping it is the localized "none" entry, which GetUIData turns into an empty
            // separator.
            this.decimalSepComboBox.Items.Add(@".");
            this.decimalSepComboBox.Items.Add(@",");
            this.groupSepComboBox.Items.Add(ThisUtils.GetResourceString("ALL_ITEM_NONE"));
            this.groupSepComboBox.Items.Add(@".");
            this.groupSepComboBox.Items.Add(@",");

            // if dictionary isn't supported by printer, if current data type is dictionary then remain, else remove dictionary item from data type list control. 
            if (!this._element.PrintheadData.PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.SetBarcodeDictionary))
            {
                if (this._element.DataType != CalcFieldElementDataTypeEnum.Dictionary &&
                    this._element.DataType != CalcFieldElementDataTypeEnum.Base64)
                {
                    this.dataTypeComboBox.Items.RemoveAt((int)CalcFieldElementDataTypeEnum.Dictionary);
                    this.dataTypeComboBox.Items.RemoveAt((int)CalcFieldElementDataTypeEnum.Base64);
                }
            }
        }

        private void SetUIData()
        {
            this._setUIData = true;

            // The formula is taken straight from the element, not from _formula, which stays empty
            // until GetUIData runs.
            this.formulaTextBox.Text = this._element.Data;
            this.dataTypeComboBox.SelectedIndex = (int)this._dataType;
            this.digitsNumericUpDown.Value = this._digits;
            this.decimalsNumericUpDown.Value = this._decimals;
            this.paddingCheckBox.Checked = this._padding;

            int _index;

            if (String.IsNullOrEmpty(this._decimalSeparator))
                this.decimalSepComboBox.SelectedIndex = 0;
            else
            {
                // A stored separator that is not in the list is appended first, so that setting
                // Text shows it as an existing entry.
                _index = this.decimalSepComboBox.Items.IndexOf(this._decimalSeparator);
                if (_index < 0)
                    this.decimalSepComboBox.Items.Add(this._decimalSeparator);
                this.decimalSepComboBox.Text = this._decimalSeparator;
            }

            if (String.IsNullOrEmpty(this._groupSeparator))
                this.groupSepComboBox.SelectedIndex = 0;
            else
            {
                _index = this.groupSepComboBox.Items.IndexOf(this._groupSeparator);
                if (_index < 0)
                    groupSepComboBox.Items.Add(this._groupSeparator);
                this.groupSepComboBox.Text = this._groupSeparator;
            }

            this._setUIData = false;
        }

        private Boolean GetUIData(Boolean displayError)
        {
            Control _control = null;
            try
            {
                // The preview is cleared first, so any validation failure below leaves it empty.
                this.previewTextBox.Text = String.Empty;
                this._formula = this.formulaTextBox.Text;
                if (String.IsNullOrEmpty(this._formula))
                {
                    _control = this.formulaTextBox;
                    throw new Exception("Please input a valid formula.");
                }
                this._dataType = (CalcFieldElementDataTypeEnum)this.dataTypeComboBox.SelectedIndex;
                // Base64 forces 1 digit. Dictionary keeps _digits as it is, because that value
                // comes from the dictionary editor or from SetData, not from the control.
                if (this._dataType == CalcFieldElementDataTypeEnum.Base64) this._digits = 1;
                else if (this._dataType != CalcFieldElementDataTypeEnum.Dictionary) this._digits = (int)this.digitsNumericUpDown.Value;
                // Only the Numeric type keeps decimals; every other type is stored with 0.
                if (this._dataType == CalcFieldElementDataTypeEnum.Numeric) this._decimals = (int)this.decimalsNumericUpDown.Value;
                else this._decimals = 0;
                this._padding = paddingCheckBox.Checked;
                this._decimalSeparator = this.decimalSepComboBox.Text;
                // An empty decimal separator is an error only when decimals are used. Otherwise it
                // defaults to ".".
                if (String.IsNullOrEmpty(this._decimalSeparator))
                {
                    if (this._decimals > 0)
                    {
                        _control = this.decimalSepComboBox;
                        throw new Exception(ThisUtils.GetResourceString("CALCFIELD_ERROR_DECIMALSEP"));
                    }
                    this._decimalSeparator = @".";
                }
                if (this.groupSepComboBox.SelectedIndex == 0) this._groupSeparator = String.Empty;
                else this._groupSeparator = this.groupSepComboBox.Text;

                // The formula is resolved to real data for a sample evaluation. If that yields
                // nothing, a fixed sample value is used, so the format can still be checked.
                String _input = this._element.GetDisplayData(this._formula, ElementDisplayFormatEnum.RealData);
                if (String.IsNullOrEmpty(_input)) _input = @"1234.56789";
                Exception _ex = null;
                this.previewTextBox.Text = this.EvaluateAndOutput(_input, out _ex);
                if (_ex != null)
                {
                    _control = this.formulaTextBox;
                    // Evaluation errors are wrapped in a localized message, and the original
                    // exception is kept as the inner exception.
                    throw new Exception(ThisUtils.GetResourceString("CALCFIELD_ERROR_FORMULA", _ex.Message), _ex);
                }
                return true;
            }
            catch (Exception ex)
            {
                // With displayError false, as in the live preview, failures are silent and only
                // leave the preview empty. Exceptions with an empty message are never shown.
                if (displayError && ex.Message != String.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                if (_control != null && _control.CanFocus)
                {
                    _control.Focus();
                }
                return false;
            }
        }

        /// <summary>
        /// Builds the formatter and number format from the current fields, so GetUIData must fill
        /// those fields before it calls this. An empty expression returns an empty string with ex
        /// left null.
        /// </summary>
        private String EvaluateAndOutput(String expression, out Exception ex)
        {
            ex = null;
            String output = String.Empty;
            if (!String.IsNullOrEmpty(expression))
            {
                String _formatter = CalcFieldElementModel.GenerateFormatter(this._dataType, this._digits, this._decimals, this._padding
                    , this._decimalSeparator, this._groupSeparator);

                System.IFormatProvider _provider = CalcFieldElementModel.GetNumberFormatInfo(this._decimalSeparator, this._groupSeparator);
                output = CalcFieldElementModel.EvaluateAndOutput(this._dataType, expression, _formatter, _provider, this._dictionary, out ex);
            }
            return output;
        }

        private void UpdatePreviewData()
        {
            // Returns early while SetUIData is loading controls, or before SetData has supplied an
            // element.
            if (this._setUIData || this._element == null) return;
            String _input = this._element.GetDisplayData(this.formulaTextBox.Text, ElementDisplayFormatEnum.RealData);
            if (String.IsNullOrEmpty(_input)) _input = "12345.6789";
            this.GetUIData(false);
        }

        private void UpdateControlStatus()
        {
            CalcFieldElementDataTypeEnum _dataType = CalcFieldElementDataTypeEnum.Numeric;
            if (this.dataTypeComboBox.SelectedIndex >= 0)
            {
                _dataType = (CalcFieldElementDataTypeEnum)this.dataTypeComboBox.SelectedIndex;
            }

            if (_dataType != CalcFieldElementDataTypeEnum.Numeric)  // other type work as integer, so must set decimals to 0.
            {
                // Resetting decimals raises decimalsNumericUpDown_ValueChanged only if the value
                // actually changes, and that handler re-enters this refresh. On the second pass
                // the value is already 0, so the chain stops.
                this.decimalsNumericUpDown.Value = 0;
            }

            this.dictButton.Visible = _dataType == CalcFieldElementDataTypeEnum.Dictionary;
            this.decimalsLabel.Enabled = this.decimalsNumericUpDown.Enabled = _dataType == CalcFieldElementDataTypeEnum.Numeric;
            // A decimal separator is editable only for Numeric with at least one decimal; this
            // matches the check in GetUIData.
            this.decimalSepLabel.Enabled = this.decimalSepComboBox.Enabled = _dataType == CalcFieldElementDataTypeEnum.Numeric
                && this.decimalsNumericUpDown.Value > 0;
            this.groupSepComboBox.Enabled = this.groupSepLabel.Enabled = _dataType == CalcFieldElementDataTypeEnum.Integer
                || _dataType == CalcFieldElementDataTypeEnum.Numeric;
            // Base64 and Dictionary set their own digit counts, so padding and digits are disabled
            // for them.
            this.paddingCheckBox.Enabled = this.digitsNumericUpDown.Enabled = this.digitsLabel.Enabled =
                _dataType != CalcFieldElementDataTypeEnum.Base64 && _dataType != CalcFieldElementDataTypeEnum.Dictionary;
            // Enabling OK uses the trimmed text, while GetUIData only rejects an empty untrimmed
            // formula.
            this.okButton.Enabled = !String.IsNullOrEmpty(this.formulaTextBox.Text.Trim());
        }

        #endregion Private Methods

        #region IDataSelectorUI API

        public void SetData(object parms)
        {
            CalcFieldElementModel _element = parms as CalcFieldElementModel;
            // Anything that is not a CalcFieldElementModel is ignored, and the previous state is
            // kept.
            if (_element != null)
            {
                this._element = _element;
                this._dataType = this._element.DataType;
                this._decimals = this._element.Decimals;
                // Padding is taken as on when the element's Padding string equals "0".
                this._padding = this._element.Padding == "0";
                this._digits = this._element.Digits;
                this._decimalSeparator = this._element.DecimalSeparator;
                this._groupSeparator = this._element.GroupSeparator;
                this._dictionary = this._element.Dictionary;
            }
        }

        public object GetData()
        {
            // The slot order is fixed: formula, data type, digits, decimals, padding, decimal
            // separator, group separator, dictionary. Callers unpack the results by position.
            Object[] _results = new Object[8];
            _results[0] = this._formula;
            _results[1] = this._dataType;
            _results[2] = this._digits;
            _results[3] = this._decimals;
            _results[4] = this._padding;
            _results[5] = this._decimalSeparator;
            _results[6] = this._groupSeparator;
            _results[7] = this._dictionary;
            return _results;
        }

        /// <summary>
        /// args[0] must be the element to edit. The result is true only when the dialog closed with
        /// OK, which okButton_Click sets; the cancel button and closing the window do not set OK.
        /// </summary>
        public bool SelectDataUI(System.Windows.Forms.IWin32Window parent, params Object[] args)
        {
            this.SetData(args[0]);
            DialogResult _result = this.ShowDialog(parent);
            this.Close();
            return _result == System.Windows.Forms.DialogResult.OK;
        }

        #endregion IDataSelectorUI API
    }
}
