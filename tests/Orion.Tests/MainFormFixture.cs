using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.Tests
{
    /// <summary>
    /// Orion started as its users start it: Program.Main with command-line options, on one UI thread, in the test's
    /// own installation (bin/Orion/Bin), from a first run (no settings, no print stations). The first-run wizard is
    /// cancelled as a user may; a printer (never connected) and a print station with its printhead are then set up.
    /// Message boxes are answered (Yes/OK unless an answer is queued) and their texts kept; a dialog a step opens is
    /// handed to the test's driver once it is shown.
    /// </summary>
    public class MainFormFixture : IDisposable
    {
        public static readonly string[] Args = { "/log", "/OpMode:PrintStations", "/Server:ADServer", "/o:RemoteVersionInfoFile=Version.xml" };
        public const string Serial = "CP2401061";

        private readonly List<KeyValuePair<Type, Action<Form>>> _drivers = new List<KeyValuePair<Type, Action<Form>>>();

        public List<string> Prompts { get; } = new List<string>();
        public List<string> StartPrompts { get; private set; }
        public Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();
        public MainForm Main { get; private set; }
        public bool WizardShown { get; private set; }
        public string Root { get; private set; }
        public string Updates { get; private set; }

        public MainFormFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            Environment.CurrentDirectory = bin;
            foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                File.Delete(Path.Combine(bin, file));
            foreach (string folder in new[] { "PrintNode", "Temp", "Printer", "Updates", "UpdateSource", "Bitmaps" })
                if (Directory.Exists(Path.Combine(Root, folder))) Directory.Delete(Path.Combine(Root, folder), true);

            // The update source: the installation's rebrand setting points at a folder of this machine.
            Updates = Path.Combine(Root, "UpdateSource");
            Directory.CreateDirectory(Updates);
            File.WriteAllText(Path.Combine(Updates, "Version.xml"), "<setting id=\"versions\"></setting>");
            Directory.CreateDirectory(Path.Combine(Root, "ReBrand"));
            File.WriteAllText(Path.Combine(Root, "ReBrand", "ReBrand.Setting"), "<setting><section id=\"General\"><prop name=\"VersionXmlBaseURL\" value=\""
                + new Uri(Updates + "/").AbsoluteUri + "\" /></section></setting>");

            WhenShown<PrintNodeEditorChildForm>(f => { WizardShown = true; f.DialogResult = DialogResult.Cancel; });
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerAndDrive();
                timer.Start();
                // As the program starts: Program.Main, with NorleRio.Orion.exe as the entry assembly.
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(MainForm).Assembly.Location, Args);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();

            DateTime end = DateTime.Now.AddSeconds(120);
            while ((Main = Host.MainWindow as MainForm) == null || !Main.IsHandleCreated || !WizardShown)
            {
                if (DateTime.Now > end || !thread.IsAlive) throw new TimeoutException("Orion's main window did not start; prompts: " + string.Join(" | ", Prompts));
                Thread.Sleep(100);
            }
            // MainForm_Shown goes on after the wizard; it is done once the UI thread idles with no dialog open.
            WaitUntil(() => !OpenDialogs().Any() && Field<bool>(Main, "_uiReady"), "the end of MainForm_Shown");
            StartPrompts = Prompts.ToList();

            Run(SetUpStation);
        }

        private void SetUpStation()
        {
            PrinterModel printer = new PrinterModel();
            printer.Id = printer.SerialNo = Serial;
            printer.IP = "127.0.0.61";
            printer.PrinterType = PrinterModel.RetrievePrinterType(printer.SerialNo, null);
            printer.UpdatePrinterPrintheadJetsAndType(0, null);
            Host.PrinterManagerInstance.CopyDefaultConfigurationFile(printer, true);
            printer.Configuration.SetProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "true_type_support", true);
            Host.PrinterManagerInstance.UpdateItem(printer, true);

            SubstrateModel substrate = new SubstrateModel(SubstrateSurfaceEnum.Front, "Front", 4.0, 1.0);
            substrate.AddPrinthead(printer.Printheads[0], 0.0, 0);
            Station = new PrintNodeModel();
            Station.Name = "Line 1";
            Station.Substrates.Add(substrate);
            Station.SyncDimensionsFromSubstrate(substrate);
            Host.PrintNodeManagerInstance.AddItem(Station);
            Host.PrintNodeManagerInstance.Save();
            Host.PrintNodePanelInstance.SetCurrentPrintNode(Station.Id);
        }

        public PrintNodeModel Station { get; private set; }

        /// <summary>Each test starts with no drivers, answers or prompts left over from another.</summary>
        public void Reset()
        {
            Run(() => { lock (_drivers) _drivers.Clear(); Answers.Clear(); });
        }

        private static IEnumerable<Form> OpenDialogs()
        {
            return Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal);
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
                Action<Form> drive;
                lock (_drivers)
                {
                    int i = _drivers.FindIndex(d => d.Key.IsInstanceOfType(form) && (d.Key != typeof(Form) || form.GetType().FullName == FileDialogForm));
                    if (i < 0) continue;
                    drive = _drivers[i].Value;
                    _drivers.RemoveAt(i);
                }
                // Posted, not called: a Windows Forms timer does not tick while its own Tick runs, so a message box the
                // driver's step opens would never be answered.
                form.BeginInvoke((Action)(() => drive(form)));
            }
        }

        private const string FileDialogForm = "System.Windows.Forms.CommonDialog+DialogForm";

        /// <summary>The next file dialog takes the file name as a user types it, and is confirmed.</summary>
        public void WhenFileDialog(string file)
        {
            WhenShown<Form>(f =>
            {
                FileDialog dialog = (FileDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                Field<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Field<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        /// <summary>The next dialog of type T that is shown is handed to drive (which closes it).</summary>
        public void WhenShown<T>(Action<T> drive) where T : Form
        {
            lock (_drivers) _drivers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => drive((T)f)));
        }

        /// <summary>The next dialog of the named (internal) type of NorleRio.Orion.exe that is shown is handed to drive.</summary>
        public void WhenShown(string orionType, Action<Form> drive)
        {
            lock (_drivers) _drivers.Add(new KeyValuePair<Type, Action<Form>>(typeof(MainForm).Assembly.GetType("NorleRio.Orion." + orionType, true), drive));
        }

        public static object Property(object owner, string name)
        {
            return owner.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public T Run<T>(Func<T> step)
        {
            lock (Prompts) Prompts.Clear();
            return (T)Main.Invoke(step);
        }

        public void Run(Action step)
        {
            Run(() => { step(); return 0; });
        }

        /// <summary>Presses a ribbon button (calls its Click handler on the UI thread); dialogs it opens go to the drivers.</summary>
        public void Press(string handler)
        {
            Run(() => Call(Main, handler, Main, EventArgs.Empty));
        }

        public MessageModel Document
        {
            get { return Run(() => Field<DocumentContainer>(Main, "_mdiContainer").GetCurrentTabDocument() as MessageModel); }
        }

        public MessageEditorForm Editor
        {
            get { return Run(() => (MessageEditorForm)Call(Main, "GetCurrentMessageEditor")); }
        }

        /// <summary>Closes the open messages (not saving them).</summary>
        public void CloseAll()
        {
            while (Document != null)
            {
                Answers.Enqueue(DialogResult.No);
                Press("ribbonButton_File_Close_Click");
                Answers.Clear();
            }
        }

        /// <summary>A new message on the print station, named in the name dialog as a user does.</summary>
        public MessageModel NewMessage(string name)
        {
            CloseAll();
            WhenShown<MessageNameEditorForm>(f => { Field<TextBox>(f, "messageNameTextBox").Text = name; Call(f, "okButton_Click", null, EventArgs.Empty); });
            Press("ribbonButton_File_New_Click");
            return Document;
        }

        public void WaitUntil(Func<bool> condition, string what, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!(bool)Main.Invoke(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("Waited in vain for " + what + "; prompts: " + string.Join(" | ", Prompts));
                Thread.Sleep(100);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null) return method.Invoke(owner, args);
            }
            throw new MissingMethodException(name);
        }

        public void Dispose()
        {
        }
    }

    [CollectionDefinition("Orion")]
    public class OrionCollection : ICollectionFixture<MainFormFixture>
    {
    }
}
