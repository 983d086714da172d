using System;
using System.Collections.Generic;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        #region Load and run the ZPL commands

        /// <summary>
        /// Splits the ZPL text into commands at the caret and tilde prefixes, reading the data
        /// blocks of ^GF/~DG/~DY into files and applying ^CC/^CT/^CD as they come. The commands up
        /// to the first ^XZ are the label that is converted; when more labels follow with the
        /// same commands, the field data that changes from label to label becomes counters.
        /// </summary>
        private void LoadZPLFile(string zplData)
        {
            List<ZPLCommand> commands = new List<ZPLCommand>();
            int pos = NextCommandPosition(zplData, 0);
            while (pos >= 0)
            {
                int endPos = NextCommandPosition(zplData, pos + 1);
                if (endPos < 0)
                    endPos = zplData.Length;

                ZPLCommand command;
                if (IsASCIIDataBlockCommandName(zplData, pos))
                {
                    command = GetASCIIDataBlockCommand(zplData, pos, endPos);
                }
                else
                {
                    // ^CCx, ^CTx and ^CDx are always four characters; the new prefix may follow at once
                    string code = zplData.Length >= pos + 3 ? zplData.Substring(pos + 1, 2).ToUpper() : string.Empty;
                    if ((code == "CC" || code == "CT" || code == "CD") && endPos > pos + 4)
                        endPos = pos + 4;
                    command = new ZPLCommand(zplData.Substring(pos, endPos - pos).TrimEnd('\r', '\n'), _context, _convertErrors);
                    UpdateCommandRelatedContext(command);
                }
                if (command != null)
                    commands.Add(command);
                pos = NextCommandPosition(zplData, endPos);
            }

            List<List<ZPLCommand>> labels = new List<List<ZPLCommand>>();
            List<ZPLCommand> label = new List<ZPLCommand>();
            foreach (ZPLCommand command in commands)
            {
                label.Add(command);
                if (command.Command == "XZ")
                {
                    labels.Add(label);
                    label = new List<ZPLCommand>();
                }
            }
            if (label.Count > 0)
                labels.Add(label);

            if (labels.Count > 0)
            {
                _zplCommandList.AddRange(labels[0]);
                new ZPLCounterConverter(this).GuessAndConvertStaticTextToCounter(_zplCommandList, labels);
            }
        }

        private int NextCommandPosition(string zplData, int start)
        {
            if (start >= zplData.Length)
                return -1;
            return zplData.IndexOfAny(new char[] { _context.CommandCaretPrefix, _context.CommandTildePrefix }, start);
        }

        /// <summary>
        /// Runs the commands of the label in order; currentCommand names the one being run when
        /// a command throws. A command that reads the commands after it (the field data of a ^FC,
        /// ^GS ...) moves past them through advance.
        /// </summary>
        private bool Convert(ref ZPLCommand currentCommand)
        {
            if (_zplCommandList.Count == 0)
            {
                AddConvertLogMessage("No ZPL command found - " + _zplFilename, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                return false;
            }

            int index = 0;
            while (index < _zplCommandList.Count)
            {
                currentCommand = _zplCommandList[index];
                int advance = 1;
                ProcessCommand(index, ref advance);
                index += advance;
            }
            currentCommand = null;
            return true;
        }

        private void ProcessCommand(int index, ref int advance)
        {
            ZPLCommand command = _zplCommandList[index];
            string code = command.Command;

            if (ProcessCommand_ContextRelated(command))
                return;

            switch (code)
            {
                case "FO": ProcessCommand_FO_FieldLocation(index); break;
                case "FT": ProcessCommand_FT(index); break;
                case "FW": ProcessCommand_FW(index); break;
                case "FB": ProcessCommand_FB_ParaText(index, ref advance); break;
                case "FC": ProcessCommand_FC_ClockData(index, ref advance); break;
                case "FD": ProcessCommand_FD(index); break;
                case "FH": ProcessCommand_FH_HexIndicator(index); break;
                case "FN": ProcessCommand_FN_FieldNumber(index); break;
                case "FR": ProcessCommand_FR(index); break;
                case "FS": ProcessCommand_FS(index); break;
                case "FX": ProcessCommand_FX(index); break;
                case "SF": ProcessCommand_SF_CounterField(index); break;
                case "LH": ProcessCommand_LH_LabelHome(index); break;
                case "LL": ProcessCommand_LL_LabelLength(index); break;
                case "BY": ProcessCommand_BY_BarcodeDefault(index); break;
                case "XG": ProcessCommand_XG_RecallGraphic(index); break;
                case "CF": ProcessCommand_CF_DefaultFont(index); break;
                case "CI": ProcessCommand_CI_Encoding(index); break;
                case "GB":
                case "GC":
                case "GD":
                case "GE":
                case "GF":
                case "GS":
                    ProcessCommand_Graphic(index, ref advance);
                    break;
                // label start/end; ^PW, ^PO and ^LL are read before the run, ~DG/~DY when loading
                case "XA":
                case "XZ":
                case "PW":
                case "PO":
                case "DG":
                case "DY":
                    break;
                default:
                    if (code.Length == 2 && code[0] == 'A')
                        ProcessCommand_A_Font(index);
                    else if (code.Length == 2 && code[0] == 'B')
                        ProcessCommand_Barcode(index, ref advance);
                    else
                        AddConvertLogMessage("Command not supported - " + command.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Error);
                    break;
            }
        }

        #endregion

        #region ^GF data

        /// <summary>
        /// Decodes ZPL ASCII hex graphic data into the rows of a 1bpp bitmap buffer (scanWidth bytes
        /// a row, scanHeight rows), a set bit being a black dot. The compression ZPL allows: G-Y
        /// repeat the next hex digit 1-19 times, g-z 20-400 times (counts add up, "gH" = 22);
        /// ',' fills the rest of the row with 0, '!' with 1; ':' repeats the previous row. Blanks
        /// and line ends are skipped. False on any other character.
        /// </summary>
        private static bool ConvertASCIIHexData_ASCII(string zplData, int startPos, int endPos, int totalBytes, int bytesPerRow, byte[] bytes, int scanWidth, int scanHeight)
        {
            int rowCount = Math.Min(totalBytes / bytesPerRow, scanHeight);
            int digitsPerRow = bytesPerRow * 2;
            byte[] line = new byte[bytesPerRow];
            byte[] previousLine = new byte[bytesPerRow];
            int row = 0;
            int digit = 0;
            int repeat = 0;
            for (int i = startPos; i < endPos && row < rowCount; i++)
            {
                char ch = zplData[i];
                bool endOfRow = false;
                if (ch >= 'G' && ch <= 'Y')
                {
                    repeat += ch - 'F';
                }
                else if (ch >= 'g' && ch <= 'z')
                {
                    repeat += (ch - 'f') * 20;
                }
                else if (IsHexCharacter(ch))
                {
                    byte value = (byte)HexCharacterToValue(ch);
                    for (int n = Math.Max(repeat, 1); n > 0 && digit < digitsPerRow; n--, digit++)
                    {
                        line[digit / 2] |= (byte)((digit % 2 == 0) ? value << 4 : value);
                    }
                    repeat = 0;
                    endOfRow = digit == digitsPerRow;
                }
                else if (ch == ',')
                {
                    endOfRow = true;
                }
                else if (ch == '!')
                {
                    for (; digit < digitsPerRow; digit++)
                    {
                        line[digit / 2] |= (byte)((digit % 2 == 0) ? 0xF0 : 0x0F);
                    }
                    endOfRow = true;
                }
                else if (ch == ':')
                {
                    Array.Copy(previousLine, line, bytesPerRow);
                    endOfRow = true;
                }
                else if (!char.IsWhiteSpace(ch))
                {
                    return false;
                }

                if (endOfRow)
                {
                    Array.Copy(line, 0, bytes, row * scanWidth, bytesPerRow);
                    byte[] done = previousLine;
                    previousLine = line;
                    line = done;
                    Array.Clear(line, 0, bytesPerRow);
                    digit = 0;
                    row++;
                }
            }
            if (digit > 0 && row < rowCount)
            {
                Array.Copy(line, 0, bytes, row * scanWidth, bytesPerRow);
            }
            return true;
        }

        /// <summary>
        /// Decodes :Z64: (base64 of zlib data) or :B64: (base64 of the bytes themselves) graphic
        /// data, the flag standing just before startPos, into the rows of a 1bpp bitmap buffer.
        /// False when the text is no base64 or the zlib data is broken.
        /// </summary>
        private static bool ConvertASCIIHexData_Z64(string zplData, int startPos, int endPos, int totalBytes, int bytesPerRow, byte[] bytes, int scanWidth, int scanHeight)
        {
            byte[] data;
            try
            {
                data = System.Convert.FromBase64String(zplData.Substring(startPos, endPos - startPos));
                if (startPos >= 5 && zplData.Substring(startPos - 5, 5).ToUpper() == ":Z64:")
                {
                    data = DecompressLZ77(data);
                }
            }
            catch (FormatException)
            {
                return false;
            }
            catch (System.IO.InvalidDataException)
            {
                return false;
            }

            int rowCount = Math.Min(Math.Min(totalBytes, data.Length) / bytesPerRow, scanHeight);
            for (int row = 0; row < rowCount; row++)
            {
                Array.Copy(data, row * bytesPerRow, bytes, row * scanWidth, bytesPerRow);
            }
            return true;
        }

        #endregion

        #region Font and encoding commands

        /// <summary>
        /// Scalable/Bitmapped Font
        /// ^Afo,h,w (^A@o,h,w,d:o.x names the font by file)
        ///
        /// Description: the font, orientation, height and width of the current field; a missing
        /// height takes the ^CF height, a missing width is scaled with the height.
        /// </summary>
        private void ProcessCommand_A_Font(int index)
        {
            ZPLCommand cmd = _zplCommandList[index];
            string fontName = cmd.Command.Substring(1);
            if (fontName == "@")
            {
                fontName = cmd.ParameterCount > 3 ? FileIOUtility.GetFileNameWithoutExtensionFromFullPath(cmd.Parameters[3].Substring(cmd.Parameters[3].IndexOf(':') + 1)) : string.Empty;
            }

            if (cmd.ParameterCount > 0)
            {
                _context.OrionRotation = _context.ZplRotationToOrion(cmd.Parameters[0]);
            }
            int height = _context.DefaultFontHeight;
            int width = 0;
            if (cmd.ParameterCount > 1 && !string.IsNullOrEmpty(cmd.Parameters[1]))
                height = ZPLContext.ParamToInt(cmd.Parameters[1], height);
            if (cmd.ParameterCount > 2 && !string.IsNullOrEmpty(cmd.Parameters[2]))
                width = ZPLContext.ParamToInt(cmd.Parameters[2], width);

            float widthX;
            _context.FontNo = fontName;
            _context.OrionFontData = _context.ZplFontToOrionFont(fontName, height, width, out widthX);
            _context.OrionFontWidthX = widthX;
            if (_context.OrionFontData == null)
            {
                AddConvertLogMessage("Font not found - " + cmd.CommandString, ConvertErrorModel.ConvertErrorTypeEnum.Warning);
            }
        }

        /// <summary>
        /// Change Alphanumeric Default Font
        /// ^CFf,h,w
        ///
        /// Description: the font used by the fields that have no ^A; a missing value keeps the
        /// previous default.
        /// </summary>
        private void ProcessCommand_CF_DefaultFont(int index)
        {
            ZPLCommand cmd = _zplCommandList[index];
            if (cmd.ParameterCount > 0 && !string.IsNullOrEmpty(cmd.Parameters[0]))
                _context.DefaultFontNo = cmd.Parameters[0];
            if (cmd.ParameterCount > 1 && !string.IsNullOrEmpty(cmd.Parameters[1]))
                _context.DefaultFontHeight = ZPLContext.ParamToInt(cmd.Parameters[1], _context.DefaultFontHeight);
            if (cmd.ParameterCount > 2 && !string.IsNullOrEmpty(cmd.Parameters[2]))
                _context.DefaultFontWidth = ZPLContext.ParamToInt(cmd.Parameters[2], _context.DefaultFontWidth);
            // made again from the new values when a field asks for it
            _context.DefaultOrionFontData = null;
        }

        /// <summary>
        /// Change International Font/Encoding
        /// ^CIa,s1,d1,s2,d2,...
        ///
        /// Description: the character set of the field data; the pairs that follow remap
        /// character s to character d (decimal codes).
        /// </summary>
        private void ProcessCommand_CI_Encoding(int index)
        {
            ZPLCommand cmd = _zplCommandList[index];
            if (cmd.ParameterCount > 0)
            {
                _context.ZplEncoding = ZPLContext.ParamToInt(cmd.Parameters[0], 0);
            }
            _context.ZplCharMapping.Clear();
            for (int i = 1; i + 1 < cmd.ParameterCount; i += 2)
            {
                _context.ZplCharMapping[(char)ZPLContext.ParamToInt(cmd.Parameters[i])] = (char)ZPLContext.ParamToInt(cmd.Parameters[i + 1]);
            }
        }

        #endregion
    }
}
