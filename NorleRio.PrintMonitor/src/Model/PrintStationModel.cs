/*
 * Holds the settings of one print station, which groups one or more printers, each with its own
 * head count, template mode, template message and message delay, plus image, ZPL file and TCP
 * printing options. Three collections are kept in step: the printer list, a config entry per
 * printer, and a flat list of printhead areas numbered from 1 per printer. SaveData writes
 * everything to a PropertyList, and LoadData clears the station and rebuilds it from one. Printer
 * config is loaded before print areas, because areas are built from the loaded head counts.
 * Duplicate and CopyData copy through that same PropertyList round trip, and Dispose closes the
 * lazily opened communication log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.PrintMonitor.Model {
    /// <summary>
    /// Settings model for one print station; Dispose only closes the communication log file if one
    /// was opened.
    /// </summary>
    public class PrintStationModel : IDisposable {
        public event LogGeneratedEventHandler CommLogGenerated;
        public const string DEFAULT_ZPLFILE_PATTERN = "*.ZPL";
        /// <summary>
        /// Per-printer settings, kept in _printerConfigData under the printer it describes.
        /// </summary>
        public class PrinterConfigData {
            /// <summary>
            /// Defaults match those LoadPrinterConfigData and AddPrinter fall back to: no heads,
            /// AutoCreate template mode, empty message, zero delay.
            /// </summary>
            public PrinterConfigData() {
                this.HeadCount = 0;
                this.TemplateMode = TemplateMessageModeEnum.AutoCreate;
                this.TemplateMessage = string.Empty;
                this.MessageDelay = 0;
            }

            public PrinterConfigData(PrinterModel printer)
                : this() {
                this.Printer = printer;
            }

            public PrinterModel Printer;
            public int HeadCount { get; set; }
            public TemplateMessageModeEnum TemplateMode { get; set; }
            public string TemplateMessage { get; set; }
            public int MessageDelay { get; set; }
        }

        /// <summary>
        /// Values are saved by name through ToString in SavePrinterConfigData and read back by
        /// Enum.TryParse.
        /// </summary>
        public enum TemplateMessageModeEnum {
            Printer = 0,
            AutoCreate = 1,
            UserFile = 2,
        }

        //---- 业务属性 ----
        #region // 属性

        private const char DELIMITERCHAR_MULTIPRINTER = '|'; // 多个打印机配置参数值的分隔符

        protected string _id; // 关联printer时，此属性来自于printer的SerialNo
        protected string _prettyName;    // 关联printer时，此属性为关联打印机的prettyname

        private bool _overlappingPrint = false; // "值为true时，打印条码将会在同一个位置上打印，为false时，打印条码进行错位打印

        /// <summary>
        /// Order matters: Printer returns the first entry, and saved serial numbers follow this
        /// order.
        /// </summary>
        private List<PrinterModel> _printerList = new List<PrinterModel>();
        /// <summary>
        /// Needs one entry for every printer in _printerList; LoadPrintAreaData and
        /// SavePrinterConfigData index it directly and throw KeyNotFoundException if an entry is
        /// missing.
        /// </summary>
        private Dictionary<PrinterModel, PrinterConfigData> _printerConfigData = new Dictionary<PrinterModel, PrinterConfigData>();
        /// <summary>
        /// Heads of all printers in one list; each entry's HeadIndex is 1-based within its own
        /// printer.
        /// </summary>
        private List<PrintheadInfo> _printheadInfoList = new List<PrintheadInfo>();
        
        protected int _rotation = 0;        // 0,90,180,270
        protected int _tint = 100;          // 1-100: white-black,0 means disable
        protected int _graylevelThreshold = -1; // 灰度阀值，-1表示不进行灰度阀值处理（将灰度图的灰度值与设定阀值比较，大于该阀值的像素打印，小于阀值的不打印）
        protected bool _keepAspect = true;      // True:align the minimum of scale_x and scale_y to both x and y.
        protected int _scale = 100;             // 100 means same as image width
        protected int _scaleW = 0;              // Used to set print width while keepAspect set to true.
        protected bool _keepPrintLabel = false; // false:print label when auto data not availab
        protected int _verticalOffset = 0;      // 垂直方向的偏移量（正数表示偏移上方，负数表示偏移下方）

        protected TemplateMessageModeEnum _templateMessageMode = TemplateMessageModeEnum.AutoCreate;
        protected string _userTemplateMessage = string.Empty;   //用户自定义模板语言
        protected bool _saveForReference = false; // Save label image and label info for reference when print.
        protected bool _clearAutoDataQueue = true; // true 打印开始时清除autodata队列（缺省的action），false 打印完成后清除（兼容之前版本）

        protected bool _enableZplFilePrint = false;	// Enable Zpl file viewer
        protected string _zplFileFolder;	// ZPL file Folder
        protected int _zplHDpi = 300;   // ZPL file horizontal dpi
        protected int _zplVDpi = 300;   // ZPL file vertical dpi
        protected int _zplTint = 100;   // ZPL file tint
        protected int _zplGraylevelThreshold = -1; // ZPL file 灰度阀值，-1表示不进行灰度阀值处理（将灰度图的灰度值与设定阀值比较，大于该阀值的像素打印，小于阀值的不打印）
        protected int _zplOrientation = (int)RotateFlipType.RotateNoneFlipNone;
        protected bool _zplOriginalDpi = false;
        protected bool _zplKeepAspect = true; // Keep Aspect
        protected string _zplFileNamePattern = DEFAULT_ZPLFILE_PATTERN;
        protected float _zplLabelWidth = 6.00F; // 标签宽度
        protected float _zplLabelHeight = 4.00F; // 标签高度
        protected int _zplFileWaitMS = 1000;     // Wait timeout in millisecond
        protected bool _zplKeepOrionFile = false; //  Keep generated orion file
        protected string _zplOrionFileFolder; //  Generated orion file folder
        protected MessageModel.LabelAlignmentEnum _zplLabelAlignment; // 生成打印条码的对齐方式

        protected bool _enableTcpPrint = false; // Enable TCP print

        protected int _tcpPrintPort = AppSettings.DEFAULT_TCPPRINT_PORT;

        #endregion

        /// <summary>
        /// Cleared by Initialize, so every LoadData also resets it to false.
        /// </summary>
        protected bool _inPrintingDoc = false; // 当前打印站是否获取过打印条码的标识

        /// <summary>
        /// Copied from _prettyName in Initialize and used as the start of the communication log
        /// file name.
        /// </summary>
        protected string _communcationLogFilenameBase = string.Empty;
        private PrinterCommunicationLog _communicationLog;

        #region 构造函数
        public PrintStationModel() {
            // A fresh station gets a GUID id; LoadData and CreateFromPrinter later replace it.
            _id = GeneralUtility.GenerateGUID();
        }
        #endregion

        public PrintStationModel Duplicate() {
            // Copies by writing every setting to a PropertyList and loading it into a new
            // instance; the copy keeps this station's id because LoadData takes _id from props.Id.
            PropertyList props = new PropertyList();
            SaveData(props);
            PrintStationModel newData = new PrintStationModel();
            newData.LoadData(props);

            return newData;
        }

        public void CopyData(PrintStationModel printStation, bool includeId) {
            PropertyList props = new PropertyList();
            printStation.SaveData(props);
            // When the id is not copied, the saved id is replaced with this station's own id
            // before loading, so only the settings change.
            if (!includeId) {
                props.Id = this.Id;
            }

            LoadData(props);
        }

        public override string ToString() {
            return PrettyName;
        }
        #region // 业务属性访问器 //

        public string Id {
            get {
                return _id;
            }
        }

        public string PrettyName {
            get {
                // With exactly one printer, the name is read from that printer and also cached in
                // the field; with zero or several printers the field's own value is returned.
                if (_printerList.Count == 1) {
                    _prettyName = _printerList[0].PrettyName;
                }
                return _prettyName;
            }
            set {
                _prettyName = value;
                // Keeps a single printer's name in step with the station name, so the two can't
                // drift apart.
                if (_printerList.Count == 1) {
                    _printerList[0].PrettyName = _prettyName;
                }
            }
        }

        public string DisplayInfoName {
            get {

                // Result looks like "Line A - S1(ip1), S2(ip2)": the station name, then each
                // printer's serial number and IP string, joined by commas.
                StringBuilder displayName = new StringBuilder();
                displayName.Append(PrettyName + " - ");
                for (int i = 0; i < _printerList.Count; i++) {
                    if (i > 0) {
                        displayName.Append(", ");
                    }
                    displayName.Append(
                        string.Format("{0}({1})",
                        _printerList[i].SerialNo,
                        _printerList[i].GetPrinterIPString()
                    ));
                }

                return displayName.ToString();
            }
        }

        public string Description {
            get {

                // A single-printer station shows that printer's own description unchanged.
                if (_printerList.Count == 1) {
                    return _printerList[0].Description;
                }

                StringBuilder desc = new StringBuilder();
                desc.Append(this.PrettyName);

                foreach (PrinterModel printer in _printerList) {
                    desc.Append("\n");
                    // The resource format string may contain the two characters backslash and t,
                    // which are turned into real tab characters before formatting.
                    string info = ThisUtils.GetResourceString("PRINTER_TITLE_PRINTERINFO").Replace(@"\t", "\t");
                    // Format argument 0 is a 50-dash separator line, followed by name, serial, IP,
                    // type/printhead type, configured head count and dpi.
                    string msg = string.Format(info,
                        new string('-', 50),
                        printer.PrettyName,
                        printer.SerialNo,
                        printer.GetPrinterIPString(),
                        printer.PrinterType + @"/" + printer.PrintheadType,
                        this.GetPrinterHeadCount(printer),
                        printer.Dpi
                    );
                    desc.Append(msg);
                }

                return desc.ToString();
            }
        }

        public bool OverlappingPrint {
            get {
                return _overlappingPrint;
            }
            set {
                _overlappingPrint = value;
            }
        }

        /// <summary>
        /// Returns the live list. Code that adds to it must also add a PrinterConfigDataDict entry,
        /// as AddPrinter does.
        /// </summary>
        public IList<PrinterModel> Printers {
            get {
                return _printerList;
            }
        }

        public PrintheadInfo GetPrintheadInfo(string printheadSignature) {
            foreach (PrintheadInfo info in _printheadInfoList) {
                // Matches on signature without regard to case and returns the first hit, or null
                // when no head matches.
                if (printheadSignature.Equals(info.GetSignature(), StringComparison.InvariantCultureIgnoreCase)) {
                    return info;
                }
            }
            return null;
        }

        public PrintheadInfo GetPrintheadInfo(PrinterModel printer, int headIndex) {
            foreach (PrintheadInfo info in _printheadInfoList) {
                // Looks up a head by owning printer and 1-based head index; returns null when that
                // head is not configured.
                if (info.Printer == printer && info.HeadIndex == headIndex) {
                    return info;
                }
            }
            return null;
        }

        public IDictionary<PrinterModel, PrinterConfigData> PrinterConfigDataDict {
            get {
                return _printerConfigData;
            }
        }

        /// <summary>
        /// Does nothing for a printer not in this station. Otherwise it trims or extends that
        /// printer's print areas to match the new count, keeping areas that already exist.
        /// </summary>
        public void SetHeadCount(PrinterModel printer, int heads) {
            if (_printerConfigData.ContainsKey(printer)) {
                _printerConfigData[printer].HeadCount = heads;

                // Walks backwards so RemoveAt does not shift entries that are still to be checked.
                // Example: going from 4 heads to 2 removes heads 3 and 4.
                for (int i = _printheadInfoList.Count - 1; i >= 0; i--) {
                    PrintheadInfo info = _printheadInfoList[i];
                    if (info.Printer == printer && info.HeadIndex > heads) {
                        _printheadInfoList.RemoveAt(i);
                    }
                }

                // Adds only the missing indexes, at the end of the list. Example: going from 2
                // heads to 3 appends head 3 after any heads of later printers, so the list is not
                // always grouped by printer.
                for (int i = 1; i <= heads; i++) {
                    bool found = false;
                    foreach (PrintheadInfo info in _printheadInfoList) {
                        if (info.Printer == printer && info.HeadIndex == i) {
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        PrintheadInfo info = new PrintheadInfo(printer, i);
                        _printheadInfoList.Add(info);
                    }
                }
            }
        }

        public bool InPrintingDoc {
            get {
                return _inPrintingDoc;
            }
            set {
                _inPrintingDoc = value;
            }
        }

        public bool IsPrinter {
            get {
                // True only for a station made from one printer whose id equals that printer's
                // serial number (case ignored), as CreateFromPrinter produces. CreateFromPrinters
                // with one printer keeps a GUID id, so this is false.
                return _printerList.Count == 1
                    && this.Id.Equals(this.Printer.SerialNo, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsVirtualPrinter {
            get {
                return this.IsPrinter && this.Printer.IsVirtual;
            }
        }

        public PrinterModel Printer {
            get {
                // Returns the first printer, or null for a station with no printers.
                if (_printerList.Count > 0) {
                    return _printerList[0];
                }
                return null;
            }
        }

        public PrinterModel GetPrinter(int index) {
            // Returns null instead of throwing when the index is negative or past the end.
            if (index >= 0 && _printerList.Count > index) {
                return _printerList[index];
            }
            return null;
        }

        public int GetPrinterHeadCount(PrinterModel printer) {
            if (_printerConfigData.ContainsKey(printer)) {
                return _printerConfigData[printer].HeadCount;
            }
            return 0;
        }

        /// <summary>
        /// The getters below return the PrinterConfigData defaults for a printer not in this
        /// station; the setters return false and change nothing.
        /// </summary>
        public TemplateMessageModeEnum GetPrinterTplMessageMode(PrinterModel printer) {
            if (_printerConfigData.ContainsKey(printer)) {
                return _printerConfigData[printer].TemplateMode;
            }
            return TemplateMessageModeEnum.AutoCreate;
        }

        public bool SetPrinterTplMessageMode(PrinterModel printer, TemplateMessageModeEnum mode) {
            if (_printerConfigData.ContainsKey(printer)) {
                _printerConfigData[printer].TemplateMode = mode;
                return true;
            }
            return false;
        }

        public string GetPrinterTplMessage(PrinterModel printer) {
            if (_printerConfigData.ContainsKey(printer)) {
                return _printerConfigData[printer].TemplateMessage;
            }
            return string.Empty;
        }

        public bool SetPrinterTplMessage(PrinterModel printer, string message) {
            if (_printerConfigData.ContainsKey(printer)) {
                _printerConfigData[printer].TemplateMessage = message;
                return true;
            }
            return false;
        }

        public int GetPrinterMessageDelay(PrinterModel printer) {
            if (_printerConfigData.ContainsKey(printer)) {
                return _printerConfigData[printer].MessageDelay;
            }
            return 0;
        }

        public bool SetPrinterMessageDelay(PrinterModel printer, int delay) {
            if (_printerConfigData.ContainsKey(printer)) {
                _printerConfigData[printer].MessageDelay = delay;
                return true;
            }
            return false;
        }

        public IList<PrintheadInfo> PrintheadInfoList {
            get {
                return _printheadInfoList;
            }
        }

        /// <summary>
        /// Takes a position in the flat head list across all printers, not a per-printer head
        /// index; a bad position throws ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public PrintheadInfo GetPrinterPrintheadIndex(int seqNo) {
            return _printheadInfoList[seqNo];
        }

        public int GetTotalHeads() {
            return _printheadInfoList.Count;
        }

        /// <summary>
        /// Adds up each configured head's effective jets, as reported by its printer.
        /// </summary>
        public int GetTotalJets() {
            int totalJets = 0;
            foreach (PrintheadInfo printheadInfo in _printheadInfoList) {
                totalJets +=
                    printheadInfo.Printer.GetEffectiveJets(printheadInfo.HeadIndex);
            }
            return totalJets;
        }

        public string GetSerialNos() {
            // Joins serial numbers with '|', e.g. "S1|S2"; returns an empty string when there are
            // no printers.
            StringBuilder sb = new StringBuilder();
            if (_printerList.Count > 0) {
                foreach (PrinterModel printer in _printerList) {
                    if (sb.Length > 0) { sb.Append(DELIMITERCHAR_MULTIPRINTER); }
                    sb.Append(printer.SerialNo);
                }
            }
            return sb.ToString();
        }

        public void ResetPrintArea() {
            foreach (PrintheadInfo info in _printheadInfoList) {
                info.Reset();
            }
        }

        public void LoadPrintAreaData(PropertyList props) {
            // Rebuilds the area list from the loaded config, so _printerConfigData must already be
            // filled; LoadData therefore calls LoadPrinterConfigData first.
            _printheadInfoList.Clear();
            foreach (PrinterModel printer in _printerList) {
                int heads = this._printerConfigData[printer].HeadCount;
                for (int i = 0; i < heads; i++) {
                    PrintheadInfo info = new PrintheadInfo(printer, i + 1);
                    // Key is "PA_" plus serial number plus 1-based head index, e.g. "PA_S1_2" for
                    // the second head of printer S1. A missing key passes an empty string to the
                    // head.
                    string name = string.Format("PA_{0}_{1}", printer.SerialNo, i + 1);
                    info.LoadData(props.GetProperty(name, string.Empty));
                    _printheadInfoList.Add(info);
                }
            }
        }

        public void SavePrintAreaData(PropertyList props) {
            // Removes all old area keys first, so heads that no longer exist leave nothing behind
            // in props.
            props.RemovePropertyStartWith("PA_");
            foreach (PrintheadInfo info in _printheadInfoList) {
                string name = string.Format("PA_{0}_{1}", info.Printer.SerialNo, info.HeadIndex);
                string val = info.SaveData();
                // Heads whose saved form is empty get no key, and loading then gives them an empty
                // string.
                if (!string.IsNullOrEmpty(val)) {
                    props.SetProperty(name, val);
                }
            }
        }

        // 0,90,180,270
        public int Rotation {
            get {
                return _rotation;
            }
            set {
                _rotation = value;
            }
        }

        // 1-100: white-black,0 means disable
        public int Tint {
            get {
                return _tint;
            }
            set {
                _tint = value;
            }
        }

        /// <summary>
        /// 灰度阀值，-1表示不进行灰度阀值处理（将灰度图的灰度值与设定阀值比较，大于该阀值的像素打印，小于阀值的不打印）
        /// </summary>
        public int GraylevelThreshold {
            get {
                return _graylevelThreshold;
            }
            set {
                _graylevelThreshold = value;
            }
        }

        /// <summary>
        /// 100 means same as image width
        /// </summary>
        public int Scale {
            get {
                return _scale;
            }
            set {
                _scale = value;
            }
        }

        /// <summary>
        /// Used to set print width while keepAspect set to true.
        /// </summary>
        public int ScaleW {
            get {
                return _scaleW;
            }
            set {
                _scaleW = value;
            }
        }

        // True:align the minimum of scale_x and scale_y to both x and y.
        // False:align scale_x and scale_y to x and y respectively.
        public bool KeepAspect {
            get {
                return _keepAspect;
            }
            set {
                _keepAspect = value;
            }
        }

        // False : print label when data is not available
        // True : Keep print previous label
        public bool KeepPrintLabel {
            get {
                return _keepPrintLabel;
            }
            set {
                _keepPrintLabel = value;
            }
        }

        /// <summary>
        /// 垂直方向的偏移量（正数表示偏移上方，负数表示偏移下方）
        /// </summary>
        public int VerticalOffset {
            get {
                return _verticalOffset;
            }
            set {
                _verticalOffset = value;
            }
        }

        public bool SaveImageForReference {
            get {
                return _saveForReference;
            }
            set {
                _saveForReference = value;
            }
        }

        public bool ClearAutoDataQueue {
            get {
                return _clearAutoDataQueue;
            }
            set {
                _clearAutoDataQueue = value;
            }
        }

        public string GetReferenceLabelInfoFolder() {
            // Each station has its own folder under the print station folder, named after its id.
            return FileIOUtility.NormalizeFolderName(Host.PrintStationFolder + this.Id);
        }

        public string GetReferenceLabelInfoFile() {
            return GetReferenceLabelInfoFolder() + @"RefLabel.Info";
        }

        public string GetReferenceLabelImageFile(int page) {
            return GetReferenceLabelInfoFolder() + string.Format(@"RefLabel_{0}.bmp", page);
        }

        public bool ExistReferenceLabel() {
            string labelFile = GetReferenceLabelInfoFile();
            string imageFile = GetReferenceLabelImageFile(1);

            // Counts a reference label as present only if both the info file and the page 1 image
            // exist.
            return File.Exists(labelFile) && File.Exists(imageFile);
        }

        public PropertyList GetReferenceLabelInfo() {
            PropertyList props = null;
            string labelFile = GetReferenceLabelInfoFile();
            // Returns null when the file is missing, can't be loaded, or belongs to a different
            // station.
            if (File.Exists(labelFile)) {
                try {
                    props = new PropertyList();
                    props.Load(labelFile);
                    // 数据检查
                    if (props.GetProperty("PrintStation", string.Empty) != this.Id) {
                        throw new Exception("Not a valid label info file.");
                    }
                } catch {
                    props = null;
                }
            }
            return props;
        }

        public bool EnableZplFilePrint {
            get {
                return _enableZplFilePrint;
            }
            set {
                _enableZplFilePrint = value;
            }
        }

        public string ZplFileFolder {
            get {
                return _zplFileFolder;
            }
            set {
                _zplFileFolder = value;
            }
        }

        public string ZplFileNamePattern {
            get {
                return _zplFileNamePattern;
            }
            set {
                _zplFileNamePattern = value;
            }
        }

        public int ZplHDpi {
            get {
                return _zplHDpi;
            }
            set {
                _zplHDpi = value;
            }
        }

        public int ZplVDpi {
            get {
                return _zplVDpi;
            }
            set {
                _zplVDpi = value;
            }
        }


        /// <summary>
        /// ZPL文件灰度阀值，-1表示不进行灰度阀值处理（将灰度图的灰度值与设定阀值比较，大于该阀值的像素打印，小于阀值的不打印）
        /// </summary>
        public int ZplGraylevelThreshold {
            get {
                return _zplGraylevelThreshold;
            }
            set {
                _zplGraylevelThreshold = value;
            }
        }

        public int ZplTint {
            get {
                return _zplTint;
            }
            set {
                _zplTint = value;
            }
        }

        /// <summary>
        /// Holds a System.Drawing RotateFlipType value stored as an int.
        /// </summary>
        public int ZplOrientation {
            get {
                return _zplOrientation;
            }
            set {
                _zplOrientation = value;
            }
        }

        public bool ZPLOriginalDpi {
            get {
                return _zplOriginalDpi;
            }
            set {
                _zplOriginalDpi = value;
            }
        }

        public bool ZplKeepAspect {
            get {
                return _zplKeepAspect;
            }
            set {
                _zplKeepAspect = value;
            }
        }

        public float ZplLabelWidth {
            get {
                return _zplLabelWidth;
            }
            set {
                _zplLabelWidth = value;
            }
        }

        public float ZplLabelHeight {
            get {
                return _zplLabelHeight;
            }
            set {
                _zplLabelHeight = value;
            }
        }

        public int ZplFileWaitMS {
            get {
                return _zplFileWaitMS;
            }
            set {
                _zplFileWaitMS = value;
            }
        }

        public bool ZplKeepOrionFile {
            get {
                return _zplKeepOrionFile;
            }
            set {
                _zplKeepOrionFile = value;
            }
        }

        public string ZplOrionFileFolder {
            get {
                return _zplOrionFileFolder;
            }
            set {
                _zplOrionFileFolder = value;
            }
        }


        public MessageModel.LabelAlignmentEnum ZplLabelAlignment {
            get {
                return _zplLabelAlignment;
            }
            set {
                _zplLabelAlignment = value;
            }
        }

        public bool EnableTcpPrint {
            get {
                return _enableTcpPrint;
            }
            set {
                _enableTcpPrint = value;
            }
        }

        public int TcpPrintPort {
            get {
                return _tcpPrintPort;
            }
            set {
                _tcpPrintPort = value;
            }
        }
        #endregion

        public void Reset() {
            // Clears only the printer, config and print area collections; scalar settings keep
            // their values until LoadData overwrites them.
            _printerList.Clear();
            _printerConfigData.Clear();
            _printheadInfoList.Clear();
        }

        public virtual void Initialize() {
            // Reads the field, not PrettyName, so for a single-printer station this uses the name
            // from the loaded properties.
            _communcationLogFilenameBase = _prettyName;

            _inPrintingDoc = false;        // 初始化时为没有发送过条码
        }

        #region // Load and Save //

        /// <summary>
        /// Order matters: Reset, then id and name, then printer config, then all scalar settings,
        /// then print areas, which need the config, and finally Initialize, which needs the name.
        /// </summary>
        public void LoadData(PropertyList props) {
            this.Reset();

            // 用户可配置参数
            _id = props.Id;
            _prettyName = props.GetProperty("PrettyName", string.Empty);

            // 机头配置信息
            LoadPrinterConfigData(props);

            _overlappingPrint = props.GetBoolProperty("OverlappingPrint", false);
            _graylevelThreshold = props.GetIntProperty("GraylevelThreshold", -1);
            _tint = props.GetIntProperty("Tint", 100);
            _rotation = props.GetIntProperty("Rotation", 0);
            _keepAspect = props.GetBoolProperty("KeepAspect", true);
            _scale = props.GetIntProperty("Scale", 100);
            _scaleW = props.GetIntProperty("ScaleW", 0);
            _keepPrintLabel = props.GetBoolProperty("KeepPrintLabel", false);
            _verticalOffset = props.GetIntProperty("VerticalOffset", 0);
            _clearAutoDataQueue = props.GetBoolProperty("ClearAutoDataQueue", true);
            _enableZplFilePrint = props.GetBoolProperty("EnableZplFilePrint", false);  // default value set to false
            _zplFileFolder = props.GetProperty("ZplFileFolder", string.Empty);
            _zplFileNamePattern = props.GetProperty("ZplFileNamePattern", string.Empty);
            _zplGraylevelThreshold = props.GetIntProperty("ZplGraylevelThreshold", -1);
            _zplTint = props.GetIntProperty("ZplTint", 100);
            _zplHDpi = props.GetIntProperty("ZplHDpi", 300);
            _zplVDpi = props.GetIntProperty("ZplVDpi", 300);
            _zplOrientation = props.GetIntProperty("ZplOrientation", (int)RotateFlipType.RotateNoneFlipNone); // default value 0
            _zplOriginalDpi = props.GetBoolProperty("ZplOriginalDpi", false); // default value false
            _zplKeepAspect = props.GetBoolProperty("ZplKeepAspect", true);  // default value true
            _zplFileWaitMS = props.GetIntProperty("ZplFileWaitMS", 1000);  // default value 1000
            _zplLabelWidth = props.GetFloatProperty("ZplLabelWidth", 6.00F);  // default value 6
            _zplLabelHeight = props.GetFloatProperty("ZplLabelHeight", 4.00F);  // default value 4
            _zplKeepOrionFile = props.GetBoolProperty("ZplKeepOrionFile", false);  // default value false
            _zplOrionFileFolder = props.GetProperty("ZplOrionFileFolder", string.Empty);
            _zplLabelAlignment = MessageModel.LabelAlignmentEnum.Left; // 缺省向左对齐
            string label_alignment = props.GetProperty("ZplLabelAlignment", string.Empty);
            // Enum.TryParse overwrites the out field even when it fails, so the failure branch
            // sets Left again. Any stored name that isn't a valid enum member falls back to Left.
            if (!Enum.TryParse<MessageModel.LabelAlignmentEnum>(label_alignment, out _zplLabelAlignment)) {
                _zplLabelAlignment = MessageModel.LabelAlignmentEnum.Left; // 缺省向左对齐
            }

            _enableTcpPrint = props.GetBoolProperty("EnableTcpPrint", false);  // default value false
            _tcpPrintPort = props.GetIntProperty("TcpPrintPort", AppSettings.DEFAULT_TCPPRINT_PORT);

            _saveForReference = props.GetBoolProperty("SaveForReference", false);  // default value false

            // 机头打印区域定义
            LoadPrintAreaData(props);

            Initialize();
        }

        /// <summary>
        /// 通过打印机基本信息创建打印站
        /// 缺省障碍物设置：打印机型号
        /// 缺省喷头配置：只包含所有喷头
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public static PrintStationModel CreateFromPrinter(PrinterModel printer) {
            PrintStationModel printStation = new PrintStationModel();
            // A station made from a printer saves reference labels by default, unlike a new empty
            // station.
            printStation.SaveImageForReference = true;
            // Runs while the printer list is still empty, so it only sets the field. After
            // AddPrinter, the getter returns the printer's own name.
            printStation.PrettyName = printer.PrettyName;
            // Using the serial number as id is what makes IsPrinter true for this station.
            printStation._id = printer.SerialNo;
            printStation.AddPrinter(printer, printer.Heads);

            return printStation;
        }

        public static PrintStationModel CreateFromPrinters(IList<PrinterModel> printers) {
            PrintStationModel printStation = null;
            // Returns null for an empty printer list.
            if (printers.Count > 0) {
                printStation = new PrintStationModel();
                printStation.SaveImageForReference = true;
                StringBuilder printerNames = new StringBuilder();
                foreach (PrinterModel printer in printers) {
                    if (printerNames.Length > 0) {
                        printerNames.Append(",");
                    }
                    printerNames.Append(printer.SerialNo);
                    printStation.AddPrinter(printer, printer.Heads);
                }
                // Names the station by its serial numbers joined with commas, e.g. "S1,S2". With
                // exactly one printer this goes through the PrettyName setter, which also sets
                // that printer's PrettyName to its serial number.
                printStation.PrettyName = printerNames.ToString();
            }

            return printStation;
        }

        private void AddPrinter(PrinterModel printer, int heads) {
            // A printer already in the station is skipped, so its config and print areas are not
            // duplicated.
            if (!this.Printers.Contains(printer)) {
                this.Printers.Add(printer);

                PrinterConfigData configData = new PrinterConfigData(printer);
                configData.HeadCount = printer.Heads;
                configData.TemplateMessage = string.Empty;
                configData.TemplateMode = TemplateMessageModeEnum.AutoCreate;
                this.PrinterConfigDataDict.Add(printer, configData);

                // Head indexes are 1-based, matching the "PA_serial_index" keys and SetHeadCount.
                for (int i = 0; i < printer.Heads; i++) {
                    PrintheadInfo info = new PrintheadInfo(printer, i + 1);

                    this.PrintheadInfoList.Add(info);
                }
            }
        }

        private void LoadPrinterConfigData(PropertyList props) {
            // Each property is a '|' separated list, matched by position. Entry i of every list
            // belongs to the i-th serial number.
            string serialNos = props.GetProperty("SerialNo", string.Empty);
            string headCounts = props.GetProperty("HeadCount", string.Empty);
            string tplModes = props.GetProperty("TemplateMessageMode", string.Empty);
            string tplMessages = props.GetProperty("UserTemplateMessage", string.Empty);
            string messageDelays = props.GetProperty("MessageDelay", string.Empty);

            string[] serialNoArray = serialNos.Split(DELIMITERCHAR_MULTIPRINTER);
            string[] headCountArray = headCounts.Split(DELIMITERCHAR_MULTIPRINTER);
            string[] tplModeArray = tplModes.Split(DELIMITERCHAR_MULTIPRINTER);
            string[] tplMessageArray = tplMessages.Split(DELIMITERCHAR_MULTIPRINTER);
            string[] messageDelaysArray = messageDelays.Split(DELIMITERCHAR_MULTIPRINTER);

            _printerList.Clear();
            _printerConfigData.Clear();
            for (int i = 0; i < serialNoArray.Length; i++) {
                // Empty entries are skipped; an absent SerialNo property splits into one empty
                // entry, which leaves the station with no printers.
                if (!string.IsNullOrEmpty(serialNoArray[i])) {
                    PrinterModel printer = Host.PrinterManagerInstance.GetItem(serialNoArray[i]);
                    // Serials the printer manager doesn't know are dropped, but their position is
                    // still used up, so later serials stay lined up with their own head counts and
                    // messages.
                    if (printer != null) {
                        int headCount = printer.Heads;     // 缺省头数
                        if (i < headCountArray.Length) {
                            // A failed parse leaves 0, which the range check below turns into the
                            // printer's default. Example: "9" for a printer whose maximum is 4
                            // also falls back to its default heads.
                            int.TryParse(headCountArray[i], out headCount);
                            if (headCount <= 0 || headCount > printer.GetMaxHeadCount()) {
                                headCount = printer.Heads; // 缺省头数
                            }
                        }
                        PrinterConfigData data = new PrinterConfigData(printer);
                        data.HeadCount = headCount;
                        TemplateMessageModeEnum tplMode = TemplateMessageModeEnum.AutoCreate;
                        if (i < tplModeArray.Length) {
                            Enum.TryParse<TemplateMessageModeEnum>(tplModeArray[i], out tplMode);
                        }
                        data.TemplateMode = tplMode;
                        data.TemplateMessage = (i < tplMessageArray.Length) ? tplMessageArray[i] : string.Empty;
                        int messageDelay = 0;
                        // A missing or unparsable delay leaves 0.
                        if (i < messageDelaysArray.Length) {
                            int.TryParse(messageDelaysArray[i], out messageDelay);
                        }
                        data.MessageDelay = messageDelay;
                        _printerList.Add(printer);
                        _printerConfigData.Add(printer, data);
                    }
                }
            }
        }

        private void SavePrinterConfigData(PropertyList props) {
            // With no printers nothing is written, so none of these keys are written by SaveData
            // either.
            if (_printerList.Count > 0) {
                StringBuilder serialNos = new StringBuilder();
                StringBuilder headCounts = new StringBuilder();
                StringBuilder tplModes = new StringBuilder();
                StringBuilder tplMessages = new StringBuilder();
                StringBuilder messageDelays = new StringBuilder();
                // Builds all five lists in the same printer order, so LoadPrinterConfigData can
                // match entries by position.
                foreach (PrinterModel printer in _printerList) {
                    if (serialNos.Length > 0) { serialNos.Append(DELIMITERCHAR_MULTIPRINTER); }
                    serialNos.Append(printer.SerialNo);

                    if (headCounts.Length > 0) { headCounts.Append(DELIMITERCHAR_MULTIPRINTER); }
                    headCounts.Append(_printerConfigData[printer].HeadCount.ToString());

                    if (tplModes.Length > 0) { tplModes.Append(DELIMITERCHAR_MULTIPRINTER); }
                    tplModes.Append(_printerConfigData[printer].TemplateMode.ToString());

                    if (tplMessages.Length > 0) { tplMessages.Append(DELIMITERCHAR_MULTIPRINTER); }
                    tplMessages.Append(_printerConfigData[printer].TemplateMessage);

                    if (messageDelays.Length > 0) { messageDelays.Append(DELIMITERCHAR_MULTIPRINTER); }
                    messageDelays.Append(_printerConfigData[printer].MessageDelay.ToString());
                }
                props.SetProperty("SerialNo", serialNos.ToString());
                props.SetProperty("HeadCount", headCounts.ToString());
                props.SetProperty("TemplateMessageMode", tplModes.ToString());
                props.SetProperty("UserTemplateMessage", tplMessages.ToString());
                props.SetProperty("MessageDelay", messageDelays);
            }
        }

        public void SaveData(PropertyList props) {
            props.Reset();

            props.Id = _id;
            // Uses the property rather than the field, so a single-printer station saves its
            // printer's current name.
            props.SetProperty("PrettyName", PrettyName);

            // 机头配置信息
            SavePrinterConfigData(props);

            props.SetProperty("OverlappingPrint", _overlappingPrint);
            props.SetProperty("Rotation", _rotation);
            props.SetProperty("GraylevelThreshold", _graylevelThreshold);
            props.SetProperty("Tint", _tint);
            props.SetProperty("KeepAspect", _keepAspect);
            props.SetProperty("Scale", _scale);
            props.SetProperty("ScaleW", _scaleW);
            props.SetProperty("KeepPrintLabel", _keepPrintLabel);
            props.SetProperty("VerticalOffset", _verticalOffset);
            props.SetProperty("ClearAutoDataQueue", _clearAutoDataQueue);
            props.SetProperty("EnableZplFilePrint", _enableZplFilePrint);
            props.SetProperty("ZplFileFolder", _zplFileFolder);
            props.SetProperty("ZplFileNamePattern", _zplFileNamePattern);
            props.SetProperty("ZplGraylevelThreshold", _zplGraylevelThreshold);
            props.SetProperty("ZplTint", _zplTint);
            props.SetProperty("ZplHDpi", _zplHDpi);
            props.SetProperty("ZplVDpi", _zplVDpi);
            props.SetProperty("ZplOrientation", _zplOrientation);
            props.SetProperty("ZplOriginalDpi", _zplOriginalDpi);
            props.SetProperty("ZplKeepAspect", _zplKeepAspect);
            props.SetProperty("ZplFileWaitMS", _zplFileWaitMS);
            props.SetProperty("ZplLabelWidth", _zplLabelWidth);
            props.SetProperty("ZplLabelHeight", _zplLabelHeight);
            props.SetProperty("ZplKeepOrionFile", _zplKeepOrionFile);
            props.SetProperty("ZplOrionFileFolder", _zplOrionFileFolder);
            props.SetProperty("ZplLabelAlignment", _zplLabelAlignment.ToString());
            props.SetProperty("EnableTcpPrint", _enableTcpPrint);
            props.SetProperty("TcpPrintPort", _tcpPrintPort);
            props.SetProperty("SaveForReference", _saveForReference);

            // 机头打印区域
            SavePrintAreaData(props);
        }

        #endregion

        #region Dispose
        public void Dispose() {
            Dispose(true);
            // Dispose(bool) below releases everything this class holds, so a finalizer has no work
            // left.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // Closes the log whether or not disposing is true; CloseLogFile nulls the field, so
            // calling Dispose twice is harmless.
            CloseLogFile();
        }
        #endregion

        private void CheckAndInitializeLogFile(string filenameBase) {
            // Opens the log lazily and only once: nothing happens while a log is already open or
            // when the name base is empty.
            if (_communicationLog == null && !string.IsNullOrEmpty(filenameBase)) {
                // The "{0}" placeholder is left in the name for PrinterCommunicationLog to fill.
                string filename = Host.LogFolder + _communcationLogFilenameBase + "_{0}.log";
                _communicationLog = new PrinterCommunicationLog(filename, 100);
            }
        }

        private void CloseLogFile() {
            if (_communicationLog != null) {
                _communicationLog.Close();
                _communicationLog = null;
            }
        }

        private void NotifyCommLogGenerated(LogTypeEnum logType, string log, bool pcToDevice, System.Drawing.Color color) {
            // Raises CommLogGenerated only when there are subscribers, avoiding a null delegate
            // call.
            if (this.CommLogGenerated != null) {
                LogGeneratedEventArgs args = new LogGeneratedEventArgs(logType, log, pcToDevice, color);
                this.CommLogGenerated(this, args);
            }
        }
    }
}
