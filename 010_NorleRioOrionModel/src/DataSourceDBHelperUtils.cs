using System;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Conversions shared by the data source helpers.
    /// </summary>
    public static class DataSourceDBHelperUtils
    {
        /// <summary>
        /// The column type code Orion stores as "oriontype": S text, I integer, N decimal number,
        /// D date/time, B yes/no; empty for types a message cannot print (binary data).
        /// </summary>
        public static string DotNetDataTypeToOrionDataType(string dotNetTypeName)
        {
            switch (dotNetTypeName)
            {
                case "String":
                case "Char":
                case "Guid":
                    return "S";
                case "Byte":
                case "SByte":
                case "Int16":
                case "UInt16":
                case "Int32":
                case "UInt32":
                case "Int64":
                case "UInt64":
                    return "I";
                case "Single":
                case "Double":
                case "Decimal":
                    return "N";
                case "DateTime":
                case "DateTimeOffset":
                case "TimeSpan":
                    return "D";
                case "Boolean":
                    return "B";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Line breaks of any kind (CR LF, CR, LF) become one LF.
        /// </summary>
        public static string PreProcessDBData_CrLf(string data)
        {
            if (string.IsNullOrEmpty(data)) return data;
            return data.Replace("\r\n", "\n").Replace('\r', '\n');
        }

        /// <summary>
        /// A printer command ends at a line feed, so line feeds in data are sent as the two
        /// characters \n.
        /// </summary>
        public static string EscapeNewLineCharacterForPrinter(string data)
        {
            if (string.IsNullOrEmpty(data)) return data;
            return data.Replace("\n", "\\n");
        }
    }
}
