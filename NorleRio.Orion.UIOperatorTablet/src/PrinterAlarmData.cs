/*
 * Keeps a list of alarm entries, built either from a printer's alarm string or from head
 * temperatures checked against limits, and hands them out one at a time in a cycle. Both setters
 * share the last input string. Repeating the same text, ignoring case, keeps the list and the
 * cycle position; new text clears them and rebuilds. GetNext walks the list and wraps around, and
 * a separate call returns the entries that need confirmation on fix.
 */
using System;
using System.Collections.Generic;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    class PrinterAlarmData
    {
        public void Reset()
        {
            _lastLog = string.Empty;
            _list.Clear();
            _index = -1;
        }

        public void SetData(PrinterModel printer, string alarmData)
        {
            // A null input never equals the stored text, so it always resets the list; it is then
            // stored as empty.
            if (!_lastLog.Equals(alarmData, StringComparison.OrdinalIgnoreCase))
            {
                Reset();
                if (printer != null && !string.IsNullOrEmpty(alarmData))
                {
                    AlarmLogItemData[] data = printer.PrinterConnection.TcpConnection.Protocol.ParseAlarmData(alarmData);
                    _list.AddRange(data);
                }
                _lastLog = null == alarmData ? string.Empty : alarmData;
            }
        }

        public void SetHeadTemperatureHighData(PrinterModel printer, string headTemperatureData)
        {
            if (!_lastLog.Equals(headTemperatureData, StringComparison.OrdinalIgnoreCase))
            {
                Reset();
                if (printer != null && !string.IsNullOrEmpty(headTemperatureData))
                {
                    List<AlarmLogItemData> list = new List<AlarmLogItemData>();
                    // The limit array must hold exactly three values. Otherwise the list stays
                    // empty, but the input is still remembered.
                    float[] limit = printer.GetHeadTemperatureLimit();
                    if (limit != null && limit.Length == 3)
                    {
                        float[] temperature = GeneralUtility.DelimitedStringToFloatArray(headTemperatureData, ",", 0.0f);
                        for (int i = 0; i < temperature.Length; i++)
                        {
                            if (temperature[i] < 0.0f)
                            {
                                continue;
                            }
                            // A reading below limit[0] adds a level-0 entry and ends the scan, so
                            // later heads are not checked.
                            if (temperature[i] < limit[0])
                            {
                                AlarmLogItemData item = new AlarmLogItemData("HeadTempHigh" + (i + 1), "0");
                                item.Description = ThisUtils.GetResourceString("OPERATOR_ALARM_HEADTEMPHIGH_0",
                                    i + 1, GeneralUtility.GetTemperatureWithUnit(temperature[i]), GeneralUtility.GetTemperatureWithUnit(limit[0]));
                                list.Add(item);
                                break;
                            }
                            // Checks the limits from the highest down and records only the first
                            // one exceeded. With limits {20, 50, 60} and input "55,65", head 1
                            // gets level 2 with resource suffix _1, and head 2 gets level 3 with
                            // suffix _2.
                            for (int j = limit.Length - 1; j >= 1; j--)
                            {
                                if (temperature[i] > limit[j])
                                {
                                    AlarmLogItemData item = new AlarmLogItemData("HeadTempHigh" + (i + 1), (j + 1).ToString());
                                    item.Description = ThisUtils.GetResourceString("OPERATOR_ALARM_HEADTEMPHIGH_" + j.ToString(),
                                        i + 1, GeneralUtility.GetTemperatureWithUnit(temperature[i]), GeneralUtility.GetTemperatureWithUnit(limit[j]));
                                    list.Add(item);
                                    break;
                                }
                            }
                        }
                        _list.AddRange(list);
                    }
                }
                _lastLog = null == headTemperatureData ? string.Empty : headTemperatureData;
            }
        }

        /// <summary>
        /// Position of the entry GetNext returns next; Reset sets it to -1.
        /// </summary>
        int _index = -1;
        List<AlarmLogItemData> _list = new List<AlarmLogItemData>();

        public AlarmLogItemData GetNext()
        {
            AlarmLogItemData item = null;

            if (_list.Count > 0)
            {
                // An out-of-range index, including -1 after Reset, restarts at 0, so three entries
                // come back as 0, 1, 2, 0 and so on. An empty list returns null.
                if (_index < 0 || _index >= _list.Count)
                    _index = 0;
                item = _list[_index++];
            }

            return item;
        }

        public AlarmLogItemData[] GetNeedConfirmOnFixAlarmList()
        {
            List<AlarmLogItemData> list = new List<AlarmLogItemData>();
            foreach (AlarmLogItemData item in _list)
            {
                if (item.NeedConfirmOnFix)
                    list.Add(item);
            }
            return list.ToArray();
        }

        string _lastLog = string.Empty;
    }
}
