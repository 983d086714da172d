/*
 * Writes text log files as UTF-16 little-endian, rolling over to a new timestamped file when the
 * current one reaches a byte limit and deleting the oldest files so that a set number remain.
 * LogData opens a file on first use: it first calls CleanOldLogFiles, then Create, which builds
 * the name from the macro and the current time and writes a byte order mark and a header. Later
 * writes go to the same stream until Close writes a footer and drops it. LogData does its lazy
 * open and its writes under one lock and swallows any exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model {
    public class FileLog {
        private string _logHeader;
        /// <summary>
        /// Optional first header line; Create adds "# " in front if it is missing.
        /// </summary>
        public string LogHeader {
            get {
                return _logHeader;
            }
            set {
                _logHeader = value;
            }
        }

        private string _logFooter;
        /// <summary>
        /// Appended directly after the closing timestamp in Close, with no separator added.
        /// </summary>
        public string LogFooter {
            get {
                return _logFooter;
            }
            set {
                _logFooter = value;
            }
        }

        private string _fileNameTimeFormat = null;
        /// <summary>
        /// Format passed to DateTime.ToString for the file name; when null or empty, Create falls
        /// back to yyyyMMddHHmm.
        /// </summary>
        public string FileNameTimeFormat {
            get {
                return _fileNameTimeFormat;
            }
            set {
                _fileNameTimeFormat = value;
            }
        }

        /// <summary>
        /// Composite format string whose {0} receives the timestamp in Create and "*" in
        /// CleanOldLogFiles, so it needs a {0} and may include a folder path.
        /// </summary>
        private string _fileNameMacro = string.Empty;
        /// <summary>
        /// Default is 1 MiB; any value of 0 or less turns the size roll-over off.
        /// </summary>
        private long _sizeLimit = 1048576;
        /// <summary>
        /// Number of files that remain once a new file is added: cleanup keeps one fewer than this,
        /// and Create adds the new one.
        /// </summary>
        private int _logFileCountLimit = 50;
        private FileStream _logFileStream = null;

        /// <summary>
        /// Full path of the open file, or empty when none is open, such as before the first write
        /// or right after a roll-over.
        /// </summary>
        public string FileName {
            get {
                if (_logFileStream != null) {
                    return _logFileStream.Name;
                } else {
                    return string.Empty;
                }
            }
        }

        private object _lock = new object();

        public FileLog(string fileNameMacro, int sizeLimit) { //sizeLimit in bytes; < 0 - no limit
            _fileNameMacro = fileNameMacro;
            _sizeLimit = sizeLimit;
        }

        public FileLog(string fileNameMacro, int sizeLimit, int logFileCountLimit) :this(fileNameMacro, sizeLimit) {
            _logFileCountLimit = logFileCountLimit;
        }

        /// <summary>
        /// Text is encoded as UTF-16 and written with no separator added, so callers supply their
        /// own line ends.
        /// </summary>
        public virtual void LogData(string text) {
            if (text == null || text.Length == 0) {
                return;
            }

            byte[] data;

            try {
                lock (_lock) {
                    // A null stream means no file has been opened yet or the last one was closed,
                    // so this write starts a new file.
                    if (_logFileStream == null) {
                        //even if not recreating new file along with app restart, still need to delete old log files
                        CleanOldLogFiles(_logFileCountLimit - 1);

                        //old log files cleaned, so create new log file
                        Create();
                    }

                    data = Encoding.Unicode.GetBytes(text);
                    //for unicode, I think no need for a byte count field before data block
                    _logFileStream.Write(data, 0, data.Length);

                    // Flushed on every call so the file on disk stays current for readers, which
                    // FileShare.Read allows to open it.
                    _logFileStream.Flush();

                    // The check runs after the write, so a file can pass the limit by up to one
                    // entry; closing here makes the next call open a new file.
                    if (_sizeLimit > 0 && _logFileStream.Length >= _sizeLimit) {
                        Close(); //old file will be over restricted size
                    }
                }
            } catch {
            }
        }

        public void CleanOldLogFiles(int keepCount) {
            // Zero or negative deletes nothing; with the default limit of 50, LogData passes 49.
            if (keepCount <= 0) {
                return;
            }

            // Putting "*" into the macro gives a wildcard pattern, which is split into a folder
            // and a file mask for Directory.GetFiles.
            string fileNamePattern = string.Format(_fileNameMacro, "*"); //in log folder
            string folderPathName = FileIOUtility.GetPathNameFromFullPath(fileNamePattern);
            string fileName = FileIOUtility.GetFileNameFromFullPath(fileNamePattern);

            List<string> files;

            try {
                if (Directory.Exists(folderPathName)) {
                    string[] allFiles = Directory.GetFiles(folderPathName, fileName, SearchOption.TopDirectoryOnly);
                    // Sorted names put older timestamps first when the stamp has a fixed width, so
                    // the lowest indexes are the oldest files.
                    Array.Sort(allFiles);
                    files = new List<string>(allFiles);
                    // The text before "*" is the fixed prefix; removing it from each full path
                    // leaves the part that came from the timestamp.
                    string timeStringModel = fileNamePattern.Substring(0, fileNamePattern.IndexOf("*"));

                    for (int i = files.Count - 1; i >= 0; i--) {
                        string timeString = files[i].Replace(timeStringModel, "");
                        // Files whose variable part does not begin with "20" are not counted or
                        // deleted; a stamp that starts with a four-digit year passes for years
                        // 2000 to 2099.
                        if (!timeString.StartsWith("20")) files.RemoveAt(i);
                    }

                    if (files.Count > keepCount) {
                        // Deletes from the front: with 55 matching files and keepCount 49, indexes
                        // 0 to 5 are removed.
                        for (int i = 0; i < files.Count - keepCount; i++) {
                            FileIOUtility.TryDeleteFile(files[i]);
                        }
                    }
                }
            } catch {
            }
        }

        public void Create() {
            if (_logFileStream != null) {
                Close();
            }

            // The time is read once for the file name; the header takes its own timestamp further
            // down.
            string fileNameTimeFormat = string.IsNullOrEmpty(_fileNameTimeFormat) ? "yyyyMMddHHmm" : _fileNameTimeFormat;
            string logFileName = string.Format(_fileNameMacro, DateTime.Now.ToString(fileNameTimeFormat));

            //create folder
            string logFolder = FileIOUtility.GetPathNameFromFullPath(logFileName);
            FileIOUtility.CreateFolder(logFolder);

            //create file name with unique name
            logFileName = logFolder + FileIOUtility.GenerateUniqueFileNameInFolder(logFileName, logFolder, true);

            //create file
            _logFileStream = new FileStream(logFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
            // A new or empty file gets the UTF-16 little-endian byte order mark FF FE; an existing
            // file opened in Append mode is written at its end instead.
            if (_logFileStream.Length == 0) {
                _logFileStream.WriteByte(0xFF);
                _logFileStream.WriteByte(0xFE);
            } else {
                _logFileStream.Seek(0, SeekOrigin.End);
            }

            StringBuilder logHeader = new StringBuilder();
            if (_logHeader != null && _logHeader != string.Empty) {
                // Header lines are marked with "# "; the timestamp line, a row of 80 "=", and a
                // blank line follow.
                if (!_logHeader.StartsWith("# ")) logHeader.Append("# ");
                logHeader.Append(_logHeader);
                logHeader.Append("\r\n");
            }
            string currentTime = DateTime.Now.ToString();
            logHeader.Append("# " + currentTime);
            logHeader.Append("\r\n");
            logHeader.Append(new string('=', 80));
            logHeader.Append("\r\n\r\n");
            byte[] data = Encoding.Unicode.GetBytes(logHeader.ToString());

            _logFileStream.Write(data, 0, data.Length);
            _logFileStream.Flush();
        }

        public virtual void Close() {
            if (_logFileStream != null) {
                StringBuilder logFooter = new StringBuilder();
                // The footer mirrors the header: a line break, 80 "=", then "# " and the closing
                // time with LogFooter after it.
                logFooter.Append("\r\n");
                logFooter.Append(new string('=', 80));
                logFooter.Append("\r\n");
                string currentTime = DateTime.Now.ToString();
                logFooter.Append("# " + currentTime);
                if (_logFooter != null && _logFooter != string.Empty) {
                    logFooter.Append(_logFooter);
                }
                byte[] data = Encoding.Unicode.GetBytes(logFooter.ToString());

                _logFileStream.Write(data, 0, data.Length);

                _logFileStream.Close();
                _logFileStream.Dispose();
                // Set to null so the next LogData opens a new file and FileName returns empty.
                _logFileStream = null;
            }
        }
    }
}
