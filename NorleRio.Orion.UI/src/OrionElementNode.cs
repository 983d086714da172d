/*
 * Shows one message element as a diagram shape node and keeps its image in step with the element.
 * The node hooks the element's bitmap-changed event, and each update renders the display bitmap,
 * optionally swaps in an inverse-background version, then blanks rows the printhead's raster data
 * marks as unprinted. For static, non-inverse, non-spanning elements, the element's saved
 * properties minus X/Y position are cached as XML, so an update with no real change only resizes.
 * The tooltip carries the element's info name plus dynamic-data details. Image disposal leaves
 * shared system images from Host alive.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.MessageModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
  public class OrionElementNode : ShapeNode
  {
    /// <summary>
    /// Only dispose ShapeNode.Image if it's not a SystemImage from Host.GetSystemImage()
    /// </summary>
    public static void DisposeShapeNodeImage(ShapeNode node)
    {
      if (node != null)
      {
        try
        {
          // The image is taken and the node cleared before disposal, so the node never points at a
          // disposed image, even when the system-image check returns early.
          Image image = node.Image;
          node.Image = null;
          if (image != null)
          {
            // System images are shared across the program, so they are detached here but never
            // disposed.
            if (image is Bitmap && Host.IsSystemImage(image as Bitmap))
            {
              return;
            }
            image.Dispose();
          }
        }
        catch
        {
          // ShapeNode might be disposed, in that case Image is already null
        }
      }
    }

    ~OrionElementNode()
    {
      if (this.Image != null)
      {
        this.Image.Dispose();
      }
    }

    public OrionElementNode(Diagram diagram, ElementModel element)
      : base(diagram)
    {
      // Subscribing before InitializeNode means the first render and all later bitmap changes run
      // through the same UpdateElementImage path.
      _element = element;
      _element.BitmapChangedEventHandler += new EventHandler(_element_BitmapChangedEventHandler);
      InitializeNode();
    }

    /// <summary>
    /// Builds "InfoName - Label[detail] = preview", for example an AutoData element with index 2
    /// and preview "123" gives "InfoName - &lt;AutoData label&gt;[2] = 123". When no part applies,
    /// InfoName is returned alone. The preview string is also handed back through previewData.
    /// </summary>
    private string GenerateDynamicDataInfo(ElementModel element, out string previewData)
    {
      string infoName = string.Empty;
      string previewRes = string.Empty;
      previewData = element.PrintheadData.GetElementPreviewData(element, string.Empty, false);

      if (!string.IsNullOrEmpty(previewData))
        previewRes = " = " + previewData;
      switch (element.ElementType)
      {
        case ElementTypeEnum.AutoData:
          infoName = string.Format("{0}[{1}]{2}", ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_AUTODATA"), element.AutoDataIndex, previewRes);
          break;
        case ElementTypeEnum.DatabaseField:
          infoName = element.DatabaseField;
          // An empty database field name is shown as "???" rather than as empty brackets.
          infoName = string.Format("{0}[{1}]{2}", ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_DATABASEFIELD"), (string.IsNullOrEmpty(infoName) ? "???" : infoName), previewRes);
          break;
        case ElementTypeEnum.UserData:
          if (!string.IsNullOrEmpty(element.UserDataPrompt))
            infoName = string.Format("{0}[{1}]{2}", ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_USERDATA"), element.UserDataPrompt, previewRes);
          else
            infoName = ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_USERDATA");
          break;
      }

      if (element is ParaTextElementModel)
      {
        ParaTextElementModel t = element as ParaTextElementModel;
        // The font height is appended only when it is picked automatically, since a fixed height
        // is already visible in the element's own settings.
        if (t.AutoFontHeight)
        {
          infoName += "[Font: " + t.FontHeightInUse + "]";
        }
      }

      if (!string.IsNullOrEmpty(element.DoNotPrintCondition))
      {
        infoName += "\n" + ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_DBCONDITION_INFO", element.DoNotPrintCondition);
      }

      // Concatenating a null string adds nothing, so an empty infoName yields InfoName with no " -
      // " suffix.
      return element.InfoName + (string.IsNullOrEmpty(infoName) ? null : " - " + infoName);
    }

    /// <summary>
    /// The raster data holds one byte per print row, indexed by absolute Y. Each element row covers
    /// DotScale bitmap rows of w bytes. A zero row is filled with 255. Example: Bound.Y 10, scale
    /// 2, w 40, row 12 zero gives p = 2*2*40 = 160, clearing bytes 160 to 239. Rows below 0 or past
    /// the raster data are left alone. Null or empty data returns the bitmap untouched.
    /// </summary>
    private static Bitmap ApplyRasterMode(Bitmap bmp, ElementModel element)
    {
      byte[] lineBytes = element.PrintheadData.GetRasterModeData();
      int w, h;
      if (lineBytes != null && lineBytes.Length > 0)
      {
        byte[] bytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp, out w, out h, -1);

        int scale = element.PrintheadData.DotScale;
        for (int i = element.Bound.Y; i < element.Bound.Bottom && i < lineBytes.Length; i++)
        {
          if (i >= 0 && lineBytes[i] == 0) // this line is not printed, then we need to clear it.
          {
            int p = (i - element.Bound.Y) * scale * w;
            for (int j = 0; j < scale; j++)
            {
              int k = p + w * j;
              for (int m = 0; m < w; m++)
              {
                bytes[k + m] = 255;
              }
            }
          }
        }

        MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmp, bytes);
      } // it's not a valid array, this bitmap is ready for rasterization
      return bmp;
    }

    public void SetToForceUpdateElementImage()
    {
      // Clears the cached property XML so the next null-image update no longer matches the last
      // render and takes the full render path.
      _lastPropXml = string.Empty;
    }

    public void UpdateElementImage(Image newImage, bool fitSize)
    {
      // Only static, non-inverse, non-spanning elements use the cache; every other element
      // re-renders on each call.
      if (!_element.InverseBg && _element.ElementType == ElementTypeEnum.Static && !_element.PrintheadSpan)
      {
        if (newImage == null)
        {
          PropertyList l = _element.SaveData(true);
          // Position is removed from the comparison so that moving the element does not cause a
          // re-render.
          l.RemoveProperty("X Position");
          l.RemoveProperty("Y Position");
          string lastXml = l.SaveXml();
          if (_lastPropXml == lastXml)
          {
            if (fitSize) base.ResizeToFitImage();
            return;
          }
          _lastPropXml = lastXml;
        }
        else
        {
          // An image supplied by the caller is not derived from the properties, so the cache is
          // voided.
          _lastPropXml = string.Empty;
        }
      }

      // The old image is disposed only when it is being replaced; passing the current image back
      // keeps it alive.
      if (newImage != Image)
      {
        OrionElementNode.DisposeShapeNodeImage(this);
      }
      if (newImage == null)
      {
        Bitmap bmp = null;

        try
        {
          bmp = _element.GetBitmapForDisplay(Host.Settings.ElementDisplayFormat, true);

          if (_element.InverseBg)
          {
            Bitmap newBmp = _element.PrintheadData.GenerateElementBitmapInverseBackground(_element, bmp);
            // The inverse-background call may return the same bitmap, so the original is disposed
            // only when a new one came back.
            if (newBmp != bmp)
            {
              bmp.Dispose();
              bmp = newBmp;
            }
          }

          bmp = OrionElementNode.ApplyRasterMode(bmp, _element);

          string previewData;
          string info = GenerateDynamicDataInfo(_element, out previewData);
          ToolTip = string.Format("{0}\n\n{1}", info, _element.RenderingInfo).Trim(' ', '\n', '\r');

          newImage = bmp;

          // The cache is refreshed after every successful render, whatever the element type, so a
          // later static-element check compares against this render.
          PropertyList cpl = _element.SaveData(true);
          cpl.RemoveProperty("X Position");
          cpl.RemoveProperty("Y Position");
          _lastPropXml = cpl.SaveXml();
        }
        catch(Exception ex)
        {
          // On any failure a new Bitmap copy of the exclamation system image is shown, so a later
          // dispose does not touch the shared original. The error is shown only if its message is
          // non-empty.
          newImage = new Bitmap(Host.GetSystemImage(SystemImageEnum.Exclamation));
          if (ex.Message != String.Empty)
          {
            GeneralUtility.ShowError(null, ex.Message, null);
          }
        }
      }
      Image = newImage;

      if (fitSize)
      {
        ResizeToFitImage();
      }
    }

    /// <summary>
    /// An element can cause a change in its own bitmap, for example
    /// OnBarcodeContentsChange
    /// OnGraphicFileChange
    /// OnHorizontalStretchChange
    /// OnVerticalStretchChange
    /// so we handle that bitmap change centrally.
    /// </summary>
    protected void _element_BitmapChangedEventHandler(object sender, EventArgs e)
    {
      UpdateElementImage(null, true);
    }

    /// <summary>
    /// Virtual and called from the constructor: it sets the node's look and link rules, then
    /// renders and sizes the first image.
    /// </summary>
    protected virtual void InitializeNode()
    {
      ImageAlign = ImageAlign.TopLeft;
      Transparent = true;
      HandlesStyle = HandlesStyle.ShortArrowHandles;
      AllowIncomingLinks = false;
      AllowOutgoingLinks = false;
      Constraints.DisableMirroring = true;

      UpdateElementImage(null, true);
    }

    private string _lastPropXml;
    private ElementModel _element;
    
    public ElementModel Element
    {
      get
      {
        return _element;
      }
      set
      {
        // The handler is unhooked from the old element and hooked to the new one; assigning null
        // detaches the node from its element.
        if (_element != null)
        {
          _element.BitmapChangedEventHandler -= _element_BitmapChangedEventHandler;
        }
        _element = value;
        if (_element != null)
        {
          _element.BitmapChangedEventHandler += new EventHandler(_element_BitmapChangedEventHandler);
        }
      }
    }

    /// <summary>
    /// Graphic elements draw with no pixel offset, while other elements draw with high-quality
    /// pixel offset; both use anti-aliasing and bicubic scaling.
    /// </summary>
    public override void DrawLocal(IGraphics graphics, RenderOptions options)
    {
      graphics.SmoothingMode = SmoothingMode.AntiAlias;
      graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

      if (Element is GraphicElementModel)
      {
        graphics.PixelOffsetMode = PixelOffsetMode.None;
      }
      else
      {
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
      }
      base.DrawLocal(graphics, options);
    }
  }
}
