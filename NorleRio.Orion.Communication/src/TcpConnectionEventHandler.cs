/*
 * Event handler signature taking a sender and TcpConnectionEventArgs, the TCP counterpart of
 * FtpConnectionEventHandler.
 */
namespace NorleRio.Orion.Communication
{
    public delegate void TcpConnectionEventHandler(object sender, TcpConnectionEventArgs e);
}
