/*
 * Abstract ODBC data-source helper that opens a fresh OdbcConnection from
 * _dataSource.ConnectionString for each operation, builds its SQL through the
 * DataSourceDBSqlGenerator created in the constructor, and closes the connection before returning.
 * Subclasses supply the driver name, extra connection-string properties, title and readiness
 * check. GenerateConnectionStringProperties resets the property list, writes the driver, and then
 * calls the subclass hook. Table discovery reads the Tables and then the Views schema collections,
 * merges schema-qualified names without duplicates, can filter system tables, and sorts the
 * result. Reads turn each reader row into a PropertyList keyed by column name, and inserts and
 * updates bind PropertyList values to positional ? placeholders in enumeration order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;


using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
  /// <summary>
  /// Besides _dataSource and _sqlGenerator, no state is kept between calls. Every connection,
  /// command and reader is a local of the method that uses it.
  /// </summary>
  public abstract class ODBCDataSourceDBHelper : DataSourceDBHelper, IDisposable
  {

    /// <summary>
    /// Keys written into the PropertyList by GenerateConnectionStringProperties and by the
    /// subclasses' GenerateConnectionStringExtraProperties.
    /// </summary>
    public const string CONNSTR_PROP_DRIVER = "Driver";
    public const string CONNSTR_PROP_SERVER = "Server";
    public const string CONNSTR_PROP_DBQ = "DBQ";

    public const string CONNSTR_PROP_DSN = "DSN";
    public const string CONNSTR_PROP_FILEDSN = "FILEDSN";
    public const string CONNSTR_PROP_TRUSTEDCONNECTION = "Trusted_Connection";

    public const string CONNSTR_PROP_UID = "Uid";
    public const string CONNSTR_PROP_PWD = "Pwd";

    public const string CONNSTR_PROP_NOBRACKET = "NoBracket";

    public const string CONNSTR_PROP_TBLNAME_PREFIX = "TblNamePrefix";
    public const string CONNSTR_PROP_TBLNAME_SUFFIX = "TblNameSuffix";
    public const string CONNSTR_PROP_COLNAME_PREFIX = "ColNamePrefix";
    public const string CONNSTR_PROP_COLNAME_SUFFIX = "ColNameSuffix";


    /// <summary>
    /// _dataSource supplies ConnectionString, Table, DataSourceName and credentials to every
    /// method. _sqlGenerator is built from the same model instance in the constructor.
    /// </summary>
    protected DataSourceModel _dataSource = null;
    protected DataSourceDBSqlGenerator _sqlGenerator = null;


    /// <summary>
    /// Only stores the model and builds the SQL generator from it. No database access happens here.
    /// </summary>
    public ODBCDataSourceDBHelper(DataSourceModel dataSource)
    {
      _dataSource = dataSource;
      _sqlGenerator = new DataSourceDBSqlGenerator(dataSource);
    }

    #region IDispose

    /// <summary>
    /// Empty because no connection, command or reader is held in a field.
    /// </summary>
    virtual public void Dispose()
    {
    }

    #endregion

    #region Data Source DB Helper Implementation


    /// <summary>
    /// When false, GetTableList skips the Views collection entirely and returns only names found in
    /// the Tables collection.
    /// </summary>
    protected virtual bool SupportViews
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// The base allows it, and subclasses override this to return false.
    /// </summary>
    public virtual bool AllowManuallyInputTableName()
    {
      return true;
    }



    /// <summary>
    /// Example: title "Access (ODBC)", DataSourceName "c:\x.mdb" and Table "T1" give "Access
    /// (ODBC): [c:\x.mdb].[T1]".
    /// </summary>
    public virtual string GenerateDataSourceString()
    {
      return string.Format("{0}: [{1}].[{2}]", this.GetTitle(), _dataSource.DataSourceName, _dataSource.Table);
    } 

    /// <summary>
    /// Fills props with the key/value pairs that a connection string is built from.
    /// </summary>
    public virtual void GenerateConnectionStringProperties(PropertyList props)
    {
      // The reset drops keys left by an earlier call. The driver is written before the subclass
      // hook, so the hook can add or overwrite keys such as Server, DBQ, Uid and Pwd.
      props.Reset();

      // A null or empty driver leaves the Driver key absent.
      if (!string.IsNullOrEmpty(GetDriver()))
      {
        props.SetProperty(CONNSTR_PROP_DRIVER, GetDriver());
      }

      this.GenerateConnectionStringExtraProperties(props);
    }

    /// <summary>
    /// The base returns an empty array and does not look at filterSystemDatabases.
    /// </summary>
    public virtual string[] GetDatabaseList(bool filterSystemDatabases)
    {
      return new string[] { };
    }

    /// <summary>
    /// Hook for subclasses to drop rows from the Tables and Views collections: returning true
    /// excludes the row. The base keeps every row.
    /// </summary>
    protected virtual bool FilterTableSchemaRow(DataRow row)
    {
      return false;
    }

    /// <summary>
    /// Column names read from the schema DataTables. TABLE_NAME and TABLE_SCHEM are column names of
    /// the ODBC SQLTables result.
    /// </summary>
    protected virtual string TableNameColumn
    {
      get
      {
          return "TABLE_NAME";
      }
    }

    protected virtual string ViewNameColumn
    {
      get
      {
        return "TABLE_NAME";
      }
    }

    protected virtual string SchemaNameColumn
    {
      get
      {
        return "TABLE_SCHEM";
      }
    }

    // get avaialble tables/views list
    public virtual string[] GetTableList(bool filterSystemTables, out string defaultSelectedTable)
    {
      // The base sets this to empty and never names a default table.
      defaultSelectedTable = string.Empty;

      // Before each add, an IndexOf check drops a name seen earlier, for example a name listed in
      // both Tables and Views.
      List<string> tables = new List<string>();

      using (OdbcConnection conn = new OdbcConnection(_dataSource.ConnectionString))
      {
        try
        {
          conn.Open();

          // Goes through the local GetSchema wrapper rather than conn.GetSchema so that its
          // fallback path applies.
          DataTable tableSchema = GetSchema(conn, OdbcMetaDataCollectionNames.Tables);

          // Column Restrictions: collection-dependant, some are: TABLE_SCHEM, TABLE_NAME
          string schemaNameColumn = SchemaNameColumn;
          // If the driver's result has no schema column, names stay unqualified, because indexing
          // a missing column by name would throw.
          if (!string.IsNullOrEmpty(schemaNameColumn))
          {
            if (!tableSchema.Columns.Contains(schemaNameColumn)) schemaNameColumn = null;
          }
          string tableNameColumn = TableNameColumn;

          string tableName, schema;
          foreach (DataRow row in tableSchema.Rows)
          {
            // DataRow's column lookup falls back to a case-insensitive match, so "table_type"
            // finds TABLE_TYPE.
            string tableType = row.Field<string>("table_type");

            // Only TABLE and VIEW rows pass. SYSTEM TABLE rows pass as well, but only when the
            // connection's DataSource reports "EXCEL".
            if (tableType.Equals("TABLE", StringComparison.OrdinalIgnoreCase)
              || tableType.Equals("VIEW", StringComparison.OrdinalIgnoreCase)
              || (conn.DataSource == "EXCEL" && tableType.Equals("SYSTEM TABLE", StringComparison.OrdinalIgnoreCase))  // Excel specific
              )
            {
              if (!this.FilterTableSchemaRow(row))
              {
                tableName = row.Field<string>(tableNameColumn);
                if (!string.IsNullOrEmpty(tableName))
                {
                  if (!string.IsNullOrWhiteSpace(schemaNameColumn))
                  {
                    schema = row.Field<string>(schemaNameColumn);

                    // Example: schema "dbo" and table "Orders" become "dbo.Orders". A null or
                    // empty schema leaves "Orders".
                    if (!string.IsNullOrEmpty(schema)) tableName = schema + "." + tableName;
                  }

                  if (tables.IndexOf(tableName) < 0)
                  {
                    tables.Add(tableName);
                  }
                }
              }
            }
          }

          if (this.SupportViews) // 有的 DB 不支持 View ，比如 Excel ，在用 View 会失败
          {
            // The Views pass repeats the table logic with ViewNameColumn and no table_type test.
            // Any failure in it is only printed to debug output, so the tables already collected
            // are still returned.
            try
            {
              tableSchema = GetSchema(conn, OdbcMetaDataCollectionNames.Views);

              // Column Restrictions: TABLE_SCHEM, TABLE_NAME
              schemaNameColumn = SchemaNameColumn;
              if (!string.IsNullOrEmpty(schemaNameColumn))
              {
                if (!tableSchema.Columns.Contains(schemaNameColumn)) schemaNameColumn = null;
              }
              tableNameColumn = ViewNameColumn;
              foreach (DataRow row in tableSchema.Rows)
              {
                if (!this.FilterTableSchemaRow(row))
                {
                  tableName = row.Field<string>(tableNameColumn);
                  if (!string.IsNullOrEmpty(tableName))
                  {
                    if (!string.IsNullOrWhiteSpace(schemaNameColumn))
                    {
                      schema = row.Field<string>(schemaNameColumn);

                      if (!string.IsNullOrEmpty(schema)) tableName = schema + "." + tableName;
                    }

                    if (tables.IndexOf(tableName) < 0)
                    {
                      tables.Add(tableName);
                    }
                  }
                }
                else
                {
                  System.Diagnostics.Debug.Print(row.Field<string>("table_schema"));
                }
              }
            }
            catch (Exception ex)
            {
              System.Diagnostics.Debug.Print(ex.ToString());
            }

          }

        }
        finally
        {
          // Close runs before the using block disposes the connection, even when opening or a
          // schema read throws.
          if (conn != null) conn.Close();
        }
      }

      // Filtering runs after the connection is closed and works on the merged, unsorted list. The
      // base FilterSystemTables removes nothing.
      if (filterSystemTables)
      {
        this.FilterSystemTables(tables);
      }

      // List.Sort uses the default string comparer, which is culture-sensitive. Qualified names
      // therefore order by their schema prefix first.
      tables.Sort();

      return tables.ToArray();
    }

    /// <summary>
    /// The Tables or Views collection of the connection (the SQLTables result: TABLE_CAT,
    /// TABLE_SCHEM, TABLE_NAME, TABLE_TYPE, REMARKS). Mono's System.Data lacks the metadata
    /// resource GetSchema reads, so there the same SQLTables call that GetSchema makes is made
    /// through the command.
    /// </summary>
    private static DataTable GetSchema(OdbcConnection conn, string collectionName)
    {
      try
      {
        return conn.GetSchema(collectionName);
      }
      catch (ArgumentNullException)
      {
        // Reflection finds OdbcCommand's non-public ExecuteReaderFromSQLMethod. The enum type of
        // its second parameter is parsed for the SQLTABLES member, so no internal type is named at
        // compile time.
        MethodInfo method = typeof(OdbcCommand).GetMethod("ExecuteReaderFromSQLMethod", BindingFlags.NonPublic | BindingFlags.Instance);
        object sqlTables = Enum.Parse(method.GetParameters()[1].ParameterType, "SQLTABLES");
        // Tables requests both TABLE and SYSTEM TABLE, so the EXCEL case in GetTableList still
        // sees system tables. Any other collection name is treated as Views.
        string tableTypes = (collectionName == OdbcMetaDataCollectionNames.Tables) ? "TABLE,SYSTEM TABLE" : "VIEW";
        DataTable table = new DataTable(collectionName);
        using (OdbcCommand cmd = new OdbcCommand(string.Empty, conn))
        using (OdbcDataReader reader = (OdbcDataReader)method.Invoke(cmd, new object[] { new object[] { null, null, null, tableTypes }, sqlTables }))
        {
          // Load copies the reader's columns and rows into the table, so the column names are
          // whatever the driver returns.
          table.Load(reader);
        }
        return table;
      }
    }

    // this function assumes that the DataSource is preset and correct
    public virtual XmlSetting GetTableColumns()
    {
      // Each result column becomes one item. Its Id is the column name, and its properties are
      // type (the full .NET type name, e.g. System.Int32), oriontype, size and, for auto-number
      // columns, auto=1.
      XmlSetting xml = new XmlSetting("columns", "col", "prop", "name");

      using (OdbcConnection conn = new OdbcConnection(_dataSource.ConnectionString))
      {
        try
        {
          conn.Open();

          // CommandBehavior.SchemaOnly below means only column metadata is read from this
          // statement, never rows.
          string sql = _sqlGenerator.GenerateSQL_SelectAll(0);   // SELECT * FROM table

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            string[] autoColumns = new string[0];
            // Auto-number detection is best effort: any exception leaves autoColumns empty, and
            // the columns are still listed without the auto flag. It finishes on the open
            // connection before the schema reader below is opened.
            try
            {
              autoColumns = this.GetAutoNumberColumns(conn, _dataSource.Table);
            }
            catch (Exception ex)
            {
              Debug.Print(ex.Message + "\n" + ex.StackTrace.ToString());
            }

            string columnName;
            // GetSchemaTable yields one row per result column, with ColumnName, DataType and
            // ColumnSize among its fields.
            using (OdbcDataReader odbcReader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
            using (DataTable dataTable = odbcReader.GetSchemaTable())
            {
              foreach (DataRow row in dataTable.Rows)
              {
                PropertyList prop = new PropertyList();

                columnName = row["ColumnName"].ToString();
                prop.Id = columnName;
                prop.SetProperty("type", row["DataType"].ToString());
                Type tp = row["DataType"] as Type;
                // DataType holds a Type, and its short Name (e.g. Int32) is what gets mapped.
                prop.SetProperty("oriontype", DataSourceDBHelperUtils.DotNetDataTypeToOrionDataType(tp.Name));
                prop.SetProperty("size", row["ColumnSize"].ToString());

                // The match ignores case, so "ID" from the schema matches "id" from the
                // auto-number list.
                foreach (string name in autoColumns)
                {
                  if (columnName.Equals(name, StringComparison.OrdinalIgnoreCase))
                  {
                    prop.SetProperty("auto", "1");
                    break;
                  }
                }

                xml.AddItem(prop);
              }
            }
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }

      return xml;

    }

    /// <summary>
    /// Returns the names whose IsAutoIncrement flag is true in the schema table of a SELECT * on
    /// the given table. The result is empty if the driver's schema table has no such column. The
    /// given connection must be an open OdbcConnection, and this method neither opens nor closes
    /// it.
    /// </summary>
    public virtual string[] GetAutoNumberColumns(DbConnection dbConnection, string table)
    {
      List<string> list = new List<string>();
      OdbcConnection conn = dbConnection as OdbcConnection;

      string sql = _sqlGenerator.GenerateSQL_SelectAll(table, 0);   // SELECT * FROM table

      using (OdbcCommand cmd = new OdbcCommand(sql, conn))
      using (OdbcDataReader reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
      using (DataTable dataTable = reader.GetSchemaTable())
      {
        // Checked first because indexing a missing IsAutoIncrement column would throw.
        bool hasAutoIncrProperty = false;
        foreach (DataColumn col in dataTable.Columns)
        {
          if (col.ColumnName.Equals("IsAutoIncrement", StringComparison.OrdinalIgnoreCase))
          {
            hasAutoIncrProperty = true;
            break;
          }
        }

        foreach (DataRow row in dataTable.Rows)
        {
          PropertyList prop = new PropertyList();

          if (hasAutoIncrProperty)
          {
            // The value's text, such as "True" or "False", is parsed to decide.
            if (bool.Parse(row["IsAutoIncrement"].ToString()))
            {
              list.Add(row["ColumnName"].ToString());
            }
          }
        }
      }

      return list.ToArray();
    }

    /// <summary>
    /// Maps a .NET type short name to a one-letter code, with case-sensitive matching. Integer-like
    /// types, including Boolean and TimeSpan, give I; Single, Double and Decimal give N; DateTime
    /// gives D; Char, String and Guid give S. Byte[] gives B only when Host.Settings.DBBlobField is
    /// set. Example: "Int64" gives "I", while "Byte[]" with the setting off, or any unlisted name,
    /// gives an empty string.
    /// </summary>
    public static string DotNetDataTypeToOrionDataType1(string typeName)
    {
      string[] typesI = { "Byte", "SByte", "Boolean", "Int16", "Int32", "Int64", "UInt16", "UInt32", "UInt64", "TimeSpan" };
      string[] typesN = { "Single", "Double", "Decimal" };
      string[] typesD = { "DateTime" };
      string[] typesS = { "Char", "String", "Guid" };
      string[] typesB = { "Byte[]" };

      string ret = string.Empty;
      if (Array.IndexOf(typesI, typeName) >= 0)
        ret = "I";
      else if (Array.IndexOf(typesN, typeName) >= 0)
        ret = "N";
      else if (Array.IndexOf(typesD, typeName) >= 0)
        ret = "D";
      else if (Array.IndexOf(typesS, typeName) >= 0)
        ret = "S";
      else if (Array.IndexOf(typesB, typeName) >= 0 && Host.Settings.DBBlobField)
        ret = "B";

      return ret;
    }

    /// <summary>
    /// A null or empty columns array selects every column. Otherwise each name goes through
    /// GenerateColumnName, and the results are joined with commas into a SELECT of those columns
    /// from _dataSource.Table. Example: {"A","B"} gives the generated forms of A and B separated by
    /// a comma.
    /// </summary>
    protected virtual string GenerateSqlCommand(string[] columns, int topRowCount)
    {
      if (columns == null || columns.Length == 0)
      {
        return _sqlGenerator.GenerateSQL_SelectAll(-1);   // SELECT * FROM table
      }
      else
      {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < columns.Length; i++)
        {
          if (sb.Length > 0) sb.Append(',');
          sb.Append(_sqlGenerator.GenerateColumnName(columns[i]));
        }
        return _sqlGenerator.GenerateSQL_SelectColumnsFrom(_dataSource.Table, sb.ToString());
      }
    }

    /// <summary>
    /// Rows are limited by the adapter rather than in SQL. For topRowCount &gt; 0, Fill(0,
    /// topRowCount, ...) keeps at most that many rows starting from the first; zero or a negative
    /// value loads all rows. The adapter opens and closes its own connection from the connection
    /// string.
    /// </summary>
    public virtual DataTable GetDataSourceDataTable(string[] columns, int topRowCount)
    {
      DataTable table = null;

      string connectionString = _dataSource.ConnectionString;

      string sql = GenerateSqlCommand(columns, topRowCount);

      OdbcDataAdapter adapter = new OdbcDataAdapter(sql, connectionString);

      table = new DataTable();
      // The invariant locale makes the table's string comparisons and sorting independent of the
      // user's culture.
      table.Locale = CultureInfo.InvariantCulture;
      if (topRowCount > 0)
        adapter.Fill(0, topRowCount, new DataTable[] { table });
      else
        adapter.Fill(table);

      return table;
    }

    // For specific column
    public virtual List<string> GetAllRowsForColumn(string columnName)
    {
      // Collects the text of the first column for each row and skips values whose text is empty.
      List<string> list = new List<string>();

      using (OdbcConnection conn = new OdbcConnection(_dataSource.ConnectionString))
      {
        try
        {
          conn.Open();

          string sql = GenerateSqlCommand(new string[] { columnName }, -1); // no topRowCount at present

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
              while (reader.Read())
              {
                // SQL NULL comes back as DBNull, not null. DBNull's text is empty, so the empty
                // check below drops NULLs.
                if (reader[0] != null)
                {
                  string data = reader[0].ToString();
                  if (!string.IsNullOrEmpty(data))
                    list.Add(data);
                }
              }
            }
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }

      return list;
    }

    // For multiple columns, the data of which is present delimited
    public List<string> GetAllRowsForColumns(string[] columnNames, string columnDelimiter)
    {
      // Each row becomes one string of all its fields joined by columnDelimiter. NULL fields
      // become empty text but keep their delimiter: A=1, B=NULL, C=x with "|" gives "1||x". No row
      // is skipped, even when all its fields are empty.
      List<string> list = new List<string>();

      using (OdbcConnection conn = new OdbcConnection(_dataSource.ConnectionString))
      {
        try
        {
          conn.Open();

          string sql = GenerateSqlCommand(columnNames, -1); // no topRowCount at present

          StringBuilder sb = new StringBuilder();

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          using (OdbcDataReader reader = cmd.ExecuteReader())
          {
            while (reader.Read())
            {
              // sb is reused for every row, so it is cleared before each one.
              sb.Clear();
              for (int i = 0; i < reader.FieldCount; i++)
              {
                if (i > 0) sb.Append(columnDelimiter);
                if (reader[i] != null)
                {
                  sb.Append(reader[i].ToString());
                }
              }
              list.Add(sb.ToString());
            }
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }

      return list;
    }

    public virtual System.Type GetDataIDColumnType(string idColumn)
    {
      // The type comes from the result metadata of a single-column select. The reader is never
      // advanced, so no row needs to exist.
      System.Type type = null;

      using (OdbcConnection conn = new OdbcConnection(_dataSource.ConnectionString))
      {
        try
        {
          conn.Open();

          string sql = _sqlGenerator.GenerateSQL_SelectColumnFrom(_dataSource.Table, idColumn, 0);
          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
              type = reader.GetFieldType(0);
            }
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }

      return type;
    }

    public virtual int GetDataRecordCount(string idColumn, object idData)
    {
      // The method either throws or returns a count of zero or more, because the count is reset to
      // 0 as soon as the reader opens.
      int rowCount = -1;

      using (OdbcConnection conn = new OdbcConnection(_dataSource.ConnectionString))
      {
        try
        {
          conn.Open();

          string sql = _sqlGenerator.GenerateSQL_SelectAllQueryColumn(_dataSource.Table, idColumn);

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            // ODBC binds parameters by position, so this single value fills the one ? placeholder
            // that the generated query must contain. The name is only a label.
            cmd.Parameters.AddWithValue(idColumn, idData);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
              rowCount = 0;

              // Rows are counted by reading through all of them.
              while (reader.Read())
              {
                rowCount++;
              }
            }

          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }

      return rowCount;
    }

    public virtual IList<PropertyList> GetDataRecordList(string idColumn, object idData)
    {
      // These public members forward to the overloads below with the model's own connection string
      // and table.
      return GetDataRecordList(_dataSource.ConnectionString, _dataSource.Table, idColumn, idData);
    }

    public virtual PropertyList GetDataRecord(string idColumn, object idData, List<string> blobFiles)
    {
      return GetDataRecord(_dataSource.ConnectionString, _dataSource.Table, idColumn, idData, blobFiles);
    }

    public virtual void AddDataRecord(PropertyList rowData)
    {
      AddDataRecord(_dataSource.ConnectionString, _dataSource.Table, rowData);
    }

    public virtual void UpdateDataRecord(string idColumn, object idData, PropertyList rowData)
    {
      UpateDataRecord(_dataSource.ConnectionString, _dataSource.Table, idColumn, idData, rowData);
    }

    public virtual void DeleteDataRecord(string idColumn, object idData)
    {
      DeleteDataRecord(_dataSource.ConnectionString, _dataSource.Table, idColumn, idData);
    }

    #endregion




    // ================================================================= Sql After-Routines ==============================================

    #region Sql After-Routines

    private IList<PropertyList> GetDataRecordList(string connectionString, string table, string idColumn, object idData)
    {
      // An empty idColumn lists every row of the table; otherwise only rows whose idColumn equals
      // idData are listed. Because blobFiles is passed as null, blob columns are left out of each
      // row.
      List<PropertyList> list = new List<PropertyList>();

      PropertyList rowData = null;

      using (OdbcConnection conn = new OdbcConnection(connectionString))
      {
        try
        {
          conn.Open();

          string sql;
          if (string.IsNullOrEmpty(idColumn))
          {
            sql = _sqlGenerator.GenerateSQL_SelectAll(table, -1);
          }
          else
          {
            sql = _sqlGenerator.GenerateSQL_SelectAllQueryColumn(table, idColumn);
          }

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            if (!string.IsNullOrEmpty(idColumn))
            {
              cmd.Parameters.AddWithValue(idColumn, idData);
            }

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
              while (reader.Read())
              {
                rowData = GenerateDataRowData(reader, null);
                if (rowData != null) list.Add(rowData);
              }
            }
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }

      return list;
    }

    private PropertyList GetDataRecord(string connectionString, string table, string idColumn, object idData, List<string> blobFiles)
    {
      // ODBC connection
      PropertyList rowData = null;

      using (OdbcConnection conn = new OdbcConnection(connectionString))
      {
        try
        {
          conn.Open();

          string sql = _sqlGenerator.GenerateSQL_SelectAllQueryColumn(table, idColumn);

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            cmd.Parameters.AddWithValue(idColumn, idData);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
              if (reader.Read())
              {
                rowData = GenerateDataRowData(reader, blobFiles);
              }
            }
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }

      return rowData;
    }

    // Generate the PropertyList that represents a row (record) of the db table    
    public static PropertyList GenerateDataRowData(OdbcDataReader reader, List<string> blobFiles)
    {
      // Builds a PropertyList named "row" whose keys are the reader's column names and whose
      // values are text. A column whose type maps to no code is left out. A blob column is also
      // left out unless blobFiles is given and the value is non-null and non-empty.
      PropertyList rowData = new PropertyList("row");
      string columnName, columnValue;

      for (int i = 0; i < reader.FieldCount; i++)
      {
        columnName = reader.GetName(i);
        columnValue = null;

        Type typeSource = reader.GetFieldType(i);
        string orionType = DataSourceDBHelperUtils.DotNetDataTypeToOrionDataType(typeSource.Name);

        System.Diagnostics.Debug.Print(columnName + ": " + typeSource.Name + " - Orion: " + orionType);

        if (string.IsNullOrEmpty(orionType))
        {
          continue; // skip unhandlable data type
        }

        if (orionType != "B")
        {
          // SQL NULL comes back as DBNull, whose text is empty. Such a column is therefore stored
          // with an empty string rather than omitted.
          if (reader.GetValue(i) != null)
          {
            columnValue = reader.GetValue(i).ToString();
          }
        }
        else if (blobFiles != null && !reader.IsDBNull(i))
        {
          try
          {
            // Calling GetBytes with a null buffer returns the field's total length, which sizes
            // the array. A size of 0, or of int.MaxValue and above, writes no file and leaves the
            // column out.
            long dataSize = reader.GetBytes(i, 0, null, 0, 0);
            if (dataSize > 0 && dataSize < int.MaxValue)
            {
              byte[] data = new byte[dataSize];
              if (reader.GetBytes(i, 0, data, 0, (int)dataSize) > 0)
              {
                // Each blob goes to a new temporary file. The file's path becomes the column value
                // and is also recorded in blobFiles.
                columnValue = Host.GetTempFilename();
                File.WriteAllBytes(columnValue, data);
                blobFiles.Add(columnValue);
              }
              data = null;
            }
          }
          catch (Exception ex)
          {
            // Any failure, including a file write error, is rethrown with the original exception
            // as inner, which aborts the whole row.
            throw new Exception("Failed to read & save BLOB data to file - " + ex.Message, ex);
          }

        }

        if (columnValue != null)
        {
          rowData.SetProperty(columnName, columnValue);
        }
      }

      return rowData;
    }

    private void AddDataRecord(string connectionString, string table, PropertyList rowData)
    {
      // Wraps a single row as a one-item list for AddDataRecords.
      List<PropertyList> rows = new List<PropertyList>();
      rows.Add(rowData);
      AddDataRecords(connectionString, table, rows);
    }

    private void AddDataRecords(string connectionString, string table, IList<PropertyList> rows)
    {
      // All rows share one open connection, and each row runs its own INSERT without a
      // transaction. A failure midway leaves the earlier rows inserted.
      using (OdbcConnection conn = new OdbcConnection(connectionString))
      {
        try
        {
          conn.Open();

          string columnName;
          StringBuilder columns, values;
          int index;
          foreach (PropertyList rowData in rows)
          {
            columns = new StringBuilder();
            values = new StringBuilder();
            index = 0;
            // Columns come from each row's own properties, so rows in one call can insert
            // different column sets. Example: {Name=a, Age=3} gives the generated column names for
            // Name and Age, and the values "?, ?".
            foreach (KeyValuePair<string, string> pair in rowData.Properties)
            {
              index = index + 1;
              if (columns.Length > 0) columns.Append(",");
              columnName = _sqlGenerator.GenerateColumnName(pair.Key);
              columns.Append(columnName);
              if (values.Length > 0) values.Append(", ");
              values.Append("?");
            }

            string sql = _sqlGenerator.GenerateSQL_InsertColumnValues(table, columns.ToString(), values.ToString());

            OdbcCommand cmd = new OdbcCommand();
            try
            {
              cmd.CommandType = CommandType.Text;
              cmd.CommandText = sql;
              index = 0;
              // Values are added in the same enumeration order as the column list. ODBC binds by
              // position and ignores the "@1", "@2" names, so both loops must walk Properties
              // identically. Every value is bound as a string.
              foreach (KeyValuePair<string, string> pair in rowData.Properties)
              {
                index = index + 1;
                cmd.Parameters.AddWithValue("@" + index, pair.Value);
              }
              cmd.Connection = conn;

              cmd.ExecuteNonQuery();
            }
            finally
            {
              if (cmd != null) cmd.Dispose();
            }
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }
    }


    private void UpateDataRecord(string connectionString, string table, string idColumn, object idData, PropertyList rowData)
    {
      // Builds "col = ?" pairs from the row's properties and binds their values in that order,
      // then binds idData last for the id condition from the generator. Example: {A=1, B=2} with
      // idColumn ID binds "1", "2", then the id value.
      using (OdbcConnection conn = new OdbcConnection(connectionString))
      {
        try
        {
          conn.Open();

          int index = 0;
          StringBuilder updateClause = new StringBuilder();

          string columnName;
          foreach (KeyValuePair<string, string> pair in rowData.Properties)
          {
            index = index + 1;
            if (updateClause.Length > 0) updateClause.Append(", ");
            columnName = _sqlGenerator.GenerateColumnName(pair.Key);
            updateClause.Append(columnName + " = ?");
          }
          index++;

          string sql = _sqlGenerator.GenerateSQL_UpdateColumnsQuery(table, updateClause.ToString(), idColumn);

          OdbcCommand cmd = new OdbcCommand();
          try
          {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            index = 0;
            foreach (KeyValuePair<string, string> pair in rowData.Properties)
            {
              index = index + 1;
              cmd.Parameters.AddWithValue("@" + index, pair.Value);
            }
            index++;
            // Bound after the column values because the id placeholder follows the SET list in the
            // statement.
            cmd.Parameters.AddWithValue("@" + index, idData);
            cmd.Connection = conn;

            cmd.ExecuteNonQuery();
          }
          finally
          {
            if (cmd != null) cmd.Dispose();
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }
    }


    public void DeleteDataRecord(string connectionString, string table, string idColumn, object idData)
    {
      // Deletes the rows whose idColumn equals idData. The single parameter fills the generator's
      // one placeholder by position.
      using (OdbcConnection conn = new OdbcConnection(connectionString))
      {
        try
        {
          conn.Open();

          string sql = _sqlGenerator.GenerateSQL_DeleteQueryColumn(table, idColumn);

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            cmd.Parameters.AddWithValue(idColumn, idData);
            cmd.Connection = conn;

            cmd.ExecuteNonQuery();
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }
    }

    public void ExecuteSQL(string connectionString, string sql)
    {
      // Runs the SQL text exactly as given, with no parameters, on its own connection. Any result
      // or affected-row count is discarded.
      using (OdbcConnection conn = new OdbcConnection(connectionString))
      {
        try
        {
          conn.Open();

          using (OdbcCommand cmd = new OdbcCommand(sql, conn))
          {
            cmd.Connection = conn;

            cmd.ExecuteNonQuery();
          }
        }
        finally
        {
          if (conn != null) conn.Close();
        }
      }
    }

    #endregion

    // ================================  Overridables  ===============================

    #region Overridable Routines

    public abstract string GetTitle();

    public abstract string GetDescription();

    public abstract bool IsReadyToConnect();

    /// <summary>
    /// A non-empty value goes under the Driver key, and the extra-properties hook runs afterwards
    /// on the freshly reset list.
    /// </summary>
    protected abstract string GetDriver();

    protected abstract void GenerateConnectionStringExtraProperties(PropertyList props);

    protected virtual void FilterSystemDatabases(IList<string> databases)
    { // override to provide user-defined db list filtering logic

      // all subclass must override this function to remove system databases
    }

    /// <summary>
    /// When filterSystemTables is true, GetTableList passes its merged, not yet sorted list here,
    /// and removals are made in place.
    /// </summary>
    protected virtual void FilterSystemTables(IList<string> tables)
    { // override to provide user-defined tables/views list filtering logic
    }

    #endregion

  }
}
