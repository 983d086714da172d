using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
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
            }, null);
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
            // As a window manager does, the newest dialog gets the focus (Mono refuses to close a dialog while another
            // modal form is the active one).
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.TopLevel && f.Modal);
            if (top != null && Form.ActiveForm != top) top.Activate();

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
                if (DateTime.Now > end)
                    throw new TimeoutException("Waited in vain for " + what + "; prompts: " + string.Join(" | ", Prompts) + "; windows: "
                        + string.Join(", ", Run(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.TopLevel).Select(f => f.GetType().Name).ToArray())));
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

        /// <summary>
        /// The tablet as MainForm.StartOperatorMode_TabletOperatorMode_Sub opens it (behind the licence check), with the
        /// printer picked in its printer selector once the selector's search has listed the stand-ins.
        /// </summary>
        public OperatorTabletForm OpenTablet(string serial, object hostRibbon = null)
        {
            OperatorTabletForm tablet = null;
            Press(() =>
            {
                tablet = new OperatorTabletForm(hostRibbon ?? new C1.Win.C1Ribbon.C1Ribbon());
                tablet.SetLastConnectedPrinter(null, false);
                tablet.ShowDialog(_main);
            });
            PrinterSelectorForm selector = WaitForm<PrinterSelectorForm>();
            ListView printers = Field<ListView>(selector, "printersListView");
            WaitUntil(() => printers.Items.Count == StandIn.Printers.Count, "the printers listed", 60);
            Run(() =>
            {
                foreach (ListViewItem item in printers.Items)
                    item.Selected = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(sub => sub.Text == serial);
                Call(selector, "okButton_Click", null, EventArgs.Empty);
            });
            WaitUntil(() => Field<PrinterModel>(tablet, "_printer") != null && Field<System.Windows.Forms.Timer>(tablet, "mainTimer").Enabled, "the connection", 60);
            return tablet;
        }

        public void CloseTablet(OperatorTabletForm tablet)
        {
            // The tablet is disabled while a printer job runs (Mono ignores a close sent to a disabled form).
            WaitUntil(() => tablet.Enabled, "the tablet usable");
            Run(() => Call(tablet, "CloseForm"));
            WaitUntil(() => !tablet.Visible, "the tablet closed");
        }

        /// <summary>Shows a page of the tablet (homeRadioButton, messageRadioButton, settingRadioButton).</summary>
        public void ShowPage(OperatorTabletForm tablet, string radioButton)
        {
            Run(() => Call(tablet, "navigatorRadioButton_Clicked", Field<RadioButton>(tablet, radioButton), EventArgs.Empty));
        }

        /// <summary>Selects the message in the tablet's message list (the list is reloaded first).</summary>
        public void SelectMessage(OperatorTabletForm tablet, string name)
        {
            ShowPage(tablet, "messageRadioButton");
            Run(() => Call(tablet, "ReloadMessageList"));
            ListView list = Field<ListView>(tablet, "messageListView");
            // The tablet's pending jobs (status and list refreshes) reselect the printing message when they end.
            System.Collections.ICollection jobs = Field<System.Collections.ICollection>(tablet, "_jobQuene");
            WaitUntil(() => jobs.Count == 0 && list.Items.Cast<ListViewItem>().Any(i => i.Text == name), "the message " + name + " listed");
            Run(() => { foreach (ListViewItem item in list.Items) item.Selected = item.Text == name; });
        }

        /// <summary>
        /// A message made in Orion for the printer (a text "LOT" and a user-data text "Batch", optionally a counter),
        /// saved and sent to the printer's message folder.
        /// </summary>
        public void SendMessage(string serial, string name, bool counter = false)
        {
            PrinterModel printer = Printer(serial);
            Run(() =>
            {
                PrintNodeModel node = new PrintNodeModel();
                node.SubstrateType = SubstrateTypeManager.SubstrateTypes[0];
                node.AddSubstrate(SubstrateSurfaceEnum.Front, 15, 6);
                node.Substrates[0].AddPrinthead(printer.Printheads[0], 0, 0);
                MessageModel message = new MessageModel();
                message.NewMessage(node, name);
                MessageModel.PrintheadData head = message.GetPrintheadData(printer.Printheads[0]);
                FontData font = Host.FontManagerInstance.CreateFontData(Host.FontManagerInstance.GetTrueTypeFont("DejaVu Sans"), 40);
                TextElementModel text = new TextElementModel(head);
                text.SetFontData(font);
                text.Data = "LOT";
                head.AddElement(text, false);
                TextElementModel user = new TextElementModel(head);
                user.SetFontData(font);
                user.Data = "0000";
                user.ElementType = ElementTypeEnum.UserData;
                user.UserDataPrompt = "Batch";
                user.UserDataLength = 8;
                user.Location = new Point(150, 0);
                head.AddElement(user, false);
                if (counter)
                {
                    CounterElementModel count = new CounterElementModel(head);
                    count.SetFontData(font);
                    count.Location = new Point(300, 0);
                    head.AddElement(count, false);
                }
                string file = Host.GetTempFolder() + name + ".orion";
                message.SaveAsFile(file);
                message.Close();
                Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(_main, printer, "Upload", name, PrinterConnectionModel.PrinterJobTypeEnum.UploadFile,
                    new[] { file, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + name + ".orion" });
            });
        }

        /// <summary>The file of a message on the stand-in printer.</summary>
        public string PrinterMessageFile(string serial, string name)
        {
            return Path.Combine(StandInPrinter(serial).Folder, "messages", name + ".orion");
        }

        /// <summary>Whether the message.xml of a message file holds the text.</summary>
        public static bool MessageHolds(string file, string text)
        {
            using (ZipArchive zip = ZipFile.OpenRead(file))
            using (StreamReader reader = new StreamReader(zip.GetEntry("message.xml").Open()))
                return reader.ReadToEnd().Contains(text);
        }

        /// <summary>Opens a setting panel of the tablet's setting list; returns the container once it read the printer.</summary>
        public PrinterSettingContainerForm OpenSetting(OperatorTabletForm tablet, string key, out IPrinterSettingPanel panel)
        {
            Press(() => Call(tablet, "PrinterSetting", key, new object[0]));
            PrinterSettingContainerForm container = WaitForm<PrinterSettingContainerForm>();
            IPrinterSettingPanel shown = panel = Field<IPrinterSettingPanel>(container, "_settingPanel");
            // The container disables the panel while it reads the printer's settings.
            WaitUntil(() => ((Control)shown).Enabled, key + " read");
            return container;
        }

        /// <summary>Presses OK on a setting panel and waits until it applied its data and closed.</summary>
        public void ApplySetting(PrinterSettingContainerForm container)
        {
            Run(() => Call(container, "okButton_Click", null, EventArgs.Empty));
            WaitUntil(() => !container.Visible, "the setting applied");
        }

        /// <summary>The operator holds Shift down (Mono's X11 keyboard state, which Control.ModifierKeys reads).</summary>
        public static void HoldShift(bool down)
        {
            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object keyboard = x11.GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            keys[(int)Keys.ShiftKey] = (byte)(down ? 0x80 : 0);
        }

        /// <summary>Picks a folder in the folder browser that a step opened, as a user would, and presses OK.</summary>
        public void PickFolder(string folder)
        {
            Form dialog = null;
            WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")) != null, "the folder browser");
            Run(() =>
            {
                FolderBrowserDialog browser = (FolderBrowserDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                browser.SelectedPath = folder;
                Descendants(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        public static IEnumerable<Control> Descendants(Control control)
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

    [CollectionDefinition("Operator tablet")]
    public class TabletCollection : ICollectionFixture<TabletFixture>
    {
    }
}
