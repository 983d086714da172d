using System.Windows.Forms;
using NorleRio.Orion.Utility;

using IPAddressControlLib;

namespace NorleRio.Orion
{
    partial class ProgramOptions
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramOptions));
            this.comboBox_SpreadFactor = new System.Windows.Forms.ComboBox();
            this.label_SpreadFactor = new System.Windows.Forms.Label();
            this.comboBox_Ratio = new System.Windows.Forms.ComboBox();
            this.label_Ratio = new System.Windows.Forms.Label();
            this.comboBox_NarrowBarWidth = new System.Windows.Forms.ComboBox();
            this.label_NarrowBarWidth = new System.Windows.Forms.Label();
            this.comboBox_HumanReadableJustification = new System.Windows.Forms.ComboBox();
            this.label_HumanReadableJustification = new System.Windows.Forms.Label();
            this.comboBox_HumanReadableHeight = new System.Windows.Forms.ComboBox();
            this.label_HumanReadableHeight = new System.Windows.Forms.Label();
            this.comboBox_BarcodeHeight = new System.Windows.Forms.ComboBox();
            this.label_BarcodeHeight = new System.Windows.Forms.Label();
            this.comboBox_BarcodeSymbology = new System.Windows.Forms.ComboBox();
            this.groupBox_BarcodeDefaults = new System.Windows.Forms.GroupBox();
            this.checkBox_GS1DataStrictValidation = new System.Windows.Forms.CheckBox();
            this.label_BarcodeSymbology = new System.Windows.Forms.Label();
            this.comboBox_PZFontWidth = new System.Windows.Forms.ComboBox();
            this.label_PZFontWidth = new System.Windows.Forms.Label();
            this.comboBox_PZFontHeight = new System.Windows.Forms.ComboBox();
            this.groupBox_PZTextDefaults = new System.Windows.Forms.GroupBox();
            this.label_PZFontHeight = new System.Windows.Forms.Label();
            this.comboBox_PZFontType = new System.Windows.Forms.ComboBox();
            this.comboBox_DODFontType = new System.Windows.Forms.ComboBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_FileStorage = new System.Windows.Forms.GroupBox();
            this.useLocalServerSettingCheckBox = new System.Windows.Forms.CheckBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.button_Export = new System.Windows.Forms.Button();
            this.button_Import = new System.Windows.Forms.Button();
            this.textBox_AlternatePath = new System.Windows.Forms.TextBox();
            this.radioButton_Alternate = new System.Windows.Forms.RadioButton();
            this.radioButton_Default = new System.Windows.Forms.RadioButton();
            this.button_CheckForUpdates = new System.Windows.Forms.Button();
            this.groupBox_CommDefaults = new System.Windows.Forms.GroupBox();
            this.extraIPsTextBox = new System.Windows.Forms.TextBox();
            this.extraIPsLabel = new System.Windows.Forms.Label();
            this.endIPAddressPrefixLabel = new System.Windows.Forms.Label();
            this.endIPAddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.scanIPCheckBox = new System.Windows.Forms.CheckBox();
            this.endIPAddressLabel = new System.Windows.Forms.Label();
            this.startIPAddressControl = new IPAddressControlLib.IPAddressControl();
            this.startIPAddressLabel = new System.Windows.Forms.Label();
            this.upDown_UDPPort = new System.Windows.Forms.NumericUpDown();
            this.upDown_TcpPort = new System.Windows.Forms.NumericUpDown();
            this.checkBox_CustomizedUDPSettings = new System.Windows.Forms.CheckBox();
            this.label_UDPPort = new System.Windows.Forms.Label();
            this.ipAddressControl_UDPGroup = new IPAddressControlLib.IPAddressControl();
            this.label_UDPGroup = new System.Windows.Forms.Label();
            this.label_TCPPort = new System.Windows.Forms.Label();
            this.checkBox_LogCommunicationData = new System.Windows.Forms.CheckBox();
            this.comboBox_UDPInterfaceCard = new System.Windows.Forms.ComboBox();
            this.label_UDPInterfaceCard = new System.Windows.Forms.Label();
            this.groupBox_Message = new System.Windows.Forms.GroupBox();
            this.checkBox_DpiCorrection = new System.Windows.Forms.CheckBox();
            this.checkBox_UserSelectImportHeadMapping = new System.Windows.Forms.CheckBox();
            this.checkBox_DbBlobField = new System.Windows.Forms.CheckBox();
            this.checkBox_SkipBarcodeErrorMsg = new System.Windows.Forms.CheckBox();
            this.checkBox_KeepOriginalGraphicSize = new System.Windows.Forms.CheckBox();
            this.checkBox_CIJAutoTrimLeadingSpace = new System.Windows.Forms.CheckBox();
            this.checkBox_SkipPrinterVersionCheck = new System.Windows.Forms.CheckBox();
            this.autoZoomModeLabel = new System.Windows.Forms.Label();
            this.autoZoomModeComboBox = new System.Windows.Forms.ComboBox();
            this.syncMessageComboBox = new System.Windows.Forms.ComboBox();
            this.syncMessageLabel = new System.Windows.Forms.Label();
            this.checkBox_MidnightAs2400 = new System.Windows.Forms.CheckBox();
            this.checkBox_SelectAllMessages = new System.Windows.Forms.CheckBox();
            this.checkBox_AlwaysDelete = new System.Windows.Forms.CheckBox();
            this.checkBox_SendMessageAutoCloseTime = new System.Windows.Forms.CheckBox();
            this.label_MessageView = new System.Windows.Forms.Label();
            this.comboBox_MessageView = new System.Windows.Forms.ComboBox();
            this.groupBox_DODTextDefaults = new System.Windows.Forms.GroupBox();
            this.optionTabControl = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.NumericUpDown_DatabasePreviewRows = new System.Windows.Forms.NumericUpDown();
            this.Label_DatabasePreviewRows = new System.Windows.Forms.Label();
            this.checkBox_CheckUpdatesOnStartup = new System.Windows.Forms.CheckBox();
            this.checkBox_EmailWithOutlook = new System.Windows.Forms.CheckBox();
            this.groupBox_CIJTextDefaults = new System.Windows.Forms.GroupBox();
            this.label_CIJRasterMode = new System.Windows.Forms.Label();
            this.comboBox_CIJRasterMode = new System.Windows.Forms.ComboBox();
            this.comboBox_CIJFontType = new System.Windows.Forms.ComboBox();
            this.button_ExportToUSB = new System.Windows.Forms.Button();
            this.messageTabPage = new System.Windows.Forms.TabPage();
            this.communicationTabPage = new System.Windows.Forms.TabPage();
            this.fastUpdateTabletProdCounterCheckBox = new System.Windows.Forms.CheckBox();
            this.autoStartStopOpModeCheckBox = new System.Windows.Forms.CheckBox();
            this.trackCounterInfoCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox_Transfer = new System.Windows.Forms.GroupBox();
            this.checkBox_FtpUsePassive = new System.Windows.Forms.CheckBox();
            this.checkBox_RefreshPrinterList = new System.Windows.Forms.CheckBox();
            this.timtoutButton = new System.Windows.Forms.Button();
            this.Label_UDPInterfaceCardTip = new System.Windows.Forms.Label();
            this.groupBox_Log = new System.Windows.Forms.GroupBox();
            this.deleteLogFilesButton = new System.Windows.Forms.Button();
            this.checkBox_includeAllCommands = new System.Windows.Forms.CheckBox();
            this.appearanceTabPage = new System.Windows.Forms.TabPage();
            this.elementColorGroupBox = new System.Windows.Forms.GroupBox();
            this.clickToChangeLabel2 = new System.Windows.Forms.Label();
            this.lockedElementColorLabel = new System.Windows.Forms.Label();
            this.notToPrintElementColorLabel = new System.Windows.Forms.Label();
            this.databaseFieldElementColorLabel = new System.Windows.Forms.Label();
            this.graphicElementColorLabel = new System.Windows.Forms.Label();
            this.autoDataElementColorLabel = new System.Windows.Forms.Label();
            this.userDataElementColorLabel = new System.Windows.Forms.Label();
            this.shiftElementColorLabel = new System.Windows.Forms.Label();
            this.bmpBarcodeElementColorLabel = new System.Windows.Forms.Label();
            this.datetimeElementColorLabel = new System.Windows.Forms.Label();
            this.barcodeElementColorLabel = new System.Windows.Forms.Label();
            this.counterElementColorLabel = new System.Windows.Forms.Label();
            this.textElementColorLabel = new System.Windows.Forms.Label();
            this.workspaceGroupBox = new System.Windows.Forms.GroupBox();
            this.rasterModeLabel = new System.Windows.Forms.Label();
            this.rasterModeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.clickToChangeLabel = new System.Windows.Forms.Label();
            this.alphaLabel = new System.Windows.Forms.Label();
            this.colorLabel = new System.Windows.Forms.Label();
            this.printheadLineLabel = new System.Windows.Forms.Label();
            this.backgroundAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.gridLineAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.highlightLaneAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.printheadLaneAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.printheadLineAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.dodPrintheadAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.inkjetPrintheadAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.printheadLaneLabel = new System.Windows.Forms.Label();
            this.substrateAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.inkjetPrintheadLabel = new System.Windows.Forms.Label();
            this.substrateLabel = new System.Windows.Forms.Label();
            this.highlightLaneLabel = new System.Windows.Forms.Label();
            this.gridLineLabel = new System.Windows.Forms.Label();
            this.dodPrintheadLabel = new System.Windows.Forms.Label();
            this.backgroundLabel = new System.Windows.Forms.Label();
            this.ribbonStyleComboBox = new System.Windows.Forms.ComboBox();
            this.ribbonStyleLabel = new System.Windows.Forms.Label();
            this.presetComboBox = new System.Windows.Forms.ComboBox();
            this.themeLabel = new System.Windows.Forms.Label();
            this.toolsTabPage = new System.Windows.Forms.TabPage();
            this.showHideOptionDialogButton = new System.Windows.Forms.Button();
            this.testFeaturesButton = new System.Windows.Forms.Button();
            this.sendMessageGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBox_NoPreviewFile = new System.Windows.Forms.CheckBox();
            this.checkBox_NotPrintOnSending = new System.Windows.Forms.CheckBox();
            this.toolsGroupBox = new System.Windows.Forms.GroupBox();
            this.genNativeFontFromBmpsButton = new System.Windows.Forms.Button();
            this.createOpModeRecoveryButton = new System.Windows.Forms.Button();
            this.syncPrinterTimeGroupBox = new System.Windows.Forms.GroupBox();
            this.syncPrinterTimeButton = new System.Windows.Forms.Button();
            this.checkBox_AutoSyncPrinterTime = new System.Windows.Forms.CheckBox();
            this.securityTabPage = new System.Windows.Forms.TabPage();
            this.loginControlGroupBox = new System.Windows.Forms.GroupBox();
            this.lockoutTimeLabel = new System.Windows.Forms.Label();
            this.maxRetriesBeforeLockoutLabel = new System.Windows.Forms.Label();
            this.lockoutTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxRetriesBeforeLockoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.enbaleLockoutCheckBox = new System.Windows.Forms.CheckBox();
            this.button_UserMgmt = new System.Windows.Forms.Button();
            this.checkBox_EnableSecurityMode = new System.Windows.Forms.CheckBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.groupBox_BarcodeDefaults.SuspendLayout();
            this.groupBox_PZTextDefaults.SuspendLayout();
            this.groupBox_FileStorage.SuspendLayout();
            this.groupBox_CommDefaults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.endIPAddressNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDown_UDPPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDown_TcpPort)).BeginInit();
            this.groupBox_Message.SuspendLayout();
            this.groupBox_DODTextDefaults.SuspendLayout();
            this.optionTabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_DatabasePreviewRows)).BeginInit();
            this.groupBox_CIJTextDefaults.SuspendLayout();
            this.messageTabPage.SuspendLayout();
            this.communicationTabPage.SuspendLayout();
            this.groupBox_Transfer.SuspendLayout();
            this.groupBox_Log.SuspendLayout();
            this.appearanceTabPage.SuspendLayout();
            this.elementColorGroupBox.SuspendLayout();
            this.workspaceGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rasterModeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLineAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightLaneAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printheadLaneAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printheadLineAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dodPrintheadAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inkjetPrintheadAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.substrateAlphaUpDown)).BeginInit();
            this.toolsTabPage.SuspendLayout();
            this.sendMessageGroupBox.SuspendLayout();
            this.toolsGroupBox.SuspendLayout();
            this.syncPrinterTimeGroupBox.SuspendLayout();
            this.securityTabPage.SuspendLayout();
            this.loginControlGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lockoutTimeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxRetriesBeforeLockoutNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBox_SpreadFactor
            // 
            this.comboBox_SpreadFactor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SpreadFactor.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_SpreadFactor, "comboBox_SpreadFactor");
            this.comboBox_SpreadFactor.Name = "comboBox_SpreadFactor";
            this.comboBox_SpreadFactor.Sorted = true;
            // 
            // label_SpreadFactor
            // 
            resources.ApplyResources(this.label_SpreadFactor, "label_SpreadFactor");
            this.label_SpreadFactor.Name = "label_SpreadFactor";
            // 
            // comboBox_Ratio
            // 
            this.comboBox_Ratio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Ratio.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Ratio, "comboBox_Ratio");
            this.comboBox_Ratio.Name = "comboBox_Ratio";
            this.comboBox_Ratio.Sorted = true;
            // 
            // label_Ratio
            // 
            resources.ApplyResources(this.label_Ratio, "label_Ratio");
            this.label_Ratio.Name = "label_Ratio";
            // 
            // comboBox_NarrowBarWidth
            // 
            this.comboBox_NarrowBarWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NarrowBarWidth.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_NarrowBarWidth, "comboBox_NarrowBarWidth");
            this.comboBox_NarrowBarWidth.Name = "comboBox_NarrowBarWidth";
            this.comboBox_NarrowBarWidth.Sorted = true;
            this.comboBox_NarrowBarWidth.SelectedIndexChanged += new System.EventHandler(this.comboBox_NarrowBarWidth_SelectedIndexChanged);
            // 
            // label_NarrowBarWidth
            // 
            resources.ApplyResources(this.label_NarrowBarWidth, "label_NarrowBarWidth");
            this.label_NarrowBarWidth.Name = "label_NarrowBarWidth";
            // 
            // comboBox_HumanReadableJustification
            // 
            this.comboBox_HumanReadableJustification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_HumanReadableJustification.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_HumanReadableJustification, "comboBox_HumanReadableJustification");
            this.comboBox_HumanReadableJustification.Name = "comboBox_HumanReadableJustification";
            this.comboBox_HumanReadableJustification.SelectedIndexChanged += new System.EventHandler(this.comboBox_HumanReadableJustification_SelectedIndexChanged);
            // 
            // label_HumanReadableJustification
            // 
            resources.ApplyResources(this.label_HumanReadableJustification, "label_HumanReadableJustification");
            this.label_HumanReadableJustification.Name = "label_HumanReadableJustification";
            // 
            // comboBox_HumanReadableHeight
            // 
            this.comboBox_HumanReadableHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_HumanReadableHeight.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_HumanReadableHeight, "comboBox_HumanReadableHeight");
            this.comboBox_HumanReadableHeight.Name = "comboBox_HumanReadableHeight";
            // 
            // label_HumanReadableHeight
            // 
            resources.ApplyResources(this.label_HumanReadableHeight, "label_HumanReadableHeight");
            this.label_HumanReadableHeight.Name = "label_HumanReadableHeight";
            // 
            // comboBox_BarcodeHeight
            // 
            this.comboBox_BarcodeHeight.FormattingEnabled = true;
            this.comboBox_BarcodeHeight.Items.AddRange(new object[] {
            resources.GetString("comboBox_BarcodeHeight.Items"),
            resources.GetString("comboBox_BarcodeHeight.Items1"),
            resources.GetString("comboBox_BarcodeHeight.Items2"),
            resources.GetString("comboBox_BarcodeHeight.Items3"),
            resources.GetString("comboBox_BarcodeHeight.Items4"),
            resources.GetString("comboBox_BarcodeHeight.Items5"),
            resources.GetString("comboBox_BarcodeHeight.Items6"),
            resources.GetString("comboBox_BarcodeHeight.Items7"),
            resources.GetString("comboBox_BarcodeHeight.Items8"),
            resources.GetString("comboBox_BarcodeHeight.Items9"),
            resources.GetString("comboBox_BarcodeHeight.Items10"),
            resources.GetString("comboBox_BarcodeHeight.Items11"),
            resources.GetString("comboBox_BarcodeHeight.Items12"),
            resources.GetString("comboBox_BarcodeHeight.Items13"),
            resources.GetString("comboBox_BarcodeHeight.Items14")});
            resources.ApplyResources(this.comboBox_BarcodeHeight, "comboBox_BarcodeHeight");
            this.comboBox_BarcodeHeight.Name = "comboBox_BarcodeHeight";
            this.comboBox_BarcodeHeight.SelectedIndexChanged += new System.EventHandler(this.comboBox_BarcodeHeight_SelectedIndexChanged);
            this.comboBox_BarcodeHeight.Leave += new System.EventHandler(this.comboBox_BarcodeHeight_Leave);
            // 
            // label_BarcodeHeight
            // 
            resources.ApplyResources(this.label_BarcodeHeight, "label_BarcodeHeight");
            this.label_BarcodeHeight.Name = "label_BarcodeHeight";
            // 
            // comboBox_BarcodeSymbology
            // 
            this.comboBox_BarcodeSymbology.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_BarcodeSymbology.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_BarcodeSymbology, "comboBox_BarcodeSymbology");
            this.comboBox_BarcodeSymbology.Name = "comboBox_BarcodeSymbology";
            this.comboBox_BarcodeSymbology.SelectedIndexChanged += new System.EventHandler(this.comboBox_BarcodeSymbology_SelectedIndexChanged);
            // 
            // groupBox_BarcodeDefaults
            // 
            this.groupBox_BarcodeDefaults.Controls.Add(this.comboBox_SpreadFactor);
            this.groupBox_BarcodeDefaults.Controls.Add(this.label_SpreadFactor);
            this.groupBox_BarcodeDefaults.Controls.Add(this.comboBox_Ratio);
            this.groupBox_BarcodeDefaults.Controls.Add(this.checkBox_GS1DataStrictValidation);
            this.groupBox_BarcodeDefaults.Controls.Add(this.label_Ratio);
            this.groupBox_BarcodeDefaults.Controls.Add(this.comboBox_NarrowBarWidth);
            this.groupBox_BarcodeDefaults.Controls.Add(this.label_NarrowBarWidth);
            this.groupBox_BarcodeDefaults.Controls.Add(this.comboBox_HumanReadableJustification);
            this.groupBox_BarcodeDefaults.Controls.Add(this.label_HumanReadableJustification);
            this.groupBox_BarcodeDefaults.Controls.Add(this.comboBox_HumanReadableHeight);
            this.groupBox_BarcodeDefaults.Controls.Add(this.label_HumanReadableHeight);
            this.groupBox_BarcodeDefaults.Controls.Add(this.comboBox_BarcodeHeight);
            this.groupBox_BarcodeDefaults.Controls.Add(this.label_BarcodeHeight);
            this.groupBox_BarcodeDefaults.Controls.Add(this.comboBox_BarcodeSymbology);
            this.groupBox_BarcodeDefaults.Controls.Add(this.label_BarcodeSymbology);
            resources.ApplyResources(this.groupBox_BarcodeDefaults, "groupBox_BarcodeDefaults");
            this.groupBox_BarcodeDefaults.Name = "groupBox_BarcodeDefaults";
            this.groupBox_BarcodeDefaults.TabStop = false;
            // 
            // checkBox_GS1DataStrictValidation
            // 
            resources.ApplyResources(this.checkBox_GS1DataStrictValidation, "checkBox_GS1DataStrictValidation");
            this.checkBox_GS1DataStrictValidation.Name = "checkBox_GS1DataStrictValidation";
            this.checkBox_GS1DataStrictValidation.UseVisualStyleBackColor = true;
            // 
            // label_BarcodeSymbology
            // 
            resources.ApplyResources(this.label_BarcodeSymbology, "label_BarcodeSymbology");
            this.label_BarcodeSymbology.Name = "label_BarcodeSymbology";
            // 
            // comboBox_PZFontWidth
            // 
            this.comboBox_PZFontWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PZFontWidth.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_PZFontWidth, "comboBox_PZFontWidth");
            this.comboBox_PZFontWidth.Name = "comboBox_PZFontWidth";
            this.comboBox_PZFontWidth.Sorted = true;
            // 
            // label_PZFontWidth
            // 
            resources.ApplyResources(this.label_PZFontWidth, "label_PZFontWidth");
            this.label_PZFontWidth.Name = "label_PZFontWidth";
            // 
            // comboBox_PZFontHeight
            // 
            this.comboBox_PZFontHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PZFontHeight.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_PZFontHeight, "comboBox_PZFontHeight");
            this.comboBox_PZFontHeight.Name = "comboBox_PZFontHeight";
            // 
            // groupBox_PZTextDefaults
            // 
            this.groupBox_PZTextDefaults.Controls.Add(this.comboBox_PZFontWidth);
            this.groupBox_PZTextDefaults.Controls.Add(this.label_PZFontWidth);
            this.groupBox_PZTextDefaults.Controls.Add(this.comboBox_PZFontHeight);
            this.groupBox_PZTextDefaults.Controls.Add(this.label_PZFontHeight);
            this.groupBox_PZTextDefaults.Controls.Add(this.comboBox_PZFontType);
            resources.ApplyResources(this.groupBox_PZTextDefaults, "groupBox_PZTextDefaults");
            this.groupBox_PZTextDefaults.Name = "groupBox_PZTextDefaults";
            this.groupBox_PZTextDefaults.TabStop = false;
            // 
            // label_PZFontHeight
            // 
            resources.ApplyResources(this.label_PZFontHeight, "label_PZFontHeight");
            this.label_PZFontHeight.Name = "label_PZFontHeight";
            // 
            // comboBox_PZFontType
            // 
            this.comboBox_PZFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PZFontType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_PZFontType, "comboBox_PZFontType");
            this.comboBox_PZFontType.Name = "comboBox_PZFontType";
            this.comboBox_PZFontType.Sorted = true;
            this.comboBox_PZFontType.SelectedIndexChanged += new System.EventHandler(this.comboBox_PZFontType_SelectedIndexChanged);
            // 
            // comboBox_DODFontType
            // 
            this.comboBox_DODFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DODFontType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_DODFontType, "comboBox_DODFontType");
            this.comboBox_DODFontType.Name = "comboBox_DODFontType";
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // groupBox_FileStorage
            // 
            this.groupBox_FileStorage.Controls.Add(this.useLocalServerSettingCheckBox);
            this.groupBox_FileStorage.Controls.Add(this.button_Browse);
            this.groupBox_FileStorage.Controls.Add(this.button_Export);
            this.groupBox_FileStorage.Controls.Add(this.button_Import);
            this.groupBox_FileStorage.Controls.Add(this.textBox_AlternatePath);
            this.groupBox_FileStorage.Controls.Add(this.radioButton_Alternate);
            this.groupBox_FileStorage.Controls.Add(this.radioButton_Default);
            resources.ApplyResources(this.groupBox_FileStorage, "groupBox_FileStorage");
            this.groupBox_FileStorage.Name = "groupBox_FileStorage";
            this.groupBox_FileStorage.TabStop = false;
            // 
            // useLocalServerSettingCheckBox
            // 
            resources.ApplyResources(this.useLocalServerSettingCheckBox, "useLocalServerSettingCheckBox");
            this.useLocalServerSettingCheckBox.Name = "useLocalServerSettingCheckBox";
            this.useLocalServerSettingCheckBox.UseVisualStyleBackColor = true;
            // 
            // button_Browse
            // 
            resources.ApplyResources(this.button_Browse, "button_Browse");
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // button_Export
            // 
            resources.ApplyResources(this.button_Export, "button_Export");
            this.button_Export.Name = "button_Export";
            this.button_Export.UseVisualStyleBackColor = true;
            this.button_Export.Click += new System.EventHandler(this.button_Export_Click);
            // 
            // button_Import
            // 
            resources.ApplyResources(this.button_Import, "button_Import");
            this.button_Import.Name = "button_Import";
            this.button_Import.UseVisualStyleBackColor = true;
            this.button_Import.Click += new System.EventHandler(this.button_Import_Click);
            // 
            // textBox_AlternatePath
            // 
            resources.ApplyResources(this.textBox_AlternatePath, "textBox_AlternatePath");
            this.textBox_AlternatePath.Name = "textBox_AlternatePath";
            this.textBox_AlternatePath.TabStop = false;
            // 
            // radioButton_Alternate
            // 
            resources.ApplyResources(this.radioButton_Alternate, "radioButton_Alternate");
            this.radioButton_Alternate.Name = "radioButton_Alternate";
            this.radioButton_Alternate.UseVisualStyleBackColor = true;
            this.radioButton_Alternate.CheckedChanged += new System.EventHandler(this.radioButton_Alternate_CheckedChanged);
            // 
            // radioButton_Default
            // 
            resources.ApplyResources(this.radioButton_Default, "radioButton_Default");
            this.radioButton_Default.Checked = true;
            this.radioButton_Default.Name = "radioButton_Default";
            this.radioButton_Default.TabStop = true;
            this.radioButton_Default.UseVisualStyleBackColor = true;
            // 
            // button_CheckForUpdates
            // 
            resources.ApplyResources(this.button_CheckForUpdates, "button_CheckForUpdates");
            this.button_CheckForUpdates.Name = "button_CheckForUpdates";
            this.button_CheckForUpdates.UseVisualStyleBackColor = true;
            this.button_CheckForUpdates.Click += new System.EventHandler(this.button_CheckForUpdates_Click);
            // 
            // groupBox_CommDefaults
            // 
            this.groupBox_CommDefaults.Controls.Add(this.extraIPsTextBox);
            this.groupBox_CommDefaults.Controls.Add(this.extraIPsLabel);
            this.groupBox_CommDefaults.Controls.Add(this.endIPAddressPrefixLabel);
            this.groupBox_CommDefaults.Controls.Add(this.endIPAddressNumericUpDown);
            this.groupBox_CommDefaults.Controls.Add(this.scanIPCheckBox);
            this.groupBox_CommDefaults.Controls.Add(this.endIPAddressLabel);
            this.groupBox_CommDefaults.Controls.Add(this.startIPAddressControl);
            this.groupBox_CommDefaults.Controls.Add(this.startIPAddressLabel);
            this.groupBox_CommDefaults.Controls.Add(this.upDown_UDPPort);
            this.groupBox_CommDefaults.Controls.Add(this.upDown_TcpPort);
            this.groupBox_CommDefaults.Controls.Add(this.checkBox_CustomizedUDPSettings);
            this.groupBox_CommDefaults.Controls.Add(this.label_UDPPort);
            this.groupBox_CommDefaults.Controls.Add(this.ipAddressControl_UDPGroup);
            this.groupBox_CommDefaults.Controls.Add(this.label_UDPGroup);
            this.groupBox_CommDefaults.Controls.Add(this.label_TCPPort);
            resources.ApplyResources(this.groupBox_CommDefaults, "groupBox_CommDefaults");
            this.groupBox_CommDefaults.Name = "groupBox_CommDefaults";
            this.groupBox_CommDefaults.TabStop = false;
            // 
            // extraIPsTextBox
            // 
            resources.ApplyResources(this.extraIPsTextBox, "extraIPsTextBox");
            this.extraIPsTextBox.Name = "extraIPsTextBox";
            // 
            // extraIPsLabel
            // 
            resources.ApplyResources(this.extraIPsLabel, "extraIPsLabel");
            this.extraIPsLabel.Name = "extraIPsLabel";
            // 
            // endIPAddressPrefixLabel
            // 
            resources.ApplyResources(this.endIPAddressPrefixLabel, "endIPAddressPrefixLabel");
            this.endIPAddressPrefixLabel.Name = "endIPAddressPrefixLabel";
            // 
            // endIPAddressNumericUpDown
            // 
            resources.ApplyResources(this.endIPAddressNumericUpDown, "endIPAddressNumericUpDown");
            this.endIPAddressNumericUpDown.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.endIPAddressNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.endIPAddressNumericUpDown.Name = "endIPAddressNumericUpDown";
            this.endIPAddressNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // scanIPCheckBox
            // 
            resources.ApplyResources(this.scanIPCheckBox, "scanIPCheckBox");
            this.scanIPCheckBox.Name = "scanIPCheckBox";
            this.scanIPCheckBox.UseVisualStyleBackColor = true;
            this.scanIPCheckBox.CheckedChanged += new System.EventHandler(this.scanIPCheckBox_CheckedChanged);
            // 
            // endIPAddressLabel
            // 
            resources.ApplyResources(this.endIPAddressLabel, "endIPAddressLabel");
            this.endIPAddressLabel.Name = "endIPAddressLabel";
            // 
            // startIPAddressControl
            // 
            this.startIPAddressControl.AllowInternalTab = false;
            this.startIPAddressControl.AutoHeight = true;
            this.startIPAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.startIPAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.startIPAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.startIPAddressControl, "startIPAddressControl");
            this.startIPAddressControl.Name = "startIPAddressControl";
            this.startIPAddressControl.ReadOnly = false;
            this.startIPAddressControl.TextChanged += new System.EventHandler(this.startIPAddressControl_TextChanged);
            // 
            // startIPAddressLabel
            // 
            resources.ApplyResources(this.startIPAddressLabel, "startIPAddressLabel");
            this.startIPAddressLabel.Name = "startIPAddressLabel";
            // 
            // upDown_UDPPort
            // 
            resources.ApplyResources(this.upDown_UDPPort, "upDown_UDPPort");
            this.upDown_UDPPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upDown_UDPPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDown_UDPPort.Name = "upDown_UDPPort";
            this.upDown_UDPPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDown_UDPPort.Validating += new System.ComponentModel.CancelEventHandler(this.upDown_UDPPort_Validating);
            // 
            // upDown_TcpPort
            // 
            resources.ApplyResources(this.upDown_TcpPort, "upDown_TcpPort");
            this.upDown_TcpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upDown_TcpPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDown_TcpPort.Name = "upDown_TcpPort";
            this.upDown_TcpPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDown_TcpPort.Validating += new System.ComponentModel.CancelEventHandler(this.upDown_TcpPort_Validating);
            // 
            // checkBox_CustomizedUDPSettings
            // 
            resources.ApplyResources(this.checkBox_CustomizedUDPSettings, "checkBox_CustomizedUDPSettings");
            this.checkBox_CustomizedUDPSettings.Name = "checkBox_CustomizedUDPSettings";
            this.checkBox_CustomizedUDPSettings.UseVisualStyleBackColor = true;
            this.checkBox_CustomizedUDPSettings.CheckedChanged += new System.EventHandler(this.checkBox_CustomizedUDPSettings_CheckedChanged);
            // 
            // label_UDPPort
            // 
            resources.ApplyResources(this.label_UDPPort, "label_UDPPort");
            this.label_UDPPort.Name = "label_UDPPort";
            // 
            // ipAddressControl_UDPGroup
            // 
            this.ipAddressControl_UDPGroup.AllowInternalTab = false;
            this.ipAddressControl_UDPGroup.AutoHeight = true;
            this.ipAddressControl_UDPGroup.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddressControl_UDPGroup.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddressControl_UDPGroup.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.ipAddressControl_UDPGroup, "ipAddressControl_UDPGroup");
            this.ipAddressControl_UDPGroup.Name = "ipAddressControl_UDPGroup";
            this.ipAddressControl_UDPGroup.ReadOnly = false;
            this.ipAddressControl_UDPGroup.Validating += new System.ComponentModel.CancelEventHandler(this.ipAddressControl_UDPGroup_Validating);
            // 
            // label_UDPGroup
            // 
            resources.ApplyResources(this.label_UDPGroup, "label_UDPGroup");
            this.label_UDPGroup.Name = "label_UDPGroup";
            // 
            // label_TCPPort
            // 
            resources.ApplyResources(this.label_TCPPort, "label_TCPPort");
            this.label_TCPPort.Name = "label_TCPPort";
            // 
            // checkBox_LogCommunicationData
            // 
            resources.ApplyResources(this.checkBox_LogCommunicationData, "checkBox_LogCommunicationData");
            this.checkBox_LogCommunicationData.Name = "checkBox_LogCommunicationData";
            this.checkBox_LogCommunicationData.UseVisualStyleBackColor = true;
            this.checkBox_LogCommunicationData.CheckedChanged += new System.EventHandler(this.checkBox_LogCommunicationData_CheckedChanged);
            // 
            // comboBox_UDPInterfaceCard
            // 
            this.comboBox_UDPInterfaceCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_UDPInterfaceCard.DropDownWidth = 400;
            this.comboBox_UDPInterfaceCard.FormattingEnabled = true;
            this.comboBox_UDPInterfaceCard.Items.AddRange(new object[] {
            resources.GetString("comboBox_UDPInterfaceCard.Items")});
            resources.ApplyResources(this.comboBox_UDPInterfaceCard, "comboBox_UDPInterfaceCard");
            this.comboBox_UDPInterfaceCard.Name = "comboBox_UDPInterfaceCard";
            this.comboBox_UDPInterfaceCard.Sorted = true;
            // 
            // label_UDPInterfaceCard
            // 
            resources.ApplyResources(this.label_UDPInterfaceCard, "label_UDPInterfaceCard");
            this.label_UDPInterfaceCard.Name = "label_UDPInterfaceCard";
            // 
            // groupBox_Message
            // 
            this.groupBox_Message.Controls.Add(this.checkBox_DpiCorrection);
            this.groupBox_Message.Controls.Add(this.checkBox_UserSelectImportHeadMapping);
            this.groupBox_Message.Controls.Add(this.checkBox_DbBlobField);
            this.groupBox_Message.Controls.Add(this.checkBox_SkipBarcodeErrorMsg);
            this.groupBox_Message.Controls.Add(this.checkBox_KeepOriginalGraphicSize);
            this.groupBox_Message.Controls.Add(this.checkBox_CIJAutoTrimLeadingSpace);
            this.groupBox_Message.Controls.Add(this.checkBox_SkipPrinterVersionCheck);
            this.groupBox_Message.Controls.Add(this.autoZoomModeLabel);
            this.groupBox_Message.Controls.Add(this.autoZoomModeComboBox);
            this.groupBox_Message.Controls.Add(this.syncMessageComboBox);
            this.groupBox_Message.Controls.Add(this.syncMessageLabel);
            this.groupBox_Message.Controls.Add(this.checkBox_MidnightAs2400);
            this.groupBox_Message.Controls.Add(this.checkBox_SelectAllMessages);
            this.groupBox_Message.Controls.Add(this.checkBox_AlwaysDelete);
            resources.ApplyResources(this.groupBox_Message, "groupBox_Message");
            this.groupBox_Message.Name = "groupBox_Message";
            this.groupBox_Message.TabStop = false;
            // 
            // checkBox_DpiCorrection
            // 
            resources.ApplyResources(this.checkBox_DpiCorrection, "checkBox_DpiCorrection");
            this.checkBox_DpiCorrection.Name = "checkBox_DpiCorrection";
            this.checkBox_DpiCorrection.UseVisualStyleBackColor = true;
            // 
            // checkBox_UserSelectImportHeadMapping
            // 
            resources.ApplyResources(this.checkBox_UserSelectImportHeadMapping, "checkBox_UserSelectImportHeadMapping");
            this.checkBox_UserSelectImportHeadMapping.Name = "checkBox_UserSelectImportHeadMapping";
            this.checkBox_UserSelectImportHeadMapping.UseVisualStyleBackColor = true;
            // 
            // checkBox_DbBlobField
            // 
            resources.ApplyResources(this.checkBox_DbBlobField, "checkBox_DbBlobField");
            this.checkBox_DbBlobField.Name = "checkBox_DbBlobField";
            this.checkBox_DbBlobField.UseVisualStyleBackColor = true;
            // 
            // checkBox_SkipBarcodeErrorMsg
            // 
            resources.ApplyResources(this.checkBox_SkipBarcodeErrorMsg, "checkBox_SkipBarcodeErrorMsg");
            this.checkBox_SkipBarcodeErrorMsg.Name = "checkBox_SkipBarcodeErrorMsg";
            this.checkBox_SkipBarcodeErrorMsg.UseVisualStyleBackColor = true;
            // 
            // checkBox_KeepOriginalGraphicSize
            // 
            resources.ApplyResources(this.checkBox_KeepOriginalGraphicSize, "checkBox_KeepOriginalGraphicSize");
            this.checkBox_KeepOriginalGraphicSize.Name = "checkBox_KeepOriginalGraphicSize";
            this.checkBox_KeepOriginalGraphicSize.UseVisualStyleBackColor = true;
            // 
            // checkBox_CIJAutoTrimLeadingSpace
            // 
            resources.ApplyResources(this.checkBox_CIJAutoTrimLeadingSpace, "checkBox_CIJAutoTrimLeadingSpace");
            this.checkBox_CIJAutoTrimLeadingSpace.Name = "checkBox_CIJAutoTrimLeadingSpace";
            this.checkBox_CIJAutoTrimLeadingSpace.UseVisualStyleBackColor = true;
            // 
            // checkBox_SkipPrinterVersionCheck
            // 
            resources.ApplyResources(this.checkBox_SkipPrinterVersionCheck, "checkBox_SkipPrinterVersionCheck");
            this.checkBox_SkipPrinterVersionCheck.Name = "checkBox_SkipPrinterVersionCheck";
            this.checkBox_SkipPrinterVersionCheck.UseVisualStyleBackColor = true;
            // 
            // autoZoomModeLabel
            // 
            resources.ApplyResources(this.autoZoomModeLabel, "autoZoomModeLabel");
            this.autoZoomModeLabel.Name = "autoZoomModeLabel";
            // 
            // autoZoomModeComboBox
            // 
            this.autoZoomModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoZoomModeComboBox.DropDownWidth = 400;
            this.autoZoomModeComboBox.FormattingEnabled = true;
            this.autoZoomModeComboBox.Items.AddRange(new object[] {
            resources.GetString("autoZoomModeComboBox.Items"),
            resources.GetString("autoZoomModeComboBox.Items1"),
            resources.GetString("autoZoomModeComboBox.Items2"),
            resources.GetString("autoZoomModeComboBox.Items3"),
            resources.GetString("autoZoomModeComboBox.Items4"),
            resources.GetString("autoZoomModeComboBox.Items5"),
            resources.GetString("autoZoomModeComboBox.Items6"),
            resources.GetString("autoZoomModeComboBox.Items7")});
            resources.ApplyResources(this.autoZoomModeComboBox, "autoZoomModeComboBox");
            this.autoZoomModeComboBox.Name = "autoZoomModeComboBox";
            // 
            // syncMessageComboBox
            // 
            this.syncMessageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.syncMessageComboBox.DropDownWidth = 400;
            this.syncMessageComboBox.FormattingEnabled = true;
            this.syncMessageComboBox.Items.AddRange(new object[] {
            resources.GetString("syncMessageComboBox.Items"),
            resources.GetString("syncMessageComboBox.Items1"),
            resources.GetString("syncMessageComboBox.Items2")});
            resources.ApplyResources(this.syncMessageComboBox, "syncMessageComboBox");
            this.syncMessageComboBox.Name = "syncMessageComboBox";
            // 
            // syncMessageLabel
            // 
            resources.ApplyResources(this.syncMessageLabel, "syncMessageLabel");
            this.syncMessageLabel.Name = "syncMessageLabel";
            // 
            // checkBox_MidnightAs2400
            // 
            resources.ApplyResources(this.checkBox_MidnightAs2400, "checkBox_MidnightAs2400");
            this.checkBox_MidnightAs2400.Name = "checkBox_MidnightAs2400";
            this.checkBox_MidnightAs2400.UseVisualStyleBackColor = true;
            // 
            // checkBox_SelectAllMessages
            // 
            resources.ApplyResources(this.checkBox_SelectAllMessages, "checkBox_SelectAllMessages");
            this.checkBox_SelectAllMessages.Name = "checkBox_SelectAllMessages";
            this.checkBox_SelectAllMessages.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlwaysDelete
            // 
            resources.ApplyResources(this.checkBox_AlwaysDelete, "checkBox_AlwaysDelete");
            this.checkBox_AlwaysDelete.Name = "checkBox_AlwaysDelete";
            this.checkBox_AlwaysDelete.UseVisualStyleBackColor = true;
            // 
            // checkBox_SendMessageAutoCloseTime
            // 
            resources.ApplyResources(this.checkBox_SendMessageAutoCloseTime, "checkBox_SendMessageAutoCloseTime");
            this.checkBox_SendMessageAutoCloseTime.Name = "checkBox_SendMessageAutoCloseTime";
            this.checkBox_SendMessageAutoCloseTime.UseVisualStyleBackColor = true;
            // 
            // label_MessageView
            // 
            resources.ApplyResources(this.label_MessageView, "label_MessageView");
            this.label_MessageView.Name = "label_MessageView";
            // 
            // comboBox_MessageView
            // 
            this.comboBox_MessageView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_MessageView.DropDownWidth = 400;
            this.comboBox_MessageView.FormattingEnabled = true;
            this.comboBox_MessageView.Items.AddRange(new object[] {
            resources.GetString("comboBox_MessageView.Items"),
            resources.GetString("comboBox_MessageView.Items1"),
            resources.GetString("comboBox_MessageView.Items2")});
            resources.ApplyResources(this.comboBox_MessageView, "comboBox_MessageView");
            this.comboBox_MessageView.Name = "comboBox_MessageView";
            // 
            // groupBox_DODTextDefaults
            // 
            this.groupBox_DODTextDefaults.Controls.Add(this.comboBox_DODFontType);
            resources.ApplyResources(this.groupBox_DODTextDefaults, "groupBox_DODTextDefaults");
            this.groupBox_DODTextDefaults.Name = "groupBox_DODTextDefaults";
            this.groupBox_DODTextDefaults.TabStop = false;
            // 
            // optionTabControl
            // 
            this.optionTabControl.Controls.Add(this.generalTabPage);
            this.optionTabControl.Controls.Add(this.messageTabPage);
            this.optionTabControl.Controls.Add(this.communicationTabPage);
            this.optionTabControl.Controls.Add(this.appearanceTabPage);
            this.optionTabControl.Controls.Add(this.toolsTabPage);
            this.optionTabControl.Controls.Add(this.securityTabPage);
            resources.ApplyResources(this.optionTabControl, "optionTabControl");
            this.optionTabControl.Name = "optionTabControl";
            this.optionTabControl.SelectedIndex = 0;
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.NumericUpDown_DatabasePreviewRows);
            this.generalTabPage.Controls.Add(this.Label_DatabasePreviewRows);
            this.generalTabPage.Controls.Add(this.checkBox_CheckUpdatesOnStartup);
            this.generalTabPage.Controls.Add(this.checkBox_EmailWithOutlook);
            this.generalTabPage.Controls.Add(this.groupBox_CIJTextDefaults);
            this.generalTabPage.Controls.Add(this.groupBox_PZTextDefaults);
            this.generalTabPage.Controls.Add(this.button_ExportToUSB);
            this.generalTabPage.Controls.Add(this.button_CheckForUpdates);
            this.generalTabPage.Controls.Add(this.groupBox_DODTextDefaults);
            this.generalTabPage.Controls.Add(this.groupBox_BarcodeDefaults);
            resources.ApplyResources(this.generalTabPage, "generalTabPage");
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.UseVisualStyleBackColor = true;
            // 
            // NumericUpDown_DatabasePreviewRows
            // 
            this.NumericUpDown_DatabasePreviewRows.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            resources.ApplyResources(this.NumericUpDown_DatabasePreviewRows, "NumericUpDown_DatabasePreviewRows");
            this.NumericUpDown_DatabasePreviewRows.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.NumericUpDown_DatabasePreviewRows.Name = "NumericUpDown_DatabasePreviewRows";
            this.NumericUpDown_DatabasePreviewRows.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // Label_DatabasePreviewRows
            // 
            resources.ApplyResources(this.Label_DatabasePreviewRows, "Label_DatabasePreviewRows");
            this.Label_DatabasePreviewRows.Name = "Label_DatabasePreviewRows";
            // 
            // checkBox_CheckUpdatesOnStartup
            // 
            resources.ApplyResources(this.checkBox_CheckUpdatesOnStartup, "checkBox_CheckUpdatesOnStartup");
            this.checkBox_CheckUpdatesOnStartup.Name = "checkBox_CheckUpdatesOnStartup";
            this.checkBox_CheckUpdatesOnStartup.UseVisualStyleBackColor = true;
            // 
            // checkBox_EmailWithOutlook
            // 
            resources.ApplyResources(this.checkBox_EmailWithOutlook, "checkBox_EmailWithOutlook");
            this.checkBox_EmailWithOutlook.Name = "checkBox_EmailWithOutlook";
            this.checkBox_EmailWithOutlook.UseVisualStyleBackColor = true;
            // 
            // groupBox_CIJTextDefaults
            // 
            this.groupBox_CIJTextDefaults.Controls.Add(this.label_CIJRasterMode);
            this.groupBox_CIJTextDefaults.Controls.Add(this.comboBox_CIJRasterMode);
            this.groupBox_CIJTextDefaults.Controls.Add(this.comboBox_CIJFontType);
            resources.ApplyResources(this.groupBox_CIJTextDefaults, "groupBox_CIJTextDefaults");
            this.groupBox_CIJTextDefaults.Name = "groupBox_CIJTextDefaults";
            this.groupBox_CIJTextDefaults.TabStop = false;
            // 
            // label_CIJRasterMode
            // 
            resources.ApplyResources(this.label_CIJRasterMode, "label_CIJRasterMode");
            this.label_CIJRasterMode.Name = "label_CIJRasterMode";
            // 
            // comboBox_CIJRasterMode
            // 
            this.comboBox_CIJRasterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CIJRasterMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_CIJRasterMode, "comboBox_CIJRasterMode");
            this.comboBox_CIJRasterMode.Name = "comboBox_CIJRasterMode";
            // 
            // comboBox_CIJFontType
            // 
            this.comboBox_CIJFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CIJFontType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_CIJFontType, "comboBox_CIJFontType");
            this.comboBox_CIJFontType.Name = "comboBox_CIJFontType";
            // 
            // button_ExportToUSB
            // 
            resources.ApplyResources(this.button_ExportToUSB, "button_ExportToUSB");
            this.button_ExportToUSB.Name = "button_ExportToUSB";
            this.button_ExportToUSB.UseVisualStyleBackColor = true;
            this.button_ExportToUSB.Click += new System.EventHandler(this.button_ExportToUSB_Click);
            // 
            // messageTabPage
            // 
            this.messageTabPage.Controls.Add(this.label_MessageView);
            this.messageTabPage.Controls.Add(this.comboBox_MessageView);
            this.messageTabPage.Controls.Add(this.groupBox_Message);
            this.messageTabPage.Controls.Add(this.groupBox_FileStorage);
            resources.ApplyResources(this.messageTabPage, "messageTabPage");
            this.messageTabPage.Name = "messageTabPage";
            this.messageTabPage.UseVisualStyleBackColor = true;
            // 
            // communicationTabPage
            // 
            this.communicationTabPage.Controls.Add(this.fastUpdateTabletProdCounterCheckBox);
            this.communicationTabPage.Controls.Add(this.autoStartStopOpModeCheckBox);
            this.communicationTabPage.Controls.Add(this.trackCounterInfoCheckBox);
            this.communicationTabPage.Controls.Add(this.groupBox_Transfer);
            this.communicationTabPage.Controls.Add(this.Label_UDPInterfaceCardTip);
            this.communicationTabPage.Controls.Add(this.groupBox_Log);
            this.communicationTabPage.Controls.Add(this.comboBox_UDPInterfaceCard);
            this.communicationTabPage.Controls.Add(this.label_UDPInterfaceCard);
            this.communicationTabPage.Controls.Add(this.groupBox_CommDefaults);
            resources.ApplyResources(this.communicationTabPage, "communicationTabPage");
            this.communicationTabPage.Name = "communicationTabPage";
            this.communicationTabPage.UseVisualStyleBackColor = true;
            // 
            // fastUpdateTabletProdCounterCheckBox
            // 
            resources.ApplyResources(this.fastUpdateTabletProdCounterCheckBox, "fastUpdateTabletProdCounterCheckBox");
            this.fastUpdateTabletProdCounterCheckBox.Name = "fastUpdateTabletProdCounterCheckBox";
            this.fastUpdateTabletProdCounterCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoStartStopOpModeCheckBox
            // 
            resources.ApplyResources(this.autoStartStopOpModeCheckBox, "autoStartStopOpModeCheckBox");
            this.autoStartStopOpModeCheckBox.Name = "autoStartStopOpModeCheckBox";
            this.autoStartStopOpModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // trackCounterInfoCheckBox
            // 
            resources.ApplyResources(this.trackCounterInfoCheckBox, "trackCounterInfoCheckBox");
            this.trackCounterInfoCheckBox.Name = "trackCounterInfoCheckBox";
            this.trackCounterInfoCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox_Transfer
            // 
            this.groupBox_Transfer.Controls.Add(this.checkBox_FtpUsePassive);
            this.groupBox_Transfer.Controls.Add(this.checkBox_RefreshPrinterList);
            this.groupBox_Transfer.Controls.Add(this.timtoutButton);
            resources.ApplyResources(this.groupBox_Transfer, "groupBox_Transfer");
            this.groupBox_Transfer.Name = "groupBox_Transfer";
            this.groupBox_Transfer.TabStop = false;
            // 
            // checkBox_FtpUsePassive
            // 
            resources.ApplyResources(this.checkBox_FtpUsePassive, "checkBox_FtpUsePassive");
            this.checkBox_FtpUsePassive.Name = "checkBox_FtpUsePassive";
            this.checkBox_FtpUsePassive.UseVisualStyleBackColor = true;
            // 
            // checkBox_RefreshPrinterList
            // 
            resources.ApplyResources(this.checkBox_RefreshPrinterList, "checkBox_RefreshPrinterList");
            this.checkBox_RefreshPrinterList.Name = "checkBox_RefreshPrinterList";
            this.checkBox_RefreshPrinterList.UseVisualStyleBackColor = true;
            // 
            // timtoutButton
            // 
            resources.ApplyResources(this.timtoutButton, "timtoutButton");
            this.timtoutButton.Name = "timtoutButton";
            this.timtoutButton.UseVisualStyleBackColor = true;
            this.timtoutButton.Click += new System.EventHandler(this.timtoutButton_Click);
            // 
            // Label_UDPInterfaceCardTip
            // 
            resources.ApplyResources(this.Label_UDPInterfaceCardTip, "Label_UDPInterfaceCardTip");
            this.Label_UDPInterfaceCardTip.Name = "Label_UDPInterfaceCardTip";
            // 
            // groupBox_Log
            // 
            this.groupBox_Log.Controls.Add(this.deleteLogFilesButton);
            this.groupBox_Log.Controls.Add(this.checkBox_includeAllCommands);
            this.groupBox_Log.Controls.Add(this.checkBox_LogCommunicationData);
            resources.ApplyResources(this.groupBox_Log, "groupBox_Log");
            this.groupBox_Log.Name = "groupBox_Log";
            this.groupBox_Log.TabStop = false;
            // 
            // deleteLogFilesButton
            // 
            resources.ApplyResources(this.deleteLogFilesButton, "deleteLogFilesButton");
            this.deleteLogFilesButton.Name = "deleteLogFilesButton";
            this.deleteLogFilesButton.UseVisualStyleBackColor = true;
            this.deleteLogFilesButton.Click += new System.EventHandler(this.deleteLogFilesButton_Click);
            // 
            // checkBox_includeAllCommands
            // 
            resources.ApplyResources(this.checkBox_includeAllCommands, "checkBox_includeAllCommands");
            this.checkBox_includeAllCommands.Name = "checkBox_includeAllCommands";
            this.checkBox_includeAllCommands.UseVisualStyleBackColor = true;
            // 
            // appearanceTabPage
            // 
            this.appearanceTabPage.Controls.Add(this.elementColorGroupBox);
            this.appearanceTabPage.Controls.Add(this.workspaceGroupBox);
            this.appearanceTabPage.Controls.Add(this.ribbonStyleComboBox);
            this.appearanceTabPage.Controls.Add(this.ribbonStyleLabel);
            this.appearanceTabPage.Controls.Add(this.presetComboBox);
            this.appearanceTabPage.Controls.Add(this.themeLabel);
            resources.ApplyResources(this.appearanceTabPage, "appearanceTabPage");
            this.appearanceTabPage.Name = "appearanceTabPage";
            this.appearanceTabPage.UseVisualStyleBackColor = true;
            // 
            // elementColorGroupBox
            // 
            this.elementColorGroupBox.Controls.Add(this.clickToChangeLabel2);
            this.elementColorGroupBox.Controls.Add(this.lockedElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.notToPrintElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.databaseFieldElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.graphicElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.autoDataElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.userDataElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.shiftElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.bmpBarcodeElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.datetimeElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.barcodeElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.counterElementColorLabel);
            this.elementColorGroupBox.Controls.Add(this.textElementColorLabel);
            resources.ApplyResources(this.elementColorGroupBox, "elementColorGroupBox");
            this.elementColorGroupBox.Name = "elementColorGroupBox";
            this.elementColorGroupBox.TabStop = false;
            // 
            // clickToChangeLabel2
            // 
            resources.ApplyResources(this.clickToChangeLabel2, "clickToChangeLabel2");
            this.clickToChangeLabel2.Name = "clickToChangeLabel2";
            // 
            // lockedElementColorLabel
            // 
            this.lockedElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lockedElementColorLabel, "lockedElementColorLabel");
            this.lockedElementColorLabel.Name = "lockedElementColorLabel";
            this.lockedElementColorLabel.Click += new System.EventHandler(this.lockedElementColorLabel_Click);
            // 
            // notToPrintElementColorLabel
            // 
            this.notToPrintElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.notToPrintElementColorLabel, "notToPrintElementColorLabel");
            this.notToPrintElementColorLabel.Name = "notToPrintElementColorLabel";
            this.notToPrintElementColorLabel.Click += new System.EventHandler(this.notToPrintElementColorLabel_Click);
            // 
            // databaseFieldElementColorLabel
            // 
            this.databaseFieldElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.databaseFieldElementColorLabel, "databaseFieldElementColorLabel");
            this.databaseFieldElementColorLabel.Name = "databaseFieldElementColorLabel";
            this.databaseFieldElementColorLabel.Click += new System.EventHandler(this.databaseFieldElementColorLabel_Click);
            // 
            // graphicElementColorLabel
            // 
            this.graphicElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.graphicElementColorLabel, "graphicElementColorLabel");
            this.graphicElementColorLabel.Name = "graphicElementColorLabel";
            this.graphicElementColorLabel.Click += new System.EventHandler(this.graphicElementColorLabel_Click);
            // 
            // autoDataElementColorLabel
            // 
            this.autoDataElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.autoDataElementColorLabel, "autoDataElementColorLabel");
            this.autoDataElementColorLabel.Name = "autoDataElementColorLabel";
            this.autoDataElementColorLabel.Click += new System.EventHandler(this.autoDataElementColorLabel_Click);
            // 
            // userDataElementColorLabel
            // 
            this.userDataElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.userDataElementColorLabel, "userDataElementColorLabel");
            this.userDataElementColorLabel.Name = "userDataElementColorLabel";
            this.userDataElementColorLabel.Click += new System.EventHandler(this.userDataElementColorLabel_Click);
            // 
            // shiftElementColorLabel
            // 
            this.shiftElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.shiftElementColorLabel, "shiftElementColorLabel");
            this.shiftElementColorLabel.Name = "shiftElementColorLabel";
            this.shiftElementColorLabel.Click += new System.EventHandler(this.shiftElementColorLabel_Click);
            // 
            // bmpBarcodeElementColorLabel
            // 
            this.bmpBarcodeElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.bmpBarcodeElementColorLabel, "bmpBarcodeElementColorLabel");
            this.bmpBarcodeElementColorLabel.Name = "bmpBarcodeElementColorLabel";
            this.bmpBarcodeElementColorLabel.Click += new System.EventHandler(this.bmpBarcodeElementColorLabel_Click);
            // 
            // datetimeElementColorLabel
            // 
            this.datetimeElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.datetimeElementColorLabel, "datetimeElementColorLabel");
            this.datetimeElementColorLabel.Name = "datetimeElementColorLabel";
            this.datetimeElementColorLabel.Click += new System.EventHandler(this.datetimeElementColorLabel_Click);
            // 
            // barcodeElementColorLabel
            // 
            this.barcodeElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.barcodeElementColorLabel, "barcodeElementColorLabel");
            this.barcodeElementColorLabel.Name = "barcodeElementColorLabel";
            this.barcodeElementColorLabel.Click += new System.EventHandler(this.barcodeElementColorLabel_Click);
            // 
            // counterElementColorLabel
            // 
            this.counterElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.counterElementColorLabel, "counterElementColorLabel");
            this.counterElementColorLabel.Name = "counterElementColorLabel";
            this.counterElementColorLabel.Click += new System.EventHandler(this.counterElementColorLabel_Click);
            // 
            // textElementColorLabel
            // 
            this.textElementColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textElementColorLabel, "textElementColorLabel");
            this.textElementColorLabel.Name = "textElementColorLabel";
            this.textElementColorLabel.Click += new System.EventHandler(this.textElementColorLabel_Click);
            // 
            // workspaceGroupBox
            // 
            this.workspaceGroupBox.Controls.Add(this.rasterModeLabel);
            this.workspaceGroupBox.Controls.Add(this.rasterModeNumericUpDown);
            this.workspaceGroupBox.Controls.Add(this.clickToChangeLabel);
            this.workspaceGroupBox.Controls.Add(this.alphaLabel);
            this.workspaceGroupBox.Controls.Add(this.colorLabel);
            this.workspaceGroupBox.Controls.Add(this.printheadLineLabel);
            this.workspaceGroupBox.Controls.Add(this.backgroundAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.gridLineAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.highlightLaneAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.printheadLaneAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.printheadLineAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.dodPrintheadAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.inkjetPrintheadAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.printheadLaneLabel);
            this.workspaceGroupBox.Controls.Add(this.substrateAlphaUpDown);
            this.workspaceGroupBox.Controls.Add(this.inkjetPrintheadLabel);
            this.workspaceGroupBox.Controls.Add(this.substrateLabel);
            this.workspaceGroupBox.Controls.Add(this.highlightLaneLabel);
            this.workspaceGroupBox.Controls.Add(this.gridLineLabel);
            this.workspaceGroupBox.Controls.Add(this.dodPrintheadLabel);
            this.workspaceGroupBox.Controls.Add(this.backgroundLabel);
            resources.ApplyResources(this.workspaceGroupBox, "workspaceGroupBox");
            this.workspaceGroupBox.Name = "workspaceGroupBox";
            this.workspaceGroupBox.TabStop = false;
            // 
            // rasterModeLabel
            // 
            this.rasterModeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.rasterModeLabel, "rasterModeLabel");
            this.rasterModeLabel.Name = "rasterModeLabel";
            this.rasterModeLabel.Click += new System.EventHandler(this.rasterModeLabel_Click);
            // 
            // rasterModeNumericUpDown
            // 
            this.rasterModeNumericUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.rasterModeNumericUpDown, "rasterModeNumericUpDown");
            this.rasterModeNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.rasterModeNumericUpDown.Name = "rasterModeNumericUpDown";
            this.rasterModeNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.rasterModeNumericUpDown.ValueChanged += new System.EventHandler(this.rasterModeNumericUpDown_ValueChanged);
            // 
            // clickToChangeLabel
            // 
            resources.ApplyResources(this.clickToChangeLabel, "clickToChangeLabel");
            this.clickToChangeLabel.Name = "clickToChangeLabel";
            // 
            // alphaLabel
            // 
            resources.ApplyResources(this.alphaLabel, "alphaLabel");
            this.alphaLabel.Name = "alphaLabel";
            // 
            // colorLabel
            // 
            resources.ApplyResources(this.colorLabel, "colorLabel");
            this.colorLabel.Name = "colorLabel";
            // 
            // printheadLineLabel
            // 
            this.printheadLineLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.printheadLineLabel, "printheadLineLabel");
            this.printheadLineLabel.Name = "printheadLineLabel";
            this.printheadLineLabel.Click += new System.EventHandler(this.printheadLineLabel_Click);
            // 
            // backgroundAlphaUpDown
            // 
            this.backgroundAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.backgroundAlphaUpDown, "backgroundAlphaUpDown");
            this.backgroundAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.backgroundAlphaUpDown.Name = "backgroundAlphaUpDown";
            this.backgroundAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.backgroundAlphaUpDown.ValueChanged += new System.EventHandler(this.backgroundAlphaUpDown_ValueChanged);
            // 
            // gridLineAlphaUpDown
            // 
            this.gridLineAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.gridLineAlphaUpDown, "gridLineAlphaUpDown");
            this.gridLineAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.gridLineAlphaUpDown.Name = "gridLineAlphaUpDown";
            this.gridLineAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.gridLineAlphaUpDown.ValueChanged += new System.EventHandler(this.gridLineAlphaUpDown_ValueChanged);
            // 
            // highlightLaneAlphaUpDown
            // 
            this.highlightLaneAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.highlightLaneAlphaUpDown, "highlightLaneAlphaUpDown");
            this.highlightLaneAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.highlightLaneAlphaUpDown.Name = "highlightLaneAlphaUpDown";
            this.highlightLaneAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.highlightLaneAlphaUpDown.ValueChanged += new System.EventHandler(this.highlightLaneAlphaUpDown_ValueChanged);
            // 
            // printheadLaneAlphaUpDown
            // 
            this.printheadLaneAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.printheadLaneAlphaUpDown, "printheadLaneAlphaUpDown");
            this.printheadLaneAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.printheadLaneAlphaUpDown.Name = "printheadLaneAlphaUpDown";
            this.printheadLaneAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.printheadLaneAlphaUpDown.ValueChanged += new System.EventHandler(this.printheadLaneAlphaUpDown_ValueChanged);
            // 
            // printheadLineAlphaUpDown
            // 
            this.printheadLineAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.printheadLineAlphaUpDown, "printheadLineAlphaUpDown");
            this.printheadLineAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.printheadLineAlphaUpDown.Name = "printheadLineAlphaUpDown";
            this.printheadLineAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.printheadLineAlphaUpDown.ValueChanged += new System.EventHandler(this.printheadLineAlphaUpDown_ValueChanged);
            // 
            // dodPrintheadAlphaUpDown
            // 
            this.dodPrintheadAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.dodPrintheadAlphaUpDown, "dodPrintheadAlphaUpDown");
            this.dodPrintheadAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.dodPrintheadAlphaUpDown.Name = "dodPrintheadAlphaUpDown";
            this.dodPrintheadAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.dodPrintheadAlphaUpDown.ValueChanged += new System.EventHandler(this.dodPrintheadAlphaUpDown_ValueChanged);
            // 
            // inkjetPrintheadAlphaUpDown
            // 
            this.inkjetPrintheadAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.inkjetPrintheadAlphaUpDown, "inkjetPrintheadAlphaUpDown");
            this.inkjetPrintheadAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.inkjetPrintheadAlphaUpDown.Name = "inkjetPrintheadAlphaUpDown";
            this.inkjetPrintheadAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.inkjetPrintheadAlphaUpDown.ValueChanged += new System.EventHandler(this.inkjetPrintheadAlphaUpDown_ValueChanged);
            // 
            // printheadLaneLabel
            // 
            this.printheadLaneLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.printheadLaneLabel, "printheadLaneLabel");
            this.printheadLaneLabel.Name = "printheadLaneLabel";
            this.printheadLaneLabel.Click += new System.EventHandler(this.printheadLaneLabel_Click);
            // 
            // substrateAlphaUpDown
            // 
            this.substrateAlphaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.substrateAlphaUpDown, "substrateAlphaUpDown");
            this.substrateAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.substrateAlphaUpDown.Name = "substrateAlphaUpDown";
            this.substrateAlphaUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.substrateAlphaUpDown.ValueChanged += new System.EventHandler(this.substrateAlphaUpDown_ValueChanged);
            // 
            // inkjetPrintheadLabel
            // 
            this.inkjetPrintheadLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.inkjetPrintheadLabel, "inkjetPrintheadLabel");
            this.inkjetPrintheadLabel.Name = "inkjetPrintheadLabel";
            this.inkjetPrintheadLabel.Click += new System.EventHandler(this.inkjetPrintheadLabel_Click);
            // 
            // substrateLabel
            // 
            this.substrateLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.substrateLabel, "substrateLabel");
            this.substrateLabel.Name = "substrateLabel";
            this.substrateLabel.Click += new System.EventHandler(this.substrateLabel_Click);
            // 
            // highlightLaneLabel
            // 
            this.highlightLaneLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.highlightLaneLabel, "highlightLaneLabel");
            this.highlightLaneLabel.Name = "highlightLaneLabel";
            this.highlightLaneLabel.Click += new System.EventHandler(this.highlightLaneLabel_Click);
            // 
            // gridLineLabel
            // 
            this.gridLineLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.gridLineLabel, "gridLineLabel");
            this.gridLineLabel.Name = "gridLineLabel";
            this.gridLineLabel.Click += new System.EventHandler(this.gridLineLabel_Click);
            // 
            // dodPrintheadLabel
            // 
            this.dodPrintheadLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.dodPrintheadLabel, "dodPrintheadLabel");
            this.dodPrintheadLabel.Name = "dodPrintheadLabel";
            this.dodPrintheadLabel.Click += new System.EventHandler(this.dodPrintheadLabel_Click);
            // 
            // backgroundLabel
            // 
            this.backgroundLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.backgroundLabel, "backgroundLabel");
            this.backgroundLabel.Name = "backgroundLabel";
            this.backgroundLabel.Click += new System.EventHandler(this.backgroundLabel_Click);
            // 
            // ribbonStyleComboBox
            // 
            this.ribbonStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ribbonStyleComboBox.FormattingEnabled = true;
            this.ribbonStyleComboBox.Items.AddRange(new object[] {
            resources.GetString("ribbonStyleComboBox.Items"),
            resources.GetString("ribbonStyleComboBox.Items1"),
            resources.GetString("ribbonStyleComboBox.Items2"),
            resources.GetString("ribbonStyleComboBox.Items3")});
            resources.ApplyResources(this.ribbonStyleComboBox, "ribbonStyleComboBox");
            this.ribbonStyleComboBox.Name = "ribbonStyleComboBox";
            // 
            // ribbonStyleLabel
            // 
            resources.ApplyResources(this.ribbonStyleLabel, "ribbonStyleLabel");
            this.ribbonStyleLabel.Name = "ribbonStyleLabel";
            // 
            // presetComboBox
            // 
            this.presetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.presetComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.presetComboBox, "presetComboBox");
            this.presetComboBox.Name = "presetComboBox";
            this.presetComboBox.SelectedIndexChanged += new System.EventHandler(this.presetComboBox_SelectedIndexChanged);
            // 
            // themeLabel
            // 
            resources.ApplyResources(this.themeLabel, "themeLabel");
            this.themeLabel.Name = "themeLabel";
            // 
            // toolsTabPage
            // 
            this.toolsTabPage.Controls.Add(this.showHideOptionDialogButton);
            this.toolsTabPage.Controls.Add(this.testFeaturesButton);
            this.toolsTabPage.Controls.Add(this.sendMessageGroupBox);
            this.toolsTabPage.Controls.Add(this.toolsGroupBox);
            this.toolsTabPage.Controls.Add(this.syncPrinterTimeGroupBox);
            resources.ApplyResources(this.toolsTabPage, "toolsTabPage");
            this.toolsTabPage.Name = "toolsTabPage";
            this.toolsTabPage.UseVisualStyleBackColor = true;
            // 
            // showHideOptionDialogButton
            // 
            resources.ApplyResources(this.showHideOptionDialogButton, "showHideOptionDialogButton");
            this.showHideOptionDialogButton.Name = "showHideOptionDialogButton";
            this.showHideOptionDialogButton.UseVisualStyleBackColor = true;
            this.showHideOptionDialogButton.Click += new System.EventHandler(this.showHideOptionDialogButton_Click);
            // 
            // testFeaturesButton
            // 
            resources.ApplyResources(this.testFeaturesButton, "testFeaturesButton");
            this.testFeaturesButton.Name = "testFeaturesButton";
            this.testFeaturesButton.UseVisualStyleBackColor = true;
            this.testFeaturesButton.Click += new System.EventHandler(this.testFeaturesButton_Click);
            // 
            // sendMessageGroupBox
            // 
            this.sendMessageGroupBox.Controls.Add(this.checkBox_NoPreviewFile);
            this.sendMessageGroupBox.Controls.Add(this.checkBox_NotPrintOnSending);
            this.sendMessageGroupBox.Controls.Add(this.checkBox_SendMessageAutoCloseTime);
            resources.ApplyResources(this.sendMessageGroupBox, "sendMessageGroupBox");
            this.sendMessageGroupBox.Name = "sendMessageGroupBox";
            this.sendMessageGroupBox.TabStop = false;
            // 
            // checkBox_NoPreviewFile
            // 
            resources.ApplyResources(this.checkBox_NoPreviewFile, "checkBox_NoPreviewFile");
            this.checkBox_NoPreviewFile.Name = "checkBox_NoPreviewFile";
            this.checkBox_NoPreviewFile.UseVisualStyleBackColor = true;
            // 
            // checkBox_NotPrintOnSending
            // 
            resources.ApplyResources(this.checkBox_NotPrintOnSending, "checkBox_NotPrintOnSending");
            this.checkBox_NotPrintOnSending.Name = "checkBox_NotPrintOnSending";
            this.checkBox_NotPrintOnSending.UseVisualStyleBackColor = true;
            // 
            // toolsGroupBox
            // 
            this.toolsGroupBox.Controls.Add(this.genNativeFontFromBmpsButton);
            this.toolsGroupBox.Controls.Add(this.createOpModeRecoveryButton);
            resources.ApplyResources(this.toolsGroupBox, "toolsGroupBox");
            this.toolsGroupBox.Name = "toolsGroupBox";
            this.toolsGroupBox.TabStop = false;
            // 
            // genNativeFontFromBmpsButton
            // 
            resources.ApplyResources(this.genNativeFontFromBmpsButton, "genNativeFontFromBmpsButton");
            this.genNativeFontFromBmpsButton.Name = "genNativeFontFromBmpsButton";
            this.genNativeFontFromBmpsButton.UseVisualStyleBackColor = true;
            this.genNativeFontFromBmpsButton.Click += new System.EventHandler(this.genNativeFontFromBmpsButton_Click);
            // 
            // createOpModeRecoveryButton
            // 
            resources.ApplyResources(this.createOpModeRecoveryButton, "createOpModeRecoveryButton");
            this.createOpModeRecoveryButton.Name = "createOpModeRecoveryButton";
            this.createOpModeRecoveryButton.UseVisualStyleBackColor = true;
            this.createOpModeRecoveryButton.Click += new System.EventHandler(this.createOpModeRecoveryButton_Click);
            // 
            // syncPrinterTimeGroupBox
            // 
            this.syncPrinterTimeGroupBox.Controls.Add(this.syncPrinterTimeButton);
            this.syncPrinterTimeGroupBox.Controls.Add(this.checkBox_AutoSyncPrinterTime);
            resources.ApplyResources(this.syncPrinterTimeGroupBox, "syncPrinterTimeGroupBox");
            this.syncPrinterTimeGroupBox.Name = "syncPrinterTimeGroupBox";
            this.syncPrinterTimeGroupBox.TabStop = false;
            // 
            // syncPrinterTimeButton
            // 
            resources.ApplyResources(this.syncPrinterTimeButton, "syncPrinterTimeButton");
            this.syncPrinterTimeButton.Name = "syncPrinterTimeButton";
            this.syncPrinterTimeButton.UseVisualStyleBackColor = true;
            this.syncPrinterTimeButton.Click += new System.EventHandler(this.syncPrinterTimeButton_Click);
            // 
            // checkBox_AutoSyncPrinterTime
            // 
            resources.ApplyResources(this.checkBox_AutoSyncPrinterTime, "checkBox_AutoSyncPrinterTime");
            this.checkBox_AutoSyncPrinterTime.Name = "checkBox_AutoSyncPrinterTime";
            this.checkBox_AutoSyncPrinterTime.UseVisualStyleBackColor = true;
            // 
            // securityTabPage
            // 
            this.securityTabPage.Controls.Add(this.loginControlGroupBox);
            this.securityTabPage.Controls.Add(this.button_UserMgmt);
            this.securityTabPage.Controls.Add(this.checkBox_EnableSecurityMode);
            resources.ApplyResources(this.securityTabPage, "securityTabPage");
            this.securityTabPage.Name = "securityTabPage";
            this.securityTabPage.UseVisualStyleBackColor = true;
            // 
            // loginControlGroupBox
            // 
            this.loginControlGroupBox.Controls.Add(this.lockoutTimeLabel);
            this.loginControlGroupBox.Controls.Add(this.maxRetriesBeforeLockoutLabel);
            this.loginControlGroupBox.Controls.Add(this.lockoutTimeNumericUpDown);
            this.loginControlGroupBox.Controls.Add(this.maxRetriesBeforeLockoutNumericUpDown);
            this.loginControlGroupBox.Controls.Add(this.enbaleLockoutCheckBox);
            resources.ApplyResources(this.loginControlGroupBox, "loginControlGroupBox");
            this.loginControlGroupBox.Name = "loginControlGroupBox";
            this.loginControlGroupBox.TabStop = false;
            // 
            // lockoutTimeLabel
            // 
            resources.ApplyResources(this.lockoutTimeLabel, "lockoutTimeLabel");
            this.lockoutTimeLabel.Name = "lockoutTimeLabel";
            // 
            // maxRetriesBeforeLockoutLabel
            // 
            resources.ApplyResources(this.maxRetriesBeforeLockoutLabel, "maxRetriesBeforeLockoutLabel");
            this.maxRetriesBeforeLockoutLabel.Name = "maxRetriesBeforeLockoutLabel";
            // 
            // lockoutTimeNumericUpDown
            // 
            resources.ApplyResources(this.lockoutTimeNumericUpDown, "lockoutTimeNumericUpDown");
            this.lockoutTimeNumericUpDown.Maximum = new decimal(new int[] {
            1500,
            0,
            0,
            0});
            this.lockoutTimeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lockoutTimeNumericUpDown.Name = "lockoutTimeNumericUpDown";
            this.lockoutTimeNumericUpDown.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // maxRetriesBeforeLockoutNumericUpDown
            // 
            resources.ApplyResources(this.maxRetriesBeforeLockoutNumericUpDown, "maxRetriesBeforeLockoutNumericUpDown");
            this.maxRetriesBeforeLockoutNumericUpDown.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.maxRetriesBeforeLockoutNumericUpDown.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.maxRetriesBeforeLockoutNumericUpDown.Name = "maxRetriesBeforeLockoutNumericUpDown";
            this.maxRetriesBeforeLockoutNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // enbaleLockoutCheckBox
            // 
            resources.ApplyResources(this.enbaleLockoutCheckBox, "enbaleLockoutCheckBox");
            this.enbaleLockoutCheckBox.Name = "enbaleLockoutCheckBox";
            this.enbaleLockoutCheckBox.UseVisualStyleBackColor = true;
            this.enbaleLockoutCheckBox.CheckedChanged += new System.EventHandler(this.enbaleLockoutCheckBox_CheckedChanged);
            // 
            // button_UserMgmt
            // 
            resources.ApplyResources(this.button_UserMgmt, "button_UserMgmt");
            this.button_UserMgmt.Name = "button_UserMgmt";
            this.button_UserMgmt.UseVisualStyleBackColor = true;
            this.button_UserMgmt.Click += new System.EventHandler(this.button_UserMgmt_Click);
            // 
            // checkBox_EnableSecurityMode
            // 
            resources.ApplyResources(this.checkBox_EnableSecurityMode, "checkBox_EnableSecurityMode");
            this.checkBox_EnableSecurityMode.Name = "checkBox_EnableSecurityMode";
            this.checkBox_EnableSecurityMode.UseVisualStyleBackColor = true;
            this.checkBox_EnableSecurityMode.CheckedChanged += new System.EventHandler(this.checkBox_EnableSecurityMode_CheckedChanged);
            // 
            // ProgramOptions
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.optionTabControl);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgramOptions";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ProgramOptions_Load);
            this.groupBox_BarcodeDefaults.ResumeLayout(false);
            this.groupBox_BarcodeDefaults.PerformLayout();
            this.groupBox_PZTextDefaults.ResumeLayout(false);
            this.groupBox_PZTextDefaults.PerformLayout();
            this.groupBox_FileStorage.ResumeLayout(false);
            this.groupBox_FileStorage.PerformLayout();
            this.groupBox_CommDefaults.ResumeLayout(false);
            this.groupBox_CommDefaults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.endIPAddressNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDown_UDPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDown_TcpPort)).EndInit();
            this.groupBox_Message.ResumeLayout(false);
            this.groupBox_Message.PerformLayout();
            this.groupBox_DODTextDefaults.ResumeLayout(false);
            this.optionTabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.generalTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_DatabasePreviewRows)).EndInit();
            this.groupBox_CIJTextDefaults.ResumeLayout(false);
            this.groupBox_CIJTextDefaults.PerformLayout();
            this.messageTabPage.ResumeLayout(false);
            this.messageTabPage.PerformLayout();
            this.communicationTabPage.ResumeLayout(false);
            this.communicationTabPage.PerformLayout();
            this.groupBox_Transfer.ResumeLayout(false);
            this.groupBox_Transfer.PerformLayout();
            this.groupBox_Log.ResumeLayout(false);
            this.groupBox_Log.PerformLayout();
            this.appearanceTabPage.ResumeLayout(false);
            this.appearanceTabPage.PerformLayout();
            this.elementColorGroupBox.ResumeLayout(false);
            this.workspaceGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rasterModeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLineAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightLaneAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printheadLaneAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printheadLineAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dodPrintheadAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inkjetPrintheadAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.substrateAlphaUpDown)).EndInit();
            this.toolsTabPage.ResumeLayout(false);
            this.sendMessageGroupBox.ResumeLayout(false);
            this.sendMessageGroupBox.PerformLayout();
            this.toolsGroupBox.ResumeLayout(false);
            this.syncPrinterTimeGroupBox.ResumeLayout(false);
            this.syncPrinterTimeGroupBox.PerformLayout();
            this.securityTabPage.ResumeLayout(false);
            this.securityTabPage.PerformLayout();
            this.loginControlGroupBox.ResumeLayout(false);
            this.loginControlGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lockoutTimeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxRetriesBeforeLockoutNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            
        }
    }
}
