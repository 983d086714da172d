/*
 * Operator panel for the printer's character width. InitializeInternal sets the range and starting
 * value from PrinterConfigurationHelper.JetlineCharacterWidthValues. A GetCharWidth retrieve job
 * fills _charWidth and the control when it completes. To apply, GetUIData copies the control value
 * into _charWidth, and PrepareApplyDataJobList then sends it in a SetCharWidth job, so GetUIData
 * must run first.
 */
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_CharWidth : PrinterSettingPanelBaseForm
    {
        private System.Windows.Forms.NumericUpDown charWidthNumericUpDown;
        private System.Windows.Forms.Label charWidthLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        
        private System.ComponentModel.IContainer components = null;

        public PrinterSetting_CharWidth()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrinterSetting_CharWidth));
            this.charWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.charWidthLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.charWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // charWidthNumericUpDown
            // 
            resources.ApplyResources(this.charWidthNumericUpDown, "charWidthNumericUpDown");
            this.charWidthNumericUpDown.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.charWidthNumericUpDown.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.charWidthNumericUpDown.Name = "charWidthNumericUpDown";
            // 
            // charWidthLabel
            // 
            resources.ApplyResources(this.charWidthLabel, "charWidthLabel");
            this.charWidthLabel.Name = "charWidthLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_charwidth;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // PrinterSetting_CharWidth
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.charWidthNumericUpDown);
            this.Controls.Add(this.charWidthLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_CharWidth";
            ((System.ComponentModel.ISupportInitialize)(this.charWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// Holds the last value read from the printer or from the control. It is 1 until one of
        /// those happens.
        /// </summary>
        private int _charWidth = 1;

        /// <summary>
        /// Index 1 of the helper's values is the minimum, index 2 the maximum and index 0 the
        /// starting value. The range is set before the value so the value falls inside it.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            charWidthNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.JetlineCharacterWidthValues[1];
            charWidthNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.JetlineCharacterWidthValues[2];

            charWidthNumericUpDown.Value = (decimal)PrinterConfigurationHelper.JetlineCharacterWidthValues[0];
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetCharWidth, null,null);
            job.JobCompletedEvent += new EventHandler(GetCharWidthJob_JobCompletedEvent);
            jobs.Add(job);

            return jobs;            
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            // The int is boxed into the job when it is created, so later changes to _charWidth do
            // not affect a job already prepared.
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetCharWidth, _charWidth,null);
            jobs.Add(job);

            return jobs;
        }

        public override bool GetUIData(bool prompt)
        {
            // The decimal is truncated to int. The control's range limits what can be read here.
            _charWidth = (int)charWidthNumericUpDown.Value;

            return true;
        }

        /// <summary>
        /// Printer jobs can complete off the UI thread, so the handler re-invokes itself on the
        /// control's thread before touching any state.
        /// </summary>
        private void GetCharWidthJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(GetCharWidthJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                // Removing an equal delegate detaches this handler, so a job that completes again
                // does not update the panel twice.
                job.JobCompletedEvent -= new EventHandler(GetCharWidthJob_JobCompletedEvent);

                // A failed job leaves the control at its initial value.
                if (job.Succeeded)
                {
                    try
                    {
                        // Unboxing fails unless Output is a boxed int. The error then shows the
                        // exception message and the raw output, and UpdateUI redisplays the
                        // previous _charWidth.
                        this._charWidth = (int)job.Output;
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    this.UpdateUI();
                }                
            }
        }


        private void UpdateUI()
        {
            GeneralUtility.SetNumericUpDownIntValue(this.charWidthNumericUpDown, this._charWidth);
        }
    }


}
