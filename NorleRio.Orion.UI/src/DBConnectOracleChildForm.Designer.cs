namespace NorleRio.Orion.UI
{
    partial class DBConnectOracleChildForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBConnectOracleChildForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.trustedAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
            this.userIDTextBox = new System.Windows.Forms.TextBox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.userIDLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.trustedAuthenticationCheckBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.userIDTextBox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.serverLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.serverTextBox, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.userIDLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.passwordTextBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.passwordLabel, 0, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // trustedAuthenticationCheckBox
            // 
            resources.ApplyResources(this.trustedAuthenticationCheckBox, "trustedAuthenticationCheckBox");
            this.trustedAuthenticationCheckBox.Name = "trustedAuthenticationCheckBox";
            this.trustedAuthenticationCheckBox.UseVisualStyleBackColor = true;
            this.trustedAuthenticationCheckBox.CheckedChanged += new System.EventHandler(this.trustedAuthenticationCheckBox_CheckedChanged);
            // 
            // userIDTextBox
            // 
            resources.ApplyResources(this.userIDTextBox, "userIDTextBox");
            this.userIDTextBox.Name = "userIDTextBox";
            // 
            // serverLabel
            // 
            resources.ApplyResources(this.serverLabel, "serverLabel");
            this.serverLabel.Name = "serverLabel";
            // 
            // serverTextBox
            // 
            resources.ApplyResources(this.serverTextBox, "serverTextBox");
            this.serverTextBox.Name = "serverTextBox";
            // 
            // userIDLabel
            // 
            resources.ApplyResources(this.userIDLabel, "userIDLabel");
            this.userIDLabel.Name = "userIDLabel";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // DBConnectOracleChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DBConnectOracleChildForm";
            this.Load += new System.EventHandler(this.DBConnectOracleChildForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
