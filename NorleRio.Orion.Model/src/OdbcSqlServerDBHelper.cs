/*
 * Variant of the base helper for SQL Server over ODBC. The connection uses the {SQL Server}
 * driver, puts the model's DataSourceName under Server and the database name under DBQ when
 * present, and uses either Trusted_Connection=yes or Uid/Pwd depending on OSAuthent. It also
 * removes the built-in databases master, model, msdb and tempdb from a list regardless of case,
 * and labels the source with server, database, user and table.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Data.OleDb; 
using System.Data.Odbc;


using System.Windows.Forms;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
  public class OdbcSqlServerDBHelper : ODBCDataSourceDBHelper
  {
    public OdbcSqlServerDBHelper(DataSourceModel dataSource) : base(dataSource)
    {
    }

    public override string GetTitle()
    {
      return "Sql Server(ODBC)";
    }

    public override string GetDescription()
    {
      return "Microsoft SQL Server(ODBC)";
    }


    protected override string GetDriver()
    {
      return "{SQL Server}";
    }

    protected override void GenerateConnectionStringExtraProperties(PropertyList props)
    {
      props.SetProperty(CONNSTR_PROP_SERVER, _dataSource.DataSourceName);
      if (!string.IsNullOrEmpty(_dataSource.DBName))
      {
        props.SetProperty(CONNSTR_PROP_DBQ, _dataSource.DBName);
      }

      if (_dataSource.OSAuthent)
      {
        props.SetProperty(CONNSTR_PROP_TRUSTEDCONNECTION, "yes");
      }
      else
      {
        props.SetProperty(CONNSTR_PROP_UID, _dataSource.UserID);
        props.SetProperty(CONNSTR_PROP_PWD, _dataSource.Password);
      }
    }


    protected override void FilterSystemDatabases(IList<string> databases)
    {
      string[] dbList = new string[] { "master", "model", "msdb", "tempdb" };

      // Walks backward so that RemoveAt never shifts entries still to be checked. Names are
      // lowercased first, so "Master" is removed too.
      for (int i = databases.Count - 1; i >= 0; i--)
      {
        if (Array.IndexOf(dbList, databases[i].ToLowerInvariant()) >= 0)
        {
          databases.RemoveAt(i);
        }
      }
    }

    public override bool IsReadyToConnect()
    {
      // A server and a database name are always required, and a user ID is required only without
      // OS authentication.
      return (!string.IsNullOrEmpty(_dataSource.DataSourceName))
        && !string.IsNullOrEmpty(_dataSource.DBName)
        && (_dataSource.OSAuthent || !string.IsNullOrEmpty(_dataSource.UserID));
    }

    public override string GenerateDataSourceString()
    {
      if (_dataSource.OSAuthent)
      {
        return string.Format("{0}: [{1}\\({2}].[{3}]", this.GetTitle(), _dataSource.DataSourceName, _dataSource.DBName, _dataSource.Table);
      }
      else
      {
        // Example: server S1, database Db, user u and table T give "Sql Server(ODBC):
        // [S1\Db(u)].[T]".
        return string.Format("{0}: [{1}\\{2}({3})].[{4}]", this.GetTitle(), _dataSource.DataSourceName, _dataSource.DBName, _dataSource.UserID, _dataSource.Table);
      }
    }
  }
}
