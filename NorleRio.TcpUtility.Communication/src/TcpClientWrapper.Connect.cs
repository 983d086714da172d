/*
 * Opens and checks the printer connection. Connect runs the blocking TcpClient.Connect on a
 * background thread and waits for it up to the given timeout. It then sets up the stream, starts
 * the background reader and needs a welcome message containing "Connected to " before it returns
 * true. IsConnected tests the socket, optionally with a non-blocking probe, and a false result
 * calls Disconnect, which clears the client so the next Connect can build a new one. Exceptions
 * from the connect thread travel back in _connectThreadException and are rethrown on the caller's
 * thread.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using NorleRio.TcpUtility.Communication.Properties;

namespace NorleRio.TcpUtility.Communication
{
    public partial class TcpClientWrapper
    {
        /// <summary>
        /// Written by the connect thread and read by Connect after Join or after the 100 ms pause;
        /// it is reset before each attempt.
        /// </summary>
        private Exception _connectThreadException;

        /// <summary>
        /// Only stores settings; no connection is made until Connect. cmdTimeout becomes the
        /// stream's read and write timeout and the wait for the welcome message.
        /// </summary>
        public void Initialize(string serverAddress, int port = 4000, int cmdTimeout = 5000)
        {
            this._serverAddress = serverAddress;
            this._port = port;
            this._cmdTimeout = cmdTimeout;

            this._lastActivityTime = DateTime.MinValue;
        }

        public bool Connect(out String welcomeMessage, int timeout)
        {
            welcomeMessage = null;

            // A connection that is already live returns true at once, with welcomeMessage left
            // null.
            if (this.IsConnected(true))
            {
                return true;
            }

            this._lastActivityTime = DateTime.MinValue;

            if (this._tcpClient == null)
            {
                this._tcpClient = new TcpClient();
            }

            _connectThreadException = null;
            Thread thread = new Thread(new ThreadStart(BeginConnectThread));
            thread.IsBackground = true;
            thread.Start();

            // keep on waiting until the connection is established or the user cancel the connection
            bool bRet = thread.Join(timeout);
            if (bRet)
            {
                // A refused or failed connection recorded by BeginConnectThread is rethrown here.
                if (_connectThreadException != null)
                {
                    throw _connectThreadException;
                }

                thread.Abort();
                Thread.Sleep(100);

                if (this._tcpClient.Connected)
                {
                    this._tcpClient.NoDelay = true;
                    // The stream must exist before StartPrintAckDataCheck, because the reader
                    // reads from _tcpClientStream. The reader in turn must run before the welcome
                    // read, which only waits on the reply slot the reader fills.
                    this._tcpClientStream = this._tcpClient.GetStream();
                    this._tcpClientStream.WriteTimeout = this._cmdTimeout;
                    this._tcpClientStream.ReadTimeout = this._cmdTimeout;

                    // check any printer responses in case of interruptions above
                    this.StartPrintAckDataCheck();

                    // read printer initial response information - added on Oct 8, 2015
                    welcomeMessage = this.ReadTcpClientStreamString(this._cmdTimeout);
                    // Without "Connected to " in the reply, or with no reply within _cmdTimeout,
                    // the connection is dropped and an exception is thrown.
                    if (welcomeMessage != null && welcomeMessage.IndexOf("Connected to ") >= 0)
                    {
                        return true;
                    }
                }

                this.Disconnect();

                throw new Exception("No response message received. May not be a valid NorleRio printer.");
            }
            else
            {
                // After the abort, the 100 ms pause gives the connect thread's abort handler time
                // to record an exception and close the client; if it did, that exception is thrown
                // instead of TimeoutException.
                thread.Abort();
                Thread.Sleep(100);
                if (_connectThreadException != null)
                {
                    throw _connectThreadException;
                }
                throw new TimeoutException("Connection timeout (" + this._serverAddress + ":" + this._port + ")");
            }
        }

        private void BeginConnectThread()
        {
            // The client is captured so the thread keeps using this instance even if Disconnect
            // clears the field meanwhile.
            TcpClient client = this._tcpClient;
            try
            {
                // have to use 60-seconds timeout if system default doesn't take timeout settings
                client.Connect(_serverAddress, _port);
            }
            catch (ThreadAbortException ex)
            {
                _connectThreadException = ex;
                // ResetAbort lets the thread end normally after the abort, and closing the client
                // drops the pending connection attempt.
                Thread.ResetAbort();
                try
                {
                    if (client != null)
                    {
                        client.Close();
                    }
                }
                catch           // we may just ignore any other exceptions here
                {
                }
            }
            catch (Exception ex)
            {
                _connectThreadException = ex;
            }
        }

        /// <summary>
        /// Checks without the probe, but a false result still calls Disconnect.
        /// </summary>
        private bool WasConnected()
        {
            return this.IsConnected(false);
        }

        public bool IsConnected(bool sendBlankPacketTest)
        {
            bool isConnected = false;

            try
            {
                if (this._tcpClient != null && this._tcpClient.Client != null && this._tcpClient.Connected)
                {
                    Socket socket = this._tcpClient.Client;
                    // Connected reflects the state after the last I/O, so without the probe a peer
                    // that has gone can still read as connected.
                    isConnected = socket.Connected;

                    if (isConnected)
                    {
                        if (sendBlankPacketTest)
                        {
                            /* check .NET help for detailed information about connecting state:
                             * SelectRead   return true if: 
                             *      client has Listened, and a connection request is pending, OR
                             *      data is available for reading; OR
                             *      the connection is closed, reset, or terminated;
                             * SelectWrite  return true if:
                             *      processing a Connect, and connection has succeeded; OR
                             *      data can be sent;
                             * SelectError  return true if:
                             *      processing a Connect, and the connection attempt failed; OR
                             *      OutOfBandDataAvailable; OR
                             *      connection close, reset, or terminated.
                             * 
                             * call to SetSocketOption, GetSocketOption, IOControl are also indications of activities
                             * 
                             * the best test is to send a zero length packet to the socket to test connection state
                             * 
                             */

                            bool originalBlocking = socket.Blocking;
                            try
                            {
                                Byte[] sampleBytes = new Byte[1];

                                socket.Blocking = false;

                                // Poll waits 1 microsecond. A readable socket whose Peek returns
                                // zero bytes means the peer closed the connection, and Peek leaves
                                // any data in place for the background reader.
                                if (socket.Poll(1, SelectMode.SelectRead) && socket.Receive(sampleBytes, SocketFlags.Peek) == 0)
                                {
                                    isConnected = false;
                                }

                                if (isConnected)
                                {
                                    socket.Send(sampleBytes, 0, SocketFlags.None);
                                    if (!socket.Connected)
                                    {
                                        isConnected = false;
                                    }
                                }

                                this._lastActivityTime = DateTime.Now;
                            }
                            catch (SocketException socketEx)
                            {
                                // WouldBlock from the non-blocking socket means the call could not
                                // finish at once, not that the link is gone.
                                if (!socketEx.NativeErrorCode.Equals((int)SocketError.WouldBlock))
                                {
                                    isConnected = false;
                                }
                            }
                            finally
                            {
                                try
                                {
                                    // The blocking mode is put back even when the probe threw;
                                    // failing to restore it counts as disconnected.
                                    socket.Blocking = originalBlocking;
                                }
                                catch
                                {
                                    isConnected = false;
                                }

                                if (!this._tcpClient.Connected)
                                {
                                    isConnected = false;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                isConnected = false;
            }

            // Any negative result tears down the reader, the stream and the client.
            if (!isConnected)
            {
                this.Disconnect();
            }

            return isConnected;
        }

        /// <summary>
        /// Stops the reader, then closes the stream and the client and clears both fields. Errors
        /// are swallowed, so it can be called when nothing is open.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                this.StopPrintAckDataCheck();

                if (this._tcpClientStream != null)
                {
                    this._tcpClientStream.Close();
                    this._tcpClientStream = null;
                }
                if (this._tcpClient != null)
                {
                    this._tcpClient.Close();
                    this._tcpClient = null;
                }
            }
            catch
            {
            }
        }
    }
}
