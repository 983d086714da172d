/*
 * Renders and measures TrueType text through the native wrapper in FreeTypeAPI. The four render
 * and measure methods each validate the font type, width factor and spacing, then fill an
 * Orion_Font from the FontData. When the font's char map reports a positive code page, they also
 * convert the text to that code page's character codes. The paragraph variants first turn <b>, <i>
 * and <u> tags into position arrays and compute per-character break flags on the stripped text.
 * Render calls copy the native 1-bit buffer into a Bitmap and free it, measure calls copy the
 * native line arrays into a caller-supplied TextBitmapInfo and free them, and
 * CalcParaTextAutoFontHeight calls CalculateParaTextSize repeatedly to search for a font height.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

namespace NorleRio.Orion.Model
{
    public class FreeTypeTextBitmapGenerator
    {
        /// <summary>
        /// Convert the unicode text to the character codes of the given code page.
        /// Code page 42 (symbol) maps the characters 33 - 255 into the 0xF000 range.
        /// Returns null if the text can't be converted.
        /// </summary>
        public static int[] ConvertUnicodeToCodePageCharset(string text, int codePage)
        {
            // Both branches make the array one longer than text, so the extra last entry stays 0.
            int[] codes = null;
            if (codePage == 42)
            {
                codes = new int[text.Length + 1];
                for (int i = 0; i < text.Length; i++)
                {
                    codes[i] = text[i];
                    // For the symbol code page, each char code from 33 to 255 moves up by 0xF000,
                    // so 'A' (65) becomes 0xF041, while codes of 32 and below or above 255 pass
                    // through unchanged.
                    if (codes[i] > 32 && codes[i] <= 255)
                        codes[i] += 0xF000;
                }
            }
            else
            {
                Encoding encoding = Encoding.GetEncoding(codePage);
                if (encoding != null)
                {
                    codes = new int[text.Length + 1];
                    try
                    {
                        for (int i = 0; i < text.Length; i++)
                        {
                            codes[i] = 0;
                            // Each UTF-16 char is encoded on its own, and its bytes are then
                            // packed into one int.
                            byte[] bytes = encoding.GetBytes(text.Substring(i, 1));
                            // On little-endian hosts the bytes are read back to front, which puts
                            // the first byte in the low bits: bytes 0x82, 0xA0 give 0xA082 here
                            // and 0x82A0 in the big-endian branch.
                            if (BitConverter.IsLittleEndian)
                            {
                                for (int j = bytes.Length - 1; j >= 0; j--)
                                    codes[i] = (codes[i] << 8) + bytes[j];
                            }
                            else
                            {
                                for (int j = 0; j < bytes.Length; j++)
                                    codes[i] = (codes[i] << 8) + bytes[j];
                            }
                        }
                    }
                    catch
                    {
                        // An exception for any char discards the whole array, so the callers pass
                        // null char codes on to the native call.
                        codes = null;
                    }
                }
            }

            return codes;
        }

        public static Bitmap GetMultiLineTextBitmapWithWdithXHeightX(
            string text,
            FontData fontData,
            int width,
            int height,
            ElementAlignmentEnum alignment,
            double widthX,
            int charSpace,
            int lineSpace,
            int leftMargin,
            int topMargin,
            int rightMargin,
            int bottomMargin)
        {
            // The four render and measure methods share these guards: a TrueType font, a width
            // factor from 0 to 10, and line and character spacing no more negative than the font
            // height, so with Height 24 a spacing of -24 passes and -25 throws.
            if (fontData.Font.FontType != FontTypeEnum.TrueType)
                throw new Exception("Must be a TrueType font type.");

            if (widthX < 0.0 || widthX > 10.0)
                throw new Exception("WidthX must be 0.1 ~ 10");

            if (lineSpace < -fontData.Height || charSpace < -fontData.Height)
                throw new Exception("Invalid font height or Line/Character space too large.");

            var orionFont = new FreeTypeAPI.Orion_Font();
            // SetOrionFontData fills the native font structure from the font data, spacing and
            // width factor, and that same structure then goes to the code page query and the
            // render call.
            FreeTypeAPI.SetOrionFontData(fontData, charSpace, lineSpace, widthX, ref orionFont);

            int[] charCodes = null;
            // Only a positive code page produces char codes to send alongside the text, and
            // otherwise charCodes stays null.
            int codePage = FreeTypeAPI.Orion_GetCodePageForCharMap(orionFont);
            if (codePage > 0)
                charCodes = ConvertUnicodeToCodePageCharset(text, codePage);

            FreeTypeAPI.FT_Bitmap ftBitmap = new FreeTypeAPI.FT_Bitmap();
            // Lays the text out in width x height with the four margins, using 32 (space) as the
            // fallback char; the native side fills ftBitmap with a buffer that is released below
            // with Orion_FreeMemory.
            int result = FreeTypeAPI.Orion_RenderText(
                text,
                charCodes,
                orionFont,
                width,
                height,
                (int)alignment,
                leftMargin, topMargin, rightMargin, bottomMargin, 32,
                ref ftBitmap
            );

            // Convert FreeType bitmap to .NET bitmap and free the memory
            Bitmap textBitmap = new Bitmap(ftBitmap.width, ftBitmap.rows, PixelFormat.Format1bppIndexed);
            // The 1 bpp Bitmap takes the native size, its bytes are fetched, the native rows are
            // copied over them and the bytes are written back. The copy is pitch * rows bytes, so
            // pitch 13 with 20 rows copies 260, which relies on the row stride equalling pitch as
            // the assert checks.
            Int32 hstride, stride;
            byte[] data = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(textBitmap, out hstride, out stride, -1);
            Debug.Assert(hstride == ftBitmap.pitch);
            Marshal.Copy(ftBitmap.buffer, data, 0, ftBitmap.pitch * ftBitmap.rows);
            // Freed only after Marshal.Copy has read the buffer.
            FreeTypeAPI.Orion_FreeMemory(ftBitmap.buffer);
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(textBitmap, data);

            return textBitmap;
        }

        /// <summary>
        /// Measures without margins, using the same preparation as the multi-line renderer, then
        /// fills the caller's textBitmapInfo and returns its Size.
        /// </summary>
        public static Size CalculateMultiLineTextSize(
            string text,
            FontData fontData,
            int width,
            int height,
            ElementAlignmentEnum alignment,
            double widthX,
            int charSpace,
            int lineSpace,
            TextBitmapInfo textBitmapInfo)
        {
            if (fontData.Font.FontType != FontTypeEnum.TrueType)
                throw new Exception("Must be a TrueType font type.");

            if (widthX < 0.0 || widthX > 10.0)
                throw new Exception("WidthX must be 0.1 ~ 10");

            if (lineSpace < -fontData.Height || charSpace < -fontData.Height)
                throw new Exception("Line/Character space too large.");

            var orionFont = new FreeTypeAPI.Orion_Font();
            FreeTypeAPI.SetOrionFontData(fontData, charSpace, lineSpace, widthX, ref orionFont);

            int[] charCodes = null;
            int codePage = FreeTypeAPI.Orion_GetCodePageForCharMap(orionFont);
            if (codePage > 0)
                charCodes = ConvertUnicodeToCodePageCharset(text, codePage);

            FreeTypeAPI.Orion_Text_Info textInfo = new FreeTypeAPI.Orion_Text_Info();
            // The native call allocates three per-line arrays in textInfo. They are copied into
            // textBitmapInfo first and freed right after, so the conversion must come before the
            // three Orion_FreeMemory calls.
            int result = FreeTypeAPI.Orion_CalculateTextSize(
                    text,
                    charCodes,
                    orionFont,
                    width,
                    height,
                    (int)alignment,
                    ref textInfo
                );

            FreeTypeTextInfoToTextBitmapInfo(textInfo, textBitmapInfo);
            FreeTypeAPI.Orion_FreeMemory(textInfo.line_start_pos);
            FreeTypeAPI.Orion_FreeMemory(textInfo.line_end_pos);
            FreeTypeAPI.Orion_FreeMemory(textInfo.line_width);

            return textBitmapInfo.Size;
        }

        /// <summary>
        /// Works like the multi-line renderer, but inline &lt;b&gt;, &lt;i&gt; and &lt;u&gt; tags
        /// become position arrays and a break flag is sent for each character.
        /// </summary>
        public static Bitmap GetParaTextBitmapWithWidthXHeightX(
            string text,
            FontData fontData,
            int width,
            int height,
            ElementAlignmentEnum alignment,
            double widthX,
            int charSpace,
            int lineSpace,
            int leftMargin,
            int topMargin,
            int rightMargin,
            int bottomMargin)
        {
            if (fontData.Font.FontType != FontTypeEnum.TrueType)
                throw new Exception("Must be a TrueType font type.");

            if (widthX < 0.0 || widthX > 10.0)
                throw new Exception("WidthX must be 0.1 ~ 10");

            if (lineSpace < -fontData.Height || charSpace < -fontData.Height)
                throw new Exception("Line/Character space too large.");

            var orionFont = new FreeTypeAPI.Orion_Font();
            FreeTypeAPI.SetOrionFontData(fontData, charSpace, lineSpace, widthX, ref orionFont);

            int[] boldPositions, italicPositions, underlinePositions;
            // Everything after this works on newText, the tag-free text, so the char codes, break
            // flags and format positions all index the same string.
            string newText = ProcessInlineFormatForText(text, out boldPositions, out italicPositions, out underlinePositions);

            int[] charCodes = null;
            int codePage = FreeTypeAPI.Orion_GetCodePageForCharMap(orionFont);
            if (codePage > 0)
                charCodes = ConvertUnicodeToCodePageCharset(newText, codePage);

            // Holds one flag byte per char of newText, built by GenerateTextBreakableFlags.
            byte[] breakableFlags = GenerateTextBreakableFlags(newText, fontData.Font);

            FreeTypeAPI.FT_Bitmap ftBitmap = new FreeTypeAPI.FT_Bitmap();
            int result = FreeTypeAPI.Orion_RenderParaText(
                newText,
                charCodes,
                breakableFlags,
                boldPositions,
                italicPositions,
                underlinePositions,
                orionFont,
                width,
                height,
                (int)alignment,
                leftMargin, topMargin, rightMargin, bottomMargin, 32, // Hardcoded default fallback char "space"
                ref ftBitmap
            );

            // Convert FreeType bitmap to .NET bitmap and free the memory
            Bitmap textBitmap = new Bitmap(ftBitmap.width, ftBitmap.rows, PixelFormat.Format1bppIndexed);
            Int32 hstride, stride;
            byte[] data = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(textBitmap, out hstride, out stride, -1);
            Debug.Assert(hstride == ftBitmap.pitch);
            Marshal.Copy(ftBitmap.buffer, data, 0, ftBitmap.pitch * ftBitmap.rows);
            FreeTypeAPI.Orion_FreeMemory(ftBitmap.buffer);
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(textBitmap, data);

            return textBitmap;
        }

        /// <summary>
        /// Measuring counterpart of GetParaTextBitmapWithWidthXHeightX; it takes no margins but
        /// repeats the same tag stripping, code page conversion and break flags.
        /// </summary>
        public static Size CalculateParaTextSize(
            string text,
            FontData fontData,
            int width,
            int height,
            ElementAlignmentEnum alignment,
            double widthX,
            int charSpace,
            int lineSpace,
            TextBitmapInfo textBitmapInfo)
        {
            if (fontData.Font.FontType != FontTypeEnum.TrueType)
                throw new Exception("Must be a TrueType font type.");

            if (widthX < 0.0 || widthX > 10.0)
                throw new Exception("WidthX must be 0.1 ~ 10");

            if (lineSpace < -fontData.Height || charSpace < -fontData.Height)
                throw new Exception("Line/Character space too large.");

            var orionFont = new FreeTypeAPI.Orion_Font();
            FreeTypeAPI.SetOrionFontData(fontData, charSpace, lineSpace, widthX, ref orionFont);

            int[] boldPositions, italicPositions, underlinePositions;
            string newText = ProcessInlineFormatForText(text, out boldPositions, out italicPositions, out underlinePositions);

            int[] charCodes = null;
            int codePage = FreeTypeAPI.Orion_GetCodePageForCharMap(orionFont);
            if (codePage > 0)
                charCodes = ConvertUnicodeToCodePageCharset(newText, codePage);

            byte[] breakableFlags = GenerateTextBreakableFlags(newText, fontData.Font);

            FreeTypeAPI.Orion_Text_Info textInfo = new FreeTypeAPI.Orion_Text_Info();
            int result = FreeTypeAPI.Orion_CalculateParaTextSize(
                    newText,
                    charCodes,
                    breakableFlags,
                    boldPositions,
                    italicPositions,
                    underlinePositions,
                    orionFont,
                    width,
                    height,
                    (int)alignment,
                    ref textInfo
                );

            // Copies the native line data and then frees the three native arrays, in the same
            // order as CalculateMultiLineTextSize.
            FreeTypeTextInfoToTextBitmapInfo(textInfo, textBitmapInfo);
            FreeTypeAPI.Orion_FreeMemory(textInfo.line_start_pos);
            FreeTypeAPI.Orion_FreeMemory(textInfo.line_end_pos);
            FreeTypeAPI.Orion_FreeMemory(textInfo.line_width);

            return textBitmapInfo.Size;
        }

        /// <summary>
        /// Process the text containing HTML tags (only supports Bold, Italic, and Underline),
        /// and produce the text with tags removed.
        /// </summary>
        private static string ProcessInlineFormatForText(string text, out int[] boldPositions, out int[] italicPositions, out int[] underlinePositions)
        {
            // Each list holds start and end pairs of indices into the stripped text, with the end
            // inclusive, followed by a final -1. A list stays null when no tag of its kind was
            // recorded.
            boldPositions = null;
            italicPositions = null;
            underlinePositions = null;

            string newText = text;
            List<int> bold = new List<int>();
            List<int> italic = new List<int>();
            List<int> underline = new List<int>();
            // Tags are parsed only when an opening <b>, <i> or <u> appears, in either case; text
            // with only closing tags, or no tags, comes back unchanged.
            if (text.IndexOf("<b>", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                text.IndexOf("<i>", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                text.IndexOf("<u>", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                var output = new StringBuilder();
                int p;
                // Example: "A<b>bc</b>d" gives newText "Abcd" and boldPositions {1, 2, -1}. The
                // opening tag records start 1 (the output length so far) plus a 0 placeholder, and
                // the closing tag replaces the placeholder with output length 3 minus 1.
                for (int i = 0; i < text.Length; )
                {
                    p = text.IndexOf('<', i);
                    if (p < 0)
                    {
                        // With no further '<', the rest is copied and the loop ends.
                        output.Append(text.Substring(i));
                        i = text.Length;
                    }
                    else
                    {
                        if (p > i)
                        {
                            output.Append(text.Substring(i, p - i));
                            i = p;
                        }

                        char s;
                        // Handles a three-char tag such as <b>; any letter other than b, i or u
                        // keeps the tag as literal text.
                        if (p + 2 < text.Length && text[p + 2] == '>')
                        {
                            s = text[p + 1];
                            if (s == 'b' || s == 'B')
                            {
                                // A new run starts only when no run is open, meaning the last
                                // entry is not the 0 placeholder, so a repeated <b> inside an open
                                // run is dropped.
                                if (bold.Count == 0 || bold[bold.Count - 1] > 0)
                                {
                                    bold.Add(output.Length);
                                    bold.Add(0);
                                }
                            }
                            else if (s == 'i' || s == 'I')
                            {
                                if (italic.Count == 0 || italic[italic.Count - 1] > 0)
                                {
                                    italic.Add(output.Length);
                                    italic.Add(0);
                                }
                            }
                            else if (s == 'u' || s == 'U')
                            {
                                if (underline.Count == 0 || underline[underline.Count - 1] > 0)
                                {
                                    underline.Add(output.Length);
                                    underline.Add(0);
                                }
                            }
                            else
                            {
                                output.Append(text.Substring(p, 3));
                            }

                            i += 3;
                        }
                        else if (p + 3 < text.Length && text[p + 1] == '/' && text[p + 3] == '>')
                        {
                            // Handles a four-char closing tag such as </b>, which sets the open
                            // run's end to the index of the last char written. A closing tag with
                            // no open run is dropped and adds no output.
                            s = text[p + 2];
                            if (s == 'b' || s == 'B')
                            {
                                if (bold.Count > 0 && bold[bold.Count - 1] == 0)
                                {
                                    bold[bold.Count - 1] = output.Length - 1;
                                }
                            }
                            else if (s == 'i' || s == 'I')
                            {
                                if (italic.Count > 0 && italic[italic.Count - 1] == 0)
                                {
                                    italic[italic.Count - 1] = output.Length - 1;
                                }
                            }
                            else if (s == 'u' || s == 'U')
                            {
                                if (underline.Count > 0 && underline[underline.Count - 1] == 0)
                                {
                                    underline[underline.Count - 1] = output.Length - 1;
                                }
                            }
                            else
                            {
                                output.Append(text.Substring(p, 4));
                            }

                            i += 4;
                        }
                        else
                        {
                            // A '<' that starts neither pattern is copied as a single char, and
                            // scanning resumes after it.
                            output.Append(text[p]);
                            i++;
                        }
                    }
                }

                newText = output.ToString();
            }

            // The -1 ends each list, and a run still open at this point keeps 0 as its end.
            if (bold.Count > 0)
            {
                bold.Add(-1);
                boldPositions = bold.ToArray();
            }
            if (italic.Count > 0)
            {
                italic.Add(-1);
                italicPositions = italic.ToArray();
            }
            if (underline.Count > 0)
            {
                underline.Add(-1);
                underlinePositions = underline.ToArray();
            }

            return newText;
        }

        /// <summary>
        /// Calculate the paragraph text's auto font height. The font height is only calculate from the range of
        /// minFont - maxFont (inclusive). The result will try to choose a font height that bests fit the height.
        /// 
        /// If the text can't fit height even the max font height, the returned font height is maxFont.
        /// If the text can't fit height even the min font height, the returned font height is minFont.
        /// </summary>
        /// 
        /// <returns>Calculated font height</returns>
        public static int CalcParaTextAutoFontHeight(
            string text,
            FontData fontData,
            int minFont,
            int maxFont,
            int width,
            int height,
            ElementAlignmentEnum alignment,
            double widthX,
            int charSpace,
            int lineSpace)
        {
            // Sanity checks
            if (height == 0)
                return fontData.Height;

            // A fixed range returns that height without measuring, and a reversed or non-positive
            // range returns the font's current height.
            if (minFont == maxFont && minFont > 0)
                return minFont;

            if (minFont > maxFont || (minFont == maxFont && minFont <= 0))
            {
                return fontData.Height;
            }

            // Simple binary search
            FontData testFont = fontData.Copy();
            Dictionary<int, int> fontTests = new Dictionary<int, int>(); // <font height, text height>, if text height < 0, (-text height) = real text height, but too big to fit
            int targetHeight = height; // target height
            int minFontHeight = minFont;
            // For example, maxFont 80 with height 50 starts the search at 50.
            int maxFontHeight = maxFont < targetHeight ? maxFont : targetHeight; // no need to query any font height bigger than targetHeight

            testFont.Height = maxFontHeight;
            TextBitmapInfo textBitmapInfo = new TextBitmapInfo();
            // Measures the text with no height limit and compares the result with targetHeight
            // here; if the largest candidate already fits, it is returned at once.
            Size size = CalculateParaTextSize(text, testFont, width, 0, alignment, widthX, charSpace, lineSpace, textBitmapInfo);
            if (size.Height <= targetHeight)
                return maxFontHeight;

            // At this point the max height is known to be too tall, so its entry is stored
            // negated.
            fontTests.Add(maxFontHeight, size.Height > targetHeight ? -size.Height : size.Height);

            testFont.Height = minFontHeight;
            size = CalculateParaTextSize(text, testFont, width, 0, alignment, widthX, charSpace, lineSpace, textBitmapInfo);
            // If even the min height reaches or passes the target, min is returned, including on
            // an exact fit. Past this check, min's entry is stored as a positive text height.
            if (size.Height >= targetHeight)
                return minFontHeight;

            fontTests.Add(minFontHeight, size.Height > targetHeight ? -size.Height : size.Height);


            int fontHeight;
            while (true)
            {
                // The midpoint uses Math.Round's default round-half-to-even, so 10 and 15 give
                // 12.5 → 12, 11 and 12 give 11.5 → 12, and 10 and 11 give 10.5 → 10.
                fontHeight = (int)Math.Round((minFontHeight + maxFontHeight) / 2.0f);
                if (fontHeight > maxFontHeight)
                    fontHeight = maxFontHeight;

                // When the midpoint lands on a bound that was already measured, the range cannot
                // shrink. Landing on the fitting min (positive entry) ends the search at min, and
                // landing on the too-tall max also returns min.
                if ((fontHeight == minFontHeight || fontHeight == maxFontHeight) && fontTests.ContainsKey(fontHeight))
                {
                    // Guaranteed text can't fit height
                    if (fontTests[fontHeight] > 0)
                        break;

                    // went here means fontTests[fontHeight] < 0, which means the actual text height is too big to fit, but minFont:-x is a possibility,
                    // but how do we go down further having tested minFont already? We need to calc the actual text height without targeting "height"
                    if (fontTests.ContainsKey(minFontHeight) && fontTests.ContainsKey(maxFontHeight) && fontTests[maxFontHeight] < 0)
                    {
                        fontHeight = minFontHeight;
                        break;
                    }
                }

                testFont.Height = fontHeight;
                // Example of the 1/24 rule below: target 100, font 48 and text 102 give 2 * 24 /
                // 48 = 1, so 48 is accepted although the text is 2 px taller. An exact match gives
                // 0 and also stops the search.
                size = CalculateParaTextSize(text, testFont, width, 0, alignment, widthX, charSpace, lineSpace, textBitmapInfo);


                // 1/24 rule: very close to target height, assume 1/24 rounding causes the difference but the font actually fits
                if (Math.Abs(size.Height - targetHeight) * 24.0f / fontHeight <= 1.0f)
                    break;

                // Otherwise the tested height becomes the new upper bound if the text is too tall,
                // or the new lower bound if it fits, and it is recorded in fontTests only once.
                if (size.Height > targetHeight)
                {
                    if (!fontTests.ContainsKey(fontHeight))
                        fontTests.Add(fontHeight, -size.Height);
                    maxFontHeight = fontHeight;
                }
                else if (size.Height < targetHeight)
                {
                    if (!fontTests.ContainsKey(fontHeight))
                        fontTests.Add(fontHeight, size.Height);
                    minFontHeight = fontHeight;
                }
            }

            // The result is either the min bound from one of the break points or the last midpoint
            // that measured within 1/24 of the target.
            return fontHeight;
        }

        internal static byte[] GenerateTextBreakableFlags(string text, IFont font)
        {
            // Bit 1 marks a char as breakable and bit 2 as a word break char, both as judged by
            // BitmapFontTextBitmapGenerator, so a char that is both gets 3 and one that is neither
            // gets 0.
            byte[] flags = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                flags[i] = 0;
                if (BitmapFontTextBitmapGenerator.isBreakableCharacter(font, text, i))
                    flags[i] |= 1;
                if (BitmapFontTextBitmapGenerator.isWordBreakCharacter(font, text, i))
                    flags[i] |= 2;
            }

            return flags;
        }

        internal static void FreeTypeTextInfoToTextBitmapInfo(FreeTypeAPI.Orion_Text_Info textInfo, TextBitmapInfo textBitmapInfo)
        {
            // Copies line_count entries from each of the three native arrays into new managed
            // arrays. The callers free the native arrays after this returns, so this copy must run
            // first.
            int lineCount = textInfo.line_count;
            textBitmapInfo.LineCount = lineCount;
            textBitmapInfo.LineStartPosition = new int[lineCount];
            textBitmapInfo.LineEndPosition = new int[lineCount];
            textBitmapInfo.LineWidth = new int[lineCount];
            Marshal.Copy(textInfo.line_start_pos, textBitmapInfo.LineStartPosition, 0, lineCount);
            Marshal.Copy(textInfo.line_end_pos, textBitmapInfo.LineEndPosition, 0, lineCount);
            Marshal.Copy(textInfo.line_width, textBitmapInfo.LineWidth, 0, lineCount);
            // The extents and the overall width and height are plain values and are copied
            // directly.
            textBitmapInfo.LeftMostX = textInfo.left_most_x;
            textBitmapInfo.RightMostX = textInfo.right_most_x;
            textBitmapInfo.Width = textInfo.width;
            textBitmapInfo.Height = textInfo.height;
        }
    }
}
