using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using PrinterStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.UIOperatorTablet.Tests
{
    /// <summary>
    /// Orion's Host started as MainForm starts it, in the test's own installation (bin/Orion/Bin), on one UI thread
    /// with a main window and the print-station and connection panels; two printer stand-ins registered in Orion
    /// (a CoPilot on 127.0.0.31 and a CIJ printer on 127.0.0.32, default command and FTP ports) and found by the
    /// IP-range search. Message boxes are answered (Yes/OK unless an answer is queued) and their texts kept.
    /// </summary>
    public class TabletFixture : IDisposable
    {
        public const string CoPilotSerial = "CP2401031", CijSerial = "CJ2401032";

        private Form _main;

        public List<string> Prompts { get; } = new List<string>();
        public Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();
        public StandInHost StandIn { get; private set; }
        public string Folder { get; private set; }

        public TabletFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "orion-tablet-" + Guid.NewGuid().ToString("N"));
            StandIn = new StandInHost(new[]
            {
                new PrinterSettings { Address = "127.0.0.31", UdpPort = 46831, Serial = CoPilotSerial, Folder = Path.Combine(Folder, "cp") },
                new PrinterSettings { Address = "127.0.0.32", UdpPort = 46832, Serial = CijSerial, PrinterType = "CIJ", PrintheadType = "CIJ32",
                    Jets = 32, Name = "CIJ Stand-in", Folder = Path.Combine(Folder, "cij") },
            }, null, Environment.GetEnvironmentVariable("SCRATCHLOG") != null ? (Action<string>)(x => Console.Error.WriteLine("SI " + x)) : null);
            StandIn.Start();

            Exception error = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    StartHost();
                    System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                    answer.Tick += (s, e) => AnswerMessageBoxes();
                    answer.Start();
                    _main.Load += (s, e) => ready.Set();
                    Application.Run(_main);
                }
                catch (Exception ex)
                {
                    error = ex;
                    ready.Set();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            if (error != null) throw new InvalidOperationException("Orion host did not start", error);
        }

        private void StartHost()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            Environment.CurrentDirectory = bin;
            foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                File.Delete(Path.Combine(bin, file));
            foreach (string folder in new[] { "PrintNode", "Temp" })
                if (Directory.Exists(Path.Combine(root, folder))) Directory.Delete(Path.Combine(root, folder), true);
            Host host = Host.GetInstance();
            host.LoadRootAndLanguageSettings();
            host.LoadAppSettings();
            host.CheckAppFilesAndFolders(null);
            host.LoadAppData(null, true);

            _main = new Form { Icon = SystemIcons.Application, Text = "Orion", Size = new Size(1200, 900) };
            Host.MainWindow = _main;
            C1.Win.C1Command.C1DockingTab mdiTab = new C1.Win.C1Command.C1DockingTab { Dock = DockStyle.Right, Width = 400 };
            _main.Controls.Add(mdiTab);
            DocumentContainer documents = new DocumentContainer();
            documents.Initialize(mdiTab);
            Host.DocumentContainer = documents;
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            _main.Controls.Add(tabs);
            TabPage nodesPage = new TabPage("Print stations"), connectionsPage = new TabPage("Connections");
            tabs.TabPages.AddRange(new[] { nodesPage, connectionsPage });
            IPluginPanelChild nodes = UIFactory.CreatePrintNodesForm();
            IPluginPanelChild connections = UIFactory.CreatePrinterConnectionsForm();
            connections.PlugIn(connectionsPage.Controls, Host.PrinterManagerInstance, nodes, documents);
            Host.PrinterConnectionPanelInstance = connections as IPrinterConnectionPanel;
            nodes.PlugIn(nodesPage.Controls, Host.PrintNodeManagerInstance, Host.PrinterManagerInstance, Host.PrinterConnectionPanelInstance, documents);
            Host.PrintNodePanelInstance = nodes as IPrintNodePanel;

            // Printers are found by the IP-range search (Mono's adapters report no multicast address).
            Host.Settings.ScanIPMode = true;
            Host.Settings.StartIP = "127.0.0.31";
            Host.Settings.EndIP = "127.0.0.32";
            foreach (StandInPrinter standIn in StandIn.Printers)
            {
                PrinterModel printer = new PrinterModel();
                printer.Id = printer.SerialNo = standIn.Settings.Serial;
                printer.IP = standIn.Settings.Address;
                printer.Port = standIn.Settings.TcpPort;
                printer.PrinterType = PrinterModel.RetrievePrinterType(printer.SerialNo, null);
                printer.UpdatePrinterPrintheadJetsAndType(0, null);
                Host.PrinterManagerInstance.CopyDefaultConfigurationFile(printer, true);
                printer.Configuration.SetProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "true_type_support", true);
                Host.PrinterManagerInstance.UpdateItem(printer, true);
            }

            // A print station with the CoPilot's head, for the print-station monitor list.
            SubstrateModel substrate = new SubstrateModel(SubstrateSurfaceEnum.Front, "Front", 4.0, 1.0);
            substrate.AddPrinthead(Printer(CoPilotSerial).Printheads[0], 0.0, 0);
            Station = new PrintNodeModel();
            Station.Name = "Line 1";
            Station.Substrates.Add(substrate);
            Station.SyncDimensionsFromSubstrate(substrate);
            Host.PrintNodeManagerInstance.AddItem(Station);
            Host.PrintNodeManagerInstance.Save();
        }

        public PrintNodeModel Station { get; private set; }

        private void AnswerMessageBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.Visible && form.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    lock (Prompts) Prompts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
                }
            }
        }

        public Form MainWindow { get { return _main; } }

        public PrinterModel Printer(string serial)
        {
            return Host.PrinterManagerInstance.GetItem(serial);
        }

        public StandInPrinter StandInPrinter(string serial)
        {
            return StandIn.Printers.First(p => p.Settings.Serial == serial);
        }

        /// <summary>Commands typed at a printer (as TcpUtility sends them): one line each, the "ACK-" answers returned.</summary>
        public string[] PrinterCommands(string serial, params string[] commands)
        {
            PrinterSettings printer = StandInPrinter(serial).Settings;
            using (TcpClient client = new TcpClient(printer.Address, printer.TcpPort))
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\n", AutoFlush = true })
            {
                reader.ReadLine();
                return commands.Select(c => { writer.WriteLine(c); return reader.ReadLine(); }).ToArray();
            }
        }

        /// <summary>Runs the step on the UI thread; exceptions come back to the test.</summary>
        public T Run<T>(Func<T> step)
        {
            return (T)_main.Invoke(step);
        }

        public void Run(Action step)
        {
            _main.Invoke(step);
        }

        /// <summary>Starts a step that opens a modal dialog (a button press) without waiting for it.</summary>
        public void Press(Action step)
        {
            _main.BeginInvoke(step);
        }

        /// <summary>Waits until the condition (checked on the UI thread) holds.</summary>
        public void WaitUntil(Func<bool> condition, string what, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("Waited in vain for " + what + "; prompts: " + string.Join(" | ", Prompts));
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits for a shown form of type T (a dialog a step opened).</summary>
        public T WaitForm<T>(int seconds = 30) where T : Form
        {
            T form = null;
            WaitUntil(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, typeof(T).Name, seconds);
            return form;
        }

        /// <summary>A designer field of a form or control (the tests set inputs and press buttons as a user does).</summary>
        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                type = type.BaseType;
            }
            return (T)field.GetValue(owner);
        }

        /// <summary>Calls a (private) handler or method of a form by name.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        public void Dispose()
        {
            StandIn.Stop();
        }
    }

    [CollectionDefinition("Operator tablet")]
    public class TabletCollection : ICollectionFixture<TabletFixture>
    {
    }
}
