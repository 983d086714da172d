/*
 * A settings panel that shows six printer alarm flags as check boxes and sends the operator's
 * choices back to the printer. Reading goes through PrepareRetrieveDataJobList, which queues one
 * GetAlarmParams job; its completion handler parses the reply into the six private bool fields and
 * then copies them into the check boxes through UpdateUI. Writing goes the other way: GetUIData
 * copies the check boxes into the same fields, and PrepareApplyDataJobList encodes those fields as
 * 1 or 0 in one SetAlarmParams job. Because the fields are the only link between the controls and
 * the jobs, GetUIData must run before PrepareApplyDataJobList for on-screen edits to be sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;


namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_CIJAlarm : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// These keys are used both to read the GetAlarmParams reply and to build the
        /// SetAlarmParams string, so renaming one changes what is read and what is sent.
        /// </summary>
        private const string PARAM_GUTTER = "Gutter";
        private const string PARAM_PRINTHEADCOVER = "HeadCover";
        private const string PARAM_HIGHVOLTAGE = "HighVoltage";
        private const string PARAM_HIGHTEMP = "HighTemp";
        private const string PARAM_LOWTEMP = "LowTemp";
        private const string PARAM_OVERFLOW = "Overflow";

        private PictureBox titlePictureBox;
        private Label titleLabel;
        private CheckBox gutterCheckBox;
        private CheckBox printheadCoverCheckBox;
        private CheckBox highVoltageCheckBox;
        private CheckBox highTempCheckBox;
        private CheckBox lowTempCheckBox;
        private CheckBox overflowCheckBox;

        /// <summary>
        /// Cached alarm flags shared by both directions; they start false, which is what UpdateUI
        /// shows on Load before any reply has arrived.
        /// </summary>
        private bool _gutterEnabled = false;
        private bool _printheadCoverEnabled = false;
        private bool _highVoltageEnabled = false;
        private bool _highTempEnabled = false;
        private bool _lowTempEnabled = false;
        private bool _overflow = false;

        private System.ComponentModel.IContainer components = null;

        public PrinterSetting_CIJAlarm()
        {
            InitializeComponent();
        }

        private void PrinterSetting_CIJAlarm_Load(object sender, EventArgs e)
        {
            UpdateUI();
        }

        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobs = new List<PrinterJob>();

            // GetAlarmParams takes no parameters. The handler attached here detaches itself when
            // it runs on the UI thread.
            PrinterJob getAlarmParamsJob = new PrinterJob(PrinterJobTypeEnum.GetAlarmParams, null);
            getAlarmParamsJob.JobCompletedEvent += new EventHandler(GetAlarmParamsJob_JobCompletedEvent);
            jobs.Add(getAlarmParamsJob);

            return jobs;
        }

        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> jobs = new List<PrinterJob>();

            PropertyList paramsList = new PropertyList();
            // Only visible boxes are sent; a hidden box's key is left out of the string rather
            // than sent as 0. For example, if only the gutter and overflow boxes are visible and
            // both fields are true, the list holds Gutter=1 and Overflow=1 and nothing else.
            if (gutterCheckBox.Visible)
            {
                paramsList.SetProperty(PARAM_GUTTER, _gutterEnabled ? 1 : 0);
            }

            if (printheadCoverCheckBox.Visible)
            {
                paramsList.SetProperty(PARAM_PRINTHEADCOVER, _printheadCoverEnabled ? 1 : 0);
            }

            if (highVoltageCheckBox.Visible)
            {
                paramsList.SetProperty(PARAM_HIGHVOLTAGE, _highVoltageEnabled ? 1 : 0);
            }

            if (highTempCheckBox.Visible)
            {
                paramsList.SetProperty(PARAM_HIGHTEMP, _highTempEnabled ? 1 : 0);
            }

            if (lowTempCheckBox.Visible)
            {
                paramsList.SetProperty(PARAM_LOWTEMP, _lowTempEnabled ? 1 : 0);
            }

            if (overflowCheckBox.Visible)
            {
                paramsList.SetProperty(PARAM_OVERFLOW, _overflow ? 1 : 0);
            }

            String paramsStr = TcpProtocolBase.GenerateParamsString(paramsList);

            // No completion handler is attached to this job, so its result is not read back by
            // this panel.
            PrinterJob setAlarmParamsJob = new PrinterJob(PrinterJobTypeEnum.SetAlarmParams, paramsStr);
            jobs.Add(setAlarmParamsJob);

            return jobs;
        }

        public override bool GetUIData(bool prompt)
        {
            // Both the normal path and the catch path return true; an exception only shows its
            // message, and only when prompt is set.
            Control errorControl = null;
            try
            {
                _gutterEnabled = gutterCheckBox.Checked;
                _printheadCoverEnabled = printheadCoverCheckBox.Checked;
                _highVoltageEnabled = highVoltageCheckBox.Checked;
                _highTempEnabled = highTempCheckBox.Checked;
                _lowTempEnabled = lowTempCheckBox.Checked;
                _overflow = overflowCheckBox.Checked;
            }
            catch (Exception error)
            {
                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }

                if (prompt && !String.IsNullOrEmpty(error.Message))
                {
                    GeneralUtility.ShowError(this, error.Message);
                }

                return true;
            }

            return true;
        }

        private void GetAlarmParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Completion may be raised on another thread; Invoke re-enters this handler on the UI
            // thread before any control is touched.
            if(this.InvokeRequired)
            {
                Invoke(new EventHandler(GetAlarmParamsJob_JobCompletedEvent), new Object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the one attached in PrepareRetrieveDataJobList.
                job.JobCompletedEvent -= new EventHandler(GetAlarmParamsJob_JobCompletedEvent);

                // On failure the fields and check boxes keep their current values.
                if(job.Succeeded)
                {
                    try
                    {
                        // A key missing from the reply reads as false. If parsing throws partway,
                        // the fields assigned before the throw keep their new values, and UpdateUI
                        // below still shows them alongside the raw output in the error.
                        PropertyList paramsList = TcpProtocolBase.ParseParamsString(job.Output as String);

                        _gutterEnabled = paramsList.GetBoolProperty(PARAM_GUTTER, false);
                        _printheadCoverEnabled = paramsList.GetBoolProperty(PARAM_PRINTHEADCOVER, false);
                        _highVoltageEnabled = paramsList.GetBoolProperty(PARAM_HIGHVOLTAGE, false);
                        _highTempEnabled = paramsList.GetBoolProperty(PARAM_HIGHTEMP, false);
                        _lowTempEnabled = paramsList.GetBoolProperty(PARAM_LOWTEMP, false);
                        _overflow = paramsList.GetBoolProperty(PARAM_OVERFLOW, false);
                    }
                    catch (Exception error)
                    {
                        GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", error.Message, job.Output));
                    }

                    UpdateUI();
                }                
            }
        }

        /// <summary>
        /// Only the Checked states are set; the fields and each box's visibility are left as they
        /// are.
        /// </summary>
        private void UpdateUI()
        {
            gutterCheckBox.Checked = _gutterEnabled;
            highVoltageCheckBox.Checked = _highVoltageEnabled;

            printheadCoverCheckBox.Checked = _printheadCoverEnabled;
            highTempCheckBox.Checked = _highTempEnabled;
            lowTempCheckBox.Checked = _lowTempEnabled;
            overflowCheckBox.Checked = _overflow;
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call and only when it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJAlarm));
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.gutterCheckBox = new System.Windows.Forms.CheckBox();
            this.printheadCoverCheckBox = new System.Windows.Forms.CheckBox();
            this.highVoltageCheckBox = new System.Windows.Forms.CheckBox();
            this.highTempCheckBox = new System.Windows.Forms.CheckBox();
            this.lowTempCheckBox = new System.Windows.Forms.CheckBox();
            this.overflowCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cijalarm;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // gutterCheckBox
            // 
            resources.ApplyResources(this.gutterCheckBox, "gutterCheckBox");
            this.gutterCheckBox.Name = "gutterCheckBox";
            this.gutterCheckBox.UseVisualStyleBackColor = true;
            // 
            // printheadCoverCheckBox
            // 
            resources.ApplyResources(this.printheadCoverCheckBox, "printheadCoverCheckBox");
            this.printheadCoverCheckBox.Name = "printheadCoverCheckBox";
            this.printheadCoverCheckBox.UseVisualStyleBackColor = true;
            // 
            // highVoltageCheckBox
            // 
            resources.ApplyResources(this.highVoltageCheckBox, "highVoltageCheckBox");
            this.highVoltageCheckBox.Name = "highVoltageCheckBox";
            this.highVoltageCheckBox.UseVisualStyleBackColor = true;
            // 
            // highTempCheckBox
            // 
            resources.ApplyResources(this.highTempCheckBox, "highTempCheckBox");
            this.highTempCheckBox.Name = "highTempCheckBox";
            this.highTempCheckBox.UseVisualStyleBackColor = true;
            // 
            // lowTempCheckBox
            // 
            resources.ApplyResources(this.lowTempCheckBox, "lowTempCheckBox");
            this.lowTempCheckBox.Name = "lowTempCheckBox";
            this.lowTempCheckBox.UseVisualStyleBackColor = true;
            // 
            // overflowCheckBox
            // 
            resources.ApplyResources(this.overflowCheckBox, "overflowCheckBox");
            this.overflowCheckBox.Name = "overflowCheckBox";
            this.overflowCheckBox.UseVisualStyleBackColor = true;
            // 
            // PrinterSetting_CIJAlarm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.overflowCheckBox);
            this.Controls.Add(this.highTempCheckBox);
            this.Controls.Add(this.highVoltageCheckBox);
            this.Controls.Add(this.gutterCheckBox);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Controls.Add(this.lowTempCheckBox);
            this.Controls.Add(this.printheadCoverCheckBox);
            this.Name = "PrinterSetting_CIJAlarm";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJAlarm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
