/*
 * Stores monochrome bitmaps as packed bytes, row after row. Each row is padded to whole bytes, and
 * its leftmost pixel is the high bit, as the bit comments on the static shapes show. Static fields
 * hold ready-made filled dots of widths 1 to 10 and single-row bars, and GetDotPatternOfWidth
 * picks among the dots. A lazily built table of 65 8x8 masks is looked up by percentage through
 * GetTintMask. CreateOffsetTintPattern wraps an 8x8 mask so its tiling lines up with a position,
 * and CombinePattern ANDs two patterns of equal size. The static shapes are public, writable
 * fields handed out directly, so changing their bytes changes them for every later caller, while
 * Copy gives an independent array.
 */
using System;
using System.Drawing;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Width and Height are in pixels. Pattern is never checked against them, so each method relies
    /// on callers passing ((Width + 7) &gt;&gt; 3) * Height bytes.
    /// </summary>
    public class DotPattern
    {
        #region Constructor
        /// <summary>
        /// Keeps the caller's array reference, not a copy, so later writes through either reference
        /// show up in both.
        /// </summary>
        public DotPattern(int width, int height, byte[] pattern)
        {
            Width = width;
            Height = height;
            Pattern = pattern;
        }

        /// <summary>
        /// Square shape with height equal to width: DotPattern(3, bytes) is 3x3 and, at one byte
        /// per row, expects 3 bytes.
        /// </summary>
        public DotPattern(int width, byte[] pattern) : this(width, width, pattern)
        {
        }

        #endregion

        #region Properties

        public int Width { get; set; }
        public int Height { get; set; }
        public byte[] Pattern { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// Zero-filled pattern of the same size, whose array length is taken from Pattern rather
        /// than recomputed from Width and Height.
        /// </summary>
        public DotPattern GetBlankPattern()
        {
            return new DotPattern(Width, Height, new byte[Pattern.Length]);
        }

        public static DotPattern GetBlankPattern(int width, int height)
        {
            // A row takes width rounded up to whole bytes: width 9 gives (9 + 7) >> 3 = 2 bytes,
            // so 9x9 needs 18 bytes, and width 8 gives 1, so 8x8 needs 8. A width or height of 0
            // yields an empty array.
            byte[] pattern = new byte[(((width + 7) >> 3) * height)];
            return new DotPattern(width, height, pattern);
        }

        public DotPattern Copy()
        {
            // The blank target is sized from Width and Height, and Array.Copy then moves
            // Pattern.Length bytes into it, so Pattern must be no longer than ((Width + 7) >> 3) *
            // Height.
            DotPattern copyPattern = DotPattern.GetBlankPattern(Width, Height);
            Array.Copy(this.Pattern, copyPattern.Pattern, this.Pattern.Length);
            return copyPattern;
        }

        public DotPattern CombinePattern(DotPattern item)
        {
            // The result starts as a copy, so this pattern is left unchanged. With different
            // sizes, the plain copy is returned rather than an error.
            DotPattern combinedPattern = Copy();
            if (Width == item.Width && Height == item.Height)
            {
                // Bytewise AND keeps a pixel only where both patterns have it set; for example,
                // 0xF0 & 0x3C gives 0x30. The loop runs over this Pattern.Length and indexes
                // item.Pattern with the same positions.
                for (int i = 0; i < Pattern.Length; i++)
                {
                    combinedPattern.Pattern[i] &= item.Pattern[i];
                }
            }
            return combinedPattern;
        }

        /// <summary>
        /// True only when width, height, array length and every byte agree; a size mismatch returns
        /// false before any byte is read.
        /// </summary>
        public bool IsSameAs(DotPattern item)
        {
            bool same = false;
            if (Width == item.Width && Height == item.Height)
            {
                if (Pattern != null && item.Pattern != null)
                {
                    if (Pattern.Length == item.Pattern.Length)
                    {
                        same = true;
                        for (int i = 0; i < Pattern.Length; i++)
                        {
                            if (Pattern[i] != item.Pattern[i])
                            {
                                same = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Reached when at least one array is null, so this is true only when both are
                    // null.
                    same = (Pattern == item.Pattern);
                }
            }
            return same;
        }

        /// <summary>
        /// Anchors an 8x8 tint to a position so that neighbouring tiles join up. Rows move up by
        /// location.Y mod 8 and each row's bits rotate left by location.X mod 8, both wrapping
        /// around. Any other size comes back unshifted.
        /// </summary>
        public static DotPattern CreateOffsetTintPattern(DotPattern tint, Point location)
        {
            if (tint.Width == 8 && tint.Height == 8)
            {
                // A fresh array, so the shared tint is not altered. The row copy reads
                // tint.Pattern[0] to [7], so the array must hold at least 8 bytes.
                byte[] pattern = new byte[tint.Pattern.Length];
                // The C# remainder keeps the sign, so a negative location is folded into 0 to 7.
                int offsetY = ((location.Y % 8) + 8) % 8;
                // For Y = 10, offsetY is 2: rows 2 to 7 become rows 0 to 5, and the next loop
                // moves rows 0 and 1 into rows 6 and 7. For Y = -3, -3 % 8 is -3, and (-3 + 8) % 8
                // gives 5.
                for (int i = offsetY; i < 8; i++)
                {
                    pattern[i - offsetY] = tint.Pattern[i];
                }
                for (int i = 0; i < offsetY; i++)
                {
                    pattern[8 - offsetY + i] = tint.Pattern[i];
                }
                int offsetX = ((location.X % 8) + 8) % 8;
                if (offsetX != 0)
                {
                    for (int i = 0; i < pattern.Length; i++)
                    {
                        // The byte is widened to int, so the left shift can carry bits past bit 7.
                        // The cast to byte drops them, and the right shift by 8 - offsetX brings
                        // them back in at the low end, which is a rotation: 0x81 rotated by 1
                        // gives 0x102 | 0x01, cast to 0x03.
                        pattern[i] = (byte)((pattern[i] << offsetX) | (pattern[i] >> (8 - offsetX)));
                    }
                }
                return new DotPattern(tint.Width, tint.Height, pattern);
            }
            else
            {
                // A new object, but it shares tint's byte array, so writing into its Pattern
                // changes tint as well.
                return new DotPattern(tint.Width, tint.Height, tint.Pattern);
            }
        }

        /// <summary>
        /// Returns the shared static instance itself, not a copy. Any width outside 1 to 10 (0,
        /// negatives, 11 and up) falls back to Dot8x8.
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

        public static DotPattern GetTintMask(float percent)
        {
            // Built on first request. The table is also rebuilt whenever InitializeTintMaskPattern
            // is called directly.
            if (_tintMaskPattern == null)
            {
                InitializeTintMaskPattern();
            }
            // Scales 0 to 100 onto indices 0 to 64 with Math.Round's default ties-to-even rule: 50
            // gives 32, 1 gives 0.64 and so 1, and 0.78125 gives 0.5 and so 0. Out-of-range input
            // such as 150 is clamped to the last entry below.
            int index = (int)Math.Round(percent * 64 / 100, 0);
            if (index < 0)
            {
                index = 0;
            }
            if (index >= _tintMaskPattern.Length)
            {
                index = _tintMaskPattern.Length - 1;
            }
            // The caller receives the table entry itself, so altering its bytes alters the mask
            // for later lookups.
            return _tintMaskPattern[index];
        }

        /// <summary>
        /// Allocates 65 slots, indices 0 to 64, one for each index GetTintMask can compute. Each
        /// slot holds an 8x8 pattern of eight one-byte rows, and calling this again replaces the
        /// whole table with fresh instances.
        /// </summary>
        public static void InitializeTintMaskPattern()
        {
            _tintMaskPattern = new DotPattern[64 + 1];
            
            _tintMaskPattern[0] = new DotPattern(8, new byte[] {
                0, 0, 0, 0, 0, 0, 0, 0,
            });

            _tintMaskPattern[1] = new DotPattern(8, new byte[] {
                128, 0, 0, 0, 0, 0, 0, 0,
            });

            _tintMaskPattern[2] = new DotPattern(8, new byte[] {
                128, 0, 0, 0, 128, 0, 0, 0,
            });

            _tintMaskPattern[3] = new DotPattern(8, new byte[] {
                128, 0, 0, 0, 136, 0, 0, 0,
            });

            _tintMaskPattern[4] = new DotPattern(8, new byte[] {
                136, 0, 0, 0, 136, 0, 0, 0,
            });

            _tintMaskPattern[5] = new DotPattern(8, new byte[] {
                136, 0, 32, 0, 136, 0, 0, 0,
            });

            _tintMaskPattern[6] = new DotPattern(8, new byte[] {
                136, 0, 32, 0, 136, 0, 2, 0,
            });

            _tintMaskPattern[7] = new DotPattern(8, new byte[] {
                136, 0, 32, 0, 136, 0, 34, 0,
            });

            _tintMaskPattern[8] = new DotPattern(8, new byte[] {
                136, 0, 34, 0, 136, 0, 34, 0,
            });

            _tintMaskPattern[9] = new DotPattern(8, new byte[] {
                136, 0, 162, 0, 136, 0, 34, 0,
            });

            _tintMaskPattern[10] = new DotPattern(8, new byte[] {
                136, 0, 162, 0, 136, 0, 42, 0,
            });

            _tintMaskPattern[11] = new DotPattern(8, new byte[] {
                136, 0, 162, 0, 136, 0, 170, 0,
            });

            _tintMaskPattern[12] = new DotPattern(8, new byte[] {
                136, 0, 170, 0, 136, 0, 170, 0,
            });

            _tintMaskPattern[13] = new DotPattern(8, new byte[] {
                168, 0, 170, 0, 136, 0, 170, 0,
            });

            _tintMaskPattern[14] = new DotPattern(8, new byte[] {
                168, 0, 170, 0, 138, 0, 170, 0,
            });

            _tintMaskPattern[15] = new DotPattern(8, new byte[] {
                168, 0, 170, 0, 170, 0, 170, 0,
            });

            _tintMaskPattern[16] = new DotPattern(8, new byte[] {
                170, 0, 170, 0, 170, 0, 170, 0,
            });

            _tintMaskPattern[17] = new DotPattern(8, new byte[] {
                170, 64, 170, 0, 170, 0, 170, 0,
            });

            _tintMaskPattern[18] = new DotPattern(8, new byte[] {
                170, 64, 170, 0, 170, 4, 170, 0,
            });

            _tintMaskPattern[19] = new DotPattern(8, new byte[] {
                170, 64, 170, 0, 170, 68, 170, 0,
            });

            _tintMaskPattern[20] = new DotPattern(8, new byte[] {
                170, 68, 170, 0, 170, 68, 170, 0,
            });

            _tintMaskPattern[21] = new DotPattern(8, new byte[] {
                170, 68, 170, 0, 170, 68, 170, 1,
            });

            _tintMaskPattern[22] = new DotPattern(8, new byte[] {
                170, 68, 170, 0, 170, 68, 170, 17,
            });

            _tintMaskPattern[23] = new DotPattern(8, new byte[] {
                170, 68, 170, 1, 170, 68, 170, 17,
            });

            _tintMaskPattern[24] = new DotPattern(8, new byte[] {
                170, 68, 170, 17, 170, 68, 170, 17,
            });

            _tintMaskPattern[25] = new DotPattern(8, new byte[] {
                170, 68, 170, 81, 170, 68, 170, 17,
            });

            _tintMaskPattern[26] = new DotPattern(8, new byte[] {
                170, 68, 170, 81, 170, 68, 170, 21,
            });

            _tintMaskPattern[27] = new DotPattern(8, new byte[] {
                170, 68, 170, 81, 170, 68, 170, 85,
            });

            _tintMaskPattern[28] = new DotPattern(8, new byte[] {
                170, 68, 170, 85, 170, 68, 170, 85,
            });

            _tintMaskPattern[29] = new DotPattern(8, new byte[] {
                170, 84, 170, 85, 170, 68, 170, 85,
            });

            _tintMaskPattern[30] = new DotPattern(8, new byte[] {
                170, 84, 170, 85, 170, 69, 170, 85,
            });

            _tintMaskPattern[31] = new DotPattern(8, new byte[] {
                170, 84, 170, 85, 170, 85, 170, 85,
            });

            _tintMaskPattern[32] = new DotPattern(8, new byte[] {
                170, 85, 170, 85, 170, 85, 170, 85,
            });

            _tintMaskPattern[33] = new DotPattern(8, new byte[] {
                170, 213, 170, 85, 170, 85, 170, 85,
            });

            _tintMaskPattern[34] = new DotPattern(8, new byte[] {
                170, 213, 170, 85, 170, 93, 170, 85,
            });

            _tintMaskPattern[35] = new DotPattern(8, new byte[] {
                170, 213, 170, 85, 170, 221, 170, 85,
            });

            _tintMaskPattern[36] = new DotPattern(8, new byte[] {
                170, 221, 170, 85, 170, 221, 170, 85,
            });

            _tintMaskPattern[37] = new DotPattern(8, new byte[] {
                170, 221, 170, 117, 170, 221, 170, 85,
            });

            _tintMaskPattern[38] = new DotPattern(8, new byte[] {
                170, 221, 170, 117, 170, 221, 170, 87,
            });

            _tintMaskPattern[39] = new DotPattern(8, new byte[] {
                170, 221, 170, 117, 170, 221, 170, 119,
            });

            _tintMaskPattern[40] = new DotPattern(8, new byte[] {
                170, 221, 170, 119, 170, 221, 170, 119,
            });

            _tintMaskPattern[41] = new DotPattern(8, new byte[] {
                170, 221, 170, 247, 170, 221, 170, 119,
            });

            _tintMaskPattern[42] = new DotPattern(8, new byte[] {
                170, 221, 170, 247, 170, 221, 170, 127,
            });

            _tintMaskPattern[43] = new DotPattern(8, new byte[] {
                170, 221, 170, 247, 170, 221, 170, 255,
            });

            _tintMaskPattern[44] = new DotPattern(8, new byte[] {
                170, 221, 170, 255, 170, 221, 170, 255,
            });

            _tintMaskPattern[45] = new DotPattern(8, new byte[] {
                170, 253, 170, 255, 170, 221, 170, 255,
            });

            _tintMaskPattern[46] = new DotPattern(8, new byte[] {
                170, 253, 170, 255, 170, 223, 170, 255,
            });

            _tintMaskPattern[47] = new DotPattern(8, new byte[] {
                170, 253, 170, 255, 170, 255, 170, 255,
            });

            _tintMaskPattern[48] = new DotPattern(8, new byte[] {
                170, 255, 170, 255, 170, 255, 170, 255,
            });

            _tintMaskPattern[49] = new DotPattern(8, new byte[] {
                234, 255, 170, 255, 170, 255, 170, 255,
            });

            _tintMaskPattern[50] = new DotPattern(8, new byte[] {
                234, 255, 170, 255, 174, 255, 170, 255,
            });

            _tintMaskPattern[51] = new DotPattern(8, new byte[] {
                234, 255, 170, 255, 238, 255, 170, 255,
            });

            _tintMaskPattern[52] = new DotPattern(8, new byte[] {
                238, 255, 170, 255, 238, 255, 170, 255,
            });

            _tintMaskPattern[53] = new DotPattern(8, new byte[] {
                238, 255, 186, 255, 238, 255, 170, 255,
            });

            _tintMaskPattern[54] = new DotPattern(8, new byte[] {
                238, 255, 186, 255, 238, 255, 171, 255,
            });

            _tintMaskPattern[55] = new DotPattern(8, new byte[] {
                238, 255, 186, 255, 238, 255, 187, 255,
            });

            _tintMaskPattern[56] = new DotPattern(8, new byte[] {
                238, 255, 187, 255, 238, 255, 187, 255,
            });

            _tintMaskPattern[57] = new DotPattern(8, new byte[] {
                238, 255, 251, 255, 238, 255, 187, 255,
            });

            _tintMaskPattern[58] = new DotPattern(8, new byte[] {
                238, 255, 251, 255, 238, 255, 191, 255,
            });

            _tintMaskPattern[59] = new DotPattern(8, new byte[] {
                238, 255, 251, 255, 238, 255, 255, 255,
            });

            _tintMaskPattern[60] = new DotPattern(8, new byte[] {
                238, 255, 255, 255, 238, 255, 255, 255,
            });

            _tintMaskPattern[61] = new DotPattern(8, new byte[] {
                239, 255, 255, 255, 238, 255, 255, 255,
            });

            _tintMaskPattern[62] = new DotPattern(8, new byte[] {
                239, 255, 255, 255, 239, 255, 255, 255,
            });

            _tintMaskPattern[63] = new DotPattern(8, new byte[] {
                239, 255, 255, 255, 255, 255, 255, 255,
            });

            _tintMaskPattern[64] = new DotPattern(8, new byte[] {
                255, 255, 255, 255, 255, 255, 255, 255,
            });
            
        }
        
        #endregion

        public static DotPattern Dot1x1 = new DotPattern(1, 1, new byte[] { 
            0x80        // 1
        });

        public static DotPattern Dot2x2 = new DotPattern(2, new byte[] { 
            0xc0,       // 11
            0xc0        // 11
        });

        public static DotPattern Dot3x3 = new DotPattern(3, new byte[] { 
            0x40,       // 010
            0xe0,       // 111
            0x40        // 010
        });

        public static DotPattern Dot4x4 = new DotPattern(4, new byte[] { 
            0x60,       // 0110
            0xf0,       // 1111
            0xf0,       // 1111
            0x60        // 0110
        });

        public static DotPattern Dot5x5 = new DotPattern(5, new byte[] { 
            0x70,       // 01110
            0xf8,       // 11111
            0xf8,       // 11111
            0xf8,       // 11111
            0x70        // 01110
        });

        public static DotPattern Dot6x6 = new DotPattern(6, new byte[] { 
            0x30,       // 001100
            0x78,       // 011110
            0xfc,       // 111111
            0xfc,       // 111111
            0x78,       // 011110
            0x30        // 001100
        });

        public static DotPattern Dot7x7 = new DotPattern(7, new byte[] { 
            0x38,       // 0011100
            0x7c,       // 0111110
            0xfe,       // 1111111
            0xfe,       // 1111111
            0xfe,       // 1111111
            0x7c,       // 0111110
            0x38        // 0011100
        });

        public static DotPattern Dot8x8 = new DotPattern(8, new byte[] { 
            0x38,       // 00111000
            0x7c,       // 01111100
            0xfe,       // 11111110
            0xfe,       // 11111110
            0xfe,       // 11111110
            0x7c,       // 01111100
            0x38,       // 00111000
            0x00        // 00000000
        });

        /// <summary>
        /// Width 9 needs (9 + 7) &gt;&gt; 3 = 2 bytes per row. The first byte holds columns 0 to 7
        /// and the top bit of the second holds column 8, and the other seven bits are padding.
        /// </summary>
        public static DotPattern Dot9x9 = new DotPattern(9, new byte[] { 
            0x1c, 0x00, // 000111000
            0x7f, 0x00, // 011111110
            0x7f, 0x00, // 011111110
            0xff, 0x80, // 111111111
            0xff, 0x80, // 111111111
            0xff, 0x80, // 111111111
            0x7f, 0x00, // 011111110
            0x7f, 0x00, // 011111110
            0x1c, 0x00, // 000111000
        });

        public static DotPattern Dot10x10 = new DotPattern(10, new byte[] { 
            0x1e, 0x00, // 0001111000
            0x3f, 0x00, // 0011111100
            0x7f, 0x80, // 0111111110
            0xff, 0xc0, // 1111111111
            0xff, 0xc0, // 1111111111
            0xff, 0xc0, // 1111111111
            0xff, 0xc0, // 1111111111
            0x7f, 0x80, // 0111111110
            0x3f, 0x00, // 0011111100
            0x1e, 0x00, // 0001111000
        });

        /// <summary>
        /// GetDotPatternOfWidth never returns the one-row bars Dot2x1 through Dot10x1, so callers
        /// must name these fields.
        /// </summary>
        public static DotPattern Dot2x1 = new DotPattern(2, 1, new byte[] { 
            0xc0,       // 11
        });

        public static DotPattern Dot3x1 = new DotPattern(3, 1, new byte[] { 
            0xe0,       // 111
        });

        public static DotPattern Dot4x1 = new DotPattern(4, 1, new byte[] { 
            0xf0,       // 1111
        });

        public static DotPattern Dot5x1 = new DotPattern(5, 1, new byte[] { 
            0xf8,       // 11111
        });

        public static DotPattern Dot6x1 = new DotPattern(6, 1, new byte[] { 
            0xfc,       // 111111
        });

        public static DotPattern Dot7x1 = new DotPattern(7, 1, new byte[] { 
            0xfe,       // 1111111
        });

        public static DotPattern Dot8x1 = new DotPattern(8, 1, new byte[] { 
            0xff,       // 11111111
        });

        public static DotPattern Dot9x1 = new DotPattern(9, 1, new byte[] { 
            0xff, 0x80, // 111111111
        });

        public static DotPattern Dot10x1 = new DotPattern(10, 1, new byte[] { 
            0xff, 0xc0, // 1111111111
        });

        /// <summary>
        /// Declared 12 pixels wide and 7 high, so each row takes (12 + 7) &gt;&gt; 3 = 2 bytes and
        /// the array holds 14.
        /// </summary>
        public static DotPattern Dot10x7 = new DotPattern(12, 7, new byte[] { 
            0x30, 0x00, // 001100000000
            0x78, 0x00, // 011110000000
            0xfc, 0x00, // 111111000000
            0xfc, 0x00, // 111111000000
            0x78, 0x00, // 011110000000
            0x30, 0x00, // 001100000000
            0x00, 0x00, // 000000000000
        });

        /// <summary>
        /// Null until InitializeTintMaskPattern runs. Since it is public and writable, any array
        /// assigned here becomes the table GetTintMask reads, and that method's clamp uses its
        /// Length.
        /// </summary>
        public static DotPattern[] _tintMaskPattern = null;
    }
}
