namespace NorleRio.Orion.UI
{
    partial class DBConnectExcelChildForm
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
            this.fileLabel = new System.Windows.Forms.Label();
            this.fileTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.hasHeaderRowCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(3, 6);
            this.fileLabel.Text = "Excel file:";
            this.fileLabel.Name = "fileLabel";
            // 
            // fileTextBox
            // 
            this.fileTextBox.Location = new System.Drawing.Point(90, 3);
            this.fileTextBox.Size = new System.Drawing.Size(220, 21);
            this.fileTextBox.Name = "fileTextBox";
            this.fileTextBox.TabIndex = 0;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(316, 2);
            this.browseButton.Size = new System.Drawing.Size(64, 25);
            this.browseButton.Text = "...";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            this.browseButton.Name = "browseButton";
            this.browseButton.TabIndex = 1;
            // 
            // hasHeaderRowCheckBox
            // 
            this.hasHeaderRowCheckBox.AutoSize = true;
            this.hasHeaderRowCheckBox.Location = new System.Drawing.Point(90, 36);
            this.hasHeaderRowCheckBox.Text = "First row contains column names";
            this.hasHeaderRowCheckBox.UseVisualStyleBackColor = true;
            this.hasHeaderRowCheckBox.Name = "hasHeaderRowCheckBox";
            this.hasHeaderRowCheckBox.TabIndex = 2;
            // 
            // DBConnectExcelChildForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 64);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.fileTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.hasHeaderRowCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBConnectExcelChildForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Excel";
            this.MinimumSize = new System.Drawing.Size(400, 64);
            this.Load += new System.EventHandler(this.DBConnectExcelChildForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label fileLabel;
        private System.Windows.Forms.TextBox fileTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.CheckBox hasHeaderRowCheckBox;
    }
}
