namespace NorleRio.Orion.UIMessageEditor
{
    partial class ElementPropertyCalcFieldChildForm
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyCalcFieldChildForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.formulaLabel = new System.Windows.Forms.Label();
            this.embedButton = new System.Windows.Forms.Button();
            this.dataToEmbedComboBox = new System.Windows.Forms.ComboBox();
            this.formulaTextBox = new System.Windows.Forms.TextBox();
            this.dataToEmbedLabel = new System.Windows.Forms.Label();
            this.outputFormatGroupBox = new System.Windows.Forms.GroupBox();
            this.dictButton = new System.Windows.Forms.Button();
            this.groupSepComboBox = new System.Windows.Forms.ComboBox();
            this.paddingCheckBox = new System.Windows.Forms.CheckBox();
            this.previewTextBox = new System.Windows.Forms.TextBox();
            this.decimalSepComboBox = new System.Windows.Forms.ComboBox();
            this.decimalsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.digitsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dataTypeComboBox = new System.Windows.Forms.ComboBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.decimalsLabel = new System.Windows.Forms.Label();
            this.decimalSepLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupSepLabel = new System.Windows.Forms.Label();
            this.digitsLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.outputFormatGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decimalsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.formulaLabel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.embedButton, 2, 1);
            this.mainTableLayoutPanel.Controls.Add(this.dataToEmbedComboBox, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.formulaTextBox, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.dataToEmbedLabel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // formulaLabel
            // 
            resources.ApplyResources(this.formulaLabel, "formulaLabel");
            this.formulaLabel.Name = "formulaLabel";
            // 
            // embedButton
            // 
            resources.ApplyResources(this.embedButton, "embedButton");
            this.embedButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.Embed_24;
            this.embedButton.Name = "embedButton";
            this.embedButton.UseVisualStyleBackColor = true;
            this.embedButton.Click += new System.EventHandler(this.embedButton_Click);
            // 
            // dataToEmbedComboBox
            // 
            resources.ApplyResources(this.dataToEmbedComboBox, "dataToEmbedComboBox");
            this.dataToEmbedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataToEmbedComboBox.DropDownWidth = 400;
            this.dataToEmbedComboBox.FormattingEnabled = true;
            this.dataToEmbedComboBox.Name = "dataToEmbedComboBox";
            // 
            // formulaTextBox
            // 
            this.mainTableLayoutPanel.SetColumnSpan(this.formulaTextBox, 2);
            resources.ApplyResources(this.formulaTextBox, "formulaTextBox");
            this.formulaTextBox.HideSelection = false;
            this.formulaTextBox.Name = "formulaTextBox";
            this.formulaTextBox.TextChanged += new System.EventHandler(this.formulaTextBox_TextChanged);
            this.formulaTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);
            this.formulaTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dataToEmbedLabel
            // 
            resources.ApplyResources(this.dataToEmbedLabel, "dataToEmbedLabel");
            this.dataToEmbedLabel.Name = "dataToEmbedLabel";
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
            this.outputFormatGroupBox.Controls.Add(this.label1);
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
            // groupSepComboBox
            // 
            this.groupSepComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.groupSepComboBox, "groupSepComboBox");
            this.groupSepComboBox.Name = "groupSepComboBox";
            this.groupSepComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // paddingCheckBox
            // 
            resources.ApplyResources(this.paddingCheckBox, "paddingCheckBox");
            this.paddingCheckBox.Name = "paddingCheckBox";
            this.paddingCheckBox.UseVisualStyleBackColor = true;
            this.paddingCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // previewTextBox
            // 
            this.previewTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.previewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.previewTextBox.HideSelection = false;
            resources.ApplyResources(this.previewTextBox, "previewTextBox");
            this.previewTextBox.Name = "previewTextBox";
            this.previewTextBox.ReadOnly = true;
            // 
            // decimalSepComboBox
            // 
            this.decimalSepComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.decimalSepComboBox, "decimalSepComboBox");
            this.decimalSepComboBox.Name = "decimalSepComboBox";
            this.decimalSepComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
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
            this.decimalsNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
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
            this.digitsNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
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
            this.dataTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // typeLabel
            // 
            resources.ApplyResources(this.typeLabel, "typeLabel");
            this.typeLabel.Name = "typeLabel";
            // 
            // decimalsLabel
            // 
            resources.ApplyResources(this.decimalsLabel, "decimalsLabel");
            this.decimalsLabel.Name = "decimalsLabel";
            // 
            // decimalSepLabel
            // 
            resources.ApplyResources(this.decimalSepLabel, "decimalSepLabel");
            this.decimalSepLabel.Name = "decimalSepLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupSepLabel
            // 
            resources.ApplyResources(this.groupSepLabel, "groupSepLabel");
            this.groupSepLabel.Name = "groupSepLabel";
            // 
            // digitsLabel
            // 
            resources.ApplyResources(this.digitsLabel, "digitsLabel");
            this.digitsLabel.Name = "digitsLabel";
            // 
            // ElementPropertyCalcFieldChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.outputFormatGroupBox);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "ElementPropertyCalcFieldChildForm";
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.outputFormatGroupBox.ResumeLayout(false);
            this.outputFormatGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decimalsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.ComboBox dataToEmbedComboBox;
        private System.Windows.Forms.TextBox formulaTextBox;
        private System.Windows.Forms.Label dataToEmbedLabel;
        private System.Windows.Forms.GroupBox outputFormatGroupBox;
        private System.Windows.Forms.ComboBox groupSepComboBox;
        private System.Windows.Forms.CheckBox paddingCheckBox;
        private System.Windows.Forms.TextBox previewTextBox;
        private System.Windows.Forms.ComboBox decimalSepComboBox;
        private System.Windows.Forms.NumericUpDown decimalsNumericUpDown;
        private System.Windows.Forms.NumericUpDown digitsNumericUpDown;
        private System.Windows.Forms.ComboBox dataTypeComboBox;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.Label decimalsLabel;
        private System.Windows.Forms.Label decimalSepLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label groupSepLabel;
        private System.Windows.Forms.Label digitsLabel;
        private System.Windows.Forms.Button embedButton;
        private System.Windows.Forms.Label formulaLabel;
        private System.Windows.Forms.Button dictButton;
    }
}
