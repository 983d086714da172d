namespace NorleRio.Orion.UI
{
    partial class DBConnectOdbcDSNFileChildForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBConnectOdbcDSNFileChildForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.colNameSuffixTextBox = new System.Windows.Forms.TextBox();
            this.colNamePrefixTextBox = new System.Windows.Forms.TextBox();
            this.tblNameSuffixTextBox = new System.Windows.Forms.TextBox();
            this.tblNamePrefixTextBox = new System.Windows.Forms.TextBox();
            this.colNamePrefixLabel = new System.Windows.Forms.Label();
            this.colNameSuffixLabel = new System.Windows.Forms.Label();
            this.tblNameSuffixLabel = new System.Windows.Forms.Label();
            this.tblNamePrefixLabel = new System.Windows.Forms.Label();
            this.browseButton = new System.Windows.Forms.Button();
            this.userIDTextBox = new System.Windows.Forms.TextBox();
            this.dsnLabel = new System.Windows.Forms.Label();
            this.dsnTextBox = new System.Windows.Forms.TextBox();
            this.userIDLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.colNameSuffixTextBox, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.colNamePrefixTextBox, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.tblNameSuffixTextBox, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.tblNamePrefixTextBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.colNamePrefixLabel, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.colNameSuffixLabel, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.tblNameSuffixLabel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.tblNamePrefixLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.browseButton, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.userIDTextBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.dsnLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.dsnTextBox, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.userIDLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.passwordTextBox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.passwordLabel, 0, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // colNameSuffixTextBox
            // 
            resources.ApplyResources(this.colNameSuffixTextBox, "colNameSuffixTextBox");
            this.colNameSuffixTextBox.Name = "colNameSuffixTextBox";
            // 
            // colNamePrefixTextBox
            // 
            resources.ApplyResources(this.colNamePrefixTextBox, "colNamePrefixTextBox");
            this.colNamePrefixTextBox.Name = "colNamePrefixTextBox";
            // 
            // tblNameSuffixTextBox
            // 
            resources.ApplyResources(this.tblNameSuffixTextBox, "tblNameSuffixTextBox");
            this.tblNameSuffixTextBox.Name = "tblNameSuffixTextBox";
            // 
            // tblNamePrefixTextBox
            // 
            resources.ApplyResources(this.tblNamePrefixTextBox, "tblNamePrefixTextBox");
            this.tblNamePrefixTextBox.Name = "tblNamePrefixTextBox";
            // 
            // colNamePrefixLabel
            // 
            resources.ApplyResources(this.colNamePrefixLabel, "colNamePrefixLabel");
            this.colNamePrefixLabel.Name = "colNamePrefixLabel";
            // 
            // colNameSuffixLabel
            // 
            resources.ApplyResources(this.colNameSuffixLabel, "colNameSuffixLabel");
            this.colNameSuffixLabel.Name = "colNameSuffixLabel";
            // 
            // tblNameSuffixLabel
            // 
            resources.ApplyResources(this.tblNameSuffixLabel, "tblNameSuffixLabel");
            this.tblNameSuffixLabel.Name = "tblNameSuffixLabel";
            // 
            // tblNamePrefixLabel
            // 
            resources.ApplyResources(this.tblNamePrefixLabel, "tblNamePrefixLabel");
            this.tblNamePrefixLabel.Name = "tblNamePrefixLabel";
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // userIDTextBox
            // 
            resources.ApplyResources(this.userIDTextBox, "userIDTextBox");
            this.userIDTextBox.Name = "userIDTextBox";
            // 
            // dsnLabel
            // 
            resources.ApplyResources(this.dsnLabel, "dsnLabel");
            this.dsnLabel.Name = "dsnLabel";
            // 
            // dsnTextBox
            // 
            resources.ApplyResources(this.dsnTextBox, "dsnTextBox");
            this.dsnTextBox.Name = "dsnTextBox";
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
            // DBConnectOdbcDSNFileChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DBConnectOdbcDSNFileChildForm";
            this.Load += new System.EventHandler(this.DBConnectOdbcDSNFileChildForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TextBox userIDTextBox;
        private System.Windows.Forms.Label userIDLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label dsnLabel;
        private System.Windows.Forms.TextBox dsnTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.TextBox colNameSuffixTextBox;
        private System.Windows.Forms.TextBox colNamePrefixTextBox;
        private System.Windows.Forms.TextBox tblNameSuffixTextBox;
        private System.Windows.Forms.TextBox tblNamePrefixTextBox;
        private System.Windows.Forms.Label colNamePrefixLabel;
        private System.Windows.Forms.Label colNameSuffixLabel;
        private System.Windows.Forms.Label tblNameSuffixLabel;
        private System.Windows.Forms.Label tblNamePrefixLabel;
    }
}
