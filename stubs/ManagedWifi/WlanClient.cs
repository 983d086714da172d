// Stand-in for ManagedWifi's NativeWifi.WlanClient and NativeWifi.Wlan (no registry serves the library), written from
// its one caller (015 PrinterSetting_NetIFType, the Wi-Fi panel). The interfaces are the host's wireless network
// interfaces; there is no WLAN service to scan with here, so a scan reports ScanFail and no networks are listed.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace NativeWifi
{
    public class WlanClient
    {
        public WlanInterface[] Interfaces
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    .Select(n => new WlanInterface(n))
                    .ToArray();
            }
        }

        public class WlanInterface
        {
            private readonly NetworkInterface _interface;

            internal WlanInterface(NetworkInterface networkInterface)
            {
                _interface = networkInterface;
                Guid guid;
                InterfaceGuid = Guid.TryParse(networkInterface.Id, out guid) ? guid
                    : new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(networkInterface.Id)));
            }

            public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

            public event WlanNotificationEventHandler WlanNotification;

            public Guid InterfaceGuid { get; private set; }

            /// <summary>Requests a scan; without a WLAN service the scan fails at once.</summary>
            public void Scan()
            {
                var handler = WlanNotification;
                if (handler != null)
                {
                    handler(new Wlan.WlanNotificationData
                    {
                        notificationSource = Wlan.WlanNotificationSource.ACM,
                        notificationCode = (int)Wlan.WlanNotificationCodeAcm.ScanFail,
                        interfaceGuid = InterfaceGuid,
                    });
                }
            }

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags flags)
            {
                return new Wlan.WlanAvailableNetwork[0];
            }
        }
    }

    public static class Wlan
    {
        [Flags]
        public enum WlanGetAvailableNetworkFlags
        {
            None = 0,
        }

        public enum WlanNotificationSource
        {
            None,
            ACM,
        }

        public enum WlanNotificationCodeAcm
        {
            ScanComplete,
            ScanFail,
        }

        public struct WlanNotificationData
        {
            public WlanNotificationSource notificationSource;
            public int notificationCode;
            public Guid interfaceGuid;
        }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
        }
    }
}
