// Part of the printer stand-in (see StandInPrinter.cs): the printer's remote (DB message server) mode. A data ID
// entered on the printer - here the command "READ_REMOTE_MESSAGE <n> <data ID>" (named in 015
// PrinterSetting_DBServerDataID.cs) or RequestRemoteMessage - is asked of the DB message server (002 DatabaseServer)
// set in CONFIG.XML (REMOTE=ON, SET_REMOTE_IP / _TCP_PORT, or SET_REMOTE_NAME found by the multicast search of
// 010 DBMessageServerDetector): "REMOTE_MESSAGE <serial> <data ID>\n" over TCP, answered with one "ACK-..." line.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PrinterStandIn
{
    public partial class StandInPrinter
    {
        const string RemoteMessageCommand = "READ_REMOTE_MESSAGE ";
        const string ServerSearch = "Orion DB Server Search: ";
        const string ServerSearchReply = "Orion DB Server ID:";

        /// <summary>"READ_REMOTE_MESSAGE &lt;n&gt; &lt;data ID&gt;" (the rest of the line is the data ID).</summary>
        string RemoteMessageReply(string command)
        {
            string[] words = command.Substring(RemoteMessageCommand.Length).Trim().Split(new[] { ' ' }, 2);
            if (words.Length < 2 || words[1].Trim().Length == 0) return "ERROR: Data ID expected";
            return RequestRemoteMessage(words[1].Trim().Trim('"'));
        }

        /// <summary>
        /// Sends the data ID to the DB message server and returns its answer without "ACK-" (an error starts "ERROR").
        /// Runs outside the printer's lock: the server sends the message back to this printer before it answers.
        /// </summary>
        public string RequestRemoteMessage(string dataId)
        {
            string mode, ip, name, group, udpPort, tcpPort;
            lock (_lock)
            {
                mode = GetConfig(Network, "remote", "OFF");
                ip = GetConfig(Network, "remote_ip", "0.0.0.0");
                name = GetConfig(Network, "remote_name", "");
                group = GetConfig(Network, "remote_multicast", "239.77.69.66");
                udpPort = GetConfig(Network, "remote_udp_port", "46811");
                tcpPort = GetConfig(Network, "remote_tcp_port", "4002");
            }
            if (!mode.Equals("ON", StringComparison.OrdinalIgnoreCase))
                return "ERROR: Remote mode is off";
            try
            {
                if (string.IsNullOrEmpty(ip) || ip == "0.0.0.0")
                    ip = FindServer(name, group, int.Parse(udpPort));
                if (ip == null)
                    return "ERROR: DB server \"" + name + "\" not found";

                using (TcpClient client = new TcpClient())
                {
                    if (!client.ConnectAsync(ip, int.Parse(tcpPort)).Wait(5000))
                        return "ERROR: DB server " + ip + ":" + tcpPort + " - connection timeout";
                    client.NoDelay = true;
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 60000;
                    string welcome = ReadLine(stream);
                    if (welcome == null || welcome.IndexOf("Connected to ") < 0)
                        return "ERROR: Not a DB server - " + welcome;

                    if (dataId.IndexOf(' ') >= 0) dataId = '"' + dataId + '"';
                    string request = string.Format("REMOTE_MESSAGE {0} {1}\n", Settings.Serial, dataId);
                    _log(Settings.Serial + " > DB server " + ip + ":" + tcpPort + ": " + request.TrimEnd('\n'));
                    byte[] bytes = Encoding.UTF8.GetBytes(request);
                    stream.Write(bytes, 0, bytes.Length);
                    string reply = ReadLine(stream);
                    _log(Settings.Serial + " < DB server: " + reply);
                    if (reply == null) return "ERROR: No response from DB server";
                    return reply.StartsWith("ACK-") ? reply.Substring(4) : reply;
                }
            }
            catch (Exception ex)
            {
                return "ERROR: " + ex.Message;
            }
        }

        static string ReadLine(NetworkStream stream)
        {
            var line = new System.Collections.Generic.List<byte>();
            byte[] one = new byte[1];
            while (stream.Read(one, 0, 1) == 1)
            {
                if (one[0] == (byte)'\n') return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
                line.Add(one[0]);
            }
            return line.Count > 0 ? Encoding.UTF8.GetString(line.ToArray()) : null;
        }

        /// <summary>
        /// The multicast search from this printer's address; the address of the first server whose ID is name (any server
        /// when name is empty), or null after 3 seconds.
        /// </summary>
        string FindServer(string name, string group, int port)
        {
            IPAddress local = IPAddress.Parse(Settings.Address), groupAddress = IPAddress.Parse(group);
            using (UdpClient receiver = new UdpClient())
            {
                receiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                receiver.Client.Bind(new IPEndPoint(IPAddress.Any, port));
                receiver.JoinMulticastGroup(groupAddress, local);
                receiver.Client.ReceiveTimeout = 500;
                using (UdpClient sender = new UdpClient(new IPEndPoint(local, 0)))
                {
                    sender.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, local.GetAddressBytes());
                    byte[] query = Encoding.UTF8.GetBytes(string.Format("{0} {1}\n", ServerSearch, Settings.Serial));
                    sender.Send(query, query.Length, new IPEndPoint(groupAddress, port));
                }
                DateTime end = DateTime.Now.AddSeconds(3);
                while (DateTime.Now < end)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data;
                    try { data = receiver.Receive(ref from); }
                    catch (SocketException) { continue; }
                    string reply = Encoding.UTF8.GetString(data).TrimEnd('\0', '\n');
                    if (!reply.StartsWith(ServerSearchReply)) continue;
                    string id = reply.Substring(ServerSearchReply.Length).Trim();
                    if (name.Length == 0 || id.Equals(name, StringComparison.OrdinalIgnoreCase))
                        return from.Address.ToString();
                }
            }
            return null;
        }
    }
}
