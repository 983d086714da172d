/*
 * Describes one TCP command as a plain mutable record: its enum value, its string form, how many
 * parameters and results it carries, and a base name for UI message resources.
 */
namespace NorleRio.PrintMonitor.Communication {
    public class TcpCommandSpec {
        TcpCommandEnum command;
        string commandString;
        int parameterCount;
        int resultCount;
        string uiMessageResourceNameBase;

        /// <summary>
        /// The constructor stores each argument through its property without checking it, so null
        /// strings or negative counts are kept as given.
        /// </summary>
        public TcpCommandSpec(TcpCommandEnum command, string commandString, int parameterCount, int resultCount, string uiMessageResourceNameBase) {
            Command = command;
            CommandString = commandString;
            ParameterCount = parameterCount;
            ResultCount = resultCount;
            UIMessageResourceNameBase = uiMessageResourceNameBase;
        }

        public TcpCommandEnum Command { set => command = value; get => command; }
        public string CommandString { set => commandString = value; get => commandString; }
        public int ParameterCount { set => parameterCount = value; get => parameterCount; }
        public int ResultCount { set => resultCount = value; get => resultCount; }
        public string UIMessageResourceNameBase { set => uiMessageResourceNameBase = value; get => uiMessageResourceNameBase; }
    }
}
