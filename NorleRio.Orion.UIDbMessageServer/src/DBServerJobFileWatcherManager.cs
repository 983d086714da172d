using System;
using System.Collections.Generic;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    /// <summary>
    /// The job file watchers of a DB message server and how their files are processed, kept in
    /// the server folder's JobFileWatcher.Setting: a "General" section with the options and one
    /// "Watcher.n" section per watcher.
    /// </summary>
    public class DBServerJobFileWatcherManager
    {
        private const string SECTION_GENERAL = "General";
        private const string SECTION_WATCHER_PREFIX = "Watcher.";

        // Ranges of the list form's controls (threads 1 to 6, retries 1 to 999).
        public const int MaxProcessThread_Min = 1;
        public const int MaxProcessThread_Max = 6;
        public const int MaxRetries_Min = 1;
        public const int MaxRetries_Max = 999;

        private string _settingFile = null;
        private List<DBServerJobFileWatcher> _jobFileWatchers = new List<DBServerJobFileWatcher>();

        public DBServerJobFileWatcherManager()
        {
            Reset();
        }

        public List<DBServerJobFileWatcher> JobFileWatchers
        {
            get { return _jobFileWatchers; }
        }

        /// <summary>
        /// Files already in a folder when watching starts are processed too.
        /// </summary>
        public bool CheckExistingFile { get; set; }

        /// <summary>
        /// Each line of a job file starts with the serial number of its printer; otherwise the
        /// watcher's PrinterSNs receive every line.
        /// </summary>
        public bool PrinterInFile { get; set; }

        /// <summary>
        /// Number of job files processed at the same time.
        /// </summary>
        public int MaxProcessThread { get; set; }

        /// <summary>
        /// Attempts to open a job file that is still being written.
        /// </summary>
        public int MaxRetries { get; set; }

        public string SettingFile
        {
            get { return _settingFile; }
        }

        public void Reset()
        {
            _jobFileWatchers.Clear();
            CheckExistingFile = true;
            PrinterInFile = false;
            MaxProcessThread = MaxProcessThread_Min;
            MaxRetries = 3;
        }

        /// <summary>
        /// Names the setting file that Load and Save use; nothing is read yet.
        /// </summary>
        public void Initialize(string settingFile)
        {
            _settingFile = settingFile;
        }

        /// <summary>
        /// A missing file leaves the defaults. Values outside the controls' ranges are clamped.
        /// </summary>
        public void Load(string settingFile)
        {
            _settingFile = settingFile;
            Reset();

            if (!File.Exists(settingFile)) return;

            XmlSetting settings = new XmlSetting();
            settings.Load(settingFile, true);

            PropertyList general = settings.GetItem(SECTION_GENERAL);
            if (general != null)
            {
                CheckExistingFile = general.GetBoolProperty("CheckExistingFile", CheckExistingFile);
                PrinterInFile = general.GetBoolProperty("PrinterInFile", PrinterInFile);
                MaxProcessThread = Math.Min(MaxProcessThread_Max, Math.Max(MaxProcessThread_Min, general.GetIntProperty("MaxProcessThread", MaxProcessThread)));
                MaxRetries = Math.Min(MaxRetries_Max, Math.Max(MaxRetries_Min, general.GetIntProperty("MaxRetries", MaxRetries)));
            }

            foreach (PropertyList section in settings.Sections)
            {
                if (section.Id != null && section.Id.StartsWith(SECTION_WATCHER_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    DBServerJobFileWatcher watcher = new DBServerJobFileWatcher();
                    watcher.LoadData(section);
                    _jobFileWatchers.Add(watcher);
                }
            }
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(_settingFile))
            {
                throw new Exception("Job File Watcher setting file not specified.");
            }

            XmlSetting settings = new XmlSetting();
            PropertyList general = settings.AddItem(SECTION_GENERAL);
            general.SetProperty("CheckExistingFile", CheckExistingFile);
            general.SetProperty("PrinterInFile", PrinterInFile);
            general.SetProperty("MaxProcessThread", MaxProcessThread);
            general.SetProperty("MaxRetries", MaxRetries);

            for (int i = 0; i < _jobFileWatchers.Count; i++)
            {
                _jobFileWatchers[i].SaveData(settings.AddItem(SECTION_WATCHER_PREFIX + (i + 1)));
            }

            FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(_settingFile));
            settings.Save(_settingFile);
        }

        public int GetEnabledWatcherCount()
        {
            int count = 0;
            foreach (DBServerJobFileWatcher watcher in _jobFileWatchers)
            {
                if (watcher.Enabled) count++;
            }
            return count;
        }
    }
}
