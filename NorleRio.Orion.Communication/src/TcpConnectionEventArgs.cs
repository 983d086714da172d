/*
 * Carries a TcpRequest and a message string as EventArgs. Both are set once by the constructor and
 * exposed read-only, so event handlers can see which request a connection event concerns.
 */
using System;

namespace NorleRio.Orion.Communication
{
    public class TcpConnectionEventArgs : EventArgs
    {
        TcpRequest _request;
        string _uiMessage;
        public TcpRequest Request
        {
            get
            {
                return _request;
            }
        }
        public string UIMessage
        {
            get
            {
                return _uiMessage;
            }
        }

        public TcpConnectionEventArgs(TcpRequest request, string uiMessage)
        {
            _request = request;
            _uiMessage = uiMessage;
        }
    }
}
