/*
 * Carries one license number between the caller and the dialog. SetData stores the number, turning
 * null into empty, and Load copies it into the text box. OK trims the typed text and, if anything
 * is left, stores it and closes with OK; GetData returns whatever is stored. Cancel leaves the
 * field untouched, so after a cancel GetData still returns what SetData gave.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Shows the license number that is going to be deactivated and lets the user correct it.
    /// </summary>
    public partial class LicenseNumberDeactivateConfirmForm : OrionFormBase
    {
        private string _licenseNumber = string.Empty;

        public LicenseNumberDeactivateConfirmForm()
        {
            InitializeComponent();
        }

        public void SetData(string licenseNumber)
        {
            _licenseNumber = licenseNumber ?? string.Empty;
        }

        public void GetData(out string licenseNumber)
        {
            licenseNumber = _licenseNumber;
        }

        private void LicenseNumberDeactivateConfirmForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            licenseNumberTextBox.Text = _licenseNumber;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string licenseNumber = licenseNumberTextBox.Text.Trim();
            // Whitespace-only input trims to empty, so the dialog stays open with focus on the box
            // and nothing is stored.
            if (string.IsNullOrEmpty(licenseNumber))
            {
                licenseNumberTextBox.Focus();
                return;
            }
            _licenseNumber = licenseNumber;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
