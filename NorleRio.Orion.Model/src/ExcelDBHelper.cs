/*
 * Supplies the Excel-specific settings for the shared DBMS helper base: the OLE DB provider,
 * connection-string properties chosen by file extension and header flag, a readiness check and the
 * rule applied to schema rows to pick worksheet tables. GetAutoNumberColumns always returns an
 * empty array.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.IO;
    using Utility;

    public class ExcelDBHelper : DBMSDataSourceDBHelper
    {
        /// <summary>
        /// Only the .xls extension, in any letter case, selects the older format; every other
        /// extension gets Excel 12.0 Xml.
        /// </summary>
        public static bool IsExcel97_2003File(string fileName)
        {
            string ext = FileIOUtility.GetFileExtensionName(fileName);
            return ext.Equals(".xls", StringComparison.OrdinalIgnoreCase);
        }

        public ExcelDBHelper(DataSourceModel dataSource) : base(dataSource)
        {
        }

        public override string GetTitle()
        {
            return "Excel";
        }

        public override string GetDescription()
        {
            return "Microsoft Excel File";
        }

        protected override string GetProvider()
        {
            return "Microsoft.ACE.OLEDB.12.0";
        }

        protected override void GenerateConnectionStringExtraProperties(PropertyList props)
        {
            string fileName = _dataSource.DataSourceName;
            string dataFormat = "Excel 12.0 Xml";
            if (IsExcel97_2003File(fileName))
                dataFormat = "Excel 8.0;";

            props.SetProperty(CONNSTR_PROP_DATASOURCE, fileName);

            // HDR defaults to false; for a .xlsx file with HDR true the value becomes "Excel 12.0
            // Xml;IMEX=1;HDR=YES".
            bool hasHeaderRow = _dataSource.Properties.GetBoolProperty("HDR", false);
            props.SetProperty("Extended Properties",
                    string.Format("{0};IMEX=1;HDR={1}", dataFormat, (hasHeaderRow ? "YES" : "NO")));
        }

        public override bool IsReadyToConnect()
        {
            return !string.IsNullOrEmpty(_dataSource.DataSourceName) && File.Exists(_dataSource.DataSourceName);
        }

        protected override bool FilterTableSchemaRow(DataRow row)
        {
            try
            {
                //XLS 中表名不需要DEMILITER_LEFT括符。表名以以$结尾的即为有效的 Table
                string tableName = row.Field<string>(TableNameColumn);
                // Returns true for names ending in neither "$" nor "$'"; names with either ending,
                // and a null name whose check throws and is caught, give false.
                if (!tableName.EndsWith("$") && !tableName.EndsWith("$'"))
                    return true;
            }
            catch { }

            return false;
        }

        public override string[] GetAutoNumberColumns(DbConnection connection, string table)
        {
            return new string[] { };
        }
    }
}
