/*
 * Three date format choices, implicitly numbered ANSI 0, MDY 1 and DMY 2.
 */
namespace NorleRio.PrintMonitor.Communication
{
	public enum DateFormatEnum
	{
		ANSI,
		MDY,
		DMY
	}
}
