/*
 * Holds the connection state that TcpClientWrapper's parts share. Port 4000 and a 5000 ms command
 * timeout are the defaults until Initialize.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRio.TcpUtility.Communication.Properties;
using NorleRio.Orion.Utility;

namespace NorleRio.TcpUtility.Communication
{
    public partial class TcpClientWrapper
    {
        private TcpClient _tcpClient;
        private NetworkStream _tcpClientStream;

        private String _serverAddress;
        private int _port;
        private int _cmdTimeout;

        private BackgroundWorker _checkPrintAckDataWorker;
        /// <summary>
        /// Single-slot reply buffer: the background reader writes it and ReadTcpClientStreamBytes
        /// takes and clears it, both under a lock on the TcpClient object.
        /// </summary>
        private Byte[] _latestPrintAckData;
        private int _latestPrintAckDataTick;

        private DateTime _lastActivityTime = DateTime.MinValue;

        public TcpClientWrapper()
        {
            this._serverAddress = String.Empty;
            this._port = 4000;
            this._cmdTimeout = 5000;
        }

        public DateTime LastActivityTime
        {
            get { return this._lastActivityTime; }
            protected set { this._lastActivityTime = value; }
        }
    }
}
