using System;
using System.Windows.Forms;

namespace NorleRio.Orion
{
    partial class ShowHideOptionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowHideOptionsForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.pdfImportOptionsCheckBox = new System.Windows.Forms.CheckBox();
            this.inkUsageMaxSpeedAlertCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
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
            // pdfImportOptionsCheckBox
            // 
            resources.ApplyResources(this.pdfImportOptionsCheckBox, "pdfImportOptionsCheckBox");
            this.pdfImportOptionsCheckBox.Name = "pdfImportOptionsCheckBox";
            this.pdfImportOptionsCheckBox.UseVisualStyleBackColor = true;
            // 
            // inkUsageMaxSpeedAlertCheckBox
            // 
            resources.ApplyResources(this.inkUsageMaxSpeedAlertCheckBox, "inkUsageMaxSpeedAlertCheckBox");
            this.inkUsageMaxSpeedAlertCheckBox.Name = "inkUsageMaxSpeedAlertCheckBox";
            this.inkUsageMaxSpeedAlertCheckBox.UseVisualStyleBackColor = true;
            // 
            // ShowHideOptionsForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.inkUsageMaxSpeedAlertCheckBox);
            this.Controls.Add(this.pdfImportOptionsCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowHideOptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ShowHideOptionsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button cancelButton;
        private Button okButton;
        private CheckBox pdfImportOptionsCheckBox;
        private CheckBox inkUsageMaxSpeedAlertCheckBox;
    }
}
