/*
 * A modal dialog that asks whether a data ID is matched as a whole or by a part given as a
 * one-based start position and a length. SetData takes a two-element int array (zero-based start,
 * length) before the dialog is shown. On Load, SetUIData fills the controls from those fields. OK
 * runs GetUIData to copy the choice back into the same fields, then closes with DialogResult.OK.
 * GetData turns the fields back into a zero-based array, and SelectDataUI shows the dialog and
 * reports whether OK ended it.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class DataIDMatchesForm : OrionFormBase, IDataSelectorUI
    {
        private int _startPosition = -1;
        private int _length = 0;

        public DataIDMatchesForm()
        {
            InitializeComponent();
        }

        private void DataIDMatchesForm_Load(object sender, EventArgs e)
        {
            SetUIData();
        }

        private void matchesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void SetUIData()
        {
            // If either value is out of range, the whole option is chosen instead; for example,
            // SetData({0, 5}) gives start 1 and length 5, which selects the part option.
            if (_startPosition >= 1 && _length > 0)
            {
                partDataIdRadioButton.Checked = true;

                startPositionNumericUpDown.Value = _startPosition;
                lengthNumericUpDown.Value = _length;
            }
            else
                wholeDataIdRadioButton.Checked = true;
        }

        private bool GetUIData(bool prompt)
        {
            Control c = null;

            try
            {
                // Choosing whole writes -1 to both fields, and SetUIData reads that as whole on a
                // later Load.
                if (wholeDataIdRadioButton.Checked)
                {
                    _startPosition = -1;
                    _length = -1;
                }
                else if(partDataIdRadioButton.Checked )
                {
                    _startPosition = (int)startPositionNumericUpDown.Value;
                    _length = (int)lengthNumericUpDown.Value;
                }

                return true;
            }
            catch(Exception ex)
            {
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                    GeneralUtility.ShowError(this, ex.Message, null);
                if (c != null && c.CanFocus)
                    c.Focus();
            }

            return false;
        }

        private void UpdateControlStatus()
        {
            // The spinners and their labels are enabled only while the part option is checked, and
            // every radio change runs this again.
            this.lengthNumericUpDown.Enabled = this.lengthLabel.Enabled = this.startPositionNumericUpDown.Enabled = this.startPosLabel.Enabled = this.partDataIdRadioButton.Checked;
        }

        #region IDataSelectorUI Members

        public void SetData(object data)
        {
            int[] matches = data as int[];
            // This turns the zero-based start into the one-based spinner value, so 0 becomes 1.
            _startPosition = matches[0] + 1;
            _length = matches[1];
        }

        public object GetData()
        {
            int[] matches = new int[2];
            // This turns the start back to zero-based: a spinner start of 3 with length 4 returns
            // {2, 4}.
            matches[0] = _startPosition - 1;
            matches[1] = _length;
            return matches;
        }

        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            DialogResult dr = this.ShowDialog(parent);
            this.Close();
            return dr == DialogResult.OK;
        }

        #endregion
    }
}
