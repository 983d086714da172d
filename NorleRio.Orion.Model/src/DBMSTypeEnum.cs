namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Kind of database a data source reads; stored by name. The upper-case ODBC and TEXT names
    /// are the ones the data source forms use.
    /// </summary>
    public enum DBMSTypeEnum
    {
        Unknown = -1,
        SqlServer = 0,
        Oracle,
        Access,
        Excel,
        Text,
        OdbcAccess,
        OdbcSqlServer,
        OdbcDSN,
        OdbcDSNFile,
        AzureBCAPI,

        None = Unknown,
        TEXT = Text,
        ODBCAccess = OdbcAccess,
        ODBCSqlServer = OdbcSqlServer,
        ODBCDSN = OdbcDSN,
        ODBCDSNFile = OdbcDSNFile
    }
}
