/*
 * Converts ZPL label parameters into Orion message-model values and places copies of elements that
 * run past the bottom of a printhead onto its neighbouring printheads. The split helper walks
 * every printhead of a substrate and flags each visible element whose bottom passes the
 * printhead's jet count. It then picks the run of adjacent compatible printheads the element's
 * bound covers and puts one copy on each, with a shared SpanId and a Y shifted into that
 * printhead's frame. ZPLContext holds the mutable parse state and converts ZPL dots to Orion units
 * by per-axis DPI ratios, so its DPI values must be set before those conversions run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        private partial class ZPLCounterConverter
        {
            //convert Orion step value to ZPL step string
            //if len is longer than output, add zero or alphabet 'A' in the front
            private static string ConvertStepToZPLStep(char dataType, long step, int len)
            {
                // The result is built in two stages: the step is formatted in the base chosen by
                // dataType, then left-padded to len; an unrecognised dataType leaves the string
                // empty, so the result is len fill characters.
                string outStr = string.Empty;
                char fillingDigit = '0';
                // The sign is discarded, so a step of -5 formats exactly like a step of 5.
                long longStep = step > 0 ? step : -step;
                //for octal digit
                if (dataType == 'O')
                    outStr = System.Convert.ToString(longStep, 8);

                //for decimal digit
                else if (dataType == 'D')
                    outStr = longStep.ToString();

                //for hexadecimal digit
                else if (dataType == 'H')
                {
                    // Convert.ToString with base 16 yields lowercase digits, for example 255
                    // becomes "ff".
                    outStr = System.Convert.ToString(longStep, 16);
                }

                //for alpha
                else if (dataType == 'A')
                {
                    outStr = CounterElementModel.CounterToAlphaString_0Based(longStep);
                    // Alpha output is padded with 'A' instead of '0'; every other type keeps the
                    // '0' fill set above.
                    fillingDigit = 'A';
                }

                //for alpha numeric
                else if (dataType == 'N')
                    outStr = CounterElementModel.CounterToAlphaNumericString(longStep);

                // PadLeft only lengthens: a result longer than len is returned whole, not cut. For
                // example, octal step 10 with len 4 gives "12" and then "0012".
                return outStr.PadLeft(len, fillingDigit);
            }
        }

        /// <summary>
        /// Places copies of printhead-spanning elements onto neighbouring printheads; it keeps the
        /// owning converter so that failures can be written to its conversion log.
        /// </summary>
        private class ZPLSplitElementHelper
        {
            private ZPLMessageConverter _converter;
            public ZPLSplitElementHelper(ZPLMessageConverter converter)
            {
                _converter = converter;
            }

            /// <summary>
            /// For each printhead of the chosen substrate, any visible element with Location.Y plus
            /// Bound.Height greater than Jets gets split. For example, with 128 jets, Y 100 and
            /// height 40 give 140, so the element is split. An element that only sticks out above
            /// the top is not picked up by this test.
            /// </summary>
            public void CreateSplitElements(MessageModel message, int substrateIndex)
            {
                MessageModel.PrintheadData printheadData;
                IList<PrintheadModel> printheadList = message.Substrates[substrateIndex].Printheads;
                for (int i = 0; i < printheadList.Count; i++)
                {
                    printheadData = message.GetPrintheadData(printheadList[i]);
                    List<ElementModel> elementList = printheadData.GetElementList();
                    foreach (ElementModel e in elementList)
                    {
                        if (e.Visible)
                        {
                            if (e.Location.Y + e.Bound.Height > printheadData.Jets)
                            {
                                // The flag must be set before the call, because
                                // GetSplitElementPrintheadDataList returns an empty list unless
                                // PrintheadSpan is true.
                                e.PrintheadSpan = true;
                                CreateSplitElement(e);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Computes the element's Y in each covered printhead's own coordinate frame, then
            /// updates or creates one copy per non-main printhead. It also gives each copy the same
            /// SpanId and its own set of embedded elements.
            /// </summary>
            private void CreateSplitElement(ElementModel element)
            {
                MessageModel message = element.PrintheadData.PrinterData.Message;
                MessageModel.PrintheadData mainPrintheadData = element.PrintheadData;
                List<MessageModel.PrintheadData> splitPrintheadDataList = this.GetSplitElementPrintheadDataList(element);
                // Empty when the element is not flagged or when no neighbour qualified, and then
                // nothing is copied.
                if (splitPrintheadDataList.Count == 0)
                    return;
                int[] locY = new int[splitPrintheadDataList.Count];
                // The list is a contiguous run of substrate printheads that always includes the
                // element's own printhead, so this index is valid.
                int mainElementIndex = splitPrintheadDataList.IndexOf(mainPrintheadData);
                locY[mainElementIndex] = element.Location.Y;
                // Printheads earlier in the list see the element lower by their own jet count, and
                // later ones see it higher by the previous head's jet count. Example: three heads
                // of 128 jets, main at index 1 with Y -20, gives locY[0] = 108 and locY[2] = -148.
                int j = mainElementIndex - 1;
                while (j >= 0)
                {
                    locY[j] = locY[j+1] + splitPrintheadDataList[j].Jets;
                    j--;
                }
                j = mainElementIndex + 1;
                while (j < locY.Length)
                {
                    locY[j] = locY[j-1] - splitPrintheadDataList[j-1].Jets;
                    j++;
                }
                // One span id is shared by the original and all its copies, and an existing id is
                // kept. This lets FindSplitElementBySpanId return a copy made by an earlier pass,
                // which is then updated in place.
                string splitId = element.SpanId;
                if (String.IsNullOrEmpty(splitId))
                {
                    splitId = GeneralUtility.GenerateGUID();
                    element.SpanId = splitId;
                }
                MessageModel.PrintheadData splitPrintheadData;
                List<ElementModel> newSpanElementList = new List<ElementModel>();
                for (j = 0; j < splitPrintheadDataList.Count; j++)
                {
                    splitPrintheadData = splitPrintheadDataList[j];
                    if (splitPrintheadData != mainPrintheadData)
                    {
                        try
                        {
                            // Embedded elements referenced by the data are duplicated onto the
                            // target printhead for each copy. The copy's data is then rewritten so
                            // its id tokens point at those duplicates rather than at the
                            // originals.
                            IList<ElementModel> embededElementList = element.PrintheadData.GetEmbeddedElementList(element, null);
                            string data = element.Data;
                            if (embededElementList.Count > 0)
                            {
                                IList<ElementModel> newEmbededElementsList = CreateEmbedElementList(element.Location.X, embededElementList, splitPrintheadData);
                                data = UpdateElementDataWithNewEmbedElements(element.Data, embededElementList, newEmbededElementsList);
                            }

                            // Reuses an existing copy when one is found; otherwise a duplicate of
                            // the original is added to the target printhead.
                            ElementModel newElement = splitPrintheadData.FindSplitElementBySpanId(element);
                            if (newElement == null)
                            {
                                newElement = element.DuplicateObject();
                                splitPrintheadData.AddElement(newElement, true);
                            }
                            // Only Y is moved into the target frame; X stays as the copy already
                            // has it.
                            newElement.Location = new Point(newElement.Location.X, locY[j]);
                            newElement.Data = data;
                            newElement.SpanId = splitId;
                            newSpanElementList.Add(newElement);
                        }
                        catch (Exception ex)
                        {
                            // A failure on one printhead is logged as an Error and the loop goes
                            // on to the remaining printheads.
                            _converter.AddConvertLogMessage(string.Format("Faield to create split element for {0}\n", element.Id, ex.Message), ConvertErrorModel.ConvertErrorTypeEnum.Error);
                        }
                    }
                }
            }
            
            /// <summary>
            /// Each embedded element is duplicated, flagged as spanning, hidden, added to the
            /// target printhead and placed at (xPos, 0). The returned list keeps the input order,
            /// because UpdateElementDataWithNewEmbedElements pairs old and new entries by index.
            /// </summary>
            private IList<ElementModel> CreateEmbedElementList(int xPos, IList<ElementModel> embedElementList, MessageModel.PrintheadData printheadData)
            {
                List<ElementModel> newEmbedList = new List<ElementModel>();
                ElementModel newEmbedElement;
                for (int i = 0; i < embedElementList.Count; i++)
                {
                    newEmbedElement = embedElementList[i].DuplicateObject();
                    newEmbedElement.PrintheadSpan = true;
                    newEmbedElement.Visible = false;
                    printheadData.AddElement(newEmbedElement, true);
                    newEmbedElement.Location = new Point(xPos, 0);
                    newEmbedList.Add(newEmbedElement);
                }
                return newEmbedList;
            }

            /// <summary>
            /// Scans data for "{...}" tokens and replaces any token equal to an old embedded-id
            /// string with the new string at the same index; all other text is copied unchanged.
            /// Trace with old "{x}" and new "{y}" on "A{x}B": "A" is copied, "{x}" matches and
            /// "{y}" is appended, the scan resumes after '}', and "B" is copied, giving "A{y}B".
            /// Null data gives an empty string.
            /// </summary>
            private string UpdateElementDataWithNewEmbedElements(string data, IList<ElementModel> oldEmbedList, IList<ElementModel> newEmbedList)
            {
                StringBuilder sb = new StringBuilder();
                List<string> oldEmbedStrList = new List<string>();
                List<string> newEmbedStrList = new List<string>();
                // newEmbedList must hold at least as many entries as oldEmbedList, since both are
                // read at the same index.
                for (int i = 0; i < oldEmbedList.Count; i++)
                {
                    oldEmbedStrList.Add(oldEmbedList[i].GetEmbeddedElementIdString());
                    newEmbedStrList.Add(newEmbedList[i].GetEmbeddedElementIdString());
                }
                int oldStrIdx;
                int beginIdx = 0;
                int endIdx = 0;
                int lastMatchEndIdx = 0;
                while ((data != null) && (beginIdx < data.Length))
                {
                    oldStrIdx = -1;
                    endIdx = data.IndexOf('{', beginIdx);
                    if (endIdx >= 0)
                    {
                        lastMatchEndIdx = data.IndexOf('}', endIdx + 1);
                        if (lastMatchEndIdx >= 0)
                        {
                            // The candidate includes both braces, so "{}" has length 2 and is
                            // never looked up.
                            string elementIdStr = data.Substring(endIdx, lastMatchEndIdx - endIdx + 1);
                            if (elementIdStr.Length > 2)
                            {
                                oldStrIdx = oldEmbedStrList.IndexOf(elementIdStr);
                            }
                            // On no match, the '{' is copied as plain text and the scan restarts
                            // just after it, so a later '{' inside the same span can still start a
                            // token.
                            if (oldStrIdx < 0)
                                endIdx++;
                        }
                        else
                        {
                            // An opening brace with no closing brace after it ends tokenising, and
                            // the rest of the data is copied as it is.
                            endIdx = data.Length;
                        }
                    }
                    else
                    {
                        endIdx = data.Length;
                    }
                    if (endIdx > beginIdx)
                        sb.Append(data.Substring(beginIdx, endIdx - beginIdx));
                    if (oldStrIdx >= 0)
                    {
                        sb.Append(newEmbedStrList[oldStrIdx]);
                        // Skips past the replaced token's closing brace so that the old id is not
                        // copied as well.
                        endIdx = lastMatchEndIdx + 1;
                    }
                    beginIdx = endIdx;
                }
                return sb.ToString();
            }

            /// <summary>
            /// Returns null for an index outside the substrate's printhead list.
            /// </summary>
            private MessageModel.PrintheadData GetPrintheadDataByIndex(MessageModel message, SubstrateModel substrate, int index)
            {
                List<PrintheadModel> printheadList = substrate.Printheads;
                if (index >= 0 && index < substrate.Printheads.Count)
                    return message.GetPrintheadData(printheadList[index]);
                return null;
            }

            /// <summary>
            /// Finds the printhead's position on its own substrate by reference comparison and
            /// returns -1 if it is not there.
            /// </summary>
            private int GetPrintheadDataIndex(MessageModel.PrintheadData printheadData)
            {
                MessageModel message = printheadData.PrinterData.Message;
                SubstrateModel substrate = message.GetSubstrate(printheadData.Printhead);
                for (int i = 0; i < substrate.Printheads.Count; i++)
                {
                    if (substrate.Printheads[i] == printheadData.Printhead)
                        return i;
                }
                return -1;
            }

            /// <summary>
            /// Grows a range outward from the element's printhead. It moves upward while the
            /// bound's Top, shifted by each added head's jets, is still negative, and downward
            /// while the summed jet height is below the bound's Bottom. Each neighbour must share
            /// the printer type id and DPI, or the growth in that direction stops. Example: heads
            /// of 128 jets, main index 1 of 3, Top -20, Bottom 150 give heads 0, 1 and 2.
            /// </summary>
            private List<MessageModel.PrintheadData> GetSplitElementPrintheadDataList(ElementModel element)
            {
                MessageModel message = element.PrintheadData.PrinterData.Message;
                SubstrateModel substrate = message.GetSubstrate(element.PrintheadData.Printhead);
                int printheadCount = substrate.Printheads.Count;
                List<MessageModel.PrintheadData> outList = new List<MessageModel.PrintheadData>();
                if (element.PrintheadSpan)
                {
                    MessageModel.PrintheadData mainPrintheadData = element.PrintheadData;
                    PrintheadTypeModel printheadType = mainPrintheadData.Printhead.GetPrintheadType();
                    string printerTypeId = mainPrintheadData.Printhead.Printer.PrinterTypeId;
                    int mainPrintheadHeight = element.PrintheadData.Jets;
                    Rectangle bound = element.Bound;
                    int mainPrintheadIndex = GetPrintheadDataIndex(mainPrintheadData);
                    int startHead = mainPrintheadIndex;
                    int top = bound.Top;
                    while (top < 0 && startHead > 0)
                    {
                        MessageModel.PrintheadData newPrintheadData = GetPrintheadDataByIndex(message, substrate, startHead - 1);
                        if (newPrintheadData.Printhead.Printer.PrinterTypeId == printerTypeId && newPrintheadData.IsSameDpiAsPrinthead(mainPrintheadData))
                        {
                            startHead--;
                            top += newPrintheadData.Jets;
                        }
                        else
                            break;
                    }
                    int endHead = mainPrintheadIndex;
                    int height = mainPrintheadData.Jets;
                    while (height < bound.Bottom && endHead < printheadCount - 1)
                    {
                        MessageModel.PrintheadData newPrintheadData = GetPrintheadDataByIndex(message, substrate, endHead + 1);
                        if (newPrintheadData.Printhead.Printer.PrinterTypeId == printerTypeId && newPrintheadData.IsSameDpiAsPrinthead(mainPrintheadData))
                        {
                            endHead++;
                            height += newPrintheadData.Jets;
                        }
                        else
                            break;
                    }
                    if (startHead < 0)
                        startHead = 0;
                    if (endHead >= printheadCount)
                        endHead = printheadCount - 1;
                    // Only a range of two or more printheads is returned; a lone main printhead
                    // yields an empty list.
                    if (startHead < endHead)
                    {
                        for (int i = startHead; i <= endHead; i++)
                        {
                            MessageModel.PrintheadData newPrintheadData = GetPrintheadDataByIndex(message, substrate, i);
                            outList.Add(newPrintheadData);
                        }
                    }
                }
                return outList;
            }
        }

        private class ZPLGeneralHelper
        {
            /// <summary>
            /// Parsing failure, including null input, returns false; both bounds are inclusive.
            /// </summary>
            public static bool IsValidIntInRange(string s, int min, int max)
            {
                int v;
                return Int32.TryParse(s, out v) && (v >= min) && (v <= max);
            }
            /// <summary>
            /// Requires exactly seven characters: 'D', two digits from 1 to 16, two more from 1 to
            /// 16, and two characters accepted by GeneralUtility.IsAllHexChar. For example
            /// "D0205A3" passes. Since Int32.TryParse is used with default styles, a field like "
            /// 2" or "+2" also passes.
            /// </summary>
            public static bool IsValidQRCodeMixedModeData(string mixedModeData)
            {
                //takes upper case by default
                if ((mixedModeData != null) &&
                    (mixedModeData.Length == 7) &&
                    (mixedModeData[0] == 'D') && 
                    IsValidIntInRange(mixedModeData.Substring(1, 2), 1, 16) && 
                    IsValidIntInRange(mixedModeData.Substring(3, 2), 1, 16) && 
                    GeneralUtility.IsAllHexChar(mixedModeData.Substring(5, 2)))
                {
                    return true;
                }
                return false;
            }
        }

        #region ConvertErrorModel
        /// <summary>
        /// One conversion log entry: a severity plus message text; the enum values rise with
        /// severity from NoError to Error.
        /// </summary>
        public class ConvertErrorModel
        {
            public enum ConvertErrorTypeEnum
            {
                NoError = 0,
                Information = 1,
                Warning = 2,
                Error = 3
            }
            private ConvertErrorTypeEnum errorType;
            private string message;

            public ConvertErrorModel(ConvertErrorTypeEnum errorType, string message)
            {
                this.ErrorType = errorType;
                this.Message = message;
            }

            /// <summary>
            /// Raises the message as a plain System.Exception, with the severity not included.
            /// </summary>
            public void ThrowException()
            {
                throw new System.Exception(this.Message);
            }

            public ConvertErrorTypeEnum ErrorType { get => errorType; set => errorType = value; }
            public string Message { get => message; set => message = value; }

            /// <summary>
            /// Errors and warnings print their enum name, for example "Warning: text". Information
            /// and NoError both print "Info: text".
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                if (this.ErrorType == ConvertErrorTypeEnum.Error ||
                    this.ErrorType == ConvertErrorTypeEnum.Warning)
                {
                    sb.Append(this.ErrorType.ToString());
                }
                else
                {
                    sb.Append("Info");
                }
                sb.Append(": ");
                sb.Append(this.Message);
                return sb.ToString();
            }
        }
        #endregion

        public partial class ZPLContext
        {
            private string _workFolder;
            /// <summary>
            /// Parallel tables: the clock token at position i in ZplClockData maps to the character
            /// at position i in OrionDatetime. Both hold 17 characters, and they must stay the same
            /// length and in matching order.
            /// </summary>
            public const string ZplClockData = "aAbBdHIjmMpSUWwyY";
            public const string OrionDatetime = "LWFGIQPNERUSMMJBC";
            private List<string> _dataFileList = new List<string>();
            /// <summary>
            /// Slot 0 holds the caret prefix and slot 1 the tilde prefix; the remaining two slots
            /// have no property here.
            /// </summary>
            char[] _commandPrefixes = new char[4];
            int _zplEncoding = 0;
            bool _makeupForOrionDpi = true;

            public ZPLContext()
            {
                this.Reset();
            }

            public string WorkFolder { get { return _workFolder; } }
            public IList<string> DataFileList { get { return _dataFileList; } }

            /// <summary>
            /// ZPL DPI is an integer and Orion DPI a float; the conversions below scale each axis
            /// by Orion DPI divided by ZPL DPI.
            /// </summary>
            int zplDpiX;
            public int ZplDpiX { get => zplDpiX; set => zplDpiX = value; }
            int zplDpiY;
            public int ZplDpiY { get => zplDpiY; set => zplDpiY = value; }
            float orionDpiX;
            public float OrionDpiX { get => orionDpiX; set => orionDpiX = value; }
            float orionDpiY;
            public float OrionDpiY { get => orionDpiY; set => orionDpiY = value; }
            ElementModel currentElement;
            public ElementModel CurrentElement { get => currentElement; set => currentElement = value; }

            public char[] CommandPrefixes { get { return _commandPrefixes; } }
            /// <summary>
            /// The setters write into the shared array, so the array returned by CommandPrefixes
            /// shows the change.
            /// </summary>
            public char CommandCaretPrefix { get { return _commandPrefixes[0]; } set { _commandPrefixes[0] = value; } }
            public char CommandTildePrefix { get { return _commandPrefixes[1]; } set { _commandPrefixes[1] = value; } }
            char commandDelimiter;
            public char CommandDelimiter { get => commandDelimiter; set => commandDelimiter = value; }

            /// <summary>
            /// Added in ZPL dots to every location before DPI scaling in ZplLocationToOrion.
            /// </summary>
            Point homeLocation;
            public Point HomeLocation { get => homeLocation; set => homeLocation = value; }
            Point location;
            public Point Location { get => location; set => location = value; }
            bool locationBottomLeft;
            public bool LocationBottomLeft { get => locationBottomLeft; set => locationBottomLeft = value; }

            short justification;
            public short Justification { get => justification; set => justification = value; }

            short orionRotation;
            public short OrionRotation { get => orionRotation; set => orionRotation = value; }

            bool orionInverseBg;
            public bool OrionInverseBg { get => orionInverseBg; set => orionInverseBg = value; }

            /// <summary>
            /// Kept unrounded; ZplSizeToOrionRefToLocation uses its fractional part, and
            /// OrionLocationRound exposes the rounded point.
            /// </summary>
            PointF orionLocation;
            public PointF OrionLocation { get => orionLocation; set => orionLocation = value; }

            MessageModel.PrintheadData orionPrintheadData;
            public MessageModel.PrintheadData OrionPrintheadData { get => orionPrintheadData; set => orionPrintheadData = value; }

            public Point OrionLocationRound
            {
                get
                {
                    // Point.Round rounds each coordinate separately, for example (12.6, 3.2)
                    // becomes (13, 3).
                    return Point.Round(this.OrionLocation);
                }
            }

            short defaultOrionRotation;
            public short DefaultOrionRotation { get => defaultOrionRotation; set => defaultOrionRotation = value; }
            short defaultJustification;
            public short DefaultJustification { get => defaultJustification; set => defaultJustification = value; }
            string fontNo;
            public string FontNo { get => fontNo; set => fontNo = value; }
            float orionFontWidthX;
            public float OrionFontWidthX { get => orionFontWidthX; set => orionFontWidthX = value; }
            FontData orionFontData;
            public FontData OrionFontData { get => orionFontData; set => orionFontData = value; }
            string defaultFontNo;
            public string DefaultFontNo { get => defaultFontNo; set => defaultFontNo = value; }
            int defaultFontHeight;
            public int DefaultFontHeight { get => defaultFontHeight; set => defaultFontHeight = value; }
            int defaultFontWidth;
            public int DefaultFontWidth { get => defaultFontWidth; set => defaultFontWidth = value; }
            float defaultOrionFontWidthX;
            public float DefaultOrionFontWidthX { get => defaultOrionFontWidthX; set => defaultOrionFontWidthX = value; }
            FontData defaultOrionFontData;
            public FontData DefaultOrionFontData { get => defaultOrionFontData; set => defaultOrionFontData = value; }
            int defaultOrionHRTextHeight;
            public int DefaultOrionHRTextHeight { get => defaultOrionHRTextHeight; set => defaultOrionHRTextHeight = value; }
            int defaultBarcodeNB;
            public int DefaultBarcodeNB { get => defaultBarcodeNB; set => defaultBarcodeNB = value; }
            float defaultBarcodeRatio;
            public float DefaultBarcodeRatio { get => defaultBarcodeRatio; set => defaultBarcodeRatio = value; }
            int defaultBarcodeHeight;
            public int DefaultBarcodeHeight { get => defaultBarcodeHeight; set => defaultBarcodeHeight = value; }
            int defaultGrayscaleThreshold;
            public int DefaultGrayscaleThreshold { get => defaultGrayscaleThreshold; set => defaultGrayscaleThreshold = value; }
            int defaultTint;
            public int DefaultTint { get => defaultTint; set => defaultTint = value; }

            public int ZplEncoding
            {
                get
                {
                    return _zplEncoding;
                }
                set
                {
                    // Setting ZplEncoding also recomputes OrionEncoding, so any encoding assigned
                    // directly to OrionEncoding earlier is overwritten.
                    this._zplEncoding = value;
                    this.OrionEncoding = ZplEncodingToOrion(this._zplEncoding);
                }
            }

            System.Text.Encoding orionEncoding;
            public System.Text.Encoding OrionEncoding { get => orionEncoding; set => orionEncoding = value; }
            Dictionary<char, char> zplCharMapping;
            public Dictionary<char, char> ZplCharMapping { get => zplCharMapping; set => zplCharMapping = value; }

            char hexIndicator; //indicate next data string is hex represented in ASCII
            public char HexIndicator { get => hexIndicator; set => hexIndicator = value; }
            
            /// <summary>
            /// Row 0 serves clock 2 and row 1 clock 3; each row holds the month offset, the general
            /// offset and the second offset, in that order.
            /// </summary>
            int[][] clockOffset;
            public int[][] ClockOffset { get => clockOffset; set => clockOffset = value; }
            public void UpdateDatetimeElementOffset(DatetimeElementModel element, int clockIndexToUpdate /* 0 for both Clk 1 and 2, 2 for only Clk 1, 3 for only Clk 2*/)
            {
                // With no offsets loaded, elements are left untouched.
                if (this.ClockOffset == null)
                    return;
                int clockIndex = 0;
                // The element name is read as a clock number; a non-numeric name parses to 0 and
                // is ignored by the check below.
                Int32.TryParse(element.Name, System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out clockIndex);
                if (clockIndex == 2 || clockIndex == 3)
                {
                    // Example: name "3" with clockIndexToUpdate 0 applies row 1, but with
                    // clockIndexToUpdate 2 the element is skipped.
                    if (clockIndexToUpdate == 0 || clockIndex == clockIndexToUpdate)
                    {
                        element.BeginBatchSetProperties();
                        element.MonthOffset = this.ClockOffset[clockIndex - 2][0];
                        element.Offset = this.ClockOffset[clockIndex - 2][1];
                        element.SecondOffset = this.ClockOffset[clockIndex - 2][2];
                        element.EndBatchSetProperties();
                    }
                }
            }

            public bool MakeUpForOrionDpi
            {
                get
                {
                    return this._makeupForOrionDpi;
                }
                set
                {
                    this._makeupForOrionDpi = value;
                }
            }

            /// <summary>
            /// When makeup is on, the width factor is scaled by OrionDpiX / OrionDpiY and rounded
            /// to three decimals. For example, 1.0 at 300 by 200 DPI becomes 1.5.
            /// </summary>
            public float GetOrionMakeupWidthX(float widthX)
            {
                float result = widthX;
                if (this.MakeUpForOrionDpi)
                    result = (float)Math.Round((double)(widthX * (this.OrionDpiX / this.OrionDpiY)), 3);
                return result;
            }

            /// <summary>
            /// Only Width is scaled, by the same DPI ratio, and rounded to an integer; Height is
            /// returned unchanged.
            /// </summary>
            public Size GetOrionMakeupSize(Size size)
            {
                Size result = size;
                if (this.MakeUpForOrionDpi)
                    result.Width = (int)Math.Round((double)(size.Width * (this.OrionDpiX / this.OrionDpiY)));
                return result;
            }

            int paperWidth;
            public int PaperWidth { get => paperWidth; set => paperWidth = value; }
            int paperHeight;
            public int PaperHeight { get => paperHeight; set => paperHeight = value; }
            int printOrientation;
            public int PrintOrientation { get => printOrientation; set => printOrientation = value; }

            #region tool functions
            /// <summary>
            /// Maps the four ZPL orientation letters to Orion degrees. Any other value, including
            /// lowercase letters or null, gives the sentinel -1.
            /// </summary>
            public static short ZplRotationToOrionRotation(string rotation)
            {
                short result = -1;
                if (rotation == "N")
                    result = 0;
                else if (rotation == "R")
                    result = 270;
                else if (rotation == "I")
                    result = 180;
                else if (rotation == "B")
                    result = 90;
                return result;
            }

            public static int ParamToInt(string parm, int defaultValue = 0)
            {
                int result = defaultValue;
                // Parses with NumberStyles.Integer and GeneralUtility.EnglishUSNumberFormat, not
                // the current thread culture.
                Int32.TryParse(parm, System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out result);
                return result;
            }

            public static long ParamToLong(string parm, long defaultValue = 0)
            {
                long result = defaultValue;
                Int64.TryParse(parm, System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out result);
                return result;
            }

            public static float ParamToFloat(string parm, float defaultValue = 0f)
            {
                float result = defaultValue;
                // NumberStyles.Float accepts a decimal point, an exponent and a leading sign, read
                // with the same fixed number format as the integer parsers.
                Single.TryParse(parm, System.Globalization.NumberStyles.Float, GeneralUtility.EnglishUSNumberFormat, out result);
                return result;
            }

            public short ZplRotationToOrion(string rotation)
            {
                short result = ZPLContext.ZplRotationToOrionRotation(rotation);
                // Unrecognised codes, such as an empty string, fall back to DefaultOrionRotation.
                if (result == -1)
                    result = this.DefaultOrionRotation;
                return result;
            }

            public PointF ZplLocationToOrion(Point loc)
            {
                return this.ZplLocationToOrion(loc.X, loc.Y);
            }
            /// <summary>
            /// The home offset is added in ZPL dots first, and each axis is then scaled and rounded
            /// to three decimals. Example: home X 10, x 290, ZPL 300 DPI, Orion 150 DPI gives 300
            /// dots and then 150.0. Float division means a zero ZPL DPI gives infinity or NaN
            /// rather than an exception.
            /// </summary>
            private PointF ZplLocationToOrion(int x, int y)
            {
                int homeX = x + this.HomeLocation.X;
                int homeY = y + this.HomeLocation.Y;

                float locX = (float)this.OrionDpiX * homeX / (float)this.ZplDpiX;
                float locY = (float)this.OrionDpiY * homeY / (float)this.ZplDpiY;
                return new PointF((float)Math.Round(locX, 3), (float)Math.Round(locY, 3));
            }

            public Size ZplSizeToOrion(int w, int h)
            {
                // Non-positive sizes pass through unscaled, so -1 stays -1. A positive 300 dots at
                // 300 to 150 DPI becomes 150.
                float w1 = w <= 0 ? w : (float)this.OrionDpiX * w / (float)this.ZplDpiX;
                float h1 = h <= 0 ? h : (float)this.OrionDpiY * h / (float)this.ZplDpiY;
                return new Size((int)Math.Round(w1), (int)Math.Round(h1));
            }

            /// <summary>
            /// Adds the fraction lost when rounding OrionLocation, so the far edge lands where the
            /// unrounded position plus size would. Example: X 10.4 rounds to 10; a width of 5.3
            /// becomes 5.7 and then 6, ending at 16, which matches 15.7 rounded.
            /// </summary>
            public Size ZplSizeToOrionRefToLocation(int w, int h)
            {
                float w1 = w <= 0 ? w : this.OrionDpiX * w / (float)this.ZplDpiX;
                float h1 = h <= 0 ? h : (float)this.OrionDpiY * h / (float)this.ZplDpiY;
                PointF orionLocation = this.OrionLocation;
                Point roundLoc = Point.Round(orionLocation);
                return new Size((int)Math.Round(w1 + orionLocation.X - roundLoc.X),
                                (int)Math.Round(h1 + orionLocation.Y - roundLoc.Y));
            }

            public int ZplWidthToOrion(int w)
            {
                // Unlike ZplSizeToOrion, zero and negative widths are scaled too.
                return (int)Math.Round((double)(this.OrionDpiX * w / this.ZplDpiX));
            }

            public int ZplHeightToOrion(int h)
            {
                return (int)Math.Round((double)(this.OrionDpiY * h / this.ZplDpiY));
            }

            //converter Clock data as default YMD, hms format to LWGFIQPNERUSM and MMJBC
            public string ZplClockDataToOrion(char indicator, string clockData)
            {
                // Copies clockData character by character. An indicator followed by a token found
                // in ZplClockData is replaced by the matching OrionDatetime character alone, and
                // the indicator is dropped. An indicator followed by an unknown character, or at
                // the very end, is copied as text.
                StringBuilder sb = new StringBuilder();
                int dataLen = clockData.Length;
                for (int i = 0; i < dataLen; i++)
                {
                    if (clockData[i] == indicator)
                        //allow the indictor to be used as normal charactor
                        if (i != dataLen - 1)
                        {
                            //get the clock token
                            int index;
                            char token = clockData[i + 1];
                            index = ZPLMessageConverter.ZPLContext.ZplClockData.IndexOf(token);
                            if (index >= 0) //found it
                            {
                                sb.Append(ZPLMessageConverter.ZPLContext.OrionDatetime[index]);
                                // Skips the token so that it is not copied again as a literal.
                                i++;
                            }
                            else //append the indictor charactor alone
                                sb.Append(clockData[i]);
                        }
                        else
                            sb.Append(clockData[i]);
                    else
                        sb.Append(clockData[i]);
                }
                return sb.ToString();
            }

            public int OrionHeightToZpl(int h)
            {
                // Reverses ZplHeightToOrion: the integer product ZplDpiY * h is divided by the
                // float Orion DPI and then rounded.
                return (int)Math.Round((double)(this.ZplDpiY * h / this.OrionDpiY));
            }

            /// <summary>
            /// Asks the font manager for a ZPL-matching font at ZplDpiX. It converts the requested
            /// width and returned height to Orion units and takes the closest available font data.
            /// widthX becomes that data's width over the requested width, rounded to one decimal:
            /// below 0.7 it becomes 0.5, above 10 it becomes 10, and otherwise it is rounded to a
            /// whole number. For example, 12 over 8 gives 1.5 and then 2. Returns null when no font
            /// is found.
            /// </summary>
            public FontData ZplFontToTrueTypeFont(string fontName, int zplHeight, int zplWidth, out float widthX, out bool fontNameFound, out bool sizeMatch)
            {
                widthX = 1.0f;
                fontNameFound = false;
                sizeMatch = false;
                int fontHeight;
                IFont font = Host.FontManagerInstance.GetZPLTrueTypeFont(ZplDpiX,
                    fontName, zplHeight, zplWidth, out fontNameFound, out fontHeight, out widthX);
                if (font != null)
                {
                    Size size = this.ZplSizeToOrion(zplWidth, fontHeight);
                    FontData fontData = Host.FontManagerInstance.GetFontDataOfClosestSize(font, size.Height, true);
                    if (fontData.Width != 0 && size.Width > 0)
                    {
                        //find the closest widthX to orignal
                        widthX = (float)Math.Round(fontData.Width * 1.0 / (size.Width), 1);
                        if (widthX < 0.7)
                            widthX = (float)0.5;
                        else if (widthX > 10.0)
                            widthX = (float)10.0;
                        else
                            widthX = (float)Math.Round(widthX);
                    }
                    //orion auto scale trueType font when have proper width,
                    //so need uniform it, like orion use 14, ZPL will calc width=16, so orion should be 16 to browse and printing by Orion
                    if (font.FontType == FontTypeEnum.TrueType)
                    {
                        // TrueType widths get the same DPI makeup as other Orion widths.
                        widthX = this.GetOrionMakeupWidthX(widthX);
                    }
                    // A size match is reported when no ZPL height was given or the closest font
                    // data has exactly the requested Orion height.
                    if (zplHeight <= 0 || fontData.Height == size.Height)
                    {
                        sizeMatch = true;
                    }
                    return fontData;
                }
                return null;
            }
            #endregion
        }
    }
}
