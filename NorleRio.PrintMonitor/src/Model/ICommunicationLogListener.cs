/*
 * Defines the callbacks a logging sink receives around communication: a before and after
 * notification for each TCP request and each FTP command, each carrying a UI message, plus Close.
 */
using System;
using NorleRio.Orion.Communication;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Receives notifications about TCP and FTP communication for logging.
    /// </summary>
    public interface ICommunicationLogListener
    {
        void LogTcpRequesting(TcpRequest tcpRequest, String uiMessage);
        void LogTcpRequestCompleted(TcpRequest request, String uiMessage);
        void LogFtpRequesting(object request, object response, String uiMessage);
        /// <summary>
        /// The FTP outcome arrives as a TcpFtpCommandResultEnum, while the request and response
        /// stay untyped objects.
        /// </summary>
        void LogFtpRequestCompleted(TcpFtpCommandResultEnum result, object request, object response, String uiMessage);
        void Close();
    }
}
