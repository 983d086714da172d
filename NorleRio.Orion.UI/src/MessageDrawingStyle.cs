/*
 * Keeps, in static fields shared by the whole process, the pens, brushes, lane styles and title
 * fonts used to paint the message diagram, built from Host.PaintTheme colours. The static
 * _instance initializer runs the protected constructor, which calls InitializeData, so all of
 * these objects exist before any static field is first read. Calling InitializeData again rebuilds
 * every pen, brush and style from the current theme but keeps the fonts already created. The
 * getters only return the cached objects and never create anything themselves.
 */
using MindFusion.Diagramming.Lanes;
using NorleRio.Orion.Model;
using System.Drawing;
using Brush = MindFusion.Drawing.Brush;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Pen = MindFusion.Drawing.Pen;

namespace NorleRio.Orion.UI
{
    public class MessageDrawingStyle
    {
        //Styles
        private static Style _singleHeadLaneStyle = null;
        /// <summary>
        /// Lanes of a printer with several heads. The first lane draws the solid printer border on
        /// top, middle lanes draw a dashed top border, and the last lane draws a dashed top and a
        /// solid bottom border.
        /// </summary>
        private static Style _firstLaneOfMultiHeadsStyle = null;
        private static Style _middleLaneOfMultiHeadsStyle = null;
        private static Style _lastLaneOfMultiHeadsStyle = null;
        private static Style _transparentStyle = null;
        private static Style _excludedAreaLaneStyle = null;
        private static Style _highlightLaneStyle = null;
        private static Style _regularAreaLaneStyle = null;
        //Pens
        private static Pen _printerSeperatorPen = null;
        private static Pen _printheadSeperatorPen = null;
        private static Pen _printheadStitchLinePen = null;
        private static Pen _transparentPen = null;
        
        //Brushes
        private static SolidBrush _transparentBrush = null;
        private static SolidBrush _printheadHightlightBrush = null;
        private static SolidBrush _printheadRegularBrush = null;
        private static Brush _backgroundBrush = null;
        private static Brush _disabledHandlesBrush = null;
        private static Brush _selectedItemHandlesBrush = null;
        private static Brush _activeItemHandlesBrush = null;
        /// <summary>
        /// These four System.Drawing brushes are the only objects InitializeData disposes before
        /// replacing them. The MindFusion pens and brushes are simply reassigned.
        /// </summary>
        private static System.Drawing.Brush _lockedElementBrush = null;
        private static System.Drawing.Brush _dodPrintheadBrush = null;
        private static System.Drawing.Brush _inkjetPrintheadBrush = null;
        private static System.Drawing.Brush _rasterModeBrush = null;

        //Fonts
        private static Font _titleFont = null;
        private static Font _titleFontBig = null;
        /// <summary>
        /// Creating this instance during type initialization is what runs InitializeData the first
        /// time.
        /// </summary>
        private static MessageDrawingStyle _instance = new MessageDrawingStyle();

        public static void InitializeData()
        {
            // Disposing the previous brushes lets InitializeData run repeatedly without keeping
            // the old GDI+ brushes alive. On the first call they are still null.
            if (_lockedElementBrush != null)
                _lockedElementBrush.Dispose();

            if (_dodPrintheadBrush != null)
                _dodPrintheadBrush.Dispose();

            if (_inkjetPrintheadBrush != null)
                _inkjetPrintheadBrush.Dispose();

            if (_rasterModeBrush != null)
                _rasterModeBrush.Dispose();

            // All three separator pens share one colour and width 1 and differ only in dash
            // pattern.
            System.Drawing.Color PrintheadSeperatorColor = Host.PaintTheme.PrintheadDivisionLineColor;
            _printerSeperatorPen = new MindFusion.Drawing.Pen(PrintheadSeperatorColor, 1);
            _printheadSeperatorPen = new MindFusion.Drawing.Pen(PrintheadSeperatorColor, 1);
            // Pattern 4 on, 3 off gives the dashed line between heads of one printer. The 1 on, 3
            // off pattern below gives a dotted stitch line.
            _printheadSeperatorPen.DashPattern = new[] { 4f, 3f };
            _printheadStitchLinePen = new MindFusion.Drawing.Pen(PrintheadSeperatorColor, 1);
            _printheadStitchLinePen.DashPattern = new[] { 1f, 3f };
            _transparentPen = new MindFusion.Drawing.Pen(Color.Transparent);
            _transparentBrush = new SolidBrush(Color.Transparent);
            _printheadHightlightBrush = new SolidBrush(Host.PaintTheme.HighlightPrintheadLaneColor);
            _printheadRegularBrush = new SolidBrush(Host.PaintTheme.PrintheadLaneColor);
            _backgroundBrush = new SolidBrush(Host.PaintTheme.WorkspaceBackgroundColor);
            _selectedItemHandlesBrush = new SolidBrush(Host.PaintTheme.SelectedHandleColor);
            _activeItemHandlesBrush = new SolidBrush(Host.PaintTheme.ActiveHandleColor);
            _disabledHandlesBrush = new SolidBrush(Host.PaintTheme.DisabledHandleColor);
            _lockedElementBrush = new System.Drawing.SolidBrush(Host.PaintTheme.LockedElementColor);
            _dodPrintheadBrush = new System.Drawing.SolidBrush(Host.PaintTheme.DODSubstrateSurfaceColor);
            _inkjetPrintheadBrush = new System.Drawing.SolidBrush(Host.PaintTheme.InkjetSubstrateSurfaceColor);
            _rasterModeBrush = new System.Drawing.SolidBrush(Host.PaintTheme.RasterModeColor);

            // Single-head lane: solid printer separator above and below, with invisible side
            // borders.
            _singleHeadLaneStyle = new Style();
            _singleHeadLaneStyle.BackgroundBrush = _transparentBrush;
            _singleHeadLaneStyle.TopBorderPen = _printerSeperatorPen;
            _singleHeadLaneStyle.BottomBorderPen = _printerSeperatorPen;
            _singleHeadLaneStyle.LeftBorderPen = _transparentPen;
            _singleHeadLaneStyle.RightBorderPen = _transparentPen;
            _singleHeadLaneStyle.BackgroundBrush = new SolidBrush(Host.PaintTheme.HighlightPrintheadLaneColor);

            _firstLaneOfMultiHeadsStyle = new Style();
            _firstLaneOfMultiHeadsStyle.BackgroundBrush = _transparentBrush;
            _firstLaneOfMultiHeadsStyle.TopBorderPen = _printerSeperatorPen;
            _firstLaneOfMultiHeadsStyle.BottomBorderPen = _transparentPen;
            _firstLaneOfMultiHeadsStyle.LeftBorderPen = _transparentPen;
            _firstLaneOfMultiHeadsStyle.RightBorderPen = _transparentPen;

            // Middle lane: only a dashed top border marks the boundary with the head above. There
            // is no bottom border because the next lane draws its own top.
            _middleLaneOfMultiHeadsStyle = new Style();
            _middleLaneOfMultiHeadsStyle.BackgroundBrush = _transparentBrush;
            _middleLaneOfMultiHeadsStyle.TopBorderPen = _printheadSeperatorPen;
            _middleLaneOfMultiHeadsStyle.BottomBorderPen = _transparentPen;
            _middleLaneOfMultiHeadsStyle.LeftBorderPen = _transparentPen;
            _middleLaneOfMultiHeadsStyle.RightBorderPen = _transparentPen;

            // Last lane: dashed top toward the previous head and solid bottom that closes the
            // printer's group.
            _lastLaneOfMultiHeadsStyle = new Style();
            _lastLaneOfMultiHeadsStyle.BackgroundBrush = _transparentBrush;
            _lastLaneOfMultiHeadsStyle.TopBorderPen = _printheadSeperatorPen;
            _lastLaneOfMultiHeadsStyle.BottomBorderPen = _printerSeperatorPen;
            _lastLaneOfMultiHeadsStyle.LeftBorderPen = _transparentPen;
            _lastLaneOfMultiHeadsStyle.RightBorderPen = _transparentPen;

            _transparentStyle = new Style();
            _transparentStyle.BackgroundBrush = _transparentBrush;
            _transparentStyle.TopBorderPen = _transparentPen;
            _transparentStyle.BottomBorderPen = _transparentPen;
            _transparentStyle.LeftBorderPen = _transparentPen;
            _transparentStyle.RightBorderPen = _transparentPen;

            // The highlight and regular lane styles have invisible borders and differ only in
            // their fill colour.
            _highlightLaneStyle = new Style();
            _highlightLaneStyle.BackgroundBrush = _printheadHightlightBrush;
            _highlightLaneStyle.TopBorderPen = _transparentPen;
            _highlightLaneStyle.BottomBorderPen = _transparentPen;
            _highlightLaneStyle.LeftBorderPen = _transparentPen;
            _highlightLaneStyle.RightBorderPen = _transparentPen;

            _regularAreaLaneStyle = new Style();
            _regularAreaLaneStyle.BackgroundBrush = _printheadRegularBrush;
            _regularAreaLaneStyle.TopBorderPen = _transparentPen;
            _regularAreaLaneStyle.BottomBorderPen = _transparentPen;
            _regularAreaLaneStyle.LeftBorderPen = _transparentPen;
            _regularAreaLaneStyle.RightBorderPen = _transparentPen;

            // The same object as _transparentStyle, so a change to one shows in the other.
            _excludedAreaLaneStyle = _transparentStyle;

            if (_titleFont == null)
                _titleFont = CreateTitleFont(9);

            if (_titleFontBig == null)
                _titleFontBig = CreateTitleFont(15);
        }

        /// <summary>
        /// Builds the font at the given size in points from Arial Unicode MS, falling back to Arial
        /// when that constructor throws. Returns null if both attempts throw, so TitleFont and
        /// BigTitleFont can be null.
        /// </summary>
        public static Font CreateTitleFont(int size)
        {
            Font font = null;

            try
            {
                font = new System.Drawing.Font("Arial Unicode MS", size);
            }
            catch
            {
                // Setting null here is what sends control into the Arial fallback below.
                font = null;
            }

            if (font == null)
            {
                try
                {
                    // A failure here is swallowed, leaving font null.
                    font = new System.Drawing.Font("Arial", size);
                }
                catch
                {
                }
            }

            return font;
        }

        /// <summary>
        /// Each getter returns whatever InitializeData last assigned. After a rebuild it returns a
        /// different object, so callers should read the property again rather than keep an old
        /// reference.
        /// </summary>
        public static Style SingleHeadLaneStyle
        {
            get { return _singleHeadLaneStyle; }
        }

        public static Style FirstLaneOfMultiHeadsStyle
        {
            get { return _firstLaneOfMultiHeadsStyle; }
        }

        public static Style MiddleLaneOfMultiHeadsStyle
        {
            get { return _middleLaneOfMultiHeadsStyle; }
        }

        public static Style LastLaneOfMultiHeadsStyle
        {
            get { return _lastLaneOfMultiHeadsStyle; }
        }

        public static Style TransparentStyle
        {
            get { return _transparentStyle; }
        }

        /// <summary>
        /// Returns the same object as TransparentStyle.
        /// </summary>
        public static Style ExcludedAreaLaneStyle
        {
            get { return _excludedAreaLaneStyle; }
        }

        public static Style HightlightLaneStyle
        {
            get { return _highlightLaneStyle; }
        }

        public static Style RegularAreaLaneStyle
        {
            get { return _regularAreaLaneStyle; }
        }

        public static Pen PrinterSeperatorPen
        {
            get
            {
                return _printerSeperatorPen;
            }
        }

        public static MindFusion.Drawing.Pen PrintheadSeperatorPen
        {
            get
            {
                return _printheadSeperatorPen;
            }
        }

        public static MindFusion.Drawing.Pen PrintheadStitchLinePen
        {
            get
            {
                return _printheadStitchLinePen;
            }
        }

        public static MindFusion.Drawing.Pen TransparentPen
        {
            get
            {
                return _transparentPen;
            }
        }

        public static Brush TransparentBrush
        {
            get
            {
                return _transparentBrush;
            }
        }

        /// <summary>
        /// The same brush instance used as the background of HightlightLaneStyle.
        /// </summary>
        public static Brush HightlightBrush
        {
            get
            {
                return _printheadHightlightBrush;
            }
        }

        /// <summary>
        /// This brush is disposed and replaced by every InitializeData call, so a reference held
        /// across a rebuild points to a disposed brush.
        /// </summary>
        public static System.Drawing.Brush DODPrintheadBrush
        {
            get
            {
                return _dodPrintheadBrush;
            }
        }

        public static System.Drawing.Brush InkjetPrintheadBrush
        {
            get
            {
                return _inkjetPrintheadBrush;
            }
        }

        public static System.Drawing.Brush RasterModeBrush
        {
            get
            {
                return _rasterModeBrush;
            }
        }

        public static Brush BackgroundBrush
        {
            get
            {
                return _backgroundBrush;
            }
        }

        public static Brush SelectedItemHandlesBrush
        {
            get
            {
                return _selectedItemHandlesBrush;
            }
        }

        public static Brush ActiveItemHandlesBrush
        {
            get
            {
                return _activeItemHandlesBrush;
            }
        }

        public static Brush DisabledHandlesBrush
        {
            get
            {
                return _disabledHandlesBrush;
            }
        }

        public static System.Drawing.Brush LockedElementBrush
        {
            get
            {
                return _lockedElementBrush;
            }
        }

        /// <summary>
        /// Size 9, or 15 for BigTitleFont. Either may be null when CreateTitleFont could create
        /// neither font.
        /// </summary>
        public static Font TitleFont
        {
            get { return _titleFont; }
        }

        public static Font BigTitleFont
        {
            get { return _titleFontBig; }
        }
        

        /// <summary>
        /// Only this class or a subclass can construct it. Every construction calls InitializeData
        /// and so rebuilds the shared static objects.
        /// </summary>
        protected MessageDrawingStyle()
        {
            InitializeData();
        }
        
    }
}
