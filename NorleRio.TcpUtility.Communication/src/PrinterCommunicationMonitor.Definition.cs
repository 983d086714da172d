/*
 * Holds the monitor's target RichTextBox and its display settings; the delegate lets LogMessage
 * pass LogMessageInternal to BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorleRio.TcpUtility.Communication
{
    public partial class PrinterCommunicationMonitor : ICommunicationLogListener
    {
        #region delegates
        public delegate void LogMessageDelegate(byte[] input, byte[] output, String uiMessage, bool toPrinter, Color foreColor, bool newLine);
        #endregion

        private Form _parentForm;
        private RichTextBox _richTextBox;
        private int _maxLogLines;

        public PrinterCommunicationMonitor(Form parentForm, RichTextBox richTextBox)
        {
            this._parentForm = parentForm;
            this._richTextBox = richTextBox;
            this.ShowHexInLog = false;
            this.MaxLogLines = 1000;
        }

        /// <summary>
        /// LogMessageInternal reads this on the UI thread, so a change also applies to entries
        /// already queued but not yet formatted.
        /// </summary>
        public bool ShowHexInLog { get; set; }

        public int MaxLogLines
        {
            get { return this._maxLogLines; }
            set
            {
                // Values outside 1 to 65535 are ignored and the previous limit stays, so setting 0
                // after construction leaves 1000.
                if (value > 0 && value <= 65535)
                {
                    this._maxLogLines = value;
                }
            }
        }
    }
}
