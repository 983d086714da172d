namespace NorleRio.Orion.UI
{
	partial class PrinterConfiguratorCIJChildForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterConfiguratorCIJChildForm));
			this.directionGroupBox = new System.Windows.Forms.GroupBox();
			this.printDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.externalControlCheckBox = new System.Windows.Forms.CheckBox();
			this.reversePrintCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.revPrintDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.printDirectionLabel = new System.Windows.Forms.Label();
			this.reversePrintDirectionLabel = new System.Windows.Forms.Label();
			this.reversePrintCountLabel = new System.Windows.Forms.Label();
			this.printerGroupBox = new System.Windows.Forms.GroupBox();
			this.encoderDividerNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.meterFactorNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.printSpeedNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.delayMultiplierComboBox = new System.Windows.Forms.ComboBox();
			this.fallingEdgeRadioButton = new System.Windows.Forms.RadioButton();
			this.risingEdgeRadioButton = new System.Windows.Forms.RadioButton();
			this.printsPerTriggerNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.printDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.printIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.printTriggerModeComboBox = new System.Windows.Forms.ComboBox();
			this.printModeLabel = new System.Windows.Forms.Label();
			this.triggerModeLabel = new System.Windows.Forms.Label();
			this.printDelayLabel = new System.Windows.Forms.Label();
			this.printsPerTriggerLabel = new System.Windows.Forms.Label();
			this.printIntervalLabel = new System.Windows.Forms.Label();
			this.meterFactorLabel = new System.Windows.Forms.Label();
			this.encoderDividerLabel = new System.Windows.Forms.Label();
			this.printSpeedLabel = new System.Windows.Forms.Label();
			this.charHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.charHeightLabel = new System.Windows.Forms.Label();
			this.charWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.charWidthLabel = new System.Windows.Forms.Label();
			this.boldHeightGroupBox = new System.Windows.Forms.GroupBox();
			this.triggerBoundTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.triggerBoundTimeLabel = new System.Windows.Forms.Label();
			this.directionGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reversePrintCountNumericUpDown)).BeginInit();
			this.printerGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.meterFactorNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printSpeedNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printsPerTriggerNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printDelayNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printIntervalNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.charHeightNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.charWidthNumericUpDown)).BeginInit();
			this.boldHeightGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.triggerBoundTimeNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// directionGroupBox
			// 
			this.directionGroupBox.Controls.Add(this.printDirectionComboBox);
			this.directionGroupBox.Controls.Add(this.externalControlCheckBox);
			this.directionGroupBox.Controls.Add(this.reversePrintCountNumericUpDown);
			this.directionGroupBox.Controls.Add(this.revPrintDirectionComboBox);
			this.directionGroupBox.Controls.Add(this.printDirectionLabel);
			this.directionGroupBox.Controls.Add(this.reversePrintDirectionLabel);
			this.directionGroupBox.Controls.Add(this.reversePrintCountLabel);
			resources.ApplyResources(this.directionGroupBox, "directionGroupBox");
			this.directionGroupBox.Name = "directionGroupBox";
			this.directionGroupBox.TabStop = false;
			// 
			// printDirectionComboBox
			// 
			this.printDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printDirectionComboBox.FormattingEnabled = true;
			this.printDirectionComboBox.Items.AddRange(new object[] {
									resources.GetString("printDirectionComboBox.Items"),
									resources.GetString("printDirectionComboBox.Items1"),
									resources.GetString("printDirectionComboBox.Items2"),
									resources.GetString("printDirectionComboBox.Items3")});
			resources.ApplyResources(this.printDirectionComboBox, "printDirectionComboBox");
			this.printDirectionComboBox.Name = "printDirectionComboBox";
			this.printDirectionComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// externalControlCheckBox
			// 
			resources.ApplyResources(this.externalControlCheckBox, "externalControlCheckBox");
			this.externalControlCheckBox.Name = "externalControlCheckBox";
			this.externalControlCheckBox.UseVisualStyleBackColor = true;
			this.externalControlCheckBox.CheckedChanged += new System.EventHandler(this.externalControlCheckBox_CheckedChanged);
			// 
			// reversePrintCountNumericUpDown
			// 
			resources.ApplyResources(this.reversePrintCountNumericUpDown, "reversePrintCountNumericUpDown");
			this.reversePrintCountNumericUpDown.Name = "reversePrintCountNumericUpDown";
			this.reversePrintCountNumericUpDown.Value = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.reversePrintCountNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// revPrintDirectionComboBox
			// 
			this.revPrintDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.revPrintDirectionComboBox.FormattingEnabled = true;
			this.revPrintDirectionComboBox.Items.AddRange(new object[] {
									resources.GetString("revPrintDirectionComboBox.Items"),
									resources.GetString("revPrintDirectionComboBox.Items1"),
									resources.GetString("revPrintDirectionComboBox.Items2"),
									resources.GetString("revPrintDirectionComboBox.Items3"),
									resources.GetString("revPrintDirectionComboBox.Items4")});
			resources.ApplyResources(this.revPrintDirectionComboBox, "revPrintDirectionComboBox");
			this.revPrintDirectionComboBox.Name = "revPrintDirectionComboBox";
			this.revPrintDirectionComboBox.SelectedIndexChanged += new System.EventHandler(this.revPrintDirectionComboBox_SelectedIndexChanged);
			// 
			// printDirectionLabel
			// 
			resources.ApplyResources(this.printDirectionLabel, "printDirectionLabel");
			this.printDirectionLabel.Name = "printDirectionLabel";
			// 
			// reversePrintDirectionLabel
			// 
			resources.ApplyResources(this.reversePrintDirectionLabel, "reversePrintDirectionLabel");
			this.reversePrintDirectionLabel.Name = "reversePrintDirectionLabel";
			// 
			// reversePrintCountLabel
			// 
			resources.ApplyResources(this.reversePrintCountLabel, "reversePrintCountLabel");
			this.reversePrintCountLabel.Name = "reversePrintCountLabel";
			// 
			// printerGroupBox
			// 
			this.printerGroupBox.Controls.Add(this.triggerBoundTimeNumericUpDown);
			this.printerGroupBox.Controls.Add(this.triggerBoundTimeLabel);
			this.printerGroupBox.Controls.Add(this.encoderDividerNumericUpDown);
			this.printerGroupBox.Controls.Add(this.meterFactorNumericUpDown);
			this.printerGroupBox.Controls.Add(this.printSpeedNumericUpDown);
			this.printerGroupBox.Controls.Add(this.delayMultiplierComboBox);
			this.printerGroupBox.Controls.Add(this.fallingEdgeRadioButton);
			this.printerGroupBox.Controls.Add(this.risingEdgeRadioButton);
			this.printerGroupBox.Controls.Add(this.printsPerTriggerNumericUpDown);
			this.printerGroupBox.Controls.Add(this.printDelayNumericUpDown);
			this.printerGroupBox.Controls.Add(this.printIntervalNumericUpDown);
			this.printerGroupBox.Controls.Add(this.printTriggerModeComboBox);
			this.printerGroupBox.Controls.Add(this.printModeLabel);
			this.printerGroupBox.Controls.Add(this.triggerModeLabel);
			this.printerGroupBox.Controls.Add(this.printDelayLabel);
			this.printerGroupBox.Controls.Add(this.printsPerTriggerLabel);
			this.printerGroupBox.Controls.Add(this.printIntervalLabel);
			this.printerGroupBox.Controls.Add(this.meterFactorLabel);
			this.printerGroupBox.Controls.Add(this.encoderDividerLabel);
			this.printerGroupBox.Controls.Add(this.printSpeedLabel);
			resources.ApplyResources(this.printerGroupBox, "printerGroupBox");
			this.printerGroupBox.Name = "printerGroupBox";
			this.printerGroupBox.TabStop = false;
			// 
			// encoderDividerNumericUpDown
			// 
			resources.ApplyResources(this.encoderDividerNumericUpDown, "encoderDividerNumericUpDown");
			this.encoderDividerNumericUpDown.Maximum = new decimal(new int[] {
									16,
									0,
									0,
									0});
			this.encoderDividerNumericUpDown.Name = "encoderDividerNumericUpDown";
			this.encoderDividerNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// meterFactorNumericUpDown
			// 
			resources.ApplyResources(this.meterFactorNumericUpDown, "meterFactorNumericUpDown");
			this.meterFactorNumericUpDown.Maximum = new decimal(new int[] {
									60000,
									0,
									0,
									0});
			this.meterFactorNumericUpDown.Name = "meterFactorNumericUpDown";
			this.meterFactorNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// printSpeedNumericUpDown
			// 
			resources.ApplyResources(this.printSpeedNumericUpDown, "printSpeedNumericUpDown");
			this.printSpeedNumericUpDown.Maximum = new decimal(new int[] {
									1000,
									0,
									0,
									0});
			this.printSpeedNumericUpDown.Name = "printSpeedNumericUpDown";
			this.printSpeedNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// delayMultiplierComboBox
			// 
			this.delayMultiplierComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.delayMultiplierComboBox.FormattingEnabled = true;
			this.delayMultiplierComboBox.Items.AddRange(new object[] {
									resources.GetString("delayMultiplierComboBox.Items"),
									resources.GetString("delayMultiplierComboBox.Items1"),
									resources.GetString("delayMultiplierComboBox.Items2"),
									resources.GetString("delayMultiplierComboBox.Items3")});
			resources.ApplyResources(this.delayMultiplierComboBox, "delayMultiplierComboBox");
			this.delayMultiplierComboBox.Name = "delayMultiplierComboBox";
			this.delayMultiplierComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// fallingEdgeRadioButton
			// 
			resources.ApplyResources(this.fallingEdgeRadioButton, "fallingEdgeRadioButton");
			this.fallingEdgeRadioButton.Name = "fallingEdgeRadioButton";
			this.fallingEdgeRadioButton.TabStop = true;
			this.fallingEdgeRadioButton.UseVisualStyleBackColor = true;
			this.fallingEdgeRadioButton.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// risingEdgeRadioButton
			// 
			resources.ApplyResources(this.risingEdgeRadioButton, "risingEdgeRadioButton");
			this.risingEdgeRadioButton.Name = "risingEdgeRadioButton";
			this.risingEdgeRadioButton.TabStop = true;
			this.risingEdgeRadioButton.UseVisualStyleBackColor = true;
			this.risingEdgeRadioButton.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// printsPerTriggerNumericUpDown
			// 
			resources.ApplyResources(this.printsPerTriggerNumericUpDown, "printsPerTriggerNumericUpDown");
			this.printsPerTriggerNumericUpDown.Maximum = new decimal(new int[] {
									255,
									0,
									0,
									0});
			this.printsPerTriggerNumericUpDown.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.printsPerTriggerNumericUpDown.Name = "printsPerTriggerNumericUpDown";
			this.printsPerTriggerNumericUpDown.Value = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.printsPerTriggerNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
			// 
			// printDelayNumericUpDown
			// 
			resources.ApplyResources(this.printDelayNumericUpDown, "printDelayNumericUpDown");
			this.printDelayNumericUpDown.Maximum = new decimal(new int[] {
									5000,
									0,
									0,
									0});
			this.printDelayNumericUpDown.Name = "printDelayNumericUpDown";
			this.printDelayNumericUpDown.Value = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.printDelayNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// printIntervalNumericUpDown
			// 
			resources.ApplyResources(this.printIntervalNumericUpDown, "printIntervalNumericUpDown");
			this.printIntervalNumericUpDown.Maximum = new decimal(new int[] {
									59999,
									0,
									0,
									0});
			this.printIntervalNumericUpDown.Name = "printIntervalNumericUpDown";
			this.printIntervalNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// printTriggerModeComboBox
			// 
			this.printTriggerModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printTriggerModeComboBox.FormattingEnabled = true;
			this.printTriggerModeComboBox.Items.AddRange(new object[] {
									resources.GetString("printTriggerModeComboBox.Items"),
									resources.GetString("printTriggerModeComboBox.Items1"),
									resources.GetString("printTriggerModeComboBox.Items2"),
									resources.GetString("printTriggerModeComboBox.Items3"),
									resources.GetString("printTriggerModeComboBox.Items4")});
			resources.ApplyResources(this.printTriggerModeComboBox, "printTriggerModeComboBox");
			this.printTriggerModeComboBox.Name = "printTriggerModeComboBox";
			this.printTriggerModeComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
			// 
			// printModeLabel
			// 
			resources.ApplyResources(this.printModeLabel, "printModeLabel");
			this.printModeLabel.Name = "printModeLabel";
			// 
			// triggerModeLabel
			// 
			resources.ApplyResources(this.triggerModeLabel, "triggerModeLabel");
			this.triggerModeLabel.Name = "triggerModeLabel";
			// 
			// printDelayLabel
			// 
			resources.ApplyResources(this.printDelayLabel, "printDelayLabel");
			this.printDelayLabel.Name = "printDelayLabel";
			// 
			// printsPerTriggerLabel
			// 
			resources.ApplyResources(this.printsPerTriggerLabel, "printsPerTriggerLabel");
			this.printsPerTriggerLabel.Name = "printsPerTriggerLabel";
			// 
			// printIntervalLabel
			// 
			resources.ApplyResources(this.printIntervalLabel, "printIntervalLabel");
			this.printIntervalLabel.Name = "printIntervalLabel";
			// 
			// meterFactorLabel
			// 
			resources.ApplyResources(this.meterFactorLabel, "meterFactorLabel");
			this.meterFactorLabel.Name = "meterFactorLabel";
			// 
			// encoderDividerLabel
			// 
			resources.ApplyResources(this.encoderDividerLabel, "encoderDividerLabel");
			this.encoderDividerLabel.Name = "encoderDividerLabel";
			// 
			// printSpeedLabel
			// 
			resources.ApplyResources(this.printSpeedLabel, "printSpeedLabel");
			this.printSpeedLabel.Name = "printSpeedLabel";
			// 
			// charHeightNumericUpDown
			// 
			resources.ApplyResources(this.charHeightNumericUpDown, "charHeightNumericUpDown");
			this.charHeightNumericUpDown.Name = "charHeightNumericUpDown";
			this.charHeightNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// charHeightLabel
			// 
			resources.ApplyResources(this.charHeightLabel, "charHeightLabel");
			this.charHeightLabel.Name = "charHeightLabel";
			// 
			// charWidthNumericUpDown
			// 
			resources.ApplyResources(this.charWidthNumericUpDown, "charWidthNumericUpDown");
			this.charWidthNumericUpDown.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.charWidthNumericUpDown.Name = "charWidthNumericUpDown";
			this.charWidthNumericUpDown.Value = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.charWidthNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// charWidthLabel
			// 
			resources.ApplyResources(this.charWidthLabel, "charWidthLabel");
			this.charWidthLabel.Name = "charWidthLabel";
			// 
			// boldHeightGroupBox
			// 
			this.boldHeightGroupBox.Controls.Add(this.charHeightNumericUpDown);
			this.boldHeightGroupBox.Controls.Add(this.charWidthNumericUpDown);
			this.boldHeightGroupBox.Controls.Add(this.charWidthLabel);
			this.boldHeightGroupBox.Controls.Add(this.charHeightLabel);
			resources.ApplyResources(this.boldHeightGroupBox, "boldHeightGroupBox");
			this.boldHeightGroupBox.Name = "boldHeightGroupBox";
			this.boldHeightGroupBox.TabStop = false;
			// 
			// triggerBoundTimeNumericUpDown
			// 
			resources.ApplyResources(this.triggerBoundTimeNumericUpDown, "triggerBoundTimeNumericUpDown");
			this.triggerBoundTimeNumericUpDown.Maximum = new decimal(new int[] {
									30000,
									0,
									0,
									0});
			this.triggerBoundTimeNumericUpDown.Name = "triggerBoundTimeNumericUpDown";
			this.triggerBoundTimeNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
			// 
			// triggerBoundTimeLabel
			// 
			resources.ApplyResources(this.triggerBoundTimeLabel, "triggerBoundTimeLabel");
			this.triggerBoundTimeLabel.Name = "triggerBoundTimeLabel";
			// 
			// PrinterConfiguratorCIJChildForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.boldHeightGroupBox);
			this.Controls.Add(this.printerGroupBox);
			this.Controls.Add(this.directionGroupBox);
			this.Name = "PrinterConfiguratorCIJChildForm";
			this.ShowInTaskbar = false;
			this.directionGroupBox.ResumeLayout(false);
			this.directionGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.reversePrintCountNumericUpDown)).EndInit();
			this.printerGroupBox.ResumeLayout(false);
			this.printerGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.meterFactorNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printSpeedNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printsPerTriggerNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printDelayNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printIntervalNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.charHeightNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.charWidthNumericUpDown)).EndInit();
			this.boldHeightGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.triggerBoundTimeNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.GroupBox directionGroupBox;
		private System.Windows.Forms.GroupBox printerGroupBox;
		private System.Windows.Forms.ComboBox delayMultiplierComboBox;
		private System.Windows.Forms.Label printModeLabel;
		private System.Windows.Forms.RadioButton fallingEdgeRadioButton;
		private System.Windows.Forms.Label triggerModeLabel;
		private System.Windows.Forms.RadioButton risingEdgeRadioButton;
		private System.Windows.Forms.Label printsPerTriggerLabel;
		private System.Windows.Forms.NumericUpDown printsPerTriggerNumericUpDown;
		private System.Windows.Forms.NumericUpDown printDelayNumericUpDown;
		private System.Windows.Forms.Label printIntervalLabel;
		private System.Windows.Forms.Label printDelayLabel;
		private System.Windows.Forms.NumericUpDown printIntervalNumericUpDown;
		private System.Windows.Forms.ComboBox printTriggerModeComboBox;
		private System.Windows.Forms.NumericUpDown encoderDividerNumericUpDown;
		private System.Windows.Forms.Label encoderDividerLabel;
		private System.Windows.Forms.NumericUpDown meterFactorNumericUpDown;
		private System.Windows.Forms.Label meterFactorLabel;
		private System.Windows.Forms.NumericUpDown printSpeedNumericUpDown;
		private System.Windows.Forms.Label printSpeedLabel;
		private System.Windows.Forms.CheckBox externalControlCheckBox;
		private System.Windows.Forms.ComboBox revPrintDirectionComboBox;
		private System.Windows.Forms.NumericUpDown reversePrintCountNumericUpDown;
		private System.Windows.Forms.Label reversePrintCountLabel;
		private System.Windows.Forms.ComboBox printDirectionComboBox;
		private System.Windows.Forms.Label reversePrintDirectionLabel;
		private System.Windows.Forms.Label printDirectionLabel;
		private System.Windows.Forms.NumericUpDown charHeightNumericUpDown;
		private System.Windows.Forms.Label charHeightLabel;
		private System.Windows.Forms.NumericUpDown charWidthNumericUpDown;
		private System.Windows.Forms.Label charWidthLabel;
		private System.Windows.Forms.GroupBox boldHeightGroupBox;
		private System.Windows.Forms.NumericUpDown triggerBoundTimeNumericUpDown;
		private System.Windows.Forms.Label triggerBoundTimeLabel;
	}
}
