/*
 * Supplies the Access-specific pieces that the shared DBMS helper base needs: a title and
 * description, the OLE DB provider name, the connection-string properties for a database file, a
 * readiness check and a query for auto-number columns. The path to the database file is the data
 * source name.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.IO;
    using Utility;

    public class AccessDBHelper : DBMSDataSourceDBHelper
    {
        public AccessDBHelper(DataSourceModel dataSource) : base(dataSource)
        {
        }

        public override string GetTitle()
        {
            return "Access";
        }

        public override string GetDescription()
        {
            return "Microsoft Access Database";
        }

        protected override string GetProvider()
        {
            return "Microsoft.ACE.OLEDB.12.0";
        }

        protected override void GenerateConnectionStringExtraProperties(PropertyList props)
        {
            props.SetProperty(CONNSTR_PROP_DATASOURCE, _dataSource.DataSourceName);
            // Without a password, the fixed user admin with an empty password is set; with one,
            // only the database password property is added and no user ID or password entry is
            // written here.
            if (string.IsNullOrEmpty(_dataSource.Password))
            {
                props.SetProperty(CONNSTR_PROP_USERID, "admin");
                props.SetProperty(CONNSTR_PROP_PASSWORD, string.Empty);
            }
            else
            {
                props.SetProperty("Jet OLEDB:Database Password", _dataSource.Password);
            }
        }

        public override bool IsReadyToConnect()
        {
            // Ready only when a path is set and names an existing file; nothing is opened to check
            // it.
            return !string.IsNullOrEmpty(_dataSource.DataSourceName) && File.Exists(_dataSource.DataSourceName);
        }

        public override string[] GetAutoNumberColumns(DbConnection dbConnection, string table)
        {
            System.Collections.Generic.List<string> retList = new System.Collections.Generic.List<string>();
            // The connection must be an OleDbConnection; any other type leaves oleDBConn null and
            // the schema call then throws.
            OleDbConnection oleDBConn = dbConnection as OleDbConnection;
            // Restrictions are catalog, schema, table and column; only the table is restricted, so
            // every column of that table comes back.
            DataTable dt = oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, table, null });
            try
            {
                foreach (DataRow rowInfo in dt.Rows)
                {
                    // A column is reported when its flags and data type match one of two fixed
                    // combinations; the second also needs the default expression GenGUID(),
                    // compared ignoring case.
                    if (rowInfo["COLUMN_FLAGS"] != null && rowInfo["DATA_TYPE"] != null && rowInfo["COLUMN_DEFAULT"] != null)
                    {
                        if (rowInfo["COLUMN_FLAGS"].ToString() == "90" && rowInfo["DATA_TYPE"].ToString() == "3")
                        {
                            retList.Add(rowInfo["COLUMN_NAME"].ToString());
                        }
                        else if (rowInfo["COLUMN_FLAGS"].ToString() == "122" && rowInfo["DATA_TYPE"].ToString() == "72"
                            && rowInfo["COLUMN_DEFAULT"].ToString().Equals("GenGUID()", StringComparison.OrdinalIgnoreCase))
                        {
                            retList.Add(rowInfo["COLUMN_NAME"].ToString());
                        }
                    }
                }
            }
            finally
            {
                if (dt != null)
                    dt.Dispose();
            }

            return retList.ToArray();
        }
    }
}
