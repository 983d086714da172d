/*
 * Reads and writes one relational table over OLE DB, driven by the DataSourceModel passed to the
 * constructor, which supplies the connection string, the data source name and the table name.
 * Subclasses supply the title, the description, the provider and the extra connection-string keys.
 * They can also override hooks for schema-column names, bracket quoting, view support and
 * filtering of system objects. Each data method except GetAutoNumberColumns builds its own
 * connection from the connection string and runs its statements on it. GetAutoNumberColumns
 * instead uses an open connection that the caller passes in. Table and column names are
 * bracket-quoted into the SQL text by GenerateTableName and GenerateColumnName, while row values
 * are bound as command parameters. Rows come back as PropertyList objects keyed by column name,
 * and BLOB fields are saved to temp files whose paths are added to a list the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
	/// <summary>
	/// Base for database-backed helpers; the abstract members below must be implemented by every
	/// concrete provider.
	/// </summary>
	public abstract class DBMSDataSourceDBHelper : DataSourceDBHelper, IDisposable
	{
		/// <summary>
		/// Connection-string keywords; both the "Data Source"/"Initial Catalog" pair and the
		/// "Server"/"Database" pair exist so a subclass can emit whichever set its provider
		/// expects.
		/// </summary>
		public const string CONNSTR_PROP_PROVIDER = "Provider";
		public const string CONNSTR_PROP_DATASOURCE = "Data Source";
		public const string CONNSTR_PROP_ENCRYPT = "Encrypt";
		public const string CONNSTR_PROP_INITIALCATALOG = "Initial Catalog";
		public const string CONNSTR_PROP_USERID = "User Id";
		public const string CONNSTR_PROP_PASSWORD = "Password";
		public const string CONNSTR_PROP_INTEGRATEDSECURITY = "Integrated Security";
		public const string CONNSTR_PROP_SERVER = "Server";
		public const string CONNSTR_PROP_DATABASE = "Database";
		public const string CONNSTR_PROP_TRUSTEDCONNECTION = "Trusted_Connection";

		/// <summary>
		/// Supplies ConnectionString, DataSourceName, Table and credentials to every method here
		/// and to subclasses.
		/// </summary>
		protected DataSourceModel _dataSource = null;
		public DBMSDataSourceDBHelper( DataSourceModel dataSource ) 
		{
			_dataSource = dataSource;
		}

		/// <summary>
		/// Holds nothing to release at this level; an override point for subclasses.
		/// </summary>
		public virtual void Dispose()
		{
		}

		public abstract string GetTitle();
		public abstract string GetDescription();

		/// <summary>
		/// Lets callers check that required settings are filled in before any connection is
		/// attempted.
		/// </summary>
		public abstract bool IsReadyToConnect();

		protected abstract string GetProvider();
		/// <summary>
		/// Called by GenerateConnectionStringProperties after Provider is set, to add
		/// provider-specific keys.
		/// </summary>
		protected abstract void GenerateConnectionStringExtraProperties( PropertyList props );


		/// <summary>
		/// When true, GenerateTableName and GenerateColumnName return names unchanged instead of
		/// wrapping them in brackets.
		/// </summary>
		protected virtual bool NoBracketInTableColumnName { get { return false; } }
		/// <summary>
		/// When false, GetTableList skips the Views schema query and lists only what the Tables
		/// collection reports.
		/// </summary>
		protected virtual bool SupportViews { get { return true; } }

        public virtual bool AllowManuallyInputTableName()
        {
            return Host.Settings.AllowInputTableName;
        }


		public virtual string GenerateDataSourceString()
		{
			// Example: title "Sql Server", source "srv", table "Orders" gives "Sql Server:
			// [srv].[Orders]".
			return string.Format( "{0}: [{1}].[{2}]", GetTitle(), _dataSource.DataSourceName, _dataSource.Table );
		}


		/// <summary>
		/// Asks OleDbEnumerator for every registered provider and compares its SOURCES_NAME column
		/// case-insensitively; the scan runs over all rows, and the result is true if any row
		/// matches.
		/// </summary>
		public static bool IsOleDBProviderInstalled( string providerName )
		{
			bool found = false;

			OleDbEnumerator oleDbEnumerator = new OleDbEnumerator();

			using( System.Data.DataTable table = oleDbEnumerator.GetElements() )
			{
				foreach( DataRow row in table.Rows )
				{
					foreach( DataColumn col in table.Columns )
					{
						if( col.ColumnName == "SOURCES_NAME" && providerName.Equals( row[col].ToString(), StringComparison.OrdinalIgnoreCase ) )
						{
							found = true;
						}
					}
				}
			}

			return found;
		}


		public virtual void GenerateConnectionStringProperties( PropertyList props )
		{
			// Reset clears earlier keys, so the list ends up holding only Provider plus the
			// subclass's extras.
			props.Reset();

			props.SetProperty( CONNSTR_PROP_PROVIDER, GetProvider() );
			GenerateConnectionStringExtraProperties( props );
		}

		/// <summary>
		/// Opens a connection, reads the Catalogs schema collection and collects each catalog_name;
		/// exceptions from Open or GetSchema propagate after the connection is closed.
		/// </summary>
		public virtual string[] GetDatabaseList( bool filterSystemDatabases )
		{
			List<string> dblist = new List<string>();

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

				// Fetch catalogs.
				System.Data.DataTable tbl = conn.GetSchema( System.Data.OleDb.OleDbMetaDataCollectionNames.Catalogs );

				string catalogName;
				foreach( DataRow _row in tbl.Rows )
				{
					// Field<string> yields null for a DBNull cell, so a null entry can reach the
					// list.
					catalogName = _row.Field<string>( "catalog_name" );
					dblist.Add( catalogName );
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			// Filtering runs after the connection is closed; the base hook leaves the list as is.
			if( filterSystemDatabases )
			{
				FilterSystemDatabases( dblist );
			}

			return dblist.ToArray();
		}

		
		/// <summary>
		/// Hook for GetTableList: returning true skips that schema row; the base keeps every row.
		/// </summary>
		protected virtual bool FilterTableSchemaRow( DataRow row )
		{
			return false;
		}

        /// <summary>
        /// Names of the schema-table columns holding table, view and schema names; a null
        /// SchemaNameColumn means names are not schema-qualified.
        /// </summary>
        protected virtual string TableNameColumn { get { return "TABLE_NAME"; } }
        protected virtual string ViewNameColumn { get { return "TABLE_NAME"; } }
        protected virtual string SchemaNameColumn { get { return null; } }

        /// <summary>
        /// Reads the Tables collection and keeps rows whose table_type is TABLE or VIEW, then, if
        /// SupportViews, also reads the Views collection. Names are optionally schema-qualified,
        /// kept once each, filtered and sorted. defaultSelectedTable is always returned empty here.
        /// </summary>
        public virtual string[] GetTableList( bool filterSystemTables, out string defaultSelectedTable )
		{
			defaultSelectedTable = string.Empty;

			List<string> tblist = new List<string>();

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

                string tableNameColumn;
                string viewNameColumn;
                string schemaNameColumn;

                string tableName;

				System.Data.DataTable tbl = conn.GetSchema( OleDbMetaDataCollectionNames.Tables ); 

                // Drops schema qualification if this provider's table lacks the schema column, so
                // the later Field lookup does not throw.
                schemaNameColumn = SchemaNameColumn;
                if (!string.IsNullOrEmpty(schemaNameColumn))
                {
                    if (!tbl.Columns.Contains(schemaNameColumn)) schemaNameColumn = null;
                }

                tableNameColumn = TableNameColumn;

                string _tableType;

				foreach( DataRow _row in tbl.Rows )
				{
                    _tableType = _row.Field<string>("table_type");

					if( _tableType.Equals( "TABLE", StringComparison.OrdinalIgnoreCase ) ||
                        _tableType.Equals( "VIEW", StringComparison.OrdinalIgnoreCase ) )
					{
						// Subclass filter hook runs before the name is read.
						if( FilterTableSchemaRow( _row ) ) continue;

						tableName = _row.Field<string>( tableNameColumn );
						if( !string.IsNullOrEmpty( tableName ) )
						{
                            if (!string.IsNullOrWhiteSpace(schemaNameColumn))
                            {
                                string schemaName = _row.Field<string>(schemaNameColumn);
                                // Example: schema "dbo" and table "Orders" give "dbo.Orders",
                                // which GenerateTableName later turns into "[dbo].[Orders]".
                                tableName = schemaName + "." + tableName;
                            }

							// Linear, case-sensitive check; a view reported by both collections is
							// added only once.
							if(tblist.IndexOf( tableName ) < 0 )
							{
								tblist.Add( tableName );
							}
						}
					}
				}


                if (SupportViews)
                {
                    // A failure in the Views query is only printed to the debug output, so the
                    // tables already gathered are still returned.
                    try
                    {
                        tbl = conn.GetSchema(OleDbMetaDataCollectionNames.Views);

                        // Checked again because the Views collection can have a different column
                        // set from Tables.
                        schemaNameColumn = SchemaNameColumn;
                        if (!string.IsNullOrEmpty(schemaNameColumn))
                        {
                            if (!tbl.Columns.Contains(schemaNameColumn)) schemaNameColumn = null;
                        }

                        tableNameColumn = ViewNameColumn;

                        foreach (DataRow _row in tbl.Rows)
                        {
                            if (FilterTableSchemaRow(_row))
                            {
                                Debug.Print(_row.Field<string>("table_schema"));
                                continue;
                            }

                            tableName = _row.Field<string>(tableNameColumn);
                            if (!string.IsNullOrEmpty(tableName))
                            {
                                if (!string.IsNullOrWhiteSpace(schemaNameColumn))
                                {
                                    string schemaName = _row.Field<string>(schemaNameColumn);
                                    tableName = schemaName + "." + tableName;
                                }

                                if (tblist.IndexOf(tableName) < 0)
                                {
                                    tblist.Add(tableName);
                                }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        Debug.Print(exp.ToString());
                    }
                }
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			if( filterSystemTables ) 
			{
				FilterSystemTables( tblist );
			}

			// Default string sort, so names reach the caller in alphabetical order whatever order
			// the provider reported.
			tblist.Sort();

			return tblist.ToArray();
		}

		/// <summary>
		/// Trims the name and wraps it in brackets; dots become "].[" only when the subclass
		/// defines SchemaNameColumn. Example: "dbo.Orders" gives "[dbo].[Orders]" with a schema
		/// column and "[dbo.Orders]" without; "[Orders]" stays unchanged.
		/// </summary>
		protected virtual string GenerateTableName( string name )
		{
			if( string.IsNullOrEmpty( name ) || NoBracketInTableColumnName ) return name;

			StringBuilder sb = new StringBuilder(name.Trim());

            if( !string.IsNullOrEmpty( SchemaNameColumn ) && name.Contains( "." ) && !name.Contains( "].[" ) )
            {
                sb.Replace(".", "].[");
            }

			// First and last characters are checked separately, so "[Orders" becomes "[Orders]".
			if( sb[0] != '[' ) sb.Insert( 0, '[' );
			if( sb[sb.Length-1] != ']' ) sb.Append( ']' );

			return sb.ToString();
		}
		/// <summary>
		/// Same quoting as GenerateTableName, but the dot split happens whether or not a schema
		/// column is defined: "t.Name" gives "[t].[Name]".
		/// </summary>
		protected string GenerateColumnName( string name )
		{
			if( string.IsNullOrEmpty( name ) || NoBracketInTableColumnName ) return name;

			StringBuilder sb = new StringBuilder(name.Trim());

			if( name.Contains(".") && !name.Contains( "].[" ) )
			{
				sb.Replace( ".", "].[" );
			}

			if( sb[0] != '[' ) sb.Insert( 0, '[' );
			if( sb[sb.Length-1] != ']' ) sb.Append( ']' );

			return sb.ToString();
		}

		/// <summary>
		/// Builds an XmlSetting with one entry per column of the current table. Each entry carries
		/// id = column name, "type" = full .NET type name, "oriontype", "size", and "auto" = "1"
		/// for auto-increment columns.
		/// </summary>
		public virtual XmlSetting GetTableColumns()
		{
			XmlSetting columnList = new XmlSetting( "columns", "col", "prop", "name" );

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

				// WHERE 1=2 matches no row, so only metadata comes back.
				string sql = "SELECT * FROM {0} WHERE 1=2";

				sql = string.Format( sql, GenerateTableName( _dataSource.Table ) );
				using( OleDbCommand cmd = new OleDbCommand( sql, conn ) )
				{
					// Run before this command's reader is opened, because it executes its own
					// reader on the same connection.
					string[] autoColumns = GetAutoNumberColumns( conn, _dataSource.Table );

					string colName;
					using( OleDbDataReader oleDbDataReader = cmd.ExecuteReader( CommandBehavior.SchemaOnly ) )
					using( System.Data.DataTable schemaTable = oleDbDataReader.GetSchemaTable() )
					{
						// A null schema table becomes an exception naming the table.
						if( schemaTable == null ) throw new Exception( "Failed to read column information from schema table - " + _dataSource.Table );

						PropertyList pl;
						Type _colType;
						foreach( DataRow row in schemaTable.Rows )
						{
							pl = new PropertyList();

							colName = row[ "ColumnName" ].ToString();
							pl.Id = colName;
							pl.SetProperty( "type", row[ "DataType" ].ToString() );

							_colType = row[ "DataType" ] as Type;
							// The short type name (e.g. "Int32") is what the Orion type mapping
							// expects.
							pl.SetProperty( "oriontype", DataSourceDBHelperUtils.DotNetDataTypeToOrionDataType( _colType.Name ) );

							pl.SetProperty( "size", row[ "ColumnSize" ].ToString() );

							// Case-insensitive match against the auto-increment list.
							foreach( string ac in autoColumns )
							{
								if( colName.Equals( ac, StringComparison.OrdinalIgnoreCase ) )
								{
									pl.SetProperty( "auto", "1" );
									break;
								}
							}

							columnList.AddItem( pl );
						}
					}
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			return columnList;
		}

        /// <summary>
        /// Needs an already open OleDbConnection. Reads the schema of the current table and
        /// collects ColumnName wherever IsAutoIncrement is true. If the provider's schema table has
        /// no IsAutoIncrement column, the result is empty.
        /// </summary>
        public virtual string[] GetAutoNumberColumns( System.Data.Common.DbConnection dbConnection, string table )
		{
			List<string> autoColumnList = new List<string>();

            OleDbConnection conn = dbConnection as OleDbConnection;

			string sql = "SELECT * FROM {0} WHERE 1=2";

			sql = string.Format( sql, GenerateTableName( _dataSource.Table ) );
			using( OleDbCommand cmd = new OleDbCommand( sql, conn ) )
			{
				using( OleDbDataReader oleDbDataReader = cmd.ExecuteReader( CommandBehavior.SchemaOnly ) )
				{
					System.Data.DataTable schemaTable = oleDbDataReader.GetSchemaTable();

					// has "IsAutoIncrement" ?
					bool hasAutoIncrementCol = false;
					foreach( DataColumn col in schemaTable.Columns )
					{
						if( col.ColumnName.Equals( "IsAutoIncrement", StringComparison.OrdinalIgnoreCase ) )
						{
							hasAutoIncrementCol = true;
							break;
						}
					}

					PropertyList pl;
					foreach( DataRow row in schemaTable.Rows )
					{
						pl = new PropertyList();

						if( hasAutoIncrementCol )
						{
							// bool.Parse accepts the "True"/"False" text that a Boolean cell
							// yields through ToString.
							if( bool.Parse( row[ "IsAutoIncrement" ].ToString() ) )
							{
								autoColumnList.Add( row[ "ColumnName" ].ToString() );
							}
						}
					}
				}
			}

			return autoColumnList.ToArray();
		}


		/// <summary>
		/// Example: columns {"Id","Name"}, topRowCount 10, table "Orders" give "SELECT TOP 10
		/// [Id],[Name] FROM [Orders]". Null or empty columns select "*", and topRowCount of 0 or
		/// less omits TOP.
		/// </summary>
		protected virtual string GenerateSqlCommand( string[] columns, int topRowCount )
		{
			StringBuilder sbColumns = new StringBuilder();

			if( columns == null || columns.Length == 0 )
			{
				sbColumns.Append( "*" );
			}
			else
			{
				for( int i = 0; i < columns.Length; i ++ )
				{
					if( sbColumns.Length > 0 ) sbColumns.Append( ',' );

					sbColumns.Append( GenerateColumnName( columns[ i ] ) );
				}
			}

			string sql = "SELECT {0} {1} FROM {2}";
			string topRow = string.Empty;
			if( topRowCount > 0 ) topRow += string.Format( "TOP {0}", topRowCount ); 

			return string.Format( sql, topRow, sbColumns.ToString(), GenerateTableName( _dataSource.Table ) );
		}


		/// <summary>
		/// The adapter opens and closes its own connection from the connection string.
		/// </summary>
		public virtual System.Data.DataTable GetDataSourceDataTable( string[] columns, int topRowCount )
		{
			System.Data.DataTable tbl = null;

			string connString = _dataSource.ConnectionString;
			string sql = GenerateSqlCommand( columns, topRowCount );

			OleDbDataAdapter ada = new OleDbDataAdapter( sql, connString );
			tbl = new System.Data.DataTable();
			// Invariant locale keeps the table's culture-dependent comparisons and formatting
			// independent of the machine's settings.
			tbl.Locale = System.Globalization.CultureInfo.InvariantCulture;

			// Fill(0, topRowCount, ...) also caps the rows client-side, matching the TOP clause.
			if( topRowCount > 0 ) ada.Fill( 0, topRowCount, tbl );
			else ada.Fill( tbl );

			return tbl;
		}


		/// <summary>
		/// Reads every value of one column in table order; DBNull gives an empty string through
		/// ToString, so nulls and empty values are left out.
		/// </summary>
		public virtual List<string> GetAllRowsForColumn( string columnName )
		{
			List<string> dataList = new List<string>();

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

				// -1 makes GenerateSqlCommand omit TOP.
				string sql = GenerateSqlCommand( new string[] { columnName }, -1 );

				using( OleDbCommand dbCommand = new OleDbCommand( sql, conn ) )
				using( OleDbDataReader dataReader = dbCommand.ExecuteReader() )
				{
					while( dataReader.Read() )
					{
						if( dataReader[ 0 ] != null )
						{
							string dataString = dataReader[ 0 ].ToString();
							if( !string.IsNullOrEmpty( dataString ) ) dataList.Add( dataString );
						}
					}
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			return dataList;
		}
		/// <summary>
		/// Joins each row's fields with columnDelimiter. A DBNull field adds nothing but keeps its
		/// delimiter, so positions stay aligned: fields (1, NULL) with ";" give "1;". Null or empty
		/// columnNames select every column.
		/// </summary>
		public List<string> GetAllRowsForColumns( string[] columnNames, string columnDelimiter )
		{
			List<string> dataList = new List<string>();

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

				string sql = GenerateSqlCommand( columnNames, -1 );

				StringBuilder sbData = new StringBuilder();
				using( OleDbCommand dbCommand = new OleDbCommand( sql, conn ) )
				using( OleDbDataReader dataReader = dbCommand.ExecuteReader() )
				{
					while( dataReader.Read() )
					{
						sbData.Clear();

						for( int i = 0; i < dataReader.FieldCount; i ++ )
						{
							if( i > 0 ) sbData.Append( columnDelimiter );

							if( dataReader[ i ] != null )
							{
								sbData.Append( dataReader[ i ].ToString() );
							}
						}

						dataList.Add( sbData.ToString() );
					}
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			return dataList;
		}

		/// <summary>
		/// Runs a no-row query for the one column; GetFieldType(0) works from metadata alone, so no
		/// data is needed.
		/// </summary>
		public virtual Type GetDataIDColumnType( string idColumn )
		{
			Type dataType = null;

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

				string sql = "SELECT {0} FROM {1} WHERE 1=2";

				sql = string.Format( sql, GenerateColumnName( idColumn ), GenerateTableName( _dataSource.Table ) );
				using( OleDbCommand dbCommand = new OleDbCommand( sql, conn ) )
				using( OleDbDataReader dataReader = dbCommand.ExecuteReader() )
				{
					dataType = dataReader.GetFieldType( 0 );
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			return dataType;
		}



		/// <summary>
		/// Counts matches by reading each matching row on the client. The id value is bound to the
		/// positional "?" placeholder.
		/// </summary>
		public virtual int GetDataRecordCount( string idColumn, object idData )
		{
			int recordCount = -1;

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

				string sql = "SELECT * FROM {0} WHERE {1} = ?";

				sql = string.Format( sql, GenerateTableName( _dataSource.Table ), GenerateColumnName( idColumn ) );
				using( OleDbCommand dbCommand = new OleDbCommand( sql, conn ) )
				{
					dbCommand.Parameters.AddWithValue( idColumn, idData );

					using( OleDbDataReader dataReader = dbCommand.ExecuteReader() )
					{
						// Set to 0 only once the reader has opened, so an empty result returns 0.
						recordCount = 0;

						while( dataReader.Read() )
						{
							recordCount ++;
						}
					}
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			return recordCount;
		}



		/// <summary>
		/// Convenience overloads that apply the matching table-taking method to the helper's
		/// current table.
		/// </summary>
		public virtual PropertyList GetDataRecord( string idColumn, object idData, List<string> blobFiles )
		{
			return GetDataRecord( _dataSource.Table, idColumn, idData, blobFiles );
		}

		public virtual void AddDataRecord( PropertyList rowData )
		{
			AddDataRecord( _dataSource.Table, rowData );
		}
		public virtual void UpdateDataRecord( string idColumn, object idData, PropertyList rowData )
		{
			UpdateDataRecord( _dataSource.Table, idColumn, idData, rowData );
		}
		public virtual void DeleteDataRecord( string idColumn, object idData )
		{
			DeleteDataRecord( _dataSource.Table, idColumn, idData );
		}


		/// <summary>
		/// With an empty idColumn, every row of the table is returned and no parameter is added,
		/// because GenerateColumnName returns the empty name unchanged. Otherwise only rows whose
		/// id equals idData are returned.
		/// </summary>
		public virtual IList<PropertyList> GetDataRecordList( string table, string idColumn, object idData, List<string> blobFiles )
		{
			List<PropertyList> dataList = new List<PropertyList>();

			PropertyList rowDataColls = null;

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				string sql;
				if( string.IsNullOrEmpty( idColumn ) )
				{
					sql = "SELECT * FROM {0} ";
				}
				else
				{
					sql = "SELECT * FROM {0} WHERE {1} = ?";

				}

				string tableName = GenerateTableName( table );
				string idColumnGenerated = GenerateColumnName( idColumn );
				string sqlCommand = string.Format( sql, tableName, idColumnGenerated );

				conn.Open();

				using( OleDbCommand dbCommand = new OleDbCommand( sqlCommand, conn ) )
				{
					if( !string.IsNullOrEmpty( idColumnGenerated ) )
					{
						dbCommand.Parameters.AddWithValue( idColumnGenerated, idData );
					}

					using( OleDbDataReader dataReader = dbCommand.ExecuteReader() )
					{
						while( dataReader.Read() )
						{
							rowDataColls = GenerateDataRowData( dataReader, blobFiles );
							if( rowDataColls != null )
								dataList.Add( rowDataColls );
						}
					}
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			return dataList;
		}
		/// <summary>
		/// Returns only the first row matching idData, or null when nothing matches.
		/// </summary>
		public virtual PropertyList GetDataRecord( string table, string idColumn, object idData, List<string> blobFiles )
		{
			PropertyList rowDataColls = null;

			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			try
			{
				conn.Open();

				string sql = "SELECT * FROM {0} WHERE {1} = ?";

				string tableName = GenerateTableName( table );
				string idColumnGenerated = GenerateColumnName( idColumn );
				string sqlCommand = string.Format( sql, tableName, idColumnGenerated );

				using( OleDbCommand dbCommand = new OleDbCommand( sqlCommand, conn ) )
				{
					dbCommand.Parameters.AddWithValue( idColumnGenerated, idData );

					using( OleDbDataReader dataReader = dbCommand.ExecuteReader() )
					{
						if( dataReader.Read() )
						{
							rowDataColls = GenerateDataRowData( dataReader, blobFiles );
						}
					}
				}
			}
			finally
			{
				if( conn != null )
					conn.Close();
			}
			}

			return rowDataColls;
		}


        /// <summary>
        /// Converts every column of a DataRow to text; DBNull cells become empty strings.
        /// </summary>
        public static PropertyList GenerateDataRowData(DataRow row)
        {
            PropertyList rowData = new PropertyList("row");
            foreach (DataColumn col in row.Table.Columns)
            {
                if (row[col] != null)
                {
                    rowData.SetProperty(col.ColumnName, row[col].ToString());
                }
            }

            return rowData;
        }

		/// <summary>
		/// Converts the reader's current row into a PropertyList. Columns whose .NET type has no
		/// Orion mapping are skipped. BLOB fields are written to temp files and the file path
		/// becomes the value.
		/// </summary>
		public static PropertyList GenerateDataRowData( OleDbDataReader reader, List<string> blobFiles )
		{
			PropertyList rowData = new PropertyList("row");

			string columnName, columnValue;
			for (int i = 0; i < reader.FieldCount; i++)
			{
                columnName = reader.GetName(i);

                columnValue = null;

                Type oleDbDataType = reader.GetFieldType(i);
                string orionDataType = DataSourceDBHelperUtils.DotNetDataTypeToOrionDataType(oleDbDataType.Name);
				Debug.Print( columnName + ": " + oleDbDataType.Name + " - Orion: " + orionDataType );

                if (string.IsNullOrEmpty(orionDataType)) continue;


                // "B" is the Orion code for BLOB columns.
                if (orionDataType == "B") // BLOB
                {
                    // With a null blobFiles list, or a null field, the BLOB column is left out of
                    // the row.
                    if (blobFiles != null && !reader.IsDBNull(i))
                    {
                        try
                        {
                            // A null buffer makes GetBytes return the field's total length; the
                            // second call copies the bytes. The upper bound keeps the (int) cast
                            // from overflowing.
                            long size = reader.GetBytes(i, 0, null, 0, 0);
                            if (size > 0 && size < int.MaxValue)
                            {
                                Byte[] bytes = new Byte[size];
                                if (reader.GetBytes(i, 0, bytes, 0, (int)size) > 0)
                                {
                                    string filename = Host.GetTempFilename();
                                    System.IO.File.WriteAllBytes(filename, bytes);
                                    // Paths are gathered in blobFiles so the caller can find every
                                    // temp file the row produced.
                                    blobFiles.Add(filename);

                                    columnValue = filename;
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            throw new Exception("Failed to read & save BLOB data to file - " + exp.Message, exp);
                        }
                    }
                }
                else if (reader.GetValue(i) != null)
				{
					// DBNull values become empty strings, so the property is still set.
					columnValue = reader.GetValue( i ).ToString();
				}


                if (columnValue != null)
                    rowData.SetProperty(columnName, columnValue);
			}

			return rowData;
		}
		/// <summary>
		/// Wraps one row in a list so single and bulk inserts share one code path.
		/// </summary>
		public virtual void AddDataRecord( string table, PropertyList rowData )
		{
            List<NorleRio.Orion.Utility.PropertyList> rowDataList = new List<PropertyList>();
            rowDataList.Add(rowData);
            AddDataRecords(table, rowDataList);
        }

        public virtual void AddDataRecords(string table, IList<PropertyList> rows)
        {
            if (rows == null || rows.Count == 0) return;

            using (OleDbConnection conn = new OleDbConnection(_dataSource.ConnectionString))
            {
                try
                {
                    StringBuilder columns = new StringBuilder();
                    StringBuilder values = new StringBuilder();

                    int counter = 0;
                    foreach (KeyValuePair<string, string> item in rows[0].Properties)
                    {
                        ++counter;

                        if (columns.Length > 0) columns.Append(",");
                        columns.Append(GenerateColumnName(item.Key));

                        if (values.Length > 0) values.Append(",");
                        values.Append("@" + counter);
                    }

                    string sql = string.Format("INSERT INTO {0} ({1}) VALUES({2})", GenerateTableName(table), columns.ToString(), values.ToString());

                    conn.Open();

                    foreach (NorleRio.Orion.Utility.PropertyList rowData in rows)
                    {
                        using (OleDbCommand cmd = new OleDbCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;
                            // The counter restarts for each row so parameter numbers match the
                            // placeholders built from the first row.
                            counter = 0;
                            foreach (KeyValuePair<string, string> item in rowData.Properties)
                            {
                                ++counter;
                                cmd.Parameters.AddWithValue("@" + counter, item.Value);
                            }
                            cmd.Connection = conn;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                finally
                {
                    if (conn != null)
                        conn.Close();
                }
            }
		}

		public virtual void UpdateDataRecord( string table, string idColumn, object idData, PropertyList rowData )
		{
			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			int counter = 0;

            StringBuilder sbColumns = new StringBuilder();

            foreach (KeyValuePair<string, string> item in rowData.Properties)
            {
                ++counter;

                if (sbColumns.Length > 0) sbColumns.Append(",");
                sbColumns.Append(GenerateColumnName(item.Key) + "=@" + counter);
            }

            // make space for idData
            ++counter;

            string sql = "UPDATE {0} SET {1} WHERE {2}=@" + counter;

            string tableName = GenerateTableName(table);
            string idColumnGenerated = GenerateColumnName(idColumn);

            string sqlCommand = string.Format(sql, tableName, sbColumns.ToString(), idColumnGenerated);

			conn.Open();

			using( OleDbCommand dbCommand = new OleDbCommand() )
			{
                dbCommand.CommandType = CommandType.Text;
				dbCommand.CommandText = sqlCommand;

	            // Reset so the parameter numbering repeats the numbering used to build the SET
	            // clause.
	            counter = 0;
                foreach (KeyValuePair<string, string> item in rowData.Properties)
                {
                    ++counter;

                    dbCommand.Parameters.AddWithValue("@" + counter, item.Value);
                }

                // idData
                ++counter;
                dbCommand.Parameters.AddWithValue("@" + counter, idData);

                dbCommand.Connection = conn;

				dbCommand.ExecuteNonQuery();
			}
			conn.Close();
			}
		}

		/// <summary>
		/// Deletes the rows of the given table whose id column equals idData, bound to the "?"
		/// placeholder.
		/// </summary>
		public virtual void DeleteDataRecord( string table, string idColumn, object idData )
		{
			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			conn.Open();

			string sql = "DELETE * FROM {0} WHERE {1} = ?";

			string tableName = GenerateTableName( table );
			string idColumnGenerated = GenerateColumnName( idColumn );
			string sqlCommand = string.Format( sql, tableName, idColumnGenerated );

			using( OleDbCommand dbCommand = new OleDbCommand( sqlCommand, conn ) )
			{
				dbCommand.Parameters.AddWithValue( idColumnGenerated, idData );
				dbCommand.Connection = conn;

				dbCommand.ExecuteNonQuery();
			}
			conn.Close();
			}
		}

		
		/// <summary>
		/// Runs the given text unchanged as a non-query on a fresh connection.
		/// </summary>
		public virtual void ExecuteSQL( string sql )
		{
			using( OleDbConnection conn = new OleDbConnection( _dataSource.ConnectionString ) )
			{
			conn.Open();

			using( OleDbCommand cmd = new OleDbCommand( sql, conn ) )
			{
				cmd.Connection = conn;

				cmd.ExecuteNonQuery();
			}
			conn.Close();
			}
		}
		

		/// <summary>
		/// Hooks that edit the list in place; the base versions leave it unchanged.
		/// </summary>
		protected virtual void FilterSystemDatabases( IList<string> databases ) 
		{}
		protected virtual void FilterSystemTables( IList<string> tables ) 
		{}
	}


}
