using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIAutoDataServer
{
    /// <summary>
    /// Acknowledgements that a printer sends back on its own after a job (the ack chain). The
    /// values are those of the connection's command that carries the acknowledgement, so the
    /// request command of a TcpConnectionEventArgs compares equal as an int.
    /// </summary>
    public enum AckChainCommandsEnum
    {
        PrintCompleteAck = TcpCommandEnum.PrintCompleteAck
    }
}
