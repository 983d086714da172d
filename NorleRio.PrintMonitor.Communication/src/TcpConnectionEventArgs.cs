/*
 * Carries a TCP request and a message for display as event data; both are fixed by the constructor
 * and exposed read-only.
 */
using System;


namespace NorleRio.PrintMonitor.Communication
{
    public class TcpConnectionEventArgs : EventArgs
    {
        TcpRequest _request;
        string _uiMessage;


        public TcpRequest Request
        {
            get { return _request; }
        }


        public string UIMessage
        {
            get { return _uiMessage; }
        }


        /// <summary>
        /// Neither argument is checked, so nulls pass through to handlers unchanged.
        /// </summary>
        public TcpConnectionEventArgs( TcpRequest request, String uiMessage )
        {
            _request = request;
            _uiMessage = uiMessage;
        }
    }
}
