/*
 * Names the FTP operations: Connect through ChangeCurrentDirectory count up from zero, and
 * Disconnect sits apart at 10000.
 */
namespace NorleRio.Orion.Communication
{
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
