/*
 * Contract for an FTP connection whose Initialize takes a printer type, host, credentials and a
 * property list. It offers connect and disconnect, uploads and downloads to files or into memory,
 * delete, list, directory creation and a file size query. Its two events use
 * FtpConnectionEventHandler.
 */
using System.Net.Sockets;

using NorleRio.PrintMonitor.Utility;

namespace NorleRio.PrintMonitor.Communication
{
	public interface IFtpConnection
	{
		/// FTP Connection status events
		event FtpConnectionEventHandler				FtpRequestingEvent;
		event FtpConnectionEventHandler				FtpRequestCompletedEvent;

		/// Initialize
		void Initialize(string printerType, string host, string user, string password, PropertyList properties);
		void InitializeFtpClient(string host);

		/// Connect/Disconnect
		bool Connect();
		void Disconnect();
		bool IsConnected();

		/// Upload
		bool UploadFile(string localFileName, string remoteFileName);
		/// <summary>
		/// Each upload method and each download-to-file method comes in a pair, and the longer form
		/// adds a job id and an IProgressMonitor for reporting.
		/// </summary>
		bool UploadFile(string localFileName, string remoteFileName, string jobId, IProgressMonitor monitor);

		/// Upload with size check
		bool CheckAndUploadFile(string localFileName, string remoteFileName, long sizeLimit);
		bool CheckAndUploadFile(string localFileName, string remoteFileName, long sizeLimit, string jobId, IProgressMonitor monitor);

		/// Download
		bool DownloadFile(string localFileName, string remoteFileName);
		bool DownloadFile(string localFileName, string remoteFileName, string jobId, IProgressMonitor monitor);

		/// Download with retry
		bool DownloadFileWithRetry(string localFileName, string remoteFileName, int totalTries, int retryIntervalMs);
		/// <summary>
		/// totalTries and retryIntervalMs are plain ints, so the signature itself does not rule out
		/// zero or negative values.
		/// </summary>
		bool DownloadFileWithRetry(string localFileName, string remoteFileName, int totalTries, int retryIntervalMs, string jobId, IProgressMonitor monitor);

		/// Refresh / Download with check
		bool CheckAndDownloadFile(string localFileName, string remoteFileName, bool removeLocalFirst);
		bool CheckAndDownloadFile(string localFileName, string remoteFileName, bool removeLocalFirst, string jobId, IProgressMonitor monitor);

		/// Download into memory
		byte[] DownloadFileContent(string remoteFileName);

		/// Delete
		bool DeleteFile(string remoteFileName);

		// Others.
		string[] ListFiles(string remotePath);
		bool CreateDirectory(string remotePath);
		/// <summary>
		/// Returns a long, the same type as the sizeLimit taken by CheckAndUploadFile.
		/// </summary>
		long TryGetFileSize(string remotePath);
	}
}
