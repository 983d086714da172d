/*
 * Hosts a self-hosted Nancy HTTP endpoint on localhost and carries out the printer work its
 * requests start: staging per-printer message and font files, queuing send and build jobs on each
 * printer's connection, and pushing auto data. Each send path that has jobs to queue first takes
 * an in-process flag for every target printer through the nested lock object. It then queues the
 * jobs and polls until job completion handlers mark each printer done, and it releases its flags
 * in a finally block. Completion handlers log outcomes through PublishProgressInfo, cancel the
 * rest of a failing job group, and record per-printer state such as the last built message name
 * and the sequence ID where auto data last failed. Stopping the server clears all printer flags,
 * and waiting loops then throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Linq;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using System.Threading;
using NorleRio.Orion.Communication;
using System.Drawing;
using Nancy.Hosting.Self;
using Nancy.Bootstrapper;
using Nancy;

namespace NorleRio.Orion.UIRESTApiServer
{
    /// <summary>
    /// Holds the server host and the per-printer state that concurrent request threads share, which
    /// is why the message-state dictionary is locked and the request counter is incremented
    /// atomically.
    /// </summary>
    public class RESTApiServer
    {
        #region Constants
        /// <summary>
        /// Composite format strings filled with String.Format. MSGSENDFAIL and SENDAUTODATAFAIL are
        /// also passed to WaitForAllPrinterProcessCompleted, which puts each failing printer's job
        /// message in as {0}.
        /// </summary>
        public const string STR_APISERVER_ERROR_SERVERSTOPPED = "Server stopped. Operation aborted.";
        public const string STR_APISERVER_INFO_MSGGENERATED = "Message file generated ok - {0}";
        public const string STR_APISERVER_ERROR_TEMPMSGFAIL = "Failed to generate message file.";
        public const string STR_APISERVER_ERROR_MSGSENDFAIL = "Failed to send/build message for printer - {0}";
        public const string STR_APISERVER_ERROR_SENDAUTODATAFAIL = "Failed to send auto data for printer - {0}";
        public const string STR_APISERVER_ERROR_FONTSENTFAIL = "Failed to send Font file \"{0}\" to printer - {1}: {2}";
        public const string STR_APISERVER_INFO_FONTSENT = "Font file \"{0}\" sent to printer - {1}.";
        public const string STR_APISERVER_INFO_MSGSENT = "Message [{0}] sent to [{1}].";
        public const string STR_APISERVER_INFO_MSGSENTANDBUILT = "Message [{0}] sent to [{1}] and built ok.";
        #endregion

        #region Variables
        /// <summary>
        /// Non-null exactly while the server counts as running. IsRunning tests this reference, and
        /// StopServer and a failed start set it back to null.
        /// </summary>
        private NancyHost _hostServer = null;
        /// <summary>
        /// Keyed by printer ID. Holds the last successfully built message name and the auto-data
        /// fail sequence ID for each printer, and every access locks on the dictionary itself.
        /// </summary>
        private Dictionary<string, PrinterMessageState> _printerMessageStateDict;
        /// <summary>
        /// Counter behind GetRequestIndex; starting at zero, the first request gets 1.
        /// </summary>
        private long _requestIndex = 0;
        /// <summary>
        /// Created in the constructor with a back-reference, so its wait loops can check IsRunning
        /// and publish progress through this server.
        /// </summary>
        private MultiPrinterCommProcessLock _multiPrinterCommLock = null;
        #endregion

        #region Properties
        /// <summary>
        /// Plain read of the counter, equal to the number of request indices handed out so far.
        /// </summary>
        public long RequestCount
        {
            get { return _requestIndex; }
        }

        /// <summary>
        /// Hands out a unique, rising request number through Interlocked.Increment, so concurrent
        /// callers never get the same value; with the counter at 4, two racing callers get 5 and 6.
        /// RequestReceived is raised with null event args after each increment.
        /// </summary>
        public long GetRequestIndex()
        {
            long index = Interlocked.Increment(ref _requestIndex);
            if (RequestReceived != null)
            {
                RequestReceived(this, null);
            }
            return index;
        }

        /// <summary>
        /// Records a newly built message and resets the printer's fail sequence ID to 1. Auto-data
        /// resumption then starts over for the new message.
        /// </summary>
        private void SetPrinterMessage(string printerId, string message)
        {
            lock (_printerMessageStateDict)
            {
                if (_printerMessageStateDict.ContainsKey(printerId))
                {
                    _printerMessageStateDict[printerId].MessageName = message;
                    _printerMessageStateDict[printerId].FailSequenceId = 1;
                }
                else
                {
                    _printerMessageStateDict.Add(printerId, new PrinterMessageState(message, 1));
                }
            }
        }

        /// <summary>
        /// Returns an empty string for a printer that has never had a message recorded.
        /// </summary>
        public string GetPrinterMessage(string printerId)
        {
            lock (_printerMessageStateDict)
            {
                if (_printerMessageStateDict.ContainsKey(printerId)) return _printerMessageStateDict[printerId].MessageName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates an entry with an empty message name when the printer is unknown, so the sequence
        /// ID is kept even before any build.
        /// </summary>
        private void SetPrinterFailSequenceId(string printerId, int sequenceId)
        {
            lock (_printerMessageStateDict)
            {
                if (_printerMessageStateDict.ContainsKey(printerId))
                {
                    _printerMessageStateDict[printerId].FailSequenceId = sequenceId;
                }
                else
                {
                    _printerMessageStateDict.Add(printerId, new PrinterMessageState("", sequenceId));
                }
            }
        }

        /// <summary>
        /// Returns -1 for an unknown printer. In the sequence overload of SendAutoDataToPrinters,
        /// -1 lies below any nonnegative sequence ID, so nothing is skipped for that printer.
        /// </summary>
        public int GetPrinterFailSequenceId(string printerId)
        {
            lock (_printerMessageStateDict)
            {
                if (_printerMessageStateDict.ContainsKey(printerId)) return _printerMessageStateDict[printerId].FailSequenceId;
            }
            return -1;
        }

        /// <summary>
        /// Gives the lowest fail sequence ID among listed printers that have an entry. Printers
        /// without an entry are ignored, and if none has one, or the list is empty, Int32.MaxValue
        /// is returned. Stored IDs 7 and 4 give 4.
        /// </summary>
        public int GetPrintersFailSequenceId(List<PrinterModel> printers)
        {
            int globalSequenceId, thisSequenceId;

            lock (_printerMessageStateDict)
            {
                globalSequenceId = Int32.MaxValue;
                foreach (PrinterModel printer in printers)
                {
                    if (_printerMessageStateDict.ContainsKey(printer.Id))
                    {
                        thisSequenceId = _printerMessageStateDict[printer.Id].FailSequenceId;
                        if (thisSequenceId < globalSequenceId) globalSequenceId = thisSequenceId;
                    }
                }
            }
            return globalSequenceId;
        }

        /// <summary>
        /// Raised by PublishProgressInfo with a DataEventArgs that carries the log entry.
        /// </summary>
        public event EventHandler RequestProgressInfoPublish;
        public event EventHandler RequestReceived;
        #endregion

        #region Class methods
        /// <summary>
        /// The lock helper and the state dictionary must exist before any request arrives, since
        /// every send path uses both.
        /// </summary>
        public RESTApiServer()
        {
            _multiPrinterCommLock = new MultiPrinterCommProcessLock(this);
            _printerMessageStateDict = new Dictionary<string, PrinterMessageState>();
        }

        /// <summary>
        /// Running means only that a host object is held, not that requests are being served.
        /// </summary>
        public bool IsRunning()
        {
            return (_hostServer != null);
        }

        /// <summary>
        /// Restarts when already running by stopping first, then binds to localhost on the
        /// configured port. CreateAutomatically lets Nancy add URL reservations itself, and
        /// RewriteLocalhost makes it rewrite localhost into a wildcard binding. On any exception
        /// the half-built host is stopped, errors ignored, and dropped, so IsRunning is false and
        /// false is returned.
        /// </summary>
        public bool StartServer()
        {
            if (IsRunning())
            {
                StopServer();
            }
            int port = Host.Settings.APIServerPort;
            // Index -1 marks server-level messages that belong to no client request.
            PublishProgressInfo(-1, String.Format("Starting API Server, port={0}...", port), System.Drawing.Color.Black, true, 0, 1);

            try
            {
                HostConfiguration hostConfiguration = new HostConfiguration();
                hostConfiguration.UrlReservations.CreateAutomatically = true;
                hostConfiguration.RewriteLocalhost = true;
                string uri = "http://localhost:" + port.ToString();
                _hostServer = new NancyHost(new System.Uri(uri), new DefaultNancyBootstrapper(), hostConfiguration);
                _hostServer.Start();
                PublishProgressInfo(-1, "API Server started successfully.", System.Drawing.Color.DarkGreen, true, 0, 2);
                return true;
            }
            catch (Exception ex)
            {
                PublishProgressInfo(-1, "Failed to start API Server - " + ex.Message, System.Drawing.Color.Red, true, 0, 2);
                // The host may still be null here if its constructor threw; the empty catch
                // absorbs that as well as a failing Stop.
                try {_hostServer.Stop();} catch {}
                _hostServer = null;
            }
            return false;
        }

        /// <summary>
        /// Does nothing when not running. The finally block drops the host and clears every printer
        /// in-process flag even when Stop throws, so the server always ends up stopped and active
        /// wait loops see IsRunning false and throw.
        /// </summary>
        public void StopServer()
        {
            if (IsRunning())
            {
                PublishProgressInfo(-1, "Stopping API Server ... ", System.Drawing.Color.Black, true, 0, 1);
                try
                {
                    _hostServer.Stop();
                    PublishProgressInfo(-1, "API Server stopped.", System.Drawing.Color.DarkGreen, true, 0, 2);
                }
                catch (Exception ex)
                {
                    PublishProgressInfo(-1, "Failed to stop API Server (forced to reset) - " + ex.Message, System.Drawing.Color.Red, true, 0, 2);
                }
                finally
                {
                    _hostServer = null;
                    _multiPrinterCommLock.Clear();
                }
            }
        }

        /// <summary>
        /// Packs the entry as an object[5] of index, text, color, timestamp flag and indent, and
        /// subscribers must read it in that order. The index is the client request index, or -1 for
        /// server messages. newLineCount newlines are appended: 2 turns "done" into "done" followed
        /// by two line breaks. Nothing is built when there is no subscriber.
        /// </summary>
        public void PublishProgressInfo(long index, string log, Color color, bool timestamp = true, int indent = 0, int newLineCount = 1)
        {
            if (RequestProgressInfoPublish != null)
            {
                string newLine = String.Empty;
                for (int i = 0; i < newLineCount; i++) newLine += Environment.NewLine;
                DataEventArgs e = new DataEventArgs(new object[5]{index, log + newLine, color, timestamp, indent});
                RequestProgressInfoPublish(this, e);
            }
            return;
        }
        #endregion

        #region Message Functions
        /// <summary>
        /// Returns one entry per printer that will receive the message. With one printer the
        /// original message file is used as is; with several, a per-printer file is saved for each
        /// printer that has elements. Printers without elements, or whose save throws, are logged
        /// and left out, so the result can be empty. All entries share the sanitized message name
        /// and have PrintIt set to true.
        /// </summary>
        public List<PrinterMessageFiles> PreparePrinterMessageFiles(long clientIndex, MessageModel message)
        {
            List<PrinterMessageFiles> ret = new List<PrinterMessageFiles>();

            // Path and bare file name are joined again below to form the per-printer file names.
            string path = FileIOUtility.GetPathNameFromFullPath(message.MessageFileFullName);
            string filename = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(message.MessageFileFullName);
            // remove defect message name chars from message
            string messageName = message.MessageName;
            // The sanitized name becomes the file name under each printer's message folder in
            // SendMessageToPrinters.
            messageName = FileIOUtility.ValidatePathName(messageName, 64, '_');

            string printerId;
            string info;
            string messageFilename;
            PrinterMessageFiles printerMsgFile;

            // With exactly one printer, ContainsElement is not checked and no copy of the message
            // file is written.
            if (message.PrintersData.Count == 1)
            {
                // only one printer to send message to
                printerId = message.PrintersData[0].PrinterId;
                messageFilename = message.MessageFileFullName;
                printerMsgFile = new PrinterMessageFiles();
                printerMsgFile.Printer = message.PrintersData[0].Printer;
                printerMsgFile.MessageFile = message.MessageFileFullName;
                printerMsgFile.MessageNameOnPrinter = messageName;
                printerMsgFile.FontFileList = message.GetFontFiles(printerId, false);
                printerMsgFile.PrintIt = true;
                ret.Add(printerMsgFile);

                info = String.Format("    * {0}: Message and font files prepared successfully - {1}.", printerId, FileIOUtility.GetFileNameFromFullPath(messageFilename));
                PublishProgressInfo(clientIndex, info, System.Drawing.Color.Black, true, 0, 1);
            }
            else
            {
                // prepare the message for each printer
                foreach (MessageModel.PrinterData pData in message.PrintersData)
                {
                    printerId = pData.PrinterId;
                    if (pData.ContainsElement())
                    {
                        try
                        {
                            // Path and name are concatenated with no separator added, followed by
                            // an underscore, the printer ID and ".orion"; a file named "label" and
                            // printer "P1" give "label_P1.orion" after the path part.
                            messageFilename = String.Format("{0}{1}_{2}{3}", path, filename, printerId, ".orion");
                            // A throw here or while gathering fonts sends control to the catch,
                            // leaving this printer out of the result.
                            message.SaveMessageForPrinter(printerId, messageFilename, pData.Printer);
                            printerMsgFile = new PrinterMessageFiles();
                            printerMsgFile.Printer = pData.Printer;
                            printerMsgFile.MessageFile = messageFilename;
                            printerMsgFile.MessageNameOnPrinter = messageName;
                            printerMsgFile.FontFileList = message.GetFontFiles(printerId, false);
                            printerMsgFile.PrintIt = true;
                            ret.Add(printerMsgFile);

                            info = String.Format("    * {0}: Message and font files prepared successfully - {1}.", printerId, FileIOUtility.GetFileNameFromFullPath(messageFilename));
                            PublishProgressInfo(clientIndex, info, System.Drawing.Color.Black, true, 0, 1);
                        }
                        catch (Exception ex)
                        {
                            // One printer's failure does not stop preparation for the remaining
                            // printers.
                            info = String.Format("    * {0}: Failed to prepare message or related files - {1}.", printerId, ex.Message);
                            PublishProgressInfo(clientIndex, info, System.Drawing.Color.Red, true, 0, 1);
                        }
                    }
                    else
                    {
                        info = String.Format("    * {0}: No message data for this printer, skipped.", printerId);
                        // DeepPink sets skipped printers apart from failed ones, which are logged
                        // in red.
                        PublishProgressInfo(clientIndex, info, System.Drawing.Color.DeepPink, true, 0, 1);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns true or throws; failures are reported by exception, never by a false result. It
        /// takes in-process flags for all target printers, queues each printer's jobs in list
        /// order, waits for all of them, and in finally releases the flags it took.
        /// </summary>
        public bool SendMessageToPrinters(long clientIndex, List<PrinterMessageFiles> printerMessageFilesList)
        {
            // An empty list, as PreparePrinterMessageFiles returns when every printer failed or
            // was skipped, is rejected before any printer is locked.
            if (printerMessageFilesList.Count == 0) throw new Exception("No message to send to any printer.");
            // the code following are to send messages to each printer by split message file for each printer
            // and buid message on each printer
            List<string> printerIds = new List<string>();
            foreach(PrinterMessageFiles printer in printerMessageFilesList)
            {
                printerIds.Add(printer.Printer.Id);
            }
            // Every printer gets the message under the first entry's name;
            // PreparePrinterMessageFiles gives all entries the same name.
            string messageName = printerMessageFilesList[0].MessageNameOnPrinter;
            // Records which flags this call owns, so finally releases only those. They stay false
            // if SetInProcessFlagForPrinters throws, since that method already releases what it
            // took before throwing on timeout.
            bool[] bSetInProcessFlagFlags = new bool[printerMessageFilesList.Count];
            //we should throw exception from whenver if failure is detected
            try
            {
                _multiPrinterCommLock.SetInProcessFlagForPrinters(clientIndex, printerIds);
                // Marked only after acquisition returns, so an exception during acquisition leaves
                // finally with nothing to release.
                for (int k = 0; k < bSetInProcessFlagFlags.Length; k++) bSetInProcessFlagFlags[k] = true;
                // Slot i matches printerIds[i] and holds the job whose handler sets that printer's
                // done flag; WaitForAllPrinterProcessCompleted checks this job's success
                // afterwards.
                PrinterConnectionModel.PrinterJob[] lastJobs = new PrinterConnectionModel.PrinterJob[printerMessageFilesList.Count];
                
                for (int i = 0; i < printerMessageFilesList.Count; i++)
                {
                    PrinterMessageFiles printerMsgFile = printerMessageFilesList[i];
                    PrinterModel printer = printerMsgFile.Printer;
                    string messageFilename = printerMsgFile.MessageFile;
                    // Handed to the connection in one AddJobs call, in the order fonts, message
                    // file, then any build jobs.
                    List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
                    PrinterConnectionModel.PrinterJob lastJob = null;
                    bool mustWaitForFontFileDone = false;

                    // font files are queued first, then the message file
                    foreach (string fontFile in printerMsgFile.FontFileList)
                    {
                        // MessageFontSendingJob_JobCompletedEvent reads [0] as the local font
                        // path, [1] as the destination in the printer's font folder named by
                        // FontData.GenerateFontFileNameForPrinter, [3] as the client index and [4]
                        // as the printer ID.
                        object jobParams = new object[5] { fontFile, Host.ORION_PRINTER_FTP_FONT_FOLDER + FontData.GenerateFontFileNameForPrinter(FileIOUtility.GetFileNameFromFullPath(fontFile)), 51200L, clientIndex, printer.Id};
                        lastJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendMessageFont, jobParams);
                        lastJob.InputParams = jobParams;
                        lastJob.JobCompletedEvent += new EventHandler(MessageFontSendingJob_JobCompletedEvent);
                        jobs.Add(lastJob);
                    }

                    // The destination uses the sanitized message name rather than the local,
                    // possibly per-printer, file name, so every printer stores the message under
                    // the same name.
                    string messageFileDest = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName + ".orion";
                    object[] messageJobParams = new object[2] { messageFilename, messageFileDest};
                    lastJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendMessageFile, messageJobParams);
                    // The constructor got the two-element source/destination pair, while
                    // InputParams is replaced by the five-element array the sending handler reads:
                    // [1] destination, [2] printer ID, [3] whether that handler sets the done
                    // flag, [4] client index. [3] is !PrintIt, so when a build follows, the done
                    // flag is left to the build handler.
                    messageJobParams = new object[5]{messageFilename, messageFileDest, printer.Id, !(printerMsgFile.PrintIt), clientIndex};
                    lastJob.InputParams = messageJobParams;
                    lastJob.JobCompletedEvent += new EventHandler(MessageSendingJob_JobCompletedEvent);
                    jobs.Add(lastJob);
                    // use this job to wait completion
                    lastJobs[i] = lastJob;

                    //if the message is to be printed, we add build message job here
                    if(printerMsgFile.PrintIt)
                    {
                        // only build message
                        if (printer.IsFeatureSupported(PrinterFeatureEnum.CurMsgXlateCom))
                        {
                            // Printers supporting CurMsgXlateCom need only this one build job,
                            // which becomes the watched job.
                            lastJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.BuildMessageToTempNoDelete, messageName);
                        }
                        else
                        {
                            // Without that feature the build job is queued with no handler or
                            // parameters, and the SetRotationCurMsg job after it becomes the
                            // watched job.
                            lastJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.BuildMessageToTemp, messageName);
                            jobs.Add(lastJob);
                            lastJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetRotationCurMsg, null);
                        }
                        PrinterConnectionModel.PrinterJob buildJob = lastJob;
                        // [3] is true so MessageBuildJob_JobCompletedEvent sets the done flag, and
                        // [0] names the local file that handler deletes.
                        messageJobParams = new object[5] { messageFilename, messageFileDest, printer.Id, true, clientIndex};
                        buildJob.InputParams = messageJobParams;
                        
                        lastJob.JobCompletedEvent += new EventHandler(MessageBuildJob_JobCompletedEvent);
                        jobs.Add(lastJob);

                        // use this job to wait completion
                        lastJobs[i] = lastJob;
                    }

                    // Jobs are queued only while the server runs. The check that follows aborts
                    // the loop once the server has stopped, skipping the remaining printers, and
                    // finally still releases every flag taken.
                    if (IsRunning())
                    {
                        printer.PrinterConnection.AddJobs(jobs);
                        // Starts this printer's queue at once, so earlier printers may already be
                        // working while later ones are still being queued.
                        printer.PrinterConnection.ExecutePrinterJob(null, false);
                    }
                    if (!IsRunning()) throw new Exception(RESTApiServer.STR_APISERVER_ERROR_SERVERSTOPPED);
                }

                // wait for the sending or building job of all printers completed
                _multiPrinterCommLock.WaitForAllPrinterProcessCompleted(printerIds, lastJobs, RESTApiServer.STR_APISERVER_ERROR_MSGSENDFAIL, true);
                return true;
            }
            finally  //clear printer lock flag
            {
                // Runs on success, on a thrown wait failure and on server stop alike, so a failed
                // request does not leave its printers flagged as busy.
                for (int j = 0; j < printerIds.Count; j++)
                {
                    if (bSetInProcessFlagFlags[j])
                    {
                        _multiPrinterCommLock.RemovePrinterFromInProcessList(printerIds[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the message-file transfer job and detaches itself first. An aborted job logs
        /// nothing, but the done flag is still set when requested, so the wait does not stall on a
        /// cancelled group.
        /// </summary>
        private void MessageSendingJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(MessageSendingJob_JobCompletedEvent);
                string messageName = null;
                string printerId = null;
                bool bSetDoneSendingFlag = false;
                long clientIndex = 0;

                object[] inputParams = job.InputParams as object[];
                if (inputParams != null)
                {
                    // The name shown is the destination file name without extension, which is the
                    // name used on the printer.
                    messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(inputParams[1] as string);
                    printerId = inputParams[2] as string;
                    // The direct unboxing casts depend on the five-element layout built in
                    // SendMessageToPrinters; another layout would throw here.
                    bSetDoneSendingFlag = (bool)inputParams[3];
                    clientIndex = (long)inputParams[4];
                }

                if (job.CompleteType != ProcessCompleteTypeEnum.JobAborted)
                {
                    string message;
                    if (!job.Succeeded || !job.IsCommandResultSuccess)
                    {
                        message = String.Format("Failed to send message \"{0}\" to printer {1} - {2}", messageName, printerId, job.CommandResultUIMessage);
                        // as long as the message file is loaded and failed we need to cancle all jobs in this job group
                        job.PrinterConnection.NotifiyToCancelAllJobsInGroup(job.JobGroupId);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Red, true, 0, 1);
                    }
                    else
                    {
                        message = String.Format("Message \"{0}\" sent to printer {1} successfully", messageName, printerId);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Black, true, 0, 1);
                    }
                }
                // not synchronized since this job group is running, the flag is OK to be changed without affect
                if (bSetDoneSendingFlag)
                {
                    // Sets the entry to DateTime.MinValue instead of removing it.
                    // IsPrinterInProcessList then reports false, so the wait loop counts this
                    // printer as finished, while the entry itself is removed later by the sender's
                    // finally block.
                    _multiPrinterCommLock.SetDoneFlagForPrinter(printerId);
                }
            }
        }

        /// <summary>
        /// Handles a font transfer job. It never sets a done flag, because a font job is never the
        /// watched job for a printer.
        /// </summary>
        private void MessageFontSendingJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(MessageFontSendingJob_JobCompletedEvent);
                long clientIndex = 0;
                string printerId = null;
                string fontFilename = String.Empty;

                object[] inputParams = job.InputParams as object[];
                if (inputParams != null)
                {
                    fontFilename = FileIOUtility.GetFileNameFromFullPath(inputParams[0] as string);
                    clientIndex = (long)inputParams[3];
                    printerId = inputParams[4] as string;

                    // since font name is mapped to printer in printer, should caption original font name
                    string printerFontFilename = FileIOUtility.GetFileNameFromFullPath(inputParams[1] as string);
                    // When the name on the printer differs, ignoring case, both are shown: local
                    // "A.ttf" sent as "B.ttf" logs "A.ttf(B.ttf)".
                    if (!printerFontFilename.Equals(fontFilename, StringComparison.InvariantCultureIgnoreCase))
                    {
                        fontFilename = fontFilename + "(" + printerFontFilename + ")";
                    }
                }

                if (job.CompleteType != ProcessCompleteTypeEnum.JobAborted)
                {
                    string message;
                    if (!job.Succeeded || !job.IsCommandResultSuccess)
                    {
                        message = String.Format(RESTApiServer.STR_APISERVER_ERROR_FONTSENTFAIL, fontFilename, printerId, job.CommandResultUIMessage);
                        // as long as the message file is loaded and failed we need to cancle all jobs in this job group
                        job.PrinterConnection.NotifiyToCancelAllJobsInGroup(job.JobGroupId);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Red, true, 0, 1);
                    }
                    else
                    {
                        message = String.Format(RESTApiServer.STR_APISERVER_INFO_FONTSENT, fontFilename, printerId);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Black, true, 0, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the watched job of the build step. The local file in [0] is deleted before the
        /// outcome is checked, aborted jobs included; with one printer that is the caller's own
        /// message file, with several it is the per-printer copy.
        /// </summary>
        private void MessageBuildJob_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(MessageBuildJob_JobCompletedEvent);
                string printerId = null;
                string messageName = null;
                string messageFile = null;
                string messageFileDest = null;
                long clientIndex = 0;
                bool bSetBuildMsgFlag = false;

                object[] inputParams = job.InputParams as object[];
                if (inputParams != null)
                {
                    messageFile = inputParams[0] as string;
                    messageFileDest = inputParams[1] as string;
                    printerId = inputParams[2] as string;
                    bSetBuildMsgFlag = (bool)inputParams[3];
                    clientIndex = (long)inputParams[4];
                    // The logged and recorded name comes from the destination path, matching the
                    // name the message was stored under.
                    messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(messageFileDest);
                }

                if (!String.IsNullOrEmpty(messageFile)) FileIOUtility.TryDeleteFile(messageFile);

                if (job.CompleteType != ProcessCompleteTypeEnum.JobAborted)
                {
                    string message;
                    if (!job.Succeeded || !job.IsCommandResultSuccess)
                    {
                        message = String.Format("ERROR: Message \"{0}\" on printer {1} build failed - {2}", messageName, printerId, job.CommandResultUIMessage);
                        // as long as the message file is loaded and failed we need to cancle all jobs in this job group
                        job.PrinterConnection.NotifiyToCancelAllJobsInGroup(job.JobGroupId);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Red, true, 0, 1);
                    }
                    else
                    {
                        // Only a successful build records the message name, and SetPrinterMessage
                        // also resets the printer's fail sequence ID to 1.
                        message = String.Format("Message \"{0}\" on printer {1} built successfully", messageName, printerId);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Black, true, 0, 1);
                        //message build ok, update message on printer
                        SetPrinterMessage(printerId, messageName);
                    }
                }
                // not synchronized since this job group is running, the flag is OK to be changed without affect
                if (bSetBuildMsgFlag)
                {
                    _multiPrinterCommLock.SetDoneFlagForPrinter(printerId);
                }
            }
        }
        #endregion

        #region AutoData Functions
        /// <summary>
        /// Sends one auto-data string per printer, all tagged with the same seqId, and throws if
        /// any printer's job fails or the wait times out. The ID list is built from the
        /// dictionary's enumeration order, so the second pass over the same dictionary finds each
        /// printer's slot in lastJobs with IndexOf.
        /// </summary>
        public void SendAutoDataToPrinters(long clientIndex, int seqId, Dictionary<PrinterModel, string> printerAutoData)
        {
            List<string> printerIds = new List<string>();
            foreach (KeyValuePair<PrinterModel, string> p in printerAutoData)
            {
                KeyValuePair<PrinterModel, string> pair = p;
                printerIds.Add(pair.Key.Id);
            }

            // Same ownership tracking as in SendMessageToPrinters: only flags marked here are
            // released in finally.
            bool[] bSetInProcessFlagFlags = new bool[printerAutoData.Count];

            //we should throw exception from whenver if failure is detected
            try
            {
                _multiPrinterCommLock.SetInProcessFlagForPrinters(clientIndex, printerIds);
                for (int k = 0; k < bSetInProcessFlagFlags.Length; k++) bSetInProcessFlagFlags[k] = true;
                PrinterConnectionModel.PrinterJob[] lastJobs = new PrinterConnectionModel.PrinterJob[printerAutoData.Count];

                // the code following are to send auto data to each printer
                foreach(KeyValuePair<PrinterModel, string> p in printerAutoData)
                {
                    KeyValuePair<PrinterModel, string> pair = p;
                    PrinterModel printer = pair.Key;
                    string autoData = pair.Value;

                    //send auto data to printer
                    PrinterConnectionModel.PrinterJob lastJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendAutoData, autoData, null);
                    // MessageWriteAutoData_JobCompletedEvent reads [0] client index, [1] printer
                    // ID, [2] sequence ID, [3] the data and [4] whether to set the done flag; [4]
                    // is true because this is the printer's only job.
                    object jobParams = new object[5] { clientIndex, printer.Id, seqId, autoData, true};
                    lastJob.InputParams = jobParams;
                    lastJob.JobCompletedEvent += new EventHandler(MessageWriteAutoData_JobCompletedEvent);
                    lastJobs[printerIds.IndexOf(printer.Id)] = lastJob;
                    printer.PrinterConnection.AddJob(lastJob);

                    // Each printer's queue starts as soon as its job is added; the server-stopped
                    // check that follows aborts the remaining printers.
                    printer.PrinterConnection.ExecutePrinterJob(null, false);

                    if (!IsRunning()) throw new Exception(RESTApiServer.STR_APISERVER_ERROR_SERVERSTOPPED);
                }

                // wait for the sending job of all printers completed
                _multiPrinterCommLock.WaitForAllPrinterProcessCompleted(printerIds, lastJobs, RESTApiServer.STR_APISERVER_ERROR_MSGSENDFAIL, true);
            }
            finally  //clear printer lock flag
            {
                for (int j = 0; j < printerIds.Count; j++)
                {
                    if (bSetInProcessFlagFlags[j])
                    {
                        _multiPrinterCommLock.RemovePrinterFromInProcessList(printerIds[j]);
                    }
                }
            }
        }
        /// <summary>
        /// Handles every auto-data job. It logs the sequence ID, printer and data, and sets the
        /// done flag only when [4] is true, that is for the job marked as a printer's last, so the
        /// wait ends when that job has finished.
        /// </summary>
        private void MessageWriteAutoData_JobCompletedEvent(object sender, EventArgs e)
        {
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(MessageWriteAutoData_JobCompletedEvent);
                long clientIndex = 0;
                string printerId = null;
                // These defaults apply only when the job carries no parameter array.
                int sequenceId = 1;
                string autoData = String.Empty;
                object[] inputParams = job.InputParams as object[];
                bool bSetInProcessFlag = false;
                if (inputParams != null)
                {
                    clientIndex = (long)inputParams[0];
                    printerId = inputParams[1] as string;
                    sequenceId = (int)inputParams[2];
                    autoData = inputParams[3] as string;
                    bSetInProcessFlag = (bool)inputParams[4];
                }

                if (job.CompleteType != ProcessCompleteTypeEnum.JobAborted)
                {
                    string message;
                    if (!job.Succeeded || !job.IsCommandResultSuccess)
                    {
                        message = String.Format("    * Seq #{0} {1}: Failed to send Auto Data to printer [{2}]: {3}", sequenceId, printerId, autoData, job.CommandResultUIMessage);
                        // as long as the message file is loaded and failed we need to cancle all jobs in this job group
                        job.PrinterConnection.NotifiyToCancelAllJobsInGroup(job.JobGroupId);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Red, true, 0, 1);
                    }
                    else
                    {
                        message = String.Format("    * Seq #{0} {1}: Auto Data successfully sent to printer [{2}].", sequenceId, printerId, autoData);
                        PublishProgressInfo(clientIndex, message, System.Drawing.Color.Black, true, 0, 1);
                    }
                }
                // not synchronized since this job group is running, the flag is OK to be changed without affect
                if (bSetInProcessFlag)
                {
                    _multiPrinterCommLock.SetDoneFlagForPrinter(printerId);
                }
            }
        }

        /// <summary>
        /// Sends ordered auto-data batches per printer, resuming where earlier runs failed. Returns
        /// the lowest failing sequence ID across printers, -1 when the wait reported no error and
        /// no job failed outside an abort, and 0 when nothing was left to send. Throws when the
        /// wait reports errors or the server stops.
        /// </summary>
        public int SendAutoDataToPrinters(long clientIndex, Dictionary<PrinterModel, List<AutoDataSequence>> printerAutoData)
        {
            bool[] bSetInProcessFlagFlags = new bool[printerAutoData.Count];
            List<string> printerIds = new List<string>();
            // Stays -1 unless one of the outcomes below overwrites it.
            int globalFailSequenceId = -1;

            try
            {
                // combine the data from each printer
                // printerModel->jobList:Key
                Dictionary<PrinterModel, List<PrinterConnectionModel.PrinterJob>> jobRequestsMap = new Dictionary<PrinterModel, List<PrinterConnectionModel.PrinterJob>>();
                int printerFailSeqId, sequenceId;
                List<AutoDataSequence> data;
                List<PrinterConnectionModel.PrinterJob> jobList;
                PrinterConnectionModel.PrinterJob lastJob = null;

                foreach (KeyValuePair<PrinterModel, List<AutoDataSequence>> p in printerAutoData)
                {
                    KeyValuePair<PrinterModel, List<AutoDataSequence>> pair = p;
                    PrinterModel printer = pair.Key;
                    // The stored value marks where this printer's last run failed; entries with a
                    // lower ID are treated as already accepted and are not resent.
                    printerFailSeqId = GetPrinterFailSequenceId(printer.Id);
                    data = printerAutoData[printer];
                    jobList = new List<PrinterConnectionModel.PrinterJob>();
                    // With data IDs 5, 6 and 7 and a stored fail ID of 6, only 6 and 7 are queued;
                    // for an unknown printer, whose value is -1, all three are queued.
                    for (int i = 0; i < data.Count; i++)
                    {
                        //only send datas that are after the failed ones
                        if (data[i].SequenceId < printerFailSeqId)
                        {
                            continue;
                        }
                        lastJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendAutoData, data[i].AutoData, null);
                        // [4] is true only for the last element of the input list, so only that
                        // job sets the printer's done flag.
                        object jobParams = new object[5] { clientIndex, printer.Id, data[i].SequenceId, data[i].AutoData, (i == data.Count - 1)};
                        lastJob.InputParams = jobParams;
                        lastJob.JobCompletedEvent += new EventHandler(MessageWriteAutoData_JobCompletedEvent);
                        jobList.Add(lastJob);
                    }
                    // Printers with nothing left to send stay out of the map and are neither
                    // flagged nor waited on.
                    if (jobList.Count > 0)
                    {
                        jobRequestsMap.Add(printer, jobList);
                    }
                    // A server stop during preparation aborts before any flag is taken.
                    if (!IsRunning()) throw new Exception(RESTApiServer.STR_APISERVER_ERROR_SERVERSTOPPED);
                }

                if (jobRequestsMap.Count > 0)
                {
                    //set printer lock flag
                    List<PrinterModel> printerList = new List<PrinterModel>();
                    foreach(KeyValuePair<PrinterModel, List<PrinterConnectionModel.PrinterJob>> p in jobRequestsMap)
                    {
                        printerList.Add(p.Key);
                        printerIds.Add(p.Key.Id);
                    }
                    // Flags are taken only for printers that have jobs, in map order, so
                    // printerIds and the map stay aligned.
                    _multiPrinterCommLock.SetInProcessFlagForPrinters(clientIndex, printerIds);
                    // printerIds can be shorter than the flag array; only its leading slots are
                    // marked, matching the indices finally walks.
                    for (int k = 0; k < printerIds.Count; k++) bSetInProcessFlagFlags[k] = true;

                    // Sized by the input dictionary, which has at least printerIds.Count entries;
                    // the wait reads only the first printerIds.Count slots.
                    PrinterConnectionModel.PrinterJob[] lastJobs = new PrinterConnectionModel.PrinterJob[printerAutoData.Count];
                    
                    foreach (PrinterModel printer in printerList)
                    {
                        jobList = jobRequestsMap[printer];
                        int idx = printerIds.IndexOf(printer.Id);
                        // The last queued job of each printer is the one whose success the wait
                        // checks.
                        lastJobs[idx] = jobList[jobList.Count - 1];
                        printer.PrinterConnection.AddJobs(jobList);
                        printer.PrinterConnection.ExecutePrinterJob(null, false);
                    }

                    // wait for all the jobs completed
                    string errorMsg = _multiPrinterCommLock.WaitForAllPrinterProcessCompleted(printerIds, lastJobs, RESTApiServer.STR_APISERVER_ERROR_SENDAUTODATAFAIL, false);

                    // update the job status
                    int globalSequenceId = Int32.MaxValue;
                    foreach (KeyValuePair<PrinterModel, List<PrinterConnectionModel.PrinterJob>> p in jobRequestsMap)
                    {
                        // With data ending at ID 7 the next ID is 8. A stored fail ID of 9 keeps
                        // it at 9, and a failed job for ID 6 stores 6, which becomes the global
                        // minimum unless another printer failed lower.
                        printerFailSeqId = GetPrinterFailSequenceId(p.Key.Id);
                        data = printerAutoData[p.Key];
                        //init the sending sequence id
                        sequenceId = data[data.Count - 1].SequenceId + 1;
                        // if we see the data as still in sending, use the sequence ID 
                        // since forwarded printers may create incorrect sequence to orion
                        if (sequenceId < printerFailSeqId) sequenceId = printerFailSeqId;

                        foreach (PrinterConnectionModel.PrinterJob job in p.Value)
                        {
                            if (job.CompleteType != ProcessCompleteTypeEnum.JobAborted)
                            {
                                if (!job.IsCommandResultSuccess || !job.Succeeded)
                                {
                                    if (job.Output is string)
                                    {
                                        // Output text from the failed job, when present, is added
                                        // to the error message.
                                        errorMsg = errorMsg + "\t[Error: " + (job.Output as string) + "]";
                                    }
                                    object[] inputParams = job.InputParams as object[];
                                    sequenceId = (int)inputParams[2];
                                    if (globalSequenceId > sequenceId) globalSequenceId = sequenceId;
                                    // Only the first non-aborted failure per printer is recorded,
                                    // and the next call resends from that ID.
                                    break;
                                }
                            }
                        }
                        // Stored even when all jobs succeeded; the value is then the ID after the
                        // batch, so the next call skips everything already sent.
                        SetPrinterFailSequenceId(p.Key.Id, sequenceId);
                    }
                    // Errors are published and thrown only after the fail IDs are stored, so the
                    // next call still resumes at the right place.
                    if (!String.IsNullOrEmpty(errorMsg))
                    {
                        PublishProgressInfo(clientIndex, errorMsg, System.Drawing.Color.Red, true, 0, 1);
                        throw new Exception(errorMsg);
                    }
                    else
                    {
                        if (globalSequenceId < Int32.MaxValue)
                        {
                            globalFailSequenceId = globalSequenceId;
                        }
                        else globalFailSequenceId = -1;
                    }
                }
                else
                {
                    // nothing to write
                    globalFailSequenceId = 0;
                }
            }
            finally
            {
                // Releases only flags taken above; when nothing was queued, printerIds is empty
                // and nothing is released.
                for (int i = 0; i < printerIds.Count; i++)
                {
                    if (bSetInProcessFlagFlags[i])
                    {
                        _multiPrinterCommLock.RemovePrinterFromInProcessList(printerIds[i]);
                    }
                }
            }

            return globalFailSequenceId;
        }
        #endregion

        #region Printer message state
        /// <summary>
        /// Mutable per-printer record kept in _printerMessageStateDict; a new record starts with
        /// fail sequence ID 1 unless another value is given.
        /// </summary>
        internal class PrinterMessageState
        {
            public PrinterMessageState(string message, int seqId = 1)
            {
                MessageName = message;
                FailSequenceId = seqId;
            }

            public string MessageName { get; set; }

            public int FailSequenceId { get; set; }
        }
        #endregion

        #region Printer message files
        /// <summary>
        /// Value type, so entries added to a list are copies. PrintIt decides whether
        /// SendMessageToPrinters adds build jobs and which handler sets the done flag, and
        /// FontFileList holds local font paths sent ahead of the message.
        /// </summary>
        public struct PrinterMessageFiles
        {
            public PrinterModel Printer;
            public string MessageFile;
            public List<string> FontFileList;
            public string MessageNameOnPrinter;
            public bool PrintIt;
        }
        #endregion

        #region Lock for getting printer access right
        /// <summary>
        /// Tracks which printers are busy with a request, mapping printer ID to the time its flag
        /// was taken, or to DateTime.MinValue once its watched job has finished. An entry is
        /// removed by the request that took it, when a stale flag is reclaimed, or by Clear when
        /// the server stops. One lock object guards the dictionary.
        /// </summary>
        internal class MultiPrinterCommProcessLock
        {
            #region Class Variables
            private RESTApiServer _server = null;
            //printer comm list to make sure no conflicting process is executed for the same printer
            //Note: the conflictling process mean reading data from printer while writting for the same printer
            private object _inProcessListAccessLock = new object();
            private Dictionary<string, DateTime> _printerInProcessList = new Dictionary<string, DateTime>();
            #endregion

            #region Class Methods
            public MultiPrinterCommProcessLock(RESTApiServer server)
            {
                _server = server;
            }

            //check if the client is inactive too long (we assume the client is timeout or shutdown improperly)
            private bool IsHostServerClientTimeOut(DateTime startTime)
            {
                // Age is measured against the local clock; a MinValue entry is as old as a
                // DateTime can be.
                return ((DateTime.Now - startTime).TotalMilliseconds >= CommunicationTimeout.DBServerClientTimeout);
            }

            /// <summary>
            /// Used by StopServer. Drops every flag, including those of requests still running,
            /// whose later removals then find nothing and return false.
            /// </summary>
            public void Clear()
            {
                lock (_inProcessListAccessLock)
                {
                    _printerInProcessList.Clear();
                }
            }

            /// <summary>
            /// Takes the flag and returns true when the printer is free, and returns false while
            /// another holder has it. An entry older than DBServerClientTimeout is treated as
            /// abandoned and taken over. A finished entry holds DateTime.MinValue, so its age spans
            /// back to year 1 and it is reclaimed under any timeout shorter than that.
            /// </summary>
            public bool SetInProcessFlagForPrinter(string printerId)
            {
                lock (_inProcessListAccessLock)
                {
                    //check if previous process has been done and before reset flag first
                    if (_printerInProcessList.ContainsKey(printerId))
                    {
                        // if this job reset because client has inactive for a long time
                        if (IsHostServerClientTimeOut(_printerInProcessList[printerId]))
                        {
                            _printerInProcessList.Remove(printerId);
                        }
                    }
                    // set printer in process flag
                    if (!_printerInProcessList.ContainsKey(printerId))
                    {
                        _printerInProcessList.Add(printerId, DateTime.Now);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Only marks existing entries; an unknown ID, as after Clear, is ignored.
            /// </summary>
            public void SetDoneFlagForPrinter(string printerId)
            {
                lock (_inProcessListAccessLock)
                {
                    //set printer message is all sent
                    if (_printerInProcessList.ContainsKey(printerId))
                    {
                        _printerInProcessList[printerId] = DateTime.MinValue;
                    }
                }
            }

            /// <summary>
            /// True only for an active entry; a missing entry and a MinValue entry both read as not
            /// busy, which WaitForAllPrinterProcessCompleted treats as finished.
            /// </summary>
            public bool IsPrinterInProcessList(string printerId)
            {
                lock (_inProcessListAccessLock)
                {
                    return (_printerInProcessList.ContainsKey(printerId) && _printerInProcessList[printerId] != DateTime.MinValue);
                }
            }
            
            /// <summary>
            /// Returns false when the entry was already gone, such as after Clear or a reclaim.
            /// </summary>
            public bool RemovePrinterFromInProcessList(string printerId)
            {
                lock (_inProcessListAccessLock)
                {
                    if (_printerInProcessList.ContainsKey(printerId))
                    {
                        _printerInProcessList.Remove(printerId);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Polls every 500 ms until every printer is acquired, throwing after about 15 seconds
            /// or when the server stops. On timeout, printers already acquired are released before
            /// the throw.
            /// </summary>
            public bool SetInProcessFlagForPrinters(long clientIndex, IList<string> printerIds)
            {
                DateTime startTime = DateTime.Now;
                // Printers already taken are kept while the rest are retried, so with P1 free and
                // P2 busy, P1 stays held across each 500 ms pause.
                bool[] setFlags = new bool[printerIds.Count];

                while (_server.IsRunning())
                {
                    bool allChecked = true;
                    for (int i = 0; i < printerIds.Count; i++)
                    {
                        if (!setFlags[i])
                        {
                            if (SetInProcessFlagForPrinter(printerIds[i]))
                            {
                                setFlags[i] = true;
                            }
                        }
                        allChecked &= setFlags[i];
                        if (!_server.IsRunning()) throw new Exception(RESTApiServer.STR_APISERVER_ERROR_SERVERSTOPPED);
                    }
                    if (allChecked)
                    {
                        break;
                    }
                    else
                    {
                        // timeout: something wrong
                        if((DateTime.Now - startTime).TotalSeconds >= 15)
                        {
                            // Lists the printers still busy, comma separated such as "P2,P3", for
                            // the error text.
                            StringBuilder busyList = new StringBuilder();
                            for(int i=0; i<setFlags.Length; i++)
                            {
                                if (!setFlags[i])
                                {
                                    if(busyList.Length > 0) busyList.Append(",");
                                    busyList.Append(printerIds[i]);
                                }
                            }
                            for (int i = 0; i < setFlags.Length; i++)
                            {
                                if (setFlags[i]) RemovePrinterFromInProcessList(printerIds[i]);
                            }
                            string error = String.Format("Printer {0} still in other message sending process... request aborted.", busyList.ToString());
                            _server.PublishProgressInfo(clientIndex, error, System.Drawing.Color.Red, true, 0, 1);
                            throw new Exception(error);
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                }
                // Reached once every printer's flag is held, or when the loop ends because the
                // server is no longer running.
                return true;
            }

            /// <summary>
            /// Polls every 200 ms until each printer's flag reads not busy, then checks that
            /// printer's watched job at the same index. Failures form one line per printer, the ID
            /// and ": " followed by errorMessageID filled with the job's message, or "aborted."
            /// when it has none; P1 failing with X under STR_APISERVER_ERROR_MSGSENDFAIL gives "P1:
            /// Failed to send/build message for printer - X".
            /// </summary>
            public string WaitForAllPrinterProcessCompleted(IList<string> printerIds, IList<PrinterConnectionModel.PrinterJob> lastJobs, string errorMessageID, bool throwException)
            {
                // One stopwatch covers the whole wait, so DBServerPrinterAckTimeout applies to all
                // printers together, not to each one separately.
                Stopwatch printerAckTimeoutCounter = new Stopwatch();
                printerAckTimeoutCounter.Start();
                StringBuilder errorMsg = new StringBuilder();
                bool[] doneFlags = new bool[printerIds.Count];
                string printerId;

                while (_server.IsRunning())
                {
                    bool allDone = true;
                    for (int i = 0; i < printerIds.Count; i++)
                    {
                        printerId = printerIds[i];
                        // A printer already recorded as finished is not checked again, so its
                        // error is added only once.
                        if (_server.IsRunning() && !doneFlags[i])
                        {
                            //all printer messages have been sent
                            if (!IsPrinterInProcessList(printerId))
                            {
                                if (!lastJobs[i].Succeeded || !lastJobs[i].IsCommandResultSuccess)
                                {
                                    if (errorMsg.Length > 0) errorMsg.Append("\r\n");
                                    string jobMessage = lastJobs[i].CommandResultUIMessage;
                                    if (string.IsNullOrEmpty(jobMessage))
                                    {
                                        jobMessage = "aborted.";
                                    }
                                    errorMsg.Append(printerId + ": " + String.Format(errorMessageID, jobMessage));
                                }
                                doneFlags[i] = true;
                            }
                        }
                        allDone &= doneFlags[i];
                        // Checked inside the loop as well, so a server stop is reported without
                        // waiting for the remaining printers.
                        if (!_server.IsRunning()) throw new Exception(RESTApiServer.STR_APISERVER_ERROR_SERVERSTOPPED);
                    }

                    if (allDone)
                    {
                        break;
                    }
                    else
                    {
                        // check timeout
                        if (printerAckTimeoutCounter.ElapsedMilliseconds >= CommunicationTimeout.DBServerPrinterAckTimeout)
                        {
                            // timeout
                            throw new Exception(ThisUtils.GetResourceString(errorMessageID, "Timeout!"));
                        }
                    }

                    if (!_server.IsRunning()) throw new Exception(RESTApiServer.STR_APISERVER_ERROR_SERVERSTOPPED);
                    System.Threading.Thread.Sleep(200);
                } // while (_server.IsRunning())

                // With throwException false the collected errors are returned for the caller to
                // handle, as the sequence overload of SendAutoDataToPrinters does; an empty string
                // means every watched job succeeded.
                if (errorMsg.Length > 0)
                {
                    if (throwException) throw new Exception(errorMsg.ToString());
                    return errorMsg.ToString();
                }

                return String.Empty;
            }
            #endregion
         }
        #endregion
    }
}
