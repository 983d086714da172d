/*
 * Shows a modal dialog for picking one date from a month calendar and returns the result through
 * the data-selector interface. A caller sets the initial date with SetData, then calls
 * SelectDataUI, which can retitle the dialog for month offsets and bounds the calendar range
 * before showing it. GetData reads the selection start back after the dialog closes. The calendar
 * subclass resets its native window theme whenever its handle is created.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using System.Runtime.InteropServices;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Date Selector, IDataSelectorUI
    /// </summary>
    public partial class CalendarDateForm : OrionFormBase, IDataSelectorUI
    {
        #region Form Event
        public CalendarDateForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the owner's font, enlarges the calendar font by one point, and copies the owner's
        /// background only when the owner is not the main window.
        /// </summary>
        private void CalendarDateForm_Load(object sender, EventArgs e) {
            if (Owner != null) {
                this.Font = Owner.Font;
                dateMonthCalendar.Font = new System.Drawing.Font(this.Font.FontFamily, this.Font.Size+1);
                if (Owner != Host.MainWindow) {
                    this.BackColor = Owner.BackColor;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e) {
            // Setting DialogResult ends the modal loop, so SelectDataUI returns true only through
            // this button.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region IDataSelectorUI members

        public void SetData(Object data) {
            if (data is DateTime) {
                // Both ends get the same value to keep a one-day selection; data that is not a
                // DateTime leaves the selection unchanged.
                dateMonthCalendar.SelectionStart = dateMonthCalendar.SelectionEnd = (DateTime)data;
            }
        }

        public Object GetData() {
            return dateMonthCalendar.SelectionStart;
        }

        public Boolean SelectDataUI(IWin32Window parent, params Object[] args) {
            if (args.Length > 0) {
                // args[0] must be a Boolean; false switches the texts and the range from days to
                // months.
                Boolean daysAsDuration = (Boolean)args[0];
                if (!daysAsDuration) {
                    this.Text = ThisUtils.GetResourceString("CALENDARDATE_TITLE_TEXT_MONTHOFFSET");
                    promptLabel.Text = ThisUtils.GetResourceString("CALENDARDATE_TITLE_PROMPT_MONTHOFFSET");
                }

                DateTime today = DateTime.Today;
                DateTime minDate;
                DateTime maxDate;
                if (daysAsDuration) {
                    minDate = today.AddDays(-99999);
                    maxDate = today.AddDays(99999);
                }
                else {
                    minDate = today.AddMonths(-999);
                    maxDate = today.AddMonths(999);
                }
                // A range of 99999 days is about 274 years each way, so the lower bound can land
                // before this calendar minimum and is raised to it.
                DateTime limits = new DateTime(1753, 1, 1);//Minimum date supported by MonthCalendar
                if (minDate < limits) minDate = limits;
                if (maxDate < limits) maxDate = limits;

                dateMonthCalendar.MinDate = minDate;
                dateMonthCalendar.MaxDate = maxDate;
            }
            DialogResult result = this.ShowDialog(parent);
            this.Close();
            return result == DialogResult.OK;
        }

        #endregion
    }

    #region set control no themed, made border square.
	/// <summary>
	/// Month calendar whose native window theme is reset through uxtheme each time a handle is
	/// created, including re-creation.
	/// </summary>
	public class MonthCalendarNoTheme : MonthCalendar
	{
		[DllImport("uxtheme.dll", EntryPoint="SetWindowTheme", ExactSpelling=true, CharSet=CharSet.Unicode)]
		private static extern int SetWindowTheme(IntPtr hwnd, string pszSubAppName, string pszSubIdList);
		protected override void OnHandleCreated(EventArgs e){
			try { SetWindowTheme(Handle, String.Empty, String.Empty); } catch (DllNotFoundException) { } // no uxtheme under Mono
			base.OnHandleCreated(e);
		}
	}
    #endregion

}
