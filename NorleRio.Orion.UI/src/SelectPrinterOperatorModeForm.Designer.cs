namespace NorleRio.Orion.UI
{
    partial class SelectPrinterOperatorModeForm
    {
        private System.Windows.Forms.RadioButton persistRadioButton;
        private System.Windows.Forms.RadioButton onRadioButton;
        private System.Windows.Forms.RadioButton offRadioButton;
        private System.Windows.Forms.Label persistLabel;
        private System.Windows.Forms.Label onLabel;
        private System.Windows.Forms.Label offLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.PictureBox persistPictureBox;
        private System.Windows.Forms.PictureBox onPictureBox;
        private System.Windows.Forms.PictureBox offPictureBox;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPrinterOperatorModeForm));
            this.persistRadioButton = new System.Windows.Forms.RadioButton();
            this.onRadioButton = new System.Windows.Forms.RadioButton();
            this.offRadioButton = new System.Windows.Forms.RadioButton();
            this.persistLabel = new System.Windows.Forms.Label();
            this.onLabel = new System.Windows.Forms.Label();
            this.offLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.persistPictureBox = new System.Windows.Forms.PictureBox();
            this.onPictureBox = new System.Windows.Forms.PictureBox();
            this.offPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.persistPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.onPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.offPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // persistRadioButton
            // 
            resources.ApplyResources(this.persistRadioButton, "persistRadioButton");
            this.persistRadioButton.Name = "persistRadioButton";
            this.persistRadioButton.UseVisualStyleBackColor = true;
            // 
            // onRadioButton
            // 
            resources.ApplyResources(this.onRadioButton, "onRadioButton");
            this.onRadioButton.Checked = true;
            this.onRadioButton.Name = "onRadioButton";
            this.onRadioButton.TabStop = true;
            this.onRadioButton.UseVisualStyleBackColor = true;
            // 
            // offRadioButton
            // 
            resources.ApplyResources(this.offRadioButton, "offRadioButton");
            this.offRadioButton.Name = "offRadioButton";
            this.offRadioButton.UseVisualStyleBackColor = true;
            // 
            // persistLabel
            // 
            resources.ApplyResources(this.persistLabel, "persistLabel");
            this.persistLabel.Name = "persistLabel";
            // 
            // onLabel
            // 
            resources.ApplyResources(this.onLabel, "onLabel");
            this.onLabel.Name = "onLabel";
            // 
            // offLabel
            // 
            resources.ApplyResources(this.offLabel, "offLabel");
            this.offLabel.Name = "offLabel";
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
            // persistPictureBox
            // 
            this.persistPictureBox.Image = global::NorleRio.Orion.UI.Properties.Resources.Status_OpMode_Persistent;
            resources.ApplyResources(this.persistPictureBox, "persistPictureBox");
            this.persistPictureBox.Name = "persistPictureBox";
            this.persistPictureBox.TabStop = false;
            // 
            // onPictureBox
            // 
            this.onPictureBox.Image = global::NorleRio.Orion.UI.Properties.Resources.Status_OpMode_On;
            resources.ApplyResources(this.onPictureBox, "onPictureBox");
            this.onPictureBox.Name = "onPictureBox";
            this.onPictureBox.TabStop = false;
            // 
            // offPictureBox
            // 
            this.offPictureBox.Image = global::NorleRio.Orion.UI.Properties.Resources.Status_OpMode_Off;
            resources.ApplyResources(this.offPictureBox, "offPictureBox");
            this.offPictureBox.Name = "offPictureBox";
            this.offPictureBox.TabStop = false;
            // 
            // SelectPrinterOperatorModeForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.offPictureBox);
            this.Controls.Add(this.onPictureBox);
            this.Controls.Add(this.persistPictureBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.offLabel);
            this.Controls.Add(this.onLabel);
            this.Controls.Add(this.persistLabel);
            this.Controls.Add(this.offRadioButton);
            this.Controls.Add(this.onRadioButton);
            this.Controls.Add(this.persistRadioButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPrinterOperatorModeForm";
            this.Load += new System.EventHandler(this.PrinterSelectOperatorModeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.persistPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.onPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
