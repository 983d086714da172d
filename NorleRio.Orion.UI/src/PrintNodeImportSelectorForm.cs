/*
 * Shows a modal dialog in which the user picks print nodes to import and sets two options,
 * clearing first and importing only referenced printers. A caller may preset state with SetData,
 * then calls SelectDataUI with the node list and a PrinterManager, which shows the dialog. On load
 * the tree is filled from that list and checked from the stored ids. Pressing OK copies the
 * checked ids and option states back into the fields, and GetData returns them in the same
 * positions SetData reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class PrintNodeImportSelectorForm : OrionFormBase , IDataSelectorUI
    {
        /// <summary>
        /// Ids of the checked nodes, preset by SetData or SelectDataUI and rebuilt by GetUIData on
        /// OK.
        /// </summary>
        private List<string> _printNodeIds = new List<string>();
        private bool _clearFirst = false;
        private bool _referencedPrintersOnly = true;

        /// <summary>
        /// Set by SelectDataUI and read on Load, so it must be assigned before the dialog is shown.
        /// </summary>
        private List<PrintNodeModel> _printNodeList;
        private PrinterManager _printerManager;

        public PrintNodeImportSelectorForm()
        {
            InitializeComponent();
        }

        private void PrintNodeImportSelectorForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
        }

        private void printNodeTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Reacts only to user clicks; the programmatic checks in SetUIData happen while the
            // tree is unfocused, and SetUIData refreshes the button itself.
            if (printNodeTreeView.Focused)
                UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Setting None keeps the modal dialog open when validation fails; only a successful
            // GetUIData closes it with OK.
            this.DialogResult = DialogResult.None;

            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeUI()
        {
            // SetUIData reads each node's Tag, which LoadPrintNodes assigns, so this order is
            // needed.
            LoadPrintNodes();

            SetUIData();
        }

        private void LoadPrintNodes()
        {
            printNodeTreeView.Nodes.Clear();

            TreeNode item;
            foreach (PrintNodeModel printNode in _printNodeList)
            {
                item = printNodeTreeView.Nodes.Add(printNode.Name);
                item.Tag = printNode;
            }

            printNodeTreeView.ExpandAll();
        }

        private void UpdateControlStatus()
        {
            int count = 0;
            foreach (TreeNode item in printNodeTreeView.Nodes)
            {
                if (item.Checked)
                    count++;
            }

            // For example, with 0 of 3 nodes checked OK is disabled.
            okButton.Enabled = count > 0;
        }

        private void SetUIData()
        {
            PrintNodeModel printNode;
            foreach (TreeNode item in printNodeTreeView.Nodes)
            {
                printNode = item.Tag as PrintNodeModel;
                item.Checked = _printNodeIds.IndexOf(printNode.Id) >= 0;
            }

            clearCheckBox.Checked = _clearFirst;
            printerCheckBox.Checked = _referencedPrintersOnly;

            UpdateControlStatus();
        }

        private bool GetUIData(bool promptError)
        {
            bool done = false;

            Control errorControl = null;
            try
            {
                // Rebuilt from scratch so nodes the user unchecked drop out.
                _printNodeIds.Clear();

                PrintNodeModel printNode;
                foreach (TreeNode item in printNodeTreeView.Nodes)
                {
                    if (item.Checked)
                    {
                        printNode = item.Tag as PrintNodeModel;
                        _printNodeIds.Add(printNode.Id);
                    }
                }

                if (_printNodeIds.Count == 0)
                {
                    errorControl = printNodeTreeView;
                    // Routes the empty selection to the catch, which shows the message and focuses
                    // the tree; the option fields then keep their old values.
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEIMPORT_ERROR_NOPRINTNODESELECTED"));
                }

                _clearFirst = clearCheckBox.Checked;
                _referencedPrintersOnly = printerCheckBox.Checked;

                done = true;
            }
            catch (Exception error)
            {
                if (promptError && error.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, error.Message, null);
                }

                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }
            }

            return done;
        }

        #region IDataSelector Memebers

        public void SetData(object data)
        {
            object[] dataArg = data as Object[];
            if (dataArg != null && dataArg.Length > 0)
            {
                // Positions are fixed: 0 is the clear flag, 1 the referenced-printers flag, 2 the
                // id list; missing flags default to false and true, while a missing list leaves
                // the current ids.
                _clearFirst = (bool)dataArg[0];
            }
            else
            {
                _clearFirst = false;
            }


            if (dataArg != null && dataArg.Length > 1)
            {
                _referencedPrintersOnly = (bool)dataArg[1];
            }
            else
            {
                _referencedPrintersOnly = true;
            }

            if (dataArg != null && dataArg.Length > 2)
            {
                // The ids are copied, so the caller's list is not shared with the dialog.
                List<string> ids = new List<string>(dataArg[2] as List<string>);
                _printNodeIds.Clear();
                _printNodeIds.AddRange(ids);
            }
        }


        public object GetData()
        {
            // Holds the live id list itself, not a copy.
            return new object[]{
             _clearFirst ,
             _referencedPrintersOnly,
             _printNodeIds
            };
        }

        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            _printNodeList = args[0] as List<PrintNodeModel>;
            _printerManager = args[1] as PrinterManager;

            // With no preset ids, every node starts checked.
            if (_printNodeIds.Count == 0)
            {
                foreach (PrintNodeModel printNode in _printNodeList)
                {
                    _printNodeIds.Add(printNode.Id);
                }
            }


            DialogResult rc = this.ShowDialog(parent);
            this.Close();

            // True only when OK passed validation; the Cancel button or Escape yields Cancel.
            return rc == DialogResult.OK;
        }

        #endregion

    }
}
