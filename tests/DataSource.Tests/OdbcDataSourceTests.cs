/*
 * Integration tests that run the ODBC-backed data source against the database of the shared
 * "Database" fixture. Each test builds a DataSourceModel with _db.NewSource and opens a helper
 * with GetDBHelper inside a using block. Through that helper it checks table lists, column
 * metadata, previews, record lookups and record writes, or the SQL text the generator builds. Two
 * tests change process-wide settings (Host.Settings.DBBlobField and the user SQL delete template)
 * and put them back in a finally block, so the other tests still see the defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.DataSource.Tests
{
    /// <summary>
    /// The collection name ties this class to the one DatabaseFixture instance shared by the
    /// collection, and xUnit never runs two tests of the same collection at once.
    /// </summary>
    [Collection("Database")]
    public class OdbcDataSourceTests
    {
        private readonly DatabaseFixture _db;

        public OdbcDataSourceTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Fact]
        public void DsnListsTablesAndColumnsAndReadsTheRows()
        {
            // The second argument becomes the source's table. Table names come back
            // schema-qualified, so the expectations below include "public.".
            DataSourceModel dataSource = _db.NewSource(DBMSTypeEnum.OdbcDSN, "public.ds_items");
            using (DataSourceDBHelper helper = dataSource.GetDBHelper())
            {
                string defaultTable;
                string[] tables = helper.GetTableList(true, out defaultTable);
                Assert.Contains("public.ds_items", tables);
                Assert.Contains("public.ds_items_view", tables);

                XmlSetting columns = helper.GetTableColumns();
                // Columns are compared position by position, so both their order and each
                // section's oriontype code must match the table's layout.
                Assert.Equal(new[] { "id", "code", "qty", "price", "made" }, columns.Sections.Select(c => c.Id));
                Assert.Equal(new[] { "I", "S", "I", "N", "D" }, columns.Sections.Select(c => c.GetProperty("oriontype")));
                // Only the identity column carries auto = "1". Other columns have no auto
                // property, so the "" default comes back.
                Assert.Equal("1", columns.GetItem("id").GetProperty("auto", ""));
                Assert.Equal("", columns.GetItem("qty").GetProperty("auto", ""));

                // The second argument caps the preview at two rows. The preview includes the code
                // column even though no column list is passed.
                DataTable preview = helper.GetDataSourceDataTable(null, 2);
                Assert.Equal(2, preview.Rows.Count);
                Assert.Equal("B2", preview.Rows[1]["code"]);

                // NULL codes are left out of a column's values.
                Assert.Equal(new[] { "A1", "B2" }, helper.GetAllRowsForColumn("code").OrderBy(c => c));
                // Values come back as strings, so qty 2 reads "2". With null as the third
                // argument, no list collects blob files.
                Assert.Equal("2", helper.GetDataRecord("code", "B2", null).GetProperty("qty"));
            }

            // What the data source dialog keeps of the columns: the size of a text column limits its field.
            dataSource.RetrieveColumnsInfo();
            // RetrieveColumnsInfo runs after the helper is disposed and keeps each column's size.
            // Code has a size of 20, while the numeric qty has no text size and reports 0.
            Assert.Equal(20, dataSource.GetColumnMaxLength("code"));
            Assert.Equal(0, dataSource.GetColumnMaxLength("qty"));
        }

        [Fact]
        public void DsnFileWithQuotedNamesWritesAndFindsRecordsByBoundValues()
        {
            // This table name contains a space and a capital letter, so the four prefix/suffix
            // properties set to a double quote wrap every table and column name in quotes.
            DataSourceModel dataSource = _db.NewSource(DBMSTypeEnum.OdbcDSNFile, "public.Lot Codes");
            foreach (string name in new[] { "TblNamePrefix", "TblNameSuffix", "ColNamePrefix", "ColNameSuffix" })
                dataSource.Properties.SetProperty(name, "\"");
            // The value holds a quote and a semicolon. The record is found by its exact text only
            // if the value reaches the server as a bound parameter rather than as part of the SQL
            // text.
            string code = "O'Brien; DROP TABLE ds_items";

            using (DataSourceDBHelper helper = dataSource.GetDBHelper())
            {
                string defaultTable;
                Assert.Contains("public.Lot Codes", helper.GetTableList(true, out defaultTable));
                // "Lot Id" is filled by the server, so the row added below sets only Code.
                Assert.Equal("1", helper.GetTableColumns().GetItem("Lot Id").GetProperty("auto"));

                PropertyList row = new PropertyList("row");
                row.SetProperty("Code", code);
                helper.AddDataRecord(row);
                Assert.Equal(1, helper.GetDataRecordCount("Code", code));
                Assert.Equal(typeof(int), helper.GetDataIDColumnType("Lot Id"));

                // The same PropertyList is reused. UpdateDataRecord finds the row by its old Code
                // and writes the new one, so afterwards the old value counts 0.
                row.SetProperty("Code", "X-1");
                helper.UpdateDataRecord("Code", code, row);
                Assert.Equal(0, helper.GetDataRecordCount("Code", code));
                Assert.NotNull(helper.GetDataRecord("Code", "X-1", null));

                // The delete removes the only row this test added, so the table ends as it began.
                helper.DeleteDataRecord("Code", "X-1");
                Assert.Equal(0, helper.GetDataRecordCount("Code", "X-1"));
            }
        }

        [Fact]
        public void RecordsWithABlobOrANullBlobAreReadAsTheDbServerAsksForThem()
        {
            DataSourceModel dataSource = _db.NewSource(DBMSTypeEnum.OdbcDSN, "public.ds_logos");
            // DBBlobField is a process-wide setting that turns on the blob-to-file reading checked
            // below. The finally block turns it off again.
            Host.Settings.DBBlobField = true;
            try
            {
                // The cast reaches ExecuteSQL, which takes a connection string and raw SQL and is
                // used here to rebuild the table.
                using (ODBCDataSourceDBHelper helper = (ODBCDataSourceDBHelper)dataSource.GetDBHelper())
                {
                    // Dropping and recreating the table gives the same two rows on every run. In
                    // C#, "\\x0102" is the text \x0102, the hex bytea literal for the bytes 1 and
                    // 2.
                    foreach (string sql in new[] {
                        "DROP TABLE IF EXISTS ds_logos",
                        "CREATE TABLE ds_logos (code varchar(20), logo bytea)",
                        "INSERT INTO ds_logos VALUES ('L1', '\\x0102'), ('L2', NULL)" })
                    {
                        helper.ExecuteSQL(dataSource.ConnectionString, sql);
                    }

                    // Each BLOB goes to a file whose path is the column's value; a NULL one is left out of the row.
                    List<string> blobFiles = new List<string>();
                    // The blob is written to a file, and the file's path becomes the value of
                    // "logo". Reading that file gives back the two bytes.
                    Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(helper.GetDataRecord("code", "L1", blobFiles).GetProperty("logo")));
                    PropertyList row = helper.GetDataRecord("code", "L2", blobFiles);
                    Assert.Equal("L2", row.GetProperty("code"));
                    Assert.Null(row.GetProperty("logo"));
                    // One list gathers the files from both calls. Only L1 had a blob, so it holds
                    // exactly one entry.
                    Assert.Single(blobFiles);
                }
            }
            finally
            {
                Host.Settings.DBBlobField = false;
            }
        }

        [Fact]
        public void NamesAreQuotedByTheDataSourceOrTheOldNoBracketFlagAndSqlComesFromTheSettings()
        {
            DataSourceModel dataSource = _db.NewSource(DBMSTypeEnum.OdbcDSN, "dbo.Orders");
            // By default names are used as given, without brackets. The 0 argument builds a query
            // that returns no rows (WHERE 1=0).
            Assert.Equal("SELECT * FROM dbo.Orders WHERE 1=0", new DataSourceDBSqlGenerator(dataSource).GenerateSQL_SelectAll(0));

            // Setting NoBracket to false brackets each dotted part on its own: "dbo.Orders"
            // becomes "[dbo].[Orders]" and "Order No" becomes "[Order No]". The compared value
            // becomes the "?" placeholder.
            dataSource.Properties.SetProperty("NoBracket", false);
            DataSourceDBSqlGenerator generator = new DataSourceDBSqlGenerator(dataSource);
            Assert.Equal("SELECT * FROM [dbo].[Orders] WHERE [Order No] = ?", generator.GenerateSQL_SelectAllQueryColumn("dbo.Orders", "Order No"));

            // The delete statement starts from the SQLDeleteFrom template in the user SQL settings
            // section, with {0} replaced by the bracketed table. So "DELETE {0}" yields "DELETE
            // [dbo].[Orders]", and the WHERE clause is appended after it.
            Host.Settings.SetOption(AppSettings.SECTIONNAME_USER_DBSQL, "SQLDeleteFrom", "DELETE {0}");
            try
            {
                Assert.Equal("DELETE [dbo].[Orders] WHERE [Id] = ?", generator.GenerateSQL_DeleteQueryColumn("dbo.Orders", "Id"));
            }
            finally
            {
                // Putting back the generator's own constant restores the default template for the
                // tests that follow.
                Host.Settings.SetOption(AppSettings.SECTIONNAME_USER_DBSQL, "SQLDeleteFrom", DataSourceDBSqlGenerator.SQL_DELETE_FROM);
            }
        }
    }
}
