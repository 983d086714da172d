using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.UI.Tests
{
    /// <summary>
    /// Orion's Host started as MainForm starts it, in the test's own installation (bin/Orion/Bin and its
    /// sibling folders), from a clean user state, on one UI thread with a main window (Host.MainWindow).
    /// Message boxes are answered (Yes/OK unless an answer is queued) and their texts kept; a dialog that
    /// a step opens is handed to the test's driver once it is shown.
    /// </summary>
    public class UiFixture
    {
        private Form _main;
        private readonly Dictionary<Form, DateTime> _seen = new Dictionary<Form, DateTime>();
        private readonly List<KeyValuePair<Type, Action<Form>>> _drivers = new List<KeyValuePair<Type, Action<Form>>>();

        public List<string> Prompts { get; } = new List<string>();
        public Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();

        public UiFixture()
        {
            Exception error = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    string bin = AppDomain.CurrentDomain.BaseDirectory;
                    string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
                    foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                        File.Delete(Path.Combine(bin, file));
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

                    // The main window as 001 MainForm_Load builds it: document container, connection
                    // panel, print-station panel.
                    _main = new Form { Icon = SystemIcons.Application, Text = "UI tests", Size = new Size(1000, 700) };
                    Host.MainWindow = _main;
                    C1.Win.C1Command.C1DockingTab mdiTab = new C1.Win.C1Command.C1DockingTab { Dock = DockStyle.Right, Width = 500 };
                    _main.Controls.Add(mdiTab);
                    Documents = new DocumentContainer();
                    Documents.Initialize(mdiTab);
                    Host.DocumentContainer = Documents;
                    TabControl tabs = new TabControl { Dock = DockStyle.Fill };
                    _main.Controls.Add(tabs);
                    TabPage nodesPage = new TabPage("Print stations"), connectionsPage = new TabPage("Connections");
                    tabs.TabPages.AddRange(new[] { nodesPage, connectionsPage });
                    IPluginPanelChild nodes = UIFactory.CreatePrintNodesForm();
                    IPluginPanelChild connections = UIFactory.CreatePrinterConnectionsForm();
                    connections.PlugIn(connectionsPage.Controls, Host.PrinterManagerInstance, nodes, Documents);
                    Host.PrinterConnectionPanelInstance = connections as IPrinterConnectionPanel;
                    nodes.PlugIn(nodesPage.Controls, Host.PrintNodeManagerInstance, Host.PrinterManagerInstance, Host.PrinterConnectionPanelInstance, Documents);
                    Host.PrintNodePanelInstance = nodes as IPrintNodePanel;
                    PrintNodes = (PrintNodesPanelChildForm)nodes;
                    Connections = (ConnectionMonitorPanelChildForm)connections;
                    // Two timers: a driver's steps can open message boxes, answered while the driver runs.
                    System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                    answer.Tick += (s, e) => AnswerMessageBoxes();
                    answer.Start();
                    System.Windows.Forms.Timer drive = new System.Windows.Forms.Timer { Interval = 150 };
                    drive.Tick += (s, e) => DriveDialogs();
                    drive.Start();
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
            if (error != null) throw new InvalidOperationException("UI host did not start", error);
        }

        public Form MainWindow { get { return _main; } }
        public DocumentContainer Documents { get; private set; }
        public PrintNodesPanelChildForm PrintNodes { get; private set; }
        public ConnectionMonitorPanelChildForm Connections { get; private set; }

        /// <summary>Runs the step on the UI thread; exceptions come back to the test.</summary>
        public T Run<T>(Func<T> step)
        {
            Prompts.Clear();
            return (T)_main.Invoke(step);
        }

        public void Run(Action step)
        {
            Prompts.Clear();
            _main.Invoke(step);
        }

        /// <summary>The next dialog of type T that is shown is handed to drive (which closes it).</summary>
        public void WhenShown<T>(Action<T> drive) where T : Form
        {
            _drivers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => drive((T)f)));
        }

        private void AnswerMessageBoxes()
        {
            foreach (Form form in OpenForms())
            {
                if (form.Visible && form.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Prompts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
                }
            }
        }

        private void DriveDialogs()
        {
            foreach (Form form in OpenForms())
            {
                if (!form.Visible || form == _main || form.GetType().Name == "MessageBoxForm") continue;
                // A dialog no driver takes is noted and cancelled after a while, so a step never hangs.
                if (!_seen.ContainsKey(form)) _seen[form] = DateTime.Now;
                else if ((DateTime.Now - _seen[form]).TotalSeconds > 10 && form.Modal)
                {
                    Prompts.Add("[unexpected " + form.GetType().Name + "]");
                    form.DialogResult = DialogResult.Cancel;
                    continue;
                }
                for (int i = 0; i < _drivers.Count; i++)
                {
                    if (_drivers[i].Key.IsInstanceOfType(form))
                    {
                        Action<Form> drive = _drivers[i].Value;
                        _drivers.RemoveAt(i);
                        drive(form);
                        break;
                    }
                }
            }
        }

        private static List<Form> OpenForms()
        {
            List<Form> list = new List<Form>();
            foreach (Form f in Application.OpenForms) list.Add(f);
            return list;
        }

        /// <summary>A designer field of a form or control (the tests set inputs and press buttons as a user does).</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }

    [CollectionDefinition("Orion UI")]
    public class OrionUiCollection : ICollectionFixture<UiFixture>
    {
    }
}

namespace NorleRio.Orion.UI.Tests
{
    /// <summary>The texts 008 shows, read through its own ThisUtils.</summary>
    public static class ThisUtilsText
    {
        public static string Get(string key, params object[] args)
        {
            MethodInfo get = typeof(UIFactory).Assembly.GetType("NorleRio.Orion.UI.ThisUtils")
                .GetMethod("GetResourceString", new[] { typeof(string), typeof(object[]) });
            return (string)get.Invoke(null, new object[] { key, args });
        }
    }
}
