/*
 * Builds ODBC connection settings that name a configured data source (DSN) rather than a driver.
 * GetDriver yields an empty string, and the DSN name goes into the property list. The helper
 * counts as ready to connect once a DSN name is present, with no check on database or table.
 */
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model {
    public class OdbcDSNDBHelper : ODBCDataSourceDBHelper {

        public OdbcDSNDBHelper(DataSourceModel dataSource) : base(dataSource) { }

        public override string GetTitle() {
            return "ODBC DSN";
        }

        public override string GetDescription() {
            return "ODBC DSN";
        }

        protected override string GetDriver() {
            return string.Empty;
        }

        protected override void GenerateConnectionStringExtraProperties(PropertyList props) {
            props.SetProperty(CONNSTR_PROP_DSN, _dataSource.DataSourceName);

            // Both keys are written together, so a password set with an empty user ID still emits
            // an empty UID.
            if (!string.IsNullOrEmpty(_dataSource.UserID) || !string.IsNullOrEmpty(_dataSource.Password)) {
                props.SetProperty(CONNSTR_PROP_UID, _dataSource.UserID);
                props.SetProperty(CONNSTR_PROP_PWD, _dataSource.Password);
            }
        }

        public override bool IsReadyToConnect() {
            return !string.IsNullOrEmpty(_dataSource.DataSourceName);
        }

        /// <summary>
        /// Credentials appear in the display string only when OS authentication is off; the user ID
        /// is then shown in brackets after the database name.
        /// </summary>
        public override string GenerateDataSourceString() {
            if (_dataSource.OSAuthent)
                return string.Format("{0}: [{1}\\({2}].[{3}]", GetTitle(), _dataSource.DataSourceName, _dataSource.DBName, _dataSource.Table);
            return string.Format("{0}: [{1}\\{2}({3})].[{4}]", GetTitle(), _dataSource.DataSourceName, _dataSource.DBName, _dataSource.UserID, _dataSource.Table);
        }
    }
}
