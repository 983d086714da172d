namespace NorleRio.Orion.UI
{
    partial class SubstrateSizeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubstrateSizeForm));
            this.widthMeasureUnit = new UcMeasureUnit();
            this.heightMeasureUnit = new UcMeasureUnit();
            this.heightLabel = new System.Windows.Forms.Label();
            this.widthLabel = new System.Windows.Forms.Label();
            this.topMarginLabel = new System.Windows.Forms.Label();
            this.topMarginMeasureUnit = new UcMeasureUnit();
            this.topMarginCommentLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.width2MeasureUnit = new UcMeasureUnit();
            this.width2Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // widthMeasureUnit
            // 
            resources.ApplyResources(this.widthMeasureUnit, "widthMeasureUnit");
            this.widthMeasureUnit.InchesValue = 0D;
            this.widthMeasureUnit.Name = "widthMeasureUnit";
            this.widthMeasureUnit.Validated += new System.EventHandler(this.widthMeasureUnit_Validated);
            // 
            // heightMeasureUnit
            // 
            resources.ApplyResources(this.heightMeasureUnit, "heightMeasureUnit");
            this.heightMeasureUnit.InchesValue = 0D;
            this.heightMeasureUnit.Name = "heightMeasureUnit";
            this.heightMeasureUnit.Validated += new System.EventHandler(this.heightMeasureUnit_Validated);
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
            // topMarginLabel
            // 
            this.topMarginLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.topMarginLabel, "topMarginLabel");
            this.topMarginLabel.Name = "topMarginLabel";
            // 
            // topMarginMeasureUnit
            // 
            resources.ApplyResources(this.topMarginMeasureUnit, "topMarginMeasureUnit");
            this.topMarginMeasureUnit.InchesValue = 0D;
            this.topMarginMeasureUnit.Name = "topMarginMeasureUnit";
            // 
            // topMarginCommentLabel
            // 
            resources.ApplyResources(this.topMarginCommentLabel, "topMarginCommentLabel");
            this.topMarginCommentLabel.BackColor = System.Drawing.Color.Transparent;
            this.topMarginCommentLabel.Name = "topMarginCommentLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // width2MeasureUnit
            // 
            resources.ApplyResources(this.width2MeasureUnit, "width2MeasureUnit");
            this.width2MeasureUnit.InchesValue = 0D;
            this.width2MeasureUnit.Name = "width2MeasureUnit";
            // 
            // width2Label
            // 
            this.width2Label.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.width2Label, "width2Label");
            this.width2Label.Name = "width2Label";
            // 
            // SubstrateSizeForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.width2MeasureUnit);
            this.Controls.Add(this.width2Label);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.widthMeasureUnit);
            this.Controls.Add(this.heightMeasureUnit);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.topMarginLabel);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.topMarginMeasureUnit);
            this.Controls.Add(this.topMarginCommentLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubstrateSizeForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SubstrateSizeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private UcMeasureUnit widthMeasureUnit;
        private UcMeasureUnit heightMeasureUnit;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.Label topMarginLabel;
        private UcMeasureUnit topMarginMeasureUnit;
        private System.Windows.Forms.Label topMarginCommentLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private UcMeasureUnit width2MeasureUnit;
        private System.Windows.Forms.Label width2Label;
    }
}
