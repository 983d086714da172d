/*
 * Runs device diagnostics on a CIJ printer from a grid of buttons, one per device value in
 * CIJDeviceEnum. A click first checks the jetting status held in _printerInfo, then queues and
 * starts a PerformDeviceDiagnostic job on the inherited _printer's connection, disables the button
 * and records its start time. A 200 ms timer blinks each running button and re-enables it once its
 * wait period has passed, independent of when the job itself finishes. Job completion only reports
 * failures, marshalled back to the UI thread. A separate button opens a modal ink valve dialog,
 * and the close button asks the hosting form to close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Serialization;

using C1.Win.C1Gauge;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIOperatorTablet
{
	/// <summary>
	/// PrinterSetting_CIJDiagnostic.
	/// </summary>
    public class PrinterSetting_CIJDiagnostic : PrinterSettingPanelBaseForm
	{
        #region definition
        /// <summary>
        /// Each value is cast to Int32 and sent as the argument of the diagnostic job, so changing
        /// a number changes which device the printer is asked to exercise.
        /// </summary>
        public enum CIJDeviceEnum
        {
            Unknown = -1,

            Valve1 = 16,
            Valve2 = 17,
            Valve3 = 18,
            Valve4 = 19,
            Valve5 = 20,
            Valve6 = 21,
            Valve7 = 22,
            CleanPump = 23,

            AlarmLED = 48,
            Fan = 53,
            HighVoltage = 64,
            SinWave = 69,
            GearPump = 80,
            MixTankPump = 85,
        }
        #endregion

        #region fields
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button valve3Button;
        private System.Windows.Forms.Button valve4Button;
        private System.Windows.Forms.Button valve2Button;
        private System.Windows.Forms.Button valve1Button;
        private System.Windows.Forms.Button valve7Button;
        private System.Windows.Forms.Button valve5Button;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Button cleanPumpButton;
        private System.Windows.Forms.Button valve6Button;
        private System.Windows.Forms.Button gearPumpButton;
        private System.Windows.Forms.Button mixTankPumpButton;
        private System.Windows.Forms.Button alarmLEDButton;
        private System.Windows.Forms.Button fanButton;
        private System.Windows.Forms.Button highVoltageButton;
        private System.Windows.Forms.Button sinWaveButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Button inkValveOnOffButton;

        /// <summary>
        /// One entry per button that has ever started a diagnostic, holding the start time in
        /// DateTime ticks; -1 marks an idle button, and timer_Tick skips any value that is not
        /// positive. Entries are reset, never removed.
        /// </summary>
        Dictionary<Button, long> _buttonElapsedTimeList = new Dictionary<Button, long>();

        /// <summary>
        /// Set only by the public constructor; the readiness check reads JettingStatus from it on
        /// every diagnostic click, so it must be non-null by then.
        /// </summary>
        PropertyList _printerInfo = null;

        private System.ComponentModel.IContainer components = null;
        #endregion
       
        #region construction/destruction
        /// <summary>
        /// PrinterSetting_CIJDiagnostic
        /// </summary>
        protected PrinterSetting_CIJDiagnostic()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        /// <summary>
        /// PrinterSetting_CIJDiagnostic
        /// </summary>
        /// <param name="printerInfo"></param>
        public PrinterSetting_CIJDiagnostic(PropertyList printerInfo)
            :this()
        {
            _printerInfo = printerInfo;
        }
        #endregion

        #region event handlers
        private void PrinterSetting_CIJDiagnostic_Load(object sender, EventArgs e)
        {
            InitializeUI();
        }
        #region button
        private void valve1Button_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Valve1, sender as Button);
        }
        private void valve2Button_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Valve2, sender as Button);
        }
        private void valve3Button_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Valve3, sender as Button);
        }
        private void valve4Button_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Valve4, sender as Button);
        }
        private void valve5Button_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Valve5, sender as Button);
        }
        private void valve6Button_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Valve6, sender as Button);
        }
        private void valve7Button_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Valve7, sender as Button);
        }
        private void cleanPumpButton_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.CleanPump, sender as Button);
        }

        private void alarmLEDButton_Click(object sender, EventArgs e)
        {
            // The alarm LED button is released after 1400 ms instead of the default 5000 ms.
            DoDeviceDiagnostic(CIJDeviceEnum.AlarmLED, sender as Button, 1400);
        }
        private void fanButton_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.Fan, sender as Button);
        }
        private void highVoltageButton_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.HighVoltage, sender as Button);
        }
        private void sinWaveButton_Click(object sender, EventArgs e)
        {
            // The sine wave button stays blocked for 15000 ms, the longest wait of all the
            // buttons.
            DoDeviceDiagnostic(CIJDeviceEnum.SinWave, sender as Button, 15000);
        }
        private void gearPumpButton_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.GearPump, sender as Button);
        }
        private void mixTankPumpButton_Click(object sender, EventArgs e)
        {
            DoDeviceDiagnostic(CIJDeviceEnum.MixTankPump, sender as Button);
        }
        private void inkValveOnOffButton_Click(object sender, EventArgs e)
        {
            InkValveOnOff();
        }
        /// <summary>
        /// The hosting form must implement IPrinterSettingParent; with any other parent the cast
        /// yields null and the call throws.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            (this.ParentForm as IPrinterSettingParent).NotifyToClose();
        }
        #endregion
        #endregion

        #region PrinterSettingPanelBaseForm override
        /// <summary>
        /// Makes the panel resizable only when the host is not a tablet PC and hides the host's
        /// standard buttons. The printer and args parameters are not used here.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("Resizable", !Host.IsTabletPC);
            props.SetProperty("NoButton", true);
        }
		/// <summary>Get the user input data from UI, validate, and set _isDirty accordingly</summary>
		/// <param name="prompt">tell GUI whether or not prompt the error message to user</param>
        public override bool GetUIData(bool prompt)
        {
            #region variables
            Control errorFocusObj = null;
            #endregion

            #region implementation
            // The try block holds no validation, so the catch is never reached and GetUIData
            // always returns true.
            try
            {
            }
            catch (Exception ex)
            {
                if (errorFocusObj != null)
                    if (errorFocusObj.CanFocus)
                        errorFocusObj.Focus();
                if (prompt)
                    if (!string.IsNullOrEmpty(ex.Message))
                        GeneralUtility.ShowError(this, ex.Message);
            }
            return true;
            #endregion
        }
        #endregion

        #region diag
        /// <summary>
        /// Returns true only after jetting has fully stopped. For an invalid status or a failed
        /// jet, the user may confirm and proceed. Any other status shows the stop-jet-first error
        /// and returns false. A missing property reads as -1 before the cast.
        /// </summary>
        bool IsReadyToDoSystemDiagnostic()
        {
            Int32 jettingStatus = _printerInfo.GetIntProperty("JettingStatus", -1);
            OperatorTabletForm.JettingStatusEnum status = (OperatorTabletForm.JettingStatusEnum)jettingStatus;
            switch(status)
            {
                case OperatorTabletForm.JettingStatusEnum.StopJettingCompleted:
                    return true;

                case OperatorTabletForm.JettingStatusEnum.InvalidStatus:
                    if(GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_WARNING_INVALIDJETSTATUS")) ) return true;
                    break;

                case OperatorTabletForm.JettingStatusEnum.JetFailed:
                    if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_WARNING_JETFAILSTATUS")) ) return true;
                    break;

                default:
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_WARNING_STOPJETFIRST"));
                    break;
            }

            return false;
        }
        /// <summary>
        /// Order matters: readiness is checked before anything is queued, and the button is
        /// disabled and timed only after the job has been submitted. The wait period is the time
        /// before the timer re-enables the button, not a job timeout.
        /// </summary>
        void DoDeviceDiagnostic(CIJDeviceEnum deviceNo, Button button, Int32 millisecondsToWait=5000)
        {
            // A disabled button is still running its wait period, so this guard blocks a second
            // job for the same device until timer_Tick releases it.
            if (button == null || !button.Enabled)
                return;

            if (!IsReadyToDoSystemDiagnostic()) return;

            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PerformDeviceDiagnostic, (Int32)deviceNo);
                    
            job.JobCompletedEvent += new EventHandler(DeviceDiagnosticJob_JobCompletedEvent);
            jobs.Add(job);

            _printer.PrinterConnection.AddJobs(jobs);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);

            // Focus is moved to the title label before the button is disabled below.
            titleLabel.Focus();

            button.Enabled = false;
            // Stored as a boxed Int32 because timer_Tick unboxes it with an (int) cast, so any
            // other numeric type would throw there.
            button.Tag = millisecondsToWait;

            // set the start time
            Int64 startTime = -1;
            // Keeps a single entry per button, overwriting an old start time (usually -1) on
            // repeat clicks. The out value is not used.
            if (_buttonElapsedTimeList.TryGetValue(button, out startTime))
            {
                _buttonElapsedTimeList[button] = DateTime.Now.Ticks;
            }
            else
            {
                _buttonElapsedTimeList.Add(button, DateTime.Now.Ticks);
            }
        }

        /// <summary>
        /// May be raised off the UI thread. Invoke re-enters this method on the UI thread and
        /// blocks the caller until it returns, so the message box below always runs on the UI
        /// thread.
        /// </summary>
        void DeviceDiagnosticJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(DeviceDiagnosticJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }


            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                // A fresh delegate can remove the subscription because delegate equality compares
                // target and method. After unsubscribing, the job no longer references this form.
                job.JobCompletedEvent -= new EventHandler(DeviceDiagnosticJob_JobCompletedEvent);

                // Only failures are reported. Button state is left to the timer, so a button can
                // be re-enabled before or after its job completes.
                if (!job.Succeeded)
                {
                    GeneralUtility.ShowError(this, job.CommandResultUIMessage);
                }
            }
        }
        #endregion

        #region inkvalve on/off
        void InkValveOnOff()
        {
            // The dialog is shown modally against this panel and disposed by the using block once
            // it closes.
            using (PrinterSetting_CIJMaintenance_InkValveOnOff form = new PrinterSetting_CIJMaintenance_InkValveOnOff())
            {
                form.Initialize(_printer);
                form.ShowDialog(this);
            }
        }
        #endregion

        #region UI
        void InitializeUI()
        {
            // The ink valve dialog is offered only when the printer reports the INKVALVEONOFF
            // feature.
            inkValveOnOffButton.Enabled = _printer.IsFeatureSupported(PrinterFeatureEnum.INKVALVEONOFF);
            closeButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
        }

        void UpdateUI()
        {
        }
        #endregion

        /// <summary>
        /// Fires every 200 ms. Example with the default 5000 ms wait: at 1200 ms elapsed, 1200 %
        /// 1000 = 200 &lt; 500 gives the shadow colour; at 1700 ms, 700 gives the highlight colour.
        /// The button blinks with a one-second period and is released on the first tick after 5000
        /// ms.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            // Finished buttons are collected here and updated after the loop, because writing to
            // the dictionary during its enumeration would throw InvalidOperationException.
            List<Button> completedList = new List<Button>(); 
            long startTime;
            var currentTime = DateTime.Now.Ticks;
            foreach (var button in _buttonElapsedTimeList)
            {
                startTime = button.Value;
                if (startTime > 0)
                {
                    int millisecondsToWait = 5000;
                    // If Tag is null, the default 5000 ms wait is used.
                    if (button.Key.Tag != null)
                        millisecondsToWait = (int)button.Key.Tag;

                    // Ticks are 100 ns units, so dividing by TicksPerMillisecond (10000) gives
                    // whole milliseconds.
                    var elapsedTime = (currentTime - startTime) / TimeSpan.TicksPerMillisecond;

                    if (elapsedTime > millisecondsToWait)
                    {
                        completedList.Add(button.Key);
                        continue;
                    }

                    // blink button
                    if (elapsedTime % 1000  < 500)
                    {
                        button.Key.BackColor = SystemColors.ButtonShadow;
                    }
                    else
                    {
                        button.Key.BackColor = SystemColors.ButtonHighlight;
                    }
                }
            }

            foreach (var button in completedList)
            {
                // An empty Color together with UseVisualStyleBackColor restores the button's
                // normal look after blinking.
                button.BackColor = new Color();
                button.UseVisualStyleBackColor = true;
                button.Enabled = true;
                // If several buttons finish on the same tick, the last one in the list ends up
                // with focus.
                button.Focus();

                // Marks the button idle so later ticks skip it until it is clicked again.
                _buttonElapsedTimeList[button] = -1;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJDiagnostic));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.inkValveOnOffButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.gearPumpButton = new System.Windows.Forms.Button();
            this.mixTankPumpButton = new System.Windows.Forms.Button();
            this.alarmLEDButton = new System.Windows.Forms.Button();
            this.fanButton = new System.Windows.Forms.Button();
            this.highVoltageButton = new System.Windows.Forms.Button();
            this.sinWaveButton = new System.Windows.Forms.Button();
            this.cleanPumpButton = new System.Windows.Forms.Button();
            this.valve6Button = new System.Windows.Forms.Button();
            this.valve7Button = new System.Windows.Forms.Button();
            this.valve5Button = new System.Windows.Forms.Button();
            this.valve3Button = new System.Windows.Forms.Button();
            this.valve4Button = new System.Windows.Forms.Button();
            this.valve2Button = new System.Windows.Forms.Button();
            this.valve1Button = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.inkValveOnOffButton, 6, 4);
            this.buttonTableLayoutPanel.Controls.Add(this.closeButton, 6, 6);
            this.buttonTableLayoutPanel.Controls.Add(this.gearPumpButton, 0, 6);
            this.buttonTableLayoutPanel.Controls.Add(this.mixTankPumpButton, 2, 6);
            this.buttonTableLayoutPanel.Controls.Add(this.alarmLEDButton, 0, 4);
            this.buttonTableLayoutPanel.Controls.Add(this.fanButton, 2, 4);
            this.buttonTableLayoutPanel.Controls.Add(this.highVoltageButton, 4, 4);
            this.buttonTableLayoutPanel.Controls.Add(this.sinWaveButton, 6, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.cleanPumpButton, 4, 6);
            this.buttonTableLayoutPanel.Controls.Add(this.valve6Button, 2, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.valve7Button, 4, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.valve5Button, 0, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.valve3Button, 4, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.valve4Button, 6, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.valve2Button, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.valve1Button, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // inkValveOnOffButton
            // 
            resources.ApplyResources(this.inkValveOnOffButton, "inkValveOnOffButton");
            this.inkValveOnOffButton.Name = "inkValveOnOffButton";
            this.inkValveOnOffButton.UseVisualStyleBackColor = true;
            this.inkValveOnOffButton.Click += new System.EventHandler(this.inkValveOnOffButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // gearPumpButton
            // 
            resources.ApplyResources(this.gearPumpButton, "gearPumpButton");
            this.gearPumpButton.Name = "gearPumpButton";
            this.gearPumpButton.UseVisualStyleBackColor = true;
            this.gearPumpButton.Click += new System.EventHandler(this.gearPumpButton_Click);
            // 
            // mixTankPumpButton
            // 
            resources.ApplyResources(this.mixTankPumpButton, "mixTankPumpButton");
            this.mixTankPumpButton.Name = "mixTankPumpButton";
            this.mixTankPumpButton.UseVisualStyleBackColor = true;
            this.mixTankPumpButton.Click += new System.EventHandler(this.mixTankPumpButton_Click);
            // 
            // alarmLEDButton
            // 
            resources.ApplyResources(this.alarmLEDButton, "alarmLEDButton");
            this.alarmLEDButton.Name = "alarmLEDButton";
            this.alarmLEDButton.UseVisualStyleBackColor = true;
            this.alarmLEDButton.Click += new System.EventHandler(this.alarmLEDButton_Click);
            // 
            // fanButton
            // 
            resources.ApplyResources(this.fanButton, "fanButton");
            this.fanButton.Name = "fanButton";
            this.fanButton.UseVisualStyleBackColor = true;
            this.fanButton.Click += new System.EventHandler(this.fanButton_Click);
            // 
            // highVoltageButton
            // 
            resources.ApplyResources(this.highVoltageButton, "highVoltageButton");
            this.highVoltageButton.Name = "highVoltageButton";
            this.highVoltageButton.UseVisualStyleBackColor = true;
            this.highVoltageButton.Click += new System.EventHandler(this.highVoltageButton_Click);
            // 
            // sinWaveButton
            // 
            resources.ApplyResources(this.sinWaveButton, "sinWaveButton");
            this.sinWaveButton.Name = "sinWaveButton";
            this.sinWaveButton.UseVisualStyleBackColor = true;
            this.sinWaveButton.Click += new System.EventHandler(this.sinWaveButton_Click);
            // 
            // cleanPumpButton
            // 
            resources.ApplyResources(this.cleanPumpButton, "cleanPumpButton");
            this.cleanPumpButton.Name = "cleanPumpButton";
            this.cleanPumpButton.UseVisualStyleBackColor = true;
            this.cleanPumpButton.Click += new System.EventHandler(this.cleanPumpButton_Click);
            // 
            // valve6Button
            // 
            resources.ApplyResources(this.valve6Button, "valve6Button");
            this.valve6Button.Name = "valve6Button";
            this.valve6Button.UseVisualStyleBackColor = true;
            this.valve6Button.Click += new System.EventHandler(this.valve6Button_Click);
            // 
            // valve7Button
            // 
            resources.ApplyResources(this.valve7Button, "valve7Button");
            this.valve7Button.Name = "valve7Button";
            this.valve7Button.UseVisualStyleBackColor = true;
            this.valve7Button.Click += new System.EventHandler(this.valve7Button_Click);
            // 
            // valve5Button
            // 
            resources.ApplyResources(this.valve5Button, "valve5Button");
            this.valve5Button.Name = "valve5Button";
            this.valve5Button.UseVisualStyleBackColor = true;
            this.valve5Button.Click += new System.EventHandler(this.valve5Button_Click);
            // 
            // valve3Button
            // 
            resources.ApplyResources(this.valve3Button, "valve3Button");
            this.valve3Button.Name = "valve3Button";
            this.valve3Button.UseVisualStyleBackColor = true;
            this.valve3Button.Click += new System.EventHandler(this.valve3Button_Click);
            // 
            // valve4Button
            // 
            resources.ApplyResources(this.valve4Button, "valve4Button");
            this.valve4Button.Name = "valve4Button";
            this.valve4Button.UseVisualStyleBackColor = true;
            this.valve4Button.Click += new System.EventHandler(this.valve4Button_Click);
            // 
            // valve2Button
            // 
            resources.ApplyResources(this.valve2Button, "valve2Button");
            this.valve2Button.Name = "valve2Button";
            this.valve2Button.UseVisualStyleBackColor = true;
            this.valve2Button.Click += new System.EventHandler(this.valve2Button_Click);
            // 
            // valve1Button
            // 
            resources.ApplyResources(this.valve1Button, "valve1Button");
            this.valve1Button.Name = "valve1Button";
            this.valve1Button.UseVisualStyleBackColor = true;
            this.valve1Button.Click += new System.EventHandler(this.valve1Button_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.titlePictureBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.titleLabel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cijdiag;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 200;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // PrinterSetting_CIJDiagnostic
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "PrinterSetting_CIJDiagnostic";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJDiagnostic_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
