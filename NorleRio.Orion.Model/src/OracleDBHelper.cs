/*
 * Supplies the Oracle settings for the shared DBMS helper base: the OraOLEDB provider, the
 * schema-table column names, connection properties for OS or user and password login, a SELECT
 * builder that limits rows with ROWNUM, and a display string. Schema rows are checked against a
 * list from the host settings that is read once per helper and kept in a field.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Text;
    using System.Linq;
    using Utility;

    public class OracleDBHelper : DBMSDataSourceDBHelper
    {
        /// <summary>
        /// Parsed on the first FilterTableSchemaRow call and reused afterwards, so later changes to
        /// the setting are not seen by this instance.
        /// </summary>
        private string[] _filteredTables = null;

        public OracleDBHelper(DataSourceModel dataSource) : base(dataSource)
        {
        }

        protected override bool NoBracketInTableColumnName
        {
            get { return true; }
        }

        public override string GetTitle()
        {
            return "Oracle";
        }

        public override string GetDescription()
        {
            return "Oracle Database";
        }

        protected override string GetProvider()
        {
            return "OraOLEDB.Oracle";
        }

        protected override string TableNameColumn
        {
            get { return "TABLE_NAME"; }
        }

        protected override string ViewNameColumn
        {
            get { return "TABLE_NAME"; }
        }

        protected override string SchemaNameColumn
        {
            get { return "TABLE_SCHEMA"; }
        }

        protected override bool FilterTableSchemaRow(DataRow row)
        {
            if (_filteredTables == null)
            {
                _filteredTables = GeneralUtility.SplitString(Host.Settings.OracleFilterSchema, ';', '\"', true);
            }

            // A row with no schema gives false; otherwise the trimmed, lowercased schema must
            // equal one of the entries exactly as SplitString returned them.
            string schema = row.Field<string>(SchemaNameColumn);
            if (string.IsNullOrEmpty(schema))
                return false;

            schema = schema.Trim().ToLower();
            if (_filteredTables.Contains(schema))
                return true;

            return false;
        }

        protected override void GenerateConnectionStringExtraProperties(PropertyList props)
        {
            props.SetProperty(CONNSTR_PROP_DATASOURCE, _dataSource.DataSourceName);

            // With OS authentication the user ID is "/" plus the OSAuthent flag and no password is
            // set; otherwise the stored user ID and password are used.
            if (_dataSource.OSAuthent)
            {
                props.SetProperty("OSAuthent", 1);
                props.SetProperty(CONNSTR_PROP_USERID, "/");
            }
            else
            {
                props.SetProperty(CONNSTR_PROP_USERID, _dataSource.UserID);
                props.SetProperty(CONNSTR_PROP_PASSWORD, _dataSource.Password);
            }
        }

        /// <summary>
        /// Builds the query for the configured table: columns A and B with topRowCount 10 on table
        /// T give "SELECT A,B FROM T WHERE ROWNUM &lt;= 10"; no columns gives *, and a count of 0
        /// or less adds no WHERE clause.
        /// </summary>
        protected override string GenerateSqlCommand(string[] columns, int topRowCount)
        {
            StringBuilder str = new StringBuilder();
            if (columns == null || columns.Length == 0)
            {
                str.Append("*");
            }
            else
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    if (str.Length > 0)
                        str.Append(',');
                    str.Append(columns[i]);
                }
            }

            string cmdFormat = "SELECT {0} FROM {1} {2}";
            string topCount = string.Empty;
            if (topRowCount > 0)
                topCount = string.Format("WHERE ROWNUM <= {0}", topRowCount);

            return string.Format(cmdFormat, str.ToString(), _dataSource.Table, topCount);
        }

        public override bool IsReadyToConnect()
        {
            // Needs a data source name and, unless OS authentication is on, a user ID; the
            // password may be empty.
            return !string.IsNullOrEmpty(_dataSource.DataSourceName) &&
                (_dataSource.OSAuthent || !string.IsNullOrEmpty(_dataSource.UserID));
        }

        public override string GenerateDataSourceString()
        {
            // The user ID appears only without OS authentication, as in "Oracle: [db(u1)].[EMP]".
            if (_dataSource.OSAuthent)
                return string.Format("{0}: [{1}].[{2}]", GetTitle(), _dataSource.DataSourceName, _dataSource.Table);
            else
                return string.Format("{0}: [{1}({2})].[{3}]", GetTitle(), _dataSource.DataSourceName,
                        _dataSource.UserID, _dataSource.Table);
        }
    }
}
