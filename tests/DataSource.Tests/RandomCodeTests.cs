using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.DataSource.Tests
{
    [Collection("Database")]
    public class RandomCodeTests
    {
        private readonly DatabaseFixture _db;

        public RandomCodeTests(DatabaseFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Takes the place of the progress window the dialog shows while it writes.
        /// </summary>
        private class ProgressMonitor : IProgressMonitor
        {
            public ProcessCompleteTypeEnum Completed;
            public void SetJobProgress(int progress, string status, object data, string jobId = null) { }
            public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null) { Completed = completeFlag; }
            public void ShowUI(IWin32Window owner) { }
            public bool IsCanceled() { return false; }
            public bool IsReady() { return true; }
            public bool IsPaused() { return false; }
        }

        [Fact]
        public void RandomCodesWrittenToATextTableAreDistinctAndReadBackAsItsColumn()
        {
            string file = Path.Combine(_db.Folder, "codes.txt");
            PropertyList setting = new PropertyList();
            setting.SetProperty("TotalCodes", 50);
            setting.SetProperty("CodesPerFile", -50);
            setting.SetProperty("MinCodeLength", 3);
            setting.SetProperty("MaxCodeLength", 3);
            setting.SetProperty("OutputFormat", "L-???");
            setting.SetProperty("UCaseIncluded", false);

            ProgressMonitor monitor = new ProgressMonitor();
            DoWorkEventArgs work = new DoWorkEventArgs(new object[] { monitor, file, -1 });
            if (Host.MainWindow == null) Host.MainWindow = new Form { Icon = SystemIcons.Application };
            using (DBRandomCodeForm form = new DBRandomCodeForm())
            {
                form.SetData(file, setting);
                form.Show();
                // What the OK button starts once the file is chosen: the worker writes the codes.
                typeof(DBRandomCodeForm).GetMethod("backgroundWorker_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new BackgroundWorker(), work });
            }
            Assert.Equal(ProcessCompleteTypeEnum.Success, monitor.Completed);
            Assert.Equal(new[] { file }, (IList<string>)work.Result);

            DataSourceModel codes = new DataSourceModel(DBMSTypeEnum.Text);
            codes.DataSourceName = file;
            using (DataSourceDBHelper helper = codes.GetDBHelper())
            {
                List<string> values = helper.GetAllRowsForColumn("F1");
                Assert.Equal(50, values.Distinct().Count());
                Assert.All(values, v => Assert.Matches("^L-[0-9]{3}$", v));
            }
        }
    }
}
