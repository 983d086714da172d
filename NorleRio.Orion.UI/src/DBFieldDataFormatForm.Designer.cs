namespace NorleRio.Orion.UI
{
    partial class DBFieldDataFormatForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.textRadioButton = new System.Windows.Forms.RadioButton();
            this.datetimeRadioButton = new System.Windows.Forms.RadioButton();
            this.numericRadioButton = new System.Windows.Forms.RadioButton();
            this.datetimeFormatComboBox = new System.Windows.Forms.ComboBox();
            this.numericFormatComboBox = new System.Windows.Forms.ComboBox();
            this.changeCaseGroupBox = new System.Windows.Forms.GroupBox();
            this.lowerCaseRadioButton = new System.Windows.Forms.RadioButton();
            this.upperCaseRadioButton = new System.Windows.Forms.RadioButton();
            this.noChangeRadioButton = new System.Windows.Forms.RadioButton();
            this.dataFormatGroupBox = new System.Windows.Forms.GroupBox();
            this.dayOffsetLabel = new System.Windows.Forms.Label();
            this.dayOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.monthOffsetLabel = new System.Windows.Forms.Label();
            this.monthOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.expressionLabel = new System.Windows.Forms.Label();
            this.expressionTextBox = new System.Windows.Forms.TextBox();
            this.exampleTextBox = new System.Windows.Forms.TextBox();
            this.subStringGroupBox = new System.Windows.Forms.GroupBox();
            this.subStringMiddleRadioButton = new System.Windows.Forms.RadioButton();
            this.subStringRightRadioButton = new System.Windows.Forms.RadioButton();
            this.subStringLeftTextRadioButton = new System.Windows.Forms.RadioButton();
            this.subStringAllTextRadioButton = new System.Windows.Forms.RadioButton();
            this.subStringLengthLabel = new System.Windows.Forms.Label();
            this.subStringStartPositionLabel = new System.Windows.Forms.Label();
            this.subStringLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.subStringStartPosNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.prefixLabel = new System.Windows.Forms.Label();
            this.suffixLabel = new System.Windows.Forms.Label();
            this.prefixTextBox = new System.Windows.Forms.TextBox();
            this.suffixTextBox = new System.Windows.Forms.TextBox();
            this.exampleLabel = new System.Windows.Forms.Label();
            this.sampleDataLabel = new System.Windows.Forms.Label();
            this.sampleValueLabel = new System.Windows.Forms.Label();
            this.changeCaseGroupBox.SuspendLayout();
            this.dataFormatGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthOffsetNumericUpDown)).BeginInit();
            this.subStringGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subStringLengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subStringStartPosNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.okButton.Location = new System.Drawing.Point(388, 347);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 26);
            this.okButton.TabIndex = 11;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(491, 347);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 26);
            this.cancelButton.TabIndex = 12;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // textRadioButton
            // 
            this.textRadioButton.AutoSize = true;
            this.textRadioButton.Checked = true;
            this.textRadioButton.Location = new System.Drawing.Point(15, 25);
            this.textRadioButton.Name = "textRadioButton";
            this.textRadioButton.Size = new System.Drawing.Size(87, 17);
            this.textRadioButton.TabIndex = 0;
            this.textRadioButton.TabStop = true;
            this.textRadioButton.Text = "General Text";
            this.textRadioButton.UseVisualStyleBackColor = true;
            this.textRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // datetimeRadioButton
            // 
            this.datetimeRadioButton.AutoSize = true;
            this.datetimeRadioButton.Location = new System.Drawing.Point(15, 52);
            this.datetimeRadioButton.Name = "datetimeRadioButton";
            this.datetimeRadioButton.Size = new System.Drawing.Size(74, 17);
            this.datetimeRadioButton.TabIndex = 1;
            this.datetimeRadioButton.TabStop = true;
            this.datetimeRadioButton.Text = "Date/Time";
            this.datetimeRadioButton.UseVisualStyleBackColor = true;
            this.datetimeRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // numericRadioButton
            // 
            this.numericRadioButton.AutoSize = true;
            this.numericRadioButton.Location = new System.Drawing.Point(15, 141);
            this.numericRadioButton.Name = "numericRadioButton";
            this.numericRadioButton.Size = new System.Drawing.Size(63, 17);
            this.numericRadioButton.TabIndex = 7;
            this.numericRadioButton.TabStop = true;
            this.numericRadioButton.Text = "Numeric";
            this.numericRadioButton.UseVisualStyleBackColor = true;
            this.numericRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // datetimeFormatComboBox
            // 
            this.datetimeFormatComboBox.FormattingEnabled = true;
            this.datetimeFormatComboBox.Location = new System.Drawing.Point(125, 51);
            this.datetimeFormatComboBox.Name = "datetimeFormatComboBox";
            this.datetimeFormatComboBox.Size = new System.Drawing.Size(172, 21);
            this.datetimeFormatComboBox.TabIndex = 2;
            this.datetimeFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.controlDataChanged);
            this.datetimeFormatComboBox.TextChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // numericFormatComboBox
            // 
            this.numericFormatComboBox.FormattingEnabled = true;
            this.numericFormatComboBox.Location = new System.Drawing.Point(125, 140);
            this.numericFormatComboBox.Name = "numericFormatComboBox";
            this.numericFormatComboBox.Size = new System.Drawing.Size(172, 21);
            this.numericFormatComboBox.TabIndex = 8;
            this.numericFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.controlDataChanged);
            this.numericFormatComboBox.TextChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // changeCaseGroupBox
            // 
            this.changeCaseGroupBox.Controls.Add(this.lowerCaseRadioButton);
            this.changeCaseGroupBox.Controls.Add(this.upperCaseRadioButton);
            this.changeCaseGroupBox.Controls.Add(this.noChangeRadioButton);
            this.changeCaseGroupBox.Location = new System.Drawing.Point(13, 224);
            this.changeCaseGroupBox.Name = "changeCaseGroupBox";
            this.changeCaseGroupBox.Size = new System.Drawing.Size(201, 110);
            this.changeCaseGroupBox.TabIndex = 2;
            this.changeCaseGroupBox.TabStop = false;
            this.changeCaseGroupBox.Text = "Change Letter Case";
            // 
            // lowerCaseRadioButton
            // 
            this.lowerCaseRadioButton.AutoSize = true;
            this.lowerCaseRadioButton.Location = new System.Drawing.Point(15, 77);
            this.lowerCaseRadioButton.Name = "lowerCaseRadioButton";
            this.lowerCaseRadioButton.Size = new System.Drawing.Size(81, 17);
            this.lowerCaseRadioButton.TabIndex = 2;
            this.lowerCaseRadioButton.TabStop = true;
            this.lowerCaseRadioButton.Text = "Lower Case";
            this.lowerCaseRadioButton.UseVisualStyleBackColor = true;
            this.lowerCaseRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // upperCaseRadioButton
            // 
            this.upperCaseRadioButton.AutoSize = true;
            this.upperCaseRadioButton.Location = new System.Drawing.Point(15, 51);
            this.upperCaseRadioButton.Name = "upperCaseRadioButton";
            this.upperCaseRadioButton.Size = new System.Drawing.Size(81, 17);
            this.upperCaseRadioButton.TabIndex = 1;
            this.upperCaseRadioButton.TabStop = true;
            this.upperCaseRadioButton.Text = "Upper Case";
            this.upperCaseRadioButton.UseVisualStyleBackColor = true;
            this.upperCaseRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // noChangeRadioButton
            // 
            this.noChangeRadioButton.AutoSize = true;
            this.noChangeRadioButton.Checked = true;
            this.noChangeRadioButton.Location = new System.Drawing.Point(15, 25);
            this.noChangeRadioButton.Name = "noChangeRadioButton";
            this.noChangeRadioButton.Size = new System.Drawing.Size(78, 17);
            this.noChangeRadioButton.TabIndex = 0;
            this.noChangeRadioButton.TabStop = true;
            this.noChangeRadioButton.Text = "No Change";
            this.noChangeRadioButton.UseVisualStyleBackColor = true;
            this.noChangeRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // dataFormatGroupBox
            // 
            this.dataFormatGroupBox.Controls.Add(this.dayOffsetLabel);
            this.dataFormatGroupBox.Controls.Add(this.dayOffsetNumericUpDown);
            this.dataFormatGroupBox.Controls.Add(this.monthOffsetLabel);
            this.dataFormatGroupBox.Controls.Add(this.monthOffsetNumericUpDown);
            this.dataFormatGroupBox.Controls.Add(this.expressionLabel);
            this.dataFormatGroupBox.Controls.Add(this.expressionTextBox);
            this.dataFormatGroupBox.Controls.Add(this.numericFormatComboBox);
            this.dataFormatGroupBox.Controls.Add(this.datetimeFormatComboBox);
            this.dataFormatGroupBox.Controls.Add(this.numericRadioButton);
            this.dataFormatGroupBox.Controls.Add(this.datetimeRadioButton);
            this.dataFormatGroupBox.Controls.Add(this.textRadioButton);
            this.dataFormatGroupBox.Location = new System.Drawing.Point(13, 12);
            this.dataFormatGroupBox.Name = "dataFormatGroupBox";
            this.dataFormatGroupBox.Size = new System.Drawing.Size(310, 206);
            this.dataFormatGroupBox.TabIndex = 0;
            this.dataFormatGroupBox.TabStop = false;
            this.dataFormatGroupBox.Text = "Data Type and Format";
            // 
            // dayOffsetLabel
            // 
            this.dayOffsetLabel.AutoSize = true;
            this.dayOffsetLabel.Location = new System.Drawing.Point(30, 111);
            this.dayOffsetLabel.Name = "dayOffsetLabel";
            this.dayOffsetLabel.Size = new System.Drawing.Size(64, 13);
            this.dayOffsetLabel.TabIndex = 5;
            this.dayOffsetLabel.Text = "Day Offset:";
            // 
            // dayOffsetNumericUpDown
            // 
            this.dayOffsetNumericUpDown.Location = new System.Drawing.Point(125, 109);
            this.dayOffsetNumericUpDown.Maximum = new decimal(new int[] {
            36600,
            0,
            0,
            0});
            this.dayOffsetNumericUpDown.Minimum = new decimal(new int[] {
            36600,
            0,
            0,
            -2147483648});
            this.dayOffsetNumericUpDown.Name = "dayOffsetNumericUpDown";
            this.dayOffsetNumericUpDown.Size = new System.Drawing.Size(76, 21);
            this.dayOffsetNumericUpDown.TabIndex = 6;
            this.dayOffsetNumericUpDown.ValueChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // monthOffsetLabel
            // 
            this.monthOffsetLabel.AutoSize = true;
            this.monthOffsetLabel.Location = new System.Drawing.Point(30, 83);
            this.monthOffsetLabel.Name = "monthOffsetLabel";
            this.monthOffsetLabel.Size = new System.Drawing.Size(75, 13);
            this.monthOffsetLabel.TabIndex = 3;
            this.monthOffsetLabel.Text = "Month Offset:";
            // 
            // monthOffsetNumericUpDown
            // 
            this.monthOffsetNumericUpDown.Location = new System.Drawing.Point(125, 80);
            this.monthOffsetNumericUpDown.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.monthOffsetNumericUpDown.Minimum = new decimal(new int[] {
            1200,
            0,
            0,
            -2147483648});
            this.monthOffsetNumericUpDown.Name = "monthOffsetNumericUpDown";
            this.monthOffsetNumericUpDown.Size = new System.Drawing.Size(76, 21);
            this.monthOffsetNumericUpDown.TabIndex = 4;
            this.monthOffsetNumericUpDown.ValueChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // expressionLabel
            // 
            this.expressionLabel.AutoSize = true;
            this.expressionLabel.Location = new System.Drawing.Point(30, 173);
            this.expressionLabel.Name = "expressionLabel";
            this.expressionLabel.Size = new System.Drawing.Size(63, 13);
            this.expressionLabel.TabIndex = 9;
            this.expressionLabel.Text = "Expression:";
            // 
            // expressionTextBox
            // 
            this.expressionTextBox.Location = new System.Drawing.Point(125, 170);
            this.expressionTextBox.Name = "expressionTextBox";
            this.expressionTextBox.Size = new System.Drawing.Size(172, 21);
            this.expressionTextBox.TabIndex = 10;
            this.expressionTextBox.TextChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // exampleTextBox
            // 
            this.exampleTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exampleTextBox.Location = new System.Drawing.Point(340, 292);
            this.exampleTextBox.Name = "exampleTextBox";
            this.exampleTextBox.ReadOnly = true;
            this.exampleTextBox.Size = new System.Drawing.Size(241, 23);
            this.exampleTextBox.TabIndex = 8;
            this.exampleTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // subStringGroupBox
            // 
            this.subStringGroupBox.Controls.Add(this.subStringMiddleRadioButton);
            this.subStringGroupBox.Controls.Add(this.subStringRightRadioButton);
            this.subStringGroupBox.Controls.Add(this.subStringLeftTextRadioButton);
            this.subStringGroupBox.Controls.Add(this.subStringAllTextRadioButton);
            this.subStringGroupBox.Controls.Add(this.subStringLengthLabel);
            this.subStringGroupBox.Controls.Add(this.subStringStartPositionLabel);
            this.subStringGroupBox.Controls.Add(this.subStringLengthNumericUpDown);
            this.subStringGroupBox.Controls.Add(this.subStringStartPosNumericUpDown);
            this.subStringGroupBox.Location = new System.Drawing.Point(340, 12);
            this.subStringGroupBox.Name = "subStringGroupBox";
            this.subStringGroupBox.Size = new System.Drawing.Size(237, 206);
            this.subStringGroupBox.TabIndex = 1;
            this.subStringGroupBox.TabStop = false;
            this.subStringGroupBox.Text = "Sub-String";
            // 
            // subStringMiddleRadioButton
            // 
            this.subStringMiddleRadioButton.AutoSize = true;
            this.subStringMiddleRadioButton.Location = new System.Drawing.Point(15, 106);
            this.subStringMiddleRadioButton.Name = "subStringMiddleRadioButton";
            this.subStringMiddleRadioButton.Size = new System.Drawing.Size(170, 17);
            this.subStringMiddleRadioButton.TabIndex = 3;
            this.subStringMiddleRadioButton.TabStop = true;
            this.subStringMiddleRadioButton.Text = "Characters in the middle from:";
            this.subStringMiddleRadioButton.UseVisualStyleBackColor = true;
            this.subStringMiddleRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // subStringRightRadioButton
            // 
            this.subStringRightRadioButton.AutoSize = true;
            this.subStringRightRadioButton.Location = new System.Drawing.Point(15, 79);
            this.subStringRightRadioButton.Name = "subStringRightRadioButton";
            this.subStringRightRadioButton.Size = new System.Drawing.Size(131, 17);
            this.subStringRightRadioButton.TabIndex = 2;
            this.subStringRightRadioButton.TabStop = true;
            this.subStringRightRadioButton.Text = "Characters from Right";
            this.subStringRightRadioButton.UseVisualStyleBackColor = true;
            this.subStringRightRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // subStringLeftTextRadioButton
            // 
            this.subStringLeftTextRadioButton.AutoSize = true;
            this.subStringLeftTextRadioButton.Location = new System.Drawing.Point(15, 52);
            this.subStringLeftTextRadioButton.Name = "subStringLeftTextRadioButton";
            this.subStringLeftTextRadioButton.Size = new System.Drawing.Size(125, 17);
            this.subStringLeftTextRadioButton.TabIndex = 1;
            this.subStringLeftTextRadioButton.TabStop = true;
            this.subStringLeftTextRadioButton.Text = "Characters from Left";
            this.subStringLeftTextRadioButton.UseVisualStyleBackColor = true;
            this.subStringLeftTextRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // subStringAllTextRadioButton
            // 
            this.subStringAllTextRadioButton.AutoSize = true;
            this.subStringAllTextRadioButton.Checked = true;
            this.subStringAllTextRadioButton.Location = new System.Drawing.Point(15, 25);
            this.subStringAllTextRadioButton.Name = "subStringAllTextRadioButton";
            this.subStringAllTextRadioButton.Size = new System.Drawing.Size(61, 17);
            this.subStringAllTextRadioButton.TabIndex = 0;
            this.subStringAllTextRadioButton.TabStop = true;
            this.subStringAllTextRadioButton.Text = "All Text";
            this.subStringAllTextRadioButton.UseVisualStyleBackColor = true;
            this.subStringAllTextRadioButton.CheckedChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // subStringLengthLabel
            // 
            this.subStringLengthLabel.AutoSize = true;
            this.subStringLengthLabel.Location = new System.Drawing.Point(15, 174);
            this.subStringLengthLabel.Name = "subStringLengthLabel";
            this.subStringLengthLabel.Size = new System.Drawing.Size(91, 13);
            this.subStringLengthLabel.TabIndex = 6;
            this.subStringLengthLabel.Text = "Length (0 for all):";
            // 
            // subStringStartPositionLabel
            // 
            this.subStringStartPositionLabel.AutoSize = true;
            this.subStringStartPositionLabel.Location = new System.Drawing.Point(15, 146);
            this.subStringStartPositionLabel.Name = "subStringStartPositionLabel";
            this.subStringStartPositionLabel.Size = new System.Drawing.Size(75, 13);
            this.subStringStartPositionLabel.TabIndex = 4;
            this.subStringStartPositionLabel.Text = "Start Position:";
            // 
            // subStringLengthNumericUpDown
            // 
            this.subStringLengthNumericUpDown.Location = new System.Drawing.Point(145, 171);
            this.subStringLengthNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.subStringLengthNumericUpDown.Name = "subStringLengthNumericUpDown";
            this.subStringLengthNumericUpDown.Size = new System.Drawing.Size(76, 21);
            this.subStringLengthNumericUpDown.TabIndex = 7;
            this.subStringLengthNumericUpDown.ValueChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // subStringStartPosNumericUpDown
            // 
            this.subStringStartPosNumericUpDown.Location = new System.Drawing.Point(145, 140);
            this.subStringStartPosNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.subStringStartPosNumericUpDown.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.subStringStartPosNumericUpDown.Name = "subStringStartPosNumericUpDown";
            this.subStringStartPosNumericUpDown.Size = new System.Drawing.Size(76, 21);
            this.subStringStartPosNumericUpDown.TabIndex = 5;
            this.subStringStartPosNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.subStringStartPosNumericUpDown.ValueChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // prefixLabel
            // 
            this.prefixLabel.AutoSize = true;
            this.prefixLabel.Location = new System.Drawing.Point(251, 232);
            this.prefixLabel.Name = "prefixLabel";
            this.prefixLabel.Size = new System.Drawing.Size(64, 13);
            this.prefixLabel.TabIndex = 3;
            this.prefixLabel.Text = "Prefix Text:";
            // 
            // suffixLabel
            // 
            this.suffixLabel.AutoSize = true;
            this.suffixLabel.Location = new System.Drawing.Point(251, 263);
            this.suffixLabel.Name = "suffixLabel";
            this.suffixLabel.Size = new System.Drawing.Size(64, 13);
            this.suffixLabel.TabIndex = 5;
            this.suffixLabel.Text = "Suffix Text:";
            // 
            // prefixTextBox
            // 
            this.prefixTextBox.Location = new System.Drawing.Point(340, 232);
            this.prefixTextBox.MaxLength = 1000;
            this.prefixTextBox.Name = "prefixTextBox";
            this.prefixTextBox.Size = new System.Drawing.Size(146, 21);
            this.prefixTextBox.TabIndex = 4;
            this.prefixTextBox.TextChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // suffixTextBox
            // 
            this.suffixTextBox.Location = new System.Drawing.Point(340, 260);
            this.suffixTextBox.MaxLength = 1000;
            this.suffixTextBox.Name = "suffixTextBox";
            this.suffixTextBox.Size = new System.Drawing.Size(146, 21);
            this.suffixTextBox.TabIndex = 6;
            this.suffixTextBox.TextChanged += new System.EventHandler(this.controlDataChanged);
            // 
            // exampleLabel
            // 
            this.exampleLabel.AutoSize = true;
            this.exampleLabel.Location = new System.Drawing.Point(251, 294);
            this.exampleLabel.Name = "exampleLabel";
            this.exampleLabel.Size = new System.Drawing.Size(49, 13);
            this.exampleLabel.TabIndex = 7;
            this.exampleLabel.Text = "Preview:";
            // 
            // sampleDataLabel
            // 
            this.sampleDataLabel.AutoSize = true;
            this.sampleDataLabel.Location = new System.Drawing.Point(251, 325);
            this.sampleDataLabel.Name = "sampleDataLabel";
            this.sampleDataLabel.Size = new System.Drawing.Size(71, 13);
            this.sampleDataLabel.TabIndex = 9;
            this.sampleDataLabel.Text = "Sample Data:";
            // 
            // sampleValueLabel
            // 
            this.sampleValueLabel.Location = new System.Drawing.Point(340, 324);
            this.sampleValueLabel.Name = "sampleValueLabel";
            this.sampleValueLabel.Size = new System.Drawing.Size(241, 15);
            this.sampleValueLabel.TabIndex = 10;
            this.sampleValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DBFieldDataFormatForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(594, 390);
            this.Controls.Add(this.sampleValueLabel);
            this.Controls.Add(this.sampleDataLabel);
            this.Controls.Add(this.exampleTextBox);
            this.Controls.Add(this.suffixTextBox);
            this.Controls.Add(this.prefixTextBox);
            this.Controls.Add(this.exampleLabel);
            this.Controls.Add(this.suffixLabel);
            this.Controls.Add(this.prefixLabel);
            this.Controls.Add(this.subStringGroupBox);
            this.Controls.Add(this.dataFormatGroupBox);
            this.Controls.Add(this.changeCaseGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBFieldDataFormatForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Field Data Format - {0}";
            this.Load += new System.EventHandler(this.DbFieldDataFormatForm_Load);
            this.changeCaseGroupBox.ResumeLayout(false);
            this.changeCaseGroupBox.PerformLayout();
            this.dataFormatGroupBox.ResumeLayout(false);
            this.dataFormatGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthOffsetNumericUpDown)).EndInit();
            this.subStringGroupBox.ResumeLayout(false);
            this.subStringGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subStringLengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subStringStartPosNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.RadioButton textRadioButton;
        private System.Windows.Forms.RadioButton datetimeRadioButton;
        private System.Windows.Forms.RadioButton numericRadioButton;
        private System.Windows.Forms.ComboBox datetimeFormatComboBox;
        private System.Windows.Forms.ComboBox numericFormatComboBox;
        private System.Windows.Forms.GroupBox changeCaseGroupBox;
        private System.Windows.Forms.RadioButton lowerCaseRadioButton;
        private System.Windows.Forms.RadioButton upperCaseRadioButton;
        private System.Windows.Forms.RadioButton noChangeRadioButton;
        private System.Windows.Forms.GroupBox dataFormatGroupBox;
        private System.Windows.Forms.TextBox exampleTextBox;
        private System.Windows.Forms.GroupBox subStringGroupBox;
        private System.Windows.Forms.RadioButton subStringRightRadioButton;
        private System.Windows.Forms.RadioButton subStringLeftTextRadioButton;
        private System.Windows.Forms.RadioButton subStringAllTextRadioButton;
        private System.Windows.Forms.Label subStringLengthLabel;
        private System.Windows.Forms.NumericUpDown subStringLengthNumericUpDown;
        private System.Windows.Forms.NumericUpDown subStringStartPosNumericUpDown;
        private System.Windows.Forms.RadioButton subStringMiddleRadioButton;
        private System.Windows.Forms.Label subStringStartPositionLabel;
        private System.Windows.Forms.Label prefixLabel;
        private System.Windows.Forms.Label suffixLabel;
        private System.Windows.Forms.TextBox prefixTextBox;
        private System.Windows.Forms.TextBox suffixTextBox;
        private System.Windows.Forms.TextBox expressionTextBox;
        private System.Windows.Forms.Label expressionLabel;
        private System.Windows.Forms.Label dayOffsetLabel;
        private System.Windows.Forms.NumericUpDown dayOffsetNumericUpDown;
        private System.Windows.Forms.Label monthOffsetLabel;
        private System.Windows.Forms.NumericUpDown monthOffsetNumericUpDown;
        private System.Windows.Forms.Label exampleLabel;
        private System.Windows.Forms.Label sampleDataLabel;
        private System.Windows.Forms.Label sampleValueLabel;
    }
}
