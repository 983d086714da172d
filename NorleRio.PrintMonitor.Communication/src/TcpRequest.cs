/*
 * Holds one request for a command, with its parameters, input and output byte buffers, result
 * strings, a tick count and a result type, all as public fields that callers can change.
 */
namespace NorleRio.PrintMonitor.Communication {
    public class TcpRequest {
        public TcpCommandEnum Command;
        public string[] Parameters;
        public byte[] Input;
        public byte[] Output;
        public string[] Results;
        public long TickCount;
        public TcpFtpCommandResultEnum ResultType;

        /// <summary>
        /// Every argument but the command is optional and defaults to null, with ResultType
        /// defaulting to Unknown; TickCount is not set here and stays zero.
        /// </summary>
        public TcpRequest(TcpCommandEnum command, string[] parameters = null,
                    byte[] input = null, byte[] output = null, string[] results = null, TcpFtpCommandResultEnum resultType = TcpFtpCommandResultEnum.Unknown) {
            Command = command;
            Parameters = parameters;
            Input = input;
            Output = output;
            Results = results;
            ResultType = resultType;
        }
    }
}
