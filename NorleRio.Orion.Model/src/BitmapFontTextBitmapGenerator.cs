/*
 * Renders text in dot-matrix bitmap fonts into 1-bit-per-pixel bitmaps and measures how much space
 * such text needs. Each renderer first calls CalculateMultiLineTextSize, which splits the text
 * into lines at '\n' and '\r' and fills a TextBitmapInfo with line spans, line widths and the left
 * overhang. The renderer then sizes the bitmap, places each line by alignment and stamps glyph dot
 * matrices into a byte buffer that MonoBitmapDotMatrixHelper takes from the bitmap and writes back
 * to it. The paragraph entry points first run BitmapFontAutoWrapText, which joins soft wraps with
 * '\r' and hard breaks with '\n', and the justifying renderer uses that difference so
 * paragraph-ending lines are not stretched. CalcParaTextAutoFontHeight searches the offered font
 * sizes for one whose wrapped text best fills a given height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace NorleRio.Orion.Model
{
	public static class BitmapFontTextBitmapGenerator
	{
        /// <summary>
        /// Get the bounding size of the single line text without any wrapping.
        /// </summary>
        private static Size GetSingleLineTextSize(string text, IFont font)
        {
            // Gives the same result as CalculateSingleLineTextSize: the sum of glyph advances and
            // the tallest glyph height, each clamped to the helper's maximum bitmap dimensions.
            return CalculateSingleLineTextSize(text, font);
        }

        /// <summary>
        /// (Line)Space is the gap between characters/lines.
        /// Returns the size needed to show the text, breaking lines only at line break characters.
        /// </summary>
        public static Size GetMultipleLineTextSize(string text, IFont font, ElementAlignmentEnum alignment, int widthX, int charSpace, int lineSpace)
        {
            // A fresh info object is needed because CalculateMultiLineTextSize fills it; its
            // contents are discarded here.
            TextBitmapInfo textBitmapInfo = new TextBitmapInfo();

            // Width and height of 0 mean there is no box, so the result is the measured content:
            // the widest line including any left overhang, and FontPixelSize per line with
            // lineSpace only between lines.
            return CalculateMultiLineTextSize(text,font, 0, 0, alignment, widthX, charSpace, lineSpace, textBitmapInfo);
        }

        /// <summary>
        /// Get a bitmap of the single line text without any wrapping.
        /// </summary>
        public static Bitmap GetSingleLineTextBitmap(string text, IFont font)
        {
            if (font.FontType == FontTypeEnum.TrueType)
            {
                throw new Exception("Invalid font type.");
            }
            // Glyphs are laid end to end by Advance alone, so no character spacing is added and
            // the height is that of the tallest glyph.
            Size bitmapSize = CalculateSingleLineTextSize(text, font);

            Bitmap bitmap = null;
            // Empty text, or text whose glyphs give no width, yields a zero size, and then null is
            // returned instead of a bitmap.
            if (bitmapSize.Width > 0 && bitmapSize.Height > 0)
            {
                bitmap = new Bitmap(bitmapSize.Width, bitmapSize.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
                int bmpWidth, bmpHeight;
				// Glyphs are stamped into this buffer, which is filled with 0xFF here and handed
				// back to the bitmap by SetBitmapDataFromBytes after the loop.
				byte[] pdata = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bitmap, out bmpWidth, out bmpHeight, (byte)0xFF);
                int x = 0;

                for (int i = 0; i < text.Length; i++)
                {
                    // GetCharacterDotMatrix takes the string and an index rather than a single
                    // char; a null result draws nothing and does not move the pen.
                    CharacterDotMatrix dm = font.GetCharacterDotMatrix(text, i);
                    if (dm != null)
                    {
                        // Glyphs are placed at y 0 and at the pen position without OffsetX, unlike
                        // in the multi-line renderers.
                        MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dm.DotMatrix, (int)dm.Width, (int)dm.Height, pdata, bmpWidth, bmpHeight, x, 0);
                        x += dm.Advance;
                    }
                }
                MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bitmap, pdata);
            }
            return bitmap;
        }

        /// <summary>
        /// (Line)Space is the gap between characters/lines
        /// Width/Height are the total size of the text area
        /// If the Width/Height is negative, the body will automatically expand/extend to be
        /// the necessary size to fit the content text.
        /// If the resulting width or height is 0, return null.
        /// </summary>
        public static Bitmap GetMultiLineTextBitmap(string text, IFont font, int width, int height, ElementAlignmentEnum alignment, int charSpace = 0, int lineSpace = 0)
        {
            if (font.FontType == FontTypeEnum.TrueType)
            {
                throw new Exception("Invalid font type.");
            }
            // Spacing may be negative to tighten text, but not below minus FontPixelSize; with a
            // 16-pixel font, lineSpace -16 is accepted and -17 throws.
            if (lineSpace < -font.FontPixelSize || charSpace < -font.FontPixelSize)
            {
                throw new Exception("Line/Character space too large.");
            }

            // For right-to-left fonts, digit runs are reversed here so that the mirrored placement
            // below still shows numbers in reading order. Layout and drawing must both use this
            // string, because line spans are indices into it.
            string textToShow = FormatTextForRightToLeftNumberCharacters(text, font);

            TextBitmapInfo textBitmapInfo = new TextBitmapInfo();
            // widthX 1 means normal glyph width; the call fills textBitmapInfo with the per-line
            // spans and widths read below.
            Size bitmapSize = CalculateMultiLineTextSize(textToShow, font, width, height, alignment, 1, charSpace, lineSpace, textBitmapInfo);


            int lineCount = textBitmapInfo.LineCount;
            int[] lineStartPosition = textBitmapInfo.LineStartPosition;
            int[] lineEndPosition = textBitmapInfo.LineEndPosition;
            int[] lineWidth = textBitmapInfo.LineWidth;

            // LeftMostX is zero or negative: the farthest any glyph reaches left of its line
            // origin through a negative OffsetX.
            int leftMostX = textBitmapInfo.LeftMostX;

            int bitmapWidth = width;
            int bitmapHeight = height;
            // A negative size is a minimum: width -100 with 80 pixels of content gives 100, and
            // with 130 pixels gives 130. Zero fits the content exactly, and a positive size is
            // used as given even when the content is wider.
            if (width < 0) bitmapWidth = System.Math.Max(bitmapSize.Width, -width);
            else if (width == 0) bitmapWidth = bitmapSize.Width;
            if (height < 0) bitmapHeight = System.Math.Max(bitmapSize.Height, -height);
            else if (height == 0) bitmapHeight = bitmapSize.Height;

            int xOffset = 0;
            int yOffset = 0;
            // The offsets place the whole text block inside the bitmap; MiddleCenter with a 100x40
            // bitmap and 80x20 content gives xOffset 10 and yOffset 10.
            CalculateXYOffset(alignment, bitmapWidth, bitmapHeight, bitmapSize.Width, bitmapSize.Height, out xOffset, out yOffset);

            // This is checked after the box sizes are resolved, so empty text with width 0 returns
            // null rather than an empty bitmap.
            if (bitmapWidth == 0 || bitmapHeight == 0) return null;

            Bitmap bitmap = new Bitmap(bitmapWidth, bitmapHeight, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);

            int bmpWidth, bmpHeight;
			byte[] pdata = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bitmap, out bmpWidth, out bmpHeight, (byte)0xFF);
            int j;
            int x = 0;

            for (int lineNo = 0; lineNo < lineCount; lineNo++)
            {
                // j is how much narrower this line is than the widest line. Center alignment puts
                // half of it before the line and right alignment all of it, so shorter lines line
                // up inside the text block.
                j = bitmapSize.Width - lineWidth[lineNo];
                int x0;
				if (alignment == ElementAlignmentEnum.BottomCenter || alignment == ElementAlignmentEnum.MiddleCenter || alignment == ElementAlignmentEnum.TopCenter)
					x0 = j / 2;
				else if (alignment == ElementAlignmentEnum.BottomRight || alignment == ElementAlignmentEnum.MiddleRight || alignment == ElementAlignmentEnum.TopRight)
					x0 = j;
				else x0 = 0;
                int y0 = lineNo * (font.FontPixelSize + lineSpace);

                x0 += xOffset;
                y0 += yOffset;
                // Because lineSpace is at least -FontPixelSize, every later line starts no higher,
                // so the first line whose top lies below the bitmap ends the loop.
                if (y0 > bitmapHeight)
                {
                    break;
                }

                // Subtracting the nonpositive LeftMostX shifts every line right, so a glyph with a
                // negative OffsetX does not start left of the block's first column.
                x0 -= leftMostX;

                for (x = lineStartPosition[lineNo]; x <= lineEndPosition[lineNo]; x++)
                {
                    if (textToShow[x] == '\n' || textToShow[x] == '\r')
                        continue;
                    CharacterDotMatrix dm = font.GetCharacterDotMatrix(textToShow, x);
                    if (dm != null)
                    {
                        // Right-to-left text uses the same pen arithmetic, mirrored: the pen
                        // advances first and the glyph is placed at bitmapWidth minus the pen.
                        // With bitmapWidth 100, pen 0, Advance 8 and OffsetX 0, the first glyph
                        // lands at x 92.
                        if (font.IsRightToLeft)
                        {
                            x0 += dm.Advance;
                            MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dm.DotMatrix, (int)dm.Width, (int)dm.Height, pdata, bmpWidth, bmpHeight, bitmapWidth - (x0 + dm.OffsetX), y0);
                            x0 += charSpace;
                        }
                        else
                        {
                            // Left-to-right glyphs are placed at the pen plus OffsetX, and then
                            // the pen moves by Advance plus charSpace.
                            MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dm.DotMatrix, (int)dm.Width, (int)dm.Height, pdata, bmpWidth, bmpHeight, x0 + dm.OffsetX, y0);
                            x0 += dm.Advance + charSpace;
                        }
                    }
                }
            }
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bitmap, pdata);
            return bitmap;
        }

        /// <summary>
        /// Reverses each run of ASCII digits when the font is right-to-left and leaves all other
        /// characters where they are; for other fonts the input is returned unchanged.
        /// </summary>
        private static string FormatTextForRightToLeftNumberCharacters(string text, IFont font)
        {
            if (!font.IsRightToLeft) return text;

            StringBuilder  output = new StringBuilder();

            int lastNumberCharacterPosition = -1;

            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] < '0' || text[i] > '9')
                {
                    output.Append(text[i]);
                    // Any non-digit ends the run, so "12.34" is reversed as two separate runs and
                    // gives "21.43".
                    lastNumberCharacterPosition = -1;
                }
                else
                {
                    if (lastNumberCharacterPosition == -1)
                        lastNumberCharacterPosition = output.Length;
                    // Each digit is inserted at the start of its run, so "ab123c" builds "ab1",
                    // "ab21", "ab321" and then "ab321c"; drawn right to left, the digits read 123.
                    output.Insert(lastNumberCharacterPosition, text[i]);
                }
            }
            return output.ToString();
        }

        /// <summary>
        /// width>0, is the text box width. if no text need wrap. match BitmapFontTextBitmapGenerator.GetMultiLineTextBitmap() result
        /// width<=0, max text width, wither the result will be same as BitmapFontTextBitmapGenerator.GetMultiLineTextBitmap()
        /// </summary>
        public static Bitmap GetMultiLineTextBitmapWithWdithXHeightX(string text, IFont font, int width, int height, ElementAlignmentEnum alignment, int widthX, int charSpace, int lineSpace, 
	                                                                 int leftMargin,int topMargin, int rightMargin, int bottomMargin)
        {
            if (font.FontType == FontTypeEnum.TrueType)
            {
                throw new Exception("Invalid font type.");
            }
            // widthX is a horizontal scale: 1 to 10 multiply advances, offsets and spacing, and 0
            // halves them, with advances rounded up.
            if (widthX < 0 || widthX > 10)
            {
                throw new Exception("WidthX must be 0 ~ 10(0 means 0.5x)");
            }
            if (lineSpace < -font.FontPixelSize || charSpace < -font.FontPixelSize)
            {
                throw new Exception("Line/Character space too large.");
            }

            string textToShow = FormatTextForRightToLeftNumberCharacters(text, font);

            TextBitmapInfo	textBitmapInfo = new TextBitmapInfo();
            Size            bitmapSize = CalculateMultiLineTextSize(textToShow, font, width, height, alignment, widthX, charSpace, lineSpace, textBitmapInfo);

            int lineCount = textBitmapInfo.LineCount;
            int[] lineStartPosition = textBitmapInfo.LineStartPosition;
            int[] lineEndPosition = textBitmapInfo.LineEndPosition;
            int[] lineWidth = textBitmapInfo.LineWidth;

            int leftMostX = textBitmapInfo.LeftMostX;

            int bitmapWidth = width;
            int bitmapHeight = height;
            if (width < 0) bitmapWidth = System.Math.Max(bitmapSize.Width, -width);
            else if (width == 0) bitmapWidth = bitmapSize.Width;
            if (height < 0) bitmapHeight = System.Math.Max(bitmapSize.Height, -height);
            else if (height == 0) bitmapHeight = bitmapSize.Height;

            int xOffset = 0;
            int yOffset = 0;
            // The result is true only for the three justify alignments; it turns on both the wider
            // slack calculation and the justification between characters below.
            bool KeepLineInternalString = CalculateXYOffset(alignment, bitmapWidth, bitmapHeight, bitmapSize.Width, bitmapSize.Height, out xOffset, out yOffset);
            // Margins shift the content and enlarge the bitmap after alignment, so alignment is
            // worked out inside the box without margins. A 100-wide box with a left margin of 5
            // and a right margin of 3 becomes 108 wide, with the content moved 5 to the right.
            xOffset += leftMargin;
            yOffset += topMargin;

            bitmapWidth += (leftMargin + rightMargin);
            bitmapHeight += (topMargin + bottomMargin);

            if (bitmapWidth == 0 || bitmapHeight == 0) return null;

            Bitmap bitmap = new Bitmap(bitmapWidth, bitmapHeight, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);

            int bmpWidth, bmpHeight;
			byte[] pdata = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bitmap, out bmpWidth, out bmpHeight, (byte)0xFF);
            int j;
            int dotCol;

            int[] dotPosX;
            CharacterDotMatrix[] dmArray;
            // These are per-line scratch arrays indexed by position within the line: dotPosX holds
            // each glyph's pen x, dmArray its dot matrix, and breakArray a 1 where a word break
            // character sits. They are allocated again for every line.
            byte[] breakArray = null;

            int breakCount = 0;
            for (int lineNo = 0; lineNo < lineCount; lineNo++)
            {
                j = bitmapSize.Width - lineWidth[lineNo];
                if (KeepLineInternalString)
                    j = System.Math.Max(bitmapSize.Width, width) - lineWidth[lineNo];
                int x0;
                if (alignment == ElementAlignmentEnum.BottomCenter || alignment == ElementAlignmentEnum.MiddleCenter || alignment == ElementAlignmentEnum.TopCenter)
                    x0 = j / 2;
                else if (alignment == ElementAlignmentEnum.BottomRight || alignment == ElementAlignmentEnum.MiddleRight || alignment == ElementAlignmentEnum.TopRight)
                    x0 = j;
                else x0 = 0;
                int y0 = lineNo * (font.FontPixelSize + lineSpace);

                x0 += xOffset;
                y0 += yOffset;
                if (y0 > bitmapHeight)
                {
                    break;
                }
                x0 -= leftMostX;

                int textLength = lineEndPosition[lineNo] - lineStartPosition[lineNo] + 1;
                dotPosX = new int[textLength];
                dmArray = new CharacterDotMatrix[textLength];
                breakArray = new byte[textLength];

                breakCount = 0;
                dotCol = lineStartPosition[lineNo];

                for (int x = lineStartPosition[lineNo]; x <= lineEndPosition[lineNo]; x++)
                {
                    if (textToShow[x] == '\n' || textToShow[x] == '\r')
                        continue;
                    CharacterDotMatrix dm = font.GetCharacterDotMatrix(textToShow, x);
                    // dmArray keeps a slot even for a null dot matrix so indices stay aligned with
                    // the text; the drawing loops below skip null entries.
                    dmArray[x - lineStartPosition[lineNo]] = dm;

                    // Break flags are collected in both directions, but only the left-to-right
                    // justification reads them.
                    if (isWordBreakCharacter(font, textToShow, x))
                    {
                        breakArray[x - lineStartPosition[lineNo]] = 1;
                        breakCount++;
                    }

                    if (dm != null)
                    {
                        if (font.IsRightToLeft)
                        {
                            // In half-width mode, advances round up while charSpace and OffsetX
                            // are halved with truncation, which matches the wrapping arithmetic in
                            // BitmapFontAutoWrapText.
                            if (widthX == 0)
                            {
                                x0 += (dm.Advance+1)/2;
                                // Right-to-left glyphs are drawn at once, mirrored against the
                                // full bitmap width, so they take no part in justification.
                                MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dm.DotMatrix, (int)dm.Width, (int)dm.Height, pdata, bmpWidth, bmpHeight, bitmapWidth - (x0 + dm.OffsetX/2), y0, widthX, 1);
                                x0 += charSpace/2;
                            }
                            else
                            {
                                x0 += dm.Advance * widthX;
                                MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dm.DotMatrix, (int)dm.Width, (int)dm.Height, pdata, bmpWidth, bmpHeight, bitmapWidth - (x0 + dm.OffsetX*widthX), y0, widthX, 1);
                                x0 += charSpace * widthX;
                            }
                        }
                        else
                        {
                            // Left-to-right glyphs only record their pen position here; drawing
                            // waits until justification has adjusted dotPosX.
                            dotPosX[x - lineStartPosition[lineNo]] = x0;

                            if (widthX == 0)
                            {
                                x0 += (dm.Advance + 1) / 2 + charSpace/2;
                            }
                            else
                            {
                                x0 += (dm.Advance + charSpace) * widthX;
                            }
                        }
                    }
                }

                //Start Justify text in left-to-right.
                if (!font.IsRightToLeft)
                {
                    // Justification applies only with a justify alignment, to a line with more
                    // than one character and some slack, and never to the last line.
                    if (KeepLineInternalString && textLength > 1 && j > 0 && lineNo < lineCount-1)
                    {
                        float breakExtraWidth = 0.0f;
                        float charBreakExtraWidth = 0.0f;
                        char joinChar = '\r';

                        int justifyLen = textLength - 1;
                        int justifyStartPos = lineStartPosition[lineNo];
                        // At the start of the text or of a paragraph, where the character after
                        // the previous line is a hard '\n' from wrapping, leading whitespace is
                        // left out: it is not stretched, its break flags are cleared and it no
                        // longer counts toward justifyLen.
                        if (lineNo == 0 || textToShow[lineEndPosition[lineNo-1] + 1] == '\n')
                        {
                            while (char.IsWhiteSpace(textToShow, justifyStartPos) && justifyStartPos <= lineEndPosition[lineNo]) justifyStartPos++;
                            if (justifyStartPos > lineStartPosition[lineNo])
                            {
                                justifyLen -= (justifyStartPos - lineStartPosition[lineNo]);

                                for (int k = 0; k < (justifyStartPos - lineStartPosition[lineNo]); k++)
                                {
                                    if (breakArray[k] == 1)
                                    {
                                        breakCount--;
                                        breakArray[k] = 0;
                                    }
                                }
                            }
                        }

                        // joinChar is the separator that follows this line; it keeps its '\r'
                        // default when nothing follows.
                        if ((lineEndPosition[lineNo] + 1) < textToShow.Length)
                        {
                            joinChar = textToShow[lineEndPosition[lineNo] + 1];
                        }

                        // A '\n' after the line means it ends a paragraph, so it keeps its natural
                        // spacing; only soft-wrapped lines are stretched.
                        if (joinChar !='\n')
                        {

                            int spaceWidth = j;
                            // Stretch per character is capped at a tenth of the font pixel size,
                            // which is 2 pixels for a 20-pixel font.
                            int spaceEnlargeLimited = (int)(font.FontPixelSize *0.1f);  //Limit 100%

                            if (breakCount > 0 && justifyLen > 0)
                            {
                                // The slack per character is snapped to whole pixels 3, 2 or 1
                                // only when it is small relative to the font (at most 6%, 7.5% or
                                // 10% of FontPixelSize); otherwise it becomes 0 and all the slack
                                // goes to the distribution below.
                                float charWidthRate = spaceWidth *1.0f / justifyLen;
                                if (charWidthRate >= 3.0f && charWidthRate <= font.FontPixelSize * 0.06f)
                                    charWidthRate = 3.0f;
                                else if (charWidthRate >= 2.0f && charWidthRate <= font.FontPixelSize * 0.075f)
                                    charWidthRate = 2.0f;
                                else if (charWidthRate >= 1.0f && charWidthRate <= font.FontPixelSize * 0.1f)
                                    charWidthRate = 1.0f;
                                else if (charWidthRate < 0.2f)
                                    charWidthRate = 0;
                                else
                                    charWidthRate = 0;

                                // For a 40-pixel font with slack 30, justifyLen 20 and 3 breaks,
                                // the rate 1.5 snaps to 1 (it is at most 4), so 20 pixels go to
                                // characters. The remaining 10 give 10/3, which is at most 20, so
                                // each break gets 3.33 extra and each character gets 1.
                                spaceWidth -= (int)System.Math.Round(charWidthRate * justifyLen);

                                // Leftover slack goes entirely to word breaks unless that would
                                // exceed half the font size per break; in that case characters
                                // take a share up to the cap and the breaks take the rest.
                                if (spaceWidth * 1.0f / breakCount <= font.FontPixelSize / 2.0f)
                                    breakExtraWidth = spaceWidth * 1.0f / breakCount;
                                else
                                {
                                    charBreakExtraWidth = spaceWidth * 1.0f / justifyLen;
                                    if (charBreakExtraWidth > spaceEnlargeLimited)
                                        charBreakExtraWidth = spaceEnlargeLimited;

                                    breakExtraWidth = (spaceWidth * 1.0f - charBreakExtraWidth * justifyLen) / breakCount;
                                }

                                // The snapped whole-pixel rate is added back, so each character
                                // gets it on top of any capped share.
                                charBreakExtraWidth += charWidthRate;
                            }
                            else if (justifyLen > 0)
                            {
                                // A line with no word break characters spreads all its slack over
                                // characters, subject to the cap, so such a line can stay short of
                                // the full width.
                                charBreakExtraWidth = spaceWidth * 1.0f / justifyLen;
                                if (charBreakExtraWidth > spaceEnlargeLimited)
                                    charBreakExtraWidth = spaceEnlargeLimited;
                            }
                        }
                        else
                        {
                            // Hard-break lines get no stretch values, so the shifting block below
                            // is skipped and positions stay as measured.
                            joinChar = ' ';
                        }

                        if (charBreakExtraWidth > 0.0f || breakExtraWidth > 0.0f)
                        {
                            float extraWidth = 0.0f;
                            // Positions shift cumulatively from the first justified character.
                            // Each glyph moves by the truncated extra gathered before it, so the
                            // first glyph stays put and each break adds breakExtraWidth to every
                            // glyph after it.
                            for (int k = justifyStartPos - lineStartPosition[lineNo]; k < dmArray.Length; k++)
                            {
                                // When the line has break characters and the gathered extra falls
                                // short of the slack, the last glyph is moved by exactly j, so the
                                // line ends flush with the target width despite truncation.
                                if (k == dmArray.Length - 1 && (int)extraWidth < j && breakCount > 0)
                                {
                                    extraWidth = j;
                                }

                                dotPosX[k] += (int)extraWidth;
                                extraWidth += charBreakExtraWidth;

                                if (breakArray[k] == 1)
                                {
                                    extraWidth += breakExtraWidth;
                                }
                            }
                        }
                    }
                
                
                    // Drawing uses the possibly justified dotPosX; OffsetX is halved in half-width
                    // mode and multiplied by widthX otherwise, just like the pen advance.
                    if (widthX == 0)
                    {
                        for (int k = 0; k < dmArray.Length; k++)
                        {
                            if (dmArray[k] != null)
                            {
                                MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dmArray[k].DotMatrix, (int)dmArray[k].Width, (int)dmArray[k].Height, pdata, bmpWidth, bmpHeight, dotPosX[k] + dmArray[k].OffsetX / 2, y0, widthX, 1);
                            }
                        }
                    }
                    else
                    {
                        for (int k = 0; k < dmArray.Length; k++)
                        {
                            if (dmArray[k] != null)
                            {
                                MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dmArray[k].DotMatrix, (int)dmArray[k].Width, (int)dmArray[k].Height, pdata, bmpWidth, bmpHeight, dotPosX[k] + dmArray[k].OffsetX * widthX, y0, widthX, 1);
                            }
                        }
                    }
                }
                //End
            }
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bitmap, pdata);
            return bitmap;
        }

        /// <summary>
        /// The height is the tallest glyph rather than FontPixelSize, so it can differ from the
        /// multi-line height of a single line.
        /// </summary>
        private static Size CalculateSingleLineTextSize(string text, IFont font)
        {
            if (font.FontType == FontTypeEnum.TrueType)
            {
                throw new Exception("Invalid font type.");
            }

            int i;

            int width = 0, height = 0;
            for (i = 0; i < text.Length; i++)
            {
                CharacterDotMatrix dm = font.GetCharacterDotMatrix(text, i);
                if (dm != null)
                {
                    width += dm.Advance;
                    if (height < dm.Height)
                        height = dm.Height;
                }
            }
            if (width > MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH) width = MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH;
            if (height > MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT) height = MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT;

            return new Size(width, height);
        }

        /// <summary>
        /// Splits the text into lines at every '\n' or '\r', measures each line's pixel width and
        /// the farthest left overhang, and returns the size of the block. When textBitmapInfo is
        /// given, it also receives the line spans and widths that the renderers use.
        /// </summary>
        public static Size CalculateMultiLineTextSize(string text, IFont font, int width, int height, ElementAlignmentEnum alignment, int widthX, int charSpace, int lineSpace, TextBitmapInfo textBitmapInfo)
        {
            if (font.FontType == FontTypeEnum.TrueType)
            {
                throw new Exception("Invalid font type.");
            }
            if (widthX < 0 || widthX > 10)
            {
                throw new Exception("WidthX must be 0 ~ 10(0 means 0.5x)");
            }
            if (lineSpace < -font.FontPixelSize || charSpace < -font.FontPixelSize)
            {
                throw new Exception("Line/Character space too large.");
            }

            int i;
            int maxLines = 1;
            // Every break character adds a line, so a CR LF pair gives an empty line between the
            // two texts: "a\r\nb" has three lines.
            for (i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n' || text[i] == '\r')
                {
                    maxLines++;
                }
            }

            int lineCount;
            int[] lineStart = new int[maxLines];
            int[] lineEnd = new int[maxLines];
            int[] lineWidth = new int[maxLines];
            lineCount = 0;
            lineStart[lineCount] = 0;
            for (i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n' || text[i] == '\r')
                {
                    // Spans leave out the break character; an empty line has an end one less than
                    // its start, so loops over it do nothing.
                    lineEnd[lineCount] = i - 1;
                    lineCount++;
                    if (lineCount < maxLines)
                    {
                        lineStart[lineCount] = i + 1;
                    }
                }
            }
            lineEnd[lineCount] = text.Length - 1;
            // Trailing empty lines are dropped, so "ab\n" measures as one line; empty text keeps
            // one empty line whose end is -1.
            while (lineEnd[lineCount] < lineStart[lineCount] && lineCount > 0)
            {
                lineCount--;
            }
            maxLines = lineCount + 1;
            int leftmostX = 0;
            int rightmostX = 0;
            for (i = 0; i < maxLines; i++)
            {
                int x;
                int x0;
                int xleft;
                int lineWidthTmp;
                
                CharacterDotMatrix dm;
                
                // x is the pen, xleft the farthest left a glyph reaches (zero or negative), and
                // lineWidthTmp the farthest right reached by ink or pen.
                x = 0;
                xleft = 0;
                x0 = 0;
                lineWidthTmp = 0;
                for (int j = lineStart[i]; j <= lineEnd[i]; j++)
                {
                    dm = font.GetCharacterDotMatrix(text, j);
                    if (dm != null)
                    {
                        int dotOffsetX, dotAdvance,right;
                        if (widthX == 0)
                        {
                            // Half-width mode rounds halves up, so Advance 7 becomes 4 and OffsetX
                            // 1 becomes 1.
                            dotOffsetX = (dm.OffsetX + 1) >> 1;
                            dotAdvance = (dm.Advance + 1) >> 1;
                            // right is the blank space between the glyph's right edge and its
                            // advance, so x - right after advancing is the glyph's right ink edge.
                            right = dotAdvance - dotOffsetX - ((dm.Width + 1) >> 1);
                        }
                        else
                        {
                            dotOffsetX = dm.OffsetX * widthX;
                            dotAdvance = dm.Advance * widthX;
                            right = dotAdvance - dotOffsetX - dm.Width * widthX;
                        }
                        
                        if (dotOffsetX + x < xleft)
                        {
                            xleft = dotOffsetX + x;
                        }
                        x += dotAdvance;
                        if (x - right > lineWidthTmp)
                        {
                            lineWidthTmp = x - right;
                        }
                        
                        // Character spacing is added only before a following character in the
                        // span, so the last character adds no trailing gap.
                        if (j < lineEnd[i])
                        {
                            // charSpace+1 >> 1 is read as (charSpace+1)>>1, because + binds
                            // tighter than >>.
                            if(widthX==0)
                                x += charSpace+1 >> 1;
                            else
                                x += charSpace * widthX;
                        }
                        if (lineWidthTmp < x) lineWidthTmp = x;
                    }
                }
                lineWidth[i] = lineWidthTmp;

                if (leftmostX > xleft) leftmostX = xleft;
                if (rightmostX < lineWidthTmp) rightmostX = lineWidthTmp;
            }

            // The block width starts as the span from the farthest left overhang to the farthest
            // right edge; xleft -2 with a 50-pixel widest line gives 52.
            int maxWidth = rightmostX - leftmostX;

            for (i = 0; i < maxLines; i++)
            {
                // Every line width is shifted by the same overhang so it is measured from the
                // block's left edge, which matches the renderers subtracting LeftMostX.
                lineWidth[i] -= leftmostX;
                if (lineWidth[i] > MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH) lineWidth[i] = MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH;

                if (maxWidth < lineWidth[i]) maxWidth = lineWidth[i];
            }

            // Lines are FontPixelSize tall with lineSpace only between them: 3 lines of a 16-pixel
            // font with lineSpace 2 give 52. Empty text still counts as one line, so its height is
            // FontPixelSize while its width is 0.
            int maxHeight = (font.FontPixelSize + lineSpace) * maxLines - lineSpace;

            if (maxWidth > MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH) maxWidth = MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH;
            if (maxHeight > MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT) maxHeight = MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT;
            // Initialize receives the final line count before the spans and widths are copied in,
            // so trailing empty lines dropped above are not passed on.
            if (textBitmapInfo != null)
            {
                textBitmapInfo.Initialize(maxLines);
                Array.Copy(lineStart, textBitmapInfo.LineStartPosition, maxLines);
                Array.Copy(lineEnd, textBitmapInfo.LineEndPosition, maxLines);
                Array.Copy(lineWidth, textBitmapInfo.LineWidth, maxLines);

                textBitmapInfo.LeftMostX = leftmostX;
                textBitmapInfo.RightMostX = rightmostX;
                textBitmapInfo.Width = maxWidth;
                textBitmapInfo.Height = maxHeight;
            }

            return new Size(maxWidth, maxHeight);
        }


        /// <summary>
        /// width or height <0 as top height limit
        /// width or height ==0 no limit
        /// The text is wrapped to the width before it is drawn.
        /// </summary>
        public static Bitmap GetParaTextBitmapWithWidthX(string text,IFont font, int width, int height, ElementAlignmentEnum alignment, 
						int widthX, int charSpace, int lineSpace, 
	                    int leftMargin,int topMargin, int rightMargin, int bottomMargin)
        {
            // Wrapping uses the requested width. With a width of 0 or less it breaks only at
            // existing line breaks, yet it still rewrites them as '\n'.
            string wrapText = BitmapFontAutoWrapText(text, font, width, widthX, charSpace);
            return GetMultiLineTextBitmapWithWdithXHeightX(wrapText, font, width, height, alignment, widthX, charSpace, lineSpace,
                leftMargin, topMargin, rightMargin, bottomMargin);
        }


        public static Size CalculateParaTextSize(string text, IFont font, int width, int height, ElementAlignmentEnum alignment,
                        int widthX, int charSpace, int lineSpace,
                        int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            string wrapText = BitmapFontAutoWrapText(text, font, width, widthX, charSpace);
            // The wrapped text is measured with no TextBitmapInfo; the margin parameters have no
            // effect on the result.
            return CalculateMultiLineTextSize(wrapText, font, width, height, alignment, widthX, charSpace, lineSpace, null);
        }

		//Auto Size Text Find Best Font Size
		public static int CalcParaTextAutoFontHeight(string text,FontData fontData,int minFont,int maxFont,int width,int height,ElementAlignmentEnum alignment, 
						int widthX, int charSpace, int lineSpace)
		{
			//step1 verify if it  need autofind the font size
			if (height==0) return fontData.Height;
            else if (minFont == maxFont && minFont > 0) return minFont;
            else if (minFont > maxFont || (minFont == maxFont && minFont <= 0)) return fontData.Height;

			//step2 find the range
			IFont     fontCurrent;

			// The search range runs from minFont up to the smaller of maxFont and the target
			// height.
			int calcMax = height;
			int calcMin = minFont;
			int calcRealMax = ((maxFont < calcMax)? maxFont : calcMax);

			fontCurrent = fontData.Font;
			List<int> sizelist = new List<int>();
            // Only sizes the font manager offers for this font inside the range are candidates;
            // the first and last entries of the list become the search bounds.
            foreach (int i in Host.FontManagerInstance.GetFontSizes(fontCurrent))
			{
				int size=i;
				if (size>=calcMin && size<=calcRealMax) sizelist.Add(size);
			}
			if (sizelist.Count>0)
			{
				calcMin = sizelist[0];
				calcRealMax = sizelist[sizelist.Count-1];
			}

			// With no candidate the current height is kept, and a single candidate is returned
			// without measuring.
			if (sizelist.Count==0) return fontData.Height;
			else if (sizelist.Count==1) return sizelist[0];
			
			// itemList maps each measured font height to the text height: positive when the text
			// fit and negative when it overflowed.
			Dictionary<int,int>  itemList = new Dictionary<int, int>();

			int calcFont = fontData.Height ; 

            //start the extreme
            calcFont = calcRealMax;
            FontData fd = Host.FontManagerInstance.GetFontDataOfClosestSize(fontCurrent, calcFont, true);
            // The text is measured with unlimited height (0) at the fixed width, so the result is
            // the full wrapped height.
            Size sp = CalculateParaTextSize(text, fd.Font, width, 0, alignment, widthX, charSpace, lineSpace, 0, 0,0,0);
            calcFont = fd.Height;

			// If even the largest candidate fits, it is the answer; otherwise it is recorded as
			// overflowing.
			if (sp.Height>height) 
			{
				//bigger than max, check again
				itemList.Add(calcFont,sp.Height>height ? -sp.Height : sp.Height);
			}
			else return calcFont;

            calcFont = calcMin;
            fd = Host.FontManagerInstance.GetFontDataOfClosestSize(fontCurrent, calcFont, false);
            sp = CalculateParaTextSize(text, fd.Font, width, 0, alignment, widthX, charSpace, lineSpace, 0, 0, 0, 0);
            calcFont = fd.Height;
			// If the smallest candidate does not fit, it is returned anyway; otherwise it is
			// recorded as fitting, and a bisection between the two bounds begins.
			if (sp.Height<height) 
			{
				itemList.Add(calcFont,sp.Height>height ? -sp.Height : sp.Height);
			}
			else return calcFont;

			//adjust and search second points
            while (true)
            {
                // The midpoint of the bounds is snapped to the nearest offered size, with ties
                // going to a size not yet measured. With bounds 12 and 24 and sizes 12, 16, 20 and
                // 24, the midpoint is 18, which is 2 away from both 16 and 20; 20 is chosen if it
                // is unmeasured, otherwise 16.
                calcFont = (int)Math.Round(((float)calcMin + (float)calcRealMax) / 2);
                if (calcFont > calcRealMax) calcFont = calcRealMax;

                //Find Closest
                int closade = int.MaxValue;
                int bestValue = sizelist[0];
                foreach (int i in sizelist)
                {
                    int size = i;

                    if ((Math.Abs(calcFont - size) < closade) || (Math.Abs(calcFont - size) == closade && !itemList.ContainsKey(size)))
                    {
                        bestValue = size;
                        closade = Math.Abs(calcFont - size);
                    }

                }
                calcFont = bestValue;

                // When snapping lands back on a measured bound, a bound that fit is the answer; if
                // both bounds are measured and the upper one overflows, the lower one is chosen.
                if ((calcFont == calcMin || calcFont == calcRealMax) && itemList.ContainsKey(calcFont) )
                {
                    if (itemList[calcFont] > 0)
                    {
                        break;
                    }
                    else if (itemList.ContainsKey(calcMin) && itemList.ContainsKey(calcRealMax))
                    {
                        if (itemList[calcRealMax] < 0)
                        {
                            calcFont = calcMin;
                            break;
                        }
                    }
                }

                fd = Host.FontManagerInstance.GetFontDataOfClosestSize(fontCurrent, calcFont, false);
                sp = CalculateParaTextSize(text, fd.Font, width, 0, alignment, widthX, charSpace, lineSpace, 0, 0, 0, 0);
                calcFont = fd.Height;
                // The search stops once the text height is within FontHeight/24 pixels of the
                // target, which is 1 pixel for a 24-pixel font.
                if (Math.Abs(sp.Height-height) * 24f / calcFont <= 1f)
                {
                    break;
                }
						
                // Otherwise the measured size replaces the bound on its side, and only the first
                // measurement of a height is recorded; an equal height was already caught by the
                // tolerance check.
                if (sp.Height > height)
                {
                    if (!itemList.ContainsKey(calcFont)) itemList.Add(calcFont,-sp.Height);
                    calcRealMax = calcFont;
                }
                else if (sp.Height < height)
                {
                    if (!itemList.ContainsKey(calcFont)) itemList.Add(calcFont,sp.Height);
                    calcMin = calcFont;
                }
            }
            // The result is the last measured font height, so after the tolerance exit the text
            // may overflow the target slightly.
            return calcFont;
        }

        /// <summary>
        /// Returns true for characters that justification may widen. For right-to-left fonts these
        /// are the configured Arabic delimiters; otherwise they are control characters and the last
        /// whitespace of a run, so "a   b" counts one break, at its final space.
        /// </summary>
        public static bool isWordBreakCharacter(IFont font, string text, int pos)
        {
            if (font.IsRightToLeft)
            {
                string arabicSpaceDelimiter = FontCharMapperSetting.GetArabicSpaceDelimiterChars();
                return (arabicSpaceDelimiter.IndexOf(text[pos]) >= 0);
            }
            char c = text[pos];

            if (char.IsControl(c))
                return true;

            if (char.IsWhiteSpace(c))
            {
                if (pos < text.Length - 1 && char.IsWhiteSpace(text[pos + 1]))
                    return false;
                return true;
            }
            return false;
        }

        // IsBreakableCharacter, all opened char can not be at the end of line
        public static bool isBreakableCharacter(IFont font, string text, int pos)
        {
            // Decides whether a line may end after the character at pos; BitmapFontAutoWrapText
            // searches back for the nearest such character when a line overflows. At pos 0, cb is
            // a letter and counts as non-whitespace below.
            char c0 = text[pos];
            char cb = 'A';
            if (pos > 0)
                cb = text[pos - 1];

            if (font.IsRightToLeft)
            {
                string arabicSpaceDelimiter = FontCharMapperSetting.GetArabicSpaceDelimiterChars();
                return (arabicSpaceDelimiter.IndexOf(c0) >= 0);
            }

            if (c0 == 0xA0)
                return false;   //Non-breaking space char.

            // A line may end after any CJK unified ideograph in the range U+4E00 to U+9FFF.
            if (c0 >= 0x4e00 && c0 <= 0x9fff) //CJKV Ideographs
                return true;

            // Whitespace, control characters and the listed operator symbols allow a break unless
            // they follow whitespace, so a run of spaces breaks only at its first space, and in
            // "x-y" the line may end after '-'.
            if (char.IsWhiteSpace(c0) || char.IsControl(c0) ||
                        c0 == '+' || c0 == '-' || c0 == '*' || c0 == '/' ||
                        c0 == '\\' || c0 == ':' || c0 == '<' || c0 == '>' ||
                        c0 == '~' || c0 == '#' || c0 == '=' || c0 == '@')
            {
                if (char.IsWhiteSpace(cb))
                    return false;
                return true;
            }

            if (char.IsLetter(c0) || char.IsNumber(c0))
            {
                return false;
            }

            UnicodeCategory uc = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c0);
            char cn = ' ';
            if (pos < text.Length - 1)
                cn = text[pos + 1];
            UnicodeCategory ucn = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(cn);

            // A closing bracket, final quote, connector or dash cannot end a line when other
            // punctuation follows it, so in ")." the period is not pushed to the next line.
            // Opening brackets and initial quotes never end a line, and other punctuation does.
            if (char.IsPunctuation(c0))
            {
                if (uc == UnicodeCategory.ClosePunctuation ||
                    uc == UnicodeCategory.FinalQuotePunctuation ||
                    uc == UnicodeCategory.ConnectorPunctuation ||
                    uc == UnicodeCategory.DashPunctuation)
                {
                    if (ucn == UnicodeCategory.OtherPunctuation)
                        return false;
                }

                if (uc == UnicodeCategory.OpenPunctuation ||
                    uc == UnicodeCategory.InitialQuotePunctuation)
                {
                    return false;
                }
                return true;
            }

            // Characters not handled above, such as symbols, allow a break when an opening bracket
            // follows them, so the bracket can start the next line.
            if (ucn == UnicodeCategory.OpenPunctuation && uc != UnicodeCategory.OpenPunctuation)
            {
                return true;
            }
            return false;
        }

        // Wraps the text to the width: hard line breaks become \n, wrapped lines are joined with \r
        private static string BitmapFontAutoWrapText(string text, IFont font, int width, int widthX, int charSpace)
        {
            CharacterDotMatrix dm = font.GetCharacterDotMatrix(' ');
            int spaceAdvance = 0;
            if (dm != null)
                spaceAdvance = dm.Advance;

            List<int> lineStart = new List<int>();
            List<int> lineEnd = new List<int>();
            int lineCount;
            int i;

            bool hardBreakLine = false;
            // x is the pen position on the current line, measured with the same widthX scaling as
            // the renderer; lineStart and lineEnd hold one entry per output line, as indices into
            // text.
            int x = 0;
            lineCount = 0;
            lineStart.Add(0);
            lineEnd.Add(0);

            for(i=0;i< text.Length;i++)
            {
                char c = text[i];
                // Both '\n' and '\r' force a break, and the break character itself is left out of
                // both lines.
                if (c == '\n' || c == '\r')
                {
                    hardBreakLine = true;
                }
                else
                {
                    dm = font.GetCharacterDotMatrix(text, i);
                    
                    if (dm != null)
                    {
                        if (widthX == 0)
                        {
                            // A character overflows only when the width is positive, the character
                            // is not a plain space and it is not the first of its line. Spaces may
                            // therefore hang past the edge, and a single wide glyph still gets a
                            // line of its own.
                            if (x + (dm.Advance + 1) / 2 > width && width > 0 && c != ' ' && i > lineStart[lineCount])
                            {
                                hardBreakLine = true;
                            }
                            else
                            {
                                x += (dm.Advance + 1) / 2 + charSpace / 2;
                            }
                        }
                        else
                        {
                            if (x + dm.Advance * widthX > width && width > 0 && c != ' ' && i > lineStart[lineCount])
                            {
                                hardBreakLine = true;
                            }
                            else
                            {
                                x += (dm.Advance + charSpace) * widthX;
                            }
                        }
                        
                        if (hardBreakLine)
                        {
                            //Back search char that can be a line end, not character or space
                            int j = i;
                            // Searching back from the character before the overflow, the loop
                            // finds one after which a line may end; the line ends there, and the
                            // characters after it are measured again on the next line.
                            while (j > lineStart[lineCount])
                            {
                                j--;
                                if (isBreakableCharacter(font, text, j))
                                {
                                    break;
                                }

                            }
                            // If no such character lies after the line's first character, the line
                            // breaks just before the overflowing character and splits the word:
                            // "abcdef" at a width fitting four glyphs becomes "abcd" and "ef".
                            if (j > lineStart[lineCount])
                                i = j;
                            else
                                i -= 1;
                        }
                    }

                }

                if (hardBreakLine)
                {
                    // A break character or space at the break index is left out of both lines,
                    // while any other breakable character stays at the end of the line, so
                    // "well-known" can wrap as "well-" and "known".
                    if (text[i] == '\n' || text[i] == '\r' || text[i] == ' ')
                        lineEnd[lineCount] = i - 1;
                    else
                        lineEnd[lineCount] = i;
                    lineCount++;
                    lineStart.Add(i + 1);
                    lineEnd.Add(0);
                    x = 0;
                    hardBreakLine = false;
                }
            }
            if (widthX == 0)
            {
                if (x > charSpace / 2)
                    x -= charSpace / 2;
            }
            else
            {
                if (x > charSpace * widthX)
                    x -= charSpace * widthX;
            }

            // The loop has left i at text.Length, so the final line runs to the end of the text.
            lineEnd[lineCount] = i - 1;
            lineCount++;

            StringBuilder retString = new StringBuilder();
            for (i = 0; i < lineCount; i++)
            {
                string newLine = text.Substring(lineStart[i], lineEnd[i] - lineStart[i] + 1);
                // Where no character was dropped between two lines, whitespace at the join is
                // trimmed; TrimStart and TrimEnd with an empty array remove whitespace.
                if (i > 0 && lineStart[i] - lineEnd[i - 1] == 1)
                {
                    newLine = newLine.TrimStart(new char[] { });
                }
                if (i < lineCount - 1 && lineStart[i + 1] - lineEnd[i] == 1)
                {
                    newLine = newLine.TrimEnd(new char[] { });
                }
                if (i > 0)
                {
                    // Soft wraps and dropped spaces are joined with '\r', and a dropped '\n' or
                    // '\r' becomes '\n', which is how the justifying renderer tells paragraph ends
                    // from wrapped lines. A CR LF pair in the input becomes two '\n' with an empty
                    // line between them.
                    if ((lineStart[i] - lineEnd[i - 1]) <= 1)
                        retString.Append('\r');
                    else if (text[lineEnd[i - 1]+1] == '\n' || text[lineEnd[i-1]+1]=='\r')
                        retString.Append('\n');
                    else
                        retString.Append('\r');
                }

                retString.Append(newLine);
            }

            return retString.ToString();
        }

        /// <summary>
        /// Works out where a content block of the given size sits inside the box for the alignment,
        /// and returns true for the justify alignments.
        /// </summary>
        private static bool CalculateXYOffset(ElementAlignmentEnum alignment, int width, int height, int contentWidth, int contentHeight, out int offsetX, out int offsetY)
        {
            offsetX = 0;
            offsetY = 0;

            if (alignment == ElementAlignmentEnum.TopCenter || alignment == ElementAlignmentEnum.MiddleCenter || alignment == ElementAlignmentEnum.BottomCenter)
            {
                // Centering halves with integer division, so a 101-wide box with 80-wide content
                // gives 10; content wider than the box gives a negative offset. Left and justify
                // alignments keep a horizontal offset of 0.
                offsetX = (width - contentWidth) / 2;
            }
            else if (alignment == ElementAlignmentEnum.TopRight || alignment == ElementAlignmentEnum.MiddleRight || alignment == ElementAlignmentEnum.BottomRight)
            {
                offsetX = (width - contentWidth);
            }

            if (alignment == ElementAlignmentEnum.MiddleLeft || alignment == ElementAlignmentEnum.MiddleCenter || alignment == ElementAlignmentEnum.MiddleRight || alignment == ElementAlignmentEnum.MiddleJustify)
            {
                // Middle rows halve the spare height, bottom rows take all of it, and top rows
                // keep 0.
                offsetY = (height - contentHeight) / 2;
            }
            else if (alignment == ElementAlignmentEnum.BottomLeft || alignment == ElementAlignmentEnum.BottomCenter || alignment == ElementAlignmentEnum.BottomRight || alignment == ElementAlignmentEnum.BottomJustify)
            {
                offsetY = height - contentHeight;
            }


            return (alignment==ElementAlignmentEnum.TopJustify 
                || alignment == ElementAlignmentEnum.MiddleJustify 
                || alignment == ElementAlignmentEnum.BottomJustify);
        }
	}
}
