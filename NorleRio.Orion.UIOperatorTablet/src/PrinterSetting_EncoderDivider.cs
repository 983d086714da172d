/*
 * Edits the encoder divider and encoder direction of the printer's first printhead and shows the
 * DPI that the chosen divider gives. InitializeInternal sets the divider's range and starting
 * value, and the retrieve jobs read the printer's current values into _encoderDivider and
 * _encoderDirection; their completion handlers then push those fields into the controls through
 * UpdateUI. Before applying, GetUIData copies the controls back into the same two fields, and
 * PrepareApplyDataJobList turns them into set jobs. The direction is read and written only when
 * the printer reports PrinterFeature_EncoderPolarity.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
  public partial class PrinterSetting_EncoderDivider : PrinterSettingPanelBaseForm
  {
    /// <summary>
    /// Carries the divider between the retrieve jobs, the controls and the apply job; the control
    /// stays the source of truth until GetUIData copies it here.
    /// </summary>
    private int _encoderDivider = 1;
    private PrintheadTypeModel _printheadType = null;
    /// <summary>
    /// Holds "OFF", "CW" or "CCW" once GetUIData has run, and is sent as-is by the
    /// SetEncoderDirection job.
    /// </summary>
    private string _encoderDirection = "OFF";

    #region Form overrides

    public PrinterSetting_EncoderDivider()
    {
      InitializeComponent();
    }

    #endregion

    private void PrinterSetting_EncoderDivider_Load(object sender, EventArgs e)
    {
      // Sets the three direction images once on load; the handler ignores its arguments, so null
      // is fine here.
      encoderDirectionRadioButton_CheckedChanged(null, null);
    }

    private void encoderDividerNumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      UpdateUI_DPI();
    }

    private void encoderDirectionRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      ThisUtils.SetRadioBoxImage(encoderDirectionOffRadioButton, "button_encdir_off");
      ThisUtils.SetRadioBoxImage(encoderDirectionCCWRadioButton, "button_encdir_ccw");
      ThisUtils.SetRadioBoxImage(encoderDirectionCWRadioButton, "button_encdir_cw");
    }

    private void resetButton_Click(object sender, EventArgs e)
    {
      // With no printhead type the divider is calculated for 205 DPI.
      float printheadDPI = 205.0F; // Default DPI if we can't get one from the printhead.
      PrintheadTypeModel printheadType = _printer.Printheads[0].GetPrintheadType();
      if (printheadType != null) // Take DPI from the printhead, if we've got one.
        printheadDPI = printheadType.DpiX;

      _encoderDivider = PrinterConfigurationHelper.CalculateEncoderDivider(_printheadType, (double)printheadDPI);
      // Pushes the new divider into the spin box and refreshes the DPI label.
      UpdateUI();
    }

    #region PrinterSettingsPanelBaseForm overrides

    public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
    {
      // Must come before Value is set below, because setting Value raises ValueChanged and
      // UpdateUI_DPI reads _printheadType.
      _printheadType = _printer.Printheads[0].GetPrintheadType();
      // Index 0 is the current divider, 1 the minimum and 2 the maximum.
      int[] oldEncodersValues = PrinterConfigurationHelper.GetCoPilotEncoderDividerValues(_printheadType);
      // Bounds go in before Value so the new value is inside the range; NumericUpDown throws if
      // Value falls outside Minimum..Maximum.
      encoderDividerNumericUpDown.Minimum = oldEncodersValues[1];
      encoderDividerNumericUpDown.Maximum = oldEncodersValues[2];
      encoderDividerNumericUpDown.Value = oldEncodersValues[0];
      // Allow encoder directions to be disabled in the UI if the firmware doesn't support it.
      encoderDirectionLabel.Enabled = 
      encoderDirectionCCWRadioButton.Enabled = 
      encoderDirectionCWRadioButton.Enabled = 
      encoderDirectionOffRadioButton.Enabled = _printer.IsFeatureSupported(PrinterFeatureEnum.PrinterFeature_EncoderPolarity);
    }

    public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
    {
      List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

      PrinterConnectionModel.PrinterJob job;
      
      job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterJobType_GetCoPilotEncoderDivider, null, null);
      job.JobCompletedEvent += new EventHandler(GetEncoderDividerJob_JobCompletedEvent);
      jobs.Add(job);

      // Disable reading the direction if the firmware doesn't support it.
      if (_printer.IsFeatureSupported(PrinterFeatureEnum.PrinterFeature_EncoderPolarity))
      {
        job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterJobType_GetEncoderDirection, null, null);
        job.JobCompletedEvent += new EventHandler(GetEncoderDirectionJob_JobCompletedEvent);
        jobs.Add(job);
      }

      return jobs;
    }

    public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
    {
      List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

      PrinterConnectionModel.PrinterJob job;

      job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterJobType_SetCoPilotEncoderDivider, _encoderDivider, null);
      jobs.Add(job);

      // Disable setting the direction if the firmware doesn't support it.
      if (_printer.IsFeatureSupported(PrinterFeatureEnum.PrinterFeature_EncoderPolarity))
      {
        job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterJobType_SetEncoderDirection, _encoderDirection, null);
        jobs.Add(job);
      }
      
      return jobs;
    }

    public override bool GetUIData(bool prompt)
    {
      // The spin box holds whole numbers in the range set by InitializeInternal, so the cast loses
      // nothing.
      _encoderDivider = (int)encoderDividerNumericUpDown.Value;
      if (encoderDirectionCCWRadioButton.Checked)
        _encoderDirection = "CCW";
      else if (encoderDirectionCWRadioButton.Checked)
        _encoderDirection = "CW";
      else
        _encoderDirection = "OFF";

      // No validation, so the apply always goes ahead.
      return true;
    }
    #endregion

    #region PrinterJob events
    private void GetEncoderDividerJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        // Job completion can arrive off the UI thread; Invoke runs this same handler again on the
        // UI thread and waits for it.
        this.Invoke(new EventHandler(GetEncoderDividerJob_JobCompletedEvent), new object[] { sender, e });
      }
      else
      {
        PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
        if (job != null)
        {
          // Unsubscribes so the handler does not run twice if the job object is raised again.
          job.JobCompletedEvent -= new EventHandler(GetEncoderDividerJob_JobCompletedEvent);
          if (job.Succeeded)
          {
            try
            {
              // Throws InvalidCastException unless Output is a boxed int; the error is shown and
              // the previously stored divider stays.
              _encoderDivider = (int)job.Output;
            }
            catch (Exception ex)
            {
              GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output));
            }
            // Runs even after a cast error, so the controls show whatever divider is stored.
            UpdateUI();
          }
        }
      }
    }
    private void GetEncoderDirectionJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EventHandler(GetEncoderDirectionJob_JobCompletedEvent), new object[] { sender, e });
      }
      else
      {
        PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
        if (job != null)
        {
          job.JobCompletedEvent -= new EventHandler(GetEncoderDirectionJob_JobCompletedEvent);
          if (job.Succeeded)
          {
            try
            {
              // Output that is not a string gives null here rather than an exception.
              _encoderDirection = job.Output as string;
            }
            catch (Exception ex)
            {
              GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output));
            }
            UpdateUI();
          }
        }
      }
    }
    #endregion

    #region Privates

    private void UpdateUI_DPI()
    {
      int encoderDivider = (int)encoderDividerNumericUpDown.Value;
      float dpi = PrinterConfigurationHelper.CalculateDPI(_printheadType, encoderDivider);
      // The DPI is reshaped for display by the printhead type before it is shown.
      dpi = _printheadType.GetPrettyDpiX(dpi);
      // A DPI of zero or below leaves the label blank.
      dpiValueLabel.Text = (dpi > 0) ? dpi.ToString() : String.Empty;
    }

    private void UpdateUI()
    {
      GeneralUtility.SetNumericUpDownIntValue(this.encoderDividerNumericUpDown, _encoderDivider);
      // Called directly because ValueChanged does not fire when the value is unchanged.
      UpdateUI_DPI();

      // Matching ignores case, so "ccw" selects CCW; any text other than CCW or CW, for example
      // "off", selects OFF.
      if (_encoderDirection.Equals("CCW", StringComparison.InvariantCultureIgnoreCase))
      {
        encoderDirectionCCWRadioButton.Checked = true;
      }
      else if (_encoderDirection.Equals("CW", StringComparison.InvariantCultureIgnoreCase))
      {
        encoderDirectionCWRadioButton.Checked = true;
      }
      else
      {
        encoderDirectionOffRadioButton.Checked = true;
      }
    }

    #endregion
  }
}
