/*
 * Turns parsed ZPL graphic, stored-graphic recall and barcode commands from _zplCommandList into
 * element models, and post-processes field data text. Graphic and recall commands build a
 * GraphicElementModel, or for some symbols a TextElementModel, at the context's current location
 * and pass it to AddElement with the command index. Barcode commands instead build a
 * BarcodeElementModel, make it _context.CurrentElement and record its command index, so that
 * ProcessCommand_FD_GetFieldData later routes field data to barcode handling. Defaults set by the
 * BY command are kept in _context and read by later barcode commands, and _zplBitmapList maps
 * stored graphic names to local files for recall and cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using Neodynamic.WinControls.BarcodeProfessional;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        #region Graphic
        /// <summary>
        /// Builds one graphic element from a G-family command, choosing the shape from the second
        /// character of the command name. Each branch fills gType, width, height, border thickness
        /// and rotation in ZPL units; a shared tail converts the size and adds the element. The S
        /// branch may consume a following data field through GetFollowingDataField, which moves
        /// advance forward.
        /// </summary>
        private void ProcessCommand_Graphic(int index, ref int advance)
        {
            ZPLCommand command = _zplCommandList[index];
            // A one-character command leaves cmd as a space, which matches no branch, so nothing
            // is created.
            char cmd = ' ';
            if (command.Command.Length > 1)
                cmd = command.Command[1];
            string gType = string.Empty;
            // Defaults of 3 by 3 with a border of 1 apply to the shapes whose parameters are
            // missing.
            int width = 3;
            int height = 3;
            int borderThickness = 1;
            int rotation = 0;
            bool keepAspectRatio = false;
            if (cmd == 'B')
            {
                // For a box the defaults drop to 1 by 1, so a box with no parameters ends up as
                // small as its border allows.
                width = height = 1;
                if (command.Parameters.Count > 0)
                    width = ZPLContext.ParamToInt(command.Parameters[0], width);
                if (command.Parameters.Count > 1)
                    height = ZPLContext.ParamToInt(command.Parameters[1], height);
                if (command.Parameters.Count > 2)
                    borderThickness = ZPLContext.ParamToInt(command.Parameters[2], borderThickness);
                // Width and height are raised to at least the border thickness, so the border
                // always fits. For example, parameters 100, 2 and 5 give a 100 by 5 box with a
                // 5-dot border.
                if (width < borderThickness)
                    width = borderThickness;
                if (height < borderThickness)
                    height = borderThickness;
                // Only the border is converted here. Width and height stay in ZPL units until
                // ZplSizeToOrionRefToLocation converts them in the shared tail. The border is then
                // clamped to at least 1.
                borderThickness = _context.ZplHeightToOrion(borderThickness);
                if (borderThickness < 1)
                    borderThickness = 1;
                gType = GraphicElementModel.GenerateOrionGraphicType_Rectangle(borderThickness, false);
            }
            else if (cmd == 'C')
            {
                // circle
                if (command.Parameters.Count > 0)
                    width = ZPLContext.ParamToInt(command.Parameters[0], 3);
                if (command.Parameters.Count > 1)
                    borderThickness = ZPLContext.ParamToInt(command.Parameters[1], 1);
                // A circle takes one diameter, so height copies width and the ellipse comes out
                // round.
                height = width;
                borderThickness = _context.ZplHeightToOrion(borderThickness);
                if (borderThickness < 1)
                    borderThickness = 1;
                gType = GraphicElementModel.GenerateOrionGraphicType_Ellipse(borderThickness, false);
            }
            else if (cmd == 'D')
            {
                // diagnal line
                if (command.Parameters.Count > 0)
                    width = ZPLContext.ParamToInt(command.Parameters[0], borderThickness);
                // Missing width or height fall back to the current border thickness, which is
                // still 1 at this point.
                if (command.Parameters.Count > 1)
                    height = ZPLContext.ParamToInt(command.Parameters[1], borderThickness);
                if (command.Parameters.Count > 2)
                    borderThickness = ZPLContext.ParamToInt(command.Parameters[2], 1);
                bool rightLeft = false;
                // Parameter 3 is skipped. Parameter 4 set to "L" or a backslash flips the line's
                // direction through rightLeft, and any other value keeps the default direction.
                if (command.Parameters.Count > 4)
                {
                    if (command.Parameters[4] == "L" || command.Parameters[4] == "\\")
                        rightLeft = true;
                }
                // Unlike B and C, the line thickness is passed on as parsed, without
                // ZplHeightToOrion and without the clamp to at least 1.
                gType = GraphicElementModel.GenerateOrionGraphicType_Line(borderThickness, rightLeft);
            }
            else if (cmd == 'E')
            {
                // ellipse
                if (command.Parameters.Count > 2)
                    borderThickness = ZPLContext.ParamToInt(command.Parameters[2], 1);
                if (command.Parameters.Count > 0)
                    width = ZPLContext.ParamToInt(command.Parameters[0], borderThickness);
                if (command.Parameters.Count > 1)
                    height = ZPLContext.ParamToInt(command.Parameters[1], borderThickness);
                gType = GraphicElementModel.GenerateOrionGraphicType_Ellipse(borderThickness, false);
            }
            else if (cmd == 'S')
            {
                // symbol
                string type = string.Empty;
                string fileName = string.Empty;
                // Fetches the data field that follows and its symbol letter in type. advance is
                // updated so the caller skips that field.
                ZPLCommand cDataField = GetFollowingDataField(index, ref advance, out type);
                if (command.ParameterCount > 0)
                {
                    rotation = _context.ZplRotationToOrion(command.Parameters[0]);
                }
                // Symbol height and width start from the context's default font size, and
                // parameters 1 and 2 override them.
                height = _context.DefaultFontHeight;
                if (command.ParameterCount > 1)
                {
                    height = ZPLContext.ParamToInt(command.Parameters[1], _context.DefaultFontHeight);
                }

                width = _context.DefaultFontWidth;
                if (command.ParameterCount > 2)
                {
                    width = ZPLContext.ParamToInt(command.Parameters[2], _context.DefaultFontWidth);
                }
                float fontSizeParam;
                bool isBold;
                bool isItalic;
                // Asks the context for a native font standing in for the GS font at this size. fd
                // is null when there is none, and that choice decides below whether a symbol
                // becomes text or a picture file.
                FontData fd = _context.ZplFontToOrionNativeFont("GS", height, width, out fontSizeParam, out isBold, out isItalic);

                // Without a following data field, fileName stays empty and no element is produced.
                // A, B and C map to a single character when a native font exists, or to a picture
                // file otherwise; D and E always map to a picture file.
                if (cDataField != null)
                {
                    if (type == "A")
                        fileName = fd == null ? "Registered.wmf" : "®";
                    else if (type == "B")
                        fileName = fd == null ? "Copywrite.wmf" : "©";
                    else if (type == "C")
                        fileName = fd == null ? "TradeMark.wmf" : "™";
                    else if (type == "D")
                        fileName = "UL Logo.wmf";
                    else if (type == "E")
                        fileName = "CSA.png";
                }
                if (!string.IsNullOrEmpty(fileName))
                {
                    // With a native font, A, B and C become a text element carrying that single
                    // character in fd's font. gType is then cleared so the shared graphic tail
                    // below does not add a second element.
                    if (fd != null && (type == "A" || type == "B" || type == "C"))
                    {
                        // translate GS internal symbols to native text element
                        TextElementModel te = new TextElementModel(_context.OrionPrintheadData);
                        te.BeginBatchSetProperties();
                        te.SetFontData(fd);
                        te.Data = fileName;
                        te.Location = _context.OrionLocationRound;
                        // Re-derives WidthX through GetOrionMakeupWidthX from the value
                        // SetFontData produced.
                        te.WidthX = _context.GetOrionMakeupWidthX((float)te.WidthX);
                        te.Rotation = rotation;
                        te.EndBatchSetProperties();
                        AddElement(te, false, index);

                        gType = string.Empty;
                    }
                    else
                    {
                        // translate GS internal symbols (GS font itself is not a ttf)
                        gType = Host.GraphicsFolder + "Lib\\" + fileName;
                        // A missing library file is only logged as an error. gType keeps the path,
                        // so a graphic element naming the missing file is still created below.
                        if (!File.Exists(gType))
                        {
                            AddConvertLogMessage(command.CommandString + " - Graphic file not found for Graphic Symbol - " + fileName, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                        }
                        // A and B are drawn at half the font size and C at 32 percent. For
                        // example, a 60-dot height becomes 30 for A and 60*32/100 = 19 for C with
                        // integer division.
                        if (type == "A" || type == "B")
                        {
                            // normal size
                            width = width / 2;
                            height = height / 2;

                        }
                        else if (type == "C")
                        {
                            // small size
                            width = width * 32 / 100;
                            height = height * 32 / 100;
                        }
                        // A width that reaches zero or below, such as a width of 1 halved to 0,
                        // switches the element to aspect-ratio sizing. The shared tail then
                        // replaces the size with the bitmap's own size.
                        if (width <= 0)
                        {
                            width = 0;
                            keepAspectRatio = true;
                        }
                    }
                }
            }
            else if (cmd == 'F')
            {
                // file
                if (command.ParameterCount > 4)
                {
                    // Only with at least five parameters. Parameter 4, the raw graphic data, is
                    // passed on as the file name hint.
                    gType = command.Parameters[4];
                    // Width is parameter 3 times 8. Height is parameter 2 times 8 divided by that
                    // width, guarded against division by zero. For example, 10 and 800 give width
                    // 80 and height 800*8/80 = 80.
                    width = ZPLContext.ParamToInt(command.Parameters[3], 0) * 8;
                    height = width > 0 ? ZPLContext.ParamToInt(command.Parameters[2], 0) * 8 / width : 0;
                }
            }

            // An element is created only when a graphic source is known and at least one dimension
            // is positive. This lets the zero-width symbol case through as long as its height is
            // positive.
            if (!string.IsNullOrEmpty(gType) && (width > 0 || height > 0))
            {
                GraphicElementModel g = new GraphicElementModel(_context.OrionPrintheadData);
                g.BeginBatchSetProperties();
                // Every property is set between BeginBatchSetProperties and EndBatchSetProperties,
                // so the element sees them as one batch.
                g.PrintheadSpan = true;
                g.SourceGraphicFileNameHint = gType;
                g.Location = _context.OrionLocationRound;
                // Converts the ZPL width and height to element units relative to the current
                // location.
                g.GraphicSize = _context.ZplSizeToOrionRefToLocation(width, height);
                g.Rotation = rotation;
                g.GrayLevelThreshold = _context.DefaultGrayscaleThreshold;
                g.Tint = _context.DefaultTint;
                if (cmd == 'S')
                {
                    g.KeepAspectRatio = keepAspectRatio;
                    if (keepAspectRatio)
                    {
                        // Measures the bitmap as it would be displayed, then turns KeepAspectRatio
                        // back off and fixes GraphicSize to that measured size converted by
                        // GetOrionMakeupSize.
                        Size s = g.GetBitmapForDisplay(ElementDisplayFormatEnum.RealData, false).Size;
                        g.KeepAspectRatio = false;
                        g.GraphicSize = _context.GetOrionMakeupSize(s);
                    }
                }

                g.EndBatchSetProperties();

                AddElement(g, false, index);
            }
        }
        #endregion

        #region Recall Graphic
        /// <summary>
        /// Places a previously stored graphic, named in parameter 0, at the current location. Its
        /// pixel size is scaled by integer multipliers in parameters 1 and 2, both defaulting to 1.
        /// Each failure is logged and produces no element.
        /// </summary>
        private void ProcessCommand_XG_RecallGraphic(int index)
        {
            ZPLCommand command = _zplCommandList[index];

            // recall graphic
            string gName = string.Empty;
            string gType = string.Empty;
            int multiX = 1;
            int multiY = 1;

            if (command.ParameterCount > 0)
                gName = command.Parameters[0];
            if (command.ParameterCount > 1)
                multiX = ZPLContext.ParamToInt(command.Parameters[1], multiX);
            if (command.ParameterCount > 2)
                multiY = ZPLContext.ParamToInt(command.Parameters[2], multiY);
            if (string.IsNullOrEmpty(gName))
            {
                AddConvertLogMessage("No graphic name specified - " + command.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
            }
            else
            {
                // The first lookup compares the whole stored key with the given name, ignoring
                // case.
                gType = GetStoredBitmap(gName, false);
                if (string.IsNullOrEmpty(gType))
                {
                    // case insensitive
                    string gNameNoExt = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(gName);
                    // The fallback strips the extension from the requested name and compares it
                    // with each stored key reduced the same way. For example, a request for
                    // "logo.png" finds an entry stored as "LOGO.GRF".
                    gType = GetStoredBitmap(gNameNoExt, true);
                }
                // The stored path must also still exist on disk, since entries can outlive their
                // files.
                if (string.IsNullOrEmpty(gType) || !File.Exists(gType))
                {
                    AddConvertLogMessage("Stored graphic file not found - " + command.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                }
                else
                {
                    try
                    {
                        Size s;
                        // The bitmap is opened only to read its size and is disposed before the
                        // element is built, which releases the file handle Image.FromFile holds.
                        // If the loaded image is not a Bitmap, the as-cast yields null and the
                        // resulting exception is logged by the catch below.
                        using (Bitmap b = Image.FromFile(gType) as Bitmap)
                        {
                            // Multipliers scale the pixel size before conversion. For example, a
                            // 100 by 40 image with multipliers 2 and 3 gives 200 by 120 ZPL units.
                            s = _context.ZplSizeToOrionRefToLocation(b.Width * multiX, b.Height * multiY);
                        }
                        if (s.Width > 0 || s.Height > 0)
                        {
                            GraphicElementModel g = new GraphicElementModel(_context.OrionPrintheadData);
                            g.BeginBatchSetProperties();
                            g.PrintheadSpan = true;
                            g.SourceGraphicFileNameHint = gType;
                            g.Location = _context.OrionLocationRound;
                            g.GraphicSize = s;
                            // Aspect ratio is turned off because the size was already computed
                            // explicitly from the image and the multipliers.
                            g.KeepAspectRatio = false;
                            g.GrayLevelThreshold = _context.DefaultGrayscaleThreshold;
                            g.Tint = _context.DefaultTint;
                            g.EndBatchSetProperties();

                            AddElement(g, false, index);
                        }
                    }
                    catch (Exception ex)
                    {
                        AddConvertLogMessage("Failed to load graphic - " + command.CommandString + "\n" + ex.Message, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Deletes every stored graphic's local file, tolerating failures through TryDeleteFile,
        /// and then empties the map so later recalls find nothing.
        /// </summary>
        private void ResetStoredBitmap()
        {
            foreach (KeyValuePair<string, string> pair in _zplBitmapList)
            {
                if (!string.IsNullOrEmpty(pair.Value))
                {
                    // try to delete file
                    FileIOUtility.TryDeleteFile(pair.Value);
                }
            }

            _zplBitmapList.Clear();
        }
        /// <summary>
        /// Registers or overwrites the local file for a stored graphic name; the last store under a
        /// key wins.
        /// </summary>
        private void AddStoreBitmap(string key, string localFile)
        {
            if (_zplBitmapList.ContainsKey(key))
                _zplBitmapList[key] = localFile;
            else
                _zplBitmapList.Add(key, localFile);
        }
        /// <summary>
        /// Linear search over _zplBitmapList that returns the first matching file path, or null
        /// when none matches. Comparison is always case-insensitive. With fileNameOnly, each stored
        /// key is reduced to its file name without extension, so the caller must pass a name
        /// already reduced the same way.
        /// </summary>
        private string GetStoredBitmap(string key, bool fileNameOnly)
        {
            string pairKey;
            foreach (KeyValuePair<string, string> pair in _zplBitmapList)
            {
                pairKey = pair.Key;
                if (fileNameOnly)
                {
                    pairKey = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(pair.Key);
                }
                if (key.Equals(pairKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return pair.Value;
                }
            }
            return null;
        }
        #endregion

        #region Barcode
        /// <summary>
        ///  get barcode height from command parameters
        /// </summary>
        /// <param name="command"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int ProcessCommand_SetBarcode_Height(ZPLCommand command, int index)
        {
            // set height, no. of dots
            int height = 0;
            // A missing or empty parameter, or one that parses to 0, falls back to the context's
            // default barcode height. The result is therefore in converted units and is zero only
            // if the conversion itself yields zero.
            if (command.ParameterCount > index
                && command.Parameters[index] != "")
            {
                height = ZPLContext.ParamToInt(command.Parameters[index], 0);
            }
            if (height == 0)
                height = _context.DefaultBarcodeHeight;
            // return orion height
            return _context.ZplHeightToOrion(height);
        }
        /// <summary>
        /// get text position from command parameters
        /// </summary>
        private BarcodeTextPositionEnum ProcessCommand_Barcode_GetTextPosition(
            ZPLCommand command, int textParamIndex, int textAboveCodeIndex)
        {
            // -1 is the sentinel for no human-readable text. ProcessCommand_Barcode uses it to
            // decide whether to add font height to the barcode.
            BarcodeTextPositionEnum pos = (BarcodeTextPositionEnum)(-1);
            // Text is shown unless the parameter is exactly "N", so a missing parameter still
            // shows text below the bars. A "Y" at textAboveCodeIndex moves it above; a negative
            // index disables that check.
            if (textParamIndex >= command.ParameterCount
                || command.Parameters[textParamIndex] != "N")
            {
                pos = BarcodeTextPositionEnum.BottomCenter;
                if (textAboveCodeIndex >= 0 && command.ParameterCount > textAboveCodeIndex
                    && command.Parameters[textAboveCodeIndex] == "Y")
                {
                    pos = BarcodeTextPositionEnum.AboveBarcode;
                }
            }
            return pos;
        }
        private bool ProcessCommand_Barcode_GetCheckDigit(ZPLCommand command, int index)
        {
            // True only for an exact uppercase "Y" at that position; a missing parameter means no
            // check digit.
            return command.ParameterCount > index
                    && command.Parameters[index] == "Y";
        }
        /// <summary>
        /// 'BY' - Bar Code Field Default (C4)
        /// </summary>
        /// <param name="index"></param>
        private void ProcessCommand_BY_BarcodeDefault(int index)
        {
            // Stores the narrow-bar width, ratio and default height in _context, where later
            // barcode commands read them as defaults. A height parsing to 0 is ignored so the
            // previous default stays.
            ZPLCommand command = _zplCommandList[index];
            if (command.ParameterCount > 0)
            {
                _context.DefaultBarcodeNB = ZPLContext.ParamToInt(command.Parameters[0], _context.DefaultBarcodeNB);
            }
            if (command.ParameterCount > 1)
            {
                _context.DefaultBarcodeRatio = ZPLContext.ParamToFloat(command.Parameters[1], _context.DefaultBarcodeRatio);
            }
            if (command.ParameterCount > 2)
            {
                int defaultHeight = ZPLContext.ParamToInt(command.Parameters[2], 0);
                if (defaultHeight != 0)
                    _context.DefaultBarcodeHeight = defaultHeight;
            }
        }

        /// <summary>
        /// Derives the human-readable text font from the narrow bar width. The context supplies a
        /// size for nb, the font manager validates it, and the font data is built from the fixed
        /// BarcodeHRTextFontFaceName face.
        /// </summary>
        private FontData GetBarcodeHRFontData(string barcodeData, int nb)
        {
            int hrnb;
            float fsize;
            FontData fd = _context.GetBarcodeFieldFont(nb, out hrnb, out fsize);
            // validate size
            int valdHRHeight = Host.FontManagerInstance.ValidateBarcodeHRHeight(hrnb, false);
            IFont font = Host.FontManagerInstance.GetTrueTypeFont(BarcodeElementModel.BarcodeHRTextFontFaceName);
            return Host.FontManagerInstance.CreateFontData(
                font, valdHRHeight);
        }

        /// <summary>
        /// Builds a barcode element from a B-family command, with the symbology chosen by the
        /// second character of the command name. Each branch reads its own parameter positions for
        /// height, text position, check digit and symbology options. The shared tail applies
        /// defaults, converts units, sizes for the text line and parks the element as the current
        /// element, where a later field data command supplies its content.
        /// </summary>
        private void ProcessCommand_Barcode(int index, ref int advance)
        {
            ZPLCommand command = _zplCommandList[index];
            char cmdIdentity = command.Command[1];
            IList<string> parameters = command.Parameters;

            int height = 0;
            int narrowBar = _context.DefaultBarcodeNB;
            float ratio = 0;
            bool checkDigit = false;
            // -2 marks an unsupported or unrecognised symbology. Branches that leave it there, or
            // reset it, end in the log message at the bottom instead of an element.
            BarcodeSymbologyEnum sym = (BarcodeSymbologyEnum)(-2);
            int rot = 0;

            // Rotation comes from parameter 0 for every identity except 'D'.
            if (cmdIdentity != 'D' && command.ParameterCount > 0)
            {
                rot = _context.ZplRotationToOrion(command.Parameters[0]);
            }
            
            BarcodeTextPositionEnum pos = (BarcodeTextPositionEnum)(-1);
            BarcodeElementModel barcode = new BarcodeElementModel(_context.OrionPrintheadData);
            barcode.BeginBatchSetProperties();
            barcode.BarcodeTextPosition = (BarcodeTextPositionEnum)(-1);
            barcode.WidthX = 1;
            barcode.TrimQuietZone = true;

            if (cmdIdentity == '2')
            {
                // code 2 of 5 interleaved
                sym = BarcodeSymbologyEnum.Interleaved2of5;

                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);
                checkDigit = ProcessCommand_Barcode_GetCheckDigit(command, 4);

            }
            else if (cmdIdentity == '3')
            {
                // code 3 of 9
                sym = BarcodeSymbologyEnum.Code39;

                // Code 39 uses a different parameter order from the other linear codes: check
                // digit at 1, height at 2 and text flags at 3 and 4.
                checkDigit = ProcessCommand_Barcode_GetCheckDigit(command, 1);
                height = ProcessCommand_SetBarcode_Height(command, 2);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 3, 4);

            }
            else if (cmdIdentity == '7')
            {
                // PDF417
                sym = BarcodeSymbologyEnum.PDF417;
                int ecLevel = 0;
                int columns = 1;
                int rows = 1;
                bool trunct = false;
                if (command.ParameterCount > 2)
                    ecLevel = ZPLContext.ParamToInt(command.Parameters[2], 0);
                if (command.ParameterCount > 3)
                    columns = ZPLContext.ParamToInt(command.Parameters[3], columns);
                if (command.ParameterCount > 4)
                    rows = ZPLContext.ParamToInt(command.Parameters[4], rows);
                if (command.ParameterCount > 5
                    && command.Parameters[5].ToUpper() == "Y")
                    trunct = true;

                barcode.PDF417ECLevel = ecLevel;
                barcode.PDF417Truncated = trunct;

                barcode.PDF417Columns = columns;
                barcode.PDF417Rows = rows;

                // Parameter 1 is a per-row height, so the total is the converted row height times
                // the row count. If rows parses as 0 the product is 0, and the unconverted default
                // height is used.
                height = ProcessCommand_SetBarcode_Height(command, 1) * rows;
                if (height == 0)
                    height = _context.DefaultBarcodeHeight;
            }
            else if (cmdIdentity == '8')
            {
                // EAN 8
                sym = BarcodeSymbologyEnum.EAN8;

                // set height, no. of dots
                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);
            }
            else if (cmdIdentity == '9')
            {
                // UPCE: 
                // If zero suppression is on, it can only accept 6, 7, or 8 digit number strings. 
                // The 7th digit must be either a 0 or a 1.
                // If zero suppression is off, it can only accept 11 and 12 digit number strings. 
                // The 12th digit must be either a 0 or a 1.
                sym = BarcodeSymbologyEnum.UPCE;

                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);
                checkDigit = ProcessCommand_Barcode_GetCheckDigit(command, 4);

            }
            else if (cmdIdentity == 'A')
            {
                // full ASCII Code 39
                sym = BarcodeSymbologyEnum.Code39FullASCII;

                // set height, no. of dots
                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);
                checkDigit = ProcessCommand_Barcode_GetCheckDigit(command, 4);
            }
            else if (cmdIdentity == 'C')
            {
                // code 128
                sym = BarcodeSymbologyEnum.Code128;

                // set height, no. of dots
                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);

            }
            else if (cmdIdentity == 'E')
            {
                // EAN 13
                sym = BarcodeSymbologyEnum.EAN13;

                // set height, no. of dots
                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);
                checkDigit = ProcessCommand_Barcode_GetCheckDigit(command, 4);


            }
            else if (cmdIdentity == 'F')
            {
                // MicroPDF
                sym = BarcodeSymbologyEnum.MicorPDF417;

            }
            else if (cmdIdentity == 'K')
            {
                // code 11
                sym = BarcodeSymbologyEnum.Code11;

                // set height, no. of dots
                height = ProcessCommand_SetBarcode_Height(command, 2);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 3, 4);
            }
            else if (cmdIdentity == 'M')
            {
                // MaxiCode
                sym = BarcodeSymbologyEnum.MaxiCode;

                // set height, no. of dots
                height = ProcessCommand_SetBarcode_Height(command, 2);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 3, 4);
                // MaxiCode always gets checkDigit set to true, whatever its parameters say.
                checkDigit = true;
            }
            else if (cmdIdentity == 'Q')
            {
                // QR code (model 1 and 2)
                sym = BarcodeSymbologyEnum.QRCode;

                string ecLevel = null;
                //2..3 Model  N  Selects QR model (1 or 2 [Recommended])
                //4..5 Magnification factor  Mn  Selects size of printed symbol
                //6    Error correction level  r   Selects error correction level as follows: H - ultra-high reliability level S - standard level Q -enhanced level M - (default)
                //7..11 Mask value  Mnnnnn  Selects overide of ^FD character data mask value: 7 or 13 - Invert colors n/a - Automatic mask selection (default) 0 - 7 - Force mask selected Other values cause us to default to automatic mask selection.
                //12 Input mode  I  Selects input mode as follows: A= Automatic (default) M = Manual (use control character to change modes) 
                if (command.ParameterCount > 3)
                    ecLevel = command.Parameters[3].Trim();
                // A missing or blank error-correction parameter defaults to "M".
                if (string.IsNullOrEmpty(ecLevel))
                    ecLevel = "M";
                barcode.QRCodeECLevel = ecLevel;

                // The default magnification is the printer resolution divided by 100 and rounded,
                // for example 2 at 203 dpi and 3 at 300 dpi. It is forced to 1 at 152 dpi or
                // below, and parameter 2 overrides it.
                double n = (int)Math.Round(_context.ZplDpiX * 1f / 100f);
                if (_context.ZplDpiX <= 152)
                    n = 1;
                // check size
                if (command.ParameterCount > 2)
                    n = ZPLContext.ParamToInt(command.Parameters[2], (int)n);

                narrowBar = (int)n;

                // Any model other than "2" is only logged. The barcode is still built as a QR
                // code.
                if (command.ParameterCount > 1
                    && !command.Parameters[1].Equals("2"))
                {
                    AddConvertLogMessage("QR Code Model 1 is deprecated and unsupported - use model 2 instead" + command.CommandString,
                        ConvertErrorModel.ConvertErrorTypeEnum.Error);
                }
            }
            else if (cmdIdentity == 'R')
            {
                // GS1 DataBar
                string type = "1";
                // Parameter 1 selects one of twelve DataBar or composite symbologies, defaulting
                // to "1". Any other value leaves sym at the unsupported sentinel.
                if (command.ParameterCount > 1)
                    type = command.Parameters[1];
                if (type == "1")
                    sym = BarcodeSymbologyEnum.GS1DataBarOmnidirectional;
                else if (type == "2")
                    sym = BarcodeSymbologyEnum.GS1DataBarTruncated;
                else if (type == "3")
                    sym = BarcodeSymbologyEnum.GS1DataBarStacked;
                else if (type == "4")
                    sym = BarcodeSymbologyEnum.GS1DataBarStackedOmnidirectional;
                else if (type == "5")
                    sym = BarcodeSymbologyEnum.GS1DataBarLimited;
                else if (type == "6")
                    sym = BarcodeSymbologyEnum.GS1DataBarExpanded;
                else if (type == "7")
                    sym = BarcodeSymbologyEnum.UPCAComposite;
                else if (type == "8")
                    sym = BarcodeSymbologyEnum.UPCEComposite;
                else if (type == "9")
                    sym = BarcodeSymbologyEnum.EAN13Composite;
                else if (type == "10")
                    sym = BarcodeSymbologyEnum.EAN8Composite;
                else if (type == "11")
                    sym = BarcodeSymbologyEnum.GS1128CompositeCCAB;
                else if (type == "12")
                    sym = BarcodeSymbologyEnum.GS1128CompositeCCC;

                double n = (int)Math.Round(_context.ZplDpiX * 1f / 100f);
                if (_context.ZplDpiX <= 152)
                    n = 1;
                // check size
                if (command.ParameterCount > 2)
                    n = ZPLContext.ParamToInt(command.Parameters[2], (int)n);

                // Unlike QR, the magnification multiplies the default narrow bar. For example, a
                // default of 2 at 203 dpi gives 4 before conversion.
                narrowBar = _context.DefaultBarcodeNB * (int)n;

                height = ProcessCommand_SetBarcode_Height(command, 4);
            }
            else if (cmdIdentity == 'U')
            {
                // Upc A
                sym = BarcodeSymbologyEnum.UPCA;

                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);
                checkDigit = ProcessCommand_Barcode_GetCheckDigit(command, 4);
            }
            else if (cmdIdentity == 'X')
            {
                // DataMatrix barcodes
                sym = BarcodeSymbologyEnum.DataMatrix;

                // The module size defaults to the default barcode height, not the default narrow
                // bar. Parameter 1 overrides it.
                narrowBar = _context.DefaultBarcodeHeight;
                if (command.ParameterCount > 1)
                    narrowBar = ZPLContext.ParamToInt(command.Parameters[1], narrowBar);
                int cols = 0;
                if (command.ParameterCount > 3)
                    cols = ZPLContext.ParamToInt(command.Parameters[3], 0);
                int rows = 0;
                if (command.ParameterCount > 4)
                    rows = ZPLContext.ParamToInt(command.Parameters[4], 0);

                // set the format string
                barcode.DataMatrixFormat = DataMatrixFormat.Auto.ToString();
                // An explicit size is used only when both rows and columns are positive. It is
                // formatted as rows then columns, for example "16X16". A combination the helper
                // maps to Auto is logged and left as Auto.
                if (rows > 0 && cols > 0)
                {
                    string fs = rows + "X" + cols;
                    DataMatrixFormat ff = DataMatrixHelper.StringToDataMatrixFormat(fs, DataMatrixFormat.Auto);
                    if (ff == DataMatrixFormat.Auto)
                    {
                        AddConvertLogMessage("Invalid cols/rows for DataMatrix. Use Auto - " + command.CommandString, 
                            ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                    else
                    {
                        barcode.DataMatrixFormat = fs;
                    }
                }

                // Parameter 5 selects the encoding and defaults to 6. 2 maps to Text, 1, 3 and 4
                // to C40, 5 to ASCII, 6 to Base256, and anything else to Auto. The test for 2
                // comes first, so it is excluded from the C40 range.
                int type = 6;
                if (command.ParameterCount > 5)
                    type = ZPLContext.ParamToInt(command.Parameters[5], type);
                DataMatrixEncoding enc = DataMatrixEncoding.Auto;
                if (type == 2)
                    enc = DataMatrixEncoding.Text;
                else if (type >= 1 && type <= 4)
                    enc = DataMatrixEncoding.C40;
                else if (type == 5)
                    enc = DataMatrixEncoding.ASCII;
                else if (type == 6)
                    enc = DataMatrixEncoding.Base256;

                barcode.DataMatrixEncodingMode = enc.ToString();
            }
            else if (cmdIdentity == 'Z')
            {
                // Aztec Barcode
                sym = BarcodeSymbologyEnum.AztecCode;

                height = ProcessCommand_SetBarcode_Height(command, 1);
                pos = ProcessCommand_Barcode_GetTextPosition(command, 2, 3);

                int structuredApp = 0;
                if (command.ParameterCount > 4)
                    structuredApp = ZPLContext.ParamToInt(command.Parameters[4], structuredApp);
                // Only a structured-append value of 0 is accepted. Values 1 and 3 first pick other
                // Aztec variants, but every result other than plain AztecCode is then reset to
                // unsupported.
                if (structuredApp == 0)
                    sym = BarcodeSymbologyEnum.AztecCode;
                else if (structuredApp == 1)
                    sym = BarcodeSymbologyEnum.AztecRune;
                else if (structuredApp == 3)
                    sym = BarcodeSymbologyEnum.GSAztecCode;
                if (sym != BarcodeSymbologyEnum.AztecCode)
                {
                    sym = (BarcodeSymbologyEnum)(-2);
                }
            }

            if (sym != (BarcodeSymbologyEnum)(-2))
            {
                BarcodeSetting defaultBS = BarcodeElementModel.GetBarcodeSetting(sym);

                // The element starts with the symbology's default data from its BarcodeSetting.
                string content = defaultBS.DefaultData;
                if (cmdIdentity == '2')
                {
                    // might be padded with 0 in the start for full coverage
                    if ((content.Length + (checkDigit ? 1 : 0)) % 2 != 0)
                    {
                        content = "0" + content;
                    }
                }

                // render parameter setting process
                if (narrowBar == 0)
                    narrowBar = _context.DefaultBarcodeNB;
                narrowBar = _context.ZplWidthToOrion(narrowBar);
                if (narrowBar < 1)
                    narrowBar = 1;

                // ratio is never set by any branch, so the context's default ratio always applies.
                if (ratio == 0)
                    ratio = this._context.DefaultBarcodeRatio;

                // Branches that set no height, such as DataMatrix and MicroPDF, get the converted
                // default height.
                if (height == 0)
                    height = _context.ZplHeightToOrion(_context.DefaultBarcodeHeight);
                // HR font
                FontData hrFontData = GetBarcodeHRFontData(string.Empty, narrowBar);
                (barcode as TextElementModel).SetFontData(hrFontData);
                // When text is shown, its font height is added so the element's height covers both
                // the bars and the text line.
                if (pos != (BarcodeTextPositionEnum)(-1))
                {
                    height += hrFontData.Height;
                }

                barcode.BarcodeSymbology = sym;
                barcode.Data = content;
                barcode.BarcodeTextPosition = pos;
                barcode.BarcodeNarrowBar = narrowBar;
                barcode.BarcodeHeight = height;
                barcode.BarcodeRatio = ratio;

                barcode.Rotation = rot;
                barcode.EndBatchSetProperties();

                // The barcode is not passed to AddElement here. It becomes the current element,
                // and its command index is recorded, or replaced if already present, in
                // _elementCommandIndexList.
                _context.CurrentElement = barcode;

                if (_elementCommandIndexList.ContainsKey(barcode))
                    _elementCommandIndexList[barcode] = index;
                else
                    _elementCommandIndexList.Add(barcode, index);

            }
            else
            {
                AddConvertLogMessage("Symbology not support - " + cmdIdentity + " - " + command.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
            }
        }
        #endregion

        #region Addtional Process
        /// <summary>
        /// Get field data from 'FD' field, process ZPL data field commands
        /// </summary>
        /// <param name="rawData"></param>
        /// <returns></returns>
        private string ProcessCommand_FD_GetFieldData(string rawData)
        {
            // Decodes hex escapes, line-break and backslash escapes and the character mapping in a
            // field's raw text. When the current element is a barcode, it then applies
            // barcode-specific processing to the builder.
            StringBuilder fd = new StringBuilder();
            // A HexIndicator of 0 turns hex escapes off, so the raw text is copied unchanged.
            if (_context.HexIndicator == 0)
            {
                // without ZPL Hex data process capablity
                fd.Append(rawData);
            }
            else
            {
                List<byte> hexBytes = new List<byte>();
                int pos = 0;
                // Alternates between copying plain text up to the next indicator and collecting a
                // run of indicator-plus-two-hex-digit escapes into hexBytes.
                while (pos < rawData.Length)
                {
                    int index = rawData.IndexOf(_context.HexIndicator, pos); // hex data detection
                    if (index < 0)
                        index = rawData.Length;
                    // detach non-hex data
                    if (index > pos)
                    {
                        fd.Append(rawData.Substring(pos, index - pos));
                    }
                    pos = index;

                    // detach continuous Hex data, when '_' indicator occurs
                    hexBytes.Clear();
                    while (pos < rawData.Length && rawData[pos] == _context.HexIndicator)
                    {
                        byte b;
                        // An escape needs the indicator followed by two characters that parse as a
                        // hex byte. The check pos + 2 < Length ensures both characters exist.
                        if (pos + 2 < rawData.Length
                            && byte.TryParse(rawData.Substring(pos + 1, 2),
                                System.Globalization.NumberStyles.HexNumber, null, out b))
                        {
                            // valid hex data: _AF
                            hexBytes.Add(b);

                            pos += 3; // '_' + 2 hex number
                        }
                        else
                        {
                            // invalid pattern: to cross the '_' in parsing
                            fd.Append(rawData[pos]);
                            pos++; // '_'
                            break; // out of the hex loop
                        }
                    }
                    // translate hes data if exists
                    if (hexBytes.Count > 0)
                    {
                        // Bytes from one run are decoded together with OrionEncoding, so a
                        // multi-byte character split across consecutive escapes decodes as one
                        // character.
                        char[] hexChars = _context.OrionEncoding.GetChars(hexBytes.ToArray());
                        fd.Append(hexChars);
                        index = pos; // search from here next time if a '_' symbol exists
                    }
                }
            }

            // Escape replacements run after hex decoding, so they also apply to characters that
            // came from hex escapes.
            fd.Replace("\\&", "\r");
            fd.Replace("\\\\", "\\");

            // 8.5 CHAR MAPPING ( is a in both 13-ANSIW and UTF8, almost all are listed)
            if (_context.ZplEncoding <= 13
                && _context.ZplCharMapping.Count > 0)
            {
                // Each mapping pair replaces all occurrences of its key in turn. A value produced
                // by one pair can therefore be replaced again by a later pair whose key matches
                // it.
                foreach (KeyValuePair<char, char> pair in _context.ZplCharMapping)
                {
                    fd.Replace(pair.Key, pair.Value);
                }
            }

            // When a barcode is the current element, the decoded text goes through
            // barcode-specific field processing before it is returned.
            if (_context.CurrentElement is BarcodeElementModel)
            {
                ProcessCommand_FD_GetFieldData_Barcode(fd);
            }

            return fd.ToString();
        }

        #endregion
    }
}
