/*
 * Keeps the program's font catalogue in one static list. The list holds bitmap fonts (native and
 * custom) loaded from folders named in an XML setting file, followed by installed TrueType fonts
 * that FreeType can locate. Initialize must set the font folder before Load reads the setting
 * files. Load also builds per-DPI tables that map ZPL printer font names to TrueType faces with
 * default cell sizes. Lookup helpers resolve fonts by face name, file name and size, and step
 * between available sizes to build FontData objects for drawing; a static helper turns a fixed
 * bitmap font into a rotated tower font file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Linq;

using NorleRio.Orion.Utility;
using Neodynamic.WinControls.BarcodeProfessional;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Holds the loaded font catalogue. Get the shared object through GetInstance, because the
    /// constructor is private.
    /// </summary>
    public class FontManager
    {
        #region Constants

        /// <summary>
        /// Load appends both setting file names to the normalized font folder, so they are looked
        /// up directly inside that folder.
        /// </summary>
        public const string SETTING_FILE = "Fonts.Setting";
        public const string SETTING_FILE_CHARMAPPERS = "FontCharMappers.Setting";

        #endregion Constants

        #region TypeDefs

        /// <summary>
        /// One entry of a ZPL font mapping: the ZPL font name, the TrueType face that draws it, the
        /// default character cell from the setting file, and style flags parsed from the face
        /// suffix.
        /// </summary>
        public class ZPLNativeFont
        {
            #region Properties
            public String FontName { get; set; }
            public IFont Font { get; set; }
            /// <summary>
            /// DefaultWidth and DefaultHeight stay 0 unless the mapping value carries a size
            /// section of the form HxWxBaseline whose three parts all parse and are positive.
            /// </summary>
            public int DefaultWidth { get; set; }
            public int DefaultHeight { get; set; }
            public float DefaultBaselineHeight { get; set; }

            public bool Bold { get; set; }
            public bool Italic { get; set; }
            public bool Underline { get; set; }
            #endregion Properties

            /// <summary>
            /// Turns a ZPL height/width request into a drawing height plus a horizontal stretch
            /// factor, using the default cell to fill in a missing dimension. With DefaultHeight 30
            /// and DefaultWidth 20: (0,0) gives 30; (45,0) gives 45; (0,10) gives
            /// round(10*30/20)=15; (60,40) gives 60 with widthX 40*30/20/60=1.0; (60,20) gives 60
            /// with widthX 0.5, a glyph narrower than the default proportion.
            /// </summary>
            public int ZplFontSizeToOrion(int height, int width, out float widthX)
            {
                widthX = 1F;
                int h = 0;
                // A height or width of zero or below counts as not given.
                if (height <= 0 && width <=0)
                    h = DefaultHeight;
                else if (width <= 0)
                    h = height;
                else if (height <= 0)
                    h = (int)Math.Round(width * 1F * DefaultHeight / DefaultWidth);
                else
                {
                    h = height;
                    widthX = width * 1F * DefaultHeight / DefaultWidth / height;
                }
                return h;
            }
        }

        /// <summary>
        /// Orders fonts by face name, then pixel size, with null before any font. LoadData uses it
        /// to sort the bitmap fonts before TrueType fonts are appended. String.CompareTo is
        /// culture-sensitive, unlike the ordinal, case-insensitive lookups elsewhere in this class.
        /// </summary>
        public class FontSorter : IComparer<IFont>
        {
            public int Compare(IFont x, IFont y)
            {
                int retval;
                if (x == null) {
                    retval = (y == null) ? 0 : -1;
                }
                else if (y == null) {
                    retval = 1;
                }
                else {
                    retval = x.FontFaceName.CompareTo(y.FontFaceName);
                    if (retval == 0) {
                        retval = x.FontPixelSize.CompareTo(y.FontPixelSize);
                    }
                }
                return retval;
            }
        }
        #endregion TypeDefs

        #region Methods

        /// <summary>
        /// Creates the single instance on the first call; later calls return the same object. The
        /// font list is static, so it is shared regardless of the instance.
        /// </summary>
        public static FontManager GetInstance()
        {
            if (_thisInstance == null) {
                _thisInstance = new FontManager();
            }
            return _thisInstance;
        }

        /// <summary>
        /// Returns the system font folder, normalized by FileIOUtility. LoadData passes it to
        /// FreeTypeAPI.Initialize as the place to look for TrueType files.
        /// </summary>
        public static string GetWindowsFontFolder()
        {
            return FileIOUtility.NormalizeFolderName(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
        }

        /// <summary>
        /// Sorts in place with the same ordering as FontSorter: null first, then face name, then
        /// pixel size.
        /// </summary>
        public static void SortFontList(List<IFont> fonts)
        {
            fonts.Sort(CompareFontByNameSize);
        }

        /// <summary>
        /// Static form of the FontSorter ordering, usable directly as a Comparison for List.Sort.
        /// </summary>
        public static int CompareFontByNameSize(IFont x, IFont y)
        {
            if (x == null) {
                if (y == null) {
                    return 0;
                }
                else {
                    return -1;
                }
            }
            else {
                if (y == null) {
                    return 1;
                }
                else {
                    int retval = x.FontFaceName.CompareTo(y.FontFaceName);
                    if (retval == 0) {
                        retval = x.FontPixelSize.CompareTo(y.FontPixelSize);
                    }
                    return retval;
                }
            }
        }

        #endregion Methods

        #region Data

        #region static vars

        /// <summary>
        /// Backing store for GetInstance.
        /// </summary>
        static FontManager _thisInstance = null;
        /// <summary>
        /// LoadData replaces this with the V1FontFileMapper section of the setting file.
        /// </summary>
        static PropertyList _v1FontFileMapper = new PropertyList();
        /// <summary>
        /// ZPL font tables keyed by printer DPI. Each table maps a ZPL font name, including the
        /// fallback names "0" and "ttf", to its ZPLNativeFont. LoadData fills it only when ZPL
        /// labels are enabled.
        /// </summary>
        static Dictionary<int, Dictionary<String, ZPLNativeFont>> _zplNativeFontList = new Dictionary<int, Dictionary<String, ZPLNativeFont>>();
        /// <summary>
        /// Per-face height-to-width ratios read from the ZplFontHWRatio section. A face listed here
        /// skips the rendered measurement in GetZplFontWidthXFactor.
        /// </summary>
        static PropertyList _zplFontHWRation = new PropertyList();
        /// <summary>
        /// Per-face multipliers applied to the computed ZPL height. A missing or zero entry leaves
        /// the height unchanged.
        /// </summary>
        static PropertyList _zplFontHeightFactor = new PropertyList();

        #endregion static vars

        /// <summary>
        /// Static catalogue that every lookup scans. Order matters, because most lookups return the
        /// first match.
        /// </summary>
        private static List<IFont> _fontList = null;
        /// <summary>
        /// RemovedFontNameMapper section: maps a bitmap font file name or face name to the file
        /// name or face name that replaces it.
        /// </summary>
        static PropertyList _removedFontMapper = null;
        /// <summary>
        /// Filled on first access to TrueTypeFontHeightList.
        /// </summary>
        public static int[] _trueTypeFontHeightArray = null;

        /// <summary>
        /// The list is created only if it does not exist yet, because it is static and outlives any
        /// one instance.
        /// </summary>
        private FontManager()
        {
            if (_fontList == null) _fontList = new List<IFont>();
        }

        private String _fontFolder;
        /// <summary>
        /// Caches measured height/width ratios of the letter X, keyed by face name plus a "~BIU"
        /// style suffix, so each face and style is rendered only once per instance.
        /// </summary>
        private Dictionary<String, float> _zplFontWidthXFactorCache = new Dictionary<string, float>();

        #endregion Data

        /// <summary>
        /// Returns the live list, not a copy. Changes made by callers affect every later lookup.
        /// </summary>
        public List<IFont> FontList { get { return _fontList; } }

        public String FontFolder { get { return _fontFolder; } }
        public PropertyList V1FontFileMapper { get { return _v1FontFileMapper; } }

        /// <summary>
        /// Must run before Load. Load builds the setting file paths from this folder, and LoadData
        /// resolves each section folder relative to it.
        /// </summary>
        public void Initialize(String fontFolder)
        {
            _fontFolder = FileIOUtility.NormalizeFolderName(fontFolder);
        }

        /// <summary>
        /// If no folder was set, the concatenation still yields just the file name, because C#
        /// treats a null string as empty. The files are then looked up relative to the current
        /// directory.
        /// </summary>
        public void Load()
        {
            string settingFile = _fontFolder + SETTING_FILE;
            string fontCharMapperSettingFile = _fontFolder + SETTING_FILE_CHARMAPPERS;
            LoadData(settingFile, fontCharMapperSettingFile);
        }

        /// <summary>
        /// Returns the table for the exact DPI or, failing that, whichever table the dictionary
        /// enumerates first, so a printer at an unconfigured DPI still gets a mapping. Returns null
        /// only when no ZPL tables were loaded.
        /// </summary>
        private Dictionary<String, ZPLNativeFont> GetZplFontMappingListByDpi(int dpi)
        {
            Dictionary<String, ZPLNativeFont> retval = null;
            if (_zplNativeFontList != null && _zplNativeFontList.Keys.Count > 0)
            {
                if (!_zplNativeFontList.TryGetValue(dpi, out retval))
                {
                    foreach (int n in _zplNativeFontList.Keys){
                        retval = _zplNativeFontList[n]; ;
                        break;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Resolves a ZPL font name to its mapping entry. An unknown name falls back to the entry
        /// named "0", and fontFound then stays false. It then computes the drawing height and width
        /// stretch. Throws when no ZPL table exists at all. If neither name is mapped, it returns
        /// null, with height 0 and widthX 1.
        /// </summary>
        public ZPLNativeFont GetZPLMappingFont(int dpi, String zplFontName, int zplHeight, int zplWidth, out bool fontFound, out int height, out float widthX)
        {
            fontFound = false;
            height = 0;
            widthX = 1F;
            ZPLNativeFont retval = null;
            Dictionary<String, ZPLNativeFont> zplFontList = GetZplFontMappingListByDpi(dpi);

            if (zplFontList == null)
                throw new Exception("Font Mapping List not found for DPI: " + dpi);

            if (zplFontList.TryGetValue(zplFontName, out retval))
                fontFound = true;
            else
                zplFontList.TryGetValue("0", out retval);

            if (retval != null)
            {
                // The height first comes from the default cell, then the per-face factor scales
                // it; for example, 60 with factor 1.1 becomes 66.
                height = retval.ZplFontSizeToOrion(zplHeight, zplWidth, out widthX);
                float factor = _zplFontHeightFactor.GetFloatProperty(retval.Font.FontFaceName, 0);
                if (factor > 0)
                    height = (int)Math.Round(height * factor);

                // The width factor is the face's height/width ratio, taken from the setting file
                // or, when absent, measured by rendering X. Multiplying by
                // DefaultWidth/DefaultHeight turns it into a stretch relative to the ZPL cell:
                // widthX 1, ratio 1.4 and cell 20x30 give 1*1.4*20/30 ≈ 0.93.
                float widthFactor = _zplFontHWRation.GetFloatProperty(retval.Font.FontFaceName, 0);
                if (widthFactor == 0)
                    widthFactor = GetZplFontWidthXFactor(retval);
                if (widthFactor > 0)
                {
                    widthX = widthX * widthFactor * retval.DefaultWidth / retval.DefaultHeight;
                }
            }
            return retval;         
        }

        /// <summary>
        /// Measures how tall the letter X is relative to its width when drawn at height 128 in the
        /// mapping's face and style. The result is that face's own height/width ratio.
        /// </summary>
        private float GetZplFontWidthXFactor(ZPLNativeFont zplFont)
        {
            float retval = 1F;
            // The key combines face and style, so styled variants are measured separately. For
            // example, Arial bold italic gives "Arial~BI" and plain Arial gives "Arial".
            string ty = (zplFont.Bold ? "B" : string.Empty) + (zplFont.Italic ? "I" : string.Empty) + (zplFont.Underline ? "U" : string.Empty);
            string ky = zplFont.Font.FontFaceName + (string.IsNullOrEmpty(ty) ? string.Empty : "~" + ty);
            if (_zplFontWidthXFactorCache.ContainsKey(ky))
            {
                retval = _zplFontWidthXFactorCache[ky];
                return retval;
            }

            retval = 1F;
            // A large text height gives many pixels to measure, so a one-pixel rounding barely
            // changes the ratio.
            int iTextHeight = 128;
            FontData fontData = GetInstance().CreateFontData(zplFont.Font, iTextHeight);
            fontData.Bold = zplFont.Bold;
            fontData.Italic = zplFont.Italic;
            fontData.Underline = zplFont.Underline;
            string txt = "X";

            using (Bitmap bitmap = TrueTypeFontSPTextBitmapGenerator.GetMultiLineTextBitmapWithWdithXHeightX(
               txt,
               fontData,
               0,       // lines
               0, // start Y
               ElementAlignmentEnum.TopLeft,
               1, // widthX
               0, // extra character left space
               0, // extra character right space
               0, // extra text width for line fill
               0, // extra space for underline
               0, // orientation
               0 // dots to left, unit = dot
            ))
            {
                // Only the inked area counts, not the bitmap's padding. Content 90 high and 75
                // wide gives 90*1/75 = 1.2; a blank render of width 0 leaves the default of 1.
                Rectangle rect = MonoBitmapDotMatrixHelper.GetBitmapContentRect(bitmap); 
                if(rect.Width > 0)
                    retval =(float) rect.Height * txt.Length / rect.Width;
            }
            // The value is cached even when it stayed at 1, so a face that draws nothing is not
            // rendered again.
            _zplFontWidthXFactorCache.Add(ky, retval);
            return retval;
        }

        /// <summary>
        /// Looks up a TrueType font by the ZPL name itself, then the "ttf" entry of the DPI
        /// mapping, then Arial, then any TrueType font. fontFound is true only when the returned
        /// face has the requested name, ignoring case. The height is returned unchanged from zplHeight.
        /// </summary>
        public IFont GetZPLTrueTypeFont(int dpi, String zplFontName, int zplHeight, int zplWidth, out bool fontFound, out int height, out float widthX)
        {
            fontFound = false;
            height = zplHeight;
            widthX = 1F;
            // A ZPL name that is itself the face name of a loaded TrueType font takes priority
            // over any mapping.
            IFont retval = GetFontByFaceName(zplFontName, FontTypeEnum.TrueType);
            if(retval == null)
            {                                
                ZPLNativeFont zplFont = null;
                Dictionary<String, ZPLNativeFont> zplFontList = GetZplFontMappingListByDpi(dpi);
                if (zplFontList != null)
                {
                    if (zplFontList.TryGetValue("ttf", out zplFont))
                    {
                        retval = zplFont.Font;
                    }
                }
            }
            if (retval == null)
            {
                retval = GetFontByFaceName("Arial", FontTypeEnum.TrueType);
            }
            if (retval == null) // no Arial (not Windows): any installed TrueType font
                retval = _fontList.Find(f => f.FontType == FontTypeEnum.TrueType);
            if (retval != null)
                fontFound = retval.FontFaceName.Equals(zplFontName, StringComparison.InvariantCultureIgnoreCase);
            return retval;
        }

        private Dictionary<String, ZPLNativeFont> LoadZPLFontMapper(int dpi, PropertyList zplFontMapper)
        {
            Dictionary<String, ZPLNativeFont> fontList = new Dictionary<String, ZPLNativeFont>();

            foreach (KeyValuePair<String, String> entry in zplFontMapper.Properties)
            {
                IFont ofont = null;
                bool bold = false, italic = false, underline = false;
                string[] sectionList = entry.Value.Split(':');
                if (sectionList.Length > 0)
                {
                    String orionFontName = sectionList[0];
                    string[] ss = sectionList[0].Split('~');
                    if (ss.Length > 0)
                        orionFontName = ss[0];
                    if (ss.Length > 1)
                    {
                        string styles = ss[1].ToUpper();
                        bold = styles.Contains('B');
                        italic = styles.Contains('I');
                        underline = styles.Contains('U');
                    }
                    // Only TrueType faces can back a ZPL mapping; bitmap fonts are never
                    // considered here.
                    ofont = GetTrueTypeFont(orionFontName);
                }
                if (ofont != null)
                {
                    ZPLNativeFont nativeZplFont = new ZPLNativeFont();
                    nativeZplFont.Font = ofont;
                    nativeZplFont.FontName = entry.Key;
                    nativeZplFont.Bold = bold;
                    nativeZplFont.Italic = italic;
                    nativeZplFont.Underline = underline;

                    // An entry with a missing or malformed size section is still kept, just with
                    // zero defaults.
                    if (sectionList.Length >= 2)
                    {
                        string[] fontSizeTextList = sectionList[1].Split('x');
                        int fontHeight, fontWidth;
                        float baselineFromBottom = 0;

                        if (fontSizeTextList.Length >= 3)
                        {
                            if (GeneralUtility.TryParseStringToInt32(fontSizeTextList[0], out fontHeight)
                                && GeneralUtility.TryParseStringToInt32(fontSizeTextList[1], out fontWidth)
                                && GeneralUtility.TryParseStringToFloat(fontSizeTextList[2], ref baselineFromBottom)
                                && fontHeight > 0 && fontWidth > 0
                                && baselineFromBottom > 0)
                            {
                                nativeZplFont.FontName = entry.Key;
                                nativeZplFont.DefaultHeight = fontHeight;
                                nativeZplFont.DefaultWidth = fontWidth;
                                nativeZplFont.DefaultBaselineHeight = baselineFromBottom;
                            }
                        }
                    }

                    fontList.Add(entry.Key, nativeZplFont);
                }
                else
                    Debug.Print("ERROR: ZPL Mapping font not found - " + entry.Key + " " + entry.Value);
            }
            if (fontList.Count == 0)
                fontList = null;

            return fontList;
        }

        #region File

        /// <summary>
        /// Writes a new native font to fileName in which every glyph of nativeFont is turned a
        /// quarter turn and centred in a fixed cell currentWidth wide and targetHeight tall. The
        /// glyphs are laid side by side through OffsetX. Example: pixel size 16, charSpaceAdded 1,
        /// MaxCharWidth 12 and targetHeight 0 give cells 17 wide and 12 tall at offsets 0, 17, 34
        /// and so on.
        /// </summary>
        public static void ConvertFixedBmpFontToTowerFont(NativeFont nativeFont, string fileName, string faceName, int targetHeight = 0, int charSpaceAdded = 1)
        {
            // The cell width comes from the source pixel size, since a glyph's height becomes its
            // width after rotation. charSpaceAdded leaves a gap between neighbouring glyphs.
            short currentWidth = (short)(nativeFont.FontPixelSize + charSpaceAdded);

            // A glyph's width becomes its height after rotation, so the cell must be at least as
            // tall as the widest source glyph. Smaller or zero requests are raised to
            // MaxCharWidth.
            if (targetHeight == 0 || targetHeight < nativeFont.MaxCharWidth)
                targetHeight = nativeFont.MaxCharWidth;
            NativeFont resultFont = new NativeFont();
            // The font is initialized with no file name and one format; the format-0 character
            // list fetched next receives the converted characters.
            resultFont.Initialize(null, 1, null);
            resultFont.SetFontFaceName(faceName);

            IList<CharacterDotMatrix> resultList = resultFont.GetCharacterDotMatrixList(0);

            int existingDotMatrixWidth;
            int existingDotMatrixHeight;
            //
            //match to original bitmap font height and the maxwidth
            //
            int newOffsetX = 0;
            byte[] newDotMatrix;

            Rectangle reviseBoundNoTrim = new Rectangle(0, 0, currentWidth, targetHeight);
            foreach (CharacterDotMatrix origChar in nativeFont.GetCharacterDotMatrixList(0))
            {
                // The bitmap has swapped dimensions, targetHeight wide and currentWidth tall, so
                // that after the quarter turn below it matches the target cell.
                Bitmap bmpOriginalRotated = new Bitmap(targetHeight, currentWidth, PixelFormat.Format1bppIndexed);
                try
                {
                    // The glyph is centred horizontally across targetHeight before rotation, which
                    // centres it vertically in the cell after rotation.
                    byte[] bitmapBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmpOriginalRotated, out existingDotMatrixWidth, out existingDotMatrixHeight, 255);

                    MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(origChar.DotMatrix, origChar.Width, origChar.Height,
                        bitmapBits, existingDotMatrixWidth, existingDotMatrixHeight, (targetHeight - origChar.Width) / 2, 0);

                    MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmpOriginalRotated, bitmapBits);

                    MonoBitmapDotMatrixHelper.RotateBitmap(bmpOriginalRotated, 90);

                    //
                    //revise offset
                    //
                    Bitmap bmpTrimmed = bmpOriginalRotated.Clone() as Bitmap;
                    // Trimming the rotated copy removes blank rows and columns, so the glyph's
                    // real ink can be re-centred below.
                    bmpTrimmed = MonoBitmapDotMatrixHelper.TrimBitmap(bmpTrimmed, true);

                    // Reads the rotated bitmap's bits again, then draws the trimmed glyph over
                    // them centred in the cell. For example, a trimmed glyph 9 wide and 10 tall in
                    // a 17x12 cell lands at (4,1).
                    bitmapBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmpOriginalRotated, out existingDotMatrixWidth, out existingDotMatrixHeight, 255);

                    MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(bmpTrimmed, false, 
                        bitmapBits, existingDotMatrixWidth, existingDotMatrixHeight,
                        (currentWidth - bmpTrimmed.Width) / 2, (targetHeight - bmpTrimmed.Height) / 2, false);

                    // Extracts exactly the cell area, without trimming, so every character has the
                    // same width and height.
                    newDotMatrix = MonoBitmapDotMatrixHelper.GetDotMatrixFromBitmapBits(bitmapBits, existingDotMatrixWidth, existingDotMatrixHeight, reviseBoundNoTrim);

                    bmpTrimmed.Dispose();
                }
                finally
                {
                    // The finally block disposes the bitmap even when a helper throws; the
                    // exception still ends the whole conversion.
                    if (bmpOriginalRotated != null) bmpOriginalRotated.Dispose();
                }

                //
                // create new character
                //
                CharacterDotMatrix newChar = new CharacterDotMatrix();
                newChar.Width = currentWidth;
                newChar.Height = (short)targetHeight;
                newChar.Character = origChar.Character;
                newChar.Advance = currentWidth;
                newChar.OffsetX = (short)newOffsetX;
                newChar.DotMatrix = newDotMatrix;
                resultList.Add(newChar);

                // Offsets grow by the fixed width, placing the characters back to back.
                newOffsetX += currentWidth;
            }

            // Saves the finished font to fileName as format 0.
            resultFont.SaveNativeFontToFile(fileName, 0);
        }

        /// <summary>
        /// Load data
        /// </summary>
        void LoadData(string fontSettingFile, string fontCharMapperSettingFile)
        {
            // An empty setting file name is rejected. A missing setting file is not an error:
            // nothing is loaded and the font list stays as it was.
            if (String.IsNullOrEmpty(fontSettingFile))
                throw new ArgumentNullException("filename");

            if (File.Exists(fontSettingFile))
            {
                XmlSetting xmlSetting = new XmlSetting();
                xmlSetting.Load(fontSettingFile, true);

                //
                // read font char mapper setting
                //
                if (File.Exists(fontCharMapperSettingFile))
                {
                    // The character mapper settings are read only when the main setting file
                    // exists.
                    FontCharMapperSetting.Load(fontCharMapperSettingFile);
                }


                //
                // read font name/filename mapper
                //
                PropertyList nativeNameMapper = xmlSetting.GetItem("NativeFontNameMapper");

                //
                // read font size mapper
                //
                PropertyList fontSizeMapper = xmlSetting.GetItem("FontSizeMapper");

                //
                // read font files
                //
                String fontNameMapped;
                int reportedPixelSize; 

                FontTypeEnum fontType = FontTypeEnum.Unknown;
                // Each section names a folder below the font folder and a '|'-separated list of
                // file name patterns. Its Id decides the handling: Native and Custom files are
                // loaded here, TrueType only initializes FreeType, and any other Id is skipped.
                foreach (PropertyList section in xmlSetting.Sections)
                {
                    string folderName = section.GetProperty("folder");
                    if (string.IsNullOrEmpty(folderName)) {
                        continue;
                    }

                    // The folder is resolved relative to FontFolder; for example, folder "Native"
                    // becomes the normalized font folder plus "Native".
                    folderName = FileIOUtility.NormalizeFolderName(FontFolder + folderName);
                    string fileNames = section.GetProperty("file");
                    fontType = FontTypeEnum.Unknown;

                    if (section.Id.Equals("Native", StringComparison.OrdinalIgnoreCase))
                    {
                        fontType = FontTypeEnum.Native;
                    }
                    else if (section.Id.Equals("Custom", StringComparison.OrdinalIgnoreCase))
                    {
                        fontType = FontTypeEnum.Custom;
                    }
                    else if (section.Id.Equals("TrueType", StringComparison.OrdinalIgnoreCase))
                    {
                        //
                        // Turetype
                        //
                        string iniFile = folderName + "truetypefiles.setting";
                        // A FreeType failure is logged and loading continues, so bitmap fonts stay
                        // usable; LoadTrueTypeFont still runs later.
                        try {
                            FreeTypeAPI.Initialize(GetWindowsFontFolder(), fileNames, iniFile,
                                Host.Settings.FreeTypeItalicFactor, Host.Settings.FreeTypeBoldFactor, Host.Settings.FreeTypeBoldSimulate);
                        } catch(Exception ex) {
                            Host.ForceLogRunningStatus("FreeTypeAPI.Initialize - " + GetWindowsFontFolder() + "\n" + ex.ToString(), true);
                        }
                        continue;
                    }
                    else
                    {
                        continue;
                    }

                    if (!Directory.Exists(folderName))
                    {
                        continue;
                    }

                    // With no pattern, every file in the folder is loaded.
                    if (fileNames == null || fileNames == string.Empty)
                        fileNames = "*.*";

                    //
                    // ok load this file
                    //    
                    String[] fileNameList = fileNames.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (String fileNameTemplate in fileNameList)
                    {
                        // Only the folder's top level is searched; subfolders are ignored.
                        string[] fileNameList2 = Directory.GetFiles(folderName, fileNameTemplate, SearchOption.TopDirectoryOnly);
                        for (int i = 0; i < fileNameList2.Length; i++)
                        {
                            IFont f = null;
                            bool arabicFont = false;
                            try
                            {
                                // A companion file named like the font file with ".1" appended
                                // marks an Arabic font, which is loaded with four formats instead
                                // of one.
                                if(File.Exists(fileNameList2[i] + ".1"))
                                {
                                    arabicFont = true;
                                }

                                int fontFormatCount = arabicFont ? 4 : 1;
                                f = LoadFont(fileNameList2[i], fontType, fontFormatCount, fontSizeMapper);
                            }
                            catch (Exception ex)
                            {
                                // A file that throws is logged and skipped. f stays null, and the
                                // file is reported like any other invalid file.
                                Host.ForceLogRunningStatus("FontManager.LoadData - Load Font from " + fileNameList2[i] + "\n" + ex.ToString(), true);
                            }

                            if (f != null)
                            {
                                NativeFont nativeFont = f as NativeFont;
                                // Native fonts that come back without a face name are dropped.
                                if (nativeFont != null && string.IsNullOrEmpty(f.FontFaceName)) 
                                {
                                    Debug.Print(" *** Invalid font file skipped - " + fileNameList2[i]);
                                    continue;
                                }


                                if (nativeFont != null)
                                {
                                    if (nativeNameMapper != null)
                                    {
                                        // The file name is parsed into a name and a size. Only
                                        // names that carry a positive size are looked up in
                                        // NativeFontNameMapper, and a non-empty entry replaces the
                                        // face name.
                                        BitmapFont.ParseFontFileName(nativeFont.FontFileName, out fontNameMapped, out reportedPixelSize);
                                        if(reportedPixelSize > 0)
                                        {
                                            string faceName = nativeNameMapper.GetProperty(fontNameMapped);
                                            if (!string.IsNullOrEmpty(faceName))
                                                nativeFont.SetFontFaceName(faceName);
                                        }
                                    }

                                    
                                }

                                // Every font gets a mapper id: empty normally, "Arabic" for fonts
                                // with a companion file.
                                f.FontCharMapperId = string.Empty;
                                if (arabicFont)
                                    f.FontCharMapperId = "Arabic";
                                f.IsRightToLeft = arabicFont; // arabicFont must set IsRightToLeft = true, else cause font selection problem in label format.

                                // Only the first font with a given face, size and type is kept;
                                // later duplicates are logged and ignored.
                                IFont f2 = GetFont(f.FontFaceName, f.FontPixelSize, f.FontType);

                                if (f2 == null)
                                {
                                    _fontList.Add(f);
                                }
                                else
                                {
                                    Debug.Print("  *** Existing size found - " + f2.FontFileName + ": " + f2.FontPixelSize);
                                    continue;
                                }
                            }
                            else
                            {
                                Debug.Print(" *** Invalid font file skipped - " + fileNameList2[i]);
                            }
                        }
                    }
                }

                #region Zebra
                // Bitmap fonts are sorted by face and size before the TrueType fonts are appended,
                // so the TrueType entries follow them in the order the system enumerates families.
                _fontList.Sort(new FontSorter());
                #endregion

                //
                // Create truetype fonts
                //
                LoadTrueTypeFont();

                //
                // read removed font mapper
                //
                _removedFontMapper = xmlSetting.GetItem("RemovedFontNameMapper");
                // The removed-font and V1 mapper sections are read whether or not ZPL labels are
                // enabled.
                _v1FontFileMapper = xmlSetting.GetItem("V1FontFileMapper");

                // ZPL tables are built only when ZPL labels are enabled. A DPI with no non-empty
                // ZPLFontMapper-<dpi> section, or whose entries all fail, gets no table of its own
                // and falls back in GetZplFontMappingListByDpi.
                if (Host.Settings.ZPLLabel)
                {
                    #region ZPL
                    if (_zplNativeFontList == null)
                    {
                        _zplNativeFontList = new Dictionary<int, Dictionary<String, ZPLNativeFont>>();
                    }

                    foreach (int dpi in Host.Settings.ZplDpiList)
                    {
                        PropertyList zplFontMapper = xmlSetting.GetItem("ZPLFontMapper-" + dpi);
                        if (zplFontMapper != null && zplFontMapper.Properties.Count > 0)
                        {
                            Dictionary<String, ZPLNativeFont> zplFontList = LoadZPLFontMapper(dpi, zplFontMapper);
                            if(zplFontList != null)
                                _zplNativeFontList[dpi] = zplFontList;
                        }
                    }

                    // Missing ratio and factor sections become empty lists, so later lookups
                    // return the default 0.
                    _zplFontHWRation = xmlSetting.GetItem("ZplFontHWRatio");
                    if (_zplFontHWRation == null)
                        _zplFontHWRation = new PropertyList();
                    _zplFontHeightFactor = xmlSetting.GetItem("ZplFontHeightFactor");
                    if (_zplFontHeightFactor == null)
                        _zplFontHeightFactor = new PropertyList();
                    #endregion
                }
            }
        }

        /// <summary>
        /// Finds replacements in fontList for a bitmap font file listed in RemovedFontNameMapper. A
        /// mapping of the full file name returns at most one font. Otherwise the face name parsed
        /// from the file is mapped, and every non-TrueType font whose parsed face matches is
        /// returned, across all sizes. Returns an empty list when no mapper was loaded, the name is
        /// empty, or nothing matches.
        /// </summary>
        public List<IFont> GetMappingFontListForRemovedBitampFont(List<IFont> fontList, string fontFileName)
        {
            List<IFont> resultList = new List<IFont>();

            if (_removedFontMapper != null && fontFileName != null && fontFileName != string.Empty)
            {
                //
                // Map to S3 Strong Text
                //
                string fullFileName = _removedFontMapper.GetProperty(fontFileName);
                if (fullFileName != null && fullFileName != string.Empty) 
                {
                    foreach (IFont f in fontList)
                    {
                        if (f.FontType == FontTypeEnum.TrueType)
                            continue;
                        if (fullFileName.Equals(f.FontFileName, StringComparison.OrdinalIgnoreCase))
                        {
                            resultList.Add(f);
                            return resultList;
                        }
                    }
                }

                //
                // try mapping the file name without pixel size.
                //
                string faceName;
                int bitSize;
                // Also reached when the full file name is mapped but no listed font has that file.
                BitmapFont.ParseFontFileName(fontFileName, out faceName, out bitSize);

                fullFileName = _removedFontMapper.GetProperty(faceName);
                if (fullFileName != null && fullFileName != string.Empty)
                {
                    foreach (IFont f in fontList)
                    {
                        if (f.FontType == FontTypeEnum.TrueType)
                            continue; 

                        BitmapFont.ParseFontFileName(f.FontFileName, out faceName, out bitSize);
                        if (fullFileName.Equals(faceName, StringComparison.OrdinalIgnoreCase))
                        {
                            resultList.Add(f);
                        }
                    }
                }
            }
            return resultList;
        }

        public void VerifyData()
        {
        }

        /// <summary>
        /// Get _barcodeHRTextFontFile
        /// </summary>
        public IFont GetBarcodeHRFontExample()
        {
            // Looks up the barcode human-readable text font by file name among the native fonts;
            // returns null when that file was not loaded.
            string fontFile = BarcodeElementModel.BarcodeHRTextOrionFontFile;
            return GetFont(fontFile, FontTypeEnum.Native);
        }

        /// <summary>
        /// Get fixed barcode HR Text font list
        /// </summary>
        public int[] GetBarcodeHRTextList(bool anyHRTextHeight)
        {
            // Returns the sizes that are allowed for barcode text and, unless any height is
            // allowed, also available in the native font. With anyHRTextHeight the allowed list is
            // intersected with itself, so every allowed size comes back.
            IFont f = GetBarcodeHRFontExample();
            int[] hrTextFontArrayAvailable = BarcodeElementModel.BarcodeHRTextFontPoint;
            if (!anyHRTextHeight)
            {
                // These sizes come back ascending from GetFontSizes. Otherwise the allowed list
                // keeps its own order.
                hrTextFontArrayAvailable = GetFontSizes(f.FontFaceName, FontTypeEnum.Native);
            }
            List<int> availableHeightList = new List<int>();
            for (int i = 0; i < hrTextFontArrayAvailable.Length; i++)
            {
                if (Array.IndexOf(BarcodeElementModel.BarcodeHRTextFontPoint, hrTextFontArrayAvailable[i]) >= 0)
                {
                    availableHeightList.Add(hrTextFontArrayAvailable[i]);
                }
            }

            return availableHeightList.ToArray();
        }

        /// <summary>
        /// CS10-1181/HMB-003, set barcode HR text font proper to text height
        /// </summary>
        /// <param name="iTextHeight"></param>
        /// <returns></returns>
        public int ValidateBarcodeHRHeight(int iTextHeight, bool anyHRTextHeight)
        {
            // Picks the largest allowed size not above iTextHeight, or the smallest size when all
            // are larger, and 0 when the list is empty. With sizes 8, 10, 12: 11 gives 10, 12
            // gives 12, 5 gives 8.
            int[] hrFontArray = GetBarcodeHRTextList(anyHRTextHeight);

            Array.Sort(hrFontArray);

            int heightMatched = 0;

            if (hrFontArray.Length > 0)
            {
                heightMatched = hrFontArray[0];
            }
            for (int i = 0; i < hrFontArray.Length; i++)
            {
                if (hrFontArray[i] > iTextHeight)
                {
                    break;
                }
                heightMatched = hrFontArray[i];
            }

            return heightMatched;
        }

        /// <summary>
        /// Looks the font up by file name, so it suits bitmap fonts; returns null when the file is
        /// unknown.
        /// </summary>
        public FontData CreateFontData(String fileName, FontTypeEnum fontType, int height)
        {
            IFont font = GetFont(fileName, fontType);
            return CreateFontData(font, height);
        }

        /// <summary>
        /// Wraps a font in a new FontData. Only TrueType fonts take the requested height, since
        /// each bitmap font has a fixed size. A null font gives null.
        /// </summary>
        public FontData CreateFontData(IFont font, int height)
        {
            FontData retStyle = null;
            if (font != null)
            {
                retStyle = new FontData();
                retStyle.Font = font;
                if (font.FontType == FontTypeEnum.TrueType)
                {
                    retStyle.Height = height;
                }
            }
            return retStyle;
        }

        /// <summary>
        /// Derives a FontData at a new height from an existing one. TrueType keeps the same font
        /// and sets Height; bitmap fonts switch to the font of the same face and type at that size.
        /// Returns null when that bitmap size does not exist. Other attributes come from
        /// font.Copy().
        /// </summary>
        public FontData CreateFontData(FontData font, int height)
        {
            FontData retStyle = null;
            if (font != null && font.Font != null)
            {
                IFont f = null;
                if (font.FontType == FontTypeEnum.TrueType)
                {
                    f = font.Font;
                }
                else
                {
                    f = GetFont(font.Font.FontFaceName, height, font.Font.FontType);
                }
                if (f != null)
                {
                    retStyle = font.Copy();
                    retStyle.Font = f;
                    if (font.FontType == FontTypeEnum.TrueType)
                    {
                        retStyle.Height = height;
                    }
                }
            }
            return retStyle;
        }

        /// <summary>
        /// Create a default truetype FontData. Size depends on proper to printhead jets from configuration.xml.
        /// </summary>
        /// <param name="jets">Printhead jet count.</param>
        /// <returns></returns>
        public FontData CreateDefaultTrueTypeFontData(int jets)
        {
            // Heads with up to 16 jets use their jet count as the height; anything above gets 32.
            // For example, 12 jets give 12 and 64 jets give 32.
            int height = jets <= 16 ? jets : 32;

            return CreateDefaultTrueTypeFontDataOfHeight(height);
        }

        public FontData CreateDefaultTrueTypeFontDataOfHeight(int height)
        {
            // Falls back to Courier when Arial is not loaded. With neither font present, the
            // result is null.
            IFont font = GetTrueTypeFont("Arial");
            if (font == null)
                font = GetTrueTypeFont("Courier");

            return CreateFontData(font, height);
        }

        /// <summary>
        /// Collects distinct file names of fonts of one type, or of all types for Unknown,
        /// comparing names without regard to case. The first spelling met is kept, and the result
        /// is sorted with the default culture-sensitive comparer.
        /// </summary>
        public List<string> GetFontFileNameList(FontTypeEnum type)
        {
            List<string> fileNames = new List<string>();

            for (int i = 0; i < _fontList.Count; i++)
            {
                if (_fontList[i].FontType == type || type == FontTypeEnum.Unknown)
                {
                    int j = 0;
                    for (; j < fileNames.Count; j++)
                    {
                        if (_fontList[i].FontFileName.Equals(fileNames[j], StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                    }
                    if (j == fileNames.Count)
                        fileNames.Add(_fontList[i].FontFileName);
                }
            }
            fileNames.Sort();
            return fileNames;
        }

        /// <summary>
        /// Unknown selects every type; fonts keep their catalogue order.
        /// </summary>
        public List<IFont> GetFontList(FontTypeEnum type)
        {
            List<IFont> list = new List<IFont>();

            for (int i = 0; i < _fontList.Count; i++)
            {
                if (_fontList[i].FontType == type || type == FontTypeEnum.Unknown)
                {
                    list.Add(_fontList[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Same de-duplication and sorting as GetFontFileNameList, applied to face names.
        /// </summary>
        public List<string> GetFontFaceNameList(FontTypeEnum type)
        {
            List<string> fileNames = new List<string>();

            for (int i = 0; i < _fontList.Count; i++)
            {
                if (_fontList[i].FontType == type || type == FontTypeEnum.Unknown)
                {
                    int j = 0;
                    for (; j < fileNames.Count; j++)
                    {
                        if (_fontList[i].FontFaceName.Equals(fileNames[j], StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                    }
                    if (j == fileNames.Count)
                        fileNames.Add(_fontList[i].FontFaceName);
                }
            }
            fileNames.Sort();
            return fileNames;
        }

        public List<TrueTypeFont> GetTrueTypeFontList()
        {
            List<TrueTypeFont> list = new List<TrueTypeFont>();

            foreach (IFont font in _fontList)
            {
                if(font.FontType == FontTypeEnum.TrueType)
                    list.Add(font as TrueTypeFont);
            }
            return list;
        }

        /// <summary>
        /// Returns the type of the first font whose face name matches, ignoring case, or Unknown
        /// when none matches. A face present under several types reports the type met first.
        /// </summary>
        public FontTypeEnum GetFontType(string fontFaceName)
        {
            for (int i = 0; i < _fontList.Count; i++)
            {
                if (fontFaceName.Equals(_fontList[i].FontFaceName, StringComparison.OrdinalIgnoreCase))
                {
                    return _fontList[i].FontType;
                }
            }
            return FontTypeEnum.Unknown;
        }

        public int[] GetFontSizes(IFont font)
        {
            return GetFontSizes(font.FontFaceName, font.FontType);
        }

        public int[] GetFontSizes(String fontFaceName, FontTypeEnum fontType)
        {
            return GetFontSizesFromFontList(_fontList, fontFaceName, fontType);
        }

        /// <summary>
        /// Collects native fonts, plus custom and user-defined ones unless nativeOnly is set. It
        /// keeps only bitmap fonts that pass three filters: pixel size no larger than jets when
        /// jets is positive, printer type contained in fontPrinterType unless that is None, and
        /// fixed width when fixedWidthOnly is set. For example, jets 16 drops a 24-pixel font.
        /// </summary>
        public List<IFont> GetBitmapFontListForPrinterType(FontPrinterTypeEnum fontPrinterType, bool nativeOnly, bool fixedWidthOnly, int jets /* ignored if <= 0 */)
        {
            List<IFont> fullList = this.GetFontList(FontTypeEnum.Native);

            if (!nativeOnly)
            {
                fullList.AddRange(this.GetFontList(FontTypeEnum.Custom));

                fullList.AddRange(this.GetFontList(FontTypeEnum.UserDefined));
            }

            List<IFont> outputList = new List<IFont>();
            BitmapFont bmpFont;
            foreach (IFont font in fullList)
            {
                bmpFont = font as BitmapFont;
                if (bmpFont != null)
                {
                    // Verify based on jets
                    if(jets > 0 && bmpFont.FontPixelSize > jets)
                    {
                        continue;
                    }

                    // Verify based on printer type
                    if (fontPrinterType != FontPrinterTypeEnum.None && !fontPrinterType.HasFlag(bmpFont.FontPrinterType))
                    {
                        continue;
                    }

                    // Verify based on fixed width condition
                    if (fixedWidthOnly && !bmpFont.IsFixedWidth)
                    {
                        continue;
                    }

                    outputList.Add(bmpFont);
                }
            }
            return outputList;
        }

        /// <summary>
        /// Counts the matches first to size the array, then fills it with FontNamedSize values and
        /// sorts them ascending; the size-stepping methods below rely on that order. Duplicate
        /// sizes stay, and an unknown face gives an empty array.
        /// </summary>
        public static int[] GetFontSizesFromFontList(List<IFont> fontList, String fontFaceName, FontTypeEnum fontType)
        {
            int i;
            int count = 0;
            
            // Get supported font sizes count
            for (i = 0; i < fontList.Count; i++) {
                if ((fontList[i].FontType == fontType || fontType == FontTypeEnum.Unknown) && fontFaceName.Equals(fontList[i].FontFaceName, StringComparison.OrdinalIgnoreCase)) {
                    count++;
                }
            }
            
            int[] sizes = new int[count];
            
            // Store supported font sizes
            count = 0;
            for (i = 0; i < fontList.Count; i++) {
                if ((fontList[i].FontType == fontType || fontType == FontTypeEnum.Unknown) && fontFaceName.Equals(fontList[i].FontFaceName, StringComparison.OrdinalIgnoreCase)) {
                    sizes[count++] = fontList[i].FontNamedSize;
                }
            }
            // Sort the font sizes
            Array.Sort(sizes);
            return sizes;
        }

        /// <summary>
        /// Standard TrueType heights offered for selection, built once. Every caller receives the
        /// same array instance.
        /// </summary>
        public static int[] TrueTypeFontHeightList {
            get {
                if (_trueTypeFontHeightArray == null) {
                    _trueTypeFontHeightArray = new int[] {
                        5, 6, 7, 8, /* CI-8655, EST-117, for HRTEXT in OJ use 8 usually */
                        10, 12,
                        14, 16, 18, 20, // eco-86 smaller sizes
                        24, 32, 40, 48,
                        56, 64, 72, 80,
                        96, 112, 128, 144, 160, 176,
                        192, 208, 224, 240,
                        256, 288, 320, 352,
                        382, // CS10-1184
                        400, 440, 
                        480, // CS9-634
                        500, // EST-853, EST-859
                        520, 560, 600, 640, 680, 720, 780, 840, 900, 960,
                        1024
                        }; // maximum value, CP1-302
                }
                return _trueTypeFontHeightArray;
            }
        }

        /// <summary>
        /// Get Font By FaceName and size
        /// </summary>
        public IFont GetFont(string fontFaceName, int namedSize, FontTypeEnum fontType)
        {
            // Returns the first font of the type whose face name matches, ignoring case, and whose
            // named size equals namedSize. TrueType fonts match on the name alone, so any size
            // finds them.
            IFont retVal;
            foreach (IFont f in _fontList)
            {
                retVal = f;
                if (retVal.FontType == fontType)
                {
                    if (retVal.FontFaceName.Equals(fontFaceName, StringComparison.OrdinalIgnoreCase))
                    {
                        /* CI-414
                         * Use the first match in _fontList.
                         */
                        if (retVal.FontNamedSize == namedSize || retVal.FontType == FontTypeEnum.TrueType)
                            return retVal;
                    }
                }
            }

            // exact match not found.
            // CP1-1146, Always match TrueType font by font face Family name, regardless of neutral name or English name
            if (fontType == FontTypeEnum.TrueType)
            {
                // The second pass compares a TrueType request with each family's name for language
                // 0 and for language 1033, the name LoadTrueTypeFont logs as English. A face can
                // therefore be found under either name.
                foreach (IFont f in _fontList)
                {
                    retVal = f;
                    if (retVal.FontType == FontTypeEnum.TrueType)
                    {
                        TrueTypeFont ttFont = retVal as TrueTypeFont;
                        if (fontFaceName.Equals(ttFont.Family.GetName(0), StringComparison.OrdinalIgnoreCase)
                            || fontFaceName.Equals(ttFont.Family.GetName(1033), StringComparison.OrdinalIgnoreCase))
                        {
                            return retVal;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get Font by filename, for Native and Custom font only since the function ignores size.
        /// </summary>
        public IFont GetFont(string fileName, FontTypeEnum fontType)
        {
            // Strips any folder from fileName and compares only the file name, ignoring case; the
            // first match of the given type wins.
            string fn = FileIOUtility.GetFileNameFromFullPath(fileName);
            foreach (IFont f in _fontList)
            {
                if (f.FontType == fontType
                    && f.FontFileName.Equals(fn, StringComparison.OrdinalIgnoreCase))
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Get Font by faceName, for Native and Custom font only since the function ignores size.
        /// </summary>
        public IFont GetFontByFaceName(string faceName, FontTypeEnum fontType)
        {
            // Size plays no part here, so for bitmap fonts the result is whichever size of that
            // face comes first in the catalogue.
            foreach (IFont f in _fontList)
            {
                if (f.FontType == fontType
                    && f.FontFaceName.Equals(faceName, StringComparison.OrdinalIgnoreCase))
                {
                    return f;
                }
            }
            return null;
        }

        public IFont GetTrueTypeFont(string faceName)
        {           
            // Size 0 does not matter, because TrueType matches ignore size; GetFont's family-name
            // fallback also applies.
            IFont retVal = GetFont(faceName, 0, FontTypeEnum.TrueType);

            return retVal;
        }

        /// <summary>
        /// TrueType heights drop by one, down to 5. Native fonts move to the largest available size
        /// below the current height, and other types stay put. With native sizes 8, 12, 16: 12
        /// gives 8, and 8 stays 8. When the height does not change, the same FontData instance is
        /// returned rather than a copy.
        /// </summary>
        public FontData GetFontDataOfPreviousSize(FontData font)
        {
            int height = font.Height;
            int[] fontSizeArray;

            if (font.FontType == FontTypeEnum.TrueType)
            {
                height--;
                if (height < 5) height = 5;
            }
            else if (font.FontType == FontTypeEnum.Native)
            {
                fontSizeArray = GetFontSizes(font.Font);

                for (int i = fontSizeArray.Length - 1; i >= 0; i--)
                {
                    if (fontSizeArray[i] < font.Height)
                    {
                        height = fontSizeArray[i];
                        break;
                    }
                }
            }
            FontData retFont = font;
            if (height != font.Height)
                retFont = CreateFontData(font, height);

            return retFont;
        }


        /// <summary>
        /// CI-18238, CP1-328 prepare the font for printhead test pattern
        /// </summary>
        /// <param name="font"></param>
        /// <param name="maxHeight">Usually printhead.Jet - 1 so Orion would see there is valid data reaching the latest nozzle from the printhead, else printhead don't work.</param>
        /// <returns></returns>
        public FontData GetTestFontDataForPrinthead(FontData font, int maxHeight)
        {
            int height = maxHeight; // default setting for ttf to use with printheadtest requirements, CI-18238
            int[] fontSizeArray;

            // TrueType takes maxHeight capped at 128. Native fonts take the largest size strictly
            // below maxHeight, or the smallest size when none is below. With sizes 7, 9, 16, 24:
            // maxHeight 16 gives 9 and maxHeight 5 gives 7.
            if (font.FontType == FontTypeEnum.TrueType)
            {
                if (height > 128) height = 128;

            }
            else if (font.FontType == FontTypeEnum.Native)
            {
                fontSizeArray = GetFontSizes(font.Font);
                // Starting from the smallest size guarantees a result even when every size reaches
                // maxHeight. An empty size list keeps the current height.
                height = fontSizeArray.Length > 0 ? fontSizeArray[0] : font.Height;

                for (int i = 0; i <  fontSizeArray.Length; i++)
                {
                    if(fontSizeArray[i] < maxHeight)
                    {
                        if(height < fontSizeArray[i]) height = fontSizeArray[i];
                    }
                }
            }
            FontData retFont = font;
            if (height != font.Height)
                retFont = CreateFontData(font, height);

            return retFont;

        }

        /// <summary>
        /// TrueType heights grow by one, up to 1024, the largest entry of TrueTypeFontHeightList.
        /// Native fonts move to the smallest size above the current one and stay put at the top
        /// size.
        /// </summary>
        public FontData GetFontDataOfNextSize(FontData font)
        {
            int height = font.Height;
            int[] fontSizeArray;

            if (font.FontType == FontTypeEnum.TrueType)
            {
                height++;
                if (height > 1024) height = 1024;
            }
            else if (font.FontType == FontTypeEnum.Native)
            {
                fontSizeArray = GetFontSizes(font.Font);

                for (int i = 0; i < fontSizeArray.Length; i++)
                {
                    if (fontSizeArray[i] > font.Height)
                    {
                        height = fontSizeArray[i];
                        break;
                    }
                }
            }
            FontData retFont = font;
            if (height != font.Height)
                retFont = CreateFontData(font, height);

            return retFont;
        }

        /// <summary>
        /// For bitmap types with noMoreThan, takes the largest size not above size. Otherwise it
        /// takes the nearest size, and a tie keeps the smaller one, because only a strictly smaller
        /// difference replaces it. With sizes 8, 12, 16: 10 gives 8 either way, 14 gives 12, and 5
        /// with noMoreThan finds nothing and takes 16. TrueType uses size directly, and Unknown
        /// keeps the input.
        /// </summary>
        public FontData GetFontDataOfClosestSize(FontData font, int size, bool noMoreThan)
        {
            int height = 0;
            int[] fontSizeArray;

            if (font.FontType != FontTypeEnum.TrueType && font.FontType != FontTypeEnum.Unknown)
            {
                fontSizeArray = GetFontSizes(font.Font);

                if (noMoreThan)
                {
                    for (int i = 0; i < fontSizeArray.Length; i++)
                    {
                        if (fontSizeArray[i] > size) break;
                        height = fontSizeArray[i];
                    }
                }
                else
                {
                    int diff = int.MaxValue;
                    for (int i = 0; i < fontSizeArray.Length; i++)
                    {
                        if (Math.Abs(fontSizeArray[i] - size) < diff)
                        {
                            height = fontSizeArray[i];
                            diff = Math.Abs(height - size);
                        }
                    }
                }

                // if not found return the biggest
                if (height == 0 && fontSizeArray.Length > 0)
                {
                    height = fontSizeArray[fontSizeArray.Length - 1];
                }
            }
            else if (font.FontType == FontTypeEnum.TrueType)
            {
                height = size;
            }
            FontData retFont = font;
            // A height of zero or below returns the input unchanged.
            if (height > 0 && height != font.Height)
                retFont = CreateFontData(font, height);

            return retFont;
        }

        /// <summary>
        /// Unlike the FontData overload, without noMoreThan this picks the smallest size at or
        /// above size, and its fallback is the smallest size, not the largest. With sizes 8, 12,
        /// 16: 10 gives 12, 20 gives 8, and 5 with noMoreThan gives 8. The font is swapped for that
        /// size's font; a failed lookup yields null and therefore a null FontData.
        /// </summary>
        public FontData GetFontDataOfClosestSize(IFont font, int size, bool noMoreThan)
        {
            IFont ofont = font;
            int psize = 0;

            if (font.FontType != FontTypeEnum.TrueType && font.FontType != FontTypeEnum.Unknown)
            {
                int[] fontSizeArray = GetFontSizes(font);

                if (noMoreThan)
                {
                    for (int i = 0; i < fontSizeArray.Length; i++)
                    {
                        if (fontSizeArray[i] > size) break;
                        psize = fontSizeArray[i];
                    }
                }
                else
                {
                    for (int i = 0; i < fontSizeArray.Length; i++)
                    {
                        if (fontSizeArray[i] >= size)
                        {
                            psize = fontSizeArray[i];
                            break;
                        }
                    }
                }

                // if not found return the smallest
                if (psize == 0 && fontSizeArray.Length > 0)
                {
                    psize = fontSizeArray[0];
                }

                if (psize != font.FontPixelSize)
                {
                    ofont = GetFont(font.FontFaceName, psize, font.FontType);
                }
            }
            else if (font.FontType == FontTypeEnum.TrueType)
            {
                psize = size;
            }

            // For Unknown types psize stays 0, and the original font is wrapped as it is.
            return CreateFontData(ofont, psize);
        }

        /// <summary>
        /// Load font
        /// </summary>
        /// <returns></returns>
        private IFont LoadFont(string fileName, FontTypeEnum fontType, int fontFormCount, PropertyList fontSizeMapper)
        {
            // Returns null when a font of the same type and file name is already in the catalogue
            // or when Initialize reports failure; LoadData skips the file in both cases. Only
            // Native, Custom and UserDefined fonts can be created here; any other type throws.
            IFont retfont = GetFont(fileName, fontType);
            if (retfont == null)
            {
                switch (fontType)
                {
                    case FontTypeEnum.Native:
                        retfont = new NativeFont();
                        break;
                    case FontTypeEnum.Custom:
                        retfont = new CustomFont();
                        break;
                    case FontTypeEnum.UserDefined:
                        retfont = new UserDefinedFont();
                        break;
                    default:
                        throw new InvalidOperationException("Not a valid font type.");
                }
                if (retfont.Initialize(fileName, fontFormCount, fontSizeMapper))
                {
                    return retfont;
                }
            }
            return null;
        }

       /// <summary>
       /// Adds a TrueTypeFont for each installed family that is not yet in the catalogue and whose
       /// file FreeType can locate. The English name is tried first, then the neutral name if it
       /// differs, each with the four combinations of the two boolean arguments; the first hit
       /// supplies the file name. Families already present by neutral name are skipped, so a second
       /// run adds nothing new.
       /// </summary>
       private bool LoadTrueTypeFont()
       {
           // Create the font collection
           System.Drawing.Text.InstalledFontCollection installedFonts = new System.Drawing.Text.InstalledFontCollection();
           bool fontFileLoaded = false;
           List<String> faceNameList = new List<string>();
           // Traverse all available font families
           foreach (System.Drawing.FontFamily family in installedFonts.Families)
           {
               String neuName = family.Name;
               String enuName = family.GetName(1033);
               
               // A family with no neutral name is checked under its English name instead.
               if (String.IsNullOrEmpty(neuName))
                   neuName = enuName;

               Host.LogRunningStatus("        Checking font - English name: " + enuName + " Neutral Name: "  + neuName, true);
               IFont ifFont = GetTrueTypeFont(neuName);
               if (ifFont != null) 
               {
                   continue;
               }

               faceNameList.Clear();
               if (!String.IsNullOrEmpty(enuName))
                   faceNameList.Add(enuName);
               if (!String.IsNullOrEmpty(neuName) && neuName != enuName)
                   faceNameList.Add(neuName);
               if (faceNameList.Count == 0)
               {
                   continue;
               }

               String fontFileName = String.Empty;
               foreach (String faceName in faceNameList)
               {
                   fontFileLoaded = FreeTypeAPI.ExistsTrueTypeFontFile(faceName, false, false, out fontFileName);
                   if (!fontFileLoaded)
                       fontFileLoaded = FreeTypeAPI.ExistsTrueTypeFontFile(faceName, true, false, out fontFileName);
                   if (!fontFileLoaded)
                       fontFileLoaded = FreeTypeAPI.ExistsTrueTypeFontFile(faceName, false, true, out fontFileName);
                   if (!fontFileLoaded)
                       fontFileLoaded = FreeTypeAPI.ExistsTrueTypeFontFile(faceName, true, true, out fontFileName);

                   if (fontFileLoaded)
                       break;
               }

               if (fontFileLoaded)
               {
                   TrueTypeFont font = new TrueTypeFont();
                   font.Family = family;
                   // The font joins the catalogue only when Initialize succeeds with the family
                   // name and the file found.
                   if (font.Initialize(family.Name, 1, fontFileName))
                   {
                       _fontList.Add(font);
                   }
                   Host.LogRunningStatus("        True Type font added - " + font.FontFaceName + " " + fontFileName, true);
               }
               else
               {
                   Host.LogRunningStatus("        Font file not found - " + family.Name, true);
               }
           }

           return true;
       }

        /// <summary>
        /// Writes each native font into folder as a dot matrix file, creating the folder first. For
        /// each font, the dot matrix for 'a' is requested before saving, and ClearCDMList runs
        /// afterwards. The first exception ends the loop and is shown on the main window, so the
        /// remaining fonts are not written.
        /// </summary>
        public void ConvertNativeFontToCompressedFormat(string folder)
        {
            FileIOUtility.CreateFolder(folder);
            string dir = FileIOUtility.NormalizeFolderName(folder);


            List<IFont> fl = GetFontList(FontTypeEnum.Native);
            try
            {

                for (int i = 0; i < fl.Count; i++)
                {
                    NativeFont nativeFont = fl[i] as NativeFont;
                    nativeFont.GetCharacterDotMatrix('a');
                    nativeFont.SaveNativeFontToDotMatrixFile(dir);
                    nativeFont.ClearCDMList();

                    Debug.Print(string.Format("{0}/{1} {2}   ({3})", i + 1, fl.Count, nativeFont.FontFileName, nativeFont.FontFaceName));
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(Host.MainWindow, ex.Message);
            }
        }
        #endregion
    }
}
