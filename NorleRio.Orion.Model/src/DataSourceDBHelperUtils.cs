using System;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Conversions shared by the data source helpers.
    /// </summary>
    public static class DataSourceDBHelperUtils
    {
        /// <summary>
        /// The column type code Orion stores as "oriontype" (I, N, D, S, or B for BLOB); the ODBC
        /// helper holds the mapping.
        /// </summary>
        public static string DotNetDataTypeToOrionDataType(string dotNetTypeName)
        {
            return ODBCDataSourceDBHelper.DotNetDataTypeToOrionDataType1(dotNetTypeName);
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
