/*
 * Builds a merged monochrome print preview from several printhead images. Keeps the toolbar
 * buttons, export menu and status bar in step with the server state and the printer selection.
 * Loads, saves and edits database server settings through dialogs, and appends coloured lines to a
 * log box with a capped line count. The status bar and the log can be updated from other threads:
 * the status bar is marshalled with BeginInvoke, which does not wait, and the log with Invoke,
 * which does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
  public partial class DBServerForm : OrionFormBase, IServerModule
  {
    #region Service

    /// <summary>
    /// Stacks one band of printer.Jets rows per image file, top to bottom in file order. Each image
    /// is rotated 90° and shifted right by its margin minus the smallest non-negative margin.
    /// Returns null when there are no files.
    /// </summary>
    private Image MergePreviewImage(int[] printheadMargins, string[] imageFiles, PrinterModel printer)
    {
      if (imageFiles.Length == 0)
        {
        return null;
        }

      int maxWidth = 0;
      int nozzle = printer.Jets;
      Bitmap[] bitmaps = new Bitmap[imageFiles.Length];
      bool[] gotBitmaps= new bool[imageFiles.Length];
      bool showBlank4ErrorBitmap = false;
      // A negative margin, or a missing margin entry, means that head is skipped. The loop finds
      // the smallest non-negative margin, which becomes the common left origin.
      int margin = Int32.MaxValue;
      for (int i = 0; i < printheadMargins.Length; ++i)
      {
        if((printheadMargins[i] >= 0) && (printheadMargins[i] < margin))
        {
          margin = printheadMargins[i];
        }
      }
      for (int i = 0; i < imageFiles.Length; ++i)
      {
        // Starts as true so that skipped heads are not reported as failures. Only a load that
        // returns null marks the entry false.
        gotBitmaps[i] = true;
        if ((i < printheadMargins.Length) && (printheadMargins[i] >= 0))
        {
          bitmaps[i] = FileIOUtility.LoadBitmapFromFile(imageFiles[i]);
          if (bitmaps[i] != null)
          {
            bitmaps[i].RotateFlip(RotateFlipType.Rotate90FlipNone);
            // Example: margins {10, 4} give margin 4. With rotated widths 200 and 300, the bands
            // need 200+6 = 206 and 300+0 = 300 pixels, so maxWidth is 300.
            if (maxWidth < bitmaps[i].Width + printheadMargins[i] - margin)
              maxWidth = bitmaps[i].Width + printheadMargins[i] - margin;
          }
          else
          {
            showBlank4ErrorBitmap = true;
          }
          gotBitmaps[i] = (bitmaps[i] != null);
        }
      }
      // When no image loaded, the preview still needs a width so that failure placeholders can be
      // drawn on it.
      if (maxWidth == 0)
        maxWidth = 500;

      Bitmap mergedBitmap = null;
      // Skipped heads still get a band, so band i always lines up with file i.
      mergedBitmap = new Bitmap(maxWidth, nozzle * imageFiles.Length, PixelFormat.Format1bppIndexed);

      int stepOnXInByte, stepOnY;
      byte[] dataInBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(mergedBitmap, out stepOnXInByte, out stepOnY, 0xFF);
      for (int i = 0; i < bitmaps.Length; ++i)
      {
        if (bitmaps[i] != null)
        {
          MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(bitmaps[i], /*isDot*/true, dataInBits, stepOnXInByte, stepOnY, ((i < printheadMargins.Length) ? (printheadMargins[i] - margin) : -1), nozzle * i, 0, 0, false);
          // The source bitmap is no longer needed once its bits are copied into dataInBits.
          bitmaps[i].Dispose();
        }
      }

      if (bitmaps.Length > 1)
      {
        // Builds a dashed separator from alternating bits. The extra byte covers widths that are
        // not a multiple of 8; for example, 300 gives 38 bytes, which is 304 bits. One dashed row
        // is drawn on the first row of every band after the first.
        byte[] line = new byte[(maxWidth / 8) + 1];
        for (int i = 0; i < line.Length; ++i)
        {
          line[i] = 0xAA;
        }
        for (int i = 1; i < bitmaps.Length; ++i)
        {
          MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(line, maxWidth, /*rows*/1, dataInBits, stepOnXInByte, stepOnY, 0, nozzle * i);
        }
      }
      
      MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(mergedBitmap, dataInBits);

      // DOD printers get a dot-pattern version of the preview. The old bitmap is disposed because
      // ApplyDotPattern returns a new one.
      if (printer.PrinterType.IsDODPrinter())
      {
        DotPattern pattern = Host.PaintTheme.DODPrinterDotPattern;
        Bitmap previousBitmap = mergedBitmap;
        mergedBitmap = MonoBitmapDotMatrixHelper.ApplyDotPattern(mergedBitmap, pattern, printer.Configuration.CharacterWidthPercentage);
        previousBitmap.Dispose();
      }

      // Failure placeholders are drawn after the dot pattern, so they are not patterned. The bits
      // are re-read from the bitmap, which may be the new patterned one. Each placeholder sits two
      // rows into its band and receives the 1-based file position.
      if (showBlank4ErrorBitmap)
      {
        dataInBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(mergedBitmap, out stepOnXInByte, out stepOnY, 0x00);
        for (int i = 0; i < gotBitmaps.Length; ++i)
        {
          if (!gotBitmaps[i])
          {
            using (Bitmap previewFailBitmap = CreatePrintPreviewFailureBitmap(300, 38, i + 1))
            {
              MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(previewFailBitmap, false, dataInBits, stepOnXInByte, stepOnY, 0, nozzle * i + 2, 0, 0, false);
            }
          }
        }

        MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(mergedBitmap, dataInBits);
      }

      return mergedBitmap;
    }

    #endregion

    #region Private Utility

    private void UpdateControlStatus()
    {
      // The mapping button needs a data source that reports it is ready to connect.
      dataIdMessageMapButton.Enabled = (_setting.DataSource != null) && _setting.DataSource.IsReadyToConnect();
      UpdatePrinterButtonStatus();
      UpdateStatusBar_DBServerData();
      UpdateMessageExportModeContextMenu();
    }

    private void UpdatePrinterButtonStatus()
    {
      // A mixed selection enables both the start and stop buttons. An empty selection disables all
      // five buttons.
      bool toStopMonitor = false, toStartMonitor = false;
      IList<PrinterModel> selectedPrinters = GetSelectedPrinters();
      foreach (PrinterModel printer in selectedPrinters)
      {
        if (IsPrinterMonitored(printer))
        {
          toStopMonitor = true;
        }
        else
        {
          toStartMonitor = true;
        }
      }

      startMonitorPrinterButton.Enabled = toStartMonitor;
      stopMonitorPrinterButton.Enabled = toStopMonitor;
      clearPrinterMessagesButton.Enabled = selectedPrinters.Count > 0;
      sendMessageButton.Enabled = selectedPrinters.Count > 0;
      exportMessageButton.Enabled = selectedPrinters.Count > 0;
    }

    /// <summary>
    /// Any mode other than USBStickMode is shown as the share-folder option.
    /// </summary>
    private void UpdateMessageExportModeContextMenu()
    {
      if (Host.Settings.MessageExportMode == MessageExportModeEnum.USBStickMode)
      {
        exportToUSBStickToolStripMenuItem.Checked = true;
        exportToShareFolderToolStripMenuItem.Checked = false;
      }
      else
      {
        exportToUSBStickToolStripMenuItem.Checked = false;
        exportToShareFolderToolStripMenuItem.Checked = true;
      }
    }

    private void UpdateStatusBar_Datetime()
    {
      DateTime current = DateTime.Now;
      datetimeToolStripStatusLabel.Text = current.ToString("T");
    }

    private void UpdateStatusBar_DBServerData()
    {
      // When called off the UI thread, the update is queued with BeginInvoke and this call returns
      // at once.
      if (InvokeRequired)
      {
        //Another Thread is using this GUI Component
        BeginInvoke(new UpdateStatusBarDBServerDataDelegate(UpdateStatusBar_DBServerData));
        return;
      }

      bool serverStarted = _databaseServer.IsRunning();
      startServerButton.Enabled = !serverStarted;
      stopServerButton.Enabled = serverStarted;
      serverIdToolStripStatusLabel.Text = _setting.ServerID;
      serverIdToolStripStatusLabel.ToolTipText = string.Format("{0} [{1}]", _setting.ServerID, _serverFolder);
      serverStatusToolStripStatusLabel.BackColor = serverStarted ? Color.Green : Color.Red;
      serverStatusToolStripStatusLabel.Text = (serverStarted ? "DBSERVER_STATUS_SERVERRUNNING" : "DBSERVER_STATUS_SERVERSTOPPED").ToResourceString();
      messageCountToolStripStatusLabel.Text = "DBSERVER_STATUS_MSGCOUNT".ToResourceString(_databaseServer.MessageSent);
    }

    #endregion

    #region DatabaseServer Setting

    private string GetDBServerLocation()
    {
      string dbServerDefinitionFile = Host.PrintNodeStorageAgentInstance.GetDBServerDefinitionFile();
      return DatabaseServer.GetDBServerLocation(dbServerDefinitionFile);
    }

    private void SaveDBServerLocation(string newLocation)
    {
      string dbServerDefinitionFile = Host.PrintNodeStorageAgentInstance.GetDBServerDefinitionFile();
      try
      {
        DatabaseServer.SaveDBServerLocation(newLocation, dbServerDefinitionFile);
      }
      catch (Exception e)
      {
        this.ShowError("DBSERVER_ERROR_SAVELOCATIONFILE".ToResourceString(dbServerDefinitionFile, e.Message));
      }
    }

    /// <summary>
    /// Creates a new setting when null and hands it back through ref. On failure it shows an error
    /// and returns false.
    /// </summary>
    private bool LoadDatabaseServerSetting(string folder, ref DatabaseServerSetting setting)
    {
      bool result = false;

      if (setting == null)
      {
        setting = new DatabaseServerSetting();
      }

      try
      {
        setting.InitializeServer(folder);
        result = true;

        DatabaseServerSetting.LastDatabaseServerSetting = _setting;
      }
      catch (Exception e)
      {
        this.ShowError("DBSERVER_ERROR_LOADSERVERSETTING".ToResourceString(e.Message));
      }

      return result;
    }

    /// <summary>
    /// Returns true even when no data IDs exist; promptWarning only controls whether the user is
    /// warned about it.
    /// </summary>
    private bool LoadDataIDMessageMapperSetting(bool promptWarning)
    {
      bool result = false;

      try
      {
        _setting.LoadDataIdMessageMapper();

        if (NoDataIdAvailable() && promptWarning)
        {
          this.ShowWarning("DBSERVER_WARNING_NODATAID".ToResourceString());
        }

        result = true;
      }
      catch (Exception e)
      {
        this.ShowError("DBSERVER_ERROR_DATAIDLOADFAIL".ToResourceString(e.Message));
      }

      return result;
    }

    /// <summary>
    /// Returns true only when the dialog is confirmed and the settings actually changed. Control
    /// status is refreshed in every case.
    /// </summary>
    private bool ModifyDatabaseServerSetting(ref DatabaseServerSetting setting)
    {
      bool result = false;

      DBServerSettingForm settingForm = new DBServerSettingForm();
      settingForm.SetData(setting);

      if (settingForm.ShowDialog(this) == DialogResult.OK)
      {
        DatabaseServerSetting newSetting = settingForm.GetData();
        if (setting.IsServerSettingChanged(newSetting))
        {
          // Must be computed before Copy overwrites TemplateColumn. It is true when a template
          // column is newly defined where none existed.
          bool noTemplateColumnDef = string.IsNullOrEmpty(setting.TemplateColumn) && !string.IsNullOrEmpty(newSetting.TemplateColumn);

          setting.Copy(newSetting);
          result = true;

          if (noTemplateColumnDef && setting.DataIdMessageMapper.Properties.Count > 0)
          {
            if (this.YesToPrompt("DBSERVER_PROMPT_USETEMPLATECOLUMN".ToResourceString(), true))
            {
              // If the user agrees, the saved mapping file is deleted and the in-memory mapping is
              // cleared, so the template column takes over.
              string sFilename = setting.ServerFolder + "DataIdMessage.Setting";
              FileIOUtility.TryDeleteFile(sFilename);

              setting.DataIdMessageMapper.Properties.Clear();
            }
          }
        }
      }

      UpdateControlStatus();

      return result;
    }

    /// <summary>
    /// Returns true when the dialog is confirmed. Only the default template message is copied back
    /// into _setting.
    /// </summary>
    private bool ModifyDataIDMessageMapping()
    {
      using (DataIdMessageMapperForm mapForm = new DataIdMessageMapperForm())
      {
        mapForm.Initialize(_setting.DataSource, _setting.ServerFolder, _setting.IdColumn, _setting.DefaultTemplateMessage);
        if (mapForm.ShowDialog(this) == DialogResult.OK)
        {
          _setting.DefaultTemplateMessage = mapForm.GetDefaultTemplateMessage();
          return true;
        }

        return false;
      }
    }

    #endregion

    #region Logging

    /// <summary>
    /// Makes line breaks in an acknowledgement visible in a one-line log entry. For example,
    /// "OK\r\n" becomes "OK&lt;CR&gt;&lt;LF&gt;", and null becomes an empty string.
    /// </summary>
    private string PreprocessAckString_CRLF(object ackData)
    {
      StringBuilder ackBuilder = new StringBuilder();
      if (ackData != null)
      {
        ackBuilder.Append(ackData.ToString());

        // using escape string to represent character with special meaning
        ackBuilder.Replace("\n", "<LF>");
        ackBuilder.Replace("\r", "<CR>");
      }

      return ackBuilder.ToString();
    }

    // Delegate to handle cross-thread calls
    private void LogData(string log, Color color, bool timestamp = true)
    {
      LogDataToRTF(log, color, timestamp);
    }

    /// <summary>
    /// The Invoke call waits for the UI thread and comes back through LogData on that thread.
    /// </summary>
    private void LogDataToRTF(string log, Color color, bool timestamp = true)
    {
      if (InvokeRequired)
      {
        //Another Thread is using this GUI Component
        Invoke(new LogDataDelegate(LogData), log, color, timestamp);
        return;
      }

      // The box is made writable only while it is being edited and is set read-only again at the
      // end.
      serverLogRichTextBox.ReadOnly = false;

      int maxLog = Host.Settings.LogLines;
      // Removes the oldest lines from the start of the text so that only the last maxLog lines
      // remain before the new line is appended.
      if (serverLogRichTextBox.Lines.Length > maxLog)
      {
        serverLogRichTextBox.Select(0, serverLogRichTextBox.GetFirstCharIndexFromLine(serverLogRichTextBox.Lines.Length - maxLog));
        serverLogRichTextBox.SelectedText = String.Empty;
      }

      // Example prefix: "[03/14 09:05:07]" followed by a tab.
      string timeString = timestamp ? DateTime.Now.ToString("[MM/dd HH:mm:ss]\t") : string.Empty;
      serverLogRichTextBox.Select(serverLogRichTextBox.TextLength, 0);
      serverLogRichTextBox.SelectionColor = color;
      serverLogRichTextBox.SelectedText = string.Format("{0}{1}\n", timeString, log);
      serverLogRichTextBox.ScrollToCaret();


      serverLogRichTextBox.ReadOnly = true;
    }

    #endregion

    /// <summary>
    /// Disposes the designer component container before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
