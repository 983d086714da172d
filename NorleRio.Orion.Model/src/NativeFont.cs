/*
 * Loads, builds and writes printer bitmap fonts, keeping one list of CharacterDotMatrix entries
 * per form in the base class's _characterDotMatrixes. Loading happens in two passes.
 * DoLoadFontInfo reads only the metrics of each form file that exists. DoLoadFontData reads the
 * files again with their dots and fills the entries already listed, matched by character.
 * SaveNativeFontToFile packs one form into the header, info table and glyph BMP that ReadFontFile
 * parses, using the same cell grid. LoadFontFromSettingFile builds form 0 from separate BMPs
 * instead, and SaveNativeFontToDotMatrixFile writes form 0 in compressed form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// A bitmap font of the printers (.FNT, .DOD). File layout: an OrionFontHeader (74 bytes:
    /// type, characters per glyph row, character count, character width or -1 when proportional,
    /// character height, reserved byte, 63-byte face name), one OrionFontCharacterInfo per character
    /// (8 bytes: UTF-16 character, width, bearing, advance), then a 1bpp BMP that holds the glyphs in
    /// cells of the widest character's width and the font height, "characters per row" to a row.
    /// The other forms of a multi-form (Arabic) font are in the files named fontFile + ".1", ".2",
    /// ".3".
    /// </summary>
    public class NativeFont : BitmapFont
    {
        public NativeFont()
        {
            // The type set here is what SaveNativeFontToFile writes as the first header field; the
            // subclasses overwrite it.
            _fontType = FontTypeEnum.Native;
            _fontFileFullName = string.Empty;
            _fontFileName = string.Empty;
            _fontName = string.Empty;
            _charMapperId = string.Empty;
        }

        public void SetFontFaceName(string faceName)
        {
            // A null face name is stored as empty, so the ASCII encoding in SaveNativeFontToFile
            // never meets null.
            _fontName = faceName ?? string.Empty;
        }

        #region Reading

        static string FormFileName(string fontFile, int form)
        {
            // Form 0 is the file itself; for example "F.FNT" with form 2 gives "F.FNT.2".
            return form == 0 ? fontFile : fontFile + "." + form.ToString();
        }

        protected override bool DoLoadFontInfo(string fontFile, PropertyList fontSizeMapper)
        {
            _fontFileFullName = fontFile;
            _fontFileName = FileIOUtility.GetFileNameFromFullPath(fontFile);
            bool ok = false;
            // A form whose file is missing or unreadable is skipped and its list is left as it
            // was; only form 0 sets the name and size and makes the load succeed.
            for (int form = 0; form < _fontFormCount; form++)
            {
                string file = FormFileName(fontFile, form);
                if (!File.Exists(file)) continue;
                string name;
                int height;
                List<CharacterDotMatrix> list = ReadFontFile(file, false, out name, out height);
                if (list == null) continue;
                // The list is cleared before filling, so loading again does not duplicate
                // characters.
                _characterDotMatrixes[form].Clear();
                _characterDotMatrixes[form].AddRange(list);
                if (form == 0)
                {
                    _fontName = name;
                    _fontSize = height;
                    ok = true;
                }
            }
            if (ok && fontSizeMapper != null)
            {
                // A font can be listed under another size than its pixel height.
                int mapped = fontSizeMapper.GetIntProperty(_fontFileName, 0);
                // A mapped size of zero or less keeps the pixel height from the header.
                if (mapped > 0) _fontSize = mapped;
            }
            return ok;
        }

        protected override bool DoLoadFontData(string fontFile, char ch)
        {
            for (int form = 0; form < _fontFormCount; form++)
            {
                string file = FormFileName(fontFile, form);
                if (!File.Exists(file)) continue;
                string name;
                int height;
                List<CharacterDotMatrix> list = ReadFontFile(file, true, out name, out height);
                // Unlike the info pass, an unreadable form file stops here with false; forms
                // already handled keep the dots they got.
                if (list == null) return false;
                foreach (CharacterDotMatrix loaded in list)
                {
                    CharacterDotMatrix cdm = GetCharacterDotMatrixFromList(_characterDotMatrixes[form], loaded.Character);
                    // Only listed characters still without dots are filled; characters in the file
                    // but not in the list are ignored, and dots already present are kept.
                    if (cdm != null && cdm.DotMatrix == null) cdm.DotMatrix = loaded.DotMatrix;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads a font file; the glyph dots only when withDots.
        /// </summary>
        static List<CharacterDotMatrix> ReadFontFile(string file, bool withDots, out string faceName, out int height)
        {
            faceName = string.Empty;
            height = 0;
            byte[] data = File.ReadAllBytes(file);
            int headerSize = OrionFontHeader.GetSize();
            // Too short for the header, the info table, or a non-positive height: null, which both
            // callers treat as an unreadable file.
            if (data.Length < headerSize) return null;
            OrionFontHeader header = new OrionFontHeader();
            header.ReadBytes(data, 0);
            int count = header.ofCharCount;
            int infoSize = OrionFontCharacterInfo.GetSize();
            if (header.ofCharHeight <= 0 || data.Length < headerSize + count * infoSize) return null;
            // The 63-byte name field is padded, so trailing NULs and spaces are cut.
            faceName = Encoding.ASCII.GetString(header.ofFontName).TrimEnd('\0', ' ');
            height = header.ofCharHeight;

            List<CharacterDotMatrix> list = new List<CharacterDotMatrix>();
            // The cell pitch is the widest character's width, so it must be known for all
            // characters before any cell is located.
            int cellWidth = 0;
            for (int i = 0; i < count; i++)
            {
                OrionFontCharacterInfo info = new OrionFontCharacterInfo();
                info.ReadBytes(data, headerSize + i * infoSize);
                CharacterDotMatrix cdm = new CharacterDotMatrix();
                cdm.Character = info.ciCharacter;
                cdm.Width = info.ciWidth;
                cdm.Height = header.ofCharHeight;
                cdm.OffsetX = info.ciBearingX;
                cdm.Advance = info.ciAdvance;
                if (cellWidth < cdm.Width) cellWidth = cdm.Width;
                list.Add(cdm);
            }
            // The info pass stops here and never decodes the BMP.
            if (!withDots) return list;

            // A per-row value of zero or less means every character is on one row; Math.Max keeps
            // perLine at least 1 for the divisions below.
            int perLine = header.ofCharsPerLine > 0 ? header.ofCharsPerLine : Math.Max(count, 1);
            // The BMP starts directly after the info table, whatever its length.
            int bmpStart = headerSize + count * infoSize;
            using (MemoryStream ms = new MemoryStream(data, bmpStart, data.Length - bmpStart))
            using (Bitmap glyphs = new Bitmap(ms))
            using (Bitmap mono = glyphs.PixelFormat == PixelFormat.Format1bppIndexed ? (Bitmap)glyphs.Clone() : MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(glyphs))
            {
                int scanWidth, scanHeight;
                byte[] bits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(mono, out scanWidth, out scanHeight, -1);
                for (int i = 0; i < list.Count; i++)
                {
                    // Example: perLine 16, cellWidth 12, height 20, i = 18 gives column 2, row 1,
                    // so x = 24, y = 20. The rectangle has the character's own width, so a narrow
                    // glyph is read from the left part of its cell.
                    Rectangle cell = new Rectangle((i % perLine) * cellWidth, (i / perLine) * height, list[i].Width, height);
                    list[i].DotMatrix = MonoBitmapDotMatrixHelper.GetDotMatrixFromBitmapBits(bits, scanWidth, scanHeight, cell);
                }
            }
            return list;
        }

        #endregion

        #region Writing

        /// <summary>
        /// Writes the characters of one form in the file layout above.
        /// </summary>
        public void SaveNativeFontToFile(string fileName, short formIndex)
        {
            IList<CharacterDotMatrix> chars = GetCharacterDotMatrixList(formIndex);
            int height = 0, cellWidth = 0;
            bool sameWidth = true;
            foreach (CharacterDotMatrix cdm in chars)
            {
                // Characters without dots get GetCharacterDotMatrix called first; any still
                // without dots are skipped when drawing.
                if (cdm.DotMatrix == null) GetCharacterDotMatrix(cdm.Character);
                if (height < cdm.Height) height = cdm.Height;
                // The flag clears as soon as a width differs from the widest seen so far. Widths
                // 8, 8, 8 keep it; 8, 6 clear it, and the header width becomes -1.
                if (cellWidth > 0 && cellWidth != cdm.Width) sameWidth = false;
                if (cellWidth < cdm.Width) cellWidth = cdm.Width;
            }
            if (chars.Count == 0 || height == 0 || cellWidth == 0) throw new InvalidOperationException("The font has no characters.");
            // Rows are kept within 4096 pixels. Example: 500 characters of width 12 give perLine
            // 341 and rows (500 + 340) / 341 = 2; a cell wider than 4096 gives one per row.
            int perLine = Math.Max(1, Math.Min(chars.Count, 4096 / cellWidth));
            int rows = (chars.Count + perLine - 1) / perLine;

            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                // The fields follow the header layout in order, little-endian as BinaryWriter
                // writes them.
                w.Write((UInt16)_fontType);
                w.Write((UInt16)perLine);
                w.Write((UInt16)chars.Count);
                w.Write((Int16)(sameWidth ? cellWidth : -1));
                w.Write((Int16)height);
                w.Write((byte)0);
                byte[] name = new byte[63];
                byte[] faceBytes = Encoding.ASCII.GetBytes(_fontName ?? string.Empty);
                // At most 62 bytes are copied, so the last byte stays zero; ASCII encoding turns
                // non-ASCII characters into '?'.
                Array.Copy(faceBytes, name, Math.Min(faceBytes.Length, name.Length - 1));
                w.Write(name);
                foreach (CharacterDotMatrix cdm in chars)
                {
                    // Encoding.Unicode gives the 2-byte little-endian UTF-16 code unit of the
                    // character.
                    w.Write(Encoding.Unicode.GetBytes(new char[] { cdm.Character }));
                    w.Write(cdm.Width);
                    w.Write(cdm.OffsetX);
                    w.Write(cdm.Advance);
                }
                // The grid uses the tallest height and widest width, matching the cell arithmetic
                // ReadFontFile uses.
                using (Bitmap glyphs = MonoBitmapDotMatrixHelper.GenerateBlank1bppBitmap(perLine * cellWidth, rows * height, true))
                {
                    int scanWidth, scanHeight;
                    byte[] bits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(glyphs, out scanWidth, out scanHeight, -1);
                    for (int i = 0; i < chars.Count; i++)
                    {
                        if (chars[i].DotMatrix == null) continue;
                        MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(chars[i].DotMatrix, chars[i].Width, chars[i].Height,
                            bits, scanWidth, scanHeight, (i % perLine) * cellWidth, (i / perLine) * height);
                    }
                    // The edited bytes must be written back before saving, or the BMP would stay
                    // blank.
                    MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(glyphs, bits);
                    glyphs.Save(ms, ImageFormat.Bmp);
                }
                w.Flush();
                // The file is built in memory and written in one step, so an exception before this
                // leaves an existing file unchanged.
                File.WriteAllBytes(fileName, ms.ToArray());
            }
        }

        /// <summary>
        /// Writes every character's dots in the printers' compressed form: the font file name with
        /// ".CDM" in folder; per character its code, width, height, advance, offset, length and the
        /// compressed bytes.
        /// </summary>
        public void SaveNativeFontToDotMatrixFile(string folder)
        {
            // The name comes from _fontFileName, which DoLoadFontInfo sets from the loaded file.
            string file = FileIOUtility.NormalizeFolderName(folder) + Path.GetFileNameWithoutExtension(_fontFileName) + ".CDM";
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                IList<CharacterDotMatrix> chars = GetCharacterDotMatrixList(0);
                // The count and font size come first, then one record per character of form 0
                // only.
                w.Write((UInt16)chars.Count);
                w.Write((Int16)_fontSize);
                foreach (CharacterDotMatrix cdm in chars)
                {
                    if (cdm.DotMatrix == null) GetCharacterDotMatrix(cdm.Character);
                    // A character that still has no dots is written with length 0 and no bytes.
                    byte[] compressed = cdm.DotMatrix != null ? cdm.GetDotMatrixCompressed() : new byte[0];
                    w.Write((UInt16)cdm.Character);
                    w.Write(cdm.Width);
                    w.Write(cdm.Height);
                    w.Write(cdm.Advance);
                    w.Write(cdm.OffsetX);
                    w.Write((UInt16)compressed.Length);
                    w.Write(compressed);
                }
            }
        }

        /// <summary>
        /// Builds the font from a .FontSetting file: a property list whose "FaceName" and "Height"
        /// name the font and whose other properties each give a character (the character itself
        /// or its code) and the BMP file, beside the setting file, that shows it.
        /// </summary>
        public void LoadFontFromSettingFile(string settingFile)
        {
            PropertyList setting = new PropertyList();
            setting.Load(settingFile);
            string folder = FileIOUtility.GetPathNameFromFullPath(settingFile);
            Initialize(null, 1, null);
            _fontName = setting.GetProperty("FaceName", Path.GetFileNameWithoutExtension(settingFile));
            // The Height property is only a minimum; it is raised to the tallest bitmap read.
            int height = setting.GetIntProperty("Height", 0);
            // Each character's OffsetX is the sum of the widths before it, in the order Properties
            // yields them. For example, widths 10 and 12 give offsets 0 and 10, and the third
            // character gets 22.
            short offsetX = 0;
            foreach (KeyValuePair<string, string> kv in setting.Properties)
            {
                if (kv.Key.Equals("FaceName", StringComparison.OrdinalIgnoreCase) || kv.Key.Equals("Height", StringComparison.OrdinalIgnoreCase)) continue;
                char ch;
                int code;
                // A one-character key is the character itself, so "7" means '7', not code 7;
                // longer keys are parsed as a code, for example "65" gives 'A'. Any other key is
                // skipped.
                if (kv.Key.Length == 1) ch = kv.Key[0];
                else if (GeneralUtility.TryParseStringToInt32(kv.Key, out code)) ch = (char)code;
                else continue;
                // Relative bitmap paths are resolved against the setting file's folder.
                string bmpFile = Path.IsPathRooted(kv.Value) ? kv.Value : FileIOUtility.NormalizeFolderName(folder) + kv.Value;
                using (Image image = Image.FromFile(bmpFile))
                using (Bitmap bmp = new Bitmap(image))
                using (Bitmap mono = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(bmp))
                {
                    int scanWidth, scanHeight;
                    byte[] bits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(mono, out scanWidth, out scanHeight, -1);
                    CharacterDotMatrix cdm = new CharacterDotMatrix();
                    cdm.Character = ch;
                    // Width and advance both come from the bitmap width, so characters are laid
                    // out with no extra spacing.
                    cdm.Width = (short)mono.Width;
                    cdm.Height = (short)mono.Height;
                    cdm.Advance = (short)mono.Width;
                    cdm.OffsetX = offsetX;
                    cdm.DotMatrix = MonoBitmapDotMatrixHelper.GetDotMatrixFromBitmapBits(bits, scanWidth, scanHeight, new Rectangle(0, 0, mono.Width, mono.Height));
                    _characterDotMatrixes[0].Add(cdm);
                    offsetX += cdm.Width;
                    if (height < mono.Height) height = mono.Height;
                }
            }
            _fontSize = height;
            UpdateCharWidth();
        }

        #endregion
    }

    /// <summary>
    /// A printer font made by the customer; same file layout as NativeFont.
    /// </summary>
    public class CustomFont : NativeFont
    {
        public CustomFont()
        {
            // Only the type differs, and it is written into the file header.
            _fontType = FontTypeEnum.Custom;
        }
    }

    /// <summary>
    /// A font drawn by the user; same file layout as NativeFont.
    /// </summary>
    public class UserDefinedFont : NativeFont
    {
        public UserDefinedFont()
        {
            // As with CustomFont, only the type written into the header changes.
            _fontType = FontTypeEnum.UserDefined;
        }
    }
}
