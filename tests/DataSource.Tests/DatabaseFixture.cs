/*
 * Builds, once for the Database collection, the app settings and the ODBC database that the
 * data-source tests read. The constructor works in order: it loads Host settings from a deleted
 * setting file, writes both DSN files and points ODBCINI at them, then recreates the tables
 * through the ODBC helper that a DSN data source returns. NewSource is how tests get a
 * DataSourceModel of either DSN kind with the shared user.
 */
using System;
using System.IO;
using NorleRio.Orion.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.DataSource.Tests
{
    /// <summary>
    /// Starts Orion's Host settings in the test's installation (bin/Orion/Bin) and prepares the PostgreSQL
    /// database that .ci/run starts (127.0.0.1, port ORION_PG_PORT or 5432, database orion_test, user orion):
    /// a user DSN (odbc.ini named by ODBCINI), a DSN file, and the test tables.
    /// </summary>
    public class DatabaseFixture
    {
        /// <summary>
        /// The name written as the section of odbc.ini and given by NewSource to every source
        /// except a DSN file.
        /// </summary>
        public const string Dsn = "orion_ds_test";

        public string Folder { get; private set; }
        public string DsnFile { get; private set; }

        public DatabaseFixture()
        {
            // The app setting file beside the test binaries is deleted first, so Host does not
            // load one left by an earlier run.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Host.APP_SETTING_FILE));
            Host host = Host.GetInstance();
            host.LoadRootAndLanguageSettings();
            host.LoadAppSettings();

            Folder = Path.Combine(Path.GetTempPath(), "orion-ds-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // The same key lines go into both files, under the DSN name in odbc.ini and under
            // [ODBC] in the DSN file; with ORION_PG_PORT unset the port is 5432.
            string keys = "Driver=PostgreSQL Unicode\nServername=127.0.0.1\nPort="
                + (Environment.GetEnvironmentVariable("ORION_PG_PORT") ?? "5432") + "\nDatabase=orion_test\n";
            File.WriteAllText(Path.Combine(Folder, "odbc.ini"), "[" + Dsn + "]\n" + keys);
            // ODBCINI is set before any connection is made, so the driver manager reads this
            // odbc.ini as the user DSN file.
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(Folder, "odbc.ini"));
            DsnFile = Path.Combine(Folder, "orion.dsn");
            File.WriteAllText(DsnFile, "[ODBC]\n" + keys);

            // A DSN source with no table, used here only for its connection string to run the
            // setup SQL.
            DataSourceModel database = NewSource(DBMSTypeEnum.OdbcDSN, "");
            using (ODBCDataSourceDBHelper helper = (ODBCDataSourceDBHelper)database.GetDBHelper())
            {
                // Tables are dropped first so every run starts from the same three rows, the third
                // with a NULL code; CASCADE also drops the view built on ds_items.
                foreach (string sql in new[] {
                    "DROP TABLE IF EXISTS ds_items CASCADE",
                    "CREATE TABLE ds_items (id serial PRIMARY KEY, code varchar(20), qty integer, price numeric(8,2), made date)",
                    "INSERT INTO ds_items (code, qty, price, made) VALUES ('A1', 1, 1.50, '2024-01-02'), ('B2', 2, 2.25, '2024-02-03'), (NULL, 3, 0, '2024-03-04')",
                    "CREATE VIEW ds_items_view AS SELECT code, qty FROM ds_items",
                    "DROP TABLE IF EXISTS \"Lot Codes\"",
                    "CREATE TABLE \"Lot Codes\" (\"Lot Id\" serial PRIMARY KEY, \"Code\" varchar(40))" })
                {
                    helper.ExecuteSQL(database.ConnectionString, sql);
                }
            }
        }

        public DataSourceModel NewSource(DBMSTypeEnum dbms, string table)
        {
            DataSourceModel dataSource = new DataSourceModel(dbms);
            // Only a DSN file source takes the file path as its name.
            dataSource.DataSourceName = (dbms == DBMSTypeEnum.OdbcDSNFile) ? DsnFile : Dsn;
            dataSource.UserID = "orion";
            dataSource.Password = "orion";
            dataSource.Table = table;
            return dataSource;
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
