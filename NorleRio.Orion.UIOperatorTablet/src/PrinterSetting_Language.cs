/*
 * Provides a printer settings panel that reads the printer's supported languages, current language
 * and operator mode, and writes a chosen language back. PrepareRetrieveDataJobList queues the read
 * jobs, whose completion handlers run on the UI thread, store the results and call UpdateUI.
 * UpdateUI fills the owner-drawn combo box once and selects the current language. On apply,
 * GetUIData copies the selected item's Id into _language, and PrepareApplyDataJobList sends it,
 * commits, and in production mode reboots the printer and restores the mode. Language items hold
 * images and are disposed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
  public partial class PrinterSetting_Language : PrinterSettingPanelBaseForm
  {
    /// <summary>
    /// Holds the printer's current language after retrieval and the chosen one after GetUIData.
    /// Both are printer ids, matched against items ignoring case.
    /// </summary>
    string _language = String.Empty;
    /// <summary>
    /// Stays null until the list job completes or UpdateUI substitutes its fallback. Once set,
    /// including by the fallback, the list is not requested again.
    /// </summary>
    string[] _supportedLanguages = null;
    List<LanguageItem> _languageItems = null;
    /// <summary>
    /// Stays Unknown unless the operator-mode job succeeds. Only Production adds the reboot jobs on
    /// apply.
    /// </summary>
    PrinterOperatorModeEnum _operatorMode = PrinterOperatorModeEnum.Unknown;

    public PrinterSetting_Language()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Switches the combo box to owner drawing so each entry shows its image beside its name.
    /// </summary>
    private void PrinterSetting_Langugae_Load(object sender, EventArgs e)
    {
      languageComboBox.Items.Clear();
      languageComboBox.DrawMode = DrawMode.OwnerDrawFixed;
      languageComboBox.DrawItem += languageComboBox_DrawItem;
    }


    /// <summary>
    /// The items own images loaded from disk, so they are disposed here.
    /// </summary>
    private void PrinterSetting_Language_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (_languageItems != null)
      {
        foreach (LanguageItem languageItem in _languageItems)
        {
          languageItem.Dispose();
        }
      }
    }

    /// <summary>
    /// Draws a square image area as wide as the row is high, then the name to its right. An image
    /// smaller than the row is centered at its own size, and a larger one is scaled to the square.
    /// For example, a 30-pixel row and a 16x20 image give x = 7 and y = 5, while an image at least
    /// 30 wide gets x = 0, which is moved to 2.
    /// </summary>
    private void languageComboBox_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      e.DrawFocusRectangle();
      // A negative index means no item is being drawn, but the background and focus are still
      // painted.
      if (e.Index < 0)
      {
        return;
      }

      LanguageItem item = languageComboBox.Items[e.Index] as LanguageItem;

      Image picture = item.Image;
      int x, y, pictWidth, pictHeight;
      if (picture != null)
      {
        x = y = 0;
        pictWidth = pictHeight = e.Bounds.Height;

        if (e.Bounds.Height > picture.Height)
        {
          y = (e.Bounds.Height - picture.Height) / 2;
          pictHeight = picture.Height;
        }

        if (e.Bounds.Height > picture.Width)
        {
          x = (e.Bounds.Height - picture.Width ) / 2;
          pictWidth = picture.Width ;
        }

        if (x == 0)
        {
            x = 2;
        }

        if (languageComboBox != null)
        {
          e.Graphics.DrawImage(picture, e.Bounds.X + x, e.Bounds.Y + y, pictWidth, pictHeight);
        }
      }

      Brush brush = new SolidBrush(SystemColors.ControlText);
      try
      {
        // The text starts at x equal to the row height plus 5, just past the image square, without
        // adding Bounds.X.
        e.Graphics.DrawString(item.Name, languageComboBox.Font, brush, e.Bounds.Height + 5, e.Bounds.Y);
      }
      finally
      {
        if (brush != null) ((IDisposable)brush).Dispose();
      }
    }

    #region IPrinterSettingPanel Members
    /// <summary>
    /// Only sets NoApplyButton in the supplied properties; the panel's data comes from the retrieve
    /// jobs.
    /// </summary>
    public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
    {
      props.SetProperty("NoApplyButton", true);
    }

    /// <summary>
    /// The language-list job comes first, and only when the printer supports it and no list is
    /// cached. The current-language job is always queued, and the operator-mode job only when
    /// supported.
    /// </summary>
    public override IList<PrinterJob> PrepareRetrieveDataJobList()
    {
      IList<PrinterJob> jobList = new List<PrinterJob>();
      PrinterJob job;

      if (_printer.IsFeatureSupported(PrinterFeatureEnum.GetSetLanguageList) && _supportedLanguages == null)
      {
        job = new PrinterJob(PrinterJobTypeEnum.GetLanguageList);
        job.JobCompletedEvent += GetLanguageListJob_JobCompletedEvent;
        jobList.Add(job);
      }

      job = new PrinterJob(PrinterJobTypeEnum.GetPrinterLanguage);
      job.JobCompletedEvent += GetLanguageJob_JobCompletedEvent;
      jobList.Add(job);

      if (_printer.IsFeatureSupported(PrinterFeatureEnum.GetPrinterOperatorMode))
      {
        job = new PrinterJob(PrinterJobTypeEnum.GetPrinterOperatorMode);
        job.JobCompletedEvent += getOperatorModeJob_JobCompletedEvent;
        jobList.Add(job);
      }

      return jobList;
    }

    public override IList<PrinterJob> PrepareApplyDataJobList()
    {
      IList<PrinterJob> jobList = new List<PrinterJob>();
      PrinterJob job;

      // Sends the id stored by GetUIData, which must have succeeded first.
      job = new PrinterJob(PrinterJobTypeEnum.SetPrinterLanguage, _language);
      job.JobCompletedEvent += SetLanguageJob_JobCompletedEvent;
      jobList.Add(job);

      job = new PrinterJob(PrinterJobTypeEnum.CommitPrinterChanges);
      jobList.Add(job);

      // In production mode the change is followed by a reboot, carrying the host reboot timeout
      // plus two fixed values, and then a SettingMode job with the mode read earlier.
      if (_printer.IsFeatureSupported(PrinterFeatureEnum.GetPrinterOperatorMode) && _operatorMode == PrinterOperatorModeEnum.Production)
      {
        object extraData = new int[] { Host.Settings.PrinterRebootTimeout, 10000, 8000 };
        job = new PrinterJob(PrinterJobTypeEnum.RebootPrinter, extraData);
        jobList.Add(job);

        job = new PrinterJob(PrinterJobTypeEnum.SettingMode, _operatorMode);
        jobList.Add(job);
      }

      this.Cursor = Cursors.WaitCursor;
      return jobList;
    }

    /// <summary>
    /// Validation failures are thrown so one catch can focus the offending control and, when prompt
    /// is true, show the message. Returns true only when an item is selected.
    /// </summary>
    public override bool GetUIData(bool prompt)
    {
      Control firstErrorControl = null;
      try
      {
        LanguageItem selectedItem = languageComboBox.SelectedItem as LanguageItem;
        if (selectedItem == null)
        {
          firstErrorControl = languageComboBox;
          throw new Exception(ThisUtils.GetResourceString("SETTING_LANGUAGE_SELECT_LANG"));
        }

        _language = selectedItem.Id;

        return true;
      }
      catch (Exception e)
      {
        if (firstErrorControl != null && firstErrorControl.CanFocus)
        {
          firstErrorControl.Focus();
        }

        if (prompt && !String.IsNullOrEmpty(e.Message))
        {
          GeneralUtility.ShowError(this, e.Message);
        }
      }

      return false;
    }

    /// <summary>
    /// Returns to the UI thread, unsubscribes, and records the mode only when the job succeeded.
    /// </summary>
    void getOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EventHandler(getOperatorModeJob_JobCompletedEvent), new object[] { sender, e });
      }
      else
      {
        PrinterJob job = sender as PrinterJob;
        if (job != null)
        {
          job.JobCompletedEvent -= new EventHandler(getOperatorModeJob_JobCompletedEvent);
          if (job.Succeeded)
          {
            _operatorMode = (PrinterOperatorModeEnum)job.Output;
          }
        }
      }
    }

    void GetLanguageListJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EventHandler(GetLanguageListJob_JobCompletedEvent), new object[] { sender, e });
      }
      else
      {
        PrinterJob job = sender as PrinterJob;
        if (job != null)
        {
          job.JobCompletedEvent -= new EventHandler(GetLanguageListJob_JobCompletedEvent);
          if (job.Succeeded)
          {
            try
            {
              string listString = job.Output as string;
              if (listString != null)
              {
                // Drops empty entries; for example, "EN,,DE," becomes { "EN", "DE" }. Non-string
                // output leaves the list null, so UpdateUI falls back to its defaults.
                _supportedLanguages = listString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
              }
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

    void GetLanguageJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EventHandler(GetLanguageJob_JobCompletedEvent), new object[] { sender, e });
      }
      else
      {
        PrinterJob job = sender as PrinterJob;
        if (job != null)
        {
          job.JobCompletedEvent -= new EventHandler(GetLanguageJob_JobCompletedEvent);
          if (job.Succeeded)
          {
            try
            {
              // Non-string output gives null, which matches no item, so the selection stays as it
              // was.
              _language = job.Output as string;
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

    void SetLanguageJob_JobCompletedEvent(object sender, EventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EventHandler(SetLanguageJob_JobCompletedEvent), new object[] { sender, e });
      }
      else
      {
        PrinterJob job = sender as PrinterJob;
        if (job != null)
        {
          job.JobCompletedEvent -= new EventHandler(SetLanguageJob_JobCompletedEvent);
          // The information message appears only on full success; a failed set shows nothing here.
          if (job.CompleteType == ProcessCompleteTypeEnum.Successful)
          {
            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SETTING_LANGUAGE_INFO_REBOOT"));
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Walks the host's language settings rather than the printer list, so the order follows the
    /// settings and printer languages absent from them are dropped. Each key is converted to a
    /// printer id and kept only if the printer list contains it. Its image is loaded from the key
    /// plus ".png" in the language resource folder when that file exists; otherwise the item has no
    /// image.
    /// </summary>
    List<LanguageItem> InitializeLanguageList(string[] languageList)
    {
      List<LanguageItem> languageItemList = new List<LanguageItem>();

      PropertyList prop = Host.Settings.GetLanguageList();
      foreach (KeyValuePair<string, string> keyValuePair in prop.Properties)
      {
        string languageId = LanguageItem.OrionValueToPrinterValue(keyValuePair.Key);
        if (Array.IndexOf(languageList, languageId) < 0)
        {
          continue;
        }

        string imagePath = Host.GetLanguageResourceFolder() + keyValuePair.Key + ".png";
        Image image = null;
        if (File.Exists(imagePath))
        {
          image = FileIOUtility.LoadImageFromFile(imagePath);
        }
        string languageName = keyValuePair.Value;

        LanguageItem languageItem = new LanguageItem(languageId, image, languageName);

        languageItemList.Add(languageItem);
      }

      return languageItemList;
    }

    /// <summary>
    /// Called after each successful retrieve job. The combo is filled only while it is empty, so
    /// the first call fixes the item set, possibly from the fallback list.
    /// </summary>
    private void UpdateUI()
    {
      // if the printer is unable to get list of languages update from printer, load
      // default languages to the UI

      if (_supportedLanguages == null || _supportedLanguages.Length == 0)
      {
        _supportedLanguages = new string[] { "EN", "CN", "DE", "ES", "KO", "JA", "RU" , "PL", "FR" };
      }

      if (languageComboBox.Items.Count == 0 && _supportedLanguages.Length > 0)
      {
        _languageItems = InitializeLanguageList(_supportedLanguages);

        foreach (LanguageItem item in _languageItems)
        {
          languageComboBox.Items.Add(item);
        }
      }
      // Selects the first item whose Id equals _language ignoring case. With no match the current
      // selection is kept.
      foreach (LanguageItem item in languageComboBox.Items)
      {
        if (item.Id.Equals(_language, StringComparison.OrdinalIgnoreCase))
        {
          languageComboBox.SelectedItem = item;
          break;
        }
      }
    }
  }
}
