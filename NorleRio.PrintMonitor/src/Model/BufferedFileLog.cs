/*
 * Collects log lines in memory and writes them to the underlying FileLog as one block, either when
 * a caller asks for a flush or when the buffer holds more lines than the configured size. Both
 * logging methods append under a lock on the list. The flush drains the list under the same lock
 * and hands the joined text to the base LogData, so file creation and size-based rotation still
 * apply. Close flushes pending lines before the base writes its footer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    public class BufferedFileLog : FileLog
    {
        /// <summary>
        /// Line-count threshold: a flush happens once the count goes above it, so with the default
        /// of 200 the 201st buffered line triggers the write.
        /// </summary>
        private int _bufferSize = 200;
        private List<string> _bufferLog = new List<string>();

        public BufferedFileLog(string fileNameMacro, int sizeLimit)
            : base(fileNameMacro, sizeLimit)
        {
        }

        public BufferedFileLog(string fileNameMacro, int sizeLimit, int fileCountLimit) : base(fileNameMacro, sizeLimit, fileCountLimit) { }

        /// <summary>
        /// bufferSize is clamped into 1..10000, e.g. 0 becomes 1 and 50000 becomes 10000.
        /// </summary>
        public BufferedFileLog(string fileNameMacro, int sizeLimit, int fileCountLimit, int bufferSize) : base(fileNameMacro, sizeLimit, fileCountLimit)
        {
            this._bufferSize = bufferSize;
            if (bufferSize < 1)
                this._bufferSize = 1;
            if (bufferSize > 10000)
                this._bufferSize = 10000;
        }

        public void LogDataWithoutDatetime(string text, bool flushToFile)
        {
            lock (_bufferLog)
            {
                _bufferLog.Add(text);
            }
            if (flushToFile || _bufferLog.Count > _bufferSize)
            {
                FlushBufferLogToFile();
            }
        }

        public void LogData(string text, bool flushToFile)
        {
            // Prefixes the line with month/day and 24-hour time in square brackets, followed by a
            // space.
            string dateTimeString = DateTime.Now.ToString("[MM/dd HH:mm:ss]");

            lock (_bufferLog)
            {
                _bufferLog.Add(dateTimeString + " " + text);
            }

            if (flushToFile || _bufferLog.Count > _bufferSize)
            {
                FlushBufferLogToFile();
            }
        }

        private void FlushBufferLogToFile()
        {
            StringBuilder sb = new StringBuilder();
            lock (_bufferLog)
            {
                foreach (string t in _bufferLog)
                {
                    sb.Append(t + "\r\n");
                }
                // Clearing inside the same lock that copied the lines means each buffered line is
                // written once, even when another thread adds lines meanwhile.
                _bufferLog.Clear();
            }

            // The base call is skipped when nothing was buffered.
            if (sb.Length > 0)
                LogData(sb.ToString());
        }

        public override void Close()
        {
            // Flushing first puts the buffered lines ahead of the footer that the base Close
            // appends.
            FlushBufferLogToFile();
            base.Close();
        }
    }
}
