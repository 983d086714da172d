/*
 * Holds the state that FileLog's parts share: the open log stream, the header and footer text, and
 * the limits LogData uses. LogData closes a file once it reaches _sizeLimit bytes and keeps at
 * most _logFileCountLimit files.
 */
using System;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.TcpUtility.Communication
{
    public partial class FileLog
    {
        private string _logHeader;
        private string _logFooter;
        private FileStream _logFileStream;

        /// <summary>
        /// Format string whose {0} is filled with a yyyyMMddHHmm timestamp by Create and with "*"
        /// by CleanOldLogFiles.
        /// </summary>
        private string _fileNameMacro = String.Empty;
        private long _sizeLimit = 1 * 1024 * 1024;      // in bytes
        private int _logFileCountLimit = 100;           // max 100 log files.

        public FileLog(string fileNameMacro, int sizeLimit, int logFileCountLimit)
        {
            this._fileNameMacro = fileNameMacro;

            this._sizeLimit = sizeLimit;
            this._logFileCountLimit = logFileCountLimit;
        }

        public String LogHeader { get { return this._logHeader; } set { this._logHeader = value; } }
        public String LogFooter { get { return this._logFooter; } set { this._logFooter = value; } }
        public String FileName { get { if (this._logFileStream != null) { return this._logFileStream.Name; } return string.Empty; } }
    }
}
