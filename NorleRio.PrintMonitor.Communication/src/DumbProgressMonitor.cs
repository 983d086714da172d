/*
 * Null implementation of IProgressMonitor for hosts that show no printing progress: it reports
 * itself as ready at every call, never canceled or paused, and discards all progress and
 * completion updates, so print code can run without any user interface.
 */
using System.Windows.Forms;

namespace NorleRio.PrintMonitor.Communication
{
    /// <summary>
    /// For the assembly using the Communication dll to implement ui showing printing progress
    /// </summary>
    public class DumbProgressMonitor : IProgressMonitor
    {
        public void ShowUI(IWin32Window owner)
        {
         
        }

        public bool IsReady()
        {
            return true;
        }

        public bool IsCanceled()
        {
            return false;
        }

        public bool IsPaused()
        {
            return false;
        }

        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
          
        }

        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
          
        }
    }
}
