using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Measure Unit Control
    /// </summary>
    public partial class UcMeasureUnit : UserControl
    {
        #region Custom Event
        private EventHandler _measureUnitChanged;
        private EventHandler _valueChanged;

        /// <summary>
        /// measure unit changed event
        /// </summary>
        public event EventHandler MeasureUnitChanged
        {
            add { _measureUnitChanged += value; }
            remove { _measureUnitChanged -= value; }
        }

        public event EventHandler ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private static EventHandler _defaultMeasureUnitChanged;

        /// <summary>
        /// Sets the default measure unit.
        /// </summary>
        /// <param name="defaultMeasureUnit">The default measure unit.</param>
        /// <param name="instance">The instance.</param>
        public static void SetDefaultMeasureUnit(MeasureUnitEnum defaultMeasureUnit, UcMeasureUnit instance = null)
        {
            // Listeners are told only when the default actually changes. The instance may be null
            // when this is called from outside a control.
            if (_defaultMeasureUnit != defaultMeasureUnit)
            {
                _defaultMeasureUnit = defaultMeasureUnit;
                if (_defaultMeasureUnitChanged != null)
                {
                    _defaultMeasureUnitChanged(instance, null);
                }
            }
        }
        /// <summary>
        /// Defaults the measure unit changed.
        /// </summary>
        public static event EventHandler DefaultMeasureUnitChanged
        {
            add { _defaultMeasureUnitChanged += value; }
            remove { _defaultMeasureUnitChanged -= value; }
        }
        #endregion

        #region Custom Property
        static MeasureUnitEnum _defaultMeasureUnit = MeasureUnitEnum.Inches;
        double _inchesValue;
        /// <summary>
        /// UI Value by Specified Measue Unit
        /// </summary>
        public double InchesValue
        {
            get
            {
                GetUIData();
                return _inchesValue;
            }
            set
            {
                _inchesValue = value;
                // The value is clamped to the inches range. Nothing checks that the minimum is
                // below the maximum.
                if (_inchesValue < _inchesMinimum) _inchesValue = _inchesMinimum;
                if (_inchesValue > _inchesMaximum) _inchesValue = _inchesMaximum;
                UpdateUIData();
            }
        }
        #endregion

        #region Variables Declarations
        bool _suspendEvent = false;
        double _inchesMinimum;
        double _inchesMaximum;
        int _decimalPlaces;

        #endregion

        #region Public Functions
        /// <summary>
        /// Get current measure unit, if can't get then return -1
        /// </summary>
        /// <returns></returns>
        public MeasureUnitEnum GetCurrentMeasureUnit()
        {
            // -1 means no item is selected yet.
            MeasureUnitEnum unit = (MeasureUnitEnum)(-1);
            if (unitComboBox.SelectedIndex >= 0)
            {
                // This relies on the combo items being added in enum order: Inches, CM, MM. See
                // InitializeMeasureUnitCombo.
                unit = (MeasureUnitEnum)unitComboBox.SelectedIndex;
            }
            return unit;
        }

        /// <summary>
        /// set measure unit and current value will be convert to this value
        /// </summary>
        /// <param name="unit"></param>
        public void SetCurrentMeasureUnit(MeasureUnitEnum unit)
        {
            unitComboBox.SelectedIndex = (int)unit;
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted in Windows
            // Forms, so the handler is called directly to convert the value and range. When this
            // runs from the constructor, Parent is still null, so no form is found and no sibling
            // control is switched.
            unitComboBox_SelectionChangeCommitted(this, null);
        }

        /// <summary>
        /// suspend event
        /// </summary>
        public void SuspendEvent()
        {
            _suspendEvent = true;
        }

        /// <summary>
        /// resume event 
        /// </summary>
        public void ResumeEvent()
        {
            _suspendEvent = false;
        }

        /// <summary>
        /// set range and max decimal places, it can be determined automatically,
        /// min value must < max value
        /// notes: the parameter must be inches or lose the precision
        /// </summary>
        /// <param name="inchesMinimum"></param>
        /// <param name="inchesMaximum"></param>
        /// <param name="decimalPlaces"></param>
        public void SetRange(double inchesMinimum, double inchesMaximum, int decimalPlaces = 3)
        {
            _inchesMinimum = inchesMinimum;
            _inchesMaximum = inchesMaximum;
            // A negative number of decimal places is treated as 0.
            _decimalPlaces = decimalPlaces > 0 ? decimalPlaces : 0;
            UpdateMinimumMaximum();
        }

        /// <summary>
        /// get range and decimal places
        /// notes: the value is inches or lose the precision
        /// </summary>
        /// <param name="inchesMinimum"></param>
        /// <param name="inchesMaximum"></param>
        /// <param name="decimalPlaces"></param>
        public void GetRange(out double inchesMinimum, out double inchesMaximum, out int decimalPlaces)
        {
            inchesMinimum = _inchesMinimum;
            inchesMaximum = _inchesMaximum;
            decimalPlaces = _decimalPlaces;
        }

        /// <summary>
        /// reset input value
        /// </summary>
        public override void ResetText()
        {
            valueUpDown.ResetText();
        }

        /// <summary>
        /// check whether input value is empty or not
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(valueUpDown.Text);
        }
        #endregion
        #region Constructor & Load
        public UcMeasureUnit()
        {
            InitializeComponent();
            InitializeMeasureUnitCombo();
            _inchesMinimum = 0.0;
            _inchesMaximum = 100;
            _inchesValue = 0;
            _decimalPlaces = 3;
            SetCurrentMeasureUnit(_defaultMeasureUnit);
        }

        /// <summary>
        ///  update range min, max and decimal places
        /// </summary>
        private void UpdateMinimumMaximum()
        {
            MeasureUnitEnum measureUnit = GetCurrentMeasureUnit();
            int maxLength;
            TextBox textBox;
            switch (measureUnit)
            {
                // With no unit selected, the range is applied as if the unit were inches.
                case (MeasureUnitEnum)(-1):
                case MeasureUnitEnum.Inches:
                    valueUpDown.DecimalPlaces = _decimalPlaces;
                    valueUpDown.Increment = (decimal)0.1;
                    break;
                case MeasureUnitEnum.Centimeters:
                    valueUpDown.DecimalPlaces = _decimalPlaces;
                    valueUpDown.Increment = (decimal)0.1;
                    break;
                case MeasureUnitEnum.Millimeters:
                    // Millimetres show one decimal place fewer than the other units, because 1 mm
                    // is a tenth of 1 cm. For example, 3 places becomes 2, and 0 stays 0.
                    valueUpDown.DecimalPlaces = _decimalPlaces > 0 ? _decimalPlaces - 1 : 0;
                    valueUpDown.Increment = (decimal)0.5;
                    break;
            }
            // The range is kept in inches and converted into the current unit. For example, 0 to
            // 100 in becomes 0 to 254 cm or 0 to 2540 mm.
            valueUpDown.Minimum = Convert.ToDecimal(ConvertInchesToMeasureUnit(_inchesMinimum, GetCurrentMeasureUnit()));
            valueUpDown.Maximum = Convert.ToDecimal(ConvertInchesToMeasureUnit(_inchesMaximum, GetCurrentMeasureUnit()));

            // Any exception while clamping the current value is ignored, and the value is left as
            // it was.
            try
            {
                if (valueUpDown.Value < valueUpDown.Minimum)
                {
                    valueUpDown.Value = valueUpDown.Minimum;
                }
                if (valueUpDown.Value > valueUpDown.Maximum)
                {
                    valueUpDown.Value = valueUpDown.Maximum;
                }
            }
            catch { }

            // The text length is limited to the widest bound plus the decimals, a sign and one
            // more character. For example, Maximum 2540 with 3 places gives 4 + 3 + 2 = 9. The
            // limit is never below 3.
            maxLength = valueUpDown.Maximum.ToString().Length;/*1234.1234*/
            if (maxLength < valueUpDown.Minimum.ToString().Length)
            {
                maxLength = valueUpDown.Minimum.ToString().Length;
            }
            maxLength += _decimalPlaces + 1 + 1; /*sign + other*/
            if (maxLength < 3)
            {
                maxLength = 3;
            }

            textBox = null;
            // NumericUpDown edits through an inner TextBox. Only the first one found gets the
            // limit.
            foreach (Control ctrl in valueUpDown.Controls)
            {
                if (ctrl is TextBox)
                {
                    textBox = ctrl as TextBox;
                    textBox.MaxLength = maxLength;
                    break;
                }
            }
        }

        /// <summary>
        /// support notes:
        /// 
        ///     1. user input value which measure unit are other except inches
        ///     2. get the value by specified measure unit from UI, the conversion inaccuracy may
        ///        be generated when the value is fractional
        ///     3. check the value must bewteen minmum-maximum of UI
        ///     4. UI value(by specified measure unit) will be reset if value modified
        /// 
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="updateValue"></param>
        /// <returns></returns>
        private double GetUIInchesValueInUnit(MeasureUnitEnum unit, bool updateValue)
        {
            double valueInInches;
            double valueInUnit = 0.0;
            if (valueUpDown.Text.Length > 0)
            {
                // Empty text counts as 0, which is then clamped up to Minimum. Non-empty text is
                // rounded to the places shown.
                valueInUnit = Convert.ToDouble(Decimal.Round(valueUpDown.Value, valueUpDown.DecimalPlaces));
            }
            if (valueInUnit < Convert.ToDouble(valueUpDown.Minimum))
                valueInUnit = Convert.ToDouble(valueUpDown.Minimum);
            if (valueInUnit > Convert.ToDouble(valueUpDown.Maximum))
                valueInUnit = Convert.ToDouble(valueUpDown.Maximum);
            // Writing back only when asked keeps the Validated path from setting Value again while
            // ValueChanged is being handled.
            if (updateValue)
            {
                valueUpDown.Value = Convert.ToDecimal(valueInUnit);
            }

            /* convert to inches */
            valueInInches = ConvertMeasureUnitToInches(valueInUnit, unit);
            return valueInInches;
        }

        /// <summary>
        /// 1. user input value which measure unit are other except inches
        /// 2. get the value by specified measure unit from UI, the conversion inaccuracy may
        ///    be generated when the value is fractional
        /// </summary>
        private void GetUIData()
        {
            _inchesValue = GetUIInchesValueInUnit(GetCurrentMeasureUnit(), true);
        }

        /// <summary>
        /// display the inches value in the current measure unit
        /// </summary>
        private void UpdateUIData()
        {
            MeasureUnitEnum unit = GetCurrentMeasureUnit();
            // With no unit selected, the spinner is left untouched and only the inches field holds
            // the value.
            if (unit == (MeasureUnitEnum)(-1))
            {
                return;
            }

            /* convert to the value by specified measure unit */
            double valueInSpecifiedUnit = ConvertInchesToMeasureUnit(_inchesValue, unit);

            /* update UI */
            valueUpDown.Value = Convert.ToDecimal(valueInSpecifiedUnit);
        }
        #endregion

        #region Event Functions Of UIs
        private void UC_MeasureUnit_Load(object sender, EventArgs e)
        {
            // The control is made as tall as the taller of the spinner and the combo.
            Height = valueUpDown.Height > unitComboBox.Height ? valueUpDown.Height : unitComboBox.Height;
            UpdateMinimumMaximum();
        }

        private void UcMeasureUnit_SizeChanged(object sender, EventArgs e)
        {
            int minimumWidthOfValueUpDown;
            int widthOfValueUpDown;

            // The spinner takes the width that is left after the combo and a 5-pixel gap. It never
            // goes below its MinimumSize, and it falls back to 30 if that still leaves no width.
            widthOfValueUpDown = Width - 5 - unitComboBox.Width;
            minimumWidthOfValueUpDown = valueUpDown.MinimumSize.Width;
            if (widthOfValueUpDown < minimumWidthOfValueUpDown)
                widthOfValueUpDown = minimumWidthOfValueUpDown;
            if (widthOfValueUpDown <= 0)
                widthOfValueUpDown = 30;
            valueUpDown.Location = new Point(0, 0);
            valueUpDown.Size = new Size(widthOfValueUpDown, valueUpDown.Height);
            unitComboBox.Location = new Point(valueUpDown.Left + valueUpDown.Width + 5);
        }

        /// <summary>
        /// 
        /// measure unit changed event:
        ///     the value will be convert to new measure unit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unitComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool beforeSuspend;
            double value;
            MeasureUnitEnum unit;
            
            /* record */
            beforeSuspend = _suspendEvent;
            // This reads the field, not InchesValue, so the stored inches are kept as they were.
            // InchesValue's getter would re-read the spinner, which still holds a number in the
            // old unit.
            value = _inchesValue;

            /* convert */
            _suspendEvent = true;
            UpdateMinimumMaximum();
            InchesValue = value;

            /* event */
            _suspendEvent = beforeSuspend;
            // Only a change that is not suspended spreads to other controls and to the default.
            // ChangeUnitWithValue suspends before switching, so a sibling being switched does not
            // spread the change back again.
            if (!_suspendEvent)
            {
                if (_measureUnitChanged != null)
                {
                    _measureUnitChanged(this, null);
                }

                unit = GetCurrentMeasureUnit();
                ChangeAllMeasureUnitsInCurrentForm(this, unit);
                SetDefaultMeasureUnit(unit, this);
            }
        }

        /// <summary>
        /// value changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void valueUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!_suspendEvent && _valueChanged != null)
            {
                _valueChanged(sender, e);
            }
            // The inches field is refreshed on every value change, even while events are
            // suspended. Only the ValueChanged event itself is withheld.
            valueUpDown_Validated(this, e);
        }

        private void valueUpDown_Validated(object sender, EventArgs e)
        {
            _inchesValue = GetUIInchesValueInUnit(GetCurrentMeasureUnit(), false);
            OnValidated(e);
        }

        private void InitializeMeasureUnitCombo()
        {
            int index;
            // The selected index is saved and restored, because clearing the items resets the
            // selection when the texts are rebuilt for a new language.
            index = unitComboBox.SelectedIndex;
            unitComboBox.Items.Clear();
            unitComboBox.Sorted = false;
            unitComboBox.Items.Add(ThisUtils.GetResourceString("MEASUREUNIT_INCHES"));
            unitComboBox.Items.Add(ThisUtils.GetResourceString("MEASUREUNIT_CM"));
            unitComboBox.Items.Add(ThisUtils.GetResourceString("MEASUREUNIT_MM"));
            unitComboBox.SelectedIndex = index;
        }

        #endregion

        #region Modify By User

        #region Language Function

        /// <summary>
        /// when language changed, we should call this function
        /// </summary>
        public void ApplyLanguageChange()
        {
            InitializeMeasureUnitCombo();
        } 
        #endregion

        #region Measure Unit Conversion
        public static double ConvertMeasureUnitToInches(double value, MeasureUnitEnum unit)
        {
            // An unrecognised unit, including -1, returns the value unchanged. Example: 5.08 cm
            // gives 2 in, and 50.8 mm gives 2 in.
            double valueInInches = value;
            switch (unit)
            {
                case MeasureUnitEnum.Centimeters:
                    valueInInches = value / 2.54;
                    break;
                case MeasureUnitEnum.Millimeters:
                    valueInInches = value / 25.4;
                    break;
                case MeasureUnitEnum.Inches:
                    valueInInches = value;
                    break;
            }
            return valueInInches;
        }

        public static double ConvertInchesToMeasureUnit(double inches, MeasureUnitEnum unit)
        {
            // An unrecognised unit returns the inches unchanged. Example: 2 in gives 5.08 cm or
            // 50.8 mm.
            double value = inches;
            switch (unit)
            {
                case MeasureUnitEnum.Centimeters:
                    value = inches * 2.54;
                    break;
                case MeasureUnitEnum.Millimeters:
                    value = inches * 25.4;
                    break;
                case MeasureUnitEnum.Inches:
                    value = inches;
                    break;
            }
            return value;
        }
        #endregion

        #region Update Measure UNit In Current Form
        private void ChangeAllMeasureUnitInControlCollection(Control.ControlCollection controls, MeasureUnitEnum newUnit, UcMeasureUnit sender)
        {
            UcMeasureUnit mu;
            foreach (Control control in controls)
            {
                if (control is UcMeasureUnit)
                {
                    // The control that started the change is skipped, because its value has
                    // already been converted.
                    if (control != sender)
                    {
                        mu = control as UcMeasureUnit;
                        mu.ChangeUnitWithValue(newUnit);
                    }
                }
                else if (control.Controls != null && control.Controls.Count > 0)
                {
                    ChangeAllMeasureUnitInControlCollection(control.Controls, newUnit, sender);
                }
            }
        }

        private void ChangeAllMeasureUnitsInCurrentForm(UcMeasureUnit sender, MeasureUnitEnum newUnit)
        {
            Control c = sender.Parent;
            // This walks up to the nearest Form. If the control is not on a form, nothing else is
            // changed.
            while (c != null && c is Form == false)
            {
                c = c.Parent;
            }
            if (c != null)
            {
                if (c.Controls != null && c.Controls.Count > 0)
                {
                    ChangeAllMeasureUnitInControlCollection(c.Controls, newUnit, sender);
                }
            }
        }

        private void ChangeUnitWithValue(MeasureUnitEnum newUnit)
        {
            SuspendEvent();
            // The value is read before the unit changes, so GetUIData still interprets the spinner
            // text in the old unit.
            double value = InchesValue;
            SetCurrentMeasureUnit(newUnit);
            InchesValue = value;
            ResumeEvent();
        }

        #endregion

        private void valueUpDown_Enter(object sender, EventArgs e)
        {
            // All the text is selected on entry, so typing replaces the whole value.
            valueUpDown.Select(0, valueUpDown.Text.Length);
        }

        #endregion
    }
}
