/*
 * Adapts the OLE DB helper to SQL Server. A boolean "New Driver" data-source property chooses
 * between two provider names and their matching connection-string keywords. Table names are
 * qualified by TABLE_SCHEMA, so listed tables read "schema.table" and quoted names read
 * "[schema].[table]". The four SQL Server system databases are removed from catalog lists when
 * filtering is requested.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
	public class SqlServerDBHelper : DBMSDataSourceDBHelper
	{
		public const string PROP_NAME_NEWDRIVER = "New Driver";
		public const string PROP_NAME_ENCRYPT = "Encrypt";

		public SqlServerDBHelper( DataSourceModel dataSource ) : base( dataSource )
		{}

		/// <summary>
		/// Read from the data source's own properties, defaulting to false when unset.
		/// </summary>
		private bool UseNewDriver 
		{ 
			get { return _dataSource.Properties.GetBoolProperty( PROP_NAME_NEWDRIVER, false ); }
			set { _dataSource.Properties.SetProperty( PROP_NAME_NEWDRIVER, value ); }
		}

		public override string GetTitle()
		{
			return "Sql Server";
		}

		public override string GetDescription()
		{
			return "Microsoft SQL Server";
		}
		
		protected override string GetProvider()
		{
			return UseNewDriver ? "MSOLEDBSQL" : "sqloledb";
		}

		/// <summary>
		/// The new driver uses Server/Database/Trusted_Connection=yes, the old one Data
		/// Source/Initial Catalog/Integrated Security=SSPI. The database key is added only when a
		/// name is set, user and password only without OS authentication, and Encrypt=yes when that
		/// property is true.
		/// </summary>
		protected override void GenerateConnectionStringExtraProperties( PropertyList props )
		{
			if( UseNewDriver )
			{
				props.SetProperty( CONNSTR_PROP_SERVER, _dataSource.DataSourceName );

				if( !string.IsNullOrEmpty( _dataSource.DBName ) ) 
				{
					props.SetProperty( CONNSTR_PROP_DATABASE, _dataSource.DBName );
				}

				if( _dataSource.OSAuthent )
				{
					props.SetProperty( CONNSTR_PROP_TRUSTEDCONNECTION, "yes" );
				}
				else
				{
					props.SetProperty( CONNSTR_PROP_USERID, _dataSource.UserID );
					props.SetProperty( CONNSTR_PROP_PASSWORD, _dataSource.Password );
				}

				if( _dataSource.Properties.GetBoolProperty( CONNSTR_PROP_ENCRYPT, false ) )
				{
					props.SetProperty( CONNSTR_PROP_ENCRYPT, "yes" );
				}
			}
			else
			{
				// "Provider=sqloledb; Data Source=Mycomputer\SQLExpress; Initial Catalog=Northwind; Integrated Security=SSPI;"
				props.SetProperty( CONNSTR_PROP_DATASOURCE, _dataSource.DataSourceName );

				if( !string.IsNullOrEmpty( _dataSource.DBName ) ) 
				{
					props.SetProperty( CONNSTR_PROP_INITIALCATALOG, _dataSource.DBName );
				}

				if( _dataSource.OSAuthent )
				{
					props.SetProperty( CONNSTR_PROP_INTEGRATEDSECURITY, "SSPI" );
				}
				else
				{
					props.SetProperty( CONNSTR_PROP_USERID, _dataSource.UserID );
					props.SetProperty( CONNSTR_PROP_PASSWORD, _dataSource.Password );
				}

				if( _dataSource.Properties.GetBoolProperty( CONNSTR_PROP_ENCRYPT, false ) )
				{
					props.SetProperty( CONNSTR_PROP_ENCRYPT, "yes" );
				}
			}
		}


		public override string[] GetDatabaseList( bool filterSystemDatabases )
		{
			DataSourceModel dataSourceForDatabasesReading = new DataSourceModel();
			dataSourceForDatabasesReading.CopyProperties( _dataSource );
			dataSourceForDatabasesReading.DBName = string.Empty;

			return base.GetDatabaseList( filterSystemDatabases );
		}

		/// <summary>
		/// Walks backwards so RemoveAt does not shift entries not yet visited; lowercasing makes
		/// "MASTER" match too.
		/// </summary>
		protected override void FilterSystemDatabases( IList<string> databases )
		{
		  string[] sysDBs = new string[] { "master", "model", "msdb", "tempdb" };
		  for( int i = databases.Count-1; i >= 0; i-- )
		  {
			  if( Array.IndexOf( sysDBs, databases[ i ].ToLowerInvariant() ) >= 0 )
			  {
				  databases.RemoveAt( i );
			  }
		  }
		}


		/// <summary>
		/// Requires a server, a database name, and either OS authentication or a user ID; a
		/// password is not required.
		/// </summary>
		public override bool IsReadyToConnect()
		{
			return !string.IsNullOrEmpty( _dataSource.DataSourceName ) &&
				!string.IsNullOrEmpty( _dataSource.DBName ) &&
				( _dataSource.OSAuthent || !string.IsNullOrEmpty( _dataSource.UserID ) );
		}


		/// <summary>
		/// Example: server "srv", database "Sales", table "Orders" give "Sql Server:
		/// [srv\Sales].[Orders]" with OS authentication, or "Sql Server:
		/// [srv\Sales(user1)].[Orders]" for user "user1".
		/// </summary>
		public override string GenerateDataSourceString()
		{
			if( _dataSource.OSAuthent )
			{
				return string.Format( "{0}: [{1}\\{2}].[{3}]", 
					GetTitle(), 
					_dataSource.DataSourceName, 
					_dataSource.DBName,
					_dataSource.Table );
			}
			else
			{
				return string.Format( "{0}: [{1}\\{2}({3})].[{4}]", 
					GetTitle(), 
					_dataSource.DataSourceName, 
					_dataSource.DBName,
					_dataSource.UserID,
					_dataSource.Table );
			}
		}

        /// <summary>
        /// Turns on schema qualification in GetTableList and the dot splitting in
        /// GenerateTableName.
        /// </summary>
        protected override string SchemaNameColumn { get { return "TABLE_SCHEMA"; } }
    }

}
