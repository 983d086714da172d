/*
 * Holds a printer's configuration as named sections of string properties, loaded from and saved to
 * an XML file through XmlSetting, along with the list of fonts that the Font Information section
 * names. Load reads the file, rewrites some print settings into one form and then builds the font
 * list. Typed properties and helpers read single settings through the Get*Property methods, which
 * return the given default when the section or property is missing. Writes go through SetProperty,
 * which raises SettingChangedEventHandler when a value changes. Other methods compare two models,
 * stamp a modified status, or edit a configuration file directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorleRio.Orion.Utility;
using System.Text;

namespace NorleRio.Orion.Model
{
    public class PrinterConfigurationModel
    {
        /// <summary>
        /// Section names used as keys into _configuration; the comparison in
        /// IsConfigurationModified ignores case.
        /// </summary>
        public static string FILE_SPECIFICATION_SECTION = "File Specification";
        public static string SYSTEM_INFORMATION_SECTION = "System Information";
        public static string NETWORK_CONFIGURATION_SECTION = "Network Configuration";
        public static string FONT_INFORMATION_SECTION = "Font Information";
        public static string PRINT_CONFIGURATION_SECTION = "Print Configuration";
        public static string SUPPORTED_FEATURES_SECTION = "Supported Features";
        public static string INK_SYSTEM_CONFIGURATION_SECTION = "Ink System Configuration";

        /// <summary>
        /// Status kept in the File Specification section; Unknown is used when the status is
        /// missing or cannot be parsed, and the other three are stored by their lowercased name.
        /// </summary>
        public enum ModifiedStatusEnum
        {
            Unknown = -1,
            Synchronized = 0,
            Modified = 1,
            ForceUpdate = 2
        }

        /// <summary>
        /// Backing delegate for the event; the add and remove accessors combine and remove handlers
        /// on it by hand.
        /// </summary>
        private PropertiesChangedHandler _SettingChangedEventHandler;
        public event PropertiesChangedHandler SettingChangedEventHandler
        {
            add
            {
                _SettingChangedEventHandler = (PropertiesChangedHandler)System.Delegate.Combine(_SettingChangedEventHandler, value);
            }
            remove
            {
                _SettingChangedEventHandler = (PropertiesChangedHandler)System.Delegate.Remove(_SettingChangedEventHandler, value);
            }
        }

        /// <summary>
        /// Raises the event only when both values are non-null and differ, so a property written
        /// into a section that SetPropertySilent just created (old value null) raises nothing. Each
        /// side is wrapped in a one-entry PropertyList keyed by propName.
        /// </summary>
        private void NotifyPropertiesChanged(object sender, string sectionName, string propName, string oldValue, string newValue)
        {
            if (_SettingChangedEventHandler != null)
            {
                if (oldValue != newValue && (oldValue != null && newValue != null && !oldValue.Equals(newValue)))
                {
                    PropertyList oldPropertyList = new PropertyList();
                    if (oldValue != null)
                        oldPropertyList.SetProperty(propName, oldValue);
                    PropertyList newPropertyList = new PropertyList();
                    if (newValue != null)
                        newPropertyList.SetProperty(propName, newValue);

                    _SettingChangedEventHandler(this, sectionName, oldPropertyList, newPropertyList);
                }
            }
        }

        /// <summary>
        /// Raises the event with null old and new lists, which tells listeners that the section as
        /// a whole changed rather than one property.
        /// </summary>
        public void NotifyPropertiesChanged(object sender, string sectionName)
        {
            if (_SettingChangedEventHandler != null)
            {
                _SettingChangedEventHandler(this, sectionName, null, null);
            }
        }

        /// <summary>
        /// Matches either by the list's own equality, or by font file name (ignoring case) together
        /// with pixel size, so an equal font from another source still counts; a null font gives
        /// false.
        /// </summary>
        public bool IsBitmapFontAvailableOnPrinter(IFont font)
        {
            if (font != null)
            {
                if (_fontList.Contains(font))
                    return true;
                foreach (IFont compareTo in _fontList)
                {
                    if (compareTo.FontFileName.Equals(font.FontFileName, StringComparison.OrdinalIgnoreCase) &&
                        compareTo.FontPixelSize == font.FontPixelSize)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new list on each call, so callers can reorder or change it without touching
        /// the model's own font list.
        /// </summary>
        public List<IFont> FontList
        {
            get
            {
                List<IFont> list = new List<IFont>();
                list.AddRange(_fontList);
                return list;
            }
        }

        public bool SupportTrueTypeFont
        {
            // A host setting can force TrueType support on whatever the configuration says.
            get { return (Host.Settings.ForceTrueTypeFontSupport || GetBoolProperty(FONT_INFORMATION_SECTION, "true_type_support", false)); }
        }


        public bool SupportUserDataPromptFromPrinter
        {
            get { return GetBoolProperty(SUPPORTED_FEATURES_SECTION, "user_data_prompts", false); }
        }

        public bool SupportPreBuild
        {
            get { return GetBoolProperty(SUPPORTED_FEATURES_SECTION, "pre_build", false); }
        }

        /// <summary>
        /// Fixed at 32 and not read from the configuration, unlike the size limit below, which
        /// defaults to 256.
        /// </summary>
        public int MaxAutoDataCount
        {
            get { return 32; }
        }

        public int MaxAutoDataSize
        {
            get { return GetIntProperty(SUPPORTED_FEATURES_SECTION, "auto_data_size", 256); }
        }

        public int CPMaxDpiX
        {
            // The default is the first entry of the helper's table of allowed values.
            get { return GetIntProperty(PRINT_CONFIGURATION_SECTION, "copilotmax_dpi", PrinterConfigurationHelper.CPMaxDpiValues[0]); }
        }

        /// <summary>
        /// Always returns four entries for indices 1 to 4; an unset ID comes back as an empty
        /// string.
        /// </summary>
        public List<string> GetSysIDs()
        {
            List<string> sysIDs = new List<string>();
            for (int sysIDIndexPlusOne = 1; sysIDIndexPlusOne <= 4; sysIDIndexPlusOne++)
            {
                sysIDs.Add(GetSysID(sysIDIndexPlusOne));
            }
            return sysIDs;
        }

        /// <summary>
        /// The list must hold at least four items, or indexing it throws; item 0 goes to sysid_1,
        /// and so on.
        /// </summary>
        public void SetSysIDs(List<string> list)
        {
            for (int sysIDIndexPlusOne = 1; sysIDIndexPlusOne <= 4; sysIDIndexPlusOne++)
            {
                SetSysID(sysIDIndexPlusOne, list[sysIDIndexPlusOne - 1]);
            }
        }

        /// <summary>
        /// Maps the embedded ID to an index through the helper, then reads it like the int
        /// overload.
        /// </summary>
        public string GetSysID(string embeddedSysID)
        {
            int sysIDIndex = PrinterConfigurationHelper.GetSysIDIndex(embeddedSysID);
            return GetSysID(sysIDIndex);
        }

        /// <summary>
        /// Returns null for an index outside 1 to 4, and an empty string for an index in range with
        /// no stored value; e.g. index 2 reads sysid_2.
        /// </summary>
        public string GetSysID(int index)
        {
            string sysID = null;
            if (index >= 1 && index <= 4)
            {
                string line = "sysid_" + index;
                sysID = GetProperty(PRINT_CONFIGURATION_SECTION, line, string.Empty);
            }
            return sysID;
        }

        /// <summary>
        /// Indices outside 1 to 4 are ignored and nothing is written.
        /// </summary>
        public void SetSysID(int index, string value)
        {
            if (index >= 1 && index <= 4)
            {
                string line = "sysid_" + index;
                SetProperty(PRINT_CONFIGURATION_SECTION, line, value);
            }
        }

        /// <summary>
        /// Passes the barcode as the helper, so its printhead and data take part in the check.
        /// </summary>
        public bool IsBarcodeSupported(BarcodeElementModel barcode)
        {
            return IsBarcodeSupported(barcode.BarcodeSymbology, barcode);
        }

        /// <summary>
        /// Unless the host forces barcode support, a CIJ printhead takes the first branch: the
        /// listed symbologies depend on one printer feature flag, and every other symbology gives
        /// false. Other printheads, or a null printhead, fall through to the general table.
        /// </summary>
        public bool IsBarcodeSupported(BarcodeSymbologyEnum symbologyToCheck, PrintheadModel printhead)
        {
            if (!Host.Settings.ForceBarcodeSupport && (printhead != null))
            {
                if (printhead.GetPrintheadType().IsCIJPrinthead())
                {
                    switch (symbologyToCheck)
                    {
                        case BarcodeSymbologyEnum.Codabar:
                        case BarcodeSymbologyEnum.Code128:
                        case BarcodeSymbologyEnum.Code39:
                        case BarcodeSymbologyEnum.Ean8:
                        case BarcodeSymbologyEnum.Ean13:
                        case BarcodeSymbologyEnum.Interleaved2of5:
                        case BarcodeSymbologyEnum.Itf14:
                        case BarcodeSymbologyEnum.Msi:
                        case BarcodeSymbologyEnum.Scc14:
                        case BarcodeSymbologyEnum.Sscc18:
                        case BarcodeSymbologyEnum.UpcA:
                        case BarcodeSymbologyEnum.DataMatrix:
                        case BarcodeSymbologyEnum.QRCode:
                            return printhead.Printer.IsFeatureSupported(Communication.PrinterFeatureEnum.PrintTypeSpiralGS1DataBar14);
                    }
                    return false;
                }
            }
            // The listed symbologies are always supported here. GS1 DataBar Expanded Stacked needs
            // a printhead whose printer reports the feature. Any other symbology is looked up as a
            // Supported Features flag.
            bool supported = false;
            switch (symbologyToCheck)
            {
                // single barcode
                case BarcodeSymbologyEnum.Codabar:
                case BarcodeSymbologyEnum.Code128:
                case BarcodeSymbologyEnum.Code39:
                case BarcodeSymbologyEnum.Ean8:
                case BarcodeSymbologyEnum.Ean13:
                case BarcodeSymbologyEnum.Interleaved2of5:
                case BarcodeSymbologyEnum.Itf14:
                case BarcodeSymbologyEnum.Msi:
                case BarcodeSymbologyEnum.Scc14:
                case BarcodeSymbologyEnum.Sscc18:
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.GS1128:
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.Pdf417:
                case BarcodeSymbologyEnum.QRCode:
                    supported = true;
                    break;
                case BarcodeSymbologyEnum.GS1DataBarExpandedStacked:
                    if (printhead != null)
                    {
                        supported = printhead.Printer.IsFeatureSupported(Communication.PrinterFeatureEnum.PrintTypeSpiralGS1DataBarExpandedStacked);
                    }
                    break;
                default:
                    // Builds the flag name from the symbology's display name, lowercased with
                    // spaces turned into underscores; e.g. a name "Foo Bar" gives
                    // "barcode_foo_bar".
                    StringBuilder sb = new StringBuilder("barcode_");
                    sb.Append(BarcodeElementModel.BarcodeSymbologyEnumToString(symbologyToCheck).ToLowerInvariant());
                    sb.Replace(' ', '_');
                    supported = GetBoolProperty(SUPPORTED_FEATURES_SECTION, sb.ToString(), false);
                    break;
            }
            return supported;
        }

        /// <summary>
        /// The printhead comes from the helper barcode when it has printhead data; without it, the
        /// printhead-free checks above apply.
        /// </summary>
        public bool IsBarcodeSupported(BarcodeSymbologyEnum symbologyToCheck, BarcodeElementModel helperBarcode)
        {
            PrintheadModel printhead = null;

            if (helperBarcode != null && helperBarcode.PrintheadData != null)
            {
                printhead = helperBarcode.PrintheadData.Printhead;
            }
            bool supported = IsBarcodeSupported(symbologyToCheck, printhead);
            if (supported)
            {
                // need more checks based on the component supported on the printer
                if (BarcodeElementModel.SymbologyContainsSupplementBarcode(symbologyToCheck) && helperBarcode != null)
                {
                    string supplementCode;
                    string mainCode;
                    string checkdigit;
                    string code = helperBarcode.GetDisplayData(ElementDisplayFormatEnum.RealData);
                    BarcodeElementModel.SplitBarcodeCode(symbologyToCheck, code, out mainCode, out checkdigit, out supplementCode);
                    if (supplementCode != string.Empty)
                        supported = false;
                }
            }
            return supported;
        }

        public int DotSize
        {
            get { return GetIntProperty(PRINT_CONFIGURATION_SECTION, "dot_size", 5); }
        }

        /// <summary>
        /// Negative settings narrow by 2.5% per step and positive ones widen by 5% per step; e.g.
        /// -4 gives 0.9, 0 gives 1.0 and 4 gives 1.2.
        /// </summary>
        public float CharacterWidthPercentage
        {
            get
            {
                int width = GetIntProperty(PRINT_CONFIGURATION_SECTION, "character_width", 0);
                if (width < 0)
                    return 1 + (width * 0.025f);
                else
                    return 1 + (width * 0.05f);
            }
        }

        public int InkContainerSize
        {
            get { return GetIntProperty(INK_SYSTEM_CONFIGURATION_SECTION, "milliliters_per_container", 0); }
        }

        public bool InkCombineBags
        {
            get { return GetBoolProperty(INK_SYSTEM_CONFIGURATION_SECTION, "combine_bags", false); }
        }

        /// <summary>
        /// Passes the two drops-per-milliliter strings (plain and per dot size) to the printhead
        /// type parser, which builds the array; both default to empty.
        /// </summary>
        public int[] InkDropsPerML
        {
            get
            {
                string v1 = GetProperty(INK_SYSTEM_CONFIGURATION_SECTION, "drops_per_milliliter", string.Empty);
                string v3 = GetProperty(INK_SYSTEM_CONFIGURATION_SECTION, "drops_per_milliliter_dotsize", string.Empty);
                return PrintheadTypeModel.ParseDropsPerMLList(v1, v3);
            }
        }

        /// <summary>
        /// Reads a single doublemax_vertical value whatever index is passed; 0 when unset.
        /// </summary>
        public int VerticalSpace(int index)
        {
            return GetIntProperty(PRINT_CONFIGURATION_SECTION, "doublemax_vertical", 0);
        }

        /// <summary>
        /// Updates the in-memory value without raising the event, then, if the file exists, loads
        /// it separately, sets the same property in its print section and saves it. A file without
        /// that section is left unsaved, and any failure is logged instead of thrown, so the
        /// in-memory value stays set either way.
        /// </summary>
        public void setVerticalSpace(int index, int value, string configFile)
        {
            SetPropertySilent(PRINT_CONFIGURATION_SECTION, "doublemax_vertical", value);
            if (!string.IsNullOrEmpty(configFile) && File.Exists(configFile))
            {
                try
                {
                    XmlSetting config = new XmlSetting();
                    config.Load(configFile, false);
                    PropertyList printSec = config.GetItem(PRINT_CONFIGURATION_SECTION);
                    if (printSec != null)
                    {
                        printSec.SetProperty("doublemax_vertical", value);
                        config.Save(configFile);
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("Failed to save Vertical Space {0} back to {1}: {2}\n{3}", value, configFile, ex.Message, ex.StackTrace);
                    Host.LogRunningStatus(msg, true);
                }
            }
        }

        /// <summary>
        /// Returns an address only when assignment is "Static" (ignoring case) and the stored
        /// address passes GeneralUtility's check; DHCP, the default, or an invalid address gives an
        /// empty string.
        /// </summary>
        public string GetStaticIP()
        {
            string ipAddress = string.Empty;
            string flag = GetProperty(NETWORK_CONFIGURATION_SECTION, "address_assignment", "DHCP");
            if (flag.Equals("Static", StringComparison.OrdinalIgnoreCase))
            {
                ipAddress = GetProperty(NETWORK_CONFIGURATION_SECTION, "network_address", string.Empty);
                if (!GeneralUtility.IsValidIpAddress(ipAddress))
                    ipAddress = string.Empty;
            }
            return ipAddress;
        }

        /// <summary>
        /// Reads conveyor_direction_headN, defaulting to "R-L"; "L-R" (ignoring case) maps to Right
        /// and every other value to Left.
        /// </summary>
        public PrintheadSideEnum GetPrintheadSide(int headIndex1based)
        {
            string prop = string.Format("{0}_head{1}", "conveyor_direction", headIndex1based);
            string value = GetProperty(PRINT_CONFIGURATION_SECTION, prop, "R-L");
            if (value.Equals("L-R", StringComparison.OrdinalIgnoreCase))
                return PrintheadSideEnum.Right;
            else
                return PrintheadSideEnum.Left;
        }

        /// <summary>
        /// Enum.TryParse ignores case, so the stored lowercased name such as "modified" parses
        /// back; an empty or unknown value gives Unknown.
        /// </summary>
        public ModifiedStatusEnum GetConfigModifiedStatus()
        {
            ModifiedStatusEnum status = ModifiedStatusEnum.Unknown;
            string flag = GetProperty(FILE_SPECIFICATION_SECTION, "status", string.Empty);
            if (!Enum.TryParse<ModifiedStatusEnum>(flag, true, out status))
            {
                status = ModifiedStatusEnum.Unknown;
            }
            return status;
        }

        /// <summary>
        /// Known statuses write a prefixed local timestamp and the lowercased status name through
        /// SetProperty, so listeners can be told; Unknown removes both properties instead.
        /// </summary>
        public void SetConfigModifiedStatus(ModifiedStatusEnum status)
        {
            if (status == ModifiedStatusEnum.Modified || status == ModifiedStatusEnum.Synchronized || status == ModifiedStatusEnum.ForceUpdate)
            {
                string tt = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                SetProperty(FILE_SPECIFICATION_SECTION, "timestamp", "Orion@" + tt);
                SetProperty(FILE_SPECIFICATION_SECTION, "status", status.ToString().ToLowerInvariant());
            }
            else
            {
                RemoveProperty(FILE_SPECIFICATION_SECTION, "timestamp");
                RemoveProperty(FILE_SPECIFICATION_SECTION, "status");
            }
        }

        /// <summary>
        /// Same stamping as SetConfigModifiedStatus, but done straight on a file, which is loaded
        /// and saved again. Any exception, including one from a file with no File Specification
        /// section, is swallowed and gives false.
        /// </summary>
        public static bool SetConfigFileModifiedStatus(String file, ModifiedStatusEnum status)
        {
            bool isOK = false;
            XmlSetting config = null;
            try
            {
                config = new XmlSetting();
                config.SectionIDAttributeName = "name";
                config.Load(file, true);
                PropertyList printSec = config.GetItem(FILE_SPECIFICATION_SECTION);
                if (status == ModifiedStatusEnum.Modified || status == ModifiedStatusEnum.Synchronized || status == ModifiedStatusEnum.ForceUpdate)
                {
                    string tt = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    printSec.SetProperty("timestamp", "Orion@" + tt);
                    printSec.SetProperty("status", (status.ToString().ToLowerInvariant()));
                }
                else
                {
                    printSec.RemoveProperty("timestamp");
                    printSec.RemoveProperty("status");
                }
                config.Save(file);
                isOK = true;
            }
            catch { }
            return isOK;
        }

        /// <summary>
        /// The loaded configuration, whose sections are the PropertyLists that all the property
        /// helpers read and write.
        /// </summary>
        private XmlSetting _configuration = new XmlSetting("section", "prop", "name");
        /// <summary>
        /// Filled only by GetFontList and Copy; read by FontList and
        /// IsBitmapFontAvailableOnPrinter.
        /// </summary>
        private List<IFont> _fontList = new List<IFont>();

        public void Reset()
        {
            _configuration.Reset();
            _fontList.Clear();
        }

        /// <summary>
        /// Resets first so nothing from this model remains, then copies the source configuration
        /// and adds the source's font objects to this list.
        /// </summary>
        public void Copy(PrinterConfigurationModel source)
        {
            Reset();
            _configuration.Copy(source._configuration);
            _fontList.AddRange(source._fontList);
        }

        /// <summary>
        /// Only combine_bags and count_drops are compared; count_drops counts as true when unset on
        /// either side.
        /// </summary>
        public bool IsInkSystemConfigurationModified(PrinterConfigurationModel source)
        {
            // we need to check InkCombineBags and count_drops only
            if ((InkCombineBags != source.InkCombineBags) ||
                (GetBoolProperty(INK_SYSTEM_CONFIGURATION_SECTION, "count_drops", true) != source.GetBoolProperty(INK_SYSTEM_CONFIGURATION_SECTION, "count_drops", true)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Walks the source's sections and compares only Network and Print Configuration against
        /// this model's sections of the same name. A section the source has with properties but
        /// this model lacks counts as modified; sections this model has that the source lacks are
        /// not examined. The ink comparison is added only when the ink system is configurable.
        /// </summary>
        public bool IsConfigurationModified(PrinterConfigurationModel source, bool inkSystemConfigurable)
        {
            string[] praseSections = new string[] { NETWORK_CONFIGURATION_SECTION, PRINT_CONFIGURATION_SECTION };
            foreach (PropertyList sec in source._configuration.Sections)
            {
                foreach (string praseSec in praseSections)
                {
                    if (sec.Id.Equals(praseSec, StringComparison.OrdinalIgnoreCase))
                    {
                        PropertyList thisSec = _configuration.GetItem(sec.Id);
                        if (thisSec != null)
                        {
                            if (!thisSec.ContainsSameProperties(sec))
                                return true;
                        }
                        else
                        {
                            if (sec.Properties.Count > 0)
                                return true;
                        }
                        // A source section matches at most one of the compared names, so the inner
                        // loop stops at the first match.
                        break;
                    }
                }
            }
            if (inkSystemConfigurable)
            {
                return IsInkSystemConfigurationModified(source);
            }
            return false;
        }

        public List<PropertyList> Sections
        {
            get { return _configuration.Sections; }
        }

        /// <summary>
        /// Like the other typed getters: a missing section returns defaultValue, otherwise the
        /// section applies its own parsing and default.
        /// </summary>
        public int GetIntProperty(String sectionID, String propName, int defaultValue)
        {
            int ret = defaultValue;
            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec != null)
            {
                ret = sec.GetIntProperty(propName, defaultValue);
            }
            return ret;
        }

        public decimal GetDecProperty(String sectionID, String propName, int defaultValue)
        {
            decimal ret = defaultValue;
            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec != null)
            {
                ret = sec.GetDecProperty(propName, defaultValue);
            }
            return ret;
        }

        public double GetDoubleProperty(String sectionID, String propName, double defaultValue)
        {
            double ret = defaultValue;
            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec != null)
            {
                ret = sec.GetDoubleProperty(propName, defaultValue);
            }
            return ret;
        }

        public bool GetBoolProperty(String sectionID, String propName, bool defaultValue)
        {
            bool ret = defaultValue;
            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec != null)
            {
                ret = sec.GetBoolProperty(propName, defaultValue);
            }
            return ret;
        }

        public String GetProperty(String sectionID, String propName, String defaultValue)
        {
            String ret = defaultValue;

            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec != null)
            {
                ret = sec.GetProperty(propName, defaultValue);
            }
            return ret;
        }

        /// <summary>
        /// Creates the section if needed and writes the value without raising the event. It returns
        /// null when the section was just created, otherwise the previous value, or an empty string
        /// if the property was absent.
        /// </summary>
        private String SetPropertySilent(String sectionID, String propName, Object propValue)
        {
            String oldValue = null;
            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec == null)
            {
                sec = _configuration.AddItem(sectionID);
            }
            else
            {
                oldValue = sec.GetProperty(propName, string.Empty);
            }
            sec.SetProperty(propName, propValue);
            return oldValue;
        }

        /// <summary>
        /// Writes, then raises the event with the old value and propValue's text; propValue must
        /// not be null, since ToString is called on it.
        /// </summary>
        public void SetProperty(String sectionID, String propName, Object propValue)
        {
            String oldValue = SetPropertySilent(sectionID, propName, propValue);
            NotifyPropertiesChanged(this, sectionID, propName, oldValue, propValue.ToString());
        }

        /// <summary>
        /// False when either the section or the property is missing.
        /// </summary>
        public bool ExistProperty(String sectionID, String propName)
        {
            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec != null)
                return sec.Exists(propName);
            return false;
        }

        public void RemoveProperty(String sectionID, String propName)
        {
            PropertyList sec = _configuration.GetItem(sectionID);
            if (sec != null)
            {
                sec.RemoveProperty(propName);
            }
        }

        public void RemoveSection(String sectionID)
        {
            _configuration.RemoveItem(sectionID);
        }

        public PropertyList GetSection(String sectionID)
        {
            return _configuration.GetItem(sectionID);
        }

        /// <summary>
        /// Loads the file, rewrites some print settings into one form and then rebuilds the font
        /// list; any exception in these steps gives false.
        /// </summary>
        public bool Load(string configFile)
        {
            try
            {
                _configuration.Load(configFile, true);
                PropertyList printSec = GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
                if (printSec != null)
                {
                    // fix print_clock_source
                    string propName = "print_clock_source";
                    if (printSec.Exists(propName))
                    {
                        string clock = printSec.GetProperty(propName, string.Empty);
                        string clockName = "None";
                        if (clock.StartsWith("E", StringComparison.OrdinalIgnoreCase))
                            clockName = "Encoder";
                        else if (clock.StartsWith("I", StringComparison.OrdinalIgnoreCase))
                            clockName = "Internal";
                        else if (clock.StartsWith("N", StringComparison.OrdinalIgnoreCase))
                            clockName = "None";
                        printSec.SetProperty(propName, clockName);
                    }

                    // fix distance_to_trigger
                    int numOfHeads = GetIntProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "heads", 1);
                    for (int headIndex1based = 1; headIndex1based <= numOfHeads; headIndex1based++)
                    {
                        propName = PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", headIndex1based);
                        if (printSec.Exists(propName))
                        {
                            double v1 = printSec.GetDoubleProperty(propName, -1);
                            if (v1 >= 0)
                            {
                                printSec.SetProperty(propName, GeneralUtility.DoubleToString(v1, 3));
                            }
                        }
                    }
                }
                // Runs after the section fixes, reading the Font Information section of the
                // configuration just loaded.
                GetFontList();
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns true on success; a failure is thrown again as a new exception carrying the
        /// original as its inner exception.
        /// </summary>
        public bool Save(string configFile)
        {
            try
            {
                _configuration.Save(configFile);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Expects a Font Information section; Load's catch turns its absence into a false result.
        /// </summary>
        private void GetFontList()
        {
            _fontList.Clear();
            PropertyList sec = _configuration.GetItem(PrinterConfigurationModel.FONT_INFORMATION_SECTION);
            foreach (KeyValuePair<string, string> prop in sec.Properties)
            {
                // Only values of the form "source=<type>;..." with at least one ';' are used; the
                // text after "source=" up to the first ';' is parsed as a FontTypeEnum, ignoring
                // case.
                if (prop.Value.StartsWith("source="))
                {
                    string[] ss = prop.Value.Split(';');
                    if (ss.Length > 1)
                    {
                        string sourceStr = ss[0].Substring(7);
                        FontTypeEnum fontType;
                        if (Enum.TryParse<FontTypeEnum>(sourceStr, true, out fontType))
                        {
                            // The property key is the font name given to the font manager; fonts
                            // it cannot resolve are skipped.
                            IFont f = Host.FontManagerInstance.GetFont(prop.Key, fontType);
                            if (f != null)
                            {
                                _fontList.Add(f);
                            }
                        }
                    }
                }
            }
            // Sorted with the font manager's sorter, so FontList returns fonts in that order.
            _fontList.Sort(new FontManager.FontSorter());
        }
    }
}
