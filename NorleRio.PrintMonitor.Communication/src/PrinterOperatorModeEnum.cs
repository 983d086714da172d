/*
 * Operator mode values: Unknown is -1, then Off is 0, On is 1 and Persistent is 2.
 */
namespace NorleRio.PrintMonitor.Communication
{
	public enum PrinterOperatorModeEnum
	{
		Unknown = -1,
		Off,
		On,
		Persistent
	}
}
