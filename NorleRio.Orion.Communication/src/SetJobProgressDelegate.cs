/*
 * Callback shaped like IProgressMonitor.SetJobProgress, but with jobId required rather than
 * optional.
 */
namespace NorleRio.Orion.Communication
{
    public delegate void SetJobProgressDelegate(int progress, string status, object data, string jobId);
}
