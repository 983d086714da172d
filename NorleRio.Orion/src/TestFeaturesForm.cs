/*
 * A dialog for viewing and editing a group of application settings, split into a "Test Settings"
 * tab and a "Diagnostic Settings" tab. On load, a bit flag decides which tabs are active, then
 * SetUIData copies values from Host.Settings into the controls. OK calls GetUIData, which writes
 * the enabled tabs' controls back into Host.Settings while change notification is paused, and
 * closes the form only if that succeeds. "Use Defaults" refills the enabled tabs from a fresh
 * AppSettings without writing anything. Cancel closes the form through the form's CancelButton
 * without calling GetUIData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion
{
    /// <summary>
    /// Host.Settings is both the source the controls are filled from and the target they are
    /// written to, and nothing is written before OK.
    /// </summary>
    public class TestFeaturesForm : OrionFormBase
    {
        private CheckBox forceTrueTypeFontSupportCheckBox;
        private System.ComponentModel.IContainer components = null;
		private Label label1;
		private CheckBox showTestVersionCheckBox;
		private CheckBox showUpgradePrintersCheckBox;
		private CheckBox showAllOnlinePrintersCheckBox;
		private CheckBox showConnectDisconnectCheckBox;
		private CheckBox barcodeInvertInverseEnabledCheckBox;
		private CheckBox allowAutoUserDataRotationCheckBox;
		private CheckBox allowInputTableNameCheckBox;
		private CheckBox enableDBFieldFormatCheckBox;
		private CheckBox allowEditDBDataCheckBox;
		private CheckBox testElementPropertyEditorCheckBox;
		private CheckBox simulateDpiTintCheckBox;
		private CheckBox allowResizingOperatorModeCheckBox;
		private CheckBox keepTempMessageCheckBox;
		private CheckBox allowElementTintCheckBox;
		private CheckBox forceBarcodeSupportCheckBox;
		private CheckBox allowSplitDynaElementCheckBox;
		private CheckBox skipImportPrintNodeCheckCheckBox;
		private CheckBox saveAllElementsBitmapCheckBox;
		private CheckBox useEncoderDividerDpiCheckBox;
		private CheckBox enableDBCalcFieldCheckBox;
		private CheckBox zplLabelCheckBox;
		private TabControl settingTabControl;
		private TabPage testTabPage;
		private TabPage diagnosticTabPage;
		private NumericUpDown maxSubstrateWidthNumericUpDown;
		private Label maxSubstrateWidthLabel;
        private Label maxAutoDataLabel;
        private Label remoteVersionInfoFileLabel;
        private Label maxXmlDataLengthLabel;
        private Label barcodeNewLineFlagLabel;
        private NumericUpDown maxAutoDataNumericUpDown;
        private ComboBox printerExactMatchLevelComboBox;
        private Label maxTextDataLengthLabel;
        private Label printerExactMatchLevelLabel;
        private NumericUpDown maxXmlDataLengthNumericUpDown;
        private TextBox barcodeNewLineFlagTextBox;
        private NumericUpDown maxTextDataLengthNumericUpDown;
        private TextBox remoteVersionInfoFileTextBox;
		private Button defaultButton;
		private Button okButton;
		private Button cancelButton;
		private CheckBox disableDBMessageCacheCheckBox;
		private NumericUpDown freeTypeBoldFactorNumericUpDown;
		private NumericUpDown freeTypeItalicFactorNumericUpDown;
		private Label freeTypeBoldFactorLabel;
		private Label freeTypeItalicFactorLabel;
        private Label ink500mlTimeMinLabel;
        private NumericUpDown ink500mlTimeMinNumericUpDown;
        private ComboBox barcodeScannerEncodingComboBox;
        private Label barcodeScannerEncodingLabel;
        private CheckBox showTestFeatureCheckBox;
        private CheckBox allowAutoDataPreBuildCheckBox;
        private CheckBox shadowPrinterCheckBox;
        private CheckBox disableSecurityModeCheckBox;
        private CheckBox enableQtyColumnCheckBox;

        /// <summary>
        /// Bit 1 enables the test tab and bit 2 enables the diagnostic tab, so 3 enables both and 2
        /// enables only the diagnostic tab. The value -1 means no caller supplied flags, and Load
        /// then falls back to the stored ShowTestFeatures value. The value 0 makes Load close the
        /// form at once.
        /// </summary>
        int _showFeatureFlag = -1;

		public TestFeaturesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passing a negative value behaves like the parameterless constructor, because Load treats
        /// any value below zero as unset.
        /// </summary>
        public TestFeaturesForm(int showFlags) : this()
        {
            _showFeatureFlag = showFlags;
        }

        private void TestFeaturesForm_Load(object sender, EventArgs e)
        {
            // The stored setting is read at Load time rather than in the constructor, so the flags
            // reflect Host.Settings as they are when the form is shown.
            if (_showFeatureFlag < 0)
            {
                _showFeatureFlag = Host.Settings.ShowTestFeatures;
            }
            
            // The form closes before any control is filled, so a flag of 0 never shows the dialog.
            if (_showFeatureFlag == 0)
            {
                Close();
                return;
            }

            // With a flag of 1, the test tab is enabled, the diagnostic tab is disabled, and the
            // block below then removes the diagnostic tab.
            testTabPage.Enabled = ((_showFeatureFlag & 1) > 0);
            diagnosticTabPage.Enabled = ((_showFeatureFlag & 2) > 0);
            // A disabled test tab stays visible but greyed out, while a disabled diagnostic tab is
            // removed from the tab control entirely. In both cases, the Enabled state still
            // controls what SetUIData and GetUIData touch.
            if (!diagnosticTabPage.Enabled)
            {
                settingTabControl.TabPages.Remove(diagnosticTabPage);
            }

            // Even when this check box is hidden, GetUIData still writes its state. It is
            // unchecked unless the stored value is exactly 3, so OK then stores 0.
            showTestFeatureCheckBox.Visible = diagnosticTabPage.Enabled;

            // Both sections are filled here whatever the flags are, so disabled controls still
            // show the current values.
            SetUIData();
        }

		private void defaultButton_Click(object sender, EventArgs e)
		{
			// The last argument and the null mirror the ShowInformation call in okButton_Click.
			if (GeneralUtility.YesToPrompt(this, "Warning: This will restore all settings to default states.\n\nAre you sure you want to continue?", false, null))
			{
				// A freshly constructed AppSettings supplies the default values. Only the enabled
				// sections are refreshed, and Host.Settings keeps its values until OK succeeds.
				AppSettings settings = new AppSettings();
				SetUIData(settings, testTabPage.Enabled, diagnosticTabPage.Enabled);
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Passing true makes validation errors show a message box. When validation fails, the
			// form stays open with focus on the offending control.
			if (GetUIData(true))
			{
                GeneralUtility.ShowInformation(this, "Some settings will not take effect until next time Orion is started.\n\nRemember to restart Orion.", null);
				Close();
			}
		}

        /// <summary>
        /// Returns true when every enabled section has been transferred. Values are written one at
        /// a time in order, so a validation failure part-way through leaves the earlier fields of
        /// that call already written to Host.Settings. errorTab and errorCtrl record which tab and
        /// control to show if an exception is thrown.
        /// </summary>
        private bool GetUIData(bool promptError)
		{
            TabPage errorTab = null;
            Control errorCtrl = null;
			// The previous pause state is saved and restored in the finally block, so an outer
			// caller that had already paused notification keeps it paused.
			bool pauseNotify = Host.Settings.PauseChangeNotification;
            try
            {
                // Notification is paused while the many properties are assigned one after another.
                Host.Settings.PauseChangeNotification = true;

				if (testTabPage.Enabled)
				{
                    // Validate and transfer data from controls
                    errorTab = testTabPage;
                    string textValue;
                    Host.Settings.ShowTestVersion = showTestVersionCheckBox.Checked;
                    Host.Settings.ForceTrueTypeFontSupport = forceTrueTypeFontSupportCheckBox.Checked;
                    Host.Settings.ShowAllOnlinePrinters = showAllOnlinePrintersCheckBox.Checked;
                    Host.Settings.BarcodeInvertInverseEnabled = barcodeInvertInverseEnabledCheckBox.Checked;
                    Host.Settings.AllowInputTableName = allowInputTableNameCheckBox.Checked;
                    Host.Settings.AllowEditDBData = allowEditDBDataCheckBox.Checked;
                    Host.Settings.EnableDBCalcField = enableDBCalcFieldCheckBox.Checked;
                    Host.Settings.ZPLLabel = zplLabelCheckBox.Checked;
                    Host.Settings.EnableDBFieldFormat = enableDBFieldFormatCheckBox.Checked;
                    Host.Settings.ShowUpgradePrinters = showUpgradePrintersCheckBox.Checked;
                    Host.Settings.UseEncoderDividerDpi = useEncoderDividerDpiCheckBox.Checked;
                    Host.Settings.DBEnableMessageCache = !disableDBMessageCacheCheckBox.Checked;
                    Host.Settings.EnableQtyColumn = enableQtyColumnCheckBox.Checked;
                    Host.Settings.ShadowPrinter = shadowPrinterCheckBox.Checked;
                    Host.Settings.AllowAutoDataPreBuild = allowAutoDataPreBuildCheckBox.Checked;

                    textValue = barcodeScannerEncodingComboBox.Text;
                    // With the DropDownList style, the index is below zero only when nothing is
                    // selected. That happens, for example, when SetUIData was given an encoding
                    // name that is not in the list.
                    if (barcodeScannerEncodingComboBox.SelectedIndex < 0)
                    {
                        errorCtrl = barcodeScannerEncodingComboBox;
                        throw new Exception("No Barcode Scanner Encoding selected.");
                    }
                    // The item text itself, such as "UTF8", is what gets stored.
                    Host.Settings.BarcodeScannerEncoding = barcodeScannerEncodingComboBox.SelectedItem.ToString();

                    // The NumericUpDown decimal values are narrowed to float for these settings.
                    // The designer's Minimum and Maximum limits bound what can reach this point.
                    Host.Settings.MaxSubstrateWidth = (float)maxSubstrateWidthNumericUpDown.Value;

                    Host.Settings.FreeTypeItalicFactor = (float)freeTypeItalicFactorNumericUpDown.Value;
                    Host.Settings.FreeTypeBoldFactor = (float)freeTypeBoldFactorNumericUpDown.Value;
                }

				if (diagnosticTabPage.Enabled)
				{
                    // Validate and transfer data from controls
                    errorTab = diagnosticTabPage;
                    string textValue;
					Host.Settings.KeepTempMessage = keepTempMessageCheckBox.Checked;
                    Host.Settings.SkipImportPrintNodeCheck = skipImportPrintNodeCheckCheckBox.Checked;
                    Host.Settings.AllowAutoUserDataRotation = allowAutoUserDataRotationCheckBox.Checked;
                    Host.Settings.AllowSplitDynaElement = allowSplitDynaElementCheckBox.Checked;
					Host.Settings.AllowResizingOperatorMode = allowResizingOperatorModeCheckBox.Checked;
					Host.Settings.AllowElementTint = allowElementTintCheckBox.Checked;
					Host.Settings.SaveAllElementsBitmap = saveAllElementsBitmapCheckBox.Checked;
					// This setting is an int, so the check box maps to 1 or 0, and SetUIData
					// treats any nonzero value as checked.
					Host.Settings.SimulateDpiTint = simulateDpiTintCheckBox.Checked ? 1 : 0;
                    Host.Settings.ForceBarcodeSupport = forceBarcodeSupportCheckBox.Checked;
                    Host.Settings.TestElementPropertyEditor = testElementPropertyEditorCheckBox.Checked;
                    Host.Settings.ShowConnectDisconnect = showConnectDisconnectCheckBox.Checked;
                    // The check box has the inverse meaning of the setting: checking "Disable
                    // Security Mode" stores false.
                    Host.Settings.EnableSecurityMode = !disableSecurityModeCheckBox.Checked;

                    textValue = printerExactMatchLevelComboBox.Text;
                    if (printerExactMatchLevelComboBox.SelectedIndex < 0)
                    {
                        errorCtrl = printerExactMatchLevelComboBox;
                        throw new Exception("No printer match level selected.");
                    }
                    // The item text is cut at its first space and the "0x" prefix is stripped,
                    // then the rest is parsed as hexadecimal. For example, "0xF8 - Printer Type
                    // match and Jet count more or equal" becomes "0xF8", then "F8", then 248.
                    int dashPos = textValue.IndexOf(' ');
                    if (dashPos > 0) textValue = textValue.Substring(0, dashPos);
                    if (textValue.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase)) textValue = textValue.Substring(2).Trim();
                    // A parse failure is ignored, so PrinterExactMatchLevel keeps its previous
                    // value and the save continues.
                    try
                    {
                        Host.Settings.PrinterExactMatchLevel = Convert.ToInt32(textValue, 16);
                    }
                    catch { }

                    Host.Settings.RemoteVersionInfoFile = remoteVersionInfoFileTextBox.Text.Trim();
                    Host.Settings.BarcodeNewLineFlag = barcodeNewLineFlagTextBox.Text;
                    Host.Settings.MaxTextDataLength = (int)maxTextDataLengthNumericUpDown.Value;
                    Host.Settings.MaxXmlDataLength = (int)maxXmlDataLengthNumericUpDown.Value;
                    Host.Settings.MaximumAutoData = (int)maxAutoDataNumericUpDown.Value;
                    Host.Settings.Ink500mlTimeMin = (int)ink500mlTimeMinNumericUpDown.Value;
				}

                // 3 turns on both tab bits for the next time the form is loaded. 0 makes a later
                // parameterless open close immediately, unless a caller passes flags.
                if (showTestFeatureCheckBox.Checked)
                {
                    Host.Settings.ShowTestFeatures = 3;
                }
                else
                {
                    Host.Settings.ShowTestFeatures = 0;
                }

				return true;
			}
			catch (Exception ex)
			{
                // The form switches to the tab that was being processed before focusing, because a
                // control on a hidden tab page cannot take focus. Exceptions without a recorded
                // control only produce the message.
                if ((errorCtrl != null) && (errorCtrl.CanFocus))
				{
                    if (settingTabControl.SelectedTab != errorTab) settingTabControl.SelectedTab = errorTab;
					errorCtrl.Focus();
				}
                // When promptError is false, the failure is silent apart from the focus change.
                if (promptError && !string.IsNullOrEmpty(ex.Message)) GeneralUtility.ShowError(this, ex.Message, null);
			}
			finally
			{
                Host.Settings.PauseChangeNotification = pauseNotify;
			}

			// This line is reached only after an exception has been caught.
			return false;
		}

		private void SetUIData()
		{
            // Both sections are loaded from the live settings, regardless of which tabs are
            // enabled.
            SetUIData(Host.Settings, true, true);
		}

		/// <summary>
		/// settings is the source of the values, and the two flags choose which sections are
		/// refreshed, so "Use Defaults" leaves disabled tabs untouched.
		/// </summary>
		private void SetUIData(AppSettings settings, bool testSettings, bool diagnosticSettings)
		{
			if (testSettings)
			{
				showTestVersionCheckBox.Checked = settings.ShowTestVersion;
				forceTrueTypeFontSupportCheckBox.Checked = settings.ForceTrueTypeFontSupport;
				showAllOnlinePrintersCheckBox.Checked = settings.ShowAllOnlinePrinters;
                barcodeInvertInverseEnabledCheckBox.Checked = settings.BarcodeInvertInverseEnabled;
                allowInputTableNameCheckBox.Checked = settings.AllowInputTableName;
                allowEditDBDataCheckBox.Checked = settings.AllowEditDBData;
                enableDBCalcFieldCheckBox.Checked = settings.EnableDBCalcField;
                zplLabelCheckBox.Checked = settings.ZPLLabel;
                enableDBFieldFormatCheckBox.Checked = settings.EnableDBFieldFormat;
				showUpgradePrintersCheckBox.Checked = settings.ShowUpgradePrinters;
                useEncoderDividerDpiCheckBox.Checked = settings.UseEncoderDividerDpi;
                disableDBMessageCacheCheckBox.Checked = !settings.DBEnableMessageCache;
                enableQtyColumnCheckBox.Checked = settings.EnableQtyColumn;
                shadowPrinterCheckBox.Checked = settings.ShadowPrinter;
                allowAutoDataPreBuildCheckBox.Checked = settings.AllowAutoDataPreBuild;
                // If the stored name is not in the list, the combo box ends up with no selection,
                // and GetUIData then rejects OK for the test tab.
                barcodeScannerEncodingComboBox.SelectedItem = settings.BarcodeScannerEncoding;

				GeneralUtility.SetNumericUpDownValue(maxSubstrateWidthNumericUpDown, (decimal)settings.MaxSubstrateWidth);
				GeneralUtility.SetNumericUpDownValue(freeTypeItalicFactorNumericUpDown, (decimal)settings.FreeTypeItalicFactor);
				GeneralUtility.SetNumericUpDownValue(freeTypeBoldFactorNumericUpDown, (decimal)settings.FreeTypeBoldFactor);
			}

            if (diagnosticSettings)
			{
                keepTempMessageCheckBox.Checked = settings.KeepTempMessage;
                skipImportPrintNodeCheckCheckBox.Checked = settings.SkipImportPrintNodeCheck;
                allowAutoUserDataRotationCheckBox.Checked = settings.AllowAutoUserDataRotation;
				allowSplitDynaElementCheckBox.Checked = settings.AllowSplitDynaElement;
				allowResizingOperatorModeCheckBox.Checked = settings.AllowResizingOperatorMode;
				allowElementTintCheckBox.Checked = settings.AllowElementTint;
				saveAllElementsBitmapCheckBox.Checked = settings.SaveAllElementsBitmap;
				// Any nonzero stored value shows as checked, and saving writes it back as 1.
				simulateDpiTintCheckBox.Checked = !(settings.SimulateDpiTint == 0);
                forceBarcodeSupportCheckBox.Checked = settings.ForceBarcodeSupport;
                testElementPropertyEditorCheckBox.Checked = settings.TestElementPropertyEditor;
                showConnectDisconnectCheckBox.Checked = settings.ShowConnectDisconnect;
                disableSecurityModeCheckBox.Checked = !Host.Settings.EnableSecurityMode;

                // to convert as like 0xF8 - Printer Type match and Jet count more or equal
                string exactMatchLevelX2 = "0x" + settings.PrinterExactMatchLevel.ToString("X2");
                // The stored level is formatted as "0x" plus two uppercase hexadecimal digits, for
                // example 252 becomes "0xFC", and the first item starting with that text is
                // selected. The match depends on the items keeping that exact prefix format.
                string selectedValue = null;
                foreach (string value in printerExactMatchLevelComboBox.Items)
                {
                    if (value.StartsWith(exactMatchLevelX2))
                    {
                        selectedValue = value;
                        break;
                    }
                }
                // A level with no matching item falls back to the first item, "0x00 - Exact
                // match". Pressing OK then stores 0 in place of the unmatched value.
                if (!string.IsNullOrEmpty(selectedValue))
                {
                    printerExactMatchLevelComboBox.SelectedItem = selectedValue;
                }
                else printerExactMatchLevelComboBox.SelectedIndex = 0;

                remoteVersionInfoFileTextBox.Text = settings.RemoteVersionInfoFile;
                barcodeNewLineFlagTextBox.Text = settings.BarcodeNewLineFlag;
                GeneralUtility.SetNumericUpDownIntValue(maxTextDataLengthNumericUpDown, settings.MaxTextDataLength);
                GeneralUtility.SetNumericUpDownIntValue(maxXmlDataLengthNumericUpDown, settings.MaxXmlDataLength);
                GeneralUtility.SetNumericUpDownIntValue(maxAutoDataNumericUpDown, settings.MaximumAutoData);
                GeneralUtility.SetNumericUpDownIntValue(ink500mlTimeMinNumericUpDown, settings.Ink500mlTimeMin);
			}

            // Only the exact value 3 checks the box, so a stored flag of 1 or 2 shows as
            // unchecked.
            showTestFeatureCheckBox.Checked = (settings.ShowTestFeatures == 3);
		}

        /// <summary>
        /// The designer container is disposed only when it exists and disposal is explicit, then
        /// base disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and their layout. The Minimum and Maximum values set here bound the
        /// numbers GetUIData can read. The match-level item strings must begin with "0x" and two
        /// hexadecimal digits, because both the save parsing and the load lookup depend on that
        /// prefix. Only the Load event and the OK and Use Defaults clicks are wired to handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.forceTrueTypeFontSupportCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.showTestVersionCheckBox = new System.Windows.Forms.CheckBox();
            this.showUpgradePrintersCheckBox = new System.Windows.Forms.CheckBox();
            this.showAllOnlinePrintersCheckBox = new System.Windows.Forms.CheckBox();
            this.showConnectDisconnectCheckBox = new System.Windows.Forms.CheckBox();
            this.barcodeInvertInverseEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAutoUserDataRotationCheckBox = new System.Windows.Forms.CheckBox();
            this.allowInputTableNameCheckBox = new System.Windows.Forms.CheckBox();
            this.enableDBFieldFormatCheckBox = new System.Windows.Forms.CheckBox();
            this.allowEditDBDataCheckBox = new System.Windows.Forms.CheckBox();
            this.testElementPropertyEditorCheckBox = new System.Windows.Forms.CheckBox();
            this.simulateDpiTintCheckBox = new System.Windows.Forms.CheckBox();
            this.allowResizingOperatorModeCheckBox = new System.Windows.Forms.CheckBox();
            this.keepTempMessageCheckBox = new System.Windows.Forms.CheckBox();
            this.allowElementTintCheckBox = new System.Windows.Forms.CheckBox();
            this.forceBarcodeSupportCheckBox = new System.Windows.Forms.CheckBox();
            this.allowSplitDynaElementCheckBox = new System.Windows.Forms.CheckBox();
            this.skipImportPrintNodeCheckCheckBox = new System.Windows.Forms.CheckBox();
            this.saveAllElementsBitmapCheckBox = new System.Windows.Forms.CheckBox();
            this.useEncoderDividerDpiCheckBox = new System.Windows.Forms.CheckBox();
            this.enableDBCalcFieldCheckBox = new System.Windows.Forms.CheckBox();
            this.zplLabelCheckBox = new System.Windows.Forms.CheckBox();
            this.settingTabControl = new System.Windows.Forms.TabControl();
            this.testTabPage = new System.Windows.Forms.TabPage();
            this.enableQtyColumnCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAutoDataPreBuildCheckBox = new System.Windows.Forms.CheckBox();
            this.shadowPrinterCheckBox = new System.Windows.Forms.CheckBox();
            this.barcodeScannerEncodingComboBox = new System.Windows.Forms.ComboBox();
            this.barcodeScannerEncodingLabel = new System.Windows.Forms.Label();
            this.freeTypeBoldFactorNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.freeTypeItalicFactorNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.freeTypeBoldFactorLabel = new System.Windows.Forms.Label();
            this.freeTypeItalicFactorLabel = new System.Windows.Forms.Label();
            this.disableDBMessageCacheCheckBox = new System.Windows.Forms.CheckBox();
            this.maxSubstrateWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxSubstrateWidthLabel = new System.Windows.Forms.Label();
            this.diagnosticTabPage = new System.Windows.Forms.TabPage();
            this.disableSecurityModeCheckBox = new System.Windows.Forms.CheckBox();
            this.ink500mlTimeMinLabel = new System.Windows.Forms.Label();
            this.ink500mlTimeMinNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxAutoDataLabel = new System.Windows.Forms.Label();
            this.remoteVersionInfoFileLabel = new System.Windows.Forms.Label();
            this.maxXmlDataLengthLabel = new System.Windows.Forms.Label();
            this.barcodeNewLineFlagLabel = new System.Windows.Forms.Label();
            this.maxAutoDataNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printerExactMatchLevelComboBox = new System.Windows.Forms.ComboBox();
            this.maxTextDataLengthLabel = new System.Windows.Forms.Label();
            this.printerExactMatchLevelLabel = new System.Windows.Forms.Label();
            this.maxXmlDataLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.barcodeNewLineFlagTextBox = new System.Windows.Forms.TextBox();
            this.maxTextDataLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.remoteVersionInfoFileTextBox = new System.Windows.Forms.TextBox();
            this.defaultButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.showTestFeatureCheckBox = new System.Windows.Forms.CheckBox();
            this.settingTabControl.SuspendLayout();
            this.testTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.freeTypeBoldFactorNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.freeTypeItalicFactorNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSubstrateWidthNumericUpDown)).BeginInit();
            this.diagnosticTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ink500mlTimeMinNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxAutoDataNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxXmlDataLengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxTextDataLengthNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // forceTrueTypeFontSupportCheckBox
            // 
            this.forceTrueTypeFontSupportCheckBox.AutoSize = true;
            this.forceTrueTypeFontSupportCheckBox.Location = new System.Drawing.Point(15, 40);
            this.forceTrueTypeFontSupportCheckBox.Name = "forceTrueTypeFontSupportCheckBox";
            this.forceTrueTypeFontSupportCheckBox.Size = new System.Drawing.Size(269, 17);
            this.forceTrueTypeFontSupportCheckBox.TabIndex = 1;
            this.forceTrueTypeFontSupportCheckBox.Text = "Allow dyanmic Text element to use True Type Font";
            this.forceTrueTypeFontSupportCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(669, 36);
            this.label1.TabIndex = 0;
            this.label1.Text = "Warning: All these features/settings are under test or for diagostic purpose. They" +
                " may or may not be put in public release. Please use them at your own risk.";
            // 
            // showTestVersionCheckBox
            // 
            this.showTestVersionCheckBox.AutoSize = true;
            this.showTestVersionCheckBox.Location = new System.Drawing.Point(15, 15);
            this.showTestVersionCheckBox.Name = "showTestVersionCheckBox";
            this.showTestVersionCheckBox.Size = new System.Drawing.Size(143, 17);
            this.showTestVersionCheckBox.TabIndex = 0;
            this.showTestVersionCheckBox.Text = "Show Orion Test version";
            this.showTestVersionCheckBox.UseVisualStyleBackColor = true;
            // 
            // showUpgradePrintersCheckBox
            // 
            this.showUpgradePrintersCheckBox.AutoSize = true;
            this.showUpgradePrintersCheckBox.Location = new System.Drawing.Point(15, 240);
            this.showUpgradePrintersCheckBox.Name = "showUpgradePrintersCheckBox";
            this.showUpgradePrintersCheckBox.Size = new System.Drawing.Size(204, 17);
            this.showUpgradePrintersCheckBox.TabIndex = 9;
            this.showUpgradePrintersCheckBox.Text = "Show \"Upgrade Multi Printers\" button";
            this.showUpgradePrintersCheckBox.UseVisualStyleBackColor = true;
            // 
            // showAllOnlinePrintersCheckBox
            // 
            this.showAllOnlinePrintersCheckBox.AutoSize = true;
            this.showAllOnlinePrintersCheckBox.Location = new System.Drawing.Point(15, 65);
            this.showAllOnlinePrintersCheckBox.Name = "showAllOnlinePrintersCheckBox";
            this.showAllOnlinePrintersCheckBox.Size = new System.Drawing.Size(279, 17);
            this.showAllOnlinePrintersCheckBox.TabIndex = 2;
            this.showAllOnlinePrintersCheckBox.Text = "Allow to connect to un-registered printer in Op-Mode";
            this.showAllOnlinePrintersCheckBox.UseVisualStyleBackColor = true;
            // 
            // showConnectDisconnectCheckBox
            // 
            this.showConnectDisconnectCheckBox.AutoSize = true;
            this.showConnectDisconnectCheckBox.Location = new System.Drawing.Point(15, 265);
            this.showConnectDisconnectCheckBox.Name = "showConnectDisconnectCheckBox";
            this.showConnectDisconnectCheckBox.Size = new System.Drawing.Size(268, 17);
            this.showConnectDisconnectCheckBox.TabIndex = 10;
            this.showConnectDisconnectCheckBox.Text = "Show Connect/Disconnect in Printer Context menu";
            this.showConnectDisconnectCheckBox.UseVisualStyleBackColor = true;
            // 
            // barcodeInvertInverseEnabledCheckBox
            // 
            this.barcodeInvertInverseEnabledCheckBox.AutoSize = true;
            this.barcodeInvertInverseEnabledCheckBox.Location = new System.Drawing.Point(15, 90);
            this.barcodeInvertInverseEnabledCheckBox.Name = "barcodeInvertInverseEnabledCheckBox";
            this.barcodeInvertInverseEnabledCheckBox.Size = new System.Drawing.Size(167, 17);
            this.barcodeInvertInverseEnabledCheckBox.TabIndex = 3;
            this.barcodeInvertInverseEnabledCheckBox.Text = "Allow Barcode Invert/Inverse";
            this.barcodeInvertInverseEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowAutoUserDataRotationCheckBox
            // 
            this.allowAutoUserDataRotationCheckBox.AutoSize = true;
            this.allowAutoUserDataRotationCheckBox.Location = new System.Drawing.Point(15, 65);
            this.allowAutoUserDataRotationCheckBox.Name = "allowAutoUserDataRotationCheckBox";
            this.allowAutoUserDataRotationCheckBox.Size = new System.Drawing.Size(209, 17);
            this.allowAutoUserDataRotationCheckBox.TabIndex = 2;
            this.allowAutoUserDataRotationCheckBox.Text = "Allow rotation of Auto Data/User Data";
            this.allowAutoUserDataRotationCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowInputTableNameCheckBox
            // 
            this.allowInputTableNameCheckBox.AutoSize = true;
            this.allowInputTableNameCheckBox.Location = new System.Drawing.Point(15, 115);
            this.allowInputTableNameCheckBox.Name = "allowInputTableNameCheckBox";
            this.allowInputTableNameCheckBox.Size = new System.Drawing.Size(266, 17);
            this.allowInputTableNameCheckBox.TabIndex = 4;
            this.allowInputTableNameCheckBox.Text = "Allow manual input of Table Name for Data Source";
            this.allowInputTableNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // enableDBFieldFormatCheckBox
            // 
            this.enableDBFieldFormatCheckBox.AutoSize = true;
            this.enableDBFieldFormatCheckBox.Location = new System.Drawing.Point(15, 215);
            this.enableDBFieldFormatCheckBox.Name = "enableDBFieldFormatCheckBox";
            this.enableDBFieldFormatCheckBox.Size = new System.Drawing.Size(178, 17);
            this.enableDBFieldFormatCheckBox.TabIndex = 8;
            this.enableDBFieldFormatCheckBox.Text = "Show Format button of DB Field";
            this.enableDBFieldFormatCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowEditDBDataCheckBox
            // 
            this.allowEditDBDataCheckBox.AutoSize = true;
            this.allowEditDBDataCheckBox.Location = new System.Drawing.Point(15, 140);
            this.allowEditDBDataCheckBox.Name = "allowEditDBDataCheckBox";
            this.allowEditDBDataCheckBox.Size = new System.Drawing.Size(211, 17);
            this.allowEditDBDataCheckBox.TabIndex = 5;
            this.allowEditDBDataCheckBox.Text = "Allow to edit data for Access database";
            this.allowEditDBDataCheckBox.UseVisualStyleBackColor = true;
            // 
            // testElementPropertyEditorCheckBox
            // 
            this.testElementPropertyEditorCheckBox.AutoSize = true;
            this.testElementPropertyEditorCheckBox.Location = new System.Drawing.Point(15, 240);
            this.testElementPropertyEditorCheckBox.Name = "testElementPropertyEditorCheckBox";
            this.testElementPropertyEditorCheckBox.Size = new System.Drawing.Size(228, 17);
            this.testElementPropertyEditorCheckBox.TabIndex = 9;
            this.testElementPropertyEditorCheckBox.Text = "Show element properties in popup window";
            this.testElementPropertyEditorCheckBox.UseVisualStyleBackColor = true;
            // 
            // simulateDpiTintCheckBox
            // 
            this.simulateDpiTintCheckBox.AutoSize = true;
            this.simulateDpiTintCheckBox.Location = new System.Drawing.Point(15, 190);
            this.simulateDpiTintCheckBox.Name = "simulateDpiTintCheckBox";
            this.simulateDpiTintCheckBox.Size = new System.Drawing.Size(166, 17);
            this.simulateDpiTintCheckBox.TabIndex = 7;
            this.simulateDpiTintCheckBox.Text = "Tint 50% to simulate 150 DPI";
            this.simulateDpiTintCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowResizingOperatorModeCheckBox
            // 
            this.allowResizingOperatorModeCheckBox.AutoSize = true;
            this.allowResizingOperatorModeCheckBox.Location = new System.Drawing.Point(15, 115);
            this.allowResizingOperatorModeCheckBox.Name = "allowResizingOperatorModeCheckBox";
            this.allowResizingOperatorModeCheckBox.Size = new System.Drawing.Size(246, 17);
            this.allowResizingOperatorModeCheckBox.TabIndex = 4;
            this.allowResizingOperatorModeCheckBox.Text = "Allow to Resize Tablet Operator Mode window";
            this.allowResizingOperatorModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // keepTempMessageCheckBox
            // 
            this.keepTempMessageCheckBox.AutoSize = true;
            this.keepTempMessageCheckBox.Location = new System.Drawing.Point(15, 15);
            this.keepTempMessageCheckBox.Name = "keepTempMessageCheckBox";
            this.keepTempMessageCheckBox.Size = new System.Drawing.Size(195, 17);
            this.keepTempMessageCheckBox.TabIndex = 0;
            this.keepTempMessageCheckBox.Text = "Keep temp message folder on close";
            this.keepTempMessageCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowElementTintCheckBox
            // 
            this.allowElementTintCheckBox.AutoSize = true;
            this.allowElementTintCheckBox.Location = new System.Drawing.Point(15, 141);
            this.allowElementTintCheckBox.Name = "allowElementTintCheckBox";
            this.allowElementTintCheckBox.Size = new System.Drawing.Size(147, 17);
            this.allowElementTintCheckBox.TabIndex = 5;
            this.allowElementTintCheckBox.Text = "Allow to Tint any element";
            this.allowElementTintCheckBox.UseVisualStyleBackColor = true;
            // 
            // forceBarcodeSupportCheckBox
            // 
            this.forceBarcodeSupportCheckBox.AutoSize = true;
            this.forceBarcodeSupportCheckBox.Location = new System.Drawing.Point(15, 215);
            this.forceBarcodeSupportCheckBox.Name = "forceBarcodeSupportCheckBox";
            this.forceBarcodeSupportCheckBox.Size = new System.Drawing.Size(227, 17);
            this.forceBarcodeSupportCheckBox.TabIndex = 8;
            this.forceBarcodeSupportCheckBox.Text = "Enable dynamic data for all barcode types";
            this.forceBarcodeSupportCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowSplitDynaElementCheckBox
            // 
            this.allowSplitDynaElementCheckBox.AutoSize = true;
            this.allowSplitDynaElementCheckBox.Location = new System.Drawing.Point(15, 90);
            this.allowSplitDynaElementCheckBox.Name = "allowSplitDynaElementCheckBox";
            this.allowSplitDynaElementCheckBox.Size = new System.Drawing.Size(169, 17);
            this.allowSplitDynaElementCheckBox.TabIndex = 3;
            this.allowSplitDynaElementCheckBox.Text = "Allow to split dynamic element";
            this.allowSplitDynaElementCheckBox.UseVisualStyleBackColor = true;
            // 
            // skipImportPrintNodeCheckCheckBox
            // 
            this.skipImportPrintNodeCheckCheckBox.AutoSize = true;
            this.skipImportPrintNodeCheckCheckBox.Location = new System.Drawing.Point(15, 40);
            this.skipImportPrintNodeCheckCheckBox.Name = "skipImportPrintNodeCheckCheckBox";
            this.skipImportPrintNodeCheckCheckBox.Size = new System.Drawing.Size(258, 17);
            this.skipImportPrintNodeCheckCheckBox.TabIndex = 1;
            this.skipImportPrintNodeCheckCheckBox.Text = "Skip checking of print station structure on import";
            this.skipImportPrintNodeCheckCheckBox.UseVisualStyleBackColor = true;
            // 
            // saveAllElementsBitmapCheckBox
            // 
            this.saveAllElementsBitmapCheckBox.AutoSize = true;
            this.saveAllElementsBitmapCheckBox.Location = new System.Drawing.Point(15, 165);
            this.saveAllElementsBitmapCheckBox.Name = "saveAllElementsBitmapCheckBox";
            this.saveAllElementsBitmapCheckBox.Size = new System.Drawing.Size(166, 17);
            this.saveAllElementsBitmapCheckBox.TabIndex = 6;
            this.saveAllElementsBitmapCheckBox.Text = "Save bitmaps for all elements";
            this.saveAllElementsBitmapCheckBox.UseVisualStyleBackColor = true;
            // 
            // useEncoderDividerDpiCheckBox
            // 
            this.useEncoderDividerDpiCheckBox.AutoSize = true;
            this.useEncoderDividerDpiCheckBox.Location = new System.Drawing.Point(15, 265);
            this.useEncoderDividerDpiCheckBox.Name = "useEncoderDividerDpiCheckBox";
            this.useEncoderDividerDpiCheckBox.Size = new System.Drawing.Size(279, 17);
            this.useEncoderDividerDpiCheckBox.TabIndex = 10;
            this.useEncoderDividerDpiCheckBox.Text = "Use printer\'s encoder divider based DPI in msg editor";
            this.useEncoderDividerDpiCheckBox.UseVisualStyleBackColor = true;
            // 
            // enableDBCalcFieldCheckBox
            // 
            this.enableDBCalcFieldCheckBox.AutoSize = true;
            this.enableDBCalcFieldCheckBox.Location = new System.Drawing.Point(15, 165);
            this.enableDBCalcFieldCheckBox.Name = "enableDBCalcFieldCheckBox";
            this.enableDBCalcFieldCheckBox.Size = new System.Drawing.Size(278, 17);
            this.enableDBCalcFieldCheckBox.TabIndex = 6;
            this.enableDBCalcFieldCheckBox.Text = "Allow DB Calculated field like \"Do Not Print Condition\"";
            this.enableDBCalcFieldCheckBox.UseVisualStyleBackColor = true;
            // 
            // zplLabelCheckBox
            // 
            this.zplLabelCheckBox.AutoSize = true;
            this.zplLabelCheckBox.Location = new System.Drawing.Point(15, 190);
            this.zplLabelCheckBox.Name = "zplLabelCheckBox";
            this.zplLabelCheckBox.Size = new System.Drawing.Size(159, 17);
            this.zplLabelCheckBox.TabIndex = 7;
            this.zplLabelCheckBox.Text = "Allow to import ZPL label file";
            this.zplLabelCheckBox.UseVisualStyleBackColor = true;
            // 
            // settingTabControl
            // 
            this.settingTabControl.Controls.Add(this.testTabPage);
            this.settingTabControl.Controls.Add(this.diagnosticTabPage);
            this.settingTabControl.Location = new System.Drawing.Point(12, 45);
            this.settingTabControl.Name = "settingTabControl";
            this.settingTabControl.SelectedIndex = 0;
            this.settingTabControl.Size = new System.Drawing.Size(675, 345);
            this.settingTabControl.TabIndex = 1;
            // 
            // testTabPage
            // 
            this.testTabPage.Controls.Add(this.enableQtyColumnCheckBox);
            this.testTabPage.Controls.Add(this.allowAutoDataPreBuildCheckBox);
            this.testTabPage.Controls.Add(this.shadowPrinterCheckBox);
            this.testTabPage.Controls.Add(this.barcodeScannerEncodingComboBox);
            this.testTabPage.Controls.Add(this.barcodeScannerEncodingLabel);
            this.testTabPage.Controls.Add(this.freeTypeBoldFactorNumericUpDown);
            this.testTabPage.Controls.Add(this.freeTypeItalicFactorNumericUpDown);
            this.testTabPage.Controls.Add(this.freeTypeBoldFactorLabel);
            this.testTabPage.Controls.Add(this.freeTypeItalicFactorLabel);
            this.testTabPage.Controls.Add(this.disableDBMessageCacheCheckBox);
            this.testTabPage.Controls.Add(this.maxSubstrateWidthNumericUpDown);
            this.testTabPage.Controls.Add(this.maxSubstrateWidthLabel);
            this.testTabPage.Controls.Add(this.showTestVersionCheckBox);
            this.testTabPage.Controls.Add(this.forceTrueTypeFontSupportCheckBox);
            this.testTabPage.Controls.Add(this.showUpgradePrintersCheckBox);
            this.testTabPage.Controls.Add(this.showAllOnlinePrintersCheckBox);
            this.testTabPage.Controls.Add(this.barcodeInvertInverseEnabledCheckBox);
            this.testTabPage.Controls.Add(this.allowInputTableNameCheckBox);
            this.testTabPage.Controls.Add(this.enableDBFieldFormatCheckBox);
            this.testTabPage.Controls.Add(this.allowEditDBDataCheckBox);
            this.testTabPage.Controls.Add(this.useEncoderDividerDpiCheckBox);
            this.testTabPage.Controls.Add(this.enableDBCalcFieldCheckBox);
            this.testTabPage.Controls.Add(this.zplLabelCheckBox);
            this.testTabPage.Location = new System.Drawing.Point(4, 22);
            this.testTabPage.Name = "testTabPage";
            this.testTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.testTabPage.Size = new System.Drawing.Size(667, 319);
            this.testTabPage.TabIndex = 0;
            this.testTabPage.Text = "Test Settings";
            this.testTabPage.UseVisualStyleBackColor = true;
            // 
            // enableQtyColumnCheckBox
            // 
            this.enableQtyColumnCheckBox.AutoSize = true;
            this.enableQtyColumnCheckBox.Location = new System.Drawing.Point(330, 240);
            this.enableQtyColumnCheckBox.Name = "enableQtyColumnCheckBox";
            this.enableQtyColumnCheckBox.Size = new System.Drawing.Size(243, 17);
            this.enableQtyColumnCheckBox.TabIndex = 12;
            this.enableQtyColumnCheckBox.Text = "Enable Print QTY Column in DB Server Setting";
            this.enableQtyColumnCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowAutoDataPreBuildCheckBox
            // 
            this.allowAutoDataPreBuildCheckBox.AutoSize = true;
            this.allowAutoDataPreBuildCheckBox.Location = new System.Drawing.Point(330, 290);
            this.allowAutoDataPreBuildCheckBox.Name = "allowAutoDataPreBuildCheckBox";
            this.allowAutoDataPreBuildCheckBox.Size = new System.Drawing.Size(209, 17);
            this.allowAutoDataPreBuildCheckBox.TabIndex = 14;
            this.allowAutoDataPreBuildCheckBox.Text = "Allow Pre Build for Auto Data message";
            this.allowAutoDataPreBuildCheckBox.UseVisualStyleBackColor = true;
            // 
            // shadowPrinterCheckBox
            // 
            this.shadowPrinterCheckBox.AutoSize = true;
            this.shadowPrinterCheckBox.Location = new System.Drawing.Point(330, 265);
            this.shadowPrinterCheckBox.Name = "shadowPrinterCheckBox";
            this.shadowPrinterCheckBox.Size = new System.Drawing.Size(187, 17);
            this.shadowPrinterCheckBox.TabIndex = 13;
            this.shadowPrinterCheckBox.Text = "Enable support of Shadow Printer";
            this.shadowPrinterCheckBox.UseVisualStyleBackColor = true;
            // 
            // barcodeScannerEncodingComboBox
            // 
            this.barcodeScannerEncodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.barcodeScannerEncodingComboBox.FormattingEnabled = true;
            this.barcodeScannerEncodingComboBox.Items.AddRange(new object[] {
            "UTF8",
            "UTF7",
            "UTF32",
            "Unicode",
            "BigEndianUnicode"});
            this.barcodeScannerEncodingComboBox.Location = new System.Drawing.Point(490, 11);
            this.barcodeScannerEncodingComboBox.Name = "barcodeScannerEncodingComboBox";
            this.barcodeScannerEncodingComboBox.Size = new System.Drawing.Size(160, 21);
            this.barcodeScannerEncodingComboBox.TabIndex = 16;
            // 
            // barcodeScannerEncodingLabel
            // 
            this.barcodeScannerEncodingLabel.AutoSize = true;
            this.barcodeScannerEncodingLabel.Location = new System.Drawing.Point(330, 16);
            this.barcodeScannerEncodingLabel.Name = "barcodeScannerEncodingLabel";
            this.barcodeScannerEncodingLabel.Size = new System.Drawing.Size(138, 13);
            this.barcodeScannerEncodingLabel.TabIndex = 15;
            this.barcodeScannerEncodingLabel.Text = "Barcode Scanner Encoding:";
            // 
            // freeTypeBoldFactorNumericUpDown
            // 
            this.freeTypeBoldFactorNumericUpDown.DecimalPlaces = 2;
            this.freeTypeBoldFactorNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.freeTypeBoldFactorNumericUpDown.Location = new System.Drawing.Point(575, 88);
            this.freeTypeBoldFactorNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            131072});
            this.freeTypeBoldFactorNumericUpDown.Name = "freeTypeBoldFactorNumericUpDown";
            this.freeTypeBoldFactorNumericUpDown.Size = new System.Drawing.Size(75, 21);
            this.freeTypeBoldFactorNumericUpDown.TabIndex = 22;
            this.freeTypeBoldFactorNumericUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            131072});
            // 
            // freeTypeItalicFactorNumericUpDown
            // 
            this.freeTypeItalicFactorNumericUpDown.DecimalPlaces = 2;
            this.freeTypeItalicFactorNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.freeTypeItalicFactorNumericUpDown.Location = new System.Drawing.Point(575, 63);
            this.freeTypeItalicFactorNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            131072});
            this.freeTypeItalicFactorNumericUpDown.Name = "freeTypeItalicFactorNumericUpDown";
            this.freeTypeItalicFactorNumericUpDown.Size = new System.Drawing.Size(75, 21);
            this.freeTypeItalicFactorNumericUpDown.TabIndex = 20;
            this.freeTypeItalicFactorNumericUpDown.Value = new decimal(new int[] {
            6,
            0,
            0,
            131072});
            // 
            // freeTypeBoldFactorLabel
            // 
            this.freeTypeBoldFactorLabel.AutoSize = true;
            this.freeTypeBoldFactorLabel.Location = new System.Drawing.Point(330, 91);
            this.freeTypeBoldFactorLabel.Name = "freeTypeBoldFactorLabel";
            this.freeTypeBoldFactorLabel.Size = new System.Drawing.Size(114, 13);
            this.freeTypeBoldFactorLabel.TabIndex = 21;
            this.freeTypeBoldFactorLabel.Text = "FreeType Bold Factor:";
            // 
            // freeTypeItalicFactorLabel
            // 
            this.freeTypeItalicFactorLabel.AutoSize = true;
            this.freeTypeItalicFactorLabel.Location = new System.Drawing.Point(330, 66);
            this.freeTypeItalicFactorLabel.Name = "freeTypeItalicFactorLabel";
            this.freeTypeItalicFactorLabel.Size = new System.Drawing.Size(117, 13);
            this.freeTypeItalicFactorLabel.TabIndex = 19;
            this.freeTypeItalicFactorLabel.Text = "FreeType Italic Factor:";
            // 
            // disableDBMessageCacheCheckBox
            // 
            this.disableDBMessageCacheCheckBox.AutoSize = true;
            this.disableDBMessageCacheCheckBox.Location = new System.Drawing.Point(15, 290);
            this.disableDBMessageCacheCheckBox.Name = "disableDBMessageCacheCheckBox";
            this.disableDBMessageCacheCheckBox.Size = new System.Drawing.Size(241, 17);
            this.disableDBMessageCacheCheckBox.TabIndex = 11;
            this.disableDBMessageCacheCheckBox.Text = "Do not cache message in DB Message Server";
            this.disableDBMessageCacheCheckBox.UseVisualStyleBackColor = true;
            // 
            // maxSubstrateWidthNumericUpDown
            // 
            this.maxSubstrateWidthNumericUpDown.Location = new System.Drawing.Point(575, 38);
            this.maxSubstrateWidthNumericUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.maxSubstrateWidthNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxSubstrateWidthNumericUpDown.Name = "maxSubstrateWidthNumericUpDown";
            this.maxSubstrateWidthNumericUpDown.Size = new System.Drawing.Size(75, 21);
            this.maxSubstrateWidthNumericUpDown.TabIndex = 18;
            this.maxSubstrateWidthNumericUpDown.Value = new decimal(new int[] {
            240,
            0,
            0,
            0});
            // 
            // maxSubstrateWidthLabel
            // 
            this.maxSubstrateWidthLabel.AutoSize = true;
            this.maxSubstrateWidthLabel.Location = new System.Drawing.Point(330, 41);
            this.maxSubstrateWidthLabel.Name = "maxSubstrateWidthLabel";
            this.maxSubstrateWidthLabel.Size = new System.Drawing.Size(153, 13);
            this.maxSubstrateWidthLabel.TabIndex = 17;
            this.maxSubstrateWidthLabel.Text = "Max Substrate Width (inches):";
            // 
            // diagnosticTabPage
            // 
            this.diagnosticTabPage.Controls.Add(this.disableSecurityModeCheckBox);
            this.diagnosticTabPage.Controls.Add(this.ink500mlTimeMinLabel);
            this.diagnosticTabPage.Controls.Add(this.ink500mlTimeMinNumericUpDown);
            this.diagnosticTabPage.Controls.Add(this.maxAutoDataLabel);
            this.diagnosticTabPage.Controls.Add(this.remoteVersionInfoFileLabel);
            this.diagnosticTabPage.Controls.Add(this.maxXmlDataLengthLabel);
            this.diagnosticTabPage.Controls.Add(this.barcodeNewLineFlagLabel);
            this.diagnosticTabPage.Controls.Add(this.maxAutoDataNumericUpDown);
            this.diagnosticTabPage.Controls.Add(this.printerExactMatchLevelComboBox);
            this.diagnosticTabPage.Controls.Add(this.maxTextDataLengthLabel);
            this.diagnosticTabPage.Controls.Add(this.printerExactMatchLevelLabel);
            this.diagnosticTabPage.Controls.Add(this.maxXmlDataLengthNumericUpDown);
            this.diagnosticTabPage.Controls.Add(this.barcodeNewLineFlagTextBox);
            this.diagnosticTabPage.Controls.Add(this.maxTextDataLengthNumericUpDown);
            this.diagnosticTabPage.Controls.Add(this.remoteVersionInfoFileTextBox);
            this.diagnosticTabPage.Controls.Add(this.keepTempMessageCheckBox);
            this.diagnosticTabPage.Controls.Add(this.allowAutoUserDataRotationCheckBox);
            this.diagnosticTabPage.Controls.Add(this.testElementPropertyEditorCheckBox);
            this.diagnosticTabPage.Controls.Add(this.simulateDpiTintCheckBox);
            this.diagnosticTabPage.Controls.Add(this.allowResizingOperatorModeCheckBox);
            this.diagnosticTabPage.Controls.Add(this.showConnectDisconnectCheckBox);
            this.diagnosticTabPage.Controls.Add(this.forceBarcodeSupportCheckBox);
            this.diagnosticTabPage.Controls.Add(this.allowSplitDynaElementCheckBox);
            this.diagnosticTabPage.Controls.Add(this.skipImportPrintNodeCheckCheckBox);
            this.diagnosticTabPage.Controls.Add(this.saveAllElementsBitmapCheckBox);
            this.diagnosticTabPage.Controls.Add(this.allowElementTintCheckBox);
            this.diagnosticTabPage.Location = new System.Drawing.Point(4, 22);
            this.diagnosticTabPage.Name = "diagnosticTabPage";
            this.diagnosticTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.diagnosticTabPage.Size = new System.Drawing.Size(667, 319);
            this.diagnosticTabPage.TabIndex = 1;
            this.diagnosticTabPage.Text = "Diagnostic Settings";
            this.diagnosticTabPage.UseVisualStyleBackColor = true;
            // 
            // disableSecurityModeCheckBox
            // 
            this.disableSecurityModeCheckBox.AutoSize = true;
            this.disableSecurityModeCheckBox.Location = new System.Drawing.Point(15, 290);
            this.disableSecurityModeCheckBox.Name = "disableSecurityModeCheckBox";
            this.disableSecurityModeCheckBox.Size = new System.Drawing.Size(194, 17);
            this.disableSecurityModeCheckBox.TabIndex = 11;
            this.disableSecurityModeCheckBox.Text = "Disable Security Mode permanently";
            this.disableSecurityModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // ink500mlTimeMinLabel
            // 
            this.ink500mlTimeMinLabel.AutoSize = true;
            this.ink500mlTimeMinLabel.Location = new System.Drawing.Point(330, 167);
            this.ink500mlTimeMinLabel.Name = "ink500mlTimeMinLabel";
            this.ink500mlTimeMinLabel.Size = new System.Drawing.Size(224, 13);
            this.ink500mlTimeMinLabel.TabIndex = 24;
            this.ink500mlTimeMinLabel.Text = "Minimum supply time for 500ml Ink (seconds):";
            // 
            // ink500mlTimeMinNumericUpDown
            // 
            this.ink500mlTimeMinNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ink500mlTimeMinNumericUpDown.Location = new System.Drawing.Point(575, 164);
            this.ink500mlTimeMinNumericUpDown.Maximum = new decimal(new int[] {
            36000,
            0,
            0,
            0});
            this.ink500mlTimeMinNumericUpDown.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.ink500mlTimeMinNumericUpDown.Name = "ink500mlTimeMinNumericUpDown";
            this.ink500mlTimeMinNumericUpDown.Size = new System.Drawing.Size(75, 21);
            this.ink500mlTimeMinNumericUpDown.TabIndex = 25;
            this.ink500mlTimeMinNumericUpDown.Value = new decimal(new int[] {
            5400,
            0,
            0,
            0});
            // 
            // maxAutoDataLabel
            // 
            this.maxAutoDataLabel.AutoSize = true;
            this.maxAutoDataLabel.Location = new System.Drawing.Point(330, 142);
            this.maxAutoDataLabel.Name = "maxAutoDataLabel";
            this.maxAutoDataLabel.Size = new System.Drawing.Size(128, 13);
            this.maxAutoDataLabel.TabIndex = 22;
            this.maxAutoDataLabel.Text = "Max Count of Auto Data:";
            // 
            // remoteVersionInfoFileLabel
            // 
            this.remoteVersionInfoFileLabel.AutoSize = true;
            this.remoteVersionInfoFileLabel.Location = new System.Drawing.Point(330, 41);
            this.remoteVersionInfoFileLabel.Name = "remoteVersionInfoFileLabel";
            this.remoteVersionInfoFileLabel.Size = new System.Drawing.Size(127, 13);
            this.remoteVersionInfoFileLabel.TabIndex = 14;
            this.remoteVersionInfoFileLabel.Text = "File name of Version.xml:";
            // 
            // maxXmlDataLengthLabel
            // 
            this.maxXmlDataLengthLabel.AutoSize = true;
            this.maxXmlDataLengthLabel.Location = new System.Drawing.Point(330, 117);
            this.maxXmlDataLengthLabel.Name = "maxXmlDataLengthLabel";
            this.maxXmlDataLengthLabel.Size = new System.Drawing.Size(231, 13);
            this.maxXmlDataLengthLabel.TabIndex = 20;
            this.maxXmlDataLengthLabel.Text = "Max length of line in message.xml (User Data):";
            // 
            // barcodeNewLineFlagLabel
            // 
            this.barcodeNewLineFlagLabel.AutoSize = true;
            this.barcodeNewLineFlagLabel.Location = new System.Drawing.Point(330, 66);
            this.barcodeNewLineFlagLabel.Name = "barcodeNewLineFlagLabel";
            this.barcodeNewLineFlagLabel.Size = new System.Drawing.Size(147, 13);
            this.barcodeNewLineFlagLabel.TabIndex = 16;
            this.barcodeNewLineFlagLabel.Text = "New line escape for Barcode:";
            // 
            // maxAutoDataNumericUpDown
            // 
            this.maxAutoDataNumericUpDown.Location = new System.Drawing.Point(575, 139);
            this.maxAutoDataNumericUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.maxAutoDataNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxAutoDataNumericUpDown.Name = "maxAutoDataNumericUpDown";
            this.maxAutoDataNumericUpDown.Size = new System.Drawing.Size(75, 21);
            this.maxAutoDataNumericUpDown.TabIndex = 23;
            this.maxAutoDataNumericUpDown.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            // 
            // printerExactMatchLevelComboBox
            // 
            this.printerExactMatchLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printerExactMatchLevelComboBox.FormattingEnabled = true;
            this.printerExactMatchLevelComboBox.Items.AddRange(new object[] {
            "0x00 - Exact match",
            "0xF8 - Printer Type match and Jet count more or equal",
            "0xFC - Printer Type match",
            "0xFE - Printer Category match",
            "0xFF - No limit (All match)"});
            this.printerExactMatchLevelComboBox.Location = new System.Drawing.Point(490, 11);
            this.printerExactMatchLevelComboBox.Name = "printerExactMatchLevelComboBox";
            this.printerExactMatchLevelComboBox.Size = new System.Drawing.Size(160, 21);
            this.printerExactMatchLevelComboBox.TabIndex = 13;
            // 
            // maxTextDataLengthLabel
            // 
            this.maxTextDataLengthLabel.AutoSize = true;
            this.maxTextDataLengthLabel.Location = new System.Drawing.Point(330, 91);
            this.maxTextDataLengthLabel.Name = "maxTextDataLengthLabel";
            this.maxTextDataLengthLabel.Size = new System.Drawing.Size(168, 13);
            this.maxTextDataLengthLabel.TabIndex = 18;
            this.maxTextDataLengthLabel.Text = "Max data length of Text Element:";
            // 
            // printerExactMatchLevelLabel
            // 
            this.printerExactMatchLevelLabel.AutoSize = true;
            this.printerExactMatchLevelLabel.Location = new System.Drawing.Point(330, 16);
            this.printerExactMatchLevelLabel.Name = "printerExactMatchLevelLabel";
            this.printerExactMatchLevelLabel.Size = new System.Drawing.Size(103, 13);
            this.printerExactMatchLevelLabel.TabIndex = 12;
            this.printerExactMatchLevelLabel.Text = "Printer Match Level:";
            // 
            // maxXmlDataLengthNumericUpDown
            // 
            this.maxXmlDataLengthNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.maxXmlDataLengthNumericUpDown.Location = new System.Drawing.Point(575, 114);
            this.maxXmlDataLengthNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.maxXmlDataLengthNumericUpDown.Minimum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.maxXmlDataLengthNumericUpDown.Name = "maxXmlDataLengthNumericUpDown";
            this.maxXmlDataLengthNumericUpDown.Size = new System.Drawing.Size(75, 21);
            this.maxXmlDataLengthNumericUpDown.TabIndex = 21;
            this.maxXmlDataLengthNumericUpDown.Value = new decimal(new int[] {
            2400,
            0,
            0,
            0});
            // 
            // barcodeNewLineFlagTextBox
            // 
            this.barcodeNewLineFlagTextBox.Location = new System.Drawing.Point(490, 63);
            this.barcodeNewLineFlagTextBox.Name = "barcodeNewLineFlagTextBox";
            this.barcodeNewLineFlagTextBox.Size = new System.Drawing.Size(160, 21);
            this.barcodeNewLineFlagTextBox.TabIndex = 17;
            this.barcodeNewLineFlagTextBox.Text = "\\n";
            // 
            // maxTextDataLengthNumericUpDown
            // 
            this.maxTextDataLengthNumericUpDown.Location = new System.Drawing.Point(575, 89);
            this.maxTextDataLengthNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.maxTextDataLengthNumericUpDown.Minimum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.maxTextDataLengthNumericUpDown.Name = "maxTextDataLengthNumericUpDown";
            this.maxTextDataLengthNumericUpDown.Size = new System.Drawing.Size(75, 21);
            this.maxTextDataLengthNumericUpDown.TabIndex = 19;
            this.maxTextDataLengthNumericUpDown.Value = new decimal(new int[] {
            512,
            0,
            0,
            0});
            // 
            // remoteVersionInfoFileTextBox
            // 
            this.remoteVersionInfoFileTextBox.Location = new System.Drawing.Point(490, 38);
            this.remoteVersionInfoFileTextBox.Name = "remoteVersionInfoFileTextBox";
            this.remoteVersionInfoFileTextBox.Size = new System.Drawing.Size(160, 21);
            this.remoteVersionInfoFileTextBox.TabIndex = 15;
            this.remoteVersionInfoFileTextBox.Text = "Version.xml";
            // 
            // defaultButton
            // 
            this.defaultButton.Location = new System.Drawing.Point(329, 400);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(120, 28);
            this.defaultButton.TabIndex = 2;
            this.defaultButton.Text = "Use Defaults";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(470, 400);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 28);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(587, 400);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 28);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // showTestFeatureCheckBox
            // 
            this.showTestFeatureCheckBox.AutoSize = true;
            this.showTestFeatureCheckBox.Location = new System.Drawing.Point(16, 407);
            this.showTestFeatureCheckBox.Name = "showTestFeatureCheckBox";
            this.showTestFeatureCheckBox.Size = new System.Drawing.Size(263, 17);
            this.showTestFeatureCheckBox.TabIndex = 5;
            this.showTestFeatureCheckBox.Text = "Always show \"Turn On/Off Test Features\" button";
            this.showTestFeatureCheckBox.UseVisualStyleBackColor = true;
            // 
            // TestFeaturesForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(699, 441);
            this.Controls.Add(this.showTestFeatureCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.defaultButton);
            this.Controls.Add(this.settingTabControl);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestFeaturesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test Features";
            this.Load += new System.EventHandler(this.TestFeaturesForm_Load);
            this.settingTabControl.ResumeLayout(false);
            this.testTabPage.ResumeLayout(false);
            this.testTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.freeTypeBoldFactorNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.freeTypeItalicFactorNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSubstrateWidthNumericUpDown)).EndInit();
            this.diagnosticTabPage.ResumeLayout(false);
            this.diagnosticTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ink500mlTimeMinNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxAutoDataNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxXmlDataLengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxTextDataLengthNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
