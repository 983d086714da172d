namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrintNodeMonitorListSettingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintNodeMonitorListSettingForm));
            this.dbServerGroupBox = new System.Windows.Forms.GroupBox();
            this.selectDBServerLabel = new System.Windows.Forms.Label();
            this.defaultButton = new System.Windows.Forms.Button();
            this.dbServerIPLabel = new System.Windows.Forms.Label();
            this.selectDBServerComboBox = new System.Windows.Forms.ComboBox();
            this.dbServerNameTextBox = new System.Windows.Forms.TextBox();
            this.refreshDBServerButton = new System.Windows.Forms.Button();
            this.multicastIPAddressLabel = new System.Windows.Forms.Label();
            this.multicastUdpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.remoteTcpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.remoteTcpPortLabel = new System.Windows.Forms.Label();
            this.multicastUdpPortLabel = new System.Windows.Forms.Label();
            this.dbServerIPAddressControl = new IPAddressControlLib.IPAddressControl();
            this.multicastIPAddressControl = new IPAddressControlLib.IPAddressControl();
            this.dbServerNameLabel = new System.Windows.Forms.Label();
            this.printerOpModeCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.dbServerCheckBox = new System.Windows.Forms.CheckBox();
            this.autoLoopIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.autoLoopIntervalLabel = new System.Windows.Forms.Label();
            this.showProductionRateCheckBox = new System.Windows.Forms.CheckBox();
            this.dbServerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multicastUdpPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.remoteTcpPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoLoopIntervalNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // dbServerGroupBox
            // 
            this.dbServerGroupBox.Controls.Add(this.selectDBServerLabel);
            this.dbServerGroupBox.Controls.Add(this.defaultButton);
            this.dbServerGroupBox.Controls.Add(this.dbServerIPLabel);
            this.dbServerGroupBox.Controls.Add(this.selectDBServerComboBox);
            this.dbServerGroupBox.Controls.Add(this.dbServerNameTextBox);
            this.dbServerGroupBox.Controls.Add(this.refreshDBServerButton);
            this.dbServerGroupBox.Controls.Add(this.multicastIPAddressLabel);
            this.dbServerGroupBox.Controls.Add(this.multicastUdpPortNumericUpDown);
            this.dbServerGroupBox.Controls.Add(this.remoteTcpPortNumericUpDown);
            this.dbServerGroupBox.Controls.Add(this.remoteTcpPortLabel);
            this.dbServerGroupBox.Controls.Add(this.multicastUdpPortLabel);
            this.dbServerGroupBox.Controls.Add(this.dbServerIPAddressControl);
            this.dbServerGroupBox.Controls.Add(this.multicastIPAddressControl);
            this.dbServerGroupBox.Controls.Add(this.dbServerNameLabel);
            resources.ApplyResources(this.dbServerGroupBox, "dbServerGroupBox");
            this.dbServerGroupBox.Name = "dbServerGroupBox";
            this.dbServerGroupBox.TabStop = false;
            // 
            // selectDBServerLabel
            // 
            resources.ApplyResources(this.selectDBServerLabel, "selectDBServerLabel");
            this.selectDBServerLabel.Name = "selectDBServerLabel";
            // 
            // defaultButton
            // 
            resources.ApplyResources(this.defaultButton, "defaultButton");
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // dbServerIPLabel
            // 
            resources.ApplyResources(this.dbServerIPLabel, "dbServerIPLabel");
            this.dbServerIPLabel.Name = "dbServerIPLabel";
            // 
            // selectDBServerComboBox
            // 
            this.selectDBServerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectDBServerComboBox.DropDownWidth = 500;
            this.selectDBServerComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.selectDBServerComboBox, "selectDBServerComboBox");
            this.selectDBServerComboBox.Name = "selectDBServerComboBox";
            this.selectDBServerComboBox.SelectedIndexChanged += new System.EventHandler(this.selectDBServerComboBox_SelectedIndexChanged);
            // 
            // dbServerNameTextBox
            // 
            resources.ApplyResources(this.dbServerNameTextBox, "dbServerNameTextBox");
            this.dbServerNameTextBox.Name = "dbServerNameTextBox";
            // 
            // refreshDBServerButton
            // 
            resources.ApplyResources(this.refreshDBServerButton, "refreshDBServerButton");
            this.refreshDBServerButton.Name = "refreshDBServerButton";
            this.refreshDBServerButton.UseVisualStyleBackColor = true;
            this.refreshDBServerButton.Click += new System.EventHandler(this.refreshDBServerButton_Click);
            // 
            // multicastIPAddressLabel
            // 
            resources.ApplyResources(this.multicastIPAddressLabel, "multicastIPAddressLabel");
            this.multicastIPAddressLabel.Name = "multicastIPAddressLabel";
            // 
            // multicastUdpPortNumericUpDown
            // 
            resources.ApplyResources(this.multicastUdpPortNumericUpDown, "multicastUdpPortNumericUpDown");
            this.multicastUdpPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.multicastUdpPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.multicastUdpPortNumericUpDown.Name = "multicastUdpPortNumericUpDown";
            this.multicastUdpPortNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // remoteTcpPortNumericUpDown
            // 
            resources.ApplyResources(this.remoteTcpPortNumericUpDown, "remoteTcpPortNumericUpDown");
            this.remoteTcpPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.remoteTcpPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.remoteTcpPortNumericUpDown.Name = "remoteTcpPortNumericUpDown";
            this.remoteTcpPortNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // remoteTcpPortLabel
            // 
            resources.ApplyResources(this.remoteTcpPortLabel, "remoteTcpPortLabel");
            this.remoteTcpPortLabel.Name = "remoteTcpPortLabel";
            // 
            // multicastUdpPortLabel
            // 
            resources.ApplyResources(this.multicastUdpPortLabel, "multicastUdpPortLabel");
            this.multicastUdpPortLabel.Name = "multicastUdpPortLabel";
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
            // dbServerNameLabel
            // 
            resources.ApplyResources(this.dbServerNameLabel, "dbServerNameLabel");
            this.dbServerNameLabel.Name = "dbServerNameLabel";
            // 
            // printerOpModeCheckBox
            // 
            resources.ApplyResources(this.printerOpModeCheckBox, "printerOpModeCheckBox");
            this.printerOpModeCheckBox.Name = "printerOpModeCheckBox";
            this.printerOpModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // dbServerCheckBox
            // 
            resources.ApplyResources(this.dbServerCheckBox, "dbServerCheckBox");
            this.dbServerCheckBox.Name = "dbServerCheckBox";
            this.dbServerCheckBox.UseVisualStyleBackColor = true;
            this.dbServerCheckBox.CheckedChanged += new System.EventHandler(this.dbServerCheckBox_CheckedChanged);
            // 
            // autoLoopIntervalNumericUpDown
            // 
            this.autoLoopIntervalNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.autoLoopIntervalNumericUpDown, "autoLoopIntervalNumericUpDown");
            this.autoLoopIntervalNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.autoLoopIntervalNumericUpDown.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.autoLoopIntervalNumericUpDown.Name = "autoLoopIntervalNumericUpDown";
            this.autoLoopIntervalNumericUpDown.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // autoLoopIntervalLabel
            // 
            resources.ApplyResources(this.autoLoopIntervalLabel, "autoLoopIntervalLabel");
            this.autoLoopIntervalLabel.Name = "autoLoopIntervalLabel";
            // 
            // showProductionRateCheckBox
            // 
            resources.ApplyResources(this.showProductionRateCheckBox, "showProductionRateCheckBox");
            this.showProductionRateCheckBox.Checked = true;
            this.showProductionRateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showProductionRateCheckBox.Name = "showProductionRateCheckBox";
            this.showProductionRateCheckBox.UseVisualStyleBackColor = true;
            // 
            // PrintNodeMonitorListSettingForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.showProductionRateCheckBox);
            this.Controls.Add(this.autoLoopIntervalNumericUpDown);
            this.Controls.Add(this.autoLoopIntervalLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dbServerCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.printerOpModeCheckBox);
            this.Controls.Add(this.dbServerGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintNodeMonitorListSettingForm";
            this.Load += new System.EventHandler(this.PrintNodeMonitorListSettingForm_Load);
            this.dbServerGroupBox.ResumeLayout(false);
            this.dbServerGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multicastUdpPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.remoteTcpPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoLoopIntervalNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox dbServerGroupBox;
        private System.Windows.Forms.Label remoteTcpPortLabel;
        private System.Windows.Forms.Label dbServerNameLabel;
        private System.Windows.Forms.Label multicastUdpPortLabel;
        private System.Windows.Forms.Label multicastIPAddressLabel;
        private System.Windows.Forms.Label dbServerIPLabel;
        private System.Windows.Forms.Label selectDBServerLabel;
        private System.Windows.Forms.CheckBox printerOpModeCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button defaultButton;
        private System.Windows.Forms.TextBox dbServerNameTextBox;
        private System.Windows.Forms.NumericUpDown remoteTcpPortNumericUpDown;
        private IPAddressControlLib.IPAddressControl multicastIPAddressControl;
        private IPAddressControlLib.IPAddressControl dbServerIPAddressControl;
        private System.Windows.Forms.NumericUpDown multicastUdpPortNumericUpDown;
        private System.Windows.Forms.Button refreshDBServerButton;
        private System.Windows.Forms.ComboBox selectDBServerComboBox;
        private System.Windows.Forms.CheckBox dbServerCheckBox;
        private System.Windows.Forms.NumericUpDown autoLoopIntervalNumericUpDown;
        private System.Windows.Forms.Label autoLoopIntervalLabel;
        private System.Windows.Forms.CheckBox showProductionRateCheckBox;


    }
}
