#region Using

using System;
using NorleRio.Orion.Communication;

#endregion Using

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Provide the input parameter for printer detecting procedure.
    /// </summary>
    public class PrinterDetectorOption : ICloneable
    {
        string[] _excludedIPs;

        /// <summary>
        /// Defaults to multicast mode, with timeouts taken from the shared communication settings
        /// and printer port 4000.
        /// </summary>
        public PrinterDetectorOption()
        {
            ShowUI = true;
            ProgressMonitor = null;
            ScanIPMode = false;
            PingTimeout = CommunicationTimeout.PingTimeout;
            ConnectTimeout = CommunicationTimeout.ConnectTimeout;
            UdpMulticastTimeout = CommunicationTimeout.MulticastTimeout;
            PrinterPort = AppSettings.DEFAULT_TCP_PORT;
            StartIP = string.Empty;
            EndIP = string.Empty;
            ExtraIPs = string.Empty;
            //// DEBUG
            StartIP = "10.10.10.2";
            EndIP = "10.10.10.200";
        }

        /// <summary>
        /// Multicast mode detection
        /// </summary>
        /// <param name="multicastIpAddress">Multicast IP Address</param>
        /// <param name="multiCastPort">Mutlicast port</param>
        /// <param name="multicastNIC">Multicast IP Address for indentifing NIC card</param>
        /// <param name="printerPort">Printer port (for bi-directional communication)</param>
        /// <param name="showUI">Whether showing messages to user or not</param>
        public PrinterDetectorOption(string multicastIpAddress, int multiCastPort, string multicastNIC, int printerPort, bool showUI)
            : this()
        {
            // ScanIPMode is set again here even though this() already set it, so the mode stays
            // correct if the default changes.
            ShowUI = showUI;
            PrinterPort = printerPort;
            ScanIPMode = false;

            MulticastIpAddress = multicastIpAddress;
            MulticastPort = multiCastPort;
            MulticastNIC = multicastNIC;
        }

        /// <summary>
        /// IP Sacn mode detection
        /// </summary>
        /// <param name="startIP">Start IP for scan</param>
        /// <param name="endIP">End IP for scan</param>
        /// <param name="extraIPs">Extra IPs</param>
        /// <param name="printerPort">Printer port</param>
        /// <param name="showUI">Whether showing messages to user or not</param>
        public PrinterDetectorOption(string startIP, string endIP, string extraIPs, int printerPort, bool showUI)
            : this()
        {
            // StartIP, EndIP and ExtraIPs are set after this(), so they replace the default range.
            ShowUI = showUI;
            PrinterPort = printerPort;
            ScanIPMode = true;

            StartIP = startIP;
            EndIP = endIP;
            ExtraIPs = extraIPs;
        }

        /// <summary>
        /// Whether show messages to user or not
        /// </summary>
        public bool ShowUI
        {
            get;
            set;
        }

        /// <summary>
        /// status reporter
        /// </summary>
        public IProgressMonitor ProgressMonitor
        {
            get;
            set;
        }

        /// <summary>
        /// is it IP scan mode (models: IP Scan mode and UDP Multicast mode)
        /// </summary>
        public bool ScanIPMode
        {
            get;
            set;
        }

        /// <summary>
        /// Multicast timeout value
        /// </summary>
        public int UdpMulticastTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// Ping timeout value
        /// </summary>
        public int PingTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// Connection timeout value
        /// </summary>
        public int ConnectTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// Multicast IP Address
        /// </summary>
        public string MulticastIpAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Multicast Port Number
        /// </summary>
        public int MulticastPort
        {
            get;
            set;
        }

        /// <summary>
        /// Multicast NIC Card Address
        /// </summary>
        public string MulticastNIC
        {
            get;
            set;
        }

        /// <summary>
        /// Printer Port
        /// </summary>
        public int PrinterPort
        {
            get;
            set;
        }

        /// <summary>
        /// Start Scanning IP Address
        /// </summary>
        public string StartIP
        {
            get;
            set;
        }

        /// <summary>
        /// End Scanning IP Address
        /// </summary>
        public string EndIP
        {
            get;
            set;
        }

        /// <summary>
        /// Extra IPs for scanning in addition with the IP Range
        /// </summary>
        public string ExtraIPs
        {
            get;
            set;
        }

        /// <summary>
        /// Null means no address is excluded; see IsExcludedIP.
        /// </summary>
        public string[] ExcludedIPs
        {
            get
            {
                return _excludedIPs;
            }
            set
            {
                _excludedIPs = value;
            }
        }

        /// <summary>
        /// Make a copy of the object
        /// </summary>
        /// <returns>a copy of PrinterDetectorOption</returns>
        public Object Clone()
        {
            // The multicast constructor rebuilds the object, and the initializer then copies the
            // rest, including ScanIPMode, so scan-mode options keep their mode and range.
            // ExcludedIPs and ProgressMonitor are shared references, not copies.
            return new PrinterDetectorOption(this.MulticastIpAddress, this.MulticastPort, this.MulticastNIC,
                this.PrinterPort, this.ShowUI)
                {
                    UdpMulticastTimeout = this.UdpMulticastTimeout,
                    PingTimeout = this.PingTimeout,
                    ConnectTimeout = this.ConnectTimeout,
                    ProgressMonitor = this.ProgressMonitor,
                    ScanIPMode = this.ScanIPMode,
                    StartIP = this.StartIP,
                    EndIP = this.EndIP,
                    ExtraIPs = this.ExtraIPs,
                    ExcludedIPs = this.ExcludedIPs,
                };
        }

        public bool IsExcludedIP(string ip)
        {
            if (_excludedIPs != null)
            {
                for (int i = 0; i < _excludedIPs.Length; i++)
                {
                    if (_excludedIPs[i] == ip)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
