using System;
using System.Drawing;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// A font as a message uses it: the font (a bitmap font of the printer or a TrueType font),
    /// the height in dots and the style. A message keeps its fonts in a list ("fonts" node, one
    /// "font" section per font, "index" = FontIndex); text elements name theirs by FontIndex.
    /// </summary>
    public class FontData
    {
        public static string PROP_SOURCE = "Source";
        public static string PROP_FILE = "File";
        public static string PROP_FACENAME = "Face Name";
        public static string PROP_HEIGHT = "Height";
        public static string PROP_BOLD = "Bold";
        public static string PROP_ITALIC = "Italic";
        public static string PROP_UNDERLINE = "Underline";
        public static string PROP_STRIKEOUT = "Strikeout";

        private IFont _font = null;
        private FontTypeEnum _fontType = FontTypeEnum.Unknown;
        private string _faceName = string.Empty;
        private string _fileName = string.Empty;
        private int _height = 0;

        public FontData()
        {
        }

        /// <summary>
        /// The font; setting it takes over its kind, face and file name.
        /// </summary>
        public IFont Font
        {
            get { return _font; }
            set
            {
                _font = value;
                if (_font != null)
                {
                    _fontType = _font.FontType;
                    _faceName = _font.FontFaceName;
                    _fileName = _font.FontFileName;
                    if (_height <= 0 && _fontType == FontTypeEnum.TrueType) _height = _font.FontPixelSize;
                }
            }
        }

        public FontTypeEnum FontType
        {
            get { return _font != null ? _font.FontType : _fontType; }
        }

        public string FaceName
        {
            get { return _font != null ? _font.FontFaceName : _faceName; }
        }

        public string FileName
        {
            get { return _font != null ? _font.FontFileName : _fileName; }
        }

        /// <summary>
        /// Text height in dots. A bitmap font has the height it was drawn at; a TrueType font the
        /// height set here.
        /// </summary>
        public int Height
        {
            get
            {
                if (_font != null && _font.FontType != FontTypeEnum.TrueType) return _font.FontPixelSize;
                return _height;
            }
            set { _height = value; }
        }

        /// <summary>
        /// Width of the widest character of a bitmap font in dots; 0 for TrueType.
        /// </summary>
        public int Width
        {
            get
            {
                BitmapFont bitmapFont = _font as BitmapFont;
                return bitmapFont != null ? bitmapFont.MaxCharWidth : 0;
            }
        }

        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikeout { get; set; }

        /// <summary>
        /// Number of the font in its message's font list, from 1.
        /// </summary>
        public int FontIndex { get; set; }

        public FontStyle GetFontStyle()
        {
            FontStyle style = FontStyle.Regular;
            if (Bold) style |= FontStyle.Bold;
            if (Italic) style |= FontStyle.Italic;
            if (Underline) style |= FontStyle.Underline;
            if (Strikeout) style |= FontStyle.Strikeout;
            return style;
        }

        /// <summary>
        /// Pixel (em) size of a TrueType font whose lines are Height dots high.
        /// </summary>
        public float GetTrueTypeFontPixelSize()
        {
            TrueTypeFont ttf = _font as TrueTypeFont;
            if (ttf != null && ttf.Family != null)
            {
                FontStyle style = GetFontStyle() & (FontStyle.Bold | FontStyle.Italic);
                if (!ttf.Family.IsStyleAvailable(style)) style = FontStyle.Regular;
                int em = ttf.Family.GetEmHeight(style);
                int line = ttf.Family.GetLineSpacing(style);
                if (em > 0 && line > 0) return (float)Height * em / line;
            }
            return Height;
        }

        /// <summary>
        /// A GDI+ font for the TrueType font at its pixel size; the caller disposes it.
        /// </summary>
        public Font CreateTrueTypeFont()
        {
            TrueTypeFont ttf = _font as TrueTypeFont;
            float size = GetTrueTypeFontPixelSize();
            if (size <= 0) size = 1;
            FontStyle style = GetFontStyle();
            if (ttf != null && ttf.Family != null)
            {
                if (!ttf.Family.IsStyleAvailable(style & (FontStyle.Bold | FontStyle.Italic))) style &= ~(FontStyle.Bold | FontStyle.Italic);
                return new Font(ttf.Family, size, style, GraphicsUnit.Pixel);
            }
            return new Font(FaceName, size, style, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Same font, height and style (the index is not compared).
        /// </summary>
        public bool IsSameFont(FontData other)
        {
            if (other == null) return false;
            if (other == this) return true;
            bool sameFont = (_font != null && other._font != null) ? _font.Equals(other._font)
                : (FontType == other.FontType
                   && string.Equals(FaceName, other.FaceName, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(FileName, other.FileName, StringComparison.OrdinalIgnoreCase));
            return sameFont && Height == other.Height && Bold == other.Bold && Italic == other.Italic
                && Underline == other.Underline && Strikeout == other.Strikeout;
        }

        public FontData Copy()
        {
            FontData f = new FontData();
            f._font = _font;
            f._fontType = _fontType;
            f._faceName = _faceName;
            f._fileName = _fileName;
            f._height = _height;
            f.Bold = Bold;
            f.Italic = Italic;
            f.Underline = Underline;
            f.Strikeout = Strikeout;
            f.FontIndex = FontIndex;
            return f;
        }

        /// <summary>
        /// Reads a saved font and looks the font up in the fonts installed (bitmap fonts by file,
        /// TrueType by face name); Font stays null when it is not there.
        /// </summary>
        public void LoadData(PropertyList properties)
        {
            int index;
            FontIndex = GeneralUtility.TryParseStringToInt32(properties.Id, out index) ? index : 0;
            FontTypeEnum type;
            if (!Enum.TryParse<FontTypeEnum>(properties.GetProperty(PROP_SOURCE, string.Empty), true, out type))
                type = FontTypeEnum.Unknown;
            _fontType = type;
            _fileName = properties.GetProperty(PROP_FILE, string.Empty);
            _faceName = properties.GetProperty(PROP_FACENAME, string.Empty);
            _height = properties.GetIntProperty(PROP_HEIGHT, 0);
            Bold = properties.GetBoolProperty(PROP_BOLD, false);
            Italic = properties.GetBoolProperty(PROP_ITALIC, false);
            Underline = properties.GetBoolProperty(PROP_UNDERLINE, false);
            Strikeout = properties.GetBoolProperty(PROP_STRIKEOUT, false);

            _font = null;
            FontManager manager = FontManager.GetInstance();
            if (type == FontTypeEnum.TrueType)
                _font = manager.GetTrueTypeFont(_faceName);
            else if (type != FontTypeEnum.Unknown)
            {
                _font = manager.GetFont(_fileName, type);
                if (_font == null && !string.IsNullOrEmpty(_faceName))
                    _font = manager.GetFont(_faceName, _height, type);
            }
        }

        public PropertyList SaveData()
        {
            PropertyList p = new PropertyList("font", "index");
            p.Id = FontIndex.ToString();
            p.SetProperty(PROP_SOURCE, FontType);
            p.SetProperty(PROP_FILE, FileName);
            p.SetProperty(PROP_FACENAME, FaceName);
            p.SetProperty(PROP_HEIGHT, Height);
            if (Bold) p.SetProperty(PROP_BOLD, true);
            if (Italic) p.SetProperty(PROP_ITALIC, true);
            if (Underline) p.SetProperty(PROP_UNDERLINE, true);
            if (Strikeout) p.SetProperty(PROP_STRIKEOUT, true);
            return p;
        }

        /// <summary>
        /// Name a font file gets in the printer's font folder: its own file name.
        /// </summary>
        public static string GenerateFontFileNameForPrinter(string fontFileName)
        {
            return FileIOUtility.GetFileNameFromFullPath(fontFileName ?? string.Empty);
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}", FaceName, Height);
        }
    }
}
