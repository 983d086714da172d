/*
 * Exposes one printer type's settings, held as named string properties, as typed values with
 * defaults, and parses several semicolon-separated properties into lists and maps. LoadData copies
 * the incoming PropertyList, sets the printer category, and caches the serial-number prefixes,
 * lengths and the anchored SNFormat regex that IsValidSerialNo depends on. Because of that,
 * IsValidSerialNo only works after LoadData has run, whether directly or through the PropertyList
 * constructor. The jet-count compatibility map is built on its first request and reused
 * afterwards. Most other getters read the property list again on every access, and SaveData hands
 * back a separate PropertyList filled from the current one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public class PrinterTypeModel
    {
        #region Begin const variables
        /// <summary>
        /// Setting names in upper case, comparable with the entries of SupportedSettings and
        /// SupportedControllerSettings, which ParseSettings upper-cases.
        /// </summary>
        public const string SETTING_HEADSPACING = "HEADSPACING";
        public const string SETTING_PASSIVEINK = "PASSIVEINK";
        public const string SETTING_REPEATTRIGGER = "REPEATTRIGGER";
        public const string SETTING_PEAKENCODERSPEED = "PEAKENCODERSPEED";
        public const string SETTING_STATICIP = "STATICIP";
        public const string SETTING_SQUIDCHECK = "SQUIDCHECK";
        public const string SETTING_CPMAX = "CPMAX";
        public const string SETTING_HEADENABLE = "HEADENABLE";
        public const string SETTING_DOTSIZE = "DOTSIZE";
        public const string SETTING_CHARWIDTH = "CHARWIDTH";
        #endregion
        /// <summary>
        /// Read by name from the ReloadConfigFromMessage property in the ReloadConfigFromMessage
        /// getter.
        /// </summary>
        public enum ReloadConfigFromMessageEnum
        {
            No = 0,
            Always = 1,
            UserSelectYes = 2,
            UserSelectNo = 3
        }

        /// <summary>
        /// Backing store for almost every getter; LoadData resets it and then copies new values
        /// into it.
        /// </summary>
        private PropertyList _properties = new PropertyList();
        private PrinterCategoryEnum _printerCategory;

        /// <summary>
        /// Filled by LoadData from SNStartWith; until then it is null, and MatchSNStartWith treats
        /// null as no prefix rule.
        /// </summary>
        private string[] _snStartWith = null;
        /// <summary>
        /// One entry per SNLength item, with -1 for an item that fails to parse; null until
        /// LoadData runs.
        /// </summary>
        private int[] _snLength = null;
        /// <summary>
        /// Built by LoadData from SNFormat wrapped in ^ and $; IsValidSerialNo calls it without a
        /// null check.
        /// </summary>
        private Regex _snFormat = null;

        /// <summary>
        /// Maps a standard jet count to its accepted jet counts; null until
        /// GetCompatibleJetCountMappings first builds it.
        /// </summary>
        private Dictionary<int,List<int>> _compatibleJetCountMappings = null;

        public PrinterTypeModel()
        {
        }

        /// <summary>
        /// Delegates to LoadData, so an object built this way is ready for serial-number checks.
        /// </summary>
        public PrinterTypeModel(PropertyList properties)
            : this()
        {
            LoadData(properties);
        }

        public string Id
        {
            get
            {
                return _properties.Id;
            }
        }

        public string[] CompatiblePrinterTypes
        {
            get
            {
                // Rebuilt on every access, e.g. "abc; ;Def" gives ["ABC","DEF"]: the " " entry
                // survives Split but is dropped by the trim check.
                string compabile = _properties.GetProperty("CompatiblePrinter", string.Empty);
                string[] cps = compabile.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                List<string> compatibleList = new List<string>();
                foreach (string cp in cps)
                {
                    if (cp.Trim().Length > 0)
                    {
                        compatibleList.Add(cp.Trim().ToUpper());
                    }
                }
                return compatibleList.ToArray();
            }
        }

        public bool IsCompatibleWithPrinterType(string printerTypeId)
        {
            if (!string.IsNullOrEmpty(printerTypeId))
            {
                // Id is compared ignoring case, and the argument is upper-cased because
                // CompatiblePrinterTypes entries are stored upper-cased.
                if (Id.Equals(printerTypeId, StringComparison.InvariantCultureIgnoreCase)
                    || Array.IndexOf<string>(CompatiblePrinterTypes, printerTypeId.ToUpper()) >= 0)
                {
                    return true;
                }
            }

            return false;
        }
        public string[] CompatiblePrintheadTypes
        {
            get
            {
                string type = _properties.GetProperty("HeadType", string.Empty);
                // Entries are trimmed but not upper-cased, and a whitespace-only entry stays in
                // the array as an empty string.
                string[] types = type.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = types[i].Trim();
                }
                return types;
            }
        }

        public string ImageFile
        {
            get
            {
                return _properties.GetProperty("Image", string.Empty);
            }
        }

        public int MaxHeadCount
        {
            get
            {
                // Defaults to 1 head when the property is absent.
                return _properties.GetIntProperty("MaxHeadCount", 1);
            }
        }

        public string SNFormat
        {
            get
            {
                return _properties.GetProperty("SNFormat", string.Empty);
            }
        }

        public bool Enabled
        {
            get
            {
                return _properties.GetBoolProperty("Enabled", true);
            }
        }

        public string[] SNStartWith
        {
            get
            {
                return _snStartWith;
            }
        }

        public int[] SNLength
        {
            get
            {
                return _snLength;
            }
        }

        public string GeneralPrinterId 
        {
            get
            {
                // The default format uses {0} for Id and {1} for the jet count; a custom format
                // may also use {2} for the head count.
                return _properties.GetProperty("GeneralPrinterId", "{0}_{1}");
            }
        }

        /// <summary>
        /// With the default format, Id "abc", 16 jets and 2 heads give "ABC_16"; the head count
        /// shows up only if the format contains {2}.
        /// </summary>
        public string GetGenericPrinterId(int jets, int heads)
        { 
            return string.Format(GeneralPrinterId, Id, jets, heads).ToUpperInvariant();
        }

        /// <summary>
        /// Parses entries like "16:Name16;Generic {0}" into {"16":"Name16","*":"Generic {0}"}. An
        /// entry without a colon, or with an empty jet part, goes under "*". A later entry for the
        /// same key replaces the earlier one. An entry with two or more colons leaves the name
        /// empty and is skipped. "*" is always present, defaulting to Id.
        /// </summary>
        public IDictionary<string, string> GenericPrinterNameList
        {
            get
            {
                Dictionary<string, string> names = new Dictionary<string, string>();
                string str = _properties.GetProperty("GeneralPrinterName", string.Empty);
                if (!string.IsNullOrWhiteSpace(str))
                {
                    string[] items = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach(string strItem in items)
                    {
                        string[] mapping = strItem.Split(new char[] { ':' });
                        string jet = string.Empty;
                        string name = string.Empty;
                        if (mapping.Length == 2)
                        {
                            jet = mapping[0].Trim();
                            name = mapping[1].Trim();
                        }
                        else if (mapping.Length == 1)
                        {
                            name = mapping[0].Trim();
                        }

                        if (string.IsNullOrWhiteSpace(jet)) jet = "*";

                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            if (names.ContainsKey(jet)) names[jet] = name;
                            else names.Add(jet, name);
                        }
                    }
                } 
                
                if (!names.ContainsKey("*"))
                {
                    names.Add("*", this.Id);
                }

                return names;
            }
        }

        /// <summary>
        /// GenericPrinterNameList always contains "*", so the Count check always passes. An exact
        /// jet-count key wins, e.g. 16 gives "Name16", and otherwise the "*" entry is used. The
        /// chosen name is then a format string with the jet count as {0}, so 8 jets with "Generic
        /// {0}" give "Generic 8".
        /// </summary>
        public string GetGenericPrinterName(int jets)
        {
            string genericPrinter = Id;
            IDictionary<string, string> names = GenericPrinterNameList;
            if (names.Count > 0)
            {
                string sCount = jets.ToString();
                if (names.ContainsKey(sCount)) genericPrinter = names[sCount];
                else if (names.ContainsKey("*")) genericPrinter = names["*"];
            }

            return string.Format(genericPrinter, jets);
        }

        /// <summary>
        /// Parses CompatibleJetCount such as "16:12;16:14;8:6" into {16:[12,14], 8:[6]}. An item is
        /// skipped when either side is not positive, including parts that DelimitedStringToIntArray
        /// reports as -1. Duplicate pairs are added only once.
        /// </summary>
        private Dictionary<int, List<int>> GetCompatibleJetCountMappings()
        {
            // The map is built once; later calls return the cached dictionary without reading the
            // property again.
            if (_compatibleJetCountMappings == null)
            {
                _compatibleJetCountMappings = new Dictionary<int,List<int>>();

                string str = _properties.GetProperty("CompatibleJetCount");
                if (!string.IsNullOrWhiteSpace(str))
                {
                    int[] mapping;

                    string[] items = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strItem in items)
                    {
                        mapping = GeneralUtility.DelimitedStringToIntArray(strItem, ":", -1);
                        if (mapping.Length >= 2 && mapping[0] > 0 && mapping[1] > 0)
                        {
                            if (!_compatibleJetCountMappings.ContainsKey(mapping[0]))
                            {
                                _compatibleJetCountMappings.Add(mapping[0], new List<int>());
                            }
                            List<int> compatible = _compatibleJetCountMappings[mapping[0]];
                            if (!compatible.Contains(mapping[1])) compatible.Add(mapping[1]);
                        }                        
                    }
                }
            }

            return _compatibleJetCountMappings;
        }

        /// <summary>
        /// The relation is one-way and explicit. With "16:12", (16,12) is true but (12,16) is
        /// false. (16,16) is false unless it is listed.
        /// </summary>
        public bool IsJetCountCompatible(int standardJetCount, int jetCountToCheck)
        {
            IDictionary<int,List<int>> compatibleJetCounts = GetCompatibleJetCountMappings();

            if (compatibleJetCounts.ContainsKey(standardJetCount) && compatibleJetCounts[standardJetCount].Contains(jetCountToCheck))
            {
                return true;
            }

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
            get
            {
                return _properties.GetProperty("InkLevel", string.Empty);
            }
        }

        public bool ExtendedStaticBmp
        {
            get
            {
                return _properties.GetBoolProperty("ExtendedStaticBmp", false);
            }
        }

        public bool IgnoreSubstrate
        {
            get
            {
                return _properties.GetBoolProperty("IgnoreSubstrate", false);
            }
        }

        public int MinPrintDelay
        {
            get
            {
                return _properties.GetIntProperty("MinPrintDelay", 1);
            }
        }

        public int MinBCHeight
        {
            get
            {
                return _properties.GetIntProperty("MinBCHeight", 16);
            }
        }

        public bool IsSpecialPrinterType
        {
            get
            {
                // Returns false regardless of properties.
                return false;
            }
        }

        public bool PowerCycleRequiredOnUpdate
        {
            get
            {
                return _properties.GetBoolProperty("PowerCycleRequiredOnUpdate", false);
            }
        }

        public bool MoreSpaceForDynamicElement
        {
            get
            {
                return _properties.GetBoolProperty("MoreSpaceForDynamicElement", true);
            }
        }

        /// <summary>
        /// Serials are compared by prefix, ordinal and ignoring case, so "ab" accepts "AB123".
        /// </summary>
        private bool MatchSNStartWith(string serialNo)
        {

            //if there is no specification, return true to bypass SNStartWith check
            if ((_snStartWith == null) || _snStartWith.Length == 0) return true;

            //if any one in the list matches, return true
            foreach (string val in _snStartWith)
            {
                if (serialNo.StartsWith(val, StringComparison.OrdinalIgnoreCase)) return true;
            }

            return false;
        }

        /// <summary>
        /// Checks run in this order: non-empty, then an exact untrimmed length listed in SNLength,
        /// then a matching prefix, and only then the regex. With SNLength "8;10", a 9-character
        /// serial is rejected before the regex runs.
        /// </summary>
        public bool IsValidSerialNo(string serialNo)
        {
            if (!String.IsNullOrEmpty(serialNo)
                && (Array.IndexOf<int>(_snLength,serialNo.Length)>=0)
                && MatchSNStartWith(serialNo))
            {
                // The regex sees the trimmed, upper-cased serial, so lower-case letters in
                // SNFormat never match letters in the serial.
                string dotCode = serialNo.Trim().ToUpperInvariant();

                if (_snFormat.IsMatch(dotCode))
                {
                    return true;
                }
            }

            return false;
        }

        public string FolderName
        {
            get
            {
                return _properties.GetProperty("FolderName");
            }
        }

        public string SWFamily
        {
            get
            {
                // A positive family number is zero-padded to two digits, e.g. 7 gives "07", and
                // zero or a negative number gives an empty string.
                int swFamily = _properties.GetIntProperty("SWFamily", 0);
                if (swFamily > 0) return swFamily.ToString("00");
                else return string.Empty;
            }
        }

        public int MaxColumn
        {
            get
            {
                return _properties.GetIntProperty("MaxColumn", 0);
            }
        }

        public bool TrimBCQuietZone
        {
            get
            {
                return _properties.GetBoolProperty("TrimBCQuietZone", false);
            }
        }

        public int MaxTotalShifts
        {
            get
            {
                // The value is clamped to the range 2 to 24, e.g. 30 becomes 24 and 0 becomes 2.
                int maxTotalShifts = _properties.GetIntProperty("MaxTotalShifts", ShiftElementModel.DEFAULT_TOTAL_SHIFTS);
                if (maxTotalShifts > 24) maxTotalShifts = 24;
                if (maxTotalShifts < 2) maxTotalShifts = 2;
                return maxTotalShifts;
            }
        }
        public PrinterCategoryEnum PrinterCategory
        {
            get
            {
                return _printerCategory;
            }
        }

        public bool IsInkJetPrinter()
        {
            return PrinterCategory == PrinterCategoryEnum.InkJet;
        }

        public bool IsDODPrinter()
        {
            // CIJ printers count as DOD here as well as in IsCIJPrinter.
            return PrinterCategory == PrinterCategoryEnum.DOD || PrinterCategory == PrinterCategoryEnum.CIJ;
        }

        public bool IsCIJPrinter()
        {
            return PrinterCategory == PrinterCategoryEnum.CIJ;
        }

        public bool SupportBarcode()
        {
            // True for every category except DOD, including Unknown and CIJ.
            return (PrinterCategory != PrinterCategoryEnum.DOD);
        }

        public bool IsXmlConfiguration
        {
            get
            {
                return _properties.GetBoolProperty("XmlConfiguration", true);
            }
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
            get
            {
                // Falls back to Id when ProductId is not set, as does PrintSoftwareId with
                // SoftwareId.
                return _properties.GetProperty("ProductId", Id);
            }
        }

        public string ProductLogo
        {
            get
            {
                return _properties.GetProperty("ProductLogo", string.Empty);
            }
        }

        public string PreviewImageName
        {
            get
            {
                return _properties.GetProperty("PreviewImage", string.Empty);
            }
        }

        public string PrintSoftwareId
        {
            get
            {
                return _properties.GetProperty("SoftwareId", Id);
            }
        }

        public bool SupportFirmwareUpdate
        {
            get
            {
                return _properties.GetBoolProperty("FirmwareUpdate", true);
            }
        }

        public bool SupportPrintheadSoftwareUpdate
        {
            get
            {
                return _properties.GetBoolProperty("PrintheadSoftwareUpdate", false);
            }
        }

        public bool SupportInkSystemConfigUpdate
        {
            get
            {
                return _properties.GetBoolProperty("InkSystemConfigUpdate", false);
            }
        }

        public string UtilityUpdateList
        {
            get
            {
                return _properties.GetProperty("UtilityUpdateList", string.Empty);
            }
        }

        public bool ShowPrintConfiguration
        {
            get
            {
                return _properties.GetBoolProperty("ShowPrintConfiguration", true);
            }
        }

        public ReloadConfigFromMessageEnum ReloadConfigFromMessage
        {
            get
            {
                ReloadConfigFromMessageEnum config = ReloadConfigFromMessageEnum.No;
                // Enum.TryParse matches names case-sensitively and also accepts numeric text, e.g.
                // "2" gives UserSelectYes. Text that parses neither way falls back to No.
                string strConfig = _properties.GetProperty("ReloadConfigFromMessage", ReloadConfigFromMessageEnum.No.ToString());
                if (!Enum.TryParse(strConfig, out config))
                {
                    config = ReloadConfigFromMessageEnum.No;
                }

                return config;
            }
        }

        /// <summary>
        /// Return arrary of supported settings
        /// </summary>
        public IList<string> SupportedSettings
        {
            get
            {
                string settings = _properties.GetProperty("Settings",string.Empty).ToUpperInvariant();
                return ParseSettings(settings);
            }
        }

        /// <summary>
        /// Return arrary of supported settings
        /// </summary>
        public IList<string> SupportedControllerSettings
        {
            get
            {
                string settings = _properties.GetProperty("ControllerSettings", string.Empty).ToUpperInvariant();
                return ParseSettings(settings);
            }
        }

        /// <summary>
        /// Splits on ';', trims and upper-cases each item, dropping blank ones, e.g. " headspacing;
        /// ;cpmax" gives ["HEADSPACING","CPMAX"]. Null or empty input returns an empty list.
        /// </summary>
        public static IList<string> ParseSettings(string settings)
        {
            List<string> supportedSettings = new List<string>();

            if (!string.IsNullOrEmpty(settings))
            {
                string[] setting = settings.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < setting.Length; i++)
                {
                    string name = setting[i].Trim().ToUpperInvariant();
                    if (!string.IsNullOrEmpty(name)) supportedSettings.Add(name);
                }
            }

            return supportedSettings;
        }

        /// <summary>
        /// Keeps only the file and its immediate parent folder. For "a/b/c/file.txt" the last '/'
        /// is at 5 and the one before it at 3, so the result is "c/file.txt". A single separator
        /// kind is used: '/' if any is present, else '\'.
        /// </summary>
        public static string RemoveGrandparentDirectoryFromPathFilename(string pathFilename)
        {
            char dirChar = '/';

            if (pathFilename.IndexOf(dirChar) < 0) dirChar = '\\';

            StringBuilder filename = new StringBuilder(pathFilename);

            int grandParentDir = 0;
            //If we have at least 2 directories in front of the file, condense them into one
            int parentDir = filename.ToString().LastIndexOf(dirChar);
            if (parentDir > 0)
            {
                grandParentDir = filename.ToString().LastIndexOf(dirChar, parentDir - 1);
            }
            // A grandparent separator at index 0 (as in "/c/file.txt") removes nothing here, and
            // the loop below then strips the leading separator, giving "c/file.txt".
            if (grandParentDir > 0)
                filename.Remove(0, grandParentDir + 1);

            while (filename.Length > 0 && filename[0] == dirChar)
            {
                filename.Remove(0, 1);
            }

            return filename.ToString();
        }
        public string GetConfigurationFile(bool localRelatedPath)
        {
            string configFile = _properties.GetProperty("ConfigFile", Host.ORION_PRINTER_FTP_CONFIG_FOLDER + Host.ORION_PRINTER_FTP_CONFIG_FILE);

            // True only when the path is non-empty and a local relative path was requested. Then
            // "x/y/z.cfg" becomes "x\y\z.cfg" and then "y\z.cfg".
            if (!(string.IsNullOrEmpty(configFile) || !localRelatedPath))
            {
                configFile = configFile.Replace('/', '\\');
                configFile = RemoveGrandparentDirectoryFromPathFilename(configFile);
            }

            return configFile;
        }

        public string GetSquidCheckScannerListFile()
        {
            return _properties.GetProperty("SquidCheckFile", Host.ORION_PRINTER_FTP_RAM0_FOLDER + Host.ORION_PRINTER_FTP_SQUIDCHECK_FILE);
        }

        public string GetCustomKeyboardDefinitionFile()
        {
            // The property key is read exactly as spelled here.
            return _properties.GetProperty("CustomKeyboarFile", Host.ORION_PRINTER_FTP_CONFIG_FOLDER + Host.ORION_PRINTER_FTP_CUSTKEY_FILE);
        }

        public string GetOperatorPasscodeDefinitionFile()
        {
            return _properties.GetProperty("OperatorPasscodeFile", Host.ORION_PRINTER_FTP_CONFIG_FOLDER + Host.ORION_PRINTER_FTP_PASSCODE_FILE);
        }

        /// <summary>
        /// Returns the live list rather than a copy. Changes made through it show up in the
        /// getters, but the cached serial fields and the jet-count map keep their values.
        /// </summary>
        public PropertyList Properties
        {
            get
            {
                return _properties;
            }
        }

        public override string ToString()
        {
            return Id;
        }

        public void Reset()
        {
            // Category returns to Unknown so a property list without Category does not inherit the
            // previous one.
            _printerCategory = PrinterCategoryEnum.Unknown;
            _properties.Reset();
        }

        public void LoadData(PropertyList properties)
        {
            // Reset runs before Copy so the category from an earlier load is cleared before new
            // values arrive.
            Reset();
            _properties.Copy(properties);

            string category = _properties.GetProperty("Category");
            if (category != null && category.Length > 0)
            {
                // Enum.Parse is case-sensitive and throws for a name that is not defined in
                // PrinterCategoryEnum. A missing or empty Category leaves Unknown.
                _printerCategory = (PrinterCategoryEnum)Enum.Parse(typeof(PrinterCategoryEnum), category);
            }

            _snStartWith = _properties.GetProperty("SNStartWith", string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            string[] snLengths = _properties.GetProperty("SNLength",string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            _snLength = new int[snLengths.Length];
            for (int i = 0; i < snLengths.Length; i++)
            {
                // A length that fails to parse becomes -1, which no string length equals, so that
                // item never matches in IsValidSerialNo.
                if (!GeneralUtility.TryParseStringToInt32(snLengths[i], out _snLength[i])) _snLength[i] = -1;
            }

            // The anchors force the whole serial to match. With SNFormat empty the pattern is ^$,
            // which matches only an empty string. A SNFormat that is not a valid pattern makes the
            // Regex constructor throw.
            _snFormat = new Regex(string.Format("^{0}$", SNFormat));
        }


        /// <summary>
        /// Hands back a new PropertyList filled by Copy, not the internal list that Properties
        /// returns.
        /// </summary>
        public PropertyList SaveData()
        {
            PropertyList newSettings = new PropertyList();
            newSettings.Copy(_properties);

            return newSettings;
        }
    }
}
