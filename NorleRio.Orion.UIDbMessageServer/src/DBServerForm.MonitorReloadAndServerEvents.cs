/*
 * Runs the printer-monitor tabs (context menu, preview printing, status and preview reloads) and
 * turns database server events into log entries. A right-click stores the clicked tab index, and
 * the menu handlers later use it to find that tab's printer. The reload methods build PrinterJob
 * lists, attach a completion handler to each job, queue the jobs on the printer connection and
 * start execution. The completion handlers move back to the UI thread, call
 * ValidateJobResultAndDoJobCleanup, and copy results into the printer's PrinterMonitorData. The
 * multicast, TCP and job-file-watcher handlers also move to the UI thread, build localized log
 * lines from DataEventArgs payloads and refresh the status bar; a TCP REMOTE_MESSAGE can start
 * monitoring a printer or reload its preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using System.Resources;
using C1.Win.C1FlexGrid;
using System.Reflection;
using System.Drawing.Printing;
using static NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class DBServerForm : OrionFormBase, IServerModule
    {
        #region printBitmapFunction()
        /// <summary>
        /// PrintPage handler that draws the current picture box image, scaled to fit the page
        /// margins with its aspect ratio kept. It draws nothing when there is no picture box or
        /// image, or when the image has a zero size. HasMorePages keeps its default, so the output
        /// is one page.
        /// </summary>
        private void printBitmapFunction(object o, PrintPageEventArgs e)
        {
            if (_currentBitmapPictureBox != null)
            {
                Image img = _currentBitmapPictureBox.Image;

                // The zero-size check also protects the ratio divisions below from dividing by
                // zero.
                if (img != null && img.Width > 0 && img.Height > 0)
                {
                    Rectangle m = e.MarginBounds;

                    // The ratios decide which side fills the margins. For a 400x200 image (ratio
                    // 2.0) in 600x800 margins (ratio 0.75), the image is wider, so the height
                    // becomes 200/400*600 = 300 and the box is 600x300. For a 200x400 image the
                    // width becomes 0.5*800 = 400 and the box is 400x800. The top-left corner
                    // stays at the margin corner.
                    if (((double)img.Width / (double)img.Height) >
                        ((double)m.Width / (double)m.Height))
                        m.Height = (int)((double)img.Height / (double)img.Width * m.Width);
                    else
                        m.Width = (int)((double)img.Width / (double)img.Height * m.Height);

                    e.Graphics.DrawImage(img, m);
                }
            }
        }
        #endregion

        #region printerTabControl_MouseUp()
        /// <summary>
        /// Opens the tab context menu only for a right-click on a tab header. The loop starts at 1,
        /// so the first tab never gets the menu, which matches GetTabPagePrinter rejecting index 0.
        /// </summary>
        private void printerTabControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                for (int i = 1; i < printerTabControl.TabCount; i++)
                {
                    Rectangle nTabRect = printerTabControl.GetTabRect(i);

                    if (nTabRect.Contains(e.Location))
                    {
                        // The menu item handlers run after this method returns, so they read this
                        // field to learn which tab was clicked.
                        _contextTabPageIndex = i;	//for later use
                        tabPageContextMenuStrip.Show(printerTabControl, e.X, e.Y);
                        break;
                    }
                }
            }
        }

        #endregion

        #region GetTabPagePrinter()
        /// <summary>
        /// Finds the printer through the PrinterMonitorData stored in the tab's Tag. It returns
        /// null for index 0, for an out-of-range index, or for a tab whose Tag holds no monitor
        /// data or a null printer.
        /// </summary>
        private PrinterModel GetTabPagePrinter(int tabIndex)
        {
            PrinterModel result = null;

            if (tabIndex > 0 && tabIndex < printerTabControl.TabCount)
            {
                PrinterMonitorData monitorData = printerTabControl.TabPages[tabIndex].Tag as PrinterMonitorData;

                if (monitorData != null && monitorData.Printer != null)
                    result = monitorData.Printer;
            }

            return result;
        }
        #endregion

        #region context menu actions
        /// <summary>
        /// Each context menu handler resolves the printer from the tab recorded at right-click. The
        /// clear, send and export handlers do nothing when no printer is found.
        /// </summary>
        private void stopMonitor2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetTabPagePrinter(_contextTabPageIndex);
            RemovePrinterMonitor(printer, true, true);
        }

        private void refreshPrintStatus2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetTabPagePrinter(_contextTabPageIndex);
            // An interval of 0 forces the reload without asking whether it is due, and IP checking
            // is not skipped.
            ReloadPrintStatusData(printer, 0, false);
        }

        private void refreshPrintBitmap2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetTabPagePrinter(_contextTabPageIndex);
            // An interval of 0 forces the preview download without asking whether it is due.
            ReloadPrintBitmapData(printer, 0);
        }

        private void clearPrinterMessages2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetTabPagePrinter(_contextTabPageIndex);
            if (printer != null)
                ClearPrinterMessages(printer);
        }

        private void sendMessageToPrinter2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetTabPagePrinter(_contextTabPageIndex);
            if (printer != null)
                SendMessages(printer);
        }

        private void exportMessageToUSBStick2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetTabPagePrinter(_contextTabPageIndex);
            if (printer != null)
                ExportMessages(printer, MessageExportModeEnum.USBStickMode);
        }

        /// <summary>
        /// Both export-mode items first store the chosen mode in Host.Settings and refresh the menu
        /// state, then run the export button handler with null EventArgs, so that export uses the
        /// newly chosen mode.
        /// </summary>
        private void exportToUSBStickToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Host.Settings.MessageExportMode = MessageExportModeEnum.USBStickMode;
            UpdateMessageExportModeContextMenu();
            exportMessageButton_Click(sender, null);
        }

        private void exportToShareFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Host.Settings.MessageExportMode = MessageExportModeEnum.ShareFolderMode;
            UpdateMessageExportModeContextMenu();
            exportMessageButton_Click(sender, null);
        }
        #endregion

        #region CloseForm()
        /// <summary>
        /// The flag is set before Close() so it is already true when the form's closing events run.
        /// </summary>
        private void CloseForm()
        {
            this.Cursor = Cursors.Default;
            this._programmaticallyClose = true;
            this.Close();       //close form
        }

        #endregion

        /// <summary>
        /// Queues one PrintStatus job when interval is 0 or when the monitor data reports that a
        /// reload is due. With interval 0 the job runs even if the printer has no monitor data. The
        /// printer must be non-null because its connection is used directly. The completion handler
        /// reads element 1 of the bool array to decide whether to copy PrintingMessage.
        /// </summary>
        protected void ReloadPrintStatusData(PrinterModel printer, int interval, bool skipIPChecking)
        {
            PrinterMonitorData monitorData = GetPrinterMonitorData(printer);

            if (interval == 0 || (monitorData != null && monitorData.NeedsReloadPrintStatusData(interval)))
            {
                List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PrintStatus,
                    new bool[] { false, true, false },
                    null);
                // ValidateJobResultAndDoJobCleanup removes this handler again, so each job's
                // subscription fires once.
                job.JobCompletedEvent += new EventHandler(ReloadPrintStatusJob_JobCompletedEvent);
                jobs.Add(job);

                printer.PrinterConnection.AddJobs(jobs);
                printer.PrinterConnection.ExecutePrinterJob(null, skipIPChecking);
            }
        }

        /// <summary>
        /// Unlike the status reload, this needs existing monitor data. It clears the preview
        /// picture and shows an updating status text. It then queues one DownloadFile job for each
        /// printhead that has a preview file name on the printer.
        /// </summary>
        private void ReloadPrintBitmapData(PrinterModel printer, int interval)
        {
            PrinterMonitorData monitorData = GetPrinterMonitorData(printer);

            if (monitorData != null && (interval == 0 || monitorData.NeedsReloadPrintBitmap(interval)))
            {
                TabPage tabPage = GetPrinterMonitorTabPage(printer);
                ShowPrinterPintBitmap(tabPage, null);
                SetPrintBitmapStatusText(tabPage, ThisUtils.GetResourceString("DBSERVER_STATUS_UPDATEBMP"));

                List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

                for (int elementIndex = 0; elementIndex < printer.Printheads.Count; ++elementIndex)
                {
                    // The local target path combines the temp folder, the printer serial number
                    // and a 1-based printhead number.
                    string bitmapFileName = string.Format(PREVIEW_FILENAME_FORMAT, this._tempFolder, printer.SerialNo, elementIndex + 1);
                    string printerFileName = printer.PrinterConnection.TcpConnection.GetPreviewImageFileName(elementIndex);

                    if (!string.IsNullOrEmpty(printerFileName))
                    {
                        // The old local file is deleted first, so an earlier preview for this
                        // printhead does not remain if the new download fails.
                        FileIOUtility.TryDeleteFile(bitmapFileName);

                        // The completion handler treats element 0 as the local path and deletes
                        // that file when the download fails.
                        var parameter = new object[]
                        {
                            bitmapFileName,
                            printerFileName,
                            3,
                            1000
                        };

                        PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                            PrinterConnectionModel.PrinterJobTypeEnum.DownloadFile,
                            parameter,
                            null);
                        job.JobCompletedEvent += new EventHandler(ReloadPrintBitmapJob_JobCompletedEvent);
                        // With IgnoreError set, a failed download neither cancels the connection's
                        // other jobs nor disconnects it during validation.
                        job.IgnoreError = true;

                        jobs.Add(job);
                    }
                }

                // The completion handler counts up from this start value and compares the count with the
                // number of printheads to decide when all downloads have finished. Printheads without
                // a queued job are counted in advance.
                monitorData.DownloadedPrintBitmapCount = printer.Printheads.Count - jobs.Count;

                // The time is pushed 300 seconds ahead while the downloads run. The completion
                // handler sets it to the current time once all printheads have reported or an
                // error has been recorded.
                monitorData.PrintBitmapUpdateTime = DateTime.Now.AddSeconds(5 * 60);

                printer.PrinterConnection.AddJobs(jobs);
                // If no printhead had a preview file name, the list is empty and no completion
                // handler runs for this reload.
                printer.PrinterConnection.ExecutePrinterJob(null, true);	//always ignoreIP
            }
        }

        /// <summary>
        /// Removes the job's completion handler and returns true only when the job succeeded. For a
        /// failure that was not cancelled, a job without IgnoreError cancels all jobs on its
        /// connection, and a non-blank UI message is stored as the printer's ErrorMessage. Every
        /// failure returns false, cancellations included. A failed job without IgnoreError also
        /// disconnects the connection, whether or not it was cancelled.
        /// </summary>
        private bool ValidateJobResultAndDoJobCleanup(PrinterConnectionModel.PrinterJob job, EventHandler jobComleteHandler)
        {
            job.JobCompletedEvent -= jobComleteHandler;

            bool result = true;

            if (!job.Succeeded)
            {
                if (!job.Canceled && !job.CancelPending)
                {
                    if (job.PrinterConnection != null && !job.IgnoreError)
                    {
                        job.PrinterConnection.NotifyToCancelAllJobs();
                    }

                    if (!string.IsNullOrWhiteSpace(job.CommandResultUIMessage))
                    {
                        PrinterMonitorData monitorData = GetPrinterMonitorData(job.PrinterConnection.Printer);
                        if (monitorData != null)
                        {
                            monitorData.ErrorMessage = job.CommandResultUIMessage;
                        }
                    }
                }

                result = false;

                if (!job.IgnoreError)
                {
                    job.PrinterConnection.Disconnect();
                }
            }

            return result;
        }

        /// <summary>
        /// Completion handler for status jobs. It may be raised off the UI thread, so it re-posts
        /// itself with BeginInvoke. On success it copies the production counter and ink level from
        /// the connection's status data and clears ErrorMessage. PrintingMessage is copied only
        /// when the job's input flag at index 1 is set.
        /// </summary>
        private void ReloadPrintStatusJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(ReloadPrintStatusJob_JobCompletedEvent);
                // BeginInvoke queues the call on the UI thread without blocking the thread that
                // raised the event.
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

                if (job != null && job.PrinterConnection != null)
                {
                    PrinterMonitorData monitorData = GetPrinterMonitorData(job.PrinterConnection.Printer);
                    bool succeeded = ValidateJobResultAndDoJobCleanup(job, ReloadPrintStatusJob_JobCompletedEvent);

                    if (monitorData != null && succeeded)
                    {
                        bool[] checkedData = job.Input as bool[];
                        if (checkedData != null && checkedData.Length >= 2 && checkedData[1])
                        {
                            monitorData.PrintingMessage = job.PrinterConnection.StatusData.PrintingMessage;
                        }

                        monitorData.ProductionCounter = job.PrinterConnection.StatusData.ProductionCounter;
                        monitorData.InkLevelData = job.PrinterConnection.StatusData.InkLevelData;
                        monitorData.ErrorMessage = string.Empty;
                    }

                    if (monitorData != null)
                    {
                        // The update time is set after a failed job as well as after a successful
                        // one.
                        monitorData.PrintStatusUpdateTime = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Completion handler for preview downloads. It is re-posted to the UI thread, then
        /// increments the downloaded count for every finished job, whether or not it succeeded.
        /// </summary>
        private void ReloadPrintBitmapJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(ReloadPrintBitmapJob_JobCompletedEvent);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

                if (job != null && job.PrinterConnection != null)
                {
                    bool succeeded = ValidateJobResultAndDoJobCleanup(job, ReloadPrintBitmapJob_JobCompletedEvent);
                    PrinterMonitorData monitorData = GetPrinterMonitorData(job.PrinterConnection.Printer);

                    if (monitorData != null)
                    {
                        // Example: 3 printheads, 2 with preview file names. The count starts at 3
                        // - 2 = 1, and the two completions raise it to 3, which matches the
                        // printhead count and triggers the UI update.
                        monitorData.DownloadedPrintBitmapCount += 1;

                        if (!succeeded)	//Remove the partially downloaded file when downloading failed.
                        {
                            object[] param = job.Input as object[];
                            if (param != null && param.Length > 0)
                                FileIOUtility.TryDeleteFile(param[0] as string);
                        }

                        // The UI updates once, after all printheads have reported, or at once when
                        // an error message is recorded. The count is compared with the printhead
                        // count; printheads without a preview file name were counted in advance
                        // when the downloads were queued.
                        if (monitorData.DownloadedPrintBitmapCount == monitorData.Printer.Printheads.Count ||
                            !string.IsNullOrEmpty(monitorData.ErrorMessage))
                        {
                            monitorData.PrintBitmapUpdateTime = DateTime.Now;
                            UpdatePrintBitmapDataUI(monitorData.Printer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs the multicast server start. A string-array payload is read at indexes 0 to 4, so it
        /// must have at least five elements: element 0 goes into the resource text, element 2 is
        /// the NIC, element 1 is shown or replaced by "(Default)" when empty, and elements 3 and 4
        /// are the group IP and port. Without that payload, the plain message is logged.
        /// </summary>
        private void _databaseServer_MulticastServerStarted(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_MulticastServerStarted);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                string[] param = ev.Data as string[];
                string logString;
                if (param != null)
                {
                    logString = ThisUtils.GetResourceString("DBSERVER_LOG_UDPSTARTED1", param[0]) +
                        "\n\t\t\t" +
                        string.Format("NIC: [{0}] ", param[2]) +
                        (string.IsNullOrEmpty(param[1]) ? "(Default)" : param[1]) +
                        string.Format("    Group IP={0} Port={1}", param[3], param[4]);
                }
                else
                {
                    logString = ThisUtils.GetResourceString("DBSERVER_LOG_UDPSTARTED");
                }
                this.LogData(logString, Color.Green, true);

                this.UpdateStatusBar_DBServerData();
            }
        }

        /// <summary>
        /// Logs the multicast server stop. The payload is an object array with a status string at
        /// index 0 and an optional exception at index 1. An exception switches to the message with
        /// its text and colors the entry red, and the status is appended after " - ". When the args
        /// are not DataEventArgs, nothing is logged, but the status bar is still refreshed.
        /// </summary>
        private void _databaseServer_MulticastServerStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_MulticastServerStopped);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                string logString;
                Color textColor = Color.DarkRed;
                if (ev != null)
                {
                    object[] datas = ev.Data as object[];
                    logString = ThisUtils.GetResourceString("DBSERVER_LOG_UDPSTOPPED");

                    if (datas.Length > 0)
                    {
                        string status = datas[0] as string;
                        if (datas.Length > 1 && datas[1] is Exception)
                        {
                            Exception ex = datas[1] as Exception;
                            logString = ThisUtils.GetResourceString("DBSERVER_LOG_UDPSTOPPED1", ex.Message);
                            textColor = Color.Red;
                        }

                        logString += " - " + status;
                    }

                    this.LogData(logString, textColor, true);
                }

                this.UpdateStatusBar_DBServerData();
            }
        }

        /// <summary>
        /// Logs a received multicast request in black. It needs at least two payload elements: the
        /// sender and the request text with its CR/LF processed. An optional third element is
        /// appended in brackets.
        /// </summary>
        private void _databaseServer_MulticastRequestReceived(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_MulticastRequestReceived);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                if (ev != null && ev.Data != null)
                {
                    object[] datas = ev.Data as object[];

                    if (datas != null && datas.Length > 1)
                    {
                        string logString = ThisUtils.GetResourceString(
                            "DBSERVER_LOG_UDPREQUEST",
                            datas[0],
                            this.PreprocessAckString_CRLF(datas[1]));

                        if (datas.Length > 2)
                            logString += " [" + datas[2] + "]";

                        this.LogData(logString, Color.Black, true);
                    }
                }
            }
        }

        /// <summary>
        /// Logs a multicast response in the same format as a received request, but in blue.
        /// </summary>
        private void _databaseServer_MulticastRequestResponsed(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_MulticastRequestResponsed);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                if (ev != null && ev.Data != null)
                {
                    object[] datas = ev.Data as object[];

                    if (datas != null && datas.Length > 1)
                    {
                        string logString = ThisUtils.GetResourceString(
                            "DBSERVER_LOG_UDPRESPONSE",
                            datas[0],
                            this.PreprocessAckString_CRLF(datas[1]));

                        if (datas.Length > 2)
                            logString += " [" + datas[2] + "]";

                        this.LogData(logString, Color.Blue, true);
                    }
                }
            }
        }

        /// <summary>
        /// Logs the TCP server start as one multi-line entry. The optional payload adds its first
        /// two values. The port is always appended, followed by the template column and default
        /// template message when they are set, and then the message name used on the printer.
        /// </summary>
        private void _databaseServer_TcpServerStarted(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_TcpServerStarted);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                string logString;
                Color textColor = Color.Green;
                if (ev != null && ev.Data != null)
                {
                    object[] datas = ev.Data as object[];
                    logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPSTARTED1", this.PreprocessAckString_CRLF(datas[0]), datas[1]);
                }
                else
                {
                    logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPSTARTED");
                }

                logString += " Port=" + _setting.TcpPort;

                if (!string.IsNullOrEmpty(_setting.TemplateColumn))
                    logString += "\r\n\t\t\t" + ThisUtils.GetResourceString("DBSERVER_LOG_TCPSTARTED_TMPLCOLUMN", _setting.TemplateColumn);

                if (!string.IsNullOrEmpty(_setting.DefaultTemplateMessage))
                    logString += "\r\n\t\t\t" + ThisUtils.GetResourceString("DBSERVER_LOG_TCPSTARTED_DEFAULTTMPLMSG", DatabaseServerSetting.GetFriendlyDataIdMessageName(_setting.DefaultTemplateMessage));

                // This literal is the message name shown when MessageNameOnPrinter is empty; the
                // verbatim-escaped backslash is kept as part of the text.
                string messageName = "\\$Data ID$";
                if (!string.IsNullOrEmpty(_setting.MessageNameOnPrinter))
                    messageName = _setting.MessageNameOnPrinter;

                logString += "\r\n\t\t\t" + ThisUtils.GetResourceString("DBSERVER_LOG_MESSAGENAME", messageName);

                this.LogData(logString, textColor, true);

                this.UpdateStatusBar_DBServerData();
            }
        }

        /// <summary>
        /// Logs the TCP server stop. An exception payload adds its message and colors the entry
        /// red; any other payload gives the plain dark red message.
        /// </summary>
        private void _databaseServer_TcpServerStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_TcpServerStopped);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                string logString;
                Color textColor = Color.DarkRed;
                if (ev != null && ev.Data is Exception)
                {
                    Exception ex = ev.Data as Exception;
                    logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPSTOPPED1", ex.Message);
                    textColor = Color.Red;
                }
                else
                {
                    logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPSTOPPED");
                }

                this.LogData(logString, textColor, true);

                this.UpdateStatusBar_DBServerData();
            }
        }

        /// <summary>
        /// Logs a client connection from the first two payload elements, which must be present.
        /// </summary>
        private void _databaseServer_TcpClientConnected(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_TcpClientConnected);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                if (ev != null)
                {
                    object[] datas = ev.Data as object[];

                    string logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPCONNECTED", datas[0], datas[1]);
                    this.LogData(logString, Color.Black, true);
                }
            }
        }

        /// <summary>
        /// Logs a client disconnection. If element 1 is an exception, its full ToString() text,
        /// including the stack trace, is logged in red. The appended CR/LF leaves a blank line
        /// after each disconnection.
        /// </summary>
        private void _databaseServer_TcpClientDisconnected(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_TcpClientDisconnected);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                if (ev != null)
                {
                    Color textColor = Color.DarkRed;
                    object[] datas = ev.Data as object[];
                    Exception ex = datas[1] as Exception;

                    string logString;
                    if (ex != null)
                    {
                        logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPDISCONNECTED1", datas[0], ex.ToString());
                        textColor = Color.Red;
                    }
                    else
                    {
                        logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPDISCONNECTED", datas[0]);
                    }

                    this.LogData(logString + "\r\n", textColor, true);
                }
            }
        }

        /// <summary>
        /// Logs a TCP request, then splits the raw request on spaces while keeping double-quoted
        /// parts together. For REMOTE_MESSAGE, the second part is looked up as a printer, and
        /// monitoring starts only when AutoStartMonitoring is on and fewer printers are monitored
        /// than Host.Settings.AutoMonitorPrinterCount. For example, with a limit of 4 and 4
        /// printers already monitored, nothing is added.
        /// </summary>
        private void _databaseServer_TcpClientRequestReceived(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_TcpClientRequestReceived);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                if (ev != null)
                {
                    object[] datas = ev.Data as object[];

                    if (datas != null && datas.Length >= 2)
                    {
                        string logString = ThisUtils.GetResourceString(
                            "DBSERVER_LOG_TCPREQUEST",
                            datas[0], this.PreprocessAckString_CRLF(datas[1]));

                        this.LogData(logString, Color.Black, true);

                        string[] requestParts = GeneralUtility.SplitString(datas[1].ToString(), ' ', '"', false);
                        if (requestParts != null && requestParts.Length >= 2)
                        {
                            if (requestParts[0].Equals("REMOTE_MESSAGE", StringComparison.OrdinalIgnoreCase))
                            {
                                if (_setting.AutoStartMonitoring && _printerMonitorDataList.Count < Host.Settings.AutoMonitorPrinterCount)
                                {
                                    PrinterModel printer = _printerManager.GetItem(requestParts[1]);
                                    if (printer != null)
                                    {
                                        this.AddPrinterMonitor(printer);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses red when the text contains an error marker, compared in upper case so case does
        /// not matter, and otherwise returns the given default color. Because "ERROR" is also
        /// checked, "ack-error: x" and "Error" both give red.
        /// </summary>
        private Color GetLogColor(string data, Color defaultColor)
        {
            Color textColor = defaultColor;
            string temp = data.TrimStart().ToUpper();
            if (temp.Contains("ACK-ERROR:") || temp.Contains("ERROR") || temp.Contains("FAILED TO "))
                textColor = Color.Red;

            return textColor;
        }

        /// <summary>
        /// Logs a TCP response, colored by GetLogColor with blue as the default. Element 2 is the
        /// response, element 1 the original request and element 0 the client. For a REMOTE_MESSAGE
        /// aimed at a monitored printer, a PropertyList at element 3 supplies the left margin, and
        /// the preview is reloaded at once. The status bar is refreshed even when the args are not
        /// DataEventArgs.
        /// </summary>
        private void _databaseServer_TcpClientRequestResponsed(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_TcpClientRequestResponsed);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                if (ev != null)
                {
                    object[] datas = ev.Data as object[];

                    string msg = this.PreprocessAckString_CRLF(datas[2]);
                    string logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPRESPONSE", datas[0], msg);
                    Color textColor = GetLogColor(msg, Color.Blue);
                    this.LogData(logString, textColor, true);

                    string[] requestParts = GeneralUtility.SplitString(datas[1].ToString(), ' ', '"', false);
                    if (requestParts != null && requestParts.Length >= 2)
                    {
                        if (requestParts[0].Equals("REMOTE_MESSAGE", StringComparison.OrdinalIgnoreCase))
                        {
                            PrinterModel printer = _printerManager.GetItem(requestParts[1]);
                            if (printer != null)
                            {
                                PrinterMonitorData monitorData = GetPrinterMonitorData(printer);
                                if (monitorData != null && datas.Length > 3)
                                {
                                    PropertyList props = datas[3] as PropertyList;
                                    if (props != null)
                                    {
                                        // The margin key gets a suffix when a source printer id is
                                        // present: with SourcePrinterId "P2" the key becomes
                                        // "MessageLeftMargin.P2"; without it the key is
                                        // "MessageLeftMargin".
                                        string sourcePrinterIdProp = props.GetProperty("SourcePrinterId", string.Empty);
                                        if (!string.IsNullOrEmpty(sourcePrinterIdProp))
                                            sourcePrinterIdProp = "." + sourcePrinterIdProp;

                                        monitorData.SetElementLeftMargin(props.GetProperty("MessageLeftMargin" + sourcePrinterIdProp, string.Empty));
                                    }

                                    ReloadPrintBitmapData(printer, 0);
                                }
                            }
                        }
                    }
                }

                this.UpdateStatusBar_DBServerData();
            }
        }

        /// <summary>
        /// Logs progress info. Element 0 must be a boxed int. A value of 0 or less logs element 1
        /// as raw text; a positive value formats both elements through the resource string. The
        /// color comes from GetLogColor with dark blue as the default.
        /// </summary>
        private void _databaseServer_RequestProgressInfoPublish(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_RequestProgressInfoPublish);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                DataEventArgs ev = e as DataEventArgs;

                if (ev != null)
                {
                    object[] datas = ev.Data as object[];

                    string logString;
                    if ((int)datas[0] <= 0)
                        logString = (datas[1]).ToString();
                    else
                        logString = ThisUtils.GetResourceString("DBSERVER_LOG_TCPINFO", datas[0], datas[1]);

                    Color textColor = GetLogColor(logString, Color.DarkBlue);
                    this.LogData(logString, textColor, true);
                }
            }
        }

        /// <summary>
        /// Logs the job file watcher start. Element 0 is the manager, element 2 lists the watchers
        /// that failed to initialize and element 3 the watchers whose directory is missing; element
        /// 1 is not read here. The summary line with the three counts and the failed names is
        /// logged in green. Missing directories get a separate dark red entry, logged only when
        /// there is at least one.
        /// </summary>
        private void _databaseServer_JFWServerStarted(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler eh = new EventHandler(_databaseServer_JFWServerStarted);
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                object[] datas = (e as DataEventArgs).Data as object[];
                DBServerJobFileWatcherManager jfwManager = datas[0] as DBServerJobFileWatcherManager;
                IList<string> initializeFailedWatchers = datas[2] as IList<string>;
                IList<string> directoryNotExistingWatchers = datas[3] as IList<string>;

                string logString = ThisUtils.GetResourceString("DBSERVER_LOG_JFWSTARTED",
                    jfwManager.GetEnabledWatcherCount(), initializeFailedWatchers.Count, directoryNotExistingWatchers.Count);

                if (initializeFailedWatchers.Count > 0)
                    logString += "\r\n" + GeneralUtility.ConcatMultiItems(initializeFailedWatchers, "\t\t\t* ", "\n", true);
                this.LogData(logString, Color.Green, true);

                if (directoryNotExistingWatchers.Count > 0)
                {
                    logString = GeneralUtility.ConcatMultiItems(directoryNotExistingWatchers, "\t\t\t* ", "\n", true);
                    this.LogData(logString, Color.DarkRed, false);
                }
            }
        }
    }
}
