/*
 * Converts between DataMatrix format enum values, their display names and free-form strings, and
 * looks up a maximum data length for a format. The parser and the list builder share one naming
 * rule: after any letter prefix, a size name is rows, then an 'X', then columns. The list builder
 * uses the parsed sizes to order its entries. GetMaxDataLength for a barcode parses the barcode's
 * stored format string with StringToDataMatrixFormat, then reads one of two tables indexed by the
 * enum's integer value.
 */
using System;
using System.Collections.Generic;
using Neodynamic.WinControls.BarcodeProfessional;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
    public static class DataMatrixHelper
    {
        /// <summary>
        /// Reads the numeric or the alphanumeric table at the format's integer value. A value past
        /// the end of the table falls back to entry 0. For a non-GS1 symbol the result is one more
        /// than the table entry, so format value 2 with numeric data gives 6 for GS1 and 7
        /// otherwise.
        /// </summary>
        public static int GetMaxDataLength(DataMatrixFormat format, bool numericData, bool isGS1)
        {
            int maxLength = 0;
            int formatValue = (int)format;
            if (formatValue >= _maxCapacityNum.Length) formatValue = 0;
            maxLength = numericData ? _maxCapacityNum[formatValue] : _maxCapacityAlp[formatValue];
            if (!isGS1) maxLength++;
            return maxLength;
        }

        /// <summary>
        /// Builds the display names offered for selection: Automatic first, then square sizes, then
        /// rectangles grouped by row count. Each name gets a zero-padded nine-digit sort key in
        /// front, the list is sorted as strings, and the key is cut off again. Static data lists
        /// every format except Unspecified. Variable data lists squares and Automatic. It lists
        /// other formats only when the printer reports VariableDataMatrixSize, and then only those
        /// outside the three DMRE formats in crusFormat.
        /// </summary>
        public static string[] GenerateDataMatrixFormatList(bool staticData, PrinterModel printer)
        {
            List<string> strList = new List<string>();
            int k = 0;
            short col, row;
            string str;
            System.Array arr = System.Enum.GetValues(typeof(DataMatrixFormat));
            // Nine zeros used as a custom numeric format pad every key to the same width, so
            // string order matches numeric order.
            string prefix = new string('0', 9);
            bool supportCRUS = false;
            DataMatrixFormat[] crusFormat = null;
            if (!staticData)
            {
                supportCRUS = printer.IsFeatureSupported(PrinterFeatureEnum.VariableDataMatrixSize);
                crusFormat = new DataMatrixFormat[] { DataMatrixFormat.DMRE_10X10, DataMatrixFormat.DMRE_36X12, DataMatrixFormat.DMRE_8X48 };
            }
            else
            {
                crusFormat = new DataMatrixFormat[0];
            }
            foreach (DataMatrixFormat item in arr)
            {
                if (item == DataMatrixFormat.Unspecified) continue;
                str = ParseColsRowsFromDataMatrixFormat(item, out col, out row);
                if (item == DataMatrixFormat.Automatic || item == DataMatrixFormat.Unspecified)
                {
                    k = (int)item;
                }
                else if (col == row && col > 0)
                {
                    // The multipliers keep the groups apart while every enum value stays below
                    // arr.Length. With 30 values, a square valued 5 gets 3005, and a rectangle
                    // with 12 rows valued 20 gets 6000 + 360 + 20 = 6380, which sorts after every
                    // square.
                    k = arr.Length * 100 + (int)item;
                }
                else
                {
                    k = arr.Length * 200 + row * arr.Length + (int)item;
                }
                // A format is listed when any one of these holds: the data is static, the format
                // is square, it is Automatic, or the printer supports variable sizes and the
                // format is not in crusFormat.
                if (staticData || (row == col && row > 0) || item == DataMatrixFormat.Automatic || (supportCRUS && Array.IndexOf(crusFormat, item) < 0))
                {
                    strList.Add(k.ToString(prefix) + str);
                }
            }
            strList.Sort();
            string[] strArr = new string[strList.Count];
            for (k = 0; k < strList.Count; k++)
            {
                // Cuts off the nine-character key and leaves only the name returned by
                // ParseColsRowsFromDataMatrixFormat.
                strArr[k] = strList[k].Substring(prefix.Length);
            }
            return strArr;
        }

        /// <summary>
        /// Returns the enum name from its first digit on and splits it at the last 'X' into rows
        /// (before) and columns (after). DMRE_36X12 yields "36X12" with rows 36 and cols 12. A name
        /// with no digit, such as Automatic, is returned whole with both outputs 0. A name with
        /// digits but no 'X' also keeps both outputs at 0.
        /// </summary>
        public static string ParseColsRowsFromDataMatrixFormat(DataMatrixFormat format, out short cols, out short rows)
        {
            cols = rows = 0;
            string retVal = format.ToString();
            int index = 0;
            while (retVal[index] < '0' || retVal[index] > '9')
            {
                index++;
                if (index >= retVal.Length)
                {
                    return retVal;
                }
            }
            int iRes = retVal.LastIndexOf('X');
            if (iRes >= 0)
            {
                // A part that does not parse leaves its output at 0, because TryParse sets the out
                // value to 0 on failure.
                short.TryParse(retVal.Substring(iRes + 1), out cols);
                short.TryParse(retVal.Substring(index, iRes - index), out rows);
            }

            return retVal.Substring(index);
        }

        public static DataMatrixFormat StringToDataMatrixFormat(string formatString, DataMatrixFormat defaultFormat = DataMatrixFormat.Automatic)
        {
            DataMatrixFormat retFormat = defaultFormat;
            // Tries the name as given, then with a "C" and then a "DMRE_" prefix, ignoring case. A
            // digits-only string is taken as a numeric enum value on the first attempt.
            if (!Enum.TryParse(formatString, true, out retFormat))
            {
                if (!Enum.TryParse("C" + formatString, true, out retFormat))
                {
                    if (!Enum.TryParse("DMRE_" + formatString, true, out retFormat))
                    {
                        // Each failed TryParse overwrites retFormat with the enum's default value,
                        // so the caller's fallback has to be restored here.
                        retFormat = defaultFormat;
                    }
                }
            }
            return retFormat;
        }

        /// <summary>
        /// Both tables have 32 entries indexed by the integer value of DataMatrixFormat. The bounds
        /// check against this table therefore also covers the alphanumeric one.
        /// </summary>
        private static int[] _maxCapacityNum = new int[] {
            3116, 3116, 6, 10, 10, 16, 20, 24,
            32, 36, 44, 44, 60, 64, 72, 88,
            98, 124, 172, 228, 288, 348, 408, 560,  
            736, 912, 1152, 1392, 1632, 2100, 2608, 3116 };

        private static int[] _maxCapacityAlp = new int[] {
            3116, 3116, 3, 6, 6, 10, 13, 16,
            22, 25, 31, 31, 43, 46, 52, 64,
            72, 91, 127, 169, 214, 259, 304, 418,  
            550, 682, 862, 1042, 1222, 1573, 1954, 2335 };

        /// <summary>
        /// Returns -1 for any symbology other than DataMatrix and GS1DataMatrix. An unparseable
        /// format string falls back to Automatic. The length always comes from the alphanumeric
        /// table, with the GS1 flag set only for GS1DataMatrix.
        /// </summary>
        public static int GetMaxDataLength(BarcodeElementModel barcode)
        {
            int maxLength = -1;
            if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.DataMatrix || barcode.BarcodeSymbology == BarcodeSymbologyEnum.GS1DataMatrix)
            {
                DataMatrixFormat format = DataMatrixHelper.StringToDataMatrixFormat(barcode.DataMatrixFormat, DataMatrixFormat.Automatic);
                maxLength = GetMaxDataLength(format, false, barcode.BarcodeSymbology == BarcodeSymbologyEnum.GS1DataMatrix); 
            }
            return maxLength;
        }

    }
}
