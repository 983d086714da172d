namespace NorleRio.Orion.UI
{
    partial class PrinterOperatorPasscodeForm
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
            this.printerLabel = new System.Windows.Forms.Label();
            this.currentCodeLabel = new System.Windows.Forms.Label();
            this.currentCodeTextBox = new System.Windows.Forms.TextBox();
            this.newCodeLabel = new System.Windows.Forms.Label();
            this.newCodeTextBox = new System.Windows.Forms.TextBox();
            this.confirmCodeLabel = new System.Windows.Forms.Label();
            this.confirmCodeTextBox = new System.Windows.Forms.TextBox();
            this.settingsLabel = new System.Windows.Forms.Label();
            this.settingsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.clearButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // printerLabel
            // 
            this.printerLabel.Location = new System.Drawing.Point(12, 12);
            this.printerLabel.Size = new System.Drawing.Size(330, 15);
            this.printerLabel.Text = "";
            this.printerLabel.Name = "printerLabel";
            // 
            // currentCodeLabel
            // 
            this.currentCodeLabel.AutoSize = true;
            this.currentCodeLabel.Location = new System.Drawing.Point(12, 40);
            this.currentCodeLabel.Text = "Current passcode:";
            this.currentCodeLabel.Name = "currentCodeLabel";
            // 
            // currentCodeTextBox
            // 
            this.currentCodeTextBox.Location = new System.Drawing.Point(140, 37);
            this.currentCodeTextBox.Size = new System.Drawing.Size(202, 21);
            this.currentCodeTextBox.PasswordChar = '*';
            this.currentCodeTextBox.Name = "currentCodeTextBox";
            this.currentCodeTextBox.TabIndex = 0;
            // 
            // newCodeLabel
            // 
            this.newCodeLabel.AutoSize = true;
            this.newCodeLabel.Location = new System.Drawing.Point(12, 70);
            this.newCodeLabel.Text = "New passcode:";
            this.newCodeLabel.Name = "newCodeLabel";
            // 
            // newCodeTextBox
            // 
            this.newCodeTextBox.Location = new System.Drawing.Point(140, 67);
            this.newCodeTextBox.Size = new System.Drawing.Size(202, 21);
            this.newCodeTextBox.PasswordChar = '*';
            this.newCodeTextBox.Name = "newCodeTextBox";
            this.newCodeTextBox.TabIndex = 1;
            // 
            // confirmCodeLabel
            // 
            this.confirmCodeLabel.AutoSize = true;
            this.confirmCodeLabel.Location = new System.Drawing.Point(12, 100);
            this.confirmCodeLabel.Text = "Confirm passcode:";
            this.confirmCodeLabel.Name = "confirmCodeLabel";
            // 
            // confirmCodeTextBox
            // 
            this.confirmCodeTextBox.Location = new System.Drawing.Point(140, 97);
            this.confirmCodeTextBox.Size = new System.Drawing.Size(202, 21);
            this.confirmCodeTextBox.PasswordChar = '*';
            this.confirmCodeTextBox.Name = "confirmCodeTextBox";
            this.confirmCodeTextBox.TabIndex = 2;
            // 
            // settingsLabel
            // 
            this.settingsLabel.AutoSize = true;
            this.settingsLabel.Location = new System.Drawing.Point(12, 130);
            this.settingsLabel.Text = "Protected settings:";
            this.settingsLabel.Name = "settingsLabel";
            // 
            // settingsCheckedListBox
            // 
            this.settingsCheckedListBox.Location = new System.Drawing.Point(12, 150);
            this.settingsCheckedListBox.Size = new System.Drawing.Size(330, 110);
            this.settingsCheckedListBox.CheckOnClick = true;
            this.settingsCheckedListBox.Name = "settingsCheckedListBox";
            this.settingsCheckedListBox.TabIndex = 3;
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(12, 272);
            this.clearButton.Size = new System.Drawing.Size(100, 25);
            this.clearButton.Text = "Clear Passcode";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            this.clearButton.Name = "clearButton";
            this.clearButton.TabIndex = 4;
            // 
            // exportButton
            // 
            this.exportButton.Location = new System.Drawing.Point(118, 272);
            this.exportButton.Size = new System.Drawing.Size(100, 25);
            this.exportButton.Text = "Export to USB";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            this.exportButton.Name = "exportButton";
            this.exportButton.TabIndex = 5;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(184, 306);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 6;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(267, 306);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 7;
            // 
            // PrinterOperatorPasscodeForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(354, 342);
            this.Controls.Add(this.printerLabel);
            this.Controls.Add(this.currentCodeLabel);
            this.Controls.Add(this.currentCodeTextBox);
            this.Controls.Add(this.newCodeLabel);
            this.Controls.Add(this.newCodeTextBox);
            this.Controls.Add(this.confirmCodeLabel);
            this.Controls.Add(this.confirmCodeTextBox);
            this.Controls.Add(this.settingsLabel);
            this.Controls.Add(this.settingsCheckedListBox);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterOperatorPasscodeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Operator Passcode";
            this.Load += new System.EventHandler(this.PrinterOperatorPasscodeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label printerLabel;
        private System.Windows.Forms.Label currentCodeLabel;
        private System.Windows.Forms.TextBox currentCodeTextBox;
        private System.Windows.Forms.Label newCodeLabel;
        private System.Windows.Forms.TextBox newCodeTextBox;
        private System.Windows.Forms.Label confirmCodeLabel;
        private System.Windows.Forms.TextBox confirmCodeTextBox;
        private System.Windows.Forms.Label settingsLabel;
        private System.Windows.Forms.CheckedListBox settingsCheckedListBox;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
