/*
 * Finds print files in each print station's folder and passes them to a document manager.
 * PrintFileFinder scans the station's folder with its file name pattern and raises
 * PrintDocDetected once per matching file. PrintFilePoller repeats that scan on every tick of a
 * timer it shares with the other pollers. PrintFileFinderManager keeps one finder per station id
 * and wires each finder's event to a handler that calls the doc manager's AddItem_ZplFile with the
 * full path and station. PrintFilePollerManager creates the pollers and owns the shared timer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Timers;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    // **********************************************************
    // Print doc finder
    // 1. File finder
    // 2. File poller
    // **********************************************************

    // Print file finder
    internal class PrintFileFinder : IDisposable
    {
        /// <summary>
        /// Station whose folder and pattern drive every scan; Start and FindExistingDocs throw if
        /// it is null.
        /// </summary>
        protected PrintStationModel _printStation;

        public PrintFileFinder(PrintStationModel printStation)
        {
            _printStation = printStation;
        }

        #region PrintDocDetected event

        //
        // Fires specific event (for windows form consumer)
        //
        private FileSystemEventHandler OnPrintFileDetected;

        // Subscriber can use this representative to determine the event type
        public event FileSystemEventHandler PrintDocDetected
        {
            // The custom accessors store subscribers in the private delegate, so
            // NotifyPrintFileDetected can check it and invoke it directly.
            add { this.OnPrintFileDetected += value; }
            remove { this.OnPrintFileDetected -= value; }
        }
        #endregion PrintDocDetected event

        #region Properties
        public PrintStationModel PrintStation
        {
            get { return _printStation; }
        }
        #endregion Properties

        #region Public Methods
        //
        // bool checkExistingDoc: true to pickup the pre-existing file
        //
        public virtual void Start(bool checkExistingDoc)
        {
            // The base Start only validates the station; subclasses do the actual watching.
            if (_printStation == null)
                throw new Exception("Printer object not specified.");
        }

        //
        // End watch, and release resource
        //
        public virtual void Stop()
        {
        }
        #endregion Public Methods

        #region Protected Method
        /// <summary>
        /// A null or empty pattern falls back to "*.*", which matches every file; a pattern such as
        /// "*.zpl" is passed to Directory.GetFiles unchanged.
        /// </summary>
        protected string GetDocFilenamePattern()
        {
            string pattern = _printStation.ZplFileNamePattern;

            if (!string.IsNullOrEmpty(pattern))
                return pattern;

            // All files
            return @"*.*";
        }

        //
        // Find any pre-existing doc file in the folder
        //
        protected void FindExistingDocs()
        {
            if (_printStation == null)
                throw new Exception("Printer object not specified.");

            // An empty normalized folder name throws instead of scanning.
            string watchPath = FileIOUtility.NormalizeFolderName(_printStation.ZplFileFolder);

            if (string.IsNullOrEmpty(watchPath))
                throw new Exception("No watch path specified.");

            string strValue;
            if (Directory.Exists(watchPath))
            {
                // Directory.GetFiles with a pattern searches only the top level of the folder.
                string[] eFile = Directory.GetFiles(watchPath, GetDocFilenamePattern());

                strValue = string.Format("Check print file in monitored folder - {0} found in {1}.", eFile.Length, watchPath);
                PrintDocModel.LogPrintStatus(strValue);

                // Every match is reported as Created on every scan, so a file still in the folder
                // is reported again on the next scan and the consumer must tolerate repeats.
                foreach (string docFile in eFile)
                {
                    // It might happen that the file just got deleted.
                    if (File.Exists(docFile))
                    {
                        NotifyPrintFileDetected(WatcherChangeTypes.Created, docFile);
                    }
                }
            }
            else
            {
                // A missing folder is only logged, not thrown, so a timer tick keeps running if
                // the folder disappears after Start.
                PrintDocModel.LogPrintStatus("Monitor folder not found - " + watchPath);
                strValue = string.Format("Monitored folder not found - {0}.", watchPath);
                PrintDocModel.LogPrintStatus(strValue);
            }
        }

        //
        // *** Newly detected print file ***
        //
        protected void NotifyPrintFileDetected(WatcherChangeTypes changeType, string docFile)
        {
            // Notify the first-tier consumer
            string strValue = string.Format("* File Change Detected '{0}' *: {1}", changeType.ToString(), docFile);
            PrintDocModel.LogPrintStatus(strValue);

            // With no subscribers the file is only logged.
            if (this.OnPrintFileDetected != null)
            {
                // The args are built from the folder and the file name; their FullPath joins the
                // two again, and the manager's handler reads that path.
                FileSystemEventArgs e = new FileSystemEventArgs(changeType, FileIOUtility.GetPathNameFromFullPath(docFile), FileIOUtility.GetFileNameFromFullPath(docFile));
                this.OnPrintFileDetected(this, e);
            }
        }
        #endregion Protected Method

        #region IDisposable members
        public void Dispose()
        {
            // Runs the subclass override of Stop, so disposing a poller detaches it from the
            // timer.
            Stop();
        }
        #endregion IDisposable members
    }

    // Print file polling
    internal class PrintFilePoller : PrintFileFinder
    {
        /// <summary>
        /// Shared timer owned by the manager; the poller only attaches and detaches its handler and
        /// never enables the timer.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Counter marking a scan in progress on this poller.
        /// </summary>
        private int _inProcess = 0;

        public PrintFilePoller(PrintStationModel printStation, System.Timers.Timer timer)
            : base(printStation)
        {
            _timer = timer;
        }

        #region Methods
        public override void Start(bool checkExistingDoc)
        {
            string watchPath = FileIOUtility.NormalizeFolderName(_printStation.ZplFileFolder);

            if (string.IsNullOrEmpty(watchPath))
                throw new Exception("No watch path specified.");

            // Unlike FindExistingDocs, Start throws when the folder is missing.
            if (!Directory.Exists(watchPath))
                throw new Exception("ZPL File Folder doesn't exists - \n" + watchPath);

            // The first scan runs synchronously inside Start, before the timer handler is
            // attached.
            if (checkExistingDoc)
                FindExistingDocs();

            // Each Start adds another handler; AddItem calls Stop before restarting an existing
            // finder, so one handler stays attached.
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
        }

        public override void Stop()
        {
            // Removing through a new delegate works because delegate equality compares target and
            // method.
            _timer.Elapsed -= new ElapsedEventHandler(_timer_Elapsed);
        }

        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Skips a tick while this poller's previous scan is still counted as running, so a
            // slow scan is not stacked by the next tick.
            if (_inProcess > 0)
                return;

            _inProcess++;
            try
            {
                FindExistingDocs();
            }
            finally
            {
                _inProcess--;
            }
        }
        #endregion Methods
    }
    
    // File finders (manage above print file finder objects).
    // Derived object will add/remove above PrintFileFinder objects.
    //
    //  +--Print Detect <= PrintFilePoller <= PrintFileFinder
    //  +--Print Detect <= PrintFilePoller <= PrintFileFinder
    //  +--Print Detect <= PrintFilePoller <= PrintFileFinder
    //
    internal class PrintFileFinderManager
    {
        /// <summary>
        /// Receives every detected file; while it is null, detections are dropped.
        /// </summary>
        protected PrintDocManager _docManager = null;
        /// <summary>
        /// Finders keyed in practice by station id through GetItem; AddItem keeps one per id.
        /// </summary>
        protected List<PrintFileFinder> _list = new List<PrintFileFinder>();

        public PrintFileFinderManager(PrintDocManager docManager)
        {
            _docManager = docManager;
        }

        public void SetDocManager(PrintDocManager docManager)
        {
            _docManager = docManager;
        }

        // Get PrintFileFinder by printer Id
        public PrintFileFinder GetItem(PrintStationModel printStation)
        {
            // Ids match case-insensitively, so "P1" and "p1" find the same finder; returns the
            // first match or null.
            string value = printStation.Id;

            PrintFileFinder finder;
            for (int i = 0; i < _list.Count; i++)
            {
                finder = _list[i];
                if (value.Equals(finder.PrintStation.Id, StringComparison.InvariantCultureIgnoreCase))
                {
                    return finder;
                }
            }

            return null;
        }

        public virtual PrintFileFinder CreateItem(PrintStationModel printStation)
        {
            // default type is PrintFileFinder
            return null;
        }

        public void AddItem(PrintStationModel printStation, bool loadExistingDoc)
        {
            // Avoid multiple insertions by stopping existing
            PrintFileFinder finder = GetItem(printStation);

            // An existing finder is stopped and unsubscribed before it is resubscribed, so
            // re-adding a station doesn't double its events or timer handlers.
            if (finder != null)
            {
                finder.Stop();
                finder.PrintDocDetected -= new FileSystemEventHandler(finder_PrintDocDetected);
            }
            else
            {
                finder = CreateItem(printStation);
                _list.Add(finder);
            }

            finder.PrintDocDetected += new FileSystemEventHandler(finder_PrintDocDetected);

            // Start comes after subscribing because the startup scan raises events at once.
            finder.Start(loadExistingDoc);
        }

        //
        // Remove PrintFileFinder object
        //
        public void RemoveItem(PrintStationModel printStation)
        {
            PrintFileFinder finder = GetItem(printStation);
            if( finder != null )
            {
                // Ppint doc detect Notification
                finder.PrintDocDetected -= new FileSystemEventHandler(finder_PrintDocDetected);

                // End File watch
                finder.Stop();

                // Remove from list
                _list.Remove(finder);
                finder = null;
            }
        }

        //
        // Clear all items
        //
        public virtual void Clear()
        {
            // Each finder is detached and stopped before the list is emptied.
            for (int i = 0; i < _list.Count; i++)
            {
                PrintFileFinder finder = _list[i];

                finder.PrintDocDetected -= new FileSystemEventHandler(finder_PrintDocDetected);

                // End File watch
                finder.Stop();
            }

            _list.Clear();
        }

        #region Print File Change Event
        // delegate - add new print file into doc manager.
        private void finder_PrintDocDetected(object sender, System.IO.FileSystemEventArgs e)
        {
            // Guards against a missing doc manager or empty event arguments.
            if (_docManager == null || sender == null || e == null)
                return;

            // sender
            PrintFileFinder finder = sender as PrintFileFinder;

            if (finder != null && !string.IsNullOrEmpty(e.FullPath))
            {
                _docManager.AddItem_ZplFile( e.FullPath, finder.PrintStation );
            }
        }
        #endregion Event PrintFileDetected
    }

    internal class PrintFilePollerManager : PrintFileFinderManager
    {
        System.Timers.Timer _timer = new System.Timers.Timer();

        public PrintFilePollerManager(PrintDocManager docManager, int interval)
            : base(docManager)
        {
            // The interval is given in seconds; for example, 5 becomes 5000 ms.
            _timer.Interval = interval * 1000; // second
            // The timer runs as soon as the manager exists; ticks do nothing until a poller
            // attaches.
            _timer.Enabled = true;
        }

        public override PrintFileFinder CreateItem(PrintStationModel printStation)
        {
            // Every poller gets the same timer instance.
            return new PrintFilePoller(printStation, _timer);
        }

        //
        // Clear all items
        //
        public override void Clear()
        {
            // Pollers are detached first, then the timer is stopped and dropped.
            base.Clear();
            _timer.Enabled = false;
            _timer = null;
        }
    }

}
