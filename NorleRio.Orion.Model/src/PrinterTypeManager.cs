/*
 * Keeps the shared list of printer types, loaded from an XML settings file, and answers
 * serial-number questions against it. One lazily created instance holds both the list and the
 * folder set by Initialize. Load reads a given file, or falls back to that folder's
 * PrinterTypes.Setting, and rebuilds the list through UpdateItem. Static helpers check serial
 * numbers against every type and build virtual-printer serial numbers from a printhead type's
 * sample format. Printhead lookups take a printer type's compatible ids, resolve them through the
 * PrintheadTypeManager singleton, and match first by serial number and jets, then by jets alone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Singleton of physical printer type
    /// </summary>
    public class PrinterTypeManager
    {
        #region Constants

        /// <summary>
        /// File name appended to the folder given to Initialize when Load gets no usable path.
        /// </summary>
        public const string SETTING_FILE = "PrinterTypes.Setting";

        #endregion

        #region Instance management

        private static PrinterTypeManager _thisInstance = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call,
        /// so all callers share one list.
        /// </summary>
        public static PrinterTypeManager GetInstance()
        {
            if (_thisInstance == null) _thisInstance = new PrinterTypeManager();
            return _thisInstance;
        }

        #endregion        

        #region Fields

        private string _printerTypeFolder;
        private List<PrinterTypeModel> _list;

        #endregion

        #region Constructors

        private PrinterTypeManager()
        {
            _list = new List<PrinterTypeModel>();
        }

        #endregion

        #region Static methods        

        /// <summary>
        /// Check if the specific serial number is valid
        /// </summary>
        /// <param name="serialNo">Serial number to verify</param>
        /// <returns>True is valid</returns>
        public static bool IsValidSerialNo(string serialNo)
        {
            // A null or empty serial number is rejected before the list is read. Otherwise the
            // result is true as soon as any loaded type accepts it, and false when the list is
            // empty.
            if (!string.IsNullOrEmpty(serialNo))
            {
                foreach (PrinterTypeModel printerType in PrinterTypeManager.GetInstance().PrinterTypes)
                {
                    if (printerType.IsValidSerialNo(serialNo)) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Create an unique serial number for virtual printer
        /// </summary>
        /// <param name="printerListToCheck">Printer list to check</param>
        /// <returns>Unique serial number</returns>
        public static string CreateVirtualPrinterSerialNo(PrinterTypeModel printerType, PrintheadTypeModel printheadType, List<PrinterModel> printerListToCheck)
        {
            // Stays empty when either type is null, so callers get an empty string rather than an
            // exception.
            string serialNo = string.Empty;
            if (printerType != null && printheadType != null)
            {
                // The search starts at sequence 1 of January 2002 and walks forward until no
                // printer in the list has the same serial number, compared without regard to case.
                int sequenceNo = 1;
                int year = 2002;
                int month = 1;

                while (true)
                {
                    serialNo = CreateTrialPrinterSerialNo(printerType, printheadType, year, month, sequenceNo);
                    bool duplicated = false;

                    //serial number is duplicated with each other
                    if (printerListToCheck != null)
                    {
                        foreach (PrinterModel printer in printerListToCheck)
                        {
                            if (serialNo.Equals(printer.SerialNo, StringComparison.OrdinalIgnoreCase))
                            {
                                duplicated = true;
                                break;
                            }
                        }
                    }

                    if (!duplicated) { break; }

                    // Sequence numbers run 1 to 999 and then roll over into the next month, and
                    // month 12 rolls into the next year. For example, year 2002, month 12,
                    // sequence 999 is followed by year 2003, month 1, sequence 1.
                    sequenceNo++;
                    if (sequenceNo > 999)
                    {
                        sequenceNo = 1;
                        month++;
                        if (month > 12)
                        {
                            year++;
                            month = 1;
                        }
                    }
                }
            }
            return serialNo;
        }

        /// <summary>
        /// Check if the specific printer is real virtual printer
        /// </summary>
        public static bool IsRealVirtualPrinter(PrinterModel printer)
        {
            // Reads the two characters of the serial number found at the offset where "%y" appears
            // in the first printhead's sample format, and compares them as a number with 11. A
            // format with no "%y", or characters that do not parse, gives false.
            PrintheadTypeModel printheadType = printer.Printheads[0].GetPrintheadType();

            int pos = printheadType.SNSampleFormat.IndexOf("%y");
            if (pos >= 0)
            {
                string year = printer.SerialNo.Substring(pos, 2);
                int yearValue = 0;
                if (GeneralUtility.TryParseStringToInt32(year, out yearValue))
                {
                    return yearValue <= 11;
                }
            }
            return false;
        }

        public static string CreateTrialPrinterSerialNo(PrinterTypeModel printerType, PrintheadTypeModel printheadType, int year, int month, int sequenceNo)
        {
            // Fills the printhead's sample format. "%y" becomes the last two digits of the
            // four-digit year, "%m" a two-digit month, and "%n" a three-digit sequence. For
            // example, "AB%y%m%n" with 2002, 1, 1 gives "AB0201001".
            StringBuilder serialNo = new StringBuilder(printheadType.SNSampleFormat);
            serialNo.Replace("%y", year.ToString("0000").Substring(2, 2));
            serialNo.Replace("%m", month.ToString("00"));
            serialNo.Replace("%n", sequenceNo.ToString("000"));
            return serialNo.ToString();
        }
        #endregion       
        
        #region Public methods

        public PrinterTypeModel GetPrinterTypeFromSerialNo(string serialNo)
        {
            if (string.IsNullOrEmpty(serialNo)) return null;

            // The input is trimmed and upper-cased before matching, unlike the static
            // IsValidSerialNo, which passes it through unchanged.
            serialNo = serialNo.Trim().ToUpperInvariant();
            string printerTypeId = string.Empty;
            // The first type in list order that accepts the serial number wins. The winning type
            // is then fetched again by its Id through GetItem.
            foreach (PrinterTypeModel printerType in PrinterTypes)
            {
                if (printerType.IsValidSerialNo(serialNo))
                {
                    printerTypeId = printerType.Id;
                    break;
                }
            }
            return GetItem(printerTypeId);
        }

        public int GetMaxSNLength()
        {
            // Starts at 0, so an empty list, or types with no lengths, give 0.
            int maxLength = 0;
            foreach (PrinterTypeModel printerType in PrinterTypes)
            {
                foreach (int length in printerType.SNLength)
                {
                    if (maxLength < length) maxLength = length;
                }
            }
            return maxLength;
        }

        public int GetMinSNLength()
        {
            // Starts at ushort.MaxValue (65535), which is what comes back when no type lists any
            // length.
            int minLength = ushort.MaxValue;
            foreach (PrinterTypeModel printerType in PrinterTypes)
            {
                foreach (int length in printerType.SNLength)
                {
                    if (minLength > length) minLength = length;
                }
            }
            return minLength;
        }

        /// <summary>
        /// Get the first print head type matching the serial number and jets.
        /// </summary>
        public PrintheadTypeModel GetPrintheadTypeFromSerialNo(PrinterTypeModel printerType, string serialNo, int jets)
        {
            IList<PrintheadTypeModel> printheadTypeList = GetPrintheadTypeListFromSerialNo(printerType, serialNo, jets);
            // Returns null only when the list is empty, which happens only when printerType is
            // null, because the list method throws when it finds no match.
            return printheadTypeList.Count > 0 ? printheadTypeList[0] : null;
        }

        /// <summary>
        /// Get the list of print head types compatible with the printer type that match the serial number and jets.
        /// </summary>
        public IList<PrintheadTypeModel> GetPrintheadTypeListFromSerialNo(PrinterTypeModel printerType, string serialNo, int jets)
        {
            // With a null printerType, the empty list is returned without any search or exception.
            List<PrintheadTypeModel> printheadTypeList = new List<PrintheadTypeModel>();
            PrintheadTypeModel printheadType = null;
            if (printerType != null)
            {
                PrintheadTypeManager printheadMgr = PrintheadTypeManager.GetInstance();
                string[] compatiblePrintheadTypes = printerType.CompatiblePrintheadTypes;
                for (int i = 0; i < compatiblePrintheadTypes.Length; i++)
                {
                    printheadType = printheadMgr.GetItem(compatiblePrintheadTypes[i]);
                    if (printheadType != null)
                    {
                        // A jets value of 0 matches any head. A request for 384 jets also accepts
                        // a head type with 382 jets. Every compatible type that passes both checks
                        // is collected, in the printer type's order.
                        if (printheadType.IsValidSerialNo(serialNo) &&
                            (jets == 0 || jets == printheadType.Jets || (jets == 384 && printheadType.Jets == 382)))
                        {
                            printheadTypeList.Add(printheadType);
                        }
                    }
                }

                // Fallback when the serial number matched nothing: the serial number is ignored
                // and only the first compatible type that fits the jets rule is taken.
                if (printheadTypeList.Count == 0)
                {
                    for (int i = 0; i < compatiblePrintheadTypes.Length; i++)
                    {
                        printheadType = printheadMgr.GetItem(compatiblePrintheadTypes[i]);
                        if (printheadType != null)
                        {
                            if (jets == 0 || jets == printheadType.Jets || (jets == 384 && printheadType.Jets == 382))
                            {
                                printheadTypeList.Add(printheadType);
                                break;
                            }
                        }
                    }
                }

                // Reaching this point with nothing found means no compatible type fits the jets
                // value, so a localized error naming the serial number and jets is thrown.
                if (printheadTypeList.Count == 0)
                {
                    throw new Exception(ThisUtils.GetResourceString("MODEL_ERROR_INVALIDPRINTHEADTYPE", new object[] { serialNo, jets }));
                }
            }

            return printheadTypeList;
        }

        public PrintheadTypeModel GetPrintheadTypeFromSerialNo(string serialNo, int jets)
        {
            // Resolves the printer type from the serial number first. When none matches, the null
            // printer type makes the overload return null instead of throwing.
            PrinterTypeModel printerType = GetPrinterTypeFromSerialNo(serialNo);
            return GetPrintheadTypeFromSerialNo(printerType, serialNo, jets);
        }
        #endregion

        #region Public properties

        public string PrinterTypeFolder
        {
            get { return _printerTypeFolder; }
        }

        public List<PrinterTypeModel> PrinterTypes
        {
            get
            {
                return _list;
            }
        }

        #endregion

        #region Print software

        public IList<string> GetPrintSoftwareIdList(IList<bool> inkSystemUpdateList, IList<string> utilityUpdateList)
        {
            string printSoftwareId;
            List<string> printSoftwareIdList = new List<string>();
            // The ink-system list is cleared before filling but the utility list is not, so
            // entries in utilityUpdateList are appended after whatever it already holds.
            if (inkSystemUpdateList != null) inkSystemUpdateList.Clear();
            PrintheadTypeManager printheadMgr = PrintheadTypeManager.GetInstance();
            foreach (PrinterTypeModel printerType in _list)
            {
                // Disabled types add nothing, and a print software id already in the result,
                // compared without regard to case, is skipped. Each id therefore appears once,
                // taken from the first enabled type that uses it.
                if (!printerType.Enabled) continue;

                printSoftwareId = printerType.PrintSoftwareId;
                for (int i = 0; i < printSoftwareIdList.Count; i++)
                {
                    if (printSoftwareId.Equals(printSoftwareIdList[i], StringComparison.OrdinalIgnoreCase))
                    {
                        printSoftwareId = string.Empty;
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(printSoftwareId))
                {
                    printSoftwareIdList.Add(printSoftwareId);
                    // The optional lists get one entry per id added, in the same order, so their
                    // entries follow the returned list index by index.
                    if (inkSystemUpdateList != null)
                    {
                        inkSystemUpdateList.Add(printerType.SupportInkSystemConfigUpdate);
                    }
                    if (utilityUpdateList != null)
                    {
                        utilityUpdateList.Add(printerType.UtilityUpdateList);
                    }
                }
            }

            return printSoftwareIdList;
        }

        #endregion

        #region List management

        public PrinterTypeModel GetItem(string id)
        {
            int pos = GetItemIndex(id);
            if (pos >= 0) return _list[pos];

            return null;
        }

        public int GetItemIndex(string id)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                // Ids are compared ordinally without regard to case, so "abc" and "ABC" name the
                // same type.
                if (_list[i].Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        public int AddItem(PrinterTypeModel item)
        {
            // Adds only when no type with the same id exists, returning its new index, and returns
            // -1 for a duplicate id.
            int pos = GetItemIndex(item.Id);
            if (pos < 0)
            {
                _list.Add(item);
                return _list.IndexOf(item);
            }

            return -1;
        }

        public int UpdateItem(PrinterTypeModel item)
        {
            int pos = GetItemIndex(item.Id);
            if (pos >= 0)
            {
                // Inserting at the found index and then removing the old entry, now shifted to pos
                // + 1, replaces the type in place and keeps its position in the list.
                _list.Insert(pos, item);
                _list.RemoveAt(pos + 1);
            }
            else
            {
                _list.Add(item);
            }

            return _list.IndexOf(item);
        }

        public bool RemoveItem(PrinterTypeModel item)
        {
            return _list.Remove(item);
        }

        public bool RemoveItem(string id)
        {
            // Looks up by id without regard to case, then removes that stored instance. An unknown
            // id returns false.
            PrinterTypeModel item = GetItem(id);
            if (item != null)
            {
                return RemoveItem(item);
            }

            return false;
        }

        public void Clear()
        {
            _list.Clear();
        }

        public void Initialize(string printerTypeFolder)
        {
            // The folder is normalized here and later joined directly to SETTING_FILE in Load.
            // Before this is called the folder is null, so the fallback path is just the bare file
            // name.
            _printerTypeFolder = FileIOUtility.NormalizeFolderName(printerTypeFolder);
        }

        #endregion

        #region Data access

        public void Load(string file)
        {
            string filename = file;
            // An empty path or a file that does not exist both fall back to the settings file in
            // the initialized folder.
            if (string.IsNullOrEmpty(file) || !System.IO.File.Exists(file))
            {
                filename = _printerTypeFolder + SETTING_FILE;
            }

            LoadData(filename);
        }

        private void LoadData(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");

            // The list is cleared before the existence check, so a missing file leaves no printer
            // types loaded.
            Clear();
            if (System.IO.File.Exists(filename))
            {
                XmlSetting setting = new XmlSetting();
                setting.Load(filename, true);
                PrinterTypeModel printer;
                // One PrinterTypeModel is built per settings section. Adding through UpdateItem
                // means a later section with an id already seen replaces the earlier one at its
                // position.
                foreach (Utility.PropertyList section in setting.Sections)
                {
                    printer = new PrinterTypeModel(section);
                    UpdateItem(printer);
                }
            }
        }

        public void SaveData(string filename)
        {
            // Writes one section per type from its Properties, in list order, under the setting id
            // "PrinterTypes", which is the form LoadData reads back.
            XmlSetting setting = new XmlSetting();
            foreach (PrinterTypeModel printer in _list)
            {
                setting.AddItem(printer.Properties);
            }

            setting.Id = "PrinterTypes";
            setting.Save(filename);
        }

        public void VerifyData()
        {

        }

        #endregion
    }
}
