/*
 * Receives print jobs over raw TCP on one port. A background listener thread checks for pending
 * connections every 200 ms and gives each accepted client its own thread. That thread streams
 * everything it receives into a new .zpl file under a folder for the port, until the client
 * disconnects, the server stops or TcpPrintTimeout passes. Progress goes to Host.LogRunningStatus
 * and to the events, which fire on the listener or client threads rather than the caller's.
 * StartServer and StopServer coordinate through the _stoppingServer flag, which both loops poll,
 * and client numbers come from a static counter shared by every instance.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.PrintMonitor.Model
{
    public class TcpPrintServer
    {
        //2 minutes timeout
        public const int DefaultTcpPrintTimeout = 120000;

        /// <summary>
        /// Static, so it applies to every instance; it is measured from the start of each client's
        /// receive loop. Example: 120000 ms gives the message "more than 120 seconds".
        /// </summary>
        public static int TcpPrintTimeout = DefaultTcpPrintTimeout;

        #region events

        public event EventHandler TcpServerStarted;
        public event EventHandler TcpServerStopped;
        public event EventHandler TcpClientConnected;
        public event EventHandler TcpClientDisconnected;
        public event EventHandler TcpPrintFileReceived;
        public event EventHandler TcpPrintError;

        #endregion

        #region private members

        /// <summary>
        /// Replaced by the constructor argument.
        /// </summary>
        int _tcpPort = 4000;
        
        Thread _tcpServerThread;

        /// <summary>
        /// Host.TcpPrintFolder, then the port, then a backslash; for example, port 9100 ends in
        /// "9100\".
        /// </summary>
        string _receivedFileFolder;

        /// <summary>
        /// Shared across instances; after Increment, the first client gets 1.
        /// </summary>
        public static int _lastClientIndex = 0;
        /// <summary>
        /// Set by StopServer and read without locking by the listener and client threads.
        /// </summary>
        bool _stoppingServer = false;
        
        #endregion

        public static int GetNextClientIndex()
        {
            return Interlocked.Increment(ref _lastClientIndex);
        }

        #region constructors

        public TcpPrintServer(int tcpPort)
        {
            _tcpPort = tcpPort;
            _receivedFileFolder = Host.TcpPrintFolder + tcpPort.ToString() + "\\";
        }

        #endregion

        public int TcpPort
        {
            get
            {
                return _tcpPort;
            }
        }

        /// <summary>
        /// A thread that has ended is aborted and cleared, so the next StartServer creates a fresh
        /// one.
        /// </summary>
        private bool IsTCPServerRunning() {
            if (_tcpServerThread != null) {
                if (_tcpServerThread.IsAlive) {
                    return true;
                }
                _tcpServerThread.Abort();
                _tcpServerThread = null;
            }

            return false;
        }

        /// <summary>
        /// Returns 1 if already running, 0 if the new thread is alive right after Start, and -1
        /// otherwise. The port is bound later on that thread, so a bind failure is only logged and
        /// followed by TcpServerStopped.
        /// </summary>
        public int StartServer()
        {
            if (IsTCPServerRunning())
            {
                return 1;
            }

            LogRunningStatus(string.Format("Starting TCP Server [Port={0}] ...", _tcpPort));

            _stoppingServer = false;
            _tcpServerThread = new Thread(TcpServerThread);
            _tcpServerThread.Name = "TcpPrintingServer.TcpServerThread." + _tcpPort;
            _tcpServerThread.IsBackground = true;
            _tcpServerThread.Start();
            if (IsTCPServerRunning()) {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Sets the flag, then waits up to 3 s for the listener to leave its 200 ms loop, aborting
        /// it if it is still alive. Client threads are not joined; they see the flag themselves.
        /// </summary>
        public void StopServer()
        {
            if (!IsTCPServerRunning())
            {
                return;
            }

            _stoppingServer = true;

            LogRunningStatus(string.Format("Stopping TCP Server [Port={0}] ...", _tcpPort));

            if (_tcpServerThread != null && !_tcpServerThread.Join(3000))
            {
                _tcpServerThread.Abort();
                _tcpServerThread = null;
            }
        }

        private void TcpServerThread(object parameter)
        {
            TcpListener server = null;
            try
            {
                IPAddress localAddr = IPAddress.Any;
                server = new TcpListener(localAddr, _tcpPort);
                // Stops another socket from binding the same port while this listener holds it.
                server.ExclusiveAddressUse = true;

                // Start listening for client requests.
                server.Start();

                if (TcpServerStarted != null)
                {
                    TcpServerStarted(this, null);
                }

                int clientIndex = 0;
                while (!_stoppingServer)
                {
                    // Check if a client has connected
                    if (server.Pending())
                    {
                        // Accept the connection. 
                        // BLOCKS until a client has connected to the server
                        TcpClient client = server.AcceptTcpClient();
                        clientIndex = GetNextClientIndex();

                        // create a thread to do the actual work
                        Thread t = new Thread(TcpClientThread);
                        t.Name = "TcpPrintingServer.TcpClientThread";
                        // Passes the client and its index as an object array, the shape
                        // TcpClientThread unpacks; these threads are not marked as background,
                        // unlike the listener.
                        t.Start(new object[] { client, clientIndex });
                    }

                    //sleep 200ms and check new request
                    Thread.Sleep(200);

                }//end of while

            }
            catch (Exception ex)
            {
                LogRunningStatus("TcpPrinting Server Exception !!! " + ex.ToString());
            }
            finally
            {
                if (server != null)
                {
                    server.Stop();
                    server = null;
                    server = null;
                }
            }

            // Raised after the listener is closed, whether the loop ended normally or through an
            // exception.
            if (TcpServerStopped != null)
            {
                TcpServerStopped(this, null);
            }
        }

        private void LogRunningStatus(string log)
        {
            Host.LogRunningStatus("  " + log);
        }

        /// <summary>
        /// Expects an object[] of { TcpClient, int client index }.
        /// </summary>
        public void TcpClientThread(object parameter)
        {
            object[] objs = parameter as object[];

            TcpClient client = objs[0] as TcpClient;
            int clientIndex = (int)objs[1];

            DataEventArgs endArgs = null;
            // Captured before the socket closes, for use in the log and event arguments.
            string remoteEndpoint = client.Client.RemoteEndPoint.ToString();

            try
            {
                LogRunningStatus(string.Format("  Client #{0} accepted [IP={1} Port={2}]",
                                                 clientIndex, remoteEndpoint, _tcpPort));

                if (TcpClientConnected != null)
                {
                    TcpClientConnected(this, new DataEventArgs(new object[] { clientIndex, remoteEndpoint, _tcpPort }));
                }

                FileIOUtility.CreateFolder(_receivedFileFolder);
                // Local time (12-hour hh), then the client index as 8 hex digits; for example,
                // client 26 ends in "_0000001A.zpl".
                string filePath = _receivedFileFolder + DateTime.Now.ToString("yyMMddhhmm_")
                                       + clientIndex.ToString("X8") + ".zpl";

                long fileLen = 0;
                using (NetworkStream netStream = client.GetStream())
                {
                    using (FileStream fs = File.OpenWrite(filePath))
                    {
                        // Loop to receive all the data from client
                        byte[] buffer = new byte[1024];
                        DateTime verifyTimeOut = System.DateTime.Now;
                        while (!_stoppingServer)
                        {
                            // Drains the bytes already available in 1 KB chunks; a zero-byte read
                            // ends the drain. A stop request during a drain aborts the job, while
                            // a stop between drains ends the loop and counts as a received file.
                            while (netStream.CanRead && netStream.DataAvailable)
                            {
                                if (_stoppingServer)
                                {
                                    throw new Exception("Print aborted because server unexpectedly stopped.");
                                }

                                int data = netStream.Read(buffer, 0, buffer.Length);
                                if (data == 0)
                                {
                                    break;
                                }
                                fs.Write(buffer, 0, data);
                            }

                            // The loop ends when the client has closed the connection (all data
                            // sent). Otherwise it sleeps 250 ms and retries until TcpPrintTimeout
                            // has passed.
                            if (!TcpClientWrapper.IsConnected(client, true))
                            {
                                break;
                            }
                            else
                            {
                                // verifyTimeOut is never reset, so a job still sending data after
                                // TcpPrintTimeout fails anyway.
                                TimeSpan duration = System.DateTime.Now - verifyTimeOut;
                                if (duration.TotalMilliseconds >= TcpPrintServer.TcpPrintTimeout)
                                {
                                    throw new TimeoutException(string.Format("Tcp Print timeout - more than {0} seconds.",
                                                                             TcpPrintServer.TcpPrintTimeout / 1000));
                                }
                                Thread.Sleep(250 /*miliseconds*/);
                            }
                        }

                        // Read before the stream closes.
                        fileLen = fs.Length;

                        // close the stream and the file
                        fs.Close();
                        netStream.Close();
                    }//using fs

                }//using netStream

                LogRunningStatus(string.Format("  Client #{0} - file received: {1} [Len={2}]",
                                                 clientIndex, filePath, fileLen));


                // Success arguments: index, endpoint, port, file path and length.
                endArgs = new DataEventArgs(new object[] { clientIndex, remoteEndpoint, _tcpPort, filePath, fileLen });
                //notify
                if (TcpPrintFileReceived != null)
                {
                    TcpPrintFileReceived(this, endArgs);
                }
               
            }
            catch (Exception exc)
            {
                // Error arguments hold only the index and the exception; this same object later
                // goes to TcpClientDisconnected.
                endArgs = new DataEventArgs(new object[] { clientIndex, exc });

                LogRunningStatus(string.Format("  Client #{0} failed to receive file\n{1}",
                                                 clientIndex, exc.ToString()));

                //notify
                if (TcpPrintError != null)
                {
                    TcpPrintError(this, endArgs);
                }
            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                    client = null;
                }
            }

            // Logged and raised after success or failure, so disconnect handlers must accept
            // either argument shape.
            LogRunningStatus(string.Format("  Client #{0} disconnected",
                                                 clientIndex));

            if (TcpClientDisconnected != null)
            {
                TcpClientDisconnected(this, endArgs);
            }
        }
    }
}
