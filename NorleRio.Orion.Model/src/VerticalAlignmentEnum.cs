/*
 * Vertical alignment: Top 0, Center 1, Bottom 2.
 */
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public enum VerticalAlignmentEnum
    {
        Top = 0,
        Center = 1,
        Bottom = 2
    }
}
