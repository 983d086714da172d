namespace NorleRio.Orion.UI
{
    partial class PrintNodeSelectorForm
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
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.printNodesListBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 12);
            this.descriptionLabel.Size = new System.Drawing.Size(310, 30);
            this.descriptionLabel.Text = "";
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // printNodesListBox
            // 
            this.printNodesListBox.Location = new System.Drawing.Point(12, 48);
            this.printNodesListBox.Size = new System.Drawing.Size(310, 150);
            this.printNodesListBox.DoubleClick += new System.EventHandler(this.okButton_Click);
            this.printNodesListBox.Name = "printNodesListBox";
            this.printNodesListBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(164, 210);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(247, 210);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 2;
            // 
            // PrintNodeSelectorForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(334, 246);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.printNodesListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintNodeSelectorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Print Station";
            this.Load += new System.EventHandler(this.PrintNodeSelectorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.ListBox printNodesListBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
