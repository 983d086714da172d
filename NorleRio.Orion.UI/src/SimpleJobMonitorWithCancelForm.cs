/*
 * Runs a caller-supplied BackgroundWorker behind a progress window with a cancel option.
 * Initialize must be called before the form is shown, because the Shown handler hooks the worker's
 * events and starts it. Progress reports are unpacked on the worker's event and posted to
 * SetJobProgress. Closing is refused until the completion handler sets _okToClose, and the
 * completion arguments stay available through GetResult. While the form is shown, the host's
 * connection-initialize error messages are switched on, and the earlier setting is restored in
 * FormClosing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
  public class SimpleJobMonitorWithCancelForm : OrionFormBase
  {
    /// <summary>
    /// Captures the percent label's designer text in Load and is used as a format string, with the
    /// clamped percentage as argument {0}.
    /// </summary>
    protected string _progressMonitorPercentMacro;
    private Label statusLabel;
    private Label percentLabel;
    private Button cancelButton;
    private ProgressBar progressBar;
    private Timer closeTimer;
    private Label descriptionLabel;
    private Label jobTitleLabel;
    /// <summary>
    /// Set only by worker completion; until then FormClosing cancels every close request, including
    /// the Cancel button's.
    /// </summary>
    private bool _okToClose = false;

    private System.ComponentModel.BackgroundWorker _worker = null;
    private object _workArgument = null;
    private System.ComponentModel.RunWorkerCompletedEventArgs _workerResult = null;
    protected bool _progressMonitorCanceled = false;

    /// <summary>
    /// Holds the value returned when messages were enabled in Shown, so FormClosing can put it
    /// back.
    /// </summary>
    private bool _oldConnInitErrorStatus = true;

    private System.ComponentModel.IContainer components = null;

    public SimpleJobMonitorWithCancelForm()
    {
      InitializeComponent();
    }

    // fontSize < 0 表示采用当前Form的Font字号。
    public void Initialize(float fontSize, string title, string description, 
      System.ComponentModel.BackgroundWorker worker, object workerArgument)
    {
      this.Text = title;
      descriptionLabel.Text = description;
      if (fontSize > 0f)
        this.Font = new Font(this.Font.FontFamily, fontSize);
      _worker = worker;
      _workArgument = workerArgument;
    }

    public System.ComponentModel.RunWorkerCompletedEventArgs GetResult()
    {
      return _workerResult;
    }

    private void SimpleJobMonitorWithCancelForm_Load(object sender, EventArgs e)
    {
      _progressMonitorPercentMacro = percentLabel.Text;
      percentLabel.Text = string.Empty;
      if (_worker != null && _worker.WorkerSupportsCancellation)
        cancelButton.Visible = true;
      else
        cancelButton.Visible = false;
      cancelButton.Visible = true;
    }

    private void SimplePrinterJobExecutationProgressForm_Shown(object sender, EventArgs e)
    {
      _oldConnInitErrorStatus = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(true);

      // Layout follows the bar: for example, with the bar's Right at 300 and a label width of 50,
      // the percent label's Left becomes 250, and the description fills the space to its left
      // above the bar.
      percentLabel.Left = progressBar.Right - percentLabel.Width;
      percentLabel.Height = progressBar.Top - percentLabel.Top - 2;
      descriptionLabel.Size = new System.Drawing.Size(percentLabel.Left - descriptionLabel.Left - 2, 
                                                      progressBar.Top - descriptionLabel.Top - 4);
      // The title and status labels stack below the bar with 6 px gaps.
      jobTitleLabel.Top = progressBar.Bottom + 6;
      statusLabel.Top = jobTitleLabel.Bottom + 6;

      this.Update();

      // The handlers are attached before RunWorkerAsync so no early report or completion is
      // missed; a null worker here throws.
      _worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(_worker_ProgressChanged);
      _worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
      _worker.RunWorkerAsync(_workArgument);
    }

    private void SimplePrinterJobExecutationProgressForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!_okToClose)
      {
        // The close is always blocked first; when the user confirms, the worker is only asked to
        // cancel, and the form closes later on completion.
        e.Cancel = true;
        if (!_worker.WorkerSupportsCancellation)
          return;

        // After one confirmed cancel, further close requests do nothing.
        if (!_progressMonitorCanceled)
        {
          string confirmInfo = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");
          if (GeneralUtility.YesToPrompt(this, confirmInfo, true, this.Text))
          {
            _progressMonitorCanceled = true;
            _worker.CancelAsync();
            cancelButton.Enabled = false;
          }
        }
      }

      Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(_oldConnInitErrorStatus);
    }

    private void closeTimer_Tick(object sender, EventArgs e)
    {
      if (_okToClose)
      {
        Close();
      }
    }

    private void _worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      // UserState may be an object array: [0] is the percent, taken over ProgressPercentage, [1]
      // is the status, [2] is the title data, and [3] is the job id. Missing entries fall back, so
      // ReportProgress(10, new object[]{40}) shows 40 and leaves the texts unchanged.
      object[] userStates = e.UserState as object[];
      if (userStates == null)
        userStates = new object[0];
      int jobProgress = userStates.Length > 0 ? (int)userStates[0] : e.ProgressPercentage;
      string jobStatus = userStates.Length > 1 ? userStates[1] as string : null;
      object data = userStates.Length > 2 ? userStates[2] : null;
      string jobId = userStates.Length > 3 ? userStates[3] as string : null;
      // BeginInvoke queues the update on the UI thread without blocking the reporting thread.
      BeginInvoke(new SetJobProgressDelegate(SetJobProgress), new object[] { jobProgress, jobStatus, data, jobId });
    }

    private void _worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      _workerResult = e;
      // The timer ticks after 400 ms; because _okToClose is already true, Close passes
      // FormClosing.
      closeTimer.Interval = 400;
      _okToClose = true;
      closeTimer.Enabled = true;
    }

    private void SetJobProgress(int jobProgress, string status, object data, string jobId = null)
    {
      progressBar.Maximum = 100;
      int p = jobProgress;
      // A negative value switches the bar to marquee and leaves the percent text as it is; values
      // above 100 show as 100.
      if (p > 100) p = 100;
      if (jobProgress < 0)
      {
        if (progressBar.Style != ProgressBarStyle.Marquee)
        {
          progressBar.Style = ProgressBarStyle.Marquee;
          progressBar.MarqueeAnimationSpeed = 10;
        }
      }
      else if (p != progressBar.Value)
      {
        progressBar.Value = p;
        if (p == 100)
          progressBar.Maximum = 99;
        progressBar.Update();
        percentLabel.Text = string.Format(_progressMonitorPercentMacro, p);
      }

      // A null data or status keeps the previous label text.
      if (data != null)
      {
        jobTitleLabel.Text = data.ToString();
      }

      if (status != null)
      {
        statusLabel.Text = status;
      }
      this.Update();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleJobMonitorWithCancelForm));
      this.statusLabel = new System.Windows.Forms.Label();
      this.percentLabel = new System.Windows.Forms.Label();
      this.cancelButton = new System.Windows.Forms.Button();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.closeTimer = new System.Windows.Forms.Timer(this.components);
      this.descriptionLabel = new System.Windows.Forms.Label();
      this.jobTitleLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // statusLabel
      // 
      resources.ApplyResources(this.statusLabel, "statusLabel");
      this.statusLabel.Name = "statusLabel";
      // 
      // percentLabel
      // 
      resources.ApplyResources(this.percentLabel, "percentLabel");
      this.percentLabel.Name = "percentLabel";
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // progressBar
      // 
      resources.ApplyResources(this.progressBar, "progressBar");
      this.progressBar.Name = "progressBar";
      // 
      // closeTimer
      // 
      this.closeTimer.Interval = 500;
      this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
      // 
      // descriptionLabel
      // 
      resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
      this.descriptionLabel.Name = "descriptionLabel";
      // 
      // jobTitleLabel
      // 
      resources.ApplyResources(this.jobTitleLabel, "jobTitleLabel");
      this.jobTitleLabel.Name = "jobTitleLabel";
      // 
      // SimpleJobMonitorWithCancelForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.Controls.Add(this.jobTitleLabel);
      this.Controls.Add(this.descriptionLabel);
      this.Controls.Add(this.statusLabel);
      this.Controls.Add(this.percentLabel);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.progressBar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SimpleJobMonitorWithCancelForm";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimplePrinterJobExecutationProgressForm_FormClosing);
      this.Load += new System.EventHandler(this.SimpleJobMonitorWithCancelForm_Load);
      this.Shown += new System.EventHandler(this.SimplePrinterJobExecutationProgressForm_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
