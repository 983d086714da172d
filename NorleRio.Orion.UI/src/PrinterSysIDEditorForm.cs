/*
 * Edits a printer's list of SysIDs in a modal dialog with four text boxes. The caller passes the
 * list to SetData, and must do so before showing the form, because the Load handler fills the
 * boxes from it. EditDataUI then shows the dialog. OK reads all four boxes back into the list and
 * closes the dialog, and GetData returns that list afterwards. Cancel leaves the list as SetData
 * copied it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class PrinterSysIDEditorForm : OrionFormBase, IDataEditorUI
    {
        /// <summary>
        /// Used only for the window title, and set by EditDataUI when its first argument is a
        /// PrinterModel.
        /// </summary>
        private PrinterModel _printer = null;
        /// <summary>
        /// This is a private copy made by SetData, so the caller's own list is never modified.
        /// </summary>
        private List<string> _sysIDs = null;
        private TextBox[] _sysIDTextBoxes = null;

        public PrinterSysIDEditorForm()
        {
            InitializeComponent();
        }

        private void PrinterSysIDEditorForm_Load(object sender, EventArgs e)
        {
            SetUIData();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK only after a successful read, and otherwise stays open.
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private bool GetUIData(bool displayError)
        {
            Control errorControl = null;

            try
            {
                // The list is cleared before refilling, so it always ends up with exactly four
                // entries. For example, two IDs in with boxes 3 and 4 left untouched gives back
                // four entries, the last two empty.
                _sysIDs.Clear();
                for (int i = 0; i < _sysIDTextBoxes.Length; ++i)
                {
                    _sysIDs.Add(_sysIDTextBoxes[i].Text);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (ex.Message != null && ex.Message != string.Empty)
                    GeneralUtility.ShowError(this, ex.Message, null);
                if (errorControl != null && errorControl.Enabled)
                    errorControl.Focus();
                return false;
            }
        }

        private void SetUIData()
        {
            var id = _printer != null ? _printer.Id : string.Empty;
            // The title text from the resources is used as a format string, with the printer Id or
            // an empty string as its argument.
            this.Text = string.Format(this.Text, id);

            this.okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            this.cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            _sysIDTextBoxes = new TextBox[] { sysID1TextBox, sysID2TextBox, sysID3TextBox, sysID4TextBox };
            for (int i = 0; i < _sysIDTextBoxes.Length; ++i)
            {
                // Entries past the fourth are not shown and are dropped on OK. Boxes without a
                // matching entry are cleared.
                if (i < _sysIDs.Count)
                    _sysIDTextBoxes[i].Text = _sysIDs[i];
                else
                    _sysIDTextBoxes[i].Clear();
            }
        }

        /// <summary>
        /// Sets the data for this editor.
        /// </summary>
        /// <param name="data">The list of SysIDs.</param>
        public void SetData(object data)
        {
            var sysIDs = data as IList<string>;

            _sysIDs = new List<string>();
            _sysIDs.AddRange(sysIDs);
        }

        /// <summary>
        /// Gets the data for this editor.
        /// </summary>
        /// <returns>The list of SysIDs.</returns>
        public object GetData()
        {
            return _sysIDs;
        }

        /// <summary>
        /// Pops up the UI for adding data.
        /// </summary>
        /// <returns>True if data can successfully be added. False if otherwise.</returns>
        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            // Adding is not supported, so this returns false without showing anything.
            return false;
        }

        /// <summary>
        /// Pops up the UI for editing data.
        /// </summary>
        /// <returns>True if data can successfully be edited. False if otherwise.</returns>
        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            if (args.Length > 0 && args[0] is PrinterModel)
            {
                _printer = args[0] as PrinterModel;
            }

            // ShowDialog blocks until OK succeeds or Cancel or Esc closes the form.
            DialogResult result = this.ShowDialog(parent);
            this.Close();
            return result == DialogResult.OK;
        }
    }
}
