/*
 * Loads the print monitor's program options from Host.Settings into the dialog's controls,
 * validates them when OK is pressed, and writes them back. ProgramOptionsForm_Load fills every
 * control while bFormLoading is set, which keeps the multicast check in ValidateUDPAddress from
 * running during that time. okButton_Click runs ValidateUDPAddress, then ValidateScanIPData, then
 * GetUIData, and the dialog closes with OK only if all of them pass. Communication timeouts go
 * through _communicationTimeoutProps: it is filled at load, edited by CommunicationTimeoutForm,
 * and copied into Host.Settings only by GetUIData. UpdateControlStatus is shared by the checkbox
 * handlers to enable or disable the dependent controls.
 */
using System;
using System.Windows.Forms;
using System.IO;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;
using System.Threading;

namespace NorleRio.PrintMonitor
{
    public partial class ProgramOptionsForm : FormBase
    {
        /// <summary>
        /// Working copy of the communication timeouts, shared by load, the timeout dialog and
        /// GetUIData. Edits made in the timeout dialog reach Host.Settings only when the main
        /// dialog's OK passes validation, so Cancel discards them.
        /// </summary>
        PropertyList _communicationTimeoutProps = new PropertyList();
        /// <summary>
        /// True only while ProgramOptionsForm_Load runs; ValidateUDPAddress treats the address as
        /// valid during that time.
        /// </summary>
        bool bFormLoading;

        #region ctor
        public ProgramOptionsForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Form Event, Method and Property

        private void ProgramOptionsForm_Load(object sender, EventArgs e)
        {
            InitializeSupportedLanguageList();

            // Gives the start address control the same width as the extra IPs text box so the two
            // line up.
            startIPAddressControl.Width = extraIPsTextBox.Width;
            bFormLoading = true;

            // Seeds the working timeout list from the current static timeout values before
            // anything can open the timeout dialog.
            GetCommunicationTimeout(_communicationTimeoutProps);
            tcpPortNumericUpDown.Value = Host.Settings.PrinterPort;

            customizedUDPSettingsCheckBox.Enabled = Host.Settings.MulticastEditable;
            customizedUDPSettingsCheckBox.Checked = Host.Settings.CustomizedMulticastSettings;
            udpGroupIpAddressControl.Text = Host.Settings.MulticastIp;
            udpPortNumericUpDown.Value = Host.Settings.MulticastPort;
            udpGroupLabel.Enabled = customizedUDPSettingsCheckBox.Checked;
            udpGroupIpAddressControl.Enabled = customizedUDPSettingsCheckBox.Checked;
            udpPortLabel.Enabled = customizedUDPSettingsCheckBox.Checked;
            udpPortNumericUpDown.Enabled = customizedUDPSettingsCheckBox.Checked;
            scanIPCheckBox.Checked = Host.Settings.ScanIPMode;
            extraIPsTextBox.Text = Host.Settings.ExtraIPs;
            // The start IP is set before the end IP on purpose: this fires
            // startIPAddressControl_TextChanged, which sets the end control's prefix label and its
            // Minimum before the end value is assigned below.
            startIPAddressControl.Text = Host.Settings.StartIP;

            uint lastByte = 0;
            // Only set the Number Updown control if we actually has a valid IP address
            //Sometimes we don't an EndIP if we only have a few static IP addresses.
            if (GeneralUtility.IsValidIpAddress(Host.Settings.EndIP))
            {
                lastByte = GeneralUtility.InternetStringToNumber(Host.Settings.EndIP) & 0xFF;
                endIPAddressNumericUpDown.Value = (decimal)lastByte;
            }
            else
            {
                // Leaves the end control blank. ValidateScanIPData then reports an empty end IP if
                // scanning is on, and GetUIData stores the start IP as the end IP.
                endIPAddressNumericUpDown.ResetText();
            }
            refreshPrinterConnectionCheckBox.Checked = Host.Settings.AutoRefreshPrinterStatus;
            logCommunicationDataCheckBox.Checked = Host.Settings.LogCommunication;
            ftpUsePassiveCheckBox.Checked = Host.Settings.FtpUsePassive;

            notToPrintRefImageCheckBox.Checked = Host.Settings.NotToPrintRefImage;
            keepOriginalImagesCheckBox.Checked = Host.Settings.KeepOriginalPrintImages;
            keepPrintDocCheckBox.Checked = Host.Settings.KeepCompletedPrintDoc;

            loadExistingZPLCheckBox.Checked = Host.Settings.LoadExistingZPL;

            pollFileCheckBox.Checked = Host.Settings.PollPrintFile;
            pollFileIntervalNumericUpDown.SetNumericUpDownIntValue(Host.Settings.PollPrintFileInterval);

            // Any value other than PromptUser or ExternalFile, including NoOverride, selects the
            // no-override button.
            switch (Host.Settings.DefaultPrinterOverride)
            {
                case DefaultPrinterOverrideEnum.PromptUser:
                    defaultPrinterPromptRadioButton.Checked = true;
                    break;
                case DefaultPrinterOverrideEnum.ExternalFile:
                    defaultPrinterFileRadioButton.Checked = true;
                    break;
                default:
                    defaultPrinterNoOverrideRadioButton.Checked = true;
                    break;
            }

            // Called directly because setting Checked on a radio button that is already checked
            // raises no CheckedChanged event. The no-override button starts checked, so without
            // this call the file text box's enabled state could be left out of step with the
            // selection.
            defaultPrinterFileRadioButton_CheckedChanged(null, null);
            defaultPrinterFileTextBox.Text = Host.Settings.DefaultPrinterExternalFileName;

            // Selects the combo item whose Id matches Host.Language, ignoring case. If no item
            // matches, nothing is selected and GetUIData leaves Host.Language unchanged.
            foreach (LanguageItem item in languageComboBox.Items)
            {
                if (item.Id.Equals(Host.Language, StringComparison.OrdinalIgnoreCase))
                {
                    languageComboBox.SelectedItem = item;
                    break;
                }
            }

            // For Host ports, only allows to enter max 5 digits.
            tcpPortNumericUpDown.SetNumericUpDownMaxLength();
            udpPortNumericUpDown.SetNumericUpDownMaxLength();
            endIPAddressNumericUpDown.SetNumericUpDownMaxLength();

            // Runs once after every control is filled. The CheckedChanged handlers fire only when
            // a value actually changes, so this call makes the enabled states correct in every
            // case.
            UpdateControlStatus();
            bFormLoading = false;
        }

        private void scanIPCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Keeps the end address control in step with the start address. The end control edits only
        /// the last octet, and its network part is taken from the start address.
        /// </summary>
        private void startIPAddressControl_TextChanged(object sender, EventArgs e)
        {
            string ipStr = startIPAddressControl.Text;
            if (GeneralUtility.IsValidIpAddress(ipStr))
            {
                // Since start IP can be any ip, we have to find the prefix to display on the label 
                uint startIP = GeneralUtility.InternetStringToNumber(ipStr);
                ipStr = GeneralUtility.InternetNumberToString(startIP & 0xFFFFFF00);
                endIPAddressPrefixLabel.Text = ipStr.Substring(0, ipStr.Length - 1);

                // Also need to update the ending IP range too. End IP Range starts from the Starting IP.
                endIPAddressNumericUpDown.Minimum = (int)(startIP) & 0xFF;
            }
            else
            {
                // When the start address is not valid, the end octet's lower bound goes back to 1.
                endIPAddressNumericUpDown.Minimum = 1;
            }
        }

        private void customizedUDPSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Opens the timeout editor on _communicationTimeoutProps. The list is copied back from the
        /// dialog only when the user confirms with OK.
        /// </summary>
        private void timeoutButton_Click(object sender, EventArgs e)
        {
            using (CommunicationTimeoutForm dlg = new CommunicationTimeoutForm())
            {
                dlg.SetData(_communicationTimeoutProps);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    dlg.GetData(_communicationTimeoutProps);
                }
            }
        }

        private void tcpPrintCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void paperSizeButton_Click(object sender, EventArgs e)
        {
            // Shown modally with no owner, and its result is ignored, so this form saves nothing
            // for it.
            using (PaperSizeForm dlg = new PaperSizeForm())
            {
                dlg.ShowDialog();
            }
        }

        private void defaultPrinterFileRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by all three default printer radio buttons. The file name box is editable
            // only while the external file option is selected.
            defaultPrinterFileTextBox.Enabled = defaultPrinterFileRadioButton.Checked;
        }

        private void pollFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        #endregion

        #region Validation
        private void okButton_Click(object sender, EventArgs e)
        {
            // The OK button is declared with DialogResult.OK, which would close the form as soon
            // as this handler returns. Resetting it to None keeps the dialog open, and it is set
            // back to OK only when every check passes.
            DialogResult = DialogResult.None; // Trap the error, don't let the dialog to close when error has been detected.

            // Passing false makes a failed UDP check show the error and move focus to the bad
            // field, rather than asking the user.
            if (!ValidateUDPAddress(false))
            {
                return;
            }

            if (!ValidateScanIPData(true))
            {
                return;
            }

            // GetUIData writes straight into Host.Settings, so it must run only after both
            // validations succeed.
            if (!GetUIData())
            {
                return;
            }
            // Finally pass all the validation test.
            DialogResult = DialogResult.OK;
        }

        bool ValidateUDPAddress(bool promptFix)
        {
            string[] ipField = udpGroupIpAddressControl.Text.ToString().Split('.');

            // Calculate the First IP address that will test Valid class D Multicast Address				
            int firstI = 0;
            // A blank first field leaves firstI at 0. The blank checks below then report the
            // problem before the zero check is reached.
            if (ipField[0] != "")
            {
                firstI = Convert.ToInt32(ipField[0]);
            }

            bool ipValid = true;
            // When the customized UDP box is unchecked, the address is not checked at all, because
            // GetUIData then saves the default group.
            if (!bFormLoading && customizedUDPSettingsCheckBox.Checked)
            {
                int itemIndex = 0;
                string errorString = string.Empty;

                if (udpGroupIpAddressControl.Blank)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_BLANKIP");
                }
                else if (udpGroupIpAddressControl.AnyBlank)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_BLANKBYTEINIP");

                    // Finds the first empty field among fields 1 to 3 so focus can go to it. If
                    // none of them is empty, itemIndex stays 0.
                    if (ipField[1] == "")
                    {
                        itemIndex = 1;
                    }
                    else if (ipField[2] == "")
                    {
                        itemIndex = 2;
                    }
                    else if (ipField[3] == "")
                    {
                        itemIndex = 3;
                    }
                }
                else if (firstI == 0)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPSTARTWITHZERO");
                }
                else if (firstI <= 126)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSANOTALLOWED");
                }
                else if (firstI == 127)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPLOOPBACKADDRESS");
                }
                else if (firstI >= 128 && firstI <= 191)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSBNOTALLOWED");
                }
                else if (firstI >= 192 && firstI <= 223)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSCNOTALLOWED");
                }
                else if (firstI >= 224 && firstI <= 239)
                {
                    if (ipField[3] == "0")
                    {
                        errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPNETWORKID");
                        itemIndex = 3;
                    }
                    else if (ipField[3] == "255")
                    {
                        errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPBROADCASTIP");
                        itemIndex = 3;
                    }
                }
                else if (firstI > 239)
                {
                    errorString = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSENOTALLOWED");
                }

                // An empty errorString means the address passed every class test.
                if (errorString != string.Empty)
                {
                    if (promptFix)
                    {
                        // In prompt mode, focus moves to the bad field only if the user answers
                        // yes. The method still returns false either way.
                        if (this.YesToPrompt(ThisUtils.GetResourceString("PROGRAMOPTIONS_WARNING_FIXUDPERROR", errorString), true))
                        {
                            // Set focus to the bad Class D IP Address field (if any)
                            if (itemIndex >= 0 && itemIndex <= 3)
                            {
                                udpGroupIpAddressControl.SetFieldFocus(itemIndex);
                            }
                        }
                    }
                    else
                    {
                        this.ShowError(errorString);
                        // Set focus to the bad Class D IP Address field (if any)
                        udpGroupIpAddressControl.SetFieldFocus(itemIndex);
                    }
                    ipValid = false;
                }
                else
                {
                    return ipValid;
                }
            }
            return ipValid;
        }

        /// <summary>
        /// Runs only when IP scanning is enabled. Each failure throws an exception carrying a
        /// localized message and records the control to focus. The catch block shows the message if
        /// prompt is true, focuses that control when it can, and returns false.
        /// </summary>
        bool ValidateScanIPData(bool prompt)
        {
            bool valid = true;
            Control control = null;
            try
            {
                if (scanIPCheckBox.Checked)
                {
                    string[] ipList = extraIPsTextBox.Text.Trim().Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ipList.Length > 0)
                    {
                        foreach (var ip in ipList)
                        {
                            if (!GeneralUtility.IsValidIpAddress(ip))
                            {
                                control = extraIPsTextBox;
                                throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_INVALIDSTATICIP", ip));
                            }
                        }
                    }

                    // A range is checked only when all four start fields are filled. An incomplete
                    // start address is allowed as long as extra IPs are given.
                    if (!startIPAddressControl.AnyBlank)
                    {
                        string startIPStr = startIPAddressControl.Text;

                        if (GeneralUtility.IsValidIpAddress(startIPStr))
                        {
                            if (String.IsNullOrEmpty(endIPAddressNumericUpDown.Text))
                            {
                                control = endIPAddressNumericUpDown;
                                throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_ENDIPEMTPY"));
                            }

                            // Start and End IP Address
                            uint startIP = GeneralUtility.InternetStringToNumber(startIPStr);
                            // The end control holds at most 254, so the cast to byte does not lose
                            // digits.
                            byte endIP = (byte)endIPAddressNumericUpDown.Value;

                            // A start address ending in .0 or .255 is rejected as a scan start.
                            if ((startIP & 0xFF) == 0xFF || (startIP & 0xFF) == 0)  // StartIP can not be 255 or 0
                            {
                                control = startIPAddressControl;
                                throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_INVALIDIPENDING"));
                            }

                            if (endIP == 0 || endIP == 0xFF) // EndIP can not be 255 or 0
                            {
                                control = endIPAddressNumericUpDown;
                                throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_INVALIDIPENDING"));
                            }
                        }
                    }

                    // Scanning needs at least one target: either a complete start address or at
                    // least one extra IP.
                    if (startIPAddressControl.AnyBlank && ipList.Length == 0)
                    {
                        throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_NOIPSPECIFIED"));
                    }
                }
            }
            catch (Exception ex)
            {
                if (prompt)
                {
                    this.ShowError(ex.Message);
                }

                if (control != null && control.CanFocus)
                {
                    control.Focus();
                }
                valid = false;
            }
            return valid;
        }

        #endregion

        #region Time Out

        /// <summary>
        /// Stores the current static timeout values under fixed keys. UpdateCommunicationTimeout
        /// reads them back using the same key names, so the two methods must be kept in step.
        /// </summary>
        private void GetCommunicationTimeout(PropertyList props)
        {
            props.SetProperty("ConnectTimeout", CommunicationTimeout.ConnectTimeout);
            props.SetProperty("PingTimeout", CommunicationTimeout.PingTimeout);
            props.SetProperty("MulticastTimeout", CommunicationTimeout.MulticastTimeout);
            props.SetProperty("FtpCommandTimeout", CommunicationTimeout.FtpCommandTimeout);
            props.SetProperty("GeneralTcpCommandTimeout", CommunicationTimeout.GeneralTcpCommandTimeout);
            props.SetProperty("BuildMessageTcpCommandTimeout", CommunicationTimeout.BuildMessageTcpCommandTimeout);
            props.SetProperty("ReloadConfigTcpCommandTimeout", CommunicationTimeout.ReloadConfigTcpCommandTimeout);
            props.SetProperty("TcpPrintTimeout", TcpPrintServer.TcpPrintTimeout);

        }

        /// <summary>
        /// Each lookup falls back to the current static value when a key cannot be read as an
        /// integer. The results go into Host.Settings; this method does not change the static
        /// CommunicationTimeout values.
        /// </summary>
        private void UpdateCommunicationTimeout(PropertyList props)
        {
            Host.Settings.ConnectTimeout = props.GetIntProperty("ConnectTimeout", CommunicationTimeout.ConnectTimeout);
            Host.Settings.PingTimeout = props.GetIntProperty("PingTimeout", CommunicationTimeout.PingTimeout);
            Host.Settings.MulticastTimeout = props.GetIntProperty("MulticastTimeout", CommunicationTimeout.MulticastTimeout);
            Host.Settings.FtpCommandTimeout = props.GetIntProperty("FtpCommandTimeout", CommunicationTimeout.FtpCommandTimeout);
            Host.Settings.GeneralTcpCommandTimeout = props.GetIntProperty("GeneralTcpCommandTimeout", CommunicationTimeout.GeneralTcpCommandTimeout);
            Host.Settings.BuildMessageTcpCommandTimeout = props.GetIntProperty("BuildMessageTcpCommandTimeout", CommunicationTimeout.BuildMessageTcpCommandTimeout);
            Host.Settings.ReloadConfigTcpCommandTimeout = props.GetIntProperty("ReloadConfigTcpCommandTimeout", CommunicationTimeout.ReloadConfigTcpCommandTimeout);
            Host.Settings.TcpPrintTimeout = props.GetIntProperty("TcpPrintTimeout", TcpPrintServer.TcpPrintTimeout);
        }
        #endregion

        #region Helper
        /// <summary>
        /// Copies every control into Host.Settings, starting with the port, the multicast and scan
        /// settings, then the flags, timeouts, default printer mode and language. It returns true
        /// on every path.
        /// </summary>
        private bool GetUIData()
        {
            Host.Settings.PrinterPort = (int)tcpPortNumericUpDown.Value;

            // A customized multicast group that equals the built-in default IP and port is saved
            // as not customized, and the checkbox is cleared to match.
            if (customizedUDPSettingsCheckBox.Checked && udpGroupIpAddressControl.Text == AppSettings.DEFAULT_MULTICASTGROUP_IP && udpPortNumericUpDown.Value == AppSettings.DEFAULT_MULTICASTGROUP_PORT)
            {
                customizedUDPSettingsCheckBox.Checked = false;
            }
            Host.Settings.CustomizedMulticastSettings = customizedUDPSettingsCheckBox.Checked;
            if (customizedUDPSettingsCheckBox.Checked)
            {
                Host.Settings.MulticastIp = udpGroupIpAddressControl.Text;
                Host.Settings.MulticastPort = (int)udpPortNumericUpDown.Value;
            }
            else
            {
                Host.Settings.MulticastIp = AppSettings.DEFAULT_MULTICASTGROUP_IP;
                Host.Settings.MulticastPort = AppSettings.DEFAULT_MULTICASTGROUP_PORT;
            }
            Host.Settings.ScanIPMode = scanIPCheckBox.Checked;
            Host.Settings.ExtraIPs = extraIPsTextBox.Text.Trim();

            // The range is stored only for a complete, valid start address; otherwise both StartIP
            // and EndIP are saved as empty strings.
            if (!startIPAddressControl.AnyBlank && GeneralUtility.IsValidIpAddress(startIPAddressControl.Text))
            {
                uint startIP = GeneralUtility.InternetStringToNumber(startIPAddressControl.Text);
                uint endIP = startIP;

                if (!String.IsNullOrEmpty(endIPAddressNumericUpDown.Text))
                {
                    endIP = (startIP & 0xFFFFFF00) + (byte)endIPAddressNumericUpDown.Value;
                }

                Host.Settings.StartIP = GeneralUtility.InternetNumberToString(startIP);
                Host.Settings.EndIP = GeneralUtility.InternetNumberToString(endIP);
            }
            else
            {
                Host.Settings.StartIP = string.Empty;
                Host.Settings.EndIP = string.Empty;
            }

            Host.Settings.AutoRefreshPrinterStatus = refreshPrinterConnectionCheckBox.Checked;
            Host.Settings.LogCommunication = logCommunicationDataCheckBox.Checked;
            Host.Settings.FtpUsePassive = ftpUsePassiveCheckBox.Checked;
            Host.Settings.NotToPrintRefImage = notToPrintRefImageCheckBox.Checked;
            Host.Settings.KeepOriginalPrintImages = keepOriginalImagesCheckBox.Checked;
            Host.Settings.KeepCompletedPrintDoc = keepPrintDocCheckBox.Checked;
            Host.Settings.LoadExistingZPL = loadExistingZPLCheckBox.Checked;
            Host.Settings.PollPrintFile = pollFileCheckBox.Checked;
            Host.Settings.PollPrintFileInterval = (int)pollFileIntervalNumericUpDown.Value;

            UpdateCommunicationTimeout(_communicationTimeoutProps);

            // Exactly one radio button in the group is checked, so this chain maps it to a single
            // override mode, with no override as the fallback.
            if (defaultPrinterFileRadioButton.Checked)
            {
                Host.Settings.DefaultPrinterOverride = DefaultPrinterOverrideEnum.ExternalFile;
            }
            else if (defaultPrinterPromptRadioButton.Checked)
            {
                Host.Settings.DefaultPrinterOverride = DefaultPrinterOverrideEnum.PromptUser;
            }
            else
            {
                Host.Settings.DefaultPrinterOverride = DefaultPrinterOverrideEnum.NoOverride;
            }

            Host.Settings.DefaultPrinterExternalFileName = defaultPrinterFileTextBox.Text.Trim();

            // Language setting
            LanguageItem item = languageComboBox.SelectedItem as LanguageItem;
            if (item != null)
            {
                Host.Language = item.Id;
            }

            return true;
        }

        private void UpdateControlStatus()
        {
            // Chained assignment: every UDP control takes the customized checkbox's state, and in
            // the same way the scan range controls follow the scan checkbox and the poll interval
            // follows the poll checkbox.
            udpGroupLabel.Enabled = udpGroupIpAddressControl.Enabled =
            udpPortLabel.Enabled = udpPortNumericUpDown.Enabled = customizedUDPSettingsCheckBox.Checked;

            extraIPsLabel.Enabled =
            extraIPsTextBox.Enabled = startIPAddressLabel.Enabled =
            startIPAddressControl.Enabled =
            endIPAddressLabel.Enabled = endIPAddressPrefixLabel.Enabled = endIPAddressNumericUpDown.Enabled =
            scanIPCheckBox.Checked;

            pollFileIntervalLabel.Enabled = pollFileIntervalNumericUpDown.Enabled = pollFileCheckBox.Checked;
        }

        #endregion

        /// <summary>
        /// Initialize the supported Language Combo box
        /// </summary>
        public void InitializeSupportedLanguageList()
        {
            // Builds the combo items from the language list in the settings. A null list is
            // treated as a broken installation and throws an exception.
            PropertyList languageList = Host.Settings.GetLanguageList();
            if (languageList is null)
            {
                throw new Exception("Invalid system settings file detected. Please reinstall the Print Monitor.");
            }

            languageComboBox.Items.Clear();

            bool found = false;
            string dllFileName;
            LanguageItem item;

            foreach (var keyValuePair in languageList.Properties)
            {
                // English is always listed. Any other language is listed only if its satellite
                // resource DLL exists in a subfolder of Host.BinFolder named after the key.
                if (keyValuePair.Key.Equals("en", StringComparison.OrdinalIgnoreCase))
                {
                    found = true;
                }
                else
                {
                    dllFileName = $"{Host.BinFolder}{keyValuePair.Key}\\NorleRio.PrintMonitor.resources.dll";
                    found = File.Exists(dllFileName);
                }
                if (found)
                {
                    // Each item takes the key as its Id, which ProgramOptionsForm_Load compares
                    // with Host.Language, and receives the entry's value as its third argument.
                    item = new LanguageItem(keyValuePair.Key, null, keyValuePair.Value);
                    languageComboBox.Items.Add(item);
                }
            }
        }
    }
}
