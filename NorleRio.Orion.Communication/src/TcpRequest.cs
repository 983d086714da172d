/*
 * Holds one command exchange as a mutable record: the command and its string parameters, raw input
 * and output bytes, parsed result strings, a tick count and the result status, which defaults to
 * Unknown unless the constructor is given one.
 */
namespace NorleRio.Orion.Communication
{
    public class TcpRequest
    {
        public TcpCommandEnum Command;
        public string[] Parameters;
        public byte[] Input;
        public byte[] Output;
        public string[] Results;
        public long TickCount;
        public TcpFtpCommandResultEnum ResultType;
        public TcpRequest(TcpCommandEnum command, string[] parameters = null, byte[] input = null, byte[] output = null, string[] results = null, TcpFtpCommandResultEnum resultType = TcpFtpCommandResultEnum.Unknown)
        {
            this.Command = command;
            this.Parameters = parameters;
            this.Input = input;
            this.Output = output;
            this.Results = results;
            this.ResultType = resultType;
        }
    }
}
