/*
 * Models a counter text element whose value is a long, kept as text in a property list and shown
 * as decimal, bijective letters, zero-based letters, base 36, hex or octal. Static helpers convert
 * between those texts and numbers, and Host.Settings.LongCounter sets the largest value and so the
 * widest text. Property getters parse the stored text and fall back to defaults when it does not
 * parse. ValidateElementProperties reads the formatted Start, Stop and Current text back into
 * clamped numbers and puts the other settings in canonical form, while NormalizeElementProperties
 * writes those three out again as formatted text. GetDisplayData renders Current padded to the
 * width of the larger bound, and GetNextValue steps the value and wraps it to Start.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using NorleRio.Orion.Utility;
    using System.Drawing;

    /// <summary>
    /// Counter element built on TextElementModel; every setting lives in the inherited _properties
    /// list as text, so each getter parses it and supplies a default when it does not parse.
    /// </summary>
    public class CounterElementModel : TextElementModel
    {
        /// <summary>
        /// Prefix of every counter element id; ElementIdPrefix returns it and TriggerIsCounter
        /// tests trigger names against it.
        /// </summary>
        public static string IdPrefix = "Counter";
        /// <summary>
        /// Keys under which the counter settings are stored in the element's property list.
        /// </summary>
        public static string PROP_COUNTER_START = "Start";
        public static string PROP_COUNTER_STOP = "Stop";
        public static string PROP_COUNTER_CURRENT = "Current";
        public static string PROP_COUNTER_STEP = "Step";
        public static string PROP_COUNTER_DIRECTION = "Direction";
        public static string PROP_COUNTER_JUSTIFICATION = "Justification";
        public static string PROP_COUNTER_PADDING = "Padding";
        public static string PROP_COUNTER_TRIGGER = "Trigger";
        public static string PROP_COUNTER_RESET = "Reset";
        public static string PROP_COUNTER_ROLLOVER = "Rollover";
        public static string PROP_COUNTER_RECALL = "Recall";
        public static string PROP_COUNTER_ROLLOVERSIGNAL = "Rollover Signal";
        public static string PROP_COUNTER_LOWERCASE = "Lowercase";

        /// <summary>
        /// Default values: Trigger falls back to the print trigger name, and ResetTime falls back
        /// to Rollover, which marks a counter with no reset other than its own rollover.
        /// </summary>
        public static string VALUE_COUNTER_PRINT_TRIGGER = "Print Trigger";
        public static string VALUE_COUNTER_ROLLOVER = "Rollover";

        /// <summary>
        /// Counter-specific names that GetValidPropertyNameList appends after the names of the base
        /// class.
        /// </summary>
        protected static string[] CounterPropertyList = new string[]
        { 
            "Format", 
            PROP_COUNTER_START, 
            PROP_COUNTER_STOP, 
            PROP_COUNTER_CURRENT, 
            PROP_COUNTER_STEP, 
            PROP_COUNTER_DIRECTION, 
            PROP_COUNTER_JUSTIFICATION, 
            PROP_COUNTER_PADDING, 
            PROP_COUNTER_TRIGGER, 
            PROP_COUNTER_RESET, 
            PROP_COUNTER_ROLLOVER,
            PROP_COUNTER_RECALL,
            PROP_COUNTER_ROLLOVERSIGNAL,
            PROP_COUNTER_LOWERCASE
        };

        /// <summary>
        /// Parameterless constructor for derived types; it passes no printhead data to the base.
        /// </summary>
        protected CounterElementModel()
        {
        }

        /// <summary>
        /// DuplicateObject also uses this constructor, so a copy shares the original's printhead
        /// data.
        /// </summary>
        public CounterElementModel(MessageModel.PrintheadData printheadData)
            : base(printheadData)
        {
        }

        /// <summary>
        /// Upper-cases the text, checks every character against the format's alphabet and only then
        /// converts. Empty text returns false with value 0. Text longer than GetMaxCounterWidth
        /// returns false with value set to the maximum. Text of valid length can still exceed the
        /// maximum, for example "9999999999" as Numeric against a 4294967295 limit, so callers
        /// clamp the result. Example: "ab" as Alpha becomes "AB" and yields 28.
        /// </summary>
        public static bool TryParseCounterString(string counterString, CounterElementDataFormatEnum dataType, out long value)
        {
            value = 0;
            string temp = counterString.ToUpper();
            bool ok = true;
            // max is used only to fill value in the over-width case.
            long max = GetMaxCounterValue();
            int width = GetMaxCounterWidth(dataType);

            if (temp.Length == 0)
            {
                ok = false;
            }
            else if (temp.Length > width)
            {
                // use max value
                value = max;
                ok = false;
            }
            else
            {
                if (dataType == CounterElementDataFormatEnum.Numeric)
                {
                    // Digits only, so signs and spaces are rejected before TryParseStringToLong
                    // runs.
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if ((temp[i] < '0') || (temp[i] > '9'))
                        {
                            ok = false;
                            break;
                        }
                    }
                    if (ok == true)
                    {
                        ok = GeneralUtility.TryParseStringToLong(temp, out value);
                    }
                }
                else if ((dataType == CounterElementDataFormatEnum.Alpha) || (dataType == CounterElementDataFormatEnum.Alpha0Based))
                {
                    // Both letter formats share this A to Z check and differ only in the parser
                    // chosen below.
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if ((temp[i] < 'A') || (temp[i] > 'Z'))
                        {
                            ok = false;
                            break;
                        }
                    }
                    if (ok == true)
                    {
                        if (dataType == CounterElementDataFormatEnum.Alpha)
                            value = ParseAlphaCounter(temp);
                        else
                            value = ParseAlphaCounter_0Based(temp);
                    }
                }
                else if (dataType == CounterElementDataFormatEnum.AlphaNumeric)
                {
                    // Base 36 alphabet: 0 to 9, then A to Z.
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (((temp[i] < '0') || (temp[i] > '9')) &&
                           ((temp[i] < 'A') || (temp[i] > 'Z')))
                        {
                            ok = false;
                            break;
                        }
                    }
                    if (ok == true)
                        value = ParseAlphaNumericCounterString(temp);
                }
                else if (dataType == CounterElementDataFormatEnum.Hex)
                {
                    // Hex accepts 0 to 9 and A to F; lower-case input was already raised by
                    // ToUpper.
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (((temp[i] < '0') || (temp[i] > '9')) &&
                           ((temp[i] < 'A') || (temp[i] > 'F')))
                        {
                            ok = false;
                            break;
                        }
                    }
                    if (ok == true)
                        value = Convert.ToInt64(temp, 16);
                }
                else if (dataType == CounterElementDataFormatEnum.Octal)
                {
                    // Octal accepts only 0 to 7 before Convert.ToInt64 reads the text in base 8.
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if ((temp[i] < '0') || (temp[i] > '7'))
                        {
                            ok = false;
                            break;
                        }
                    }
                    if (ok == true)
                        value = Convert.ToInt64(temp, 8);
                }
            }
            return ok;
        }

        /// <summary>
        /// Returns a list of data format strings
        /// </summary>
        public static IList<string> GetDataFormatList()
        {
            // Builds display names in enum order from the resource table under the key
            // COUNTER_DATATYPE_ plus the upper-cased enum name, for example COUNTER_DATATYPE_HEX,
            // and uses the plain enum name when the resource text is empty.
            List<string> list = new List<string>();
            Array formatList = Enum.GetValues(typeof(CounterElementDataFormatEnum));

            // Outside ZPL labels the choice is narrowed to the three formats below.
            if (!Host.Settings.ZPLLabel)
            {
                formatList = new CounterElementDataFormatEnum[] {
                    CounterElementDataFormatEnum.Numeric,
                    CounterElementDataFormatEnum.Alpha,
                    CounterElementDataFormatEnum.AlphaNumeric
                };
            }

            foreach (CounterElementDataFormatEnum dataType in formatList)
            {
                string name = ThisUtils.GetResourceString("COUNTER_DATATYPE_" + dataType.ToString().ToUpper());
                if (String.IsNullOrEmpty(name))
                    name = dataType.ToString();

                list.Add(name);
            }
            return list;
        }

        /// <summary>
        /// Renders value in the chosen format, then forces the whole result to lower or upper case,
        /// so LowerCase affects the letters of every format that has them. Examples for 28: "AB" as
        /// Alpha, "S" as AlphaNumeric, "1C" as Hex and "34" as Octal. A format not matched below
        /// yields an empty string.
        /// </summary>
        public static string CounterToString(long value, CounterElementDataFormatEnum dataType, bool lowerCase)
        {
            string result = String.Empty;

            if (dataType == CounterElementDataFormatEnum.Numeric)
                result = value.ToString();
            else if (dataType == CounterElementDataFormatEnum.Alpha)
                result = CounterToAlphaString(value);
            else if (dataType == CounterElementDataFormatEnum.AlphaNumeric)
                result = CounterToAlphaNumericString(value).ToUpper();
            else if (dataType == CounterElementDataFormatEnum.Hex)
                result = Convert.ToString(value, 16).ToUpper();
            else if (dataType == CounterElementDataFormatEnum.Octal)
                result = Convert.ToString(value, 8);
            else if (dataType == CounterElementDataFormatEnum.Alpha0Based)
                result = CounterToAlphaString_0Based(value);

            if (lowerCase)
                return result.ToLower();
            else
                return result.ToUpper();

        }

        /// <summary>
        /// Reads bijective base 26, where A is 1 and Z is 26, so AA is 27 and ZZZ is 18278. Each
        /// step tests the next value before applying it, and once that value would pass
        /// GetMaxCounterValue the result is the maximum. Any non-letter gives 0, empty text gives
        /// 0, and text longer than the Alpha width gives the maximum.
        /// </summary>
        public static long ParseAlphaCounter(string alpha)
        {
            long value = 0;
            long maxCounter = GetMaxCounterValue();
            int width = GetMaxCounterWidth(CounterElementDataFormatEnum.Alpha);

            if ((alpha.Length > 0) && (alpha.Length <= width))
            {
                string temp = alpha.ToUpperInvariant();
                for (int i = 0; i < temp.Length; i++)
                {
                    if ((temp[i] >= 'A') && (temp[i] <= 'Z'))
                    {
                        // The trial value is computed in double so that a product beyond
                        // long.MaxValue is compared rather than wrapped.
                        double next = (value * 26d) + ((temp[i] - 'A') + 1);
                        if (next <= maxCounter)
                        {
                            value *= 26;
                            value += (temp[i] - 'A') + 1;
                        }
                        else
                        {
                            value = maxCounter;
                            break;
                        }
                    }
                    else
                    {
                        value = 0;
                        break;
                    }
                }
            }
            else if (alpha.Length > width)
            {
                // use max value
                value = maxCounter;
            }
            return value;
        }

        /// <summary>
        /// Reads plain base 26, where A is 0 and Z is 25, so B is 1, BA is 26 and ZZZ is 17575;
        /// leading A's add nothing, so AAB also reads as 1. Empty, over-width and non-letter input
        /// behave as in ParseAlphaCounter, and the width limit is also taken from the Alpha format.
        /// </summary>
        public static long ParseAlphaCounter_0Based(string alpha)
        {
            long value = 0;
            long maxCounter = GetMaxCounterValue();
            int width = GetMaxCounterWidth(CounterElementDataFormatEnum.Alpha);

            if ((alpha.Length > 0) && (alpha.Length <= width))
            {
                string temp = alpha.ToUpperInvariant();
                for (int i = 0; i < temp.Length; i++)
                {
                    if ((temp[i] >= 'A') && (temp[i] <= 'Z'))
                    {
                        double next = (value * 26d) + ((temp[i] - 'A') + 1);
                        if (next <= maxCounter)
                        {
                            value *= 26;
                            value += (temp[i] - 'A');
                        }
                        else
                        {
                            value = maxCounter;
                            break;
                        }
                    }
                    else
                    {
                        value = 0;
                        break;
                    }
                }
            }
            else if (alpha.Length > width)
            {
                // use max value
                value = maxCounter;
            }
            return value;
        }

        /// <summary>
        /// Reads base 36, with 0 to 9 worth 0 to 9 and A to Z worth 10 to 35, so "10" is 36 and ZZZ
        /// is 46655. Overflow, bad characters, empty text and over-width text are handled as in
        /// ParseAlphaCounter, using the AlphaNumeric width.
        /// </summary>
        public static long ParseAlphaNumericCounterString(string alphaNumeric)
        {
            long value = 0;
            long maxCounter = GetMaxCounterValue();
            int width = GetMaxCounterWidth(CounterElementDataFormatEnum.AlphaNumeric);

            if ((alphaNumeric.Length > 0) && (alphaNumeric.Length <= width))
            {
                string temp = alphaNumeric.ToUpperInvariant();
                for (int i = 0; i < temp.Length; i++)
                {
                    double next;
                    if ((temp[i] >= '0') && (temp[i] <= '9'))
                    {
                        next = (value * 36d) + (temp[i] - '0');
                        if (next <= maxCounter)
                        {
                            value *= 36;
                            value += temp[i] - '0';
                        }
                        else
                        {
                            value = maxCounter;
                            break;
                        }
                    }
                    else if ((temp[i] >= 'A') && (temp[i] <= 'Z'))
                    {
                        next = (value * 36d) + ((temp[i] - 'A') + 10);
                        if (next <= maxCounter)
                        {
                            value *= 36;
                            value += (temp[i] - 'A') + 10;
                        }
                        else
                        {
                            value = maxCounter;
                            break;
                        }

                    }
                    else
                    {
                        value = 0;
                        break;
                    }
                }
            }
            else if (alphaNumeric.Length > width)
            {
                // use max value
                value = maxCounter;
            }
            return value;
        }

        /// <summary>
        /// Inverse of ParseAlphaCounter: writes bijective base 26 from the right, and shows values
        /// of 0 or below as A, the same as 1. Trace for 28: index (28+25)%26=1 gives B and leaves
        /// (28-2)/26=1; index (1+25)%26=0 gives A and leaves (1-1)/26=0, which stops the loop,
        /// giving AB.
        /// </summary>
        public static string CounterToAlphaString(long value)
        {
            StringBuilder result = new StringBuilder();
            string digits = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            long runningValue = value;
            if (runningValue <= 0)
                runningValue = 1;
            do
            {
                // Adding 25 maps a remainder of 1 to index 0 (A) and a remainder of 0 to index 25
                // (Z); if the sum wraps past long.MaxValue, reading it as ulong keeps the
                // remainder right.
                int index = (int)((ulong)(runningValue + 25) % (ulong)digits.Length);
                result.Insert(0, digits[index]);
                // Removing the digit's weight, index + 1, before dividing keeps the next digit
                // bijective: 26 becomes Z, with 0 left over.
                runningValue -= index + 1;
                runningValue /= digits.Length;
            } while (runningValue > 0);
            return result.ToString();
        }

        /// <summary>
        /// Inverse of ParseAlphaCounter_0Based: ordinary base 26 with A as zero, so 0 gives A, 25
        /// gives Z and 26 gives BA. Negative values are shown as A.
        /// </summary>
        public static string CounterToAlphaString_0Based(long value)
        {
            StringBuilder result = new StringBuilder();
            string digits = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            long runningValue = value;
            if (runningValue <= 0)
                runningValue = 0;
            do
            {
                int index = (int)(runningValue % digits.Length);
                result.Insert(0, digits[index]);
                runningValue -= index;
                runningValue /= digits.Length;
            } while (runningValue > 0);
            return result.ToString();
        }

        /// <summary>
        /// Inverse of ParseAlphaNumericCounterString: ordinary base 36, so 0 gives "0" and 36 gives
        /// "10". A negative value gives an empty string because the loop never runs.
        /// </summary>
        public static string CounterToAlphaNumericString(long value)
        {
            StringBuilder result = new StringBuilder();
            string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            long runningValue = value;
            if (value == 0)
            {
                result.Append(digits[0]);
            }
            else
            {
                while (runningValue > 0)
                {
                    int index = (int)(runningValue % digits.Length);
                    result.Insert(0, digits[index]);
                    runningValue /= digits.Length;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns the maximum allowed counter value.
        /// </summary>
        public static long GetMaxCounterValue()
        {
            // 4294967295 normally, or long.MaxValue when LongCounter is set; parsing and
            // validation clamp to this.
            return Host.Settings.LongCounter ? long.MaxValue : uint.MaxValue;
        }

        /// <summary>
        /// Returns the maximum allowed counter width (in digits).
        /// </summary>
        public static int GetMaxCounterWidth(CounterElementDataFormatEnum dataType)
        {
            // The width is the length of the maximum rendered in that format, so it follows
            // LowerCounter's setting: with the 4294967295 limit, Numeric allows 10 characters, Hex
            // 8 and Octal 11. The maximum is rendered again on each call.
            long max = GetMaxCounterValue();
            return CounterToString(max, dataType, false).Length;
        }

        /// <summary>
        /// Gives each format a three-character default: 999, ZZZ as Alpha (18278), ZZZ as base 36
        /// (46655), FFF in hex (4095), 777 in octal (511) and ZZZ as zero-based letters (17575);
        /// any other format gets 999.
        /// </summary>
        public static long GetDefaultCounterValue(CounterElementDataFormatEnum dataType)
        {
            if (dataType == CounterElementDataFormatEnum.Numeric)
                return 999;
            else if (dataType == CounterElementDataFormatEnum.Alpha)
                return ParseAlphaCounter("ZZZ");
            else if (dataType == CounterElementDataFormatEnum.AlphaNumeric)
                return ParseAlphaNumericCounterString("ZZZ");
            else if (dataType == CounterElementDataFormatEnum.Hex)
                return 0xFFF;
            else if (dataType == CounterElementDataFormatEnum.Octal)
                return 511;
            else if (dataType == CounterElementDataFormatEnum.Alpha0Based)
                return ParseAlphaCounter_0Based("ZZZ");
            else
                return 999;
        }

        /// <summary>
        /// Base names come first, then CounterPropertyList.
        /// </summary>
        protected override void GetValidPropertyNameList(List<string> nameList)
        {
            base.GetValidPropertyNameList(nameList);
            nameList.AddRange(CounterPropertyList);
        }

        public CounterElementDataFormatEnum Format
        {
            get
            {
                CounterElementDataFormatEnum result;
                // Parsed without regard to case; missing or unknown text counts as Numeric.
                if (!Enum.TryParse<CounterElementDataFormatEnum>(_properties.GetProperty(PROP_FORMAT), true, out result))
                {
                    result = CounterElementDataFormatEnum.Numeric;
                }
                return result;
            }

            set
            {
                SetProperty(PROP_FORMAT, value);
            }
        }

        // the starting value of the counter
        public long Start
        {
            get
            {
                // need to handle parse error since property may be from external source
                long value;
                // Falls back to 1 when the text is not a plain long, while Reset stores 0.
                if (!GeneralUtility.TryParseStringToLong(_properties.GetProperty(PROP_COUNTER_START), out value))
                {
                    value = 1;
                }
                return value;
            }

            set
            {
                SetProperty(PROP_COUNTER_START, value);
            }
        }

        // the ending value of the counter
        public long Stop
        {
            get
            {
                // need to handle parse error since property may be from external source
                long value;
                // Falls back to 999 when the text does not parse, the same value Reset stores.
                if (!GeneralUtility.TryParseStringToLong(_properties.GetProperty(PROP_COUNTER_STOP), out value))
                {
                    value = 999;
                }
                return value;
            }

            set
            {
                SetProperty(PROP_COUNTER_STOP, value);
            }
        }

        // the current value of the counter
        public long Current
        {
            get
            {
                // need to handle parse error since property may be from external source
                long value;
                // If Current does not parse, it takes Start.
                if (!GeneralUtility.TryParseStringToLong(_properties.GetProperty(PROP_COUNTER_CURRENT), out value))
                {
                    value = Start;
                }
                return value;
            }

            set
            {
                SetProperty(PROP_COUNTER_CURRENT, value);
            }
        }

        // the step value to count by - default is 1
        public long Step
        {
            get
            {
                // need to handle parse error since property may be from external source
                long value;
                // If Step does not parse, the counter counts by 1.
                if (!GeneralUtility.TryParseStringToLong(_properties.GetProperty(PROP_COUNTER_STEP), out value))
                {
                    value = 1;
                }
                return value;
            }

            set
            {
                SetProperty(PROP_COUNTER_STEP, value);
            }
        }

        // the direction to count
        public CounterElementDirectionEnum Direction
        {
            get
            {
                CounterElementDirectionEnum result;
                // A missing or unknown direction counts up.
                if (!Enum.TryParse<CounterElementDirectionEnum>(_properties.GetProperty(PROP_COUNTER_DIRECTION), true, out result))
                {
                    result = CounterElementDirectionEnum.Up;
                }
                return result;
            }

            set
            {
                SetProperty(PROP_COUNTER_DIRECTION, value);
            }
        }

        // the text justification value
        public JustificationEnum Justification
        {
            get
            {
                JustificationEnum result;
                // Unknown text reads as Left.
                if (!Enum.TryParse<JustificationEnum>(_properties.GetProperty(PROP_COUNTER_JUSTIFICATION), true, out result))
                {
                    result = JustificationEnum.Left;
                }
                return result;
            }

            set
            {
                // The alignment is derived from the new justification and written with the silent
                // setter before the justification itself is stored.
                UpdateAlignment(value);
                SetProperty(PROP_COUNTER_JUSTIFICATION, value);
            }
        }

        // the padding value
        public PaddingEnum Padding
        {
            get
            {
                // A bare "0" is read as Zero before the enum parse; any other text that does not
                // parse reads as None.
                PaddingEnum result = PaddingEnum.None;
                string val = _properties.GetProperty(PROP_COUNTER_PADDING, String.Empty);
                if (val == "0")
                {
                    result = PaddingEnum.Zero;
                }
                else if (!Enum.TryParse<PaddingEnum>(_properties.GetProperty(PROP_COUNTER_PADDING), true, out result))
                {
                    result = PaddingEnum.None;
                }
                return result;
            }

            set
            {
                SetProperty(PROP_COUNTER_PADDING, value);
            }
        }

        public string Trigger
        {
            get
            {
                // A counter with no stored trigger uses the print trigger.
                return _properties.GetProperty(PROP_COUNTER_TRIGGER, VALUE_COUNTER_PRINT_TRIGGER);
            }
            set { SetProperty(PROP_COUNTER_TRIGGER, value); }
        }

        public bool TriggerIsCounter
        {
            get
            {
                // True when the trigger names a counter, meaning it starts with the counter id
                // prefix; this test is case-sensitive.
                return Trigger.StartsWith(IdPrefix);
            }
        }

        public bool ResetByShift
        {
            get
            {
                // True when the reset value starts with ShiftElementModel.IdPrefix.
                return ResetTime.StartsWith(ShiftElementModel.IdPrefix);
            }
        }

        /// <summary>
        /// Prevent Trigger name list from containing names of Shifts of Counters.
        /// </summary>
        public void ResetTriggerToPrintTrigger()
        {
            Trigger = CounterElementModel.VALUE_COUNTER_PRINT_TRIGGER;
        }

        /// <summary>
        /// Prevent AutoReset list from containing names of Shifts.
        /// </summary>
        public void ResetAutoResetToNoAutoReset()
        {
            // After this, DailyCounter and ResetByShift both read false, and the ResetTime setter
            // leaves Recall unchanged.
            ResetTime = VALUE_COUNTER_ROLLOVER;
        }

        public string ResetTime
        {
            get
            {
                // Defaults to Rollover, meaning no reset other than the counter's own rollover.
                return _properties.GetProperty(PROP_COUNTER_RESET, VALUE_COUNTER_ROLLOVER);
            }
            set
            {
                // if resetting by time, clear the recall flag
                PropertyList props = new PropertyList();
                // Both changes go into one list so that a single SetProperties call applies them
                // together.
                props.SetProperty(PROP_COUNTER_RESET, value);
                string reset = (string)value;
                // Any non-empty reset other than Rollover, shift names included, also stores
                // Recall as false; setting Rollover or an empty value leaves Recall as it is.
                if (!String.IsNullOrEmpty(reset) && !reset.Equals(VALUE_COUNTER_ROLLOVER, StringComparison.OrdinalIgnoreCase))
                {
                    props.SetProperty(PROP_COUNTER_RECALL, false);
                }
                SetProperties(props);
            }
        }

        // help method to check if the counter is a daily counter
        public bool DailyCounter
        {
            get
            {
                string reset = ResetTime;
                // Daily means a reset value that is not empty, not Rollover in any case and not a
                // shift name; any other text makes this true.
                if (String.IsNullOrEmpty(reset) ||
                    reset.Equals(VALUE_COUNTER_ROLLOVER, StringComparison.OrdinalIgnoreCase) ||
                    reset.StartsWith(ShiftElementModel.IdPrefix))
                {
                    return false;
                }
                return true;
            }

        }

        // the boolean value to indicate if the counter rolls over or stops when
        // reaching the Stop value
        public bool Rollover
        {
            get
            {
                // The getter defaults to false, but Reset stores true, so new counters roll over.
                return _properties.GetBoolProperty(PROP_COUNTER_ROLLOVER, false);
            }
            set
            {
                SetProperty(PROP_COUNTER_ROLLOVER, value);
            }
        }

        public bool Recall
        {
            get
            {
                // Defaults to false; the ResetTime setter clears it whenever a non-rollover reset
                // is chosen.
                return _properties.GetBoolProperty(PROP_COUNTER_RECALL, false);
            }
            set { SetProperty(PROP_COUNTER_RECALL, value); }
        }

        public bool RolloverSignal
        {
            get
            {
                return _properties.GetBoolProperty(PROP_COUNTER_ROLLOVERSIGNAL, false);
            }
            set { SetProperty(PROP_COUNTER_ROLLOVERSIGNAL, value); }
        }

        public bool LowerCase
        {
            get
            {
                // Read by display code: CounterToString lower-cases the whole result, and
                // GetIncludedChars lists a to z instead of A to Z.
                return _properties.GetBoolProperty(PROP_COUNTER_LOWERCASE, false);
            }
            set { SetProperty(PROP_COUNTER_LOWERCASE, value); }
        }

        public override string ElementIdPrefix
        {
            get { return CounterElementModel.IdPrefix; }
        }

        public override bool SupportMultiLine
        {
            get
            {
                // Counter text is never split over several lines.
                return false;
            }
        }

        public override Color ForeColor
        {
            get
            {
                // The colour comes from the shared paint theme, not from element properties.
                return ElementModel.PaintTheme.CounterElementColor;
            }
        }

        public override bool AllowEmbed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Equal only when the base comparison passes, the other element is a CounterElementModel
        /// and all fourteen counter values below match; any element that is not a counter compares
        /// unequal. LowerCase is not among the compared values.
        /// </summary>
        public override bool CheckSameSplitElement(ElementModel element)
        {
            // handle all simple property comparison
            if (base.CheckSameSplitElement(element))
            {
                CounterElementModel counterElement = element as CounterElementModel;
                if (counterElement != null)
                {
                    if ((counterElement.Start == this.Start) &&
                        (counterElement.Stop == this.Stop) &&
                        (counterElement.Current == this.Current) &&
                        (counterElement.Step == this.Step) &&
                        (counterElement.Padding == this.Padding) &&
                        (counterElement.DailyCounter == this.DailyCounter) &&
                        (counterElement.Direction == this.Direction) &&
                        (counterElement.Format == this.Format) &&
                        (counterElement.Justification == this.Justification) &&
                        (counterElement.Recall == this.Recall) &&
                        (counterElement.Trigger == this.Trigger) &&
                        (counterElement.ResetTime == this.ResetTime) &&
                        (counterElement.Rollover == this.Rollover) &&
                        (counterElement.RolloverSignal == this.RolloverSignal))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override bool IsEmpty
        {
            // Never reported as empty, whatever its values.
            get { return false; }
        }

        protected override void Reset()
        {
            // Base defaults first, then the counter defaults: Numeric from 0 to 999, counting up
            // by 1, left justified, unpadded, on the print trigger, reset only by rollover, with
            // rollover on. LowerCase is not written here, so its getter default of false applies.
            base.Reset();
            _properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
            _properties.SetProperty(PROP_FORMAT, CounterElementDataFormatEnum.Numeric);
            _properties.SetProperty(PROP_COUNTER_START, 0);
            _properties.SetProperty(PROP_COUNTER_STOP, 999);
            _properties.SetProperty(PROP_COUNTER_CURRENT, 0);
            _properties.SetProperty(PROP_COUNTER_STEP, 1);
            _properties.SetProperty(PROP_COUNTER_DIRECTION, CounterElementDirectionEnum.Up);
            _properties.SetProperty(PROP_COUNTER_JUSTIFICATION, JustificationEnum.Left);
            _properties.SetProperty(PROP_COUNTER_PADDING, PaddingEnum.None);
            _properties.SetProperty(PROP_COUNTER_TRIGGER, VALUE_COUNTER_PRINT_TRIGGER);
            _properties.SetProperty(PROP_COUNTER_RESET, VALUE_COUNTER_ROLLOVER);
            _properties.SetProperty(PROP_COUNTER_ROLLOVER, true);
            _properties.SetProperty(PROP_COUNTER_RECALL, false);
            _properties.SetProperty(PROP_COUNTER_ROLLOVERSIGNAL, false);
        }

        public override ElementModel DuplicateObject()
        {
            // A fresh instance on the same printhead data, filled by Copy, gives a copy of this
            // exact type.
            CounterElementModel e = new CounterElementModel(_printheadData);
            e.Copy(this);
            return e;
        }

        public override string ToString()
        {
            // Produces text such as "5:0 - 999", in the order Current, Start, Stop.
            return String.Format("{0}:{1} - {2}", Current, Start, Stop);
        }

        public override string GetLongestDisplayData(ElementDisplayFormatEnum format, FontData fontData)
        {
            long max = (Start > Stop) ? Start : Stop;
            string data = CounterToString(max, Format, LowerCase);
            if (Format == CounterElementDataFormatEnum.Numeric)
                data = new String('0', data.Length);
            else
            {
                data = new String('W', data.Length);
            }
            return data;
        }

        protected override Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
        {
            // The size is measured from that placeholder text, not from the current value.
            string text = GetLongestDisplayData(format, FontData);
            return TextBitmapGenerator.CalculateMultiLineTextSize(text, FontData, WidthX, CharacterSpace, LineSpace);
        }

        protected override string GetIncludedChars()
        {
            // Lists the characters the counter can print in its format: Octal 0 to 7; Numeric 0 to
            // 9; Hex 0 to 9 plus A to F; AlphaNumeric 0 to 9 plus A to Z; Alpha and Alpha0Based A
            // to Z. Letters follow LowerCase, so in lower case Hex gives 0 to 9 plus a to f.
            StringBuilder builder = new StringBuilder();

            CounterElementDataFormatEnum format = Format;

            if (format == CounterElementDataFormatEnum.Octal)
            {
                for (int i = 0; i <= 7; i++)
                {
                    builder.Append(i.ToString());
                }
            }
            else
            {
                // Letters are built as offsets from this base, so one loop serves both cases.
                char baseChar = LowerCase ? 'a' : 'A';

                if ((format == CounterElementDataFormatEnum.Numeric) ||
                    (format == CounterElementDataFormatEnum.Hex) ||
                    (format == CounterElementDataFormatEnum.AlphaNumeric))
                {
                    for (int i = 0; i <= 9; i++)
                    {
                        builder.Append(i.ToString());
                    }
                }

                if (format == CounterElementDataFormatEnum.Hex)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        builder.Append((char)(baseChar + j));
                    }
                }

                if ((format == CounterElementDataFormatEnum.Alpha) ||
                    (format == CounterElementDataFormatEnum.AlphaNumeric) ||
                    (format == CounterElementDataFormatEnum.Alpha0Based))
                {
                    for (int j = 0; j < 26; j++)
                    {
                        builder.Append((char)(baseChar + j));
                    }
                }
            }

            return builder.ToString();
        }

        public override string GetDisplayData(ElementDisplayFormatEnum format)
        {
            // Pads Current to the width of the larger bound rendered in the same format; a bound
            // of 0 or less leaves the width at 1. Example: Numeric, Stop 999, Current 7 gives 007
            // with Zero padding and two spaces then 7 with Space padding. With no padding, or with
            // text already at or over the width, Current is returned unpadded.
            CounterElementDataFormatEnum dataType = Format;

            long max = (Stop > Start) ? Stop : Start;
            int width = 1;
            bool lowerCase = LowerCase;

            if (max > 0)
            {
                width = CounterToString(max, dataType, lowerCase).Length;
            }

            StringBuilder result = new StringBuilder();
            string temp = CounterToString(Current, dataType, lowerCase);
            result.Append(temp);

            if (Padding != PaddingEnum.None)
            {
                if (result.Length < width)
                {
                    string paddingChar = " ";
                    if (Padding == PaddingEnum.Space)
                    {
                        paddingChar = " ";
                    }
                    else
                    {
                        // Padding that is not Space uses A for zero-based letters, where A is zero
                        // and AAB still reads as 1, and 0 for number formats; Alpha has no zero
                        // letter, so it keeps the space chosen above.
                        if (dataType == CounterElementDataFormatEnum.Alpha0Based)
                            paddingChar = "A";
                        else if (dataType != CounterElementDataFormatEnum.Alpha) paddingChar = "0";
                    }
                    // Inserts width minus length copies at the front; width 3 and text 7 insert
                    // two.
                    result.Insert(0, paddingChar, width - result.Length);
                }
            }
            return result.ToString();
        }

        public override bool IsStaticElement(bool shallowCheck)
        {
            // Never static, whatever shallowCheck is.
            return false;
        }

        protected override void UpdateInternalData(PropertyList properties, PropertyList oldProperties)
        {
            // Alignment is derived again from the stored justification after the base update, so
            // it follows justification whichever property changed.
            base.UpdateInternalData(properties, oldProperties);
            JustificationEnum justification;
            if (!Enum.TryParse<JustificationEnum>(_properties.GetProperty(PROP_COUNTER_JUSTIFICATION), true, out justification))
            {
                // we should not hit this code since property is normalized prior to this call
                justification = JustificationEnum.Left;
            }
            UpdateAlignment(justification);
        }

        public override void UpdateElementType(PropertyList properties)
        {
            // The element type is set to Variable whatever the list held.
            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
        }

        // called when message properties are validated (usually before send or save)
        protected override void ValidateElementProperties(PropertyList properties)
        {
            // Checks the incoming list and rewrites it in canonical form: Start, Stop and Current
            // are read as text in the chosen format, clamped to GetMaxCounterValue and stored as
            // numbers, while enum settings are stored by name. Any value that cannot be read
            // throws an Exception naming the setting, and Format is checked first because the
            // counter values are read in its alphabet.
            base.ValidateElementProperties(properties);

            string value;
            long num = 0;   // used to store parsed results for numeric properties
            // This starting value is replaced by the TryParse output; a Format that does not parse
            // throws.
            CounterElementDataFormatEnum format = CounterElementDataFormatEnum.AlphaNumeric;

            // Format string is not changed
            if (!Enum.TryParse<CounterElementDataFormatEnum>(properties.GetProperty(PROP_FORMAT), true, out format))
                throw new Exception("Invalid Data Format setting.");

            long max = GetMaxCounterValue();

            // Start
            value = properties.GetProperty(PROP_COUNTER_START);
            // Start is read in the format's alphabet, so "AB" as Alpha becomes 28; empty or
            // over-width text fails here and throws.
            if (!TryParseCounterString(value, format, out num))
                throw new Exception("Invalid Start value.");
            // Text within the width can still parse above the maximum, so the value is clamped.
            if (num > max)
                num = max;
            properties.SetProperty(PROP_COUNTER_START, num);

            // Stop
            value = properties.GetProperty(PROP_COUNTER_STOP);
            if (!TryParseCounterString(value, format, out num))
                throw new Exception("Invalid Stop value.");
            if (num > max)
                num = max;
            properties.SetProperty(PROP_COUNTER_STOP, num);

            // Current
            value = properties.GetProperty(PROP_COUNTER_CURRENT);
            if (!TryParseCounterString(value, format, out num))
                throw new Exception("Invalid Current value.");
            if (num > max)
                num = max;
            properties.SetProperty(PROP_COUNTER_CURRENT, num);

            // Step
            value = properties.GetProperty(PROP_COUNTER_STEP, "1");
            // Step is a plain decimal number in every format and defaults to 1 when absent.
            if (!GeneralUtility.TryParseStringToLong(value, out num))
                throw new Exception("Invalid Step value.");
            if (num > max)
                num = max;
            properties.SetProperty(PROP_COUNTER_STEP, num);

            // Direction
            CounterElementDirectionEnum direction = CounterElementDirectionEnum.Up;
            // A missing direction is taken as Up, and the value is stored back by enum name.
            value = properties.GetProperty(PROP_COUNTER_DIRECTION, direction.ToString());
            if (!Enum.TryParse<CounterElementDirectionEnum>(value, true, out direction))
                throw new Exception("Invalid Direction value.");
            properties.SetProperty(PROP_COUNTER_DIRECTION, direction.ToString());

            // Justification
            JustificationEnum justification = JustificationEnum.Left;
            value = properties.GetProperty(PROP_COUNTER_JUSTIFICATION, justification.ToString());
            if (!Enum.TryParse<JustificationEnum>(value, true, out justification))
                throw new Exception("Invalid Justification value.");
            properties.SetProperty(PROP_COUNTER_JUSTIFICATION, justification.ToString());

            // Padding
            PaddingEnum padding = PaddingEnum.Zero;
            // Missing padding defaults to Zero here, while the getter's fallback is None.
            value = properties.GetProperty(PROP_COUNTER_PADDING, padding.ToString());

            if (value == "0")
            {
                properties.SetProperty(PROP_COUNTER_PADDING, "Zero");
            }

            if (!Enum.TryParse<PaddingEnum>(value, true, out padding))
                throw new Exception("Invalid Padding value.");
            // Stored back as the enum name, replacing whatever text was read.
            properties.SetProperty(PROP_COUNTER_PADDING, padding.ToString());

            // Coerce Justification to Left if Padding is None
            if (padding == PaddingEnum.None && justification != JustificationEnum.Left)
            {
                // TopLeft is written directly; it is the alignment UpdateAlignment derives for
                // Left.
                justification = JustificationEnum.Left;
                properties.SetProperty(PROP_COUNTER_JUSTIFICATION, justification);
                properties.SetProperty(PROP_ALIGNMENT, ElementAlignmentEnum.TopLeft);
            }

            // Trigger
            // For now, trigger can only be an existing counter
            string trigger = properties.GetProperty(PROP_COUNTER_TRIGGER, String.Empty);
            // we can trigger off linked counters but not off itself.
            if (trigger != VALUE_COUNTER_PRINT_TRIGGER && !trigger.StartsWith("Counter", StringComparison.OrdinalIgnoreCase))
            {
                // A trigger that is neither the print trigger nor a counter name, an empty or
                // missing one included, falls back to the print trigger.
                properties.SetProperty(PROP_COUNTER_TRIGGER, VALUE_COUNTER_PRINT_TRIGGER);
            }
            // A counter may not trigger itself: its own name is the prefix, a space and the id,
            // such as Counter 3 for id 3, compared without regard to case.
            string currentId = ElementIdPrefix + " " + properties.Id;
            if (trigger.Equals(currentId, StringComparison.OrdinalIgnoreCase))
            {
                properties.SetProperty(PROP_COUNTER_TRIGGER, VALUE_COUNTER_PRINT_TRIGGER);
            }

            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
        }

        protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
        {
            base.NormalizeElementProperties(ref properties, includeRuntimeProperties);

            // Writes Start, Stop and Current as text in the element's current format, for example
            // 28 as AB for Alpha, which is the form TryParseCounterString reads back in
            // ValidateElementProperties. The format and the numbers come from this element, but
            // the letter case comes from the list being normalized.
            CounterElementDataFormatEnum format = Format;

            bool lowerCase = properties.GetBoolProperty(PROP_COUNTER_LOWERCASE, false);
            properties.SetProperty(PROP_COUNTER_START, CounterToString(Start, format, lowerCase));
            properties.SetProperty(PROP_COUNTER_STOP, CounterToString(Stop, format, lowerCase));
            properties.SetProperty(PROP_COUNTER_CURRENT, CounterToString(Current, format, lowerCase));

            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
        }

        public long GetNextValue(long current, out bool rolled_over)
        {
            // Moves current by one Step in the counter's direction and wraps to Start once it
            // passes Stop: Up wraps above Stop, and any other direction counts down and wraps
            // below Stop. The Rollover property is not read here. Example: Start 0, Stop 999, Step
            // 1 and current 999 give 1000, which is past Stop, so the result is 0 with rolled_over
            // true; counting down with Start 10, Stop 1 and current 1 gives 0, which wraps to 10.
            rolled_over = false;
            long output = current;
            if (Direction == CounterElementDirectionEnum.Up)
            {
                output += Step;
                rolled_over = (output > Stop);
            }
            else
            {
                output -= Step;
                rolled_over = (output < Stop);
            }
            if (rolled_over)
            {
                output = Start;
            }
            return output;
        }

        private void UpdateAlignment(JustificationEnum justification)
        {
            // Maps Center to TopCenter, Left to TopLeft and any other justification to TopRight,
            // so the FitContent starting value is always overwritten.
            ElementAlignmentEnum alignment = ElementAlignmentEnum.FitContent;
            if (justification == JustificationEnum.Center)
                alignment = ElementAlignmentEnum.TopCenter;
            else if (justification == JustificationEnum.Left)
                alignment = ElementAlignmentEnum.TopLeft;
            else
                alignment = ElementAlignmentEnum.TopRight;

            // Written with the silent setter; the Justification setter and UpdateInternalData both
            // reach it through this method.
            SetPropertySilent(PROP_ALIGNMENT, alignment);
        }
    }
}
