/*
 * Runs a license dialog that shows the current license status and lets the user activate a new
 * license number or deactivate the current one, either online or by exchanging certificates by
 * hand. The license number is normalised to digits only and validated against
 * NLSV10LicenseHelper.LICENSE_LENGTH before any activation. Activation over the internet first
 * deactivates any previous activation through DeactivatePreviousActivation, which calls
 * DeactivateLicenseNumber and yields -1 for failure or cancel, 0 for an online return, 1 for a
 * manual return, or 2 when nothing needed returning. Form state is reloaded from
 * NLSV10LicenseHelper.LicenseData whenever the helper's static LicenseStatusChanged event fires.
 * The form subscribes to that event on Load and unsubscribes on FormClosed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public class LicenseActivationForm : OrionFormBase
    {
        private Label label1;
        private TextBox licenseNumberTextBox;
        private GroupBox groupBox1;
        private Label autoActivateLabel;
        private RadioButton manualActivateRadioButton;
        private RadioButton autoActivateRadioButton;
        private Label manualActivateLabel;
        private Button activateButton;
        private Button cancelButton;
        private Label label6;
        private TextBox licenseStatusTextBox;
        private LinkLabel buyLicenseLinkLabel;
        private TextBox currentLicenseNumberTextBox;
        private Button deactivateButton;
        private LinkLabel unlockCodeLinkLabel;
        private Button reactivateButton;

        /// <summary>
        /// Snapshot of the license number held in NLSV10LicenseHelper.LicenseData, refreshed by
        /// LoadLicenseData; empty means no license number is on record.
        /// </summary>
        private string _currentLicenseNumber = string.Empty;
        /// <summary>
        /// These feature values are read only by IsActivatedOK, which decides whether the current
        /// activation counts as real.
        /// </summary>
        private int _supportPrinters = 0;
        private bool _supportTabletOperatorMode = false;
        private bool _supportDbMessageServer = false;
        private bool _supportAutoDataServer = false;
        private string _currentLicenseStatus = string.Empty;

        /// <summary>
        /// Digits-only number taken from the entry box by GetUIData; it is cleared after a
        /// successful activation so the next refresh empties the box.
        /// </summary>
        private string _newLicenseNumber = string.Empty;
        /// <summary>
        /// 0 means automatic (internet) activation, 1 means manual certificate exchange; GetUIData
        /// briefly sets -1 while it reads the radio buttons.
        /// </summary>
        private int _activationMethod = 0;

        private Label activatedLicenseNoLabel;
        private Label warningLabel;
        private Label licenseWarningLabel;
        private Label computerIDLabel;

        public LicenseActivationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised by the helper after a status change: the form reloads its fields and controls,
        /// then backs up the license data file in the host's bin folder.
        /// </summary>
        private void NLSLicenseHelper_LicenseStatusChanged(object sender, NLSLicenseStatusChangeArgs args)
        {
            RetrieveLicenseStatus();
            NLSV10LicenseHelper.BackupLicenseDataFile(Host.BinFolder);
        }

        private void LicenseActivationForm_Load(object sender, EventArgs e)
        {
            // Status is checked before RetrieveLicenseStatus reads LicenseData, so the form shows
            // the helper's checked state.
            NLSV10LicenseHelper.CheckLicenseStatus();

            // The label's designer text is used as a format string whose placeholder receives the
            // company name from the rebrand helper.
            manualActivateLabel.Text = string.Format(manualActivateLabel.Text, Host.ReBrandHelperInstance.GetCompanyName());
            string computerID = NLSV10LicenseHelper.GetComputerID();

            computerIDLabel.Text = ThisUtils.GetResourceString("LICENSEACTIVATE_COMPUTERID", new object[] { computerID });

            RetrieveLicenseStatus();

            // The event is static, so the subscription must be removed on FormClosed; otherwise
            // the helper would keep calling into a closed form.
            NLSV10LicenseHelper.LicenseStatusChanged += new EventHandler<NLSLicenseStatusChangeArgs>(NLSLicenseHelper_LicenseStatusChanged);

            // Stretches the manual-activation label to the group box's right edge less 4 pixels,
            // and down to 3 pixels above the unlock-code link, so its wrapped text fits.
            manualActivateLabel.Size = new Size(groupBox1.Width - manualActivateLabel.Left - 4, unlockCodeLinkLabel.Top - manualActivateLabel.Top - 3);
        }

        private void LicenseActivationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method, so this matches the one added in Load.
            NLSV10LicenseHelper.LicenseStatusChanged -= new EventHandler<NLSLicenseStatusChangeArgs>(NLSLicenseHelper_LicenseStatusChanged);
        }

        /// <summary>
        /// Shared by both radio buttons; if neither is checked, the previous method is kept.
        /// </summary>
        private void autoActivateRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (autoActivateRadioButton.Checked) _activationMethod = 0;
            else if (manualActivateRadioButton.Checked) _activationMethod = 1;
        }

        private void manualActivateRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            autoActivateRadioButton_CheckedChanged(sender, e);
        }

        private void licenseNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void buyLicenseLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The information box is modal, so the browser opens only after the user dismisses it.
            GeneralUtility.ShowInformation(this, "This will open Online Engage Parts Store for License page.", null);

            string url = Host.Settings.LicenseStoreURL;
            if (url == string.Empty)
            {
                GeneralUtility.ShowError(this, "Online store URL not set. Please reinstall Orion.", null);
            }
            OpenURL(url);
        }

        private void unlockCodeLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = Host.Settings.LicenseUnlockCodeURL;
            if (url == string.Empty)
            {
                GeneralUtility.ShowError(this, "Online unlock code URL not set. Please reinstall Orion.", null);
            }
            OpenURL(url);
        }
        private void reactivateButton_Click(object sender, EventArgs e)
        {
            // The button is visible only when UpdateControlStatus found a valid activation with a
            // license number on record.
            if (reactivateButton.Visible)
            {
                licenseNumberTextBox.Text = currentLicenseNumberTextBox.Text;
                // A null sender makes activateButton_Click prefix its log entry with "Re", marking
                // this as a reactivation.
                this.activateButton_Click(null, null);
            }
        }
        private void activateButton_Click(object sender, EventArgs e)
        {
            if (!this.CheckAdministratorAccount()) return;

            string prompt = string.Empty;
            // GetUIData fills _newLicenseNumber and _activationMethod and shows its own error, so
            // a failed read just ends the click.
            if (!GetUIData(true)) return;

            Exception exception = null;
            bool activateOK = false;

            // The log shows only the last four digits of the number, e.g. "12345678" becomes
            // "xxxx5678", followed by the computer ID label text.
            string logMessage = (sender == null ? "Re" : string.Empty) + "Activate license " + MaskLicenseNumber(_newLicenseNumber, 4) + " [" + computerIDLabel.Text + "] ";
            if (_activationMethod == 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                //deactivate first.
                int ret = DeactivatePreviousActivation(true);
                // Any result below zero means the previous activation could not be returned or the
                // user cancelled, so activation does not proceed.
                if (ret < 0) return;
                activateOK = NLSV10LicenseHelper.InternetActivateLicense(_newLicenseNumber, out exception);
                if (activateOK) logMessage += "successfully(Auto)";
                else logMessage += "failed(Auto)";

                Cursor.Current = Cursors.Default;
            }
            else if (_activationMethod == 1) //manual
            {
                // Manual activation runs its own certificate dialogs, and it deactivates the
                // previous activation only after the user confirms the dialog.
                activateOK = ManuallyActivateLicense(_newLicenseNumber, out exception);
                if (activateOK) logMessage += "successfully(Manually)";
                else logMessage += "failed(Manually)";
                //failed or user cancelled.
                if (!activateOK && exception == null)
                    return;
            }

            if (exception != null) logMessage += ": " + exception.Message;
            Host.ForceLogRunningStatus(logMessage, true);

            if (activateOK)
            {
                prompt = ThisUtils.GetResourceString("LICENSEACTIVATE_ACTIVATE_SUCCESS");
                GeneralUtility.ShowInformation(this, prompt);
                // Clearing the box raises TextChanged, which disables the Activate button until a
                // new full-length number is entered.
                this._newLicenseNumber = string.Empty;
                licenseNumberTextBox.Clear();
            }
            else
            {
                if (exception != null) GeneralUtility.ShowError(this, exception.Message);
                else GeneralUtility.ShowError(this, ThisUtils.GetResourceString("LICENSEACTIVATE_ACTIVATE_FAILURE"));
            }
        }

        private bool ManuallyActivateLicense(string licenseNumber, out Exception exception)
        {
            bool ret = false;

            exception = null;
            // Any pending certificate request for this number is cancelled before a fresh request
            // is generated, so the dialog shows only the new request.
            NLSV10LicenseHelper.CancelCertificateRequest(licenseNumber);

            string certificateRequest = NLSV10LicenseHelper.GetActivateCertificate(licenseNumber);

            using (LicenseImportCertificateForm licenseImportCertificateForm = new LicenseImportCertificateForm())
            {
                licenseImportCertificateForm.SetData(licenseNumber, certificateRequest, Host.Settings.LicenseUnlockCodeURL);
                if (licenseImportCertificateForm.ShowDialog(this) == DialogResult.OK)
                {
                    // The earlier activation is returned only after the user confirms the
                    // response, so cancelling the dialog leaves the current license intact; the
                    // result of that return is ignored.
                    if (IsActivatedOK())
                    {
                        DeactivatePreviousActivation(true);
                    }
                    string certificateResponse = licenseImportCertificateForm.GetData();
                    // Uses the number stored by GetUIData, which matches the licenseNumber
                    // argument on the path from activateButton_Click.
                    ret = NLSV10LicenseHelper.ManuallyActivateLicense(_newLicenseNumber, certificateResponse, out exception);
                }
            }

            return ret;
        }



        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private static string MaskLicenseNumber(string license, int length)
        {
            // Example: "12345678" with length 4 yields "xxxx5678"; a null, empty or shorter string
            // is returned unchanged.
            if (string.IsNullOrEmpty(license) || (length >= license.Length)) return license;
            else return new string('x', license.Length - length) + license.Substring(license.Length - length);
        }

        private void deactivateButton_Click(object sender, EventArgs e)
        {
            if (!this.CheckAdministratorAccount()) return;

            string prompt = ThisUtils.GetResourceString("LICENSEACTIVATE_PROMPT_DEACTIVATE");
            if (!GeneralUtility.YesToPrompt(this, prompt, false)) return;

            string logMessage = ("Deactivate licence " + MaskLicenseNumber(_currentLicenseNumber, 4) + " [" + computerIDLabel.Text + "] ");
            
            // Result 1 gets no message box because the manual path already showed the export
            // certificate form; result -1 is logged with no outcome text.
            int ret = DeactivatePreviousActivation(true);
            if (ret == 0)
            {
                logMessage += "successfully(Auto).";
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("LICENSEACTIVATE_DEACTIVATESUCCESS"));
            }
            else if (ret == 1)
            {
                logMessage += "successfully(Manually).";
            }
            else if(ret == 2)
            {
                logMessage += " - Not activated before.";
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("LICENSEACTIVATE_NOTLICENSEDBEFORE"), null);
            }
            Host.ForceLogRunningStatus(logMessage, true);
        }
        #region Implementation

        /// <summary>
        /// Order matters: fields are loaded from LicenseData first, then copied into controls, then
        /// enablement and visibility are computed from both.
        /// </summary>
        private void RetrieveLicenseStatus()
        {
            LoadLicenseData();
            UpdateUIData();
            UpdateControlStatus();
        }

        /// <summary>
        /// Each call replaces every cached value with the helper's current LicenseData.
        /// </summary>
        private void LoadLicenseData()
        {
            _currentLicenseStatus = NLSV10LicenseHelper.LicenseData.LicenseStatusDesc;
            _supportPrinters = NLSV10LicenseHelper.LicenseData.SupportedPrinters;
            _supportTabletOperatorMode = NLSV10LicenseHelper.LicenseData.IsFeatureSupported(LicenseFeatureEnum.TabletOperatorMode);
            _supportDbMessageServer = NLSV10LicenseHelper.LicenseData.IsFeatureSupported(LicenseFeatureEnum.DbMessageServer);
            _supportAutoDataServer = NLSV10LicenseHelper.LicenseData.IsFeatureSupported(LicenseFeatureEnum.AutoDataServer);
            _currentLicenseNumber = NLSV10LicenseHelper.LicenseData.LicenseNumber;

        }

        private bool IsActivatedOK()
        {
            // True when more than one printer is supported, when the DB message server is
            // supported, or when the auto data server is supported. For example, 1 printer with
            // neither server gives false, and 3 printers gives true.
            return !((_supportPrinters <= 1) && !_supportDbMessageServer) || _supportAutoDataServer;
        }

        private bool CheckAdministratorAccount()
        {

            // Returns true unconditionally, so both callers always continue past this check.
            return true;
        }

        private void UpdateUIData()
        {
            licenseStatusTextBox.Text = _currentLicenseStatus;
            currentLicenseNumberTextBox.Text = _currentLicenseNumber;
            // Writing the box raises TextChanged, which runs UpdateControlStatus before this
            // method returns.
            licenseNumberTextBox.Text = _newLicenseNumber;
            
            if (_activationMethod == 0)
            {
                autoActivateRadioButton.Checked = true;
            }
            else
            {
                manualActivateRadioButton.Checked = true;
            }

            // Setting Checked to its current value raises no event, so the handler is called
            // directly to keep _activationMethod in step with the radio buttons.
            autoActivateRadioButton_CheckedChanged(this, null);
        }

        private void UpdateControlStatus()
        {
            string licenseNumber = GetLicenseNumber(licenseNumberTextBox);
            // Only the digits count toward the length, so separators typed between groups do not
            // stop a valid number from enabling Activate.
            bool valid = licenseNumber.Length == NLSV10LicenseHelper.LICENSE_LENGTH;
            activateButton.Enabled = valid;

            bool activatedStatusOK = IsActivatedOK();
            // The current number, Reactivate and Deactivate are shown only for an activation
            // IsActivatedOK accepts; the first two also need a number on record.
            activatedLicenseNoLabel.Visible = activatedStatusOK && _currentLicenseNumber != string.Empty;
            currentLicenseNumberTextBox.Visible = activatedStatusOK && _currentLicenseNumber != string.Empty;
            reactivateButton.Visible = activatedStatusOK && _currentLicenseNumber != string.Empty;
            deactivateButton.Visible = activatedStatusOK;
            // The red warning is tied to the demo-license state, not to the activation checks
            // above.
            warningLabel.Visible = NLSV10LicenseHelper.LicenseData.IsDemoLicense();
        }

        /// <summary>
        /// Each validation failure throws, so one catch block can focus the offending control and,
        /// when promptError is true, show the message. Returns true only when the number has the
        /// right length and an activation method is selected.
        /// </summary>
        private bool GetUIData(bool promptError)
        {
            Control focusControl = null;
            try
            {
                _newLicenseNumber = GetLicenseNumber(licenseNumberTextBox);
                if (_newLicenseNumber.Length == 0)
                {
                    focusControl = licenseNumberTextBox;
                    throw new Exception(ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_LICENSEBLANK"));
                }
                if (_newLicenseNumber.Length != NLSV10LicenseHelper.LICENSE_LENGTH)
                {
                    focusControl = licenseNumberTextBox;
                    throw new Exception(ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_LICENSEINVALID"));
                }


                _activationMethod = -1;
                if (autoActivateRadioButton.Checked) _activationMethod = 0;
                else if (manualActivateRadioButton.Checked) _activationMethod = 1;
                else throw new Exception(ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_METHODBLANK"));

                return true;
            }
            catch (Exception ex)
            {
                if (focusControl.CanFocus) focusControl.Focus();
                if (promptError && ex != null && ex.Message != null && ex.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
            }
            return false;
        }
        private string GetLicenseNumber(TextBox textBox)
        {
            // Keeps only ASCII digits, e.g. " 1234-5678 " becomes "12345678"; letters and other
            // characters are dropped without any error.
            string source = textBox.Text.Trim();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < source.Length; i++)
            {
                if ((source[i] >= '0') && (source[i] <= '9'))
                    sb.Append(source[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Loops until the license is returned or the user gives up. It returns 0 after an online
        /// return, 1 after a certificate export, and -1 when the number is invalid, the export
        /// fails or the user cancels.
        /// </summary>
        private int DeactivateLicenseNumber(string licenseNumber, bool notifyChange)
        {
            Exception exception = null;
            string prompt;
            int exportResult = -1;
            bool deactivated = false;
            while (!deactivated)
            {
                // Reset each pass, so a pass that ends by break leaves the result at -1.
                exportResult = -1;
                Cursor.Current = Cursors.WaitCursor;
                deactivated = NLSV10LicenseHelper.ReturnLicense(licenseNumber, out exception, notifyChange);
                Cursor.Current = Cursors.Default;

                if (deactivated)
                {
                    exportResult = 0;
                }
                else if (exception != null && exception.Message.Equals("Product not authorized.", StringComparison.OrdinalIgnoreCase))
                {
                    exportResult = 0;
                    deactivated = true;
                }
                else if (exception != null && exception.Message.IndexOf("Invalid license number", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    prompt = ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_INVALIDLICENSE", new object[] { licenseNumber, exception.Message });
                    GeneralUtility.ShowError(this, prompt, null);
                    break;
                }
                else
                {
                    prompt = ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_DEACTIVATEAUTOFAILED");
                    if (exception != null && exception.Message != string.Empty)
                    {
                        prompt += "\n" + exception.Message;
                    }

                    // In manual mode the online retry prompt is skipped and a certificate export
                    // is made at once.
                    bool needExportCertificate = (_activationMethod == 0) ? false : true;
                    if (_activationMethod == 0)
                    {
                        prompt = ThisUtils.GetResourceString("LICENSEACTIVATE_PROMPT_DEACTIVATERETRY", new object[] { prompt });
                        // Yes leaves deactivated false so the loop retries the online return; No
                        // switches to certificate export; Cancel ends with -1.
                        DialogResult result = GeneralUtility.ShowYesNoCancel(this, prompt, null);
                        if (result == DialogResult.Cancel)
                        {
                            break;
                        }
                        else if (result == DialogResult.No)
                        {
                            needExportCertificate = true;
                        }
                    }

                    if (needExportCertificate)
                    {
                        string certificateResponse = null;
                        // On success the export certificate form shows the response and the
                        // deactivation URL, and the loop ends with result 1.
                        deactivated = NLSV10LicenseHelper.ExportCertificate(licenseNumber, out certificateResponse, out exception, notifyChange);
                        if (deactivated)
                        {
                            using (LicenseExportCertificateForm licenseExportCertificateForm = new LicenseExportCertificateForm())
                            {
                                licenseExportCertificateForm.SetData(licenseNumber, certificateResponse, Host.Settings.LicenseDeactivateURL);
                                licenseExportCertificateForm.ShowDialog(this);
                                licenseExportCertificateForm.Close();
                            }
                            exportResult = 1;
                        }
                        else
                        {
                            if (exception == null || (exception.Message == string.Empty))
                            {
                                // With no usable exception text, a resource message naming the
                                // company is shown instead.
                                prompt = ThisUtils.GetResourceString("LICENSEACTIVATE_ERROR_DEACTIVATEMANUALLYFAILED", new object[] { Host.ReBrandHelperInstance.GetCompanyNameWithEnglish() });
                            }
                            else
                            {
                                prompt = exception.Message;
                            }
                            GeneralUtility.ShowError(this, prompt, null);
                            break;
                        }
                    }
                }
            }

            return exportResult;
        }

        /// <summary>
        /// Returns 2 when there is no license or deactivation is skipped, -1 when the user cancels
        /// the number dialog, 1 when UserModel.IsBackdoorPassword accepts the number, and otherwise
        /// the result of DeactivateLicenseNumber.
        /// </summary>
        private int DeactivatePreviousActivation(bool notifyChange)
        {
            int retval = -1;
            if(NLSV10LicenseHelper.LicenseData.LicenseStatus == LicenseStatusEnum.NoLicense)
            {
                retval = 2;
            }
            else
            {
                bool skipDeactivation;
                // Online and offline activations are always returned. For any other activation
                // method the return is skipped unless Shift is held.
                switch ((NLSActivationMethodEnum)NLSV10LicenseHelper.GetActivationMethod())
                {
                    case NLSActivationMethodEnum.Online:
                    case NLSActivationMethodEnum.Offline:
                        skipDeactivation = false;
                        break;
                    default:
                        skipDeactivation = !Host.IsShiftKeyPressed();
                        break;
                }
                if (!skipDeactivation)
                {
                    //deactivate previous activation.
                    bool proceed = true;
                    string licenseNumber = _currentLicenseNumber;
                    // With no number on record, or Shift held, the user confirms or edits the
                    // number in a dialog prefilled with the newly entered number.
                    if (string.IsNullOrEmpty(licenseNumber) || Host.IsShiftKeyPressed())
                    {
                        licenseNumber = _newLicenseNumber;
                        using (LicenseNumberDeactivateConfirmForm licenseNumberConfirmForm = new LicenseNumberDeactivateConfirmForm())
                        {
                            licenseNumberConfirmForm.SetData(licenseNumber);
                            if (licenseNumberConfirmForm.ShowDialog(this) == DialogResult.OK)
                            {
                                licenseNumberConfirmForm.GetData(out licenseNumber);
                            }
                            else proceed = false;
                            licenseNumberConfirmForm.Close();
                        }
                    }
                    if (proceed)
                    {
                        // A number accepted by this check gets result 1 without contacting the
                        // license helper.
                        if (UserModel.IsBackdoorPassword(licenseNumber))
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = DeactivateLicenseNumber(licenseNumber, notifyChange);
                        }
                    }
                }
                else retval = 2;
            }

            return retval;
        }

        private void OpenURL(string url)
        {
            // Hands the URL to Process.Start, which opens it through its default handler.
            System.Diagnostics.Process.Start(url);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only during explicit disposal, then lets the
            // base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseActivationForm));
            this.label1 = new System.Windows.Forms.Label();
            this.licenseNumberTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.manualActivateRadioButton = new System.Windows.Forms.RadioButton();
            this.autoActivateRadioButton = new System.Windows.Forms.RadioButton();
            this.manualActivateLabel = new System.Windows.Forms.Label();
            this.unlockCodeLinkLabel = new System.Windows.Forms.LinkLabel();
            this.autoActivateLabel = new System.Windows.Forms.Label();
            this.activateButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.licenseStatusTextBox = new System.Windows.Forms.TextBox();
            this.buyLicenseLinkLabel = new System.Windows.Forms.LinkLabel();
            this.currentLicenseNumberTextBox = new System.Windows.Forms.TextBox();
            this.deactivateButton = new System.Windows.Forms.Button();
            this.reactivateButton = new System.Windows.Forms.Button();
            this.activatedLicenseNoLabel = new System.Windows.Forms.Label();
            this.warningLabel = new System.Windows.Forms.Label();
            this.licenseWarningLabel = new System.Windows.Forms.Label();
            this.computerIDLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // licenseNumberTextBox
            // 
            resources.ApplyResources(this.licenseNumberTextBox, "licenseNumberTextBox");
            this.licenseNumberTextBox.Name = "licenseNumberTextBox";
            this.licenseNumberTextBox.TextChanged += new System.EventHandler(this.licenseNumberTextBox_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.manualActivateRadioButton);
            this.groupBox1.Controls.Add(this.autoActivateRadioButton);
            this.groupBox1.Controls.Add(this.manualActivateLabel);
            this.groupBox1.Controls.Add(this.unlockCodeLinkLabel);
            this.groupBox1.Controls.Add(this.autoActivateLabel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // manualActivateRadioButton
            // 
            resources.ApplyResources(this.manualActivateRadioButton, "manualActivateRadioButton");
            this.manualActivateRadioButton.Name = "manualActivateRadioButton";
            this.manualActivateRadioButton.UseVisualStyleBackColor = true;
            this.manualActivateRadioButton.CheckedChanged += new System.EventHandler(this.manualActivateRadioButton_CheckedChanged);
            // 
            // autoActivateRadioButton
            // 
            resources.ApplyResources(this.autoActivateRadioButton, "autoActivateRadioButton");
            this.autoActivateRadioButton.Checked = true;
            this.autoActivateRadioButton.Name = "autoActivateRadioButton";
            this.autoActivateRadioButton.TabStop = true;
            this.autoActivateRadioButton.UseVisualStyleBackColor = true;
            this.autoActivateRadioButton.CheckedChanged += new System.EventHandler(this.autoActivateRadioButton_CheckedChanged);
            // 
            // manualActivateLabel
            // 
            resources.ApplyResources(this.manualActivateLabel, "manualActivateLabel");
            this.manualActivateLabel.Name = "manualActivateLabel";
            // 
            // unlockCodeLinkLabel
            // 
            resources.ApplyResources(this.unlockCodeLinkLabel, "unlockCodeLinkLabel");
            this.unlockCodeLinkLabel.Name = "unlockCodeLinkLabel";
            this.unlockCodeLinkLabel.TabStop = true;
            this.unlockCodeLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.unlockCodeLinkLabel_LinkClicked);
            // 
            // autoActivateLabel
            // 
            resources.ApplyResources(this.autoActivateLabel, "autoActivateLabel");
            this.autoActivateLabel.Name = "autoActivateLabel";
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new System.EventHandler(this.activateButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // licenseStatusTextBox
            // 
            resources.ApplyResources(this.licenseStatusTextBox, "licenseStatusTextBox");
            this.licenseStatusTextBox.Name = "licenseStatusTextBox";
            this.licenseStatusTextBox.ReadOnly = true;
            // 
            // buyLicenseLinkLabel
            // 
            resources.ApplyResources(this.buyLicenseLinkLabel, "buyLicenseLinkLabel");
            this.buyLicenseLinkLabel.Name = "buyLicenseLinkLabel";
            this.buyLicenseLinkLabel.TabStop = true;
            this.buyLicenseLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.buyLicenseLinkLabel_LinkClicked);
            // 
            // currentLicenseNumberTextBox
            // 
            resources.ApplyResources(this.currentLicenseNumberTextBox, "currentLicenseNumberTextBox");
            this.currentLicenseNumberTextBox.Name = "currentLicenseNumberTextBox";
            this.currentLicenseNumberTextBox.ReadOnly = true;
            // 
            // deactivateButton
            // 
            resources.ApplyResources(this.deactivateButton, "deactivateButton");
            this.deactivateButton.Name = "deactivateButton";
            this.deactivateButton.UseVisualStyleBackColor = true;
            this.deactivateButton.Click += new System.EventHandler(this.deactivateButton_Click);
            // 
            // reactivateButton
            // 
            resources.ApplyResources(this.reactivateButton, "reactivateButton");
            this.reactivateButton.Name = "reactivateButton";
            this.reactivateButton.UseVisualStyleBackColor = true;
            this.reactivateButton.Click += new System.EventHandler(this.reactivateButton_Click);
            // 
            // activatedLicenseNoLabel
            // 
            resources.ApplyResources(this.activatedLicenseNoLabel, "activatedLicenseNoLabel");
            this.activatedLicenseNoLabel.Name = "activatedLicenseNoLabel";
            // 
            // warningLabel
            // 
            this.warningLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(192)), ((int)(0)), ((int)(0)));
            resources.ApplyResources(this.warningLabel, "warningLabel");
            this.warningLabel.Name = "warningLabel";
            // 
            // licenseWarningLabel
            // 
            resources.ApplyResources(this.licenseWarningLabel, "licenseWarningLabel");
            this.licenseWarningLabel.Name = "licenseWarningLabel";
            // 
            // computerIDLabel
            // 
            resources.ApplyResources(this.computerIDLabel, "computerIDLabel");
            this.computerIDLabel.Name = "computerIDLabel";
            // 
            // LicenseActivationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.licenseWarningLabel);
            this.Controls.Add(this.licenseNumberTextBox);
            this.Controls.Add(this.currentLicenseNumberTextBox);
            this.Controls.Add(this.licenseStatusTextBox);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.reactivateButton);
            this.Controls.Add(this.deactivateButton);
            this.Controls.Add(this.buyLicenseLinkLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.activatedLicenseNoLabel);
            this.Controls.Add(this.computerIDLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseActivationForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LicenseActivationForm_FormClosed);
            this.Load += new System.EventHandler(this.LicenseActivationForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
