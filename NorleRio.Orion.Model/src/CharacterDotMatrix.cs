/*
 * Holds one glyph's 1-bit dot matrix with its placement metrics, and turns the matrix into a
 * run-length byte stream and back for download to a printer. GetDotMatrixCompressed writes the
 * stream that GetUncompressBytes reads, and VerifyCompressedData runs that reader against the live
 * DotMatrix, so the writer and the reader must change together. The _V1 and _V2 encoders emit
 * other pair layouts. The internal header classes decode fixed-size records from a byte buffer at
 * a given offset. FontCharMapperSetting keeps static, process-wide state: the settings filled by
 * Load, a per-id cache of sorted mappers and two lazily cached Arabic strings, all read by later
 * lookups and text conversions.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Each row is packed into ScanWidth = (Width + 7) / 8 bytes. A 20-dot-wide glyph therefore
    /// uses 3 bytes per row, and DotMatrix must hold at least 3 * Height bytes for the row-based
    /// methods to stay in range.
    /// </summary>
    public class CharacterDotMatrix
    {
        char _character;
        int _left;
        int _top;
        short _width;
        short _height;
        short _advance;
        short _offsetX;

        /// <summary>
        /// Row-major byte array, every bit reprensnet a 1 bit pixel. Pixel = 1 means deposit a drop.
        /// </summary>
        byte[] _dotMatrix;

        #region Properties
        public char Character
        {
            get { return _character; }
            set { _character = value; }
        }

        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public short Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public short Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public short Advance
        {
            get { return _advance; }
            set { _advance = value; }
        }

        public short OffsetX
        {
            get { return _offsetX; }
            set { _offsetX = value; }
        }

        /// <summary>
        /// The first 8 columns are the left edge columns. The next 8 columns are the following 8 columns.
        /// This is done to facilitate my attempt to make north bound bidi printing work.
        /// The bits in the byte are from most significant to least significant left to right. Bit 7 is in column
        /// 7 in the same row. Bit 6 is in column 6 in the same row.
        /// </summary>
        public byte[] DotMatrix
        {
            get { return _dotMatrix; }
            set { _dotMatrix = value; }
        }

        public Rectangle DotMatrixRect
        {
            get
            {
                // Built fresh from the current properties on each read, so changing Left or Width
                // later does not alter a rectangle already taken.
                return new Rectangle(Left, Top, Width, Height);
            }
        }
        #endregion

        /// <summary>
        /// Takes the first byte of each row, which holds the leftmost 8 columns. With Width 20 (3
        /// bytes per row) it reads indexes 0, 3, 6 and so on, giving Height bytes in all.
        /// </summary>
        public byte[] GetLeft8ColumnsDotMatrix()
        {
            byte[] data = new byte[Height];
            int scanWidth = (Width + 7) >> 3;
            for (int i = 0; i < Height; ++i)
            {
                data[i] = DotMatrix[i * scanWidth];
            }
            return data;
        }

        /// <summary>
        /// This function is to compare the saved data on a physical printer with data it is going to
        /// download. We do not care if other data matching, just to be sure that the saved data is the same
        /// as what is going to be downloaded.
        /// </summary>
        /// <param name="obj">The source data</param>
        /// <returns>True means the two data is the same.</returns>
        public bool Equals(CharacterDotMatrix obj)
        {
            // Left and Top are not compared, so glyphs placed at different positions still count
            // as equal when their shape and metrics match.
            if (Character == obj.Character
                && Advance == obj.Advance
                && Height == obj.Height
                && Width == obj.Width
                && OffsetX == obj.OffsetX)
            {
                // Both arrays must be non-null to count as equal; a null on either side, or on
                // both, gives false.
                if (DotMatrix != null && obj.DotMatrix != null)
                {
                    // Arrays of different lengths are unequal without their contents being
                    // compared.
                    if (DotMatrix.Length == obj.DotMatrix.Length)
                    {
                        for (int i = 0; i < obj.DotMatrix.Length; ++i)
                        {
                            if (!(DotMatrix[i] == obj.DotMatrix[i])) return false;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Bytes per packed row, with Width rounded up to a whole byte: Width 8 gives 1, Width 9
        /// gives 2 and Width 0 gives 0.
        /// </summary>
        int ScanWidth { get { return ((Width + 7) >> 3); } }
        /// <summary>
        /// Drops the bitmap but keeps the metrics; the compress and verify methods need DotMatrix
        /// set again before they are used.
        /// </summary>
        public void ClearDotMatrix()
        {
            if (DotMatrix != null)
                DotMatrix = null;
        }

        /// <summary>
        /// Encodes each row on its own. A row identical to the one above becomes the pair (0,
        /// 0xFF), and any other row becomes (count, value) pairs for runs of equal bytes. This
        /// count-first order differs from the value-first literal pairs that GetUncompressBytes
        /// reads.
        /// </summary>
        public byte[] GetDotMatrixCompressed_V1()
        {
            List<byte> data = new List<byte>();

            int scanWidth = ((Width + 7) >> 3);
            short count = 0;
            byte data0, data1;
            bool dataMatch = false;
            int i = 0, row = 0;
            int uncompressedIndex = 0;
            while (i < Height)
            {
                dataMatch = false;
                // Row 0 has no row above it, so it is always encoded literally.
                if (i > 0)
                {
                    dataMatch = true;
                    for (row = 0; row < scanWidth; ++row)
                    {
                        if (DotMatrix[uncompressedIndex - scanWidth + row] != DotMatrix[uncompressedIndex + row])
                        {
                            dataMatch = false;
                            break;
                        }
                    }
                }
                if (dataMatch)
                {
                    data.Add(0);
                    data.Add(0xFF);
                }
                else
                {
                    row = 0;
                    while (row < scanWidth)
                    {
                        data0 = DotMatrix[uncompressedIndex + row];
                        ++row;
                        count = 1;
                        // A run only extends within the current row and never continues into the
                        // next one.
                        while (row < scanWidth && DotMatrix[uncompressedIndex + row] == data0)
                        {
                            ++count;
                            ++row;
                        }
                        //Put repeated data in
                        while (count > 0)
                        {
                            // Runs longer than 250 are split, so a run of 600 gives counts 250,
                            // 250 and 100.
                            data1 = (count > 250) ? (byte)250 : (byte)count;
                            data.Add(data1);
                            data.Add(data0);
                            count -= data1;
                        }
                    }
                }
                ++i;
                uncompressedIndex += scanWidth;
            }

            return data.ToArray();
        }

        /// <summary>
        /// Writes the stream GetUncompressBytes decodes, made of two-byte pairs whose second byte
        /// sets the meaning. (n, 0xFF) repeats the previous row n times, and (value, n) writes
        /// value n times with n from 1 to 250. A run length never exceeds 250, so a second byte of
        /// 0xFF can only mean a row repeat, while the first byte may be any value, 0xFF included.
        /// </summary>
        public byte[] GetDotMatrixCompressed()
        {
            // Example with Width 16 (2 bytes per row) and rows 00 00, 00 00, FF 01: row 0 gives 00
            // 02, row 1 repeats row 0 and gives 01 FF, and row 2 gives FF 01 01 01, so the output
            // is 00 02 01 FF FF 01 01 01.
            List<byte> data = new List<byte>();

            int scanWidth = ((Width + 7) >> 3);
            short count = 0;
            short repeatedCount = 0;
            byte data0, data1;
            bool dataMatch = false;
            int i = 0, row = 0;
            int uncompressedIndex = 0;
            while (i < Height)
            {
                // From row 1 on, rows equal to the row before are counted before anything is
                // written, so a block of identical rows costs one pair per 250 rows.
                if (i > 0)
                {
                    dataMatch = true;
                    count = 0;
                    // i and uncompressedIndex advance inside this loop. On exit they point at the
                    // first row that differs from its predecessor, or at Height when the matrix
                    // ends in repeats.
                    while (i < Height && dataMatch)
                    {
                        for (row = 0; row < scanWidth; ++row)
                        {
                            if (DotMatrix[uncompressedIndex - scanWidth + row] != DotMatrix[uncompressedIndex + row])
                            {
                                dataMatch = false;
                                break;
                            }
                        }
                        if (dataMatch)
                        {
                            ++count;
                            ++i;
                            uncompressedIndex += scanWidth;
                        }
                    }
                    if (count > 0)
                    {
                        // Repeat pairs are split at 250 too: 300 identical rows give (250, 0xFF)
                        // and then (50, 0xFF).
                        while (count > 0)
                        {
                            data1 = (count > 250) ? (byte)250 : (byte)count;
                            count -= data1;
                            data.Add(data1);
                            data.Add(0xFF);
                        }
                    }
                }
                // Skipped when the repeat scan has used up the last rows.
                if (i < Height)
                {
                    row = 0;
                    while (row < scanWidth)
                    {
                        data0 = DotMatrix[uncompressedIndex + row];
                        ++row;
                        repeatedCount = 1;
                        while (row < scanWidth && DotMatrix[uncompressedIndex + row] == data0)
                        {
                            ++repeatedCount;
                            ++row;
                        }
                        //Put repeated data in
                        while (repeatedCount > 0)
                        {
                            data1 = (repeatedCount > 250) ? (byte)250 : (byte)repeatedCount;
                            repeatedCount -= data1;
                            // Value first and length second, the reverse of the order used by the
                            // _V1 and _V2 encoders.
                            data.Add(data0);
                            data.Add(data1);
                        }
                    }
                    // Exactly one literal row is used per pass, so the next pass compares the
                    // following row with this one.
                    ++i;
                    uncompressedIndex += scanWidth;
                }
            }

            return data.ToArray();
        }

        /// <summary>
        /// Rebuilds a ScanWidth * Height buffer using this object's Width and Height, so the object
        /// must have the same dimensions as the one that encoded the stream. Each malformed case
        /// asserts in debug builds and returns null. These cases are an odd length, a row repeat
        /// before a full row exists, and a second byte from 251 to 254.
        /// </summary>
        public byte[] GetUncompressBytes(byte[] compressedBytes)
        {
            if (compressedBytes.Length % 2 != 0)
            {
                System.Diagnostics.Debug.Assert(false, "Bug in GetUncompressBytes in CharacterDotMatrix");
                return null;
            }

            int i, j, k;
            byte[] uncompressedData = new byte[ScanWidth * Height];
            for (i = 0; i < uncompressedData.Length; ++i)
                uncompressedData[i] = 0;

            int dataSize = compressedBytes.Length;
            i = j = 0;
            while (i < dataSize - 1)
            {
                byte count = compressedBytes[i];        // How many times to repeat
                byte data = compressedBytes[i + 1];     // the data to repeat
                if (data == 0xFF)
                {
                    // Scan line same, same as the upper scan line
                    if (j < ScanWidth || i == 0)
                    {
                        System.Diagnostics.Debug.Assert(false, "Bug in GetUncompressData");
                        return null;
                    }
                    // Each copy takes the ScanWidth bytes just before j, so n repeats fill n more
                    // rows with the last row written. The check above ensures at least one full
                    // row exists to copy from.
                    for (k = 0; k < count; ++k)
                    {
                        Array.Copy(uncompressedData, j - ScanWidth, uncompressedData, j, ScanWidth);
                        j += ScanWidth;
                    }
                }
                else if (data <= 250)
                {
                    // In a literal pair the first byte, held in count, is the pixel byte, and the
                    // second byte, held in data, is how many times to write it. For example,
                    // (0xFF, 3) writes three 0xFF bytes.
                    for (k = 0; k < data; ++k)
                    {
                        uncompressedData[j++] = count;
                    }
                }
                else
                {
                    System.Diagnostics.Debug.Assert(false, "Bug in GetUncompressData");
                    return null;
                }
                i += 2;
                // Returns null once the write position has passed the end of the buffer.
                if (j > uncompressedData.Length)
                {
                    System.Diagnostics.Debug.Assert(false, "Bug in GetUncompressData");
                    return null;
                }
            }

            if (i != dataSize)
            {
                System.Diagnostics.Debug.Assert(false, "Bug in GetUncompressData");
                return null;
            }

            // Bytes the stream never reaches stay zero, so a stream that stops early still yields
            // a full-size buffer.
            return uncompressedData;
        }

        /// <summary>
        /// To verify the correctness of a compressed data block.
        /// The compressed form is not shared with hardware engineer.
        /// </summary>
        /// <param name="compressedBytes">The compressed data.</param>
        /// <returns>True, correct; false, corrupted data.</returns>
        public bool VerifyCompressedData(byte[] compressedBytes)
        {
            // Decodes with this object's dimensions, so the stream must come from this same glyph.
            // Only the first ScanWidth * Height bytes of DotMatrix are compared, and the first
            // byte that differs asserts and returns false.
            byte[] uncompressedBytes = GetUncompressBytes(compressedBytes);
            if (uncompressedBytes == null) return false;
            for (int i = 0; i < uncompressedBytes.Length; ++i)
            {
                if (uncompressedBytes[i] != DotMatrix[i])
                {
                    System.Diagnostics.Debug.Assert(false, "Bug in VerifyCompressedData");
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Treats DotMatrix as one flat byte sequence and writes (count, value) pairs with counts
        /// up to 250, without any row-repeat pair. Runs cross row boundaries: a row ending in 00
        /// followed by a row starting 00 00 gives one pair covering three bytes.
        /// </summary>
        public byte[] GetDotMatrixCompressed_V2_NotGood()
        {
            List<byte> compressedByte = new List<byte>();

            byte data, count = 0;
            int repeatedCount = 0;
            int i = 0, length = DotMatrix.Length;
            while (i < length)
            {
                data = DotMatrix[i];
                ++i;
                repeatedCount = 1;
                while (i < length && DotMatrix[i] == data)
                {
                    ++repeatedCount;
                    ++i;
                }
                //Output data
                count = 0;
                while (repeatedCount > 0)
                {
                    count = (repeatedCount > 250) ? (byte)250 : (byte)repeatedCount;
                    compressedByte.Add(count);
                    compressedByte.Add(data);
                    repeatedCount -= count;
                }
            }

            return compressedByte.ToArray();
        }
    }

    /// <summary>
    /// Decodes the 14-byte BMP file header found at an offset. BMP fields are little-endian, and
    /// BitConverter reads them in the machine's byte order.
    /// </summary>
    internal class BitmapFileHeader
    {
        // The following fields make up the 14-byte BitmapFileHeader. 
        internal UInt16 bfType;
        internal UInt32 bfSize;
        internal UInt16 bfReserved1;
        internal UInt16 bfReserved2;
        internal UInt32 bfOffBits;

        internal static int GetSize()
        {
            return 14;
        }

        /// <summary>
        /// Offsets follow the packed layout: a 2-byte type, a 4-byte size, two 2-byte reserved
        /// words and a 4-byte pixel offset, 14 bytes in all. data must hold index + 14 bytes.
        /// </summary>
        internal void ReadBytes(byte[] data, int index)
        {
            bfType = BitConverter.ToUInt16(data, index);
            bfSize = BitConverter.ToUInt32(data, index + 2);
            bfReserved1 = BitConverter.ToUInt16(data, index + 6);
            bfReserved2 = BitConverter.ToUInt16(data, index + 8);
            bfOffBits = BitConverter.ToUInt32(data, index + 10);
        }
    }


    /// <summary>
    /// Decodes the 40-byte BMP info header. biHeight is signed because in BMP a negative height
    /// marks a top-down image.
    /// </summary>
    internal class BitmapInfoHeader
    {
        internal UInt32 biSize;
        internal Int32 biWidth;
        internal Int32 biHeight;
        internal UInt16 biPlanes;
        internal UInt16 biBitCount;
        internal UInt32 biCompression;
        internal UInt32 biSizeImage;
        internal Int32 biXPelsPerMeter;
        internal Int32 biYPelsPerMeter;
        internal UInt32 biClrUsed;
        internal UInt32 biClrImportant;

        internal static int GetSize()
        {
            return 40;
        }

        /// <summary>
        /// Reads eleven fields at offsets 0 to 36, so data must hold index + 40 bytes.
        /// </summary>
        internal void ReadBytes(byte[] data, int index)
        {
            biSize = BitConverter.ToUInt32(data, index);
            biWidth = BitConverter.ToInt32(data, index + 4);
            biHeight = BitConverter.ToInt32(data, index + 8);
            biPlanes = BitConverter.ToUInt16(data, index + 12);
            biBitCount = BitConverter.ToUInt16(data, index + 14);
            biCompression = BitConverter.ToUInt32(data, index + 16);
            biSizeImage = BitConverter.ToUInt32(data, index + 20);
            biXPelsPerMeter = BitConverter.ToInt32(data, index + 24);
            biYPelsPerMeter = BitConverter.ToInt32(data, index + 28);
            biClrUsed = BitConverter.ToUInt32(data, index + 32);
            biClrImportant = BitConverter.ToUInt32(data, index + 36);
        }
    }

    /// <summary>
    /// Five 2-byte fields, one reserved byte and a 63-byte name make up the 74 bytes that GetSize
    /// reports.
    /// </summary>
    internal class NativeFontHeader
    {
        internal UInt16 nfType;
        internal UInt16 nfFirstAscii;
        internal UInt16 nfLastAscii;
        internal UInt16 nfPointSize;
        internal Int16 nfOverlapWidth;
        internal byte nfReserved;
        internal byte[] nfFontName = new byte[63];

        internal static int GetSize()
        {
            return 74; // fields in this class.
        }

        internal void ReadBytes(byte[] data, int index)
        {
            nfType = BitConverter.ToUInt16(data, index);
            nfFirstAscii = BitConverter.ToUInt16(data, index + 2);
            nfLastAscii = BitConverter.ToUInt16(data, index + 4);
            nfPointSize = BitConverter.ToUInt16(data, index + 6);
            nfOverlapWidth = BitConverter.ToInt16(data, index + 8);
            nfReserved = data[index + 10];
            // The name is copied as raw bytes, with no text decoding or terminator handling.
            Array.Copy(data, index + 11, nfFontName, 0, nfFontName.Length);
        }
    }

    /// <summary>
    /// Has the same 74-byte shape as NativeFontHeader, but its fields mean other things; ReadBytes
    /// needs index + 74 bytes available.
    /// </summary>
    internal class OrionFontHeader
    {
        internal UInt16 ofType;
        internal UInt16 ofCharsPerLine;
        internal UInt16 ofCharCount;
        internal Int16 ofCharWidth;  // -1 = proportional.  0 - 127 for monotype fonts.
        internal Int16 ofCharHeight;
        internal byte ofReserved;
        internal byte[] ofFontName = new byte[63];

        internal static int GetSize()
        {
            return 74; // fields in this class.
        }

        internal void ReadBytes(byte[] data, int index)
        {
            ofType = BitConverter.ToUInt16(data, index);
            ofCharsPerLine = BitConverter.ToUInt16(data, index + 2);
            ofCharCount = BitConverter.ToUInt16(data, index + 4);
            ofCharWidth = BitConverter.ToInt16(data, index + 6);
            ofCharHeight = BitConverter.ToInt16(data, index + 8);
            ofReserved = data[index + 10];
            Array.Copy(data, index + 11, ofFontName, 0, ofFontName.Length);
        }
    }


    /// <summary>
    /// Each character takes eight bytes: one UTF-16 code unit followed by three signed 16-bit
    /// metrics.
    /// </summary>
    internal class OrionFontCharacterInfo
    {
        internal char ciCharacter;
        internal Int16 ciWidth;
        internal Int16 ciBearingX;
        internal Int16 ciAdvance;

        internal static int GetSize()
        {
            return 8;   // fields in this class.
        }

        internal void ReadBytes(byte[] data, int index)
        {
            // Encoding.Unicode decodes the two bytes as little-endian UTF-16 whatever the machine
            // order is, unlike the BitConverter reads that follow.
            ciCharacter = System.Text.Encoding.Unicode.GetChars(data, index, 2)[0];
            ciWidth = BitConverter.ToInt16(data, index + 2);
            ciBearingX = BitConverter.ToInt16(data, index + 4);
            ciAdvance = BitConverter.ToInt16(data, index + 6);
        }
    }

    /// <summary>
    /// Maps character sequences to replacement strings for each settings section id, shared across
    /// the process through static fields.
    /// </summary>
    public class FontCharMapperSetting
    {
        static XmlSetting _settings = new XmlSetting();
        /// <summary>
        /// Caches the list that GetSortedCharMapper builds for each id. Load does not clear it, so
        /// a mapper built before a reload keeps its old entries.
        /// </summary>
        private static Dictionary<string, List<KeyValuePair<string, string>>> _sortedMappers = new Dictionary<string, List<KeyValuePair<string, string>>>();
        private static string _arabicSpaceDelimiterChars = null;
        private static string _arabicInitialFormPrefixChars = null;

        /// <summary>
        /// For keys no longer than the section's MaxLength (default 1), a value that parses as an
        /// integer is replaced by the character with that code. A key "a" with value "65" thus gets
        /// "A"; longer keys and non-numeric values stay as text.
        /// </summary>
        public static void Load(string settingFile)
        {
            _settings.Load(settingFile, true);
            // Convert numeric value to character
            int value, maxlength;
            PropertyList sectionCopy = new PropertyList();
            foreach (PropertyList section in _settings.Sections)
            {
                maxlength = section.GetIntProperty("MaxLength", 1);
                // The loop walks a copy so that the section can be changed through SetProperty
                // while the loop runs.
                sectionCopy.Copy(section);
                foreach (KeyValuePair<string, string> kvp in sectionCopy.Properties)
                {
                    if (kvp.Key.Length <= maxlength && GeneralUtility.TryParseStringToInt32(kvp.Value, out value))
                    {
                        section.SetProperty(kvp.Key, Convert.ToChar(value));
                    }
                }
            }
        }

        public static PropertyList GetCharMapper(string id)
        {
            return _settings.GetItem(id);
        }

        /// <summary>
        /// Returns the section's entries with the longest keys first, so callers that scan in order
        /// take the longest matching key. Index 0 holds an added MaxLength entry, which a cache hit
        /// parses back into maxLength. An unknown id returns null, caches nothing and leaves
        /// maxLength at 32.
        /// </summary>
        public static IList<KeyValuePair<string, string>> GetSortedCharMapper(string id, out int maxLength)
        {
            maxLength = 32;
            List<KeyValuePair<string, string>> sortedMapper = null;
            if (_sortedMappers.ContainsKey(id))
            {
                sortedMapper = _sortedMappers[id];
                GeneralUtility.TryParseStringToInt32(sortedMapper[0].Value, out maxLength);
                return sortedMapper;
            }
            PropertyList mapper = _settings.GetItem(id);
            if (mapper != null)
            {
                maxLength = mapper.GetIntProperty("MaxLength", maxLength);

                sortedMapper = new List<KeyValuePair<string, string>>();
                sortedMapper.AddRange(mapper.Properties);

                sortedMapper.Sort(delegate(KeyValuePair<string, string> x, KeyValuePair<string, string> y)
                {
                    // Keys of equal length are ordered by a culture-aware string comparison.
                    int result = -x.Key.Length.CompareTo(y.Key.Length);     // descending order
                    if (result == 0)
                        return x.Key.CompareTo(y.Key);
                    else
                        return result;
                });

                int i;
                // Walking backwards keeps the indexes valid during removal. With MaxLength 2 and
                // keys "abc", "ab" and "a", the sort gives abc, ab, a, and then abc is dropped.
                for (i = sortedMapper.Count - 1; i >= 0; --i)
                {
                    if (sortedMapper[i].Key.Length > maxLength)
                    {
                        sortedMapper.RemoveAt(i);
                    }
                }

                bool containSpace = false;
                for (i = 0; i < sortedMapper.Count; ++i)
                {
                    if (sortedMapper[i].Key == " ")
                    {
                        containSpace = true;
                        break;
                    }
                }
                // A space-to-space entry is added when none exists. It sits in front of every real
                // key, so a space in the text is copied unchanged before any longer key is tried.
                if (!containSpace)
                {
                    sortedMapper.Insert(0, new KeyValuePair<string, string>(" ", " "));
                }
                // Inserted last so that it lands at index 0, where a cache hit reads it.
                sortedMapper.Insert(0, new KeyValuePair<string, string>("MaxLength", maxLength.ToString()));

                _sortedMappers.Add(id, sortedMapper);
            }

            return sortedMapper;
        }

        /// <summary>
        /// Caches the result of the first call: the Arabic section's SpaceDelimiterChars (default a
        /// space) with newline and carriage return added, or a single space when that section is
        /// missing. A call made before Load caches the default for the rest of the process.
        /// </summary>
        public static string GetArabicSpaceDelimiterChars()
        {
            if (_arabicSpaceDelimiterChars == null)
            {
                _arabicSpaceDelimiterChars = " ";
                PropertyList ps = GetCharMapper("Arabic");
                if (ps != null)
                {
                    _arabicSpaceDelimiterChars = ps.GetProperty("SpaceDelimiterChars", _arabicSpaceDelimiterChars) + "\n\r";
                }
            }
            return _arabicSpaceDelimiterChars;
        }
        /// <summary>
        /// Cached the same way as the space delimiters, with an empty string as the default.
        /// </summary>
        public static string GetArabicInitialFormPrefixChars()
        {
            if (_arabicInitialFormPrefixChars == null)
            {
                _arabicInitialFormPrefixChars = string.Empty;
                PropertyList ps = GetCharMapper("Arabic");
                if (ps != null)
                {
                    _arabicInitialFormPrefixChars = ps.GetProperty("InitialFormPrefixChars", _arabicInitialFormPrefixChars);
                }
            }
            return _arabicInitialFormPrefixChars;
        }

        /// <summary>
        /// At each position, writes the value of the first key in sorted order that starts there,
        /// then continues after that key. With "ab"→"X" and "a"→"Y", "abac" becomes "XYc". Returns
        /// rawText unchanged when the id has no mapper.
        /// </summary>
        public static string UpdateTextWithMappedChars(string mappingId, string rawText)
        {
            int maxLength;
            IList<KeyValuePair<string, string>> sortedMapper = GetSortedCharMapper(mappingId, out maxLength);

            if (sortedMapper == null) return rawText;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rawText.Length; ++i)
            {
                // Text from a '{' to the next '}' is copied as it stands, braces included, and
                // never mapped. A '{' with no later '}' does not appear in the output.
                if (rawText[i] == '{')
                {
                    int pos = rawText.IndexOf('}', i + 1);
                    if (-1 < pos)
                    {
                        sb.Append(rawText.Substring(i, pos - i + 1));
                        i = pos;
                    }
                }
                else
                {
                    string str = rawText.Substring(i);
                    bool mappingFound = false;
                    foreach (KeyValuePair<string, string> p in sortedMapper)
                    {
                        // The MaxLength entry at index 0 is skipped, so its key is never matched
                        // against the text.
                        if (p.Key.Length <= maxLength && p.Key != "MaxLength" && str.StartsWith(p.Key))
                        {
                            sb.Append(p.Value);
                            // Minus one because the loop's ++i steps past the last matched
                            // character.
                            i += p.Key.Length - 1;
                            mappingFound = true;
                            break;
                        }
                    }
                    if (!mappingFound)
                        sb.Append(rawText[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Works the other way round from UpdateTextWithMappedChars: it looks for values and writes
        /// their keys, so with the mapper above "XYc" turns back into "abac". Entries are still
        /// tried in key-length order, not value-length order, and text in braces is handled the
        /// same way.
        /// </summary>
        public static string UpdateTextWithMappingChars(string mappingId, string rawText)
        {
            int maxLength;
            IList<KeyValuePair<string, string>> sortedMapper = GetSortedCharMapper(mappingId, out maxLength);

            if (sortedMapper == null) return rawText;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < rawText.Length; ++i)
            {
                if (rawText[i] == '{')
                {
                    int pos = rawText.IndexOf('}', i + 1);
                    if (-1 < pos)
                    {
                        sb.Append(rawText.Substring(i, pos - i + 1));
                        i = pos;
                    }
                }
                else
                {
                    string str = rawText.Substring(i);
                    bool mappingFound = false;
                    foreach (KeyValuePair<string, string> p in sortedMapper)
                    {
                        if (p.Key.Length <= maxLength && p.Key != "MaxLength" && str.StartsWith(p.Value))
                        {
                            sb.Append(p.Key);
                            // Advances by the length of the value, since the value is what
                            // matched.
                            i += p.Value.Length - 1;
                            mappingFound = true;
                            break;
                        }
                    }
                    if (!mappingFound)
                        sb.Append(rawText[i]);
                }
            }
            return sb.ToString();
        }
    }
}
