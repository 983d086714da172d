/*
 * Wraps a PropertyList describing one printer type and exposes typed views of its keys, each read
 * with a default when the key is missing. LoadData resets the stored properties, fills them from
 * the given list, and then derives the fields that are parsed once: category, serial-number
 * prefixes, allowed lengths and a regex built from SNFormat. IsValidSerialNo relies on those
 * fields, so LoadData must run before it. Most other members re-read and re-split their property
 * on every access. The jet-count compatibility map is the exception: it is built on first use and
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;


namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// printer type, including the settings and relevant operations.
    /// </summary>
    public class PrinterTypeModel
    {
        //private data-----------------------------------------------
        //general set
        public const string SETTING_HEADSPACING = "HEADSPACING";
        /// <summary>
        /// These names are upper-case, and SupportedSettings and SupportedControllerSettings
        /// upper-case every entry, so the lists can be compared against these constants directly.
        /// </summary>
        public const string SETTING_PASSIVEINK = "PASSIVEINK";
        public const string SETTING_REPEATTRIGGER = "REPEATTRIGGER";
        public const string SETTING_PEAKENCODERSPEED = "PEAKENCODERSPEED";
        public const string SETTING_STATICIP = "STATICIP";
        public const string SETTING_SQUIDCHECK = "SQUIDCHECK";
        public const string SETTING_CPMAX = "CPMAX"; // HF printer only
        public const string SETTING_HEADENABLE = "HEADENABLE";

        //2012/08/03, controllerSet when Controller only
        public const string SETTING_DOTSIZE = "DOTSIZE";
        public const string SETTING_CHARWIDTH = "CHARWIDTH";

        /// <summary>
        /// Holds every raw key/value of the printer type; most getters read through it on each
        /// access.
        /// </summary>
        private PropertyList _properties;
        // private flags
        private PrinterCategoryEnum _printerCategory;
        private string[] _snStartWith;
        private int[] _snLength;
        private Regex _snFormat;
        /// <summary>
        /// Cache for the parsed CompatibleJetCount setting, null until
        /// GetCompatibleJetCountMappings first runs.
        /// </summary>
        private Dictionary<int, List<int>> _compatibleJetCountMappings;

        //建構子
        public PrinterTypeModel()
        {
            _properties = new PropertyList();
        }

        public PrinterTypeModel(PropertyList properties)
            : this()
        {
            LoadData(properties);
        }

        //public properties------------------
        public string Id
        {
            get { return _properties.Id; }
        }

        public string[] CompatiblePrinterTypes
        {
            get
            {
                // The value is split on ';', and entries are trimmed, upper-cased and dropped when
                // blank; e.g. " ab; cd ;" gives ["AB", "CD"].
                string propertyValue = _properties.GetProperty("CompatiblePrinter", string.Empty);
                string[] strArray = propertyValue.Split(new char[] { ';', }, StringSplitOptions.RemoveEmptyEntries);
                List<string> printerList = new List<string>();
                foreach (string item in strArray)
                {
                    if (item.Trim().Length > 0)
                        printerList.Add(item.Trim().ToUpper());
                }
                return printerList.ToArray();
            }
        }
        /// <summary>
        /// Matches its own Id ignoring case, or any listed compatible type; the argument is
        /// upper-cased to match the upper-cased list. Null or empty returns false.
        /// </summary>
        public bool IsCompatibleWithPrinterType(string printerTypeId)
        {
            if (!string.IsNullOrEmpty(printerTypeId))
            {
                if (Id.Equals(printerTypeId, StringComparison.InvariantCultureIgnoreCase) ||
                    Array.IndexOf(CompatiblePrinterTypes, printerTypeId.ToUpper()) >= 0)
                    return true;
            }
            return false;
        }

        public string[] CompatiblePrintheadTypes
        {
            get
            {
                string pname = _properties.GetProperty("HeadType", string.Empty);
                // Same ';' split as CompatiblePrinterTypes, but entries are only trimmed, not
                // upper-cased. A whitespace-only entry such as "a; ;b" survives as an empty
                // string.
                string[] result = pname.Split(new char[] { ';', }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = result[i].Trim();
                }

                return result;
            }
        }

        public string ImageFile
        {
            get { return this._properties.GetProperty("Image", string.Empty); }
        }

        public int MaxHeadCount
        {
            get
            {
                // Defaults to 1 head when the key is missing.
                return _properties.GetIntProperty("MaxHeadCount", 1);
            }
        }

        public string SNFormat
        {
            get { return _properties.GetProperty("SNFormat", string.Empty); }
        }

        public bool Enabled
        {
            get { return _properties.GetBoolProperty("Enabled", true); }
        }

        public string[] SNStartWith
        {
            get { return _snStartWith; }
        }

        public int[] SNLength
        {
            get { return _snLength; }
        }

        public string GeneralPrinterId
        {
            // A format string; the default "{0}_{1}" uses only Id and jet count.
            get { return _properties.GetProperty("GeneralPrinterId", "{0}_{1}"); }
        }

        public string GetGenericPrinterId(int jets, int heads)
        {
            // Id, jets and heads fill {0}, {1} and {2}; with the default format, Id "X1" and 4
            // jets give "X1_4" and heads are ignored.
            return string.Format(GeneralPrinterId, Id, jets, heads).ToUpperInvariant();
        }

        public IDictionary<string, string> GenericPrinterNameList
        {
            get
            {
                Dictionary<string, string> generalPrinterNameList = new Dictionary<string, string>();
                // Entries are ';'-separated, either "jets:name" or a bare "name". Bare names and
                // blank jet counts go under "*", a later entry overwrites an earlier one with the
                // same key, and entries with more than one ':' are skipped. E.g. "8:Eight{0};
                // Generic" gives {"8": "Eight{0}", "*": "Generic"}.
                string generalPrinterName = _properties.GetProperty("GeneralPrinterName", string.Empty);
                if (!string.IsNullOrWhiteSpace(generalPrinterName))
                {
                    string[] passwords = generalPrinterName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string onePassword in passwords)
                    {
                        string[] parts = onePassword.Split(new char[] { ':' });
                        string jetCount = string.Empty;
                        string printerName = string.Empty;

                        if (parts.Length == 2)
                        {
                            jetCount = parts[0].Trim();
                            printerName = parts[1].Trim();
                        }
                        else if (parts.Length == 1)
                        {
                            printerName = parts[0].Trim();
                        }

                        if (string.IsNullOrWhiteSpace(jetCount))
                            jetCount = "*";

                        if (!string.IsNullOrWhiteSpace(printerName))
                        {
                            // check duplicate
                            if (generalPrinterNameList.ContainsKey(jetCount))
                                generalPrinterNameList[jetCount] = printerName;
                            else
                                generalPrinterNameList.Add(jetCount, printerName);
                        }
                    }
                }
                // Guarantees a "*" fallback that defaults to the type Id when no bare name was
                // configured.
                if (!generalPrinterNameList.ContainsKey("*"))
                    generalPrinterNameList.Add("*", Id);
                return generalPrinterNameList;
            }
        }

        /// <summary>
        /// An exact jet-count key wins, otherwise "*". The chosen name is a format string with jets
        /// as {0}, so jets 12 with {"*": "Gen {0}"} gives "Gen 12".
        /// </summary>
        public string GetGenericPrinterName(int jets)
        {
            string printerName = this.Id;
            IDictionary<string, string> generalPrinterNameList = this.GenericPrinterNameList;
            if (generalPrinterNameList.Count > 0)
            {
                string key = jets.ToString();
                if (generalPrinterNameList.ContainsKey(key))
                    printerName = generalPrinterNameList[key];
                else if (generalPrinterNameList.ContainsKey("*"))
                    printerName = generalPrinterNameList["*"];
            }
            return string.Format(printerName, jets);
        }

        /// <summary>
        /// Parses "CompatibleJetCount" as ';'-separated "standard:compatible" pairs. Pairs whose
        /// first two numbers are not both positive are skipped, and repeats are stored once; e.g.
        /// "8:6;8:4;8:6" gives {8: [6, 4]}.
        /// </summary>
        private Dictionary<int, List<int>> GetCompatibleJetCountMappings()
        {
            if (this._compatibleJetCountMappings == null)
            {
                this._compatibleJetCountMappings = new Dictionary<int, List<int>>();
                string compatibleJetCount = this._properties.GetProperty("CompatibleJetCount");
                if (!string.IsNullOrWhiteSpace(compatibleJetCount))
                {
                    string[] jetCounts = compatibleJetCount.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string oneJetCountMapping in jetCounts)
                    {
                        int[] oneMapping = GeneralUtility.DelimitedStringToIntArray(oneJetCountMapping, ":", -1);
                        if (oneMapping.Length >= 2 && oneMapping[0] > 0 && oneMapping[1] > 0)
                        {
                            if (!this._compatibleJetCountMappings.ContainsKey(oneMapping[0]))
                            {
                                this._compatibleJetCountMappings.Add(oneMapping[0], new List<int>());
                            }
                            List<int> compatibles = this._compatibleJetCountMappings[oneMapping[0]];
                            if (!compatibles.Contains(oneMapping[1]))
                                compatibles.Add(oneMapping[1]);
                        }
                    }
                }
            }
            return _compatibleJetCountMappings;
        }

        /// <summary>
        /// The check is one-way: 8:6 makes 6 compatible with standard 8, not 8 with standard 6.
        /// </summary>
        public bool IsJetCountCompatible(int standardJetCount, int jetCountToCheck)
        {
            IDictionary<int, List<int>> compatibleJetCountMap = this.GetCompatibleJetCountMappings();
            if (compatibleJetCountMap.ContainsKey(standardJetCount) && compatibleJetCountMap[standardJetCount].Contains(jetCountToCheck))
                return true;
            return false;
        }

        public bool NoUI
        {
            get
            {
                return _properties.GetBoolProperty("NoUI", false);
            }
        }

        public bool NativeDynamicFontOnly
        {
            get
            {
                return _properties.GetBoolProperty("NativeDynaFont", false);
            }
        }

        public bool FixedWidthDynamicFontOnly
        {
            get
            {
                return _properties.GetBoolProperty("FixedWidthDynaFont", false);
            }
        }

        public string InkLevelId
        {
            get { return _properties.GetProperty("InkLevel", string.Empty); }
        }

        public bool ExtendedStaticBmp
        {
            get { return _properties.GetBoolProperty("ExtendedStaticBmp", false); }
        }

        public bool IgnoreSubstrate
        {
            get { return _properties.GetBoolProperty("IgnoreSubstrate", false); }
        }

        public int MinPrintDelay
        {
            get { return _properties.GetIntProperty("MinPrintDelay", 1); }
        }

        public int MinBCHeight
        {
            get { return _properties.GetIntProperty("MinBCHeight", 16); }
        }

        /// <summary>
        /// Always false, whatever the properties hold.
        /// </summary>
        public bool IsSpecialPrinterType
        {
            // for 100dpi printer, if fire narrow nozzles (1 row), its speel is in up-to-down mode
            // this may effect other printer type, use it carefully
            get { return false; }
        }

        public bool PowerCycleRequiredOnUpdate
        {
            get { return _properties.GetBoolProperty("PowerCycleRequiredOnUpdate", false); }
        }

        public bool MoreSpaceForDynamicElement
        {
            get { return _properties.GetBoolProperty("MoreSpaceForDynamicElement", true); }
        }

        /// <summary>
        /// With no prefixes configured, any serial matches; otherwise any entry must match as a
        /// case-insensitive prefix.
        /// </summary>
        private bool MatchSNStartWith(string serialNo)
        {
            if (this._snStartWith == null || this._snStartWith.Length == 0)
                return true;
            foreach (string beginWith in this._snStartWith)
            {
                if (serialNo.StartsWith(beginWith, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in order: non-empty, exact length found in SNLength, prefix, then the regex
        /// on the trimmed upper-cased value. Length is measured before trimming, and an empty
        /// SNLength list rejects every serial; e.g. SNLength "10;12" accepts only lengths 10 or 12.
        /// </summary>
        public bool IsValidSerialNo(string serialNo)
        {
            if (!string.IsNullOrEmpty(serialNo) &&
                Array.IndexOf(_snLength, serialNo.Length) >= 0 &&
                MatchSNStartWith(serialNo))
            {
                string normalizedSerialNo = serialNo.Trim().ToUpperInvariant();
                if (this._snFormat.IsMatch(normalizedSerialNo))
                    return true;
            }
            return false;
        }

        public string FolderName
        {
            get { return _properties.GetProperty("FolderName"); }
        }

        /// <summary>
        /// Set "0" and not defined will be take as empty string
        /// </summary>
        public string SWFamily
        {
            get
            {
                // Positive values are shown as two digits, e.g. 5 gives "05" and 12 gives "12";
                // zero, negative or missing gives an empty string.
                int software_family = _properties.GetIntProperty("SWFamily", 0);
                return software_family > 0 ? software_family.ToString("00") : string.Empty;
            }
        }

        public int MaxColumn
        {
            get { return _properties.GetIntProperty("MaxColumn", 0); }
        }

        public bool TrimBCQuietZone
        {
            get { return _properties.GetBoolProperty("TrimBCQuietZone", false); }
        }

        public PrinterCategoryEnum PrinterCategory
        {
            get { return _printerCategory; }
        }

        public bool IsInkJetPrinter()
        {
            return this.PrinterCategory == PrinterCategoryEnum.InkJet;
        }

        /// <summary>
        /// CIJ printers count as DOD here as well.
        /// </summary>
        public bool IsDODPrinter()
        {
            return this.PrinterCategory == PrinterCategoryEnum.DOD || this.PrinterCategory == PrinterCategoryEnum.CIJ;
        }

        public bool IsCIJPrinter()
        {
            return this.PrinterCategory == PrinterCategoryEnum.CIJ;
        }

        /// <summary>
        /// False only for the DOD category, so CIJ and all other categories report barcode support.
        /// </summary>
        public bool SupportBarcode()
        {
            return this.PrinterCategory != PrinterCategoryEnum.DOD;
        }

        public bool IsXmlConfiguration
        {
            get { return _properties.GetBoolProperty("XmlConfiguration", true); }
        }

        public bool AllowPrintheadsOnPerpendicularSurfaces
        {
            get
            {
                return _properties.GetBoolProperty("AllowOnPerpendicularSurfaces", true);
            }
        }

        public string ProductId
        {
            // Falls back to the type Id when the key is missing.
            get { return _properties.GetProperty("ProductId", Id); }
        }

        public string ProductLogo
        {
            get { return _properties.GetProperty("ProductLogo", string.Empty); }
        }

        public string PreviewImageName
        {
            get { return _properties.GetProperty("PreviewImage", string.Empty); }
        }

        public string PrintSoftwareId
        {
            // Falls back to the type Id when the key is missing.
            get { return _properties.GetProperty("SoftwareId", Id); }
        }

        public bool SupportFirmwareUpdate
        {
            get { return _properties.GetBoolProperty("FirmwareUpdate", true); }
        }

        public bool SupportPrintheadSoftwareUpdate
        {
            get { return _properties.GetBoolProperty("PrintheadSoftwareUpdate", false); }
        }

        public bool SupportInkSystemConfigUpdate
        {
            get { return _properties.GetBoolProperty("InkSystemConfigUpdate", false); }
        }

        public string UtilityUpdateList
        {
            get { return _properties.GetProperty("UtilityUpdateList", string.Empty); }
        }

        public bool ShowPrintConfiguration
        {
            get { return _properties.GetBoolProperty("ShowPrintConfiguration", true); }
        }

        public enum ReloadConfigFromMessageEnum
        {
            No,
            Always,
            UserSelectYes,
            UserSelectNo
        }

        public ReloadConfigFromMessageEnum ReloadConfigFromMessage
        {
            get
            {
                ReloadConfigFromMessageEnum result = ReloadConfigFromMessageEnum.No;
                string settingStr = _properties.GetProperty("ReloadConfigFromMessage", ReloadConfigFromMessageEnum.No.ToString());
                // Enum.TryParse without ignoreCase is case-sensitive, so "always" falls back to
                // No; numeric text such as "1" parses to the matching value.
                if (!Enum.TryParse<ReloadConfigFromMessageEnum>(settingStr, out result))
                {
                    result = ReloadConfigFromMessageEnum.No;
                }
                return result;
            }
        }

        public IList<string> SupportedSettings
        {
            get
            {
                // Upper-cased here, then ParseSettings splits on ';', trims and drops empty
                // entries.
                string settings = _properties.GetProperty("Settings", string.Empty).ToUpperInvariant();
                return ParseSettings(settings);
            }
        }

        /// <summary>
        /// list of the settings to change by controller at beginning.
        /// Example:SAVEMASK
        /// </summary>
        public IList<string> SupportedControllerSettings
        {
            get
            {
                string controllerSettings = _properties.GetProperty("ControllerSettings", string.Empty).ToUpperInvariant();
                return ParseSettings(controllerSettings);
            }
        }

        /// <summary>
        /// Duplicates are kept. Null or empty input gives an empty list; e.g. " headspacing ;
        /// ;CPMAX" gives ["HEADSPACING", "CPMAX"].
        /// </summary>
        public static IList<string> ParseSettings(string settings)
        {
            List<string> result = new List<string>();
            if (!string.IsNullOrEmpty(settings))
            {
                foreach (string item in settings.Split(';'))
                {
                    string trimItem = item.Trim().ToUpperInvariant();
                    if (!string.IsNullOrEmpty(trimItem))
                    {
                        result.Add(trimItem);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 2018/06/05, remove grand parent directory from a full path filename
        /// </summary>
        /// <param name="pathFilename">Full path filename</param>
        /// <returns>post removing the second level directory from the front</returns>
        public static string RemoveGrandparentDirectoryFromPathFilename(string pathFilename)
        {
            // Uses '/' if the path contains one, otherwise '\\'. Only the last folder and the file
            // name are kept; e.g. "a\\b\\c\\f.cfg" gives "c\\f.cfg".
            char slash = '/';
            if (pathFilename.IndexOf(slash) < 0)
                slash = '\\';

            StringBuilder sb = new StringBuilder(pathFilename);
            int firstPosition = 0;
            int lastSlashPosition = sb.ToString().LastIndexOf(slash);
            // firstPosition becomes the separator before the last one; with a single separator, as
            // in "b\\f", it is -1 and nothing is removed.
            if (lastSlashPosition > 0)
                firstPosition = sb.ToString().LastIndexOf(slash, lastSlashPosition - 1);

            // Position 0 is excluded, so "\\b\\f" is not cut here; the loop below then strips the
            // leading separator, giving "b\\f".
            if (firstPosition > 0)
                sb.Remove(0, firstPosition + 1);

            while (sb.Length > 0 && sb[0] == slash)
                sb.Remove(0, 1);

            return sb.ToString();
        }


        /// <summary>
        /// get the relative path name of config file
        /// </summary>
        /// <returns>file path name</returns>
        public string GetConfigurationFile(bool localRelatedPath)    // v2.85.0.21
        {
            // The default joins Host's config folder and file constants. With localRelatedPath,
            // '/' becomes '\\' and only the last folder and the file name are kept.
            string configFile = _properties.GetProperty("ConfigFile", Host.ORION_PRINTER_FTP_CONFIG_FOLDER + Host.ORION_PRINTER_FTP_CONFIG_FILE);
            if (!String.IsNullOrEmpty(configFile))
            {
                if (localRelatedPath)
                {
                    configFile = configFile.Replace('/', '\\');
                    configFile = RemoveGrandparentDirectoryFromPathFilename(configFile);
                }
            }
            return configFile;
        }

        //propertyList-----
        public PropertyList Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// 2009/03/06, using ToString for GUI ComboBox Binding
        /// </summary>
        /// <returns>the printer type id</returns>
        public override string ToString()
        {
            return Id;
        }

        //public 流程-----
        /// <summary>
        /// 清空此printTypeModel的資料
        /// </summary>
        public void Reset()
        {
            // Only the category and the property list are cleared; the serial-number fields are
            // rebuilt by LoadData afterward.
            _printerCategory = PrinterCategoryEnum.Unknown;
            _properties.Reset();
        }

        /// <summary>
        /// 用來設定printModel的屬性
        /// </summary>
        /// <param name="properties">key跟value所構成的屬性，可用來更改printModel的屬性</param>
        public void LoadData(PropertyList properties)
        {
            //先把舊的資料清掉
            Reset();
            //再把新的属性塞進去
            _properties.Copy(properties);

            string _category = _properties.GetProperty("Category");

            if (!string.IsNullOrEmpty(_category))
            {
                // Enum.Parse is case-sensitive and throws for a name not in PrinterCategoryEnum; a
                // missing category leaves Unknown, set by Reset.
                _printerCategory = (PrinterCategoryEnum)Enum.Parse(typeof(PrinterCategoryEnum), _category);
            }

            string _sn = _properties.GetProperty("SNStartWith", string.Empty);
            _snStartWith = _sn.Split(new char[] { ';', }, StringSplitOptions.RemoveEmptyEntries);

            // Unparsable lengths are stored as -1, which no string length equals, so they never
            // match.
            string[] snTmp = _properties.GetProperty("SNLength", string.Empty).Split(new char[] { ';', }, StringSplitOptions.RemoveEmptyEntries);
            _snLength = new int[snTmp.Length];
            for (int i = 0; i < snTmp.Length; i++)
            {
                if (!GeneralUtility.TryParseStringToInt32(snTmp[i], out _snLength[i]))
                    _snLength[i] = -1;
            }

            // Wrapping SNFormat in ^...$ forces a whole-string match, e.g. "[0-9]+" becomes
            // "^[0-9]+$".
            _snFormat = new Regex(String.Format("^{0}$", SNFormat));
        }

        /// <summary>
        /// 把在此的PrinterType的屬性全部存進PropertyList中
        /// </summary>
        /// <returns>儲存PrinterType屬性的PropertyList</returns>
        public PropertyList SaveData()
        {
            // Returns a new PropertyList filled from the stored properties with Copy.
            PropertyList prop = new PropertyList();
            prop.Copy(_properties);
            return prop;
        }
    }
}
