/*
 * Chooses which text rendering path handles a string and forwards measuring, automatic font sizing
 * and bitmap calls to it. TrueType fonts go to TrueTypeFontSPTextBitmapGenerator when the text
 * contains any character in the IsSpecialText ranges, and to FreeTypeTextBitmapGenerator
 * otherwise. Other font types go to BitmapFontTextBitmapGenerator, with the width scale turned
 * into an integer by ConvertToIntWidthX. TextBitmapInfo is the per-line layout record passed along
 * with size calculations.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Layout record whose per-line arrays are sized by Initialize. Size combines Width and Height.
    /// </summary>
    public class TextBitmapInfo 
    {
        internal int LineCount;
        internal int[] LineStartPosition;
        internal int[] LineEndPosition;
        internal int[] LineWidth;
        internal int LeftMostX;
        internal int RightMostX;
        internal int Width;
        internal int Height;

        /// <summary>
        /// Must run before the per-line arrays are used. Calling it again replaces the arrays and
        /// zeroes the extents, so earlier values are lost.
        /// </summary>
        internal void Initialize(int lineCount)
        {
            this.LineCount = lineCount;
            LineStartPosition = new int[lineCount];
            LineEndPosition = new int[lineCount];
            LineWidth = new int[lineCount];
            LeftMostX = 0;
            RightMostX = 0;
            Width = 0;
            Height = 0;
        }

        internal Size Size
        {
            get
            {
                return new Size(Width, Height);
            }
        }

    }

    public static class TextBitmapGenerator
    {
        /// <summary>
        /// Returns true as soon as any character falls in a listed range, and false for an empty
        /// string. Characters are checked one UTF-16 unit at a time, so surrogate pairs never
        /// match.
        /// </summary>
        public static bool IsRightToLeftText(string text)
        {
            foreach (char ch in text)
            {
                if(ch >= 0x0590 && ch <= 0x08FF) return true;    //Hebrew and Arabic (see http://www.unicode.org/charts/)
                if(ch >= 0x20A0 && ch <= 0x20CF) return true;    // Currency Symbols (Rial)
                if(ch >= 0xFB1D && ch <= 0xFDCF) return true;    // Hebrew and Arabic 
                if(ch >= 0xFDF0 && ch <= 0xFDFF) return true;    // Arabic Presentation Forms-A (ligatures)
                if(ch >= 0xFE70 && ch <= 0xFEFF) return true;    // Arabic Presentation Forms-B
            }
            return false;
        }

        /// <summary>
        /// Drives the routing in this class: any match sends TrueType text to
        /// TrueTypeFontSPTextBitmapGenerator. Unlike IsRightToLeftText, it also covers Indic, Thai,
        /// Lao, the zero-width joiners and the rupee sign, and it leaves out U+0700 to U+074F.
        /// </summary>
        public static bool IsSpecialText(string text)
        {
            foreach (char ch in text)
            {
                if (ch >= 0x0590 && ch <= 0x05FF) return true;    // Hebrew (see http://www.unicode.org/charts/)
                if (ch >= 0x0600 && ch <= 0x06FF) return true;    // Arabic
                if (ch >= 0x0750 && ch <= 0x077F) return true;    // Arabic Supplement
                if (ch >= 0x08A0 && ch <= 0x08FF) return true;    // Arabic Extended-A
                if (ch == 0x200C || ch == 0x200D || ch == 0x20B9) return true;    // Zero Width Non-Joiner/Joiner and Indian Rupee Sign
                if (ch >= 0x0900 && ch <= 0x0D7F) return true;    // Indic scripts
                if (ch >= 0x0E00 && ch <= 0x0E7F) return true;    // Thai
                if (ch >= 0x0E80 && ch <= 0x0EFF) return true;    // Lao
                if (ch >= 0xFB50 && ch <= 0xFDFF) return true;    // Arabic Presentation Forms-A
                if (ch >= 0xFE70 && ch <= 0xFEFF) return true;    // Arabic Presentation Forms-B
            }
            return false;
        }

        /// <summary>
        /// Turns a fractional width scale into an integer for the paths that take one. Values below
        /// 0 or above 10 give 1, and a value that rounds to 0.5 at one decimal gives 0. Anything
        /// else rounds to the nearest whole number using Math.Round's default to-even rule, so 0.2
        /// gives 0, 1.6 gives 2 and 2.5 gives 2.
        /// </summary>
        public static int ConvertToIntWidthX(double widthX)
        {
            if (widthX < 0 || widthX > 10) return 1;
            else if (Math.Abs(Math.Round(widthX, 1) - 0.5) < 0.01) return 0;
            else return (int)Math.Round(widthX, 0);
        }

        /// <summary>
        /// Only the FreeType path receives the fractional width scale together with the character
        /// spacing. The special-text path gets the integer scale and character spacing 0. The
        /// bitmap-font path gets the font object instead of the FontData.
        /// </summary>
        public static Bitmap GetMultiLineTextBitmapWithWdithXHeightX(string text, FontData fontData, int width, int height, 
            ElementAlignmentEnum alignment, double widthX, int charSpace, int lineSpace, 
            int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            IFont iFont = fontData.Font;
            if (iFont.FontType == FontTypeEnum.TrueType)
            {
                if (IsSpecialText(text))
                {
                    return TrueTypeFontSPTextBitmapGenerator.GetMultiLineTextBitmapWithWdithXHeightX(text, fontData, width, height, alignment, ConvertToIntWidthX(widthX), 0, lineSpace, 
                        leftMargin, topMargin, rightMargin, bottomMargin);
                }
                else return FreeTypeTextBitmapGenerator.GetMultiLineTextBitmapWithWdithXHeightX(text, fontData, width, height, alignment, widthX, charSpace, lineSpace, 
                    leftMargin, topMargin, rightMargin, bottomMargin);
            }
            else
            {
                return BitmapFontTextBitmapGenerator.GetMultiLineTextBitmapWithWdithXHeightX(text, iFont, width, height, alignment, ConvertToIntWidthX(widthX), charSpace, lineSpace, 
                    leftMargin, topMargin, rightMargin, bottomMargin);
            }
        }

        /// <summary>
        /// Measures with no fixed box: width and height are 0 and alignment is FitContent. The
        /// TextBitmapInfo passed down is created here and is not returned.
        /// </summary>
        public static Size CalculateMultiLineTextSize(string text, FontData fontData, double widthX, int charSpace, int lineSpace)
        {
            TextBitmapInfo textBitmapInfo = new TextBitmapInfo();
            return CalculateMultiLineTextSize(text, fontData, 0, 0, ElementAlignmentEnum.FitContent, widthX, charSpace, lineSpace, textBitmapInfo);
        }

        /// <summary>
        /// Same routing as the bitmap calls, but here the special-text path also receives the
        /// character spacing.
        /// </summary>
        private static Size CalculateMultiLineTextSize(string text, FontData fontData, int width, int height, 
            ElementAlignmentEnum alignment, double widthX, int charSpace, int lineSpace, 
            TextBitmapInfo textBitmapInfo)
        {
            IFont iFont = fontData.Font;
            if (iFont.FontType == FontTypeEnum.TrueType)
            {
                if (IsSpecialText(text))
                    return TrueTypeFontSPTextBitmapGenerator.CalculateMultiLineTextSize(text, fontData, width, height, alignment, ConvertToIntWidthX(widthX), charSpace, lineSpace, textBitmapInfo);
                else
                {
                    return FreeTypeTextBitmapGenerator.CalculateMultiLineTextSize(text, fontData, width, height, alignment, widthX, charSpace, lineSpace, textBitmapInfo);
                }
            }
            else
            {
                return BitmapFontTextBitmapGenerator.CalculateMultiLineTextSize(text, iFont, width, height, alignment, ConvertToIntWidthX(widthX), charSpace, lineSpace, textBitmapInfo);
            }
        }

        /// <summary>
        /// Gets a font height from the generator chosen by font type and text, passing both height
        /// bounds and the box size. The special-text path receives neither character nor line
        /// spacing. When the height is unchanged, the same FontData instance is returned; otherwise
        /// Host.FontManagerInstance creates one at the new height.
        /// </summary>
        public static FontData CalcParaTextAutoFontHeight(string text, FontData fontData, int minFont, int maxFont, int width, int height, ElementAlignmentEnum alignment, double widthX, int charSpace, int lineSpace)
        {
            int fontHeight = fontData.Height;
            if (fontData.Font.FontType == FontTypeEnum.TrueType)
            {
                if (IsSpecialText(text))
                    fontHeight = TrueTypeFontSPTextBitmapGenerator.CalcParaTextAutoFontHeight(text, fontData, minFont, maxFont, width, height, alignment, widthX);
                else
                    fontHeight = FreeTypeTextBitmapGenerator.CalcParaTextAutoFontHeight(text, fontData, minFont, maxFont, width, height, alignment, widthX, charSpace, lineSpace);
            }
            else
            {
                fontHeight = BitmapFontTextBitmapGenerator.CalcParaTextAutoFontHeight(text, fontData, minFont, maxFont, width, height, alignment, ConvertToIntWidthX(widthX), charSpace, lineSpace);
            }
            FontData info = fontData;
            if (fontHeight != fontData.Height)
            {
                info = Host.FontManagerInstance.CreateFontData(fontData, fontHeight);
            }
            return info;
        }


        /// <summary>
        /// The special-text path is called with character and line spacing 0 and the fractional
        /// width scale. The FreeType path uses its WidthXHeightX variant, and the bitmap-font path
        /// gets the integer scale.
        /// </summary>
        public static Bitmap GetParaTextBitmapWithWidthX(string text, FontData fontData, int width, int height, 
            ElementAlignmentEnum alignment, double widthX, int charSpace, int lineSpace, 
            int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            if (fontData.Font.FontType == FontTypeEnum.TrueType)
            {
                if (IsSpecialText(text)) 
                    return TrueTypeFontSPTextBitmapGenerator.GetParaTextBitmapWithWidthX(text, fontData, width, height, alignment, widthX, 0, 0, 
                        leftMargin, topMargin, rightMargin, bottomMargin);
                else return FreeTypeTextBitmapGenerator.GetParaTextBitmapWithWidthXHeightX(text, fontData, width, height, alignment, widthX, charSpace, lineSpace, 
                        leftMargin, topMargin, rightMargin, bottomMargin);
            }
            else
            {
                return BitmapFontTextBitmapGenerator.GetParaTextBitmapWithWidthX(text, fontData.Font, width, height, alignment, ConvertToIntWidthX(widthX), charSpace, lineSpace,
                    leftMargin, topMargin, rightMargin, bottomMargin);
            }
        }
    }
}
