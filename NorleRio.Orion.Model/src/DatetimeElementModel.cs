/*
 * Models a printable date/time element whose Format property holds a string of one-letter printer
 * codes, for example 'C' for a four-digit year and 'Q' for a 24-hour hour. Static helpers convert
 * between that code and an editable format made of repeated letters (YYYY, MM, HH, NN) and
 * classify either form as date-only or time-only. Static default name tables are built once and
 * sit under the per-element getters, which lay any custom names stored in the inherited property
 * list over them. GetDisplayData_RealData renders a live preview from the clock, the offsets, the
 * start-of-day shift, database preview values and digit replacement, and GetLongestRealDisplayData
 * builds a widest-case string that the size calculations use. CurrentDateTime pins the clock, and
 * DateTime.MinValue means that DateTime.Now is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
    {
    /// <summary>
    /// Every date/time setting is kept in the inherited _properties list under the names below, not
    /// in fields; _currentDateTime is the only per-instance value held directly, so copying an
    /// element's properties carries all of its settings except a pinned clock.
    /// </summary>
    public class DatetimeElementModel : TextElementModel
        {
        /// <summary>
        /// Returned by ElementIdPrefix for every instance of this element type.
        /// </summary>
        public static string IdPrefix = "Datetime" ;
        /// <summary>
        /// Whole-day offset, applied with AddDays before the month and second offsets when a
        /// preview is rendered; ApplyDBFieldDataExtraProcess can overwrite it from a database
        /// offset value.
        /// </summary>
        public static string PROP_DATETIME_OFFSET = "Offset"  ;
        public static string PROP_DATETIME_MONTHOFFSET = "MonthOffset";
        /// <summary>
        /// Offset in seconds, added after the day and month offsets, so it can move the result
        /// across midnight and change the date codes as well as the time codes.
        /// </summary>
        public static string PROP_DATETIME_SECONDOFFSET = "SecondOffset"  ;
        /// <summary>
        /// The stored value is an "HH:mm" string that StartOfDay parses; dates roll over at that
        /// time rather than at midnight.
        /// </summary>
        public static string PROP_DATETIME_STARTOFDAY = "Start Of Day"  ;
        public static string PROP_DATETIME_FIRSTWEEKDAYNUMBER = "First Weekday Number"  ;
        public static string PROP_DATETIME_FIRSTWEEKDAYNAME = "First Weekday Name"  ;
        public static string PROP_DATETIME_FIRSTWEEKOFYEARNUMBER = "First Week of Year Number"  ;
        public static string PROP_DATETIME_MIDNIGHT24 = "Midnight 24"  ;

        /// <summary>
        /// AM 1 / PM 1 hold the pair used by the one-character marker code 'T', and AM 2 / PM 2
        /// hold the pair for the two-character code 'U'; index 0 of each pair is the morning
        /// marker.
        /// </summary>
        public static string PROP_DATETIME_AM1 = "AM 1"  ;
        public static string PROP_DATETIME_PM1 = "PM 1"  ;
        public static string PROP_DATETIME_AM2 = "AM 2"  ;
        public static string PROP_DATETIME_PM2 = "PM 2"  ;
        /// <summary>
        /// These base names end in a space because a 1-based index is appended to them, giving
        /// names such as "Weekday 1" for Sunday or "1CharHour 24" for hour 23.
        /// </summary>
        public static string PROP_DATETIME_1CHARWEEKDAYBASE = "1CharWeekday "  ;
        public static string PROP_DATETIME_3CHARWEEKDAYBASE = "3CharWeekday "  ;
        public static string PROP_DATETIME_WEEKDAYBASE = "Weekday "  ;
        public static string PROP_DATETIME_1CHARMONTHBASE = "1CharMonth "  ;
        public static string PROP_DATETIME_3CHARMONTHBASE = "3CharMonth "  ;
        public static string PROP_DATETIME_MONTHBASE = "Month "  ;
        /// <summary>
        /// A string of per-day characters; the 'H' code prints its n-th character for day n of the
        /// month.
        /// </summary>
        public static string PROP_DATETIME_1CHARDAYSTRING = "1CharDayString"  ;
        public static string PROP_DATETIME_1CHARHOURBASE = "1CharHour "  ;
        /// <summary>
        /// Each flag selects a group of numeric codes that go through ReplaceDigit: the date flag
        /// covers A B C E I N X, the week flag covers J and M, and the time flag covers P Q R S.
        /// </summary>
        public static string PROP_DATETIME_DATEDIGITREPLACE = "Enable Date Digit Replacement"  ;
        public static string PROP_DATETIME_WEEKDIGITREPLACE = "Enable Week Digit Replacement";
        public static string PROP_DATETIME_TIMEDIGITREPLACE = "Enable Time Digit Replacement"  ;
        /// <summary>
        /// Unlike the name families, the digit names use a 0-based index, "Digit 0" to "Digit 9",
        /// so the index equals the digit it replaces.
        /// </summary>
        public static string PROP_DATETIME_DIGITBASE = "Digit "  ;
        public static string PROP_DATETIME_HOLDDATETIME = "Hold Date Time";
        public static string PROP_DATETIME_DISPLAYLEADINGSECONDS = "Display Leading Seconds During Print Time";

        /// <summary>
        /// The fixed property names that GetValidPropertyNameList adds in one step; the indexed
        /// families (months, weekdays, hours, digits) are added there in loops.
        /// </summary>
        protected static string[] DatetimePropertyList =
                {
                PROP_FORMAT ,
                PROP_DATETIME_STARTOFDAY ,
                PROP_DATETIME_OFFSET ,
                PROP_DATETIME_MONTHOFFSET ,
                PROP_DATETIME_SECONDOFFSET ,
                PROP_DATETIME_FIRSTWEEKDAYNUMBER ,
                PROP_DATETIME_FIRSTWEEKDAYNAME ,
                PROP_DATETIME_FIRSTWEEKOFYEARNUMBER ,
                PROP_DATETIME_MIDNIGHT24 ,
                PROP_DATETIME_1CHARDAYSTRING ,
                
                PROP_DATETIME_AM1 ,
                PROP_DATETIME_PM1 ,
                PROP_DATETIME_AM2 ,
                PROP_DATETIME_PM2 
                } ;

        /// <summary>
        /// Each table starts as null and is filled by InitializeDefaultData from the static
        /// constructor, so the getters and Reset can read them from the first instance on.
        /// </summary>
        public static string[] Default1CharWeekdays = null;
        public static string[] Default1CharMonths = null;
        public static string[] Default1CharHours = null;
        public static string[] Default3CharWeekdays = null;
        public static string[] Default3CharMonths = null;
        public static string[] DefaultWeekdays = null;
        public static string[] DefaultMonths = null;
        public static string[] Default1CharAMPMs = null;
        public static string[] Default2CharAMPMs = null;
        public static string[] DefaultTimeDigits = null;

        /// <summary>
        /// Upper-case copies of the tables above, made with ToUpperInvariant; for the letter and
        /// digit tables their content matches the originals, but they are separate arrays.
        /// </summary>
        public static string[] Default1CharWeekdaysUCase = null;
        public static string[] Default1CharMonthsUCase = null;
        public static string[] Default1CharHourUCase = null;
        public static string[] Default3CharWeekdaysUCase = null;
        public static string[] Default3CharMonthsUCase = null;
        public static string[] DefaultMonthsUCase = null;
        public static string[] DefaultWeekdaysUCase = null;
        public static string[] DefaultTimeDigitsUCase = null;

        /// <summary>
        /// The only upper-case letters a Windows-style format may contain. Date letters must not
        /// appear in a time-only format, time letters must not appear in a date-only one, and any
        /// other upper-case letter is stripped by RemoveInvalidWindowsFormatLetters.
        /// </summary>
        public static string WindowsFormatDateLetters = "YMDWKJX";
        public static string WindowsFormatTimeLetters= "HNSOA";
        /// <summary>
        /// Preset date formats offered by GetWindowsFormatDateList. Each converts to a printer code
        /// through WindowsFormatToPrinterCode, for example "YYYY-MM-DD" becomes "C-E-I" and "WWW
        /// MMM DD, 'YY" becomes "L F I, 'B".
        /// </summary>
        public static string[] WindowsFormatDateStringList = { 
                                                                 "DD-MM-YYYY", 
                                                                 "DD/MM/YYYY" , 
                                                                 "DD.MM.YYYY" ,  
                                                                 "MM-DD-YYYY", 
                                                                 "MM/DD/YYYY" , 
                                                                 "MMM DD, YYYY", 
                                                                 "MM-DD-YY" , 
                                                                 "MM/DD/YY" , 
                                                                 "MMM DD, 'YY", 
                                                                 "WWW MMM DD, YYYY", 
                                                                 "WWW MMM DD, 'YY", 
                                                                 "YYYY-MM-DD", 
                                                                 "YYYY/MM/DD", 
                                                                 "JJ",
                                                                 "JJJ",
                                                                 "K",
                                                                 "M",
                                                                 "WW"
                                                             } ;

        /// <summary>
        /// Preset time formats; "H:NN AA" converts to "P:R U" and the single "O" to the
        /// one-character hour code "O".
        /// </summary>
        public static string[] WindowsFormatTimeStringList = {   "HH:NN",  
                                                              "H:NN",  
                                                              "H:NN AA",  
                                                              "HH:NN:SS",  
                                                              "H:NN:SS" , 
                                                              "H:NN:SS AA" ,                                                               
                                                              "H AA",
                                                             "O"  
                                                             } ;

        /// <summary>
        /// The invariant culture's calendar is used so that weekday and week-of-year numbers do not
        /// change with the culture of the machine running the code.
        /// </summary>
        private static Calendar _invariantCultureCalendar = CultureInfo.InvariantCulture.Calendar;

        /// <summary>
        /// DateTime.MinValue is the marker for "no pinned time", so GetCurrentDateTime reads
        /// DateTime.Now instead.
        /// </summary>
        DateTime _currentDateTime = DateTime.MinValue;

        // The default tables are read by Reset and the settings before any editor fills them.
        static DatetimeElementModel()
            {
            InitializeDefaultData();
            }

        /// <summary>
        /// Protected parameterless constructor; it sets nothing beyond what the base parameterless
        /// constructor does.
        /// </summary>
        protected DatetimeElementModel()
            {
            }

        /// <summary>
        /// Hands the printhead data to the base; PrintheadData is later read for preview values and
        /// the data source.
        /// </summary>
        public DatetimeElementModel(MessageModel.PrintheadData printheadData)
            :
            base(printheadData)
            {
            }       

        /// <summary>
        /// Fills every default table on the first call only. All arrays are assigned together
        /// inside one branch, so the null check on Default1CharWeekdays is enough to make later
        /// calls do nothing.
        /// </summary>
        public static void InitializeDefaultData()
            {
            if (Default1CharWeekdays == null)
                {
                Default1CharWeekdays = new string[7];
                Default1CharMonths = new string[12];
                Default1CharHours = new string[24];
                Default3CharWeekdays= new string[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat"} ;
                Default3CharMonths= new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"} ;
                DefaultWeekdays= new string[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday"} ;
                DefaultMonths= new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"} ;
            
                // Walks the 26 letters A–Z and gives each table the prefix of the alphabet that
                // fits its length: weekdays get A–G, months A–L and hours A–X.
                char initializedChar = 'A' ;
                for(int i = 0 ; i < 26 ; i++)
                    {
                    char tempChar = initializedChar ;
                    initializedChar = (char)(initializedChar + 1) ;
                    string strChar = new string(tempChar, 1) ;
                    if (i < Default1CharWeekdays.Length)
                        Default1CharWeekdays[i] = strChar ;
                    if (i < Default1CharMonths.Length)
                        Default1CharMonths[i] = strChar ;
                    if (i < Default1CharHours.Length)
                        Default1CharHours[i] = strChar ;
                    }
                Default1CharAMPMs = new string[] {"A", "P" } ;      // Important:  don't change since these are fixed printer commands
                Default2CharAMPMs = new string[] {"AM", "PM" } ;
                // The digits "0" to "9", stored so that the array index equals the digit value, as
                // ReplaceDigit expects.
                DefaultTimeDigits = new string[10] ;
                for (int i = 0 ; i < 10 ; i++)
                    {
                    DefaultTimeDigits[i] = i.ToString() ;
                    }

                Default1CharWeekdaysUCase = MakeUpperCase(Default1CharWeekdays) ;
                Default1CharMonthsUCase = MakeUpperCase(Default1CharMonths) ;
                Default1CharHourUCase = MakeUpperCase(Default1CharHours) ;
                Default3CharWeekdaysUCase = MakeUpperCase(Default3CharWeekdays) ;
                Default3CharMonthsUCase = MakeUpperCase(Default3CharMonths) ;
                DefaultMonthsUCase = MakeUpperCase(DefaultMonths) ;
                DefaultWeekdaysUCase = MakeUpperCase(DefaultWeekdays) ;
                DefaultTimeDigitsUCase = MakeUpperCase(DefaultTimeDigits) ;
                }
            }

        /// <summary>
        /// Returns a new array of the same length with each entry upper-cased; the input array is
        /// left unchanged, and a null entry would throw.
        /// </summary>
        private static string[] MakeUpperCase(string[] originalData)
            {
            string[] modData = new string[originalData.Length] ;
            for (int i = 0 ; i < originalData.Length ; i++)
                {
                modData[i] = originalData[i].ToUpperInvariant() ;
                }
            return modData;
            }

        /// <summary>
        /// Returns true for any lower-case letter (in any script), any digit, and any upper-case
        /// A–Z that is in neither letter set; punctuation, spaces and apostrophes return false so
        /// they survive as separators. For example 'Q' and 'y' are invalid, while 'D', '/' and ':'
        /// are kept.
        /// </summary>
        public static bool IsInvalidWindowsFormatLetter(char ch)
            {
            string s = WindowsFormatDateLetters + WindowsFormatTimeLetters;
            if (char.IsLower(ch) || char.IsDigit(ch) || ch >= 'A' && ch <= 'Z' && WindowsFormatDateLetters.IndexOf(ch) < 0 && WindowsFormatTimeLetters.IndexOf(ch) < 0)
                return true;
            else 
                return false;
            }

        /// <summary>
        /// Tests the Windows-letter form, not printer codes; IsDateOnly(string) below does the
        /// printer-code test. The method returns true when no time letter (H N S O A) occurs, so an
        /// empty string counts as date-only.
        /// </summary>
        public static bool IsDateOnlyElementFormat(string windowsFormat)
            {
            for (int i = 0; i < windowsFormat.Length; i++)
                {
                if (WindowsFormatTimeLetters.IndexOf(windowsFormat[i]) >= 0)
                    return false;
                }
            return true;
            }

        /// <summary>
        /// Mirror of IsDateOnlyElementFormat: true when no date letter (Y M D W K J X) occurs, and
        /// true for an empty string.
        /// </summary>
        public static bool IsTimeOnlyElementFormat(string windowsFormat)
            {
            for (int i = 0; i < windowsFormat.Length; i++)
                {
                if (WindowsFormatDateLetters.IndexOf(windowsFormat[i]) >= 0)
                    return false;
                }
            return true;
            }

        /// <summary>
        /// "HH" alone means a 24-hour hour; "HHH" is excluded because conversion splits it into
        /// "HH" plus "H", a 24-hour and a 12-hour hour. Since "HHHH" also contains "HHH", it
        /// returns false too.
        /// </summary>
        public static bool Contains24HourDay(string windowsFormat)
            {
            return (windowsFormat.Contains("HH") && !windowsFormat.Contains("HHH"));
            }


        /// <summary>
        /// Builds a new sorted array each call, so the static preset list is never changed. An
        /// extra format is upper-cased and added only when it is not already present, so a custom
        /// format loaded from a message can appear in the picker alongside the presets.
        /// </summary>
        public static string[] GetWindowsFormatDateList(string formatToAdd = null)
            {
            List<string> stringList = new List<string> ();
            stringList.AddRange (WindowsFormatDateStringList);
            if (!string.IsNullOrEmpty (formatToAdd))
                {
                string modFormat = formatToAdd.ToUpper () ;
                if (stringList.IndexOf (modFormat) < 0)
                        stringList.Add (modFormat) ;
                }
            stringList.Sort();
            return stringList.ToArray();
            }

        /// <summary>
        /// Same as GetWindowsFormatDateList but for the time presets; an extra format is added
        /// upper-cased and only once.
        /// </summary>
        public static string[] GetWindowsFormatTimeList(string formatToAdd = null)
            {
            List<string> stringList = new List<string>();
            stringList.AddRange(WindowsFormatTimeStringList);
            if (!string.IsNullOrEmpty(formatToAdd))
                {
                string modFormat = formatToAdd.ToUpper();
                if (stringList.IndexOf(modFormat) < 0)
                    stringList.Add(modFormat);
                }
            stringList.Sort();
            return stringList.ToArray();
            }

        /// <summary>
        /// Moves the time of day onto one fixed calendar day, so two results compare by time of day
        /// alone.
        /// </summary>
        public static DateTime GetTimePartOfDateTime(DateTime dt)
            {
            return new DateTime(2000, 1, 1) + dt.TimeOfDay;
            }


        /// <summary>
        /// The TimeSpan is added to the same fixed day, so a span of 25 hours lands at 01:00 on the
        /// following day rather than wrapping.
        /// </summary>
        public static DateTime GetTimePartOfDateTime(TimeSpan ts)
            {
            return new DateTime(2000, 1, 1) + ts;
            }



        /// <summary>
        /// Walks from the end so that each Remove shifts only characters already checked; walking
        /// forward would skip the character after each removal.
        /// </summary>
        public static string RemoveInvalidWindowsFormatLetters(string rawWindowsFormat)
            {
            StringBuilder newFormat = new StringBuilder(rawWindowsFormat);
            for (int i = newFormat.Length - 1; i >= 0; i--)
                {
                if (IsInvalidWindowsFormatLetter(newFormat[i]))
                    newFormat.Remove(i, 1);
                }
            return newFormat.ToString();
            }


        /// <summary>
        /// Turns a Windows-letter format into printer code. It cleans the input first, then
        /// repeatedly takes the longest run of one repeated letter (at most four), maps it through
        /// the table and, when the run has no mapping, backs off one letter at a time until it
        /// finds one.
        /// </summary>
        public static string WindowsFormatToPrinterCode(string rawWindowsFormat)
            {
            // Lower-case letters are removed here, not upper-cased, so a lower-case "dd"
            // disappears from the result; callers that need letters kept must upper-case the
            // format first.
            string modateWindowsFormat = RemoveInvalidWindowsFormatLetters(rawWindowsFormat);
            
            StringBuilder printerCode = new StringBuilder();
            string currentToken;
            string printerToken = String.Empty;
            for (int i = 0; i < modateWindowsFormat.Length; i++)
                {
                char ch = modateWindowsFormat[i];
                int j = i;
                // The run is capped at four characters, so "YYYYY" becomes "YYYY" (C) followed by
                // a separate "Y" (A).
                while (i < modateWindowsFormat.Length && ch == modateWindowsFormat[i] && (i - j) < 4)
                    i++;

                // currentToken spans from j to the first character past the run; i is now one past
                // the token.
                currentToken = modateWindowsFormat.Substring(j, i - j);
                bool foundToken = false ;
                // Back-off loop: when the run has no mapping, it shrinks by one letter and i steps
                // back so the dropped letter is read again as the start of the next token. For
                // example "YYY" tries "YYY", then "YY" matches 'B', and the last "Y" becomes 'A',
                // giving "BA".
                while (currentToken.Length >= 1 && !foundToken)
                    {
                    foundToken = true;
                    printerToken = String.Empty;
                    switch (currentToken)
                        {
	                    case "Y":       printerToken = "A" ;  break ;
                        case "YY":      printerToken = "B" ;  break ;
	                    case "YYYY":    printerToken = "C" ;  break ;
	                    case "M":       printerToken = "D" ;  break ;
	                    case "MM":      printerToken = "E" ;  break ;
	                    case "MMM":     printerToken = "F" ;  break ;
	                    case "MMMM":    printerToken = "G" ;  break ;
	                    case "D":       printerToken = "H" ;  break ;
	                    case "DD":      printerToken = "I" ;  break ;
	                    case "W":       printerToken = "J" ;  break ;   
                        case "K":       printerToken = "K" ;  break ;
	                    case "WWWW":    printerToken = "W" ;  break ;
                        case "WWW":     printerToken = "L" ;  break ;
                        case "WW":      printerToken = "M" ;  break ;
                        case "JJJ":     printerToken = "N" ;  break ;
                        case "JJ":      printerToken = "X" ;  break ;
	                    case "O":       printerToken = "O" ;  break ;
	                    case "H":       printerToken = "P" ;  break ;
	                    case "HH":      printerToken = "Q" ;  break ;
	                    case "NN":      printerToken = "R" ;  break ;
	                    case "SS":      printerToken = "S" ;  break ;
	                    case "A":       printerToken = "T" ;  break ;
	                    case "AA":      printerToken = "U" ;  break ;
                        // A single character with no mapping, such as '/', ':', ' ' or an
                        // apostrophe, is copied unchanged. Longer unmapped runs set foundToken to
                        // false so the loop shrinks them; because every one-character token ends
                        // the loop, it always terminates.
                        default:        foundToken = false ;
                            if (currentToken.Length == 1)
                                {
                                printerToken = currentToken;
                                foundToken = true;
                                }
                            break;
                        }
                    if (!foundToken)
                        {
                        i--;
                        currentToken = currentToken.Substring(0, currentToken.Length - 1);
                        }
                    }
                // printerToken holds the code of the last token tried, which is the one that
                // matched.
                printerCode.Append(printerToken);
                // i stands after the token here; step back one so that the loop's i++ lands on
                // the next letter instead of skipping it (the separator in "DD/MM").
                i--;
                }
            // Worked example: "DD/MM/YYYY" reads "DD"→I, "/", "MM"→E, "/", "YYYY"→C and returns
            // "I/E/C".
            return printerCode.ToString();
            }

        /// <summary>
        /// Inverse of WindowsFormatToPrinterCode. Each printer code letter expands to its letter
        /// run and every other character is copied, so the Reset default "E/I/C Q:R:S" shows as
        /// "MM/DD/YYYY HH:NN:SS". The preset formats come back unchanged after a round trip.
        /// </summary>
        public static string PrinterCodeToWindowsFormat(string printerCode)
            {
            StringBuilder windowsFormat = new StringBuilder();
            string currentToken;
            for (int i = 0; i < printerCode.Length; i++)
                {
                switch (printerCode[i])
                    {
                    case 'A':       currentToken = "Y" ;  break ;
                    case 'B':       currentToken = "YY" ;  break ;
                    case 'C':       currentToken = "YYYY" ;  break ;
	                case 'D':       currentToken = "M" ;  break ;
                    case 'E':       currentToken = "MM" ;  break ;
                    case 'F':       currentToken = "MMM" ;  break ;
                    case 'G':       currentToken = "MMMM" ;  break ;
	                case 'H':       currentToken = "D" ;  break ;
                    case 'I':       currentToken = "DD" ;  break ;
                    case 'J':       currentToken = "W" ;  break ;
                    case 'K':       currentToken = "K" ;  break ;
	                case 'L':       currentToken = "WWW" ;  break ;
	                case 'M':       currentToken = "WW" ;  break ;
                    case 'N':       currentToken = "JJJ" ;  break ;
	                case 'O':       currentToken = "O" ;  break ;
	                case 'P':       currentToken = "H" ;  break ;
	                case 'Q':       currentToken = "HH" ;  break ;
	                case 'R':       currentToken = "NN" ;  break ;
	                case 'S':       currentToken = "SS" ;  break ;
                    case 'T':       currentToken = "A" ;  break ;
	                case 'U':       currentToken = "AA" ;  break ;
                    case 'W':       currentToken = "WWWW"; break;
                    case 'X':       currentToken = "JJ"; break;
                    default:        currentToken = printerCode.Substring(i, 1);  break ;
                    }
                windowsFormat.Append(currentToken) ;
                }
            return windowsFormat.ToString();
            }


        /// <summary>
        /// True only when every character is one of the numeric codes; any separator or name code
        /// such as 'F' makes it false, so "I/E/C" is not numeric while "IEC" is. An empty string
        /// returns true.
        /// </summary>
        public static bool IsNumericFormat(string format)
            {
            // These are the codes that print digits only: year, month and day numbers, weekday
            // number, week number, day of year, days remaining, and the 12- and 24-hour hours,
            // minutes and seconds.
            string numericString = "ABCEIJMNPQRSX" ;
            foreach (char ch in format)
                {
                if (numericString.IndexOf(ch) < 0)
                    return false ;
                }
            return true ;
            }


        /// <summary>
        /// Maps each digit d to replacement[d], or keeps d when the table has fewer than d+1
        /// entries. Characters outside '0'–'9' do not reach the result; the callers here pass only
        /// the output of ToString on non-negative numbers.
        /// </summary>
        static string ReplaceDigit(string digitData, string[] replacement)
            {
            StringBuilder result = new StringBuilder() ;
            foreach (char digit in digitData)
                {
                if (digit >= '0' && digit <= '9')
                    {
                    int charValue = digit - '0';
                    if (charValue < replacement.Length)
                        {
                        result.Append(replacement[charValue]) ;
                        }
                    else
                        {
                        result.Append(digit) ;
                        }
                    }
                }
            return result.ToString();
            }


        /// <summary>
        /// ISO 8601 week number. The invariant calendar's FirstFourDayWeek rule disagrees with ISO
        /// for Monday to Wednesday near the end of December, so those days are moved three days
        /// forward into the same ISO week before asking. A Monday on the 31st of December then
        /// reads as week 1 of the next year, as ISO requires.
        /// </summary>
        static int GetIso8601WeekOfYear(DateTime date)
            {
            DayOfWeek day = _invariantCultureCalendar.GetDayOfWeek(date);
            if ((int)day >= (int)DayOfWeek.Monday && (int)day <= (int)DayOfWeek.Wednesday)
                {
                date = date.AddDays(3);
                }

            // Return the week of our adjusted day
            return _invariantCultureCalendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            }


        /// <summary>
        /// Monday selects the ISO rule. Any other day, not only Sunday, uses the first-day rule
        /// with weeks starting on Sunday, so the week containing the 1st of January is always week
        /// 1.
        /// </summary>
        static int GetWeekOfYear(DateTime date, DayOfWeek dayOfWeek)
            {
            int weekOfYear = 0 ;
            if (dayOfWeek == DayOfWeek.Monday)
                {
                weekOfYear = GetIso8601WeekOfYear(date);
                }
            else
                {
                weekOfYear = _invariantCultureCalendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                }
            return weekOfYear;
            }

        /// <summary>
        /// Setting a fixed value makes the real-data preview and offset parsing use that moment;
        /// ResetCurrentDateTime returns to the live clock.
        /// </summary>
        public DateTime CurrentDateTime
            {
            get { return _currentDateTime; }
            set { _currentDateTime = value; }
            }

        public void ResetCurrentDateTime()
            {
            CurrentDateTime = DateTime.MinValue;
            }

        /// <summary>
        /// Returns the pinned time, or DateTime.Now when nothing is pinned; every preview and the
        /// date-string offset parse go through this.
        /// </summary>
        private DateTime GetCurrentDateTime()
            {
            return _currentDateTime == DateTime.MinValue
                               ? DateTime.Now
                               : _currentDateTime;
            }

        /// <summary>
        /// Adds the 14 fixed names, 12 names for each of the three month tables, 7 for each of the
        /// three weekday tables, 24 hour names, the three replacement flags and Digit 0–9, which is
        /// 108 names on top of the base list.
        /// </summary>
        protected override void GetValidPropertyNameList(List<string> nameList)
            {
            base.GetValidPropertyNameList(nameList);
            nameList.AddRange(DatetimePropertyList);
            for (int i = 1 ; i <= 12 ; i++)
                nameList.Add(PROP_DATETIME_1CHARMONTHBASE + i.ToString()) ;
            for (int i = 1 ; i <= 12 ; i++)
                nameList.Add(PROP_DATETIME_3CHARMONTHBASE + i.ToString()) ;
            for (int i = 1 ; i <= 12 ; i++)
                nameList.Add(PROP_DATETIME_MONTHBASE + i.ToString()) ;
            for (int i = 1 ; i <= 7 ; i++)
                nameList.Add(PROP_DATETIME_1CHARWEEKDAYBASE + i.ToString()) ;
            for (int i = 1 ; i <= 7 ; i++)
                nameList.Add(PROP_DATETIME_3CHARWEEKDAYBASE + i.ToString()) ;
            for (int i = 1 ; i <= 7 ; i++)
                nameList.Add(PROP_DATETIME_WEEKDAYBASE + i.ToString()) ;
            for (int i = 1; i <= 24 ; i++)
                nameList.Add(PROP_DATETIME_1CHARHOURBASE + i.ToString()) ;
            nameList.Add(PROP_DATETIME_DATEDIGITREPLACE);
            nameList.Add(PROP_DATETIME_WEEKDIGITREPLACE) ;
            nameList.Add(PROP_DATETIME_TIMEDIGITREPLACE) ;
            for (int i = 0; i <= 9; i++)
                nameList.Add(PROP_DATETIME_DIGITBASE + i.ToString()) ;
            }

        /// <summary>
        /// Holds printer codes, not Windows letters; an empty value makes IsEmpty true.
        /// </summary>
        public string Format
            {
            get { return _properties.GetProperty(PROP_FORMAT, string.Empty); }
            set { SetProperty(PROP_FORMAT, value); }
            }

        public int Offset
            {
            get { return _properties.GetIntProperty(PROP_DATETIME_OFFSET, 0); }
            set { SetProperty(PROP_DATETIME_OFFSET, value); }
            }

        /// <summary>
        /// Applied with AddMonths after the day offset, so the day of the month is clamped to the
        /// length of the target month.
        /// </summary>
        public int MonthOffset      // In number of months
            {
            get { return _properties.GetIntProperty(PROP_DATETIME_MONTHOFFSET, 0); }
            set { SetProperty(PROP_DATETIME_MONTHOFFSET, value); }
            }

        public int SecondOffset 
            {
            get { return _properties.GetIntProperty(PROP_DATETIME_SECONDOFFSET, 0); }
            set { SetProperty(PROP_DATETIME_SECONDOFFSET, value); }
            }

        /// <summary>
        /// A missing or unparsable value falls back to midnight on a fixed day; only the hour and
        /// minute are used later. The setter stores "HH:mm", so any seconds in the assigned value
        /// are dropped.
        /// </summary>
        public DateTime StartOfDay
            {
            get
                {
                DateTime dt;
                string timeString = _properties.GetProperty(PROP_DATETIME_STARTOFDAY, string.Empty);
                if (!GeneralUtility.TryParseHourMinuteTime(timeString, out dt))
                    {
                    dt = new DateTime(2000, 1, 1, 0, 0, 0);
                    }
                return dt;
                }
            set { SetProperty(PROP_DATETIME_STARTOFDAY, value.ToString("HH:mm")); }
            }

        /// <summary>
        /// Affects only the 'Q' code: at exactly 00:00 of a minute it prints "24" instead of "00".
        /// </summary>
        public bool Midnight24
            {
            get { return _properties.GetBoolProperty(PROP_DATETIME_MIDNIGHT24, false); }
            set { SetProperty(PROP_DATETIME_MIDNIGHT24, value); }
            }
        
        /// <summary>
        /// The getter defaults to 0. The setter ignores any value other than 0 or 1 without error,
        /// although ValidateElementProperties accepts 0 to 6 in a property list. The value is added
        /// to the weekday index in the 'J' code, so numbering starts at that number.
        /// </summary>
        public int FirstWeekdayNumber
            {
            get { return _properties.GetIntProperty(PROP_DATETIME_FIRSTWEEKDAYNUMBER, 0); }
            set 
                { 
                if (value == 0 || value == 1)
                    {
                    SetProperty(PROP_DATETIME_FIRSTWEEKDAYNUMBER, value); 
                    }
                }
            }

        /// <summary>
        /// Compared case-insensitively against the full weekday names in FirstWeekday to pick the
        /// day each week starts on.
        /// </summary>
        public string FirstWeekdayName
            {
            get { return _properties.GetProperty(PROP_DATETIME_FIRSTWEEKDAYNAME, String.Empty); }
            set { SetProperty(PROP_DATETIME_FIRSTWEEKDAYNAME, value); }
            }

        /// <summary>
        /// Returns the index (0 = Sunday … 6 = Saturday) of the first full weekday name that
        /// matches FirstWeekdayName. That order equals DayOfWeek's numbering, so the index can be
        /// cast to DayOfWeek. A name that matches no entry, such as the abbreviation "Sun" written
        /// by Reset, gives 0.
        /// </summary>
        int FirstWeekday
            {
            get
                {
                string fwk = FirstWeekdayName ;
                string[] weekdays = GetWeekdays();
                for (int i = 0 ; i < weekdays.Length ; i++)
                    {
                    if (fwk.Equals(weekdays[i], StringComparison.OrdinalIgnoreCase))
                        return i ;
                    }
                return 0 ;
                }
            }

        /// <summary>
        /// Defaults to 1; the setter accepts only 0 or 1. With 0, the 'M' code prints one less than
        /// the computed week, so the first week shows as 00.
        /// </summary>
        public int FirstWeekofYearNumber
            {
            get { return _properties.GetIntProperty(PROP_DATETIME_FIRSTWEEKOFYEARNUMBER, 1) ; }
            set
                {
                if (value == 0 || value == 1)
                    {
                    SetProperty(PROP_DATETIME_FIRSTWEEKOFYEARNUMBER, value) ;
                    }
                }
            }

        /// <summary>
        /// The characters of this string stand for days 1, 2, 3, … of the month. When it is empty,
        /// 'H' falls back to letters and digits.
        /// </summary>
        public string Custom1CharDayString
            {
            get { return _properties.GetProperty(PROP_DATETIME_1CHARDAYSTRING, String.Empty) ; }
            set { _properties.SetProperty(PROP_DATETIME_1CHARDAYSTRING, value) ; }
            }



        /// <summary>
        /// Starts from a copy of the defaults and overrides each entry whose "1CharWeekday n"
        /// property exists (null means unset). The returned array is new, so callers can change it
        /// without touching the static defaults.
        /// </summary>
        public string[] Get1CharWeekdays()
            {
            string[] weekday = new string[Default1CharWeekdays.Length] ;
            Default1CharWeekdays.CopyTo(weekday, 0) ;
            for (int i = 0; i < weekday.Length; i++)
                {
                string custWeekday = _properties.GetProperty(PROP_DATETIME_1CHARWEEKDAYBASE + (i + 1).ToString()) ;
                if (custWeekday != null)
                    weekday[i] = custWeekday ;
                }
            return weekday ;
            }

        /// <summary>
        /// Writes at most seven names, 1-based, in one SetProperties call; entries past the seventh
        /// are ignored.
        /// </summary>
        public void Set1CharWeekdays(string[] weekday)
            {
            PropertyList propertyList = new PropertyList() ;
            for (int i = 0; i < weekday.Length && i < 7; i++)
                {
                propertyList.SetProperty(PROP_DATETIME_1CHARWEEKDAYBASE + (i + 1).ToString(), weekday[i]) ;
                }
            SetProperties(propertyList) ;
            }


        /// <summary>
        /// Same overlay as Get1CharWeekdays, using the three-letter defaults Sun … Sat and the
        /// "3CharWeekday n" names; this table feeds the 'L' code.
        /// </summary>
        public string[] Get3CharWeekdays()
            {
            string[] weekday = new string[Default3CharWeekdays.Length];
            Default3CharWeekdays.CopyTo(weekday, 0);
            for (int i = 0; i < weekday.Length; i++)
                {
                string custWeekday = _properties.GetProperty(PROP_DATETIME_3CHARWEEKDAYBASE + (i + 1).ToString());
                if (custWeekday != null)
                    weekday[i] = custWeekday;
                }
            return weekday;
            }

        /// <summary>
        /// Writes up to seven three-letter names in one SetProperties call; extra entries are
        /// ignored.
        /// </summary>
        public void Set3CharWeekdays(string[] weekday)
            {
            PropertyList propertyList = new PropertyList();
            for (int i = 0; i < weekday.Length && i < 7; i++)
                {
                propertyList.SetProperty(PROP_DATETIME_3CHARWEEKDAYBASE + (i + 1).ToString(), weekday[i]);
                }
            SetProperties(propertyList);
            }

        /// <summary>
        /// Full weekday names in Sunday-first order; this table feeds the 'W' code and is the list
        /// FirstWeekday matches FirstWeekdayName against.
        /// </summary>
        public string[] GetWeekdays()
            {
            string[] weekday = new string[DefaultWeekdays.Length];
            DefaultWeekdays.CopyTo(weekday, 0);
            for (int i = 0; i < weekday.Length; i++)
                {
                string custWeekday = _properties.GetProperty(PROP_DATETIME_WEEKDAYBASE + (i + 1).ToString());
                if (custWeekday != null)
                    weekday[i] = custWeekday;
                }
            return weekday;
            }

        /// <summary>
        /// Writes up to seven full names; changing them also changes which FirstWeekdayName is
        /// recognised.
        /// </summary>
        public void SetWeekdays(string[] weekday)
            {
            PropertyList propertyList = new PropertyList();
            for (int i = 0; i < weekday.Length && i < 7; i++)
                {
                propertyList.SetProperty(PROP_DATETIME_WEEKDAYBASE + (i + 1).ToString(), weekday[i]);
                }
            SetProperties(propertyList);
            }

        /// <summary>
        /// Twelve entries, index 0 for January, taken from "1CharMonth 1" to "1CharMonth 12"; this
        /// table feeds the 'D' code.
        /// </summary>
        public string[] Get1CharMonths()
            {
            string[] month = new string[Default1CharMonths.Length];
            Default1CharMonths.CopyTo(month, 0);
            for (int i = 0; i < month.Length; i++)
                {
                string custMonth = _properties.GetProperty(PROP_DATETIME_1CHARMONTHBASE + (i + 1).ToString());
                if (custMonth != null)
                    month[i] = custMonth;
                }
            return month;
            }

        /// <summary>
        /// Writes up to twelve names in one SetProperties call; entries past the twelfth are
        /// ignored.
        /// </summary>
        public void Set1CharMonths(string[] month)
            {
            PropertyList propertyList = new PropertyList();
            for (int i = 0; i < month.Length && i < 12; i++)
                {
                propertyList.SetProperty(PROP_DATETIME_1CHARMONTHBASE + (i + 1).ToString(), month[i]);
                }
            SetProperties(propertyList);
            }

        /// <summary>
        /// Three-letter month names for the 'F' code, overlaid on the Jan … Dec defaults.
        /// </summary>
        public string[] Get3CharMonths()
            {
            string[] month = new string[Default3CharMonths.Length];
            Default3CharMonths.CopyTo(month, 0);
            for (int i = 0; i < month.Length; i++)
                {
                string custMonth = _properties.GetProperty(PROP_DATETIME_3CHARMONTHBASE + (i + 1).ToString());
                if (custMonth != null)
                    month[i] = custMonth;
                }
            return month;
            }

        /// <summary>
        /// Writes up to twelve three-letter month names; extra entries are ignored.
        /// </summary>
        public void Set3CharMonths(string[] month)
            {
            PropertyList propertyList = new PropertyList();
            for (int i = 0; i < month.Length && i < 12; i++)
                {
                propertyList.SetProperty(PROP_DATETIME_3CHARMONTHBASE + (i + 1).ToString(), month[i]);
                }
            SetProperties(propertyList);
            }

        /// <summary>
        /// Full month names for the 'G' code, overlaid on January … December.
        /// </summary>
        public string[] GetMonths()
            {
            string[] month = new string[DefaultMonths.Length];
            DefaultMonths.CopyTo(month, 0);
            for (int i = 0; i < month.Length; i++)
                {
                string custMonth = _properties.GetProperty(PROP_DATETIME_MONTHBASE + (i + 1).ToString());
                if (custMonth != null)
                    month[i] = custMonth;
                }
            return month;
            }

        /// <summary>
        /// Writes up to twelve full month names in one SetProperties call.
        /// </summary>
        public void SetMonths(string[] month)
            {
            PropertyList propertyList = new PropertyList();
            for (int i = 0; i < month.Length && i < 12; i++)
                {
                propertyList.SetProperty(PROP_DATETIME_MONTHBASE + (i + 1).ToString(), month[i]);
                }
            SetProperties(propertyList);
            }

        /// <summary>
        /// Twenty-four entries: index h is the character for hour h (0–23), stored as "1CharHour
        /// h+1". The 'O' code indexes this table by the hour.
        /// </summary>
        public string[] Get1CharHours()
            {
            string[] hour = new string[Default1CharHours.Length];
            Default1CharHours.CopyTo(hour, 0);
            for (int i = 0; i < hour.Length; i++)
                {
                string custHour1Char = _properties.GetProperty(PROP_DATETIME_1CHARHOURBASE + (i + 1).ToString());
                if (custHour1Char != null)
                    hour[i] = custHour1Char;
                }
            return hour;
            }

        /// <summary>
        /// Writes up to 24 hour characters; entries past the 24th are ignored.
        /// </summary>
        public void Set1CharHours(string[] hour1Char)
            {
            PropertyList propertyList = new PropertyList();
            for (int i = 0; i < hour1Char.Length && i < 24; i++)
                {
                propertyList.SetProperty(PROP_DATETIME_1CHARHOURBASE + (i + 1).ToString(), hour1Char[i]);
                }
            SetProperties(propertyList);
            }

        /// <summary>
        /// Index 0 is the morning marker and index 1 the afternoon marker; each is overridden on
        /// its own when its property exists.
        /// </summary>
        public string[] Get1CharAMPM()
            {
            string[] ampm = new string[Default1CharAMPMs.Length];
            Default1CharAMPMs.CopyTo(ampm, 0);
            if (_properties.GetProperty(PROP_DATETIME_AM1) != null)
                ampm[0] = _properties.GetProperty(PROP_DATETIME_AM1);
            if (_properties.GetProperty(PROP_DATETIME_PM1) != null)
                ampm[1] = _properties.GetProperty(PROP_DATETIME_PM1);
            return ampm;
            }

        /// <summary>
        /// Reads entries 0 and 1 without checking the length, so the array must have at least two
        /// entries or an IndexOutOfRangeException is thrown.
        /// </summary>
        public void Set1CharAMPM(string[] ampm)
            {
            PropertyList propertyList = new PropertyList();
            propertyList.SetProperty(PROP_DATETIME_AM1, ampm[0]);
            propertyList.SetProperty(PROP_DATETIME_PM1, ampm[1]);
            SetProperties(propertyList);
            }

        /// <summary>
        /// Two-character AM/PM pair for the 'U' code, built the same way as Get1CharAMPM.
        /// </summary>
        public string[] Get2CharAMPM()
            {
            string[] ampm = new string[Default2CharAMPMs.Length];
            Default2CharAMPMs.CopyTo(ampm, 0);
            if (_properties.GetProperty(PROP_DATETIME_AM2) != null)
                ampm[0] = _properties.GetProperty(PROP_DATETIME_AM2);
            if (_properties.GetProperty(PROP_DATETIME_PM2) != null)
                ampm[1] = _properties.GetProperty(PROP_DATETIME_PM2);
            return ampm;
            }

        /// <summary>
        /// Needs at least two entries: index 0 becomes AM 2 and index 1 becomes PM 2.
        /// </summary>
        public void Set2CharAMPM(string[] ampm)
            {
            PropertyList propertyList = new PropertyList();
            propertyList.SetProperty(PROP_DATETIME_AM2, ampm[0]);
            propertyList.SetProperty(PROP_DATETIME_PM2, ampm[1]);
            SetProperties(propertyList);
            }

        /// <summary>
        /// These three flags are read-only here; SetTimeDigitReplacement is the way to change them.
        /// </summary>
        public bool EnableDateDigitReplacement
            {
            get { return _properties.GetBoolProperty(PROP_DATETIME_DATEDIGITREPLACE, false); }
            }

        public bool EnableWeekDigitReplacement
            {
            get { return _properties.GetBoolProperty(PROP_DATETIME_WEEKDIGITREPLACE, false); }
            }

        public bool EnableTimeDigitReplacement
            {
            get { return _properties.GetBoolProperty(PROP_DATETIME_TIMEDIGITREPLACE, false); }
            }
        
        /// <summary>
        /// Returns the ten replacement strings and reports the three group flags through the out
        /// parameters, so callers read everything about digit replacement in one call.
        /// </summary>
        public string[] GetTimeDigitReplacement(out bool enableDate, out bool enableWeek, out bool enableTime)
            {
            enableDate = EnableDateDigitReplacement;
            enableWeek = EnableWeekDigitReplacement;
            enableTime = EnableTimeDigitReplacement;
            return GetTimeDigitReplacement();
            }

        /// <summary>
        /// A missing or empty "Digit n" falls back to the default digit n, so clearing an entry
        /// restores plain digit output for it.
        /// </summary>
        string[] GetTimeDigitReplacement()
            {
            string[] digits = new string[DefaultTimeDigits.Length];
            for (int i = 0; i < digits.Length; i++)
                {
                digits[i] = _properties.GetProperty(PROP_DATETIME_DIGITBASE + i.ToString(), string.Empty);
                if (digits[i] == string.Empty)
                    digits[i] = DefaultTimeDigitsUCase[i];
                }
            return digits;
            }

        /// <summary>
        /// All three flags are always written. The digits are written only when exactly ten are
        /// given; null or any other length leaves the stored digit names as they are in this
        /// update.
        /// </summary>
        public void SetTimeDigitReplacement(string[] digits, bool enableDate, bool enableWeek, bool enableTime)
            {
            PropertyList propertyList = new PropertyList() ;
            propertyList.SetProperty(PROP_DATETIME_DATEDIGITREPLACE, enableDate);
            propertyList.SetProperty(PROP_DATETIME_WEEKDIGITREPLACE, enableWeek) ;
            propertyList.SetProperty(PROP_DATETIME_TIMEDIGITREPLACE, enableTime) ;
            if (digits != null && digits.Length == DefaultTimeDigits.Length)
                {
                for (int i = 0; i < digits.Length; i++)
                    {
                    propertyList.SetProperty(PROP_DATETIME_DIGITBASE + i.ToString(), digits[i]);
                    }
                }
            SetProperties(propertyList) ;
            }

        /// <summary>
        /// Stored, and compared in CheckSameSplitElement; nothing else in this class reads it.
        /// </summary>
        public bool HoldDateTime
            {
            get { return _properties.GetBoolProperty(PROP_DATETIME_HOLDDATETIME, false) ; }
            set { SetProperty(PROP_DATETIME_HOLDDATETIME, value); }
            }

        /// <summary>
        /// The printer shows the seconds while it prints a time (004 takes it from the global
        /// setting DisplaySecondsDuringPrintTime when it converts a message).
        /// </summary>
        public bool DisplayLeadingSecondsDuringPrintTime
            {
            get { return _properties.GetBoolProperty(PROP_DATETIME_DISPLAYLEADINGSECONDS, false); }
            set { SetProperty(PROP_DATETIME_DISPLAYLEADINGSECONDS, value); }
            }

    
        /// <summary>
        /// Tests the stored printer code; see the static overload for the rule.
        /// </summary>
        public bool IsDateOnly()
            {
            return IsDateOnly(Format);
            }

        public bool IsTimeOnly()
            {
            return IsTimeOnly(Format);
            }

        /// <summary>
        /// True when none of the time codes O–U occur. An empty format is both date-only and
        /// time-only.
        /// </summary>
        public static bool IsDateOnly(string format)
            {
            char[] timeChars = {'O','P','Q','R','S','T','U'} ;
            return (format.IndexOfAny(timeChars) < 0);
            }

        /// <summary>
        /// True when none of the listed date codes occur; the GetDisplayData_RealData and
        /// NormalizeElementProperties paths depend on this test.
        /// </summary>
        public static bool IsTimeOnly(string format)
            {
            char[] dateChars = {'A','B','C','D','E','F','G','H','I','J','K','L','M','N','X'} ;
            return (format.IndexOfAny(dateChars) < 0);
            }

        public override string ElementIdPrefix
            {
            get { return IdPrefix; }
            }

        /// <summary>
        /// A date/time element always renders as a single line.
        /// </summary>
        public override bool SupportMultiLine
            {
            get
                {
                return false ;
                }
            }

        /// <summary>
        /// The editor colour comes from the shared theme, not from a per-element setting.
        /// </summary>
        public override Color ForeColor
            {
            get { return PaintTheme.DatetimeElementColor; }
            }

        /// <summary>
        /// After the base check passes, also requires the format and every scalar date setting to
        /// match. FirstWeekday is compared both as the derived index and as the stored name, so two
        /// names that resolve to the same day but are spelled differently still count as different.
        /// </summary>
        public override bool CheckSameSplitElement(ElementModel element)
            {
            if (base.CheckSameSplitElement(element))
                {
                DatetimeElementModel dtElement = element as DatetimeElementModel;
                if (dtElement != null)
                    {
                    // Need to check elements in detail since split may compare 2 vastly different elements
                    if (dtElement.Format == Format
                        && dtElement.FirstWeekday == FirstWeekday
                        && dtElement.FirstWeekdayName == FirstWeekdayName
                        && dtElement.FirstWeekdayNumber == FirstWeekdayNumber
                        && dtElement.FirstWeekofYearNumber == FirstWeekofYearNumber
                        && dtElement.HoldDateTime == HoldDateTime
                        && dtElement.Midnight24 == Midnight24
                        && dtElement.Offset == Offset
                        && dtElement.MonthOffset == MonthOffset
                        && dtElement.StartOfDay == StartOfDay
                        && dtElement.SecondOffset == SecondOffset
                        && dtElement.Custom1CharDayString == Custom1CharDayString
                        )
                        return true;
                    }
                }
            return false;
            }

        public override bool AllowEmbed
            {
            get { return false; }
            }

        /// <summary>
        /// Only the format matters: an element with no codes prints nothing.
        /// </summary>
        public override bool IsEmpty
            {
            get { return Format == string.Empty; }
            }

        /// <summary>
        /// After the base reset, forces the Variable type and removes every database link, so a new
        /// element follows the clock. It then writes every default name, so all indexed properties
        /// exist. The default format "E/I/C Q:R:S" shows as "MM/DD/YYYY HH:NN:SS".
        /// </summary>
        protected override void Reset()
            {
            base.Reset();
            _properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
            _properties.RemoveProperty(PROP_DATA_SOURCE);
            _properties.RemoveProperty(PROP_DATABASE_FIELD);
            _properties.RemoveProperty(PROP_DATABASE_FIELD_FORMAT);
            _properties.SetProperty(PROP_FORMAT, "E/I/C Q:R:S");
            _properties.SetProperty(PROP_DATETIME_STARTOFDAY, "00:00");
            _properties.SetProperty(PROP_DATETIME_OFFSET, 0);
            _properties.SetProperty(PROP_DATETIME_FIRSTWEEKDAYNUMBER, 0);
            _properties.SetProperty(PROP_DATETIME_FIRSTWEEKDAYNAME, "Sun");
            _properties.SetProperty(PROP_DATETIME_FIRSTWEEKOFYEARNUMBER, 1);
            _properties.SetProperty(PROP_DATETIME_MIDNIGHT24, false);

            _properties.SetProperty(PROP_DATETIME_DATEDIGITREPLACE, false);
            _properties.SetProperty(PROP_DATETIME_WEEKDIGITREPLACE, false );
            _properties.SetProperty(PROP_DATETIME_TIMEDIGITREPLACE, false);
            _properties.SetProperty(PROP_DATETIME_HOLDDATETIME, false);

            for (int i = 0; i < Default1CharWeekdays.Length; i++)
                {
                _properties.SetProperty(PROP_DATETIME_1CHARWEEKDAYBASE + (i + 1).ToString(), Default1CharWeekdays[i]);
                }
            for (int i = 0; i < Default3CharWeekdays.Length; i++)
                {
                _properties.SetProperty(PROP_DATETIME_3CHARWEEKDAYBASE + (i + 1).ToString(), Default3CharWeekdays[i]);
                }

            _properties.SetProperty(PROP_DATETIME_AM1, Default1CharAMPMs[0]);
            _properties.SetProperty(PROP_DATETIME_PM1, Default1CharAMPMs[1]);
            _properties.SetProperty(PROP_DATETIME_AM2, Default2CharAMPMs[0]);
            _properties.SetProperty(PROP_DATETIME_PM2, Default2CharAMPMs[1]);

            for (int i = 0; i < DefaultWeekdays.Length; i++)
                {
                _properties.SetProperty(PROP_DATETIME_WEEKDAYBASE + (i + 1).ToString(), DefaultWeekdays[i]);
                }
            for (int i = 0; i < Default1CharMonths.Length; i++)
                {
                _properties.SetProperty(PROP_DATETIME_1CHARMONTHBASE + (i + 1).ToString(), Default1CharMonths[i]);
                }
            for (int i = 0; i < Default3CharMonths.Length; i++)
                {
                _properties.SetProperty(PROP_DATETIME_3CHARMONTHBASE + (i + 1).ToString(), Default3CharMonths[i]);
                }
            for (int i = 0; i < DefaultMonths.Length; i++)
                {
                _properties.SetProperty(PROP_DATETIME_MONTHBASE + (i + 1).ToString(), DefaultMonths[i]);
                }
            for (int i = 0; i < Default1CharHours.Length; i++)
                {
                _properties.SetProperty(PROP_DATETIME_1CHARHOURBASE + (i + 1).ToString(), Default1CharHours[i]);
                }
            }

        /// <summary>
        /// Creates a new element on the same printhead data and copies this one's state into it
        /// through Copy.
        /// </summary>
        public override ElementModel DuplicateObject()
            {
            DatetimeElementModel element = new DatetimeElementModel(_printheadData);
            element.Copy(this);
            return element;
            }

        /// <summary>
        /// Shows the Windows-letter form, for example "MM/DD/YYYY HH:NN:SS" for the Reset default.
        /// </summary>
        public override string ToString()
            {
            return PrinterCodeToWindowsFormat(Format);
            }

        /// <summary>
        /// Returns whichever is wider, the worst-case real rendering or the format text for the
        /// requested display mode, both measured at width factor 1 with no character or line
        /// spacing.
        /// </summary>
        public override string GetLongestDisplayData(ElementDisplayFormatEnum format, FontData fontData)
            {
            string realData = GetLongestRealDisplayData();
            Size realSize = TextBitmapGenerator.CalculateMultiLineTextSize(realData, FontData, 1, 0, 0);
            string formatData = GetDisplayData(format);
            Size formatSize = TextBitmapGenerator.CalculateMultiLineTextSize(formatData, FontData, 1, 0, 0);
            if (realSize.Width < formatSize.Width)
                return formatData;
            else
                return realData;
            }

        /// <summary>
        /// Measures the worst-case real rendering with the element's own width and spacing. For
        /// display modes other than RealData, it returns Size.Empty when the format text would be
        /// wider than that rendering.
        /// </summary>
        protected override Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
            {
            string realData = GetLongestRealDisplayData();
            Size realSize = TextBitmapGenerator.CalculateMultiLineTextSize(realData, FontData, WidthX, CharacterSpace, LineSpace);
            
            if (format != ElementDisplayFormatEnum.RealData)
                {
                string formatData = GetDisplayData(format);
                Size formatSize = TextBitmapGenerator.CalculateMultiLineTextSize(formatData, FontData, WidthX, CharacterSpace, LineSpace);
                if (realSize.Width < formatSize.Width)
                    realSize = Size.Empty;
                }
            return realSize;
            }

        /// <summary>
        /// Collects every character the element could print: the digits 0–9, the current real
        /// rendering, every custom name table, the replacement digits only when at least one
        /// replacement group is enabled, and the hour characters. Each string is passed to
        /// MergeCharToStringBuilder.
        /// </summary>
        protected override string GetIncludedChars()
            {
            StringBuilder chars = new StringBuilder() ;
            for (int i = 0; i <= 9; i++)
                {
                chars.Append(i.ToString()) ;
                }
            string realFormatData = GetDisplayData_RealData();
            MergeCharToStringBuilder(chars, realFormatData) ;
            IList<string[]> dataList = new List<string[]>();
            dataList.Add(Get1CharAMPM());
            dataList.Add(Get2CharAMPM());
            dataList.Add(Get1CharMonths());
            dataList.Add(Get3CharMonths());
            dataList.Add(GetMonths());
            dataList.Add(Get1CharWeekdays());
            dataList.Add(Get3CharWeekdays());
            dataList.Add(GetWeekdays());
            bool enableDate, enableWeek, enableTime ;
            string[] timeDigitReplacement = GetTimeDigitReplacement(out enableDate, out enableWeek, out enableTime) ;
            if (enableDate || enableWeek || enableTime)
                dataList.Add(timeDigitReplacement);
            foreach(string[] array in dataList)
                {
                foreach(string formatData in array)
                    {
                    string chrs = formatData ;
                    MergeCharToStringBuilder(chars, chrs) ;
                    }
                }
            foreach (string formatData in Get1CharHours())
                {
                string chrs = formatData;
                MergeCharToStringBuilder(chars, chrs);
                }

            return chars.ToString() ;
            }

        /// <summary>
        /// Measures each candidate and keeps the first one that is strictly wider than any before
        /// it, so ties go to the earlier entry. An empty array returns String.Empty.
        /// </summary>
        protected string GetLongestSizeStringFromArray(string[] dataString, FontData fontData, double widthX, int characterSpace, int lineSpace)
            {
            string longestString = String.Empty;
            Size longestSize = Size.Empty;
            foreach (string dataItem in dataString)
                {
                Size size = TextBitmapGenerator.CalculateMultiLineTextSize(dataItem, fontData, widthX, characterSpace, lineSpace);
                if (longestSize.Width < size.Width)
                {
                    longestSize = size;
                    longestString = dataItem ;
                    }
                }
            return longestString;
            }

        /// <summary>
        /// Builds the widest string the format can produce in the current font. Numeric codes
        /// become "0" per digit, or the widest replacement digit repeated when their group is
        /// enabled; 'H' and 'O' become "W"; name codes use the widest name in their table; other
        /// characters are copied. With replacement off, "I/E/C" gives "00/00/0000".
        /// </summary>
        protected string GetLongestRealDisplayData()
            {
            double widthX = WidthX ;
            int characterSpace = CharacterSpace ;
            int lineSpace = LineSpace ;
            StringBuilder dateTimeString = new StringBuilder();     
            string[] data = null ;

            string formatString = Format ;
            bool enableDate, enableWeek, enableTime;
            string[] timeDigitReplacement = GetTimeDigitReplacement(out enableDate, out enableWeek, out enableTime) ;
            // repeatCount is the number of digits the code prints in GetDisplayData_RealData: 1
            // for A and J, 2 for B E I M P Q R S, 3 for N and X, and 4 for C.
            int repeatCount = 1 ;
            for (int i = 0; i < formatString.Length; i++)
                {
                data = null;
                repeatCount = 1 ;
                switch (formatString[i])
                    {
                    case 'A':
                        if (enableDate)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 1 ;
                            }
                        else
                            dateTimeString.Append("0");
                        break;
                    case 'J':
                        if (enableWeek)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 1 ;
                            }
                        else
                            dateTimeString.Append("0");
                        break;
                    case 'B':
                        if (enableDate)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'E':
                        if (enableDate)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'I':
                        if (enableDate)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'M':
                        if (enableWeek)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'P':
                        if (enableTime)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'Q':
                        if (enableTime)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'R':
                        if (enableTime)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'S':
                        if (enableTime)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 2 ;
                            }
                        else
                            dateTimeString.Append("00");
                        break;
                    case 'N':
                        if (enableDate)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 3 ;
                            }
                        else
                            dateTimeString.Append("000");
                        break;
                    case 'X':
                        if (enableDate)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 3 ;
                            }
                        else
                            dateTimeString.Append("000");
                        break;
                    case 'C':
                        if (enableDate)
                            {
                            data = timeDigitReplacement ;
                            repeatCount = 4 ;
                            }
                        else
                            dateTimeString.Append("0000");
                        break;
                    // 'H' has no body of its own and falls through to 'O', so both one-character
                    // codes are sized with "W".
                    case 'H':       
                    case 'O':       dateTimeString.Append("W");         break;
                    case 'D':       data = Get1CharMonths();            break;
                    case 'F':       data = Get3CharMonths();            break;
                    case 'G':       data = GetMonths();                 break;
                    case 'K':       data = Get1CharWeekdays();          break;
                    case 'L':       data = Get3CharWeekdays();          break;
                    case 'T':       data = Get1CharAMPM();              break;
                    case 'U':       data = Get2CharAMPM();              break;
                    case 'W':       data = GetWeekdays();               break;
                    default:        dateTimeString.Append(formatString[i]) ;  break;
                    }
                // Name codes and enabled replacement groups pick the widest entry once and repeat
                // it repeatCount times; for the name codes repeatCount stays 1.
                if (data != null)
                    {
                    string longestString = GetLongestSizeStringFromArray(data, FontData, widthX, characterSpace, lineSpace) ;
                    for (int j = 0 ; j < repeatCount ; j++)
                        dateTimeString.Append(longestString) ;
                    }
                }
            return dateTimeString.ToString();
            }

        /// <summary>
        /// Adds the format column to the base list of fields in use, only when it is set and not
        /// already listed.
        /// </summary>
        public override IList<string> GetDatabaseFieldInUse()
            {
            IList<string> fieldInUse = base.GetDatabaseFieldInUse();
            if (!string.IsNullOrEmpty(DatabaseFieldFormat) && fieldInUse.IndexOf(DatabaseFieldFormat) < 0)
                {
                fieldInUse.Add(DatabaseFieldFormat);
                }
            return fieldInUse;
            }

        /// <summary>
        /// Clears the format column reference when the column is missing from columnsInfo, or when
        /// there is no column information, and counts that as one more deleted field. A null data
        /// source turns the element Static.
        /// </summary>
        public override int UpdateDBField(DataSourceModel dataSource, XmlSetting columnsInfo)
            {
            int numOfDeletedFields = base.UpdateDBField(dataSource, columnsInfo);
            string dataField = DatabaseFieldFormat;
            if (!string.IsNullOrEmpty(dataField) && (columnsInfo == null || columnsInfo.GetItem(dataField) == null))
                {
                DatabaseFieldFormat = string.Empty;
                numOfDeletedFields++;
                }
            // In the event that we removed both datafield and Format column from the database.
            if (dataSource==null)
                {
                ElementType = ElementTypeEnum.Static ;
                }
            return numOfDeletedFields;
            }

        /// <summary>
        /// Applies one database row. An offset value sets MonthOffset and Offset, and a format
        /// column, when named, replaces Format. The method returns true only when either value
        /// changed.
        /// </summary>
        public override bool ApplyDBFieldDataExtraProcess(PropertyList dbFieldData, string dbFieldOffsetValue, string graphicFolder, bool printDefaultForEmtpy, PropertyList dbFieldDataInUse)
            {
            bool modified = false;

            // Forces the Variable type before reading the row, whatever type the element had.
            ElementType = ElementTypeEnum.Variable;
            int monthOffset;
            int dayOffset;
            if (!string.IsNullOrEmpty(dbFieldOffsetValue))
                {
                // ParseDBFieldOffsetDays throws on an offset it cannot read, so a bad value stops
                // processing here.
                ParseDBFieldOffsetDays(dbFieldOffsetValue, out monthOffset, out dayOffset);
                if (MonthOffset != monthOffset || Offset != dayOffset)
                    {
                    modified = true;
                    }
                MonthOffset = monthOffset;
                Offset = dayOffset;
                }

            string dateTimeFormatField = DatabaseFieldFormat;
            if (!String.IsNullOrEmpty(dateTimeFormatField))
                {
                // Defaults to the current format in Windows letters, so a row that lacks the
                // column leaves the format unchanged.
                string formatData = PrinterCodeToWindowsFormat(Format);  
                formatData = dbFieldData.GetProperty(dateTimeFormatField, formatData);
                if (!string.IsNullOrEmpty(formatData))
                    {
                    // Database format values are Windows letters; they are converted back to
                    // printer code before being compared with Format and stored.
                    string windowsFormat = WindowsFormatToPrinterCode(formatData) ;
                    if (Format != windowsFormat)
                        {
                        Format = windowsFormat ;
                        modified = true;
                        }   
                    }
                // Records the format value actually used, only when the row really contains the
                // column.
                if (dbFieldDataInUse != null)
                    {
                    if (dbFieldData.Exists(dateTimeFormatField))
                        {
                        dbFieldDataInUse.SetProperty(dateTimeFormatField, formatData);
                        }
                    }
                }

            return modified;
            }

        /// <summary>
        /// Raw printer code for the default mode, Windows letters for the Windows mode, and a live
        /// rendering for RealData.
        /// </summary>
        public override string GetDisplayData(ElementDisplayFormatEnum format)
            {
            string returnString = Format;
            if (format == ElementDisplayFormatEnum.Windows)
                {
                returnString = PrinterCodeToWindowsFormat(returnString);
                }
            else if (format == ElementDisplayFormatEnum.RealData)
                {
                returnString = GetDisplayData_RealData() ;
                }
            return returnString;
            }

        /// <summary>
        /// Always false: the printed value depends on the clock even when no database field is
        /// used.
        /// </summary>
        public override bool IsStaticElement(bool shallowCheck)
            {
            return false;
            }

        /// <summary>
        /// Works on the given list, not on _properties. It chooses Variable when neither the data
        /// field nor the format field is named, and DatabaseField otherwise.
        /// </summary>
        public override void UpdateElementType(PropertyList properties)
            {
            string fieldName = properties.GetProperty(PROP_DATABASE_FIELD);
            string formatFieldName = properties.GetProperty(PROP_DATABASE_FIELD_FORMAT);
            if (string.IsNullOrEmpty(fieldName) && string.IsNullOrEmpty(formatFieldName))
                properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
            else
                properties.SetProperty(PROP_TYPE, ElementTypeEnum.DatabaseField);
            }


        /// <summary>
        /// Throws when the first weekday number is outside 0–6 or the start of day does not parse;
        /// a missing start of day is checked as "00:00" and passes. It then sets the element type
        /// from the database field names.
        /// </summary>
        protected override void ValidateElementProperties(PropertyList properties)
            {
            base.ValidateElementProperties(properties);
            int fwkn = properties.GetIntProperty(PROP_DATETIME_FIRSTWEEKDAYNUMBER, 0);
            if (fwkn < 0 || fwkn > 6)
                throw new Exception("Invalid First Weekday Number setting - " + fwkn.ToString());
            string s = properties.GetProperty(PROP_DATETIME_STARTOFDAY, "00:00");
            DateTime temp;
            if (!GeneralUtility.TryParseHourMinuteTime(s, out temp))
                throw new Exception("Invalid Start of Day setting - " + s);
            UpdateElementType(properties);
            }

        /// <summary>
        /// Accepts three forms: a date, giving the whole days from today; a plain integer of days;
        /// or "&lt;months&gt;m&lt;days&gt;" with either side optional. Anything else throws.
        /// Results are clamped, and true is returned for any non-empty input that did not throw.
        /// </summary>
        bool ParseDBFieldOffsetDays(string dbOffsetValue, out int monthOffset, out int dayOffset)
            {
            monthOffset = 0;
            dayOffset = 0;
            if (!string.IsNullOrEmpty(dbOffsetValue))
                {
                DateTime temp ;
                // Only the date parts are subtracted, so the time of day in the value is ignored
                // and a past date gives a negative day count.
                if (DateTime.TryParse(dbOffsetValue, out temp))
                    {
                    TimeSpan ts = temp.Date - GetCurrentDateTime().Date;
                    dayOffset = ts.Days;
                    }
                else if (int.TryParse(dbOffsetValue, out dayOffset))
                    {
                    // dayOffset is already set.
                    }
                else if (dbOffsetValue.ToLower().Contains("m"))
                    {
                    // Splits on either case of 'm': "2m5" gives 2 months and 5 days, "m10" gives
                    // 10 days, and "-1M" gives -1 month. dayOffset is still 0 here because the
                    // failed int.TryParse left it at 0.
                    string[] month_day = dbOffsetValue.Split('m', 'M');
                    if (month_day.Length > 0 && !string.IsNullOrEmpty(month_day[0].Trim()))
                        {
                        if (!int.TryParse(month_day[0], out monthOffset))
                            throw new Exception("Invalid month offset part - " + dbOffsetValue);
                        }
                    if (month_day.Length > 1 && !string.IsNullOrEmpty(month_day[1].Trim()))
                        {
                        if (!int.TryParse(month_day[1], out dayOffset))
                            throw new Exception("Invalid day offset part - " + dbOffsetValue);
                        }
                    }
                else
                    {
                    throw new Exception("Invalid Day offset - " + dbOffsetValue);
                    }

                // Clamps to ±1200 months (100 years) and ±36600 days, so AddMonths and AddDays
                // stay within DateTime's range for any reasonable current time.
                if (monthOffset < (-100*12)) monthOffset = (-100*12);
                if (monthOffset > (100*12)) monthOffset = (100*12);
                if (dayOffset < (-36600)) dayOffset = -36600;
                if (dayOffset > (36600)) dayOffset = 36600;
                return true;
                }
            return false;
            }

        /// <summary>
        /// When the printhead has a preview offset string for this element, the result becomes
        /// currentTime plus its months and then its days, replacing the offset time computed from
        /// the element's own settings, second offset included. An unreadable string throws from
        /// ParseDBFieldOffsetDays.
        /// </summary>
        DateTime GetOffsetPreviewData(DateTime currentTime, DateTime defaultNewTime)
            {
            DateTime newTime = defaultNewTime;
            string offsetString = PrintheadData.GetElementPreviewData(this, string.Empty, true);
            if (!string.IsNullOrEmpty(offsetString))
                {
                int monthOffset ;
                int dayOffset;
                if (ParseDBFieldOffsetDays(offsetString, out monthOffset, out dayOffset))
                    newTime = currentTime.AddMonths(monthOffset).AddDays(dayOffset);
                };
            return newTime;
            }

        /// <summary>
        /// Uses the preview row's value for the format column when one is named and present and
        /// non-empty, and falls back to the element's own format otherwise. Either way the value is
        /// converted to Windows letters and back, so the result is printer code.
        /// </summary>
        string GetFormatPreviewData(string defaultFormat)
            {
            string windowsFormat = PrinterCodeToWindowsFormat(defaultFormat);
            string newFormat = windowsFormat ;
            if (!string.IsNullOrEmpty(DatabaseFieldFormat))
                {
                PropertyList dbData = PrintheadData.PrinterData.PreviewDataList;
                if (dbData != null)
                    {
                    newFormat = dbData.GetProperty(DatabaseFieldFormat, windowsFormat);
                    }
                if (string.IsNullOrEmpty(newFormat))
                    newFormat = windowsFormat ;
                }
            return WindowsFormatToPrinterCode(newFormat);
            }

        /// <summary>
        /// Renders at the pinned time, or at DateTime.Now when none is pinned.
        /// </summary>
        string GetDisplayData_RealData()
            {
            DateTime currentTime = GetCurrentDateTime();
            return GetDisplayData_RealData(currentTime) ;
            }

        /// <summary>
        /// Renders the format at a given moment. Date codes read normalizedTime, which is shifted
        /// back by the start of day; time codes read newDateTime, which carries the offsets.
        /// </summary>
        string GetDisplayData_RealData(DateTime currentTime)
            {
            // Returns an empty preview only when the do-not-print condition evaluates true against
            // the preview row and both out flags are also true.
            if (!string.IsNullOrEmpty(DoNotPrintCondition))
                {
                PropertyList dbData = PrintheadData.PrinterData.PreviewDataList;
                if (dbData != null)
                    {
                    XmlSetting columnsInfo = PrintheadData.PrinterData.DataSource.GetColumnsInfo(true);
                    DBConditionHelper dbHelper = new DBConditionHelper(columnsInfo);
                    bool bFirstOpTrue;
                    bool bFirstOpDb;

                    if (dbHelper.EvaluateDoNotPrintCondition(dbData, DoNotPrintCondition, out bFirstOpTrue, out bFirstOpDb))
                        {
                        if (bFirstOpTrue && bFirstOpDb)
                            {
                            return string.Empty;
                            }
                        }
                    }
                }

            // The format can come from the preview row's format column, so the preview follows the
            // database-driven format rather than only the stored one.
            string formatDataString = GetFormatPreviewData(Format);
            int offsetDays = Offset;
            int monthOffset = MonthOffset;
            int offsetSeconds = SecondOffset;
            
            // Days are added before months: starting on the 30th of January, one day and one month
            // give the last day of February, whereas adding the month first would give the 1st of
            // March.
            DateTime newtime = currentTime.AddDays(offsetDays);
            newtime = newtime.AddMonths(monthOffset);
            DateTime newDateTime = newtime.AddSeconds(offsetSeconds);

            // A preview offset from the printhead replaces the computed time entirely.
            newDateTime = GetOffsetPreviewData(currentTime, newDateTime);
            // TimeSpan.Days truncates toward zero: a difference of 2 days 1 hour gives 2, and one
            // of -1 day -5 hours gives -1.
            int timeOffsetDays = (newDateTime - currentTime).Days;
            DateTime dayStart = StartOfDay;
            // The shift is the whole-day offset minus the start of day. With a 06:00 start, no
            // offset and a clock at 05:30 on the 10th, normalizedTime is 23:30 on the 9th, so the
            // date codes keep showing the 9th until 06:00.
            TimeSpan ts = new TimeSpan(timeOffsetDays, -dayStart.Hour, -dayStart.Minute, -dayStart.Second);
            DateTime normalizedTime = currentTime.Add(ts);
            // Time-only formats keep the unshifted clock time; NormalizeElementProperties also
            // pins their start of day to 00:00.
            if (!IsTimeOnly())
                newDateTime = newDateTime.Add(ts);

            // A 14-digit string of year, month and day from normalizedTime followed by hour,
            // minute and second from newDateTime; only the year digits at positions 0–3 are read
            // below.
            string dateTimeComponent = normalizedTime.Year.ToString("0000") + normalizedTime.Month.ToString("00") + normalizedTime.Day.ToString("00") + newDateTime.ToString("HHmmss");
            // 0 is Sunday and 6 is Saturday, the same order as the weekday tables, so it can index
            // them directly.
            int day_of_week = (int)normalizedTime.DayOfWeek;

            // Process digit replacement
            bool enableDate, enableWeek, enableTime;
            string[] digitData = GetTimeDigitReplacement(out enableDate, out enableWeek, out enableTime) ;
            
            StringBuilder formattedDateTime = new StringBuilder() ;
            string[] monthData, dayData;
            string dataItem;
            int dataIndex = 0 ;
            monthData = null ;
            dataItem = null;
            for (int i = 0; i < formatDataString.Length; i++)
                {
                switch (formatDataString[i])
                    {
                    case 'A':
                        // For a year ending in 07, 'A' prints "7" (position 3) and 'B' prints "07"
                        // (positions 2–3).
                        dataItem = dateTimeComponent.Substring(3, 1) ;
                        if (enableDate)
                            dataItem = ReplaceDigit(dataItem, digitData) ;
                        formattedDateTime.Append(dataItem);
                        break ;
                    case 'B':
                        dataItem = dateTimeComponent.Substring(2, 2) ;
                        if (enableDate)
                            dataItem = ReplaceDigit(dataItem, digitData) ;
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'C':
                        dataItem = dateTimeComponent.Substring(0, 4) ;
                        if (enableDate)
                            dataItem = ReplaceDigit(dataItem, digitData) ;
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'D':
                        // Month numbers run from 1 to 12, so subtracting 1 indexes the 12-entry
                        // table.
                        monthData = Get1CharMonths();
                        dataIndex = normalizedTime.Month - 1;
                        formattedDateTime.Append(monthData[dataIndex]);
                        break;
                    case 'E':
                        dataItem = normalizedTime.Month.ToString("00");
                        if (enableDate)
                            dataItem = ReplaceDigit(dataItem, digitData) ;
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'F':
                        monthData = Get3CharMonths();
                        dataIndex = normalizedTime.Month - 1;
                        formattedDateTime.Append(monthData[dataIndex]);
                        break;
                    case 'G':
                        monthData = GetMonths();
                        dataIndex = normalizedTime.Month - 1;
                        formattedDateTime.Append(monthData[dataIndex]);
                        break;
                    // With a custom day string, day n prints its n-th character, or a space when
                    // the string is shorter. Without one, days 1–26 print A–Z and days 27–31 print
                    // "1"–"5".
                    case 'H':
                        string custDayString = Custom1CharDayString ;
                        if (!string.IsNullOrEmpty(custDayString))
                            {
                            if (normalizedTime.Day <= custDayString.Length)
                                formattedDateTime.Append(custDayString[normalizedTime.Day - 1]) ;
                            else
                                formattedDateTime.Append(' ');
                            }
                        else
                            {
                            if (normalizedTime.Day <= 26)
                                formattedDateTime.Append(Convert.ToChar('A' + (normalizedTime.Day - 1)));
                            else
                                formattedDateTime.Append((normalizedTime.Day - 26).ToString());
                            }
                        break ;
                    case 'I':
                        dataItem = normalizedTime.Day.ToString("00");
                        if (enableDate)
                            dataItem = ReplaceDigit(dataItem, digitData) ;
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'J':
                        // Counts days since the configured first weekday and adds the starting
                        // number. A Wednesday (3) with weeks starting Monday (1) and numbering
                        // from 1 gives (3-1+7)%7 = 2, and 2+1 = 3.
                        dataIndex = (day_of_week - FirstWeekday + 7) % 7;
                        dataItem = (dataIndex + FirstWeekdayNumber).ToString();
                        if (enableWeek)
                            dataItem = ReplaceDigit(dataItem, digitData) ;
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'K':
                        dayData = Get1CharWeekdays();
                        dataIndex = day_of_week;
                        formattedDateTime.Append(dayData[dataIndex]);
                        break;
                    case 'L':
                        dayData = Get3CharWeekdays();
                        dataIndex = day_of_week;
                        formattedDateTime.Append(dayData[dataIndex]);
                        break;
                    case 'M':
                        // The configured first weekday picks the rule: Monday gives ISO weeks and
                        // any other day gives Sunday-start weeks. When FirstWeekofYearNumber is 0
                        // the count is lowered by one, so the first week prints "00".
                        int weekYear = GetWeekOfYear(normalizedTime, (DayOfWeek)FirstWeekday);
                        if (FirstWeekofYearNumber == 0)
                            {
                            weekYear--;
                            }
                        dataItem = weekYear.ToString("00");
                        if (enableWeek)
                            dataItem = ReplaceDigit(dataItem, digitData);
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'N':
                        dataItem = normalizedTime.DayOfYear.ToString("000");
                        if (enableDate)
                            dataItem = ReplaceDigit(dataItem, digitData);
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'X':
                        // Days remaining in the year including today: day 1 gives 365 in a common
                        // year and 366 in a leap year, and the last day of the year gives 1.
                        weekYear = normalizedTime.DayOfYear ;
                        if (DateTime.IsLeapYear(normalizedTime.Year))
                            weekYear = 366 - weekYear + 1 ;
                        else
                            weekYear = 365 - weekYear + 1 ;
                        dataItem = weekYear.ToString("000");
                        if (enableDate)
                            dataItem = ReplaceDigit(dataItem, digitData);
                        formattedDateTime.Append(dataItem);
                        break;
                    // Indexes the 24-entry hour table by the hour of newDateTime (0–23), so by
                    // default midnight prints "A" and 23:00 prints "X".
                    case 'O':
                        monthData = Get1CharHours();
                        dataIndex = newDateTime.Hour;
                        formattedDateTime.Append(monthData[dataIndex]);
                        break;
                    // Converts to 12-hour form: hour 0 becomes 12, hours 13–23 become 1–11, and
                    // noon stays 12.
                    case 'P':
                        int hour12hr = newDateTime.Hour;
                        if (hour12hr > 12)
                            hour12hr -= 12;
                        if (hour12hr == 0)
                            hour12hr = 12;
                        dataItem = hour12hr.ToString("00");
                        if (enableTime)
                            dataItem = ReplaceDigit(dataItem, digitData);
                        formattedDateTime.Append(dataItem);
                        break;
                    // With Midnight24 set, exactly hour 0 minute 0 prints "24"; the seconds are
                    // not checked, so 00:00:30 also prints "24".
                    case 'Q':
                        int hour24hr = newDateTime.Hour;
                        if (hour24hr == 0 && newDateTime.Minute == 0 && Midnight24)
                            hour24hr = 24;
                        dataItem = hour24hr.ToString("00");
                        if (enableTime)
                            dataItem = ReplaceDigit(dataItem, digitData);
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'R':
                        dataItem = newDateTime.Minute.ToString("00");
                        if (enableTime)
                            dataItem = ReplaceDigit(dataItem, digitData);
                        formattedDateTime.Append(dataItem);
                        break;
                    case 'S':
                        dataItem = newDateTime.Second.ToString("00");
                        if (enableTime)
                            dataItem = ReplaceDigit(dataItem, digitData);
                        formattedDateTime.Append(dataItem);
                        break;
                    // Hours 0–11 take the morning marker (index 0) and hours 12–23 the afternoon
                    // marker.
                    case 'T':
                        if (newDateTime.Hour < 12)
                            formattedDateTime.Append(Get1CharAMPM()[0]) ;
                        else
                            formattedDateTime.Append(Get1CharAMPM()[1]) ;
                        break;
                    case 'U':
                        if (newDateTime.Hour < 12)
                            formattedDateTime.Append(Get2CharAMPM()[0]);
                        else
                            formattedDateTime.Append(Get2CharAMPM()[1]);
                        break;
                    case 'W':
                        dayData = GetWeekdays();
                        dataIndex = day_of_week;
                        formattedDateTime.Append(dayData[dataIndex]);
                        break;
                    // Any character that is not a code, such as a separator, is copied as it is.
                    default:
                        formattedDateTime.Append(formatDataString[i]) ;
                        break;

                    }
                }
            return formattedDateTime.ToString();
            }

        // Normalize properties only used within orPane to compare the properties.
        protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
            {
            base.NormalizeElementProperties(ref properties, includeRuntimeProperties);
            // An empty day string is removed, so an empty value and a missing one compare as
            // equal.
            string d1string = properties.GetProperty(PROP_DATETIME_1CHARDAYSTRING, string.Empty);
            if (string.IsNullOrEmpty(d1string))
                properties.RemoveProperty(PROP_DATETIME_1CHARDAYSTRING);
            // A time-only format ignores the start of day, so it is pinned to "00:00" for
            // comparison; an empty format counts as time-only here.
            string format = properties.GetProperty(PROP_FORMAT, string.Empty);
            if (DatetimeElementModel.IsTimeOnly(format))
                properties.SetProperty(PROP_DATETIME_STARTOFDAY, "00:00");
            }
        }
    }
