/*
 * Holds what detection learned about one printer endpoint: a PrinterModel built from the given IP
 * and port, the raw feedback text, the ping time, and one status message with a severity level.
 * Callers fill in the model through Printer and record problems with SetError and SetWarning.
 * IsInvalidPrinter then combines that level with whether a printer type was found.
 */
using System;

using NorleRio.Orion.Utility;


namespace NorleRio.Orion.Model
{
	public class PrinterDetectData
	{
        private PrinterModel _printer;
		public PrinterModel Printer
		{
			get { return _printer; }
		}

        private String _printerFeedback;

        private long pingResponseTime;
        public long PingResponseTime
        {
            get { return pingResponseTime; }
            set { pingResponseTime = value; }
        }

        /// <summary>
        /// Starts with empty feedback and address and port 0. Only derived classes can call it.
        /// </summary>
        protected PrinterDetectData()
        {
            this.Initialize(string.Empty, string.Empty, 0);            
        }
        
        public PrinterDetectData(
            string printerFeedback,
            string ip,
            Int32 port)
		{
            this.Initialize(printerFeedback, ip, port);
        }

        private void Initialize(
            string printerFeedback,
            string ip,
            Int32 port)
        {
            _printer = new PrinterModel();
            _printer.IP = ip;
            _printer.Port = port;
            // PrinterType starts null, so IsInvalidPrinter reports true until detection assigns a
            // type on Printer.
            _printer.PrinterType = null;
            _printer.SerialNo = null;
            _printer.Heads = 0;

            this.PingResponseTime = 0;
            _printerFeedback = printerFeedback;

            _detectErrorMessage = string.Empty;
            this.ErrorLevel = 0;
        }

        public string PrinterFeedback
        {
            get { return _printerFeedback; }
        }

        /// <summary>
        /// Stays 0 until SetWarning raises it to 1 or SetError raises it to 2.
        /// </summary>
        private int errorLevel;
        public int ErrorLevel
        {
            get { return errorLevel; }
            private set { errorLevel = value; }
        }

        public bool IsInvalidPrinter
        {
            get
            {
                // True for an error, a missing model or a missing type. A warning alone (level 1)
                // leaves the printer valid.
                return !(this.ErrorLevel != 2
                    && this.Printer != null
                    && this.Printer.PrinterType != null);
            }
        }

        String _detectErrorMessage = String.Empty;
        public String ErrorMessage
        {
            get { return _detectErrorMessage; }
        }
        
        public void SetError(string errorMessage)
        {
            // An error always wins: it replaces any earlier warning or error message.
            this.ErrorLevel = 2;
            _detectErrorMessage = errorMessage;
        }

        public void SetWarning(string warningMessage)
        {
            // Only the first warning is kept, and a warning never replaces a recorded error.
            if (this.ErrorLevel == 0)
            {
                this.ErrorLevel = 1;
                _detectErrorMessage = warningMessage;
            }
        }
	}
}
