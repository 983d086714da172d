#region Using Directives


#endregion Using Directives

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Create different print file watcher based on different printer type.
    /// </summary>
    internal class PrintFileWatcherManager : PrintFileFinderManager
    {
        /// <summary>
        /// The document manager is handed to the base class; this subclass keeps no state of its
        /// own.
        /// </summary>
        public PrintFileWatcherManager(PrintDocManager docManager)
            : base(docManager)
        {
        }

        /// <summary>
        /// Create print file watcher.
        /// </summary>
        /// <param name="printStation"></param>
        /// <returns></returns>
        public override PrintFileFinder CreateItem(PrintStationModel printStation)
        {
            // Every station gets the same watcher type whatever its printer type.
            return new PrintFileWatcher(printStation);
        }
    }
}
