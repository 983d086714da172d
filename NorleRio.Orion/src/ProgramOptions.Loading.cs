/*
 * Fills the program options dialog from the stored application settings, the paint theme, the font
 * manager, the user manager and the network adapters when the form loads. The load handler works
 * through the Text, Barcode, Database, General, Color and Miscellaneous sections in order, with
 * bFormLoading held true for the whole pass. The Text and Barcode sections rely on helpers here
 * that build a combo box list and then pick or clamp a value into it. Two static helpers read and
 * write a combo value through its Text when the value is not one of the items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

using C1.Win.C1Command;
using C1.Win.C1Ribbon;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion
{
    internal partial class ProgramOptions : OrionFormBase
    {
        /// <summary>
        /// Order matters inside this handler: the PZ font list must exist before its stored type is
        /// selected, and the PZ height list is then rebuilt from that selection. Handlers called
        /// directly further down run against controls that were set just before them.
        /// </summary>
        private void ProgramOptions_Load(object sender, EventArgs e)
        {
            // Set before any control is touched and cleared only on the last line, so the flag
            // stays true while every section below is filled.
            bFormLoading = true;

            clickToChangeLabel2.Text = clickToChangeLabel.Text;

            #region Text
            // 
            // [Text]
            // 

            // PZ Font type
            Text_InitializePZFonts();
            // If the stored name is not in the list, SelectedItem stays null and "Arial" is tried
            // instead; if that is missing too, the index is still -1 and the first entry is used.
            string pzFontFile = Host.Settings.PZFontFile;
            comboBox_PZFontType.SelectedItem = pzFontFile;
            if (comboBox_PZFontType.SelectedItem == null)
                comboBox_PZFontType.SelectedItem = "Arial";
            if (comboBox_PZFontType.SelectedIndex == -1)
                comboBox_PZFontType.SelectedIndex = 0;
            // Must follow the font type selection, because the height list depends on whether the
            // chosen type is a prefixed bitmap face or a TrueType face.
            Text_UpdatePZFontHeightList();

            // PZ Font height
            int pzFontHeight = Host.Settings.PZFontHeight;
            // A stored height that is not one of the list items is written into the combo text
            // instead of being dropped.
            SetComboBoxIntValue(comboBox_PZFontHeight, pzFontHeight);

            // PZ font width
            comboBox_PZFontWidth.Items.Clear();
            // Each item is the ToString of the matching PZFontWidthValues entry, so item indexes
            // line up with array indexes.
            for (int i = 0; i < PZFontWidthValues.Length; i++)
            {
                comboBox_PZFontWidth.Items.Add(PZFontWidthValues[i].ToString());
            }
            // The pzFontFile variable is reused here for the stored width; IndexOf gives -1 when
            // it is not in PZFontWidthValues, and that case falls back to index 1.
            pzFontFile = Host.Settings.PZFontWidthX;
            comboBox_PZFontWidth.SelectedIndex = Array.IndexOf(PZFontWidthValues, pzFontFile);
            if (comboBox_PZFontWidth.SelectedIndex == -1)
                comboBox_PZFontWidth.SelectedIndex = 1;

            // DOD Font type
            var fonts = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.DODFont, false, false, 16);
            // Each font is wrapped in a FontItem so the combo holds the font object, not a plain
            // name.
            foreach (IFont font in fonts)
            {
                FontItem item = new FontItem(font);
                comboBox_DODFontType.Items.Add(item);
            }
            pzFontFile = Host.Settings.DODFontFile;
            SetComboBoxSelectedFont(comboBox_DODFontType, pzFontFile, true);

            // CIJ Font type
            fonts = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.DODFont, true, true, 32);
            // Queries the same printer type as the DOD list above, but with different arguments.
            foreach (IFont font in fonts)
            {
                FontItem item = new FontItem(font);
                comboBox_CIJFontType.Items.Add(item);
            }
            pzFontFile = Host.Settings.CIJFontFile;
            SetComboBoxSelectedFont(comboBox_CIJFontType, pzFontFile, true);

            var rmValues = Enum.GetValues(typeof(MessageModel.PrinterData.RasterModeEnum));
            // Array.Sort orders the enum values by their numeric value, so list positions follow
            // the numeric order that the index arithmetic below relies on.
            Array.Sort(rmValues);
            foreach (MessageModel.PrinterData.RasterModeEnum rm in rmValues)
            {
                // Leaving 9x7C out moves every later mode up one slot in the list, which the
                // adjustment below has to match.
                if (rm == MessageModel.PrinterData.RasterModeEnum.CIJ_9x7C && !Host.Settings.AllowRasterMode9x7C)
                    continue;

                var rmStr = MessageModel.PrinterData.GetRasterModeDispayString(rm);
                comboBox_CIJRasterMode.Items.Add(rmStr);
            }
            // the first one (-1) for auto
            MessageModel.PrinterData.RasterModeEnum rasterMode = MessageModel.PrinterData.RasterModeEnum.None;
            // An unparsable or missing stored value becomes None, which the existing note treats
            // as the auto entry at index 0.
            if (!Enum.TryParse<MessageModel.PrinterData.RasterModeEnum>(Host.Settings.CIJRasterMode, out rasterMode))
                rasterMode = MessageModel.PrinterData.RasterModeEnum.None;
            // Values above 9x7C are lowered by one so that value + 1 still points at the same item
            // in the shortened list. For example, if 9x7C had value k, a stored k + 1 becomes k
            // and is selected at index k + 1, the slot that mode moved into.
            if (!Host.Settings.AllowRasterMode9x7C && (int)rasterMode > (int)MessageModel.PrinterData.RasterModeEnum.CIJ_9x7C)
                rasterMode -= 1;

            // Any value below -1 would give a negative index, so it is reset to None.
            if ((int)rasterMode + 1 < 0)
                rasterMode = MessageModel.PrinterData.RasterModeEnum.None;
            // The index is the enum value plus one.
            comboBox_CIJRasterMode.SelectedIndex = (int)rasterMode + 1;

            #endregion
            #region Barcode
            // 
            // [Barcode]
            // 
            Barcode_InitializeSymbologies();
            // Barcode defaults live in the "User.DefaultBarcode" section. The symbology is parsed
            // ignoring case, and Code128 is used when parsing fails.
            string symbology = Host.Settings.GetOption("User.DefaultBarcode", "Symbology", "Code128");
            BarcodeSymbologyEnum selectedSymbology = BarcodeSymbologyEnum.Code128;

            if (!Enum.TryParse<BarcodeSymbologyEnum>(symbology, true, out selectedSymbology))
                selectedSymbology = BarcodeSymbologyEnum.Code128;

            // The setting for the chosen symbology supplies the allowed ranges and values that
            // each list builder below filters and clamps against.
            BarcodeSetting setting = BarcodeElementModel.GetBarcodeSetting(selectedSymbology);
            Barcode_SetSelectedSymbology(selectedSymbology);

            // The fallback default is 12 * 8 * 3 = 288; the height list builder clamps it into the
            // symbology's range.
            int barcodeHeight = Host.Settings.GetIntOption("User.DefaultBarcode", "Height", 12 * 8 * 3);
            Barcode_UpdateHeightList(setting, barcodeHeight);

            var textPosStr = Host.Settings.GetOption("User.DefaultBarcode", "Text Position", "BelowCenter");
            BarcodeTextPositionEnum textPosition = BarcodeTextPositionEnum.Undefined;
            // This parse, unlike the symbology parse, is case sensitive, and a failure falls back
            // to BelowCenter.
            if (!Enum.TryParse<BarcodeTextPositionEnum>(textPosStr, out textPosition))
                textPosition = BarcodeTextPositionEnum.BelowCenter;
            // The position is passed as an int. Any real enum value is at least -1, so the list
            // builder uses it directly instead of the current selection.
            Barcode_UpdateTextPositionList(setting, (int)textPosition);

            // The fallback default is 7 * 8 * 1.0 = 56.
            int textHeight = Host.Settings.GetIntOption("User.DefaultBarcode", "Text Height", (int)(7 * 8 * 1.0));
            Barcode_UpdateTextHeightList(setting, textHeight);

            int narrowBarWidth = Host.Settings.GetIntOption("User.DefaultBarcode", "Narrow Bar", 7);
            Barcode_UpdateNarrowBarWidthList(setting, narrowBarWidth);

            double ratio = Host.Settings.GetDoubleOption("User.DefaultBarcode", "Ratio", 3);
            Barcode_UpdateRatioList(setting, ratio);

            int spreadFactor = Host.Settings.GetIntOption("User.DefaultBarcode", "Spread Factor", 2);
            Barcode_UpdateSpreadFactorList(setting, spreadFactor);

            checkBox_GS1DataStrictValidation.Checked = Host.Settings.GS1DataStrictValidation;

            #endregion
           
            #region Database
            // 
            // [Database]
            // 
            GeneralUtility.SetNumericUpDownMaxLength(NumericUpDown_DatabasePreviewRows);
            // The row count is applied after SetNumericUpDownMaxLength has been called on the same
            // control.
            GeneralUtility.SetNumericUpDownIntValue(NumericUpDown_DatabasePreviewRows, Host.Settings.DBPreviewRowCount);

            #endregion
            #region General
            // 
            // [General]
            // 

            checkBox_EmailWithOutlook.Checked = Host.Settings.EmailWithOutlook;
            checkBox_KeepOriginalGraphicSize.Checked = Host.Settings.KeepOriginalGraphicSize;
            checkBox_CheckUpdatesOnStartup.Checked = Host.Settings.CheckUpdatesOnStartup;
            // startingPath keeps the loaded location whichever radio button is chosen.
            string printNodeStorageLocation = Host.Settings.PrintNodeStorageLocation;
            startingPath = printNodeStorageLocation;
            // An empty location means the default storage path. The local server checkbox only
            // applies to an alternate path, so it is unchecked and hidden here.
            if (string.IsNullOrEmpty(printNodeStorageLocation))
            {
                radioButton_Default.Checked = true;
                useLocalServerSettingCheckBox.Checked = false;
                useLocalServerSettingCheckBox.Visible = false;
            }
            else
            {
                radioButton_Alternate.Checked = true;
                textBox_AlternatePath.Text = printNodeStorageLocation;
                useLocalServerSettingCheckBox.Checked = Host.Settings.UseLocalServerSetting;
                useLocalServerSettingCheckBox.Visible = true;
            }

            // Casting the enum to an index assumes its values are 0-based and in the same order as
            // the combo items; the same holds for the two combos set below.
            autoZoomModeComboBox.SelectedIndex = (int)Host.Settings.AutoZoomMode;
            checkBox_AlwaysDelete.Checked = Host.Settings.DeleteElementWithoutConfirmation;
            checkBox_MidnightAs2400.Checked = Host.Settings.MidnightAs2400;
            checkBox_SelectAllMessages.Checked = Host.Settings.SelectAllMessagesByDefaultInExport;
            checkBox_SkipPrinterVersionCheck.Checked = Host.Settings.SkipPrinterVersionCheck;
            checkBox_CIJAutoTrimLeadingSpace.Checked = Host.Settings.CIJAutoTrimLeadingSpace;
            checkBox_SkipBarcodeErrorMsg.Checked = Host.Settings.SkipBarcodeErrorMsg;
            checkBox_UserSelectImportHeadMapping.Checked = Host.Settings.UserSelectImportHeadMapping;
       
            // Any nonzero stored value counts as on.
            checkBox_DpiCorrection.Checked = Host.Settings.DpiCorrection != 0;
            checkBox_DbBlobField.Checked = Host.Settings.DBBlobField;
            syncMessageComboBox.SelectedIndex = (int)Host.Settings.AlwaysSkipMessageSyncWhenOpen;
            comboBox_MessageView.SelectedIndex = (int)Host.Settings.MessageViewMode;

            checkBox_EnableSecurityMode.Visible = Host.Settings.EnableSecurityMode;
            // When security mode is not available at all, the whole security tab page is removed
            // instead of being hidden control by control.
            if (Host.Settings.EnableSecurityMode)
            {
                button_UserMgmt.Visible = true;
                checkBox_EnableSecurityMode.Checked = UserManager.SecurityModeEnabled;
                // CheckedChanged only fires when the value actually changes, so the handler is
                // called directly to bring dependent controls in line even when Checked was
                // already set to the loaded value.
                checkBox_EnableSecurityMode_CheckedChanged(this, null);
                loginControlGroupBox.Visible = true;
                // Lockout counts as enabled only when the retry limit is positive.
                enbaleLockoutCheckBox.Checked = Host.UserManagerInstance.MaxRetriesBeforeLockout > 0;
                enbaleLockoutCheckBox_CheckedChanged(this, null);
                // When lockout is off, the up-down shows 3 so the user sees a starting value if
                // they turn lockout on.
                if (!(Host.UserManagerInstance.MaxRetriesBeforeLockout > 0))
                    maxRetriesBeforeLockoutNumericUpDown.Value = 3;
                else
                    maxRetriesBeforeLockoutNumericUpDown.Value = Host.UserManagerInstance.MaxRetriesBeforeLockout;
                lockoutTimeNumericUpDown.Value = Host.UserManagerInstance.LockoutTimeInMinutes;
            }
            else
            {
                //hide Security settings.
                optionTabControl.TabPages.Remove(securityTabPage);
            }

            // communication timeout
            this.GetCommunicationTimeout(_communicationTimeoutProps);

            // log data
            checkBox_LogCommunicationData.Checked = Host.Settings.LogCommunication != CommunicationLogEnum.None;
            // The first checkbox is on for any logging level other than None; this one is on only
            // for IncludeAllCommands.
            checkBox_includeAllCommands.Checked = Host.Settings.LogCommunication == CommunicationLogEnum.IncludeAllCommands;
            // Called directly for the same reason as the other handlers, since assigning Checked
            // may not raise the event.
            checkBox_LogCommunicationData_CheckedChanged(checkBox_LogCommunicationData, null);

            checkBox_RefreshPrinterList.Checked = Host.Settings.RefreshPrinterListOnMessageSend;
            checkBox_FtpUsePassive.Checked = Host.Settings.FtpUsePassive;
            upDown_TcpPort.Value = Host.Settings.PrinterPort;

            // When multicast is not editable, the customized option is forced off whatever is
            // stored. The group address, port and their labels are then enabled only while it is
            // checked.
            checkBox_CustomizedUDPSettings.Enabled = Host.Settings.MulticastEditable;
            checkBox_CustomizedUDPSettings.Checked = checkBox_CustomizedUDPSettings.Enabled ? Host.Settings.CustomizedMulticastSettings : false;
            ipAddressControl_UDPGroup.Text = Host.Settings.MulticastIp;
            upDown_UDPPort.Value = Host.Settings.MulticastPort;
            label_UDPGroup.Enabled = checkBox_CustomizedUDPSettings.Checked;
            ipAddressControl_UDPGroup.Enabled = checkBox_CustomizedUDPSettings.Checked;
            label_UDPPort.Enabled = checkBox_CustomizedUDPSettings.Checked;
            upDown_UDPPort.Enabled = checkBox_CustomizedUDPSettings.Checked;

            scanIPCheckBox.Checked = Host.Settings.ScanIPMode;
            extraIPsTextBox.Text = Host.Settings.ExtraIPs;
            startIPAddressControl.Text = Host.Settings.StartIP;
            
            uint endIP = 0;
            // Only the low eight bits of the number returned by InternetStringToNumber are kept,
            // for example 0xC0A801C8 & 0xFF = 200. An invalid stored address leaves the up-down
            // text cleared instead.
            if (GeneralUtility.IsValidIpAddress(Host.Settings.EndIP))
            {
                endIP = GeneralUtility.InternetStringToNumber(Host.Settings.EndIP) & 0xFF;
                endIPAddressNumericUpDown.Value = endIP;
            }
            else
            {
                endIPAddressNumericUpDown.ResetText();
            }

            // The handler runs first to set enabled states, then one chained assignment shows or
            // hides every scan IP control together from EnableScanIPMode.
            scanIPCheckBox_CheckedChanged(scanIPCheckBox, null);
            scanIPCheckBox.Visible = extraIPsLabel.Visible = extraIPsTextBox.Visible =
                startIPAddressControl.Visible = startIPAddressLabel.Visible = endIPAddressLabel.Visible = 
                endIPAddressPrefixLabel.Visible = endIPAddressNumericUpDown.Visible = Host.Settings.EnableScanIPMode;

            // When port changes are disabled, the default port is shown whatever value was stored,
            // and the control is locked.
            if (!Host.Settings.EnablePortChange)
            {
                upDown_TcpPort.Value = AppSettings.DEFAULT_TCP_PORT; // Force PIP reselect the port when port change is disabled
                upDown_TcpPort.Enabled = false;
            }

            // Only the Always flag is tested, so other flag combinations show as unchecked.
            trackCounterInfoCheckBox.Checked = Host.Settings.OpModeTrackCounter.HasFlag(OpModeTrackCounterEnum.Always);
            autoStartStopOpModeCheckBox.Checked = Host.Settings.AutoStartOperatorMode;
            fastUpdateTabletProdCounterCheckBox.Checked = Host.Settings.FastUpdateProductionCounter;

            IList<System.Net.NetworkInformation.NetworkInterface> nics = null;
            // If adapter enumeration throws, the error is shown and an empty list is used so the
            // rest of the dialog still loads.
            try
            {
                nics = PrinterDetector.GetNICAdapters(Host.Settings.MulticastNIC, true);
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
                nics = new List<System.Net.NetworkInformation.NetworkInterface>();
            }

            string selectedItem = string.Empty;
            foreach (var nic in nics)
            {
                var ipAddress = NorleRio.Orion.Model.PrinterDetector.GetIPv4Address(nic);
                // Adapters without an IPv4 address are skipped, so they never appear in the list.
                if (ipAddress == IPAddress.None)
                    continue;
                string item = string.Format("{0} ({1})", nic.Description, ipAddress.ToString());
                // Adapters are matched to the stored NIC by description, ignoring case. If several
                // match, the last one listed is the one selected.
                if (Host.Settings.MulticastNIC.Equals(nic.Description, StringComparison.OrdinalIgnoreCase))
                {
                    selectedItem = item;
                }
                comboBox_UDPInterfaceCard.Items.Add(item);
            }
            // With no match, the first adapter is chosen when there is one; an empty list leaves
            // nothing selected.
            if (selectedItem == string.Empty)
            {
                if (comboBox_UDPInterfaceCard.Items.Count > 0)
                    comboBox_UDPInterfaceCard.SelectedIndex = 0;
            }
            else
                comboBox_UDPInterfaceCard.SelectedItem = selectedItem;

            // A second fallback for the case where no selection took after the step above.
            if (comboBox_UDPInterfaceCard.SelectedIndex < 0 && comboBox_UDPInterfaceCard.Items.Count > 0)
            {
                comboBox_UDPInterfaceCard.SelectedIndex = 0;  // no default one in config, just select the first one
            }

            #endregion
           
            #region Color
            // 
            // [Color]
            // 

            // Ribbon style.
            string style = Host.PaintTheme.RibbonVisualStyle;
            // An unknown stored style leaves the index at -1, so the first style is used.
            ribbonStyleComboBox.SelectedItem = style;
            if (ribbonStyleComboBox.SelectedIndex == -1)
                ribbonStyleComboBox.SelectedIndex = 0;

            // color data
            SetUIData_Color(Host.PaintTheme);

            // preset
            string presetFile = Host.GraphicsFolder + "NorleRio.Orion.ColorPreset";
            try
            {
                // Any failure while loading the preset file is ignored, and the list below is
                // built from whatever sections _colorPreset then holds.
                _colorPreset.Load(presetFile, true);
            }
            catch { }
            presetComboBox.Items.Clear();
            foreach (PropertyList pl in _colorPreset.Sections)
            {
                // The display name comes from a resource key made from the upper-case section id;
                // when no resource exists, the raw id is shown, and only sections with an empty id
                // are left out.
                string presetName = ThisUtils.GetResourceString("PROGRAMOPTION_PRESET_" + pl.Id.ToUpperInvariant());
                if (presetName == null || presetName == string.Empty)
                    presetName = pl.Id;
                if (presetName != null && presetName != string.Empty)
                {
                    presetComboBox.Items.Add(presetName);
                }
            }

            #endregion
            #region Miscellaneous
            // 
            // [Miscellaneous]
            // 
            checkBox_AutoSyncPrinterTime.Checked = Host.Settings.AutoSyncPrinterTime;
            // Manual time sync is offered only while at least one physical printer is known.
            syncPrinterTimeButton.Enabled = Host.PrinterManagerInstance.GetPhysicalPrinterList().Count > 0;

            // Send message on close
            checkBox_SendMessageAutoCloseTime.Checked = Host.Settings.SendMessageAutoCloseTime > 0;
            checkBox_NotPrintOnSending.Checked = Host.Settings.NotPrintOnSendMessage;
            checkBox_NoPreviewFile.Checked = Host.Settings.NoPreviewFile;

            genNativeFontFromBmpsButton.Visible = Host.Settings.GenerateFontButton;

            // Besides the setting, holding Ctrl and Shift together while the dialog opens also
            // reveals the test features button.
            testFeaturesButton.Visible = Host.Settings.ShowTestFeatures > 0
                || (Control.ModifierKeys & (Keys.Control | Keys.Shift)) == (Keys.Control | Keys.Shift);

            #endregion

            // Cleared only after every section above has been filled.
            bFormLoading = false;
        }

        /// <summary>
        /// Element colors go on the labels' ForeColor, and workspace and printhead colors go on
        /// their BackColor. The alpha channel of eight of those workspace colors is copied into
        /// separate up-downs; rasterModeLabel has no alpha control.
        /// </summary>
        private void SetUIData_Color(PaintTheme paintTheme)
        {
            textElementColorLabel.ForeColor = paintTheme.TextElementColor;
            counterElementColorLabel.ForeColor = paintTheme.CounterElementColor;
            datetimeElementColorLabel.ForeColor = paintTheme.DatetimeElementColor;
            shiftElementColorLabel.ForeColor = paintTheme.ShiftElementColor;
            graphicElementColorLabel.ForeColor = paintTheme.GraphicElementColor;
            barcodeElementColorLabel.ForeColor = paintTheme.BarcodeElementColor;
            bmpBarcodeElementColorLabel.ForeColor = paintTheme.BitmapBarcodeElementColor;
            notToPrintElementColorLabel.ForeColor = paintTheme.HiddenElementColor;
            lockedElementColorLabel.ForeColor = paintTheme.LockedElementColor;
            userDataElementColorLabel.ForeColor = paintTheme.UserDataElementColor;
            autoDataElementColorLabel.ForeColor = paintTheme.AutoDataElementColor;
            databaseFieldElementColorLabel.ForeColor = paintTheme.DatabaseFieldElementColor;
            backgroundLabel.BackColor = paintTheme.WorkspaceBackgroundColor;
            gridLineLabel.BackColor = paintTheme.WorkspaceGridColor;
            printheadLaneLabel.BackColor = paintTheme.PrintheadLaneColor;
            highlightLaneLabel.BackColor = paintTheme.HighlightPrintheadLaneColor;
            substrateLabel.BackColor = paintTheme.SubstrateSurfaceColor;
            dodPrintheadLabel.BackColor = paintTheme.DODSubstrateSurfaceColor;
            inkjetPrintheadLabel.BackColor = paintTheme.InkjetSubstrateSurfaceColor;
            rasterModeLabel.BackColor = paintTheme.RasterModeColor;
            printheadLineLabel.BackColor = paintTheme.PrintheadDivisionLineColor;
            backgroundAlphaUpDown.Value = paintTheme.WorkspaceBackgroundColor.A;
            gridLineAlphaUpDown.Value = paintTheme.WorkspaceGridColor.A;
            printheadLaneAlphaUpDown.Value = paintTheme.PrintheadLaneColor.A;
            highlightLaneAlphaUpDown.Value = paintTheme.HighlightPrintheadLaneColor.A;
            substrateAlphaUpDown.Value = paintTheme.SubstrateSurfaceColor.A;
            dodPrintheadAlphaUpDown.Value = paintTheme.DODSubstrateSurfaceColor.A;
            inkjetPrintheadAlphaUpDown.Value = paintTheme.InkjetSubstrateSurfaceColor.A;
            printheadLineAlphaUpDown.Value = paintTheme.PrintheadDivisionLineColor.A;
        }

        #region Static Common Method

        /// <summary>
        /// Reads the combo Text rather than SelectedItem, so typed values are read too; empty or
        /// non-numeric text gives defaultValue.
        /// </summary>
        private static int GetComboBoxIntValue(ComboBox control, int defaultValue = 0)
        {
            int value = defaultValue;
            if (!Int32.TryParse(control.Text, out value))
                value = defaultValue;

            return value;
        }

        /// <summary>
        /// SelectedItem only matches when an item equals the boxed int. The height lists hold ints,
        /// so 18 selects the item 18, while 17 is not found and is written into the text as "17".
        /// </summary>
        private static void SetComboBoxIntValue(ComboBox control, int value)
        {
            control.SelectedItem = value;
            if (control.SelectedItem == null)
                control.Text = value.ToString();
        }

        /// <summary>
        /// Parses the Text with the current culture, the same culture that ToString uses in the
        /// setter below.
        /// </summary>
        private static double GetComboBoxDoubleValue(ComboBox control, double defaultValue = 0.0)
        {
            double value = defaultValue;
            if (!Double.TryParse(control.Text, out value))
                value = defaultValue;

            return value;
        }

        /// <summary>
        /// Works like the int setter: a value not found among the items is written as text.
        /// </summary>
        private static void SetComboBoxDoubleValue(ComboBox control, double value = 0.0)
        {
            control.SelectedItem = value;
            if (control.SelectedItem == null)
                control.Text = value.ToString();
        }

        #endregion

        /// <summary>
        /// Builds the PZ type list: bitmap faces first, each under PZFontBitmapFontTypePrefix and
        /// skipping names already added, ignoring case; then TrueType faces unprefixed and without
        /// that duplicate check.
        /// </summary>
        private void Text_InitializePZFonts()
        {
            comboBox_PZFontType.Items.Clear();
            var fonts = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.PZFont, false, false, 1024);
            for (int i = 0; i < fonts.Count; i++)
            {
                string name = fonts[i].FontFaceName;
                foreach (string f in comboBox_PZFontType.Items)
                {
                    // Every item already added in this loop carries the prefix, so cutting off the
                    // prefix length always yields a face name to compare.
                    if (name.Equals(f.Substring(PZFontBitmapFontTypePrefix.Length), StringComparison.OrdinalIgnoreCase))
                    {
                        name = null;
                        break;
                    }
                }
                if (name != null)
                    comboBox_PZFontType.Items.Add(PZFontBitmapFontTypePrefix + name);
            }
            fonts = Host.FontManagerInstance.GetFontList(FontTypeEnum.TrueType);
            for (int i = 0; i < fonts.Count; i++)
            {
                comboBox_PZFontType.Items.Add(fonts[i].FontFaceName);
            }
        }

        /// <summary>
        /// Rebuilds the height list for the current PZ type and moves the current height to the
        /// nearest size that the type offers.
        /// </summary>
        private void Text_UpdatePZFontHeightList()
        {
            // get value from selected control
            int val = GetComboBoxIntValue(comboBox_PZFontHeight);

            // Uses the typed text when nothing is selected.
            string font = comboBox_PZFontType.Text;
            if (comboBox_PZFontType.SelectedItem != null)
                font = comboBox_PZFontType.SelectedItem as string;

            bool bmp = false;
            // The prefix marks a bitmap face; it is removed so the bare face name can be looked up
            // in the font list.
            if (font.StartsWith(PZFontBitmapFontTypePrefix))
            {
                bmp = true;
                font = font.Substring(PZFontBitmapFontTypePrefix.Length);
            }

            int[] values = null;

            if (bmp)
            {
                var fonts = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.PZFont, false, false, 1024);
                // Bitmap faces offer only the sizes present in the font list for that face.
                values = FontManager.GetFontSizesFromFontList(fonts, font, FontTypeEnum.Unknown);
            }
            else
            {
                // Truetype Font
                values = new int[16] { 16, 18, 20, 24, 32, 36, 40, 44, 48, 56, 64, 72, 80, 96, 112, 128 };
            }

            // update control
            comboBox_PZFontHeight.Items.Clear();
            int closestHeight = 0;
            int minDistance = 65535;
            // Keeps the size with the smallest distance from the current value; because the test
            // is strict, ties keep the earlier size. For example, a current value of 34 is 2 from
            // both 32 and 36, so 32 is kept; text that cannot be parsed reads as 0, which snaps to
            // the first size.
            for (int i = 0; i < values.Length; i++)
            {
                comboBox_PZFontHeight.Items.Add(values[i]);
                if (minDistance > Math.Abs(val - values[i]))
                {
                    minDistance = Math.Abs(val - values[i]);
                    closestHeight = values[i];
                }
            }
            // With no sizes, closestHeight stays 0, which is then written into the text, and the
            // control is disabled below.
            val = closestHeight;

            // set value
            SetComboBoxIntValue(comboBox_PZFontHeight, val);

            comboBox_PZFontHeight.Enabled = comboBox_PZFontHeight.Items.Count > 0;
        }

        private void comboBox_PZFontType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change made while the combo has focus rebuilds the heights; the load handler
            // rebuilds them itself after its own selection.
            if (comboBox_PZFontType.Focused)    // user change
            {
                Text_UpdatePZFontHeightList();
            }
        }

        private void Barcode_InitializeSymbologies()
        {
            // BeginUpdate and EndUpdate stop the combo from redrawing while it is filled, and the
            // items are the display strings from the sorted list.
            comboBox_BarcodeSymbology.BeginUpdate();

            comboBox_BarcodeSymbology.Items.Clear();
            var list = BarcodeElementModel.GetSupportedBarcodeSymbologySortedByAlphabetic();
            foreach (var kvp in list)
            {
                comboBox_BarcodeSymbology.Items.Add(kvp.Value);
            }
            comboBox_BarcodeSymbology.MaxDropDownItems = 20;

            comboBox_BarcodeSymbology.EndUpdate();
        }

        private void Barcode_SetSelectedSymbology(BarcodeSymbologyEnum symbology)
        {
            // Selection is made by display string, so the string must match what
            // Barcode_InitializeSymbologies added.
            string s = BarcodeElementModel.BarcodeSymbologyEnumToString(symbology);
            comboBox_BarcodeSymbology.SelectedItem = s;
        }

        private BarcodeSymbologyEnum Barcode_GetSelectedSymbology()
        {
            string s = comboBox_BarcodeSymbology.SelectedItem as string;
            BarcodeSymbologyEnum symbology = BarcodeElementModel.BarcodeSymbologyStringToEnum(s);
            // Text that maps to no symbology falls back to Code128.
            if (symbology == BarcodeSymbologyEnum.Unknown)
                symbology = BarcodeSymbologyEnum.Code128;
            return symbology;
        }

        private BarcodeTextPositionEnum Barcode_GetSelectedTextPosition()
        {
            // BarcodeTextPositionDescriptionId and BarcodeTextPositionValues are parallel arrays.
            // The combo text is compared with each localized description, and the value at the
            // same index is returned, or Undefined when none match.
            string str = comboBox_HumanReadableJustification.Text;
            for (int i = 0; i < BarcodeTextPositionDescriptionId.Length; i++)
            {
                if (str.Equals(ThisUtils.GetResourceString(BarcodeTextPositionDescriptionId[i])))
                {
                    return BarcodeTextPositionValues[i];
                }
            }
            return BarcodeTextPositionEnum.Undefined;
        }

        private void Barcode_SetSelectedTextPosition(BarcodeTextPositionEnum textPosition)
        {
            // The value is found in BarcodeTextPositionValues and its localized description at the
            // same index is selected; a value not in the array clears the selection.
            int idx = Array.IndexOf(BarcodeTextPositionValues, textPosition);
            if (idx >= 0)
            {
                string str = ThisUtils.GetResourceString(BarcodeTextPositionDescriptionId[idx]);

                comboBox_HumanReadableJustification.SelectedItem = str;
            }
            else
            {
                comboBox_HumanReadableJustification.SelectedItem = null;
            }
        }

        /// <summary>
        /// A height of zero or less means keep the current combo value, or the symbology default
        /// when that cannot be read. Items are the multiples of 8 from 16 to 1024 that lie inside
        /// the range, and the value is clamped to the range without being snapped: with 40 to 200,
        /// 288 becomes 200, while 100 is not an item and is written as text. A MaxHeight of zero or
        /// less leaves the list empty and disabled.
        /// </summary>
        private void Barcode_UpdateHeightList(BarcodeSetting setting, int defaultValue)
        {
            int val = defaultValue;
            if (val <= 0)
                val = GetComboBoxIntValue(comboBox_BarcodeHeight, setting.DefaultHeight);

            comboBox_BarcodeHeight.Items.Clear();
            if (setting.MaxHeight > 0)
            {
                for (int i = 2; i <= 128; i++)
                {
                    int h = i * 8;
                    if (h >= setting.MinHeight && h <= setting.MaxHeight)
                    {
                        comboBox_BarcodeHeight.Items.Add(h);
                    }
                }
                if (val < setting.MinHeight)
                    val = setting.MinHeight;
                if (val > setting.MaxHeight)
                    val = setting.MaxHeight;
                SetComboBoxIntValue(comboBox_BarcodeHeight, val);
            }

            comboBox_BarcodeHeight.Enabled = comboBox_BarcodeHeight.Items.Count > 0;
        }

        /// <summary>
        /// A value of -1 or more is used directly as the position; a lower value keeps the current
        /// selection. Only positions the symbology allows are listed, in BarcodeTextPositionValues
        /// order. If the wanted position is not among them, the symbology's default position is
        /// selected instead.
        /// </summary>
        private void Barcode_UpdateTextPositionList(BarcodeSetting setting, int defaultValue)
        {
            // Get selected one
            BarcodeTextPositionEnum selPos = setting.DefaultTextPosition;
            if (defaultValue >= -1)
                selPos = (BarcodeTextPositionEnum)defaultValue;
            else if (comboBox_HumanReadableJustification.SelectedItem != null)
                selPos = Barcode_GetSelectedTextPosition();

            comboBox_HumanReadableJustification.Items.Clear();
            var list = setting.TextPositionValues;
            bool selected = false;
            if (list.Count > 0)
            {
                // Fill valid value into list
                for (int i = 0; i < BarcodeTextPositionValues.Length; i++)
                {
                    if (list.IndexOf(BarcodeTextPositionValues[i]) >= 0)
                    {
                        comboBox_HumanReadableJustification.Items.Add(ThisUtils.GetResourceString(BarcodeTextPositionDescriptionId[i]));
                        if (BarcodeTextPositionValues[i] == selPos)
                            selected = true;
                    }
                }
                if (!selected)
                    selPos = setting.DefaultTextPosition;
                Barcode_SetSelectedTextPosition(selPos);
            }

            comboBox_HumanReadableJustification.Enabled = comboBox_HumanReadableJustification.Items.Count > 0;
        }
    }
}
