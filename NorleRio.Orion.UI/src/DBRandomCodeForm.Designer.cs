namespace NorleRio.Orion.UI
{
    partial class DBRandomCodeForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBRandomCodeForm));
            this.minCharCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxCharCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.charCountToLabel = new System.Windows.Forms.Label();
            this.digitCheckBox = new System.Windows.Forms.CheckBox();
            this.charactersGroupBox = new System.Windows.Forms.GroupBox();
            this.otherTextBox = new System.Windows.Forms.TextBox();
            this.otherCheckBox = new System.Windows.Forms.CheckBox();
            this.lcaseCheckBox = new System.Windows.Forms.CheckBox();
            this.ucaseCheckBox = new System.Windows.Forms.CheckBox();
            this.codeCountLabel = new System.Windows.Forms.Label();
            this.charCountLabel = new System.Windows.Forms.Label();
            this.outputFormatTextBox = new System.Windows.Forms.TextBox();
            this.outputFormatLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.samplesLabel = new System.Windows.Forms.Label();
            this.typeTabControl = new System.Windows.Forms.TabControl();
            this.stringTabPage = new System.Windows.Forms.TabPage();
            this.numbersTabPage = new System.Windows.Forms.TabPage();
            this.hexCheckBox = new System.Windows.Forms.CheckBox();
            this.maxNumberNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxNumberLabel = new System.Windows.Forms.Label();
            this.minNumberNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.minNumberLabel = new System.Windows.Forms.Label();
            this.maxNumberCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.minNumberCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.numberCountToNumericUpDown = new System.Windows.Forms.Label();
            this.numberCountLabel = new System.Windows.Forms.Label();
            this.samplesTextBox = new System.Windows.Forms.TextBox();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.totalFilesLabel = new System.Windows.Forms.Label();
            this.codesPerFileNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.limitCodesInOneFileCheckBox = new System.Windows.Forms.CheckBox();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.noDuplicateCheckBox = new System.Windows.Forms.CheckBox();
            this.totalCodesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.minCharCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxCharCountNumericUpDown)).BeginInit();
            this.charactersGroupBox.SuspendLayout();
            this.typeTabControl.SuspendLayout();
            this.stringTabPage.SuspendLayout();
            this.numbersTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxNumberNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumberNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxNumberCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumberCountNumericUpDown)).BeginInit();
            this.mainTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.codesPerFileNumericUpDown)).BeginInit();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.totalCodesNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // minCharCountNumericUpDown
            // 
            resources.ApplyResources(this.minCharCountNumericUpDown, "minCharCountNumericUpDown");
            this.minCharCountNumericUpDown.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.minCharCountNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.minCharCountNumericUpDown.Name = "minCharCountNumericUpDown";
            this.minCharCountNumericUpDown.Value = new decimal(new int[] { 8, 0, 0, 0 });
            this.minCharCountNumericUpDown.ValueChanged += new System.EventHandler(this.minCharCountNumericUpDown_ValueChanged);
            // 
            // maxCharCountNumericUpDown
            // 
            resources.ApplyResources(this.maxCharCountNumericUpDown, "maxCharCountNumericUpDown");
            this.maxCharCountNumericUpDown.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.maxCharCountNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxCharCountNumericUpDown.Name = "maxCharCountNumericUpDown";
            this.maxCharCountNumericUpDown.Value = new decimal(new int[] { 8, 0, 0, 0 });
            this.maxCharCountNumericUpDown.ValueChanged += new System.EventHandler(this.maxCharCountNumericUpDown_ValueChanged);
            // 
            // charCountToLabel
            // 
            resources.ApplyResources(this.charCountToLabel, "charCountToLabel");
            this.charCountToLabel.Name = "charCountToLabel";
            // 
            // digitCheckBox
            // 
            resources.ApplyResources(this.digitCheckBox, "digitCheckBox");
            this.digitCheckBox.Checked = true;
            this.digitCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.digitCheckBox.Name = "digitCheckBox";
            this.digitCheckBox.UseVisualStyleBackColor = true;
            this.digitCheckBox.CheckedChanged += new System.EventHandler(this.digitCheckBox_CheckedChanged);
            // 
            // charactersGroupBox
            // 
            this.charactersGroupBox.Controls.Add(this.otherTextBox);
            this.charactersGroupBox.Controls.Add(this.otherCheckBox);
            this.charactersGroupBox.Controls.Add(this.lcaseCheckBox);
            this.charactersGroupBox.Controls.Add(this.ucaseCheckBox);
            this.charactersGroupBox.Controls.Add(this.digitCheckBox);
            resources.ApplyResources(this.charactersGroupBox, "charactersGroupBox");
            this.charactersGroupBox.Name = "charactersGroupBox";
            this.charactersGroupBox.TabStop = false;
            // 
            // otherTextBox
            // 
            resources.ApplyResources(this.otherTextBox, "otherTextBox");
            this.otherTextBox.Name = "otherTextBox";
            this.otherTextBox.TextChanged += new System.EventHandler(this.otherTextBox_TextChanged);
            // 
            // otherCheckBox
            // 
            resources.ApplyResources(this.otherCheckBox, "otherCheckBox");
            this.otherCheckBox.Name = "otherCheckBox";
            this.otherCheckBox.UseVisualStyleBackColor = true;
            this.otherCheckBox.CheckedChanged += new System.EventHandler(this.otherCheckBox_CheckedChanged);
            // 
            // lcaseCheckBox
            // 
            resources.ApplyResources(this.lcaseCheckBox, "lcaseCheckBox");
            this.lcaseCheckBox.Name = "lcaseCheckBox";
            this.lcaseCheckBox.UseVisualStyleBackColor = true;
            this.lcaseCheckBox.CheckedChanged += new System.EventHandler(this.lcaseCheckBox_CheckedChanged);
            // 
            // ucaseCheckBox
            // 
            resources.ApplyResources(this.ucaseCheckBox, "ucaseCheckBox");
            this.ucaseCheckBox.Checked = true;
            this.ucaseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucaseCheckBox.Name = "ucaseCheckBox";
            this.ucaseCheckBox.UseVisualStyleBackColor = true;
            this.ucaseCheckBox.CheckedChanged += new System.EventHandler(this.ucaseCheckBox_CheckedChanged);
            // 
            // codeCountLabel
            // 
            resources.ApplyResources(this.codeCountLabel, "codeCountLabel");
            this.codeCountLabel.Name = "codeCountLabel";
            // 
            // charCountLabel
            // 
            resources.ApplyResources(this.charCountLabel, "charCountLabel");
            this.charCountLabel.Name = "charCountLabel";
            // 
            // outputFormatTextBox
            // 
            resources.ApplyResources(this.outputFormatTextBox, "outputFormatTextBox");
            this.outputFormatTextBox.Name = "outputFormatTextBox";
            // 
            // outputFormatLabel
            // 
            resources.ApplyResources(this.outputFormatLabel, "outputFormatLabel");
            this.outputFormatLabel.Name = "outputFormatLabel";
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
            // samplesLabel
            // 
            resources.ApplyResources(this.samplesLabel, "samplesLabel");
            this.samplesLabel.Name = "samplesLabel";
            // 
            // typeTabControl
            // 
            this.typeTabControl.Controls.Add(this.stringTabPage);
            this.typeTabControl.Controls.Add(this.numbersTabPage);
            resources.ApplyResources(this.typeTabControl, "typeTabControl");
            this.typeTabControl.Name = "typeTabControl";
            this.typeTabControl.SelectedIndex = 0;
            this.typeTabControl.SelectedIndexChanged += new System.EventHandler(this.typeTabControl_SelectedIndexChanged);
            this.typeTabControl.SizeChanged += new System.EventHandler(this.typeTabControl_SizeChanged);
            // 
            // stringTabPage
            // 
            this.stringTabPage.Controls.Add(this.charactersGroupBox);
            this.stringTabPage.Controls.Add(this.maxCharCountNumericUpDown);
            this.stringTabPage.Controls.Add(this.minCharCountNumericUpDown);
            this.stringTabPage.Controls.Add(this.charCountToLabel);
            this.stringTabPage.Controls.Add(this.charCountLabel);
            resources.ApplyResources(this.stringTabPage, "stringTabPage");
            this.stringTabPage.Name = "stringTabPage";
            this.stringTabPage.UseVisualStyleBackColor = true;
            // 
            // numbersTabPage
            // 
            this.numbersTabPage.Controls.Add(this.hexCheckBox);
            this.numbersTabPage.Controls.Add(this.maxNumberNumericUpDown);
            this.numbersTabPage.Controls.Add(this.maxNumberLabel);
            this.numbersTabPage.Controls.Add(this.minNumberNumericUpDown);
            this.numbersTabPage.Controls.Add(this.minNumberLabel);
            this.numbersTabPage.Controls.Add(this.maxNumberCountNumericUpDown);
            this.numbersTabPage.Controls.Add(this.minNumberCountNumericUpDown);
            this.numbersTabPage.Controls.Add(this.numberCountToNumericUpDown);
            this.numbersTabPage.Controls.Add(this.numberCountLabel);
            resources.ApplyResources(this.numbersTabPage, "numbersTabPage");
            this.numbersTabPage.Name = "numbersTabPage";
            this.numbersTabPage.UseVisualStyleBackColor = true;
            // 
            // hexCheckBox
            // 
            resources.ApplyResources(this.hexCheckBox, "hexCheckBox");
            this.hexCheckBox.Name = "hexCheckBox";
            this.hexCheckBox.UseVisualStyleBackColor = true;
            this.hexCheckBox.CheckedChanged += new System.EventHandler(this.hexCheckBox_CheckedChanged);
            // 
            // maxNumberNumericUpDown
            // 
            resources.ApplyResources(this.maxNumberNumericUpDown, "maxNumberNumericUpDown");
            this.maxNumberNumericUpDown.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.maxNumberNumericUpDown.Name = "maxNumberNumericUpDown";
            this.maxNumberNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxNumberNumericUpDown.ValueChanged += new System.EventHandler(this.maxNumberNumericUpDown_ValueChanged);
            // 
            // maxNumberLabel
            // 
            resources.ApplyResources(this.maxNumberLabel, "maxNumberLabel");
            this.maxNumberLabel.Name = "maxNumberLabel";
            // 
            // minNumberNumericUpDown
            // 
            resources.ApplyResources(this.minNumberNumericUpDown, "minNumberNumericUpDown");
            this.minNumberNumericUpDown.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.minNumberNumericUpDown.Name = "minNumberNumericUpDown";
            this.minNumberNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.minNumberNumericUpDown.ValueChanged += new System.EventHandler(this.minNumberNumericUpDown_ValueChanged);
            // 
            // minNumberLabel
            // 
            resources.ApplyResources(this.minNumberLabel, "minNumberLabel");
            this.minNumberLabel.Name = "minNumberLabel";
            // 
            // maxNumberCountNumericUpDown
            // 
            resources.ApplyResources(this.maxNumberCountNumericUpDown, "maxNumberCountNumericUpDown");
            this.maxNumberCountNumericUpDown.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.maxNumberCountNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxNumberCountNumericUpDown.Name = "maxNumberCountNumericUpDown";
            this.maxNumberCountNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxNumberCountNumericUpDown.ValueChanged += new System.EventHandler(this.maxNumberCountNumericUpDown_ValueChanged);
            // 
            // minNumberCountNumericUpDown
            // 
            resources.ApplyResources(this.minNumberCountNumericUpDown, "minNumberCountNumericUpDown");
            this.minNumberCountNumericUpDown.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.minNumberCountNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.minNumberCountNumericUpDown.Name = "minNumberCountNumericUpDown";
            this.minNumberCountNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.minNumberCountNumericUpDown.ValueChanged += new System.EventHandler(this.minNumberCountNumericUpDown_ValueChanged);
            // 
            // numberCountToNumericUpDown
            // 
            resources.ApplyResources(this.numberCountToNumericUpDown, "numberCountToNumericUpDown");
            this.numberCountToNumericUpDown.Name = "numberCountToNumericUpDown";
            // 
            // numberCountLabel
            // 
            resources.ApplyResources(this.numberCountLabel, "numberCountLabel");
            this.numberCountLabel.Name = "numberCountLabel";
            // 
            // samplesTextBox
            // 
            resources.ApplyResources(this.samplesTextBox, "samplesTextBox");
            this.samplesTextBox.Name = "samplesTextBox";
            this.samplesTextBox.ReadOnly = true;
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.tableLayoutPanel2, 0, 6);
            this.mainTableLayoutPanel.Controls.Add(this.typeTabControl, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.outputFormatLabel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.samplesTextBox, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.outputFormatTextBox, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.samplesLabel, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 7);
            this.mainTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 5);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.totalFilesLabel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.codesPerFileNumericUpDown, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.limitCodesInOneFileCheckBox, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // totalFilesLabel
            // 
            resources.ApplyResources(this.totalFilesLabel, "totalFilesLabel");
            this.totalFilesLabel.Name = "totalFilesLabel";
            // 
            // codesPerFileNumericUpDown
            // 
            resources.ApplyResources(this.codesPerFileNumericUpDown, "codesPerFileNumericUpDown");
            this.codesPerFileNumericUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.codesPerFileNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.codesPerFileNumericUpDown.Name = "codesPerFileNumericUpDown";
            this.codesPerFileNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.codesPerFileNumericUpDown.ValueChanged += new System.EventHandler(this.codesPerFileNumericUpDown_ValueChanged);
            // 
            // limitCodesInOneFileCheckBox
            // 
            resources.ApplyResources(this.limitCodesInOneFileCheckBox, "limitCodesInOneFileCheckBox");
            this.limitCodesInOneFileCheckBox.Name = "limitCodesInOneFileCheckBox";
            this.limitCodesInOneFileCheckBox.UseVisualStyleBackColor = true;
            this.limitCodesInOneFileCheckBox.CheckedChanged += new System.EventHandler(this.limitCodesInOneFileCheckBox_CheckedChanged);
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.noDuplicateCheckBox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.codeCountLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.totalCodesNumericUpDown, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // noDuplicateCheckBox
            // 
            resources.ApplyResources(this.noDuplicateCheckBox, "noDuplicateCheckBox");
            this.noDuplicateCheckBox.Name = "noDuplicateCheckBox";
            this.noDuplicateCheckBox.UseVisualStyleBackColor = true;
            // 
            // totalCodesNumericUpDown
            // 
            resources.ApplyResources(this.totalCodesNumericUpDown, "totalCodesNumericUpDown");
            this.totalCodesNumericUpDown.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.totalCodesNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.totalCodesNumericUpDown.Name = "totalCodesNumericUpDown";
            this.totalCodesNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.totalCodesNumericUpDown.ValueChanged += new System.EventHandler(this.totalCodesNumericUpDown_ValueChanged);
            // 
            // DBRandomCodeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBRandomCodeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DBRandomCodeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.minCharCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxCharCountNumericUpDown)).EndInit();
            this.charactersGroupBox.ResumeLayout(false);
            this.charactersGroupBox.PerformLayout();
            this.typeTabControl.ResumeLayout(false);
            this.stringTabPage.ResumeLayout(false);
            this.stringTabPage.PerformLayout();
            this.numbersTabPage.ResumeLayout(false);
            this.numbersTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxNumberNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumberNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxNumberCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumberCountNumericUpDown)).EndInit();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.codesPerFileNumericUpDown)).EndInit();
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.totalCodesNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NumericUpDown minCharCountNumericUpDown;
        private System.Windows.Forms.NumericUpDown maxCharCountNumericUpDown;
        private System.Windows.Forms.Label charCountToLabel;
        private System.Windows.Forms.CheckBox digitCheckBox;
        private System.Windows.Forms.GroupBox charactersGroupBox;
        private System.Windows.Forms.TextBox otherTextBox;
        private System.Windows.Forms.CheckBox otherCheckBox;
        private System.Windows.Forms.CheckBox lcaseCheckBox;
        private System.Windows.Forms.CheckBox ucaseCheckBox;
        private System.Windows.Forms.Label codeCountLabel;
        private System.Windows.Forms.Label charCountLabel;
        private System.Windows.Forms.TextBox outputFormatTextBox;
        private System.Windows.Forms.Label outputFormatLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label samplesLabel;
        private System.Windows.Forms.TabControl typeTabControl;
        private System.Windows.Forms.TabPage stringTabPage;
        private System.Windows.Forms.TabPage numbersTabPage;
        private System.Windows.Forms.NumericUpDown maxNumberCountNumericUpDown;
        private System.Windows.Forms.NumericUpDown minNumberCountNumericUpDown;
        private System.Windows.Forms.Label numberCountToNumericUpDown;
        private System.Windows.Forms.Label numberCountLabel;
        private System.Windows.Forms.TextBox samplesTextBox;
        private System.Windows.Forms.NumericUpDown maxNumberNumericUpDown;
        private System.Windows.Forms.Label maxNumberLabel;
        private System.Windows.Forms.NumericUpDown minNumberNumericUpDown;
        private System.Windows.Forms.Label minNumberLabel;
        private System.Windows.Forms.CheckBox hexCheckBox;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.CheckBox noDuplicateCheckBox;
        private System.Windows.Forms.NumericUpDown totalCodesNumericUpDown;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.NumericUpDown codesPerFileNumericUpDown;
        private System.Windows.Forms.Label totalFilesLabel;
        private System.Windows.Forms.CheckBox limitCodesInOneFileCheckBox;
    }
}
