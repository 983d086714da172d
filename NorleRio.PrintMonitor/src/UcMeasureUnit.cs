/*
 * Edits a length. The value is kept in inches in _inchesValue and clamped to a range also held in
 * inches, while the NumericUpDown shows it in the unit picked in the combo box. The combo index is
 * cast directly to MeasureUnitEnum. Committing a new unit rescales the limits and the shown value,
 * raises MeasureUnitChanged, switches every other UcMeasureUnit on the same form, and stores the
 * unit as the static default that new controls start with. The _suspendEvent flag, set through
 * SuspendEvent/ResumeEvent and by the unit handler itself, keeps ValueChanged and the unit cascade
 * from firing while values are set in code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    public partial class UcMeasureUnit : UserControl
    {
        /// <summary>
        /// Kept in step with the box by valueUpDown_Validated after each edit, and pushed back to
        /// the box by the InchesValue setter.
        /// </summary>
        private double _inchesValue;
        private double _inchesMinimum;
        private double _inchesMaximum;
        /// <summary>
        /// Applies to inches and centimeters; millimeters show one decimal fewer.
        /// </summary>
        private int _decimalPlaces;

        // Measurement changed information
        public event EventHandler MeasureUnitChanged;
        public event EventHandler ValueChanged;

        // Default measurement changed
        private static MeasureUnitEnum _defaultMeasureUnit = MeasureUnitEnum.Inches;
        /// <summary>
        /// The default is shared by every instance. The event fires only when the unit really
        /// changes, and its sender is the given instance, or null when none is passed.
        /// </summary>
        public static void SetDefaultMeasureUnit(MeasureUnitEnum defaultMeasureUnit, UcMeasureUnit instance = null)
        {
            if (_defaultMeasureUnit != defaultMeasureUnit)
            {
                _defaultMeasureUnit = defaultMeasureUnit;
                if (DefaultMeasureUnitChanged != null)
                {
                    DefaultMeasureUnitChanged(instance, null);
                }
            }
        }
        public static event EventHandler DefaultMeasureUnitChanged;


        /// <summary>
        /// Constructor
        /// </summary>
        public UcMeasureUnit()
        {
            // InitializeComponent must run first because it creates the combo box; the next call
            // then replaces the designer's items with resource strings.
            InitializeComponent();

            // Fill in avaliable measurement units
            InitializeMeasureUnitCombo();

            // Init min-max value, and limit parameter
            _inchesMinimum = 0.0;
            _inchesMaximum = 100.0;
            _inchesValue = 0.0;
            // These fields must be set before the unit is selected below, because that call runs
            // UpdateMinimumMaximum and re-applies _inchesValue.
            _decimalPlaces = 3;

            // Select default measurement unit
            SetCurrentMeasureUnit(_defaultMeasureUnit);
        }

        // Get or Set value, always in inches
        public double InchesValue
        {
            // Clamps in inches before converting: with the range 0–100, setting 120 stores 100,
            // and in centimeters the box shows 254.
            set 
            {
                _inchesValue = value;
                if (_inchesValue < _inchesMinimum)
                {
                    _inchesValue = _inchesMinimum;
                }
                if (_inchesValue > _inchesMaximum)
                {
                    _inchesValue = _inchesMaximum;
                }
                UpdateUIData(); 
            }
            get 
            {
                // Pulls in the box first, so typed but unvalidated text is rounded, clamped and
                // written back before the value is returned.
                GetUIData();
                return _inchesValue; 
            }
        }

        // Current measurement unit
        public MeasureUnitEnum GetCurrentMeasureUnit()
        {
            MeasureUnitEnum unit = MeasureUnitEnum.Unknown;
            if (unitComboBox.SelectedIndex >= 0)
            {
                // Index -1 (no selection) gives Unknown; otherwise the combo order inches, cm, mm
                // is taken as the enum value.
                unit = (MeasureUnitEnum)unitComboBox.SelectedIndex;
            }

            return unit;
        }
        public void SetCurrentMeasureUnit(MeasureUnitEnum unit)
        {
            unitComboBox.SelectedIndex = (int)unit;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
            // handler is called directly. Unless events are suspended, this also raises
            // MeasureUnitChanged and switches the other controls on the form.
            unitComboBox_SelectionChangeCommitted(this, null);
        }

        // Temporary locks changed events
        private bool _suspendEvent = false;
        /// <summary>
        /// This is a flag, not a counter: one ResumeEvent ends all earlier SuspendEvent calls.
        /// </summary>
        public void SuspendEvent() { _suspendEvent = true; }
        public void ResumeEvent() { _suspendEvent = false; }

        // Set the range(in inches) of value
        public void SetRange(double inchesMinimum, double inchesMaximum, int decimalPlaces = 3)
        {
            _inchesMinimum = inchesMinimum;
            _inchesMaximum = inchesMaximum;
            // A negative count is treated as 0.
            _decimalPlaces = decimalPlaces > 0 ? decimalPlaces : 0;
            UpdateMinimumMaximum();
        }

        // Get the range(in inches) of value
        public void GetRange(out double inchesMinimum, out double inchesMaximum, out int decimalPlaces)
        {
            inchesMinimum = _inchesMinimum;
            inchesMaximum = _inchesMaximum;
            decimalPlaces = _decimalPlaces;
        }

        // Reset Value
        public override void ResetText()
        {
            // After this, IsEmpty is true and reading InchesValue gives the range minimum, because
            // empty text reads as 0 and is then clamped.
            valueUpDown.ResetText();
        }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(valueUpDown.Text);
        }

        /// <summary>
        /// Set the minimum and maximum value of valueUpDown control
        /// </summary>
        void UpdateMinimumMaximum()
        {
            MeasureUnitEnum unit = GetCurrentMeasureUnit();
            switch (unit)
            {
                case MeasureUnitEnum.Centimeters:
                    valueUpDown.DecimalPlaces = _decimalPlaces;
                    valueUpDown.Increment = 0.001M;
                    break;
                case MeasureUnitEnum.Millimeters:
                    // With 3 decimal places set, millimeters show 2.
                    valueUpDown.DecimalPlaces = _decimalPlaces > 0 ? (_decimalPlaces - 1) : 0;
                    valueUpDown.Increment = 0.005M;
                    break;
                case MeasureUnitEnum.Unknown:
                case MeasureUnitEnum.Inches:
                default:
                    valueUpDown.DecimalPlaces = _decimalPlaces;
                    valueUpDown.Increment = 0.001M;
                    break;
            }

            // The limits are rescaled to the shown unit: 0–100 inches becomes 0–2540 in
            // millimeters.
            valueUpDown.Minimum = Convert.ToDecimal(ConvertInchesToMeasureUnit(_inchesMinimum, GetCurrentMeasureUnit()));
            valueUpDown.Maximum = Convert.ToDecimal(ConvertInchesToMeasureUnit(_inchesMaximum, GetCurrentMeasureUnit()));

            // Any exception raised while pulling Value into the new range is ignored.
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

            // Update max chars of value
            int maxChars = valueUpDown.Maximum.ToString().Length;
            // Example: a range of 0–2540 with 3 decimals gives 4 digits, plus 3 for the decimals,
            // plus 1 for the point and 1 for the sign, for a limit of 9 characters.
            if (maxChars < valueUpDown.Minimum.ToString().Length)
            {
                maxChars = valueUpDown.Minimum.ToString().Length;
            }

            // Append decimal point "." and negative "-" to max length
            maxChars += _decimalPlaces + 1 + 1;

            // Minimum is 3
            if (maxChars < 3)
            {
                maxChars = 3;
            }

            //Update valueUpDown.MaxLength
            TextBox innerTextBox = null;
            // Only the first inner TextBox gets the limit; if none is found, no limit is set.
            foreach (Control control in valueUpDown.Controls)
            {
                if (control is TextBox)
                {
                    innerTextBox = control as TextBox;
                    innerTextBox.MaxLength = maxChars;
                    break;
                }
            }
        }

        double GetUIInchesValueInUnit(MeasureUnitEnum unit, bool updateValue)
        {
            double valueInUnit = 0.0;
            if (valueUpDown.Text.Length > 0)
            {
                // Rounded to the shown decimals, then clamped to the box limits; empty text counts
                // as 0 and so ends up at Minimum. Example: 2.54 shown in centimeters returns 1
                // inch.
                valueInUnit = Convert.ToDouble(Decimal.Round(valueUpDown.Value, valueUpDown.DecimalPlaces));
            }

            // Assert valueInUnit is in [Minimum, Maximum]
            if (valueInUnit < Convert.ToDouble(valueUpDown.Minimum))
            {
                valueInUnit = Convert.ToDouble(valueUpDown.Minimum);
            }
            if (valueInUnit > Convert.ToDouble(valueUpDown.Maximum))
            {
                valueInUnit = Convert.ToDouble(valueUpDown.Maximum);
            }

            // Update final value in TextBox
            if (updateValue)
            {
                // Writes the clamped value back to the box only when asked to.
                valueUpDown.Value = Convert.ToDecimal(valueInUnit);
            }

            return ConvertMeasureUnitToInches(valueInUnit, unit);
        }

        /// <summary>
        /// Update value of _inchesValue with Format
        /// </summary>
        void GetUIData()
        {
            _inchesValue = GetUIInchesValueInUnit(GetCurrentMeasureUnit(), true);
        }

        /// <summary>
        /// Update UI display of _inchesValue with current Format
        /// </summary>
        void UpdateUIData()
        {
            MeasureUnitEnum currentUnit = GetCurrentMeasureUnit();
            // With no unit selected, the box is left untouched.
            if (currentUnit != MeasureUnitEnum.Unknown)
            {
                double valueInUnit = ConvertInchesToMeasureUnit(_inchesValue, currentUnit);
                valueUpDown.Value = Convert.ToDecimal(valueInUnit);
            }
        }

        /// <summary>
        /// User control is ready
        /// </summary>
        void UC_MeasureUnit_Load(object sender, EventArgs e)
        {
            // Update user control height to max height of valueUpDown and unitComboBox
            this.Height = valueUpDown.Height > unitComboBox.Height ? valueUpDown.Height : unitComboBox.Height;
            // Refreshes the limits and the text length once the control is shown.
            UpdateMinimumMaximum();
        }

        /// <summary>
        /// Width of UserControl is changed
        /// </summary>
        void UcMeasureUnit_SizeChanged(object sender, EventArgs e)
        {
            // The combo box keeps its width on the right, after a 5-pixel gap: a 200-pixel control
            // with a 60-pixel combo gives a 135-pixel box.
            var width = this.Width - 5 - unitComboBox.Width;
            if (width < valueUpDown.MinimumSize.Width)
            {
                width = valueUpDown.MinimumSize.Width;
            }
            if (width <= 0)
            {
                width = 30;
            }
            valueUpDown.Location = new Point(0, 0);
            valueUpDown.Size = new Size(width, valueUpDown.Height);
            // The single-int Point constructor takes x from the low 16 bits and y from the high
            // ones, so the combo box sits at y 0.
            unitComboBox.Location = new Point(valueUpDown.Left + valueUpDown.Width + 5);
        }

        /// <summary>
        /// UnitComboBox selected index is changed
        /// </summary>
        void unitComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The previous flag is restored afterwards rather than cleared, so a caller's
            // suspension (as in ChangeUnitWithValue) still blocks the cascade below.
            bool oldSuspendEvent = _suspendEvent;
            // Read from the field, not the getter. Clamping in UpdateMinimumMaximum can raise
            // ValueChanged, whose handler re-reads _inchesValue from the box under the new unit.
            double oldInches = _inchesValue;
            _suspendEvent = true;

            // Update limit value of valueUpDown
            UpdateMinimumMaximum();

            // Recalculate the value of valueUpDown
            InchesValue = oldInches;

            _suspendEvent = oldSuspendEvent;
            if (!_suspendEvent)
            {
                // Raises measurement unit changed events
                if (MeasureUnitChanged != null)
                {
                    MeasureUnitChanged(this, null);
                }

                // The other controls switch through ChangeUnitWithValue, which suspends their
                // events, so they do not start a cascade of their own.
                MeasureUnitEnum newUnit = GetCurrentMeasureUnit();
                // Changes all MeasureUnits in form to newUnit
                ChangeAllMeasureUnitsInCurrentForm(this, newUnit);

                // Set the system default unit, raises DefaultMeasureUnitChanged event at the same time
                SetDefaultMeasureUnit(newUnit, this);
            }
        }

        /// <summary>
        /// Value of valueUpDown is changed
        /// </summary>
        void valueUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Raises measurement value changed events
            if (!_suspendEvent)
            {
                if (ValueChanged != null)
                {
                    ValueChanged(sender, e);
                }
            }

            // Runs even while events are suspended, so _inchesValue follows every change of the
            // box.
            valueUpDown_Validated(this, e);
        }

        void valueUpDown_Validated(object sender, EventArgs e)
        {
            // Update inches value from the displayed value
            _inchesValue = GetUIInchesValueInUnit(GetCurrentMeasureUnit(), false);

            this.OnValidated(e);
        }

        /// <summary>
        /// Initialize unitComboBox
        /// </summary>
        void InitializeMeasureUnitCombo()
        {
            // Clearing the items resets the selection, so the index is saved and restored; the
            // item count stays three, so it remains valid.
            int oldSelectedIndex = unitComboBox.SelectedIndex;

            //Get resource strings for MeasureUnit
            unitComboBox.Items.Clear();
            unitComboBox.Sorted = false;
            unitComboBox.Items.Add(ThisUtils.GetResourceString("MEASUREUNIT_INCHES"));
            unitComboBox.Items.Add(ThisUtils.GetResourceString("MEASUREUNIT_CM"));
            unitComboBox.Items.Add(ThisUtils.GetResourceString("MEASUREUNIT_MM"));

            // A selection set in code raises no SelectionChangeCommitted, so a language change
            // fires no unit events.
            unitComboBox.SelectedIndex = oldSelectedIndex;
        }

        /// <summary>
        /// Update embed language
        /// </summary>
        public void ApplyLanguageChange()
        {
            InitializeMeasureUnitCombo();
        }

        /// <summary>
        /// Converts a value in the specified unit of measure to inches.
        /// </summary>
        public static double ConvertMeasureUnitToInches(double value, MeasureUnitEnum unit)
        {
            // Any other unit returns the input unchanged. Example: 25.4 mm gives 1 inch.
            double returnValue = value;
            switch (unit)
            {
                case MeasureUnitEnum.Centimeters:
                    returnValue = value / 2.54;
                    break;
                case MeasureUnitEnum.Millimeters:
                    returnValue = value / 25.4;
                    break;
                case MeasureUnitEnum.Inches:
                    returnValue = value;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Convert the inches value to the unit category
        /// </summary>
        public static double ConvertInchesToMeasureUnit(double inches, MeasureUnitEnum unit)
        {
            // Any other unit returns the input unchanged. Example: 1 inch gives 2.54 cm.
            double valueInUnit = inches;
            switch (unit)
            {
                case MeasureUnitEnum.Centimeters:
                    valueInUnit = inches * 2.54;
                    break;
                case MeasureUnitEnum.Millimeters:
                    valueInUnit = inches * 25.4;
                    break;
                case MeasureUnitEnum.Inches:
                    valueInUnit = inches;
                    break;
            }

            return valueInUnit;
        }

        /// <summary>
        /// Changes unit for every UcMeasureUnit that contains in the controls collection
        /// </summary>
        void ChangeAllMeasureUnitInControlCollection(Control.ControlCollection controls, MeasureUnitEnum newUnit, UcMeasureUnit sender)
        {
            UcMeasureUnit measureUnitControl;
            foreach (Control control in controls)
            {
                // The sender is skipped. The search does not go inside a UcMeasureUnit and only
                // recurses into other containers.
                if (control is UcMeasureUnit)
                {
                    if (control != sender)
                    {
                        measureUnitControl = control as UcMeasureUnit;
                        measureUnitControl.ChangeUnitWithValue(newUnit);
                    }
                }
                else if (control.Controls != null && control.Controls.Count > 0)
                {
                    this.ChangeAllMeasureUnitInControlCollection(control.Controls, newUnit, sender);
                }
            }
        }

        /// <summary>
        /// Changes unit for every UcMeasureUnit in the current form
        /// </summary>
        void ChangeAllMeasureUnitsInCurrentForm(UcMeasureUnit sender, MeasureUnitEnum newUnit)
        {
            // Walks up to the nearest Form; a control not placed on a form updates nothing.
            Control control = sender.Parent;
            while (control != null && !(control is Form))
            {
                control = control.Parent;
            }

            if (control != null && control.Controls != null && control.Controls.Count > 0)
            {
                ChangeAllMeasureUnitInControlCollection(control.Controls, newUnit, sender);
            }
        }

        /// <summary>
        /// Changes unit with recalculated value
        /// </summary>
        void ChangeUnitWithValue(MeasureUnitEnum newUnit)
        {
            // Saving value variables
            this.SuspendEvent();
            // Read through the getter, so typed text is taken in before the unit switch and the
            // same length is re-applied afterwards.
            double oldInches = this.InchesValue;

            // Setting new data
            this.SetCurrentMeasureUnit(newUnit);
            this.InchesValue = oldInches;

            // This clears the flag even if it was already set before this call.
            this.ResumeEvent();
        }

        void valueUpDown_Enter(object sender, EventArgs e)
        {
            // Selects all the text on entry, so typing replaces the whole value.
            valueUpDown.Select(0, valueUpDown.Text.Length);
        }
    }
}
