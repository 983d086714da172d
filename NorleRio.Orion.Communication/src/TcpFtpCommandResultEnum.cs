/*
 * Result codes for TCP and FTP commands, laid out in bands. Successes run from 0 to 10, failures
 * from 100 to 110, and InProgress and NotSupported sit at 200 and 201, with Unknown at -1 and
 * Exception at -100. A range check can sort a code into its band: Failure3 is 103, so it falls
 * within 100 to 110.
 */
namespace NorleRio.Orion.Communication
{
    public enum TcpFtpCommandResultEnum
    {
        Unknown = -1,
        Success = 0,
        Success1 = 1,
        Success2 = 2,
        Success3 = 3,
        Success4 = 4,
        Success5 = 5,
        Success6 = 6,
        Success7 = 7,
        Success8 = 8,
        Success9 = 9,
        Success10 = 10,
        Failure = 100,
        Failure1 = 101,
        Failure2 = 102,
        Failure3 = 103,
        Failure4 = 104,
        Failure5 = 105,
        Failure6 = 106,
        Failure7 = 107,
        Failure8 = 108,
        Failure9 = 109,
        Failure10 = 110,
        InProgress = 200,
        NotSupported = 201,
        Exception = -100,

        // Names the callers use for the same results and for the bounds of the ranges above.
        None = Unknown,
        Ok = Success, OK = Success, SUCCESS = Success, success = Success, Successful = Success,
        Success_AutoData = Success, GoodMessageStart = Success,
        /// <summary>
        /// GoodMessageEnd equals Success10, so GoodMessageStart to GoodMessageEnd spans the whole
        /// success band, 0 to 10.
        /// </summary>
        GoodMessageEnd = Success10, noNeedToRun = Success10, WarnManualSpeedTooSmall = Success10,
        Success_PartialContent = InProgress, waiting = InProgress, NoticeMessageStart = InProgress,
        Error_RetryOperation = Failure, busy = Failure, ErrorMessageStart = Failure, Timeout = Failure, Other = Failure,
        /// <summary>
        /// ErrorMessageStart to ErrorMessageEnd likewise spans 100 to 110.
        /// </summary>
        ErrorMessageEnd = Failure10, invalidInput = Failure10,
        /// <summary>
        /// Error and retry equal Exception (-100), not Failure (100).
        /// </summary>
        Error = Exception, retry = Exception,
        // Results no printer reply is parsed into.
        AnotherConnectionActive = 202,
        AlreadyRegistered = 203
    }
}
