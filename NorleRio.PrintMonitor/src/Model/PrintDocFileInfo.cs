/*
 * Records a printed document file by full path, last write time and the moment it was processed. A
 * later scan can then tell whether the same unchanged file has come back, and whether the record
 * is older than the configured keep time.
 */
using System;
using System.IO;
using NorleRio.PrintMonitor;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor.Model
{
    class PrintDocFileInfo
    {
        public PrintDocFileInfo(string file)
        {
            FileInfo fi = new FileInfo(file);
            this.FileName = fi.FullName;
            this.Timestamp = fi.LastWriteTime;
            this.ProcessTime = DateTime.Now;
        }

        public string FileName
        {
            get;
            set;
        }

        public DateTime Timestamp
        {
            get;
            set;
        }

        public DateTime ProcessTime
        {
            get;
            set;
        }

        /// <summary>
        /// True only when the file still exists, its full path matches ignoring case, and its last
        /// write time equals the recorded one. A rewritten file at the same path counts as
        /// different.
        /// </summary>
        public bool IsSameFile(string fileToCheck)
        {
            FileInfo fileInCheck = new FileInfo(fileToCheck);
            return (fileInCheck.Exists &&
                fileInCheck.FullName.Equals(this.FileName, StringComparison.InvariantCultureIgnoreCase) &&
                fileInCheck.LastWriteTime == this.Timestamp);
        }

        /// <summary>
        /// Age is counted from ProcessTime, not from the file's timestamp. With PrintDocKeepTime
        /// 30, a record made 31 seconds ago returns true and one made 30 seconds ago returns false.
        /// </summary>
        public bool isOldEnough()
        {
            return (DateTime.Now - this.ProcessTime).TotalSeconds > Host.Settings.PrintDocKeepTime;
        }
    }
}
