using System;
using System.Collections.Generic;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Database fields of an element: which columns it reads, how their values are formatted and
    /// put into the element for a record.
    /// </summary>
    public abstract partial class ElementModel
    {
        #region Field format data

        // A field format is kept as one text: fields separated by FORMAT_SEPARATOR, in the order
        // type, format, month offset, day offset, expression, letter case, start, length, prefix,
        // postfix. The separator inside a field is written doubled.
        const char FORMAT_SEPARATOR = '|';

        static string EscapeFormatField(string s)
        {
            return string.IsNullOrEmpty(s) ? string.Empty : s.Replace("|", "||");
        }

        static List<string> SplitFormatFields(string data)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == FORMAT_SEPARATOR)
                {
                    if (i + 1 < data.Length && data[i + 1] == FORMAT_SEPARATOR)
                    {
                        sb.Append(FORMAT_SEPARATOR);
                        i++;
                        continue;
                    }
                    fields.Add(sb.ToString());
                    sb.Clear();
                }
                else sb.Append(data[i]);
            }
            fields.Add(sb.ToString());
            return fields;
        }

        public static string GenerateDBFieldFormatData(DBFieldFormatTypeEnum formatType, string format, int monthOffset, int dayOffset,
            string expression, LetterCaseTypeEnum letterCase, int startPos, int length, string prefix, string postfix)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((int)formatType).Append(FORMAT_SEPARATOR);
            sb.Append(EscapeFormatField(format)).Append(FORMAT_SEPARATOR);
            sb.Append(monthOffset).Append(FORMAT_SEPARATOR);
            sb.Append(dayOffset).Append(FORMAT_SEPARATOR);
            sb.Append(EscapeFormatField(expression)).Append(FORMAT_SEPARATOR);
            sb.Append((int)letterCase).Append(FORMAT_SEPARATOR);
            sb.Append(startPos).Append(FORMAT_SEPARATOR);
            sb.Append(length).Append(FORMAT_SEPARATOR);
            sb.Append(EscapeFormatField(prefix)).Append(FORMAT_SEPARATOR);
            sb.Append(EscapeFormatField(postfix));
            return sb.ToString();
        }

        /// <summary>
        /// Reads a field format made by GenerateDBFieldFormatData. Missing or unreadable parts get
        /// their defaults: general text, no offsets, no case change, the whole text (start 1,
        /// length 0), no prefix or postfix.
        /// </summary>
        public static void ParseDBFieldFormatData(string formatData, out DBFieldFormatTypeEnum formatType, out string format,
            out int monthOffset, out int dayOffset, out string expression, out LetterCaseTypeEnum letterCase,
            out int startPos, out int length, out string prefix, out string postfix)
        {
            formatType = DBFieldFormatTypeEnum.General;
            format = string.Empty;
            monthOffset = 0;
            dayOffset = 0;
            expression = string.Empty;
            letterCase = LetterCaseTypeEnum.None;
            startPos = 1;
            length = 0;
            prefix = string.Empty;
            postfix = string.Empty;
            if (string.IsNullOrEmpty(formatData)) return;

            List<string> f = SplitFormatFields(formatData);
            int i;
            if (f.Count > 0 && GeneralUtility.TryParseStringToInt32(f[0], out i) && Enum.IsDefined(typeof(DBFieldFormatTypeEnum), i))
                formatType = (DBFieldFormatTypeEnum)i;
            if (f.Count > 1) format = f[1];
            if (f.Count > 2 && GeneralUtility.TryParseStringToInt32(f[2], out i)) monthOffset = i;
            if (f.Count > 3 && GeneralUtility.TryParseStringToInt32(f[3], out i)) dayOffset = i;
            if (f.Count > 4) expression = f[4];
            if (f.Count > 5 && GeneralUtility.TryParseStringToInt32(f[5], out i) && Enum.IsDefined(typeof(LetterCaseTypeEnum), i))
                letterCase = (LetterCaseTypeEnum)i;
            if (f.Count > 6 && GeneralUtility.TryParseStringToInt32(f[6], out i)) startPos = i;
            if (f.Count > 7 && GeneralUtility.TryParseStringToInt32(f[7], out i)) length = i;
            if (f.Count > 8) prefix = f[8];
            if (f.Count > 9) postfix = f[9];
        }

        #endregion

        #region Database fields

        /// <summary>
        /// Columns of the data source the element reads.
        /// </summary>
        public virtual IList<string> GetDatabaseFieldInUse()
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(DatabaseField)) list.Add(DatabaseField);
            return list;
        }

        /// <summary>
        /// Clears the field when the data source no longer has its column; returns how many fields
        /// were cleared.
        /// </summary>
        public virtual int UpdateDBField(DataSourceModel dataSource, XmlSetting columnsInfo)
        {
            int deleted = 0;
            string field = DatabaseField;
            if (!string.IsNullOrEmpty(field) && (columnsInfo == null || columnsInfo.GetItem(field) == null))
            {
                DatabaseField = string.Empty;
                deleted++;
            }
            return deleted;
        }

        /// <summary>
        /// A field's value as the element shows it.
        /// </summary>
        public virtual string GetFormattedDBFieldData(string dbFieldValue)
        {
            return dbFieldValue;
        }

        /// <summary>
        /// Puts one record into the element. Returns true when the element changed.
        /// </summary>
        public bool ApplyDBFieldData(PropertyList dbFieldData, string graphicFolder, bool printDefaultForEmtpy, PropertyList dbFieldDataInUse)
        {
            string value = null;
            string field = DatabaseField;
            if (!string.IsNullOrEmpty(field) && dbFieldData != null && dbFieldData.Exists(field))
            {
                value = dbFieldData.GetProperty(field);
                if (dbFieldDataInUse != null) dbFieldDataInUse.SetProperty(field, value);
            }
            return ApplyDBFieldDataExtraProcess(dbFieldData, value, graphicFolder, printDefaultForEmtpy, dbFieldDataInUse);
        }

        /// <summary>
        /// The element's own use of a record's field value (null when the record lacks the field):
        /// the formatted value becomes the data; an empty value keeps the current data when
        /// printDefaultForEmtpy.
        /// </summary>
        public virtual bool ApplyDBFieldDataExtraProcess(PropertyList dbFieldData, string dbFieldValue, string graphicFolder, bool printDefaultForEmtpy, PropertyList dbFieldDataInUse)
        {
            if (dbFieldValue == null) return false;
            string newData = GetFormattedDBFieldData(dbFieldValue);
            if (string.IsNullOrEmpty(newData) && printDefaultForEmtpy) return false;
            if (newData == Data) return false;
            SetPropertySilent(PROP_DATA, newData);
            return true;
        }

        /// <summary>
        /// Evaluates the do-not-print condition on a record: notPrint when it holds and asks the
        /// element to be left out; getString is the column it read.
        /// </summary>
        public void ApplyDBFieldData_DoNotPrintCondition(DBConditionHelper helper, PropertyList dbFieldData, PropertyList dbFieldDataInUse,
            out string getString, out bool notPrint)
        {
            getString = string.Empty;
            notPrint = false;
            string condition = DoNotPrintCondition;
            if (string.IsNullOrEmpty(condition) || helper == null || dbFieldData == null) return;
            bool conditionValue, clearData;
            string column;
            if (helper.EvaluateDoNotPrintCondition(dbFieldData, condition, out column, out conditionValue, out clearData))
            {
                getString = column;
                if (!string.IsNullOrEmpty(column) && dbFieldDataInUse != null && dbFieldData.Exists(column))
                    dbFieldDataInUse.SetProperty(column, dbFieldData.GetProperty(column));
                if (conditionValue)
                {
                    if (clearData) SetPropertySilent(PROP_DATA, string.Empty);
                    else notPrint = true;
                }
            }
        }

        #endregion

        #region System IDs in database rows

        /// <summary>
        /// A copy of a database row in which every embedded system id ("{SYSID n}", any case,
        /// n = 1..TotalSysIDs) is replaced by that printer's system id n. Null when there is no
        /// row or no value of it holds an embedded system id, so the caller leaves its message
        /// as it is (002 DatabaseServer/DBServerForm before the message files are sent).
        /// </summary>
        public static PropertyList ApplySysIDOnDbData(PropertyList dbData, PrinterModel printer)
        {
            if (dbData == null || printer == null) return null;
            bool found = false;
            PropertyList result = new PropertyList();
            result.Copy(dbData);
            foreach (KeyValuePair<string, string> kv in dbData.Properties)
            {
                string value = kv.Value;
                if (string.IsNullOrEmpty(value) || !PrinterConfigurationHelper.IsSysIDEmbedded(value)) continue;
                for (int n = 1; n <= PrinterConfigurationHelper.TotalSysIDs; n++)
                {
                    string embedded = PrinterConfigurationHelper.GenerateEmbeddedSysIDString(n);
                    string sysId = printer.Configuration.GetSysID(n) ?? string.Empty;
                    int at = 0;
                    while ((at = value.IndexOf(embedded, at, StringComparison.OrdinalIgnoreCase)) >= 0)
                    {
                        value = value.Substring(0, at) + sysId + value.Substring(at + embedded.Length);
                        at += sysId.Length;
                    }
                }
                result.SetProperty(kv.Key, value);
                found = true;
            }
            return found ? result : null;
        }

        #endregion
    }
}
