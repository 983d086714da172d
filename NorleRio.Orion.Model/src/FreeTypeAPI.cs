/*
 * Wraps a native FreeType-based library for font naming, text measuring and rendering, and keeps a
 * cached index of TrueType files that maps face names to a file and a face index within it.
 * Initialize must run first: it starts the native engine, creates the shared XmlSetting index and
 * calls UpdateFileList. UpdateFileList loads the cached XML list, scans font files it has no entry
 * for, merges names from the Windows registry and saves the result. The lookup methods walk that
 * shared index, trying bold, italic, Regular and Light name variants in a fixed order.
 * GetFontFilename and SetOrionFontData turn a FontData into the Orion_Font struct passed to the
 * native calls, while native name buffers are copied into managed arrays and released with
 * Orion_FreeMemory.
 */
#define DEBUG
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// 字体渲染相关的共享函式库，已封装为DotNet可以调用的风格。
    /// </summary>
    public class FreeTypeAPI
    {
        #region 字段及属性
        /// <summary>
        /// Every import below binds to this native library with the cdecl convention named in
        /// CallConvention, so the native exports must match these signatures and calling convention
        /// exactly.
        /// </summary>
        private const string FreetypeDll = "FreeType4Orion.dll";
        private const CallingConvention CallConvention = CallingConvention.Cdecl;

        /// <summary>
        /// Shared font index, null until Initialize creates it. UpdateFileList uses it without a
        /// null check, so it needs Initialize first, while the two-argument GetTrueTypeFontFile
        /// returns -1 as long as it is null.
        /// </summary>
        private static XmlSetting _setting = null;
        /// <summary>
        /// Normalized font folder; section ids of files under it are stored relative to it, and
        /// GetFileNameFromSectionId puts it back in front.
        /// </summary>
        private static string _fontFileFolder = string.Empty;
        /// <summary>
        /// Path of the cached XML index; UpdateFileList loads from it, saves to it, and also saves
        /// a second copy with ".xml" appended.
        /// </summary>
        private static string _listFilename = string.Empty;
        /// <summary>
        /// Wildcard patterns separated by '|', split in UpdateFileList; Initialize replaces them
        /// only with a non-empty value.
        /// </summary>
        private static string _ttfFilenamePatterns = "*.ttf|*.ttc";

        /// <summary>
        /// Mirrors FreeType's FT_Bitmap for the render calls; with sequential layout the field
        /// order and marshalled sizes must stay as they are, or the native side reads the wrong
        /// offsets. buffer points to native pixel memory, not a managed array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct FT_Bitmap
        {
            [MarshalAs(UnmanagedType.I4)]
            internal Int32 rows;

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 width;

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 pitch;

            internal IntPtr buffer;

            [MarshalAs(UnmanagedType.I2)]
            internal Int16 num_grays;

            [MarshalAs(UnmanagedType.U1)]
            internal Byte pixel_mode;

            [MarshalAs(UnmanagedType.U1)]
            internal Byte palette_mode;

            internal IntPtr palette;
        };

        /// <summary>
        /// Font description passed by value to the native measuring and rendering calls and filled
        /// by SetOrionFontData; the MarshalAs widths define the native layout, so fields must not
        /// be reordered, and font_file goes over as an ANSI string pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct Orion_Font
        {
            [MarshalAs(UnmanagedType.LPStr)]
            internal string font_file;

            /// <summary>
            /// Index of the face inside a collection file such as .ttc, taken from the value stored
            /// in the font index.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            internal UInt32 face_index;

            [MarshalAs(UnmanagedType.R4)]
            internal Single height;             // 4 bytes, 以像素（Pixels）为单位

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 line_height;         // 4 bytes, 以点（Points，Point*64）为单位

            [MarshalAs(UnmanagedType.U1)]
            internal bool italic;               // 1 byte

            [MarshalAs(UnmanagedType.U1)]
            internal bool bold;                 // 1 byte 

            [MarshalAs(UnmanagedType.U1)]
            internal bool underline;            // 1 byte

            [MarshalAs(UnmanagedType.U1)]
            internal bool strikeout;            // 1 byte

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 outline;             // 4 bytes

            [MarshalAs(UnmanagedType.R8)]
            internal double width_x;            // 8 bytes, 横向缩放系数

            [MarshalAs(UnmanagedType.I4)]
            internal int char_space;            // 4 bytes, 以像素（Pixels）为单位

            [MarshalAs(UnmanagedType.I4)]
            internal int line_space;             // 4 bytes, 以行高的比例（100%）为单位
        };

        /// <summary>
        /// Filled in through a ref parameter by the text-size calls; its IntPtr fields refer to
        /// native memory, not managed arrays.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct Orion_Text_Info
        {
            [MarshalAs(UnmanagedType.I4)]
            internal Int32 line_count;

            internal IntPtr line_start_pos;

            internal IntPtr line_end_pos;

            internal IntPtr line_width;

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 left_most_x;

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 right_most_x;

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 width;

            [MarshalAs(UnmanagedType.I4)]
            internal Int32 height;
        };

        #endregion

        #region 导入函式
        /// <summary>
        /// Releases memory the native library allocated, such as the name buffers returned by
        /// Orion_GetFontFamilyNames and Orion_GetFaceAndStyleNameList.
        /// </summary>
        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern void Orion_FreeMemory(IntPtr mem);

        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern void Orion_Done_TextInfo(IntPtr textInfo);

        /// <summary>
        /// Starts the native engine; it returns an Int32 status.
        /// </summary>
        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_InitFreeType(
            [MarshalAs(UnmanagedType.U4)]UInt32 maxCachedFaces,
            [MarshalAs(UnmanagedType.U4)]UInt32 maxCachedSize,
            [MarshalAs(UnmanagedType.U4)]UInt32 maxCachedBytes,
            [MarshalAs(UnmanagedType.R4)]float italicFactor,
            [MarshalAs(UnmanagedType.R4)]float boldFactor,
            [MarshalAs(UnmanagedType.U1)]bool boldSimulate
        );

        /// <summary>
        /// Returns 0 on success; familyNames then points to a native block of totalLength bytes
        /// holding pFamilyNameCount packed records, which BytesToFontFamilyName parses.
        /// </summary>
        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_GetFontFamilyNames(
            [MarshalAs(UnmanagedType.LPStr)]string file,
            out Int32 pFamilyNameCount, out IntPtr familyNames, out Int32 totalLength
        );

        /// <summary>
        /// Returns 0 on success; faces and styles then each point to a native array of count
        /// pointers to ANSI strings, all of which the caller releases.
        /// </summary>
        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_GetFaceAndStyleNameList(
            [MarshalAs(UnmanagedType.LPStr)]string file,
            out Int32 count, out IntPtr faces, out IntPtr styles
        );

        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_GetCodePageForCharMap(Orion_Font font);

        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern void Orion_Done_FreeType();

        /// <summary>
        /// Measures the text in the given box without rendering; the results come back through
        /// textInfo.
        /// </summary>
        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_CalculateTextSize(
            [MarshalAs(UnmanagedType.LPWStr)]string text,
            Int32[] charsetText,
            Orion_Font font,
            Int32 width,
            Int32 height,
            Int32 alignment, // Text block alignment, 1,2,3 means top,center,bottom, 4,5,6 means left,center,right, SE_TEXT_VALIGN_CENTER | SE_TEXT_HALIGN_CENTER = single line, SE_TEXT_WORD_WRAP = multiple line
            ref Orion_Text_Info textInfo
        );

        /// <summary>
        /// Renders the text into a native bitmap described through pBitmap, with margins and the
        /// bitmap bit alignment.
        /// </summary>
        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_RenderText(
            [MarshalAs(UnmanagedType.LPWStr)]string text,
            Int32[] charsetText,
            Orion_Font font,
            Int32 width,
            Int32 height,
            Int32 alignment, // Text block alignment, 1,2,3 means top,center,bottom, 4,5,6 means left,center,right, SE_TEXT_VALIGN_CENTER | SE_TEXT_HALIGN_CENTER = single line, SE_TEXT_WORD_WRAP = multiple line
            Int32 leftMargin, Int32 topMargin, Int32 rightMargin, Int32 bottomMargin,
            Int32 bmpBitsAlignment, // bitmap bits alignment, 2,4,8 means Nibble,Byte,Word
            ref FT_Bitmap pBitmap
        );

        /// <summary>
        /// Paragraph variant: per-character flags and bold, italic and underline position arrays
        /// travel with the text.
        /// </summary>
        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_CalculateParaTextSize( // BASE LINE TEXT = 1,  SCALABLE TEXT = 4, DOT-MATRIX TEXT = 5
            [MarshalAs(UnmanagedType.LPWStr)]string text,
            Int32[] charsetText,
            Byte[] textFlags,
            Int32[] boldCharPositions,
            Int32[] italicCharPositions,
            Int32[] underlineCharPositions,
            Orion_Font font,
            Int32 width,
            Int32 height,
            Int32 alignment, // Text block alignment, 1,2,3 means top,center,bottom, 4,5,6 means left,center,right, SE_TEXT_VALIGN_CENTER | SE_TEXT_HALIGN_CENTER = single line, SE_TEXT_WORD_WRAP = multiple line
            ref Orion_Text_Info textInfo
        );

        [DllImport(FreeTypeAPI.FreetypeDll, CallingConvention = FreeTypeAPI.CallConvention)]
        internal static extern Int32 Orion_RenderParaText( // BASE LINE TEXT = 1,  SCALABLE TEXT = 4, DOT-MATRIX TEXT = 5
            [MarshalAs(UnmanagedType.LPWStr)]string text,
            Int32[] charsetText,
            Byte[] textFlags,
            Int32[] boldCharPositions,
            Int32[] italicCharPositions,
            Int32[] underlineCharPositions,
            Orion_Font font,
            Int32 width,
            Int32 height,
            Int32 alignment, // Text block alignment, 1,2,3 means top,center,bottom, 4,5,6 means left,center,right, SE_TEXT_VALIGN_CENTER | SE_TEXT_HALIGN_CENTER = single line, SE_TEXT_WORD_WRAP = multiple line
            Int32 leftMargin, Int32 topMargin, Int32 rightMargin, Int32 bottomMargin,
            Int32 bmpBitsAlignment, // bitmap bits alignment, 2,4,8 means Nibble, Byte, Word
            ref FT_Bitmap pBitmap
        );

        #endregion

        #region 辅助函式
        /// <summary>
        /// Returns the face index of the TrueType file for fontData and sets fontFile; returns -1
        /// with an empty fontFile when fontData or its Font is null, the FontType is not TrueType,
        /// or no name variant matches.
        /// </summary>
        public static Int32 GetFontFilename(FontData fontData, out string fontFile)
        {
            Int32 faceIndex = -1;
            fontFile = string.Empty;

            if (fontData != null && fontData.Font != null && fontData.Font.FontType == FontTypeEnum.TrueType)
            {
                faceIndex = FreeTypeAPI.GetTrueTypeFontFile(fontData.Font.FontFaceName, fontData.Bold, fontData.Italic, out fontFile);

                // When no variant of the plain name matches, the whole search repeats with "
                // Light" appended, e.g. "Foo" bold starts again at "Foo Light Bold".
                if (faceIndex < 0)
                {
                    faceIndex = FreeTypeAPI.GetTrueTypeFontFile(fontData.Font.FontFaceName + " Light", fontData.Bold, fontData.Italic, out fontFile);
                }
            }

            return faceIndex;
        }

        /// <summary>
        /// Copies fontData and the spacing arguments into orionFont; the struct is passed by ref,
        /// so the caller's copy is filled in place.
        /// </summary>
        internal static void SetOrionFontData(FontData fontData, Int32 charSpace, Int32 lineSpace, double widthX, ref Orion_Font orionFont)
        {
            string fontFile;
            Int32 faceIndex = FreeTypeAPI.GetFontFilename(fontData, out fontFile);

            orionFont.font_file = fontFile;
            // A not-found index of -1 becomes 4294967295 when cast to uint.
            orionFont.face_index = (uint)faceIndex;
            orionFont.italic = fontData.Italic;
            orionFont.bold = fontData.Bold;
            orionFont.underline = fontData.Underline;
            orionFont.strikeout = fontData.Strikeout;
            orionFont.outline = 0;
            // line_height takes fontData.Height as it is, while height uses the pixel size
            // computed by FontData.
            orionFont.line_height = fontData.Height;
            orionFont.height = fontData.GetTrueTypeFontPixelSize();
            orionFont.width_x = widthX;
            // Character spacing is scaled by the horizontal factor and rounded with .NET's default
            // to-even rounding: charSpace 3 with widthX 1.5 gives 4.5, which rounds to 4, and
            // charSpace 1 with widthX 2.5 gives 2.5, which rounds to 2.
            orionFont.char_space = (int)Math.Round(charSpace * orionFont.width_x, 0);
            orionFont.line_space = lineSpace;
        }
        #endregion


        /// <summary>
        /// 初始化字体渲染服务。
        /// </summary>
        /// <param name="fontFileFolder">字库（True Type字体）存储的相关目录，例如：C:\WINDOWS\Fonts</param>
        /// <param name="listFilename">XML文件名，用于缓存已索引的System True Type字体信息。字库索引是通过False Type库（后台）进行读取和处理。
        /// 索引载入完成后，应用程式可以通过字体服务API感知和加载字库。WinFormCEvn可以通过它来判断当前字体的格式（true type/point matrix）以便进行渲染。</param>
        /// <param name="italicFactor">斜体字体倾斜角度系数，目前我们规定为12度（角），这里应当传入tan(12)</param>
        /// <param name="boldFactor">粗体字体加粗系数，目前我们规定为1/24，每个字符水平方向增粗1/24个字体高度</param>
        /// <param name="boldSimulate">是否进行粗体字体加粗模拟。如果为true，则表示字体本身不带粗体的字库，需要通过粗体加粗模拟，而且使用boldFactor的加粗系数；
        /// 反之则表明字体具有粗体字体，渲染的时候不会进行加粗模拟。</param>
        public static void Initialize(string fontFileFolder, string fontFilenamePatterns, string listFilename,
            float italicFactor, float boldFactor, bool boldSimulate)
        {
            // The native engine is started before the index is built, with cache limits of 10
            // faces, 10 sizes and 20 * 1024 * 1024 = 20,971,520 bytes; the returned status is not
            // checked.
            Orion_InitFreeType(10, 10, 20 * 1024 * 1024, italicFactor, boldFactor, boldSimulate);

            // The index object is created only once, so a later Initialize reuses it;
            // UpdateFileList resets its contents anyway.
            if (_setting == null)
            {
                _setting = new XmlSetting("list", "file", "item", "name");
            }

            // The normalized folder is used both for scanning and for the prefix test that turns
            // file paths into section ids.
            _fontFileFolder = FileIOUtility.NormalizeFolderName(fontFileFolder);

            // 更新用于索引的True Type文件名模式（通配符模式）
            if (fontFilenamePatterns != null && fontFilenamePatterns != string.Empty)
            {
                _ttfFilenamePatterns = fontFilenamePatterns;
            }

            _listFilename = listFilename;
            // Builds or refreshes the index; every name lookup below depends on it having run.
            UpdateFileList();
        }

        public static void CloseFreeType()
        {
            // Shuts down the native engine; the managed index in _setting is left as it is.
            FreeTypeAPI.Orion_Done_FreeType();
        }

        #region 支持获取在OS字体管理器里面注册的字体名称
        /// <summary>
        /// 支持获取在OS字体管理器里面注册的字体名称的接口
        /// </summary>
        public struct FontFamilyName
        {
            public UInt16 PlatformId;   // 1) = Mac
            public UInt16 EncodingId;   // 0) = Roman;
            public UInt16 LanugageId;   // 0 = English ;
            public UInt16 NameId;       // 16 = Preferred family name;
            public string FamilyName;
        }

        /// <summary>
        /// Parses one record starting at offset and advances offset past it, so repeated calls walk
        /// a packed buffer. A record is four 16-bit values stored low byte first, a 4-byte length
        /// field, then the name bytes; e.g. leading bytes 03 00 01 00 give PlatformId 3 and
        /// EncodingId 1.
        /// </summary>
        private static FontFamilyName BytesToFontFamilyName(byte[] bytes, ref int offset)
        {
            // 处理获取的数据
            FontFamilyName fontFamilyName = new FontFamilyName();
            // Low byte first: bytes 0x01, 0x00 give 1, and 0x00, 0x01 give 256.
            fontFamilyName.PlatformId = (UInt16)(bytes[offset] + (bytes[offset + 1] << 8));
            offset += 2;
            fontFamilyName.EncodingId = (UInt16)(bytes[offset] + (bytes[offset + 1] << 8));
            offset += 2;
            fontFamilyName.LanugageId = (UInt16)(bytes[offset] + (bytes[offset + 1] << 8));
            offset += 2;
            fontFamilyName.NameId = (UInt16)(bytes[offset] + (bytes[offset + 1] << 8));
            offset += 2;
            UInt32 length = (UInt32)(bytes[offset] + (bytes[offset + 1] << 8) + (bytes[offset + 1] << 16) + (bytes[offset + 1] << 24));
            // The length field takes 4 bytes, so offset moves 4 past it before the name text.
            offset += 4;

            Encoding encoding = null;
            int codePage = 0;
            // Code page from platform and encoding ids: platform 0 maps to 1201 (UTF-16
            // big-endian), platform 1 to 10000 plus EncodingId (EncodingId 0 gives 10000), and
            // platform 2 with encoding 0 or 2, platform 4 and platform 7 to 28591; any other pair
            // leaves codePage at 0.
            if (fontFamilyName.PlatformId == 0)
                codePage = 1201;
            else if (fontFamilyName.PlatformId == 1)  // Mac
                codePage = fontFamilyName.EncodingId + 10000;
            else if (fontFamilyName.PlatformId == 2 && (fontFamilyName.EncodingId == 0 || fontFamilyName.EncodingId == 2))
                codePage = 28591;
            else if (fontFamilyName.PlatformId == 3)       // Microsoft
            {
                // Microsoft platform: encodings 0 and 1 decode as UTF-16 big-endian, 2 to 6 map to
                // East Asian code pages and 10 to 12000; any other id leaves codePage at 0.
                switch (fontFamilyName.EncodingId)
                {
                    case 0: codePage = 1201; break;          // 	Symbol
                    case 1: codePage = 1201; break;          // 	Unicode-16big-endian
                    case 2: codePage = 932; break;           // 	SJIS
                    case 3: codePage = 936; break;           // 	PRC
                    case 4: codePage = 950; break;           // 	Big5
                    case 5: codePage = 20949; break;         // 	Wansung
                    case 6: codePage = 1361; break;         // 	Johab
                    case 10: codePage = 12000; break; //102: // 	Unicode-32big-endian
                }
            }
            else if (fontFamilyName.PlatformId == 4)       // Custom
                codePage = 28591;
            else if (fontFamilyName.PlatformId == 7)       // Private use
                codePage = 28591;

            // 获取Unicode字符集
            try
            {
                if (encoding == null)
                    encoding = Encoding.GetEncoding(codePage);
            }
            catch
            {
                // When the code page cannot be resolved on this runtime, the name is decoded as
                // ASCII instead.
                encoding = Encoding.ASCII;
            }

            try
            {
                // A length that runs past the end of bytes makes GetString throw, and the name is
                // then set to an empty string.
                fontFamilyName.FamilyName = encoding.GetString(bytes, offset, (int)length);
            }
            catch
            {
                fontFamilyName.FamilyName = string.Empty;
            }

            // offset advances by the header's length even when decoding failed, so the next record
            // starts where the header said.
            offset += (int)length;

            return fontFamilyName;
        }

        /// <summary>
        /// Asks the native library for the name records of fontFile and returns them with duplicate
        /// names removed; a nonzero native status throws.
        /// </summary>
        public static void GetFontFamilyNames(string fontFile, out FontFamilyName[] fontFamilyNames)
        {
            fontFamilyNames = null;
            Int32 familyNameCount = 0;
            Int32 totalLength;
            IntPtr familyNamesBuffer = new IntPtr();

            Int32 ret = Orion_GetFontFamilyNames(fontFile, out familyNameCount, out familyNamesBuffer, out totalLength);

            if (ret != 0)
            {
                // The message carries the native status and the file; UpdateFileList catches this
                // for each file it scans.
                throw new Exception(string.Format("FreeType Orion_GetFontFamilyNames() returned {0}\r\nFont File: {1}", ret, fontFile));
            }

            List<FontFamilyName> familyNameList = new List<FontFamilyName>();

            // 获取返回数据
            byte[] bytes = new byte[totalLength];

            // The native buffer is copied and released only when at least one record came back;
            // with a count of 0 the result is an empty array.
            if (familyNameCount > 0)
            {
                System.Runtime.InteropServices.Marshal.Copy(familyNamesBuffer, bytes, 0, totalLength); // 将unmanaged的数据拷贝到managed的数组
                Orion_FreeMemory(familyNamesBuffer); // 释放unmanaged的内存，否则会内存泄露

                // offset is shared across iterations; each BytesToFontFamilyName call moves it on
                // to the next record.
                int offset = 0;

                for (int i = 0; i < familyNameCount; i++)
                {
                    FontFamilyName fontFamilyName = BytesToFontFamilyName(bytes, ref offset);

                    // 去掉重复的Family Name
                    bool isDup = false;
                    // Ordinal case-insensitive comparison keeps the first record of each name:
                    // "Foo" followed by "FOO" keeps only "Foo".
                    foreach (FontFamilyName item in familyNameList)
                    {
                        if (fontFamilyName.FamilyName.Equals(item.FamilyName, StringComparison.OrdinalIgnoreCase))
                        {
                            isDup = true;
                            break;
                        }
                    }

                    if (!isDup)
                        familyNameList.Add(fontFamilyName);
                }
            }

            bytes = null;

            fontFamilyNames = familyNameList.ToArray();
        }
        #endregion

        /// <summary>
        /// 获取字体文件中各个字体的名称及风格名称。
        /// </summary>
        /// <param name="fontFile">字体文件名</param>
        /// <param name="faceNames">字体名称列表</param>
        /// <param name="styleNames">风格名称列表，与字体名称列表一一对应</param>
        public static void GetFaceAndStyleNameList(string fontFile, out string[] faceNames, out string[] styleNames)
        {
            // Both outputs stay null when the native call fails, because the exception is thrown
            // before they are assigned.
            faceNames = null;
            styleNames = null;
            Int32 count = 0;
            IntPtr facesBuffer = new IntPtr();
            IntPtr stylesBuffer = new IntPtr();

            Int32 ret = Orion_GetFaceAndStyleNameList(fontFile, out count, out facesBuffer, out stylesBuffer);

            if (ret != 0)
            {
                throw new Exception(string.Format("Exception - FreeType Orion_GetFaceAndStyleNameList() returned {0}\r\nFont File: {1}", ret, fontFile));
            }

            // faceNames[i] and styleNames[i] describe the same face, at face index i in the file.
            faceNames = new string[count];
            styleNames = new string[count];
            IntPtr[] namePointers = new IntPtr[count];

            // 读取字体名称，并释放unmanaged的内存
            System.Runtime.InteropServices.Marshal.Copy(facesBuffer, namePointers, 0, count);
            // Each string is copied into managed memory before its native storage is released, and
            // the pointer array is released after the loop.
            for (int i = 0; i < count; i++)
            {
                faceNames[i] = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(namePointers[i]);
                Orion_FreeMemory(namePointers[i]);
            }
            Orion_FreeMemory(facesBuffer);

            // 读取风格名称，并释放unmanaged的内存
            System.Runtime.InteropServices.Marshal.Copy(stylesBuffer, namePointers, 0, count);
            // namePointers is reused for the style pointers; both native arrays hold count
            // entries.
            for (int i = 0; i < count; i++)
            {
                styleNames[i] = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(namePointers[i]);
                Orion_FreeMemory(namePointers[i]);
            }
            Orion_FreeMemory(stylesBuffer);
        }

        /// <summary>
        /// 更新字库索引。
        /// 如果字库索引缓存文件中字库（文件夹）出现了变化（删减或字体（文件）增加等），必须调用本函式来更新字库索引。
        /// </summary>
        public static void UpdateFileList()
        {
            // Clears the in-memory index before reloading, so entries from an earlier call carry
            // over only through the saved file.
            _setting.Reset();

            if (File.Exists(_listFilename))
            {
                try
                {
                    _setting.Load(_listFilename, true);
                }
                catch (Exception e)
                {
                    // An unreadable cache is logged and discarded: the index is cleared and the
                    // file deleted, so this run rebuilds the index from the font files.
                    Host.ForceLogRunningStatus("FreeTypeAPI.UpdateFileList " + e.ToString(), true);
                    _setting.Reset();
                    FileIOUtility.TryDeleteFile(_listFilename);
                }
            }

            // 检测字库索引文件中是否当前的字库列表有变化
            // 关键字：folder
            bool signatureChanged = false;
            // The signature is the machine name plus the font folder; if either differs from the
            // cached signature section, the whole cache is dropped, e.g. when the cache file is
            // moved to another machine.
            string computerId = System.Environment.MachineName;

            // An empty machine name is replaced by a generated GUID before it is compared and
            // stored.
            if (string.IsNullOrEmpty(computerId))
            {
                computerId = GeneralUtility.GenerateGUID();
            }

            PropertyList section = _setting.GetItem("signature");

            // An absent signature section also counts as a change; both comparisons ignore case.
            if (section == null ||
                !computerId.Equals(section.GetProperty("id"), StringComparison.OrdinalIgnoreCase) ||
                !_fontFileFolder.Equals(section.GetProperty("folder"), StringComparison.OrdinalIgnoreCase))
            {
                signatureChanged = true;
            }

            // After the reset the new signature section is added before any font section.
            if (signatureChanged)
            {
                // 如果字库列表有变化，则清空缓存（XML）里面的字库列表信息，准备重新加载字库（的变化部分）
                _setting.Reset();

                section = new PropertyList();
                section.Id = "signature";
                _setting.AddItem(section);
            }

            // 记录字库列表的信息，以便下一次UpdateFileList()函式调用的时候，可以比较是否有变化，无变化则无须进行字库列表的更新。
            section.SetProperty("id", computerId);
            section.SetProperty("folder", _fontFileFolder);
            // The signature is rewritten whether or not it changed; "updated" uses the universal
            // sortable format of DateTime.ToString("u").
            section.SetProperty("updated", DateTime.Now.ToString("u"));

            // 加载Windows Registry里面注册的字体文件名及字体名称
            List<string> fileNames = new List<string>();
            List<string> faceNames = new List<string>();
            // The registry lists are read once here and used twice: absolute paths for the scan
            // below, and name mapping after the first save.
            LoadWindowsRegistryFontData(fileNames, faceNames);

            string folder = FileIOUtility.NormalizeFolderName(_fontFileFolder);

            // 清空文件已不存在的FontData字体信息
            string fileName;
            PropertyList fontSection;
            List<string> removals = new List<string>();
            // Ids of vanished files are collected first and removed in a second loop, since
            // removing sections inside this foreach would change the collection being enumerated.
            foreach (PropertyList item in _setting.Sections)
            {
                fontSection = item;

                // The signature section is skipped; every other section id is a font file name,
                // relative to the folder or absolute.
                if (!section.Id.Equals(fontSection.Id, StringComparison.OrdinalIgnoreCase))
                {
                    fileName = GetFileNameFromSectionId(fontSection.Id);

                    if (!File.Exists(fileName))
                    {
                        removals.Add(fontSection.Id);
                    }
                }
            }

            foreach (string id in removals)
            {
                _setting.RemoveItem(id);
            }

            // 修改/扫描字体
            string[] namePatterns = _ttfFilenamePatterns.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            // The patterns are followed by an empty string that marks the registry pass:
            // "*.ttf|*.ttc" gives passes for *.ttf, *.ttc and then the registry's absolute paths.
            List<string> splitedPatterns = new List<string>();
            splitedPatterns.AddRange(namePatterns);
            splitedPatterns.Add(string.Empty);

            foreach (string pattern in splitedPatterns)
            {
                List<string> files = new List<string>();

                if (pattern != string.Empty)
                {
                    // Only the top level of the folder is searched; spaces around a pattern are
                    // trimmed, so "*.ttf| *.ttc" works as well.
                    files.AddRange(Directory.GetFiles(folder, pattern.Trim(), SearchOption.TopDirectoryOnly));
                }
                else
                {
                    // Windows Registry里面以绝对路径注册的字体文件
                    foreach (string file in fileNames)
                    {
                        // Only registry values that are rooted paths containing a directory
                        // separator are scanned here; bare file names are skipped in this pass.
                        if (file.IndexOf(Path.DirectorySeparatorChar) >= 0 && Path.IsPathRooted(file))
                        {
                            files.Add(file);
                        }
                    }
                }

                // 开始扫描（读取其信息）字体
                for (int i = 0; i < files.Count; i++)
                {
                    // A listed file can vanish before it is read; it is logged and skipped.
                    if (!File.Exists(files[i]))
                    {
                        // Debug.Print stays compiled in this file because DEBUG is defined at its
                        // top.
                        Debug.Print("FreeTypeAPI.UpdateFileList - Font file not found - " + files[i]);
                        Host.ForceLogRunningStatus("FreeTypeAPI.UpdateFileList - Font file not found - " + files[i], true);
                        continue;
                    }

                    // Files under the font folder get just their file name as section id, other
                    // files their full path; a file that already has a cached section is not read
                    // again, so new contents under an unchanged name stay as cached.
                    fileName = GetSectionIdFromFileName(files[i]);
                    {
                        // 对于之前缓存的section，如果文件名没有变化，则不进行重新扫描（上面已经处理过文件名不存在的section），否则无论文件是新文件还是已经存在的文件，都必须重新扫描
                        if (_setting.GetItem(fileName) == null)
                        {
                            // The section is filled completely before it is added, so a file whose
                            // scan throws leaves no partial entry in the index.
                            fontSection = new PropertyList();
                            fontSection.Id = fileName;

                            try
                            {
                                string[] faces;
                                string[] styles;
                                GetFaceAndStyleNameList(files[i], out faces, out styles);

                                FontFamilyName[] fontFamilyNames;
                                GetFontFamilyNames(files[i], out fontFamilyNames);

                                // Each face and style pair becomes a key whose value is its face
                                // index, with " Regular" removed: face "Foo" with style "Regular"
                                // at index 0 gives "Foo" = 0, and style "Bold" at index 1 gives
                                // "Foo Bold" = 1.
                                for (int j = 0; j < faces.Length; j++)
                                {
                                    string id = string.Format("{0} {1}", faces[j], styles[j]).Replace(" Regular", "");
                                    fontSection.SetProperty(id, j);
                                }

                                // Family names are added only when not already keys, so the face
                                // and style indices set above take precedence.
                                foreach (FontFamilyName item in fontFamilyNames)
                                {
                                    if (!fontSection.Exists(item.FamilyName))
                                    {
                                        fontSection.SetProperty(item.FamilyName, 0); // 都用0，后面会进行WindowsRegistry的同步
                                    }
                                }

                                _setting.AddItem(fontSection);
                            }
                            catch (Exception e)
                            {
                                Debug.Print(e.Message);
                                Host.ForceLogRunningStatus("FreeTypeAPI.UpdateFileList - Load true type font from " + files[i] + "\r\n" + e.ToString(), true);
                                // continue only moves on to the next file; a failed file has no
                                // section, so the next update tries it again.
                                continue;
                            }
                        }
                    }
                }
            }

            // 保存字体索引表
            try
            {
                // This first save happens before registry names are merged, so the cache file
                // holds only the signature and scanned data, and the registry mapping is redone on
                // every update.
                _setting.Save(_listFilename);
            }
            catch (Exception e)
            {
                Host.ForceLogRunningStatus("FreeTypeAPI.UpdateFileList - Save list " + _listFilename + "\r\n" + e.ToString(), true);
            }

            // 映射True Type字体名称到OrionLabel字体名称
            foreach (PropertyList item in _setting.Sections)
            {
                fontSection = item;
                // Every section except the signature receives names from the registry.
                if (!fontSection.Id.Equals(section.Id, StringComparison.InvariantCultureIgnoreCase))
                    FreeTypeAPI.UpdateFontInfoWithWindowsRegistryData(fontSection, fileNames, faceNames);
            }

            // 只有一个属性的section，其属性如果出现在其他具有多个属性的section中，则从那些section中移除该属性
            XmlSetting checkList = new XmlSetting();
            // The loop runs over a copy so it is not driven by the sections being edited; the
            // removals go to _setting.
            checkList.Copy(_setting);
            foreach (PropertyList item in checkList.Sections)
            {
                section = (PropertyList)item;
                // Only sections with at most one property act as sources; the signature section,
                // with three properties, never does.
                if (section.Properties.Count > 1)
                {
                    continue;
                }

                foreach (KeyValuePair<string, string> propItem in section.Properties)
                {
                    foreach (PropertyList itemEx in _setting.Sections)
                    {
                        // A key is removed only from sections that still hold more than one
                        // property at that moment, so no section is emptied here. Example: file A
                        // holds only "Foo" and file B holds "Foo" and "Foo Bold"; "Foo" is dropped
                        // from B, so a lookup of "Foo" resolves to A.
                        if (itemEx.Properties.Count > 1)
                        {
                            if (itemEx.Properties.ContainsKey(propItem.Key))
                            {
                                itemEx.RemoveProperty(propItem.Key);
                            }
                        }
                    }

                    // 只处理第一个属性
                    break;
                }
            }

            try
            {
                // The merged index, with registry names and the duplicate cleanup, is written to
                // the list path with ".xml" appended; the next update loads from the list path
                // itself.
                _setting.Save(_listFilename + ".xml");
            }
            catch (Exception e)
            {
                Host.ForceLogRunningStatus("FreeTypeAPI.UpdateFileList - Save list " + _listFilename + ".xml\r\n" + e.ToString(), true);
            }
        }

        /// <summary>
        /// 检查指定的字库（或别名）以及粗体与斜体属性的字体，是否存在于当前索引的字库（或别名）表中。
        /// </summary>
        /// <param name="faceName">字体库（或别名）。</param>
        /// <param name="bold">字体是否为粗体。</param>
        /// <param name="italic">字体是否为斜体。</param>
        /// <returns>如果存在则返回true，否则返回false。</returns>
        public static bool ExistsTrueTypeFontFile(string faceName, bool bold, bool italic, out string fileName)
        {
            // Strict search for the name, then for the name plus " Light"; fileName comes from
            // whichever call ran last, so it is empty when neither matches.
            return (FreeTypeAPI.GetTrueTypeFontFileStrict(faceName, bold, italic, out fileName) >= 0) ||
                   (FreeTypeAPI.GetTrueTypeFontFileStrict(faceName + " Light", bold, italic, out fileName) >= 0);
        }

        /// <summary>
        /// 检查指定的字库（或别名）以及粗体与斜体属性的字体，是否存在于当前索引的字库（或别名）表中。
        /// </summary>
        /// <param name="faceName">字体库（或别名）。</param>
        /// <param name="bold">字体是否为粗体。</param>
        /// <param name="italic">字体是否为斜体。</param>
        /// <returns>如果存在则返回true，否则返回false。</returns>
        public static bool ExistsTrueTypeFontFile(string faceName, bool bold, bool italic)
        {
            string fileName;
            return (FreeTypeAPI.GetTrueTypeFontFileStrict(faceName, bold, italic, out fileName) >= 0) ||
                   (FreeTypeAPI.GetTrueTypeFontFileStrict(faceName + " Light", bold, italic, out fileName) >= 0);
        }

        /// <summary>
        /// 根据PCL的字体集合映射表（fontSet），或者字体服务自己能够索引到的True Type字体，检查是否有指定字体库（或别名）的字体，如果搜索到
        /// 则返回字体库的文件名（包含PCL字体映射或字体服务能够索引.ttf/.ttc文件的情况）。与GetTrueTypeFontFile()不同的是，本函式在没有
        /// 找到匹配的faceName变体的情况下，并不会返回一个相近的字体库文件名。
        /// </summary>
        /// <param name="faceName">字体库（或别名）</param>
        /// <param name="fileName">如果没有找到则返回string.Empty，否则会返回找到的字体库文件名。</param>
        /// <returns></returns>
        public static int GetTrueTypeFontFileStrict(string faceName, bool bold, bool italic, out string fileName)
        {
            fileName = string.Empty;
            int faceIndex = -1;

            // 查找名字和粗体斜体属性完全相同的变体（variation）
            string alternateName = faceName;
            // Bold and italic pick exactly one suffixed name, e.g. "Foo" bold and italic searches
            // only "Foo Bold Italic", with no fallback to the plain name.
            if (bold || italic)
            {
                if (bold && italic)
                {
                    alternateName = faceName + " Bold Italic";
                }
                else if (bold)
                {
                    alternateName = faceName + " Bold";
                }
                else if (italic)
                {
                    alternateName = faceName + " Italic";
                }

                faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
            }
            else
            {
                // Without style flags the plain name is tried, then "Foo Regular" unless the name
                // already ends in " Regular" (ignoring case).
                faceIndex = GetTrueTypeFontFile(faceName, out fileName);

                if (faceIndex == -1 && !faceName.EndsWith(" Regular", StringComparison.InvariantCultureIgnoreCase))
                {
                    alternateName = faceName + " Regular";
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }
            }

            return faceIndex;
        }

        /// <summary>
        /// 根据理科和PCL的字体集合映射表（fontSet）里面的相关信息，检查是否有指定字体库名称的字体，如果搜索到
        /// 则返回字体库的文件名（包含PCL字体映射或字体服务能够索引.ttf/.ttc文件的情况）。
        /// </summary>
        /// <param name="faceName">字体库名称</param>
        /// <param name="fileName">如果没有找到则返回string.Empty，否则会返回找到的字体库文件名。</param>
        /// <returns></returns>
        public static int GetTrueTypeFontFile(string faceName, bool bold, bool italic, out string fileName)
        {
            fileName = string.Empty;
            int faceIndex = -1;

            // 查找名字和粗体斜体属性的变体（variation）
            string alternateName;
            if (bold || italic)
            {
                // Search order for "Foo" bold and italic: "Foo Bold Italic", "Foo Bold", "Foo
                // Italic", then "Foo"; each step runs only while the index is still -1.
                alternateName = faceName + (bold ? " Bold" : string.Empty) + (italic ? " Italic" : string.Empty);
                faceIndex = GetTrueTypeFontFile(alternateName, out fileName);

                // 粗体的情况下，由于多数字体不包含粗体变体，其中有些有常规字体（Regular）没有粗体字体，所以可以退而求其次进行替换
                if (faceIndex == -1 && bold)
                {
                    alternateName = faceName + " Bold";
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }

                if (faceIndex == -1 && italic)
                {
                    alternateName = faceName + " Italic";
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }
            }
            else
            {
                // Without flags "Foo Regular" is tried first; the block below then tries "Foo",
                // "Foo Bold", "Foo Italic" and "Foo Bold Italic" in that order and stops at the
                // first hit.
                if (!faceName.EndsWith(" Regular", StringComparison.InvariantCultureIgnoreCase))
                {
                    alternateName = faceName + " Regular";
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }
            }

            // 查找名字本身的变体
            if (faceIndex == -1)
            {
                alternateName = faceName;
                // 首先进行默认属性（常规版变体）的搜索
                faceIndex = GetTrueTypeFontFile(alternateName, out fileName);

                // 查找与名字最相近的字体变体
                if (faceIndex == -1 && !bold)
                {
                    // As near matches only the styles the caller did not ask for are tried: a bold
                    // request skips this step and the Bold Italic step, and an italic request
                    // skips the Italic step.
                    alternateName = faceName + " Bold";
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }

                if (faceIndex == -1 && !italic)
                {
                    alternateName = faceName + " Italic";
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }

                if (faceIndex == -1 && !bold && !italic)
                {
                    alternateName = faceName + " Bold Italic";
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }

                if (faceIndex == -1 && faceName.EndsWith(" Regular", StringComparison.InvariantCultureIgnoreCase))
                {
                    // " Regular" is 8 characters long, so "Foo Regular" is cut back to "Foo" as
                    // the last attempt.
                    alternateName = faceName.Substring(0, faceName.Length - 8);
                    faceIndex = GetTrueTypeFontFile(alternateName, out fileName);
                }
            }

            return faceIndex;
        }

        #region 辅助函式
        /// <summary>
        /// 由section:id改变为文件名（自动从“文件夹+分隔符”模式生成并判断文件是否存在）。该函式在UpdateFileList()函式内调用时有特例处理。
        /// 与GetSectionIdFromFileName为一组调用。
        /// </summary>
        /// <param name="sectionId">记录section:id字符串的最底层Group Name是文件名则返回文件名，否则返回完整的带字体文件名的“文件夹+分隔符”模式的字符串。</param>
        /// <returns>返回完整的带字体文件名或仅仅文件名（后一种情况是由于没有找到字体文件）的“文件夹+分隔符”模式的字符串。</returns>
        private static string GetFileNameFromSectionId(string sectionId)
        {
            // 大多数情况下fieldName是（不带文件夹部分的）文件名，在UpdateFileList中保存的缓存XML文件中section:id里面，
            // 绝对路径的名称部分只存储了文件名，所以有以下相对，再查找文件全名的操作
            return Path.IsPathRooted(sectionId) ? sectionId : _fontFileFolder + sectionId;
        }

        /// <summary>
        /// 由文件名改变为section:id（自动使用分隔条判断是否无文件夹、去除文件夹部分而返回文件名部分）。与GetFileNameFromSectionId为一组调用。
        /// 目前name为绝对路径，且该函式与UpdateFileList函式配合使用
        /// </summary>
        /// <param name="fileName">字体文件名，如果为绝对路径（path的开头字符串等于目录名）则截去目录名而返回文件名部分，否则返回不变的输入。</param>
        /// <returns>返回不带文件夹名的文件名部分（如果输入文件名全路径以目录为开头的话）。</returns>
        private static string GetSectionIdFromFileName(string fileName)
        {
            // The folder prefix is matched ignoring case: with the folder "<folder>", the path
            // "<folder>foo.ttf" becomes "foo.ttf", and GetFileNameFromSectionId rebuilds the path
            // by putting the folder in front again.
            return fileName.StartsWith(_fontFileFolder, StringComparison.OrdinalIgnoreCase) ? Path.GetFileName(fileName) : fileName;
        }

        /// <summary>
        /// （PCL字体集合映射相关函式）根据理科和PCL的字体集合映射表（fontSet）里面的相关信息，检查是否有指定字体库名称的字体，如果搜索到
        /// 则返回字体库的文件名（包含PCL字体映射或字体服务能够索引.ttf/.ttc文件的情况）。
        /// </summary>
        /// <param name="faceName">字体库名称</param>
        /// <param name="fileName">如果没有找到则返回string.Empty，否则会返回找到的字体库文件名。</param>
        /// <returns></returns>
        private static int GetTrueTypeFontFile(string faceName, out string fileName)
        {
            fileName = string.Empty;
            int faceIndex = -1;

            // Without an index (FreeType not initialized) no TrueType font file is known.
            if (_setting == null) return faceIndex;

            // Linear scan over every section, the signature section included; keys are compared
            // case-sensitively and the stored value is read as the face index, with -1 as the
            // default.
            foreach (PropertyList item in _setting.Sections)
            {
                foreach (KeyValuePair<string, string> faceEntry in item.Properties)
                {
                    // 以"."结尾的字体名称按前缀进行匹配
                    if (faceEntry.Key == faceName || (faceName.EndsWith(".") && faceEntry.Key.StartsWith(faceName)))
                    {
                        // A name ending in "." matches by prefix, e.g. "Foo." matches the key
                        // "Foo.Bar"; the file path is rebuilt from the section id.
                        fileName = GetFileNameFromSectionId(item.Id);
                        faceIndex = item.GetIntProperty(faceEntry.Key, -1);
                    }

                    if (faceIndex >= 0)
                    {
                        break;
                    }
                }
            }

            return faceIndex;
        }

        /// <summary>
        /// 从Windows Registry读取已注册的True Type字体文件名及字体名称
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="faceNames"></param>
        private static void LoadWindowsRegistryFontData(List<string> fileNames, List<string> faceNames)
        {
            // The two lists are cleared and then filled in step, so index i in fileNames belongs
            // to index i in faceNames.
            fileNames.Clear();
            faceNames.Clear();

            // Under this HKEY_LOCAL_MACHINE key the value names are display names of fonts and the
            // values are their file names, bare or absolute.
            string fontKey = @"Software\Microsoft\Windows NT\CurrentVersion\Fonts";
            string trueType = " (TrueType)";
            string[] newFaceDelimiters = new string[] { " & " };

            // 从Windows Registry字体名称列表获得的字体名称为key，字体文件名为value
            Microsoft.Win32.RegistryKey fonts = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(fontKey);
            if (fonts == null) return; // no such key outside Windows (Mono): no registered fonts
            string[] valueNames = fonts.GetValueNames();
            string faceName, fileName;
            foreach (string item in valueNames)
            {
                // Only value names ending with " (TrueType)" are used, with that suffix removed,
                // e.g. "Foo Bold (TrueType)" gives "Foo Bold".
                if (item.EndsWith(trueType))
                {
                    faceName = item.Substring(0, item.Length - trueType.Length);
                    //value是字体文件名（可能为绝对路径或不完全）
                    object value = fonts.GetValue(item);
                    if (value != null)
                    {
                        fileName = value.ToString();
                        if (fileName != string.Empty)
                        {
                            // File names are upper-cased so that
                            // UpdateFontInfoWithWindowsRegistryData can match them against
                            // upper-cased section ids with plain equality.
                            fileNames.Add(fileName.ToUpperInvariant());
                            faceNames.Add(faceName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds registry face names to one font section, for each registry entry whose file name
        /// equals the section id ignoring case; keys already present keep their values.
        /// </summary>
        private static void UpdateFontInfoWithWindowsRegistryData(PropertyList section, List<string> fileNames, List<string> fontFaceNames)
        {
            string fileName = section.Id.ToUpperInvariant();
            string faceName;
            string singleDelimiter = " &";
            string[] fontDelimiters = new string[] { singleDelimiter };
            StringBuilder sb = new StringBuilder();

            // 如果win32.reg中包含对应的字体文件名，则进行字体选项（section:value）对的修改
            // fileNames是大写的win32.reg中的字体文件名列表
            int index = fileNames.IndexOf(fileName, 0);
            // IndexOf resumes after the last hit, so every registry entry naming this file is
            // applied, not only the first.
            while (index >= 0)
            {
                sb.Clear();
                sb.Append(fontFaceNames[index]);
                // Weight and slant words become the suffixes the lookup methods append, e.g. "Foo
                // Semibold Oblique" becomes "Foo Bold Italic".
                sb.Replace("Demibold", "Bold");
                sb.Replace("Semibold", "Bold");
                sb.Replace("Oblique", "Italic");
                faceName = sb.ToString();

                // 额外添加多字体集文件每个section:id的faceName名（如果多字体集文件的section:id中没有的话）
                if (faceName.IndexOf(singleDelimiter) >= 0 && fileName.EndsWith("TTC", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] names = faceName.Split(fontDelimiters, StringSplitOptions.None);
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = names[i].Trim();
                        if (names[i] != string.Empty && !section.Exists(names[i]))
                        {
                            section.SetProperty(names[i], i);
                        }
                    }
                }
                else
                {
                    // Any other name maps to face index 0.
                    if (!section.Exists(faceName))
                        section.SetProperty(faceName, 0);
                }
                index = fileNames.IndexOf(fileName, index + 1);
            }
        }

        #endregion
    }
}
