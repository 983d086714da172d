// Part of the printer stand-in (see StandInPrinter.cs): starts and stops the played printers, and answers the UDP
// discovery query "Orion Search\n" (010 PrinterDetector, 013 TcpConnection.GetOnlinePrinters) for all of them, each
// reply "<type id>,<serial> \"<name>\"\n" sent from its printer's own address. Tests start it in-process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrinterStandIn
{
    public class StandInHost : IDisposable
    {
        const string SearchQuery = "Orion Search\n";
        readonly List<UdpClient> _udp = new List<UdpClient>();
        readonly Action<string> _log;

        public IList<StandInPrinter> Printers { get; private set; }

        /// <param name="root">Folder for the printers' FTP trees (root/serial) where a printer sets no Folder.</param>
        /// <param name="log">Receives every command and answer; null keeps quiet.</param>
        public StandInHost(IEnumerable<PrinterSettings> printers, string root, Action<string> log = null)
        {
            _log = log ?? (s => { });
            Printers = printers.Select(p => new StandInPrinter(p, root, _log)).ToList();
        }

        public void Start()
        {
            try
            {
                foreach (StandInPrinter printer in Printers)
                    printer.Start();
                foreach (var group in Printers.GroupBy(p => p.Settings.UdpPort))
                    StartDiscovery(group.Key, group.ToList());
            }
            catch
            {
                Stop();
                throw;
            }
        }

        public void Stop()
        {
            foreach (UdpClient udp in _udp) udp.Close();
            _udp.Clear();
            foreach (StandInPrinter printer in Printers)
                printer.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// One listener per UDP port on all addresses, for unicast queries and for the multicast group joined on
        /// each printer's own address (for 127.x addresses that is the loopback interface, so nothing leaves the machine).
        /// </summary>
        void StartDiscovery(int port, List<StandInPrinter> printers)
        {
            UdpClient listener = new UdpClient();
            listener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            foreach (StandInPrinter printer in printers)
            {
                try
                {
                    listener.JoinMulticastGroup(IPAddress.Parse(printer.Settings.MulticastGroup), IPAddress.Parse(printer.Settings.Address));
                }
                catch (SocketException ex)
                {
                    // Several 127.x addresses share the loopback interface: the group is joined once.
                    if (ex.SocketErrorCode != SocketError.AddressAlreadyInUse)
                        _log("UDP: cannot join " + printer.Settings.MulticastGroup + " on " + printer.Settings.Address + " - " + ex.Message);
                }
            }
            _udp.Add(listener);
            new Thread(() => DiscoveryLoop(listener, printers)) { IsBackground = true, Name = "Printer discovery " + port }.Start();
        }

        void DiscoveryLoop(UdpClient listener, List<StandInPrinter> printers)
        {
            while (true)
            {
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try { data = listener.Receive(ref sender); }
                catch { return; }
                if (Encoding.UTF8.GetString(data) != SearchQuery)
                    continue;
                _log("UDP search from " + sender);
                // The searcher sends, closes its socket and only then binds its receiver: answer a little later.
                Thread.Sleep(100);
                foreach (StandInPrinter printer in printers)
                {
                    try
                    {
                        using (UdpClient reply = new UdpClient(new IPEndPoint(IPAddress.Parse(printer.Settings.Address), 0)))
                        {
                            byte[] bytes = Encoding.UTF8.GetBytes(printer.DiscoveryReply());
                            reply.Send(bytes, bytes.Length, sender);
                        }
                    }
                    catch (SocketException ex)
                    {
                        _log("UDP reply from " + printer.Settings.Address + " failed - " + ex.Message);
                    }
                }
            }
        }
    }
}
