/*
 * Edits one counter element's settings through a child property form: format, trigger,
 * start/stop/current/step values, direction, alignment, padding, recall, auto-reset, rollover
 * signal and lower case. SetDataInternal copies the model into the underscore fields, clamps them,
 * pushes them into the controls and refreshes enabled and visible states. GetDataInternal reads
 * the controls back into the same fields and then writes them to the model. The fields are the
 * shared working copy between model and controls. The combo box index for the format is cast
 * directly to CounterElementDataFormatEnum, so the format list order must match the enum values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIMessageEditor
{
    /// <summary>
    /// Element property form for the counter data
    /// </summary>
    public class ElementPropertyCounterChildForm : ElementPropertyChildFormBase
    {
        /// <summary>
        /// The edited element cast from _element; it is null until InitializeDataAndControls runs,
        /// and every later data method dereferences it.
        /// </summary>
        CounterElementModel _counterElement = null;
        /// <summary>
        /// Holds the format that the current start/stop/current text was written in; the
        /// format-change handler reads with it before replacing it.
        /// </summary>
        CounterElementDataFormatEnum _dataFormat;
        string _trigger = string.Empty;
        long _start;
        long _stop;
        long _current;
        long _step;
        CounterElementDirectionEnum _direction;
        JustificationEnum _justification;
        PaddingEnum _padding;
        /// <summary>
        /// Holds one of three kinds of value: the rollover constant, a time string, or a shift
        /// element Id. SetControlData maps it to the auto-reset combo index.
        /// </summary>
        string _resetTime;
        bool _recall;
        bool _rolloverSignal;
        bool _lowerCase;

        private Label counterStartLabel;
        private Label counterStopLabel;
        private Label counterCurrentLabel;
        private Label counterStepLabel;
        private Label counterTypeLabel;
        private ComboBox counterTypeComboBox;
        private Label counterTriggerLabel;
        private ComboBox counterTriggerComboBox;
        private Label directionLabel;
        private Label alignmentLabel;
        private RadioButton alignmentCenterRadioButton;
        private RadioButton alignmentLeftRadioButton;
        private RadioButton alignmentRightRadioButton;
        private CheckBox paddingZeroCheckBox;
        private CheckBox recallCheckBox;
        /// <summary>
        /// The numeric boxes and the alpha text boxes occupy the same slots; UpdateUIStatus shows
        /// the numeric set only for the Numeric format and the text set otherwise.
        /// </summary>
        private NumericUpDown counterStartNumericUpDown;
        private NumericUpDown counterStopNumericUpDown;
        private NumericUpDown counterCurrentNumericUpDown;
        private NumericUpDown counterStepNumericUpDown;
        private TextBox alphaStartTextBox;
        private TextBox alphaStopTextBox;
        private TextBox alphaCurrentTextBox;
        private Label autoResetLabel;
        private DateTimePicker resetTimeDateTime;
        private ComboBox autoResetComboBox;
        private Panel directionPanel;
        private RadioButton directionDownRadioButton;
        private RadioButton directionUpRadioButton;
        private Label resetTimeLabel;
        private CheckBox rolloverSignalCheckBox;
        private CheckBox lowerCaseCheckBox;
        /// <summary>
        /// component class
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        //********************************************************************************
        // Form Constructor
        //********************************************************************************
        #region Counter Constructor

        public ElementPropertyCounterChildForm()
        {
            // Creates the controls and wires every change event, including Load, which fills the
            // format list.
            InitializeComponent();
        }

        #endregion


        #region Form Events
        //********************************************************************************
        // Form Initialization
        //********************************************************************************

        /// <summary>
        /// Form event handler on load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ElementPropertyCounterChildForm_Load(object sender, EventArgs e)
        {
            // Copies the type label's font so the reset time label matches it while its colour is
            // managed by hand in UpdateUIStatus.
            resetTimeLabel.Font = counterTypeLabel.Font;

            // Item positions become enum values through casts elsewhere, so this list's order must
            // follow CounterElementDataFormatEnum.
            IList<string> dataFormatList = CounterElementModel.GetDataFormatList();
            counterTypeComboBox.Items.Clear();
            for (int i = 0; i < dataFormatList.Count; i++)
            {
                counterTypeComboBox.Items.Add(dataFormatList[i]);
            }
        }

        /// <summary>
        /// event handler when the data format typ is changed, update the displayed value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void counterTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SetControlData assigns SelectedIndex itself between BeginSettingData and
            // EndSettingData, and this guard returns early while IsInSettingData is true.
            if (IsInSettingData()) return;

            // Reads the edited values using the previous format before _dataFormat changes. For
            // example, if Numeric shows start 10 and stop 20 and the user picks another format, 10
            // and 20 are read from the numeric boxes and then redisplayed as text in the new
            // format.
            GetControlData_StartStopCurrentValue(_dataFormat); // Get data that has been edited before switched

            _dataFormat = (CounterElementDataFormatEnum)counterTypeComboBox.SelectedIndex;
            // Rewrites every control, including the text boxes, in the new format and resets their
            // MaxLength to the new width.
            SetControlData(); // Update the displayed values 
            UpdateElementProperties();
        }

        /// <summary>
        /// event handler of key pressing in text box of starting/stop value
        /// note: one letter can be input to textbox and the the textbox will be validated on validated event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void alphaStartStopTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // if the key is a system control key then return
            if (GeneralUtility.IsSystemShortcutChar(e.KeyChar))
            {
            }
            else
            {
                // Compares an upper-cased copy so lower-case keys pass the same range checks; the
                // key that is kept is re-cased below.
                char keyChar = char.ToUpper(e.KeyChar);
                // Reads the format from the combo box, not _dataFormat, so filtering follows the
                // live selection.
                CounterElementDataFormatEnum counterType = (CounterElementDataFormatEnum)counterTypeComboBox.SelectedIndex;

                if (counterType == CounterElementDataFormatEnum.Alpha ||
                    counterType == CounterElementDataFormatEnum.Alpha0Based)
                {
                    // Alpha and Alpha0Based accept only letters A to Z, and a key marked Handled
                    // is discarded.
                    if (keyChar < 'A' || keyChar > 'Z') e.Handled = true;
                }
                else if (counterType == CounterElementDataFormatEnum.AlphaNumeric)
                {
                    // AlphaNumeric accepts the digits 0 to 9 and the letters A to Z.
                    if ((keyChar < '0' || keyChar > '9') && (keyChar < 'A' || keyChar > 'Z')) e.Handled = true;
                }
                else if (counterType == CounterElementDataFormatEnum.Hex)
                {
                    // Hex accepts 0 to 9 and A to F, so typing g is rejected while f is kept.
                    if ((keyChar < '0' || keyChar > '9') && (keyChar < 'A' || keyChar > 'F')) e.Handled = true;
                }
                else if (counterType == CounterElementDataFormatEnum.Octal)
                {
                    // Octal accepts only 0 to 7. Formats not listed here, such as Numeric, leave
                    // the key unfiltered.
                    if (keyChar < '0' || keyChar > '7') e.Handled = true;
                }

                if (!e.Handled)
                {
                    // Forces the kept character to the case chosen by the _lowerCase field, which
                    // is refreshed only when data is set or read, not when the checkbox is
                    // clicked.
                    if (_lowerCase) e.KeyChar = char.ToLower(e.KeyChar);
                    else e.KeyChar = char.ToUpper(e.KeyChar);
                }
            }
        }

        /// <summary>
        /// generic data changed event handler of  ui controls for this form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void generalUIDataChangedEventHandler(object sender, EventArgs e)
        {
            // Shared by almost every control, including the alpha text boxes' Validated events, so
            // edits reach UpdateElementProperties without a per-control handler.
            UpdateElementProperties();
        }

        #endregion

        #region Protected Override Funcitons
        //********************************************************************************
        // Internal functions
        //********************************************************************************

        /// <summary>
        /// Initialize data model and related controls properties
        /// </summary>
        protected override void InitializeDataAndControls()
        {
            // Must run before SetDataInternal or GetDataInternal, because both use _counterElement
            // and the combo box lists filled here.
            _counterElement = _element as CounterElementModel;

            counterTriggerComboBox.Items.Clear();
            // Index 0 is always the print trigger. SetControlData and GetControlData both treat
            // index 0 as that value, and any other index as a counter Id.
            counterTriggerComboBox.Items.Add(ThisUtils.GetResourceString("COUNTER_PROP_PRINTTRIGGER"));
            foreach (CounterElementModel otherCounterElement in _counterElement.PrintheadData.CounterElements)
            {
                // skip self, and also skip referenced counters as trigger of self (to avoid circular trigger)
                if (otherCounterElement == _counterElement ||
                    _counterElement.PrintheadData.IsCounterRecursivelyReferencedAsTrigger(otherCounterElement, _counterElement))
                {
                    // Leaves out the element itself and any counter that already reaches it
                    // through triggers, so a cycle of triggers cannot be selected.
                    continue;
                }

                counterTriggerComboBox.Items.Add(otherCounterElement.Id);
            }

            long maxCounterValue = CounterElementModel.GetMaxCounterValue();

            // Each numeric box gets the range 0 to the model maximum. SetControlData later narrows
            // the current box to the span between start and stop.
            counterStartNumericUpDown.Minimum = 0;
            counterStartNumericUpDown.Maximum = maxCounterValue;
            counterStopNumericUpDown.Minimum = 0;
            counterStopNumericUpDown.Maximum = maxCounterValue;
            counterCurrentNumericUpDown.Minimum = 0;
            counterCurrentNumericUpDown.Maximum = maxCounterValue;
            counterStepNumericUpDown.Minimum = 0;
            counterStepNumericUpDown.Maximum = maxCounterValue;

            // Initialize auto reset data
            autoResetComboBox.Items.Clear();
            // Replaces the designer's items. Index 0 is rollover, index 1 is a daily time, and
            // index 2 onward is one shift each, in ShiftElements order.
            autoResetComboBox.Items.Add(ThisUtils.GetResourceString("COUNTER_PROP_RESETROLLOVER"));
            autoResetComboBox.Items.Add(ThisUtils.GetResourceString("COUNTER_PROP_RESETDAILY"));
            foreach (ShiftElementModel shiftElement in _counterElement.PrintheadData.ShiftElements)
            {
                autoResetComboBox.Items.Add(ThisUtils.GetResourceString("COUNTER_PROP_RESETBYSHIFT", shiftElement.Id));
            }
        }

        /// <summary>
        /// Internal implementation to set data to the form and its controls
        /// </summary>
        protected override void SetDataInternal()
        {
            _dataFormat = _counterElement.Format;
            _trigger = _counterElement.Trigger;
            _start = _counterElement.Start;
            _stop = _counterElement.Stop;
            _current = _counterElement.Current;
            _step = _counterElement.Step;
            _direction = _counterElement.Direction;
            _justification = _counterElement.Justification;
            _padding = _counterElement.Padding;
            _recall = _counterElement.Recall;
            _resetTime = _counterElement.ResetTime;
            _rolloverSignal = _counterElement.RolloverSignal;
            _lowerCase = _counterElement.LowerCase;

            // Clamps the values copied from the model before SetControlData assigns them to
            // numeric boxes whose Maximum is the model maximum.
            ValidateStartStopCurrentValue();

            SetControlData();

            // Runs after SetControlData because it reads the combo box selections that
            // SetControlData has just set.
            UpdateUIStatus();
        }

        /// <summary>
        /// Internal implementation to get data from the form and its controls
        /// </summary>
        protected override void GetDataInternal()
        {
            // Refreshes every field from the controls first, so the model receives the user's
            // latest edits, including normalized alpha text.
            GetControlData();

            _counterElement.Format = _dataFormat;
            _counterElement.Trigger = _trigger;
            _counterElement.Start = _start;
            _counterElement.Stop = _stop;
            _counterElement.Current = _current;
            _counterElement.Step = _step;
            _counterElement.Direction = _direction;
            _counterElement.Justification = _justification;
            _counterElement.Padding = _padding;
            _counterElement.Recall = _recall;
            _counterElement.ResetTime = _resetTime;
            _counterElement.RolloverSignal = _rolloverSignal;
            _counterElement.LowerCase = _lowerCase;
        }

        /// <summary>
        /// Update ui control status based on combobox and other ui control status
        /// </summary>
        protected override void UpdateUIStatus()
        {
            // Uses the combo box selection, so it reflects a format change before GetControlData
            // updates _dataFormat.
            CounterElementDataFormatEnum dataFormat = (CounterElementDataFormatEnum)counterTypeComboBox.SelectedIndex;

            bool isDecimal = dataFormat == CounterElementDataFormatEnum.Numeric;
            counterStartNumericUpDown.Visible = isDecimal;
            counterStopNumericUpDown.Visible = isDecimal;
            counterCurrentNumericUpDown.Visible = isDecimal;

            alphaStartTextBox.Visible = !isDecimal;
            alphaStopTextBox.Visible = !isDecimal;
            alphaCurrentTextBox.Visible = !isDecimal;

            PrinterModel printer = _element.PrintheadData.Printhead.Printer;
            // Recall is available only when the printer supports it and the auto-reset choice is
            // rollover, index 0.
            recallCheckBox.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.CounterRecallable) && autoResetComboBox.SelectedIndex == 0;

            // The time picker and its label are enabled only for the daily reset choice, index 1.
            resetTimeLabel.Enabled = resetTimeDateTime.Enabled = autoResetComboBox.SelectedIndex == 1;

            // it appears the above is not working and the label does not change color, so do the extra work here
            if (resetTimeDateTime.Enabled) resetTimeLabel.ForeColor = counterTypeLabel.ForeColor;
            else resetTimeLabel.ForeColor = SystemColors.GrayText;

            // Each of these checkboxes is shown only when the printer reports the matching
            // feature. Lower case also requires the ZPLLabel host setting.
            rolloverSignalCheckBox.Visible = printer.IsFeatureSupported(PrinterFeatureEnum.CounterRolloverSignalSupported);

            lowerCaseCheckBox.Visible = Host.Settings.ZPLLabel && printer.IsFeatureSupported(PrinterFeatureEnum.CounterLowerCaseSupported);
        }
        #endregion

        #region Helper Methods
        //********************************************************************************
        // Counter Preperties
        //********************************************************************************

        /// <summary>
        /// Validate counter start stop current values based on the format, and adjust values if invalid---just to be safe
        /// </summary>
        protected void ValidateStartStopCurrentValue()
        {
            // First caps each value at the model maximum. Then current is kept inside the span of
            // start and stop, in either order.
            long maxCounterValue = CounterElementModel.GetMaxCounterValue();
            if (_start > maxCounterValue) _start = maxCounterValue;
            if (_stop > maxCounterValue) _stop = maxCounterValue;
            if (_current > maxCounterValue) _current = maxCounterValue;

            // For example, start 50, stop 10 and current 5 give min 10 and max 50, so current
            // becomes 10. A current of 70 would become 50.
            long min = _start < _stop ? _start : _stop;
            long max = _start < _stop ? _stop : _start;
            if (_current < min) _current = min;
            if (_current > max) _current = max;
        }

        /// <summary>
        /// Get the start/stop/current value of the control, update _start/_stop/_current value, and set proper back value based on the parse result
        /// </summary>
        /// <param name="dataFormat"></param>
        protected void GetControlData_StartStopCurrentValue(CounterElementDataFormatEnum dataFormat)
        {
            // The dataFormat argument picks which set of controls to read. The alpha branch parses
            // with the _dataFormat field.
            if (dataFormat == CounterElementDataFormatEnum.Numeric)
            {
                _start = (long)counterStartNumericUpDown.Value; // ignore bool return
                _stop = (long)counterStopNumericUpDown.Value;
                _current = (long)counterCurrentNumericUpDown.Value;
            }
            else
            {
                // Each alpha value is parsed back to a number. The text box is then rewritten in
                // canonical form for that number, before the clamp at the end.
                CounterElementModel.TryParseCounterString(alphaStartTextBox.Text, _dataFormat, out _start);
                ValidateControlValue(alphaStartTextBox, _start);
                CounterElementModel.TryParseCounterString(alphaStopTextBox.Text, _dataFormat, out _stop);
                ValidateControlValue(alphaStopTextBox, _stop);
                CounterElementModel.TryParseCounterString(alphaCurrentTextBox.Text, _dataFormat, out _current);
                ValidateControlValue(alphaCurrentTextBox, _current);
            }
            // The final clamp works on the fields only; the controls keep the values just read or
            // rewritten.
            ValidateStartStopCurrentValue();
        }

        /// <summary>
        /// Validate the control's text value against the 'real value'; adjust text value if not matches
        /// </summary>
        protected void ValidateControlValue(TextBox textBox, long value)
        {
            // Formats the parsed number with the current format and case. The box is rewritten
            // only when the result differs from what the user typed.
            string text = CounterElementModel.CounterToString(value, _dataFormat, _lowerCase);
            if (!text.Equals(textBox.Text))
            {
                textBox.Text = text;
            }
        }

        /// <summary>
        /// Get ui control value and store to corresponding private members
        /// </summary>
        protected void GetControlData()
        {
            _dataFormat = (CounterElementDataFormatEnum)counterTypeComboBox.SelectedIndex;

            // Index 0 maps to the print-trigger constant, and any other selection stores the
            // chosen counter Id from the combo box text.
            if (counterTriggerComboBox.SelectedIndex == 0) _trigger = CounterElementModel.VALUE_COUNTER_PRINT_TRIGGER;
            else _trigger = counterTriggerComboBox.Text;

            // Reads the values with the format just read from the combo box, so they are parsed in
            // the format the user sees.
            GetControlData_StartStopCurrentValue(_dataFormat);

            _step = (long)counterStepNumericUpDown.Value;

            // The designer checks Up, Left and the first reset choice by default, so each group
            // yields a value even before data is set.
            if (directionUpRadioButton.Checked) _direction = CounterElementDirectionEnum.Up;
            else _direction = CounterElementDirectionEnum.Down;

            if (alignmentLeftRadioButton.Checked) _justification = JustificationEnum.Left;
            else if (alignmentCenterRadioButton.Checked) _justification = JustificationEnum.Center;
            else _justification = JustificationEnum.Right;

            _padding = paddingZeroCheckBox.Checked ? PaddingEnum.Zero : PaddingEnum.Space;

            _recall = recallCheckBox.Checked;

            // A SelectedIndex of -1 (no selection) is treated as rollover, like index 0.
            if (autoResetComboBox.SelectedIndex <= 0) _resetTime = CounterElementModel.VALUE_COUNTER_ROLLOVER;
            else if (autoResetComboBox.SelectedIndex == 1)
            {
                // Keeps the picker's displayed text as the reset time, with 00:00 used when that
                // text is empty.
                if (!string.IsNullOrEmpty(resetTimeDateTime.Text)) _resetTime = resetTimeDateTime.Text;
                else _resetTime = "00:00";
            }
            else
            {
                List<ElementModel> shiftElementList = _counterElement.PrintheadData.GetShiftElements();
                // Reverses the +2 offset used when the combo box was filled. For example, index 3
                // selects the second shift element.
                _resetTime = shiftElementList[autoResetComboBox.SelectedIndex - 2].Id;
            }

            _rolloverSignal = rolloverSignalCheckBox.Checked;
            _lowerCase = lowerCaseCheckBox.Checked;
        }

        /// <summary>
        /// Set data from '_xxx' private members to ui form controls
        /// </summary>
        protected void SetControlData()
        {
            // The guard checked by the format-change handler stays on until EndSettingData at the
            // end of this method.
            BeginSettingData();

            // The enum value becomes the list position, which relies on the same order as
            // GetDataFormatList.
            counterTypeComboBox.SelectedIndex = (int)_dataFormat;

            // Matches the print trigger without regard to case. Any other trigger is looked up by
            // its exact Id, and IndexOf gives -1, which clears the selection, when the Id is not
            // listed.
            if (CounterElementModel.VALUE_COUNTER_PRINT_TRIGGER.Equals(_trigger, StringComparison.InvariantCultureIgnoreCase)) counterTriggerComboBox.SelectedIndex = 0;
            else counterTriggerComboBox.SelectedIndex = counterTriggerComboBox.Items.IndexOf(_trigger);

            long min = _start < _stop ? _start : _stop;
            long max = _start < _stop ? _stop : _start;

            long start, stop;
            // Start and stop are reordered to suit the direction. With _start 10, _stop 50 and
            // direction Down, the boxes show start 50 and stop 10.
            if (_direction == CounterElementDirectionEnum.Up)
            {
                start = min;
                stop = max;
            }
            else
            {
                start = max;
                stop = min;
            }

            // adjust new current value as well
            if (_current > max) _current = max;
            // NumericUpDown rejects a Value outside Minimum and Maximum, so current is clamped
            // here and the current box's range is set before its Value.
            if (_current < min) _current = min;

            counterStartNumericUpDown.Value = start;
            counterStopNumericUpDown.Value = stop;
            counterCurrentNumericUpDown.Minimum = min;
            counterCurrentNumericUpDown.Maximum = max;
            counterCurrentNumericUpDown.Value = _current;

            // The text boxes limit typed length to the widest value the format can show.
            int counterWidth = CounterElementModel.GetMaxCounterWidth(_dataFormat);
            alphaStartTextBox.MaxLength = counterWidth;
            alphaStopTextBox.MaxLength = counterWidth;
            alphaCurrentTextBox.MaxLength = counterWidth;
            alphaStartTextBox.Text = CounterElementModel.CounterToString(start, _dataFormat, _lowerCase);
            alphaStopTextBox.Text = CounterElementModel.CounterToString(stop, _dataFormat, _lowerCase);
            alphaCurrentTextBox.Text = CounterElementModel.CounterToString(_current, _dataFormat, _lowerCase);

            counterStepNumericUpDown.Value = _step;

            if (_direction == CounterElementDirectionEnum.Up) directionUpRadioButton.Checked = true;
            else directionDownRadioButton.Checked = true;

            // Zero padding forces Left alignment whatever _justification holds, so a zero-padded
            // counter always opens as left-aligned.
            if (_justification == JustificationEnum.Left || _padding == PaddingEnum.Zero) alignmentLeftRadioButton.Checked = true;
            else if (_justification == JustificationEnum.Center) alignmentCenterRadioButton.Checked = true;
            else alignmentRightRadioButton.Checked = true;

            // The Alpha format cannot use zero padding, so the option is turned off and
            // cleared.
            if (_dataFormat == CounterElementDataFormatEnum.Alpha)
            {
                // Only Alpha clears and disables zero padding; Alpha0Based and the other formats
                // keep the option.
                paddingZeroCheckBox.Enabled = false;
                paddingZeroCheckBox.Checked = false;
            }
            else
            {
                paddingZeroCheckBox.Enabled = true;
                // The checkbox caption shows the format's own zero digit, so the label follows the
                // selected format and case.
                paddingZeroCheckBox.Text = ThisUtils.GetResourceString("COUNTER_PROP_PADDINGWITH0", CounterElementModel.CounterToString(0, _dataFormat, _lowerCase));
                paddingZeroCheckBox.Checked = _padding == PaddingEnum.Zero;
            }

            recallCheckBox.Checked = _recall;

            // Clears the picker so a time from earlier data does not remain when the new reset
            // choice is not daily.
            resetTimeDateTime.ResetText();
            if (string.IsNullOrEmpty(_resetTime) || _resetTime == CounterElementModel.VALUE_COUNTER_ROLLOVER)
            {
                autoResetComboBox.SelectedIndex = 0;
            }
            else if (_resetTime.StartsWith(ShiftElementModel.IdPrefix))
            {
                List<ShiftElementModel> shiftElementList = _counterElement.PrintheadData.ShiftElements;
                for (int i = 0; i < shiftElementList.Count; i++)
                {
                    if (_resetTime.Equals(shiftElementList[i].Id, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Adds 2 to skip the rollover and daily entries, matching the order used
                        // by InitializeDataAndControls.
                        autoResetComboBox.SelectedIndex = i + 2;
                        break;
                    }
                }
            }
            else
            {
                DateTime time;
                // A reset time that is neither rollover nor a shift Id is used as a daily time
                // only if DateTime.TryParse accepts it.
                if (DateTime.TryParse(_resetTime, out time))
                {
                    autoResetComboBox.SelectedIndex = 1;
                    resetTimeDateTime.Text = _resetTime;
                }
            }
            // Falls back to rollover when no branch produced a selection.
            if (autoResetComboBox.SelectedIndex < 0) autoResetComboBox.SelectedIndex = 0;

            rolloverSignalCheckBox.Checked = _rolloverSignal;
            lowerCaseCheckBox.Checked = _lowerCase;

            EndSettingData();
        }

        #endregion

        #region Dispose / Component Designer generated code
        //********************************************************************************
        // Dispose
        //********************************************************************************

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only on explicit disposal, then lets the
            // base class release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code


        /// <summary>
        /// Builds and lays out every control from the form's resources, sets the Up, Left and two
        /// reset items as defaults, and attaches the change handlers; the two reset items are later
        /// replaced by InitializeDataAndControls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyCounterChildForm));
            this.counterStartLabel = new System.Windows.Forms.Label();
            this.counterStopLabel = new System.Windows.Forms.Label();
            this.counterCurrentLabel = new System.Windows.Forms.Label();
            this.counterStepLabel = new System.Windows.Forms.Label();
            this.counterTypeLabel = new System.Windows.Forms.Label();
            this.counterTypeComboBox = new System.Windows.Forms.ComboBox();
            this.counterTriggerLabel = new System.Windows.Forms.Label();
            this.counterTriggerComboBox = new System.Windows.Forms.ComboBox();
            this.directionLabel = new System.Windows.Forms.Label();
            this.alignmentLabel = new System.Windows.Forms.Label();
            this.alignmentCenterRadioButton = new System.Windows.Forms.RadioButton();
            this.alignmentLeftRadioButton = new System.Windows.Forms.RadioButton();
            this.alignmentRightRadioButton = new System.Windows.Forms.RadioButton();
            this.paddingZeroCheckBox = new System.Windows.Forms.CheckBox();
            this.recallCheckBox = new System.Windows.Forms.CheckBox();
            this.counterStartNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.counterStopNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.counterCurrentNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.counterStepNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.alphaStartTextBox = new System.Windows.Forms.TextBox();
            this.alphaStopTextBox = new System.Windows.Forms.TextBox();
            this.alphaCurrentTextBox = new System.Windows.Forms.TextBox();
            this.autoResetLabel = new System.Windows.Forms.Label();
            this.resetTimeDateTime = new System.Windows.Forms.DateTimePicker();
            this.autoResetComboBox = new System.Windows.Forms.ComboBox();
            this.directionPanel = new System.Windows.Forms.Panel();
            this.directionDownRadioButton = new System.Windows.Forms.RadioButton();
            this.directionUpRadioButton = new System.Windows.Forms.RadioButton();
            this.resetTimeLabel = new System.Windows.Forms.Label();
            this.rolloverSignalCheckBox = new System.Windows.Forms.CheckBox();
            this.lowerCaseCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.counterStartNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.counterStopNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.counterCurrentNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.counterStepNumericUpDown)).BeginInit();
            this.directionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // counterStartLabel
            // 
            resources.ApplyResources(this.counterStartLabel, "counterStartLabel");
            this.counterStartLabel.Name = "counterStartLabel";
            // 
            // counterStopLabel
            // 
            resources.ApplyResources(this.counterStopLabel, "counterStopLabel");
            this.counterStopLabel.Name = "counterStopLabel";
            // 
            // counterCurrentLabel
            // 
            resources.ApplyResources(this.counterCurrentLabel, "counterCurrentLabel");
            this.counterCurrentLabel.Name = "counterCurrentLabel";
            // 
            // counterStepLabel
            // 
            resources.ApplyResources(this.counterStepLabel, "counterStepLabel");
            this.counterStepLabel.Name = "counterStepLabel";
            // 
            // counterTypeLabel
            // 
            resources.ApplyResources(this.counterTypeLabel, "counterTypeLabel");
            this.counterTypeLabel.Name = "counterTypeLabel";
            // 
            // counterTypeComboBox
            // 
            this.counterTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.counterTypeComboBox.DropDownWidth = 300;
            this.counterTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.counterTypeComboBox, "counterTypeComboBox");
            this.counterTypeComboBox.Name = "counterTypeComboBox";
            this.counterTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.counterTypeComboBox_SelectedIndexChanged);
            // 
            // counterTriggerLabel
            // 
            resources.ApplyResources(this.counterTriggerLabel, "counterTriggerLabel");
            this.counterTriggerLabel.Name = "counterTriggerLabel";
            // 
            // counterTriggerComboBox
            // 
            this.counterTriggerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.counterTriggerComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.counterTriggerComboBox, "counterTriggerComboBox");
            this.counterTriggerComboBox.Name = "counterTriggerComboBox";
            this.counterTriggerComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // directionLabel
            // 
            resources.ApplyResources(this.directionLabel, "directionLabel");
            this.directionLabel.Name = "directionLabel";
            // 
            // alignmentLabel
            // 
            resources.ApplyResources(this.alignmentLabel, "alignmentLabel");
            this.alignmentLabel.Name = "alignmentLabel";
            // 
            // alignmentCenterRadioButton
            // 
            resources.ApplyResources(this.alignmentCenterRadioButton, "alignmentCenterRadioButton");
            this.alignmentCenterRadioButton.Name = "alignmentCenterRadioButton";
            this.alignmentCenterRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // alignmentLeftRadioButton
            // 
            resources.ApplyResources(this.alignmentLeftRadioButton, "alignmentLeftRadioButton");
            this.alignmentLeftRadioButton.Checked = true;
            this.alignmentLeftRadioButton.Name = "alignmentLeftRadioButton";
            this.alignmentLeftRadioButton.TabStop = true;
            this.alignmentLeftRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // alignmentRightRadioButton
            // 
            resources.ApplyResources(this.alignmentRightRadioButton, "alignmentRightRadioButton");
            this.alignmentRightRadioButton.Name = "alignmentRightRadioButton";
            this.alignmentRightRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // paddingZeroCheckBox
            // 
            resources.ApplyResources(this.paddingZeroCheckBox, "paddingZeroCheckBox");
            this.paddingZeroCheckBox.Name = "paddingZeroCheckBox";
            this.paddingZeroCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // recallCheckBox
            // 
            resources.ApplyResources(this.recallCheckBox, "recallCheckBox");
            this.recallCheckBox.Name = "recallCheckBox";
            this.recallCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // counterStartNumericUpDown
            // 
            resources.ApplyResources(this.counterStartNumericUpDown, "counterStartNumericUpDown");
            this.counterStartNumericUpDown.Name = "counterStartNumericUpDown";
            this.counterStartNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // counterStopNumericUpDown
            // 
            resources.ApplyResources(this.counterStopNumericUpDown, "counterStopNumericUpDown");
            this.counterStopNumericUpDown.Name = "counterStopNumericUpDown";
            this.counterStopNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // counterCurrentNumericUpDown
            // 
            resources.ApplyResources(this.counterCurrentNumericUpDown, "counterCurrentNumericUpDown");
            this.counterCurrentNumericUpDown.Name = "counterCurrentNumericUpDown";
            this.counterCurrentNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // counterStepNumericUpDown
            // 
            resources.ApplyResources(this.counterStepNumericUpDown, "counterStepNumericUpDown");
            this.counterStepNumericUpDown.Name = "counterStepNumericUpDown";
            this.counterStepNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // alphaStartTextBox
            // 
            resources.ApplyResources(this.alphaStartTextBox, "alphaStartTextBox");
            this.alphaStartTextBox.Name = "alphaStartTextBox";
            this.alphaStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.alphaStartStopTextBox_KeyPress);
            this.alphaStartTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // alphaStopTextBox
            // 
            resources.ApplyResources(this.alphaStopTextBox, "alphaStopTextBox");
            this.alphaStopTextBox.Name = "alphaStopTextBox";
            this.alphaStopTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.alphaStartStopTextBox_KeyPress);
            this.alphaStopTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // alphaCurrentTextBox
            // 
            resources.ApplyResources(this.alphaCurrentTextBox, "alphaCurrentTextBox");
            this.alphaCurrentTextBox.Name = "alphaCurrentTextBox";
            this.alphaCurrentTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.alphaStartStopTextBox_KeyPress);
            this.alphaCurrentTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // autoResetLabel
            // 
            resources.ApplyResources(this.autoResetLabel, "autoResetLabel");
            this.autoResetLabel.Name = "autoResetLabel";
            // 
            // resetTimeDateTime
            // 
            resources.ApplyResources(this.resetTimeDateTime, "resetTimeDateTime");
            this.resetTimeDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.resetTimeDateTime.Name = "resetTimeDateTime";
            this.resetTimeDateTime.ShowUpDown = true;
            this.resetTimeDateTime.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // autoResetComboBox
            // 
            this.autoResetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoResetComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.autoResetComboBox, "autoResetComboBox");
            this.autoResetComboBox.Items.AddRange(new object[] {
            resources.GetString("autoResetComboBox.Items"),
            resources.GetString("autoResetComboBox.Items1")});
            this.autoResetComboBox.Name = "autoResetComboBox";
            this.autoResetComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // directionPanel
            // 
            this.directionPanel.Controls.Add(this.directionDownRadioButton);
            this.directionPanel.Controls.Add(this.directionUpRadioButton);
            resources.ApplyResources(this.directionPanel, "directionPanel");
            this.directionPanel.Name = "directionPanel";
            // 
            // directionDownRadioButton
            // 
            resources.ApplyResources(this.directionDownRadioButton, "directionDownRadioButton");
            this.directionDownRadioButton.Name = "directionDownRadioButton";
            this.directionDownRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // directionUpRadioButton
            // 
            resources.ApplyResources(this.directionUpRadioButton, "directionUpRadioButton");
            this.directionUpRadioButton.Checked = true;
            this.directionUpRadioButton.Name = "directionUpRadioButton";
            this.directionUpRadioButton.TabStop = true;
            this.directionUpRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // resetTimeLabel
            // 
            resources.ApplyResources(this.resetTimeLabel, "resetTimeLabel");
            this.resetTimeLabel.Name = "resetTimeLabel";
            // 
            // rolloverSignalCheckBox
            // 
            resources.ApplyResources(this.rolloverSignalCheckBox, "rolloverSignalCheckBox");
            this.rolloverSignalCheckBox.Name = "rolloverSignalCheckBox";
            this.rolloverSignalCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // lowerCaseCheckBox
            // 
            resources.ApplyResources(this.lowerCaseCheckBox, "lowerCaseCheckBox");
            this.lowerCaseCheckBox.Name = "lowerCaseCheckBox";
            this.lowerCaseCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // ElementPropertyCounterChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lowerCaseCheckBox);
            this.Controls.Add(this.rolloverSignalCheckBox);
            this.Controls.Add(this.resetTimeLabel);
            this.Controls.Add(this.directionPanel);
            this.Controls.Add(this.autoResetLabel);
            this.Controls.Add(this.resetTimeDateTime);
            this.Controls.Add(this.autoResetComboBox);
            this.Controls.Add(this.alphaCurrentTextBox);
            this.Controls.Add(this.alphaStopTextBox);
            this.Controls.Add(this.alphaStartTextBox);
            this.Controls.Add(this.counterStepNumericUpDown);
            this.Controls.Add(this.counterCurrentNumericUpDown);
            this.Controls.Add(this.counterStopNumericUpDown);
            this.Controls.Add(this.counterStartNumericUpDown);
            this.Controls.Add(this.counterStartLabel);
            this.Controls.Add(this.counterStopLabel);
            this.Controls.Add(this.counterTypeLabel);
            this.Controls.Add(this.counterTypeComboBox);
            this.Controls.Add(this.counterTriggerLabel);
            this.Controls.Add(this.counterTriggerComboBox);
            this.Controls.Add(this.counterCurrentLabel);
            this.Controls.Add(this.counterStepLabel);
            this.Controls.Add(this.directionLabel);
            this.Controls.Add(this.alignmentLabel);
            this.Controls.Add(this.alignmentRightRadioButton);
            this.Controls.Add(this.alignmentCenterRadioButton);
            this.Controls.Add(this.alignmentLeftRadioButton);
            this.Controls.Add(this.paddingZeroCheckBox);
            this.Controls.Add(this.recallCheckBox);
            this.Name = "ElementPropertyCounterChildForm";
            this.Load += new System.EventHandler(this.ElementPropertyCounterChildForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.counterStartNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.counterStopNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.counterCurrentNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.counterStepNumericUpDown)).EndInit();
            this.directionPanel.ResumeLayout(false);
            this.directionPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
