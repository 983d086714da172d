/*
 * Shows a countdown dialog while the ink cartridge of one print head is swapped, then closes
 * itself. Initialize sets the head index and timings, and it must be called before the form loads,
 * because Load formats the title and labels with them. The timer fires every 500 ms, so two ticks
 * make one second; on each tick the remaining-time label blinks, the progress bar advances, and
 * the bar turns to the paused and then the error state as time runs out. After the swap time it
 * shows an auto-close countdown and closes the form at the auto-close limit.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_CpMax_InkCartridgeSwap : Form
    {
        #region Private data members

        private int _headIndex = 1;
        /// <summary>
        /// Both values are in seconds, and _timerCount counts half-second ticks.
        /// </summary>
        private int _totalSeconds = 30, _autoCloseSeconds = 90;
        private int _timerCount = 0;

        private string _timeLeftFormat;
        
        #endregion

        #region ctor

        public PrinterSetting_CpMax_InkCartridgeSwap()
        {
            InitializeComponent();
        }

        #endregion

        #region Public method

        /// <summary>
        /// A total of -1 or any value of 0 or below keeps the 30-second default. The auto-close
        /// time is compared with the totalSeconds argument rather than with the stored total, so
        /// when that argument is omitted, any value above -1 is accepted.
        /// </summary>
        public void Initialize(int headIndex, int totalSeconds = -1, int autoCloseSeconds = -1)
        {
            _headIndex = headIndex;

            if (totalSeconds > 0)
                _totalSeconds = totalSeconds;

            if (autoCloseSeconds > totalSeconds)
                _autoCloseSeconds = autoCloseSeconds;
        }

        #endregion

        #region UI event handlers

        private void PrinterSetting_CpMax_InkCartridgeSwap_Load(object sender, EventArgs e)
        {
            // The designer text of the label serves as the format string; when it has no {0}
            // placeholder, one is appended so the seconds still appear.
            _timeLeftFormat = timeLeftLabel.Text;
            if (_timeLeftFormat.IndexOf("{0}") < 0)
                _timeLeftFormat += " {0}";
            timeLeftLabel.Text = string.Format(_timeLeftFormat, _totalSeconds);

            inkSwapPictureBox.BackColor = System.Drawing.Color.FromArgb(47, 179, 75);

            inkSwapPictureBox.Location = new System.Drawing.Point(0, 0);
            inkSwapLabel.Width = progressBar.Width = inkSwapPictureBox.Width = this.ClientSize.Width;

            // The label text is formatted with the head index as {0} and the total seconds as {1},
            // and the form title with the head index as {0}.
            inkSwapLabel.Text = string.Format(inkSwapLabel.Text, _headIndex, _totalSeconds);

            this.Text = string.Format(this.Text, _headIndex);

            inkSwapTimer.Interval = 500;
            inkSwapTimer.Enabled = true;
        }

        private void inkSwapTimer_Tick(object sender, EventArgs e)
        {
            _timerCount++;
            timeLeftLabel.Visible = _timerCount % 2 == 0;

            // Whole seconds elapsed are _timerCount / 2; for example, with a 30-second total, tick
            // 7 gives 27 seconds left and a bar value of 3 * 100 / 30 = 10.
            int timeLeft = _totalSeconds - _timerCount / 2;
            if (timeLeft < 0)
                timeLeft = 0;
            timeLeftLabel.Text = string.Format(_timeLeftFormat, timeLeft);

            progressBar.Maximum = 100;
            int value = _timerCount / 2 * 100 / _totalSeconds;
            // Once past the total, the value exceeds 100 (at 31 seconds it is 103), so the bar
            // keeps its last value and its Maximum drops to 99 just once.
            if (value <= 100)
            {
                progressBar.Value = value;
            }else if (progressBar.Maximum >= 100)
            {
                progressBar.Maximum = 99;
            }

            if (timeLeft <= 0)
            {
                int timeFinished = _autoCloseSeconds - _timerCount / 2;
                if (timeFinished < 0)
                    timeFinished = 0;
                timeLeftLabel.Text = ThisUtils.GetResourceString("SETTING_CPMAX_INFO_AUTOCLOSE", timeFinished);
            }
            else if (timeLeft <= 5)
            {
                // Sends the Win32 PBM_SETSTATE message, which is WM_USER + 16, to put the bar into
                // its error state for the last 5 seconds; the paused state is used from 10 seconds
                // down.
                User32Api.SendMessage(progressBar.Handle, User32Api.WM_USER + 16, (IntPtr)2, IntPtr.Zero);//PBST_ERROR = 2
                timeLeftLabel.ForeColor = System.Drawing.Color.Red;
            }
            else if (timeLeft <= 10)
            {
                User32Api.SendMessage(progressBar.Handle, User32Api.WM_USER + 16, (IntPtr)3, IntPtr.Zero);//PBST_PAUSED = 3
            }

            // With the default 90 seconds, the form closes after 180 ticks.
            if (_timerCount >= _autoCloseSeconds * 2)
            {
                inkSwapTimer.Enabled = false;
                this.Close();
            }
        }

        #endregion
    }
}
