/*
 * Finds database message servers on the local network by sending a UDP multicast search from each
 * network adapter in turn and collecting the replies into OrionDBMessageServer records.
 * GetOnlineDBMessageServerList sends the search text, then polls a receiver that has joined the
 * multicast group until the per-adapter timeout expires. Each datagram goes to
 * ParseBroadcastUdpResponse, which turns an ID reply into a record and returns null for echoed
 * search requests. Results are kept in one list shared by all adapters and deduplicated by source
 * IP address, so a server heard on two adapters is listed once.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using System.Threading;
using System.Text;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// orion DB Message Server
    /// </summary>
    public class OrionDBMessageServer
    {
        /// <summary>Gets and sets the End-Point IP Address</summary>
        public string IPAddress { get; set; }
        /// <summary>Gets and sets the Server Name</summary>
        public string ServerName { get; set; }
        /// <summary>Gets and sets the Upd Message Received</summary>
        public string ReceivedData { get; set; }
        /// <summary>Get Class Information</summary>
        /// <returns>Server Name in [IP Address] Server Name format.</returns>
        public override string ToString()
        {
            return string.Format("[{0}] {1}", this.IPAddress, this.ServerName);
        }
    }

    /// <summary>
    /// Orion DB Message Server Detector class
    /// </summary>
    public class DBMessageServerDetector
    {
        /// <summary>
        /// Logging function handler
        /// </summary>
        /// <param name="text">Data Text</param>
        /// <param name="flushToFile">Flush to Log File</param>
        private static void LogData(string text, bool flushToFile = false )
        {
            // Routes all detector output through the printer detector's log, so both searches
            // write to the same log.
            PrinterDetector.LogData(text, flushToFile);
        }

        /// <summary>
        /// Multicast Search Online DB Message Servers 
        /// </summary>
        /// <param name="printerID">Printer On Search</param>
        /// <param name="multicastIPAddress">UDP Multicast IP Address</param>
        /// <param name="multicastPort">UDP Multicast Port</param>
        /// <param name="multicastTimeout">UDP Multicast Timeout in miliseconds</param>
        /// <returns>The List of collected DB Message Servers</returns>
        public static List<OrionDBMessageServer> GetOnlineDBMessageServerList(string printerID, string multicastIPAddress,
            int multicastPort, int multicastTimeout)
        {
            // Shared across every adapter's search loop, so duplicate checks below also span
            // adapters.
            List<OrionDBMessageServer> dbMessageServerList = new List<OrionDBMessageServer>();

            LogData("\r\n*** Getting DB Message Server List..." + DateTime.Now.ToString("G"));

            IList<System.Net.NetworkInformation.NetworkInterface> adapters = PrinterDetector.GetNICAdapters(Host.Settings.MulticastNIC, false);

            if (Host.Settings.MulticastNIC != string.Empty)
            {
                // When a multicast NIC is configured and the first adapter returned is that NIC
                // (matched by description, case-insensitive), every other adapter is dropped so
                // the search uses only that NIC.
                if (adapters.Count > 0 && adapters[0].Description.Equals(Host.Settings.MulticastNIC, StringComparison.OrdinalIgnoreCase))
                {
                    // Removes index 1 repeatedly, Count-1 times; e.g. with 3 adapters it removes
                    // twice and leaves only adapters[0].
                    for (int i = adapters.Count - 1; i > 0; i--) adapters.RemoveAt(1);
                }
            }
            if (adapters.Count == 0) LogData("   No network adapter found!");

            // The format adds a space after the prefix's own trailing space, giving "Orion DB
            // Server Search:  <printerID>\n"; the parser rejects any reply starting with the
            // prefix, which is how echoes of this request are ignored.
            string multicastSend = String.Format("{0} {1}\n", "Orion DB Server Search: ", printerID);
            byte[] udpPacketBytes = System.Text.Encoding.UTF8.GetBytes(multicastSend);
            IPAddress multicastIP = IPAddress.Parse(multicastIPAddress);
            for (int i = 0; i < adapters.Count; i++)
            {
                System.Net.NetworkInformation.NetworkInterface nic = adapters[i];
                IPAddress nicIPAddress = PrinterDetector.GetIPv4Address(nic);
                // Adapters for which no IPv4 address is returned are skipped without opening
                // sockets.
                if (nicIPAddress == IPAddress.None) continue;

                int startTick, currentTick;
                // The timeout is measured per adapter, so total search time is roughly adapters ×
                // multicastTimeout, e.g. 2 adapters at 3000 ms take about 6 seconds.
                startTick = Environment.TickCount;
                ProcessCompleteTypeEnum udpReadState = ProcessCompleteTypeEnum.NotCompleted;

                LogData(string.Format("       NIC: {0}(IP={1}) ", nic.Description, nicIPAddress.ToString()));

                UdpClient multicastSender = null;
                UdpClient multicastReceiver = null;
                IPEndPoint startPoint = null;

                try
                {
                    try
                    {
                        try
                        {
                            // establish the UDP Multicast Sender
                            multicastSender = new UdpClient();
                            // ReuseAddress lets this sender and the receiver below bind the same
                            // port, and lets other processes share it.
                            multicastSender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                            multicastSender.ExclusiveAddressUse = false;
                            // TTL 16 allows the multicast datagram to cross up to 16 router hops.
                            multicastSender.Ttl = 16;
                            // Binding to the adapter's own address makes the request leave through
                            // this NIC rather than the default route.
                            multicastSender.Client.Bind(new IPEndPoint(nicIPAddress, multicastPort));

                            LogData(string.Format("Search DB Message Server: {0}", multicastSend));

                            multicastSender.Send(udpPacketBytes, udpPacketBytes.Length, multicastIPAddress,
                                multicastPort);
                            // The sender is closed before the receiver binds, so only one of the
                            // two sockets is open at a time in this method.
                            multicastSender.Close();
                            multicastSender = null;

                            // establish UDP Multicast Responsing Client
                            multicastReceiver = new UdpClient();
                            multicastReceiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                            multicastReceiver.ExclusiveAddressUse = false;
                            // Binding to Any on the multicast port receives both group traffic and
                            // unicast replies to that port.
                            startPoint = new IPEndPoint(IPAddress.Any, multicastPort);
                            multicastReceiver.Client.Bind(startPoint);
                            // Has no effect on the loop below, which only calls Receive when
                            // Available reports queued data.
                            multicastReceiver.Client.ReceiveTimeout = 500;

                            // Joining on the NIC's address subscribes to the group through this
                            // adapter only.
                            multicastReceiver.JoinMulticastGroup(multicastIP, nicIPAddress);
                        }
                        catch (Exception ex)
                        {
                            LogData(string.Format("Error creating the UDP Client:\r\n{0}", ex.ToString()));
                            // Rethrows to the outer catch, which logs again and ends this
                            // adapter's attempt; the loop then moves on to the next adapter.
                            throw;
                        }

                        // No line inside this loop sets Completed, so the loop always runs until
                        // the timeout for this adapter.
                        while (udpReadState == ProcessCompleteTypeEnum.NotCompleted)
                        {
                            if (multicastReceiver.Available > 0)
                            {
                                // Receive overwrites startPoint with the sender's endpoint, which
                                // supplies the reply's source address.
                                Byte[] udpData = multicastReceiver.Receive(ref startPoint);
                                string remoteIPAddress = startPoint.Address.ToString();
                                OrionDBMessageServer prtr = ParseBroadcastUdpResponse(remoteIPAddress, udpData);
                                // A null result means the datagram was empty, all zero bytes, or
                                // an echo of a search request; it is dropped silently here.
                                if (prtr != null)
                                {
                                    if (!string.IsNullOrEmpty(prtr.ServerName))
                                    {
                                        bool found = false;
                                        foreach (OrionDBMessageServer p in dbMessageServerList)
                                        {
                                            // Duplicates are detected by source IP only, so a
                                            // second server name from the same address is skipped.
                                            if (p.IPAddress == prtr.IPAddress)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (!found)
                                        {
                                            dbMessageServerList.Add(prtr);
                                            LogData(string.Format("{0}: Parsing data - DB Message Server added - {1}", remoteIPAddress, prtr.ServerName));
                                        }
                                        else
                                        {
                                            LogData(string.Format("{0}: Parsing data - DB Message Server exists, skipped - {1}", remoteIPAddress, prtr.ServerName));
                                            prtr = null;
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the parser returned a record without a
                                        // name, such as a reply lacking the ID prefix or the
                                        // trailing newline.
                                        LogData(string.Format("{0}: Parsing data - Invalid DB Message Server detected - {1}", remoteIPAddress, prtr.ReceivedData));
                                    }
                                }
                            }

                            currentTick = Environment.TickCount;
                            // Elapsed time is computed by a helper rather than by direct
                            // subtraction of the two tick values.
                            long elapsed = GeneralUtility.CalculateTickCount(startTick, currentTick);
                            if (elapsed >= multicastTimeout)
                            {
                                udpReadState = ProcessCompleteTypeEnum.TimedOut;
                            }
                            // A 25 ms pause keeps the polling loop from spinning; a reply may wait
                            // up to this long before it is read.
                            System.Threading.Thread.Sleep(25);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any receive or setup failure ends only this adapter's search; servers
                        // already found stay in the list.
                        LogData(string.Format("Error in receive UDP Client response:\n{0}", ex.ToString()));
                    }
                }
                finally
                {
                    // Cleanup errors are swallowed so one adapter's socket failure cannot stop the
                    // search on the remaining adapters.
                    try
                    {
                        if (multicastSender != null)
                        {
                            multicastSender.Close();
                            multicastSender = null;
                        }
                        if (multicastReceiver != null)
                        {
                            // Leaves the group before closing so the adapter's membership is
                            // released.
                            multicastReceiver.DropMulticastGroup(multicastIP);
                            multicastReceiver.Close();
                            multicastReceiver = null;
                        }
                        startPoint = null;
                    }
                    catch { }
                }
                if (udpReadState == ProcessCompleteTypeEnum.Completed) break;
            }
            // The true flag asks the log to flush to file at the end of the search.
            LogData("*** Get DB Message Server List completed - " + dbMessageServerList.Count + " found.", true);
            return dbMessageServerList;
        }
        /// <summary>
        /// Parse the reply text of DB Message Server
        /// </summary>
        /// <param name="remoteIpAddress">The reply's source IP Address</param>
        /// <param name="receivedBytes">The Reply Text in Bytes</param>
        /// <returns>DB Message Server Information</returns>
        private static OrionDBMessageServer ParseBroadcastUdpResponse(string remoteIpAddress, Byte[] receivedBytes)
        {
            // lastString becomes the length with trailing zero bytes removed; e.g. bytes for "A\n"
            // followed by two zeros give 2, and an empty or all-zero packet gives 0, which yields
            // null with nothing logged.
            int i, lastString = 0;
            for (i = receivedBytes.Length; i > 0; i--)
            {
                if (receivedBytes[i - 1] != 0)
                {
                    lastString = i;
                    break;
                }
            }
            OrionDBMessageServer result = null;
            string errMsg = string.Empty;

            if (lastString > 0)
            {
                string responseData = System.Text.Encoding.UTF8.GetString(receivedBytes, 0, lastString);
                LogData(remoteIpAddress + ": Response received - " + responseData);

                result = new OrionDBMessageServer();
                result.ReceivedData = responseData;
                result.IPAddress = remoteIpAddress;
                // A reply counts only if it ends with '\n'; without it a record with no ServerName
                // is still returned, and an error is logged.
                if (responseData.Length > 0 && responseData[responseData.Length - 1] == '\n')
                {
                    // Datagrams starting with the search prefix are requests, such as this
                    // method's own multicast echo, and return null.
                    if (!responseData.StartsWith("Orion DB Server Search: "))
                    {
                        string serverData = responseData.Substring(0, responseData.Length - 1);
                        if (serverData.Length > 0)
                        {
                            string idWord = "Orion DB Server ID: {0}\n";
                            // x is the first colon; the template's only colon is at index 18, so
                            // the prefix check passes only when the text begins with "Orion DB
                            // Server ID:".
                            int x = serverData.IndexOf(':');
                            if (x > 0 && x < idWord.Length)
                            {
                                if (serverData.Substring(0, x + 1) == idWord.Substring(0, x + 1))
                                {
                                    // Everything after the colon, trimmed, is the name; e.g.
                                    // "Orion DB Server ID: DBSRV\n" gives "DBSRV", while "Orion DB
                                    // Server ID:\n" gives an empty name and an error.
                                    result.ServerName = serverData.Substring(x + 1).Trim();
                                }
                            }
                        }
                        // The record is still returned with its raw ReceivedData so the caller can
                        // log it as an invalid server.
                        if (string.IsNullOrEmpty(result.ServerName))
                        {
                            errMsg = "Invalid DB Message Server repsonse data - " + serverData;
                        }
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    if (responseData.Length == 0)
                        errMsg = "Blank DB Message Server reply.";
                    else
                        errMsg = "Invalid ending of DB Message Server's reply.";
                }
            }
            if (!string.IsNullOrEmpty(errMsg))
            {
                LogData(remoteIpAddress + ": " + errMsg);
            }
            return result;
        }
    }
}
