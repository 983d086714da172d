/*
 * Writes printer TCP traffic to log files through FileLog and starts a new file once one reaches
 * 1,048,576 bytes.
 */
using System;
using NorleRio.Orion.Utility;

namespace NorleRio.TcpUtility.Communication
{
    public partial class PrinterCommunicationLog : FileLog, ICommunicationLogListener
    {
        public const String LINESTART = "     ";

        public PrinterCommunicationLog(string fileNameMacro, int logFileCountLimit)
            : base(fileNameMacro, 1 * 1024 * 1024, logFileCountLimit)
        {
        }
    }
}
