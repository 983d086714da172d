/*
 * Turns a stream of timestamped print-counter readings into a prints-per-minute rate and appends
 * each computed rate to a daily log file. Each AddCounterValue call records the sample, measures
 * it against an earlier sample up to about a minute back, and returns the rate. Dispose closes the
 * log and clears the history.
 */
using System;
using System.Collections.Generic;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class ProductionRateCalculator : IDisposable
    {
        /// <summary>
        /// When the history reaches 200 samples, it is trimmed back to the newest MAX_COUNT
        /// samples.
        /// </summary>
        public const int MAX_COUNT = 150;

        private List<DateTime> _captureTimeList = new List<DateTime>();
        private List<long> _counterValueList = new List<long>();
        private List<float> _rateDataList = new List<float>();
        private BufferedFileLog _fileLog = null;

        public Model.PrinterModel Printer { get; set; }

        /// <summary>
        /// Printer must be set before the first call, because the log file name uses its serial
        /// number. The first sample has nothing to compare against, so it returns 0 and writes no
        /// log line.
        /// </summary>
        public float AddCounterValue(DateTime captureTime, long value)
        {
            float rateValue = 0;

            if (_fileLog == null)
            {
                string logFileName = Host.LogFolder + "OpModeProdRate_" + Printer.SerialNo + "_{0}.log";
                _fileLog = new Model.BufferedFileLog(logFileName, 10 * 1024 * 1024);
                _fileLog.FileNameTimeFormat = "yyyyMMdd";
                _fileLog.LogHeader = "Time    Counter    Rate(p/min)  Prints Interval(seconds)";
                _fileLog.LogFooter = "\r\n\r\n";
            }

            if (_captureTimeList.Count >= 200)
            {
                _captureTimeList.RemoveRange(0, _captureTimeList.Count - MAX_COUNT);
                _counterValueList.RemoveRange(0, _counterValueList.Count - MAX_COUNT);
                _rateDataList.RemoveRange(0, _rateDataList.Count - MAX_COUNT);
            }

            int index = _captureTimeList.Count - 1;
            // A sample with the same timestamp as the newest one overwrites that sample instead of
            // being added.
            if (_captureTimeList.Count > 0 && _captureTimeList[index] == captureTime)
            {
                _counterValueList[index] = value;
                _rateDataList[index] = 0;
            }
            else
            {
                _captureTimeList.Add(captureTime);
                _counterValueList.Add(value);
                _rateDataList.Add(0);
                index = _captureTimeList.Count - 1;
            }

            if (_captureTimeList.Count > 1)
            {
                TimeSpan elapsedTime = TimeSpan.FromMilliseconds(0);
                long timeStartValue = -1;
                // The loop walks back from the newest sample to the first one that is the oldest
                // kept, or directly follows a negative counter value, or is at least 60 s old. The
                // rate is then measured against that sample.
                for (int i = _captureTimeList.Count - 1; i >= 0; i--)
                {
                    elapsedTime = captureTime - _captureTimeList[i];
                    if (i == 0 ||                                       //beginning
                        (i > 0 && _counterValueList[i-1]<0) ||          //counter reset (to 0)
                        elapsedTime.TotalMilliseconds>=60000)           //older than one minute
                    {
                        if (elapsedTime.TotalMilliseconds > 0)
                        {
                            timeStartValue = _counterValueList[i];
                            // The count difference is scaled to one minute and rounded to steps of
                            // 0.2. For example, 50 prints over 45 s gives 50 * 60000 * 5 / 45000 =
                            // 333.3, which rounds to 333, and 333 / 5 = 66.6. A zero elapsed time
                            // leaves the rate at 0.
                            rateValue = (float)Math.Round((value - _counterValueList[i]) * 60000f * 5f / elapsedTime.TotalMilliseconds) / 5f;
                            if (rateValue < 0) rateValue = 0;
                        }
                        break;
                    }
                }

                _rateDataList[index] = rateValue;
                // If no start sample with a positive elapsed time was found, timeStartValue stays
                // -1, so the prints column shows value + 1.
                string data = string.Format("{0}  {1}  {2}\t{3}\t{4}\r\n",
                    captureTime.ToString("HH:mm:ss"),
                    value,
                    rateValue.ToString("0.0"),
                    value - timeStartValue,
                    (int)Math.Round(elapsedTime.TotalSeconds));
                _fileLog.LogData(data);
            }

            return rateValue;
        }

        public void Dispose() {
            if (_fileLog != null) {
                _fileLog.Close();
            }
            _captureTimeList.Clear();
            _counterValueList.Clear();
            _rateDataList.Clear();
        }
    }

}
