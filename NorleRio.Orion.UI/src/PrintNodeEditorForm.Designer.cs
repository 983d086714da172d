namespace NorleRio.Orion.UI
{
    partial class PrintNodeEditorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintNodeEditorForm));
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.depthMeasureUnit = new UcMeasureUnit();
            this.heightMeasureUnit = new UcMeasureUnit();
            this.widthMeasureUnit = new UcMeasureUnit();
            this.depthLabel = new System.Windows.Forms.Label();
            this.heightLabel = new System.Windows.Forms.Label();
            this.widthLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.frontCheckBox = new System.Windows.Forms.CheckBox();
            this.backCheckBox = new System.Windows.Forms.CheckBox();
            this.rightCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.surface12CheckBox = new System.Windows.Forms.CheckBox();
            this.surface11CheckBox = new System.Windows.Forms.CheckBox();
            this.surface10CheckBox = new System.Windows.Forms.CheckBox();
            this.surface9CheckBox = new System.Windows.Forms.CheckBox();
            this.surface8CheckBox = new System.Windows.Forms.CheckBox();
            this.surface7CheckBox = new System.Windows.Forms.CheckBox();
            this.leftCheckBox = new System.Windows.Forms.CheckBox();
            this.bottomCheckBox = new System.Windows.Forms.CheckBox();
            this.topCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.printNodePicture = new System.Windows.Forms.PictureBox();
            this.substrateTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.picWidthLabel = new System.Windows.Forms.Label();
            this.picHeightLabel = new System.Windows.Forms.Label();
            this.picDepthLabel = new System.Windows.Forms.Label();
            this.picFrontLabel = new System.Windows.Forms.Label();
            this.picBackLabel = new System.Windows.Forms.Label();
            this.picTopLabel = new System.Windows.Forms.Label();
            this.picBottomLabel = new System.Windows.Forms.Label();
            this.picLeftLabel = new System.Windows.Forms.Label();
            this.picRightLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printNodePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.depthMeasureUnit);
            this.groupBox1.Controls.Add(this.heightMeasureUnit);
            this.groupBox1.Controls.Add(this.widthMeasureUnit);
            this.groupBox1.Controls.Add(this.depthLabel);
            this.groupBox1.Controls.Add(this.heightLabel);
            this.groupBox1.Controls.Add(this.widthLabel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // depthMeasureUnit
            // 
            resources.ApplyResources(this.depthMeasureUnit, "depthMeasureUnit");
            this.depthMeasureUnit.InchesValue = 0D;
            this.depthMeasureUnit.Name = "depthMeasureUnit";
            // 
            // heightMeasureUnit
            // 
            resources.ApplyResources(this.heightMeasureUnit, "heightMeasureUnit");
            this.heightMeasureUnit.InchesValue = 0D;
            this.heightMeasureUnit.Name = "heightMeasureUnit";
            // 
            // widthMeasureUnit
            // 
            resources.ApplyResources(this.widthMeasureUnit, "widthMeasureUnit");
            this.widthMeasureUnit.InchesValue = 0D;
            this.widthMeasureUnit.Name = "widthMeasureUnit";
            // 
            // depthLabel
            // 
            this.depthLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.depthLabel, "depthLabel");
            this.depthLabel.Name = "depthLabel";
            // 
            // heightLabel
            // 
            this.heightLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.heightLabel, "heightLabel");
            this.heightLabel.Name = "heightLabel";
            // 
            // widthLabel
            // 
            this.widthLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.widthLabel, "widthLabel");
            this.widthLabel.Name = "widthLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // frontCheckBox
            // 
            resources.ApplyResources(this.frontCheckBox, "frontCheckBox");
            this.frontCheckBox.Checked = true;
            this.frontCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.frontCheckBox.Name = "frontCheckBox";
            this.frontCheckBox.UseVisualStyleBackColor = true;
            // 
            // backCheckBox
            // 
            resources.ApplyResources(this.backCheckBox, "backCheckBox");
            this.backCheckBox.Name = "backCheckBox";
            this.backCheckBox.UseVisualStyleBackColor = true;
            // 
            // rightCheckBox
            // 
            resources.ApplyResources(this.rightCheckBox, "rightCheckBox");
            this.rightCheckBox.Name = "rightCheckBox";
            this.rightCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.surface12CheckBox);
            this.groupBox2.Controls.Add(this.surface11CheckBox);
            this.groupBox2.Controls.Add(this.surface10CheckBox);
            this.groupBox2.Controls.Add(this.surface9CheckBox);
            this.groupBox2.Controls.Add(this.surface8CheckBox);
            this.groupBox2.Controls.Add(this.surface7CheckBox);
            this.groupBox2.Controls.Add(this.rightCheckBox);
            this.groupBox2.Controls.Add(this.leftCheckBox);
            this.groupBox2.Controls.Add(this.bottomCheckBox);
            this.groupBox2.Controls.Add(this.topCheckBox);
            this.groupBox2.Controls.Add(this.backCheckBox);
            this.groupBox2.Controls.Add(this.frontCheckBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // surface12CheckBox
            // 
            resources.ApplyResources(this.surface12CheckBox, "surface12CheckBox");
            this.surface12CheckBox.Name = "surface12CheckBox";
            this.surface12CheckBox.UseVisualStyleBackColor = true;
            // 
            // surface11CheckBox
            // 
            resources.ApplyResources(this.surface11CheckBox, "surface11CheckBox");
            this.surface11CheckBox.Name = "surface11CheckBox";
            this.surface11CheckBox.UseVisualStyleBackColor = true;
            // 
            // surface10CheckBox
            // 
            resources.ApplyResources(this.surface10CheckBox, "surface10CheckBox");
            this.surface10CheckBox.Name = "surface10CheckBox";
            this.surface10CheckBox.UseVisualStyleBackColor = true;
            // 
            // surface9CheckBox
            // 
            resources.ApplyResources(this.surface9CheckBox, "surface9CheckBox");
            this.surface9CheckBox.Name = "surface9CheckBox";
            this.surface9CheckBox.UseVisualStyleBackColor = true;
            // 
            // surface8CheckBox
            // 
            resources.ApplyResources(this.surface8CheckBox, "surface8CheckBox");
            this.surface8CheckBox.Name = "surface8CheckBox";
            this.surface8CheckBox.UseVisualStyleBackColor = true;
            // 
            // surface7CheckBox
            // 
            resources.ApplyResources(this.surface7CheckBox, "surface7CheckBox");
            this.surface7CheckBox.Name = "surface7CheckBox";
            this.surface7CheckBox.UseVisualStyleBackColor = true;
            // 
            // leftCheckBox
            // 
            resources.ApplyResources(this.leftCheckBox, "leftCheckBox");
            this.leftCheckBox.Name = "leftCheckBox";
            this.leftCheckBox.UseVisualStyleBackColor = true;
            // 
            // bottomCheckBox
            // 
            resources.ApplyResources(this.bottomCheckBox, "bottomCheckBox");
            this.bottomCheckBox.Name = "bottomCheckBox";
            this.bottomCheckBox.UseVisualStyleBackColor = true;
            // 
            // topCheckBox
            // 
            resources.ApplyResources(this.topCheckBox, "topCheckBox");
            this.topCheckBox.Name = "topCheckBox";
            this.topCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // printNodePicture
            // 
            this.printNodePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.printNodePicture, "printNodePicture");
            this.printNodePicture.Name = "printNodePicture";
            this.printNodePicture.TabStop = false;
            // 
            // substrateTypeComboBox
            // 
            this.substrateTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.substrateTypeComboBox.DropDownWidth = 400;
            this.substrateTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.substrateTypeComboBox, "substrateTypeComboBox");
            this.substrateTypeComboBox.Name = "substrateTypeComboBox";
            this.substrateTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.substrateTypeComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // picWidthLabel
            // 
            resources.ApplyResources(this.picWidthLabel, "picWidthLabel");
            this.picWidthLabel.BackColor = System.Drawing.Color.Transparent;
            this.picWidthLabel.Name = "picWidthLabel";
            // 
            // picHeightLabel
            // 
            resources.ApplyResources(this.picHeightLabel, "picHeightLabel");
            this.picHeightLabel.BackColor = System.Drawing.Color.Transparent;
            this.picHeightLabel.Name = "picHeightLabel";
            // 
            // picDepthLabel
            // 
            resources.ApplyResources(this.picDepthLabel, "picDepthLabel");
            this.picDepthLabel.BackColor = System.Drawing.Color.Transparent;
            this.picDepthLabel.Name = "picDepthLabel";
            // 
            // picFrontLabel
            // 
            resources.ApplyResources(this.picFrontLabel, "picFrontLabel");
            this.picFrontLabel.BackColor = System.Drawing.Color.Transparent;
            this.picFrontLabel.ForeColor = System.Drawing.Color.Green;
            this.picFrontLabel.Name = "picFrontLabel";
            // 
            // picBackLabel
            // 
            resources.ApplyResources(this.picBackLabel, "picBackLabel");
            this.picBackLabel.BackColor = System.Drawing.Color.Transparent;
            this.picBackLabel.ForeColor = System.Drawing.Color.Green;
            this.picBackLabel.Name = "picBackLabel";
            // 
            // picTopLabel
            // 
            resources.ApplyResources(this.picTopLabel, "picTopLabel");
            this.picTopLabel.BackColor = System.Drawing.Color.Transparent;
            this.picTopLabel.ForeColor = System.Drawing.Color.Green;
            this.picTopLabel.Name = "picTopLabel";
            // 
            // picBottomLabel
            // 
            resources.ApplyResources(this.picBottomLabel, "picBottomLabel");
            this.picBottomLabel.BackColor = System.Drawing.Color.Transparent;
            this.picBottomLabel.ForeColor = System.Drawing.Color.Green;
            this.picBottomLabel.Name = "picBottomLabel";
            // 
            // picLeftLabel
            // 
            resources.ApplyResources(this.picLeftLabel, "picLeftLabel");
            this.picLeftLabel.BackColor = System.Drawing.Color.Transparent;
            this.picLeftLabel.ForeColor = System.Drawing.Color.Green;
            this.picLeftLabel.Name = "picLeftLabel";
            // 
            // picRightLabel
            // 
            resources.ApplyResources(this.picRightLabel, "picRightLabel");
            this.picRightLabel.BackColor = System.Drawing.Color.Transparent;
            this.picRightLabel.ForeColor = System.Drawing.Color.Green;
            this.picRightLabel.Name = "picRightLabel";
            // 
            // PrintNodeEditorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.picDepthLabel);
            this.Controls.Add(this.picHeightLabel);
            this.Controls.Add(this.picRightLabel);
            this.Controls.Add(this.picLeftLabel);
            this.Controls.Add(this.picBottomLabel);
            this.Controls.Add(this.picTopLabel);
            this.Controls.Add(this.picBackLabel);
            this.Controls.Add(this.picFrontLabel);
            this.Controls.Add(this.picWidthLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.substrateTypeComboBox);
            this.Controls.Add(this.printNodePicture);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintNodeEditorForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrintNodeEditorForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printNodePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label depthLabel;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox frontCheckBox;
        private System.Windows.Forms.CheckBox backCheckBox;
        private System.Windows.Forms.CheckBox rightCheckBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox leftCheckBox;
        private System.Windows.Forms.CheckBox bottomCheckBox;
        private System.Windows.Forms.CheckBox topCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.PictureBox printNodePicture;
        private UcMeasureUnit widthMeasureUnit;
        private UcMeasureUnit depthMeasureUnit;
        private UcMeasureUnit heightMeasureUnit;
        private System.Windows.Forms.ComboBox substrateTypeComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label picWidthLabel;
        private System.Windows.Forms.Label picHeightLabel;
        private System.Windows.Forms.Label picDepthLabel;
        private System.Windows.Forms.Label picFrontLabel;
        private System.Windows.Forms.Label picBackLabel;
        private System.Windows.Forms.Label picTopLabel;
        private System.Windows.Forms.Label picBottomLabel;
        private System.Windows.Forms.Label picLeftLabel;
        private System.Windows.Forms.Label picRightLabel;
        private System.Windows.Forms.CheckBox surface12CheckBox;
        private System.Windows.Forms.CheckBox surface11CheckBox;
        private System.Windows.Forms.CheckBox surface10CheckBox;
        private System.Windows.Forms.CheckBox surface9CheckBox;
        private System.Windows.Forms.CheckBox surface8CheckBox;
        private System.Windows.Forms.CheckBox surface7CheckBox;
    }
}
