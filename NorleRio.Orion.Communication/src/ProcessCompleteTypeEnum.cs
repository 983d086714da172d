/*
 * Maps the many result names that callers use onto six underlying values, so that any two aliases
 * of a result compare equal and convert to the same integer.
 */
namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Final state of a job passed to SetJobCompleted; Success is 0, and Unknown is -1 for no known
    /// result.
    /// </summary>
    public enum ProcessCompleteTypeEnum
    {
        /// <summary>
        /// Because Success rather than Unknown is 0, a default or unassigned value of this type
        /// reads as Success.
        /// </summary>
        Unknown = -1,
        Success = 0,
        Failure = 1,
        UserCanceled = 2,
        NotSupported = 3,
        Timeout = 4,

        // Names the callers use for the same results.
        None = Unknown, NotSet = Unknown, Invalid = Unknown, UNKNOWN = Unknown,
        NotExecuted = Unknown, CMD_NOT_EXECUTED = Unknown, NotCompleted = Unknown, NoReport = Unknown,
        /// <summary>
        /// Every alias shares its target's value, so ToString or Enum.GetName on a value such as 0
        /// may return any name that has that value, not necessarily Success.
        /// </summary>
        Succeeded = Success, SUCCEEDED = Success, Successful = Success, Successed = Success, Scucess = Success,
        Complete = Success, Completed = Success, CompleteWithSuccess = Success, NoError = Success, Normal = Success,
        Success_Hidden = Success,
        Error = Failure, Failed = Failure, FAILED = Failure, FailedToExecuteJob = Failure, CompleteWithError = Failure,
        WithError = Failure, Exception = Failure, Abnormal = Failure, PrinterError = Failure, UxException = Failure,
        ValidationFail = Failure,
        Canceled = UserCanceled, CANCELED = UserCanceled, UserCancelled = UserCanceled, Aborted = UserCanceled,
        JobAborted = UserCanceled, CompleteWithCanceled = UserCanceled, ForcedToStop = UserCanceled,
        NOTSUPPORTED = NotSupported, NotSupport = NotSupported, CompleteNotSupport = NotSupported,
        TIMEOUT = Timeout, TimedOut = Timeout, CommandTimeout = Timeout, TimeOutCancel = Timeout
    }
}
