namespace NorleRio.Orion.UI
{
    partial class UserChangePasswordForm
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
            this.loginIDLabel = new System.Windows.Forms.Label();
            this.loginIDTextBox = new System.Windows.Forms.TextBox();
            this.oldPasswordLabel = new System.Windows.Forms.Label();
            this.oldPasswordTextBox = new System.Windows.Forms.TextBox();
            this.newPasswordLabel = new System.Windows.Forms.Label();
            this.newPasswordTextBox = new System.Windows.Forms.TextBox();
            this.confirmPasswordLabel = new System.Windows.Forms.Label();
            this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // loginIDLabel
            // 
            this.loginIDLabel.AutoSize = true;
            this.loginIDLabel.Location = new System.Drawing.Point(12, 18);
            this.loginIDLabel.Text = "Login ID:";
            this.loginIDLabel.Name = "loginIDLabel";
            // 
            // loginIDTextBox
            // 
            this.loginIDTextBox.Location = new System.Drawing.Point(130, 15);
            this.loginIDTextBox.Size = new System.Drawing.Size(190, 21);
            this.loginIDTextBox.ReadOnly = true;
            this.loginIDTextBox.Name = "loginIDTextBox";
            this.loginIDTextBox.TabIndex = 0;
            // 
            // oldPasswordLabel
            // 
            this.oldPasswordLabel.AutoSize = true;
            this.oldPasswordLabel.Location = new System.Drawing.Point(12, 50);
            this.oldPasswordLabel.Text = "Current password:";
            this.oldPasswordLabel.Name = "oldPasswordLabel";
            // 
            // oldPasswordTextBox
            // 
            this.oldPasswordTextBox.Location = new System.Drawing.Point(130, 47);
            this.oldPasswordTextBox.Size = new System.Drawing.Size(190, 21);
            this.oldPasswordTextBox.PasswordChar = '*';
            this.oldPasswordTextBox.Name = "oldPasswordTextBox";
            this.oldPasswordTextBox.TabIndex = 1;
            // 
            // newPasswordLabel
            // 
            this.newPasswordLabel.AutoSize = true;
            this.newPasswordLabel.Location = new System.Drawing.Point(12, 82);
            this.newPasswordLabel.Text = "New password:";
            this.newPasswordLabel.Name = "newPasswordLabel";
            // 
            // newPasswordTextBox
            // 
            this.newPasswordTextBox.Location = new System.Drawing.Point(130, 79);
            this.newPasswordTextBox.Size = new System.Drawing.Size(190, 21);
            this.newPasswordTextBox.PasswordChar = '*';
            this.newPasswordTextBox.Name = "newPasswordTextBox";
            this.newPasswordTextBox.TabIndex = 2;
            // 
            // confirmPasswordLabel
            // 
            this.confirmPasswordLabel.AutoSize = true;
            this.confirmPasswordLabel.Location = new System.Drawing.Point(12, 114);
            this.confirmPasswordLabel.Text = "Confirm password:";
            this.confirmPasswordLabel.Name = "confirmPasswordLabel";
            // 
            // confirmPasswordTextBox
            // 
            this.confirmPasswordTextBox.Location = new System.Drawing.Point(130, 111);
            this.confirmPasswordTextBox.Size = new System.Drawing.Size(190, 21);
            this.confirmPasswordTextBox.PasswordChar = '*';
            this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
            this.confirmPasswordTextBox.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(164, 152);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 4;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(247, 152);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 5;
            // 
            // UserChangePasswordForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(334, 190);
            this.Controls.Add(this.loginIDLabel);
            this.Controls.Add(this.loginIDTextBox);
            this.Controls.Add(this.oldPasswordLabel);
            this.Controls.Add(this.oldPasswordTextBox);
            this.Controls.Add(this.newPasswordLabel);
            this.Controls.Add(this.newPasswordTextBox);
            this.Controls.Add(this.confirmPasswordLabel);
            this.Controls.Add(this.confirmPasswordTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserChangePasswordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Password";
            this.Load += new System.EventHandler(this.UserChangePasswordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label loginIDLabel;
        private System.Windows.Forms.TextBox loginIDTextBox;
        private System.Windows.Forms.Label oldPasswordLabel;
        private System.Windows.Forms.TextBox oldPasswordTextBox;
        private System.Windows.Forms.Label newPasswordLabel;
        private System.Windows.Forms.TextBox newPasswordTextBox;
        private System.Windows.Forms.Label confirmPasswordLabel;
        private System.Windows.Forms.TextBox confirmPasswordTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
