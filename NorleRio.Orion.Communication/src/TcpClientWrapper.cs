using NorleRio.Orion.Utility;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

namespace NorleRio.Orion.Communication
{
    using System;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// Wrapper for TCP client to the printer.
    /// </summary>
    public class TcpClientWrapper
    {
        /// <summary>
        /// The default TCP port
        /// </summary>
        public static int DEFAULT_TCP_PORT = 4000;

        /// <summary>
        /// Owned by this wrapper; created in Connect and closed and set to null by Disconnect or by
        /// a failed connect.
        /// </summary>
        private TcpClient _tcpClient;
        /// <summary>
        /// Obtained only after a successful connect; the background reader and SendTcpCommand both
        /// use this same stream.
        /// </summary>
        private NetworkStream _tcpClientStream;

        private string _serverAddress;
        private int _port;

        /// <summary>
        /// DateTime.MinValue means no activity since Initialize or since the last connect attempt.
        /// </summary>
        private DateTime _lastActivityTime = DateTime.MinValue;

        /// <summary>
        /// Gets the last activity time of the TCP connection
        /// </summary>
        public DateTime LastActivityTime
        {
            get { return _lastActivityTime; }
            protected set { _lastActivityTime = value; }
        }

        /// <summary>
        /// Serialises connect, disconnect and the blank-packet connection test so the client and
        /// stream are never replaced while another of these is running.
        /// </summary>
        private SemaphoreSlim _connectSemaphore = new SemaphoreSlim(1);

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpClientWrapper"/> class.
        /// </summary>
        public TcpClientWrapper()
        {
            _serverAddress = String.Empty;
            _tcpClient = null;
            _port = DEFAULT_TCP_PORT;
            _tcpClientStream = null;
        }

        /// <summary>
        /// Releases resources in this object.
        /// </summary>
        ~TcpClientWrapper()
        {
            // Only the semaphore is released here; the socket and the background reader are left
            // to Disconnect.
            _connectSemaphore.Dispose();
        }

        /// <summary>
        /// Initialize the TCP client to be connected to a specific printer.
        /// </summary>
        /// <param name="serverAddress">IPv4 address of the printer.</param>
        /// <param name="port">The port to be used for TCP connection (at this moment, use DEFAULT_TCP_PORT = 4000 will be ideal).</param>
        public void Initialize(string serverAddress, int port)
        {
            // Trim throws on a null address, so callers must pass a non-null string.
            _serverAddress = serverAddress.Trim();
            _port = port;
            _lastActivityTime = DateTime.MinValue;
        }

        /// <summary>
        /// Connect the TCP client to the printer.
        /// </summary>
        /// <param name="welcomeMessage">The welcome message the TCP client received from the printer.</param>
        /// <param name="timeout">Connection timeout in millisecond</param>
        /// <returns>Returns TRUE on success, otherwise fail on connection or no responce received.</returns>
        public bool Connect(out string welcomeMessage, int timeout)
        {
            welcomeMessage = null;
            IAsyncResult aResult;
            bool wait;

            // A live connection is kept as is and no welcome message is read, so welcomeMessage
            // stays null on this path.
            if (IsConnected(true))
                return true;

            // Clear previous connection before reconnect to the new IP / port.
            Disconnect();

            // Disconnect above takes and releases the same semaphore, so it must finish before
            // this Wait; calling it inside the lock would deadlock because SemaphoreSlim is not
            // reentrant.
            this._connectSemaphore.Wait();
            try
            {
                this._lastActivityTime = DateTime.MinValue;

                if (_tcpClient == null || _tcpClient.Client == null)
                {
                    // A closed TcpClient cannot be reconnected, so a fresh one is created for
                    // every attempt.
                    _tcpClient = new TcpClient();
                    _tcpClient.NoDelay = true;
                    _tcpClient.SendTimeout = 3000;
                    _tcpClient.ReceiveTimeout = 3000;
                }

                aResult = _tcpClient.BeginConnect(_serverAddress, _port, null, null);
                // WaitOne returns false after timeout milliseconds, which turns a slow connect
                // into a TimeoutException instead of blocking indefinitely.
                wait = aResult.AsyncWaitHandle.WaitOne(timeout, true);

                if (wait && _tcpClient != null && _tcpClient.Connected)
                {
                    // EndConnect is only reached when the socket reports connected; a failed wait
                    // goes to the timeout throw.
                    _tcpClient.EndConnect(aResult);
                }
                else
                {
                    Debug.Print("Orion thrown TimeoutException below for Connect - " + _serverAddress + "@" + _port);
                    throw new TimeoutException("Connection timeout (" + _serverAddress + ":" + _port + ")");
                }
            }
            catch (Exception ex)
            {
                if (_tcpClient != null)
                {
                    try
                    {
                        Debug.Print("!!!!! The following two System.ObjectdisposedException are caused by TcpClient.Close().");
                        // The client is closed and set to null so the next Connect starts from a
                        // new instance.
                        _tcpClient.Close();
                        _tcpClient = null;
                    }
                    catch
                    {
                        ; // ignore any exception on disposing TCP client
                    }
                }

                Debug.Print("Orion thrown Exception below for Connect error - " + ex.Message);
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
            finally
            {
                _connectSemaphore.Release();
            }

            Thread.Sleep(100); // wait a while to ensure the TcpClient.Connected flag is valid.

            // The stream and the background reader exist only from this point, so every read must
            // come after it.
            if (_tcpClient != null && _tcpClient.Connected)
            {
                _tcpClientStream = _tcpClient.GetStream();

                // The reader must be running before the welcome message is awaited, because
                // ReadTcpClientStreamBytes only receives data through the worker's signal.
                StartPrintAckDataCheck();

                welcomeMessage = ReadTcpClientStreamString(CommunicationTimeout.GeneralTcpCommandTimeout);
                // A reply without "Connected to " is treated as a device that is not a printer;
                // the connection is dropped and an exception is thrown.
                if (welcomeMessage != null && welcomeMessage.IndexOf("Connected to ") >= 0)
                {
                    return true;
                }
            }

            Disconnect();
            throw new Exception("No response message received. May not be a valid NorleRio printer.");
        }

        /// <summary>
        /// Gets the printer and printhead information from the printer.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <param name="printerTypeId">The printerTypeId.</param>
        /// <param name="serialNo">The serialNo.</param>
        /// <param name="softwareVersion">The softwareVersion.</param>
        /// <param name="firmwareVersion">The firmwareVersion.</param>
        /// <param name="heads">The heads.</param>
        /// <param name="jets">The jets.</param>
        /// <param name="printerName">The printer name</param>
        /// <returns>Returns TRUE if all the information could be retrieved from the printer. Otherwise it returns FALSE.</returns>
        public bool GetPrinterAndPrintheadInfo(
            out string version,
            out string printerTypeId,
            out string serialNo,
            out string softwareVersion,
            out string firmwareVersion,
            out int heads,
            out int jets,
            out string printerName)
        {
            version = null;
            printerTypeId = null;
            serialNo = null;
            softwareVersion = null;
            firmwareVersion = null;
            heads = 0;
            jets = 0;
            printerName = null;

            try
            {
                // build request line/query string
                string cmdString = "GET_SYSTEM_INFORMATION\n";
                string ackString;
                long tickCount;

                if (SendTcpCommand(cmdString, CommunicationTimeout.GeneralTcpCommandTimeout, out ackString, out tickCount))
                {
                    ackString = ackString.Trim('\n', '\r');
                    // The reply is expected as "ACK-SYSTEM_INFORMATION=" followed by at least
                    // seven comma-separated fields: version, type id, serial, software, firmware,
                    // heads, jets.
                    if (ackString.StartsWith("ACK-SYSTEM_INFORMATION="))
                    {
                        var index = ackString.IndexOf('=');
                        ackString = ackString.Substring(index + 1, ackString.Length - index - 1);
                        var systemInfoStringList = ackString.Split(',');
                        // Fewer than seven fields returns false, but any string outputs already
                        // assigned keep their values.
                        if (systemInfoStringList.Length >= 7)
                        {
                            version = systemInfoStringList[0].Trim();
                            printerTypeId = systemInfoStringList[1].Trim();
                            serialNo = systemInfoStringList[2].Trim();
                            softwareVersion = systemInfoStringList[3].Trim();
                            firmwareVersion = systemInfoStringList[4].Trim();
                            // If either count does not parse, the method returns false even though
                            // the five string outputs are already filled in.
                            if (Int32.TryParse(systemInfoStringList[5], out heads) && Int32.TryParse(systemInfoStringList[6], out jets))
                            {
                                // get printer name
                                if (SendTcpCommand("PRINTER_NAME=QUERY\n", CommunicationTimeout.GeneralTcpCommandTimeout, out ackString, out tickCount))
                                {
                                    ackString = ackString.Trim('\n', '\r');
                                    if (ackString.StartsWith("ACK-PRINTER_NAME="))
                                    {
                                        index = ackString.IndexOf('=');
                                        // The name is taken as is, so surrounding spaces are kept.
                                        printerName = ackString.Substring(index + 1);
                                    }
                                }

                                return true;
                            }
                        }
                    }
                }
            }
            catch
            {
                ; // ignore any exception
            }

            return false;
        }

        /// <summary>
        /// Determines whether the TCP connection is connected.
        /// </summary>
        /// <param name="tcpClient">The TCP client to be checked or null if not valid connection.</param>
        /// <param name="sendBlankPacketTest">if set to <c>true</c> send blank packet to test the connection before doing other checking.</param>
        /// <returns>
        /// Returns <c>true</c> if the TCP client is connected; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsConnected(TcpClient tcpClient, bool sendBlankPacketTest)
        {
            try
            {
                // This cheap check runs first; the blank-packet probe below runs only if .NET
                // still reports the socket as connected.
                if ((tcpClient != null && tcpClient.Client != null) && tcpClient.Connected) // very first step to test if .Net is still treat it a connected socket.
                {
                    Socket socket = tcpClient.Client;

                    bool connected = socket.Connected;
                    if (connected && sendBlankPacketTest)
                    {
                        // code below works in Windows OS but not Windows CE
                        // if socket-connect failed by now and throw socket exception in Receive()
                        // ... common errors are: 10056 "Is Connected Already", and 10054 "connection reset by peer"
                        bool origBlockingState = socket.Blocking;
                        
                        try
                        {
                            var tmp = new byte[1];

                            // Non-blocking mode lets Poll, Peek and Send return immediately
                            // instead of stalling the caller.
                            socket.Blocking = false;

                            // if data available but 0 bytes available to read (by Peek). Then the connection is dead.
                            if (socket.Poll(1, SelectMode.SelectRead))
                            {
                                // A readable socket that peeks 0 bytes means the peer closed the
                                // connection in an orderly way.
                                if (socket.Receive(tmp, SocketFlags.Peek) == 0)
                                {
                                    connected = false;
                                }
                            }

                            // code below works in Windows CE but not Windows OS
                            // if socket-connect failed by now and throw socket exception in Send()
                            // ... possible errors are: 10057 "Socket is not connected", and 10054 "connection reset by peer"
                            if (connected)
                            {
                                // A zero-byte send causes the socket to update its Connected state
                                // after an abortive close.
                                socket.Send(tmp, 0, SocketFlags.None);

                                if (!socket.Connected)
                                {
                                    connected = false;
                                }
                            }

                        }
                        catch (SocketException ex)
                        {
                            // Error 10035 is WSAEWOULDBLOCK: in non-blocking mode it only means no
                            // data is ready yet.
                            if (!ex.NativeErrorCode.Equals(10035))  // no data to be received is not an error in case of non-blocking socket
                                connected = false;
                        }
                        finally
                        {
                            // restore original state
                            try
                            {
                                // If restoring the original blocking state fails, the socket is
                                // treated as unusable.
                                socket.Blocking = origBlockingState;
                            }
                            catch
                            {
                                connected = false;
                            }

                            if (!tcpClient.Connected)
                            {
                                connected = false;
                            }
                        }
                    }

                    return connected;
                }
            }
            catch
            {
                ; // ignore any exception
            }

            return false;
        }

        /// <summary>
        /// Determines whether the TCP client is connected.
        /// </summary>
        /// <param name="sendBlankPacketTest">if set to <c>true</c> send blank packet to test the connection before doing other checking.</param>
        /// <returns>
        /// Returns <c>true</c> if the TCP client is connected; otherwise, <c>false</c>.
        /// </returns>
        public bool IsConnected(bool sendBlankPacketTest)
        {
            // Only the probing path takes the semaphore, because it changes the socket's blocking
            // mode; the plain check does not lock.
            if (sendBlankPacketTest)
            {
                bool isConnected;

                _connectSemaphore.Wait();
                try
                {
                    isConnected = TcpClientWrapper.IsConnected(_tcpClient, true);
                    if (isConnected)
                    {
                        // A successful probe counts as activity.
                        _lastActivityTime = System.DateTime.Now;
                    }

                    return isConnected;
                }
                finally
                {
                    _connectSemaphore.Release();
                }
            }
            else
            {
                return TcpClientWrapper.IsConnected(_tcpClient, false);
            }
        }

        /// <summary>
        /// Disconnect the TCP client from the printer.
        /// </summary>
        public void Disconnect()
        {
            this._connectSemaphore.Wait();
            try
            {
                // The reader is stopped before the stream is closed so that it is not left reading
                // a disposed stream.
                StopPrintAckDataCheck();

                if (_tcpClientStream != null)
                {
                    _tcpClientStream.Close();
                    _tcpClientStream.Dispose();
                    _tcpClientStream = null;
                }

                if (_tcpClient != null)
                {
                    _tcpClient.Close();
                    _tcpClient = null;
                }
            }
            catch
            {
                // Any failure while closing is ignored, but the fields are not cleared, so a later
                // call tries the close again.
                ; // ignore any exception on disposing TCP client
            }
            finally
            {
                _connectSemaphore.Release();
            }
        }

        /// <summary>
        /// Sends the TCP command.
        /// </summary>
        /// <remarks>This method will read printer responce and test if it's a timeout error.</remarks>
        /// <param name="cmdString">The command string.</param>
        /// <param name="timeout">The timeout (in milliseconds) to wait up to receive responce from printer after sending command.</param>
        /// <param name="ackString">The acknowledgement string.</param>
        /// <param name="tickCount">The tick count at the point of the acknowledgement string received</param>
        /// <returns>Returns <c>true</c> if responce from the printer is read successfully. If got any timeout error or any other error, it returns <c>false</c>.</returns>
        public bool SendTcpCommand(string cmdString, int timeout, out string ackString, out long tickCount)
        {
            ackString = null;
            // Commands are sent as UTF-8 and replies are decoded as UTF-8.
            byte[] cmdBytes = System.Text.Encoding.UTF8.GetBytes(cmdString);
            byte[] resBytes = null;
            bool result = SendTcpCommand(cmdBytes, timeout, out resBytes, out tickCount);
            if (result)
            {
                ackString = Encoding.UTF8.GetString(resBytes);
            }

            return result;
        }

        /// <summary>
        /// Sends the TCP command.
        /// </summary>
        /// <remarks>This method will read printer responce and test if it's a timeout error.</remarks>
        /// <param name="cmdBytes">The command bytes.</param>
        /// <param name="timeout">The timeout (in milliseconds) to wait up to receive responce from printer after sending command.</param>
        /// <param name="ackBytes">The array of bytes received to represent the printer responce.</param>
        /// <param name="tickCount">The tick count at the point of the acknowledgement data received</param>
        /// <returns>Returns <c>true</c> if responce from the printer is read successfully. If got any timeout error or any other error, it returns <c>false</c>.</returns>
        public bool SendTcpCommand(byte[] cmdBytes, int timeout, out byte[] ackBytes, out long tickCount)
        {
            ackBytes = null;
            tickCount = 0;

            if (cmdBytes != null && cmdBytes.Length > 0)
            {
                // Throws rather than returning false when no connection exists.
                if (!IsConnected(false)) throw new Exception("Tcp socket not connected yet.");

                var Locked = false;
                PrintAckData LocalPrintAckData = null;

                try
                {
                    // Any reply left over from an earlier command is cleared, under the shared
                    // lock, before sending, so it cannot be taken as this command's reply.
                    Monitor.Enter(LocalPrintAckData = _printAckData, ref Locked);
                    _printAckData.Reset();
                }
                finally
                {
                    if (Locked)
                        Monitor.Exit(LocalPrintAckData);
                }

                // send out the data
                try
                {
                    _tcpClientStream.Write(cmdBytes, 0, cmdBytes.Length);
                    _lastActivityTime = System.DateTime.Now;
                }
                catch (Exception ex)
                {
                    // A failed write drops the connection before the exception is rethrown.
                    Disconnect();
                    throw ex;
                }

                // read back the acknowledgement data
                ackBytes = ReadTcpClientStreamBytes(timeout, out tickCount);
            }

            // An empty command sends nothing and returns false.
            return (ackBytes != null);
        }
        
        /// <summary>
        /// Reads the data from the TCP client stream.
        /// </summary>
        /// <param name="originalTimeout">The original timeout.</param>
        /// <param name="tickCount">The tick count</param>
        /// <returns>
        /// Returns the array of bytes read (might be empty) or null none in the stream.
        /// </returns>
        protected byte[] ReadTcpClientStreamBytes(int originalTimeout, out long tickCount)
        {
            byte[] bytes = null;
            Exception ex = null;
            tickCount = 0;

            // Negative values, and values above two minutes, are clamped to 120000 ms; 0 falls
            // back to the general command timeout.
            if (originalTimeout < 0 || originalTimeout > 120000)
            {
                // use 2 minutes (120 seconds) as timeout for invalid timeout value
                originalTimeout = 120000;
            }
            else if ((originalTimeout == 0))
            {
                originalTimeout = CommunicationTimeout.GeneralTcpCommandTimeout;
            }

            // Waits for the background reader to publish a reply line; the AutoResetEvent lets one
            // waiter through per signal.
            var result = _printAckData.AckDataReadySignal.WaitOne(originalTimeout);

            var Locked = false;
            PrintAckData LocalPrintAckData = null;

            try
            {
                Monitor.Enter(LocalPrintAckData = _printAckData, ref Locked);
                if (_printAckData.LatestAckData != null)
                {
                    bytes = _printAckData.LatestAckData;
                    tickCount = _printAckData.LatestAckTick;
                    ex = _printAckData.CheckAckDataException;
                    // Taking the reply resets the slot, so each reply is handed to only one
                    // reader.
                    _printAckData.Reset();
                }
                if (tickCount == 0)
                    tickCount = DateTime.UtcNow.Ticks;
            }
            finally
            {
                if (Locked)
                    Monitor.Exit(LocalPrintAckData);
            }

            _lastActivityTime = System.DateTime.Now;

            // An exception recorded by the reader takes priority over a timeout; both drop the
            // connection before throwing.
            if (ex != null)
            {
                Disconnect();
                throw ex;
            }

            // If the signal fired but the slot is empty, null is returned without an exception.
            if (!result && bytes == null)
            {
                Disconnect();
                throw new TimeoutException("Timeout waiting for printer response.");
            }

            return bytes;
        }

        /// <summary>
        /// Reads the string from the TCP client stream.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <returns>Returns the string read (might be empty string) or null none in the stream.</returns>
        protected string ReadTcpClientStreamString(int timeout)
        {
            long tickCount;
            byte[] buff = ReadTcpClientStreamBytes(timeout, out tickCount);

            if (buff != null)
            {
                return System.Text.Encoding.UTF8.GetString(buff, 0, buff.Length);
            }
            else
            {
                return null;
            }
        }

        #region "event -- print job complete"

        /// <summary>
        /// Event handler called when TCP data is received with 'print complete' from the printer.
        /// </summary>
        public event TcpConnectionEventHandler PrintCompleteAckEventHandler;

        /// <summary>
        /// Notifies the application for print complete.
        /// </summary>
        /// <param name="outputData">The output data.</param>
        /// <param name="result">The result.</param>
        private void NotifyPrintComplete(byte[] outputData, string result)
        {
            // Handlers run on the background reader thread, while that thread holds the lock on
            // the TcpClient.
            if (PrintCompleteAckEventHandler != null)
            {
                TcpRequest tcpRequest = new TcpRequest(TcpCommandEnum.PrintCompleteAck,
                    null, null, outputData, new string[] { result }, TcpFtpCommandResultEnum.Success);
                TcpConnectionEventArgs args = new TcpConnectionEventArgs(tcpRequest,
                        ThisUtils.GetResourceString("TCPCMD_PRINTCOMPLETEACK"));
                PrintCompleteAckEventHandler(this, args);
            }
        }
        #endregion

        #region "printer acknowledgement data reader"

        /// <summary>
        /// A single-slot mailbox between the background reader and the command caller; access is
        /// guarded by locking this instance.
        /// </summary>
        internal class PrintAckData
        {
            public byte[] LatestAckData { get; set; }
            public AutoResetEvent AckDataReadySignal = new AutoResetEvent(false);
            public Exception CheckAckDataException { get; set; }
            public long LatestAckTick { get; set; }

            public void Reset()
            {
                AckDataReadySignal.Reset();
                LatestAckData = null;
                CheckAckDataException = null;
                LatestAckTick = 0;
            }
        }

        private System.ComponentModel.BackgroundWorker _checkPrintAckDataWorker = null;
        /// <summary>
        /// Created once and reused across reconnects, so the reader and callers always share the
        /// same lock object.
        /// </summary>
        private PrintAckData _printAckData = new PrintAckData();

        private void StartPrintAckDataCheck()
        {
            _checkPrintAckDataWorker = new System.ComponentModel.BackgroundWorker();
            _checkPrintAckDataWorker.WorkerSupportsCancellation = true;
            _checkPrintAckDataWorker.WorkerReportsProgress = false;
            _checkPrintAckDataWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_checkPrintAckDataWorker_RunWorkerCompleted);
            _checkPrintAckDataWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_checkPrintAckDataWorker_DoWork);
            // The worker captures the current client; the worker stops when that client
            // disconnects, even if the field is replaced later.
            _checkPrintAckDataWorker.RunWorkerAsync(_tcpClient);

            // DoEvents pumps Windows messages on the calling thread.
            Application.DoEvents();   // Allow thread scheduling
        }

        /// <summary>
        /// Handles the DoWork event of the _checkPrintAckDataWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void _checkPrintAckDataWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var checkPrintAckDataWorker = sender as System.ComponentModel.BackgroundWorker;
            var tcpClient = e.Argument as TcpClient;

            // waiting forever unless the worker being cancelled or the TCP client been disconnected (by normal or abnormal reason)
            if (tcpClient == null) return;

            bool IsLocked;
            int available;
            long now;
            int bytesRead, bytesRecieved;
            int parseStart, parseFinish;
            int pending = 0;
            string ackString;
            byte[] buffer = new byte[512];
            TcpClient LocalTCPClient = null;

            // Polls for data instead of blocking on Read, so a cancel request is noticed within
            // one check interval.
            while (!checkPrintAckDataWorker.CancellationPending && tcpClient.Connected)
            {
                available = 0;
                try
                {
                    available = tcpClient.Available;
                }
                catch { }

                if (available <= 0)
                {
                    // waiting until 'CommunicationTimeout.AckDataThreadCheckInterval' ms to check acknowledgement byte stream
                    System.Threading.Thread.Sleep(CommunicationTimeout.AckDataThreadCheckInterval);
                }
                else
                {
                    IsLocked = false;
                    try
                    {
                        // The worker locks the TcpClient, not PrintAckData, so its writes to the
                        // mailbox are not synchronised with the caller's lock.
                        Monitor.Enter(LocalTCPClient = tcpClient, ref IsLocked);
                        _printAckData.CheckAckDataException = null;
                        now = System.DateTime.UtcNow.Ticks;

                        // read the byte stream into the buffer
                        Array.Clear(buffer, pending, buffer.Length - pending);
                        bytesRecieved = pending;
                        pending = 0;

                        try
                        {
                            while (available > 0)
                            {
                                // Grows the buffer to exactly fit; for example, 500 bytes held
                                // plus 100 available gives a 600-byte buffer.
                                if (bytesRecieved + available > buffer.Length)
                                {
                                    // resize buffer because no enough space.
                                    byte[] tempBuffer;
                                    tempBuffer = new byte[bytesRecieved + available];
                                    buffer.CopyTo(tempBuffer, 0);
                                    buffer = tempBuffer;
                                }

                                // Read may return fewer bytes than available; the loop continues
                                // until Available reports 0.
                                bytesRead = _tcpClientStream.Read(buffer, bytesRecieved, available);
                                bytesRecieved += bytesRead;
                                available = tcpClient.Available;
                            }

                            parseStart = 0;
                            parseFinish = 0;
                            while (parseFinish < bytesRecieved)
                            {
                                // find the start of an ack 
                                while ((parseStart < bytesRecieved) && (buffer[parseStart] == 0))
                                {
                                    parseStart++;
                                }
                                parseFinish = parseStart;

                                // find the end of the ack (line feed not followed by another line feed or carriage return)
                                while (parseFinish < bytesRecieved)
                                {
                                    parseFinish++;
                                    if ((buffer[parseFinish - 1] == '\n') &&
                                        ((parseFinish == bytesRecieved) ||
                                         ((buffer[parseFinish] != '\n') && (buffer[parseFinish] != '\r'))))
                                    {
                                        break;
                                    }
                                }

                                // keep a trailing line without any line feed for the next read
                                if ((parseFinish > parseStart) &&
                                    (Array.IndexOf(buffer, (byte)'\n', parseStart, parseFinish - parseStart) < 0))
                                {
                                    pending = parseFinish - parseStart;
                                    Array.Copy(buffer, parseStart, buffer, 0, pending);
                                    break;
                                }

                                if (parseFinish > parseStart)
                                {
                                    byte[] ackData = new byte[parseFinish - parseStart];
                                    Array.Copy(buffer, parseStart, ackData, 0, ackData.Length);
                                    ackString = Encoding.UTF8.GetString(ackData);
                                    var ackLine = ackString.TrimEnd('\n', '\r');

                                    // Print-complete lines go to the event instead of the mailbox,
                                    // so they never satisfy a waiting command.
                                    if (ackLine.Equals("ACK-Print Complete", StringComparison.OrdinalIgnoreCase))
                                    {
                                        NotifyPrintComplete(ackData, ackString);
                                    }
                                    else if (ackLine.StartsWith("ACK-Print Complete Ex-", StringComparison.OrdinalIgnoreCase))
                                    {
                                        NotifyPrintComplete(ackData, ackString);
                                    }
                                    else if (ackLine.Equals("ACK-Purge Complete", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // ignore this because it's not from the printhead
                                    }
                                    else
                                    {
                                        // A newer reply overwrites an unread older one; only the
                                        // latest is kept.
                                        _printAckData.LatestAckTick = now;
                                        _printAckData.LatestAckData = ackData;
                                        _printAckData.AckDataReadySignal.Set();
                                    }

                                    parseStart = parseFinish;
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // Recording the error and ending the worker makes the completion
                            // handler disconnect and the next reader rethrow it.
                            _printAckData.CheckAckDataException = exc;
                            e.Cancel = true;
                            e.Result = exc;
                            return;
                        }
                        // Data that arrives after the read loop is picked up on the next pass of
                        // the outer loop.
                        available = 0;
                    }
                    finally
                    {
                        if (IsLocked)
                            Monitor.Exit(LocalTCPClient);
                    }
                }
            }
        }

        private void _checkPrintAckDataWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A worker of an earlier connection leaves the current connection and its worker alone.
            if (sender != _checkPrintAckDataWorker)
                return;

            try
            {
                // A worker that ended by cancellation or normal disconnect leaves no Exception
                // result, so the connection is left alone.
                var ex = e.Result as Exception;
                if (ex != null)
                {
                    Disconnect();
                }
            }
            catch
            {
                Disconnect();
            }

            // Clearing the field lets StopPrintAckDataCheck treat the reader as already stopped.
            _checkPrintAckDataWorker = null;
        }

        private void StopPrintAckDataCheck()
        {
            var retries = 10;

            // Waits at most about one second (10 × 100 ms); a worker that is still busy after that
            // is left running.
            while ((retries > 0) && (_checkPrintAckDataWorker != null) && _checkPrintAckDataWorker.IsBusy)
            {
                retries--;
                _checkPrintAckDataWorker.CancelAsync();
                // IsBusy changes only after RunWorkerCompleted runs; without a message loop on
                // this thread that can be delayed.
                Thread.Sleep(100);
            }
        }
        #endregion
    }
}
