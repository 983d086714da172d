namespace NorleRio.PrintMonitor
{
	partial class PrinterInfoChildForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PrinterInfoChildForm ) );
			this.printerOpenPrinterFolderButton = new System.Windows.Forms.Button( );
			this.portNumericUpDown = new System.Windows.Forms.NumericUpDown( );
			this.portLabel = new System.Windows.Forms.Label( );
			this.printerHeadsNumericUpDown = new System.Windows.Forms.NumericUpDown( );
			this.printerHeadsLabel = new System.Windows.Forms.Label( );
			this.printerNameTextBox = new System.Windows.Forms.TextBox( );
			this.printerNameLabel = new System.Windows.Forms.Label( );
			this.printerIPAddressControl = new IPAddressControlLib.IPAddressControl( );
			this.printerSNTextBox = new System.Windows.Forms.TextBox( );
			this.printerSNLabel = new System.Windows.Forms.Label( );
			this.printerIPAddressLabel = new System.Windows.Forms.Label( );
			this.groupBox1 = new System.Windows.Forms.GroupBox( );
			this.messageDelayNumericUpDown = new System.Windows.Forms.NumericUpDown( );
			this.messageDelayLabel = new System.Windows.Forms.Label( );
			this.browseTemplateButton = new System.Windows.Forms.Button( );
			this.userTemplateTextBox = new System.Windows.Forms.TextBox( );
			this.printerTemplateRadioButton = new System.Windows.Forms.RadioButton( );
			this.userTemplateRadioButton = new System.Windows.Forms.RadioButton( );
			this.createTemplateRadioButton = new System.Windows.Forms.RadioButton( );
			this.verticalSpaceLabel = new System.Windows.Forms.Label( );
			this.verticalSpaceNumericUpDown = new System.Windows.Forms.NumericUpDown( );
			this.retrieveVerticalSpaceButton = new System.Windows.Forms.Button( );
			this.retrieveConfigButton = new System.Windows.Forms.Button( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.portNumericUpDown ) ).BeginInit( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.printerHeadsNumericUpDown ) ).BeginInit( );
			this.groupBox1.SuspendLayout( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.messageDelayNumericUpDown ) ).BeginInit( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.verticalSpaceNumericUpDown ) ).BeginInit( );
			this.SuspendLayout( );
			// 
			// printerOpenPrinterFolderButton
			// 
			resources.ApplyResources( this.printerOpenPrinterFolderButton, "printerOpenPrinterFolderButton" );
			this.printerOpenPrinterFolderButton.Name = "printerOpenPrinterFolderButton";
			this.printerOpenPrinterFolderButton.UseVisualStyleBackColor = true;
			this.printerOpenPrinterFolderButton.Click += new System.EventHandler( this.printerOpenPrinterFolderButton_Click );
			// 
			// portNumericUpDown
			// 
			resources.ApplyResources( this.portNumericUpDown, "portNumericUpDown" );
			this.portNumericUpDown.Maximum = new decimal( new int[] { 65535, 0, 0, 0 } );
			this.portNumericUpDown.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
			this.portNumericUpDown.Name = "portNumericUpDown";
			this.portNumericUpDown.Value = new decimal( new int[] { 4000, 0, 0, 0 } );
			// 
			// portLabel
			// 
			resources.ApplyResources( this.portLabel, "portLabel" );
			this.portLabel.Name = "portLabel";
			// 
			// printerHeadsNumericUpDown
			// 
			resources.ApplyResources( this.printerHeadsNumericUpDown, "printerHeadsNumericUpDown" );
			this.printerHeadsNumericUpDown.Maximum = new decimal( new int[] { 2, 0, 0, 0 } );
			this.printerHeadsNumericUpDown.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
			this.printerHeadsNumericUpDown.Name = "printerHeadsNumericUpDown";
			this.printerHeadsNumericUpDown.Value = new decimal( new int[] { 1, 0, 0, 0 } );
			// 
			// printerHeadsLabel
			// 
			resources.ApplyResources( this.printerHeadsLabel, "printerHeadsLabel" );
			this.printerHeadsLabel.Name = "printerHeadsLabel";
			// 
			// printerNameTextBox
			// 
			resources.ApplyResources( this.printerNameTextBox, "printerNameTextBox" );
			this.printerNameTextBox.Name = "printerNameTextBox";
			this.printerNameTextBox.ReadOnly = true;
			// 
			// printerNameLabel
			// 
			resources.ApplyResources( this.printerNameLabel, "printerNameLabel" );
			this.printerNameLabel.Name = "printerNameLabel";
			// 
			// printerIPAddressControl
			// 
			this.printerIPAddressControl.AllowInternalTab = false;
			this.printerIPAddressControl.AutoHeight = true;
			this.printerIPAddressControl.BackColor = System.Drawing.SystemColors.Window;
			this.printerIPAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.printerIPAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
			resources.ApplyResources( this.printerIPAddressControl, "printerIPAddressControl" );
			this.printerIPAddressControl.Name = "printerIPAddressControl";
			this.printerIPAddressControl.ReadOnly = false;
			// 
			// printerSNTextBox
			// 
			resources.ApplyResources( this.printerSNTextBox, "printerSNTextBox" );
			this.printerSNTextBox.Name = "printerSNTextBox";
			this.printerSNTextBox.ReadOnly = true;
			// 
			// printerSNLabel
			// 
			resources.ApplyResources( this.printerSNLabel, "printerSNLabel" );
			this.printerSNLabel.Name = "printerSNLabel";
			// 
			// printerIPAddressLabel
			// 
			resources.ApplyResources( this.printerIPAddressLabel, "printerIPAddressLabel" );
			this.printerIPAddressLabel.Name = "printerIPAddressLabel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.messageDelayNumericUpDown );
			this.groupBox1.Controls.Add( this.messageDelayLabel );
			this.groupBox1.Controls.Add( this.browseTemplateButton );
			this.groupBox1.Controls.Add( this.userTemplateTextBox );
			this.groupBox1.Controls.Add( this.printerTemplateRadioButton );
			this.groupBox1.Controls.Add( this.userTemplateRadioButton );
			this.groupBox1.Controls.Add( this.createTemplateRadioButton );
			resources.ApplyResources( this.groupBox1, "groupBox1" );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// messageDelayNumericUpDown
			// 
			resources.ApplyResources( this.messageDelayNumericUpDown, "messageDelayNumericUpDown" );
			this.messageDelayNumericUpDown.Maximum = new decimal( new int[] { 100000, 0, 0, 0 } );
			this.messageDelayNumericUpDown.Name = "messageDelayNumericUpDown";
			this.messageDelayNumericUpDown.Value = new decimal( new int[] { 1, 0, 0, 0 } );
			// 
			// messageDelayLabel
			// 
			resources.ApplyResources( this.messageDelayLabel, "messageDelayLabel" );
			this.messageDelayLabel.Name = "messageDelayLabel";
			// 
			// browseTemplateButton
			// 
			resources.ApplyResources( this.browseTemplateButton, "browseTemplateButton" );
			this.browseTemplateButton.Name = "browseTemplateButton";
			this.browseTemplateButton.UseVisualStyleBackColor = true;
			this.browseTemplateButton.Click += new System.EventHandler( this.browseTemplateButton_Click );
			// 
			// userTemplateTextBox
			// 
			resources.ApplyResources( this.userTemplateTextBox, "userTemplateTextBox" );
			this.userTemplateTextBox.Name = "userTemplateTextBox";
			// 
			// printerTemplateRadioButton
			// 
			resources.ApplyResources( this.printerTemplateRadioButton, "printerTemplateRadioButton" );
			this.printerTemplateRadioButton.Name = "printerTemplateRadioButton";
			this.printerTemplateRadioButton.TabStop = true;
			this.printerTemplateRadioButton.UseVisualStyleBackColor = true;
			this.printerTemplateRadioButton.CheckedChanged += new System.EventHandler( this.templateRadioButton_CheckedChanged );
			// 
			// userTemplateRadioButton
			// 
			resources.ApplyResources( this.userTemplateRadioButton, "userTemplateRadioButton" );
			this.userTemplateRadioButton.Name = "userTemplateRadioButton";
			this.userTemplateRadioButton.TabStop = true;
			this.userTemplateRadioButton.UseVisualStyleBackColor = true;
			this.userTemplateRadioButton.CheckedChanged += new System.EventHandler( this.templateRadioButton_CheckedChanged );
			// 
			// createTemplateRadioButton
			// 
			resources.ApplyResources( this.createTemplateRadioButton, "createTemplateRadioButton" );
			this.createTemplateRadioButton.Name = "createTemplateRadioButton";
			this.createTemplateRadioButton.TabStop = true;
			this.createTemplateRadioButton.UseVisualStyleBackColor = true;
			this.createTemplateRadioButton.CheckedChanged += new System.EventHandler( this.templateRadioButton_CheckedChanged );
			// 
			// verticalSpaceLabel
			// 
			resources.ApplyResources( this.verticalSpaceLabel, "verticalSpaceLabel" );
			this.verticalSpaceLabel.Name = "verticalSpaceLabel";
			// 
			// verticalSpaceNumericUpDown
			// 
			resources.ApplyResources( this.verticalSpaceNumericUpDown, "verticalSpaceNumericUpDown" );
			this.verticalSpaceNumericUpDown.Maximum = new decimal( new int[] { 20, 0, 0, 0 } );
			this.verticalSpaceNumericUpDown.Minimum = new decimal( new int[] { 20, 0, 0, -2147483648 } );
			this.verticalSpaceNumericUpDown.Name = "verticalSpaceNumericUpDown";
			// 
			// retrieveVerticalSpaceButton
			// 
			resources.ApplyResources( this.retrieveVerticalSpaceButton, "retrieveVerticalSpaceButton" );
			this.retrieveVerticalSpaceButton.Name = "retrieveVerticalSpaceButton";
			this.retrieveVerticalSpaceButton.UseVisualStyleBackColor = true;
			this.retrieveVerticalSpaceButton.Click += new System.EventHandler( this.retrieveVerticalSpaceButton_Click );
			// 
			// retrieveConfigButton
			// 
			resources.ApplyResources( this.retrieveConfigButton, "retrieveConfigButton" );
			this.retrieveConfigButton.Name = "retrieveConfigButton";
			this.retrieveConfigButton.UseVisualStyleBackColor = true;
			this.retrieveConfigButton.Click += new System.EventHandler( this.retrieveConfigButton_Click );
			// 
			// PrinterInfoChildForm
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ControlBox = false;
			this.Controls.Add( this.retrieveConfigButton );
			this.Controls.Add( this.retrieveVerticalSpaceButton );
			this.Controls.Add( this.verticalSpaceNumericUpDown );
			this.Controls.Add( this.verticalSpaceLabel );
			this.Controls.Add( this.groupBox1 );
			this.Controls.Add( this.printerOpenPrinterFolderButton );
			this.Controls.Add( this.portNumericUpDown );
			this.Controls.Add( this.portLabel );
			this.Controls.Add( this.printerHeadsNumericUpDown );
			this.Controls.Add( this.printerHeadsLabel );
			this.Controls.Add( this.printerNameTextBox );
			this.Controls.Add( this.printerNameLabel );
			this.Controls.Add( this.printerIPAddressControl );
			this.Controls.Add( this.printerSNTextBox );
			this.Controls.Add( this.printerSNLabel );
			this.Controls.Add( this.printerIPAddressLabel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterInfoChildForm";
			this.Shown += new System.EventHandler( this.PrinterInfoChildForm_Shown );
			( ( System.ComponentModel.ISupportInitialize ) ( this.portNumericUpDown ) ).EndInit( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.printerHeadsNumericUpDown ) ).EndInit( );
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.messageDelayNumericUpDown ) ).EndInit( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.verticalSpaceNumericUpDown ) ).EndInit( );
			this.ResumeLayout( false );
			this.PerformLayout( );
		}

		#endregion

		private System.Windows.Forms.Button printerOpenPrinterFolderButton;
		private System.Windows.Forms.NumericUpDown portNumericUpDown;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.NumericUpDown printerHeadsNumericUpDown;
		private System.Windows.Forms.Label printerHeadsLabel;
		private System.Windows.Forms.TextBox printerNameTextBox;
		private System.Windows.Forms.Label printerNameLabel;
		private IPAddressControlLib.IPAddressControl printerIPAddressControl;
		private System.Windows.Forms.TextBox printerSNTextBox;
		private System.Windows.Forms.Label printerSNLabel;
		private System.Windows.Forms.Label printerIPAddressLabel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button browseTemplateButton;
		private System.Windows.Forms.TextBox userTemplateTextBox;
		private System.Windows.Forms.RadioButton printerTemplateRadioButton;
		private System.Windows.Forms.RadioButton userTemplateRadioButton;
		private System.Windows.Forms.RadioButton createTemplateRadioButton;
		private System.Windows.Forms.NumericUpDown messageDelayNumericUpDown;
		private System.Windows.Forms.Label messageDelayLabel;
		private System.Windows.Forms.Label verticalSpaceLabel;
		private System.Windows.Forms.NumericUpDown verticalSpaceNumericUpDown;
		private System.Windows.Forms.Button retrieveVerticalSpaceButton;
		private System.Windows.Forms.Button retrieveConfigButton;
	}
}
