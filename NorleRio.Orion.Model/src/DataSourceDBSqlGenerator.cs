using System;
using System.Text;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Builds the SQL text of the ODBC helpers from the templates of the User.DBSQL settings
    /// ({0} table, {1} columns, {2} values). Values always go in as ? markers bound by the caller.
    /// Names get the data source's table and column name prefix and suffix; where it has none,
    /// the old NoBracket flag decides (false: [ ], true or missing: nothing), as DataSourceManager
    /// converts it. A schema-qualified table ("dbo.Orders", as GetTableList lists them) is quoted
    /// part by part.
    /// </summary>
    public class DataSourceDBSqlGenerator
    {
        public const string SQL_SELECT_ALL_FROM = "SELECT * FROM {0}";
        public const string SQL_SELECT_COLUMNS_FROM = "SELECT {1} FROM {0}";
        public const string SQL_WHERE_FALSE = " WHERE 1=0";
        public const string SQL_WHERE_COL_EQUALS = " WHERE {0} = ?";
        public const string SQL_INSERT_INTO_COLVALUES = "INSERT INTO {0} ({1}) VALUES ({2})";
        public const string SQL_UPDATE_SET_COLUMNS = "UPDATE {0} SET {1}";
        public const string SQL_DELETE_FROM = "DELETE FROM {0}";

        private DataSourceModel _dataSource;

        public DataSourceDBSqlGenerator(DataSourceModel dataSource)
        {
            _dataSource = dataSource;
        }

        private string GetNameDecoration(string propName, string bracket)
        {
            string defaultValue = _dataSource.Properties.GetBoolProperty(ODBCDataSourceDBHelper.CONNSTR_PROP_NOBRACKET, true) ? string.Empty : bracket;
            return _dataSource.Properties.GetProperty(propName, defaultValue);
        }

        public string GenerateTableName(string table)
        {
            string prefix = GetNameDecoration(ODBCDataSourceDBHelper.CONNSTR_PROP_TBLNAME_PREFIX, "[");
            string suffix = GetNameDecoration(ODBCDataSourceDBHelper.CONNSTR_PROP_TBLNAME_SUFFIX, "]");
            return prefix + table.Replace(".", suffix + "." + prefix) + suffix;
        }

        public string GenerateColumnName(string column)
        {
            return GetNameDecoration(ODBCDataSourceDBHelper.CONNSTR_PROP_COLNAME_PREFIX, "[") + column
                + GetNameDecoration(ODBCDataSourceDBHelper.CONNSTR_PROP_COLNAME_SUFFIX, "]");
        }

        /// <summary>
        /// A row count of 0 selects no rows (only the column metadata); any other count selects all,
        /// the reader stops where it wants.
        /// </summary>
        private static string LimitRows(string sql, int topRowCount)
        {
            return (topRowCount == 0) ? sql + Host.Settings.DBSQLWhereFalse : sql;
        }

        public string GenerateSQL_SelectAll(int topRowCount)
        {
            return GenerateSQL_SelectAll(_dataSource.Table, topRowCount);
        }

        public string GenerateSQL_SelectAll(string table, int topRowCount)
        {
            return LimitRows(string.Format(Host.Settings.DBSQLSelectAllFrom, GenerateTableName(table)), topRowCount);
        }

        /// <summary>
        /// columns is the list of column names already built with GenerateColumnName.
        /// </summary>
        public string GenerateSQL_SelectColumnsFrom(string table, string columns)
        {
            return string.Format(Host.Settings.DBSQLSelectColumnsFrom, GenerateTableName(table), columns);
        }

        public string GenerateSQL_SelectColumnFrom(string table, string column, int topRowCount)
        {
            return LimitRows(GenerateSQL_SelectColumnsFrom(table, GenerateColumnName(column)), topRowCount);
        }

        /// <summary>
        /// All columns of the rows whose column equals the one bound value.
        /// </summary>
        public string GenerateSQL_SelectAllQueryColumn(string table, string column)
        {
            return GenerateSQL_SelectAll(table, -1) + string.Format(Host.Settings.DBSQLWhereColumnEquals, GenerateColumnName(column));
        }

        public string GenerateSQL_InsertColumnValues(string table, string columns, string values)
        {
            return string.Format(Host.Settings.DBSQLInsertIntoColumns, GenerateTableName(table), columns, values);
        }

        /// <summary>
        /// updateClause holds "column = ?" items; the row is found by the bound value of column.
        /// </summary>
        public string GenerateSQL_UpdateColumnsQuery(string table, string updateClause, string column)
        {
            return string.Format(Host.Settings.DBSQLUpdateSetColumns, GenerateTableName(table), updateClause)
                + string.Format(Host.Settings.DBSQLWhereColumnEquals, GenerateColumnName(column));
        }

        public string GenerateSQL_DeleteQueryColumn(string table, string column)
        {
            return string.Format(Host.Settings.DBSQLDeleteFrom, GenerateTableName(table))
                + string.Format(Host.Settings.DBSQLWhereColumnEquals, GenerateColumnName(column));
        }
    }
}
