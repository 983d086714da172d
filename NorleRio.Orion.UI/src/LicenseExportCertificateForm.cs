/*
 * Shows a license number and a de-activate certificate code handed in through SetData, and builds
 * one block of instruction text from them. That text is written to the log folder as soon as the
 * form loads, and the user can also copy it to the clipboard or save it under a chosen name. The
 * three stored strings are read only at load and when the text is built, so SetData must run
 * before the form is shown. The web address both opens the manual deactivation page from the link
 * and decides which header the text gets.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class LicenseExportCertificateForm : OrionFormBase
    {
        /// <summary>
        /// Each of these stays null until SetData runs; null shows as an empty text box and becomes
        /// empty text in string.Format and concatenation rather than failing.
        /// </summary>
        private string _licenseCode = null;
        private string _certificateCode = null;
        private string _website = null;

        public LicenseExportCertificateForm()
        {
            InitializeComponent();
        }

        public void SetData(string licenseCode, string certificateCode, string website)
        {
            _licenseCode = licenseCode;
            _certificateCode = certificateCode;
            _website = website;
        }

        private void LicenseExportCertificateForm_Load(object sender, EventArgs e)
        {
            UpdateUIData();

            string fileContent = GenerateDeactivateCertificateData();
            // The file name is appended straight to Host.LogFolder with no separator added, so
            // that folder value is expected to end with one.
            string xiregFile = string.Format("{0}OrionDeactivateCertificate.TXT", Host.LogFolder);
            FileIOUtility.SaveTextFile(fileContent, xiregFile);
        }

        private void deactivateLicenseNumberLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Null and empty both count as unset and stop before Process.Start, which hands the
            // address to the shell to open.
            if (string.IsNullOrEmpty(_website))
            {
                GeneralUtility.ShowError(this, "Manually Deactivate URL not set. Please reinstall Orion.", null);
                return;
            }

            System.Diagnostics.Process.Start(_website);
        }

        private void copyLicenseNumberButton_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(licenseNumberTextBox.Text, TextDataFormat.Text);

            GeneralUtility.ShowInformation(this, "License Number has been copied to clipboard.", null);
        }

        private void copyCertificateCodeButton_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(certificateCodeTextBox.Text, TextDataFormat.Text);

            GeneralUtility.ShowInformation(this, "De-activate Certificate Code has been copied to clipboard.", null);
        }

        private void copyToClipboardButton_Click(object sender, EventArgs e)
        {
            string fileContent = GenerateDeactivateCertificateData();
            Clipboard.SetText(fileContent, TextDataFormat.Text);

            GeneralUtility.ShowInformation(this, "All information has been ccopied to clipboard.", null);
        }

        private void savetoFileButton_Click(object sender, EventArgs e)
        {
            // The suggested name carries today's date as yyyyMMdd, and the dialog opens in the log
            // folder, where the form already wrote its own copy on load.
            string suggestedFileName = string.Format("OrionDeactivateCertificate_{0}.TXT", DateTime.Now.ToString("yyyyMMdd"));
            suggestedFileName = FileIOUtility.SaveAsFileDialog(this, null, Host.LogFolder, suggestedFileName, "TXT", null);
            // A null or empty name means the dialog was dismissed, and nothing is written or
            // shown.
            if (suggestedFileName != null && suggestedFileName != string.Empty)
            {
                string fileContent = GenerateDeactivateCertificateData();
                if (FileIOUtility.SaveTextFile(fileContent, suggestedFileName))
                {
                    GeneralUtility.ShowInformation(this, "All information has been saved to file sucessfully.\n\n" + suggestedFileName, null);
                }
                else
                {
                    GeneralUtility.ShowError(this, "Failed to save data to file - \n\n" + suggestedFileName, null);
                }
            }
        }

        /// <summary>
        /// Builds the text shared by the load-time file, the clipboard button and the save button.
        /// With a website, two lines point to it and to the support address, followed by the
        /// address itself; without one, a single line asks to mail support. The license number
        /// section and then the certificate code section follow in both cases.
        /// </summary>
        private string GenerateDeactivateCertificateData()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(_website))
            {
                sb.Append("You may open the website below and provide the activation certificate to finish the offline activation.\r\n");
                sb.Append(string.Format("Or send the information to NorleRio Support({0}) for help.\r\n\r\n{1}", Host.Settings.ServiceEmailAddress, _website));
            }
            else
            {
                sb.Append(string.Format("Please send the information below to NorleRio Support({0}) for help.", Host.Settings.ServiceEmailAddress));
            }

            sb.Append("\r\n\r\n[License Number]\r\n" + _licenseCode);
            sb.Append("\r\n\r\n[De-activate Certificate Code]\r\n" + _certificateCode);

            return sb.ToString();
        }

        private void UpdateUIData()
        {
            licenseNumberTextBox.Text = _licenseCode;
            certificateCodeTextBox.Text = _certificateCode;
        }
    }
}
