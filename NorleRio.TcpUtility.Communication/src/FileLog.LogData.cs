using System.Text;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.TcpUtility.Communication
{
    public partial class FileLog
    {
        /// <summary>
        /// Null or empty text is ignored, and all I/O errors are swallowed so that logging never
        /// throws to the caller.
        /// </summary>
        public void LogData(string text)
        {
            if (text == null || text.Length == 0)
            { return; }
            try
            {
                // One lock covers the create, write and rotate steps, so writes from several
                // threads do not interleave.
                lock (this)
                {
                    // Check size of existing file
                    if (this._logFileStream == null)
                    {
                        // clean up old log files before creating the new one
                        this.CleanOldLogFiles(this._logFileCountLimit - 1);
                        // Keeps one fewer old file than the limit, so the total including the new
                        // file stays at or under the limit.
                        this.Create();
                    }

                    // Write data
                    byte[] data = System.Text.Encoding.Unicode.GetBytes(text);
                    // Written as UTF-16LE, which matches the FF FE byte-order mark Create writes
                    // into a new file.
                    this._logFileStream.Write(data, 0, data.Length);
                    this._logFileStream.Flush();

                    // Check size of new file if we need to create a new log file.
                    if (this._logFileStream.Length >= _sizeLimit)
                    {
                        // Closing here makes the next call start a new file. A single write can
                        // push the file past the limit.
                        this.Close();
                    }
                }
            }
            catch { }
        }
    }
}
