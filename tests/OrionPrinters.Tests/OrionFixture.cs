using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using PrinterStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.Printers.Tests
{
    /// <summary>
    /// Orion's Host started as MainForm_Load starts it (behind the licence check: trial state), in the test's own
    /// installation (bin/Orion/Bin), on one UI thread with the print-station and connection panels; three CoPilot
    /// printer stand-ins on 127.0.0.41-43 (default ports). Message boxes are answered (Yes/OK unless an answer is
    /// queued) and their texts kept; a dialog a step opens is handed to the test's driver once it is shown.
    /// </summary>
    public class OrionFixture : IDisposable
    {
        public static readonly string[] Serials = { "CP2401041", "CP2401042", "CP2401043" };
        private Form _main;
        private readonly List<KeyValuePair<Type, Action<Form>>> _drivers = new List<KeyValuePair<Type, Action<Form>>>();

        public List<string> Prompts { get; } = new List<string>();
        public Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();
        public StandInHost StandIn { get; private set; }
        public PrintNodesPanelChildForm PrintNodes { get; private set; }
        public ConnectionMonitorPanelChildForm Connections { get; private set; }
        public string Root { get; private set; }

        public OrionFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "orion-printers-" + Guid.NewGuid().ToString("N"));
            StandIn = new StandInHost(Serials.Select((s, i) => new PrinterSettings { Address = "127.0.0.4" + (i + 1), UdpPort = 46841 + i,
                Serial = s, Name = "Stand-in " + (i + 1), PrintInterval = 300, Folder = Path.Combine(Root, s) }).ToArray(), null);
            StandIn.Start();
            Exception error = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    // As Program.Main does: an exception in a handler is reported, not the end of the program.
                    Application.ThreadException += (s, e) => { lock (Prompts) Prompts.Add(e.Exception.ToString()); };
                    StartHost();
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) => AnswerAndDrive();
                    timer.Start();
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
            Register("127.0.0.41", "127.0.0.42");
        }

        private void StartHost()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            Environment.CurrentDirectory = bin;
            foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                File.Delete(Path.Combine(bin, file));
            foreach (string folder in new[] { "PrintNode", "Temp", "Printer" })
                if (Directory.Exists(Path.Combine(root, folder))) Directory.Delete(Path.Combine(root, folder), true);
            Host host = Host.GetInstance();
            host.LoadRootAndLanguageSettings();
            host.LoadAppSettings();
            host.CheckAppFilesAndFolders(null);
            host.LoadAppData(null, true);
            NLSV10LicenseHelper.Initialize(Host.LogFolder, Host.BinFolder);
            NLSV10LicenseHelper.CheckLicenseStatus();
            // Printers are found by the IP-range search (Mono's adapters report no multicast address).
            Host.Settings.ScanIPMode = true;

            _main = new Form { Icon = SystemIcons.Application, Text = "Orion", Size = new Size(1200, 800) };
            Host.MainWindow = _main;
            C1.Win.C1Command.C1DockingTab mdiTab = new C1.Win.C1Command.C1DockingTab { Dock = DockStyle.Right, Width = 600 };
            _main.Controls.Add(mdiTab);
            DocumentContainer documents = new DocumentContainer();
            documents.Initialize(mdiTab);
            Host.DocumentContainer = documents;
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            _main.Controls.Add(split);
            Panel nodesPage = split.Panel1, connectionsPage = split.Panel2;
            IPluginPanelChild nodes = UIFactory.CreatePrintNodesForm();
            IPluginPanelChild connections = UIFactory.CreatePrinterConnectionsForm();
            connections.PlugIn(connectionsPage.Controls, Host.PrinterManagerInstance, nodes, documents);
            Host.PrinterConnectionPanelInstance = connections as IPrinterConnectionPanel;
            nodes.PlugIn(nodesPage.Controls, Host.PrintNodeManagerInstance, Host.PrinterManagerInstance, Host.PrinterConnectionPanelInstance, documents);
            Host.PrintNodePanelInstance = nodes as IPrintNodePanel;
            PrintNodes = (PrintNodesPanelChildForm)nodes;
            Connections = (ConnectionMonitorPanelChildForm)connections;
        }

        /// <summary>Registers the stand-in printers found by the IP-range search from first to last (the register dialog's Locate).</summary>
        public void Register(string first, string last, string extra = "")
        {
            Host.Settings.StartIP = first;
            Host.Settings.EndIP = last;
            Host.Settings.ExtraIPs = extra;
            PrinterRegisterForm form = null;
            WhenShown<PrinterRegisterForm>(f => Call(form = f, "locatePrinterButton_Click", null, EventArgs.Empty));
            new Thread(() =>
            {
                try { WaitUntil(() => form != null && Field<ListView>(form, "printersListView").Items.Count > 0, "the located printers"); }
                catch (TimeoutException) { }
                Run(() =>
                {
                    if (form == null) return;
                    foreach (ListViewItem item in Field<ListView>(form, "printersListView").Items) item.Checked = true;
                    Call(form, "okButton_Click", null, EventArgs.Empty);
                });
            }) { IsBackground = true }.Start();
            Run(() => Connections.RegisterPrinters(null));
        }

        /// <summary>A print station with a front substrate carrying the first head of each printer.</summary>
        public PrintNodeModel Station(string name, params PrinterModel[] printers)
        {
            return Run(() =>
            {
                PrintNodeModel node = new PrintNodeModel { Name = name, SubstrateType = SubstrateTypeManager.GetDefaultType(), Width = 8, Height = 4, Depth = 2 };
                node.AddSubstrate(SubstrateSurfaceEnum.Front, 8, 4);
                foreach (PrinterModel printer in printers) node.Substrates[0].AddPrinthead(printer.Printheads[0], 0, -1);
                Host.PrintNodeManagerInstance.AddItem(node);
                return node;
            });
        }

        /// <summary>A message of the station with one text on each head, saved in the station.</summary>
        public MessageModel Message(PrintNodeModel node, string name, string text)
        {
            return Run(() =>
            {
                MessageModel message = new MessageModel();
                message.NewMessage(node, name);
                FontData font = Host.FontManagerInstance.CreateFontData(Host.FontManagerInstance.GetTrueTypeFont("DejaVu Sans"), 40);
                foreach (PrintheadModel head in node.Substrates[0].Printheads)
                {
                    TextElementModel element = new TextElementModel(message.GetPrintheadData(head));
                    element.SetFontData(font);
                    element.Data = text;
                    message.GetPrintheadData(head).AddElement(element, false);
                }
                message.Save();
                message.Close();
                return message;
            });
        }

        /// <summary>Starts a step that opens a modal dialog without waiting for it.</summary>
        public void Press(Action step)
        {
            lock (Prompts) Prompts.Clear();
            _main.BeginInvoke((Action)(() => { try { step(); } catch (Exception e) { lock (Prompts) Prompts.Add(e.ToString()); } }));
        }

        public PrinterModel Printer(int index)
        {
            return Host.PrinterManagerInstance.GetItem(Serials[index]);
        }

        /// <summary>A command typed at a stand-in printer (as TcpUtility sends it); its answer.</summary>
        public string Command(int index, string command)
        {
            PrinterSettings printer = StandIn.Printers[index].Settings;
            using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient(printer.Address, printer.TcpPort))
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\n", AutoFlush = true })
            {
                reader.ReadLine();
                writer.WriteLine(command);
                return reader.ReadLine();
            }
        }

        public string PrinterFile(int index, string path)
        {
            return Path.Combine(StandIn.Printers[index].Folder, path);
        }

        private void AnswerAndDrive()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible) continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    lock (Prompts) Prompts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
                    continue;
                }
                int i = _drivers.FindIndex(d => d.Key.IsInstanceOfType(form));
                if (i < 0) continue;
                Action<Form> drive = _drivers[i].Value;
                _drivers.RemoveAt(i);
                _main.BeginInvoke(drive, form);   // a driver may open modal dialogs: the timer goes on answering meanwhile
            }
        }

        /// <summary>The next dialog of type T that is shown is handed to drive (which closes it).</summary>
        public void WhenShown<T>(Action<T> drive) where T : Form
        {
            _drivers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => drive((T)f)));
        }

        public T Run<T>(Func<T> step)
        {
            lock (Prompts) Prompts.Clear();
            return (T)_main.Invoke(step);
        }

        public void Run(Action step)
        {
            Run(() => { step(); return 0; });
        }

        /// <summary>Closes the open forms of type T, the newest first, and waits until they are gone.</summary>
        public void CloseAll<T>() where T : Form
        {
            WaitUntil(() =>
            {
                T top = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (top != null) top.Close();
                return top == null;
            }, "closing " + typeof(T).Name);
        }

        public Form MainWindow { get { return _main; } }

        /// <summary>Waits until the condition (checked on the UI thread) holds.</summary>
        public void WaitUntil(Func<bool> condition, string what, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!(bool)_main.Invoke(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("Waited in vain for " + what + "; prompts: " + string.Join(" | ", Prompts));
                Thread.Sleep(100);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        public static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child)) yield return grandChild;
            }
        }

        public void Dispose()
        {
            StandIn.Stop();
        }
    }

    [CollectionDefinition("Orion printers")]
    public class OrionPrintersCollection : ICollectionFixture<OrionFixture>
    {
    }
}
