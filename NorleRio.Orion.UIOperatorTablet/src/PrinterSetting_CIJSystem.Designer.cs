namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_CIJSystem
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJSystem));
            this.modulationNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.modulationLabel = new System.Windows.Forms.Label();
            this.highVoltageLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.viscosityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.viscosityLabel = new System.Windows.Forms.Label();
            this.pressureNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pressureLabel = new System.Windows.Forms.Label();
            this.highVoltageOffRadioButton = new System.Windows.Forms.RadioButton();
            this.highVoltageOnRadioButton = new System.Windows.Forms.RadioButton();
            this.printheadHeaterOffRadioButton = new System.Windows.Forms.RadioButton();
            this.printheadHeaterOnRadioButton = new System.Windows.Forms.RadioButton();
            this.printheadHeaterLabel = new System.Windows.Forms.Label();
            this.chargingModeComboBox = new System.Windows.Forms.ComboBox();
            this.chargingModeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.modulationNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viscosityNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pressureNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // modulationNumericUpDown
            // 
            resources.ApplyResources(this.modulationNumericUpDown, "modulationNumericUpDown");
            this.modulationNumericUpDown.Name = "modulationNumericUpDown";
            this.modulationNumericUpDown.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // modulationLabel
            // 
            resources.ApplyResources(this.modulationLabel, "modulationLabel");
            this.modulationLabel.Name = "modulationLabel";
            // 
            // highVoltageLabel
            // 
            resources.ApplyResources(this.highVoltageLabel, "highVoltageLabel");
            this.highVoltageLabel.Name = "highVoltageLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cijsystem;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // viscosityNumericUpDown
            // 
            resources.ApplyResources(this.viscosityNumericUpDown, "viscosityNumericUpDown");
            this.viscosityNumericUpDown.Name = "viscosityNumericUpDown";
            this.viscosityNumericUpDown.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // viscosityLabel
            // 
            resources.ApplyResources(this.viscosityLabel, "viscosityLabel");
            this.viscosityLabel.Name = "viscosityLabel";
            // 
            // pressureNumericUpDown
            // 
            resources.ApplyResources(this.pressureNumericUpDown, "pressureNumericUpDown");
            this.pressureNumericUpDown.Maximum = new decimal(new int[] {
            450,
            0,
            0,
            0});
            this.pressureNumericUpDown.Name = "pressureNumericUpDown";
            this.pressureNumericUpDown.Value = new decimal(new int[] {
            290,
            0,
            0,
            0});
            // 
            // pressureLabel
            // 
            resources.ApplyResources(this.pressureLabel, "pressureLabel");
            this.pressureLabel.Name = "pressureLabel";
            // 
            // highVoltageOffRadioButton
            // 
            resources.ApplyResources(this.highVoltageOffRadioButton, "highVoltageOffRadioButton");
            this.highVoltageOffRadioButton.Checked = true;
            this.highVoltageOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_off_off;
            this.highVoltageOffRadioButton.Name = "highVoltageOffRadioButton";
            this.highVoltageOffRadioButton.TabStop = true;
            this.highVoltageOffRadioButton.UseVisualStyleBackColor = true;
            this.highVoltageOffRadioButton.CheckedChanged += new System.EventHandler(this.highVoltageOnOffRadioButton_CheckedChanged);
            this.highVoltageOffRadioButton.AutoCheck = false;
            this.highVoltageOffRadioButton.Click += new System.EventHandler(this.onOffPairRadioButton_Click);
            this.highVoltageOffRadioButton.CheckedChanged += new System.EventHandler(this.onOffPairRadioButton_CheckedChanged);
            // 
            // highVoltageOnRadioButton
            // 
            resources.ApplyResources(this.highVoltageOnRadioButton, "highVoltageOnRadioButton");
            this.highVoltageOnRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_on_off;
            this.highVoltageOnRadioButton.Name = "highVoltageOnRadioButton";
            this.highVoltageOnRadioButton.UseVisualStyleBackColor = true;
            this.highVoltageOnRadioButton.CheckedChanged += new System.EventHandler(this.highVoltageOnOffRadioButton_CheckedChanged);
            this.highVoltageOnRadioButton.AutoCheck = false;
            this.highVoltageOnRadioButton.Click += new System.EventHandler(this.onOffPairRadioButton_Click);
            this.highVoltageOnRadioButton.CheckedChanged += new System.EventHandler(this.onOffPairRadioButton_CheckedChanged);
            // 
            // printheadHeaterOffRadioButton
            // 
            resources.ApplyResources(this.printheadHeaterOffRadioButton, "printheadHeaterOffRadioButton");
            this.printheadHeaterOffRadioButton.Checked = true;
            this.printheadHeaterOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_off_off;
            this.printheadHeaterOffRadioButton.Name = "printheadHeaterOffRadioButton";
            this.printheadHeaterOffRadioButton.TabStop = true;
            this.printheadHeaterOffRadioButton.UseVisualStyleBackColor = true;
            this.printheadHeaterOffRadioButton.CheckedChanged += new System.EventHandler(this.printheadHeaterOnOffRadioButton_CheckedChanged);
            this.printheadHeaterOffRadioButton.AutoCheck = false;
            this.printheadHeaterOffRadioButton.Click += new System.EventHandler(this.onOffPairRadioButton_Click);
            this.printheadHeaterOffRadioButton.CheckedChanged += new System.EventHandler(this.onOffPairRadioButton_CheckedChanged);
            // 
            // printheadHeaterOnRadioButton
            // 
            resources.ApplyResources(this.printheadHeaterOnRadioButton, "printheadHeaterOnRadioButton");
            this.printheadHeaterOnRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_on_off;
            this.printheadHeaterOnRadioButton.Name = "printheadHeaterOnRadioButton";
            this.printheadHeaterOnRadioButton.UseVisualStyleBackColor = true;
            this.printheadHeaterOnRadioButton.CheckedChanged += new System.EventHandler(this.printheadHeaterOnOffRadioButton_CheckedChanged);
            this.printheadHeaterOnRadioButton.AutoCheck = false;
            this.printheadHeaterOnRadioButton.Click += new System.EventHandler(this.onOffPairRadioButton_Click);
            this.printheadHeaterOnRadioButton.CheckedChanged += new System.EventHandler(this.onOffPairRadioButton_CheckedChanged);
            // 
            // printheadHeaterLabel
            // 
            resources.ApplyResources(this.printheadHeaterLabel, "printheadHeaterLabel");
            this.printheadHeaterLabel.Name = "printheadHeaterLabel";
            // 
            // chargingModeComboBox
            // 
            this.chargingModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chargingModeComboBox.DropDownWidth = 360;
            resources.ApplyResources(this.chargingModeComboBox, "chargingModeComboBox");
            this.chargingModeComboBox.FormattingEnabled = true;
            this.chargingModeComboBox.Items.AddRange(new object[] {
            resources.GetString("chargingModeComboBox.Items"),
            resources.GetString("chargingModeComboBox.Items1")});
            this.chargingModeComboBox.Name = "chargingModeComboBox";
            // 
            // chargingModeLabel
            // 
            resources.ApplyResources(this.chargingModeLabel, "chargingModeLabel");
            this.chargingModeLabel.Name = "chargingModeLabel";
            // 
            // PrinterSetting_CIJSystem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.chargingModeComboBox);
            this.Controls.Add(this.chargingModeLabel);
            this.Controls.Add(this.printheadHeaterOffRadioButton);
            this.Controls.Add(this.printheadHeaterOnRadioButton);
            this.Controls.Add(this.printheadHeaterLabel);
            this.Controls.Add(this.highVoltageOffRadioButton);
            this.Controls.Add(this.highVoltageOnRadioButton);
            this.Controls.Add(this.viscosityNumericUpDown);
            this.Controls.Add(this.viscosityLabel);
            this.Controls.Add(this.pressureNumericUpDown);
            this.Controls.Add(this.pressureLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.highVoltageLabel);
            this.Controls.Add(this.modulationNumericUpDown);
            this.Controls.Add(this.modulationLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_CIJSystem";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJSystem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.modulationNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viscosityNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pressureNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void onOffPairRadioButton_Click(object sender, System.EventArgs e)
        {
            ((System.Windows.Forms.RadioButton)sender).Checked = true;
        }

        private void onOffPairRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton button = (System.Windows.Forms.RadioButton)sender;
            if (!button.Checked) return;
            if (button == this.highVoltageOffRadioButton) this.highVoltageOnRadioButton.Checked = false;
            else if (button == this.highVoltageOnRadioButton) this.highVoltageOffRadioButton.Checked = false;
            else if (button == this.printheadHeaterOffRadioButton) this.printheadHeaterOnRadioButton.Checked = false;
            else if (button == this.printheadHeaterOnRadioButton) this.printheadHeaterOffRadioButton.Checked = false;
        }

        private System.Windows.Forms.NumericUpDown modulationNumericUpDown;
        private System.Windows.Forms.Label modulationLabel;
        private System.Windows.Forms.Label highVoltageLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.NumericUpDown viscosityNumericUpDown;
        private System.Windows.Forms.Label viscosityLabel;
        private System.Windows.Forms.NumericUpDown pressureNumericUpDown;
        private System.Windows.Forms.Label pressureLabel;
        private System.Windows.Forms.RadioButton highVoltageOffRadioButton;
        private System.Windows.Forms.RadioButton highVoltageOnRadioButton;
        private System.Windows.Forms.RadioButton printheadHeaterOffRadioButton;
        private System.Windows.Forms.RadioButton printheadHeaterOnRadioButton;
        private System.Windows.Forms.Label printheadHeaterLabel;
        private System.Windows.Forms.ComboBox chargingModeComboBox;
        private System.Windows.Forms.Label chargingModeLabel;
    }
}
