/*
 * Lets an operator choose between manual and photocell print triggering and, where the printer
 * supports it, turn the SquidConnect option on or off. PrepareRetrieveDataJobList queues read jobs
 * whose completion handlers store the printer's answers in the private fields and redraw the radio
 * buttons through UpdateUI. GetUIData copies the radio buttons back into those fields, and
 * PrepareApplyDataJobList turns the fields into write jobs, so GetUIData must run before the apply
 * list is built. The SquidConnect panel is enabled only after the printer has reported
 * SquidConnect on and the Cognex reader off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_RepeatTrigger : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// Selected trigger as last read from the printer or the screen; false means photocell.
        /// </summary>
        private bool _manualRepeat = false;
        private bool _squidConnect = false;
        /// <summary>
        /// Printer reports stored as 1 for true and 0 for false, with int.MinValue meaning no
        /// answer has arrived yet.
        /// </summary>
        private int _squidConnectPrintEnabled = int.MinValue, _squidConnectStatus = int.MinValue, _cognexEnabled = int.MinValue;

        private System.Windows.Forms.Label repeatTriggerLabel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.RadioButton photocellRadioButton;
        private System.Windows.Forms.RadioButton manualRadioButton;
        private System.Windows.Forms.Panel repeatTriggerPanel;

        private System.Windows.Forms.Panel squidConnectPanel;
        private System.Windows.Forms.RadioButton squidConnectDisableRadioButton;
        private System.Windows.Forms.RadioButton squidConnectEnableRadioButton;
        private System.Windows.Forms.Label squidConnectLabel;

        private System.ComponentModel.IContainer components = null;

        #region Constructors

        public PrinterSetting_RepeatTrigger()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Any of the four radio buttons changing state unchecks its partner, so all four images
        /// are refreshed together rather than only the sender's.
        /// </summary>
        private void triggerRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ThisUtils.SetRadioBoxImage(manualRadioButton, "button_repeat_screen");
            ThisUtils.SetRadioBoxImage(photocellRadioButton, "button_repeat_photocell");
            ThisUtils.SetRadioBoxImage(squidConnectDisableRadioButton, "button_squidconnect_disable");
            ThisUtils.SetRadioBoxImage(squidConnectEnableRadioButton, "button_squidconnect_enable");
        }

        #endregion

        #region Virtual function overrides

        public override void InitializeInternal(PrinterModel printer, NorleRio.Orion.Utility.PropertyList props, params object[] args)
        {
            // Starts on photocell until the retrieve job reports the printer's actual trigger.
            _manualRepeat = false;
            titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_REPEATTRIGGER");

            UpdateUI();
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            IList<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;

            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.RetrievePrintingTrigger, null, null);
            job.JobCompletedEvent += new EventHandler(GetRepeatTriggerJob_JobCompletedEvent);
            jobList.Add(job);

            // Without the feature the three status fields stay at int.MinValue, so UpdateUI keeps
            // the SquidConnect panel disabled.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.SquidConnect))
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.IsSquidConnectOn, null, null);
                job.JobCompletedEvent += new EventHandler(GetSquidConnectJob_JobCompletedEvent);
                jobList.Add(job);

                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.IsPrintTriggerEnabled, null, null);
                // The three status jobs share one handler, which tells them apart by JobType.
                job.JobCompletedEvent += new EventHandler(GetSquidConnectJob_JobCompletedEvent);
                jobList.Add(job);

                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CheckCognexEnable, null, null);
                job.JobCompletedEvent += new EventHandler(GetSquidConnectJob_JobCompletedEvent);
                jobList.Add(job);
            }

            return jobList;
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            IList<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;

            // These strings must match what the retrieve handler parses; only "Manual" is read
            // back as manual.
            string triggerName = _manualRepeat ? "Manual" : "Photocell";
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ChangePrintingTrigger, triggerName, null);
            // The trigger change is queued first, before the Cognex and SquidConnect writes.
            jobList.Add(job);

            // if _manualRepeat is false, disable the cognex barcode reader
            if (!_manualRepeat)
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ChangeCognexEnable, false, null);
                jobList.Add(job);
            }

            if (_printer.IsFeatureSupported(PrinterFeatureEnum.SquidConnect))
            {
                // Panel state stands in for the status reads: it is enabled only when Cognex was
                // reported off and SquidConnect on, so otherwise no SquidConnect write is sent.
                if (squidConnectPanel.Enabled)
                {
                    job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ChangeEnableSquidConnect, _squidConnect, null);
                    jobList.Add(job);
                }
            }

            return jobList;
        }

        public override bool GetUIData(bool prompt)
        {
            // Never rejects input; always returns true whatever prompt is.
            _manualRepeat = manualRadioButton.Checked;

            _squidConnect = squidConnectEnableRadioButton.Checked;
            return true;
        }

        private void GetRepeatTriggerJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Completion can be raised off the UI thread, so the handler re-enters itself on the
            // UI thread with the same arguments before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetRepeatTriggerJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                // Removing a new delegate for the same target and method detaches the one added in
                // PrepareRetrieveDataJobList, so a job fires this handler at most once.
                job.JobCompletedEvent -= new EventHandler(GetRepeatTriggerJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // The as-cast gives null for non-string output, which falls through to
                        // photocell.
                        String trigger = job.Output as String;
                        if (trigger != null && trigger.Equals("Manual"))
                            _manualRepeat = true;
                        else
                            _manualRepeat = false;
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ex.ToString());
                    }

                    // Runs even after an error is shown, so the controls always reflect the
                    // current fields; a failed job leaves them unchanged.
                    UpdateUI();
                }
            }
        }

        private void GetSquidConnectJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetSquidConnectJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                // Each of the three jobs detaches only itself; the others still report to this
                // handler.
                job.JobCompletedEvent -= new EventHandler(GetSquidConnectJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        if (job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.IsSquidConnectOn)
                        {
                            // A non-bool Output makes the cast throw, which the catch below shows
                            // as an error while the field keeps its previous value.
                            if ((bool)job.Output) _squidConnectStatus = 1;
                            else _squidConnectStatus = 0;
                        }
                        else if (job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.IsPrintTriggerEnabled)
                        {
                            if ((bool)job.Output) _squidConnectPrintEnabled = 1;
                            else _squidConnectPrintEnabled = 0;
                        }
                        else if (job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.CheckCognexEnable)
                        {
                            if ((bool)job.Output) _cognexEnabled = 1;
                            else _cognexEnabled = 0;
                        }

                    if (_cognexEnabled != int.MinValue && _squidConnectStatus != int.MaxValue && _squidConnectPrintEnabled != int.MaxValue)
                    {
                        // Only the print-trigger report decides the SquidConnect selection; a
                        // value of 1 gives true, and 0 or int.MinValue gives false.
                        _squidConnect = (_squidConnectPrintEnabled > 0);
                    }                            
                                                    
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ex.ToString());
                    }

                    UpdateUI();
                }
            }
        }

        private void UpdateUI()
        {
            // Checking one radio button in a panel unchecks the other, so only the chosen one is
            // set.
            if (_manualRepeat)
                manualRadioButton.Checked = true;
            else
                photocellRadioButton.Checked = true;

            // For example, Cognex 0 and status 1 enables the panel; Cognex 1, or either value
            // still int.MinValue, disables it.
            if (_cognexEnabled == 0 && _squidConnectStatus > 0)
                squidConnectPanel.Enabled = true;
            else
                squidConnectPanel.Enabled = false;

            // Set even while the panel is disabled, so the displayed choice still follows
            // _squidConnect.
            if (_squidConnect)
                squidConnectEnableRadioButton.Checked = true;
            else
                squidConnectDisableRadioButton.Checked = true;
        }

        #endregion

        #region Clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created; the base form disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof(PrinterSetting_RepeatTrigger));
            this.repeatTriggerLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.photocellRadioButton = new System.Windows.Forms.RadioButton();
            this.manualRadioButton = new System.Windows.Forms.RadioButton();
            this.repeatTriggerPanel = new System.Windows.Forms.Panel();
            this.squidConnectPanel = new System.Windows.Forms.Panel();
            this.squidConnectDisableRadioButton = new System.Windows.Forms.RadioButton();
            this.squidConnectEnableRadioButton = new System.Windows.Forms.RadioButton();
            this.squidConnectLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.repeatTriggerPanel.SuspendLayout();
            this.squidConnectPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // repeatTriggerLabel
            // 
            resources.ApplyResources(this.repeatTriggerLabel, "repeatTriggerLabel");
            this.repeatTriggerLabel.Name = "repeatTriggerLabel";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_repeattrigger;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // photocellRadioButton
            // 
            resources.ApplyResources(this.photocellRadioButton, "photocellRadioButton");
            this.photocellRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_repeat_photocell_off;
            this.photocellRadioButton.Name = "photocellRadioButton";
            this.photocellRadioButton.UseVisualStyleBackColor = true;
            this.photocellRadioButton.CheckedChanged += new System.EventHandler(this.triggerRadioButton_CheckedChanged);
            // 
            // manualRadioButton
            // 
            resources.ApplyResources(this.manualRadioButton, "manualRadioButton");
            this.manualRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_repeat_screen_off;
            this.manualRadioButton.Name = "manualRadioButton";
            this.manualRadioButton.UseVisualStyleBackColor = true;
            this.manualRadioButton.CheckedChanged += new System.EventHandler(this.triggerRadioButton_CheckedChanged);
            // 
            // repeatTriggerPanel
            // 
            this.repeatTriggerPanel.Controls.Add(this.manualRadioButton);
            this.repeatTriggerPanel.Controls.Add(this.photocellRadioButton);
            this.repeatTriggerPanel.Controls.Add(this.repeatTriggerLabel);
            resources.ApplyResources(this.repeatTriggerPanel, "repeatTriggerPanel");
            this.repeatTriggerPanel.Name = "repeatTriggerPanel";
            // 
            // squidConnectPanel
            // 
            this.squidConnectPanel.Controls.Add(this.squidConnectDisableRadioButton);
            this.squidConnectPanel.Controls.Add(this.squidConnectEnableRadioButton);
            this.squidConnectPanel.Controls.Add(this.squidConnectLabel);
            resources.ApplyResources(this.squidConnectPanel, "squidConnectPanel");
            this.squidConnectPanel.Name = "squidConnectPanel";
            // 
            // squidConnectDisableRadioButton
            // 
            resources.ApplyResources(this.squidConnectDisableRadioButton, "squidConnectDisableRadioButton");
            this.squidConnectDisableRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_repeat_screen_off;
            this.squidConnectDisableRadioButton.Name = "squidConnectDisableRadioButton";
            this.squidConnectDisableRadioButton.UseVisualStyleBackColor = true;
            this.squidConnectDisableRadioButton.CheckedChanged += new System.EventHandler(this.triggerRadioButton_CheckedChanged);
            // 
            // squidConnectEnableRadioButton
            // 
            resources.ApplyResources(this.squidConnectEnableRadioButton, "squidConnectEnableRadioButton");
            this.squidConnectEnableRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_squidconnect_enable_off;
            this.squidConnectEnableRadioButton.Name = "squidConnectEnableRadioButton";
            this.squidConnectEnableRadioButton.UseVisualStyleBackColor = true;
            this.squidConnectEnableRadioButton.CheckedChanged += new System.EventHandler(this.triggerRadioButton_CheckedChanged);
            // 
            // squidConnectLabel
            // 
            resources.ApplyResources(this.squidConnectLabel, "squidConnectLabel");
            this.squidConnectLabel.Name = "squidConnectLabel";
            // 
            // PrinterSetting_RepeatTrigger
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.squidConnectPanel);
            this.Controls.Add(this.repeatTriggerPanel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetting_RepeatTrigger";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.repeatTriggerPanel.ResumeLayout(false);
            this.squidConnectPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
