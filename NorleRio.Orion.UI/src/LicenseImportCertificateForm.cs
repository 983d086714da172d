/*
 * Shows the license number and activation certificate given through SetData, writes them out as an
 * offline activation text file, and collects the unlock code that the user types or loads from
 * that file. SetData must run before the form loads, because the Load handler copies its fields
 * into the read-only boxes and builds the file text from them. The text built by
 * GenerateOfflineActivationData ends with a marker line that loadFromFileButton_Click searches
 * for, so the same file can be filled in and read back. The form closes with OK only when the
 * unlock code is not blank, and the caller then reads that code through GetData.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public partial class LicenseImportCertificateForm : Form
    {
        private string _licenseNumber;
        private string _activationCertificate;
        private string _website;
        private string _unlockCode;

        /// <summary>
        /// Path of the last certificate file that saved successfully. The open dialog starts from
        /// it, and it stays empty until a save succeeds.
        /// </summary>
        private string _certificateFile = string.Empty;

        public LicenseImportCertificateForm()
        {
            InitializeComponent();
        }

        public void SetData(string licenseNumber, string activationCertificate, string website)
        {
            _licenseNumber = licenseNumber;
            _activationCertificate = activationCertificate;
            _website = website;
        }

        /// <summary>
        /// Returns the trimmed code stored by GetUIData, which stays null until the activate button
        /// has been pressed.
        /// </summary>
        public string GetData()
        {
            return _unlockCode;
        }
        
        private void LicenseImportCertificateForm_Load(object sender, EventArgs e)
        {
            SetUIData();

            // Writes a fixed-name copy into the log folder on every load. The result of
            // SaveTextFile is ignored here, so a failed write shows no message.
            string certificate = GenerateOfflineActivationData();
            string certificateFile = string.Format(@"{0}OrionActivationCertificate.TXT", Host.LogFolder);
            Utility.FileIOUtility.SaveTextFile(certificate, certificateFile);

            // Runs after the text boxes are filled, so the activate button starts disabled while
            // the unlock box is empty.
            UpdateControlStatus();
        }

        private void unlockCodeTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void savetoFileButton_Click(object sender, EventArgs e)
        {
            // The suggested name carries the current date as yyyyMMdd, so saves made on different
            // days get different default names.
            string fileName = string.Format("OrionActivationCertificate_{0}.TXT",
                DateTime.Now.ToString("yyyyMMdd"));

            fileName = Utility.FileIOUtility.SaveAsFileDialog(this, null, Host.LogFolder, fileName, "TXT", null);
            if (!string.IsNullOrEmpty(fileName))
            {
                string certificate = GenerateOfflineActivationData();
                if (Utility.FileIOUtility.SaveTextFile(certificate, fileName))
                {
                    // Set only when the save succeeds, so a failed save leaves the open dialog's
                    // starting file unchanged.
                    _certificateFile = fileName;

                    Utility.GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("LICENSEACTIVATE_INFO_CERTSAVEDTOFILE", fileName), null);
                }
                else
                {
                    Utility.GeneralUtility.ShowError(this, ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_CERTSAVETOFILEFAIL", fileName), null);
                }
            }
        }

        private void loadFromFileButton_Click(object sender, EventArgs e)
        {
            try
            {
                string inputFileName = Utility.FileIOUtility.OpenFileDialog(this,
                    "*.TXT|*.TXT", _certificateFile, "TXT", "Unlock Code file");

                if (string.IsNullOrEmpty(inputFileName)) return;

                string inputText = string.Empty;
                using (System.IO.StreamReader streamReader = System.IO.File.OpenText(inputFileName))
                {
                    inputText = streamReader.ReadToEnd();
                }

                // The markers are tried in order. "into Orion:" ends the instruction line under
                // [Unlock Code], so a generated file with a code pasted below it yields just that
                // code. "[Unlock Code]" is used if that line was deleted. If neither marker is
                // found, the whole file becomes the code.
                int pos = -1;
                string marker;
                string[] markers = new string[] { "into Orion:", "[Unlock Code]" };
                foreach (string markerItem in markers)
                {
                    marker = markerItem;
                    pos = inputText.IndexOf(marker);

                    if (pos >= 0)
                    {
                        inputText = inputText.Substring(pos + marker.Length);
                        break;
                    }
                }

                // Drops the line breaks around the code. A file with nothing after the marker
                // reaches the error below.
                inputText = inputText.Trim();
                if(string.IsNullOrEmpty(inputText))
                {
                    throw new Exception("No Unlock Code found in the file.");
                }

                this.unlockCodeTextBox.Text = inputText.Trim();
            }
            catch(Exception ex)
            {
                Utility.GeneralUtility.ShowError(this, "Failed to load Unlock Code from file." + Environment.NewLine + ex.Message, null);
            }
        }
        
        private void activateButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private string GenerateOfflineActivationData()
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(_website))
            {
                sb.AppendFormat("You may open the website below and provide the activation certificate to finish the offline activation.\r\nOr send the information to NorleRio Support({0}) for help.\r\n\r\n{1}", Host.Settings.ServiceEmailAddress, _website);
            }
            else
            {
                sb.AppendFormat("Please send the information below to NorleRio Support({0}) for help.", Host.Settings.ServiceEmailAddress);
            }

            sb.Append("\r\n\r\n[License Number]\r\n" + _licenseNumber);
            sb.Append("\r\n\r\n[Activation Certificate]\r\n" + _activationCertificate);
            // This line must keep ending with "into Orion:", because loadFromFileButton_Click cuts
            // out the unlock code after that text.
            sb.Append("\r\n\r\n[Unlock Code]\r\n- Don't Delete this line - Paste your Unlock Code below, save the file and load into Orion:\r\n");

            return sb.ToString();
        }

        private bool GetUIData(bool promptError)
        {
            Control errorControl = null;

            try
            {
                this.unlockCodeTextBox.Enabled = true;

                // Stored before the check, so a blank entry leaves _unlockCode as an empty string
                // rather than null.
                _unlockCode = this.unlockCodeTextBox.Text.Trim();

                if (string.IsNullOrEmpty(_unlockCode))
                {
                    errorControl = unlockCodeTextBox;
                    throw new Exception(ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_UNLOCKCODEBLANK"));
                }

                return true;
            }
            catch (Exception ex)
            {
                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }
                
                Utility.GeneralUtility.ShowError(this, ex.Message, null);
                return false;
            }
        }

        private void SetUIData()
        {
            licenseNumberTextBox.Text = _licenseNumber;
            activationCertificateTextBox.Text = _activationCertificate;
        }

        private void UpdateControlStatus()
        {
            // Checks the untrimmed text, so whitespace alone enables the button. GetUIData then
            // trims that text and rejects it as blank.
            activateButton.Enabled = !string.IsNullOrEmpty(unlockCodeTextBox.Text);
        }
    }
}
