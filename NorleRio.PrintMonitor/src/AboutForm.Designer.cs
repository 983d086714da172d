namespace NorleRio.PrintMonitor
{
    partial class AboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.appNameLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.IPWarningLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.orionLibVersionLabel = new System.Windows.Forms.Label();
            this.rightsLabel = new System.Windows.Forms.Label();
            this.checkUpdateButton = new System.Windows.Forms.Button();
            this.registrationPanel = new System.Windows.Forms.Panel();
            this.licenseKeyTextBox = new System.Windows.Forms.TextBox();
            this.registeredUserLabel = new System.Windows.Forms.Label();
            this.registeredUserTitleLabel = new System.Windows.Forms.Label();
            this.licenseKeyTitleLabel = new System.Windows.Forms.Label();
            this.registerButton = new System.Windows.Forms.Button();
            this.registrationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // appNameLabel
            // 
            resources.ApplyResources(this.appNameLabel, "appNameLabel");
            this.appNameLabel.Name = "appNameLabel";
            // 
            // versionLabel
            // 
            resources.ApplyResources(this.versionLabel, "versionLabel");
            this.versionLabel.Name = "versionLabel";
            // 
            // copyrightLabel
            // 
            resources.ApplyResources(this.copyrightLabel, "copyrightLabel");
            this.copyrightLabel.Name = "copyrightLabel";
            // 
            // IPWarningLabel
            // 
            resources.ApplyResources(this.IPWarningLabel, "IPWarningLabel");
            this.IPWarningLabel.Name = "IPWarningLabel";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // orionLibVersionLabel
            // 
            resources.ApplyResources(this.orionLibVersionLabel, "orionLibVersionLabel");
            this.orionLibVersionLabel.Name = "orionLibVersionLabel";
            // 
            // rightsLabel
            // 
            resources.ApplyResources(this.rightsLabel, "rightsLabel");
            this.rightsLabel.Name = "rightsLabel";
            // 
            // checkUpdateButton
            // 
            this.checkUpdateButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.checkUpdateButton, "checkUpdateButton");
            this.checkUpdateButton.Name = "checkUpdateButton";
            this.checkUpdateButton.UseVisualStyleBackColor = true;
            this.checkUpdateButton.Click += new System.EventHandler(this.checkUpdateButton_Click);
            // 
            // registrationPanel
            // 
            this.registrationPanel.Controls.Add(this.licenseKeyTextBox);
            this.registrationPanel.Controls.Add(this.registeredUserLabel);
            this.registrationPanel.Controls.Add(this.registeredUserTitleLabel);
            this.registrationPanel.Controls.Add(this.licenseKeyTitleLabel);
            this.registrationPanel.Controls.Add(this.registerButton);
            resources.ApplyResources(this.registrationPanel, "registrationPanel");
            this.registrationPanel.Name = "registrationPanel";
            // 
            // licenseKeyTextBox
            // 
            this.licenseKeyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.licenseKeyTextBox, "licenseKeyTextBox");
            this.licenseKeyTextBox.Name = "licenseKeyTextBox";
            this.licenseKeyTextBox.ReadOnly = true;
            // 
            // registeredUserLabel
            // 
            resources.ApplyResources(this.registeredUserLabel, "registeredUserLabel");
            this.registeredUserLabel.Name = "registeredUserLabel";
            // 
            // registeredUserTitleLabel
            // 
            resources.ApplyResources(this.registeredUserTitleLabel, "registeredUserTitleLabel");
            this.registeredUserTitleLabel.Name = "registeredUserTitleLabel";
            // 
            // licenseKeyTitleLabel
            // 
            resources.ApplyResources(this.licenseKeyTitleLabel, "licenseKeyTitleLabel");
            this.licenseKeyTitleLabel.Name = "licenseKeyTitleLabel";
            // 
            // registerButton
            // 
            resources.ApplyResources(this.registerButton, "registerButton");
            this.registerButton.Name = "registerButton";
            this.registerButton.UseVisualStyleBackColor = true;
            this.registerButton.Click += new System.EventHandler(this.registerButton_Click);
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.Controls.Add(this.registrationPanel);
            this.Controls.Add(this.orionLibVersionLabel);
            this.Controls.Add(this.rightsLabel);
            this.Controls.Add(this.checkUpdateButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.IPWarningLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.appNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.HelpAboutForm_Load);
            this.registrationPanel.ResumeLayout(false);
            this.registrationPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label appNameLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label copyrightLabel;
        private System.Windows.Forms.Label IPWarningLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label orionLibVersionLabel;
        private System.Windows.Forms.Label rightsLabel;
        private System.Windows.Forms.Button checkUpdateButton;
        private System.Windows.Forms.Panel registrationPanel;
        private System.Windows.Forms.TextBox licenseKeyTextBox;
        private System.Windows.Forms.Label registeredUserLabel;
        private System.Windows.Forms.Label registeredUserTitleLabel;
        private System.Windows.Forms.Label licenseKeyTitleLabel;
        private System.Windows.Forms.Button registerButton;
    }
}
