using System;
using System.Drawing;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// One communication log line of a printer or print station: its type, text, direction (PC to
    /// device or back) and display colour.
    /// </summary>
    public class LogGeneratedEventArgs : EventArgs
    {
        private LogTypeEnum _logType;
        private string _log;
        private bool _pcToDevice;
        private Color _color;

        public LogGeneratedEventArgs(LogTypeEnum logType, string log, bool pcToDevice, Color color)
        {
            this._logType = logType;
            this._log = log;
            this._pcToDevice = pcToDevice;
            this._color = color;
        }

        public LogTypeEnum LogType
        {
            get { return this._logType; }
        }

        public string Log
        {
            get { return this._log; }
        }

        public bool PcToDevice
        {
            get { return this._pcToDevice; }
        }

        public Color Color
        {
            get { return this._color; }
        }
    }
}
