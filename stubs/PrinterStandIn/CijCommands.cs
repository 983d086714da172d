// Part of the printer stand-in (see StandInPrinter.cs): the continuous-inkjet (CIJ) commands of 009 TcpProtocolCIJ and
// the few other commands the operator tablet (015) sends, in the reply forms TcpProtocolCIJ.ParseCommandOutputData
// reads. Ink operations run for a while and then complete; the parameter groups live in the working CONFIG.XML;
// alarms that come on are written to /alarmdata.log ("yyyy-MM-dd HH:mm:ss<TAB>Name=value").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PrinterStandIn
{
    public partial class StandInPrinter
    {
        const int InkOperationMs = 1500;
        const string AlarmLog = "alarmdata.log";

        // Ink operation code -> the InkOperationStatus codes it reports while running and when done.
        static readonly Dictionary<int, int[]> InkOperations = new Dictionary<int, int[]>
        {
            { 0, new[] { 49, 50 } }, { 8, new[] { 68, 69 } }, { 6, new[] { 63, 64 } },   // start jetting
            { 1, new[] { 51, 52 } }, { 2, new[] { 53, 54 } }, { 7, new[] { 51, 52 } },   // stop jetting
            { 3, new[] { 55, 56 } }, { 4, new[] { 57, 58 } }, { 5, new[] { 61, 62 } }, { 9, new[] { 59, 60 } }, { 10, new[] { 65, 66 } },
        };

        // Parameter groups: command word -> CONFIG.XML section and its defaults ("Name=value,...").
        static readonly Dictionary<string, string[]> CijGroups = new Dictionary<string, string[]>
        {
            { "CIJ_PRINTPARAM", new[] { "CIJ Print Parameters", "PrintMode=1,TriggerMode=0,DelayMode=0,PrintDelay=0,PrintsPerTrigger=1,PrintInterval=0,TriggerBoundTime=0,Direction=0,RevDirection=0,RevPrintCount=0,Encoder=0,EncoderDivider=1,MeterFactor=1000,Speed=60,CharWidth=1,CharHeight=100,PrintDotMatrix=4" } },
            { "CIJ_SYSTEMPARAM", new[] { "CIJ System Parameters", "Viscosity=60,Pressure=30,Modulation=120,HighVoltage=300,ChargingMode=0,Heater=False" } },
            { "CIJ_ALARMPARAM", new[] { "CIJ Alarm Parameters", "Gutter=1,HighTemp=1,LowTemp=1,Overflow=1,HeadCover=1,HighVoltage=1" } },
        };

        int _inkOperation = -1;
        DateTime _inkOperationStart;
        readonly HashSet<string> _activeAlarms = new HashSet<string>();

        bool IsCij { get { return Settings.PrinterType.Equals("CIJ", StringComparison.OrdinalIgnoreCase); } }

        /// <summary>Answers a CIJ or tablet command, or null for another command.</summary>
        string HandleCijCommand(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2);
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            int code;
            if (line.StartsWith("IO8 ")) return "IO8=0";                           // Squid connect input, off
            if (line.StartsWith("i") && line.Length > 1 && char.IsDigit(line[1]))   // purge "i<nozzle> <head>", stop "i0 <head>"
                return line.StartsWith("i0") ? "Purge Stopped" : "Purge Started";
            if (words[0].EndsWith("_GET") && CijGroups.ContainsKey(words[0].Substring(0, words[0].Length - 4)))
                return words[0] + " " + CijGroup(words[0].Substring(0, words[0].Length - 4), null);
            if (words[0].EndsWith("_SET") && CijGroups.ContainsKey(words[0].Substring(0, words[0].Length - 4)))
                return words[0] + " " + CijGroup(words[0].Substring(0, words[0].Length - 4), arg);
            switch (words[0])
            {
                case "CIJ_INKOPERATION":
                    if (!int.TryParse(arg, out code) || !InkOperations.ContainsKey(code)) return "CIJ_INKOPERATION Error";
                    _inkOperation = code;
                    _inkOperationStart = DateTime.Now;
                    return "CIJ_INKOPERATION " + code + " Initiated";
                case "CIJ_INKOPERATION_STATUS": return "CIJ_INKOPERATION_STATUS " + InkOperationStatus();
                case "CIJ_INKJETTING_STATUS": return "CIJ_INKJETTING_STATUS " + JettingStatus();
                case "CIJ_STATUSDATA_GET":
                    return "CIJ_STATUSDATA_GET " + string.Format(CultureInfo.InvariantCulture, "Viscosity={0},DynaTargetVisco={0},Pressure={1},PumpSpeed={2},AirTemp=25,ElecTemp=30,InkTemp=25,PrintheadTemp=25,PrintheadCover=0,Gutter=0,HighVoltage=0,InkEmpty={3},SolventEmpty=0,MixOverflow=0,MixRefillStatus=0,InkHours={4}",
                        GetConfig(CijGroups["CIJ_SYSTEMPARAM"][0], "Viscosity", "60"), JettingStatus() == 2 ? 17 : 0, JettingStatus() == 2 ? 2400 : 0,
                        _inkLevels.Any(l => l <= 0) ? 1 : 0, (long)(TotalPrints * 3.6));
                case "CIJ_ALARMDATA_GET": return "CIJ_ALARMDATA_GET " + CheckAlarms();
                case "CIJ_ALARMDATA_CLEAR":
                    File.Delete(LocalPath(AlarmLog));
                    return "CIJ_ALARMDATA_CLEAR OK";
                case "CIJ_GET_VERSION": return "CIJ_GET_VERSION MainBoard=" + Settings.FirmwareVersion + ",PrintheadHeater=False";
                case "CIJ_GET_CHIPINFO":
                    return "CIJ_GET_CHIPINFO " + string.Format(CultureInfo.InvariantCulture, "Ink={0:0},Solvent=100,CycleTime_F=2000,TotalTime_F=2000", _inkLevels[0]);
                case "CIJ_GET_CHIPMODE": return "CHIPMODE=0";
                case "CIJ_GET_PRESSURE_STATE": return "PRESSURE_STATE=83";
                case "CIJ_PH_HEATING": return arg.EndsWith("CANCEL") ? "CIJ_PH_HEATING CANCELED" : "CIJ_PH_HEATING 0";
                case "CIJ_INKVALVE": return "CIJ_INKVALVE OK";
                case "CIJ_DEVICE_DIAGNOSTIC": return "CIJ_DEVICE_DIAGNOSTIC 0";
                case "CIJ_VISCOSITY_ADJUST": return "CIJ_VISCOSITY_ADJUST " + InkOperationStatus();
                case "CIJ_CLEAN_LONG_TERM":
                case "CIJ_CLEAN_SHORT_TERM":
                    _inkOperation = words[0] == "CIJ_CLEAN_LONG_TERM" ? 5 : 9;
                    _inkOperationStart = DateTime.Now;
                    return words[0] + " " + InkOperationStatus();
                case "CIJ_SOLVENT_SUPPLEMENT":
                case "CIJ_EMPTY_TUBE_START":
                case "CIJ_EMPTY_TUBE_STOP":
                    return words[0];
            }
            return null;
        }

        /// <summary>Sets the given parameters ("Name=value,...") of a group, then reads the group's parameters.</summary>
        string CijGroup(string group, string values)
        {
            string section = CijGroups[group][0];
            foreach (string pair in (values ?? string.Empty).Split(','))
                if (pair.IndexOf('=') > 0) SetConfig(section, pair.Substring(0, pair.IndexOf('=')).Trim(), pair.Substring(pair.IndexOf('=') + 1).Trim());
            return string.Join(",", CijGroups[group][1].Split(',').Select(pair =>
                pair.Substring(0, pair.IndexOf('=')) + "=" + GetConfig(section, pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1))));
        }

        int InkOperationStatus()
        {
            if (_inkOperation < 0) return 48;   // powered on
            int[] codes = InkOperations[_inkOperation];
            return (DateTime.Now - _inkOperationStart).TotalMilliseconds < InkOperationMs ? codes[0] : codes[1];
        }

        /// <summary>OperatorTabletForm.JettingStatusEnum: 0 jetting starts, 1 stopping, 2 jetting, 3 stopped.</summary>
        int JettingStatus()
        {
            bool running = _inkOperation >= 0 && (DateTime.Now - _inkOperationStart).TotalMilliseconds < InkOperationMs;
            if (_inkOperation == 0 || _inkOperation == 6 || _inkOperation == 8) return running ? 0 : 2;
            if (_inkOperation == 1 || _inkOperation == 2 || _inkOperation == 7) return running ? 1 : 3;
            return _inkOperation < 0 ? 3 : 2;
        }

        /// <summary>The alarms now on ("Name=1,..."); an alarm that comes on is added to the alarm log (kept by CIJ printers).</summary>
        string CheckAlarms()
        {
            Dictionary<string, bool> alarms = new Dictionary<string, bool> { { "InkLevelLow", _inkLevels.Any(l => l < 10) } };
            if (IsCij && !File.Exists(LocalPath(AlarmLog))) File.WriteAllText(LocalPath(AlarmLog), string.Empty);
            foreach (var alarm in alarms)
            {
                if (alarm.Value && _activeAlarms.Add(alarm.Key) && IsCij)
                    File.AppendAllText(LocalPath(AlarmLog), DateTime.Now.Add(_clockOffset).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\t" + alarm.Key + "=1\n");
                if (!alarm.Value) _activeAlarms.Remove(alarm.Key);
            }
            return string.Join(",", alarms.Select(a => a.Key + "=" + (a.Value ? 1 : 0)));
        }
    }
}
