/*
 * Runs a BackgroundWorker that reads everything the printer sends while the connection is up. Each
 * burst of bytes is split into LF-terminated chunks. Print and purge completion notices are raised
 * through PrintCompleteEventHandler. Any other chunk is stored in _latestPrintAckData, with the
 * tick at which reading began, for SendTcpCommand to collect. A read error ends the loop, and
 * RunWorkerCompleted then disconnects if that worker is still the current one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRio.TcpUtility.Communication.Properties;

namespace NorleRio.TcpUtility.Communication
{
    public partial class TcpClientWrapper
    {
        public event EventHandler PrintCompleteEventHandler;

        /// <summary>
        /// Handlers receive the chunk bytes as sender and null event args, and they run on the
        /// worker thread while the lock on the TcpClient is held.
        /// </summary>
        private void NotifyPrintComplete(object data)
        {
            if (this.PrintCompleteEventHandler != null)
            {
                this.PrintCompleteEventHandler(data, null);
            }
        }

        private void StartPrintAckDataCheck()
        {
            this._checkPrintAckDataWorker = new BackgroundWorker();
            this._checkPrintAckDataWorker.WorkerSupportsCancellation = true;
            this._checkPrintAckDataWorker.WorkerReportsProgress = false;

            this._checkPrintAckDataWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._checkPrintAckDataWorker_RunWorkerCompleted);
            this._checkPrintAckDataWorker.DoWork += new DoWorkEventHandler(this._checkPrintAckDataWorker_DoWork);

            // The client passed in is also the lock object that SendTcpCommand and
            // ReadTcpClientStreamBytes use.
            this._checkPrintAckDataWorker.RunWorkerAsync(this._tcpClient);

            Application.DoEvents();
        }

        private void _checkPrintAckDataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            TcpClient tempTcpClient = e.Argument as TcpClient;

            while (tempTcpClient != null && !worker.CancellationPending && tempTcpClient.Connected)
            {
                int availableCount;
                try
                {
                    // This reads the field, not tempTcpClient; once Disconnect clears the field,
                    // the access throws and the loop ends.
                    availableCount = this._tcpClient.Available;
                }
                catch (Exception)
                {
                    break;
                }
                if (availableCount > 0)
                {
                    lock (tempTcpClient)
                    {
                        try
                        {
                            int tick = Environment.TickCount;
                            int resultLength = 0;
                            Byte[] resultBytes = null;

                            do
                            {
                                // The buffer grows only when the next read would not fit. New
                                // arrays start zeroed, so bytes a short read leaves unfilled stay
                                // zero.
                                if (resultBytes == null || (resultLength + availableCount) > resultBytes.Length)
                                {
                                    Byte[] tempBytes = new Byte[resultLength + availableCount];
                                    if (resultBytes != null)
                                    {
                                        resultBytes.CopyTo(tempBytes, 0);
                                    }
                                    resultBytes = tempBytes;
                                }

                                int length = this._tcpClientStream.Read(resultBytes, resultLength, availableCount);
                                resultLength += length;
                                availableCount = this._tcpClient.Available;
                                // A burst that does not yet end in LF (10) gets one 100 ms grace
                                // period before it is taken as complete.
                                if (availableCount == 0 && resultLength > 0 && resultBytes[resultLength - 1] != 10)
                                {
                                    // the rest of a reply split over two reads may still be on its way
                                    Thread.Sleep(100);
                                    availableCount = this._tcpClient.Available;
                                }
                            } while (availableCount > 0);


                            int chunkStart = 0;
                            int i = 0;
                            // A chunk ends at an LF followed by neither LF nor CR, or at the
                            // buffer end, so "OK\r\n\r\nACK-Print Complete\n" splits into
                            // "OK\r\n\r\n" and "ACK-Print Complete\n". Zero bytes before a chunk,
                            // including any unused buffer tail, are skipped.
                            while (chunkStart < resultBytes.Length)
                            {
                                // 清理头部的所有0字符
                                while (i < resultBytes.Length && resultBytes[i] == 0)
                                {
                                    i++;
                                }
                                chunkStart = i;

                                // 寻找完结数据包
                                while (chunkStart < resultBytes.Length)
                                {
                                    chunkStart++;
                                    if (resultBytes[chunkStart - 1] == 10 && (chunkStart == resultBytes.Length || (chunkStart < resultBytes.Length && resultBytes[chunkStart] != 10 && resultBytes[chunkStart] != 13)))
                                    {
                                        break;
                                    }
                                }

                                if (chunkStart > i)
                                {
                                    // copy result bytes
                                    Byte[] chunkBytes = new Byte[chunkStart - i];
                                    Array.Copy(resultBytes, i, chunkBytes, 0, chunkBytes.Length);

                                    string chunkString = Encoding.UTF8.GetString(chunkBytes);
                                    string chunkLogStr = chunkString.TrimEnd(new char[] { '\n', '\r' });

                                    // The trailing CR/LF is trimmed only for this comparison; the
                                    // event and the reply slot both get the untrimmed chunk bytes.
                                    if (chunkLogStr.Equals("ACK-Print Complete", StringComparison.OrdinalIgnoreCase) || chunkLogStr.StartsWith("ACK-Print Complete Ex-", StringComparison.OrdinalIgnoreCase) || chunkLogStr.Equals("ACK-Purge Complete", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.NotifyPrintComplete(chunkBytes);
                                    }
                                    else
                                    {
                                        this._latestPrintAckDataTick = tick;            // make latestPrintAckDataTick earlier than now
                                        // When one burst holds several ordinary chunks, each
                                        // overwrites the slot, so only the last is kept.
                                        this._latestPrintAckData = chunkBytes;
                                    }

                                    i = chunkStart;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception becomes the worker's result, which RunWorkerCompleted
                            // treats as a reason to disconnect.
                            e.Result = ex;
                            break;
                        }
                    }
                }
                else
                {
                    // With nothing available the loop sleeps 100 ms, which also bounds how long a
                    // cancellation goes unnoticed while idle.
                    Thread.Sleep(100);
                }
            }
        }

        private void _checkPrintAckDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Exception ex = e.Result as Exception;
            // The sender check keeps a worker from an earlier connection from disconnecting a
            // newer one.
            if (ex != null && sender == this._checkPrintAckDataWorker)
            {
                this.Disconnect();
                this._checkPrintAckDataWorker = null;
            }
        }

        private void StopPrintAckDataCheck()
        {
            if (this._checkPrintAckDataWorker != null)
            {
                // CancelAsync does not wait: the loop exits after its current sleep or burst, and
                // the field keeps pointing at the old worker until a new one is started.
                if (this._checkPrintAckDataWorker.IsBusy)
                {
                    this._checkPrintAckDataWorker.CancelAsync();
                }
            }
        }
    }
}
