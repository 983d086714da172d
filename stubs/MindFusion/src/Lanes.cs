// Stand-in for MindFusion.Diagramming.Lanes (MindFusion Diagramming for WinForms): the lane grid,
// drawn behind the items as horizontal bands stacked from the top of the document (y = 0),
// starting at the left edge of the diagram bounds.
using System.Drawing;
using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace MindFusion.Diagramming.Lanes
{
    public class Grid
    {
        internal Grid(Diagram diagram)
        {
            RowHeaders = new CollectionBase<Header>(h => diagram.Invalidate(), h => diagram.Invalidate());
            MinHeaderSize = 1;
        }

        public CollectionBase<Header> RowHeaders { get; private set; }
        public bool AlignCells { get; set; }
        public bool HookHeaders { get; set; }
        public bool HeadersOnTop { get; set; }
        public bool AllowResizeHeaders { get; set; }
        /// <summary>Smallest height a band is drawn with.</summary>
        public float MinHeaderSize { get; set; }

        internal void Draw(IGraphics graphics, float left)
        {
            float top = 0;
            foreach (Header header in RowHeaders)
            {
                float height = header.Height < MinHeaderSize ? MinHeaderSize : header.Height;
                header.Draw(graphics, new RectangleF(left, top, header.Width, height));
                top += height;
            }
        }
    }

    /// <summary>One lane: a band with a style and a title.</summary>
    public class Header
    {
        public Header() : this(string.Empty) { }

        public Header(string title)
        {
            Title = title;
            TitleColor = Color.Black;
            Height = 20;
            Width = 100;
        }

        public string Title { get; set; }
        public float Height { get; set; }
        public float Width { get; set; }
        public StringFormat TitleFormat { get; set; }
        public Color TitleColor { get; set; }
        public Font TitleFont { get; set; }
        /// <summary>Draws the title turned by 270 degrees, reading upwards.</summary>
        public bool RotateTitle { get; set; }
        public Style Style { get; set; }

        internal void Draw(IGraphics graphics, RectangleF r)
        {
            if (Style != null)
            {
                if (Style.BackgroundBrush != null)
                    using (System.Drawing.Brush b = Style.BackgroundBrush.CreateGdiBrush(r)) graphics.FillRectangle(b, r);
                DrawBorder(graphics, Style.TopBorderPen, r.Left, r.Top, r.Right, r.Top);
                DrawBorder(graphics, Style.BottomBorderPen, r.Left, r.Bottom, r.Right, r.Bottom);
                DrawBorder(graphics, Style.LeftBorderPen, r.Left, r.Top, r.Left, r.Bottom);
                DrawBorder(graphics, Style.RightBorderPen, r.Right, r.Top, r.Right, r.Bottom);
            }
            if (string.IsNullOrEmpty(Title)) return;
            Font font = TitleFont ?? SystemFonts.DefaultFont;
            using (System.Drawing.Brush text = new System.Drawing.SolidBrush(TitleColor))
            {
                if (RotateTitle)
                {
                    var state = graphics.Save();
                    graphics.TranslateTransform(r.Left, r.Bottom);
                    graphics.RotateTransform(270);
                    graphics.DrawString(Title, font, text, new RectangleF(0, 0, r.Height, r.Width), TitleFormat ?? StringFormat.GenericDefault);
                    graphics.Restore(state);
                }
                else
                    graphics.DrawString(Title, font, text, r, TitleFormat ?? StringFormat.GenericDefault);
            }
        }

        private static void DrawBorder(IGraphics graphics, MindFusion.Drawing.Pen pen, float x1, float y1, float x2, float y2)
        {
            if (pen == null || pen.Color.A == 0) return;
            using (System.Drawing.Pen p = pen.CreateGdiPen()) graphics.DrawLine(p, x1, y1, x2, y2);
        }
    }

    /// <summary>Fill and border pens of a lane.</summary>
    public class Style
    {
        public MindFusion.Drawing.Brush BackgroundBrush { get; set; }
        public MindFusion.Drawing.Pen TopBorderPen { get; set; }
        public MindFusion.Drawing.Pen BottomBorderPen { get; set; }
        public MindFusion.Drawing.Pen LeftBorderPen { get; set; }
        public MindFusion.Drawing.Pen RightBorderPen { get; set; }
    }
}
