/*
 * Lets the user set a printhead's vertical space, either to the value stored in the printer's
 * configuration or to a typed value. SetData must run before the dialog is shown, because the Load
 * and Shown handlers read the printhead data and the values it stores. Load sets the spinner's
 * range from the printhead type, Shown picks the radio button, and the radio handlers enable the
 * matching controls. Retrieve runs a printer job whose completion handler updates and saves the
 * printer value. OK copies the chosen value into _verticalSpace, and GetData returns it to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.MessageModel;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Message vertical space form.
    /// </summary>
    public partial class MessageVerticalSpaceForm : OrionFormBase, IDataEditorUI
    {
        /// <summary>
        /// Printhead data of this message vertical space.
        /// </summary>
        private PrintheadData _printheadData = null;

        /// <summary>
        /// Printer value of this message vertical space.
        /// </summary>
        private int _printerValue = 0;

        /// <summary>
        /// Vertical space of this message vertical space.
        /// </summary>
        private int _verticalSpace = 0;

        #region Constructors

        public MessageVerticalSpaceForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// InitializeUI dereferences _printheadData, so SetData must already have been called.
        /// </summary>
        private void MessageVerticalSpaceForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
        }

        /// <summary>
        /// Runs after Load, so the spinner's range is already set before the value and radio choice
        /// are applied.
        /// </summary>
        private void MessageVerticalSpaceForm_Shown(object sender, EventArgs e)
        {
            SetUIData();
        }

        /// <summary>
        /// Both radio handlers run the same update, since switching the choice raises
        /// CheckedChanged on both buttons.
        /// </summary>
        private void usePrinterSettingRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void inputValueRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Queues a single job on the printer connection panel, using the printer Id as the
        /// indicator id and the button caption as its label. The result arrives later through the
        /// job's completion event, not in this method.
        /// </summary>
        private void retrieveButton_Click(object sender, EventArgs e)
        {
            PrinterJob getVerticalSpaceJob = new PrinterJob(PrinterJobTypeEnum.GetVerticalSpace);
            getVerticalSpaceJob.JobCompletedEvent += new EventHandler(getVerticalSpaceJob_JobCompletedEvent);

            IList<PrinterJob> jobs = new List<PrinterJob>();
            jobs.Add(getVerticalSpaceJob);

            PrinterModel editPrinter = _printheadData.PrinterData.Printer;
            string executingIndicatorId = editPrinter.Id;
            string executingIndicatorText = retrieveButton.Text;

            Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobs(this, editPrinter, executingIndicatorId, executingIndicatorText, jobs);
        }

        private void getVerticalSpaceJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // The completion event may be raised off the UI thread, so the handler re-posts itself
            // with the same sender and args and does its work on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(getVerticalSpaceJob_JobCompletedEvent), sender, e);
            }
            else
            {
                PrinterJob getVerticalSpaceJob = sender as PrinterJob;
                // Removing a new delegate for the same target and method detaches the one added in
                // retrieveButton_Click.
                getVerticalSpaceJob.JobCompletedEvent -= new EventHandler(getVerticalSpaceJob_JobCompletedEvent);

                // If the job failed or the command reported failure, nothing is shown and
                // _printerValue keeps its old value.
                if (getVerticalSpaceJob.Succeeded && getVerticalSpaceJob.IsCommandResultSuccess)
                {
                    _printerValue = (int)getVerticalSpaceJob.Output;
                    printerValueTextBox.Text = _printerValue.ToString();

                    //Save new Line Spaceing for Printer Setting File
                    PrinterModel printer = _printheadData.PrinterData.Printer;
                    string printerSettingFile = printer.GetConfigurationFile();
                    // Writes the retrieved value for this printhead index to the printer's
                    // configuration file, so later SetData calls read it back.
                    printer.Configuration.setVerticalSpace(_printheadData.PrintheadIndex, _printerValue, printerSettingFile);

                    string operatonOKText = ThisUtils.GetResourceString
                        ("VERTICALSPACE_INFO_RETRIEVEOK",
                         _printerValue,
                         _printheadData.PrinterData.Printer.Id);
                    GeneralUtility.ShowInformation(this, operatonOKText);
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // When GetUIData fails, the dialog stays open and DialogResult is not set.
            if (GetUIData(true))
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes UI.
        /// </summary>
        private void InitializeUI()
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            // The form's current title serves as a format string, and the printhead info text is
            // inserted at its placeholder.
            Text = string.Format(Text, ThisUtils.GetResourceString
                ("GLOBAL_PRINTHEADINFO", _printheadData.PrinterData.Printer.Id,
                _printheadData.PrintheadIndex));
            printerValueTextBox.Text = _printerValue.ToString();

            PrintheadTypeModel printheadType = _printheadData.Printhead.GetPrintheadType();
            // The range is symmetric and replaces the designer's ±20, e.g. a max of 16 gives -16
            // to 16.
            int verticalSpaceMax = printheadType.GetOverlayDisplay(_printheadData.PrintheadIndex);
            verticalSpaceNumericUpDown.Maximum = verticalSpaceMax;
            verticalSpaceNumericUpDown.Minimum = -verticalSpaceMax;
            GeneralUtility.SetNumericUpDownIntValue(verticalSpaceNumericUpDown, _verticalSpace);
        }

        /// <summary>
        /// Gets data from UI.
        /// </summary>
        /// <param name="displayError">Is display error message.</param>
        /// <returns>UI data is valid or not.</returns>
        private bool GetUIData(bool displayError)
        {
            Control errorControl = null;
            try
            {
                // With the printer setting chosen, the spinner value is ignored and the printer
                // value is used instead.
                if (usePrinterSettingRadioButton.Checked)
                    _verticalSpace = _printerValue;
                else _verticalSpace = (int)verticalSpaceNumericUpDown.Value;
                return true;
            }
            catch (Exception ex)
            {
                if (displayError)
                    GeneralUtility.ShowError(this, ex.Message);

                if (errorControl != null)
                    errorControl.Focus();

                return false;
            }
        }

        /// <summary>
        /// Sets data to UI.
        /// </summary>
        private void SetUIData()
        {
            GeneralUtility.SetNumericUpDownIntValue(verticalSpaceNumericUpDown, _verticalSpace);

            // The printer setting is preselected only when the stored value equals the printer's
            // value, e.g. both are 3; otherwise the typed-value option is selected.
            if (_verticalSpace == _printerValue)
                usePrinterSettingRadioButton.Checked = true;
            else inputValueRadioButton.Checked = true;

            UpdateControlStatus();

            if (inputValueRadioButton.Checked)
            {
                // Selecting the whole text makes the first keystroke replace the current number.
                verticalSpaceNumericUpDown.Select(0, verticalSpaceNumericUpDown.Text.Length);
                verticalSpaceNumericUpDown.Focus();
            }
        }

        /// <summary>
        /// Updates control statues.
        /// </summary>
        private void UpdateControlStatus()
        {
            // The printer value box and the Retrieve button follow the printer-setting option,
            // while the spinner follows the typed-value option.
            printerValueTextBox.Enabled = retrieveButton.Enabled = usePrinterSettingRadioButton.Checked;
            verticalSpaceNumericUpDown.Enabled = inputValueRadioButton.Checked;
        }

        #endregion

        #region IDataEditorUI Members

        /// <summary>
        /// Sets data to data editor UI.
        /// </summary>
        /// <param name="data">Data to set.</param>
        public void SetData(object data)
        {
            // Expects a PrintheadData. The printer value comes from the configuration for this
            // printhead's index, and the current value comes from the printhead data.
            _printheadData = data as PrintheadData;
            _printerValue = _printheadData.PrinterData.Printer.Configuration.VerticalSpace(_printheadData.PrintheadIndex);
            _verticalSpace = _printheadData.VerticalSpace;
        }

        /// <summary>
        /// Gets data from data editor UI.
        /// </summary>
        /// <returns>Data.</returns>
        public object GetData()
        {
            // Element 0 is the chosen vertical space as an int, and element 1 is true when the
            // printer setting was chosen.
            return new object[] { _verticalSpace, usePrinterSettingRadioButton.Checked };
        }

        /// <summary>
        /// Add data from UI.
        /// </summary>
        /// <param name="parent">Window that owns this message vertical space form.</param>
        /// <param name="args">Args when show message vertical space form.</param>
        /// <returns>Is add data OK.</returns>
        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            // Adding is not offered by this form, so this always reports false.
            return false;
        }

        /// <summary>
        /// Edit data from UI.
        /// </summary>
        /// <param name="parent">Window that owns this message vertical space form.</param>
        /// <param name="args">Args when show message vertical space form.</param>
        /// <returns>Is edit data OK.</returns>
        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            // ShowDialog blocks until the form closes; only the OK path sets DialogResult.OK,
            // while Cancel and the close box do not.
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }

        #endregion
    }
}
