/*
 * Lets the operator read and change a CIJ printer's character width, character height and print
 * dot matrix (raster mode) from a settings panel. On load the form fills the raster-mode list and
 * the numeric limits, then shows the values held in its private fields. PrepareRetrieveDataJobList
 * queues a job whose completion handler parses the printer's reply into those fields and refreshes
 * the controls. GetUIData copies the controls back into the fields, and PrepareApplyDataJobList
 * sends whatever the fields hold as one parameter string. The width is kept zero-based in the
 * field and one-based in the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using C1.Win.C1Gauge;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_CIJCharWidthHeight : PrinterSettingPanelBaseForm
    {
        #region variables
        private const string PARAM_CHARWIDTH = "CharWidth";
        private const string PARAM_CHARHEIGHT = "CharHeight";
        private const string PARAM_PRINTDOTMATRIX = "PrintDotMatrix";

        /// <summary>
        /// Stored zero-based: UpdateUI shows it plus one and GetUIData subtracts one, so a field
        /// value of 0 appears as 1.
        /// </summary>
        private int _charWidth = 0;
        private int _charHeight = 0;
        private int _printDotMatrix = 0;
        /// <summary>
        /// Runs parallel to the combo box items: combo index i stands for _rasterModes[i], and both
        /// are filled together in InitializeUI.
        /// </summary>
        private List<MessageModel.PrinterData.RasterModeEnum> _rasterModes = new List<MessageModel.PrinterData.RasterModeEnum>();
        #endregion

        #region constructor/destructor
        public PrinterSetting_CIJCharWidthHeight()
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
        #endregion

        #region Events Handler
        private void PrinterSetting_CIJCharWidthHeight_Load(object sender, EventArgs e)
        {
            // InitializeUI must come first, because UpdateUI looks the mode up in _rasterModes and
            // would find nothing in an empty list.
            InitializeUI();
            UpdateUI();
        }

        private void resetCharWidthButton_Click(object sender, EventArgs e)
        {
            // A shown width of 1 is stored as 0 by GetUIData.
            charWidthNumericUpDown.Value = 1;
        }

        private void resetCharHeightButton_Click(object sender, EventArgs e)
        {
            // The NumericUpDown Value setter throws if 100 lies outside the range set from
            // CIJCharHeightValues.
            charHeightNumericUpDown.Value = 100;
        }
        #endregion

        #region PrinterSettingPanelBaseForm callback functions implementation
        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();
            // The read job takes no command string; the attached handler is what moves its output
            // into the fields.
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.GetCharWidthHeight, null,null);
            job.JobCompletedEvent += GetPrintParamsJob_JobCompletedEvent;
            jobList.Add(job);
            return jobList;
        }

        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();
            PropertyList paramList = new PropertyList();
            // These keys are the same ones the completion handler reads back from the printer's
            // reply.
            paramList.SetProperty(PARAM_CHARWIDTH, _charWidth);
            paramList.SetProperty(PARAM_CHARHEIGHT, _charHeight);
            paramList.SetProperty(PARAM_PRINTDOTMATRIX, _printDotMatrix);

            string cmd = TcpProtocolBase.GenerateParamsString(paramList);
            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.SetCharWidthHeight, cmd, null);
            jobList.Add(job);
            return jobList;
        }

        public override bool GetUIData(bool prompt)
        {
            Control firstErrorCtrl = null;
            try
            {
                // Undoes the display shift, e.g. a shown 3 becomes 2.
                _charWidth = (int)charWidthNumericUpDown.Value - 1;
                _charHeight = (int)charHeightNumericUpDown.Value;
                // With nothing selected the mode is sent as -1.
                _printDotMatrix = (printDotMatrixComboBox.SelectedIndex >= 0) ? (int)_rasterModes[printDotMatrixComboBox.SelectedIndex] : -1;
            }
            catch (Exception e)
            {
                if ((firstErrorCtrl != null) && firstErrorCtrl.CanFocus)
                {
                    firstErrorCtrl.Focus();
                }
                if (prompt && !string.IsNullOrEmpty(e.Message))
                {
                    GeneralUtility.ShowError(this, e.Message);
                }
                return true;
            }
            return true;
        }
        #endregion

        #region Printer Job Events Handler
        private void GetPrintParamsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The job may complete on another thread; Invoke re-runs the handler on the UI
                // thread because it updates controls.
                this.Invoke(new EventHandler(GetPrintParamsJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterJob job = (sender as PrinterJob);
                if (job != null)
                {
                    // Detaches first so this form keeps no handler on the finished job.
                    job.JobCompletedEvent -= GetPrintParamsJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            PropertyList paramList = TcpProtocolBase.ParseParamsString(job.Output as string);
                            // Missing keys fall back to defaults: width 300 (shown as 301), height
                            // 0, mode -1, which leaves the combo box empty.
                            _charWidth = paramList.GetIntProperty(PARAM_CHARWIDTH, 300);
                            _charHeight = paramList.GetIntProperty( PARAM_CHARHEIGHT,0);
                            _printDotMatrix = paramList.GetIntProperty( PARAM_PRINTDOTMATRIX,-1);
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}",ex.Message, job.Output));
                        }
                        // Runs even after a parse error, so the controls show whatever fields were
                        // set before the failure.
                        UpdateUI();
                    }
                }
            }
        }
        #endregion

        #region Private Functions
        private void InitializeUI()
        {
            printDotMatrixComboBox.Items.Clear();
            _rasterModes.Clear();
            Array values = Enum.GetValues(typeof(MessageModel.PrinterData.RasterModeEnum));
            // Sorting orders the list by the enum's numeric values; None is never offered and
            // CIJ_9x7C only when the host setting allows it.
            Array.Sort(values);
            foreach (MessageModel.PrinterData.RasterModeEnum v in values)
            {
                if (v == MessageModel.PrinterData.RasterModeEnum.None)
                {
                    continue;
                }
                if ((v == MessageModel.PrinterData.RasterModeEnum.CIJ_9x7C) && !Host.Settings.AllowRasterMode9x7C)
                {
                    continue;
                }
                string s = MessageModel.PrinterData.GetRasterModeDispayString(v);
                printDotMatrixComboBox.Items.Add(s);
                _rasterModes.Add(v);
            }

            InitializeNumericUpDown(charWidthNumericUpDown, PrinterConfigurationHelper.CIJCharWidthValues);
            InitializeNumericUpDown(charHeightNumericUpDown, PrinterConfigurationHelper.CIJCharHeightValues);
        }

        private void InitializeNumericUpDown(NumericUpDown upDownCtrl,int[] values)
        {
            // The array holds the start value at index 0, the minimum at 1 and the maximum at 2;
            // the limits are set before Value so it lands inside them.
            upDownCtrl.Minimum = values[1];
            upDownCtrl.Maximum = values[2];
            upDownCtrl.Value = values[0];
        }

        private void UpdateUI()
        {
            GeneralUtility.SetNumericUpDownIntValue(charWidthNumericUpDown, _charWidth+1);
            GeneralUtility.SetNumericUpDownIntValue(charHeightNumericUpDown, _charHeight);
            // The raster mode value is looked up among the modes listed in InitializeUI; a value
            // that is not listed leaves nothing selected.
            int modeIndex = _rasterModes.IndexOf((MessageModel.PrinterData.RasterModeEnum)_printDotMatrix);
            if (modeIndex >= 0)
                printDotMatrixComboBox.SelectedIndex = modeIndex;
            else
                printDotMatrixComboBox.SelectedIndex = -1;
        }
        #endregion
    }
}
