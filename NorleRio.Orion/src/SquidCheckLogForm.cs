using System;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UISquidCheckLog
{
    /// <summary>
    /// SquidCheck log window (Tools - SquidCheck Log, shown when the ShowSquidCheckLog setting is
    /// on): a server module like the database, auto data and REST API servers, kept once and
    /// brought to the front by the main window. It shows the SquidCheck log files (SquidCheck*.log)
    /// of the log folder, newest first.
    /// </summary>
    public partial class SquidCheckLogForm : OrionFormBase, IServerModule
    {
        public const string LOG_FILE_PATTERN = "SquidCheck*.log";

        public SquidCheckLogForm()
        {
            InitializeComponent();
        }

        #region IServerModule

        public event EventHandler ModuleLoaded;
        public event EventHandler ModuleUnloaded;

        public void Unload()
        {
            this.Close();
        }

        #endregion

        void SquidCheckLogForm_Load(object sender, EventArgs e)
        {
            ModuleLoaded?.Invoke(this, null);
            LoadLogFiles();
        }

        void SquidCheckLogForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ModuleUnloaded?.Invoke(this, null);
        }

        void refreshButton_Click(object sender, EventArgs e)
        {
            LoadLogFiles();
        }

        void LoadLogFiles()
        {
            logTextBox.Clear();
            if (!Directory.Exists(Host.LogFolder))
                return;

            string[] files = Directory.GetFiles(Host.LogFolder, LOG_FILE_PATTERN);
            Array.Sort(files, (x, y) => File.GetLastWriteTime(y).CompareTo(File.GetLastWriteTime(x)));
            foreach (string file in files)
            {
                logTextBox.AppendText("==== " + Path.GetFileName(file) + Environment.NewLine);
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader reader = new StreamReader(stream))
                {
                    logTextBox.AppendText(reader.ReadToEnd() + Environment.NewLine);
                }
            }
        }
    }
}
