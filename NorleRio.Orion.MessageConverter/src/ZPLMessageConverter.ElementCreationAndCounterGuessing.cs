/*
 * Turns parsed ZPL commands into Orion message elements and, when several printed labels differ
 * only in their text, infers counter fields from those differences. Element creation reads the
 * shared ZPLContext for printhead, location, orientation and justification. It places each element
 * on a printhead and records the command index that produced it in _elementCommandIndexList; the
 * barcode field-data routine later uses that index to read the command's parameters. Field lookups
 * walk _zplCommandList forward from a command to its FD or to the end of the field, applying FO
 * and FH on the way. The nested counter converter compares the FD data of equally shaped labels,
 * guesses each counter's format, span and step, and inserts a built ^SF command after the FD.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Collections.Generic;
using System.Linq;

using Neodynamic.WinControls.BarcodeProfessional;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        #region Variables
        /// <summary>
        /// Parsed commands in input order; the indices stored in _elementCommandIndexList and the
        /// index and advance arguments of the field lookups all refer to positions in this list.
        /// </summary>
        List<ZPLCommand> _zplCommandList = new List<ZPLCommand>();
        Dictionary<string, string> _zplBitmapList = new Dictionary<string, string>();  // key = ~DU filename   value = C fonts filename
        /// <summary>
        /// Filled by AddElement, which overwrites the index when the same element is added again,
        /// so each element maps to the latest command that placed it.
        /// </summary>
        Dictionary<ElementModel, int> _elementCommandIndexList = new Dictionary<ElementModel, int>();  // key = message element    value = ZPL command index

        MessageModel _message = null;
        /// <summary>
        /// Collected conversion messages; the counter converter passes this same list to each
        /// ZPLCommand it builds.
        /// </summary>
        List<ConvertErrorModel> _convertErrors = new List<ConvertErrorModel>();

        /// <summary>
        /// Mutable parse state used by every method here: the current element, the current
        /// printhead and location, print orientation, justification, the one-shot
        /// inverse-background flag and the command delimiter.
        /// </summary>
        ZPLContext _context = new ZPLContext();
        #endregion


        #region Orion Element Creation
        /// <summary>
        /// Rewrites the FD data in sb in place for the barcode element that the context marks as
        /// current, and copies the encoding settings it finds into that element. It returns with sb
        /// untouched when the current element is not a barcode. Code 128 start and function codes,
        /// the QR Code header before the data, and DataMatrix escape sequences are handled; other
        /// symbologies pass through unchanged.
        /// </summary>
        void ProcessCommand_FD_GetFieldData_Barcode(StringBuilder sb)
        {
            BarcodeElementModel element = _context.CurrentElement as BarcodeElementModel;
            if (element == null)
                return;

            // find the command which created the element
            ZPLCommand command = null;
            // AddElement recorded which command created this element; its parameters are read
            // below for the DataMatrix quality level and escape character.
            if (_elementCommandIndexList.ContainsKey(element))
            {
                command = _zplCommandList[_elementCommandIndexList[element]];
            }

            // Snapshot taken before any edit, so the prefix tests below see the original text even
            // after sb has been shortened.
            string tmpStr = sb.ToString();

            // handle Code 128
            if (element.BarcodeSymbology == BarcodeSymbologyEnum.Code128)
            {
                //the default mode is Code 128 subset B
                //      >9 : Code 128 mode A set
                //      >: : Code 128 mode B set
                //      >; : Code 128 mode C set
                Code128 charset = Code128.Code128Auto;
                // A leading subset switch selects the charset and is stripped from the data; for
                // example ">;1234" gives subset C and leaves "1234". Data with no leading switch
                // is treated as subset B.
                if (tmpStr.StartsWith(">9")) {
                    charset = Code128.Code128Subset_A;
                    sb.Remove(0, 2);
                } else if (tmpStr.StartsWith(">:")) {
                    charset = Code128.Code128Subset_B;
                    sb.Remove(0, 2);
                } else if (tmpStr.StartsWith(">;")) {
                    charset = Code128.Code128Subset_C;
                    sb.Remove(0, 2);
                }
                else
                {
                    charset = Code128.Code128Subset_B;
                }

                element.Code128CharacterSet = charset;


                element.Code128CharacterSet = Code128.Code128Auto;

                // Function codes become single placeholder characters before the generic removal
                // below, which strips every ">" followed by 1 to 9; running that removal first
                // would delete ">2", ">3", ">6", ">7" and ">8" instead of mapping them.
                sb.Replace(">8", "\u012C");  // FNC1

                // The FNC2, FNC3 and FNC4 mappings depend on the chosen subset: FNC4 is ">7" in
                // subset A and ">6" in subset B. In subset C none of them is mapped, so those
                // pairs are removed by the loop below.
                if (charset == Code128.Code128Subset_A)
                {
                    sb.Replace(">2", "\u012E");  // FNC3
                    sb.Replace(">3", "\u012D");  // FNC2
                    sb.Replace(">7", "\u012F");  // FNC4
                } else if (charset == Code128.Code128Subset_B) {
                    sb.Replace(">2", "\u012E");  // FNC3
                    sb.Replace(">3", "\u012D");  // FNC2
                    sb.Replace(">6", "\u012F");  // FNC4
                }

                // remove all code reset/memory-keep-indicator
                sb.Replace("><", string.Empty);
                sb.Replace(">0", string.Empty);
                sb.Replace(">=", string.Empty);
                // Removes ">1" through ">9"; with i running from 0 to 8, the character is '1' + i.
                for (int i = 0; i < 9; i++)
                    sb.Replace(">" + (char)('1' + i), string.Empty);

            } else if (element.BarcodeSymbology == BarcodeSymbologyEnum.QRCode) {
                // Get QR Code mixed data and ignore it. It will be automatically generated when setting QR Code's data.
                string[] data = tmpStr.Split(',');
                // idx walks the comma-separated header sections, and endSectionIndex counts their
                // characters so the header can be cut off with one Remove. Example "QA,1234": "QA"
                // gives level Q and automatic mode with endSectionIndex 2, and removing 2 + 1
                // characters, the extra one for the comma, leaves "1234".
                int idx = 0;
                int endSectionIndex = 0;

                // A leading mixed-mode section is counted into the header so it is removed along
                // with it, but its settings are not applied; an error is logged instead.
                if (ZPLGeneralHelper.IsValidQRCodeMixedModeData(data[0]))
                {
                    endSectionIndex += data[idx].Length;
                    idx++;
                    // we now don't process QR Code Mixed Mode data
                    AddConvertLogMessage("QR Code Mixing Mode switch not supported - " + data[0] + " - ", ConvertErrorModel.ConvertErrorTypeEnum.Error);
                }
                // The next section must be exactly two characters: an error-correction level H, Q,
                // M or L followed by A or M. Any other two-character pair leaves sb and the
                // element unchanged without a log entry, while a section of another length logs an
                // error.
                if (data.Length > idx && data[idx].Length == 2)
                {
                    char level = data[idx][0];
                    switch (level)
                    {
                        case 'H':
                        case 'Q':
                        case 'M':
                        case 'L':
                            char model = data[idx][1];
                            if (model == 'A' || model == 'M')
                            {
                                endSectionIndex += data[idx].Length;
                                idx++;
                                element.QRCodeECLevel = level.ToString();

                                QRCodeEncoding encodingMode = QRCodeEncoding.QRAuto;

                                if (model == 'A')
                                {
                                    encodingMode = QRCodeEncoding.QRAuto;
                                }
                                else if (model == 'M')
                                {
                                    // In manual mode the first character of the following section
                                    // picks the encoding. Example "HM,N0123": endSectionIndex
                                    // becomes 2, then 3 for the 'N', and Remove(0, 4) leaves
                                    // "0123". With 'B' four more characters are counted, so
                                    // "LM,B0006abcdef" loses eight characters and keeps "abcdef".
                                    // Any other character keeps the automatic encoding.
                                    if ( data.Length > idx && data[idx].Length > 1 ) {
                                        endSectionIndex++; // for data[idx][0] : mask value -- data[idx] : "Q,N"
                                        switch ( data[idx][0] )
                                        {
                                            case 'N':
                                                encodingMode = QRCodeEncoding.QRNumeric;
                                                break;
                                            case 'A':
                                                encodingMode = QRCodeEncoding.QRAlphanumeric;
                                                break;
                                            case 'B':
                                                encodingMode = QRCodeEncoding.QRByte;
                                                endSectionIndex += 4; // for octet name ( 8 bit )
                                                break;
                                            case 'K':
                                                encodingMode = QRCodeEncoding.QRKanji;
                                                break;
                                        }
                                    }
                                }
                                element.QRCodeEncodingMode = encodingMode.ToString();

                                sb.Remove(0, endSectionIndex + 1);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    AddConvertLogMessage("Invalid format for QR Code data - missing error level & data input.", ConvertErrorModel.ConvertErrorTypeEnum.Error);
                }

            } else if (element.BarcodeSymbology == BarcodeSymbologyEnum.DataMatrix) {
                //deal with escape sequences (only when the quality level is 200)
                int width = 0;
                // Parameter 2 of the creating command is parsed as the quality level. Escape
                // handling runs only when it equals 200; a missing or unparsable value leaves 0.
                if (command.Parameters.Count > 2)
                    int.TryParse(command.Parameters[2], out width);

                if (width == 200) {
                    // escape sequence control character, '~' by default
                    char fieldIndicator = '~';
                    // Parameter 6, when present and non-empty, replaces the default escape
                    // character with its own first character.
                    if (command.Parameters.Count > 6 && !string.IsNullOrEmpty(command.Parameters[6])) {
                        fieldIndicator = command.Parameters[6][0];
                    }

                    // The escape character followed by 1 becomes the FNC1 placeholder, and its
                    // presence switches the element to GS1 DataMatrix.
                    sb.Replace(fieldIndicator + "1", "\u00C8");

                    if (sb.ToString().Contains("\u00C8")) {
                        // Change symbology to GS1 DataMatrix, only if at least one FNC1 exists.
                        element.BarcodeSymbology = BarcodeSymbologyEnum.GS1DataMatrix;
                    }

                    // Everything from the first escape-plus-2 sequence to the end of the data is
                    // dropped. After that, each doubled escape character collapses to one, for
                    // example "~~" to "~".
                    int removeIndex = sb.ToString().IndexOf(fieldIndicator + "2");
                    if (removeIndex >= 0) {
                        sb.Remove(removeIndex, sb.Length - removeIndex);
                    }
                    sb.Replace(new string(fieldIndicator, 2), fieldIndicator.ToString());
                }
            }
        }

        /// <summary>
        /// Finds the FD belonging to the field opened at index, scanning forward until FS or the
        /// end of the list. FO commands met during the scan are applied at once. Once an FD is
        /// found, FH commands between index and the FD are applied, and any other command there is
        /// logged as skipped. On success, data holds the decoded FD text and advance grows by the
        /// distance to the FD, so the caller can jump to it. Without an FD, data is empty, advance
        /// is unchanged and null is returned.
        /// </summary>
        private ZPLCommand GetFollowingDataField(int index, ref int advance, out string data)
        {
            data = string.Empty;
            ZPLCommand dataField = null;
            int i = index + 1;
            while (i < _zplCommandList.Count && _zplCommandList[i].Command != "FS")
            {
                if (_zplCommandList[i].Command == "FD")
                {
                    dataField = _zplCommandList[i];
                    break;
                }
                else if (_zplCommandList[i].Command == "FO")
                {
                    ProcessCommand_FO_FieldLocation(i);
                }

                i++;
            }

            if (dataField != null)
            {
                // We process all secondary commands in the field top - currently only FO, FH, F
                for (int j = index + 1; j < i; j++)
                {
                    // FO is left out of this pass because the scan above already applied it; FH is
                    // applied only now, once it is known that the field has an FD.
                    if (_zplCommandList[j].Command == "FH")
                    {
                        ProcessCommand_FH_HexIndicator(j);
                    }
                    else if (_zplCommandList[j].Command != "FO")
                    {
                        AddConvertLogMessage("Skipped command - " + _zplCommandList[j].CommandString,  ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }

                // An FD without parameters yields empty data but still counts as found.
                if (dataField.ParameterCount > 0)
                {
                    data = ProcessCommand_FD_GetFieldData(dataField.Parameters[0]);
                }

                // Example: with index 10 and the FD at 13, advance grows by 3.
                advance += (i - index);
            }

            return dataField;
        }


        /// <summary>
        /// Same field scan as the other overload, but it stops at the first command whose name is
        /// in dataFieldNames and returns that command without reading any data. Advance and the FO
        /// and FH handling follow the same rules.
        /// </summary>
        private ZPLCommand GetFollowingDataField(string[] dataFieldNames, int index, ref int advance)
        {
            ZPLCommand dataField = null;
            int i = index + 1;
            while (i < _zplCommandList.Count && _zplCommandList[i].Command != "FS")
            {
                if (dataFieldNames.Contains(_zplCommandList[i].Command))
                {
                    dataField = _zplCommandList[i];
                    break;
                }
                else if (_zplCommandList[i].Command == "FO")
                {
                    ProcessCommand_FO_FieldLocation(i);
                }

                i++;
            }

            if (dataField != null)
            {
                // We process all secondary commands in the field top - currently only FO, FH, F
                for (int j = index + 1; j < i; j++)
                {
                    if (_zplCommandList[j].Command == "FH")
                    {
                        ProcessCommand_FH_HexIndicator(j);
                    }
                    else if (_zplCommandList[j].Command != "FO")
                    {
                        AddConvertLogMessage("Skipped command - " + _zplCommandList[j].CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }

            if (dataField != null)
            {
                advance += (i - index);
            }

            return dataField;
        }

        /// <summary>
        /// Accepts ASCII hex digits only, in either case.
        /// </summary>
        private static bool IsHexDigit(char ch)
        {
            return (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f');
        }

        /// <summary>
        /// Parses the whole string as one hexadecimal long, so it accepts at most 16 hex digits. It
        /// returns the 8 bytes BitConverter gives for that value in the machine's byte order,
        /// whatever the input length.
        /// </summary>
        private static byte[] HexStringToByteArray(string hex)
        {
            long l = long.Parse(hex, NumberStyles.HexNumber);
            return BitConverter.GetBytes(l);
        }

        /// <summary>
        /// Splits a run of one counter mask character into pieces no wider than that format's
        /// maximum counter width, with the full-width pieces on the right. Pieces are rebuilt from
        /// the upper-cased mask. A '%' run comes back whole, an empty run gives an empty list, and
        /// an unknown mask is logged as an error with ThrowException called on the log entry.
        /// </summary>
        private IList<string> SplitCounterToShortOnes(string data)
        {
            List<string> result = new List<string>();
            int maxWidth = 0;

            if (data.Length > 0)
            {
                char mask = data.ToUpper()[0];
                switch (mask)
                {
                    case 'D':
                        maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Numeric);
                        break;
                    case 'H':
                        maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Hex);
                        break;
                    case 'O':
                        maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Octal);
                        break;
                    case 'A':
                        maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Alpha);
                        break;
                    case 'N':
                        maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.AlphaNumeric);
                        break;
                    case '%':
                        maxWidth = 0;
                        break;
                    default:
                        maxWidth = -1;
                        AddConvertLogMessage("Invalid mask character - " + mask, ConvertErrorModel.ConvertErrorTypeEnum.Error).ThrowException();
                        break;
                }

                int length = data.Length;
                // Example with a maximum width of 4 and "DDDDDDDDDD": 10 / 4 gives two "DDDD"
                // pieces, and the two remaining characters become "DD" in front, giving "DD",
                // "DDDD", "DDDD".
                if (maxWidth > 0)
                {
                    // full-width counters on the right, the remainder on the left
                    for (int i = 0; i < length / maxWidth; i++)
                    {
                        result.Insert(0, new string(mask, maxWidth));
                    }
                    if (maxWidth * result.Count < length)
                    {
                        result.Insert(0, new string(mask, length - maxWidth * result.Count));
                    }
                }
                else
                {
                    result.Add(data);
                }
            }

            return result;
        }

        /// <summary>
        /// Breaks an ^SF mask into counter-sized pieces. It first splits the mask into runs of
        /// identical characters, scanning from the right, then passes each run through
        /// SplitCounterToShortOnes. Example: "%%DDD%HH" gives "%%", "DDD", "%", "HH" before width
        /// splitting. Runs compare characters exactly, so 'd' and 'D' form separate runs.
        /// </summary>
        private List<string> SplitSFMask(string sfMask)
        {
            List<string> result = new List<string>();

            if (sfMask.Length > 0)
            {
                // split into runs of the same mask character
                int end = sfMask.Length - 1;
                int i = end - 1;
                while (i >= 0)
                {
                    if (sfMask[i] != sfMask[end])
                    {
                        result.Insert(0, sfMask.Substring(i + 1, end - i));
                        end = i;
                    }
                    i--;
                }
                result.Insert(0, sfMask.Substring(0, end + 1));

                // split runs longer than the counter's maximum width
                for (i = result.Count - 1; i >= 0; i--)
                {
                    // Walking backwards keeps the indices of runs still to be visited valid while
                    // a run is replaced in place by its pieces.
                    IList<string> shortOnes = SplitCounterToShortOnes(result[i]);
                    if (shortOnes.Count > 0)
                    {
                        result.RemoveAt(i);
                        result.InsertRange(i, shortOnes);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an existing counter on the same printhead when it matches the new one in start,
        /// stop, direction, step, trigger, current value, padding and rotation, and the new one
        /// uses the print trigger. Otherwise it adds the new counter without making it current and
        /// returns it. The caller must use the returned instance, because a matched counter is
        /// discarded. counter.PrintheadData must already be set, since it is read before anything
        /// is added.
        /// </summary>
        private CounterElementModel AddOrReuseCounterElement(CounterElementModel counter, int index)
        {
            CounterElementModel existing = null;
            foreach (CounterElementModel item in counter.PrintheadData.GetCounterElements())
            {
                if (item.Start == counter.Start
                    && item.Stop == counter.Stop
                    && item.Direction == counter.Direction
                    && item.Step == counter.Step
                    && item.Trigger == counter.Trigger
                    && counter.Trigger == CounterElementModel.VALUE_COUNTER_PRINT_TRIGGER
                    && item.Current == counter.Current
                    && item.Padding == counter.Padding
                    && item.Rotation == counter.Rotation)
                {
                    existing = item;
                    break;
                }
            }

            if (existing != null)
                counter = existing;
            else
                AddElement(counter, false, index);

            return counter;
        }

        /// <summary>
        /// Places an element on a printhead and registers it. It resolves printhead and location,
        /// folds the print orientation into the element's rotation, and measures the element
        /// through its printer bitmap. It then shifts the anchor by rotation and justification,
        /// moves the element to another printhead if it lies wholly above this one, and records the
        /// creating command index. setCurrentElement makes the element the target of later
        /// field-data processing.
        /// </summary>
        private void AddElement(ElementModel element, bool setCurrentElement, int commandIndex)
        {
            MessageModel.PrintheadData printhead = element.PrintheadData;
            // Only an element with no printhead asks for the field's printhead and location, which
            // are stored in the context. Either way, the element then takes the printhead and
            // location held by the context.
            if (printhead == null)
            {
                PointF fieldLocation;
                printhead = GetFieldPrintheadAndLocation(out fieldLocation);
                _context.OrionPrintheadData = printhead;
                _context.OrionLocation = fieldLocation;
            }

            element.PrintheadData = _context.OrionPrintheadData;
            element.PrintheadSpan = true;

            PointF location = _context.OrionLocation;
            Size size = default(Size);
            int rotation;

            using (Bitmap bitmap = element.GetBitmapForPrinter(false))
            {
                // Rotation is taken modulo 360; for example, an element at 270 with print
                // orientation 180 ends at 90.
                rotation = (element.Rotation + _context.PrintOrientation) % 360;
                element.Rotation = rotation;

                if (bitmap != null)
                {
                    size = bitmap.Size;
                    // At print orientation 90 or 270 the bitmap's width and height swap. Graphic
                    // width and barcode height and width are then multiplied by OrionDpiX /
                    // OrionDpiY, and graphic height by the inverse ratio.
                    if (_context.PrintOrientation == 90 || _context.PrintOrientation == 270)
                    {
                        size.Width = bitmap.Height;
                        size.Height = bitmap.Width;

                        if (element is GraphicElementModel)
                        {
                            GraphicElementModel graphic = element as GraphicElementModel;
                            size.Width = (int)Math.Round((double)(size.Width * _context.OrionDpiX / _context.OrionDpiY));
                            size.Height = (int)Math.Round((double)(size.Height * _context.OrionDpiY / _context.OrionDpiX));
                            if (Math.Abs(element.Rotation - rotation) % 180 != 0)
                            {
                                graphic.GraphicSize = size;
                            }
                            else
                            {
                                graphic.GraphicSize = new Size(size.Height, size.Width);
                            }
                        }
                        else if (element is BarcodeElementModel)
                        {
                            BarcodeElementModel barcode = element as BarcodeElementModel;
                            barcode.BarcodeHeight = (int)Math.Round((double)(barcode.BarcodeHeight * _context.OrionDpiX / _context.OrionDpiY));
                            size.Width = (int)Math.Round((double)(size.Width * _context.OrionDpiX / _context.OrionDpiY));
                        }
                        else if (element is ParaTextElementModel)
                        {
                            // A paragraph text keeps its left and top but has its bound width and
                            // height exchanged.
                            Rectangle bound = element.Bound;
                            element.Bound = new Rectangle(bound.Left, bound.Top, bound.Height, bound.Width);
                        }
                    }
                }

                // By default the whole measured height counts as ascent. A barcode with
                // human-readable text uses the font height as descent. TrueType text derives
                // ascent and descent from the font's cell metrics scaled by size over em height;
                // for example, cell ascent 1854 on an em of 2048 at size 20 gives about 18.1.
                float ascent = size.Height;
                float descent = 0f;
                float height = size.Height;

                if (element is BarcodeElementModel)
                {
                    BarcodeElementModel barcode = element as BarcodeElementModel;
                    height = barcode.BarcodeHeight;
                    ascent = height;
                    if (barcode.BarcodeTextPosition != BarcodeTextPositionEnum.None)
                    {
                        descent = barcode.FontData.Height;
                        ascent = height - descent;
                    }
                }
                else if (element is TextElementModel)
                {
                    FontData fontData = (element as TextElementModel).FontData;
                    if (fontData.FontType == FontTypeEnum.TrueType)
                    {
                        using (Font font = fontData.CreateTrueTypeFont())
                        {
                            height = font.FontFamily.GetEmHeight(font.Style);
                            ascent = font.FontFamily.GetCellAscent(font.Style) * font.Size / height;
                            descent = font.FontFamily.GetCellDescent(font.Style) * font.Size / height;
                            height = font.Size;
                        }
                    }
                }

                // When the location is the field's baseline, the ascent or descent is subtracted
                // along the axis the rotation points to, and the size along the other axis
                // depending on justification. Example at rotation 0 with justification 1, a size
                // of 120 by 40 and ascent 30: a location of (500, 200) becomes (380, 170).
                if (_context.LocationBottomLeft)
                {
                    // the location is the baseline of the field
                    if (rotation == 0)
                    {
                        if (_context.Justification == 1)
                        {
                            location.X -= size.Width;
                        }
                        location.Y -= (int)Math.Round(ascent);
                    }
                    else if (rotation == 90)
                    {
                        location.X -= (int)Math.Round(ascent);
                        if (_context.Justification == 0)
                        {
                            location.Y -= size.Height;
                        }
                    }
                    else if (rotation == 180)
                    {
                        if (_context.Justification == 0)
                        {
                            location.X -= size.Width;
                        }
                        location.Y -= (int)Math.Round(descent);
                    }
                    else
                    {
                        if (_context.Justification == 1)
                        {
                            location.Y -= size.Height;
                        }
                        location.X -= (int)Math.Round(descent);
                    }
                }
                else
                {
                    // Otherwise the location is a corner chosen by print orientation rather than
                    // element rotation. At 180, for example, the height is always subtracted and
                    // the width only when justification is 0.
                    if (_context.PrintOrientation == 0)
                    {
                        if (_context.Justification == 1)
                        {
                            location.X -= size.Width;
                        }
                    }
                    else if (_context.PrintOrientation == 90)
                    {
                        if (_context.Justification == 0)
                        {
                            location.Y -= size.Height;
                        }
                    }
                    else if (_context.PrintOrientation == 180)
                    {
                        if (_context.Justification == 0)
                        {
                            location.X -= size.Width;
                        }
                        location.Y -= size.Height;
                    }
                    else
                    {
                        if (_context.Justification == 1)
                        {
                            location.Y -= size.Height;
                        }
                        location.X -= size.Width;
                    }
                }
            }

            // An element whose bottom edge is at or above the top of this printhead is handed to
            // the context, which picks another printhead and a new Y. An element only partly above
            // stays on this printhead.
            if (location.Y < 0f && location.Y + size.Height <= 0f)
            {
                // the element lies completely above the printhead
                element.PrintheadSpan = true;
                float newY;
                printhead = _context.GetNewPrintheadData(element, location.Y, out newY);
                location.Y = newY;
            }
            else if (location.Y + element.Bound.Height > printhead.Jets)
            {
                element.PrintheadSpan = true;
            }

            element.Location = Point.Round(location);

            // The inverse-background flag applies to one element only and is cleared once used.
            if (_context.OrionInverseBg)
            {
                element.InverseBg = true;
                _context.OrionInverseBg = false;
            }

            // An element already on the printhead is not added twice. For a Variable element with
            // a positive AutoDataIndex, the value captured before printhead.AddElement is written
            // back afterwards, replacing whatever that call left.
            if (printhead.GetElementList().IndexOf(element) < 0)
            {
                int autoDataIndex = element.AutoDataIndex;
                printhead.AddElement(element, false);
                if (autoDataIndex > 0 && element.ElementType == ElementTypeEnum.Variable)
                {
                    element.AutoDataIndex = autoDataIndex;
                }
            }

            if (setCurrentElement)
            {
                _context.CurrentElement = element;
            }

            // Adding an element again overwrites its command index, so the latest creating command
            // wins.
            if (_elementCommandIndexList.ContainsKey(element))
                _elementCommandIndexList[element] = commandIndex;
            else
                _elementCommandIndexList.Add(element, commandIndex);
        }
        #endregion
        
        #region Guessing & Convert to Counter

        private partial class ZPLCounterConverter
        {
            /// <summary>
            /// Outer converter whose field-data decoding, logging, context and error list this
            /// class uses.
            /// </summary>
            ZPLMessageConverter _converter = null;

            public ZPLCounterConverter(ZPLMessageConverter converter)
            {
                _converter = converter;
            }

            /// <summary>
            /// Compares the command lists of several printed labels and turns FD data that changes
            /// between them into ^SF counters. It does nothing for a single label or when the
            /// labels have different command counts. Commands are compared position by position,
            /// and differences on anything other than FD are ignored.
            /// </summary>
            public void GuessAndConvertStaticTextToCounter(List<ZPLCommand> cmdList, List<List<ZPLCommand>> labels)
            {
                if (labels.Count == 1)
                    return;

                int i = 1;
                for (; i < labels.Count; i++)
                {
                    if (labels[i].Count != labels[0].Count)
                        return;
                }

                // Walking from the last command backwards means each insertion at index + 1 in
                // cmdList falls after every index still to be visited. The inner break stops at
                // the first label found to differ, so each FD is converted once.
                for (i = labels[0].Count - 1; i >= 0; i--)
                {
                    for (int j = 1; j < labels.Count; j++)
                    {
                        if (!labels[0][i].Equals(labels[j][i]))
                        {
                            if (labels[0][i].Command == "FD")
                            {
                                GuessAndConvertOneStaticTextCommandToCounter(cmdList, labels, i);
                                // only process one command at a time, instead of one by one. Because
                                // every time the loop restarts when it finds one command is different and 
                                // then processed it - may missing some static text which are still identified as normal
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds one ^SF command for the FD at index. Each label's decoded data is compared
            /// with the first label's to find differing spans. GuessStaticTextCounterInfo types,
            /// widens and assigns a step to each span, and the spans build a data mask and an
            /// increment string padded with '%'. Spans are processed left to right; the search
            /// stops at the first span that is not a counter, keeping the spans already found.
            /// </summary>
            private void GuessAndConvertOneStaticTextCommandToCounter(List<ZPLCommand> cmdList, List<List<ZPLCommand>> labels, int index)
            {
                if (index < 0 || index >= labels[0].Count || labels[0][index].Command != "FD")
                    return;

                // get field data for labels
                string[] cmdData = new string[labels.Count];
                int barcodeCmdIndex = -1;
                for (int m = 0; m < labels.Count; m++)
                {
                    if (labels[m][index].ParameterCount > 0)
                    {
                        cmdData[m] = _converter.ProcessCommand_FD_GetFieldData(labels[m][index].Parameters[0]);

                        // Code 128 data is normalized so that subset-switch digits are not taken
                        // as counter digits.
                        barcodeCmdIndex = ZPLCommand.GetBarcodeCommandForFD(labels[m], index);
                        if (barcodeCmdIndex >= 0)
                        {
                            cmdData[m] = GuessAndConvertStaticTextToCounter_ProcessBarcodeData(
                                labels[m][barcodeCmdIndex], cmdData[m]);
                        }
                    }
                    else
                    {
                        cmdData[m] = string.Empty;
                    }
                }

                StringBuilder sfDataFields = new StringBuilder();
                StringBuilder sfValueIncrements = new StringBuilder();

                bool isDecrementExist = false;

                int start = 0;
                long step = 1;
                char dataType = 'd';
                int guessStart;
                int guessEnd;
                // Example with "AB001", "AB002" and "AB003", given a numeric maximum width of at
                // least 2. Only position 4 differs and nothing differs after it. The guess widens
                // the span left over the zeros to 2..4 with step 1, so the mask becomes "%%DDD"
                // and the increment string gets two '%' before the step text; those '%' are
                // stripped below.
                while (start < cmdData[0].Length)
                {
                    int diffStart = -1;
                    int diffEnd = int.MaxValue;
                    int startTmp;
                    int endTmp;

                    // diffStart becomes the latest difference start among all labels and diffEnd
                    // the earliest end. Labels equal to the first return sentinel values that
                    // leave both unchanged.
                    for (int i = 1; i < cmdData.Length; i++)
                    {
                        FindDifferentPositionInStaticText(cmdData[0], cmdData[i], out startTmp, out endTmp, start);
                        if (diffStart < startTmp)
                            diffStart = startTmp;
                        if (diffEnd > endTmp)
                            diffEnd = endTmp;
                    }

                    // the next difference limits how far the counter may extend
                    int nextDiffStart;
                    // The start of the next difference after this span limits how far the guess
                    // may widen to the right, so two counters do not merge. If the span reaches
                    // the end of the data, the limit is the data length.
                    if (diffEnd < cmdData[0].Length)
                    {
                        nextDiffStart = -1;

                        for (int i = 1; i < cmdData.Length; i++)
                        {
                            FindDifferentPositionInStaticText(cmdData[0], cmdData[i], out startTmp, out endTmp, diffEnd + 1);
                            if (nextDiffStart < startTmp)
                                nextDiffStart = startTmp;
                        }
                    }
                    else
                    {
                        nextDiffStart = cmdData[0].Length;
                    }

                    if (!GuessStaticTextCounterInfo(cmdData, start, nextDiffStart - 1, diffStart, diffEnd, out dataType, out step, out guessStart, out guessEnd))
                    {
                        break;
                    }

                    // A warning is logged when a positive step follows a span already found to
                    // decrement, because a single '-' prefix applies to the whole increment
                    // string.
                    if (isDecrementExist && step > 0)
                    {
                        _converter.AddConvertLogMessage(
                            String.Format("Guess & Convert to Counter - Increment/Decrement conflict detected - Use decrement which could cause error. Please check."),
                            ConvertErrorModel.ConvertErrorTypeEnum.Warning);
                    }

                    // Both strings are padded with '%' up to guessStart. The mask then gets the
                    // type letter across the span, and the increment string gets the step text for
                    // the same width.
                    sfDataFields.Append('%', guessStart - sfDataFields.Length);
                    sfDataFields.Append(dataType, guessEnd - guessStart + 1);
                    sfValueIncrements.Append('%', guessStart - sfValueIncrements.Length);
                    sfValueIncrements.Append(ConvertStepToZPLStep(dataType, step, guessEnd - guessStart + 1));

                    if (step < 0)
                        isDecrementExist = true;
                    start = guessEnd + 1;

                }
                // After the loop the mask is padded to the full data length, the increment string
                // loses its leading '%', and one '-' is prefixed if any span decrements. The new
                // command, with the context's delimiter between mask and increments, goes directly
                // after the FD in cmdList, and the change is logged.
                if (sfDataFields.Length > 0 && sfValueIncrements.Length > 0)
                {
                    // fill right side
                    sfDataFields.Append('%', cmdData[0].Length - sfDataFields.Length);

                    // remove leading '%' char
                    while (sfValueIncrements[0] == '%')
                        sfValueIncrements.Remove(0, 1);

                    // add '-' indicates decrement
                    if (isDecrementExist)
                        sfValueIncrements.Insert(0, '-');

                    if (sfValueIncrements.Length > 0)
                    {
                        string newCmdString = "^SF" + sfDataFields + _converter._context.CommandDelimiter + sfValueIncrements;
                        ZPLCommand newCmd = new ZPLCommand(newCmdString, _converter._context, _converter._convertErrors);
                        cmdList.Insert(index + 1, newCmd);

                        _converter.AddConvertLogMessage(String.Format(
                            "Guess & Convert to Counter - \n\tFrom:  {0}\n\tTo: {1}",
                            labels[0][index].Parameters[0], newCmdString), ConvertErrorModel.ConvertErrorTypeEnum.Information);
                    }
                }
            }

            /// <summary>
            /// Decides whether the differing span diffStart..diffEnd is a counter. The type is
            /// chosen from that span's characters across all labels, testing octal, decimal, hex,
            /// alphabetic and alphanumeric in that order. The span is then widened left and right
            /// over matching characters of the first label, within checkStartPos..checkEndPos and
            /// the format's maximum width. Each label's widened text is converted to a number, and
            /// true is returned only if consecutive labels differ by the same step, which is
            /// returned.
            /// </summary>
            private bool GuessStaticTextCounterInfo(
                string[] cmdData, int checkStartPos, int checkEndPos, 
                int diffStart, int diffEnd,
                out char dataType, out long step,
                out int guessStart, out int guessEnd)
            {
                dataType = ' ';
                step = 0;
                guessStart = diffStart;
                guessEnd = diffEnd;

                if (diffStart >= cmdData[0].Length) return false;
                string diffPattern = string.Empty;
                int i;
                int len = diffEnd - diffStart + 1;
                for (i = 0; i < cmdData.Length; i++)
                {
                    diffPattern += cmdData[i].Substring(diffStart, len);
                }
                long[] numData = new long[cmdData.Length];
                int maxWidth;

                // Digits 0 to 7 are read as octal only when there are more than eight labels; with
                // fewer, such a span is treated as decimal.
                if (cmdData.Length > 8 && GeneralUtility.IsAllOctalDigitChar(diffPattern))  // at least 9 prints => 1 octal digit => 3 blocks
                {
                    // is Octal counter
                    dataType = 'O';
                    maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Octal);
                    // extend counter start & end
                    while (guessStart > checkStartPos && guessEnd - guessStart < maxWidth)
                    {
                        guessStart--;
                        if (cmdData[0][guessStart] < '0' || cmdData[0][guessStart] > '7')
                        {
                            guessStart++;
                            break;
                        }
                    }
                    while (guessEnd < checkEndPos && guessEnd - guessStart < maxWidth)
                    {
                        guessEnd++;
                        if (cmdData[0][guessEnd] < '0' || cmdData[0][guessEnd] > '7')
                        {
                            guessEnd--;
                            break;
                        }
                    }

                    for (i = 0; i < cmdData.Length; i++)
                    {
                        numData[i] = System.Convert.ToInt64(cmdData[i].Substring(guessStart, guessEnd - guessStart + 1), 8);
                    }
                }
                else if (GeneralUtility.IsAllDigitChar(diffPattern))
                {
                    // is Numeric counter
                    dataType = 'D';
                    maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Numeric);

                    // extend counter start & end
                    while (guessStart > checkStartPos && guessEnd - guessStart < maxWidth)
                    {
                        guessStart--;
                        if (cmdData[0][guessStart] < '0' || cmdData[0][guessStart] > '9')
                        {
                            guessStart++;
                            break;
                        }
                    }
                    while (guessEnd < checkEndPos && guessEnd - guessStart < maxWidth)
                    {
                        guessEnd++;
                        if (cmdData[0][guessEnd] < '0' || cmdData[0][guessEnd] > '9')
                        {
                            guessEnd--;
                            break;
                        }
                    }

                    for (i = 0; i < cmdData.Length; i++)
                    {
                        numData[i] = System.Convert.ToInt64(cmdData[i].Substring(guessStart, guessEnd - guessStart + 1), 10);
                    }
                }
                else if (GeneralUtility.IsAllHexChar(diffPattern))
                {
                    // is Hexdecimal counter
                    dataType = 'H';
                    maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Hex);
                    // extend counter start & end
                    while (guessStart > checkStartPos && guessEnd - guessStart < maxWidth)
                    {
                        guessStart--;
                        if (!GeneralUtility.IsHexChar(cmdData[0][guessStart]))
                        {
                            guessStart++;
                            break;
                        }
                    }
                    while (guessEnd < checkEndPos && guessEnd - guessStart < maxWidth)
                    {
                        guessEnd++;
                        if (!GeneralUtility.IsHexChar(cmdData[0][guessEnd]))
                        {
                            guessEnd--;
                            break;
                        }
                    }

                    for (i = 0; i < cmdData.Length; i++)
                    {
                        numData[i] = System.Convert.ToInt64(cmdData[i].Substring(guessStart, guessEnd - guessStart + 1), 16);
                    }
                }
                else if (GeneralUtility.IsAllAlphaChar(diffPattern))
                {
                    // is alphabetical counter
                    dataType = 'A';
                    maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.Alpha);
                    // extend counter start & end
                    while (guessStart > checkStartPos && guessEnd - guessStart < maxWidth)
                    {
                        guessStart--;
                        if (!GeneralUtility.IsAlphaChar(cmdData[0][guessStart]))
                        {
                            guessStart++;
                            break;
                        }
                    }
                    while (guessEnd < checkEndPos && guessEnd - guessStart < maxWidth)
                    {
                        guessEnd++;
                        if (!GeneralUtility.IsAlphaChar(cmdData[0][guessEnd]))
                        {
                            guessEnd--;
                            break;
                        }
                    }

                    for (i = 0; i < cmdData.Length; i++)
                    {
                        // Alphabetic and alphanumeric spans are converted by CounterElementModel
                        // parsers rather than by radix conversion.
                        numData[i] = CounterElementModel.ParseAlphaCounter_0Based(cmdData[i].Substring(guessStart, guessEnd - guessStart + 1));
                    }
                }
                else if (GeneralUtility.IsAllAlphaNumericChar(diffPattern))
                {
                    // is alpha-numerical counter
                    dataType = 'N';
                    maxWidth = CounterElementModel.GetMaxCounterWidth(CounterElementDataFormatEnum.AlphaNumeric);
                    // extend counter start & end
                    while (guessStart > checkStartPos && guessEnd - guessStart < maxWidth)
                    {
                        guessStart--;
                        if (!GeneralUtility.IsAlphaNumericChar(cmdData[0][guessStart]))
                        {
                            guessStart++;
                            break;
                        }
                    }
                    while (guessEnd < checkEndPos && guessEnd - guessStart < maxWidth)
                    {
                        guessEnd++;
                        if (!GeneralUtility.IsAlphaNumericChar(cmdData[0][guessEnd]))
                        {
                            guessEnd--;
                            break;
                        }
                    }

                    for (i = 0; i < cmdData.Length; i++)
                    {
                        numData[i] = CounterElementModel.ParseAlphaNumericCounterString(cmdData[i].Substring(guessStart, guessEnd - guessStart + 1));
                    }
                }
                else
                {
                    return false;
                }

                // all labels must share the same step
                for (i = 2; i < cmdData.Length; i++)
                {
                    // Example: values 5, 3, 1 give step -2, while 1, 2, 4 fail.
                    if (numData[i] - numData[i - 1] != numData[1] - numData[0])
                        return false;
                }

                step = numData[1] - numData[0];
                return true;
            }

            /// <summary>
            /// For BC data, the scan skips the character after each '&gt;' and replaces it with
            /// '&lt;' when it is a digit, so "&gt;5A" becomes "&gt;&lt;A". The loop stops one short
            /// of the end, so that following character always exists. Data for other barcode
            /// commands is returned unchanged.
            /// </summary>
            private static string GuessAndConvertStaticTextToCounter_ProcessBarcodeData(ZPLCommand barcodeCmd, string data)
            {
                if (barcodeCmd.Command == "BC")
                {
                    // replace the digit of ">n" with "<"
                    StringBuilder newData = new StringBuilder(data);
                    for (int i = 0; i < data.Length - 1; i++)
                    {
                        if (newData[i] == '>')
                        {
                            i++;
                            if (newData[i] >= '0' && newData[i] <= '9')
                                newData[i] = '<';
                        }
                    }
                    return newData.ToString();
                }
                return data;
            }

            /// <summary>
            /// Find different position in static text
            /// </summary>
            /// <param name="start">Return the position where the difference of 2nd string start</param>
            /// <param name="end">Return the position where the difference of 2nd string end</param>
            /// <param name="pos">Assume the prefix before pos is the same</param>
            /// <returns><value>-1 indicates no difference was found; Position where the difference starts (return same value as start)</value></returns>
            private static int FindDifferentPositionInStaticText(string s1, string s2, out int start, out int end, int pos)
            {
                // Example "A12B" against "A34B" from 0: the first mismatch is at 1, mismatches
                // continue through 2, and 'B' matches at 3, so start is 1 and end is 2. Equal
                // strings leave int.MinValue and int.MaxValue, which the callers' max and min
                // ignore.
                start = int.MinValue;
                end = int.MaxValue;

                if (s1 == s2) return -1;

                int len = Math.Min(s1.Length, s2.Length);
                int i = pos;
                while (i < len && s1[i] == s2[i])
                    i++;

                start = i;

                i++;
                while (i < len && s1[i] != s2[i])
                    i++;
                // didn' find any matching after difference, set it to last of the 2 strings
                if (i >= len) i = Math.Max(s1.Length, s2.Length);

                // When no match follows the difference, end becomes the last index of the longer
                // string; for example, "A1" against "A123" from 0 gives start 2 and end 3.
                end = i - 1;

                return start;
            }


        }



        #endregion
    }
}
