/*
 * Builds, parses and evaluates single-column conditions written as text like "[Qty] >= 5",
 * optionally followed by the backtick delimiter and one name=value option. A lazily built static
 * table lists the allowed operators and how many operands each takes. Instance methods read an
 * XmlSetting of column definitions, whose "oriontype" property decides quoting and comparison
 * rules. GenerateCondition writes the text and ParseCondition splits it back.
 * EvaluateConditionValue parses a condition and compares it against one row of data, turning any
 * exception into a false return plus a message. The DoNotPrint overloads also read the ClearData
 * option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    #region DBConditionHelper

    public class DBConditionHelper
    {
        /// <summary>
        /// ParseCondition splits on this character but keeps only the first two pieces, so any text
        /// after a second delimiter is ignored.
        /// </summary>
        public const char CONDITION_DELIMITER = '`';

        /// <summary>
        /// Matched case-insensitively against the parsed option name in both
        /// EvaluateDoNotPrintCondition overloads.
        /// </summary>
        public const string OPTIONNAME_DONOTPRINT_CLEARDATA = "ClearData";

        /// <summary>
        /// Built on the first GetOpCodeList call and then shared by every instance; creation has no
        /// locking.
        /// </summary>
        private static List<DBConditionOpCode> _opCodeList = null;

        /// <summary>
        /// The third constructor argument is the operand count: 0 for the emptiness checks and 1
        /// for the six comparisons. Callers that enumerate the list see the operators in the order
        /// added here.
        /// </summary>
        public static List<DBConditionOpCode> GetOpCodeList()
        {
            if (_opCodeList == null) 
            {
                _opCodeList = new List<DBConditionOpCode>();
                _opCodeList.Add(new DBConditionOpCode("IsEmpty", "Is Empty", 0));
                _opCodeList.Add(new DBConditionOpCode("NotEmpty", "Not Empty", 0));
                _opCodeList.Add(new DBConditionOpCode("==", "=", 1));
                _opCodeList.Add(new DBConditionOpCode("<>", "<>", 1));
                _opCodeList.Add(new DBConditionOpCode("<=", "<=", 1));
                _opCodeList.Add(new DBConditionOpCode("<", "<", 1));
                _opCodeList.Add(new DBConditionOpCode(">=", ">=", 1));
                _opCodeList.Add(new DBConditionOpCode(">", ">", 1));
            }
            return _opCodeList;
        }

        /// <summary>
        /// Linear search, case-insensitive, so "isempty" returns the item whose Code is "IsEmpty".
        /// ParseCondition relies on this to normalise casing. Returns null for an unknown code, and
        /// a null opCode throws when Equals is called on it.
        /// </summary>
        public static DBConditionOpCode GetOpCodeItem(string opCode)
        {
            foreach(DBConditionOpCode item in GetOpCodeList())
            {
                if (opCode.Equals(item.Code, StringComparison.InvariantCultureIgnoreCase)) return item;
            }
            return null;
        }

        /// <summary>
        /// Returns -1 for an unknown code, so callers that test "&gt; 0" treat it as taking no
        /// operand.
        /// </summary>
        public static int GetOpCodeParameterCount(string opCode)
        {
            DBConditionOpCode item = GetOpCodeItem(opCode);
            return (item != null) ? item.ParamCount : -1;
        }

        #region Instance

        /// <summary>
        /// Each section Id is a column name, and the section's "oriontype" property holds that
        /// column's type letter.
        /// </summary>
        private XmlSetting _columns = null;

        public DBConditionHelper(XmlSetting columns)
        {
            _columns = columns;
        }

        /// <summary>
        /// Returns an empty string for an empty name, an unknown column or a missing "oriontype"
        /// property.
        /// </summary>
        public string GetColumnDataType(string column)
        {
            if (!String.IsNullOrEmpty(column))
            {
                PropertyList item = _columns.GetItem(column);
                if (item != null)
                {
                    return item.GetProperty("oriontype", String.Empty);
                }
            }
            return String.Empty;
        }

        public string[] GetColumnsList()
        {
            List<string> List = new List<string>();
            foreach (PropertyList item in _columns.Sections)
            {
                List.Add(item.Id);
            }
            return List.ToArray();
        }

        /// <summary>
        /// Trims before bracketing, so " Qty " becomes "[Qty]". ParseCondition ends the column name
        /// at the first "]", so names containing "]" do not parse back.
        /// </summary>
        public string GenerateColumnNamePart(string column)
        {
            return "[" + column.Trim() + "]";
        }

        public string GenerateOpCodePart(string opCode)
        {
            return opCode;
        }

        /// <summary>
        /// For type "S" the raw value is wrapped in double quotes without escaping, so abc becomes
        /// "abc". Every other type, including an unknown column, is trimmed instead, which throws
        /// on a null value.
        /// </summary>
        public string GenerateValuePart(string column, string value)
        {
            string dataType = GetColumnDataType(column).ToUpperInvariant();
            if (dataType == "S")
            {
                return "\"" + value + "\"";
            }
            else
            {
                return value.Trim().ToString();
            }
        }

        public string GenerateOptionPart(string optionName, string optionValue)
        {
            return optionName + "=" + optionValue;
        }

        /// <summary>
        /// Worked example: column Qty of type "I" with "&gt;=" and " 5 " gives "[Qty] &gt;= 5". An
        /// unknown or empty column emits no condition part, so the result can be only
        /// "`ClearData=true", or empty if there is no option either. Because unknown operators
        /// count -1, they never get a value part.
        /// </summary>
        public string GenerateCondition(string column, string opCode, string value, string optionName, string optionValue)
        {
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(column))
            {
                PropertyList prop = _columns.GetItem(column);
                if (prop != null)
                {
                    sb.Append(GenerateColumnNamePart(column));
                    sb.Append(" " + GenerateOpCodePart(opCode));
                    if (GetOpCodeParameterCount(opCode) > 0)
                    {
                        sb.Append(" " + GenerateValuePart(column, value));
                    }
                }
            }
            if (!String.IsNullOrEmpty(optionName))
            {
                sb.Append(CONDITION_DELIMITER + GenerateOptionPart(optionName, optionValue));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true with every output empty for null or empty input, and false for malformed
        /// text. It throws when a one-operand operator names a column missing from _columns.
        /// </summary>
        public bool ParseCondition(string conditionStr, out string column, out string opCode, out string value, out string optionName, out string optionValue)
        {
            optionValue = optionName = value = opCode = column = String.Empty;

            // Extract info
            if (String.IsNullOrEmpty(conditionStr)) return true;
                
            string conditionPart = String.Empty;
            string optionPart = String.Empty;
            string[] tempArr = conditionStr.Split(CONDITION_DELIMITER);
            if (tempArr.Length > 0) conditionPart = tempArr[0];
            if (tempArr.Length > 1) optionPart = tempArr[1];
            // The option is split on '=' and only the first two tokens are used, so "A=b=c" yields
            // name A and value b. An option without '=' is dropped.
            tempArr = optionPart.Split('=');
            if (tempArr.Length > 1)
            {
                // The option outputs are set before the condition part is checked, so they stay
                // filled even when the method later returns false.
                optionName = tempArr[0];
                optionValue = tempArr[1];
            }

            if (!String.IsNullOrEmpty(conditionPart))
            {
                int first = conditionPart.IndexOf("]");
                // Rejects text with no "]" at all, or with "]" as its first character.
                if (first <= 0) return false;

                column = conditionPart.Substring(0, first + 1).Trim();
                // Any text before "[" makes the column part fail this check.
                if (!column.StartsWith("[") || !column.EndsWith("]")) return false;
                column = column.Substring(1, column.Length - 2).Trim();
                string opCodeAndValue = conditionPart.Substring(first + 1).TrimStart();
                if (opCodeAndValue.Length == 0) return false;

                // Extract opcode & value
                int second = opCodeAndValue.IndexOf(" ");
                // The operator runs to the first space, or to the end when there is none. For
                // example, "== 5" gives "==" and "IsEmpty" gives the whole string.
                if (second <= 0) second = opCodeAndValue.Length;
                opCode = opCodeAndValue.Substring(0, second).Trim();
                DBConditionOpCode opCodeItem = GetOpCodeItem(opCode);
                if (opCodeItem == null) return false;

                // Replaces the user's casing with the table's casing, because
                // EvaluateConditionValue compares comparison operators case-sensitively.
                opCode = opCodeItem.Code;
                if (opCodeItem.ParamCount > 0)
                {
                    PropertyList col = _columns.GetItem(column);
                    if (col == null) throw new Exception("Invalid Column detected in condition - " + column);

                    // Everything after the operator becomes the value, so "hello world" stays
                    // whole. Zero-operand operators leave value empty even if text follows.
                    value = opCodeAndValue.Substring(second).TrimStart();
                    string dataType = col.GetProperty("oriontype", String.Empty).ToUpper();
                    if (dataType == "S")
                    {
                        // Only "S" columns lose one matching pair of double or single quotes.
                        // Unquoted text is kept as written.
                        if ((value.StartsWith("\"") && value.EndsWith("\""))
                            || (value.StartsWith("'") && value.EndsWith("'")))
                        {
                            value = value.Substring(1, value.Length - 2);
                        }
                    }
                }
                
            }
            return true;
        }

        /// <summary>
        /// clearData becomes true only when the option is named ClearData and its value converts to
        /// true through StringToBool, which defaults to false. The option is honoured even when
        /// evaluation fails, because parsing sets it first.
        /// </summary>
        public bool EvaluateDoNotPrintCondition(PropertyList dbData, string condition, out bool conditionValue, out bool clearData)
        {
            clearData = false;
            string error, dbColumn, optionName, optionValue;
            bool result = EvaluateConditionValue(dbData, condition, out conditionValue, out error, out dbColumn, out optionName, out optionValue);
            if (optionName.Equals(OPTIONNAME_DONOTPRINT_CLEARDATA, StringComparison.InvariantCultureIgnoreCase))
            {
                clearData = GeneralUtility.StringToBool(optionValue, false);
            }
            return result;
        }
        /// <summary>
        /// Same as the overload above, but also exposes the parsed column name.
        /// </summary>
        public bool EvaluateDoNotPrintCondition(PropertyList dbData, string condition, out string dbColumn, out bool conditionValue, out bool clearData)
        {
            clearData = false;
            string error, optionName, optionValue;
            bool result = EvaluateConditionValue(dbData, condition, out conditionValue, out error, out dbColumn, out optionName, out optionValue);
            if (optionName.Equals(OPTIONNAME_DONOTPRINT_CLEARDATA, StringComparison.InvariantCultureIgnoreCase))
            {
                clearData = GeneralUtility.StringToBool(optionValue, false);
            }
            return result;
        }

        public bool EvaluateConditionValue(PropertyList dbData, string condition, out bool conditionValue)
        {
            string error, dbColumn, optionName, optionValue;
            return EvaluateConditionValue(dbData, condition, out conditionValue, out error, out dbColumn, out optionName, out optionValue);
        }

        /// <summary>
        /// Returns true when evaluation completed. It returns false, with conditionValue false and
        /// the exception message in error, for a parse failure, an unknown column or unparseable
        /// data. A condition with no column part, such as an option-only string, evaluates to true.
        /// </summary>
        public bool EvaluateConditionValue(PropertyList dbData, string condition, out bool conditionValue, out string error, out string dbColumn, out string optionName, out string optionValue)
        {
            error = String.Empty;
            dbColumn = String.Empty;
            conditionValue = false;
            optionName = String.Empty;
            optionValue = String.Empty;
            try
            {
                string column, opCode, value;
                if (!ParseCondition(condition, out column, out opCode, out value, out optionName, out optionValue))
                {
                    throw new Exception("Invalid condition." + condition);
                }
                dbColumn = column;

                if (String.IsNullOrEmpty(column))
                {
                    conditionValue = true;
                }
                else
                {
                    // A column missing from the row reads as empty.
                    string dataValue = dbData.GetProperty(column, String.Empty);
                    string dataType = GetColumnDataType(column).ToUpperInvariant();
                    bool dataIsEmpty = String.IsNullOrEmpty(dataValue);

                    int compareResult = 0;

                    if (opCode.Equals("IsEmpty", StringComparison.InvariantCultureIgnoreCase))
                    {
                        conditionValue = dataIsEmpty;
                    }
                    else if (opCode.Equals("NotEmpty", StringComparison.InvariantCultureIgnoreCase))
                    {
                        conditionValue = !dataIsEmpty;
                    }
                    else
                    {
                        // Empty data in an "I", "N" or "D" column satisfies only "<>". For
                        // example, an empty Qty makes "== 5" false and "<> 5" true. Other non-"S"
                        // types with empty data are always false.
                        if (dataIsEmpty && dataType != "S")
                        {
                            if (dataType == "I" || dataType == "N" || dataType == "D")
                            {
                                conditionValue = (opCode == "<>");
                            }
                            else
                            {
                                conditionValue = false;
                            }
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(value) || dataType == "S")
                            {
                                // string.CompareTo uses the current culture's comparison. An empty
                                // operand also falls here for numeric columns, so "[Qty] =="
                                // against "3" compares 3 with an empty string.
                                compareResult = dataValue.CompareTo(value);
                            }
                            else if (dataType == "I")
                            {
                                long lDataValue = 0;
                                long lValue = 0;
                                // Both sides must parse. Otherwise the thrown exception is caught
                                // below and the method returns false with the message.
                                if (!Int64.TryParse(dataValue, out lDataValue) || !Int64.TryParse(value, out lValue))
                                {
                                    throw new Exception("Invalid integer data - " + dataValue + ", " + value);
                                }
                                compareResult = lDataValue.CompareTo(lValue);
                            }
                            else if (dataType == "N")
                            {
                                double lDataValue = 0;
                                double lValue = 0;
                                // double.TryParse and DateTime.TryParse both use the current
                                // culture's formats.
                                if (!double.TryParse(dataValue, out lDataValue) || !double.TryParse(value, out lValue))
                                {
                                    throw new Exception("Invalid double data - " + dataValue + ", " + value);
                                }
                                compareResult = lDataValue.CompareTo(lValue);
                            }
                            else if (dataType == "D")
                            {
                                DateTime lDataValue;
                                DateTime lValue;
                                if (!DateTime.TryParse(dataValue, out lDataValue) || !DateTime.TryParse(value, out lValue))
                                {
                                    throw new Exception("Invalid datetime data - " + dataValue + ", " + value);
                                }
                                compareResult = lDataValue.CompareTo(lValue);
                            }

                            // Only the sign of compareResult matters. For example, data 3 against
                            // value 5 gives a negative result, so "<", "<=" and "<>" are true and
                            // the rest false.
                            conditionValue = (opCode == "==") && (compareResult == 0) ||
                                             (opCode == "<>") && (compareResult != 0) ||
                                             (opCode == "<=") && (compareResult <= 0) ||
                                             (opCode == "<") && (compareResult < 0) ||
                                             (opCode == ">=") && (compareResult >= 0) ||
                                             (opCode == ">") && (compareResult > 0);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            return false;
        }
        #endregion
    }

    #endregion
}
