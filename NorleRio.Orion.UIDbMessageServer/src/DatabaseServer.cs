/*
 * Runs three request sources, started in order by StartDBServer. The first is a TCP listener with
 * one thread per client that reads newline-ended request lines. The second is a UDP multicast
 * responder that answers server searches. The third is a set of job file watchers that feed a
 * queue read by a fixed number of worker threads. The TCP and job file paths both call
 * ProcessRequest. It resolves the printer, reads the database row, fills the template message,
 * sends it to every target printer and waits for the printer jobs to finish. _tcpListener and
 * _multicastClient double as stop signals: each receive loop ends once its field no longer refers
 * to the object it was started with. The job queue object is the lock and monitor for the queue,
 * the in-process list and _jfwRunning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    /// <summary>
    /// The DB message server. Printers ask it for a message by data ID: a TCP client (the printer,
    /// or the operator tablet for it) sends "REMOTE_MESSAGE &lt;SN&gt; &lt;data ID&gt;\n"; the
    /// server reads the database row of that data ID, fills the mapped template message with it,
    /// sends the message (and its fonts) to the printer, builds it there when PrintItOnSend is
    /// set, and answers one line: "ACK-&lt;message name&gt; ..." or "ACK-ERROR: &lt;reason&gt;".
    /// Printers find the server by a UDP multicast search ("Orion DB Server Search: ...", answered
    /// with "Orion DB Server ID: &lt;ServerID&gt;"), and job files dropped in watched folders make
    /// the same requests. Everything is reported through the events below; their data is read by
    /// position (DBServerForm's handlers).
    /// </summary>
    public class DatabaseServer
    {
        #region Constants
        /// <summary>
        /// First word of each TCP request, matched without regard to case.
        /// </summary>
        public const string REMOTE_MESSAGE_REQUEST = "REMOTE_MESSAGE";
        /// <summary>
        /// Everything after this prefix is the searcher's ID. The match is case-sensitive.
        /// </summary>
        public const string MULTICAST_SEARCH_REQUEST = "Orion DB Server Search: ";
        /// <summary>
        /// {0} is the ServerID, and the reply ends with a newline.
        /// </summary>
        public const string MULTICAST_SEARCH_RESPONSE = "Orion DB Server ID: {0}\n";
        public const string ACK_PREFIX = "ACK-";
        /// <summary>
        /// Error replies also start with ACK_PREFIX, so success cannot be told from ACK_PREFIX
        /// alone. Job file processing counts failures by this longer prefix.
        /// </summary>
        public const string ACK_ERROR_PREFIX = "ACK-ERROR: ";
        private const string DEFAULT_SERVER_LOCATION_NAME = "DBServer";
        /// <summary>
        /// Subfolder of a watched folder that receives job files with a failed request.
        /// </summary>
        private const string JOB_FILE_ERROR_FOLDER = "Error";
        #endregion

        #region Variables
        private DatabaseServerSetting _setting = null;
        /// <summary>
        /// Used directly as the prefix of the log file name pattern.
        /// </summary>
        private string _logFolder;
        private BufferedFileLog _fileLog = null;
        /// <summary>
        /// Captured from the calling thread and copied onto each worker thread by ApplyCultureInfo.
        /// </summary>
        private CultureInfo _cultureInfo = null;
        /// <summary>
        /// Several client and job threads can send at once, so it is incremented with Interlocked.
        /// </summary>
        private int _messageCount = 0;

        /// <summary>
        /// Non-null exactly while the server runs: IsRunning tests it. The accept thread loops only
        /// while the field still refers to its own listener.
        /// </summary>
        private TcpListener _tcpListener = null;
        /// <summary>
        /// Locked on itself. The accept thread adds clients, each client thread removes its own,
        /// and StopTcpServer closes and clears them all.
        /// </summary>
        private readonly List<TcpClient> _tcpClients = new List<TcpClient>();

        /// <summary>
        /// Plays the same role for the multicast receive thread as _tcpListener does for the accept
        /// thread.
        /// </summary>
        private UdpClient _multicastClient = null;

        /// <summary>
        /// Replaced at each StartJFWServer, so edits to the setting file take effect on the next
        /// start.
        /// </summary>
        private DBServerJobFileWatcherManager _jfwManager = null;
        private readonly List<FileSystemWatcher> _fileSystemWatchers = new List<FileSystemWatcher>();
        /// <summary>
        /// Pairs of file path and watcher. Guarded, together with _jobFilesInProcess and
        /// _jfwRunning, by locking this queue, which is also the monitor the worker threads wait
        /// on.
        /// </summary>
        private readonly Queue<KeyValuePair<string, DBServerJobFileWatcher>> _jobFileQueue = new Queue<KeyValuePair<string, DBServerJobFileWatcher>>();
        /// <summary>
        /// Paths that are queued or being processed. An entry is removed only after its file has
        /// been handled.
        /// </summary>
        private readonly List<string> _jobFilesInProcess = new List<string>();
        private List<Thread> _jobFileThreads = new List<Thread>();
        /// <summary>
        /// Read and written under the queue lock by EnqueueJobFile, the workers and StopJFWServer.
        /// </summary>
        private bool _jfwRunning = false;
        #endregion

        #region Events
        public event EventHandler MulticastServerStarted;
        public event EventHandler MulticastServerStopped;
        public event EventHandler MulticastRequestReceived;
        public event EventHandler MulticastRequestResponsed;
        public event EventHandler TcpServerStarted;
        public event EventHandler TcpServerStopped;
        public event EventHandler TcpClientConnected;
        public event EventHandler TcpClientDisconnected;
        public event EventHandler TcpClientRequestReceived;
        public event EventHandler TcpClientRequestResponsed;
        public event EventHandler RequestProgressInfoPublish;
        public event EventHandler JFWServerStarted;
        public event EventHandler JFWServerStopped;
        public event EventHandler<DataEventArgs> JFWServerInfo;
        public event EventHandler JFWJobFileDetected;
        public event EventHandler JFWRequestReceived;
        public event EventHandler JFWRequestResponsed;
        public event EventHandler JFWJobFileProcessed;

        /// <summary>
        /// Most events are raised on the server's background threads, so handlers that touch UI
        /// must marshal. The data is wrapped in a DataEventArgs, and a null sender becomes the
        /// server.
        /// </summary>
        private void RaiseEvent(EventHandler handler, object sender, object data)
        {
            if (handler != null)
            {
                handler(sender ?? this, new DataEventArgs(data));
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Messages sent to printers since the server object was created.
        /// </summary>
        public int MessageSent
        {
            // Read without a lock; the value may lag an increment running on another thread.
            get { return _messageCount; }
        }
        #endregion

        #region Server location
        /// <summary>
        /// Reads the "folder" property of the "General" item of the definition file. A value
        /// without ':' and not starting with "\\" is relative to the definition file's folder. A
        /// missing or unreadable file or an empty value gives that folder + "DBServer".
        /// </summary>
        public static string GetDBServerLocation(string dbServerDefinitionFile)
        {
            string folder = string.Empty;
            // The base for relative folders and for the default "DBServer" folder.
            string basePath = FileIOUtility.GetPathNameFromFullPath(dbServerDefinitionFile);

            try
            {
                if (File.Exists(dbServerDefinitionFile))
                {
                    XmlSetting xmlDef = new XmlSetting();
                    xmlDef.Load(dbServerDefinitionFile, true);
                    PropertyList general = xmlDef.GetItem("General");
                    if (general != null)
                    {
                        folder = general.GetProperty("folder", string.Empty).Trim();
                        // For example, "Srv\Data" becomes the definition file's folder +
                        // "Srv\Data". "D:\Srv", "\\host\share" and "/srv" are kept as written.
                        if (!string.IsNullOrEmpty(folder) && folder.IndexOf(':') < 0
                            && !folder.StartsWith(@"\\") && !folder.StartsWith("/"))
                        {
                            folder = basePath + folder;
                        }
                    }
                }
            }
            catch { }

            // Covers a missing file, a missing "General" item, a blank value and a read failure
            // swallowed above.
            if (string.IsNullOrEmpty(folder))
            {
                folder = basePath + DEFAULT_SERVER_LOCATION_NAME;
            }

            return FileIOUtility.NormalizeFolderName(folder);
        }

        /// <summary>
        /// Keeps the other items of an existing definition file. Failures are thrown.
        /// </summary>
        public static void SaveDBServerLocation(string newLocation, string dbServerDefinitionFile)
        {
            // Loading first keeps whatever else the file holds; only the "folder" property is set.
            XmlSetting xmlDef = new XmlSetting();
            if (File.Exists(dbServerDefinitionFile))
            {
                xmlDef.Load(dbServerDefinitionFile, true);
            }
            PropertyList general = xmlDef.AddItem("General");
            general.SetProperty("folder", newLocation);
            xmlDef.Save(dbServerDefinitionFile);
        }
        #endregion

        #region Initialize, start and stop
        /// <summary>
        /// The log file is created once; a later call with another folder keeps it until Cleanup.
        /// </summary>
        public void Initialize(DatabaseServerSetting setting, string logFolder)
        {
            // The setting object is kept by reference, not copied.
            _setting = setting;
            _logFolder = FileIOUtility.NormalizeFolderName(logFolder);
            // Only the first call creates the log, so a different logFolder in a later call does
            // not move it.
            if (_fileLog == null)
            {
                _fileLog = new BufferedFileLog(_logFolder + "DBServer_{0}.log", 1024 * 1024);
            }
            // Captured only at the first Initialize; a later language change needs
            // UpdateCultureInfo.
            if (_cultureInfo == null) UpdateCultureInfo();
        }

        public void Cleanup()
        {
            // After this, LogData writes nothing until Initialize creates a new log.
            if (_fileLog != null)
            {
                _fileLog.Close();
                _fileLog = null;
            }
        }

        /// <summary>
        /// The server's threads format their texts in the culture of the caller's thread at this
        /// call (the UI language).
        /// </summary>
        public void UpdateCultureInfo()
        {
            _cultureInfo = Thread.CurrentThread.CurrentUICulture;
        }

        private void ApplyCultureInfo()
        {
            if (_cultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = _cultureInfo;
            }
        }

        public void LogData(string text, bool flushToFile = false)
        {
            // Nothing is logged before Initialize or while the setting's LogOperation is off.
            if (_setting != null && _setting.LogOperation && _fileLog != null)
            {
                _fileLog.LogData(text, flushToFile);
            }
        }

        public bool IsRunning()
        {
            return _tcpListener != null;
        }

        /// <summary>
        /// The TCP server must start (its failure is thrown); the multicast responder and the job
        /// file watchers report their own failures through their events.
        /// </summary>
        public void StartDBServer(DatabaseServerSetting setting, string logFolder)
        {
            // A second start while running is ignored, and its arguments are not applied.
            if (IsRunning()) return;

            Initialize(setting, logFolder);
            LogData(string.Format("Starting DB message server \"{0}\" ({1})...", _setting.ServerID, _setting.ServerFolder), false);

            // The TCP server starts first because its failure throws and aborts the start. The
            // other two only report their failures, so the server runs without them.
            StartTcpServer();
            StartMulticastServer();
            StartJFWServer();
        }

        public void StopDBServer()
        {
            if (!IsRunning()) return;

            // Stops in the reverse order of starting. The TCP listener is cleared last, so
            // IsRunning stays true until then.
            StopJFWServer();
            StopMulticastServer();
            StopTcpServer();
            LogData("DB message server stopped.", true);
        }
        #endregion

        #region TCP server
        private void StartTcpServer()
        {
            // Listens on every local address at the configured port.
            TcpListener listener = new TcpListener(IPAddress.Any, _setting.TcpPort);
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                LogData("TCP server failed to start - " + ex.Message, true);
                // The data is the exception. _tcpListener is still null, so IsRunning stays false.
                RaiseEvent(TcpServerStopped, this, ex);
                throw;
            }
            // Assigned only after Start succeeded, which makes the server count as running.
            _tcpListener = listener;

            Thread thread = new Thread(TcpAcceptThread);
            thread.Name = "DatabaseServer.TcpAcceptThread";
            thread.IsBackground = true;
            // Passing the listener lets the thread notice when StopTcpServer has replaced the
            // field.
            thread.Start(listener);

            LogData("TCP server started on port " + _setting.TcpPort, false);
            RaiseEvent(TcpServerStarted, this, new object[] { _setting.ServerID, ((IPEndPoint)listener.LocalEndpoint).Address.ToString() });
        }

        private void StopTcpServer()
        {
            // The field is cleared before Stop. The blocked AcceptTcpClient then throws and the
            // loop ends, and any later check of the loop condition also fails.
            TcpListener listener = _tcpListener;
            _tcpListener = null;
            if (listener != null)
            {
                listener.Stop();
            }

            lock (_tcpClients)
            {
                foreach (TcpClient client in _tcpClients)
                {
                    // Closing a client ends its thread's blocking Read, so each client thread runs
                    // its finally block.
                    try { client.Close(); } catch { }
                }
                _tcpClients.Clear();
            }

            RaiseEvent(TcpServerStopped, this, null);
        }

        private void TcpAcceptThread(object state)
        {
            TcpListener listener = state as TcpListener;
            while (listener == _tcpListener)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch
                {
                    // The listener was stopped.
                    break;
                }

                // Registered before its thread starts, so a stop that happens now still closes it.
                lock (_tcpClients) _tcpClients.Add(client);
                Thread thread = new Thread(TcpClientThread);
                thread.Name = "DatabaseServer.TcpClientThread";
                thread.IsBackground = true;
                thread.Start(client);
            }
        }

        /// <summary>
        /// Greets the client with "Connected to ..." (what DatabaseServerTcpClient checks for), then
        /// answers each request line with one response line.
        /// </summary>
        private void TcpClientThread(object state)
        {
            // Makes texts formatted on this thread use the captured UI culture.
            ApplyCultureInfo();

            TcpClient client = state as TcpClient;
            IPEndPoint endPoint = client.Client.RemoteEndPoint as IPEndPoint;
            string clientAddress = endPoint.Address.ToString();
            string clientName = endPoint.ToString();
            Exception error = null;

            // The sender is the TcpClient, not the server. Data is { client address, remote port
            // }.
            RaiseEvent(TcpClientConnected, client, new object[] { clientAddress, endPoint.Port });
            LogData("Client connected - " + clientName, false);

            try
            {
                // Sends each short reply line at once, without Nagle batching.
                client.NoDelay = true;
                NetworkStream stream = client.GetStream();
                // The greeting is sent before any request is read.
                WriteLine(stream, string.Format("Connected to Orion DB Server {0}", _setting.ServerID));

                // Bytes pile up until '\n' and the whole line is decoded only then. A request
                // split across reads therefore arrives whole, several requests in one read are
                // handled one by one, and a multi-byte UTF-8 character cut by a read boundary
                // stays intact.
                List<byte> line = new List<byte>();
                byte[] buffer = new byte[4096];
                int count;
                // Read returns 0 when the client closes its side, which ends the loop without an
                // error.
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (buffer[i] != (byte)'\n')
                        {
                            line.Add(buffer[i]);
                            continue;
                        }

                        // For example, "REMOTE_MESSAGE P01 A17\r\n" becomes "REMOTE_MESSAGE P01
                        // A17". Bytes left after the last '\n' when the client closes are never
                        // processed.
                        string request = Encoding.UTF8.GetString(line.ToArray()).Trim('\r', '\0', ' ');
                        line.Clear();
                        // Blank lines get no reply.
                        if (request.Length == 0) continue;

                        RaiseEvent(TcpClientRequestReceived, client, new object[] { clientName, request });
                        LogData(clientName + " < " + request, false);

                        PropertyList properties;
                        // Runs on this client's thread, so each client gets its replies in order.
                        // A client's next request waits until the previous one has finished
                        // sending to the printer.
                        string response = ProcessRequest(request, out properties);

                        WriteLine(stream, response);
                        LogData(clientName + " > " + response, true);
                        // Data is { client name, request, reply, properties from ProcessRequest }.
                        RaiseEvent(TcpClientRequestResponsed, client, new object[] { clientName, request, response, properties });
                    }
                }
            }
            catch (Exception ex)
            {
                // A connection closed by the server's own stop is no error.
                if (IsRunning()) error = ex;
            }
            finally
            {
                // Runs on every exit path. The disconnect event's error is null for a normal close
                // and for a close caused by stopping.
                lock (_tcpClients) _tcpClients.Remove(client);
                try { client.Close(); } catch { }
                LogData("Client disconnected - " + clientName, false);
                RaiseEvent(TcpClientDisconnected, client, new object[] { clientName, error });
            }
        }

        private static void WriteLine(NetworkStream stream, string text)
        {
            // Each line is UTF-8 and ends with '\n', matching the reader above.
            byte[] bytes = Encoding.UTF8.GetBytes(text + "\n");
            stream.Write(bytes, 0, bytes.Length);
        }
        #endregion

        #region Multicast (server search) responder
        /// <summary>
        /// Joins the multicast group on the adapter named by ServerNIC (all adapters when it is
        /// empty or not found).
        /// </summary>
        private void StartMulticastServer()
        {
            // The empty name means all adapters.
            string nicName = _setting.ServerNIC ?? string.Empty;
            IPAddress nicAddress = IPAddress.Any;
            try
            {
                if (!string.IsNullOrEmpty(nicName))
                {
                    // The first adapter whose Description matches ServerNIC, ignoring case,
                    // supplies the interface address.
                    foreach (NetworkInterface nic in PrinterDetector.GetNICAdapters(nicName, true))
                    {
                        if (nic.Description.Equals(nicName, StringComparison.OrdinalIgnoreCase))
                        {
                            nicAddress = PrinterDetector.GetIPv4Address(nic);
                            break;
                        }
                    }
                }
                // An adapter without a usable IPv4 address falls back to joining on all adapters.
                if (nicAddress == IPAddress.None) nicAddress = IPAddress.Any;

                // An invalid group IP throws here and is reported through the outer catch.
                IPAddress groupAddress = IPAddress.Parse(_setting.MulticastGroupIP);
                UdpClient udpClient = new UdpClient();
                // ReuseAddress is set before Bind so other sockets on this machine can bind the
                // same group port.
                udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udpClient.ExclusiveAddressUse = false;
                // Bound to the group port on every address, so it receives whatever is sent to the
                // group.
                udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, _setting.MulticastGroupPort));
                try
                {
                    if (nicAddress == IPAddress.Any) udpClient.JoinMulticastGroup(groupAddress);
                    else udpClient.JoinMulticastGroup(groupAddress, nicAddress);
                }
                catch
                {
                    // Releases the bound socket before the outer catch reports the failure.
                    udpClient.Close();
                    throw;
                }
                udpClient.Ttl = 16;
                // Assigned just before the thread starts, so its loop condition holds from the
                // first pass.
                _multicastClient = udpClient;

                Thread thread = new Thread(MulticastReceiveThread);
                thread.Name = "DatabaseServer.MulticastReceiveThread";
                thread.IsBackground = true;
                thread.Start(udpClient);

                LogData(string.Format("UDP server started on {0}:{1}", _setting.MulticastGroupIP, _setting.MulticastGroupPort), false);
                // Data is five strings: { ServerID, NIC name, interface address, group IP, group
                // port }.
                RaiseEvent(MulticastServerStarted, this, new string[] { _setting.ServerID, nicName, nicAddress.ToString(),
                    _setting.MulticastGroupIP, _setting.MulticastGroupPort.ToString() });
            }
            catch (Exception ex)
            {
                LogData("UDP server failed to start - " + ex.Message, true);
                // Data is { status, exception }. The start goes on without the responder.
                RaiseEvent(MulticastServerStopped, this, new object[] { GetMulticastStatus(), ex });
            }
        }

        private void StopMulticastServer()
        {
            UdpClient udpClient = _multicastClient;
            // Cleared before Close, so the receive thread's failing Receive ends its loop.
            _multicastClient = null;
            if (udpClient != null)
            {
                try { udpClient.Close(); } catch { }
                // Raised only when the responder was running. Data is { status } with no
                // exception, unlike the start failure.
                RaiseEvent(MulticastServerStopped, this, new object[] { GetMulticastStatus() });
            }
        }

        private string GetMulticastStatus()
        {
            return string.Format("Group IP={0} Port={1}", _setting.MulticastGroupIP, _setting.MulticastGroupPort);
        }

        /// <summary>
        /// Answers "Orion DB Server Search: &lt;id&gt;" to the group, where the searcher listens;
        /// anything else on the group (the server's own answers among them) is ignored.
        /// </summary>
        private void MulticastReceiveThread(object state)
        {
            ApplyCultureInfo();

            UdpClient udpClient = state as UdpClient;
            while (udpClient == _multicastClient)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = udpClient.Receive(ref remote);
                }
                catch
                {
                    break;
                }

                // Trailing NUL padding is removed before the case-sensitive prefix test.
                string request = Encoding.UTF8.GetString(data).TrimEnd('\0');
                if (!request.StartsWith(MULTICAST_SEARCH_REQUEST)) continue;

                // For example, "Orion DB Server Search: TAB-3\n" gives "TAB-3", because Trim also
                // removes the newline.
                string searcherId = request.Substring(MULTICAST_SEARCH_REQUEST.Length).Trim();
                RaiseEvent(MulticastRequestReceived, this, new object[] { remote.ToString(), request, searcherId });
                LogData(remote + " < " + request.TrimEnd('\n'), false);

                try
                {
                    string response = string.Format(MULTICAST_SEARCH_RESPONSE, _setting.ServerID);
                    byte[] bytes = Encoding.UTF8.GetBytes(response);
                    // The searcher binds its receiver only after sending: answer a little later.
                    Thread.Sleep(100);
                    // The reply goes to the group address and port, not to the sender. Every group
                    // member receives it, this server included, and the prefix test above drops
                    // the server's own reply.
                    udpClient.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Parse(_setting.MulticastGroupIP), _setting.MulticastGroupPort));
                    RaiseEvent(MulticastRequestResponsed, this, new object[] { remote.ToString(), response, searcherId });
                    LogData(remote + " > " + response.TrimEnd('\n'), false);
                }
                catch (Exception ex)
                {
                    // A failed reply is only logged; the loop goes on receiving.
                    LogData("UDP response to " + remote + " failed - " + ex.Message, true);
                }
            }
        }
        #endregion

        #region Requests
        /// <summary>
        /// Step 0 marks notes and errors; steps 1 to 4 follow one request from data ID to sent
        /// message. Data is { step, text }.
        /// </summary>
        private void PublishProgressInfo(int step, string text)
        {
            RaiseEvent(RequestProgressInfoPublish, this, new object[] { step, text });
            LogData(text, false);
        }

        /// <summary>
        /// Answers one request line. "REMOTE_MESSAGE &lt;SN&gt; &lt;data ID&gt;" (a data ID with
        /// spaces in double quotes) sends the data ID's message to the printer; any failure is
        /// answered "ACK-ERROR: &lt;reason&gt;". properties carries what the form shows of the sent
        /// message (SourcePrinterId, MessageLeftMargin.&lt;id&gt;).
        /// </summary>
        public string ProcessRequest(string request, out PropertyList properties)
        {
            // Created before the try, so callers always receive an object, even with an error
            // reply.
            properties = new PropertyList();
            try
            {
                string[] items = GeneralUtility.SplitString(request, ' ', '"', true);
                if (items.Length == 0 || !items[0].Equals(REMOTE_MESSAGE_REQUEST, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("Unknown request - " + request);
                }
                if (items.Length < 3)
                {
                    throw new Exception("Printer serial number and data ID expected - " + request);
                }

                // Items from the third on are joined with single spaces, so a data ID of several
                // unquoted words reaches the sender as one string.
                string messageName = SendDataIdMessageToPrinter(items[1], string.Join(" ", items, 2, items.Length - 2), properties);
                return ACK_PREFIX + messageName + " sent";
            }
            catch (Exception ex)
            {
                PublishProgressInfo(0, "  ERROR: " + ex.Message);
                // Line breaks in the error text become spaces, so the reply stays a single line of
                // the line-based protocol.
                return ACK_ERROR_PREFIX + ex.Message.Replace('\r', ' ').Replace('\n', ' ');
            }
        }

        /// <summary>
        /// The data ID as the setting's DataIDSpec picks it from the received text: with a start
        /// and a positive length, that part only (as much of it as the text holds).
        /// </summary>
        public string GetDataIdFromInput(string input)
        {
            // For example, start 2 and length 5 turn "AB12345678" into "12345", "AB123" into "123"
            // and "A" into "". A negative start or a length of 0 passes the input through
            // unchanged.
            int start = _setting.DataIDSpecStartIndex;
            int length = _setting.DataIDSpecLength;
            if (start >= 0 && length > 0)
            {
                if (start >= input.Length) return string.Empty;
                return input.Substring(start, Math.Min(length, input.Length - start));
            }
            return input;
        }

        /// <summary>
        /// The printers a request for printerSN goes to: the printer, the other printers of the
        /// print station it belongs to (SendToPrintStation) and its shadow printers
        /// (SendToShadowPrinter).
        /// </summary>
        private List<PrinterModel> GetTargetPrinters(PrinterModel printer)
        {
            List<PrinterModel> printers = new List<PrinterModel>();
            // The requested printer is always first; later steps rely on it, using printers[0] for
            // template mapping.
            printers.Add(printer);

            foreach (string printStationId in _setting.PrintStationList)
            {
                PrintNodeModel printStation = Host.PrintNodeManagerInstance.GetItem(printStationId);
                // Only print stations listed in the setting count, and only those that use this
                // printer.
                if (printStation == null || !printStation.IsPrinterInUse(printer.Id)) continue;

                if (_setting.SendToPrintStation)
                {
                    foreach (PrinterModel p in printStation.GetPrinters())
                    {
                        // Skips printers already added, since one printer can belong to several
                        // stations.
                        if (!printers.Contains(p)) printers.Add(p);
                    }
                }
                if (_setting.SendToShadowPrinter)
                {
                    // Shadow printers are looked up for the requested printer only, not for the
                    // other station printers added above.
                    foreach (string shadowId in printStation.GetShadowPrintersForPrinter(printer.Id))
                    {
                        PrinterModel p = Host.PrinterManagerInstance.GetItem(shadowId);
                        if (p != null && !printers.Contains(p)) printers.Add(p);
                    }
                }
            }

            return printers;
        }

        /// <summary>
        /// Data ID -> database row -> message -> files to the printers (and build, with
        /// PrintItOnSend). Returns the message name on the printer; failures are thrown.
        /// </summary>
        private string SendDataIdMessageToPrinter(string printerSN, string input, PropertyList properties)
        {
            // The serial number from the request is used as the printer manager's key.
            PrinterModel printer = Host.PrinterManagerInstance.GetItem(printerSN);
            if (printer == null)
            {
                throw new Exception("Unknown printer - " + printerSN);
            }

            string dataId = GetDataIdFromInput(input);
            // An empty result, such as a DataIDSpec start beyond the input, is an error and not a
            // lookup of "".
            if (string.IsNullOrEmpty(dataId))
            {
                throw new Exception("No data ID in \"" + input + "\"");
            }

            List<PrinterModel> printers = GetTargetPrinters(printer);
            PropertyList dbData = null;
            List<string> blobFiles = null;
            MessageModel message = null;
            // The temporary folder is deleted in the finally block whether sending succeeds or
            // not.
            string messageFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();
            try
            {
                PublishProgressInfo(1, string.Format("Data ID \"{0}\" for printer {1}", dataId, printer.SerialNo));
                // dbData and blobFiles are passed by ref, so the finally block can delete BLOB
                // files even when this call throws after writing them.
                message = GetMessageObjectForDataId(dataId, printers, properties, ref dbData, ref blobFiles);

                // Saved under a file-name-safe form of the message name.
                string messageName = DatabaseServerSetting.GetValidDataIDAsFileName(message.MessageName);
                message.SaveMessage(messageFolder + messageName + PrintNodeManager.StorageAgent.GetMessageExtensionName(), true, false, properties);
                PublishProgressInfo(2, string.Format("Message \"{0}\" created", message.MessageName));

                // Targets are sent one after another. A failure throws at once, so earlier targets
                // already hold the message and later ones never get it.
                foreach (PrinterModel target in printers)
                {
                    string sourcePrinterId = SendMessageToPrinter(message, dbData, target, messageFolder);
                    // Only the requested printer's part is reported back through properties.
                    if (target == printer)
                    {
                        properties.SetProperty("SourcePrinterId", sourcePrinterId);
                        MessageModel.PrinterData printerData = message.GetPrinterData(sourcePrinterId);
                        if (printerData != null)
                        {
                            List<string> margins = new List<string>();
                            foreach (MessageModel.PrintheadData headData in printerData.PrintheadData)
                            {
                                // Invariant culture gives '.' decimals in any UI language. For
                                // example, margins 10 and 12.5 are stored as "10,12.5".
                                margins.Add(headData.ElementLeftMargin.ToString(CultureInfo.InvariantCulture));
                            }
                            properties.SetProperty("MessageLeftMargin." + sourcePrinterId, string.Join(",", margins));
                        }
                    }
                }

                // Counted once per request, however many printers received it.
                Interlocked.Increment(ref _messageCount);
                return message.MessageName;
            }
            finally
            {
                // The message is closed before its folder is deleted.
                if (message != null) message.CloseMessage();
                FileIOUtility.DeleteFolder(messageFolder);
                if (blobFiles != null)
                {
                    foreach (string blobFile in blobFiles) FileIOUtility.TryDeleteFile(blobFile);
                }
            }
        }

        /// <summary>
        /// Sends the message's part for one printer (fonts only with AutoSendFontFile) and builds
        /// it with PrintItOnSend; waits for the printer's jobs up to the DB server acknowledgement
        /// timeout. Returns the id of the message printer whose part was sent.
        /// </summary>
        private string SendMessageToPrinter(MessageModel message, PropertyList dbData, PrinterModel printer, string messageFolder)
        {
            // When this returns data for the printer, every printer part is refilled with it and
            // the message is saved again before its files are listed.
            PropertyList sourceData = ElementModel.ApplySysIDOnDbData(dbData, printer);
            if (sourceData != null)
            {
                foreach (MessageModel.PrinterData printerData in message.PrintersData)
                {
                    printerData.ApplyDBFieldData(sourceData, _setting.GraphicFolder, _setting.PrintDefaultForEmpty, null);
                }
                message.Save();
            }

            string sourcePrinterId = GetMessageSourcePrinterIdForPrinter(message, printer.Id);
            PrinterCopyingFilesList copyingFiles = new PrinterCopyingFilesList(new List<MessageModel> { message }, printer);
            // Only files of the chosen source part go to this printer.
            copyingFiles.GenerateSendingToPrinterFileList(new string[] { sourcePrinterId }, messageFolder);

            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();
            foreach (PrinterCopyingFilesList.PrinterFileData file in copyingFiles.Files)
            {
                // Files marked SkipIfExists are dropped unless AutoSendFontFile is set. When they
                // are sent, they are written only if the printer lacks them.
                if (file.SkipIfExists && !_setting.AutoSendFontFile) continue;

                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                    file.SkipIfExists ? PrinterConnectionModel.PrinterJobTypeEnum.WriteFileIfNotExists : PrinterConnectionModel.PrinterJobTypeEnum.WriteFile,
                    new object[] { file.SourceFile, file.TargetFile });
                job.Title = "Send " + FileIOUtility.GetFileNameFromFullPath(file.TargetFile);
                jobs.Add(job);
            }
            // The build job is added after all file writes, so it runs on the files just sent.
            if (_setting.PrintItOnSend)
            {
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.BuildMessageToTemp, message.MessageName);
                job.Title = "Build " + message.MessageName;
                jobs.Add(job);
            }

            PublishProgressInfo(3, string.Format("Sending message \"{0}\" ({1}) to printer {2}", message.MessageName, sourcePrinterId, printer.SerialNo));
            // Locking the printer object keeps jobs from concurrent requests for the same printer,
            // from TCP clients or job threads, from interleaving.
            lock (printer)
            {
                RunPrinterJobs(printer, jobs);
            }
            PublishProgressInfo(4, string.Format("Message \"{0}\" {1} printer {2}", message.MessageName,
                _setting.PrintItOnSend ? "sent to and built on" : "sent to", printer.SerialNo));

            return sourcePrinterId;
        }

        /// <summary>
        /// Runs the jobs on the printer's connection and waits until all of them completed; the
        /// first failed job (or the timeout) is thrown.
        /// </summary>
        private void RunPrinterJobs(PrinterModel printer, List<PrinterConnectionModel.PrinterJob> jobs)
        {
            // Each job signals once on completion. With no jobs, which happens when every file is
            // skipped and PrintItOnSend is off, the count is 0 and Wait returns at once.
            using (CountdownEvent done = new CountdownEvent(jobs.Count))
            {
                EventHandler completed = (sender, e) => done.Signal();
                foreach (PrinterConnectionModel.PrinterJob job in jobs)
                {
                    job.JobCompletedEvent += completed;
                }

                printer.PrinterConnection.AddJobs(jobs);
                printer.PrinterConnection.ExecutePrinterJob(null, true);

                // Returns false when not every job completed within DBServerPrinterAckTimeout.
                bool finished = done.Wait(CommunicationTimeout.DBServerPrinterAckTimeout);
                foreach (PrinterConnectionModel.PrinterJob job in jobs)
                {
                    // Handlers are detached before the using block disposes the countdown, on
                    // success and on timeout alike.
                    job.JobCompletedEvent -= completed;
                }
                if (!finished)
                {
                    // Every job is asked to cancel, including jobs that had already completed.
                    foreach (PrinterConnectionModel.PrinterJob job in jobs) job.NotifyToCancelJob();
                    throw new TimeoutException("No response from printer " + printer.SerialNo + " - timeout.");
                }

                foreach (PrinterConnectionModel.PrinterJob job in jobs)
                {
                    // A job counts as failed when it did not succeed or when its output is the
                    // bool false. The reason is its UI message, else a string output, else its
                    // completion type.
                    if (!job.Succeeded || (job.Output is bool && !(bool)job.Output))
                    {
                        string reason = job.CommandResultUIMessage;
                        if (string.IsNullOrEmpty(reason) && job.Output is string) reason = job.Output as string;
                        if (string.IsNullOrEmpty(reason)) reason = job.CompleteType.ToString();
                        throw new Exception(string.Format("{0} failed on printer {1} - {2}", job.Title, printer.SerialNo, reason));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the database row of the data ID and opens the template message mapped to it (the
        /// data ID mapping, the template column, or the default template), filled with the row.
        /// The message is named as MessageNameOnPrinter says. blobFiles receives the files written
        /// for BLOB columns; properties receives DataId and TemplateMessage.
        /// </summary>
        public MessageModel GetMessageObjectForDataId(string dataId, IList<PrinterModel> printers, PropertyList properties, ref PropertyList dbData, ref List<string> blobFiles)
        {
            // Created here and handed back through ref, so the caller has the list even when a
            // later step throws.
            if (blobFiles == null) blobFiles = new List<string>();

            DataSourceModel dataSource = _setting.DataSource;
            if (dataSource == null)
            {
                throw new Exception("Database connection is not set up.");
            }

            // The helper is disposed as soon as the row has been read.
            using (DataSourceDBHelper dbHelper = dataSource.GetDBHelper())
            {
                object idData = dataId;
                Type idType = dbHelper.GetDataIDColumnType(_setting.IdColumn);
                // For example, with an integer ID column, "0042" becomes 42, and "A17" fails with
                // the "not a valid value" error.
                if (idType != null && idType != typeof(string) && idType != typeof(object))
                {
                    try
                    {
                        idData = Convert.ChangeType(dataId, idType, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        throw new Exception(string.Format("Data ID \"{0}\" is not a valid value of column {1}.", dataId, _setting.IdColumn));
                    }
                }
                // null means no row matched, which is reported below.
                dbData = dbHelper.GetDataRecord(_setting.IdColumn, idData, blobFiles);
            }
            if (dbData == null)
            {
                throw new Exception(string.Format("Data ID \"{0}\" not found in the database.", dataId));
            }

            // printers[0] is the requested printer; see GetTargetPrinters.
            string printerId = (printers != null && printers.Count > 0) ? printers[0].Id : null;
            string templateMessageName = _setting.GetDataIdMappedTemplateMessageName(dataId, dbData, printerId);
            if (string.IsNullOrEmpty(templateMessageName))
            {
                throw new Exception(string.Format("No template message for data ID \"{0}\".", dataId));
            }

            PrintNodeModel printNode;
            string printNodeId, messageName, templatePrinterId;
            DatabaseServerSetting.ParseDataIdMessageName(templateMessageName, out printNode, out printNodeId, out messageName, out templatePrinterId);
            // Of the parsed parts, only the print node and the message name are required.
            if (printNode == null || string.IsNullOrEmpty(messageName))
            {
                throw new Exception(string.Format("Template message \"{0}\" of data ID \"{1}\" not found.", templateMessageName, dataId));
            }
            PublishProgressInfo(0, string.Format("    Template message: {0}\\{1}", printNode.Name, messageName));

            MessageModel message = new MessageModel();
            try
            {
                message.OpenMessage(printNode, messageName);

                // A missing or non-numeric quantity gives 0, since TryParse leaves 0 on failure,
                // and the template's repeat settings are kept. For example, "25" turns on repeat
                // mode with 25 copies, while "-3" and "abc" change nothing.
                int quantity = 0;
                if (!string.IsNullOrEmpty(_setting.QtyColumn))
                {
                    int.TryParse(dbData.GetProperty(_setting.QtyColumn, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out quantity);
                }
                foreach (MessageModel.PrinterData printerData in message.PrintersData)
                {
                    printerData.ApplyDBFieldData(dbData, _setting.GraphicFolder, _setting.PrintDefaultForEmpty, null);
                    if (quantity > 0)
                    {
                        printerData.RepeatMode = true;
                        printerData.RepeatQuantity = quantity;
                    }
                }

                // Renamed only after the row has filled every printer part.
                message.MessageName = DatabaseServerSetting.GenerateMessageNameOnPrinter(_setting.MessageNameOnPrinter, dataId, dbData, messageName);
            }
            catch
            {
                // The caller gets no message to close on failure, so it is closed here before
                // rethrowing.
                message.CloseMessage();
                throw;
            }

            // properties may be null for callers outside this class.
            if (properties != null)
            {
                properties.SetProperty("DataId", dataId);
                properties.SetProperty("TemplateMessage", templateMessageName);
            }
            return message;
        }

        /// <summary>
        /// The message printer whose part goes to targetPrinterId: the printer itself, the source
        /// of a shadow printer, then the first printer with elements that has the same printhead
        /// type, the same printer type, or the same printer series; else the first printer with
        /// elements.
        /// </summary>
        public string GetMessageSourcePrinterIdForPrinter(MessageModel message, string targetPrinterId)
        {
            // For example, a target printer that appears in the message returns its own ID. An
            // unknown target falls through to the first part with elements.
            List<MessageModel.PrinterData> printersData = message.PrintersData;
            foreach (MessageModel.PrinterData printerData in printersData)
            {
                // IDs are compared ignoring case.
                if (printerData.PrinterId.Equals(targetPrinterId, StringComparison.OrdinalIgnoreCase)) return printerData.PrinterId;
            }

            if (message.PrintNode != null)
            {
                string sourceId = message.PrintNode.FindSourcePrinterIdForShadowPrinter(targetPrinterId);
                // A shadow printer's source counts only when the message has a part for that
                // source.
                if (!string.IsNullOrEmpty(sourceId) && message.GetPrinterData(sourceId) != null) return sourceId;
            }

            // Only parts with elements and a resolved printer can be matched by type.
            List<MessageModel.PrinterData> candidates = printersData.FindAll(p => p.ContainsElement() && p.Printer != null);
            PrinterModel target = Host.PrinterManagerInstance.GetItem(targetPrinterId);
            // The type tests need the target's printer model and compare only the first printhead
            // of each printer.
            if (target != null && target.Printheads.Count > 0)
            {
                foreach (MessageModel.PrinterData printerData in candidates)
                {
                    if (printerData.Printer.Printheads.Count > 0 && Host.PrintheadTypeManagerInstance.IsSamePrintheadTypeId(
                        target.Printheads[0].PrintheadTypeId, printerData.Printer.Printheads[0].PrintheadTypeId)) return printerData.PrinterId;
                }
                foreach (MessageModel.PrinterData printerData in candidates)
                {
                    if (PrinterModel.PrinterTypeMatch(target, printerData.Printer, true, 0)) return printerData.PrinterId;
                }
                foreach (MessageModel.PrinterData printerData in candidates)
                {
                    if (PrinterModel.PrinterTypeMatch(target, printerData.Printer, false, 0)) return printerData.PrinterId;
                }
            }

            if (candidates.Count > 0) return candidates[0].PrinterId;
            // A part without elements is the last choice. A message with no parts returns the
            // target ID itself.
            return (printersData.Count > 0) ? printersData[0].PrinterId : targetPrinterId;
        }
        #endregion

        #region Job file watchers
        /// <summary>
        /// Watches the enabled folders of the server's JobFileWatcher.Setting. Each job file holds
        /// one request per line: a data ID for each printer of its watcher, or "&lt;SN&gt;
        /// &lt;data ID&gt;" when PrinterInFile is set. A processed file is deleted; one with a
        /// failed request is moved to the folder's Error subfolder.
        /// </summary>
        public void StartJFWServer()
        {
            // A second start while running is ignored.
            if (_jfwRunning) return;

            _jfwManager = new DBServerJobFileWatcherManager();
            string settingFile = _setting.GetJobFileWatcherSettingFile();
            _jfwManager.Initialize(settingFile);
            try
            {
                // On failure, the manager keeps what Load had set before failing, starting from
                // its Reset defaults.
                _jfwManager.Load(settingFile);
            }
            catch (Exception ex)
            {
                RaiseJFWInfo("Job file watcher setting not loaded - " + ex.Message, Color.Red);
            }

            List<string> failedWatchers = new List<string>();
            List<string> missingFolders = new List<string>();
            // Set before any file is enqueued; EnqueueJobFile drops files while this is false.
            _jfwRunning = true;
            foreach (DBServerJobFileWatcher watcher in _jfwManager.JobFileWatchers)
            {
                if (!watcher.Enabled) continue;
                // Missing folders are only reported, and watching goes on for the others.
                if (!Directory.Exists(watcher.Folder))
                {
                    missingFolders.Add(watcher.Folder);
                    continue;
                }
                try
                {
                    // The event lambdas capture w, binding each FileSystemWatcher's events to its
                    // own watcher entry.
                    DBServerJobFileWatcher w = watcher;
                    FileSystemWatcher fsw = new FileSystemWatcher(watcher.Folder, string.IsNullOrEmpty(watcher.FileNamePattern) ? "*.*" : watcher.FileNamePattern);
                    fsw.IncludeSubdirectories = false;
                    fsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
                    // Both created and renamed-in files are queued. A file renamed to match the
                    // pattern is queued under its new path.
                    fsw.Created += (sender, e) => EnqueueJobFile(e.FullPath, w);
                    fsw.Renamed += (sender, e) => EnqueueJobFile(e.FullPath, w);
                    fsw.EnableRaisingEvents = true;
                    lock (_fileSystemWatchers) _fileSystemWatchers.Add(fsw);

                    // Existing files are listed after the watcher is enabled, so a file that
                    // appears in between may be reported twice. EnqueueJobFile drops the second
                    // report.
                    if (_jfwManager.CheckExistingFile)
                    {
                        foreach (string file in Directory.GetFiles(watcher.Folder, fsw.Filter))
                        {
                            EnqueueJobFile(file, w);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in one folder does not stop the others.
                    failedWatchers.Add(watcher.Folder + " - " + ex.Message);
                }
            }

            _jobFileThreads = new List<Thread>();
            // The worker count comes from the manager and is clamped to 1 to 6 when the General
            // section is loaded. Workers start even when no folder is being watched.
            for (int i = 0; i < _jfwManager.MaxProcessThread; i++)
            {
                Thread thread = new Thread(JobFileThread);
                thread.Name = "DatabaseServer.JobFileThread" + i;
                thread.IsBackground = true;
                _jobFileThreads.Add(thread);
                thread.Start();
            }

            // The enabled count includes watchers whose folders failed or are missing.
            LogData(string.Format("Job file watchers started: {0} enabled, {1} failed, {2} folders missing", _jfwManager.GetEnabledWatcherCount(), failedWatchers.Count, missingFolders.Count), false);
            // Data is { manager, setting file, failed watcher texts, missing folders }.
            RaiseEvent(JFWServerStarted, this, new object[] { _jfwManager, settingFile, failedWatchers, missingFolders });
        }

        public void StopJFWServer()
        {
            if (!_jfwRunning) return;

            lock (_fileSystemWatchers)
            {
                foreach (FileSystemWatcher fsw in _fileSystemWatchers)
                {
                    // Event raising is turned off before disposal, so no new file is reported
                    // during shutdown.
                    fsw.EnableRaisingEvents = false;
                    fsw.Dispose();
                }
                _fileSystemWatchers.Clear();
            }

            lock (_jobFileQueue)
            {
                // Under the lock, queued files are dropped and stay on disk. PulseAll wakes every
                // waiting worker, which sees the flag and returns.
                _jfwRunning = false;
                _jobFileQueue.Clear();
                Monitor.PulseAll(_jobFileQueue);
            }
            // A thread still sending a file's requests ends when that file is done.
            _jobFileThreads.Clear();

            LogData("Job file watchers stopped.", false);
            RaiseEvent(JFWServerStopped, this, new object[] { _jfwManager });
        }

        private void RaiseJFWInfo(string text, Color color)
        {
            LogData(text, false);
            if (JFWServerInfo != null)
            {
                // Data is { text, color }; errors use Red.
                JFWServerInfo(this, new DataEventArgs(new object[] { text, color }));
            }
        }

        /// <summary>
        /// A file already queued or in process is not queued again (a watcher reports a new file
        /// more than once).
        /// </summary>
        private void EnqueueJobFile(string file, DBServerJobFileWatcher watcher)
        {
            lock (_jobFileQueue)
            {
                // After a stop, every report is dropped. Duplicates are detected by exact path
                // string.
                if (!_jfwRunning || _jobFilesInProcess.Contains(file)) return;
                _jobFilesInProcess.Add(file);
                _jobFileQueue.Enqueue(new KeyValuePair<string, DBServerJobFileWatcher>(file, watcher));
                // Pulse wakes one waiting worker per queued file.
                Monitor.Pulse(_jobFileQueue);
            }
        }

        private void JobFileThread()
        {
            ApplyCultureInfo();

            while (true)
            {
                KeyValuePair<string, DBServerJobFileWatcher> item;
                lock (_jobFileQueue)
                {
                    // The condition is rechecked after each wake, since another worker may have
                    // taken the item first.
                    while (_jfwRunning && _jobFileQueue.Count == 0)
                    {
                        Monitor.Wait(_jobFileQueue);
                    }
                    // Stopping ends the thread even when items remain; StopJFWServer empties the
                    // queue anyway.
                    if (!_jfwRunning) return;
                    item = _jobFileQueue.Dequeue();
                }

                try
                {
                    // The file is processed outside the lock, so up to MaxProcessThread files are
                    // handled at the same time.
                    ProcessJobFile(item.Key, item.Value);
                }
                catch (Exception ex)
                {
                    RaiseJFWInfo("Job file " + item.Key + " - " + ex.Message, Color.Red);
                }
                finally
                {
                    // Removed only after processing, so the same path is accepted again once its
                    // file is done.
                    lock (_jobFileQueue) _jobFilesInProcess.Remove(item.Key);
                }
            }
        }

        /// <summary>
        /// Reads the job file (retrying while it is still being written), sends its requests and
        /// removes the file.
        /// </summary>
        private void ProcessJobFile(string file, DBServerJobFileWatcher watcher)
        {
            string fileName = Path.GetFileName(file);
            RaiseEvent(JFWJobFileDetected, this, new object[] { fileName, watcher.Folder });

            string[] lines = null;
            // Opening with FileShare.None fails while the writer still holds the file. With
            // MaxRetries 3, the attempts run about 500 ms apart and the third IOException is
            // rethrown to the worker, which reports it and leaves the file in place.
            for (int attempt = 1; lines == null; attempt++)
            {
                // A file that disappeared before it could be read ends processing with no
                // Processed event.
                if (!File.Exists(file)) return;
                try
                {
                    using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        // Lines split on '\n'; a trailing '\r' is trimmed from each line below.
                        lines = reader.ReadToEnd().Split(new char[] { '\n' });
                    }
                }
                catch (IOException)
                {
                    if (attempt >= _jfwManager.MaxRetries) throw;
                    Thread.Sleep(500);
                }
            }

            int requests = 0, failures = 0;
            foreach (string rawLine in lines)
            {
                // A leading byte order mark, carriage returns, NULs and blank padding are removed,
                // and lines left empty are skipped.
                string line = rawLine.Trim('\r', ' ', '\t', '\0', '\uFEFF');
                if (line.Length == 0) continue;

                List<KeyValuePair<string, string>> printerDataIds = new List<KeyValuePair<string, string>>();
                if (_jfwManager.PrinterInFile)
                {
                    string[] items = GeneralUtility.SplitString(line, ' ', '"', true);
                    // The first item is the serial number and the rest is the data ID. A line
                    // holding only a serial number yields a request that ProcessRequest answers
                    // with an error.
                    printerDataIds.Add(new KeyValuePair<string, string>(items[0], items.Length > 1 ? string.Join(" ", items, 1, items.Length - 1) : string.Empty));
                }
                else
                {
                    // Each line is sent to every serial number of the watcher. With PrinterSNs
                    // empty, no request is made, and the file is deleted as processed with 0
                    // requests.
                    foreach (string sn in DBServerJobFileWatcher.PrinterSNStringToList(watcher.PrinterSNs))
                    {
                        printerDataIds.Add(new KeyValuePair<string, string>(sn, line));
                    }
                }

                foreach (KeyValuePair<string, string> printerDataId in printerDataIds)
                {
                    string dataId = printerDataId.Value;
                    // Quoting keeps a data ID with spaces as one item. For example, SN "P1" and
                    // line "AB 12" give REMOTE_MESSAGE P1 "AB 12".
                    if (dataId.IndexOf(' ') >= 0) dataId = '"' + dataId + '"';
                    string request = string.Format("{0} {1} {2}", REMOTE_MESSAGE_REQUEST, printerDataId.Key, dataId);

                    RaiseEvent(JFWRequestReceived, this, new object[] { request, fileName, watcher.Folder });
                    LogData(fileName + " < " + request, false);
                    PropertyList properties;
                    // The same path as TCP requests. ProcessRequest turns failures into error
                    // replies, so one bad line does not stop the rest of the file.
                    string response = ProcessRequest(request, out properties);
                    LogData(fileName + " > " + response, true);
                    RaiseEvent(JFWRequestResponsed, this, new object[] { fileName, response });

                    requests++;
                    if (response.StartsWith(ACK_ERROR_PREFIX)) failures++;
                }
            }

            string result;
            // A file is deleted only when none of its requests failed.
            if (failures == 0)
            {
                FileIOUtility.TryDeleteFile(file);
                result = string.Format("{0} request(s) sent", requests);
            }
            else
            {
                string errorFolder = Path.Combine(Path.GetDirectoryName(file), JOB_FILE_ERROR_FOLDER);
                FileIOUtility.CreateFolder(errorFolder);
                // An earlier file of the same name in the Error folder is removed first, so the
                // move does not collide with it.
                FileIOUtility.TryDeleteFile(Path.Combine(errorFolder, fileName));
                FileIOUtility.MoveFile(file, Path.Combine(errorFolder, fileName));
                result = string.Format("ERROR: {0} of {1} request(s) failed; file moved to {2}", failures, requests, errorFolder);
            }
            // Data is { file name, result text, color }: Blue for success, Red when a request
            // failed.
            RaiseEvent(JFWJobFileProcessed, this, new object[] { fileName, result, failures == 0 ? Color.Blue : Color.Red });
        }
        #endregion
    }
}
