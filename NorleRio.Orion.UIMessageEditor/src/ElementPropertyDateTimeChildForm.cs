/*
 * Edits a DatetimeElementModel through private fields that sit between the model and the controls.
 * InitializeDataAndControls must run first, because it sets _datetimeElement and fills the format
 * and database-field lists that the other overrides rely on. SetDataInternal copies the model into
 * the fields and SetControlData pushes them into the controls; GetDataInternal pulls them back
 * through GetControlData and writes them to the model. Control events and the button handlers all
 * end in generalUIDataChangedEventHandler. The calendar buttons turn a picked date into month or
 * day offsets, and the custom button edits language tables that no control shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIMessageEditor
{
    /// <summary>
    /// Summary description for ElementPropertyDateTimeChildForm.
    /// </summary>
    public partial class ElementPropertyDateTimeChildForm : ElementPropertyChildFormBase
    {
        private System.ComponentModel.IContainer components = null;

        #region Member variables
        /// <summary>
        /// Set only by InitializeDataAndControls, by casting _element, and null before that.
        /// SetDataInternal and GetDataInternal dereference it, so they depend on that call having
        /// happened first.
        /// </summary>
        private DatetimeElementModel _datetimeElement = null;

        #region data
        /// <summary>
        /// Holds the Windows-style format text shown in the combo box; it is converted to and from
        /// printer code only when it crosses to the model.
        /// </summary>
        private string _format;
        private int _dayOffset;
        private int _monthOffset;
        /// <summary>
        /// Time offset in seconds, built from the time-offset picker and zero whenever that picker
        /// is disabled.
        /// </summary>
        private int _secondOffset;
        private DateTime _startOfDay;
        private bool _holdDatetime;
        private bool _midnight24;
        /// <summary>
        /// These language tables and the three enable flags below are changed only by
        /// CustomDateEditor and reach the model only in GetDataInternal.
        /// </summary>
        private string[] _amPm1Char;
        private string[] _amPm2Char;
        private string[] _weekday1Char;
        private string[] _weekday3Char;
        private string[] _weekdayName;
        private string[] _month1Char;
        private string[] _month3Char;
        private string[] _monthName;
        private string _custom1CharDayString;
        private string[] _hour1Char;
        private string[] _timeDigits;
        private bool _enableDateDigit;
        private bool _enableWeekDigit;
        private bool _enableTimeDigit;
        private int _firstWeekofYearNumber;
        private int _firstWeekdayNumber;
        private string _firstWeekdayName;
        /// <summary>
        /// Name of the chosen database field, or empty for none. _dbFieldFormat is loaded from the
        /// model and written back unchanged, since no control feeds it.
        /// </summary>
        private string _dbFieldOffset;
        private string _dbFieldFormat;
        #endregion data
        #endregion Member variables

        public ElementPropertyDateTimeChildForm()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Event handlers

        private void dateTimeFormatComboBox_TextChanged(object sender, System.EventArgs e)
        {
            // Text set by SetControlData arrives between BeginSettingData and EndSettingData and
            // is ignored here; typed text re-runs UpdateUIStatus so the enabled controls follow
            // the format.
            if (!IsInSettingData())
            {
                UpdateUIStatus();
            }
        }

        private void dateTimeFormatComboBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter commits the typed format immediately, as leaving the box does through
            // Validated.
            if ((e.KeyChar == '\n') || (e.KeyChar == '\r'))
            {
                // The EventArgs is null here, which the handler accepts because it never reads it.
                generalUIDataChangedEventHandler(sender, null);
                return;
            }

            // The letter is upper-cased first, so the validity check below always sees the
            // upper-case form.
            if (char.IsLower(e.KeyChar))
                e.KeyChar = char.ToUpper(e.KeyChar);

            if (DatetimeElementModel.IsInvalidWindowsFormatLetter(e.KeyChar))
                e.Handled = true;
        }

        private void monthOffseButton_Click(object sender, System.EventArgs e)
        {
            // The current control values, including unsaved typing, seed the calendar instead of
            // the older field values.
            GetControlData();
            DateTime now = DateTime.Now.Date;
            // The 30 days per month only sets where the calendar opens and does not affect the
            // stored offsets.
            DateTime target = now.AddDays(_dayOffset + _monthOffset * 30);

            using (CalendarDateForm calendarDateForm = new CalendarDateForm())
            {
                calendarDateForm.SetData(target);
                if (calendarDateForm.SelectDataUI(this, false))
                {
                    target = ((DateTime)calendarDateForm.GetData()).Date;
                    // Only the month difference counts and the day offset is left as it was.
                    // Example: from March of year Y (Y*12+3) to January of Y+1 ((Y+1)*12+1), the
                    // result is 12+1-3 = 10.
                    _monthOffset = (target.Year * 12 + target.Month) - (now.Year * 12 + now.Month);

                    // The spin boxes are refreshed inside the setting-data bracket, and then the
                    // change is reported once through the explicit call.
                    SetControlData();
                    generalUIDataChangedEventHandler(sender, e);
                }
            }
        }

        private void dayOffsetButton_Click(object sender, System.EventArgs e)
        {
            // Example of the calculation below: with a month offset of 1, today the 10th, and the
            // 15th of next month picked, taking one month off gives the 15th of this month, so the
            // day offset is 5.
            GetControlData();
            DateTime now = DateTime.Now.Date;
            DateTime target = now.AddDays(_dayOffset + _monthOffset * 30);

            using (CalendarDateForm calendarDateForm = new CalendarDateForm())
            {
                calendarDateForm.SetData(target);
                if (calendarDateForm.SelectDataUI(this, true))
                {
                    target = ((DateTime)calendarDateForm.GetData()).Date;
                    // Both dates are truncated to midnight, so Days is an exact whole-day count
                    // and can be negative for past dates. The printed date adds the month offset
                    // after the days, so it is taken off the picked date first.
                    _dayOffset = (target.AddMonths(-_monthOffset) - now).Days;

                    SetControlData();
                    generalUIDataChangedEventHandler(sender, e);
                }
            }
        }

        private void customDateTimeButton_Click(object sender, System.EventArgs e)
        {
            using (CustomDateEditor customDateEditor = new CustomDateEditor())
            {
                // The editor starts from the current field values, so repeated edits build on one
                // another.
                customDateEditor.SetData(
                    _amPm1Char,
                    _amPm2Char,
                    _firstWeekofYearNumber,
                    _firstWeekdayNumber,
                    _firstWeekdayName,
                    _weekday1Char,
                    _weekday3Char,
                    _weekdayName,
                    _month1Char,
                    _month3Char,
                    _monthName,
                    _custom1CharDayString,
                    _hour1Char,
                    _timeDigits,
                    _enableDateDigit,
                    _enableWeekDigit,
                    _enableTimeDigit);

                customDateEditor.ShowDialog(this);
                // On OK, all seventeen values are replaced through the out parameters; on any
                // other result the fields stay as they were and nothing is reported.
                if (customDateEditor.DialogResult == DialogResult.OK)
                {
                    customDateEditor.GetData(
                        out _amPm1Char,
                        out _amPm2Char,
                        out _firstWeekofYearNumber,
                        out _firstWeekdayNumber,
                        out _firstWeekdayName,
                        out _weekday1Char,
                        out _weekday3Char,
                        out _weekdayName,
                        out _month1Char,
                        out _month3Char,
                        out _monthName,
                        out _custom1CharDayString,
                        out _hour1Char,
                        out _timeDigits,
                        out _enableDateDigit,
                        out _enableWeekDigit,
                        out _enableTimeDigit);

                    generalUIDataChangedEventHandler(sender, e);
                }
                customDateEditor.Close();
            }
        }
        #endregion

        /// <summary>
        /// Every control change and each button handler ends here, handing off to
        /// UpdateElementProperties.
        /// </summary>
        private void generalUIDataChangedEventHandler(object sender, System.EventArgs e)
        {
            UpdateElementProperties();
        }

        #region ElementPropertyChildFormBase overrides
        protected override void SetDataInternal()
        {
            // The model stores printer codes and the combo box shows Windows format strings, so
            // the value is converted on the way in.
            _format = DatetimeElementModel.PrinterCodeToWindowsFormat(_datetimeElement.Format);
            _monthOffset = _datetimeElement.MonthOffset;
            _dayOffset = _datetimeElement.Offset;
            _secondOffset = _datetimeElement.SecondOffset;
            _midnight24 = _datetimeElement.Midnight24;
            _holdDatetime = _datetimeElement.HoldDateTime;
            // Only the time of day is kept; GetControlData later replaces this with the picker's
            // full Value.
            _startOfDay = DatetimeElementModel.GetTimePartOfDateTime(_datetimeElement.StartOfDay);

            _amPm1Char = _datetimeElement.Get1CharAMPM();
            _amPm2Char = _datetimeElement.Get2CharAMPM();
            _weekday1Char = _datetimeElement.Get1CharWeekdays();
            _weekday3Char = _datetimeElement.Get3CharWeekdays();
            _weekdayName = _datetimeElement.GetWeekdays();
            _month1Char = _datetimeElement.Get1CharMonths();
            _month3Char = _datetimeElement.Get3CharMonths();
            _monthName = _datetimeElement.GetMonths();
            _hour1Char = _datetimeElement.Get1CharHours();

            _custom1CharDayString = _datetimeElement.Custom1CharDayString;

            _firstWeekofYearNumber = _datetimeElement.FirstWeekofYearNumber;
            _firstWeekdayNumber = _datetimeElement.FirstWeekdayNumber;
            _firstWeekdayName = _datetimeElement.FirstWeekdayName;

            // The three enable flags are filled through out alongside the returned digit table and
            // must be written back together by SetTimeDigitReplacement.
            _timeDigits = _datetimeElement.GetTimeDigitReplacement(out _enableDateDigit, out _enableWeekDigit, out _enableTimeDigit);

            _dbFieldOffset = _datetimeElement.DatabaseField;
            _dbFieldFormat = _datetimeElement.DatabaseFieldFormat;

            // The controls are filled only after every field has been loaded.
            SetControlData();
        }

        protected override void GetDataInternal()
        {
            // Refreshes the fields from the controls, so the model gets what is on screen and not
            // the values loaded earlier.
            GetControlData();

            _datetimeElement.Format = DatetimeElementModel.WindowsFormatToPrinterCode(_format);
            _datetimeElement.MonthOffset = _monthOffset;
            _datetimeElement.Offset = _dayOffset;
            _datetimeElement.SecondOffset = _secondOffset;
            _datetimeElement.StartOfDay = _startOfDay;
            _datetimeElement.Midnight24 = _midnight24;
            _datetimeElement.HoldDateTime = _holdDatetime;

            _datetimeElement.Set1CharAMPM(_amPm1Char);
            _datetimeElement.Set2CharAMPM(_amPm2Char);
            _datetimeElement.Set1CharHours(_hour1Char);

            _datetimeElement.FirstWeekofYearNumber = _firstWeekofYearNumber;
            _datetimeElement.FirstWeekdayNumber = _firstWeekdayNumber;
            _datetimeElement.FirstWeekdayName = _firstWeekdayName;

            _datetimeElement.Set1CharWeekdays(_weekday1Char);
            _datetimeElement.Set3CharWeekdays(_weekday3Char);
            _datetimeElement.SetWeekdays(_weekdayName);

            _datetimeElement.Set1CharMonths(_month1Char);
            _datetimeElement.Set3CharMonths(_month3Char);

            _datetimeElement.Custom1CharDayString = _custom1CharDayString;

            _datetimeElement.SetMonths(_monthName);

            // The digit table and its three enable flags go back together, matching how
            // SetDataInternal read them.
            _datetimeElement.SetTimeDigitReplacement(_timeDigits, _enableDateDigit, _enableWeekDigit, _enableTimeDigit);

            // The data in DateTimeElement
            _datetimeElement.DatabaseFieldFormat = _dbFieldFormat;
            _datetimeElement.DatabaseField = _dbFieldOffset;
            // Either a field name or a field format is enough to mark the element as
            // database-sourced. Example: a field chosen with an empty format still gives Database
            // and DatabaseField.
            if ((!string.IsNullOrEmpty(_dbFieldFormat)) || (!string.IsNullOrEmpty(_dbFieldOffset)))
            {
                _datetimeElement.DataSource = (int)DataSourceEnum.Database;
                _datetimeElement.ElementType = ElementTypeEnum.DatabaseField;
            }
            else
            {
                _datetimeElement.DataSource = (int)DataSourceEnum.NotDatabase;
                _datetimeElement.ElementType = ElementTypeEnum.Static;
            }
        }

        protected override void InitializeDataAndControls()
        {
            _datetimeElement = _element as DatetimeElementModel;

            // Date Time Format
            string defaultDateFormat = DatetimeElementModel.PrinterCodeToWindowsFormat(Host.GetDefaultDateFormat());
            string defaultTimeFormat = DatetimeElementModel.PrinterCodeToWindowsFormat(Host.GetDefaultTimeFormat());
            // The default date and time formats from Host are converted to Windows form before the
            // candidate lists are built from them.
            string[] dateList = DatetimeElementModel.GetWindowsFormatDateList(defaultDateFormat);
            string[] timelist = DatetimeElementModel.GetWindowsFormatTimeList(defaultTimeFormat);

            dateTimeFormatComboBox.Items.Clear();
            // A time-only element gets no date formats and a date-only one gets no time formats;
            // any other element gets both lists, dates first.
            if (!(_datetimeElement.IsTimeOnly()))
            {
                dateTimeFormatComboBox.Items.AddRange(dateList);
            }
            if (!(_datetimeElement.IsDateOnly()))
            {
                dateTimeFormatComboBox.Items.AddRange(timelist);
            }

            PrinterModel printer = _element.PrintheadData.Printhead.Printer;
            // If the printer does not support holding, SetControlData also clears the hold check
            // box, so the hold setting is saved as false.
            holdValueCheckBox.Enabled = printer.IsFeatureSupported(NorleRio.Orion.Communication.PrinterFeatureEnum.DateTimeHoldOption);

            customDateTimeButton.Enabled = printer.IsFeatureSupported(NorleRio.Orion.Communication.PrinterFeatureEnum.DateTimeLanguageCommand);

            MessageModel.PrinterData printerData = _element.PrintheadData.PrinterData;
            // Columns are read only when the host setting, the printer feature and a data source
            // all allow it; otherwise a null setting is passed to the loader.
            bool dbSupport = (Host.Settings.DBFieldSupport && (printerData.Printer.IsFeatureSupported(NorleRio.Orion.Communication.PrinterFeatureEnum.DatabaseField)
                            && (printerData.DataSource != null)));
            XmlSetting setting = null;
            if (dbSupport)
            {
                setting = printerData.DataSource.GetColumnsInfo(true);
            }
            ElementPropertyDynaDataChildForm.LoadDatabaseFieldIntoComboBox(datetimeDBFieldComboBox, setting, true);
        }

        protected override void UpdateUIStatus()
        {
            PrinterModel printer = _element.PrintheadData.Printhead.Printer;
            // Unlike the other checks in this method, this one depends on the printer rather than
            // the format.
            bool supportDateTimeLanguageCommand = printer != null && printer.IsFeatureSupported(NorleRio.Orion.Communication.PrinterFeatureEnum.DateAndTimeWithLanguageCommand);

            string formatWindows = dateTimeFormatComboBox.Text.Trim();
            // The typed text is converted to printer code because the date-only and time-only
            // tests work on that form.
            string format = DatetimeElementModel.WindowsFormatToPrinterCode(formatWindows);
            bool dateOnly = DatetimeElementModel.IsDateOnly(format);
            bool timeOnly = DatetimeElementModel.IsTimeOnly(format);

            // A time-only format disables all date-related controls; in the same way, a date-only
            // format disables the time offset and the midnight option below.
            dayOffsetLabel.Enabled = dayOffsetNumericUpDown.Enabled = monthOffsetLabel.Enabled = monthOffsetNumericUpDown.Enabled = monthOffseButton.Enabled = dayOffsetButton.Enabled = !timeOnly;
            timeOffsetLabel.Enabled = timeOffsetDateTimePicker.Enabled = supportDateTimeLanguageCommand && !dateOnly;
            // More than one item is required because index 0 stands for no field, as
            // GetControlData treats it.
            datetimeDBFieldLabel.Enabled = datetimeDBFieldComboBox.Enabled = datetimeDBFieldComboBox.Items.Count > 1 && !timeOnly;
            startOfDayLabel.Enabled = startOfDayDateTimePicker.Enabled = !timeOnly;
            midnight24CheckBox.Enabled = !dateOnly;
        }

        /// <summary>
        /// Each failure sets errorCtrl before throwing, so the caller can point at the control at
        /// fault. Only an empty format or an empty day-offset box fails.
        /// </summary>
        protected override void ValidateUIDataInternal(bool promptError, ref Control errorCtrl)
        {
            if (string.IsNullOrEmpty(dateTimeFormatComboBox.Text))
            {
                errorCtrl = dateTimeFormatComboBox;
                throw new Exception("Format ...");
            }

            if (string.IsNullOrEmpty(dayOffsetNumericUpDown.Text))
            {
                errorCtrl = dayOffsetNumericUpDown;
                throw new Exception("offset ...");
            }
        }
        #endregion ElementPropertyChildFormBase overrides

        protected void GetControlData()
        {
            _format = dateTimeFormatComboBox.Text;
            _holdDatetime = holdValueCheckBox.Checked;

            _midnight24 = midnight24CheckBox.Checked;

            _startOfDay = startOfDayDateTimePicker.Value;

            _monthOffset = (int)monthOffsetNumericUpDown.Value;
            _dayOffset = (int)dayOffsetNumericUpDown.Value;
            if (timeOffsetDateTimePicker.Enabled)
                _secondOffset = (timeOffsetDateTimePicker.Value.Hour * 3600) + (timeOffsetDateTimePicker.Value.Minute * 60) + timeOffsetDateTimePicker.Value.Second;
            else
                _secondOffset = 0;

            // Index 0 means no field and is stored as an empty string.
            if (datetimeDBFieldComboBox.SelectedIndex > 0)
            {
                _dbFieldOffset = datetimeDBFieldComboBox.Text;
            }
            else
            {
                _dbFieldOffset = string.Empty;
            }
        }

        protected void SetControlData()
        {
            // While this bracket is open, dateTimeFormatComboBox_TextChanged skips its status
            // update.
            BeginSettingData();

            dateTimeFormatComboBox.Text = _format;
            holdValueCheckBox.Checked = _holdDatetime && holdValueCheckBox.Enabled;
            midnight24CheckBox.Checked = _midnight24;

            startOfDayDateTimePicker.Value = _startOfDay;

            // NumericUpDown throws if the value falls outside its range, which the designer sets
            // to ±9999 months and ±99999 days.
            monthOffsetNumericUpDown.Value = (decimal)_monthOffset;
            dayOffsetNumericUpDown.Value = (decimal)_dayOffset;
            if (timeOffsetDateTimePicker.Enabled)
                timeOffsetDateTimePicker.Value = new DateTime(2006, 4, 8).AddSeconds(_secondOffset);
            else
                timeOffsetDateTimePicker.Value = new DateTime(2006, 4, 8);

            if (string.IsNullOrEmpty(_dbFieldOffset))
            {
                // An empty name selects index 0, which stands for no field.
                datetimeDBFieldComboBox.SelectedIndex = 0;
            }
            else
            {
                GeneralUtility.SetComboBoxSelectedStringValue(datetimeDBFieldComboBox, _dbFieldOffset, 0);
            }

            EndSettingData();
        }
    }
}
