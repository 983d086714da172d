using System;

namespace NorleRio.Orion.Utility
{
    /// <summary>
    /// An error message with the exception behind it, which may be null.
    /// </summary>
    public class GeneralErrorEventArgs : EventArgs
    {
        public GeneralErrorEventArgs(string message, Exception errorException)
        {
            Message = message;
            ErrorException = errorException;
        }

        public string Message { get; private set; }

        public Exception ErrorException { get; private set; }
    }
}
