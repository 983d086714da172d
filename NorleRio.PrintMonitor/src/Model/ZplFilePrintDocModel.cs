/*
 * Runs a print job whose source is a ZPL file. The file is converted into an Orion message plus a
 * list of font files, the fonts and the message are pushed to the station's first printer, and the
 * printer is then told to build that message. Progress is reported through the PrintDocManager at
 * fixed percentages. In a finally block the printer is disconnected, the station's InPrintingDoc
 * flag is cleared and the final status is set. The converted message's temp path is kept in
 * _orionMessageFile between calls so that a later run or DeleteOriginalPrintDocFile can remove a
 * leftover copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using NorleRio.Orion.Utility;
using NorleRio.Orion.MessageConverter;
using System.Threading;

namespace NorleRio.PrintMonitor.Model
{
    class ZplFilePrintDocModel : PrintDocModel
    {
        /// <summary>
        /// Path of the converted Orion message temp file, or empty when none is pending; it is
        /// cleared after a successful run or a delete.
        /// </summary>
        string _orionMessageFile = string.Empty;

        public ZplFilePrintDocModel(string docInfoFile, PrintStationModel printStation)
            : base(PrintDocTypeEnum.ZplFile, docInfoFile, printStation)
        {
        }

        public override void LoadPrintDoc()
        {
            // Only the file name is recorded here; the ZPL content is not read until
            // ProcessPrintDoc.
            string name = FileIOUtility.GetFileNameFromFullPath(_docInfoFile);
            _printDocInfo.SetProperty("Name", name);
        }

        public override void DeleteOriginalPrintDocFile()
        {
            // Also removes a converted message left behind by a failed run, since that file is
            // deleted only on success.
            string docFile = DocInfoFile;
            FileIOUtility.TryDeleteFile(docFile);
            if (!string.IsNullOrEmpty(_orionMessageFile))
            {
                FileIOUtility.TryDeleteFile(_orionMessageFile);
                _orionMessageFile = string.Empty;
            }
        }

        public override void ProcessPrintDoc(PrintDocManager printDocManager, CancellationTokenSource tokenSource, BackgroundWorker worker)
        {
            string message;
            int progress = 0;
            // Only printer index 0 of the station is used for this document type.
            var printer = PrintStation.GetPrinter(0);
            PrintStation.InPrintingDoc = true;

            PrintDocStatusEnum nextStatus = PrintDocStatusEnum.Printing;
            // A file left by an earlier failed run is removed before a fresh temp name is taken.
            if (!string.IsNullOrEmpty(_orionMessageFile))
            {
                FileIOUtility.TryDeleteFile(_orionMessageFile);
            }
            _orionMessageFile = Host.GetTempFilename(OrionLib.OrionMessageExtName);
            // One conversion log per day, named from the yyyyMMdd stamp.
            string logPath = Host.LogFolder + String.Format("ZPLConvert_{0}.log", 
                DateTime.Now.ToString("yyyyMMdd"));

            try
            {
                var timeSpan = DateTime.Now - _createTime;
                // Sleeps until ZplFileWaitMS has passed since _createTime: with a wait of 3000 ms
                // and a document created 1200 ms ago, it sleeps 1800 ms; an older document does
                // not wait. This sleep does not watch tokenSource.
                var leftMS = PrintStation.ZplFileWaitMS - (int)timeSpan.TotalMilliseconds;
                if (leftMS > 0)
                {
                    Thread.Sleep(leftMS);
                }

                // Step 1 (0% - 20%) Parse Zpl Doc...
                progress = 0;
                message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_CONVERT");
                printDocManager.ReportProgress(worker, this, null, progress, message);

                string zplDocFile = _docInfoFile;

                // The list starts empty and is read after ConvertZPL, so only the font paths the
                // converter puts into it are sent in step 3.
                List<string> fontPaths = new List<string>();
                OrionLib.ConvertZPL(zplDocFile, _printStation, 
                    Host.Settings.SplitElement, true,
                    PrintStation.ZplLabelAlignment, _orionMessageFile, 
                    logPath, fontPaths);

                // Step 2 (20%) Start Communication...
                progress = 20;
                message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_CONNECT");
                printDocManager.ReportProgress(worker, this, null, progress, message);
                printer.EnsurePrintConnect(false);

                // Step 3 (30% - 90%) Sending font...
                for (int i = 0; i < fontPaths.Count; i++)
                {
                    // Integer arithmetic spreads the font steps over 30–90: with 3 fonts, the
                    // steps report 45, 60 and 75, and the message step below reports 75. With no
                    // fonts the loop is skipped and the message step reports 30.
                    progress = 30 + (i + 1) * 60 / (fontPaths.Count + 1);
                    message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_SENDFONT", (i + 1), fontPaths.Count);
                    printDocManager.ReportProgress(worker, this, null, progress, message);

                    string srcFilepath = fontPaths[i];
                    string dstFilepath = Host.ORION_PRINTER_FTP_FONT_FOLDER + OrionLib.GeneratePrinterFontFilename(FileIOUtility.GetFileNameFromFullPath(srcFilepath));
                    printer.CheckAndSendFileToPrinter(srcFilepath, dstFilepath, 512000);
                }

                // Step 4 Sending message...
                progress = 30 + fontPaths.Count * 60 / (fontPaths.Count + 1);
                message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_SENDMSG");
                printDocManager.ReportProgress(worker, this, null, progress, message);

                string messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(zplDocFile);
                // The message is stored under the ZPL file's base name, and the same name is
                // passed to SetAndBuildMessage, so the two must agree.
                string messagePath = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName + OrionLib.OrionMessageExtName;
                printer.SendFileToPrinter(_orionMessageFile, messagePath);

                // Step 5 (90% - 100%)
                progress = 90;
                message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_BUILDMSG");
                printDocManager.ReportProgress(worker, this, null, progress, message);
                printer.SetAndBuildMessage(messageName);

                // Keep Orion message file
                if (_printStation.ZplKeepOrionFile)
                {
                    // A failed copy is only logged and does not turn a printed job into an error.
                    try
                    {
                        string keepOrionFile = FileIOUtility.NormalizeFolderName(_printStation.ZplOrionFileFolder) + messageName + OrionLib.OrionMessageExtName;
                        FileIOUtility.SafeCopyFile(_orionMessageFile, keepOrionFile);
                    }
                    catch (Exception ex)
                    {
                        LogPrintStatus("Failed to keep Orion message file\n" + ex.Message + ex.StackTrace, JobId);
                    }
                }

                // Step 6 Successfully
                FileIOUtility.TryDeleteFile(_orionMessageFile);
                _orionMessageFile = string.Empty;
                nextStatus = PrintDocStatusEnum.Complete;
            }
            catch (OperationCanceledException)
            {
                // Cancellation ends as the Error status, with a user-canceled message rather than
                // the exception text.
                nextStatus = PrintDocStatusEnum.Error;
                ErrorMessage = ThisUtils.GetResourceString("PRINTDOC_ERROR_USERCANCELED");
                LogPrintStatus("User canceled.", JobId);
            }
            catch (Exception ee)
            {
                nextStatus = PrintDocStatusEnum.Error;
                message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_PRINTERROR");
                // The percentage tells where it failed: a send error at step 2 gives "20%... "
                // plus the exception message, while a failure during conversion (progress 0) has
                // no prefix.
                ErrorMessage = (progress > 0 ? (progress + "%... ") : "") + ee.Message;
                printDocManager.ReportProgress(worker, this, null, progress, message);

                string logMessage = string.Format("{0} Print Error [{1}%]\r\n{2}\r\n{3}",
                    printer.SerialNo, progress, ee.Message, ee.StackTrace);
                LogPrintStatus(logMessage, JobId);
            }
            finally
            {
                // The status change comes last, after the station has been released.
                printer.Disconnect();
                PrintStation.InPrintingDoc = false;
                printDocManager.ChangePrintDocStatus(this, nextStatus);
            }

        }
    }
}
