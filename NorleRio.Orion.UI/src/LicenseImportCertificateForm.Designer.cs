namespace NorleRio.Orion.UI
{
    partial class LicenseImportCertificateForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseImportCertificateForm));
            this.licenseNumberTextBox = new System.Windows.Forms.TextBox();
            this.activationCertificateLabel = new System.Windows.Forms.Label();
            this.licenseNoLabel = new System.Windows.Forms.Label();
            this.activationCertificateTextBox = new System.Windows.Forms.TextBox();
            this.savetoFileButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.unlockCodeLabel = new System.Windows.Forms.Label();
            this.unlockCodeTextBox = new System.Windows.Forms.TextBox();
            this.activateButton = new System.Windows.Forms.Button();
            this.warningLabel = new System.Windows.Forms.Label();
            this.loadFromFileButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // licenseNumberTextBox
            // 
            this.licenseNumberTextBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.licenseNumberTextBox, "licenseNumberTextBox");
            this.licenseNumberTextBox.Name = "licenseNumberTextBox";
            this.licenseNumberTextBox.ReadOnly = true;
            // 
            // activationCertificateLabel
            // 
            resources.ApplyResources(this.activationCertificateLabel, "activationCertificateLabel");
            this.activationCertificateLabel.Name = "activationCertificateLabel";
            // 
            // licenseNoLabel
            // 
            resources.ApplyResources(this.licenseNoLabel, "licenseNoLabel");
            this.licenseNoLabel.Name = "licenseNoLabel";
            // 
            // activationCertificateTextBox
            // 
            this.activationCertificateTextBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.activationCertificateTextBox, "activationCertificateTextBox");
            this.activationCertificateTextBox.Name = "activationCertificateTextBox";
            // 
            // savetoFileButton
            // 
            resources.ApplyResources(this.savetoFileButton, "savetoFileButton");
            this.savetoFileButton.Name = "savetoFileButton";
            this.savetoFileButton.UseVisualStyleBackColor = true;
            this.savetoFileButton.Click += new System.EventHandler(this.savetoFileButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // unlockCodeLabel
            // 
            resources.ApplyResources(this.unlockCodeLabel, "unlockCodeLabel");
            this.unlockCodeLabel.Name = "unlockCodeLabel";
            // 
            // unlockCodeTextBox
            // 
            resources.ApplyResources(this.unlockCodeTextBox, "unlockCodeTextBox");
            this.unlockCodeTextBox.Name = "unlockCodeTextBox";
            this.unlockCodeTextBox.TextChanged += new System.EventHandler(this.unlockCodeTextBox_TextChanged);
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new System.EventHandler(this.activateButton_Click);
            // 
            // warningLabel
            // 
            resources.ApplyResources(this.warningLabel, "warningLabel");
            this.warningLabel.ForeColor = System.Drawing.Color.Red;
            this.warningLabel.Name = "warningLabel";
            // 
            // loadFromFileButton
            // 
            resources.ApplyResources(this.loadFromFileButton, "loadFromFileButton");
            this.loadFromFileButton.Name = "loadFromFileButton";
            this.loadFromFileButton.UseVisualStyleBackColor = true;
            this.loadFromFileButton.Click += new System.EventHandler(this.loadFromFileButton_Click);
            // 
            // LicenseImportCertificateForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.loadFromFileButton);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.unlockCodeLabel);
            this.Controls.Add(this.unlockCodeTextBox);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.licenseNumberTextBox);
            this.Controls.Add(this.activationCertificateLabel);
            this.Controls.Add(this.licenseNoLabel);
            this.Controls.Add(this.activationCertificateTextBox);
            this.Controls.Add(this.savetoFileButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseImportCertificateForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LicenseImportCertificateForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox licenseNumberTextBox;
        private System.Windows.Forms.Label activationCertificateLabel;
        private System.Windows.Forms.Label licenseNoLabel;
        private System.Windows.Forms.TextBox activationCertificateTextBox;
        private System.Windows.Forms.Button savetoFileButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label unlockCodeLabel;
        private System.Windows.Forms.TextBox unlockCodeTextBox;
        private System.Windows.Forms.Button activateButton;
        private System.Windows.Forms.Label warningLabel;
        private System.Windows.Forms.Button loadFromFileButton;
    }
}
