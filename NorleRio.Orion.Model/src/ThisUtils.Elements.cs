using System;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Helpers of the message elements.
    /// </summary>
    internal static partial class ThisUtils
    {
        static readonly Random _random = new Random();

        /// <summary>
        /// A random number from min to max, both included.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (_random)
            {
                return _random.Next(min, max + 1);
            }
        }

        /// <summary>
        /// The characters a line break is sent as.
        /// </summary>
        public static string GetNewLineString(NewLineCharEnum newLine)
        {
            switch (newLine)
            {
                case NewLineCharEnum.LF: return "\n";
                case NewLineCharEnum.CRLF: return "\r\n";
                case NewLineCharEnum.LFCR: return "\n\r";
                default: return "\r";
            }
        }
    }

    /// <summary>
    /// Control characters that barcode and text data carry.
    /// </summary>
    public static class BarcodeCharacters
    {
        public const char BS = '\b';
        public const char HT = '\t';
        public const char LF = '\n';
        public const char CR = '\r';
    }
}
