using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using PrinterStandIn;
using Xunit;

namespace NorleRio.Orion.Communication.Tests
{
    /// <summary>The printer stand-in, started once for the tests of a class on free ports of 127.0.0.1.</summary>
    public class StandInFixture : IDisposable
    {
        public StandInHost Host { get; private set; }
        /// <summary>
        /// The fixture configures a single printer, and this is it.
        /// </summary>
        public StandInPrinter Printer { get { return Host.Printers[0]; } }
        public string Root { get; private set; }

        public StandInFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "CommTests" + Guid.NewGuid().ToString("N"));
            PrinterSettings settings = new PrinterSettings
            {
                Address = "127.0.0.1",
                TcpPort = FreePort(),
                FtpPort = FreePort(),
                UdpPort = FreePort(),
                PrintInterval = 200,
            };
            Host = new StandInHost(new[] { settings }, Root);
            Host.Start();
        }

        /// <summary>
        /// Binding port 0 lets the system pick an unused loopback port. The port is read back and
        /// then released for the caller to use.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public TcpConnection NewConnection(int port = 0)
        {
            PropertyList properties = new PropertyList();
            properties.SetProperty("Version", Printer.Settings.SoftwareVersion);
            TcpConnection connection = new TcpConnection();
            connection.Initialize(Printer.Settings.PrinterType, "CoPilot", "127.0.0.1", port == 0 ? Printer.Settings.TcpPort : port, properties);
            return connection;
        }

        public void Dispose()
        {
            Host.Dispose();
            // Errors while deleting the folder are ignored, so Dispose itself does not fail.
            try { Directory.Delete(Root, true); } catch { }
        }
    }

    public class PrinterCommunicationTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public PrinterCommunicationTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public void ConnectReadsTheWelcomeAndReportsItToListeners()
        {
            TcpConnection connection = _standIn.NewConnection();
            List<TcpConnectionEventArgs> events = new List<TcpConnectionEventArgs>();
            connection.TcpConnectingEvent += (s, e) => events.Add(e);
            connection.TcpConnectCompletedEvent += (s, e) => events.Add(e);
            try
            {
                Assert.True(connection.Connect(true));
                Assert.True(connection.IsConnected(true));
                // Two events are expected: the connecting event and the completed one. The
                // completed event carries result "0" and the welcome text in its output.
                Assert.Equal(2, events.Count);
                Assert.Equal(TcpFtpCommandResultEnum.Success, events[1].Request.ResultType);
                Assert.Equal("0", events[1].Request.Results[0]);
                Assert.Contains("Connected to ", System.Text.Encoding.UTF8.GetString(events[1].Request.Output));
            }
            finally
            {
                connection.Disconnect();
            }
            // After Disconnect the connection reports itself closed.
            Assert.False(connection.IsConnected(false));
        }

        [Fact]
        public void QueryCommandsReturnThePrintersParsedState()
        {
            TcpConnection connection = _standIn.NewConnection();
            Assert.True(connection.Connect(true));
            try
            {
                TcpFtpCommandResultEnum result;
                Assert.Equal(_standIn.Printer.ProductionCounter, connection.TcpCmd_ReadProductionCounter(out result));
                Assert.Equal(TcpFtpCommandResultEnum.Success, result);

                DateTime printerTime = connection.TcpCmd_ReadSystemDateTime(out result);
                Assert.Equal(TcpFtpCommandResultEnum.Success, result);
                // The printer's clock may differ from the local one by at most 60 seconds either
                // way.
                Assert.InRange((printerTime - DateTime.Now).TotalSeconds, -60, 60);

                // Fields 4 and 5 of the system information are the software and firmware versions.
                string info = connection.TcpCmd_GetSystemInformation(out result);
                Assert.Equal(TcpFtpCommandResultEnum.Success, result);
                // The printer's serial must appear somewhere in the system information text.
                Assert.Contains(_standIn.Printer.Settings.Serial, info);
            }
            finally
            {
                connection.Disconnect();
            }
        }

        [Fact]
        public void SetCommandChangesThePrinterAndAnErrorReplyIsAFailure()
        {
            TcpConnection connection = _standIn.NewConnection();
            Assert.True(connection.Connect(true));
            try
            {
                TcpFtpCommandResultEnum result;
                Assert.True(connection.TcpCmd_WriteProductionCounter(42, out result));
                Assert.Equal(42, _standIn.Printer.ProductionCounter);
                Assert.Equal(42, connection.TcpCmd_ReadProductionCounter(out result));

                // The printer refuses a negative counter with "PRODUCTION_COUNTER=ERROR".
                Assert.False(connection.TcpCmd_WriteProductionCounter(-5, out result));
                Assert.Equal(TcpFtpCommandResultEnum.Failure, result);
                // A refused write leaves the counter at 42.
                Assert.Equal(42, _standIn.Printer.ProductionCounter);
            }
            finally
            {
                connection.Disconnect();
            }
        }

        [Fact]
        public void PrintCompleteIsRaisedWhilePrintingAndDoesNotAnswerACommand()
        {
            File.WriteAllText(Path.Combine(_standIn.Printer.Folder, "messages", "Label.orion"), "<message/>");
            TcpConnection connection = _standIn.NewConnection();
            ManualResetEvent printed = new ManualResetEvent(false);
            TcpRequest ack = null;
            connection.TcpPrintCompleteAckEvent += (s, e) => { ack = e.Request; printed.Set(); };
            Assert.True(connection.Connect(true));
            try
            {
                TcpFtpCommandResultEnum result;
                Assert.True(connection.TcpCmd_EnablePrintCompleteAck(out result));
                Assert.True(connection.TcpCmd_WriteWorkingFileNameAndBuildMessage("Label", out result));
                Assert.Equal(1, connection.TcpCmd_WritePrintStatus(true, out result));

                // The test waits up to 10 s for the first print-complete event.
                Assert.True(printed.WaitOne(10000));
                Assert.Equal(TcpCommandEnum.PrintCompleteAck, ack.Command);
                // The pause lets more print-complete lines arrive before the next command, so its
                // reply has to be picked out from among them.
                Thread.Sleep(500);
                // Print-complete lines keep arriving; the reply read for a command is still the command's own.
                Assert.True(connection.TcpCmd_ReadProductionCounter(out result) >= 1);
                Assert.Equal(TcpFtpCommandResultEnum.Success, result);
            }
            finally
            {
                TcpFtpCommandResultEnum result;
                connection.TcpCmd_WritePrintStatus(false, out result);
                connection.Disconnect();
            }
        }

        [Fact]
        public void FtpUploadAndDownloadCarryTheFileBytes()
        {
            PropertyList properties = new PropertyList();
            // The FTP port is passed as a property; the address and login are given directly.
            properties.SetProperty("PORT", _standIn.Printer.Settings.FtpPort);
            FtpWebRequestConnection ftp = new FtpWebRequestConnection();
            ftp.Initialize("CoPilot", "127.0.0.1", "root", "<FTP_PASSWORD>", properties);

            string local = Path.Combine(_standIn.Root, "upload.orion");
            string back = Path.Combine(_standIn.Root, "download.orion");
            // Byte i is (i * 7) truncated to 8 bits, so for example i = 37 gives 259, stored as 3.
            // The 10 000 bytes therefore repeat every 256 values instead of being all zero.
            byte[] content = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(local, content);

            Assert.True(ftp.UploadFile(local, "messages/upload.orion"));
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(_standIn.Printer.Folder, "messages", "upload.orion")));
            Assert.Contains(ftp.ListFiles("messages"), f => f.EndsWith("upload.orion"));

            Assert.True(ftp.DownloadFile(back, "messages/upload.orion"));
            Assert.Equal(content, File.ReadAllBytes(back));
            // The size query must report all 10 000 bytes.
            Assert.Equal(content.Length, ftp.TryGetFileSize("messages/upload.orion"));
        }

        [Fact]
        public void AReplyThatArrivesInTwoPiecesIsReadWhole()
        {
            // A bare listener on a system-chosen port stands in for the printer, so the timing of
            // the reply can be controlled.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Thread serverThread = new Thread(() =>
            {
                using (TcpClient client = server.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] welcome = System.Text.Encoding.UTF8.GetBytes("Connected to CoPilot printer\n");
                    stream.Write(welcome, 0, welcome.Length);
                    // The command is read, up to 64 bytes, and not checked.
                    stream.Read(new byte[64], 0, 64);
                    // The counter's reply reaches the reader in two pieces.
                    byte[] first = System.Text.Encoding.UTF8.GetBytes("ACK-PRODUCTION_COUNTER=12");
                    stream.Write(first, 0, first.Length);
                    Thread.Sleep(500);
                    byte[] rest = System.Text.Encoding.UTF8.GetBytes("34\n");
                    stream.Write(rest, 0, rest.Length);
                    // The socket stays open a further second so the reply is read before the
                    // server closes it.
                    Thread.Sleep(1000);
                }
            });
            // A background thread cannot keep the test process alive if it stays blocked.
            serverThread.IsBackground = true;
            serverThread.Start();
            TcpConnection connection = _standIn.NewConnection(((IPEndPoint)server.LocalEndpoint).Port);
            try
            {
                Assert.True(connection.Connect(true));
                TcpFtpCommandResultEnum result;
                Assert.Equal(1234, connection.TcpCmd_ReadProductionCounter(out result));
                Assert.Equal(TcpFtpCommandResultEnum.Success, result);
            }
            finally
            {
                connection.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void RefusedConnectionIsReportedAndCommandsThenFail()
        {
            // The port has just been released and nothing listens on it, so the connection is
            // refused.
            TcpConnection connection = _standIn.NewConnection(StandInFixture.FreePort());
            TcpRequest completed = null;
            connection.TcpConnectCompletedEvent += (s, e) => completed = e.Request;

            // Without an argument, Connect reports the refusal by returning false and raising the
            // completed event with result Exception. With true, it throws instead.
            Assert.False(connection.Connect());
            Assert.Equal(TcpFtpCommandResultEnum.Exception, completed.ResultType);
            Assert.ThrowsAny<Exception>(() => connection.Connect(true));

            TcpFtpCommandResultEnum result;
            // A command on a connection that never connected throws rather than returning a
            // failure result.
            Assert.ThrowsAny<Exception>(() => connection.TcpCmd_ReadProductionCounter(out result));
        }
    }
}
