namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_Datetime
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Datetime));
            this.dateDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.timeDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dateLabel = new System.Windows.Forms.Label();
            this.datePictureBox = new System.Windows.Forms.PictureBox();
            this.timeLabel = new System.Windows.Forms.Label();
            this.timePictureBox = new System.Windows.Forms.PictureBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.formatLabel = new System.Windows.Forms.Label();
            this.formatComboBox = new System.Windows.Forms.ComboBox();
            this.resetDateButton = new System.Windows.Forms.Button();
            this.resetTimeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.datePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // dateDateTimePicker
            // 
            resources.ApplyResources(this.dateDateTimePicker, "dateDateTimePicker");
            this.dateDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateDateTimePicker.Name = "dateDateTimePicker";
            this.dateDateTimePicker.ShowUpDown = true;
            // 
            // timeDateTimePicker
            // 
            resources.ApplyResources(this.timeDateTimePicker, "timeDateTimePicker");
            this.timeDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeDateTimePicker.Name = "timeDateTimePicker";
            this.timeDateTimePicker.ShowUpDown = true;
            this.timeDateTimePicker.ValueChanged += new System.EventHandler(this.timeDateTimePicker_ValueChanged);
            // 
            // dateLabel
            // 
            resources.ApplyResources(this.dateLabel, "dateLabel");
            this.dateLabel.Name = "dateLabel";
            // 
            // datePictureBox
            // 
            this.datePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_date;
            resources.ApplyResources(this.datePictureBox, "datePictureBox");
            this.datePictureBox.Name = "datePictureBox";
            this.datePictureBox.TabStop = false;
            // 
            // timeLabel
            // 
            resources.ApplyResources(this.timeLabel, "timeLabel");
            this.timeLabel.Name = "timeLabel";
            // 
            // timePictureBox
            // 
            this.timePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_time;
            resources.ApplyResources(this.timePictureBox, "timePictureBox");
            this.timePictureBox.Name = "timePictureBox";
            this.timePictureBox.TabStop = false;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // formatLabel
            // 
            resources.ApplyResources(this.formatLabel, "formatLabel");
            this.formatLabel.Name = "formatLabel";
            // 
            // formatComboBox
            // 
            resources.ApplyResources(this.formatComboBox, "formatComboBox");
            this.formatComboBox.FormattingEnabled = true;
            this.formatComboBox.Items.AddRange(new object[] {
            resources.GetString("formatComboBox.Items"),
            resources.GetString("formatComboBox.Items1"),
            resources.GetString("formatComboBox.Items2")});
            this.formatComboBox.Name = "formatComboBox";
            this.formatComboBox.SelectedIndexChanged += new System.EventHandler(this.formatComboBox_SelectedIndexChanged);
            // 
            // resetDateButton
            // 
            this.resetDateButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
            resources.ApplyResources(this.resetDateButton, "resetDateButton");
            this.resetDateButton.Name = "resetDateButton";
            this.resetDateButton.UseVisualStyleBackColor = true;
            this.resetDateButton.Click += new System.EventHandler(this.resetDateButton_Click);
            // 
            // resetTimeButton
            // 
            this.resetTimeButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
            resources.ApplyResources(this.resetTimeButton, "resetTimeButton");
            this.resetTimeButton.Name = "resetTimeButton";
            this.resetTimeButton.UseVisualStyleBackColor = true;
            this.resetTimeButton.Click += new System.EventHandler(this.resetTimeButton_Click);
            // 
            // PrinterSetting_Datetime
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.resetTimeButton);
            this.Controls.Add(this.resetDateButton);
            this.Controls.Add(this.formatComboBox);
            this.Controls.Add(this.formatLabel);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.timePictureBox);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.datePictureBox);
            this.Controls.Add(this.timeDateTimePicker);
            this.Controls.Add(this.dateDateTimePicker);
            this.Name = "PrinterSetting_Datetime";
            this.Load += new System.EventHandler(this.PrinterSetting_Datetime_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DateTimePicker dateDateTimePicker;
        private System.Windows.Forms.DateTimePicker timeDateTimePicker;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.PictureBox datePictureBox;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.PictureBox timePictureBox;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.ComboBox formatComboBox;
        private System.Windows.Forms.Button resetDateButton;
        private System.Windows.Forms.Button resetTimeButton;
    }
}
