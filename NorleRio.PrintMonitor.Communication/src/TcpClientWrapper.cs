/*
 * Keeps one TCP session to a printer and turns its byte stream into request/reply exchanges plus
 * print-complete events. Connect opens the socket on a helper thread with a time limit, then
 * starts a background worker that reads incoming bytes, splits them into line-feed-terminated
 * lines, raises PrintCompleteAckEventHandler for print-complete lines and stores the other lines
 * in the shared PrintAckData holder. SendTcpCommand clears that holder, writes the command and
 * waits on its signal for the next stored line. _connectLock serializes connecting, connection
 * checks and teardown, and send, read or worker failures end in Disconnect, so Connect must
 * succeed again before further commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;

namespace NorleRio.PrintMonitor.Communication
{
    /// <summary>
    /// Wraps around the TcpClient to simplify TCP communication including checking of connect status and sending/receiving/acknowledging of data.    
    /// </summary>
    public class TcpClientWrapper
    {
        /// <summary>
        /// Port used until Initialize supplies another; being static it is shared by every
        /// instance.
        /// </summary>
        public static int DEFAULT_TCP_PORT = 4000;
        /// <summary>
        /// DateTime.MinValue means no activity since the last Initialize or connection attempt;
        /// successful checks, writes and reads move it to the local time.
        /// </summary>
        private DateTime _lastActivityTime = DateTime.MinValue;

        private TcpClient _tcpClient;
        private NetworkStream _tcpClientStream;
        private string _serverAddress;
        private int _port;

        /// <summary>
        /// Guards _tcpClient and _tcpClientStream across the connect thread, connection checks and
        /// teardown.
        /// </summary>
        private object _connectLock = new object();
        /// <summary>
        /// Set by the connect thread and read by Connect after the join, carrying the thread's
        /// failure back to the caller's thread.
        /// </summary>
        private Exception _connectThreadException;

        /// <summary>
        /// ACK data check background thread and data holder
        /// </summary>
        private BackgroundWorker _checkPrintAckDataWorker = null;
        /// <summary>
        /// Filled by the reader worker and waited on and emptied by ReadTcpClientStreamBytes; it
        /// holds only the most recent reply line.
        /// </summary>
        private PrintAckData _printAckData = new PrintAckData();

        /// <summary>
        /// occurs after printer completes the current print job and sends the ACK message.
        /// </summary>
        public event TcpConnectionEventHandler PrintCompleteAckEventHandler;

        /// <summary>
        /// Default constructor don't automatically try to connect with old server settings.
        /// </summary>
        public TcpClientWrapper()
        {
            _serverAddress = String.Empty;
            _port = DEFAULT_TCP_PORT;
        }

        /// <summary>
        /// Gets the last time that a TCP command or communication occurred.
        /// </summary>
        public DateTime LastActivityTime
        {
            get
            {
                return _lastActivityTime;
            }
            protected set
            {
                _lastActivityTime = value;
            }
        }

        /// <summary>
        /// Sets the host address and port information.
        /// </summary>
        /// <param name="serverAddress">IP address of printer to connect</param>
        /// <param name="port">TCP port</param> 
        public void Initialize(string serverAddress, int port)
        {
            // Surrounding whitespace is trimmed from the address. New settings take effect only on
            // the next real connection, because Connect returns at once while a live session
            // passes its probe.
            _serverAddress = serverAddress.Trim();
            _port = port;
            _lastActivityTime = DateTime.MinValue;
        }

        /// <summary>
        /// Connects to the TCP server and caller must call Disconnect() before calling this method again to change the printer IP if already connected.
        /// </summary>
        /// <param name="welcomeMessage"></param>
        /// <param name="timeout">The connection timeout in milliseconds</param>
        /// <returns></returns>
        public bool Connect(out string welcomeMessage, int timeout)
        {
            // An already live session returns true at once with welcomeMessage left null.
            welcomeMessage = null;

            // A failed probe also tears down the old client and stream, so the connect thread then
            // builds a new TcpClient.
            if (IsConnected(true)) return true;

            // Connecting runs on a separate background thread so the wait can be bounded here even
            // if the connect attempt itself stalls.
            Thread serverConnectThread = new Thread(BeginConnectThread);
            serverConnectThread.Name = "TcpClientWrapper.Connect";
            serverConnectThread.IsBackground = true;
            serverConnectThread.Start(timeout);

            // The extra 5000 ms lets the thread finish its own timeout handling and store its
            // exception before this side gives up; for example, a timeout of 3000 waits up to 8000
            // ms.
            if (serverConnectThread.Join(timeout + 5000))
            {
                // A failure recorded by the thread, such as its own connect timeout or a refused
                // connection, is rethrown on the caller's thread.
                if (_connectThreadException != null) throw _connectThreadException;

                serverConnectThread.Abort();
                Thread.Sleep(100);

                if (_tcpClient.Connected)
                {
                    // The stream and the reader worker must exist before the welcome is read,
                    // because incoming lines reach ReadTcpClientStreamString only through the
                    // worker filling _printAckData.
                    _tcpClientStream = _tcpClient.GetStream();
                    StartPrintAckDataCheck();

                    welcomeMessage = ReadTcpClientStreamString(CommunicationTimeout.GeneralTcpCommandTimeout);

                    // The first line must contain "Connected to "; anything else, or no line,
                    // drops the session and raises an exception instead of returning false.
                    if (welcomeMessage != null && welcomeMessage.IndexOf("Connected to ") >= 0)
                    {
                        return true;
                    }
                }

                Disconnect();
                throw new Exception("No response message received. May not be a valid NorleRio printer.");
            }

            // Reached when the thread outlived timeout + 5000 ms; after the abort, an exception
            // stored by the thread, possibly the abort itself, takes precedence over the generic
            // timeout.
            serverConnectThread.Abort();
            Thread.Sleep(100);

            if (_connectThreadException != null) throw _connectThreadException;

            throw new TimeoutException("Connection timeout (" + _serverAddress + ":" + _port + ")");
        }

        /// <summary>
        /// Queries identity with GET_SYSTEM_INFORMATION and then the name with PRINTER_NAME=QUERY.
        /// It returns true once the first reply has at least seven comma-separated fields whose
        /// sixth and seventh parse as integers; a name reply with another prefix leaves printerName
        /// null and still returns true. Every exception, including timeouts and disconnects from
        /// either command, is swallowed and yields false, while outputs assigned before the failure
        /// keep their values.
        /// </summary>
        public bool GetPrinterAndPrintheadInfo(out string version, out string printerTypeId, out string serialNo, out string softwareVersion, out string firmwareVersion, out int heads, out int jets, out string printerName)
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
                string cmd = "GET_SYSTEM_INFORMATION\n";
                string ackString;
                long tickCount;
                int index;
                string[] items;

                if (SendTcpCommand(cmd, CommunicationTimeout.GeneralTcpCommandTimeout, out ackString, out tickCount))
                {
                    // Only line endings are removed here; each field is trimmed on its own below.
                    ackString = ackString.Trim(new[] { '\n', '\r' });

                    if (ackString.StartsWith("ACK-SYSTEM_INFORMATION="))
                    {
                        index = ackString.IndexOf('=');
                        ackString = ackString.Substring(index + 1, ackString.Length - index - 1);

                        // Everything after the first '=' is split on commas; for example,
                        // "ACK-SYSTEM_INFORMATION=1,A,S1,2.0,1.1,2,128" gives version "1",
                        // serialNo "S1", heads 2 and jets 128, and extra fields beyond seven are
                        // ignored.
                        items = ackString.Split(',');
                        if (items.Length >= 7)
                        {
                            version = items[0].Trim();
                            printerTypeId = items[1].Trim();
                            serialNo = items[2].Trim();
                            softwareVersion = items[3].Trim();
                            firmwareVersion = items[4].Trim();
                            // int.TryParse accepts surrounding spaces, so these fields need no
                            // Trim; if heads parses but jets does not, heads keeps its value while
                            // the method returns false.
                            if (int.TryParse(items[5], out heads) && int.TryParse(items[6], out jets))
                            {
                                if (SendTcpCommand("PRINTER_NAME=QUERY\n", CommunicationTimeout.GeneralTcpCommandTimeout, out ackString, out tickCount))
                                {
                                    ackString = ackString.Trim(new[] { '\n', '\r' });
                                    if (ackString.StartsWith("ACK-PRINTER_NAME="))
                                    {
                                        index = ackString.IndexOf('=');
                                        // The name is everything after the first '=', so it may
                                        // itself contain '=' or commas.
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
            }

            return false;
        }

        private void BeginConnectThread(object data)
        {
            // Connect passes the timeout boxed as the thread start argument.
            int timeout = (int)data;

            // Holding _connectLock for the whole attempt makes connection checks and Disconnect on
            // other threads wait until this attempt settles.
            lock (_connectLock)
            {
                _lastActivityTime = DateTime.MinValue;
                _connectThreadException = null;

                try
                {
                    // A client is created only when the field is null, which is the case after a
                    // failed connection check or a Disconnect. NoDelay sends short commands at
                    // once, and the 3000 ms send and receive timeouts bound blocking socket calls.
                    if (_tcpClient == null)
                    {
                        _tcpClient = new TcpClient();
                        _tcpClient.NoDelay = true;
                        _tcpClient.SendTimeout = 3000;
                        _tcpClient.ReceiveTimeout = 3000;
                    }

                    // handle connection timeout properly
                    var result = _tcpClient.BeginConnect(_serverAddress, _port, null, null);

                    using (result.AsyncWaitHandle)
                    {
                        // Waiting on the async handle bounds the attempt to timeout milliseconds;
                        // on expiry the client is closed and a TimeoutException is thrown into the
                        // catch below.
                        var success = result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout), false);

                        if (!success)
                        {
                            _tcpClient.Close();

                            throw new TimeoutException("Connection timeout (" + _serverAddress + ":" + _port + ")");
                        }
                        else
                        {
                            // EndConnect rethrows any failure of the completed attempt, such as a
                            // refused connection, into the catch below.
                            _tcpClient.EndConnect(result);
                        }
                    }
                }
                catch (ThreadAbortException ex)
                {
                    // An abort from Connect is stored as the failure and cancelled with
                    // ResetAbort, so the thread can still close the client and leave the lock
                    // normally.
                    _connectThreadException = ex;
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    _connectThreadException = ex;
                }

                // Any recorded failure closes the client; errors from Close are ignored.
                if (_connectThreadException != null)
                {
                    try
                    {
                        if (_tcpClient != null) _tcpClient.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Give a tcp client, test if it is still connected. 
        /// Note: it is OK for tcpClient can be null.
        /// </summary>
        /// <param name="tcpClient"></param>
        /// <param name="sendBlankPacketTest"></param>
        /// <returns>True if the socket is still connected, false otherwise.</returns>
        public static bool IsConnected(TcpClient tcpClient, bool sendBlankPacketTest)
        {
            // Socket.Connected reflects only the last I/O operation, so with sendBlankPacketTest
            // the socket is actively probed as well.
            try
            {
                if (tcpClient != null && tcpClient.Client != null && tcpClient.Connected)
                {
                    /* We are connected. Now test the socket. */
                    System.Net.Sockets.Socket socket = tcpClient.Client;
                    bool connected = socket.Connected;
                    
                    if (connected && sendBlankPacketTest)
                    {
                        // The original blocking mode is saved so the finally block can restore it
                        // after the non-blocking probe.
                        bool blocking = socket.Blocking;
                        try
                        {
                            {
                                byte[] newBuffer = new byte[1];
                                socket.Blocking = false;
                                // Poll with a 1-microsecond wait reports readable both when data
                                // is waiting and when the peer has closed; a Peek returning 0
                                // bytes identifies the close without consuming bytes the reader
                                // worker needs.
                                if (socket.Poll(1, SelectMode.SelectRead))
                                {
                                    if (socket.Receive(newBuffer, SocketFlags.Peek) == 0)
                                    {
                                        connected = false;
                                    }
                                }
                                if (connected)
                                {
                                    // A zero-byte send touches the socket without putting data on
                                    // the stream; a failure either throws or leaves Connected
                                    // false.
                                    socket.Send(newBuffer, 0, SocketFlags.None);
                                    if (!socket.Connected)
                                    {
                                        connected = false;
                                    }
                                }
                            }
                        }
                        catch (SocketException ex)
                        {
                            // Any socket error other than native code 10035 marks the connection
                            // lost; that one code leaves connected unchanged.
                            if (!ex.NativeErrorCode.Equals(10035))
                                connected = false;
                        }
                        finally
                        {
                            // This requires setting connected, as we can run 
                            // into exceptions it ourselves doesn't detect.
                            try
                            {
                                socket.Blocking = blocking;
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
            }
            // A null client, a missing socket, a disconnected state or any exception outside the
            // probe all report false.
            return false;
        }

        /// <summary>
        /// Determines whether this connection is still active and connected.
        /// </summary>
        /// <param name="sendBlankPacketTest">true to send a blank packet to determine whether the server is still alive.</param>
        /// <returns></returns>
        public bool IsConnected(bool sendBlankPacketTest)
        {
            bool rt;
            // Under _connectLock a successful check refreshes LastActivityTime, while a failed one
            // tears the session down at once, stopping the reader worker and releasing the client
            // and stream.
            lock (_connectLock)
            {
                rt = IsConnected(_tcpClient, sendBlankPacketTest);

                if (rt)
                {
                    _lastActivityTime = DateTime.Now;
                }
                else
                {
                    DisconnectInternal();
                }

                return rt;
            }
        }

        private void DisconnectInternal()
        {
            // Both callers hold _connectLock. The reader worker is asked to stop before the stream
            // it reads is closed, and any exception during teardown is swallowed.
            try
            {
                StopPrintAckDataCheck();

                if (_tcpClientStream != null)
                {
                    _tcpClientStream.Close();
                }

                if (_tcpClient != null)
                {
                    _tcpClient.Close();
                }

                _tcpClientStream = null;
                _tcpClient = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disconnects the TCP session from server which server
        /// </summary>
        public void Disconnect()
        {
            // lockHeldByMe tells the finally block whether Monitor.Enter actually took the lock,
            // so Exit runs only for a lock this call holds.
            bool lockHeldByMe = false;

            try
            {

                Monitor.Enter(_connectLock, ref lockHeldByMe);

                DisconnectInternal();
            }
            finally
            {
                if (lockHeldByMe)
                    Monitor.Exit(_connectLock);
            }
        }

        /// <summary>
        /// Sends TCP command to the connected host.
        /// </summary>
        /// <param name="cmdString">The string to send</param>
        /// <param name="timeout"></param>
        /// <param name="ackString"></param>
        /// <returns></returns>
        public bool SendTcpCommand(string cmdString, int timeout, out string ackString, out long tickCount)
        {
            // The command is sent as UTF-8 and the reply line is decoded as UTF-8 with its line
            // ending kept; false means the command was empty or no reply bytes were stored.
            ackString = null;

            byte[] cmdBytes = System.Text.Encoding.UTF8.GetBytes(cmdString);
            byte[] ackBytes = null;
            bool rt = SendTcpCommand(cmdBytes, timeout, out ackBytes, out tickCount);
            if (rt)
            {
                ackString = System.Text.Encoding.UTF8.GetString(ackBytes);
            }

            return rt;
        }

        /// <summary>
        /// Sends TCP command to the connected host.
        /// </summary>
        /// <param name="cmdBytes">The bytes to send</param>
        /// <param name="timeout"></param>
        /// <param name="ackBytes"></param>
        /// <returns></returns>
        public bool SendTcpCommand(byte[] cmdBytes, int timeout, out byte[] ackBytes, out long tickCount)
        {
            ackBytes = null;
            tickCount = 0;

            // A null or empty command sends nothing and returns false without checking the
            // connection.
            if (cmdBytes != null && cmdBytes.Length > 0)
            {
                // Only the check without a probe runs here; if it fails, the session has already
                // been torn down.
                if (!IsConnected(false)) throw new Exception("Tcp socket not connected yet.");

                // reset the data holder before writing command
                lock (_printAckData)
                {
                    // Clearing the holder first keeps a reply line stored after the previous
                    // command returned from being taken as the answer to this one.
                    _printAckData.Reset();    
                }

                // write the command bytes
                try
                {
                    _tcpClientStream.Write(cmdBytes, 0, cmdBytes.Length);
                    _lastActivityTime = DateTime.Now;
                }
                catch (Exception ex)
                {
                    // A failed write ends the session before the error reaches the caller.
                    Disconnect();
                    throw ex;
                }
                

                // do we need to wait for ACK
                ackBytes = ReadTcpClientStreamBytes(timeout, out tickCount);
            }

            // Every non-empty command waits for a reply line, and timeouts or reader errors
            // surface as exceptions from that read, so false here means no reply bytes were
            // stored.
            return (ackBytes != null);
        }

        protected byte[] ReadTcpClientStreamBytes(int originalTimeout, out long tickCount)
        {
            byte[] dataBytes = null;
            Exception ackException = null;
            tickCount = 0;

            int timeout = originalTimeout;
            // Out-of-range timeouts are clamped: a negative value or one above 120000 ms becomes
            // 120000, and 0 becomes the general command timeout; for example, -1 waits up to two
            // minutes.
            if (timeout < 0 || timeout > 120000) timeout = 120000;
            else if (timeout == 0) timeout = CommunicationTimeout.GeneralTcpCommandTimeout;

            // The AutoResetEvent is set by the reader worker when it stores a reply line, and it
            // resets itself when this wait is released.
            bool signaled = _printAckData.AckDataReadySignal.WaitOne(timeout);

            lock (_printAckData)
            {
                // The stored line, its arrival tick and any worker exception are taken and the
                // holder is reset under one lock, so they come from the same stored reply.
                if (_printAckData.LatestAckData != null)
                {
                    dataBytes = _printAckData.LatestAckData;
                    tickCount = _printAckData.LatestAckTick;

                    ackException = _printAckData.CheckAckDataException;
                    _printAckData.Reset();
                }

                // Without a stored tick the current UTC time is used, so a normal return always
                // carries a nonzero tickCount.
                if (tickCount == 0) tickCount = DateTime.UtcNow.Ticks;
            }

            _lastActivityTime = DateTime.Now;


            // A stored reader exception ends the session and is rethrown to the caller.
            if (ackException != null)
            {
                Disconnect();
                
                throw ackException;
            }

            // Only the case of no signal and no data counts as a timeout; a signal with no stored
            // line returns null, which SendTcpCommand reports as false.
            if (!signaled && dataBytes == null)
            {
                Disconnect();
                throw new TimeoutException("Timeout waiting for printer response.");
            }

            return dataBytes;
        }

        /// <summary>
        /// Used for the welcome line in Connect; it returns null when no reply bytes were stored,
        /// and timeouts still throw.
        /// </summary>
        protected string ReadTcpClientStreamString(int timeout)
        {
            long tickCount;
            byte[] ackBytes = ReadTcpClientStreamBytes(timeout, out tickCount);

            if (ackBytes != null)
            {
                return Encoding.UTF8.GetString(ackBytes, 0, ackBytes.Length);
            }

            return null;
        }

        private void NotifyPrintComplete(byte[] outputData, string result)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot cause a null invocation. It runs on the reader worker's thread and
            // receives the raw line bytes and the decoded line with its line ending.
            var eh = PrintCompleteAckEventHandler;
            if (eh != null)
            {
                TcpRequest req = new TcpRequest(TcpCommandEnum.TCPCMD_GENERAL, null, null, outputData, new[] { result }, TcpFtpCommandResultEnum.Success);
                TcpConnectionEventArgs args = new TcpConnectionEventArgs(req, ThisUtils.GetResourceString("TCPCMD_PRINTCOMPLETEACK"));
                eh.Invoke(this, args);
            }
        }


        private void StartPrintAckDataCheck()
        {
            // A new worker is created for each connection and bound to the current _tcpClient, so
            // it stops when that client disconnects or when cancellation is requested.
            _checkPrintAckDataWorker = new BackgroundWorker();
            _checkPrintAckDataWorker.WorkerSupportsCancellation = true;
            _checkPrintAckDataWorker.WorkerReportsProgress = false;
            _checkPrintAckDataWorker.RunWorkerCompleted += _checkPrintAckDataWorker_RunWorkerCompleted;
            _checkPrintAckDataWorker.DoWork += _checkPrintAckDataWorker_DoWork;

            _checkPrintAckDataWorker.RunWorkerAsync(_tcpClient);
            System.Windows.Forms.Application.DoEvents();
        }

        void _checkPrintAckDataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            TcpClient tcpClient = e.Argument as TcpClient;

            if (tcpClient == null) return;

            // The 512-byte buffer grows when needed and is kept across reads, because its first
            // pending bytes carry an unfinished line into the next read.
            var dataBytes = new byte[512];
            int pending = 0;

            // The loop polls Available instead of blocking in Read and sleeps
            // AckDataThreadCheckInterval when idle, so cancellation and disconnection are noticed
            // between polls.
            while (!worker.CancellationPending && tcpClient.Connected)
            {
                int dataLength = 0;
                try
                {
                    dataLength = tcpClient.Available;
                }
                catch
                {
                    // we've probably been disconnected so just use the default of zero
                }

                if (dataLength <= 0)
                {
                    Thread.Sleep(CommunicationTimeout.AckDataThreadCheckInterval);
                }
                else
                {
                    lock (tcpClient)
                    {
                        _printAckData.CheckAckDataException = null;
                        
                        // why using UtcNow instead of Now? beginning of the new DST period throws off client side tick counter
                        var tick = DateTime.UtcNow.Ticks;

                        // Bytes after the carried-over partial line are zeroed, and the line
                        // splitter below skips zero bytes at the start of a line.
                        Array.Clear(dataBytes, pending, dataBytes.Length - pending);
                        int totalCount = pending;
                        pending = 0;
                        try
                        {
                            while (dataLength > 0)
                            {
                                // When the carried bytes plus the new bytes exceed the buffer, it
                                // is replaced by one exactly large enough that keeps the earlier
                                // content; for example, 500 carried bytes and 100 available give a
                                // 600-byte buffer.
                                if (totalCount + dataLength > dataBytes.Length)
                                {
                                    // just in case exception is thrown which we can't control
                                    var tempBytes = new byte[totalCount + dataLength];
                                    dataBytes.CopyTo(tempBytes, 0);
                                    dataBytes = tempBytes;
                                }

                                // Read may return fewer bytes than requested, so Available is
                                // checked again until it drops to zero.
                                int count = _tcpClientStream.Read(dataBytes, totalCount, dataLength);
                                totalCount += count;

                                dataLength = tcpClient.Available;
                            }

                            int lineEnd = 0, lineStart = 0;
                            while (lineEnd < totalCount)
                            {
                                while (lineStart < totalCount && dataBytes[lineStart] == 0) lineStart++;
                                lineEnd = lineStart; // don't assign lineStart here, lineStart has been advanced before this
                                while (lineEnd < totalCount)
                                {
                                    lineEnd++;
                                    // A line ends after a line feed that is not followed by
                                    // another CR or LF, so a run of line endings stays with its
                                    // line; for example, "A\n\r\nB\n" splits into "A\n\r\n" and
                                    // "B\n".
                                    if (dataBytes[lineEnd - 1] == 0x0A && (lineEnd == totalCount || (dataBytes[lineEnd] != 0x0A && dataBytes[lineEnd] != 0x0D))) break;
                                }

                                // keep a trailing line without any line feed for the next read
                                if (lineEnd > lineStart && Array.IndexOf(dataBytes, (byte)0x0A, lineStart, lineEnd - lineStart) < 0)
                                {
                                    // A final segment with no line feed is moved to the buffer
                                    // start and counted in pending, to be completed by the next
                                    // read; for example, "ACK-OK\nACK-" dispatches "ACK-OK\n" and
                                    // carries the 4 bytes "ACK-".
                                    pending = lineEnd - lineStart;
                                    Array.Copy(dataBytes, lineStart, dataBytes, 0, pending);
                                    break;
                                }

                                if (lineEnd > lineStart)
                                {
                                    var newBytes = new byte[lineEnd - lineStart];
                                    Array.Copy(dataBytes, lineStart, newBytes, 0, newBytes.Length);

                                    string ackString = System.Text.Encoding.UTF8.GetString(newBytes);
                                    // Line endings are stripped only for classification; the
                                    // stored and reported data keep them.
                                    string ackLine = ackString.TrimEnd(new[] { '\n', '\r' });

                                    // Print-complete lines, either exact or with the "Ex-" prefix
                                    // and compared case-insensitively, go only to the event and
                                    // never answer a waiting command.
                                    if (ackLine.Equals("ACK-Print Complete", StringComparison.OrdinalIgnoreCase))
                                    {
                                        NotifyPrintComplete(newBytes, ackString);
                                    }
                                    else if (ackLine.StartsWith("ACK-Print Complete Ex-", StringComparison.OrdinalIgnoreCase))
                                    {
                                        NotifyPrintComplete(newBytes, ackString);
                                    }
                                    else if (ackLine.Equals("ACK-Purge Complete", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // ignored for now                                 
                                    }
                                    else
                                    {
                                        // this is ACK data
                                        _printAckData.LatestAckTick = tick;
                                        // Each other line overwrites the previous one, so when
                                        // several arrive in one read the waiting command sees only
                                        // the last.
                                        _printAckData.LatestAckData = newBytes;
                                        _printAckData.AckDataReadySignal.Set();
                                    }

                                    lineStart = lineEnd;
                                }
                            }

                          
                        }
                        catch (Exception ex)
                        {
                            // A read or parse failure is stored for the waiting command, marks the
                            // worker as cancelled and ends the loop; RunWorkerCompleted then tears
                            // the session down.
                            _printAckData.CheckAckDataException = ex;
                            e.Cancel = true;

                            // reduce race condition as before, there's a chance we will stop abnormally without informing the print monitor
                            e.Result = ex;
                            break;
                        }

                        dataLength = 0;
                    }
                }
            }
        }

        void _checkPrintAckDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker of an earlier connection leaves the current connection and its worker alone.
            if (sender != _checkPrintAckDataWorker) return;

            // Reading Result from a worker that set Cancel throws InvalidOperationException, so
            // after a worker failure it is the catch that calls Disconnect; a normal exit has no
            // Result and leaves the session alone.
            try
            {
                var err = e.Result as Exception;
                if (err != null)
                {
                    Disconnect();
                }
            }
            catch
            {
                Disconnect();
            }

            // Clearing the field lets StopPrintAckDataCheck skip a finished worker.
            _checkPrintAckDataWorker = null;
        }

        private void StopPrintAckDataCheck()
        {
            // Cancellation is requested up to three times, 100 ms apart, so teardown waits at most
            // about 300 ms and may return while the worker is still finishing its current pass.
            var count = 3;
            while (count > 0 && _checkPrintAckDataWorker != null && _checkPrintAckDataWorker.IsBusy)
            {
                count--;
                _checkPrintAckDataWorker.CancelAsync();
                Thread.Sleep(100);
            }
        }
   
        internal class PrintAckData
        {
            /// <summary>
            /// Set by the worker when it stores a reply line; because it resets automatically, one
            /// released wait consumes one signal.
            /// </summary>
            public AutoResetEvent AckDataReadySignal = new AutoResetEvent(false);
            public byte[] LatestAckData { get; set; }
            public Exception CheckAckDataException { get; set; }
            public long LatestAckTick { get; set; }

            /// <summary>
            /// Clears the signal, data, error and tick together so the holder reads as empty.
            /// </summary>
            public void Reset()
            {
                AckDataReadySignal.Reset();
                LatestAckData = null;
                CheckAckDataException = null;
                LatestAckTick = 0;
            }
        }
    }
}
