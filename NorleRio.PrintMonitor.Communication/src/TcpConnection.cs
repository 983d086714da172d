/*
 * Manages one TCP session with a printer. A protocol object is picked from the printer's protocol
 * id, a TcpClientWrapper owns the socket, and typed TcpCmd_ calls become protocol-encoded
 * requests. Every command passes through the TcpCmd_SendTcpCommand overloads into
 * TcpCmd_SendCommandToPrinter. That method maps the command, checks support, builds the input,
 * sends it, parses the reply and raises a requesting and a completed event around each exchange.
 * Initialize must run before Connect or any command, because only it creates the properties,
 * protocol and client the other members use. Long jobs such as firmware updates, file cleaning and
 * CIJ ink operations are started by one command and then polled by wait loops that can report
 * progress to an optional monitor.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;


using NorleRio.PrintMonitor.Utility;



namespace NorleRio.PrintMonitor.Communication
{
    #region TcpConnection

    /// <summary>
    /// Holds the per-printer state (address, port, protocol, client and a copy of the properties)
    /// and raises events that let a UI or log follow each exchange. An instance is meant to be
    /// configured once through Initialize and then reused for connecting, commanding and
    /// disconnecting.
    /// </summary>
    public class TcpConnection
    {
        #region Local Variables

        /// <summary>
        /// Chosen by GetProtocolInstance in Initialize or UpdatePrinterVersionAndProtocol. Every
        /// command is mapped, checked for support, encoded and parsed through this object, so it
        /// must be set before any TcpCmd_ call. TcpCmd_GetSystemInformation can change its version
        /// in place.
        /// </summary>
        private ITcpProtocol _protocol;

        /// <summary>
        /// Created once, by the first Initialize, and reused by later calls. IsConnected,
        /// Disconnect and InitializeTcpClient dereference it without a null check, so they depend
        /// on Initialize having run first.
        /// </summary>
        private TcpClientWrapper _tcpClient;

        /// <summary>
        /// A private copy of the caller's list. Its Version and FirmwareVersion entries feed
        /// protocol selection in Initialize, and UpdatePrinterVersionAndProtocol overwrites them.
        /// </summary>
        private PropertyList _properties;

        private String _printerType;

        private string _ipAddress;

        /// <summary>
        /// Never left at 0 by InitializeTcpClient, which substitutes
        /// TcpClientWrapper.DEFAULT_TCP_PORT. Connect passes this stored value, not the raw
        /// argument, to the client.
        /// </summary>
        private int _port;

        /// <summary>
        /// Shared signature of the Check...Status methods, so that one wait loop in
        /// TcpCmd_WaitUpdateFinish can poll FPGA, software, printhead software or file cleaning.
        /// The int return is 0 done, -1 failed, 1 in progress, -2 anything else, with the printer's
        /// percentage in the second out value.
        /// </summary>
        private delegate int CheckUpdatingStatusDelegate(out TcpFtpCommandResultEnum resultType, out int percentage);

        #endregion // Local Variables


        #region Events

        /// <summary>
        /// Called before connecting.
        /// </summary>
        public event TcpConnectionEventHandler TcpConnectingEvent;

        /// <summary>
        /// Called after connecting.
        /// </summary>
        public event TcpConnectionEventHandler TcpConnectCompletedEvent;

        /// <summary>
        /// Called before each tcp command is issued.
        /// </summary>
        public event TcpConnectionEventHandler TcpRequestingEvent;

        /// <summary>
        /// Called after each tcp command is issued.
        /// </summary>
        public event TcpConnectionEventHandler TcpRequestCompletedEvent;

        /// <summary>
        /// Called after a print complete ack is received.
        /// </summary>
        public event TcpConnectionEventHandler TcpPrintCompleteAckEvent;

        #endregion // Events


        #region Constructor / Initialization

        /// <summary>
        /// Leaves every field unset. Initialize has to be called before connecting or sending
        /// commands, because the protocol, client and properties only exist after it.
        /// </summary>
        public TcpConnection()
        {
        }

        public string IpAddress
        {
            get { return this._ipAddress; }
            set { this._ipAddress = value; }
        }

        /// <summary>
        /// Read-only from outside. It changes only through InitializeTcpClient, which also turns 0
        /// into the default port.
        /// </summary>
        public int Port
        {
            get { return this._port; }
        }

        /// <summary>
        /// DateTime.MinValue means no client has been created yet.
        /// </summary>
        public DateTime LastActivityTime
        {
            get
            {
                if (this._tcpClient != null)
                    return this._tcpClient.LastActivityTime;
                else
                    return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The protocol's file name is a format string. The head index fills its {0} placeholder,
        /// so a name containing other braces makes string.Format throw.
        /// </summary>
        public String GetPreviewImageFileName(int head)
        {
            // With no protocol the format string stays empty, so the method returns an empty
            // string whatever head is passed.
            string fileName = string.Empty;

            if (this._protocol != null)
            {
                fileName = this._protocol.GetPreviewImageFileName();
            }

            // For example, a protocol file name of "preview{0}.bmp" with head 2 gives
            // "preview2.bmp".
            return string.Format(fileName, head);
        }

        public ITcpProtocol Protocol
        {
            get { return this._protocol; }
        }

        public void InitializeTcpClient(String ipAddress, int port)
        {
            // Set IP address.
            //
            if (ipAddress != null && !ipAddress.Equals("0.0.0.0"))
                this._ipAddress = ipAddress;
            else
                this._ipAddress = String.Empty;

            // Set port.
            //
            this._port = port;

            if (this._port == 0)
            {
                this._port = TcpClientWrapper.DEFAULT_TCP_PORT;
            }

            // The client receives the arguments as passed here, while the fields hold the
            // normalised values. Connect initialises the client again from the fields before every
            // dial, so the fields are what the socket uses when connecting.
            this._tcpClient.Initialize(ipAddress, port);

            // Removing the handler before adding it keeps exactly one subscription when this is
            // called again for the same client, so print-complete acks are not raised twice.
            this._tcpClient.PrintCompleteAckEventHandler -= new TcpConnectionEventHandler(_tcpClient_PrintCompleteAckEventHandler);
            this._tcpClient.PrintCompleteAckEventHandler += new TcpConnectionEventHandler(_tcpClient_PrintCompleteAckEventHandler);
        }

        /// <summary>
        /// The properties are copied, so later changes to the caller's list do not affect this
        /// connection. The protocol is chosen before the client exists, so an unsupported protocol
        /// throws before any client is created.
        /// </summary>
        public void Initialize(String printerType, String productId, String ipAddress, int port, PropertyList properties)
        {
            this._printerType = printerType;

            this._properties = new PropertyList();
            // Copy must follow the new PropertyList, because _properties is replaced on every
            // Initialize and earlier values are not carried over.
            this._properties.Copy(properties);

            // Versions absent from the properties become empty strings. They are passed to the
            // protocol's SetVersion unchanged.
            string softwareVersion = this._properties.GetProperty("Version", string.Empty);
            string firmwareVersion = this._properties.GetProperty("FirmwareVersion", string.Empty);

            // An unknown productId throws here. The printer type has already been stored, but the
            // client, address and port keep whatever an earlier call set.
            this._protocol = GetProtocolInstance(printerType, productId, softwareVersion, firmwareVersion);

            // An existing client is reused across re-initialisation, which keeps its
            // print-complete-ack subscription.
            if (this._tcpClient == null)
            {
                this._tcpClient = new TcpClientWrapper();
            }

            // Runs after the client exists, so on first use the print-complete-ack handler is
            // wired to the new client.
            InitializeTcpClient(ipAddress, port);
        }

        /// <summary>
        /// Requires a prior Initialize, because _properties is only created there.
        /// </summary>
        public void UpdatePrinterVersionAndProtocol(String printerType, String productId, String softwareVersion, String firmwareVersion)
        {
            // The properties are updated before the protocol is rebuilt. If the new productId is
            // unsupported, the properties hold the new versions while _protocol keeps the previous
            // instance.
            this._properties.SetProperty("Version", softwareVersion);
            this._properties.SetProperty("FirmwareVersion", firmwareVersion);

            // Replaces the protocol object rather than calling SetVersion on the old one, so a
            // change of product id also changes the command set.
            this._protocol = GetProtocolInstance(printerType, productId, softwareVersion, firmwareVersion);
        }

        /// <summary>
        /// Names are compared case-insensitively. The CIJ entry matches by suffix, so any protocol
        /// id ending in its name selects it, and it is tested before the CoPilot Turbo name.
        /// Unknown ids throw.
        /// </summary>
        private ITcpProtocol GetProtocolInstance(String printerType, String protocolId, String softwareVersion, String firmwareVersion)
        {
            ITcpProtocol protocol = null;

            // A null protocolId throws NullReferenceException on this first comparison, not the
            // unsupported-protocol exception below.
            if (protocolId.Equals(TcpProtocolJetline.ProtocolName, StringComparison.OrdinalIgnoreCase))
                protocol = new TcpProtocolJetline();
            else if (protocolId.Equals(TcpProtocolCoPilot.ProtocolName, StringComparison.OrdinalIgnoreCase))
                protocol = new TcpProtocolCoPilot();
            else if (protocolId.Equals(TcpProtocolCoPilotDOD.ProtocolName, StringComparison.OrdinalIgnoreCase))
                protocol = new TcpProtocolCoPilotDOD();
            else if (protocolId.Equals(TcpProtocolSoloPilot.ProtocolName, StringComparison.OrdinalIgnoreCase))
                protocol = new TcpProtocolSoloPilot();
            else if (protocolId.EndsWith(TcpProtocolCIJ.ProtocolName, StringComparison.OrdinalIgnoreCase))
                protocol = new TcpProtocolCIJ();
            else if (protocolId.Equals(TcpProtocolCoPilotTurbo.ProtocolName, StringComparison.OrdinalIgnoreCase))
                protocol = new TcpProtocolCoPilotTurbo();
            else
                throw new Exception(string.Format("Unsupported printer protocol {0} for printer type {1}.",
                    protocolId, printerType));

            // A new instance always gets these versions before it is returned.
            // TcpCmd_GetSystemInformation may overwrite them later from the printer's reply.
            protocol.SetVersion(softwareVersion, firmwareVersion);

            return protocol;
        }

        /// <summary>
        /// Connects and parses the welcome message. Returns true if the socket connected and a
        /// welcome was read, even when the printer reports a firmware error code. That code is
        /// passed to listeners in request.Results[0] along with the firmware version.
        /// </summary>
        public bool Connect(bool throwException = false)
        {
            string uiMessage;
            String connectResult = string.Empty;
            int firmwareError = 0;
            string firmwareVersion = string.Empty;
            string errorMsg = string.Empty;

            Exception connectException = null;

            // The connect request has no parameters. It lets connect listeners receive the same
            // argument type as command listeners, with the welcome text and parsed values filled
            // in below.
            TcpRequest request = new TcpRequest(
                                        TcpCommandEnum.Connect,
                                        null, null,
                                        null, null,
                                        TcpFtpCommandResultEnum.Unknown);

            try
            {
                // The connecting message is built before the address check, so listeners get a
                // connecting notification even when the address is empty.
                uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT", _ipAddress, _port);
                NotifyTcpConnecting(request, uiMessage);

                // The address check is inside the try so that a missing address is reported to
                // listeners through the completed event, like any other connect failure.
                if (string.IsNullOrEmpty(_ipAddress))
                {
                    throw new Exception(ThisUtils.GetResourceString("TCPCMD_CONNECT_INVALIDIPADDRESS"));
                }

                // The client is initialised again from the stored fields on every Connect, so an
                // address changed through IpAddress or a normalised port takes effect here.
                _tcpClient.Initialize(_ipAddress, _port);
                // connectResult receives the welcome text read after the socket opens.
                // CommunicationTimeout.ConnectTimeout is the timeout argument for this attempt.
                _tcpClient.Connect(out connectResult, CommunicationTimeout.ConnectTimeout);

                // This parse pulls the firmware error code and version out of the welcome text. A
                // nonzero code does not fail the connect, it only changes the message and
                // Results[0].
                TcpProtocolBase.ParseConnectWelcomeMessage(connectResult, out firmwareError, out firmwareVersion);
                
                // The message-text parse only runs when no firmware error is reported. Otherwise
                // errorMsg stays empty and the error code is shown instead.
                if (firmwareError == 0)
                {
                    TcpProtocolBase.ParseConnectWelcomeMessage(connectResult, out errorMsg);
                }

                // The raw welcome text is kept as UTF-8 bytes in request.Output, the same field
                // commands use for raw replies.
                request.Output = System.Text.Encoding.UTF8.GetBytes(connectResult);
                // For example, a welcome with error 0 and firmware "1.2" gives Results {"0",
                // "1.2"}. Listeners read the code back as text.
                request.Results = new string[] { firmwareError.ToString(), firmwareVersion };

                string ipAddress = _ipAddress;

                // RET0 shows the parsed welcome text. RET10 shows the numeric firmware error
                // instead, because errorMsg stays empty in that case.
                if (firmwareError == 0)
                {
                   uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT_RET0", ipAddress, errorMsg);
                }
                else
                {
                    uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT_RET10", ipAddress, firmwareError);
                }

                request.ResultType = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                // Every failure lands here: an empty address, a socket error, a timeout or a parse
                // error. The request is marked Exception, and the message carries the exception
                // text.
                connectException = ex;
                uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT_RET100", _ipAddress, ex.Message);
                request.ResultType = TcpFtpCommandResultEnum.Exception;
            }

            NotifyTcpConnectCompleted(request, uiMessage);

            // Listeners are always notified first. The exception only reaches the caller when
            // throwException is set; otherwise the failure shows only as a false return.
            if (throwException && connectException != null)
                throw connectException;

            // A welcome with a firmware error still returns true, so callers must read the
            // completed event's Results to detect that case.
            return (request.ResultType == TcpFtpCommandResultEnum.Success);
        }

        #endregion // Constructor / Initialization

        #region Disconnect

        /// <summary>
        /// sendBlankPacketTest is passed straight to the client. Disconnect uses false for its
        /// quick check, and it needs the client created by Initialize.
        /// </summary>
        public bool IsConnected(bool sendBlankPacketTest)
        {
            return _tcpClient.IsConnected(sendBlankPacketTest);
        }

        /// <summary>
        /// Does nothing, and sends no notifications, when the client already reports not connected.
        /// </summary>
        public void Disconnect(bool throwException = false)
        {
            String uiMessage;

            // Uses the quick check without the blank-packet test, so a client that still believes
            // it is connected goes through the full disconnect path.
            if (!this._tcpClient.IsConnected(false))
                return;

            // Disconnect is reported through the generic requesting and completed events rather
            // than the connect events, so listeners see it as an ordinary command exchange.
            TcpRequest request = new TcpRequest(
                                        TcpCommandEnum.Disconnect,
                                        null, null,
                                        null, null,
                                        TcpFtpCommandResultEnum.Unknown);

            Exception disconnectException = null;

            try
            {
                uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT");
                NotifyTcpRequesting(request, uiMessage);

                // Disconnecting.
                _tcpClient.Disconnect();

                // Pause for a bit to allow the socket to close completely.
                //
                System.Threading.Thread.Sleep(200);

                uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT_RET0");
                request.ResultType = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception disconEx)
            {
                disconnectException = disconEx;
                uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT_RET100", disconEx.Message);
                request.ResultType = TcpFtpCommandResultEnum.Exception;
            }

            // Sent on both success and failure paths, pairing with the requesting notification
            // raised inside the try.
            NotifyTcpRequestCompleted(request, uiMessage);

            // Listeners always hear the outcome first. The caller sees the exception only when
            // throwException is set; otherwise Disconnect gives no sign of failure.
            if (throwException && disconnectException != null)
                throw disconnectException;
        }

        #endregion // Disconnect

        #region TCP Commands

        #region Print Complete Ack

        /// <summary>
        /// Acks that the client receives are forwarded by the handler wired in InitializeTcpClient
        /// and reach subscribers as TcpPrintCompleteAckEvent.
        /// </summary>
        public bool TcpCmd_EnablePrintCompleteAck(out TcpFtpCommandResultEnum resultType)
        {
            // Uses the overload without parameters. Any reply text is dropped and only the result
            // type is kept.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.EnablePrintCompleteAck);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_DisablePrintCompleteAck(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.DisablePrintCompleteAck);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        #endregion // Print Complete Ack

        /// <summary>
        /// No parameters are sent, and success depends only on a Success result type. Any reply
        /// text is discarded.
        /// </summary>
        public bool TcpCmd_BuildMessage(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.BuildMessage);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Returns -1 when the command fails or the reply is not an integer.
        /// </summary>
        public int TcpCmd_ReadBuildTime(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadBuildTime, out output);

            int buildTime = -1;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                // For example, a reply "1500" gives 1500, while "abc" gives -1, the same value as
                // a failed command.
                buildTime = GeneralUtility.StringToInt32(output, -1);
            }

            return buildTime;
        }

        /// <summary>
        /// Returns 1 on Success, 0 on Failure, and -1 for any other result.
        /// </summary>
        public int TcpCmd_ReadAutoDataStatus(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadAutoDataStatus);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return 1;
            else if (resultType == TcpFtpCommandResultEnum.Failure)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// The printer acknowledges a queue clear with Success1 rather than Success, so plain
        /// Success counts as a failure here.
        /// </summary>
        public bool TcpCmd_ClearAutoDataQueue(out TcpFtpCommandResultEnum resultType)
        {
            // The clear request goes out through the WriteAutoData command, with the marker as its
            // only content.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteAutoData, "_CLEAR_ADQ_");
            return (resultType == TcpFtpCommandResultEnum.Success1);
        }

        /// <summary>
        /// promptFlag is sent as a single parameter without checks. Only a plain Success counts.
        /// </summary>
        public bool TcpCmd_PromptUser(string promptFlag, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.PromptUser, promptFlag);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// A null autoData throws at the marker check, before anything is sent.
        /// </summary>
        public bool TcpCmd_WriteAutoData(String autoData, out TcpFtpCommandResultEnum resultType)
        {
            // Any auto data containing the clear marker is treated as a clear request, and the
            // rest of the text is not sent.
            if (autoData.IndexOf("_CLEAR_ADQ_") >= 0)
                return TcpCmd_ClearAutoDataQueue(out resultType);

            // Ordinary auto data succeeds only on Success. A Success1 reply here counts as
            // failure, the reverse of the clear path.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteAutoData, autoData);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_WriteWorkingFileName(String fileName, out TcpFtpCommandResultEnum resultType)
        {
            // Only selects the working file. TcpCmd_WriteWorkingFileNameAndBuildMessage does the
            // same and builds the message in one command.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteWorkingFileName, fileName);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public bool TcpCmd_WriteWorkingFileNameAndBuildMessage(String fileName, out TcpFtpCommandResultEnum resultType)
        {
            // One round trip instead of two, so there is no point between the file change and the
            // build at which another command could be sent.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteWorkingFileNameAndBuildMessage, fileName);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_ReadLastMessageBuilt(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadLastMessageBuilt, out output);
            // Null means failure. On Success an absent reply becomes an empty string, because the
            // single-result overload substitutes String.Empty.
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        public bool TcpCmd_WriteInkLevel(int headIndex, int inkLevel, out TcpFtpCommandResultEnum resultType)
        {
            // Parameters go head first. For example, head 1 with level 80 gives {"1", "80"}.
            String[] parameters = new string[] { headIndex.ToString(), inkLevel.ToString() };
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteInkLevel, parameters);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public string TcpCmd_ReadInkLevel(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadInkLevel, out output);
            // The reply text is returned unparsed. Null means the command did not succeed.
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        public bool TcpCmd_CreatePrintBitmap(out TcpFtpCommandResultEnum resultType)
        {
            // No parameters and no reply parsing. Only the result type decides success.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CreatePrintBitmap);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// The printer takes the time as MM/dd/yyyy HH:mm:ss with en-US digits and a 24-hour clock,
        /// whatever the PC culture. For example, 5 Mar 2021 14:07:09 becomes "03/05/2021 14:07:09".
        /// </summary>
        public bool TcpCmd_WriteSystemDateTime(DateTime dateTime, out TcpFtpCommandResultEnum resultType)
        {
            // The slash and colon separators are added as literal text. Inside a format string,
            // '/' and ':' would be replaced by the format info's own separators.
            StringBuilder dateTimeString = new StringBuilder();

            dateTimeString.Append(dateTime.ToString("MM", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + "/");
            dateTimeString.Append(dateTime.ToString("dd", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + "/");
            dateTimeString.Append(dateTime.ToString("yyyy", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + " ");
            dateTimeString.Append(dateTime.ToString("HH", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + ":");
            dateTimeString.Append(dateTime.ToString("mm", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat) + ":");
            dateTimeString.Append(dateTime.ToString("ss", GeneralUtility.EnglishUSCultureInfo.DateTimeFormat));

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteSystemDateTime, dateTimeString.ToString());
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public DateTime TcpCmd_ReadSystemDateTime(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            // Reads the same MM/dd/yyyy HH:mm:ss text that TcpCmd_WriteSystemDateTime sends.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadSystemDateTime, out output);

            // Fixed offsets follow the MM/dd/yyyy HH:mm layout, which needs at least 16
            // characters. Seconds are read from offset 17 when present, otherwise 0.
            // DateTime.MinValue means failure or a short reply.
            if (resultType == TcpFtpCommandResultEnum.Success && output.Length >= 16)
            {
                // For example, "03/05/2021 14:07:09" gives month 3, day 5, year 2021, hour 14 and
                // minute 7, with seconds read from "09".
                int month = Convert.ToInt32(output.Substring(0, 2), GeneralUtility.EnglishUSNumberFormat);
                int day = Convert.ToInt32(output.Substring(3, 2), GeneralUtility.EnglishUSNumberFormat);
                int year = Convert.ToInt32(output.Substring(6, 4), GeneralUtility.EnglishUSNumberFormat);
                int hour = Convert.ToInt32(output.Substring(11, 2), GeneralUtility.EnglishUSNumberFormat);
                int minute = Convert.ToInt32(output.Substring(14, 2), GeneralUtility.EnglishUSNumberFormat);
                int second;

                if (output.Length >= 17)
                    second = Convert.ToInt32(output.Substring(17), GeneralUtility.EnglishUSNumberFormat);
                else
                    second = 0;

                // Fields out of range make the DateTime constructor throw, and non-digit text
                // makes Convert.ToInt32 throw. Neither is caught here.
                DateTime readDateTime = new DateTime(year, month, day, hour, minute, second, GeneralUtility.EnglishUSCultureInfo.Calendar);
                return readDateTime;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Both values must end in " MB". For example, "512 MB" gives 512. A negative or
        /// unparseable value makes the method return false.
        /// </summary>
        public bool TcpCmd_ReadDiskUsage(out double totalMB, out double usedMB, out TcpFtpCommandResultEnum resultType)
        {
            // Zeroed first so that both out values are assigned on every return path.
            totalMB = 0;
            usedMB = 0;

            String[] output;

            // Uses the array overload because the reply carries two fields, total first and used
            // second.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadDiskUsage, null, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output[0].EndsWith(" MB") && output[1].EndsWith(" MB"))
                {
                    // The last three characters, " MB", are cut off. For example, "1024 MB" leaves
                    // "1024". A parse failure yields -1, which the sign check rejects, so after a
                    // false return the out values may hold -1 rather than 0.
                    totalMB = GeneralUtility.StringToDouble(output[0].Substring(0, output[0].Length - 3), -1);
                    usedMB = GeneralUtility.StringToDouble(output[1].Substring(0, output[1].Length - 3), -1);

                    if (totalMB >= 0 && usedMB >= 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the raw version text. Unlike TcpCmd_GetSystemInformation, it does not change the
        /// protocol's version.
        /// </summary>
        public String TcpCmd_ReadVersion(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadVersion, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// Only reads the text. The protocol keeps the versions it already had.
        /// </summary>
        public String TcpCmd_GetFirmwareVersion(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetFirmwareVersion, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// Null on any result other than Success.
        /// </summary>
        public String TcpCmd_ReadPrintheadVersion(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadPrintheadVersion, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// -1 covers both a failed command and a reply that is not an integer.
        /// </summary>
        public int TcpCmd_GetManualSpeed(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetManualSpeed, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -1) : -1;
        }

        /// <summary>
        /// Unlike the echo-checked setters, success needs only a Success result. The echoed output
        /// is read but not compared.
        /// </summary>
        public bool TcpCmd_SetManualSpeed(int manualSpeed, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetManualSpeed, manualSpeed.ToString(), out output);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Same parsing as TcpCmd_GetManualSpeed. -1 means failure or a non-integer reply.
        /// </summary>
        public int TcpCmd_GetEncoderTimeout(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderTimeout, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -1) : -1;
        }

        /// <summary>
        /// Sent as decimal text. The reply is not compared with the sent value.
        /// </summary>
        public bool TcpCmd_SetEncoderTimeout(int EncoderTimeout, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetEncoderTimeout, EncoderTimeout.ToString(), out output);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// The direction string is sent without checks, and the reply is not compared.
        /// </summary>
        public bool TcpCmd_SetPrintDirection(string direction, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetPrintDirection, direction);
            return resultType == TcpFtpCommandResultEnum.Success;

        }
        /// <summary>
        /// Returns the printer's direction text as received, or null when the command did not
        /// succeed.
        /// </summary>
        public string TcpCmd_GetPrintDirection(out TcpFtpCommandResultEnum resultType)
        {
            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrintDirection, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;
            else
                return null;
        }

        /// <summary>
        /// The reply is split on commas. For example, "10,abc,30" gives {10, -1, 30}. Null means
        /// the command failed.
        /// </summary>
        public int[] TcpCmd_GetPrintDelay(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrintDelay, out output);

            int[] printDelays = null;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                printDelays = GeneralUtility.DelimitedStringToIntArray(output, ",", -1);

            }

            return printDelays;
        }

        /// <summary>
        /// Delays are sent comma-joined, for example {10,20} gives "10,20". Success needs both a
        /// Success result and a printer reply of "0".
        /// </summary>
        public bool TcpCmd_SetPrintDelay(int[] delays, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            StringBuilder printDelayText = new StringBuilder();
            // A null array throws here before sending. An empty array sends an empty string.
            for (int index = 0; index < delays.Length; index++)
            {
                if (printDelayText.Length > 0)
                    printDelayText.Append(",");
                printDelayText.Append(delays[index].ToString());
            }

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetPrintDelay, printDelayText.ToString(), out output);

            // Starts at -1 so that a failed command can never satisfy the final check for 0.
            int result = -1;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                result = GeneralUtility.StringToInt32(output, -1);
            }

            return result == 0;
        }

        /// <summary>
        /// This and similar setters count as successful only when the printer echoes the sent value
        /// back, compared case-insensitively.
        /// </summary>
        public bool TcpCmd_SetEncoderStatus(bool encoderOn, out TcpFtpCommandResultEnum resultType)
        {
            String stringParameter = encoderOn ? "ON" : "OFF";
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetEncoderStatus, stringParameter, out output);
            // output is never null here, because the single-result overload substitutes an empty
            // string for a missing reply.
            return resultType == TcpFtpCommandResultEnum.Success && output.Equals(stringParameter, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns 1 for ON, 0 for OFF, and -1 for a failed command or any other reply.
        /// </summary>
        public int TcpCmd_GetEncoderStatus(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderStatus, out output);

            int status = -1; // Unknown

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                // Matching ignores case, so "on" and "On" both give 1. Any other text keeps -1.
                if (output.Equals("ON", StringComparison.OrdinalIgnoreCase))
                    status = 1;
                else if (output.Equals("OFF", StringComparison.OrdinalIgnoreCase))
                    status = 0;
            }

            return status;
        }

        /// <summary>
        /// The echo is compared with the trigger ignoring case. For example, sending "rising"
        /// accepts a reply of "RISING".
        /// </summary>
        public bool TcpCmd_SetRepeatTrigger(string trigger, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetRepeatTrigger, trigger, out output);
            return resultType == TcpFtpCommandResultEnum.Success && output.Equals(trigger, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the trigger text as received, or null on failure.
        /// </summary>
        public string TcpCmd_GetRepeatTrigger(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetRepeatTrigger, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;
            else
                return null;
        }

        /// <summary>
        /// Sends upper-case TRUE or FALSE. TcpCmd_SetCustomKeyboard sends True or False, and the
        /// case-insensitive echo check accepts either.
        /// </summary>
        public bool TcpCmd_SetInkCountDrops(bool countDrops, out TcpFtpCommandResultEnum resultType)
        {
            String stringParameter = countDrops ? "TRUE" : "FALSE";
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetInkCountDrops, stringParameter, out output);
            return resultType == TcpFtpCommandResultEnum.Success && output.Equals(stringParameter, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns false both for a FALSE reply and when the command fails. Check resultType to
        /// tell these apart.
        /// </summary>
        public bool TcpCmd_GetInkCountDrops(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetInkCountDrops, out output);

            bool countDrops = false;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                // Any reply other than TRUE or FALSE also leaves the result false.
                if (output.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
                    countDrops = true;
                else if (output.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                    countDrops = false;
            }

            return countDrops;
        }

        /// <summary>
        /// Same mapping as TcpCmd_GetInkCountDrops: only TRUE gives true, while failure or any
        /// other reply gives false.
        /// </summary>
        public bool TcpCmd_GetInkCombineBags(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetInkCombineBags, out output);

            bool inkCombineBags = false;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
                    inkCombineBags = true;
                else if (output.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                    inkCombineBags = false;
            }

            return inkCombineBags;
        }

        /// <summary>
        /// Succeeds only when the printer echoes TRUE or FALSE back to match the request.
        /// </summary>
        public bool TcpCmd_SetInkCombineBags(bool inkCombineBags, out TcpFtpCommandResultEnum resultType)
        {
            String stringParameter = inkCombineBags ? "TRUE" : "FALSE";
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetInkCombineBags, stringParameter, out output);
            return resultType == TcpFtpCommandResultEnum.Success && output.Equals(stringParameter, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only TRUE, in any case, gives true. A failed command cannot be told from FALSE without
        /// checking resultType.
        /// </summary>
        public bool TcpCmd_GetCustomKeyboard(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetCustomKeyboard, out output);

            bool CustomKeyboard = false;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
                    CustomKeyboard = true;
                else if (output.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                    CustomKeyboard = false;
            }

            return CustomKeyboard;
        }

        /// <summary>
        /// Sends "True"/"False". The echo check ignores case, so an upper-case reply also counts as
        /// success.
        /// </summary>
        public bool TcpCmd_SetCustomKeyboard(bool CustomKeyboard, out TcpFtpCommandResultEnum resultType)
        {
            String stringParameter = CustomKeyboard ? "True" : "False";
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetCustomKeyboard, stringParameter, out output);
            return resultType == TcpFtpCommandResultEnum.Success && output.Equals(stringParameter, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// No parameters are sent, and the reply text is ignored.
        /// </summary>
        public bool TcpCmd_WriteConfigFile(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteConfigFile, out output);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Convenience form that drops the result type. Unknown covers both a failed command and an
        /// unrecognised reply.
        /// </summary>
        public PrinterOperatorModeEnum TcpCmd_GetOperatorMode()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_GetOperatorMode(out resultType);
        }

        /// <summary>
        /// The reply words differ from the enum names: Persist maps to Persistent, True to On and
        /// False to Off.
        /// </summary>
        public PrinterOperatorModeEnum TcpCmd_GetOperatorMode(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetOperatorMode, out output);

            PrinterOperatorModeEnum operatorMode = PrinterOperatorModeEnum.Unknown;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output.Equals("Persist", StringComparison.OrdinalIgnoreCase))
                    operatorMode = PrinterOperatorModeEnum.Persistent;
                else if (output.Equals("True", StringComparison.OrdinalIgnoreCase))
                    operatorMode = PrinterOperatorModeEnum.On;
                else if (output.Equals("False", StringComparison.OrdinalIgnoreCase))
                    operatorMode = PrinterOperatorModeEnum.Off;
            }

            return operatorMode;
        }

        /// <summary>
        /// Any mode other than On or Persistent, including Unknown, is sent as False. Passing
        /// Unknown therefore turns the mode off.
        /// </summary>
        public bool TcpCmd_SetOperatorMode(PrinterOperatorModeEnum operatorMode, out TcpFtpCommandResultEnum resultType)
        {
            String parameter;

            if (operatorMode == PrinterOperatorModeEnum.On)
                parameter = "True";
            else if (operatorMode == PrinterOperatorModeEnum.Persistent)
                parameter = "Persist";
            else
                parameter = "False";

            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetOperatorMode, parameter, out output);
            // Succeeds only when the printer echoes the same word, ignoring case.
            return resultType == TcpFtpCommandResultEnum.Success && output.Equals(parameter, StringComparison.OrdinalIgnoreCase);

        }

        /// <summary>
        /// -1 means failure or a reply that is not an integer.
        /// </summary>
        public int TcpCmd_GetDotSize(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetDotSize, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -1) : -1;
        }

        /// <summary>
        /// Sent as decimal text. The echo is not checked.
        /// </summary>
        public bool TcpCmd_SetDotSize(int dotSize, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetDotSize, dotSize.ToString(), out output);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// -100 means failure here. -1 is not used as the failure value because a width can
        /// legitimately be negative.
        /// </summary>
        public int TcpCmd_GetCharacterWidth(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetCharacterWidth, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -100) : -100;
        }

        /// <summary>
        /// Negative widths are sent as they are, for example "-2".
        /// </summary>
        public bool TcpCmd_SetCharacterWidth(int charWidth, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetCharacterWidth, charWidth.ToString(), out output);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Head index goes first here, unlike TcpCmd_StartPurge, which sends the nozzle before the
        /// head.
        /// </summary>
        public bool TcpCmd_SetHeadSpacing(int headIndex, int headSpacing, out TcpFtpCommandResultEnum resultType)
        {
            String[] parameters = new string[] { headIndex.ToString(), headSpacing.ToString() };
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetHeadSpacing, parameters);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// -100 means the command failed or the reply was not an integer.
        /// </summary>
        public int TcpCmd_GetHeadSpacing(int headIndex, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            // The head index is passed as an object and turned into string parameters by
            // ThisUtils.ObjectToStrings.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetHeadSpacing, headIndex, out output);

            int result = -100;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                result = GeneralUtility.StringToInt32(output, -100);
            }

            return result;
        }

        /// <summary>
        /// Nozzle index 0 means stop purging rather than purge nozzle 0. The nozzle is sent before
        /// the head in the parameters.
        /// </summary>
        public bool TcpCmd_StartPurge(int headIndex, int nozzleIndex, out TcpFtpCommandResultEnum resultType)
        {
            if (nozzleIndex == 0)
                return TcpCmd_StopPurge(headIndex, out resultType);

            // For example, nozzle 5 on head 1 gives parameters {"5", "1"}.
            string[] parameters = new string[] { nozzleIndex.ToString(), headIndex.ToString() };
            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StartPurge, parameters, out output);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Sends only the head index, so purging stops for that whole head.
        /// </summary>
        public bool TcpCmd_StopPurge(int headIndex, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StopPurge, headIndex.ToString(), out output);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// -1 means failure or a reply that is not an integer.
        /// </summary>
        public int TcpCmd_GetEncoderDivider(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderDivider, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -1) : -1;
        }

        /// <summary>
        /// Success needs only the result type. The echoed value is not compared.
        /// </summary>
        public bool TcpCmd_SetEncoderDivider(int encoderDivider, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetEncoderDivider, encoderDivider.ToString(), out output);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// -1 for failure or an unparseable reply, the same as the other integer getters.
        /// </summary>
        public int TcpCmd_GetEncoderSpeed(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetEncoderSpeed, out output);

            int encoderSpeed = -1;
            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                encoderSpeed = GeneralUtility.StringToInt32(output, -1);
            }

            return encoderSpeed;
        }

        /// <summary>
        /// Maps ON to 1, OFF to 0 and anything else to -1, ignoring case, like
        /// TcpCmd_GetEncoderStatus.
        /// </summary>
        public int TcpCmd_ReadPrintStatus(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadPrintStatus, out output);

            int printStatus = -1;
            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output.Equals("ON", StringComparison.OrdinalIgnoreCase))
                    printStatus = 1;
                else if (output.Equals("OFF", StringComparison.OrdinalIgnoreCase))
                    printStatus = 0;
            }

            return printStatus;
        }

        /// <summary>
        /// Returns 1 or 0 only when the printer echoes the requested state. Any mismatch or failure
        /// gives -1.
        /// </summary>
        public int TcpCmd_WritePrintStatus(bool triggerOn, out TcpFtpCommandResultEnum resultType)
        {
            String parameter = triggerOn ? "ON" : "OFF";
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WritePrintStatus, parameter, out output);

            int printStatus = -1;

            if (resultType != TcpFtpCommandResultEnum.Success ||
                !parameter.Equals(output, StringComparison.OrdinalIgnoreCase))
                return printStatus;

            // At this point output equals the parameter, so this only reports back the state that
            // was asked for.
            if (output.Equals("ON", StringComparison.OrdinalIgnoreCase))
                printStatus = 1;
            else
                printStatus = 0;

            return printStatus;
        }

        /// <summary>
        /// Start and stop succeed only when the printer reports the resulting state, ON or OFF,
        /// back.
        /// </summary>
        public bool TcpCmd_StartPrinting(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StartPrinting, null, out output);
            return (resultType == TcpFtpCommandResultEnum.Success && output.Equals("ON", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Succeeds only when the printer replies OFF, ignoring case.
        /// </summary>
        public bool TcpCmd_StopPrinting(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StopPrinting, null, out output);
            return (resultType == TcpFtpCommandResultEnum.Success && output.Equals("OFF", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The match is exact, so a reply such as " 1" or "01" gives -1.
        /// </summary>
        public int TcpCmd_GetManualRepeatPrint(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetManualRepeatPrint, out output);

            int printStatus = -1;
            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output == "1")
                    printStatus = 1;
                else if (output == "0")
                    printStatus = 0;
            }

            return printStatus;
        }

        /// <summary>
        /// Like TcpCmd_WritePrintStatus, but the manual repeat state is sent and echoed as "1"/"0".
        /// </summary>
        public int TcpCmd_SetManualRepeatPrint(bool triggerOn, out TcpFtpCommandResultEnum resultType)
        {
            String parameter = triggerOn ? "1" : "0";
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetManualRepeatPrint, parameter, out output);

            int printStatus = -1;

            if (resultType != TcpFtpCommandResultEnum.Success ||
                !parameter.Equals(output, StringComparison.OrdinalIgnoreCase))
                return printStatus;

            // Reaching here means the echo matched the parameter, so output is exactly "1" or "0".
            if (output == "1")
                printStatus = 1;
            else
                printStatus = 0;

            return printStatus;

        }

        /// <summary>
        /// Success needs a reply of exactly "1". TcpCmd_StopRepeatPrinting expects "0". Unlike
        /// StartPrinting, the comparison is exact rather than case-insensitive.
        /// </summary>
        public bool TcpCmd_StartRepeatPrinting(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StartRepeatPrinting, null, out output);
            return (resultType == TcpFtpCommandResultEnum.Success && output == ("1"));
        }

        public bool TcpCmd_StopRepeatPrinting(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StopRepeatPrinting, null, out output);
            return (resultType == TcpFtpCommandResultEnum.Success && output == ("0"));
        }

        /// <summary>
        /// The settings come back as raw text. TcpCmd_SetSpitSettings sends a head index plus a
        /// settings string.
        /// </summary>
        public String TcpCmd_GetSpitSettings(int headIndex, out TcpFtpCommandResultEnum resultType)
        {
            String resultParameter = null;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetSpitSettings, headIndex, out resultParameter);
            return resultType == TcpFtpCommandResultEnum.Success ? resultParameter : null;
        }

        public bool TcpCmd_SetSpitSettings(int headIndex, String settings, out TcpFtpCommandResultEnum resultType)
        {
            // Parameters are head first, then the settings text, which is sent without checks.
            String[] parameters = new string[] { headIndex.ToString(), settings };
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetSpitSettings, parameters);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// -1 means failure or a reply that is not an integer.
        /// </summary>
        public int TcpCmd_GetSpitActive(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetSpitActive, out output);

            int result = -1;
            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                result = GeneralUtility.StringToInt32(output, -1);
            }

            return result;
        }

        public bool TcpCmd_WriteProductionCounter(int productionCounter, out TcpFtpCommandResultEnum resultType)
        {
            // The counter is passed as an int object. ThisUtils.ObjectToStrings turns it into the
            // parameter text.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.WriteProductionCounter, productionCounter);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Parsed as decimal, unlike TcpCmd_ReadNonResetProductionCounter, which reads hexadecimal.
        /// </summary>
        public int TcpCmd_ReadProductionCounter(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadProductionCounter, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -1) : -1;
        }

        /// <summary>
        /// The counter is returned as a hexadecimal value read from the reply. Returns -1 when the
        /// command fails or the text cannot be parsed, and any parse error is swallowed.
        /// </summary>
        public long TcpCmd_ReadNonResetProductionCounter(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadNonResetProductionCounter, out output);

            long productCount = -1;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                try
                {
                    // For example, "0x1A" becomes "1A", which parses as 26.
                    if (output.StartsWith("0x") || output.StartsWith("0X"))
                    {
                        output = output.Substring(2);
                    }

                    productCount = System.Convert.ToInt64(output, 16); //base 16
                }
                catch
                {
                }
            }

            return productCount;
        }

        /// <summary>
        /// A failed command gives -1, but an unparseable reply on Success gives 0.
        /// </summary>
        public float TcpCmd_GetPeakEncoderSpeed(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetPeakEncoderSpeed, out output);

            float encoderSpeed = -1;
            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                encoderSpeed = (float)GeneralUtility.StringToDouble(output, 0);
            }

            return encoderSpeed;
        }

        /// <summary>
        /// No parameters. Only the result type decides success.
        /// </summary>
        public bool TcpCmd_ResetPeakEncoderSpeed(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ResetPeakEncoderSpeed);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public String TcpCmd_GetStaticIP(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetStaticIP, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// The setting string is sent without checks, and the reply is not compared.
        /// </summary>
        public bool TcpCmd_SetStaticIP(String ipSetting, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetStaticIP, ipSetting);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        public String TcpCmd_GetNetIFType(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetNetIFType, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// The interface type text is sent as given. Only a Success result counts.
        /// </summary>
        public bool TcpCmd_SetNetIFType(String netIFType, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetNetIFType, netIFType);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        public String TcpCmd_GetWifiSSID(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetWifiSSID, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// Success needs only a Success result. The SSID is not read back.
        /// </summary>
        public bool TcpCmd_SetWifiSSID(String ssid, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetWifiSSID, ssid);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// The password is passed as a plain parameter. Through the request and the input UI
        /// message, it reaches both event notifications.
        /// </summary>
        public bool TcpCmd_SetWifiPassword(String password, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetWifiPassword, password);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        public String TcpCmd_GetLanguage(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetLanguage, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        public bool TcpCmd_SetLanguage(String language, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetLanguage, language);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// The list comes back as one unparsed string.
        /// </summary>
        public String TcpCmd_GetLanguageList(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetLanguageList, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// The head index is sent as text. -1 means failure or a non-integer reply.
        /// </summary>
        public int TcpCmd_ReadPurgeCount(int head, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadPurgeCount, head.ToString(), out output);
            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -1) : -1;
        }

        /// <summary>
        /// Raw reply text, or null on failure.
        /// </summary>
        public String TcpCmd_ReadSerialNumber(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadSerialNumber, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        public String TcpCmd_GetPrinterName(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrinterName, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// Both Success and Success1 are accepted as valid replies here. Unparsable entries become
        /// -1 in the array, and null means failure.
        /// </summary>
        public int[] TcpCmd_GetActiveCounters(int head, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            // The head index is sent as text, and the counters come back as one comma-separated
            // field.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetActiveCounters, head.ToString(), out output);

            int[] counters = null;

            if (resultType == TcpFtpCommandResultEnum.Success ||
                resultType == TcpFtpCommandResultEnum.Success1)
            {
                counters = GeneralUtility.DelimitedStringToIntArray(output, ",", -1);
            }

            return counters;
        }

        public String TcpCmd_GetCounterInfo(int head, int index, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            // Parameters are head then index.
            string[] parameters = new string[] { head.ToString(), index.ToString() };

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetCounterInfo, parameters, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        public bool TcpCmd_SetCounterInfo(int head, int index, String info, out TcpFtpCommandResultEnum resultType)
        {
            // info goes in third place, after head and index.
            String[] parameters = new string[] { head.ToString(), index.ToString(), info };

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetCounterInfo, parameters);
            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public String TcpCmd_GetInkSystemConfigVersion(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetInkSystemConfigVersion, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// Returns the checksum text exactly as the printer sends it, or null on failure.
        /// </summary>
        public String TcpCmd_ReadMD5CheckSum(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadMD5CheckSum, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// The register value is read as hexadecimal. For example, "1F" gives 31. Returns -1 on
        /// failure.
        /// </summary>
        public int TcpCmd_ReadPrintRegister(int index, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadPrintRegister, index, out output);

            int result = -1;
            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                try
                {
                    // A reply that is not hexadecimal throws inside Convert and falls through to
                    // the catch below.
                    result = Convert.ToInt32(output, 16);
                }
                catch
                {
                    result = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// As a side effect, a reply with at least five comma-separated fields updates the
        /// protocol's version from fields 3 and 4. Later commands are then generated for that
        /// version.
        /// </summary>
        public String TcpCmd_GetSystemInformation(out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetSystemInformation, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output != null)
                {
                    // For example, "A,B,C,2.1,3.4" sets printer version "2.1" and firmware "3.4".
                    // Fewer than five fields leave the version unchanged.
                    string[] values = output.Split(new char[] { ',' });

                    if (values.Length >= 5)
                    {
                        string printerVersion = values[3].Trim();
                        string firmwareVersion = values[4].Trim();

                        // Only the protocol's version changes. _properties keeps the values set by
                        // Initialize or UpdatePrinterVersionAndProtocol.
                        this._protocol.SetVersion(printerVersion, firmwareVersion);
                    }
                }
            }

            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// On success the calling thread is blocked for 5 s so the printer can finish reloading
        /// before the next command.
        /// </summary>
        public bool TcpCmd_ReloadConfig(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReloadConfig);

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                // Wait 5 seconds to let reloading config finish.
                System.Threading.Thread.Sleep(5000);
            }

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// The flag is sent as "1" or "0". The reply is not compared.
        /// </summary>
        public bool TcpCmd_SetBacklight(bool enableBacklight, out TcpFtpCommandResultEnum resultType)
        {
            String parameter = enableBacklight ? "1" : "0";
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetBacklight, parameter);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// -1 means failure or a non-integer reply.
        /// </summary>
        public int TcpCmd_ReadSystemStatus(out TcpFtpCommandResultEnum resultType)
        {
            string status;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ReadSystemStatus, out status);

            int statusValue = -1;
            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                statusValue = GeneralUtility.StringToInt32(status, -1);
            }

            return statusValue;
        }

        #region Network Config

        /// <summary>
        /// Returns the configuration text unparsed, or null on failure.
        /// </summary>
        public string TcpCmd_GetNetworkConfig(out TcpFtpCommandResultEnum resultType)
        {
            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetNetworkConfig, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        #endregion // Network Config

        #region FPGA Update

        /// <summary>
        /// Returns 0 on Success, 1 on Failure, and -1 on Failure1 or any other result. Failure maps
        /// to a positive value here, not to -1.
        /// </summary>
        public int TcpCmd_StartFPGAUpdate(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StartFPGAUpdate);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return 0;

            if (resultType == TcpFtpCommandResultEnum.Failure1)
                return -1;

            if (resultType == TcpFtpCommandResultEnum.Failure)
                return 1;

            return -1;
        }

        /// <summary>
        /// Matches CheckUpdatingStatusDelegate, so it can be passed directly to the wait loop.
        /// </summary>
        public int TcpCmd_CheckFPGAUpdatingStatus(out TcpFtpCommandResultEnum resultType, out int percentage)
        {
            return TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckFPGAUpdatingStatus, out resultType, out percentage);
        }

        //
        // Check Update Status
        //
        //  timeout is in milli-seconds and checkInterval is in milli-seconds.
        //
        public int TcpCmd_WaitFPGAUpdateFinish(int timeout, int checkInterval, IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType)
        {
            // This method group conversion picks the overload with two outs. The single-out
            // overload in the ignore-result region does not match the delegate signature.
            CheckUpdatingStatusDelegate checkStatusDelegate = TcpCmd_CheckFPGAUpdatingStatus;

            return TcpCmd_WaitUpdateFinish(checkStatusDelegate, timeout, checkInterval, monitor, jobId, out resultType);
        }

        #endregion // FPGA Update

        #region Software Update

        /// <summary>
        /// Maps a status reply to 0 done, -1 failed, 1 in progress, or -2 for any other result
        /// type. The percentage is parsed from the reply whatever the result type, and stays -1
        /// when the reply is empty or not a number.
        /// </summary>
        public int TcpCmd_CheckUpdateStatus(TcpCommandEnum command, out TcpFtpCommandResultEnum resultType, out int percent)
        {
            percent = -1;

            string strPercent;
            // command selects which status query is sent, so this one method serves the FPGA,
            // software, printhead and file-cleaning checks.
            resultType = TcpCmd_SendTcpCommand(command, out strPercent);

            if (!string.IsNullOrEmpty(strPercent))
            {
                percent = GeneralUtility.StringToInt32(strPercent, -1);
            }

            if (resultType == TcpFtpCommandResultEnum.Success)
                return 0;

            if (resultType == TcpFtpCommandResultEnum.Failure)
                return -1;

            if (resultType == TcpFtpCommandResultEnum.InProgress)
                return 1;

            return -2;
        }

        //
        // Check Update Status
        //
        //  timeout is in milli-seconds and checkInterval is in milli-seconds.
        //
        private int TcpCmd_WaitUpdateFinish(CheckUpdatingStatusDelegate checkUpdatingStatusFunction, int timeout, int checkInterval,
            IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType)
        {
            // Polls the status function until it reports done (0) or failed (-1), the poll budget
            // runs out, or the monitor is cancelled. Returns the last status: 0 done, -1 failed, 1
            // still in progress, -2 timed out or unrecognised.
            resultType = TcpFtpCommandResultEnum.InProgress;
            int status = -2;

            // The stopwatch matters only for the 3 x timeout extension. The normal budget is
            // counted in polls, not time.
            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();

            if (monitor != null)
            {
                // The first 0% report, with a null status, lets the monitor show the job before
                // the first sleep.
                monitor.SetJobProgress(0, null, null, jobId);
            }

            int percentage = 0;
            int checkedTimes = 0;

            // With no positive timeout the loop allows 120 polls. With a timeout the budget is
            // timeout / checkInterval. For example, 60000 ms at 500 ms gives 120 polls. A timeout
            // shorter than the interval gives 0 polls, and the method returns -2 without polling.
            int maxcheckedTimes = 120;

            // checkInterval must be positive when timeout is positive: 0 throws
            // DivideByZeroException here, and the Sleep below uses the same value.
            if (timeout > 0)
                maxcheckedTimes = (timeout / checkInterval);

            while (checkedTimes < maxcheckedTimes)
            {
                // Sleeping before each poll means the first status check happens one interval
                // after the call, not at once.
                System.Threading.Thread.Sleep(checkInterval);
                checkedTimes++;

                int percentValue;

                // resultType is overwritten on every poll, so on return it holds the last poll's
                // result type.
                status = checkUpdatingStatusFunction(out resultType, out percentValue);

                if (status == 0 || status == -1)
                {
                    // A job that has finished, whether done or failed, is reported as 100% so the
                    // monitor closes at full progress.
                    percentage = 100;
                    // Pushing the counter past the budget ends the loop after this pass, while the
                    // monitor still gets the final 100% report.
                    checkedTimes = maxcheckedTimes + 1; //Ended!
                }
                else
                {
                    // A percentage reported by the printer wins. Only when the printer gives none
                    // in 0..100 is progress estimated from the poll count.
                    if (percentValue >= 0 && percentValue <= 100)
                    {
                        percentage = percentValue;
                    }
                    else
                    {
                        // The timeout extension is only reached when the printer reports no usable
                        // percentage. A printer that keeps reporting a valid percentage stops at
                        // the poll budget with status 1.
                        if (status == 1 && checkedTimes == maxcheckedTimes)
                        {
                            // While still in progress at the last poll, the counter is held one
                            // below the budget. Polling then continues until the stopwatch reaches
                            // three times the timeout, so the real limit is about 3 x timeout. For
                            // example, 60000 ms allows up to about 180 s.
                            if (stopWatch.ElapsedMilliseconds < 3 * timeout)
                            {
                                // Time out can be ignored - additional 3 X timeout period
                                checkedTimes = maxcheckedTimes - 1;
                            }
                            else
                            {
                                // Past 3 x timeout the wait gives up. The counter now equals the
                                // budget, so the loop ends with -2. With timeout 0 the elapsed
                                // time can never be below zero, so the first budget-end poll
                                // without a percentage ends here.
                                status = -2;
                            }
                        }
                        // Estimated progress is polls done over the budget. For example, 30 of 120
                        // polls gives 25%. During the extension it stays just under 100%, at
                        // (max-1)/max.
                        percentage = (int)Math.Round(100F * (checkedTimes / (float)maxcheckedTimes), 0);
                    }
                }

                if (monitor != null)
                {
                    // status is 0, -1, 1 or -2 here, because every delegate passed in goes through
                    // TcpCmd_CheckUpdateStatus.
                    monitor.SetJobProgress(percentage, null, status, jobId);
                    // Cancellation is only checked when a monitor is given, and it returns the
                    // status of the last poll rather than a dedicated cancelled value.
                    if (monitor.IsCanceled())
                    {
                        break;
                    }
                }
            }

            stopWatch.Stop();

            // After a cancellation this may be 1, meaning the job was still running when the wait
            // stopped.
            return status;
        }

        #region Software

        /// <summary>
        /// Same result mapping as TcpCmd_StartFPGAUpdate: Success gives 0, Failure gives 1, and
        /// Failure1 or anything else gives -1.
        /// </summary>
        public int TcpCmd_StartSoftwareUpdate(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StartSoftwareUpdate);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return 0;

            if (resultType == TcpFtpCommandResultEnum.Failure1)
                return -1;

            if (resultType == TcpFtpCommandResultEnum.Failure)
                return 1;

            return -1;
        }

        /// <summary>
        /// Matches CheckUpdatingStatusDelegate, so TcpCmd_WaitSoftwareUpdateFinish can poll with
        /// it.
        /// </summary>
        public int TcpCmd_CheckSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType, out int percentage)
        {
            return TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckSoftwareUpdatingStatus, out resultType, out percentage);
        }

        //
        // Check Update Status
        //
        //  timeout is in milli-seconds and checkInterval is in milli-seconds.
        //
        public int TcpCmd_WaitSoftwareUpdateFinish(int timeout, int checkInterval,
            IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType)
        {

            // Binds the two-out overload of the software status check for the shared wait loop.
            CheckUpdatingStatusDelegate checkStatusDelegate = TcpCmd_CheckSoftwareUpdatingStatus;

            return TcpCmd_WaitUpdateFinish(checkStatusDelegate, timeout, checkInterval, monitor, jobId, out resultType);
        }

        #endregion // Software

        #region Printhead Software

        /// <summary>
        /// printheadIndex is the only parameter. Results map to 0, 1 and -1 as for the other update
        /// starters.
        /// </summary>
        public int TcpCmd_StartPrintheadSoftwareUpdate(int printheadIndex, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StartPrintheadSoftwareUpdate, printheadIndex);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return 0;

            if (resultType == TcpFtpCommandResultEnum.Failure1)
                return -1;

            if (resultType == TcpFtpCommandResultEnum.Failure)
                return 1;

            return -1;
        }

        /// <summary>
        /// Same status mapping as the other checks: 0 done, -1 failed, 1 in progress, -2 other.
        /// </summary>
        public int TcpCmd_CheckPrintheadSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType, out int percentage)
        {
            return TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckPrintheadSoftwareUpdatingStatus, out resultType, out percentage);
        }

        //
        // Check Update Status
        //
        //  timeout is in milli-seconds and checkInterval is in milli-seconds.
        //
        public int TcpCmd_WaitPrintheadSoftwareUpdateFinish(int timeout, int checkInterval, 
            IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType)
        {

            // Polls the printhead software status through the shared wait loop.
            CheckUpdatingStatusDelegate checkStatusDelegate = TcpCmd_CheckPrintheadSoftwareUpdatingStatus;

            return TcpCmd_WaitUpdateFinish(checkStatusDelegate, timeout, checkInterval, monitor, jobId, out resultType);
        }

        #endregion // Printhead Software

        #region File Cleaning

        /// <summary>
        /// Returns bool, unlike the update starters. Progress is then read through
        /// TcpCmd_CheckFileCleaningStatus or the wait method.
        /// </summary>
        public bool TcpCmd_StartFileCleaning(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.StartFileCleaning);

            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        public int TcpCmd_CheckFileCleaningStatus(out TcpFtpCommandResultEnum resultType, out int percentage)
        {
            return TcpCmd_CheckUpdateStatus(TcpCommandEnum.CheckFileCleaningStatus, out resultType, out percentage);
        }

        //
        // Check Update Status
        //
        //  timeout is in milli-seconds and checkInterval is in milli-seconds.
        //
        public int TcpCmd_WaitFileCleaningFinish(int timeout, int checkInterval, 
            IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType)
        {

            // File cleaning reuses the update wait loop, with its poll budget and 3 x timeout
            // extension.
            CheckUpdatingStatusDelegate checkStatusDelegate = TcpCmd_CheckFileCleaningStatus;

            return TcpCmd_WaitUpdateFinish(checkStatusDelegate, timeout, checkInterval, monitor, jobId, out resultType);
        }

        #endregion

        public bool TcpCmd_ResetPrinter(out TcpFtpCommandResultEnum resultType)
        {
            // A dropped connection during this command is the normal outcome.
            // TcpCmd_SendCommandToPrinter parses whatever arrived instead of rethrowing.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.ResetPrinter);

            return (resultType == TcpFtpCommandResultEnum.Success);
        }

        /// <summary>
        /// Only ON, in any case, gives true. A failure or any other reply gives false.
        /// </summary>
        public bool TcpCmd_GetRemoteMode(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteMode, out output);

            bool remoteModeOn = false;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                if (output.Equals("ON", StringComparison.OrdinalIgnoreCase))
                    remoteModeOn = true;
                else if (output.Equals("OFF", StringComparison.OrdinalIgnoreCase))
                    remoteModeOn = false;
            }

            return remoteModeOn;
        }

        public bool TcpCmd_SetRemoteMode(bool remoteModeOn, out TcpFtpCommandResultEnum resultType)
        {
            String stringParameter = remoteModeOn ? "ON" : "OFF";
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteMode, stringParameter, out output);
            // Succeeds only when the printer echoes ON or OFF to match the request.
            return resultType == TcpFtpCommandResultEnum.Success && output.Equals(stringParameter, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Null on any result other than Success. On Success an absent reply is an empty string.
        /// </summary>
        public String TcpCmd_GetRemoteMulticastIP(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteMulticastIP, out output);

            if (resultType != TcpFtpCommandResultEnum.Success)
                output = null;

            return output;
        }

        public bool TcpCmd_SetRemoteMulticastIP(String ip, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteMulticastIP, ip, out output);
            // ip.Equals is called on the argument, so a null ip throws after a successful send.
            return resultType == TcpFtpCommandResultEnum.Success && ip.Equals(output, StringComparison.OrdinalIgnoreCase);
        }

        public String TcpCmd_GetRemoteServerName(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteServerName, out output);

            if (resultType != TcpFtpCommandResultEnum.Success)
                output = null;

            return output;
        }

        public bool TcpCmd_SetRemoteServerName(String name, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteServerName, name, out output);
            // name.Equals is called on the argument, so a null name throws after a successful
            // send.
            return resultType == TcpFtpCommandResultEnum.Success && name.Equals(output, StringComparison.OrdinalIgnoreCase);
        }

        public String TcpCmd_GetRemoteServerIP(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteServerIP, out output);

            if (resultType != TcpFtpCommandResultEnum.Success)
                output = null;

            // Null on any result other than Success.
            return output;
        }

        public bool TcpCmd_SetRemoteServerIP(String ip, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteServerIP, ip, out output);
            // Same echo check as TcpCmd_SetRemoteMulticastIP. The comparison ignores case.
            return resultType == TcpFtpCommandResultEnum.Success && ip.Equals(output, StringComparison.OrdinalIgnoreCase);
        }

        public int TcpCmd_GetRemoteMulticastPort(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteMulticastPort, out output);

            // -1 is used for failure or a non-integer reply.
            int port = -1;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                port = GeneralUtility.StringToInt32(output, -1);
            }

            return port;
        }

        public bool TcpCmd_SetRemoteMulticastPort(int port, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteMulticastPort, port.ToString(), out output);

            // The port counts as set only if the echoed reply parses to the same number. An
            // unparseable echo reads as 0.
            return resultType == TcpFtpCommandResultEnum.Success && GeneralUtility.StringToInt32(output, 0) == port;
        }

        public int TcpCmd_GetRemoteTcpPort(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetRemoteTcpPort, out output);

            // -1 is used for failure or a non-integer reply.
            int port = -1;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                port = GeneralUtility.StringToInt32(output, -1);
            }

            return port;
        }

        public bool TcpCmd_SetRemoteTcpPort(int port, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetRemoteTcpPort, port.ToString(), out output);

            // Same echo check as TcpCmd_SetRemoteMulticastPort. For example, with port 0 an
            // unparseable echo also passes, since it reads as 0.
            return resultType == TcpFtpCommandResultEnum.Success && GeneralUtility.StringToInt32(output, 0) == port;
        }

        public String TcpCmd_GetDateFormat(out TcpFtpCommandResultEnum resultType)
        {
            String format;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetDateFormat, out format);

            // Returns the format text as received, or null on failure.
            return resultType == TcpFtpCommandResultEnum.Success ? format : null;
        }

        public bool TcpCmd_SetDateFormat(String format, out TcpFtpCommandResultEnum resultType)
        {
            String output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetDateFormat, format, out output);
            // format.Equals is called on the argument, so a null format throws after a successful
            // send.
            return resultType == TcpFtpCommandResultEnum.Success && format.Equals(output, StringComparison.OrdinalIgnoreCase);
        }

        public bool TcpCmd_SetWriteDelay(int delay, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetWriteDelay, delay.ToString(), out output);

            // The delay counts as set only when the printer echoes the same integer.
            return resultType == TcpFtpCommandResultEnum.Success && GeneralUtility.StringToInt32(output, 0) == delay;
        }

        /// <summary>
        /// Returns an empty string rather than null on failure. CIJ getters below follow the same
        /// rule.
        /// </summary>
        public String TcpCmd_GetAlarmData(out TcpFtpCommandResultEnum resultType)
        {
            string output;
 
            // Passes null parameters explicitly, which the shorter overload would also do.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetAlarmData, null, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// Sends the CIJ clear command with the alarm id. Returns the reply text, or empty on
        /// failure.
        /// </summary>
        public String TcpCmd_ClearAlarmData(string id, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJClearAlarmData, id, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// -100 means the command failed or the reply was unreadable. -200 marks a Failure1 reply,
        /// so the two cases can be told apart.
        /// </summary>
        public int TcpCmd_GetHeadTemperature(int headIndex, out TcpFtpCommandResultEnum resultType)
        {
            string temperature;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetHeadTemperature, headIndex, out temperature);

            int degreesC = -100;

            if (resultType == TcpFtpCommandResultEnum.Success)
            {
                // For example, "45" gives 45, while "n/a" keeps -100.
                degreesC = GeneralUtility.StringToInt32(temperature, degreesC);
            }
            else if (resultType == TcpFtpCommandResultEnum.Failure1)
            {
                degreesC = -200;
            }

            return degreesC;
        }

        /// <summary>
        /// Unlike the other getters, the reply text is returned even when the command fails, and is
        /// empty when there is no reply.
        /// </summary>
        public string TcpCmd_GetPrintheadInkType(int headIndex, out TcpFtpCommandResultEnum resultType)
        {
            string inkType;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetPrintheadInkType, headIndex, out inkType);

            return inkType;
        }

        /// <summary>
        /// -1 means failure or a non-integer reply.
        /// </summary>
        public int TcpCmd_GetDpiX(out TcpFtpCommandResultEnum resultType)
        {
            String output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.GetDpiX, out output);

            return resultType == TcpFtpCommandResultEnum.Success ? GeneralUtility.StringToInt32(output, -1) : -1;
        }

        public bool TcpCmd_SetDpiX(int DpiX, out TcpFtpCommandResultEnum resultType)
        {
            String output;

            // Sent as decimal text. The echo is not checked.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.SetDpiX, DpiX.ToString(), out output);
            return resultType == TcpFtpCommandResultEnum.Success;
        }

        #region CIJ

        /// <summary>
        /// Returns null on failure, not an empty string.
        /// </summary>
        public String TcpCmd_CIJGetVersion(out TcpFtpCommandResultEnum resultType)
        {
            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetVersion, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// Returns null on failure, like TcpCmd_CIJGetVersion.
        /// </summary>
        public String TcpCmd_CIJGetChipInfo(out TcpFtpCommandResultEnum resultType)
        {
            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetChipInfo, out output);
            return resultType == TcpFtpCommandResultEnum.Success ? output : null;
        }

        /// <summary>
        /// The reply is parsed whatever the result type. -1 means there was no reply or it was not
        /// a number.
        /// </summary>
        public int TcpCmd_CIJGetRFIDChipMode(out TcpFtpCommandResultEnum resultType)
        {
            int mode = -1;

            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetRFIDChipMode, out output);

            if (!string.IsNullOrEmpty(output))
            {
                mode = GeneralUtility.StringToInt32(output, -1);
            }

            return mode;
        }

        /// <summary>
        /// Empty string, not null, when the command does not succeed.
        /// </summary>
        public string TcpCmd_CIJGetPrintParams(out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetPrintParams, null, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// input is one opaque string. The reply text is returned on Success and an empty string
        /// otherwise.
        /// </summary>
        public string TcpCmd_CIJSetPrintParams(string input, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSetPrintParams, input, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// Empty string on failure.
        /// </summary>
        public string TcpCmd_CIJGetSystemParams(out TcpFtpCommandResultEnum resultType)
        {
            string output;
            
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetSystemParams, null, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// Returns the reply text on Success, or an empty string.
        /// </summary>
        public string TcpCmd_CIJSetSystemParams(string input, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSetSystemParams, input, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// Empty string on failure.
        /// </summary>
        public string TcpCmd_CIJGetAlarmParams(out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetAlarmParams, null, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// input is sent unchanged, and an empty string means failure.
        /// </summary>
        public string TcpCmd_CIJSetAlarmParams(string input, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSetAlarmParams, input, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }


        /// <summary>
        /// code is sent as decimal text. The operation's progress is then followed with
        /// TcpCmd_CIJGetInkOperationStatus or TcpCmd_CIJWaitInkOperationFinish.
        /// </summary>
        public bool TcpCmd_CIJInkOperation(int code, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkOperation, code.ToString(), out output);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// The viscosity value is sent as decimal text. Only the result type is checked.
        /// </summary>
        public bool TcpCmd_CIJViscosityAdjust(int viscosity, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJViscosityAdjust, viscosity.ToString(), out output);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Sends the CIJSolventSupplement command with no parameters.
        /// </summary>
        public bool TcpCmd_CIJAddSolvent(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJSolventSupplement);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// No parameters. TcpCmd_CIJEmtpyTubeStop sends the matching stop command.
        /// </summary>
        public bool TcpCmd_CIJEmtpyTubeStart(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJEmtpyTubeStart);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        public bool TcpCmd_CIJEmtpyTubeStop(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJEmtpyTubeStop);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// code is sent as decimal text, and the reply is ignored.
        /// </summary>
        public bool TcpCmd_CIJDeviceDiagnostic(int code, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJDeviceDiagnostic, code.ToString(), out output);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Parses the reply whatever the result type, like TcpCmd_CIJGetRFIDChipMode. -1 means no
        /// usable code.
        /// </summary>
        public int TcpCmd_CIJGetInkOperationStatus(out TcpFtpCommandResultEnum resultType)
        {
            int stateCode = -1;

            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkOperationStatus, out output);

            if (!string.IsNullOrEmpty(output))
            {
                stateCode = GeneralUtility.StringToInt32(output, -1);
            }

            return stateCode;
        }

        /// <summary>
        /// Same parsing as the ink operation status: -1 means an empty or non-numeric reply.
        /// </summary>
        public int TcpCmd_CIJGetInkJettingStatus(out TcpFtpCommandResultEnum resultType)
        {
            int stateCode = -1;

            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkJettingStatus, out output);

            if (!string.IsNullOrEmpty(output))
            {
                stateCode = GeneralUtility.StringToInt32(output, -1);
            }

            return stateCode;
        }

        public int TcpCmd_CIJWaitInkOperationFinish(int timeout, int checkInterval, int startCode, int completeCode, int failureCode,
            IProgressMonitor monitor, string jobId, out TcpFtpCommandResultEnum resultType)
        {
            // Same polling scheme as TcpCmd_WaitUpdateFinish, but driven by ink operation state
            // codes. completeCode maps to 0 and failureCode to -1. startCode means still running
            // (1), and any other code ends the wait with -2.
            resultType = TcpFtpCommandResultEnum.InProgress;
            int status = -2;

            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();

            if (monitor != null)
            {
                monitor.SetJobProgress(0, null, null, jobId);
            }

            int checkedTimes = 0;
            int maxcheckedTimes = 120;

            // The poll budget is timeout / checkInterval, as in the update wait. For example,
            // 30000 ms at 1000 ms gives 30 polls, and checkInterval must be nonzero when timeout
            // is positive.
            if (timeout > 0)
                maxcheckedTimes = (timeout / checkInterval);

            int percentage = 0;

            while (checkedTimes < maxcheckedTimes)
            {
                System.Threading.Thread.Sleep(checkInterval);
                checkedTimes++;

                int stateCode;

                // The query's result type does not affect the decision, only the parsed code does.
                // A failed query that yields -1 ends the wait as -2, unless -1 is one of the
                // caller's codes.
                stateCode = TcpCmd_CIJGetInkOperationStatus(out resultType);

                // Matches are tested in order complete, failure, start. If the caller passes equal
                // codes, the earlier match wins.
                if (stateCode == completeCode)
                {
                    status = 0;
                }
                else if (stateCode == failureCode)
                {
                    status = -1;
                }
                else if (stateCode != startCode)
                {
                    status = -2;
                }
                else
                {
                    status = 1;

                    // On the last allowed poll the counter is held back, extending the wait to
                    // about 3 x timeout by stopwatch, as in the update wait.
                    if (checkedTimes == maxcheckedTimes)
                    {
                        if (stopWatch.ElapsedMilliseconds < 3 * timeout)
                        {
                            // Time out can be ignored - additional 3 X timeout period
                            checkedTimes = maxcheckedTimes - 1;
                        }
                        else
                        {
                            status = -2;
                        }
                    }

                    // Progress is always estimated from the poll count, because the ink status
                    // reply carries only a state code.
                    percentage = (int)Math.Round(100F * (checkedTimes / (float)maxcheckedTimes), 0);
                }

                // Every final status, including -2, is reported as 100% so the monitor shows the
                // job as ended.
                if (status != 1)
                    percentage = 100;

                if (monitor != null)
                {
                    monitor.SetJobProgress(percentage, null, status, jobId);
                    if (monitor.IsCanceled())
                    {
                        break;
                    }
                }

                // Unlike the update wait, this loop leaves as soon as the state is anything other
                // than running, so an unknown state (-2) stops polling at once.
                if (status != 1)
                    break;
            }

            stopWatch.Stop();

            // After a cancellation this may be 1, meaning the operation was still running.
            return status;
        }

        /// <summary>
        /// Empty string on failure.
        /// </summary>
        public string TcpCmd_CIJGetStatusData(out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetStatusData, null, out output);

            if (resultType == TcpFtpCommandResultEnum.Success)
                return output;

            return string.Empty;
        }

        /// <summary>
        /// number is sent as decimal text, and only the result type is checked.
        /// </summary>
        public bool TcpCmd_CIJCleanForLongTermShutOff(int number, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJCleanForLongTermShutOff,
                                    number.ToString(), out output);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Same form as the long-term clean, with a different command.
        /// </summary>
        public bool TcpCmd_CIJCleanForShortTermShutOff(int number, out TcpFtpCommandResultEnum resultType)
        {
            string output;

            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJCleanForShortTermShutOff,
                                    number.ToString(), out output);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Parsed whatever the result type. -1 means an empty or non-numeric reply.
        /// </summary>
        public int TcpCmd_CIJGetPressureState(out TcpFtpCommandResultEnum resultType)
        {
            int state = -1;

            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetPressureState, out output);

            if (!string.IsNullOrEmpty(output))
            {
                state = GeneralUtility.StringToInt32(output, -1);
            }

            return state;
        }

        /// <summary>
        /// Same parsing as TcpCmd_CIJGetPressureState.
        /// </summary>
        public int TcpCmd_CIJGetPrintheadHeaterState(out TcpFtpCommandResultEnum resultType)
        {
            int state = -1;

            string output;
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJGetPrintheadHeaterState, out output);

            if (!string.IsNullOrEmpty(output))
            {
                state = GeneralUtility.StringToInt32(output, -1);
            }

            return state;
        }

        /// <summary>
        /// No parameters. Only the result type decides success.
        /// </summary>
        public bool TcpCmd_CIJCancelPrintheadHeating(out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJCancelPrintheadHeating);

            return resultType == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Only Open or Close, in any case, are accepted; anything else throws before any command
        /// is sent. The value is normalised to this exact casing before sending.
        /// </summary>
        public bool TcpCmd_CIJInkValveOnOff(string onOrOff, out TcpFtpCommandResultEnum resultType)
        {
            resultType = TcpFtpCommandResultEnum.Exception;

            if (string.IsNullOrEmpty(onOrOff) ||
                !onOrOff.Equals("Open", StringComparison.OrdinalIgnoreCase) &&
                !onOrOff.Equals("Close", StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("Invalid parameter - " + onOrOff);
            }

            string parameter;
            if (onOrOff.Equals("Open", StringComparison.OrdinalIgnoreCase))
                parameter = "Open";
            else
                parameter = "Close";

            // The normalised word is sent as the command's single parameter.
            resultType = TcpCmd_SendTcpCommand(TcpCommandEnum.CIJInkValueOnOff, parameter);

            return resultType == TcpFtpCommandResultEnum.Success;
        }
        #endregion

        #endregion


        #endregion


        #region TCP Ignore Result Type Versions

        /// <summary>
        /// These overloads drop the result type. Callers that need to tell a failed command from an
        /// unexpected reply should use the out overloads.
        /// </summary>
        public bool TcpCmd_WriteWorkingFileName(String fileName)
        {
            TcpFtpCommandResultEnum resultType;
            // Forwards to the out overload, which sends the file name.
            return TcpCmd_WriteWorkingFileName(fileName, out resultType);
        }

        public bool TcpCmd_WriteWorkingFileNameAndBuildMessage(String fileName)
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_WriteWorkingFileNameAndBuildMessage(fileName, out resultType);
        }

        public bool TcpCmd_WriteInkLevel(int headIndex, int inkLevel)
        {
            TcpFtpCommandResultEnum resultType;
            // Head index and ink level are sent in that order by the out overload.
            return TcpCmd_WriteInkLevel(headIndex, inkLevel, out resultType);
        }

        public bool TcpCmd_WriteSystemDateTime(DateTime dateTime)
        {
            TcpFtpCommandResultEnum resultType;
            // The en-US MM/dd/yyyy HH:mm:ss formatting happens in the out overload.
            return TcpCmd_WriteSystemDateTime(dateTime, out resultType);
        }

        /// <summary>
        /// True only when the printer confirms the requested state, not merely when the command
        /// succeeded.
        /// </summary>
        public bool TcpCmd_WritePrintStatus(bool triggerOn)
        {
            TcpFtpCommandResultEnum resultType;
            int result = TcpCmd_WritePrintStatus(triggerOn, out resultType);
            return result == (triggerOn ? 1 : 0);
        }

        public bool TcpCmd_ClearAutoDataQueue()
        {
            TcpFtpCommandResultEnum resultType;
            // Returns true only for a Success1 reply, as in the out overload.
            return TcpCmd_ClearAutoDataQueue(out resultType);
        }

        public bool TcpCmd_WriteAutoData(String autoData)
        {
            TcpFtpCommandResultEnum resultType;
            // Text containing the clear marker is still turned into a queue clear by the out
            // overload.
            return TcpCmd_WriteAutoData(autoData, out resultType);
        }

        public bool TcpCmd_WriteProductionCounter(int productionCounter)
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_WriteProductionCounter(productionCounter, out resultType);
        }

        public bool TcpCmd_BuildMessage()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_BuildMessage(out resultType);
        }

        public int TcpCmd_ReadAutoDataStatus()
        {
            TcpFtpCommandResultEnum resultType;
            // Keeps the 1, 0 and -1 mapping of the out overload.
            return TcpCmd_ReadAutoDataStatus(out resultType);
        }

        public bool TcpCmd_StartPrinting()
        {
            TcpFtpCommandResultEnum resultType;
            // True only when the printer replies ON.
            return TcpCmd_StartPrinting(out resultType);
        }

        public bool TcpCmd_StopPrinting()
        {
            TcpFtpCommandResultEnum resultType;
            // True only when the printer replies OFF.
            return TcpCmd_StopPrinting(out resultType);
        }

        public String TcpCmd_ReadLastMessageBuilt()
        {
            TcpFtpCommandResultEnum resultType;
            // Null when the command did not succeed.
            return TcpCmd_ReadLastMessageBuilt(out resultType);
        }

        public String TcpCmd_ReadInkLevel()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_ReadInkLevel(out resultType);
        }

        public bool TcpCmd_CreatePrintBitmap()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_CreatePrintBitmap(out resultType);
        }

        public DateTime TcpCmd_ReadSystemDateTime()
        {
            TcpFtpCommandResultEnum resultType;
            // DateTime.MinValue when the command fails or the reply is too short.
            return TcpCmd_ReadSystemDateTime(out resultType);
        }

        public String TcpCmd_ReadVersion()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_ReadVersion(out resultType);
        }

        public bool TcpCmd_SetPrintDirection(string direction)
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_SetPrintDirection(direction, out resultType);
        }

        public string TcpCmd_GetPrintDirection()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_GetPrintDirection(out resultType);
        }

        public bool TcpCmd_ReloadConfig()
        {
            TcpFtpCommandResultEnum resultType;
            // Blocks for the 5 s reload wait on success, like the out overload.
            return TcpCmd_ReloadConfig(out resultType);
        }        

        public string TcpCmd_GetSystemInformation()
        {
            TcpFtpCommandResultEnum resultType;
            // Still updates the protocol's version as a side effect.
            return TcpCmd_GetSystemInformation(out resultType);
        }

        /// <summary>
        /// Named Read, but it calls TcpCmd_GetInkSystemConfigVersion.
        /// </summary>
        public string TcpCmd_ReadInkSystemConfigVersion()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_GetInkSystemConfigVersion(out resultType);
        }

        public String TcpCmd_ReadPrintheadVersion()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_ReadPrintheadVersion(out resultType);
        }

        public int TcpCmd_StartFPGAUpdate()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_StartFPGAUpdate(out resultType);
        }

        /// <summary>
        /// Drops only the percentage. resultType is still returned to the caller.
        /// </summary>
        public int TcpCmd_CheckFPGAUpdatingStatus(out TcpFtpCommandResultEnum resultType)
        {
            int percentage;
            // The percentage is parsed but not returned.
            return TcpCmd_CheckFPGAUpdatingStatus(out resultType, out percentage);
        }

        public int TcpCmd_StartSoftwareUpdate()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_StartSoftwareUpdate(out resultType);
        }

        /// <summary>
        /// Drops only the percentage, keeping resultType.
        /// </summary>
        public int TcpCmd_CheckSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType)
        {
            int percentage;
            return TcpCmd_CheckSoftwareUpdatingStatus(out resultType, out percentage);
        }

        public int TcpCmd_StartPrintheadSoftwareUpdate(int printheadIndex)
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_StartPrintheadSoftwareUpdate(printheadIndex, out resultType);
        }

        /// <summary>
        /// Drops only the percentage, keeping resultType.
        /// </summary>
        public int TcpCmd_CheckPrintheadSoftwareUpdatingStatus(out TcpFtpCommandResultEnum resultType)
        {
            int percentage;
            return TcpCmd_CheckPrintheadSoftwareUpdatingStatus(out resultType, out percentage);
        }

        public bool TcpCmd_StartFileCleaning()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_StartFileCleaning(out resultType);
        }

        /// <summary>
        /// Drops only the percentage, keeping resultType.
        /// </summary>
        public int TcpCmd_CheckFileCleaningStatus(out TcpFtpCommandResultEnum resultType)
        {
            int percentage;
            return TcpCmd_CheckFileCleaningStatus(out resultType, out percentage);
        }

        public int TcpCmd_ReadPrintStatus()
        {
            TcpFtpCommandResultEnum resultType;
            // Keeps the 1, 0 and -1 mapping of the out overload.
            return TcpCmd_ReadPrintStatus(out resultType);
        }

        public int TcpCmd_ReadProductionCounter()
        {
            TcpFtpCommandResultEnum resultType;
            return TcpCmd_ReadProductionCounter(out resultType);
        }

        public int TcpCmd_ReadPurgeCount(int head)
        {
            TcpFtpCommandResultEnum resultType;
            // -1 means failure or a non-integer reply.
            return TcpCmd_ReadPurgeCount(head, out resultType);
        }

        #endregion // TCP Ignore Result Type Versions

        #region TCP Low-Level Command Calls

        /// <summary>
        /// Used by commands that need only the result type. The reply text is discarded.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, object parametersObject = null)
        {
            String result;
            return TcpCmd_SendTcpCommand(command, parametersObject, out result);
        }

        /// <summary>
        /// Used by queries without parameters.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, out String result)
        {
            return TcpCmd_SendTcpCommand(command, null, out result);
        }

        /// <summary>
        /// Single-result overload: only the first reply field is kept, and a missing or empty reply
        /// becomes String.Empty rather than null. Callers can therefore call Equals on the output
        /// without a null check once the result is Success.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, object parametersObject,
            out String result)
        {
            // Callers pass null, a string, an int or a string array. ThisUtils.ObjectToStrings
            // turns each into the string array the protocol works with.
            String[] parameters = ThisUtils.ObjectToStrings(parametersObject);

            string[] results;
            TcpFtpCommandResultEnum commandResult = TcpCmd_SendCommandToPrinter(command, parameters, out results);
        
            // A missing or empty reply becomes String.Empty.
            if (results != null && results.Length > 0)
                result = results[0];
            else
                result = String.Empty;

            return commandResult;
        }

        /// <summary>
        /// The array overload returns all reply fields as parsed. The array is null when parsing
        /// produced none.
        /// </summary>
        private TcpFtpCommandResultEnum TcpCmd_SendTcpCommand(TcpCommandEnum command, object parametersObject,
            out String[] results)
        {
            // Assigned first so the out value is defined even if sending throws.
            results = null;
            String[] parameters = ThisUtils.ObjectToStrings(parametersObject);

            // All reply fields come back as the protocol parsed them.
            TcpFtpCommandResultEnum commandResult = TcpCmd_SendCommandToPrinter(command, parameters, out results);

            return commandResult;
        }

        /// <summary>
        /// Sends the command to the printer and parses the reply into the
        /// results output parameter.
        /// </summary>
        /// <returns>The result type of the command.</returns>
        private TcpFtpCommandResultEnum TcpCmd_SendCommandToPrinter(
            TcpCommandEnum originalCommand, String[] parameters, out string[] results)
        {
            // Every path must reach NotifyTcpRequestCompleted before returning or rethrowing, so
            // listeners always see a before/after pair for each exchange.
            results = null;

            // Parameters are stored on the request before sending, so listeners see them in both
            // notifications.
            TcpRequest request = new TcpRequest(originalCommand, parameters, null, null, null,
                TcpFtpCommandResultEnum.Unknown);

            String uiMessage = null;
            Exception tcpException = null;

            // The caller's command is mapped to the protocol's own command. Support checks, input
            // generation and parsing use the mapped value, while timeouts and UI messages use the
            // caller's original command.
            TcpCommandEnum internalCommand = _protocol.MapToInternalCommand(originalCommand);

            try
            {
                // An unsupported command is not sent at all. It is reported as NotSupported to
                // listeners and then thrown as NotSupportedException, so the per-command wrappers
                // never see a NotSupported result type.
                if (_protocol.IsCommandSupported(internalCommand))
                {
                    int timeoutValue = CommunicationTimeout.GetTcpCommandTimeout(originalCommand);

                    // The input is built before the requesting notification, so listeners can see
                    // the bytes about to be sent.
                    request.Input = this._protocol.GenerateInputCommand(internalCommand, parameters);

                    // Elapsed time runs from just before the requesting notification to the end
                    // tick returned by the client, so the time listener handlers take is counted
                    // in TickCount.
                    long ticksStart = DateTime.UtcNow.Ticks;
                    {
                        uiMessage = _protocol.GenerateInputCommandUIMessage(originalCommand, parameters);

                        NotifyTcpRequesting(request, uiMessage);

                        long ticksEnd;
                        // Output and the end tick are written straight into the request fields, so
                        // request.Output holds the raw reply for parsing.
                        _tcpClient.SendTcpCommand(request.Input, timeoutValue, out request.Output, out ticksEnd);

                        request.TickCount = ticksEnd - ticksStart;

                        // Sets both the result type and the result fields from request.Output. The
                        // array handed back to the caller is the same array as request.Results.
                        _protocol.ParseCommandOutput(internalCommand, request,
                                                    out request.ResultType, out request.Results);

                        results = request.Results;

                        uiMessage = _protocol.GenerateCommandOutputUIMessage(originalCommand, request.ResultType, results);
                    }
                }
                else
                {
                    request.ResultType = TcpFtpCommandResultEnum.NotSupported;

                    uiMessage = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED", originalCommand.ToString());
                    // The exception is only created here. It is thrown after the completed
                    // notification below.
                    tcpException = new NotSupportedException(uiMessage);
                }
            }
            catch (Exception ex)
            {
                // A reset makes the printer drop the connection, so an exception here is the
                // normal outcome. Whatever reply was captured is parsed as usual and no exception
                // is rethrown.
                if (internalCommand == TcpCommandEnum.ResetPrinter)
                {
                    // TCP connection lost with ResetPrinter command as expected - parsing reply

                    _protocol.ParseCommandOutput(internalCommand, request,
                                                out request.ResultType, out request.Results);

                    results = request.Results;

                    uiMessage = _protocol.GenerateCommandOutputUIMessage(originalCommand, request.ResultType, results);
                }
                else
                {
                    // For example, a timeout on GetDotSize gives the exception text followed by "
                    // [Cmd: GetDotSize]".
                    uiMessage = ex.Message + " [Cmd: " + originalCommand + "]";
                    request.ResultType = TcpFtpCommandResultEnum.Exception;
                    tcpException = ex;
                }
            }

            NotifyTcpRequestCompleted(request, uiMessage);

            // The exception is rethrown only after listeners have been told, so a UI log shows the
            // failure even when the caller does not catch it.
            if (tcpException != null)
                throw tcpException;

            // Reached only when no exception is pending, so the value is never NotSupported and
            // never the Exception value set in the catch block.
            return request.ResultType;
        }

        #endregion // TCP Low-Level Command Calls

        #region Event Notification

        /// <summary>
        /// Listener exceptions are swallowed so that a faulty handler cannot break a printer
        /// exchange. All notifiers follow this rule.
        /// </summary>
        protected void NotifyTcpConnecting(TcpRequest request, String uiMessage)
        {
            // Check for event listeners.
            if (this.TcpConnectingEvent != null)
            {
                try
                {
                    // Handlers run synchronously on the calling thread, so a slow listener delays
                    // the printer exchange.
                    TcpConnectingEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                }
                catch { }
            }
        }

        /// <summary>
        /// Used only by Connect. Disconnect reports through the request events instead.
        /// </summary>
        protected void NotifyTcpConnectCompleted(TcpRequest request, String uiMessage)
        {
            // Check for event listeners.
            if (this.TcpConnectCompletedEvent != null)
            {
                try
                {
                    // The whole invocation is inside one try, so if one handler throws, the
                    // handlers after it in the multicast list are skipped.
                    TcpConnectCompletedEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                }
                catch { }
            }
        }

        /// <summary>
        /// Raised before each command is sent and by Disconnect. Handlers run on the calling
        /// thread.
        /// </summary>
        protected void NotifyTcpRequesting(TcpRequest request, String uiMessage)
        {
            // Check for event listeners.
            if (this.TcpRequestingEvent != null)
            {
                try
                {
                    TcpRequestingEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                }
                catch { }
            }
        }

        protected void NotifyTcpRequestCompleted(TcpRequest request, String uiMessage)
        {
            // Check for event listeners.
            if (this.TcpRequestCompletedEvent != null)
            {
                try
                {
                    // A handler that throws also stops the later handlers in the list, because
                    // they share this try.
                    TcpRequestCompletedEvent(this, new TcpConnectionEventArgs(request, uiMessage));
                }
                catch { }
            }
        }

        /// <summary>
        /// Raises this connection's print-complete-ack event, with itself as sender, when the
        /// client receives the ack.
        /// </summary>
        void _tcpClient_PrintCompleteAckEventHandler(object sender, TcpConnectionEventArgs e)
        {
            // Check for event listeners.
            if (this.TcpPrintCompleteAckEvent != null)
            {
                try
                {
                    // The client's event arguments are forwarded unchanged, and the handler does
                    // nothing when there are no subscribers.
                    TcpPrintCompleteAckEvent(this, e);
                }
                catch { }
            }
        }

        #endregion // Event Notification
    }

    #endregion // TcpConnection
}
