/*
 * Holds the operator tablet's monitor settings, such as the DB server connection, the multicast
 * endpoint, operator mode, auto-loop timing and whether the production rate is shown. Each setting
 * starts with a built-in default. The constructor only records the file path; Load fills the
 * fields from that XML file, and Save writes them back under one property list with the id
 * "General".
 */
using System;
using System.IO;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterMonitorSetting
    {
        private string _settingFile = string.Empty;
        private bool _dbServerSupport = false;
        private string _dbServerName = string.Empty;
        private string _dbServerIP = string.Empty;
        private int _dbServerTcpPort = 4002;
        private string _multicastIPAddress = "239.77.69.66";
        private int _multicastUdpPort = 46811;
        private bool _printerOpMode = false;
        private int _autoLoopInterval = 3000; //in milliseconds
        private bool _autoLoopEnabled = false;
        private bool _showProductionRate = true;

        /// <summary>
        /// No file access happens here. Properties keep their defaults until Load is called.
        /// </summary>
        public PrinterMonitorSetting(string file)
        {
            _settingFile = file;
        }

        public bool DBServerSupport
        {
            get {
                return _dbServerSupport;
            }
            set {
                _dbServerSupport = value;
            }
        }

        public string DBServerName
        {
            get
            {
                return _dbServerName;
            }
            set {
                _dbServerName = value;
            }
        }

        public string DBServerIP
        {
            get
            {
                return _dbServerIP;
            }
            set
            {
                _dbServerIP = value;
            }
        }

        public int DBServerTcpPort
        {
            get
            {
                return _dbServerTcpPort;
            }
            set
            {
                _dbServerTcpPort = value;
            }
        }

        public string DBServerMulticastIP
        {
            get
            {
                return _multicastIPAddress;
            }
            set
            {
                _multicastIPAddress = value;
            }
        }

        public int DBServerMulticastUdpPort
        {
            get
            {
                return _multicastUdpPort;
            }
            set
            {
                _multicastUdpPort = value;
            }
        }

        public bool PrinterOpMode
        {
            get
            {
                return _printerOpMode;
            }
            set
            {
                _printerOpMode = value;
            }
        }

        public int AutoLoopInterval
        {
            get
            {
                return _autoLoopInterval;
            }
            set
            {
                _autoLoopInterval = value;
            }
        }

        public bool AutoLoopEnabled
        {
            get
            {
                return _autoLoopEnabled;
            }
            set
            {
                _autoLoopEnabled = value;
            }
        }

        public bool ShowProductionRate
        {
            get
            {
                return _showProductionRate;
            }
            set
            {
                _showProductionRate = value;
            }
        }

        /// <summary>
        /// Does nothing if the path is empty or the file does not exist. Most keys fall back to the
        /// field's current value when absent. DBServerName and DBServerIP instead fall back to an
        /// empty string, which replaces any value set earlier. Every exception is swallowed, so a
        /// failure partway through leaves the fields read so far updated and the rest unchanged,
        /// and the caller gets no signal.
        /// </summary>
        public void Load()
        {
            XmlSetting xs = new XmlSetting();
            try
            {
                if (!String.IsNullOrEmpty(_settingFile) && File.Exists(_settingFile))
                {
                    xs.Load(_settingFile,true);
                    // The cast assumes the "General" item is a PropertyList. If it is missing or
                    // of another type, the resulting exception ends up in the empty catch.
                    PropertyList p = (PropertyList)xs.GetItem("General");

                    _dbServerSupport = p.GetBoolProperty("DBServerSupport", _dbServerSupport);

                    _dbServerName = p.GetProperty("DBServerName", string.Empty);
                    _dbServerIP = p.GetProperty("DBServerIP", string.Empty);
                    _dbServerTcpPort = p.GetIntProperty("DBServerTcpPort", _dbServerTcpPort);
                    _multicastIPAddress = p.GetProperty("MulticastIP", _multicastIPAddress);
                    _multicastUdpPort = p.GetIntProperty("MulticastUdpPort",_multicastUdpPort);
                    _printerOpMode = p.GetBoolProperty("PrinterOpMode", _printerOpMode);
                    _autoLoopInterval = p.GetIntProperty("AutoLoopInterval", _autoLoopInterval);
                    _autoLoopEnabled = p.GetBoolProperty("AutoLoopEnabled", _autoLoopEnabled);
                    _showProductionRate = p.GetBoolProperty("ShowProductionRate", _showProductionRate);
                }
            }
            catch { }
        }

        /// <summary>
        /// A missing file name is the only error reported to the caller. Any failure while writing
        /// the file is swallowed.
        /// </summary>
        public void Save()
        {
            if (String.IsNullOrEmpty(_settingFile))
            {
                throw new Exception("Setting file name not specified.");
            }

            XmlSetting xs = new XmlSetting();
            PropertyList p = new PropertyList();
            p.Id = "General";

            p.SetProperty("DBServerSupport", _dbServerSupport);
            p.SetProperty("DBServerName", _dbServerName);
            p.SetProperty("DBServerIP", _dbServerIP);
            p.SetProperty("DBServerTcpPort", _dbServerTcpPort);
            p.SetProperty("MulticastIP", _multicastIPAddress);
            p.SetProperty("MulticastUdpPort", _multicastUdpPort);
            // Operator mode is written as its string form, while the other values go through the
            // typed SetProperty overloads. Load reads it back with GetBoolProperty.
            p.SetProperty("PrinterOpMode",_printerOpMode.ToString());
            p.SetProperty("AutoLoopInterval", _autoLoopInterval);
            p.SetProperty("AutoLoopEnabled", _autoLoopEnabled);
            p.SetProperty("ShowProductionRate", _showProductionRate);
            // The written file contains only this single "General" item.
            xs.AddItem(p);
            try
            {
                xs.Save(_settingFile);
            }
            catch { }
        }

    
    }
}
