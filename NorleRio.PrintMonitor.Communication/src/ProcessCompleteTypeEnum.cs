/*
 * Job outcome codes: Unknown is -1, Success is 0, then Failure through Timeout run from 1 to 4.
 */
namespace NorleRio.PrintMonitor.Communication
{
	public enum ProcessCompleteTypeEnum
	{
		Unknown = -1,
		Success,
		Failure,
		UserCanceled,
		NotSupported,
		Timeout
	}
}
