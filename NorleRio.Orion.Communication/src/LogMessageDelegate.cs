/*
 * Callback that logs a UI message with two direction flags and a System.Drawing color for its
 * text.
 */
using System.Drawing;

namespace NorleRio.Orion.Communication
{
    public delegate void LogMessageDelegate(string uiMessage, bool tcpMessage, bool toPrinter, Color foreColor);
}
