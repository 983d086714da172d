using System;
using System.Collections.Generic;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        /// <summary>
        /// One ZPL command as written in the label, e.g. "^FO50,60": a prefix character, a two
        /// character command code and the parameters split at the context's delimiter. The field
        /// data commands keep everything after the code as one parameter, commas included.
        /// </summary>
        public class ZPLCommand
        {
            /// <summary>
            /// Commands whose data block is read from the label text by the loader (^GF, ~DG, ~DY).
            /// </summary>
            public static List<string> DataBlockCommands = new List<string> { "GF", "DG", "DY" };

            static readonly string[] FieldDataCommands = { "FD", "FV", "FX" };

            private string _commandString;
            private string _command;
            private List<string> _parameters = new List<string>();

            public ZPLCommand(string commandString, ZPLContext context, IList<ConvertErrorModel> errors)
            {
                _commandString = commandString;
                if (commandString == null || commandString.Length < 3)
                {
                    // a prefix without a full command code: no parameters, logged as invalid
                    _command = commandString == null || commandString.Length < 2 ? string.Empty : commandString.Substring(1).ToUpperInvariant();
                    if (errors != null)
                        errors.Add(new ConvertErrorModel(ConvertErrorModel.ConvertErrorTypeEnum.Error, "Invalid command - " + commandString));
                    return;
                }

                _command = commandString.Substring(1, 2).ToUpperInvariant();
                string parameterString = commandString.Substring(3);
                if (parameterString.Length == 0)
                    return;

                if (Array.IndexOf(FieldDataCommands, _command) >= 0)
                    _parameters.Add(parameterString);
                else
                    _parameters.AddRange(parameterString.Split(context.CommandDelimiter));
            }

            public string CommandString { get { return _commandString; } }
            public string Command { get { return _command; } }
            public IList<string> Parameters { get { return _parameters; } }
            public int ParameterCount { get { return _parameters.Count; } }

            /// <summary>
            /// Two commands are equal when they are written the same way.
            /// </summary>
            public override bool Equals(object obj)
            {
                ZPLCommand other = obj as ZPLCommand;
                return other != null && other._commandString == _commandString;
            }

            public override int GetHashCode()
            {
                return _commandString == null ? 0 : _commandString.GetHashCode();
            }

            /// <summary>
            /// Index of the barcode command (^B.., not ^BY) in the same field as the ^FD at
            /// fdIndex, searching back to the previous ^FS; -1 when the field has none.
            /// </summary>
            public static int GetBarcodeCommandForFD(List<ZPLCommand> commands, int fdIndex)
            {
                for (int i = fdIndex - 1; i >= 0 && commands[i].Command != "FS"; i--)
                {
                    if (commands[i].Command.Length == 2 && commands[i].Command[0] == 'B' && commands[i].Command != "BY")
                        return i;
                }
                return -1;
            }
        }
    }
}
