using System;
using System.IO;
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
        /// never written. The credential rule matches the base. unixODBC reads FILEDSN only in its
        /// ANSI SQLDriverConnect, while System.Data.Odbc connects through the wide one, so outside
        /// Windows the keys of the file's [ODBC] section are given in its place, as the driver
        /// manager would read them.
        /// </summary>
        protected override void GenerateConnectionStringExtraProperties(PropertyList props) {
            if (Environment.OSVersion.Platform != PlatformID.Unix || !File.Exists(_dataSource.DataSourceName))
                props.SetProperty(CONNSTR_PROP_FILEDSN, _dataSource.DataSourceName);
            else {
                bool inOdbcSection = false;
                foreach (string line in File.ReadAllLines(_dataSource.DataSourceName)) {
                    string text = line.Trim();
                    int equals = text.IndexOf('=');
                    if (text.StartsWith("["))
                        inOdbcSection = text.Equals("[ODBC]", StringComparison.OrdinalIgnoreCase);
                    else if (inOdbcSection && equals > 0)
                        props.SetProperty(text.Substring(0, equals).Trim(), text.Substring(equals + 1).Trim());
                }
            }

            if (!string.IsNullOrEmpty(_dataSource.UserID) || !string.IsNullOrEmpty(_dataSource.Password)) {
                props.SetProperty(CONNSTR_PROP_UID, _dataSource.UserID);
                props.SetProperty(CONNSTR_PROP_PWD, _dataSource.Password);
            }
        }
    }
}
