/*
 * Shows and edits a CIJ printer's print direction, reverse print direction and reverse print count
 * as one settings panel. A reverse count of -1 marks external control, both in the field and in
 * the parameter string sent to the printer: UpdateUI turns -1 into a checked external-control box,
 * and GetUIData turns a checked box back into -1. The combo and checkbox handlers keep the count,
 * the checkbox and the enabled states consistent through UpdateControlStatus. A GetPrintParams job
 * fills the fields and controls, GetUIData validates and copies the controls back, and
 * PrepareApplyDataJobList writes the fields in one SetPrintParams job. When the first printhead's
 * type has AlwaysExternalControl set, external control is forced on Load, after each reply and on
 * each reverse-direction change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

using PrinterJob = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
using PrinterJobTypeEnum = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Form to control CIJ printing settings.
    /// </summary>
    public class PrinterSetting_CIJDirection : PrinterSettingPanelBaseForm
    {
        private Label printDirectionLabel;
        private Label reversePrintDirectionLabel;
        private ComboBox printDirectionComboBox;
        private PictureBox titlePictureBox;
        private Label titleLabel;
        private NumericUpDown reversePrintCountNumericUpDown;
        private Label reversePrintCountLabel;
        /// <summary>
        /// The selected item index, not its text, is the value stored and sent, and index 0
        /// disables the reverse count controls.
        /// </summary>
        private ComboBox revPrintDirectionComboBox;
        private CheckBox externalControlCheckBox;
        private GroupBox traversePrintGroupBox;

        // Constants for job parameter names.
        private const string PARAM_PRINTDIRECTION = "Direction";
        private const string PARAM_REVPRINTDIRECTION = "RevDirection";
        private const string PARAM_REVPRINTCOUNT = "RevPrintCount";

        // UI data values.
        private int _printDirection = 0;
        private int _revPrintDirection = 0;
        /// <summary>
        /// 10 holds only until a reply arrives, and Load replaces it with -1 when external control
        /// is forced.
        /// </summary>
        private int _revPrintCount = 10;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Create a new PrinterSetting_CIJDirection object.
        /// </summary>
        public PrinterSetting_CIJDirection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle Load events.
        /// </summary>
        private void PrinterSetting_CIJDirection_Load(object sender, EventArgs e)
        {
            // Runs before InitializeUI and UpdateUI so that the first UpdateUI ticks the
            // external-control box instead of showing a count.
            if (IsAlwaysExternalControl()) _revPrintCount = -1;

            InitializeUI();
            UpdateUI();
        }

        /// <summary>
        /// Handle any change to the revPrintDirectionComboBox control.
        /// </summary>
        private void revPrintDirectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0, or no selection, clears external control and drops the count to its
            // minimum. Clearing the checkbox raises externalControlCheckBox_CheckedChanged, which
            // also calls UpdateControlStatus.
            if (revPrintDirectionComboBox.SelectedIndex <= 0)
            {
                externalControlCheckBox.Checked = false;
                reversePrintCountNumericUpDown.Value = reversePrintCountNumericUpDown.Minimum;
            }

            // Runs after the reset above, so under forced external control the box ends up checked
            // even when index 0 has just cleared it.
            if (IsAlwaysExternalControl()) externalControlCheckBox.Checked = true;

            UpdateControlStatus();
        }

        /// <summary>
        /// Handle any change to the externalControlCheckBox control.
        /// </summary>
        private void externalControlCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (externalControlCheckBox.Checked)
            {
                // Under external control the count is parked at its minimum, and GetUIData then
                // sends -1 instead of this value.
                reversePrintCountNumericUpDown.Value = reversePrintCountNumericUpDown.Minimum;
            }

            UpdateControlStatus();
        }

        #region PrinterSettingPanelBaseForm Members

        /// <summary>
        /// Get a list of jobs necessary to retrieve data from the printer.
        /// </summary>
        /// <returns>Created list of jobs.</returns>
        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            PrinterJob getPrintParamsJob = new PrinterJob(PrinterJobTypeEnum.GetPrintParams, null, null);
            getPrintParamsJob.JobCompletedEvent += new EventHandler(GetPrintParamsJob_JobCompletedEvent);
            jobList.Add(getPrintParamsJob);

            return jobList;
        }

        /// <summary>
        /// Get a list of jobs necessary to apply data to the printer.
        /// </summary>
        /// <returns>Created list of jobs.</returns>
        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            PrinterJob setPrintParamsJob;
            PropertyList paramList = new PropertyList();
            paramList.SetProperty(PARAM_PRINTDIRECTION, _printDirection);
            paramList.SetProperty(PARAM_REVPRINTDIRECTION, _revPrintDirection);
            paramList.SetProperty(PARAM_REVPRINTCOUNT, _revPrintCount);
            // A -1 count goes out unchanged under the same key as a numeric count.
            string jobParams = TcpProtocolBase.GenerateParamsString(paramList);
            setPrintParamsJob = new PrinterJob(PrinterJobTypeEnum.SetPrintParams, jobParams, null);
            jobList.Add(setPrintParamsJob);

            return jobList;
        }

        /// <summary>
        /// Retrieve data from the UI.
        /// </summary>
        /// <param name="prompt">True to display an error dialog if there's an error.</param>
        /// <returns>True if data is valid.</returns>
        public override bool GetUIData(bool prompt)
        {
            Control errorFocusCtrl = null;

            try
            {
                // Get Print Direction
                _printDirection = printDirectionComboBox.SelectedIndex;
                // SelectedIndex is -1 when nothing is selected. For example, with no print mode
                // chosen the combo gets focus, the message becomes the dialog text if prompt is
                // set, and the method returns false.
                if (_printDirection < 0)
                {
                    errorFocusCtrl = printDirectionComboBox;
                    throw new Exception("Please select a print mode.");
                }

                // Get Reverse Print Direction
                _revPrintDirection = revPrintDirectionComboBox.SelectedIndex;
                if (_revPrintDirection < 0)
                {
                    errorFocusCtrl = revPrintDirectionComboBox;
                    throw new Exception("Please select a reverse print direction.");
                }

                // Get External Control or Print Count
                if (externalControlCheckBox.Checked)
                    _revPrintCount = -1;
                else
                    _revPrintCount = (int)reversePrintCountNumericUpDown.Value;

                // Reached only when both combos have a selection. The count is -1 under external
                // control, or otherwise the up/down value, such as 25.
                return true;
            }
            catch (Exception exc)
            {
                // CanFocus is false for hidden or disabled controls, so focus moves only where it
                // can land.
                if ((errorFocusCtrl != null) && (errorFocusCtrl.CanFocus))
                {
                    errorFocusCtrl.Focus();
                }

                if (prompt && (!string.IsNullOrEmpty(exc.Message)))
                {
                    GeneralUtility.ShowError(this, exc.Message);
                }
            }

            // Every validation failure ends here, and fields assigned before the failing check
            // keep their new values.
            return false;
        }

        #endregion

        /// <summary>
        /// Event handler when job has been completed.
        /// </summary>
        void GetPrintParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Reruns the handler on the UI thread, because the job may complete on another
                // thread.
                this.Invoke(new EventHandler(GetPrintParamsJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetPrintParamsJob_JobCompletedEvent);
                if (job.Succeeded == true)
                {
                    try
                    {
                        PropertyList paramList = TcpProtocolBase.ParseParamsString(job.Output as string);
                        _printDirection = paramList.GetIntProperty(PARAM_PRINTDIRECTION, 0);
                        _revPrintDirection = paramList.GetIntProperty(PARAM_REVPRINTDIRECTION, 0);
                        // Absent keys give direction 0, reverse direction 0 and a count of 300.
                        // The forced-external override below runs after the read, so a reply count
                        // of 25 still becomes -1 when the printhead type requires it.
                        _revPrintCount = paramList.GetIntProperty(PARAM_REVPRINTCOUNT, 300);

                        if (IsAlwaysExternalControl()) _revPrintCount = -1;
                    }
                    catch (Exception exc)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", exc.Message, job.Output));
                    }

                    // Runs after a parse error as well, showing the fields as they stand.
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Initialize this form's UI.
        /// </summary>
        private void InitializeUI()
        {
            // Reverse Count.
            InitializeNumericUpDown(reversePrintCountNumericUpDown, PrinterConfigurationHelper.CIJReverseCountValues);
        }

        /// <summary>
        /// Initialize a numeric up/down control with its max, min and default value.
        /// </summary>
        private void InitializeNumericUpDown(NumericUpDown upDownCtrl, int[] values)
        {
            // Uses the same {default, minimum, maximum} layout as the encoder panel, and UpdateUI
            // later replaces the default.
            upDownCtrl.Minimum = values[1];
            upDownCtrl.Maximum = values[2];
            upDownCtrl.Value = values[0];
        }

        /// <summary>
        /// Update this form's UI using class data values.
        /// </summary>
        private void UpdateUI()
        {
            // Indexes outside the item ranges (0..3 here, 0..4 for the reverse combo) throw
            // ArgumentOutOfRangeException. Setting the reverse index raises its
            // SelectedIndexChanged handler when the index changes, which can clear the checkbox
            // and reset the count, so the count branch must come after it.
            printDirectionComboBox.SelectedIndex = _printDirection;
            revPrintDirectionComboBox.SelectedIndex = _revPrintDirection;
            if (_revPrintCount < 0)
            {
                externalControlCheckBox.Checked = true;
                // Under external control the up/down shows its minimum, and -1 itself is never put
                // into the control.
                reversePrintCountNumericUpDown.Value = reversePrintCountNumericUpDown.Minimum;
            }
            else
            {
                externalControlCheckBox.Checked = false;
                GeneralUtility.SetNumericUpDownIntValue(reversePrintCountNumericUpDown, _revPrintCount);
            }
            UpdateControlStatus();
        }

        /// <summary>
        /// Update this form's control status.
        /// </summary>
        private void UpdateControlStatus()
        {
            // For example, reverse index 2 with the box unchecked and nothing forced enables the
            // label, the count and the checkbox. Checking the box disables only the count, forcing
            // external control disables the checkbox, and index 0 disables all three.
            bool reverseControlEnable = (revPrintDirectionComboBox.SelectedIndex > 0);
            bool externalAlwaysOn = IsAlwaysExternalControl();
            bool isExternalControl = externalControlCheckBox.Checked;
            reversePrintCountLabel.Enabled = reverseControlEnable;
            reversePrintCountNumericUpDown.Enabled = (reverseControlEnable && (!isExternalControl));
            externalControlCheckBox.Enabled = (reverseControlEnable && (!externalAlwaysOn));
        }

        /// <summary>
        /// Check special case to always use external control.
        /// </summary>
        private bool IsAlwaysExternalControl()
        {
            // Only the first printhead's type is consulted, and a missing printer, no printheads
            // or a null type all give false.
            bool forceExternalControl = false;
            if ((_printer != null) && (_printer.Printheads.Count > 0))
            {
                PrintheadTypeModel printheadType = _printer.Printheads[0].GetPrintheadType();
                if (printheadType != null)
                {
                    forceExternalControl = printheadType.GetBoolProperty("AlwaysExternalControl", false);
                }
            }
            return forceExternalControl;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true, while base.Dispose runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Initialize the form's UI.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJDirection));
            this.printDirectionLabel = new System.Windows.Forms.Label();
            this.reversePrintDirectionLabel = new System.Windows.Forms.Label();
            this.printDirectionComboBox = new System.Windows.Forms.ComboBox();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.reversePrintCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.reversePrintCountLabel = new System.Windows.Forms.Label();
            this.revPrintDirectionComboBox = new System.Windows.Forms.ComboBox();
            this.externalControlCheckBox = new System.Windows.Forms.CheckBox();
            this.traversePrintGroupBox = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reversePrintCountNumericUpDown)).BeginInit();
            this.traversePrintGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // printDirectionLabel
            // 
            resources.ApplyResources(this.printDirectionLabel, "printDirectionLabel");
            this.printDirectionLabel.Name = "printDirectionLabel";
            // 
            // reversePrintDirectionLabel
            // 
            resources.ApplyResources(this.reversePrintDirectionLabel, "reversePrintDirectionLabel");
            this.reversePrintDirectionLabel.Name = "reversePrintDirectionLabel";
            // 
            // printDirectionComboBox
            // 
            this.printDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printDirectionComboBox.DropDownWidth = 360;
            resources.ApplyResources(this.printDirectionComboBox, "printDirectionComboBox");
            this.printDirectionComboBox.FormattingEnabled = true;
            this.printDirectionComboBox.Items.AddRange(new object[] {
            resources.GetString("printDirectionComboBox.Items"),
            resources.GetString("printDirectionComboBox.Items1"),
            resources.GetString("printDirectionComboBox.Items2"),
            resources.GetString("printDirectionComboBox.Items3")});
            this.printDirectionComboBox.Name = "printDirectionComboBox";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_direction;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // reversePrintCountNumericUpDown
            // 
            resources.ApplyResources(this.reversePrintCountNumericUpDown, "reversePrintCountNumericUpDown");
            this.reversePrintCountNumericUpDown.Name = "reversePrintCountNumericUpDown";
            this.reversePrintCountNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // reversePrintCountLabel
            // 
            resources.ApplyResources(this.reversePrintCountLabel, "reversePrintCountLabel");
            this.reversePrintCountLabel.Name = "reversePrintCountLabel";
            // 
            // revPrintDirectionComboBox
            // 
            this.revPrintDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.revPrintDirectionComboBox.DropDownWidth = 360;
            resources.ApplyResources(this.revPrintDirectionComboBox, "revPrintDirectionComboBox");
            this.revPrintDirectionComboBox.FormattingEnabled = true;
            this.revPrintDirectionComboBox.Items.AddRange(new object[] {
            resources.GetString("revPrintDirectionComboBox.Items"),
            resources.GetString("revPrintDirectionComboBox.Items1"),
            resources.GetString("revPrintDirectionComboBox.Items2"),
            resources.GetString("revPrintDirectionComboBox.Items3"),
            resources.GetString("revPrintDirectionComboBox.Items4")});
            this.revPrintDirectionComboBox.Name = "revPrintDirectionComboBox";
            this.revPrintDirectionComboBox.SelectedIndexChanged += new System.EventHandler(this.revPrintDirectionComboBox_SelectedIndexChanged);
            // 
            // externalControlCheckBox
            // 
            resources.ApplyResources(this.externalControlCheckBox, "externalControlCheckBox");
            this.externalControlCheckBox.Name = "externalControlCheckBox";
            this.externalControlCheckBox.UseVisualStyleBackColor = true;
            this.externalControlCheckBox.CheckedChanged += new System.EventHandler(this.externalControlCheckBox_CheckedChanged);
            // 
            // traversePrintGroupBox
            // 
            this.traversePrintGroupBox.Controls.Add(this.reversePrintCountLabel);
            this.traversePrintGroupBox.Controls.Add(this.revPrintDirectionComboBox);
            this.traversePrintGroupBox.Controls.Add(this.externalControlCheckBox);
            this.traversePrintGroupBox.Controls.Add(this.reversePrintCountNumericUpDown);
            this.traversePrintGroupBox.Controls.Add(this.reversePrintDirectionLabel);
            resources.ApplyResources(this.traversePrintGroupBox, "traversePrintGroupBox");
            this.traversePrintGroupBox.Name = "traversePrintGroupBox";
            this.traversePrintGroupBox.TabStop = false;
            // 
            // PrinterSetting_CIJDirection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.printDirectionComboBox);
            this.Controls.Add(this.printDirectionLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Controls.Add(this.traversePrintGroupBox);
            this.Name = "PrinterSetting_CIJDirection";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJDirection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reversePrintCountNumericUpDown)).EndInit();
            this.traversePrintGroupBox.ResumeLayout(false);
            this.traversePrintGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
