/*
 * Lets the user view and enter registration details and register the application. On load it fills
 * the installation ID, registered user and license key from the shared license helper. OK
 * validates the name and key, registers them, saves the license data and closes only when all of
 * this succeeds. The copy button places all three values on the clipboard.
 */
using NorleRio.PrintMonitor.Model;
using NorleRio.Orion.Utility;
using System;
using System.Windows.Forms;

namespace NorleRio.PrintMonitor
{
    public partial class RegisterForm : Form
    {
        private LicenseHelper _licenseHelper;

        public RegisterForm()
        {
            InitializeComponent();
        }

        private void RegisterForm_Load(object sender, EventArgs e)
        {
            _licenseHelper = LicenseHelper.GetInstance();
            installationIDTextBox.Text = _licenseHelper.InstallationId;
            userNameTextBox.Text = _licenseHelper.RegisteredUser;
            licenseKeyTextBox.Text = _licenseHelper.LicenseKey;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Resetting the result keeps the dialog open unless validation below succeeds.
            DialogResult = System.Windows.Forms.DialogResult.None;
            if (GetUIData(true))
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Checks run in order: user name present, key present, registration accepted, license data
        /// saved; the first failure throws and the catch focuses the control named for it.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            Control controlToFocus = null;
            try
            {
                String userName = userNameTextBox.Text.Trim();
                String licenseKey = licenseKeyTextBox.Text.Trim();
                if (String.IsNullOrEmpty(userName))
                {
                    controlToFocus = userNameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("REGISTER_ERROR_NOUSERNAME"));
                }
                if (String.IsNullOrEmpty(licenseKey))
                {
                    controlToFocus = licenseKeyTextBox;
                    throw new Exception(ThisUtils.GetResourceString("REGISTER_ERROR_BLANKLICENSEKEY"));
                }
                if (!LicenseHelper.GetInstance().Register(userName, licenseKey))
                {
                    controlToFocus = licenseKeyTextBox;
                    throw new Exception(ThisUtils.GetResourceString("REGISTER_ERROR_INVALIDLICENSEKEY"));
                }
                if (!Host.SaveLicenseData())
                {
                    // A save failure has no control to blame, so focus stays where it is.
                    controlToFocus = null;
                    throw new Exception(ThisUtils.GetResourceString("REGISTER_ERROR_SAVELICENSEDATAFAIL"));
                }
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("REGISTER_INFO_REGISTERSUCCESS"));
                return true;
            }
            catch (Exception ex)
            {
                if (controlToFocus != null && controlToFocus.CanFocus)
                {
                    controlToFocus.Focus();
                }
                // With prompt false, failures return false without showing a message.
                if (prompt && !String.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
            return false;
        }

        private void copyButton_Click(object sender, EventArgs e)
        {
            String format = "Installation ID: {0}\r\n\r\nUser Name: {1}\r\n\r\nLicense Key: {2}";
            // The installation ID is copied as shown, while name and key are trimmed, matching
            // what registration uses.
            String copyText = String.Format(format, new Object[] { installationIDTextBox.Text, userNameTextBox.Text.Trim(), licenseKeyTextBox.Text.Trim() });
            Clipboard.SetText(copyText, TextDataFormat.UnicodeText);
            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("REGISTER_INFO_REGDATACOPIED"));
        }
    }
}
