namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_Encoder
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Encoder));
            this.lineSpeedLabel = new System.Windows.Forms.Label();
            this.lineSpeedPictureBox = new System.Windows.Forms.PictureBox();
            this.lineSpeedNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.encoderLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.encoderOnRadioButton = new System.Windows.Forms.RadioButton();
            this.encoderOffRadioButton = new System.Windows.Forms.RadioButton();
            this.lineSpeedPanel = new System.Windows.Forms.Panel();
            this.encoderTimeoutPanel = new System.Windows.Forms.Panel();
            this.encoderDirectionCWRadioButton = new System.Windows.Forms.RadioButton();
            this.encoderDirectionOffRadioButton = new System.Windows.Forms.RadioButton();
            this.encoderDirectionCCWRadioButton = new System.Windows.Forms.RadioButton();
            this.encoderDirectionLabel = new System.Windows.Forms.Label();
            this.encoderSpeedRefreshLabel = new System.Windows.Forms.Label();
            this.encoderSpeedUnitLabel = new System.Windows.Forms.Label();
            this.encoderSpeedValueLabel = new System.Windows.Forms.Label();
            this.encoderSpeedLabel = new System.Windows.Forms.Label();
            this.encoderTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.encoderTimeoutLabel = new System.Windows.Forms.Label();
            this.encoderDividerPanel = new System.Windows.Forms.Panel();
            this.resetButton = new System.Windows.Forms.Button();
            this.dpiLabel = new System.Windows.Forms.Label();
            this.encoderDividerNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.encoderDividerLabel = new System.Windows.Forms.Label();
            this.encoderDividerPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.lineSpeedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSpeedNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.lineSpeedPanel.SuspendLayout();
            this.encoderTimeoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.encoderTimeoutNumericUpDown)).BeginInit();
            this.encoderDividerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lineSpeedLabel
            // 
            resources.ApplyResources(this.lineSpeedLabel, "lineSpeedLabel");
            this.lineSpeedLabel.Name = "lineSpeedLabel";
            // 
            // lineSpeedPictureBox
            // 
            this.lineSpeedPictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_speed;
            resources.ApplyResources(this.lineSpeedPictureBox, "lineSpeedPictureBox");
            this.lineSpeedPictureBox.Name = "lineSpeedPictureBox";
            this.lineSpeedPictureBox.TabStop = false;
            // 
            // lineSpeedNumericUpDown
            // 
            resources.ApplyResources(this.lineSpeedNumericUpDown, "lineSpeedNumericUpDown");
            this.lineSpeedNumericUpDown.Maximum = new decimal(new int[] {
            135,
            0,
            0,
            0});
            this.lineSpeedNumericUpDown.Name = "lineSpeedNumericUpDown";
            this.lineSpeedNumericUpDown.ValueChanged += new System.EventHandler(this.lineSpeedNumericUpDown_ValueChanged);
            this.lineSpeedNumericUpDown.Click += new System.EventHandler(this.lineSpeedNumericUpDown_Click);
            this.lineSpeedNumericUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lineSpeedNumericUpDown_KeyDown);
            this.lineSpeedNumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lineSpeedNumericUpDown_KeyPress);
            // 
            // encoderLabel
            // 
            resources.ApplyResources(this.encoderLabel, "encoderLabel");
            this.encoderLabel.Name = "encoderLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_encoder;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // encoderOnRadioButton
            // 
            resources.ApplyResources(this.encoderOnRadioButton, "encoderOnRadioButton");
            this.encoderOnRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_on_off;
            this.encoderOnRadioButton.Name = "encoderOnRadioButton";
            this.encoderOnRadioButton.UseVisualStyleBackColor = true;
            this.encoderOnRadioButton.CheckedChanged += new System.EventHandler(this.encoderOnOffRadioButton_CheckedChanged);
            // 
            // encoderOffRadioButton
            // 
            resources.ApplyResources(this.encoderOffRadioButton, "encoderOffRadioButton");
            this.encoderOffRadioButton.Checked = true;
            this.encoderOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_off_off;
            this.encoderOffRadioButton.Name = "encoderOffRadioButton";
            this.encoderOffRadioButton.TabStop = true;
            this.encoderOffRadioButton.UseVisualStyleBackColor = true;
            this.encoderOffRadioButton.CheckedChanged += new System.EventHandler(this.encoderOnOffRadioButton_CheckedChanged);
            // 
            // lineSpeedPanel
            // 
            this.lineSpeedPanel.Controls.Add(this.lineSpeedNumericUpDown);
            this.lineSpeedPanel.Controls.Add(this.lineSpeedLabel);
            this.lineSpeedPanel.Controls.Add(this.lineSpeedPictureBox);
            resources.ApplyResources(this.lineSpeedPanel, "lineSpeedPanel");
            this.lineSpeedPanel.Name = "lineSpeedPanel";
            // 
            // encoderTimeoutPanel
            // 
            this.encoderTimeoutPanel.Controls.Add(this.encoderDirectionCWRadioButton);
            this.encoderTimeoutPanel.Controls.Add(this.encoderDirectionOffRadioButton);
            this.encoderTimeoutPanel.Controls.Add(this.encoderDirectionCCWRadioButton);
            this.encoderTimeoutPanel.Controls.Add(this.encoderDirectionLabel);
            this.encoderTimeoutPanel.Controls.Add(this.encoderSpeedRefreshLabel);
            this.encoderTimeoutPanel.Controls.Add(this.encoderSpeedUnitLabel);
            this.encoderTimeoutPanel.Controls.Add(this.encoderSpeedValueLabel);
            this.encoderTimeoutPanel.Controls.Add(this.encoderSpeedLabel);
            this.encoderTimeoutPanel.Controls.Add(this.encoderTimeoutNumericUpDown);
            this.encoderTimeoutPanel.Controls.Add(this.encoderTimeoutLabel);
            resources.ApplyResources(this.encoderTimeoutPanel, "encoderTimeoutPanel");
            this.encoderTimeoutPanel.Name = "encoderTimeoutPanel";
            // 
            // encoderDirectionCWRadioButton
            // 
            resources.ApplyResources(this.encoderDirectionCWRadioButton, "encoderDirectionCWRadioButton");
            this.encoderDirectionCWRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_encdir_cw_off;
            this.encoderDirectionCWRadioButton.Name = "encoderDirectionCWRadioButton";
            this.encoderDirectionCWRadioButton.UseVisualStyleBackColor = true;
            this.encoderDirectionCWRadioButton.CheckedChanged += new System.EventHandler(this.encoderDirectionRadioButton_CheckedChanged);
            // 
            // encoderDirectionOffRadioButton
            // 
            resources.ApplyResources(this.encoderDirectionOffRadioButton, "encoderDirectionOffRadioButton");
            this.encoderDirectionOffRadioButton.Checked = true;
            this.encoderDirectionOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_encdir_off_off;
            this.encoderDirectionOffRadioButton.Name = "encoderDirectionOffRadioButton";
            this.encoderDirectionOffRadioButton.TabStop = true;
            this.encoderDirectionOffRadioButton.UseVisualStyleBackColor = true;
            this.encoderDirectionOffRadioButton.CheckedChanged += new System.EventHandler(this.encoderDirectionRadioButton_CheckedChanged);
            // 
            // encoderDirectionCCWRadioButton
            // 
            resources.ApplyResources(this.encoderDirectionCCWRadioButton, "encoderDirectionCCWRadioButton");
            this.encoderDirectionCCWRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_encdir_ccw_off;
            this.encoderDirectionCCWRadioButton.Name = "encoderDirectionCCWRadioButton";
            this.encoderDirectionCCWRadioButton.UseVisualStyleBackColor = true;
            this.encoderDirectionCCWRadioButton.CheckedChanged += new System.EventHandler(this.encoderDirectionRadioButton_CheckedChanged);
            // 
            // encoderDirectionLabel
            // 
            resources.ApplyResources(this.encoderDirectionLabel, "encoderDirectionLabel");
            this.encoderDirectionLabel.Name = "encoderDirectionLabel";
            // 
            // encoderSpeedRefreshLabel
            // 
            resources.ApplyResources(this.encoderSpeedRefreshLabel, "encoderSpeedRefreshLabel");
            this.encoderSpeedRefreshLabel.Name = "encoderSpeedRefreshLabel";
            this.encoderSpeedRefreshLabel.Click += new System.EventHandler(this.encoderSpeedValueLabel_Click);
            // 
            // encoderSpeedUnitLabel
            // 
            resources.ApplyResources(this.encoderSpeedUnitLabel, "encoderSpeedUnitLabel");
            this.encoderSpeedUnitLabel.Name = "encoderSpeedUnitLabel";
            this.encoderSpeedUnitLabel.Click += new System.EventHandler(this.encoderSpeedValueLabel_Click);
            // 
            // encoderSpeedValueLabel
            // 
            resources.ApplyResources(this.encoderSpeedValueLabel, "encoderSpeedValueLabel");
            this.encoderSpeedValueLabel.Name = "encoderSpeedValueLabel";
            this.encoderSpeedValueLabel.Click += new System.EventHandler(this.encoderSpeedValueLabel_Click);
            // 
            // encoderSpeedLabel
            // 
            resources.ApplyResources(this.encoderSpeedLabel, "encoderSpeedLabel");
            this.encoderSpeedLabel.Name = "encoderSpeedLabel";
            this.encoderSpeedLabel.Click += new System.EventHandler(this.encoderSpeedValueLabel_Click);
            // 
            // encoderTimeoutNumericUpDown
            // 
            resources.ApplyResources(this.encoderTimeoutNumericUpDown, "encoderTimeoutNumericUpDown");
            this.encoderTimeoutNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.encoderTimeoutNumericUpDown.Name = "encoderTimeoutNumericUpDown";
            // 
            // encoderTimeoutLabel
            // 
            resources.ApplyResources(this.encoderTimeoutLabel, "encoderTimeoutLabel");
            this.encoderTimeoutLabel.Name = "encoderTimeoutLabel";
            // 
            // encoderDividerPanel
            // 
            this.encoderDividerPanel.Controls.Add(this.resetButton);
            this.encoderDividerPanel.Controls.Add(this.dpiLabel);
            this.encoderDividerPanel.Controls.Add(this.encoderDividerNumericUpDown);
            this.encoderDividerPanel.Controls.Add(this.encoderDividerLabel);
            this.encoderDividerPanel.Controls.Add(this.encoderDividerPictureBox);
            resources.ApplyResources(this.encoderDividerPanel, "encoderDividerPanel");
            this.encoderDividerPanel.Name = "encoderDividerPanel";
            // 
            // resetButton
            // 
            this.resetButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // dpiLabel
            // 
            resources.ApplyResources(this.dpiLabel, "dpiLabel");
            this.dpiLabel.Name = "dpiLabel";
            // 
            // encoderDividerNumericUpDown
            // 
            resources.ApplyResources(this.encoderDividerNumericUpDown, "encoderDividerNumericUpDown");
            this.encoderDividerNumericUpDown.Maximum = new decimal(new int[] {
            135,
            0,
            0,
            0});
            this.encoderDividerNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.encoderDividerNumericUpDown.Name = "encoderDividerNumericUpDown";
            this.encoderDividerNumericUpDown.ValueChanged += new System.EventHandler(this.encoderDividerNumericUpDown_ValueChanged);
            // 
            // encoderDividerLabel
            // 
            resources.ApplyResources(this.encoderDividerLabel, "encoderDividerLabel");
            this.encoderDividerLabel.Name = "encoderDividerLabel";
            // 
            // encoderDividerPictureBox
            // 
            this.encoderDividerPictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_divider;
            resources.ApplyResources(this.encoderDividerPictureBox, "encoderDividerPictureBox");
            this.encoderDividerPictureBox.Name = "encoderDividerPictureBox";
            this.encoderDividerPictureBox.TabStop = false;
            // 
            // PrinterSetting_Encoder
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.encoderDividerPanel);
            this.Controls.Add(this.encoderTimeoutPanel);
            this.Controls.Add(this.lineSpeedPanel);
            this.Controls.Add(this.encoderOffRadioButton);
            this.Controls.Add(this.encoderOnRadioButton);
            this.Controls.Add(this.titlePictureBox);
            this.Controls.Add(this.encoderLabel);
            this.Name = "PrinterSetting_Encoder";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.PrinterSetting_Encoder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lineSpeedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSpeedNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.lineSpeedPanel.ResumeLayout(false);
            this.lineSpeedPanel.PerformLayout();
            this.encoderTimeoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.encoderTimeoutNumericUpDown)).EndInit();
            this.encoderDividerPanel.ResumeLayout(false);
            this.encoderDividerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lineSpeedLabel;
        private System.Windows.Forms.PictureBox lineSpeedPictureBox;
        private System.Windows.Forms.NumericUpDown lineSpeedNumericUpDown;
        private System.Windows.Forms.Label encoderLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.RadioButton encoderOnRadioButton;
        private System.Windows.Forms.RadioButton encoderOffRadioButton;
        private System.Windows.Forms.Panel lineSpeedPanel;
        private System.Windows.Forms.Panel encoderTimeoutPanel;
        private System.Windows.Forms.NumericUpDown encoderTimeoutNumericUpDown;
        private System.Windows.Forms.Label encoderTimeoutLabel;
        private System.Windows.Forms.Panel encoderDividerPanel;
        private System.Windows.Forms.NumericUpDown encoderDividerNumericUpDown;
        private System.Windows.Forms.Label encoderDividerLabel;
        private System.Windows.Forms.PictureBox encoderDividerPictureBox;
        private System.Windows.Forms.Label dpiLabel;
        private System.Windows.Forms.Label encoderSpeedLabel;
        private System.Windows.Forms.Label encoderSpeedUnitLabel;
        private System.Windows.Forms.Label encoderSpeedValueLabel;
        private System.Windows.Forms.Label encoderSpeedRefreshLabel;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Label encoderDirectionLabel;
        private System.Windows.Forms.RadioButton encoderDirectionCWRadioButton;
        private System.Windows.Forms.RadioButton encoderDirectionOffRadioButton;
        private System.Windows.Forms.RadioButton encoderDirectionCCWRadioButton;
    }
}
