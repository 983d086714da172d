/*
 * Client for a server that exchanges UTF-8 messages ending in line feeds. Connect runs the
 * blocking socket connect on a background thread bounded by a timeout. It then starts a
 * BackgroundWorker that polls the socket, reads whatever bytes are available and stores the last
 * complete message in a single shared slot. The first message must contain "Connected to ".
 * SendTcpCommand clears the slot, writes the command and waits by checking the slot every 100 ms.
 * IsConnected probes the socket and calls Disconnect when the probe fails. Disconnect closes and
 * nulls the stream and client, so Connect must run again before any further send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
    public class DatabaseServerTcpClient
    {
        /// <summary>
        /// Leaves the server address empty, so Initialize or the other constructor must supply one
        /// before Connect.
        /// </summary>
        public DatabaseServerTcpClient()
        {
            Initialize(String.Empty, 4002, 5000);
        }
        public DatabaseServerTcpClient(string serverAddress, int port = 4002, int cmdTimeout = 5000)
        {
            Initialize(serverAddress, port, cmdTimeout);
        }

        #region TCP Client Setup

        private System.Net.Sockets.TcpClient _tcpClient;
        private System.Net.Sockets.NetworkStream _tcpClientStream;
        private string _serverAddress;
        private int _port;
        private int _cmdTimeout;

        /// <summary>
        /// Reset by Initialize and Connect, and updated after writes, reads and successful socket
        /// probes.
        /// </summary>
        private DateTime _lastActivityTime = DateTime.MinValue;

        /// <summary>
        /// Only stores settings and does not touch an existing connection. The new address or port
        /// takes effect on the next Connect.
        /// </summary>
        public void Initialize(string serverAddress, int port = 4002, int cmdTimeout = 5000)
        {
            _serverAddress = serverAddress;
            _port = port;
            _cmdTimeout = cmdTimeout;
            _lastActivityTime = DateTime.MinValue;
        }

        /// <summary>
        /// Written by BeginConnectThread and read by Connect after the thread is joined or aborted.
        /// </summary>
        private System.Exception _connectThreadException;
        /// <summary>
        /// Returns true at once if a probe shows a live connection. A failed probe calls
        /// Disconnect, which nulls _tcpClient, so a fresh TcpClient is created below. The timeout
        /// bounds only the socket connect; the welcome read uses _cmdTimeout. Failures throw
        /// instead of returning false.
        /// </summary>
        public bool Connect(out string welcomeMessage, int timeout)
        {
            welcomeMessage = null;
            if (IsConnected(true)) return true;

            _lastActivityTime = DateTime.MinValue;

            if (_tcpClient == null)
            {
                _tcpClient = new System.Net.Sockets.TcpClient();
            }

            _connectThreadException = null;

            System.Threading.Thread beginConnectThread = new System.Threading.Thread(BeginConnectThread);
            beginConnectThread.Name = "DatabaseServerTcpClient.BeginConnectThread";
            beginConnectThread.IsBackground = true;
            beginConnectThread.Start();
            // The join succeeds when the thread has finished, either connected or having stored an
            // exception.
            if (beginConnectThread.Join(timeout))
            {
                if (_connectThreadException != null) throw _connectThreadException;
                beginConnectThread.Abort();
                System.Threading.Thread.Sleep(100);
                if (_tcpClient.Connected)
                {
                    _tcpClient.NoDelay = true;
                    _tcpClientStream = _tcpClient.GetStream();
                    
                    _tcpClientStream.WriteTimeout = _cmdTimeout;
                    _tcpClientStream.ReadTimeout = _cmdTimeout;
                    // The worker must be running before the welcome read, because
                    // ReadTcpClientStreamBytes only waits for the worker to fill
                    // _latestServerAckData.
                    StartServerAckDataCheck();
                    welcomeMessage = ReadTcpClientStreamString(_cmdTimeout);
                    if (welcomeMessage != null && welcomeMessage.IndexOf("Connected to ") >= 0)
                    {
                        return true;
                    }
                }
                // Reached when the socket did not connect or the welcome text lacked the expected
                // marker.
                Disconnect();
                throw new System.Exception("No response message received. May not be a valid server.");
            }
            else
            {
                beginConnectThread.Abort();
                System.Threading.Thread.Sleep(100);
                if (_connectThreadException != null) throw _connectThreadException;
                throw new System.TimeoutException("Connection timeout (" + _serverAddress + ":" + _port + ")");
            }
        }

        /// <summary>
        /// Copies _tcpClient into a local so the catch block closes the same instance being
        /// connected. ResetAbort stops the abort exception from being raised again at the end of
        /// the catch.
        /// </summary>
        private void BeginConnectThread()
        {
            System.Net.Sockets.TcpClient client = _tcpClient;
            try
            {
                client.Connect(_serverAddress, _port);
            }
            catch (System.Threading.ThreadAbortException abortEx)
            {
                _connectThreadException = abortEx;
                System.Threading.Thread.ResetAbort();
                try
                {
                    if (client != null) client.Close();
                }
                catch { }
            }
            catch (System.Exception ex)
            {
                _connectThreadException = ex;
            }
        }

        /// <summary>
        /// Checks the socket without sending the zero-byte probe.
        /// </summary>
        private bool WasConnected()
        {
            return IsConnected(false);
        }

        /// <summary>
        /// Poll in SelectRead mode is true when data is waiting or the peer has closed the socket.
        /// A closed socket therefore reads as readable with Available 0, which gives false. Any
        /// false result also calls Disconnect, so checking the connection can tear it down.
        /// </summary>
        public bool IsConnected(bool sendBlankPacketTest)
        {
            bool result = false;
            try
            {
                if (_tcpClient != null && _tcpClient.Client != null && _tcpClient.Connected)
                {
                    result = !_tcpClient.Client.Poll(1, System.Net.Sockets.SelectMode.SelectRead) || _tcpClient.Client.Available != 0;

                    // Detect socket closes - do this when it is for the first time; otherwise, let the automatic detection handle clode socket
                    if (result && sendBlankPacketTest)
                    {
                        System.Net.Sockets.Socket sock = _tcpClient.Client;
                        // The original blocking mode is restored in finally, because stream reads
                        // and writes depend on it for their timeouts.
                        bool blockingState = sock.Blocking;
                        try
                        {
                            byte[] tmp = new byte[1];

                            sock.Blocking = false;
                            if (sock.Poll(1, System.Net.Sockets.SelectMode.SelectRead))
                            {
                                sock.Receive(tmp, 0, 0, System.Net.Sockets.SocketFlags.Peek);
                            }
                            // A zero-byte send in non-blocking mode makes the socket report a
                            // broken connection without sending any payload.
                            sock.Send(tmp, 0, System.Net.Sockets.SocketFlags.None);
                            result = sock.Connected;
                            _lastActivityTime = DateTime.Now;
                        }
                        catch (System.Net.Sockets.SocketException ex)
                        {
                            // 10035 == WSAEWOULDBLOCK
                            if (!ex.NativeErrorCode.Equals(10035)) result = false;
                        }
                        finally
                        {
                            try
                            {
                                sock.Blocking = blockingState;
                            }
                            catch
                            {
                                result = false;
                            }
                            if (!_tcpClient.Connected)
                            {
                                result = false;
                            }
                        }
                    }
                }
            }
            catch
            {
                result = false;
            }
            if (!result) Disconnect();
            return result;
        }

        /// <summary>
        /// Cancellation is only requested here; the worker loop exits on its next check or once the
        /// client is no longer connected. All exceptions are swallowed, and the null checks let
        /// this be called repeatedly.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                StopPrintAckDataCheck();
                if (_tcpClientStream != null)
                {
                    _tcpClientStream.Close();
                    _tcpClientStream = null;
                }
                if (_tcpClient != null)
                {
                    _tcpClient.Close();
                    _tcpClient = null;
                }
            }
            catch { }
        }        
        #endregion

        #region TCP Send/Receive

        /// <summary>
        /// Encodes and decodes UTF-8. ackString stays null when the byte overload returns false.
        /// </summary>
        public bool SendTcpCommand(string cmdString, out string ackString, out int timeElapsed, int timeout)
        {
            ackString = null;

            byte[] cmdBytes = Encoding.UTF8.GetBytes(cmdString);
            byte[] ackBytes = null;

            bool result = SendTcpCommand(cmdBytes, out ackBytes, out timeElapsed, timeout);
            if (result)
            {
                ackString = System.Text.Encoding.UTF8.GetString(ackBytes);
            }
            return result;
        }

        /// <summary>
        /// Throws if not connected, and rethrows a write failure after disconnecting. Clearing the
        /// slot under the lock stops a message that arrived before this send from being taken as
        /// the reply.
        /// </summary>
        public bool SendTcpCommand(byte[] cmdBytes, out byte[] ackBytes, out int timeElapsed, int timeout)
        {
            if (!WasConnected()) throw new System.Exception("Tcp socket not connected yet.");

            int startTick = Environment.TickCount;
            int readTick = 0;

            lock (_tcpClient)
            {
                _latestServerAckData = null;
                _latestServerAckDataTick = 0;
            }

            #region Send
            try
            {
                _tcpClientStream.Write(cmdBytes, 0, cmdBytes.Length);
                _lastActivityTime = DateTime.Now;
            }
            catch (System.Exception ex)
            {
                try
                {
                    Disconnect();
                }
                catch { } //ignore
                throw ex;
            }
            #endregion
             
            #region Receive
            readTick = 0;
            ackBytes = ReadTcpClientStreamBytes(timeout, out readTick);
            
            // Measured from before the write to the tick when the worker received the data. For
            // example, startTick 1000 and readTick 1350 give 350. With startTick int.MaxValue-100
            // and readTick int.MinValue+50, the second branch gives 100+50=150.
            timeElapsed = ((readTick > startTick) ? readTick - startTick :
                           ((int.MaxValue - startTick) + (readTick - int.MinValue))); //Tick rolls back from int.MaxValue to int.MinValue
            return (ackBytes != null);
            #endregion
        }

        /// <summary>
        /// A timeout of 0 means _cmdTimeout, and a negative one means 120000 ms. The slot is
        /// checked every 100 ms, so a 250 ms timeout waits through 300 ms. The message is taken and
        /// the slot cleared under the same lock the worker holds while writing. tickCount is the
        /// worker's receive tick, or the current tick when nothing was taken.
        /// </summary>
        protected byte[] ReadTcpClientStreamBytes(int timeout, out int tickCount)
        {
            byte[] result = null;
            tickCount = 0;

            if (timeout == 0) timeout = _cmdTimeout;
            if (timeout < 0) timeout = 120000; //2 mins
            int timeElapsed = 0;

            while (timeElapsed < timeout)
            {
                if (_latestServerAckData != null) break;

                System.Threading.Thread.Sleep(100);
                timeElapsed += 100;
            }

            lock (_tcpClient)
            {
                if (_latestServerAckData != null)
                {
                    result = _latestServerAckData;
                    tickCount = _latestServerAckDataTick;

                    _latestServerAckData = null;
                    _latestServerAckDataTick = 0;
                }
                
                if (tickCount == 0) tickCount = Environment.TickCount;
            }

            _lastActivityTime = DateTime.Now;

            //Throw timeout exception
            if (result == null && timeElapsed >= timeout) throw new System.TimeoutException("No response from DB Server - timeout.");

            return result;
        }

        protected string ReadTcpClientStreamString(int timeout)
        {
            int tickCount;
            byte[] result = ReadTcpClientStreamBytes(timeout, out tickCount);

            if (result != null)
            {
                return System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
            }
            return null;
        }

        #endregion

        #region On-demand Server Ack Data check
        /// <summary>
        /// A new worker is created on each successful socket connect in Connect.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _checkServerAckDataWorker = null;
        /// <summary>
        /// Single-slot mailbox: the worker overwrites it with each complete message, and readers
        /// take the value and set it back to null. Only the last message of a burst survives.
        /// </summary>
        private byte[] _latestServerAckData = null;
        private int _latestServerAckDataTick = 0;

        private void StartServerAckDataCheck()
        {
            _checkServerAckDataWorker = new System.ComponentModel.BackgroundWorker();
            _checkServerAckDataWorker.WorkerSupportsCancellation = true;
            _checkServerAckDataWorker.WorkerReportsProgress = false;
            _checkServerAckDataWorker.RunWorkerCompleted += _checkServerAckDataWorker_RunWorkerCompleted;
            _checkServerAckDataWorker.DoWork += _checkServerAckDataWorker_DoWork;
            _checkServerAckDataWorker.RunWorkerAsync(_tcpClient);
            System.Windows.Forms.Application.DoEvents(); //So the background worker can run
        }

        /// <summary>
        /// Every 25 ms while not cancelled and still connected, this reads all Available bytes into
        /// a buffer that grows as needed. It holds the lock on the client object, the same lock
        /// SendTcpCommand and ReadTcpClientStreamBytes use.
        /// </summary>
        private void _checkServerAckDataWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            System.Net.Sockets.TcpClient checkTcpClient = e.Argument as System.Net.Sockets.TcpClient;
            if (checkTcpClient == null) return;

            while(!worker.CancellationPending && checkTcpClient.Connected)
            {
                byte[] newData = null;
                int newDataLen = _tcpClient.Available;
                int newDataLenRead = 0;
                if (newDataLen > 0)
                {
                    lock (checkTcpClient)
                    {
                        int newDataTick = Environment.TickCount;
                        try
                        {
                            while (newDataLen > 0)
                            {
                                if (newData == null || newDataLenRead + newDataLen > newData.Length)
                                {
                                    //data was not intialized or is not large enough to hold what's available
                                    byte[] tmpNewData = new byte[newDataLenRead + newDataLen];
                                    if (newData != null) newData.CopyTo(tmpNewData, 0);
                                    newData = tmpNewData;
                                }

                                int len = _tcpClientStream.Read(newData, newDataLenRead, newDataLen);
                                newDataLenRead += len;
                                newDataLen = _tcpClient.Available;
                            }
                            //Check CR/LF
                            int i = 0;
                            int eoi = 0;
                            // Splits the buffer into messages: it skips leading zero bytes, then
                            // advances to a line feed not followed by another line feed or a
                            // carriage return, or to the buffer end. For example, "A\n\nB\n"
                            // yields "A\n\n" and then "B\n", line endings included. Only "B\n"
                            // stays in the slot.
                            while (i < newData.Length)
                            {
                                while (eoi < newData.Length && newData[eoi] == 0) eoi++;
                                i = eoi;
                                while (i < newData.Length)
                                {
                                    i++;
                                    if (newData[i - 1] == 0x0A && (i == newData.Length || (i < newData.Length && newData[i] != 0x0A) && newData[i] != 0x0D))
                                        break;
                                }
                                if (i > eoi)
                                {
                                    byte[] latestData = new byte[i - eoi];
                                    Array.Copy(newData, eoi, latestData, 0, latestData.Length);
                                    
                                    _latestServerAckDataTick = newDataTick;
                                    _latestServerAckData = latestData;
                                    eoi = i;
                                }
                            }
                        }
                        catch(System.Exception ex)
                        {
                            // Ends the worker with the exception as its result. Setting Cancel
                            // makes RunWorkerCompleted see it as cancelled and disconnect.
                            e.Cancel = true;
                            e.Result = ex;
                            return;
                        }
                        newDataLen = 0;
                    }
                }
                System.Threading.Thread.Sleep(25);
            }
        }

        /// <summary>
        /// Disconnects only when DoWork cancelled itself or failed. If the loop simply ends because
        /// cancellation was requested or the client dropped, nothing is cleaned up here.
        /// </summary>
        private void _checkServerAckDataWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Exception ex = e.Cancelled ? null : e.Error ?? e.Result as Exception;
            if (e.Cancelled || ex != null)
            {
                Disconnect();
                _checkServerAckDataWorker = null;
            }
        }

        /// <summary>
        /// Requests cancellation without waiting for the worker to stop.
        /// </summary>
        private void StopPrintAckDataCheck()
        {
            if (_checkServerAckDataWorker != null && _checkServerAckDataWorker.IsBusy)
            {
                _checkServerAckDataWorker.CancelAsync();
            }
        }
        #endregion
    }
}
