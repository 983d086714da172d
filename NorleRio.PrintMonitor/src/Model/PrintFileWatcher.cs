/*
 * Watches a print station's print-file folder and reports each matching file that is created or
 * changed through NotifyPrintFileDetected, inherited from PrintFileFinder. Start checks the
 * station and folder, builds a BufferingFileSystemWatcher the first time, can scan for files
 * already present, then applies the filename filter and notify flags and routes the Created and
 * Changed events to one handler before raising events. Stop detaches and disposes the watcher and
 * clears the field, so a later Start builds a new one.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

using Host = NorleRio.PrintMonitor.Model.Host;

#endregion Using Directives

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Print file printStation that watch the file changes in a print file folder.
    /// </summary>
    internal class PrintFileWatcher : PrintFileFinder
    {
        private BufferingFileSystemWatcher _watcher;

        /// <summary>
        /// Print file watcher.
        /// </summary>
        /// <param name="printStation">print printStation (which contains the printer and print file folder information.</param>
        public PrintFileWatcher(PrintStationModel printStation)
            : base(printStation)
        {
        }

        /// <summary>
        /// Start watching.
        /// </summary>
        /// <param name="checkExistingDoc">If true, check for existing print document; If false, won't check.</param>
        public override void Start(bool checkExistingDoc)
        {
            if (_printStation == null)
            {
                throw new Exception("Printer object not specified.");
            }

            // The folder is normalized before the empty check, so a value that normalizes to empty
            // also throws.
            string filePath = FileIOUtility.NormalizeFolderName(_printStation.ZplFileFolder);
            if (string.IsNullOrEmpty(filePath))
            {
                throw new Exception("No watch path specified.");
            }

            // The watcher is built only when the field is null, so repeated Start calls reuse it
            // until Stop clears it.
            if (_watcher == null)
            {
                try
                {
                    _watcher = new BufferingFileSystemWatcher(filePath);
                }
                catch (Exception ex)
                {
                    // Wraps the construction failure and puts the folder path in the message,
                    // keeping the original exception as the inner exception.
                    throw new Exception("Failed to create watcher of the print file folder - \n" + filePath, ex);
                }
            }

            if (checkExistingDoc)
            {
                // Files already in the folder are scanned before events are turned on further
                // down.
                FindExistingDocs();
            }

            // The filter is set again on every Start, so a reused watcher picks up the current
            // document pattern.
            _watcher.Filter = GetDocFilenamePattern();  // in case it changes
            _watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
            _watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes |
                                    NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.Security;
            _watcher.IncludeSubdirectories = false;

            _watcher.SynchronizingObject = Host.MainWindow;
            // Each handler is removed before it is added, so calling Start twice on a reused
            // watcher does not attach it twice.
            _watcher.Changed -= new FileSystemEventHandler(_watcher_Changed);
            _watcher.Changed += new FileSystemEventHandler(_watcher_Changed);
            _watcher.Created -= new FileSystemEventHandler(_watcher_Changed);
            _watcher.Created += new FileSystemEventHandler(_watcher_Changed);
            _watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Stop watching.
        /// </summary>
        public override void Stop()
        {
            if (_watcher != null)
            {
                _watcher.EnableRaisingEvents = false;
                _watcher.Changed -= new FileSystemEventHandler(_watcher_Changed);
                _watcher.Created -= new FileSystemEventHandler(_watcher_Changed);
                // After disposing, the field is set to null so that the next Start creates a new
                // watcher.
                _watcher.Dispose();
                _watcher = null;
            }

        }

        private void _watcher_Renamed(object sender, RenamedEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Renamed)
            {
                NotifyPrintFileDetected(e.ChangeType, e.FullPath);
            }
        }

        private void _watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Only Changed and Created events are reported, both with the file's full path.
            if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
            {
                NotifyPrintFileDetected(e.ChangeType, e.FullPath);
            }
        }
    }
}
