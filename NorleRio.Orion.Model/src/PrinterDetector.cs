/*
 * Finds network printers and keeps a process-wide list of the serial numbers that are online.
 * Candidates come from one of two sources: a text probe multicast from each usable IPv4 adapter,
 * whose replies are parsed, or a list of addresses built from a range plus extra entries. Each
 * candidate is then pinged and queried over TCP on its own background thread. A monitor thread
 * waits for those threads, gathers the identified printers under a lock and raises completion. The
 * monitor thread and the static synchronous variants pass their results to UpdateOnlinePrinterSNs,
 * which refreshes stored printer records and notifies listeners, while log lines are queued in
 * memory and written to a file only on request.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Instance members carry one asynchronous detection started by BeginPrinterDetect, with its
    /// option clone, counters, thread array and result list. Static members hold the online serial
    /// list, the log queue and the last refresh time, and serve the synchronous paths that need no
    /// instance.
    /// </summary>
    public class PrinterDetector
    {
        /// <summary>
        /// Probe text sent to the multicast group. The trailing newline matters:
        /// ParseBroadcastUdpResponse requires every reply to end in '\n', and it discards any
        /// datagram equal to this exact string.
        /// </summary>
        private const string _udpMulticastString = "Orion Search\n";
        /// <summary>
        /// UTF-8 bytes of the probe, encoded once and sent unchanged from every adapter by both
        /// multicast paths.
        /// </summary>
        private static byte[] _udpMulticastData = Encoding.UTF8.GetBytes(_udpMulticastString);
        /// <summary>
        /// Payload carried in every ICMP echo request sent by the two PingIPAddress overloads.
        /// </summary>
        private static byte[] _pingData = Encoding.UTF8.GetBytes("Orion ping to check printer ip address");
        /// <summary>
        /// Time the last synchronous online-list refresh finished. It starts one day in the past,
        /// so ShouldUpdateIPAddress reports true on first use for any interval under 86,400,000 ms.
        /// </summary>
        static DateTime _lastUpdateIPAddressTime = DateTime.Now - new TimeSpan(1, 0, 0, 0);

        // Datalog
        static FileLog fileLog = null;
        /// <summary>
        /// Queue of log lines waiting for a flush. The list object itself is also the lock that
        /// LogData takes, and fileLog is created only on the first flush.
        /// </summary>
        static List<string> _dataLog = new List<string>();

        #region Private Fields

        /// <summary>
        /// Clone of the caller's option for the current run, always with a progress monitor set.
        /// The event handlers and the multicast loop read the monitor from here rather than from
        /// the caller's object.
        /// </summary>
        private PrinterDetectorOption _printerDetectorOption = null;
        /// <summary>
        /// Number of candidates handed to IP-check threads in this run. It is the divisor for
        /// identification progress.
        /// </summary>
        private int _detectedPrinterCount = 0;
        /// <summary>
        /// Number of IP-check threads that have reported back, incremented under _thisLock. With
        /// the total above it gives the percentage; for example, 3 of 12 gives 25.
        /// </summary>
        private int _checkedPrinterCount = 0;
        /// <summary>
        /// Printers identified in this run that have a printer type. Check threads add to it and
        /// the monitor thread copies it, both under _thisLock.
        /// </summary>
        private List<PrinterDetectData> _printerList = new List<PrinterDetectData>();
        /// <summary>
        /// One thread per candidate. The monitor thread sets an entry to null once that thread has
        /// ended, and the completion handler aborts any entry that is still alive.
        /// </summary>
        private Thread[] _ipAddressCheckThreads = null;
        /// <summary>
        /// Guards _printerList and _checkedPrinterCount across the worker threads of one instance.
        /// </summary>
        private object _thisLock = new object();

        #endregion

        #region Online Printer List Management

        /// <summary>
        /// Serial numbers from the most recent published detection result, shared by all instances
        /// and static calls. It is replaced in UpdateOnlinePrinterSNs and searched in
        /// IsPrinterOnline, both while holding _onlinePrinterLock.
        /// </summary>
        static List<string> _onlinePrinterSNs = new List<string>();
        static object _onlinePrinterLock = new object();

        /// <summary>
        /// Raised after each refresh of the online list. The sender argument is a
        /// List&lt;string&gt; copy of the serial numbers, and the event args are null.
        /// </summary>
        public static event EventHandler OnlinePrinterListUpdatedHandler;
        /// <summary>
        /// Gives handlers a new list holding the current serial numbers, so they can keep or change
        /// it without affecting the shared list. Any exception thrown by a handler is swallowed.
        /// </summary>
        private static void NotifyOnlinePrinterListUpdated()
        {
            if (OnlinePrinterListUpdatedHandler != null)
            {
                try
                {
                    List<string> list = new List<string>();
                    list.AddRange(_onlinePrinterSNs);
                    OnlinePrinterListUpdatedHandler(list, null);
                }
                catch { }
            }
        }
        /// <summary>
        /// Case-insensitive lookup in the shared online list, so ab12 matches a stored AB12; null
        /// or empty input returns false. The locked flag passed to Monitor.Enter makes sure
        /// Monitor.Exit runs only if the lock was actually taken, a pattern repeated throughout the
        /// class.
        /// </summary>
        static public bool IsPrinterOnline(string printerSN)
        {
            bool locked = false;
            object thisLock = _onlinePrinterLock;
            try
            {
                Monitor.Enter(thisLock, ref locked);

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
            finally
            {
                if (locked) Monitor.Exit(thisLock);
            }
        }
        /// <summary>
        /// Publishes one detection result in three steps. It replaces the shared serial list,
        /// updates printer records already known to PrinterManagerInstance with what was detected,
        /// and saves once if anything changed. It then notifies listeners.
        /// </summary>
        static void UpdateOnlinePrinterSNs(List<PrinterDetectData> detectedPrinterData)
        {
                PrinterDetectData data;
                Version ver;
                bool foundProtocolUpdate, anyUpdate;
                PrinterModel printer;

            {
                bool locked = false;
                object thisLock = _onlinePrinterLock;
                try
                {
                    Monitor.Enter(thisLock, ref locked);

                    if (detectedPrinterData != null)
                    {
                        // The old entries are cleared first, so printers no longer detected drop
                        // out of the online list.
                        _onlinePrinterSNs.Clear();

                        foreach (PrinterDetectData item in detectedPrinterData)
                        {
                            data = item;
                            _onlinePrinterSNs.Add(data.Printer.SerialNo);
                        }
                    }
                }
                finally
                {
                    if (locked) Monitor.Exit(thisLock);
                }
            }

            // This second pass runs outside the lock. It touches only printer records found by
            // serial number in PrinterManagerInstance, and it skips results whose IP is not a
            // valid address.
            foundProtocolUpdate = false;
            anyUpdate = false;
            foreach (PrinterDetectData item in detectedPrinterData)
            {
                data = item;
                printer = Host.PrinterManagerInstance.GetItem(data.Printer.SerialNo);
                if (printer != null && GeneralUtility.IsValidIpAddress(data.Printer.IP))
                {
                    // IP and display name are copied together whenever either one differs.
                    if (printer.IP != data.Printer.IP || printer.PrettyName != data.Printer.PrettyName)
                    {
                        printer.IP = data.Printer.IP;
                        printer.PrettyName = data.Printer.PrettyName;
                        anyUpdate = true;
                    }
                    // Reset for each printer, so one printer's version change does not trigger a
                    // protocol update for the next.
                    foundProtocolUpdate = false;
                    // A version is copied only when it parses as System.Version: 2.1.0 is
                    // accepted, while empty or non-numeric text is ignored and the stored value
                    // kept.
                    if (!string.IsNullOrEmpty(data.Printer.Version) && Version.TryParse(data.Printer.Version, out ver))
                    {
                        if (printer.Version != data.Printer.Version)
                        {
                            printer.Version = data.Printer.Version;
                            foundProtocolUpdate = true;
                            anyUpdate = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(data.Printer.FirmwareVersion) && Version.TryParse(data.Printer.FirmwareVersion, out ver))
                    {
                        if (printer.FirmwareVersion != data.Printer.FirmwareVersion)
                        {
                            printer.FirmwareVersion= data.Printer.FirmwareVersion;
                            foundProtocolUpdate = true;
                            anyUpdate = true;
                        }
                    }
                    // A changed software or firmware version makes an existing connection re-read
                    // its protocol version.
                    if (foundProtocolUpdate && printer.PrinterConnection != null)
                    {
                        printer.PrinterConnection.UpdateProtocolVersion();
                    }
                }
            }
            // Saving happens at most once per call, and only when some field changed.
            if (anyUpdate)
                Host.PrinterManagerInstance.Save();

            // Listeners are notified on every call, even when no stored record changed.
            NotifyOnlinePrinterListUpdated();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Validates the option for the chosen mode, works on a clone, and starts the discovery
        /// thread before showing the progress UI. The thread polls the monitor's IsReady every 100
        /// ms, so it reports nothing until the monitor says it is ready. Completion arrives later
        /// through PrinterDetectCompleteEvent, raised on a worker thread.
        /// </summary>
        public void BeginPrinterDetect(PrinterDetectorOption option, IWin32Window owner)
        {
            // Scan mode needs either both ends of the range or at least one extra entry. Multicast
            // mode needs a group address and a non-zero port.
            if (option.ScanIPMode)
            {
                if ((string.IsNullOrEmpty(option.StartIP) || string.IsNullOrEmpty(option.EndIP)) && string.IsNullOrEmpty(option.ExtraIPs))
                    throw new ArgumentException("Both Static IPs and IP Range are null.");
            }
            else
            {
                if (string.IsNullOrEmpty(option.MulticastIpAddress))
                    throw new ArgumentNullException("MulticastIpAddress");
                if (option.MulticastPort == 0)
                    throw new ArgumentException("Invalid port to check.");
            }
            // Later steps use only this clone. A missing progress monitor is replaced by
            // DumbProgressMonitor, so no later call site has to check it for null.
            _printerDetectorOption = option.Clone() as PrinterDetectorOption;
            if (_printerDetectorOption.ProgressMonitor == null)
            {
                _printerDetectorOption.ProgressMonitor = new DumbProgressMonitor();
            }
            // Each run adds one subscription of the internal IP-check handler, and
            // PrinterDetector_PrinterDetectCompleteEvent removes it when the run completes.
            this.IPAddressCheckCompleteEvent += new IPAddressCheckCompleteEventHandler(PrinterDetector_IPAddressCheckCompleteEvent);

            Thread thread;
            if (option.ScanIPMode)
                thread = new Thread(new ParameterizedThreadStart(PrinterDetectScanIPModeThread));
            else
                thread = new Thread(new ParameterizedThreadStart(PrinterDetectThread));

            // Both modes use the same thread name. As a background thread it does not keep the
            // process alive, and it takes the application's culture so resource strings format as
            // they do on the UI thread.
            thread.Name = "PD.PrinterDetectThread";
            thread.IsBackground = true;
            thread.CurrentCulture = Application.CurrentCulture;
            thread.CurrentUICulture = Application.CurrentCulture;
            thread.Start(_printerDetectorOption);

            // Shown on the calling thread, with the given owner window, after the worker has
            // started.
            _printerDetectorOption.ProgressMonitor.ShowUI(owner);
        }
        #endregion

        #region Event

        /// <summary>
        /// Public completion notice, raised after the internal cleanup handler has run. The list in
        /// the args is null when no candidates were found or the run failed.
        /// </summary>
        public event PrinterDetectCompleteEventHandler PrinterDetectCompleteEvent;
        /// <summary>
        /// Internal cleanup that runs first on every completion. It aborts IP-check threads that
        /// are still alive, always passes Normal to the progress monitor, and removes the IP-check
        /// subscription so that check threads finishing later raise nothing.
        /// </summary>
        void PrinterDetector_PrinterDetectCompleteEvent(object sender, PrinterDetectCompleteEventArgs e)
        {
            // Kill all thread
            if (_ipAddressCheckThreads != null)
            {
                for (int i = 0; i < _ipAddressCheckThreads.Length; i++)
                {
                    try
                    {
                        // An error from one thread's Abort is ignored, so the remaining threads
                        // are still processed.
                        if (_ipAddressCheckThreads[i] != null && _ipAddressCheckThreads[i].IsAlive)
                        {
                            _ipAddressCheckThreads[i].Abort();
                        }
                    }
                    catch { }
                }
            }
            try
            {
                if (_printerDetectorOption.ProgressMonitor != null)
                {
                    _printerDetectorOption.ProgressMonitor.SetJobCompleted(ProcessCompleteTypeEnum.Normal, null, null);
                }
            }
            catch { }
            this.IPAddressCheckCompleteEvent -= PrinterDetector_IPAddressCheckCompleteEvent;
        }

        /// <summary>
        /// Single exit point for a run. It logs with a flush, which writes every queued line of the
        /// run, and then runs the internal cleanup before the public event. Subscribers therefore
        /// see the aborts already requested and the monitor closed.
        /// </summary>
        void CompletePrinterDetect(ProcessCompleteTypeEnum completeFlag, List<PrinterDetectData> list)
        {
            PrinterDetectCompleteEventArgs e = new PrinterDetectCompleteEventArgs(completeFlag, list);
            // debugging logging
            LogData("*** Auto Locating Printer completed - " + (list == null ? "(null list)" : list.Count + " found."), true); //force flush

            PrinterDetector_PrinterDetectCompleteEvent(this, e);

            if (PrinterDetectCompleteEvent != null)
            {
                PrinterDetectCompleteEvent(this, e);
            }
        }

        /// <summary>
        /// Raised by each IP-check thread, on that thread, when its candidate is done.
        /// </summary>
        private event IPAddressCheckCompleteEventHandler IPAddressCheckCompleteEvent;
        /// <summary>
        /// Runs on the IP-check threads. Results that arrive after the user canceled are dropped
        /// without being counted. Otherwise the entry is kept only if identification set a printer
        /// type, and the checked count rises whether or not the entry is kept.
        /// </summary>
        void PrinterDetector_IPAddressCheckCompleteEvent(object sender, IPAddressCheckCompleteEventArgs e)
        {
            if (_printerDetectorOption.ProgressMonitor.IsCanceled())
                return;

            PrinterDetectData data = e.PrinterInfo;
            int progress = 0;

            {
                bool locked = false;
                // Read before taking the lock. The total is set before any check thread starts and
                // is not changed while they run.
                int detectedCount = _detectedPrinterCount;
                object thisLock = _thisLock;

                try
                {
                    Monitor.Enter(thisLock, ref locked);

                    if (data.Printer.PrinterType != null)//Don't include invalid printers.
                    {
                        _printerList.Add(data);
                    }

                    _checkedPrinterCount++;

                    // Multiplying before dividing keeps integer precision: 5 checked of 8 gives
                    // 500 / 8 = 62, whereas 5 / 8 * 100 would give 0.
                    progress = 100 * _checkedPrinterCount / detectedCount;
                }
                finally
                {
                    if (locked) Monitor.Exit(thisLock);
                }
            }

            // Reports only when the monitor is ready. The message shows the checked and total
            // counts and the IP just checked, and the job id follows the mode.
            if (_printerDetectorOption.ProgressMonitor.IsReady())
            {
                string resStr = ThisUtils.GetResourceString("PD_IDENTIFYINGPRINTER",
                    _checkedPrinterCount, _detectedPrinterCount, data.Printer.IP);
                _printerDetectorOption.ProgressMonitor.SetJobProgress(progress, resStr, data, 
                    _printerDetectorOption.ScanIPMode ? "ip" : "tcp");
            }
        }

        #endregion
        #region Private Methods - Thread

        //
        // Entry point for printer-detect thread.
        //
        void PrinterDetectThread(object data)
        {
            // Multicast-mode run. It waits for the progress UI, clears the previous results, and
            // discovers candidates by multicast. It then drops entries with ErrorLevel 2 and
            // starts one identification thread per candidate, plus the monitor thread that
            // finishes the run.
            PrinterDetectorOption option = data as PrinterDetectorOption;

            // Polls every 100 ms with no time limit. The monitor must be ready before any
            // SetJobProgress call below.
            while (!option.ProgressMonitor.IsReady())
            {
                Thread.Sleep(100);
            }

            string resStr;
            string jobId = null;
            Thread monitorThread = null;

            try
            {
                {
                    bool locked = false;
                    object thisLock = _thisLock;

                    try
                    {
                        Monitor.Enter(thisLock, ref locked);

                        // Cleared under _thisLock, the same lock the check threads take when they
                        // add results.
                        _printerList.Clear();
                    }
                    finally
                    {
                        if (locked) Monitor.Exit(thisLock);
                    }
                }
                LogData("\r\n*** Auto Locating Printer Started..." + DateTime.Now.ToString("G"));

                resStr = ThisUtils.GetResourceString("PD_INITIALIZING");
                // Job ids name the phase shown by the monitor: udp while scanning and tcp while
                // identifying.
                jobId = "udp";
                option.ProgressMonitor.SetJobProgress(0, resStr, null, jobId);

                ProcessCompleteTypeEnum completeFlag;
                // completeFlag comes back Normal when an adapter's listening window ended,
                // Canceled when the user canceled, and Exception when no adapter was found. Any
                // value other than Normal skips identification below.
                List<PrinterDetectData> udpDetectList = BroadcastPrinterUdpProcess(option, jobId, out completeFlag);

                //Remove invalid printers
                for (int i = udpDetectList.Count - 1; i >= 0; i--)
                {
                    // The loop walks backwards so indexes stay valid while entries are removed;
                    // entries with ErrorLevel 2 are never identified.
                    if (udpDetectList[i].ErrorLevel == 2)
                    {
                        udpDetectList.RemoveAt(i);
                    }
                }

                // Both counters are set before any check thread starts, so the progress handler
                // always divides by the final total.
                _detectedPrinterCount = udpDetectList.Count;
                _checkedPrinterCount = 0;

                jobId = "tcp";
                LogData("   *** Identifying Printer..." + _detectedPrinterCount);

                // Identification runs only after a Normal scan with at least one candidate. The
                // first message names the first candidate.
                if (completeFlag == ProcessCompleteTypeEnum.Normal && _detectedPrinterCount > 0)
                {
                    resStr = ThisUtils.GetResourceString("PD_IDENTIFYINGPRINTER",
                        1, _detectedPrinterCount, udpDetectList[0].Printer.SerialNo);
                    option.ProgressMonitor.SetJobProgress(0, resStr, null, jobId);

                    // Thread i checks udpDetectList[i]. This array is what ProcessMonitorThread
                    // polls and what the completion handler aborts.
                    _ipAddressCheckThreads = new Thread[_detectedPrinterCount];

                    for (int i = 0; i < _detectedPrinterCount; i++)
                    {

                        Thread thread = new Thread(new ParameterizedThreadStart(CheckIPAddressThread));
                        _ipAddressCheckThreads[i] = thread;
                        thread.IsBackground = true;
                        thread.Name = "PD.CheckIPAddress - " + udpDetectList[i].Printer.IP;
                        thread.CurrentCulture = Application.CurrentCulture;
                        thread.CurrentUICulture = Application.CurrentCulture;
                        // Each thread receives its own PrinterDetectData and writes its ping,
                        // identity and error results into it.
                        thread.Start(udpDetectList[i]);
                    }

                    // Started after all check threads, so its first pass already sees the whole
                    // array. This thread calls CompletePrinterDetect itself.
                    monitorThread = new Thread(new ParameterizedThreadStart(ProcessMonitorThread));
                    monitorThread.IsBackground = true;
                    monitorThread.Name = "PD.MonitorThread";
                    monitorThread.CurrentCulture = Application.CurrentCulture;
                    monitorThread.CurrentUICulture = Application.CurrentCulture;
                    monitorThread.Start(option);
                }
                else
                {
                    // No candidates, or a scan that did not end Normal. Progress jumps to 100 and
                    // the run completes at once with the scan's flag and a null list, which leaves
                    // the shared online list untouched.
                    resStr = ThisUtils.GetResourceString("PD_IDENTIFYPRINTER",
                        _detectedPrinterCount, _detectedPrinterCount, null);
                    option.ProgressMonitor.SetJobProgress(100, resStr, null);

                    CompletePrinterDetect(completeFlag, null);
                }

            }
            catch (Exception ex)
            {
                // A progress value of -100 passes the exception message to the monitor as a
                // failure of the current phase.
                option.ProgressMonitor.SetJobProgress(-100, ex.Message, null, jobId);

                LogData("*** Failed to auto locating printer - " + ex.ToString());
                try
                {
                    // Completing as Abnormal also aborts any check threads already started,
                    // through the internal handler.
                    CompletePrinterDetect(ProcessCompleteTypeEnum.Abnormal, null);
                    if (monitorThread != null && monitorThread.IsAlive)
                    {
                        monitorThread.Abort();
                    }
                }
                catch { }
            }
        }

        //
        // Create IP Address list to scan.
        //
        static void AddIPRangeToList(IList<uint> list, string startIP, string endIP)
        {
            if (!String.IsNullOrEmpty(startIP) && !String.IsNullOrEmpty(endIP) &&
                GeneralUtility.IsValidIpAddress(startIP) && GeneralUtility.IsValidIpAddress(endIP))
            {
                byte[] start = IPAddress.Parse(startIP).GetAddressBytes();
                byte[] end = IPAddress.Parse(endIP).GetAddressBytes();
                uint ipPrefix = (UInt32)start[0] << 24 | (UInt32)start[1] << 16 | (UInt32)start[2] << 8;

                for (int ipLast = start[3]; ipLast <= end[3]; ipLast++)
                {
                    uint ipNumber = ipPrefix + (uint)ipLast;
                    // A linear duplicate check, so a range that overlaps earlier entries adds only
                    // the new numbers.
                    if (list.IndexOf(ipNumber) < 0)
                    {
                        list.Add(ipNumber);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the scan list: the main range first, then each extra entry in the order given.
        /// Extras are split on commas or semicolons, a single address counts as a range of one, and
        /// entries that do not parse are skipped. A duplicate from any source appears once, and
        /// InternetNumberToString turns the numbers back into strings at the end.
        /// </summary>
        static string[] GenerateIPListToScan(string startIP, string endIP, string extraIPs)
        {
            List<uint> list = new List<uint>();

            AddIPRangeToList(list, startIP, endIP);

            if (!String.IsNullOrEmpty(extraIPs))
            {
                string [] extraIPList = extraIPs.Split(new char[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries);
                string extraIp, ip1, ip2;
                foreach (string item in extraIPList)
                {
                    extraIp = item;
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
                ipList[i] = GeneralUtility.InternetNumberToString(list[i]);
            }
            return ipList;
        }

        static string[] GenerateIPListToScanOld(string startIP, string endIP, string extraIPs)
        {
            List<string> list = new List<string>();
            if (!String.IsNullOrEmpty(extraIPs))
            {
                string[] extraIPList = extraIPs.Split(new char[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries);
                foreach (string extraIp in extraIPList)
                {
                    string ip = extraIp;
                    if (GeneralUtility.IsValidIPAddressOrRange(ip))
                    {
                        uint ipNo = GeneralUtility.InternetStringToNumber(ip);
                        foreach (string existingIp in list)
                        {
                            if (ipNo == GeneralUtility.InternetStringToNumber(existingIp))
                            {
                                ipNo = 0;
                                break;
                            }
                        }
                        if (ipNo != 0)
                            list.Add(ip);
                    }
                }
            }

            if (GeneralUtility.IsValidIpAddress(startIP) && GeneralUtility.IsValidIpAddress(endIP))
            {
                byte[] start = IPAddress.Parse(startIP).GetAddressBytes();
                byte[] end = IPAddress.Parse(endIP).GetAddressBytes();
                string subnetIP = string.Format("{0}.{1}.{2}.", start[0], start[1], start[2]);

                string ip;
                for (int i = start[3]; i <= end[3]; i++)
                {
                    ip = subnetIP + i.ToString();
                    uint ipNo = GeneralUtility.InternetStringToNumber(ip);
                    foreach (string existingIp in list)
                    {
                        if (ipNo == GeneralUtility.InternetStringToNumber(existingIp))
                        {
                            ipNo = 0;
                            break;
                        }
                    }
                    if (ipNo != 0)
                        list.Add(ip);
                }
            }

            return list.ToArray();
        }
        //
        // Entry point for printer-detect thread.
        //
        void PrinterDetectScanIPModeThread(object data)
        {
            // Scan-IP-mode run, following the same sequence as the multicast run. The difference
            // is that candidates come from GenerateIPListToScan minus excluded addresses, not from
            // multicast replies, and each is shown to the monitor as it is created.
            PrinterDetectorOption option = data as PrinterDetectorOption;

            while (!option.ProgressMonitor.IsReady())
            {
                Thread.Sleep(100);
            }

            string resStr;
            string jobId = null;
            Thread monitorThread = null;

            try
            {
                {
                    bool locked = false;
                    object thisLock = _thisLock;

                    try
                    {
                        Monitor.Enter(thisLock, ref locked);

                        _printerList.Clear();
                    }
                    finally
                    {
                        if (locked) Monitor.Exit(thisLock);
                    }
                }

                LogData("\r\n*** Auto Locating Printer Started(Scan IP mode)..." + DateTime.Now.ToString("G"));

                resStr = ThisUtils.GetResourceString("PD_INITIALIZING");
                jobId = "ip";
                option.ProgressMonitor.SetJobProgress(0, resStr, null, jobId);

                List<PrinterDetectData> list = null;
                // Create Printer Detect data and call progress monitor.
                list = new List<PrinterDetectData>();

                // Every listed address that is not excluded becomes a candidate using the
                // configured printer port.
                string[] ipList = GenerateIPListToScan(option.StartIP, option.EndIP, option.ExtraIPs);
                foreach (string ip in ipList)
                {
                    if (!option.IsExcludedIP(ip))
                    {
                        PrinterDetectData detectData = new PrinterDetectData(String.Empty, ip, option.PrinterPort);
                        list.Add(detectData);

                        option.ProgressMonitor.SetJobProgress(0, resStr, detectData, "ip");
                    }
                }

                // No discovery step here can fail or be canceled, so the flag is always Normal and
                // only an empty list skips identification.
                ProcessCompleteTypeEnum completeFlag = ProcessCompleteTypeEnum.Normal;

                _detectedPrinterCount = list.Count;
                _checkedPrinterCount = 0;

                jobId = option.ScanIPMode ? "ip" : "ip";

                LogData("   *** Identifying Printer..." + _detectedPrinterCount);

                if (completeFlag == ProcessCompleteTypeEnum.Normal && _detectedPrinterCount > 0)
                {
                    resStr = ThisUtils.GetResourceString("PD_IDENTIFYINGPRINTER",
                        1, _detectedPrinterCount, list[0].Printer.SerialNo);
                    option.ProgressMonitor.SetJobProgress(0, resStr, null, jobId);

                    // One thread per address, so a range of 200 addresses starts 200 check threads
                    // at once.
                    _ipAddressCheckThreads = new Thread[_detectedPrinterCount];

                    for (int i = 0; i < _detectedPrinterCount; i++)
                    {

                        Thread thread = new Thread(new ParameterizedThreadStart(CheckIPAddressThread));
                        _ipAddressCheckThreads[i] = thread;
                        thread.IsBackground = true;
                        thread.Name = "PD.CheckIPAddress - " + list[i].Printer.IP;
                        thread.CurrentCulture = Application.CurrentCulture;
                        thread.CurrentUICulture = Application.CurrentCulture;
                        thread.Start(list[i]);
                    }

                    monitorThread = new Thread(new ParameterizedThreadStart(ProcessMonitorThread));
                    monitorThread.IsBackground = true;
                    monitorThread.Name = "PD.MonitorThread";
                    monitorThread.CurrentCulture = Application.CurrentCulture;
                    monitorThread.CurrentUICulture = Application.CurrentCulture;
                    monitorThread.Start(option);
                }
                else
                {
                    resStr = ThisUtils.GetResourceString("PD_IDENTIFYPRINTER", _detectedPrinterCount, _detectedPrinterCount, null);
                    option.ProgressMonitor.SetJobProgress(100, resStr, null);

                    // An empty address list completes as Normal with a null result.
                    CompletePrinterDetect(completeFlag, null);
                }

            }
            catch (Exception ex)
            {
                option.ProgressMonitor.SetJobProgress(-100, ex.Message, null, jobId);
                LogData("*** Failed to auto locating printer - " + ex.ToString());
                try
                {
                    CompletePrinterDetect(ProcessCompleteTypeEnum.Abnormal, null);
                    if (monitorThread != null && monitorThread.IsAlive)
                    {
                        monitorThread.Abort();
                    }
                }
                catch { }
            }
        }
        #endregion

        #region Private Methods -- Udp

        /// <summary>
        /// Returns the given adapter's address as text. For null, Any or Loopback it returns
        /// instead the local address the OS picks to reach an outside host, or an empty string if
        /// that lookup fails.
        /// </summary>
        public static string GetLocalIPAddress(IPAddress adapterIpAddress)
        {
            string ipString = String.Empty;
            if (adapterIpAddress == null || adapterIpAddress == IPAddress.Any || adapterIpAddress == IPAddress.Loopback)
            {
                try
                {
                    // This seems to work even without a gateway or Internet access.  We don't even open the socket.
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
                    {
                        socket.Connect("8.8.8.8", 65530);
                        IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                        ipString = endPoint.Address.ToString();
                    }
                }
                catch
                { }
            }
            else
            {
                ipString = adapterIpAddress.ToString();
            }
            return ipString;
        }
        #endregion

        #region Check printer IP

        /// <summary>
        /// Checks that a stored printer still answers at its IP. A ping comes first, skipped when
        /// pingTimeout is 0 or less, then a TCP check that the serial number at that address
        /// matches.
        /// </summary>
        public static bool CheckPrinterIPAddress(PrinterModel printer, int pingTimeout, int checkSNTimeout)
        {
            LogData(String.Format("Check whether printer's IP address [{0}] is still valid... {1}", printer.IP, printer.DisplayInfoName));

            if (pingTimeout > 0 && !PingIPAddress(printer.IP, pingTimeout))
                return false;

            return IdentifyPrinter(printer, checkSNTimeout);
        }
        /// <summary>
        /// Pings and then identifies one candidate, and on success fills in its MAC address through
        /// User32Api.GetMACAddressFromARP. A failed ping throws an exception with an empty message,
        /// which the catch below logs. A thread abort is reset here, so the thread returns normally
        /// and, in the asynchronous path, still raises its completion event.
        /// </summary>
        static void CheckIPAddress(PrinterDetectData info, PrinterDetectorOption option)
        {
            try
            {
                LogData("Connect to " + info.Printer.IP + " and identify printer...");

                if (PingIPAddress(info, option.PingTimeout))
                {
                    if (IdentifyPrinter(info, option.ConnectTimeout))
                    {
                        info.Printer.MacAddress = User32Api.GetMACAddressFromARP(info.Printer.IP, "-");
                    }
                }
                else
                {
                    throw new Exception("");
                }
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                LogData(info.Printer.IP + ": Failed to identify printer - " + ex.Message);
            }
        }
        /// <summary>
        /// Thread entry for the synchronous scan. The argument is an object array holding the
        /// candidate and then the option.
        /// </summary>
        static void CheckIPAddressThreadScanIP(object data)
        {
            object[] arrData = data as object[];
            PrinterDetectData info = arrData[0] as PrinterDetectData;
            PrinterDetectorOption option = arrData[1] as PrinterDetectorOption;

            CheckIPAddress(info, option);
        }
        /// <summary>
        /// Thread entry for the asynchronous runs, using the instance's cloned option. It raises
        /// the internal event only while the completion handler has not yet unsubscribed it.
        /// </summary>
        void CheckIPAddressThread(object data)
        {
            PrinterDetectData info = data as PrinterDetectData;

            CheckIPAddress(info, _printerDetectorOption);

            if (IPAddressCheckCompleteEvent != null)
            {
                IPAddressCheckCompleteEvent(this, new IPAddressCheckCompleteEventArgs(info));
            }
        }

        #endregion

        #region NIC Adapter and IP address
        /// <summary>
        /// True when at least one adapter has a usable IPv4 address; any error counts as none.
        /// </summary>
        public static bool IsNICAdapterAvailable()
        {
            IList<NetworkInterface> nicAdapter;
            try
            {
                nicAdapter = GetNICAdapters(String.Empty, true);
                return (nicAdapter != null && nicAdapter.Count > 0);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// IPv4 addresses of the usable adapters, the selected one first. Adapters without a
        /// non-loopback IPv4 unicast address are left out.
        /// </summary>
        public static IList<IPAddress> GetNICAdapterAddresses(string selectedAdapter, bool noNICException)
        {
            IList<NetworkInterface> nicAdapters = GetNICAdapters(selectedAdapter, noNICException);
            List<IPAddress> addressList = new List<IPAddress>();
            for (int i = 0; i < nicAdapters.Count; i++)
            {
                NetworkInterface adapter = nicAdapters[i];
                IPAddress ip = GetIPv4Address(adapter);
                if (ip != IPAddress.None)
                    addressList.Add(ip);
            }
            return addressList;
        }

        /// <summary>
        /// Lists the adapters that GetAdapterIPv4Address accepts, moving any whose description
        /// matches (ignoring case) to the front. With three usable adapters where the second
        /// matches, the order becomes second, first, third. Throws with a localized message when
        /// none qualify and noNICException is true; otherwise the list may be empty.
        /// </summary>
        public static IList<NetworkInterface> GetNICAdapters(string selectedAdapterDescription, 
            bool noNICException)
        {
            List<NetworkInterface> list = new List<NetworkInterface>();

            IPAddress ipAddress;
            NetworkInterface [] adapters = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in adapters)
            {
                ipAddress = GetAdapterIPv4Address(adapter);
                if (ipAddress == IPAddress.None)
                    continue;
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
        /// Looks up the IPv4 address of the usable adapter with this description. Returns
        /// IPAddress.Any when the name is empty or no usable adapter matches.
        /// </summary>
        public static IPAddress GetNICAdapterAddress(string nicAdapter)
        {
            if (!String.IsNullOrEmpty(nicAdapter))
            {
                IPAddress ipAddress;
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    ipAddress = GetAdapterIPv4Address(adapter);
                    if (ipAddress == IPAddress.None)
                        continue;
                    if (adapter.Description.Equals(nicAdapter, StringComparison.OrdinalIgnoreCase))
                    {
                        return ipAddress;
                    }
                }
            }
            return IPAddress.Any;
        }
        /// <summary>
        /// Returns the IPAddress.None instance itself as the not-usable result, so callers can test
        /// for it with ==.
        /// </summary>
        private static IPAddress GetAdapterIPv4Address(NetworkInterface adapter)
        {
            IPAddress ipAddress = IPAddress.None;
            try
            {
                // An adapter must be up and support multicast before its IPv4 address is read (its
                // joined groups are not asked: Mono reports none on Linux). Any failure yields None.
                if (adapter.SupportsMulticast && OperationalStatus.Up == adapter.OperationalStatus)
                {
                    // With the SkipVMHostAdapters setting on, adapters whose description begins
                    // with either of these two virtual-host prefixes are ignored. With it off,
                    // every adapter passes.
                    if (!Host.Settings.SkipVMHostAdapters || 
                        !adapter.Description.StartsWith ("VMWare Virtual", StringComparison.OrdinalIgnoreCase) && 
                        !adapter.Description.StartsWith ("VirtualBox Host-Only", StringComparison.OrdinalIgnoreCase))
                    {
                        IPv4InterfaceProperties ipv4 = null;
                        // An adapter without IPv4 properties is rejected before its addresses are
                        // read.
                        ipv4 = adapter.GetIPProperties().GetIPv4Properties();
                        if (ipv4 != null)
                        {
                            ipAddress = GetIPv4Address(adapter);
                        }
                    }
                }
            }
            catch { }
            return ipAddress;
        }
        /// <summary>
        /// Returns the first unicast address that is four bytes long and not loopback, or
        /// IPAddress.None if there is none.
        /// </summary>
        public static IPAddress GetIPv4Address(NetworkInterface adapter)
        {
            // Get all ipv4 unicast but non-loopback
            IPInterfaceProperties properties = adapter.GetIPProperties();
            foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
            {
                if (ip.Address.GetAddressBytes().Length == 4 && !IPAddress.IsLoopback(ip.Address))
                {
                    return ip.Address;
                }
            }
            return IPAddress.None;
        }
        #endregion

        #region Udp Multicast Process

        /// <summary>
        /// Sends the probe from each chosen adapter in turn and collects replies for
        /// UdpMulticastTimeout per adapter. completeFlag starts at the value -1, meaning still
        /// running. It ends as Exception with no adapters, Normal when an adapter's window closes,
        /// or Canceled, which also skips the remaining adapters. AddDetectedPrinter drops duplicate
        /// replies, and entries with errors stay in the list for the caller to filter.
        /// </summary>
        List<PrinterDetectData> BroadcastPrinterUdpProcess(PrinterDetectorOption option, string jobId, out ProcessCompleteTypeEnum completeFlag)
        {
            completeFlag = (ProcessCompleteTypeEnum)(-1);

            List<PrinterDetectData> list = new List<PrinterDetectData>();

            int progress = 0;
            string resStr = ThisUtils.GetResourceString("PD_SCANNINGPRINTER", 0, string.Empty);
            option.ProgressMonitor.SetJobProgress(0, resStr, null, jobId);

            LogData("   *** Scanning Printer...");

            // Adapter selection: the named adapter is put first, and if it is found every other
            // adapter is removed by repeatedly deleting index 1, so three adapters need two
            // removals. If it is not found, all usable adapters are scanned.
            IList<NetworkInterface> enabledAdapter = GetNICAdapters(option.MulticastNIC, false);

            if (option.MulticastNIC != string.Empty)
            {
                if (enabledAdapter.Count > 0 && enabledAdapter[0].Description.Equals(option.MulticastNIC, StringComparison.OrdinalIgnoreCase))
                {
                    for (int i = enabledAdapter.Count - 1; i > 0; i--)
                    {
                        enabledAdapter.RemoveAt(1);
                    }
                }
            }
            // With no adapter the flag becomes Exception and the loop below does not run, so an
            // empty list is returned.
            if (enabledAdapter.Count == 0)
            {
                LogData("   No network adapter found!");
                completeFlag = ProcessCompleteTypeEnum.Exception;
            }
            IPAddress multicastIpAd = IPAddress.Parse(option.MulticastIpAddress);

            for (int i = 0; i < enabledAdapter.Count; i++)
            {
                NetworkInterface networkInterface = enabledAdapter[i];
                IPAddress localIpAd = GetIPv4Address(networkInterface);
                if (localIpAd == IPAddress.None)
                    continue;
                int startTickCount = Environment.TickCount;
                // Reset for each adapter so that each one gets its own full listening window.
                completeFlag = (ProcessCompleteTypeEnum)(-1);

                LogData(string.Format("       {0} - IP={1} NIC:[{2}] ", networkInterface.Name, localIpAd.ToString(), networkInterface.Description));

                UdpClient udpSender = null;
                UdpClient udpReceiver = null;
                IPEndPoint remoteEndPoint = null;

                try
                {
                    byte[] udpMulticastData = _udpMulticastData;

                    try
                    {
                        udpSender = new UdpClient();
                        // ReuseAddress together with ExclusiveAddressUse off lets this socket
                        // share the multicast port with other sockets bound to it.
                        udpSender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        udpSender.ExclusiveAddressUse = false;

                        udpSender.Ttl = 64; //This is default value for windows (http://technet.microsoft.com/en-us/library/cc957549.aspx)
                        // Binding to the adapter's address sets the probe's source address and
                        // port for this adapter.
                        udpSender.Client.Bind(new IPEndPoint(localIpAd, option.MulticastPort));
                        udpSender.Send(udpMulticastData, udpMulticastData.Length, option.MulticastIpAddress, option.MulticastPort);
                        udpSender.Close();
                        udpSender = null;

                        // The receiver listens on all local addresses at the multicast port, but
                        // joins the group only on this adapter's address.
                        udpReceiver = new UdpClient();
                        udpReceiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        udpReceiver.ExclusiveAddressUse = false;

                        remoteEndPoint = new IPEndPoint(IPAddress.Any, option.MulticastPort);
                        udpReceiver.Client.Bind(remoteEndPoint);

                        // The timeout bounds a blocking Receive, although Receive is called only
                        // when Available reports data waiting.
                        udpReceiver.Client.ReceiveTimeout = 500;
                        udpReceiver.JoinMulticastGroup(multicastIpAd, localIpAd);
                    }
                    catch (Exception ex)
                    {
                        LogData(String.Format("Error creating the UDP Client:\r\n{0}", ex.ToString()));

                        throw ex;
                    }

                    // A polling loop that runs every 25 ms. Each pass checks for cancel, reads at
                    // most one datagram, then updates the timer and progress.
                    while (completeFlag == (ProcessCompleteTypeEnum)(-1))
                    {
                        if (option.ProgressMonitor.IsCanceled())
                        {
                            completeFlag = ProcessCompleteTypeEnum.Canceled;
                            break;
                        }
                        PrinterDetectData data = null;
                        if (udpReceiver.Available > 0)
                        {
                            byte[] receivedBytes = udpReceiver.Receive(ref remoteEndPoint);

                            string remoteIpAddress = remoteEndPoint.Address.ToString();

                            LogData(remoteIpAddress + ": Response received");

                            // Replies from excluded senders are ignored without being parsed.
                            if (!option.IsExcludedIP(remoteIpAddress))
                            {
                                data = ParseBroadcastUdpResponse(remoteIpAddress, receivedBytes, option);

                                if (data != null)
                                {
                                    // A reply from an IP and serial pair already collected is
                                    // logged and not passed to the monitor.
                                    if (!AddDetectedPrinter(list, data))
                                    {
                                        LogData(remoteIpAddress + ": IP/SN detected already, skipped - " + data.Printer.SerialNo);
                                        data = null;
                                    }
                                }
                            }
                        }

                        // Elapsed time for this adapter, compared in the same units as
                        // UdpMulticastTimeout.
                        long ticks = GeneralUtility.CalculateTickCount(startTickCount, Environment.TickCount);

                        // Reaching the timeout sets Normal, but this pass still reports progress
                        // before the loop condition ends the loop.
                        if (ticks >= option.UdpMulticastTimeout)
                        {
                            completeFlag = ProcessCompleteTypeEnum.Normal;
                        }
                        if (_printerDetectorOption.ProgressMonitor.IsReady())
                        {
                            if (ticks <= option.UdpMulticastTimeout)
                            {
                                // Each adapter owns an equal share of the bar. With 2 adapters, i
                                // = 1, 1500 of 3000 elapsed: 100 * 1 / 2 + 50 * 1500 / 3000 = 75.
                                progress = (int)Math.Round(100.0f * i / enabledAdapter.Count + 100.0f / enabledAdapter.Count * ticks / option.UdpMulticastTimeout, 0);
                            }
                            else
                            {
                                // Past the timeout the adapter's share is shown as full; with i =
                                // 1 of 2 this gives 100.
                                progress = (int)Math.Round(100.0f * (i + 1) / enabledAdapter.Count, 0);
                            }

                            resStr = ThisUtils.GetResourceString("PD_SCANNINGPRINTER", list.Count, networkInterface.Name);
                            _printerDetectorOption.ProgressMonitor.SetJobProgress(progress, resStr, data, jobId);
                        }
                        Thread.Sleep(25);
                    }
                }
                catch (Exception ex)
                {
                    resStr = String.Format("Error in receive UDP Client response:\n{0}", ex.Message);
                    // The exception object goes to the monitor in the data slot. The flag stays at
                    // -1, and the loop goes on to the next adapter.
                    _printerDetectorOption.ProgressMonitor.SetJobProgress(progress, resStr, ex, jobId);

                    LogData(String.Format("Error in receive UDP Client:\r\n{0}", ex.ToString()));
                }
                finally
                {
                    try
                    {
                        if (udpSender != null)
                        {
                            udpSender.Close();
                            udpSender = null;
                        }
                        if (udpReceiver != null)
                        {
                            // The receiver leaves the group before closing, and any error during
                            // this cleanup is ignored.
                            udpReceiver.DropMulticastGroup(multicastIpAd);
                            udpReceiver.Close();
                            udpReceiver = null;
                        }
                        remoteEndPoint = null;
                    }
                    catch { }
                }
                // Only a cancel stops the remaining adapters; after an error the loop moves on to
                // the next adapter.
                if (completeFlag == ProcessCompleteTypeEnum.Canceled)
                    break;
            }
            LogData("   *** Scanning completed - " + list.Count + " found.");


            return list;
        }

        /// <summary>
        /// Waits for all IP-check threads, polling every 200 ms. It ends Normal when none is alive,
        /// Timeout after 180,000 ms, or Canceled when the user cancels. In every case it then
        /// copies the identified printers under _thisLock, publishes them as the online list and
        /// completes the run with that copy.
        /// </summary>
        void ProcessMonitorThread(object data)
        {
            PrinterDetectorOption option = data as PrinterDetectorOption;

            int activeThread = 0;
            int startTime = Environment.TickCount;
            ProcessCompleteTypeEnum completeFlag = (ProcessCompleteTypeEnum)(-1);
            try
            {
                while (completeFlag == (ProcessCompleteTypeEnum)(-1))
                {
                    if (option.ProgressMonitor.IsCanceled())
                    {
                        completeFlag = ProcessCompleteTypeEnum.Canceled;
                        break;
                    }

                    activeThread = 0;
                    for (int i = 0; i < _ipAddressCheckThreads.Length; i++)
                    {
                        if (_ipAddressCheckThreads[i] != null)
                        {
                            // Finished threads are set to null so they are not polled again.
                            if (!_ipAddressCheckThreads[i].IsAlive)
                                _ipAddressCheckThreads[i] = null;
                            else
                            {
                                activeThread++;
                            }
                        }
                    }
                    if (activeThread == 0)
                    {
                        completeFlag = ProcessCompleteTypeEnum.Normal;
                        break;
                    }
                    if (GeneralUtility.CalculateTickCount(startTime, Environment.TickCount) > 180 * 1000)
                    {
                        completeFlag = ProcessCompleteTypeEnum.Timeout;
                        break;
                    }
                    Thread.Sleep(200);
                }
            }
            catch (ThreadAbortException)
            {
                // An abort sent to this thread is reset, so the copy and completion below still
                // run.
                Thread.ResetAbort();
            }
            catch { }

            List<PrinterDetectData> printerList;
            // The rest of the method uses this copy, so later changes to _printerList do not
            // affect it.
            lock (_thisLock) { printerList = new List<PrinterDetectData>(_printerList); }
            UpdateOnlinePrinterSNs(printerList);

             CompletePrinterDetect(completeFlag, printerList);
        }
        #endregion
        #region Static Public functions

        public static bool IPAddressInSameSubnet(string ipAddress, string selectedNIC)
        {
            IPAddress ip;
            if (IPAddress.TryParse(ipAddress, out ip))
            {
                byte[] ipBytes = ip.GetAddressBytes();
                IList<IPAddress> adapterAddresses = GetNICAdapterAddresses(selectedNIC, false);
                byte[] adapterAddressBytes;
                foreach(IPAddress adapterAddress in adapterAddresses)
                {
                    adapterAddressBytes = adapterAddress.GetAddressBytes();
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
        /// <summary>
        /// Sends up to three echo requests, each waiting up to timeout ms, and stops at the first
        /// success. On success the candidate's IP is replaced by the replying address and the
        /// round-trip time is stored. After three failed replies, or any exception from Send, the
        /// error is recorded on the candidate. The error uses a localized not-in-same-subnet
        /// message when no adapter shares the first three octets.
        /// </summary>
        public static bool PingIPAddress(PrinterDetectData info, int timeout)
        {
            bool success = false;
            try
            {
                Ping pingSender = new Ping();
                // TTL 64, with fragmentation allowed.
                PingOptions options = new PingOptions(64, false);

                int retryCount = 3; //Ping network failure shouldn't be counted in the ping timeout

                while (!success && retryCount > 0)
                {
                    retryCount--;
                    PingReply reply = pingSender.Send(info.Printer.IP, timeout, _pingData, options);
                    if (reply.Status == IPStatus.Success)
                    {
                        info.Printer.IP = reply.Address.ToString();
                        info.PingResponseTime = reply.RoundtripTime;

                        LogData(info.Printer.IP + ": Ping OK");

                        success = true;
                    }
                    else
                    {
                        if (retryCount <= 0)
                        {
                            throw new Exception("Ping failure - " + reply.Status.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strResult = ex.Message;
                if (!IPAddressInSameSubnet(info.Printer.IP, string.Empty))
                {
                    strResult = ThisUtils.GetResourceString("PD_PINGERROR_NOTINSAMESUBNET", info.Printer.IP);
                }
                info.SetError(strResult);
                LogData(info.Printer.IP + ": " + ex.Message);
            }
            return success;
        }
        /// <summary>
        /// Same retry rule for a bare address; it only logs and returns the result, and records
        /// nothing on any object.
        /// </summary>
        public static bool PingIPAddress(string ipAddress, int timeout)
        {
            bool success = false;
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions(64, false);

                int retryCount = 3; //Ping network failure shouldn't be counted in the ping timeout

                while (!success && retryCount > 0)
                {
                    retryCount--;
                    PingReply reply = pingSender.Send(ipAddress, timeout, _pingData, options);
                    if (reply.Status == IPStatus.Success)
                    {
                        LogData(reply.Address.ToString() + ": Ping OK");

                        success = true;
                    }
                    else
                    {
                        if (retryCount <= 0)
                        {
                            throw new Exception("Ping failure - " + reply.Status.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strResult = ex.Message;
                if (!IPAddressInSameSubnet(ipAddress, string.Empty))
                {
                    strResult = ThisUtils.GetResourceString("PD_PINGERROR_NOTINSAMESUBNET", ipAddress);
                }
                LogData(ipAddress + ": " + ex.Message);
            }
            return success;
        }
        #endregion

        #region Cached IP Address Management
        public static DateTime LastUpdateIPAddressTime
        {
            get { return _lastUpdateIPAddressTime; }
        }
        /// <summary>
        /// Compares elapsed milliseconds with updateInterval, so with 60000 it returns true once
        /// more than a minute has passed since the last refresh.
        /// </summary>
        public static bool ShouldUpdateIPAddress(int updateInterval)
        {
            double seconds = (DateTime.Now - _lastUpdateIPAddressTime).TotalMilliseconds;
            return (seconds > updateInterval);
        }
        /// <summary>
        /// Moves the timestamp back one day, so the next ShouldUpdateIPAddress check with any
        /// interval below 86,400,000 ms returns true.
        /// </summary>
        public static void ForceUpdateIPAddress()
        {
            _lastUpdateIPAddressTime = DateTime.Now - new TimeSpan(1, 0, 0, 0);
        }
        #endregion

        #region LogData

        /// <summary>
        /// Log to MulticastLog file.  This will queue up data to be logged, then depending on the value of flushToFile,
        ///  this will force the output of the log statements to be written to the log file. Flushing to the file
        ///  concludes a log kind of transaction for that action being logged.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="flushToFile">Flush to the log file.</param>
        public static void LogData(string text, bool flushToFile = false)
        {
            // Nothing is queued while communication logging is off, so a later flush writes
            // nothing from that period.
            if (Host.Settings.LogCommunication == CommunicationLogEnum.NoLog)
            {
                return;
            }
            {
                bool locked = false;
                object thisLock = _dataLog;

                try
                {
                    Monitor.Enter(thisLock, ref locked);

                    _dataLog.Add(text);
                }
                finally
                {
                    if (locked) Monitor.Exit(thisLock);
                }
            }
            // A flush drains every queued line, whichever thread added it, into one block with
            // CRLF after each line. The queue is emptied inside the same lock as the copy, so no
            // line is written twice or lost between copying and clearing.
            if (flushToFile)
            {
                StringBuilder dataLogWithEOL = new StringBuilder();
                {
                    bool locked = false;
                    object thisLock = _dataLog;

                    try
                    {
                        Monitor.Enter(thisLock, ref locked);

                        foreach (string data in _dataLog)
                        {
                            dataLogWithEOL.Append(data + "\r\n");
                        }
                        _dataLog.Clear();
                    }
                    finally
                    {
                        if (locked) Monitor.Exit(thisLock);
                    }
                }
                // The file logger is created on the first flush and reused after that.
                if (fileLog == null)
                {
                    fileLog = new FileLog(Host.LogFolder + "Orion_MulticastLog_{0}.log", 1024 * 1024);
                }

                fileLog.LogData(dataLogWithEOL.ToString());
            }
        }
        #endregion
        #region Private Methods

        static bool AddDetectedPrinter(List<PrinterDetectData> list, PrinterDetectData data)
        {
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

        /// <summary>
        /// Synchronous scan-IP refresh. It builds candidates as the asynchronous scan does and
        /// checks each on its own thread. It waits up to PingTimeout + ConnectTimeout + 2000 ms,
        /// aborts threads still running and drops invalid entries. It then records the time,
        /// flushes the log and publishes the result as the online list.
        /// </summary>
        public static List<PrinterDetectData> GetOnlinePrinterList_ScanIP(PrinterDetectorOption option)
        {
            List<PrinterDetectData> list = new List<PrinterDetectData>();

            LogData("\r\n*** Getting Online Printer List..." + DateTime.Now.ToString("G"));
            // The adapter list is used only to log that none exists; scanning goes ahead
            // regardless.
            IList<NetworkInterface> enabledAdapter = GetNICAdapters(option.MulticastNIC, false);
            if (option.MulticastNIC != string.Empty)
            {
                if (enabledAdapter.Count > 0 && enabledAdapter[0].Description.Equals(option.MulticastNIC, StringComparison.OrdinalIgnoreCase))
                {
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

            string[] ipList = GenerateIPListToScan(option.StartIP, option.EndIP, option.ExtraIPs);

            foreach (string ip in ipList)
            {
                if (!option.IsExcludedIP(ip))
                {
                    PrinterDetectData detectData = new PrinterDetectData(String.Empty, ip, option.PrinterPort);
                    list.Add(detectData);
                }
            }

            int threadCount = list.Count;
            Thread[] threadList = new Thread[threadCount];
            for (int i = 0; i < threadCount; i++)
            {
                Thread thread = new Thread(new ParameterizedThreadStart(CheckIPAddressThreadScanIP));
                threadList[i] = thread;
                thread.IsBackground = true;
                thread.Name = "PD.CheckIPAddressScanIP - " + list[i].Printer.IP;
                thread.CurrentCulture = Application.CurrentCulture;
                thread.CurrentUICulture = Application.CurrentCulture;
                // The object array matches what CheckIPAddressThreadScanIP unpacks: the candidate,
                // then the option.
                thread.Start(new Object[] { list[i], option });
            }

            try
            {
                int startTime = Environment.TickCount;
                ProcessCompleteTypeEnum completeFlag = ProcessCompleteTypeEnum.Normal;
                while (completeFlag == ProcessCompleteTypeEnum.Normal)
                {
                    int activeThread = 0;
                    for (int i = 0; i < threadList.Length; i++)
                    {
                        if (threadList[i] != null)
                        {
                            if (!threadList[i].IsAlive)
                                threadList[i] = null;
                            else
                            {
                                activeThread++;
                            }
                        }
                    }
                    if (activeThread == 0)
                    {
                        completeFlag = ProcessCompleteTypeEnum.Normal;
                        break;
                    }
                    long ticks = GeneralUtility.CalculateTickCount(startTime, Environment.TickCount);
                    // With PingTimeout 1000 and ConnectTimeout 3000, all threads together get 6000
                    // ms.
                    if (ticks >= option.PingTimeout + option.ConnectTimeout + 2 * 1000)
                    {
                        completeFlag = ProcessCompleteTypeEnum.Timeout;
                        break;
                    }
                    Thread.Sleep(25);
                }

                try
                {
                    for (int i = 0; i < threadList.Length; i++)
                    {
                        if (threadList[i] != null)
                        {
                            if (threadList[i].IsAlive)
                            {
                                // Threads still running are aborted. CheckIPAddress resets the
                                // abort, and their candidates are then judged by IsInvalidPrinter
                                // like the rest.
                                threadList[i].Abort();
                            }
                        }
                    }
                }
                catch { }
                
                //Remove invalid printers
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    // Entries flagged by IsInvalidPrinter are removed, walking backwards to keep
                    // indexes valid.
                    if (list[i].IsInvalidPrinter)
                        list.RemoveAt(i);
                }
            }
            catch { }
            // Set even when nothing was found, so ShouldUpdateIPAddress measures from this
            // attempt.
            _lastUpdateIPAddressTime = DateTime.Now;
            LogData("*** Get Online Printer List(Scan IP) completed - " + list.Count + " found.", true);

            UpdateOnlinePrinterSNs(list);

            return list;
        }

        /// <summary>
        /// Synchronous refresh of the online list; in scan mode it delegates to
        /// GetOnlinePrinterList_ScanIP. In multicast mode it runs the same per-adapter
        /// probe-and-listen cycle as BroadcastPrinterUdpProcess, but without progress or cancel. It
        /// keeps only replies whose ErrorLevel is not 2 and does no TCP identification.
        /// </summary>
        public static List<PrinterDetectData> GetOnlinePrinterList(PrinterDetectorOption option)
        {
            if (option.ScanIPMode)
                return GetOnlinePrinterList_ScanIP(option);

            List<PrinterDetectData> list = new List<PrinterDetectData>();

            LogData("\r\n*** Getting Online Printer List..." +DateTime.Now.ToString("G"));
            IList<NetworkInterface> enabledAdapter = GetNICAdapters(option.MulticastNIC, false);
            if (option.MulticastNIC != string.Empty)
            {
                if (enabledAdapter.Count > 0 && enabledAdapter[0].Description.Equals(option.MulticastNIC, StringComparison.OrdinalIgnoreCase))
                {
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
            IPAddress multicastIpAd = IPAddress.Parse(option.MulticastIpAddress);

            for (int i = 0; i < enabledAdapter.Count; i++)
            {
                NetworkInterface networkInterface = enabledAdapter[i];
                IPAddress localIpAd = GetIPv4Address(networkInterface);
                if (localIpAd == IPAddress.None)
                    continue;
                int startTickCount = Environment.TickCount;
                ProcessCompleteTypeEnum completeFlag = (ProcessCompleteTypeEnum)(-1);

                LogData(String.Format("       NIC: {0}(IP={1}) ", networkInterface.Description, localIpAd.ToString()));

                UdpClient udpSender = null;
                UdpClient udpReceiver = null;
                IPEndPoint remoteEndPoint = null;

                try
                {
                    byte[] udpMulticastData = _udpMulticastData;

                    try
                    {
                        udpSender = new UdpClient();
                        udpSender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        udpSender.ExclusiveAddressUse = false;

                        udpSender.Ttl = 64; //This is default value for windows (http://technet.microsoft.com/en-us/library/cc957549.aspx)
                        udpSender.Client.Bind(new IPEndPoint(localIpAd, option.MulticastPort));
                        udpSender.Send(udpMulticastData, udpMulticastData.Length, option.MulticastIpAddress, option.MulticastPort);
                        udpSender.Close();
                        udpSender = null;

                        udpReceiver = new UdpClient();
                        udpReceiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        udpReceiver.ExclusiveAddressUse = false;

                        remoteEndPoint = new IPEndPoint(IPAddress.Any, option.MulticastPort);
                        udpReceiver.Client.Bind(remoteEndPoint);

                        udpReceiver.Client.ReceiveTimeout = 500;
                        udpReceiver.JoinMulticastGroup(multicastIpAd, localIpAd);
                    }
                    catch (Exception ex)
                    {
                        LogData(String.Format("Error creating the UDP Client:\r\n{0}", ex.ToString()));

                        throw ex;
                    }

                    while (completeFlag == (ProcessCompleteTypeEnum)(-1))
                    {
                        if (udpReceiver.Available > 0)
                        {
                            byte[] receivedBytes = udpReceiver.Receive(ref remoteEndPoint);

                            string remoteIpAddress = remoteEndPoint.Address.ToString();

                            LogData(remoteIpAddress + "Response received");

                            if (!option.IsExcludedIP(remoteIpAddress))
                            {
                                PrinterDetectData data = ParseBroadcastUdpResponse(remoteIpAddress, receivedBytes, option);

                                // Entries with ErrorLevel 2 are logged and left out here, instead
                                // of being filtered afterwards.
                                if (data != null && data.ErrorLevel != 2)
                                {
                                    if (AddDetectedPrinter(list, data))
                                    {
                                        LogData(remoteIpAddress + ": Parsing data - Printer Data added - " + data.Printer.SerialNo);
                                    }
                                    else
                                    {
                                        LogData(remoteIpAddress + ": Parsing data - Printer Data exists, skipped - " + data.Printer.SerialNo);
                                        data = null;
                                    }
                                }
                                else
                                {
                                    if (data != null)
                                    {
                                        LogData(remoteIpAddress + ": Parsing data - Invalid printer detected - " + data.Printer.SerialNo);
                                    }
                                    else
                                    {
                                        // A null result means nothing usable was parsed, so the
                                        // raw reply text is logged instead.
                                        LogData(remoteIpAddress + ": Parsing data - Invalid printer detected - " + Encoding.UTF8.GetString(receivedBytes, 0, receivedBytes.Length));
                                    }
                                }
                            }
                            else
                            {
                                LogData(remoteIpAddress + ": IP address excluded");
                            }
                        }

                        long ticks = GeneralUtility.CalculateTickCount(startTickCount, Environment.TickCount);

                        if (ticks >= option.UdpMulticastTimeout)
                        {
                            completeFlag = ProcessCompleteTypeEnum.Normal;
                        }
                        Thread.Sleep(25);
                    }
                }
                catch (Exception ex)
                {
                    // An error ends listening on this adapter, and the next adapter is still
                    // tried.
                    LogData(String.Format("Error in receive UDP Client response:\n{0}", ex.ToString()));
                }
                finally
                {
                    try
                    {
                        if (udpSender != null)
                        {
                            udpSender.Close();
                            udpSender = null;
                        }
                        if (udpReceiver != null)
                        {
                            udpReceiver.DropMulticastGroup(multicastIpAd);
                            udpReceiver.Close();
                            udpReceiver = null;
                        }
                        remoteEndPoint = null;
                    }
                    catch { }
                }
                if (completeFlag == ProcessCompleteTypeEnum.Canceled)
                    break;
            }
            // Recorded whether or not any replies arrived.
            _lastUpdateIPAddressTime = DateTime.Now;
            LogData("*** Get Online Printer List completed - " + list.Count + " found.", true);

            UpdateOnlinePrinterSNs(list);

            return list;
        }

        /// <summary>
        /// Parses a reply, with its final newline removed, of the form type,serial followed by a
        /// name in double quotes. The name is the text between the first and last quote, trimmed of
        /// CR and LF. The text before the first quote is split on commas: field 0 is the type id
        /// and field 1 the serial. T1,SN9 "Hall A" gives type T1, serial SN9 and name Hall A.
        /// </summary>
        static bool ParseUdpResponseData(string data,
            out string printerTypeId, out string serialNo, out string prettyName, out PrinterTypeModel printerType)
        {
            printerTypeId = string.Empty;
            serialNo = string.Empty;
            prettyName = string.Empty;
            printerType = null;

            bool success = false;
            int i = data.IndexOf('"');
            int j = data.LastIndexOf('"');
            // i > 0 needs at least one character before the first quote, and j > i needs two
            // separate quotes.
            if (i > 0 && j > i)
            {
                prettyName = data.Substring(i + 1, j - i - 1).Trim(new char[] { '\n', '\r' });

                string strPrinterType = data.Substring(0, i);
                string[] printerInfo = strPrinterType.Split(new char[] { ',' });
                if (printerInfo.Length > 1)
                {
                    printerTypeId = printerInfo[0].Trim();
                    serialNo = printerInfo[1].Trim();
                    // Success needs a non-empty type and serial, a serial accepted by
                    // IsValidSerialNo, and a type found by RetrievePrinterType, whose Id then
                    // replaces the parsed type id.
                    if (printerTypeId.Length > 0 && serialNo.Length > 0 && PrinterTypeManager.IsValidSerialNo(serialNo))
                    {
                        printerType = PrinterModel.RetrievePrinterType(serialNo, printerTypeId);
                        if (printerType != null)
                        {
                            printerTypeId = printerType.Id;
                            success = true;
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Turns one datagram into a candidate. Trailing zero bytes are removed first, and an empty
        /// datagram gives null. A reply must end in a newline, and one equal to the probe text
        /// gives null. Other problems still return an entry, with the reason set through SetError
        /// and logged.
        /// </summary>
        static PrinterDetectData ParseBroadcastUdpResponse(string remoteIpAddress, byte[] receivedBytes, PrinterDetectorOption option)
        {
            int len = receivedBytes.Length;
            while (len > 0 && receivedBytes[len - 1] == 0)
                len--;

            PrinterDetectData printerData = null;
            string resultString = string.Empty;
            if (len > 0)
            {
                string response = Encoding.UTF8.GetString(receivedBytes, 0, len);

                LogData(remoteIpAddress + ": " + response);

                // The entry keeps the whole reply text and uses the configured printer port, not
                // the sender's port.
                printerData = new PrinterDetectData(response, remoteIpAddress, option.PrinterPort);

                if (response.Length > 0 && response[response.Length - 1] == '\n')
                {
                    if (response != _udpMulticastString)
                    {
                        string strTemp = response.Substring(0, response.Length - 1);
                        if (strTemp.Length > 0)
                        {
                            string printerTypeIdFromSerilaNo;
                            string printerSerialNo;
                            string printerPrettyName;
                            PrinterTypeModel printerTypeFromSerilaNo = null;
                            if (!ParseUdpResponseData(strTemp, out printerTypeIdFromSerilaNo,
                                out printerSerialNo, out printerPrettyName, out printerTypeFromSerilaNo))
                            {
                                if (printerTypeFromSerilaNo == null)
                                    resultString = String.Format("Invalid Serial No - {0}.", printerSerialNo);
                                else
                                    resultString = String.Format("Invalid printer's reply - {0}.", strTemp);
                                printerData.SetError(resultString);
                            }

                            // Fields are copied even when parsing failed, so a failed entry still
                            // carries whatever serial and name were read. The serial also becomes
                            // the Id.
                            printerData.Printer.SerialNo = printerSerialNo;
                            printerData.Printer.PrinterTypeId = printerTypeFromSerilaNo != null ? printerTypeFromSerilaNo.Id : printerTypeIdFromSerilaNo;
                            printerData.Printer.PrettyName = printerPrettyName;
                            printerData.Printer.LastConnected = GeneralUtility.DateTimeToSortableString(DateTime.Now);
                            printerData.Printer.IsVirtual = false;
                            printerData.Printer.IsTemporary = false;
                            printerData.Printer.Id = printerData.Printer.SerialNo;
                        }
                        else
                        {
                            resultString = "Printer reply nothing.";
                        }
                    }
                    else
                    {
                        printerData = null;
                    }
                }
                else
                {
                    if (response.Length == 0)
                        resultString = "Blank printer reply.";
                    else
                        resultString = "Invalid ending of printer's reply.";
                }
            }
            if (printerData != null && resultString != string.Empty)
            {
                printerData.SetError(resultString);
                LogData(remoteIpAddress + ": " + resultString);
            }

            return printerData;
        }

        /// <summary>
        /// Connects over TCP to the candidate's IP and port and asks for printer and printhead
        /// information. Success needs a known printer type, a printhead type resolved from the
        /// serial and jet count, and a valid serial; the entry's type, versions, heads, jets and
        /// name are then set. Any failure sets Heads to 0, records the error on the entry and logs
        /// it. The connection is closed in every case.
        /// </summary>
        public static bool IdentifyPrinter(PrinterDetectData info, int timeout)
        {
            TcpClientWrapper tcp = new TcpClientWrapper();
            tcp.Initialize(info.Printer.IP, info.Printer.Port);
            bool success = false;
            string failReason = string.Empty;

            try
            {
                string version;
                if (tcp.Connect(out version, timeout))
                {
                    LogData(info.Printer.IP + ": Connect OK - " + version);

                    string printerTypeIdFromPrinter;
                    string printerTypeIdFromPrinthead;
                    string printerSerialNo;
                    string firmwareVersion;
                    string softwareVersion;
                    int heads;
                    int jets;
                    string printerName;

                    if (tcp.GetPrinterAndPrintheadInfo(out printerTypeIdFromPrinter, out printerTypeIdFromPrinthead,
                        out printerSerialNo, out softwareVersion, out firmwareVersion,
                        out heads, out jets, out printerName))
                    {
                        PrinterTypeModel printerType = PrinterModel.RetrievePrinterType(printerSerialNo, printerTypeIdFromPrinter);
                        PrintheadTypeModel printheadType = Host.PrinterTypeManagerInstance.GetPrintheadTypeFromSerialNo(printerType, printerSerialNo, jets);


                        LogData(info.Printer.IP + ": SN=\"" + printerSerialNo +
                            "\" Printer Type=\"" + printerTypeIdFromPrinter +
                            "\" Printhead Type=\"" + (printheadType == null ? "(null)" : printheadType.Id) +
                            "\" Heads=" + heads +
                            " Jets=" + jets +
                            " SoftwareVersion=" + softwareVersion +
                            " Firmware=" + firmwareVersion +
                            " Version=" + version +
                            " PrinterName=" + printerName);

                        if (printerType != null && printheadType != null && PrinterTypeManager.IsValidSerialNo(printerSerialNo))
                        {
                            // The jet count of the resolved printhead type replaces the reported
                            // one.
                            jets = printheadType.Jets;
                            info.Printer.PrinterTypeId = printerType.Id;
                            info.Printer.PrinterType = printerType;
                            info.Printer.Version = softwareVersion;
                            info.Printer.FirmwareVersion = firmwareVersion;
                            info.Printer.Heads = heads;
                            info.Printer.PrettyName = printerName;

                            // Head count is capped at the type's maximum: a reported 6 with a
                            // maximum of 4 stores 4 and logs the change.
                            int maxHeads = info.Printer.GetMaxHeadCount();
                            if (heads > maxHeads)
                            {
                                info.Printer.Heads = maxHeads;
                                LogData(info.Printer.IP + ": SN=\"" + printerSerialNo +
                                    "\" Printer Type=\"" + printerTypeIdFromPrinter +
                                    "\" Printhead Type=\"" + printheadType.Id +
                                    "\" Heads=" + maxHeads +
                                    "(Changed to max allowed from " + heads + ").");
                            }

                            info.Printer.UpdatePrinterPrintheadJetsAndType(jets, printheadType.Id);
                            // A serial already on the entry, such as one from a multicast reply,
                            // is kept; the device's serial fills only an empty one.
                            if (String.IsNullOrEmpty(info.Printer.SerialNo))
                                info.Printer.SerialNo = printerSerialNo;
                            info.Printer.LastConnected = GeneralUtility.DateTimeToSortableString(DateTime.Now);
                            info.Printer.IsVirtual = false;
                            info.Printer.IsTemporary = false;
                            info.Printer.Id = info.Printer.SerialNo;

                            success = true;
                        }
                        else
                        {
                            failReason = string.Format("Failed to parse Printer/Printhead Type from Serial No {0}.", printerSerialNo);
                        }
                    }
                    else
                    {
                        failReason = "Failed to get system information from printer.";
                    }
                }
                else
                {
                    failReason = "Connect failure.";
                }
                if (failReason != string.Empty)
                {
                    throw new Exception(failReason);
                }
            }
            catch (Exception ex)
            {
                info.Printer.Heads = 0;
                info.SetError(ex.Message);
                LogData(info.Printer.IP + ": " + ex.Message);
            }
            finally
            {
                tcp.Disconnect();
                tcp = null;
            }

            return success;
        }

        /// <summary>
        /// Confirms that a stored printer still owns its IP: the serial reported over TCP must
        /// equal the stored one, ignoring case. On a match, a non-null reported name updates
        /// PrettyName. A different serial means another printer now answers at that address. Every
        /// failure is only logged, and false is returned.
        /// </summary>
        public static bool IdentifyPrinter(PrinterModel printer, int timeout)
        {
            TcpClientWrapper tcp = new TcpClientWrapper();
            tcp.Initialize(printer.IP, printer.Port);
            bool success = false;
            string failReason = string.Empty;

            try
            {
                string version;
                if (tcp.Connect(out version, timeout))
                {
                    LogData(printer.IP + ": Connect OK - " + version);

                    string printerTypeIdFromPrinter;
                    string printerTypeIdFromPrinthead;
                    string printerSerialNo;
                    string firmwareVersion;
                    string softwareVersion;
                    int heads;
                    int jets;
                    string printerName;

                    if (tcp.GetPrinterAndPrintheadInfo(out printerTypeIdFromPrinter, out printerTypeIdFromPrinthead,
                        out printerSerialNo, out softwareVersion, out firmwareVersion,
                        out heads, out jets, out printerName))
                    {
                        if (printer.SerialNo.Equals(printerSerialNo, StringComparison.OrdinalIgnoreCase))
                        {
                            if (printerName != null) printer.PrettyName = printerName;
                            LogData(printer.IP + ": " + printerSerialNo);

                            success = true;
                        }
                        else
                        {
                            failReason = String.Format("IP address {0} is used by printer {1}.", printer.IP, printerSerialNo);
                        }
                    }
                    else
                    {
                        failReason = "Failed to get system information from printer.";
                    }
                }
                else
                {
                    failReason = "Connect failure.";
                }
                if (failReason != string.Empty)
                {
                    throw new Exception(failReason);
                }
            }
            catch (Exception ex)
            {
                LogData(printer.IP + ": " + ex.Message);
            }
            finally
            {
                tcp.Disconnect();
                tcp = null;
            }

            return success;
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Carries the candidate a check thread has finished to
        /// PrinterDetector_IPAddressCheckCompleteEvent.
        /// </summary>
        private class IPAddressCheckCompleteEventArgs : EventArgs
        {
            private PrinterDetectData _printerInfo;

            public PrinterDetectData PrinterInfo
            {
                get { return _printerInfo; }
            }

            public IPAddressCheckCompleteEventArgs(PrinterDetectData printerInfo)
            {
                _printerInfo = printerInfo;
            }
        }

        /// <summary>
        /// Signature of the internal per-candidate event.
        /// </summary>
        private delegate void IPAddressCheckCompleteEventHandler(object sender, IPAddressCheckCompleteEventArgs e);

        /// <summary>
        /// Signature of the public PrinterDetectCompleteEvent.
        /// </summary>
        public delegate void PrinterDetectCompleteEventHandler(object sender, PrinterDetectCompleteEventArgs e);

        #endregion
    }

}
