/*
 * Runs a modal wait dialog that polls a CIJ printer's printhead heater until it stops heating,
 * times out, fails or is cancelled. Shown starts a one-second timer, and each tick can queue a
 * temperature read and a heater-state read on the printer connection. Both completion handlers
 * return to the UI thread, store their reading and call UpdateStatus, which sets _result and
 * _okToClose, refreshes the labels and stops the timer once the process is final. Until _okToClose
 * is set, a user close asks for confirmation and, if accepted, sends a cancel-heating job. Callers
 * call Initialize before showing the form and read GetResult afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
  public partial class PrinterSetting_CIJInkOperation_PrintheadHeating : System.Windows.Forms.Form
  {
    /// <summary>
    /// 8 * 60 * 1000 = 480000 ms. UpdateStatus compares _waitWatch against it for the timeout, and
    /// the tick scales the progress bar to it.
    /// </summary>
    public const int TIMEOUT_PRINTHEADHEATING = 8 * 60 * 1000; //  minutes * 60 seconds/minute * 1000 milliseconds/second
    private static PropertyList _printerInfo = null;

    public static void SetPrinterInfo(PropertyList printerInfo)
    {
      _printerInfo = printerInfo;
    }

    #region Members

    private Form _ownerForm;
    private PrinterModel _printer = null;
    /// <summary>
    /// Minimum gap between the last heater-state reply and the next poll. The timer ticks every
    /// 1000 ms, so most ticks return early.
    /// </summary>
    private int _checkInterval = 4000;  //  4000ms (4s)
    /// <summary>
    /// Set once the process reaches a final state, or when no printer was given. It stops polling
    /// and lets the form close without the cancel prompt.
    /// </summary>
    private Boolean _okToClose = false;
    /// <summary>
    /// Non-null while a heater-state request is outstanding, so the tick handler never queues a
    /// second pair of jobs on top of it.
    /// </summary>
    private PrinterJob _checkHeaterStateJob = null;
    private PrinterJob _getPrintheadTempJob = null;
    /// <summary>
    /// _jobWatch measures time since the last heater-state reply; _waitWatch measures the whole
    /// wait since Shown and drives both progress and timeout.
    /// </summary>
    private Stopwatch _jobWatch = new Stopwatch();
    private Stopwatch _waitWatch = new Stopwatch();
    private ProcessCompleteTypeEnum _result = ProcessCompleteTypeEnum.Unknown;
    /// <summary>
    /// float.MinValue marks "no reading yet", which UpdateStatus shows as an empty temperature.
    /// </summary>
    private float _temperature = float.MinValue;
    private PrinterSetting_CIJInkOperation.PrintheadHeaterEnum _detectedHeaterState = PrinterSetting_CIJInkOperation.PrintheadHeaterEnum.Unknown;
    #endregion
    #region Create and Dispose

    public PrinterSetting_CIJInkOperation_PrintheadHeating()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Must run before the form is shown, because Shown reads _printer. Without a printer the
    /// dialog starts no polling and closes freely.
    /// </summary>
    public void Initialize(Form ownerForm, PrinterModel printer)
    {
      this._ownerForm = ownerForm;
      this._printer = printer;
    }

    public ProcessCompleteTypeEnum GetResult()
    {
      return _result;
    }

    #endregion

    /// <summary>
    /// Fills the title's format placeholder with the printer Id and sets the initial texts. The
    /// wait clock and polling timer start only when a printer was set.
    /// </summary>
    private void PrinterSetting_CIJInkOperation_PrintheadHeating_Shown(object sender, EventArgs e)
    {
      this.Text = String.Format(this.Text, _printer != null ? _printer.Id : String.Empty);
      resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_INPROCESS");

      cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

      currentTempLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_PRINTHEADTEMP", string.Empty);

      if (_printer == null)
      {
        _okToClose = true;
      }
      else
      {
        if (_ownerForm != null)
        {
          // Keeps the dialog's X position but places it 50 pixels below the owner's top edge.
          this.Location = new Point(this.Location.X, _ownerForm.Location.Y + 50);
        }

        // before the label is fit the resultLabel, the resultLabel has to be 
        // moved to the right, so fits the view!!!
        resultLabel.Left = (this.progressBar.Right - resultLabel.Width);
        // Shrinks the description to the space left of the result label and above the progress
        // bar, leaving a 2-pixel margin.
        descriptionLabel.Size = new Size(resultLabel.Left - descriptionLabel.Left - 2, progressBar.Top - descriptionLabel.Top - 2);
        this.Update();



        _waitWatch.Start();
        checkTimer.Enabled = true;
      }
    }

    /// <summary>
    /// Prompts only while the process is still running and the close is user-initiated. Once
    /// _okToClose is set, or for other close reasons, the form closes without asking.
    /// </summary>
    private void PrinterSetting_CIJInkOperation_PrintheadHeating_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!_okToClose && e.CloseReason == CloseReason.UserClosing)
      {
        if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CIJ_PRINTHEADHEAT_PROMPT_CANCEL")))
        {
          // The result is set first so UpdateStatus stops the timer before the printer is told to
          // cancel heating.
          _result = ProcessCompleteTypeEnum.Canceled;
          UpdateStatus();
          CancelPrintheadHeatingProcess();
        }
        else
        {
          e.Cancel = true;
        }
      }
    }

    #region Control Events

    /// <summary>
    /// Only requests a close; confirmation and the cancel job are handled in FormClosing.
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void checkTimer_Tick(object sender, EventArgs e)
    {
      if (_okToClose || _checkHeaterStateJob != null)
      {
        return;
      }

      // _jobWatch is not running until the first heater reply, so the first tick polls at once.
      // After that, each poll waits 4000 ms from the last reply.
      if (_jobWatch.IsRunning && _jobWatch.ElapsedMilliseconds < _checkInterval)
      {
        return;
      }
      _getPrintheadTempJob = new PrinterJob(PrinterJobTypeEnum.GetPrintheadTemp);
      _getPrintheadTempJob.JobCompletedEvent += _getPrintheadTempJob_JobCompletedEvent;

      _checkHeaterStateJob = new PrinterJob(PrinterJobTypeEnum.GetPrintheadHeaterState);
      _checkHeaterStateJob.JobCompletedEvent += _checkPrintheadHeaterStateJob_JobCompletedEvent;

      IList<PrinterJob> jobs = new List<PrinterJob>();
      jobs.Add(_getPrintheadTempJob);
      jobs.Add(_checkHeaterStateJob);

      // The temperature job is queued before the heater-state job. Only the heater-state
      // completion clears the pending gate and restarts _jobWatch.
      _printer.PrinterConnection.AddJobs(jobs);
      _printer.PrinterConnection.ExecutePrinterJob(null, true);

      // Elapsed share of the timeout as a percentage, capped at 100. For example, 240000 ms
      // elapsed gives 100 * 240000 / 480000 = 50.
      int progress = (int)Math.Round(100 * (float)_waitWatch.ElapsedMilliseconds / TIMEOUT_PRINTHEADHEATING);
      if (progress > 100)
        progress = 100;
      progressBar.Value = progress;
    }

    private void _getPrintheadTempJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EventHandler(_getPrintheadTempJob_JobCompletedEvent), new Object[] { sender, e });
      }
      else
      {
        PrinterJob job = sender as PrinterJob;
        try
        {
          if (job != null && job.CompleteType == ProcessCompleteTypeEnum.Successful)
          {
            PropertyList templist = TcpProtocolBase.ParseParamsString(job.Output as string);
            int readingTemp = templist.GetIntProperty("PrintheadTemp", int.MinValue);
            _temperature = ConvertTemperature(readingTemp);
          }
          else
          {
            // An unsuccessful job is turned into an exception so the catch below records the
            // failure and shows a single error message.
            throw new Exception(job.CommandResultUIMessage);
          }
        }
        catch (Exception ex)
        {
          // A failed temperature read fails the whole process. UpdateStatus then stops polling and
          // leaves the dialog open for the user to close.
          _result = ProcessCompleteTypeEnum.Failed;
          GeneralUtility.ShowError(this, ThisUtils.GetResourceString("CIJ_PRINTHEADHEAT_ERROR_GETTEMP", ex.Message));
        }
        _getPrintheadTempJob = null;
        UpdateStatus();
      }
    }

    /// <summary>
    /// Unsubscribes itself, then stores the reported heater state on success or marks the process
    /// failed. It clears the pending job and restarts _jobWatch so the next poll waits another
    /// interval.
    /// </summary>
    private void _checkPrintheadHeaterStateJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EventHandler(_checkPrintheadHeaterStateJob_JobCompletedEvent), new Object[] { sender, e });
      }
      else
      {
        PrinterJob job = sender as PrinterJob;
        job.JobCompletedEvent -= _checkPrintheadHeaterStateJob_JobCompletedEvent;
        if (job.CompleteType == ProcessCompleteTypeEnum.Successful)
        {
          _detectedHeaterState = (PrinterSetting_CIJInkOperation.PrintheadHeaterEnum)job.Output;
        }
        else
        {
          _result = ProcessCompleteTypeEnum.Failed;
          GeneralUtility.ShowError(this, ThisUtils.GetResourceString("CIJ_INKOPERATION_ERRORMSG", job.CommandResultUIMessage));
        }
        _checkHeaterStateJob = null;
        _jobWatch.Restart();
        UpdateStatus();
      }
    }

    #endregion

    private void CancelPrintheadHeatingProcess()
    {
      Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(this, _printer, ThisUtils.GetResourceString("PRINTERJOB_TITLE_CANCELPRINTHEADHEATING"), ThisUtils.GetResourceString("PRINTERJOB_DESC_CANCELPRINTHEADHEATING"), PrinterJobTypeEnum.CancelPrintheadHeating);
    }

    /// <summary>
    /// Failed and Canceled take precedence over any heater state. NotHeating means success,
    /// InHeating becomes a timeout only after 480000 ms, and any other state keeps waiting. Only
    /// success closes the dialog automatically; other final states just stop the timer.
    /// </summary>
    private void UpdateStatus()
    {
      if (_result == ProcessCompleteTypeEnum.Failed)
      {
        _okToClose = true;
        resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_FAILURE");
      }
      else if (_result == ProcessCompleteTypeEnum.Canceled)
      {
        _okToClose = true;
        resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_CANCELED");
      }
      else
      {
        switch (_detectedHeaterState)
        {
          case PrinterSetting_CIJInkOperation.PrintheadHeaterEnum.NotHeating:
            _okToClose = true;
            _result = ProcessCompleteTypeEnum.Successful;
            resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_SUCCESS");
            // On success the bar is filled, since otherwise it tracks only elapsed time.
            progressBar.Value = progressBar.Maximum;
            break;
          case PrinterSetting_CIJInkOperation.PrintheadHeaterEnum.InHeating:
            if (_waitWatch.ElapsedMilliseconds >= TIMEOUT_PRINTHEADHEATING)
            {
              _okToClose = true;
              _result = ProcessCompleteTypeEnum.Timeout;
              resultLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_TIMEOUT", (int)_detectedHeaterState);
            }
            break;
        }
      }

      // For example, 79 is shown as "79.0", and the sentinel gives an empty string.
      String temp = _temperature > float.MinValue ? _temperature.ToString("#.0") : String.Empty;
      currentTempLabel.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_STATUS_PRINTHEADTEMP", temp);

      if (_okToClose)
      {
        checkTimer.Enabled = false;
        if (_result == ProcessCompleteTypeEnum.Successful)
        {
          this.Close();
        }
      }
    }

    /// <summary>
    /// Maps a raw reading linearly; for example, 200 gives 1.76 * 200 - 273 = 79. int.MinValue, the
    /// default when PrintheadTemp is absent, becomes the float.MinValue sentinel.
    /// </summary>
    private static float ConvertTemperature(int readingTemp)
    {
      if (readingTemp > int.MinValue)
        return (float)(1.76 * readingTemp - 273);
      return float.MinValue;
    }
  }
}
