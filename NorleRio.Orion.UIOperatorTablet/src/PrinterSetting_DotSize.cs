/*
 * Keeps one integer, _dotSize, between the spin box and the printer jobs.
 * PrepareRetrieveDataJobList builds a read job whose reply lands in
 * GetDotSizeJob_JobCompletedEvent, which stores the value and pushes it into the box through
 * UpdateUI. GetUIData copies the box back into the field, and PrepareApplyDataJobList sends that
 * field in a write job. GetUIData has to run before PrepareApplyDataJobList, or the write carries
 * the last value read, or the starting 1 if no read has succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Panel for the single dot size value, read from and written to the printer.
    /// </summary>
    public class PrinterSetting_DotSize : PrinterSettingPanelBaseForm
    {
        private NumericUpDown dotSizeNumericUpDown;
        private Label dotSizeLabel;
        private PictureBox titlePictureBox;

        private IContainer components;
        /// <summary>
        /// Starts at 1, matching the designer minimum and value.
        /// </summary>
        private int _dotSize = 1;

        public PrinterSetting_DotSize()
        {
            InitializeComponent();
        }

        // ------------------------------------------------------------
        // override methods
        // ------------------------------------------------------------

        public override void InitializeInternal(NorleRio.Orion.Model.PrinterModel printer, PropertyList props, params object[] args)
        {
            // These replace the designer range of 1 to 7: index 1 is the minimum, 2 the maximum
            // and 0 the starting value. Bounds are set before Value so it lands inside them.
            dotSizeNumericUpDown.Minimum = PrinterConfigurationHelper.JetlineDotSizeValues[1];
            dotSizeNumericUpDown.Maximum = PrinterConfigurationHelper.JetlineDotSizeValues[2];
            dotSizeNumericUpDown.Value = PrinterConfigurationHelper.JetlineDotSizeValues[0];
        }

        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> list = new List<PrinterJob>();
            // The read request takes no input.
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.BDHPC_GET, null, null);
            // The handler detaches itself when the reply comes, so the job holds this panel only
            // until it reports.
            job.JobCompletedEvent += new EventHandler(GetDotSizeJob_JobCompletedEvent);
            list.Add(job);
            return list;
        }

        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> list = new List<PrinterJob>();
            // Sends the field, not the box, and attaches no completion handler, so the write's
            // result is not checked here.
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.BDHPC_SET, _dotSize, null);
            list.Add(job);
            return list;
        }

        public override bool GetUIData(bool prompt)
        {
            // Returns true on every call. The box's own Minimum and Maximum are the only limits on
            // the value.
            _dotSize = (int)dotSizeNumericUpDown.Value;
            return true;
        }

        private void GetDotSizeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Completion can arrive off the UI thread, so the handler re-enters on the UI
                // thread before it touches _dotSize or the box.
                this.Invoke(new EventHandler(GetDotSizeJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(GetDotSizeJob_JobCompletedEvent);

                    // A failed job leaves _dotSize and the box unchanged and shows no error.
                    if (job.Succeeded)
                    {
                        try
                        {
                            // A cast failure keeps the previous _dotSize and reports the raw
                            // output.
                            _dotSize = (int)job.Output;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }
                        // Runs even after a failed cast, which puts the last good value back into
                        // the box.
                        UpdateUI();
                    }
                }
            }
        }

        // ------------------------------------------------------------
        // helper methods
        // ------------------------------------------------------------

        private void UpdateUI()
        {
            // This is the only path from the field into the box.
            GeneralUtility.SetNumericUpDownIntValue(dotSizeNumericUpDown, _dotSize);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_DotSize));
            this.dotSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dotSizeLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dotSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // dotSizeNumericUpDown
            // 
            resources.ApplyResources(this.dotSizeNumericUpDown, "dotSizeNumericUpDown");
            this.dotSizeNumericUpDown.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.dotSizeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dotSizeNumericUpDown.Name = "dotSizeNumericUpDown";
            this.dotSizeNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // dotSizeLabel
            // 
            resources.ApplyResources(this.dotSizeLabel, "dotSizeLabel");
            this.dotSizeLabel.Name = "dotSizeLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_dotsize;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // PrinterSetting_DotSize
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.dotSizeNumericUpDown);
            this.Controls.Add(this.dotSizeLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_DotSize";
            ((System.ComponentModel.ISupportInitialize)(this.dotSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion



    }
}
