namespace NorleRio.Orion.UIMessageEditor
{
    partial class ElementPropertyDateTimeChildForm
    {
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyDateTimeChildForm));
            this.dayOffsetLabel = new System.Windows.Forms.Label();
            this.counterTypeLabel = new System.Windows.Forms.Label();
            this.dateTimeFormatComboBox = new System.Windows.Forms.ComboBox();
            this.startOfDayLabel = new System.Windows.Forms.Label();
            this.holdValueCheckBox = new System.Windows.Forms.CheckBox();
            this.midnight24CheckBox = new System.Windows.Forms.CheckBox();
            this.customDateTimeButton = new System.Windows.Forms.Button();
            this.dayOffsetButton = new System.Windows.Forms.Button();
            this.startOfDayDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dayOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.datetimeDBFieldLabel = new System.Windows.Forms.Label();
            this.datetimeDBFieldComboBox = new System.Windows.Forms.ComboBox();
            this.monthOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.monthOffseButton = new System.Windows.Forms.Button();
            this.monthOffsetLabel = new System.Windows.Forms.Label();
            this.timeOffsetDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.timeOffsetLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthOffsetNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // dayOffsetLabel
            // 
            resources.ApplyResources(this.dayOffsetLabel, "dayOffsetLabel");
            this.dayOffsetLabel.Name = "dayOffsetLabel";
            // 
            // counterTypeLabel
            // 
            resources.ApplyResources(this.counterTypeLabel, "counterTypeLabel");
            this.counterTypeLabel.Name = "counterTypeLabel";
            // 
            // dateTimeFormatComboBox
            // 
            this.dateTimeFormatComboBox.DropDownWidth = 400;
            this.dateTimeFormatComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.dateTimeFormatComboBox, "dateTimeFormatComboBox");
            this.dateTimeFormatComboBox.Name = "dateTimeFormatComboBox";
            this.dateTimeFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            this.dateTimeFormatComboBox.TextChanged += new System.EventHandler(this.dateTimeFormatComboBox_TextChanged);
            this.dateTimeFormatComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dateTimeFormatComboBox_KeyPress);
            this.dateTimeFormatComboBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // startOfDayLabel
            // 
            resources.ApplyResources(this.startOfDayLabel, "startOfDayLabel");
            this.startOfDayLabel.Name = "startOfDayLabel";
            // 
            // holdValueCheckBox
            // 
            resources.ApplyResources(this.holdValueCheckBox, "holdValueCheckBox");
            this.holdValueCheckBox.Name = "holdValueCheckBox";
            this.holdValueCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // midnight24CheckBox
            // 
            resources.ApplyResources(this.midnight24CheckBox, "midnight24CheckBox");
            this.midnight24CheckBox.Name = "midnight24CheckBox";
            this.midnight24CheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // customDateTimeButton
            // 
            resources.ApplyResources(this.customDateTimeButton, "customDateTimeButton");
            this.customDateTimeButton.Name = "customDateTimeButton";
            this.customDateTimeButton.UseVisualStyleBackColor = true;
            this.customDateTimeButton.Click += new System.EventHandler(this.customDateTimeButton_Click);
            // 
            // dayOffsetButton
            // 
            this.dayOffsetButton.BackgroundImage = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.Calender;
            resources.ApplyResources(this.dayOffsetButton, "dayOffsetButton");
            this.dayOffsetButton.Name = "dayOffsetButton";
            this.dayOffsetButton.UseVisualStyleBackColor = true;
            this.dayOffsetButton.Click += new System.EventHandler(this.dayOffsetButton_Click);
            // 
            // startOfDayDateTimePicker
            // 
            resources.ApplyResources(this.startOfDayDateTimePicker, "startOfDayDateTimePicker");
            this.startOfDayDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startOfDayDateTimePicker.Name = "startOfDayDateTimePicker";
            this.startOfDayDateTimePicker.ShowUpDown = true;
            this.startOfDayDateTimePicker.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dayOffsetNumericUpDown
            // 
            resources.ApplyResources(this.dayOffsetNumericUpDown, "dayOffsetNumericUpDown");
            this.dayOffsetNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.dayOffsetNumericUpDown.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147483648});
            this.dayOffsetNumericUpDown.Name = "dayOffsetNumericUpDown";
            this.dayOffsetNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // datetimeDBFieldLabel
            // 
            resources.ApplyResources(this.datetimeDBFieldLabel, "datetimeDBFieldLabel");
            this.datetimeDBFieldLabel.Name = "datetimeDBFieldLabel";
            // 
            // datetimeDBFieldComboBox
            // 
            this.datetimeDBFieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.datetimeDBFieldComboBox.DropDownWidth = 400;
            this.datetimeDBFieldComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.datetimeDBFieldComboBox, "datetimeDBFieldComboBox");
            this.datetimeDBFieldComboBox.Name = "datetimeDBFieldComboBox";
            this.datetimeDBFieldComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // monthOffsetNumericUpDown
            // 
            resources.ApplyResources(this.monthOffsetNumericUpDown, "monthOffsetNumericUpDown");
            this.monthOffsetNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.monthOffsetNumericUpDown.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.monthOffsetNumericUpDown.Name = "monthOffsetNumericUpDown";
            this.monthOffsetNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // monthOffseButton
            // 
            this.monthOffseButton.BackgroundImage = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.Calender;
            resources.ApplyResources(this.monthOffseButton, "monthOffseButton");
            this.monthOffseButton.Name = "monthOffseButton";
            this.monthOffseButton.UseVisualStyleBackColor = true;
            this.monthOffseButton.Click += new System.EventHandler(this.monthOffseButton_Click);
            // 
            // monthOffsetLabel
            // 
            resources.ApplyResources(this.monthOffsetLabel, "monthOffsetLabel");
            this.monthOffsetLabel.Name = "monthOffsetLabel";
            // 
            // timeOffsetDateTimePicker
            // 
            resources.ApplyResources(this.timeOffsetDateTimePicker, "timeOffsetDateTimePicker");
            this.timeOffsetDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeOffsetDateTimePicker.Name = "timeOffsetDateTimePicker";
            this.timeOffsetDateTimePicker.ShowUpDown = true;
            this.timeOffsetDateTimePicker.Value = new System.DateTime(2006, 4, 8, 0, 0, 0, 0);
            this.timeOffsetDateTimePicker.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // timeOffsetLabel
            // 
            resources.ApplyResources(this.timeOffsetLabel, "timeOffsetLabel");
            this.timeOffsetLabel.Name = "timeOffsetLabel";
            // 
            // ElementPropertyDateTimeChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.timeOffsetDateTimePicker);
            this.Controls.Add(this.timeOffsetLabel);
            this.Controls.Add(this.monthOffsetNumericUpDown);
            this.Controls.Add(this.monthOffseButton);
            this.Controls.Add(this.monthOffsetLabel);
            this.Controls.Add(this.datetimeDBFieldLabel);
            this.Controls.Add(this.datetimeDBFieldComboBox);
            this.Controls.Add(this.dayOffsetNumericUpDown);
            this.Controls.Add(this.startOfDayDateTimePicker);
            this.Controls.Add(this.dayOffsetButton);
            this.Controls.Add(this.customDateTimeButton);
            this.Controls.Add(this.dayOffsetLabel);
            this.Controls.Add(this.counterTypeLabel);
            this.Controls.Add(this.dateTimeFormatComboBox);
            this.Controls.Add(this.startOfDayLabel);
            this.Controls.Add(this.holdValueCheckBox);
            this.Controls.Add(this.midnight24CheckBox);
            this.Name = "ElementPropertyDateTimeChildForm";
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthOffsetNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label dayOffsetLabel;
        private System.Windows.Forms.Label counterTypeLabel;
        private System.Windows.Forms.ComboBox dateTimeFormatComboBox;
        private System.Windows.Forms.Label startOfDayLabel;
        private System.Windows.Forms.CheckBox holdValueCheckBox;
        private System.Windows.Forms.CheckBox midnight24CheckBox;
        private System.Windows.Forms.Button customDateTimeButton;
        private System.Windows.Forms.Button dayOffsetButton;
        private System.Windows.Forms.DateTimePicker startOfDayDateTimePicker;
        private System.Windows.Forms.NumericUpDown dayOffsetNumericUpDown;
        private System.Windows.Forms.Label datetimeDBFieldLabel;
        private System.Windows.Forms.ComboBox datetimeDBFieldComboBox;
        private System.Windows.Forms.NumericUpDown monthOffsetNumericUpDown;
        private System.Windows.Forms.Button monthOffseButton;
        private System.Windows.Forms.Label monthOffsetLabel;
        private System.Windows.Forms.DateTimePicker timeOffsetDateTimePicker;
        private System.Windows.Forms.Label timeOffsetLabel;
    }
}
