/*
 * Copies the program options dialog's controls back into Host.Settings and Host.PaintTheme, and
 * handles the dialog's colour pickers, colour presets and tool buttons. GetUIData does the saving:
 * it first checks that an alternate storage folder can be written to, returns false with nothing
 * saved if not, and otherwise writes every setting and reports through forceRestart whether the
 * user agreed to a restart. The colour labels are both the swatches and the place the edited
 * colours are kept: click handlers open one shared ColorDialog that keeps the label's existing
 * alpha, alpha up-downs change only the alpha, and GetUIData later copies each label's colour into
 * the theme. Picking a preset loads _selectedPaintTheme and repaints the labels, and GetUIData
 * copies that theme before it writes the label colours over it.
 */
using C1.Win.C1Ribbon;
using IPAddressControlLib;
using Neodynamic.WinControls.BarcodeProfessional;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UISquidCheckLog;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NorleRio.Orion
{
    internal partial class ProgramOptions : OrionFormBase
    {
        /// <summary>
        /// Returns false only when the alternate storage folder fails its check. In that case it
        /// returns before any write, so Host.Settings is left as it was. Otherwise it writes every
        /// option and returns true. forceRestart is true only when the storage path or the
        /// local-server flag changed and the user answered yes to the restart prompt.
        /// </summary>
        private bool GetUIData(out bool forceRestart)
        {
            forceRestart = false;
            string printNodeStorageLocation = string.Empty;
            if (this.radioButton_Alternate.Checked)
            {
                // The wait cursor covers the folder probe below and is reset before any error
                // message is shown.
                this.Cursor = Cursors.WaitCursor;
                printNodeStorageLocation = FileIOUtility.NormalizeFolderName(this.textBox_AlternatePath.Text);
                bool isPathUsable = Directory.Exists(printNodeStorageLocation);
                if (isPathUsable)
                {
                    // Checking that the folder exists is not enough, so a uniquely named subfolder
                    // is created and then deleted to prove the folder can be written to. The GUID
                    // keeps the probe from colliding with a folder that is already there.
                    string tempFolder = printNodeStorageLocation + "~tmp~" + GeneralUtility.GenerateGUID();
                    try
                    {
                        FileIOUtility.CreateFolder(tempFolder);
                        FileIOUtility.DeleteFolder(tempFolder);
                    }
                    catch
                    {
                        // Any exception from creating or deleting the probe folder marks the path
                        // as unusable, whatever its cause.
                        isPathUsable = false;
                    }
                }
                this.Cursor = Cursors.Default;
                if (!isPathUsable)
                {
                    // The error path switches to the tab that holds the path box and focuses it,
                    // so the user lands on the bad value. The message quotes the normalized path,
                    // not the raw text.
                    this.optionTabControl.SelectedTab = this.messageTabPage;
                    this.textBox_AlternatePath.Focus();
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPTIONS_ERROR_INVALIDPATH", new object[] { printNodeStorageLocation }));
                    return false;
                }
            }
            else
                printNodeStorageLocation = string.Empty;
            // Either change needs a restart. If the user declines, the new values are still saved
            // below, but forceRestart stays false.
            if (printNodeStorageLocation != this.startingPath || Host.Settings.UseLocalServerSetting != this.useLocalServerSettingCheckBox.Checked)
            {
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPTIONS_WARNING_FORCERESTART"), true))
                {
                    forceRestart = true;
                }
            }
            Host.Settings.PrintNodeStorageLocation = printNodeStorageLocation;
            // The local-server flag only applies with an alternate storage path, so it is forced
            // off when the default location (empty string) is used.
            if (string.IsNullOrEmpty(printNodeStorageLocation))
                Host.Settings.UseLocalServerSetting = false;
            else
                Host.Settings.UseLocalServerSetting = this.useLocalServerSettingCheckBox.Checked;
            // Typed text is used unless a list item is selected. The selected item wins, and the
            // "as string" cast gives null if the item is not a string.
            string fontFile = this.comboBox_PZFontType.Text;
            if (this.comboBox_PZFontType.SelectedItem != null)
                fontFile = this.comboBox_PZFontType.SelectedItem as string;
            int fontHeight = GetComboBoxIntValue(this.comboBox_PZFontHeight, 64);
            Host.Settings.PZFontFile = fontFile;
            Host.Settings.PZFontHeight = fontHeight;
            // The width is stored as the string at the same position in PZFontWidthValues as the
            // combo box's selected index, so the two must stay in the same order.
            Host.Settings.PZFontWidthX = PZFontWidthValues.GetValue(this.comboBox_PZFontWidth.SelectedIndex) as string;
            string dodFontType = this.GetComboBoxSelectedFont(this.comboBox_DODFontType);
            // The DOD and CIJ font settings are only overwritten when a font is selected. An empty
            // result keeps the previous value.
            if (!string.IsNullOrEmpty(dodFontType))
            {
                Host.Settings.DODFontFile = dodFontType;
            }
            string cijFont = this.GetComboBoxSelectedFont(this.comboBox_CIJFontType);
            if (!string.IsNullOrEmpty(cijFont))
            {
                Host.Settings.CIJFontFile = cijFont;
            }

            if (this.comboBox_CIJRasterMode.SelectedIndex >= 0)
            {
                // Combo index 0 maps to enum value -1, so the list has one leading entry before
                // enum value 0. When 9x7C is not allowed, any mode above CIJ_9x7B is shifted up
                // one value so that later list entries skip the missing one. For example, if
                // CIJ_9x7B were 3, index 5 gives 4, which becomes 5. The mode is stored by its
                // enum name.
                MessageModel.PrinterData.RasterModeEnum rasterMode = (MessageModel.PrinterData.RasterModeEnum)(this.comboBox_CIJRasterMode.SelectedIndex - 1);
                if (!Host.Settings.AllowRasterMode9x7C)
                {
                    if (rasterMode > MessageModel.PrinterData.RasterModeEnum.CIJ_9x7B)
                    {
                        rasterMode = (MessageModel.PrinterData.RasterModeEnum)((int)rasterMode + 1);
                    }
                }
                Host.Settings.CIJRasterMode = rasterMode.ToString();
            }

            // Barcode defaults are stored as named options in the "User.DefaultBarcode" section,
            // not as typed properties.
            Host.Settings.SetOption("User.DefaultBarcode", "Symbology", this.Barcode_GetSelectedSymbology());
            Host.Settings.SetOption("User.DefaultBarcode", "Height", GetComboBoxIntValue(this.comboBox_BarcodeHeight, 64));
            Host.Settings.SetOption("User.DefaultBarcode", "Text Position", this.Barcode_GetSelectedTextPosition());
            Host.Settings.SetOption("User.DefaultBarcode", "Text Height", GetComboBoxIntValue(this.comboBox_HumanReadableHeight, 0));
            Host.Settings.SetOption("User.DefaultBarcode", "Narrow Bar", GetComboBoxIntValue(this.comboBox_NarrowBarWidth, 2));
            Host.Settings.SetOption("User.DefaultBarcode", "Ratio", GetComboBoxDoubleValue(this.comboBox_Ratio, 0));
            Host.Settings.GS1DataStrictValidation = this.checkBox_GS1DataStrictValidation.Checked;
            // With no spread factor selected, the previously stored value is kept.
            if (this.comboBox_SpreadFactor.SelectedItem != null)
            {
                Host.Settings.SetOption("User.DefaultBarcode", "Spread Factor", comboBox_SpreadFactor.SelectedItem.ToString());
            }
            Host.Settings.DBPreviewRowCount = (int)this.NumericUpDown_DatabasePreviewRows.Value;
            Host.Settings.EmailWithOutlook = this.checkBox_EmailWithOutlook.Checked;
            Host.Settings.KeepOriginalGraphicSize = this.checkBox_KeepOriginalGraphicSize.Checked;
            Host.Settings.CheckUpdatesOnStartup = this.checkBox_CheckUpdatesOnStartup.Checked;
            Host.Settings.AutoZoomMode = (AutoZoomModeEnum)this.autoZoomModeComboBox.SelectedIndex;
            Host.Settings.DeleteElementWithoutConfirmation = this.checkBox_AlwaysDelete.Checked;
            Host.Settings.MidnightAs2400 = this.checkBox_MidnightAs2400.Checked;
            Host.Settings.SelectAllMessagesByDefaultInExport = this.checkBox_SelectAllMessages.Checked;
            Host.Settings.SkipBarcodeErrorMsg = this.checkBox_SkipBarcodeErrorMsg.Checked;
            Host.Settings.SkipPrinterVersionCheck = this.checkBox_SkipPrinterVersionCheck.Checked;
            Host.Settings.CIJAutoTrimLeadingSpace = this.checkBox_CIJAutoTrimLeadingSpace.Checked;
            Host.Settings.UserSelectImportHeadMapping = this.checkBox_UserSelectImportHeadMapping.Checked;
            // Checked stores a correction factor of 0.6 and unchecked stores 0.
            Host.Settings.DpiCorrection = this.checkBox_DpiCorrection.Checked ? 0.6f : 0;
            Host.Settings.DBBlobField  = this.checkBox_DbBlobField.Checked;
            // No selection means PromptUser. Otherwise the index is cast straight to
            // SyncOperation, so the combo items must follow the enum's order.
            if (this.syncMessageComboBox.SelectedIndex < 0)
                Host.Settings.AlwaysSkipMessageSyncWhenOpen = AppSettings.SyncOperation.PromptUser;
            else
                Host.Settings.AlwaysSkipMessageSyncWhenOpen = (AppSettings.SyncOperation)this.syncMessageComboBox.SelectedIndex;

            MessageViewModeEnum viewMode = MessageViewModeEnum.Auto;
            // Same rule for the view mode: no selection means Auto, and the index is cast
            // directly to the enum.
            if (this.comboBox_MessageView.SelectedIndex >= 0)
                viewMode = (MessageViewModeEnum)this.comboBox_MessageView.SelectedIndex;
            Host.Settings.MessageViewMode = viewMode;

            // The communication timeout values are applied from _communicationTimeoutProps by a
            // separate helper, not read from controls here.
            this.UpdateCommunicationTimeout(this._communicationTimeoutProps);

            // communication log control
            if (checkBox_LogCommunicationData.Checked)
            {
                // Including all commands only matters while logging is switched on. When logging
                // is off, the setting is None whatever that box says.
                if (this.checkBox_includeAllCommands.Checked)
                    Host.Settings.LogCommunication = CommunicationLogEnum.AllCommands;
                else
                    Host.Settings.LogCommunication = CommunicationLogEnum.Default;
            }
            else
            {
                Host.Settings.LogCommunication = CommunicationLogEnum.None;
            }

            Host.Settings.RefreshPrinterListOnMessageSend = checkBox_RefreshPrinterList.Checked;
            Host.Settings.FtpUsePassive = checkBox_FtpUsePassive.Checked;
            Host.Settings.PrinterPort = (int)upDown_TcpPort.Value;
            if (checkBox_CustomizedUDPSettings.Checked)
            {
                // The IP is compared as text and the port as a number. A "customized" setup that
                // matches the defaults exactly is unchecked in the UI, so it is saved as not
                // customized.
                if (this.ipAddressControl_UDPGroup.Text == AppSettings.DEFAULT_MULTICASTGROUP_IP && this.upDown_UDPPort.Value == AppSettings.DEFAULT_MULTICASTGROUP_PORT)
                {
                    // although the check box is checked, they are default values
                    checkBox_CustomizedUDPSettings.Checked = false;
                }
            }
            Host.Settings.CustomizedMulticastSettings = checkBox_CustomizedUDPSettings.Checked;
            if (checkBox_CustomizedUDPSettings.Checked)
            {
                Host.Settings.MulticastIp = this.ipAddressControl_UDPGroup.Text;
                Host.Settings.MulticastPort = (int)upDown_UDPPort.Value;
            }
            else
            {
                // When customization is off, the defaults are written back, so stale custom values
                // never stay in the settings.
                Host.Settings.MulticastIp = AppSettings.DEFAULT_MULTICASTGROUP_IP;
                Host.Settings.MulticastPort = AppSettings.DEFAULT_MULTICASTGROUP_PORT;
            }
            // Index 0, or no selection, means no specific network card and is stored as an empty
            // string.
            if (this.comboBox_UDPInterfaceCard.SelectedIndex <= 0)
            {
                Host.Settings.MulticastNIC = string.Empty;
            }
            else
            {
                // The item text is cut at its last '(' and trailing spaces are trimmed, so "Local
                // Area Connection (x)" is stored as "Local Area Connection".
                string nicName = this.comboBox_UDPInterfaceCard.SelectedItem.ToString();
                var index = nicName.LastIndexOf('(');
                Host.Settings.MulticastNIC = nicName.Substring(0, index).TrimEnd();
            }
            Host.Settings.ScanIPMode = this.scanIPCheckBox.Checked;
            Host.Settings.ExtraIPs = this.extraIPsTextBox.Text.Trim();
            // A scan range is stored only when every field of the start address is filled and the
            // address is valid. Otherwise both ends are cleared.
            if (!this.startIPAddressControl.AnyBlank && GeneralUtility.IsValidIpAddress(this.startIPAddressControl.Text))
            {
                uint startIP = GeneralUtility.InternetStringToNumber(this.startIPAddressControl.Text);
                uint endIP = startIP;
                if (!string.IsNullOrEmpty(this.endIPAddressNumericUpDown.Text))
                {
                    endIP = (startIP & 0xFFFFFF00) + (byte)this.endIPAddressNumericUpDown.Value;
                }
                Host.Settings.StartIP = GeneralUtility.InternetNumberToString(startIP);
                Host.Settings.EndIP = GeneralUtility.InternetNumberToString(endIP);
            }
            else
            {
                Host.Settings.StartIP = string.Empty;
                Host.Settings.EndIP = string.Empty;
            }
            if (this.trackCounterInfoCheckBox.Checked)
            {
                // Enabling adds both counter flags and keeps any other flags already set, but
                // disabling clears every flag.
                Host.Settings.OpModeTrackCounter = Host.Settings.OpModeTrackCounter | OpModeTrackCounterEnum.Always;
            }
            else
                Host.Settings.OpModeTrackCounter = OpModeTrackCounterEnum.None;
            Host.Settings.AutoStartOperatorMode = this.autoStartStopOpModeCheckBox.Checked;
            Host.Settings.FastUpdateProductionCounter = this.fastUpdateTabletProdCounterCheckBox.Checked;

            // Lockout limits are saved only when security mode is on and a user is logged in. An
            // unchecked lockout box passes 0 retries, and the time value is multiplied by 60, so 5
            // becomes 300.
            if (this.checkBox_EnableSecurityMode.Checked && Host.User != null)
            {
                var maxRetries = enbaleLockoutCheckBox.Checked ? (int)maxRetriesBeforeLockoutNumericUpDown.Value : 0;
                var lockoutTime = (int)(this.lockoutTimeNumericUpDown.Value * 60);
                Host.UserManagerInstance.SetMaxRetriesAndLockoutTime(maxRetries, lockoutTime);
            }
            // Index 0 selects the "Custom" style, and any other item's text is used as the style
            // name. With no selection, the style is left unchanged.
            if (ribbonStyleComboBox.SelectedIndex == 0)
                Host.PaintTheme.SetVisualStyle("Custom");
            else if (ribbonStyleComboBox.SelectedItem != null)
                Host.PaintTheme.SetVisualStyle(ribbonStyleComboBox.SelectedItem as string);
            
            // The preset is copied first and the label colours are then written over it one by
            // one. Reversing the order would let the preset undo colours the user edited after
            // loading it.
            if (_selectedPaintTheme != null)
            {
                Host.PaintTheme.CopyColorTheme(_selectedPaintTheme);
            }
            // The surface colours come from label BackColor, which carries the alpha set by the
            // up-downs. The element colours below come from label ForeColor.
            Host.PaintTheme.WorkspaceBackgroundColor = this.backgroundLabel.BackColor;
            Host.PaintTheme.WorkspaceGridColor = this.gridLineLabel.BackColor;
            Host.PaintTheme.PrintheadLaneColor = this.printheadLaneLabel.BackColor;
            Host.PaintTheme.HighlightPrintheadLaneColor = this.highlightLaneLabel.BackColor;
            Host.PaintTheme.DODSubstrateSurfaceColor = this.dodPrintheadLabel.BackColor;
            Host.PaintTheme.InkjetSubstrateSurfaceColor = this.inkjetPrintheadLabel.BackColor;
            Host.PaintTheme.RasterModeColor = this.rasterModeLabel.BackColor;
            Host.PaintTheme.SubstrateSurfaceColor = this.substrateLabel.BackColor;
            Host.PaintTheme.PrintheadDivisionLineColor = this.printheadLineLabel.BackColor;
            Host.PaintTheme.TextElementColor = this.textElementColorLabel.ForeColor;
            // TrueType text has no label of its own and always takes the plain text element
            // colour.
            Host.PaintTheme.TTFTextElementColor = Host.PaintTheme.TextElementColor;
            Host.PaintTheme.CounterElementColor = this.counterElementColorLabel.ForeColor;
            Host.PaintTheme.DatetimeElementColor = this.datetimeElementColorLabel.ForeColor;
            Host.PaintTheme.ShiftElementColor = this.shiftElementColorLabel.ForeColor;
            Host.PaintTheme.GraphicElementColor = this.graphicElementColorLabel.ForeColor;
            Host.PaintTheme.BarcodeElementColor = this.barcodeElementColorLabel.ForeColor;
            Host.PaintTheme.BitmapBarcodeElementColor = this.bmpBarcodeElementColorLabel.ForeColor;
            Host.PaintTheme.HiddenElementColor = this.notToPrintElementColorLabel.ForeColor;
            Host.PaintTheme.LockedElementColor = this.lockedElementColorLabel.ForeColor;
            Host.PaintTheme.UserDataElementColor = this.userDataElementColorLabel.ForeColor;
            Host.PaintTheme.AutoDataElementColor = this.autoDataElementColorLabel.ForeColor;
            Host.PaintTheme.DatabaseFieldElementColor = this.databaseFieldElementColorLabel.ForeColor;
            Host.Settings.AutoSyncPrinterTime = this.checkBox_AutoSyncPrinterTime.Checked;
            if (this.checkBox_SendMessageAutoCloseTime.Checked)
            {
                // Turning auto-close on keeps an existing positive time or falls back to 3.
                // Turning it off stores 0, so 0 means disabled.
                if (Host.Settings.SendMessageAutoCloseTime <= 0)
                    Host.Settings.SendMessageAutoCloseTime = 3;
            }
            else
            {
                Host.Settings.SendMessageAutoCloseTime = 0;
            }
            Host.Settings.NotPrintOnSendMessage = this.checkBox_NotPrintOnSending.Checked;
            Host.Settings.NoPreviewFile = this.checkBox_NoPreviewFile.Checked;

            return true;
        }

        /// <summary>
        /// The user picks which available updates to export. Cancelling the picker leaves the list
        /// null, and nothing is copied. With no updates available, only an information message is
        /// shown.
        /// </summary>
        private void button_ExportToUSB_Click(object sender, EventArgs e)
        {
            var availableList = ExportUpdatesToUSBForm.GetAvailableUpdates();
            List<ProductItemUpdateDataModel> exportToUsbList = null;
            if (availableList.Count > 0)
            {
                using (var exportToUsbForm = new ExportUpdatesToUSBForm())
                {
                    exportToUsbForm.SetData(availableList);
                    if (exportToUsbForm.ShowDialog(this) == DialogResult.OK)
                    {
                        exportToUsbList = exportToUsbForm.GetData();
                    }
                    exportToUsbForm.Close();
                }
            }
            else
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("PROGRAMOPTIONS_INFO_NOUPDATESFOUND"));
            }

            if (exportToUsbList != null && exportToUsbList.Count > 0)
            {
                string usbRootPath = null;
                var browseFolderDialogTitle = ThisUtils.GetResourceString("PROGRAMOPTIONS_EXPORT_TO_USB_TITLE");
                // Holding Shift at this point opens a general folder browser that starts at the
                // Desktop instead of the USB drive picker, so any folder can be the target.
                if (ModifierKeys.HasFlag(Keys.Shift))
                {
                    usbRootPath = FileIOUtility.BrowseFolderDialog(this, true, browseFolderDialogTitle, null, System.Environment.SpecialFolder.Desktop);
                }
                else
                {
                    bool error = false;
                    usbRootPath = UIFactory.SelectUSBDrive(this, browseFolderDialogTitle, null, false, ref error);
                }

                // A null root means the user cancelled the destination choice.
                if (usbRootPath != null)
                {
                    List<string> sourceFilenameList = new List<string>();
                    List<string> targetFilenameList = new List<string>();
                    foreach (var fileItem in exportToUsbList)
                    {
                        sourceFilenameList.Add(fileItem.LocalFilename);
                        // The target path is the chosen root joined to each item's export file
                        // name by plain string concatenation.
                        targetFilenameList.Add(usbRootPath + fileItem.ExportFilename);
                    }
                    string cancelMsg = ThisUtils.GetResourceString("PROGRAMOPTIONS_INFO_EXPORTUPDATESCANCELED");
                    int copyResult = UIFactory.CopyFile(sourceFilenameList, targetFilenameList, cancelMsg, this);
                    // The success message appears only when every file was copied. A partial or
                    // cancelled copy shows nothing more here.
                    if (copyResult == sourceFilenameList.Count)
                    {
                        GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("PROGRAMOPTIONS_INFO_EXPORTUPDATESSUCCESS", new object[] { usbRootPath }));
                    }
                }
            }
        }

        private void button_CheckForUpdates_Click(object sender, EventArgs e)
        {
            // The shared update checker instance is passed in, so the check uses the dialog's own
            // _appUpdateChecker.
            ThisUtils.CheckForUpdates(this, this._appUpdateChecker);
        }

        /// <summary>
        /// Reuses the form's single ColorDialog. Cancelling returns the initial colour unchanged.
        /// On OK the RGB comes from the dialog but the alpha is kept from the initial colour,
        /// because ColorDialog has no alpha channel. For example, alpha 128 with red picked gives
        /// (128, 255, 0, 0).
        /// </summary>
        private Color SelectColor(Color initialColor)
        {
            Color resultColor = initialColor;
            System.Windows.Forms.ColorDialog colorDialog = this.colorDialog;
            colorDialog.Color = initialColor;
            colorDialog.AnyColor = true;
            colorDialog.FullOpen = true;
            colorDialog.SolidColorOnly = false;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                resultColor = Color.FromArgb(initialColor.A, colorDialog.Color);
            }
            return resultColor;
        }

        private void SelectLabelBackColor(Label label)
        {
            label.BackColor = this.SelectColor(label.BackColor);
        }

        private void SelectLabelForeColor(Label label)
        {
            label.ForeColor = this.SelectColor(label.ForeColor);
        }
        private void UpdateColorAlpha(Label label, NumericUpDown alphaUpDown)
        {
            // Keeps the label's RGB and replaces only its alpha. Color.FromArgb throws if the
            // alpha is outside 0 to 255, so each alpha up-down's range must stay within those
            // bounds.
            label.BackColor = Color.FromArgb((int)alphaUpDown.Value, label.BackColor);
        }

        /// <summary>
        /// Workspace and printhead surface labels edit their BackColor, which GetUIData later
        /// reads. Each is paired with an alpha up-down below.
        /// </summary>
        private void backgroundLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.backgroundLabel);
        }

        private void gridLineLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.gridLineLabel);
        }

        private void printheadLaneLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.printheadLaneLabel);
        }

        private void highlightLaneLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.highlightLaneLabel);
        }

        private void substrateLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.substrateLabel);
        }

        private void inkjetPrintheadLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.inkjetPrintheadLabel);
        }

        private void rasterModeLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.rasterModeLabel);
        }

        private void dodPrintheadLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.dodPrintheadLabel);
        }

        private void printheadLineLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelBackColor(this.printheadLineLabel);
        }

        /// <summary>
        /// Each alpha up-down changes only its own label. rasterModeNumericUpDown is the alpha
        /// control for rasterModeLabel despite its different name.
        /// </summary>
        private void backgroundAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.backgroundLabel, this.backgroundAlphaUpDown);
        }

        private void gridLineAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.gridLineLabel, this.gridLineAlphaUpDown);
        }

        private void substrateAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.substrateLabel, this.substrateAlphaUpDown);
        }

        private void inkjetPrintheadAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.inkjetPrintheadLabel, this.inkjetPrintheadAlphaUpDown);
        }

        private void rasterModeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.rasterModeLabel, this.rasterModeNumericUpDown);
        }

        private void dodPrintheadAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.dodPrintheadLabel, this.dodPrintheadAlphaUpDown);
        }

        private void printheadLineAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.printheadLineLabel, this.printheadLineAlphaUpDown);
        }

        private void printheadLaneAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.printheadLaneLabel, this.printheadLaneAlphaUpDown);
        }

        private void highlightLaneAlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColorAlpha(this.highlightLaneLabel, this.highlightLaneAlphaUpDown);
        }

        /// <summary>
        /// Element colour labels edit their ForeColor and have no alpha control, so their alpha
        /// stays whatever it already was.
        /// </summary>
        private void textElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.textElementColorLabel);
        }

        private void counterElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.counterElementColorLabel);
        }

        private void datetimeElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.datetimeElementColorLabel);
        }
        private void shiftElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.shiftElementColorLabel);
        }

        private void graphicElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.graphicElementColorLabel);
        }

        private void barcodeElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.barcodeElementColorLabel);
        }

        private void bmpBarcodeElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.bmpBarcodeElementColorLabel);
        }

        private void userDataElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.userDataElementColorLabel);
        }

        private void autoDataElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.autoDataElementColorLabel);
        }

        private void databaseFieldElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.databaseFieldElementColorLabel);
        }

        private void notToPrintElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.notToPrintElementColorLabel);
        }

        private void lockedElementColorLabel_Click(object sender, EventArgs e)
        {
            this.SelectLabelForeColor(this.lockedElementColorLabel);
        }

        /// <summary>
        /// A valid preset index asks for confirmation, then loads that section into
        /// _selectedPaintTheme, which is created on first use, and repaints the labels from it.
        /// Declining sets the index to -1, which raises this handler again, but -1 fails the range
        /// check, so there is no second prompt.
        /// </summary>
        private void presetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.presetComboBox.SelectedIndex;
            if (index >= 0 && this.presetComboBox.SelectedIndex < this._colorPreset.Sections.Count)
            {
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PROGRAMOPTION_WARNING_LOADCOLORPRESET")))
                {
                    if (this._selectedPaintTheme == null)
                    {
                        this._selectedPaintTheme = new PaintTheme();
                    }
                    PropertyList props = this._colorPreset.Sections[index];
                    this._selectedPaintTheme.LoadColorTheme(props);
                    this.SetUIData_Color(this._selectedPaintTheme);
                }
                else
                {
                    this.presetComboBox.SelectedIndex = -1;
                }
            }
        }

        private void createOpModeRecoveryButton_Click(object sender, EventArgs e)
        {
            // The recovery stick for operator mode is built entirely by the UI factory, with this
            // form as owner.
            UIFactory.CreateRecoveryUSBStick_OperatorMode(this);
        }

        private void genNativeFontFromBmpsButton_Click(object sender, EventArgs e)
        {
            // Builds a native font from a font setting file and saves it where the user chooses.
            var inputFile = FileIOUtility.OpenFileDialog(this, "Font Setting file(*.FontSetting)|*.FontSetting|All files(*.*)|*.*", null, null, "Locate Font Setting File");
            if (!string.IsNullOrEmpty(inputFile))
            {
                var font = new NativeFont();
                try
                {
                    font.LoadFontFromSettingFile(inputFile);
                    var settingFilename = FileIOUtility.GetPathNameFromFullPath(inputFile);
                    // save as
                    var outputFile = FileIOUtility.SaveAsFileDialog(this, "Native Font File(*.FNT)|*.FNT|DOD Font File(*.DOD)|*.DOD|All files(*.*)|*.*",
                        settingFilename, font.FontFaceName + ".FNT", null, "Save Font File");
                    if (!string.IsNullOrEmpty(outputFile))
                    {
                        font.SaveNativeFontToFile(outputFile, 0);
                        GeneralUtility.ShowInformation(this, "Font File generated successfully.\n\r\n\r" + outputFile);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from loading or saving is shown as an error message. No file
                    // is reported as generated in that case.
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
        }

        private void syncPrinterTimeButton_Click(object sender, EventArgs e)
        {
            var physicalPrinters = Host.PrinterManagerInstance.GetPhysicalPrinterList();
            // With no physical printers, the method returns without any prompt.
            if (physicalPrinters.Count == 0)
                return;
            var msg = ThisUtils.GetResourceString("PROGRAMOPTIONS_WARNING_SYNCPRINTERTIME");
            var title = ThisUtils.GetResourceString("PROGRAMOPTIONS_TITLE_SYNCPRINTERTIME");
            if (GeneralUtility.YesToPrompt(this, msg, true, title))
            {
                using (var monitor = new PrinterTasksMonitorForm())
                {
                    // Cached time zone data is cleared so that DateTime.Now follows the current
                    // system time zone even if it changed while the program was running.
                    TimeZoneInfo.ClearCachedData();
                    // The time sent is one second ahead, to allow for the delay before the
                    // printers receive it. This is local time.
                    var syncTime = DateTime.Now.AddMilliseconds(1000);
                    var tasks = PrinterTasksGenerator.GenerateSyncTimePrinterTasks(physicalPrinters, syncTime);
                    // The title shows the sync time in the general date and long time format.
                    title = ThisUtils.GetResourceString("PROGRAMOPTIONS_TITLE_SYNCPRINTERTIMETO", new object[] { syncTime.ToString("G") });
                    // The monitor window is shown only if initialization of the tasks succeeds,
                    // and the form is closed either way.
                    if (monitor.Initialize(title, tasks, false))
                    {
                        monitor.ShowUI(this);
                    }
                    monitor.Close();
                }
            }
        }

        private void testFeaturesButton_Click(object sender, EventArgs e)
        {
            // Does nothing while the button is hidden.
            if (!this.testFeaturesButton.Visible) return;

            int testFeatureFlag =  Host.Settings.ShowTestFeatures;
            // A stored flag below 3 is reset to 1, and bit 2 is added only when Shift and Control
            // are both held. A stored 0 becomes 1, or 3 with both keys. Stored values of 3 and
            // above pass through unchanged.
            if (testFeatureFlag < 3)
            {
                testFeatureFlag = 1;
                if (ModifierKeys.HasFlag(Keys.Shift | Keys.Control))
                {
                    testFeatureFlag |= 2;
                }
            }

            if (testFeatureFlag > 0)
            {
                using (var testFeaturesForm = new TestFeaturesForm(testFeatureFlag))
                {
                    testFeaturesForm.ShowDialog(this);
                }
            }
        }

        private void showHideOptionDialogButton_Click(object sender, EventArgs e)
        {
            // Opens the show/hide options dialog modally and disposes it when it closes.
            using (var showHideOptionsForm = new ShowHideOptionsForm())
            {
                showHideOptionsForm.ShowDialog(this);
            }

        }

        /// <summary>
        /// Disposes the designer's component container, when there is one, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
