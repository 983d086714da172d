namespace NorleRio.Orion.UI
{
    partial class ProgressMonitorForm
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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.statusLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 12);
            this.descriptionLabel.Size = new System.Drawing.Size(356, 30);
            this.descriptionLabel.Text = "";
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 48);
            this.progressBar.Size = new System.Drawing.Size(356, 20);
            this.progressBar.Name = "progressBar";
            this.progressBar.TabIndex = 0;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 76);
            this.statusLabel.Size = new System.Drawing.Size(356, 15);
            this.statusLabel.Text = "";
            this.statusLabel.Name = "statusLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(293, 100);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 1;
            // 
            // ProgressMonitorForm
            // 
            this.ClientSize = new System.Drawing.Size(380, 136);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressMonitorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.ControlBox = false;
            this.Shown += new System.EventHandler(this.ProgressMonitorForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressMonitorForm_FormClosing);
            this.Load += new System.EventHandler(this.ProgressMonitorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button cancelButton;
    }
}
