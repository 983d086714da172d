/*
 * Shows and edits a printer's encoder settings: on or off, divider, timeout and direction, plus
 * the manual line speed used while the encoder is off. InitializeInternal reads feature flags and
 * the first printhead's type and sets each box's range for DOD or other printers.
 * PrepareRetrieveDataJobList builds Get jobs whose completion handlers move to the UI thread,
 * store the reply in a field and call UpdateUI to push all fields into the controls. GetUIData
 * copies the controls back into the same fields, and PrepareApplyDataJobList turns those fields
 * into Set jobs, so GetUIData must run before the apply list is built.
 */
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_Encoder : PrinterSettingPanelBaseForm
    {
        private bool _encoderOn = false;
        private int _encoderDivider = -1;
        private int _encoderTimeout = -1;
        /// <summary>
        /// Last encoder speed read from the printer; it stays -1 until a GetEncoderSpeed job
        /// succeeds, and UpdateUI shows any negative value as "000".
        /// </summary>
        private int _encoderSpeed = -1;
        private int _lineSpeed = -1;
        /// <summary>
        /// Used in place of _lineSpeed only when _supportsSpeedWithDecimal is set; the read,
        /// GetUIData and apply paths each pick one of the two by that flag.
        /// </summary>
        private decimal _lineSpeedDecimal = -1;
        /// <summary>
        /// Fetched only when the printhead lists more than one running DPI; a reply of 0 is stored
        /// as 300, and UpdateUI halves the line speed maximum when it is 300.
        /// </summary>
        private int _dpiX = 0;
        /// <summary>
        /// Holds "CCW", "CW" or anything else, which UpdateUI treats as off; the comparison there
        /// ignores case.
        /// </summary>
        private string _encoderDirection = "OFF";
        private PrintheadTypeModel _printheadType = null;
        private bool _supportsSpeedWithDecimal = false;
        private bool _supportEncoderDirection = false;
        /// <summary>
        /// Captured from the designer text of dpiLabel in InitializeInternal, before UpdateUI_DPI
        /// first overwrites the label with a formatted value; captured any later, the placeholder
        /// would be gone.
        /// </summary>
        private string _dpiLabelFormat = String.Empty;

        public PrinterSetting_Encoder()
        {
            // The designer wires only ValueChanged, Click, KeyDown and KeyPress on the line speed
            // box, so the wheel handler is attached once InitializeComponent has created the
            // control.
            InitializeComponent();

            // 相应鼠标滚轮
            lineSpeedNumericUpDown.MouseWheel += new MouseEventHandler(lineSpeedNumericUpDown_MouseWheel);
        }

        private void PrinterSetting_Encoder_Load(object sender, EventArgs e)
        {
            // Both handlers are run with null arguments so enabled states and button images match
            // the designer defaults, Off for both groups, before UpdateUI applies the stored
            // values.
            encoderOnOffRadioButton_CheckedChanged(null, null);
            encoderDirectionRadioButton_CheckedChanged(null, null);

            UpdateUI();
        }
        #region Events Handling
        private void encoderOnOffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by both on/off buttons. Encoder settings are enabled only while on and the
            // line speed panel only while off, which matches PrepareApplyDataJobList sending
            // manual speed only when the encoder is off.
            var on = encoderOnRadioButton.Checked;
            encoderTimeoutPanel.Enabled = on;
            encoderDividerPanel.Enabled = on;
            resetButton.Enabled = on;
            encoderSpeedLabel.Enabled = on;
            encoderSpeedValueLabel.Enabled = on;
            encoderSpeedValueLabel.Enabled = on;
            lineSpeedPanel.Enabled = !on;
            // The CCW and CW buttons and their label need both the encoder on and direction
            // support on the printer.
            encoderDirectionLabel.Enabled =
            encoderDirectionCCWRadioButton.Enabled =
            encoderDirectionCWRadioButton.Enabled = on && _supportEncoderDirection;

            // Both buttons are re-imaged on every call, because checking one radio button also
            // clears the other.
            ThisUtils.SetRadioBoxImage(encoderOnRadioButton, "button_on");
            ThisUtils.SetRadioBoxImage(encoderOffRadioButton, "button_off");
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            // DOD printers won't check the valid range, while CoPilot / PTK only accepts valid values.
            float dpi = 205f;

            // With no printhead type the helper is given a null type and the 205 fallback DPI.
            if (_printheadType != null)
                dpi = _printheadType.DpiX;
            _encoderDivider = PrinterConfigurationHelper.CalculateEncoderDivider(_printheadType, dpi);

            // Writes the recomputed default divider into the box; UpdateUI_DPI is then called
            // directly so the label is refreshed even if setting the box raises no ValueChanged.
            encoderDividerNumericUpDown.SetNumericUpDownIntValue(_encoderDivider);
            UpdateUI_DPI();
        }

        private void encoderDividerNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the effective DPI label in step with the divider while the operator edits it.
            UpdateUI_DPI();
        }

        private void encoderDirectionRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Only the images change here; the chosen direction is read from the buttons in
            // GetUIData.
            ThisUtils.SetRadioBoxImage(encoderDirectionOffRadioButton, "button_encdir_off");
            ThisUtils.SetRadioBoxImage(encoderDirectionCCWRadioButton, "button_encdir_ccw");
            ThisUtils.SetRadioBoxImage(encoderDirectionCWRadioButton, "button_encdir_cw");
        }

        private void encoderSpeedValueLabel_Click(object sender, EventArgs e)
        {
            // Shared by all four speed labels, so a click on any of them fetches the encoder speed
            // on demand; nothing happens while the speed label is disabled, that is with the
            // encoder off, or with no printer. One job is queued and run, and its completion
            // handler updates the field and label.
            if (encoderSpeedValueLabel.Enabled && _printer != null)
            {
                var job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetEncoderSpeed, null);
                job.JobCompletedEvent += new EventHandler(GetEncoderSpeedJob_JobCompletedEvent);

                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }

        /// <summary>
        /// Boundary state for decimal line speed: the last value settled by ValueChanged and the
        /// last Up or Down action from a key, a spin-button click or the wheel.
        /// </summary>
        private decimal PreviousSpeedValue = 0;
        private Keys LastSpeedKeyPressed = Keys.None;

        private void lineSpeedNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // 7.1 RM-4685 
            decimal tmpLowSpeed = PreviousSpeedValue; // 默认为之前的值

            // Without decimal support the box keeps its whole-number steps and the value is left
            // untouched.
            if (_supportsSpeedWithDecimal == true)
            {
                // 以速度3cm/s为界限
                if (lineSpeedNumericUpDown.Value >= 3)
                {
                    // From 3 upward values snap to whole numbers with step 1; a typed 4.6 becomes
                    // 5.
                    tmpLowSpeed = Math.Round(lineSpeedNumericUpDown.Value, 0);
                    lineSpeedNumericUpDown.DecimalPlaces = 0;
                    lineSpeedNumericUpDown.Increment = 1;


                    // Stepping up from 2.9 by 0.1 lands on 3.0, which this forces to exactly 3 for
                    // the switch to whole steps.
                    if (PreviousSpeedValue == (decimal)2.9 && LastSpeedKeyPressed == Keys.Up)
                    {
                        tmpLowSpeed = (decimal)3;
                    }
                }
                else
                {
                    // Below 3 values keep one decimal with step 0.1; a typed 2.46 becomes 2.5.
                    tmpLowSpeed = Math.Round(lineSpeedNumericUpDown.Value, 1);
                    lineSpeedNumericUpDown.DecimalPlaces = 1;
                    lineSpeedNumericUpDown.Increment = (decimal)0.1;

                    // Stepping down from 3 by a whole step would give 2; this makes the first step
                    // below the boundary 2.9 instead, so values between 2 and 3 stay reachable.
                    if (PreviousSpeedValue == (decimal)3 && LastSpeedKeyPressed == Keys.Down)
                    {
                        tmpLowSpeed = (decimal)2.9;
                    }
                }

                // Assigning a different Value raises ValueChanged again; the nested pass sees an
                // already rounded value and leaves it, and PreviousSpeedValue is updated only
                // after that.
                lineSpeedNumericUpDown.Value = tmpLowSpeed;
                PreviousSpeedValue = tmpLowSpeed;
            }
        }

        /// <summary>
        /// The wheel event is marked handled to stop the box's own stepping, then the value moves
        /// by the current Increment, 0.1 or 1, only if it stays within Minimum and Maximum.
        /// Recording Up or Down lets ValueChanged treat wheel steps like arrow presses at the 3
        /// boundary.
        /// </summary>
        private void lineSpeedNumericUpDown_MouseWheel(object sender, MouseEventArgs e)
        {
            // Handle the events here
            HandledMouseEventArgs ex = e as HandledMouseEventArgs;
            if (ex != null)
                ex.Handled = true;

            // 向上滚动
            if (e.Delta > 0 && (lineSpeedNumericUpDown.Value + lineSpeedNumericUpDown.Increment) <= lineSpeedNumericUpDown.Maximum)
            {
                LastSpeedKeyPressed = Keys.Up;
                lineSpeedNumericUpDown.Value += lineSpeedNumericUpDown.Increment;
            }
            // 向下滚动
            else if (e.Delta < 0 && (lineSpeedNumericUpDown.Value - lineSpeedNumericUpDown.Increment) >= lineSpeedNumericUpDown.Minimum)
            {
                LastSpeedKeyPressed = Keys.Down;
                lineSpeedNumericUpDown.Value -= lineSpeedNumericUpDown.Increment;
            }
        }

        /// <summary>
        /// NumericUpDown Click事件，用来捕获鼠标点击的方向
        /// </summary>
        private void lineSpeedNumericUpDown_Click(object sender, EventArgs e)
        {
            // Uses the size of the box's second child: a click further right than its width plus
            // one pixel counts as a spin button, the upper half as Up and the rest as Down; clicks
            // in the edit area leave the last recorded action unchanged.
            MouseEventArgs me = e as MouseEventArgs;
            if (me != null)
            {
                // 点击了编辑区
                if (me.X <= lineSpeedNumericUpDown.Controls[1].Width + 1)
                {
                }
                else
                {
                    // 点击了向上的按钮
                    if (me.Y <= lineSpeedNumericUpDown.Controls[1].Height / 2)
                        LastSpeedKeyPressed = Keys.Up;
                    // 点击了向下的按钮
                    else
                        LastSpeedKeyPressed = Keys.Down;
                }
            }
        }

        private void lineSpeedNumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key is recorded, but ValueChanged compares only against Up and Down.
            LastSpeedKeyPressed = (Keys)Enum.Parse(typeof(Keys), ((int)e.KeyCode).ToString());
        }

        private void lineSpeedNumericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The accepted separator follows the current thread culture, so it may be a comma
            // rather than a period.
            Char decimalChar = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            // 只支持输入数字与小数点
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != decimalChar)
            {
                // Control characters such as backspace still pass; any other non-digit other than
                // the separator is dropped.
                e.Handled = true;
            }

            // 只允许输入一个小数点
            if (e.KeyChar == decimalChar)
            {
                // A second separator is refused once the text already contains one.
                if ((sender as NumericUpDown).Text.IndexOf(decimalChar) > -1)
                {
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region Private/Abstract Implementation
        /// <summary>
        /// Must run before PrepareRetrieveDataJobList and UpdateUI, which both read _printheadType
        /// and the feature flags set here.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, NorleRio.Orion.Utility.PropertyList props, params object[] args)
        {
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.SupportEncoderDirection))
            {
                _supportEncoderDirection = true;
            }
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.SupportsSpeedWithDecimal))
            {
                _supportsSpeedWithDecimal = true;
            }

            // Read while the label still holds its designer text.
            _dpiLabelFormat = dpiLabel.Text;

            // Add Support For Arthemis
            _printheadType = _printer.Printheads[0].GetPrintheadType();

            // DOD printers take line speed and timeout ranges from the Jetline tables and a
            // divider range computed from the printhead's DPI.
            if (printer.PrinterType.IsDODPrinter())
            {
                // DOD printers use Q.100ft for line speed
                lineSpeedNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.JetlineSpeedValues[1];
                lineSpeedNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.JetlineSpeedValues[2];
                // Each helper array is read as default at index 0, minimum at 1 and maximum at 2;
                // Minimum and Maximum are set before Value so the default falls inside the range
                // when assigned.
                lineSpeedNumericUpDown.Value = (decimal)PrinterConfigurationHelper.JetlineSpeedValues[0];

                // encoder divider should not have a limitation
                int minValue, maxValue, defValue;
                // The computed divider is both minimum and default and the maximum is four times
                // it; a computed 10 gives a range of 10 to 40 starting at 10.
                CalculateDODPrinterEncoderDividerRange(_printheadType.DpiX, out minValue, out maxValue, out defValue);
                encoderDividerNumericUpDown.Minimum = minValue;
                encoderDividerNumericUpDown.Maximum = maxValue;
                encoderDividerNumericUpDown.Value = defValue;

                encoderTimeoutNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.JetlineEncoderTimeoutValues[1];
                encoderTimeoutNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.JetlineEncoderTimeoutValues[2];
                encoderTimeoutNumericUpDown.Value = (decimal)PrinterConfigurationHelper.JetlineEncoderTimeoutValues[0];
            }
            else
            {
                // the rest are cpp based.
                lineSpeedNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpeedValues[1];
                // Maximum speed comes from the printhead type, with the CoPilot table maximum used
                // when the type reports 0.
                var maxSpeed = _printheadType.MaxSpeed;
                if (maxSpeed == 0) // just a protection in case someone messed with the xml
                    maxSpeed = PrinterConfigurationHelper.CoPilotSpeedValues[2];
                lineSpeedNumericUpDown.Maximum = (decimal)maxSpeed;

                // 7.1 RM-4685 
                if (_supportsSpeedWithDecimal == true)
                {
                    // Decimal mode lowers the minimum to 0.5 and picks the step from the current
                    // value by the same 3 boundary as ValueChanged and UpdateUI.
                    lineSpeedNumericUpDown.Minimum = (decimal)0.5;

                    if (lineSpeedNumericUpDown.Value < 3)
                    {
                        lineSpeedNumericUpDown.DecimalPlaces = 1;
                        lineSpeedNumericUpDown.Increment = (decimal)0.1;
                    }
                    else
                    {
                        lineSpeedNumericUpDown.DecimalPlaces = 0;
                        lineSpeedNumericUpDown.Increment = 1;
                    }
                }

                // Divider range and default depend on the printhead type, in the same default,
                // minimum, maximum order.
                int[] ranges = PrinterConfigurationHelper.GetCoPilotEncoderDividerValues(_printheadType);
                encoderDividerNumericUpDown.Minimum = ranges[1];
                encoderDividerNumericUpDown.Maximum = ranges[2];
                encoderDividerNumericUpDown.Value = ranges[0];

                encoderTimeoutNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotEncoderTimeoutValues[1];
                encoderTimeoutNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotEncoderTimeoutValues[2];
                encoderTimeoutNumericUpDown.Value = (decimal)PrinterConfigurationHelper.CoPilotEncoderTimeoutValues[0];
            }

            // Here the direction controls follow feature support alone; the on/off handler later
            // also requires the encoder to be on for CCW, CW and the label.
            encoderDirectionLabel.Enabled = encoderDirectionOffRadioButton.Enabled
                = encoderDirectionCWRadioButton.Enabled
                = encoderDirectionCCWRadioButton.Enabled
                = _supportEncoderDirection;
        }

        private void CalculateDODPrinterEncoderDividerRange(double dpi, out int minValue, out int maxValue, out int defaultValue)
        {
            // Reads _printheadType, so it must be called after that field is set.
            minValue = PrinterConfigurationHelper.CalculateEncoderDivider(_printheadType, dpi);
            maxValue = minValue * 4;
            defaultValue = minValue;
        }

        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            // Five Get jobs are always added; DPI is added only when the printhead has more than
            // one running DPI, and direction only when supported. Every handler calls UpdateUI, so
            // the form refreshes after each reply rather than once at the end.
            List<PrinterJob> jobs = new List<PrinterJob>();

            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetEncoderStatus, null);
            job.JobCompletedEvent += new EventHandler(GetEncoderStatusJob_JobCompletedEvent);
            jobs.Add(job);

            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetEncoderTimeout, null);
            job.JobCompletedEvent += new EventHandler(GetEncoderTimeoutJob_JobCompletedEvent);
            jobs.Add(job);

            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetEncoderDivider, null);
            job.JobCompletedEvent += new EventHandler(GetEncoderDividerJob_JobCompletedEvent);
            jobs.Add(job);

            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetManualSpeed, null);
            job.JobCompletedEvent += new EventHandler(GetManualSpeedJob_JobCompletedEvent);
            jobs.Add(job);

            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetEncoderSpeed, null);
            job.JobCompletedEvent += new EventHandler(GetEncoderSpeedJob_JobCompletedEvent);
            jobs.Add(job);

            // hard coded here because it is not used else where.
            if (_printheadType.RunningDpiXList.Length > 1)
            {
                job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetDpiX, null);
                job.JobCompletedEvent += new EventHandler(GetDpiXJob_JobCompletedEvent);
                jobs.Add(job);
            }

            if (_supportEncoderDirection)
            {
                job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetEncoderDirection, null);
                job.JobCompletedEvent += new EventHandler(GetEncoderDirectionJob_JobCompletedEvent);
                jobs.Add(job);
            }

            return jobs;
        }

        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> jobs = new List<PrinterJob>();

            // Status is always sent first. With the encoder on, divider, timeout and, if
            // supported, direction follow; with it off, only manual speed is sent.
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_SetEncoderStatus, _encoderOn);
            jobs.Add(job);

            if (_encoderOn)
            {
                job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_SetEncoderDivider, _encoderDivider);
                jobs.Add(job);

                job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_SetEncoderTimeout, _encoderTimeout);
                jobs.Add(job);

                if (_supportEncoderDirection)
                {
                    job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_SetEncoderDirection, _encoderDirection);
                    jobs.Add(job);
                }
            }
            else
            {
                // 7.1 RM-4685 
                if (_supportsSpeedWithDecimal == true)
                {
                    // Decimal-capable printers get the decimal speed and others the integer one,
                    // matching the type read in GetManualSpeedJob_JobCompletedEvent.
                    job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_SetManualSpeed, _lineSpeedDecimal);
                }
                else
                {
                    job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_SetManualSpeed, _lineSpeed);
                }

                jobs.Add(job);
            }

            return jobs;
        }

        public override bool GetUIData(bool prompt)
        {
            // Copies controls into the fields that PrepareApplyDataJobList sends; no range check
            // is made here, prompt is not read and the result is always true.
            _encoderOn = encoderOnRadioButton.Checked;
            _encoderTimeout = (int)encoderTimeoutNumericUpDown.Value;
            // Casting a decimal to int drops any fraction.
            _encoderDivider = (int)encoderDividerNumericUpDown.Value;

            // 7.1 RM-4685 
            if (_supportsSpeedWithDecimal == true)
            {
                // Only the speed field for the current mode is updated; the other keeps its last
                // value.
                _lineSpeedDecimal = (decimal)lineSpeedNumericUpDown.Value;
            }
            else
            {
                _lineSpeed = (int)lineSpeedNumericUpDown.Value;
            }

            // CCW and CW map to their strings, and any other state, including Off, maps to "OFF".
            if (encoderDirectionCCWRadioButton.Checked)
            {
                _encoderDirection = "CCW";
            }
            else if (encoderDirectionCWRadioButton.Checked)
            {
                _encoderDirection = "CW";
            }
            else
            {
                _encoderDirection = "OFF";
            }

            return true;
        }

        #endregion

        #region Printer Job Related Event Handling

        private void GetEncoderStatusJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job replies may arrive on another thread, so the handler re-invokes itself on the UI
            // thread before touching fields or controls. It then unsubscribes, stores the output
            // when the job succeeded and refreshes the UI. A failed cast shows the message with
            // the raw output, and UpdateUI still runs with the previous value.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetEncoderStatusJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetEncoderStatusJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // Any positive status counts as on; zero or negative as off.
                        _encoderOn = ((int)job.Output) > 0;
                    }
                    catch (Exception ex)
                    {
                        this.ShowError(String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }

        private void GetEncoderTimeoutJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetEncoderTimeoutJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetEncoderTimeoutJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // Stored for UpdateUI to write into the timeout box.
                        _encoderTimeout = (int)job.Output;
                    }
                    catch (Exception ex)
                    {
                        this.ShowError(String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }

        private void GetEncoderDividerJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetEncoderDividerJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetEncoderDividerJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // Stored for UpdateUI, which also recomputes the effective DPI from it.
                        _encoderDivider = (int)job.Output;
                    }
                    catch (Exception ex)
                    {
                        this.ShowError(String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }

        private void GetDpiXJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetDpiXJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetDpiXJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        _dpiX = (int)job.Output;
                        // A reply of 0 is stored as 300, which halves the line speed maximum in
                        // UpdateUI.
                        if (_dpiX == 0)
                            _dpiX = 300;
                    }
                    catch (Exception ex)
                    {
                        this.ShowError(String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }

        private void GetEncoderSpeedJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetEncoderSpeedJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetEncoderSpeedJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // Stored for the three-digit speed label.
                        _encoderSpeed = (int)job.Output;
                    }
                    catch (Exception ex)
                    {
                        this.ShowError(String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }

        private void GetManualSpeedJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetManualSpeedJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetManualSpeedJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // 7.1 RM-4685 
                        if (_supportsSpeedWithDecimal == true)
                        {
                            // The output type must match the mode: decimal with decimal support,
                            // int otherwise; a mismatch ends in the error message below.
                            _lineSpeedDecimal = (decimal)job.Output;
                        }
                        else
                        {
                            _lineSpeed = (int)job.Output;
                        }
                    }
                    catch (Exception ex)
                    {
                        this.ShowError(String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }

        private void GetEncoderDirectionJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetEncoderDirectionJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetEncoderDirectionJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // Stored for UpdateUI to map onto the three direction buttons.
                        _encoderDirection = job.Output as string;
                    }
                    catch (Exception ex)
                    {
                        this.ShowError(String.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    UpdateUI();
                }
            }
        }
        #endregion

 
        #region Private UI Helper

        

        /// <summary>
        /// Reads the divider from the box rather than the field, so the label follows unsaved
        /// edits. The helper's effective DPI is adjusted by GetPrettyDpiX and written with no
        /// decimals into the captured format; zero or less gives an empty placeholder.
        /// </summary>
        private void UpdateUI_DPI()
        {
            // calculate the effective DPI in real-time
            var divider = (int)encoderDividerNumericUpDown.Value;
            var effectiveDpi = PrinterConfigurationHelper.CalculateDPI(_printheadType, divider);

            effectiveDpi = _printheadType.GetPrettyDpiX(effectiveDpi);
            dpiLabel.Text = String.Format(_dpiLabelFormat,
                                          effectiveDpi > 0
                                              ? effectiveDpi.ToString("0")
                                              : String.Empty);
        }

        private void UpdateUI()
        {
            // Checking a button that is already checked raises no CheckedChanged, so the handler
            // is called directly to keep enabled states and images in step.
            if (_encoderOn)
                encoderOnRadioButton.Checked = true;
            else
                encoderOffRadioButton.Checked = true;
            encoderOnOffRadioButton_CheckedChanged(null, null);

            encoderDividerNumericUpDown.SetNumericUpDownIntValue(_encoderDivider);
            UpdateUI_DPI();

            encoderTimeoutNumericUpDown.SetNumericUpDownIntValue(_encoderTimeout);
            // Three digits with leading zeros: 7 shows as "007" and -1 as "000".
            encoderSpeedValueLabel.Text = (_encoderSpeed >= 0 ? _encoderSpeed : 0).ToString("000");

            if (_printheadType.RunningDpiXList.Length > 1)
            {
                // At 300 DPI the maximum speed is halved, e.g. a MaxSpeed of 120 becomes 60; any
                // other DPI uses the full MaxSpeed.
                if (_dpiX == 300)
                    lineSpeedNumericUpDown.Maximum = (decimal)(_printheadType.MaxSpeed / 2);
                else
                    lineSpeedNumericUpDown.Maximum = (decimal)_printheadType.MaxSpeed;
            }

            // Case-insensitive, so "ccw" also selects CCW; any other string selects Off.
            if (_encoderDirection.Equals("CCW", StringComparison.InvariantCultureIgnoreCase))
            {
                encoderDirectionCCWRadioButton.Checked = true;
            }
            else if (_encoderDirection.Equals("CW", StringComparison.InvariantCultureIgnoreCase))
            {
                encoderDirectionCWRadioButton.Checked = true;
            }
            else
            {
                encoderDirectionOffRadioButton.Checked = true;
            }

            // 7.1 RM-4685 
            if (_supportsSpeedWithDecimal == true)
            {
                // 设置为显示小数位
                lineSpeedNumericUpDown.Minimum = (decimal)0.5;

                // The step is chosen from the box's value before the stored speed is written; if
                // writing it changes the value, ValueChanged re-evaluates the 3 boundary for the
                // new value.
                if (lineSpeedNumericUpDown.Value < 3)
                {
                    lineSpeedNumericUpDown.DecimalPlaces = 1;
                    lineSpeedNumericUpDown.Increment = (decimal)0.1;
                }
                else
                {
                    lineSpeedNumericUpDown.DecimalPlaces = 0;
                    lineSpeedNumericUpDown.Increment = 1;
                }

                // Decimal mode writes the decimal speed; otherwise the integer speed is written
                // below.
                lineSpeedNumericUpDown.SetNumericUpDownValue(_lineSpeedDecimal);
            }
            else
            {
                lineSpeedNumericUpDown.SetNumericUpDownIntValue(_lineSpeed);
            }
        }
        #endregion
    }
}
