using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.Collections.Generic;

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_Direction : PrinterSettingPanelBaseForm
    {
        private Label head1Label;
        private Label titleLabel;
        private PictureBox titlePictureBox;
        private RadioButton rtl1RadioButton;
        private RadioButton ltr1RadioButton;
        private Panel head1Panel;

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not edit
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Direction));
            this.head1Label = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.rtl1RadioButton = new System.Windows.Forms.RadioButton();
            this.ltr1RadioButton = new System.Windows.Forms.RadioButton();
            this.head1Panel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.head1Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // head1Label
            // 
            resources.ApplyResources(this.head1Label, "head1Label");
            this.head1Label.Name = "head1Label";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_direction;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // rtl1RadioButton
            // 
            resources.ApplyResources(this.rtl1RadioButton, "rtl1RadioButton");
            this.rtl1RadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_rtol_off;
            this.rtl1RadioButton.Name = "rtl1RadioButton";
            this.rtl1RadioButton.UseVisualStyleBackColor = true;
            this.rtl1RadioButton.CheckedChanged += new System.EventHandler(this.rtlRadioButton_CheckedChanged);
            // 
            // ltr1RadioButton
            // 
            resources.ApplyResources(this.ltr1RadioButton, "ltr1RadioButton");
            this.ltr1RadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_ltor_off;
            this.ltr1RadioButton.Name = "ltr1RadioButton";
            this.ltr1RadioButton.UseVisualStyleBackColor = true;
            this.ltr1RadioButton.CheckedChanged += new System.EventHandler(this.ltrRadioButton_CheckedChanged);
            // 
            // head1Panel
            // 
            this.head1Panel.Controls.Add(this.ltr1RadioButton);
            this.head1Panel.Controls.Add(this.rtl1RadioButton);
            this.head1Panel.Controls.Add(this.head1Label);
            resources.ApplyResources(this.head1Panel, "head1Panel");
            this.head1Panel.Name = "head1Panel";
            // 
            // PrinterSetting_Direction
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.head1Panel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetting_Direction";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.head1Panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        public PrinterSetting_Direction()
        {
            InitializeComponent();
        }

        private void ltrRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null) ThisUtils.SetRadioBoxImage(radioButton, "button_ltor");
        }

        private void rtlRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null) ThisUtils.SetRadioBoxImage(radioButton, "button_rtol");
        }

        private bool[] _rtlDirections = null;
        private Label[] headLabels = null;
        private RadioButton[] ltrRadioButtons = null;
        private RadioButton[] rtlRadioButtons = null;
        private int _headCountFromDirectionValue = 0;

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            //re-initialize the dialog UI according to the printer model:
            int headCount = _printer.GetNormalizedHeadCount();
            _headCountFromDirectionValue = _printer.Heads;
            _rtlDirections = new bool[headCount];
            headLabels = new Label[headCount];
            ltrRadioButtons = new RadioButton[headCount];
            rtlRadioButtons = new RadioButton[headCount];
            headLabels[0] = head1Label;
            ltrRadioButtons[0] = ltr1RadioButton;
            rtlRadioButtons[0] = rtl1RadioButton;
            int headValueBoxHeight = head1Panel.Height;

            for (int i = 0; i < headCount; i++)
            {
                if (i > 0)
                {
                    Panel newHeadPanel = new Panel();
                    newHeadPanel.Location = new Point(head1Panel.Left, head1Panel.Top + headValueBoxHeight * i);
                    newHeadPanel.Size = head1Panel.Size;
                    this.Controls.Add(newHeadPanel);

                    headLabels[i] = new Label();
                    headLabels[i].Location = new Point(head1Label.Left, head1Label.Top);
                    headLabels[i].Margin = headLabels[i - 1].Margin;
                    headLabels[i].Font = headLabels[i - 1].Font;
                    headLabels[i].AutoSize = headLabels[i - 1].AutoSize;
                    headLabels[i].Size = headLabels[i - 1].Size;
                    headLabels[i].TextAlign = headLabels[i - 1].TextAlign;
                    newHeadPanel.Controls.Add(headLabels[i]);

                    ltrRadioButtons[i] = new RadioButton();
                    ltrRadioButtons[i].Location = new Point(ltr1RadioButton.Left, ltr1RadioButton.Top);
                    ltrRadioButtons[i].Margin = ltrRadioButtons[i - 1].Margin;
                    ltrRadioButtons[i].Image = ltrRadioButtons[i - 1].Image;
                    ltrRadioButtons[i].UseVisualStyleBackColor = ltrRadioButtons[i - 1].UseVisualStyleBackColor;
                    ltrRadioButtons[i].Appearance = ltrRadioButtons[i - 1].Appearance;
                    ltrRadioButtons[i].Size = ltrRadioButtons[i - 1].Size;
                    ltrRadioButtons[i].CheckedChanged += new EventHandler(ltrRadioButton_CheckedChanged);
                    ltrRadioButtons[i].Image = ThisUtils.GetResourceImage("button_ltor_off");
                    newHeadPanel.Controls.Add(ltrRadioButtons[i]);

                    rtlRadioButtons[i] = new RadioButton();
                    rtlRadioButtons[i].Location = new Point(rtl1RadioButton.Left, rtl1RadioButton.Top);
                    rtlRadioButtons[i].Margin = rtlRadioButtons[i - 1].Margin;
                    rtlRadioButtons[i].Image = rtlRadioButtons[i - 1].Image;
                    rtlRadioButtons[i].UseVisualStyleBackColor = rtlRadioButtons[i - 1].UseVisualStyleBackColor;
                    rtlRadioButtons[i].Appearance = rtlRadioButtons[i - 1].Appearance;
                    rtlRadioButtons[i].Size = rtlRadioButtons[i - 1].Size;
                    rtlRadioButtons[i].CheckedChanged += new EventHandler(rtlRadioButton_CheckedChanged);
                    rtlRadioButtons[i].Image = ThisUtils.GetResourceImage("button_rtol_off");
                    newHeadPanel.Controls.Add(rtlRadioButtons[i]);
                }

                headLabels[i].Text = ThisUtils.GetResourceString("OPERATOR_HEAD_NO_LABEL", i + 1);
            }

            this.Height = head1Panel.Top + headValueBoxHeight * headCount;

            titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_DIRECTION");

            UpdateUI();
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            //add the print job to retrieve the setting from the printer:
            PrinterConnectionModel.PrinterJob job;
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrintDirection, null, null);
            job.JobCompletedEvent += new EventHandler(GetPrintDirectionJob_JobCompletedEvent);
            jobList.Add(job);

            return jobList;
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job;

            string[] newPrintDirections = new string[_headCountFromDirectionValue];
            for (int i = 0; i < _headCountFromDirectionValue; i++)
            {
                if (i < _rtlDirections.Length) newPrintDirections[i] = _rtlDirections[i] ? "R-L" : "L-R";
                else newPrintDirections[i] = newPrintDirections[i - 1];
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < newPrintDirections.Length; i++)
            {
                if (sb.Length > 0) sb.Append(" ");
                sb.Append(newPrintDirections[i]);
            }

            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetPrintDirection, sb.ToString(), null);
            jobList.Add(job);

            // always save to flash:
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SaveSettingsToPrinter, null, null);
            jobList.Add(job);

            return jobList;
        }

        public override bool GetUIData(bool prompt)
        {
            /* validate and updates the UI data to the local data objects: */
            for (int i = 0; i < _rtlDirections.Length; i++)
            {
                _rtlDirections[i] = rtlRadioButtons[i].Checked;
            }

            return true;
        }

        private void GetPrintDirectionJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetPrintDirectionJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(GetPrintDirectionJob_JobCompletedEvent);
                    if (job.Succeeded)
                    {
                        string printDirections = job.Output as string;
                        if (printDirections != null)
                        {
                            string[] directions = printDirections.Split(' ');
                            if (directions != null)
                            {
                                _headCountFromDirectionValue = directions.Length;
                                for (int i = 0; i < _headCountFromDirectionValue; i++)
                                {
                                    if (i < _rtlDirections.Length)
                                    {
                                        _rtlDirections[i] = directions[i].Equals("R-L", StringComparison.OrdinalIgnoreCase);
                                    }
                                }
                            }
                        }

                        UpdateUI();
                    }
                }
            }
        }

        private void UpdateUI()
        {
            for (int i = 0; i < _rtlDirections.Length; i++)
            {
                if (_rtlDirections[i]) rtlRadioButtons[i].Checked = true;
                else ltrRadioButtons[i].Checked = true;
            }
        }
    }
}
