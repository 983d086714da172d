/*
 * Dialog that lets the user pick a printer operator mode (Persistent, On or Off) for one printer
 * or a list of printers. A caller sets the starting mode with SetData, then calls SelectDataUI,
 * which stores the printers, shows the form modally and reports whether OK was pressed. GetData
 * then returns the chosen mode. On load, InitializeUI and then SetUIData enable the radio buttons
 * from the printers' features and current state and check the button that matches the stored mode.
 * OK copies the checked button back into the mode field before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class SelectPrinterOperatorModeForm : Form, IDataSelectorUI
    {
        /// <summary>
        /// Stays Unknown until SetData is called. SetUIData treats Unknown, like any value other
        /// than Persistent or On, as Off.
        /// </summary>
        PrinterOperatorModeEnum _operatorMode = PrinterOperatorModeEnum.Unknown;
        IList<PrinterModel> _printerList = null;

        public SelectPrinterOperatorModeForm()
        {
            InitializeComponent();
        }

        private void PrinterSelectOperatorModeForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!GetUIData())
                return;
            // Setting DialogResult closes the modal dialog and makes ShowDialog in SelectDataUI
            // return OK. Cancel goes through the designer's CancelButton instead.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Persistent is offered when at least one printer supports SetPrinterOperatorMode. The On
        /// default set here is replaced by SetUIData, which runs right after.
        /// </summary>
        private void InitializeUI()
        {
            bool persistSupported = false;
            foreach (PrinterModel printerModel in _printerList)
            {
                if (printerModel.IsFeatureSupported(PrinterFeatureEnum.SetPrinterOperatorMode))
                {
                    persistSupported = true;
                    break;
                }
            }
            persistRadioButton.Enabled = persistSupported;
            persistLabel.Enabled = persistSupported;

            onRadioButton.Checked = true;

            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
        }

        private void SetUIData()
        {
            bool persistSupported = false;
            foreach (PrinterModel printerModel in _printerList)
            {
                if (printerModel.IsFeatureSupported(PrinterFeatureEnum.SetPrinterOperatorMode))
                {
                    persistSupported = true;
                    break;
                }
            }

            // With exactly one printer, the mode it is in now is disabled. For example, a printer
            // reporting On leaves only Persistent (if supported) and Off enabled. With several
            // printers, On and Off stay enabled and Persistent depends only on feature support.
            if (_printerList.Count == 1)
            {
                PrinterOperatorModeEnum printerOperatorMode = _printerList[0].PrinterConnection.StatusData.PrinterOperatorMode;
                persistRadioButton.Enabled = persistSupported && printerOperatorMode != PrinterOperatorModeEnum.Persistent;
                onRadioButton.Enabled = printerOperatorMode != PrinterOperatorModeEnum.On;
                offRadioButton.Enabled = printerOperatorMode != PrinterOperatorModeEnum.Off;
            }
            else
            {
                persistRadioButton.Enabled = persistSupported;
                onRadioButton.Enabled = true;
                offRadioButton.Enabled = true;
            }

            persistLabel.Enabled = persistRadioButton.Enabled;
            onLabel.Enabled = onRadioButton.Enabled;
            offLabel.Enabled = offRadioButton.Enabled;

            if (_operatorMode == PrinterOperatorModeEnum.Persistent)
                persistRadioButton.Checked = true;
            else if (_operatorMode == PrinterOperatorModeEnum.On)
                onRadioButton.Checked = true;
            else
                offRadioButton.Checked = true;
        }

        private bool GetUIData()
        {
            if (persistRadioButton.Checked == true)
                _operatorMode = PrinterOperatorModeEnum.Persistent;
            else if (onRadioButton.Checked == true)
                _operatorMode = PrinterOperatorModeEnum.On;
            else
                _operatorMode = PrinterOperatorModeEnum.Off;

            return true;
        }

        #region IDataSelectorUI Members

        public void SetData(object data)
        {
            // Unboxes the caller's value, so data must be a PrinterOperatorModeEnum. Call this
            // before SelectDataUI so the dialog opens with that mode checked.
            _operatorMode = (PrinterOperatorModeEnum)data;
        }

        public object GetData()
        {
            return _operatorMode;
        }

        /// <summary>
        /// args[0] is either a single PrinterModel, which is wrapped in a one-item list, or an
        /// IList&lt;PrinterModel&gt;. It must be stored before ShowDialog because the Load handler
        /// reads _printerList.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            if (args[0] is PrinterModel)
            {
                _printerList = new List<PrinterModel>();
                _printerList.Add(args[0] as PrinterModel);
            }
            else
            {
                _printerList = args[0] as IList<PrinterModel>;
            }

            DialogResult dialogResult = this.ShowDialog(parent);

            this.Close();
            return (dialogResult == DialogResult.OK);
        }

        #endregion
    }
}
