/*
 * Contract for a printer's FTP connection. Initialize takes the printer type, host, credentials
 * and a PropertyList, while InitializeFtpClient takes only the host. Connect and Disconnect
 * bracket the file and directory operations. Two events are raised around requests and share one
 * handler signature. Most transfer methods come in pairs, where the longer form adds a job id and
 * an IProgressMonitor.
 */
using NorleRio.Orion.Utility;


namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Signature shared by FtpRequestingEvent and FtpRequestCompletedEvent.
    /// </summary>
    public delegate void FtpConnectionEventHandler(object sender, FtpConnectionEventArgs e);

    public interface IFtpConnection
    {
        event FtpConnectionEventHandler FtpRequestingEvent;
        event FtpConnectionEventHandler FtpRequestCompletedEvent;

        void Initialize(string printerType, string host, string user, string password, PropertyList properties);

        void InitializeFtpClient(string host);

        bool Connect();

        void Disconnect();

        bool IsConnected();

        bool UploadFile(string localFileName, string remoteFileName);

        /// <summary>
        /// IProgressMonitor's SetJobProgress and SetJobCompleted take an optional jobId, so the
        /// jobId given here has a matching slot when this transfer reports to the monitor.
        /// </summary>
        bool UploadFile(string localFileName, string remoteFileName, string jobId, IProgressMonitor monitor);

        bool CheckAndUploadFile(string localFileName, string remoteFileName, long sizeLimit);

        bool CheckAndUploadFile(string localFileName, string remoteFileName, long sizeLimit, string jobId, IProgressMonitor monitor);

        bool DownloadFile(string localFileName, string remoteFileName);

        bool DownloadFile(string localFileName, string remoteFileName, string jobId, IProgressMonitor monitor);

        bool DownloadFileWithRetry(string localFileName, string remoteFileName, int totalTries, int retryIntervalMs);

        bool DownloadFileWithRetry(string localFileName, string remoteFileName, int totalTries, int retryIntervalMs, string jobId, IProgressMonitor monitor);

        bool CheckAndDownloadFile(string localFileName, string remoteFileName, bool removeLocalFirst);

        bool CheckAndDownloadFile(string localFileName, string remoteFileName, bool removeLocalFirst, string jobId, IProgressMonitor monitor);

        byte[] DownloadFileContent(string remoteFileName);

        bool DeleteFile(string remoteFileName);

        string[] ListFiles(string remotePath);

        bool CreateDirectory(string remotePath);

        long TryGetFileSize(string remotePath);
    }
}
