namespace NorleRio.Orion.UI
{
    partial class MessageCopyOfHeadOffsetForm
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

        private void InitializeComponent()
        {
            this.offsetLabel = new System.Windows.Forms.Label();
            this.offsetMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
            this.copySquidCheckCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // offsetLabel
            // 
            this.offsetLabel.AutoSize = true;
            this.offsetLabel.Location = new System.Drawing.Point(12, 18);
            this.offsetLabel.Text = "Copy offset:";
            this.offsetLabel.Name = "offsetLabel";
            // 
            // offsetMeasureUnit
            // 
            this.offsetMeasureUnit.Location = new System.Drawing.Point(120, 14);
            this.offsetMeasureUnit.Size = new System.Drawing.Size(200, 23);
            this.offsetMeasureUnit.Name = "offsetMeasureUnit";
            this.offsetMeasureUnit.TabIndex = 0;
            // 
            // copySquidCheckCheckBox
            // 
            this.copySquidCheckCheckBox.AutoSize = true;
            this.copySquidCheckCheckBox.Location = new System.Drawing.Point(120, 48);
            this.copySquidCheckCheckBox.Text = "Copy SquidCheck";
            this.copySquidCheckCheckBox.UseVisualStyleBackColor = true;
            this.copySquidCheckCheckBox.Name = "copySquidCheckCheckBox";
            this.copySquidCheckCheckBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(164, 82);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(247, 82);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 3;
            // 
            // MessageCopyOfHeadOffsetForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(334, 118);
            this.Controls.Add(this.offsetLabel);
            this.Controls.Add(this.offsetMeasureUnit);
            this.Controls.Add(this.copySquidCheckCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageCopyOfHeadOffsetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy of Head Offset";
            this.Load += new System.EventHandler(this.MessageCopyOfHeadOffsetForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label offsetLabel;
        private NorleRio.Orion.UI.UcMeasureUnit offsetMeasureUnit;
        private System.Windows.Forms.CheckBox copySquidCheckCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
