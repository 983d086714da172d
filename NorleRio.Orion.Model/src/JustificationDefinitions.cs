using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Message element horizontal alignment.
    /// This value would only be valid when element location is positioned outside printable dot-matrix area.
    /// </summary>
    public enum JustificationEnum
    {
        /// <summary>
        /// Indicates message element alignment is left justified.
        /// </summary>
        Left,
        /// <summary>
        /// Indicates message element alignment is center justified.
        /// </summary>
        Center,
        /// <summary>
        /// Indicates message element alignment is right justified.
        /// </summary>
        Right
    }

    /// <summary>
    /// Each member is a distinct bit, though not [Flags]. Left, center and right step by one bit
    /// within a row and each row by four bits (TopLeft 0x1, MiddleLeft 0x10, BottomLeft 0x100); the
    /// justify values and FitContent sit above at 0x800–0x4000.
    /// </summary>
    public enum ElementAlignmentEnum
    {
        TopLeft = 0x1,
        TopCenter = 0x2,
        TopRight = 0x4,
        TopJustify = 0x800,

        MiddleLeft = 0x10,
        MiddleCenter = 0x20,
        MiddleRight = 0x40,
        MiddleJustify = 0x1000,

        BottomLeft = 0x100,
        BottomCenter = 0x200,
        BottomRight = 0x400,
        BottomJustify = 0x2000,
        FitContent = 0x4000
    }
}
