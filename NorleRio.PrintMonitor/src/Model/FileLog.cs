/*
 * Writes UTF-16 text to a rotating set of log files whose names come from a format macro with one
 * placeholder. LogData opens a file lazily. It first prunes older files that match the macro, then
 * Create builds a time-stamped unique name, writes marker bytes if the file is new, and writes a
 * header block. Each write is flushed. Once the file reaches the size limit, Close writes a footer
 * and drops the stream, so the next LogData starts a new file. LogData serializes its work on one
 * lock object and swallows any exception raised inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    public class FileLog
    {
        private string _logHeader;
        private string _logFooter;
        private FileStream _logFileStream;

        private string _fileNameMacro = string.Empty;
        private string _fileNameTimeFormat;
        /// <summary>
        /// Byte size at which LogData closes the current file; zero or a negative value turns off
        /// size-based rotation.
        /// </summary>
        private long _sizeLimit = 1048576; // default max file log size, 1MB
        /// <summary>
        /// Number of log files to retain; LogData prunes to one fewer than this before Create adds
        /// the new file.
        /// </summary>
        private int _logFileCountLimit = 50;

        // lock the file log process
        private object _lock = new object();

        public FileLog(string fileNameMacro, int sizeLimit)
        {
            this._fileNameMacro = fileNameMacro;
            this._sizeLimit = sizeLimit;
        }

        public FileLog(string fileNameMacro, int sizeLimit, int logFileCountLimit) : this(fileNameMacro, sizeLimit)
        {
            this._logFileCountLimit = logFileCountLimit;
        }

        public string LogHeader
        {
            get { return _logHeader; }
            set { _logHeader = value; }
        }

        public string LogFooter
        {
            get { return _logFooter; }
            set { _logFooter = value; }
        }

        public string FileNameTimeFormat
        {
            get { return _fileNameTimeFormat; }
            set { _fileNameTimeFormat = value; }
        }

        /// <summary>
        /// Empty when no file is open, e.g. before the first write or right after a size-triggered
        /// Close.
        /// </summary>
        public string FileName
        {
            get
            {
                if (this._logFileStream != null)
                    return this._logFileStream.Name;
                else
                    return string.Empty;
            }
        }

        public virtual void LogData(string text)
        {
            // Returns before any file is opened, so empty writes never create a log file.
            if (text == null || text.Length == 0) return;

            try
            {
                lock (_lock)
                {
                    if (_logFileStream == null)
                    {
                        // Keeping limit minus one leaves room for the file Create is about to add;
                        // with a limit of 1 the keep count is 0 and CleanOldLogFiles deletes
                        // nothing.
                        CleanOldLogFiles(this._logFileCountLimit - 1);
                        Create();
                    }
                    byte[] data = Encoding.Unicode.GetBytes(text);
                    _logFileStream.Write(data, 0, data.Length);
                    _logFileStream.Flush();

                    // Length is in bytes, so the 1MB default closes a file after roughly 524288
                    // UTF-16 characters, header included.
                    if (_sizeLimit > 0 && _logFileStream.Length >= _sizeLimit)
                    {
                        Close();
                    }
                }
            }
            catch
            {
            }
        }

        // the file name pattern will be at the format of xxxx*.yyy
        // after clean up, only the latest files will be kept
        public void CleanOldLogFiles(int keepCount)
        {
            // A keep count of zero or less turns pruning off entirely.
            if (keepCount <= 0) return;

            // Putting "*" into the placeholder turns the macro into a wildcard, e.g.
            // "C:\Logs\Comm{0}.log" becomes "C:\Logs\Comm*.log"; this is then split into folder
            // and file pattern.
            string fileMacro = string.Format(_fileNameMacro, "*");
            string folderName = FileIOUtility.GetPathNameFromFullPath(fileMacro);
            string fileName = FileIOUtility.GetFileNameFromFullPath(fileMacro);

            try
            {
                if (Directory.Exists(folderName))
                {
                    string[] files = Directory.GetFiles(folderName, fileName, SearchOption.TopDirectoryOnly);
                    Array.Sort(files); // the file name is a time string, time ordered, no need to read the create time
                    List<string> list = new List<string>(files);

                    // get the pattern file name: XXXX*.yyy , the fileMacro
                    // get the header and tail prefix and orginal file: XXXX 
                    string pattern = fileMacro.Substring(0, fileMacro.IndexOf("*"));
                    // Walking backwards lets RemoveAt drop entries without shifting the ones still
                    // to be visited.
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        // Removing the fixed prefix leaves the time part. Only names whose time
                        // part starts with "20" stay in the list, so other files that share the
                        // prefix are never deleted.
                        string tmpStr = list[i].Replace(pattern, "");
                        if (!tmpStr.StartsWith("20"))    //exclude the file createion earlier than 1999 
                            list.RemoveAt(i);
                    }

                    // The list is sorted oldest first, so the first Count - keepCount entries go;
                    // e.g. 52 matching files with keepCount 49 deletes the oldest 3.
                    if (list.Count > keepCount)
                    {
                        for (int i = 0; i < list.Count - keepCount; i++)
                        {
                            FileIOUtility.TryDeleteFile(list[i]);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void Create()
        {
            // Any open file gets its footer and is closed before a new one is started.
            if (_logFileStream != null)
                Close();

            // The default format has minute resolution, e.g. "Comm{0}.log" becomes "Comm" followed
            // by year, month, day, hour and minute, then ".log".
            string format = string.IsNullOrEmpty(_fileNameTimeFormat) ? "yyyyMMddHHmm" : _fileNameTimeFormat;
            string fileName = string.Format(_fileNameMacro, DateTime.Now.ToString(format));
            string folderName = FileIOUtility.GetPathNameFromFullPath(fileName);
            FileIOUtility.CreateFolder(folderName);
            fileName = folderName + FileIOUtility.GenerateUniqueFileNameInFolder(fileName, folderName, true);

            // Append mode with FileShare.Read lets other processes read the log while this one
            // writes it.
            _logFileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Read);
            // The two marker bytes go only into an empty file, so reopening an existing file does
            // not put them in the middle of the text.
            if (_logFileStream.Length == 0)
            {
                _logFileStream.WriteByte(255);
                _logFileStream.WriteByte(254);
            }
            else
                _logFileStream.Seek(0, SeekOrigin.End);

            StringBuilder _sb = new StringBuilder();

            if (_logHeader != null && _logHeader != string.Empty)
            {
                // Header lines get a "# " prefix unless they already have one, matching the "# "
                // time line that follows.
                if (!_logHeader.StartsWith("# "))
                    _sb.Append("# ");
                _sb.Append(_logHeader);
                _sb.Append("\r\n");
            }

            string time = DateTime.Now.ToString();
            _sb.Append("# " + time);
            _sb.Append("\r\n");
            _sb.Append(new string('=', 80));
            _sb.Append("\r\n");
            _sb.Append("\r\n");

            byte[] data = Encoding.Unicode.GetBytes(_sb.ToString());
            _logFileStream.Write(data, 0, data.Length);
            _logFileStream.Flush();
        }

        public virtual void Close()
        {
            // Appends a separator, the time and an optional footer, then closes the stream and
            // sets it to null so the next LogData creates a new file; it does nothing when no file
            // is open.
            if (_logFileStream != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("\r\n");
                sb.Append(new string('=', 80));
                sb.Append("\r\n");

                string time = DateTime.Now.ToString();
                sb.Append("# " + time);

                // The footer follows the time directly, with no line break between them.
                if (_logFooter != null && _logFooter != string.Empty)
                    sb.Append(_logFooter);

                byte[] data = Encoding.Unicode.GetBytes(sb.ToString());
                _logFileStream.Write(data, 0, data.Length);

                _logFileStream.Close(); //commit it
                _logFileStream.Dispose();
                _logFileStream = null;
            }
        }
    }
}
