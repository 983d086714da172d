// Part of the printer stand-in (see StandInPrinter.cs): the printer's FTP server over its folder tree, with the
// commands that FtpWebRequest sends in passive mode for the methods 009 FtpWebRequestConnection uses (UploadFile,
// DownloadFile, GetFileSize, DeleteFile, ListDirectory, ListDirectoryDetails, MakeDirectory), user and password as the
// callers send them. LIST lines use the fixed columns that 010 MessageModel.MessageFileInfo.Parse_CoPilot reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrinterStandIn
{
    public class FtpServer
    {
        readonly IPAddress _address;
        readonly int _port;
        readonly string _root;
        readonly string _user;
        readonly string[] _passwords;
        readonly Action<string> _log;
        TcpListener _listener;
        readonly List<TcpClient> _clients = new List<TcpClient>();

        public FtpServer(IPAddress address, int port, string root, string user, string[] passwords, Action<string> log)
        {
            _address = address;
            _port = port;
            _root = Path.GetFullPath(root);
            _user = user;
            _passwords = passwords;
            _log = log;
        }

        public void Start()
        {
            _listener = new TcpListener(_address, _port);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "Printer FTP " + _address }.Start();
        }

        public void Stop()
        {
            if (_listener != null) _listener.Stop();
            lock (_clients)
                foreach (TcpClient c in _clients)
                    try { c.Close(); } catch { }
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch { return; }
                lock (_clients) _clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "Printer FTP session" }.Start();
            }
        }

        class Session
        {
            public StreamReader Reader;
            public StreamWriter Writer;
            public string User;
            public bool LoggedIn;
            public string Cwd = "/";
            public TcpListener Passive;

            public void Reply(int code, string text)
            {
                Writer.Write(code + " " + text + "\r\n");
                Writer.Flush();
            }
        }

        void Serve(TcpClient client)
        {
            Session s = new Session();
            try
            {
                NetworkStream stream = client.GetStream();
                s.Reader = new StreamReader(stream, new UTF8Encoding(false));
                s.Writer = new StreamWriter(stream, new UTF8Encoding(false));
                s.Reply(220, "Printer stand-in FTP ready");
                string line;
                while ((line = s.Reader.ReadLine()) != null)
                {
                    int space = line.IndexOf(' ');
                    string verb = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                    string arg = space < 0 ? string.Empty : line.Substring(space + 1);
                    _log(string.Format("{0}:{1} ftp < {2}", _address, _port, verb == "PASS" ? "PASS ****" : line));
                    if (!Handle(s, client, verb, arg)) break;
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                if (s.Passive != null) s.Passive.Stop();
                client.Close();
                lock (_clients) _clients.Remove(client);
            }
        }

        /// <summary>Answers one command; false ends the session.</summary>
        bool Handle(Session s, TcpClient client, string verb, string arg)
        {
            switch (verb)
            {
                case "USER": s.User = arg; s.LoggedIn = false; s.Reply(331, "Password required"); return true;
                case "PASS":
                    s.LoggedIn = s.User == _user && _passwords.Contains(arg);
                    if (s.LoggedIn) s.Reply(230, "Logged in"); else s.Reply(530, "Login incorrect");
                    return true;
                case "QUIT": s.Reply(221, "Goodbye"); return false;
                case "SYST": s.Reply(215, "UNIX Type: L8"); return true;
                case "FEAT":
                    s.Writer.Write("211-Features:\r\n SIZE\r\n PASV\r\n EPSV\r\n UTF8\r\n");
                    s.Reply(211, "End");
                    return true;
                // MODE and STRU get 200 here whatever their argument. An FTP server answers 504 to
                // a mode or structure it does not support.
                case "OPTS": case "NOOP": case "MODE": case "STRU": s.Reply(200, "OK"); return true;
            }
            if (!s.LoggedIn)
            {
                s.Reply(530, "Not logged in");
                return true;
            }

            string path = VirtualPath(s.Cwd, arg);
            string local = LocalPath(path);
            switch (verb)
            {
                // TYPE only echoes its argument, so files cross the data connection byte for byte
                // in both ASCII and binary type. An FTP server in ASCII type converts line endings
                // to CRLF.
                case "TYPE": s.Reply(200, "Type set to " + arg); break;
                case "PWD": case "XPWD": s.Reply(257, "\"" + s.Cwd + "\" is the current directory"); break;
                case "CWD": case "XCWD":
                    if (Directory.Exists(local)) { s.Cwd = path; s.Reply(250, "Directory changed to " + path); }
                    else s.Reply(550, arg + ": No such directory");
                    break;
                case "CDUP": s.Cwd = VirtualPath(s.Cwd, ".."); s.Reply(250, "Directory changed to " + s.Cwd); break;
                case "PASV": case "EPSV":
                    if (s.Passive != null) s.Passive.Stop();
                    IPAddress local4 = ((IPEndPoint)client.Client.LocalEndPoint).Address;
                    s.Passive = new TcpListener(local4, 0);
                    s.Passive.Start();
                    int port = ((IPEndPoint)s.Passive.LocalEndpoint).Port;
                    if (verb == "EPSV")
                        s.Reply(229, "Entering Extended Passive Mode (|||" + port + "|)");
                    else
                        s.Reply(227, string.Format("Entering Passive Mode ({0},{1},{2})", local4.ToString().Replace('.', ','), port >> 8, port & 255));
                    break;
                case "LIST": case "NLST":
                    if (!Directory.Exists(local) && !File.Exists(local)) { s.Reply(550, arg + ": No such file or directory"); break; }
                    StringBuilder list = new StringBuilder();
                    IEnumerable<string> entries = File.Exists(local) ? new[] { local } : Directory.GetFileSystemEntries(local).OrderBy(e => e, StringComparer.Ordinal);
                    foreach (string entry in entries)
                        list.Append(verb == "NLST" ? Path.GetFileName(entry) : ListLine(entry)).Append("\r\n");
                    Transfer(s, data => { byte[] b = Encoding.UTF8.GetBytes(list.ToString()); data.Write(b, 0, b.Length); });
                    break;
                case "RETR":
                    if (!File.Exists(local)) { s.Reply(550, arg + ": No such file"); break; }
                    Transfer(s, data => { using (FileStream f = File.OpenRead(local)) f.CopyTo(data); });
                    break;
                case "STOR":
                    if (!Directory.Exists(Path.GetDirectoryName(local))) { s.Reply(553, arg + ": No such directory"); break; }
                    Transfer(s, data => { using (FileStream f = File.Create(local)) data.CopyTo(f); });
                    break;
                case "SIZE":
                    if (File.Exists(local)) s.Reply(213, new FileInfo(local).Length.ToString());
                    else s.Reply(550, arg + ": No such file");
                    break;
                case "DELE":
                    if (File.Exists(local)) { File.Delete(local); s.Reply(250, "Deleted " + path); }
                    else s.Reply(550, arg + ": No such file");
                    break;
                case "MKD": case "XMKD":
                    if (Directory.Exists(local) || File.Exists(local) || !Directory.Exists(Path.GetDirectoryName(local))) s.Reply(550, arg + ": Cannot create directory");
                    else { Directory.CreateDirectory(local); s.Reply(257, "\"" + path + "\" created"); }
                    break;
                default: s.Reply(502, verb + " not implemented"); break;
            }
            return true;
        }

        /// <summary>Sends the transfer over the passive data connection the client opened.</summary>
        void Transfer(Session s, Action<Stream> transfer)
        {
            if (s.Passive == null) { s.Reply(425, "Use PASV or EPSV first"); return; }
            TcpListener passive = s.Passive;
            s.Passive = null;
            try
            {
                IAsyncResult pending = passive.BeginAcceptTcpClient(null, null);
                s.Reply(150, "Opening data connection");
                if (!pending.AsyncWaitHandle.WaitOne(10000)) { s.Reply(425, "No data connection"); return; }
                using (TcpClient data = passive.EndAcceptTcpClient(pending))
                using (NetworkStream stream = data.GetStream())
                    transfer(stream);
                s.Reply(226, "Transfer complete");
            }
            catch (Exception ex)
            {
                if (!(ex is IOException) && !(ex is SocketException) && !(ex is UnauthorizedAccessException)) throw;
                s.Reply(451, "Transfer failed: " + ex.Message);
            }
            finally
            {
                passive.Stop();
            }
        }

        /// <summary>Resolves a path given to a command against the working directory; ".." stops at the root.</summary>
        static string VirtualPath(string cwd, string arg)
        {
            if (arg.StartsWith("-")) arg = string.Empty;    // LIST options such as "-a"
            List<string> parts = new List<string>();
            string full = arg.StartsWith("/") ? arg : cwd + "/" + arg;
            foreach (string part in full.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part == ".") continue;
                if (part == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); continue; }
                parts.Add(part);
            }
            return "/" + string.Join("/", parts);
        }

        string LocalPath(string virtualPath)
        {
            return Path.Combine(_root, virtualPath.TrimStart('/'));
        }

        /// <summary>"-rw-r--r--    1 root     root         1234 Jun  8 09:09 name": size ends at column 41, date 43-54, name from 56.</summary>
        static string ListLine(string entry)
        {
            bool dir = Directory.Exists(entry);
            DateTime time = dir ? Directory.GetLastWriteTime(entry) : File.GetLastWriteTime(entry);
            long size = dir ? 0 : new FileInfo(entry).Length;
            CultureInfo us = CultureInfo.InvariantCulture;
            string date = time.ToString("MMM", us) + " " + time.Day.ToString().PadLeft(2) +
                (Math.Abs((DateTime.Now - time).TotalDays) < 180 ? " " + time.ToString("HH:mm", us) : "  " + time.Year);
            return string.Format("{0}{1,5} {2,-8} {3,-8} {4,8} {5} {6}", dir ? "drwxr-xr-x" : "-rw-r--r--", 1, "root", "root", size, date, Path.GetFileName(entry));
        }
    }
}
