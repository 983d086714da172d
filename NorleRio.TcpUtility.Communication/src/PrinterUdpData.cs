/*
 * Parses a printer's UDP reply of the form type,serial,"name". Trailing zero bytes are cut and the
 * text is decoded as UTF-8. The quoted part becomes PrinterName, and the two comma-separated
 * values before it become PrinterType and PrinterSN. Any malformed reply makes SetData call Reset
 * and return false, while RawData keeps the rejected text.
 */
using System;
using System.Text;
using System.Net;

using NorleRio.TcpUtility.Communication.Properties;
namespace NorleRio.TcpUtility.Communication
{
    public class PrinterUdpData
    {
        public String IPAddress { get; protected set; }

        public String PrinterType { get; protected set; }
        public String PrinterSN { get; protected set; }
        public String PrinterName { get; protected set; }
        /// <summary>
        /// MACAddress has a public setter and is not filled by SetData.
        /// </summary>
        public String MACAddress { get; set; }

        public String RawData { get; protected set; }

        public void Reset()
        {
            this.IPAddress = String.Empty;

            this.PrinterType = String.Empty;
            this.PrinterSN = String.Empty;
            this.PrinterName = String.Empty;
            this.MACAddress = String.Empty;
        }

        public bool SetData(string ipAddress, byte[] dataBytes)
        {
                try
                {
                    int dataLength = dataBytes.Length;
                    while (dataLength > 0 && dataBytes[dataLength - 1] == 0)
                    {
                        dataLength--;
                    }

                    string dataText = System.Text.Encoding.UTF8.GetString(dataBytes, 0, dataLength);
                    this.RawData = dataText.Replace("\n", "<LF>").Replace("\r", "<CR>");

                    // The name runs from the first quote to the last, so quotes inside the name
                    // are kept.
                    int begin = dataText.IndexOf("\"");
                    int end = dataText.LastIndexOf("\"");
                    if (begin < 0 || end <= begin)
                    {
                        throw new Exception("Invalid response data - no printer name - skipped");
                    }
                    this.PrinterName = dataText.Substring(begin + 1, end - begin - 1);

                    // The character just before the opening quote is dropped: for T1,S9,"Lab"
                    // begin is 6 and the parameters are "T1,S9". A reply that starts with a quote
                    // gives length -1, which throws and lands in the catch.
                    string parameters = dataText.Substring(0, begin - 1);
                    string[] values = parameters.Split(',');
                    if (values.Length != 2)
                    {
                        throw new Exception("Invalid response data - skipped");
                    }

                    this.PrinterType = values[0];
                    this.PrinterSN = values[1];
                    this.IPAddress = ipAddress;

                    return true;
                }
                catch
                {
                    this.Reset();
                }

            return false;
        }
    }
}
