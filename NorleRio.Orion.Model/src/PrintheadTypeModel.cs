/*
 * Holds one printhead type's configuration as a PropertyList and exposes it as typed values.
 * LoadData copies a list in, then parses the category, geometry, resolution and container tables
 * into fields, while most other properties are read back from the list on each access. The
 * vertical resolution is derived from jet count and orifice height, and the serial-number pattern
 * is compiled last. The cached fields and IsValidSerialNo therefore only hold data after LoadData,
 * Copy or the list constructor has run. SaveData hands back a copy of the list rather than the
 * live one.
 */
using System;
using System.Collections.Generic;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public class PrintheadTypeModel
    {
        public const String PROPNAME_ALWAYSEXTERNALCONTROL = "AlwaysExternalControl";

        // Variables
        private PropertyList _properties;
        private PrinterCategoryEnum _printerCategory;
        private String _displayName;
        private String _folderName;

        private float _width;
        private float _height;
        private float _orificeBoxHeight;
        private float _orificeBoxOffsetY;
        private float _orificeHeight;
        private float _orificeOffsetX;
        private float _orificeOffsetY;
        private int _orificeCount;
        private int _stitchLineJets = 0;

        private bool _maxSpeedAlert;

        private int _jetCount;
        private float _dpiX;
        private float _dpiY;

        /// <summary>
        /// Prefers the dot-size list and uses the plain list only when the dot-size string is null
        /// or empty. Each comma-separated entry is parsed to an int, one result per entry.
        /// </summary>
        public static int[] ParseDropsPerMLList(String dropsPerML, String dropsPerMLDotSize)
        {
            String dotSize = dropsPerMLDotSize;
            if (dropsPerMLDotSize == null || dropsPerMLDotSize == String.Empty)
                dotSize = dropsPerML;

            // Empty entries are dropped before parsing: "100,,abc" gives two entries, and the
            // result is [100, 0].
            String[] strDropsPerMLs = dotSize.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int[] drops = new int[strDropsPerMLs.Length];
            for (int i = 0; i < strDropsPerMLs.Length; i++)
            {
                // An entry that fails to parse keeps its position with the value 0, so indexes
                // still line up with the source list.
                if (!GeneralUtility.TryParseStringToInt32(strDropsPerMLs[i], out drops[i]))
                    drops[i] = 0;
            }
            return drops;
        }

        /// <summary>
        /// Sizes and prices are parallel arrays of equal length, matched by index. LoadData always
        /// fills them, with a single default entry when no size parses.
        /// </summary>
        private int[] _containerSize = null;
        private float[] _containerPrice = null;
        private int[] _makeupContainerSize = null;
        private float[] _makeupContainerPrice = null;

        /// <summary>
        /// Compiled by LoadData from SNFormat wrapped in ^ and $, so a serial number must match the
        /// whole pattern.
        /// </summary>
        private System.Text.RegularExpressions.Regex _snFormat = null;
        private String _snStartWith = null;

        /// <summary>
        /// Parsed lazily by GetOverlayDisplay on its first call, then reused on later calls.
        /// </summary>
        private int[] _overlayDisplay = null;

        // Constructors
        public PrintheadTypeModel()
        {
            _properties = new PropertyList();
        }

        /// <summary>
        /// Runs the default constructor first so _properties exists before LoadData copies into it.
        /// </summary>
        public PrintheadTypeModel(PropertyList properties) : this()
        {
            LoadData(properties);
        }

        // Public properties
        public String Id { get { return _properties.Id; } }
        /// <summary>
        /// Falls back to Id when the list has no Name entry.
        /// </summary>
        public String DisplayName { get { return _displayName; } }

        public String FolderName { get { return _folderName; } }
        public String NewId { get { return _properties.GetProperty("NewId", String.Empty); } }

        /// <summary>
        /// A head count of at least one is assumed when unset. MaxHeadCount defaults to 0.
        /// </summary>
        public int MinHeadCount { get { return _properties.GetIntProperty("MinHeadCount", 1); } }
        public int MaxHeadCount { get { return _properties.GetIntProperty("MaxHeadCount", 0); } }
        public bool AllHeadsAsOne { get { return _properties.GetBoolProperty("AllHeadsAsOne", false); } }
        public bool SameElementMargin { get { return _properties.GetBoolProperty("SameElementMargin", false); } }
        public bool SupportPurgeCount { get { return _properties.GetBoolProperty("PurgeCount", false); } }

        public int OffsetJets { get { return _properties.GetIntProperty("OffsetJets", 0); } }

        /// <summary>
        /// Index is 1-based. With OverlayDisplay "2;5", index 1 returns 2, index 2 returns 5, and
        /// index 0 or 3 returns 0.
        /// </summary>
        public int GetOverlayDisplay(int index)
        {
            if (_overlayDisplay == null)
            {
                string strDisplay = _properties.GetProperty("OverlayDisplay", "");
                if (String.IsNullOrEmpty(strDisplay))
                    _overlayDisplay = new int[0];
                else
                {
                    // Empty entries are kept here, so "2;;5" yields three slots with 0 in the
                    // middle.
                    string[] display = strDisplay.Split(new char[] { ';' });
                    _overlayDisplay = new int[display.Length];
                    for (int i = 0; i < display.Length; i++)
                    {
                        if (!int.TryParse(display[i], out _overlayDisplay[i]))
                            _overlayDisplay[i] = 0;
                    }
                }
            }
            if (index >= 1 && index <= _overlayDisplay.Length)
                return _overlayDisplay[index - 1];
            return 0;
        }

        public int Jets { get { return _jetCount; } }
        public int XHitsMax { get { return _properties.GetIntProperty("XHitsMax", 4); } }

        public float Width { get { return _width; } }
        public float Height { get { return _height; } }
        public float OrificeBoxHeight { get { return _orificeBoxHeight; } }
        public float OrificeBoxOffsetY { get { return _orificeBoxOffsetY; } }
        public float OrificeHeight { get { return _orificeHeight; } }
        public float OrificeOffsetX { get { return _orificeOffsetX; } }
        public float OrificeOffsetY { get { return _orificeOffsetY; } }
        public int OrificeCount { get { return _orificeCount; } }
        public float DpiX { get { return _dpiX; } }
        public float DpiY { get { return _dpiY; } }

        public PrinterCategoryEnum PrinterCategory { get { return _printerCategory; } }
        public int MaxColumn { get { return _properties.GetIntProperty("MaxColumn", 0);} }
        public bool SupportSplitElement { get { return _properties.GetBoolProperty("SplitElement", false); } }
        public bool MaxSpeedAlert { get { return _maxSpeedAlert; } }

        public Boolean IsInkJetPrinthead() { return PrinterCategory == PrinterCategoryEnum.InkJet; }
        /// <summary>
        /// True for CIJ as well as DOD, so CIJ heads also pass every DOD check.
        /// </summary>
        public Boolean IsDODPrinthead() { return PrinterCategory == PrinterCategoryEnum.DOD || PrinterCategory == PrinterCategoryEnum.CIJ; }
        public Boolean IsCIJPrinthead() { return PrinterCategory == PrinterCategoryEnum.CIJ; }

        // Container size and price list
        public int DefaultContainerSize { get { return (_containerSize != null && _containerSize.Length > 0) ? _containerSize[0] : 0; } }
        public int[] SupportedContainerSize { get { return _containerSize; } }
        public float[] SupportedContainerPrice { get { return _containerPrice; } }

        /// <summary>
        /// Linear search returning the price paired with the first matching size; a size not in the
        /// list gives 0.
        /// </summary>
        public float GetDefaultContainerPrice(int size)
        {
            for (int i = 0; i < _containerSize.Length; i++)
            {
                if (_containerSize[i] == size)
                    return _containerPrice[i];
            }
            return 0.0f;
        }

        /// <summary>
        /// The first listed makeup size is the default, or 0 when the list is null or empty.
        /// </summary>
        public int DefaultMakeupContainerSize { get { return (_makeupContainerSize != null && _makeupContainerSize.Length > 0) ? _makeupContainerSize[0] : 0; } }
        public int[] SupportedMakeupContainerSize { get { return _makeupContainerSize; } }
        public float[] SupportedMakeupContainerPrice { get { return _makeupContainerPrice; } }

        /// <summary>
        /// Same lookup as GetDefaultContainerPrice, over the makeup tables.
        /// </summary>
        public float GetDefaultMakeupContainerPrice(int size)
        {
            for (int i = 0; i < _makeupContainerSize.Length; i++)
            {
                if (_makeupContainerSize[i] == size)
                    return _makeupContainerPrice[i];
            }
            return 0.0f;
        }

        public float MakeupMLPerHour { get { return _properties.GetFloatProperty("MakeupMLPerHour", 0); } }
        /// <summary>
        /// Defaults to true, so ink level is reported unless the property turns it off.
        /// </summary>
        public Boolean SupportInkLevel { get { return GetBoolProperty("SupportInkLevel", true); } }

        private String HeadTemperatureLimit { get { return GetProperty("HeadTemperatureLimit", String.Empty); } }
        private String InkSystemFileName { get { return GetProperty("InkSystemFile", String.Empty); } }

        /// <summary>
        /// Re-parses DotsPerML on every access through InkDropsPerML.
        /// </summary>
        public Boolean InkDropsPerMLAvailable
        {
            get
            {
                int[] dpmls = InkDropsPerML;
                return dpmls != null && dpmls.Length > 0;
            }
        }

        public int[] RunningDpiXList
        {
            get
            {
                String dpiXs = _properties.GetProperty("RunningDpiXList", String.Empty);
                // Without an explicit list, the rounded DpiX value is the only running resolution.
                if (String.IsNullOrEmpty(dpiXs)) dpiXs = ((int)Math.Round(_dpiX)).ToString();
                // Entries that fail to parse are given 0, the default passed here.
                return GeneralUtility.DelimitedStringToIntArray(dpiXs, ",", 0);
            }
        }

        public int MaxSpeed { get { return _properties.GetIntProperty("MaxSpeed", 0); } }

        /// <summary>
        /// Entries are separated by ';' and have the form "type:file". An entry whose prefix
        /// matches inkType wins. Otherwise the first entry with no colon serves as the fallback,
        /// and an empty string is returned when neither exists.
        /// </summary>
        public string GetInkSystemFileName(string inkType)
        {
            String fileName = String.Empty;
            String[] InkSystemFileNames = InkSystemFileName.Split(new Char[] { ';' });
            foreach (string name in InkSystemFileNames)
            {
                if (name.StartsWith(inkType + ":"))
                {
                    // Removes the first two characters, which is the prefix for a one-character
                    // type: "A:ink.xml" gives "ink.xml".
                    fileName = name.Substring(2).Trim();
                    break;
                }
            }
            if (String.IsNullOrEmpty(fileName))
            {
                foreach (string name in InkSystemFileNames)
                {
                    if (name.IndexOf(":") < 0)
                    {
                        fileName = name.Trim();
                        break;
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Returns the three comma-separated values of the entry matching inkType. A missing entry,
        /// or one that does not yield exactly three values, returns null.
        /// </summary>
        public float[] GetHeadTemperatureLimit(String inkType)
        {
            float[] tempLimit = null;
            String[] tempLimitList = HeadTemperatureLimit.Split(new Char[] { ';' });
            String tempLimitStr = String.Empty;
            foreach (string temps in tempLimitList)
            {
                if (temps.StartsWith(inkType + ":"))
                {
                    tempLimitStr = temps.Substring(2).Trim();
                    break;
                }
            }
            if (!String.IsNullOrEmpty(tempLimitStr))
            {
                // Values that fail to parse are given -100, the default passed here.
                tempLimit = GeneralUtility.DelimitedStringToFloatArray(tempLimitStr, ",", -100.0f);
                if (tempLimit.Length != 3) tempLimit = null;
            }
            return tempLimit;
        }

        public int[] InkDropsPerML
        {
            get
            {
                String dotsPerML = _properties.GetProperty("DotsPerML", String.Empty);
                // The same string is passed for both arguments, so the dot-size fallback in
                // ParseDropsPerMLList has no separate effect here.
                return ParseDropsPerMLList(dotsPerML, dotsPerML);
            }
        }

        public String SNFormat { get { return _properties.GetProperty("SNFormat", String.Empty); } }
        public String SNStartWith { get { return _snStartWith; } }
        public String SNSampleFormat { get { return _properties.GetProperty("SNSampleFormat", String.Empty); } }
        public String FWVersionFlag { get { return _properties.GetProperty("FWVersionFlag", String.Empty); } }
        public int StitchLineJets { get { return _stitchLineJets; } }
        public int HeadSpacingMax { get { return _properties.GetIntProperty("HeadSpacingMax", 25); } }

        /// <summary>
        /// The comparison ignores case. With InkSystem absent or holding another value, both
        /// IsPassiveInkSystem and IsActiveInkSystem are false.
        /// </summary>
        public bool IsPassiveInkSystem { get { return _properties.GetProperty("InkSystem", String.Empty).Equals("Passive", StringComparison.OrdinalIgnoreCase); } }
        public bool IsActiveInkSystem { get { return _properties.GetProperty("InkSystem", String.Empty).Equals("Active", StringComparison.OrdinalIgnoreCase); } }
        public bool DisableSpitMode { get { return _properties.GetBoolProperty("DisableSpitMode", false); } }

        public bool PreBuildAlwaysOn { get { return _properties.GetBoolProperty("PreBuildAlwaysOn", false); } }

        public bool EnableConfigure { get { return _properties.GetBoolProperty("EnableConfigure", true); } }
        public bool EnableRepeatPrint { get { return _properties.GetBoolProperty("EnableRepeatPrint", true); } }

        /// <summary>
        /// -1 is returned when no barcode limit is configured.
        /// </summary>
        public int BarcodeMinNB { get { return _properties.GetIntProperty("BCMinNB", -1); } }
        public int BarcodeMaxNB { get { return _properties.GetIntProperty("BCMaxNB", -1); } }

        public String ProductLogo { get { return _properties.GetProperty("ProductLogo", String.Empty); } }
        public Boolean OperatorPasscodePreset { get { return _properties.GetBoolProperty("OperatorPasscode", false); } }

        public float EncoderDivierFactor { get { return _properties.GetFloatProperty("EncoderDividerFactor", 1.0f); } }
        public float RepeatModeGap { get { return _properties.GetFloatProperty("RepeatModeGap", 0.0f); } }

        /// <summary>
        /// Rounds to the nearest integer, then up to the next multiple of 5. For example, 301.6
        /// becomes 302, then (302 + 4) / 5 * 5 = 305, while 300 stays 300.
        /// </summary>
        public int GetPrettyDpiX(float dpiX)
        {
            return ((int)Math.Round((double)dpiX) + 4) / 5 * 5;
        }

        public IList<String> SupportedSettings
        {
            get
            {
                // The list is upper-cased before parsing, so setting names compare independently
                // of the case used in the configuration.
                String settingList = _properties.GetProperty("Settings", String.Empty).ToUpperInvariant();
                return PrinterTypeModel.ParseSettings(settingList);
            }
        }

        public IList<String> SupportedControllerSettings
        {
            get
            {
                String ctrlSettingList = _properties.GetProperty("ControllerSettings", String.Empty).ToUpperInvariant();
                return PrinterTypeModel.ParseSettings(ctrlSettingList);
            }
        }

        public PrinterTypeModel.ReloadConfigFromMessageEnum ReloadConfigFromMessage
        {
            get {
                PrinterTypeModel.ReloadConfigFromMessageEnum reload = PrinterTypeModel.ReloadConfigFromMessageEnum.No;
                // A missing property yields "No", and any text that Enum.TryParse rejects also
                // falls back to No.
                String strReload = _properties.GetProperty("ReloadConfigFromMessage", PrinterTypeModel.ReloadConfigFromMessageEnum.No.ToString());
                if (!Enum.TryParse<PrinterTypeModel.ReloadConfigFromMessageEnum>(strReload, out reload))
                {
                    reload = PrinterTypeModel.ReloadConfigFromMessageEnum.No;
                }

                return reload;
            }
        }

        // Public Methods
        public String GetProperty(String name, String defaultValue)
        {
            return _properties.GetProperty(name, defaultValue);
        }

        public Boolean GetBoolProperty(String name, Boolean defaultValue)
        {
            return _properties.GetBoolProperty(name, defaultValue);
        }

        /// <summary>
        /// The prefix test runs on the raw string and ignores case. The pattern test runs on the
        /// trimmed, upper-cased string, so SNFormat must describe upper-case text. An empty
        /// SNStartWith lets any non-empty serial number reach the pattern test.
        /// </summary>
        public Boolean IsValidSerialNo(String serialNo)
        {
            if (!String.IsNullOrEmpty(serialNo) &&
                serialNo.StartsWith(_snStartWith, StringComparison.OrdinalIgnoreCase))
            {
                String sn = serialNo.Trim().ToUpperInvariant();
                if (_snFormat.IsMatch(sn))
                {
                    return true;
                }
            }
            return false;
        }

        public PropertyList Properties { get { return _properties; } }

        public override string ToString()
        {
            return _displayName;
        }
        
        /// <summary>
        /// Clears only the category and the property list; the other cached fields keep their
        /// values until LoadData assigns them again.
        /// </summary>
        public void Reset()
        {
            _printerCategory = PrinterCategoryEnum.Unknown;
            _properties.Reset();
        }

        /// <summary>
        /// Overwrites this instance entirely with the other item's data, rebuilding every cached
        /// field.
        /// </summary>
        public void Copy(PrintheadTypeModel item)
        {
            LoadData(item._properties);
        }

        public void LoadData(PropertyList properties)
        {
            // The list is reset before the copy, so no key from earlier data survives.
            Reset();

            _properties.Copy(properties);
           
            String categoryStr = _properties.GetProperty("Category");
            if (categoryStr != null && categoryStr.Length > 0)
            {
                // Enum.Parse throws when the name does not match a PrinterCategoryEnum member. An
                // absent or empty Category leaves the value Unknown, as set by Reset.
                _printerCategory = (PrinterCategoryEnum)Enum.Parse(typeof(PrinterCategoryEnum), categoryStr);
            }

            _displayName = _properties.GetProperty("Name", Id);
            _folderName = _properties.GetProperty("FolderName", String.Empty);

            _jetCount = _properties.GetIntProperty("JetCount", 128);
            _width = _properties.GetFloatProperty("Width", 1.854f);
            _height = _properties.GetFloatProperty("Height", 2.87f);
            _orificeHeight = _properties.GetFloatProperty("OrificeHeight", 0.68f);
            _orificeOffsetX = _properties.GetFloatProperty("BottomOrificeOffsetX", 1.364f);
            _orificeOffsetY = _properties.GetFloatProperty("BottomOrificeOffsetY", 0.59f);
            // Must follow the orifice reads: the box height and box offset default to the orifice
            // height and offset just read.
            _orificeBoxHeight = _properties.GetFloatProperty("OrificeBoxHeight", _orificeHeight);
            _orificeBoxOffsetY = _properties.GetFloatProperty("OrificeBoxOffsetY", _orificeOffsetY);
            _orificeCount = _properties.GetIntProperty("OrificeCount", 1);
            // A DpiX of 0 means unset, and UpdateDpi then substitutes the derived vertical
            // resolution.
            _dpiX = _properties.GetFloatProperty("DpiX", 0.0f);
            _dpiY = _properties.GetFloatProperty("DpiY", 0.0f);
            _stitchLineJets = _properties.GetIntProperty("StitchLineJets", 0);

            _snStartWith = _properties.GetProperty("SNStartWith", String.Empty);
            _maxSpeedAlert = _properties.GetBoolProperty("MaxSpeedAlert", false);

            // Load container information.
            String[] containerSize = _properties.GetProperty("ContainerSize", "").Split(new Char[] { ',' });
            // Prices are matched by position to the size list.
            String[] containerPrice = _properties.GetProperty("ContainerPrice", "").Split(new Char[] { ',' });
            // Two passes are used: this first pass only counts the sizes that parse, so the arrays
            // can be allocated at their exact length.
            int count = 0;
            for (int i = 0; i < containerSize.Length; i++)
            {
                int k;
                if (GeneralUtility.TryParseStringToInt32(containerSize[i], out k))
                    count++;
            }
            // With no parseable size, including an empty property, a single 750 container priced
            // 24.92 is used.
            if (count == 0)
            {
                _containerSize = new int[] { 750 };
                _containerPrice = new float[] { 24.92f };
            }
            else
            {
                _containerSize = new int[count];
                _containerPrice = new float[count];
                count = 0;
                for (int i = 0; i < containerSize.Length; i++)
                {
                    // A failed parse does not advance count, so the slot it wrote is overwritten
                    // by the next valid size.
                    if (GeneralUtility.TryParseStringToInt32(containerSize[i], out _containerSize[count]))
                    {
                        // Prices are matched by the raw position i, not the compacted index. Sizes
                        // "500,x,1000" with prices "10,20" give sizes [500, 1000] and prices [10,
                        // 300], because position 2 has no price.
                        if (i >= containerPrice.Length || !GeneralUtility.TryParseStringToFloat(containerPrice[i], ref _containerPrice[count]))
                            _containerPrice[count] = 300f;
                        count++;
                    }
                }
            }

            // Load makeup container information.
            containerSize = _properties.GetProperty("MakeupContainerSize", "").Split(new Char[] { ',' });
            containerPrice = _properties.GetProperty("MakeupContainerPrice", "").Split(new Char[] { ',' });
            // The makeup tables follow the same two-pass scheme, defaulting to a single 750
            // container priced 19.5.
            count = 0;
            for (int i = 0; i < containerSize.Length; i++)
            {
                int k;
                if (GeneralUtility.TryParseStringToInt32(containerSize[i], out k))
                    count++;
            }
            if (count == 0)
            {
                _makeupContainerSize = new int[] { 750 };
                _makeupContainerPrice = new float[] { 19.5f };
            }
            else
            {
                _makeupContainerSize = new int[count];
                _makeupContainerPrice = new float[count];
                count = 0;
                for (int i = 0; i < containerSize.Length; i++)
                {
                    if (GeneralUtility.TryParseStringToInt32(containerSize[i], out _makeupContainerSize[count]))
                    {
                        // A missing or unparseable makeup price becomes 19.5.
                        if (i >= containerPrice.Length || !GeneralUtility.TryParseStringToFloat(containerPrice[i], ref _makeupContainerPrice[count]))
                            _makeupContainerPrice[count] = 19.5f;
                        count++;
                    }
                }
            }

            // Must follow the jet count, orifice height and DpiX reads, because it derives the
            // resolution from them.
            UpdateDpi();

            // Built last from the loaded SNFormat; an empty format yields "^$", which only an
            // empty trimmed string matches.
            _snFormat = new System.Text.RegularExpressions.Regex(String.Format("^{0}$", SNFormat));
        }

        /// <summary>
        /// The caller gets an independent list, so edits to it do not change this model.
        /// </summary>
        public PropertyList SaveData()
        {
            PropertyList properties = new PropertyList();
            properties.Copy(_properties);
            return properties;
        }

        //-----------------------------------------------------------------------------
        // Private methods
        //-----------------------------------------------------------------------------
        private void UpdateDpi()
        {
            // Replaces any loaded DpiY with jets per unit of orifice height, rounded to one
            // decimal. For example, 128 / 0.68 = 188.2; with DpiX unset, DpiX becomes 188.2 too.
            _dpiY = (float)Math.Round((double)_jetCount / (double)_orificeHeight, 1);
            if (_dpiX == 0.0f) _dpiX = _dpiY;
        }
    }
}
