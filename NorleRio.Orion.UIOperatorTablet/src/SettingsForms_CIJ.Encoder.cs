/*
 * Shows and edits a CIJ printer's encoder on/off state, meter factor, encoder divider and print
 * speed as one settings panel. On Load, the up/down controls get their ranges and defaults, and
 * then the four private fields are written into the controls. PrepareRetrieveDataJobList builds a
 * GetPrintParams job whose completion handler parses the printer's reply into those fields and
 * refreshes the controls. GetUIData copies the controls back into the fields, and
 * PrepareApplyDataJobList packs the fields into a single SetPrintParams job. The fields are the
 * only state the read and write paths share, so GetUIData must run before PrepareApplyDataJobList
 * for edits to reach the printer.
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
    /// Form to control CIJ encoder settings.
    /// </summary>
    public class PrinterSetting_CIJEncoder : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// The designer caps print speed at 1000, the divider at 16 and the meter factor at 60000,
        /// but InitializeUI replaces the minimum and maximum of all three at Load time.
        /// </summary>
        private NumericUpDown printSpeedNumericUpDown;
        private Label printSpeedLabel;
        private PictureBox titlePictureBox;
        private NumericUpDown encoderDividerNumericUpDown;
        private Label encoderDividerLabel;
        private NumericUpDown meterFactorNumericUpDown;
        private Label meterFactorLabel;
        private RadioButton encoderOffRadioButton;
        private RadioButton encoderOnRadioButton;
        private Label encoderLabel;
        private Label titleLabel;

        // Constants for job parameter names.
        private const string PARAM_ENCODER = "Encoder";
        /// <summary>
        /// Each key is used both to read a value from the GetPrintParams reply and to write it in
        /// the SetPrintParams string, so renaming one changes both directions.
        /// </summary>
        private const string PARAM_METERFACTOR = "MeterFactor";
        private const string PARAM_ENCODERDIVIDER = "EncoderDivider";
        private const string PARAM_PRINTSPEED = "Speed";

        // UI data values.
        private bool _encoderOn = false;
        /// <summary>
        /// These fields carry the panel's data between the printer reply, the controls and the
        /// apply job. They keep these starting values until a retrieve job completes or GetUIData
        /// runs.
        /// </summary>
        private int _meterFactor = 0;
        private int _encoderDivider = 0;
        private int _printSpeed = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Create a new PrinterSetting_CIJEncoder object.
        /// </summary>
        public PrinterSetting_CIJEncoder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle Load events.
        /// </summary>
        private void PrinterSetting_CIJEncoder_Load(object sender, EventArgs e)
        {
            // InitializeUI must come first, because it sets each up/down range and default before
            // UpdateUI writes the field values into those controls.
            InitializeUI();
            UpdateUI();
        }

        /// <summary>
        /// Handle any change to the encoderOnRadioButton/encoderOffRadioButton controls.
        /// </summary>
        private void encoderOnOffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Both buttons are refreshed on every change, since a radio pair raises CheckedChanged
            // on the button being cleared as well as on the one being set. Sender and arguments
            // are ignored, which lets InitializeUI and UpdateUI call this with nulls.
            ThisUtils.SetRadioBoxImage(encoderOnRadioButton, "button_on");
            ThisUtils.SetRadioBoxImage(encoderOffRadioButton, "button_off");
        }

        #region PrinterSettingPanelBaseForm Members

        /// <summary>
        /// Get a list of jobs necessary to retrieve data from the printer.
        /// </summary>
        /// <returns>Created list of jobs.</returns>
        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // The job carries no parameters. The handler is attached before the list is returned
            // so the reply reaches this form, and the handler detaches itself when it runs.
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
            // The encoder state, meter factor, divider and speed are written by this job.
            paramList.SetProperty(PARAM_ENCODER, _encoderOn ? 1 : 0);
            paramList.SetProperty(PARAM_METERFACTOR, _meterFactor);
            paramList.SetProperty(PARAM_ENCODERDIVIDER, _encoderDivider);
            paramList.SetProperty(PARAM_PRINTSPEED, _printSpeed);
            // The four properties are turned into the protocol's parameter string, which becomes
            // the job's input. The encoder flag goes out as 1 or 0, and on the read side any
            // nonzero value counts as on. No completion handler is attached, so the form does not
            // react to the write's result.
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

            // The (int) casts truncate toward zero, so a value of 12.7 would become 12.
            try
            {
                // Get Encoder On/Off
                _encoderOn = encoderOnRadioButton.Checked;

                // Get Meter Factor
                _meterFactor = (int)meterFactorNumericUpDown.Value;

                // Get Pulse Divider
                _encoderDivider = (int)encoderDividerNumericUpDown.Value;

                // Get Print Speed
                _printSpeed = (int)printSpeedNumericUpDown.Value;

                return true;
            }
            catch (Exception exc)
            {
                if ((errorFocusCtrl != null) && (errorFocusCtrl.CanFocus))
                {
                    errorFocusCtrl.Focus();
                }

                // An error dialog appears only when the caller asks for one and the exception
                // carries text.
                if (prompt && (!string.IsNullOrEmpty(exc.Message)))
                {
                    GeneralUtility.ShowError(this, exc.Message);
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Event handler when job has been completed.
        /// </summary>
        void GetPrintParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Job completion can arrive on a non-UI thread. Invoke reruns this handler on the
                // UI thread and waits for it, and the return keeps the worker-thread call away
                // from the controls.
                this.Invoke(new EventHandler(GetPrintParamsJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                // After removal, any later completion of the same job no longer reaches this form.
                job.JobCompletedEvent -= new EventHandler(GetPrintParamsJob_JobCompletedEvent);
                if (job.Succeeded == true)
                {
                    try
                    {
                        PropertyList paramList = TcpProtocolBase.ParseParamsString(job.Output as string);
                        // Missing keys fall back to defaults: the encoder is on when "Encoder" is
                        // absent, and any nonzero value means on (2 gives true). The meter factor
                        // defaults to 300, and the divider and speed default to 0.
                        _encoderOn = (paramList.GetIntProperty(PARAM_ENCODER, 1) == 0) ? false : true;
                        _meterFactor = paramList.GetIntProperty(PARAM_METERFACTOR, 300);
                        _encoderDivider = paramList.GetIntProperty(PARAM_ENCODERDIVIDER, 0);
                        _printSpeed = paramList.GetIntProperty(PARAM_PRINTSPEED, 0);
                    }
                    catch (Exception exc)
                    {
                        // A parse failure shows the message together with the raw reply text.
                        // Fields assigned before the failing line keep their new values.
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", exc.Message, job.Output));
                    }

                    // The controls are refreshed even after a parse error, so they show whatever
                    // the fields hold at that point. A job with Succeeded false leaves both fields
                    // and controls untouched.
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Initialize this form's UI.
        /// </summary>
        private void InitializeUI()
        {
            // Meter Factor
            InitializeNumericUpDown(meterFactorNumericUpDown, PrinterConfigurationHelper.CIJMeterFactorValues);

            // Encoder Divider
            InitializeNumericUpDown(encoderDividerNumericUpDown, PrinterConfigurationHelper.CIJEncoderDividerValues);

            // Print Speed
            InitializeNumericUpDown(printSpeedNumericUpDown, PrinterConfigurationHelper.CIJPrintSpeedValues);

            // Applies the on/off images once to match the designer's initial checked state.
            encoderOnOffRadioButton_CheckedChanged(null, null);
        }

        /// <summary>
        /// Initialize a numeric up/down control with its max, min and default value.
        /// </summary>
        private void InitializeNumericUpDown(NumericUpDown upDownCtrl, int[] values)
        {
            // The array layout is {default, minimum, maximum}: for {300, 1, 60000} the range
            // becomes 1..60000 and the value 300. Value is set last so it is checked against the
            // new range, and a default outside that range throws ArgumentOutOfRangeException.
            upDownCtrl.Minimum = values[1];
            upDownCtrl.Maximum = values[2];
            upDownCtrl.Value = values[0];
        }

        /// <summary>
        /// Update this form's UI using class data values.
        /// </summary>
        private void UpdateUI()
        {
            // Encoder On/Off
            if (_encoderOn == true)
                encoderOnRadioButton.Checked = true;
            else
                encoderOffRadioButton.Checked = true;
            // Setting Checked raises CheckedChanged only when the state actually changes, so the
            // handler is called explicitly to make sure the images match.
            encoderOnOffRadioButton_CheckedChanged(null, null);

            // Meter Factor
            GeneralUtility.SetNumericUpDownIntValue(meterFactorNumericUpDown, _meterFactor);

            // Encoder Divider
            GeneralUtility.SetNumericUpDownIntValue(encoderDividerNumericUpDown, _encoderDivider);

            // Print Speed
            GeneralUtility.SetNumericUpDownIntValue(printSpeedNumericUpDown, _printSpeed);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJEncoder));
            this.printSpeedNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printSpeedLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.encoderDividerNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.encoderDividerLabel = new System.Windows.Forms.Label();
            this.meterFactorNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.meterFactorLabel = new System.Windows.Forms.Label();
            this.encoderOffRadioButton = new System.Windows.Forms.RadioButton();
            this.encoderOnRadioButton = new System.Windows.Forms.RadioButton();
            this.encoderLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.printSpeedNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterFactorNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // printSpeedNumericUpDown
            // 
            resources.ApplyResources(this.printSpeedNumericUpDown, "printSpeedNumericUpDown");
            this.printSpeedNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.printSpeedNumericUpDown.Name = "printSpeedNumericUpDown";
            // 
            // printSpeedLabel
            // 
            resources.ApplyResources(this.printSpeedLabel, "printSpeedLabel");
            this.printSpeedLabel.Name = "printSpeedLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cijencoder;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // encoderDividerNumericUpDown
            // 
            resources.ApplyResources(this.encoderDividerNumericUpDown, "encoderDividerNumericUpDown");
            this.encoderDividerNumericUpDown.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.encoderDividerNumericUpDown.Name = "encoderDividerNumericUpDown";
            // 
            // encoderDividerLabel
            // 
            resources.ApplyResources(this.encoderDividerLabel, "encoderDividerLabel");
            this.encoderDividerLabel.Name = "encoderDividerLabel";
            // 
            // meterFactorNumericUpDown
            // 
            resources.ApplyResources(this.meterFactorNumericUpDown, "meterFactorNumericUpDown");
            this.meterFactorNumericUpDown.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.meterFactorNumericUpDown.Name = "meterFactorNumericUpDown";
            // 
            // meterFactorLabel
            // 
            resources.ApplyResources(this.meterFactorLabel, "meterFactorLabel");
            this.meterFactorLabel.Name = "meterFactorLabel";
            // 
            // encoderOffRadioButton
            // 
            resources.ApplyResources(this.encoderOffRadioButton, "encoderOffRadioButton");
            this.encoderOffRadioButton.Checked = true;
            this.encoderOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_off_off;
            this.encoderOffRadioButton.Name = "encoderOffRadioButton";
            this.encoderOffRadioButton.TabStop = true;
            this.encoderOffRadioButton.UseVisualStyleBackColor = true;
            this.encoderOffRadioButton.CheckedChanged += new System.EventHandler(this.encoderOnOffRadioButton_CheckedChanged);
            // 
            // encoderOnRadioButton
            // 
            resources.ApplyResources(this.encoderOnRadioButton, "encoderOnRadioButton");
            this.encoderOnRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_on_off;
            this.encoderOnRadioButton.Name = "encoderOnRadioButton";
            this.encoderOnRadioButton.UseVisualStyleBackColor = true;
            this.encoderOnRadioButton.CheckedChanged += new System.EventHandler(this.encoderOnOffRadioButton_CheckedChanged);
            // 
            // encoderLabel
            // 
            resources.ApplyResources(this.encoderLabel, "encoderLabel");
            this.encoderLabel.Name = "encoderLabel";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // PrinterSetting_CIJEncoder
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.encoderOffRadioButton);
            this.Controls.Add(this.encoderOnRadioButton);
            this.Controls.Add(this.encoderLabel);
            this.Controls.Add(this.encoderDividerNumericUpDown);
            this.Controls.Add(this.encoderDividerLabel);
            this.Controls.Add(this.meterFactorNumericUpDown);
            this.Controls.Add(this.meterFactorLabel);
            this.Controls.Add(this.printSpeedNumericUpDown);
            this.Controls.Add(this.printSpeedLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_CIJEncoder";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJEncoder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.printSpeedNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterFactorNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
