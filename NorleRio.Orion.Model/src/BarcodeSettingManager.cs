/*
 * Loads per-symbology barcode settings from an XML settings file and answers questions about them.
 * BarcodeSettingManager.LoadData keeps the "$DEFAULT" section as a base. Every other section
 * becomes one BarcodeSetting per comma-separated id, named from the caller's mapping and merged
 * into a list with one entry per symbology. GetBarcodeSetting builds a fresh BarcodeSetting from a
 * copy of the defaults with that symbology's properties applied over it. BarcodeSetting reads each
 * value from its PropertyList on every get, falls back to built-in defaults, and parses comma
 * lists into the enums declared here.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Collections.Generic;
    using NorleRio.Orion.Utility;
    using NorleRio.Orion.Communication;

    /// <summary>
    /// Bars above and below (or around) the code. In the Neodynamic library's order
    /// (BarcodeNeoDynamicHelper casts one to the other); the other names callers use stand beside.
    /// </summary>
    public enum BarcodeBearerBarsEnum
    {
        None = 0,
        HorizontalRules = 1,
        Frame = 2,

        /// <summary>
        /// These aliases share the numeric values of the three members above, so Enum.TryParse of
        /// any spelling (case-insensitive in this file) gives the same value, and ToString of such
        /// a value may return any of its names.
        /// </summary>
        Horizontal = HorizontalRules,
        Box = Frame,
        NONE = None,
        HORIZONTALRULES = HorizontalRules,
        FRAME = Frame,
        BarcodeBearerBarsNone = None,
        BarcodeBearerBarsHorizontalRules = HorizontalRules,
        BarcodeBearerBarsFrame = Frame,
    };

    /// <summary>
    /// Where the human readable text stands, in the Neodynamic library's order (CodeAlignment).
    /// </summary>
    public enum BarcodeTextPositionEnum
    {
        Undefined = -1,
        None = 0,
        /// <summary>
        /// The implicit values run from 1 for AboveLeft to 8 for BelowJustify, following None = 0.
        /// </summary>
        AboveLeft,
        AboveCenter,
        AboveRight,
        AboveJustify,
        BelowLeft,
        BelowCenter,
        BelowRight,
        BelowJustify,

        /// <summary>
        /// The aliases give extra spellings for the values above; Above and Below resolve to the
        /// centered positions, so "Below" parses to BelowCenter (6).
        /// </summary>
        NoText = None,
        NONE = None,
        BarcodeTextPositionNone = None,
        Above = AboveCenter,
        AboveBarcode = AboveCenter,
        Below = BelowCenter,
        BottomCenter = BelowCenter,
        ABOVELEFT = AboveLeft,
        ABOVECENTER = AboveCenter,
        ABOVERIGHT = AboveRight,
        ABOVEJUSTIFY = AboveJustify,
        BELOWLEFT = BelowLeft,
        BELOWCENTER = BelowCenter,
        BELOWRIGHT = BelowRight,
        BELOWJUSTIFY = BelowJustify,
        BarcodeTextPositionAboveLeft = AboveLeft,
        BarcodeTextPositionAboveCenter = AboveCenter,
        BarcodeTextPositionAboveRight = AboveRight,
        BarcodeTextPositionAboveJustify = AboveJustify,
        BarcodeTextPositionBelowLeft = BelowLeft,
        BarcodeTextPositionBelowCenter = BelowCenter,
        BarcodeTextPositionBelowRight = BelowRight,
        BarcodeTextPositionBelowJustify = BelowJustify,
    };

    /// <summary>
    /// Whether the check digit is shown in the text ("Display Check Digit" of a symbology's
    /// barcode settings): with the check digit, always, never, or as the element says.
    /// </summary>
    public enum BarcodeDisplayCheckDigitEnum
    {
        /// <summary>
        /// Auto is what DisplayCheckDigit returns when the "Display Check Digit" property is
        /// missing or does not parse.
        /// </summary>
        Auto = 0,
        On = 1,
        Off = 2,
        User = 3,

        /// <summary>
        /// The aliases resolve to On, Off and User, so a settings value of "Hide" reads back as
        /// Off.
        /// </summary>
        Display = On,
        Hide = Off,
        ALWAYSEXISTS = User,
    };

    // Barcode setting manager
    public class BarcodeSettingManager
    {
        /// <summary>
        /// Reads every section of the file: "$DEFAULT" (any case) becomes the base for all
        /// symbologies, and a section id such as "A,B" yields one setting per listed id. Ids that
        /// do not parse to a symbology are dropped. Any failure, including a null mapping, is
        /// rethrown as a plain Exception holding the file name and the original message.
        /// </summary>
        public void LoadData(string barcodeSettingFile, Dictionary<BarcodeSymbologyEnum, string> barcodeSymbologyNameMapping)
        {
            try
            {
                XmlSetting xs = new XmlSetting();
                xs.Load(barcodeSettingFile, true);

                foreach (PropertyList pl in xs.Sections)
                {
                    if (pl.Id.Equals("$DEFAULT", StringComparison.OrdinalIgnoreCase))
                    {
                        // If the file has more than one "$DEFAULT" section, the last one read is
                        // kept.
                        _defaultSetting = pl;
                    }
                    else
                    {
                        string[] idList = pl.Id.Split(',');
                        foreach (string id in idList)
                        {
                            // The shared section object is relabelled with each single id in turn,
                            // so BarcodeSetting.LoadData parses one symbology name per pass; the
                            // section keeps the last id afterwards.
                            pl.Id = id;
                            BarcodeSetting setting = new BarcodeSetting();
                            setting.LoadData(pl);
                            if (setting.Symbology != BarcodeSymbologyEnum.Unknown)
                            {
                                // Mapping name
                                string name = string.Empty;
                                // Without an entry in the mapping, the enum name becomes the
                                // display name, stored as the "Name" property.
                                if (barcodeSymbologyNameMapping.TryGetValue(setting.Symbology, out name))
                                    setting.Name = name;
                                else
                                    setting.Name = setting.Symbology.ToString();

                                // Add to collection
                                AddItem(setting);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to load barcode settings from - " + barcodeSettingFile + "\r\n\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns a new object on every call, so callers can change it without touching the stored
        /// settings. A symbology that has no section of its own gets only the default properties.
        /// </summary>
        public BarcodeSetting GetBarcodeSetting(BarcodeSymbologyEnum symbology)
        {
            BarcodeSetting setting = new BarcodeSetting();
            setting.LoadData(GetProperties(symbology));
            return setting;
        }

        private PropertyList GetProperties(BarcodeSymbologyEnum symbology)
        {
            PropertyList combinedProperties = new PropertyList();
            // The defaults are copied, not shared, so building one symbology's settings never
            // changes the base section kept for every other symbology.
            combinedProperties.Copy(_defaultSetting);

            // The id is reset so that BarcodeSetting.LoadData parses the requested symbology and
            // not "$DEFAULT".
            combinedProperties.Id = symbology.ToString("G");

            // Find the barcode setting by the symbology
            BarcodeSetting setting = GetItem(symbology);
            if (setting != null)
            {
                // The symbology's own properties are applied after the defaults. For example, if
                // $DEFAULT has "Default Height" 64 and the symbology's section has 80,
                // DefaultHeight reads 80, and keys the section lacks come from $DEFAULT.
                combinedProperties.Update(setting.Properties);
            }

            return combinedProperties;
        }

        /// <summary>
        /// Linear search that returns the first entry with the symbology; AddItem keeps at most one
        /// entry per symbology, so first is also only.
        /// </summary>
        private BarcodeSetting GetItem(BarcodeSymbologyEnum symbology)
        {
            foreach (BarcodeSetting theItem in _barcodeSettings)
            {
                if (theItem.Symbology == symbology)
                    return theItem;
            }
            return null;
        }

        private void AddItem(BarcodeSetting setting)
        {
            // See if an exist item is in the list
            BarcodeSetting theItem = GetItem(setting.Symbology);
            // A symbology named in more than one section is merged into the existing entry's
            // properties, so the list never holds two entries for it.
            if (theItem != null)
                theItem.Properties.Update(setting.Properties);
            else
                _barcodeSettings.Add(setting);
        }

        // Get global barcode settings
        public string GetBarcodeHRTextFontFaceName(string defaultFaceName)
        {
            // Global text settings come only from the $DEFAULT section and ignore per-symbology
            // sections; this and the getters below read _defaultSetting, which is null until
            // LoadData has seen a $DEFAULT section.
            return _defaultSetting.GetProperty("BCHRTtfFontFaceName", defaultFaceName);
        }

        public string GetBarcodeHRTextOrionFontFile()
        {
            return _defaultSetting.GetProperty("BCHROrionFontFile", "LUC16.FNT");
        }

        public int[] GetBarcodeHRTextFontPoint(int[] defaultList) 
        {
            string strFontPointList = _defaultSetting.GetProperty("BCHRFontPointList", string.Empty);
            if (!string.IsNullOrEmpty(strFontPointList))
            {
                // A value such as "10,12,14" is split on commas and returned as {10, 12, 14}.
                return GeneralUtility.DelimitedStringToIntArray(strFontPointList, ",", -1);
            }
            // When the key is missing or empty, the caller's own array is returned as is.
            return defaultList;
        }

        public float[] GetBarcodeHRTextFontPointTTF(float[] defaultList) 
        {
            string strFontPointList = _defaultSetting.GetProperty("BCHRFontPointListTTF", string.Empty);
            if (!string.IsNullOrEmpty(strFontPointList))
            {
                return GeneralUtility.DelimitedStringToFloatArray(strFontPointList, ",", -1f);
            }
            return defaultList;
        }

        #region Fields

        /// <summary>
        /// _defaultSetting is set by LoadData; _barcodeSettings holds one merged entry per
        /// symbology read from the file.
        /// </summary>
        PropertyList _defaultSetting = null;
        List<BarcodeSetting> _barcodeSettings = new List<BarcodeSetting>();

        #endregion
    }

    // Represents Barcode settings for a particular Barcode Type
    public class BarcodeSetting
    {
        /// <summary>
        /// Set only by LoadData from the property list's id; Unknown until then or when the id does
        /// not parse.
        /// </summary>
        public BarcodeSymbologyEnum Symbology
        {
            get { return _symbology; }
        }
        public string Name
        {
            // Name is kept inside the property list, so it travels with Properties when settings
            // are merged and copied in GetBarcodeSetting.
            get { return _properties.GetProperty("Name", string.Empty); }
            set { _properties.SetProperty("Name", value); }
        }
        public PropertyList Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Copies the given properties into this object's own list, created on first use, then
        /// takes the symbology from the list id. The match ignores case, and Enum.TryParse also
        /// accepts numeric strings, so "5" yields symbology value 5.
        /// </summary>
        public void LoadData(PropertyList properties)
        {
            if (_properties == null)
            {
                _properties = new PropertyList();
            }

            _properties.Copy(properties);

            if (!Enum.TryParse<BarcodeSymbologyEnum>(_properties.Id, true, out _symbology))
            {
                _symbology = BarcodeSymbologyEnum.Unknown;
            }
        }

        #region Settings

        // Define all the properties
        public int MinHeight
        {
            // Each getter in this region does a fresh lookup, so a change to Properties shows up
            // on the next read; the second argument is the value used when the key is absent.
            get { return _properties.GetIntProperty("Min Height", 16); }
        }

        public int MaxHeight
        {
            get { return _properties.GetIntProperty("Max Height", 1024); }
        }

        public int DefaultHeight
        {
            get { return _properties.GetIntProperty("Default Height", 64); }
        }

        // Max text height if set to 0 (SAME AS HEIGHT)
        public int MaxTextHeight
        {
            get { return _properties.GetIntProperty("Max Text Height", 0); }
        }

        public int DefaultTextHeight
        {
            get { return _properties.GetIntProperty("Default Text Height", 16); }
        }

        public float MinRatio
        {
            get { return _properties.GetFloatProperty("Min Ratio", 2.0f); }
        }

        public float MaxRatio
        {
            get { return _properties.GetFloatProperty("Max Ratio", 3.0f); }
        }

        public float DefaultRatio
        {
            get { return _properties.GetFloatProperty("Default Ratio", 2.5f); }
        }

        /// <summary>
        /// These private limits are only the fallbacks behind GetMinNarrowBar and GetMaxNarrowBar.
        /// </summary>
        int MinNarrowBar
        {
            get { return _properties.GetIntProperty("Min Narrow Bar", 1); }
        }

        int MaxNarrowBar
        {
            get { return _properties.GetIntProperty("Max Narrow Bar", 9); }
        }

        public int DefaultNarrowBar
        {
            get { return _properties.GetIntProperty("Default Narrow Bar", 2); }
        }

        /// <summary>
        /// The printhead's limit wins only when it is positive. With a null printhead or a
        /// BarcodeMinNB of 0, the "Min Narrow Bar" property is used, which defaults to 1.
        /// </summary>
        public int GetMinNarrowBar(PrintheadTypeModel printheadType)
        {
            int result = -1;
            if (printheadType != null)
            {
                result = printheadType.BarcodeMinNB;
            }
            if (!(result > 0))
                result = MinNarrowBar;

            return result;
        }

        /// <summary>
        /// Same rule as the minimum: a missing or non-positive BarcodeMaxNB falls back to "Max
        /// Narrow Bar", 9 by default.
        /// </summary>
        public int GetMaxNarrowBar(PrintheadTypeModel printheadType)
        {
            int result = -1;
            if (printheadType != null)
            {
                result = printheadType.BarcodeMaxNB;
            }

            if (!(result > 0))
                result = MaxNarrowBar;

            return result;
        }

        public int MinSpreadFactor
        {
            get { return _properties.GetIntProperty("Min Spread Factor", 0); }
        }

        public int MaxSpreadFactor
        {
            get { return _properties.GetIntProperty("Max Spread Factor", 8); }
        }

        public int DefaultSpreadFactor
        {
            get { return _properties.GetIntProperty("Default Spread Factor", 0); }
        }

        public int MinBearerBarsMultiplier
        {
            get { return _properties.GetIntProperty("Min Bearer Bars Multiplier", 2); }
        }

        public int MaxBearerBarsMultiplier
        {
            get { return _properties.GetIntProperty("Max Bearer Bars Multiplier", 15); }
        }

        public int DefaultBearerBarsMultiplier
        {
            get { return _properties.GetIntProperty("Default Bearer Bars Multiplier", 2); }
        }

        public bool AllowResizeWidth
        {
            get { return _properties.GetBoolProperty("Allow Resize Width", false); }
        }

        public bool AllowResizeHeight
        {
            get { return _properties.GetBoolProperty("Allow Resize Height", false); }
        }

        public bool AllowMultipleLine
        {
            get { return _properties.GetBoolProperty("Allow Multiple Lines", false); }
        }

        public int[] RotationValues
        {
            get
            {
                // "0,90,180" gives {0, 90, 180}. Pieces that fail to parse become 0 and are not
                // dropped, so the array length always equals the number of comma pieces; an empty
                // value gives {0}.
                string[] valueList = _properties.GetProperty("Rotation Values", "0").Split(',');
                int[] result = new int[valueList.Length];
                for (int i = 0; i < valueList.Length; i++)
                {
                    if (!GeneralUtility.TryParseStringToInt32(valueList[i], out result[i]))
                        result[i] = 0;
                }
                return result;
            }
        }

        public int DefaultQuietZone
        {
            get { return _properties.GetIntProperty("Default Quiet Zone", 0); }
        }

        public BarcodeBearerBarsEnum DefaultBearerBars
        {
            get
            {
                // BearerBarsValues never returns an empty list, so this is always its first entry,
                // None when nothing is configured.
                BarcodeBearerBarsEnum value = BarcodeBearerBarsEnum.None;
                List<BarcodeBearerBarsEnum> list = BearerBarsValues;
                if (list.Count > 0)
                    value = list[0];

                return value;
            }
        }

        public int DefaultBarHeightMultiplier
        {
            get { return _properties.GetIntProperty("Default Bar Height Multiplier", 0); }
        }

        public List<BarcodeTextPositionEnum> TextPositionValues
        {
            get
            {
                // Splits "Text Position Values" on commas and skips names that do not parse. For
                // example, "BelowCenter,Above" gives {BelowCenter, AboveCenter}; if nothing
                // parses, the list is {None}.
                List<BarcodeTextPositionEnum> values = new List<BarcodeTextPositionEnum>();
                string valueString = _properties.GetProperty("Text Position Values", string.Empty);
                string[] valueList = valueString.Split(',');
                BarcodeTextPositionEnum value;
                foreach (string theValue in valueList)
                {
                    if (Enum.TryParse<BarcodeTextPositionEnum>(theValue, true, out value))
                    {
                        values.Add(value);
                    }
                }
                if (values.Count == 0)
                    values.Add(BarcodeTextPositionEnum.None);

                return values;
            }
        }

        public BarcodeTextPositionEnum DefaultTextPosition
        {
            get
            {
                BarcodeTextPositionEnum value = BarcodeTextPositionEnum.None;
                // The configured default is checked against the allowed list. With "Default Text
                // Position" AboveLeft and allowed values {BelowCenter}, the result is BelowCenter;
                // a missing default reads as None and is replaced the same way.
                string valueString = _properties.GetProperty("Default Text Position", BarcodeTextPositionEnum.None.ToString());
                if (!Enum.TryParse<BarcodeTextPositionEnum>(valueString, true, out value))
                    value = BarcodeTextPositionEnum.None;

                List<BarcodeTextPositionEnum> values = TextPositionValues;
                if ((values.Count > 0) && (values.IndexOf(value) < 0))
                    value = values[0];

                return value;
            }
        }

        public string DefaultData
        {
            get { return _properties.GetProperty("Default Data", "1234567890"); }
        } 

        public BarcodeTextPositionEnum TextPosition
        {
            get
            {
                BarcodeTextPositionEnum value;
                // Unlike DefaultTextPosition, this value is not checked against
                // TextPositionValues; a missing or unparsable entry reads as None.
                if (!Enum.TryParse<BarcodeTextPositionEnum>(_properties.GetProperty("Text Position", string.Empty), true, out value))
                {
                    value = BarcodeTextPositionEnum.None;
                }
                return value;
            }
        }

        public bool HRText
        {
            get
            {
                List<BarcodeTextPositionEnum> values = TextPositionValues;
                // Text is shown unless the allowed list is just {None}. For example,
                // "None,BelowCenter" returns true.
                if ((values.Count == 0) || ((values.Count == 1) && (values[0] == BarcodeTextPositionEnum.None)))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public List<BarcodeBearerBarsEnum> BearerBarsValues
        {
            get
            {
                // Same pattern as TextPositionValues: invalid names are skipped, and an empty
                // result becomes {None}, which gives DefaultBearerBars its first element.
                List<BarcodeBearerBarsEnum> values = new List<BarcodeBearerBarsEnum>();
                string valueString = _properties.GetProperty("Bearer Bars Values", string.Empty);
                string[] valueList = valueString.Split(',');
                BarcodeBearerBarsEnum value;
                foreach (string theValue in valueList)
                {
                    if (Enum.TryParse<BarcodeBearerBarsEnum>(theValue, true, out value))
                    {
                        values.Add(value);
                    }
                }
                if (values.Count == 0)
                    values.Add(BarcodeBearerBarsEnum.None);

                return values;
            }
        }

        public List<bool> CheckDigitValues
        {
            get
            {
                List<bool> values = new List<bool>();
                // bool.TryParse accepts only "true" or "false" in any case, so "1" or "yes" is
                // skipped; "false,true" gives {false, true} and DefaultCheckDigit false.
                string valueString = _properties.GetProperty("Check Digit Values", string.Empty);
                string[] valueList = valueString.Split(',');
                bool value;
                foreach (string theValue in valueList)
                {
                    if (bool.TryParse(theValue, out value))
                    {
                        values.Add(value);
                    }
                }
                if (values.Count == 0)
                    values.Add(false);
                return values;
            }
        }

        public bool DefaultCheckDigit
        {
            get
            {
                List<bool> values = CheckDigitValues;
                // The list is never empty, so this is always its first value.
                return (values.Count > 0) ? values[0] : false;
            }
        }

        // Determine when the check digit is display on the barcode itself
        public BarcodeDisplayCheckDigitEnum DisplayCheckDigit
        {
            get
            {
                BarcodeDisplayCheckDigitEnum value;
                // Enum.TryParse also accepts numeric text, so "2" yields Off; an absent key yields
                // Auto.
                if (!Enum.TryParse<BarcodeDisplayCheckDigitEnum>(_properties.GetProperty("Display Check Digit", string.Empty), true, out value))
                {
                    value = BarcodeDisplayCheckDigitEnum.Auto;
                }
                return value;
            }
        }

        public List<bool> DisplayStartStopCharValues
        {
            get
            {
                List<bool> values = new List<bool>();
                // Parsed like CheckDigitValues: unparsable pieces are skipped, and an empty result
                // becomes {false}.
                string valueString = _properties.GetProperty("Display Start Stop Char Values", string.Empty);
                string[] valueList = valueString.Split(',');
                bool value;
                foreach (string theValue in valueList)
                {
                    if (bool.TryParse(theValue, out value))
                    {
                        values.Add(value);
                    }
                }
                if (values.Count == 0)
                    values.Add(false);
                return values;
            }
        }

        public EmbedConstantEnum EmbedConstant
        {
            get 
            {
                EmbedConstantEnum enm = EmbedConstantEnum.NoEmbed;
                // The stored integer is turned back into text and parsed as a number, so the
                // result is the EmbedConstantEnum with that numeric value; an absent key gives 0.
                Enum.TryParse<EmbedConstantEnum>(_properties.GetIntProperty("EmbedConstant", 0).ToString(), out enm);
                return enm;
            }
        }

        public bool AIFlagRequired
        {
            get 
            {
                // Defaults to true when the "AIFlag" key is absent.
                return _properties.GetBoolProperty("AIFlag", true);
            }
        }

        #endregion


        #region Fields

        /// <summary>
        /// _properties stays null until LoadData runs, and every property getter above reads it.
        /// </summary>
        BarcodeSymbologyEnum _symbology = BarcodeSymbologyEnum.Unknown;
        PropertyList _properties = null;

        #endregion
    }
}
