using System.Windows.Forms;

namespace NorleRio.Orion.UI
{
    public partial class SimplePrinterJobMonitorForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimplePrinterJobMonitorForm));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.successLabel = new System.Windows.Forms.Label();
            this.failureLabel = new System.Windows.Forms.Label();
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.MarqueeAnimationSpeed = 10;
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 35;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // successLabel
            // 
            resources.ApplyResources(this.successLabel, "successLabel");
            this.successLabel.Name = "successLabel";
            // 
            // failureLabel
            // 
            resources.ApplyResources(this.failureLabel, "failureLabel");
            this.failureLabel.Name = "failureLabel";
            // 
            // closeTimer
            // 
            this.closeTimer.Interval = 200;
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // SimplePrinterJobMonitorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.successLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.failureLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimplePrinterJobMonitorForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimplePrinterJobMonitorForm_FormClosing);
            this.Shown += new System.EventHandler(this.SimplePrinterJobMonitorForm_Shown);
            this.ResumeLayout(false);

        }
    }
}
