namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Final state of a job passed to SetJobCompleted; Success is 0, and Unknown is -1 for no known
    /// result.
    /// </summary>
    public enum ProcessCompleteTypeEnum
    {
        Unknown = -1,
        Success = 0,
        Failure = 1,
        UserCanceled = 2,
        NotSupported = 3,
        Timeout = 4
    }
}
