using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.TcpUtility.Communication
{
    public partial class FileLog
    {
        public void CleanOldLogFiles(int keepCount)
        {
            // Get files
            string searchPattern = string.Format(this._fileNameMacro, "*");
            string pathName = FileIOUtility.GetPathNameFromFullPath(searchPattern);
            string fileName = FileIOUtility.GetFileNameFromFullPath(searchPattern);

            try
            {
                string[] logFiles = System.IO.Directory.GetFiles(pathName, fileName, System.IO.SearchOption.TopDirectoryOnly);
                
                if (keepCount > logFiles.Length)
                { return; }

                // Description:
                // The returned names are appended to the supplied directory and does not have a trailing backslash. For example, if the directory named "c:\temp" contained a file named "Log.txt",
                // FindFiles() returns an array containing "c:\temp\Log.txt".                
                Array.Sort(logFiles);
                List<string> list = new List<string>();
                foreach (string filePath in logFiles)
                {
                    FileInfo fi = new FileInfo(filePath);
                    if (!fi.IsReadOnly)
                    {
                        list.Add(filePath);
                    }
                }
                if (list.Count > keepCount)
                {
                    for (int i = 0; i < list.Count - keepCount; i++)
                    {
                        try
                        {
                            File.Delete(list[i]);
#if DEBUG
                            System.Diagnostics.Debug.WriteLine("Clean log file " + list[i]);
#endif
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        public void Create()
        {
            if (this._logFileStream != null)
            {
                this.Close();
            }

            // create new log file
            string logFileName = string.Format(this._fileNameMacro, DateTime.Now.ToString("yyyyMMddHHmm"));
            string logFilePath = FileIOUtility.GetPathNameFromFullPath(logFileName);
            FileIOUtility.CreateFolder(logFilePath);

            this._logFileStream = new FileStream(logFileName, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read);

            // need to set the file unicode mode if new file created
            if (this._logFileStream.Length == 0)
            {
                this._logFileStream.WriteByte(0xFF);
                this._logFileStream.WriteByte(0xFE);
            }
            else
            {
                this._logFileStream.Seek(0, SeekOrigin.End);
            }

            // writing log header
            StringBuilder sb = new StringBuilder();
            if (this._logHeader != null && this._logHeader != string.Empty)
            {
                if (!this._logHeader.StartsWith("# "))
                {
                    sb.Append("# ");
                }
                sb.Append(this._logHeader);
                sb.Append("\r\n");
            }
            string time = DateTime.Now.ToString();
            sb.Append("# " + time);
            sb.Append("\r\n");
            sb.Append(new string('=', 80));
            sb.Append("\r\n\r\n");

            byte[] data = System.Text.Encoding.Unicode.GetBytes(sb.ToString());
            this._logFileStream.Write(data, 0, data.Length);
            this._logFileStream.Flush();
        }

        public void Close()
        {
            if (this._logFileStream != null)
            {
                StringBuilder sb = new StringBuilder() ;

                // writing log footer
                sb.Append("\r\n");
                sb.Append(new string('=', 80));
                sb.Append("\r\n");
                string time = DateTime.Now.ToString();
                sb.Append("# " + time);
                sb.Append("\r\n");
                if (this._logFooter != null && this._logFooter != string.Empty)
                {
                    if (!this._logFooter.StartsWith("# "))
                    {
                        sb.Append("# ");
                    }
                    sb.Append(this._logFooter);
                    sb.Append("\r\n");
                }

                byte[] data = System.Text.Encoding.Unicode.GetBytes(sb.ToString());
                this._logFileStream.Write(data, 0, data.Length);

                this._logFileStream.Close();
                this._logFileStream.Dispose();
                this._logFileStream = null;
            }
        }
    }
}
