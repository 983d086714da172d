/*
 * Bundles the settings for one printer detection run, for either multicast discovery or a scan
 * over an IP range. Which one is chosen by ScanIPMode, which each parameterised constructor sets.
 * Timeouts start from CommunicationTimeout values, and Clone produces an independent options
 * object whose reference-typed members are still shared. IsExcludedIP lets the scanning code skip
 * addresses listed in ExcludedIPs.
 */
using System;

using System.Net.Sockets;
using System.Net.NetworkInformation;

using System.Windows.Forms;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;



namespace NorleRio.Orion.Model
{
	public class PrinterDetectorOption : ICloneable
	{
		
		/// <summary>
		/// Default settings: UI shown, no progress monitor, multicast mode, printer port 4000, and
		/// no extra or excluded IPs.
		/// </summary>
		public PrinterDetectorOption()
		{
            this.ShowUI = true;
            this.ProgressMonitor = null;
			this.ScanIPMode = false;			

			this.PingTimeout = CommunicationTimeout.PingTimeout;
			this.ConnectTimeout = CommunicationTimeout.ConnectTimeout;
            this.UdpMulticastTimeout = CommunicationTimeout.MulticastTimeout;

			this.PrinterPort = 4000;
			this.StartIP = String.Empty;
			this.EndIP = String.Empty;
			this.ExtraIPs = String.Empty;

            this.StartIP = "10.10.10.2";
            this.EndIP = "10.10.10.200";
		}

        /// <summary>
        /// Multicast mode. It runs the default constructor first, so StartIP and EndIP keep their
        /// default range even though multicast is chosen.
        /// </summary>
        public PrinterDetectorOption(
            string multicastIpAddress,
            int multiCastPort,
            string multicastNIC,
            int printerPort,
            bool showUI)
            : this()
        {
            this.ShowUI = showUI;

            this.PrinterPort = printerPort;
            this.ScanIPMode = false;

            this.MulticastIpAddress = multicastIpAddress;
            this.MulticastPort = multiCastPort;
            this.MulticastNIC = multicastNIC;
        }

        /// <summary>
        /// Range-scan mode. It sets ScanIPMode to true and replaces the default range with the
        /// given bounds and extra addresses. The multicast settings stay null and 0.
        /// </summary>
        public PrinterDetectorOption(
			string startIP,
			string endIP,
			string extraIPs,
            int printerPort,
            bool showUI)
			: this()
		{
            this.ShowUI = showUI;
			
            this.PrinterPort = printerPort;
            this.ScanIPMode = true;

            this.StartIP = startIP;
            this.EndIP = endIP;
            this.ExtraIPs = extraIPs;            
		}

		private bool showUI;
		public bool ShowUI
		{
			get { return showUI; }
            set { showUI = value; }
		}

        /// <summary>
        /// Null by default; nothing in this class reads it, it is only carried along and copied by
        /// Clone.
        /// </summary>
        private IProgressMonitor progressMonitor;
        public IProgressMonitor ProgressMonitor
        {
            get { return progressMonitor; }
            set { progressMonitor = value; }
        }

		private bool scanIPMode;
		public bool ScanIPMode
		{
			get { return scanIPMode; }
			set { scanIPMode = value; }
		}

        private int udpMulticastTimeout;
        public int UdpMulticastTimeout
        {
            get { return udpMulticastTimeout; }
            set { udpMulticastTimeout = value; }
        }

        private int pingTimeout;
		public int PingTimeout
        {
            get { return pingTimeout; }
            set { pingTimeout = value; }
        }

        private int connectTimeout;
		public int ConnectTimeout
		{
            get { return connectTimeout; }
            set { connectTimeout = value; }
        }

		private string multicastIpAddress;
		public string MulticastIpAddress
		{
            get { return multicastIpAddress; }
            set { multicastIpAddress = value; }
        }

		private int multiCastPort;
		public int MulticastPort
		{
            get { return multiCastPort; }
            set { multiCastPort = value; }
        }

		private string multicastNIC;
		public string MulticastNIC
		{
            get { return multicastNIC; }
            set { multicastNIC = value; }
        }

		private int printerPort;
		public int PrinterPort
		{
            get { return printerPort; }
            set { printerPort = value; }
        }

		private string startIP;
		public string StartIP
		{
            get { return startIP; }
            set { startIP = value; }
        }

		private string endIP;
		public string EndIP
		{
            get { return endIP; }
            set { endIP = value; }
        }

        private string extraIPs;
		public string ExtraIPs
		{
            get { return extraIPs; }
            set { extraIPs = value; }
        }

        /// <summary>
        /// Null means nothing is excluded; IsExcludedIP treats it like an empty list.
        /// </summary>
        private string[] _excludedIPs = null;
        public string[] ExcludedIPs
        {
            get { return _excludedIPs; }
            set { _excludedIPs = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Builds the copy through the multicast constructor, then the initializer overwrites the
        /// remaining fields. ScanIPMode and the range from this instance therefore replace the
        /// constructor's false and its default range. ExcludedIPs and ProgressMonitor are the same
        /// objects in both instances, so editing the array changes both.
        /// </summary>
        public object Clone()
        {
            var clone = new PrinterDetectorOption(
                this.MulticastIpAddress,
                this.MulticastPort,
                this.MulticastNIC,
                this.PrinterPort,
                this.ShowUI)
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
            return clone;
        }

        #endregion

        public bool IsExcludedIP(string ip)
        {
            if (_excludedIPs != null)
            {
                for (int i = 0; i < _excludedIPs.Length; i++)
                    if (_excludedIPs[i] == ip)
                        return true;
            }

            return false;
        }  
    }
}
