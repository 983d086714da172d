// Part of the printer stand-in (see StandInPrinter.cs): the answers to the command lines of the command table
// (009 TcpProtocolBase.cs InitializeTcpCommandSpecList), in the formats its reply parsers read (ParseCommandOutputData);
// the caller adds "ACK-" and the line end.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrinterStandIn
{
    public partial class StandInPrinter
    {
        const string Print = "Print Configuration", Network = "Network Configuration", Ink = "Ink System Configuration";
        const string DateFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Settings held in the working CONFIG.XML: command, reply ({0} = value), section, property, default.
        /// A command with a default reads the setting; one without sets it to the rest of the line.
        /// </summary>
        static readonly string[][] SettingCommands =
        {
            new[] { "GET_MANUAL_SPEED", "GET_MANUAL_SPEED={0}", Print, "speed", "100" },
            new[] { "SET_MANUAL_SPEED ", "SET_MANUAL_SPEED={0}", Print, "speed", null },
            new[] { "GET_ENCODER_TIMEOUT", "GET_ENCODER_TIMEOUT={0}", Print, "encoder_timeout", "5" },
            new[] { "SET_ENCODER_TIMEOUT ", "SET_ENCODER_TIMEOUT={0}", Print, "encoder_timeout", null },
            new[] { "GET_ENCODER_DIRECTION", "GET_ENCODER_DIRECTION={0}", Print, "encoder_rotation_direction", "CW" },
            new[] { "SET_ENCODER_DIRECTION=", "SET_ENCODER_DIRECTION={0}", Print, "encoder_rotation_direction", null },
            new[] { "GET_PRINT_DIRECTION", "GET_PRINT_DIRECTION={0}", Print, "print_direction", "0" },
            new[] { "SET_PRINT_DIRECTION ", "SET_PRINT_DIRECTION=0", Print, "print_direction", null },
            new[] { "GET_PRINT_DELAY", "GET_PRINT_DELAY={0}", Print, "print_delay", "0" },
            new[] { "SET_PRINT_DELAY ", "SET_PRINT_DELAY=0", Print, "print_delay", null },
            new[] { "ENCODER=QUERY", "ENCODER={0}", Print, "encoder", "OFF" },
            new[] { "ENCODER=", "ENCODER={0}", Print, "encoder", null },
            new[] { "GET_ENCODER_DIVIDER", "ENCODER_DIVIDER={0}", Print, "encoder_divider", "1" },
            new[] { "SET_ENCODER_DIVIDER ", "SET_ENCODER_DIVIDER={0}", Print, "encoder_divider", null },
            new[] { "GET_REPEAT_TRIGGER", "REPEAT_TRIGGER={0}", Print, "repeat_trigger", "0" },
            new[] { "SET_REPEAT_TRIGGER=", "REPEAT_TRIGGER={0}", Print, "repeat_trigger", null },
            new[] { "GET_MANUAL_REPEAT_PRINT", "GET_MANUAL_REPEAT_PRINT={0}", Print, "manual_repeat_print", "0" },
            new[] { "SET_MANUAL_REPEAT_PRINT=", "SET_MANUAL_REPEAT_PRINT={0}", Print, "manual_repeat_print", null },
            new[] { "GET_CUSTOM_KEYBOARD", "CUSTOM_KEYBOARD={0}", Print, "custom_keyboard", "False" },
            new[] { "SET_CUSTOM_KEYBOARD=", "CUSTOM_KEYBOARD={0}", Print, "custom_keyboard", null },
            new[] { "GET_DOT_SIZE", "GET_DOT_SIZE={0}", Print, "dot_size", "5" },
            new[] { "SET_DOT_SIZE ", "SET_DOT_SIZE {0}", Print, "dot_size", null },
            new[] { "GET_CHARACTER_WIDTH", "GET_CHARACTER_WIDTH={0}", Print, "character_width", "0" },
            new[] { "SET_CHARACTER_WIDTH ", "SET_CHARACTER_WIDTH {0}", Print, "character_width", null },
            new[] { "GET_DOUBLEMAX_HORIZONTAL", "DOUBLEMAX_HORIZONTAL={0}", Print, "doublemax_horizontal", "0" },
            new[] { "SET_DOUBLEMAX_HORIZONTAL ", "DOUBLEMAX_HORIZONTAL={0}", Print, "doublemax_horizontal", null },
            new[] { "GET_DOUBLEMAX_VERTICAL", "DOUBLEMAX_VERTICAL={0}", Print, "doublemax_vertical", "0" },
            new[] { "SET_DOUBLEMAX_VERTICAL ", "DOUBLEMAX_VERTICAL={0}", Print, "doublemax_vertical", null },
            new[] { "GET_CPMAX_DPI", "CPMAX_DPI={0}", Print, "copilotmax_dpi", "300" },
            new[] { "SET_CPMAX_DPI=", "CPMAX_DPI={0}", Print, "copilotmax_dpi", null },
            new[] { "GET_COGNEX_ENABLED", "COGNEX_ENABLED={0}", Print, "cognex_enabled", "False" },
            new[] { "SET_COGNEX_ENABLED=", "COGNEX_ENABLED={0}", Print, "cognex_enabled", null },
            new[] { "GET_SQUIDCONNECT_PRINT_ENABLED", "SQUIDCONNECT_PRINT_ENABLED={0}", Print, "squidconnect_print_enabled", "False" },
            new[] { "SET_SQUIDCONNECT_PRINT_ENABLED ", "SQUIDCONNECT_PRINT_ENABLED={0}", Print, "squidconnect_print_enabled", null },
            new[] { "GET_DATEFORMAT", "GET_DATEFORMAT={0}", Print, "date_format", "MDY" },
            new[] { "SET_DATEFORMAT=", "SET_DATEFORMAT={0}", Print, "date_format", null },
            new[] { "GET_INK_COUNT_DROPS", "GET_INK_COUNT_DROPS={0}", Ink, "count_drops", "True" },
            new[] { "SET_INK_COUNT_DROPS=", "SET_INK_COUNT_DROPS={0}", Ink, "count_drops", null },
            new[] { "GET_INK_COMBINE_BAGS", "GET_INK_COMBINE_BAGS={0}", Ink, "combine_bags", "False" },
            new[] { "SET_INK_COMBINE_BAGS=", "SET_INK_COMBINE_BAGS={0}", Ink, "combine_bags", null },
            new[] { "GET_LANGUAGE", "LANGUAGE={0}", Print, "language", "en" },
            new[] { "SET_LANGUAGE=", "LANGUAGE={0}", Print, "language", null },
            new[] { "SET_WRITE_DELAY=", "SET_WRITE_DELAY={0}", Print, "write_delay", null },
            new[] { "SET_BACKLIGHT ", "BACKLIGHT={0}", Print, "backlight", null },
            new[] { "GET_IFTYPE", "IFTYPE={0}", Network, "IfType", "ETH" },
            new[] { "SET_IFTYPE=", "IFTYPE={0}", Network, "IfType", null },
            new[] { "GET_WIFI_SSID", "WIFI_SSID={0}", Network, "SSID", "" },
            new[] { "SET_WIFI_SSID=", "WIFI_SSID={0}", Network, "SSID", null },
            new[] { "SET_WIFI_PASSWORD=", "WIFI_PASSWORD=********", Network, "wifi_password", null },
            // Where the printer finds the DB message server (002) it sends REMOTE_MESSAGE to.
            new[] { "REMOTE=QUERY", "REMOTE={0}", Network, "remote", "OFF" },
            new[] { "REMOTE=", "REMOTE={0}", Network, "remote", null },
            new[] { "GET_REMOTE_MULTICAST", "GET_REMOTE_MULTICAST={0}", Network, "remote_multicast", "239.77.69.66" },
            new[] { "SET_REMOTE_MULTICAST=", "SET_REMOTE_MULTICAST={0}", Network, "remote_multicast", null },
            new[] { "GET_REMOTE_UDP_PORT", "GET_REMOTE_UDP_PORT={0}", Network, "remote_udp_port", "46811" },
            new[] { "SET_REMOTE_UDP_PORT=", "SET_REMOTE_UDP_PORT={0}", Network, "remote_udp_port", null },
            new[] { "GET_REMOTE_TCP_PORT", "GET_REMOTE_TCP_PORT={0}", Network, "remote_tcp_port", "4002" },
            new[] { "SET_REMOTE_TCP_PORT=", "SET_REMOTE_TCP_PORT={0}", Network, "remote_tcp_port", null },
            new[] { "GET_REMOTE_NAME", "GET_REMOTE_NAME={0}", Network, "remote_name", "" },
            new[] { "SET_REMOTE_NAME=", "SET_REMOTE_NAME={0}", Network, "remote_name", null },
            new[] { "GET_REMOTE_IP", "GET_REMOTE_IP={0}", Network, "remote_ip", "0.0.0.0" },
            new[] { "SET_REMOTE_IP=", "SET_REMOTE_IP={0}", Network, "remote_ip", null },
        };

        /// <summary>Answers one command line; the reply is the text after "ACK-".</summary>
        string HandleCommand(string line, Session session)
        {
            lock (_lock)
            {
                string reply = HandleFixedCommand(line, session) ?? HandleCijCommand(line);
                if (reply != null) return reply;

                foreach (string[] c in SettingCommands)
                {
                    if (c[4] != null && line == c[0])
                        return string.Format(c[1], GetConfig(c[2], c[3], c[4]));
                    if (c[4] == null && line.StartsWith(c[0], StringComparison.Ordinal))
                    {
                        string value = line.Substring(c[0].Length).Trim();
                        SetConfig(c[2], c[3], value);
                        return string.Format(c[1], value);
                    }
                }
                // Per-head settings: "<command> <head>" reads, "<command> <value> <head>" sets (parameters reversed).
                string[] words = line.Split(' ');
                if (words.Length == 2 && words[0] == "GET_PRINTHEAD_ENABLE")
                    return string.Format("PRINTHEAD_ENABLE {0}={1}", words[1], GetConfig(Print, "printhead_enable_head" + words[1], "True"));
                if (words.Length == 3 && words[0] == "SET_PRINTHEAD_ENABLE")
                {
                    SetConfig(Print, "printhead_enable_head" + words[2], words[1]);
                    return string.Format("PRINTHEAD_ENABLE {0}={1}", words[2], words[1]);
                }
                if (words.Length == 2 && words[0] == "GET_HEAD_SPACING")
                    return "GET_HEAD_SPACING=" + GetConfig(Print, "head_spacing_head" + words[1], "0");
                if (words.Length == 3 && words[0] == "SET_HEAD_SPACING")
                {
                    SetConfig(Print, "head_spacing_head" + words[2], words[1]);
                    return "SET_HEAD_SPACING=" + words[1];
                }
                if (words.Length == 2 && words[0] == "GET_SPIT_SETTINGS")
                    return "GET_SPIT_SETTINGS=" + GetConfig(Print, "spit_settings_head" + words[1], "0");
                if (line.StartsWith("SET_SPIT_SETTINGS="))
                {
                    // "SET_SPIT_SETTINGS=<settings>,<head>"; the settings may hold commas themselves.
                    string value = line.Substring("SET_SPIT_SETTINGS=".Length);
                    int comma = value.LastIndexOf(',');
                    if (comma < 0) return "Error! Invalid spit settings";
                    SetConfig(Print, "spit_settings_head" + value.Substring(comma + 1), value.Substring(0, comma));
                    return "SET_SPIT_SETTINGS Success";
                }
                if (line.StartsWith("GET_SYSID="))
                {
                    string index = line.Substring("GET_SYSID=".Length);
                    return string.Format("SYSID_{0}={1}", index, GetConfig(Print, "sysid_" + index, string.Empty));
                }
                if (line.StartsWith("SET_SYSID=") && line.IndexOf(' ') > 0)
                {
                    string index = line.Substring(10, line.IndexOf(' ') - 10), value = line.Substring(line.IndexOf(' ') + 1);
                    SetConfig(Print, "sysid_" + index, value);
                    return string.Format("SYSID_{0}={1}", index, value);
                }
                return "Error! Unknown command " + words[0];
            }
        }

        string HandleFixedCommand(string line, Session session)
        {
            PrinterSettings s = Settings;
            switch (line)
            {
                case "GET_SYSTEM_INFORMATION":
                    return string.Format("SYSTEM_INFORMATION={0},{1},{2},{3},{4},{5},{6}", s.PrinterType, s.PrintheadType,
                        s.Serial, s.SoftwareVersion, s.FirmwareVersion, s.Heads, s.Jets);
                case "PRINTER_NAME=QUERY": return "PRINTER_NAME=" + GetConfig(Network, "pretty_name", s.Name);
                case "READ_SERIAL_NUMBER": return "SERIAL_NUMBER=" + s.Serial;
                case "V": return s.SoftwareVersion;
                case "GET_FIRMWARE_VERSION": return s.FirmwareVersion;
                case "GET_PRINTHEAD_VERSION": return s.FirmwareVersion;
                case "GET_INK_VERSION": return "INK VERSION=" + GetConfig(Ink, "version", "1.0");
                case "GET_SUPPORTED_LANGUAGES": return "SUPPORTED_LANGUAGES=en";

                case "A": session.PrintCompleteAck = true; return "Print Complete Enabled";
                case "a": session.PrintCompleteAck = false; return "Print Complete Disabled";

                case "B":
                    if (_workingFile == null) return "Error! No file name set using N command!";
                    return Build(_workingFile) ? "Build " + _workingFile + " Complete..." : "Error building '" + _workingFile + "'!";
                case "b": return _buildTimeMs + " ms";
                case "n": return _lastBuilt;
                case "P":
                    if (_workingFile == null || FindMessage(_workingFile) == null) return "Error! No working file name set!";
                    WritePreviews(_workingFile);
                    return "Print preview successful";
                case "M":
                    if (_workingFile == null) return "Error! No working file name set!";
                    string file = FindMessage(_workingFile);
                    if (file == null) return "Error! Cannot open input file '" + _workingFile + "'";
                    using (MD5 md5 = MD5.Create())
                        return "MD5 for " + _workingFile + "=" + BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant();

                case "C": return _autoData.Count < s.AutoDataQueue ? "Auto Data XON" : "Auto Data XOFF";

                case "o": return InkLevels();
                case "t": return "Date = " + (DateTime.Now + _clockOffset).ToString(DateFormat, CultureInfo.InvariantCulture);
                case "U":
                    double usedMB = UsedBytes() / 1e6;
                    return string.Format(CultureInfo.InvariantCulture, "Size={0} MB,Used={1:0.0} MB,{2:0}% used", s.DiskSizeMB, usedMB, 100 * usedMB / s.DiskSizeMB);
                case "LED_STATUS": return "LED_STATUS=" + (TriggerOn ? 1 : 0);

                case "PRINT_TRIGGER=QUERY": return "PRINT_TRIGGER=" + (TriggerOn ? "ON" : "OFF");
                case "PRINT_TRIGGER=ON":
                    if (string.IsNullOrEmpty(_lastBuilt)) return "Error! No message built!";
                    SetTrigger(true);
                    return "PRINT_TRIGGER=ON";
                case "PRINT_TRIGGER=OFF": SetTrigger(false); return "PRINT_TRIGGER=OFF";
                case "PRODUCTION_COUNTER=QUERY": return "PRODUCTION_COUNTER=" + ProductionCounter;
                case "PRODUCTION_COUNTER_NORESET=QUERY": return "PRODUCTION_COUNTER_NORESET=0x" + TotalPrints.ToString("X8");
                case "GET_SPIT_ACTIVE": return "GET_SPIT_ACTIVE=0";
                case "GET_OPERATOR_MODE": return "OPERATOR_MODE=" + _operatorMode;
                case "GET_PEAK_ENCODER_SPEED": return "PEAK_ENCODER_SPEED=0";
                case "RESET_PEAK_ENCODER_SPEED": return "PEAK_ENCODER_RESET";
                case "GET_ENCODER_SPEED": return "ENCODER_SPEED=" + (TriggerOn ? GetConfig(Print, "speed", "100") : "0");

                case "RELOAD_CONFIG": return ReloadConfig() ? "CONFIG.XML reloaded" : "CONFIG.XML Error";
                case "WRITE_CONFIG_FILE": SaveConfig(_config); return "Configuration Written";
                case "GET_NETWORK_CONFIG":
                    return string.Format("NETWORK_CONFIG={0},{1},{2}", GetConfig(Network, "network_address", s.Address),
                        GetConfig(Network, "subnet_mask", "255.0.0.0"), GetConfig(Network, "default_gateway", "0.0.0.0"));
                case "GET_ALARM_DATA": return "ALARM " + AlarmData();
                // The static address as 015 PrinterSetting_NetStaticIP reads and writes it: "ip,mask,gateway".
                case "GET_STATIC_IP":
                    return string.Format("STATIC_IP={0},{1},{2}", GetConfig(Network, "network_address", s.Address),
                        GetConfig(Network, "subnet_mask", "255.0.0.0"), GetConfig(Network, "default_gateway", "0.0.0.0"));

                case "FILE_CLEAN": _fileCleaned = CleanFiles(); return _fileCleaned ? "File clean initiated" : "File cleaning cannot be started";
                case "FILE_CLEAN_STATUS": return _fileCleaned ? "File cleaning successful" : "File cleaning unsuccessful";
                case "SW_UPDATE_BEGIN": _updateStarted = StartUpdate(); return _updateStarted ? "SW Update Initiated" : "SW update not found!";
                case "SW_UPDATE_STATUS": return _updateStarted ? "SW Update Successful" : "SW Update Failure";
                case "FPGA_PROGRAM": _updateStarted = StartUpdate(); return _updateStarted ? "FPGA Programming Initiated" : "FPGA update not found!";
                case "FPGA_STATUS": return _updateStarted ? "FPGA Programming Successful" : "FPGA Programming Failure";
                case "PH_PROGRAM_STATUS": return _updateStarted ? "PH Update Successful" : "PH Update Failure";
                case "FPGA_RECONFIGURE": SetTrigger(false); return "FPGA RECONFIGURE Complete";
            }

            if (line.StartsWith("BUILD_MESSAGE "))
            {
                string name = line.Substring("BUILD_MESSAGE ".Length).Trim();
                if (FindMessage(name) == null) return "Error! Message " + name + " does not exist!";
                _workingFile = name;
                return Build(name) ? "Build " + name + " Complete..." : "Error building '" + name + "'!";
            }
            if (line.StartsWith("N"))
            {
                string name = line.Substring(1).Trim();
                if (FindMessage(name) == null) return "Error setting file name to '" + name + "'!";
                _workingFile = name;
                return "File Name = " + name;
            }
            if (line.StartsWith("D"))
            {
                string record = line.Substring(1);
                if (record.IndexOf("_CLEAR_ADQ_") >= 0)
                {
                    _autoData.Clear();
                    _recordPrintsLeft = 0;
                    return "Auto Data queue cleared";
                }
                if (_autoData.Count >= Settings.AutoDataQueue) return "Auto Data XOFF";
                _autoData.Enqueue(record);
                _autoDataUsed = true;
                return "Auto Data Received";
            }
            if (line.StartsWith("T"))
            {
                DateTime time;
                if (!DateTime.TryParseExact(line.Substring(1).Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                    return "Error! Invalid date = " + line.Substring(1).Trim();
                _clockOffset = time - DateTime.Now;
                return "Date = " + time.ToString(DateFormat, CultureInfo.InvariantCulture);
            }
            if (line.StartsWith("O") && line.Split(' ').Length == 2)
            {
                // "O<level> <head>" (TcpProtocolBase sends WriteInkLevel's parameters reversed).
                string[] p = line.Substring(1).Split(' ');
                int level, head;
                if (!int.TryParse(p[0], out level) || !int.TryParse(p[1], out head) || head < 0 || head > _inkLevels.Length || level < 0 || level > 100)
                    return "Ink Level=Error";
                for (int i = 0; i < _inkLevels.Length; i++)
                    if (head == 0 || head == i + 1) _inkLevels[i] = level;
                CheckAlarms();
                return InkLevels();
            }
            if (line.StartsWith("PRODUCTION_COUNTER="))
            {
                int count;
                if (!int.TryParse(line.Substring("PRODUCTION_COUNTER=".Length), out count) || count < 0) return "PRODUCTION_COUNTER=ERROR";
                ProductionCounter = count;
                return "PRODUCTION_COUNTER=" + count;
            }
            if (line.StartsWith("SET_STATIC_IP="))
            {
                string[] p = line.Substring("SET_STATIC_IP=".Length).Split(',');
                string[] keys = { "network_address", "subnet_mask", "default_gateway" };
                for (int i = 0; i < keys.Length && i < p.Length; i++) SetConfig(Network, keys[i], p[i].Trim());
                return "STATIC_IP=" + line.Substring("SET_STATIC_IP=".Length);
            }
            if (line.StartsWith("GET_PURGE_COUNT"))
                return "PURGE_COUNT=0";
            if (line.StartsWith("SET_OPERATOR_MODE="))
            {
                string mode = line.Substring("SET_OPERATOR_MODE=".Length).Trim();
                if (new[] { "True", "False", "Persist" }.Contains(mode, StringComparer.OrdinalIgnoreCase)) _operatorMode = mode;
                return "OPERATOR_MODE=" + _operatorMode;
            }
            if (line.StartsWith("CLEAR_ALARM_DATA "))
                return "ALARM " + AlarmData();
            if (line.StartsWith("SET_INK_CARTRIDGE_CHANGE "))
            {
                // "SET_INK_CARTRIDGE_CHANGE  <head> <size>": a new cartridge is full.
                int head;
                string[] p = line.Substring("SET_INK_CARTRIDGE_CHANGE ".Length).Trim().Split(' ');
                if (!int.TryParse(p[0], out head)) return "SET_INK_CARTRIDGE_CHANGE=ERROR";
                for (int i = 0; i < _inkLevels.Length; i++)
                    if (head == 0 || head == i + 1) _inkLevels[i] = 100;
                return "SET_INK_CARTRIDGE_CHANGE=OK";
            }
            if (line.StartsWith("PH") && line.EndsWith("_PROGRAM"))
            {
                _updateStarted = StartUpdate();
                return _updateStarted ? "PH Update Initiated" : "PH update not found!";
            }
            return HandleCounterCommand(line);
        }

        /// <summary>"Ink Level=75% 80%": one level per head (PrinterStatusData.ParseInkLevelData).</summary>
        string InkLevels()
        {
            return "Ink Level=" + string.Join(" ", _inkLevels.Select(l => ((int)Math.Ceiling(l)) + "%"));
        }

        string AlarmData()
        {
            return "InkLevelLow=" + (_inkLevels.Any(l => l < 10) ? 1 : 0);
        }

        /// <summary>File clean: removes the messages and auto-data files except the message built last.</summary>
        bool CleanFiles()
        {
            string keep = _lastBuilt.Length > 0 ? FindMessage(_lastBuilt) : null;
            foreach (string folder in new[] { "messages", "autodata" })
                foreach (string file in Directory.GetFiles(LocalPath(folder)))
                    if (file != keep) File.Delete(file);
            return true;
        }

        /// <summary>An update needs a file in updates/; it is used up by the update.</summary>
        bool StartUpdate()
        {
            string[] files = Directory.GetFiles(LocalPath("updates"));
            foreach (string file in files) File.Delete(file);
            return files.Length > 0;
        }
    }
}
