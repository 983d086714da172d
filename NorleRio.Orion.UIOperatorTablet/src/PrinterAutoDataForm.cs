/*
 * Dialog that edits the auto data text, print quantity and clear-queue flag. It loads them from
 * Host.Settings on Load and writes them back when OK is accepted. The fields hold the last loaded
 * or accepted values, and GetData turns them into a single string for the caller once the dialog
 * has closed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterAutoDataForm : OrionFormBase
    {
        private string _autoData = null;
        private bool _clearADQ = false;
        private int _printQTY = 0;

        #region Constructor

        public PrinterAutoDataForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Builds the outgoing string from the fields: one trailing ^ is dropped, a ~ is added if
        /// missing, then ^ is appended when the quantity is 0 or else the quantity itself. For
        /// example "ABC^" with quantity 5 gives "ABC~5", and "ABC~" with quantity 0 gives "ABC~^".
        /// </summary>
        public string GetData(out bool clearADQ)
        {
            clearADQ = _clearADQ;

            StringBuilder sb = new StringBuilder(_autoData);
            if (_autoData.EndsWith("^"))
                sb.Remove(sb.Length - 1, 1);
            if (!sb.ToString().EndsWith("~"))
                sb.Append("~");
            if (_printQTY == 0)
                sb.Append("^");
            else
                sb.Append(_printQTY.ToString());

            return sb.ToString();
        }
        #endregion

        #region Private Handlers

        private void PrinterAutoDataForm_Load(object sender, EventArgs e)
        {
            _autoData = Host.Settings.OpModePrintersMonitorAutoData;
            _clearADQ = Host.Settings.OpModePrintersMonitorClearADQ;
            _printQTY = Host.Settings.OpModePrintersMonitorPrintQTY;

            SetUIData();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Settings are written and the dialog closed only when the text box is non-empty;
            // otherwise the dialog stays open with OK disabled.
            if (GetUIData(true))
            {
                Host.Settings.OpModePrintersMonitorAutoData = _autoData;
                Host.Settings.OpModePrintersMonitorClearADQ = _clearADQ;
                Host.Settings.OpModePrintersMonitorPrintQTY = _printQTY;

                this.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void inputTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        #endregion

        #region Private Helpers

        private void SetUIData()
        {
            this.inputTextBox.Text = _autoData;
            GeneralUtility.SetNumericUpDownIntValue(this.printQtyNumericUpDown, _printQTY);
            this.clearADQCheckBox.Checked = _clearADQ;
        }

        private bool GetUIData(bool prompt)
        {
            _autoData = this.inputTextBox.Text;
            if (string.IsNullOrEmpty(_autoData))
            {
                UpdateControlStatus();
                return false;
            }

            _clearADQ = this.clearADQCheckBox.Checked;
            _printQTY = (int)this.printQtyNumericUpDown.Value;

            return true;
        }

        private void UpdateControlStatus()
        {
            // Keeps OK disabled while the text is empty, matching the check in GetUIData.
            okButton.Enabled = !string.IsNullOrEmpty(inputTextBox.Text);
        }

        #endregion
     }
}
