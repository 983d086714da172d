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

namespace NorleRio.Orion.Server.Tests
{
    /// <summary>
    /// Orion's Host started as MainForm starts it, in the test's own installation (bin/Orion/Bin), on one UI thread
    /// with a main window and the print-station and connection panels, and a printer stand-in registered in a print
    /// station with one surface "Front". The server forms are created as MainForm.ServerModules creates them once the feature
    /// licence check passed. Message boxes are answered (queued answers first, then Yes/OK) and their texts kept;
    /// a dialog a step opens is handed to the test's driver. Shared by the auto data and REST API server tests.
    /// </summary>
    public abstract class ServerHostFixture : IDisposable
    {
        private Form _main;
        private readonly List<KeyValuePair<Type, Action<Form>>> _drivers = new List<KeyValuePair<Type, Action<Form>>>();

        public List<string> Prompts { get; } = new List<string>();
        public Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();
        /// <summary>Lines the printer logged: commands received ("addr:port &lt; D..."), prints made.</summary>
        public List<string> PrinterLog { get; } = new List<string>();
        public StandInHost StandIn { get; private set; }
        public PrinterModel Printer { get; private set; }
        public PrintNodeModel Station { get; private set; }
        public string Folder { get; private set; }

        protected ServerHostFixture(string address, int port, string serial)
        {
            Folder = Path.Combine(Path.GetTempPath(), "orion-server-" + Guid.NewGuid().ToString("N"));
            StandIn = new StandInHost(new[] { new PrinterSettings { Address = address, TcpPort = port, UdpPort = 46800 + port % 100,
                Serial = serial, PrintInterval = 300, Folder = Path.Combine(Folder, "printer") } }, null, line => { lock (PrinterLog) PrinterLog.Add(line); });
            StandIn.Start();

            Exception error = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    StartHost(address, port, serial);
                    System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                    answer.Tick += (s, e) => AnswerDialogs();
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

        private void StartHost(string address, int port, string serial)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                File.Delete(Path.Combine(bin, file));
            foreach (string folder in new[] { "PrintNode", "Temp", "Log" })
                if (Directory.Exists(Path.Combine(root, folder))) Directory.Delete(Path.Combine(root, folder), true);
            Host host = Host.GetInstance();
            host.LoadRootAndLanguageSettings();
            host.LoadAppSettings();
            host.CheckAppFilesAndFolders(null);
            host.LoadAppData(null, true);
            // The licence as MainForm.CheckLicense reads it (the stand-in refuses: trial state, one printer at a time).
            NLSV10LicenseHelper.Initialize(Host.LogFolder, Host.BinFolder);
            NLSV10LicenseHelper.CheckLicenseStatus();

            _main = new Form { Icon = SystemIcons.Application, Text = "Orion", Size = new Size(900, 600) };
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
            Host.Settings.StartIP = Host.Settings.EndIP = address;
            Host.Settings.PrinterPort = port;
            Printer = new PrinterModel();
            Printer.Id = Printer.SerialNo = serial;
            Printer.IP = address;
            Printer.Port = port;
            Printer.PrinterType = PrinterModel.RetrievePrinterType(serial, null);
            Printer.UpdatePrinterPrintheadJetsAndType(0, null);
            Host.PrinterManagerInstance.CopyDefaultConfigurationFile(Printer, true);
            Printer.Configuration.SetProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "true_type_support", true);
            Host.PrinterManagerInstance.UpdateItem(Printer, true);

            SubstrateModel substrate = new SubstrateModel(SubstrateSurfaceEnum.Front, "Front", 4.0, 1.0);
            substrate.AddPrinthead(Printer.Printheads[0], 0.0, 0);
            Station = new PrintNodeModel();
            Station.Name = "Line " + serial;
            Station.Substrates.Add(substrate);
            Station.SyncDimensionsFromSubstrate(substrate);
            Host.PrintNodeManagerInstance.AddItem(Station);
            Host.PrintNodeManagerInstance.Save();
            Prepare();
        }

        /// <summary>The server's own data, made on the UI thread once the host is up.</summary>
        protected abstract void Prepare();

        private void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    lock (Prompts) Prompts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
                    continue;
                }
                int i = _drivers.FindIndex(d => d.Key == form.GetType());
                if (i < 0) continue;
                Action<Form> drive = _drivers[i].Value;
                _drivers.RemoveAt(i);
                drive(form);
            }
        }

        /// <summary>The next dialog of type T that is shown is handed to drive (which closes it).</summary>
        public void WhenShown<T>(Action<T> drive) where T : Form
        {
            Run(() => _drivers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => drive((T)f))));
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

        /// <summary>A button press that may open a dialog: queued on the UI thread, not waited for.</summary>
        public void Press(Form form, string button)
        {
            _main.BeginInvoke((Action)(() => Field<Button>(form, button).PerformClick()));
        }

        /// <summary>A server form made and shown on the UI thread, in the background as MainForm.ServerModules shows it.</summary>
        public T Show<T>() where T : Form, new()
        {
            return Run(() => { T form = new T(); form.MinimizeBox = true; form.Show(_main); return form; });
        }

        /// <summary>A designer field or private member of a form.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>The printer's commands received so far that start with prefix (e.g. "D" for auto data).</summary>
        public List<string> Received(string prefix)
        {
            string mark = " < " + prefix;
            lock (PrinterLog) return PrinterLog.Where(l => l.Contains(mark)).Select(l => l.Substring(l.IndexOf(mark) + 3).Split('\n')[0]).ToList();
        }

        /// <summary>Commands typed at the printer (one line each); the "ACK-" answers returned.</summary>
        public string[] PrinterCommands(params string[] commands)
        {
            PrinterSettings s = StandIn.Printers[0].Settings;
            using (TcpClient client = new TcpClient(s.Address, s.TcpPort))
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\n", AutoFlush = true })
            {
                reader.ReadLine();
                return commands.Select(c => { writer.WriteLine(c); return reader.ReadLine(); }).ToArray();
            }
        }

        public void Dispose()
        {
            StandIn.Stop();
        }
    }
}
