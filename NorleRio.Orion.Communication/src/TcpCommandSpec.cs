namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Refines the specification of a TCP command (e.g. number of parameters required, output in the command result, and UI message format)
    /// </summary>
    public class TcpCommandSpec
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TcpCommandSpec"/> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="commandString">The command string.</param>
        /// <param name="parameterCount">The parameter count.</param>
        /// <param name="resultCount">The result count.</param>
        /// <param name="uiMessageResourceNameBase">The user interface message resource name base.</param>
        public TcpCommandSpec(TcpCommandEnum command, string commandString, int parameterCount, int resultCount, string uiMessageResourceNameBase)
        {
            Command = command;
            CommandString = commandString;
            // These counts are only stored here; this class does not check them against actual
            // parameters or results.
            ParameterCount = parameterCount;
            ResultCount = resultCount;
            // Used as the base part of a resource name, not as the display text itself.
            UIMessageResourceNameBase = uiMessageResourceNameBase;
        }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public TcpCommandEnum Command { get; set; }

        /// <summary>
        /// Gets or sets the command string.
        /// </summary>
        /// <value>
        /// The command string.
        /// </value>
        public string CommandString { get; set; }

        /// <summary>
        /// Gets or sets the number of parameters for the command.
        /// </summary>
        /// <value>
        /// The number of parameters for the command.
        /// </value>
        public int ParameterCount { get; set; }

        /// <summary>
        /// Gets or sets the number of results expected for the command.
        /// </summary>
        /// <value>
        /// The number of results expected for the command.
        /// </value>
        public int ResultCount { get; set; }

        /// <summary>
        /// Gets or sets the name base of the user interface message resource.
        /// </summary>
        /// <value>
        /// The user interface message resource name.
        /// </value>
        public string UIMessageResourceNameBase { get; set; }
    }
}
