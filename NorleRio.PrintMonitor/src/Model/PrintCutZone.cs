/*
 * Describes one rectangular zone on a printhead, flagged as either a print zone or a cut zone, and
 * converts it to and from a short text form. ToString writes the type letter followed by the
 * bounds, for example R(10,20,300,64), and Parse reads that form back by splitting at the first
 * parenthesis. The two therefore round-trip for Rectangle zones. Parse always yields a print zone,
 * so callers that read cut zones must set IsPrintZone afterwards.
 */
using System;
using System.Drawing;

namespace NorleRio.PrintMonitor.Model
{
    public class PrintCutZone
    {
        /// <summary>
        /// Shorthand that always makes a print zone; a cut zone needs the three-argument
        /// constructor.
        /// </summary>
        public PrintCutZone(ZoneTypeEnum type, Rectangle boundsRect) :
            this(true, type, boundsRect)
        { }

        public PrintCutZone(bool isPrintZone, ZoneTypeEnum type, Rectangle boundsRect)
        {
            IsPrintZone = isPrintZone;
            ZoneType = type;
            Bounds = boundsRect;
        }

        public ZoneTypeEnum ZoneType { get; set; }
        public Rectangle Bounds { get; set; }

        public bool IsPrintZone { get; set; }

        public override string ToString()
        {
            // Only Rectangle zones have a text form; any other type yields an empty string, which
            // Parse turns into null.
            if (ZoneType == ZoneTypeEnum.Rectangle)
            {
                return ZoneTypeEnumToString(ZoneType) + RectangleToString(Bounds);
            }
            return string.Empty;
        }

        public static PrintCutZone Parse(string str)
        {
            ZoneTypeEnum type = ZoneTypeEnum.Unknown;
            int i = str.IndexOf("(");
            // A string with no '(' or one that starts with it leaves the type Unknown, so null is
            // returned.
            if (i > 0)
            {
                type = StringToZoneTypeEnum(str.Substring(0, i).Trim());
            }
            if (type != ZoneTypeEnum.Unknown)
            {
                Rectangle bound = StringToRectangle(str.Substring(i).Trim());
                // Zones with zero or negative width or height are rejected, e.g. R(5,5,0,10)
                // parses to null.
                if (!bound.IsEmpty && bound.Width > 0 && bound.Height > 0)
                {
                    return new PrintCutZone(type, bound);
                }
            }
            return null;
        }

        public static Rectangle StringToRectangle(string str)
        {
            Rectangle r = Rectangle.Empty;
            if (str.StartsWith("(") && str.EndsWith(")"))
            {
                // Strips the outer parentheses and needs exactly four integers; int.TryParse
                // allows surrounding spaces, so (1, 2, 3, 4) also parses, while anything else
                // yields Rectangle.Empty.
                string[] tokens = str.Substring(1, str.Length - 2).Split(new char[] { ',' });
                int x, y, width, height;
                if (tokens.Length == 4 &&
                    int.TryParse(tokens[0], out x) &&
                    int.TryParse(tokens[1], out y) &&
                    int.TryParse(tokens[2], out width) &&
                    int.TryParse(tokens[3], out height))
                {
                    r = new Rectangle(x, y, width, height);
                }
            }
            return r;
        }

        public static string RectangleToString(Rectangle rect)
        {
            return string.Format("({0},{1},{2},{3})", rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public static string ZoneTypeEnumToString(ZoneTypeEnum type)
        {
            if (type == ZoneTypeEnum.Rectangle)
            {
                return "R";
            }
            return "U";
        }

        public static ZoneTypeEnum StringToZoneTypeEnum(string str)
        {
            // Case-insensitive, so "r" also maps to Rectangle.
            if (str.ToUpper() == "R")
            {
                return ZoneTypeEnum.Rectangle;
            }
            return ZoneTypeEnum.Unknown;
        }
    }
}
