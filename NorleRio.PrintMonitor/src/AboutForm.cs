/*
 * Backs the About dialog and the update check that can be started from it. On load, Initialize
 * fills the labels from resource format strings, the product and library versions and the license
 * data, and shrinks the form when no license is needed. The static CheckForUpdates shows the check
 * dialog, gathers the application updates it downloaded, and lets the user pick one when there are
 * several. After a yes to the prompt, it hands the chosen file to Host and asks Host to exit. The
 * register button reruns the license refresh only after the register dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorleRio.PrintMonitor.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor
{
    public partial class AboutForm : FormBase
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void HelpAboutForm_Load(object sender, EventArgs e)
        {
            Initialize();
        }

        #region Data

        private void Initialize()
        {
            appNameLabel.Text = MainForm.GenerateMainFormTitleWithoutVersion() + (Host.Is64Bit ? " (64-bit)" : string.Empty);
            Version version = GeneralUtility.ConvertVersionStringToNumbers(Application.ProductVersion);
            versionLabel.Text = string.Format(versionLabel.Text, version.ToString(3), version.Revision.ToString("0000"));
            version = OrionLib.GetOrionLibVersion();
            orionLibVersionLabel.Text = string.Format(orionLibVersionLabel.Text, version.ToString());
            UpdateLicenseDataControl();

            // show license control only if license is required
            registrationPanel.Visible = Host.LicenseRequired;
            if (!Host.LicenseRequired)
            {
                // Removes the hidden panel's space so the dialog is not left with a blank band.
                Height -= registrationPanel.Height;
            }
        }

        private void checkUpdateButton_Click(object sender, EventArgs e)
        {
            CheckForUpdates(this);
        }

        private void registerButton_Click(object sender, EventArgs e)
        {
            using (RegisterForm dlg = new RegisterForm())
            {
                // The license labels are refreshed only when registration was confirmed with OK.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateLicenseDataControl();
                }
                dlg.Close();
            }
        }

        #endregion

        public static bool CheckDownloadedUpdate(Form ownerForm)
        {
            return false;
        }

        // show update dialog; returns true only if all downloads were successful for any newly downloaded items
        public static bool CheckForUpdates(Form ownerForm)
        {
            bool allSucceeded = false;

            List<ProductItemUpdateDataModel> applicationUpdates = new List<ProductItemUpdateDataModel>();
            StringBuilder prompt = new StringBuilder();
            bool checkForUpdatePerformed = false;

            // check for updates
            using (CheckForUpdatesForm dlg = new CheckForUpdatesForm())
            {
                // Only an OK result allows an install later on; the download status below is read
                // whatever the dialog returned.
                if (dlg.ShowDialog(ownerForm) == DialogResult.OK)
                {
                    checkForUpdatePerformed = true;
                }

                // check to see if all downloads are successful for any new items
                allSucceeded = dlg.AllDownloadSuccessful();

                applicationUpdates.AddRange(dlg.DownloadedApplicationUpdates);

                if (applicationUpdates.Count > 0)
                {
                    if (prompt.Length > 0)
                    {
                        prompt.Append("\n\n");
                    }
                    prompt.Append(ThisUtils.GetResourceString("CHECKUPDATE_PROMPT_APPUPDATE"));
                }
                dlg.Close();
            }

            if (applicationUpdates.Count > 0)
            {
                if (checkForUpdatePerformed)
                {
                    string filepath = string.Empty;
                    // Several updates need a user choice; cancelling that choice leaves filepath
                    // empty, which skips the prompt and the exit.
                    if (applicationUpdates.Count > 1)
                    {
                        using (SelectApplicationUpdateForm dlg = new SelectApplicationUpdateForm())
                        {
                            dlg.SetData(applicationUpdates);
                            if (dlg.ShowDialog(ownerForm) == DialogResult.OK)
                            {
                                filepath = dlg.GetData();
                            }
                            dlg.Close();
                        }
                    }
                    else
                    {
                        // With exactly one update, its local file is used without asking.
                        filepath = applicationUpdates[0].LocalFilename;
                    }

                    if (!string.IsNullOrEmpty(filepath) && 
                        GeneralUtility.YesToPrompt(ownerForm, prompt.ToString(), false, ThisUtils.GetResourceString("CHECKUPDATE_TITLE_UPDATEAVAILABLE")))
                    {
                        // The chosen file is stored on Host before AppExit(true) is called.
                        Host.DownloadedUpdateFile = filepath;
                        Host.AppExit(true);
                    }
                }
            }

            // The result reflects only the downloads, not whether the user accepted the install.
            return allSucceeded;
        }

        private void UpdateLicenseDataControl()
        {
            if (Host.LicenseRequired)
            {
    	        // update data control (but only if the user is licensed
                LicenseHelper helper = Host.LicenseHelper;
                // When unlicensed, the labels keep the text they got from the designer resources.
                if (helper.IsLicensed())
                {
                    registeredUserLabel.Text = helper.RegisteredUser;
                    licenseKeyTextBox.Text = helper.LicenseKey;
                }            
            }
        }
    }
}
