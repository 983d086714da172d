/*
 * Checks a text-file data source end to end. The test writes a CSV file into the shared fixture's
 * folder and configures a header row, quote removal and a skip-line flag. It then reads the column
 * list, a column-limited preview and records by key. After rewriting the file, a fresh helper
 * reads it again, and a copied data source is compared with the first.
 */
using System.Data;
using System.IO;
using System.Linq;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.DataSource.Tests
{
    [Collection("Database")]
    public class TextDataSourceTests
    {
        private readonly DatabaseFixture _db;

        public TextDataSourceTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Fact]
        public void CsvFileGivesItsHeaderColumnsAndRows()
        {
            string file = Path.Combine(_db.Folder, "lots.csv");
            // The "#" line is skipped and the next line gives the headers. The quoted "Bolt, M4"
            // keeps its comma, the blank line is dropped, and "2,Nut" has no Note, so it reads as
            // "".
            File.WriteAllText(file, "# exported\nId,Name,Note\n1,\"Bolt, M4\",first\n\n2,Nut\n");
            DataSourceModel dataSource = new DataSourceModel(DBMSTypeEnum.Text);
            dataSource.DataSourceName = file;
            dataSource.Properties.SetProperty("HeaderRow", true);
            dataSource.Properties.SetProperty("RemoveQuotationMarks", true);
            dataSource.Properties.SetProperty("SkipLineFlag", "#");
            // For a text source the table is the file's own name.
            dataSource.Table = "lots.csv";
            Assert.True(dataSource.IsReadyToConnect());

            using (DataSourceDBHelper helper = dataSource.GetDBHelper())
            {
                Assert.Equal(new[] { "Id", "Name", "Note" }, helper.GetTableColumns().Sections.Select(c => c.Id));

                // Only the two named columns are returned. With 0 as the limit, both data rows
                // still come back.
                DataTable preview = helper.GetDataSourceDataTable(new[] { "Name", "Note" }, 0);
                Assert.Equal(new object[] { "Bolt, M4", "first" }, preview.Rows[0].ItemArray);
                Assert.Equal(new object[] { "Nut", "" }, preview.Rows[1].ItemArray);
                Assert.Equal(2, preview.Rows.Count);

                Assert.Equal("Nut", helper.GetDataRecord("Id", "2", null).GetProperty("Name"));
                // A key that matches no row gives null, not an empty record.
                Assert.Null(helper.GetDataRecord("Id", "3", null));
            }

            // A row with more items than the header is found all the same, with the header's columns.
            File.WriteAllText(file, "# exported\nId,Name\n7,Washer,spare\n");
            // A new helper is opened so the rewritten file is read.
            using (DataSourceDBHelper helper = dataSource.GetDBHelper())
            {
                PropertyList row = helper.GetDataRecord("Id", "7", null);
                Assert.Equal("Washer", row.GetProperty("Name"));
                // The extra item "spare" has no header, so the record holds only Id and Name.
                Assert.Equal(2, row.Properties.Count);
            }

            // The saved data sources are told apart by their connection text, which a text file has none of.
            DataSourceModel copy = new DataSourceModel();
            copy.CopyProperties(dataSource);
            Assert.True(copy.Equals(dataSource));
        }
    }
}
