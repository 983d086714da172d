/*
 * Starts the application's Host with a real WinForms message loop on a dedicated STA thread, next
 * to a StandInHost printer that listens on a loopback address, so UI tests can drive windows and
 * dialogs as a user would. The constructor starts the StandIn host first. The UI thread then runs
 * StartHost and Application.Run, and the test thread blocks until the main form's Load event
 * fires. Afterwards, tests move work onto the UI thread with Run (which waits) or Press (which
 * does not), poll with WaitUntil and WaitForm, and reach private controls through Field, Call and
 * PickFile. A 100 ms timer on the UI thread records and answers message boxes, using the shared
 * Prompts list and Answers queue.
 */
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

namespace NorleRio.Orion.DataSource.Tests
{
    /// <summary>
    /// Orion's Host started as MainForm starts it (behind the licence check) in the test's installation, on one UI
    /// thread with a main window, the message tabs and the print-station and connection panels; a printer stand-in
    /// (CoPilot, 127.0.0.51) registered in Orion and in a print station. Message boxes are answered (Yes/OK unless
    /// an answer is queued) and their texts kept.
    /// </summary>
    public class OrionFixture : IDisposable
    {
        /// <summary>
        /// The serial is both the printer's Id and its SerialNo. It is given to the StandIn host
        /// too, and the Printer property looks the printer up by it.
        /// </summary>
        public const string Serial = "CP2401051";

        /// <summary>
        /// The main form is created on the UI thread. Its controls may only be touched through Run
        /// or Press.
        /// </summary>
        private Form _main;

        /// <summary>
        /// The UI thread's timer appends to this list under a lock. WaitUntil adds its contents to
        /// the timeout message.
        /// </summary>
        public List<string> Prompts { get; } = new List<string>();
        /// <summary>
        /// Each message box takes the next queued answer. When the queue is empty it gets Yes.
        /// </summary>
        public Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();
        public StandInHost StandIn { get; private set; }
        public PrintNodeModel Station { get; private set; }

        public OrionFixture()
        {
            // A GUID makes the folder unique, so separate runs never share the StandIn printer's
            // files.
            string folder = Path.Combine(Path.GetTempPath(), "orion-dsprinter-" + Guid.NewGuid().ToString("N"));
            StandIn = new StandInHost(new[] { new PrinterSettings { Address = "127.0.0.51", UdpPort = 46851, Serial = Serial, Folder = folder } }, null);
            StandIn.Start();

            // The closure stores the error, and the test thread reads it after ready is set. A
            // start failure on the UI thread is therefore rethrown to the test rather than lost.
            Exception error = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    // StartHost runs on this thread so that every form and control it creates
                    // belongs to the thread that pumps their messages.
                    StartHost();
                    System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                    answer.Tick += (s, e) => AnswerMessageBoxes();
                    answer.Start();
                    // Load fires only after the form's handle exists and the loop is running. Once
                    // ready is set, the test thread's Invoke calls can be delivered.
                    _main.Load += (s, e) => ready.Set();
                    Application.Run(_main);
                }
                catch (Exception ex)
                {
                    // The error is assigned before ready is set, so the waiting thread always sees
                    // it.
                    error = ex;
                    ready.Set();
                }
            });
            // WinForms, and the file dialogs in particular, need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread, the UI loop does not keep the test process alive. Dispose
            // never closes the main window.
            thread.IsBackground = true;
            thread.Start();
            // There is no timeout here: the wait ends on the form's Load or on a start exception.
            ready.WaitOne();
            if (error != null) throw new InvalidOperationException("Orion host did not start", error);
        }

        private void StartHost()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Root is the parent of the binaries folder. Its PrintNode and Temp folders are
            // deleted so no station or temp file survives from an earlier run.
            string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            Environment.CurrentDirectory = bin;
            // Deleting the licence data file makes the licence check start from no stored licence
            // data.
            File.Delete(Path.Combine(bin, Host.APP_LICENSEDATA_FILE));
            foreach (string folder in new[] { "PrintNode", "Temp" })
                if (Directory.Exists(Path.Combine(root, folder))) Directory.Delete(Path.Combine(root, folder), true);
            Host host = Host.GetInstance();
            host.LoadRootAndLanguageSettings();
            host.LoadAppSettings();
            host.CheckAppFilesAndFolders(null);
            host.LoadAppData(null, true);
            // The licence as MainForm.CheckLicense reads it (the stand-in refuses: trial state).
            NLSV10LicenseHelper.Initialize(Host.LogFolder, Host.BinFolder);
            NLSV10LicenseHelper.CheckLicenseStatus();

            // A plain Form serves as Host.MainWindow. The docking tab filling it is handed to the
            // DocumentContainer, which opens documents as its tabs.
            _main = new Form { Icon = SystemIcons.Application, Text = "Orion", Size = new Size(1200, 900) };
            Host.MainWindow = _main;
            C1.Win.C1Command.C1DockingTab mdiTab = new C1.Win.C1Command.C1DockingTab { Dock = DockStyle.Fill };
            _main.Controls.Add(mdiTab);
            DocumentContainer documents = new DocumentContainer();
            documents.Initialize(mdiTab);
            Host.DocumentContainer = documents;
            TabControl tabs = new TabControl { Dock = DockStyle.Left, Width = 300 };
            _main.Controls.Add(tabs);
            TabPage nodesPage = new TabPage("Print stations"), connectionsPage = new TabPage("Connections");
            tabs.TabPages.AddRange(new[] { nodesPage, connectionsPage });
            IPluginPanelChild nodes = UIFactory.CreatePrintNodesForm();
            IPluginPanelChild connections = UIFactory.CreatePrinterConnectionsForm();
            // The connections panel is plugged in first. The nodes panel's PlugIn receives
            // Host.PrinterConnectionPanelInstance, which is set only from the connections panel.
            connections.PlugIn(connectionsPage.Controls, Host.PrinterManagerInstance, nodes, documents);
            Host.PrinterConnectionPanelInstance = connections as IPrinterConnectionPanel;
            nodes.PlugIn(nodesPage.Controls, Host.PrintNodeManagerInstance, Host.PrinterManagerInstance, Host.PrinterConnectionPanelInstance, documents);
            Host.PrintNodePanelInstance = nodes as IPrintNodePanel;

            // The printer is found by the IP-range search (Mono's adapters report no multicast address).
            Host.Settings.ScanIPMode = true;
            // With start and end set to the same address, the IP-range search probes only the
            // StandIn printer.
            Host.Settings.StartIP = Host.Settings.EndIP = "127.0.0.51";
            StandInPrinter standIn = StandIn.Printers[0];
            PrinterModel printer = new PrinterModel();
            // Id and SerialNo both hold the serial, so the Printer property's GetItem(Serial)
            // finds this model after UpdateItem.
            printer.Id = printer.SerialNo = Serial;
            printer.IP = standIn.Settings.Address;
            // The TCP port is read back from the StandIn settings, which set only the address and
            // UDP port above. The model therefore uses whatever port the StandIn printer took.
            printer.Port = standIn.Settings.TcpPort;
            printer.PrinterType = PrinterModel.RetrievePrinterType(Serial, null);
            printer.UpdatePrinterPrintheadJetsAndType(0, null);
            // The default configuration is copied before the font flag is set on it. UpdateItem
            // then stores the printer in the manager.
            Host.PrinterManagerInstance.CopyDefaultConfigurationFile(printer, true);
            printer.Configuration.SetProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "true_type_support", true);
            Host.PrinterManagerInstance.UpdateItem(printer, true);

            SubstrateModel substrate = new SubstrateModel(SubstrateSurfaceEnum.Front, "Front", 4.0, 1.0);
            // The printhead comes from the manager's registered copy, through the Printer
            // property, not from the local model above.
            substrate.AddPrinthead(Printer.Printheads[0], 0.0, 0);
            Station = new PrintNodeModel();
            Station.Name = "DB Line";
            Station.Substrates.Add(substrate);
            Station.SyncDimensionsFromSubstrate(substrate);
            Host.PrintNodeManagerInstance.AddItem(Station);
            // AddItem followed by Save makes the station part of the saved print stations.
            Host.PrintNodeManagerInstance.Save();
        }

        private void AnswerMessageBoxes()
        {
            // The last visible modal top-level form is brought to the front if another form is
            // active.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.TopLevel && f.Modal);
            if (top != null && Form.ActiveForm != top) top.Activate();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Message boxes are recognised only by their form type's name. Every visible one
                // is answered on each tick.
                if (form.Visible && form.GetType().Name == "MessageBoxForm")
                {
                    // The text comes from a private field. If the field is absent, the caption is
                    // kept instead.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    lock (Prompts) Prompts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    // Setting DialogResult on a modal form closes it, and ShowDialog returns that
                    // value to the code that opened it.
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
                }
            }
        }

        public Form MainWindow { get { return _main; } }

        /// <summary>
        /// The printer is looked up on every access, so this always gives the manager's current
        /// copy.
        /// </summary>
        public PrinterModel Printer { get { return Host.PrinterManagerInstance.GetItem(Serial); } }

        /// <summary>
        /// Invoke blocks until the step has run on the UI thread, and any exception thrown by the
        /// step is raised to the caller.
        /// </summary>
        public T Run<T>(Func<T> step) { return (T)_main.Invoke(step); }

        public void Run(Action step) { _main.Invoke(step); }

        /// <summary>Starts a step that opens a modal dialog without waiting for it.</summary>
        public void Press(Action step) { _main.BeginInvoke(step); }

        /// <summary>
        /// The condition is evaluated on the UI thread every 100 ms. On timeout, the message lists
        /// the recorded prompts and the visible top-level window types.
        /// </summary>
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

        public T WaitForm<T>(int seconds = 30) where T : Form
        {
            T form = null;
            // The lambda assigns form as it tests, so after the wait the variable holds the
            // visible form that was found.
            WaitUntil(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, typeof(T).Name, seconds);
            return form;
        }

        /// <summary>A designer field of a form (the tests set inputs and press buttons as a user does).</summary>
        public static T Field<T>(object owner, string name)
        {
            FieldInfo field = null;
            // Reflection on a type does not return private fields that its base classes declare,
            // so the loop walks up from the runtime type. The name must exist on one of those
            // types.
            for (Type type = owner.GetType(); field == null && type != null; type = type.BaseType)
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)field.GetValue(owner);
        }

        /// <summary>Calls a (private) handler of a form by name.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            // Unlike Field, this searches only the runtime type (with its public and non-private
            // inherited members), so a private handler declared in a base class is not found.
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>Types the file name in the file dialog that a step opened, as a user would, and presses its Save/Open button.</summary>
        public void PickFile(string file)
        {
            Form dialog = null;
            // The file dialog window is found by its nested form type's name. Its "owner" field
            // leads to the FileDialog, whose private file-name box and Save/Open button are used.
            WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName.EndsWith("+DialogForm"))) != null, "the file dialog");
            Run(() =>
            {
                // The controls are set inside Run because they belong to the UI thread.
                object fileDialog = Field<object>(dialog, "owner");
                ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog)).Text = file;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog)).PerformClick();
            });
        }

        public void Dispose()
        {
            // Only the StandIn host is stopped. The UI thread is a background thread and ends with
            // the process.
            StandIn.Stop();
        }
    }
}
