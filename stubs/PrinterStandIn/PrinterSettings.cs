// Part of the printer stand-in (stands in for the label printers the suite talks to; see StandInPrinter.cs).
// The settings of one played printer: its identity (the type ids of build/PrinterType/*.Setting, serial, versions,
// heads, jets), where it listens and the folder that holds its FTP tree. Read from "Key=Value" pairs (command line or
// settings file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace PrinterStandIn
{
    public class PrinterSettings
    {
        public string Address = "127.0.0.1";
        public int TcpPort = 4000;                  // TcpClientWrapper.DEFAULT_TCP_PORT
        public int FtpPort = 21;                    // FtpWebRequestConnection: PORT property, default 21
        public int UdpPort = 46810;                 // AppSettings.DEFAULT_MULTICASTGROUP_PORT
        public string MulticastGroup = "239.77.69.66";

        public string PrinterType = "CoPilot";      // section id in PrinterTypes.Setting
        public string PrintheadType = "CP256";      // section id in PrintheadTypes.Setting
        public string Serial = "CP2401001";         // must match the type's SNLength/SNStartWith/SNFormat
        public string Name = "CoPilot Stand-in";
        public string SoftwareVersion = "2.2.70";
        public string FirmwareVersion = "1.4.2";
        public int Heads = 1;
        public int Jets = 256;

        /// <summary>Root of the FTP tree (messages/, autodata/, FLASH0/, RAM0/, updates/); default Root/Serial.</summary>
        public string Folder;
        public string FtpUser = "root";
        /// <summary>Passwords accepted for FtpUser: the literals the callers send (PrinterConnectionModel.cs:773,
        /// 014 PrinterModel.cs:408, 008 DownloadConfigurationForm.cs:325), ';'-separated.</summary>
        public string FtpPasswords = "<FTP_PASSWORD>;FTP_PASSWORD_PLACEHOLDER;<ftp-password>";

        /// <summary>While the trigger is on, one print every PrintInterval milliseconds.</summary>
        public int PrintInterval = 1000;
        public int AutoDataQueue = 4;
        public int DiskSizeMB = 512;

        /// <summary>Sets one field by name (case-insensitive), e.g. "TcpPort", "4001".</summary>
        public void Set(string key, string value)
        {
            FieldInfo field = typeof(PrinterSettings).GetField(key.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (field == null)
                throw new ArgumentException("Unknown printer setting: " + key);
            field.SetValue(this, Convert.ChangeType(value.Trim(), field.FieldType, CultureInfo.InvariantCulture));
        }

        public PrinterSettings Clone()
        {
            return (PrinterSettings)MemberwiseClone();
        }

        /// <summary>
        /// Reads printers from arguments: "Root=folder" sets the folder that holds one sub-folder per printer,
        /// "--printer" starts another printer (it copies the one before, so only what differs need be given),
        /// a file name reads its lines the same way ('#' starts a comment, "[printer]" is "--printer"),
        /// every other "Key=Value" sets a field of the current printer.
        /// </summary>
        public static List<PrinterSettings> Parse(IEnumerable<string> args, ref string root)
        {
            List<PrinterSettings> printers = new List<PrinterSettings>();
            PrinterSettings current = null;
            foreach (string arg in args)
            {
                string item = arg.Trim();
                if (item.Length == 0 || item.StartsWith("#"))
                    continue;
                if (item == "--printer" || item.Equals("[printer]", StringComparison.OrdinalIgnoreCase))
                {
                    current = current == null ? new PrinterSettings() : current.Clone();
                    current.Folder = null;
                    printers.Add(current);
                    continue;
                }
                int eq = item.IndexOf('=');
                if (eq < 0 && File.Exists(item))
                {
                    List<PrinterSettings> fromFile = Parse(File.ReadAllLines(item), ref root);
                    printers.AddRange(fromFile);
                    if (fromFile.Count > 0) current = fromFile[fromFile.Count - 1];
                    continue;
                }
                if (eq <= 0)
                    throw new ArgumentException("Expected Key=Value, --printer or a settings file: " + item);
                string key = item.Substring(0, eq), value = item.Substring(eq + 1);
                if (key.Trim().Equals("Root", StringComparison.OrdinalIgnoreCase))
                {
                    root = value.Trim();
                    continue;
                }
                if (current == null)
                {
                    current = new PrinterSettings();
                    printers.Add(current);
                }
                current.Set(key, value);
            }
            if (printers.Count == 0)
                printers.Add(new PrinterSettings());
            return printers;
        }
    }
}
