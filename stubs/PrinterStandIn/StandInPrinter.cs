// Stand-in for one industrial label printer (Jetline, CoPilot, CoPilotDOD, CoPilotTurbo, SoloPilot or CIJ) on the
// network, written from the code that talks to it: 009 TcpClientWrapper/TcpConnection/TcpProtocolBase (welcome line,
// one "ACK-..." line per command, pushed "ACK-Print Complete" lines), 010 PrinterConnectionModel/PrinterDetector and
// 009 FtpWebRequestConnection (FTP tree), 013 TcpConnection (TcpUtility). It answers from its own state: its settings,
// its folder tree, its CONFIG.XML (FLASH0/CONFIG.XML, read back by RELOAD_CONFIG) and its counters.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace PrinterStandIn
{
    public partial class StandInPrinter
    {
        public const string ConfigFile = "FLASH0/CONFIG.XML";
        static readonly string[] TreeFolders = { "messages", "autodata", "FLASH0", "RAM0", "updates", "etc" };   // etc/: the touch calibration (pointercal)

        readonly object _lock = new object();
        readonly List<Session> _sessions = new List<Session>();
        readonly Action<string> _log;
        TcpListener _listener;
        FtpServer _ftp;
        Timer _printTimer;

        // State
        Dictionary<string, Dictionary<string, string>> _config;
        TimeSpan _clockOffset = TimeSpan.Zero;
        double[] _inkLevels;
        readonly Queue<string> _autoData = new Queue<string>();
        bool _autoDataUsed;
        string _record;
        int _recordPrintsLeft;
        string _workingFile, _lastBuilt = string.Empty;
        int _buildTimeMs;
        string _operatorMode = "False";
        bool _fileCleaned, _updateStarted;

        public PrinterSettings Settings { get; private set; }
        public string Folder { get; private set; }
        public bool TriggerOn { get; private set; }
        public int ProductionCounter { get; private set; }
        public long TotalPrints { get; private set; }
        public string LastBuiltMessage { get { lock (_lock) return _lastBuilt; } }

        public StandInPrinter(PrinterSettings settings, string root, Action<string> log)
        {
            Settings = settings;
            Folder = Path.GetFullPath(settings.Folder ?? Path.Combine(root ?? ".", settings.Serial));
            _log = log ?? (s => { });
            _inkLevels = new double[Math.Max(1, settings.Heads)];
            for (int i = 0; i < _inkLevels.Length; i++) _inkLevels[i] = 100;
        }

        public void Start()
        {
            foreach (string folder in TreeFolders)
                Directory.CreateDirectory(Path.Combine(Folder, folder));
            if (!File.Exists(LocalPath(ConfigFile)))
                SaveConfig(DefaultConfig());
            if (!ReloadConfig())
                throw new Exception("Invalid " + LocalPath(ConfigFile));

            IPAddress address = IPAddress.Parse(Settings.Address);
            _listener = new TcpListener(address, Settings.TcpPort);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "Printer TCP " + Settings.Address }.Start();

            _ftp = new FtpServer(address, Settings.FtpPort, Folder, Settings.FtpUser, Settings.FtpPasswords.Split(';'), _log);
            _ftp.Start();
            _log(string.Format("{0} {1} S/N {2} \"{3}\": TCP {4}:{5}, FTP port {6}, folder {7}", Settings.PrinterType,
                Settings.PrintheadType, Settings.Serial, PrinterName, Settings.Address, Settings.TcpPort, Settings.FtpPort, Folder));
        }

        public void Stop()
        {
            SetTrigger(false);
            if (_listener != null) _listener.Stop();
            if (_ftp != null) _ftp.Stop();
            lock (_sessions)
            {
                foreach (Session s in _sessions) s.Close();
                _sessions.Clear();
            }
        }

        /// <summary>The UDP discovery reply that PrinterDetector.ParseUdpResponseData and 013 PrinterUdpData read.</summary>
        public string DiscoveryReply()
        {
            return string.Format("{0},{1} \"{2}\"\n", Settings.PrinterType, Settings.Serial, PrinterName);
        }

        public string PrinterName
        {
            get { lock (_lock) return GetConfig("Network Configuration", "pretty_name", Settings.Name); }
        }

        #region TCP command port

        class Session
        {
            public TcpClient Client;
            public bool PrintCompleteAck;
            readonly object _writeLock = new object();

            public void Send(string line)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
                lock (_writeLock) Client.GetStream().Write(bytes, 0, bytes.Length);
            }

            public void Close()
            {
                try { Client.Close(); } catch { }
            }
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch { return; }
                Session session = new Session { Client = client };
                lock (_sessions) _sessions.Add(session);
                new Thread(() => Serve(session)) { IsBackground = true, Name = "Printer session" }.Start();
            }
        }

        void Serve(Session session)
        {
            try
            {
                session.Client.NoDelay = true;
                // TcpClientWrapper.Connect wants "Connected to "; TcpProtocolBase reads "Connected to <type> printer".
                session.Send("Connected to " + Settings.PrinterType + " printer");
                NetworkStream stream = session.Client.GetStream();
                List<byte> line = new List<byte>();
                byte[] buffer = new byte[4096];
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        if (buffer[i] != (byte)'\n')
                        {
                            line.Add(buffer[i]);
                            continue;
                        }
                        string command = Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
                        line.Clear();
                        if (command.Length == 0) continue;
                        string reply = command.StartsWith(RemoteMessageCommand)
                            ? RemoteMessageReply(command) : HandleCommand(command, session);
                        _log(string.Format("{0}:{1} < {2}\n{0}:{1} > ACK-{3}", Settings.Address, Settings.TcpPort, command, reply));
                        session.Send("ACK-" + reply);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
            finally
            {
                session.Close();
                lock (_sessions) _sessions.Remove(session);
            }
        }

        #endregion

        #region Printing

        void SetTrigger(bool on)
        {
            lock (_lock)
            {
                TriggerOn = on;
                if (_printTimer != null) _printTimer.Dispose();
                _printTimer = on ? new Timer(PrintOne, null, Settings.PrintInterval, Settings.PrintInterval) : null;
            }
        }

        /// <summary>
        /// One print of the built message: once auto-data records were sent it prints only with a record, each record
        /// as often as its quantity says; it counts, uses ink and tells every connection that enabled print-complete
        /// acknowledgement ("A").
        /// </summary>
        void PrintOne(object unused)
        {
            string record;
            lock (_lock)
            {
                if (!TriggerOn) return;
                if (_recordPrintsLeft == 0 && _autoData.Count > 0)
                {
                    _record = _autoData.Dequeue();
                    _recordPrintsLeft = RecordQuantity(_record);
                }
                if (_autoDataUsed && _recordPrintsLeft == 0) return;
                record = _recordPrintsLeft > 0 ? _record : null;
                if (_recordPrintsLeft > 0) _recordPrintsLeft--;
                ProductionCounter++;
                TotalPrints++;
                // Each print takes a fixed 0.01 from every head's ink level, however many dots the
                // message has. A real printer's ink use depends on what it prints.
                for (int i = 0; i < _inkLevels.Length; i++) _inkLevels[i] = Math.Max(0, _inkLevels[i] - 0.01);
            }
            _log(string.Format("{0}: printed {1} #{2}{3}", Settings.Serial, _lastBuilt, ProductionCounter, record == null ? "" : " with " + record));
            List<Session> sessions;
            lock (_sessions) sessions = _sessions.FindAll(s => s.PrintCompleteAck);
            foreach (Session s in sessions)
            {
                try { s.Send("ACK-Print Complete"); } catch { }
            }
        }

        /// <summary>
        /// Auto-data records are "field~field~" with an optional print quantity after the last '~' (2 to 65535;
        /// 007 AutoDataServerForm.GenerateAutoDataCommandForDBRow), or "^" for one print.
        /// </summary>
        static int RecordQuantity(string record)
        {
            int quantity;
            if (int.TryParse(record.Substring(record.LastIndexOf('~') + 1), out quantity) && quantity > 1 && quantity < 65536)
                return quantity;
            return 1;
        }

        #endregion

        #region Files

        /// <summary>Maps a path of the FTP tree ("messages/a.orion") to the local file.</summary>
        string LocalPath(string treePath)
        {
            return Path.Combine(Folder, treePath.Replace('\\', '/').TrimStart('/'));
        }

        /// <summary>A message is a file in messages/, named as sent or with any extension (".orion").</summary>
        string FindMessage(string name)
        {
            try
            {
                string folder = LocalPath("messages");
                string file = Path.Combine(folder, Path.GetFileName(name));
                if (File.Exists(file)) return file;
                string[] files = Directory.GetFiles(folder, Path.GetFileName(name) + ".*");
                return files.Length > 0 ? files[0] : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>Builds the message: it must exist; the head previews RAM0/head{n}.bmp are drawn anew.</summary>
        bool Build(string name)
        {
            DateTime start = DateTime.Now;
            if (FindMessage(name) == null) return false;
            // The stub checks only that the message file exists and draws its name as text into
            // each head preview. It never reads the message's content, so the previews don't show
            // what a real printer would print from that message.
            WritePreviews(name);
            _lastBuilt = name;
            _autoData.Clear();
            _autoDataUsed = false;
            _recordPrintsLeft = 0;
            _buildTimeMs = (int)(DateTime.Now - start).TotalMilliseconds;
            return true;
        }

        /// <summary>
        /// A head preview as Orion reads it (002 MergePreviewImage, 015 PreviewBitmapGenerator): 1 bit per dot, set bits
        /// are dots, one row per printed column (width = jets); Orion turns it a quarter turn clockwise to show it.
        /// </summary>
        void WritePreviews(string name)
        {
            int height = Math.Max(8, Settings.Jets);
            for (int head = 0; head < Settings.Heads; head++)
            {
                using (Bitmap bmp = new Bitmap(height * 2, height, PixelFormat.Format24bppRgb))
                using (Bitmap dots = new Bitmap(height, height * 2, PixelFormat.Format1bppIndexed))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (Font font = new Font(FontFamily.GenericSansSerif, height / 3f, GraphicsUnit.Pixel))
                    {
                        g.Clear(Color.White);
                        g.DrawString(name, font, Brushes.Black, 2, height / 3f);
                    }
                    ColorPalette palette = dots.Palette;
                    palette.Entries[0] = Color.White;
                    palette.Entries[1] = Color.Black;
                    dots.Palette = palette;
                    BitmapData data = dots.LockBits(new Rectangle(0, 0, dots.Width, dots.Height), ImageLockMode.WriteOnly, dots.PixelFormat);
                    byte[] bits = new byte[data.Stride * dots.Height];
                    // Drawn column x, jet y is row (width - 1 - x), bit y: a quarter turn clockwise shows the text upright.
                    for (int y = 0; y < bmp.Height; y++)
                        for (int x = 0; x < bmp.Width; x++)
                            if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) bits[(bmp.Width - 1 - x) * data.Stride + y / 8] |= (byte)(0x80 >> (y % 8));
                    System.Runtime.InteropServices.Marshal.Copy(bits, 0, data.Scan0, bits.Length);
                    dots.UnlockBits(data);
                    dots.Save(LocalPath(string.Format("RAM0/head{0}.bmp", head)), ImageFormat.Bmp);
                }
            }
        }

        long UsedBytes()
        {
            long used = 0;
            foreach (string file in Directory.GetFiles(Folder, "*", SearchOption.AllDirectories))
                used += new FileInfo(file).Length;
            return used;
        }

        #endregion

        #region CONFIG.XML

        /// <summary>
        /// The plainest CONFIG.XML that 010 PrinterConfigurationModel.Load and PrinterConnectionModel.ReadPortFromConfigXml
        /// read (XmlSetting("section", "prop", "name")): the sections the code names, the network section with tcp_port.
        /// Print settings missing here fall back to the defaults of the command table.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> DefaultConfig()
        {
            var config = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            Action<string, string[]> add = (section, props) =>
            {
                var list = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i + 1 < props.Length; i += 2) list[props[i]] = props[i + 1];
                config[section] = list;
            };
            add("File Specification", new[] { "version", "1" });
            add("System Information", new[] { "version", Settings.SoftwareVersion, "serial_number", Settings.Serial, "heads", Settings.Heads.ToString() });
            // The address comes by DHCP: Orion's network page refuses a fixed loopback address (127.x) as a printer's own.
            add("Network Configuration", new[] { "version", "1", "address_assignment", "DHCP", "network_address", Settings.Address,
                "subnet_mask", "255.0.0.0", "default_gateway", "0.0.0.0", "tcp_port", Settings.TcpPort.ToString(), "pretty_name", Settings.Name, "IfType", "ETH" });
            add("Font Information", new[] { "true_type_support", "True" });
            add("Print Configuration", new[] { "version", "1" });
            add("Supported Features", new[] { "auto_data_size", "256" });
            add("Ink System Configuration", new[] { "count_drops", "True", "combine_bags", "False" });
            return config;
        }

        void SaveConfig(Dictionary<string, Dictionary<string, string>> config)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("config");
            doc.AppendChild(root);
            foreach (var section in config)
            {
                XmlElement sec = doc.CreateElement("section");
                sec.SetAttribute("name", section.Key);
                foreach (var prop in section.Value)
                {
                    XmlElement p = doc.CreateElement("prop");
                    p.SetAttribute("name", prop.Key);
                    p.SetAttribute("value", prop.Value);
                    sec.AppendChild(p);
                }
                root.AppendChild(sec);
            }
            doc.Save(LocalPath(ConfigFile));
        }

        /// <summary>Reads FLASH0/CONFIG.XML into the working configuration; false if it is missing or not readable.</summary>
        bool ReloadConfig()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(LocalPath(ConfigFile));
                var config = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                foreach (XmlElement sec in doc.DocumentElement.SelectNodes("section"))
                {
                    var props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (XmlElement p in sec.SelectNodes("prop"))
                        props[p.GetAttribute("name")] = p.GetAttribute("value");
                    config[sec.GetAttribute("name")] = props;
                }
                if (!config.ContainsKey("Network Configuration")) return false;
                lock (_lock) _config = config;
                return true;
            }
            catch (Exception ex)
            {
                _log(Settings.Serial + ": " + ConfigFile + " - " + ex.Message);
                return false;
            }
        }

        string GetConfig(string section, string prop, string defaultValue)
        {
            Dictionary<string, string> props;
            string value;
            if (_config.TryGetValue(section, out props) && props.TryGetValue(prop, out value)) return value;
            return defaultValue;
        }

        void SetConfig(string section, string prop, string value)
        {
            if (!_config.ContainsKey(section))
                _config[section] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _config[section][prop] = value;
        }

        #endregion
    }
}
