/*
 * Declares the handler signature for TCP connection events, which carries TcpConnectionEventArgs.
 */
namespace NorleRio.PrintMonitor.Communication
{
	public delegate void TcpConnectionEventHandler(object sender, TcpConnectionEventArgs e);
}
