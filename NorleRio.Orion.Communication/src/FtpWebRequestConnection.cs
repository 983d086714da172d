/*
 * Implements FTP file transfer on top of FtpWebRequest. Each upload, download, size query, delete,
 * listing or directory creation builds an ftp URI from the stored host and port and creates a
 * fresh request with the shared credentials, timeouts and per-instance connection group.
 * Initialize must run before any operation, because it sets the host, credentials, port and group
 * name that every request reads; Connect, IsConnected and Disconnect do no work. Public operations
 * raise a requesting event first and a completed event with result and message last, then rethrow
 * any captured exception. A static warm-up separately opens a raw TCP socket to port 21 and
 * expects a 220 greeting.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Holds connection settings only; no socket is kept between calls. Keep-alive requests that
    /// share this instance's group name can reuse pooled control connections, while uploads turn
    /// keep-alive off.
    /// </summary>
    public class FtpWebRequestConnection : IFtpConnection
    {
        /// <summary>
        /// Filled from the caller's list in Initialize; only the PORT entry is read from it here.
        /// </summary>
        private PropertyList _properties;
        private string _printerType;
        private string _host;
        private int _port;
        private string _user;
        private string _password;

        /// <summary>
        /// Set to a new GUID in each Initialize call and assigned to every request's
        /// ConnectionGroupName.
        /// </summary>
        private string _groupName;                  // ADAPTIVE: For now, we only use one connection per connection group. Connection groups use the same timeout and connection limits.

        /// <summary>
        /// Static, so it is shared by every instance; it is read when each request is created, so a
        /// change affects every request built afterwards.
        /// </summary>
        public static bool UsePassive = true;
        #region Public Methods

        /// <summary>
        /// Returns true only when a TCP connect to port 21 succeeds and the first complete reply
        /// carries code 220. Any exception, including a host name or malformed text that
        /// IPAddress.Parse rejects, is swallowed and yields false, and the socket is always
        /// released.
        /// </summary>
        public static bool LocalLinkFtpConnectWarmup(string ip)
        {
            bool bRet = false;
            Socket ftpSocket = null;
            try
            {
                ftpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // The socket is created for InterNetwork, so the input is expected to be an IPv4
                // literal.
                byte[] ipParts = System.Net.IPAddress.Parse(ip).GetAddressBytes();
                IPAddress bindAddress = new IPAddress(ipParts);

                // Gives up to three connect attempts with 250 ms after each failure; a success
                // sets retries to 0 to leave the loop. If all three fail, the loop ends
                // unconnected and the Receive in ParseHostResponse throws, which the outer catch
                // turns into false.
                int retries = 3;
                while (retries-- > 0)
                {
                    try
                    {
                        ftpSocket.Connect(bindAddress, 21);
                        retries = 0;
                    }
                    catch
                    {
                        System.Threading.Thread.Sleep(250);
                    }
                }

                // Blocks until the server sends its greeting or the receive fails.
                string response = ParseHostResponse(ftpSocket);
                int replyCode = -1;
                // Text whose first three characters do not parse as an integer keeps code -1,
                // which fails the 220 check below.
                if (!int.TryParse(GeneralUtility.Left(response, 3), out replyCode))
                    replyCode = -1;

                // The throw only carries control to the swallowing catch, so bRet stays false; the
                // exception message is never seen.
                if (replyCode != 220)
                    throw new Exception(response.Substring(4));

                bRet = true;
            }
            catch
            {
            }
            // Reached on both success and failure because the catch above swallows everything.
            if (ftpSocket != null)
            {
                if (ftpSocket.Connected)
                    ftpSocket.Close();
                ftpSocket.Dispose();
            }

            return bRet;
        }

        /// <summary>
        /// Reads 128-byte chunks until one comes back shorter than the buffer, then decodes the
        /// text as UTF-8 and keeps one line of it. When that line's fourth character is not a
        /// space, as in a continuation line such as "220-", the text is dropped and the method
        /// reads again recursively. Example: "220-Hi\r\n220 Ready\r\n" splits into ["220-Hi\r",
        /// "220 Ready\r", ""]; with three parts, parts[1] is "220 Ready\r", whose fourth character
        /// is a space, so it is returned with its trailing carriage return.
        /// </summary>
        private static string ParseHostResponse(Socket ftpSocket)
        {
            byte[] buffer = new byte[128];
            int cnt = 0;
            string strResponse = string.Empty;

            while (true)
            {
                cnt = ftpSocket.Receive(buffer, buffer.Length, SocketFlags.None);
                strResponse += System.Text.Encoding.UTF8.GetString(buffer, 0, cnt);

                // A short read, including 0 bytes when the peer closes, ends the reply.
                if (cnt < buffer.Length)
                    break;
            }

            string[] parts = strResponse.Split(new char[] { '\n' });
            // A reply ending in '\n' leaves an empty last element, so the second-to-last element
            // is the last full line; "220 Ready\r\n" gives two parts, and parts[0] is used.
            if (parts.Length > 2)
                strResponse = parts[parts.Length - 2];
            else
                strResponse = parts[0];

            // A kept line shorter than four characters makes Substring throw; in the warm-up that
            // becomes a false result.
            if (!strResponse.Substring(3, 1).Equals(" "))
                return ParseHostResponse(ftpSocket);

            return strResponse;
        }
        #endregion


        #region Instance Methods

        #region Instance Constructors/Destructors

        /// <summary>
        /// Leaves every field unset; Initialize must be called before any transfer, or BuildUri
        /// throws for the missing host.
        /// </summary>
        public FtpWebRequestConnection()
        {
        }
        #endregion

        #region Instance Event Methods

        /// <summary>
        /// Raised through NotifyFtpRequesting before each public operation does its work; handler
        /// exceptions are swallowed.
        /// </summary>
        public event FtpConnectionEventHandler FtpRequestingEvent;
        /// <summary>
        /// Raised through NotifyFtpRequestCompleted with the outcome and a resource message, before
        /// any captured exception is rethrown.
        /// </summary>
        public event FtpConnectionEventHandler FtpRequestCompletedEvent;
        #endregion

        #region IFtpConnection Members
        /// <summary>
        /// Stores the host, credentials and port, taking the port from the PORT property with 21 as
        /// its default. It also changes process-wide ServicePointManager defaults, which affect
        /// every WebRequest service point created afterwards in the process, not only this
        /// instance. Calling it again generates a new group name, so requests made afterwards no
        /// longer share pooled connections with those made before.
        /// </summary>
        public void Initialize(string printerType, string host, string user, string password, PropertyList properties)
        {
            _printerType = printerType;
            _host = host;
            _user = user;
            _password = password;
            _properties = new PropertyList();
            _properties.Copy(properties);
            _port = _properties.GetIntProperty("PORT", 21);

            // Four concurrent connections per service point and 30 seconds of idle time before a
            // pooled connection is dropped.
            ServicePointManager.DefaultConnectionLimit = 4;
            ServicePointManager.MaxServicePointIdleTime = 30000;
            _groupName = GeneralUtility.GenerateGUID();
        }

        /// <summary>
        /// Replaces only the host; the port, credentials and connection group stay as Initialize
        /// set them. The command timeout lookup in CreateFtpWebRequest also keys on this host.
        /// </summary>
        public void InitializeFtpClient(string host)
        {
            _host = host;
        }

        /// <summary>
        /// Always reports success, because each operation opens its own request when it needs one.
        /// </summary>
        public bool Connect()
        {
            return true;
        }

        /// <summary>
        /// Returns true whether or not the server is reachable.
        /// </summary>
        public bool IsConnected()
        {
            return true;
        }

        /// <summary>
        /// Does nothing; pooled connections close once the idle time set in Initialize has passed.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Returns an open request stream, or null with the most relevant exception in
        /// ftpException; the ftpRequest out value is the request that the stream belongs to. It
        /// makes at most two attempts (tryCount 2, then 1). A WebException other than
        /// ConnectFailure aborts the request, builds a new one and tries again, while
        /// ConnectFailure ends the loop at once. Any other exception sleeps 500 ms and retries on
        /// the same request object.
        /// </summary>
        private Stream GetUploadFtpStream(string remoteFile, long contentLength, out FtpWebRequest ftpRequest, out Exception ftpException)
        {
            ftpRequest = null;
            ftpException = null;

            Uri remoteUri = BuildUri(remoteFile);
            ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.UploadFile);
            // Sends the local file length as the upload size.
            ftpRequest.ContentLength = contentLength;       // 1/15/2018

            // Overrides the keep-alive that CreateFtpWebRequest sets, so the control connection is
            // not returned to the pool after the upload.
            ftpRequest.KeepAlive = false;                   // 12/30/2017

            Stream ftpStreamCommand = null;
            int tryCount = 2;
            while (tryCount-- > 0 && ftpStreamCommand == null)
            {
                try
                {
                    ftpStreamCommand = ftpRequest.GetRequestStream();  // typically hangs if wrong IP address
                }
                catch (WebException webException)
                {
                    // Always replaced by the latest WebException, so a caller sees the last
                    // network error.
                    ftpException = webException;

                    // 1/16/2018
                    if (webException.Status != WebExceptionStatus.ConnectFailure)
                    {
                        // This can happen when a connection had received a kill signal and timed out. So do a retry after aborting. This may mitigate the Already Connected error we receive from FTP server
                        ftpRequest.Abort();
                        // The replacement request needs the same ContentLength and KeepAlive
                        // settings again, because CreateFtpWebRequest resets KeepAlive to true.
                        ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.UploadFile);
                        ftpRequest.KeepAlive = false;
                        ftpRequest.ContentLength = contentLength;
                    }
                    else
                    {
                        // Setting the counter to 0 makes the while condition fail, so no second
                        // attempt is made.
                        tryCount = 0;
                    }
                }
                catch (Exception ex)
                {
                    // Keeps a WebException already recorded rather than replacing it with a later
                    // general exception.
                    if (ftpException == null)
                    {
                        ftpException = ex;
                    }
                    System.Threading.Thread.Sleep(500);         // 1/15/2018
                }
            }

            // The stream is null only when every attempt threw, so in that case ftpException is
            // always set.
            return ftpStreamCommand;
        }


        /// <summary>
        /// Streams the local file in 4 KB chunks to the remote name without progress reporting.
        /// Argument and missing-file errors throw before any event is raised. Once the requesting
        /// event has fired, the completed event always follows, and only after it is any failure
        /// rethrown, so a normal return is always true.
        /// </summary>
        public bool UploadFile(string localFileName, string remoteFileName)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");

            FileInfo fileInfo = new FileInfo(localFileName);
            if (!fileInfo.Exists)
                throw new FileNotFoundException("File specified by localFileName was not found.", localFileName);

            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            Exception exception = null;

            string message = ThisUtils.GetResourceString("FTP_UPLOADFILE", localFileName, remoteFileName);
            NotifyFtpRequesting(message);

            try
            {
                using (FileStream ifs = fileInfo.OpenRead())
                {
                    // By default EnableSsl is false for Create ftp request
                    FtpWebRequest ftpRequest = null;
                    Exception ftpException = null;
                    // The local file is opened before the network request, and the using block
                    // closes it if the request stream cannot be obtained.
                    Stream ftpStreamCommand = GetUploadFtpStream(remoteFileName, fileInfo.Length, out ftpRequest, out ftpException);
                    if (ftpStreamCommand == null)
                        throw ftpException;

                    int bufferSize = 4096;      //TCP connection max buffer is around 4700 Bytes. Improved throughput with 4k buffer
                    byte[] buffer;
                    long totalBytes = 0;
                    int bytes;

                    buffer = new byte[bufferSize];
                    while ((bytes = ifs.Read(buffer, 0, bufferSize)) != 0)
                    {
                        ftpStreamCommand.Write(buffer, 0, bytes);
                        totalBytes += bytes;
                    }

                    ifs.Close();
                    // Closing the request stream ends the transfer; an error reported at that
                    // point lands in the catch below and is reported as a failure.
                    ftpStreamCommand.Close();
                    ifs.Dispose();
                    ftpStreamCommand.Dispose();
                    ftpRequest = null;
                }

                message = ThisUtils.GetResourceString("FTP_UPLOADFILE_RET0", localFileName);
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_UPLOADFILE_RET100", localFileName, ex.Message);
            }

            // Listeners get the outcome before the exception propagates to the caller.
            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return result == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Turns any failure into -1. GetFileSize still raises its own requesting and
        /// failed-completed events before the failure is swallowed here.
        /// </summary>
        public long TryGetFileSize(string remoteFileName)
        {
            long size;
            try
            {
                size = GetFileSize(remoteFileName, string.Empty);
            }
            catch
            {
                size = -1;
            }
            return size;
        }

        /// <summary>
        /// Issues an FTP SIZE request and returns the response's ContentLength. On failure it
        /// raises the completed event with a failure message and then rethrows.
        /// </summary>
        private long GetFileSize(string remoteFileName, string jobId)
        {
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");

            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            long size = -1;
            Exception exception = null;

            string message = ThisUtils.GetResourceString("FTP_GETFILESIZE", remoteFileName);
            NotifyFtpRequesting(message);

            try
            {
                Uri remoteUri = BuildUri(remoteFileName);
                FtpWebRequest ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.GetFileSize);
                FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                size = ftpResponse.ContentLength;
                ftpResponse.Close();
                ftpRequest.Abort();
                ftpRequest = null;

                message = ThisUtils.GetResourceString("FTP_GETFILESIZE_RET0", remoteFileName, size);
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_GETFILESIZE_RET100", remoteFileName, ex.Message);
            }

            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return size;
        }

        /// <summary>
        /// Skips the upload when the remote file already has the same byte count; sizes are
        /// compared, not contents. The remote size is queried only for local files larger than the
        /// limit, which defaults to 1048576 bytes when sizeLimit is 0 or negative. Example: with
        /// sizeLimit 0, a 500000-byte file is always uploaded; a 2000000-byte file whose remote
        /// copy is also 2000000 bytes returns true with progress set to 100.
        /// </summary>
        public bool CheckAndUploadFile(string localFileName, string remoteFileName, long sizeLimit, string jobId, IProgressMonitor progressMonitor)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");
            if (progressMonitor == null)
                throw new ArgumentNullException("progressMonitor");

            FileInfo fileInfo = new FileInfo(localFileName);
            if (!fileInfo.Exists)
                throw new FileNotFoundException("File specified by localFileName was not found.", localFileName);

            string fileName = FileIOUtility.GetFileNameFromFullPath(localFileName);
            string message = ThisUtils.GetResourceString("FTP_CHECKUPLOADFILE", fileName, remoteFileName);
            NotifyFtpRequesting(message);
            progressMonitor.SetJobProgress(0, null, null, jobId);

            long localFileSize = fileInfo.Length;
            long remoteFileSize = -1;

            long sizeLimitToUse = 1048576;      // 1 MBytes default. Get filesize for files bigger than this size
            if (sizeLimit > 0)
                sizeLimitToUse = sizeLimit;

            if (localFileSize > sizeLimitToUse)
            {
                try
                {
                    // A failed size query leaves -1 here, so the upload goes ahead; GetFileSize
                    // has already raised its own events.
                    remoteFileSize = GetFileSize(remoteFileName, jobId);
                }
                catch
                {
                }
            }

            if (remoteFileSize != -1 && remoteFileSize == localFileSize)
            {
                progressMonitor.SetJobProgress(100, null, null, jobId);

                message = ThisUtils.GetResourceString("FTP_CHECKUPLOADFILE_RET0", fileName);
                NotifyFtpRequestCompleted(TcpFtpCommandResultEnum.Success, message);
                return true;
            }

            // On this path the check's requesting event gets no completed event of its own; the
            // upload raises a second requesting/completed pair.
            return UploadFile(localFileName, remoteFileName, jobId, progressMonitor);
        }

        /// <summary>
        /// Same size rule as the progress overload, but errors from the size query are absorbed by
        /// TryGetFileSize and no progress is reported.
        /// </summary>
        public bool CheckAndUploadFile(string localFileName, string remoteFileName, long sizeLimit)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");

            FileInfo fileInfo = new FileInfo(localFileName);
            if (!fileInfo.Exists)
                throw new FileNotFoundException("File specified by localFileName was not found.", localFileName);

            string fileName = FileIOUtility.GetFileNameFromFullPath(localFileName);
            string message = ThisUtils.GetResourceString("FTP_CHECKUPLOADFILE", fileName, remoteFileName);
            NotifyFtpRequesting(message);

            long localFileSize = fileInfo.Length;
            long remoteFileSize = -1;

            long sizeLimitToUse = 1048576;      // 1 MBytes default. Get filesize for files bigger than this size
            if (sizeLimit > 0)
                sizeLimitToUse = sizeLimit;

            if (localFileSize > sizeLimitToUse)
            {
                remoteFileSize = TryGetFileSize(remoteFileName);
            }

            if (remoteFileSize != -1 && remoteFileSize == localFileSize)
            {
                message = ThisUtils.GetResourceString("FTP_CHECKUPLOADFILE_RET0", fileName);
                NotifyFtpRequestCompleted(TcpFtpCommandResultEnum.Success, message);
                return true;
            }

            return UploadFile(localFileName, remoteFileName);
        }

        /// <summary>
        /// Uploads in 4 KB chunks, checking cancellation before each write and reporting a
        /// percentage plus "sent / total" text after it. A failed write rewinds the file to the
        /// start of that chunk and tries again. Cancellation breaks the loop, closes both streams
        /// and then throws OperationCanceledException, which is reported as a failure and rethrown
        /// like any other error.
        /// </summary>
        public bool UploadFile(string localFileName, string remoteFileName, string jobId, IProgressMonitor progressMonitor)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");
            if (progressMonitor == null)
                throw new ArgumentNullException("progressMonitor");

            FileInfo fileInfo = new FileInfo(localFileName);
            if (!fileInfo.Exists)
                throw new FileNotFoundException("File specified by localFileName was not found.", localFileName);

            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            ProcessCompleteTypeEnum requestResult = ProcessCompleteTypeEnum.Failure;
            Exception exception = null;

            string fileName = FileIOUtility.GetFileNameFromFullPath(localFileName);
            string message = ThisUtils.GetResourceString("FTP_UPLOADFILE", fileName, remoteFileName);
            NotifyFtpRequesting(message);

            try
            {
                progressMonitor.SetJobProgress(0, null, null, jobId);

                using (FileStream ifs = fileInfo.OpenRead())
                {
                    long total = ifs.Length;
                    string totalDownloadSizeBytes = GeneralUtility.GetFileSizeString(total);

                    int bufferSize = 4096;      //TCP connection max buffer is around 4700 Bytes. Improved throughput with 4k buffer
                    byte[] buffer;
                    long totalBytes = 0;
                    int bytes;

                    // By default EnableSsl is false for Create ftp request
                    FtpWebRequest ftpRequest = null;
                    Exception ftpException = null;
                    Stream ftpStreamCommand = GetUploadFtpStream(remoteFileName, fileInfo.Length, out ftpRequest, out ftpException);
                    if (ftpStreamCommand == null)
                        throw ftpException;

                    buffer = new byte[bufferSize];
                    // Counts failures over the whole transfer and is never reset after a
                    // successful write: failures 1 to 10 are retried, and the 11th (retry already
                    // 10) throws.
                    int retry = 0;
                    int maxRetry = 10;
                    while ((bytes = ifs.Read(buffer, 0, bufferSize)) != 0)
                    {
                        try
                        {
                            if (progressMonitor.IsCanceled())
                            {
                                requestResult = ProcessCompleteTypeEnum.UserCanceled;
                                break;
                            }

                            ftpStreamCommand.Write(buffer, 0, bytes);
                            totalBytes += bytes;

                            string progress = string.Format("{0} / {1}", GeneralUtility.GetFileSizeString(totalBytes), totalDownloadSizeBytes);
                            // Decimal arithmetic keeps the fraction before scaling; 8192 of 16384
                            // bytes gives 50. An empty file never enters the loop, so total is
                            // never 0 here.
                            progressMonitor.SetJobProgress((int)((decimal)totalBytes / (decimal)total * 100), progress, null, jobId);
                        }
                        catch (Exception ex)
                        {
                            if (retry++ < maxRetry)
                            {
                                // Moving back by the chunk length makes the next Read return the
                                // same bytes again.
                                ifs.Position = ifs.Position - bytes;
                            }
                            else
                            {
                                throw new Exception(string.Format("Too many retries during UploadFile.\n{0}", ex.ToString()));
                            }
                            continue;
                        }
                    }

                    // The streams are closed before the cancellation check, so a cancelled upload
                    // ends with whatever was already written before the exception is raised.
                    ftpStreamCommand.Close();
                    ifs.Close();
                    ftpStreamCommand.Dispose();
                    ifs.Dispose();
                    ftpRequest = null;

                    if (requestResult == ProcessCompleteTypeEnum.UserCanceled)
                    {
                        throw new OperationCanceledException();
                    }
                }

                message = ThisUtils.GetResourceString("FTP_UPLOADFILE_RET0", fileName);
                requestResult = ProcessCompleteTypeEnum.Success;
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_UPLOADFILE_RET100", fileName, ex.Message);
            }

            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return result == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Downloads the remote file into memory with RETR and returns its bytes. The finally block
        /// releases the memory stream, the response stream, the response and the request on both
        /// success and failure. Any failure is reported through the completed event and then
        /// rethrown, so null is never returned normally.
        /// </summary>
        public byte[] DownloadFileContent(string remoteFileName)
        {
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");

            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            byte[] buf = null;
            Exception exception = null;

            string message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE", remoteFileName, "MEMORY");
            NotifyFtpRequesting(message);

            MemoryStream ofs = null;
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            Stream ftpStreamResponse = null;

            try
            {
                Uri remoteUri = BuildUri(remoteFileName);
                ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.DownloadFile);
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpStreamResponse = ftpResponse.GetResponseStream();

                ofs = new MemoryStream();

                byte[] upBuf = new byte[8192];
                long total = 0;

                int bytes = ftpStreamResponse.Read(upBuf, 0, upBuf.Length);
                while (bytes != 0)
                {
                    ofs.Write(upBuf, 0, bytes);
                    bytes = ftpStreamResponse.Read(upBuf, 0, upBuf.Length);
                    total += bytes;
                }

                // ToArray copies only the bytes written, so the returned array matches the file
                // length.
                buf = ofs.ToArray();   // 2/23/2018: GetBuffer always returns an array of bytes including excessive bytes (Position > length). 

                // Setting the variable to null stops the finally block from closing the stream a
                // second time.
                ofs.Close();
                ofs.Dispose();
                ofs = null;

                message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE_RET0", remoteFileName);
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE_RET100", remoteFileName, ex.Message);
            }
            finally
            {
                if (ofs != null)
                {
                    ofs.Close();
                    ofs.Dispose();
                }
                if (ftpStreamResponse != null)
                {
                    ftpStreamResponse.Close();
                    ftpStreamResponse.Dispose();
                }
                if (ftpResponse != null)
                {
                    ftpResponse.Close();
                }
                if (ftpRequest != null)
                {
                    ftpRequest.Abort();
                    ftpRequest = null;
                }
            }

            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return buf;
        }

        /// <summary>
        /// Passes totalTries 0, so the do-while makes exactly one attempt: after it the counter is
        /// 1, which is at least 0, and a failure is rethrown at once.
        /// </summary>
        public bool DownloadFile(string localFileName, string remoteFileName)
        {
            return DownloadFileWithRetry(localFileName, remoteFileName, 0, 0);
        }

        /// <summary>
        /// Moves an existing local file aside through RenameToBakFile, or creates the target
        /// folder, before contacting the server. Retries cover only obtaining the response stream;
        /// once data starts flowing, a read or write failure ends the download. Example: totalTries
        /// 3 with 1000 ms waits gives attempts 1 and 2 each followed by a 1 s sleep, and a failure
        /// on attempt 3 is rethrown.
        /// </summary>
        public bool DownloadFileWithRetry(string localFileName, string remoteFileName, int totalTries, int retryIntervalMs)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");

            FileInfo fileInfo = new FileInfo(localFileName);
            if (fileInfo.Exists)
            {
                FileIOUtility.RenameToBakFile(localFileName);
            }
            else
            {
                string pathName = FileIOUtility.GetPathNameFromFullPath(localFileName);
                FileIOUtility.CreateFolder(pathName);
            }

            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            Exception exception = null;

            string fileName = FileIOUtility.GetFileNameFromFullPath(localFileName);
            string message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE", remoteFileName, fileName);
            NotifyFtpRequesting(message);

            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            Stream ftpStreamResponse = null;
            FileStream ofs = null;

            try
            {
                Uri remoteUri = BuildUri(remoteFileName);

                // Counts the attempts made so far; it is incremented before each try.
                int commandAttemptLeft = 0;
                do
                {
                    commandAttemptLeft++;
                    try
                    {
                        ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.DownloadFile);
                        ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                        ftpStreamResponse = ftpResponse.GetResponseStream();
                        break;
                    }
                    catch (Exception ex)
                    {
                        // With totalTries of 0 or 1, the first failure is rethrown.
                        if (commandAttemptLeft >= totalTries)
                        {
                            throw ex;
                        }
                        else
                        {
                            if (retryIntervalMs > 0)
                            {
                                System.Threading.Thread.Sleep(retryIntervalMs);
                            }
                        }
                    }
                } while (commandAttemptLeft < totalTries);

                // The local file is opened only after the server has answered, so a request that
                // fails creates no new local file.
                ofs = fileInfo.OpenWrite();


                byte[] upBuf = new byte[8192];
                long total = 0;

                int bytes = ftpStreamResponse.Read(upBuf, 0, upBuf.Length);
                while (bytes != 0)
                {
                    ofs.Write(upBuf, 0, bytes);
                    bytes = ftpStreamResponse.Read(upBuf, 0, upBuf.Length);
                    total += bytes;
                }

                // Setting the variable to null stops the finally block from closing the stream a
                // second time.
                ofs.Close();
                ofs.Dispose();
                ofs = null;

                message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE_RET0", remoteFileName);
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE_RET100", remoteFileName, ex.Message);
            }
            finally
            {
                if (ofs != null)
                {
                    ofs.Close();
                    ofs.Dispose();
                }

                if (ftpStreamResponse != null)
                {
                    ftpStreamResponse.Close();
                    ftpStreamResponse.Dispose();
                }
                if (ftpResponse != null)
                {
                    ftpResponse.Close();
                }
                if (ftpRequest != null)
                {
                    ftpRequest.Abort();
                    ftpRequest = null;
                }
            }

            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return result == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Makes a single attempt with progress reporting, because totalTries is 0.
        /// </summary>
        public bool DownloadFile(string localFileName, string remoteFileName, string jobId, IProgressMonitor progressMonitor)
        {
            return DownloadFileWithRetry(localFileName, remoteFileName, 0, 0, jobId, progressMonitor);
        }

        /// <summary>
        /// Each attempt first asks for the remote size with SIZE, to use as the progress total, and
        /// then issues RETR. A SIZE failure counts as a failed attempt, so a server that rejects
        /// SIZE makes this download fail even when RETR would work. A total of 0 or less switches
        /// to indeterminate progress.
        /// </summary>
        public bool DownloadFileWithRetry(string localFileName, string remoteFileName, int totalTries, int retryIntervalMs, string jobId, IProgressMonitor progressMonitor)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");
            if (progressMonitor == null)
                throw new ArgumentNullException("progressMonitor");

            FileInfo fileInfo = new FileInfo(localFileName);
            if (fileInfo.Exists)
            {
                FileIOUtility.RenameToBakFile(localFileName);
            }
            else
            {
                string pathName = FileIOUtility.GetPathNameFromFullPath(localFileName);
                FileIOUtility.CreateFolder(pathName);
            }

            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            ProcessCompleteTypeEnum requestResult = ProcessCompleteTypeEnum.Failure; //The reason why the process completed
            Exception exception = null;

            string fileName = FileIOUtility.GetFileNameFromFullPath(localFileName);
            string message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE", remoteFileName, fileName);
            NotifyFtpRequesting(message);

            FileStream ofs = null;
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            Stream ftpStreamResponse = null;

            try
            {
                progressMonitor.SetJobProgress(0, null, null, jobId);

                byte[] upBuf = new byte[8192];
                long total = 0;
                string totalSize;

                Uri remoteUri = BuildUri(remoteFileName);
                int commandAttemptLeft = 0;
                do
                {
                    commandAttemptLeft++;
                    try
                    {
                        // get file size first
                        FtpWebRequest ftpRequestSize = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.GetFileSize);
                        // The size response is closed and its request aborted before the download
                        // request is built.
                        FtpWebResponse ftpResponseSize = (FtpWebResponse)ftpRequestSize.GetResponse();
                        total = ftpResponseSize.ContentLength;
                        ftpResponseSize.Close();
                        ftpRequestSize.Abort();

                        ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.DownloadFile);
                        ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                        ftpStreamResponse = ftpResponse.GetResponseStream();
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (commandAttemptLeft >= totalTries)
                        {
                            throw ex;
                        }
                        else
                        {
                            if (retryIntervalMs > 0)
                            {
                                System.Threading.Thread.Sleep(retryIntervalMs);
                            }
                        }
                    }
                } while (commandAttemptLeft < totalTries);


                ofs = fileInfo.OpenWrite();
                totalSize = GeneralUtility.GetFileSizeString(total);
                long totalBytes = 0;

                int bytes = ftpStreamResponse.Read(upBuf, 0, upBuf.Length);
                while (bytes != 0)
                {
                    try
                    {
                        if (progressMonitor.IsCanceled())
                        {
                            requestResult = ProcessCompleteTypeEnum.UserCanceled;
                            break;
                        }

                        ofs.Write(upBuf, 0, bytes);
                        totalBytes += bytes;
                        // An unknown size reports -1 as the percentage, "?" as the total and
                        // passes the file name along.
                        if (total <= 0)
                        {
                            // Unknown total
                            string progress = string.Format("{0} / {1}", GeneralUtility.GetFileSizeString(totalBytes), "?");
                            progressMonitor.SetJobProgress(-1, progress, fileName, jobId);
                        }
                        else
                        {
                            string progress = string.Format("{0} / {1}", GeneralUtility.GetFileSizeString(totalBytes), totalSize);
                            // With a known size, 4194304 of 8388608 bytes reports 50.
                            progressMonitor.SetJobProgress((int)((decimal)totalBytes / (decimal)total * 100), progress, null, jobId);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from writing or from the progress monitor is wrapped and
                        // ends the download at once; this loop does not retry.
                        exception = ex;
                        throw new Exception(string.Format("Too many retries during DownloadFile.\n{0}", exception.ToString()));
                    }

                    // Network reads happen outside the inner try, so their failures go straight to
                    // the outer catch.
                    bytes = ftpStreamResponse.Read(upBuf, 0, upBuf.Length);
                }

                ofs.Close();
                ofs.Dispose();
                ofs = null;

                // The local file is already closed at this point, so the bytes received before
                // cancellation stay on disk.
                if (requestResult == ProcessCompleteTypeEnum.UserCanceled)
                {
                    throw new OperationCanceledException();
                }

                message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE_RET0", remoteFileName);
                requestResult = ProcessCompleteTypeEnum.Success;
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_DOWNLOADFILE_RET100", remoteFileName, ex.Message);
            }
            finally
            {
                if (ofs != null)
                {
                    ofs.Close();
                    ofs.Dispose();
                }

                if (ftpStreamResponse != null)
                {
                    ftpStreamResponse.Close();
                    ftpStreamResponse.Dispose();
                }
                if (ftpResponse != null)
                {
                    ftpResponse.Close();
                }
                if (ftpRequest != null)
                {
                    ftpRequest.Abort();
                    ftpRequest = null;
                }
            }

            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return result == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Downloads only when the remote size query returns more than 0 bytes. A missing file, an
        /// empty file or a failed query returns true without downloading and reports Success1. With
        /// removeLocalFirst set, the local file is deleted before that decision, so when no
        /// download follows, no local copy remains.
        /// </summary>
        public bool CheckAndDownloadFile(string localFileName, string remoteFileName, bool removeLocalFirst)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");

            string fileName = FileIOUtility.GetFileNameFromFullPath(localFileName);
            string message = ThisUtils.GetResourceString("FTP_CHECKDOWNLOADFILE", fileName, remoteFileName);
            NotifyFtpRequesting(message);

            long remoteFileSize = TryGetFileSize(remoteFileName);

            if (removeLocalFirst)
            {
                // Runs whether or not a download follows.
                FileIOUtility.TryDeleteFile(localFileName);
            }

            if (remoteFileSize > 0)
            {
                FileInfo fileInfo = new FileInfo(localFileName);
                if (fileInfo.Exists)
                {
                    FileIOUtility.RenameToBakFile(localFileName);
                }
                // DownloadFile makes its own exists check on the local path before writing.
                return DownloadFile(localFileName, remoteFileName);
            }

            message = ThisUtils.GetResourceString("FTP_CHECKDOWNLOADFILE_RET0", fileName);
            // Uses Success1 for the "nothing downloaded" outcome, while the progress overload
            // reports Success in the same case.
            NotifyFtpRequestCompleted(TcpFtpCommandResultEnum.Success1, message);      // success state
            return true;
        }

        /// <summary>
        /// Same decision as the overload above, but it calls GetFileSize directly and swallows its
        /// errors, sets progress to 100 when it skips the download, and reports Success.
        /// </summary>
        public bool CheckAndDownloadFile(string localFileName, string remoteFileName, bool removeLocalFirst, string jobId, IProgressMonitor progressMonitor)
        {
            if (string.IsNullOrEmpty(localFileName))
                throw new ArgumentNullException("localFileName");
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");
            if (progressMonitor == null)
                throw new ArgumentNullException("progressMonitor");

            string fileName = FileIOUtility.GetFileNameFromFullPath(localFileName);
            string message = ThisUtils.GetResourceString("FTP_CHECKDOWNLOADFILE", fileName, remoteFileName);
            NotifyFtpRequesting(message);
            progressMonitor.SetJobProgress(0, null, null, jobId);

            long remoteFileSize = -1;
            try
            {
                remoteFileSize = GetFileSize(remoteFileName, jobId);
            }
            catch
            {
            }

            if (removeLocalFirst)
            {
                FileIOUtility.TryDeleteFile(localFileName);
            }

            if (remoteFileSize > 0)
            {
                FileInfo fileInfo = new FileInfo(localFileName);
                if (fileInfo.Exists)
                {
                    FileIOUtility.RenameToBakFile(localFileName);
                }
                return DownloadFile(localFileName, remoteFileName, jobId, progressMonitor);
            }

            progressMonitor.SetJobProgress(100, null, null, jobId);

            message = ThisUtils.GetResourceString("FTP_CHECKDOWNLOADFILE_RET0", fileName);
            NotifyFtpRequestCompleted(TcpFtpCommandResultEnum.Success, message);      // success state
            return true;
        }

        /// <summary>
        /// Sends DELE for the remote name; a server error surfaces from GetResponse, is reported
        /// through the completed event and is then rethrown.
        /// </summary>
        public bool DeleteFile(string remoteFileName)
        {
            if (string.IsNullOrEmpty(remoteFileName))
                throw new ArgumentNullException("remoteFileName");

            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            Exception exception = null;

            string message = ThisUtils.GetResourceString("FTP_DELETEFILE", remoteFileName);
            NotifyFtpRequesting(message);

            try
            {
                Uri remoteUri = BuildUri(remoteFileName);
                FtpWebRequest ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.DeleteFile);
                using (FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse())
                {
                    ftpResponse.Close();
                }

                message = ThisUtils.GetResourceString("FTP_DELETEFILE_RET0", remoteFileName);
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_DELETEFILE_RET100", remoteFileName, ex.Message);
            }

            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return result == TcpFtpCommandResultEnum.Success;
        }

        /// <summary>
        /// Uses ListDirectoryDetails, so each returned entry is a raw listing line in the server's
        /// own format rather than a bare file name. The lines are joined with '\n' and split with
        /// RemoveEmptyEntries, so blank lines are dropped and an empty directory gives an empty
        /// array.
        /// </summary>
        public string[] ListFiles(string remotePath)
        {
            if (string.IsNullOrEmpty(remotePath))
                throw new ArgumentNullException("remotePath");

            string[] files = null;
            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            Exception exception = null;

            string message = ThisUtils.GetResourceString("FTP_LISTFILES", remotePath);
            NotifyFtpRequesting(message);

            FtpWebRequest ftpRequest = null;

            try
            {
                Uri remoteUri = BuildUri(FileIOUtility.NormalizeFtpFolderName(remotePath));
                ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.ListDirectoryDetails);
                StringBuilder listing = new StringBuilder();

                using (WebResponse response = ftpRequest.GetResponse() as FtpWebResponse)
                {
                    // StreamReader decodes the listing as UTF-8 unless a byte order mark indicates
                    // otherwise.
                    StreamReader reader = new StreamReader(((FtpWebResponse)response).GetResponseStream());
                    string line = reader.ReadLine();

                    while (line != null)
                    {
                        listing.Append(line + "\n");
                        line = reader.ReadLine();
                    }

                    reader.Close();
                    ((FtpWebResponse)response).Close();
                    reader.Dispose();
                }
                files = listing.ToString().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                message = ThisUtils.GetResourceString("FTP_LISTFILES_RET0", remotePath, files.Length);
                result = TcpFtpCommandResultEnum.Success;
            }
            catch (Exception ex)
            {
                exception = ex;
                message = ThisUtils.GetResourceString("FTP_LISTFILES_RET100", remotePath, ex.Message);
            }
            ftpRequest = null;


            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return files;
        }

        /// <summary>
        /// Treats any successful NLST response as proof that the directory exists. Every exception,
        /// including authentication or network errors, yields false, so the result cannot tell a
        /// missing directory from an unreachable server.
        /// </summary>
        private bool ExistsDirectory(string remotePath)
        {
            if (string.IsNullOrEmpty(remotePath))
                throw new ArgumentNullException("remotePath");

            string ftpPath = FileIOUtility.NormalizeFtpFolderName(remotePath);
            Uri remoteUri = BuildUri(ftpPath);
            FtpWebRequest ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.ListDirectory);
            bool result = false;

            try
            {
                using (FtpWebResponse response = ftpRequest.GetResponse() as FtpWebResponse)
                {
                    result = true;
                    response.Close();
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Returns true when the full path already exists or every missing level was created.
        /// Otherwise it walks the prefixes of the normalized path from the root, checking existence
        /// until the first missing level and then sending MKD for that level and every deeper one
        /// without further checks. Example for /a/b/c/ where /a/ exists: "/" finds '/' at index 2,
        /// so "/a/" is checked and exists; the next separator is at 4, so "/a/b/" is missing and is
        /// created; then "/a/b/c/" is created and the loop ends at full length.
        /// </summary>
        public bool CreateDirectory(string remotePath)
        {
            TcpFtpCommandResultEnum result = TcpFtpCommandResultEnum.Failure;
            Exception exception = null;

            string message = ThisUtils.GetResourceString("FTP_CREATEDIRECTORY", remotePath);
            NotifyFtpRequesting(message);

            string ftpPath = FileIOUtility.NormalizeFtpFolderName(remotePath);
            bool hit = false;

            result = TcpFtpCommandResultEnum.Success;
            message = ThisUtils.GetResourceString("FTP_CREATEDIRECTORY_RET0", ftpPath);
            // Checking the whole path first saves the level-by-level walk in the common case where
            // it already exists.
            if (ExistsDirectory(remotePath))
            {
                // Assume path exists
                message = ThisUtils.GetResourceString("FTP_CREATEDIRECTORY_RET1", ftpPath);
                NotifyFtpRequestCompleted(result, message);
                return true;
            }

            string testPath = "/";
            do
            {
                // The search starts just past the current prefix, so each pass extends the prefix
                // by exactly one directory level.
                int pos = ftpPath.IndexOf('/', testPath.Length);
                if (pos >= 0)
                {
                    testPath = ftpPath.Substring(0, (pos + 1));
                }

                if (!hit && ExistsDirectory(testPath))
                {
                    // Path exists. Just continue..
                }
                else
                {
                    hit = true;     // On hit, just process remaining path without using ExistDirectory.
                    try
                    {
                        Uri remoteUri = BuildUri(testPath);
                        FtpWebRequest ftpRequest = CreateFtpWebRequest(remoteUri, WebRequestMethods.Ftp.MakeDirectory);
                        using (FtpWebResponse response = ftpRequest.GetResponse() as FtpWebResponse)
                        {
                            response.Close();
                        }
                        ftpRequest = null;
                    }
                    catch (Exception ex)
                    {
                        // The first MKD failure stops the walk; levels created before it remain,
                        // and the exception is rethrown after the completed event.
                        exception = ex;
                        message = ThisUtils.GetResourceString("FTP_CREATEDIRECTORY_RET100", remotePath, ex.Message);
                        break;
                    }
                }
            } while (testPath.Length < ftpPath.Length);

            NotifyFtpRequestCompleted(result, message);
            if (exception != null)
                throw exception;
            return true;
        }
        #endregion
        #endregion


        #region Protected Methods
        /// <summary>
        /// Central factory for every request in this class: binary mode by default, passive mode
        /// from the static flag, a per-host command timeout, the shared read/write timeout, no
        /// caching, and this instance's connection group with keep-alive. Callers can change
        /// settings afterwards, as the upload path does with KeepAlive.
        /// </summary>
        protected FtpWebRequest CreateFtpWebRequest(Uri uri, string method, bool useBinary = true)
        {
            if (uri == null || uri.Host == string.Empty)
            {
                throw new Exception(ThisUtils.GetResourceString("TCPCMD_CONNECT_INVALIDIPADDRESS"));
            }

            FtpWebRequest ftpRequest = (WebRequest.Create(uri) as FtpWebRequest);

            ftpRequest.Credentials = new NetworkCredential(_user, _password);
            ftpRequest.UseBinary = useBinary;
            ftpRequest.Method = method;
            ftpRequest.UsePassive = UsePassive;

            ftpRequest.Timeout = -1;
            // The command timeout is looked up for the stored host, the same host that BuildUri
            // puts into the URI.
            ftpRequest.Timeout = CommunicationTimeout.GetFtpCommandTimeout(_host);

            ftpRequest.ReadWriteTimeout = CommunicationTimeout.FtpReadWriteBytesTimeout;


            // Recommended to use these settings to control web request policy.
            ftpRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);

            // Sharing the group name together with keep-alive lets this instance's requests reuse
            // the same pooled control connections.
            ftpRequest.ConnectionGroupName = _groupName;
            ftpRequest.KeepAlive = true;

            return ftpRequest;
        }

        /// <summary>
        /// Build a URI to the tcp ftp server
        /// </summary>
        protected Uri BuildUri(string path = null)
        {
            // Throws the same invalid-address resource error that CreateFtpWebRequest uses, so an
            // operation run before Initialize fails here.
            if (_host == null || _host == string.Empty)
            {
                throw new Exception(ThisUtils.GetResourceString("TCPCMD_CONNECT_INVALIDIPADDRESS"));
            }

            UriBuilder uriBuilder = new UriBuilder(Uri.UriSchemeFtp, _host, _port);

            uriBuilder.Path = path;

            return uriBuilder.Uri;
        }

        /// <summary>
        /// Raises the requesting event with a result of Unknown and null for the first two event
        /// arguments; any exception from a handler is swallowed, so a listener cannot interrupt an
        /// FTP operation.
        /// </summary>
        protected void NotifyFtpRequesting(string uiMessage)
        {
            if (FtpRequestingEvent != null)
            {
                try
                {
                    FtpRequestingEvent(this, new FtpConnectionEventArgs(null, null, uiMessage, TcpFtpCommandResultEnum.Unknown));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Raises the completed event with the given result and message; handler exceptions are
        /// swallowed, so the caller's own exception is still the one rethrown afterwards.
        /// </summary>
        protected void NotifyFtpRequestCompleted(TcpFtpCommandResultEnum result, string uiMessage)
        {
            if (FtpRequestCompletedEvent != null)
            {
                try
                {
                    FtpRequestCompletedEvent(this, new FtpConnectionEventArgs(null, null, uiMessage, result));
                }
                catch
                {
                }
            }
        }
        #endregion

    }
}
