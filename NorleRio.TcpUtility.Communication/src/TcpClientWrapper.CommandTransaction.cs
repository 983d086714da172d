/*
 * Sends a command over the open connection and waits for its reply. The reply is not read here:
 * the background reader collects it into _latestPrintAckData, and ReadTcpClientStreamBytes polls
 * that slot and takes the bytes out. The string overload only wraps the byte overload with UTF-8
 * conversion.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using NorleRio.TcpUtility.Communication.Properties;

namespace NorleRio.TcpUtility.Communication
{
    public partial class TcpClientWrapper
    {
        public bool SendTcpCommand(String cmdString, out String ackString, out int timeElapsed, int timeout)
        {
            ackString = null;

            byte[] cmdBytes = Encoding.UTF8.GetBytes(cmdString);
            byte[] ackBytes = null;

            bool bRet = this.SendTcpCommand(cmdBytes, out ackBytes, out timeElapsed, timeout);
            if (bRet)
            {
                ackString = Encoding.UTF8.GetString(ackBytes);
            }
            
            return bRet;
        }

        public bool SendTcpCommand(Byte[] cmdBytes, out Byte[] ackBytes, out int timeElapsed, int timeout)
        {
            if (!this.WasConnected())
            {
                throw new Exception("Tcp socket not connected yet.");
            }

            int startTick = Environment.TickCount;                // for checking timeout of ack message checking
            int endTick;

            // The slot is cleared under the same lock the reader holds while storing a reply, so a
            // reply stored before this point is not returned.
            lock (_tcpClient)           // clear print ack data buffer
            {
                this._latestPrintAckData = null;
                this._latestPrintAckDataTick = 0;
            }

            // make TCP request
            try
            {
                this._tcpClientStream.Write(cmdBytes, 0, cmdBytes.Length);
                this._lastActivityTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                // close the stream and client in case of unterrupted previous session
                try
                {
                    this.Disconnect();
                }
                catch
                {
                }

                throw ex;
            }

            // Read Send Ack ("ack\r\n")
            endTick = 0;
            ackBytes = this.ReadTcpClientStreamBytes(timeout, out endTick);

            // endTick is the tick taken when the reader began reading the reply, or the current
            // tick on timeout. The else branch handles TickCount wrapping: startTick
            // int.MaxValue-10 and endTick int.MinValue+5 give 10 + 5 = 15.
            timeElapsed = (endTick > startTick) ? (endTick - startTick) : (int.MaxValue - startTick + (endTick - int.MinValue));
            return (ackBytes != null);
        }

        protected Byte[] ReadTcpClientStreamBytes(int timeout, out int tickCount)
        {
            Byte[] ret = null;
            tickCount = 0;
            if (timeout < 0)
            {
                timeout = 120000;
            }

            // Polls every 25 ms, so a 5000 ms timeout allows at most 200 sleeps and a timeout of 0
            // does not wait. A reply that arrives later stays in the slot until it is cleared,
            // overwritten or read.
            for (int i = 0; i < timeout && this._latestPrintAckData == null; i += 25)
            {
                Thread.Sleep(25);
            }

            lock (_tcpClient)           // Read Send Command Ack("OK\r\n")
            {
                if (this._latestPrintAckData != null)
                {
                    ret = this._latestPrintAckData;
                    tickCount = this._latestPrintAckDataTick;
                    // Taking the bytes empties the slot, so each reply is returned once.
                    this._latestPrintAckData = null;
                    this._latestPrintAckDataTick = 0;
                }
                // A zero tick, as after a timeout, is replaced by the current tick.
                if (tickCount == 0)
                {
                    tickCount = Environment.TickCount;
                }
            }

            this._lastActivityTime = DateTime.Now;
            return ret;
        }

        protected String ReadTcpClientStreamString(int timeout)
        {
            int tickCount;
            Byte[] bytes = this.ReadTcpClientStreamBytes(timeout, out tickCount);
            if (bytes != null)
            {
                return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
            return null;
        }
    }
}
