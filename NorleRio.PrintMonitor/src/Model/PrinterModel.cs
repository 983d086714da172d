/*
 * Models one networked print device: its identity and connection settings, saving and loading
 * through a PropertyList, and a TCP command channel plus an FTP file channel. These channels carry
 * out connecting, auto data, file transfer and message building. LoadData fills the fields and
 * then calls Initialize, which looks up the printer and printhead types from the serial number,
 * creates and wires both connections once, and clamps the vertical space. Connection events are
 * passed on as colored CommLogGenerated entries. When communication logging is on, they also go to
 * a per-serial log file that is opened lazily and closed on Dispose. Most operations are virtual,
 * so a subclass can replace the device with local files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Windows.Forms;
using System.Drawing;

namespace NorleRio.PrintMonitor.Model
{
    public class PrinterModel : IDisposable
    {
        #region Define Constants

        public const string DEFAULT_ZPLFILE_PATTERN = "*.ZPL";

        #endregion

        #region Properties

        /// <summary>
        /// Jet offset subtracted in GetEffectiveJets. ValidateProps keeps it within plus or minus
        /// the overlay display of head index 1.
        /// </summary>
        protected int _verticalSpace = 0;

        protected PrinterTypeModel _printerType;
        protected PrintheadTypeModel _printheadType;
        protected TcpConnection _tcpConnection;
        protected FtpWebRequestConnection _ftpConnection;
        protected bool _inPrintingDoc = false;

        public PrinterModel()
        {
        }

        public override string ToString()
        {
            return String.Format("{0}[{1}-{2}]", this.PrettyName, this.SerialNo, this.GetPrinterIPString());
        }

        public PrinterTypeModel PrinterType
        {
            get { return _printerType; }
            set { _printerType = value; }
        }

        public PrintheadTypeModel PrintheadType
        {
            get { return this._printheadType; }
            set { this._printheadType = value; }
        }

        protected string _sn = String.Empty;
        public string SerialNo
        {
            get { return _sn; }
            set { _sn = value; }
        }

        protected string _ip = String.Empty;
        public string IP
        {
            get { return _ip; }
            // Changing the address re-initializes whichever connections already exist, so they
            // point at the new address. Before Initialize has created them, only the field
            // changes.
            set
            {
                _ip = value;
                if (_tcpConnection != null)
                {
                    _tcpConnection.InitializeTcpClient(_ip, _port);
                }

                if (_ftpConnection != null)
                {
                    _ftpConnection.InitializeFtpClient(_ip);
                }
            }
        }

        protected string _prettyName = String.Empty;
        public string PrettyName
        {
            get { return _prettyName; }
            set { _prettyName = value; }
        }

        protected string _mac = String.Empty;
        public string MacAddress
        {
            get { return _mac; }
            set { _mac = value; }
        }

        protected int _port = AppSettings.DEFAULT_TCP_PORT;
        public int Port
        {
            get { return _port; }
            // Only the TCP client uses the port; the FTP connection is not re-initialized here.
            set
            {
                _port = value;
                if (_tcpConnection != null)
                {
                    _tcpConnection.InitializeTcpClient(_ip, _port);
                }
            }
        }

        protected int _heads = 2;
        public int Heads
        {
            get { return _heads; }
            set { _heads = value; }
        }

        protected string _version = String.Empty;
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        protected string _firmwareVersion = String.Empty;
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }

        public string Dpi
        {
            get
            {
                float dpiY = this.PrintheadType.DpiX;
                return String.Format("{0:0} x {1:0}", this.PrintheadType.DpiY, dpiY);
            }
        }

        public int VerticalSpace
        {
            get { return _verticalSpace; }
            set { _verticalSpace = value; }
        }

        /// <summary>
        /// Jets left after removing the head's overlay and the vertical space. For example, 512
        /// jets, overlay 16 and vertical space 4 give 492, while a vertical space of -4 gives 500.
        /// </summary>
        public int GetEffectiveJets(int headIndex)
        {
            int overlayDisplay = this.PrintheadType.GetOverlayDisplay(headIndex);
            return this.PrintheadType.Jets - overlayDisplay - this.VerticalSpace;
        }

        /// <summary>
        /// The "@" is added only before a real IP address; a virtual printer shows its resource
        /// title without it.
        /// </summary>
        public string DisplayInfoName
        {
            get
            {
                string ipInfo = GetPrinterIPString();
                if (!this.IsVirtual)
                {
                    ipInfo = "@" + ipInfo;
                }
                return String.Format("{0} [{1}{2}]", PrettyName, SerialNo, ipInfo);
            }
        }

        public string GetPrinterIPString()
        {
            if (!this.IsVirtual)
            {
                return this.IP;
            }
            else
            {
                return ThisUtils.GetResourceString("PRINTER_TITLE_VIRTUAL");
            }
        }

        /// <summary>
        /// The resource text holds literal "\t" sequences, which are turned into real tabs before
        /// formatting. The 50-dash string fills placeholder {1} as a separator line.
        /// </summary>
        public string Description
        {
            get
            {
                return String.Format(ThisUtils.GetResourceString("PRINTER_TITLE_PRINTERINFO").Replace("\\t", "\t"),
                    this.PrettyName,
                    new string('-', 50),
                    this.SerialNo,
                    this.GetPrinterIPString(),
                    this.PrinterType + "/" + this.PrintheadType,
                    this.Heads,
                    this.Dpi);
            }
        }

        /// <summary>
        /// Tries three sources in order: the printhead type's count if it is positive, then the
        /// printer type's, then 2. For example, a printhead with 0 and a printer with 4 give 4, and
        /// two null types give 2.
        /// </summary>
        public static int GetMaxHeadCount(PrintheadTypeModel printheadType, PrinterTypeModel printerType)
        {
            int count = 0;

            // get the count from print head type first
            if (printheadType != null)
            {
                count = printheadType.MaxHeadCount;
            }

            // if it doesn't specify a max head count, use printer's
            if (count <= 0)
            {
                if (printerType != null)
                {
                    count = printerType.MaxHeadCount;
                }
            }

            // use 2 as default
            if (count <= 0)
            {
                count = 2;
            }

            return count;
        }

        public int GetMaxHeadCount()
        {
            return PrinterModel.GetMaxHeadCount(this._printheadType, this._printerType);
        }

        /// <summary>
        /// Built from Host.PrinterFolder and the serial number, so each printer has its own local
        /// folder. The auto data and message folders below reuse the printer-side FTP folder names,
        /// with slashes turned into backslashes.
        /// </summary>
        public string LocalPrinterFolder
        {
            get
            {
                return Host.PrinterFolder + this.SerialNo + "\\\\";
            }
        }

        public string LocalPrinterAutoDataFolder
        {
            get
            {
                return Host.PrinterFolder + this.SerialNo + "\\\\" + Host.ORION_PRINTER_FTP_AUTODATA_FOLDER.Replace("/", "\\");
            }
        }

        public string LocalPrinterMessageFolder
        {
            get
            {
                return Host.PrinterFolder + this.SerialNo + "\\\\" + Host.ORION_PRINTER_FTP_MESSAGE_FOLDER.Replace("/", "\\");
            }
        }

        public virtual bool IsVirtual
        {
            get { return false; }
        }
        #endregion

        #region Communication Logging
        /// <summary>
        /// Serial number used to name the communication log file. It stays empty until Initialize,
        /// and while it is empty CheckAndInitializeLogFile creates no file.
        /// </summary>
        protected string _communcationLogFilenameBase = String.Empty;
        private PrinterCommunicationLog _communicationLog = null;

        /// <summary>
        /// Handles both TcpConnectingEvent and TcpRequestingEvent. The UI notification is raised
        /// every time, but the file log is written only when LogCommunication is on, and the file
        /// is created on first use.
        /// </summary>
        private void tcpConn_TcpRequestingEvent(object sender, TcpConnectionEventArgs e)
        {
            this.LogTcpRequesting(e.Request, e.UIMessage);
            if (Host.Settings.LogCommunication)
            {
                this.CheckAndInitializeLogFile(_communcationLogFilenameBase);
                if (_communicationLog != null)
                {
                    _communicationLog.LogTcpRequesting(e.Request, e.UIMessage);
                }
            }
        }

        /// <summary>
        /// Handles both TcpConnectCompletedEvent and TcpRequestCompletedEvent, with the same split
        /// between UI notification and optional file log.
        /// </summary>
        private void tcpConn_TcpRequestCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            this.LogTcpRequestCompleted(e.Request, e.UIMessage);
            if (Host.Settings.LogCommunication)
            {
                this.CheckAndInitializeLogFile(_communcationLogFilenameBase);
                if (_communicationLog != null)
                {
                    _communicationLog.LogTcpRequestCompleted(e.Request, e.UIMessage);
                }
            }
        }

        /// <summary>
        /// Passes the connection's print-complete acknowledgement on to PrintCompleted subscribers,
        /// keeping the connection as sender.
        /// </summary>
        private void _tcpConnection_PrintCompletedEvent(object sender, EventArgs e)
        {
            if (PrintCompleted != null)
            {
                PrintCompleted(sender, e);
            }
        }

        /// <summary>
        /// The FTP handlers follow the same pattern as the TCP ones, but the file log also receives
        /// the response object.
        /// </summary>
        private void _ftpConnection_FtpRequestingEvent(object sender, FtpConnectionEventArgs e)
        {
            this.LogFtpRequesting(e.Request, e.UIMessage);
            if (Host.Settings.LogCommunication)
            {
                this.CheckAndInitializeLogFile(_communcationLogFilenameBase);
                if (_communicationLog != null)
                {
                    _communicationLog.LogFtpRequesting(e.Request, e.Response, e.UIMessage);
                }
            }
        }

        private void _ftpConnection_FtpRequestCompletedEvent(object sender, FtpConnectionEventArgs e)
        {
            this.LogFtpRequestCompleted(e.Result, e.UIMessage);
            if (Host.Settings.LogCommunication)
            {
                this.CheckAndInitializeLogFile(_communcationLogFilenameBase);
                if (_communicationLog != null)
                {
                    _communicationLog.LogFtpRequestCompleted(e.Result, e.Request, e.Response, e.UIMessage);
                }
            }
        }

        public event EventHandler PrintCompleted;
        public event LogGeneratedEventHandler CommLogGenerated;
        #endregion

        #region Low level methods

        /// <summary>
        /// Copies identity and network fields straight into the backing fields, so the IP and Port
        /// setters do not run and existing connections are not re-initialized. Vertical space,
        /// connections and log state are left unchanged. Copying from itself returns at once.
        /// </summary>
        public void CopyWithoutConfiguration(PrinterModel item)
        {
            if (item == this)
            {
                return;
            }

            this._sn = item._sn;
            this._version = item.Version;
            this._firmwareVersion = item._firmwareVersion;
            this._heads = item._heads;
            this._mac = item._mac;
            this._ip = item._ip;
            this._port = item._port;
            this._prettyName = item._prettyName;
            this._printerType = item._printerType;
            this._printheadType = item._printheadType;
        }

        /// <summary>
        /// Types are looked up again on every call. The connections are created, subscribed and
        /// initialized only when none exists yet, so repeat calls do not add the handlers twice.
        /// The protocol falls back to the CoPilot protocol name when no printer type is found.
        /// </summary>
        public virtual void Initialize()
        {
            this._printerType = PrinterTypeManager.GetInstance().GetPrinterTypeFromSerialNo(this._sn);
            this._printheadType = PrinterTypeManager.GetInstance().GetPrintheadTypeFromSerialNo(this._sn, 0);
            this._communcationLogFilenameBase = this._sn;

            // The connection property list passes the stored version and firmware version on to
            // both connections.
            string protocolId = this._printerType != null ? this._printerType.ProductId : TcpProtocolCoPilot.ProtocolName;
            PropertyList connProps = new PropertyList();
            connProps.SetProperty("Version", this._version);
            connProps.SetProperty("FirmwareVersion", this._firmwareVersion);
            
            if (_tcpConnection == null)
            {
                _tcpConnection = new TcpConnection();
                _ftpConnection = new FtpWebRequestConnection();
                _tcpConnection.TcpConnectingEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
                _tcpConnection.TcpConnectCompletedEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
                _tcpConnection.TcpRequestingEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
                _tcpConnection.TcpRequestCompletedEvent += new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
                _tcpConnection.TcpPrintCompleteAckEvent += new TcpConnectionEventHandler(_tcpConnection_PrintCompletedEvent);
                _ftpConnection.FtpRequestingEvent += new FtpConnectionEventHandler(_ftpConnection_FtpRequestingEvent);
                _ftpConnection.FtpRequestCompletedEvent += new FtpConnectionEventHandler(_ftpConnection_FtpRequestCompletedEvent);

                _tcpConnection.Initialize(_printerType.Id, protocolId, _ip, _port, connProps);
                _ftpConnection.Initialize(_printerType.Id, this._ip, "root", "FTP_PASSWORD_PLACEHOLDER", connProps);
            }

            _inPrintingDoc = false;
            // ValidateProps reads the printhead type, so Initialize needs a serial number for
            // which a printhead type is found.
            this.ValidateProps();
        }


        /// <summary>
        /// Clamps the vertical space to the overlay display of head index 1. With an overlay of 8,
        /// a stored 12 becomes 8 and a stored -12 becomes -8.
        /// </summary>
        protected virtual void ValidateProps()
        {
            int maxVertSpace = this._printheadType.GetOverlayDisplay(1);
            if (this._verticalSpace > maxVertSpace)
            {
                this._verticalSpace = maxVertSpace;
            }
            else if (this._verticalSpace < -maxVertSpace)
            {
                this._verticalSpace = -maxVertSpace;
            }

            return;
        }

        /// <summary>
        /// Pushes the current version fields to an existing TCP connection. Connect calls this
        /// after reading them from the device.
        /// </summary>
        public void UpdatePrinterProtocol()
        {
            if (this._tcpConnection != null)
            {
                string protocolId = this._printerType != null ? this._printerType.ProductId : TcpProtocolCoPilot.ProtocolName;
                this._tcpConnection.UpdatePrinterVersionAndProtocol(this._printerType.Id, protocolId, this._version, this._firmwareVersion);
            }
        }

        /// <summary>
        /// Missing keys fall back to defaults: the default TCP port, 2 heads and vertical space 0.
        /// Initialize runs last, so the type lookup and the clamping see the loaded values.
        /// </summary>
        public void LoadData(PropertyList props)
        {
            _sn = props.Id;
            _prettyName = props.GetProperty("PrettyName", String.Empty);
            _ip = props.GetProperty("IP", String.Empty);
            _port = props.GetIntProperty("Port", AppSettings.DEFAULT_TCP_PORT);
            _heads = props.GetIntProperty("Heads", 2);
            _mac = props.GetProperty("Mac", String.Empty);
            _version = props.GetProperty("Version", String.Empty);
            _firmwareVersion = props.GetProperty("FirmwareVersion", String.Empty);
            _verticalSpace = props.GetIntProperty("VerticalSpace", 0);

            this.Initialize();
        }

        /// <summary>
        /// Reset clears any earlier content first. VerticalSpace is written only when it is
        /// nonzero, and LoadData reads a missing key back as 0. IsVirtual is stored, but LoadData
        /// does not read it.
        /// </summary>
        public void SaveData(PropertyList props)
        {
            props.Reset();
            props.Id = _sn;
            props.SetProperty("PrettyName", _prettyName);
            props.SetProperty("IP", _ip);
            props.SetProperty("Port", _port);
            props.SetProperty("Heads", _heads);
            props.SetProperty("Mac", _mac);
            props.SetProperty("Version", _version);
            props.SetProperty("FirmwareVersion", _firmwareVersion);
            if (_verticalSpace != 0)
            {
                props.SetProperty("VerticalSpace", _verticalSpace);
            }
            props.SetProperty("IsVirtual", this.IsVirtual);
        }

        /// <summary>
        /// With no previous online list or no IP, identification is skipped and a full rescan of
        /// online printers runs instead. The rescan must contain this serial number, compared
        /// ignoring case, or an exception is thrown. After that, it connects only if not already
        /// connected.
        /// </summary>
        public virtual void EnsurePrintConnect(bool downloadConfigFile)
        {
            PrinterManager printerMgr = Host.PrinterManagerInstance;
            bool canIdentifyPrinter;
            if (printerMgr.GetPreviousOnlinePrintersList() == null || String.IsNullOrEmpty(this.IP))
            {
                canIdentifyPrinter = false;
            }
            else
            {
                canIdentifyPrinter = PrinterDetector.IdentifyPrinter(this, 2000);
            }

            if (!canIdentifyPrinter)
            {
                // ip is change, try to find it again
                List<PrinterDetectData> onlinePrinters = printerMgr.UpdateOnlinePrintersIPAddress(true);

                bool foundTarget = false;
                foreach (PrinterDetectData thisOnlinePrinter in onlinePrinters)
                {
                    if (thisOnlinePrinter.Printer.SerialNo.Equals(this.SerialNo, StringComparison.InvariantCultureIgnoreCase))
                    {
                        foundTarget = true;
                        break;
                    }
                }

                if (!foundTarget)
                {
                    throw new Exception("Failed to connect to printer. Please make sure printer is turned on in network range.");
                }
            }

            if (!this.IsConnected())
            {
                this.Connect(downloadConfigFile);
            }
        }

        /// <summary>
        /// Connects over TCP, then reads the comma-separated system information. If there are at
        /// least five fields, field 2 is checked against the serial number. For example,
        /// "a,b,SN1,1.2,3.4" for serial "sn1" stores version 1.2 and firmware 3.4 and updates the
        /// protocol. A different serial disconnects and returns false. Fewer than five fields skip
        /// the check but still count as success.
        /// </summary>
        public virtual bool Connect(bool downloadConfigFile)
        {
            string systemInfoString = String.Empty;
            bool ret = true;

            // connect to it
            if (ret)
            {
                ret = _tcpConnection.Connect(true);
            }

            // verify printer info
            if (ret)
            {
                systemInfoString = _tcpConnection.TcpCmd_GetSystemInformation();
                ret = !String.IsNullOrEmpty(systemInfoString);
            }

            if (ret)
            {
                string[] infos = systemInfoString.Split(',');
                if (infos.Length >= 5)
                {
                    string sn = infos[2].Trim();
                    if (this._sn.Equals(sn, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this._version = infos[3].Trim();
                        this._firmwareVersion = infos[4].Trim();
                        this.UpdatePrinterProtocol();
                    }
                    else
                    {
                        this.Disconnect();
                        ret = false;
                    }
                }
            }

            // get config file
            if (ret)
            {
                // The configuration file is fetched over FTP with 2 retries 1000 apart, into a
                // per-serial folder under OrionPrinterFolder. A missing file, or one of two bytes
                // or less, throws instead of returning false.
                if (downloadConfigFile)
                {
                    string localConfigFile = String.Format("{0}{1}\\{2}", Host.OrionPrinterFolder, this._sn, this._printerType.GetConfigurationFile(true));
                    string printerFile = this._printerType.GetConfigurationFile(false);
                    FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(localConfigFile));
                    _ftpConnection.DownloadFileWithRetry(localConfigFile, printerFile, 2, 1000);

                    // check for file's size
                    FileInfo fi = new FileInfo(localConfigFile);
                    if (!fi.Exists || fi.Length <= 2)
                    {
                        throw new Exception("Invalid printer configuration file downloaded.");
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Without a TCP connection, which is the case before Initialize, this reports not
        /// connected.
        /// </summary>
        public virtual bool IsConnected()
        {
            if (this._tcpConnection != null)
            {
                return this._tcpConnection.IsConnected(true);
            }

            return false;
        }

        public virtual void Disconnect()
        {
            if (_tcpConnection != null)
            {
                _tcpConnection.Disconnect(false);
            }
        }

        /// <summary>
        /// Uses the TCP connection directly, so Initialize must have run first.
        /// </summary>
        public virtual bool ClearAutoData()
        {
            return _tcpConnection.TcpCmd_ClearAutoDataQueue();
        }

        /// <summary>
        /// Walks the FTP listing of the auto data folder and takes the text after the last space on
        /// each line as the file name. Only names that start with the graphic file prefix are
        /// deleted. Lines with no space, or whose only space is the first character, are skipped.
        /// The first failed delete stops the loop and throws with the file path, and files already
        /// deleted stay deleted.
        /// </summary>
        public virtual bool ClearAllAutoDataImageFiles()
        {
            string file;
            int index;
            foreach (string p in _ftpConnection.ListFiles(Host.ORION_PRINTER_FTP_AUTODATA_FOLDER))
            {
                file = p;

                // file name is the last part of string
                index = file.LastIndexOf(' ');
                if (index > 0)
                {
                    file = file.Substring(index + 1);
                    if (!file.StartsWith(Host.PRINTMONITOR_ADGRAPHICFILE_PREFIX))
                    {
                        file = String.Empty;
                    }
                }
                else
                {
                    file = String.Empty;
                }

                if (!String.IsNullOrEmpty(file))
                {
                    file = Host.ORION_PRINTER_FTP_AUTODATA_FOLDER + file;
                    try
                    {
                        _ftpConnection.DeleteFile(file);
                    }
                    catch (Exception exp)
                    {
                        throw new Exception("Failed to delete the following file from printer:\n\r" + file, exp);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Writes each field followed by "~", then adds a count marker: 0 or less adds "^", 1 adds
        /// nothing, and more adds the number. For example, {"A","B"} gives "A~B~^" with 0, "A~B~"
        /// with 1 and "A~B~3" with 3. An empty array gives only the marker.
        /// </summary>
        public static string GenerateDataStringForAutoData(string[] autoData, int count)
        {
            // format new auto data, check end with ^
            StringBuilder adDataString = new StringBuilder();
            for (int i = 0; i < autoData.Length; i ++ )
            {
                adDataString.Append(autoData[i]);
                adDataString.Append("~");
            }

            if (count <= 0)
            {
                adDataString.Append("^");
            }
            else if (count > 1)
            {
                adDataString.Append(count.ToString());
            }

            return adDataString.ToString();
        }

        /// <summary>
        /// Formats the fields and count, then sends them through the string overload, which a
        /// subclass can override.
        /// </summary>
        public virtual bool SendAutoData(string[] autoData, int count)
        {
            string autoDataString = PrinterModel.GenerateDataStringForAutoData(autoData, count);
            return SendAutoData(autoDataString);
        }

        public virtual bool SendAutoData(string autoDataString)
        {
            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Success_AutoData;
            return _tcpConnection.TcpCmd_WriteAutoData(autoDataString, out result);
        }

        /// <summary>
        /// Reads the controller's disk figures over TCP and throws instead of returning when the
        /// read fails or there is too little space.
        /// </summary>
        public virtual void CheckPrinterFreeSpace(long spaceNeeded)
        {
            double usedSpace = 0.0;
            double availableSpace = 0.0;
            TcpFtpCommandResultEnum result;

            if (!_tcpConnection.TcpCmd_ReadDiskUsage(out availableSpace, out usedSpace, out result))
            {
                throw new Exception("Failed to check space on printer controller.");
            }

            // convert to bytes, miss 5M
            if (((availableSpace - usedSpace) - 5.0) * 1000.0 * 1000.0 < spaceNeeded)
            {
                // The difference of the two figures, less 5, is treated as megabytes. For example,
                // 100 and 40 leave 55, which is 55,000,000 bytes, so a spaceNeeded of 60,000,000
                // ends here.
                throw new Exception("No enough space on printer controller. Please free some space and try again.");
            }
        }

        public virtual void EnsureAutoDataDirectory()
        {
            _ftpConnection.CreateDirectory(Host.ORION_PRINTER_FTP_AUTODATA_FOLDER);
        }

        /// <summary>
        /// Rebuilds only when the name of the last built message differs, compared
        /// case-sensitively, so a message that is already built is left alone. Read and build
        /// failures are each rethrown with their own message text.
        /// </summary>
        public virtual void EnsureMessageLoaded(string messageName)
        {
            // check template is what we need
            string curMsg = String.Empty;
            try
            {
                curMsg = _tcpConnection.TcpCmd_ReadLastMessageBuilt();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to read current message - " + e.Message);
            }

            // check data file is what we need
            if (!messageName.Equals(curMsg))
            {
                // build template message to make it available, then assgin data file
                try
                {
                    _tcpConnection.TcpCmd_WriteWorkingFileNameAndBuildMessage(messageName);
                }
                catch (Exception e)
                {
                    throw new Exception("Failed to set print template to " + messageName + "\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// The size limit is handled inside the FTP connection's CheckAndUploadFile.
        /// </summary>
        public virtual bool CheckAndSendFileToPrinter(string localFile, string printerFile, int sizeLimit)
        {
            return _ftpConnection.CheckAndUploadFile(localFile, printerFile, sizeLimit);
        }

        public virtual bool SendFileToPrinter(string localFile, string printerFile)
        {
            return _ftpConnection.UploadFile(localFile, printerFile);
        }

        public virtual bool DownloadFileFromPrinter(string printerFile, string localFile)
        {
            return _ftpConnection.DownloadFileWithRetry(localFile, printerFile, 3, 1000);
        }

        /// <summary>
        /// Unlike EnsureMessageLoaded, this always writes and builds, without reading the current
        /// message first.
        /// </summary>
        public virtual void SetAndBuildMessage(string messageName)
        {
            try
            {
                _tcpConnection.TcpCmd_WriteWorkingFileNameAndBuildMessage(messageName);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to build template message " + messageName + "\n" + e.Message);
            }
        }

        /// <summary>
        /// The non-success throw inside the try is caught by the catch below, so callers always get
        /// the "Failed to retrieve Vertical Space" wrapper around the inner text.
        /// </summary>
        public virtual int GetVerticalSpace()
        {
            TcpFtpCommandResultEnum result;

            try
            {
                int val = _tcpConnection.TcpCmd_GetGeminiVertical(out result);
                if (result == TcpFtpCommandResultEnum.Success)
                {
                    return val;
                }
                else
                {
                    // should not fall here.
                    throw new Exception("May not be supported.");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to retrieve Vertical Space from printer.\n\n" + e.Message);
            }
        }

        /// <summary>
        /// Copies a message file into this printer's local message folder unless source and target
        /// resolve to the same full path ignoring case, so a file is never copied onto itself.
        /// Returns true whenever it does not throw.
        /// </summary>
        public bool SaveMessageToLocal(string messageFile)
        {
            string localFile = this.LocalPrinterMessageFolder + FileIOUtility.GetFileNameFromFullPath(messageFile);
            string sourceFile = Path.GetFullPath(messageFile);
            string targetFile = Path.GetFullPath(localFile);
            if (!targetFile.Equals(sourceFile, StringComparison.InvariantCultureIgnoreCase))
            {
                FileIOUtility.SafeCopyFile(messageFile, localFile);
            }

            return true;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes the log file, then disconnects and unsubscribes both connections. Removing a
        /// newly built delegate works because delegates compare by target and method. The FTP
        /// connection is handled inside the TCP check because Initialize creates both together.
        /// Setting the fields to null makes a second Dispose skip this block.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            CloseLogFile();
            if (this._tcpConnection != null)
            {
                this._tcpConnection.Disconnect(false);
                this._tcpConnection.TcpConnectingEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
                this._tcpConnection.TcpConnectCompletedEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
                this._tcpConnection.TcpRequestingEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestingEvent);
                this._tcpConnection.TcpRequestCompletedEvent -= new TcpConnectionEventHandler(tcpConn_TcpRequestCompletedEvent);
                this._tcpConnection.TcpPrintCompleteAckEvent -= new TcpConnectionEventHandler(_tcpConnection_PrintCompletedEvent);
                this._tcpConnection = null;

                this._ftpConnection.Disconnect();
                this._ftpConnection.FtpRequestingEvent -= new FtpConnectionEventHandler(_ftpConnection_FtpRequestingEvent);
                this._ftpConnection.FtpRequestCompletedEvent -= new FtpConnectionEventHandler(_ftpConnection_FtpRequestCompletedEvent);
                this._ftpConnection = null;
            }
        }
        #endregion

        #region Log Utilities
        /// <summary>
        /// The parameter only decides whether to create the log; the file name pattern comes from
        /// the field. The log is created at most once while it is open, and after CloseLogFile the
        /// next logged event opens it again.
        /// </summary>
        private void CheckAndInitializeLogFile(string filenameBase)
        {
            if (this._communicationLog == null && !String.IsNullOrEmpty(filenameBase))
            {
                string logFilenameFormat = Host.LogFolder + this._communcationLogFilenameBase + "_{0}.log";
                this._communicationLog = new PrinterCommunicationLog(logFilenameFormat, 100);
            }
        }

        private void CloseLogFile()
        {
            if (this._communicationLog != null)
            {
                this._communicationLog.Close();
                this._communicationLog = null;
            }
        }

        public void LogFtpRequesting(object request, string uiMessage)
        {
            this.NotifyCommLogGenerated(LogTypeEnum.Information, uiMessage, true, Color.Transparent);
        }

        /// <summary>
        /// Chooses the display color by result range, where the first matching branch wins and any
        /// other value stays black. FTP entries are always of type Information, unlike the TCP
        /// entries below.
        /// </summary>
        public void LogFtpRequestCompleted(TcpFtpCommandResultEnum result, string uiMessage)
        {
            Color logColor = Color.Black;

            if (result >= TcpFtpCommandResultEnum.Success &&
                (int)result <= 10)
            {
                logColor = Color.Blue;
            }
            else if (result == TcpFtpCommandResultEnum.Success_PartialContent)
            {
                logColor = Color.DarkBlue;
            }
            else if (result >= TcpFtpCommandResultEnum.Error_RetryOperation &&
                (int)result <= 110)
            {
                logColor = Color.DarkRed;
            }
            else if (result == TcpFtpCommandResultEnum.Error)
            {
                logColor = Color.Red;
            }

            this.NotifyCommLogGenerated(LogTypeEnum.Information, uiMessage, false, logColor);
        }

        public void LogTcpRequesting(TcpRequest tcpRequest, string uiMessage)
        {
            this.NotifyCommLogGenerated(LogTypeEnum.Information, uiMessage, true, Color.Transparent);
        }

        /// <summary>
        /// Uses the same ranges as the FTP version, but successes are green and both error branches
        /// also mark the entry as Error.
        /// </summary>
        public void LogTcpRequestCompleted(TcpRequest request, string uiMessage)
        {
            LogTypeEnum logType = LogTypeEnum.Information;
            Color logColor = Color.Black;

            if (request.ResultType >= TcpFtpCommandResultEnum.Success &&
                (int)request.ResultType <= 10)
            {
                logColor = Color.DarkGreen;
            }
            else if (request.ResultType == TcpFtpCommandResultEnum.Success_PartialContent)
            {
                logColor = Color.DarkBlue;
            }
            else if (request.ResultType >= TcpFtpCommandResultEnum.Error_RetryOperation &&
                (int)request.ResultType <= 110)
            {
                logColor = Color.DarkRed;
                logType = LogTypeEnum.Error;
            }
            else if (request.ResultType == TcpFtpCommandResultEnum.Error)
            {
                logColor = Color.Red;
                logType = LogTypeEnum.Error;
            }

            this.NotifyCommLogGenerated(logType, uiMessage, false, logColor);
        }

        /// <summary>
        /// Raised only when there are subscribers. pcToDevice is true for requests and false for
        /// completions.
        /// </summary>
        private void NotifyCommLogGenerated(LogTypeEnum logType, string log, bool pcToDevice, Color color)
        {
            if (this.CommLogGenerated != null)
            {
                LogGeneratedEventArgs lgea = new LogGeneratedEventArgs(logType, log, pcToDevice, color);
                this.CommLogGenerated(this, lgea);
            }
        }
        #endregion
    }
}
