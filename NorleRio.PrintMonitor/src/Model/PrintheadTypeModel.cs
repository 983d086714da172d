/*
 * Wraps a PropertyList of named settings for one head type and turns them into typed values for
 * callers. The PropertyList constructor or LoadData must run before the cached geometry, dpi,
 * container and serial members mean anything: a default-constructed instance has null container
 * arrays, a null serial pattern and a null prefix, so GetDefaultContainerPrice or IsValidSerialNo
 * would throw on it. LoadData resets the model, copies the incoming list, reads the cached values
 * in dependency order, and then derives dpi and compiles the serial pattern. SaveData returns a
 * new list filled from this one, and Copy reloads from another instance's list.
 */
using System;
using System.Collections.Generic;

using System.Text.RegularExpressions;

using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Describes one printhead type from a property list. Geometry, dpi, container sizes and
    /// prices, and the serial number pattern are cached in fields by LoadData; the other values are
    /// read from the properties on each access.
    /// </summary>
    public class PrintheadTypeModel
    {
        public const String PROPNAME_ALWAYSEXTERNALCONTROL = "AlwaysExternalControl";

        #region statuc functions
        //Return int array of drops per ml parsed from string with delimeter of ,
        public static int[] ParseDropsPerMLList(String dropsPerML, String dropsPerMLDotSize)
        {
            // The dot-size list wins over the plain list when it is non-empty. An entry that is
            // not a number becomes 0, so "100,x,300" gives {100, 0, 300}. A null plain list with
            // an empty dot-size list throws on Split.
            String list = dropsPerMLDotSize;
            if (null == dropsPerMLDotSize || dropsPerMLDotSize == string.Empty)
            {
                list = dropsPerML;
            }
            // RemoveEmptyEntries drops blank entries instead of turning them into zeros, so
            // "100,,300" gives {100, 300} and later positions shift down.
            String[] array = list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int[] drops = new int[array.Length];

            for (Int32 i = 0; i < array.Length; i++)
            {
                if (false == GeneralUtility.TryParseStringToInt32(array[i], out drops[i]))
                {
                    drops[i] = 0;
                }
            }
            return drops;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Only the list is created here. Every cached field keeps its language default (null, 0,
        /// false, Unknown) until LoadData fills it.
        /// </summary>
        public PrintheadTypeModel()
        {
            _properties = new PropertyList();
        }

        /// <summary>
        /// Chaining to this() matters because LoadData calls Reset and Copy on _properties, which
        /// must already exist.
        /// </summary>
        public PrintheadTypeModel(PropertyList properties)
            : this()
        {
            LoadData(properties);
        }
        #endregion

        #region public properties
        public String Id
        {
            // Id comes from the list itself rather than from a named property, and LoadData uses
            // it as the fallback display name.
            get { return _properties.Id; }
        }

        public String DisplayName
        {
            // Stays null until LoadData has run.
            get { return _displayName; }
        }

        public String FolderName
        {
            get { return _folderName; }
        }

        public String NewId
        {
            get { return _properties.GetProperty("NewId", String.Empty); }
        }

        public Int32 MaxHeadCount
        {
            get { return _properties.GetIntProperty("MaxHeadCount", 0); }
        }

        public bool AllHeadsAsOne
        {
            get { return _properties.GetBoolProperty("AllHeadsAsOne", false); }
        }

        public bool SameElementMargin
        {
            get { return _properties.GetBoolProperty("SameElementMargin", false); }
        }

        public bool SupportPurgeCount
        {
            get { return _properties.GetBoolProperty("PurgeCount", false); }
        }

        public Int32 OffsetJets
        {
            get { return _properties.GetIntProperty("OffsetJets", 0); }
        }

        /// <summary>
        /// index is 1-based. "5;x;7" parses once to {5, 0, 7}, so index 3 gives 7, and 0 or 4 give
        /// 0. The cache is never cleared, so LoadData after the first call keeps the old values.
        /// </summary>
        public Int32 GetOverlayDisplay(Int32 index)
        {
            if (_overlayDisplay == null)
            {
                String str_overlay = _properties.GetProperty("OverlayDisplay", "");
                if (String.IsNullOrEmpty(str_overlay))
                {
                    _overlayDisplay = new Int32[0];
                }
                else
                {
                    // Empty entries are kept rather than removed, so positions stay aligned with
                    // the 1-based index. For example, "5;;7" gives index 2 as 0 and index 3 as 7.
                    String[] displayArray = str_overlay.Split(new Char[] { ';' });
                    _overlayDisplay = new Int32[displayArray.Length];
                    for (Int32 i = 0; i < displayArray.Length; i++)
                    {
                        // Int32.TryParse already sets its out value to 0 on failure, so the
                        // explicit assignment below only makes that result visible.
                        if (false == Int32.TryParse(displayArray[i], out _overlayDisplay[i]))
                        {
                            _overlayDisplay[i] = 0;
                        }
                    }
                }
            }
            if (index >= 1 && index <= _overlayDisplay.Length)
            {
                return _overlayDisplay[index - 1];
            }
            return 0;
        }

        public Int32 Jets
        {
            get { return _jetCount; }
        }

        public Int32 XHitsMax
        {
            // A missing XHitsMax reads as 4, not 0, unlike most of the integer settings here.
            get { return _properties.GetIntProperty("XHitsMax", 4); }
        }

        public float Width
        {
            get { return _width; }
        }

        public float Height
        {
            get { return _height; }
        }

        public float OrificeBoxHeight
        {
            get { return _orificeBoxHeight; }
        }

        public float OrificeBoxOffsetY
        {
            get { return _orificeBoxOffsetY; }
        }

        public float OrificeHeight
        {
            get { return _orificeHeight; }
        }

        public float OrificeOffsetX
        {
            get { return _orificeOffsetX; }
        }

        public float OrificeOffsetY
        {
            get { return _orificeOffsetY; }
        }

        public Int32 OrificeCount
        {
            get { return _orificeCount; }
        }

        public float DpiX
        {
            get { return _dpiX; }
        }

        public Int32[] RunningDpiXList
        {
            get
            {
                // DpiX comes from LoadData, so a DpiX of 304.8 with no RunningDpiXList becomes the
                // text "305" before it is split.
                String dpiXs = _properties.GetProperty("RunningDpiXList", String.Empty);
                if (String.IsNullOrEmpty(dpiXs))
                    dpiXs = ((Int32)Math.Round(_dpiX)).ToString();
                // With no RunningDpiXList, the single computed DpiX is used as text.
                return GeneralUtility.DelimitedStringToIntArray(dpiXs, ",", 0);
            }
        }

        public float DpiY
        {
            get { return _dpiY; }
        }

        public PrinterCategoryEnum PrinterCategory
        {
            get { return _printerCategory; }
        }

        public Int32 MaxColumn
        {
            get { return _properties.GetIntProperty("MaxColumn", 0); }
        }

        public Int32 MaxSpeed
        {
            get { return _properties.GetIntProperty("MaxSpeed", 0); }
        }

        public bool SupportSplitElement
        {
            get { return _properties.GetBoolProperty("SplitElement", false); }
        }

        /// <summary>
        /// Max printing speed alert.
        /// </summary>
        public bool MaxSpeedAlert
        {
            get { return _maxSpeedAlert; }
        }

        public bool IsInkJetPrinthead()
        {
            // Before LoadData, or with no Category, the category is Unknown, so all three category
            // tests return false.
            return (this.PrinterCategory == PrinterCategoryEnum.InkJet);
        }

        public bool IsDODPrinthead()
        {
            // CIJ heads also count as DOD here.
            return (this.PrinterCategory == PrinterCategoryEnum.DOD || this.PrinterCategory == PrinterCategoryEnum.CIJ);
        }

        public bool IsCIJPrinthead()
        {
            return (this.PrinterCategory == PrinterCategoryEnum.CIJ);
        }

        public Int32 DefaultContainerSize
        {
            get
            {
                // After LoadData the array always holds at least one entry because of the 750
                // default, so this 0 is only reachable before LoadData.
                if (null == _containerSize || _containerSize.Length == 0)
                {
                    return 0;
                }
                return _containerSize[0];
            }
        }

        public Int32[] SupportedContainerSize
        {
            // Returns the cached array itself, so a caller that writes into it changes what this
            // model reports until the next LoadData.
            get { return _containerSize; }
        }

        public float[] SupportedContainerPrice
        {
            get { return _containerPrice; }
        }

        /// <summary>
        /// Returns the price paired with the first matching size, or 0 when the size is not
        /// supported.
        /// </summary>
        public float GetDefaultContainerPrice(Int32 size)
        {
            // LoadData builds _containerSize and _containerPrice with the same length, so index i
            // is valid in both arrays.
            for (Int32 i = 0; i < _containerSize.Length; i++)
            {
                if (_containerSize[i] == size)
                {
                    return _containerPrice[i];
                }
            }
            return 0;
        }

        public Int32 DefaultMakeupContainerSize
        {
            get
            {
                // As with the ink containers, LoadData always leaves at least one makeup size, so
                // 0 is only seen before loading.
                if (null == _makeupContainerSize || _makeupContainerSize.Length == 0)
                {
                    return 0;
                }
                return _makeupContainerSize[0];
            }
        }

        public Int32[] SupportedMakeupContainerSize
        {
            get { return _makeupContainerSize; }
        }

        public float[] SupportedMakeupContainerPrice
        {
            get { return _makeupContainerPrice; }
        }

        public float GetDefaultMakeupContainerPrice(Int32 size)
        {
            // Works the same way as GetDefaultContainerPrice over the makeup arrays. An
            // unsupported size returns 0, not the 19.5 default price.
            for (Int32 i = 0; i < _makeupContainerSize.Length; i++)
            {
                if (_makeupContainerSize[i] == size)
                {
                    return _makeupContainerPrice[i];
                }
            }
            return 0;
        }

        public float MakeupMLPerHour
        {
            get { return _properties.GetFloatProperty("MakeupMLPerHour", 0f); }
        }

        public Boolean SupportInkLevel
        {
            // Goes through the public GetBoolProperty wrapper, and a missing setting counts as
            // supported.
            get { return GetBoolProperty("SupportInkLevel", true); }
        }

        private String HeadTemperatureLimit
        {
            // Holds ';'-separated "type:low,mid,high" entries, read only by
            // GetHeadTemperatureLimit.
            get { return GetProperty("HeadTemperatureLimit", String.Empty); }
        }
        private String InkSystemFileName
        {
            get { return GetProperty("InkSystemFile", String.Empty); }
        }

        public bool InkDropsPerMLAvailable
        {
            get
            {
                // The DotsPerML text is parsed again on each call. An empty setting splits to no
                // entries, so this returns false.
                Int32[] dpmlList = InkDropsPerML;
                return null != dpmlList && dpmlList.Length > 0;
            }
        }

        /// <summary>
        /// Entries are "type:file" separated by ';'. Substring(2) assumes the type is one character
        /// long. When no entry matches, the first entry with no colon is the fallback.
        /// </summary>
        public String GetInkSystemFileName(String inkType)
        {
            String ret = String.Empty;
            // Empty entries are not removed. An empty setting yields the single entry "", which
            // has no colon, so the fallback loop picks it and the method returns "".
            String[] fileNames = InkSystemFileName.Split(new Char[] { ';' });
            foreach (String name in fileNames)
            {
                // For example, "A:a.xml;b.xml" gives "a.xml" for type "A". For type "B" nothing
                // matches, "A:a.xml" is skipped for its colon, and "b.xml" is returned.
                if (name.StartsWith(inkType + ":"))
                {
                    ret = name.Substring(2).Trim();
                    break;
                }
            }
            if (String.IsNullOrEmpty(ret))
            {
                foreach (String name in fileNames)
                {
                    if (name.IndexOf(":") < 0)
                    {
                        ret = name.Trim();
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns null unless the entry for the ink type holds exactly three comma-separated
        /// values. As in GetInkSystemFileName, the type is assumed to be one character long.
        /// </summary>
        public float[] GetHeadTemperatureLimit(String inkType)
        {
            float[] ret = null;
            // For example, "A:40,50,60;B:30,45,55" with type "B" selects "30,45,55", which is
            // split into three floats.
            String[] limits = HeadTemperatureLimit.Split(new Char[] { ';' });
            String value = String.Empty;
            foreach (String limit in limits)
            {
                if (limit.StartsWith(inkType + ":"))
                {
                    value = limit.Substring(2).Trim();
                    break;
                }
            }
            if (!String.IsNullOrEmpty(value))
            {
                ret = GeneralUtility.DelimitedStringToFloatArray(value, ",", -100f);
                // "A:40,50" yields two values and therefore null, the same result as a type with
                // no entry at all.
                if (ret.Length != 3)
                {
                    ret = null;
                }
            }
            return ret;
        }

        public Int32[] InkDropsPerML
        {
            get
            {
                // An empty or missing DotsPerML yields an empty array, which
                // InkDropsPerMLAvailable treats as unavailable.
                String str = _properties.GetProperty("DotsPerML", String.Empty);
                // The same string is passed as both lists, so DotsPerML is parsed as it stands.
                return PrintheadTypeModel.ParseDropsPerMLList(str, str);
            }
        }

        public String SNFormat
        {
            get { return _properties.GetProperty("SNFormat", String.Empty); }
        }

        public String SNStartWith
        {
            get { return _snStartWith; }
        }

        public String SNSampleFormat
        {
            get { return _properties.GetProperty("SNSampleFormat", String.Empty); }
        }

        public String FWVersionFlag
        {
            get { return _properties.GetProperty("FWVersionFlag", String.Empty); }
        }

        public Int32 StitchLineJets
        {
            get { return _stitchLineJets; }
        }

        public Int32 HeadSpacingMax
        {
            get { return _properties.GetIntProperty("HeadSpacingMax", 25); }
        }

        public Boolean IsPassiveInkSystem
        {
            // The comparison ignores case. Any value other than "Passive" or "Active" makes both
            // this and IsActiveInkSystem false.
            get { return _properties.GetProperty("InkSystem", String.Empty).Equals("Passive", StringComparison.OrdinalIgnoreCase); }
        }

        public Boolean IsActiveInkSystem
        {
            get { return _properties.GetProperty("InkSystem", String.Empty).Equals("Active", StringComparison.OrdinalIgnoreCase); }
        }

        public Boolean DisableSpitMode
        {
            get { return _properties.GetBoolProperty("DisableSpitMode", false); }
        }

        public Boolean PreBuildAlwaysOn
        {
            get { return _properties.GetBoolProperty("PreBuildAlwaysOn", false); }
        }

        public Boolean EnableConfigure
        {
            get { return _properties.GetBoolProperty("EnableConfigure", true); }
        }

        public Boolean EnableRepeatPrint
        {
            get { return _properties.GetBoolProperty("EnableRepeatPrint", true); }
        }

        public Int32 BarcodeMinNB
        {
            // Both barcode bounds read as -1 when their setting is absent.
            get { return _properties.GetIntProperty("BCMinNB", -1); }
        }

        public Int32 BarcodeMaxNB
        {
            get { return _properties.GetIntProperty("BCMaxNB", -1); }
        }

        public String ProductLogo
        {
            get { return _properties.GetProperty("ProductLogo", String.Empty); }
        }

        public bool OperatorPasscodePreset
        {
            get { return _properties.GetBoolProperty("OperatorPasscode", false); }
        }

        public float EncoderDivierFactor
        {
            // Divider factor defaults to 1 when the EncoderDividerFactor setting is missing.
            get { return _properties.GetFloatProperty("EncoderDividerFactor", 1f); }
        }

        public float RepeatModeGap
        {
            get { return _properties.GetFloatProperty("RepeatModeGap", 0f); }
        }

        /// <summary>
        /// Rounds to a whole number, then up to the next multiple of 10, e.g. 304.8 becomes 305,
        /// then 310.
        /// </summary>
        public Int32 GetPrettyDpiX(float dpiX)
        {
            Int32 dpi = (Int32)Math.Round(dpiX);
            // Adding 9 before integer division rounds up, while exact multiples stay put: 300
            // gives 309/10*10 = 300, and 301 gives 310. Math.Round uses banker's rounding here, so
            // 300.5 becomes 300 first.
            return ((dpi + 9) / 10 * 10);
        }

        public IList<String> SupportedSettings
        {
            get
            {
                // Upper-casing before ParseSettings means setting names are handed on in upper
                // case, whatever case the list stored.
                String settings = _properties.GetProperty("Settings", String.Empty).ToUpperInvariant();
                return PrinterTypeModel.ParseSettings(settings);
            }
        }

        public IList<String> SupportedControllerSettings
        {
            get
            {
                String settings = _properties.GetProperty("ControllerSettings", String.Empty).ToUpperInvariant();
                return PrinterTypeModel.ParseSettings(settings);
            }
        }

        public PrinterTypeModel.ReloadConfigFromMessageEnum ReloadConfigFromMessage
        {
            get
            {
                PrinterTypeModel.ReloadConfigFromMessageEnum ret = PrinterTypeModel.ReloadConfigFromMessageEnum.No;
                String val = _properties.GetProperty("ReloadConfigFromMessage", PrinterTypeModel.ReloadConfigFromMessageEnum.No.ToString());
                // The generic Enum.TryParse used here is case-sensitive, so "yes" would not match
                // a member named "Yes" and would fall back to No.
                if (false == Enum.TryParse<PrinterTypeModel.ReloadConfigFromMessageEnum>(val, out ret))
                {
                    ret = PrinterTypeModel.ReloadConfigFromMessageEnum.No;
                }
                return ret;
            }
        }

        /// <summary>
        /// Gives access to keys that have no dedicated member. The value is looked up again on
        /// every call.
        /// </summary>
        public String GetProperty(String name, String defaultValue)
        {
            return _properties.GetProperty(name, defaultValue);
        }

        public Boolean GetBoolProperty(String name, Boolean defaultValue)
        {
            return _properties.GetBoolProperty(name, defaultValue);
        }

        public Boolean IsValidSerialNo(String serialNo)
        {
            // The prefix is checked on the raw input, but the pattern is matched on the trimmed,
            // upper-cased text. SNFormat must therefore describe upper-case serials.
            if (!String.IsNullOrEmpty(serialNo) && serialNo.StartsWith(_snStartWith, StringComparison.OrdinalIgnoreCase))
            {
                String sn = serialNo.Trim().ToUpperInvariant();
                // For example, with SNStartWith "AB" and SNFormat "AB[0-9]{4}", "ab1234 " passes
                // the prefix check and matches as "AB1234", but " ab1234" fails the prefix check
                // because of the leading space. An empty SNStartWith lets every non-empty input
                // through the prefix check.
                if (_snFormat.IsMatch(sn))
                {
                    return true;
                }
            }
            return false;
        }

        public PropertyList Properties
        {
            // Returns the live list, so edits made through it reach the getters that read
            // properties directly, but not the cached fields until LoadData runs again.
            get { return _properties; }
        }
        #endregion

        public override String ToString()
        {
            // Null before LoadData, since _displayName is only set there.
            return _displayName;
        }

        public void Reset()
        {
            // Only the category and the list are cleared. Geometry, dpi, containers and the serial
            // pattern keep their previous values until LoadData rewrites them.
            _printerCategory = PrinterCategoryEnum.Unknown;
            _properties.Reset();
        }

        public void Copy(PrintheadTypeModel item)
        {
            // Reads the other instance's private list directly and reloads everything through
            // LoadData, recomputing every cached value.
            LoadData(item._properties);
        }

        /// <summary>
        /// Reset clears the category first, so a list with no Category gives Unknown. An unknown
        /// category name throws from Enum.Parse.
        /// </summary>
        public void LoadData(PropertyList properties)
        {
            Reset();
            _properties.Copy(properties);

            String category = _properties.GetProperty("Category");
            if (null != category && category.Length > 0)
            {
                // Enum.Parse with this overload is case-sensitive, so the Category text must match
                // a member name exactly.
                _printerCategory = (PrinterCategoryEnum)Enum.Parse(typeof(PrinterCategoryEnum), category);
            }

            // The display name falls back to Id when the list has no Name.
            _displayName = _properties.GetProperty("Name", Id);
            _folderName = _properties.GetProperty("FolderName", String.Empty);

            // With no geometry keys, the defaults give 128 jets over an orifice height of 0.68,
            // which UpdateDpi turns into 188.2.
            _jetCount = _properties.GetIntProperty("JetCount", 128);
            _width = _properties.GetFloatProperty("Width", 1.854f);
            _height = _properties.GetFloatProperty("Height", 2.87f);
            _orificeHeight = _properties.GetFloatProperty("OrificeHeight", 0.68f);
            _orificeOffsetX = _properties.GetFloatProperty("BottomOrificeOffsetX", 1.364f);
            _orificeOffsetY = _properties.GetFloatProperty("BottomOrificeOffsetY", 0.59f);
            // Box height and offset default to the orifice values, so they are read after them.
            _orificeBoxHeight = _properties.GetFloatProperty("OrificeBoxHeight", _orificeHeight);
            _orificeBoxOffsetY = _properties.GetFloatProperty("OrificeBoxOffsetY", _orificeOffsetY);
            _orificeCount = _properties.GetIntProperty("OrificeCount", 1);

            // A DpiX of 0, the default, means UpdateDpi replaces it with DpiY. The DpiY read on
            // the next line is always overwritten by UpdateDpi.
            _dpiX = _properties.GetFloatProperty("DpiX", 0);
            _dpiY = _properties.GetFloatProperty("DpiY", 0);

            _stitchLineJets = _properties.GetIntProperty("StitchLineJets", 0);

            _snStartWith = _properties.GetProperty("SNStartWith", String.Empty);

            _maxSpeedAlert = _properties.GetBoolProperty("MaxSpeedAlert", false);

            // Empty entries are not removed, so an empty setting splits to {""}. That entry fails
            // to parse, the count stays 0, and the default container is used.
            String[] containers = _properties.GetProperty("ContainerSize", "").Split(new char[] { ',' });
            String[] prices = _properties.GetProperty("ContainerPrice", "").Split(new char[] { ',' });

            // First pass counts the parsable sizes so the arrays can be sized exactly. Prices are
            // paired by the original position c, not by i.
            int des = 0, i = 0;
            // For example, sizes "500,x,1000" with prices "10,20" count two sizes. 500 pairs with
            // price[0] = 10, and 1000 is at c = 2, past the end of prices, so it gets 300.
            for (int c = 0; c < containers.Length; c++)
            {
                if (GeneralUtility.TryParseStringToInt32(containers[c], out des))
                {
                    i++;
                }
            }
            if (i == 0)
            {
                // With no parsable sizes there is one default container of 750 at 24.92.
                _containerSize = new int[1] { 750 };
                _containerPrice = new float[1] { 24.92f };
            }
            else
            {
                _containerSize = new int[i];
                _containerPrice = new float[i];
                i = 0;
                for (int c = 0; c < containers.Length; c++)
                {
                    // Only entries that parse advance i, so the sizes land in their original order
                    // with the unparsable entries closed up.
                    if (GeneralUtility.TryParseStringToInt32(containers[c], out _containerSize[i]))
                    {
                        // A size with no price at position c gets the default price.
                        if (c >= prices.Length || !GeneralUtility.TryParseStringToFloat(prices[c], ref _containerPrice[i]))
                        {
                            // An ink price that does not parse defaults to 300, unlike the makeup
                            // default of 19.5.
                            _containerPrice[i] = 300f;
                        }
                        i++;
                    }
                }
            }
            // Makeup containers follow the same two-pass scheme. Reusing containers, prices and i
            // is harmless because the ink arrays are already built.
            containers = _properties.GetProperty("MakeupContainerSize", "").Split(new char[] { ',' });
            prices = _properties.GetProperty("MakeupContainerPrice", "").Split(new char[] { ',' });

            i = 0;
            for (int c = 0; c < containers.Length; c++)
            {
                if (GeneralUtility.TryParseStringToInt32(containers[c], out des))
                {
                    i++;
                }
            }
            if (i == 0)
            {
                // With no parsable makeup sizes, the model falls back to one makeup container of
                // 750 at 19.5.
                _makeupContainerSize = new int[1] { 750 };
                _makeupContainerPrice = new float[1] { 19.5f };
            }
            else
            {
                _makeupContainerSize = new int[i];
                _makeupContainerPrice = new float[i];
                i = 0;
                for (int c = 0; c < containers.Length; c++)
                {
                    if (GeneralUtility.TryParseStringToInt32(containers[c], out _makeupContainerSize[i]))
                    {
                        if (c >= prices.Length || !GeneralUtility.TryParseStringToFloat(prices[c], ref _makeupContainerPrice[i]))
                        {
                            _makeupContainerPrice[i] = 19.5f;
                        }
                        i++;
                    }
                }
            }

            // Dpi is worked out after JetCount and OrificeHeight are known.
            UpdateDpi();
            // The pattern is anchored at both ends, so the whole serial must match. An invalid
            // SNFormat throws here.
            _snFormat = new Regex(String.Format("^{0}$", SNFormat));
        }

        public PropertyList SaveData()
        {
            // The caller gets a new PropertyList object, so replacing or clearing it does not swap
            // out this model's own list.
            PropertyList ret = new PropertyList();
            ret.Copy(_properties);
            return ret;
        }

        private void UpdateDpi()
        {
            // DpiY is always computed, so a stored DpiY is overwritten. 128 jets over 0.68 gives
            // 188.2. DpiX falls back to DpiY when it is 0.
            _dpiY = (float)Math.Round(_jetCount / _orificeHeight, 1);
            if (_dpiX == 0)
            {
                _dpiX = _dpiY;
            }
        }

        #region Private variables
        /// <summary>
        /// Created once in the constructor and never replaced; Reset and Copy change its contents
        /// in place.
        /// </summary>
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
        private Int32 _orificeCount;
        private Boolean _maxSpeedAlert;
        private Int32 _jetCount;
        private float _dpiX;
        private float _dpiY;
        /// <summary>
        /// Paired by index with _containerPrice, and both arrays are built together by LoadData
        /// with the same length.
        /// </summary>
        private Int32[] _containerSize;
        private float[] _containerPrice;
        private Int32[] _makeupContainerSize;
        private float[] _makeupContainerPrice;
        private Int32 _stitchLineJets;
        /// <summary>
        /// Compiled by LoadData from SNFormat, wrapped in ^ and $, and null before the first load.
        /// </summary>
        private Regex _snFormat;
        private String _snStartWith;
        /// <summary>
        /// Filled lazily by GetOverlayDisplay from OverlayDisplay, and not touched by Reset or
        /// LoadData.
        /// </summary>
        private Int32[] _overlayDisplay;
        #endregion
    }
}
