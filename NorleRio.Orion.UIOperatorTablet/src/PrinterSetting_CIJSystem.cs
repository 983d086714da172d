/*
 * Settings panel for the printer's system parameters, with private fields carrying values between
 * the controls and the printer jobs. The retrieve list holds one get job. Its completion handler
 * parses the printer's parameter string into the fields and calls UpdateUI to show them. GetUIData
 * copies the control values back into the fields, and the apply list turns the fields into one set
 * job. GetUIData must therefore run before the apply list is built, or edits do not reach the
 * printer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using static NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_CIJSystem : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// Keys of the name/value pairs in the parameter string; retrieval reads the same names
        /// that apply writes.
        /// </summary>
        public const string PARAM_PRESSURE = "Pressure";
        public const string PARAM_VISCOSITY = "Viscosity";
        public const string PARAM_MODULATION = "Modulation";
        public const string PARAM_HIGHVOLTAGE = "HighVoltage";
        public const string PARAM_PRINTHEADHEATER = "Heater";
        public const string PARAM_CHARGINGMODE = "ChargingMode";

        public PrinterSetting_CIJSystem()
        {
            InitializeComponent();
        }

        #region Event handler
        void PrinterSetting_CIJSystem_Load(object sender, EventArgs e)
        {
            // High voltage is display-only: both buttons stay disabled, so GetUIData reads back
            // the value UpdateUI last set.
            highVoltageOnRadioButton.Enabled = false;
            highVoltageOffRadioButton.Enabled = false;

            // Heater availability is checked once at load and is used only to enable or disable
            // the heater controls in UpdateUI.
            _printheadHeaterSupported = PrinterSetting_CIJInkOperation.IsPrintheadHeaterHardwareAvailable(_printer);

            UpdateUI();
        }

        private void highVoltageOnOffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ThisUtils.SetRadioBoxImage(highVoltageOnRadioButton, "button_on");
            ThisUtils.SetRadioBoxImage(highVoltageOffRadioButton, "button_off");
        }

        private void printheadHeaterOnOffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ThisUtils.SetRadioBoxImage(printheadHeaterOnRadioButton, "button_on");
            ThisUtils.SetRadioBoxImage(printheadHeaterOffRadioButton, "button_off");
        }
        #endregion

        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> list = new List<PrinterJob>();

            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_GetSystemParams, null, null);
            job.JobCompletedEvent += new EventHandler(GetSystemParamsJob_JobCompletedEvent);
            list.Add(job);

            return list;
        }

        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> list = new List<PrinterJob>();

            PrinterJob job;

            PropertyList pls = new PropertyList();
            pls.SetProperty(PARAM_PRESSURE, _pressure);
            pls.SetProperty(PARAM_VISCOSITY, _viscosity);
            pls.SetProperty(PARAM_MODULATION, _modulation);
            pls.SetProperty(PARAM_HIGHVOLTAGE, _highVoltage ? 1 : 0);
            pls.SetProperty(PARAM_PRINTHEADHEATER, _printheadHeater ? 1 : 0);

            // Charging mode is sent only when the printer reports the feature; otherwise its key
            // is left out of the string.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.ChargingMode))
            {
                pls.SetProperty(PARAM_CHARGINGMODE, _chargingMode);
            }

            string args = TcpProtocolBase.GenerateParamsString(pls);
            job = new PrinterJob(PrinterJobTypeEnum.PrinterJobType_SetSystemParams, args, null);
            list.Add(job);

            return list;
        }

        public override bool GetUIData(bool prompt)
        {
            Control errControl = null;

            try
            {
                _pressure = (int)pressureNumericUpDown.Value;
                _viscosity = (int)viscosityNumericUpDown.Value;
                _modulation = (int)modulationNumericUpDown.Value;
                _highVoltage = highVoltageOnRadioButton.Checked;
                _printheadHeater = printheadHeaterOnRadioButton.Checked;

                // With no selection (SelectedIndex -1), the charging mode falls back to 0.
                _chargingMode = 0;
                if (chargingModeComboBox.SelectedIndex >= 0)
                {
                    _chargingMode = chargingModeComboBox.SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                if (errControl != null && errControl.CanFocus)
                {
                    errControl.Focus();
                }
                // Any exception makes the method return false; the message is shown only when
                // prompt is set.
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                return false;
            }

            return true;
        }

        void GetSystemParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // The job can complete off the UI thread, so the handler re-enters itself through
            // Invoke before touching fields or controls.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetSystemParamsJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    // Removing a new delegate for the same method and target detaches the one
                    // added when the retrieve list was built.
                    job.JobCompletedEvent -= new EventHandler(GetSystemParamsJob_JobCompletedEvent);

                    // A failed job leaves the fields and controls unchanged.
                    if (job.Succeeded)
                    {
                        try
                        {
                            PropertyList plsOutput = TcpProtocolBase.ParseParamsString(job.Output as string);
                            // A missing pressure key yields 300; the other keys fall back to the
                            // property list's own defaults.
                            _pressure = plsOutput.GetIntProperty(PARAM_PRESSURE, 300);
                            _viscosity = plsOutput.GetIntProperty(PARAM_VISCOSITY);
                            _modulation = plsOutput.GetIntProperty(PARAM_MODULATION);
                            _highVoltage = plsOutput.GetBoolProperty(PARAM_HIGHVOLTAGE);
                            _printheadHeater = plsOutput.GetBoolProperty(PARAM_PRINTHEADHEATER);

                            _chargingMode = plsOutput.GetIntProperty(PARAM_CHARGINGMODE);
                        }
                        catch (Exception ex)
                        {
                            // On a parse error, the raw output is shown with the message. UpdateUI
                            // still runs with the fields assigned before the failure.
                            GeneralUtility.ShowError(this, $"{ex.Message}\n\n{job.Output}", null);
                        }
                        UpdateUI();
                    }
                }
            }
        }

        private void UpdateUI()
        {
            if (_highVoltage)
                highVoltageOnRadioButton.Checked = true;
            else
                highVoltageOffRadioButton.Checked = true;
            // Called directly because setting Checked on a button that is already checked raises
            // no CheckedChanged, so the images would otherwise stay stale.
            highVoltageOnOffRadioButton_CheckedChanged(null, null);

            if (_printheadHeater)
                printheadHeaterOnRadioButton.Checked = true;
            else
                printheadHeaterOffRadioButton.Checked = true;
            printheadHeaterOnOffRadioButton_CheckedChanged(null, null);

            GeneralUtility.SetNumericUpDownIntValue(pressureNumericUpDown, _pressure);
            GeneralUtility.SetNumericUpDownIntValue(viscosityNumericUpDown, _viscosity);
            GeneralUtility.SetNumericUpDownIntValue(modulationNumericUpDown, _modulation);

            // An out-of-range mode, for example 5 with two items, selects index 0 instead of
            // throwing.
            if (_chargingMode >= 0 && _chargingMode < chargingModeComboBox.Items.Count)
            {
                chargingModeComboBox.SelectedIndex = _chargingMode;
            }
            else
            {
                chargingModeComboBox.SelectedIndex = 0;
            }
            // The combo box is filled either way, but it is disabled when the printer lacks the
            // feature.
            chargingModeLabel.Enabled = chargingModeComboBox.Enabled = _printer.IsFeatureSupported(PrinterFeatureEnum.ChargingMode);

            printheadHeaterLabel.Enabled = printheadHeaterOnRadioButton.Enabled = printheadHeaterOffRadioButton.Enabled = _printheadHeaterSupported;
        }

        int _pressure = 300;
        int _viscosity = 0;
        int _modulation = 1;
        bool _highVoltage = false;
        bool _printheadHeater = false;
        int _chargingMode = 0;
        bool _printheadHeaterSupported = false;
    }
}
