using System;
using System.Drawing;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// An installed TrueType font family. It has no fixed size: the height comes with the
    /// FontData that uses it, and text is drawn by the TrueType text generators, not from dot
    /// matrices.
    /// </summary>
    public class TrueTypeFont : IFont
    {
        private string _faceName = string.Empty;
        private string _fontFileFullName = string.Empty;

        public TrueTypeFont()
        {
            FontCharMapperId = string.Empty;
        }

        /// <summary>
        /// The installed family (GDI+).
        /// </summary>
        public FontFamily Family { get; set; }

        /// <summary>
        /// fontFile is the face name; parms the font file found for it.
        /// </summary>
        public bool Initialize(string fontFile, int fontFormCount, object parms)
        {
            _faceName = fontFile ?? string.Empty;
            _fontFileFullName = parms as string ?? string.Empty;
            if (Family == null && !string.IsNullOrEmpty(_faceName))
            {
                try { Family = new FontFamily(_faceName); }
                catch (ArgumentException) { return false; }
            }
            return !string.IsNullOrEmpty(_faceName);
        }

        public FontTypeEnum FontType
        {
            get { return FontTypeEnum.TrueType; }
        }

        public string FontFileFullName
        {
            get { return _fontFileFullName; }
        }

        public string FontFileName
        {
            get { return FileIOUtility.GetFileNameFromFullPath(_fontFileFullName); }
        }

        public string FontFaceName
        {
            get { return _faceName; }
        }

        public int FontNamedSize
        {
            get { return 0; }
        }

        public int FontPixelSize
        {
            get { return 0; }
        }

        public CharacterDotMatrix GetCharacterDotMatrix(char ch)
        {
            return null;
        }

        public CharacterDotMatrix GetCharacterDotMatrix(string text, int pos)
        {
            return null;
        }

        public string FontCharMapperId { get; set; }

        public bool IsRightToLeft { get; set; }

        public override bool Equals(object obj)
        {
            TrueTypeFont other = obj as TrueTypeFont;
            if (other == null) return false;
            return other == this || _faceName.Equals(other._faceName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return _faceName.ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return _faceName;
        }
    }
}
