namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_DBServer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_DBServer));
            this.serverModeLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.remoteServerModeOnRadioButton = new System.Windows.Forms.RadioButton();
            this.remoteServerModeOffRadioButton = new System.Windows.Forms.RadioButton();
            this.dbServerPanel = new System.Windows.Forms.Panel();
            this.dbServerNameTextBox = new System.Windows.Forms.TextBox();
            this.dbServerIPAddressControl = new IPAddressControlLib.IPAddressControl();
            this.dbServerNameLabel = new System.Windows.Forms.Label();
            this.dbServerIPLabel = new System.Windows.Forms.Label();
            this.refreshDBServerButton = new System.Windows.Forms.Button();
            this.selectDBServerComboBox = new System.Windows.Forms.ComboBox();
            this.selectDBServerLabel = new System.Windows.Forms.Label();
            this.multicastUdpPortLabel = new System.Windows.Forms.Label();
            this.multicastUdpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.remoteTcpPortLabel = new System.Windows.Forms.Label();
            this.multicastIPAddressLabel = new System.Windows.Forms.Label();
            this.remoteTcpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.multicastIPAddressControl = new IPAddressControlLib.IPAddressControl();
            this.defaultButton = new System.Windows.Forms.Button();
            this.settingPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.dbServerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multicastUdpPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.remoteTcpPortNumericUpDown)).BeginInit();
            this.settingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // serverModeLabel
            // 
            resources.ApplyResources(this.serverModeLabel, "serverModeLabel");
            this.serverModeLabel.Name = "serverModeLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_dbserver;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // remoteServerModeOnRadioButton
            // 
            resources.ApplyResources(this.remoteServerModeOnRadioButton, "remoteServerModeOnRadioButton");
            this.remoteServerModeOnRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_on_off;
            this.remoteServerModeOnRadioButton.Name = "remoteServerModeOnRadioButton";
            this.remoteServerModeOnRadioButton.UseVisualStyleBackColor = true;
            this.remoteServerModeOnRadioButton.CheckedChanged += new System.EventHandler(this.remoteServerModeOnOffRadioButton_CheckedChanged);
            // 
            // remoteServerModeOffRadioButton
            // 
            resources.ApplyResources(this.remoteServerModeOffRadioButton, "remoteServerModeOffRadioButton");
            this.remoteServerModeOffRadioButton.Checked = true;
            this.remoteServerModeOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_off_off;
            this.remoteServerModeOffRadioButton.Name = "remoteServerModeOffRadioButton";
            this.remoteServerModeOffRadioButton.TabStop = true;
            this.remoteServerModeOffRadioButton.UseVisualStyleBackColor = true;
            this.remoteServerModeOffRadioButton.CheckedChanged += new System.EventHandler(this.remoteServerModeOnOffRadioButton_CheckedChanged);
            // 
            // dbServerPanel
            // 
            this.dbServerPanel.Controls.Add(this.dbServerNameTextBox);
            this.dbServerPanel.Controls.Add(this.dbServerIPAddressControl);
            this.dbServerPanel.Controls.Add(this.dbServerNameLabel);
            this.dbServerPanel.Controls.Add(this.dbServerIPLabel);
            this.dbServerPanel.Controls.Add(this.refreshDBServerButton);
            this.dbServerPanel.Controls.Add(this.selectDBServerComboBox);
            this.dbServerPanel.Controls.Add(this.selectDBServerLabel);
            resources.ApplyResources(this.dbServerPanel, "dbServerPanel");
            this.dbServerPanel.Name = "dbServerPanel";
            // 
            // dbServerNameTextBox
            // 
            resources.ApplyResources(this.dbServerNameTextBox, "dbServerNameTextBox");
            this.dbServerNameTextBox.Name = "dbServerNameTextBox";
            // 
            // dbServerIPAddressControl
            // 
            this.dbServerIPAddressControl.AllowInternalTab = false;
            this.dbServerIPAddressControl.AutoHeight = true;
            this.dbServerIPAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.dbServerIPAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dbServerIPAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.dbServerIPAddressControl, "dbServerIPAddressControl");
            this.dbServerIPAddressControl.Name = "dbServerIPAddressControl";
            this.dbServerIPAddressControl.ReadOnly = false;
            // 
            // dbServerNameLabel
            // 
            resources.ApplyResources(this.dbServerNameLabel, "dbServerNameLabel");
            this.dbServerNameLabel.Name = "dbServerNameLabel";
            // 
            // dbServerIPLabel
            // 
            resources.ApplyResources(this.dbServerIPLabel, "dbServerIPLabel");
            this.dbServerIPLabel.Name = "dbServerIPLabel";
            // 
            // refreshDBServerButton
            // 
            resources.ApplyResources(this.refreshDBServerButton, "refreshDBServerButton");
            this.refreshDBServerButton.Name = "refreshDBServerButton";
            this.refreshDBServerButton.UseVisualStyleBackColor = true;
            this.refreshDBServerButton.Click += new System.EventHandler(this.refreshDBServerButton_Click);
            // 
            // selectDBServerComboBox
            // 
            this.selectDBServerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectDBServerComboBox.DropDownWidth = 500;
            resources.ApplyResources(this.selectDBServerComboBox, "selectDBServerComboBox");
            this.selectDBServerComboBox.FormattingEnabled = true;
            this.selectDBServerComboBox.Name = "selectDBServerComboBox";
            this.selectDBServerComboBox.SelectedIndexChanged += new System.EventHandler(this.selectDBServerComboBox_SelectedIndexChanged);
            // 
            // selectDBServerLabel
            // 
            resources.ApplyResources(this.selectDBServerLabel, "selectDBServerLabel");
            this.selectDBServerLabel.Name = "selectDBServerLabel";
            // 
            // multicastUdpPortLabel
            // 
            resources.ApplyResources(this.multicastUdpPortLabel, "multicastUdpPortLabel");
            this.multicastUdpPortLabel.Name = "multicastUdpPortLabel";
            // 
            // multicastUdpPortNumericUpDown
            // 
            resources.ApplyResources(this.multicastUdpPortNumericUpDown, "multicastUdpPortNumericUpDown");
            this.multicastUdpPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.multicastUdpPortNumericUpDown.Name = "multicastUdpPortNumericUpDown";
            // 
            // remoteTcpPortLabel
            // 
            resources.ApplyResources(this.remoteTcpPortLabel, "remoteTcpPortLabel");
            this.remoteTcpPortLabel.Name = "remoteTcpPortLabel";
            // 
            // multicastIPAddressLabel
            // 
            resources.ApplyResources(this.multicastIPAddressLabel, "multicastIPAddressLabel");
            this.multicastIPAddressLabel.Name = "multicastIPAddressLabel";
            // 
            // remoteTcpPortNumericUpDown
            // 
            resources.ApplyResources(this.remoteTcpPortNumericUpDown, "remoteTcpPortNumericUpDown");
            this.remoteTcpPortNumericUpDown.Maximum = new decimal(new int[] {
            135,
            0,
            0,
            0});
            this.remoteTcpPortNumericUpDown.Name = "remoteTcpPortNumericUpDown";
            // 
            // multicastIPAddressControl
            // 
            this.multicastIPAddressControl.AllowInternalTab = false;
            this.multicastIPAddressControl.AutoHeight = true;
            this.multicastIPAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.multicastIPAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.multicastIPAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.multicastIPAddressControl, "multicastIPAddressControl");
            this.multicastIPAddressControl.Name = "multicastIPAddressControl";
            this.multicastIPAddressControl.ReadOnly = false;
            // 
            // defaultButton
            // 
            resources.ApplyResources(this.defaultButton, "defaultButton");
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // settingPanel
            // 
            this.settingPanel.Controls.Add(this.defaultButton);
            this.settingPanel.Controls.Add(this.multicastIPAddressControl);
            this.settingPanel.Controls.Add(this.remoteTcpPortNumericUpDown);
            this.settingPanel.Controls.Add(this.multicastIPAddressLabel);
            this.settingPanel.Controls.Add(this.remoteTcpPortLabel);
            this.settingPanel.Controls.Add(this.multicastUdpPortNumericUpDown);
            this.settingPanel.Controls.Add(this.multicastUdpPortLabel);
            resources.ApplyResources(this.settingPanel, "settingPanel");
            this.settingPanel.Name = "settingPanel";
            // 
            // PrinterSetting_DBServer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dbServerPanel);
            this.Controls.Add(this.settingPanel);
            this.Controls.Add(this.remoteServerModeOffRadioButton);
            this.Controls.Add(this.remoteServerModeOnRadioButton);
            this.Controls.Add(this.titlePictureBox);
            this.Controls.Add(this.serverModeLabel);
            this.Name = "PrinterSetting_DBServer";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.PrinterSetting_DBServer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.dbServerPanel.ResumeLayout(false);
            this.dbServerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multicastUdpPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.remoteTcpPortNumericUpDown)).EndInit();
            this.settingPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label serverModeLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.RadioButton remoteServerModeOnRadioButton;
        private System.Windows.Forms.RadioButton remoteServerModeOffRadioButton;
        private System.Windows.Forms.Panel dbServerPanel;
        private System.Windows.Forms.Label selectDBServerLabel;
        private System.Windows.Forms.ComboBox selectDBServerComboBox;
        private System.Windows.Forms.Button refreshDBServerButton;
        private IPAddressControlLib.IPAddressControl dbServerIPAddressControl;
        private System.Windows.Forms.Label dbServerNameLabel;
        private System.Windows.Forms.Label dbServerIPLabel;
        private System.Windows.Forms.TextBox dbServerNameTextBox;
        private System.Windows.Forms.Label multicastUdpPortLabel;
        private System.Windows.Forms.NumericUpDown multicastUdpPortNumericUpDown;
        private System.Windows.Forms.Label remoteTcpPortLabel;
        private System.Windows.Forms.Label multicastIPAddressLabel;
        private System.Windows.Forms.NumericUpDown remoteTcpPortNumericUpDown;
        private IPAddressControlLib.IPAddressControl multicastIPAddressControl;
        private System.Windows.Forms.Button defaultButton;
        private System.Windows.Forms.Panel settingPanel;
    }
}
