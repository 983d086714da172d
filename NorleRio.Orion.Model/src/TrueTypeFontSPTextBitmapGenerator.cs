/*
 * Measures TrueType text and draws it into 1-bit bitmaps using GDI+ text shaping. Text is split
 * into lines at line breaks; for paragraph text the lines are also wrapped at spaces. Each line is
 * measured with a horizontal scale factor plus character spacing, and a box is derived from the
 * requested size and margins. The lines are drawn black on a white 24-bit bitmap, which is then
 * converted to 1 bit per pixel. Size calculation and drawing both go through MeasureLines, so a
 * size computed for layout matches what DrawLines puts on the bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Text;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Draws TrueType text with the system's text shaping (GDI+), for scripts whose characters
    /// join or reorder (Arabic, Hebrew, Indic, Thai). Same box rules as the bitmap font generator:
    /// a positive width/height is the box, a negative one the least size, 0 fits the text; margins
    /// are added around; lines are FontData.Height + lineSpace apart. widthX 0 means half width.
    /// </summary>
    public static class TrueTypeFontSPTextBitmapGenerator
    {
        static float WidthFactor(double widthX)
        {
            // A widthX of 0 or below becomes 0.5 (half width); any positive value is used as
            // given, so 1 keeps the natural width and 2 doubles it.
            return widthX <= 0 ? 0.5f : (float)widthX;
        }

        static StringFormat CreateFormat(string text)
        {
            // GenericTypographic is a shared static format, so it is cloned before flags are
            // added; each caller disposes its clone through a using block.
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            // MeasureTrailingSpaces makes trailing blanks count toward the width, and NoWrap keeps
            // each line on a single row so the measured width is the width of the whole line.
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            // The direction is chosen per line, so one right-to-left line in a mixed text does not
            // flip the others.
            if (TextBitmapGenerator.IsRightToLeftText(text)) format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            return format;
        }

        static string[] SplitLines(string text)
        {
            // "\r\n" is replaced first so that it counts as one break and not two; "a\r\nb\rc"
            // gives ["a","b","c"]. A null or empty text gives one empty line, never zero lines.
            return (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }

        static int MeasureLine(Graphics g, string line, Font font, StringFormat format, float widthFactor, int charSpace)
        {
            // An empty line has width 0 and is not measured, so it also gets no character spacing.
            if (line.Length == 0) return 0;
            SizeF s = g.MeasureString(line, font, PointF.Empty, format);
            // The shaped width is scaled, rounded up, and one charSpace is added per gap between
            // characters. A 40.3-wide five-character line with widthX 0.5 and charSpace 2 gives
            // ceil(20.15) + 2 * 4 = 21 + 8 = 29.
            return (int)Math.Ceiling(s.Width * widthFactor) + charSpace * (line.Length - 1);
        }

        static Size MeasureLines(string[] lines, FontData fontData, double widthX, int charSpace, int lineSpace, int[] lineWidths)
        {
            int width = 0;
            // The 1x1 bitmap exists only to provide a Graphics object for measuring.
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            using (Font font = fontData.CreateTrueTypeFont())
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    int w;
                    using (StringFormat format = CreateFormat(lines[i]))
                        w = MeasureLine(g, lines[i], font, format, WidthFactor(widthX), charSpace);
                    // lineWidths is optional; when it is given it must have one slot per line, and
                    // callers use it for per-line alignment and line info.
                    if (lineWidths != null) lineWidths[i] = w;
                    if (width < w) width = w;
                }
            }
            // Every line, empty ones included, takes the full font height. For example, 3 lines of
            // height 16 with lineSpace 4 give 48 + 8 = 56.
            int height = lines.Length * fontData.Height + (lines.Length - 1) * lineSpace;
            return new Size(width, Math.Max(height, 0));
        }

        public static Size CalculateMultiLineTextSize(string text, FontData fontData, int width, int height,
            ElementAlignmentEnum alignment, int widthX, int charSpace, int lineSpace, TextBitmapInfo textBitmapInfo)
        {
            string[] lines = SplitLines(text);
            int[] lineWidths = new int[lines.Length];
            Size size = MeasureLines(lines, fontData, widthX, charSpace, lineSpace, lineWidths);
            if (textBitmapInfo != null)
            {
                textBitmapInfo.Initialize(lines.Length);
                int pos = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    textBitmapInfo.LineStartPosition[i] = pos;
                    textBitmapInfo.LineEndPosition[i] = pos + lines[i].Length - 1;
                    textBitmapInfo.LineWidth[i] = lineWidths[i];
                    pos += lines[i].Length + 1;
                }
                textBitmapInfo.RightMostX = size.Width;
                textBitmapInfo.Width = size.Width;
                textBitmapInfo.Height = size.Height;
            }
            return size;
        }

        public static Bitmap GetMultiLineTextBitmapWithWdithXHeightX(string text, FontData fontData, int width, int height,
            ElementAlignmentEnum alignment, int widthX, int charSpace, int lineSpace,
            int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            return DrawLines(SplitLines(text), fontData, width, height, alignment, widthX, charSpace, lineSpace,
                leftMargin, topMargin, rightMargin, bottomMargin);
        }

        static Bitmap DrawLines(string[] lines, FontData fontData, int width, int height,
            ElementAlignmentEnum alignment, double widthX, int charSpace, int lineSpace,
            int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            if (fontData == null || fontData.Font == null || fontData.FontType != FontTypeEnum.TrueType)
                throw new Exception("Must be a TrueType font type.");
            int[] lineWidths = new int[lines.Length];
            Size textSize = MeasureLines(lines, fontData, widthX, charSpace, lineSpace, lineWidths);
            // A positive size is the box. A negative size is a minimum: with width -100, text 80
            // wide gives a box of 100 and text 120 wide gives 120. A size of 0 takes the text
            // size.
            int boxWidth = width > 0 ? width : (width < 0 ? Math.Max(textSize.Width, -width) : textSize.Width);
            int boxHeight = height > 0 ? height : (height < 0 ? Math.Max(textSize.Height, -height) : textSize.Height);
            int bmpWidth = boxWidth + leftMargin + rightMargin;
            int bmpHeight = boxHeight + topMargin + bottomMargin;
            // An empty text with no box and no margins has size 0, so null is returned instead of
            // a bitmap.
            if (bmpWidth <= 0 || bmpHeight <= 0) return null;

            // Only the whole block is placed vertically, and the middle offset uses integer
            // halving. Top alignments leave yStart at the top margin.
            int yStart = topMargin;
            if (alignment == ElementAlignmentEnum.MiddleLeft || alignment == ElementAlignmentEnum.MiddleCenter || alignment == ElementAlignmentEnum.MiddleRight || alignment == ElementAlignmentEnum.MiddleJustify)
                yStart += (boxHeight - textSize.Height) / 2;
            else if (alignment == ElementAlignmentEnum.BottomLeft || alignment == ElementAlignmentEnum.BottomCenter || alignment == ElementAlignmentEnum.BottomRight || alignment == ElementAlignmentEnum.BottomJustify)
                yStart += boxHeight - textSize.Height;

            float widthFactor = WidthFactor(widthX);
            using (Bitmap gray = new Bitmap(bmpWidth, bmpHeight, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(gray))
                using (Font font = fontData.CreateTrueTypeFont())
                {
                    g.Clear(Color.White);
                    // Single-bit grid-fit rendering draws without antialiasing, so the threshold
                    // of 128 used in the conversion below meets almost only pure black or white
                    // pixels.
                    g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // An empty line draws nothing but still takes its row, because y is
                        // computed from the line index.
                        if (lines[i].Length == 0) continue;
                        // Slack is negative when a line is wider than the box, which moves centred
                        // and right-aligned lines left past the box edge. Left and Justify
                        // alignments start at leftMargin.
                        int slack = boxWidth - lineWidths[i];
                        int x = leftMargin;
                        if (alignment == ElementAlignmentEnum.TopCenter || alignment == ElementAlignmentEnum.MiddleCenter || alignment == ElementAlignmentEnum.BottomCenter)
                            x += slack / 2;
                        else if (alignment == ElementAlignmentEnum.TopRight || alignment == ElementAlignmentEnum.MiddleRight || alignment == ElementAlignmentEnum.BottomRight)
                            x += slack;
                        int y = yStart + i * (fontData.Height + lineSpace);
                        using (StringFormat format = CreateFormat(lines[i]))
                        {
                            // The transform is reset for each line and applied as
                            // translate-then-scale, so widthFactor squeezes only around the line's
                            // own origin and never moves the origin.
                            g.ResetTransform();
                            g.TranslateTransform(x, y);
                            g.ScaleTransform(widthFactor, 1f);
                            if (charSpace == 0)
                                g.DrawString(lines[i], font, Brushes.Black, 0, 0, format);
                            else
                            {
                                // Character spacing: each character on its own, advanced by its width plus the space.
                                float cx = 0;
                                foreach (char ch in lines[i])
                                {
                                    string s = ch.ToString();
                                    g.DrawString(s, font, Brushes.Black, cx, 0, format);
                                    // The advance is in unscaled drawing units, so charSpace is
                                    // divided by widthFactor to make the gap charSpace pixels
                                    // after scaling: with factor 0.5 and charSpace 2, 4 units are
                                    // added, which come out as 2 pixels.
                                    cx += g.MeasureString(s, font, PointF.Empty, format).Width + charSpace / widthFactor;
                                }
                            }
                        }
                    }
                }
                // The conversion runs before the gray bitmap is disposed at the end of the using
                // block; the caller owns the returned 1-bit bitmap.
                return MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(gray, 128);
            }
        }

        /// <summary>
        /// Breaks the text into lines no wider than width (a width of 0 or less keeps the line
        /// breaks only), at spaces where it can.
        /// </summary>
        static string[] WrapText(string text, FontData fontData, int width, double widthX)
        {
            string[] paragraphs = SplitLines(text);
            // With no positive width, the explicit line breaks are the only breaks.
            if (width <= 0) return paragraphs;
            List<string> lines = new List<string>();
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            using (Font font = fontData.CreateTrueTypeFont())
            {
                float factor = WidthFactor(widthX);
                foreach (string p in paragraphs)
                {
                    // Splitting on single spaces turns runs of spaces into empty words, so the
                    // extra spaces are kept inside the line.
                    string[] words = p.Split(' ');
                    StringBuilder line = new StringBuilder();
                    foreach (string word in words)
                    {
                        string candidate = line.Length == 0 ? word : line + " " + word;
                        using (StringFormat format = CreateFormat(candidate))
                        {
                            // The line.Length check keeps a single word wider than the limit on a
                            // line of its own instead of producing an empty line. The measurement
                            // uses charSpace 0, so wrapping does not count character spacing.
                            if (line.Length > 0 && MeasureLine(g, candidate, font, format, factor, 0) > width)
                            {
                                lines.Add(line.ToString());
                                line.Clear();
                                line.Append(word);
                            }
                            else
                            {
                                line.Clear();
                                line.Append(candidate);
                            }
                        }
                    }
                    // Each paragraph always adds its last line, so an empty paragraph still gives
                    // one empty line.
                    lines.Add(line.ToString());
                }
            }
            return lines.ToArray();
        }

        public static Bitmap GetParaTextBitmapWithWidthX(string text, FontData fontData, int width, int height,
            ElementAlignmentEnum alignment, double widthX, int charSpace, int lineSpace,
            int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            // The same width is used both as the wrap limit and as the box, so a positive width
            // wraps the text inside the box.
            return DrawLines(WrapText(text, fontData, width, widthX), fontData, width, height, alignment, widthX, charSpace, lineSpace,
                leftMargin, topMargin, rightMargin, bottomMargin);
        }

        /// <summary>
        /// The largest height from minFont to maxFont (and not above the box) at which the wrapped
        /// text fits the box height; the font's own height when no box height is given.
        /// </summary>
        public static int CalcParaTextAutoFontHeight(string text, FontData fontData, int minFont, int maxFont, int width, int height,
            ElementAlignmentEnum alignment, double widthX)
        {
            if (height <= 0) return fontData.Height;
            // A missing minimum becomes 5. A missing maximum, or one taller than the box, becomes
            // the box height; with height 40 and maxFont 0, the heights 40, 39, ... are tried.
            if (minFont <= 0) minFont = 5;
            if (maxFont <= 0 || maxFont > height) maxFont = height;
            if (minFont > maxFont) return fontData.Height;
            // Heights are tried on trial, the result of fontData.Copy(), rather than by changing
            // fontData.Height.
            FontData trial = fontData.Copy();
            for (int h = maxFont; h > minFont; h--)
            {
                trial.Height = h;
                string[] lines = WrapText(text, trial, width, widthX);
                // The fit is checked with charSpace and lineSpace 0, against the box height only.
                if (MeasureLines(lines, trial, widthX, 0, 0, null).Height <= height) return h;
            }
            // The loop stops above minFont, so minFont is returned without being measured when no
            // larger height fits.
            return minFont;
        }
    }
}
