using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NorleRio.PrintMonitor.Model;
using PrinterStandIn;
using Xunit;

namespace NorleRio.PrintMonitor.Tests
{
    /// <summary>
    /// PrintMonitor's host set up as MainForm_Load does (settings, printer types), with one printer
    /// stand-in on 127.0.0.9 (the FTP port is always 21, so an address of its own keeps it apart from
    /// stand-ins that tries run on 127.0.0.1 and 127.0.0.2) registered as a printer and print station.
    /// The print queue classes are internal to the program, so they are reached by name.
    /// </summary>
    public class PrintMonitorFixture : IDisposable
    {
        /// <summary>
        /// The assembly that holds Host; internal types such as PrintDocManager and OrionLib are
        /// looked up in it by their full names.
        /// </summary>
        public static readonly Assembly App = typeof(Host).Assembly;
        public const string Address = "127.0.0.9";
        public StandInHost StandIn { get; private set; }
        public StandInPrinter Printer { get { return StandIn.Printers[0]; } }
        public PrintStationModel Station { get; private set; }
        public string Root { get; private set; }

        public PrintMonitorFixture()
        {
            // The "N" format makes a GUID of 32 hex digits with no hyphens, so every fixture gets
            // its own folder; Dispose deletes it recursively.
            Root = Path.Combine(Path.GetTempPath(), "PMTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            PrinterSettings settings = new PrinterSettings
            {
                Address = Address,
                TcpPort = FreePort(),
                UdpPort = FreePort(),
                PrintInterval = 200,
            };
            // PrintMonitor's printers use the FTP port 21 (FtpWebRequestConnection's default).
            StandIn = new StandInHost(new[] { settings }, Root);
            StandIn.Start();

            // PrintMonitor takes its installation folder from the registry value the installer
            // writes (else from the running executable, here the test host): it points at the
            // test output's layout for as long as Host reads it.
            string install = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            // CreateSubKey opens the key or creates it, and writing under LocalMachine needs
            // rights to do so.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\NorleRio\Print Monitor"))
            {
                // A null result means the value did not exist, so after GetInstance the value is
                // deleted rather than set back.
                object oldRoot = key.GetValue("root");
                key.SetValue("root", install);
                // A plain Form that is never shown; it serves as the main window passed to
                // OrionLib.Initialize, and a test can swap it out.
                Host.MainWindow = new Form();
                Host host = Host.GetInstance();
                if (oldRoot != null) key.SetValue("root", oldRoot); else key.DeleteValue("root");
                host.LoadAppSettings();
            }
            // A printer is found again before each job by an IP scan (UDP multicast finds no adapter under Mono).
            Host.Settings.ScanIPMode = true;
            Host.Settings.StartIP = Host.Settings.EndIP = Address;
            Host.Settings.PrinterPort = settings.TcpPort;
            PrinterTypeManager.GetInstance().Load(Host.PrinterTypeFolder + "PrinterTypes.Setting");
            PrintheadTypeManager.GetInstance().Load(Host.PrinterTypeFolder + "PrintheadTypes.Setting");
            // OrionLib is internal, so its static Initialize is invoked with a null target and
            // receives the main window, the app folder and the language.
            App.GetType("NorleRio.PrintMonitor.OrionLib").GetMethod("Initialize").Invoke(null, new object[] { Host.MainWindow, Host.AppFolder, Host.Language });

            PrinterModel printer = new PrinterModel();
            printer.SerialNo = settings.Serial;
            printer.PrettyName = settings.Name;
            printer.IP = Address;
            printer.Port = settings.TcpPort;
            printer.Heads = settings.Heads;
            printer.Initialize();
            Host.PrinterManagerInstance.AddOrUpdateItem(printer);
            Station = PrintStationModel.CreateFromPrinter(printer);
            Station.SaveImageForReference = false;
        }

        public static int FreePort()
        {
            // Port 0 asks the system for any free port; the listener is then stopped so that the
            // caller can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A new PrintDocManager; in debug mode its worker is not started. The worker runs for the
        /// program's lifetime, so it is started outside the test framework's synchronization
        /// context, which would wait for it to end.
        /// </summary>
        public object NewDocManager(bool debugMode)
        {
            // Passing true lets Activator use a non-public parameterless constructor.
            object manager = Activator.CreateInstance(App.GetType("NorleRio.PrintMonitor.Model.PrintDocManager"), true);
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                Call(manager, "Initialize", debugMode);
            }
            finally
            {
                // The caller's context is restored in finally, so it comes back even if Initialize
                // throws.
                SynchronizationContext.SetSynchronizationContext(context);
            }
            return manager;
        }

        public static object Call(object target, string method, params object[] args)
        {
            // Finds an instance method by name, public or not; GetMethod throws
            // AmbiguousMatchException when the name is overloaded and returns null when there is
            // no match.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        public static object Get(object target, string property)
        {
            // The property counterpart of Call, with the same lookup by name across public and
            // non-public members.
            return target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>The documents in the queue (its private list).</summary>
        public static IList Docs(object manager)
        {
            // The reference to the manager's own list is returned, so counts read through it
            // follow the items as the worker, a watcher or a server adds them.
            return (IList)manager.GetType().GetField("_printDocList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
        }

        /// <summary>
        /// Polls every 100 ms and returns true as soon as the condition holds, without sleeping if
        /// it already holds; a 5000 ms limit allows about 50 checks before it returns false.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>An image document: INI file with its document section and one page.</summary>
        public string WriteImageDoc(string name, Action<string> writePage)
        {
            // Each document gets a folder of its own, so every page can be named page1.png without
            // two documents clashing.
            string folder = Path.Combine(Root, "docs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            writePage(Path.Combine(folder, "page1.png"));
            string ini = Path.Combine(folder, name + ".ini");
            // The page is named relative to the INI file; Copies=2 is why the image test expects
            // exactly two prints.
            File.WriteAllText(ini, "[Document]\r\nName=" + name + "\r\nMachineName=HOST1\r\nCopies=2\r\n[Pages]\r\nPage1=page1.png\r\n");
            return ini;
        }

        /// <summary>Sends one command line to the stand-in's command port and returns the reply.</summary>
        public string Command(string command)
        {
            using (TcpClient client = new TcpClient(Address, Printer.Settings.TcpPort))
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            {
                reader.ReadLine();
                byte[] bytes = Encoding.UTF8.GetBytes(command + "\n");
                client.GetStream().Write(bytes, 0, bytes.Length);
                return reader.ReadLine();
            }
        }

        public void Dispose()
        {
            StandIn.Dispose();
            // Errors while deleting are swallowed, so a locked file cannot make disposal fail.
            try { Directory.Delete(Root, true); } catch { }
        }
    }

    /// <summary>
    /// Every test makes a fresh manager, so index 0 of Docs is the document that test added.
    /// </summary>
    public class PrintQueueTests : IClassFixture<PrintMonitorFixture>
    {
        private readonly PrintMonitorFixture _f;

        public PrintQueueTests(PrintMonitorFixture fixture)
        {
            _f = fixture;
        }

        private static string StatusOf(object doc)
        {
            // The status enum is compared by its name, such as "Complete", "Error", "Waiting" or
            // "Printing".
            return PrintMonitorFixture.Get(doc, "PrintStatus").ToString();
        }

        [Fact]
        public void QueuedZplDocumentIsBuiltOnThePrinterAndPrints()
        {
            // Outside debug mode the manager's worker runs and prints the document on its own.
            object manager = _f.NewDocManager(false);
            string folder = Path.Combine(_f.Root, "zpl");
            Directory.CreateDirectory(folder);
            string zpl = Path.Combine(folder, "SHIP1.ZPL");
            // A text field: drawn in the installed TrueType face, printed in the shipped printer font.
            File.WriteAllText(zpl, "^XA^FO50,50^A0N,40,40^FDSHIP 42^FS^XZ");

            PrintMonitorFixture.Call(manager, "AddItem_ZplFile", zpl, _f.Station);
            object doc = PrintMonitorFixture.Docs(manager)[0];
            // Either final state ends the wait early, and the next assertion shows ErrorMessage if
            // the job failed.
            Assert.True(PrintMonitorFixture.WaitFor(() => StatusOf(doc) == "Complete" || StatusOf(doc) == "Error", 60000));
            Assert.True(StatusOf(doc) == "Complete", (string)PrintMonitorFixture.Get(doc, "ErrorMessage"));
            // The message built on the printer carries the ZPL file's name without its extension.
            Assert.Equal("SHIP1", _f.Printer.LastBuiltMessage);

            // The count is taken before the trigger goes on, so only an increase is checked; the
            // trigger is turned off afterwards so later tests find it off.
            long prints = _f.Printer.TotalPrints;
            Assert.Equal("ACK-PRINT_TRIGGER=ON", _f.Command("PRINT_TRIGGER=ON"));
            Assert.True(PrintMonitorFixture.WaitFor(() => _f.Printer.TotalPrints > prints, 5000));
            _f.Command("PRINT_TRIGGER=OFF");
        }

        [Fact]
        public void QueuedImageDocumentIsSentAsAutoDataAndPrintsItsCopies()
        {
            File.WriteAllText(Path.Combine(_f.Printer.Folder, "messages", "DefaultAD.orion"), "template");
            _f.Station.SetPrinterTplMessageMode(_f.Station.GetPrinter(0), PrintStationModel.TemplateMessageModeEnum.Printer);
            object manager = _f.NewDocManager(false);
            string ini = _f.WriteImageDoc("Label42", file =>
            {
                using (Bitmap page = new Bitmap(300, 100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Black, 10, 10, 100, 50);
                    page.SetResolution(300, 300);
                    page.Save(file, ImageFormat.Png);
                }
            });

            PrintMonitorFixture.Call(manager, "AddItem_ImageDoc", ini, _f.Station, null);
            object doc = PrintMonitorFixture.Docs(manager)[0];
            // Waits until the job has left both Waiting and Printing, whatever state it ends in.
            Assert.True(PrintMonitorFixture.WaitFor(() => StatusOf(doc) != "Waiting" && StatusOf(doc) != "Printing", 30000));
            Assert.Equal("Complete", StatusOf(doc));
            Assert.Equal("DefaultAD", _f.Printer.LastBuiltMessage);
            string[] images = Directory.GetFiles(Path.Combine(_f.Printer.Folder, "autodata"), "__PM__*.bmp");
            Assert.Single(images);

            // The record (one image, two copies) prints twice once the trigger is on.
            long prints = _f.Printer.TotalPrints;
            _f.Command("PRINT_TRIGGER=ON");
            Assert.True(PrintMonitorFixture.WaitFor(() => _f.Printer.TotalPrints >= prints + 2, 5000));
            // The pause gives time for any print beyond the two copies to happen, so the exact
            // check below would catch a third.
            Thread.Sleep(600);
            _f.Command("PRINT_TRIGGER=OFF");
            Assert.Equal(prints + 2, _f.Printer.TotalPrints);
        }

        [Fact]
        public void CutZonesAreLeftBlankAndTheRestPrints()
        {
            File.WriteAllText(Path.Combine(_f.Printer.Folder, "messages", "DefaultAD.orion"), "template");
            _f.Station.SetPrinterTplMessageMode(_f.Station.GetPrinter(0), PrintStationModel.TemplateMessageModeEnum.Printer);
            // The first head's cut zones and the station offset are shared fixture state, so the
            // finally block undoes both.
            PrintheadInfo head = _f.Station.PrintheadInfoList[0];
            // The head prints the page from row 10 on; one cut zone covers page rows 0 to 19, one
            // columns 33 and 34 of page rows 30 to 39.
            _f.Station.VerticalOffset = 10;
            head.PrintCutZoneList.Add(new PrintCutZone(false, ZoneTypeEnum.Rectangle, new Rectangle(0, 0, 300, 20)));
            head.PrintCutZoneList.Add(new PrintCutZone(false, ZoneTypeEnum.Rectangle, new Rectangle(33, 30, 2, 10)));
            string autodata = Path.Combine(_f.Printer.Folder, "autodata");
            // Bitmaps already present are remembered, so only files made by this job are counted
            // and deleted.
            List<string> before = new List<string>(Directory.GetFiles(autodata, "__PM__*.bmp"));
            List<string> sent = new List<string>();
            try
            {
                // In debug mode no worker runs; the status is checked right after ManualPrintItem,
                // which relies on the call finishing the job before it returns.
                object manager = _f.NewDocManager(true);
                string ini = _f.WriteImageDoc("Cut", file =>
                {
                    using (Bitmap page = new Bitmap(300, 100))
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        g.FillRectangle(Brushes.Black, 10, 10, 100, 50);
                        page.SetResolution(300, 300);
                        page.Save(file, ImageFormat.Png);
                    }
                });

                PrintMonitorFixture.Call(manager, "AddItem_ImageDoc", ini, _f.Station, null);
                object doc = PrintMonitorFixture.Docs(manager)[0];
                PrintMonitorFixture.Call(manager, "ManualPrintItem", doc);
                Assert.True(StatusOf(doc) == "Complete", (string)PrintMonitorFixture.Get(doc, "ErrorMessage"));

                sent.AddRange(Directory.GetFiles(autodata, "__PM__*.bmp"));
                // Removing every file that was present before leaves only the ones this job sent.
                sent.RemoveAll(before.Contains);
                Assert.Single(sent);
                using (Bitmap image = new Bitmap(sent[0]))
                {
                    // Image row 0 is page row 10: rows 0 to 9 are cut, the box goes on below them.
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(50, 5).ToArgb());
                    // Image row 20 is page row 30, inside the box (columns 10 to 109, page rows 10
                    // to 59), so the pixel is black.
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixel(50, 20).ToArgb());
                    // Image row 25 is page row 35, and column 34 lies in the second cut zone
                    // (columns 33 and 34, rows 30 to 39), so it is white; columns 38 and 41 fall
                    // outside it and stay black.
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(34, 25).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixel(38, 25).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixel(41, 25).ToArgb());
                }
            }
            finally
            {
                head.PrintCutZoneList.Clear();
                _f.Station.VerticalOffset = 0;
                // Only the bitmaps this job created are deleted.
                sent.ForEach(File.Delete);
            }
        }

        [Fact]
        public void WatchedFolderQueuesANewFile()
        {
            // In debug mode no worker takes the document, so it stays Waiting once it is queued.
            object manager = _f.NewDocManager(true);
            string folder = Path.Combine(_f.Root, "watch");
            Directory.CreateDirectory(folder);
            _f.Station.ZplFileFolder = folder;
            // The constructor is non-public and takes the manager, so the binding flags and the
            // argument array select it.
            object watchers = Activator.CreateInstance(PrintMonitorFixture.App.GetType("NorleRio.PrintMonitor.Model.PrintFileWatcherManager"),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { manager }, null);
            // The watcher hands its events to Host.MainWindow's thread, which has no message loop
            // here, so the test takes them on the watcher's own thread.
            Form mainWindow = Host.MainWindow;
            Host.MainWindow = null;
            PrintMonitorFixture.Call(watchers, "AddItem", _f.Station, false);
            // The window is put back right after AddItem, so the rest of the fixture still has its
            // main window.
            Host.MainWindow = mainWindow;
            try
            {
                File.WriteAllText(Path.Combine(folder, "LABEL7.ZPL"), "^XA^FDLABEL 7^FS^XZ");
                // A file that is not ZPL is written alongside the label; the later Single check
                // shows it is not queued.
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a label");

                Assert.True(PrintMonitorFixture.WaitFor(() => PrintMonitorFixture.Docs(manager).Count > 0, 10000));
                // The extra pause gives a second, unwanted document time to appear before the
                // count is checked.
                Thread.Sleep(500);
                IList docs = PrintMonitorFixture.Docs(manager);
                Assert.Single(docs);
                Assert.Equal("LABEL7.ZPL", PrintMonitorFixture.Get(docs[0], "DocName"));
                Assert.Equal("Waiting", StatusOf(docs[0]));
            }
            finally
            {
                // The watchers are cleared even when an assertion fails.
                PrintMonitorFixture.Call(watchers, "Clear");
            }
        }

        [Fact]
        public void TcpPrintServerQueuesAJobFromAClientThatClosesTheConnection()
        {
            object manager = _f.NewDocManager(true);
            int port = PrintMonitorFixture.FreePort();
            _f.Station.EnableTcpPrint = true;
            _f.Station.TcpPrintPort = port;
            PrintStationManager stations = PrintStationManager.GetInstance();
            // The station is added to PrintStationManager only once, because the fixture and its
            // station persist across tests.
            if (stations.GetItem(_f.Station.Id) == null) stations.AddItem(_f.Station);
            object servers = Activator.CreateInstance(PrintMonitorFixture.App.GetType("NorleRio.PrintMonitor.Model.TcpPrintServerManager"),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { PrinterManager.GetInstance(), stations, manager }, null);
            PrintMonitorFixture.Call(servers, "UpdateTcpPrintServerList", new List<int> { port });
            try
            {
                TcpClient client = null;
                // Retries the connection until the server listens, for up to 5 s; a
                // SocketException means it is not listening yet.
                Assert.True(PrintMonitorFixture.WaitFor(() => { try { client = new TcpClient("127.0.0.1", port); return true; } catch (SocketException) { return false; } }, 5000));
                using (client)
                {
                    byte[] zpl = Encoding.ASCII.GetBytes("^XA^FO20,20^GB100,40,3^FS^XZ");
                    client.GetStream().Write(zpl, 0, zpl.Length);
                }

                // The job is queued once the client has closed, well before the 120 s receive timeout.
                Assert.True(PrintMonitorFixture.WaitFor(() => PrintMonitorFixture.Docs(manager).Count > 0, 10000));
                object doc = PrintMonitorFixture.Docs(manager)[0];
                Assert.Equal("Waiting", StatusOf(doc));
                // DocInfoFile names the file that holds the bytes the server received.
                string file = (string)PrintMonitorFixture.Get(doc, "DocInfoFile");
                Assert.Equal("^XA^FO20,20^GB100,40,3^FS^XZ", File.ReadAllText(file));
            }
            finally
            {
                PrintMonitorFixture.Call(servers, "ClearAllServers");
                // TCP printing is turned off again on the shared station; its port setting is left
                // as it is.
                _f.Station.EnableTcpPrint = false;
            }
        }

        [Fact]
        public void TcpPrintServerReceivesAJobAfterItIsStoppedAndStartedAgain()
        {
            int port = PrintMonitorFixture.FreePort();
            // The server is used on its own, without a manager, to check that it can listen again
            // after a restart.
            TcpPrintServer server = new TcpPrintServer(port);
            string received = null;
            // The event data is an object array whose element 3 is the path of the received file,
            // which is read below.
            server.TcpPrintFileReceived += (sender, e) => received = (string)((object[])((NorleRio.Orion.Model.DataEventArgs)e).Data)[3];
            server.StartServer();
            server.StopServer();
            server.StartServer();
            try
            {
                TcpClient client = null;
                Assert.True(PrintMonitorFixture.WaitFor(() => { try { client = new TcpClient("127.0.0.1", port); return true; } catch (SocketException) { return false; } }, 5000));
                using (client)
                {
                    byte[] zpl = Encoding.ASCII.GetBytes("^XA^FDAGAIN^FS^XZ");
                    client.GetStream().Write(zpl, 0, zpl.Length);
                }

                // The second start listens again, so the job is received.
                Assert.True(PrintMonitorFixture.WaitFor(() => received != null, 10000));
                Assert.Equal("^XA^FDAGAIN^FS^XZ", File.ReadAllText(received));
            }
            finally
            {
                server.StopServer();
            }
        }

        [Fact]
        public void UnreadablePageEndsTheJobInErrorWithoutSendingAnything()
        {
            object manager = _f.NewDocManager(true);
            // Four arbitrary bytes are not a valid PNG, so the page cannot be read.
            string ini = _f.WriteImageDoc("Broken", file => File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4 }));
            // All files in autodata are counted, not only bitmaps, so any file the job writes
            // would change the count.
            int before = Directory.GetFiles(Path.Combine(_f.Printer.Folder, "autodata")).Length;

            PrintMonitorFixture.Call(manager, "AddItem_ImageDoc", ini, _f.Station, null);
            object doc = PrintMonitorFixture.Docs(manager)[0];
            PrintMonitorFixture.Call(manager, "ManualPrintItem", doc);

            Assert.Equal("Error", StatusOf(doc));
            Assert.Contains("page1.png", (string)PrintMonitorFixture.Get(doc, "ErrorMessage"));
            // After the error the job can still be resumed.
            Assert.True((bool)PrintMonitorFixture.Get(doc, "CanResume"));
            Assert.Equal(before, Directory.GetFiles(Path.Combine(_f.Printer.Folder, "autodata")).Length);
        }
    }
}
