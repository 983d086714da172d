/*
 * Draws a printhead as a locked diagram node that can only move horizontally. Sizes and offsets
 * come from the printhead type, are converted to document pixels once with the host screen DPI,
 * and are cached in fields. Draw paints the base shape, then a shadowed info label, then one
 * capsule outline per orifice with jet dots or a dotted centre line depending on printer category.
 * It finishes with a half-transparent background texture or a dark overlay over the whole node. A
 * glass effect and a regular pen are static and shared by every node; SetOrificePosition places a
 * node by its first orifice.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.MessageModel;

namespace NorleRio.Orion.UI
{
  public class OrionPrintheadNode : ShapeNode
  {
    private static GlassEffect _glassEffect = null;
    private static MindFusion.Drawing.Pen _regularPrintheadPen = null;

    public static void Initialize()
    {
      // The glass effect is built once and the same instance is added to every node.
      if (_glassEffect == null) {
        _glassEffect = new GlassEffect();
        _glassEffect.Type = GlassEffectType.Type4;
        _glassEffect.GlowColor = Color.LightGray;
        _glassEffect.ReflectionColor = Color.LightGray;
        _glassEffect.UsePenAsGlow = true;
      }
      // The pen is rebuilt whenever the theme's surface colour has changed, so calling Initialize
      // again picks up the new colour for nodes that are later un-highlighted.
      if (_regularPrintheadPen == null || _regularPrintheadPen.Color != Host.PaintTheme.PrintheadSurfaceColor) {
        _regularPrintheadPen = new MindFusion.Drawing.Pen(Host.PaintTheme.PrintheadSurfaceColor);
      }
    }

    private PrintheadData _printheadData;
    private int _jets;
    private PrinterCategoryEnum _printerCategory;
    private float _width;
    private float _height;
    private float _orificeHeight;
    private float _orificeOffsetX;
    private float _orificeOffsetY;
    private float _orificeCount;
    private PrintheadSideEnum _printheadSide;
    private bool _highlight;

    // these below values are cached in pixels in order to not having to compute them every time OnDraw() is called
    private SizeF _printheadSizeInDocument;
    /// <summary>
    /// Offset in document pixels from the node's top-left corner to the first orifice.
    /// </summary>
    private SizeF _firstOrificeOffsetInDocument;
    private float _orificeBoxHeightInDocument;
    private float _orificeBoxOffsetYInDocument;

    public OrionPrintheadNode(Diagram diagram, PrintheadData printheadData, PrintheadSideEnum side)
      : base(diagram)
    {
      // Only the glass effect is checked, so a null pen alone does not trigger Initialize here.
      if (_glassEffect == null) Initialize();

      Effects.Add(_glassEffect);

      _printheadData = printheadData;
      PrintheadTypeModel t = printheadData.Printhead.GetPrintheadType();
      _printerCategory = printheadData.Printhead.Printer.PrinterType.PrinterCategory;
      _printheadSide = side;

      InitializeData(t);
    }

    public PrintheadData PrintheadData
    {
      get { return _printheadData; }
    }

    public PrintheadSideEnum PrintheadSide
    {
      get { return _printheadSide; }
      set { _printheadSide = value; }
    }

    public bool Highlight
    {
      get { return _highlight; }
      set
      {
        _highlight = value;
        // Highlighting removes the regular pen; un-highlighting restores the shared static pen.
        if (_highlight)
          Pen = null;
        else
          Pen = _regularPrintheadPen;
      }
    }

    public void SetOrificePosition(float x, float y)
    {
      // Moves the node so that its first orifice lands on (x, y) rather than its top-left corner.
      Move(x - _firstOrificeOffsetInDocument.Width, y - _firstOrificeOffsetInDocument.Height);
    }

    protected void InitializeData(PrintheadTypeModel printheadType)
    {
      _jets = printheadType.Jets;
      _width = printheadType.Width;
      _height = printheadType.Height;
      _orificeHeight = printheadType.OrificeHeight;
      _orificeOffsetX = printheadType.OrificeOffsetX;
      _orificeOffsetY = printheadType.OrificeOffsetY;
      _orificeCount = printheadType.OrificeCount;

      _printheadSizeInDocument = new SizeF(_width * Host.ScreenDpiX, _height * Host.ScreenDpiY);
      // The type measures the orifice from the bottom, so the Y offset from the top is height
      // minus orifice height minus offset. Example: height 2, orifice height 0.5, offset 0.25 at
      // 96 DPI gives 1.25 * 96 = 120 pixels.
      _firstOrificeOffsetInDocument = new SizeF(_orificeOffsetX * Host.ScreenDpiX, (_height - _orificeHeight - _orificeOffsetY) * Host.ScreenDpiY);

      // Jets the printhead type has beyond those this printhead data uses shrink the orifice box.
      // Example: 256 type jets, 128 in use, DpiY 128 gives 1 unit less height.
      int offsetJets = printheadType.Jets - _printheadData.Jets;
      float yOffset = offsetJets / _printheadData.DpiY;
      _orificeBoxHeightInDocument = (printheadType.OrificeBoxHeight - yOffset) * Host.ScreenDpiY;
      // Measured from the bottom like the orifice offset, so the box's top edge is height minus
      // box offset minus box height.
      _orificeBoxOffsetYInDocument = (_height - printheadType.OrificeBoxOffsetY - printheadType.OrificeBoxHeight) * Host.ScreenDpiY;

      // Set the locked constraint.
      Locked = true;
      Constraints.MoveDirection = DirectionConstraint.Horizontal;
      HandlesStyle = HandlesStyle.SelectionLightHandles;

      // Keeps the current location and applies the cached printhead size.
      UpdatePrintheadBounds(Bounds.Location);
    }

    protected void UpdatePrintheadBounds(PointF current)
    {
      Bounds = new RectangleF(current, _printheadSizeInDocument);
    }

    public override void Draw(IGraphics graphics, RenderOptions options)
    {
      base.Draw(graphics, options);

      Image image = Host.GetSystemImage(SystemImageEnum.PrintheadBackground);
      Color dotsColor = Color.Black;
      // With no background image, dots are drawn dark grey instead of black.
      if (image == null) dotsColor = Color.FromArgb(255, 64, 64, 64);

      // draw printhead infomation.
      string message = string.Format(ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_PRINTHEADINFO"), _printheadData.PrinterData.PrinterId, _printheadData.Printhead.Index, _printheadData.Printhead.Printer.PrinterType.ProductId, _jets);
      FontFamily fmArial;
      // Arial Narrow is tried first; if creating it throws, plain Arial is used.
      try
      {
        fmArial = new FontFamily("Arial Narrow");
      }
      catch
      {
        fmArial = new FontFamily("Arial");
      }

      float fontSize = 9f;
      // DOD and CIJ printheads get 11 point text; others get 6 point when the width is 1 or less,
      // otherwise 9.
      if (_printerCategory == PrinterCategoryEnum.DOD || _printerCategory == PrinterCategoryEnum.CIJ)
        fontSize = 11f;
      else
      {
        fontSize = (_width <= 1 ? 6 : 9);
      }

      using (Font fontInfo = new Font(fmArial, fontSize, FontStyle.Bold))
      using (System.Drawing.Brush brush1 = new System.Drawing.SolidBrush(Color.White))
      using (System.Drawing.Brush brush2 = new System.Drawing.SolidBrush(dotsColor))
      {
        // to create a shadow effect
        RectangleF layout = Bounds;
        // The text is drawn in white, then in the dot colour one pixel lower-right, which gives
        // the shadow look.
        layout.Inflate(-3, -3);
        graphics.DrawString(message, fontInfo, brush1, layout);
        layout.Offset(1, 1);
        graphics.DrawString(message, fontInfo, brush2, layout);
      }
      fmArial.Dispose();

      // draw the physical orifice position.
      System.Drawing.Pen dotPen = new System.Drawing.Pen(dotsColor, 1);
      // Orifice outlines are 6 pixels wide, or 14 for DOD and CIJ, and as tall as the orifice
      // height in screen pixels.
      SizeF orificeSize = new SizeF(6, _orificeHeight * Host.ScreenDpiY);
      if (_printerCategory == PrinterCategoryEnum.DOD || _printerCategory == PrinterCategoryEnum.CIJ) orificeSize.Width = 14;

      // The orifice box height is split equally, and each orifice is drawn as a capsule of that
      // share.
      float orificeBoxHeightInDocumentPerOrifice = _orificeBoxHeightInDocument / _orificeCount;
      
      RectangleF ovalRect = new RectangleF(Bounds.X + ((_firstOrificeOffsetInDocument.Width)) - (orificeSize.Width / 2), Bounds.Top + _orificeBoxOffsetYInDocument, orificeSize.Width, orificeBoxHeightInDocumentPerOrifice);
      if (_orificeCount > 1)
      {
        // With several orifices they zigzag around the first-orifice X: the first sits 1.5 widths
        // left of it, the next 1.5 widths right. With width 6 that means centre minus 9, then
        // centre plus 9.
        ovalRect.Offset(-orificeSize.Width * 3 / 2, 0);
      }

      for (int i = 0; i < _orificeCount; i++)
      {
        // Each capsule is two vertical sides plus a top half-circle (start 180, sweep 180) and a
        // bottom half-circle (start 0, sweep 180).
        RectangleF ovalArcTop = new RectangleF(ovalRect.Left, ovalRect.Top - (orificeSize.Width / 2), orificeSize.Width, orificeSize.Width);
        RectangleF ovalArcBtm = new RectangleF(ovalRect.Left, ovalRect.Bottom - (orificeSize.Width / 2), orificeSize.Width, orificeSize.Width);
        graphics.DrawLine(dotPen, ovalRect.Left, ovalRect.Top, ovalRect.Left, ovalRect.Top + ovalRect.Height);
        graphics.DrawLine(dotPen, ovalRect.Right, ovalRect.Top, ovalRect.Right, ovalRect.Top + ovalRect.Height);
        graphics.DrawArc(dotPen, ovalArcTop, 180, 180);
        graphics.DrawArc(dotPen, ovalArcBtm, 0, 180);

        // draw the physical jet position
        float x = (ovalRect.Left + ovalRect.Right) / 2;
        if (_printerCategory == PrinterCategoryEnum.DOD || _printerCategory == PrinterCategoryEnum.CIJ)
        {
          // Dot size is the orifice height per jet gap divided by 2.5, capped at 3 pixels.
          // Example: height 96 and 33 jets gives 96 / 32 / 2.5 = 1.2.
          float dotRadius = (float)(orificeSize.Height / (_jets-1) / 2.5);
          if (dotRadius > 3) dotRadius = 3;
          float y = ovalRect.Top + (_orificeOffsetY * Host.ScreenDpiY / 2) - (dotRadius / 2); // get center of 1st jet, adjust to center of dot & / 2 == 50% dot mark
          RectangleF dotRect = new RectangleF(x - dotRadius / 2, y, dotRadius, dotRadius);
          // Each orifice draws total jets divided by orifice count dots, spaced evenly down the
          // orifice height less 4 pixels and one dot.
          for (int jet = 0; jet < _jets / _orificeCount; jet++)
          {
            dotRect.Y = y + (orificeSize.Height - 4 - dotRadius) / (_jets - 1) * jet;
            graphics.DrawEllipse(dotPen, dotRect);
          }
        }
        else
        {
          // Other printer categories show the jet line as a dotted vertical through the orifice
          // centre.
          using (System.Drawing.Pen borderline = new System.Drawing.Pen(dotsColor,1))
          {
            borderline.DashStyle = DashStyle.Dot;
            graphics.DrawLine(borderline, x, ovalRect.Top, x, ovalRect.Bottom);
          }
        }

        // move down to the another orifice
        if (i % 2 == 0) // first half oritifice
        {
          ovalRect.Offset(orificeSize.Width * 3, orificeBoxHeightInDocumentPerOrifice);
        }
        else
        {
          ovalRect.Offset(-orificeSize.Width * 3, orificeBoxHeightInDocumentPerOrifice);
        }

      }

      dotPen.Dispose();

      // draw jet dots image as background
      System.Drawing.Brush brush = null;
      // The colour matrix scales alpha by 0.5, so the background image is drawn at half opacity.
      // The texture is moved and scaled to fill Bounds exactly.
      if (image != null)
      {
        // see http://www.codeproject.com/KB/GDI-plus/CsTranspTutorial2.aspx
        float[][] colorMatrixElements = { 
                   new float[] {1,  0,  0,  0, 0},
                   new float[] {0,  1,  0,  0, 0},
                   new float[] {0,  0,  1,  0, 0},
                   new float[] {0,  0,  0,  0.5f, 0},
                   new float[] {0,  0,  0,  0, 1}};

        ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
        ImageAttributes imageAtt = new ImageAttributes();
        imageAtt.SetColorMatrix(colorMatrix,ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
        RectangleF imageRect = new RectangleF(0, 0, (float)image.Width,(float)image.Height);
        try
        {
          System.Drawing.TextureBrush imageBg = new System.Drawing.TextureBrush(image, imageRect, imageAtt);
          imageBg.TranslateTransform(Bounds.Left, Bounds.Top);
          imageBg.ScaleTransform(Bounds.Width / imageRect.Width, Bounds.Height / imageRect.Height);
          imageBg.WrapMode = WrapMode.Tile;
          brush = imageBg;
        } catch
        {
          // this might happen when image.width == 0 or image.height == 0
          // simply don't draw it
        }
      }
      else
      {
        // Without an image, a black fill with alpha 64 of 255 is used.
        brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(64, 0, 0, 0));
      }
      
      if (brush != null)
      {
        // The fill is painted last, over the label and outlines, so it tints everything drawn
        // above.
        graphics.FillRectangle(brush, Bounds);
        brush.Dispose();
      }
      image = null;
    }

    protected override void UpdateCreate(PointF current)
    {
      base.UpdateCreate(current);
      // During interactive creation the bounds are reset to the fixed printhead size at the
      // pointer position.
      UpdatePrintheadBounds(current);
    }
  }
}
