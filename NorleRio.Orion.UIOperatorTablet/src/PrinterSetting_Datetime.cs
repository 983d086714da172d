/*
 * Shows and edits the printer's clock and, when the printer supports it, the order in which it
 * displays dates. Read jobs fill _datetime and _dateFormat, and their completion handlers push
 * those values into the pickers through UpdateUI. A one-second timer then advances both pickers
 * like a clock until the operator edits the time. GetUIData folds the picker values back into the
 * two fields, and PrepareApplyDataJobList sends whatever the fields hold, so GetUIData must run
 * before the apply list is built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UIOperatorTablet {
    public partial class PrinterSetting_Datetime : PrinterSettingPanelBaseForm {
        #region Private Variables

        /// <summary>
        /// Rebuilt by GetUIData from the two pickers and used as the payload of the write job;
        /// until the read job completes it holds the local time captured at Load.
        /// </summary>
        private DateTime _datetime = DateTime.Now;

        /// <summary>
        /// Its numeric value doubles as the combo box index, so the combo items must follow the
        /// enum order.
        /// </summary>
        private DateFormatEnum _dateFormat = DateFormatEnum.YMD;

        #endregion

        #region Public Variables

        public PrinterSetting_Datetime()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers

        private void PrinterSetting_Datetime_Load(object sender, EventArgs e)
        {
            // Without the date format feature the format controls stay hidden and unselected, so
            // GetUIData sees SelectedIndex -1 and falls back to YMD.
            bool optionalFeature = _printer.IsFeatureSupported(PrinterFeatureEnum.DateFormat);
            formatLabel.Enabled = optionalFeature;
            formatComboBox.Enabled = optionalFeature;
            formatLabel.Visible = optionalFeature;
            formatComboBox.Visible = optionalFeature;

            // Clears the cached time zone data so that DateTime.Now reflects the system's current
            // zone settings.
            TimeZoneInfo.ClearCachedData();
            _datetime = DateTime.Now;
        }

        private void resetDateButton_Click(object sender, EventArgs e)
        {
            dateDateTimePicker.Value = DateTime.Today;
        }

        private void resetTimeButton_Click(object sender, EventArgs e)
        {
            timeDateTimePicker.Value = DateTime.Now;
            // Restarts the clock that an operator edit of the time picker stopped.
            timer.Enabled = true;
        }

        private void formatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection gives -1, which GetDateCustomFormat matches to no case and so
            // returns the year-first default.
            DateFormatEnum dateFormat = (DateFormatEnum)formatComboBox.SelectedIndex;
            dateDateTimePicker.CustomFormat = GetDateCustomFormat(dateFormat);
        }

        private void timeDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // The timer's own updates also raise this event while the picker is not focused, so
            // only an operator edit stops the clock and freezes the chosen time.
            if (timeDateTimePicker.Focused)
            {
                timer.Enabled = false;
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The date picker's value carries a time as well, so a tick past 23:59:59 rolls it
            // over to the next day.
            dateDateTimePicker.Value += new TimeSpan(0, 0, 1);
            timeDateTimePicker.Value += new TimeSpan(0, 0, 1);
        }

        #endregion

        #region Overridden from PrinterSettingPanelBaseForm

        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReadSystemDateTime, null);
            job.JobCompletedEvent += new EventHandler(ReadSystemDateTimeJob_JobCompletedEvent);
            jobs.Add(job);

            if (_printer.IsFeatureSupported(PrinterFeatureEnum.DateFormat))
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReadDateFormat, null);
                job.JobCompletedEvent += new EventHandler(GetDateFormatJob_JobCompletedEvent);
                jobs.Add(job);
            }

            return jobs;
        }
        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            // The payload is the value _datetime holds when the list is built, not the live picker
            // value.
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WriteSystemDateTime, _datetime);
            jobs.Add(job);

            if (_printer.IsFeatureSupported(PrinterFeatureEnum.DateFormat))
            {
                // The format is sent as the enum member's name, for example "MDY".
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WriteDateFormat, (_dateFormat).ToString());
                jobs.Add(job);
            }

            return jobs;
        }
        public override bool GetUIData(bool prompt)
        {
            DateTime date = dateDateTimePicker.Value;
            DateTime time = timeDateTimePicker.Value;
            // Takes the date from one picker and the time from the other, dropping milliseconds;
            // for example, day 5 from the date picker and 14:05:09.8 from the time picker give day
            // 5 at 14:05:09.
            _datetime = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);

            if (formatComboBox.SelectedIndex >= 0)
            {
                _dateFormat = (DateFormatEnum)formatComboBox.SelectedIndex;
            }
            else
            {
                _dateFormat = DateFormatEnum.YMD;
            }

            return true;
        }

        private void ReadSystemDateTimeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completion may arrive off the UI thread, so the handler re-invokes itself on the
            // UI thread and does its work there.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(ReadSystemDateTimeJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= ReadSystemDateTimeJob_JobCompletedEvent;
                    // A failed job changes nothing. A bad output shows an error with the raw
                    // output, _datetime keeps its old value, and the pickers are still refreshed.
                    if (job.Succeeded)
                    {
                        try
                        {
                            _datetime = (DateTime)job.Output;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                        }
                        UpdateUI();
                    }
                }
            }
        }
        private void GetDateFormatJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetDateFormatJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetDateFormatJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            string retVal = job.Output as string;
                            // A null or unknown name makes TryParse fail, and the format then
                            // falls back to YMD.
                            if (!Enum.TryParse<DateFormatEnum>(retVal, out _dateFormat))
                            {
                                _dateFormat = DateFormatEnum.YMD;
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                        }
                        UpdateUI();
                    }
                }
            }
        }
        #endregion

        #region Private Methods

        private static string GetDateCustomFormat(DateFormatEnum dateFormat)
        {
            string ret = "yyyy/MM/dd";
            if (dateFormat == DateFormatEnum.YMD)
                ret = "yyyy/MM/dd";
            else if (dateFormat == DateFormatEnum.MDY)
                ret = "MM/dd/yyyy";
            else if (dateFormat == DateFormatEnum.DMY)
                ret = "dd/MM/yyyy";
            return ret;
        }

        private void UpdateUI()
        {
            bool optionalFeature = _printer.IsFeatureSupported(PrinterFeatureEnum.DateFormat);

            if (optionalFeature)
            {
                dateDateTimePicker.CustomFormat = GetDateCustomFormat(_dateFormat);
                // Setting the index raises SelectedIndexChanged, which applies the same custom
                // format again; the enum value must lie within the combo's three items.
                formatComboBox.SelectedIndex = (int)_dateFormat;
            }
            else
            {
                // Without the feature, the date follows the current culture's short date pattern.
                dateDateTimePicker.CustomFormat = Application.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }

            dateDateTimePicker.Value = _datetime;
            timeDateTimePicker.Value = _datetime;
        }
        #endregion
    }
}
