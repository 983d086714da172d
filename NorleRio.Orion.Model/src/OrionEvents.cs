/*
 * Delegates for property changes, mouse-driven selection moves, info, error and warning display,
 * and general errors, plus enums for graphic element kinds, element data sources, display formats
 * and repositioning.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using NorleRio.Orion.Utility;

    public delegate void PropertiesChangedHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues);

    public delegate void SelectionMovingByMouseDelegate(object sender, PointF location, SizeF size, ElementModel element, EventArgs e);

    /// <summary>
    /// canceled is by ref, so with several handlers each sees what the previous one left and the
    /// raiser reads the last value.
    /// </summary>
    public delegate void OrionShowingInfoErrorWarningHandler(object sender, MessageBoxIcon type, string text, ref bool canceled);

    /// <summary>
    /// Kind of picture a graphic element shows: a shape Orion draws (the names its source hint
    /// starts with) or a picture file. The other names callers use stand beside them.
    /// </summary>
    public enum GraphicElementDataFormatEnum
    {
        Line,
        HorizontalVerticalLine,
        Rectangle,
        Ellipse,
        GraphicFile,
        EMF,
        WMF,
        /// <summary>
        /// The members above take 0 to 6 by position; UNINITIALIZED and None are -1.
        /// </summary>
        UNINITIALIZED = -1,

        /// <summary>
        /// Each alias below reuses one of these values, so it compares equal to its main name and
        /// ToString on that value may return either.
        /// </summary>
        orion_line = Line,
        orion_horizontal_vertical_line = HorizontalVerticalLine,
        orion_rectangle = Rectangle,
        orion_circle_or_ellipse = Ellipse,
        OrionLine = Line,
        PolyLine = Line,
        OrionHorzVertLine = HorizontalVerticalLine,
        HorzVertLine = HorizontalVerticalLine,
        HVLine = HorizontalVerticalLine,
        OrionRectangle = Rectangle,
        Box = Rectangle,
        OrionEllipse = Ellipse,
        BMP = GraphicFile,
        Image = GraphicFile,
        ImageFile = GraphicFile,
        OriginalBitmapZipped = GraphicFile,
        None = UNINITIALIZED,
    }

    public enum ElementTypeEnum
    {
        Static = 0,
        Constant = Static,
        AutoData = 1,
        UserData = 2,
        DatabaseField = 3,
        Variable = 5
    }

    public enum ElementDisplayFormatEnum
    {
        Windows,
        PrinterCode,
        RealData
    }

    public enum ElementRepositionEnum
    {
        NoChange = 0,
        RightAligned = 1,
        CenterAligned = 2,
        ScaleRatio = 3
    }

    public delegate void GeneralErrorEventHandler(object sender, GeneralErrorEventArgs e);
}
