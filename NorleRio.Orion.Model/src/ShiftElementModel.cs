/*
 * Models a text element whose printed value is the name of the shift active at the current time.
 * The shift count, names and start times live in the element's property list under "Total Shifts",
 * "Data n" and "Start Time n" (n from 1), with times stored as HH:mm strings. The getters and
 * setters translate between those properties and arrays, supplying defaults for missing entries.
 * GetDisplayData compares the clock, or a time set through CurrentDateTime, with the start times
 * to pick a name. The sizing overrides measure the element by its widest name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using NorleRio.Orion.Utility;
using System.Resources;
using System.Reflection;

namespace NorleRio.Orion.Model
{
    
    public class ShiftElementModel : TextElementModel
    {
        public static string IdPrefix = "Shift";

        /// <summary>
        /// Upper bound on the shift count, enforced by the TotalShifts setter and by validation. It
        /// is also used as the hour span when spacing the default start times.
        /// </summary>
        public const int MAX_SHIFT = 24;

        public static int DEFAULT_TOTAL_SHIFTS = 4;
        public static string PROP_SHIFT_TOTALSHIFTS = "Total Shifts";
        public static string PROP_SHIFT_SHIFTDATABASE = "Data ";
        public static string PROP_SHIFT_STARTTIMEBASE = "Start Time ";

        /// <summary>
        /// DateTime.MinValue means no fixed time, in which case GetCurrentDateTime uses the system
        /// clock.
        /// </summary>
        private DateTime _currentDateTime = DateTime.MinValue;

        protected ShiftElementModel() { }

        public ShiftElementModel(MessageModel.PrintheadData printheadData)
            : base(printheadData)
        {
        }

        public static string[] GetDefaultShiftData()
        {
            string[] retVal = new string[DEFAULT_TOTAL_SHIFTS];
            for (int i = 0; i < retVal.Length; i++)
            {
                retVal[i] = GetDefaultShiftData(i);
            }
            return retVal;
        }

        public static string GetDefaultShiftData(int index)
        {
            return "SHIFT" + (index + 1);
        }

        /// <summary>
        /// Spreads the default shifts over 24 hours with integer division, giving 00:00, 06:00,
        /// 12:00 and 18:00 for four shifts. The date part is a fixed placeholder.
        /// </summary>
        public static DateTime[] GetDefaultStartTime()
        {
            DateTime[] retVal = new DateTime[DEFAULT_TOTAL_SHIFTS];
            for (int i = 0; i < retVal.Length; i++)
            {
                retVal[i] = new DateTime(2000, 1, 1, i * MAX_SHIFT / retVal.Length, 0, 0);
            }
            return retVal;
        }

        /// <summary>
        /// Sorts the given array in place, separates equal start times by one hour and writes the
        /// result back into the same array. Returns true only if no entry differs from the original
        /// at its position, so a reordering alone returns false and produces warnings. One warning
        /// per changed entry (1-based index, old and new HH:mm) is added to warnings when that list
        /// is not null.
        /// </summary>
        public static bool ValidateShiftTime(DateTime[] startTime, List<string> warnings)
        {
            DateTime[] origStartTime = new DateTime[startTime.Length];
            startTime.CopyTo(origStartTime, 0);
            // Selection sort into ascending order, which reorders the caller's array.
            for (int i = 0; i < startTime.Length - 1; i++)
            {
                int iMin = i;
                for (int j = i + 1; j < startTime.Length; j++)
                {
                    if (startTime[iMin] > startTime[j]) iMin = j;
                }
                if ( iMin != i)
                {
                    DateTime temp = startTime[iMin];
                    startTime[iMin] = startTime[i];
                    startTime[i] = temp;
                }
            }
            DateTime[] newStartTime = startTime.Clone() as DateTime[];

            for (int i = 0; i < newStartTime.Length - 1; i++)
            {
                // For a duplicate, the later time moves forward one hour and each following time
                // is pushed to at least one hour past the one before it. For 08:00, 08:00, 09:00
                // this gives 08:00, 09:00, 10:00.
                if (newStartTime[i + 1] == newStartTime[i])
                {
                    newStartTime[i + 1] = newStartTime[i+1].AddHours(1);
                    for (int j = i + 1; j < newStartTime.Length - 1; j++)
                    {
                        if (newStartTime[j + 1] <= newStartTime[j])
                        {
                            newStartTime[j + 1] = newStartTime[j].AddHours(1);
                        }
                    }
                    // If pushing forward carried the last time into the next day, the forward push
                    // is undone. The earlier duplicate instead moves back one hour, and the times
                    // before it are pushed back as needed, so 23:00, 23:00 becomes 22:00, 23:00.
                    if (newStartTime[startTime.Length - 1].Day > startTime[0].Day)
                    {
                        for (int j = i + 1; j < newStartTime.Length ; j++)
                        {
                            newStartTime[j] = startTime[j];
                        }
                        newStartTime[i] = newStartTime[i].AddHours(-1);
                        for(int j = i; j >=1; j--)
                        {
                            if (newStartTime[j - 1] >= newStartTime[j])
                            {
                                newStartTime[j - 1] = newStartTime[j].AddHours(-1);
                            }
                        }
                    }
                }
            }

            newStartTime.CopyTo(startTime, 0);

            bool retVal = false;
            // The comparison is against the unsorted copy, so the index in each warning refers to
            // the caller's original order.
            for (int i = 0; i < startTime.Length; i++)
            {
                if (origStartTime[i] != startTime[i])
                {
                    retVal = true;
                    string warning = ThisUtils.GetResourceString("SHIFT_WARNING_ADJSUTED", new object[] { i + 1, origStartTime[i].ToString("HH:mm"), startTime[i].ToString("HH:mm") });
                    if (warnings != null)
                    {
                        warnings.Add(warning);
                    }
                }
            }
            return !retVal;
        }

        public DateTime CurrentDateTime
        {
            get
            {
                return _currentDateTime;
            }
            set
            {
                _currentDateTime = value;
            }
        }

        public void ResetCurrentDateTime()
        {
            CurrentDateTime = DateTime.MinValue;
        }

        private DateTime GetCurrentDateTime()
        {
            return _currentDateTime == DateTime.MinValue ? DateTime.Now : _currentDateTime;
        }

        protected override void GetValidPropertyNameList(List<string> nameList)
        {
            base.GetValidPropertyNameList(nameList);

            nameList.Add(PROP_FORMAT);
            nameList.Add(PROP_SHIFT_TOTALSHIFTS);
            // Only names for shifts 1 to TotalShifts are listed, so properties of shifts beyond
            // the current count are not valid.
            for (int i = 1; i <= TotalShifts; i++)
            {
                nameList.Add(PROP_SHIFT_SHIFTDATABASE + i.ToString());
            }
            for (int i = 1; i <= TotalShifts; i++)
            {
                nameList.Add(PROP_SHIFT_STARTTIMEBASE + i.ToString());
            }
        }

        public int TotalShifts
        {
            get
            {
                // A missing property reads as DEFAULT_TOTAL_SHIFTS, which is 4.
                return _properties.GetIntProperty(PROP_SHIFT_TOTALSHIFTS, DEFAULT_TOTAL_SHIFTS );
            }
            set
            {
                // Out-of-range counts are clamped rather than rejected: 0 becomes 1 and 30 becomes
                // 24.
                int shifts = value;
                if (shifts < 1) shifts = 1;
                if (shifts > MAX_SHIFT) shifts = MAX_SHIFT;
                SetProperty(PROP_SHIFT_TOTALSHIFTS, shifts);
            }
        }

        public string[] GetShiftData()
        {
            int shifts = TotalShifts;
            string[] retVal = new string[shifts];
            for (int i = 0; i < retVal.Length; i++)
            {
                retVal[i] = _properties.GetProperty(PROP_SHIFT_SHIFTDATABASE + (i + 1).ToString());
                // A missing name defaults to SHIFTn, matching GetDefaultShiftData.
                if (retVal[i] == null) retVal[i] = "SHIFT" + (i + 1).ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Writes at most TotalShifts names, from the start of the array, in one SetProperties
        /// call. Extra entries are ignored, so TotalShifts must be raised first when the count
        /// grows.
        /// </summary>
        public void SetShiftData(string[] shift)
        {
            int shifts = TotalShifts;
            PropertyList properties = new PropertyList();
            for (int i = 0; i < shift.Length && i < shifts; i++)
            {
                properties.SetProperty(PROP_SHIFT_SHIFTDATABASE + (i + 1).ToString(), shift[i]);
            }
            SetProperties(properties);
        }

        public DateTime[] GetStartTime()
        {
            int shifts = TotalShifts;
            DateTime[] retVal = new DateTime[shifts];
            for (int i = 0; i < retVal.Length; i++)
            {
                string timeString = _properties.GetProperty(PROP_SHIFT_STARTTIMEBASE + (i + 1).ToString(), string.Empty);
                // A missing or unparseable time reads as midnight.
                if (!GeneralUtility.TryParseHourMinuteTime(timeString, out retVal[i]))
                {
                    retVal[i] = new DateTime(2000, 1, 1, 0, 0, 0);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Stores only hour and minute as HH:mm, so seconds and the date are lost. As with names,
        /// entries beyond TotalShifts are dropped.
        /// </summary>
        public void SetStartTime(DateTime[] startTime)
        {
            int shifts = TotalShifts;
            PropertyList properties = new PropertyList();
            for (int i = 0; i < startTime.Length && i < shifts; i++)
            {
                properties.SetProperty(PROP_SHIFT_STARTTIMEBASE + (i + 1).ToString(), startTime[i].ToString("HH:mm"));
            }
            SetProperties(properties);
        }

        public override string ElementIdPrefix
        {
            get
            {
                return IdPrefix;
            }
        }

        public override bool SupportMultiLine
        {
            get
            {
                return false;
            }
        }

        public override Color ForeColor
        {
            get
            {
                return PaintTheme.ShiftElementColor;
            }
        }

        public override bool AllowEmbed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Equal only when the base check passes and the other element is a ShiftElementModel with
        /// the same count. Every name and start time must also match at the same position.
        /// </summary>
        public override bool CheckSameSplitElement(ElementModel element)
        {
            bool retVal = false;
            if (base.CheckSameSplitElement(element))
            {
                ShiftElementModel e = element as ShiftElementModel;
                if (e != null)
                {
                    if (e.TotalShifts == TotalShifts)
                    {
                        string[] shiftData = e.GetShiftData();
                        DateTime[] startTime = e.GetStartTime();
                        string[] shiftData1 = GetShiftData();
                        DateTime[] startTime1 = GetStartTime();
                        if (shiftData.Length == shiftData1.Length && startTime.Length == startTime1.Length)
                        {
                            retVal = true;
                            for (int i = 0; i < shiftData.Length; i++)
                            {
                                if (shiftData[i] != shiftData1[i] || startTime[i] != startTime1[i])
                                {
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        public override bool IsEmpty
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Joins all names with '/', giving SHIFT1/SHIFT2/SHIFT3/SHIFT4 for the defaults.
        /// </summary>
        public override string ToString()
        {
            string[] shift = GetShiftData();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < shift.Length; i++)
            {
                sb.Append(shift[i]);
                if (i != shift.Length - 1)
                {
                    sb.Append("/");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Restores a four-shift variable element named SHIFT1 to SHIFT4, starting at 00:00, 06:00,
        /// 12:00 and 18:00, written directly into the property list.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            _properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
            _properties.SetProperty(PROP_SHIFT_TOTALSHIFTS, DEFAULT_TOTAL_SHIFTS);
            string[] shift = GetDefaultShiftData();
            DateTime[] startTime = GetDefaultStartTime();
            for (int i = 1; i <= shift.Length; i++)
            {
                _properties.SetProperty(PROP_SHIFT_STARTTIMEBASE + i.ToString(), startTime[i-1].ToString("HH:mm"));
                _properties.SetProperty(PROP_SHIFT_SHIFTDATABASE + i.ToString(), shift[i - 1]);
            }
        }

        public override ElementModel DuplicateObject()
        {
            ShiftElementModel retVal = new ShiftElementModel(_printheadData);
            retVal.Copy(this);
            return retVal;
        }
        
        /// <summary>
        /// Measures each name at width scale 1 with no spacing and returns the widest. Ties keep
        /// the earlier name, and if every width is 0 the first name is returned.
        /// </summary>
        public override string GetLongestDisplayData(ElementDisplayFormatEnum format, FontData fontData)
        {
            string[] shifts = GetShiftData();
            Size[] s = new Size[shifts.Length];
            Size largestSize = Size.Empty;
            int largestS = 0;
            for (int i = 0; i < shifts.Length; i++)
            {
                s[i] = TextBitmapGenerator.CalculateMultiLineTextSize(shifts[i], fontData, 1, 0, 0);
                if (largestSize.Width < s[i].Width)
                {
                    largestSize = s[i];
                    largestS = i;
                }
            }
            return shifts[largestS];
        }

        /// <summary>
        /// Uses the element's own width scale and spacing. The whole size of the widest name is
        /// returned, so the height is that name's height rather than the largest height.
        /// </summary>
        protected override Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
        {
            double widthX = WidthX;
            int charSpace = CharacterSpace;
            int lineSpace = LineSpace;
            string[] shifts = GetShiftData();
            Size[] s = new Size[shifts.Length];
            Size largestSize = Size.Empty;
            for (int i = 0; i < shifts.Length; i++)
            {
                s[i] = TextBitmapGenerator.CalculateMultiLineTextSize(shifts[i], this.FontData, widthX, charSpace, lineSpace);
                if (largestSize.Width < s[i].Width)
                {
                    largestSize = s[i];
                }
            }
            return largestSize;
        }

        /// <summary>
        /// Merges the characters of every name, since any of them may be printed depending on the
        /// time.
        /// </summary>
        protected override string GetIncludedChars()
        {
            StringBuilder sb = new StringBuilder();
            string data;
            string[] shifts = GetShiftData();
            for (int i = 0; i < shifts.Length; i++)
            {
                data = shifts[i];
                MergeCharToStringBuilder(sb, data);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Steps through shifts while each start's hour and minute are not later than the time,
        /// stops at the first later start and takes the shift before it; the date is ignored. With
        /// starts 00:00, 06:00, 12:00, 18:00 and a time of 13:30, the loop stops at index 3 and
        /// returns the third name. A time before the first start wraps to the last shift, as an
        /// overnight shift. The scan relies on ascending start times.
        /// </summary>
        public override string GetDisplayData(ElementDisplayFormatEnum format)
        {
            StringBuilder sb = new StringBuilder();
            DateTime time = GetCurrentDateTime();
            int totalShifts = TotalShifts;
            string[] shifts = GetShiftData();
            DateTime[] startTime = GetStartTime();
            int shift = 0;
            while (shift < totalShifts && (
                  ( time.Hour > startTime[shift].Hour )  ||  (time.Hour == startTime[shift].Hour && time.Minute >= startTime[shift].Minute)
                ) )
            {
                shift ++;
            }
            if (shift == 0) shift = TotalShifts - 1;
            else shift --;
            return shifts[shift];
        }

        public override bool IsStaticElement(bool shallowCheck)
        {
            return false;
        }

        /// <summary>
        /// Whatever properties are passed, the type is forced to Variable.
        /// </summary>
        public override void UpdateElementType(PropertyList properties)
        {
            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
        }

        /// <summary>
        /// Throws when the count is missing (read as 0) or outside 1 to 24. It also throws, naming
        /// the shift number and its text, when any start time from 1 to that count does not parse.
        /// </summary>
        protected override void ValidateElementProperties(PropertyList properties)
        {
            base.ValidateElementProperties(properties);
            int totalShift = properties.GetIntProperty(ShiftElementModel.PROP_SHIFT_TOTALSHIFTS, 0);
            if (totalShift <= 0 || totalShift > MAX_SHIFT) throw new Exception("Invalid Total Shifts Value.");
            string timeString;
            DateTime[] startTime = new DateTime[totalShift];
            string[] shift = new string[totalShift];
            for (int i = 0; i < totalShift; i++)
            {
                timeString = properties.GetProperty(ShiftElementModel.PROP_SHIFT_STARTTIMEBASE + (i + 1).ToString(), string.Empty);
                if (!GeneralUtility.TryParseHourMinuteTime(timeString, out startTime[i])) throw new Exception("Invalid Shift Start Time " + (i + 1).ToString() + ": " + timeString);
                shift[i] = properties.GetProperty(ShiftElementModel.PROP_SHIFT_SHIFTDATABASE + (i + 1).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Removes the name and start time properties for shifts after TotalShifts, up to 24, so
        /// leftovers from a larger count are dropped. The count comes from this element's own
        /// properties, not from the list being normalized.
        /// </summary>
        protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
        {
            base.NormalizeElementProperties(ref properties, includeRuntimeProperties);
            int totalShifts = TotalShifts;
            for (int i = totalShifts; i < MAX_SHIFT; i++)
            {
                properties.RemoveProperty(PROP_SHIFT_SHIFTDATABASE + (i+1).ToString());
                properties.RemoveProperty(PROP_SHIFT_STARTTIMEBASE + (i+1).ToString());
            }
            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
        }

    }
}
