/*
 * Tests the TCP utility's window and its TcpConnection class against local servers. One test
 * connects to a StandInHost printer on free ports. Another runs its own TcpListener on a
 * background thread: the first client gets a greeting, its bytes are recorded and three bytes are
 * sent back; the second client is accepted and told nothing. Log subscribes to the connection's
 * four UI events, so tests can check the messages reported while connecting and sending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NorleRio.TcpUtility.Communication;
using NorleRio.TcpUtility.TcpUtility;
using PrinterStandIn;
using Xunit;

namespace NorleRio.TcpUtility.Tests
{
    public class TcpUtilityTests
    {
        /// <summary>
        /// Binds loopback port 0 so the OS assigns a free port, then releases it for the printer
        /// settings.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // every UI message the connection reports, as the form's log would show it
        private static List<string> Log(TcpConnection connection)
        {
            List<string> log = new List<string>();
            // The lock guards the list against events raised on different threads; a null
            // UIMessage is logged as an empty string.
            TcpConnection.TcpConnectionEventHandler add = (s, e) => { lock (log) log.Add(e.UIMessage ?? string.Empty); };
            connection.TcpConnectingEvent += add;
            connection.TcpConnectCompletedEvent += add;
            connection.TcpRequestingEvent += add;
            connection.TcpRequestCompletedEvent += add;
            return log;
        }

        [Fact]
        public void WindowOpensWithItsCaptionAndTabs()
        {
            using (TcpUtilityForm form = new TcpUtilityForm())
            {
                form.Show();
                // Processes pending window messages so the shown form is fully created before its
                // texts are read.
                Application.DoEvents();

                Assert.Contains("TCP Utility", form.Text);
                // Fails if a format placeholder was left unfilled in the caption.
                Assert.DoesNotContain("{0}", form.Text);
                TabControl tabs = (TabControl)form.Controls.Find("connectionTabControl", true)[0];
                Assert.Equal("Printer Connection", tabs.TabPages[0].Text);
                Assert.Equal("DB Message Server", tabs.TabPages[1].Text);
            }
        }

        [Fact]
        public void ConnectSendAndReplyWithThePrinterStandIn()
        {
            // Separate free ports for TCP and UDP, with the temp folder as the host's folder.
            PrinterSettings printer = new PrinterSettings { TcpPort = FreePort(), UdpPort = FreePort() };
            using (StandInHost host = new StandInHost(new[] { printer }, Path.GetTempPath()))
            {
                host.Start();
                TcpConnection connection = new TcpConnection();
                List<string> log = Log(connection);
                // Host, port and a 3000 ms timeout; a successful Connect must log a Connect line
                // with the host and port.
                connection.Initialize("127.0.0.1", printer.TcpPort, 3000);

                Assert.True(connection.Connect(3000, true));
                Assert.Contains("Connect 127.0.0.1:" + printer.TcpPort, log);

                byte[] reply;
                // The printer's reply to this command must start with ACK-.
                Assert.True(connection.SendTcpCommand(Encoding.UTF8.GetBytes("GET_REMOTE_UDP_PORT"), out reply, 3000));
                Assert.StartsWith("ACK-", Encoding.UTF8.GetString(reply));

                connection.Disconnect();
                Assert.False(connection.IsConnected(false));
            }
        }

        [Fact]
        public void RawBytesGoOutWithTheSuffixAndAServerWithoutGreetingIsRefused()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            byte[] received = null;
            // The thread serves two clients in turn. The first gets a greeting line; up to 64
            // bytes it sends are copied into received, and three bytes are written back. The
            // second is held for 3 seconds without a greeting.
            Thread serverThread = new Thread(() =>
            {
                using (TcpClient client = server.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] hello = Encoding.UTF8.GetBytes("2 Connected to printer, your printer's IP address: 127.0.0.1\r\n");
                    stream.Write(hello, 0, hello.Length);
                    byte[] buffer = new byte[64];
                    int n = stream.Read(buffer, 0, buffer.Length);
                    received = new byte[n];
                    Array.Copy(buffer, received, n);
                    stream.Write(new byte[] { 0x06, 0x4F, 0x4B }, 0, 3);
                    Thread.Sleep(500);
                }
                // a second client is accepted and told nothing
                using (TcpClient silent = server.AcceptTcpClient())
                {
                    Thread.Sleep(3000);
                }
            });
            // A background thread does not keep the test process alive if an accept never returns.
            serverThread.IsBackground = true;
            serverThread.Start();
            try
            {
                TcpConnection connection = new TcpConnection();
                connection.Initialize("127.0.0.1", port, 1500);
                Assert.True(connection.Connect(1500, true));

                byte[] reply;
                connection.SendTcpCommand(new byte[] { 0x1B, 0x02, 0x41 }, out reply, 1500);
                // The command goes out with a newline byte appended, and the reply is exactly the
                // three bytes the server wrote.
                Assert.Equal(new byte[] { 0x1B, 0x02, 0x41, (byte)'\n' }, received);
                Assert.Equal(new byte[] { 0x06, 0x4F, 0x4B }, reply);
                connection.Disconnect();

                // Log is attached only now, so it records just the failed second attempt, whose
                // message starts with the host address.
                List<string> log = Log(connection);
                // The second server never sends a greeting, so Connect must fail within its 1500
                // ms timeout.
                Assert.False(connection.Connect(1500));
                Assert.Contains(log, m => m.StartsWith("127.0.0.1"));
            }
            finally
            {
                // Releases the listening port whatever the outcome of the test.
                server.Stop();
            }
        }
    }
}
