namespace NorleRio.Orion.UI
{
    partial class PrinterPrintheadSelectorForm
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
            this.selectLabel = new System.Windows.Forms.Label();
            this.printheadsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // printerLabel
            // 
            this.printerLabel.Location = new System.Drawing.Point(12, 12);
            this.printerLabel.Size = new System.Drawing.Size(310, 15);
            this.printerLabel.Text = "";
            this.printerLabel.Name = "printerLabel";
            // 
            // selectLabel
            // 
            this.selectLabel.AutoSize = true;
            this.selectLabel.Location = new System.Drawing.Point(12, 34);
            this.selectLabel.Text = "Select the printheads to add:";
            this.selectLabel.Name = "selectLabel";
            // 
            // printheadsCheckedListBox
            // 
            this.printheadsCheckedListBox.Location = new System.Drawing.Point(12, 54);
            this.printheadsCheckedListBox.Size = new System.Drawing.Size(310, 120);
            this.printheadsCheckedListBox.CheckOnClick = true;
            this.printheadsCheckedListBox.Name = "printheadsCheckedListBox";
            this.printheadsCheckedListBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(164, 186);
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
            this.cancelButton.Location = new System.Drawing.Point(247, 186);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 2;
            // 
            // PrinterPrintheadSelectorForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(334, 222);
            this.Controls.Add(this.printerLabel);
            this.Controls.Add(this.selectLabel);
            this.Controls.Add(this.printheadsCheckedListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterPrintheadSelectorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Printheads";
            this.Load += new System.EventHandler(this.PrinterPrintheadSelectorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label printerLabel;
        private System.Windows.Forms.Label selectLabel;
        private System.Windows.Forms.CheckedListBox printheadsCheckedListBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
