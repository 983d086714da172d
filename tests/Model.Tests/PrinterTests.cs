using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using PrinterStandIn;
using Xunit;
using static NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.Model.Tests
{
    [Collection("Orion host")]
    public class PrinterTests
    {
        /// <summary>
        /// The printer type is derived from the serial, and the update fills the printheads and jet
        /// count. The printer is not registered here.
        /// </summary>
        private static PrinterModel NewPrinter(string serialNo, string ip, int port)
        {
            PrinterModel printer = new PrinterModel();
            printer.Id = serialNo;
            printer.SerialNo = serialNo;
            printer.IP = ip;
            printer.Port = port;
            printer.PrinterType = PrinterModel.RetrievePrinterType(serialNo, null);
            printer.UpdatePrinterPrintheadJetsAndType(0, null);
            return printer;
        }

        [Fact]
        public void RegisteredPrinterIsFoundBySerialAndTypeAndKeptOnDisk()
        {
            // Lookup by serial ignores case, and the unknown prefix "XX" gives null.
            Assert.Equal("CoPilot", Host.PrinterTypeManagerInstance.GetPrinterTypeFromSerialNo("cp2401002").Id);
            Assert.Null(Host.PrinterTypeManagerInstance.GetPrinterTypeFromSerialNo("XX2401002"));

            PrinterModel printer = NewPrinter("CP2401002", "127.0.0.1", 4000);
            // A CP serial yields a CP256 head with 256 jets.
            Assert.Equal("CP256", printer.Printheads[0].PrintheadTypeId);
            Assert.Equal(256, printer.Jets);

            Host.PrinterManagerInstance.CopyDefaultConfigurationFile(printer, true);
            Host.PrinterManagerInstance.UpdateItem(printer, true);
            // The printer is removed in finally, so a failed assert does not leave it registered
            // for later tests.
            try
            {
                Assert.Same(printer, Host.PrinterManagerInstance.GetItem("cp2401002"));
                Assert.Equal("4000", printer.Configuration.GetProperty(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, "tcp_port", null));

                List<string> warnings = new List<string>();
                // Reloading the definition file gives separate objects, which are compared with
                // the registered one.
                List<PrinterModel> stored = PrinterManager.LoadPrinterList(PrinterManager.StorageAgent.GetPrinterDefinitionFile(), warnings);
                PrinterModel loaded = stored.Find(p => p.Id == "CP2401002");
                Assert.Empty(warnings);
                Assert.Equal("CoPilot", loaded.PrinterType.Id);
                Assert.Equal("127.0.0.1", loaded.IP);
                Assert.False(loaded.IsStructureChanged(printer));

                PrinterModel dod = NewPrinter("CD2401001", "127.0.0.1", 4000);
                Assert.True(PrinterModel.PrinterTypeMatch(loaded, printer, true, -1));
                // A CD-serial printer does not match the CoPilot one.
                Assert.False(PrinterModel.PrinterTypeMatch(dod, printer, false, -1));
            }
            finally
            {
                Host.PrinterManagerInstance.RemoveItem(printer, true);
            }
            Assert.Null(Host.PrinterManagerInstance.GetItem("CP2401002"));
        }

        [Fact]
        public void JobsUnderThePanelsNamesConnectQueryAndSendAFileToThePrinter()
        {
            string root = Path.Combine(Host.TempFolder, "standin");
            PrinterSettings settings = new PrinterSettings { Address = "127.0.0.21", TcpPort = 4021, UdpPort = 46821, Serial = "CP2401003" };
            Host.Settings.ScanIPMode = true;
            Host.Settings.StartIP = Host.Settings.EndIP = settings.Address;
            Host.Settings.PrinterPort = settings.TcpPort;

            PrinterModel printer = NewPrinter(settings.Serial, settings.Address, settings.TcpPort);
            Host.PrinterManagerInstance.CopyDefaultConfigurationFile(printer, true);
            Host.PrinterManagerInstance.UpdateItem(printer, true);
            string localFile = Host.GetTempFilename(".txt");
            File.WriteAllText(localFile, "message data");

            using (StandInHost standIn = new StandInHost(new[] { settings }, root))
            {
                standIn.Start();
                // Queued in this order. The upload takes the local path and the target path on the
                // printer.
                var jobs = new List<PrinterJob> {
                    new PrinterJob(PrinterJobTypeEnum.ConnectPrinter),
                    new PrinterJob(PrinterJobTypeEnum.GetSystemInformation),
                    new PrinterJob(PrinterJobTypeEnum.SyncDateTime),
                    new PrinterJob(PrinterJobTypeEnum.GetConfigurationFile),
                    new PrinterJob(PrinterJobTypeEnum.UploadFile, new string[] { localFile, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + "test.msg" }),
                    new PrinterJob(PrinterJobTypeEnum.SendDisconnectCommand)
                };
                // One count per job, and every completion signals once, so Wait succeeds only when
                // all six have ended.
                CountdownEvent done = new CountdownEvent(jobs.Count);
                jobs.ForEach(j => j.JobCompletedEvent += (s, e) => done.Signal());

                printer.PrinterConnection.AddJobs(jobs);
                // It returns true here. The completions arrive afterwards, which the countdown
                // waits for.
                Assert.True(printer.PrinterConnection.ExecutePrinterJob(null, true));
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "jobs did not complete");

                foreach (PrinterJob job in jobs)
                    Assert.True(job.Succeeded && job.IsCommandResultSuccess, job.JobType + ": " + job.CommandResultUIMessage + " " + job.Output);
                Assert.Contains(settings.Serial, (string)jobs[1].Output);
                Assert.Equal(settings.SoftwareVersion, printer.Version);
                // The printer's own configuration replaced the default one (tcp_port 4000).
                Assert.Equal("4021", printer.Configuration.GetProperty(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, "tcp_port", null));
                Assert.Equal("message data", File.ReadAllText(Path.Combine(standIn.Printers[0].Folder, "messages", "test.msg")));
            }
            Host.PrinterManagerInstance.RemoveItem(printer, true);
        }

        [Fact]
        public void AJobForAnUnreachablePrinterFailsWithTheConnectError()
        {
            Host.Settings.ScanIPMode = true;
            Host.Settings.StartIP = Host.Settings.EndIP = "127.0.0.22";
            PrinterModel printer = NewPrinter("CP2401004", "127.0.0.22", 4022);
            Host.PrinterManagerInstance.UpdateItem(printer, false);

            PrinterJob job = new PrinterJob(PrinterJobTypeEnum.GetPrinterName);
            ManualResetEvent done = new ManualResetEvent(false);
            job.JobCompletedEvent += (s, e) => done.Set();
            printer.PrinterConnection.AddJob(job);
            printer.PrinterConnection.ExecutePrinterJob(null, true);

            Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)));
            Assert.False(job.Succeeded);
            Assert.False(job.IsCommandResultSuccess);
            // The failed job's output carries the connect error as text.
            Assert.False(string.IsNullOrEmpty(job.Output as string));
            Assert.False(printer.PrinterConnection.IsConnected());
            Host.PrinterManagerInstance.RemoveItem(printer, false);
        }

        [Fact]
        public void AJobQueuedAsTheIdleJobThreadEndsStartsANewThread()
        {
            Host.Settings.ScanIPMode = true;
            Host.Settings.StartIP = Host.Settings.EndIP = "127.0.0.23";
            PrinterModel printer = NewPrinter("CP2401005", "127.0.0.23", 4023);
            Host.PrinterManagerInstance.UpdateItem(printer, false);

            PrinterJob late = new PrinterJob(PrinterJobTypeEnum.Pause, 0);
            ManualResetEvent done = new ManualResetEvent(false);
            late.JobCompletedEvent += (s, e) => done.Set();
            // The first disconnect notice comes from the idle, unconnected thread as it ends.
            EventHandler queueLate = null;
            queueLate = (s, e) =>
            {
                // The handler removes itself first, so only the first disconnect notice queues the
                // late job.
                printer.PrinterConnection.PrinterDisconnectedHandler -= queueLate;
                printer.PrinterConnection.AddJob(late);
                printer.PrinterConnection.ExecutePrinterJob(null, true);
            };
            // The late job is queued from inside that notice, while the idle thread is ending, and
            // the test expects it to run on a new thread.
            printer.PrinterConnection.PrinterDisconnectedHandler += queueLate;
            printer.PrinterConnection.AddJob(new PrinterJob(PrinterJobTypeEnum.Pause, 0));
            printer.PrinterConnection.ExecutePrinterJob(null, true);

            Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "the late job did not run");
            Assert.True(late.Succeeded);
            Host.PrinterManagerInstance.RemoveItem(printer, false);
        }

        [Fact]
        public void AJobQueuedWhileJobsFailOnAnInitializeVetoFailsToo()
        {
            Host.Settings.ScanIPMode = true;
            Host.Settings.StartIP = Host.Settings.EndIP = "127.0.0.24";
            PrinterModel printer = NewPrinter("CP2401006", "127.0.0.24", 4024);
            Host.PrinterManagerInstance.UpdateItem(printer, false);
            // Every initialize is cancelled, so each job fails.
            printer.PrinterConnection.InitializeHandler += (s, e) => e.Cancel = true;

            PrinterJob first = new PrinterJob(PrinterJobTypeEnum.Pause, 0);
            PrinterJob queued = new PrinterJob(PrinterJobTypeEnum.Pause, 0);
            bool queuedCompleted = false;
            // Completing the first job queues another while jobs are still failing.
            first.JobCompletedEvent += (s, e) => printer.PrinterConnection.AddJob(queued);
            queued.JobCompletedEvent += (s, e) => queuedCompleted = true;
            printer.PrinterConnection.AddJob(first);

            // Returns false. By then the queued job has already completed, without success.
            Assert.False(printer.PrinterConnection.ExecutePrinterJob(null, true));
            Assert.True(queuedCompleted);
            Assert.False(queued.Succeeded);
            Host.PrinterManagerInstance.RemoveItem(printer, false);
        }
    }
}
