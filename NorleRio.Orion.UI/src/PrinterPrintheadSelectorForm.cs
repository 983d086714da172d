/*
 * Lets the user tick which of a printer's printheads to add, and returns the ticked ones as a
 * list. SelectDataUI stores its arguments through SetData and shows the dialog modally. Load adds
 * one item per printhead in list order, so a list box index equals the matching index in
 * _printheads, and OK maps the checked indices back to printhead objects. GetData returns that
 * list, which holds printheads only after a successful OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Choose which printheads of a printer to add: SelectDataUI(parent, printer, printheads); GetData gives the checked printheads.
    /// </summary>
    public partial class PrinterPrintheadSelectorForm : OrionFormBase, IDataSelectorUI
    {
        private PrinterModel _printer = null;
        /// <summary>
        /// Must be non-null before Load, which iterates over it; item positions in the list box
        /// mirror its order.
        /// </summary>
        private List<PrintheadModel> _printheads = null;
        private List<PrintheadModel> _selectedPrintheads = new List<PrintheadModel>();

        public PrinterPrintheadSelectorForm()
        {
            InitializeComponent();
        }

        private void PrinterPrintheadSelectorForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            // A null printer leaves the label empty instead of failing.
            printerLabel.Text = (_printer != null) ? _printer.DisplayInfoName : string.Empty;

            printheadsCheckedListBox.Items.Clear();
            foreach (PrintheadModel printhead in _printheads)
            {
                // The item text numbers printheads from 1, so a printhead with Index 0 is shown as
                // 1.
                string text = ThisUtils.GetResourceString("PRINTERPRINTHEADSELECTOR_PRINTHEADITEM", printhead.Index + 1, printhead.Jets);
                // Every item starts ticked.
                printheadsCheckedListBox.Items.Add(text, true);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The list is rebuilt on each click, so earlier rejected attempts do not leave entries
            // behind.
            _selectedPrintheads = new List<PrintheadModel>();
            foreach (int index in printheadsCheckedListBox.CheckedIndices)
            {
                _selectedPrintheads.Add(_printheads[index]);
            }
            // At least one printhead must be ticked; otherwise the dialog stays open.
            if (_selectedPrintheads.Count == 0)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PRINTERPRINTHEADSELECTOR_ERROR_NOPRINTHEADSELECTED"), null);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        #region IDataSelectorUI

        public void SetData(object args)
        {
            object[] parmList = args as object[];
            _printer = parmList[0] as PrinterModel;
            _printheads = parmList[1] as List<PrintheadModel>;
        }

        public object GetData()
        {
            return _selectedPrintheads;
        }

        /// <summary>
        /// The params array is passed whole to SetData, so callers give the printer first and the
        /// printhead list second; the result is true only for OK.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            SetData(args);
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }

        #endregion
    }
}
