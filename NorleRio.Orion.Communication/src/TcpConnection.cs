/*
 * Carries printer commands over TCP. Initialize picks a protocol object from the product id and
 * prepares a TcpClientWrapper, and Connect opens the link. Each public TcpCmd_ method turns typed
 * arguments into a command that passes through the private TcpCmd_SendTcpCommand overloads into
 * TcpCmd_SendCommandToPrinter. There the protocol maps the command and builds the wire input, the
 * wrapper sends it and waits, and the protocol parses the reply into a result type and string
 * fields, which the public method reduces to a bool, number, string or sentinel. Four events
 * report the start and end of connecting and of each request, a fifth relays the wrapper's
 * print-complete acknowledgement, and long-running printer jobs are followed by sleep-and-poll
 * loops that report progress to an IProgressMonitor. The DEBUG define keeps the Debug.Print calls
 * in this file compiled in, because System.Diagnostics.Debug methods only run when DEBUG is
 * defined.
 */
#define DEBUG

namespace NorleRio.Orion.Communication {
    using NorleRio.Orion.Utility;
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;
    using System.Threading;
    using System.Collections.Generic;

    /// <summary>
    /// Built with no arguments; Initialize must run before Connect or any command, because those
    /// paths dereference _protocol and _tcpClient without a null check.
    /// </summary>
    public class TcpConnection {
        /// <summary>
        /// Backing delegates for the five events. The Notify methods invoke them directly, and the
        /// custom add/remove accessors below replace them atomically.
        /// </summary>
        private TcpConnectionEventHandler _tcpConnectingEvent;
        private TcpConnectionEventHandler _tcpConnectCompletedEvent;
        private TcpConnectionEventHandler _tcpRequestingEvent;
        private TcpConnectionEventHandler _tcpRequestCompletedEvent;
        private TcpConnectionEventHandler _tcpPrintCompleteAckEvent;
        /// <summary>
        /// Chosen by GetProtocolInstance from the product id. It maps, checks, builds and parses
        /// every command, so all TcpCmd_ methods depend on it. UpdatePrinterVersionAndProtocol
        /// replaces it, and TcpCmd_GetSystemInformation pushes new version strings into it.
        /// </summary>
        private ITcpProtocol _protocol;
        /// <summary>
        /// Created by the first Initialize and reused by later calls, which only re-initialize its
        /// address and port.
        /// </summary>
        private TcpClientWrapper _tcpClient;
        /// <summary>
        /// Private copy made by Initialize; UpdatePrinterVersionAndProtocol writes the version keys
        /// back into it.
        /// </summary>
        private PropertyList _properties;
        private string _printerType;
        private string _ipAddress;
        /// <summary>
        /// Never left at 0: InitializeTcpClient substitutes TcpClientWrapper.DEFAULT_TCP_PORT for
        /// 0.
        /// </summary>
        private int _port;
        public string IpAddress {
            get {
                return this._ipAddress;
            }
        }
        public int Port {
            get {
                return this._port;
            }
        }
        /// <summary>
        /// Delegates to the wrapper's timestamp, and returns DateTime.MinValue before Initialize
        /// has created the wrapper.
        /// </summary>
        public DateTime LastActivityTime {
            get {
                if (this._tcpClient != null) {
                    return this._tcpClient.LastActivityTime;
                }
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Raised by Connect just before the connection attempt, with a Connect request whose
        /// result type is still Unknown.
        /// </summary>
        public event TcpConnectionEventHandler TcpConnectingEvent {
            add {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler connectingEvent = this._tcpConnectingEvent;
                // Lock-free subscription: take a snapshot of the current delegate list, build a
                // combined list from it, and publish it only if the field still holds the
                // snapshot.
                do {
                    original = connectingEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Combine(original, value);
                    // CompareExchange returns whatever was in the field. If that differs from the
                    // snapshot, another thread changed the list in between, so the loop retries
                    // with that newer value instead of overwriting the other thread's change.
                    connectingEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpConnectingEvent, combined, original);
                }
                while (connectingEvent != original);
            }
            // Same retry loop with Delegate.Remove. Removing a handler that was never added leaves
            // the list unchanged, and removing the last one sets the field to null, which the
            // Notify methods treat as having no subscribers.
            remove {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler connectingEvent = this._tcpConnectingEvent;
                do {
                    original = connectingEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Remove(original, value);
                    connectingEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpConnectingEvent, combined, original);
                }
                while (connectingEvent != original);
            }
        }
        /// <summary>
        /// Raised once per Connect call, on success and on failure alike, before any exception is
        /// rethrown to the caller.
        /// </summary>
        public event TcpConnectionEventHandler TcpConnectCompletedEvent {
            add {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler connectCompletedEvent = this._tcpConnectCompletedEvent;
                do {
                    original = connectCompletedEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Combine(original, value);
                    connectCompletedEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpConnectCompletedEvent, combined, original);
                }
                while (connectCompletedEvent != original);
            }
            remove {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler connectCompletedEvent = this._tcpConnectCompletedEvent;
                do {
                    original = connectCompletedEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Remove(original, value);
                    connectCompletedEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpConnectCompletedEvent, combined, original);
                }
                while (connectCompletedEvent != original);
            }
        }
        /// <summary>
        /// Raised before every command is sent, and by Disconnect when a connection exists.
        /// Commands the protocol does not support skip this event.
        /// </summary>
        public event TcpConnectionEventHandler TcpRequestingEvent {
            add {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler requestingEvent = this._tcpRequestingEvent;
                do {
                    original = requestingEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Combine(original, value);
                    requestingEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpRequestingEvent, combined, original);
                }
                while (requestingEvent != original);
            }
            remove {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler requestingEvent = this._tcpRequestingEvent;
                do {
                    original = requestingEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Remove(original, value);
                    requestingEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpRequestingEvent, combined, original);
                }
                while (requestingEvent != original);
            }
        }
        /// <summary>
        /// Raised after every command and after Disconnect, including NotSupported and exception
        /// outcomes. It fires before the exception is rethrown, so subscribers always see the final
        /// result type.
        /// </summary>
        public event TcpConnectionEventHandler TcpRequestCompletedEvent {
            add {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler requestCompletedEvent = this._tcpRequestCompletedEvent;
                do {
                    original = requestCompletedEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Combine(original, value);
                    requestCompletedEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpRequestCompletedEvent, combined, original);
                }
                while (requestCompletedEvent != original);
            }
            remove {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler requestCompletedEvent = this._tcpRequestCompletedEvent;
                do {
                    original = requestCompletedEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Remove(original, value);
                    requestCompletedEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpRequestCompletedEvent, combined, original);
                }
                while (requestCompletedEvent != original);
            }
        }
        /// <summary>
        /// Fed by _tcpClient_PrintCompleteAckEventHandler, which forwards the wrapper's event
        /// arguments unchanged but names this connection as the sender.
        /// </summary>
        public event TcpConnectionEventHandler TcpPrintCompleteAckEvent {
            add {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler printCompleteAckEvent = this._tcpPrintCompleteAckEvent;
                do {
                    original = printCompleteAckEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Combine(original, value);
                    printCompleteAckEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpPrintCompleteAckEvent, combined, original);
                }
                while (printCompleteAckEvent != original);
            }
            remove {
                TcpConnectionEventHandler original;
                TcpConnectionEventHandler printCompleteAckEvent = this._tcpPrintCompleteAckEvent;
                do {
                    original = printCompleteAckEvent;
                    TcpConnectionEventHandler combined = (TcpConnectionEventHandler)Delegate.Remove(original, value);
                    printCompleteAckEvent = Interlocked.CompareExchange<TcpConnectionEventHandler>(ref this._tcpPrintCompleteAckEvent, combined, original);
                }
                while (printCompleteAckEvent != original);
            }
        }
        /// <summary>
        /// The protocol supplies a composite format string, and head is substituted into its {0}
        /// placeholder, so a pattern with {0} yields one name per head. Without a protocol,
        /// formatting the empty string returns an empty string.
        /// </summary>
        public string GetPreviewImageFileName(int head) {
            string previewImageFileName = string.Empty;
            if (this._protocol != null) {
                previewImageFileName = this._protocol.GetPreviewImageFileName();
            }
            return string.Format(previewImageFileName, head);
        }
        public ITcpProtocol Protocol {
            get {
                return this._protocol;
            }
        }
        /// <summary>
        /// Normalizes and stores the address and port, then points the wrapper at the target.
        /// _tcpClient must already exist, which Initialize ensures before calling this.
        /// </summary>
        public void InitializeTcpClient(string ipAddress, int port) {
            if (!((ipAddress != null) && ipAddress != "0.0.0.0")) {
                this._ipAddress = string.Empty;
            } else {
                this._ipAddress = ipAddress;
            }
            this._port = port;
            // A port of 0 means the default: for example, an input of 0 leaves _port at
            // TcpClientWrapper.DEFAULT_TCP_PORT, and any other value is kept as given.
            if (this._port == 0) {
                this._port = TcpClientWrapper.DEFAULT_TCP_PORT;
            }

            this._tcpClient.Initialize(ipAddress, port);
            // Unsubscribing first keeps repeated initialization from attaching the relay twice.
            // Removing a handler that is not attached does nothing, and two delegates on the same
            // target and method compare equal.
            this._tcpClient.PrintCompleteAckEventHandler -= new TcpConnectionEventHandler(this._tcpClient_PrintCompleteAckEventHandler);
            this._tcpClient.PrintCompleteAckEventHandler += new TcpConnectionEventHandler(this._tcpClient_PrintCompleteAckEventHandler);
        }

        /// <summary>
        /// Setup order matters: copy the properties, build the protocol from productId and the
        /// stored versions, create the wrapper if none exists, then initialize it. If the protocol
        /// id is unknown, the exception stops the method before the wrapper is touched.
        /// </summary>
        public void Initialize(string printerType, string productId, string ipAddress, int port, PropertyList properties) {
            this._printerType = printerType;
            this._properties = new PropertyList();
            this._properties.Copy(properties); // Make a copy of the properties for future use
            // Missing version keys fall back to empty strings, which are handed to the protocol's
            // SetVersion unchanged.
            string softwareVersion = this._properties.GetProperty("Version", string.Empty);
            string firmwareVersion = this._properties.GetProperty("FirmwareVersion", string.Empty);

            this._protocol = this.GetProtocolInstance(printerType, productId, softwareVersion, firmwareVersion);
            // Only the first Initialize creates a wrapper. Later calls reuse it, so its event
            // subscription and state carry over.
            if (this._tcpClient == null) {
                this._tcpClient = new TcpClientWrapper();
            }
            this.InitializeTcpClient(ipAddress, port);
        }

        // When updating to an earlier version, call this to set the correct protocol
        public void UpdatePrinterVersionAndProtocol(string printerType, string productId, string softwareVersion, string firmwareVersion) {
            // Requires a prior Initialize, because _properties is only created there. The stored
            // versions and the protocol instance are replaced together, so the next command uses
            // the new protocol.
            this._properties.SetProperty("Version", softwareVersion);
            this._properties.SetProperty("FirmwareVersion", firmwareVersion);
            this._protocol = this.GetProtocolInstance(printerType, productId, softwareVersion, firmwareVersion);
        }

        /// <summary>
        /// Maps a protocol id to one of six protocol classes. The tests run in a fixed order and
        /// the first hit wins. An id matching none of them throws, and a null protocolId fails on
        /// the first Equals call.
        /// </summary>
        private ITcpProtocol GetProtocolInstance(string printerType, string protocolId, string softwareVersion, string firmwareVersion) {
            ITcpProtocol protocol = null;
            // Name tests compare case-insensitively, so an id that differs only in letter case
            // still selects the same protocol.
            if (protocolId.Equals(TcpProtocolJetline.ProtocolName, StringComparison.OrdinalIgnoreCase)) {
                protocol = new TcpProtocolJetline();
            } else {
                if (protocolId.Equals(TcpProtocolCoPilot.ProtocolName, StringComparison.OrdinalIgnoreCase)) {
                    protocol = new TcpProtocolCoPilot();
                } else {
                    if (protocolId.Equals(TcpProtocolCoPilotDOD.ProtocolName, StringComparison.OrdinalIgnoreCase)) {
                        protocol = new TcpProtocolCoPilotDOD();
                    } else {
                        if (protocolId.Equals(TcpProtocolSoloPilot.ProtocolName, StringComparison.OrdinalIgnoreCase)) {
                            protocol = new TcpProtocolSoloPilot();
                        } else {
                            // Unlike the other tests, this one is a suffix match, so any id ending
                            // in TcpProtocolCIJ.ProtocolName selects it. Because it runs before
                            // the last equality test, an id matching both would get the CIJ
                            // protocol.
                            if (protocolId.EndsWith(TcpProtocolCIJ.ProtocolName, StringComparison.OrdinalIgnoreCase)) {
                                protocol = new TcpProtocolCIJ();
                            } else {
                                if (protocolId.Equals(TcpProtocolCoPilotTurbo.ProtocolName, StringComparison.OrdinalIgnoreCase)) {
                                    protocol = new TcpProtocolCoPilotTurbo();
                                } else {
                                    // Both the offending id and the printer type go into the
                                    // message. Initialize and UpdatePrinterVersionAndProtocol let
                                    // this exception propagate unchanged.
                                    throw new Exception(string.Format("Unsupported printer protocol {0} for printer type {1}.", protocolId, printerType));
                                }
                            }
                        }
                    }
                }
            }
            // Every new protocol gets the version pair before use; either string may be empty.
            protocol.SetVersion(softwareVersion, firmwareVersion);
            return protocol;
        }

        /// <summary>
        /// Opens the link and reports the outcome through the connecting and connect-completed
        /// events. It returns true whenever a reply was received and parsed. Failures are caught
        /// and reported, and rethrown only when throwException is true.
        /// </summary>
        public bool Connect(bool throwException = false) {
            string uiMessage;
            string connectReplyString = string.Empty;
            int connectSendIdOrErrorCode;
            string connectMessage = string.Empty;
            string welcomeMessage = string.Empty;
            Exception exception = null;
            // The request object carries no parameters. It serves as the event payload, collecting
            // the raw reply, parsed results and final result type.
            TcpRequest request = new TcpRequest(TcpCommandEnum.Connect, null, null, null, null, TcpFtpCommandResultEnum.Unknown);
            try {
                uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT", this._ipAddress, this._port);
                this.NotifyTcpConnecting(request, uiMessage);

                // Checked inside the try block, so an empty address is reported through the catch
                // path like any other connection failure.
                if (string.IsNullOrEmpty(this._ipAddress)) {
                    // Printed only because of the DEBUG define at the top; the message goes to
                    // attached debug listeners.
                    System.Diagnostics.Debug.Print("Orion thrown Exception below for Connect - IP Empty");
                    throw new Exception(ThisUtils.GetResourceString("TCPCMD_CONNECT_INVALIDIPADDRESS"));
                }

                // Blocks for up to CommunicationTimeout.ConnectTimeout while the wrapper connects
                // and reads the greeting reply into connectReplyString.
                this._tcpClient.Connect(out connectReplyString, CommunicationTimeout.ConnectTimeout);
                // The first parse extracts the numeric code and message. Only a code of 0 triggers
                // the second overload, which extracts the welcome text shown in the success
                // message.
                TcpProtocolBase.ParseConnectWelcomeMessage(connectReplyString, out connectSendIdOrErrorCode, out connectMessage);
                if (connectSendIdOrErrorCode == 0) {
                    TcpProtocolBase.ParseConnectWelcomeMessage(connectReplyString, out welcomeMessage);
                }

                // The reply text is kept as UTF-8 bytes so subscribers see the same Output shape
                // as for ordinary commands.
                request.Output = Encoding.UTF8.GetBytes(connectReplyString);
                // Results holds the code as a string followed by the parsed message, captured
                // before connectMessage is reused for the address on the next lines.
                request.Results = new string[] { connectSendIdOrErrorCode.ToString(), connectMessage };

                // Creating the user message. Check the first response value.  0 means login succeeded, so there's no
                // error message.  Otherwise get the message for the error.
                connectMessage = this._ipAddress; // Setting the printer name is like the connection name
                // Both branches leave ResultType at Success, so a nonzero code from the printer
                // still makes Connect return true; only the user message differs.
                if (connectSendIdOrErrorCode == 0) {
                    // Add the welcome message to the Connect success message.
                    uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT_RET0", connectMessage, welcomeMessage);
                } else {
                    uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT_RET10", connectMessage, connectSendIdOrErrorCode);
                }
                request.ResultType = TcpFtpCommandResultEnum.Success;
            } catch (Exception e) {
                // Keeping the exception aside lets the completed event fire before any rethrow.
                exception = e;
                uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT_RET100", this._ipAddress, e.Message);
                request.ResultType = TcpFtpCommandResultEnum.Exception;
            }

            this.NotifyTcpConnectCompleted(request, uiMessage);
            // With the default throwException of false, callers learn about failure only from the
            // false return and the event message.
            if (throwException && exception != null) {
                System.Diagnostics.Debug.Print("Orion thrown Exception below for - Connect error - " + exception.Message);
                throw exception;
            }

            return request.ResultType == TcpFtpCommandResultEnum.Success;
        }
        /// <summary>
        /// The flag is passed straight to the wrapper. Disconnect calls it with false before
        /// deciding whether to send anything.
        /// </summary>
        public bool IsConnected(bool sendBlankPacketTest) {
            return this._tcpClient.IsConnected(sendBlankPacketTest);
        }

        /// <summary>
        /// Closes the link and reports it through the requesting and request-completed events, not
        /// the connect events.
        /// </summary>
        public void Disconnect(bool throwException = false) {
            string uiMessage;
            bool isConnected = this._tcpClient.IsConnected(false);
            // When no connection exists, the method returns without raising any event, so callers
            // get no notification for a redundant Disconnect.
            if (!isConnected) {
                return;
            }

            TcpRequest request = new TcpRequest(TcpCommandEnum.Disconnect, null, null, null, null, TcpFtpCommandResultEnum.Unknown);
            Exception exception = null;
            try {
                uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT");
                this.NotifyTcpRequesting(request, uiMessage);

                this._tcpClient.Disconnect();

                // Blocks the calling thread for 200 ms after the wrapper disconnects, before
                // success is reported.
                Thread.Sleep(200);

                uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT_RET0");
                request.ResultType = TcpFtpCommandResultEnum.Success;
            } catch (Exception e) {
                exception = e;
                uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT_RET100", e.Message);
                request.ResultType = TcpFtpCommandResultEnum.Exception;
            }

            this.NotifyTcpRequestCompleted(request, uiMessage);
            // Failures are swallowed unless throwException is true; either way the completed event
            // has already carried the error message.
            if (throwException && exception != null)
                throw exception;
        }

        /// <summary>
        /// Each thin wrapper below sends one command and, unless noted, returns true only for a
        /// Success result type. The full result type is also returned through the out parameter.
        /// </summary>
        public bool TcpCmd_EnablePrintCompleteAck(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.EnablePrintCompleteAck);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_DisablePrintCompleteAck(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.DisablePrintCompleteAck);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_BuildMessage(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.BuildMessage);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Returns -1 both when the command fails and when the reply text is not a valid integer.
        /// </summary>
        public int TcpCmd_ReadBuildTime(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadBuildTime, out result);
            int buildTime = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                buildTime = GeneralUtility.StringToInt32(result, -1);
            }
            return buildTime;
        }
        
        /// <summary>
        /// Maps only the result type: Success gives 1, Failure gives 0, and anything else gives -1.
        /// The reply text is ignored.
        /// </summary>
        public int TcpCmd_ReadAutoDataStatus(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadAutoDataStatus);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return 1;
            }
            if (resultType == TcpFtpCommandResultEnum.Failure) {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Clearing reuses WriteAutoData with the "_CLEAR_ADQ_" marker as its data. Unlike most
        /// commands here, only the Success1 result type counts as success.
        /// </summary>
        public bool TcpCmd_ClearAutoDataQueue(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteAutoData, "_CLEAR_ADQ_");
            return (resultType == TcpFtpCommandResultEnum.Success1);
        }
        
        public bool TcpCmd_PromptUser(string promptFlag, out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.PromptUser, promptFlag);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_WriteAutoData(string autoData, out TcpFtpCommandResultEnum resultType) {
            // Any text containing the marker anywhere is routed to the clear command, and nothing
            // else in that text is sent. A null autoData throws on IndexOf.
            if (autoData.IndexOf("_CLEAR_ADQ_") >= 0) {
                return this.TcpCmd_ClearAutoDataQueue(out resultType);
            }
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteAutoData, autoData);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }
        
        public bool TcpCmd_WriteWorkingFileName(string fileName, out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteWorkingFileName, fileName);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }
               
        /// <summary>
        /// Sends a single command that sets the working file and builds the message, rather than
        /// calling TcpCmd_WriteWorkingFileName and then TcpCmd_BuildMessage.
        /// </summary>
        public bool TcpCmd_WriteWorkingFileNameAndBuildMessage(string fileName, out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteWorkingFileNameAndBuildMessage, fileName);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }
        
        /// <summary>
        /// Returns null on any non-Success result. On success the first reply field is returned, or
        /// an empty string when the reply had no fields.
        /// </summary>
        public string TcpCmd_ReadLastMessageBuilt(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadLastMessageBuilt, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }
        
        /// <summary>
        /// Parameters go out in the order head index, then level, each formatted with the current
        /// culture's integer formatting.
        /// </summary>
        public bool TcpCmd_WriteInkLevel(int headIndex, int inkLevel, out TcpFtpCommandResultEnum resultType) {
            string[] parameters = new string[] { headIndex.ToString(), inkLevel.ToString() };
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteInkLevel, parameters);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_ReadInkLevel(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadInkLevel, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }
        
        public bool TcpCmd_CreatePrintBitmap(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CreatePrintBitmap);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }
        
        public bool TcpCmd_WriteSystemDateTime(DateTime dateTime, out TcpFtpCommandResultEnum resultType) {
            // Builds "MM/dd/yyyy HH:mm:ss" piece by piece with US English formats, using a 24-hour
            // clock. For example, two thirty in the afternoon becomes "14:30:00".
            StringBuilder dateTimeStringBuilder = new StringBuilder();
            dateTimeStringBuilder.Append(dateTime.ToString("MM", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + "/");
            dateTimeStringBuilder.Append(dateTime.ToString("dd", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + "/");
            dateTimeStringBuilder.Append(dateTime.ToString("yyyy", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + " ");
            dateTimeStringBuilder.Append(dateTime.ToString("HH", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + ":");
            dateTimeStringBuilder.Append(dateTime.ToString("mm", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + ":");
            dateTimeStringBuilder.Append(dateTime.ToString("ss", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat));
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteSystemDateTime, dateTimeStringBuilder.ToString());
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public DateTime TcpCmd_ReadSystemDateTime(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadSystemDateTime, out result);

            // Expects the same "MM/dd/yyyy HH:mm" layout that the write builds: month at offsets
            // 0-1, day 3-4, year 6-9, hour 11-12 and minute 14-15. Replies shorter than 16
            // characters, or non-Success results, give DateTime.MinValue.
            if ((resultType == TcpFtpCommandResultEnum.Success) && (result.Length >= 16)) {
                int month = Convert.ToInt32(result.Substring(0, 2), GeneralUtility.EnglishUSNumberFormat);
                int day = Convert.ToInt32(result.Substring(3, 2), GeneralUtility.EnglishUSNumberFormat);
                int year = Convert.ToInt32(result.Substring(6, 4), GeneralUtility.EnglishUSNumberFormat);
                int hour = Convert.ToInt32(result.Substring(11, 2), GeneralUtility.EnglishUSNumberFormat);
                int minute = Convert.ToInt32(result.Substring(14, 2), GeneralUtility.EnglishUSNumberFormat);
                int second = 0;
                if (result.Length >= 17) {
                    // Seconds are read from offset 17 to the end of the reply. A reply of exactly
                    // 16 characters keeps seconds at 0.
                    second = Convert.ToInt32(result.Substring(17), GeneralUtility.EnglishUSNumberFormat);
                }

                return new DateTime(year, month, day, hour, minute, second, GeneralUtility.EnglishUSCultureInfo.Calendar);
            }

            return DateTime.MinValue;
        }
        
        /// <summary>
        /// Both outputs start at 0, and the method returns true only for a Success reply whose
        /// first two fields both end in " MB" and parse to non-negative numbers.
        /// </summary>
        public bool TcpCmd_ReadDiskUsage(out double totalMB, out double usedMB, out TcpFtpCommandResultEnum resultType) {
            totalMB = 0;
            usedMB = 0;

            string[] results;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadDiskUsage, null, out results);
            if ((resultType == TcpFtpCommandResultEnum.Success)) {
                if (results[0].EndsWith(" MB") && results[1].EndsWith(" MB")) {
                    // Three characters (" MB") are stripped before parsing, so "512 MB" becomes
                    // 512. An unparsable value becomes -1, which fails the check below. totalMB
                    // may already hold a parsed value when the method returns false.
                    totalMB = GeneralUtility.StringToDouble(results[0].Substring(0, results[0].Length - 3), -1);
                    usedMB = GeneralUtility.StringToDouble(results[1].Substring(0, results[1].Length - 3), -1);
                    if (totalMB >= 0 && usedMB >= 0) {
                        return true;
                    }
                }
            }
            return false;
        }

        public string TcpCmd_ReadVersion(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadVersion, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public string TcpCmd_GetFirmwareVersion(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetFirmwareVersion, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public string TcpCmd_ReadPrintheadVersion(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadPrintheadVersion, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        /// <summary>
        /// The int and decimal getters send the same GetManualSpeed command and differ only in how
        /// the reply is parsed. Each returns -1 on failure or unparsable text.
        /// </summary>
        public int TcpCmd_GetManualSpeed(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetManualSpeed, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : -1;
        }

        public decimal TcpCmd_GetManualSpeedDecimal(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetManualSpeed, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToDecimal(result, -1) : -1;
        }

        /// <summary>
        /// The integer is formatted with the current culture, unlike the decimal setter below,
        /// which uses the invariant culture.
        /// </summary>
        public bool TcpCmd_SetManualSpeed(int manualSpeed, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetManualSpeed, manualSpeed.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_SetManualSpeedDecimal(decimal manualSpeed, out TcpFtpCommandResultEnum resultType) {
            string result;
            // The decimal is written with the invariant culture, so the decimal separator does not
            // depend on the PC's regional settings.
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetManualSpeed, manualSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Returns -1 on failure or when the reply is not an integer.
        /// </summary>
        public int TcpCmd_GetEncoderTimeout(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderTimeout, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : -1;
        }

        public bool TcpCmd_SetEncoderTimeout(int EncoderTimeout, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetEncoderTimeout, EncoderTimeout.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// The direction string is sent verbatim; its allowed values are defined by the printer
        /// protocol.
        /// </summary>
        public bool TcpCmd_SetEncoderDirection(string direction, out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetEncoderDirection, direction);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }


        public string TcpCmd_GetEncoderDirection(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderDirection, out result);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return result;
            } else {
                return null;
            }
        }


        public bool TcpCmd_SetPrintDirection(string direction, out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetPrintDirection, direction);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_GetPrintDirection(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrintDirection, out result);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return result;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Splits the comma-separated reply into integers, with -1 as the fallback value handed to
        /// the parser. Returns null when the command does not succeed.
        /// </summary>
        public int[] TcpCmd_GetPrintDelay(out TcpFtpCommandResultEnum resultType) {
            // Return format "120, 0, 0".
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrintDelay, out result);
            int[] delays = null;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                delays = GeneralUtility.DelimitedStringToIntArray(result, ",", -1);
            }
            return delays;
        }

        public bool TcpCmd_SetPrintDelay(int[] delays, out TcpFtpCommandResultEnum resultType) {
            // Parameters format "120, 0, 0".
            string result;
            StringBuilder query = new StringBuilder();
            // Joins the values with bare commas, so delays {120, 0, 0} go out as "120,0,0". An
            // empty array sends an empty parameter string.
            for (int i = 0; i < delays.Length; i++) {
                if (query.Length > 0) {
                    query.Append(",");
                }
                query.Append(delays[i].ToString());
            }
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetPrintDelay, query.ToString(), out result);

            // Success needs two things: a Success result type and a first reply field that parses
            // to exactly 0. Unparsable replies become -1 and fail.
            int resultCode = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                resultCode = GeneralUtility.StringToInt32(result, -1);
            }
            return (resultCode == 0);
        }

        /// <summary>
        /// Setters of this kind confirm the change by requiring the printer to echo the sent value
        /// back, ignoring letter case. A Success reply with a different echo returns false.
        /// </summary>
        public bool TcpCmd_SetEncoderStatus(bool encoderOn, out TcpFtpCommandResultEnum resultType) {
            string parameter = (encoderOn) ? "ON" : "OFF";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetEncoderStatus, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Tri-state result: 1 for "ON", 0 for "OFF", and -1 for failure or any other reply text.
        /// </summary>
        public int TcpCmd_GetEncoderStatus(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderStatus, out result);
            int status = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("ON", StringComparison.OrdinalIgnoreCase)) {
                    status = 1;
                } else if (result.Equals("OFF", StringComparison.OrdinalIgnoreCase)) {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// Success also requires the reply to echo the trigger string, ignoring letter case.
        /// </summary>
        public bool TcpCmd_SetRepeatTrigger(string trigger, out TcpFtpCommandResultEnum resultType) {
            string writeTriggerReuslt;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetRepeatTrigger, trigger, out writeTriggerReuslt);
            return (resultType == TcpFtpCommandResultEnum.Success) && (writeTriggerReuslt.Equals(trigger, StringComparison.OrdinalIgnoreCase));
        }
         
        public string TcpCmd_GetRepeatTrigger(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetRepeatTrigger, out result);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return result;
            } else {
                return null;
            }
        }
        
        /// <summary>
        /// Sends "TRUE" or "FALSE" and requires the printer to echo the same word back, ignoring
        /// letter case.
        /// </summary>
        public bool TcpCmd_SetInkCountDrops(bool countDrops, out TcpFtpCommandResultEnum resultType) {
            string parameter = (countDrops) ? "TRUE" : "FALSE";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetInkCountDrops, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// False is returned for a "FALSE" reply, for unrecognized text and for any failure alike,
        /// so callers must check resultType to tell these apart.
        /// </summary>
        public bool TcpCmd_GetInkCountDrops(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetInkCountDrops, out result);
            bool countDrops = false;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) {
                    countDrops = true;
                } else if (result.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) {
                    countDrops = false;
                }
            }
            return countDrops;
        }
        
        /// <summary>
        /// Same parsing as TcpCmd_GetInkCountDrops: only a Success reply of "TRUE" yields true.
        /// </summary>
        public bool TcpCmd_GetInkCombineBags(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetInkCombineBags, out result);
            bool combineBags = false;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) {
                    combineBags = true;
                } else if (result.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) {
                    combineBags = false;
                }
            }
            return combineBags;
        }

        public bool TcpCmd_SetInkCombineBags(bool inkCombineBags, out TcpFtpCommandResultEnum resultType) {
            string parameter = (inkCombineBags) ? "TRUE" : "FALSE";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetInkCombineBags, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Only a Success reply equal to "TRUE", ignoring case, yields true; everything else yields
        /// false.
        /// </summary>
        public bool TcpCmd_GetCustomKeyboard(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetCustomKeyboard, out result);
            bool CustomKeyboard = false;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) {
                    CustomKeyboard = true;
                } else if (result.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) {
                    CustomKeyboard = false;
                }
            }
            return CustomKeyboard;
        }

        /// <summary>
        /// Sends "True"/"False" in mixed case. The echo check ignores letter case, so an upper-case
        /// echo from the printer still counts as success.
        /// </summary>
        public bool TcpCmd_SetCustomKeyboard(bool CustomKeyboard, out TcpFtpCommandResultEnum resultType) {
            string parameter = (CustomKeyboard) ? "True" : "False";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetCustomKeyboard, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The reply text is read but not used; only the result type decides the outcome.
        /// </summary>
        public bool TcpCmd_WriteConfigFile(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteConfigFile, out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Convenience overload that discards the result type, so failure and an unrecognized reply
        /// both appear as PrinterOperatorModeEnum.Unknown.
        /// </summary>
        public PrinterOperatorModeEnum TcpCmd_GetOperatorMode() {
            TcpFtpCommandResultEnum ignored;
            return this.TcpCmd_GetOperatorMode(out ignored);
        }
        public PrinterOperatorModeEnum TcpCmd_GetOperatorMode(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetOperatorMode, out result);
            PrinterOperatorModeEnum operatorMode = PrinterOperatorModeEnum.Unknown;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                // Jetline vs CoPilot
                if (result.Equals("Persist", StringComparison.OrdinalIgnoreCase)) {
                    operatorMode = PrinterOperatorModeEnum.Persistent;
                } else if (result.Equals("True", StringComparison.OrdinalIgnoreCase)) {
                    operatorMode = PrinterOperatorModeEnum.On;
                } else if (result.Equals("False", StringComparison.OrdinalIgnoreCase)) {
                    operatorMode = PrinterOperatorModeEnum.Off;
                }
            }
            return operatorMode;
        }

        public bool TcpCmd_SetOperatorMode(PrinterOperatorModeEnum operatorMode, out TcpFtpCommandResultEnum resultType) {
            string parameter, result;
            // Off, Unknown and any other value all send "False". Success requires the printer to
            // echo the sent word back.
            if (operatorMode == PrinterOperatorModeEnum.On) {
                parameter = "True";
            } else if (operatorMode == PrinterOperatorModeEnum.Persistent) {
                parameter = "Persist";
            } else {
                parameter = "False";
            }
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetOperatorMode, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns -1 on failure or unparsable text.
        /// </summary>
        public int TcpCmd_GetDotSize(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetDotSize, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : -1;
        }

        public bool TcpCmd_SetDotSize(int dotSize, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetDotSize, dotSize.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Uses -100 rather than -1 as its sentinel, both for failure and for an unparsable reply.
        /// </summary>
        public int TcpCmd_GetCharacterWidth(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetCharacterWidth, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -100) : -100;
        }

        public bool TcpCmd_SetCharacterWidth(int charWidth, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetCharacterWidth, charWidth.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Parameters go out in the order head index, then spacing.
        /// </summary>
        public bool TcpCmd_SetHeadSpacing(int headIndex, int headSpacing, out TcpFtpCommandResultEnum resultType) {
            string[] parameters = new string[] { headIndex.ToString(), headSpacing.ToString() };
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetHeadSpacing, parameters);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// The head index travels as an int object. Two sentinels apply: Int32.MinValue when the
        /// command fails, and -1 when a Success reply is not an integer.
        /// </summary>
        public int TcpCmd_GetHeadSpacing(int headIndex, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetHeadSpacing, headIndex, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : Int32.MinValue;
        }

        public bool TcpCmd_SetPrintheadEnable(int headIndex, bool enabled, out TcpFtpCommandResultEnum resultType) {
            // bool.ToString yields "True" or "False", which follows the head index as the second
            // parameter.
            string[] parameters = new string[] { headIndex.ToString(), enabled.ToString() };
            string[] results;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetPrintheadEnable, parameters, out results);
            // The second reply field is parsed as a bool with enabled itself as the fallback, so
            // an unparsable field counts as confirmation. A reply with fewer than two fields makes
            // the index throw.
            return (resultType == TcpFtpCommandResultEnum.Success) && (GeneralUtility.StringToBool(results[1], enabled) == enabled);
        }

        public bool TcpCmd_GetPrintheadEnable(int headIndex, out TcpFtpCommandResultEnum resultType) {
            string[] results;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrintheadEnable, headIndex, out results);
            // Reads the second reply field and defaults to true both on failure and when that
            // field is unparsable.
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToBool(results[1], true) : true;
        }

        public bool TcpCmd_SetSysID(int index, string value, out TcpFtpCommandResultEnum resultType) {
            string[] parameters = new string[] { index.ToString(), value };
            string[] results;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetSysID, parameters, out results);
            // Success needs three things: a Success result type, the first field echoing the index
            // (parsed with fallback 0), and the second field matching value exactly, case
            // included.
            return (resultType == TcpFtpCommandResultEnum.Success) && (GeneralUtility.StringToInt32(results[0], 0) == index) && (results[1] == value);
        }

        public string TcpCmd_GetSysID(int index, out TcpFtpCommandResultEnum resultType) {
            string[] results;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetSysID, index.ToString(), out results);
            // The value is the second reply field; the first is the echoed index.
            return (resultType == TcpFtpCommandResultEnum.Success) ? results[1] : null;
        }

        /// <summary>
        /// Unparsable Success replies give 0, and failures give Int32.MinValue. The vertical getter
        /// below follows the same rules.
        /// </summary>
        public int TcpCmd_GetGeminiHorizontal(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetGeminiHorizontal, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, 0) : Int32.MinValue;
        }

        public bool TcpCmd_SetGeminiHorizontal(int value, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetGeminiHorizontal, value.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public int TcpCmd_GetGeminiVertical(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetGeminiVertical, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, 0) : Int32.MinValue;
        }

        public bool TcpCmd_SetGeminiVertical(int value, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetGeminiVertical, value.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_StartPurge(int headIndex, int nozzleIndex, out TcpFtpCommandResultEnum resultType) {
            // A nozzle index of 0 means stop, so the call is redirected to TcpCmd_StopPurge for
            // that head.
            if (nozzleIndex == 0) {
                return this.TcpCmd_StopPurge(headIndex, out resultType);
            } else {
                // The start command takes the nozzle index first and the head index second, the
                // reverse of most head-scoped commands here.
                string[] parameters = new string[] { nozzleIndex.ToString(), headIndex.ToString() };
                string result;
                resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StartPurge, parameters, out result);
                return (resultType == TcpFtpCommandResultEnum.Success);
            }
        }

        public bool TcpCmd_StopPurge(int headIndex, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StopPurge, headIndex.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Returns -1 on failure or unparsable text.
        /// </summary>
        public int TcpCmd_GetEncoderDivider(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderDivider, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : -1;
        }

        public bool TcpCmd_SetEncoderDivider(int encoderDivider, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetEncoderDivider, encoderDivider.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Speed is -1 when the command fails or the reply is not an integer.
        /// </summary>
        public int TcpCmd_GetEncoderSpeed(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderSpeed, out result);
            int speed = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                speed = GeneralUtility.StringToInt32(result, -1);
            } 
            return speed;
        }

        /// <summary>
        /// Tri-state result: 1 for "ON", 0 for "OFF", and -1 for failure or any other text.
        /// </summary>
        public int TcpCmd_ReadPrintStatus(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadPrintStatus, out result);
            int status = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("ON", StringComparison.OrdinalIgnoreCase)) {
                    status = 1;
                } else if (result.Equals("OFF", StringComparison.OrdinalIgnoreCase)) {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// Returns 1 or 0 only when the printer echoes the sent "ON"/"OFF", ignoring case;
        /// otherwise -1.
        /// </summary>
        public int TcpCmd_WritePrintStatus(bool triggerOn, out TcpFtpCommandResultEnum resultType) {
            string parameter = (triggerOn) ? "ON" : "OFF";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WritePrintStatus, parameter, out result);
            int status = -1;
            if ((resultType == TcpFtpCommandResultEnum.Success) && (parameter.Equals(result, StringComparison.OrdinalIgnoreCase))) {
                if (result.Equals("ON", StringComparison.OrdinalIgnoreCase)) {
                    status = 1;
                } else {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// No parameters are sent. Success requires the reply to read "ON", and stopping below
        /// requires "OFF".
        /// </summary>
        public bool TcpCmd_StartPrinting(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StartPrinting, null, out result);
            return ((resultType == TcpFtpCommandResultEnum.Success) && (result.Equals("ON", StringComparison.OrdinalIgnoreCase)));
        }

        public bool TcpCmd_StopPrinting(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StopPrinting, null, out result);
            return ((resultType == TcpFtpCommandResultEnum.Success) && (result.Equals("OFF", StringComparison.OrdinalIgnoreCase)));
        }
        /// <summary>
        /// Accepts only the exact strings "1" and "0"; any other reply or a failure gives -1.
        /// </summary>
        public int TcpCmd_GetManualRepeatPrint(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetManualRepeatPrint, out result);
            int status = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result == "1") {
                    status = 1;
                } else if (result == "0") {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// Sends "1" or "0" and returns that value only when the printer echoes it back; otherwise
        /// -1.
        /// </summary>
        public int TcpCmd_SetManualRepeatPrint(bool triggerOn, out TcpFtpCommandResultEnum resultType) {
            string parameter = (triggerOn) ? "1" : "0";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetManualRepeatPrint, parameter, out result);
            int status = -1;
            if ((resultType == TcpFtpCommandResultEnum.Success) && (parameter.Equals(result, StringComparison.OrdinalIgnoreCase))) {
                if (result == "1") {
                    status = 1;
                } else {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// Confirmed by an exact "1" reply, while the stop command below expects "0".
        /// </summary>
        public bool TcpCmd_StartRepeatPrinting(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StartRepeatPrinting, null, out result);
            return ((resultType == TcpFtpCommandResultEnum.Success) && (result == "1"));
        }

        public bool TcpCmd_StopRepeatPrinting(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StopRepeatPrinting, null, out result);
            return ((resultType == TcpFtpCommandResultEnum.Success) && (result == "0"));
        }

        /// <summary>
        /// The head index is sent as an int object, and the raw settings text comes back, or null
        /// on failure.
        /// </summary>
        public string TcpCmd_GetSpitSettings(int headIndex, out TcpFtpCommandResultEnum resultType) {
            string result = null;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetSpitSettings, headIndex, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public bool TcpCmd_SetSpitSettings(int headIndex, string settings, out TcpFtpCommandResultEnum resultType) {
            // Parameters go out as head index, then the settings string unchanged.
            string[] parameters = new string[] { headIndex.ToString(), settings };
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetSpitSettings, parameters);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Returns -1 on failure or unparsable text.
        /// </summary>
        public int TcpCmd_GetSpitActive(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetSpitActive, out result);
            int spitActive = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                spitActive = GeneralUtility.StringToInt32(result, -1);
            }
            return spitActive;
        }

        /// <summary>
        /// The counter is passed as an int object and turned into a parameter string by
        /// ThisUtils.ObjectToStrings.
        /// </summary>
        public bool TcpCmd_WriteProductionCounter(int productionCounter, out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.WriteProductionCounter, productionCounter);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Returns -1 on failure or unparsable text.
        /// </summary>
        public int TcpCmd_ReadProductionCounter(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadProductionCounter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : -1;
        }

        // Data: A read production counter.Format for non reset production counter is Hex: 0x00000000
        public long TcpCmd_ReadNonResetProductionCounter(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadNonResetProductionCounter, out result);
            long counter = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                try {
                    // An optional "0x" or "0X" prefix is removed before parsing as base 16, so
                    // "0x0000001A" yields 26.
                    if (result.StartsWith("0x") || result.StartsWith("0X")) {
                        // Strip the hex prefix
                        result = result.Substring(2);
                    }
                    // Any parse error is swallowed and leaves the counter at -1, the same value a
                    // failed command gives.
                    counter = Convert.ToInt64(result, 16);
                } catch {
                }
            }
            return counter;
        }
        /// <summary>
        /// Two sentinels apply: -1 when the command fails, and 0 when a Success reply cannot be
        /// parsed as a number.
        /// </summary>
        public float TcpCmd_GetPeakEncoderSpeed(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetPeakEncoderSpeed, out result);
            float speed = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                speed = (float)GeneralUtility.StringToDouble(result, 0);
            }
            return speed;
        }

        /// <summary>
        /// Only the result type matters; no parameters are sent and the reply text is not read.
        /// </summary>
        public bool TcpCmd_ResetPeakEncoderSpeed(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ResetPeakEncoderSpeed);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// The network getters return the raw first reply field, or null on failure. The setters
        /// send their string verbatim and check only the result type.
        /// </summary>
        public string TcpCmd_GetStaticIP(out TcpFtpCommandResultEnum resultType) { 
            string result; 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetStaticIP, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public bool TcpCmd_SetStaticIP(string ipSetting, out TcpFtpCommandResultEnum resultType) { 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetStaticIP, ipSetting);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_GetNetIFType(out TcpFtpCommandResultEnum resultType) { 
            string result; 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetNetIFType, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public bool TcpCmd_SetNetIFType(string netIFType, out TcpFtpCommandResultEnum resultType) { 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetNetIFType, netIFType);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_GetWifiSSID(out TcpFtpCommandResultEnum resultType) { 
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetWifiSSID, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public bool TcpCmd_SetWifiSSID(string ssid, out TcpFtpCommandResultEnum resultType) { 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetWifiSSID, ssid);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_SetWifiPassword(string password, out TcpFtpCommandResultEnum resultType) { 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetWifiPassword, password);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_GetLanguage(out TcpFtpCommandResultEnum resultType) { 
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetLanguage, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public bool TcpCmd_SetLanguage(string language, out TcpFtpCommandResultEnum resultType) { 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetLanguage, language);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// The list comes back as raw reply text; splitting it is left to the caller.
        /// </summary>
        public string TcpCmd_GetLanguageList(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetLanguageList, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        /// <summary>
        /// The head index is sent as text, and the count is returned, or -1 on failure or
        /// unparsable text.
        /// </summary>
        public int TcpCmd_ReadPurgeCount(int head, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadPurgeCount, head.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : -1;
        }

        public string TcpCmd_ReadSerialNumber(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadSerialNumber, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public string TcpCmd_GetPrinterName(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrinterName, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        /// <summary>
        /// Unlike most getters, Success1 also counts as success here. Returns null otherwise.
        /// </summary>
        public int[] TcpCmd_GetActiveCounters(int head, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetActiveCounters, head.ToString(), out result);
            int[] counters = null;
            if ((resultType == TcpFtpCommandResultEnum.Success) || (resultType == TcpFtpCommandResultEnum.Success1)) {
                // It's actually a delimited list
                counters = GeneralUtility.DelimitedStringToIntArray(result, ",", -1);
            }
            return counters;
        }
        /// <summary>
        /// Parameters go out as head, then counter index. The raw info text is returned, or null on
        /// failure.
        /// </summary>
        public string TcpCmd_GetCounterInfo(int head, int index, out TcpFtpCommandResultEnum resultType) {
            string result;
            string[] parameters = new string[] { head.ToString(), index.ToString() };
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetCounterInfo, parameters, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public bool TcpCmd_SetCounterInfo(int head, int index, string info, out TcpFtpCommandResultEnum resultType) {
            // Parameters go out as head, counter index, then the info string unchanged.
            string[] parameters = new string[] { head.ToString(), index.ToString(), info };
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetCounterInfo, parameters);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_GetInkSystemConfigVersion(out TcpFtpCommandResultEnum resultType) {
            string result; 
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetInkSystemConfigVersion, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }
        
        public string TcpCmd_ReadMD5CheckSum(out TcpFtpCommandResultEnum resultType) { 
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadMD5CheckSum, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        /// <summary>
        /// The reply is parsed as base-16 text, so "1F" yields 31. Failures and unparsable text
        /// give -1.
        /// </summary>
        public int TcpCmd_ReadPrintRegister(int index, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand (TcpCommandEnum.ReadPrintRegister, index, out result);
            int value = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                try {
                    value = Convert.ToInt32 (result, 16);
                } catch {
                    value = -1;
                }
            } 
            return value;
        }

        public string TcpCmd_GetSystemInformation(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetSystemInformation, out result);

            // A successful reply doubles as a version refresh. When it has at least five
            // comma-separated fields, the fourth and fifth (trimmed) go to the protocol as
            // software and firmware versions. _properties is not updated here.
            if (resultType == TcpFtpCommandResultEnum.Success && result != null) {
                string[] values = result.Split(new char[]{','});
                if (values.Length >= 5) {
                    string softwareVersion = values[3].Trim();
                    string firmwareVersion = values[4].Trim();
                    this._protocol.SetVersion(softwareVersion, firmwareVersion);
                }
            }
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }
        
        /// <summary>
        /// After a Success result the calling thread is blocked for 5 seconds before returning.
        /// </summary>
        public bool TcpCmd_ReloadConfig(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReloadConfig);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                // Wait for printer to finish reload
                Thread.Sleep(5000);
            }
            return (resultType == TcpFtpCommandResultEnum.Success);
        }
        
        public bool TcpCmd_SetBacklight(bool enableBacklight, out TcpFtpCommandResultEnum resultType) {
            // The backlight flag is sent as "1" or "0".
            string parameter = (enableBacklight) ? "1" : "0";
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetBacklight, parameter);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }
        
        /// <summary>
        /// Returns -1 on failure or unparsable text.
        /// </summary>
        public int TcpCmd_ReadSystemStatus(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ReadSystemStatus, out result);
            int status = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                status = GeneralUtility.StringToInt32(result, -1);
            }
            return status;
        }
        
        public string TcpCmd_GetNetworkConfig(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetNetworkConfig, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }
        
        /// <summary>
        /// Maps the start result to a code: Success gives 0, Failure gives 1, and Failure1 or any
        /// other outcome gives -1. Progress is then polled with TcpCmd_WaitFPGAUpdateFinish.
        /// </summary>
        public int TcpCmd_StartFPGAUpdate(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StartFPGAUpdate);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return 0;
            } else if (resultType == TcpFtpCommandResultEnum.Failure1) {
                return -1;
            } else if (resultType == TcpFtpCommandResultEnum.Failure) {
                return 1;
            } else {
                return -1;
            }
        }

        public int TcpCmd_CheckFPGAUpdatingStatus(out TcpFtpCommandResultEnum resultType, out int percentage) {
            return this.TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckFPGAUpdatingStatus, out resultType, out percentage);
        }

        public int TcpCmd_WaitFPGAUpdateFinish(int timeout, int checkInterval, IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType) {
            // Wrap the status check in a delegate.
            CheckUpdatingStatusDelegate function = new CheckUpdatingStatusDelegate(this.TcpCmd_CheckFPGAUpdatingStatus);
            return this.TcpCmd_WaitUpdateFinish(function, timeout, checkInterval, monitor, jobId, out resultType);
        }        
        /// <summary>
        /// Shared status check for updates and file cleaning. It returns 0 for Success, -1 for
        /// Failure, 1 for InProgress and -2 for anything else, and reads a percentage from the
        /// reply.
        /// </summary>
        public int TcpCmd_CheckUpdateStatus(TcpCommandEnum command, out TcpFtpCommandResultEnum resultType, out int percent) {
            percent = -1;
            string result;
            resultType = this.TcpCmd_SendTcpCommand(command, out result);
            // The percentage is parsed whenever the reply is non-empty, whatever the result type.
            // It stays -1 for an empty or unparsable reply.
            if (!string.IsNullOrEmpty(result)) {
                percent = GeneralUtility.StringToInt32(result, -1);
            }
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return 0;
            } else if (resultType == TcpFtpCommandResultEnum.Failure) {
                return -1;
            } else if (resultType == TcpFtpCommandResultEnum.InProgress) {
                return 1;
            } else {
                return -2;
            }
        }

        /// <summary>
        /// Polls checkUpdatingStatusFunction until it reports a final state, the check budget runs
        /// out, or the monitor is canceled. It returns the last status code: 0 done, -1 failed, 1
        /// still running, -2 timed out or unknown.
        /// </summary>
        private int TcpCmd_WaitUpdateFinish(CheckUpdatingStatusDelegate checkUpdatingStatusFunction, int timeout, int checkInterval, IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType) {
            resultType = TcpFtpCommandResultEnum.InProgress;
            // If the loop never runs, because timeout is smaller than checkInterval, the method
            // returns -2 with resultType still InProgress.
            int result = -2;

            Stopwatch timer = new Stopwatch();
            timer.Start();

            int updatingPercentage, checkCount = 0, maximumCheckCount, currentPercentage = 0;
            if (monitor != null) {
                monitor.SetJobProgress(0, null, null, jobId);
            }
            maximumCheckCount = 120;
            // The check budget is timeout divided by the interval, using integer division: a 60000
            // ms timeout at 500 ms gives 120 checks. A timeout of 0 or less keeps the default of
            // 120 checks.
            if (timeout > 0) maximumCheckCount = timeout / checkInterval;
            currentPercentage = 0;

            while (checkCount < maximumCheckCount) {
                Thread.Sleep(checkInterval);

                checkCount++;
                result = checkUpdatingStatusFunction(out resultType, out updatingPercentage);
                #region ControlCase
                // A final state (0 or -1) shows 100% and pushes checkCount past the budget, so the
                // loop ends right after this round is reported.
                if ((result == 0) || (result == -1)) {
                    currentPercentage = 100;
                    checkCount = maximumCheckCount + 1;
                } else {
                    // A valid percentage from the printer is shown as is. In this branch the
                    // budget is not extended, so the loop stops after the last check.
                    if ((updatingPercentage >= 0) && (updatingPercentage <= 100)) {
                        currentPercentage = updatingPercentage;
                    } else {
                        // On the last check of a job still in progress, one more round is granted
                        // while elapsed time is under three times the timeout. Beyond that the
                        // result becomes -2. With no positive timeout, no extension is possible.
                        if ((result == 1) && (checkCount == maximumCheckCount)) {
                            if (timer.ElapsedMilliseconds < timeout * 3) {
                                checkCount = maximumCheckCount - 1;
                            } else {
                                result = -2;
                            }
                        }
                        // Without a printer percentage, progress is estimated from checks used:
                        // check 30 of 120 shows 25%. During an extension checkCount stays at 119
                        // of 120, so the display holds at 99%.
                        currentPercentage = (int)Math.Round((double)(100f * checkCount / maximumCheckCount), 0);
                    }
                }
                #endregion
                if (monitor != null) {
                    monitor.SetJobProgress(currentPercentage, null, result, jobId);
                    // Canceling stops polling after the current round; the last status code is
                    // returned as is.
                    if (monitor.IsCanceled()) {
                        break;
                    }
                }
            }

            timer.Stop();
            return result;
        }

        /// <summary>
        /// Uses the same result-to-code mapping as TcpCmd_StartFPGAUpdate.
        /// </summary>
        public int TcpCmd_StartSoftwareUpdate(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StartSoftwareUpdate);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return 0;
            } else if (resultType == TcpFtpCommandResultEnum.Failure1) {
                return -1;
            } else if (resultType == TcpFtpCommandResultEnum.Failure) {
                return 1;
            } else {
                return -1;
            }
        }

        public int TcpCmd_CheckSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType, out int percentage) {
            return this.TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckSoftwareUpdatingStatus, out resultType, out percentage);
        }
        
        public int TcpCmd_WaitSoftwareUpdateFinish(int timeout, int checkInterval, IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType) {
            // Wrap the status check in a delegate.
            CheckUpdatingStatusDelegate function = new CheckUpdatingStatusDelegate(this.TcpCmd_CheckSoftwareUpdatingStatus);
            return this.TcpCmd_WaitUpdateFinish(function, timeout, checkInterval, monitor, jobId, out resultType);
        }

        /// <summary>
        /// The printhead index is sent as an int object. The result mapping matches the other
        /// update starters.
        /// </summary>
        public int TcpCmd_StartPrintheadSoftwareUpdate(int printheadIndex, out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StartPrintheadSoftwareUpdate, printheadIndex);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                return 0;
            } else if (resultType == TcpFtpCommandResultEnum.Failure1) {
                return -1;
            } else if (resultType == TcpFtpCommandResultEnum.Failure) {
                return 1;
            } else {
                return -1;
            }
        }

        public int TcpCmd_CheckPrintheadSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType, out int percentage) {
            return this.TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckPrintheadSoftwareUpdatingStatus, out resultType, out percentage);
        }
        
        public int TcpCmd_WaitPrintheadSoftwareUpdateFinish(int timeout, int checkInterval, IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType) {
            // Wrap the status check in a delegate.
            CheckUpdatingStatusDelegate function = new CheckUpdatingStatusDelegate(this.TcpCmd_CheckPrintheadSoftwareUpdatingStatus);
            return this.TcpCmd_WaitUpdateFinish(function, timeout, checkInterval, monitor, jobId, out resultType);
        }

        /// <summary>
        /// Unlike the update starters, this one returns a bool. Progress is polled through
        /// TcpCmd_WaitFileCleaningFinish.
        /// </summary>
        public bool TcpCmd_StartFileCleaning(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.StartFileCleaning);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }
        
        public int TcpCmd_CheckFileCleaningStatus(out TcpFtpCommandResultEnum resultType, out int percentage) {
            return this.TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckFileCleaningStatus, out resultType, out percentage);
        }

        public int TcpCmd_WaitFileCleaningFinish(int timeout, int checkInterval, IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType) {
            // Wrap the status check in a delegate.
            CheckUpdatingStatusDelegate function = new CheckUpdatingStatusDelegate(this.TcpCmd_CheckFileCleaningStatus);
            return this.TcpCmd_WaitUpdateFinish(function, timeout, checkInterval, monitor, jobId, out resultType);
        }

        /// <summary>
        /// A transport exception during this command is not rethrown. TcpCmd_SendCommandToPrinter
        /// parses whatever the request holds and returns that result type.
        /// </summary>
        public bool TcpCmd_ResetPrinter(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.ResetPrinter);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Only a Success reply of "ON" yields true; failures, "OFF" and unrecognized text all
        /// yield false.
        /// </summary>
        public bool TcpCmd_GetRemoteMode(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteMode, out result);
            bool remoteModeOn = false;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("ON", StringComparison.OrdinalIgnoreCase)) {
                    remoteModeOn = true;
                } else if (result.Equals("OFF", StringComparison.OrdinalIgnoreCase)) {
                    remoteModeOn = false;
                }
            }
            return remoteModeOn;
        }

        public bool TcpCmd_SetRemoteMode(bool remoteModeOn, out TcpFtpCommandResultEnum resultType) {
            string parameter = (remoteModeOn) ? "ON" : "OFF";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteMode, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The raw first reply field is returned on Success, otherwise null. The server name,
        /// server IP and date format getters below behave the same way.
        /// </summary>
        public string TcpCmd_GetRemoteMulticastIP(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteMulticastIP, out result);
            if (resultType != TcpFtpCommandResultEnum.Success) {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Success also requires the reply to echo the address, ignoring letter case. A null ip
        /// throws on Equals.
        /// </summary>
        public bool TcpCmd_SetRemoteMulticastIP(string ip, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteMulticastIP, ip, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (ip.Equals(result, StringComparison.OrdinalIgnoreCase));
        }

        public string TcpCmd_GetRemoteServerName(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteServerName, out result);
            if (resultType != TcpFtpCommandResultEnum.Success) {
                result = null;
            }
            return result;
        }

        public bool TcpCmd_SetRemoteServerName(string name, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteServerName, name, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (name.Equals(result, StringComparison.OrdinalIgnoreCase));
        }

        public string TcpCmd_GetRemoteServerIP(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteServerIP, out result);
            if (resultType != TcpFtpCommandResultEnum.Success) {
                result = null;
            }
            return result;
        }

        public bool TcpCmd_SetRemoteServerIP(string ip, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteServerIP, ip, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (ip.Equals(result, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns -1 on failure or unparsable text. The TCP port getter below does the same.
        /// </summary>
        public int TcpCmd_GetRemoteMulticastPort(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteMulticastPort, out result);
            int port = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                port = GeneralUtility.StringToInt32(result, -1);
            }
            return port;
        }

        /// <summary>
        /// The echoed reply is parsed as an integer with fallback 0 and must equal the requested
        /// port.
        /// </summary>
        public bool TcpCmd_SetRemoteMulticastPort(int port, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteMulticastPort, port.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (GeneralUtility.StringToInt32(result, 0) == port);
        }

        public int TcpCmd_GetRemoteTcpPort(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteTcpPort, out result);
            int port = -1;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                port = GeneralUtility.StringToInt32(result, -1);
            }
            return port;
        }

        public bool TcpCmd_SetRemoteTcpPort(int port, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteTcpPort, port.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (GeneralUtility.StringToInt32(result, 0) == port);
        }

        public string TcpCmd_GetDateFormat(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetDateFormat, out result);
            if (resultType != TcpFtpCommandResultEnum.Success) {
                result = null;
            }
            return result;
        }

        public bool TcpCmd_SetDateFormat(string format, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetDateFormat, format, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (format.Equals(result, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Success requires the printer to echo the delay back as an integer.
        /// </summary>
        public bool TcpCmd_SetWriteDelay(int delay, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetWriteDelay, delay.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (GeneralUtility.StringToInt32(result, 0) == delay);
        }

        public bool TcpCmd_SetInkCartridgeChange(int headIndex, int status, out TcpFtpCommandResultEnum resultType) {
            string result;
            // Both values are passed as ints in an object array, head index first, then status.
            object[] parameters = new object[] { headIndex, status };
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetInkCartridgeChange, parameters, out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_CognexScan(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CognexScan);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Only a Success reply of "True" yields true; every other case, including failure, yields
        /// false.
        /// </summary>
        public bool TcpCmd_CognexGetEnabled(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CognexGetEnabled, out result);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("True", StringComparison.OrdinalIgnoreCase)) return true;
                if (result.Equals("False", StringComparison.OrdinalIgnoreCase)) return false;
            }
            return false;
        }

        public bool TcpCmd_CognexSetEnabled(bool enabled, out TcpFtpCommandResultEnum resultType) {
            string parameter = (enabled) ? "True" : "False";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CognexSetEnabled, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        public bool TcpCmd_GetSquidConnectPrintEnabled(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetSquidConnectPrintEnabled, out result);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                if (result.Equals("True", StringComparison.OrdinalIgnoreCase)) return true;
                if (result.Equals("False", StringComparison.OrdinalIgnoreCase)) return false;
            }
            return false;
        }

        public bool TcpCmd_SetSquidConnectPrintEnabled(bool enabled, out TcpFtpCommandResultEnum resultType) {
            string parameter = (enabled) ? "True" : "False";
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetSquidConnectPrintEnabled, parameter, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) && (result.Equals(parameter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Sends a single apostrophe as its parameter. Any non-negative integer reply means OK;
        /// unparsable text becomes -1 and gives false.
        /// </summary>
        public bool TcpCmd_GetSquidConnectStatus(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetSquidConnectStatus, "'", out result);
            if (resultType == TcpFtpCommandResultEnum.Success) {
                // Any non-negative return code means OK
                int returnCode = GeneralUtility.StringToInt32(result, -1);
                return returnCode >= 0;
            }
            return false;
        }

        /// <summary>
        /// Like the CIJ parameter getters below, this returns an empty string instead of null on
        /// failure.
        /// </summary>
        public string TcpCmd_GetAlarmData(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetAlarmData, null, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        /// <summary>
        /// The alarm id is sent as the only parameter, and the raw reply comes back, or an empty
        /// string on failure.
        /// </summary>
        public string TcpCmd_ClearAlarmData(string id, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJClearAlarmData, id, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        /// <summary>
        /// Three outcomes: a Success reply is parsed with -100 as the fallback, Failure1 gives
        /// -200, and every other result gives -100.
        /// </summary>
        public int TcpCmd_GetHeadTemperature(int headIndex, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetHeadTemperature, headIndex, out result);
            int returnCode = -100;
            if (resultType == TcpFtpCommandResultEnum.Success) {
                returnCode = GeneralUtility.StringToInt32(result, returnCode);
            } else if (resultType == TcpFtpCommandResultEnum.Failure1) {
                returnCode = -200;
            }
            return returnCode;
        }

        /// <summary>
        /// The reply text is returned whatever the result type, so callers must check resultType.
        /// An empty reply gives an empty string.
        /// </summary>
        public string TcpCmd_GetPrintheadInkType(int headIndex, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrintheadInkType, headIndex, out result);
            return result;
        }

        /// <summary>
        /// Returns -1 on failure or unparsable text.
        /// </summary>
        public int TcpCmd_GetDpiX(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.GetDpiX, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? GeneralUtility.StringToInt32(result, -1) : -1;
        }

        public bool TcpCmd_SetDpiX(int DpiX, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.SetDpiX, DpiX.ToString(), out result);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_CIJGetVersion(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetVersion, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        public string TcpCmd_CIJGetChipInfo(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetChipInfo, out result);
            return (resultType == TcpFtpCommandResultEnum.Success) ? result : null;
        }

        /// <summary>
        /// The reply is parsed whenever it is non-empty, whatever the result type; an empty or
        /// unparsable reply gives -1. The other CIJ integer getters below follow the same rule.
        /// </summary>
        public int TcpCmd_CIJGetRFIDChipMode(out TcpFtpCommandResultEnum resultType) {
            int mode = -1;
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetRFIDChipMode, out info);
            if (!string.IsNullOrEmpty(info)) {
                mode = GeneralUtility.StringToInt32(info, -1);
            }

            return mode;
        }

        /// <summary>
        /// The CIJ get/set parameter pairs pass raw text both ways: setters send the input
        /// verbatim, and both return the reply text, or an empty string on failure.
        /// </summary>
        public string TcpCmd_CIJGetPrintParams(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetPrintParams, null, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        public string TcpCmd_CIJSetPrintParams(string input, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSetPrintParams, input, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        public string TcpCmd_CIJGetSystemParams(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetSystemParams, null, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        public string TcpCmd_CIJSetSystemParams(string input, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSetSystemParams, input, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        public string TcpCmd_CIJGetAlarmParams(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetAlarmParams, null, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        public string TcpCmd_CIJSetAlarmParams(string input, out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSetAlarmParams, input, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        /// <summary>
        /// The code is sent as text. Progress of the started operation is read with
        /// TcpCmd_CIJGetInkOperationStatus or waited on with TcpCmd_CIJWaitInkOperationFinish.
        /// </summary>
        public bool TcpCmd_CIJInkOperation(int code, out TcpFtpCommandResultEnum resultType) {
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkOperation, code.ToString(), out info);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_CIJViscosityAdjust(int viscosity, out TcpFtpCommandResultEnum resultType) {
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJViscosityAdjust, viscosity.ToString(), out info);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_CIJAddSolvent(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSolventSupplement);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_CIJEmtpyTubeStart(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJEmtpyTubeStart);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_CIJEmtpyTubeStop(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJEmtpyTubeStop);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_CIJDeviceDiagnostic(int code, out TcpFtpCommandResultEnum resultType) {
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJDeviceDiagnostic, code.ToString(), out info);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Polled by TcpCmd_CIJWaitInkOperationFinish; -1 means no reply or unparsable text.
        /// </summary>
        public int TcpCmd_CIJGetInkOperationStatus(out TcpFtpCommandResultEnum resultType) {
            int status = -1;
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkOperationStatus, out info);
            if (!string.IsNullOrEmpty(info)) {
                status = GeneralUtility.StringToInt32(info, -1);
            }

            return status;
        }

        public int TcpCmd_CIJGetInkJettingStatus(out TcpFtpCommandResultEnum resultType) {
            int status = -1;
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkJettingStatus, out info);
            if (!string.IsNullOrEmpty(info)) {
                status = GeneralUtility.StringToInt32(info, -1);
            }

            return status;
        }

        /// <summary>
        /// Polls the ink operation status until it leaves startCode or the budget runs out. Returns
        /// 0 when completeCode is seen, -1 for failureCode, 1 if still running at cancellation, and
        /// -2 for any other code or a timeout.
        /// </summary>
        public int TcpCmd_CIJWaitInkOperationFinish(int timeout, int checkInterval, int startCode, int completeCode, int failureCode, IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType) {
            resultType = TcpFtpCommandResultEnum.InProgress;
            int result = -2;

            Stopwatch timer = new Stopwatch();
            timer.Start();

            int checkCount = 0, maximumCheckCount, currentPercentage = 0;
            if (monitor != null) {
                monitor.SetJobProgress(0, null, null, jobId);
            }

            int updateingStatus;
            maximumCheckCount = 120;
            // The budget works as in TcpCmd_WaitUpdateFinish: timeout divided by interval using
            // integer division, or 120 checks when timeout is 0 or less.
            if (timeout > 0) maximumCheckCount = timeout / checkInterval;
            currentPercentage = 0;
            while (checkCount < maximumCheckCount) {
                Thread.Sleep(checkInterval);

                checkCount++;
                // The status comes from a fresh command each round, and resultType reflects the
                // most recent poll.
                updateingStatus = this.TcpCmd_CIJGetInkOperationStatus(out resultType);
                #region ControlCase
                // Comparison order matters: completeCode wins over failureCode, and any code other
                // than these and startCode ends the wait with -2.
                if (updateingStatus == completeCode) {
                    result = 0;
                } else if (updateingStatus == failureCode) {
                    result = -1;
                } else if (updateingStatus != startCode) {
                    result = -2;
                } else {
                    result = 1;

                    // On the last check the budget is extended one round at a time while elapsed
                    // time stays under three times the timeout; after that the result becomes -2.
                    if (checkCount == maximumCheckCount) {
                        if (timer.ElapsedMilliseconds < timeout * 3) {
                            checkCount = maximumCheckCount - 1;
                        } else {
                            result = -2;
                        }
                    }

                    currentPercentage = (int)Math.Round((double)(100f * checkCount / maximumCheckCount), 0);
                }
                #endregion
                // Every final state is shown as 100%, including failure and timeout.
                if (result != 1) currentPercentage = 100;

                if (monitor != null) {
                    monitor.SetJobProgress(currentPercentage, null, result, jobId);
                    if (monitor.IsCanceled()) {
                        break;
                    }
                }
                // The break comes after the final progress report, so the monitor always sees the
                // terminal result.
                if (result != 1) break;
            }

            timer.Stop();
            return result;
        }

        public string TcpCmd_CIJGetStatusData(out TcpFtpCommandResultEnum resultType) {
            string result;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetStatusData, null, out result);
            if (resultType == TcpFtpCommandResultEnum.Success)
                return result;
            else
                return string.Empty;
        }

        /// <summary>
        /// The number is sent as text, and only the result type is checked; the short-term variant
        /// below works the same way.
        /// </summary>
        public bool TcpCmd_CIJCleanForLongTermShutOff(int number, out TcpFtpCommandResultEnum resultType) {
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJCleanForLongTermShutOff, number.ToString(), out info);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_CIJCleanForShortTermShutOff(int number, out TcpFtpCommandResultEnum resultType) {
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJCleanForShortTermShutOff, number.ToString(), out info);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public int TcpCmd_CIJGetPressureState(out TcpFtpCommandResultEnum resultType) {
            int state = -1;
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetPressureState, out info);
            if (!string.IsNullOrEmpty(info)) {
                state = GeneralUtility.StringToInt32(info, -1);
            }

            return state;
        }

        public int TcpCmd_CIJGetPrintheadHeaterState(out TcpFtpCommandResultEnum resultType) {
            int state = -1;
            string info;
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetPrintheadHeaterState, out info);
            if (!string.IsNullOrEmpty(info)) {
                state = GeneralUtility.StringToInt32(info, -1);
            }

            return state;
        }

        public bool TcpCmd_CIJCancelPrintheadHeating(out TcpFtpCommandResultEnum resultType) {
            resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJCancelPrintheadHeating);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Accepts "Open" or "Close" in any letter case and sends the canonical spelling. Null,
        /// empty or other values throw before anything is sent.
        /// </summary>
        public bool TcpCmd_CIJInkValveOnOff(string onOrOff, out TcpFtpCommandResultEnum resultType) {
            resultType = TcpFtpCommandResultEnum.Exception;
            string newOnOrOff;
            if (!string.IsNullOrEmpty(onOrOff) && (onOrOff.Equals("Open", StringComparison.OrdinalIgnoreCase) || onOrOff.Equals("Close", StringComparison.OrdinalIgnoreCase))) {
                if (onOrOff.Equals("Open", StringComparison.OrdinalIgnoreCase))
                    newOnOrOff = "Open";
                else
                    newOnOrOff = "Close";
                resultType = this.TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkValueOnOff, newOnOrOff);
                return (resultType == TcpFtpCommandResultEnum.Success);
            } else {
                // resultType was set to Exception above, but the throw means callers never read
                // it.
                throw new Exception("Invalid parameter - " + onOrOff);
            }
        }

        /// <summary>
        /// The overloads from here on drop the out result type, so callers see only the reduced
        /// return value.
        /// </summary>
        public bool TcpCmd_WriteWorkingFileName (string fileName) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_WriteWorkingFileName (fileName, out resultType);            
        }

        public bool TcpCmd_WriteWorkingFileNameAndBuildMessage (string fileName) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_WriteWorkingFileNameAndBuildMessage (fileName, out resultType);            
        }    

        public bool TcpCmd_WriteInkLevel(int headIndex, int inkLevel) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_WriteInkLevel(headIndex, inkLevel, out resultType);
        }

        public bool TcpCmd_WriteSystemDateTime(DateTime dateTime) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_WriteSystemDateTime(dateTime, out resultType);
        }

        /// <summary>
        /// Turns the int status into a bool by checking that it matches the requested state: 1 for
        /// on, 0 for off.
        /// </summary>
        public bool TcpCmd_WritePrintStatus(bool triggerOn) {
            TcpFtpCommandResultEnum resultType;
            int result = this.TcpCmd_WritePrintStatus(triggerOn, out resultType);
            return (result == ((triggerOn) ? 1 : 0));
        }

        public bool TcpCmd_ClearAutoDataQueue() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ClearAutoDataQueue(out resultType);
        }

        public bool TcpCmd_WriteAutoData(string autoData) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_WriteAutoData(autoData, out resultType);
        }

        public bool TcpCmd_WriteProductionCounter(int productionCounter) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_WriteProductionCounter(productionCounter, out resultType);
        }

        public bool TcpCmd_BuildMessage() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_BuildMessage(out resultType);
        }

        public int TcpCmd_ReadAutoDataStatus() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadAutoDataStatus(out resultType);
        }

        public bool TcpCmd_StartPrinting() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_StartPrinting(out resultType);
        }

        public bool TcpCmd_StopPrinting() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_StopPrinting(out resultType);
        }

        public string TcpCmd_ReadLastMessageBuilt() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadLastMessageBuilt(out resultType);
        }

        public string TcpCmd_ReadInkLevel() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadInkLevel(out resultType);
        }

        public bool TcpCmd_CreatePrintBitmap() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_CreatePrintBitmap(out resultType);
        }

        public DateTime TcpCmd_ReadSystemDateTime() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadSystemDateTime(out resultType);
        }

        public string TcpCmd_ReadVersion() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadVersion(out resultType);
        }

        public bool TcpCmd_SetPrintDirection(string direction) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_SetPrintDirection(direction, out resultType);
        }

        public string TcpCmd_GetPrintDirection() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_GetPrintDirection(out resultType);
        }

        public bool TcpCmd_ReloadConfig() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReloadConfig(out resultType);
        }

        public string TcpCmd_GetSystemInformation() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_GetSystemInformation(out resultType);
        }

        public string TcpCmd_ReadInkSystemConfigVersion() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_GetInkSystemConfigVersion(out resultType);
        }

        public string TcpCmd_ReadPrintheadVersion() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadPrintheadVersion(out resultType);
        }

        public int TcpCmd_StartFPGAUpdate() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_StartFPGAUpdate(out resultType);
        }

        /// <summary>
        /// Overloads that discard the percentage. The delegate creation in the Wait methods still
        /// binds to the two-out-parameter versions, because only those match the delegate
        /// signature.
        /// </summary>
        public int TcpCmd_CheckFPGAUpdatingStatus(out TcpFtpCommandResultEnum resultType) {
            int percentage;
            return this.TcpCmd_CheckFPGAUpdatingStatus(out resultType, out percentage);
        }

        public int TcpCmd_StartSoftwareUpdate() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_StartSoftwareUpdate(out resultType);
        }

        public int TcpCmd_CheckSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType) {
            int percentage;
            return this.TcpCmd_CheckSoftwareUpdatingStatus(out resultType, out percentage);
        }

        public int TcpCmd_StartPrintheadSoftwareUpdate(int printheadIndex) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_StartPrintheadSoftwareUpdate(printheadIndex, out resultType);
        }

        public int TcpCmd_CheckPrintheadSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType) {
            int percentage;
            return this.TcpCmd_CheckPrintheadSoftwareUpdatingStatus(out resultType, out percentage);
        }

        public bool TcpCmd_StartFileCleaning() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_StartFileCleaning(out resultType);
        }

        public int TcpCmd_CheckFileCleaningStatus(out TcpFtpCommandResultEnum resultType) {
            int percentage;
            return this.TcpCmd_CheckFileCleaningStatus(out resultType, out percentage);
        }

        public int TcpCmd_ReadPrintStatus() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadPrintStatus(out resultType);
        }

        public int TcpCmd_ReadProductionCounter() {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadProductionCounter(out resultType);
        }

        public int TcpCmd_ReadPurgeCount(int head) {
            TcpFtpCommandResultEnum resultType;
            return this.TcpCmd_ReadPurgeCount(head, out resultType);
        }
        /// <summary>
        /// The private overloads differ only in how parameters and results are shaped; all of them
        /// end in TcpCmd_SendCommandToPrinter.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, object parametersObject = null) {
            string result;
            return this.TcpCmd_SendTcpCommand(command, parametersObject, out result);
        }

        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, out string result) {
            return this.TcpCmd_SendTcpCommand(command, null, out result);
        }

        /// <summary>
        /// Callers pass null, strings, ints, string arrays or object arrays;
        /// ThisUtils.ObjectToStrings turns that object into the string array the protocol receives.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, object parametersObject, out string result) {
            string[] parameters = ThisUtils.ObjectToStrings(parametersObject);
            string[] results;
            TcpFtpCommandResultEnum resultType = this.TcpCmd_SendCommandToPrinter(command, parameters, out results);
            // Only the first reply field is kept. With no fields, result becomes an empty string
            // rather than null, so callers can call Equals on it after a Success.
            if ((results != null) && (results.Length > 0)) result = results[0]; else result = string.Empty;
            return resultType;
        }

        /// <summary>
        /// Returns every reply field. Callers that index results directly rely on the protocol
        /// supplying enough fields.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, object parametersObject, out string[] results) {
            results = null;
            string[] parameters = ThisUtils.ObjectToStrings(parametersObject);
            TcpFtpCommandResultEnum resultType = this.TcpCmd_SendCommandToPrinter(command, parameters, out results);
            return resultType;
        }

        /// <summary>
        /// Runs one command: map it through the protocol, check support, build input, notify, send
        /// with a per-command timeout, parse, notify again, then rethrow any stored exception. It
        /// returns the parsed result type.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendCommandToPrinter(TcpCommandEnum originalCommand, string[] parameters, out string[] results) {
            results = null;
            TcpRequest request = new TcpRequest(originalCommand, parameters, null, null, null, TcpFtpCommandResultEnum.Unknown);
            string uiMessage = null;
            Exception exception = null;
            // The protocol may map a public command to a different internal one. Support checks,
            // input building and parsing use the internal command, while timeouts and user
            // messages use the original.
            TcpCommandEnum internalCommand = this._protocol.MapToInternalCommand(originalCommand);

            try {
                if (this._protocol.IsCommandSupported(internalCommand)) {
                    // The timeout is chosen per original command by CommunicationTimeout.
                    int timeout = CommunicationTimeout.GetTcpCommandTimeout(originalCommand);
                    request.Input = this._protocol.GenerateInputCommand(internalCommand, parameters);

                    // TickCount stores endTicks minus a start read from DateTime.UtcNow.Ticks,
                    // whose unit is 100 nanoseconds.
                    long startTicks = DateTime.UtcNow.Ticks;
                    long endTicks;
                    uiMessage = this._protocol.GenerateInputCommandUIMessage(originalCommand, parameters);
                    this.NotifyTcpRequesting(request, uiMessage);

                    this._tcpClient.SendTcpCommand(request.Input, timeout, out request.Output, out endTicks);
                    request.TickCount = endTicks - startTicks;

                    // The protocol fills ResultType and Results from the request, which holds the
                    // raw output bytes by this point.
                    this._protocol.ParseCommandOutput(internalCommand, request, out request.ResultType, out request.Results);
                    results = request.Results; // Update the results that is returned.
                    uiMessage = this._protocol.GenerateCommandOutputUIMessage(originalCommand, request.ResultType, results);
                    if (string.IsNullOrEmpty(uiMessage)) {
                        // When the protocol supplies no message, the raw reply is decoded as
                        // UTF-8. TrimEnd with an empty array trims trailing white-space
                        // characters.
                        uiMessage = Encoding.UTF8.GetString(request.Output).TrimEnd(new char[] { });
                    }
                } else {
                    // Command is marked as not supported.

                    request.ResultType = TcpFtpCommandResultEnum.NotSupported;
                    uiMessage = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED", originalCommand.ToString());
                    // Unsupported commands are reported as NotSupported, then surface to the
                    // caller as a NotSupportedException rather than as a return value. No
                    // requesting event is raised for them.
                    exception = new NotSupportedException(uiMessage);
                }
            } catch (Exception e) {
                // Failures during ResetPrinter are not rethrown; the request is parsed as if a
                // reply had arrived.
                if (internalCommand == TcpCommandEnum.ResetPrinter) {
                    this._protocol.ParseCommandOutput(internalCommand, request, out request.ResultType, out request.Results);
                    results = request.Results; // Update the results that is returned.
                    uiMessage = this._protocol.GenerateCommandOutputUIMessage(originalCommand, request.ResultType, results);
                } else {
                    // For any other command the message names the failing command, the result type
                    // becomes Exception, and the exception is rethrown after the completed event.
                    uiMessage = e.Message + " [Cmd: " + originalCommand.ToString() + "]";
                    request.ResultType = TcpFtpCommandResultEnum.Exception;
                    exception = e;
                }
            }

            // Always raised, even on failure, so subscribers see every request's outcome before a
            // throw reaches the caller.
            this.NotifyTcpRequestCompleted(request, uiMessage);
            if (exception != null)
                throw exception;
            return request.ResultType;
        }

        /// <summary>
        /// Handler exceptions are caught and dropped, so a failing subscriber cannot stop a
        /// connection attempt or command. The other Notify methods and the print-ack relay follow
        /// the same rule.
        /// </summary>
        protected void NotifyTcpConnecting(TcpRequest request, string uiMessage) {
            if (this._tcpConnectingEvent != null) {
                try {
                    this._tcpConnectingEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                } catch {
                }
            }
        }

        protected void NotifyTcpConnectCompleted(TcpRequest request, string uiMessage) {
            if (this._tcpConnectCompletedEvent != null) {
                try {
                    this._tcpConnectCompletedEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                } catch {
                }
            }
        }

        protected void NotifyTcpRequesting(TcpRequest request, string uiMessage) {
            if (this._tcpRequestingEvent != null) {
                try {
                    this._tcpRequestingEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                } catch {
                }
            }
        }

        protected void NotifyTcpRequestCompleted(TcpRequest request, string uiMessage) {
            if (this._tcpRequestCompletedEvent != null) {
                try {
                    this._tcpRequestCompletedEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                } catch {
                }
            }
        }

        /// <summary>
        /// Forwards the wrapper's acknowledgement unchanged, except that this connection becomes
        /// the sender. It is subscribed in InitializeTcpClient.
        /// </summary>
        private void _tcpClient_PrintCompleteAckEventHandler(object sender, TcpConnectionEventArgs e) {
            if (this._tcpPrintCompleteAckEvent != null) {
                try {
                    this._tcpPrintCompleteAckEvent(this, e);
                } catch {
                }
            }
        }

        /// <summary>
        /// Signature shared by the Check*Status methods, so one polling loop in
        /// TcpCmd_WaitUpdateFinish can serve FPGA, software, printhead and file-cleaning jobs.
        /// </summary>
        private delegate int CheckUpdatingStatusDelegate(out TcpFtpCommandResultEnum resultType, out int percentage);
    }
}
