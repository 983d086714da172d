namespace NorleRio.Orion.UI
{
	partial class PrinterConfiguratorNetworkChildForm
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterConfiguratorNetworkChildForm));
			this.staticIPRadioButton = new System.Windows.Forms.RadioButton();
			this.macLabel = new System.Windows.Forms.Label();
			this.portLabel = new System.Windows.Forms.Label();
			this.dhcpRadioButton = new System.Windows.Forms.RadioButton();
			this.lastConnectedLabel = new System.Windows.Forms.Label();
			this.prettyNameTextBox = new System.Windows.Forms.TextBox();
			this.prettyNameLabel = new System.Windows.Forms.Label();
			this.groupBox_ManualAddresses = new System.Windows.Forms.GroupBox();
			this.defaultGatewayIpAddressControl = new IPAddressControlLib.IPAddressControl();
			this.subnetMaskIpAddressControl = new IPAddressControlLib.IPAddressControl();
			this.ipIpAddressControl = new IPAddressControlLib.IPAddressControl();
			this.defaultGatewayLabel = new System.Windows.Forms.Label();
			this.subnetMaskLabel = new System.Windows.Forms.Label();
			this.ipAddressLabel = new System.Windows.Forms.Label();
			this.macAddressTextBox = new System.Windows.Forms.TextBox();
			this.lastConnectedTextBox = new System.Windows.Forms.TextBox();
			this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.networkGroupBox = new System.Windows.Forms.GroupBox();
			this.errorProvider = new C1.Win.C1SuperTooltip.C1SuperErrorProvider(this.components);
			this.errorTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
			this.groupBox_ManualAddresses.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).BeginInit();
			this.networkGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// staticIPRadioButton
			// 
			resources.ApplyResources(this.staticIPRadioButton, "staticIPRadioButton");
			this.staticIPRadioButton.Name = "staticIPRadioButton";
			this.staticIPRadioButton.TabStop = true;
			this.staticIPRadioButton.UseVisualStyleBackColor = true;
			this.staticIPRadioButton.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
			// 
			// macLabel
			// 
			resources.ApplyResources(this.macLabel, "macLabel");
			this.macLabel.Name = "macLabel";
			// 
			// portLabel
			// 
			resources.ApplyResources(this.portLabel, "portLabel");
			this.portLabel.Name = "portLabel";
			// 
			// dhcpRadioButton
			// 
			resources.ApplyResources(this.dhcpRadioButton, "dhcpRadioButton");
			this.dhcpRadioButton.Name = "dhcpRadioButton";
			this.dhcpRadioButton.TabStop = true;
			this.dhcpRadioButton.UseVisualStyleBackColor = true;
			this.dhcpRadioButton.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
			// 
			// lastConnectedLabel
			// 
			resources.ApplyResources(this.lastConnectedLabel, "lastConnectedLabel");
			this.lastConnectedLabel.Name = "lastConnectedLabel";
			// 
			// prettyNameTextBox
			// 
			resources.ApplyResources(this.prettyNameTextBox, "prettyNameTextBox");
			this.prettyNameTextBox.Name = "prettyNameTextBox";
			this.prettyNameTextBox.TextChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// prettyNameLabel
			// 
			resources.ApplyResources(this.prettyNameLabel, "prettyNameLabel");
			this.prettyNameLabel.Name = "prettyNameLabel";
			// 
			// groupBox_ManualAddresses
			// 
			this.groupBox_ManualAddresses.Controls.Add(this.defaultGatewayIpAddressControl);
			this.groupBox_ManualAddresses.Controls.Add(this.subnetMaskIpAddressControl);
			this.groupBox_ManualAddresses.Controls.Add(this.ipIpAddressControl);
			this.groupBox_ManualAddresses.Controls.Add(this.defaultGatewayLabel);
			this.groupBox_ManualAddresses.Controls.Add(this.subnetMaskLabel);
			this.groupBox_ManualAddresses.Controls.Add(this.ipAddressLabel);
			resources.ApplyResources(this.groupBox_ManualAddresses, "groupBox_ManualAddresses");
			this.groupBox_ManualAddresses.Name = "groupBox_ManualAddresses";
			this.groupBox_ManualAddresses.TabStop = false;
			// 
			// defaultGatewayIpAddressControl
			// 
			this.defaultGatewayIpAddressControl.AllowInternalTab = false;
			this.defaultGatewayIpAddressControl.AutoHeight = true;
			this.defaultGatewayIpAddressControl.BackColor = System.Drawing.SystemColors.Window;
			this.defaultGatewayIpAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.defaultGatewayIpAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
			resources.ApplyResources(this.defaultGatewayIpAddressControl, "defaultGatewayIpAddressControl");
			this.defaultGatewayIpAddressControl.Name = "defaultGatewayIpAddressControl";
			this.defaultGatewayIpAddressControl.ReadOnly = false;
			this.defaultGatewayIpAddressControl.TextChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			this.defaultGatewayIpAddressControl.Validating += new System.ComponentModel.CancelEventHandler(this.defaultGatewayIpAddressControl_Validating);
			// 
			// subnetMaskIpAddressControl
			// 
			this.subnetMaskIpAddressControl.AllowInternalTab = false;
			this.subnetMaskIpAddressControl.AutoHeight = true;
			this.subnetMaskIpAddressControl.BackColor = System.Drawing.SystemColors.Window;
			this.subnetMaskIpAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.subnetMaskIpAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
			resources.ApplyResources(this.subnetMaskIpAddressControl, "subnetMaskIpAddressControl");
			this.subnetMaskIpAddressControl.Name = "subnetMaskIpAddressControl";
			this.subnetMaskIpAddressControl.ReadOnly = false;
			this.subnetMaskIpAddressControl.TextChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			this.subnetMaskIpAddressControl.Validating += new System.ComponentModel.CancelEventHandler(this.subnetMaskIpAddressControl_Validating);
			// 
			// ipIpAddressControl
			// 
			this.ipIpAddressControl.AllowInternalTab = false;
			this.ipIpAddressControl.AutoHeight = true;
			this.ipIpAddressControl.BackColor = System.Drawing.SystemColors.Window;
			this.ipIpAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ipIpAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
			resources.ApplyResources(this.ipIpAddressControl, "ipIpAddressControl");
			this.ipIpAddressControl.Name = "ipIpAddressControl";
			this.ipIpAddressControl.ReadOnly = false;
			this.ipIpAddressControl.TextChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			this.ipIpAddressControl.Validating += new System.ComponentModel.CancelEventHandler(this.ipIpAddressControl_Validating);
			// 
			// defaultGatewayLabel
			// 
			resources.ApplyResources(this.defaultGatewayLabel, "defaultGatewayLabel");
			this.defaultGatewayLabel.Name = "defaultGatewayLabel";
			// 
			// subnetMaskLabel
			// 
			resources.ApplyResources(this.subnetMaskLabel, "subnetMaskLabel");
			this.subnetMaskLabel.Name = "subnetMaskLabel";
			// 
			// ipAddressLabel
			// 
			resources.ApplyResources(this.ipAddressLabel, "ipAddressLabel");
			this.ipAddressLabel.Name = "ipAddressLabel";
			// 
			// macAddressTextBox
			// 
			this.macAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.macAddressTextBox, "macAddressTextBox");
			this.macAddressTextBox.Name = "macAddressTextBox";
			this.macAddressTextBox.ReadOnly = true;
			// 
			// lastConnectedTextBox
			// 
			this.lastConnectedTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.lastConnectedTextBox, "lastConnectedTextBox");
			this.lastConnectedTextBox.Name = "lastConnectedTextBox";
			this.lastConnectedTextBox.ReadOnly = true;
			// 
			// portNumericUpDown
			// 
			resources.ApplyResources(this.portNumericUpDown, "portNumericUpDown");
			this.portNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.portNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.portNumericUpDown.Name = "portNumericUpDown";
			this.portNumericUpDown.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
			this.portNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// networkGroupBox
			// 
			this.networkGroupBox.Controls.Add(this.portNumericUpDown);
			this.networkGroupBox.Controls.Add(this.macAddressTextBox);
			this.networkGroupBox.Controls.Add(this.staticIPRadioButton);
			this.networkGroupBox.Controls.Add(this.macLabel);
			this.networkGroupBox.Controls.Add(this.portLabel);
			this.networkGroupBox.Controls.Add(this.dhcpRadioButton);
			this.networkGroupBox.Controls.Add(this.groupBox_ManualAddresses);
			resources.ApplyResources(this.networkGroupBox, "networkGroupBox");
			this.networkGroupBox.Name = "networkGroupBox";
			this.networkGroupBox.TabStop = false;
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			this.errorProvider.ToolTip = this.errorTooltip;
			// 
			// errorTooltip
			// 
			this.errorTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
			// 
			// PrinterConfiguratorNetworkChildForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.networkGroupBox);
			this.Controls.Add(this.lastConnectedTextBox);
			this.Controls.Add(this.prettyNameTextBox);
			this.Controls.Add(this.prettyNameLabel);
			this.Controls.Add(this.lastConnectedLabel);
			this.Name = "PrinterConfiguratorNetworkChildForm";
			this.ShowInTaskbar = false;
			this.groupBox_ManualAddresses.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).EndInit();
			this.networkGroupBox.ResumeLayout(false);
			this.networkGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RadioButton staticIPRadioButton;
		private System.Windows.Forms.Label macLabel;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.RadioButton dhcpRadioButton;
		private System.Windows.Forms.Label lastConnectedLabel;
		private System.Windows.Forms.TextBox prettyNameTextBox;
		private System.Windows.Forms.Label prettyNameLabel;
		private System.Windows.Forms.GroupBox groupBox_ManualAddresses;
		private IPAddressControlLib.IPAddressControl defaultGatewayIpAddressControl;
		private IPAddressControlLib.IPAddressControl subnetMaskIpAddressControl;
		private IPAddressControlLib.IPAddressControl ipIpAddressControl;
		private System.Windows.Forms.Label defaultGatewayLabel;
		private System.Windows.Forms.Label subnetMaskLabel;
		private System.Windows.Forms.Label ipAddressLabel;
		private System.Windows.Forms.TextBox macAddressTextBox;
		private System.Windows.Forms.TextBox lastConnectedTextBox;
		private System.Windows.Forms.NumericUpDown portNumericUpDown;
		private System.Windows.Forms.GroupBox networkGroupBox;
		private C1.Win.C1SuperTooltip.C1SuperErrorProvider errorProvider;
		private C1.Win.C1SuperTooltip.C1SuperTooltip errorTooltip;
	}
}
