/*
 * Shows printer TCP and FTP traffic in a RichTextBox as colored, timestamped lines, serving as a
 * communication log listener. Each event handler picks a direction and a color and calls
 * LogMessage, which posts LogMessageInternal to the control's UI thread with BeginInvoke, so
 * events may come from any thread. LogMessageInternal trims the box to its last 1000 lines and
 * then appends the new line at the end.
 */
using System;
using TcpResultTypeEnum = NorleRio.Orion.Communication.TcpFtpCommandResultEnum;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using System.Drawing;

namespace NorleRio.Orion.Model {
    public class PrinterCommunicationMonitor : ICommunicationLogListener {
        private Form _parentForm = null;
        private RichTextBox _richTextBox = null;

        public PrinterCommunicationMonitor(Form parentForm, RichTextBox richTextBox) {
            _parentForm = parentForm;
            _richTextBox = richTextBox;
        }

        #region ICommunicationLogListener Members

        public void LogTcpRequesting(TcpRequest tcpRequest, string uiMessage) {
            // Outgoing TCP requests are shown in black with "..." appended.
            LogMessage(uiMessage + "...", true, true, Color.Black);
        }

        public void LogTcpRequestCompleted(TcpRequest request, string uiMessage) {
            Color color = Color.Black;
            // Colors follow enum ranges: success through noNeedToRun is dark green, waiting dark
            // blue, busy through invalidInput dark red, and retry red; any other result stays
            // black.
            if (request.ResultType >= TcpResultTypeEnum.success && request.ResultType <= TcpResultTypeEnum.noNeedToRun) {
                color = Color.DarkGreen;
            } else if (request.ResultType == TcpResultTypeEnum.waiting) {
                color = Color.DarkBlue;
            } else if (request.ResultType >= TcpResultTypeEnum.busy && request.ResultType <= TcpResultTypeEnum.invalidInput) {
                color = Color.DarkRed;
            } else if (request.ResultType == TcpResultTypeEnum.retry) {
                color = Color.Red;
            }
            string elapsedTime = string.Empty;
            if (request.TickCount > 0) {
                // Same conversion as the file log: 25000 ticks show as " (2.5 ms)".
                elapsedTime = " (" + (request.TickCount * 1.0 / TimeSpan.TicksPerMillisecond).ToString("0.0##") + " ms)";
            }
            LogMessage(uiMessage + elapsedTime, true, false, color);
        }

        public void LogPrintAck(TcpRequest request, string uiMessage) {
            // Acknowledgements are shown as incoming TCP lines in magenta.
            LogMessage(uiMessage, true, false, Color.Magenta);
        }

        public void LogFtpRequesting(object request, object response, string uiMessage) {
            string log = uiMessage;
            LogMessage(log, false, true, Color.Black);
        }

        public void LogFtpRequestCompleted(TcpFtpCommandResultEnum result, object request, object response, string uiMessage) {
            string log = uiMessage;
            Color color = Color.Black;
            // FTP successes use blue, while TCP successes use dark green; the other ranges use the
            // same colors as TCP.
            if (result >= TcpFtpCommandResultEnum.success && result <= TcpFtpCommandResultEnum.noNeedToRun) {
                color = Color.Blue;
            } else if (result == TcpFtpCommandResultEnum.waiting) {
                color = Color.DarkBlue;
            } else if (result >= TcpFtpCommandResultEnum.busy && result <= TcpFtpCommandResultEnum.invalidInput) {
                color = Color.DarkRed;
            } else if (result == TcpFtpCommandResultEnum.retry) {
                color = Color.Red;
            }
            LogMessage(log, false, false, color);
        }

        #endregion

        public void Close() {
            
        }

        /// <summary>
        /// Runs on the control's UI thread through LogMessage; each line looks like "[MM/dd
        /// HH:mm:ss TCP]  &gt;&gt;" followed by a tab and the message.
        /// </summary>
        private void LogMessageInternal(string uiMessage, bool tcpMessage, bool toPrinter, Color foreColor) {
            string timestamp = DateTime.Now.ToString("[MM/dd HH:mm:ss ");
            
            if (_richTextBox != null) {               
                //if it is configured to do so, the RichTextBox will block the selection from being changed explicitly.
                //see TextBoxBase.ReadOnlySelection
                _richTextBox.ReadOnly = false;

                //when over 1000 lines, keep only the last 1000 lines
                int largeLineCount = 1000;
                if (_richTextBox.Lines.Length > largeLineCount) {
                    _richTextBox.Select(0, _richTextBox.GetFirstCharIndexFromLine(_richTextBox.Lines.Length - largeLineCount));
                    _richTextBox.SelectedText = string.Empty;  // clear selection
                }

                // Setting SelectionColor before SelectedText colors only the text inserted at the
                // end.
                _richTextBox.SelectionStart = _richTextBox.TextLength;  // goto end
                _richTextBox.SelectionColor = foreColor;
                _richTextBox.SelectedText = timestamp + (tcpMessage ? "TCP" : "FTP") + "]  " + (toPrinter ? ">>\t" : "<<\t") + uiMessage + "\r\n";

                _richTextBox.SelectionStart = _richTextBox.TextLength;  // reset caret to end
                _richTextBox.ScrollToCaret();	// scroll down

                // ReadOnly is turned back on so users cannot edit the text between appends.
                _richTextBox.ReadOnly = true;   // not to be modified any more
            }
        }

        private void LogMessage(string uiMessage, bool tcpMessage, bool toPrinter, Color foreColor) {
            if (_richTextBox != null) {
                try {
                    // BeginInvoke returns without waiting, so the calling thread is not held up by
                    // UI work; posted messages run on the UI thread in the order they were posted.
                    _richTextBox.BeginInvoke(new LogMessageDelegate(LogMessageInternal), uiMessage, tcpMessage, toPrinter, foreColor);
                } catch (InvalidOperationException) {
                    // no handle yet, or the window is closing or closed: the message is dropped
                }
            }
        }
    }
}
