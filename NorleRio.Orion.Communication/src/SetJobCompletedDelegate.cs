/*
 * Callback shaped like IProgressMonitor.SetJobCompleted, but with jobId required rather than
 * optional.
 */
namespace NorleRio.Orion.Communication
{
    public delegate void SetJobCompletedDelegate(ProcessCompleteTypeEnum completeFlag, object data, string jobId);
}
