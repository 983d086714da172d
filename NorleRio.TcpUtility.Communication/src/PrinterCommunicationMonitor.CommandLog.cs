/*
 * Shows TCP traffic in a RichTextBox. The listener methods pick a colour: black for requests, blue
 * for replies, red when the reply carries an exception. LogMessage queues LogMessageInternal onto
 * the control's UI thread, where the entry is formatted and written through AppendLog. AppendLog
 * holds the box near MaxLogLines by removing the oldest lines before each append.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace NorleRio.TcpUtility.Communication
{
    public partial class PrinterCommunicationMonitor : ICommunicationLogListener
    {
        public void LogTcpRequesting(byte[] input, String uiMessage, bool newLine)
        {
            this.LogMessage(input, null, uiMessage, true, Color.Black, newLine);
        }

        public void LogTcpRequestCompleted(byte[] input, byte[] output, Exception ex, String uiMessage, bool newLine)
        {
            this.LogMessage(input, output, uiMessage, false, ex != null ? Color.Red : Color.Blue, newLine);
        }

        /// <summary>
        /// Has no effect; the text box stays with its caller.
        /// </summary>
        public void Close()
        {
        }

        private void LogMessageInternal(byte[] input, byte[] output, String uiMessage, bool toPrinter, Color foreColor, bool newLine)
        {
            string timeStamp = DateTime.Now.ToString("[MM/dd HH:mm:ss] ");

            if (this._richTextBox != null)
            {
                // add command input/output information to the UI message window
                StringBuilder sb = new StringBuilder();

                sb.Append(timeStamp);
                sb.Append(toPrinter ? ">>   " : "<<   ");
                byte[] data = toPrinter ? input : output;
                String dataString = PrinterCommunicationLog.GenerateCommandInputOutputDataString(data, toPrinter, this.ShowHexInLog);
                sb.Append(dataString);
                this.AppendLog(sb.ToString(), foreColor);

                // add UI message
                sb.Clear();
                if (!string.IsNullOrEmpty(uiMessage))
                {
                    // && binds tighter than ||, so this tests whether the bytes for this direction
                    // are null. If they are, the message is indented and continues the timestamp
                    // line written above; otherwise it starts a line of its own in dark green.
                    if (toPrinter && input == null || !toPrinter && output == null)
                    {
                        sb.Append(PrinterCommunicationLog.LINESTART);
                    }
                    else
                    {
                        foreColor = Color.DarkGreen;
                    }
                    sb.Append(uiMessage + "\r\n");
                }

                if (newLine)
                {
                    sb.Append("\r\n");
                }

                if (sb.Length > 0)
                {
                    this.AppendLog(sb.ToString(), foreColor);
                }                
            }
        }

        private void AppendLog(string message, Color foreColor)
        {
            if (this._richTextBox != null && !string.IsNullOrEmpty(message))
            {
                // add UI message
                this._richTextBox.ReadOnly = false;

                if (this._richTextBox.Lines.Length > this.MaxLogLines)
                {
                    this._richTextBox.Select(0, this._richTextBox.GetFirstCharIndexFromLine(this._richTextBox.Lines.Length - this.MaxLogLines));
                    this._richTextBox.SelectedText = String.Empty;
                }

                // Moving the selection to the end and replacing that empty selection appends the
                // message in foreColor.
                this._richTextBox.SelectionStart = this._richTextBox.TextLength;
                this._richTextBox.SelectionColor = foreColor;
                this._richTextBox.SelectedText = message;

                this._richTextBox.SelectionStart = this._richTextBox.TextLength;
                this._richTextBox.ScrollToCaret();
                this._richTextBox.ReadOnly = true;
            }
        }

        private void LogMessage(byte[] input, byte[] output, String uiMessage, bool toPrinter, Color foreColor, bool newLine)
        {
            if (this._richTextBox != null)
            {
                // The update is queued to the UI thread, so this may be called from worker
                // threads. With no handle yet, or with the window closing or closed, the message is
                // dropped.
                try
                {
                    this._richTextBox.BeginInvoke(new LogMessageDelegate(this.LogMessageInternal), new object[] { input, output, uiMessage, toPrinter, foreColor, newLine });
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
    }
}
