/*
 * Edits one spacing value per printhead. InitializeInternal builds a label and NumericUpDown row
 * for each head by cloning the designer's first row, with a symmetric range taken from the
 * printhead type. Values pass between printer and controls through _headSpacings: HG_GET jobs fill
 * it and UpdateUI pushes it into the controls, while GetUIData reads the controls back into it and
 * HG_SET jobs send it. The three arrays have the head count as length and share indexes.
 * InitializeInternal must run before the other methods, which all use _headSpacings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_HeadSpacing : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// Index 0 holds head 1; job inputs use the 1-based head number.
        /// </summary>
        private int[] _headSpacings = null;
        private Label titleLabel;
        private PictureBox titlePictureBox;
        private NumericUpDown headSpacing1NumericUpDown;
        private Label headSpacing1Label;
        private Label[] _headSpacingLabel = null;
        private NumericUpDown[] _headSpacingNumericUpDown = null;

        private System.ComponentModel.IContainer components;

        public PrinterSetting_HeadSpacing()
        {
            InitializeComponent();
        }

        // ------------------------------------------------------------
        // override methods
        // ------------------------------------------------------------

        public override void InitializeInternal(NorleRio.Orion.Model.PrinterModel printer, PropertyList props, params object[] args)
        {
            // The head count comes from the inherited _printer field, while the range below uses
            // the printhead type of the printer argument's first printhead.
            int heads = _printer.Heads;
            _headSpacings = new int[heads];


            // Falls back to the designer maximum of 25 when the printhead type is unknown, giving
            // -25 to 25; a HeadSpacingMax of 40 gives -40 to 40.
            int maxVal = (int)headSpacing1NumericUpDown.Maximum;
            NorleRio.Orion.Model.PrintheadTypeModel ph = printer.Printheads[0].GetPrintheadType();
            if (ph != null) maxVal = ph.HeadSpacingMax;


            _headSpacingNumericUpDown = new NumericUpDown[heads];
            _headSpacingNumericUpDown[0] = headSpacing1NumericUpDown;
            headSpacing1NumericUpDown.Minimum = -maxVal;
            headSpacing1NumericUpDown.Maximum = maxVal;


            _headSpacingLabel = new Label[heads];
            _headSpacingLabel[0] = headSpacing1Label;

            // Row pitch is the control height plus 15 pixels; with a 30-pixel control, head 3 (i =
            // 2) sits 90 pixels below the first row.
            int layoutHeight = headSpacing1NumericUpDown.Height + 15;

            for (int i = 0; i < heads; i++)
            {
                // Row 0 reuses the designer controls; each later row copies its settings from the
                // previous row, so all rows match the first.
                if (i > 0)
                {
                    _headSpacingLabel[i] = new Label();
                    _headSpacingLabel[i].Location = new System.Drawing.Point(headSpacing1Label.Left, headSpacing1Label.Top + (layoutHeight * i));
                    _headSpacingLabel[i].AutoSize = _headSpacingLabel[i - 1].AutoSize;
                    _headSpacingLabel[i].Size = _headSpacingLabel[i - 1].Size;
                    _headSpacingLabel[i].TextAlign = _headSpacingLabel[i - 1].TextAlign;
                    this.Controls.Add(_headSpacingLabel[i]);

                    _headSpacingNumericUpDown[i] = new NumericUpDown();
                    _headSpacingNumericUpDown[i].Location = new System.Drawing.Point(headSpacing1NumericUpDown.Left, headSpacing1NumericUpDown.Top + (layoutHeight * i));
                    this.Controls.Add(_headSpacingNumericUpDown[i]);
                    // Minimum and Maximum are copied before Value, so the copied value always lies
                    // within the new control's range.
                    _headSpacingNumericUpDown[i].Minimum = _headSpacingNumericUpDown[i - 1].Minimum;
                    _headSpacingNumericUpDown[i].Maximum = _headSpacingNumericUpDown[i - 1].Maximum;
                    _headSpacingNumericUpDown[i].TextAlign = _headSpacingNumericUpDown[i - 1].TextAlign;
                    _headSpacingNumericUpDown[i].Margin = _headSpacingNumericUpDown[i - 1].Margin;
                    _headSpacingNumericUpDown[i].Font = _headSpacingNumericUpDown[i - 1].Font;
                    _headSpacingNumericUpDown[i].Value = _headSpacingNumericUpDown[i - 1].Value;
                }

                // The resource string receives the 1-based head number.
                _headSpacingLabel[i].Text = ThisUtils.GetResourceString("OPERATOR_HEAD_NO_LABEL", new object[] { i + 1 }); ;



                GeneralUtility.SetNumericUpDownMaxLength(_headSpacingNumericUpDown[i]);
            }

            // The panel ends one row pitch below the last row's top.
            this.Height = headSpacing1NumericUpDown.Top + (layoutHeight * heads);

            titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_HEADSPACING", new object[] { });

            UpdateUI();
        }

        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> list = new List<PrinterJob>();

            for (int i = 0; i < _headSpacings.Length; i++)
            {
                // The job input is the head number; the completion handler subtracts 1 from it to
                // find the array slot.
                PrinterJob job = new PrinterJob(PrinterJobTypeEnum.HG_GET, i + 1, null);
                job.JobCompletedEvent += new EventHandler(GetHeadSpacingJob_JobCompletedEvent);
                list.Add(job);
            }

            return list;
        }

        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> list = new List<PrinterJob>();
            for (int i = 0; i < _headSpacings.Length; i++)
            {
                // Sends the values last stored in _headSpacings, so GetUIData has to run first for
                // edits to be included; no completion handler is attached.
                PrinterJob job = new PrinterJob(PrinterJobTypeEnum.HG_SET, new int[] { i + 1, _headSpacings[i] }, null);
                list.Add(job);
            }
            return list;
        }

        public override bool GetUIData(bool prompt)
        {
            for (int i = 0; i < _headSpacings.Length; i++)
            {
                // The decimal control value is rounded to a whole number; the method always
                // returns true.
                _headSpacings[i] = (int)Math.Round(_headSpacingNumericUpDown[i].Value, 0);
            }
            return true;
        }

        private void GetHeadSpacingJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetHeadSpacingJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(GetHeadSpacingJob_JobCompletedEvent);

                    if (job.Succeeded)
                    {
                        try
                        {
                            int idx = (int)job.Input - 1;
                            // Head numbers outside 1 to the head count are ignored.
                            if (idx >= 0 && idx < _headSpacings.Length)
                            {
                                _headSpacings[idx] = (int)job.Output;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A cast failure on the input or output is shown together with the raw
                            // output instead of propagating.
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }

                        // Runs after every successful job, so the controls refresh as each head's
                        // value arrives; failed jobs change nothing.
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
            for (int i = 0; i < _headSpacings.Length; i++)
            {
                GeneralUtility.SetNumericUpDownValue(_headSpacingNumericUpDown[i], _headSpacings[i]);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_HeadSpacing));
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.headSpacing1NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.headSpacing1Label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headSpacing1NumericUpDown)).BeginInit();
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
            // headSpacing1NumericUpDown
            // 
            resources.ApplyResources(this.headSpacing1NumericUpDown, "headSpacing1NumericUpDown");
            this.headSpacing1NumericUpDown.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.headSpacing1NumericUpDown.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            -2147483648});
            this.headSpacing1NumericUpDown.Name = "headSpacing1NumericUpDown";
            // 
            // headSpacing1Label
            // 
            resources.ApplyResources(this.headSpacing1Label, "headSpacing1Label");
            this.headSpacing1Label.Name = "headSpacing1Label";
            // 
            // PrinterSetting_HeadSpacing
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.headSpacing1NumericUpDown);
            this.Controls.Add(this.headSpacing1Label);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_HeadSpacing";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headSpacing1NumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
