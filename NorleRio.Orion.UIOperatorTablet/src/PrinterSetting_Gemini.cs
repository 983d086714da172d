/*
 * Edits two printhead spacing values, horizontal and vertical, as a printer settings panel.
 * InitializeInternal sets a range around zero on each NumericUpDown from the first printhead's
 * type, then shows the current values. PrepareRetrieveDataJobList returns read jobs whose
 * completion handlers store results in _horizontalSpace and _verticalSpace and push them to the
 * controls through UpdateUI. GetUIData copies the controls back into those same two fields, which
 * PrepareApplyDataJobList sends as write jobs. The two fields are the only state shared between
 * reads, the controls and writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Reaches the printer only through the PrinterJob objects it returns; it never runs a job
    /// itself.
    /// </summary>
    public class PrinterSetting_Gemini : PrinterSettingPanelBaseForm
    {
        #region UI Components

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.NumericUpDown horizontaSpacingNumericUpDown;
        private System.Windows.Forms.Label horizontaSpacingLabel;
        private System.Windows.Forms.NumericUpDown verticalSpaceNumericUpDown;
        private System.Windows.Forms.Label verticalSpaceLabel;

        #endregion

        #region Fields

        /// <summary>
        /// Both start at 0 and hold whichever came last: a value read from the printer or a value
        /// taken from the controls.
        /// </summary>
        private int _horizontalSpace = 0;
        private int _verticalSpace = 0;

        #endregion

        #region Constructors

        public PrinterSetting_Gemini()
        {
            InitializeComponent();
        }

        #endregion

        #region Overridable Methods

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_HEADSPACING");

            // The designer maximum is used when the printhead type is unknown; the range is always
            // symmetric around zero.
            int max = (int)horizontaSpacingNumericUpDown.Maximum;
            // Only the first printhead sets the limits, so Printheads must not be empty.
            PrintheadTypeModel printheadType = printer.Printheads[0].GetPrintheadType();
            if (printheadType != null)
                max = printheadType.HeadSpacingMax;
            // Example: a HeadSpacingMax of 50 gives a range of -50 to 50.
            horizontaSpacingNumericUpDown.Minimum = -max;
            horizontaSpacingNumericUpDown.Maximum = max;
            // Called only after both limits are set, so it runs against the final range.
            GeneralUtility.SetNumericUpDownMaxLength(horizontaSpacingNumericUpDown);

            // max is reset from the vertical control's own maximum, so the horizontal limit never
            // carries over into the vertical range.
            max = (int)verticalSpaceNumericUpDown.Maximum;
            // The vertical limit comes from GetOverlayDisplay(1) of the printhead type, otherwise
            // the designer's ±20.
            if (printheadType != null)
                max = printheadType.GetOverlayDisplay(1);
            verticalSpaceNumericUpDown.Minimum = -max;
            verticalSpaceNumericUpDown.Maximum = max;
            GeneralUtility.SetNumericUpDownMaxLength(verticalSpaceNumericUpDown);

            // update view
            UpdateUI();
        }

        /// <summary>
        /// Returns the read jobs; each completion handler stores its value and refreshes the
        /// controls independently.
        /// </summary>
        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // should get both horizontal & vertical
            PrinterJob job = null;
            // One job per axis, each with its own handler, so one read can succeed while the other
            // fails.
            job = new PrinterJob(PrinterJobTypeEnum.GetGeminiHorizontal);
            // The handler attached here removes itself when the job completes.
            job.JobCompletedEvent += new EventHandler(GetGeminiHorizontalJob_JobCompletedEvent);
            jobList.Add(job);

            job = new PrinterJob(PrinterJobTypeEnum.GetGeminiVertical);
            job.JobCompletedEvent += new EventHandler(GetGeminiVerticalJob_JobCompletedEvent);
            jobList.Add(job);

            return jobList;
        }

        /// <summary>
        /// Sends the values stored by the last GetUIData call, so that must run first or the last
        /// read values are sent.
        /// </summary>
        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // should set both horizontal & vertical
            PrinterJob job = null;
            // Example: after GetUIData reads 5 and -3 from the controls, these jobs carry 5 for
            // horizontal and -3 for vertical.
            job = new PrinterJob(PrinterJobTypeEnum.SetGeminiHorizontal, _horizontalSpace);
            jobList.Add(job);

            job = new PrinterJob(PrinterJobTypeEnum.SetGeminiVertical, _verticalSpace);
            jobList.Add(job);

            return jobList;
        }

        /// <summary>
        /// Never prompts and never fails. The control ranges already bound the input, so prompt has
        /// no effect and the result is always true.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            // Casting a decimal to int drops any fraction toward zero, so 2.7 becomes 2 and -2.7
            // becomes -2.
            _horizontalSpace = (int)horizontaSpacingNumericUpDown.Value;
            _verticalSpace = (int)verticalSpaceNumericUpDown.Value;

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region UI Events

        private void GetGeminiHorizontalJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completion may come from another thread; the handler re-runs on the UI thread
            // before touching fields or controls.
            if (this.InvokeRequired)
            {
                // Control.Invoke blocks the calling thread until the UI thread has finished
                // running this handler.
                this.Invoke(new EventHandler(GetGeminiHorizontalJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                // Detaching here keeps a job from calling the handler twice.
                job.JobCompletedEvent -= new EventHandler(GetGeminiHorizontalJob_JobCompletedEvent);

                // A failed job changes neither the field nor the controls and shows no message.
                if (job.Succeeded)
                {
                    try
                    {
                        // A non-int Output throws on the unboxing; the error shows the raw output
                        // and the field keeps its previous value.
                        _horizontalSpace = (int)job.Output;
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    // Runs even after a failed cast. UpdateUI rewrites both controls, so the
                    // vertical control is also reset to _verticalSpace here, whether or not the
                    // vertical read has finished yet.
                    UpdateUI();
                }
            }
        }

        private void GetGeminiVerticalJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetGeminiVerticalJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                // Removing a new delegate works because delegates compare equal when their target
                // and method match.
                job.JobCompletedEvent -= new EventHandler(GetGeminiVerticalJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // Same unboxing rule as the horizontal handler: Output must be a boxed
                        // int.
                        _verticalSpace = (int)job.Output;
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    // Like the horizontal handler, this also resets the horizontal control to
                    // _horizontalSpace.
                    UpdateUI();
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Pushes both fields into the controls; it is called after initialization and after each
        /// successful read.
        /// </summary>
        private void UpdateUI()
        {
            // Values read from the printer may lie outside the ranges set from the printhead type;
            // how they are applied is left to SetNumericUpDownValue.
            GeneralUtility.SetNumericUpDownValue(horizontaSpacingNumericUpDown, _horizontalSpace);
            GeneralUtility.SetNumericUpDownValue(verticalSpaceNumericUpDown, _verticalSpace);
        }

        #endregion

        #region Auto-Generated

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Gemini));
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.horizontaSpacingNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.horizontaSpacingLabel = new System.Windows.Forms.Label();
            this.verticalSpaceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.verticalSpaceLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizontaSpacingNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.verticalSpaceNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_headspacing;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // horizontaSpacingNumericUpDown
            // 
            resources.ApplyResources(this.horizontaSpacingNumericUpDown, "horizontaSpacingNumericUpDown");
            this.horizontaSpacingNumericUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.horizontaSpacingNumericUpDown.Name = "horizontaSpacingNumericUpDown";
            // 
            // horizontaSpacingLabel
            // 
            resources.ApplyResources(this.horizontaSpacingLabel, "horizontaSpacingLabel");
            this.horizontaSpacingLabel.Name = "horizontaSpacingLabel";
            // 
            // verticalSpaceNumericUpDown
            // 
            resources.ApplyResources(this.verticalSpaceNumericUpDown, "verticalSpaceNumericUpDown");
            this.verticalSpaceNumericUpDown.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.verticalSpaceNumericUpDown.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.verticalSpaceNumericUpDown.Name = "verticalSpaceNumericUpDown";
            // 
            // verticalSpaceLabel
            // 
            resources.ApplyResources(this.verticalSpaceLabel, "verticalSpaceLabel");
            this.verticalSpaceLabel.Name = "verticalSpaceLabel";
            // 
            // PrinterSetting_Gemini
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.verticalSpaceNumericUpDown);
            this.Controls.Add(this.verticalSpaceLabel);
            this.Controls.Add(this.horizontaSpacingNumericUpDown);
            this.Controls.Add(this.horizontaSpacingLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_Gemini";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizontaSpacingNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.verticalSpaceNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
