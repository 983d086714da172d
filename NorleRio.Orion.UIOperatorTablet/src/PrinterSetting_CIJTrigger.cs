/*
 * Edits the trigger settings of a CIJ printer (print mode, trigger edge, print delay and delay
 * multiplier, prints per trigger, print interval and, where the printer supports it, trigger bound
 * time). On load, InitializeUI fills the print-mode list and the numeric ranges, then UpdateUI
 * copies the cached private fields into the controls and UpdateControlStatus sets which controls
 * are enabled. Values read from the printer come back through the Get job built in
 * PrepareRetrieveDataJobList, whose completion handler parses them into the same fields and
 * refreshes the controls. To write settings, GetUIData must first copy the controls into the
 * fields, because PrepareApplyDataJobList serializes only the fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// UI dialog for printer setting group Trigger for CIJ printer
    /// </summary>
    public partial class PrinterSetting_CIJTrigger : PrinterSettingPanelBaseForm
    {
        #region Const

        /// <summary>
        /// Parameter keys used both to parse the Get job's output and to build the Set job's
        /// parameter string, so each name must match on both paths.
        /// </summary>
        private const string PARAM_PRINTMODE = "PrintMode";
        private const string PARAM_TRIGGERMODE = "TriggerMode";
        private const string PARAM_PRINTDELAY = "PrintDelay";
        private const string PARAM_DELAYMODE = "DelayMode";
        private const string PARAM_PRINTSPERTRIGGER = "PrintsPerTrigger";
        private const string PARAM_PRINTINTERVAL = "PrintInterval";
        private const string PARAM_TRIGGERBONDTIME = "TriggerBoundTime";

        #endregion

        #region Extended UI control declaration

        private NumericUpDown printsPerTriggerNumericUpDown;
        private Label printModeLabel;
        private Label triggerModeLabel;
        private ComboBox printModeComboBox;
        private Label printsPerTriggerLabel;
        private Label printIntervalLabel;
        private NumericUpDown printIntervalNumericUpDown;
        private PictureBox titlePictureBox;
        private Label titleLabel;
        private Label delayMultiplierLabel;
        private NumericUpDown printDelayNumericUpDown;
        private Label printDelayLabel;
        private RadioButton risingEdgeRadioButton;
        private RadioButton fallingEdgeRadioButton;
        private ComboBox delayMultiplierComboBox;
        private NumericUpDown triggerBoundTimeNumericUpDown;
        private Label triggerBoundTimeLabel;

        #endregion

        #region Private data members

        /// <summary>
        /// Cached trigger settings that sit between the printer and the controls: the retrieve
        /// handler and GetUIData write them, while UpdateUI and PrepareApplyDataJobList read them.
        /// </summary>
        private int _printMode = 0;
        private int _triggerMode = 0;
        private int _printDelay = 300;
        private int _delayMode = 0;
        private int _printsPerTrigger = 1;
        private int _printInterval = 0;
        private int _triggerBoundTime = 0;

        #endregion

        #region ctor

        public PrinterSetting_CIJTrigger()
        {
            InitializeComponent();
        }

        #endregion

        #region UI event handlers

        /// <summary>
        /// InitializeUI must run first, because UpdateUI can only select a print mode that is
        /// already in the list, and the numeric ranges must be set before values are pushed into
        /// them.
        /// </summary>
        private void PrinterSetting_CIJTrigger_Load(object sender, EventArgs e)
        {
            InitializeUI();

            UpdateUI();
            UpdateControlStatus();
        }

        private void printModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// The interval only applies when a trigger prints more than once, so a count of 3 enables
        /// the interval controls and a count of 1 disables them; this handler does not look at the
        /// print mode.
        /// </summary>
        private void printsPerTriggerNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (printsPerTriggerNumericUpDown.Value > 1)
            {
                printIntervalNumericUpDown.Enabled = true;
                printIntervalLabel.Enabled = true;
            }
            else
            {
                printIntervalNumericUpDown.Enabled = false;
                printIntervalLabel.Enabled = false;
            }
        }

        #endregion

        #region AbstractPrinterDialog<IPrinterBase> abstract methods implementation

        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // The Get job has no input; its result arrives later in
            // GetPrintParamsJob_JobCompletedEvent and not in this method.
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.SDK_PrinterSettingGroup_Trigger_Get, null);
            //wait for the resultant event which will notify us of the completion of this job
            job.JobCompletedEvent += new EventHandler(GetPrintParamsJob_JobCompletedEvent);

            jobList.Add(job);

            return jobList;
        }

        /// <summary>
        /// Builds a single Set job from the cached fields, not from the controls, so GetUIData must
        /// have succeeded beforehand or the last retrieved or default values are sent.
        /// </summary>
        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            PropertyList props = new PropertyList();
            props.SetProperty(PARAM_PRINTMODE, _printMode);
            props.SetProperty(PARAM_TRIGGERMODE, _triggerMode);
            props.SetProperty(PARAM_PRINTDELAY, _printDelay);
            props.SetProperty(PARAM_DELAYMODE, _delayMode);
            props.SetProperty(PARAM_PRINTSPERTRIGGER, _printsPerTrigger);
            props.SetProperty(PARAM_PRINTINTERVAL, _printInterval);

            // The trigger bound time key is added only when the printer reports the feature, and
            // is otherwise left out of the parameter string altogether.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.CIJ_Trigger_TriggerBondTime))
            {//Trigger Bound time supported
                props.SetProperty(PARAM_TRIGGERBONDTIME, _triggerBoundTime);
            }

            string triggerParamsText = TcpProtocolBase.GenerateParamsString(props);
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.SDK_PrinterSettingGroup_Trigger_Set, triggerParamsText);
            jobList.Add(job);

            return jobList;
        }

        /// <summary>
        /// Returns false and leaves the later fields unchanged when no print mode is selected; the
        /// error dialog is shown only when prompt is true, but the print-mode list is focused
        /// either way.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            Control errCtrl = null;

            try
            {
                _printMode = GetPrintMode();
                if (_printMode < 0)
                {
                    errCtrl = printModeComboBox;
                    throw new Exception("Please select a print mode.");
                }

                // When neither radio button is checked, the value falls through to 1, the same as
                // falling edge.
                _triggerMode = risingEdgeRadioButton.Checked ? 0 : 1;
                _printDelay = (int)printDelayNumericUpDown.Value;

                _delayMode = delayMultiplierComboBox.SelectedIndex;
                //we keep CIJ's hardware default value if we can't get the selected delay mode
                if (_delayMode < 0)
                    _delayMode = 0;

                _printsPerTrigger = (int)printsPerTriggerNumericUpDown.Value;
                _printInterval = (int)printIntervalNumericUpDown.Value;
                _triggerBoundTime = (int)triggerBoundTimeNumericUpDown.Value;
            }
            catch (Exception ex)
            {
                if (errCtrl != null && errCtrl.CanFocus)
                {
                    errCtrl.Focus();
                }
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                return false;
            }
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Completion may be raised on a worker thread, so the handler calls itself again through
        /// Invoke; the unsubscribe and all control access then happen only on the UI thread.
        /// </summary>
        private void GetPrintParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            //release the event handler of this job
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetPrintParamsJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    // A new delegate built on the same instance and method compares equal, so this
                    // removes the subscription made in PrepareRetrieveDataJobList.
                    job.JobCompletedEvent -= new EventHandler(GetPrintParamsJob_JobCompletedEvent);

                    // A failed job leaves both the fields and the controls unchanged.
                    if (job.Succeeded)
                    {//succeeded
                        try
                        {
                            PropertyList props = TcpProtocolBase.ParseParamsString(job.Output as string);

                            _printMode = props.GetIntProperty(PARAM_PRINTMODE, 0);
                            _triggerMode = props.GetIntProperty(PARAM_TRIGGERMODE, 0);
                            _printDelay = props.GetIntProperty(PARAM_PRINTDELAY, 300);
                            _delayMode = props.GetIntProperty(PARAM_DELAYMODE, 0);
                            _printsPerTrigger = props.GetIntProperty(PARAM_PRINTSPERTRIGGER, 0);
                            _printInterval = props.GetIntProperty(PARAM_PRINTINTERVAL, 0);

                            // The trigger bound time is read whether or not the feature is
                            // supported, and defaults to 0 when the key is absent.
                            _triggerBoundTime = props.GetIntProperty(PARAM_TRIGGERBONDTIME, 0);
                        }
                        catch (Exception ex)
                        {
                            // Fields assigned before the exception keep their new values, and the
                            // rest keep their old ones; UpdateUI below still runs and shows that
                            // mix.
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }

                        UpdateUI();
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected, which GetUIData treats as a missing selection.
        /// </summary>
        private int GetPrintMode()
        {
            TcpProtocolCIJ.PrintModeData mode = printModeComboBox.SelectedItem as TcpProtocolCIJ.PrintModeData;
            return mode != null ? mode.Mode : -1;
        }

        /// <summary>
        /// Matches by the Mode value rather than by position, for example mode 1 selects whichever
        /// item carries Mode 1; with no match it selects the first item and returns false, and with
        /// an empty list it changes nothing.
        /// </summary>
        private bool SetPrintMode(int mode)
        {
            for (int i = 0; i < printModeComboBox.Items.Count; i++)
            {
                TcpProtocolCIJ.PrintModeData item = printModeComboBox.Items[i] as TcpProtocolCIJ.PrintModeData;
                if (item.Mode == mode)
                {
                    printModeComboBox.SelectedItem = item;
                    return true;
                }
            }

            if (printModeComboBox.Items.Count > 0)
                printModeComboBox.SelectedIndex = 0;
            return false;
        }

        /// <summary>
        /// Initialize UI
        /// </summary>
        private void InitializeUI()
        {
            //PrintMode
            IList<TcpProtocolCIJ.PrintModeData> printModeList = TcpProtocolCIJ.GetPrintModeList();
            printModeComboBox.Items.Clear();
            for (int i = 0; i < printModeList.Count; i++)
            {
                printModeComboBox.Items.Add(printModeList[i]);
            }

            InitializeNumericUpDown(printDelayNumericUpDown, PrinterConfigurationHelper.CIJPrintDelayValues);
            InitializeNumericUpDown(printsPerTriggerNumericUpDown, PrinterConfigurationHelper.CIJPrintsPerTriggerValues);
            InitializeNumericUpDown(printIntervalNumericUpDown, PrinterConfigurationHelper.CIJPrintIntervalValues);
            InitializeNumericUpDown(triggerBoundTimeNumericUpDown, PrinterConfigurationHelper.CIJTriggerBoundTimeValues);
        }

        /// <summary>
        /// Each array holds the default at index 0, the minimum at index 1 and the maximum at index
        /// 2; Value is set last so that it is checked against the new range, since NumericUpDown
        /// rejects a value outside Minimum and Maximum.
        /// </summary>
        private void InitializeNumericUpDown(NumericUpDown upDownCtrl, int[] values)
        {
            upDownCtrl.Minimum = values[1];
            upDownCtrl.Maximum = values[2];
            upDownCtrl.Value = values[0];
        }

        /// <summary>
        /// Any exception while setting a control ends the update silently, leaving the remaining
        /// controls as they were.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                SetPrintMode(_printMode);

                if (_triggerMode == 0)
                    risingEdgeRadioButton.Checked = true;
                else
                    fallingEdgeRadioButton.Checked = true;

                GeneralUtility.SetNumericUpDownIntValue(printDelayNumericUpDown, _printDelay);

                // An out-of-range delay mode clears the selection instead of throwing, and
                // GetUIData later turns that empty selection back into 0.
                if (_delayMode >= 0 && _delayMode < delayMultiplierComboBox.Items.Count)
                    delayMultiplierComboBox.SelectedIndex = _delayMode;
                else
                    delayMultiplierComboBox.SelectedIndex = -1;

                GeneralUtility.SetNumericUpDownIntValue(printsPerTriggerNumericUpDown, _printsPerTrigger);
                GeneralUtility.SetNumericUpDownIntValue(printIntervalNumericUpDown, _printInterval);
                GeneralUtility.SetNumericUpDownIntValue(triggerBoundTimeNumericUpDown, _triggerBoundTime);

                // Called directly so that the interval controls follow the restored count even
                // when setting the value raises no ValueChanged.
                printsPerTriggerNumericUpDown_ValueChanged(this, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only print mode 1 enables prints per trigger, and in that mode the interval is enabled
        /// only for a count above 1; for example, mode 1 with a count of 3 enables both, while any
        /// other mode disables both.
        /// </summary>
        private void UpdateControlStatus()
        {
            int printMode = GetPrintMode();
            int printsPerTrigger = (int)printsPerTriggerNumericUpDown.Value;

            if (printMode == 1)
            {
                printsPerTriggerLabel.Enabled = true;
                printsPerTriggerNumericUpDown.Enabled = true;

                printIntervalLabel.Enabled = printsPerTrigger > 1;
                printIntervalNumericUpDown.Enabled = printsPerTrigger > 1;
            }
            else
            {
                printsPerTriggerLabel.Enabled = false;
                printsPerTriggerNumericUpDown.Enabled = false;

                printIntervalLabel.Enabled = false;
                printIntervalNumericUpDown.Enabled = false;
            }

            // Both trigger bound time controls follow the printer's feature flag, regardless of
            // the print mode.
            triggerBoundTimeLabel.Enabled = triggerBoundTimeNumericUpDown.Enabled = _printer.IsFeatureSupported(PrinterFeatureEnum.CIJ_Trigger_TriggerBondTime);
        }

        #endregion
    }
}
