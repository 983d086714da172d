/*
 * Parses a UDP reply into a server ID and keeps the sender's address. Trailing zero bytes are cut
 * and the rest is decoded as UTF-8. The text after the first colon becomes the server ID. SetData
 * returns false and clears the fields through Reset when the reply has no colon or anything
 * throws, but RawData still holds the rejected text.
 */
using System;
using System.Text;
using System.Net;

using NorleRio.TcpUtility.Communication.Properties;
namespace NorleRio.TcpUtility.Communication
{
    public class DBServerUdpData
    {
        public String IPAddress { get; protected set; }

        public String ServerID { get; protected set; }

        public String RawData { get; protected set; }

        public void Reset()
        {
            this.IPAddress = String.Empty;

            this.ServerID = String.Empty;
        }

        public bool SetData(string ipAddress, byte[] dataBytes)
        {
            try
            {
                int dataLength = dataBytes.Length;
                while (dataLength > 0 && dataBytes[dataLength - 1] == 0)
                {
                    dataLength--;
                }

                string dataText = System.Text.Encoding.UTF8.GetString(dataBytes, 0, dataLength);
                this.RawData = dataText.Replace("\n", "<LF>").Replace("\r", "<CR>");

                string[] serverId = dataText.Split(':');
                if (serverId.Length < 2)
                {
                    throw new Exception("Invalid response data - skipped");
                }

                // With "ID: 42\r\n" the pieces are "ID" and " 42\r\n", so ServerID is "42"; any
                // pieces after the second are ignored.
                this.ServerID = serverId[1].Trim();
                this.IPAddress = ipAddress;

                return true;
            }
            catch
            {
                this.Reset();
            }

            return false;
        }
    }
}
