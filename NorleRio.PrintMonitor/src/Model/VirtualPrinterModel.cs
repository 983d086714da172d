/*
 * Stands in for a device on local disk: it reports itself as virtual, keeps no TCP or FTP
 * connection, and overrides the device operations to work on files under this printer's local
 * folders. Auto data lines are appended to a lazily opened AutoData.txt log, and file uploads
 * become copies under the local printer folder. Building a message clears that log, while space
 * checks and message loading do nothing.
 */
using System;
using System.IO;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    public class VirtualPrinterModel : PrinterModel
    {
        /// <summary>
        /// Non-empty versions make IsConnected report true from construction; LoadData may
        /// overwrite them.
        /// </summary>
        public VirtualPrinterModel()
        {
            _version = "99.99.99";
            _firmwareVersion = "99.99.99";
        }

        private FileLog _autoDataLogFile;
        /// <summary>
        /// Opens the log on first access. Disconnect closes and releases it, so the next access
        /// opens a new one.
        /// </summary>
        public FileLog AutoDataLog
        {
            get
            {
                if (_autoDataLogFile == null)
                {
                    _autoDataLogFile = new FileLog(this.AutoDataLogFile, -1);
                    _autoDataLogFile.LogHeader = "Auto Data Log for Virtual Printer - " + this.SerialNo;
                }

                return _autoDataLogFile;
            }
        }

        public override bool IsVirtual
        {
            get { return true; }
        }

        private string AutoDataLogFile
        {
            get
            {
                return this.LocalPrinterAutoDataFolder + "AutoData.txt";
            }
        }

        #region Low level methods

        /// <summary>
        /// Does the same type lookup as the base, but sets the TCP connection to null instead of
        /// creating connections, so Dispose skips the connection teardown.
        /// </summary>
        public override void Initialize()
        {
            this._printerType = PrinterTypeManager.GetInstance().GetPrinterTypeFromSerialNo(this._sn);
            this._printheadType = PrinterTypeManager.GetInstance().GetPrintheadTypeFromSerialNo(this._sn, 0);
            this._communcationLogFilenameBase = this._sn;

            this._tcpConnection = null;
            this._inPrintingDoc = false;
            this.ValidateProps();
        }

        /// <summary>
        /// Skips network identification. downloadConfigFile is ignored, and Connect is always
        /// passed false.
        /// </summary>
        public override void EnsurePrintConnect(bool downloadConfigFile)
        {
            if (!this.IsConnected())
            {
                this.Connect(false);
            }
        }

        /// <summary>
        /// Instead of an FTP download, copies the printer type's configuration file straight into
        /// the same per-serial folder layout the base uses. It returns true whenever it does not
        /// throw.
        /// </summary>
        public override bool Connect(bool downloadConfigFile)
        {
            if (downloadConfigFile)
            {
                string localConfigFile = String.Format("{0}{1}\\{2}", Host.OrionPrinterFolder, this._sn, this._printerType.GetConfigurationFile(true));
                string printerFile = this._printerType.GetConfigurationFile(false);
                FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(localConfigFile));
                FileIOUtility.SafeCopyFile(printerFile, localConfigFile);
            }
            return true;
        }

        /// <summary>
        /// Connected here only means that a version string is set.
        /// </summary>
        public override bool IsConnected()
        {
            return !String.IsNullOrEmpty(this._version);
        }

        public override void Disconnect()
        {
            if (_autoDataLogFile != null)
            {
                _autoDataLogFile.Close();
                _autoDataLogFile = null;
            }
        }

        /// <summary>
        /// Reading AutoDataLog opens the log first if needed, so Close always has a log to act on;
        /// the file is then deleted.
        /// </summary>
        public override bool ClearAutoData()
        {
            this.AutoDataLog.Close();
            FileIOUtility.DeleteFile(this.AutoDataLogFile);
            return true;
        }

        public override bool ClearAllAutoDataImageFiles()
        {
            string localFolder = this.LocalPrinterAutoDataFolder;
            // Matches local files by the graphic prefix. Directory.GetFiles throws
            // DirectoryNotFoundException when the auto data folder does not exist yet.
            string[] imageFiles = Directory.GetFiles(localFolder, Host.PRINTMONITOR_ADGRAPHICFILE_PREFIX + "*.*");
            foreach (string imageFile in imageFiles)
            {
                try
                {
                    FileIOUtility.DeleteFile(imageFile);
                }
                catch (Exception exp)
                {
                    throw new Exception("Failed to delete the following file from printer:\n\r" + imageFile, exp);
                }
            }
            return true;
        }

        public override bool SendAutoData(string autoData)
        {
            this.AutoDataLog.LogData(autoData + Environment.NewLine);
            return true;
        }

        public override void CheckPrinterFreeSpace(long spaceNeeded)
        {
        }

        public override void EnsureAutoDataDirectory()
        {
            FileIOUtility.CreateFolder(this.LocalPrinterAutoDataFolder);
        }

        public override void EnsureMessageLoaded(string messageName)
        { 
        }

        /// <summary>
        /// The size limit is ignored; this is a plain local copy.
        /// </summary>
        public override bool CheckAndSendFileToPrinter(string localFile, string printerFile, int sizeLimit)
        {
            return SendFileToPrinter(localFile, printerFile);
        }

        public override bool SendFileToPrinter(string localFile, string printerFile)
        {
            // The printer-side path, with slashes turned into backslashes, is appended to this
            // printer's local folder.
            string destinationFile = this.LocalPrinterFolder + printerFile.Replace("/", "\\");
            FileIOUtility.SafeCopyFile(localFile, destinationFile);
            
            return true;
        }

        /// <summary>
        /// Building a message starts a fresh auto data log by clearing the old one.
        /// </summary>
        public override void SetAndBuildMessage(string messageName)
        {
            this.ClearAutoData();
        }
        #endregion
    }
}
