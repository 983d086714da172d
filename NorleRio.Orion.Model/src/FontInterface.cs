namespace NorleRio.Orion.Model
{
    using NorleRio.Orion.Utility;
    using System;
    using System.Drawing;

    /// <summary>
    /// Unknown is -1, so default(FontTypeEnum) is Native.
    /// </summary>
    public enum FontTypeEnum
    {
        Unknown = -1,
        Native = 0,
        Custom = 1,
        TrueType = 2,
        UserDefined = 3
    }

    /// <summary>
    /// Isolated to Final are contiguous 0–3, so a form can index a four-entry array directly; rule
    /// out Unknown (-1) first.
    /// </summary>
    public enum FontFormIndexEnum
    {
        Unknown = -1,
        Isolated = 0,
        Initial = 1,
        Medial = 2,
        Final = 3
    }

    /// <summary>
    /// A font usable by both printer types carries DODFont | PZFont, which is 0x3; test with a
    /// mask, not equality.
    /// </summary>
    [Flags]
    public enum FontPrinterTypeEnum
    {
        None = 0,
        DODFont = 0x1,
        PZFont = 0x2
    }

    /// <summary>
    /// Each value is a single bit, but without [Flags] a combined value such as 12 has no named
    /// member and prints as a number.
    /// </summary>
    public enum TrueTypeFontEmbeddablityEnum
    {
        Installable = 0,
        Restrict = 2,
        PrintAndPreview = 4,
        Editable = 8
    }

    /// <summary>
    /// IFont is an interface for print fonts.
    /// </summary>
    public interface IFont
    {
        /// <summary>
        /// Reports its outcome as a bool; check it before relying on the other members.
        /// </summary>
        bool Initialize(string fontFile, int fontFormCount, object parms);

        /// <summary>
        /// font type: Native, Custom, TrueType or UserDefined.
        /// </summary>
        FontTypeEnum FontType { get; }

        /// <summary>
        /// Font file name with full path.
        /// </summary>
        string FontFileFullName { get; }

        /// <summary>
        /// Font file name without path.
        /// </summary>
        string FontFileName { get; }

        string FontFaceName { get; }

        /// <summary>
        /// For native font, (wide) storke font height in bits;
        /// for true type font, the size in points at 72 points per inch.
        /// Note: for custom font (cannot be used by PrintBar), negative number.
        /// Example: GKTOMA got a named size 14 for its 2 stroke style (2_STROKE_X). 
        /// </summary>
        int FontNamedSize { get; }

        /// <summary>
        /// For native font, (wide) storke font height in bits;
        /// for true type font, the size in points at 96 points per inch.
        /// Note: for custom font (cannot be used by PrintBar), negative number.
        /// Example: GKTOMA got a named size 14 for its 2 stroke style. 
        /// For current Orion message editing & rendering, it is normalized to full (wide) storke.
        /// So the pixel size would be 28.
        /// </summary>
        int FontPixelSize { get; }

        /// <summary>
        /// Get font character dot-matrix for a specific printable char.
        /// </summary>
        CharacterDotMatrix GetCharacterDotMatrix(char ch);

        /// <summary>
        /// Get font character dot-matrix in specified position.
        /// The specified position is the index of character in a string.
        /// The overload method with only character parameter assume it is not affected by bi-di. 
        /// </summary>
        CharacterDotMatrix GetCharacterDotMatrix(string text, int pos);

        /// <summary>
        /// Settable, unlike the file and size properties, so the mapping can change after
        /// Initialize.
        /// </summary>
        string FontCharMapperId { get; set; }

        /// <summary>
        /// Indicates whether a-z char maps to alef-ya char.
        /// </summary>
        bool IsRightToLeft { get; set; }
    }
}
