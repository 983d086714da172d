/*
 * Receives TCP and FTP request events through the communication log listener interface and shows
 * each one as a timestamped, colored line in a RichTextBox. Every public log method passes the
 * text, a protocol flag, a direction flag and a color to LogMessage. LogMessage posts the write to
 * the control's UI thread, where LogMessageInternal appends the line. "Requesting" calls are
 * marked outgoing (>>) and "completed" calls incoming (<<).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Communication;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// 打印机通讯监视器( TCP、FTP 等 )。
    /// </summary>
    public class PrinterCommunicationMonitor : ICommunicationLogListener
    {
        private Form _parentForm;
        /// <summary>
        /// Target of all output; when null, every log call does nothing.
        /// </summary>
        private RichTextBox _richTextBox;

        public PrinterCommunicationMonitor(Form parentForm, RichTextBox richTextBox)
        {
            _parentForm = parentForm;
            _richTextBox = richTextBox;
        }

        /// <summary>
        /// 记录正在请求 TCP 的信息。
        /// </summary>
        public void LogTcpRequesting(TcpRequest tcpRequest, string uiMessage)
        {
            // The trailing "..." marks the request as still in progress; it is shown in black, as
            // TCP and outgoing.
            this.LogMessage(uiMessage + "...", true, true, Color.Black);
        }

        public void LogTcpRequestCompleted(TcpRequest request, string uiMessage)
        {
            Color color = Color.Black;

            // Checks run in order and the first match wins; a result in none of these cases keeps
            // the default black color.
            if (request.ResultType >= TcpFtpCommandResultEnum.GoodMessageStart && request.ResultType <= TcpFtpCommandResultEnum.GoodMessageEnd)
            {
                color = Color.DarkGreen;
            }
            else if (request.ResultType == TcpFtpCommandResultEnum.NoticeMessageStart)
            {
                color = Color.DarkBlue;
            }
            else if (request.ResultType >= TcpFtpCommandResultEnum.ErrorMessageStart && request.ResultType <= TcpFtpCommandResultEnum.ErrorMessageEnd)
            {
                color = Color.DarkRed;
            }
            else if (request.ResultType == TcpFtpCommandResultEnum.Exception)
            {
                color = Color.Red;
            }

            this.LogMessage(uiMessage, true, false, color);
        }

        public void LogFtpRequesting(object request, object response, string uiMessage)
        {
            string message = uiMessage;

            this.LogMessage(message, false, true, Color.Black);
        }

        public void LogFtpRequestCompleted(TcpFtpCommandResultEnum result, object request, object response, string uiMessage)
        {
            string message = uiMessage;

            // Only Ok is shown in blue; any other result is shown in dark red.
            this.LogMessage(message, false, false, result == TcpFtpCommandResultEnum.Ok ? Color.Blue : Color.DarkRed);
        }

        public void Close()
        {
        }

        private void LogMessageInternal(string uiMessage, bool tcpMessage, bool toPrinter, Color foreColor)
        {
            // The trailing space separates the timestamp from the protocol tag, giving lines such
            // as "<time> TCP  >>\t<message>".
            string now = DateTime.Now.ToString("yy-MM-dd HH:mm:ss ");

            // 把输出TCP发送接受日志到界面上
            if (this._richTextBox != null)
            {
                // The box is writable only while these edits run and is made read-only again at
                // the end.
                this._richTextBox.ReadOnly = false;

                //根据数据量的大小删除多出日志数据，以免日志过大
                int maxLine = 1000;

                if (this._richTextBox.Lines.Length > maxLine)
                {
                    this._richTextBox.Select(0, this._richTextBox.GetFirstCharIndexFromLine(this._richTextBox.Lines.Length - maxLine));
                    this._richTextBox.SelectedText = String.Empty;
                }

                // Moving the caret to the end makes the color and the inserted text apply to a new
                // line at the end, not to the user's selection.
                this._richTextBox.SelectionStart = this._richTextBox.TextLength;
                this._richTextBox.SelectionColor = foreColor;
                this._richTextBox.SelectedText = (now + (tcpMessage ? "TCP" : "FTP") + "  " + (toPrinter ? ">>\t" : "<<\t") + uiMessage + "\r\n");
                this._richTextBox.SelectionStart = this._richTextBox.TextLength;
                this._richTextBox.ScrollToCaret();

                this._richTextBox.ReadOnly = true;
            }
        }

        private void LogMessage(string uiMessage, bool tcpMessage, bool toPrinter, Color foreColor)
        {
            if (this._richTextBox != null)
            {
                try
                {
                    // BeginInvoke queues the call and returns without waiting, so a worker thread
                    // is not blocked by the UI thread.
                    this._richTextBox.BeginInvoke(new LogMessageDelegate(this.LogMessageInternal), uiMessage, tcpMessage, toPrinter, foreColor);
                }
                catch (InvalidOperationException)
                {
                    // no handle yet, or the window is closing or closed: the message is dropped
                }
            }
        }
    }
}
