using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// How a calculation result is written: a number with decimals, a whole number, the number's
    /// bytes in Base64, the dictionary text of the number, the expression's text as it is, or the
    /// text free of any formatting. The value is the index in the property dialog's list.
    /// </summary>
    public enum CalcFieldElementDataTypeEnum
    {
        Numeric = 0,
        Integer = 1,
        Base64 = 2,
        Dictionary = 3,
        String = 4,
        Free = 5,
    }

    /// <summary>
    /// A text element whose data is a formula over embedded elements ("{Counter 1} * 2 + 1"),
    /// worked out for every print and written in the chosen form.
    /// </summary>
    public class CalcFieldElementModel : TextElementModel
    {
        public static new string IdPrefix = "CalcField";

        public static string PROP_CALCFIELD_DATATYPE = "Data Type";
        public static string PROP_CALCFIELD_DIGITS = "Digits";
        public static string PROP_CALCFIELD_DECIMALS = "Decimals";
        public static string PROP_CALCFIELD_PADDING = "Padding";
        public static string PROP_CALCFIELD_DECIMALSEPARATOR = "Decimal Separator";
        public static string PROP_CALCFIELD_GROUPSEPARATOR = "Group Separator";
        public static string PROP_CALCFIELD_DICTIONARY = "Dictionary";

        /// <summary>
        /// Dictionary key of the text used for values the dictionary does not list.
        /// </summary>
        public const int DICT_KEY_DEFAULTVALUE = -1;

        static string[] CalcFieldPropertyList =
        {
            PROP_CALCFIELD_DATATYPE, PROP_CALCFIELD_DIGITS, PROP_CALCFIELD_DECIMALS, PROP_CALCFIELD_PADDING,
            PROP_CALCFIELD_DECIMALSEPARATOR, PROP_CALCFIELD_GROUPSEPARATOR, PROP_CALCFIELD_DICTIONARY,
        };

        protected CalcFieldElementModel()
        {
        }

        public CalcFieldElementModel(MessageModel.PrintheadData printheadData)
            : base(printheadData)
        {
        }

        #region Properties

        public override string ElementIdPrefix
        {
            get { return IdPrefix; }
        }

        public override string DefaultData
        {
            get { return "1+1"; }
        }

        public override bool IsStaticElement(bool shallowCheck)
        {
            return false;
        }

        public CalcFieldElementDataTypeEnum DataType
        {
            get
            {
                CalcFieldElementDataTypeEnum result;
                if (!Enum.TryParse<CalcFieldElementDataTypeEnum>(_properties.GetProperty(PROP_CALCFIELD_DATATYPE, string.Empty), true, out result))
                    result = CalcFieldElementDataTypeEnum.Numeric;
                return result;
            }
            set { SetProperty(PROP_CALCFIELD_DATATYPE, value); }
        }

        /// <summary>
        /// Least number of digits before the decimal point (4 until set, as both property editors start).
        /// </summary>
        public int Digits
        {
            get { return _properties.GetIntProperty(PROP_CALCFIELD_DIGITS, 4); }
            set { SetProperty(PROP_CALCFIELD_DIGITS, value); }
        }

        public int Decimals
        {
            get { return _properties.GetIntProperty(PROP_CALCFIELD_DECIMALS, 0); }
            set { SetProperty(PROP_CALCFIELD_DECIMALS, value); }
        }

        /// <summary>
        /// Character the digits are filled with up to Digits: "0", or empty for no filling.
        /// </summary>
        public string Padding
        {
            get { return _properties.GetProperty(PROP_CALCFIELD_PADDING, string.Empty); }
            set { SetProperty(PROP_CALCFIELD_PADDING, value); }
        }

        public string DecimalSeparator
        {
            get { return _properties.GetProperty(PROP_CALCFIELD_DECIMALSEPARATOR, "."); }
            set { SetProperty(PROP_CALCFIELD_DECIMALSEPARATOR, value); }
        }

        public string GroupSeparator
        {
            get { return _properties.GetProperty(PROP_CALCFIELD_GROUPSEPARATOR, string.Empty); }
            set { SetProperty(PROP_CALCFIELD_GROUPSEPARATOR, value); }
        }

        /// <summary>
        /// The dictionary in its saved form (DictionaryToString).
        /// </summary>
        public string Dictionary
        {
            get { return _properties.GetProperty(PROP_CALCFIELD_DICTIONARY, string.Empty); }
            set { SetProperty(PROP_CALCFIELD_DICTIONARY, value); }
        }

        #endregion

        /// <summary>
        /// Applies the settings of the calculated field dialog as one change (001 MainForm
        /// passes the dialog's GetData: formula, type, digits, decimals, zero padding,
        /// separators, dictionary).
        /// </summary>
        public void SetCalcFieldData(string formula, CalcFieldElementDataTypeEnum dataType, int digits, int decimals, bool padding,
            string decimalSeparator, string groupSeparator, string dictionary)
        {
            BeginBatchSetProperties();
            try
            {
                Data = formula ?? string.Empty;
                DataType = dataType;
                Digits = digits;
                Decimals = decimals;
                Padding = padding ? "0" : string.Empty;
                DecimalSeparator = decimalSeparator ?? ".";
                GroupSeparator = groupSeparator ?? string.Empty;
                Dictionary = dictionary ?? string.Empty;
            }
            finally
            {
                EndBatchSetProperties();
            }
        }

        #region Formula

        /// <summary>
        /// A .NET number format for the settings: Digits places before the point (filled with 0
        /// when padding), Decimals after it, groups when a group separator is given.
        /// </summary>
        public static string GenerateFormatter(CalcFieldElementDataTypeEnum dataType, int digits, int decimals, bool padding,
            string decimalSeparator, string groupSeparator)
        {
            if (dataType != CalcFieldElementDataTypeEnum.Numeric) decimals = 0;
            StringBuilder sb = new StringBuilder();
            int intDigits = padding && digits > 0 ? digits : 1;
            if (!string.IsNullOrEmpty(groupSeparator)) sb.Append("#,");
            sb.Append('0', intDigits);
            if (decimals > 0)
            {
                sb.Append('.');
                sb.Append('0', decimals);
            }
            return sb.ToString();
        }

        public static IFormatProvider GetNumberFormatInfo(string decimalSeparator, string groupSeparator)
        {
            NumberFormatInfo info = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            info.NumberDecimalSeparator = string.IsNullOrEmpty(decimalSeparator) ? "." : decimalSeparator;
            info.NumberGroupSeparator = groupSeparator ?? string.Empty;
            return info;
        }

        /// <summary>
        /// Saved form of a dictionary: "key=text" entries separated by ';', with '\' before a ';',
        /// '=' or '\' inside a text.
        /// </summary>
        public static string DictionaryToString(Dictionary<int, string> dictionary)
        {
            StringBuilder sb = new StringBuilder();
            if (dictionary == null) return string.Empty;
            foreach (KeyValuePair<int, string> kv in dictionary)
            {
                if (sb.Length > 0) sb.Append(';');
                sb.Append(kv.Key.ToString(CultureInfo.InvariantCulture)).Append('=');
                foreach (char ch in kv.Value ?? string.Empty)
                {
                    if (ch == ';' || ch == '=' || ch == '\\') sb.Append('\\');
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        public static Dictionary<int, string> StringToDictionary(string text)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            if (string.IsNullOrEmpty(text)) return result;
            List<string> entries = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length) { sb.Append('\\').Append(text[++i]); continue; }
                if (text[i] == ';') { entries.Add(sb.ToString()); sb.Clear(); continue; }
                sb.Append(text[i]);
            }
            entries.Add(sb.ToString());
            foreach (string entry in entries)
            {
                int eq = entry.IndexOf('=');
                int key;
                if (eq <= 0 || !int.TryParse(entry.Substring(0, eq), NumberStyles.Integer, CultureInfo.InvariantCulture, out key)) continue;
                StringBuilder value = new StringBuilder();
                string raw = entry.Substring(eq + 1);
                for (int i = 0; i < raw.Length; i++)
                {
                    if (raw[i] == '\\' && i + 1 < raw.Length) i++;
                    value.Append(raw[i]);
                }
                result[key] = value.ToString();
            }
            return result;
        }

        /// <summary>
        /// Works out an expression (embedded data already put in) and writes the result in the
        /// data type's form; on an error the result is empty and ex says why.
        /// </summary>
        public static string EvaluateAndOutput(CalcFieldElementDataTypeEnum dataType, string expression, string formatter,
            IFormatProvider formatInfo, string dictionary, out Exception ex)
        {
            ex = null;
            if (dataType == CalcFieldElementDataTypeEnum.String || dataType == CalcFieldElementDataTypeEnum.Free)
                return expression;
            double value = EvaluateExpression(expression, out ex);
            if (ex != null) return string.Empty;
            switch (dataType)
            {
                case CalcFieldElementDataTypeEnum.Integer:
                    return Math.Truncate(value).ToString(formatter, formatInfo);
                case CalcFieldElementDataTypeEnum.Base64:
                    return Convert.ToBase64String(BitConverter.GetBytes((long)Math.Truncate(value)));
                case CalcFieldElementDataTypeEnum.Dictionary:
                    {
                        Dictionary<int, string> dict = StringToDictionary(dictionary);
                        string text;
                        if (dict.TryGetValue((int)Math.Truncate(value), out text)) return text;
                        if (dict.TryGetValue(DICT_KEY_DEFAULTVALUE, out text)) return text;
                        return string.Empty;
                    }
                default:
                    return value.ToString(formatter, formatInfo);
            }
        }

        public override string GetDisplayData(ElementDisplayFormatEnum format)
        {
            if (format != ElementDisplayFormatEnum.RealData) return base.GetDisplayData(format);
            string expression = GetDisplayData(Data, format, string.Empty);
            string formatter = GenerateFormatter(DataType, Digits, Decimals, Padding == "0", DecimalSeparator, GroupSeparator);
            Exception ex;
            string result = EvaluateAndOutput(DataType, expression, formatter, GetNumberFormatInfo(DecimalSeparator, GroupSeparator), Dictionary, out ex);
            if (ex != null) _renderingInfo = ex.Message;
            return ApplyMaskFormat(result, MaskFormat);
        }

        #endregion

        #region Overridden

        protected override void GetValidPropertyNameList(List<string> nameList)
        {
            base.GetValidPropertyNameList(nameList);
            nameList.AddRange(CalcFieldPropertyList);
        }

        public override void UpdateElementType(PropertyList properties)
        {
            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
        }

        public override ElementModel DuplicateObject()
        {
            CalcFieldElementModel o = new CalcFieldElementModel(_printheadData);
            o.Copy(this);
            return o;
        }

        #endregion
    }
}
