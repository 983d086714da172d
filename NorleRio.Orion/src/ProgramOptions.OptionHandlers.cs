/*
 * Drives the options dialog's interactive behaviour: it keeps the barcode combo boxes consistent
 * with each other and with the selected symbology's BarcodeSetting limits, toggles the
 * alternate-folder, security, UDP and IP-scan controls, and validates input before the dialog
 * closes. Each barcode update method rebuilds one combo from the setting and from values already
 * shown in sibling combos, so they must run in dependency order: height before text height, and
 * narrow bar width before spread factor. The change handlers act only while their control has
 * focus, and they re-run just the downstream updates. The shared bFormLoading flag suppresses
 * prompts while the form is being filled, and _inEnableSecurityModeProcess blocks re-entry while
 * the security checkbox is being reset. On OK, UDP validation, scan-IP validation and GetUIData
 * must all pass before DialogResult becomes OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
    internal partial class ProgramOptions : OrionFormBase
    {
        #region Barcode UI
        /// <summary>
        /// Rebuilds the human-readable text height list. It is filled only when HR text is on and a
        /// text position is chosen. Allowed heights are the font manager's heights that fit two
        /// units below the barcode height, further capped by MaxTextHeight when that is positive.
        /// Example: barcode height 20 and MaxTextHeight 12 give a cap of 12 (18 capped), so only
        /// heights up to 12 are listed. An empty list leaves the combo disabled.
        /// </summary>
        private void Barcode_UpdateTextHeightList
          (BarcodeSetting setting, int defaultValue)
        {
            BarcodeTextPositionEnum textPosition =
              Barcode_GetSelectedTextPosition();
            int[] heightList =
              Host.FontManagerInstance.GetBarcodeHRTextList(true);

            // Zero or less means reuse the combo's current value, passing the setting's
            // DefaultTextHeight to the reader as its default argument.
            int newHeight = defaultValue;
            if (newHeight <= 0)
                newHeight =
                  GetComboBoxIntValue(comboBox_HumanReadableHeight,
                    setting.DefaultTextHeight);

            // Clearing first means every path below leaves only heights valid for the current
            // barcode height, and the Enabled line at the end relies on the resulting item count.
            comboBox_HumanReadableHeight.Items.Clear();
            if (setting.HRText && textPosition != BarcodeTextPositionEnum.None)
            {
                int barcodeHeight = GetComboBoxIntValue(comboBox_BarcodeHeight, 0);
                int maxTextHeight = 0;
                // A barcode height of 2 or less leaves maxTextHeight at 0, so nothing is listed
                // and the combo ends up disabled.
                if (barcodeHeight > 2)
                {
                    maxTextHeight = barcodeHeight - 2;
                    if (setting.MaxTextHeight > 0 && maxTextHeight > setting.MaxTextHeight)
                        maxTextHeight = setting.MaxTextHeight;
                }
                if (maxTextHeight > 0)
                {
                    // Tracks the largest height actually added; this can differ from the last one
                    // added if the font list is not sorted.
                    int lastListItem = 0;
                    for (int i = 0; i < heightList.Length; ++i)
                    {
                        if (heightList[i] <= maxTextHeight)
                        {
                            comboBox_HumanReadableHeight.Items.Add(heightList[i]);
                            if (lastListItem < heightList[i])
                                lastListItem = heightList[i];
                        }
                    }
                    // A wanted height that no longer fits drops to the largest listed one, e.g. a
                    // wanted 16 with 12 as the largest listed becomes 12.
                    if (newHeight > lastListItem)
                    {
                        newHeight = lastListItem;
                    }
                    // The membership test runs against the full font list, not the filtered items;
                    // a wanted height of 0 (nothing was listed) also lands here.
                    if (Array.IndexOf(heightList, newHeight) < 0 && heightList.Length > 0)
                    {
                        // Just take one in the middle of list
                        newHeight = heightList[heightList.Length / 2];
                    }

                    SetComboBoxIntValue(comboBox_HumanReadableHeight, newHeight);
                }
            }

            comboBox_HumanReadableHeight.Enabled 
                = (comboBox_HumanReadableHeight.Items.Count > 0);
        }

        /// <summary>
        /// Rebuilds the narrow bar width list as every integer from 1 to the GetMaxNarrowBar
        /// result, and clamps the wanted value into that range. Example: a maximum of 4 and a
        /// wanted 6 give items 1 to 4, with 4 selected. A non-positive maximum leaves the list
        /// empty and the combo disabled. The spread factor list reads this combo, so refresh it
        /// after this one.
        /// </summary>
        private void Barcode_UpdateNarrowBarWidthList
          (BarcodeSetting setting, int defaultValue)
        {
            // Zero or less means reuse the combo's current value, passing DefaultNarrowBar to the
            // reader as its default argument.
            int newValue = defaultValue;
            if (newValue <= 0)
                newValue =
                  GetComboBoxIntValue(comboBox_NarrowBarWidth,
                    setting.DefaultNarrowBar);

            int minNarrowBar = 1;
            int maxNarrowBar = setting.GetMaxNarrowBar(null);

            comboBox_NarrowBarWidth.Items.Clear();
            if (maxNarrowBar > 0)
            {
                for (int v = minNarrowBar; v <= maxNarrowBar; ++v)
                {
                    comboBox_NarrowBarWidth.Items.Add(v);
                }
                if (newValue < minNarrowBar) newValue = minNarrowBar;
                if (newValue > maxNarrowBar) newValue = maxNarrowBar;

                SetComboBoxIntValue(comboBox_NarrowBarWidth, newValue);
            }
            comboBox_NarrowBarWidth.Enabled 
                = (comboBox_NarrowBarWidth.Items.Count > 0);
        }

        /// <summary>
        /// Rebuilds the spread factor list from MinSpreadFactor up to MaxSpreadFactor, lowered to
        /// one less than the narrow bar width shown in its combo. Example: narrow bar 3 and
        /// MaxSpreadFactor 5 give a cap of 2, so items run from the minimum to 2. When the narrow
        /// bar combo yields 0, the setting's maximum is used unchanged.
        /// </summary>
        private void Barcode_UpdateSpreadFactorList
          (BarcodeSetting setting, int defaultValue)
        {
            // Here 0 is a usable spread factor, so only a negative defaultValue means reuse the
            // combo text. Text that does not parse becomes -1, which then selects
            // DefaultSpreadFactor.
            int newValue = defaultValue;
            if (newValue < 0)
            {
                if (!int.TryParse(comboBox_SpreadFactor.Text, out newValue))
                {
                    newValue = -1; // invalid value, use default
                }
            }
            if (newValue <= -1) newValue = setting.DefaultSpreadFactor;

            comboBox_SpreadFactor.Items.Clear();
            if (setting.MaxSpreadFactor > 0)
            {
                int maxSpreadFactor = setting.MaxSpreadFactor;
                int narrowbarWidth =
                  GetComboBoxIntValue(comboBox_NarrowBarWidth, 0);
                if (narrowbarWidth > 0)
                {
                    if (maxSpreadFactor > narrowbarWidth - 1)
                        maxSpreadFactor = narrowbarWidth - 1;
                }
                for (int v = setting.MinSpreadFactor; v <= maxSpreadFactor; ++v)
                {
                    comboBox_SpreadFactor.Items.Add(v);
                }
                // Clamping to the listed range lets SelectedItem match an existing item; the items
                // are boxed ints, so the selection matches by value.
                if (newValue < setting.MinSpreadFactor) newValue = setting.MinSpreadFactor;
                if (newValue > maxSpreadFactor) newValue = maxSpreadFactor;

                comboBox_SpreadFactor.SelectedItem = newValue;
            }
            comboBox_SpreadFactor.Enabled 
                = (comboBox_SpreadFactor.Items.Count > 0);
        }

        /// <summary>
        /// Rebuilds the ratio list from the BarcodeRatioValues entries inside MinRatio..MaxRatio
        /// and clamps the wanted ratio into that range. A negative defaultValue means reuse the
        /// combo's current ratio, with DefaultRatio passed to the reader. A non-positive MaxRatio
        /// leaves the combo empty and disabled.
        /// </summary>
        private void Barcode_UpdateRatioList(BarcodeSetting setting, double defaultValue)
        {
            double newValue = defaultValue;
            if (newValue < 0) newValue = GetComboBoxDoubleValue(comboBox_Ratio, setting.DefaultRatio);

            // Format ratio combobox
            comboBox_Ratio.Items.Clear();
            if (setting.MaxRatio > 0)
            {
                for (int i = 0; i < BarcodeRatioValues.Length; i++)
                {
                    if (BarcodeRatioValues[i] >= setting.MinRatio
                      && BarcodeRatioValues[i] <= setting.MaxRatio)
                    {
                        comboBox_Ratio.Items.Add(BarcodeRatioValues[i]);
                    }
                }
                if (newValue < setting.MinRatio) newValue = setting.MinRatio;
                if (newValue > setting.MaxRatio) newValue = setting.MaxRatio;

                SetComboBoxDoubleValue(comboBox_Ratio, newValue);
            }
            comboBox_Ratio.Enabled = (comboBox_Ratio.Items.Count > 0);
        }

        // If barcodeSetting changes for a certain barcode type, new settings are updated here
        private void Barcode_LoadSymbologyDefault(BarcodeSymbologyEnum symbology)
        {
            BarcodeSetting setting =
              BarcodeElementModel.GetBarcodeSetting(symbology);

            // Order matters: text height reads the height combo and spread factor reads the narrow
            // bar combo, so each runs after the one it depends on. Each -1 means derive the value
            // from the combo's current content or from the setting's defaults.
            Barcode_UpdateHeightList(setting, -1);
            Barcode_UpdateTextPositionList(setting, -2); // Don't change text position
            Barcode_UpdateTextHeightList(setting, -1);
            Barcode_UpdateNarrowBarWidthList(setting, -1);
            Barcode_UpdateSpreadFactorList(setting, -1);
            Barcode_UpdateRatioList(setting, -1);
        }

        private void comboBox_BarcodeSymbology_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change the user makes while the combo has focus reloads the defaults;
            // selections set from code while focus is elsewhere leave the other barcode combos as
            // they are.
            if (!comboBox_BarcodeSymbology.Focused) return;

            BarcodeSymbologyEnum symbology = Barcode_GetSelectedSymbology();
            Barcode_LoadSymbologyDefault(symbology);
        }

        private void comboBox_BarcodeHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!comboBox_BarcodeHeight.Focused) return;

            BarcodeSymbologyEnum symbology = Barcode_GetSelectedSymbology();
            BarcodeSetting setting =
              BarcodeElementModel.GetBarcodeSetting(symbology);

            // A new barcode height changes the room left for text, so the text position list is
            // refreshed first and then the text height list recomputes its cap from the new
            // height.
            Barcode_UpdateTextPositionList(setting, -2); // Don't change text position

            Barcode_UpdateTextHeightList(setting, -1);
        }

        private void comboBox_BarcodeHeight_Leave(object sender, EventArgs e)
        {
            // Reusing the selection handler on Leave lets a height typed into the box refresh the
            // text lists too; the handler's focus check still applies.
            comboBox_BarcodeHeight_SelectedIndexChanged(sender, e);
        }

        private void comboBox_HumanReadableJustification_SelectedIndexChanged
          (object sender, EventArgs e)
        {
            // A change here rebuilds only the text height list; the other barcode combos are left
            // alone.
            if (!comboBox_HumanReadableJustification.Focused) return;

            BarcodeSymbologyEnum symbology = Barcode_GetSelectedSymbology();
            BarcodeSetting setting =
              BarcodeElementModel.GetBarcodeSetting(symbology);

            Barcode_UpdateTextHeightList(setting, -1);
        }

        private void comboBox_NarrowBarWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new narrow bar width changes the spread factor cap (width minus one), so only that
            // list is rebuilt.
            if (!comboBox_NarrowBarWidth.Focused) return;

            BarcodeSymbologyEnum symbology = Barcode_GetSelectedSymbology();
            BarcodeSetting setting =
              BarcodeElementModel.GetBarcodeSetting(symbology);

            Barcode_UpdateSpreadFactorList(setting, -1);
        }
        #endregion

        #region Alt Path UI
        /// <summary>
        /// Choosing the alternate folder enables the path box and browse button and shows the
        /// local-server checkbox; unchecking disables and hides them without clearing the path.
        /// </summary>
        private void radioButton_Alternate_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = radioButton_Alternate.Checked;

            textBox_AlternatePath.Enabled = enabled;
            button_Browse.Enabled = enabled;
            useLocalServerSettingCheckBox.Visible = enabled;
            
            
            if (enabled)
            {
                // Opens the folder browser straight away when the path is empty, but not while the
                // form is loading, so filling the form never pops up a dialog.
                if (!bFormLoading && textBox_AlternatePath.Text == String.Empty)
                {
                    button_Browse_Click(sender, e); // Very helpful
                }
            }
        }

        /// <summary>
        /// Lets the user pick a folder, starting from the current path text. A null or empty result
        /// leaves the text unchanged. A pick equal to the normalized default print node folder
        /// (compared case-insensitively) counts as choosing the default: the path is cleared and
        /// the Default option is selected instead.
        /// </summary>
        private void button_Browse_Click(object sender, EventArgs e)
        {
            string defaultPath = FileIOUtility.NormalizeFolderName(Host.PrintNodeFolder);
            string folder = textBox_AlternatePath.Text.Trim();
            folder =
              FileIOUtility.BrowseFolderDialog(
                this,
                true,
                ThisUtils.GetResourceString("OPTIONS_TITLE_SELECTMESSAGEFOLDER"),
                folder,
                Environment.SpecialFolder.Desktop);
            if (folder != null && folder != String.Empty)
            {
                if (folder.Equals(defaultPath, StringComparison.OrdinalIgnoreCase))
                {
                    folder = String.Empty;
                    radioButton_Default.Checked = true;
                }
                textBox_AlternatePath.Text = folder;
            }
        }
        #endregion

        #region Import/Export Node
        private void button_Import_Click(object sender, EventArgs e)
        {
            UIFactory.ImportPrintNodeUI(this);
        }

        private void button_Export_Click(object sender, EventArgs e)
        {
            UIFactory.ExportPrintNodeUI(this);
        }
        #endregion

        #region Login Control
        /// <summary>
        /// Turning security mode on requires the Admin user to have a password, so an Admin with
        /// none must set one first. Otherwise, changing the mode in either direction needs an Admin
        /// login, which is skipped when a password was just set. Failure paths reset the checkbox
        /// and throw an exception with an empty message, which the catch treats as a silent cancel;
        /// other exception messages are shown as errors.
        /// </summary>
        private void checkBox_EnableSecurityMode_CheckedChanged(object sender, EventArgs e)
        {
            // Resetting Checked inside this handler raises CheckedChanged again, and this flag
            // makes that nested call return at once so the reset does not restart the password or
            // login flow. The outer call updates the dependent controls at its end.
            if (_inEnableSecurityModeProcess) return;
            _inEnableSecurityModeProcess = true;
            // While the form is loading, only the dependent controls below are updated and no
            // dialogs are shown.
            if (!bFormLoading)
            {
                try
                {
                    bool newMode = checkBox_EnableSecurityMode.Checked;

                    bool isUserPasswordChanged = false;

                    // Get user data
                    UserModel admin = Host.UserManagerInstance.GetUser("Admin");
                    // set password upon activation
                    if (newMode)
                    {
                        // With an empty Admin password, the password dialog must succeed before
                        // the mode can be enabled. On success the returned model replaces admin,
                        // so the updated model becomes the current user further down.
                        if (admin.IsEmptyPassword())
                        {
                            GeneralUtility.ShowInformation(this,
                              ThisUtils.GetResourceString("PROGRAMOPTIONS_INFO_SETADMINPWD"));
                            using (UserChangePasswordForm dlg = new UserChangePasswordForm())
                            {
                                if (dlg.SelectDataUI(this, admin, true, true))
                                {
                                    admin = dlg.GetData() as UserModel;
                                    isUserPasswordChanged = true;
                                }
                                else
                                {
                                    checkBox_EnableSecurityMode.Checked = false;
                                    // The empty message keeps the catch silent, and the mode
                                    // change below is skipped.
                                    throw new Exception("");
                                }
                            }
                        }
                    }

                    // change UserManager mode
                    if (newMode != UserManager.SecurityModeEnabled)
                    {
                        // The mode changes only when the checkbox differs from UserManager's
                        // current state; a password set just above stands in for the Admin login.
                        if (!isUserPasswordChanged)
                        {
                            UserLoginForm form = new UserLoginForm();
                            try
                            {
                                // The Admin login must succeed to switch modes; on cancel the
                                // checkbox returns to the mode UserManager still holds.
                                if (form.SelectDataUI(this, admin, true, false))
                                {
                                    Host.UserManagerInstance.EnableSecurityMode(newMode, false);
                                }
                                else
                                {
                                    checkBox_EnableSecurityMode.Checked = UserManager.SecurityModeEnabled;
                                    throw new Exception("");
                                }
                            }
                            finally
                            {
                                if (form != null)
                                    form.Dispose();
                            }
                        }
                        else
                        {
                            // since we just changed password, we want to login directly
                            Host.UserManagerInstance.EnableSecurityMode(newMode, false);
                        }
                    }

                    // change current user
                    Host.User = UserManager.SecurityModeEnabled ? admin : null;
                }
                catch (Exception ex)
                {
                    // Exceptions with an empty message are the cancel signal thrown above and are
                    // not reported.
                    if (!String.IsNullOrEmpty(ex.Message))
                    {
                        GeneralUtility.ShowError(this, ex.Message);
                    }
                }
            }

            // These read the checkbox after any reset above, so a cancelled or failed change
            // leaves the dependent controls matching the actual mode.
            button_UserMgmt.Enabled = checkBox_EnableSecurityMode.Checked;

            loginControlGroupBox.Enabled = checkBox_EnableSecurityMode.Checked;
            // The lockout controls depend on Host.User, which may have just changed, so their
            // state is recomputed even though the lockout checkbox itself did not change.
            enbaleLockoutCheckBox_CheckedChanged(enbaleLockoutCheckBox, null);

            _inEnableSecurityModeProcess = false;
        }

        private void button_UserMgmt_Click(object sender, EventArgs e)
        {
            // only admin can manage the accounts
            if (checkBox_EnableSecurityMode.Checked && Host.User != null && Host.User.UserRole == UserRoleEnum.Admin)
            {
                // The dialog is modal to this form and is disposed when it closes.
                using (UserManagementForm frm = new UserManagementForm())
                {
                    frm.ShowDialog(this);
                }
            }
            else
            {
                // you need to be logged in as the admin to proceed
                GeneralUtility.ShowWarning(this,
                  ThisUtils.GetResourceString("PROGRAMOPTIONS_WARNING_ADMINONLY"));
            }
        }

        /// <summary>
        /// The four lockout fields are editable only when lockout is checked and the current user
        /// is an Admin. After a security change made outside loading, Host.User is null whenever
        /// the mode is off, so the fields stay disabled.
        /// </summary>
        private void enbaleLockoutCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // following the Enable password configuration, assuming only admin shows the setting
            if (enbaleLockoutCheckBox.Checked && Host.User != null && Host.User.UserRole == UserRoleEnum.Admin)
            {
                maxRetriesBeforeLockoutLabel.Enabled =
                  maxRetriesBeforeLockoutNumericUpDown.Enabled =
                  lockoutTimeLabel.Enabled =
                  lockoutTimeNumericUpDown.Enabled = true;
            }
            else
            {
                maxRetriesBeforeLockoutLabel.Enabled =
                  maxRetriesBeforeLockoutNumericUpDown.Enabled =
                  lockoutTimeLabel.Enabled =
                  lockoutTimeNumericUpDown.Enabled = false;
            }
        }
        #endregion

        #region IP Collecting UI
        /// <summary>
        /// Enabling custom UDP settings asks for confirmation, except while the form is loading.
        /// Declining unchecks the box, which re-enters this handler through the else branch; that
        /// branch disables the fields and resets them to the defaults before the return here.
        /// </summary>
        private void checkBox_CustomizedUDPSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_CustomizedUDPSettings.Checked)
            {
                // Warn not to change these settings when accessing fails
                if (!bFormLoading && !GeneralUtility.YesToPrompt(this,
                  ThisUtils.GetResourceString("PROGRAMOPTIONS_WARNING_CHANGEUDP"), false))
                {
                    checkBox_CustomizedUDPSettings.Checked = false;
                    return;
                }
                label_UDPGroup.Enabled = true;
                ipAddressControl_UDPGroup.Enabled = true;
                label_UDPPort.Enabled = true;
                upDown_UDPPort.Enabled = true;
                // Puts focus on the first octet so the user can start typing the group address.
                ipAddressControl_UDPGroup.SetFieldFocus(0);
            }
            else
            {
                label_UDPGroup.Enabled = false;
                ipAddressControl_UDPGroup.Enabled = false;
                label_UDPPort.Enabled = false;
                upDown_UDPPort.Enabled = false;
                // Restore default settings
                ipAddressControl_UDPGroup.Text = AppSettings.DEFAULT_MULTICASTGROUP_IP;
                upDown_UDPPort.Value = AppSettings.DEFAULT_MULTICASTGROUP_PORT;
            }
        }

        private void ipAddressControl_UDPGroup_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Leaving the field only offers to go back to the faulty octet; e.Cancel is not set,
            // so the focus change goes ahead.
            if (!bFormLoading && checkBox_CustomizedUDPSettings.Checked)
            {
                ValidateUDPAddress(true);
            }
        }
        private bool ValidateUDPAddress(bool promptFix)
        {
            // The first octet is read from the control text, and an empty first field counts as 0.
            string[] ipArr = ipAddressControl_UDPGroup.Text.Split('.');
            int ip0 = 0;
            if (ipArr[0] != "") ip0 = Convert.ToInt32(ipArr[0]);

            bool dataValid = true;
            if (!bFormLoading && checkBox_CustomizedUDPSettings.Checked)
            {
                // pos is the octet to focus, 0 to 3. It stays 0 for errors about the first octet
                // and for a fully blank address.
                int pos = 0;
                string error = string.Empty;
                if (ipAddressControl_UDPGroup.Blank)
                {
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_BLANKIP");
                }
                else if (ipAddressControl_UDPGroup.AnyBlank)
                {
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_BLANKBYTEINIP");
                    // For a partly blank address, the first empty octet after the first one gets
                    // focus; a blank first octet keeps pos at 0.
                    if (ipArr[1] == "")
                        pos = 1;
                    else if (ipArr[2] == "")
                        pos = 2;
                    else if (ipArr[3] == "")
                        pos = 3;
                }
                else if (ip0 == 0)
                {  //0.0.0.0 is configure, not multi-cast
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPSTARTWITHZERO");
                }
                else if (ip0 <= 126)
                {  //class A
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSANOTALLOWED"); //reserved
                }
                else if (ip0 == 127)
                {  //loopback
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPLOOPBACKADDRESS"); //reserved for loopback, inter-process
                }
                else if (ip0 >= 128 && ip0 <= 191)
                {  //class B
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSBNOTALLOWED");
                }
                else if (ip0 >= 192 && ip0 <= 223)
                {  // class C
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSCNOTALLOWED");
                }
                else if (ip0 >= 224 && ip0 <= 239)
                {      // class D
                    if (ipArr[3] == "0") //network ID -- problem if as the destination
                    {
                        error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPNETWORKID");
                        pos = 3;
                    }
                    else if (ipArr[3] == "255")
                    {  //broadcast
                        error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_IPBROADCASTIP");
                        pos = 3;
                    }
                }
                else if (ip0 > 239)
                {  //class E
                    error = ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_CLASSENOTALLOWED");
                }
                if (error != string.Empty)
                {
                    // The answer only decides whether focus moves back to the octet; the address
                    // still counts as invalid.
                    if (promptFix)
                    {
                        if (GeneralUtility.YesToPrompt(this,
                          ThisUtils.GetResourceString("PROGRAMOPTIONS_WARNING_FIXUDPERROR", error), true))
                        {
                            if (pos >= 0 && pos <= 3)
                            {
                                ipAddressControl_UDPGroup.SetFieldFocus(pos);
                            }
                        }
                    }
                    else
                    {
                        GeneralUtility.ShowError(this, error);
                        ipAddressControl_UDPGroup.SetFieldFocus(pos);
                    }
                    dataValid = false;
                }
            }

            return dataValid;
        }

        /// <summary>
        /// A typed value outside the control's range restores the default TCP port, and a box left
        /// empty shows the current value again, so the field is not left blank.
        /// </summary>
        private void upDown_TcpPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int port = (int)upDown_TcpPort.Value;
            if (port < upDown_TcpPort.Minimum || port > upDown_TcpPort.Maximum)
            {
                upDown_TcpPort.Value = AppSettings.DEFAULT_TCP_PORT; // Restore default port
            }
            if (upDown_TcpPort.Text == String.Empty)
            {
                upDown_TcpPort.Text = ((int)upDown_TcpPort.Value).ToString();
            }
        }

        /// <summary>
        /// Follows the same rules as the TCP port, using the default multicast port.
        /// </summary>
        private void upDown_UDPPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int port = (int)upDown_UDPPort.Value;
            if (port < upDown_UDPPort.Minimum || port > upDown_UDPPort.Maximum)
            {
                upDown_UDPPort.Value = AppSettings.DEFAULT_MULTICASTGROUP_PORT; // Restore default port
            }

            if (upDown_UDPPort.Text == String.Empty)
            {
                upDown_UDPPort.Text = ((int)upDown_UDPPort.Value).ToString();
            }
        }

        /// <summary>
        /// All extra-IP and range fields follow the scan checkbox together.
        /// </summary>
        private void scanIPCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            extraIPsLabel.Enabled = scanIPCheckBox.Checked;
            extraIPsTextBox.Enabled = scanIPCheckBox.Checked;

            startIPAddressLabel.Enabled = scanIPCheckBox.Checked;
            startIPAddressControl.Enabled = scanIPCheckBox.Checked;

            endIPAddressLabel.Enabled = scanIPCheckBox.Checked;
            endIPAddressPrefixLabel.Enabled = scanIPCheckBox.Checked;
            endIPAddressNumericUpDown.Enabled = scanIPCheckBox.Checked;
        }


        private void startIPAddressControl_TextChanged(object sender, EventArgs e)
        {
            string ipAddressString = startIPAddressControl.Text;
            if (GeneralUtility.IsValidIpAddress(ipAddressString))
            {
                uint ipAddress = GeneralUtility.InternetStringToNumber(ipAddressString);
                string ipRoot = GeneralUtility.InternetNumberToString(ipAddress & 0xffffff00);
                endIPAddressPrefixLabel.Text = ipRoot.Substring(0, ipRoot.Length - 1);
                endIPAddressNumericUpDown.Minimum = ipAddress & 0xff;

            }
            else
            {
                endIPAddressNumericUpDown.Minimum = 1;
            }
        }


        /// <summary>
        /// Validates the IP scan inputs only when scanning is enabled. Each failure records the
        /// control to blame and throws an exception carrying the message. The catch shows the
        /// message when prompt is true, focuses that control if it can take focus, and returns
        /// false.
        /// </summary>
        private bool ValidateScanIPData(bool prompt)
        {
            bool ok = true;
            Control controlWithError = null;
            try
            {
                if (scanIPCheckBox.Checked)
                {
                    // generate ip list
                    string extraIPText = extraIPsTextBox.Text.Trim();
                    // Extra entries are split on commas or semicolons with empty pieces dropped,
                    // so "a,,b;" gives two items; each must be a single address or a range.
                    string[] ipItemList = extraIPText.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ipItemList.Length > 0)
                    {
                        foreach (string ipAddressOrRange in ipItemList)
                        {
                            if (!GeneralUtility.IsValidIPAddressOrRange(ipAddressOrRange))
                            {
                                controlWithError = extraIPsTextBox;
                                throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_INVALIDSTATICIP", ipAddressOrRange));
                            }
                        }
                    }

                    // read start ip
                    if (!startIPAddressControl.AnyBlank)
                    {
                        string ipAddressString = startIPAddressControl.Text;
                        if (GeneralUtility.IsValidIpAddress(ipAddressString))
                        {
                            if (String.IsNullOrEmpty(endIPAddressNumericUpDown.Text))
                            {
                                controlWithError = endIPAddressNumericUpDown;
                                throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_ENDIPEMTPY"));
                            }
                            else
                            {
                                uint ipAddress = GeneralUtility.InternetStringToNumber(ipAddressString);
                                byte endIPAddress = (byte)endIPAddressNumericUpDown.Value;
                                if ((ipAddress & 0xff) == 0xff || (ipAddress & 0xff) == 0)
                                {
                                    controlWithError = startIPAddressControl;
                                    throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_INVALIDIPENDING"));
                                }
                                if (endIPAddress == 0 || endIPAddress == 0xff)
                                {
                                    controlWithError = endIPAddressNumericUpDown;
                                    throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_INVALIDIPENDING"));
                                }
                            }
                        }
                    }

                    // A scan needs at least one source: a complete start address or at least one
                    // extra-IP entry.
                    if (startIPAddressControl.AnyBlank && ipItemList.Length == 0)
                    {
                        // user intends to add IP, but nothing specified
                        throw new Exception(ThisUtils.GetResourceString("PROGRAMOPTIONS_ERROR_NOIPSPECIFIED"));
                    }
                }
            }
            catch (Exception ex)
            {
                if (prompt)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                if (controlWithError != null && controlWithError.CanFocus)
                    controlWithError.Focus();
                ok = false;
            }
            return ok;
        }
        #endregion

        #region Logging and Communication Timeout
        /// <summary>
        /// Including all commands only applies while logging is on, so unticking logging also
        /// clears it.
        /// </summary>
        private void checkBox_LogCommunicationData_CheckedChanged(object sender, EventArgs e)
        {
            checkBox_includeAllCommands.Enabled = checkBox_LogCommunicationData.Checked;
            if (!checkBox_LogCommunicationData.Checked) checkBox_includeAllCommands.Checked = false;
        }

        /// <summary>
        /// Copies each current CommunicationTimeout value into the property list under a key named
        /// after it. UpdateCommunicationTimeout reads the same keys back, so a key renamed in one
        /// method must be renamed in the other.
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
            props.SetProperty("UpdatePrinterStatusInterval", CommunicationTimeout.UpdatePrinterStatusInterval);
            props.SetProperty("TabletQueryPrintStatusInterval", CommunicationTimeout.TabletQueryPrintStatusInterval);
            props.SetProperty("TabletReconnectInterval", CommunicationTimeout.TabletReconnectInterval);
            props.SetProperty("IpUpdateInterval", CommunicationTimeout.IpUpdateInterval);
        }

        /// <summary>
        /// Writes each timeout from the list into Host.Settings, passing the current
        /// CommunicationTimeout value as the fallback argument to GetIntProperty.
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
            Host.Settings.UpdatePrinterStatusInterval = props.GetIntProperty("UpdatePrinterStatusInterval", CommunicationTimeout.UpdatePrinterStatusInterval);
            Host.Settings.TabletQueryPrintStatusInterval = props.GetIntProperty("TabletQueryPrintStatusInterval", CommunicationTimeout.TabletQueryPrintStatusInterval);
            Host.Settings.TabletReconnectInterval = props.GetIntProperty("TabletReconnectInterval", CommunicationTimeout.TabletReconnectInterval);
            Host.Settings.IpUpdateInterval = props.GetIntProperty("IpUpdateInterval", CommunicationTimeout.IpUpdateInterval);
        }
		
		/// <summary>
		/// After a confirmation prompt that names the log folder, calls FileIOUtility on that
		/// folder with the "*.log" pattern, showing a wait cursor while it runs.
		/// </summary>
		private void deleteLogFilesButton_Click(
		  object sender, EventArgs e)
		{
			string logPath = Host.LogFolder;
			string prompt = ThisUtils.GetResourceString(
			  "PROGRAMOPTIONS_PROMPT_DELETELOG", logPath);
			if (GeneralUtility.YesToPrompt(this, prompt, true))
			{
				this.Cursor = Cursors.WaitCursor;
				FileIOUtility.DeleteAllFilesInFolderExcept(logPath, null, "*.log");
				this.Cursor = Cursors.Default;
			}
		}

        /// <summary>
        /// Edits the shared _communicationTimeoutProps in a modal dialog; values are read back from
        /// the dialog only on OK, and on any other result nothing is copied.
        /// </summary>
        private void timtoutButton_Click(object sender, EventArgs e)
        {
            using (CommunicationTimeoutForm form = new CommunicationTimeoutForm())
            {
                form.SetData(_communicationTimeoutProps);

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    form.GetData(_communicationTimeoutProps);
                }
            }
        }
        #endregion

        #region Dialog Button Events
        /// <summary>
        /// Clearing DialogResult first keeps the dialog open if any check fails. It is set to OK,
        /// which closes the modal form, only after UDP validation, IP scan validation and GetUIData
        /// all succeed. UDP validation runs without the fix prompt, so its error is shown directly.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.None;

            // Validate
            if (!ValidateUDPAddress(false)) return;

            // Validate
            if (!ValidateScanIPData(true)) return;

            bool forceRestart;
            if (!GetUIData(out forceRestart)) return;

            // ForceRestart is set only when GetUIData succeeds, so a caller can read it once the
            // dialog returns OK.
            this.ForceRestart = forceRestart;

            this.DialogResult = DialogResult.OK;
        }
        #endregion
    }// end class ProgramOption
}// end namespace NorleRio.Orion
