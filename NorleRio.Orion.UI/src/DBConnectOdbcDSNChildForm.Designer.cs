namespace NorleRio.Orion.UI
{
    partial class DBConnectOdbcDSNChildForm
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
            this.dsnLabel = new System.Windows.Forms.Label();
            this.dsnComboBox = new System.Windows.Forms.ComboBox();
            this.userIDLabel = new System.Windows.Forms.Label();
            this.userIDTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.tblNamePrefixLabel = new System.Windows.Forms.Label();
            this.tblNamePrefixTextBox = new System.Windows.Forms.TextBox();
            this.tblNameSuffixLabel = new System.Windows.Forms.Label();
            this.tblNameSuffixTextBox = new System.Windows.Forms.TextBox();
            this.colNamePrefixLabel = new System.Windows.Forms.Label();
            this.colNamePrefixTextBox = new System.Windows.Forms.TextBox();
            this.colNameSuffixLabel = new System.Windows.Forms.Label();
            this.colNameSuffixTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // dsnLabel
            // 
            this.dsnLabel.AutoSize = true;
            this.dsnLabel.Location = new System.Drawing.Point(3, 6);
            this.dsnLabel.Text = "Data source (DSN):";
            this.dsnLabel.Name = "dsnLabel";
            // 
            // dsnComboBox
            // 
            this.dsnComboBox.Location = new System.Drawing.Point(130, 3);
            this.dsnComboBox.Size = new System.Drawing.Size(250, 21);
            this.dsnComboBox.Name = "dsnComboBox";
            this.dsnComboBox.TabIndex = 0;
            // 
            // userIDLabel
            // 
            this.userIDLabel.AutoSize = true;
            this.userIDLabel.Location = new System.Drawing.Point(3, 36);
            this.userIDLabel.Text = "User ID:";
            this.userIDLabel.Name = "userIDLabel";
            // 
            // userIDTextBox
            // 
            this.userIDTextBox.Location = new System.Drawing.Point(130, 33);
            this.userIDTextBox.Size = new System.Drawing.Size(250, 21);
            this.userIDTextBox.Name = "userIDTextBox";
            this.userIDTextBox.TabIndex = 1;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(3, 66);
            this.passwordLabel.Text = "Password:";
            this.passwordLabel.Name = "passwordLabel";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(130, 63);
            this.passwordTextBox.Size = new System.Drawing.Size(250, 21);
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.TabIndex = 2;
            // 
            // tblNamePrefixLabel
            // 
            this.tblNamePrefixLabel.AutoSize = true;
            this.tblNamePrefixLabel.Location = new System.Drawing.Point(3, 96);
            this.tblNamePrefixLabel.Text = "Table name prefix:";
            this.tblNamePrefixLabel.Name = "tblNamePrefixLabel";
            // 
            // tblNamePrefixTextBox
            // 
            this.tblNamePrefixTextBox.Location = new System.Drawing.Point(130, 93);
            this.tblNamePrefixTextBox.Size = new System.Drawing.Size(120, 21);
            this.tblNamePrefixTextBox.Name = "tblNamePrefixTextBox";
            this.tblNamePrefixTextBox.TabIndex = 3;
            // 
            // tblNameSuffixLabel
            // 
            this.tblNameSuffixLabel.AutoSize = true;
            this.tblNameSuffixLabel.Location = new System.Drawing.Point(3, 126);
            this.tblNameSuffixLabel.Text = "Table name suffix:";
            this.tblNameSuffixLabel.Name = "tblNameSuffixLabel";
            // 
            // tblNameSuffixTextBox
            // 
            this.tblNameSuffixTextBox.Location = new System.Drawing.Point(130, 123);
            this.tblNameSuffixTextBox.Size = new System.Drawing.Size(120, 21);
            this.tblNameSuffixTextBox.Name = "tblNameSuffixTextBox";
            this.tblNameSuffixTextBox.TabIndex = 4;
            // 
            // colNamePrefixLabel
            // 
            this.colNamePrefixLabel.AutoSize = true;
            this.colNamePrefixLabel.Location = new System.Drawing.Point(3, 156);
            this.colNamePrefixLabel.Text = "Column name prefix:";
            this.colNamePrefixLabel.Name = "colNamePrefixLabel";
            // 
            // colNamePrefixTextBox
            // 
            this.colNamePrefixTextBox.Location = new System.Drawing.Point(130, 153);
            this.colNamePrefixTextBox.Size = new System.Drawing.Size(120, 21);
            this.colNamePrefixTextBox.Name = "colNamePrefixTextBox";
            this.colNamePrefixTextBox.TabIndex = 5;
            // 
            // colNameSuffixLabel
            // 
            this.colNameSuffixLabel.AutoSize = true;
            this.colNameSuffixLabel.Location = new System.Drawing.Point(3, 186);
            this.colNameSuffixLabel.Text = "Column name suffix:";
            this.colNameSuffixLabel.Name = "colNameSuffixLabel";
            // 
            // colNameSuffixTextBox
            // 
            this.colNameSuffixTextBox.Location = new System.Drawing.Point(130, 183);
            this.colNameSuffixTextBox.Size = new System.Drawing.Size(120, 21);
            this.colNameSuffixTextBox.Name = "colNameSuffixTextBox";
            this.colNameSuffixTextBox.TabIndex = 6;
            // 
            // DBConnectOdbcDSNChildForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 216);
            this.Controls.Add(this.dsnLabel);
            this.Controls.Add(this.dsnComboBox);
            this.Controls.Add(this.userIDLabel);
            this.Controls.Add(this.userIDTextBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.tblNamePrefixLabel);
            this.Controls.Add(this.tblNamePrefixTextBox);
            this.Controls.Add(this.tblNameSuffixLabel);
            this.Controls.Add(this.tblNameSuffixTextBox);
            this.Controls.Add(this.colNamePrefixLabel);
            this.Controls.Add(this.colNamePrefixTextBox);
            this.Controls.Add(this.colNameSuffixLabel);
            this.Controls.Add(this.colNameSuffixTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBConnectOdbcDSNChildForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ODBC DSN";
            this.MinimumSize = new System.Drawing.Size(400, 216);
            this.Load += new System.EventHandler(this.DBConnectOdbcDSNChildForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label dsnLabel;
        private System.Windows.Forms.ComboBox dsnComboBox;
        private System.Windows.Forms.Label userIDLabel;
        private System.Windows.Forms.TextBox userIDTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label tblNamePrefixLabel;
        private System.Windows.Forms.TextBox tblNamePrefixTextBox;
        private System.Windows.Forms.Label tblNameSuffixLabel;
        private System.Windows.Forms.TextBox tblNameSuffixTextBox;
        private System.Windows.Forms.Label colNamePrefixLabel;
        private System.Windows.Forms.TextBox colNamePrefixTextBox;
        private System.Windows.Forms.Label colNameSuffixLabel;
        private System.Windows.Forms.TextBox colNameSuffixTextBox;
    }
}
