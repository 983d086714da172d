/*
 * Lets the user set the "do not show" flag that Host.Settings keeps for each option dialog, with
 * one check box per flag whose Tag is the settings key. Load sets the button texts and tags,
 * gathers the check boxes, then SetUIData copies each stored flag into its box. OK writes every
 * box back through GetUIData and closes only if that succeeds, while Cancel closes through its
 * DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using NorleRio.Orion.Model;

namespace NorleRio.Orion
{
    /// <summary>
    /// This class defines the Show/Hide Options form
    /// </summary>
    public partial class ShowHideOptionsForm : OrionFormBase
    {
        private List<CheckBox> _checkBoxList = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ShowHideOptionsForm()
        {
            InitializeComponent();
        }

        private void ShowHideOptionsForm_Load(object sender, EventArgs e)
        {
            this.okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            this.cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            // Tags must be set before SetUIData and GetUIData run, since both call Tag.ToString();
            // a new check box needs its key assigned here.
            this.pdfImportOptionsCheckBox.Tag = "PDFImportOptionsForm";
            this.inkUsageMaxSpeedAlertCheckBox.Tag = "MaxSpeedAlert";

            _checkBoxList = new List<CheckBox>();
            // Only direct children of the form are scanned, so a check box placed inside a panel
            // or group box would not be collected.
            foreach (Control control in this.Controls)
            {
                if (control is CheckBox)
                {
                    _checkBoxList.Add(control as CheckBox);
                }
            }

            this.SetUIData();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (this.GetUIData(true))
            {
                this.Close();
            }
        }

        private bool GetUIData(bool promptError)
        {
            Control control = null;
            // The previous pause state is restored in finally, whether writing succeeds or throws.
            bool tempPauseStatus = Host.Settings.PauseChangeNotification;
            try
            {
                Host.Settings.PauseChangeNotification = true;

                foreach (CheckBox checkBox in _checkBoxList)
                {
                    Host.Settings.SetDonotShowOptionDlg(checkBox.Tag.ToString(), checkBox.Checked);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (control != null && control.CanFocus)
                {
                    control.Focus();
                }

                // On failure the error is shown only if requested and non-empty, and returning
                // false keeps the dialog open.
                if (promptError && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
            }
            finally
            {
                Host.Settings.PauseChangeNotification = tempPauseStatus;
            }

            return false;
        }

        private void SetUIData()
        {
            foreach (CheckBox checkBox in _checkBoxList)
            {
                checkBox.Checked = Host.Settings.GetDonotShowOptionDlg(checkBox.Tag.ToString());
            }
        }
    }
}
