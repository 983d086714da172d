/*
 * A data source backend's contract: it describes itself, builds its data source string and
 * connection properties, lists databases, tables and columns, reads rows for chosen columns, and
 * counts, reads, adds, updates and deletes records found by an ID column and its value. It extends
 * IDisposable, so whoever creates one disposes it.
 */
namespace NorleRio.Orion.Model
{
    using NorleRio.Orion.Utility;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    public interface DataSourceDBHelper : IDisposable
    {
        string GetTitle();

        string GetDescription();

        bool IsReadyToConnect();

        string GenerateDataSourceString();

        void GenerateConnectionStringProperties(PropertyList props);

        string[] GetDatabaseList(bool filterSystemDatabases);

        /// <summary>
        /// Returns the table names and, through the out parameter, the table to preselect; an
        /// implementation must assign it on every return.
        /// </summary>
        string[] GetTableList(bool filterSystemTables, out string defaultSelectedTable);

        XmlSetting GetTableColumns();

        DataTable GetDataSourceDataTable(string[] columns, int topRowCount);

        List<string> GetAllRowsForColumn(string columnName);

        List<string> GetAllRowsForColumns(string[] columnName, string delimiter);

        Type GetDataIDColumnType(string idColumn);

        int GetDataRecordCount(string idColumn, object idData);

        PropertyList GetDataRecord(string idColumn, object idData, List<string> blobFiles);

        void AddDataRecord(PropertyList rowData);

        void UpdateDataRecord(string idColumn, object idData, PropertyList rowData);

        void DeleteDataRecord(string idColumn, object idData);

        string[] GetAutoNumberColumns(DbConnection connection, string table);

        bool AllowManuallyInputTableName();
    }
}
