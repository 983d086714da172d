using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;
using NorleRio.Orion.Model;
using IPAddressControlLib;
namespace NorleRio.PrintMonitor
{
    partial class ProgramOptionsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramOptionsForm));
            this.groupBox_CommDefaults = new System.Windows.Forms.GroupBox();
            this.refreshPrinterConnectionCheckBox = new System.Windows.Forms.CheckBox();
            this.extraIPsTextBox = new System.Windows.Forms.TextBox();
            this.extraIPsLabel = new System.Windows.Forms.Label();
            this.endIPAddressPrefixLabel = new System.Windows.Forms.Label();
            this.endIPAddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timtoutButton = new System.Windows.Forms.Button();
            this.scanIPCheckBox = new System.Windows.Forms.CheckBox();
            this.ftpUsePassiveCheckBox = new System.Windows.Forms.CheckBox();
            this.endIPAddressLabel = new System.Windows.Forms.Label();
            this.startIPAddressControl = new IPAddressControlLib.IPAddressControl();
            this.startIPAddressLabel = new System.Windows.Forms.Label();
            this.logCommunicationDataCheckBox = new System.Windows.Forms.CheckBox();
            this.udpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tcpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.customizedUDPSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.udpPortLabel = new System.Windows.Forms.Label();
            this.udpGroupIpAddressControl = new IPAddressControlLib.IPAddressControl();
            this.udpGroupLabel = new System.Windows.Forms.Label();
            this.label_TCPPort = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.keepPrintDocCheckBox = new System.Windows.Forms.CheckBox();
            this.keepOriginalImagesCheckBox = new System.Windows.Forms.CheckBox();
            this.paperSizeButton = new System.Windows.Forms.Button();
            this.loadExistingZPLCheckBox = new System.Windows.Forms.CheckBox();
            this.languageLabel = new System.Windows.Forms.Label();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.notToPrintRefImageCheckBox = new System.Windows.Forms.CheckBox();
            this.defaultPrinterGroupBox = new System.Windows.Forms.GroupBox();
            this.defaultPrinterFileTextBox = new System.Windows.Forms.TextBox();
            this.defaultPrinterFileRadioButton = new System.Windows.Forms.RadioButton();
            this.defaultPrinterPromptRadioButton = new System.Windows.Forms.RadioButton();
            this.defaultPrinterNoOverrideRadioButton = new System.Windows.Forms.RadioButton();
            this.pollFileCheckBox = new System.Windows.Forms.CheckBox();
            this.pollFileIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pollFileIntervalLabel = new System.Windows.Forms.Label();
            this.groupBox_CommDefaults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.endIPAddressNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udpPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPortNumericUpDown)).BeginInit();
            this.defaultPrinterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollFileIntervalNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_CommDefaults
            // 
            this.groupBox_CommDefaults.Controls.Add(this.refreshPrinterConnectionCheckBox);
            this.groupBox_CommDefaults.Controls.Add(this.extraIPsTextBox);
            this.groupBox_CommDefaults.Controls.Add(this.extraIPsLabel);
            this.groupBox_CommDefaults.Controls.Add(this.endIPAddressPrefixLabel);
            this.groupBox_CommDefaults.Controls.Add(this.endIPAddressNumericUpDown);
            this.groupBox_CommDefaults.Controls.Add(this.timtoutButton);
            this.groupBox_CommDefaults.Controls.Add(this.scanIPCheckBox);
            this.groupBox_CommDefaults.Controls.Add(this.ftpUsePassiveCheckBox);
            this.groupBox_CommDefaults.Controls.Add(this.endIPAddressLabel);
            this.groupBox_CommDefaults.Controls.Add(this.startIPAddressControl);
            this.groupBox_CommDefaults.Controls.Add(this.startIPAddressLabel);
            this.groupBox_CommDefaults.Controls.Add(this.logCommunicationDataCheckBox);
            this.groupBox_CommDefaults.Controls.Add(this.udpPortNumericUpDown);
            this.groupBox_CommDefaults.Controls.Add(this.tcpPortNumericUpDown);
            this.groupBox_CommDefaults.Controls.Add(this.customizedUDPSettingsCheckBox);
            this.groupBox_CommDefaults.Controls.Add(this.udpPortLabel);
            this.groupBox_CommDefaults.Controls.Add(this.udpGroupIpAddressControl);
            this.groupBox_CommDefaults.Controls.Add(this.udpGroupLabel);
            this.groupBox_CommDefaults.Controls.Add(this.label_TCPPort);
            resources.ApplyResources(this.groupBox_CommDefaults, "groupBox_CommDefaults");
            this.groupBox_CommDefaults.Name = "groupBox_CommDefaults";
            this.groupBox_CommDefaults.TabStop = false;
            // 
            // refreshPrinterConnectionCheckBox
            // 
            resources.ApplyResources(this.refreshPrinterConnectionCheckBox, "refreshPrinterConnectionCheckBox");
            this.refreshPrinterConnectionCheckBox.Name = "refreshPrinterConnectionCheckBox";
            this.refreshPrinterConnectionCheckBox.UseVisualStyleBackColor = true;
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
            // timtoutButton
            // 
            resources.ApplyResources(this.timtoutButton, "timtoutButton");
            this.timtoutButton.Name = "timtoutButton";
            this.timtoutButton.UseVisualStyleBackColor = true;
            this.timtoutButton.Click += new System.EventHandler(this.timeoutButton_Click);
            // 
            // scanIPCheckBox
            // 
            resources.ApplyResources(this.scanIPCheckBox, "scanIPCheckBox");
            this.scanIPCheckBox.Name = "scanIPCheckBox";
            this.scanIPCheckBox.UseVisualStyleBackColor = true;
            this.scanIPCheckBox.CheckedChanged += new System.EventHandler(this.scanIPCheckBox_CheckedChanged);
            // 
            // ftpUsePassiveCheckBox
            // 
            resources.ApplyResources(this.ftpUsePassiveCheckBox, "ftpUsePassiveCheckBox");
            this.ftpUsePassiveCheckBox.Name = "ftpUsePassiveCheckBox";
            this.ftpUsePassiveCheckBox.UseVisualStyleBackColor = true;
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
            // logCommunicationDataCheckBox
            // 
            resources.ApplyResources(this.logCommunicationDataCheckBox, "logCommunicationDataCheckBox");
            this.logCommunicationDataCheckBox.Name = "logCommunicationDataCheckBox";
            this.logCommunicationDataCheckBox.UseVisualStyleBackColor = true;
            // 
            // udpPortNumericUpDown
            // 
            resources.ApplyResources(this.udpPortNumericUpDown, "udpPortNumericUpDown");
            this.udpPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.udpPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udpPortNumericUpDown.Name = "udpPortNumericUpDown";
            this.udpPortNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // tcpPortNumericUpDown
            // 
            resources.ApplyResources(this.tcpPortNumericUpDown, "tcpPortNumericUpDown");
            this.tcpPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.tcpPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tcpPortNumericUpDown.Name = "tcpPortNumericUpDown";
            this.tcpPortNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // customizedUDPSettingsCheckBox
            // 
            resources.ApplyResources(this.customizedUDPSettingsCheckBox, "customizedUDPSettingsCheckBox");
            this.customizedUDPSettingsCheckBox.Name = "customizedUDPSettingsCheckBox";
            this.customizedUDPSettingsCheckBox.UseVisualStyleBackColor = true;
            this.customizedUDPSettingsCheckBox.CheckedChanged += new System.EventHandler(this.customizedUDPSettingsCheckBox_CheckedChanged);
            // 
            // udpPortLabel
            // 
            resources.ApplyResources(this.udpPortLabel, "udpPortLabel");
            this.udpPortLabel.Name = "udpPortLabel";
            // 
            // udpGroupIpAddressControl
            // 
            this.udpGroupIpAddressControl.AllowInternalTab = false;
            this.udpGroupIpAddressControl.AutoHeight = true;
            this.udpGroupIpAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.udpGroupIpAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.udpGroupIpAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.udpGroupIpAddressControl, "udpGroupIpAddressControl");
            this.udpGroupIpAddressControl.Name = "udpGroupIpAddressControl";
            this.udpGroupIpAddressControl.ReadOnly = false;
            // 
            // udpGroupLabel
            // 
            resources.ApplyResources(this.udpGroupLabel, "udpGroupLabel");
            this.udpGroupLabel.Name = "udpGroupLabel";
            // 
            // label_TCPPort
            // 
            resources.ApplyResources(this.label_TCPPort, "label_TCPPort");
            this.label_TCPPort.Name = "label_TCPPort";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // keepPrintDocCheckBox
            // 
            resources.ApplyResources(this.keepPrintDocCheckBox, "keepPrintDocCheckBox");
            this.keepPrintDocCheckBox.Name = "keepPrintDocCheckBox";
            this.keepPrintDocCheckBox.UseVisualStyleBackColor = true;
            // 
            // keepOriginalImagesCheckBox
            // 
            resources.ApplyResources(this.keepOriginalImagesCheckBox, "keepOriginalImagesCheckBox");
            this.keepOriginalImagesCheckBox.Name = "keepOriginalImagesCheckBox";
            this.keepOriginalImagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // paperSizeButton
            // 
            resources.ApplyResources(this.paperSizeButton, "paperSizeButton");
            this.paperSizeButton.Name = "paperSizeButton";
            this.paperSizeButton.UseVisualStyleBackColor = true;
            this.paperSizeButton.Click += new System.EventHandler(this.paperSizeButton_Click);
            // 
            // loadExistingZPLCheckBox
            // 
            resources.ApplyResources(this.loadExistingZPLCheckBox, "loadExistingZPLCheckBox");
            this.loadExistingZPLCheckBox.Name = "loadExistingZPLCheckBox";
            this.loadExistingZPLCheckBox.UseVisualStyleBackColor = true;
            // 
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            // 
            // languageComboBox
            // 
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.languageComboBox, "languageComboBox");
            this.languageComboBox.Name = "languageComboBox";
            // 
            // notToPrintRefImageCheckBox
            // 
            resources.ApplyResources(this.notToPrintRefImageCheckBox, "notToPrintRefImageCheckBox");
            this.notToPrintRefImageCheckBox.Name = "notToPrintRefImageCheckBox";
            this.notToPrintRefImageCheckBox.UseVisualStyleBackColor = true;
            // 
            // defaultPrinterGroupBox
            // 
            this.defaultPrinterGroupBox.Controls.Add(this.defaultPrinterFileTextBox);
            this.defaultPrinterGroupBox.Controls.Add(this.defaultPrinterFileRadioButton);
            this.defaultPrinterGroupBox.Controls.Add(this.defaultPrinterPromptRadioButton);
            this.defaultPrinterGroupBox.Controls.Add(this.defaultPrinterNoOverrideRadioButton);
            resources.ApplyResources(this.defaultPrinterGroupBox, "defaultPrinterGroupBox");
            this.defaultPrinterGroupBox.Name = "defaultPrinterGroupBox";
            this.defaultPrinterGroupBox.TabStop = false;
            // 
            // defaultPrinterFileTextBox
            // 
            resources.ApplyResources(this.defaultPrinterFileTextBox, "defaultPrinterFileTextBox");
            this.defaultPrinterFileTextBox.Name = "defaultPrinterFileTextBox";
            // 
            // defaultPrinterFileRadioButton
            // 
            resources.ApplyResources(this.defaultPrinterFileRadioButton, "defaultPrinterFileRadioButton");
            this.defaultPrinterFileRadioButton.Name = "defaultPrinterFileRadioButton";
            this.defaultPrinterFileRadioButton.UseVisualStyleBackColor = true;
            this.defaultPrinterFileRadioButton.CheckedChanged += new System.EventHandler(this.defaultPrinterFileRadioButton_CheckedChanged);
            // 
            // defaultPrinterPromptRadioButton
            // 
            resources.ApplyResources(this.defaultPrinterPromptRadioButton, "defaultPrinterPromptRadioButton");
            this.defaultPrinterPromptRadioButton.Name = "defaultPrinterPromptRadioButton";
            this.defaultPrinterPromptRadioButton.UseVisualStyleBackColor = true;
            this.defaultPrinterPromptRadioButton.CheckedChanged += new System.EventHandler(this.defaultPrinterFileRadioButton_CheckedChanged);
            // 
            // defaultPrinterNoOverrideRadioButton
            // 
            resources.ApplyResources(this.defaultPrinterNoOverrideRadioButton, "defaultPrinterNoOverrideRadioButton");
            this.defaultPrinterNoOverrideRadioButton.Checked = true;
            this.defaultPrinterNoOverrideRadioButton.Name = "defaultPrinterNoOverrideRadioButton";
            this.defaultPrinterNoOverrideRadioButton.TabStop = true;
            this.defaultPrinterNoOverrideRadioButton.UseVisualStyleBackColor = true;
            this.defaultPrinterNoOverrideRadioButton.CheckedChanged += new System.EventHandler(this.defaultPrinterFileRadioButton_CheckedChanged);
            // 
            // pollFileCheckBox
            // 
            resources.ApplyResources(this.pollFileCheckBox, "pollFileCheckBox");
            this.pollFileCheckBox.Name = "pollFileCheckBox";
            this.pollFileCheckBox.UseVisualStyleBackColor = true;
            this.pollFileCheckBox.CheckedChanged += new System.EventHandler(this.pollFileCheckBox_CheckedChanged);
            // 
            // pollFileIntervalNumericUpDown
            // 
            resources.ApplyResources(this.pollFileIntervalNumericUpDown, "pollFileIntervalNumericUpDown");
            this.pollFileIntervalNumericUpDown.Maximum = new decimal(new int[] {
            36000,
            0,
            0,
            0});
            this.pollFileIntervalNumericUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.pollFileIntervalNumericUpDown.Name = "pollFileIntervalNumericUpDown";
            this.pollFileIntervalNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // pollFileIntervalLabel
            // 
            resources.ApplyResources(this.pollFileIntervalLabel, "pollFileIntervalLabel");
            this.pollFileIntervalLabel.Name = "pollFileIntervalLabel";
            // 
            // ProgramOptionsForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.pollFileIntervalNumericUpDown);
            this.Controls.Add(this.pollFileIntervalLabel);
            this.Controls.Add(this.pollFileCheckBox);
            this.Controls.Add(this.defaultPrinterGroupBox);
            this.Controls.Add(this.notToPrintRefImageCheckBox);
            this.Controls.Add(this.languageComboBox);
            this.Controls.Add(this.languageLabel);
            this.Controls.Add(this.loadExistingZPLCheckBox);
            this.Controls.Add(this.paperSizeButton);
            this.Controls.Add(this.keepOriginalImagesCheckBox);
            this.Controls.Add(this.keepPrintDocCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox_CommDefaults);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgramOptionsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ProgramOptionsForm_Load);
            this.groupBox_CommDefaults.ResumeLayout(false);
            this.groupBox_CommDefaults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.endIPAddressNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udpPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPortNumericUpDown)).EndInit();
            this.defaultPrinterGroupBox.ResumeLayout(false);
            this.defaultPrinterGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollFileIntervalNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_CommDefaults;
        private System.Windows.Forms.TextBox extraIPsTextBox;
        private System.Windows.Forms.Label extraIPsLabel;
        private System.Windows.Forms.Label endIPAddressPrefixLabel;
        private System.Windows.Forms.NumericUpDown endIPAddressNumericUpDown;
        private System.Windows.Forms.CheckBox scanIPCheckBox;
        private System.Windows.Forms.Label endIPAddressLabel;
        private IPAddressControlLib.IPAddressControl startIPAddressControl;
        private System.Windows.Forms.Label startIPAddressLabel;
        private System.Windows.Forms.NumericUpDown udpPortNumericUpDown;
        private System.Windows.Forms.NumericUpDown tcpPortNumericUpDown;
        private System.Windows.Forms.CheckBox customizedUDPSettingsCheckBox;
        private System.Windows.Forms.Label udpPortLabel;
        private IPAddressControlLib.IPAddressControl udpGroupIpAddressControl;
        private System.Windows.Forms.Label udpGroupLabel;
        private System.Windows.Forms.Label label_TCPPort;
        private System.Windows.Forms.CheckBox logCommunicationDataCheckBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox ftpUsePassiveCheckBox;
        private System.Windows.Forms.Button timtoutButton;
        private System.Windows.Forms.CheckBox keepPrintDocCheckBox;
        private System.Windows.Forms.CheckBox keepOriginalImagesCheckBox;
        private System.Windows.Forms.Button paperSizeButton;
        private System.Windows.Forms.CheckBox loadExistingZPLCheckBox;
        private System.Windows.Forms.Label languageLabel;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.CheckBox notToPrintRefImageCheckBox;
        private System.Windows.Forms.CheckBox refreshPrinterConnectionCheckBox;
        private System.Windows.Forms.GroupBox defaultPrinterGroupBox;
        private System.Windows.Forms.RadioButton defaultPrinterFileRadioButton;
        private System.Windows.Forms.RadioButton defaultPrinterPromptRadioButton;
        private System.Windows.Forms.RadioButton defaultPrinterNoOverrideRadioButton;
        private System.Windows.Forms.TextBox defaultPrinterFileTextBox;
        private System.Windows.Forms.CheckBox pollFileCheckBox;
        private System.Windows.Forms.NumericUpDown pollFileIntervalNumericUpDown;
        private System.Windows.Forms.Label pollFileIntervalLabel;
    }
}
