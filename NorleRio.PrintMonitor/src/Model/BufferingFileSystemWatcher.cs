using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// File system watcher that buffers the events of an inner FileSystemWatcher in a queue and
    /// raises them one by one on its own thread (through SynchronizingObject when set), so slow
    /// handlers do not make the inner watcher lose events.
    /// </summary>
    internal class BufferingFileSystemWatcher : Component
    {
        private string _path;
        private FileSystemWatcher _watcher;
        private BlockingCollection<FileSystemEventArgs> _events;
        private Thread _raiseThread;

        public event FileSystemEventHandler Changed;
        public event FileSystemEventHandler Created;

        public BufferingFileSystemWatcher(string path)
        {
            _path = path;
            // Mono's watcher raises no events for a folder named with a trailing '\\' (the
            // program's folder names end in one), so it watches the folder without it.
            _watcher = new FileSystemWatcher(Path.DirectorySeparatorChar == '\\' ? path : path.TrimEnd('\\'));
            _watcher.InternalBufferSize = 64 * 1024;
            _watcher.Changed += new FileSystemEventHandler(_watcher_Event);
            _watcher.Created += new FileSystemEventHandler(_watcher_Event);
        }

        public string Filter
        {
            get { return _watcher.Filter; }
            set { _watcher.Filter = value; }
        }

        public NotifyFilters NotifyFilter
        {
            get { return _watcher.NotifyFilter; }
            set { _watcher.NotifyFilter = value; }
        }

        public bool IncludeSubdirectories
        {
            get { return _watcher.IncludeSubdirectories; }
            set { _watcher.IncludeSubdirectories = value; }
        }

        /// <summary>
        /// Object the events are marshalled to (e.g. the main window); null raises them on the
        /// buffer thread.
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject { get; set; }

        public bool EnableRaisingEvents
        {
            get { return _watcher.EnableRaisingEvents; }
            set
            {
                if (value == _watcher.EnableRaisingEvents)
                {
                    return;
                }

                if (value)
                {
                    _events = new BlockingCollection<FileSystemEventArgs>();
                    _raiseThread = new Thread(RaiseBufferedEvents);
                    _raiseThread.IsBackground = true;
                    _raiseThread.Start(_events);
                    _watcher.EnableRaisingEvents = true;
                }
                else
                {
                    _watcher.EnableRaisingEvents = false;
                    _events.CompleteAdding();
                    _events = null;
                    _raiseThread = null;
                }
            }
        }

        private void _watcher_Event(object sender, FileSystemEventArgs e)
        {
            BlockingCollection<FileSystemEventArgs> events = _events;
            if (events != null && !events.IsAddingCompleted)
            {
                // Reported under the folder name as given, as the Windows watcher does.
                events.Add(new FileSystemEventArgs(e.ChangeType, _path, e.Name));
            }
        }

        private void RaiseBufferedEvents(object state)
        {
            BlockingCollection<FileSystemEventArgs> events = (BlockingCollection<FileSystemEventArgs>)state;
            foreach (FileSystemEventArgs e in events.GetConsumingEnumerable())
            {
                FileSystemEventHandler handler = (e.ChangeType == WatcherChangeTypes.Created) ? Created : Changed;
                if (handler == null)
                {
                    continue;
                }

                try
                {
                    ISynchronizeInvoke sync = SynchronizingObject;
                    if (sync != null && sync.InvokeRequired)
                    {
                        sync.Invoke(handler, new object[] { this, e });
                    }
                    else
                    {
                        handler(this, e);
                    }
                }
                catch (ObjectDisposedException)
                {
                    // The window the events go to is closing.
                }
            }
            events.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                EnableRaisingEvents = false;
                _watcher.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
