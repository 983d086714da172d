/*
 * Carries the outcome of one FTP connection exchange to event handlers: the request and response
 * objects, a message for display and a result code. All four are set once by the constructor and
 * exposed read-only.
 */
using System;

namespace NorleRio.Orion.Communication
{
    public class FtpConnectionEventArgs : EventArgs
    {
        private object _request;
        private object _response;
        private TcpFtpCommandResultEnum _result;
        private string _uiMessage;

        public object Request { get { return _request; } }
        public object Response { get { return _response; } }
        public string UIMessage { get { return _uiMessage; } }
        public TcpFtpCommandResultEnum Result { get { return _result; } }

        public FtpConnectionEventArgs(object request, object response, string uiMessage, TcpFtpCommandResultEnum result)
        {
            _request = request;
            _response = response;
            _uiMessage = uiMessage;
            _result = result;
        }
    }
}
