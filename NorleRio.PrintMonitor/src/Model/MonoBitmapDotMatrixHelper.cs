/*
 * Prepares monochrome images for dot-matrix print output: it rasterizes, grays and thresholds
 * images into Format1bppIndexed bitmaps, enlarges each pixel into a dot pattern, adds or trims
 * margins, rotates, mirrors, tints and clips them, draws text labels and writes the result as a
 * BMP file. Almost every method follows one cycle: GetBitmapDataInBytes copies the locked pixels
 * into a byte array, stride-based bit arithmetic edits that array, and SetBitmapDataFromBytes
 * copies it back, so a buffer must keep the stride reported when it was read. Within 1bpp bitmap
 * buffers a clear bit is a black pixel and a set bit is white. Packed dot matrices use the
 * opposite sense, and the stamping methods clear one destination bit for each set dot. Some
 * methods change the given bitmap in place, while others return a new one or hand back the input
 * instance unchanged, so callers must track which object they own.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// All members are static and the class keeps no state between calls apart from the two public
    /// fields below. Each method locks a bitmap, copies its pixels into a byte array, edits the
    /// array with explicit stride arithmetic and, where needed, copies it back.
    /// </summary>
    public class MonoBitmapDotMatrixHelper
    {
        //------------------------------------------------------------------
        // Constants
        //------------------------------------------------------------------
        #region Constants
        public static int MAX_BITMAP_WIDTH = 1024 * 50;
        public static int MAX_BITMAP_HEIGHT = 1024 * 20;
        #endregion
        //------------------------------------------------------------------

        //------------------------------------------------------------------
        // Bitmap/DotMatrix helper methods
        //------------------------------------------------------------------
        #region Bitmap/DotMatrix Helper Methods
        // Returns a Bitmap Bits buffer; Per agreement the return data is always
        // a byte aligned 1-bit per pixel bitmap array.
        // e.g.: a 10x10 mono bitmap requires 2 bytes per row at least
        public static byte[] GetBitmapDataInBytes(Bitmap bmp, out int scanWidth, out int scanHeight, int initialValue)
        {
            // A null bitmap and a bitmap with a zero side are both rejected with
            // ArgumentNullException before LockBits is reached.
            if (bmp == null || bmp.Width == 0 || bmp.Height == 0)
            {
                throw new ArgumentNullException("Invalid Bitmap object.");
            }

            Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // The bitmap is locked in its own pixel format, so the bytes come back exactly as
            // stored: one bit per pixel for 1bpp, and three or four bytes per pixel for the 24bpp
            // and 32bpp sources used elsewhere in this class.
            BitmapData bmpData = bmp.LockBits(rc, ImageLockMode.ReadOnly, bmp.PixelFormat);

            // Stride, not Width, is returned as scanWidth because each row is padded in memory. A
            // 10×10 Format1bppIndexed bitmap needs 2 bytes per row, but GDI+ reports a stride of
            // 4, giving a 40-byte buffer. Every caller walks rows with this stride.
            scanWidth = bmpData.Stride;
            scanHeight = bmpData.Height;
            byte[] bits = new byte[scanWidth * scanHeight];
            Marshal.Copy(bmpData.Scan0, bits, 0, scanWidth * scanHeight);
            // The copy is complete before UnlockBits, so the returned array is independent of the
            // bitmap and can be edited freely, then written back with SetBitmapDataFromBytes.
            bmp.UnlockBits(bmpData);

            // A non-negative initialValue replaces every byte just read, padding included, and
            // discards the pixels. Callers pass -1 to keep the image and 255 to start a new 1bpp
            // bitmap from an all-set (white) buffer. The cast keeps only the low 8 bits of larger
            // values.
            if (initialValue >= 0)
            {
                for (int i = 0; i < bits.Length; i++)
                {
                    bits[i] = (byte)initialValue;
                }
            }


            return bits;
        }


        /// <summary>
        /// Reads only the part of bound that lies inside the bitmap, because Rectangle.Intersect
        /// clips it first. A bound of (-5, 0, 20, 10) on a 12-pixel-wide bitmap of at least 10 rows
        /// locks columns 0..11 of rows 0..9, and scanHeight is the clipped height. It otherwise
        /// behaves like the overload above, including the initialValue fill.
        /// </summary>
        public static byte[] GetBitmapDataInBytes(Bitmap bmp, Rectangle bound, out int scanWidth, out int scanHeight, int initialValue)
        {
            if (bmp == null || bmp.Width == 0 || bmp.Height == 0)
            {
                throw new ArgumentNullException("Invalid Bitmap object.");
            }

            Rectangle rc = Rectangle.Intersect(bound, new Rectangle(0, 0, bmp.Width, bmp.Height));
            BitmapData bmpData = bmp.LockBits(rc, ImageLockMode.ReadOnly, bmp.PixelFormat);

            scanWidth = bmpData.Stride;
            scanHeight = bmpData.Height;
            byte[] bits = new byte[scanWidth * scanHeight];
            Marshal.Copy(bmpData.Scan0, bits, 0, scanWidth * scanHeight);
            bmp.UnlockBits(bmpData);

            if (initialValue >= 0)
            {
                for (int i = 0; i < bits.Length; i++)
                {
                    bits[i] = (byte)initialValue;
                }
            }


            return bits;
        }

        // Copies the given bits into the pixel data of Bitmap bmp.
        public static void SetBitmapDataFromBytes(Bitmap bmp, byte[] bitsData)
        {
            if (bmp == null || bmp.Width == 0 || bmp.Height == 0)
            {
                throw new ArgumentNullException("Invalid Bitmap object.");
            }

            Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData bmpData = bmp.LockBits(rc, ImageLockMode.WriteOnly, bmp.PixelFormat);

            // Exactly Stride × Height bytes are written, so bitsData must be at least that long
            // and laid out with this bitmap's stride. In practice it comes from
            // GetBitmapDataInBytes on the same bitmap, or on one of equal size and format. Extra
            // bytes are ignored.
            Marshal.Copy(bitsData, 0, bmpData.Scan0, bmpData.Stride * bmpData.Height);
            bmp.UnlockBits(bmpData);
        }


        /// <summary>
        /// Pads a non-square image to a square whose side is the longer dimension, centring the
        /// original on a transparent Format32bppArgb canvas. A null or already square image comes
        /// back as the same instance, so the caller cannot tell from the result alone whether it
        /// owns a new bitmap.
        /// </summary>
        public static Image MakeSquareBitmap(Image image)
        {
            if (image == null || image.Width == image.Height)
            {
                return image;
            }

            int side = image.Width > image.Height ? image.Width : image.Height;
            Bitmap squareImage = new Bitmap(side, side, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(squareImage);
            g.FillRectangle(new SolidBrush(Color.Transparent), new Rectangle(0, 0, side, side));
            // Integer division puts any odd leftover on the far side: a 100×61 image gets side 100
            // and is drawn at y = 19, leaving 19 rows above and 20 below.
            g.DrawImage(
                image, 
                new Rectangle((side - image.Width) / 2, (side - image.Height) / 2, image.Width, image.Height),
                new Rectangle(0, 0, image.Width, image.Height),
                GraphicsUnit.Pixel); 
            g.Flush();
            g.Dispose();
            return squareImage;
        }

        /// <summary>
        /// Copies rows y1 up to but not including y2 into a new Format1bppIndexed bitmap of the
        /// full source width. It returns null when the range is empty or reaches outside 0..Height.
        /// </summary>
        public static Bitmap GetBmpStripe(Bitmap srcBmp, int y1, int y2)
        {
            if (srcBmp == null || y1 < 0 || y1 > srcBmp.Height || y2 < 0 || y2 > srcBmp.Height || y2 <= y1)
            {
                return null;
            }

            Bitmap bmp = new Bitmap(srcBmp.Width, y2 - y1, PixelFormat.Format1bppIndexed);
            int dstW, dstH;
            byte[] dstBits = GetBitmapDataInBytes(bmp, out dstW, out dstH, -1);
            int srcW, srcH;
            byte[] srcBits = GetBitmapDataInBytes(srcBmp, out srcW, out srcH, -1);

            // Both the source offset and the length use the new bitmap's stride, which equals the
            // source stride only when the source is also 1bpp with the same width. Example: width
            // 100 gives a 16-byte stride, so y1 = 10 and y2 = 30 copy 320 bytes starting at byte
            // 160.
            Array.Copy(srcBits, y1 * dstW, dstBits, 0, (y2 - y1) * dstW);
            SetBitmapDataFromBytes(bmp, dstBits);

            return bmp;
        }
        
        /// <summary>
        /// Extracts rect from a 1bpp buffer into a packed dot matrix whose rows are (rect.Width +
        /// 7) / 8 bytes with no further padding. A source bit of 0 (black) becomes a set bit, so
        /// the polarity is inverted. rect may be negative or overhang the buffer, and the parts
        /// outside it stay 0.
        /// </summary>
        public static byte[] GetDotMatrixFromBitmapBits(byte[] bmpBits, int scanWidth, int scanHeight, Rectangle rect)
        {
            int dstScanWidth = (rect.Width + 7) >> 3;   // each row of dot matrix must be byte aligned
            byte[] dotMatrix = new byte[dstScanWidth * rect.Height];
            int srcByteOffset, dstByteOffset;
            byte srcBitMask, dstBitMask;

            // The source row pointer starts at rect.Top × scanWidth and advances by scanWidth
            // every row, even while srcY is still negative; it is only dereferenced after the srcY
            // bounds check.
            int srcRowOffset = rect.Top * scanWidth;
            int dstRowOffset = 0;
            int srcX1 = rect.Left;
            int srcY1 = rect.Top;
            int srcY2 = rect.Bottom;
            int srcX2 = rect.Right;
            // scanWidth × 8 counts the padding bits of each row as readable columns, so a rect
            // reaching into the padding copies those bits instead of leaving zeros.
            int srcMaxX = scanWidth * 8;
            int srcMaxY = scanHeight;
            for (int srcY = srcY1; srcY < srcY2; srcY++)
            {
                for (int srcX = srcX1; srcX < srcX2; srcX++)
                {
                    // The bounds checks use < against scanWidth*8 and scanHeight, so only
                    // positions inside the buffer are read.
                    if (srcX >= 0 && srcX < srcMaxX && srcY >= 0 && srcY < srcMaxY)
                    {
                        // Each column is rebased to the rect. With rect.Left = 3, source column 11
                        // reads byte 1 of the row with mask 0x80 >> 3 = 0x10 and lands at dot
                        // column 8, which is byte 1 with mask 0x80.
                        int dstX = srcX - srcX1;
                        srcByteOffset = srcRowOffset + (srcX >> 3);
                        dstByteOffset = dstRowOffset + (dstX >> 3);
                        srcBitMask = (byte)(0x80 >> (srcX % 8));
                        dstBitMask = (byte)(0x80 >> (dstX % 8));
                        if (dstByteOffset >= 0 && dstByteOffset < dotMatrix.Length
                            && (bmpBits[srcByteOffset] & srcBitMask) == 0)
                        {
                            dotMatrix[dstByteOffset] |= dstBitMask;
                        }
                    }
                }
                srcRowOffset += scanWidth;
                dstRowOffset += dstScanWidth;
            }

            return dotMatrix;
        }

        /// <summary>
        /// Produces the same packed, inverted dot matrix as GetDotMatrixFromBitmapBits, but it
        /// iterates over dot-matrix coordinates and turns each into a source position by adding
        /// rect.Left and rect.Top.
        /// </summary>
        public static byte[] GetDotMatrixFromBitmapBits_Obsolete(byte[] bmpBits, int scanWidth, int scanHeight, Rectangle rect)
        {
            int dstScanWidth = (rect.Width + 7) >> 3;   // each row of dot matrix must be byte aligned
            byte[] dotMatrix = new byte[dstScanWidth * rect.Height];
            int srcByteOffset, dstByteOffset;
            byte srcBitMask, dstBitMask;

            int srcRowOffset = rect.Top * scanWidth;
            int dstRowOffset = 0;
            for (int dstY = 0; dstY < rect.Height; dstY++)
            {
                for (int dstX = 0; dstX < rect.Width; dstX++)
                {
                    if (rect.Left + dstX >= 0 && rect.Left + dstX <= scanWidth * 8 && rect.Top + dstY >= 0 && rect.Top + dstY <= scanHeight)
                    {
                        srcByteOffset = srcRowOffset + ((rect.Left + dstX) >> 3);
                        dstByteOffset = dstRowOffset + (dstX >> 3);
                        // Because % binds tighter than >>, this is 0x80 >> ((rect.Left + dstX) %
                        // 8), the same mask as in the method above.
                        srcBitMask = (byte)(0x80 >> (rect.Left + dstX) % 8);
                        dstBitMask = (byte)(0x80 >> dstX % 8);
                        if (dstByteOffset >= 0 && dstByteOffset < dotMatrix.Length
                            && (bmpBits[srcByteOffset] & srcBitMask) == 0)
                        {
                            dotMatrix[dstByteOffset] |= dstBitMask;
                        }
                    }
                }
                srcRowOffset += scanWidth;
                dstRowOffset += dstScanWidth;
            }

            return dotMatrix;
        }

        // This function ignores pattern range and assumes that the pattern needs to be applied to every position;
        // Developers must verify pattern range before calling and use the other function(s).
        public static void SetDotMatrixOnBitmapBits(byte[] dotMatrix, int width, int height, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY)
        {
            // Stamps a packed dot matrix of width × height onto a 1bpp buffer with its top-left
            // corner at (offsetX, offsetY). Every set dot clears the matching destination bit to
            // black and every clear dot leaves the destination as it was, so the matrix is
            // overlaid rather than copied. Here the src variables index the matrix and the dst
            // variables index the bitmap buffer.
            int dstScanWidth = (width + 7) >> 3;   // each row of dot matrix must be byte aligned
            int srcByteOffset, dstByteOffset, srcX, dstX, dstY;
            byte srcBitMask, dstBitMask;

            int srcRowOffset = 0;
            int dstRowOffset = offsetY * scanWidth;
            int maxSrcX = scanWidth * 8;
            int maxSrcY = scanHeight;

            int x2 = width + offsetX;
            int y2 = height + offsetY;
            for (dstY = offsetY; dstY < y2; dstY++)
            {
                for (dstX = offsetX; dstX < x2; dstX++)
                {
                    // Example: offsetX = 5 maps matrix column 3 to bitmap column 8, which is byte
                    // 1 of the row with mask 0x80. Negative target columns and rows are skipped by
                    // the check below, so clipping at the left or top edge needs no extra
                    // handling.
                    srcX = dstX - offsetX;
                    if (dstX >= 0 && dstX <= maxSrcX && dstY >= 0 && dstY <= maxSrcY)
                    {
                        srcByteOffset = srcRowOffset + (srcX >> 3);
                        dstByteOffset = dstRowOffset + (dstX >> 3);
                        srcBitMask = (byte)(0x80 >> (srcX % 8));
                        dstBitMask = (byte)(0x80 >> (dstX % 8));
                        // The length check keeps every write inside bmpBits when the target area
                        // overhangs the end of the buffer.
                        if (dstByteOffset >= 0 && dstByteOffset < bmpBits.Length && (dotMatrix[srcByteOffset] & srcBitMask) != 0)
                        {
                            bmpBits[dstByteOffset] = (byte)(bmpBits[dstByteOffset] & ~dstBitMask);
                        }
                    }
                }
                srcRowOffset += dstScanWidth;
                dstRowOffset += scanWidth;
            }
        }

        /// <summary>
        /// Gives the same result as the overload above, but loops over matrix coordinates and adds
        /// the offsets for each dot.
        /// </summary>
        public static void SetDotMatrixOnBitmapBits_Obsolete(byte[] dotMatrix, int width, int height, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY)
        {
            int dstScanWidth = (width + 7) >> 3;   // each row of dot matrix must be byte aligned
            int srcByteOffset, dstByteOffset, x, y;
            byte srcBitMask, dstBitMask;

            int srcRowOffset = 0;
            int dstRowOffset = offsetY * scanWidth;
            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    if (offsetX + x >= 0 && offsetX + x <= scanWidth * 8 && offsetY + y >= 0 && offsetY + y <= scanHeight)
                    {
                        srcByteOffset = srcRowOffset + (x >> 3);
                        dstByteOffset = dstRowOffset + ((offsetX + x) >> 3);
                        srcBitMask = (byte)(0x80 >> (x % 8));
                        dstBitMask = (byte)(0x80 >> ((offsetX + x) % 8));
                        if (dstByteOffset >= 0 && dstByteOffset < bmpBits.Length && (dotMatrix[srcByteOffset] & srcBitMask) != 0)
                        {
                            bmpBits[dstByteOffset] = (byte)(bmpBits[dstByteOffset] & ~dstBitMask);
                        }
                    }
                }
                srcRowOffset += dstScanWidth;
                dstRowOffset += scanWidth;
            }
        }


        /// <summary>
        /// Enlarges each dot of the matrix into one pattern cell. The dot at (x, y) places
        /// pattern.Pattern at column offsetX + x × pattern.Width and row offsetY + y ×
        /// pattern.Height, and each set pattern bit clears a destination bit. Pattern rows are
        /// packed to (pattern.Width + 7) / 8 bytes. Example: a 3×2 pattern with a dot at (2, 1) and
        /// zero offsets fills the cell that starts at column 6, row 2.
        /// </summary>
        public static void SetDotMatrixOnBitmapBits(byte[] dotMatrix, int width, int height, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, DotPattern pattern)
        {
            int dstScanWidth = (width + 7) >> 3;   // each row of dot matrix must be byte aligned
            int pattenScanWidth = (pattern.Width + 7) >> 3;   // each row of dot matrix must be byte aligned
            int srcByteOffset;
            int dstByteOffset;
            int x;
            int sx, sy;
            int py;
            byte srcBitMask;
            byte dstBitMask;

            int dstRowOffset = offsetY;
            int draftRowOffset = 0;
            for (py = 0; py < height; py++)
            {
                // Only the top row of each cell is compared with scanHeight; the cell's lower rows
                // are limited only by the bmpBits length check further in.
                if (dstRowOffset >= 0 && dstRowOffset <= scanHeight)
                {
                    int px = offsetX;
                    for (x = 0; x < width; x++)
                    {
                        srcByteOffset = draftRowOffset + (x >> 3);
                        srcBitMask = (byte)(0x80 >> (x % 8));
                        // px advances by one cell width for every dot, drawn or not, so the cells
                        // stay on a fixed grid. This test covers only the cell's left column, not
                        // its right side.
                        if (px >= 0 && px <= scanWidth * 8 && (dotMatrix[srcByteOffset] & srcBitMask) != 0)
                        {
                            byte[] pt = pattern.Pattern;
                            int srcPatternRowOffset = 0;
                            // dstRowOffset holds a row number rather than a byte offset;
                            // multiplying it by scanWidth turns it into the byte position of the
                            // cell's first row.
                            int dstPatternRowOffset = dstRowOffset * scanWidth;
                            for (sy = 0; sy < pattern.Height; sy++)
                            {
                                for (sx = 0; sx < pattern.Width; sx++)
                                {
                                    dstByteOffset = dstPatternRowOffset + ((px + sx) >> 3);
                                    if (dstByteOffset >= 0 && dstByteOffset < bmpBits.Length)
                                    {
                                        srcByteOffset = srcPatternRowOffset + (sx >> 3);
                                        srcBitMask = (byte)(0x80 >> (sx % 8));
                                        if ((pt[srcByteOffset] & srcBitMask) != 0)
                                        {
                                            dstBitMask = (byte)(0x80 >> ((px + sx) % 8));
                                            bmpBits[dstByteOffset] &= (byte)~dstBitMask;
                                        }
                                    }
                                }
                                srcPatternRowOffset += pattenScanWidth;
                                dstPatternRowOffset += scanWidth;
                            }
                        }
                        px += pattern.Width;
                    }
                }
                draftRowOffset += dstScanWidth;
                dstRowOffset += pattern.Height;
            }
        }


        /// <summary>
        /// Stamps a 1bpp bitmap onto a 1bpp buffer at (offsetX, offsetY) at 1:1 scale through
        /// SetBitmapBitsOnBitmapBits, which clears a destination bit for each set source bit.
        /// Without inverse the source's white pixels therefore print black. With inverse the copied
        /// bits are flipped first, so the source's black pixels print black, which is how
        /// DrawTextOnBitmap uses it. The bitmap itself is not changed.
        /// </summary>
        public static void SetBitmapOnBitmapBits(Bitmap bmp, bool inverse, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, int width, int height)
        {
            int x, y;

            int srcScanWidth;
            int srcScanHeight;
            byte[] srcBits = GetBitmapDataInBytes(bmp, out srcScanWidth, out srcScanHeight, -1);
            if (inverse)
            {
                // Whole rows are flipped, padding bytes included; only the first srcWidth columns
                // are read later, so the flipped padding has no effect.
                for (y = 0; y < srcScanHeight; y++)
                {
                    for (x = y * srcScanWidth; x < y * srcScanWidth + srcScanWidth; x++)
                    {
                        if (x < srcBits.Length)
                        {
                            srcBits[x] = (byte)~srcBits[x];
                        }
                    }
                }
            }

            // width and height crop the source from its top-left corner. Zero, a negative value,
            // or anything not smaller than the bitmap means the full size; for example, width 30
            // on a 50-pixel-wide bitmap copies columns 0..29.
            int srcWidth = width > 0 && width < bmp.Width ? width : bmp.Width;
            int srcHeight = height > 0 && height < bmp.Height ? height : bmp.Height;
            SetBitmapBitsOnBitmapBits(srcBits, srcWidth, srcHeight, srcScanWidth, bmpBits, scanWidth, scanHeight, offsetX, offsetY, 1, 1);
            srcBits = null;
        }

        public static void SetBitmapOnBitmapBits(Bitmap bmp, bool inverse, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY)
        {
            // Passing 0 for width and height selects the whole bitmap.
            SetBitmapOnBitmapBits(bmp, inverse, bmpBits, scanWidth, scanHeight, offsetX, offsetY, 0, 0);
        }




        /// <summary>
        /// Scales a packed 1-bit source into a 1bpp buffer. Every set source bit clears a widthX ×
        /// heightX block of destination bits, and clear source bits leave the destination alone.
        /// Example: with widthX = 2 and heightX = 3, source pixel (1, 0) clears columns offsetX + 2
        /// and offsetX + 3 of rows offsetY to offsetY + 2. A widthX or heightX of zero selects
        /// halving instead, as described below.
        /// </summary>
        public static void SetBitmapBitsOnBitmapBits(byte[] sourceBmpBits, int width, int height, int sourceScanWidth, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, int widthX, int heightX)
        {
            int x, y, dstPointX;
            byte srcBitMask, dstBitMask;
            int srcByteOffset, dstByteOffset;

            // A zero factor still draws a one-pixel block; the zero only switches the stepping
            // rule at the end of each column and row.
            int saveWidthX = widthX == 0 ? 1 : widthX;
            int saveHeightX = heightX == 0 ? 1 : heightX;

            int maxScanWidth = scanWidth * 8;

            y = offsetY;
            int rowOffset = 0;
            for (int py = 0; py < height; py++)
            {
                // Rows above the buffer or past scanHeight are skipped whole, while rowOffset
                // still advances so the next source row stays aligned.
                if (y >= 0 && y <= scanHeight)
                {
                    x = offsetX;
                    for (int px = 0; px < width; px++)
                    {
                        srcByteOffset = rowOffset + (px >> 3);
                        srcBitMask = (byte)(0x80 >> (px % 8));
                        if ((sourceBmpBits[srcByteOffset] & srcBitMask) != 0)
                        {
                            // draw * dot rectangle for the source bitmap bit
                            int offsetY2 = y * scanWidth;
                            for (int dy = 0; dy < saveHeightX; dy++)
                            {
                                for (int dx = 0; dx < saveWidthX; dx++)
                                {
                                    dstPointX = x + dx;
                                    // Columns outside the buffer are dropped one pixel at a time,
                                    // so a block partly off the left edge still draws its visible
                                    // part.
                                    if (dstPointX >= 0 && dstPointX <= maxScanWidth)
                                    {
                                        dstByteOffset = offsetY2 + (dstPointX >> 3);
                                        dstBitMask = (byte)(0x80 >> (dstPointX % 8));
                                        if (dstByteOffset >= 0 && dstByteOffset < bmpBits.Length)
                                        {
                                            bmpBits[dstByteOffset] = (byte)(bmpBits[dstByteOffset] & ~dstBitMask);
                                        }
                                    }
                                }
                                offsetY2 += scanWidth;
                            }
                        }
                        // With widthX = 0, the next x is recomputed as offsetX + (px + 1) / 2, so
                        // source columns 0, 1, 2, 3, 4 land on offsets 0, 0, 1, 1, 2 and two
                        // source pixels share each destination pixel. Otherwise x steps by widthX.
                        if (widthX == 0)
                        {
x = offsetX + (px + 1) / 2;
                        }
                        else
                        {
                            x += widthX;
                        }
                    }
                }
                rowOffset += sourceScanWidth;
                // heightX = 0 halves rows the same way: source rows 0, 1, 2, 3 land on offsetY,
                // offsetY, offsetY + 1 and offsetY + 1.
                if (heightX == 0)
                {
y = offsetY + (py + 1) / 2;
                }
                else
                {
                    y += heightX;
                }
            }
        }


        /// <summary>
        /// Computes the stride of a packed dot matrix as (width + 7) / 8 and hands it to
        /// SetBitmapBitsOnBitmapBits, so each set dot becomes a widthX × heightX black block. A
        /// matrix 10 dots wide therefore uses 2 bytes per row.
        /// </summary>
        public static void SetDotMatrixOnBitmapBits(byte[] dotMatrix, int width, int height, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, int widthX, int heightX)
        {
            int scanWidthX = (width + 7) >> 3;   // each row of dot matrix must be byte aligned
            SetBitmapBitsOnBitmapBits(dotMatrix, width, height, scanWidthX, bmpBits, scanWidth, scanHeight, offsetX, offsetY, widthX, heightX);
        }

        /// <summary>
        /// Expands each dot into a pattern cell inside a temporary draft buffer of width ×
        /// pattern.Width by height × pattern.Height bits. It then stamps that draft through the
        /// widthX/heightX overload, so the pattern and the scaling combine.
        /// </summary>
        public static void SetDotMatrixOnBitmapBits_Obsolete(byte[] dotMatrix, int width, int height, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, int widthX, int heightX, DotPattern pattern)
        {
            int dstScanWidth = (width + 7) >> 3;   // each row of dot matrix must be byte aligned
            int x, y, bx, by;
            int dx, dy;
            int byteOffset;
            byte bitMask;

            int draftScanWidth = width * pattern.Width;
            int draftScanHeight = height * pattern.Height;
            byte[] draftBits = new byte[((draftScanWidth + 7) >> 3) * draftScanHeight];
            int realScanWidth = (draftScanWidth + 7) >> 3;

            // An 8-pixel-wide pattern fills exactly one draft byte per cell: the cell of dot x
            // starts at bit x × 8, which is byte x, so each pattern row byte is stored whole,
            // overwriting that byte rather than ORing into it.
            if (pattern.Width == 8)
            {
                for (y = 0; y < height; y++)
                {
                    for (x = 0; x < width; x++)
                    {
                        byteOffset = y * dstScanWidth + (x >> 3);
                        bitMask = (byte)(0x80 >> (x % 8));
                        if ((dotMatrix[byteOffset] & bitMask) != 0)
                        {
                            for (by = 0; by < pattern.Height; by++)
                            {
                                // Example: with pattern height 2, dot (3, 1) and realScanWidth 5,
                                // pattern row 1 goes to draft row 3 and byte 3 × 5 + 3 = 18.
                                dy = (y * pattern.Height + by) * realScanWidth + x;
                                draftBits[dy] = pattern.Pattern[by];
                            }
                        }
                    }
                }
            }
            else
            {
                int patternByteOffset;
                int patternBitMask;
                int patternByteWidth = pattern.Width >> 3;
                // For other pattern widths each pattern bit is tested on its own and ORed into the
                // draft at column x × pattern.Width + bx and row y × pattern.Height + by.
                for (y = 0; y < height; y++)
                {
                    for (x = 0; x < width; x++)
                    {
                        byteOffset = y * dstScanWidth + (x >> 3);
                        bitMask = (byte)(0x80 >> (x % 8));
                        if ((dotMatrix[byteOffset] & bitMask) != 0)
                        {
                            for (by = 0; by < pattern.Height; by++)
                            {
                                for (bx = 0; bx < pattern.Width; bx++)
                                {
                                    patternByteOffset = by * patternByteWidth + (bx >> 3);
                                    patternBitMask = (byte)(0x80 >> (bx % 8));
                                    if ((pattern.Pattern[patternByteOffset] & patternBitMask) != 0)
                                    {
                                        dy = (y * pattern.Height + by) * realScanWidth + ((x * pattern.Width + bx) >> 3);
                                        dx = x * pattern.Width + bx;
                                        bitMask = (byte)(0x80 >> (dx % 8));
                                        draftBits[dy] |= bitMask;
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // Finally put the dot score onto the bitmap buffer
            SetDotMatrixOnBitmapBits(draftBits, draftScanWidth, draftScanHeight, bmpBits, scanWidth, scanHeight, offsetX, offsetY,
                    widthX, heightX);
        }

        /// <summary>
        /// Fills rect in a 1bpp buffer with 0 bits (black in this file's convention) when useZero
        /// is true and with 1 bits otherwise. rect is first clipped to the buffer, whose width
        /// counts padding bits (scanWidth × 8). Right and Bottom are exclusive, as in Rectangle.
        /// </summary>
        public static void ClearRectangleOnBitmapBits(byte[] bmpBits, int scanWidth, int scanHeight, Rectangle rect, bool useZero)
        {
            int maxScanWidth = scanWidth * 8;
            int maxScanHeight = scanHeight;

            int left = rect.Left;
            int top = rect.Top;
            int bottom = rect.Bottom;
            int right = rect.Right;

            if (left < 0)
            {
                left = 0;
            }
            if (right > maxScanWidth)
            {
                right = maxScanWidth;
            }
            if (top < 0)
            {
                top = 0;
            }
            if (bottom > maxScanHeight)
            {
                bottom = maxScanHeight;
            }

            int x, y, offsetY;
            // start and end are the byte columns holding the left edge and the exclusive right
            // edge. The bytes strictly between them are filled whole, and the edge bytes are
            // masked.
            int start = left >> 3;
            int end = right >> 3;
            offsetY = top * scanWidth;

            byte mask1, mask2;
            if (useZero)
            {
                // mask1 keeps the bits left of the rectangle and mask2 keeps those from the right
                // edge on. Example: left = 3 gives 0xFF << 5, which is 0xE0 after the byte cast,
                // clearing columns 3..7 of the first byte; right = 13 gives 0xFF >> 5 = 0x07,
                // keeping columns 13..15 of the last byte.
                mask1 = (byte)(0xFF << (8 - left % 8));
                mask2 = (byte)(0xFF >> (right % 8));
                for (y = top; y < bottom; y++)
                {
                    x = offsetY + start;
                    // With left = 3 and right = 6 in one byte, 0xE0 | 0x03 = 0xE3 clears only
                    // columns 3, 4 and 5. When right % 8 is 0 here, left is not less than right,
                    // so the row is empty and nothing is written.
                    if (start == end)
                    {
                        // Left and right edges in the same byte: both masks apply to that byte.
                        if (right % 8 != 0)
                        {
                            bmpBits[x] &= (byte)(mask1 | mask2);
                        }
                        offsetY += scanWidth;
                        continue;
                    }
                    // A left edge on a byte boundary skips this partial write, and the loop below
                    // fills the first byte whole.
                    if (left % 8 != 0)
                    {
                        bmpBits[x++] &= mask1;
                    }
                    for (; x < offsetY + end; x++)
                    {
                        bmpBits[x] = 0;
                    }
                    // x now points at byte end, which holds column right and the columns after it.
                    // It is masked only when the edge falls inside it, so a byte-aligned right
                    // edge leaves that byte untouched.
                    if (right % 8 != 0)
                    {
                        bmpBits[x] &= mask2;
                    }
                    offsetY += scanWidth;
                }
            }
            else
            {
                // The set-to-1 masks mirror those above. left = 3 gives 0xFF >> 3 = 0x1F, setting
                // columns 3..7; right = 13 gives 0xFF << 3, which is 0xF8 after the cast, setting
                // columns 8..12. Within one byte they are ANDed, so left 3 and right 6 set 0x1F &
                // 0xFC = 0x1C.
                mask1 = (byte)(0xFF >> (left % 8));
                mask2 = (byte)(0xFF << (8 - right % 8));
                for (y = top; y < bottom; y++)
                {
                    x = offsetY + start;
                    if (start == end)
                    {
                        if (right % 8 != 0)
                        {
                            bmpBits[x] |= (byte)(mask1 & mask2);
                        }
                        offsetY += scanWidth;
                        continue;
                    }
                    if (left % 8 != 0)
                    {
                        bmpBits[x++] |= mask1;
                    }
                    for (; x < offsetY + end; x++)
                    {
                        bmpBits[x] = 0xFF;
                    }
                    if (right % 8 != 0)
                    {
                        bmpBits[x] |= mask2;
                    }
                    offsetY += scanWidth;
                }
            }
        }

        /// <summary>
        /// Counts the black pixels of a Format1bppIndexed bitmap, taking 0 bits as black when
        /// zeroIsBlack is true and 1 bits otherwise. Bits set in skipColumnMask are left out of
        /// every byte of every row, so 0x01 ignores columns 7, 15, 23 and so on. Row padding beyond
        /// Width is never counted.
        /// </summary>
        public static int GetMonoBitmapBlackPixelCount(Bitmap bmp, byte skipColumnMask, bool zeroIsBlack)
        {
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            }

            int blackPixelCount = 0;
            int scanWidth, scanHeight;
            // rowByteWidth is the number of bytes holding real pixels, for example 2 for width 10,
            // as opposed to the padded stride.
            int rowByteWidth = (bmp.Width + 7) / 8;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            int rowByteOffset = 0;
            int byteOffset;
            byte buffer;
            int bits;
            if (zeroIsBlack)
            {
                for (int y = 0; y < scanHeight; y++)
                {
                    byteOffset = rowByteOffset;
                    for (int x = 0; x < rowByteWidth - 1; x++)
                    {
                        // ORing the mask forces skipped columns to 1, which never counts as black
                        // in this branch. A byte that ends up 0xFF holds no black pixel, so its
                        // bits are not tested.
                        buffer = (byte)(bmpBits[byteOffset] | skipColumnMask);
                        if (buffer != 0xFF)
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                if ((buffer & 0x80) == 0)
                                {
                                    blackPixelCount++;
                                }
                                buffer <<= 1;
                            }
                        }
                        byteOffset++;
                    }
                    // The last byte of each row is tested only for its Width % 8 leading bits, or
                    // all 8 when the width is a multiple of 8; for width 10 that is 2 bits.
                    buffer = (byte)(bmpBits[byteOffset] | skipColumnMask);
                    bits = bmp.Width % 8;
                    if (bits == 0)
                    {
                        bits = 8;
                    }
                    while (bits > 0)
                    {
                        if ((buffer & 0x80) == 0)
                        {
                            blackPixelCount++;
                        }
                        buffer <<= 1;
                        bits--;
                    }
                    rowByteOffset += scanWidth;
                }
            }
            else
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    byteOffset = rowByteOffset;
                    for (int x = 0; x < rowByteWidth - 1; x++)
                    {
                        // This branch clears the masked bits instead, forcing skipped columns to
                        // 0, which is not black when 1 means black. A zero byte is skipped whole.
                        buffer = (byte)(bmpBits[byteOffset] & ~skipColumnMask);
                        if (buffer != 0x00)
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                if ((buffer & 0x80) != 0)
                                {
                                    blackPixelCount++;
                                }
                                buffer <<= 1;
                            }
                        }
                        byteOffset++;
                    }
                    buffer = (byte)(bmpBits[byteOffset] & ~skipColumnMask);
                    bits = bmp.Width % 8;
                    if (bits == 0)
                    {
                        bits = 8;
                    }
                    while (bits > 0)
                    {
                        if ((buffer & 0x80) != 0)
                        {
                            blackPixelCount++;
                        }
                        buffer <<= 1;
                        bits--;
                    }
                    rowByteOffset += scanWidth;
                }

            }

            bmpBits = null;

            return blackPixelCount;
        }

        /// <summary>
        /// Walks every pixel bit by bit with a mask that resets to 0x80 at each row start. The
        /// count equals that of GetMonoBitmapBlackPixelCount with a skipColumnMask of 0.
        /// </summary>
        public static int GetMonoBitmapBlackPixelCount_obsolete(Bitmap bmp, bool zeroIsBlack)
        {
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            }

            int blackPixelCount = 0;
            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            byte bitMask = 0x80;
            int byteOffset = 0;
            if (zeroIsBlack)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    bitMask = 0x80;
                    byteOffset = y * scanWidth;
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        if ((bmpBits[byteOffset] & bitMask) == 0)
                        {
                            blackPixelCount++;
                        }
                        bitMask >>= 1;
                        if (bitMask == 0)
                        {
                            bitMask = 0x80;
                            byteOffset++;
                        }
                    }
                }
            }
            else
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    bitMask = 0x80;
                    byteOffset = y * scanWidth;
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        if ((bmpBits[byteOffset] & bitMask) != 0)
                        {
                            blackPixelCount++;
                        }
                        bitMask >>= 1;
                        if (bitMask == 0)
                        {
                            bitMask = 0x80;
                            byteOffset++;
                        }
                    }
                }

            }
            bmpBits = null;

            return blackPixelCount;
        }
#endregion
        //------------------------------------------------------------------

        //------------------------------------------------------------------
        // OpDotMatrix Implementation + helpers
        //------------------------------------------------------------------
#region OpDotMatrix Implementation
        // The returned bitmap will have same pixel format as the original one (bmp)
        public static Bitmap ApplyDotPattern(Bitmap bmp, DotPattern pattern, float charWidthPercentage)
        {
            // A single-dot pattern returns the same bitmap. Every other pattern produces a new
            // Format1bppIndexed bitmap, leaving the caller with two bitmaps to manage.
            if (pattern.Height == 1 && pattern.Width == 1) return bmp;

            // Step 1: adjust the row height and column width
            int charSpacing = 0;
            // charSpacing widens the gap between cells in pixels, or narrows it when the
            // percentage is below 1. A charWidthPercentage of 1.5 with pattern width 4 gives
            // round(2.0) = 2. Math.Round rounds halves to even, so 1.25 with width 2 gives
            // round(0.5) = 0.
            charSpacing = (int)Math.Round((float)(charWidthPercentage - 1f) * pattern.Width, 0);
            int srcWidth = bmp.Width;
            int srcHeight = bmp.Height;
            // Spacing goes only between cells, not after the last one: a 10-pixel-wide source with
            // pattern width 4 and spacing 2 becomes 10 × 4 + 9 × 2 = 58 pixels wide. The height is
            // simply multiplied by the pattern height.
            int newWidth = srcWidth * pattern.Width + ((srcWidth - 1) * charSpacing);
            int newHeight = srcHeight * pattern.Height;
            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format1bppIndexed);
            int newScanWidth, newScanHeight;
            // The new buffer starts at 255 (all white) because only the cells of black pixels are
            // drawn; white source pixels leave their cells untouched.
            byte[] newBits = GetBitmapDataInBytes(newBmp, out newScanWidth, out newScanHeight, 255);

            // Step 2: apply the dot pattern
            int srcScanWidth, srcScanHeight;
            // The source is read one bit per pixel, so it must be a 1bpp bitmap for this indexing
            // to line up.
            byte[] srcBits = GetBitmapDataInBytes(bmp, out srcScanWidth, out srcScanHeight, -1);
            byte srcBitMask;
            int srcByteOffset;
            {
                int newY;
                int srcX, srcY, newX;
                int srcRowOffset = 0;
                newY = 0;
                for (srcY = 0; srcY < srcHeight; srcY++)
                {
                    newX = 0;
                    for (srcX = 0; srcX < srcWidth; srcX++)
                    {
                        srcByteOffset = srcRowOffset + (srcX >> 3);
                        srcBitMask = (byte)(0x80 >> (srcX % 8));
                        // A clear source bit is a black pixel and is replaced by the whole
                        // pattern, whose set bits clear new bits through the 8-argument
                        // SetDotMatrixOnBitmapBits. Example: with a 2×2 pattern and spacing 0,
                        // black source pixel (1, 0) stamps the cell at newX = 2, newY = 0.
                        if ((srcBits[srcByteOffset] & srcBitMask) == 0)
                        {
                            SetDotMatrixOnBitmapBits(pattern.Pattern, pattern.Width, pattern.Height, newBits, newScanWidth, newScanHeight, newX, newY);
                        }
                        newX += pattern.Width + charSpacing;
                    }

                    // Increment on new line
                    newY += pattern.Height;
                    srcRowOffset += srcScanWidth;
                }
            }
            SetBitmapDataFromBytes(newBmp, newBits);
            srcBits = null;
            newBits = null;
            return newBmp;
        }
#endregion
        //------------------------------------------------------------------

        //------------------------------------------------------------------
        // OpMargin Implementation
        //------------------------------------------------------------------
#region OpMargin Implementation
        // The returned bitmap will have same pixel format as the original one (bmp)
        public static Bitmap SetBitmapMargin(Bitmap bmp, int left, int right, int top, int bottom)
        {
            // Zero margins return the same instance. Otherwise a new Format1bppIndexed bitmap is
            // built and the source is left undisposed. A positive margin adds that many white
            // pixels on its side, and a negative margin crops that many.
            if (left == 0 && right == 0 && top == 0 && bottom == 0)
            {
                return bmp;
            }
            Bitmap srcBmp = bmp;

            // Example: a 100×50 source with left = -10, right = 5, top = 0 and bottom = -20
            // becomes 95×30. A resulting size of zero or less returns null.
            int newWidth = srcBmp.Width + (left + right);
            int newHeight = srcBmp.Height + (top + bottom);
            if (newWidth <= 0 || newHeight <= 0)
            {
                return null;
            }

            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format1bppIndexed);
            int newScanWidth, newScanHeight;
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newScanWidth, out newScanHeight, 255);

            // srcX and srcY skip the cropped part of the source, and newX and newY skip the added
            // border. In the example srcX = 10, newX = 0, copyWidth = 100 - 10 = 90 and copyHeight
            // = 50 - 20 = 30, so the last 5 new columns stay white.
            int srcX = -Math.Min(left, 0);
            int srcY = -Math.Min(top, 0);
            int newX = Math.Max(left, 0);
            int newY = Math.Max(top, 0);
            int copyWidth = srcBmp.Width + Math.Min(left, 0) + Math.Min(right, 0);
            int copyHeight = srcBmp.Height + Math.Min(top, 0) + Math.Min(bottom, 0);
            int srcScanWidth, srcScanHeight;
            byte[] srcBmpBits = GetBitmapDataInBytes(srcBmp, out srcScanWidth, out srcScanHeight, -1);
            {
                int srcPtr, newPtr, x, y;
                byte srcMask, newMask;
                int srcOffset = srcY * srcScanWidth;
                int newOffset = newY * newScanWidth;
                for (y = srcY; y < srcY + copyHeight; y++)
                {
                    // Each row restarts its source and destination masks from the column's
                    // position within its byte, so an offset that is not byte-aligned works; srcX
                    // = 10, for instance, starts at byte 1 with mask 0x20.
                    srcPtr = srcOffset + (srcX >> 3);
                    srcMask = (byte)(0x80 >> (srcX % 8));
                    newPtr = newOffset + (newX >> 3);
                    newMask = (byte)(0x80 >> (newX % 8));
                    for (x = 0; x < copyWidth; x++)
                    {
                        // Both 0 and 1 bits are written, so the copied area is exact and the white
                        // initial fill shows only in the added border.
                        if ((srcBmpBits[srcPtr] & srcMask) == 0)
                        {
                            newBmpBits[newPtr] = (byte)(newBmpBits[newPtr] & ~newMask);
                        }
                        else
                        {
                            newBmpBits[newPtr] |= newMask;
                        }

                        // When a mask passes the lowest bit it wraps to 0x80 and its byte pointer
                        // advances. Source and destination step independently because their bit
                        // positions within a byte can differ.
                        if (srcMask == 1)
                        {
                            srcMask = 0x80;
                            srcPtr++;
                        }
                        else
                        {
                            srcMask >>= 1;
                        }

                        if (newMask == 1)
                        {
                            newMask = 0x80;
                            newPtr++;
                        }
                        else
                        {
                            newMask >>= 1;
                        }
                    }
                    srcOffset += srcScanWidth;
                    newOffset += newScanWidth;
                }
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);

            return newBmp;
        }


        /// <summary>
        /// Works like the overload above, but margins are counted in pattern cells: left = 2 with
        /// pattern width 3 adds 6 pixels, and top = -1 with pattern height 4 crops 4 rows. The copy
        /// loop is the same.
        /// </summary>
        public static Bitmap SetBitmapMargin(Bitmap bmp, int left, int right, int top, int bottom, DotPattern pattern)
        {
            if (left == 0 && right == 0 && top == 0 && bottom == 0)
            {
                return bmp;
            }
            Bitmap srcBmp = bmp;

            int newWidth = srcBmp.Width + (left + right) * pattern.Width;
            int newHeight = srcBmp.Height + (top + bottom) * pattern.Height;
            if (newWidth <= 0 || newHeight <= 0)
            {
                return null;
            }

            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format1bppIndexed);
            int newScanWidth, newScanHeight;
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newScanWidth, out newScanHeight, 255);

            int srcX = -Math.Min(left, 0) * pattern.Width;
            int srcY = -Math.Min(top, 0) * pattern.Height;
            int newX = Math.Max(left, 0) * pattern.Width;
            int newY = Math.Max(top, 0) * pattern.Height;
            int copyWidth = srcBmp.Width + Math.Min(left, 0) * pattern.Width + Math.Min(right, 0) * pattern.Width;
            int copyHeight = srcBmp.Height + Math.Min(top, 0) * pattern.Height + Math.Min(bottom, 0) * pattern.Height;
            int srcScanWidth, srcScanHeight;
            byte[] srcBmpBits = GetBitmapDataInBytes(srcBmp, out srcScanWidth, out srcScanHeight, -1);
            {
                int srcPtr, newPtr, x, y;
                byte srcMask, newMask;
                int srcOffset = srcY * srcScanWidth;
                int newOffset = newY * newScanWidth;
                for (y = srcY; y < srcY + copyHeight; y++)
                {
                    srcPtr = srcOffset + (srcX >> 3);
                    srcMask = (byte)(0x80 >> (srcX % 8));
                    newPtr = newOffset + (newX >> 3);
                    newMask = (byte)(0x80 >> (newX % 8));
                    for (x = 0; x < copyWidth; x++)
                    {
                        if ((srcBmpBits[srcPtr] & srcMask) == 0)
                        {
                            newBmpBits[newPtr] = (byte)(newBmpBits[newPtr] & ~newMask);
                        }
                        else
                        {
                            newBmpBits[newPtr] |= newMask;
                        }

                        if (srcMask == 1)
                        {
                            srcMask = 0x80;
                            srcPtr++;
                        }
                        else
                        {
                            srcMask >>= 1;
                        }

                        if (newMask == 1)
                        {
                            newMask = 0x80;
                            newPtr++;
                        }
                        else
                        {
                            newMask >>= 1;
                        }
                    }
                    srcOffset += srcScanWidth;
                    newOffset += newScanWidth;
                }
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);

            return newBmp;
        }
#endregion
        //------------------------------------------------------------------


        //------------------------------------------------------------------
        // Other Power Bitmap Operations
        //------------------------------------------------------------------
        #region Other Bitmap Operations
        public static void InverseBitmap(Bitmap bmp)
        {
            // Flips every bit of a Format1bppIndexed bitmap in place, padding bytes included,
            // turning black to white and white to black.
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            }

            int scanWidth, scanHeight;
            byte[] buffer = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            int x;
            int y;
            int byteOffset = 0;
            for (y = 0; y < bmp.Height; y++)
            {
                for (x = byteOffset; x < byteOffset + scanWidth; x++)
                {
                    if(x >= buffer.Length)
                    {
                        break;
                    }
                    buffer[x] = (byte)~buffer[x];
                }
                byteOffset += scanWidth;
            }

            SetBitmapDataFromBytes(bmp, buffer);
        }

        /// <summary>
        /// Finds the bounding box of black (0) pixels in a Format1bppIndexed bitmap with four
        /// scans: rows from the top and from the bottom, then columns from the left and from the
        /// right, each stopping at the first black pixel. Example: black pixels only at (3, 2) and
        /// (7, 5) give left 3, right 7, top 2 and bottom 5, which is Rectangle(3, 2, 5, 4).
        /// </summary>
        public static Rectangle GetBitmapContentRect(Bitmap bmp)
        {
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            }

            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidth, scanHeight;
            byte[] buffer = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            
            int top;
            int bottom;
            int left;
            int right;
            int x, y, byteOffset;
            byte bitMask;

            // -1 marks an edge not yet found. An all-white bitmap leaves all four at -1 and yields
            // Rectangle(-1, -1, 1, 1), since right - left + 1 = 1.
            top = -1;
            y = 0;
            int rowByteOffset = 0;
            while (y < height && top == -1)
            {
                x = 0;
                // Only columns below Width are tested, so padding bits never count as content.
                while (x < width)
                {
                    byteOffset = rowByteOffset + (x >> 3);
                    bitMask = (byte)(0x80 >> (x % 8));
                    if ((buffer[byteOffset] & bitMask) == 0)
                    {
                        top = y;
                        break;
                    }
                    x++;
                }
                rowByteOffset += scanWidth;
                y++;
            }

            bottom = -1;
            y = height - 1;
            rowByteOffset = y * scanWidth;
            while (y >= 0 && bottom == -1)
            {
                x = 0;
                while (x < width)
                {
                    byteOffset = rowByteOffset + (x >> 3);
                    bitMask = (byte)(0x80 >> (x % 8));
                    if ((buffer[byteOffset] & bitMask) == 0)
                    {
                        bottom = y;
                        break;
                    }
                    x++;
                }
                y--;
                rowByteOffset -= scanWidth;
            }

            left = -1;
            x = 0;
            // Column scans walk down each column by adding scanWidth per row and stop at the first
            // column that holds a black pixel.
            while (x < width && left == -1)
            {
                rowByteOffset = 0;
                y = 0;
                while (y < height)
                {
                    byteOffset = rowByteOffset + (x >> 3);
                    bitMask = (byte)(0x80 >> (x % 8));
                    if ((buffer[byteOffset] & bitMask) == 0)
                    {
                        left = x;
                        break;
                    }
                    rowByteOffset += scanWidth;
                    y++;
                }

                x++;
            }

            right = -1;
            x = width - 1;
            while (x >= 0 && right == -1)
            {
                rowByteOffset = 0;
                y = 0;
                while (y < height)
                {
                    byteOffset = rowByteOffset + (x >> 3);
                    bitMask = (byte)(0x80 >> (x % 8));
                    if ((buffer[byteOffset] & bitMask) == 0)
                    {
                        right = x;
                        break;
                    }
                    rowByteOffset += scanWidth;
                    y++;
                }

                x--;
            }

            return new Rectangle(left, top, right - left + 1, bottom - top + 1);
        }


        public static Bitmap TrimBitmap(Bitmap bmp, bool disposeOldBmp)
        {
            Rectangle rectContent;
            // The content rectangle is not needed here, so it is dropped after the overload below
            // has used it.
            return TrimBitmap(bmp, out rectContent, disposeOldBmp);
        }

        public static Bitmap TrimBitmap(Bitmap bmp, out Rectangle rectContent, bool disposeOldBmp)
        {
            rectContent = GetBitmapContentRect(bmp);
            Bitmap newBitmap = bmp;
            // The content rectangle is turned into negative margins. For a 20×10 bitmap with
            // content (3, 2, 5, 4) the margins are left -3, right 8 - 20 = -12, top -2 and bottom
            // 6 - 10 = -4, giving a 5×4 result. An all-white 20×10 bitmap, with content (-1, -1,
            // 1, 1), gets left 1 and right -20 and shrinks to a single white pixel.
            if (rectContent.Width != bmp.Width || rectContent.Height != bmp.Height)
            {
                newBitmap = SetBitmapMargin(bmp, -rectContent.Left, rectContent.Right - bmp.Width, -rectContent.Top, rectContent.Bottom - bmp.Height);
            }

            // The old bitmap is disposed only when a different bitmap was returned, so
            // disposeOldBmp never frees the result.
            if (disposeOldBmp && newBitmap != bmp && bmp != null)
            {
                bmp.Dispose();
            }

            return newBitmap;
        }

        public static void ChangeBitmapColor(Bitmap bmp, Color foreColor, Color backColor, bool makeTransparent)
        {
            // Accepts any bitmap whose palette has exactly two entries, not only
            // Format1bppIndexed. Entry 0 (the 0 bits) gets foreColor and entry 1 gets backColor,
            // made fully transparent with an alpha of 0 when makeTransparent is set.
            if (bmp.Palette.Entries.Length != 2)
            {
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            }

            ColorPalette pal = bmp.Palette;
            pal.Entries[0] = foreColor;

            if (makeTransparent)
            {
                pal.Entries[1] = Color.FromArgb(0, backColor);
            }
            else
            {
                pal.Entries[1] = backColor;
            }

            // Image.Palette hands out a copy, so the edited entries take effect only when the
            // palette is assigned back here.
            bmp.Palette = pal;
        }

        public static bool TryChangeBitmapColor(Bitmap bmp, Color foreColor, Color backColor, bool makeTransparent)
        {
            // Any exception, such as the one for a palette without exactly two entries or for a
            // null bitmap, is turned into false.
            try
            {
                ChangeBitmapColor(bmp, foreColor, backColor, makeTransparent);
            }
            catch
            {
                return false;
            }

            return true;
        }


        // Returns a new bitmap with the pixel bits of the given bitmap inverted and its width
        // padded to a multiple of 8; only takes a bitmap of PixelFormat.Format1bppIndexed.
        public static Bitmap InverseBitmapColorAndAdjustSizeFor8Times(Bitmap bmp)
        {
            Bitmap bitmap = null;
            try
            {
                // A wrong format throws inside the try and the catch absorbs it, so the method
                // returns null instead of throwing.
                if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                {
                    throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
                }

                int scanWidth, scanHeight;
                byte[] bits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
                int width = bmp.Width;
                int height = bmp.Height;

                // Adjust size
                if (bmp.Width % 8 != 0)
                {
                    // The width is rounded up to a multiple of 8: 10 becomes 16, and 16 stays 16.
                    width = (bmp.Width / 8 + 1) * 8;
                }

                bitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
                int newScanWidth, newScanHeight;
                byte[] newBits = GetBitmapDataInBytes(bitmap, out newScanWidth, out newScanHeight, -1);

                // Change bit color
                for (int i = 0; i < newBits.Length; i++)
                {
                    // One index serves both buffers because rounding the width up to a multiple of
                    // 8 does not change the number of bytes a row needs, so both bitmaps have the
                    // same stride and buffer size.
                    newBits[i] = (byte)~bits[i];
                }

                // Clear the tail bits
                if (bitmap.Width != bmp.Width)
                {
                    int ptr;
                    int padding;
                    int wordBits = bmp.Width / 8;
                    if (bmp.Width % 8 == 0)
                    {
                        padding = newScanWidth - wordBits;
                        ptr = wordBits;
                        for (int y = 0; y < height; y++)
                        {
                            int pedding = ptr;
                            for (int x = 0; x < padding; x++)
                            {
                                newBits[pedding++] = 0;
                            }
                            ptr += newScanWidth;
                        }
                    }
                    else
                    {
                        // The mask keeps the real pixel bits of the last partial byte and zeroes
                        // the added columns. Width 10 padded to 16 adds 6 bits, so 0xFF << 6
                        // becomes 0xC0, keeping columns 8 and 9.
                        byte mask = (byte)(0xFF << ((bitmap.Width - bmp.Width) % 8));

                        // padding counts the bytes after that partial byte up to the stride, and
                        // these are zeroed whole; for a 4-byte stride and width 10 that is 4 - 1 -
                        // 1 = 2 bytes.
                        padding = newScanWidth - wordBits - 1;
                        ptr = wordBits;
                        for (int y = 0; y < height; y++)
                        {
                            int pedding = ptr;
                            newBits[pedding++] &= mask;
                            for (int x = 0; x < padding; x++)
                            {
                                newBits[pedding++] = 0;
                            }
                            ptr += newScanWidth;
                        }
                    }
                }
                SetBitmapDataFromBytes(bitmap, newBits);
                

            }
            catch
            {
                // On failure the bitmap created here is disposed.
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }

            return bitmap;
        }
        
        /// <summary>
        /// Performs the same inversion, widening and tail clearing as the method above, but
        /// computes each row's start from y instead of keeping a running pointer.
        /// </summary>
        public static Bitmap InverseBitmapColorAndAdjustSizeFor8Times_obsolete(Bitmap bmp)
        {
            Bitmap bitmap = null;
            try
            {
                if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                {
                    throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
                }

                int scanWidth, scanHeight;
                byte[] bits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
                int width = bmp.Width;
                int height = bmp.Height;

                // Adjust size
                if (bmp.Width % 8 != 0)
                {
                    width = (bmp.Width / 8 + 1) * 8;
                }

                bitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
                int newScanWidth, newScanHeight;
                byte[] newBits = GetBitmapDataInBytes(bitmap, out newScanWidth, out newScanHeight, -1);

                // Change bit color
                for (int i = 0; i < newBits.Length; i++)
                {
                    newBits[i] = (byte)~bits[i];
                }

                // Clear the tail bits
                if (bitmap.Width != bmp.Width)
                {
                    int ptr = 0;
                    int padding = 0;
                    if (bmp.Width % 8 == 0)
                    {
                        padding = newScanWidth - bmp.Width / 8;
                        for (int y = 0; y < height; y++)
                        {
                            ptr = y * newScanWidth + bmp.Width / 8;
                            for (int x = 0; x < padding; x++)
                            {
                                newBits[ptr++] = 0;
                            }
                        }
                   }
                    else
                    {
                        // The mask is built by clearing the low bits one at a time, once per added
                        // column. Six added columns clear bits 0..5 and give 0xC0, the same value
                        // as the shift above.
                        byte mask = 0xff;
                        byte bit = 0x01;
                        for (int i = 0; i < (bitmap.Width - bmp.Width) % 8; i++)
                        {
                            mask ^= bit;
                            bit <<= 1;
                        }

                        ptr = 0;
                        padding = newScanWidth - bmp.Width / 8 - 1;
                        for (int y = 0; y < height; y++)
                        {
                            ptr = y * newScanWidth + bmp.Width / 8;
                            newBits[ptr++] &= mask;
                            for (int x = 0; x < padding; x++)
                            {
                                newBits[ptr++] = 0;
                            }
                        }
                    }
                }
                SetBitmapDataFromBytes(bitmap, newBits);
                

            }
            catch
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }

            return bitmap;
        }
        


        // Note that this method only takes a bimap of PixelFormat.Format1bppIndexed, and other types of PixelFormat
        // will throw exception.
        public static void RotateBitmap180NoFlip(Bitmap bmp)
        {
            // Rotates a 1bpp bitmap by 180 degrees in place, moving pixel (x, y) to (width - 1 -
            // x, height - 1 - y). Only 1 bits are copied into a zeroed buffer, so the row padding
            // ends up 0.
            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidth, scanHeight;
            byte[] buffer = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            byte[] newBuffer = new byte[buffer.Length];
            int x, y;
            int byteOffset, byteOffset2;
            byte bitMask, bitMask2;

            // The walk goes column by column: byteOffset moves down the source column by
            // scanWidth, while byteOffset2 starts at the last row and moves up. Example: for width
            // 10, column 0 maps to column 9, which is byte 1 with mask 0x80 >> 1 = 0x40.
            int newRowOffset = (height - 1) * scanWidth;
            for (x = 0; x < width; x++)
            {
                byteOffset = x >> 3;
                byteOffset2 = newRowOffset + ((width - x - 1) >> 3);
                bitMask = (byte)(0x80 >> x % 8);
                bitMask2 = (byte)(0x80 >> (width - x - 1) % 8);
                for (y = 0; y < height; y++)
                {
                    if ((buffer[byteOffset] & bitMask) != 0)
                    {
                        newBuffer[byteOffset2] |= bitMask2;
                    }
                    byteOffset += scanWidth;
                    byteOffset2 -= scanWidth;
                }
                    
            }

            SetBitmapDataFromBytes(bmp, newBuffer);

            buffer = null;
            newBuffer = null;
        }

        public static void RotateBitmap180NoFlip_obsolete(Bitmap bmp)
        {
            // Uses the same mapping as RotateBitmap180NoFlip, recomputing both offsets for every
            // pixel instead of stepping them.
            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidth, scanHeight;
            byte[] buffer = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            byte[] newBuffer = new byte[buffer.Length];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    int byteOffset = y * scanWidth + (x >> 3);
                    byte bitMask = (byte)(0x80 >> (x % 8));
                    if ((buffer[byteOffset] & bitMask) != 0)
                    {
                        int newByteOffset = (height - y - 1) * scanWidth + ((width - x - 1) >> 3);
                        byte newBitMask = (byte)(0x80 >> ((width - x - 1) % 8));
                        newBuffer[newByteOffset] |= newBitMask;
                    }
                }
            }
            
            SetBitmapDataFromBytes(bmp, newBuffer);

            buffer = null;
            newBuffer = null;
        }

        // Note that this method only takes a bimap of PixelFormat.Format1bppIndexed, and other types of PixelFormat
        // will throw exception.
        public static void RotateBitmap(Bitmap bmp, int rotation)
        {
            // rotation counts degrees counterclockwise. RotateFlipType.Rotate90FlipNone turns
            // clockwise, so 90 is served by Rotate270FlipNone and 270 by Rotate90FlipNone. The
            // quarter turns swap Width and Height of the same Bitmap object, 180 uses the bit
            // routine above, and any other value leaves the bitmap unchanged.
            if (rotation == 90)
            {
                bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            else if (rotation == 180)
            {
                RotateBitmap180NoFlip(bmp);
            }
            else if (rotation == 270)
            {
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
        }

        // Note that this method only takes a bimap of PixelFormat.Format1bppIndexed, and other types of PixelFormat
        // will throw exception.
        public static void MirrorBitmap(Bitmap bmp)
        {
            // The MonoBitmap data shall have same byte order as the original bitmap
            bmp.RotateFlip(RotateFlipType.Rotate180FlipNone);
            // Rotating by 180 degrees flips both axes, and InvertBitmap then flips the rows back,
            // so the net result is a left-right mirror of the same bitmap.
            InvertBitmap(bmp);
        }

        // Note that this method only takes a bimap of PixelFormat.Format1bppIndexed, and other types of PixelFormat
        // will throw exception.
        public static void InvertBitmap(Bitmap bmp)
        {
            // Flips the bitmap upside down in place by swapping whole rows, padding included,
            // through a one-row temporary: row 0 with row height - 1, row 1 with row height - 2,
            // and so on.
            int height = bmp.Height;
            int scanWidth, scanHeight;
            byte[] buffer = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);


            byte[] row = new byte[scanWidth];

            // Only height / 2 swaps are made, so for height 5 rows 0 and 4 and rows 1 and 3 swap
            // and the middle row 2 stays put; height 1 makes no swap.
            int length = height >> 1;
            int offset1 = 0;
            int offset2 = (height - 1) * scanWidth;
            for (int y = 0; y < length; y++)
            {
                Array.Copy(buffer, offset1, row, 0, scanWidth);
                Array.Copy(buffer, offset2, buffer, offset1, scanWidth);
                Array.Copy(row, 0, buffer, offset2, scanWidth);
                offset1 += scanWidth;
                offset2 -= scanWidth;
            }

            SetBitmapDataFromBytes(bmp, buffer);
        }

        // Note that this method only takes a bimap of PixelFormat.Format1bppIndexed, and other types of PixelFormat
        // will throw exception.
        public static void InvertBitmap_obsolete(Bitmap bmp)
        {
            // Produces the same vertical flip by copying each 1 bit to row height - 1 - y of a
            // zeroed buffer, so unlike InvertBitmap its row padding ends up 0.
            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidth, scanHeight;
            byte[] buffer = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            byte[] newBuffer = new byte[buffer.Length];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    int byteOffset = y * scanWidth + (x >> 3);
                    byte bitMask = (byte)(0x80 >> (x % 8));
                    if ((buffer[byteOffset] & bitMask) != 0)
                    {
                        int newByteOffset = (height - y - 1) * scanWidth + (x >> 3);
                        byte newBitMask = (byte)(0x80 >> (x % 8));
                        newBuffer[newByteOffset] |= newBitMask;
                    }
                }
            }

            SetBitmapDataFromBytes(bmp, newBuffer);

            buffer = null;
            newBuffer = null;
        }


        public static Bitmap ConvertMetaFileToBitmap(Metafile metaFile, Size size, Color background)
        {
            // Renders the metafile stretched to size onto a new Format24bppRgb bitmap filled with
            // background; the caller owns the result.
            Bitmap newBmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);

            using (Graphics g = Graphics.FromImage(newBmp))
            {
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Nearest-neighbour sampling picks single source pixels without blending
                // neighbours, and the pixel offset mode shifts sampling by half a pixel.
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.Clear(background);
                g.DrawImage(metaFile, 0,0, size.Width, size.Height);
            }

            return newBmp;
        }

        public static Bitmap ConvertImageToBitmap(Image image)
        {
            // Copies an image 1:1 into a new Format24bppRgb bitmap. Drawing over a white clear
            // means transparent areas come out white, since the result has no alpha channel.
            Bitmap newBmp = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);

            using (Graphics g = Graphics.FromImage(newBmp))
            {
                g.Clear(Color.White);
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height),
                    0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            }

            return newBmp;
        }

        public static Bitmap ConvertImageToGrayscale(Image image, Size size)
        {
            // Step 1: convert fr. baseimage object to a bitmap if it is metafile type
            Image srcImage = image;
            // A metafile is first rasterized at the target size on white; any other image is drawn
            // directly and scaled by the DrawImage below.
            if (image is Metafile)		// convert metafile to bitmap
            {
                srcImage = ConvertMetaFileToBitmap(image as Metafile, size, Color.White); 
            }
            else
            {
                srcImage = image;
            }

            // Step 2 convert image
            Bitmap newBmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(newBmp))
            {
                using (ImageAttributes attr = new ImageAttributes())
                {
                    // Each of the first three rows gives one input channel's weight to all three
                    // outputs, so red, green and blue each become 0.3 R + 0.59 G + 0.11 B and the
                    // output is gray, while alpha passes through. Pure green, for example, becomes
                    // a gray of about 150.
                    ColorMatrix matrix = new ColorMatrix
                    (
                        new float[][]     
                        {
						    new float[]{(float)0.3,(float)0.3,(float)0.3,0.0f,0.0f},
						    new float[]{(float)0.59,(float)0.59,(float)0.59,0.0f,0.0f},
						    new float[]{(float)0.11,(float)0.11,(float)0.11,0.0f,0.0f},
						    new float[]{0.0f,0.0f,0.0f,1.0f,0.0f},
						    new float[]{0.0f,0.0f,0.0f,0.0f,1.0f}
					    }
                    );

                    attr.SetColorMatrix(matrix);

                    g.SmoothingMode = SmoothingMode.HighSpeed;

                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;

                    g.Clear(Color.White);
                    // The whole source is stretched to size. Because the target is 24bpp and
                    // cleared to white, partly transparent pixels blend toward white.
                    g.DrawImage(srcImage, new Rectangle(0, 0, size.Width, size.Height), 0, 0, srcImage.Width, srcImage.Height, GraphicsUnit.Pixel, attr);
                }
            }

            // If object needs to free new bmp object temporarily
            if (srcImage != image)
            {
                // Only the temporary metafile raster is disposed; the caller's image is left
                // alone.
                srcImage.Dispose();
            }

            return newBmp;
        }


        /// <summary>
        /// Returns a median-style threshold. It builds a 256-bin histogram of each pixel's green
        /// byte and returns the level at which the running count first exceeds half of width ×
        /// height, stepped back by one.
        /// </summary>
        public static int GetGrayscaleThresholdFromHistoram(byte[] bmpGrayscaleBytes, int width, int height, int scanWidth, int scanHeight, int pixelBytes)
        {
            int x, y;
            int byteOffset = 0;
            int rowByteOffset = 0;
            int[] grayLevelCounters = new int[256];
            for (y = 0; y < height; y++)
            {
                byteOffset = rowByteOffset;
                for (x = 0; x < width; x++)
                {
                    // With four bytes per pixel, byte 3 is alpha. Pixels with alpha 16 or less
                    // stay out of the histogram but still count in width × height below.
                    if (pixelBytes != 4 || bmpGrayscaleBytes[byteOffset + 3] > 16)
                    {
                        // Byte 1 is green in the B, G, R, A order GDI+ uses for 24bpp and 32bpp
                        // pixels. After the grayscale matrix all three channels are equal, so
                        // green stands for the gray level.
                        grayLevelCounters[bmpGrayscaleBytes[byteOffset + 1]]++;
                    }
                    byteOffset += pixelBytes;
                }
                rowByteOffset += scanWidth;
            }

            int total = 0;
            int pixelTotal = (width * height) / 2;
            for (x = 0; x < grayLevelCounters.Length; x++)
            {
                total += grayLevelCounters[x];
                if (total > pixelTotal)
                {
                    // Example: 10 pixels, 4 at level 50 and 6 at level 200. Half is 5, the total
                    // first exceeds it at 200 (10 > 5), and because lower levels contributed, 199
                    // is returned. If the total never exceeds half, for instance when most pixels
                    // are transparent, the loop runs out and 256 is returned.
                    if(x > 0 && total > grayLevelCounters[x])
                    {
                        x -= 1;
                    }
                    break;
                }
            }

            return x;
        }

        /// <summary>
        /// Returns 90% of the mean green level, rounded and limited to 0..255. Example: four opaque
        /// pixels at 100, 100, 200 and 200 sum to 600, and 600 / 4 × 0.9 = 135.
        /// </summary>
        public static int GetGrayscaleThresholdFromAverage(byte[] bmpGrayscaleBytes, int width, int height, int scanWidth, int scanHeight, int pixelBytes)
        {
            ulong total = 0;
            int x, y;
            int byteOffset = 0;
            int rowByteOffset = 0;
            for (y = 0; y < height; y++)
            {
                byteOffset = rowByteOffset;
                for (x = 0; x < width; x++)
                {
                    if (pixelBytes != 4 || bmpGrayscaleBytes[byteOffset + 3] > 16)
                    {
                        // The sum is a ulong, and each pixel adds at most 255, so it cannot
                        // overflow for bitmaps of any practical size.
                        total += bmpGrayscaleBytes[byteOffset + 1];
                    }
                    byteOffset += pixelBytes;
                }
                rowByteOffset += scanWidth;
            }

            // The divisor counts every pixel, including those skipped as transparent, so
            // transparent areas pull the threshold down. Math.Round rounds halves to even, so
            // 134.5 gives 134.
            uint pixelTotal = (uint)(width * height);
            int result = (int)Math.Round((float)total / pixelTotal * 0.9, 0);
            if (result < 0)
            {
                result = 0;
            }
            if (result > 255)
            {
                result = 255;
            }

            return result;
        }

        public static Bitmap ConvertGrayscaleBitmapToBitmap1bpp(Bitmap bmpGrayscale, int grayLevelThreshold = -1)
        {
            // The threshold is copied into a local so the ref overload can be called. A value
            // outside 0..255, such as the default -1, selects the average-based threshold, and the
            // value that was computed is then discarded.
            int dummyVariable = grayLevelThreshold;
            return ConvertGrayscaleBitmapToBitmap1bpp(bmpGrayscale, ref dummyVariable);
        }

        // The source bitmap must be 24bpp or 32bpp; the green colour component
        // is the value tested to determine gray levels
        public static Bitmap ConvertGrayscaleBitmapToBitmap1bpp(Bitmap bmpGrayscale, ref int grayLevelThreshold)
        {
            Bitmap bmp = null;
            try
            {
                // Thresholds a 24bpp or 32bpp image into a new Format1bppIndexed bitmap: pixels
                // whose green byte is at or below the threshold become black (bit cleared), and
                // all others stay white. Every exception, including the one for an unsupported
                // format, is swallowed; if it happens before the new bitmap exists, null is
                // returned.
                int pixelBytes = 0;
                if (bmpGrayscale.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    pixelBytes = 3;
                }
                else if (bmpGrayscale.PixelFormat == PixelFormat.Format32bppArgb
                      || bmpGrayscale.PixelFormat == PixelFormat.Format32bppPArgb
                      || bmpGrayscale.PixelFormat == PixelFormat.Format32bppRgb)
                {
                    pixelBytes = 4;
                }
                else
                {
                    throw new Exception("Source bitmap must be a 24bpp/32bpp format.");
                }

                // Get current grayscale data and bitmap structure
                int bmpScanWidth, bmpScanHeight;
                byte[] bmpGrayscaleBytes = GetBitmapDataInBytes(bmpGrayscale, out bmpScanWidth, out bmpScanHeight, -1);

                // Generate a new 1bpp bitmap new bitmap
                bmp = new Bitmap(
                    bmpGrayscale.Width, bmpGrayscale.Height, PixelFormat.Format1bppIndexed);
                int bmpWinScanWidth, bmpWinScanHeight;
                // The output starts as all 255, so only black pixels need writing.
                byte[] bmpWinBytes = GetBitmapDataInBytes(bmp, out bmpWinScanWidth, out bmpWinScanHeight, 255);

                // Construct the bitmap
                int x, y;
                int width = bmpGrayscale.Width;
                int height = bmpGrayscale.Height;
                int byteOffset = 0;
                int rowByteOffset = 0;
                byte bit = 0x80;
                int byteOffset2;
                int rowByteOffset2 = 0;
                int lightThreshold = grayLevelThreshold;
                // An out-of-range threshold is replaced by GetGrayscaleThresholdFromAverage, and
                // the value actually used is written back through the ref parameter, so the caller
                // learns it.
                if (lightThreshold < 0 || lightThreshold > 255)
                {
                    lightThreshold = GetGrayscaleThresholdFromAverage(
                            bmpGrayscaleBytes, width, height, bmpScanWidth, bmpScanHeight, pixelBytes);
                }
                grayLevelThreshold = lightThreshold;

                for (y = 0; y < height; y++)
                {
                    bit = 0x80;
                    byteOffset = rowByteOffset; // grayscale pointer
                    byteOffset2 = rowByteOffset2;   // 1bpp bitmap pointer
                    for (x = 0; x < width; x++)
                    {
                        // In a 32bpp source, pixels with alpha 16 or less stay white whatever
                        // their colour. Example with threshold 192: green 192 becomes black and
                        // green 193 stays white.
                        if (pixelBytes != 4 || bmpGrayscaleBytes[byteOffset + 3] > 16)
                        {
                            if (bmpGrayscaleBytes[byteOffset + 1] <= lightThreshold)
                            {
                                bmpWinBytes[byteOffset2] &= (byte)~bit;
                            }
                        }
                        byteOffset += pixelBytes;
                        // The output mask walks from 0x80 down to 1 and then moves to the next
                        // byte. It restarts at 0x80 on every row because output rows begin on byte
                        // boundaries.
                        if (bit == 1)
                        {
                            bit = 0x80;
                            byteOffset2++;
                        }
                        else
                        {
                            bit >>= 1;
                        }
                    }
                    rowByteOffset += bmpScanWidth;
                    rowByteOffset2 += bmpWinScanWidth;
                }

                SetBitmapDataFromBytes(bmp, bmpWinBytes);

            }
            catch
            {
            }

            return bmp;
        }


        // The source bitmap must be 24bpp or 32bpp; the green colour component
        // is the value tested to determine gray levels
        public static Bitmap ConvertGrayscaleBitmapToBitmap1bpp_FloydSteinbergDither(Bitmap bmpGrayscale, ref int grayLevelThreshold)
        {
            Bitmap bmp = null;
            try
            {
                // Thresholds like ConvertGrayscaleBitmapToBitmap1bpp, but spreads each pixel's
                // quantisation error over its unvisited neighbours with Floyd–Steinberg weights,
                // so mid grays become dot patterns. The error is written into the copy of the
                // source bytes held in bmpGrayscaleBytes; the source bitmap itself is not
                // modified.
                int pixelBytes = 0;
                if (bmpGrayscale.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    pixelBytes = 3;
                }
                else if (bmpGrayscale.PixelFormat == PixelFormat.Format32bppArgb
                      || bmpGrayscale.PixelFormat == PixelFormat.Format32bppPArgb
                      || bmpGrayscale.PixelFormat == PixelFormat.Format32bppRgb)
                {
                    pixelBytes = 4;
                }
                else
                {
                    throw new Exception("Source bitmap must be a 24bpp/32bpp format.");
                }

                // Get current grayscale data and bitmap structure
                int bmpScanWidth, bmpScanHeight;
                byte[] bmpGrayscaleBytes = GetBitmapDataInBytes(bmpGrayscale, out bmpScanWidth, out bmpScanHeight, -1);

                // Generate a new 1bpp bitmap new bitmap
                bmp = new Bitmap(
                    bmpGrayscale.Width, bmpGrayscale.Height, PixelFormat.Format1bppIndexed);
                int bmpWinScanWidth, bmpWinScanHeight;
                byte[] bmpWinBytes = GetBitmapDataInBytes(bmp, out bmpWinScanWidth, out bmpWinScanHeight, 255);

                // Construct the bitmap
                int x, y;
                int width = bmpGrayscale.Width;
                int height = bmpGrayscale.Height;
                int byteOffset = 0;
                int rowByteOffset = 0;
                byte bit = 0x80;
                int byteOffset2;
                int rowByteOffset2 = 0;
                int lightThreshold = grayLevelThreshold;
                if (lightThreshold < 0 || lightThreshold > 255)
                {
                    lightThreshold = GetGrayscaleThresholdFromAverage(
                            bmpGrayscaleBytes, width, height, bmpScanWidth, bmpScanHeight, pixelBytes);
                }
                grayLevelThreshold = lightThreshold;

                for (y = 0; y < height; y++)
                {
                    bit = 0x80;
                    byteOffset = rowByteOffset; // grayscale pointer
                    byteOffset2 = rowByteOffset2;   // 1bpp bitmap pointer
                    for (x = 0; x < width; x++)
                    {
                        if (pixelBytes != 4 || bmpGrayscaleBytes[byteOffset + 3] > 16)
                        {
                            // See if this is a light pixel or dark pixel

                            byte srcValue = bmpGrayscaleBytes[byteOffset + 1];
                            byte dstValue;
                            // Each pixel is quantised to 0 or 255 against the threshold rather
                            // than the midpoint, and dif is its distance from the chosen value.
                            // Only the neighbours' green bytes are adjusted, since green is the
                            // only byte ever read.
                            if (srcValue <= lightThreshold)
                            {
                                dstValue = 0;
                            }
                            else
                            {
                                dstValue = 255;
                            }

                            // Apply Floyd Steinberg Dithering
                            int dif;
                            int newValue;
                            int offset2;
                            // A pixel lighter than its black result pushes the error into its
                            // neighbours as extra lightness; a pixel darker than its white result
                            // subtracts it. The shift pairs approximate 7/16, 5/16, 3/16 and 1/16:
                            // for dif = 100 the right neighbour gets 50 - 6 = 44, bottom 25 + 6 =
                            // 31, bottom-left 12 + 6 = 18 and bottom-right 6.
                            if (srcValue > dstValue)
                            {
                                dif = srcValue - dstValue;
                                // Right
                                if (x < width - 1)
                                {
                                    // The + 1 selects the green byte of the neighbouring pixel;
                                    // adding pixelBytes moves one pixel right, and adding
                                    // bmpScanWidth moves one row down.
                                    offset2 = byteOffset + pixelBytes + 1;
                                    newValue = bmpGrayscaleBytes[offset2] + (dif >> 1) - (dif >> 4);
                                    // Each neighbour is clamped to 255 before it is stored, so
                                    // accumulated error cannot wrap the byte.
                                    if (newValue > 255)
                                    {
                                        newValue = 255;
                                    }
                                    bmpGrayscaleBytes[offset2] = (byte)newValue;
                                }
                                // Bottom
                                if (y < height - 1)
                                {
                                    // Bottom-Center
                                    offset2 = byteOffset + bmpScanWidth + 1;
                                    newValue = bmpGrayscaleBytes[offset2] + (dif >> 2) + (dif >> 4);
                                    if (newValue > 255)
                                    {
                                        newValue = 255;
                                    }
                                    bmpGrayscaleBytes[offset2] = (byte)newValue;

                                    if (x > 0)
                                    {
                                        // Bottom-Left
                                        offset2 = byteOffset + bmpScanWidth - pixelBytes + 1;
                                        newValue = bmpGrayscaleBytes[offset2] + (dif >> 3) + (dif >> 4);
                                        if (newValue > 255)
                                        {
                                            newValue = 255;
                                        }
                                        bmpGrayscaleBytes[offset2] = (byte)newValue;
                                    }
                                    if (x < width - 1)
                                    {
                                        // Bottom-Right
                                        offset2 = byteOffset + bmpScanWidth + pixelBytes + 1;
                                        newValue = bmpGrayscaleBytes[offset2] + (dif >> 4);
                                        if (newValue > 255)
                                        {
                                            newValue = 255;
                                        }
                                        bmpGrayscaleBytes[offset2] = (byte)newValue;
                                    }
                                }
                            }
                            else if (srcValue < dstValue)
                            {
                                dif = dstValue - srcValue;
                                // Right
                                if (x < width - 1)
                                {
                                    offset2 = byteOffset + pixelBytes + 1;
                                    newValue = bmpGrayscaleBytes[offset2] - (dif >> 1) + (dif >> 4);
                                    // Subtracted error is clamped at 0 for the same reason.
                                    if (newValue < 0)
                                    {
                                        newValue = 0;
                                    }
                                    bmpGrayscaleBytes[offset2] = (byte)newValue;
                                }
                                // Bottom
                                if (y < height - 1)
                                {
                                    // Bottom-Center
                                    offset2 = byteOffset + bmpScanWidth + 1;
                                    newValue = bmpGrayscaleBytes[offset2] - (dif >> 2) - (dif >> 4);
                                    if (newValue < 0)
                                    {
                                        newValue = 0;
                                    }
                                    bmpGrayscaleBytes[offset2] = (byte)newValue;

                                    if (x > 0)
                                    {
                                        // Bottom-Left
                                        offset2 = byteOffset + bmpScanWidth - pixelBytes + 1;
                                        newValue = bmpGrayscaleBytes[offset2] - (dif >> 3) - (dif >> 4);
                                        if (newValue < 0)
                                        {
                                            newValue = 0;
                                        }
                                        bmpGrayscaleBytes[offset2] = (byte)newValue;
                                    }
                                    if (x < width - 1)
                                    {
                                        // Bottom-Right
                                        offset2 = byteOffset + bmpScanWidth + pixelBytes + 1;
                                        newValue = bmpGrayscaleBytes[offset2] - (dif >> 4);
                                        if (newValue < 0)
                                        {
                                            newValue = 0;
                                        }
                                        bmpGrayscaleBytes[offset2] = (byte)newValue;
                                    }
                                }
                            }

                            // Only a dstValue of 0 writes to the output; white pixels keep the
                            // initial 255.
                            if (dstValue == 0)
                            {
                                bmpWinBytes[byteOffset2] &= (byte)~bit;
                            }
                        }
                        byteOffset += pixelBytes;
                        if (bit == 1)
                        {
                            bit = 0x80;
                            byteOffset2++;
                        }
                        else
                        {
                            bit >>= 1;
                        }
                    }
                    rowByteOffset += bmpScanWidth;
                    rowByteOffset2 += bmpWinScanWidth;
                }

                SetBitmapDataFromBytes(bmp, bmpWinBytes);

            }
            catch
            {
            }

            return bmp;
        }


        // Byte aligned; for 1bpp-indexed bitmap only; assuming new size is 2 times of the original size
        // one bit will become 2 bits that must be mapped on byte boundary on both width and height
        public static Bitmap DoubleBitmapRows(Bitmap bmp, Size newSize)
        {
            // A bitmap that is not 1bpp comes back unchanged as the same instance. Otherwise a new
            // bitmap with the same width and newSize.Height is filled by writing each source row
            // twice; newSize.Width is not used.
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                return bmp;
            }

            int scanRowSize, scanColumnSize;
            byte[] srcBits = GetBitmapDataInBytes(bmp, out scanRowSize, out scanColumnSize, -1);
            Bitmap newBmp = new Bitmap(bmp.Width, newSize.Height, PixelFormat.Format1bppIndexed);
            int newScanRowSize, newScanColumnSize;
            byte[] newBits = GetBitmapDataInBytes(newBmp, out newScanRowSize, out newScanColumnSize, 255);

            int srcOffset = 0;
            int offset = 0;
            for (int col = 0; col < scanColumnSize; col++)
            {
                srcOffset = col * scanRowSize;
                // Copying stops when the new buffer is full: for a 3-row source and newSize.Height
                // 5 the rows come out as 0, 0, 1, 1, 2. Any rows beyond twice the source height
                // stay white.
                if (offset + scanRowSize > newBits.Length)
                {
                    break;
                }
                // The source stride serves both buffers because the width does not change.
                Array.Copy(srcBits, srcOffset, newBits, offset, scanRowSize);
                offset += scanRowSize;
                if (offset + scanRowSize <= newBits.Length)
                {
                    Array.Copy(srcBits, srcOffset, newBits, offset, scanRowSize);
                    offset += scanRowSize;
                }
            }

            SetBitmapDataFromBytes(newBmp, newBits);

            return newBmp;
        }

        public static Bitmap DoubleBitmapColumns(Bitmap bmp, Size newSize)
        {
            // A bitmap that is not 1bpp comes back unchanged. Otherwise each source byte yields
            // two destination bytes, with the high nibble indexing doubleBits for the first and
            // the low nibble for the second. newSize.Height is not used, so the height stays that
            // of the source.
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                return bmp;
            }

            int scanRowSize, scanColumnSize;
            byte[] srcBits = GetBitmapDataInBytes(bmp, out scanRowSize, out scanColumnSize, -1);
            Bitmap newBmp = new Bitmap(newSize.Width, bmp.Height, PixelFormat.Format1bppIndexed);
            int newScanRowSize, newScanColumnSize;
            byte[] newBits = GetBitmapDataInBytes(newBmp, out newScanRowSize, out newScanColumnSize, 255);

            byte[] doubleBits = new byte[] { 0x00, 0x03, 0x0C, 0x0F, 0x30, 0x33, 0x3C, 0x3F,
                                             0xC0, 0xC3, 0xCC, 0xCF, 0xF0, 0xF3, 0xFC, 0xFF };
            int rowByteOffset = 0;
            int x2;
            byte b, doubledByte;
            int upper, lower;
            int colOffset = 0;
            int i = 0;
            for (int row = 0; row < scanColumnSize; row++)
            {
                i = 0;
                x2 = 0; // Dest Bit Pointer
                // The loop walks the full source stride, padding bytes included, and breaks as
                // soon as the destination row is full. Example: width 10 has a 4-byte stride, and
                // doubled to width 20 the new stride is also 4, so two source bytes fill the row
                // and the break follows.
                for (int col = 0; col < scanRowSize; col++)
                {
                    // colOffset + i addresses the source byte: i restarts on every row, while
                    // colOffset advances by the source stride.
                    b = srcBits[colOffset + i];
                    i++;
                    upper = (b & 0xF0) >> 4;
                    doubledByte = doubleBits[upper];
                    newBits[rowByteOffset + x2] = doubledByte;
                    if (++x2 >= newScanRowSize)
                    {
                        break;
                    }

                    lower = b & 0x0F;
                    doubledByte = doubleBits[lower];
                    newBits[rowByteOffset + x2] = doubledByte;
                    if (++x2 >= newScanRowSize)
                    {
                        break;
                    }
                }
                colOffset += scanRowSize;
                rowByteOffset += newScanRowSize;
            }

            SetBitmapDataFromBytes(newBmp, newBits);

            return newBmp;
        }

        public static void ClipBitmap(Bitmap bmp, Rectangle clipRect)
        {
            // Nothing is done when the clip starts at the origin and covers the whole bitmap;
            // otherwise the int overload whitens everything outside the clip.
            if (clipRect.Left == 0 && clipRect.Top == 0
             && (bmp.Width <= clipRect.Width && bmp.Height <= clipRect.Height))
            {
                return;
            }

            ClipBitmap(bmp, clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
        }

        public static void ClipBitmap(Bitmap bmp, int offsetX, int offsetY, int clipWidth, int clipHeight)
        {
            // Sets every pixel outside the clip rectangle to 1 (white) in place, leaving the
            // bitmap size unchanged. Example: a 10×10 bitmap clipped to (2, 2, 5, 5) keeps columns
            // and rows 2..6 and whitens the rest. Pixels are addressed one bit each, so the bitmap
            // must be 1bpp.
            int width = bmp.Width;
            int height = bmp.Height;

            if (offsetX == 0 && offsetY == 0 && width <= clipWidth && height <= clipHeight)
            {
                return;
            }

            int scanWidth, scanHeight;
            byte[] buffer = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    if (x < offsetX || x >= offsetX + clipWidth || y < offsetY || y >= offsetY + clipHeight)
                    {
                        int byteOffset = y * scanWidth + (x >> 3);
                        byte bitMask = (byte)(0x80 >> (x % 8));
                        buffer[byteOffset] |= bitMask;
                    }
                }
            }

            SetBitmapDataFromBytes(bmp, buffer);
        }



        public static void TintBitmap(Bitmap bmp, float percent)
        {
            // The mask comes from DotPattern.GetTintMask, and the overload below requires it to be
            // 8×8.
            DotPattern mask = DotPattern.GetTintMask(percent);
            TintBitmap(bmp, mask);
        }

        public static void TintBitmap(Bitmap bmp, DotPattern mask)
        {
            if (mask.Width != 8 || mask.Height != 8)
            {
                throw new InvalidOperationException("Invalid tint mask retrieved. Must be a 8x8 mask.");
            }
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            }

            // Every mask byte is checked: a mask of all 0xFF leaves the bitmap untouched, and a
            // mask of all 0x00 turns it entirely white.
            bool allBlack = true;
            bool allWhite = true;
            for (int i = 0; i < mask.Pattern.Length; i++)
            {
                if (mask.Pattern[i] != 0) allBlack = false;
                if (mask.Pattern[i] != 0xFF) allWhite = false;
            }

            if (allWhite)
            {
                // No operation
                return;
            }

            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);

            // Apply the mask
            if (allBlack)
            {
                for (int i = 0; i < bmpBits.Length; i++)
                {
                    bmpBits[i] = 0xFF;
                }
            }
            else
            {
                // For any other mask, each bitmap byte of row y is ORed with the complement of
                // mask row y % 8, forcing white wherever the mask bit is 0 and keeping the pixel
                // where it is 1. Example: mask row 0xAA gives 0x55, whitening columns 1, 3, 5 and
                // 7 of every byte, so the pattern repeats every 8 columns and every 8 rows.
                byte[] revMask = new byte[mask.Pattern.Length];
                int i;
                for (i = 0; i < revMask.Length; i++)
                {
                    revMask[i] = (byte)~mask.Pattern[i];
                }

                int x, y;
                int offset = 0;
                // The loop covers scanHeight rows across the full stride, so padding bytes are
                // tinted too.
                for (y = 0; y < scanHeight; y++)
                {
                    for (x = 0; x < scanWidth; x++)
                    {
                        bmpBits[offset + x] |= revMask[y % 8];
                    }
                    offset += scanWidth;
                }

            }

            SetBitmapDataFromBytes(bmp, bmpBits);
        }


        public static void MakeBitmapTransparent(Bitmap bmp, Color transparentColor, float tollerence)
        {
            // MakeTransparent handles the exact colour first. The tolerance pass below runs only
            // if the bitmap is Format32bppArgb afterwards; otherwise the method stops here.
            bmp.MakeTransparent(transparentColor);
            if (bmp.PixelFormat != PixelFormat.Format32bppArgb)
            {
                return;
            }

            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);

            // The tolerance is a fraction of 256, rounded and cast to byte: 0.1 gives round(25.6)
            // = 26.
            byte channelTolerance = (byte)Math.Round((float)256 * tollerence, 0);

            int w = bmp.Width;
            int h = bmp.Height;
            int x, y;
            int offset = 0;
            byte r = transparentColor.R;
            byte g = transparentColor.G;
            byte b = transparentColor.B;
            // The per-channel bounds are clamped to 0 and 255 and form a quick box test that runs
            // before the distance test.
            byte minR = (byte)((r > channelTolerance) ? r - channelTolerance : 0);
            byte minG = (byte)((g > channelTolerance) ? g - channelTolerance : 0);
            byte minB = (byte)((b > channelTolerance) ? b - channelTolerance : 0);
            byte maxR = (byte)((r + channelTolerance < 255) ? r + channelTolerance : 255);
            byte maxG = (byte)((g + channelTolerance < 255) ? g + channelTolerance : 255);
            byte maxB = (byte)((b + channelTolerance < 255) ? b + channelTolerance : 255);
            for (y = 0; y < h; y++)
            {

                offset = scanWidth * y;

                for (x = 0; x < w; x++)
                {
                    byte rTest, gTest, bTest;
                    // In 32bpp ARGB memory each pixel is stored as B, G, R, A, so offsets 0, 1 and
                    // 2 are blue, green and red, and offset 3 is alpha.
                    bTest = bmpBits[offset + 0];
                    gTest = bmpBits[offset + 1];
                    rTest = bmpBits[offset + 2];
                    // Inside the box, a pixel must also lie closer than the tolerance in RGB
                    // distance. With white as the colour and tolerance 26, pixel (240, 250, 255)
                    // scores 15² + 5² + 0² = 250 < 676 and becomes transparent. Only its alpha is
                    // zeroed; the colour bytes stay.
                    if (rTest >= minR && rTest <= maxR && gTest >= minG && gTest <= maxG && bTest >= minB && bTest <= maxB
                        && (((rTest - r) * (rTest - r) + (gTest - g) * (gTest - g) + (bTest - b) * (bTest - b)) < channelTolerance * channelTolerance))
                    {
                        bmpBits[offset + 3] = 0;
                    }
                    offset += 4;
                }
            }

            SetBitmapDataFromBytes(bmp, bmpBits);
        }

        /// <summary>
        /// Bits set to 1 are smeared right by 0..deltaX columns, so the width grows by deltaX and
        /// the pixel itself is kept. The buffer returned has byte-aligned rows,
        /// newScanWidth = (newWidth+7)/8.
        /// </summary>
        public static byte[] EmboldenBitmapBit(byte[] bmpBits, int width, int height, int scanWidth, int deltaX, int deltaY, out int newWidth, out int newHeight, out int newScanWidth)
        {
            byte[] newBmpBits = null;

            // The height does not grow: deltaY thickens rows within the existing height, while
            // deltaX adds columns. newBmpBits starts zeroed.
            newHeight = height;
            newWidth = width + deltaX;
            newScanWidth = (newWidth + 7) >> 3;
            newBmpBits = new byte[newScanWidth * newHeight];

            int x, dx, y, dy;
            int srcOffsetY = 0;
            int dstOffsetY = 0;
            byte srcBitMask;
            byte dstBitMask;

            for (y = 0; y < height; y++)
            {   
                // Example: with deltaX = 1, a single set bit in column 4 sets columns 4 and 5 of
                // the output, so a one-pixel stroke becomes two pixels wide.
                for (x = newWidth - 1; x >= 0; x--)
                {
                    dstBitMask = ((x == 0) ? (byte)0x80 : (byte)(0x80 >> (x % 8)));
                    // For deltaX = 2, output column x collects source columns x, x-1 and x-2.
                    for (dx = 0; dx <= deltaX; dx++)
                    {
                        if (x - dx >= 0 && x - dx < width)
                        {
                            // Output columns beyond the source width collect only from the last
                            // source columns, so the deltaX new columns on the right hold the
                            // spread of the right edge.
                            srcBitMask = ((x - dx) % 8 == 0) ? (byte)0x80 : (byte)(0x80 >> ((x - dx) % 8));
                            
                            if ((bmpBits[srcOffsetY + ((x - dx) >> 3)] & srcBitMask) != 0)
                            {
                                newBmpBits[dstOffsetY + (x >> 3)] |= dstBitMask;
                            }
                        }
                    }
                }
                srcOffsetY += scanWidth;
                dstOffsetY += newScanWidth;
            }

            // Vertical thickening works outward from the middle row. In this upper pass, row y is
            // ORed with the deltaY rows above it, visiting rows from height / 2 upward so the rows
            // it reads are still unchanged. Example with height 6 and deltaY 1: rows 1..3 each
            // gain the row above them, and row 0 gains nothing.
            y = height / 2;
            while (y >= 0)
            {
                srcOffsetY = dstOffsetY = y * newScanWidth;
                dy = 1;
                while (dy <= deltaY)
                {
                    srcOffsetY -= newScanWidth;
                    for (x = 0; x < newScanWidth; x++)
                    {
                        // Rows above row 0 are skipped; srcOffsetY may go negative, but it is not
                        // read then.
                        if (y - dy >= 0)
                        {
                            newBmpBits[dstOffsetY + x] |= newBmpBits[srcOffsetY + x];
                        }
                    }
                    dy++;
                }
                y--;
            }

            // The lower pass mirrors the upper one: from the middle row downward, row y gains the
            // deltaY rows below it, which are still unchanged. In the example row 3 takes part in
            // both passes and gains rows 2 and 4, while row 5 gains nothing.
            y = height / 2;
            while (y < height)
            {
                srcOffsetY = dstOffsetY = y * newScanWidth;
                dy = 1;
                while (dy <= deltaY)
                {
                    srcOffsetY += newScanWidth;
                    for (x = 0; x < newScanWidth; x++)
                    {
                        if (y + dy < height)
                        {
                            newBmpBits[dstOffsetY + x] |= newBmpBits[srcOffsetY + x];
                        }
                    }
                    dy++;
                }
                y++;
            }

            return newBmpBits;
        }


        #endregion
        //------------------------------------------------------------------


        //------------------------------------------------------------------
        // Additional Power Bitmap Generation Engine
        //------------------------------------------------------------------
        #region Additional Bitmap Generation Engine
        public static Bitmap GenerateBlank1bppBitmap(int width, int height, bool white)
        {
            // An initialValue of 255 sets every bit (white in this file's convention) and 0 clears
            // every bit. The filled buffer must be written back because GetBitmapDataInBytes fills
            // only the copy.
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
            int scanWidth, scanHeight;
            byte[] bitsData = GetBitmapDataInBytes(bitmap, out scanWidth, out scanHeight, white ? 255 : 0);
            SetBitmapDataFromBytes(bitmap, bitsData);

            return bitmap;
        }

        public static void Save1BppIndexedBitmap(Bitmap bitmap, string fileName)
        {
            // The directory part of fileName, as returned by
            // FileIOUtility.GetPathNameFromFullPath, is created when it is non-empty and does not
            // exist.
            string path = FileIOUtility.GetPathNameFromFullPath(fileName);
            if (path != null && path != string.Empty && ! Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            int scanWidth, scanHeight;
            byte[] bits = GetBitmapDataInBytes(bitmap, out scanWidth, out scanHeight, -1);

            // The header is 0x3E bytes: a 14-byte file header, a 40-byte info header and an 8-byte
            // two-entry palette, so realSize is 62 plus the pixel bytes.
            byte[] head = new byte[0x3E];
            long realSize = head.Length + bits.Length;

            // The general file header (14 Bytes)
            head[0x00] = (byte)(0x42);
            head[0x01] = (byte)(0x4D);
            head[0x02] = (byte)((realSize) & 0xFF);               // Size of file in bytes
            head[0x03] = (byte)((realSize >> 8) & 0xFF);          // Size of file in bytes
            head[0x04] = (byte)((realSize >> 16) & 0xFF);         // Size of file in bytes
            head[0x05] = (byte)((realSize >> 24) & 0xFF);         // Size of file in bytes
            head[0x06] = (byte)(0x00);        // Must be zero
            head[0x07] = (byte)(0x00);        // Must be zero
            head[0x08] = (byte)(0x00);        // Must be zero
            head[0x09] = (byte)(0x00);        // Must be zero
            head[0x0A] = (byte)(0x3E);        // Byte offset to the pixel address
            head[0x0B] = (byte)(0x00);        // Byte offset to the pixel address
            head[0x0C] = (byte)(0x00);        // Byte offset to the pixel address
            head[0x0D] = (byte)(0x00);        // Byte offset to the pixel address

            // The Header For Old Window Format (40 Bytes)
            head[0x0E] = (byte)(0x28);        // Number of bytes required by this header
            head[0x0F] = (byte)(0x00);        // Number of bytes required by this header
            head[0x10] = (byte)(0x00);        // Number of bytes required by this header
            head[0x11] = (byte)(0x00);        // Number of bytes required by this header
            // Width and height are written little-endian from the bitmap itself. A positive height
            // tells BMP readers that rows are stored bottom-up, which is why the rows are written
            // in reverse below.
            head[0x12] = (byte)((bitmap.Width) & 0xFF); // Image width
            head[0x13] = (byte)((bitmap.Width >> 8) & 0xFF); // Image width
            head[0x14] = (byte)((bitmap.Width >> 16) & 0xFF); // Image width
            head[0x15] = (byte)((bitmap.Width >> 24) & 0xFF); // Image width
            head[0x16] = (byte)((bitmap.Height) & 0xFF); // Image height
            head[0x17] = (byte)((bitmap.Height >> 8) & 0xFF); // Image height
            head[0x18] = (byte)((bitmap.Height >> 16) & 0xFF); // Image height
            head[0x19] = (byte)((bitmap.Height >> 24) & 0xFF); // Image height
            head[0x1A] = (byte)(0x01);        // Must be one (1 bit color indexed)
            head[0x1B] = (byte)(0x00);        // Must be one (1 bit color indexed)
            head[0x1C] = (byte)(0x01);        // Bit count (1 bit color indexed)
            head[0x1D] = (byte)(0x00);        // Bit count (1 bit color indexed)
            head[0x1E] = (byte)(0x00);        // Type of compression
            head[0x1F] = (byte)(0x00);        // Type of compression
            head[0x20] = (byte)(0x00);        // Type of compression
            head[0x21] = (byte)(0x00);        // Type of compression
            // A size of 0 is allowed for uncompressed BMP data, which is what the compression
            // field above declares.
            head[0x22] = (byte)(0x00);        // Size of image in bytes
            head[0x23] = (byte)(0x00);        // Size of image in bytes
            head[0x24] = (byte)(0x00);        // Size of image in bytes
            head[0x25] = (byte)(0x00);        // Size of image in bytes
            head[0x26] = (byte)(0x60);        // Horizontal resolution in pixels/meter
            head[0x27] = (byte)(0x00);        // Horizontal resolution in pixels/meter
            head[0x28] = (byte)(0x00);        // Horizontal resolution in pixels/meter
            head[0x29] = (byte)(0x00);        // Horizontal resolution in pixels/meter
            head[0x2A] = (byte)(0x60);        // Vertical resolution in pixels/meter
            head[0x2B] = (byte)(0x00);        // Vertical resolution in pixels/meter
            head[0x2C] = (byte)(0x00);        // Vertical resolution in pixels/meter
            head[0x2D] = (byte)(0x00);        // Vertical resolution in pixels/meter
            head[0x2E] = (byte)(0x02);        // Number of colors in the color palette
            head[0x2F] = (byte)(0x00);        // Number of colors in the color palette
            head[0x30] = (byte)(0x00);        // Number of colors in the color palette
            head[0x31] = (byte)(0x00);        // Number of colors in the color palette
            head[0x32] = (byte)(0x02);        // Number of important colors used
            head[0x33] = (byte)(0x00);        // Number of important colors used
            head[0x34] = (byte)(0x00);        // Number of important colors used
            head[0x35] = (byte)(0x00);        // Number of important colors used

            // Color Palette (8 Bytes)
            head[0x36] = (byte)(0x00);        // Color Black
            head[0x37] = (byte)(0x00);        // Color Black
            head[0x38] = (byte)(0x00);        // Color Black
            head[0x39] = (byte)(0xFF);        // Color Black
            head[0x3A] = (byte)(0xFF);        // Color White
            head[0x3B] = (byte)(0xFF);        // Color White
            head[0x3C] = (byte)(0xFF);        // Color White
            head[0x3D] = (byte)(0xFF);        // Color White

            // OpenOrCreate followed by SetLength(0) truncates an existing file, so a shorter image
            // never leaves old bytes at the end.
            using (FileStream fileOut = new FileStream(fileName, FileMode.OpenOrCreate))
            {
                fileOut.SetLength(0);
                // Save bitmap into a file
                fileOut.Write(head, 0, head.Length);
                for (int i = 0; i < scanHeight; i++)
                {
                    // Rows go out last to first. The GDI+ stride is a multiple of 4 bytes, which
                    // matches BMP row alignment, so each row is written with its padding as is.
                    // The palette written is always the black-then-white pair above, whatever the
                    // bitmap's own palette is.
                    fileOut.Write(bits, (scanHeight - (i + 1)) * scanWidth, scanWidth);
                }
                fileOut.Flush();
                fileOut.Close();
                fileOut.Dispose();
            }



        }

        //------------------------------------------------------------------

        // Draw a Label inside the given bitmap, leaving a border of borderWidth pixels

        public static void DrawTextOnBitmap(Bitmap bitmap, string text, Font font, int borderWidth, bool drawBox, float tintPercent, System.Drawing.Brush backgroundBrush)
        {
            // A border that takes up the whole width or height leaves no room, and the method
            // returns without drawing. When borderWidth × 2 equals a side exactly, the label size
            // has a zero side, and GenerateTextBitmap then sizes the label to the measured text
            // instead.
            if (borderWidth * 2 > bitmap.Width || borderWidth * 2 > bitmap.Height)
            {
                return;
            }

            // Example: a 100×40 bitmap with border 3 gets a 94×34 label placed at (3, 3).
            Size newSize = new Size(bitmap.Width - borderWidth * 2, bitmap.Height - borderWidth * 2);
            Bitmap bmpLabel = GenerateTextBitmap(text, font, newSize, drawBox, backgroundBrush);
            // Apply the tint
            TintBitmap(bmpLabel, tintPercent);

            int scanWidth, scanHeight;
            byte[] bits = GetBitmapDataInBytes(bitmap, out scanWidth, out scanHeight, -1);

            // With inverse true, the label's black pixels become black on the target, while its
            // white pixels leave the target as it was, so earlier content under the label is kept
            // rather than erased. The target must be 1bpp because its bits are edited as such.
            SetBitmapOnBitmapBits(bmpLabel, true, bits, scanWidth, scanHeight, borderWidth, borderWidth);
            SetBitmapDataFromBytes(bitmap, bits);
        }

        public static Bitmap GenerateTextBitmap(string text, Font font, Size definedSize)
        {
            Bitmap bitmap = null;

            try
            {
                Size newSize = definedSize;
                // A zero width or height means the bitmap is sized to the text, as measured on a
                // screen Graphics with single-bit grid-fit rendering. SizeF.ToSize truncates, so a
                // measured 50.7 × 18.4 becomes 50 × 18.
                if (newSize.Width == 0 || newSize.Height == 0)
                {
                    // The bitmap must be big enough to hold the text
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                        SizeF szf = g.MeasureString(text, font);
                        newSize = szf.ToSize();
                    }
                }

                Rectangle textRect = new Rectangle(0, 0, newSize.Width, newSize.Height);

                // Load bitmap into GRAYSCALE bitmap
                // Generate a default label bitmap (black letters on white background 
                using(Bitmap bmpGrayscale = new Bitmap(newSize.Width, newSize.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics g = Graphics.FromImage(bmpGrayscale))
                    {
                        g.PageUnit = GraphicsUnit.Pixel;
                        g.SmoothingMode = SmoothingMode.None;
                        g.Clear(Color.White);
                        StringFormat strFmt = new StringFormat();
                        strFmt.LineAlignment = StringAlignment.Center;
                        strFmt.Alignment = StringAlignment.Center;
                        // The text is centred both ways and drawn black on white into a 24bpp
                        // bitmap. The drawing Graphics sets no text rendering hint, so glyph edges
                        // may come out gray.
                        g.DrawString(text, font, Brushes.Black, textRect, strFmt);
                        // The fixed threshold of 192 used next turns every pixel whose green level
                        // is 192 or darker black, so gray edge pixels at or below 192 join the
                        // glyph and lighter ones are dropped.
                        g.Flush();
                        
                        // Construct new pixel-tatic bitmap
                        bitmap = ConvertGrayscaleBitmapToBitmap1bpp(bmpGrayscale, 192);
                    }
                }
            }
            catch
            {
            }

            // Any exception is swallowed, so a null result means the label could not be built.
            return bitmap;
        }


        public static Bitmap GenerateTextBitmap(string text, Font font, Size definedSize, bool drawBox, System.Drawing.Brush backgroundBrush)
        {
            Bitmap bitmap = null;
            Pen pen = null;

            try
            {
                Size newSize = definedSize;
                if (newSize.Width == 0 || newSize.Height == 0)
                {
                    // The bitmap must be big enough to hold the text
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                        SizeF szf = g.MeasureString(text, font);
                        newSize = szf.ToSize();
                    }
                }

                Rectangle textRect = new Rectangle(0, 0, newSize.Width, newSize.Height);

                // The box pen is 2 pixels wide, or 1 pixel when either side is 2 or less.
                if (newSize.Width > 2 && newSize.Height > 2)
                {
                    pen = new Pen(Color.Black, 2.0F);
                }
                else
                {
                    pen = new Pen(Color.Black, 1.0F);
                }

                // Load bitmap into GRAYSCALE bitmap
                // Generate a default label bitmap (black letters on white background 
                using (Bitmap bmpGrayscale = new Bitmap(newSize.Width, newSize.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics g = Graphics.FromImage(bmpGrayscale))
                    {
                        g.PageUnit = GraphicsUnit.Pixel;
                        g.SmoothingMode = SmoothingMode.None;
                        g.Clear(Color.White);
                        if (backgroundBrush != null)
                        {
                            // The background brush is painted in gray as well and goes through the
                            // same threshold, so a fill whose green level is 192 or darker turns
                            // black and a lighter fill disappears.
                            g.FillRectangle(backgroundBrush, textRect);
                        }
                        StringFormat strFmt = new StringFormat();
                        strFmt.LineAlignment = StringAlignment.Center;
                        strFmt.Alignment = StringAlignment.Center;
                        g.DrawString(text, font, Brushes.Black, textRect, strFmt);
                        if (drawBox)
                        {
                            // The box is inset by half the pen width so the whole stroke lies
                            // inside the bitmap: with the 2-pixel pen on a 60×20 label the
                            // rectangle is (1, 1, 58, 18).
                            g.DrawRectangle(pen, pen.Width / 2, pen.Width / 2, newSize.Width - pen.Width, newSize.Height - pen.Width);
                        }
                        g.Flush();

                        // Construct new pixel-tatic bitmap
                        bitmap = ConvertGrayscaleBitmapToBitmap1bpp(bmpGrayscale, 192);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The pen is released in finally whether or not the drawing succeeded.
                if (pen != null)
                {
                    pen.Dispose();
                }
            }

            return bitmap;
        }

        #endregion
        //------------------------------------------------------------------
    }
}
