/*
 * Lets the user pick a print node. SetData takes a title, a description and an id to leave out.
 * Load lists every node of Host.PrintNodeManagerInstance except that id, showing its name with its
 * id as the value, and selects the first entry. OK or a double-click stores the selected id for
 * GetData; with nothing selected it shows an error and stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Choose a print node: SetData(new object[] { title, description, id of the print node to leave out }); GetData gives the chosen id.
    /// </summary>
    public partial class PrintNodeSelectorForm : OrionFormBase, IDataSelectorUI
    {
        private string _title = null;
        private string _description = null;
        private string _excludedPrintNodeId = null;
        private string _selectedPrintNodeId = null;

        public PrintNodeSelectorForm()
        {
            InitializeComponent();
        }

        private void PrintNodeSelectorForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            // A null or empty title keeps the designer caption.
            if (!string.IsNullOrEmpty(_title)) Text = _title;
            descriptionLabel.Text = _description;

            printNodesListBox.Items.Clear();
            foreach (PrintNodeModel printNode in Host.PrintNodeManagerInstance.PrintNodes)
            {
                // With a null excluded id, as before any SetData call, every node with a non-null
                // id is listed.
                if (printNode.Id != _excludedPrintNodeId)
                    printNodesListBox.Items.Add(new StringValueComboBoxItem(printNode.Name, printNode.Id));
            }
            if (printNodesListBox.Items.Count > 0)
                printNodesListBox.SelectedIndex = 0;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            StringValueComboBoxItem item = printNodesListBox.SelectedItem as StringValueComboBoxItem;
            if (item == null)
            {
                // This is reached when the list is empty, e.g. the only node was the excluded one;
                // the description text serves as the error message.
                GeneralUtility.ShowError(this, descriptionLabel.Text, null);
                return;
            }
            _selectedPrintNodeId = item.Value as string;
            DialogResult = DialogResult.OK;
            Close();
        }

        #region IDataSelectorUI

        public void SetData(object args)
        {
            // args must be an object[] with at least three entries; entries that are not strings
            // become null.
            object[] parmList = args as object[];
            _title = parmList[0] as string;
            _description = parmList[1] as string;
            _excludedPrintNodeId = parmList[2] as string;
        }

        public object GetData()
        {
            return _selectedPrintNodeId;
        }

        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // The params array is passed whole as SetData's object[], so args[0..2] are the title,
            // description and excluded id; with no args the earlier SetData values stay.
            if (args != null && args.Length > 0)
                SetData(args);
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }

        #endregion
    }
}
