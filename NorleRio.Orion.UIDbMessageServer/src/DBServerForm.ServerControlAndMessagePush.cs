/*
 * Lets the database server form start, stop, restart and relocate a DatabaseServer, and relays its
 * events and the printer connection events to the UI, taking each call onto the UI thread first.
 * Sending to printers and exporting (to a USB stick or a share folder) share one path:
 * SendOrExportMessages picks the printers and data IDs, PrepareAndSendOrExportMessages logs and
 * runs the operation, and PrepareMessages builds and saves one message file per data ID in a
 * temporary folder. That folder, the saved files and the blob files are removed when the operation
 * ends, whether it succeeded, failed or was canceled. InitializeDatabaseServer must run before the
 * server is used, and CleanupDatabaseServer removes the same subscriptions.
 */
namespace NorleRio.Orion.UIDbMessageServer
{
    using NorleRio.Orion.Communication;
    using NorleRio.Orion.Model;
    using NorleRio.Orion.UI;
    using NorleRio.Orion.Utility;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public partial class DBServerForm : OrionFormBase, IServerModule
    {
        /// <summary>
        /// Removes every handler that InitializeDatabaseServer added. A new delegate built from the
        /// same instance and method compares equal, so the -= calls match the earlier += calls. The
        /// server's events are skipped when no server was created, but the printer detector and
        /// printer manager handlers are removed in either case.
        /// </summary>
        private void CleanupDatabaseServer()
        {
            if (_databaseServer != null)
            {
                _databaseServer.MulticastServerStarted -= new EventHandler(_databaseServer_MulticastServerStarted);
                _databaseServer.MulticastServerStopped -= new EventHandler(_databaseServer_MulticastServerStopped);
                _databaseServer.MulticastRequestReceived -= new EventHandler(_databaseServer_MulticastRequestReceived);
                _databaseServer.MulticastRequestResponsed -= new EventHandler(_databaseServer_MulticastRequestResponsed);
                _databaseServer.TcpServerStarted -= new EventHandler(_databaseServer_TcpServerStarted);
                _databaseServer.TcpServerStopped -= new EventHandler(_databaseServer_TcpServerStopped);
                _databaseServer.TcpClientConnected -= new EventHandler(_databaseServer_TcpClientConnected);
                _databaseServer.TcpClientDisconnected -= new EventHandler(_databaseServer_TcpClientDisconnected);
                _databaseServer.TcpClientRequestReceived -= new EventHandler(_databaseServer_TcpClientRequestReceived);
                _databaseServer.TcpClientRequestResponsed -= new EventHandler(_databaseServer_TcpClientRequestResponsed);
                _databaseServer.RequestProgressInfoPublish -= new EventHandler(_databaseServer_RequestProgressInfoPublish);
                _databaseServer.JFWServerStarted -= new EventHandler(_databaseServer_JFWServerStarted);
                _databaseServer.JFWServerStopped -= new EventHandler(_databaseServer_JFWServerStopped);
                _databaseServer.JFWServerInfo -= new EventHandler<DataEventArgs>(_databaseServer_JFWServerInfo);
                _databaseServer.JFWJobFileDetected -= new EventHandler(_databaseServer_JFWJobFileDetected);
                _databaseServer.JFWRequestReceived -= new EventHandler(_databaseServer_JFWRequestReceived);
                _databaseServer.JFWRequestResponsed -= new EventHandler(_databaseServer_JFWRequestResponsed);
                _databaseServer.JFWJobFileProcessed -= new EventHandler(_databaseServer_JFWJobFileProcessed);
            }
            // The detector and manager subscriptions and the per-printer handlers live outside
            // _databaseServer, so they are removed even when it is null.
            PrinterDetector.OnlinePrinterListUpdatedHandler -= new EventHandler(PrinterDetector_OnlinePrinterListUpdatedHandler);
            _printerManager.DataChangeEventHandler -= new EventHandler<DataChangeEventArgs<PrinterModel>>(PrinterManagerInstance_DataChangeEventHandler);
            // Per-printer handlers are removed only for printers still listed in the manager at
            // this moment.
            foreach (PrinterModel printer in _printerManager.Printers)
            {
                DetachPrinterEventHandler(printer);
            }
        }

        /// <summary>
        /// Lists the target printers, one per line prefixed with "* ", in a confirmation prompt,
        /// and asks the connection panel to FileClean each printer only if the user answers yes. A
        /// non-null printer is the only target; otherwise the grid selection is used, and an empty
        /// selection shows no prompt.
        /// </summary>
        private bool ClearPrinterMessages(PrinterModel printer)
        {
            IList<PrinterModel> selectedPrinters = null;
            if (printer != null)
            {
                selectedPrinters = new List<PrinterModel>();
                selectedPrinters.Add(printer);
            }
            else
            {
                selectedPrinters = this.GetSelectedPrinters();
            }
            if (selectedPrinters.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                foreach (PrinterModel selectedPrinter in selectedPrinters)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append("\n");
                    }
                    builder.Append("* " + selectedPrinter.DisplayInfoName);
                }
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBSERVER_PROMPT_FILECLEAN", new object[] { builder.ToString() }), false, null))
                {
                    foreach (PrinterModel selectedPrinter in selectedPrinters)
                    {
                        Host.PrinterConnectionPanelInstance.FileClean(selectedPrinter);
                    }
                }
            }
            return false;
        }

        private void InitializeDatabaseServer()
        {
            // Keeps the panel's previous setting in _oldConnInitErrorStatus and turns off its own
            // connection-initialize error messages for as long as this form runs the server.
            this._oldConnInitErrorStatus = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(false);
            // Creates the server and subscribes to all of its multicast, TCP, progress and JFW
            // events; CleanupDatabaseServer removes the same list.
            this._databaseServer = new DatabaseServer();
            this._databaseServer.MulticastServerStarted += new EventHandler(this._databaseServer_MulticastServerStarted);
            this._databaseServer.MulticastServerStopped += new EventHandler(this._databaseServer_MulticastServerStopped);
            this._databaseServer.MulticastRequestReceived += new EventHandler(this._databaseServer_MulticastRequestReceived);
            this._databaseServer.MulticastRequestResponsed += new EventHandler(this._databaseServer_MulticastRequestResponsed);
            this._databaseServer.TcpServerStarted += new EventHandler(this._databaseServer_TcpServerStarted);
            this._databaseServer.TcpServerStopped += new EventHandler(this._databaseServer_TcpServerStopped);
            this._databaseServer.TcpClientConnected += new EventHandler(this._databaseServer_TcpClientConnected);
            this._databaseServer.TcpClientDisconnected += new EventHandler(this._databaseServer_TcpClientDisconnected);
            this._databaseServer.TcpClientRequestReceived += new EventHandler(this._databaseServer_TcpClientRequestReceived);
            this._databaseServer.TcpClientRequestResponsed += new EventHandler(this._databaseServer_TcpClientRequestResponsed);
            this._databaseServer.RequestProgressInfoPublish += new EventHandler(this._databaseServer_RequestProgressInfoPublish);
            this._databaseServer.JFWServerStarted += new EventHandler(this._databaseServer_JFWServerStarted);
            this._databaseServer.JFWServerStopped += new EventHandler(this._databaseServer_JFWServerStopped);
            this._databaseServer.JFWServerInfo += new EventHandler<DataEventArgs>(this._databaseServer_JFWServerInfo);
            this._databaseServer.JFWJobFileDetected += new EventHandler(this._databaseServer_JFWJobFileDetected);
            this._databaseServer.JFWRequestReceived += new EventHandler(this._databaseServer_JFWRequestReceived);
            this._databaseServer.JFWRequestResponsed += new EventHandler(this._databaseServer_JFWRequestResponsed);
            this._databaseServer.JFWJobFileProcessed += new EventHandler(this._databaseServer_JFWJobFileProcessed);
            PrinterDetector.OnlinePrinterListUpdatedHandler += new EventHandler(this.PrinterDetector_OnlinePrinterListUpdatedHandler);
            this._printerManager.DataChangeEventHandler += new EventHandler<DataChangeEventArgs<PrinterModel>>(this.PrinterManagerInstance_DataChangeEventHandler);
        }

        /// <summary>
        /// True only when all three sources are empty: no mapper entries, no default template
        /// message and no template column. Any one of them is enough for the server to start or for
        /// messages to be built.
        /// </summary>
        private bool NoDataIdAvailable()
        {
            return (this._setting.DataIdMessageMapper.Properties.Count == 0) && string.IsNullOrEmpty(this._setting.DefaultTemplateMessage) && string.IsNullOrEmpty(this._setting.TemplateColumn);
        }

        /// <summary>
        /// Does nothing to a server that is already running. Otherwise it clears the cached message
        /// files, reloads the data ID mapper, refuses to start when NoDataIdAvailable is true, and
        /// shows any exception as an error dialog instead of passing it on. The controls are
        /// refreshed in every case, so the UI matches the server state after a failed start as
        /// well.
        /// </summary>
        private void StartDBServer()
        {
            if (!this._databaseServer.IsRunning())
            {
                try
                {
                    this._setting.ClearCachedMessageFiles(true);
                    this.LoadDataIDMessageMapperSetting(false);
                    if (this.NoDataIdAvailable())
                    {
                        throw new Exception(ThisUtils.GetResourceString("DBSERVER_ERROR_SETUPDATAIDMSG", new object[0]));
                    }
                    this._databaseServer.StartDBServer(this._setting, Host.LogFolder);
                }
                catch (Exception exception)
                {
                    GeneralUtility.ShowError(this, exception.Message, null);
                }
            }
            this.UpdateControlStatus();
        }

        /// <summary>
        /// Pass false when another call will refresh the controls right after; RestartDBServer does
        /// this, because StartDBServer refreshes them itself.
        /// </summary>
        private void StopDBServer(bool updateControlStatus)
        {
            this._databaseServer.StopDBServer();
            if (updateControlStatus)
            {
                this.UpdateControlStatus();
            }
        }

        /// <summary>
        /// Writes to the server's log whenever a server exists. The text also goes to the form's
        /// log window, in indigo, only when logToWindow is true.
        /// </summary>
        private void PushOperationLogData(string text, bool logToWindow = false)
        {
            if (this._databaseServer != null)
            {
                this._databaseServer.LogData(text, false);
            }
            if (logToWindow)
            {
                this.LogDataToRTF(text, Color.Indigo, true);
            }
        }

        /// <summary>
        /// This and the other connection handlers below can be raised off the UI thread. When
        /// InvokeRequired is true they post themselves back with BeginInvoke, passing the same
        /// sender and args, and return at once. The UI work runs on the second pass.
        /// </summary>
        private void PrinterConnnection_BeginJobExecutionHandler(object sender, DataEventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler<DataEventArgs>(this.PrinterConnnection_BeginJobExecutionHandler), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel printerConn = sender as PrinterConnectionModel;
                if (printerConn != null)
                {
                    // Marks the printer's communication icon active for the job that is starting;
                    // the completion handler turns it off again.
                    this.UpdatePrinterCommunicationIcon(printerConn.Printer, true);
                }
            }
        }

        private void PrinterConnection_PrinterConnectionInitializeErrorHandler(object sender, EventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.PrinterConnection_PrinterConnectionInitializeErrorHandler), new object[] { sender, e });
            }
            else
            {
                // For this event the sender is not the connection itself. It is an object array:
                // element 0 is the PrinterConnectionModel and element 1 is the error text. An
                // array shorter than two elements is ignored.
                object[] data = sender as object[];
                if ((data != null) && (data.Length >= 2))
                {
                    PrinterConnectionModel printerConn = data[0] as PrinterConnectionModel;
                    if (printerConn != null)
                    {
                        PrinterMonitorData monitorData = this.GetPrinterMonitorData(printerConn.Printer);
                        if (monitorData != null)
                        {
                            // Shows the error in the printer's status row first, then removes its
                            // monitor, so the message is on screen when monitoring ends. Printers
                            // with no monitor data are left alone.
                            monitorData.ErrorMessage = data[1].ToString();
                            this.UpdatePrintStatusDataUI(printerConn.Printer);
                            this.RemovePrinterMonitor(printerConn.Printer, true, false);
                        }
                    }
                }
            }
        }

        private void PrinterConnection_PrinterDisconnectedHandler(object sender, EventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.PrinterConnection_PrinterDisconnectedHandler), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel printerConn = sender as PrinterConnectionModel;
                if (printerConn != null)
                {
                    this.UpdatePrinterStatusIcon(printerConn.Printer);
                    this.RemovePrinterMonitor(printerConn.Printer, true, false);
                }
            }
        }

        /// <summary>
        /// Turns off the communication icon and refreshes the status icon for every finished job.
        /// Only a job that passes the condition below can set an error message or remove the
        /// monitor.
        /// </summary>
        private void PrinterConnnection_JobExecutionCompletedHandler(object sender, DataEventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler<DataEventArgs>(this.PrinterConnnection_JobExecutionCompletedHandler), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel printerConn = sender as PrinterConnectionModel;
                if (printerConn != null)
                {
                    this.UpdatePrinterCommunicationIcon(printerConn.Printer, false);
                    this.UpdatePrinterStatusIcon(printerConn.Printer);
                    if (e != null)
                    {
                        PrinterConnectionModel.PrinterJob job = e.Data as PrinterConnectionModel.PrinterJob;
                        // A job that did not succeed is reported when it did not fail or its
                        // command result is Unknown; a failure with any other result stays silent
                        // and keeps the monitor.
                        if (((job != null) && (job.CompleteType != ProcessCompleteTypeEnum.Success)) && ((job.CommandResult == TcpFtpCommandResultEnum.Unknown) || (job.CompleteType != ProcessCompleteTypeEnum.Failure)))
                        {
                            // A blank UI message keeps the current error text. The monitor can
                            // still be removed below.
                            if (!string.IsNullOrWhiteSpace(job.CommandResultUIMessage))
                            {
                                PrinterMonitorData printerMonitorData = this.GetPrinterMonitorData(printerConn.Printer);
                                if (printerMonitorData != null)
                                {
                                    printerMonitorData.ErrorMessage = job.CommandResultUIMessage;
                                    this.UpdatePrintStatusDataUI(printerConn.Printer);
                                }
                            }
                            // A job flagged IgnoreError shows its message but keeps the printer
                            // monitored.
                            if (!job.IgnoreError)
                            {
                                this.RemovePrinterMonitor(printerConn.Printer, true, false);
                            }
                        }
                    }
                }
            }
        }

        private void PrinterConnnection_PrinterConnectedHandler(object sender, EventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.PrinterConnnection_PrinterConnectedHandler), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel printerConn = sender as PrinterConnectionModel;
                if (printerConn != null)
                {
                    this.UpdatePrinterStatusIcon(printerConn.Printer);
                }
            }
        }

        /// <summary>
        /// Thin wrappers around SendOrExportMessages. The export mode is passed on only for
        /// exports; sending passes USBStickMode, which sending never reads.
        /// </summary>
        private bool ExportMessages(PrinterModel printer, MessageExportModeEnum exportMode)
        {
            return this.SendOrExportMessages(printer, true, exportMode);
        }

        private bool SendMessages(PrinterModel printer)
        {
            return this.SendOrExportMessages(printer, false, MessageExportModeEnum.USBStickMode);
        }

        /// <summary>
        /// Chooses the target printers (the given one, or the grid selection), ensures there is
        /// some data ID source, and then asks the user for data IDs in DBDataIdSelectorForm. The
        /// form starts from the last IDs, print ID and operation, and the newly chosen ones are
        /// stored back. It returns true only when PrepareAndSendOrExportMessages succeeded; an
        /// empty selection, a canceled dialog, no data ID source or a declined prompt return false.
        /// </summary>
        private bool SendOrExportMessages(PrinterModel printer, bool exportToUSB, MessageExportModeEnum exportMode)
        {
            bool result = false;
            IList<PrinterModel> selectedPrinters = null;
            if (printer != null)
            {
                selectedPrinters = new List<PrinterModel>();
                selectedPrinters.Add(printer);
            }
            else
            {
                selectedPrinters = this.GetSelectedPrinters();
            }
            if (selectedPrinters.Count > 0)
            {
                // The mapper is loaded here only when it has no entries yet. NoDataIdAvailable is
                // still checked afterwards, because a default template message or a template
                // column is also enough.
                if (this._setting.DataIdMessageMapper.Properties.Count == 0)
                {
                    this.LoadDataIDMessageMapperSetting(true);
                }
                if (this.NoDataIdAvailable())
                {
                    return false;
                }
                IList<string> dataIds = null;
                string dataIdToPrint = string.Empty;
                PrinterMessagesOperationEnum operation = this._lastPrinterMessageOperation;
                using (DBDataIdSelectorForm selectorForm = new DBDataIdSelectorForm())
                {
                    selectorForm.SetData(new object[] { this._lastSelectedDataIds, this._lastDataIdToPrint, this._lastPrinterMessageOperation });
                    if (selectorForm.SelectDataUI(this, new object[] { this._setting, exportToUSB, exportMode, selectedPrinters }))
                    {
                        // The selector returns an object array: [0] the chosen data IDs, [1] the
                        // ID whose message is also printed (read only when sending), and [2] the
                        // operation (read only when exporting). Each value is remembered only for
                        // the mode that uses it.
                        object[] selection = selectorForm.GetData() as object[];
                        dataIds = selection[0] as IList<string>;
                        if (exportToUSB)
                        {
                            operation = (PrinterMessagesOperationEnum) selection[2];
                            this._lastPrinterMessageOperation = operation;
                        }
                        else
                        {
                            dataIdToPrint = selection[1] as string;
                            this._lastDataIdToPrint = dataIdToPrint;
                        }
                    }
                    else
                    {
                        dataIds = null;
                        dataIdToPrint = string.Empty;
                    }
                }
                if ((dataIds != null) && (dataIds.Count > 0))
                {
                    // Stored only when at least one ID was chosen, so a canceled or empty choice
                    // keeps the previous selection for the next dialog.
                    this._lastSelectedDataIds = dataIds;
                    // Only sending asks for confirmation above 100 IDs. For example, 101 IDs
                    // pushed to printers prompt first, while 101 IDs exported do not.
                    if (!exportToUSB && (dataIds.Count > 100))
                    {
                        if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBSERVER_PROMPT_TOOMANYMSGIDS", new object[] { dataIds.Count }), false, null))
                        {
                            return false;
                        }
                    }
                    result = this.PrepareAndSendOrExportMessages(dataIds, dataIdToPrint, selectedPrinters, operation, exportToUSB, exportMode);
                }
            }
            return result;
        }

        /// <summary>
        /// Logs the start of the operation, builds the messages in a new temporary folder, and then
        /// sends them to the printers, exports them to USB, or exports them to a share folder. It
        /// ends with a log line for each outcome: handled, canceled, or failed.
        /// OperationCanceledException is logged as a user cancel and shows no dialog. Other
        /// exceptions are logged, and shown in a dialog only when they carry a message. It returns
        /// true only when the chosen operation ran to the end without an exception.
        /// </summary>
        private bool PrepareAndSendOrExportMessages(IList<string> dataIds, string dataIdToPrint, IList<PrinterModel> printers, PrinterMessagesOperationEnum operation, bool exportToUSB, MessageExportModeEnum exportMode)
        {
            bool result = false;
            IList<MessageModel> messages = null;
            MessageModel messageToPrint = null;
            string messageFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();
            string dataIdText;
            // Sets the label used in every log line. One ID "A" gives "A" in double quotes, and
            // several IDs are joined by ConcatMultiItems and wrapped in square brackets.
            if (dataIds.Count > 1)
            {
                dataIdText = "[" + GeneralUtility.ConcatMultiItems(dataIds, "", ",", true) + "]";
            }
            else
            {
                dataIdText = "\"" + dataIds[0] + "\"";
            }
            StringBuilder serialNumbers = new StringBuilder();
            foreach (PrinterModel model in printers)
            {
                if (serialNumbers.Length > 0)
                {
                    serialNumbers.Append(",");
                }
                serialNumbers.Append(model.SerialNo);
            }
            string action = exportToUSB ? "Exporting" : "Pushing";
            string destination = exportToUSB ? ((exportMode == MessageExportModeEnum.USBStickMode) ? " (USB Stick)" : "(Share Folder)") : string.Empty;
            // For example, pushing "A" to serial numbers S1 and S2 logs "* Pushing message "A" to
            // S1,S2 ". When sending, destination is empty, so the line ends in a trailing space.
            this.PushOperationLogData(string.Format("* {0} message {1} to {2} {3}", new object[] { action, dataIdText, serialNumbers.ToString(), destination }), true);
            // Both lists are filled by PrepareMessages and read after it. blobFilesList also feeds
            // the cleanup in the finally block.
            List<PropertyList> dbDataList = new List<PropertyList>();
            List<string> blobFilesList = new List<string>();
            try
            {
                // Runs before any message is built, so an exception it throws reaches the catch
                // blocks below, and only the temporary folder has to be cleaned up.
                Host.CheckTrialLicenseMode();
                Cursor.Current = Cursors.WaitCursor;
                messages = this.PrepareMessages(dataIds, dataIdToPrint, printers, messageFolder, dbDataList, blobFilesList, out messageToPrint);
                // An empty list, which also follows a cancel inside PrepareMessages, is raised
                // with an empty message. The generic catch then logs a plain "failed." with no
                // error dialog.
                if (messages.Count == 0)
                {
                    throw new Exception(string.Empty);
                }
                Cursor.Current = Cursors.Default;
                if (exportToUSB)
                {
                    if (exportMode == MessageExportModeEnum.USBStickMode)
                    {
                        this.ExportMessagesToUSB(messageFolder, messages, dbDataList, messageToPrint, operation, printers);
                    }
                    else
                    {
                        this.ExportMessageToShareFolder(messageFolder, messages, dbDataList, printers);
                    }
                }
                else
                {
                    this.SendMessagesToPrinters(messageFolder, messages, dbDataList, messageToPrint, printers);
                }
                this.PushOperationLogData(string.Format("* {0} message {1} handled.\r\n", action, dataIdText), true);
                result = true;
            }
            catch (OperationCanceledException)
            {
                this.PushOperationLogData(string.Format("* {0} message {1} - User canceled.\r\n", action, dataIdText), true);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exception)
            {
                Cursor.Current = Cursors.Default;
                if (!string.IsNullOrEmpty(exception.Message))
                {
                    this.PushOperationLogData(string.Format("* {0} message {1} failed - {2}\r\n", action, dataIdText, exception.Message), true);
                    GeneralUtility.ShowError(this, exception.Message, null);
                }
                else
                {
                    this.PushOperationLogData(string.Format("* {0} message {1} failed.\r\n", action, dataIdText), true);
                }
            }
            finally
            {
                // Closes each built message and deletes its saved file, then deletes the temporary
                // folder and every blob file PrepareMessages collected. This runs after success,
                // cancel or failure. The cursor is reset here too, because an exception can skip
                // the resets above.
                if (messages != null)
                {
                    foreach (MessageModel message in messages)
                    {
                        message.CloseMessage();
                        FileIOUtility.TryDeleteFile(message.MessageFileFullName);
                    }
                }
                if (!string.IsNullOrEmpty(messageFolder))
                {
                    FileIOUtility.DeleteFolder(messageFolder);
                }
                foreach (string blobFile in blobFilesList)
                {
                    FileIOUtility.TryDeleteFile(blobFile);
                }
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Builds one message per data ID through the server, saves each to
        /// "&lt;folder&gt;Message\&lt;name&gt;.orion", and gathers each ID's database data and blob
        /// files into the caller's lists, which are cleared first. messageFileFolder is joined
        /// without a separator, so it must already end with one. A failed ID shows an OK/Cancel
        /// dialog: OK skips that ID, and Cancel empties the result and stops. messageToPrint is the
        /// built message whose ID equals dataIdToPrint, ignoring case, or null if none matches.
        /// </summary>
        private IList<MessageModel> PrepareMessages(IList<string> dataIds, string dataIdToPrint, IList<PrinterModel> printers, string messageFileFolder, List<PropertyList> dbDataList, List<string> blobFilesList, out MessageModel messageToPrint)
        {
            if (dbDataList != null)
            {
                dbDataList.Clear();
            }
            if (blobFilesList != null)
            {
                blobFilesList.Clear();
            }
            messageToPrint = null;
            IList<MessageModel> messages = new List<MessageModel>();
            List<MessageModel.UserData> userDataList = null;
            for (int i = 0; i < dataIds.Count; i++)
            {
                MessageModel message = null;
                try
                {
                    PropertyList properties = new PropertyList();
                    PropertyList dbData = null;
                    List<string> blobFiles = null;
                    // properties is filled by this call and later passed to SaveMessage. dbData
                    // and blobFiles come back through ref and are added to the caller's lists
                    // here, before the message is saved.
                    message = this._databaseServer.GetMessageObjectForDataId(dataIds[i], printers, properties, ref dbData, ref blobFiles);
                    if (dbDataList != null)
                    {
                        dbDataList.Add(dbData);
                    }
                    if (blobFilesList != null)
                    {
                        blobFilesList.AddRange(blobFiles);
                    }
                    // User data is asked for only once, for the first ID whose message is
                    // obtained. userDataList then stays non-null, so if that message has no user
                    // data fields, no later message is edited or prompted for.
                    if (userDataList == null)
                    {
                        userDataList = message.GetUserDataList(true);
                        if (userDataList.Count > 0)
                        {
                            using (UserDataEditorForm editorForm = new UserDataEditorForm())
                            {
                                editorForm.SetData(userDataList);
                                // If the editor is canceled, the elements are not updated, but the
                                // values in the list are still logged and copied into later
                                // messages.
                                if (editorForm.EditDataUI(this, new object[0]))
                                {
                                    foreach (MessageModel.UserData userData in userDataList)
                                    {
                                        userData.UpdateElementData();
                                    }
                                }
                            }
                            StringBuilder builder = new StringBuilder();
                            foreach (MessageModel.UserData userData in userDataList)
                            {
                                if (builder.Length > 0)
                                {
                                    builder.Append(", ");
                                }
                                builder.Append(userData.Name + ": " + userData.Data);
                            }
                            this.PushOperationLogData("  User Data input by user: [" + builder.ToString() + "]", false);
                        }
                    }
                    else if (userDataList.Count > 0)
                    {
                        // Copies the values entered for the first message into the matching user
                        // data of this message.
                        List<MessageModel.UserData> messageUserData = message.GetUserDataList(true);
                        MessageModel.UserData.UpdateUserData(messageUserData, userDataList);
                        this.PushOperationLogData("  User data applied to message - " + dataIds[i], true);
                    }
                    // Removes duplicate file names. If "ABC.orion" already exists, the message is
                    // renamed "ABC-1", then "ABC-2", and so on until the file name is free, and
                    // the message name takes the same suffix.
                    string baseName = DatabaseServerSetting.GetValidDataIDAsFileName(message.MessageName);
                    message.MessageName = baseName;
                    int suffix = 0;
                    string messageFile = string.Format("{0}Message\\{1}{2}", messageFileFolder, message.MessageName, ".orion");
                    while (File.Exists(messageFile))
                    {
                        suffix++;
                        message.MessageName = baseName + '-' + suffix.ToString();
                        messageFile = string.Format("{0}Message\\{1}{2}", messageFileFolder, message.MessageName, ".orion");
                    }
                    this.PushOperationLogData("  Save to result message file " + messageFile, true);
                    message.SaveMessage(messageFile, true, false, properties);
                }
                catch (Exception exception)
                {
                    this.PushOperationLogData("  ERROR: " + exception.Message, true);
                    string text = ThisUtils.GetResourceString("DBSERVER_ERROR_CREATEMSGFAIL", new object[] { dataIds[i], exception.Message });
                    if (MessageBox.Show(this, text, null, MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
                    {
                        messages.Clear();
                        break;
                    }
                    // After OK the failed ID is skipped. Its message, if one was created, is
                    // closed and set to null, so the check below does not add it.
                    if (message != null)
                    {
                        message.CloseMessage();
                        message = null;
                    }
                }
                if (message != null)
                {
                    if (dataIds[i].Equals(dataIdToPrint, StringComparison.OrdinalIgnoreCase))
                    {
                        messageToPrint = message;
                    }
                    messages.Add(message);
                }
            }
            return messages;
        }

        /// <summary>
        /// A running server is stopped without a controls refresh, after an information prompt, and
        /// then started again, which reloads its settings and refreshes the controls. A stopped
        /// server only reloads the data ID mapper.
        /// </summary>
        private void RestartDBServer()
        {
            if (this._databaseServer.IsRunning())
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("DBSERVER_PROMPT_RESTARTSERVER", new object[0]), null);
                this.StopDBServer(false);
                this.StartDBServer();
            }
            else
            {
                this.LoadDataIDMessageMapperSetting(false);
            }
        }

        /// <summary>
        /// Switches the server to another settings folder. Choosing the current folder, which is
        /// compared ignoring case, or canceling the dialog, which gives null, does nothing.
        /// </summary>
        private void BrowseServerFolder()
        {
            string folderPath = FileIOUtility.BrowseFolderDialog(this, true, ThisUtils.GetResourceString("DBSERVER_PROMPT_SELECTLOCATION", new object[0]), this._serverFolder, Environment.SpecialFolder.Desktop);
            if ((folderPath != null) && !folderPath.Equals(this._serverFolder, StringComparison.OrdinalIgnoreCase))
            {
                DatabaseServerSetting setting = null;
                this.LoadDatabaseServerSetting(folderPath, ref setting);
                bool settingFileModified = false;
                // Incomplete settings must be completed in the edit dialog; if the user declines,
                // nothing changes.
                if (!setting.IsDataCompleted())
                {
                    if (!this.ModifyDatabaseServerSetting(ref setting))
                    {
                        return;
                    }
                    settingFileModified = true;
                }
                // A running server is stopped only after the user agrees to switch. Declining
                // returns before _setting is replaced or any file is written.
                if (this._databaseServer.IsRunning())
                {
                    if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBSERVER_PROMPT_SWITCHSERVER", new object[0]), true, null))
                    {
                        return;
                    }
                    this.StopDBServer(false);
                }
                this._setting = setting;
                // The edited settings are written to their file only after every prompt has
                // passed, so an abandoned switch leaves the file unchanged.
                if (settingFileModified)
                {
                    this._setting.SaveDatabaseServerSettingFile();
                }
                // Initializes the server with the new settings but does not start it; a server
                // stopped above stays stopped. The folder is then normalized and saved as the
                // stored location.
                this._databaseServer.Initialize(this._setting, Host.LogFolder);
                this._serverFolder = FileIOUtility.NormalizeFolderName(folderPath);
                this.SaveDBServerLocation(this._serverFolder);
                this.UpdateControlStatus();
            }
        }
    }
}
