namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_CIJTrigger
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJTrigger));
            this.printsPerTriggerNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printModeLabel = new System.Windows.Forms.Label();
            this.triggerModeLabel = new System.Windows.Forms.Label();
            this.printModeComboBox = new System.Windows.Forms.ComboBox();
            this.printsPerTriggerLabel = new System.Windows.Forms.Label();
            this.printIntervalLabel = new System.Windows.Forms.Label();
            this.printIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.delayMultiplierLabel = new System.Windows.Forms.Label();
            this.printDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printDelayLabel = new System.Windows.Forms.Label();
            this.risingEdgeRadioButton = new System.Windows.Forms.RadioButton();
            this.fallingEdgeRadioButton = new System.Windows.Forms.RadioButton();
            this.delayMultiplierComboBox = new System.Windows.Forms.ComboBox();
            this.triggerBoundTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.triggerBoundTimeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.printsPerTriggerNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printIntervalNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printDelayNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.triggerBoundTimeNumericUpDown)).BeginInit();
            this.SuspendLayout();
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
            this.printsPerTriggerNumericUpDown.ValueChanged += new System.EventHandler(this.printsPerTriggerNumericUpDown_ValueChanged);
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
            // printModeComboBox
            // 
            this.printModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.printModeComboBox, "printModeComboBox");
            this.printModeComboBox.FormattingEnabled = true;
            this.printModeComboBox.Name = "printModeComboBox";
            this.printModeComboBox.SelectedIndexChanged += new System.EventHandler(this.printModeComboBox_SelectedIndexChanged);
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
            // printIntervalNumericUpDown
            // 
            resources.ApplyResources(this.printIntervalNumericUpDown, "printIntervalNumericUpDown");
            this.printIntervalNumericUpDown.Maximum = new decimal(new int[] {
            59999,
            0,
            0,
            0});
            this.printIntervalNumericUpDown.Name = "printIntervalNumericUpDown";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cijtrigger;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // delayMultiplierLabel
            // 
            resources.ApplyResources(this.delayMultiplierLabel, "delayMultiplierLabel");
            this.delayMultiplierLabel.Name = "delayMultiplierLabel";
            // 
            // printDelayNumericUpDown
            // 
            resources.ApplyResources(this.printDelayNumericUpDown, "printDelayNumericUpDown");
            this.printDelayNumericUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.printDelayNumericUpDown.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.printDelayNumericUpDown.Name = "printDelayNumericUpDown";
            this.printDelayNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // printDelayLabel
            // 
            resources.ApplyResources(this.printDelayLabel, "printDelayLabel");
            this.printDelayLabel.Name = "printDelayLabel";
            // 
            // risingEdgeRadioButton
            // 
            resources.ApplyResources(this.risingEdgeRadioButton, "risingEdgeRadioButton");
            this.risingEdgeRadioButton.Name = "risingEdgeRadioButton";
            this.risingEdgeRadioButton.TabStop = true;
            this.risingEdgeRadioButton.UseVisualStyleBackColor = true;
            // 
            // fallingEdgeRadioButton
            // 
            resources.ApplyResources(this.fallingEdgeRadioButton, "fallingEdgeRadioButton");
            this.fallingEdgeRadioButton.Name = "fallingEdgeRadioButton";
            this.fallingEdgeRadioButton.TabStop = true;
            this.fallingEdgeRadioButton.UseVisualStyleBackColor = true;
            // 
            // delayMultiplierComboBox
            // 
            this.delayMultiplierComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.delayMultiplierComboBox, "delayMultiplierComboBox");
            this.delayMultiplierComboBox.FormattingEnabled = true;
            this.delayMultiplierComboBox.Items.AddRange(new object[] {
            resources.GetString("delayMultiplierComboBox.Items"),
            resources.GetString("delayMultiplierComboBox.Items1"),
            resources.GetString("delayMultiplierComboBox.Items2"),
            resources.GetString("delayMultiplierComboBox.Items3")});
            this.delayMultiplierComboBox.Name = "delayMultiplierComboBox";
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
            // 
            // triggerBoundTimeLabel
            // 
            resources.ApplyResources(this.triggerBoundTimeLabel, "triggerBoundTimeLabel");
            this.triggerBoundTimeLabel.Name = "triggerBoundTimeLabel";
            // 
            // PrinterSetting_CIJTrigger
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.triggerBoundTimeNumericUpDown);
            this.Controls.Add(this.triggerBoundTimeLabel);
            this.Controls.Add(this.delayMultiplierComboBox);
            this.Controls.Add(this.fallingEdgeRadioButton);
            this.Controls.Add(this.risingEdgeRadioButton);
            this.Controls.Add(this.delayMultiplierLabel);
            this.Controls.Add(this.printDelayNumericUpDown);
            this.Controls.Add(this.printDelayLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.printModeComboBox);
            this.Controls.Add(this.printIntervalNumericUpDown);
            this.Controls.Add(this.printIntervalLabel);
            this.Controls.Add(this.printsPerTriggerNumericUpDown);
            this.Controls.Add(this.printsPerTriggerLabel);
            this.Controls.Add(this.triggerModeLabel);
            this.Controls.Add(this.printModeLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_CIJTrigger";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJTrigger_Load);
            ((System.ComponentModel.ISupportInitialize)(this.printsPerTriggerNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printIntervalNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printDelayNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.triggerBoundTimeNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
