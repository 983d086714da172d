/*
 * Holds compile-time default timeouts and polling intervals, plus writable static copies that
 * start at those defaults and can be changed while the program runs. Two lookup methods pick a
 * value from the writable copies. One maps a TCP command kind to the build-message, reload-config,
 * connect or general timeout. The other chooses the FTP timeout by whether an address is
 * link-local. The lookups read the fields on each call, so a changed value takes effect on the
 * next lookup.
 */
using System;

namespace NorleRio.Orion.Communication
{
    // 记录各通信过程的Timeout参数
    public static class CommunicationTimeout
    {
        public const int DefaultConnectTimeout = 3000;
        /// <summary>
        /// 用于ping的Timeout参数
        /// </summary>
        public const int DefaultPingTimeout = DefaultConnectTimeout;
        // 多播请求某类设备IP的Timeout参数
        public const int DefaultMulticastTimeout = DefaultConnectTimeout;

        /// <summary>
        /// 普通的Tcp Command的Timeout参数，
        /// </summary>
        public const int DefaultGeneralTcpCommandTimeout = 10000;
        /// <summary>
        /// 发送BuildMessage命令
        /// </summary>
        public const int DefaultBuildMessageTcpCommandTimeout = DefaultGeneralTcpCommandTimeout * 3;
        /// <summary>
        /// Worked from the general value: 10000 + 5000 = 15000, while the build-message value above
        /// is 10000 * 3 = 30000.
        /// </summary>
        public const int DefaultReloadConfigTcpCommandTimeout = DefaultGeneralTcpCommandTimeout + 5000;

        /// <summary>
        /// 除LocalLinkIP之外所有地址的ftp命令的Timeout参数
        /// </summary>
        public const int DefaultFtpCommandTimeout = 8000;
        /// <summary>
        /// Equals 100000, which is more than twelve times the 8000 used for other FTP addresses;
        /// GetFtpCommandTimeout returns this copy for 169.254 addresses.
        /// </summary>
        public const int DefaultLocalAddressFtpCommandTimeout = 10000 * 10;

        public const int DefaultFtpReadWriteBytesTimeout = 8000;

        public const int DefaultPrinterConnectionIdleKeepAliveSeconds = 15000;
        public const int DefaultPrinterOnDemandConnectionKeepAliveSeconds = 20;

        public const int DefaultUpdatePrinterStatusInterval = 10000; // 10 seconds
        public const int DefaultTabletQueryPrintStatusInterval = 5000; // 5 seconds
        public const int DefaultTabletReconnectInterval = 30000; // 0.5 minutes
        public const int DefaultTabletConnectFailureTimeout = 150000; // 2.5 minutes

        public const int DefaultDBServerPrinterAckTimeout = 150000; // 2.5 minutes
        public const int DefaultDBServerClientTimeout = 180000; // 3 minutes

        public const int DefaultProductionCounterRefreshInterval = 800; // 0.8 seconds
        public const int DefaultCounterInfoSaveInterval = 15; // 15 seconds
        public const int DefaultAckDataThreadCheckInterval = 25; // 25 seconds

        public const int DefaultTcpPrintTimeout = 120000;

        public const int DefaultIpUpdateInterval = 300000; // 5 minutes

        /// <summary>
        /// Each writable field is set once from its constant when the class is first initialized,
        /// so the Default constants remain available for resetting.
        /// </summary>
        public static int ConnectTimeout = DefaultConnectTimeout;
        public static int PingTimeout = DefaultPingTimeout;
        public static int MulticastTimeout = DefaultMulticastTimeout;
        public static int GeneralTcpCommandTimeout = DefaultGeneralTcpCommandTimeout;
        /// <summary>
        /// These derived copies are independent: assigning a new GeneralTcpCommandTimeout at
        /// runtime leaves BuildMessage and ReloadConfig at values computed from the constant.
        /// </summary>
        public static int BuildMessageTcpCommandTimeout = DefaultBuildMessageTcpCommandTimeout;
        public static int ReloadConfigTcpCommandTimeout = DefaultReloadConfigTcpCommandTimeout;
        public static int FtpCommandTimeout = DefaultFtpCommandTimeout;
        public static int LocalAddressFtpCommandTimeout = DefaultLocalAddressFtpCommandTimeout;
        public static int FtpReadWriteBytesTimeout = DefaultFtpReadWriteBytesTimeout;

        public static int PrinterConnectionIdleKeepAliveTimeout = DefaultPrinterConnectionIdleKeepAliveSeconds;
        public static int PrinterOnDemandConnectionKeepAliveTimeout = DefaultPrinterOnDemandConnectionKeepAliveSeconds;

        // The names the settings and the connection thread use for the two keep-alive values.
        public static int PrinterConnectionIdleKeepAliveSeconds
        {
            // Both names share one backing field, so a write through either name is seen through
            // the other.
            get { return PrinterConnectionIdleKeepAliveTimeout; }
            set { PrinterConnectionIdleKeepAliveTimeout = value; }
        }
        public static int PrinterOnDemandConnectionKeepAliveSeconds
        {
            get { return PrinterOnDemandConnectionKeepAliveTimeout; }
            set { PrinterOnDemandConnectionKeepAliveTimeout = value; }
        }

        public static int UpdatePrinterStatusInterval = DefaultUpdatePrinterStatusInterval;
        public static int TabletQueryPrintStatusInterval = DefaultTabletQueryPrintStatusInterval;
        public static int TabletReconnectInterval = DefaultTabletReconnectInterval;
        public static int TabletConnectFailureTimeout = DefaultTabletConnectFailureTimeout;

        public static int DBServerPrinterAckTimeout = DefaultDBServerPrinterAckTimeout;
        public static int DBServerClientTimeout = DefaultDBServerClientTimeout;

        public static int ProductionCounterRefreshInterval = DefaultProductionCounterRefreshInterval;
        public static int CounterInfoSaveInterval = DefaultCounterInfoSaveInterval;
        public static int AckDataThreadCheckInterval = DefaultAckDataThreadCheckInterval;

        public static int TcpPrintTimeout = DefaultTcpPrintTimeout;

        public static int IpUpdateInterval = DefaultIpUpdateInterval;
        // 获得不同Tcp命令写操作的超时参数
        public static int GetTcpCommandTimeout(TcpCommandEnum command)
        {
            // Fallback for every command that does not match a branch below.
            int timeout = GeneralTcpCommandTimeout;

            // Both build-message variants share the tripled timeout, which is 30000 by default.
            if (command == TcpCommandEnum.BuildMessage
                || command == TcpCommandEnum.WriteWorkingFileNameAndBuildMessage)
            {
                timeout = BuildMessageTcpCommandTimeout;
            }
            else if (command == TcpCommandEnum.ReloadConfig)
            {
                timeout = ReloadConfigTcpCommandTimeout;
            }
            else if (command == TcpCommandEnum.Connect)
            {
                // A connect write gets the short connect value, 3000 by default, rather than the
                // general 10000.
                timeout = ConnectTimeout;
            }

            return timeout;
        }

        public static bool IsLocalLinkIP(string ip)
        {
            return ip.StartsWith("169.254.");
        }

        // 针对不同IP设置不同客户端的Ftp命令响应时间
        public static int GetFtpCommandTimeout(string ip)
        {
            if (IsLocalLinkIP(ip))
                return LocalAddressFtpCommandTimeout;
            return FtpCommandTimeout;
        }
    }
}
