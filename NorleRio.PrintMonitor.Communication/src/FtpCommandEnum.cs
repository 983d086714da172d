/*
 * Declares the FTP connection event handler signature and the FTP command identifiers, which count
 * up from 0 except Disconnect, which is pinned at 10000.
 */
namespace NorleRio.PrintMonitor.Communication
{
	public delegate void FtpConnectionEventHandler(object sender, FtpConnectionEventArgs e);

    public enum FtpCommandEnum
	{
		Connect,
		UploadFile,
		DownloadFile,
		DeleteFile,
		ListFiles,
		GetCurrentDirectory,
		ChangeCurrentDirectory,
		Disconnect = 10000
	}
}
