using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Xml;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// A registered (or detected, or virtual) printer: its identity, network address, type,
    /// printheads, versions, its stored configuration (edited as a document) and its connection.
    /// The Id is the serial number.
    /// </summary>
    public class PrinterModel : IDocument
    {
        #region Constants
        private const string NODE_PRINTER = "printer";
        private const string NODE_CONFIGURATION = "configuration";
        private const string NODE_PRINTHEAD = "printhead";

        private const string PROP_TYPE = "Type";
        private const string PROP_SERIALNO = "SerialNo";
        private const string PROP_PRETTYNAME = "PrettyName";
        private const string PROP_IP = "IP";
        private const string PROP_PORT = "Port";
        private const string PROP_MAC = "MacAddress";
        private const string PROP_HEADS = "Heads";
        private const string PROP_JETS = "Jets";
        private const string PROP_VERSION = "Version";
        private const string PROP_FIRMWARE = "FirmwareVersion";
        private const string PROP_INKSYSTEMVERSION = "InkSystemConfigVersion";
        private const string PROP_PRINTHEADVERSION = "PrintheadVersion";
        private const string PROP_PRINTHEADINKTYPE = "PrintheadInkType";
        private const string PROP_LASTCONNECTED = "LastConnected";
        private const string PROP_VIRTUAL = "Virtual";
        #endregion

        #region Fields
        private string _id = string.Empty;
        private string _serialNo = string.Empty;
        private string _prettyName = string.Empty;
        private string _ip = string.Empty;
        private int _port;
        private string _macAddress = string.Empty;
        private int _heads = 1;
        private int _jets = 0;
        private string _version = string.Empty;
        private string _firmwareVersion = string.Empty;
        private string _printerTypeId = string.Empty;
        private PrinterTypeModel _printerType = null;
        private List<PrintheadModel> _printheads = new List<PrintheadModel>();

        private PrinterConfigurationModel _configuration = null;
        private PrinterConfigurationModel _configurationBuffer = null;
        private PrinterConnectionModel _printerConnection = null;
        private bool _modified = false;
        #endregion

        #region Events
        public event CancelEventHandler DocumentSavingEventHander;
        public event EventHandler DocumentSavedEventHander;
        public event EventHandler DocumentReloadedEventHandler;
        public event EventHandler DocumentModifiedFlagChangedEventHandler;

        /// <summary>
        /// Raised when the stored configuration cannot be read; the default one is used instead.
        /// </summary>
        public event EventHandler ConfigurationLoadErrorHandler;
        #endregion

        public PrinterModel()
        {
            _port = Host.Settings.PrinterPort;
            InkSystemConfigVersion = string.Empty;
            PrintheadVersionString = string.Empty;
            PrintheadInkType = string.Empty;
            LastConnected = string.Empty;
            UpdatePrinterPrintheadJetsAndType(0, null);
        }

        #region Identity and address
        public string Id
        {
            get { return _id; }
            set { _id = value ?? string.Empty; }
        }

        public string SerialNo
        {
            get { return _serialNo; }
            set { _serialNo = value; }
        }

        /// <summary>
        /// The name the printer reports; virtual and generic printers get one from their type.
        /// </summary>
        public string PrettyName
        {
            get { return _prettyName; }
            set { _prettyName = value ?? string.Empty; }
        }

        public string IP
        {
            get { return _ip; }
            set { _ip = value ?? string.Empty; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value ?? string.Empty; }
        }

        public bool IsVirtual { get; set; }

        /// <summary>
        /// Detected or opened with a message but not registered; never saved.
        /// </summary>
        public bool IsTemporary { get; set; }

        /// <summary>
        /// Sortable date and time of the last connection.
        /// </summary>
        public string LastConnected { get; set; }

        /// <summary>
        /// "Name [SN@IP]" for a real printer, "Name [SN Virtual Printer]" for a virtual one.
        /// </summary>
        public string DisplayInfoName
        {
            get
            {
                string address = IsVirtual ? " " + ThisUtils.GetResourceString("MODEL_VIRTUAL_PRINTER_PRETTYNAME") : "@" + IP;
                return string.Format("{0} [{1}{2}]", PrettyName, SerialNo, address);
            }
        }

        public override string ToString()
        {
            return DisplayInfoName;
        }

        /// <summary>
        /// A link-local (169.254.x.x) address: a printer cabled straight to this computer.
        /// </summary>
        public bool IsLocalLink()
        {
            return CommunicationTimeout.IsLocalLinkIP(IP);
        }
        #endregion

        #region Type and printheads
        public string PrinterTypeId
        {
            get { return _printerTypeId; }
            set
            {
                _printerTypeId = value ?? string.Empty;
                _printerType = null;
            }
        }

        /// <summary>
        /// Found from the type id (or else the serial number) in the printer type catalogue.
        /// </summary>
        public PrinterTypeModel PrinterType
        {
            get
            {
                if (_printerType == null && (!string.IsNullOrEmpty(_printerTypeId) || !string.IsNullOrEmpty(_serialNo)))
                {
                    _printerType = RetrievePrinterType(_serialNo, _printerTypeId);
                }
                return _printerType;
            }
            set
            {
                _printerType = value;
                if (value != null) _printerTypeId = value.Id;
            }
        }

        public int Heads
        {
            get { return _heads; }
            set { _heads = value; }
        }

        public int Jets
        {
            get { return _jets; }
            set { _jets = value; }
        }

        public List<PrintheadModel> Printheads
        {
            get { return _printheads; }
        }

        public IList<PrintheadModel> GetPrintheads()
        {
            return _printheads;
        }

        /// <summary>
        /// Heads the printer reported at its last system information query.
        /// </summary>
        public int ConnectedHeads { get; private set; }

        /// <summary>
        /// Keeps one printhead per head (at least one), numbered from 1, all of one type. The type
        /// is the one given, else the present one, else the one the serial number gives; the jets
        /// are the ones given, else the present ones, else the type's.
        /// </summary>
        public void UpdatePrinterPrintheadJetsAndType(int jets, string printheadTypeId)
        {
            if (string.IsNullOrEmpty(printheadTypeId) && _printheads.Count > 0)
                printheadTypeId = _printheads[0].PrintheadTypeId;

            if (string.IsNullOrEmpty(printheadTypeId) && PrinterType != null && !string.IsNullOrEmpty(_serialNo))
            {
                PrintheadTypeModel type = Host.PrinterTypeManagerInstance.GetPrintheadTypeFromSerialNo(PrinterType, _serialNo, jets);
                if (type != null) printheadTypeId = type.Id;
            }

            if (jets <= 0) jets = _jets;
            if (jets <= 0 && !string.IsNullOrEmpty(printheadTypeId))
            {
                PrintheadTypeModel type = Host.PrintheadTypeManagerInstance.GetItem(printheadTypeId);
                if (type != null) jets = type.Jets;
            }
            _jets = Math.Max(jets, 0);

            int count = Math.Max(_heads, 1);
            while (_printheads.Count > count) _printheads.RemoveAt(_printheads.Count - 1);
            while (_printheads.Count < count) _printheads.Add(new PrintheadModel());

            for (int i = 0; i < _printheads.Count; i++)
            {
                _printheads[i].Printer = this;
                _printheads[i].Index = i + 1;
                _printheads[i].PrintheadTypeId = printheadTypeId ?? string.Empty;
                _printheads[i].Jets = _jets;
            }
        }

        /// <summary>
        /// Raises the head count to the head index a station uses, within the type's maximum.
        /// </summary>
        public void EnsurePrintheadsValid(int heads)
        {
            if (heads > _heads && heads <= GetMaxHeadCount())
            {
                _heads = heads;
                UpdatePrinterPrintheadJetsAndType(0, null);
            }
            else if (_printheads.Count < Math.Max(_heads, 1))
            {
                UpdatePrinterPrintheadJetsAndType(0, null);
            }
        }

        /// <summary>
        /// The printhead type's maximum if it gives one, else the printer type's, else 2.
        /// </summary>
        public int GetMaxHeadCount()
        {
            int count = 0;
            PrintheadTypeModel printheadType = (_printheads.Count > 0) ? _printheads[0].GetPrintheadType() : null;
            if (printheadType != null) count = printheadType.MaxHeadCount;
            if (count <= 0 && PrinterType != null) count = PrinterType.MaxHeadCount;
            if (count <= 0) count = 2;
            return count;
        }

        /// <summary>
        /// Heads that the printer drives separately: 1 when the type treats all heads as one.
        /// </summary>
        public int GetNormalizedHeadCount()
        {
            return TreatAllHeadsAsOne() ? 1 : Math.Max(_heads, 1);
        }

        public bool TreatAllHeadsAsOne()
        {
            PrintheadTypeModel type = (_printheads.Count > 0) ? _printheads[0].GetPrintheadType() : null;
            return type != null && type.AllHeadsAsOne;
        }

        public int GetMaxXHitsSupported()
        {
            PrintheadTypeModel type = (_printheads.Count > 0) ? _printheads[0].GetPrintheadType() : null;
            return (type != null) ? type.XHitsMax : 1;
        }

        /// <summary>
        /// Printers with a Konica Minolta MAX engine report printhead ink types; others report none.
        /// </summary>
        public bool IsKonicaMinoltaMaxEngine()
        {
            return !string.IsNullOrEmpty(PrintheadInkType) && PrintheadInkType != "N/A";
        }

        public bool SupportLighterElement
        {
            get { return IsFeatureSupported(PrinterFeatureEnum.PrintLighterElement); }
        }

        /// <summary>
        /// The operator-mode settings pages the printer type offers.
        /// </summary>
        public IList<string> GetSupportedSettings()
        {
            return (PrinterType != null) ? PrinterType.SupportedSettings : new List<string>();
        }

        public string GetProductLogoFile()
        {
            return (PrinterType != null) ? PrinterType.ProductLogo : string.Empty;
        }

        public string GetPrintSoftwareId()
        {
            return (PrinterType != null) ? PrinterType.PrintSoftwareId : string.Empty;
        }

        /// <summary>
        /// The version reported by the printer (Version) or its protocol decides.
        /// </summary>
        public bool IsFeatureSupported(PrinterFeatureEnum feature)
        {
            if (PrinterType == null) return false;
            return PrinterConnection.TcpConnection.Protocol.IsFeatureSupported(feature, false);
        }

        /// <summary>
        /// The printer type from the serial number; the type id decides when the serial gives
        /// none or one the id is not compatible with.
        /// </summary>
        public static PrinterTypeModel RetrievePrinterType(string serialNo, string printerTypeId)
        {
            PrinterTypeManager manager = Host.PrinterTypeManagerInstance;
            PrinterTypeModel fromSerial = manager.GetPrinterTypeFromSerialNo(serialNo);
            if (string.IsNullOrEmpty(printerTypeId)) return fromSerial;

            if (fromSerial != null && fromSerial.IsCompatibleWithPrinterType(printerTypeId)) return fromSerial;

            PrinterTypeModel fromId = manager.GetItem(printerTypeId);
            return fromId ?? fromSerial;
        }

        /// <summary>
        /// Same (or compatible) printer type and matching printheads; heads is the least head count
        /// wanted, -1 for any.
        /// </summary>
        public static bool PrinterTypeMatch(PrinterModel printer, PrinterModel standard, bool printheadExactMatch, int heads)
        {
            if (printer == null || standard == null || printer.PrinterType == null || standard.PrinterType == null) return false;

            if (!printer.PrinterType.IsCompatibleWithPrinterType(standard.PrinterTypeId)
                && !standard.PrinterType.IsCompatibleWithPrinterType(printer.PrinterTypeId))
                return false;

            if (heads >= 0 && printer.Heads < heads) return false;

            return PrintheadTypeMatch(printer.Printheads[0], standard.Printheads[0], printheadExactMatch, -1);
        }

        /// <summary>
        /// Exact: the same printhead type. Otherwise the same jet count, or one the printer type
        /// accepts for it; jets gives the count to match, -1 for the standard's.
        /// </summary>
        public static bool PrintheadTypeMatch(PrintheadModel printhead, PrintheadModel standard, bool exactMatch, int jets)
        {
            if (printhead == null || standard == null) return false;

            if (printhead.PrintheadTypeId.Equals(standard.PrintheadTypeId, StringComparison.OrdinalIgnoreCase)) return true;
            if (exactMatch) return false;

            int standardJets = (jets >= 0) ? jets : standard.Jets;
            if (printhead.Jets == standardJets) return true;

            PrinterTypeModel type = (printhead.Printer != null) ? printhead.Printer.PrinterType : null;
            return type != null && type.IsJetCountCompatible(standardJets, printhead.Jets);
        }

        /// <summary>
        /// True when the other printer has another type, head count, jets or printhead type.
        /// </summary>
        public bool IsStructureChanged(PrinterModel printer)
        {
            if (!PrinterTypeId.Equals(printer.PrinterTypeId, StringComparison.OrdinalIgnoreCase)) return true;
            if (Heads != printer.Heads || Jets != printer.Jets) return true;
            if (Printheads.Count == 0 || printer.Printheads.Count == 0) return Printheads.Count != printer.Printheads.Count;
            return !Printheads[0].PrintheadTypeId.Equals(printer.Printheads[0].PrintheadTypeId, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same printer data (identity, address, structure, versions); the configuration is not
        /// compared.
        /// </summary>
        public bool IsSameAs(PrinterModel printer)
        {
            return printer != null
                && Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase)
                && SerialNo == printer.SerialNo && PrettyName == printer.PrettyName
                && IP == printer.IP && Port == printer.Port && MacAddress == printer.MacAddress
                && IsVirtual == printer.IsVirtual && IsTemporary == printer.IsTemporary
                && Version == printer.Version && FirmwareVersion == printer.FirmwareVersion
                && !IsStructureChanged(printer);
        }

        /// <summary>
        /// Takes over everything but the configuration (and the connection) from the printer.
        /// </summary>
        public void CopyWithoutConfiguration(PrinterModel printer)
        {
            if (printer == this) return;

            _id = printer._id;
            _serialNo = printer._serialNo;
            _prettyName = printer._prettyName;
            _ip = printer._ip;
            _port = printer._port;
            _macAddress = printer._macAddress;
            _version = printer._version;
            _firmwareVersion = printer._firmwareVersion;
            _printerTypeId = printer._printerTypeId;
            _printerType = printer._printerType;
            _heads = printer._heads;
            _jets = printer._jets;
            IsVirtual = printer.IsVirtual;
            IsTemporary = printer.IsTemporary;
            LastConnected = printer.LastConnected;
            InkSystemConfigVersion = printer.InkSystemConfigVersion;
            PrintheadVersionString = printer.PrintheadVersionString;
            PrintheadInkType = printer.PrintheadInkType;
            UpdatePrinterPrintheadJetsAndType(printer._jets, printer.Printheads.Count > 0 ? printer.Printheads[0].PrintheadTypeId : null);
        }
        #endregion

        #region Generic and virtual printers
        /// <summary>
        /// The generic printer of this type, jet count and head count (e.g. "COPILOT_256").
        /// </summary>
        public string GetGenericPrinterId()
        {
            return (PrinterType != null) ? PrinterType.GetGenericPrinterId(Jets, Heads) : string.Empty;
        }

        public bool IsGenericPrinterId()
        {
            return !string.IsNullOrEmpty(Id) && Id.Equals(GetGenericPrinterId(), StringComparison.OrdinalIgnoreCase);
        }

        public bool IsGenericPrinter()
        {
            return IsGenericPrinterId();
        }

        public string GetGenericPrinterPrettyName()
        {
            return (PrinterType != null) ? PrinterType.GetGenericPrinterName(Jets) : ThisUtils.GetResourceString("MODEL_PRINTER_GENERICPRINTER");
        }

        /// <summary>
        /// A serial number of the kind Orion makes up for virtual printers.
        /// </summary>
        public bool IsVirtualPrinterSN()
        {
            if (string.IsNullOrEmpty(SerialNo) || Printheads.Count == 0 || Printheads[0].GetPrintheadType() == null) return false;
            return PrinterTypeManager.IsRealVirtualPrinter(this);
        }

        /// <summary>
        /// Whether a message sent to this printer also carries the printer configuration.
        /// </summary>
        public bool IsReloadConfigFromMessage()
        {
            return PrinterType != null && Host.Settings.GetReloadConfigFromMessageSettingForPrinter(this);
        }
        #endregion

        #region Versions
        public string Version
        {
            get { return _version; }
            set { _version = value ?? string.Empty; }
        }

        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value ?? string.Empty; }
        }

        public string InkSystemConfigVersion { get; set; }

        /// <summary>
        /// Ink type letter the printheads report (e.g. "U", "S"), "N/A" when they have none.
        /// </summary>
        public string PrintheadInkType { get; set; }

        /// <summary>
        /// Versions of the printheads separated by '|', as the printer reports them.
        /// </summary>
        public string PrintheadVersionString { get; private set; }

        public string[] PrintheadVersions
        {
            get { return PrintheadVersionString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        public void UpdatePrintheadVersion(string versions)
        {
            PrintheadVersionString = (versions ?? string.Empty).Trim();
        }

        /// <summary>
        /// 0.0.0.0 when the printheads reported no version.
        /// </summary>
        public Version GetOldestPrintheadVersion()
        {
            Version oldest = null;
            foreach (string s in PrintheadVersions)
            {
                Version v = GeneralUtility.ConvertVersionStringToNumbers(s.Trim());
                if (oldest == null || v < oldest) oldest = v;
            }
            return oldest ?? new Version(0, 0, 0, 0);
        }

        /// <summary>
        /// Takes the versions and the connected heads from the printer's system information
        /// (type, printhead type, serial, software, firmware, heads, jets).
        /// </summary>
        public void UpdatePrinterInformation(string systemInformation)
        {
            string[] values = systemInformation.Split(',');
            if (values.Length >= 5)
            {
                Version = values[3].Trim();
                FirmwareVersion = values[4].Trim();
            }
            int heads;
            if (values.Length >= 6 && int.TryParse(values[5].Trim(), out heads))
            {
                ConnectedHeads = heads;
            }
        }

        public string GetInkSystemFileName()
        {
            PrintheadTypeModel type = (_printheads.Count > 0) ? _printheads[0].GetPrintheadType() : null;
            return (type != null) ? type.GetInkSystemFileName(PrintheadInkType ?? string.Empty) : string.Empty;
        }

        /// <summary>
        /// Low, high and too-high head temperatures for the printheads' ink, or null.
        /// </summary>
        public float[] GetHeadTemperatureLimit()
        {
            PrintheadTypeModel type = (_printheads.Count > 0) ? _printheads[0].GetPrintheadType() : null;
            return (type != null) ? type.GetHeadTemperatureLimit(PrintheadInkType ?? string.Empty) : null;
        }
        #endregion

        #region Files
        /// <summary>
        /// The type's folder of default files (configuration, image) under the printer type folder.
        /// </summary>
        public string GetDefaultConfigurationFileFolder()
        {
            string folder = (PrinterType != null) ? PrinterType.FolderName : string.Empty;
            return FileIOUtility.NormalizeFolderName(Host.PrinterTypeFolder + folder);
        }

        /// <summary>
        /// The configuration file stored for this printer.
        /// </summary>
        public string GetConfigurationFile()
        {
            return PrinterManager.StorageAgent.GetPrinterFile(Id, PrinterType.GetConfigurationFile(true));
        }

        public string GetRemoteConfigurationFile()
        {
            return PrinterType.GetConfigurationFile(false);
        }

        public static string GetRemoteMessageFile(string messageName)
        {
            return Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName;
        }

        public string GetRemoteCustomKeyFile()
        {
            return PrinterType.GetCustomKeyboardDefinitionFile();
        }

        public string GetCustomKeyboardDefinitionFile()
        {
            return PrinterManager.StorageAgent.GetPrinterFile(Id, FileIOUtility.GetFileNameFromFullPath(GetRemoteCustomKeyFile().Replace('/', '\\')));
        }

        public string GetRemoteOperatorPasscodeFile()
        {
            return PrinterType.GetOperatorPasscodeDefinitionFile();
        }

        public string GetOperatorPasscodeDefinitionFile()
        {
            return PrinterManager.StorageAgent.GetPrinterFile(Id, FileIOUtility.GetFileNameFromFullPath(GetRemoteOperatorPasscodeFile().Replace('/', '\\')));
        }

        public string GetRemoteSquidCheckScannerListFile()
        {
            return PrinterType.GetSquidCheckScannerListFile();
        }

        public string GetSquidCheckScannerListFile()
        {
            return PrinterManager.StorageAgent.GetPrinterFile(Id, FileIOUtility.GetFileNameFromFullPath(GetRemoteSquidCheckScannerListFile().Replace('/', '\\')));
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Read from the stored configuration on first use (the type's default one when none is
        /// stored or it cannot be read).
        /// </summary>
        public PrinterConfigurationModel Configuration
        {
            get
            {
                if (_configuration == null)
                {
                    _configuration = LoadConfiguration();
                }
                return _configuration;
            }
        }

        private PrinterConfigurationModel LoadConfiguration()
        {
            PrinterConfigurationModel configuration = new PrinterConfigurationModel();
            if (PrinterType == null) return configuration;

            string file = (PrinterManager.StorageAgent != null) ? GetConfigurationFile() : null;
            if (!string.IsNullOrEmpty(file) && File.Exists(file) && configuration.Load(file))
                return configuration;

            if (ConfigurationLoadErrorHandler != null && !string.IsNullOrEmpty(file) && File.Exists(file))
            {
                ConfigurationLoadErrorHandler(this, EventArgs.Empty);
            }

            configuration = new PrinterConfigurationModel();
            configuration.Load(GetDefaultConfigurationFileFolder() + PrinterType.GetConfigurationFile(true));
            return configuration;
        }

        /// <summary>
        /// The configuration editor's working copy: it gets the current configuration now and
        /// goes back into it on Save.
        /// </summary>
        public void SetConfigurationBuffer(PrinterConfigurationModel buffer)
        {
            _configurationBuffer = buffer;
            if (buffer != null) buffer.Copy(Configuration);
        }

        /// <summary>
        /// Reads the stored configuration again (after a download from the printer) and refreshes
        /// the editor's copy.
        /// </summary>
        public void ReloadConfiguration()
        {
            _configuration = LoadConfiguration();
            if (_configurationBuffer != null) _configurationBuffer.Copy(_configuration);
            SetModifiedFlag(false);
            if (DocumentReloadedEventHandler != null) DocumentReloadedEventHandler(this, EventArgs.Empty);
        }

        public string GetStaticIPFromConfiguration()
        {
            return Configuration.GetStaticIP();
        }

        /// <summary>
        /// Takes the versions the configuration holds into the printer data; true when one changed.
        /// </summary>
        public bool SyncPrinterDataWithConfiguration()
        {
            bool changed = false;
            string software = Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "software_version", string.Empty);
            if (!string.IsNullOrEmpty(software) && software != Version)
            {
                Version = software;
                changed = true;
            }
            string firmware = Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "firmware_version", string.Empty);
            if (!string.IsNullOrEmpty(firmware) && firmware != FirmwareVersion)
            {
                FirmwareVersion = firmware;
                changed = true;
            }
            return changed;
        }
        #endregion

        #region Connection
        /// <summary>
        /// Created on first use for the printer's type, address and port.
        /// </summary>
        public PrinterConnectionModel PrinterConnection
        {
            get
            {
                if (_printerConnection == null)
                {
                    _printerConnection = new PrinterConnectionModel(this);
                }
                return _printerConnection;
            }
        }

        public void Disconnect()
        {
            if (_printerConnection != null)
            {
                _printerConnection.Disconnect();
            }
        }
        #endregion

        #region IDocument
        public DocumentTypeEnum GetDocumentType()
        {
            return DocumentTypeEnum.PrinterConfigurationDocument;
        }

        public string GetTitle()
        {
            return ThisUtils.GetResourceString("MODEL_PRINTERDOCUMENT_TITLE", PrettyName, SerialNo);
        }

        public string GetDocumentId()
        {
            return Id;
        }

        public string GetDescription()
        {
            return DisplayInfoName;
        }

        public bool IsModified()
        {
            return _modified;
        }

        /// <summary>
        /// Returns whether the flag changed; a change is announced.
        /// </summary>
        public bool SetModifiedFlag(bool modified)
        {
            if (_modified == modified) return false;
            _modified = modified;
            NotifyDocumentModifiedFlagChanged(this);
            return true;
        }

        public void NotifyDocumentModifiedFlagChanged(object sender)
        {
            if (DocumentModifiedFlagChangedEventHandler != null)
            {
                DocumentModifiedFlagChangedEventHandler(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the editor's copy into the stored configuration file; a Saving handler may cancel.
        /// </summary>
        public void Save()
        {
            SaveAsFile(GetConfigurationFile());
        }

        public void SaveAs(string newDocName)
        {
            SaveAsFile(newDocName);
        }

        public void SaveAsFile(string fullFilePathName)
        {
            if (DocumentSavingEventHander != null)
            {
                CancelEventArgs e = new CancelEventArgs(false);
                DocumentSavingEventHander(this, e);
                if (e.Cancel) return;
            }

            if (_configurationBuffer != null)
            {
                Configuration.Copy(_configurationBuffer);
            }
            FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(fullFilePathName));
            FileIOUtility.MakeFileAttributeWritable(fullFilePathName);
            Configuration.Save(fullFilePathName);
            SetModifiedFlag(false);

            if (DocumentSavedEventHander != null)
            {
                DocumentSavedEventHander(this, EventArgs.Empty);
            }
        }

        public void Close()
        {
            _configurationBuffer = null;
            SetModifiedFlag(false);
        }
        #endregion

        #region Storage
        /// <summary>
        /// A printer element: its data as a property list and one element per printhead.
        /// </summary>
        public XmlElement SaveData(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement(NODE_PRINTER);
            node.SetAttribute("id", Id);

            PropertyList props = new PropertyList(NODE_CONFIGURATION, "id", "prop");
            props.SetProperty(PROP_TYPE, PrinterTypeId);
            props.SetProperty(PROP_SERIALNO, SerialNo);
            props.SetProperty(PROP_PRETTYNAME, PrettyName);
            props.SetProperty(PROP_IP, IP);
            props.SetProperty(PROP_PORT, Port);
            props.SetProperty(PROP_MAC, MacAddress);
            props.SetProperty(PROP_HEADS, Heads);
            props.SetProperty(PROP_JETS, Jets);
            props.SetProperty(PROP_VERSION, Version);
            props.SetProperty(PROP_FIRMWARE, FirmwareVersion);
            props.SetProperty(PROP_INKSYSTEMVERSION, InkSystemConfigVersion);
            props.SetProperty(PROP_PRINTHEADVERSION, PrintheadVersionString);
            props.SetProperty(PROP_PRINTHEADINKTYPE, PrintheadInkType);
            props.SetProperty(PROP_LASTCONNECTED, LastConnected);
            props.SetProperty(PROP_VIRTUAL, IsVirtual);
            node.AppendChild(props.SaveXmlElement(doc));

            foreach (PrintheadModel head in Printheads)
            {
                XmlElement headNode = doc.CreateElement(NODE_PRINTHEAD);
                headNode.SetAttribute("index", head.Index.ToString());
                headNode.SetAttribute("type", head.PrintheadTypeId);
                headNode.SetAttribute("jets", head.Jets.ToString());
                node.AppendChild(headNode);
            }
            return node;
        }

        public void LoadData(XmlElement node)
        {
            PropertyList props = new PropertyList(NODE_CONFIGURATION, "id", "prop");
            XmlNode configNode = node.SelectSingleNode(NODE_CONFIGURATION);
            if (configNode != null) props.LoadXmlNode(configNode);

            Id = node.GetAttribute("id");
            SerialNo = props.GetProperty(PROP_SERIALNO, Id);
            if (string.IsNullOrEmpty(Id)) Id = SerialNo;
            PrinterTypeId = props.GetProperty(PROP_TYPE, string.Empty);
            PrettyName = props.GetProperty(PROP_PRETTYNAME, string.Empty);
            IP = props.GetProperty(PROP_IP, string.Empty);
            Port = props.GetIntProperty(PROP_PORT, Host.Settings.PrinterPort);
            MacAddress = props.GetProperty(PROP_MAC, string.Empty);
            Heads = props.GetIntProperty(PROP_HEADS, 1);
            Jets = props.GetIntProperty(PROP_JETS, 0);
            Version = props.GetProperty(PROP_VERSION, string.Empty);
            FirmwareVersion = props.GetProperty(PROP_FIRMWARE, string.Empty);
            InkSystemConfigVersion = props.GetProperty(PROP_INKSYSTEMVERSION, string.Empty);
            PrintheadVersionString = props.GetProperty(PROP_PRINTHEADVERSION, string.Empty);
            PrintheadInkType = props.GetProperty(PROP_PRINTHEADINKTYPE, string.Empty);
            LastConnected = props.GetProperty(PROP_LASTCONNECTED, string.Empty);
            IsVirtual = props.GetBoolProperty(PROP_VIRTUAL, false);
            IsTemporary = false;

            string printheadTypeId = null;
            XmlElement headNode = node.SelectSingleNode(NODE_PRINTHEAD) as XmlElement;
            if (headNode != null) printheadTypeId = headNode.GetAttribute("type");

            _printheads.Clear();
            _configuration = null;
            UpdatePrinterPrintheadJetsAndType(Jets, printheadTypeId);
        }
        #endregion
    }
}
