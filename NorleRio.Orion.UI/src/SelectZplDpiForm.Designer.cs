namespace NorleRio.Orion.UI
{
    partial class SelectZplDpiForm
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the control.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support. Do not modify the contents of
        /// this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dpiComboBox = new System.Windows.Forms.ComboBox();
            this.dpiLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.keepAspectCheckBox = new System.Windows.Forms.CheckBox();
            this.maxFieldLengthLabel = new System.Windows.Forms.Label();
            this.maxFieldLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.orientationLabel = new System.Windows.Forms.Label();
            this.orientationComboBox = new System.Windows.Forms.ComboBox();
            this.originalDPICheckBox = new System.Windows.Forms.CheckBox();
            this.labelSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.labelHeightMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
            this.labelWidthMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
            this.labelHeightLabel = new System.Windows.Forms.Label();
            this.labelWidthLabel = new System.Windows.Forms.Label();
            this.labelAlignmentComboBox = new System.Windows.Forms.ComboBox();
            this.labelAlignmentLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.maxFieldLengthNumericUpDown)).BeginInit();
            this.labelSizeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dpiComboBox
            // 
            this.dpiComboBox.FormattingEnabled = true;
            this.dpiComboBox.Location = new System.Drawing.Point(12, 40);
            this.dpiComboBox.MaxLength = 4;
            this.dpiComboBox.Name = "dpiComboBox";
            this.dpiComboBox.Size = new System.Drawing.Size(300, 21);
            this.dpiComboBox.TabIndex = 1;
            this.dpiComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dpiComboBox_KeyPress);
            // 
            // dpiLabel
            // 
            this.dpiLabel.AutoSize = true;
            this.dpiLabel.Location = new System.Drawing.Point(12, 20);
            this.dpiLabel.Name = "dpiLabel";
            this.dpiLabel.Size = new System.Drawing.Size(212, 13);
            this.dpiLabel.TabIndex = 0;
            this.dpiLabel.Text = "Select the Print Density of ZPL Label (DPI):";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(232, 363);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 24);
            this.cancelButton.TabIndex = 12;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.okButton.Location = new System.Drawing.Point(142, 363);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 24);
            this.okButton.TabIndex = 11;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // keepAspectCheckBox
            // 
            this.keepAspectCheckBox.AutoSize = true;
            this.keepAspectCheckBox.Location = new System.Drawing.Point(12, 154);
            this.keepAspectCheckBox.Name = "keepAspectCheckBox";
            this.keepAspectCheckBox.Size = new System.Drawing.Size(235, 17);
            this.keepAspectCheckBox.TabIndex = 5;
            this.keepAspectCheckBox.Text = "DPI Correction based on printer\'s resolution";
            this.keepAspectCheckBox.UseVisualStyleBackColor = true;
            // 
            // maxFieldLengthLabel
            // 
            this.maxFieldLengthLabel.AutoSize = true;
            this.maxFieldLengthLabel.Location = new System.Drawing.Point(12, 323);
            this.maxFieldLengthLabel.Name = "maxFieldLengthLabel";
            this.maxFieldLengthLabel.Size = new System.Drawing.Size(127, 13);
            this.maxFieldLengthLabel.TabIndex = 9;
            this.maxFieldLengthLabel.Text = "Max length of input field:";
            // 
            // maxFieldLengthNumericUpDown
            // 
            this.maxFieldLengthNumericUpDown.Location = new System.Drawing.Point(180, 321);
            this.maxFieldLengthNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.maxFieldLengthNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxFieldLengthNumericUpDown.Name = "maxFieldLengthNumericUpDown";
            this.maxFieldLengthNumericUpDown.Size = new System.Drawing.Size(132, 21);
            this.maxFieldLengthNumericUpDown.TabIndex = 10;
            this.maxFieldLengthNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // orientationLabel
            // 
            this.orientationLabel.AutoSize = true;
            this.orientationLabel.Location = new System.Drawing.Point(12, 74);
            this.orientationLabel.Name = "orientationLabel";
            this.orientationLabel.Size = new System.Drawing.Size(147, 13);
            this.orientationLabel.TabIndex = 2;
            this.orientationLabel.Text = "Rotation of Output Message:";
            // 
            // orientationComboBox
            // 
            this.orientationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.orientationComboBox.FormattingEnabled = true;
            this.orientationComboBox.Items.AddRange(new object[] {
            "(No rotation)",
            "Rotate left 90°",
            "Rotate right 90°",
            "Rotate 180°",
            "Auto rotate left 90° when label height > width",
            "Auto rotate right 90° when label height > width"});
            this.orientationComboBox.Location = new System.Drawing.Point(12, 94);
            this.orientationComboBox.MaxLength = 4;
            this.orientationComboBox.Name = "orientationComboBox";
            this.orientationComboBox.Size = new System.Drawing.Size(300, 21);
            this.orientationComboBox.TabIndex = 3;
            this.orientationComboBox.SelectedIndexChanged += new System.EventHandler(this.orientationComboBox_SelectedIndexChanged);
            // 
            // originalDPICheckBox
            // 
            this.originalDPICheckBox.AutoSize = true;
            this.originalDPICheckBox.Location = new System.Drawing.Point(12, 129);
            this.originalDPICheckBox.Name = "originalDPICheckBox";
            this.originalDPICheckBox.Size = new System.Drawing.Size(149, 17);
            this.originalDPICheckBox.TabIndex = 4;
            this.originalDPICheckBox.Text = "Use original ZPL Label DPI";
            this.originalDPICheckBox.UseVisualStyleBackColor = true;
            this.originalDPICheckBox.CheckedChanged += new System.EventHandler(this.originalDPICheckBox_CheckedChanged);
            // 
            // labelSizeGroupBox
            // 
            this.labelSizeGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.labelSizeGroupBox.Controls.Add(this.labelHeightMeasureUnit);
            this.labelSizeGroupBox.Controls.Add(this.labelWidthMeasureUnit);
            this.labelSizeGroupBox.Controls.Add(this.labelHeightLabel);
            this.labelSizeGroupBox.Controls.Add(this.labelWidthLabel);
            this.labelSizeGroupBox.Location = new System.Drawing.Point(12, 187);
            this.labelSizeGroupBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelSizeGroupBox.Name = "labelSizeGroupBox";
            this.labelSizeGroupBox.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelSizeGroupBox.Size = new System.Drawing.Size(300, 87);
            this.labelSizeGroupBox.TabIndex = 6;
            this.labelSizeGroupBox.TabStop = false;
            this.labelSizeGroupBox.Text = "Label Size(Needed if not specified in the ZPL file)";
            // 
            // labelHeightMeasureUnit
            // 
            this.labelHeightMeasureUnit.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labelHeightMeasureUnit.InchesValue = 0D;
            this.labelHeightMeasureUnit.Location = new System.Drawing.Point(103, 52);
            this.labelHeightMeasureUnit.Name = "labelHeightMeasureUnit";
            this.labelHeightMeasureUnit.Size = new System.Drawing.Size(180, 21);
            this.labelHeightMeasureUnit.TabIndex = 3;
            // 
            // labelWidthMeasureUnit
            // 
            this.labelWidthMeasureUnit.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labelWidthMeasureUnit.InchesValue = 0D;
            this.labelWidthMeasureUnit.Location = new System.Drawing.Point(103, 21);
            this.labelWidthMeasureUnit.Name = "labelWidthMeasureUnit";
            this.labelWidthMeasureUnit.Size = new System.Drawing.Size(180, 21);
            this.labelWidthMeasureUnit.TabIndex = 1;
            // 
            // labelHeightLabel
            // 
            this.labelHeightLabel.BackColor = System.Drawing.Color.Transparent;
            this.labelHeightLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeightLabel.Location = new System.Drawing.Point(10, 45);
            this.labelHeightLabel.Margin = new System.Windows.Forms.Padding(0);
            this.labelHeightLabel.Name = "labelHeightLabel";
            this.labelHeightLabel.Size = new System.Drawing.Size(70, 30);
            this.labelHeightLabel.TabIndex = 2;
            this.labelHeightLabel.Text = "Height:";
            this.labelHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelWidthLabel
            // 
            this.labelWidthLabel.BackColor = System.Drawing.Color.Transparent;
            this.labelWidthLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWidthLabel.Location = new System.Drawing.Point(10, 15);
            this.labelWidthLabel.Margin = new System.Windows.Forms.Padding(0);
            this.labelWidthLabel.Name = "labelWidthLabel";
            this.labelWidthLabel.Size = new System.Drawing.Size(70, 30);
            this.labelWidthLabel.TabIndex = 0;
            this.labelWidthLabel.Text = "Width:";
            this.labelWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAlignmentComboBox
            // 
            this.labelAlignmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.labelAlignmentComboBox.FormattingEnabled = true;
            this.labelAlignmentComboBox.Items.AddRange(new object[] {
            "(None)",
            "Align Top",
            "Align Middle",
            "Align Bottom"});
            this.labelAlignmentComboBox.Location = new System.Drawing.Point(180, 288);
            this.labelAlignmentComboBox.MaxLength = 4;
            this.labelAlignmentComboBox.Name = "labelAlignmentComboBox";
            this.labelAlignmentComboBox.Size = new System.Drawing.Size(132, 21);
            this.labelAlignmentComboBox.TabIndex = 8;
            // 
            // labelAlignmentLabel
            // 
            this.labelAlignmentLabel.AutoSize = true;
            this.labelAlignmentLabel.Location = new System.Drawing.Point(12, 291);
            this.labelAlignmentLabel.Name = "labelAlignmentLabel";
            this.labelAlignmentLabel.Size = new System.Drawing.Size(86, 13);
            this.labelAlignmentLabel.TabIndex = 7;
            this.labelAlignmentLabel.Text = "Label Alignment:";
            // 
            // SelectZplDpiForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(329, 403);
            this.Controls.Add(this.labelAlignmentComboBox);
            this.Controls.Add(this.labelAlignmentLabel);
            this.Controls.Add(this.labelSizeGroupBox);
            this.Controls.Add(this.orientationComboBox);
            this.Controls.Add(this.orientationLabel);
            this.Controls.Add(this.maxFieldLengthNumericUpDown);
            this.Controls.Add(this.maxFieldLengthLabel);
            this.Controls.Add(this.originalDPICheckBox);
            this.Controls.Add(this.keepAspectCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dpiLabel);
            this.Controls.Add(this.dpiComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectZplDpiForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ZPL Label Convert Settings";
            this.Load += new System.EventHandler(this.SelectZplDpiForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.maxFieldLengthNumericUpDown)).EndInit();
            this.labelSizeGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox dpiComboBox;
        private System.Windows.Forms.Label dpiLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox keepAspectCheckBox;
        private System.Windows.Forms.Label maxFieldLengthLabel;
        private System.Windows.Forms.NumericUpDown maxFieldLengthNumericUpDown;
        private System.Windows.Forms.Label orientationLabel;
        private System.Windows.Forms.ComboBox orientationComboBox;
        private System.Windows.Forms.CheckBox originalDPICheckBox;
        private System.Windows.Forms.GroupBox labelSizeGroupBox;
        private NorleRio.Orion.UI.UcMeasureUnit labelHeightMeasureUnit;
        private NorleRio.Orion.UI.UcMeasureUnit labelWidthMeasureUnit;
        private System.Windows.Forms.Label labelHeightLabel;
        private System.Windows.Forms.Label labelWidthLabel;
        private System.Windows.Forms.ComboBox labelAlignmentComboBox;
        private System.Windows.Forms.Label labelAlignmentLabel;
    }
}
