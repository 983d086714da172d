/*
 * Records printer TCP and FTP traffic into a FileLog capped at 1MB per file, acting as a
 * communication log listener. The four listener calls map to two private formatters. The boolean
 * marks direction: true for an outgoing request, false for a completed one. Each formatter builds
 * one block of time-stamped lines and hands it to LogData, which handles file creation, rotation
 * and locking.
 */
using System.Text;
using NorleRio.Orion.Communication;

namespace NorleRio.PrintMonitor.Model
{
    public class PrinterCommunicationLog : FileLog, ICommunicationLogListener
    {
        public PrinterCommunicationLog(string fileNameMacro)
            : base(fileNameMacro, 1048576) // printer communication log max file size, 1MB
        {
        }

        public PrinterCommunicationLog(string fileNameMacro, int logFileCountLimit)
            : base(fileNameMacro, 1048576, logFileCountLimit) // printer communication log max file size, 1MB
        {
        }

        /// <summary>
        /// For an outgoing request the UI message comes before the raw line and the request's Input
        /// bytes are shown. For a completion the Output bytes are shown and the UI message follows.
        /// A completed exchange ends with a blank line that separates it from the next.
        /// </summary>
        private void AddTcpRequestLogToFileStream(TcpRequest request, string uiMessage, bool toPrinter)
        {
            string dateTimeString = System.DateTime.Now.ToString("[MM/dd HH:mm:ss TCP] ");

            StringBuilder sb = new StringBuilder();

            //The UI message
            if (toPrinter)
            {
                // A null or empty UI message adds no line, so only the raw payload line appears.
                if (uiMessage != null && uiMessage.Length > 0)
                {
                    sb.Append(dateTimeString);
                    sb.Append("    ");
                    sb.Append(uiMessage);
                    sb.Append("\r\n");
                }
            }

            //The raw message
            byte[] buffer;
            if (toPrinter)
            {
                buffer = request.Input;
            }
            else
            {
                buffer = request.Output;
            }

            // A null buffer adds no raw line; the block can then be empty except for the trailing
            // blank line on completion.
            if (buffer != null)
            {
                sb.Append(dateTimeString);
                sb.Append(toPrinter ? ">>  " : "<<  ");
                StringBuilder content = new StringBuilder();
                // Bytes are decoded as UTF-8, and CR/LF are replaced by visible tokens so each
                // payload stays on one log line; e.g. "PING\r\n" logs as ">>  PING<CR><LF>".
                content.Append(Encoding.UTF8.GetString(buffer));
                content.Replace("\n", "<LF>");
                content.Replace("\r", "<CR>");
                sb.Append(content.ToString());
                sb.Append("\r\n");
            }

            if (!toPrinter)
            {
                if (uiMessage != null && uiMessage.Length > 0)
                {
                    sb.Append(dateTimeString);
                    sb.Append("    ");
                    sb.Append(uiMessage);
                    sb.Append("\r\n");
                }
            }

            if (!toPrinter) // isPrinter == false
                sb.Append("\r\n");

            LogData(sb.ToString());
        }

        /// <summary>
        /// Only the UI message is written; the request and response objects are not part of the
        /// text. On completion a blank line is still added, even when there is no message.
        /// </summary>
        private void AddFtpRequestLogToFileStream(object requestObject, object responseObject, string uiMessage, bool toPrinter)
        {
            // The bracket closes after "FTP", giving the same prefix layout as the TCP lines.
            string dateTimeString = System.DateTime.Now.ToString("[MM/dd HH:mm:ss") + " FTP] ";

            StringBuilder sb = new StringBuilder();
            //The UI message
            if (uiMessage != null && uiMessage.Length > 0)
            {
                sb.Append(dateTimeString + "    ");
                sb.Append(uiMessage);
                sb.Append("\r\n");
            }

            if (!toPrinter) // isPrinter == false
                sb.Append("\r\n");

            LogData(sb.ToString());
        }

        public void LogTcpRequesting(TcpRequest tcpRequest, string uiMessage)
        {
            AddTcpRequestLogToFileStream(tcpRequest, uiMessage, true);
        }

        public void LogTcpRequestCompleted(TcpRequest tcpRequest, string uiMessage)
        {
            AddTcpRequestLogToFileStream(tcpRequest, uiMessage, false);
        }

        public void LogFtpRequesting(object request, object response, string uiMessage)
        {
            AddFtpRequestLogToFileStream(request, response, uiMessage, true);
        }

        /// <summary>
        /// The result value is not included in the logged text.
        /// </summary>
        public void LogFtpRequestCompleted(TcpFtpCommandResultEnum result, object request, object response, string uiMessage)
        {
            AddFtpRequestLogToFileStream(request, response, uiMessage, false);
        }
    }
}
