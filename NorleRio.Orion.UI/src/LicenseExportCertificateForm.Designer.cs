namespace NorleRio.Orion.UI
{
    partial class LicenseExportCertificateForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseExportCertificateForm));
            this.closeButton = new System.Windows.Forms.Button();
            this.savetoFileButton = new System.Windows.Forms.Button();
            this.deactivateLicenseNumberLinkLabel = new System.Windows.Forms.LinkLabel();
            this.licenseNumberTextBox = new System.Windows.Forms.TextBox();
            this.deactivateCertificateCodeLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.certificateCodeTextBox = new System.Windows.Forms.TextBox();
            this.copyToClipboardButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // savetoFileButton
            // 
            resources.ApplyResources(this.savetoFileButton, "savetoFileButton");
            this.savetoFileButton.Name = "savetoFileButton";
            this.savetoFileButton.UseVisualStyleBackColor = true;
            this.savetoFileButton.Click += new System.EventHandler(this.savetoFileButton_Click);
            // 
            // deactivateLicenseNumberLinkLabel
            // 
            resources.ApplyResources(this.deactivateLicenseNumberLinkLabel, "deactivateLicenseNumberLinkLabel");
            this.deactivateLicenseNumberLinkLabel.Name = "deactivateLicenseNumberLinkLabel";
            this.deactivateLicenseNumberLinkLabel.TabStop = true;
            this.deactivateLicenseNumberLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deactivateLicenseNumberLinkLabel_LinkClicked);
            // 
            // licenseNumberTextBox
            // 
            resources.ApplyResources(this.licenseNumberTextBox, "licenseNumberTextBox");
            this.licenseNumberTextBox.Name = "licenseNumberTextBox";
            this.licenseNumberTextBox.ReadOnly = true;
            // 
            // deactivateCertificateCodeLabel
            // 
            resources.ApplyResources(this.deactivateCertificateCodeLabel, "deactivateCertificateCodeLabel");
            this.deactivateCertificateCodeLabel.Name = "deactivateCertificateCodeLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // certificateCodeTextBox
            // 
            resources.ApplyResources(this.certificateCodeTextBox, "certificateCodeTextBox");
            this.certificateCodeTextBox.Name = "certificateCodeTextBox";
            this.certificateCodeTextBox.ReadOnly = true;
            // 
            // copyToClipboardButton
            // 
            resources.ApplyResources(this.copyToClipboardButton, "copyToClipboardButton");
            this.copyToClipboardButton.Name = "copyToClipboardButton";
            this.copyToClipboardButton.UseVisualStyleBackColor = true;
            this.copyToClipboardButton.Click += new System.EventHandler(this.copyToClipboardButton_Click);
            // 
            // LicenseExportCertificateForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.copyToClipboardButton);
            this.Controls.Add(this.deactivateLicenseNumberLinkLabel);
            this.Controls.Add(this.licenseNumberTextBox);
            this.Controls.Add(this.deactivateCertificateCodeLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.certificateCodeTextBox);
            this.Controls.Add(this.savetoFileButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseExportCertificateForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LicenseExportCertificateForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button savetoFileButton;
        private System.Windows.Forms.LinkLabel deactivateLicenseNumberLinkLabel;
        private System.Windows.Forms.TextBox licenseNumberTextBox;
        private System.Windows.Forms.Label deactivateCertificateCodeLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox certificateCodeTextBox;
        private System.Windows.Forms.Button copyToClipboardButton;
    }
}
