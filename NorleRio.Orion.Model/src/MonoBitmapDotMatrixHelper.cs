using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
	/// <summary>
	/// This class encapsulate helper static methods for converting or processing
	/// monochrome 1bpp bitmaps for dot matrix printers.
	/// </summary>
	/// <remarks>
	/// For dot matrix technology, a solid (black) dot in a bitmap represents bit 0,
	/// a white dot represents bit 1. When converting monochrome bitmaps to dot matrix,
	/// inversion is used to change bit value to be inverted (as well as various 
	/// operations follow inconsistently afterwards). This is the bit-in-bit definition.
	/// 
	/// On the other hand, in .net framework's bitmap, a solid (black) dot in a bitmap 
	/// represents bit 1, a white dot represents bit 0. For a 1bpp-indexed bitmap
	/// (System.Drawing.Imaging.PixelFormat.Format1bppIndexed), object's Palette.Entries[0]
	/// always represents color black, and [1] always represents white. Apparently call
	/// to method "RotateFlip" , "Rotate" or "Save" will always calibrate such a mapping.
	/// 
	/// In order to speed up to be compatible with direct GDI bitmap converted to
	/// dot matrix, and a unified portable code between C# and C/C++, this is the
	/// bit-out-bit definition: a bit 1 in binary bytes (e.g. byte[]) represents a 
	/// solid (black) dot, a bit 0 represents a white dot, in either monochorme bitmaps 
	/// or dot matrix. However, when rendering a GDI bitmap converted from GDI bitmap
	/// in System.Windows.Imaging.PixelFormat.Format1bppIndexed format, you need to 
	/// calibrate the Palette's Entries to ensure its Entries[0] stands for black, 
	/// and [1] stands for white.
	/// </remarks>
	public class MonoBitmapDotMatrixHelper
	{
		/// <summary>
		/// Max bitmap width limit converted to dot matrix.
		/// </summary>
		public static int MAX_BITMAP_WIDTH = 102400 * 2;

		/// <summary>
		/// Max bitmap height limit converted to dot matrix.
		/// </summary>
		public static int MAX_BITMAP_HEIGHT = 10240;

        #region Bitmap basic operation methods

        /// <summary>
        /// Get dot matrix data array from bits in a Bitmap. The format is the same
        /// with 1bpp-indexed Bitmap except each bit is inverted (monochrome mask).
        /// </summary>
        /// <param name="bmp">
        /// Bitmap to be retrieved bits.
        /// If the format of bitmap is 24bpp/32bpp, gray RGB will be converted one.
        /// is retrieved, it must be in color of Black
        /// </param>
        /// <param name="scanWidth"></param>
        /// <param name="scanHeight">Scan width and height in bytes.</param>
        /// <param name="initialValue">
        /// Initial (default) value for each byte of the bit, used when bitmap is
        /// smaller than its defined width/height is required.
        /// It can be one of the -1, 0 or 255, where:
        /// -1: retain the content of the array;
        ///  0: use 00000000 binary for every byte;
        /// 255: use 11111111 for every byte.</param>
        /// <returns></returns>
        public static byte[] GetBitmapDataInBytes(Bitmap bmp, out int scanWidth, out int scanHeight, int initialValue)
        {
            // A null or zero-sized bitmap throws before LockBits.
            if (bmp == null || bmp.Width == 0 || bmp.Height == 0)
                throw new ArgumentNullException("Invalid Bitmap object.");
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // The bits are locked in the bitmap's own pixel format, so the bytes are raw in that
            // format: BGR for 24bpp, BGRA for 32bpp ARGB, and 8 dots per byte with the leftmost
            // dot in bit 0x80 for 1bpp.
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadOnly, bmp.PixelFormat);
            // The stride includes padding to a multiple of 4 bytes: a 1bpp bitmap 13 dots wide has
            // a stride of 4, not 2. Rows must be indexed with scanWidth, not with Width.
            scanWidth = bmpData.Stride;
            scanHeight = bmpData.Height;
            byte[] bits = new byte[scanWidth * scanHeight];
            Marshal.Copy(bmpData.Scan0, bits, 0, scanWidth * scanHeight);
            bmp.UnlockBits(bmpData);
            // With initialValue 0 or more, every copied byte is overwritten, so the result is a
            // blank buffer of the bitmap's size; only -1 keeps the pixel data. Values above 255
            // are cut to their low byte.
            if (initialValue >= 0)
            {
                byte value = (byte)initialValue;
                for (int i = 0; i < bits.Length; i++)
                {
                    bits[i] = (byte)initialValue;
                }
            }
            return bits;
        }

        /// <summary>
		/// Get dot matrix data array from bits in a Bitmap. The format is the same
		/// with 1bpp-indexed Bitmap except each bit is inverted (monochrome mask). 
		/// </summary>
		/// <param name="bmp">
        /// Bitmap to be retrieved bits.
        /// If the format of bitmap is 24bpp/32bpp, gray RGB will be converted one.
        /// is retrieved, it must be in color of Black
		/// </param>
        /// <param name="bound"></param>
        /// <param name="scanWidth"></param>
        /// <param name="scanHeight">Scan width and height in bytes.</param>
		/// <param name="initialValue">
		/// Initial (default) value for each byte of the bit, used when bitmap is 
		/// smaller than its defined width/height is required.
		/// It can be one of the -1, 0 or 255, where:
		/// -1: retain the content of the array;
		///  0: use 00000000 binary for every byte;
		/// 255: use 11111111 for every byte.</param>
		/// <returns></returns>
		public static byte[] GetBitmapDataInBytes(Bitmap bmp, Rectangle bound, out int scanWidth, out int scanHeight, int initialValue)
		{
            if (bmp == null || bmp.Width == 0 || bmp.Height == 0)
                throw new ArgumentNullException("Invalid Bitmap object.");
            // Only the part of bound inside the bitmap is read. A bound that misses the bitmap
            // gives an empty rectangle, which LockBits rejects.
            Rectangle rect = Rectangle.Intersect(bound, new Rectangle (0, 0, bmp.Width, bmp.Height));
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadOnly, bmp.PixelFormat);
            scanWidth = bmpData.Stride;
            scanHeight = bmpData.Height;
			byte[] bits = new byte[scanWidth * scanHeight];
			Marshal.Copy(bmpData.Scan0, bits, 0, scanWidth * scanHeight);
			bmp.UnlockBits(bmpData);
            if (initialValue >= 0)
            {
                byte value = (byte)initialValue;
                for (int i = 0; i < bits.Length; i++)
                {
                    bits[i] = (byte)initialValue;
                }
            }
            return bits;
		}

		/// <summary>
		/// Set dot matrix data array back to bits into a Bitmap. The format is the same
		/// with 1bpp-indexed Bitmap except each bit is inverted (monochrome mask).
        /// Caller should ensure that size of bitsData be exact as source bitmap's
        /// size before conversion.  
		/// </summary>
		/// <param name="bmp">Target bitmap to be set.</param>
		/// <param name="bitsData">Indexed bits of the bitmap (monochrome mask).</param>
		public static void SetBitmapDataFromBytes(Bitmap bmp, byte[] bitsData)
		{
            if (bmp == null || bmp.Width == 0 || bmp.Height == 0)
                throw new ArgumentNullException("Invalid Bitmap object.");
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.WriteOnly, bmp.PixelFormat);
            // Exactly Stride * Height bytes are copied, so bitsData must match this bitmap's width
            // and pixel format and be at least that long, as a buffer from GetBitmapDataInBytes on
            // the same bitmap is.
            Marshal.Copy(bitsData, 0, bmpData.Scan0, bmpData.Stride * bmpData.Height);
            bmp.UnlockBits(bmpData);
		}

        /// <summary>
        /// Make the output bitmap squared to process further API bitmap operations.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static Image MakeSquareBitmap(Image image)
        {
            // A square or null image is returned itself, not a copy.
            if (image == null || image.Width == image.Height) return image;

            int square = image.Width > image.Height ? image.Width : image.Height;
            Bitmap bmp = new Bitmap(square, square, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(bmp);
            g.FillRectangle(new SolidBrush(Color.Transparent),
                new Rectangle(0, 0, square, square));
            // The image is centred on a transparent 32bpp square, so a 100 x 60 image is drawn at
            // (0, 20) on 100 x 100.
            g.DrawImage(image, 
                new Rectangle((square - image.Width) / 2, (square - image.Height) / 2,
                image.Width, image.Height),
                new Rectangle(0, 0, image.Width, image.Height),
                GraphicsUnit.Pixel);
            g.Flush();
            g.Dispose();
            return bmp;
        }

        /// <summary>
		/// Get a bitmap stripe from source bitmap from line y1 (inclusive) to y2 (exclusive).
		/// </summary>
		/// <param name="srcBmp">Source 1-bit monochrome bitmap.</param>
		/// <param name="y1">From line (inclusive).</param>
		/// <param name="y2">To line (exclusive).</param>
		/// <returns></returns>
        public static Bitmap GetBmpStripe(Bitmap srcBmp, int y1, int y2)
        {
            // An invalid range returns null instead of throwing, and y2 may equal Height.
            if (srcBmp == null || y1 < 0 || y1 > srcBmp.Height ||
                y2 < 0 || y2 > srcBmp.Height || y2 <= y1)
                return null;
            Bitmap stripe = new Bitmap(srcBmp.Width, y2 - y1, PixelFormat.Format1bppIndexed);
            int scanWidth1, scanHeight1;
            // The stripe's own bits are read only to get a buffer of its stride; the copy then
            // replaces them.
            byte[] bmpBits1 = GetBitmapDataInBytes(stripe, out scanWidth1, out scanHeight1, -1);
            int scanWidth2, scanHeight2;
            byte[] bmpBits2 = GetBitmapDataInBytes(srcBmp, out scanWidth2, out scanHeight2, -1);
            // The source offset uses the stripe's stride. Both bitmaps are 1bpp of the same width,
            // so the strides match when srcBmp is Format1bppIndexed.
            Array.Copy(bmpBits2, y1 * scanWidth1, bmpBits1, 0, (y2 - y1) * scanWidth1);
            SetBitmapDataFromBytes(stripe, bmpBits1);
            return stripe;
        }
        #endregion

        #region Dot matrix converting methods
        /// <summary>
        /// Get dot matrix data out of bitmap bits. Attention: the dots on bitmap
		/// is inverted (that black dot stand for bit 1 instead of bit 0) in dot matrix.
		/// </summary>
		/// <param name="bmpBits">Bits of a bitmap to be output dot matrix.</param>
		/// <param name="scanWidth">Bitmap scan width in bytes.</param>
		/// <param name="scanHeight">Bitmap scan height in bytes (for 1pp bitmaps, pixel height as byte height).</param>
		/// <param name="rect">Rectangle to span the output dot matrix. Bitmap will cross
		/// left bound and right bound in 8-dot boundary, the out bound bit is filled with 0,
		/// and leftmost offset of the rectangle will remain in the output data. Size overflow
		/// from the source bitmap is also filled with 0.</param>
		/// <returns>Output dot matrix.</returns>
		public static byte[] GetDotMatrixFromBitmapBits(byte[] bmpBits, int scanWidth, int scanHeight, Rectangle rect)
		{
			// Matrix rows are packed to whole bytes without padding, so a rect 13 wide uses 2
			// bytes per row.
			int matrixWidth = (rect.Width + 7) >> 3;
			byte[] matrix = new byte[matrixWidth * rect.Height];

			int bmpIndex, matrixIndex;
			byte bmpBit, matrixBit;
            // matrixStartY walks bitmap rows from rect.Top, and matrixStartX walks matrix rows
            // from 0.
            int matrixStartY = rect.Top * scanWidth;
            int matrixStartX = 0;
            int copyLeft = rect.Left;
            int copyTop = rect.Top;
            int copyBottom = rect.Bottom;
            int copyRight = rect.Right;
            int bmpWidth = (scanWidth << 3);
            int bmpHeight = scanHeight;          
            int i;
            for (i = copyTop; i < copyBottom; i++)
            {
                int j = copyLeft;
                for (; j < copyRight; j++)
                {   // j in bitmap, j-copyLeft in matrix, copy one bit each time.
                    if (j < 0 || j >= bmpWidth || i < 0 || i >= bmpHeight)
                        continue;   // outbound, which is already filled with 0.
                    // Matrix column 0 is rect.Left, so bitmap dot j goes to matrix bit j -
                    // rect.Left. With Left 3, dot 3 becomes bit 0x80 of the first matrix byte.
                    int dotCopyLeft = j - copyLeft;
                    bmpIndex = matrixStartY + (j >> 3);
                    matrixIndex = matrixStartX + (dotCopyLeft >> 3);
                    bmpBit = (byte)(0x80 >> (j % 8));
                    matrixBit = (byte)(0x80 >> (dotCopyLeft % 8));
                    if (matrixIndex >= 0 && matrixIndex < matrix.Length)
                    {
                        // A 0 bit in the bitmap (black) becomes a 1 bit in the matrix. The matrix
                        // starts zeroed, so white and out-of-range dots stay 0.
                        if ((bmpBits[bmpIndex] & bmpBit) == 0)
                        {
                            matrix[matrixIndex] |= matrixBit;
                        }
                    }
                }
                matrixStartY += scanWidth;
                matrixStartX += matrixWidth;
		    }
			return matrix;
		}

        // backup: an O(n^2) loop for GetDotMatrixFromBitmapBits.
        public static byte[] GetDotMatrixFromBitmapBits_Obsolete(byte[] bmpBits, int scanWidth, int scanHeight, Rectangle rect)
        {
            // This is the same mapping as the method above, indexed from the rectangle instead of
            // from the bitmap.
            int matrixWidth = (rect.Width + 7) >> 3;
            byte[] matrix = new byte[matrixWidth * rect.Height];

            int bmpIndex, matrixIndex;
            byte bmpBit, matrixBit;
            int matrixStartY = rect.Top * scanWidth;
            int matrixStartX = 0;
            for (int i = 0; i < rect.Height; i++)
            {
                for (int j = 0; j < rect.Width; j++)
                {
                    if (rect.Left + j >= 0 && rect.Left + j < (scanWidth << 3) &&
                        rect.Top + i >= 0 && rect.Top + i < scanHeight)
                    {
                        bmpIndex = matrixStartY + ((rect.Left + j) >> 3);
                        matrixIndex = matrixStartX + (j >> 3);
                        bmpBit = (byte)(0x80 >> ((rect.Left + j) % 8));
                        matrixBit = (byte)(0x80 >> (j % 8));
                        if (matrixIndex >= 0 && matrixIndex < matrix.Length)
                        {
                            if ((bmpBits[bmpIndex] & bmpBit) == 0)
                            {
                                matrix[matrixIndex] |= matrixBit;
                            }
                        }
                    }
                }
                matrixStartY += scanWidth;
                matrixStartX += matrixWidth;
            }
            return matrix;
        }

		/// <summary>
		/// Set dot matrix data back into bitmap. The dots on the dot matrix data is 
		/// black when bit is 1. Attention: dots are inverted before set into bitmap,
		/// so black dot stand for bit 0 on bitmap.
		/// </summary>
		/// <param name="dotMatrix">Dot matrix data.</param>
		/// <param name="width">Dot matrix width in dots.</param>
		/// <param name="height">Dot matrix height in dots.</param>
		/// <param name="bmpBits">Bits of a bitmap.</param>
		/// <param name="scanWidth">Bitmap scan width in bytes.</param>
		/// <param name="scanHeight">Bitmap height in bytes (like pixel height of 1bpp bitmap).</param>
		/// <param name="offsetX">Left offset of the matrix to be set into the bitmap.</param>
		/// <param name="offsetY">Top offset of the matrix to be set into the bitmap.</param>
		public static void SetDotMatrixOnBitmapBits(byte[] dotMatrix, int width, int height,
            byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY)
		{
			// Matrix rows are packed to (width + 7) >> 3 bytes.
			int matrixWidth = (width + 7) >> 3;
			int bmpIndex, matrixIndex, x, y;
			byte bmpBit, matrixBit;

            int matrixStartY = 0;
            int bmpStartY = offsetY * scanWidth;
            int bmpX = scanWidth << 3;
            int bmpY = scanHeight;
            int matrixMaxX = width + offsetX;
            int matrixMaxY = height + offsetY;

            for (y = offsetY; y < matrixMaxY; y++)
            {
                for (x = offsetX; x < matrixMaxX; x++)
                {   // x in bitmap, x-offsetX in matrix, copy one bit each time.
                    int matrixX = x - offsetX;
                    if (x >= 0 && x <= bmpX && y >= 0 && y <= bmpY)
                    {
                        matrixIndex = matrixStartY + (matrixX >> 3);
                        bmpIndex = bmpStartY + (x >> 3);
                        matrixBit = (byte)(0x80 >> (matrixX % 8));
                        bmpBit = (byte)(0x80 >> (x % 8));
                        if (bmpIndex >= 0 && bmpIndex < bmpBits.Length)
                        {
                            // when doing bit-wise inversion of the dot matrix bits, values become:
                            // bit = 1: black; bit = 0: white
                            if ((dotMatrix[matrixIndex] & matrixBit) != 0)
                            {
                                // A matrix 1 bit clears the bitmap bit (black), and 0 bits leave
                                // the target untouched, so the matrix is overlaid on existing
                                // content.
                                bmpBits[bmpIndex] &= (byte)(~bmpBit);
                            }
                        }
                    }
                }
                matrixStartY += matrixWidth;
                bmpStartY += scanWidth;
            }
		}

        /// <summary>
        /// Set dot matrix data on to the bitmap, with dots enlarged to a certain dot pattern. This method can
        /// handle character paster operations.
        /// </summary>
        /// <param name="dotMatrix">Dot matrix bits.</param>
        /// <param name="width">Matrix width in dots</param>
        /// <param name="height">Matrix height in dots.</param>
        /// <param name="bmpBits">Bits of the target bitmap.</param>
        /// <param name="scanWidth">Scan width of target bitmap in bytes.</param>
        /// <param name="scanHeight">Scan height of target bitmap in bytes.</param>
        /// <param name="offsetX">Left offset of the target bitmap to paste, in dots.</param>
        /// <param name="offsetY">Top offset of the target bitmap to paste, in dots.</param>
        /// <param name="pattern">Dot pattern for bit-wise OR operation on target bitmap bits.</param>
		public static void SetDotMatrixOnBitmapBits(byte[] dotMatrix, int width, int height, 
            byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, DotPattern pattern)
		{
			// Every matrix dot becomes a pattern.Width x pattern.Height block. With a 3 x 3
			// pattern, matrix dot (2, 1) starts at (offsetX + 6, offsetY + 3).
			int matrixWidth = (width + 7) >> 3;
            // Pattern rows are packed to whole bytes.
            int patternWidth = (pattern.Width + 7) >> 3;
			
            // background on height
			int i;

			byte dotMask;
            int z, x, patternStartY, matrixCleft;
            int matrixStartY = offsetY;
            int matrixBgStartLeft = 0;

			for (i = 0; i < height; i++)
			{	// background on width
				int j;
                // Only the block's first row is checked against the height. Later rows of the
                // block rely on the bmpIndex bounds check.
                if (matrixStartY >= 0 && matrixStartY <= scanHeight)
				{
                    matrixCleft = offsetX;
					for (j = 0; j < width; j++)
					{
                        int matrixIndex = matrixBgStartLeft + (j >> 3);
                        dotMask = (byte)(0x80 >> (j % 8));
                        if (matrixCleft >= 0 && matrixCleft <= (scanWidth << 3))
                        {
                            if ((dotMatrix[matrixIndex] & dotMask) != 0)
                            {	// zoom the points into defined pattern from font data
                                int y, pIndex, bmpIndex, rowIndex;
                                byte pattenBgClear, pattenClear;

                                // the start loc on bitmap
                                rowIndex = matrixStartY * scanWidth;
                                patternStartY = 0;
                                for (z = 0; z < pattern.Height; z++)
                                {
                                    for (y = 0; y < pattern.Width; y++)
                                    {   // copy a pattern width
                                        bmpIndex = rowIndex + ((matrixCleft + y) >> 3);
                                        if (bmpIndex >= 0 && bmpIndex < bmpBits.Length)
                                        {   // this bit is in right range of the type bitmap
                                            pIndex = patternStartY + (y >> 3);
                                            pattenClear = (byte)(0x80 >> (y % 8));
                                            if ((pattern.Pattern[pIndex] & pattenClear) != 0)
                                            {
                                                pattenBgClear = (byte)(0x80 >> ((matrixCleft + y) % 8));
                                                // Pattern 1 bits blacken the target, and pattern 0
                                                // bits leave it as it was.
                                                bmpBits[bmpIndex] &= (byte)(~pattenBgClear);
                                            }
                                        }
                                    }
                                    patternStartY += patternWidth;
                                    rowIndex += scanWidth;
                                }
                            }
                        }
                        // The target column advances by a full pattern width even for white or
                        // out-of-range dots, so the blocks stay aligned.
                        matrixCleft += pattern.Width;
                    }
				}
                matrixBgStartLeft += matrixWidth;               // next height of source bitmap
				matrixStartY += pattern.Height;
			}
		}

        /// <summary>
        /// Copy a bitmap onto another.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="inverse"></param>
        /// <param name="bmpBits"></param>
        /// <param name="scanWidth"></param>
        /// <param name="scanHeight"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <param name="inverseBg"></param>
        public static void SetBitmapOnBitmapBits(Bitmap bmp, bool inverse, 
            byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, 
            bool inverseBg = false)
        {
            SetBitmapOnBitmapBits(bmp, inverse, bmpBits, scanWidth, scanHeight, offsetX, offsetY, 0, 0,
                inverseBg);
        }

        /// <summary>
        /// Overriden version with partial bitmap display option.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="inverse"></param>
        /// <param name="bmpBits"></param>
        /// <param name="scanWidth"></param>
        /// <param name="scanHeight"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="inverseBg"></param>
        public static void SetBitmapOnBitmapBits(Bitmap bmp, bool inverse, 
            byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY,
            int width, int height, bool inverseBg = false)
        {
            int sourceScanWidth, sourceScanHeight;
            // The source bits are read raw, so bmp is expected to be 1bpp. With inverse false, a 0
            // bit is a black source dot.
            byte[] sourceBmpBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp, out sourceScanWidth, out sourceScanHeight, -1);
            // A width or height of 0, a negative one, or one at least the bitmap's size means the
            // whole bitmap.
            int xWidth = (width > 0 && width < bmp.Width) ? width : bmp.Width;
            int xHeight = (height > 0 && height < bmp.Height) ? height : bmp.Height;
            if (inverseBg)
            {
                // The zoom is 1 x 1. With inverseBg, the target dots under black source dots are
                // toggled instead of blackened.
                MonoBitmapDotMatrixHelper.SetBitmapBitsOnBitmapBitsInverseBg(sourceBmpBits, inverse, xWidth, xHeight, sourceScanWidth,
                    bmpBits, scanWidth, scanHeight, offsetX, offsetY, 1, 1);
            }
            else
            {
                MonoBitmapDotMatrixHelper.SetBitmapBitsOnBitmapBits(sourceBmpBits, inverse, xWidth, xHeight, sourceScanWidth,
                    bmpBits, scanWidth, scanHeight, offsetX, offsetY, 1, 1);
            }
            sourceBmpBits = null;
        }

        /// <summary>
        /// Copy a bitmap bits onto another bitmap bits, zooming the source bmp bits into defined dot times.
        /// A source dot is copied as black when its bit (after the optional inversion) is 0.
        /// </summary>
        /// <param name="sourceBmpBits">Source bitmap bit data.</param>
        /// <param name="inverse">True when the source bits are to be inverted before copying
        /// (e.g. dot matrix data where bit 1 stands for a black dot).</param>
        /// <param name="width">Source width in dots.</param>
        /// <param name="height">Source height in dots.</param>
        /// <param name="sourceScanWidth">Source scan width in bytes.</param>
        /// <param name="bmpBits">Target bitmap bit data.</param>
        /// <param name="scanWidth">Target bitmap bit scan width in bytes.</param>
        /// <param name="scanHeight">Target bitmap bit scan height in bytes.</param>
        /// <param name="offsetX">Target bitmap bit left offset.</param>
        /// <param name="offsetY">Target bitmap bit top offset.</param>
        /// <param name="widthX">Source bits are zoomed to widthX * width.</param>
        /// <param name="heightX">Source bits are zoomed to heightX * height.</param>
        public static void SetBitmapBitsOnBitmapBits(byte[] sourceBmpBits, bool inverse, int width, int height, 
            int sourceScanWidth, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY, 
            int widthX, int heightX)
        {
            int i;
            int j;
            int scanIndex, outputIndex, xScanIndex;
            byte scanMask, byteToScan = 0, outputMask;
            // A zoom of 0 draws each copied dot once (1 x 1) and switches the stepping further
            // down to halving.
            int xWidth = (widthX == 0) ? 1 : widthX;
            int xHeight = (heightX == 0) ? 1 : heightX;
            int xTimes, yTimes, outputPoint, xOutputStart, outputCenter;
            int scanRowStart = 0;
            int bitmapWidth = scanWidth << 3;                           // width of target bitmap in dots

            outputCenter = offsetY;
            for (i = 0; i < height; i++)
            {
                // Only the first output row of each source row is range-checked here. The further
                // rows of a heightX block rely on the array bounds check on outputIndex.
                if (outputCenter >= 0 && outputCenter <= scanHeight)
                {                                         // check for within ranges.
                    xOutputStart = offsetX;
                    for (j = 0; j < width; j++)
                    {
                        scanIndex = scanRowStart + (j >> 3);
                        scanMask = (byte)(0x80 >> (j % 8));
                        // The source byte is fetched only when j is a multiple of 8. This relies
                        // on j starting at 0 in every row, and the optional inversion is applied
                        // once per byte, not per bit.
                        if ((j % 8) == 0)
                        {
                            if (inverse)
                                byteToScan = (byte)~sourceBmpBits[scanIndex];
                            else
                                byteToScan = sourceBmpBits[scanIndex];
                        }
                        if ((byteToScan & scanMask) == 0)
                        {                                   // point to copy
                            xScanIndex = outputCenter * scanWidth;
                            for (yTimes = 0; yTimes < xHeight; yTimes++)
                            {                               // hold output height, top to bottom
                                for (xTimes = 0; xTimes < xWidth; xTimes++)
                                {                           // hold output width, left to right
                                    outputPoint = xOutputStart + xTimes;
                                    if (outputPoint >= 0 && outputPoint <= bitmapWidth)
                                    {                       // still check for within ranges.
                                        outputIndex = xScanIndex + (outputPoint >> 3);
                                        outputMask = (byte)(0x80 >> (outputPoint % 8));
                                        if (outputIndex >= 0 && outputIndex < bmpBits.Length)
                                        {                   // target bitmap, black dot
                                            // Clearing the bit makes the target dot black (bit 0
                                            // is black). White source dots are skipped, so black
                                            // target dots are never whitened by this copy.
                                            bmpBits[outputIndex] &= (byte)(~outputMask);
                                        }
                                    }
                                }
                                xScanIndex += scanWidth;
                            }
                        }
                        if (widthX == 0)
                        {
                            // With widthX 0, after source dot j the next start is offsetX + ((j +
                            // 1) >> 1), so source dot j lands on offsetX + (j >> 1). Dots 0 and 1
                            // share one target dot, 2 and 3 the next, and so on. Copying only
                            // blackens, so a target dot is black when either dot of its pair is
                            // black.
                            xOutputStart = offsetX + ((j + 1) >> 1);     // halve when zoom is not given
                        }
                        else
                        {
                            xOutputStart += widthX;                      // n of j moves n * widthX
                        }
                    }
                }
                scanRowStart += sourceScanWidth;
                if (heightX == 0)
                {
                    // With heightX 0 the row after row i starts at offsetY + (i >> 1). Rows 0 to 2
                    // all land on offsetY, rows 3 and 4 on offsetY + 1, rows 5 and 6 on offsetY +
                    // 2.
                    outputCenter = offsetY + (i >> 1);
                }
                else
                {
                    outputCenter += heightX;                        // output height still i * heightX
                }
            }
        }

        /// <summary>
		/// Copy a bitmap bits onto another bitmap bits, zooming the source bmp bits into defined dot times.
		/// The copied dots invert (XOR) the target bits instead of blackening them.
		/// </summary>
        /// <param name="sourceBmpBits">Source bitmap bit data.</param>
        /// <param name="inverse">True when the source bits are to be inverted before copying
        /// (e.g. dot matrix data where bit 1 stands for a black dot).</param>
        /// <param name="width">Source width in dots.</param>
        /// <param name="height">Source height in dots.</param>
        /// <param name="sourceScanWidth">Source scan width in bytes.</param>
		/// <param name="bmpBits">Target bitmap bit data.</param>
		/// <param name="scanWidth">Target bitmap bit scan width in bytes.</param>
		/// <param name="scanHeight">Target bitmap bit scan height in bytes.</param>
		/// <param name="offsetX">Target bitmap bit left offset.</param>
		/// <param name="offsetY">Target bitmap bit top offset.</param>
		/// <param name="widthX">Source bits are zoomed to widthX * width.</param>
		/// <param name="heightX">Source bits are zoomed to heightX * height.</param>
        public static void SetBitmapBitsOnBitmapBitsInverseBg(byte[] sourceBmpBits, bool inverse, int width, int height,
            int sourceScanWidth, byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY,
            int widthX, int heightX)
        {
            int i;
            int j;
            int scanIndex, outputIndex, xScanIndex;
            byte scanMask, byteToScan = 0, outputMask;
            int xWidth = (widthX == 0) ? 1 : widthX;
            int xHeight = (heightX == 0) ? 1 : heightX;
            int xTimes, yTimes, outputPoint, xOutputStart, outputCenter;
            int scanRowStart = 0;
            int bitmapWidth = scanWidth << 3;                           // width of target bitmap in dots

            outputCenter = offsetY;
            for (i = 0; i < height; i++)
            {
                if (outputCenter >= 0 && outputCenter <= scanHeight)
                {                                         // check for within ranges.
                    xOutputStart = offsetX;
                    for (j = 0; j < width; j++)
                    {
                        scanIndex = scanRowStart + (j >> 3);
                        scanMask = (byte)(0x80 >> (j % 8));
                        if ((j % 8) == 0)
                        {
                            if (inverse)
                                byteToScan = (byte)~sourceBmpBits[scanIndex];
                            else
                                byteToScan = sourceBmpBits[scanIndex];
                        }
                        if ((byteToScan & scanMask) == 0)
                        {                                   // point to copy
                            xScanIndex = outputCenter * scanWidth;
                            for (yTimes = 0; yTimes < xHeight; yTimes++)
                            {                               // hold output height, top to bottom
                                for (xTimes = 0; xTimes < xWidth; xTimes++)
                                {                           // hold output width, left to right
                                    outputPoint = xOutputStart + xTimes;
                                    if (outputPoint >= 0 && outputPoint <= bitmapWidth)
                                    {                       // still check for within ranges.
                                        outputIndex = xScanIndex + (outputPoint >> 3);
                                        outputMask = (byte)(0x80 >> (outputPoint % 8));
                                        if (outputIndex >= 0 && outputIndex < bmpBits.Length)
                                        {                   // target bitmap, reverse
                                            // XOR flips the target dot, so black becomes white and
                                            // white becomes black. A target dot reached an even
                                            // number of times ends unchanged, which can happen
                                            // when a zoom of 0 maps two source dots onto one.
                                            bmpBits[outputIndex] ^= outputMask;
                                        }
                                    }
                                }
                                xScanIndex += scanWidth;
                            }
                        }
                        if (widthX == 0)
                        {
                            xOutputStart = offsetX + ((j + 1) >> 1);     // halve when zoom is not given
                        }
                        else
                        {
                            xOutputStart += widthX;                      // n of j moves n * widthX
                        }
                    }
                }
                scanRowStart += sourceScanWidth;
                if (heightX == 0)
                {
                    outputCenter = offsetY + (i >> 1);
                }
                else
                {
                    outputCenter += heightX;                        // output height still i * heightX
                }
            }
        }

        /// <summary>
        /// Make the dot matrix copy onto target bitmap bits. The dot matrix is a bmp bit array of the hole source
        /// bitmap (monochrome bits, bit one is black dot, bit zero is white dot).
        /// </summary>
        /// <param name="dotMatrix">The matrix as a set of monochrome bits of the hole bitmap.</param>
        /// <param name="width">Dot matrix width.</param>
        /// <param name="height">Dot matrix height.</param>
        /// <param name="bmpBits">Target bitmap bits to copy dot matrix on.</param>
        /// <param name="scanWidth">Target bitmap bits scan width.</param>
        /// <param name="scanHeight">Target bitmap bits scan height.</param>
        /// <param name="offsetX">Target left offset for the dot matrix to be copied.</param>
        /// <param name="offsetY">Target top offset for the dot matrix to be copied.</param>
        /// <param name="widthX">Zoom times on width.</param>
        /// <param name="heightX">Zoom times on height.</param>
        public static void SetDotMatrixOnBitmapBits(byte[] dotMatrix, int width, int height,
            byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY,
            int widthX, int heightX)
        {
            int dotMatrixScanWidth = (width + 7) >> 3;                      // scan width of dot matrix in bytes
            // Dot-matrix bits use 1 for black, so they are inverted to match the bitmap convention
            // the copy expects. Rows are packed without 4-byte padding.
            SetBitmapBitsOnBitmapBits(dotMatrix, true, width, height, dotMatrixScanWidth,
                bmpBits, scanWidth, scanHeight, offsetX, offsetY, widthX, heightX);
        }

        /// <summary>
        /// Make the dot matrix copy onto target bitmap bits, same function with the other SetDotMatrixOnBitmapBits()
        /// method, except that the dot matrix will be zoomed into a pattern on the source bit array's dot. This might
        /// originate from different bitmap resolutions in ZPL or CPCL, or special dot matrix print technologies.
        /// </summary>
        /// <param name="dotMatrix">The matrix as a set of monochrome bits of the hole bitmap.</param>
        /// <param name="width">Dot matrix width.</param>
        /// <param name="height">Dot matrix height.</param>
        /// <param name="bmpBits">Target bitmap bits to copy dot matrix on.</param>
        /// <param name="scanWidth">Target bitmap bits scan width.</param>
        /// <param name="scanHeight">Target bitmap bits scan height.</param>
        /// <param name="offsetX">Target left offset for the dot matrix to be copied.</param>
        /// <param name="offsetY">Target top offset for the dot matrix to be copied.</param>
        /// <param name="widthX">Zoom times on width.</param>
        /// <param name="heightX">Zoom times on height.</param>
        public static void SetDotMatrixOnBitmapBits_Obsolete(byte[] dotMatrix, int width, int height,
            byte[] bmpBits, int scanWidth, int scanHeight, int offsetX, int offsetY,
            int widthX, int heightX, DotPattern pattern)
        {
            int dotMatrixScanWidth = (width + 7) >> 3;                      // scan width of dot matrix in bytes
            // After the pattern zoom, widthX and heightX zoom again, so a pattern 2 wide with
            // widthX 3 gives 6 dots per source dot.
            int zoomWidth = width * pattern.Width;                  // dot matrix width in dots when zoomed
            int zoomHeight = height * pattern.Height;               // dot matrix height in dots when zoomed
            // create a width-zoomed, height-zoomed dot matrix first, then call the other method to set dot matrix on bitmap...
            byte[] zoomDotMatrix = new byte[((zoomWidth + 7) >> 3) * zoomHeight];
            int zoomScanWidth = (zoomWidth + 7) >> 3;                       // zoomed dot matrix scan width in bytes
            int zoomedIndex, originalIndex;
            byte zoomedBit, originalBit;
            int i, j;

            // With a pattern 8 dots wide, each source dot maps to exactly one byte of the zoomed
            // row, so pattern rows are stored whole at byte j of row i * pattern.Height + k.
            if (pattern.Width == 8)                                                     // simply copy all
            {
                for (i = 0; i < height; i++)
                {
                    // For original dot matrix, each row stands only one byte.
                    for (j = 0; j < width; j++)
                    {
                        originalIndex = i * dotMatrixScanWidth + (j >> 3);
                        originalBit = (byte)(0x80 >> (j % 8));
                        if ((dotMatrix[originalIndex] & originalBit) != 0)
                        {
                            for (int k = 0; k < pattern.Height; k++)
                            {
                                zoomedIndex = (i * pattern.Height + k) * zoomScanWidth + j;
                                zoomDotMatrix[zoomedIndex] = pattern.Pattern[k];                                                  // just set the pattern to whole byte.
                            }
                        }
                    }
                }
            }
            else
            {                                                                           // bit-wise conversion
                int patternSourceScanWidth = pattern.Width >> 3;                        // 1 byte pattern src, 1 byte pattern dot
                for (i = 0; i < height; i++)
                {
                    // For original dot matrix, each row stands only one byte.
                    for (j = 0; j < width; j++)
                    {
                        originalIndex = i * dotMatrixScanWidth + (j >> 3);
                        originalBit = (byte)(0x80 >> (j % 8));
                        if ((dotMatrix[originalIndex] & originalBit) != 0)
                        {
                            // a dot -> pattern
                            for (int k = 0; k < pattern.Height; k++)
                            {                                                               // copy a pattern
                                for (int l = 0; l < pattern.Width; l++)
                                {                                                           // one row of pattern
                                    originalIndex = k * patternSourceScanWidth + (l >> 3);
                                    originalBit = (byte)(0x80 >> (l % 8));
                                    if ((pattern.Pattern[originalIndex] & originalBit) != 0)
                                    {                                                       // this bit on pattern is on
                                        zoomedIndex = (i * pattern.Height + k) * zoomScanWidth + ((j * pattern.Width + l) >> 3);
                                        zoomedBit = (byte)(0x80 >> ((j * pattern.Width + l) % 8));
                                        zoomDotMatrix[zoomedIndex] |= zoomedBit;                        // copy pattern one bit at a time
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // now set on bitmap
            SetDotMatrixOnBitmapBits(zoomDotMatrix, zoomWidth, zoomHeight,
                    bmpBits, scanWidth, scanHeight, offsetX, offsetY, widthX, heightX);
        }
        #endregion

        #region Bitmap/dotmatrix modification methods

        /// <summary>
		/// Clear a rectangular area, e.g. in field printing.
		/// </summary>
		/// <param name="bmpBits">Bits of a bitmap.</param>
		/// <param name="scanWidth">Bitmap scan width in bytes.</param>
		/// <param name="scanHeight">Bitmap height in bytes (like pixel height of 1bpp bitmap).</param>
		/// <param name="rect">Rectangle of the area to be cleared.</param>
		/// <param name="useZero">Clear as zeros or ones.</param>
        public static void ClearRectangleOnBitmapBits(byte[] bmpBits, int scanWidth, int scanHeight, Rectangle rect, bool useZero)
		{
			int bmpWidth = (scanWidth << 3);
			int bmpHeight = scanHeight;
            int left = rect.Left;
            int top = rect.Top;
			int bottom = rect.Bottom;
            int right = rect.Right;

            // Edges are clamped to the bitmap, and Rectangle.Right and Bottom are exclusive.
            // bmpWidth comes from the stride, so the clamp lets the rectangle reach into the row
            // padding.
            if (left < 0) left = 0;
            if (right > bmpWidth) right = bmpWidth;
            if (top < 0) top = 0;
			if (bottom > bmpHeight) bottom = bmpHeight;

			int i;
			int y;
            int leftByteIndex = left >> 3;
			int rightByteIndex = right >> 3;

			int startY = top * scanWidth;
			byte maskLeft, maskRight;

			if (useZero)
			{
				// maskLeft keeps the left % 8 dots in front of the rectangle in its first byte.
				// left = 3 gives 0xE0, so dots 0 to 2 survive and dots 3 to 7 are zeroed.
				maskLeft = (byte)(0xff << (8 - (left % 8)));
				// maskRight keeps the dots from right onwards in the last byte. right = 11 gives
				// 0x1F, so dots 8 to 10 are zeroed and dots 11 to 15 are kept.
				maskRight = (byte)(0xff >> (right % 8));
				for (i = top; i < bottom; i++)
				{
					y = startY + leftByteIndex;
					if (leftByteIndex == rightByteIndex)
					{
						if (right % 8 != 0)
							bmpBits[y] &= (byte)(maskLeft | maskRight);
						startY += scanWidth;
						continue;
					}
                    if (left % 8 != 0)
						bmpBits[y++] &= maskLeft;
                    // Whole bytes between the first and the last partial byte are written
                    // directly.
                    while (y < startY + rightByteIndex)
					{
						bmpBits[y++] = 0;
					}
					if (right % 8 != 0)
						bmpBits[y] &= maskRight;

					startY += scanWidth;
				}
			}
			else
			{
				// The set-to-ones masks are the complements. left = 3 gives 0x1F (dots 3 to 7
				// set), and right = 11 gives 0xE0 (dots 8 to 10 set).
				maskLeft = (byte)(0xff >> (left % 8));
				maskRight = (byte)(0xff << (8 - (right % 8)));
				for (i = top; i < bottom; i++)
				{
					y = startY + leftByteIndex;
					if (leftByteIndex == rightByteIndex)
					{
						if (right % 8 != 0)
							bmpBits[y] |= (byte)(maskLeft & maskRight);
						startY += scanWidth;
						continue;
					}
                    if (left % 8 != 0)
						bmpBits[y++] |= maskLeft;
                    while (y < startY + rightByteIndex)
					{
						bmpBits[y++] = 0xff;
					}
					if (right % 8 != 0)
						bmpBits[y] |= maskRight;

					startY += scanWidth;
				}
			}
		}
        #endregion

        #region Bitmap processing methods

        /// <summary>
        /// Get black pixel count in a 1bits monochrome bitmap.
        /// </summary>
        /// <param name="bmp">
        /// A monochrome 1bpp-indexed bitmap, color of 0 is black in its Palette.Entries[0],
        /// and color of 1 is white.
        /// </param>
        /// <param name="skipColumnMask">
        ///  Compute black pixels in bytes & skipColumnMask != 0.
        /// </param>
        /// <param name="zeroIsBlack">
        /// If set to true, a bit of 1 in the output dot matrix will indicate actual bit value 0 in
        /// the source bitmap is a black pixel to count; and vice versa.
        /// </param>
        /// <param name="maxRowCount"></param>
        /// <returns></returns>
        public static int GetMonoBitmapBlackPixelCount(Bitmap bmp, byte skipColumnMask, bool zeroIsBlack, out int maxRowCount)
        {
            maxRowCount = 0;
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            int dotCount = 0;
            int scanWidth, scanHeight;
            // These are the bytes holding the row's dots: width 13 gives 2.
            int xByteWidth = (bmp.Width + 7) >> 3;        // width of Width in bytes 
            byte[] bits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);

            int index = 0;
            int i, j;
            byte byteData, mask;
            int rowDotCount = 0;
            if (zeroIsBlack)
            {
                for (i = 0; i < scanHeight; i++)
                {
                    int idx = index;
                    rowDotCount = 0;
                    // Only full bytes are handled here. The last byte of the row is handled below,
                    // so padding dots beyond Width are not counted.
                    for (j = 0; j < xByteWidth - 1; j++)
                    {
                        // With zeroIsBlack the mask is ORed: its 1 bits force those columns to
                        // read as white, so they are not counted. 0x00 counts every column, and
                        // 0x0F counts only the left four dots of each byte.
                        byteData = (byte)(bits[idx] | skipColumnMask);
                        // An all-white byte is skipped without testing its bits.
                        if (byteData != 0xff)
                        {
                            for (mask = 0x80; mask != 0; mask >>= 1)
                            {
                                if ((byteData & mask) == 0)
                                    rowDotCount++;
                            }
                        }
                        ++idx;
                    }
                    // Only the top Width % 8 bits of the last byte are real dots. Width 13 tests 5
                    // bits, and a width that is a multiple of 8 tests all 8.
                    byteData = (byte)(bits[idx] | skipColumnMask);
                    int k = bmp.Width % 8;                  // note that for j in 0, 1, ... <xByteWidth-1, it covers k in 8, 8, ... 8
                    if (k == 0)
                        k = 8;
                    for (; k > 0; k--)
                    {
                        if ((byteData & 0x80) == 0) rowDotCount++;
                        byteData <<= 1;
                    }
                    if (maxRowCount < rowDotCount)          // output max dot count for a line as a reference tolerance
                        maxRowCount = rowDotCount;
                    dotCount += rowDotCount;
                    index += scanWidth;
                }
            }
            else
            {
                for (i = 0; i < bmp.Height; i++)
                {
                    int idx = index;
                    rowDotCount = 0;
                    for (j = 0; j < xByteWidth - 1; j++)
                    {
                        // Here the mask is ANDed instead, so only columns whose mask bit is 1 are
                        // counted, and 0xFF counts every column. The two branches read
                        // skipColumnMask with opposite sense.
                        byteData = (byte)(bits[idx] & skipColumnMask);
                        if (byteData != 0)
                        {
                            for (mask = 0x80; mask != 0; mask >>= 1)
                            {
                                if ((byteData & mask) != 0)
                                    rowDotCount++;
                            }
                        }
                        ++idx;
                    }
                    byteData = (byte)(bits[idx] & skipColumnMask);
                    int k = bmp.Width % 8;                  // note that for j in 0, 1, ... <xByteWidth-1, it covers k in 8, 8, ... 8
                    if (k == 0)
                        k = 8;
                    for (; k > 0; k--)
                    {
                        if ((byteData & 0x80) != 0) rowDotCount++;
                        byteData <<= 1;
                    }
                    if (maxRowCount < rowDotCount)          // output max dot count for a line as a reference tolerance
                        maxRowCount = rowDotCount;
                    dotCount += rowDotCount;
                    index += scanWidth;
                }
            }
            bits = null;
            return dotCount;
        }

        /// <summary>
        /// Get black pixel count in a 1bits monochrome bitmap.
        /// </summary>
        /// <param name="bmp">
        /// A monochrome 1bpp-indexed bitmap, with Palette.Entries[0] = color Black,
        /// and Palette.Entries[1] = Color.White.
        /// </param>
        /// <param name="zeroIsBlack">
        /// If set to true, a bit of 1 in the output dot matrix will indicate actual bit value 0 in
        /// the source bitmap is a black pixel to count; and vice versa.
        /// </param>
        /// <returns></returns>
        public static int GetMonoBitmapBlackPixelCount_obsolete(Bitmap bmp, bool zeroIsBlack)
        {
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            int pixCount = 0;
            int scanWidth, scanHeight;
            byte[] bits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);

            byte mask = 0x80;
            int index = 0;
            int i, j;
            if (zeroIsBlack)
            {
                for (i = 0; i < bmp.Height; i++)
                {
                    mask = 0x80;
                    index = i * scanWidth;
                    for (j = 0; j < bmp.Width; j++)
                    {
                        if ((bits[index] & mask) == 0)
                        {
                            pixCount++;
                        }
                        mask >>= 1;
                        if (mask == 0)
                        {
                            mask = 0x80;
                            index++;
                        }
                    }
                }
            }
            else
            {
                for (i = 0; i < bmp.Height; i++)
                {
                    mask = 0x80;
                    index = i * scanWidth;
                    for (j = 0; j < bmp.Width; j++)
                    {
                        if ((bits[index] & mask) != 0)
                        {
                            pixCount++;
                        }
                        mask >>= 1;
                        if (mask == 0)
                        {
                            mask = 0x80;
                            index++;
                        }
                    }
                }
            }
            bits = null;
            return pixCount;
        }

        /// <summary>
        /// Decorate a bitmap: put diagonal mask on Black pixels. This is used for 
        /// user-defined objects (must be bitmap format), in the condition where printer
        /// doesn't support indirect backgrounds.
        /// </summary>
        /// <param name="bmp">Bitmap to be processed.</param>
        /// <param name="pattern">With reverse background pattern.</param>
        /// <param name="charWidthPercentage">
        /// Boldness option percentage to place transparance patten bytes between two characters. When
        /// calling for user-defined graphics, it should be 1f, and when calling from pattern field, it
        /// dependes on the boldness option percentage.
        /// </param>
        public static Bitmap ApplyDotPattern(Bitmap bmp, DotPattern pattern, float charWidthPercentage)
        {
            // A 1 x 1 pattern returns the input object itself. Any other pattern returns a new
            // bitmap and leaves the input undisposed.
            if (pattern.Height == 1 && pattern.Width == 1)
                return bmp;                 // no patterns need to be applied.
            int spaceAppend = 0;
            // This is the number of extra dots inserted between source columns:
            // charWidthPercentage 1.5 with pattern width 4 gives 2. Math.Round rounds halves to
            // even, so 0.5 gives 0 and 2.5 gives 2. A percentage below 1 gives a negative gap, and
            // the cells overlap.
            spaceAppend = (int)Math.Round((charWidthPercentage - 1) * pattern.Width , 0);
            int bitmapWidth = bmp.Width;
            int bitmapHeight = bmp.Height;

            // There is no gap after the last column. Width 10, pattern 4 and gap 2 give 10 * 4 + 9
            // * 2 = 58 dots.
            int newWidth = bitmapWidth * pattern.Width +
                (bitmapWidth - 1) * spaceAppend;
            int newHeight = bitmapHeight * pattern.Height;
            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format1bppIndexed);
            int newScanWidth, newScanHeight;
            // The new bitmap starts all 1 (white), so only the cells of black source dots need
            // drawing.
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newScanWidth, out newScanHeight, 255);

            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            int startX;
            int x, y;
            int startY = 0;
            int oi = 0;

            for (y = 0; y < bitmapHeight; y++)
            {                                                           // each line
                startX = 0;
                for (x = 0; x < bitmapWidth; x++)
                {
                    int ni = bmpBits[oi + (x >> 3)] & (0x80 >> (x % 8));       // from oi, shift x bits
                    if (ni == 0)
                    {                                                  // source Black, dest Black
                        // Pattern bits 1 become black dots through the dot-matrix convention of
                        // SetDotMatrixOnBitmapBits.
                        SetDotMatrixOnBitmapBits(pattern.Pattern, pattern.Width, pattern.Height, newBmpBits,
                            newScanWidth, newScanHeight, startX, startY);
                    }
                    startX += pattern.Width + spaceAppend;
                }
                oi += scanWidth;
                startY += pattern.Height;
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);
            bmpBits = null;
            newBmpBits = null;
            return newBmp;
        }

        /// <summary>
        /// Append a border with white noops to picture in a given margin. The
        /// element component do not call this since it will use background pattern
        /// to decorate its white noop bits.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <returns></returns>
        public static Bitmap SetBitmapMargin(Bitmap bmp, int left, int right, int top, int bottom)
        {
            // When all margins are 0 the same object is returned, not a copy, so disposing the
            // result disposes the input.
            if (left == 0 && right == 0 && top == 0 && bottom == 0)
                return bmp;                                 // no setting of margin.
            Bitmap oldBmp = bmp;
            int newWidth = oldBmp.Width + (left + right);
            int newHeight = oldBmp.Height + (top + bottom);
            // Null is returned when cropping leaves no width or no height.
            if (newWidth <= 0 || newHeight <= 0)            // All bits objects should not be painted
                return null;
            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format1bppIndexed);
            // hereafter new bitmap objects should not be disposed.
            int newWidthX, newHeightX;
            // The new bitmap starts with every bit 1, so margin dots are 1 (white under the
            // standard palette).
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newWidthX, out newHeightX, 255);

            // the source copyfrom point is within range (1 - newWidth), (topPoint - maxY) in the new bitmap.            
            int xCopyFrom = -Math.Min(left, 0);           // how many dots should be skipped (counted from 0) when copy from rows in source bitmap
            int yCopyFrom = -Math.Min(top, 0);           // how many lines should skipped (counted from 0) when copy from columns in source bitmap
            int xCopyTo = Math.Max(left, 0);               // how many dots off to the right for the original image to be copied?
            int yCopyTo = Math.Max(top, 0);               // how many rows off to the bottom for the original image to be copied?
            // A negative margin crops. Width 100 with left -10 and right 5 gives newWidth 95,
            // xCopyFrom 10, xCopyTo 0 and xCopyWidth 90, so 90 columns are copied and the last 5
            // stay white.
            int xCopyWidth = oldBmp.Width + Math.Min(left, 0) + Math.Min(right, 0);     // how many rows should be copied from oldBmp (the source bitmap)
            int yCopyHeight = oldBmp.Height + Math.Min(top, 0) + Math.Min(bottom, 0);     // how many columns should be copied from oldBmp (the source bitmap)

            int bmpWidthX, bmpHeightX;              
            byte[] bmpBits = GetBitmapDataInBytes(oldBmp, out bmpWidthX, out bmpHeightX, -1);
            int fromStart, toStart, yRow;
            int x, y;
            byte xFrom, xTo;                        // bits to help copy dots one by one.
            int fromStartIndex = yCopyFrom * bmpWidthX;
            int toStartIndex = yCopyTo * newWidthX;
            int ty = yCopyFrom + yCopyHeight;
            for (yRow = yCopyFrom; yRow < ty; yRow++)
            {   // For original, in y-lines
                fromStart = fromStartIndex + (xCopyFrom >> 3);
                xFrom = (byte)(0x80 >> (xCopyFrom % 8));
                toStart = toStartIndex + (xCopyTo >> 3);
                xTo = (byte)(0x80 >> (xCopyTo % 8));
                x = 0;
                while (x < xCopyWidth)
                {   // copy cols (dots) one by one, operate on bit level.
                    // Both black and white source dots are written, so the copy overwrites
                    // whatever the target held at that spot.
                    if ((bmpBits[fromStart] & xFrom) == 0)
                    {   // source is black, dest is black
                        newBmpBits[toStart] &= (byte)(~xTo);
                    }
                    else
                    {   // source is white, dest. is white: noop.
                        newBmpBits[toStart] |= xTo;
                    }

                    // Source and target masks advance separately because the source start and the
                    // target start can sit at different bit offsets within their bytes.
                    if (xFrom == 0x01)
                    {
                        xFrom = 0x80;
                        ++fromStart;
                    }
                    else
                        xFrom >>= 1;
                    if (xTo == 0x01)
                    {
                        xTo = 0x80;
                        ++toStart;
                    }
                    else
                        xTo >>= 1;
                    ++x;
                }
                fromStartIndex += bmpWidthX;
                toStartIndex += newWidthX;
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);
            return newBmp;
        }

        /// <summary>
        /// Put a diagnal border on bitmap block, zoom to modules
        /// </summary>
        /// <param name="bmp">Target bitmap to add borders.</param>
        /// <param name="leftBorder">Border width on left in dots.</param>
        /// <param name="topBorder">Border width on top in dots.</param>
        /// <param name="rightBorder">Border width on right in dots.</param>
        /// <param name="bottomBorder">Border width on bottom in dots.</param>
        public static void DrawBorderOnBitmap(Bitmap bmp, int leftBorder, int topBorder, int rightBorder, int bottomBorder)
        {
            if (leftBorder == 0 && topBorder == 0 && rightBorder == 0 && bottomBorder == 0)
                return;
            int bmpHeight = bmp.Height;
            int bmpWidth = bmp.Width;

            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            AddBorderToBitmap(bmpBits, bmpWidth, bmpHeight, scanWidth, scanHeight,
                leftBorder, topBorder, rightBorder, bottomBorder);
            SetBitmapDataFromBytes(bmp, bmpBits);
        }

        public static void AddBorderToBitmap(byte[] bmpBits, 
            int bmpWidth, int bmpHeight, int scanWidth, int scanHeight, int leftBorder, 
            int topBorder, int rightBorder, int bottomBorder)
        {
            if (leftBorder == 0 && topBorder == 0 && rightBorder == 0 && bottomBorder == 0)
                return;

            int i, j, bmpBytes;
            // Each border is clamped to the bitmap size.
            int lb = (leftBorder < bmpWidth) ? leftBorder : bmpWidth;
            int rb = (rightBorder < bmpWidth) ? rightBorder : bmpWidth;
            int tb = (topBorder < bmpHeight) ? topBorder : bmpHeight;
            int bb = (bottomBorder < bmpHeight) ? bottomBorder : bmpHeight;

            int byteBmpWidth = bmpWidth >> 3;
            int bmpWidth8 = bmpWidth % 8;
            byte fillBits = 0xff;
            // fillBits covers the last, partial byte of a row. Width 13 leaves 5 used dots, so
            // fillBits is 0x07: dots 8 to 12 become 0 and the unused dots 13 to 15 become 1.
            if (bmpWidth8 > 0)
                fillBits = (byte)(0xff >> bmpWidth8);
            // top border
            if (tb > 0)
            {
                // Border dots are written as 0, which is black under the standard palette. Only
                // the bytes up to the row's width are touched, not the stride padding.
                bmpBytes = 0;
                for (i = 0; i < tb; i++)
                {
                    for (j = 0; j < byteBmpWidth; j++)
                    {
                        bmpBits[bmpBytes + j] = 0x00;
                    }
                    if (bmpWidth8 > 0)
                        bmpBits[bmpBytes + j] = fillBits;
                    bmpBytes += scanWidth;
                }
            }
            // bottom border
            if (bb > 0)
            {
                bmpBytes = (bmpHeight - bb) * scanWidth;
                for (i = 0; i < bb; i++)
                {
                    for (j = 0; j < byteBmpWidth; j++)
                    {
                        bmpBits[bmpBytes + j] = 0x00;
                    }
                    if (bmpWidth8 > 0)
                        bmpBits[bmpBytes + j] = fillBits;
                    bmpBytes += scanWidth;
                }
            }
            // left border
            byteBmpWidth = lb >> 3;
            bmpWidth8 = lb % 8;
            fillBits = 0xff;
            if (bmpWidth8 > 0)
                fillBits = (byte)(0xff >> bmpWidth8);
            if (lb > 0)
            {
                bmpBytes = tb * scanWidth;
                // The left and right borders cover only the rows between the top and bottom
                // borders.
                for (i = tb; i < bmpHeight - bb; i++)
                {
                    for (j = 0; j < byteBmpWidth; j++)
                    {
                        bmpBits[bmpBytes + j] = 0x00;
                    }
                    if (bmpWidth8 > 0)
                        bmpBits[bmpBytes + j] = fillBits;
                    bmpBytes += scanWidth;
                }
            }
            // right border            
            byteBmpWidth = (bmpWidth - rb) >> 3;
            bmpWidth8 = (bmpWidth - rb) % 8;
            byte fillBitsLeft = (byte)(~(0xff >> bmpWidth8));		// fill from left, according to indexing methodss of bitmap
            int endByteIndex = bmpWidth >> 3;		// where the valid ended rb in bitmap byte, for double check it it's an even byte.
            int bmpWidth82 = bmpWidth % 8;
            fillBits = (endByteIndex == byteBmpWidth) ? fillBitsLeft : (byte)0;
            if (bmpWidth82 > 0)
                fillBits |= (byte)(0xFF >> bmpWidth82);
            if (rb > 0)
            {
                bmpBytes = tb * scanWidth;
                for (i = tb; i < bmpHeight - bb; i++)
                {
                    j = byteBmpWidth;
                    if (byteBmpWidth < endByteIndex)
                    {
                        bmpBits[bmpBytes + j] = fillBitsLeft;                    // forward start
                        j = byteBmpWidth + 1;
                        for (; j < endByteIndex; j++)
                        {
                            bmpBits[bmpBytes + j] = 0x00;
                        }
                    }
                    // this could be dumplicated assignment if the only byte is white.
                    if (bmpWidth82 > 0)
                        bmpBits[bmpBytes + j] = fillBits;

                    bmpBytes += scanWidth;
                }
            }
        }
        
        /// <summary>
        /// Append a border with white noops to picture in a given margin, then draw
        /// black borders of the given widths on the new bitmap.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <returns></returns>
        public static Bitmap SetBitmapMargin(Bitmap bmp, int left, int right, int top, int bottom,
             int leftBorder, int topBorder, int rightBorder, int bottomBorder)
        {
            // When all margins are zero, the border arguments are ignored and the input is
            // returned.
            if (left == 0 && right == 0 && top == 0 && bottom == 0)
                return bmp;                                 // no setting of margin.
            Bitmap oldBmp = bmp;
            int newWidth = oldBmp.Width + (left + right);
            int newHeight = oldBmp.Height + (top + bottom);
            if (newWidth <= 0 || newHeight <= 0)            // All bits objects should not be painted
                return null;
            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format1bppIndexed);
            int newWidthX, newHeightX;
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newWidthX, out newHeightX, 255);
            // Borders are drawn before the copy. The copy writes white as well as black dots, so
            // border dots under the copied image are overwritten, and borders remain only where
            // they fall in the margin area.
            AddBorderToBitmap(newBmpBits, newBmp.Width, newBmp.Height, newWidthX, newHeightX,
                leftBorder, topBorder, rightBorder, bottomBorder);

            // the source copyfrom point is within range (1 - newWidth), (topPoint - maxY) in the new bitmap.            
            int xCopyFrom = -Math.Min(left, 0);           // how many dots should be skipped (counted from 0) when copy from rows in source bitmap
            int yCopyFrom = -Math.Min(top, 0);           // how many lines should skipped (counted from 0) when copy from columns in source bitmap
            int xCopyTo = Math.Max(left, 0);               // how many dots off to the right for the original image to be copied?
            int yCopyTo = Math.Max(top, 0);               // how many rows off to the bottom for the original image to be copied?
            int xCopyWidth = oldBmp.Width + Math.Min(left, 0) + Math.Min(right, 0);     // how many rows should be copied from oldBmp (the source bitmap)
            int yCopyHeight = oldBmp.Height + Math.Min(top, 0) + Math.Min(bottom, 0);     // how many columns should be copied from oldBmp (the source bitmap)

            int bmpWidthX, bmpHeightX;
            byte[] bmpBits = GetBitmapDataInBytes(oldBmp, out bmpWidthX, out bmpHeightX, -1);
            int fromStart, toStart, yRow;
            int x, y;
            byte xFrom, xTo;                        // bits to help copy dots one by one.
            int fromStartIndex = yCopyFrom * bmpWidthX;
            int toStartIndex = yCopyTo * newWidthX;
            int ty = yCopyFrom + yCopyHeight;
            for (yRow = yCopyFrom; yRow < ty; yRow++)
            {   // For original, in y-lines
                fromStart = fromStartIndex + (xCopyFrom >> 3);
                xFrom = (byte)(0x80 >> (xCopyFrom % 8));
                toStart = toStartIndex + (xCopyTo >> 3);
                xTo = (byte)(0x80 >> (xCopyTo % 8));
                x = 0;
                while (x < xCopyWidth)
                {   // copy cols (dots) one by one, operate on bit level.
                    if ((bmpBits[fromStart] & xFrom) == 0)
                    {   // source is black, dest is black
                        newBmpBits[toStart] &= (byte)(~xTo);
                    }
                    else
                    {   // source is white, dest. is white: noop.
                        newBmpBits[toStart] |= xTo;
                    }

                    if (xFrom == 0x01)
                    {
                        xFrom = 0x80;
                        ++fromStart;
                    }
                    else
                        xFrom >>= 1;
                    if (xTo == 0x01)
                    {
                        xTo = 0x80;
                        ++toStart;
                    }
                    else
                        xTo >>= 1;
                    ++x;
                }
                fromStartIndex += bmpWidthX;
                toStartIndex += newWidthX;
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);
            return newBmp;
        }

        /// <summary>
        /// Append a white margin to a bitmap, where margins are given in units of the
        /// pattern's width and height.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static Bitmap SetBitmapMargin(Bitmap bmp, int left, int right, int top, int bottom,
             DotPattern pattern)
        {
            if (left == 0 && right == 0 && top == 0 && bottom == 0)
                return bmp;                                 // no setting of margin.
            Bitmap oldBmp = bmp;
            // Margins count pattern cells: left = 2 with a pattern 4 wide adds 8 dots.
            int newWidth = oldBmp.Width + (left + right) * pattern.Width;
            int newHeight = oldBmp.Height + (top + bottom) * pattern.Height;
            if (newWidth <= 0 || newHeight <= 0)            // All bits objects should not be painted
                return null;
            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format1bppIndexed);
            int newWidthX, newHeightX;
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newWidthX, out newHeightX, 255);

            // the source copyfrom point is within range (1 - newWidth), (topPoint - maxY) in the new bitmap.            
            int xCopyFrom = -Math.Min(left, 0) * pattern.Width;           // how many dots should be skipped (counted from 0) when copy from rows in source bitmap
            int yCopyFrom = -Math.Min(top, 0) * pattern.Height;           // how many lines should skipped (counted from 0) when copy from columns in source bitmap
            int xCopyTo = Math.Max(left, 0) * pattern.Width;               // how many dots off to the right for the original image to be copied?
            int yCopyTo = Math.Max(top, 0) * pattern.Height;               // how many rows off to the bottom for the original image to be copied?
            int xCopyWidth = oldBmp.Width + Math.Min(left, 0) * pattern.Width + Math.Min(right, 0) * pattern.Width;     // how many rows should be copied from oldBmp (the source bitmap)
            int yCopyHeight = oldBmp.Height + Math.Min(top, 0) * pattern.Height + Math.Min(bottom, 0) * pattern.Height;     // how many columns should be copied from oldBmp (the source bitmap)

            int bmpWidthX, bmpHeightX;
            byte[] bmpBits = GetBitmapDataInBytes(oldBmp, out bmpWidthX, out bmpHeightX, -1);
            int fromStart, toStart, yRow;
            int x, y;
            byte xFrom, xTo;                        // bits to help copy dots one by one.
            int fromStartIndex = yCopyFrom * bmpWidthX;
            int toStartIndex = yCopyTo * newWidthX;
            int ty = yCopyFrom + yCopyHeight;
            for (yRow = yCopyFrom; yRow < ty; yRow++)
            {   // For original, in y-lines
                fromStart = fromStartIndex + (xCopyFrom >> 3);
                xFrom = (byte)(0x80 >> (xCopyFrom % 8));
                toStart = toStartIndex + (xCopyTo >> 3);
                xTo = (byte)(0x80 >> (xCopyTo % 8));
                x = 0;
                while (x < xCopyWidth)
                {   // copy cols (dots) one by one, operate on bit level.
                    if ((bmpBits[fromStart] & xFrom) == 0)
                    {   // source is black, dest is black
                        newBmpBits[toStart] &= (byte)(~xTo);
                    }
                    else
                    {   // source is white, dest. is white: noop.
                        newBmpBits[toStart] |= xTo;
                    }

                    if (xFrom == 0x01)
                    {
                        xFrom = 0x80;
                        ++fromStart;
                    }
                    else
                        xFrom >>= 1;
                    if (xTo == 0x01)
                    {
                        xTo = 0x80;
                        ++toStart;
                    }
                    else
                        xTo >>= 1;
                    ++x;
                }
                fromStartIndex += bmpWidthX;
                toStartIndex += newWidthX;
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);
            return newBmp;
        }
       
        /// <summary>
        /// Invert bits in a 1bpp-indexed bitmap.
        /// </summary>
        /// <param name="bmp"></param>
        public static void InverseBitmap(Bitmap bmp)
        {
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            int i;
            int j;
            int bitmapStart = 0;
            for (i = 0; i < bmp.Height; i++)
            {
                // Every stride byte is inverted, padding included.
                for (j = bitmapStart; j < bitmapStart + scanWidth; j++)
                {
                    if (j < bmpBits.Length)
                    {
                        bmpBits[j] = (byte)~bmpBits[j];
                    }
                    else
                        break;
                }
                bitmapStart += scanWidth;
            }
            SetBitmapDataFromBytes(bmp, bmpBits);
        }


		/// <summary>
		/// Invert bits in 1bpp-indexed bitmap data.
		/// </summary>
		/// <param name="bmpBits"></param>
		/// <param name="scanWidth"></param>
		/// <param name="scanHeight"></param>
        public static void InverseBitmap(byte[] bmpBits, int scanWidth, int scanHeight)
        {
            int i;
            int j;
            int bitmapStart = 0;
            for (i = 0; i < scanHeight; i++)
            {
                for (j = bitmapStart; j < bitmapStart + scanWidth; j++)
                {
                    if (j < bmpBits.Length)
                    {
                        bmpBits[j] = (byte)~bmpBits[j];
                    }
                    else
                        break;
                }
                bitmapStart += scanWidth;
            }
        }
        #endregion

        #region Bitmap sizing methods
        /// <summary>
        /// Get content rect in a bitmap.
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Rectangle GetBitmapContentRect(Bitmap bmp)
        {
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidth_X = 0;
            int scanHeight_X = 0;
            // width : bits(8) -> bytes(scanWidth) -> lines(bitmap.Height)
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth_X, out scanHeight_X, -1);

            // scan for top
            int i, j;
            int top = -1;
            for (i = 0; i < height; i++)
            {   // i on a line
                for (j = 0; j < width; j++)
                {   // j on bits
                    int index = i * scanWidth_X + (j >> 3);
                    byte bit = (byte)(0x80 >> (j % 8));
                    // A 0 bit is a black dot under the standard palette, so content means dots
                    // whose bit is 0.
                    if ((bmpBits[index] & bit) == 0)
                    {   // covecred an off bit dot (in bitmap)
                        top = i;
                        break;
                    }
                }
                if (top != -1)
                    break;
            }
            // scan for bottom
            int bottom = -1;
            for (i = height - 1; i >= 0; i--)
            {   // i on a line
                int start = i * scanWidth_X;
                for (j = 0; j < width; j++)
                {   // j on bits
                    int index = i * scanWidth_X + (j >> 3);
                    byte bit = (byte)(0x80 >> (j % 8));
                    if ((bmpBits[index] & bit) == 0)
                    {   // covecred an off bit dot (in bitmap)
                        bottom = i;
                        break;
                    }
                }
                if (bottom != -1)
                    break;
            }
            // scan for left
            int left = -1;
            for (j = 0; j < width; j++)
            {   // i on a line
                for (i = 0; i < height; i++)
                {   // j on bits
                    int index = i * scanWidth_X + (j >> 3);
                    byte bit = (byte)(0x80 >> (j % 8));
                    if ((bmpBits[index] & bit) == 0)
                    {   // covecred an off bit dot (in bitmap)
                        left = j;
                        break;
                    }
                }
                if (left != -1)
                    break;
            }
            // scan for right
            int right = -1;
            for (j = width - 1; j >= 0; j--)
            {   // i on a line
                for (i = 0; i < height; i++)
                {   // j on bits
                    int index = i * scanWidth_X + (j >> 3);
                    byte bit = (byte)(0x80 >> (j % 8));
                    if ((bmpBits[index] & bit) == 0)
                    {   // covecred an off bit dot (in bitmap)
                        right = j;
                        break;
                    }
                }
                if (right != -1)
                    break;
            }
            // Right and bottom are inclusive indices, hence the + 1. When no bit is 0, all four
            // stay -1 and the result is (-1, -1, 1, 1).
            return new Rectangle(left, top, right - left + 1, bottom - top + 1);
        }

        /// <summary>
        /// Remove Columns in a bitmap. The bitmap must be validated 1-bit mono bitmap,
        /// and values of rows refer to how many columns are stored in a line of data.
        /// It will cope with each line of the bitmap. 
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="removeCols">How many dots positions are to be removed in each line.</param>
        /// <param name="disposeOldBmp">If caller need to retain the original bitmap object, 
        /// pass false in this paster.</param>
        public static Bitmap RemoveColumns(Bitmap bmp, int moduleCols, int removeCols, bool disposeOldBmp)
        {
            // The width is cut in groups of moduleCols columns, and the first moduleCols -
            // removeCols columns of each full group are kept. Width 100 with moduleCols 10 and
            // removeCols 2 gives 80. moduleCols must not be 0.
            int newWidth = bmp.Width - (bmp.Width / moduleCols) * removeCols;
            // When nothing is removed or nothing is left, the input is returned as is and is not
            // disposed.
            if (newWidth == bmp.Width || newWidth == 0)
                return bmp;

            // new bitmap to perform new routine
            int scanWidthOld, scanHeightOld;
            byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
            // Columns left over after the last full group still count in newWidth but are never
            // copied, so they stay white. Width 103 gives newWidth 83, with the last 3 columns
            // white.
            Bitmap newBmp = new Bitmap(newWidth, bmp.Height, PixelFormat.Format1bppIndexed);
            int newWidthX, newWidthY;
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newWidthX, out newWidthY, 255);
            Rectangle oldRect = new Rectangle(0, 0, moduleCols - removeCols, bmp.Height);
            Rectangle newRect = new Rectangle(0, 0, moduleCols - removeCols, newBmp.Height);
            // loop for a fetch
            for (int i = 0; i < bmp.Width / moduleCols; i++)        // drop reminder bits
            {   // call the existing methods
                // Reading into a dot matrix inverts the bits and writing back inverts them again,
                // so black stays black. The target starts white, so white dots need no writing.
                byte[] cutLine = GetDotMatrixFromBitmapBits(oldBmpBits, scanWidthOld, scanHeightOld, oldRect);
                SetDotMatrixOnBitmapBits(cutLine, newRect.Width, newRect.Height, newBmpBits, newWidthX, newWidthY, newRect.Left, newRect.Top);
                oldRect.Offset(moduleCols, 0);
                newRect.Offset(moduleCols - removeCols, 0);
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);
            if (disposeOldBmp)
            {
                bmp.Dispose();
            }
            return newBmp;
        }

        /// <summary>
        /// Remove Rows in a bitmap. The bitmap must be validated 1-bit mono bitmap,
        /// and values of rows refer to how many lines are stored for a block of continous
        /// lines. it will cope with each block of the bitmap.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="removeRows">How many dots positions are to be removed in each block of lines.</param>
        /// <param name="disposeOldBmp">If caller need to retain the original bitmap object, 
        /// pass false in this paster.</param>
        public static Bitmap RemoveRows(Bitmap bmp, int moduleRows, int removeRows, bool disposeOldBmp)
        {
            // Rows follow the same rule as RemoveColumns. Height 103 with moduleRows 10 and
            // removeRows 2 gives 83, with the last 3 rows white. moduleRows must not be 0.
            int newHeight = bmp.Height - (bmp.Height / moduleRows) * removeRows;
            if (newHeight == bmp.Height || newHeight == 0)
                return bmp;

            // new bitmap to perform new routine
            int scanWidthOld, scanHeightOld;
            byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
            Bitmap newBmp = new Bitmap(bmp.Width, newHeight, PixelFormat.Format1bppIndexed);
            int newWidthX, newWidthY;
            byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out newWidthX, out newWidthY, 255);
            Rectangle oldRect = new Rectangle(0, 0, bmp.Width, moduleRows - removeRows);
            Rectangle newRect = new Rectangle(0, 0, newBmp.Width, moduleRows - removeRows);
            // loop for a fetch
            for (int i = 0; i < bmp.Height / moduleRows; i++)
            {   // call the existing methods
                byte[] cutLine = GetDotMatrixFromBitmapBits(oldBmpBits, scanWidthOld, scanHeightOld, oldRect);
                SetDotMatrixOnBitmapBits(cutLine, newRect.Width, newRect.Height, newBmpBits, newWidthX, newWidthY, newRect.Left, newRect.Top);
                oldRect.Offset(0, moduleRows);
                newRect.Offset(0, moduleRows - removeRows);
            }
            SetBitmapDataFromBytes(newBmp, newBmpBits);
            if (disposeOldBmp)
            {
                bmp.Dispose();
            }
            return newBmp;
        }

        /// <summary>
        /// Trim redundant blank space in a bitmap. Dispose the original bitmap within by default.
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Bitmap TrimBitmap(Bitmap bmp, bool disposeOldBmp)
        {
            Rectangle rect;
            return TrimBitmap(bmp, out rect, disposeOldBmp);
        }

        /// <summary>
        /// Trim redundant blank space in a bitmap, remove border too. Dispose the original bitmap
        /// within by default.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="rectContent">Outputs where the bmp data region is actually contained.</param>
        /// <returns></returns>
        public static Bitmap TrimBitmap(Bitmap bmp, out Rectangle rectContent, bool disposeOldBmp = true)
        {
            rectContent = GetBitmapContentRect(bmp);
            Bitmap newBmp = bmp;
            if (rectContent.Width != bmp.Width || rectContent.Height != bmp.Height)
            {
                // The margins are negative and crop to the content. A 100 x 50 bitmap with content
                // at (10, 5) of size 80 x 40 gives left -10, right -10, top -5, bottom -5 and an
                // 80 x 40 result.
                newBmp = SetBitmapMargin(bmp, -rectContent.Left, rectContent.Right - bmp.Width,
                    -rectContent.Top, rectContent.Bottom - bmp.Height); ;
            }
            // The input is disposed only when a different object was returned, so an input handed
            // back unchanged stays usable.
            if (disposeOldBmp && newBmp != bmp && bmp != null)
            {
                bmp.Dispose();
            }
            return newBmp;
        }

        /// <summary>
        /// Rotate a bitmap at the given degrees into a new 24bpp bitmap on white background.
        /// The source bitmap is disposed.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public static Bitmap RotateBmpAtDegrees(Bitmap bmp, float degrees)
        {
            // Angles are folded so that values above 180 become negative: 270 becomes -90. A
            // value below -180 is folded the other way: -270 becomes 90.
            float degree = degrees % 360;
            if (degree > 180)
                degree -= 360;
            else if (degree < -180)
                degree += 360;
            float a = (float)System.Math.Abs(System.Math.Sin((System.Math.PI * degree) / 180.0));
            float b = (float)System.Math.Abs(System.Math.Cos((System.Math.PI * degree) / 180.0));
            // This is the bounding box of the turned image. 100 x 50 at 30 degrees gives 87 + 25 =
            // 112 wide and 50 + 43 = 93 high, and at 90 degrees it gives 50 x 100.
            int newWidth = (int)System.Math.Round((float)System.Math.Abs(bmp.Width * b)) +
                (int)System.Math.Round((float)System.Math.Abs(bmp.Height * a));
            int newHeight = (int)System.Math.Round((float)System.Math.Abs(bmp.Width * a)) +
                (int)System.Math.Round((float)System.Math.Abs(bmp.Height * b));
            int xTranslateToNewBmp = 0;
            int yTranslateToNewBmp = 0;
            // when on x-line, if rotate over 0-90, the origin point between xTranslate and yTranslate
            // is newHeight * a, we will carry this point to left-bottom. If X-Y quad in 90-180, the 
            // same point is not on the new rect area, it is outsize between xTran and yTran,
            // we will carry this point to right-bottom.
            if (degree > 0)
            {
                if (degree <= 90)
                {
                    // GDI+ turns clockwise on a y-down surface, so between 0 and 90 degrees the
                    // bottom-left corner swings left by Height * sin. Moving the origin right by
                    // that amount keeps the image on the new surface. At 90 degrees with height
                    // 50, the origin moves 50 dots right.
                    xTranslateToNewBmp = (int)System.Math.Round(a * bmp.Height);
                }
                else
                {
                    xTranslateToNewBmp = newWidth;
                    yTranslateToNewBmp = newHeight - (int)System.Math.Round(a * bmp.Width);
                }
            }
            else
            {
                if (degree >= -90)
                {
                    // Between 0 and -90 degrees the top-right corner swings up by Width * sin, so
                    // the origin moves down by that amount.
                    yTranslateToNewBmp = (int)System.Math.Round(a * bmp.Width);
                }
                else
                {
                    xTranslateToNewBmp = newWidth - (int)System.Math.Round(a * bmp.Height);
                    yTranslateToNewBmp = newHeight;
                }
            }

            //Create the new bitmap object.
            Bitmap newBmp = new Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb);
            // The source's DPI is carried over to the new bitmap.
            newBmp.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            //Update the graphics object.
            using (Graphics g = Graphics.FromImage(newBmp))
            {
                // Bicubic sampling leaves gray edge pixels, so the 24bpp result is not pure black
                // and white.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.Clear(Color.White);
                g.TranslateTransform(xTranslateToNewBmp, yTranslateToNewBmp);
                g.RotateTransform(degree);
                g.DrawImageUnscaled(bmp, new Point(0, 0));
            }
            // The source is disposed here, so bmp must not be used after this call.
            bmp.Dispose();
            return newBmp;
        }

        public static Bitmap RotateBmpAtDegrees_Backup(Bitmap bitmap, float angle)
        {
            int newW, newH, w, h;
            double oldW = bitmap.Width;
            double oldH = bitmap.Height;
            // The size uses the absolute remainder, so -30 and 30 give the same box.
            double a = Math.Abs(angle % 360);
            double na, sina, cosa;
            if (a <= 90)
            {
                na = 0.0174532925 * a;
                sina = Math.Sin(na);
                cosa = Math.Cos(na);
                newW = (int)(oldH * sina + oldW * cosa);
                newH = (int)(oldW * sina + oldH * cosa);
                //浮点数转换为整数产生的精度损失     
                w = (newW - bitmap.Width) / 2;
                h = (newH - bitmap.Height) / 2;
            }
            else//如果余数大于90,需调整公式
            {
                a -= 90;
                na = 0.0174532925 * a;
                sina = Math.Sin(na);
                cosa = Math.Cos(na);
                newW = (int)(oldW * sina + oldH * cosa);
                newH = (int)(oldH * sina + oldW * cosa);
                //浮点数转换为整数产生的精度损失     
                w = (newW - bitmap.Width) / 2;
                h = (newH - bitmap.Height) / 2;
            }
            float x = bitmap.Width / 2.0f;
            float y = bitmap.Height / 2.0f;
            // new Bitmap(w, h) without a format is 32bpp ARGB. Unlike RotateBmpAtDegrees, the
            // source is not disposed here.
            Bitmap xNewImg = new Bitmap(newW, newH);
            xNewImg.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            //画图片的背景   
            using (Graphics g = Graphics.FromImage(xNewImg))
            {
                g.Clear(Color.White);
                //平移，将图片的中心移到画布的中心，否则图片会有部分在画布外面。     
                g.TranslateTransform(x + w, y + h);
                //旋转,正值为顺时针旋转,负值则为逆时针     
                g.RotateTransform(angle);
                //再次平移,将画布中心平移到原来图片的左上角     
                g.TranslateTransform(-x - w, -y - h);
                g.DrawImage(bitmap, new PointF(w, h));
            }
            return xNewImg;
        }
        #endregion

        #region Bitmap Color/IO methods

        /// <summary>
        /// Change color in a 1bpp-indexed Bitmap.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="foreColor"></param>
        /// <param name="backColor"></param>
        /// <param name="makeTransparent">No opaque</param>
        public static void ChangeBitmapColor(Bitmap bmp, Color foreColor, Color backColor, bool makeTransparent)
        {
            // The entry count is the only check, so any bitmap with a two-entry palette passes.
            if (bmp.Palette.Entries.Length != 2)
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");
            // Bitmap.Palette returns a copy. Editing its Entries has no effect until the copy is
            // assigned back below.
            ColorPalette palette = bmp.Palette;
            palette.Entries[0] = foreColor;
            if (makeTransparent)
                palette.Entries[1] = Color.FromArgb(0, backColor); // make transparent
            else
                palette.Entries[1] = backColor;
            bmp.Palette = palette;
        }

        /// <summary>
        /// Change color in a 1bpp-indexed Bitmap. Call this when error uncertainty.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="foreColor"></param>
        /// <param name="backColor"></param>
        /// <param name="makeTransparent">No opaque</param>
        /// <returns></returns>
        public static bool TryChangeBitmapColor(Bitmap bmp, Color foreColor, Color backColor, bool makeTransparent)
        {
            try
            {
                ChangeBitmapColor(bmp, foreColor, backColor, makeTransparent);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Create a new bitmap: Invert the bit array, as well as change the colors for Gdi+ bitmaps 
        /// (reverse palette's entries). After calling for GdiPlus, bitmap will be trimmed to the pixel size,
        /// divisible to bytes, to call other methods presumably in a bitmap sizing.
        /// Make sure of the old & new graphics set for bitmap operation (e.g. image density in dpi).
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Bitmap InverseBitmapColorAndAdjustSizeFor8Times(Bitmap bmp)
        {
            Bitmap newBmp = null;
            try
            {
                // This is thrown inside the try, so the catch below handles it. newBmp is still
                // null at this point and null is returned.
                if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                    throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");

                int scanWidthOld, scanHeightOld;
                byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
                int newBmpWidth = bmp.Width;
                int newBmpHeight = bmp.Height;
                if (bmp.Width % 8 != 0)
                {
                    // The width is rounded up to the next multiple of 8: 13 becomes 16, and 16
                    // stays 16.
                    newBmpWidth = ((bmp.Width >> 3) + 1) << 3;
                }

                // Invert image as bit array
                newBmp = new Bitmap(newBmpWidth, newBmpHeight, PixelFormat.Format1bppIndexed);
                int scanWidthNew, scanHeightNew;
                byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out scanWidthNew, out scanHeightNew, -1);
                int i;
                // Both buffers have the same length. A 1bpp stride is a whole multiple of 4 bytes
                // (32 dots), and rounding a width up to a multiple of 8 never crosses a multiple
                // of 32, so old and new stride and height match. That lets one loop invert every
                // byte.
                int byteCountToScan = newBmpBits.Length;
                for (i = 0; i < byteCountToScan; i++)
                {
                    newBmpBits[i] = (byte)~oldBmpBits[i];
                }

                // decoration the padding unused bits (adjust to be dividable in bytes, e.g. 8 times)
                if (newBmp.Width != bmp.Width)
                {
                    int j;
                    int bmpIndex;
                    int toClearEvenBytesPerLine;
                    int oldBmpScanWidth = (bmp.Width >> 3);
                    if (bmp.Width % 8 == 0)
                    {             // even times of bytes
                        toClearEvenBytesPerLine = scanWidthNew - oldBmpScanWidth;
                        bmpIndex = oldBmpScanWidth;
                        // for all lines, clear all bits to the even width
                        for (i = 0; i < scanHeightOld; i++)
                        {
                            int j1 = bmpIndex;

                            for (j = 0; j < toClearEvenBytesPerLine; j++)
                            {
                                newBmpBits[j1++] = 0;
                            }
                            bmpIndex += scanWidthNew;
                        }
                    }
                    else
                    {
                        int j1;
                        // get pixels to clear in the 8n byte from left
                        byte toClearBits = (byte)(0xff << (newBmp.Width - bmp.Width) % 8);
                        // The bytes after the partial one, up to the end of the stride, are zeroed
                        // as well.
                        toClearEvenBytesPerLine = scanWidthNew - oldBmpScanWidth - 1;

                        bmpIndex = oldBmpScanWidth;
                        for (i = 0; i < scanHeightOld; i++)
                        {
                            j1 = bmpIndex;
                            newBmpBits[j1++] &= toClearBits;
                            for (j = 0; j < toClearEvenBytesPerLine; j++)
                            {
                                newBmpBits[j1++] = 0;
                            }
                            bmpIndex += scanWidthNew;
                        }
                    }
                }
                SetBitmapDataFromBytes(newBmp, newBmpBits);
            }
            catch
            {
                // On a failure after construction, the new bitmap is disposed here.
                if (newBmp != null)
                    newBmp.Dispose();
            }
            return newBmp;
        }

        /// <summary>
        /// Create a new bitmap: Invert the bit array, as well as change the colors for Gdi+ bitmaps 
        /// (reverse palette's entries). After calling for GdiPlus, bitmap will be trimmed to the pixel size,
        /// divisible to bytes, to call other methods presumably in a bitmap sizing.
        /// Make sure of the old & new graphics set for bitmap operation (e.g. image density in dpi).
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Bitmap InverseBitmapColorAndAdjustSizeFor8Times_obsolete(Bitmap bmp)
        {
            Bitmap newBmp = null;
            try
            {
                if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                    throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");

                int scanWidthOld, scanHeightOld;
                byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
                int newBmpWidth = bmp.Width;
                int newBmpHeight = bmp.Height;
                if (bmp.Width % 8 != 0)
                {
                    newBmpWidth = ((bmp.Width >> 3) + 1) << 3;
                }

                // Invert image as bit array
                newBmp = new Bitmap(newBmpWidth, newBmpHeight, PixelFormat.Format1bppIndexed);
                int scanWidthNew, scanHeightNew;
                byte[] newBmpBits = GetBitmapDataInBytes(newBmp, out scanWidthNew, out scanHeightNew, -1);
                int i;
                int byteCount = Math.Min(oldBmpBits.Length, newBmpBits.Length);
                for (i = 0; i < byteCount; i++)
                {
                    newBmpBits[i] = (byte)~oldBmpBits[i];
                }

                // decoration the padding unused bits (adjust to be dividable in bytes, e.g. 8 times)
                if (newBmp.Width != bmp.Width)
                {
                    int j;
                    int index;
                    int byteCountPerLine = 0;
                    int oldBmpScanWidth = (bmp.Width >> 3);
                    if (bmp.Width % 8 == 0)
                    {             // even times of bytes
                        byteCountPerLine = scanWidthNew - oldBmpScanWidth;
                        index = 0;
                        // for all lines, clear all bits to the even width
                        for (i = 0; i < scanHeightOld; i++)
                        {
                            index = i * scanWidthNew + (bmp.Width >> 3);
                            for (j = 0; j < byteCountPerLine; j++)
                            {
                                newBmpBits[index++] = 0;
                            }
                        }
                    }
                    else
                    {
                        // get pixels to clear in the 8n byte from left
                        byte mask = 0xff;
                        byte lb = 0x01;
                        for (i = 0; i < (newBmp.Width - bmp.Width) % 8; i++)
                        {
                            mask ^= lb;
                            lb <<= 1;
                        }
                        index = 0;
                        byteCountPerLine = scanWidthNew - oldBmpScanWidth - 1;
                        for (i = 0; i < scanHeightOld; i++)
                        {
                            index = i * scanWidthNew + oldBmpScanWidth;
                            newBmpBits[index++] &= mask;
                            for (j = 0; j < byteCountPerLine; j++)
                            {
                                newBmpBits[index++] = 0;
                            }
                        }
                    }
                }
                SetBitmapDataFromBytes(newBmp, newBmpBits);
            }
            catch
            {
                if (newBmp != null)
                    newBmp.Dispose();
            }
            return newBmp;
        }

        /// <summary>
        /// Rotate the bits in anti-clock 180 degrees (mirror rows/columns). 
        /// It is not the same as Bitmap.RotateFlip(RotateFlip.Rotate180FlipNone) which will
        /// reverse also the 1bit within the byte.
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static void RotateBitmap180NoFlip(Bitmap bmp)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidthOld, scanHeightOld;
            byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
            // The target starts all zero and only 1 bits are copied, so every 0 bit, row padding
            // included, ends as 0.
            byte[] newBmpBits = new byte[oldBmpBits.Length];

            //Image stride is the width of a single row of pixels 
            //(a scan line), rounded up to a four-byte boundary. 
            // old: index point on newbmp, x: index point on oldbmp
            int oldIndex, newIndex, xIndex, xIndexStart;
            int xMask, oldMask, newMask;
            int oldBmpStart = (height - 1) * scanWidthOld;
            // scan columns (x), and flip for each row (y)
            oldIndex = 0;
            for (xMask = 0; xMask < width; xMask++)
            {
                xIndex = xMask >> 3;         // on bit level, x0, x1 .... will look into x(x0), x(x0)...(x1),...
                // Dot x of the first source row goes to dot width - 1 - x of the last row. Width
                // 13 sends x = 0 to x = 12, which is bit 0x08 of byte 1.
                newIndex = oldBmpStart + ((width - xMask - 1) >> 3);
                oldMask = (byte)(0x80 >> (xMask % 8));
                newMask = (byte)(0x80 >> ((width - xMask - 1) % 8));
                xIndexStart = xIndex;
                for (int i = 0; i < height; i++)
                {
                    if ((oldBmpBits[xIndex] & oldMask) != 0)
                    {
                        newBmpBits[newIndex] |= (byte)newMask;
                    }
                    xIndex += scanWidthOld;
                    // Moving down one source row moves up one target row.
                    newIndex -= scanWidthOld;
                }
            }
            SetBitmapDataFromBytes(bmp, newBmpBits);
            oldBmpBits = null;
            newBmpBits = null;
        }

        /// <summary>
        /// Rotate the bits 180 degrees without flipping (slower, bit-by-bit version).
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static void RotateBitmap180NoFlip_obsolete(Bitmap bmp)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidthOld, scanHeightOld;
            byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
            byte[] newBmpBits = new byte[oldBmpBits.Length];

            //Image stride is the width of a single row of pixels 
            //(a scan line), rounded up to a four-byte boundary. 

            for (int j = 0; j < width; j++)
            {
                for (int i = 0; i < height; i++)
                {

                    int bmpIndex = (i * scanWidthOld) + (j >> 3);
                    int newIndex;
                    byte oldMask = (byte)(0x80 >> (j % 8));
                    if ((oldBmpBits[bmpIndex] & oldMask) != 0)
                    {
                        newIndex = (height - i - 1) * scanWidthOld + ((width - j - 1) >> 3);
                        byte newMask = (byte)(0x80 >> ((width - j - 1) % 8));
                        newBmpBits[newIndex] |= newMask;
                    }
                }
            }
            SetBitmapDataFromBytes(bmp, newBmpBits);
            oldBmpBits = null;
            newBmpBits = null;
        }

        /// <summary>
        /// Rotate bits in a given amount of angles (90, 180 or 270).
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="rotation"></param>
        public static void RotateBitmap(Bitmap bmp, int rotation)
        {
            // Image.RotateFlip turns clockwise, so Rotate270FlipNone turns the bitmap a quarter
            // turn counter-clockwise, and the 270 case below turns it a quarter turn clockwise.
            // Any other value leaves the bitmap unchanged.
            if (rotation == 90)
                bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
            else if (rotation == 180)
            {
                // 180 uses the routine of this class. The 90 and 270 cases swap Width and Height
                // of bmp in place.
                RotateBitmap180NoFlip(bmp);
            }
            else if (rotation == 270)
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
        }

        /// <summary>
        /// Rotate and mirror bits in a bitmap.
        /// </summary>
        /// <param name="bmp"></param>
        public static void MirrorBitmap(Bitmap bmp)
        {
            // The quarter turn swaps width and height, and the row flip that follows then mirrors
            // the turned image top to bottom.
            bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
            InvertBitmap(bmp);
        }

        /// <summary>
        /// Flip the rows of a bitmap upside down.
        /// </summary>
        /// <param name="bmp"></param>
        public static void InvertBitmap(Bitmap bmp)
        {
            int height = bmp.Height;
            int scanWidthOld, scanHeightOld;
            byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
            byte[] tempRow = new byte[scanWidthOld];

            // For an odd height the middle row stays where it is. Whole stride rows are swapped,
            // so padding bytes move with their dots.
            int middle = scanHeightOld >> 1;
            int i1, i2;
            int bmpIndex1 = 0;
            int bmpIndex2 =  (scanHeightOld - 1) * scanWidthOld;
            for (int i = 0; i < middle; i++)
            {
                Array.Copy(oldBmpBits, bmpIndex1, tempRow, 0, scanWidthOld);
                Array.Copy(oldBmpBits, bmpIndex2, oldBmpBits, bmpIndex1, scanWidthOld);
                Array.Copy(tempRow, 0, oldBmpBits, bmpIndex2, scanWidthOld);
                bmpIndex1 += scanWidthOld;
                bmpIndex2 -= scanWidthOld;
            }
            SetBitmapDataFromBytes(bmp, oldBmpBits);
        }

        /// <summary>
        /// Flip the rows of a bitmap upside down (bit-by-bit version).
        /// </summary>
        /// <param name="bmp"></param>
        public static void InvertBitmap_obsolete(Bitmap bmp)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            int scanWidthOld, scanHeightOld;
            byte[] oldBmpBits = GetBitmapDataInBytes(bmp, out scanWidthOld, out scanHeightOld, -1);
            byte[] newBmpBits = new byte[oldBmpBits.Length];

            //Image stride is the width of a single row of pixels 
            //(a scan line), rounded up to a four-byte boundary. 

            for (int j = 0; j < width; j++)
            {
                for (int i = 0; i < height; i++)
                {
                    int bmpIndex = (i * scanWidthOld) + (j >> 3);
                    int newIndex;
                    byte oldMask = (byte)(0x80 >> (j % 8));
                    if ((oldBmpBits[bmpIndex] & oldMask) != 0)
                    {
                        // flip vertically
                        newIndex = (height - i - 1) * scanWidthOld + (j >> 3);
                        byte newMask = (byte)(0x80 >> (j % 8));
                        newBmpBits[newIndex] |= newMask;
                    }
                }
            }
            SetBitmapDataFromBytes(bmp, newBmpBits);
            oldBmpBits = null;
            newBmpBits = null;
        }

        /// <summary>
        /// Load an image from file (webp images are decoded as well) to a System.Drawing.Image object.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static Image LoadGraphicFile(string file)
        {
            Image image = null;
            // A null, empty or missing path returns null rather than throwing.
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                if (file.EndsWith(".webp", 
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    using (WebP webp = new WebP())
                    {
                        image = webp.Load(file);
                    }
                }
                else
                {
                    // Image.FromFile keeps the file locked until the image is disposed; true
                    // applies embedded color management.
                    image = Image.FromFile(file.Replace('\\', '/'), true); // libgdiplus takes no backslash paths (MONO_IOMAP does not reach it)
                }
            }
            return image;
        }

        /// <summary>
        /// Convert a Metafile format of image to a Bitmap format of image. 
        /// Note: call function Dispose() to destroy the object yourself.
        /// </summary>
        /// <param name="metaFile">Source Graphics image.</param>
        /// <param name="size">Output size.</param>
        /// <param name="background">Background color</param>
        /// <returns>Output Bitmap image in 24bbp RGB.</returns>
        public static Bitmap ConvertMetaFileToBitmap(Metafile metaFile, Size size, Color background)
        {
            Bitmap newBmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(newBmp))
            {
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                graphics.Clear(background);
                // The metafile is stretched to fill size, whatever its own aspect ratio.
                graphics.DrawImage(metaFile, 0, 0, size.Width, size.Height);
            }
            return newBmp;
        }

        /// <summary>
        /// Convert a image in a bitmap image.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static Bitmap ConvertImageToBitmap(Image image)
        {
            Bitmap newBmp = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(newBmp))
            {
                // Transparent source areas come out white, since the 24bpp target has no alpha.
                graphics.Clear(Color.White);
                graphics.DrawImage(image, new Rectangle (0, 0, image.Width, image.Height), 
                    0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            }
            return newBmp;
        }

        /// <summary>
        /// Convert a Metafile format of image to a Bitmap format of image, with 
        /// its color converted to grayscale. 
        /// Note: call function Dispose() to destroy the object yourself.
        /// </summary>
        /// <param name="image"></param>
        /// <returns>Output Bitmap image in 24bbp RGB.</returns>
        public static Bitmap ConvertImageToGrayscale(Image image, Size size)
        {
            Image img = image;
            // A Metafile is first rendered at the target size on white. That temporary bitmap is
            // disposed at the end; the caller's image is not.
            if (image is Metafile)
                img = ConvertMetaFileToBitmap(image as Metafile, size, Color.White);
            else
                img = image;
            // ColorMatrix's gray mapping coefficient transform according to PAL & CCIR Rec601-1:
            // 0.299, 0.587, 0.114 （YIQ/YUV）
            // 0.212671,0.715160,0.072169 （CIE XYZ）
            // 0.299, 0.587, 0.114 and others：（W3C）
            // 0.3, 0.59, 0.11 others
            Bitmap newBmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(newBmp))
            {
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    // to grayscale
                    ColorMatrix clrMatrix = new ColorMatrix(new float[][] {new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
                                                                          new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
                                                                          new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
                                                                          new float[] { 0, 0, 0, 1, 0},
                                                                          new float[] { 0, 0, 0, 0, 1}});

                    // GDI+ multiplies each pixel, as a row vector, by the matrix, so every output
                    // channel is 0.3 R + 0.59 G + 0.11 B and R = G = B. The weights add up to 1,
                    // so white stays 255, and alpha passes through.
                    attributes.SetColorMatrix(clrMatrix);

                    graphics.SmoothingMode = SmoothingMode.HighSpeed;
                    graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    graphics.Clear(Color.White);
                    // Other images are scaled from their full size to size.
                    graphics.DrawImage(img, new Rectangle(0, 0, size.Width, size.Height),
                        0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);
                }
            }
            if (img != image)
                img.Dispose();
            return newBmp;
        }

        /// <summary>
        /// Get Threshold for processing grayscaled RGB bitmap data.
        /// </summary>
        /// <param name="bmpGrayscaleBytes"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="scanWidth"></param>
        /// <returns></returns>
        public static int GetGrayscaleThresholdFromHistoram(byte[] bmpGrayscaleBytes, int width, int height,
            int scanWidth, int scanHeight, int pixelBytes)
        {
            // find out the histogram
            int rowIndex;
            int i, j;
            int pIndex = 0;             // pixel index
            int thresholdOut = 0;
            int rowIndex24Bit = 0;
            int[] histogram = new int[256];
            float half; 
            for (j = 0; j < height; j++)
            {
                rowIndex = rowIndex24Bit;
                for (i = 0; i < width; i++)
                {
                    // For 32bpp pixels, an alpha of 16 or less counts as transparent and is left
                    // out of the histogram.
                    if (pixelBytes == 4 && bmpGrayscaleBytes[rowIndex + 3] <= 16)
                    {   // alpha equals or close to zero
                        ;
                    }
                    else
                    {   // only calculate when not transparent
                        // format is ARGB in System.Drawing.Bitmap
                        // since processing gray scale, R = G = B = gray
                        histogram[bmpGrayscaleBytes[rowIndex + 1]]++;
                    }
                    rowIndex += pixelBytes;
                }
                rowIndex24Bit += scanWidth;
            }
            // Loop through the histogram to find the median gray level
            int sum = 0;
            // half counts all width * height pixels, transparent ones included.
            half = width * height * 0.5f;
            for (thresholdOut = 0; thresholdOut < histogram.Length; thresholdOut++)
            {
                sum += histogram[thresholdOut];
                // The first level where the running count passes half is the median. It is lowered
                // by one when darker levels also hold pixels.
                if (sum > half)
                {
                    // retain gray level holds half of all pixel counts
                    if (thresholdOut > 0 && sum > histogram[thresholdOut])
                    {
                        -- thresholdOut;  // set gray tone darker for improving clarity of processing black text
                    }
                    break;                         // new pixel threshold determined
                }
            }
            return thresholdOut;
        }

        public static int GetGrayscaleThresholdFromAverage(byte[] bmpGrayscaleBytes, int width, 
            int height, int scanWidth, int scanHeight, int pixelBytes)
        {
            // sum up the gray levels
            ulong sum = 0;
            int i, j;
            int pIndex = 0;             // pixel index
            int thresholdOut = 0;
            int rowIndex24Bit = 0;
            for (j = 0; j < height; j++)
            {
                pIndex = rowIndex24Bit;
                for (i = 0; i < width; i++)
                {
                    if (pixelBytes == 4 && bmpGrayscaleBytes[pIndex + 3] <= 16)
                    {   // alpha equals or close to zero
                        ;
                    }
                    else
                    {   // only calculate when not transparent
                        // format is ARGB in System.Drawing.Bitmap
                        // since processing gray scale, R = G = B = gray
                        sum += bmpGrayscaleBytes[pIndex + 1];
                    }
                    pIndex += pixelBytes;
                }
                rowIndex24Bit += scanWidth;
            }
            // take 90% of the average gray level
            uint dotCount = (uint)(width * height); 
            // This is 90 percent of the mean gray, so a mean of 200 gives 180. Transparent pixels
            // are skipped in the sum but still counted in dotCount, so they pull the value down.
            int averageGray = (int)Math.Round(((float)sum) / dotCount * 0.9);       // new pixel threshold determined
            if (averageGray < 0)
                averageGray = 0;
            if (averageGray > 255)
                averageGray = 255;
            return (int)averageGray;
        }

        /// <summary>
        /// Convert a grayscale levels (256) image bitmap to a monochrome bitmap image, which
        /// is 1-level for each RGB value.
        /// Callers should do dispose for the input bmpGrayscale bitmap yourselves.
        /// Inputed bitmap must be in 24bpp/32bpp format for a valid conversion.
        /// </summary>
        /// <param name="bmpGrayscale"></param>
        /// <param name="grayLevelThreshold">
        /// Color level (0 - 255) to convert a source gray value to mono value. 
        /// Input -1 will determine the level by calculation threshold for normalization.
        /// </param>
        /// <returns></returns>
        public static Bitmap ConvertGrayscaleBitmapToBitmap1bpp(Bitmap bmpGrayscale, int grayLevelThreshold = -1)
        {
            int thresholdOut = grayLevelThreshold;
            return ConvertGrayscaleBitmapToBitmap1bpp(bmpGrayscale, ref thresholdOut);
        }

        /// <summary>
        /// Convert a grayscale levels (24bppRbg/32bppRgb) image bitmap to a monochrome bitmap image, which
        /// is 1-level for each RGB value.
        /// </summary>
        /// <param name="bmpGrayscale">
        /// Inputed source bitmap must be in 24bpp/32bpp format for a valid conversion.
        /// Callers should do dispose for the input bmpGrayscale bitmap yourselves.
        /// </param>
        /// <param name="grayLevelThreshold">
        /// Color level (0 - 255) to convert a source gray value to mono value. 
        /// Input -1 will determine the level by calculation threshold for normalization, 
        /// and the out value will be the caical threshold used in conversion process.
        /// </param>
        /// <returns></returns>
        public static Bitmap ConvertGrayscaleBitmapToBitmap1bpp(Bitmap bmpGrayscale, ref int grayLevelThreshold)
        {
            Bitmap bmpMono = null;
            try
            {
                // Any format other than the listed 24bpp and 32bpp ones throws, so pixelBytes is 3
                // or 4 from here on.
                int pixelBytes = 1;
                if (bmpGrayscale.PixelFormat == PixelFormat.Format24bppRgb)
                    pixelBytes = 3;
                else if (bmpGrayscale.PixelFormat == PixelFormat.Format32bppArgb ||
                    bmpGrayscale.PixelFormat == PixelFormat.Format32bppPArgb ||
                    bmpGrayscale.PixelFormat == PixelFormat.Format32bppRgb)
                {
                    pixelBytes = 4;
                }
                else
                    throw new Exception("Source bitmap must be a 24bpp/32bpp format.");

                int scanWidth, scanHeight;
                byte[] bmpBytes = GetBitmapDataInBytes(bmpGrayscale, out scanWidth, out scanHeight, -1);
                bmpMono = new Bitmap(bmpGrayscale.Width, bmpGrayscale.Height, PixelFormat.Format1bppIndexed);
                int bmpMonoScanWidth, bmpMonoScanHeight;
                // The output starts all 1 (white), so only dark pixels clear bits.
                byte[] bmpMonoBits = GetBitmapDataInBytes(bmpMono, out bmpMonoScanWidth, out bmpMonoScanHeight, 255);   // background white
                int i, j, sIndex, oIndex;
                int width = bmpGrayscale.Width;
                int height = bmpGrayscale.Height;
                sIndex = 0;
                oIndex = 0;
                byte mask;                          // byte mask for storing 1 bit to mono bitmap when doing bit-transfer
                int row = 0;
                int rowMono = 0;
                // A threshold outside 0 to 255, such as the default -1, is replaced by the
                // average-based one and reported back through the ref parameter.
                int threshold = grayLevelThreshold;
                if (threshold < 0 || threshold > 255)
                {
                    threshold = GetGrayscaleThresholdFromAverage(bmpBytes, width, height, scanWidth, 
                        scanHeight, pixelBytes);
                }
                grayLevelThreshold = threshold;

                for (j = 0; j < height; j++)
                {
                    mask = 0x80;
                    sIndex = row;
                    oIndex = rowMono;
                    // Unlike the threshold helpers, which read offset 1, the test here reads
                    // offset 0 of each pixel (blue). For gray input the channels are equal.
                    for (i = 0; i < width; i++)
                    {
                        // Transparent 32bpp pixels stay white.
                        if (pixelBytes == 4 && bmpBytes[sIndex + 3] <= 16)
                        {   // alpha equals or close to zero
                            ;
                        }
                        else
                        {   // only calculate when not transparent
                            // format is BGRA in System.Drawing.Bitmap
                            if (bmpBytes[sIndex] <= threshold)
                            {       // near black
                                bmpMonoBits[oIndex] &= (byte)(~mask);   // copy black dot on bit level
                            }
                        }                                               // image is white by default
                        sIndex += pixelBytes;                      // process next set of R-G-B (BGRA)

                        // mask walks the 8 dots of a byte from 0x80 down to 0x01, and then the
                        // output index moves on. Padding bits past Width stay 1.
                        if (mask == 0x01)
                        {           // every 8 bit, a new mask
                            mask = 0x80;
                            ++oIndex;               // move to nearest byte
                        }
                        else
                        {
                            mask >>= 1;
                        }
                    }
                    row += scanWidth;
                    rowMono += bmpMonoScanWidth;
                }
                SetBitmapDataFromBytes(bmpMono, bmpMonoBits);
            }
            catch
            {
            }
            // Exceptions are swallowed. An unsupported format yields null; a later failure yields
            // whatever bmpMono holds.
            return bmpMono;
        }

        /// <summary>
        /// Convert a grayscale levels (24bppRbg/32bppRgb) image bitmap to a monochrome bitmap image, which
        /// is 1-level for each RGB value, spreading the quantization error (Floyd-Steinberg dithering).
        /// </summary>
        /// <param name="bmpGrayscale">
        /// Inputed source bitmap must be in 24bpp/32bpp format for a valid conversion.
        /// Callers should do dispose for the input bmpGrayscale bitmap yourselves.
        /// </param>
        /// <param name="grayLevelThreshold">
        /// Color level (0 - 255) to convert a source gray value to mono value. 
        /// Input -1 will determine the level by calculation threshold for normalization, 
        /// and the out value will be the caical threshold used in conversion process.
        /// </param>
        /// <returns></returns>
        public static Bitmap ConvertGrayscaleBitmapToBitmap1bpp_FloydSteinbergDither(Bitmap bmpGrayscale,
            ref int grayLevelThreshold)
        {
            Bitmap bmpMono = null;
            try
            {
                int pixelBytes = 0;
                if (bmpGrayscale.PixelFormat == PixelFormat.Format24bppRgb)
                    pixelBytes = 3;
                else if (bmpGrayscale.PixelFormat == PixelFormat.Format32bppArgb ||
                    bmpGrayscale.PixelFormat == PixelFormat.Format32bppPArgb ||
                    bmpGrayscale.PixelFormat == PixelFormat.Format32bppRgb)
                {
                    pixelBytes = 4;
                }
                else
                    throw new Exception("Source bitmap must be a 24bpp/32bpp format.");

                int scanWidth, scanHeight;
                byte[] bmpBytes = GetBitmapDataInBytes(bmpGrayscale, out scanWidth, out scanHeight, -1);
                bmpMono = new Bitmap(bmpGrayscale.Width, bmpGrayscale.Height, PixelFormat.Format1bppIndexed);
                int bmpMonoScanWidth, bmpMonoScanHeight;
                byte[] bmpMonoBits = GetBitmapDataInBytes(bmpMono, out bmpMonoScanWidth, out bmpMonoScanHeight, 255);   // background white
                int i, j, sIndex, oIndex;
                int width = bmpGrayscale.Width;
                int height = bmpGrayscale.Height;
                sIndex = 0;
                oIndex = 0;
                byte mask;                          // byte mask for storing 1 bit to mono bitmap when doing bit-transfer
                int row = 0;
                int rowMono = 0;
                int threshold = grayLevelThreshold;
                // The threshold comes from the undithered average, before any error is spread.
                if (threshold < 0 || threshold > 255)
                {
                    threshold = GetGrayscaleThresholdFromAverage(bmpBytes, width, height, scanWidth,
                        scanHeight, pixelBytes);
                }
                grayLevelThreshold = threshold;

                for (j = 0; j < height; j++)
                {
                    mask = 0x80;
                    sIndex = row;
                    oIndex = rowMono;
                    for (i = 0; i < width; i++)
                    {
                        if (pixelBytes == 4 && bmpBytes[sIndex + 3] <= 16)
                        {   // alpha equals or close to zero
                            ;
                        }
                        else
                        {   // only calculate when not transparent
                            // format is BGRA in System.Drawing.Bitmap
                            byte colorBefore; 
                            byte color;
                            // Pixels at or below the threshold become black (0) and the rest white
                            // (255). The gap between the pixel and that value is the error pushed
                            // onto neighbours not yet visited.
                            if (bmpBytes[sIndex + 1] <= threshold)       // mini var, dither result
                            {       // near black
                                color = 0; 
                            }
                            else
                            {
                                color = 255;
                            }
                            int colorDelta;
                            int newColor;
                            // Only the byte at offset 1 of each pixel (green in the BGR/BGRA
                            // memory order) is read, tested and corrected, so the source must
                            // already be gray with equal channels. The other channels are left as
                            // they were.
                            colorBefore = bmpBytes[sIndex + 1];
                            // The pixel became black although it was lighter, so the neighbours
                            // are brightened by the weighted error and clamped at 255.
                            if (colorBefore > color)
                            {   // the bits of input that get cut off correspond to a 'grey' level.
                                // spread out those error amounts to nearby pixels
                                colorDelta = colorBefore - color;
                                if (i < width - 1)       // last dot in line: nowhere to spread
                                {
                                    int index = sIndex + pixelBytes + 1;
                                    // Error diffusion weights: (d >> 1) - (d >> 4) sends 7/16 to
                                    // the right, (d >> 2) + (d >> 4) sends 5/16 below, (d >> 3) +
                                    // (d >> 4) sends 3/16 below left and d >> 4 sends 1/16 below
                                    // right. With d = 160 the four shares are 70, 50, 30 and 10,
                                    // which add back to 160. The shifts truncate, so for d = 15
                                    // only 7 + 3 + 1 + 0 is spread.
                                    newColor = bmpBytes[index] + (colorDelta >> 1) - (colorDelta >> 4);
                                    if (newColor > 255)
                                        newColor = 255;
                                    bmpBytes[index] = (byte)newColor;
                                }
                                if (j < height - 1)      // last line: nowhere to spread
                                {
                                    // sIndex + scanWidth is the same pixel one row down, and + 1
                                    // again picks the channel the test reads. All corrections go
                                    // into the copied byte array, so the source Bitmap itself is
                                    // not changed.
                                    int index = sIndex + scanWidth + 1;
                                    newColor = bmpBytes[index] + (colorDelta >> 2) + (colorDelta >> 4);
                                    if (newColor > 255)
                                        newColor = 255;
                                    bmpBytes[index] = (byte)newColor;

                                    if (i > 0)
                                    {
                                        index = sIndex + scanWidth - pixelBytes + 1;
                                        newColor = bmpBytes[index] + (colorDelta >> 3) + (colorDelta >> 4);
                                        if (newColor > 255)
                                            newColor = 255;
                                        bmpBytes[index] = (byte)newColor;
                                    }

                                    if (i < width - 1)
                                    {
                                        index = sIndex + scanWidth + pixelBytes + 1;
                                        newColor = bmpBytes[index] + (colorDelta >> 4);
                                        if (newColor > 255)
                                            newColor = 255;
                                        bmpBytes[index] = (byte)newColor;
                                    }
                                }
                            }
                            else if (colorBefore < color)
                            {
                                colorDelta = color - colorBefore;
                                if (i < width - 1)       // last dot in line: nowhere to spread
                                {
                                    int index = sIndex + pixelBytes + 1;
                                    newColor = bmpBytes[index] - (colorDelta >> 1) + (colorDelta >> 4);
                                    if (newColor < 0)
                                        newColor = 0;
                                    bmpBytes[index] = (byte)newColor;
                                }
                                if (j < height - 1)      // last line: nowhere to spread
                                {
                                    int index = sIndex + scanWidth + 1;
                                    newColor = bmpBytes[index] - (colorDelta >> 2) - (colorDelta >> 4);
                                    if (newColor < 0)
                                        newColor = 0;
                                    bmpBytes[index] = (byte)newColor;

                                    if (i > 0)
                                    {
                                        index = sIndex + scanWidth - pixelBytes + 1;
                                        newColor = bmpBytes[index] - (colorDelta >> 3) - (colorDelta >> 4);
                                        if (newColor < 0)
                                            newColor = 0;
                                        bmpBytes[index] = (byte)newColor;
                                    }

                                    if (i < width - 1)
                                    {
                                        index = sIndex + scanWidth + pixelBytes + 1;
                                        newColor = bmpBytes[index] - (colorDelta >> 4);
                                        if (newColor < 0)
                                            newColor = 0;
                                        bmpBytes[index] = (byte)newColor;
                                    }
                                }
                            }
                            if (color == 0)       // dark point
                            {       // near black
                                bmpMonoBits[oIndex] &= (byte)(~mask);   // copy black dot on bit level
                            }
                        }                                               // image is white by default
                        sIndex += pixelBytes;                      // process next set of R-G-B (BGRA)

                        if (mask == 0x01)
                        {           // every 8 bit, a new mask
                            mask = 0x80;
                            ++oIndex;               // move to nearest byte
                        }
                        else
                        {
                            mask >>= 1;
                        }
                    }
                    row += scanWidth;
                    rowMono += bmpMonoScanWidth;
                }
                SetBitmapDataFromBytes(bmpMono, bmpMonoBits);
            }
            catch
            {
            }
            return bmpMono;
        }

        /// <summary>
        /// Double each row of a 1bpp bitmap into a new bitmap of the given height.
        /// Rows beyond the new height are dropped.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="newSize"></param>
        /// <returns></returns>
        public static Bitmap DoubleBitmapRows(Bitmap bmp, Size newSize)
        {
            // Input that is not 1bpp is returned unchanged, as the same object.
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                return bmp;
            int scanWidth, scanHeight;
            byte[] bmpBytes = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);

            // The new bitmap has the same width and format as the source, so both strides match
            // and whole rows can be copied byte for byte.
            Bitmap newBmp = new Bitmap(bmp.Width, newSize.Height, bmp.PixelFormat);
            int newBmpScanWidth, newBmpScanHeight;
            byte[] newBmpBytes = GetBitmapDataInBytes(newBmp, out newBmpScanWidth, out newBmpScanHeight, 
                0xff);
            int oIndex = 0;
            int nIndex = 0;
            int j;

            for (j = 0; j < scanHeight; j++)
            {
                // width of byte: copy (not for pixels)
                if (nIndex + scanWidth > newBmpBytes.Length)
                    break;
                Array.Copy(bmpBytes, oIndex, newBmpBytes, nIndex, scanWidth);
                nIndex += scanWidth;
                // The duplicate row is written only when it fits inside the buffer. Rows
                // not reached stay white from the 0xff fill.
                if (nIndex + scanWidth <= newBmpBytes.Length)
                {
                    // fill 2-lines even of new bitmap
                    Array.Copy(bmpBytes, oIndex, newBmpBytes, nIndex, scanWidth);
                    nIndex += scanWidth;
                }
                oIndex += scanWidth;
            }
            SetBitmapDataFromBytes(newBmp, newBmpBytes);
            return newBmp;
        }

        /// <summary>
        /// Double each column (dot) of a 1bpp bitmap into a new bitmap of the given width.
        /// Columns beyond the new width are dropped.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="newSize"></param>
        /// <returns></returns>
        public static Bitmap DoubleBitmapColumns(Bitmap bmp, Size newSize)
        {
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                return bmp;
            int scanWidth, scanHeight;
            byte[] bmpBytes = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);

            Bitmap newBmp = new Bitmap(newSize.Width, bmp.Height, PixelFormat.Format1bppIndexed);
            int newBmpScanWidth, newBmpScanHeight;
            byte[] newBmpBytes = GetBitmapDataInBytes(newBmp, out newBmpScanWidth, out newBmpScanHeight,
                0xff);

            // a look up table for quickly doubling each bit of a half byte
            byte[] CopyTable = {0x00, 0x03, 0x0c, 0x0f, 0x30, 0x33, 0x3c, 0x3f,
                0xc0, 0xc3, 0xcc, 0xcf, 0xf0, 0xf3, 0xfc, 0xff};

            // CopyTable maps each 4-bit value to 8 bits with every bit doubled, so 0x5 (0101)
            // becomes 0x33 (00110011). Each source byte fills two target bytes: 0xA0 becomes 0xCC
            // followed by 0x00.
            int oIndex = 0;            // row start in new bitmap
            int nIndex = 0;            // row start in source bitmap
            int newCol;
            byte inByte;
            byte half;                // half byte to look up on a table for the byte

            for (int i = 0; i < scanHeight; i++)
            {
                newCol = 0;
                // Every stride byte is doubled, padding included, and writing stops once the
                // target stride is full.
                for (int k = 0; k < scanWidth; k++)
                {
                    inByte = bmpBytes[nIndex + k];

                    // upper: extract upper half byte (4 bits) from input byte, copy
                    half = (byte)((inByte & 0xf0) >> 4);
                    newBmpBytes[oIndex + newCol] = CopyTable[half];

                    if (++newCol >= newBmpScanWidth)
                    {
                        break;
                    }
                    // lower: extract lower half byte (4 bits) from input byte, copy
                    half = (byte)(inByte & 0x0f);
                    newBmpBytes[oIndex + newCol] = CopyTable[half];
                    if (++newCol >= newBmpScanWidth)
                    {
                        break;
                    }
                }
                nIndex += scanWidth;
                oIndex += newBmpScanWidth;
            }
            SetBitmapDataFromBytes(newBmp, newBmpBytes);
            return newBmp;
        }

        /// <summary>
        /// Clear (set white) all dots of a 1bpp bitmap outside the clip rectangle.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="clipRect"></param>
        public static void ClipBitmap(Bitmap bmp, Rectangle clipRect)
        {
            // A clip at the origin that covers the whole bitmap changes nothing.
            if (clipRect.Left == 0 && clipRect.Top == 0 &&
                bmp.Width <= clipRect.Width && bmp.Height <= clipRect.Height)
                return;                                     // nothing to clip
            ClipBitmap(bmp, clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
        }

        /// <summary>
        /// Clear (set white) all dots of a 1bpp bitmap outside the clip area.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <param name="clipWidth"></param>
        /// <param name="clipHeight"></param>
        public static void ClipBitmap(Bitmap bmp, int offsetX, int offsetY, int clipWidth, int clipHeight)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            if (offsetX == 0 && offsetY == 0 && width <= clipWidth && height <= clipHeight)
                return;                                     // nothing to clip
            int scanWidth = 0;
            int scanHeight = 0;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            for (int j = 0; j < width; j++)
            {
                for (int i = 0; i < height; i++)
                {
                    if (j < offsetX || j >= offsetX + clipWidth || i < offsetY || i >= offsetY + clipHeight)
                    {   // outside the clip area: white dot
                        int bmpIndex = i * scanWidth + (j >> 3);
                        byte mask = (byte)(0x80 >> (j % 8));
                        // Setting the bit makes the dot white under the standard palette.
                        bmpBits[bmpIndex] |= mask;
                    }
                }
            }
            SetBitmapDataFromBytes(bmp, bmpBits);
        }

        /// <summary>
        /// Save a monochrome Bitmap to a filename with current Bitmap options.
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="fileName"></param>
        public static void Save1BppIndexedBitmap(Bitmap bitmap, string fileName)
        {
            // To ensure directory exists
            string dir = FileIOUtility.GetPathNameFromFullPath(fileName);
            if (dir != null && dir != string.Empty && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            int scanWidth, scanHeight;
            byte[] bits = GetBitmapDataInBytes(bitmap, out scanWidth, out scanHeight, -1);

            // 62 bytes are the 14-byte BITMAPFILEHEADER, the 40-byte BITMAPINFOHEADER and two
            // 4-byte palette entries, which is why bfOffBits is 0x3e. Palette entry 0 is black and
            // entry 1 is white, so bit 0 is black in the file, matching the bit convention of this
            // class.
            byte[] bmpHeader = new byte[62];
            // BITMAPFILEHEADER
            long dibsize = bmpHeader.Length + bits.Length;
            bmpHeader[0] = 0x42;                                            // bfType
            bmpHeader[1] = 0x4d;
            bmpHeader[2] = (byte)(dibsize & 0xff);                          // bfSize
            bmpHeader[3] = (byte)((dibsize >> 8) & 0xff);
            bmpHeader[4] = (byte)((dibsize >> 16) & 0xff);
            bmpHeader[5] = (byte)((dibsize >> 24) & 0xff);
            bmpHeader[6] = 0;					                            // bfReserved1
            bmpHeader[7] = 0;
            bmpHeader[8] = 0;					                            // bfReserved2
            bmpHeader[9] = 0;

            bmpHeader[10] = 0x3e;					                        // bfOffBits: offset of the pixel data
            bmpHeader[11] = 0;
            bmpHeader[12] = 0;
            bmpHeader[13] = 0;

            // BITMAPINFOHEADER
            bmpHeader[14] = 0x28;					                        // biSize in bytes: 40
            bmpHeader[15] = 0;
            bmpHeader[16] = 0;
            bmpHeader[17] = 0;
            bmpHeader[18] = (byte)(bitmap.Width & 0xff);			        // biWidth
            bmpHeader[19] = (byte)((bitmap.Width >> 8) & 0xff);
            bmpHeader[20] = (byte)((bitmap.Width >> 16) & 0xff);
            bmpHeader[21] = (byte)((bitmap.Width >> 24) & 0xff);
            // A positive biHeight marks a bottom-up BMP, which is why the rows are written last
            // row first below.
            bmpHeader[22] = (byte)(bitmap.Height & 0xff);			        // biHeight
            bmpHeader[23] = (byte)((bitmap.Height >> 8) & 0xff);
            bmpHeader[24] = (byte)((bitmap.Height >> 16) & 0xff);			
            bmpHeader[25] = (byte)((bitmap.Height >> 24) & 0xff);
            bmpHeader[26] = 1;					                            // biPlanes: 1
            bmpHeader[27] = 0;
            bmpHeader[28] = 1;					                            // 1bpp
            bmpHeader[29] = 0;
            bmpHeader[30] = 0;					                            // biCompression: no compression
            bmpHeader[31] = 0;
            bmpHeader[32] = 0;
            bmpHeader[33] = 0;
            bmpHeader[34] = 0;					                            // biSizeImage
            bmpHeader[35] = 0;                                              // _in_bytes
            bmpHeader[36] = 0;
            bmpHeader[37] = 0;
            bmpHeader[38] = 0x60;				                            // biXPelsPerMeter
            bmpHeader[39] = 0;
            bmpHeader[40] = 0;
            bmpHeader[41] = 0;
            bmpHeader[42] = 0x60;				                            // biYPelsPerMeter
            bmpHeader[43] = 0;
            bmpHeader[44] = 0;
            bmpHeader[45] = 0;
            bmpHeader[46] = 0x02;				                            // biColorUsed: 2
            bmpHeader[47] = 0;
            bmpHeader[48] = 0;
            bmpHeader[49] = 0;
            bmpHeader[50] = 0x02;				                            // biColorImportant: 2
            bmpHeader[51] = 0;
            bmpHeader[52] = 0;
            bmpHeader[53] = 0;

            // color palette: black & white: 
            // black: BGRA = 00 00 00 ff; white: BGRA = ff ff ff ff
            bmpHeader[54] = 0x00;
            bmpHeader[55] = 0x00;
            bmpHeader[56] = 0x00;
            bmpHeader[57] = 0xff;
            bmpHeader[58] = 0xff;
            bmpHeader[59] = 0xff;
            bmpHeader[60] = 0xff;
            bmpHeader[61] = 0xff;

            // Write to file stream
            FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate);
            // FileMode.OpenOrCreate keeps an existing file, so SetLength(0) is what drops any
            // longer old content.
            fs.SetLength(0);
            fs.Write(bmpHeader, 0, bmpHeader.Length);
            int n;
            for (n = 0; n < scanHeight; n++)
            {
                // LockBits strides are already multiples of 4 bytes, the same row padding BMP
                // requires, so each row is written unchanged.
                fs.Write(bits, (int)(scanHeight - n - 1) * scanWidth, scanWidth);
            }
            fs.Flush();

            fs.Close();
            fs.Dispose();
        }

        #endregion

        #region Shape drawing methods for tinting and emboldening methods

        /// <summary>
        /// Make a bitmap transparent. 
        /// Please be noted that the transparent Color info is not presented in 1bpp/b&w bitmaps.
        /// This method will first call Bitmap.MakeTransparent(Color), then if the conversion
        /// is done, it will also convert the pixel data into ARGB 32bpp format. The tollerence
        /// setting is in the range between 0 and 1. The convertion is based on:
        /// (R - fromR)^2 + (G - fromG)^2 + (B - fromB)^2 < (256 * tollerence)^2.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="transparentColor"></param>
        /// <param name="tollerence"></param>
        public static void MakeBitmapTransparent(Bitmap bmp, Color transparentColor, float tollerence)
        {
            // MakeTransparent only removes the exact color. The loop below widens that to near
            // colors, and runs only when the bitmap is 32bpp ARGB afterwards.
            bmp.MakeTransparent(transparentColor);
            if (bmp.PixelFormat != PixelFormat.Format32bppArgb)
                return;
            int scanWidth, scanHeight;
            byte[] bits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            // A tollerence of 0.1 gives tol = round(25.6) = 26.
            byte tol = (byte)Math.Round(256 * tollerence, 0);
            int width = bmp.Width;
            int height = bmp.Height;
            int colorIndex, jIndex;
            int i;
            int j;
            byte r0 = transparentColor.R;
            byte g0 = transparentColor.G;
            byte b0 = transparentColor.B;
            byte r1 = (byte)((r0 > tol) ? r0 - tol : 0);
            byte g1 = (byte)((g0 > tol) ? g0 - tol : 0);
            byte b1 = (byte)((b0 > tol) ? b0 - tol : 0);
            byte r2 = (byte)((r0 + tol < Byte.MaxValue) ? r0 + tol : Byte.MaxValue);
            byte g2 = (byte)((g0 + tol < Byte.MaxValue) ? g0 + tol : Byte.MaxValue);
            byte b2 = (byte)((b0 + tol < Byte.MaxValue) ? b0 + tol : Byte.MaxValue);
            colorIndex = 0;
            int x;
            for (i = 0; i < height; i++)
            {
                colorIndex = scanWidth * i;
                jIndex = 0;
                for (j = 0; j < width; j++)
                {
                    byte R, G, B;
                    // Pixels are stored B, G, R, A in memory.
                    B = bits[colorIndex];
                    G = bits[colorIndex + 1];
                    R = bits[colorIndex + 2];
                    // A per-channel box test rejects most pixels cheaply. Only those inside it get
                    // the squared-distance test, and tol 26 gives a limit of 676.
                    if (R >= r1 && R <= r2 && G >= g1 && G <= g2 && B >= b1 && B <= b2)
                    {
                        x = (R - r0) * (R - r0) + (G - g0) * (G - g0) + (B - b0) * (B - b0);
                        if (x < tol * tol)
                        {
                            bits[colorIndex + 3] = 0x00;                // the fourth byte, on ARGB value
                        }
                    }
                    colorIndex += 4;            // go to BGRA next 4 bytes on ARGB format
                }
            }
            SetBitmapDataFromBytes(bmp, bits);
            return;
        }

        /// <summary>
        /// Tint a bitmap with the tint mask for the given percentage.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="percent"></param>
        /// <returns></returns>
        public static void TintBitmap(Bitmap bmp, float percent)
        {
            DotPattern mask = DotPattern.GetTintMask(percent);
            TintBitmap(bmp, mask);
        }

        /// <summary>
        /// Tint a bitmap with a 8x8 mask, masking horizontal data.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="mask"></param>
        public static void TintBitmap(Bitmap bmp, DotPattern mask)
        {
            if (mask.Width != 8 || mask.Height != 8)
                throw new InvalidOperationException("Invalid tint mask retrieved. Must be a 8x8 mask.");
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
                throw new InvalidOperationException("Not a valid 1bpp-indexed bitmap.");

            // background white case: nothing to do
            bool allScanZero = true;
            bool allScanFF = true;
            int i;
            for (i = 0; i < mask.Pattern.Length; i++)
            {
                if (mask.Pattern[i] != 0x00)
                    allScanZero = false;
                if (mask.Pattern[i] != 0xff)
                    allScanFF = false;
            }
            // An all-1 mask keeps every dot, so nothing changes.
            if (allScanFF)
                return;                     // no bits to spread or blacken, noop.

            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
            // An all-0 mask whitens every dot. Filling with 0xff gives the same result as the
            // general loop without the per-byte OR.
            if (allScanZero)            // bg white case: nothing to tint
            {
                for (i = 0; i < bmpBits.Length; i++)
                {
                    bmpBits[i] = 0xff;
                }
            }
            else
            {
                // The inverted pattern rows are ORed in, so a 0 bit in the mask forces the dot to
                // 1 (white) and a 1 bit keeps the dot. Row i uses mask row i % 8, and the same
                // byte repeats along the row, so the pattern tiles every 8 dots on byte
                // boundaries.
                byte[] lineMask = new byte[mask.Pattern.Length];
                for (i = 0; i < lineMask.Length; i++)
                {
                    lineMask[i] = (byte)~(mask.Pattern[i]);
                }
                int j;
                int index;
                index = 0;
                for (i = 0; i < scanHeight; i++)
                {
                    for (j = 0; j < scanWidth; j++)
                    {
                        bmpBits[index + j] |= lineMask[i % 8];
                    }
                    index += scanWidth;
                }
            }
            SetBitmapDataFromBytes(bmp, bmpBits);
        }

        /// <summary>
        /// Implementing faked bold effect on 8bit patterned byte bitmap data. It
        /// depends on the input deltaX and deltaY to implement degrees of emboldening.
        /// Best scenario is to install deltaX and deltaY by the same integer.
        /// Logic: rule out the part of bitmap bits for a bottom area of bitmap,
        /// expand it left and up to the target requirement.
        /// </summary>
        /// <param name="bmpBits">Old bitmap bytes.</param>
        /// <param name="width">Bitmap width in dots.</param>
        /// <param name="height">Bitmap width in dots.</param>
        /// <param name="scanWidth">Old bitmap bytes's scan width in bytes.</param>
        /// <param name="deltaX">Zoom times for width to be expanded.</param>
        /// <param name="deltaY">Zoom times for height to be expanded.</param>
        /// <param name="newWidth">New width out to be used in new bitmap.</param>
        /// <param name="newHeight">New height out to be used in new bitmap.</param>
        /// <param name="newScanWidth">New scan width out to be used in new bitmap bytes.</param>
        /// <returns>New bitmap data byte buffer to be SetBitmapDataFromBytes into a bitmap.</returns>
        public static byte[] EmboldenBitmapBit(byte[] bmpBits, int width, int height, int scanWidth,
            int deltaX, int deltaY, out int newWidth, out int newHeight, out int newScanWidth)
        {
            byte[] newBmpBits = null;

            newHeight = height;
            newWidth = width + deltaX;
            // The returned rows are packed to whole bytes without the 4-byte alignment of a GDI+
            // stride, and newScanWidth gives the row length. Width 13 with deltaX 3 gives newWidth
            // 16 and newScanWidth 2.
            newScanWidth = (newWidth + 7) >> 3;
            newBmpBits = new byte[newScanWidth * newHeight];

            // operate on top outer rows
            int newIndex, oldIndex;
            int i, j;
            int oldStartIndex = 0;
            int newStartIndex = 0;
            for (i = 0; i < height; i++)
            {
                for (j = newWidth - 1; j >= 0; j--)
                {
                    // Both branches give the same mask, since 0x80 >> 0 is 0x80.
                    byte oldMask = (byte)((j % 8 == 0) ? 0x80 : (0x80 >> (j % 8)));
                    // New dot j is set when any of the old dots j to j - deltaX is set. A lone
                    // dot at 5 with deltaX 2 becomes dots 5, 6
                    // and 7.
                    for (int l = 0; l <= deltaX; l++)
                    {   //collect a dot to add in top areas
                        if ((j - l < width) && (j - l >= 0))
                        {
                            byte maskK = (byte)(((j - l) % 8 == 0) ? 0x80 :
                                (0x80 >> ((j - l) % 8)));

                            // If either of neighbor two on top is black, include it to draw.
                            if ((bmpBits[(oldStartIndex + ((j - l) >> 3))] & maskK) != 0)
                            {   //setting new bitmap [newIndex] to be appropriate mask with 'j'
                                newBmpBits[newStartIndex + (j >> 3)] |= oldMask;
                            }
                        }
                    }
                }
                oldStartIndex += scanWidth;
                newStartIndex += newScanWidth;
            }

            // operate on inner-outer rows(upward!)
            for (i = height / 2; i >= 0; i--)
            {
                // This is the upper half, walked from the middle upwards. Row i ORs in up to
                // deltaY rows above it. Those rows have lower indices and are visited later, so
                // they still hold only the horizontally widened data and the spread does not
                // cascade.
                oldIndex = newIndex = i * newScanWidth;
                for (j = 1; j <= deltaY; j++)
                {               //which row? from i-1 to i-(their difference)
                    oldIndex -= newScanWidth;
                    for (int k = 0; k < newScanWidth; k++)
                    {
                        if (i - j >= 0)
                        {
                            newBmpBits[newIndex + k] |= newBmpBits[oldIndex + k];
                        }
                    }
                }
            }
            // bottom
            newIndex = 0;
            for (i = height / 2; i < height; i++)
            {
                // This is the lower half, walked from the middle downwards. Row i ORs in up to
                // deltaY rows below it, which are not yet changed either. Row height / 2 is
                // handled by both loops and takes rows from both sides.
                oldIndex = newIndex = i * newScanWidth;
                for (j = 1; j <= deltaY; j++)
                {               //which row? from i-1 to i-(their difference)
                    oldIndex += newScanWidth;
                    for (int k = 0; k < newScanWidth; k++)
                    {
                        if (i + j < height)
                        {
                            newBmpBits[newIndex + k] |= newBmpBits[oldIndex + k];
                        }
                    }
                }
            }

            return newBmpBits;
        }

        /// <summary>
        /// Encapsulating function for generating monochrome & blank bitmap.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="white"></param>
        /// <returns></returns>
        public static Bitmap GenerateBlank1bppBitmap(int width, int height, bool white)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
            int scanWidth, scanHeight;
            // 255 sets every bit to 1 and 0 sets every bit to 0. A new Format1bppIndexed bitmap
            // has palette entry 0 black and entry 1 white.
            byte[] bmpBits = GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, 
                white ? 255 : 0);
            SetBitmapDataFromBytes(bmp, bmpBits);
            return bmp;
        }

        /// <summary>
        /// Draw text on a bitmap.
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="borderWidth"></param>
        /// <param name="drawBox"></param>
        /// <param name="backgroundBrush"></param>
        public static void DrawTextOnBitmap(Bitmap bitmap, string text, Font font, int borderWidth,
            bool drawBox, Brush backgroundBrush)
        {
            // A border of half the width or height or more leaves no room, and the call does
            // nothing.
            if (borderWidth * 2 > bitmap.Width || borderWidth * 2 > bitmap.Height)
                return;
            Size moduleSize = new Size(bitmap.Width - borderWidth * 2, bitmap.Height - borderWidth * 2);
            int scanWidth, scanHeight;
            byte[] bmpBits = GetBitmapDataInBytes(bitmap, out scanWidth, out scanHeight, -1);
            using (Bitmap bmp = GenerateTextBitmap(text, font, moduleSize, drawBox, backgroundBrush))
            {
                // The text bitmap is overlaid: its black dots blacken the target, and its white
                // dots leave existing content as it was.
                SetBitmapOnBitmapBits(bmp, false, bmpBits, scanWidth, scanHeight, borderWidth, borderWidth,
                    false);
            }
            SetBitmapDataFromBytes(bitmap, bmpBits);
        }

        /// <summary>
        /// Generate 1bpp bitmap with text drawn in black, centered on a white background.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font">Font to print the text.</param>
        /// <param name="definedSize"></param>
        /// <returns>Method will dispose all the MemoryStream, Image till destruction,
        /// only output Bitmap as the result.</returns>
        public static Bitmap GenerateTextBitmap(string text, Font font, Size definedSize)
        {
            Bitmap bmpMono = null;
            // adjust size if bmp is not defined
            try
            {
                Size size = definedSize;
                // If either dimension is 0, the bitmap is sized to the measured text, and ToSize
                // truncates MeasureString's float size.
                if (size.Width == 0 || size.Height == 0)
                {
                    // size by text length. graphic contexts.
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                        size = g.MeasureString(text, font).ToSize();
                    }
                }
                Rectangle fontRect = new Rectangle(0, 0, size.Width, size.Height);

                // create a blank bitmap to hold drawn font pixels.
                using (Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics graphic = Graphics.FromImage(bmp))
                    {
                        // draw font bitmap
                        graphic.PageUnit = GraphicsUnit.Pixel;             // .net Drawing defaults output text anti-aliased by default!!
                        graphic.SmoothingMode = SmoothingMode.None;        // no anti-aliasing, only for drawing.
                        graphic.Clear(Color.White);                          // paint background
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Center;
                        graphic.DrawString(text, font, Brushes.Black, fontRect, stringFormat);

                        graphic.Flush();                                        // also flush space to buffer for Bitmap operations
                        // Threshold 192 turns every gray at or below 192 black, so anti-aliased
                        // edges mostly become black rather than vanishing. The conversion tests
                        // the first byte of each pixel, which is blue in 24bpp memory order.
                        bmpMono = ConvertGrayscaleBitmapToBitmap1bpp(bmp, 192);
                    }
                }
            }
            catch
            {
            }
            // On any exception the result is null, or whatever had been built by then.
            return bmpMono;
        }

        /// <summary>
        /// Generate 1bpp bitmap with text drawn in black, centered on a white (or brush-filled) background.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font">Font to print the text.</param>
        /// <param name="definedSize"></param>
        /// <param name="drawBox">
        /// If true, an rectangle box with 2-dot line width will be drawed on
        /// the output bitmap: left & right borders are inside the dots; but
        /// top & bottom dotes are beyond the output 
        /// </param>
        /// <returns>Method will dispose all the MemoryStream, Image till destruction,
        /// only output Bitmap as the result.</returns>
        public static Bitmap GenerateTextBitmap(string text, Font font, Size definedSize, bool drawBox, 
            Brush backgroundBrush)
        {
            Bitmap bmpMono = null;
            Pen pen = null;
            try
            {
                Size size = definedSize;
                if (size.Width == 0 || size.Height == 0)
                {
                    // size by text length. graphic contexts.
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                        size = g.MeasureString(text, font).ToSize();
                    }
                }
                Rectangle fontRect = new Rectangle(0, 0, size.Width, size.Height);

                // A two-dot pen is used unless a dimension is 2 dots or less.
                if (size.Width > 2 && size.Height > 2)
                    pen = new Pen(Color.Black, 2);
                else
                    pen = new Pen(Color.Black, 1);
                // create a blank bitmap to hold drawn font pixels.
                using (Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics graphic = Graphics.FromImage(bmp))
                    {
                        // draw font bitmap
                        graphic.PageUnit = GraphicsUnit.Pixel;             // .net Drawing defaults output text anti-aliased by default!!
                        graphic.SmoothingMode = SmoothingMode.None;        // no anti-aliasing, only for drawing.
                        graphic.Clear(Color.White);
                        // The brush fills the whole area before the text. After thresholding,
                        // brush colors whose blue component is 192 or less print black.
                        if (backgroundBrush != null)
                            graphic.FillRectangle(backgroundBrush, fontRect);
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Center;
                        graphic.DrawString(text, font, Brushes.Black, fontRect, stringFormat);

                        // draw a Black rect
                        if (drawBox)
                        {
                            // The rectangle is inset by half the pen width because GDI+ centres
                            // the stroke on the outline.
                            graphic.DrawRectangle(pen,
                                pen.Width / 2, pen.Width / 2,
                                size.Width - pen.Width, size.Height - pen.Width);
                        }

                        graphic.Flush();                                        // also flush space to buffer for Bitmap operations
                        bmpMono = ConvertGrayscaleBitmapToBitmap1bpp(bmp, 192);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }
            return bmpMono;
        }
        #endregion
    }
}
