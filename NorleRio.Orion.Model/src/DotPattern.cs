/*
 * Holds small 1-bit bitmaps as packed byte rows, each row padded to whole bytes. It supplies a
 * fixed set of dot shapes and a 65-step table of 8x8 tint masks. The static constructor builds the
 * dot shapes once and leaves the tint table null, so the first GetTintMask call fills it.
 * Instances can be copied, blanked, combined with a bitwise AND through CombinePattern and
 * compared byte by byte. An 8x8 tint can also be rotated by a location's offset modulo 8 on each
 * axis.
 */
using System;
using System.Drawing;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Width and Height count dots. Pattern holds Height rows of ((Width + 7) &gt;&gt; 3) bytes
    /// each when it is built by the static GetBlankPattern, but the constructors do not check the
    /// array's length against the size.
    /// </summary>
    public class DotPattern
    {
        /// <summary>
        /// Square patterns of side 1 to 10, returned by GetDotPatternOfWidth. They are shared,
        /// mutable static instances, so changing one's Pattern changes it for every caller.
        /// </summary>
        public static DotPattern Dot1x1;
        public static DotPattern Dot2x2;
        public static DotPattern Dot3x3;
        public static DotPattern Dot4x4;
        public static DotPattern Dot5x5;
        public static DotPattern Dot6x6;
        public static DotPattern Dot7x7;
        public static DotPattern Dot8x8;
        public static DotPattern Dot9x9;
        public static DotPattern Dot10x10;

        /// <summary>
        /// Single-row patterns whose width matches the name, built in the static constructor
        /// alongside the square ones.
        /// </summary>
        public static DotPattern Dot2x1;
        public static DotPattern Dot3x1;
        public static DotPattern Dot4x1;
        public static DotPattern Dot5x1;
        public static DotPattern Dot6x1;
        public static DotPattern Dot7x1;
        public static DotPattern Dot8x1;
        public static DotPattern Dot9x1;
        public static DotPattern Dot10x1;

        public static DotPattern Dot10x7;

        /// <summary>
        /// Tint masks indexed 0 to 64 by GetTintMask. The array stays null until
        /// InitializeTintMaskPattern runs.
        /// </summary>
        public static DotPattern[] _tintMaskPattern;

        /// <summary>
        /// Stores the array reference as given, so the instance and the caller share the same
        /// bytes.
        /// </summary>
        public DotPattern(int width, int height, byte[] pattern)
        {
            Width = width;
            Height = height;
            Pattern = pattern;
        }

        /// <summary>
        /// Square shorthand that uses the width for the height too; every tint mask is built this
        /// way with side 8.
        /// </summary>
        public DotPattern(int width, byte[] pattern) : this(width, width, pattern)
        {
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public byte[] Pattern { get; set; }

        /// <summary>
        /// Builds an all-zero array with the same length as this pattern's, at the same width and
        /// height.
        /// </summary>
        public DotPattern GetBlankPattern()
        {
            // Unlike the static overload, the length comes from the existing array rather than
            // being recomputed from Width and Height.
            return new DotPattern(Width, Height, new byte[Pattern.Length]);
        }

        /// <summary>
        /// Rows are rounded up to whole bytes. Width 9 gives (9 + 7) &gt;&gt; 3 = 2 bytes per row,
        /// so a 9x9 pattern needs 18 bytes, which matches Dot9x9; width 8 gives exactly 1 byte per
        /// row.
        /// </summary>
        public static DotPattern GetBlankPattern(int width, int height)
        {
            byte[] pattern = new byte[((width + 7) >> 3) * height];
            return new DotPattern(width, height, pattern);
        }

        /// <summary>
        /// Returns an independent pattern. The new array is sized from Width and Height and then
        /// receives this array's bytes, so later edits to either side do not reach the other.
        /// </summary>
        public DotPattern Copy()
        {
            DotPattern tmp = GetBlankPattern(Width, Height);
            Array.Copy(Pattern, tmp.Pattern, Pattern.Length);
            return tmp;
        }

        /// <summary>
        /// Intersects two patterns, so a bit stays set only where both have it set. The result is
        /// always a new instance and neither input is modified. When the sizes differ, the AND step
        /// is skipped and an unchanged copy of this pattern comes back.
        /// </summary>
        public DotPattern CombinePattern(DotPattern item)
        {
            DotPattern tmp = Copy();

            if (Width == item.Width && Height == item.Height)
            {

                // The loop runs over this pattern's length and reads item.Pattern at the same
                // index, relying on equal width and height meaning equal array lengths.
                for (int i = 0; i < Pattern.Length; i++)
                {
                    tmp.Pattern[i] &= item.Pattern[i];
                }
            }

            return tmp;
        }

        /// <summary>
        /// Equal means the same width, the same height and byte-for-byte identical arrays.
        /// Different sizes always give false.
        /// </summary>
        public bool IsSameAs(DotPattern item)
        {
            bool sameFlag = false;

            if (Width == item.Width && Height == item.Height)
            {
                // When at least one array is null and the sizes match, the else branch returns
                // true only if both arrays are null.
                if (Pattern != null && item.Pattern != null)
                {
                    if (Pattern.Length == item.Pattern.Length)
                    {
                        sameFlag = true;

                        // Stops at the first differing byte. Arrays of different lengths never
                        // reach this loop and stay unequal.
                        for (int i = 0; i < Pattern.Length; i++)
                        {
                            if (Pattern[i] != item.Pattern[i])
                            {
                                sameFlag = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    sameFlag = (Pattern == item.Pattern);
                }
            }

            return sameFlag;
        }

        /// <summary>
        /// Rotates an 8x8 tint to the phase of the given location. Rows move up by Y mod 8, and
        /// each row's bits rotate left by X mod 8 with wrap-around, so no set bit is lost. Any
        /// other size is returned as a new instance around the input's Pattern array.
        /// </summary>
        public static DotPattern CreateOffsetTintPattern(DotPattern tint, Point location)
        {
            if (tint.Width == 8 && tint.Height == 8)
            {
                byte[] pattern = new byte[tint.Pattern.Length];
                int xOffset, yOffset;

                // Adding 8 before the second modulo keeps the offset within 0 to 7 for negative
                // coordinates. Y = -3 gives -3 % 8 = -3, then (-3 + 8) % 8 = 5.
                yOffset = ((location.Y % 8) + 8) % 8;
                // Row r of the result takes row r + yOffset of the tint, and the second loop wraps
                // the first yOffset rows to the bottom. With yOffset 5, rows 5 to 7 become rows 0
                // to 2 and rows 0 to 4 become rows 3 to 7.
                for (int i = yOffset; i < 8; i++)
                {
                    pattern[i - yOffset] = tint.Pattern[i];
                }
                for (int i = 0; i < yOffset; i++)
                {
                    pattern[8 - yOffset + i] = tint.Pattern[i];
                }

                xOffset = ((location.X % 8) + 8) % 8;
                if (xOffset != 0)
                {
                    for (int i = 0; i < pattern.Length; i++)
                    {
                        // The byte is widened to int, so the left shift can carry bits above bit
                        // 7. The right shift brings the wrapped bits back in at the bottom, and
                        // the byte cast drops the overflow. With xOffset 3, 0x81 gives (0x408 |
                        // 0x04) cast to byte, which is 0x0C.
                        pattern[i] = (byte)((pattern[i] << xOffset) | (pattern[i] >> (8 - xOffset)));
                    }
                }

                // The result owns its freshly built array.
                return new DotPattern(tint.Width, tint.Height, pattern);
            }
            else
            {
                // No copy is made here, so writes to the returned Pattern also change the tint
                // passed in.
                return new DotPattern(tint.Width, tint.Height, tint.Pattern);
            }
        }

        /// <summary>
        /// Maps a width of 1 to 10 to the square pattern of that side. Any other value, including 0
        /// and negatives, falls back to the 8x8 pattern. The returned instances are the shared
        /// statics, not copies.
        /// </summary>
        public static DotPattern GetDotPatternOfWidth(int width)
        {
            switch (width)
            {
                case 1:
                    return Dot1x1;
                case 2:
                    return Dot2x2;
                case 3:
                    return Dot3x3;
                case 4:
                    return Dot4x4;
                case 5:
                    return Dot5x5;
                case 6:
                    return Dot6x6;
                case 7:
                    return Dot7x7;
                case 8:
                    return Dot8x8;
                case 9:
                    return Dot9x9;
                case 10:
                    return Dot10x10;
                default:
                    return Dot8x8;
            }
        }

        /// <summary>
        /// Converts a percentage to one of 65 mask levels by scaling 0 to 100 onto 0 to 64 and
        /// rounding. For example, 50 gives 32, 30 gives 19.2 and rounds to 19, and 100 gives 64.
        /// Midpoints round to even, as Math.Round does by default. Results outside the table are
        /// clamped, so 150 returns the last mask and negative values return the first.
        /// </summary>
        public static DotPattern GetTintMask(float percent)
        {
            if (_tintMaskPattern == null)
            {
                // Builds the table on first use, since the static constructor leaves it null.
                InitializeTintMaskPattern();
            }

            int mask = (int)Math.Round(percent * 64.0f / 100.0f, 0);

            if (mask < 0) mask = 0;
            if (mask >= _tintMaskPattern.Length) mask = _tintMaskPattern.Length - 1;

            return _tintMaskPattern[mask];
        }

        /// <summary>
        /// Fills all 65 levels, each an 8x8 pattern of eight row bytes, and replaces any existing
        /// table if called again. Index 0 is all 0x00 bytes and index 64 is all 0xff, the two ends
        /// that GetTintMask clamps to.
        /// </summary>
        public static void InitializeTintMaskPattern()
        {
            _tintMaskPattern = new DotPattern[65];
            _tintMaskPattern[0] = new DotPattern(8, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

            _tintMaskPattern[1] = new DotPattern(8, new byte[] { 0x80, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

            _tintMaskPattern[2] = new DotPattern(8, new byte[] { 0x80, 0x00, 0x00, 0x00, 0x80, 0x00, 0x00, 0x00 });

            _tintMaskPattern[3] = new DotPattern(8, new byte[] { 0x80, 0x00, 0x00, 0x00, 0x88, 0x00, 0x00, 0x00 });

            _tintMaskPattern[4] = new DotPattern(8, new byte[] { 0x88, 0x00, 0x00, 0x00, 0x88, 0x00, 0x00, 0x00 });

            _tintMaskPattern[5] = new DotPattern(8, new byte[] { 0x88, 0x00, 0x20, 0x00, 0x88, 0x00, 0x00, 0x00 });

            _tintMaskPattern[6] = new DotPattern(8, new byte[] { 0x88, 0x00, 0x20, 0x00, 0x88, 0x00, 0x02, 0x00 });

            _tintMaskPattern[7] = new DotPattern(8, new byte[] { 0x88, 0x00, 0x20, 0x00, 0x88, 0x00, 0x22, 0x00 });

            _tintMaskPattern[8] = new DotPattern(8, new byte[] { 0x88, 0x00, 0x22, 0x00, 0x88, 0x00, 0x22, 0x00 });

            _tintMaskPattern[9] = new DotPattern(8, new byte[] { 0x88, 0x00, 0xa2, 0x00, 0x88, 0x00, 0x22, 0x00 });

            _tintMaskPattern[10] = new DotPattern(8, new byte[] { 0x88, 0x00, 0xa2, 0x00, 0x88, 0x00, 0x2a, 0x00 });

            _tintMaskPattern[11] = new DotPattern(8, new byte[] { 0x88, 0x00, 0xa2, 0x00, 0x88, 0x00, 0xaa, 0x00 });

            _tintMaskPattern[12] = new DotPattern(8, new byte[] { 0x88, 0x00, 0xaa, 0x00, 0x88, 0x00, 0xaa, 0x00 });

            _tintMaskPattern[13] = new DotPattern(8, new byte[] { 0xa8, 0x00, 0xaa, 0x00, 0x88, 0x00, 0xaa, 0x00 });

            _tintMaskPattern[14] = new DotPattern(8, new byte[] { 0xa8, 0x00, 0xaa, 0x00, 0x8a, 0x00, 0xaa, 0x00 });

            _tintMaskPattern[15] = new DotPattern(8, new byte[] { 0xa8, 0x00, 0xaa, 0x00, 0xaa, 0x00, 0xaa, 0x00 });

            _tintMaskPattern[16] = new DotPattern(8, new byte[] { 0xaa, 0x00, 0xaa, 0x00, 0xaa, 0x00, 0xaa, 0x00 });

            _tintMaskPattern[17] = new DotPattern(8, new byte[] { 0xaa, 0x40, 0xaa, 0x00, 0xaa, 0x00, 0xaa, 0x00 });

            _tintMaskPattern[18] = new DotPattern(8, new byte[] { 0xaa, 0x40, 0xaa, 0x00, 0xaa, 0x04, 0xaa, 0x00 });

            _tintMaskPattern[19] = new DotPattern(8, new byte[] { 0xaa, 0x40, 0xaa, 0x00, 0xaa, 0x44, 0xaa, 0x00 });

            _tintMaskPattern[20] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x00, 0xaa, 0x44, 0xaa, 0x00 });

            _tintMaskPattern[21] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x00, 0xaa, 0x44, 0xaa, 0x01 });

            _tintMaskPattern[22] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x00, 0xaa, 0x44, 0xaa, 0x11 });

            _tintMaskPattern[23] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x01, 0xaa, 0x44, 0xaa, 0x11 });

            _tintMaskPattern[24] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x11, 0xaa, 0x44, 0xaa, 0x11 });

            _tintMaskPattern[25] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x51, 0xaa, 0x44, 0xaa, 0x11 });

            _tintMaskPattern[26] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x51, 0xaa, 0x44, 0xaa, 0x15 });

            _tintMaskPattern[27] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x51, 0xaa, 0x44, 0xaa, 0x55 });

            _tintMaskPattern[28] = new DotPattern(8, new byte[] { 0xaa, 0x44, 0xaa, 0x55, 0xaa, 0x44, 0xaa, 0x55 });

            _tintMaskPattern[29] = new DotPattern(8, new byte[] { 0xaa, 0x54, 0xaa, 0x55, 0xaa, 0x44, 0xaa, 0x55 });

            _tintMaskPattern[30] = new DotPattern(8, new byte[] { 0xaa, 0x54, 0xaa, 0x55, 0xaa, 0x45, 0xaa, 0x55 });

            _tintMaskPattern[31] = new DotPattern(8, new byte[] { 0xaa, 0x54, 0xaa, 0x55, 0xaa, 0x55, 0xaa, 0x55 });

            _tintMaskPattern[32] = new DotPattern(8, new byte[] { 0xaa, 0x55, 0xaa, 0x55, 0xaa, 0x55, 0xaa, 0x55 });

            _tintMaskPattern[33] = new DotPattern(8, new byte[] { 0xaa, 0xd5, 0xaa, 0x55, 0xaa, 0x55, 0xaa, 0x55 });

            _tintMaskPattern[34] = new DotPattern(8, new byte[] { 0xaa, 0xd5, 0xaa, 0x55, 0xaa, 0x5d, 0xaa, 0x55 });

            _tintMaskPattern[35] = new DotPattern(8, new byte[] { 0xaa, 0xd5, 0xaa, 0x55, 0xaa, 0xdd, 0xaa, 0x55 });

            _tintMaskPattern[36] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0x55, 0xaa, 0xdd, 0xaa, 0x55 });

            _tintMaskPattern[37] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0x75, 0xaa, 0xdd, 0xaa, 0x55 });

            _tintMaskPattern[38] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0x75, 0xaa, 0xdd, 0xaa, 0x57 });

            _tintMaskPattern[39] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0x75, 0xaa, 0xdd, 0xaa, 0x77 });

            _tintMaskPattern[40] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0x77, 0xaa, 0xdd, 0xaa, 0x77 });

            _tintMaskPattern[41] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0xf7, 0xaa, 0xdd, 0xaa, 0x77 });

            _tintMaskPattern[42] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0xf7, 0xaa, 0xdd, 0xaa, 0x7f });

            _tintMaskPattern[43] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0xf7, 0xaa, 0xdd, 0xaa, 0xff });

            _tintMaskPattern[44] = new DotPattern(8, new byte[] { 0xaa, 0xdd, 0xaa, 0xff, 0xaa, 0xdd, 0xaa, 0xff });

            _tintMaskPattern[45] = new DotPattern(8, new byte[] { 0xaa, 0xfd, 0xaa, 0xff, 0xaa, 0xdd, 0xaa, 0xff });

            _tintMaskPattern[46] = new DotPattern(8, new byte[] { 0xaa, 0xfd, 0xaa, 0xff, 0xaa, 0xdf, 0xaa, 0xff });

            _tintMaskPattern[47] = new DotPattern(8, new byte[] { 0xaa, 0xfd, 0xaa, 0xff, 0xaa, 0xff, 0xaa, 0xff });

            _tintMaskPattern[48] = new DotPattern(8, new byte[] { 0xaa, 0xff, 0xaa, 0xff, 0xaa, 0xff, 0xaa, 0xff });

            _tintMaskPattern[49] = new DotPattern(8, new byte[] { 0xea, 0xff, 0xaa, 0xff, 0xaa, 0xff, 0xaa, 0xff });

            _tintMaskPattern[50] = new DotPattern(8, new byte[] { 0xea, 0xff, 0xaa, 0xff, 0xae, 0xff, 0xaa, 0xff });

            _tintMaskPattern[51] = new DotPattern(8, new byte[] { 0xea, 0xff, 0xaa, 0xff, 0xee, 0xff, 0xaa, 0xff });

            _tintMaskPattern[52] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xaa, 0xff, 0xee, 0xff, 0xaa, 0xff });

            _tintMaskPattern[53] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xba, 0xff, 0xee, 0xff, 0xaa, 0xff });

            _tintMaskPattern[54] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xba, 0xff, 0xee, 0xff, 0xab, 0xff });

            _tintMaskPattern[55] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xba, 0xff, 0xee, 0xff, 0xbb, 0xff });

            _tintMaskPattern[56] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xbb, 0xff, 0xee, 0xff, 0xbb, 0xff });

            _tintMaskPattern[57] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xfb, 0xff, 0xee, 0xff, 0xbb, 0xff });

            _tintMaskPattern[58] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xfb, 0xff, 0xee, 0xff, 0xbf, 0xff });

            _tintMaskPattern[59] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xfb, 0xff, 0xee, 0xff, 0xff, 0xff });

            _tintMaskPattern[60] = new DotPattern(8, new byte[] { 0xee, 0xff, 0xff, 0xff, 0xee, 0xff, 0xff, 0xff });

            _tintMaskPattern[61] = new DotPattern(8, new byte[] { 0xef, 0xff, 0xff, 0xff, 0xee, 0xff, 0xff, 0xff });

            _tintMaskPattern[62] = new DotPattern(8, new byte[] { 0xef, 0xff, 0xff, 0xff, 0xef, 0xff, 0xff, 0xff });

            _tintMaskPattern[63] = new DotPattern(8, new byte[] { 0xef, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff });

            _tintMaskPattern[64] = new DotPattern(8, new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff });
        }
        /// <summary>
        /// Runs once before the type is first used and builds every dot shape. Each row takes
        /// (width + 7) &gt;&gt; 3 bytes, which is why the 9 and 10 wide squares use two bytes per
        /// row and twice as many bytes as rows.
        /// </summary>
        static DotPattern()
        {
            Dot1x1 = new DotPattern(1, new byte[] { 0x80 });

            Dot2x2 = new DotPattern(2, new byte[] { 0xc0, 0xc0 });

            Dot3x3 = new DotPattern(3, new byte[] { 0x40, 0xe0, 0x40 });

            Dot4x4 = new DotPattern(4, new byte[] { 0x60, 0xf0, 0xf0, 0x60 });

            Dot5x5 = new DotPattern(5, new byte[] { 0x70, 0xf8, 0xf8, 0xf8, 0x70 });

            Dot6x6 = new DotPattern(6, new byte[] { 0x30, 0x78, 0xfc, 0xfc, 0x78, 0x30 });

            Dot7x7 = new DotPattern(7, new byte[] { 0x38, 0x7c, 0xfe, 0xfe, 0xfe, 0x7c, 0x38 });

            Dot8x8 = new DotPattern(8, new byte[] { 0x38, 0x7c, 0xfe, 0xfe, 0xfe, 0x7c, 0x38, 0x00 });

            Dot9x9 = new DotPattern(9, new byte[] { 0x1c, 0x00, 0x7f, 0x00, 0x7f, 0x00, 0xff, 0x80, 0xff, 0x80, 0xff, 0x80, 0x7f, 0x00, 0x7f, 0x00, 0x1c, 0x00 });

            Dot10x10 = new DotPattern(10, new byte[] { 0x1e, 0x00, 0x3f, 0x00, 0x7f, 0x80, 0xff, 0xc0, 0xff, 0xc0, 0xff, 0xc0, 0xff, 0xc0, 0x7f, 0x80, 0x3f, 0x00, 0x1e, 0x00 });


            // Single-row patterns: widths up to 8 fit in one byte, while 9 and 10 need two.
            Dot2x1 = new DotPattern(2, 1, new byte[] { 0xc0 });

            Dot3x1 = new DotPattern(3, 1, new byte[] { 0xe0 });

            Dot4x1 = new DotPattern(4, 1, new byte[] { 0xf0 });

            Dot5x1 = new DotPattern(5, 1, new byte[] { 0xf8 });

            Dot6x1 = new DotPattern(6, 1, new byte[] { 0xfc });

            Dot7x1 = new DotPattern(7, 1, new byte[] { 0xfe });

            Dot8x1 = new DotPattern(8, 1, new byte[] { 0xff });

            Dot9x1 = new DotPattern(9, 1, new byte[] { 0xff, 0x80 });

            Dot10x1 = new DotPattern(10, 1, new byte[] { 0xff, 0xc0 });

            Dot10x7 = new DotPattern(12, 7, new byte[] { 0x30, 0x00, 0x78, 0x00, 0xfc, 0x00, 0xfc, 0x00, 0x78, 0x00, 0x30, 0x00, 0x00, 0x00 });

            // Leaves the tint table for GetTintMask to build on demand.
            _tintMaskPattern = null;
        }
    }
}
