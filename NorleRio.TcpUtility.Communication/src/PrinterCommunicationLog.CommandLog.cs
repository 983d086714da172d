/*
 * Formats TCP traffic for the file log. GenerateCommandInputOutputDataString turns a byte buffer
 * into an indented text line with CR and LF shown as markers, plus an optional hex line. The
 * request and completion methods put a timestamp and a direction arrow in front, then hand the
 * block to LogData, which opens or rotates the file as needed.
 */
using System;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.TcpUtility.Communication
{
    public partial class PrinterCommunicationLog
    {
        #region static methods
        public static string GenerateCommandInputOutputDataString(byte[] data, bool toPrinter, bool logHex)
        {
            StringBuilder sb = new StringBuilder();

            // Null or empty data yields an empty string, so the caller's line carries only the
            // timestamp and arrow; for outbound data the text line ends with "...".
            if (data != null && data.Length > 0)
            {
                StringBuilder logString = new StringBuilder();
                
                try
                {
                    logString.Append(System.Text.Encoding.UTF8.GetString(data));     // notice that here the received bytes are got from command ack which is supposed in UTF8 format
                }
                catch         // may raise exception in Windows 8
                {
                    logString.Append(System.Text.Encoding.ASCII.GetString(data));
                }

                if (logString.Length > 0)
                {
                    logString.Replace("\n", "<LF>");
                    logString.Replace("\r", "<CR>");
                    sb.Append(LINESTART + logString.ToString());
                    if (toPrinter)
                    {
                        sb.Append("...");
                    }
                    sb.Append("\r\n");
                }

                if (logHex)
                {
                    logString.Clear();
                    logString.Append("Hex:{ ");
                    foreach (byte b in data)
                    {
                        // Each byte becomes two uppercase hex digits and a space, so bytes 0x4F
                        // 0x4B give "Hex:{ 4F 4B }".
                        logString.Append(((int)b).ToString("X2") + " ");
                    }
                    logString.Append("}");
                    sb.Append(LINESTART + logString.ToString() + "\r\n");
                }
            }

            return sb.ToString();
        }
        #endregion

        private void AddTcpRequestLogToFileStream(byte[] input, byte[] output, String uiMessage, bool toPrinter, bool newLine)
        {
            string timeStamp = DateTime.Now.ToString("[MM/dd HH:mm:ss] ");
            StringBuilder sb = new StringBuilder();

            sb.Append(timeStamp);
            sb.Append(toPrinter ? ">>  " : "<<  ");
            // A request logs the bytes sent and a completion logs the bytes received; the file log
            // always includes the hex line.
            byte[] data = toPrinter ? input : output;
            String dataString = PrinterCommunicationLog.GenerateCommandInputOutputDataString(data, toPrinter, true);
            sb.Append(dataString);

            if (!string.IsNullOrEmpty(uiMessage))
            {
                // The UI message goes on its own line, indented by LINESTART; when the data string
                // was empty it continues the timestamp line instead.
                sb.Append(LINESTART + uiMessage + "\r\n");
            }

            if (newLine)
            {
                sb.Append("\r\n");
            }

            this.LogData(sb.ToString());
        }

        public void LogTcpRequesting(byte[] input, String uiMessage, bool newLine)
        {
            this.AddTcpRequestLogToFileStream(input, null, uiMessage, true, newLine);
        }

        public void LogTcpRequestCompleted(byte[] input, byte[] output, Exception ex, String uiMessage, bool newLine)
        {
            this.AddTcpRequestLogToFileStream(input, output, uiMessage, false, newLine);
        }
    }
}
