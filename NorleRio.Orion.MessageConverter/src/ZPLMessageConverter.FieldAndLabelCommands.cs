using System;
using System.Collections.Generic;
using System.Text;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.Diagnostics;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        #region Process ZPL Commands

        #region General commands

        /// <summary>
        /// Turns a ^FC field with its following ^FD into hidden date/time elements, plus one text
        /// element that embeds them by id. The text element then carries the static text and prints
        /// like any other text field.
        /// </summary>
        private void ProcessCommand_FC_ClockData(int index, ref int advance)
        {
            ZPLCommand cmd = _zplCommandList[index];
            string fieldData;
            // GetFollowingDataField may step past the ^FD through advance, so the caller does not
            // process that ^FD again as a plain field.
            ZPLCommand fd = GetFollowingDataField(index, ref advance, out fieldData);
            if (fd == null)
            {
                AddConvertLogMessage("No ^FD found for ^FC field - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                return;
            }

            int i, j;
            // Up to three clock indicators are allowed. The first defaults to '%' and the other
            // two stay unset ('\0') unless a parameter gives them. The position in this array plus
            // one becomes ClockIndex, so the primary clock is 1.
            char[] clockIndicator = { '%', '\0', '\0' };
            for (i = 0; i < 3; i++)
            {
                if (cmd.ParameterCount > i)
                {
                    // A blank or missing parameter keeps the default, so "^FC,#" leaves the first
                    // indicator at '%' and sets the second to '#'.
                    if (!string.IsNullOrEmpty(cmd.Parameters[i].Trim()))
                    {
                        clockIndicator[i] = cmd.Parameters[i].Trim()[0];
                    }
                }
            }

            List<ZplClockData> clockFieldList = new List<ZplClockData>();

            //Find pattern indicated by '%'
            char thisClockIndicator;
            int len = fieldData.Length;
            // Entries that are still '\0' are skipped, so an unset indicator never matches a NUL
            // character in the data.
            for (i = 0; i < clockIndicator.Length; i++)
            {
                thisClockIndicator = clockIndicator[i];
                if (thisClockIndicator == '\0') continue;
                for (j = 0; j < len; j++)
                {
                    if (fieldData[j] == thisClockIndicator)
                    {
                        // j is advanced past the format character here. This means "%%d" yields
                        // one match at position 1, not a match at position 0.
                        j++;
                        const string clockFormatIndicator = "aAbBdHIjmMpSUWwyY";
                        // A match is always exactly two characters: the indicator and one letter
                        // from this set. An indicator at the very end of the data, or followed by
                        // any other character, stays literal text.
                        if (j < len && clockFormatIndicator.IndexOf(fieldData[j]) >= 0) //Clock data pattern, + one format character
                        {
                            clockFieldList.Add(new ZplClockData(i + 1, thisClockIndicator, j - 1, 2));
                        }
                    }
                }
            }

            //Sort by StartPos
            clockFieldList.Sort(new Comparison<ZplClockData>(
                                    delegate(ZplClockData a, ZplClockData b)
                                    {
                                        return a.StartPos.CompareTo(b.StartPos);
                                    }
                                   ));

            //Merge similar ones - Merging datetime with the same setting
            i = clockFieldList.Count - 1;
            bool needMerge;
            for (; i > 0; i--)
            {
                needMerge = true;
                if (clockFieldList[i].Indicator == clockFieldList[i - 1].Indicator)
                {
                    int startPos = clockFieldList[i - 1].StartPos + clockFieldList[i - 1].Length;
                    for (j = startPos; j < clockFieldList[i].StartPos; j++)
                    {
                        // Any letter, digit, control character or non-ASCII character in the gap
                        // keeps the two fields separate.
                        if (char.IsLetterOrDigit(fieldData[j]) || fieldData[j] < ' ' || fieldData[j] > 127)
                        {
                            needMerge = false;
                            break;
                        }
                    }
                }
                else
                {
                    needMerge = false;
                }
                if (needMerge)
                {
                    clockFieldList[i - 1].Merge(clockFieldList[i]);
                    clockFieldList.RemoveAt(i);
                }
            }


            //Convert ZPL clock data to Orion dt elements
            float defFontWidthFactor;
            FontData defFontData = _context.GetFieldFont(out defFontWidthFactor);

            string zplDtString, orionDtFormat;
            DatetimeElementModel clockDtElement;
            foreach (ZplClockData clockData in clockFieldList)
            {
                // StartPos and Length reflect any merge, so a merged group becomes a single format
                // string and a single element.
                zplDtString = fieldData.Substring(clockData.StartPos, clockData.Length);
                orionDtFormat = _context.ZplClockDataToOrion(clockData.Indicator, zplDtString);
                Debug.Print(zplDtString + " - " + orionDtFormat);

                clockDtElement = new DatetimeElementModel(_context.OrionPrintheadData);

                clockDtElement.BeginBatchSetProperties();
                clockDtElement.SetFontData(defFontData);
                clockDtElement.WidthX = defFontWidthFactor;
                clockDtElement.Format = orionDtFormat;

                // The week-day pattern ("W") is tied to a Monday start. Everything else uses the
                // first entry, the Sunday start, and the first weekday number is always reset to
                // 0.
                if (zplDtString.IndexOf(clockData.Indicator + "W") >= 0) //Has Week Day
                {
                    clockDtElement.FirstWeekdayName = clockDtElement.GetWeekdays()[1]; //Monday
                }
                else //Week of Month, don't need first week day at all
                {
                    clockDtElement.FirstWeekdayName = clockDtElement.GetWeekdays()[0]; //Sunday
                }
                clockDtElement.FirstWeekdayNumber = 0;

                clockDtElement.Alignment = ElementAlignmentEnum.TopLeft;
                clockDtElement.Midnight24 = Host.Settings.MidnightAs2400;
                clockDtElement.Name = clockData.ClockIndex.ToString();
                // The element is hidden because it is shown only through its embedded id in the
                // text element built below.
                clockDtElement.Visible = false;
                clockDtElement.Rotation = (int)_context.OrionRotation;
                clockDtElement.EndBatchSetProperties();

                // Only secondary and tertiary clocks get an offset applied. Clock 1 uses the plain
                // time.
                if (clockData.ClockIndex > 1)
                {
                    _context.UpdateDatetimeElementOffset(clockDtElement, clockData.ClockIndex);
                }

                //We'll update there locations after sorted
                AddElement(clockDtElement, false, index);
                clockData.Element = clockDtElement;
            }

            //Create text element contains static text and embedded elements, so we process it as a normal text element
            StringBuilder sbData = new StringBuilder(fieldData);
            // Replaces from the last field back to the first, so a replacement of a different
            // length does not shift the StartPos of fields not yet replaced. For example, in
            // "A%dB%m" the "%m" at 4 is swapped before the "%d" at 1.
            for (i = clockFieldList.Count - 1; i >= 0; i--)
            {
                ZplClockData clockData = clockFieldList[i];
                sbData.Remove(clockData.StartPos, clockData.Length);
                sbData.Insert(clockData.StartPos, clockData.Element.GetEmbeddedElementIdString());
            }
            string txtData = sbData.ToString();

            // An element already opened by this field (for example a ^FB block) receives the text
            // with embedded ids. Otherwise a plain text element is created with the field font and
            // rotation.
            ElementModel txtElement = _context.CurrentElement;
            TextElementModel staticText;
            if (txtElement == null)
            {
                staticText = new TextElementModel(_context.OrionPrintheadData);
                staticText.BeginBatchSetProperties();
                staticText.SetFontData(defFontData);
                staticText.WidthX = defFontWidthFactor;
                staticText.Rotation = (int)_context.OrionRotation;
                staticText.Data = txtData;
                staticText.EndBatchSetProperties();
                txtElement = staticText;
            }
            else
            {
                _context.CurrentElement.Data = txtData;
            }

            AddElement(txtElement, false, index);
        }

        #region Field Commands

        /// <summary>
        /// Field Default Orientation
        /// ^FW
        /// 
        /// Description: Sets the default rotation and the default 
        /// justification used by the following fields.
        /// Format: ^FWr,z
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_FW(int index)
        {
            ZPLCommand cmd = _zplCommandList[index];

            if (cmd.ParameterCount > 0)
            {
                // Only sets the default. ^FO and ^FT pick it up when their own justification
                // parameter is missing or negative.
                _context.DefaultOrionRotation = ZPLContext.ZplRotationToOrionRotation(cmd.Parameters[0]);
            }

            if (cmd.ParameterCount > 1)
            {
                // A value that fails to parse or falls outside 0..2 becomes 0, so "^FWN,7" sets
                // justification 0.
                short justification = 0;
                Int16.TryParse(cmd.Parameters[1], out justification);
                if (justification < 0 || justification > 2) justification = 0;
                _context.DefaultJustification = justification;
            }
        }

        /// <summary>
        /// Field Origin
        /// ^FO
        /// 
        /// Description: The ^FO command sets the upper-left 
        /// corner of the field origin relative to the label home 
        /// (^LH) position. The field origin specification is based 
        /// upon the label home position primarily used with 
        /// free‑form printing. However, the location to start 
        /// referencing the field origin is in the upper left corner 
        /// of the print area that begins at (0,0).
        /// Ultimately, the field origin controls where the field 
        /// prints based on the upper-left corner of the field.
        /// Format: ^FOx,y,z
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_FO_FieldLocation(int index)
        {
            ZPLCommand cmd = _zplCommandList[index];
            // A missing coordinate is logged but processing goes on, and the coordinate stays at
            // 0.
            if (cmd.ParameterCount < 2)
            {
                AddConvertError_MissingParam(cmd.CommandString, cmd.ParameterCount, 2);
            }

            int x = 0, y = 0;
            // -1 marks "not given". Any negative result, whether from no parameter or from a
            // parsed negative number, falls back to the ^FW default below.
            short justification = -1;

            if (cmd.ParameterCount > 0)
            {
                if (!string.IsNullOrEmpty(cmd.Parameters[0]))
                {
                    if (!int.TryParse(cmd.Parameters[0], System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out x))
                    {
                        // On a parse failure TryParse leaves x at 0, so the field is still placed,
                        // at x = 0.
                        AddConvertLogMessage("X position should be an integer - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }

            if (cmd.ParameterCount > 1)
            {
                if (!string.IsNullOrEmpty(cmd.Parameters[1]))
                {
                    if (!int.TryParse(cmd.Parameters[1], System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out y))
                    {
                        AddConvertLogMessage("Y position should be an integer - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }

            if (cmd.ParameterCount > 2)
            {
                if (!string.IsNullOrEmpty(cmd.Parameters[2]))
                {
                    if (!short.TryParse(cmd.Parameters[2], System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out justification))
                    {
                        AddConvertLogMessage("Justification should be an integer - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }
            if (justification < 0) justification = _context.DefaultJustification;
            _context.Justification = justification;

            _context.Location = new System.Drawing.Point(x, y);
            // ^FO positions the upper-left corner of the field. ^FT sets this flag to true because
            // it positions the baseline corner, and that difference is the only change between the
            // two handlers.
            _context.LocationBottomLeft = false;

            System.Drawing.PointF l;
            // This must run after Location and LocationBottomLeft are set, because it derives both
            // the printhead and the converted location from them.
            _context.OrionPrintheadData = GetFieldPrintheadAndLocation(out l);
            _context.OrionLocation = l;
        }

        /// <summary>
        /// Field Typeset
        /// ^FT
        /// 
        /// Description: The ^FT command positions the bottom‑left 
        /// corner (baseline position for text) of the field origin.
        /// Format: ^FTx,y,z
        /// Comments: Text is always positioned from its baseline 
        /// which is the bottom of the text line (excluding 
        /// descenders).
        /// Example: ^FT100,50,N
        /// This example positions the origin of the text line at 
        /// 100 x, and 50 x (the baseline) to the upper left corner 
        /// of the field. The field begins at 100 x and 50 y.
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_FT(int index)
        {
            ZPLCommand cmd = _zplCommandList[index];
            // Same parsing rules as ^FO. The difference is that the location given here is the
            // bottom-left (baseline) corner.
            if (cmd.ParameterCount < 2)
            {
                AddConvertError_MissingParam(cmd.CommandString, cmd.ParameterCount, 2);
            }

            int x = 0, y = 0;
            short justification = -1;

            if (cmd.ParameterCount > 0)
            {
                if (!string.IsNullOrEmpty(cmd.Parameters[0]))
                {
                    if (!int.TryParse(cmd.Parameters[0], System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out x))
                    {
                        AddConvertLogMessage("X position should be an integer - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }

            if (cmd.ParameterCount > 1)
            {
                if (!string.IsNullOrEmpty(cmd.Parameters[1]))
                {
                    if (!int.TryParse(cmd.Parameters[1], System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out y))
                    {
                        AddConvertLogMessage("Y position should be an integer - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }

            if (cmd.ParameterCount > 2)
            {
                if (!string.IsNullOrEmpty(cmd.Parameters[2]))
                {
                    if (!short.TryParse(cmd.Parameters[2], System.Globalization.NumberStyles.Integer, GeneralUtility.EnglishUSNumberFormat, out justification))
                    {
                        AddConvertLogMessage("Justification should be an integer - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }
            if (justification < 0) justification = _context.DefaultJustification;
            _context.Justification = justification;

            _context.Location = new System.Drawing.Point(x, y);
            // True makes GetFieldPrintheadAndLocation treat (x, y) as the bottom-left corner.
            _context.LocationBottomLeft = true;

            System.Drawing.PointF l;
            _context.OrionPrintheadData = GetFieldPrintheadAndLocation(out l);
            _context.OrionLocation = l;
        }


        /// <summary>
        /// Opens a paragraph text element for ^FB and makes it the current element. The following
        /// ^FD or ^FN fills in its data.
        /// </summary>
        private void ProcessCommand_FB_ParaText(int index, ref int advance)
        {
            ZPLCommand cmd = _zplCommandList[index];
            float defFontWidthFactor;
            FontData defFontData = _context.GetFieldFont(out defFontWidthFactor);

            int width = 0;
            int heightZPL = 0;
            int lines = 0;
            // Defaults to 1 when no third parameter is given. An explicit 0 stays 0 and skips
            // conversion below.
            int lineSpace = 1;
            ElementAlignmentEnum alignment = ElementAlignmentEnum.TopLeft;

            if (cmd.ParameterCount > 0)
                width = ZPLContext.ParamToInt(cmd.Parameters[0], 0);

            if (cmd.ParameterCount > 1)
            {
                lines = ZPLContext.ParamToInt(cmd.Parameters[1], 0);
            }

            if (cmd.ParameterCount > 2)
                lineSpace = ZPLContext.ParamToInt(cmd.Parameters[2], 0);

            if (cmd.ParameterCount > 3)
            {
                // Any other value, including "L" or an empty parameter, keeps the top-left
                // alignment.
                if (cmd.Parameters[3] == "C")
                    alignment = ElementAlignmentEnum.TopCenter;
                else if (cmd.Parameters[3] == "R")
                    alignment = ElementAlignmentEnum.TopRight;
                else if (cmd.Parameters[3] == "J") //Justified
                    alignment = ElementAlignmentEnum.TopJustify;
            }

            int lineSpaceZPL = lineSpace;
            if (lineSpace > 0)
            {
                lineSpace = _context.ZplHeightToOrion(lineSpace);
                // A small positive spacing that rounds down to 0 after conversion is kept at 1, so
                // a requested gap never disappears.
                if (lineSpace == 0) lineSpace = 1;
            }

            if (lines > 0)
            {
                // The height counts n lines of font height plus n - 1 gaps. For example, 3 lines
                // with a font height of 20 and a spacing of 2 give 3*20 + 2*2 = 64. With lines at
                // 0 the height stays 0.
                heightZPL = lines * defFontData.Height + lineSpaceZPL * (lines - 1);
            }

            System.Drawing.Size size = _context.ZplSizeToOrionRefToLocation(width, heightZPL);

            ParaTextElementModel el = new ParaTextElementModel(this._context.OrionPrintheadData);
            el.BeginBatchSetProperties();
            // "0" is a placeholder until the following data command replaces it.
            el.Data = "0";

            el.SetFontData(defFontData);
            el.WidthX = defFontWidthFactor;
            el.Alignment = alignment;
            el.Bound = new System.Drawing.Rectangle(_context.OrionLocationRound, size);
            el.LineSpace = lineSpace;
            el.Rotation = (int)_context.OrionRotation;
            el.EndBatchSetProperties();

            _context.CurrentElement = el;
            // Records which command created the element, and overwrites the entry if the same
            // element is already registered.
            if (_elementCommandIndexList.ContainsKey(el))
                _elementCommandIndexList[el] = index;
            else
                _elementCommandIndexList.Add(el, index);
        }

        private string ProcessCommand_FB_ParaText_Convert(string fbData)
        {
            System.Text.StringBuilder sbParaTextData = new StringBuilder(fbData);
            // Order matters here. "\&" becomes a line break first, and only then are doubled
            // backslashes collapsed to a single one.
            sbParaTextData.Replace("\\&", "\r");
            sbParaTextData.Replace("\\\\", "\\");
            return sbParaTextData.ToString();
        }

        private void ProcessCommand_FD(int index)
        {
            // A ^FD without data is only a warning, and the field is still created with empty
            // text.
            if (_zplCommandList[index].ParameterCount == 0)
            {
                AddConvertLogMessage("No data specified for ^FD field - " + _zplCommandList[index].CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Warning);
            }

            string data = string.Empty;
            if (_zplCommandList[index].ParameterCount > 0)
            {
                data = ProcessCommand_FD_GetFieldData(_zplCommandList[index].Parameters[0]);
            }

            float defFontWidthFactor;
            FontData defFontData = _context.GetFieldFont(out defFontWidthFactor);

            // With no element already opened by this field, ^FD produces a plain text element.
            // Otherwise it fills the current element (a barcode, paragraph and so on) with the
            // data.
            ElementModel element = _context.CurrentElement;
            if (element == null)
            {
                TextElementModel staticText = new TextElementModel(_context.OrionPrintheadData);
                staticText.BeginBatchSetProperties();
                staticText.Data = data;
                staticText.SetFontData(defFontData);
                staticText.Alignment = ElementAlignmentEnum.TopLeft;
                staticText.WidthX = defFontWidthFactor;
                staticText.Rotation = (int)_context.OrionRotation;
                staticText.EndBatchSetProperties();
                element = staticText;
            }
            else
            {
                element.BeginBatchSetProperties();
                element.Data = data;

                if (element is TextElementModel)
                {
                    TextElementModel textElement = element as TextElementModel;
                    // For a barcode, the readable-text font is derived from the data and the
                    // narrow bar width, and the width factor is forced to 1 instead of using the
                    // field font.
                    if (_context.CurrentElement is BarcodeElementModel)
                    {
                        BarcodeElementModel barcodeElement = textElement as BarcodeElementModel;
                        defFontData = GetBarcodeHRFontData(data, barcodeElement.BarcodeNarrowBar);
                        defFontWidthFactor = 1;
                    }
                    textElement.SetFontData(defFontData);
                    textElement.WidthX = defFontWidthFactor;
                }
                element.EndBatchSetProperties();
            }
            // Passing true here differs from the ^FC, ^FN and text paths, which pass false.
            AddElement(element, true, index);
        }

        /// <summary>
        /// Counter Field - Incrementing Alphanumeric Serialization
        /// ^SF
        /// 
        /// Description: The ^SF command controls alphanumeric printing by incrementing or decrementing character segments within a data string. 
        /// Combine this command with the ^FN field number command for incrementing serial numbers.
        /// 
        /// Format: ^SF<original data string>,<mask>
        /// Comments: ^SF is combined with ^FD and ^FN as a way to increment serial numbers.
        /// Example: ^FD9998^FS
        /// ^FN1^SFZZZZ,0001
        /// By itself, this format might seem simple. However, the ^SF command can be used with the upper-case (D,A,O,H) and lower-case (d,a,o,h) characters separately.
        /// In our second (modified) example, using the alpha characters, printing is straightforward to increment from 9989 to 1010.
        /// Example: ^FD9998³^FS
        /// ^FD1010^FS
        /// Although the above example may look simple, variations of the values and how they are placed in the mask string may produce unexpected results.
        /// </summary>
        private void ProcessCommand_SF_CounterField(int index)
        {
            // Builds counter elements from a ^SF mask and step applied to the ^FD data, then
            // writes the text with embedded counter ids back into the current element.
            ZPLCommand cmd = _zplCommandList[index];
            if (cmd.ParameterCount < 2 || string.IsNullOrEmpty(cmd.Parameters[0].Trim()) || string.IsNullOrEmpty(cmd.Parameters[1].Trim()))
            {
                AddConvertLogMessage("Missing parameter for ^SF field - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                return;
            }
            // ^SF must directly follow a ^FD, because the data is read from that command. Anything
            // in between is reported and the counter is dropped.
            if (index == 0 || _zplCommandList[index - 1].Command.ToUpper() != "FD")
            {
                AddConvertLogMessage("Missing ^FD before ^SF field - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                return;
            }

            if (_zplCommandList[index - 1].ParameterCount == 0)
            {
                AddConvertLogMessage("No data specified for ^FD before ^SF field - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                return;
            }

            string mask = cmd.Parameters[0].Trim();
            string data = _zplCommandList[index - 1].Parameters[0];
            string cmdCounter = cmd.Parameters[1].Trim();
            // A mask longer than the data is cut from the left, so it stays aligned to the right
            // end of the data. For example, data "1234" with mask "DDDDDD" uses "DDDD".
            if (data.Length < mask.Length)
            {
                AddConvertLogMessage("Mask string longer than ^FD data. Truncated from the left." + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                mask = mask.Substring(mask.Length - data.Length);
            }

            const string maskChar = "DdHhOoAaNn%";
            List<string> maskList = SplitSFMask(mask);
            int i;
            for (i = 0; i < maskList.Count; i++)
            {
                // Every segment must begin with a known mask character. One bad segment drops the
                // whole ^SF.
                if (maskChar.IndexOf(maskList[i][0]) < 0)
                {
                    AddConvertLogMessage("^SF - Invalid character found in mask string - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    return;
                }
            }

            List<CounterElementModel> counters = new List<CounterElementModel>();
            StringBuilder sbText = new StringBuilder();
            float defFontWidthFactor = 1;
            FontData defFontData = _context.GetFieldFont(out defFontWidthFactor);
            CounterElementDirectionEnum direction = CounterElementDirectionEnum.Up;
            // A leading '-' on the step means a down counter, and the sign is removed before the
            // digits are parsed.
            if (cmdCounter.StartsWith("-"))
            {
                direction = CounterElementDirectionEnum.Down;
                cmdCounter = cmdCounter.Substring(1);
            }
            // The step string is padded on the left to the data length, so each mask segment reads
            // the step digits at the same position. For example, data "1234" with step "1" becomes
            // "   1", and only the last segment gets a non-zero step.
            cmdCounter = cmdCounter.PadLeft(data.Length);
            char defaultChar = '9';
            // Segments are processed from right to left, and this position walks back from the end
            // of the data by each segment's length.
            int parsedMaskPos = data.Length;
            for (i = maskList.Count - 1; i >= 0; i--)
            {
                parsedMaskPos -= maskList[i].Length;
                if (maskList[i][0] != '%')
                {
                    long minValue = 0;
                    long maxChar = 0;
                    long cmdValue = 0;
                    long curValue = 0;
                    bool lowerCase = char.IsLower(maskList[i][0]);
                    CounterElementDataFormatEnum dataFormat = CounterElementDataFormatEnum.Numeric;
                    switch (maskList[i][0])
                    {
                        case 'D':
                        case 'd':
                            dataFormat = CounterElementDataFormatEnum.Numeric;
                            defaultChar = '9';
                            break;
                        case 'H':
                        case 'h':
                            dataFormat = CounterElementDataFormatEnum.Hex;
                            defaultChar = 'F';
                            break;
                        case 'O':
                        case 'o':
                            dataFormat = CounterElementDataFormatEnum.Octal;
                            defaultChar = '7';
                            break;
                        case 'a':
                        case 'A':
                            dataFormat = CounterElementDataFormatEnum.AlphaNumeric;
                            defaultChar = 'Z';
                            break;
                        case 'n':
                        case 'N':
                            dataFormat = CounterElementDataFormatEnum.AlphaNumeric;
                            defaultChar = 'Z';
                            break;
                        default:
                            break;

                    }

                    // The maximum is the segment filled with its highest digit. "DDD" gives "999"
                    // = 999, and "HH" gives "FF" = 255.
                    CounterElementModel.TryParseCounterString(new string(defaultChar, maskList[i].Length), dataFormat, out maxChar);

                    string sMask = cmdCounter.Substring(parsedMaskPos, maskList[i].Length).TrimStart();
                    // A blank or unparsable step slice counts as 0.
                    if (!CounterElementModel.TryParseCounterString(sMask, dataFormat, out cmdValue)) //No decrement
                        cmdValue = 0;

                    string sData = data.Substring(parsedMaskPos, maskList[i].Length);
                    if (!CounterElementModel.TryParseCounterString(sData, dataFormat, out curValue))
                        curValue = 0;
                    // The starting value taken from the data is clamped into 0..max, and
                    // unparsable data starts at 0.
                    if (curValue < minValue) curValue = minValue;
                    if (curValue > maxChar) curValue = maxChar;

                    CounterElementModel newElement = new CounterElementModel(_context.OrionPrintheadData);
                    newElement.BeginBatchSetProperties();
                    newElement.SetFontData(defFontData);
                    newElement.WidthX = defFontWidthFactor;

                    newElement.Direction = direction;
                    newElement.Format = dataFormat;
                    newElement.LowerCase = lowerCase;
                    newElement.Padding = PaddingEnum.Zero;
                    // A down counter runs from max to 0, and an up counter from 0 to max.
                    if (direction == CounterElementDirectionEnum.Up)
                    {
                        newElement.Start = 0;
                        newElement.Stop = maxChar;
                    }
                    else
                    {
                        newElement.Start = maxChar;
                        newElement.Stop = 0;
                    }
                    newElement.Current = curValue;

                    newElement.Trigger = CounterElementModel.VALUE_COUNTER_PRINT_TRIGGER;
                    // A segment with step 0 still moves by 1, but only when the segment to its
                    // right (the previous counter in this list) fires, which gives carry-style
                    // chaining. The rightmost segment prints on every label.
                    if (cmdValue < 1)
                    {
                        newElement.Step = 1; //Command value 0 doesn't change the value per emulation
                        if (counters.Count > 0)
                            newElement.Trigger = counters[counters.Count - 1].Id;
                    }
                    else
                    {
                        newElement.Step = cmdValue;
                    }
                    newElement.Visible = false;

                    newElement.EndBatchSetProperties();
                    // The element returned may be an existing counter reused in place of the new
                    // one. Its id is what gets embedded.
                    newElement = AddOrReuseCounterElement(newElement, index);
                    counters.Add(newElement);
                    sbText.Insert(0, newElement.GetEmbeddedElementIdString());
                }
                else //No special character, it's a normal text
                {
                    sbText.Insert(0, data.Substring(parsedMaskPos, maskList[i].Length));
                }
            }
            sbText.Insert(0, data.Substring(0, parsedMaskPos));

            // With no current element, the built text is discarded.
            if (_context.CurrentElement != null)
            {
                if (_context.CurrentElement is BarcodeElementModel)
                {
                    // Barcode data goes through the same barcode data handling as ^FD before it is
                    // stored.
                    this.ProcessCommand_FD_GetFieldData_Barcode(sbText);
                }
                _context.CurrentElement.Data = sbText.ToString();
            }
        }

        #endregion

        #region FH, FN

        /// <summary>
        /// Field Hexadecimal Indicator
        /// ^FH
        /// 
        /// Description: Field Hexadecimal Indicator enables you to define the hexadecimal 
        /// indicator (default is the underscore character). When the hexadecimal indicator 
        /// is encountered in the ^FD statement, the next 2 characters are assumed to be 
        /// hexadecimal and converted. This allows input of control characters and any 
        /// character in the ZPL character set (0-255).
        /// 
        /// Format: ^FHi
        /// Example: ^FD4" HEIGHT 5_5cMETERS WIDE^FS
        /// In the above example, 5_5c is the superscript 2 character 
        /// (5 å“2 meters wide).
        /// Example: Superscript 2 character displayed
        /// ^XA
        /// ^FT160,150^F8^FB320,1,,
        /// ^FD4" HEIGHT 5_5cMETERS WIDE^FS
        /// ^XZ
        /// </summary>
        private void ProcessCommand_FH_HexIndicator(int index)
        {
            // The underscore is the default. A blank parameter keeps the underscore.
            char indicator = '_';
            if (_zplCommandList[index].ParameterCount > 0)
            {
                if (_zplCommandList[index].Parameters[0].Trim().Length > 0)
                {
                    indicator = _zplCommandList[index].Parameters[0][0];
                }
            }
            _context.HexIndicator = indicator;
        }

        /// <summary>
        /// FN Field Number
        /// This command is used in ZPL to print variable fields that are defined at the time of printing. 
        /// In Orion, each label has a default data structure - element_list, with fixed number of textual 
        /// elements - data_list, many fields in ZPL label will be mapped to the element_data, but some won't.
        /// Orion uses the database ID of textual element as index for automatic batching. By default, the 
        /// elements created from this command will start at data_list.size + 2011.
        /// 
        /// In ZPL, field number can be any integer in range of 0-9999 while the default value is 0. Orion uses 
        /// database id as index of automatic batching, the default index will be placed after the default fixed 
        /// number of fields in data_list. The ^FN with field number n will be located at dataIndex = start + n.
        /// 
        /// http://www.ups.com/uos/SDT/dev/zplprintingguide
        /// Use the command ^FN followed by a number to define a variable field in the label format. The variable
        /// data is sent via the ^DF command or -D switch. One label can have several format strings for printing. 
        /// If you have an item number for example that contains non consecutive numbers, you can load the format 
        /// memory once, then send each variable to be inserted in your pre-loaded format.
        /// 
        /// Prefix Syntax: ^FN n,"name" (< 2.1.3) use double quote around name will cause error in this version.
        /// Prefix Syntax: ^FN n,name (>= 2.1.3)
        /// n = 0-9999
        /// 
        /// 2.1.3.32 Orion supports any string as name to identify the elements, the element name equals
        /// element.name which is zero-based.
        /// </summary>
        private void ProcessCommand_FN_FieldNumber(int index)
        {
            // Turns the current field, or a new text element, into a sequential variable field
            // indexed by the ^FN number.
            ZPLCommand cmd = _zplCommandList[index];
            int n = 0; string name = string.Empty;

            //2.1.3.32 support any numbers as name to identify the elements, the element name equals element.number
            if (cmd.ParameterCount >= 1)
            {
                string paramN = cmd.Parameters[0];
                if (paramN != null)
                {
                    // The parameter splits at its first double quote: the part before it is the
                    // number and the rest is the name. For example, "5\"Lot\"" gives n = 5 and
                    // name "Lot", and "7" gives n = 7 with no name.
                    int end = paramN.IndexOf('"');
                    if (end < 0) end = paramN.Length;
                    paramN = paramN.Substring(0, end);
                    name = cmd.Parameters[0].Substring(end);
                }
                n = ZPLContext.ParamToInt(paramN, 0);
                if (cmd.ParameterCount > 1) name = cmd.Parameters[1] ?? string.Empty;
            }

            if (name.Length > 0)
            {
                // Surrounding quotes are removed only when both are present, so "\"Lot" keeps its
                // quote.
                if (name.StartsWith("\"") && name.EndsWith("\""))
                {
                    name = name.Substring(1, name.Length - 2);
                }
            }

            ElementModel element = _context.CurrentElement;
            if (element == null)
            {
                float fontWidthFactor;
                FontData fontData = _context.GetFieldFont(out fontWidthFactor);
                TextElementModel staticText = new TextElementModel(_context.OrionPrintheadData);
                staticText.BeginBatchSetProperties();
                staticText.SetFontData(fontData);
                staticText.WidthX = fontWidthFactor;
                staticText.ElementType = ElementTypeEnum.AutoData;
                staticText.AutoDataIndex = n;
                staticText.AutoDataLength = Host.Settings.ZplAutoDataLength;
                // "1234" is a placeholder that the automatic data source replaces at print time.
                staticText.Data = "1234";
                staticText.Alignment = ElementAlignmentEnum.TopLeft;
                staticText.Rotation = (int)_context.OrionRotation;
                staticText.Name = name;
                staticText.EndBatchSetProperties();
                element = staticText;
            }
            else
            {
                element.BeginBatchSetProperties();
                element.ElementType = ElementTypeEnum.AutoData;
                // Applied to the existing element as well, so ^FN after ^FB or a barcode turns
                // that element into a variable field.
                element.AutoDataIndex = n;
                element.AutoDataLength = Host.Settings.ZplAutoDataLength;
                element.Data = "1234";
                element.Name = name;
                element.EndBatchSetProperties();
            }
            AddElement(element, false, index);
        }
        #endregion

        /// <summary>
        /// Inverse the background color
        /// FR
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_FR(int index)
        {
            //Set All Black will be checked after process command is done
            _context.OrionInverseBg = true;
        }

        /// <summary>
        /// Clear all field settings - FS (Field Separator)
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_FS(int index)
        {
            // Ends the field, so settings such as the current element, inverse background and
            // field position do not carry over to the next field.
            _context.ResetFieldSettings();
        }


        private void ProcessCommand_FX(int index)
        {

        }
        #endregion

        #region Label commands

        /// <summary>
        /// LH Label Home - General setting of print area offset, we use it as an Orion offset of design area, 
        /// so different printheads will be offset according this parameter affecting the final print area (^PW, ^LL).
        /// New ZPL II command introduced in protocol V48.15.6
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_LH_LabelHome(int index)
        {
            // Starts from the current home, so an empty or missing parameter keeps that
            // coordinate. ParamToInt also falls back to the old value when parsing fails.
            System.Drawing.Point home = _context.HomeLocation;
            ZPLCommand cmd = _zplCommandList[index];
            if (cmd.ParameterCount > 0 && !string.IsNullOrEmpty(cmd.Parameters[0]))
            {
                home.X = ZPLContext.ParamToInt(cmd.Parameters[0], home.X);
            }
            if (cmd.ParameterCount > 1 && !string.IsNullOrEmpty(cmd.Parameters[1]))
            {
                home.Y = ZPLContext.ParamToInt(cmd.Parameters[1], home.Y);
            }
            // Later fields use this offset when their positions are converted.
            _context.HomeLocation = home;
        }

        /// <summary>
        /// LL Label Length
        /// 
        /// Description: The ^LL command defines the label length. The ^LH command width will be added to the length.
        /// Format: ^LLy
        /// y = label length in dots; maximum length determined by the specific printer. Examples of larger dot values include: (300dpi)305 dots=1.0" label length; 203 dots=2.0" label length.  In the case of 600 dpi, 610 dots=1.0" label length
        /// Comments: Additional Information: Each label length corresponds with a unique registration position as related to the preprint web sensor. Registration position will remain the same across all printers for a given label length when using the ^LLy command. At any time during label formatting, the printer may be set back to automatically detect label length. This is accomplished by sending ^LL0, which clears the ^LL value from memory, and the printer will adjust to any media length between the minimum and maximum label length for that printer. In addition to that, a ZPL overrule such as the ^LL command shall have an override like functionality. Through this function, the customer shall have a better control over label formatting and label positioning.
        /// Example: ^LL273 Sets label length to .91
        /// ^LL0 clears the command and enables automatic adjustment of label length
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_LL_LabelLength(int index)
        {
        }

        #endregion
        #endregion
    }
}
