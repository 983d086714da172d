namespace NorleRio.Orion.UIOperatorTablet
{
  partial class PrinterSetting_CIJInkOperation_PrintheadHeating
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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJInkOperation_PrintheadHeating));
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.descriptionLabel = new System.Windows.Forms.Label();
      this.cancelButton = new System.Windows.Forms.Button();
      this.resultLabel = new System.Windows.Forms.Label();
      this.checkTimer = new System.Windows.Forms.Timer(this.components);
      this.currentTempLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // progressBar
      // 
      resources.ApplyResources(this.progressBar, "progressBar");
      this.progressBar.MarqueeAnimationSpeed = 10;
      this.progressBar.Name = "progressBar";
      this.progressBar.Step = 35;
      // 
      // descriptionLabel
      // 
      resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
      this.descriptionLabel.Name = "descriptionLabel";
      // 
      // cancelButton
      // 
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // resultLabel
      // 
      resources.ApplyResources(this.resultLabel, "resultLabel");
      this.resultLabel.Name = "resultLabel";
      // 
      // checkTimer
      // 
      this.checkTimer.Interval = 1000;
      this.checkTimer.Tick += new System.EventHandler(this.checkTimer_Tick);
      // 
      // currentTempLabel
      // 
      resources.ApplyResources(this.currentTempLabel, "currentTempLabel");
      this.currentTempLabel.Name = "currentTempLabel";
      // 
      // PrinterSetting_CIJInkOperation_PrintheadHeating
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.ControlBox = false;
      this.Controls.Add(this.currentTempLabel);
      this.Controls.Add(this.resultLabel);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.descriptionLabel);
      this.Controls.Add(this.progressBar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PrinterSetting_CIJInkOperation_PrintheadHeating";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterSetting_CIJInkOperation_PrintheadHeating_FormClosing);
      this.Shown += new System.EventHandler(this.PrinterSetting_CIJInkOperation_PrintheadHeating_Shown);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Label descriptionLabel;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Label resultLabel;
    private System.Windows.Forms.Timer checkTimer;
    private System.Windows.Forms.Label currentTempLabel;
  }
}
