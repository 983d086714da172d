using System;

namespace NorleRio.Orion.UI
{
    partial class MessageConvertToGraphicForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageConvertToGraphicForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.dpiCorrectionCheckBox = new System.Windows.Forms.CheckBox();
            this.rotateNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.rotateLabel = new System.Windows.Forms.Label();
            this.warningLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.rotateNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            // dpiCorrectionCheckBox
            // 
            resources.ApplyResources(this.dpiCorrectionCheckBox, "dpiCorrectionCheckBox");
            this.dpiCorrectionCheckBox.Name = "dpiCorrectionCheckBox";
            this.dpiCorrectionCheckBox.UseVisualStyleBackColor = true;
            // 
            // rotateNumericUpDown
            // 
            resources.ApplyResources(this.rotateNumericUpDown, "rotateNumericUpDown");
            this.rotateNumericUpDown.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
            this.rotateNumericUpDown.Name = "rotateNumericUpDown";
            // 
            // rotateLabel
            // 
            resources.ApplyResources(this.rotateLabel, "rotateLabel");
            this.rotateLabel.Name = "rotateLabel";
            // 
            // warningLabel
            // 
            resources.ApplyResources(this.warningLabel, "warningLabel");
            this.warningLabel.Name = "warningLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MessageConvertToGraphicForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dpiCorrectionCheckBox);
            this.Controls.Add(this.rotateNumericUpDown);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rotateLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageConvertToGraphicForm";
            this.Load += new System.EventHandler(this.MessageConvertToGraphicForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rotateNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox dpiCorrectionCheckBox;
        private System.Windows.Forms.NumericUpDown rotateNumericUpDown;
        private System.Windows.Forms.Label rotateLabel;
        private System.Windows.Forms.Label warningLabel;
        private System.Windows.Forms.Label label1;
    }
}
