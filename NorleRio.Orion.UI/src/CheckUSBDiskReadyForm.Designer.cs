namespace NorleRio.Orion.UI
{
    partial class CheckUSBDiskReadyForm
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
            this.components = new System.ComponentModel.Container();
            this.promptLabel = new System.Windows.Forms.Label();
            this.waitProgressBar = new System.Windows.Forms.ProgressBar();
            this.checkTimer = new System.Windows.Forms.Timer(this.components);
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(12, 14);
            this.promptLabel.Size = new System.Drawing.Size(330, 44);
            this.promptLabel.Text = "";
            this.promptLabel.Name = "promptLabel";
            // 
            // waitProgressBar
            // 
            this.waitProgressBar.Location = new System.Drawing.Point(12, 64);
            this.waitProgressBar.Size = new System.Drawing.Size(330, 14);
            this.waitProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.waitProgressBar.Name = "waitProgressBar";
            this.waitProgressBar.TabIndex = 0;
            // 
            // checkTimer
            // 
            this.checkTimer.Interval = 1000;
            this.checkTimer.Tick += new System.EventHandler(this.checkTimer_Tick);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(184, 92);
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
            this.cancelButton.Location = new System.Drawing.Point(267, 92);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 2;
            // 
            // CheckUSBDiskReadyForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(354, 128);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.waitProgressBar);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckUSBDiskReadyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "USB Disk";
            this.Load += new System.EventHandler(this.CheckUSBDiskReadyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label promptLabel;
        private System.Windows.Forms.ProgressBar waitProgressBar;
        private System.Windows.Forms.Timer checkTimer;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
