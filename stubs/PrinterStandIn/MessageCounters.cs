// Part of the printer stand-in (see StandInPrinter.cs): the counters of the message built last, read from its
// message.xml (printer/head/elements/counter: Start, Stop, Current, Step, Direction, Format). A numeric counter steps
// once per print, from Start to Stop and back to Start. Commands: "GET_ACTIVE_COUNTERS <head>",
// "GET_COUNTER_INFO <index> <head>", "SET_COUNTER_INFO <index> <current> <head>" (009 TcpProtocolBase).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;

namespace PrinterStandIn
{
    public partial class StandInPrinter
    {
        class Counter
        {
            public long Start, Stop, Step = 1, Base;
            public long BasePrints;
            public bool Down;
            public string Format = "Numeric", Value;
        }

        readonly Dictionary<string, Counter> _counters = new Dictionary<string, Counter>();
        string _countersOf;

        /// <summary>Answers the counter commands, or null for another command.</summary>
        string HandleCounterCommand(string line)
        {
            string[] p = line.Split(' ');
            if (p.Length < 2 || !p[0].EndsWith("_COUNTERS") && !p[0].EndsWith("_COUNTER_INFO")) return null;
            LoadCounters();
            switch (p[0])
            {
                case "GET_ACTIVE_COUNTERS":
                    string[] indexes = _counters.Keys.Where(k => k.StartsWith(p[1] + ",")).Select(k => k.Substring(k.IndexOf(',') + 1)).ToArray();
                    return indexes.Length == 0 ? "GET_ACTIVE_COUNTERS NONE ACTIVE" : "GET_ACTIVE_COUNTERS=" + string.Join(",", indexes);
                case "GET_COUNTER_INFO":
                    Counter c;
                    if (p.Length < 3 || !_counters.TryGetValue(p[2] + "," + p[1], out c)) return "Error! No information for counter " + p[1];
                    return string.Format("GET_COUNTER_INFO={0},{1},{2},{3},{4}", c.Start, c.Stop, CounterValue(c), c.Down ? "Down" : "Up", c.Format);
                case "SET_COUNTER_INFO":
                    long value;
                    if (p.Length < 4 || !_counters.TryGetValue(p[3] + "," + p[1], out c) || !long.TryParse(p[2], out value) || value < Math.Min(c.Start, c.Stop) || value > Math.Max(c.Start, c.Stop))
                        return "Error! Unable to set counter " + p[1];
                    c.Base = value;
                    c.BasePrints = TotalPrints;
                    return "SET_COUNTER_INFO Successful. New value is " + value;
            }
            return null;
        }

        /// <summary>Reads the counters of the message built last (once per built message).</summary>
        void LoadCounters()
        {
            if (_countersOf == _lastBuilt) return;
            _countersOf = _lastBuilt;
            _counters.Clear();
            string file = _lastBuilt.Length > 0 ? FindMessage(_lastBuilt) : null;
            if (file == null) return;
            try
            {
                XmlDocument doc = new XmlDocument();
                using (ZipArchive zip = ZipFile.OpenRead(file))
                using (Stream stream = zip.GetEntry("message.xml").Open())
                    doc.Load(stream);
                foreach (XmlElement counter in doc.SelectNodes("/message/printer/head/elements/counter"))
                {
                    Func<string, string> prop = name => { XmlElement e = (XmlElement)counter.SelectSingleNode("prop[@name='" + name + "']"); return e == null ? null : e.GetAttribute("value"); };
                    Counter c = new Counter { Value = prop("Current"), Format = prop("Format") ?? "Numeric", Down = prop("Direction") == "Down", BasePrints = TotalPrints };
                    long.TryParse(prop("Start"), out c.Start);
                    long.TryParse(prop("Stop"), out c.Stop);
                    long.TryParse(prop("Current"), out c.Base);
                    long.TryParse(prop("Step") ?? "1", out c.Step);
                    _counters[((XmlElement)counter.ParentNode.ParentNode).GetAttribute("index") + "," + counter.GetAttribute("index")] = c;
                }
            }
            catch (Exception ex)
            {
                _log(Settings.Serial + ": counters of " + _lastBuilt + " - " + ex.Message);
            }
        }

        /// <summary>The counter's value now: numeric counters step once per print since their base, wrapping at the end.</summary>
        string CounterValue(Counter c)
        {
            if (c.Format != "Numeric") return c.Value;
            long low = Math.Min(c.Start, c.Stop), span = Math.Abs(c.Stop - c.Start) + 1;
            long steps = (TotalPrints - c.BasePrints) * c.Step * (c.Down ? -1 : 1);
            long offset = ((c.Base - low + steps) % span + span) % span;
            return (low + offset).ToString();
        }
    }
}
