using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model {
    /// <summary>
    /// Same as the named DSN helper, except that DataSourceName holds the file DSN. Readiness and
    /// display text are inherited.
    /// </summary>
    public class OdbcDSNFileDBHelper : OdbcDSNDBHelper {

        public OdbcDSNFileDBHelper(DataSourceModel dataSource) : base(dataSource) { }

        public override string GetTitle() {
            return "ODBC DSN File";
        }

        public override string GetDescription() {
            return "ODBC DSN File";
        }

        /// <summary>
        /// Replaces the base method rather than extending it, so FILEDSN is set and the DSN key is
        /// never written. The credential rule matches the base.
        /// </summary>
        protected override void GenerateConnectionStringExtraProperties(PropertyList props) {
            props.SetProperty(CONNSTR_PROP_FILEDSN, _dataSource.DataSourceName);

            if (!string.IsNullOrEmpty(_dataSource.UserID) || !string.IsNullOrEmpty(_dataSource.Password)) {
                props.SetProperty(CONNSTR_PROP_UID, _dataSource.UserID);
                props.SetProperty(CONNSTR_PROP_PWD, _dataSource.Password);
            }
        }
    }
}
