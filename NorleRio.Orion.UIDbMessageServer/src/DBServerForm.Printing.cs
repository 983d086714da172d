/*
 * Pushes database-filled messages to printers, exports message files to a share folder or a USB
 * drive, and manages the per-printer monitoring tabs with their print previews. Before any printer
 * is sent to or exported for, its SysID is applied to the database data and the messages are saved
 * again, so each printer's file list is built from values for that printer. The monitored printers
 * live in _printerMonitorDataList, guarded by _printerMonitorDataLock. Each monitor tab page holds
 * its PrinterMonitorData in Tag and hosts one panel whose controls are a picture box at index 0
 * and a status label at index 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class DBServerForm
    {

        #region Push Messages to Printers

        /// <summary>
        /// Works in two phases: first it builds a PrinterCopyingFilesList for every printer, then
        /// it hands all the lists to one monitor form. Any error while preparing a printer is
        /// rethrown as a localized exception, so nothing is sent if a single printer fails to
        /// prepare.
        /// </summary>
        private void SendMessagesToPrinters(string messageFileFolder, IList<MessageModel> messages, List<PropertyList> dbDataList, MessageModel messageToPrint, IList<PrinterModel> printers)
        {
            Cursor.Current = Cursors.WaitCursor;

            List<PrinterCopyingFilesList> printerCopyingFiles = new List<PrinterCopyingFilesList>();
            foreach (PrinterModel printer in printers)
            {
                try
                {
                    PushOperationLogData("  Preparing files for printer - " + printer.SerialNo, true);
                    // Must run before GenerateSendingToPrinterFileList. The shared messages are
                    // rewritten with this printer's SysID values, and each printer in the loop
                    // overwrites the previous printer's values.
                    ApplySysIDOnDbDataForMessages(messages, dbDataList, printer);

                    PrinterCopyingFilesList ctrl = new PrinterCopyingFilesList(messages, printer);
                    // Gives one source printer id per message, in the same order as messages.
                    String[] sourcePrinterIds = GenerateSourcePrinterIds(messages, printer.Id);

                    String logMessage = GeneratePreparingPrinterMessageLog(messages, sourcePrinterIds);
                    PushOperationLogData(logMessage, true);

                    ctrl.GenerateSendingToPrinterFileList(sourcePrinterIds, messageFileFolder);

                    printerCopyingFiles.Add(ctrl);
                }
                catch (Exception ex)
                {
                    String message = MultilingualUtility.GetTextByKey("DBSERVER_ERROR_CREATEPRINTERMESSAGE", printer.Id, ex.Message);
                    // The original exception text is embedded in the localized message together
                    // with the printer Id. Throwing here also skips the remaining printers.
                    throw new Exception(message);
                }
            }
            Cursor.Current = Cursors.Default;

            PushOperationLogData("  Sending all messages to printers...", true);

            using (SendMessagePrinterJobMonitorForm form = new SendMessagePrinterJobMonitorForm())
            {
                // If Initialize returns false, no event is registered and the form is closed
                // without being shown.
                if (form.Initialize(printerCopyingFiles, messageToPrint, null, null, false))
                {
                    //Register printer job event
                    form.PrinterJobCompleted += PushMessageMonitor_PrinterJobCompleted;

                    //Do monitor
                    form.ShowUI(this);
                    foreach(PrinterModel printer in printers) 
                    {
                        // Runs after ShowUI returns, so every target printer's preview is reloaded
                        // once the monitor UI is done.
                        ReloadPrintBitmapData(printer, 0);
                    }
                }
                else
                {
                    //Close directly
                    form.Close();
                }
            }
        }

        // READ THIS! 
        // The function contains the UI data manipulation which should be on the UI thread
        private void PushMessageMonitor_PrinterJobCompleted(object sender, SendMessagePrinterJobMonitorForm.PrinterJobCompleteArgs e)
        {
            // Jobs that complete without a Job object produce no log line.
            if (e.Job != null)
            {
                string message = string.Format("  {0}: {1} - {2}", e.Job.PrinterConnection.Printer.SerialNo, e.Job.Title, e.ResultMessage);
                // The second argument is true only when the job's command did not succeed.
                PushOperationLogData(message, !e.Job.IsCommandResultSuccess);
            }
        }        

        /// <summary>
        /// Pairs messages[i] with dbDataList[i] by index, so dbDataList must have at least as many
        /// entries as messages. If ApplySysIDOnDbData returns null for an index, that message is
        /// not changed and not saved. Only printer data entries with a DataSource receive field
        /// values.
        /// </summary>
        private void ApplySysIDOnDbDataForMessages(IList<MessageModel> messages, IList<PropertyList> dbDataList, PrinterModel printer)
        {
            for(int i = 0; i < messages.Count; i++) 
            {
                PropertyList sourceData = ElementModel.ApplySysIDOnDbData(dbDataList[i], printer);

                if (sourceData != null)
                {
                    foreach (MessageModel.PrinterData printerData in messages[i].PrintersData)
                    {
                        if (printerData.DataSource != null)
                        {
                            printerData.ApplyDBFieldData(sourceData, _setting.GraphicFolder, _setting.PrintDefaultForEmpty, null);
                        }
                    }

                    //Regenerate message's data
                    messages[i].Save();
                }                           
            }
        }

        /// <summary>
        /// A null or empty folder from the selection dialog ends the export with
        /// OperationCanceledException. SysID is applied using printers[0] only, so printers must
        /// hold at least one entry. The wait cursor is restored in the finally block, and the
        /// success dialog appears only after every file has been copied.
        /// </summary>
        private void ExportMessageToShareFolder(string messageFileFolder, IList<MessageModel> messages, List<PropertyList> dbDataList, IList<PrinterModel> printers)
        {
            bool reselected;

            string rootFolder = UIFactory.SelectExportUSBFolder(this, true, out reselected);
            
            if (string.IsNullOrEmpty(rootFolder))
            {
                throw new OperationCanceledException();
            }

            string message;
            string sourceFile, targetFile;
            string targetFileName;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                PushOperationLogData("  Copying files to Share Folder - " + rootFolder, true);

                //Apply SysID. Should be same value on all messages.
                ApplySysIDOnDbDataForMessages(messages, dbDataList, printers[0]);

                //Copy message file to share folder
                foreach (MessageModel msg in messages)
                {
                    sourceFile = msg.MessageFileFullName;
                    targetFileName = FileIOUtility.GetFileNameFromFullPath(sourceFile);
                    // Built by plain concatenation, so rootFolder must already end with a path
                    // separator.
                    targetFile = rootFolder + targetFileName;

                    PushOperationLogData("  " + targetFileName, false);

                    // The first failed copy throws. Files copied before it stay in the target
                    // folder.
                    if (!FileIOUtility.TrySafeCopyFile(sourceFile, targetFile))
                    {
                        message = MultilingualUtility.GetTextByKey("DBSERVER_ERROR_EXPORTMESSAGE_COPYFILE", targetFileName, targetFile);
                        throw new Exception(message);
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            message = MultilingualUtility.GetTextByKey("DBSERVER_EXPORT_TO_USB_SUCECSS", rootFolder);
            GeneralUtility.ShowInformation(this, message);

        }

        /// <summary>
        /// Creates the export options file once, builds a file list per printer that refers to it,
        /// optionally clears the Orion data folder on the drive, then copies every printer's files.
        /// Unlike the share-folder export, only a null folder counts as a cancel.
        /// </summary>
        private void ExportMessagesToUSB(string messageFileFolder, IList<MessageModel> messages, IList<PropertyList> dbDataList, MessageModel messageToPrint, PrinterMessagesOperationEnum operation, IList<PrinterModel> printers)
        {
            string message;
            bool reselected;

            string exportFileFile = null;
            string rootFolder = UIFactory.SelectExportUSBFolder(this, false, out reselected);
            if (rootFolder == null)
            {
                throw new OperationCanceledException();
            }

            PushOperationLogData("  Preparing message/file list to export to USB - " + rootFolder, true);
            Cursor.Current = Cursors.WaitCursor;

            //Export Options file
            if (!PrinterCopyingFilesList.CreateExportOptionFile(messageFileFolder, operation, out exportFileFile))
            {
                // This text is not localized. It names the export options path returned through
                // the out parameter.
                message = "Failed to create Export Options file - " + exportFileFile;
                throw new Exception(message);
            }

            //Go through all printers
            List<PrinterCopyingFilesList> printerCopyingFiles = new List<PrinterCopyingFilesList>();
            foreach (PrinterModel printer in printers)
            {
                PushOperationLogData("  Preparing files for USB Export to printer - " + printer.SerialNo, true);
                // Called outside the try block, so its exceptions reach the caller without the
                // localized per-printer wrapping.
                ApplySysIDOnDbDataForMessages(messages, dbDataList, printer);

                try
                {
                    PrinterCopyingFilesList ctrl = new PrinterCopyingFilesList(messages, printer);
                    String[] sourcePrinterIds = GenerateSourcePrinterIds(messages, printer.Id);

                    String logMessage = GeneratePreparingPrinterMessageLog(messages, sourcePrinterIds);
                    PushOperationLogData(logMessage, true);

                    ctrl.GenerateExportFileList(sourcePrinterIds, messageFileFolder, exportFileFile);

                    printerCopyingFiles.Add(ctrl);
                }
                catch (Exception ex)
                {
                    String messageError = MultilingualUtility.GetTextByKey("DBSERVER_ERROR_CREATEPRINTERMESSAGE", printer.Id, ex.Message);
                    throw new Exception(messageError);
                }
            }

            //Copy files
            string orionRootDir = rootFolder + @"NorleRio\Orion\" + @"Data\";
            // The drive's Orion data folder is cleared only when the selection dialog reports a
            // reselection. If the user or the clear operation refuses, an exception with an empty
            // message stops the export before any copy.
            if (reselected)
            {
                if (!UIFactory.ClearExportUSBDrive(this, orionRootDir))
                {
                    throw new Exception(string.Empty);
                }
            }

            PushOperationLogData("  Copying files to USB disk - " + rootFolder, true);

            string messageName;
            string sourceFile, targetFile;
            // Files from all printers are copied into the same Orion data root, in printer order
            // and then in list order.
            foreach (PrinterCopyingFilesList printerCopyList in printerCopyingFiles)
            {
                foreach (PrinterCopyingFilesList.PrinterFileData fileObj in printerCopyList.Files)
                {
                    //Copy file
                    sourceFile = fileObj.SourceFile;
                    // TargetFile is a path relative to the Orion data root on the drive.
                    targetFile = orionRootDir + fileObj.TargetFile;

                    PushOperationLogData("  " + targetFile, false);

                    // The first failed copy throws with the message name, and the remaining files
                    // are not copied.
                    if (!FileIOUtility.TrySafeCopyFile(sourceFile, targetFile))
                    {
                        messageName = fileObj.MessageName;
                        message = MultilingualUtility.GetTextByKey("DBSERVER_ERROR_EXPORTMESSAGE_COPYFILE", messageName, targetFile);
                        throw new Exception(message);
                    }                
                }
            }

            Cursor.Current = Cursors.Default;

            message = MultilingualUtility.GetTextByKey("DBSERVER_EXPORT_TO_USB_SUCECSS", rootFolder);            
            GeneralUtility.ShowInformation(this, message);
        }

        /// <summary>
        /// Asks the database server, for each message in order, which printer's data should be used
        /// for targetPrinterId. The result has exactly messages.Count entries.
        /// </summary>
        private string[] GenerateSourcePrinterIds(IList<MessageModel> messages, String targetPrinterId)
        {
            List<String> pids = new List<string>();

            String sourcePrinterID = null;
            for (int i = 0; i < messages.Count; i++)
            {
                sourcePrinterID = _databaseServer.GetMessageSourcePrinterIdForPrinter(messages[i], targetPrinterId);
                pids.Add(sourcePrinterID);
            }

            return pids.ToArray();
        }

        /// <summary>
        /// Builds an indented log line of "name:id" pairs. Example: messages A and B with ids P1
        /// and P2 give eight spaces, then "A:P1; B:P2" once the trailing "; " is removed. Messages
        /// beyond the id list are skipped. With nothing appended, the Remove call trims two of the
        /// eight leading spaces.
        /// </summary>
        private string GeneratePreparingPrinterMessageLog(IList<MessageModel> messages, IList<string> sourcePrinterIds)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(new string(' ', 8));
            for (int i = 0; i < messages.Count; i++)
            {
                if(i < sourcePrinterIds.Count) {
                    sb.Append(messages[i].MessageName + ":" + sourcePrinterIds[i] + "; ");
                }
            }
            sb.Remove(sb.Length - 2, 2);
            return sb.ToString();
        }

        #endregion

        #region Printers Monitoring Action

        /// <summary>
        /// A printer counts as monitored exactly when GetPrinterMonitorData finds an entry with its
        /// Id.
        /// </summary>
        private bool IsPrinterMonitored(PrinterModel printer)
        {
            return (GetPrinterMonitorData(printer) != null);
        }

        /// <summary>
        /// Queues a connect job and then a communication-status job on the printer's connection, in
        /// that order, and starts execution.
        /// </summary>
        private void ConnectToPrinter(PrinterModel printer)
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            //Connect and Get basic status
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ConnectPrinter, null, null);
            jobs.Add(job);   
            
            //Communication status can be shown
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetCommunicationStatus, null, null);
            jobs.Add(job);

            //Add and execute
            printer.PrinterConnection.AddJobs(jobs);            
            printer.PrinterConnection.ExecutePrinterJob(null, true); 
        }

        private void DisconnectFromPrinter(PrinterModel printer)
        {
            printer.PrinterConnection.Disconnect();
        }

        /// <summary>
        /// Monitor.Enter with a ref flag makes the finally block release the lock only if it was
        /// taken. Because Monitor is re-entrant, callers that already hold _printerMonitorDataLock
        /// can call this on the same thread. Ids are compared ignoring case, and a null printer
        /// yields null.
        /// </summary>
        private PrinterMonitorData GetPrinterMonitorData(PrinterModel printer)
        {
            bool gotLock = false;
            object sync = null;

            try
            {
                Monitor.Enter(sync = _printerMonitorDataLock, ref gotLock);
                if (printer != null)
                {
                    foreach (PrinterMonitorData printerData in _printerMonitorDataList)
                    {
                        if (printerData.Printer.Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
                        {
                            return printerData;
                        }
                    }                    
                }
                return null;
            }
            finally
            {
                if (gotLock) Monitor.Exit(sync);
            }
        }

        /// <summary>
        /// Returns a new list, so callers can iterate it while RemovePrinterMonitor removes entries
        /// from _printerMonitorDataList.
        /// </summary>
        private IList<PrinterModel> GetMonitoredPrinters()
        {
            bool gotLock = false;
            object sync = null;

            try 
            {
                Monitor.Enter(sync = _printerMonitorDataLock, ref gotLock);
                List<PrinterModel> printers = new List<PrinterModel>();
                foreach (PrinterMonitorData printerData in _printerMonitorDataList)
                {
                    printers.Add(printerData.Printer);
                }
                return printers;
            }
            finally
            {
                if (gotLock) Monitor.Exit(sync);
            }
        }

        /// <summary>
        /// Returns false for a null printer or one that is already monitored. Otherwise it adds the
        /// monitor data, creates a tab page only if none is tagged with this printer's Id, and
        /// connects. All of this happens while holding the lock.
        /// </summary>
        private bool AddPrinterMonitor(PrinterModel printer)
        {
            if (printer == null)
            {
                return false;
            }

            bool gotLock = false;
            object sync = null;

            try
            {
                Monitor.Enter(sync = _printerMonitorDataLock, ref gotLock);

                if (!IsPrinterMonitored(printer))
                {
                    this.Cursor = Cursors.WaitCursor;
                    PrinterMonitorData printerMonitorData = new PrinterMonitorData(printer);
                    _printerMonitorDataList.Add(printerMonitorData);

                    TabPage printerPage = GetPrinterMonitorTabPage(printer);
                    if (printerPage == null)
                    {
                        // The page is tagged with the monitor data. GetPrinterMonitorTabPage later
                        // finds the page through this Tag.
                        printerPage = new TabPage(printer.SerialNo);

                        printerPage.ClientSizeChanged += PrinterMonitorTabPage_ClientSizeChanged;
                        printerPage.Tag = printerMonitorData;
                        printerPage.ImageKey = GetPrinterStatusImageKey(printer);
                        printerPage.ToolTipText = printer.DisplayInfoName;

                        printerTabControl.TabPages.Add(printerPage);

                        //Add print bitmap picture box
                        CreatePrintBitmapContainer(printerPage);
                    }
                    
                    //Connect to Printer
                    ConnectToPrinter(printer);

                    this.Cursor = Cursors.Default;

                    return true;
                }
 
                return false;
            }
            finally
            {
                if (gotLock) Monitor.Exit(sync);
            }
        }

        /// <summary>
        /// Cancels pending jobs and disconnects only when asked to and when the connection reports
        /// it is connected. It then detaches the resize handler, removes the tab and drops the
        /// monitor data. The button status is updated after the lock is released.
        /// </summary>
        private void RemovePrinterMonitor(PrinterModel printer, bool updateButtonStatus, bool disconnectPrinter)
        {
            if (printer == null)
            {
                return;
            }

            bool gotLock = false;
            object sync = null;

            try
            {
                Monitor.Enter(sync = _printerMonitorDataLock, ref gotLock);

                PrinterMonitorData printerMonitorData = GetPrinterMonitorData(printer);
                if (printerMonitorData != null)
                {
                    if (disconnectPrinter && printer.PrinterConnection.IsConnected())
                    {
                        printer.PrinterConnection.NotifyToCancelAllJobs();

                        DisconnectFromPrinter(printer);
                    }

                    TabPage printerPage = GetPrinterMonitorTabPage(printer);
                    if (printerPage != null)
                    {
                        printerPage.ClientSizeChanged -= PrinterMonitorTabPage_ClientSizeChanged;
                        printerTabControl.TabPages.Remove(printerPage);
                    }

                    _printerMonitorDataList.Remove(printerMonitorData);
                }
            }
            finally
            {
                if (gotLock) Monitor.Exit(sync);
            }

            if (updateButtonStatus)
            {
                UpdatePrinterButtonStatus();
            }
        }

        /// <summary>
        /// Passes false for the button update on each printer, so the button status is refreshed
        /// once after all removals.
        /// </summary>
        private void RemoveAllPrinterMonitors()
        {
            IList<PrinterModel> monitoredPrinters = GetMonitoredPrinters();

            foreach (PrinterModel printer in monitoredPrinters)
            {
                RemovePrinterMonitor(printer, false, true);
            }

            UpdatePrinterButtonStatus();
        }

        /// <summary>
        /// Searches the tab pages directly without taking the lock. Pages whose Tag is not
        /// PrinterMonitorData are skipped, and Ids are compared ignoring case.
        /// </summary>
        private TabPage GetPrinterMonitorTabPage(PrinterModel printer)
        {
            foreach (TabPage printerPage in printerTabControl.TabPages)
            {
                PrinterMonitorData printerData = printerPage.Tag as PrinterMonitorData;
                
                if (printerData != null)
                {
                    if (printerData.Printer.Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        return printerPage;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the grid row only while NeedsUpdatePrintStatusDataUI is set. The flag is cleared
        /// only after a write, so if the row is not found the update is tried again on the next
        /// call.
        /// </summary>
        private void UpdatePrintStatusDataUI(PrinterModel printer)
        {
            PrinterMonitorData monitorData = GetPrinterMonitorData(printer);
            if (monitorData != null && monitorData.NeedsUpdatePrintStatusDataUI)
            {
                Row printerRow = GetPrinterItemRow(printer);

                if (printerRow != null && monitorData != null)
                {
                    printerRow[PrinterListGrid_MessageColumn] = monitorData.PrintingMessage;
                    printerRow[PrinterListGrid_InkLevelColumn] = monitorData.InkLevelData;
                    printerRow[PrinterListGrid_ProdCounterColumn] = monitorData.ProductionCounter;                    
                    printerRow[PrinterListGrid_ErrorMessageColumn] = monitorData.ErrorMessage;
                    
                    monitorData.NeedsUpdatePrintStatusDataUI = false;

                    printersFlexGrid.AutoSizeCol(PrinterListGrid_MessageColumn, 4);
                }
            }
        }

        /// <summary>
        /// Uses printer.Printheads.Count as the head count unless the printer is monitored, in
        /// which case the connected head count is used. It merges one temporary preview file per
        /// head, deletes those files and shows the result. Monitor data is read again after the
        /// merge, and the status text is written only if both reads found the printer.
        /// </summary>
        private void UpdatePrintBitmapDataUI(PrinterModel printer)
        {
            int totalHeads = printer.Printheads.Count;
            PrinterMonitorData monitorData = GetPrinterMonitorData(printer);
            
            if (monitorData != null)
            {                        
                totalHeads = monitorData.GetConnectedHeads();
            }            

            //Source files
            string[] sourceFileList = new string[totalHeads];
            for (int i = 0; i < sourceFileList.Length; i++)
            {
                // Head numbers in the file names start at 1, so head index 0 maps to file 1.
                sourceFileList[i] = String.Format(PREVIEW_FILENAME_FORMAT, _tempFolder, printer.SerialNo, i + 1);
            }

            //Left margins
            int[] leftMargins = new int[totalHeads];
            if (monitorData != null)
            {
                // Replaces the zero-filled array with the monitor's own margin array, whose length
                // comes from the monitor data.
                leftMargins = monitorData.ElementLeftMargin;
            }
            else
            {
                for (int i = 0; i < leftMargins.Length; i++) 
                {
                    leftMargins[i] = 0;
                }
            }

            //Final output image
            Image printBitmap = MergePreviewImage(leftMargins, sourceFileList, printer);

            //Delete source files
            for (int i = 0; i < sourceFileList.Length; i++)
            {
                FileIOUtility.TryDeleteFile(sourceFileList[i]);
            }

            //Update UI
            PrinterMonitorData currentMonitorData = GetPrinterMonitorData(printer);
            TabPage page = GetPrinterMonitorTabPage(printer);

            // The bitmap is shown even when the printer is no longer monitored. A null page makes
            // this call do nothing.
            ShowPrinterPintBitmap(page, printBitmap);

            // The status text is set only while the printer is still being monitored.
            if (monitorData == null || currentMonitorData == null)
            {
                return;
            }
            // The timestamp comes from the first snapshot, while the error text comes from the
            // fresh one.
            string text = MultilingualUtility.GetTextByKey("DBSERVER_STATUS_LASTUPDATED", monitorData.PrintBitmapUpdateTime);
            if (!string.IsNullOrEmpty(currentMonitorData.ErrorMessage))
            {
                text = text + " - " + currentMonitorData.ErrorMessage;
            }
            SetPrintBitmapStatusText(page, text);
        }

        /// <summary>
        /// Clears the page and builds the preview layout. Adding the picture box before the label
        /// fixes their indices at 0 and 1, and RepositionTabPagePrintBitmap,
        /// SetPrintBitmapStatusText and ShowPrinterPintBitmap rely on those indices. Both controls
        /// stay hidden until an image or a text is set.
        /// </summary>
        private void CreatePrintBitmapContainer(TabPage page)
        {
            if (page != null)
            {
                page.Controls.Clear();

                //Create container
                Panel panel = new Panel();
                
                panel.BackColor = Color.White;                
                panel.Dock = DockStyle.Fill;
                
                //Create Picture box
                PictureBox pictureBox = new PictureBox();
                pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox.Visible = false;
                pictureBox.BorderStyle = BorderStyle.FixedSingle;
                pictureBox.MouseUp += bitmapPictureBox_MouseUp;
                pictureBox.DoubleClick += bitmapPictureBox_DoubleClick;

                //Create Label
                Label label = new Label();
                label.Visible = false;
                label.Location = new Point(0, 4);
                label.Text = string.Empty;
                label.Width = panel.Width;
                label.AutoSize = false;
                label.AutoEllipsis = true;

                panel.Controls.Add(pictureBox);
                panel.Controls.Add(label);
                page.Controls.Add(panel);

                panel.Visible = true;
            }
        }

        /// <summary>
        /// Fits the image into the panel below the label and never enlarges it. Example: a 403x300
        /// panel with a 23-pixel label gives maxX 400 and maxY 269. An 800x200 image has scaleX 0.5
        /// and scaleY about 1.35, so scale 0.5 gives a 400x100 box. That yields x = 0, and y = 27 +
        /// 4 + 84 = 115 when the label bottom is 27.
        /// </summary>
        private void RepositionTabPagePrintBitmap(TabPage page)
        {
            if (page != null && page.Controls.Count > 0)
            {
                Panel panel = page.Controls[0] as Panel;
                if (panel != null && panel.Controls.Count > 0)
                {
                    PictureBox pictureBox = panel.Controls[0] as PictureBox;
                    Label label = panel.Controls[1] as Label;

                    const int gap = 3;
                    int maxX = panel.ClientSize.Width - gap;
                    // Reserves the label's height plus 8 pixels: 4 above the label and 4 between
                    // the label and the image.
                    int maxY = panel.ClientSize.Height - label.Height - 8;       // label and bitamp

                    label.Width = maxX;

                    if (pictureBox != null && pictureBox.Image != null)
                    {
                        Size imageSize = pictureBox.Image.Size;
                        double scaleX = (double)maxX / (double)imageSize.Width;
                        double scaleY = (double)maxY / (double)imageSize.Height;
                        double scale = (scaleX < scaleY) ? scaleX : scaleY;
                        // Capping the scale at 1 keeps small images at their native size.
                        if (scale > 1)
                        {
                            scale = 1;
                        }

                        //Set picture box size
                        Size size = new Size((int)Math.Round(imageSize.Width * scale), (int)Math.Round(imageSize.Height * scale));
                        // Rounding can produce 0 for very thin images, so each dimension is kept
                        // at least 1 pixel.
                        if (size.Width == 0) size.Width = 1;
                        if (size.Height == 0) size.Height = 1;
                        pictureBox.Size = size;

                        //Set position
                        int x = 0;
                        int y = 0;
                        x = (maxX - pictureBox.Width) / 2;
                        y = label.Bottom + 4 + (maxY - pictureBox.Height) / 2;
                        pictureBox.Location = new Point(x, y);
                    }
                }
            }
        }

        /// <summary>
        /// Requires both panel children to exist. Setting text also makes the label visible.
        /// </summary>
        private void SetPrintBitmapStatusText(TabPage page, string text)
        {
            if (page != null && page.Controls.Count > 0)
            {
                Panel panel = page.Controls[0] as Panel;
                if (panel != null && panel.Controls.Count > 1)
                {
                    Label label = panel.Controls[1] as Label;
                    if (label != null)
                    {
                        label.Text = text;
                        label.Visible = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// The picture box is visible only when an image is supplied. Repositioning after the
        /// assignment sizes the box from the new image, and a null image leaves the size unchanged.
        /// </summary>
        public void ShowPrinterPintBitmap(TabPage page, Image image)
        {
            if (page != null && page.Controls.Count > 0)
            {
                Panel panel = page.Controls[0] as Panel;
                if (panel != null && panel.Controls.Count > 0)
                {
                    PictureBox pictureBox = panel.Controls[0] as PictureBox;
                    if (pictureBox != null)
                    {
                        pictureBox.Visible = (image != null);
                        pictureBox.Image = image;
                        RepositionTabPagePrintBitmap(page);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the localized failure text with the head number in black at the top-left of a
        /// white 24-bit canvas, using the status bar font, and then converts it to 1 bit per pixel.
        /// The color bitmap is disposed when the using block ends, and the caller owns the returned
        /// monochrome bitmap.
        /// </summary>
        private Bitmap CreatePrintPreviewFailureBitmap(int width, int height, int headNo)
        {
            Bitmap monoBitmap = null;
            using (Bitmap colorBitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(colorBitmap))
                {
                    SolidBrush backgroundBrush = new SolidBrush(Color.White);
                    SolidBrush textBrush = new SolidBrush(Color.Black);
                    Rectangle r = new Rectangle(0, 0, width, height);

                    g.FillRectangle(backgroundBrush, r);

                    string text = MultilingualUtility.GetTextByKey("DBSERVER_STATUS_PRINTBMPFAILURE", headNo);
                    g.DrawString(text, messageCountToolStripStatusLabel.Font, textBrush, 0, 0);

                    monoBitmap = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(colorBitmap);
                }
            }
            return monoBitmap;
        }

        #endregion

    }
}
