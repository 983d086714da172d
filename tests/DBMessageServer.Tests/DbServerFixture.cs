using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using PrinterStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.UIDbMessageServer.Tests
{
    /// <summary>
    /// Orion's Host started as MainForm starts it, in the test's own installation (bin/Orion/Bin), on one UI thread
    /// with a main window and the print-station and connection panels; a printer stand-in (127.0.0.17) registered in
    /// a print station that holds the template message "Label" (a text bound to the column "code"); the table
    /// dbms_labels in the PostgreSQL database that .ci/run starts, reached through an ODBC DSN; and the DB message
    /// server's setting (data source, ID column, the template as default, free ports) in its folder.
    /// The server form is created as MainForm.StartDBMessageServer creates it once the feature licence check passed.
    /// </summary>
    public class DbServerFixture : IDisposable
    {
        /// <summary>
        /// Used both as the section name written into the generated odbc.ini and as the data
        /// source's DataSourceName, so the two always match.
        /// </summary>
        public const string Dsn = "orion_dbms_test";
        public const string Serial = "CP2401017";
        public const string Template = "Label";

        /// <summary>
        /// Created on the UI thread inside StartHost. Run and OpenServerForm invoke through it,
        /// which works only after the constructor has returned.
        /// </summary>
        private Form _main;

        /// <summary>Texts of the message boxes shown (each answered OK/Yes, as a user reading it would).</summary>
        public List<string> Prompts { get; } = new List<string>();

        /// <summary>
        /// Started before the UI thread, because StartHost already sends commands to this printer
        /// at its end.
        /// </summary>
        public StandInHost StandIn { get; private set; }
        public StandInPrinter Printer { get { return StandIn.Printers[0]; } }
        public PrintNodeModel Station { get; private set; }
        public DatabaseServerSetting Setting { get; private set; }
        public string Folder { get; private set; }

        public DbServerFixture()
        {
            // The GUID in "N" format (32 hex digits) gives each fixture its own folder for
            // odbc.ini and the printer's files.
            Folder = Path.Combine(Path.GetTempPath(), "orion-dbms-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            StandIn = new StandInHost(new[] { new PrinterSettings { Address = "127.0.0.17", TcpPort = 4017, UdpPort = 46817,
                Serial = Serial, Folder = Path.Combine(Folder, "printer") } }, null);
            StandIn.Start();

            // Set by the UI thread before it signals ready, then read here after WaitOne.
            Exception error = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    StartHost();
                    // This timer ticks on the thread that runs the message loop, so it also fires
                    // while a modal message box runs its own loop on that thread.
                    System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                    answer.Tick += (s, e) => AnswerMessageBoxes();
                    answer.Start();
                    // Load fires once Application.Run shows the form, so the constructor returns
                    // only when the loop is pumping and Invoke can be served.
                    _main.Load += (s, e) => ready.Set();
                    Application.Run(_main);
                }
                catch (Exception ex)
                {
                    // The event is set on failure too, otherwise the constructor would wait
                    // forever.
                    error = ex;
                    ready.Set();
                }
            });
            // Windows Forms needs a single-threaded apartment for its UI thread.
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the test process alive, and Dispose never
            // closes the window.
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            if (error != null) throw new InvalidOperationException("Orion host did not start", error);
        }

        private void StartHost()
        {
            // TrimEnd drops the trailing separator, so GetParent returns Bin's parent rather than
            // Bin itself; for example ".../Orion/Bin/" becomes ".../Orion".
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            // Removing the settings and licence data files makes each run start from the shipped
            // defaults. File.Delete does not throw for a missing file.
            foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                File.Delete(Path.Combine(bin, file));
            // PrintNode and Temp under the root are removed, so no print stations or temporary
            // files from an earlier run survive.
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

            // The window becomes Host.MainWindow before any panel is created.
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
            // The connection panel is plugged in first, because the node panel receives
            // Host.PrinterConnectionPanelInstance, which is assigned from it next.
            connections.PlugIn(connectionsPage.Controls, Host.PrinterManagerInstance, nodes, documents);
            Host.PrinterConnectionPanelInstance = connections as IPrinterConnectionPanel;
            nodes.PlugIn(nodesPage.Controls, Host.PrintNodeManagerInstance, Host.PrinterManagerInstance, Host.PrinterConnectionPanelInstance, documents);
            Host.PrintNodePanelInstance = nodes as IPrintNodePanel;

            // Printers are found by the IP-range search (Mono's adapters report no multicast address).
            Host.Settings.ScanIPMode = true;
            Host.Settings.StartIP = Host.Settings.EndIP = "127.0.0.17";
            Host.Settings.PrinterPort = 4017;
            PrinterModel printer = new PrinterModel();
            // Id and SerialNo are both the serial, and the printer type is looked up from that
            // serial.
            printer.Id = printer.SerialNo = Serial;
            printer.IP = "127.0.0.17";
            printer.Port = 4017;
            printer.PrinterType = PrinterModel.RetrievePrinterType(Serial, null);
            // This fills Printheads, whose first entry the substrate and the template use below.
            printer.UpdatePrinterPrintheadJetsAndType(0, null);
            // The default configuration is copied in first, and TrueType support is then switched
            // on in it, since the template's text uses a TrueType font.
            Host.PrinterManagerInstance.CopyDefaultConfigurationFile(printer, true);
            printer.Configuration.SetProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "true_type_support", true);
            Host.PrinterManagerInstance.UpdateItem(printer, true);

            // A 4.0 by 1.0 front substrate with the printer's first printhead at offset 0.
            SubstrateModel substrate = new SubstrateModel(SubstrateSurfaceEnum.Front, "Front", 4.0, 1.0);
            substrate.AddPrinthead(printer.Printheads[0], 0.0, 0);
            Station = new PrintNodeModel();
            Station.Name = "DB Line";
            Station.Substrates.Add(substrate);
            Station.SyncDimensionsFromSubstrate(substrate);
            // Added and saved, so Station.Id is available for the default template path below.
            Host.PrintNodeManagerInstance.AddItem(Station);
            Host.PrintNodeManagerInstance.Save();

            DataSourceModel dataSource = CreateTable();
            MessageModel message = new MessageModel();
            // A new message named "Label" under the station. Its single text shows "CODE" as a
            // placeholder and is bound, as a database field, to the column "code".
            message.NewMessage(Station, Template);
            MessageModel.PrintheadData head = message.GetPrintheadData(printer.Printheads[0]);
            TextElementModel text = new TextElementModel(head);
            text.SetFontData(Host.FontManagerInstance.CreateFontData(Host.FontManagerInstance.GetTrueTypeFont("DejaVu Sans"), 24));
            text.Data = "CODE";
            text.ElementType = ElementTypeEnum.DatabaseField;
            text.DatabaseField = "code";
            text.Location = new Point(10, 10);
            head.AddElement(text, false);
            message.SaveMessage(Template, false, false);
            message.Close();

            Setting = new DatabaseServerSetting();
            // The server's location comes from the storage agent's DB server definition file.
            Setting.InitializeServer(DatabaseServer.GetDBServerLocation(Host.PrintNodeStorageAgentInstance.GetDBServerDefinitionFile()));
            Setting.DataSource = dataSource;
            Setting.IdColumn = "id";
            // Built as "<station id>\Label", the station folder and template name joined by a
            // backslash.
            Setting.DefaultTemplateMessage = Station.Id + "\\" + Template;
            // A port free at this moment on loopback, so runs do not collide on a fixed server
            // port.
            Setting.TcpPort = FreePort();
            Setting.MulticastGroupPort = 46818;
            // The setting file is saved before the printer is told where to connect.
            Setting.SaveDatabaseServerSettingFile();
            PrinterCommands("REMOTE=ON", "SET_REMOTE_IP=127.0.0.1", "SET_REMOTE_TCP_PORT=" + Setting.TcpPort);
        }

        /// <summary>The table the server reads: data ID (integer), the printed code, the quantity.</summary>
        private DataSourceModel CreateTable()
        {
            // Newline-separated keys for the PostgreSQL ODBC driver. The port comes from
            // ORION_PG_PORT when it is set, otherwise 5432.
            string keys = "Driver=PostgreSQL Unicode\nServername=127.0.0.1\nPort="
                + (Environment.GetEnvironmentVariable("ORION_PG_PORT") ?? "5432") + "\nDatabase=orion_test\n";
            File.WriteAllText(Path.Combine(Folder, "odbc.ini"), "[" + Dsn + "]\n" + keys);
            // The ODBC driver manager reads the DSN definition from the file named by ODBCINI, so
            // the DSN exists only for this process.
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(Folder, "odbc.ini"));

            DataSourceModel dataSource = new DataSourceModel(DBMSTypeEnum.OdbcDSN);
            dataSource.DataSourceName = Dsn;
            dataSource.UserID = "orion";
            dataSource.Password = "orion";
            using (ODBCDataSourceDBHelper helper = (ODBCDataSourceDBHelper)dataSource.GetDBHelper())
            {
                // The table is recreated on each run with three rows: ids 1001, 1002 and 1003 with
                // quantities 5, 0 and 2.
                foreach (string sql in new[] {
                    "DROP TABLE IF EXISTS dbms_labels",
                    "CREATE TABLE dbms_labels (id integer PRIMARY KEY, code varchar(20), qty integer)",
                    "INSERT INTO dbms_labels VALUES (1001, 'LOT1001', 5), (1002, 'LOT1002', 0), (1003, 'LOT1003', 2)" })
                {
                    helper.ExecuteSQL(dataSource.ConnectionString, sql);
                }
            }
            // The schema-qualified table is assigned only after the table exists.
            dataSource.Table = "public.dbms_labels";
            return dataSource;
        }

        private void AnswerMessageBoxes()
        {
            // Copying OpenForms into a list lets forms close as they are answered without changing
            // the collection being enumerated.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                // The message box form is matched by type name only.
                if (form.Visible && form.GetType().Name == "MessageBoxForm")
                {
                    // The message text is read from the non-public field msgbox_text. When that
                    // field is absent, the window title is recorded instead.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Locked because the list is filled on the UI thread but read from test
                    // threads.
                    lock (Prompts) Prompts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    // Setting DialogResult on a modal form closes it. Every box gets Yes.
                    form.DialogResult = DialogResult.Yes;
                }
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system choose a free port, which is then released so the
            // server can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Commands typed at the printer (as TcpUtility sends them): one line each, the "ACK-" answers returned. The
        /// stand-in's "READ_REMOTE_MESSAGE 1 &lt;data ID&gt;" is the data ID entered on the printer.
        /// </summary>
        public string[] PrinterCommands(params string[] commands)
        {
            // Each call opens its own connection, so the replies of earlier calls never mix in.
            using (TcpClient client = new TcpClient(Printer.Settings.Address, Printer.Settings.TcpPort))
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\n", AutoFlush = true })
            {
                // Each read waits up to 60 s.
                client.ReceiveTimeout = 60000;
                // The first line the printer sends on connecting is discarded, so each following
                // reply pairs with one command.
                reader.ReadLine();
                // ToArray forces the lazy Select while the connection is still open. Each command
                // is written, then its one-line answer is read.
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

        /// <summary>A designer field or a method of a form (the tests press its buttons as a user does).</summary>
        public static T Field<T>(object owner, string name)
        {
            // Looks only at the owner's runtime type, so a private field declared in a base class
            // is not found, and GetValue is then called on null.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>The DB server form as MainForm.StartDBMessageServer shows it in the background.</summary>
        public DBServerForm OpenServerForm()
        {
            return Run(() =>
            {
                // Created inside Run, so the form belongs to the UI thread.
                DBServerForm form = new DBServerForm();
                form.MinimizeBox = true;
                // Shown non-modal with the main window as owner, so Run returns at once.
                form.Show(_main);
                return form;
            });
        }

        public void Dispose()
        {
            StandIn.Stop();
        }
    }

    /// <summary>
    /// Tests marked with this collection share one fixture, and the assembly disables parallel
    /// runs.
    /// </summary>
    [CollectionDefinition("DB server")]
    public class DbServerCollection : ICollectionFixture<DbServerFixture>
    {
    }
}
