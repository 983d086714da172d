/*
 * Carries one TCP exchange for event handlers: the bytes sent, the bytes received, any exception
 * and a message for display. Values are set once in the constructor and exposed read-only, and the
 * arrays are stored as given, not copied.
 */
using System;

namespace NorleRio.TcpUtility.Communication
{
    public class TcpConnectionEventArgs : EventArgs
    {
        private byte[] _input;
        public byte[] Input { get { return this._input; } }

        private byte[] _output;
        public byte[] Output { get { return this._output; } }

        private Exception _exception;
        public Exception Exception { get { return this._exception; } }

        private String _uiMessage;
        public String UIMessage { get { return this._uiMessage; } }

        public TcpConnectionEventArgs(byte[] input, byte[] output, Exception ex, String uiMessage)
        {
            this._input = input;
            this._output = output;
            this._uiMessage = uiMessage;
            this._exception = ex; 
        }
    }
}
