/*
 * Converts a ZPL label file into an Orion MessageModel, either returned in memory or saved to an
 * output file, and keeps a log of every problem it meets. The public entry points run
 * ConvertToMessage, which validates input, then InitConvertAndLoadZPLFile resets state, sets DPI
 * and paper size on the shared _context, extracts the ZPL text and parses it into _zplCommandList.
 * It then builds the message, sizes the substrate and lays out the elements. The data-block
 * helpers turn embedded ^GF, ^DG and ^DY payloads into bitmap or binary temp files. All steps add
 * to the shared _convertErrors list, which is written to a log file whether the conversion
 * succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using System.Diagnostics;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        /// <summary>
        /// Path of the ZPL file being converted; used in the log header and the hourly log file
        /// name, and cleared by Reset.
        /// </summary>
        private string _zplFilename;
        private string _orionFilename;
        /// <summary>
        /// Print station passed to the current conversion; its first substrate and first printhead
        /// supply the default paper size and head DPI.
        /// </summary>
        private PrintNodeModel _printNode;

        /// <summary>
        /// Central logging point: every warning or error goes into _convertErrors, which
        /// ConvertErrors exposes and the SaveConvertError overloads write out. The model is
        /// returned so a caller can call ThrowException on it when the problem must stop the
        /// conversion.
        /// </summary>
        private ConvertErrorModel AddConvertLogMessage(string errorMessage, ConvertErrorModel.ConvertErrorTypeEnum errorType = ConvertErrorModel.ConvertErrorTypeEnum.Error)
        {
            ConvertErrorModel convertError = new ConvertErrorModel(errorType, errorMessage);
            _convertErrors.Add(convertError);
            Debug.Print("ZPL LABEL " + errorType.ToString() + ": " + convertError);
            return convertError;
            
        }

        /// <summary>
        /// Builds a message such as "Missing parameter - Got 2 but required 4 - " followed by the
        /// raw command text, and logs it as an Error.
        /// </summary>
        private ConvertErrorModel AddConvertError_MissingParam(string commandString, int paramCount, int paramCountRequired)
        {
            string errorMessage = string.Format("Missing parameter - Got {0} but required {1} - {2}", paramCount, paramCountRequired, commandString);

            return AddConvertLogMessage(errorMessage);
        }

        /// <summary>
        /// Writes one log block at the end of the stream: a header, then either "No error." or one
        /// line per logged problem. All text is UTF-16 little-endian, which is what
        /// Encoding.Unicode produces.
        /// </summary>
        private void SaveConvertError(FileStream stream, bool skipSuccess) 
        {
            if (skipSuccess && _convertErrors.Count == 0)
                return;

            // A new or empty file first gets the FF FE byte order mark so readers detect UTF-16
            // LE; later blocks are appended after it without repeating the mark.
            if (stream.Length == 0) 
            {
                stream.WriteByte(0xFF);
                stream.WriteByte(0xFE);
            }
            else 
            {
                stream.Seek(0, SeekOrigin.End);
            }

            StringBuilder sb = new StringBuilder();

            // The header is a row of 80 '=' characters, the current local time, the source ZPL
            // path, and a closing row of '='.
            string logDesc = string.Format("# {0}\r\n# {1}\r\n# Source File: {2}\r\n# {3}\r\n",
                new string('=', 80),
                System.DateTime.Now.ToString(),
                _zplFilename,
                new string('=', 80));
            byte[] buffer = Encoding.Unicode.GetBytes(logDesc);
            stream.Write(buffer, 0, buffer.Length);
            stream.Flush();

            if (_convertErrors.Count == 0)
            {
                buffer = Encoding.Unicode.GetBytes("No error.\r\n");
                stream.Write(buffer, 0, buffer.Length);
            }
            else 
            {
                foreach (ConvertErrorModel error in _convertErrors)
                {
                    // Each error's text is trimmed of surrounding whitespace and line breaks, then
                    // ended with exactly one CRLF, so multi-line entries do not leave blank lines.
                    buffer = Encoding.Unicode.GetBytes(error.ToString().Trim().Trim('\r', '\n') + "\r\n");
                    stream.Write(buffer, 0, buffer.Length);
                }
            }

            buffer = Encoding.Unicode.GetBytes("\r\n");
            stream.Write(buffer, 0, buffer.Length);
            stream.Flush();
        }

        /// <summary>
        /// With resetLog set, FileMode.Create truncates the log so it holds only this run;
        /// otherwise the block is appended. With skipSuccess set, nothing is written when no error
        /// was logged.
        /// </summary>
        private void SaveConvertError(string logFile, bool skipSuccess,bool resetLog) 
        {
            if (skipSuccess && _convertErrors.Count == 0)
                return;

            FileMode fileMode = resetLog ? FileMode.Create : FileMode.Append;

            using (FileStream s = new FileStream(logFile, fileMode, FileAccess.Write, FileShare.Read))
            {
                SaveConvertError(s, skipSuccess);
                s.Close();
            }
        }

        /// <summary>
        /// Writes errors to a log in Host.LogFolder named after the ZPL file and the current hour,
        /// e.g. ZPLConvert_label_2024010115.log. Every run in the same hour appends to the same
        /// file. Returns that path, or an empty string when no file is set or nothing was logged.
        /// </summary>
        private string SaveConvertError()
        {
            if (string.IsNullOrEmpty(_zplFilename) || _convertErrors.Count == 0)
                return string.Empty;

            string logFile = Host.LogFolder + string.Format("ZPLConvert_{0}_{1}.log", FileIOUtility.GetFileNameWithoutExtensionFromFullPath(_zplFilename) ,  System.DateTime.Now.ToString("yyyyMMddHH"));

            using (FileStream s = new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                SaveConvertError(s, true);
                s.Close();
            }

            return logFile;
        }

        /// <summary>
        /// Maps the current ZPL field origin (_context.Location, in ZPL dots) to the printhead that
        /// covers it, and to a position inside that head. Printheads of the first substrate are
        /// treated as stacked vertically, each as tall as its jet count.
        /// </summary>
        private MessageModel.PrintheadData GetFieldPrintheadAndLocation(out PointF location)
        {
            int index;
            Point point = _context.Location;

            // Undoes the label rotation before converting. For example, at 90 degrees with
            // PaperWidth 800, a location of (100, 50) becomes (50, 700). At 0 degrees or any other
            // value the point is used unchanged.
            if (_context.PrintOrientation == 90)
            {
                point.X = _context.Location.Y;
                point.Y = _context.PaperWidth - _context.Location.X;
            }
            else if (_context.PrintOrientation == 270)
            {
                point.X = _context.PaperHeight - _context.Location.Y;
                point.Y = _context.Location.X;
            }
            else if (_context.PrintOrientation == 180)
            {
                point.X = _context.PaperWidth - _context.Location.X;
                point.Y = _context.PaperHeight - _context.Location.Y;
            }


            location = _context.ZplLocationToOrion(point);
            MessageModel.PrintheadData headData;
            float yOffset = location.Y;

            // Falls back to the last printhead when the loop below never breaks.
            index = _message.Substrates[0].Printheads.Count - 1;

            for (int i = 0; i < _message.Substrates[0].Printheads.Count; i++)
            {
                headData = _message.GetPrintheadData(_message.Substrates[0].Printheads[i]);

                // The field belongs to head i if its remaining offset lies in the lower 99.5% of
                // that head's jets. For example, with two 1000-jet heads and Y = 1500: head 0
                // fails (1500 is not below 995), Y becomes 500, and head 1 takes it with Y = 500.
                if (yOffset < headData.Jets * 0.995f)
                {
                    index = i;
                    break;
                }

                yOffset -= headData.Jets;
            }

            headData = _message.GetPrintheadData(_message.Substrates[0].Printheads[index]);

            // An offset still past the chosen head is clamped to its last jet, so the returned Y
            // never exceeds Jets - 1.
            if (yOffset >= headData.Jets)
            {
                yOffset = headData.Jets - 1;
            }

            location.Y = yOffset;
            return headData;
        }

        /// <summary>
        /// Returns the converter to an empty state so it can be reused. Any open message is closed
        /// before the reference is dropped. Stored bitmaps are cleared and context values are
        /// reset.
        /// </summary>
        public void Reset()
        {
            _zplFilename = string.Empty;
            _orionFilename = string.Empty;
            _printNode = null;
            _zplCommandList.Clear();
            _convertErrors.Clear();

            if (_message != null)
            {
                _message.Close();	
                _message = null;
            }

            _context.Reset();
            ResetStoredBitmap();
        }

        /// <summary>
        /// Prepares _context for one conversion and parses the file into _zplCommandList. It must
        /// run before any element conversion, because paper size, DPI and print orientation are all
        /// fixed here.
        /// </summary>
        private void InitConvertAndLoadZPLFile(string zplFilename, int zplDpiX, int zplDpiY, int orientation, bool originalDpi, bool keepAspect,  float zplLabelWidth, float zplLabelHeight, int grayscaleThreshold, int tint, PrintNodeModel printNode)
        {
            // Reset runs first, so errors and commands from a previous file never leak into this
            // one.
            Reset();
            _zplFilename = zplFilename;
            _printNode = printNode;
            PrintheadTypeModel printheadType;

            _context.ZplDpiX = zplDpiX;
            _context.ZplDpiY = zplDpiY;
            printheadType = _printNode.Substrates[0].Printheads[0].GetPrintheadType();

            // Three DPI modes. originalDpi keeps the ZPL resolution. keepAspect takes the
            // printhead's own X and Y DPI. Otherwise both axes use the head's Y DPI.
            if (originalDpi)
            {
                _context.OrionDpiX = zplDpiX;
                _context.OrionDpiY = zplDpiY;
            }
            else if (keepAspect)
            {
                _context.OrionDpiX = printheadType.DpiX;
                _context.OrionDpiY = printheadType.DpiY;
            }
            else 
            {
                _context.OrionDpiX = _context.OrionDpiY = printheadType.DpiY;
            }

            _context.DefaultGrayscaleThreshold = grayscaleThreshold;
            _context.DefaultTint = tint;

            // Paper size is held in ZPL dots: label size times ZPL DPI, e.g. 4 × 203 = 812. The
            // substrate size of the print station is used when no custom size is given.
            if (zplLabelWidth > 0)              //if the custom size is set
                _context.PaperWidth = (int)Math.Round(zplLabelWidth * _context.ZplDpiX);
            else
                _context.PaperWidth = (int)Math.Round(printNode.Substrates[0].Width * _context.ZplDpiX);

            if (zplLabelHeight > 0)             //if the custom size is set
                _context.PaperHeight = (int)Math.Round(zplLabelHeight * _context.ZplDpiY);
            else
                _context.PaperHeight = (int)Math.Round(printNode.Substrates[0].Height * _context.ZplDpiY);

            _context.PrintOrientation = orientation;

            FileInfo file;

            // A missing file, where FileInfo.Length throws, and an empty file both end up logged
            // as errors and are rethrown as a plain Exception with the same message.
            try
            {
                file = new FileInfo(zplFilename);
                if (file.Length <= 0) throw new Exception("Zero-length file detected.");
            }
            catch (Exception e)
            {
                AddConvertLogMessage(e.Message, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                throw new Exception(e.Message);
            }

            string zplData = null;
            byte[] fileBytes = File.ReadAllBytes(zplFilename);
            byte[] patternStart = { 0x1B, 0x23, 0x23 };                 // <ESC>##
            byte[] patternSOH = { 0x10, 0x43, 0x54 };                   //<DLE>CT
            byte[] patternETB = { 0x5e, 0x58, 0x41 };                   //<ETB> '^XA'              
            byte[] patternETBLast = { 0x5e, 0x58, 0x5A };               //<ETB> '^XZ'
            StringBuilder sbData = new StringBuilder();

            int start, startSOH, startETB;

            // Files containing the escape start pattern wrap several ZPL jobs in framed segments.
            // Only the ZPL text inside each segment is kept, and the text of all segments is
            // concatenated in file order.
            if ((start = GeneralUtility.SearchBytePatternInArray(fileBytes, patternStart, 0, -1)) >= 0) //first search for <ESC>##
            { 
                // Segments are delimited by 0x01 bytes; each pass of the loop handles the bytes
                // between one delimiter and the next, or the end of the file.
                startSOH = GeneralUtility.SearchByteInArray(fileBytes, 0x01, start + 1);   // ^SOH

                while (startSOH >= 0 && startSOH < fileBytes.Length)        //<ESC####<SOH> ... <SOH>^XA...  ...
                {
                    int endSOH = GeneralUtility.SearchByteInArray(fileBytes, 0x01, startSOH + 1);     // end

                    // With no further delimiter, the last segment runs to the end of the file.
                    // Setting startSOH to Length afterwards also ends the loop.
                    if (endSOH < 0 ) { endSOH = fileBytes.Length; }

                    // Inside a segment, the text starts at the CT pattern if present, otherwise at
                    // the first ^XA.
                    startETB = GeneralUtility.SearchBytePatternInArray(fileBytes, patternSOH, startSOH + 1, endSOH - startSOH - 1);

                    if (startETB < 0) {
                        startETB = GeneralUtility.SearchBytePatternInArray(fileBytes, patternETB, startSOH + 1, endSOH - startSOH - 1);
                    }

                    if (startETB > 0) //<SOH>^SOH..
                    {
                        // The end is the last ^XZ in the segment, searched backwards. The appended
                        // text runs from the start pattern through the end of that ^XZ. A segment
                        // with no start pattern or no ^XZ contributes nothing.
                        int endETB = GeneralUtility.SearchBytePatternInArrayReverse(fileBytes, patternETBLast, startETB + 1, endSOH - startETB - 1);
                        if (!(endETB < 0)) { //endETB found from endSOH
                            sbData.Append(Encoding.Default.GetString(fileBytes, startETB, endETB  + patternETBLast.Length - startETB));
                        }
                    }

                    startSOH = endSOH;
                } // end of while (startSOH < fileBytes.Length)

                // A framed file that yields no ZPL text at all is treated as fatal.
                if (sbData.Length == 0) {
                    throw new ArgumentNullException("No text data found in ZPL file (<ESC>##... file)");
                }

                zplData = sbData.ToString();
            }
            else {
                // Plain ZPL files are read whole as text and trimmed.
                zplData = File.ReadAllText(zplFilename).Trim();
            }

            LoadZPLFile(zplData);

            // 1. Need to override paper width and label length if ^PW or ^LL specified
            bool printOrientationI = false;
            // ^PW and ^LL set paper width and length in dots directly, overriding the size
            // computed above. When one appears more than once, the last value wins. Missing or
            // non-numeric values are logged, and the previous size is kept.
            foreach (ZPLCommand cmd in _zplCommandList)
            {
                if (cmd.Command == "PW")
                {
                    if (cmd.ParameterCount > 0)
                    {
                        int paperWidth = 0;
                        if (int.TryParse(cmd.Parameters[0], out paperWidth))
                        {
                            _context.PaperWidth = paperWidth;
                        }
                        else 
                        {
                            AddConvertLogMessage("Invalid paper width - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                        }
                    }
                    else
                    {
                        AddConvertLogMessage("Missing paper width - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
                else if (cmd.Command == "LL")
                {
                    if (cmd.ParameterCount > 0)
                    {
                        int paperLength = 0;
                        if (int.TryParse(cmd.Parameters[0], out paperLength))
                        {
                            _context.PaperHeight = paperLength;
                        }
                        else 
                        {
                            AddConvertLogMessage("Invalid label length - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                        }
                    }
                    else
                    {
                        AddConvertLogMessage("Missing label length - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    }
                }
                else if (cmd.Command == "PO")
                {
                    // ^PO with parameter I (case-insensitive) marks the label as printed upside
                    // down; it is applied after the orientation is resolved below.
                    if (cmd.ParameterCount > 0 && cmd.Parameters[0].Equals("I", StringComparison.InvariantCultureIgnoreCase))
                    {
                        printOrientationI = true;
                    }
                }
            }

            // A negative orientation means "rotate only if needed": portrait paper takes the
            // positive value (e.g. -90 becomes 90), while landscape or square paper gets 0.
            if (_context.PrintOrientation < 0) {
                // no orientation specified
                if (_context.PaperHeight > _context.PaperWidth)
                {
                    // rotate
                    _context.PrintOrientation = - _context.PrintOrientation;
                }
                else 
                { 
                    // no rotate
                    _context.PrintOrientation = 0;
                }
            }

            if (printOrientationI) {
                // Inversion adds 180 modulo 360, e.g. 90 becomes 270 and 180 becomes 0.
                _context.PrintOrientation = (_context.PrintOrientation + 180) % 360;
            }
        }

        /// <summary>
        /// Returns the converted message still open, or null when the core conversion reports
        /// failure. The caller then owns the message, and it stays referenced by this converter
        /// until the next Reset.
        /// </summary>
        public MessageModel Convert(string zplFilename, int zplDpiX, int zplDpiY, int orientation, bool originalDpi, bool keepAspect, float zplLabelWidth, float zplLabelHeight, int zplGrayscaleThreshold, int zplTint, PrintNodeModel printNode, bool splitElement, bool truncWidth, MessageModel.LabelAlignmentEnum labelAlignment, string logFile, bool resetLog)
        {
            if (ConvertToMessage(zplFilename, zplDpiX, zplDpiY, orientation, originalDpi, keepAspect, zplLabelWidth, zplLabelHeight, zplGrayscaleThreshold, zplTint, printNode, splitElement, truncWidth, labelAlignment, null, logFile, resetLog)) {
                return _message;
            }
            else return null;
        }

        /// <summary>
        /// Converts, then saves and closes the message when an output file name is given. The
        /// message is not kept afterwards. If fontList is supplied, font files used by each printer
        /// of the node are added to it, skipping any already listed.
        /// </summary>
        public bool ConvertToFile(string zplFilename, int zplDpiX, int zplDpiY, int orientation, bool originalDpi, bool keepAspect, float zplLabelWidth, float zplLabelHeight, int zplGrayscaleThreshold, int zplTint, PrintNodeModel printNode, bool splitElement, bool truncWidth, MessageModel.LabelAlignmentEnum labelAlignment, string orionFilename, IList<string> fontList, string logFile, bool resetLog)
        {
            bool result = ConvertToMessage(zplFilename, zplDpiX, zplDpiY, orientation, originalDpi, keepAspect, zplLabelWidth, zplLabelHeight, zplGrayscaleThreshold, zplTint, printNode, splitElement, truncWidth, labelAlignment, orionFilename, logFile, resetLog);

            if (result && !string.IsNullOrEmpty(orionFilename) && _message != null)
            {
                if (fontList != null)
                {
                    List<PrinterModel> printers = printNode.GetPrinters();
                    List<string> fonts;

                    foreach (PrinterModel printer in printNode.GetPrinters()) {
                        fonts = _message.GetFontFiles(printer.SerialNo, false);
                        foreach (string fontFile in fonts) {
                            if (fontList.IndexOf(fontFile) < 0)
                                fontList.Add(fontFile);
                        }
                    }

                }
                _message.Save();
                _message.Close();
                _message = null;
            }

            return result;
        }

        public IList<ConvertErrorModel> ConvertErrors
        {
            get { return _convertErrors; }
        }

        #region Convert core

        /// <summary>
        /// Core of the conversion. It validates arguments, initializes the context, creates the
        /// message, fixes the substrate size, lays out elements, and then splits, trims or aligns
        /// them. The log file is written in every outcome, including exceptions.
        /// </summary>
        private bool ConvertToMessage(string zplFilename, int zplDpiX, int zplDpiY, int orientation, bool originalDpi, bool keepAspect, float zplLabelWidth, float zplLabelHeight, int zplGrayscaleThreshold, int zplTint, PrintNodeModel printNode, bool splitElement, bool truncWidth, MessageModel.LabelAlignmentEnum labelAlignment, string orionFilename, string logFile, bool resetLog)
        {
            if (string.IsNullOrEmpty(zplFilename) || printNode == null)
            {
                throw new ArgumentNullException("No ZPL file specified or Print Station is null.");
            }

            // The DPI must appear in the configured ZPL DPI list; a 0 entry in that list lets any
            // value through.
            if (!Host.Settings.ZplDpiList.Contains(zplDpiX) && !Host.Settings.ZplDpiList.Contains(0))
            {
                throw new Exception("Invalid DPI setting - " + zplDpiX);
            }

            InitConvertAndLoadZPLFile(zplFilename, zplDpiX, zplDpiY, orientation, originalDpi, keepAspect, zplLabelWidth, zplLabelHeight, zplGrayscaleThreshold, zplTint, printNode);

            string messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(zplFilename);

            _message = new MessageModel();
            _message.NewMessage(printNode, messageName, orionFilename);

            foreach (MessageModel.PrintheadData headData in _message.PrintersData[0].PrintheadData)
            {
                headData.SetDpiForZPL(_context.OrionDpiX, _context.OrionDpiY);
            }

            // update substrate size based on label size if specified
            SubstrateModel substrate = _message.PrintNode.Substrates[0];

            // With a custom label size, the substrate is resized to the paper size in dots divided
            // by DPI, rounded to 3 decimals. For 90 and 270 degrees, width and height swap: 812 ×
            // 1218 dots at 203 DPI gives 6 × 4 instead of 4 × 6.
            if (zplLabelHeight > 0 || zplLabelWidth > 0)
            {
                float width = (float)Math.Round(_context.PaperWidth * 1.0f / zplDpiX, 3);
                float height = (float)Math.Round(_context.PaperHeight * 1.0f / zplDpiY, 3);

                if (_context.PrintOrientation == 90 || _context.PrintOrientation == 270)
                {
                    width = (float)Math.Round(_context.PaperHeight * 1.0f / zplDpiY, 3);
                    height = (float)Math.Round(_context.PaperWidth * 1.0f / zplDpiX, 3);
                }

                substrate.Width = width;
                substrate.Height = height;
            }

            PrintheadTypeModel head = _message.PrintersData[0].Printer.Printheads[0].GetPrintheadType();

            // When the conversion DPI differs from the head DPI, the substrate may only grow,
            // scaled by the DPI ratio. For example, width 4 at Orion 300 DPI on a 200 DPI head
            // becomes 6; a lower Orion DPI leaves it unchanged.
            if (_context.OrionDpiX != head.DpiX || _context.OrionDpiY != head.DpiY)
            {
                double newWidth = substrate.Width * _context.OrionDpiX / head.DpiX;
                double newHeight = substrate.Height * _context.OrionDpiY / head.DpiY;
                if (substrate.Width < newWidth) substrate.Width = newWidth;
                if (substrate.Height < newHeight) substrate.Height = newHeight;
            }

            // The substrate must be at least as tall as the height the printheads use, so fields
            // mapped to the lowest head still fit.
            double printheadHeight = substrate.GetPrintheadUsedHeight();

            if (substrate.Height < printheadHeight)
            {
                substrate.Height = printheadHeight;
            }

            bool success = false;
            ZPLCommand currentCommand = null;
            try
            {
                // currentCommand is passed by reference so that, on an exception, the catch block
                // can report which ZPL command was being processed.
                success = Convert(ref currentCommand);

                foreach (MessageModel.PrintheadData headData in _message.PrintersData[0].PrintheadData)
                {
                    // DPI is restored on each head only after all elements are placed, and each
                    // element's printer bitmap is then built once and disposed at once.
                    headData.UpdatePrintheadDPI();
                    foreach (ElementModel elem in headData.GetElementList()) 
                    {
                        using (Bitmap bmp = elem.GetBitmapForPrinter(true)) {
                            // insert for debug
                        }
                    }
                }

                // Element splitting only happens when the first printer has more than one
                // printhead.
                if (splitElement && _message.PrintersData[0].PrintheadData.Count > 1)
                {
                    ZPLSplitElementHelper helper = new ZPLSplitElementHelper(this);

                    helper.CreateSplitElements(_message, 0);
                }
               
                if (truncWidth)
                {
                    // nothing to trim message width for split element for its width will be alway 1 pixel width
                    _message.TrimPrintNodeWidth(0.2f, 1.0f);
                }

                // Alignment is applied only with a single printhead and a requested alignment.
                if (_message.Substrates[0].Printheads.Count == 1 && labelAlignment != MessageModel.LabelAlignmentEnum.None)
                {
                    _message.AlignLabel(labelAlignment);
                }

            }
            catch (Exception e)
            {
                string errorMsg = e.ToString();

                if (currentCommand != null) errorMsg = "Error Commnad: " + currentCommand.CommandString + Environment.NewLine + errorMsg;

                AddConvertLogMessage(errorMsg, ConvertErrorModel.ConvertErrorTypeEnum.Error);

                if (_message != null)
                {
                    _message.Close();
                    _message = null;
                    FileIOUtility.TryDeleteFile(orionFilename);
                }

                errorMsg = e.Message + Environment.NewLine + "Cmd: " + (currentCommand != null ? currentCommand.CommandString : string.Empty);

                throw new Exception(errorMsg, e);
            }
            finally {
                // skipSuccess is false here, so a successful run also writes a "No error." block
                // to the log.
                SaveConvertError(logFile, false, resetLog); 
            }
            
            return success;
        }

        #endregion

        /// <summary>
        /// Handles ^CC, ^CT and ^CD, which change the caret prefix, tilde prefix and delimiter that
        /// later parsing uses. The parameter must be exactly one character; anything else is logged
        /// and thrown. Other commands pass through unchanged.
        /// </summary>
        private void UpdateCommandRelatedContext(ZPLCommand command)
        {
            string commandCode = command.Command;
            string msg = null;

            if (commandCode == "CC")
            {
                if (command.Parameters.Count > 0 && command.Parameters[0].Length == 1)
                {
                    _context.CommandCaretPrefix = command.Parameters[0][0];
                }
                else
                {
                    msg = "Invalid command Caret prefix specified - " + command.CommandString;
                }
            }
            else if (commandCode == "CT")
            {
                if (command.Parameters.Count > 0 && command.Parameters[0].Length == 1)
                {
                    _context.CommandTildePrefix = command.Parameters[0][0];
                }
                else
                {
                    msg = "Invalid command Tilde prefix specified - " + command.CommandString;
                }
            }
            else if (commandCode == "CD")
            {
                if (command.Parameters.Count > 0 && command.Parameters[0].Length == 1)
                {
                    _context.CommandDelimiter = command.Parameters[0][0];
                }
                else
                {
                    msg = "Invalid command Delimieter specified - " + command.CommandString;
                }
            }

            if (!string.IsNullOrEmpty(msg))
            {
                AddConvertLogMessage(msg, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                throw new Exception(msg);
            }
        }
    
        /// <summary>
        /// Same three commands, but an invalid parameter is silently ignored. The return value
        /// tells whether the command was one of them, so a caller can skip further handling of it.
        /// </summary>
        private bool ProcessCommand_ContextRelated(ZPLCommand command)
        {
            string commandCode = command.Command;

            if (commandCode == "CC")
            {
                if (command.Parameters.Count > 0 && command.Parameters[0].Length == 1)
                {
                    _context.CommandCaretPrefix = command.Parameters[0][0];
                }
            }
            else if (commandCode == "CT")
            {
                if (command.Parameters.Count > 0 && command.Parameters[0].Length == 1)
                {
                    _context.CommandTildePrefix = command.Parameters[0][0];
                }
            }
            else if (commandCode == "CD")
            {
                if (command.Parameters.Count > 0 && command.Parameters[0].Length == 1)
                {
                    _context.CommandDelimiter = command.Parameters[0][0];
                }
            }
            else {
                return false;
            }

            return true;
        }

        #region Bitmap Convert

        /// <summary>
        /// Inflates deflate data into a byte array. The first two bytes are skipped because
        /// DeflateStream reads raw deflate data with no header.
        /// </summary>
        private static byte[] DecompressLZ77(byte[] compressedBytes)
        {
            byte[] decompressedBytes = null;
            
            using (MemoryStream ms2 = new MemoryStream(compressedBytes))
            {
                // Ignore first two bytes!
                ms2.ReadByte(); ms2.ReadByte();

                // make this stream gzip-able
                using (System.IO.Compression.DeflateStream gzipMsgFrom = new System.IO.Compression.DeflateStream(ms2,
                  System.IO.Compression.CompressionMode.Decompress, true))
                {
                    // This will be the output buffer ...
                    byte[] theOutputBuffer = new byte[16384];
                    // And this is the buffer for reading from stream.
                    byte[] tempBuffer = new byte[4096];
                    // This will count bytes that we have read.
                    int totalRead = 0;
                    int readBytes;
                    // Read first portion of data.
                    while ((readBytes = gzipMsgFrom.Read(tempBuffer, 0, tempBuffer.Length)) > 0)
                    {
                        // The output buffer starts at 16384 bytes and grows when a chunk would
                        // overflow it. For example, with 16000 bytes held and 4096 read, it
                        // becomes 16000 + 4096 × 8 = 48768 bytes.
                        if (totalRead + readBytes > theOutputBuffer.Length)
                        {
                            // Resize output buffer. In this example by 8.
                            byte[] resizedOutputBuffer = new byte[totalRead + readBytes * 8];
                            // Copy old bytes.
                            Array.Copy(theOutputBuffer, resizedOutputBuffer, totalRead);
                            // Set new buffer.
                            theOutputBuffer = resizedOutputBuffer;
                        }

                        // Copy bytes in a temp to the output.
                        Array.Copy(tempBuffer, 0, theOutputBuffer, totalRead, readBytes);
                        // Increase number of read bytes.
                        totalRead += readBytes;
                    }

                    // The result is copied into an array of exactly totalRead bytes; empty input
                    // yields an empty array.
                    decompressedBytes = new byte[totalRead];

                    // Resize original :
                    if (totalRead > 0)
                    {
                        Array.Copy(theOutputBuffer, decompressedBytes, totalRead);
                    }
                }
            }

            return decompressedBytes;
        }

        /// <summary>
        /// Same inflation as DecompressLZ77, but streamed to fileName in 2048-byte chunks instead
        /// of being held in memory.
        /// </summary>
        private static void DecompressLZ77ToFile(byte[] compressedBytes, string fileName)
        {
            using (FileStream outFile = File.OpenWrite(fileName))
            {
                using (MemoryStream ms2 = new MemoryStream(compressedBytes))
                {
                    // Ignore first two bytes!
                    ms2.ReadByte(); ms2.ReadByte();

                    // make this stream gzip-able
                    using (System.IO.Compression.DeflateStream gzipMsgFrom = new System.IO.Compression.DeflateStream(ms2,
                      System.IO.Compression.CompressionMode.Decompress, true))
                    {
                        // This will be the output buffer ...
                        byte[] theOutputBuffer = new byte[8192];
                        // And this is the buffer for reading from stream.
                        byte[] tempBuffer = new byte[2048];
                        int readBytes;
                        // Read first portion of data.
                        while ((readBytes = gzipMsgFrom.Read(tempBuffer, 0, tempBuffer.Length)) > 0)
                        {
                            outFile.Write(tempBuffer, 0, readBytes);
                        }

                        gzipMsgFrom.Close();
                    }

                    ms2.Close();
                }

                outFile.Close();
            }
        }

        #endregion

        #region ^G.. Handling

        /// <summary>
        /// Returns the index just past the count-th occurrence of ch, searching from pos up to
        /// endPos, or -1 when there are fewer. An endPos before pos or past the string means "to
        /// the end". For example, in "^GFA,10,10,2,data" with pos 3 and count 4, it returns the
        /// index of 'd'.
        /// </summary>
        private static int GetNextPosition(string zplData, int pos, char ch, int count, int endPos)
        {
            int I;
            int I2;
            int newPos;

            I = pos;
            I2 = endPos;

            if (I2 < pos || I2 > zplData.Length) 
                I2 = zplData.Length;

            newPos = 0;
            while (I < I2)
            {
                if (zplData[I++] == ch)
                {
                    newPos = (newPos + 1);
                    if (newPos == count)
                    {
                        return I;
                    }
                }
            }
            return -1;
        }

        private static bool IsHexCharacter(char ch)
        {
            if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f'))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only meaningful for characters IsHexCharacter accepts, e.g. '7' - '0' = 7, 'B' (66) - 55
        /// = 11, 'b' (98) - 87 = 11.
        /// </summary>
        private static char HexCharacterToValue(char ch)
        {
            char value = ch;

            if (ch <= '9')
                value -= '0';
            else if (ch <= 'Z')
                value = (char)(value - 55);
            else
                value = (char)(value - 87);

            return value;
        }

        #endregion

        #region Data Block Related

        /// <summary>
        /// pos points at the command prefix. The two characters after it are compared, in upper
        /// case, with the data block command list; fewer than 3 characters left means no match.
        /// </summary>
        private bool IsASCIIDataBlockCommandName(string zplData, int pos)
        {
            List<string> dataBlockNames = ZPLCommand.DataBlockCommands;

            if (zplData.Length >= (pos + 3))
            {
                string commandName = zplData.Substring(pos + 1, 2).ToUpper();
                return dataBlockNames.Contains(commandName);
            }

            return false;
        }

        /// <summary>
        /// Turns a data block command into a normal ZPLCommand. Its header parameters are kept, and
        /// the inline data is replaced by a temp file path holding the decoded payload. Unsupported
        /// command names are logged and thrown.
        /// </summary>
        private ZPLCommand GetASCIIDataBlockCommand(string zplData, int pos, int endPos)
        {
            ZPLCommand command = null;
            ConvertErrorModel error = null;
            int paramCountToGet = 0;
            string commandCode = zplData.Substring(pos + 1, 2).ToUpper();
            if (commandCode == "GF")
            {
                paramCountToGet = 4;
            }
            else if (commandCode == "DG")
            {
                //^DGd:o.x,t,w,data
                paramCountToGet = 3;
            }
            else if (commandCode == "DY")
            {
                //^DYd:o.x,b,x,t,w,data
                paramCountToGet = 5;
            }
            else
            {
                error = AddConvertLogMessage(string.Format("Data block command not supported - {0}", zplData.Substring(pos + 1, 2)));
                error.ThrowException();
                return null;
            }

            // get file name first 
            if (paramCountToGet > 0)
            {
                // The data starts after the header's last comma, e.g. the 4th comma for ^GF; fewer
                // commas before endPos is a fatal error.
                int dataPos = GetNextPosition(zplData, pos + 3, ',', paramCountToGet, endPos);
                if (dataPos == -1)
                {
                    error = AddConvertLogMessage(string.Format("Invalid parameter count for command - {1}", zplData.Substring(pos + 0, 3), zplData.Substring(pos + 0, 20)));
                    error.ThrowException();
                    return null;
                }

                // get command and bmp file name (generate for the data block)
                string bmpFile = Host.GetTempFilename(".bmp");
                // The command text runs up to the data, with the temp file path appended where the
                // data was, so later handlers read the path as the final parameter.
                string commandString = zplData.Substring(pos, dataPos - pos) + bmpFile;
                command = new ZPLCommand(commandString, _context, _convertErrors);

                int totalBytes, bytesPerRow;
                if (commandCode == "GF")
                {
                    //^GFa,b,c,d,data
                    totalBytes = ZPLContext.ParamToInt(command.Parameters[2], 0);
                    bytesPerRow = ZPLContext.ParamToInt(command.Parameters[3], 0);
                    string compressionType = command.Parameters[0];
                    // Only ^GF compression type A is decoded; others get totalBytes 0, so no file
                    // is written and the field is skipped.
                    if (compressionType != "A")
                    {
                        AddConvertLogMessage("Compression type in ^GF not supported - field skipped - " + commandString);
                        totalBytes = 0;
                    }
                }
                else if (commandCode == "DG")
                {
                    //^DGd:o.x,t,w,data
                    totalBytes = ZPLContext.ParamToInt(command.Parameters[1], 0);
                    bytesPerRow = ZPLContext.ParamToInt(command.Parameters[2], 0);
                    // Records the ^DG object name against the temp bitmap so later recall commands
                    // can find it.
                    AddStoreBitmap(command.Parameters[0], bmpFile);
                }
                else if (commandCode == "DY")
                {
                    //^DYd:o.x,b,x,t,w,data
                    string formatFlag = command.Parameters[1];
                    if (formatFlag != "A" && formatFlag != "P")
                    {
                        AddConvertLogMessage("Format B, C in ^DY not supported - field skipped - " + commandString);
                        totalBytes = 0;
                    }
                    totalBytes = ZPLContext.ParamToInt(command.Parameters[3], 0);
                    bytesPerRow = ZPLContext.ParamToInt(command.Parameters[4], 0);

                    string ext = ".GRF";
                    string csuffix = command.Parameters[2];
                    // The temp file extension follows the ^DY suffix parameter; unknown suffixes
                    // keep .GRF.
                    if (csuffix == "B") ext = ".BMP";
                    else if (csuffix == "G") ext = ".GRF";
                    else if (csuffix == "P") ext = ".PNG";
                    else if (csuffix == "T") ext = ".TTF";
                    else if (csuffix == "X") ext = ".PCX";

                    bmpFile = Path.ChangeExtension(bmpFile, ext);

                    string destFile = command.Parameters[0];         //Drive:Filename.[extension]
                    // The stored name gets drive R: when it has no drive, and the chosen extension
                    // when it has none. For example, "LOGO" with suffix P becomes "R:LOGO.PNG".
                    if (!destFile.Contains(":")) destFile = "R:" + destFile;        //R: as combine
                    if (!destFile.Contains(".")) destFile += ext;                   //if no extension

                    AddStoreBitmap(destFile, bmpFile);
                    commandString = zplData.Substring(pos, dataPos - pos) + bmpFile;
                    // The command is rebuilt because bmpFile changed extension above.
                    command = new ZPLCommand(commandString, _context, _convertErrors);
                }
                else 
                {
                    totalBytes = 0;
                    bytesPerRow = 0;
                }

                // With a row width the payload is drawn into a monochrome bitmap. With only a byte
                // count it is written as a raw file. Failures are logged but do not stop the
                // conversion.
                if (totalBytes > 0 && bytesPerRow > 0)
                {
                    if (!SaveASCIIDataBlockToBmp(zplData, dataPos, endPos, totalBytes, bytesPerRow, bmpFile))
                    {
                        AddConvertLogMessage("Invalid ASCII Hexadecimal data - " + commandString);
                    }
                }
                else if (totalBytes > 0)
                {
                    if (!SaveDataBlockToFile(zplData, dataPos, endPos, totalBytes, bmpFile))
                    {
                        AddConvertLogMessage("Invalid Data Block - " + commandString);
                    }
                }
            }

            return command;
        }

        /// <summary>
        /// Decodes ASCII hex or :Z64:/:B64: data into a 1-bit bitmap and saves it as BMP. Size is
        /// bytesPerRow × 8 pixels wide by totalBytes / bytesPerRow rows, e.g. 200 bytes at 10 per
        /// row gives 80 × 20.
        /// </summary>
        private bool SaveASCIIDataBlockToBmp(string zplData, int startPos, int endPos, int totalBytes, int bytesPerRow, string bmpFile)
        {
            bool success = false;

            // skip all blank characters (' ', '\r', '\n')
            int I = startPos;
            while (zplData[I] == ' ' || zplData[I] == '\r' || zplData[I] == '\n')
            {
                I++;
            }

            // initialize bitmap
            int bitsPerRow = bytesPerRow * 8;
            int rowCount = totalBytes / bytesPerRow;
            int bitmapStride, bitmapOffset;
            using (Bitmap bmp = new Bitmap(bitsPerRow, rowCount, System.Drawing.Imaging.PixelFormat.Format1bppIndexed))
            {
                byte[] bytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp, out bitmapStride, out bitmapOffset, 0);

                // ^XB<SOH>:Z64:<Data>:Z64:<ETX><SOH>...
                int startZ64 = I;
                int endZ64 = endPos;
                string binFlag = null;
                // A five-character :Z64: or :B64: flag selects the encoded path. The data then
                // ends at the last ':' before endPos, which closes the flag's trailing CRC part.
                // Without the flag, the whole range is read as hex.
                if (endPos - I > 5) { // find :Z64: or :B64:
                    binFlag = zplData.Substring(I, 5).ToUpper();
                    if (binFlag == ":Z64:" || binFlag == ":B64:")
                    {
                        startZ64 = I + binFlag.Length;
                        endZ64 = zplData.LastIndexOf(':', endPos - 1);  // normal case - should be the last position of :...:
                    }
                    else
                    {
                        binFlag = string.Empty;
                    }
                }

                if (string.IsNullOrEmpty(binFlag))
                {
                    success = ConvertASCIIHexData_ASCII(zplData, startZ64, endZ64, totalBytes, bytesPerRow, bytes, bitmapStride, bitmapOffset);
                }
                else
                {
                    success = ConvertASCIIHexData_Z64(zplData, startZ64, endZ64, totalBytes, bytesPerRow, bytes, bitmapStride, bitmapOffset);
                }

                if (success)
                {
                    // Every byte is inverted before being written to the bitmap, so each decoded
                    // bit ends up as the other palette index of the 1-bit image.
                    for (I = 0; I < bytes.Length; I++)
                    {
                        bytes[I] = (byte)(~bytes[I]);
                    }

                    MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmp, bytes);
                    bmp.Save(bmpFile, System.Drawing.Imaging.ImageFormat.Bmp);
                }
            }

            return success;
        }

        /// <summary>
        /// Writes a :Z64: payload inflated, or a :B64: payload as-is, to fileName after Base64
        /// decoding. Data without one of these flags, bad Base64 and any other failure are logged,
        /// and false is returned.
        /// </summary>
        private bool SaveDataBlockToFile(string zplData, int startPos, int endPos, int totalBytes, string fileName)
        {
            try 
            {
            // skip all blank characters (' ', '\r', '\n')
            int I = startPos;
            while (zplData[I] == ' ' || zplData[I] == '\r' || zplData[I] == '\n')
            {
                I++;
            }

            if (endPos - I > 5) 
            { // find :Z64: or :B64:
                string binFlag = zplData.Substring(I, 5).ToUpper();

                if (binFlag == ":Z64:" || binFlag == ":B64:")
                {
                    int startZ64 = I + binFlag.Length;
                    // As with bitmaps, the encoded text ends at the last ':' before endPos.
                    int endZ64 = zplData.LastIndexOf(':', endPos - 1);          // normal case - should be the last position of :...:
                    
                    string dataString = zplData.Substring(startZ64, endZ64 - startZ64);
                    byte[] decodedBytes = System.Convert.FromBase64String(dataString);
                    if (binFlag == ":Z64:")
                    {
                        DecompressLZ77ToFile(decodedBytes, fileName);
                    }
                    else
                    {
                        File.WriteAllBytes(fileName, decodedBytes);
                    }

                    return true;
                }
                else {
                    throw new Exception("Invalid ZB64 data flag - " + binFlag);
                }
            }
            else {
                throw new Exception("ZB64 flag not found in data block.");
            }
            }
            catch (Exception ex)
            {
                AddConvertLogMessage("Faield to save ZB64 data block to file: " + ex.Message);
                return false;
            }
        }

        #endregion

        #region Comparison and Data classes

        /// <summary>
        /// Static, so one comparison delegate is shared by every converter instance; it is declared
        /// here without an initializer.
        /// </summary>
        private static Comparison<ZplClockData> ClockDataComparison;

        #endregion
    }
}
