/*
 * Variant of the base helper for Access over ODBC. It points the connection at a database file
 * through DBQ with the Access ODBC driver, signs in as admin in both branches with the model's
 * password or an empty one, and treats the source as ready only when that file exists. Auto-number
 * columns come from the connection's Columns schema collection instead of the base's
 * IsAutoIncrement check.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;
using System.Data.OleDb; // 注意，不要使用 Odbc 的相应的，否则获取 Table Schema 信息时会抛异常: "Value of '1' is not valid for 'restrictionValues'. Parameter name: restrictionValues"
using System.IO;

using System.Text;
using System.Windows.Forms;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
  public class OdbcAccessDBHelper : ODBCDataSourceDBHelper
  {
    public OdbcAccessDBHelper(DataSourceModel dataSource) : base(dataSource)
    {
    }

    protected override bool SupportViews
    {
      get
      {
        // Access DB 是支持 View 的
        return true;
      }
    }

    public override string GetTitle()
    {
      return "Access (ODBC)";
    }

    public override string GetDescription()
    {
      return "Microsoft Access Database (ODBC)";
    }

    /// <summary>
    /// Reports Counter columns with DATA_TYPE 4 (SQL_INTEGER) and GUID columns with DATA_TYPE -11
    /// (SQL_GUID). Example: a Counter column named ID yields ["ID"]. The restriction array fixes
    /// only the table name and leaves catalog, schema and column open.
    /// </summary>
    public override string[] GetAutoNumberColumns(DbConnection connection, string table)
    {
      List<string> list = new List<string>();

      DataTable dataTable = connection.GetSchema("Columns", new string[] { null, null, table, null });
      try
      {
        foreach (DataRow row in dataTable.Rows)
        {
          StringBuilder msg = new StringBuilder();
          for (int iColumn = 0; iColumn < dataTable.Columns.Count; iColumn++)
          {
            msg.Append("[" + dataTable.Columns[iColumn].ColumnName + "]=" + row[dataTable.Columns[iColumn].ColumnName].ToString() + ", ");
          }
        }

        foreach (DataRow row in dataTable.Rows)
        {
          if (row["TYPE_NAME"] != null && row["DATA_TYPE"] != null)
          {
            if (row["TYPE_NAME"].ToString().Equals("Counter", StringComparison.OrdinalIgnoreCase) && row["DATA_TYPE"].ToString() == "4")
            {
              // AutoNumber it is (http://msdn.microsoft.com/en-us/library/office/ff835325.aspx)
              list.Add(row["COLUMN_NAME"].ToString());
            }
            else if (row["TYPE_NAME"].ToString().Equals("GUID", StringComparison.OrdinalIgnoreCase) && row["DATA_TYPE"].ToString() == "-11")
            {
              list.Add(row["COLUMN_NAME"].ToString());
            }
          }
        }
      }
      finally
      {
        // The schema table is disposed even when a row lookup throws, for example when TYPE_NAME
        // is absent.
        if (dataTable != null) dataTable.Dispose();
      }

      return list.ToArray();
    }

    //Access (Jet OLEDB)
    //Microsoft Access Driver (*.mdb)
    //Microsoft Access Driver (*.mdb, *.accdb)

    protected override string GetDriver()
    {
      return "{Microsoft Access Driver (*.mdb, *.accdb)}";
    }

    protected override void GenerateConnectionStringExtraProperties(PropertyList props)
    {
      props.SetProperty(CONNSTR_PROP_DBQ, _dataSource.DataSourceName);
      // The user is admin in both branches; only the password differs, and it is empty when the
      // model has none.
      if (string.IsNullOrEmpty(_dataSource.Password))
      {
        props.SetProperty(CONNSTR_PROP_UID, "admin");
        props.SetProperty(CONNSTR_PROP_PWD, string.Empty);
      }
      else
      {
        props.SetProperty(CONNSTR_PROP_UID, "admin");
        props.SetProperty(CONNSTR_PROP_PWD, _dataSource.Password);
      }
    }


    public override bool IsReadyToConnect()
    {
      // Needs a non-empty path that exists on disk. No connection is attempted here.
      return !string.IsNullOrEmpty(_dataSource.DataSourceName) && File.Exists(_dataSource.DataSourceName);
    }



  }
}
