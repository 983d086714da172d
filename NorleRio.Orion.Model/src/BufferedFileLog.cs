/*
 * Collects log lines in memory and writes them to the file as one block through the inherited
 * one-argument FileLog.LogData, either when a caller asks for a flush or when the list grows past
 * its size. Both logging methods add entries under a lock on the list, and FlushBufferLogToFile
 * drains the list under the same lock. Close flushes before the base class writes its footer and
 * closes the file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model {
    public class BufferedFileLog : FileLog {
        /// <summary>
        /// Default threshold: a flush happens once the list holds more entries than this, so at 201
        /// lines with the default.
        /// </summary>
        private int _bufferSize = 200;
        private List<string> _bufferLog = new List<string>();

        public BufferedFileLog(string fileNameMacro, int sizeLimit) :
            base(fileNameMacro, sizeLimit) {
        }

        public BufferedFileLog(string fileNameMacro, int sizeLimit, int fileCountLimit) :
            base(fileNameMacro, sizeLimit, fileCountLimit) {
        }

        public BufferedFileLog(string fileNameMacro, int sizeLimit, int fileCountLimit, int bufferSize) :
            base(fileNameMacro, sizeLimit, fileCountLimit) {
            _bufferSize = bufferSize;
            // Clamped to 1..10000, so 0 becomes 1 and 50000 becomes 10000.
            if (bufferSize < 1) _bufferSize = 1;
            if (bufferSize > 10000) _bufferSize = 10000;
        }

        public void LogDataWithoutDatetime(string text, bool flushToFile) {
            lock (_bufferLog) {
                _bufferLog.Add(text);
            }

            if (flushToFile || _bufferLog.Count > _bufferSize) {
                FlushBufferLogToFile();
            }
        }

        /// <summary>
        /// Prefixes a local "[MM/dd HH:mm:ss]" stamp and a space, with no year;
        /// LogDataWithoutDatetime stores the text as given.
        /// </summary>
        public void LogData(string text, bool flushToFile) {
            string header = DateTime.Now.ToString("[MM/dd HH:mm:ss]");

            lock (_bufferLog) {
                _bufferLog.Add(header + " " + text);
            }

            if (flushToFile || _bufferLog.Count > _bufferSize) {
                FlushBufferLogToFile();
            }
        }

        public void FlushBufferLogToFile() {
            StringBuilder log = new StringBuilder();
            lock (_bufferLog) {
                foreach (string line in _bufferLog) {
                    // Lines not already ending in CR or LF get CRLF so each entry starts on its
                    // own line; lines ending in either are appended unchanged.
                    if (!line.EndsWith("\r") && !line.EndsWith("\n"))
                        log.Append(line + "\r\n");
                    else
                        log.Append(line);
                }
                // Cleared inside the lock, so entries added by another thread after the copy stay
                // for the next flush; the file write happens after the lock is released.
                _bufferLog.Clear();
            }

            // Nothing is written when the buffer was empty.
            if (log.Length > 0) LogData(log.ToString());
        }

        public override void Close() {
            // Flushing first puts the buffered lines before the footer that base Close writes.
            FlushBufferLogToFile();

            base.Close();
        }
    }
}
