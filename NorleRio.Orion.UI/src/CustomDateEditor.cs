/*
 * Lets the user edit the custom date and time strings of a date element. SetData stores a working
 * copy in the fields before the form is shown, and Load builds the grids and calls SetUIData to
 * fill the controls from those fields. GetUIData reads the controls back into the fields; OK runs
 * it after a day-string check, and save-default runs it before writing the fields to the user's
 * saved settings. Load-default replaces the fields from those settings and refreshes the controls.
 * GetData returns the fields as last set, so it reflects edits only after OK or save-default has
 * run.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Edit the custom date/time strings of a date element (AM/PM, weekday, month and hour codes, digit replacement,
    /// first week/weekday, 1-char day string); the user's saved defaults can be loaded and saved.
    /// </summary>
    public partial class CustomDateEditor : OrionFormBase
    {
        /// <summary>
        /// Working copy of every editable value. GetUIData replaces each array with a new one built
        /// from the grid and never writes into the arrays that SetData was given.
        /// </summary>
        private string[] _ampm1Char, _ampm2Char;
        private int _firstWeekofYearNumber, _firstWeekdayNumber;
        private string _firstWeekdayName;
        private string[] _weekday1Char, _weekday3Char, _weekdayName;
        private string[] _month1Char, _month3Char, _monthName;
        private string _custom1CharDayString;
        private string[] _hour1Char, _timeDigits;
        private bool _enableDateDigit, _enableWeekDigit, _enableTimeDigit;

        public CustomDateEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the references only; it must run before the form loads, because Load fills the
        /// controls from these fields.
        /// </summary>
        public void SetData(string[] ampm1Char, string[] ampm2Char, int firstWeekofYearNumber, int firstWeekdayNumber,
            string firstWeekdayName, string[] weekday1Char, string[] weekday3Char, string[] weekdayName,
            string[] month1Char, string[] month3Char, string[] monthName, string custom1CharDayString,
            string[] hour1Char, string[] timeDigits, bool enableDateDigit, bool enableWeekDigit, bool enableTimeDigit)
        {
            _ampm1Char = ampm1Char; _ampm2Char = ampm2Char;
            _firstWeekofYearNumber = firstWeekofYearNumber; _firstWeekdayNumber = firstWeekdayNumber;
            _firstWeekdayName = firstWeekdayName;
            _weekday1Char = weekday1Char; _weekday3Char = weekday3Char; _weekdayName = weekdayName;
            _month1Char = month1Char; _month3Char = month3Char; _monthName = monthName;
            _custom1CharDayString = custom1CharDayString;
            _hour1Char = hour1Char; _timeDigits = timeDigits;
            _enableDateDigit = enableDateDigit; _enableWeekDigit = enableWeekDigit; _enableTimeDigit = enableTimeDigit;
        }

        /// <summary>
        /// Hands back the current fields; controls are not read here, so edits made since the last
        /// GetUIData are not included.
        /// </summary>
        public void GetData(out string[] ampm1Char, out string[] ampm2Char, out int firstWeekofYearNumber, out int firstWeekdayNumber,
            out string firstWeekdayName, out string[] weekday1Char, out string[] weekday3Char, out string[] weekdayName,
            out string[] month1Char, out string[] month3Char, out string[] monthName, out string custom1CharDayString,
            out string[] hour1Char, out string[] timeDigits, out bool enableDateDigit, out bool enableWeekDigit, out bool enableTimeDigit)
        {
            ampm1Char = _ampm1Char; ampm2Char = _ampm2Char;
            firstWeekofYearNumber = _firstWeekofYearNumber; firstWeekdayNumber = _firstWeekdayNumber;
            firstWeekdayName = _firstWeekdayName;
            weekday1Char = _weekday1Char; weekday3Char = _weekday3Char; weekdayName = _weekdayName;
            month1Char = _month1Char; month3Char = _month3Char; monthName = _monthName;
            custom1CharDayString = _custom1CharDayString;
            hour1Char = _hour1Char; timeDigits = _timeDigits;
            enableDateDigit = _enableDateDigit; enableWeekDigit = _enableWeekDigit; enableTimeDigit = _enableTimeDigit;
        }

        private void CustomDateEditor_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            // Runs before the Default arrays are used as row headers; their lengths fix how many
            // rows each grid has, and so the length of each array GetUIData returns.
            DatetimeElementModel.InitializeDefaultData();
            InitializeGrid(weekdaysGridView, DatetimeElementModel.DefaultWeekdays, "1 Char", "3 Chars", "Name");
            InitializeGrid(monthsGridView, DatetimeElementModel.DefaultMonths, "1 Char", "3 Chars", "Name");
            // Twenty-four hour rows labelled by a two-digit format, for example 7 becomes "07" and
            // 23 stays "23".
            string[] hours = new string[24];
            for (int i = 0; i < hours.Length; i++) hours[i] = i.ToString("00");
            InitializeGrid(hoursGridView, hours, "1 Char");
            InitializeGrid(ampmGridView, new string[] { "AM", "PM" }, "1 Char", "2 Chars");
            InitializeGrid(digitsGridView, DatetimeElementModel.DefaultTimeDigits, "Digit");
            // The items are boxed ints, so SetUIData selects them by int value and GetUIData casts
            // SelectedItem back to int.
            firstWeekofYearComboBox.Items.AddRange(new object[] { 0, 1 });
            firstWeekdayNumberComboBox.Items.AddRange(new object[] { 0, 1 });

            // Must follow the grid setup, because SetColumn writes one value per existing row.
            SetUIData();
        }

        /// <summary>
        /// Clears and rebuilds a grid with one column per label and one row per header; the column
        /// name is the label without spaces ("3 Chars" gives "3Chars"). Sorting is turned off so
        /// row i keeps matching array index i.
        /// </summary>
        private static void InitializeGrid(DataGridView grid, string[] rowHeaders, params string[] columns)
        {
            grid.Columns.Clear();
            foreach (string column in columns)
            {
                int index = grid.Columns.Add(column.Replace(" ", string.Empty), column);
                grid.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            grid.Rows.Clear();
            foreach (string header in rowHeaders)
            {
                int index = grid.Rows.Add();
                grid.Rows[index].HeaderCell.Value = header;
            }
        }

        /// <summary>
        /// Pads missing values with empty strings and drops values past the last row; with 7 rows
        /// and a 5-item array, rows 5 and 6 are blank, and a null array blanks the whole column.
        /// </summary>
        private static void SetColumn(DataGridView grid, int column, string[] values)
        {
            for (int i = 0; i < grid.Rows.Count; i++)
                grid[column, i].Value = (values != null && i < values.Length) ? values[i] : string.Empty;
        }

        /// <summary>
        /// Builds a new array with one string per row, turning empty (null) cells into empty
        /// strings.
        /// </summary>
        private static string[] GetColumn(DataGridView grid, int column)
        {
            string[] values = new string[grid.Rows.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = (grid[column, i].Value ?? string.Empty).ToString();
            return values;
        }

        private void SetUIData()
        {
            SetColumn(weekdaysGridView, 0, _weekday1Char);
            SetColumn(weekdaysGridView, 1, _weekday3Char);
            SetColumn(weekdaysGridView, 2, _weekdayName);
            SetColumn(monthsGridView, 0, _month1Char);
            SetColumn(monthsGridView, 1, _month3Char);
            SetColumn(monthsGridView, 2, _monthName);
            SetColumn(hoursGridView, 0, _hour1Char);
            SetColumn(ampmGridView, 0, _ampm1Char);
            SetColumn(ampmGridView, 1, _ampm2Char);
            SetColumn(digitsGridView, 0, _timeDigits);
            dateDigitCheckBox.Checked = _enableDateDigit;
            weekDigitCheckBox.Checked = _enableWeekDigit;
            timeDigitCheckBox.Checked = _enableTimeDigit;
            // A stored number other than 0 or 1 matches no item and leaves the box unselected, so
            // GetUIData will then fall back to 1.
            firstWeekofYearComboBox.SelectedItem = _firstWeekofYearNumber;
            firstWeekdayNumberComboBox.SelectedItem = _firstWeekdayNumber;
            // The name list is rebuilt from the current weekday names each time, so it follows
            // load-default.
            firstWeekdayNameComboBox.Items.Clear();
            firstWeekdayNameComboBox.Items.AddRange(_weekdayName);
            firstWeekdayNameComboBox.SelectedItem = _firstWeekdayName;
            // When the stored first-weekday name is not among the names, the first name is
            // selected instead.
            if (firstWeekdayNameComboBox.SelectedIndex < 0 && firstWeekdayNameComboBox.Items.Count > 0)
                firstWeekdayNameComboBox.SelectedIndex = 0;
            dayStringTextBox.Text = _custom1CharDayString;
        }

        private void GetUIData()
        {
            // Commits any cell still being edited, so that its typed text is in Value when the
            // columns are read.
            weekdaysGridView.EndEdit(); monthsGridView.EndEdit(); hoursGridView.EndEdit();
            ampmGridView.EndEdit(); digitsGridView.EndEdit();
            _weekday1Char = GetColumn(weekdaysGridView, 0);
            _weekday3Char = GetColumn(weekdaysGridView, 1);
            _weekdayName = GetColumn(weekdaysGridView, 2);
            _month1Char = GetColumn(monthsGridView, 0);
            _month3Char = GetColumn(monthsGridView, 1);
            _monthName = GetColumn(monthsGridView, 2);
            _hour1Char = GetColumn(hoursGridView, 0);
            _ampm1Char = GetColumn(ampmGridView, 0);
            _ampm2Char = GetColumn(ampmGridView, 1);
            _timeDigits = GetColumn(digitsGridView, 0);
            _enableDateDigit = dateDigitCheckBox.Checked;
            _enableWeekDigit = weekDigitCheckBox.Checked;
            _enableTimeDigit = timeDigitCheckBox.Checked;
            // With no selection the number falls back to 1.
            _firstWeekofYearNumber = firstWeekofYearComboBox.SelectedIndex >= 0 ? (int)firstWeekofYearComboBox.SelectedItem : 1;
            _firstWeekdayNumber = firstWeekdayNumberComboBox.SelectedIndex >= 0 ? (int)firstWeekdayNumberComboBox.SelectedItem : 1;
            // the first weekday is kept by name, so it follows the edited weekday names
            int firstWeekday = Math.Max(0, firstWeekdayNameComboBox.SelectedIndex);
            // The list still shows the names as they were loaded, but its index is applied to the
            // edited names. If index 2 is selected and row 2 was renamed to "Mi", the stored name
            // becomes "Mi". A missing selection (-1) is raised to 0.
            _firstWeekdayName = _weekdayName[firstWeekday];
            _custom1CharDayString = dayStringTextBox.Text;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            GetUIData();
            // the 1-char day string holds one character per day of the month
            if (_custom1CharDayString.Length > 0 && _custom1CharDayString.Length < 31
                && !GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMDATEEDITOR_WARNING_1CHARDAYSTRING_SHORT"), true, Text))
            {
                // Reached when the day string has between 1 and 30 characters and the user
                // declines the prompt; the dialog stays open. An empty string, or one of 31 or
                // more characters, passes without a prompt.
                dayStringTextBox.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void loadDefaultButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMDATEEDITOR_WARNING_SETTODEFAULT"), false, Text))
            {
                // After the user confirms, every field is overwritten from the user's saved
                // settings, and SetUIData then redraws all controls from them.
                Host.Settings.GetUserSavedDatetimeCustomData(out _ampm1Char, out _ampm2Char, out _firstWeekofYearNumber,
                    out _firstWeekdayNumber, out _firstWeekdayName, out _weekday1Char, out _weekday3Char, out _weekdayName,
                    out _month1Char, out _month3Char, out _monthName, out _custom1CharDayString, out _hour1Char, out _timeDigits,
                    out _enableDateDigit, out _enableWeekDigit, out _enableTimeDigit);
                SetUIData();
            }
        }

        private void saveDefaultButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CUSTOMDATEEDITOR_WARNING_SAVETODEFAULT"), false, Text))
            {
                // Reads the controls first, so the edits on screen are what gets saved; this also
                // updates the fields that GetData returns.
                GetUIData();
                Host.Settings.SetUserSavedDatetimeCustomData(_ampm1Char, _ampm2Char, _firstWeekofYearNumber,
                    _firstWeekdayNumber, _firstWeekdayName, _weekday1Char, _weekday3Char, _weekdayName,
                    _month1Char, _month3Char, _monthName, _custom1CharDayString, _hour1Char, _timeDigits,
                    _enableDateDigit, _enableWeekDigit, _enableTimeDigit);
            }
        }
    }
}
