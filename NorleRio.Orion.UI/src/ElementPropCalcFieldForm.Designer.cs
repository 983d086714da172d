namespace NorleRio.Orion.UI
{
    partial class ElementPropCalcFieldForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropCalcFieldForm));
            this.formulaLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.dataToEmbedLabel = new System.Windows.Forms.Label();
            this.dataToEmbedComboBox = new System.Windows.Forms.ComboBox();
            this.embedButton = new System.Windows.Forms.Button();
            this.formulaTextBox = new System.Windows.Forms.TextBox();
            this.dataTypeComboBox = new System.Windows.Forms.ComboBox();
            this.decimalSepLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.digitsLabel = new System.Windows.Forms.Label();
            this.decimalsLabel = new System.Windows.Forms.Label();
            this.digitsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.decimalsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.groupSepLabel = new System.Windows.Forms.Label();
            this.decimalSepComboBox = new System.Windows.Forms.ComboBox();
            this.groupSepComboBox = new System.Windows.Forms.ComboBox();
            this.aaaaaaa = new System.Windows.Forms.Label();
            this.previewTextBox = new System.Windows.Forms.TextBox();
            this.outputFormatGroupBox = new System.Windows.Forms.GroupBox();
            this.dictButton = new System.Windows.Forms.Button();
            this.paddingCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalsNumericUpDown)).BeginInit();
            this.outputFormatGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // formulaLabel
            // 
            resources.ApplyResources(this.formulaLabel, "formulaLabel");
            this.formulaLabel.Name = "formulaLabel";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // dataToEmbedLabel
            // 
            resources.ApplyResources(this.dataToEmbedLabel, "dataToEmbedLabel");
            this.dataToEmbedLabel.Name = "dataToEmbedLabel";
            // 
            // dataToEmbedComboBox
            // 
            this.dataToEmbedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.dataToEmbedComboBox, "dataToEmbedComboBox");
            this.dataToEmbedComboBox.Name = "dataToEmbedComboBox";
            // 
            // embedButton
            // 
            resources.ApplyResources(this.embedButton, "embedButton");
            this.embedButton.Name = "embedButton";
            this.embedButton.UseVisualStyleBackColor = true;
            this.embedButton.Click += new System.EventHandler(this.embedButton_Click);
            // 
            // formulaTextBox
            // 
            resources.ApplyResources(this.formulaTextBox, "formulaTextBox");
            this.formulaTextBox.HideSelection = false;
            this.formulaTextBox.Name = "formulaTextBox";
            this.formulaTextBox.TextChanged += new System.EventHandler(this.formulaTextBox_TextChanged);
            // 
            // dataTypeComboBox
            // 
            this.dataTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("dataTypeComboBox.Items"),
            resources.GetString("dataTypeComboBox.Items1"),
            resources.GetString("dataTypeComboBox.Items2"),
            resources.GetString("dataTypeComboBox.Items3"),
            resources.GetString("dataTypeComboBox.Items4"),
            resources.GetString("dataTypeComboBox.Items5")});
            resources.ApplyResources(this.dataTypeComboBox, "dataTypeComboBox");
            this.dataTypeComboBox.Name = "dataTypeComboBox";
            this.dataTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.dataTypeComboBox_SelectedIndexChanged);
            // 
            // decimalSepLabel
            // 
            resources.ApplyResources(this.decimalSepLabel, "decimalSepLabel");
            this.decimalSepLabel.Name = "decimalSepLabel";
            // 
            // typeLabel
            // 
            resources.ApplyResources(this.typeLabel, "typeLabel");
            this.typeLabel.Name = "typeLabel";
            // 
            // digitsLabel
            // 
            resources.ApplyResources(this.digitsLabel, "digitsLabel");
            this.digitsLabel.Name = "digitsLabel";
            // 
            // decimalsLabel
            // 
            resources.ApplyResources(this.decimalsLabel, "decimalsLabel");
            this.decimalsLabel.Name = "decimalsLabel";
            // 
            // digitsNumericUpDown
            // 
            resources.ApplyResources(this.digitsNumericUpDown, "digitsNumericUpDown");
            this.digitsNumericUpDown.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.digitsNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.digitsNumericUpDown.Name = "digitsNumericUpDown";
            this.digitsNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.digitsNumericUpDown.ValueChanged += new System.EventHandler(this.digitsNumericUpDown_ValueChanged);
            // 
            // decimalsNumericUpDown
            // 
            resources.ApplyResources(this.decimalsNumericUpDown, "decimalsNumericUpDown");
            this.decimalsNumericUpDown.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.decimalsNumericUpDown.Name = "decimalsNumericUpDown";
            this.decimalsNumericUpDown.ValueChanged += new System.EventHandler(this.decimalsNumericUpDown_ValueChanged);
            // 
            // groupSepLabel
            // 
            resources.ApplyResources(this.groupSepLabel, "groupSepLabel");
            this.groupSepLabel.Name = "groupSepLabel";
            // 
            // decimalSepComboBox
            // 
            this.decimalSepComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.decimalSepComboBox, "decimalSepComboBox");
            this.decimalSepComboBox.Name = "decimalSepComboBox";
            this.decimalSepComboBox.TextChanged += new System.EventHandler(this.decimalSepComboBox_TextChanged);
            // 
            // groupSepComboBox
            // 
            this.groupSepComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.groupSepComboBox, "groupSepComboBox");
            this.groupSepComboBox.Name = "groupSepComboBox";
            this.groupSepComboBox.TextChanged += new System.EventHandler(this.groupSepComboBox_TextChanged);
            // 
            // aaaaaaa
            // 
            resources.ApplyResources(this.aaaaaaa, "aaaaaaa");
            this.aaaaaaa.Name = "aaaaaaa";
            // 
            // previewTextBox
            // 
            this.previewTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.previewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.previewTextBox, "previewTextBox");
            this.previewTextBox.HideSelection = false;
            this.previewTextBox.Name = "previewTextBox";
            this.previewTextBox.ReadOnly = true;
            // 
            // outputFormatGroupBox
            // 
            this.outputFormatGroupBox.Controls.Add(this.dictButton);
            this.outputFormatGroupBox.Controls.Add(this.groupSepComboBox);
            this.outputFormatGroupBox.Controls.Add(this.paddingCheckBox);
            this.outputFormatGroupBox.Controls.Add(this.previewTextBox);
            this.outputFormatGroupBox.Controls.Add(this.decimalSepComboBox);
            this.outputFormatGroupBox.Controls.Add(this.decimalsNumericUpDown);
            this.outputFormatGroupBox.Controls.Add(this.digitsNumericUpDown);
            this.outputFormatGroupBox.Controls.Add(this.dataTypeComboBox);
            this.outputFormatGroupBox.Controls.Add(this.typeLabel);
            this.outputFormatGroupBox.Controls.Add(this.decimalsLabel);
            this.outputFormatGroupBox.Controls.Add(this.decimalSepLabel);
            this.outputFormatGroupBox.Controls.Add(this.aaaaaaa);
            this.outputFormatGroupBox.Controls.Add(this.groupSepLabel);
            this.outputFormatGroupBox.Controls.Add(this.digitsLabel);
            resources.ApplyResources(this.outputFormatGroupBox, "outputFormatGroupBox");
            this.outputFormatGroupBox.Name = "outputFormatGroupBox";
            this.outputFormatGroupBox.TabStop = false;
            // 
            // dictButton
            // 
            resources.ApplyResources(this.dictButton, "dictButton");
            this.dictButton.Name = "dictButton";
            this.dictButton.UseVisualStyleBackColor = true;
            this.dictButton.Click += new System.EventHandler(this.dictButton_Click);
            // 
            // paddingCheckBox
            // 
            resources.ApplyResources(this.paddingCheckBox, "paddingCheckBox");
            this.paddingCheckBox.Name = "paddingCheckBox";
            this.paddingCheckBox.UseVisualStyleBackColor = true;
            this.paddingCheckBox.CheckedChanged += new System.EventHandler(this.paddingCheckBox_CheckedChanged);
            // 
            // ElementPropCalcFieldForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.outputFormatGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.formulaTextBox);
            this.Controls.Add(this.dataToEmbedComboBox);
            this.Controls.Add(this.embedButton);
            this.Controls.Add(this.formulaLabel);
            this.Controls.Add(this.dataToEmbedLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElementPropCalcFieldForm";
            this.Load += new System.EventHandler(this.ElementPropCalcFieldForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalsNumericUpDown)).EndInit();
            this.outputFormatGroupBox.ResumeLayout(false);
            this.outputFormatGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label formulaLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label dataToEmbedLabel;
        private System.Windows.Forms.ComboBox dataToEmbedComboBox;
        private System.Windows.Forms.Button embedButton;
        private System.Windows.Forms.TextBox formulaTextBox;
        private System.Windows.Forms.ComboBox dataTypeComboBox;
        private System.Windows.Forms.Label decimalSepLabel;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.Label digitsLabel;
        private System.Windows.Forms.Label decimalsLabel;
        private System.Windows.Forms.NumericUpDown digitsNumericUpDown;
        private System.Windows.Forms.NumericUpDown decimalsNumericUpDown;
        private System.Windows.Forms.Label groupSepLabel;
        private System.Windows.Forms.ComboBox decimalSepComboBox;
        private System.Windows.Forms.ComboBox groupSepComboBox;
        private System.Windows.Forms.Label aaaaaaa;
        private System.Windows.Forms.TextBox previewTextBox;
        private System.Windows.Forms.GroupBox outputFormatGroupBox;
        private System.Windows.Forms.CheckBox paddingCheckBox;
        private System.Windows.Forms.Button dictButton;
    }
}
