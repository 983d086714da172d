/*
 * Contract for reporting a job's progress and completion, each tagged with an optional job id. It
 * can show its UI over a Windows Forms owner and answers whether the job is canceled, ready or
 * paused.
 */
using System.Windows.Forms;


namespace NorleRio.Orion.Communication
{
    public interface IProgressMonitor
    {
        void SetJobProgress(int progress, string status, object data, string jobId = null);
        void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null);

        void ShowUI(IWin32Window owner);

        bool IsCanceled();
        bool IsReady();
        bool IsPaused();
    }
}
