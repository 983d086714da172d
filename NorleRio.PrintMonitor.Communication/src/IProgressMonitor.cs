/*
 * Contract for tracking a job: it takes progress and completion reports keyed by an optional job
 * id, shows a UI under an owner window, and answers canceled, ready and paused queries.
 */
using System.Windows.Forms;

namespace NorleRio.PrintMonitor.Communication
{
	/// <summary>
	/// These delegates mirror SetJobProgress and SetJobCompleted, but jobId has no default here.
	/// </summary>
	public delegate void SetJobProgressDelegate(int progress, string status, object data, string jobId);
	public delegate void SetJobCompletedDelegate(ProcessCompleteTypeEnum completeFlag, object data, string jobId);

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
