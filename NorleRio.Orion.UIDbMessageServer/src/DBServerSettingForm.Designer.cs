namespace NorleRio.Orion.UIDbMessageServer
{
    partial class DBServerSettingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBServerSettingForm));
            this.printerStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.autoStartMonitoringCheckBox = new System.Windows.Forms.CheckBox();
            this.autoUpdatePrintBitmapCheckBox = new System.Windows.Forms.CheckBox();
            this.printBitmapUpdateIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printBitmapUpdateIntervalLabel = new System.Windows.Forms.Label();
            this.statusUpdateIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.statusUpdateIntervalLabel = new System.Windows.Forms.Label();
            this.serverIdLabel = new System.Windows.Forms.Label();
            this.serverIdTextBox = new System.Windows.Forms.TextBox();
            this.communicationGroupBox = new System.Windows.Forms.GroupBox();
            this.udpGroupIpAddressControl = new IPAddressControlLib.IPAddressControl();
            this.udpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tcpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.customCheckBox = new System.Windows.Forms.CheckBox();
            this.udpPortLabel = new System.Windows.Forms.Label();
            this.udpGroupIpAddressLabel = new System.Windows.Forms.Label();
            this.tcpPortLabel = new System.Windows.Forms.Label();
            this.logCheckBox = new System.Windows.Forms.CheckBox();
            this.browseDataSourceButton = new System.Windows.Forms.Button();
            this.dataSourceGroupBox = new System.Windows.Forms.GroupBox();
            this.qtyColumnLabel = new System.Windows.Forms.Label();
            this.templateMessageColumnLabel = new System.Windows.Forms.Label();
            this.templateMessageColumnComboBox = new System.Windows.Forms.ComboBox();
            this.qtyColumnComboBox = new System.Windows.Forms.ComboBox();
            this.refreshColumnsButton = new System.Windows.Forms.Button();
            this.idColumnLabel = new System.Windows.Forms.Label();
            this.dataSourceLabel = new System.Windows.Forms.Label();
            this.idColumnComboBox = new System.Windows.Forms.ComboBox();
            this.dataSourceTextBox = new System.Windows.Forms.TextBox();
            this.messageNameButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.graphicFolderLabel = new System.Windows.Forms.Label();
            this.graphicFolderTextBox = new System.Windows.Forms.TextBox();
            this.autoStartCheckBox = new System.Windows.Forms.CheckBox();
            this.selectGraphicFolderButton = new System.Windows.Forms.Button();
            this.browseDefaultTemplateMessageButton = new System.Windows.Forms.Button();
            this.defaultTemplateMessageTextBox = new System.Windows.Forms.TextBox();
            this.defaultTemplateMessageTextLabel = new System.Windows.Forms.Label();
            this.clearDefaultTemplateMessageButton = new System.Windows.Forms.Button();
            this.printStationSupportButton = new System.Windows.Forms.Button();
            this.autoSendFontFileCheckBox = new System.Windows.Forms.CheckBox();
            this.inputDataIDMatchesButton = new System.Windows.Forms.Button();
            this.printDefaultDataForEmptyColumnCheckBox = new System.Windows.Forms.CheckBox();
            this.udpNICListCmboBox = new System.Windows.Forms.ComboBox();
            this.udpNICLabel = new System.Windows.Forms.Label();
            this.printerStatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printBitmapUpdateIntervalNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusUpdateIntervalNumericUpDown)).BeginInit();
            this.communicationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udpPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPortNumericUpDown)).BeginInit();
            this.dataSourceGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // printerStatusGroupBox
            // 
            this.printerStatusGroupBox.Controls.Add(this.autoStartMonitoringCheckBox);
            this.printerStatusGroupBox.Controls.Add(this.autoUpdatePrintBitmapCheckBox);
            this.printerStatusGroupBox.Controls.Add(this.printBitmapUpdateIntervalNumericUpDown);
            this.printerStatusGroupBox.Controls.Add(this.printBitmapUpdateIntervalLabel);
            this.printerStatusGroupBox.Controls.Add(this.statusUpdateIntervalNumericUpDown);
            this.printerStatusGroupBox.Controls.Add(this.statusUpdateIntervalLabel);
            resources.ApplyResources(this.printerStatusGroupBox, "printerStatusGroupBox");
            this.printerStatusGroupBox.Name = "printerStatusGroupBox";
            this.printerStatusGroupBox.TabStop = false;
            // 
            // autoStartMonitoringCheckBox
            // 
            resources.ApplyResources(this.autoStartMonitoringCheckBox, "autoStartMonitoringCheckBox");
            this.autoStartMonitoringCheckBox.Name = "autoStartMonitoringCheckBox";
            this.autoStartMonitoringCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoUpdatePrintBitmapCheckBox
            // 
            resources.ApplyResources(this.autoUpdatePrintBitmapCheckBox, "autoUpdatePrintBitmapCheckBox");
            this.autoUpdatePrintBitmapCheckBox.Name = "autoUpdatePrintBitmapCheckBox";
            this.autoUpdatePrintBitmapCheckBox.UseVisualStyleBackColor = true;
            this.autoUpdatePrintBitmapCheckBox.CheckedChanged += new System.EventHandler(this.autoPreviewCheckBox_CheckedChanged);
            // 
            // printBitmapUpdateIntervalNumericUpDown
            // 
            resources.ApplyResources(this.printBitmapUpdateIntervalNumericUpDown, "printBitmapUpdateIntervalNumericUpDown");
            this.printBitmapUpdateIntervalNumericUpDown.Maximum = new decimal(new int[] { 1800, 0, 0, 0 });
            this.printBitmapUpdateIntervalNumericUpDown.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.printBitmapUpdateIntervalNumericUpDown.Name = "printBitmapUpdateIntervalNumericUpDown";
            this.printBitmapUpdateIntervalNumericUpDown.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // printBitmapUpdateIntervalLabel
            // 
            resources.ApplyResources(this.printBitmapUpdateIntervalLabel, "printBitmapUpdateIntervalLabel");
            this.printBitmapUpdateIntervalLabel.Name = "printBitmapUpdateIntervalLabel";
            // 
            // statusUpdateIntervalNumericUpDown
            // 
            resources.ApplyResources(this.statusUpdateIntervalNumericUpDown, "statusUpdateIntervalNumericUpDown");
            this.statusUpdateIntervalNumericUpDown.Maximum = new decimal(new int[] { 1800, 0, 0, 0 });
            this.statusUpdateIntervalNumericUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.statusUpdateIntervalNumericUpDown.Name = "statusUpdateIntervalNumericUpDown";
            this.statusUpdateIntervalNumericUpDown.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // statusUpdateIntervalLabel
            // 
            resources.ApplyResources(this.statusUpdateIntervalLabel, "statusUpdateIntervalLabel");
            this.statusUpdateIntervalLabel.Name = "statusUpdateIntervalLabel";
            // 
            // serverIdLabel
            // 
            resources.ApplyResources(this.serverIdLabel, "serverIdLabel");
            this.serverIdLabel.Name = "serverIdLabel";
            // 
            // serverIdTextBox
            // 
            resources.ApplyResources(this.serverIdTextBox, "serverIdTextBox");
            this.serverIdTextBox.Name = "serverIdTextBox";
            // 
            // communicationGroupBox
            // 
            this.communicationGroupBox.Controls.Add(this.udpGroupIpAddressControl);
            this.communicationGroupBox.Controls.Add(this.udpPortNumericUpDown);
            this.communicationGroupBox.Controls.Add(this.tcpPortNumericUpDown);
            this.communicationGroupBox.Controls.Add(this.customCheckBox);
            this.communicationGroupBox.Controls.Add(this.udpPortLabel);
            this.communicationGroupBox.Controls.Add(this.udpGroupIpAddressLabel);
            this.communicationGroupBox.Controls.Add(this.tcpPortLabel);
            resources.ApplyResources(this.communicationGroupBox, "communicationGroupBox");
            this.communicationGroupBox.Name = "communicationGroupBox";
            this.communicationGroupBox.TabStop = false;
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
            // udpPortNumericUpDown
            // 
            resources.ApplyResources(this.udpPortNumericUpDown, "udpPortNumericUpDown");
            this.udpPortNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.udpPortNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udpPortNumericUpDown.Name = "udpPortNumericUpDown";
            this.udpPortNumericUpDown.Value = new decimal(new int[] { 46811, 0, 0, 0 });
            // 
            // tcpPortNumericUpDown
            // 
            resources.ApplyResources(this.tcpPortNumericUpDown, "tcpPortNumericUpDown");
            this.tcpPortNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.tcpPortNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.tcpPortNumericUpDown.Name = "tcpPortNumericUpDown";
            this.tcpPortNumericUpDown.Value = new decimal(new int[] { 4002, 0, 0, 0 });
            // 
            // customCheckBox
            // 
            resources.ApplyResources(this.customCheckBox, "customCheckBox");
            this.customCheckBox.Name = "customCheckBox";
            this.customCheckBox.UseVisualStyleBackColor = true;
            this.customCheckBox.CheckedChanged += new System.EventHandler(this.customCheckBox_CheckedChanged);
            // 
            // udpPortLabel
            // 
            resources.ApplyResources(this.udpPortLabel, "udpPortLabel");
            this.udpPortLabel.Name = "udpPortLabel";
            // 
            // udpGroupIpAddressLabel
            // 
            resources.ApplyResources(this.udpGroupIpAddressLabel, "udpGroupIpAddressLabel");
            this.udpGroupIpAddressLabel.Name = "udpGroupIpAddressLabel";
            // 
            // tcpPortLabel
            // 
            resources.ApplyResources(this.tcpPortLabel, "tcpPortLabel");
            this.tcpPortLabel.Name = "tcpPortLabel";
            // 
            // logCheckBox
            // 
            resources.ApplyResources(this.logCheckBox, "logCheckBox");
            this.logCheckBox.Name = "logCheckBox";
            this.logCheckBox.UseVisualStyleBackColor = true;
            // 
            // browseDataSourceButton
            // 
            resources.ApplyResources(this.browseDataSourceButton, "browseDataSourceButton");
            this.browseDataSourceButton.Name = "browseDataSourceButton";
            this.browseDataSourceButton.UseVisualStyleBackColor = true;
            this.browseDataSourceButton.Click += new System.EventHandler(this.browseDataSourceButton_Click);
            // 
            // dataSourceGroupBox
            // 
            this.dataSourceGroupBox.Controls.Add(this.qtyColumnLabel);
            this.dataSourceGroupBox.Controls.Add(this.templateMessageColumnLabel);
            this.dataSourceGroupBox.Controls.Add(this.templateMessageColumnComboBox);
            this.dataSourceGroupBox.Controls.Add(this.qtyColumnComboBox);
            this.dataSourceGroupBox.Controls.Add(this.refreshColumnsButton);
            this.dataSourceGroupBox.Controls.Add(this.idColumnLabel);
            this.dataSourceGroupBox.Controls.Add(this.dataSourceLabel);
            this.dataSourceGroupBox.Controls.Add(this.idColumnComboBox);
            this.dataSourceGroupBox.Controls.Add(this.dataSourceTextBox);
            this.dataSourceGroupBox.Controls.Add(this.browseDataSourceButton);
            resources.ApplyResources(this.dataSourceGroupBox, "dataSourceGroupBox");
            this.dataSourceGroupBox.Name = "dataSourceGroupBox";
            this.dataSourceGroupBox.TabStop = false;
            // 
            // qtyColumnLabel
            // 
            resources.ApplyResources(this.qtyColumnLabel, "qtyColumnLabel");
            this.qtyColumnLabel.Name = "qtyColumnLabel";
            // 
            // templateMessageColumnLabel
            // 
            resources.ApplyResources(this.templateMessageColumnLabel, "templateMessageColumnLabel");
            this.templateMessageColumnLabel.Name = "templateMessageColumnLabel";
            // 
            // templateMessageColumnComboBox
            // 
            this.templateMessageColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateMessageColumnComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.templateMessageColumnComboBox, "templateMessageColumnComboBox");
            this.templateMessageColumnComboBox.Name = "templateMessageColumnComboBox";
            // 
            // qtyColumnComboBox
            // 
            this.qtyColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qtyColumnComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.qtyColumnComboBox, "qtyColumnComboBox");
            this.qtyColumnComboBox.Name = "qtyColumnComboBox";
            this.qtyColumnComboBox.SelectedIndexChanged += new System.EventHandler(this.qtyColumnComboBox_SelectedIndexChanged);
            // 
            // refreshColumnsButton
            // 
            resources.ApplyResources(this.refreshColumnsButton, "refreshColumnsButton");
            this.refreshColumnsButton.Name = "refreshColumnsButton";
            this.refreshColumnsButton.UseVisualStyleBackColor = true;
            this.refreshColumnsButton.Click += new System.EventHandler(this.refreshColumnsButton_Click);
            // 
            // idColumnLabel
            // 
            resources.ApplyResources(this.idColumnLabel, "idColumnLabel");
            this.idColumnLabel.Name = "idColumnLabel";
            // 
            // dataSourceLabel
            // 
            resources.ApplyResources(this.dataSourceLabel, "dataSourceLabel");
            this.dataSourceLabel.Name = "dataSourceLabel";
            // 
            // idColumnComboBox
            // 
            this.idColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.idColumnComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.idColumnComboBox, "idColumnComboBox");
            this.idColumnComboBox.Name = "idColumnComboBox";
            // 
            // dataSourceTextBox
            // 
            resources.ApplyResources(this.dataSourceTextBox, "dataSourceTextBox");
            this.dataSourceTextBox.Name = "dataSourceTextBox";
            this.dataSourceTextBox.ReadOnly = true;
            // 
            // messageNameButton
            // 
            resources.ApplyResources(this.messageNameButton, "messageNameButton");
            this.messageNameButton.Name = "messageNameButton";
            this.messageNameButton.UseVisualStyleBackColor = true;
            this.messageNameButton.Click += new System.EventHandler(this.messageNameButton_Click);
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
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // graphicFolderLabel
            // 
            resources.ApplyResources(this.graphicFolderLabel, "graphicFolderLabel");
            this.graphicFolderLabel.Name = "graphicFolderLabel";
            // 
            // graphicFolderTextBox
            // 
            resources.ApplyResources(this.graphicFolderTextBox, "graphicFolderTextBox");
            this.graphicFolderTextBox.Name = "graphicFolderTextBox";
            this.graphicFolderTextBox.ReadOnly = true;
            // 
            // autoStartCheckBox
            // 
            resources.ApplyResources(this.autoStartCheckBox, "autoStartCheckBox");
            this.autoStartCheckBox.Name = "autoStartCheckBox";
            this.autoStartCheckBox.UseVisualStyleBackColor = true;
            // 
            // selectGraphicFolderButton
            // 
            resources.ApplyResources(this.selectGraphicFolderButton, "selectGraphicFolderButton");
            this.selectGraphicFolderButton.Name = "selectGraphicFolderButton";
            this.selectGraphicFolderButton.UseVisualStyleBackColor = true;
            this.selectGraphicFolderButton.Click += new System.EventHandler(this.selectGraphicFolderButton_Click);
            // 
            // browseDefaultTemplateMessageButton
            // 
            resources.ApplyResources(this.browseDefaultTemplateMessageButton, "browseDefaultTemplateMessageButton");
            this.browseDefaultTemplateMessageButton.Name = "browseDefaultTemplateMessageButton";
            this.browseDefaultTemplateMessageButton.UseVisualStyleBackColor = true;
            this.browseDefaultTemplateMessageButton.Click += new System.EventHandler(this.browseDefaultTemplateMessageButton_Click);
            // 
            // defaultTemplateMessageTextBox
            // 
            resources.ApplyResources(this.defaultTemplateMessageTextBox, "defaultTemplateMessageTextBox");
            this.defaultTemplateMessageTextBox.Name = "defaultTemplateMessageTextBox";
            this.defaultTemplateMessageTextBox.ReadOnly = true;
            // 
            // defaultTemplateMessageTextLabel
            // 
            resources.ApplyResources(this.defaultTemplateMessageTextLabel, "defaultTemplateMessageTextLabel");
            this.defaultTemplateMessageTextLabel.Name = "defaultTemplateMessageTextLabel";
            // 
            // clearDefaultTemplateMessageButton
            // 
            resources.ApplyResources(this.clearDefaultTemplateMessageButton, "clearDefaultTemplateMessageButton");
            this.clearDefaultTemplateMessageButton.Name = "clearDefaultTemplateMessageButton";
            this.clearDefaultTemplateMessageButton.UseVisualStyleBackColor = true;
            this.clearDefaultTemplateMessageButton.Click += new System.EventHandler(this.clearDefaultTemplateMessageButton_Click);
            // 
            // printStationSupportButton
            // 
            resources.ApplyResources(this.printStationSupportButton, "printStationSupportButton");
            this.printStationSupportButton.Name = "printStationSupportButton";
            this.printStationSupportButton.UseVisualStyleBackColor = true;
            this.printStationSupportButton.Click += new System.EventHandler(this.printStationSupportButton_Click);
            // 
            // autoSendFontFileCheckBox
            // 
            resources.ApplyResources(this.autoSendFontFileCheckBox, "autoSendFontFileCheckBox");
            this.autoSendFontFileCheckBox.Name = "autoSendFontFileCheckBox";
            this.autoSendFontFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // inputDataIDMatchesButton
            // 
            resources.ApplyResources(this.inputDataIDMatchesButton, "inputDataIDMatchesButton");
            this.inputDataIDMatchesButton.Name = "inputDataIDMatchesButton";
            this.inputDataIDMatchesButton.UseVisualStyleBackColor = true;
            this.inputDataIDMatchesButton.Click += new System.EventHandler(this.inputDataIDMatchesButton_Click);
            // 
            // printDefaultDataForEmptyColumnCheckBox
            // 
            resources.ApplyResources(this.printDefaultDataForEmptyColumnCheckBox, "printDefaultDataForEmptyColumnCheckBox");
            this.printDefaultDataForEmptyColumnCheckBox.Name = "printDefaultDataForEmptyColumnCheckBox";
            this.printDefaultDataForEmptyColumnCheckBox.UseVisualStyleBackColor = true;
            // 
            // udpNICListCmboBox
            // 
            this.udpNICListCmboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.udpNICListCmboBox.DropDownWidth = 400;
            this.udpNICListCmboBox.FormattingEnabled = true;
            this.udpNICListCmboBox.Items.AddRange(new object[] {
            resources.GetString("udpNICListCmboBox.Items")});
            resources.ApplyResources(this.udpNICListCmboBox, "udpNICListCmboBox");
            this.udpNICListCmboBox.Name = "udpNICListCmboBox";
            this.udpNICListCmboBox.Sorted = true;
            // 
            // udpNICLabel
            // 
            resources.ApplyResources(this.udpNICLabel, "udpNICLabel");
            this.udpNICLabel.Name = "udpNICLabel";
            // 
            // DBServerSettingForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.udpNICListCmboBox);
            this.Controls.Add(this.udpNICLabel);
            this.Controls.Add(this.printDefaultDataForEmptyColumnCheckBox);
            this.Controls.Add(this.inputDataIDMatchesButton);
            this.Controls.Add(this.autoSendFontFileCheckBox);
            this.Controls.Add(this.printStationSupportButton);
            this.Controls.Add(this.messageNameButton);
            this.Controls.Add(this.clearDefaultTemplateMessageButton);
            this.Controls.Add(this.browseDefaultTemplateMessageButton);
            this.Controls.Add(this.defaultTemplateMessageTextBox);
            this.Controls.Add(this.defaultTemplateMessageTextLabel);
            this.Controls.Add(this.selectGraphicFolderButton);
            this.Controls.Add(this.graphicFolderTextBox);
            this.Controls.Add(this.graphicFolderLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.autoStartCheckBox);
            this.Controls.Add(this.logCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dataSourceGroupBox);
            this.Controls.Add(this.serverIdTextBox);
            this.Controls.Add(this.communicationGroupBox);
            this.Controls.Add(this.serverIdLabel);
            this.Controls.Add(this.printerStatusGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBServerSettingForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DBServerSettingForm_Load);
            this.printerStatusGroupBox.ResumeLayout(false);
            this.printerStatusGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printBitmapUpdateIntervalNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusUpdateIntervalNumericUpDown)).EndInit();
            this.communicationGroupBox.ResumeLayout(false);
            this.communicationGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udpPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPortNumericUpDown)).EndInit();
            this.dataSourceGroupBox.ResumeLayout(false);
            this.dataSourceGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox printerStatusGroupBox;
        private System.Windows.Forms.TextBox serverIdTextBox;
        private System.Windows.Forms.Label serverIdLabel;
        private System.Windows.Forms.GroupBox communicationGroupBox;
        private System.Windows.Forms.NumericUpDown udpPortNumericUpDown;
        private System.Windows.Forms.NumericUpDown tcpPortNumericUpDown;
        private System.Windows.Forms.CheckBox customCheckBox;
        private System.Windows.Forms.Label udpPortLabel;
        private System.Windows.Forms.Label udpGroupIpAddressLabel;
        private System.Windows.Forms.Label tcpPortLabel;
        private IPAddressControlLib.IPAddressControl udpGroupIpAddressControl;
        private System.Windows.Forms.CheckBox logCheckBox;
        private System.Windows.Forms.NumericUpDown statusUpdateIntervalNumericUpDown;
        private System.Windows.Forms.Label statusUpdateIntervalLabel;
        private System.Windows.Forms.NumericUpDown printBitmapUpdateIntervalNumericUpDown;
        private System.Windows.Forms.Label printBitmapUpdateIntervalLabel;
        private System.Windows.Forms.CheckBox autoUpdatePrintBitmapCheckBox;
        private System.Windows.Forms.Button browseDataSourceButton;
        private System.Windows.Forms.GroupBox dataSourceGroupBox;
        private System.Windows.Forms.Label idColumnLabel;
        private System.Windows.Forms.Label dataSourceLabel;
        private System.Windows.Forms.ComboBox idColumnComboBox;
        private System.Windows.Forms.TextBox dataSourceTextBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button refreshColumnsButton;
        private System.Windows.Forms.Label graphicFolderLabel;
        private System.Windows.Forms.TextBox graphicFolderTextBox;
        private System.Windows.Forms.CheckBox autoStartCheckBox;
        private System.Windows.Forms.Button selectGraphicFolderButton;
        private System.Windows.Forms.Label templateMessageColumnLabel;
        private System.Windows.Forms.ComboBox templateMessageColumnComboBox;
        private System.Windows.Forms.ComboBox qtyColumnComboBox;
        private System.Windows.Forms.Button browseDefaultTemplateMessageButton;
        private System.Windows.Forms.TextBox defaultTemplateMessageTextBox;
        private System.Windows.Forms.Label defaultTemplateMessageTextLabel;
        private System.Windows.Forms.Button clearDefaultTemplateMessageButton;
        private System.Windows.Forms.Button printStationSupportButton;
        private System.Windows.Forms.CheckBox autoStartMonitoringCheckBox;
        private System.Windows.Forms.CheckBox autoSendFontFileCheckBox;
        private System.Windows.Forms.Button messageNameButton;
        private System.Windows.Forms.Button inputDataIDMatchesButton;
        private System.Windows.Forms.CheckBox printDefaultDataForEmptyColumnCheckBox;
        private System.Windows.Forms.ComboBox udpNICListCmboBox;
        private System.Windows.Forms.Label udpNICLabel;
        private System.Windows.Forms.Label qtyColumnLabel;
    }
}
