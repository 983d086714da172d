using System.Windows.Forms;

namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Does nothing (useful just for disabling exceptions during unit testing).
    /// </summary>
    public class DumbProgressMonitor : IProgressMonitor
    {
        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="owner">The owner.</param>
        public void ShowUI(IWin32Window owner)
        {
            // do nothing
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <returns>true</returns>
        public bool IsReady()
        {
            // Always ready, so callers never wait for it.
            return true;
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <returns>false</returns>
        public bool IsCanceled()
        {
            // Never cancelled, so jobs always run to the end.
            return false;
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <returns>false</returns>
        public bool IsPaused()
        {
            // Never paused.
            return false;
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="status"></param>
        /// <param name="data"></param>
        /// <param name="jobId">optional job Id - use if monitoring multiple jobs</param>
        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            // do nothing
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="completeFlag"></param>
        /// <param name="data"></param>
        /// <param name="jobId">optional job Id - use if monitoring multiple jobs</param>
        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            // do nothing
        }
    }
}
