using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Finds the printers on the network, by UDP multicast query or by scanning an IP range
    /// (ping, then TCP identify), keeps the list of online serial numbers and checks that a
    /// printer still answers at its address. The registered printers are updated from the result
    /// by PrinterManager.
    /// </summary>
    public class PrinterDetector
    {
        /// <summary>
        /// Sent as the multicast query and also compared against incoming replies to drop echoes of
        /// it, so the trailing newline is part of the match.
        /// </summary>
        private const string _udpMulticastString = "Orion Search\n";
        /// <summary>
        /// Encoded once and reused for every send; the array length is the datagram length.
        /// </summary>
        private static byte[] _udpMulticastData = Encoding.UTF8.GetBytes(_udpMulticastString);
        /// <summary>
        /// Sent as the payload of every ping attempt in PingIPAddress; only the reply status and
        /// address are read back.
        /// </summary>
        private static byte[] _pingData = Encoding.UTF8.GetBytes("Orion ping to check printer ip address");
        /// <summary>
        /// Starts one day in the past so the first ShouldUpdateIPAddress call returns true for any
        /// interval under a day.
        /// </summary>
        static DateTime _lastUpdateIPAddressTime = DateTime.Now - new TimeSpan(1, 0, 0, 0);

        // Datalog
        static FileLog fileLog = null;
        /// <summary>
        /// Holds lines until the next flush. LogData also locks on this list, because scanning
        /// threads call LogData at the same time.
        /// </summary>
        static List<string> _dataLog = new List<string>();

        #region Online Printer List Management

        /// <summary>
        /// Holds the serials from the most recent detection only; IsPrinterOnline reads it and
        /// UpdateOnlinePrinterSNs rebuilds it, both under _onlinePrinterLock.
        /// </summary>
        static List<string> _onlinePrinterSNs = new List<string>();
        static object _onlinePrinterLock = new object();

        /// <summary>
        /// Raised after every detection run with a new List&lt;string&gt; of serials as sender and
        /// null event args, so a subscriber must cast sender to read the list.
        /// </summary>
        public static event EventHandler OnlinePrinterListUpdatedHandler;
        private static void NotifyOnlinePrinterListUpdated()
        {
            if (OnlinePrinterListUpdatedHandler != null)
            {
                try
                {
                    // The copy is taken under the lock and the handler runs after the lock is
                    // released, so subscribers can keep the list without holding up
                    // IsPrinterOnline on other threads.
                    List<string> list = new List<string>();
                    lock (_onlinePrinterLock)
                    {
                        list.AddRange(_onlinePrinterSNs);
                    }
                    // The handler receives a copy as sender. Exceptions from handlers are swallowed.
                    OnlinePrinterListUpdatedHandler(list, null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Case-insensitive match. A null or empty serial is never online.
        /// </summary>
        static public bool IsPrinterOnline(string printerSN)
        {
            // The lookup holds the lock, so it waits while UpdateOnlinePrinterSNs is refilling the
            // list and never sees it half cleared.
            lock (_onlinePrinterLock)
            {
                if (!String.IsNullOrEmpty(printerSN))
                {
                    foreach (string sn in _onlinePrinterSNs)
                    {
                        if (printerSN.Equals(sn, StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Replaces the online serial list wholesale, so printers missing from this detection drop
        /// off, then notifies the subscribers.
        /// </summary>
        static void UpdateOnlinePrinterSNs(List<PrinterDetectData> detectedPrinterData)
        {
            lock (_onlinePrinterLock)
            {
                _onlinePrinterSNs.Clear();
                foreach (PrinterDetectData item in detectedPrinterData)
                {
                    // In scan mode two addresses that answer with the same serial each add it;
                    // IsPrinterOnline needs only one match, so the repeat does no harm.
                    _onlinePrinterSNs.Add(item.Printer.SerialNo);
                }
            }

            NotifyOnlinePrinterListUpdated();
        }
        #endregion

        #region Create IP Address list to scan

        static void AddIPRangeToList(IList<uint> list, string startIP, string endIP)
        {
            // A missing or invalid start or end adds nothing and logs nothing.
            if (!String.IsNullOrEmpty(startIP) && !String.IsNullOrEmpty(endIP) &&
                GeneralUtility.IsValidIpAddress(startIP) && GeneralUtility.IsValidIpAddress(endIP))
            {
                byte[] start = IPAddress.Parse(startIP).GetAddressBytes();
                byte[] end = IPAddress.Parse(endIP).GetAddressBytes();
                // The prefix takes start's first three octets in the top 24 bits, e.g. 192.168.1.x
                // gives 0xC0A80100. Only the last octet varies, so end's first three octets are
                // never read.
                uint ipPrefix = (UInt32)start[0] << 24 | (UInt32)start[1] << 16 | (UInt32)start[2] << 8;

                // ipLast is an int, so a range ending at .255 stops when it reaches 256 instead of
                // wrapping. Example: .10 to .12 adds three numbers, and an end octet below the
                // start octet adds none.
                for (int ipLast = start[3]; ipLast <= end[3]; ipLast++)
                {
                    uint ipNumber = ipPrefix + (uint)ipLast;
                    // The linear search keeps the first position of an address that appears twice.
                    if (list.IndexOf(ipNumber) < 0)
                    {
                        list.Add(ipNumber);
                    }
                }
            }
        }

        static string[] GenerateIPListToScan(string startIP, string endIP, string extraIPs)
        {
            // Addresses are held as numbers, so repeats are found by value rather than by text.
            List<uint> list = new List<uint>();

            // The range comes first and extras follow. Order is kept and repeats are dropped.
            AddIPRangeToList(list, startIP, endIP);

            if (!String.IsNullOrEmpty(extraIPs))
            {
                // Entries are separated by commas or semicolons; a single address is a range of one.
                string[] extraIPList = extraIPs.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                string ip1, ip2;
                foreach (string extraIp in extraIPList)
                {
                    // Entries that ParseIPAddressOrRange rejects are skipped without a log line.
                    if (GeneralUtility.ParseIPAddressOrRange(extraIp, out ip1, out ip2))
                    {
                        if (String.IsNullOrEmpty(ip2))
                            ip2 = ip1;
                        AddIPRangeToList(list, ip1, ip2);
                    }
                }
            }
            string[] ipList = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                // Numbers go back to address strings in the same order, range first and then
                // extras.
                ipList[i] = GeneralUtility.InternetNumberToString(list[i]);
            }
            return ipList;
        }
        #endregion

        #region Check printer IP

        static void CheckIPAddressThreadScanIP(object data)
        {
            // The argument is the object[] built when the thread starts: the PrinterDetectData
            // first and the option second.
            object[] arrData = data as object[];
            PrinterDetectData info = arrData[0] as PrinterDetectData;
            PrinterDetectorOption option = arrData[1] as PrinterDetectorOption;

            try
            {
                LogData("Connect to " + info.Printer.IP + " and identify printer...");

                // TCP identification runs only after a ping reply, and the MAC lookup only after
                // identification succeeds; PingIPAddress and IdentifyPrinter each store their own
                // failure in info.
                if (PingIPAddress(info, option.PingTimeout))
                {
                    if (IdentifyPrinter(info, option.ConnectTimeout))
                    {
                        info.Printer.MacAddress = User32Api.GetMACAddressFromARP(info.Printer.IP, "-");
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // The scan loop aborts threads still running at its time limit. ResetAbort stops
                // the exception from being rethrown at the end of this catch, so the thread ends
                // quietly.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                // Exceptions that escape the helpers' own handlers, such as one from the MAC
                // lookup, are only logged and do not mark info as failed.
                LogData(info.Printer.IP + ": Failed to identify printer - " + ex.Message);
            }
        }

        static bool PingIPAddress(PrinterDetectData info, int timeout)
        {
            bool success = false;
            try
            {
                Ping pingSender = new Ping();
                // TTL 64, and fragmentation is allowed because dontFragment is false.
                PingOptions options = new PingOptions(64, false);

                // Up to three attempts, each with the full timeout.
                int retryCount = 3;

                // With a timeout of 1000 ms, a silent address costs up to about three seconds
                // here.
                while (!success && retryCount > 0)
                {
                    retryCount--;
                    PingReply reply = pingSender.Send(info.Printer.IP, timeout, _pingData, options);
                    if (reply.Status == IPStatus.Success)
                    {
                        // The stored IP becomes the address that replied, in its standard text
                        // form.
                        info.Printer.IP = reply.Address.ToString();

                        LogData(info.Printer.IP + ": Ping OK");

                        success = true;
                    }
                    else if (retryCount <= 0)
                    {
                        // Thrown only after the last attempt, so the final status text reaches the
                        // catch below. Exceptions from Send itself land there too.
                        throw new Exception("Ping failure - " + reply.Status.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                string strResult = ex.Message;
                // When the address is outside every adapter's /24, the stored error names the
                // subnet mismatch instead of the ping status.
                if (!IPAddressInSameSubnet(info.Printer.IP))
                {
                    strResult = ThisUtils.GetResourceString("PD_PINGERROR_NOTINSAMESUBNET", info.Printer.IP);
                }
                info.SetError(strResult);
                LogData(info.Printer.IP + ": " + ex.Message);
            }
            return success;
        }

        static bool IPAddressInSameSubnet(string ipAddress)
        {
            IPAddress ip;
            // Text that does not parse as an address counts as outside every subnet.
            if (IPAddress.TryParse(ipAddress, out ip))
            {
                byte[] ipBytes = ip.GetAddressBytes();
                foreach (NetworkInterface adapter in GetNICAdapters(string.Empty, false))
                {
                    byte[] adapterAddressBytes = GetIPv4Address(adapter).GetAddressBytes();
                    if (ipBytes[0] == adapterAddressBytes[0]
                        && ipBytes[1] == adapterAddressBytes[1]
                        && ipBytes[2] == adapterAddressBytes[2])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region NIC Adapter and IP address

        /// <summary>
        /// Only adapters that are up, support multicast and have an IPv4 address are listed, with
        /// the selected one moved to the front.
        /// </summary>
        public static IList<NetworkInterface> GetNICAdapters(string selectedAdapterDescription, bool noNICException)
        {
            List<NetworkInterface> list = new List<NetworkInterface>();

            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                // GetAdapterIPv4Address returns the IPAddress.None instance itself for every
                // rejected adapter, so this reference test catches all of them.
                if (GetAdapterIPv4Address(adapter) == IPAddress.None)
                    continue;
                // When several adapters match, the last one seen ends up at the front.
                if (adapter.Description.Equals(selectedAdapterDescription, StringComparison.OrdinalIgnoreCase))
                {
                    list.Insert(0, adapter);
                }
                else
                {
                    list.Add(adapter);
                }
            }

            if (list.Count == 0 && noNICException)
            {
                throw new Exception(ThisUtils.GetResourceString("PD_ERROR_NONIC"));
            }
            return list;
        }

        /// <summary>
        /// An exception while reading adapter properties also yields IPAddress.None, which leaves
        /// the adapter out.
        /// </summary>
        private static IPAddress GetAdapterIPv4Address(NetworkInterface adapter)
        {
            IPAddress ipAddress = IPAddress.None;
            try
            {
                // Multicast support is taken from SupportsMulticast alone: Mono lists no joined
                // multicast addresses for any adapter.
                if (adapter.SupportsMulticast && OperationalStatus.Up == adapter.OperationalStatus)
                {
                    // With the setting off, every adapter passes.
                    if (!Host.Settings.SkipVMHostAdapters ||
                        !adapter.Description.StartsWith("VMWare Virtual", StringComparison.OrdinalIgnoreCase) &&
                        !adapter.Description.StartsWith("VirtualBox Host-Only", StringComparison.OrdinalIgnoreCase))
                    {
                        // Adapters with no IPv4 properties are skipped.
                        if (adapter.GetIPProperties().GetIPv4Properties() != null)
                        {
                            ipAddress = GetIPv4Address(adapter);
                        }
                    }
                }
            }
            catch { }
            return ipAddress;
        }

        static IPAddress GetIPv4Address(NetworkInterface adapter)
        {
            // The first IPv4 unicast address that is not loopback.
            foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
            {
                // Four address bytes means IPv4.
                if (ip.Address.GetAddressBytes().Length == 4 && !IPAddress.IsLoopback(ip.Address))
                {
                    return ip.Address;
                }
            }
            // Callers test the result with == IPAddress.None. IPAddress does not overload ==, so
            // this must stay the same static instance.
            return IPAddress.None;
        }

        /// <summary>
        /// The selected adapter alone when it is found, else every adapter.
        /// </summary>
        static IList<NetworkInterface> GetAdaptersToScan(string multicastNIC)
        {
            // Passing the name moves a matching adapter to the front, which the test below relies
            // on.
            IList<NetworkInterface> enabledAdapter = GetNICAdapters(multicastNIC, false);
            if (multicastNIC != string.Empty)
            {
                if (enabledAdapter.Count > 0 && enabledAdapter[0].Description.Equals(multicastNIC, StringComparison.OrdinalIgnoreCase))
                {
                    // Each pass removes index 1, so everything after the front adapter goes; with
                    // three adapters the loop runs for i = 2 and 1 and leaves one. When no adapter
                    // matches the name, all of them stay and the query goes out on each.
                    for (int i = enabledAdapter.Count - 1; i > 0; i--)
                    {
                        enabledAdapter.RemoveAt(1);
                    }
                }
            }
            if (enabledAdapter.Count == 0)
            {
                LogData("   No network adapter found!");
            }
            return enabledAdapter;
        }
        #endregion

        #region Cached IP Address Management

        /// <summary>
        /// Example: with 60000, this returns true once more than a minute has passed since the last
        /// detection finished, on either path.
        /// </summary>
        public static bool ShouldUpdateIPAddress(int updateInterval)
        {
            // updateInterval is in milliseconds.
            return ((DateTime.Now - _lastUpdateIPAddressTime).TotalMilliseconds > updateInterval);
        }
        #endregion

        #region LogData

        /// <summary>
        /// Queues a line for the multicast log; flushToFile writes the queued lines to the file.
        /// </summary>
        public static void LogData(string text, bool flushToFile = false)
        {
            // With communication logging off, nothing is queued, so nothing from that time is
            // written later either.
            if (!Host.Settings.LogCommunication)
            {
                return;
            }
            lock (_dataLog)
            {
                _dataLog.Add(text);
            }
            // The detection paths pass true only when they finish, so a run's lines reach the file
            // together.
            if (flushToFile)
            {
                StringBuilder dataLogWithEOL = new StringBuilder();
                // The copy, the Clear and FileLog's write all happen under the same lock used for
                // queuing. Threads that log meanwhile wait, and no line is lost between the copy
                // and the Clear.
                lock (_dataLog)
                {
                    foreach (string data in _dataLog)
                    {
                        dataLogWithEOL.Append(data + "\r\n");
                    }
                    _dataLog.Clear();

                    // Created on the first flush and reused after that; the name template and the
                    // 1 MB size are passed to FileLog.
                    if (fileLog == null)
                    {
                        fileLog = new FileLog(Host.LogFolder + "PrintMonitor_MulticastLog_{0}.log", 1024 * 1024);
                    }
                    fileLog.LogData(dataLogWithEOL.ToString());
                }
            }
        }
        #endregion

        #region Online printer list

        static bool AddDetectedPrinter(List<PrinterDetectData> list, PrinterDetectData data)
        {
            // A reply is a duplicate when both IP and serial match (serial ignoring case).
            if (list.IndexOf(data) >= 0)
                return false;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Printer.IP == data.Printer.IP && list[i].Printer.SerialNo.Equals(data.Printer.SerialNo, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            list.Add(data);
            return true;
        }

        static List<PrinterDetectData> GetOnlinePrinterList_ScanIP(PrinterDetectorOption option)
        {
            List<PrinterDetectData> list = new List<PrinterDetectData>();

            LogData("\r\n*** Getting Online Printer List..." + DateTime.Now.ToString("G"));
            GetAdaptersToScan(option.MulticastNIC);

            // Excluded addresses get neither an entry nor a thread.
            foreach (string ip in GenerateIPListToScan(option.StartIP, option.EndIP, option.ExtraIPs))
            {
                if (!option.IsExcludedIP(ip))
                {
                    // Each record starts with String.Empty as its first argument; IdentifyPrinter
                    // fills in the serial when the record has none.
                    list.Add(new PrinterDetectData(String.Empty, ip, option.PrinterPort));
                }
            }

            // One thread per address, all started at once, so a range from .1 to .254 starts 254
            // threads.
            Thread[] threadList = new Thread[list.Count];
            for (int i = 0; i < threadList.Length; i++)
            {
                Thread thread = new Thread(new ParameterizedThreadStart(CheckIPAddressThreadScanIP));
                threadList[i] = thread;
                // Background threads do not keep the process alive if the application exits during
                // a scan.
                thread.IsBackground = true;
                thread.Name = "PD.CheckIPAddressScanIP - " + list[i].Printer.IP;
                // Messages these threads build, including resource strings, use the application's
                // culture instead of the thread default.
                thread.CurrentCulture = Application.CurrentCulture;
                thread.CurrentUICulture = Application.CurrentCulture;
                // The array layout must match the unpacking in CheckIPAddressThreadScanIP.
                thread.Start(new Object[] { list[i], option });
            }

            try
            {
                int startTime = Environment.TickCount;
                while (true)
                {
                    int activeThread = 0;
                    // A finished thread's slot is set to null, so it is not polled again.
                    for (int i = 0; i < threadList.Length; i++)
                    {
                        if (threadList[i] != null)
                        {
                            if (!threadList[i].IsAlive)
                                threadList[i] = null;
                            else
                                activeThread++;
                        }
                    }
                    // Overall limit: ping timeout plus connect timeout plus 2 s.
                    if (activeThread == 0 ||
                        GeneralUtility.CalculateTickCount(startTime, Environment.TickCount) >= option.PingTimeout + option.ConnectTimeout + 2 * 1000)
                    {
                        break;
                    }
                    // The loop polls every 25 ms. Example limit: PingTimeout 1000 and
                    // ConnectTimeout 3000 give 6000 ms.
                    Thread.Sleep(25);
                }

                // A check can ping up to three times before connecting, so slow addresses may
                // still be running when the limit is reached.
                try
                {
                    // Checks still running at the limit are aborted.
                    for (int i = 0; i < threadList.Length; i++)
                    {
                        if (threadList[i] != null && threadList[i].IsAlive)
                        {
                            threadList[i].Abort();
                        }
                    }
                }
                catch { }

                //Remove invalid printers
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    // The loop walks backward, so RemoveAt never shifts an entry that has not been
                    // checked yet.
                    if (list[i].IsInvalidPrinter)
                        list.RemoveAt(i);
                }
            }
            catch { }
            // The time is stamped even when nothing was found, which restarts the
            // ShouldUpdateIPAddress interval.
            _lastUpdateIPAddressTime = DateTime.Now;
            // The true flag writes every line queued during the run, including lines from the
            // worker threads.
            LogData("*** Get Online Printer List(Scan IP) completed - " + list.Count + " found.", true);

            // The online list is replaced, so printers not found in this scan become offline.
            UpdateOnlinePrinterSNs(list);

            return list;
        }

        /// <summary>
        /// Synchronous, without progress or cancel. In multicast mode the replies are not
        /// TCP-identified, so the list is built from the UDP replies alone.
        /// </summary>
        public static List<PrinterDetectData> GetOnlinePrinterList(PrinterDetectorOption option)
        {
            if (option.ScanIPMode)
                return GetOnlinePrinterList_ScanIP(option);

            List<PrinterDetectData> list = new List<PrinterDetectData>();

            LogData("\r\n*** Getting Online Printer List..." + DateTime.Now.ToString("G"));
            IList<NetworkInterface> enabledAdapter = GetAdaptersToScan(option.MulticastNIC);
            // A malformed group address throws here, before any socket opens, and the exception
            // leaves this method.
            IPAddress multicastIpAd = IPAddress.Parse(option.MulticastIpAddress);

            for (int i = 0; i < enabledAdapter.Count; i++)
            {
                NetworkInterface networkInterface = enabledAdapter[i];
                IPAddress localIpAd = GetIPv4Address(networkInterface);
                if (localIpAd == IPAddress.None)
                    continue;
                // The window starts before the sockets are created, so setup time counts against
                // UdpMulticastTimeout. Adapters are handled one after another, so the total is
                // roughly adapters times the timeout.
                int startTickCount = Environment.TickCount;

                LogData(String.Format("       NIC: {0}(IP={1}) ", networkInterface.Description, localIpAd.ToString()));

                UdpClient udpSender = null;
                UdpClient udpReceiver = null;
                IPEndPoint remoteEndPoint = null;

                try
                {
                    udpSender = new UdpClient();
                    // ReuseAddress and non-exclusive use let the receiver below bind the same
                    // multicast port.
                    udpSender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    udpSender.ExclusiveAddressUse = false;
                    udpSender.Ttl = 64;
                    // Bound to the adapter's own address, so the query leaves through it.
                    udpSender.Client.Bind(new IPEndPoint(localIpAd, option.MulticastPort));
                    udpSender.Send(_udpMulticastData, _udpMulticastData.Length, option.MulticastIpAddress, option.MulticastPort);
                    // The sender is closed before the receiver binds; setting it to null keeps
                    // finally from closing it again.
                    udpSender.Close();
                    udpSender = null;

                    udpReceiver = new UdpClient();
                    udpReceiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    udpReceiver.ExclusiveAddressUse = false;
                    // The socket binds to every local address at the multicast port. The same
                    // object is then passed by ref to Receive, which overwrites it with each
                    // sender's endpoint.
                    remoteEndPoint = new IPEndPoint(IPAddress.Any, option.MulticastPort);
                    udpReceiver.Client.Bind(remoteEndPoint);
                    // The 500 ms limit caps a single Receive, which is only called after Available
                    // reports data.
                    udpReceiver.Client.ReceiveTimeout = 500;
                    // The group is joined on this adapter's own address, so group traffic arriving
                    // through it is delivered.
                    udpReceiver.JoinMulticastGroup(multicastIpAd, localIpAd);

                    // Each adapter gets its own UdpMulticastTimeout window.
                    while (GeneralUtility.CalculateTickCount(startTickCount, Environment.TickCount) < option.UdpMulticastTimeout)
                    {
                        // Polling Available instead of blocking lets the loop end on time; with no
                        // data waiting it only sleeps.
                        if (udpReceiver.Available > 0)
                        {
                            byte[] receivedBytes = udpReceiver.Receive(ref remoteEndPoint);
                            string remoteIpAddress = remoteEndPoint.Address.ToString();

                            if (!option.IsExcludedIP(remoteIpAddress))
                            {
                                PrinterDetectData data = ParseBroadcastUdpResponse(remoteIpAddress, receivedBytes, option);

                                // Replies with an error are dropped.
                                if (data != null && data.ErrorLevel != 2)
                                {
                                    if (AddDetectedPrinter(list, data))
                                        LogData(remoteIpAddress + ": Parsing data - Printer Data added - " + data.Printer.SerialNo);
                                    else
                                        LogData(remoteIpAddress + ": Parsing data - Printer Data exists, skipped - " + data.Printer.SerialNo);
                                }
                                else
                                {
                                    // Null results from empty replies or from the echo of this
                                    // host's own query also end up here.
                                    LogData(remoteIpAddress + ": Parsing data - Invalid printer detected - " + Encoding.UTF8.GetString(receivedBytes, 0, receivedBytes.Length));
                                }
                            }
                            else
                            {
                                LogData(remoteIpAddress + ": IP address excluded");
                            }
                        }
                        Thread.Sleep(25);
                    }
                }
                catch (Exception ex)
                {
                    // A socket error ends only this adapter's pass; the loop still tries the next
                    // adapter.
                    LogData(String.Format("Error in receive UDP Client response:\n{0}", ex.ToString()));
                }
                finally
                {
                    try
                    {
                        if (udpSender != null)
                        {
                            udpSender.Close();
                        }
                        if (udpReceiver != null)
                        {
                            // The group is dropped before the socket closes, and cleanup errors
                            // are ignored.
                            udpReceiver.DropMulticastGroup(multicastIpAd);
                            udpReceiver.Close();
                        }
                    }
                    catch { }
                }
            }
            _lastUpdateIPAddressTime = DateTime.Now;
            LogData("*** Get Online Printer List completed - " + list.Count + " found.", true);

            UpdateOnlinePrinterSNs(list);

            return list;
        }

        /// <summary>
        /// A reply reads: printer type id, serial, then the printer name in quotes, e.g.
        /// 3,CP1234567 "Line 1"; the printer type is taken from the serial.
        /// </summary>
        static PrinterDetectData ParseBroadcastUdpResponse(string remoteIpAddress, byte[] receivedBytes, PrinterDetectorOption option)
        {
            // Trailing zero bytes are stripped; an all-zero datagram returns null.
            int len = receivedBytes.Length;
            while (len > 0 && receivedBytes[len - 1] == 0)
                len--;
            if (len == 0)
                return null;

            string response = Encoding.UTF8.GetString(receivedBytes, 0, len);
            LogData(remoteIpAddress + ": " + response);

            // This host's own query looped back through the joined group.
            if (response == _udpMulticastString)
                return null;

            PrinterDetectData printerData = new PrinterDetectData(response, remoteIpAddress, option.PrinterPort);
            // The record is kept with the error, so the caller can log it as invalid.
            if (response[response.Length - 1] != '\n')
            {
                printerData.SetError("Invalid ending of printer's reply.");
                return printerData;
            }

            string data = response.Substring(0, response.Length - 1);
            int i = data.IndexOf('"');
            int j = data.LastIndexOf('"');
            // A quote at position 0, or only one quote, gives no fields, so the reply gets the
            // invalid-reply error.
            string[] printerInfo = (i > 0 && j > i) ? data.Substring(0, i).Split(',') : new string[0];
            if (printerInfo.Length > 1)
            {
                string serialNo = printerInfo[1].Trim();
                printerData.Printer.SerialNo = serialNo;
                // The name is the text between the first and last quotes.
                printerData.Printer.PrettyName = data.Substring(i + 1, j - i - 1).Trim(new char[] { '\n', '\r' });
                // The type id only has to be non-empty; its value is not used, and the type comes
                // from the serial.
                if (printerInfo[0].Trim().Length > 0 && serialNo.Length > 0 && PrinterTypeManager.IsValidSerialNo(serialNo))
                {
                    printerData.Printer.PrinterType = PrinterTypeManager.GetInstance().GetPrinterTypeFromSerialNo(serialNo);
                }
                if (printerData.Printer.PrinterType == null)
                {
                    printerData.SetError(String.Format("Invalid Serial No - {0}.", serialNo));
                }
            }
            else
            {
                printerData.SetError(String.Format("Invalid printer's reply - {0}.", data));
            }
            // Only level-2 errors are echoed to the log here.
            if (printerData.ErrorLevel == 2)
            {
                LogData(remoteIpAddress + ": " + printerData.ErrorMessage);
            }
            return printerData;
        }
        #endregion

        #region Identify printer

        /// <summary>
        /// Asks the printer at info's IP for its system information and fills info's printer from
        /// it; a failure is stored as info's error.
        /// </summary>
        static bool IdentifyPrinter(PrinterDetectData info, int timeout)
        {
            TcpClientWrapper tcp = new TcpClientWrapper();
            tcp.Initialize(info.Printer.IP, info.Printer.Port);
            bool success = false;

            try
            {
                string version;
                // The version returned by Connect is only logged.
                if (!tcp.Connect(out version, timeout))
                {
                    throw new Exception("Connect failure.");
                }
                LogData(info.Printer.IP + ": Connect OK - " + version);

                string printerTypeIdFromPrinter, printerTypeIdFromPrinthead, printerSerialNo;
                string firmwareVersion, softwareVersion, printerName;
                int heads, jets;

                if (!tcp.GetPrinterAndPrintheadInfo(out printerTypeIdFromPrinter, out printerTypeIdFromPrinthead,
                    out printerSerialNo, out firmwareVersion, out softwareVersion,
                    out heads, out jets, out printerName))
                {
                    throw new Exception("Failed to get system information from printer.");
                }

                PrinterTypeModel printerType = PrinterTypeManager.GetInstance().GetPrinterTypeFromSerialNo(printerSerialNo);
                // The printhead type depends on the resolved printer type and on the jet count the
                // printer reported.
                PrintheadTypeModel printheadType = PrinterTypeManager.GetInstance().GetPrintheadTypeFromSerialNo(printerType, printerSerialNo, jets);

                LogData(info.Printer.IP + ": SN=\"" + printerSerialNo +
                    "\" Printer Type=\"" + printerTypeIdFromPrinter +
                    "\" Printhead Type=\"" + (printheadType == null ? "(null)" : printheadType.Id) +
                    "\" Heads=" + heads + " Jets=" + jets +
                    " SoftwareVersion=" + softwareVersion + " Firmware=" + firmwareVersion +
                    " Version=" + version + " PrinterName=" + printerName);

                if (printerType == null || printheadType == null || !PrinterTypeManager.IsValidSerialNo(printerSerialNo))
                {
                    throw new Exception(string.Format("Failed to parse Printer/Printhead Type from Serial No {0}.", printerSerialNo));
                }

                info.Printer.PrinterType = printerType;
                info.Printer.PrintheadType = printheadType;
                info.Printer.Version = softwareVersion;
                info.Printer.FirmwareVersion = firmwareVersion;
                info.Printer.PrettyName = printerName;
                // Reported heads are clamped to the model maximum.
                info.Printer.Heads = Math.Min(heads, info.Printer.GetMaxHeadCount());
                // A serial already on the record is kept; the reported one fills it only when it
                // is empty.
                if (String.IsNullOrEmpty(info.Printer.SerialNo))
                    info.Printer.SerialNo = printerSerialNo;

                success = true;
            }
            catch (Exception ex)
            {
                // Heads are reset to zero on any failure, including partial ones after some fields
                // were set.
                info.Printer.Heads = 0;
                info.SetError(ex.Message);
                LogData(info.Printer.IP + ": " + ex.Message);
            }
            finally
            {
                // Disconnect runs even when Connect failed.
                tcp.Disconnect();
            }

            return success;
        }

        /// <summary>
        /// True when the device at the printer's IP answers with the printer's serial number.
        /// </summary>
        public static bool IdentifyPrinter(PrinterModel printer, int timeout)
        {
            TcpClientWrapper tcp = new TcpClientWrapper();
            tcp.Initialize(printer.IP, printer.Port);
            bool success = false;

            try
            {
                string version;
                if (!tcp.Connect(out version, timeout))
                {
                    throw new Exception("Connect failure.");
                }
                LogData(printer.IP + ": Connect OK - " + version);

                string printerTypeIdFromPrinter, printerTypeIdFromPrinthead, printerSerialNo;
                string firmwareVersion, softwareVersion, printerName;
                int heads, jets;

                if (!tcp.GetPrinterAndPrintheadInfo(out printerTypeIdFromPrinter, out printerTypeIdFromPrinthead,
                    out printerSerialNo, out firmwareVersion, out softwareVersion,
                    out heads, out jets, out printerName))
                {
                    throw new Exception("Failed to get system information from printer.");
                }

                // Another printer answering at the address counts as failure.
                if (!printer.SerialNo.Equals(printerSerialNo, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception(String.Format("IP address {0} is used by printer {1}.", printer.IP, printerSerialNo));
                }
                // The name is updated only when the printer sent one.
                if (printerName != null) printer.PrettyName = printerName;
                LogData(printer.IP + ": " + printerSerialNo);

                success = true;
            }
            catch (Exception ex)
            {
                // Failure is only logged and returned as false; the printer record gets no error.
                LogData(printer.IP + ": " + ex.Message);
            }
            finally
            {
                tcp.Disconnect();
            }

            return success;
        }
        #endregion
    }
}
