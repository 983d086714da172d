/*
 * Callback signature for log output: message text, TCP and to-printer flags, and a color.
 */
using System.Drawing;

namespace NorleRio.PrintMonitor.Communication
{
	public delegate void LogMessageDelegate(string uiMessage, bool tcpMessage, bool toPrinter, Color foreColor);
}
