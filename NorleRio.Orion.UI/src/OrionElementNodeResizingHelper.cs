/*
 * Turns a drag of a node's resize handles into changes of its label element, both as a live
 * preview and as a final committed edit. During a drag, UpdateElementDisplayImageInRectangle hands
 * the latest rectangle and handle to a background worker. The worker applies them to a shadow
 * element through the per-type Update...PropertiesToRectangle methods and pushes the rendered
 * bitmap to the node. When the drag ends, ResizeElementToRectangle runs the same per-type methods
 * on the node's real element inside an undo batch and then moves the element to the rectangle's
 * location. Each per-type method maps the rectangle onto that type's own properties (graphic size,
 * barcode height, ratio or narrow bar, font size or WidthX, paragraph bound) and reports whether
 * anything changed.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;

using MindFusion.Diagramming;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

using DrawingText = System.Drawing.Text;

namespace NorleRio.Orion.UI
{
    class OrionElementNodeResizingHelper : IDisposable
    {
        /// <summary>
        /// Element that previews render from and mutate. For graphic elements it is the live
        /// element itself, because GetElementDisplayImageInRectangle sets no properties on it. For
        /// text elements it is a duplicate, so preview changes stay off the real element. It stays
        /// null for any other element type.
        /// </summary>
        private ElementModel _shadowElement = null;
        private OrionElementNode _elementNode = null;

        /// <summary>
        /// Set by the worker once a preview bitmap has been pushed to the node; the public preview
        /// method returns whatever value it holds at call time.
        /// </summary>
        private bool _nodeBitmapUpdated = false;

        /// <summary>
        /// Created on the first preview request and then reused; Dispose releases it.
        /// </summary>
        private BackgroundWorker _worker = null;
        /// <summary>
        /// Most recent rectangle and handle requested; the worker rereads them on each pass, so
        /// only the latest request gets rendered.
        /// </summary>
        private Rectangle _newRect;
        private AdjustmentHandles _newHandle;
        public OrionElementNodeResizingHelper(OrionElementNode elementNode)
        {
            _elementNode = elementNode;

            if (elementNode.Element is GraphicElementModel)
            {
                _shadowElement = elementNode.Element;
            }
            else if (elementNode.Element is TextElementModel)
            {
                _shadowElement = elementNode.Element.DuplicateObject();
            }
        }

        private OrionElementNodeResizingHelper()
        {
        }

        /// <summary>
        /// Releases the worker if the helper is collected without an explicit Dispose call.
        /// </summary>
        ~OrionElementNodeResizingHelper()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // Nulling the field lets a later preview request create a fresh worker rather than
            // reuse the disposed one.
            if (_worker != null)
            {
                _worker.Dispose();
                _worker = null;
            }
        }

        public OrionElementNode ElementNode
        {
            get
            {
                return _elementNode;
            }
        }

        /// <summary>
        /// Counts one line plus one per line feed, after carriage returns are removed, so
        /// "a\r\nb\nc" gives 3 and an empty string gives 1; the count spreads a height change over
        /// the lines when resizing text.
        /// </summary>
        private static int GetTextLines(string text)
        {
            int lines = 1;
            StringBuilder sb = new StringBuilder(text);
            sb.Replace("\r", "");
            for (int i = 0; i < sb.Length; i++)
            {
                if (sb[i] == '\n')
                    lines += 1;
            }
            return lines;
        }

        /// <summary>
        /// Maps the rectangle to GraphicSize, which is stored in the unrotated orientation: at a
        /// rotation of 90 or 270, a 200x100 rectangle becomes a 100x200 graphic size. The
        /// aspect-ratio fit is applied to the on-screen size before that swap. Location is only
        /// compared here and is set by the caller. Returns true when size or location differ.
        /// </summary>
        private static bool UpdateGraphicElementPropertiesToRectangle(GraphicElementModel graphicElement, Rectangle rect,
            AdjustmentHandles handle)
        {
            Size newSize = rect.Size;
            Size graphicSize = newSize;
            if (graphicElement.Rotation == 90 || graphicElement.Rotation == 270)
            {
                graphicSize = new Size(newSize.Height, newSize.Width);
            }
            if (graphicElement.GraphicSize != graphicSize || graphicElement.Location != rect.Location)
            {
                UpdateSizeForKeepAspectRatio(graphicElement, handle, ref newSize);
                graphicSize = newSize;
                if (graphicElement.Rotation == 90 || graphicElement.Rotation == 270)
                {
                    graphicSize = new Size(newSize.Height, newSize.Width);
                }
                graphicElement.GraphicSize = graphicSize;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a resize onto one barcode property, chosen in order: height when a top or bottom
        /// edge moved and MaxHeight is not -1, ratio for the four listed symbologies, otherwise the
        /// narrow bar when maxNarrowBar is not -1. A zero-width or zero-height bound returns false
        /// first, so the later divisions by oldBound never divide by zero.
        /// </summary>
        private static bool UpdateBarcodeElementPropertiesToRectangle(BarcodeElementModel barcodeElement, Rectangle rect,
            AdjustmentHandles handle)
        {
            if (barcodeElement.Bound.Width == 0 || barcodeElement.Bound.Height == 0)
            {
                return false;
            }

            bool updated = false;

            BarcodeSetting barcodeSetting = barcodeElement.BarcodeSetting;
            bool horizontalAction = false;

            // horizontalAction is set by every handle that moves the top or bottom edge, corners
            // included; only the middle-left and middle-right handles leave it false.
            if ((handle & (AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeTopRight |
                AdjustmentHandles.ResizeBottomRight | AdjustmentHandles.ResizeBottomLeft |
                AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeBottomCenter)) != 0)
            {
                horizontalAction = true;
            }

            Rectangle oldBound = barcodeElement.Bound;
            // For a quarter-turn rotation the screen axes swap, so the flag is inverted and both
            // rectangles are swapped into the element's own orientation before any comparison.
            if (barcodeElement.Rotation == 90 || barcodeElement.Rotation == 270)
            {
                horizontalAction = !horizontalAction;
                oldBound = new Rectangle(oldBound.Location, new Size(oldBound.Height, oldBound.Width));
                rect = new Rectangle(rect.Location, new Size(rect.Height, rect.Width));
            }

            PrintheadTypeModel printheadType = null;
            if (barcodeElement != null)
                printheadType = barcodeElement.PrintheadData.Printhead.GetPrintheadType();

            int minNarrowBar = barcodeSetting.GetMinNarrowBar(printheadType);
            int maxNarrowBar = barcodeSetting.GetMaxNarrowBar(printheadType);

            // Example: MinHeight 10 and MaxHeight 100 with a 150-pixel rectangle clamp the height
            // to 100; updated stays false if that already equals the current height.
            if (horizontalAction && barcodeSetting.MaxHeight != -1)
            {
                // resize height
                int height = rect.Size.Height;
                if (height < barcodeSetting.MinHeight)
                    height = barcodeSetting.MinHeight;
                if (height > barcodeSetting.MaxHeight)
                    height = barcodeSetting.MaxHeight;

                if (barcodeElement.BarcodeHeight != height)
                {
                    barcodeElement.BarcodeHeight = height;
                    updated = true;
                }
            }
            else if (horizontalAction && (
                barcodeSetting.Symbology == BarcodeSymbologyEnum.BCS_MaxiCode ||
                barcodeSetting.Symbology == BarcodeSymbologyEnum.BCS_DATAMATRIX ||
                barcodeSetting.Symbology == BarcodeSymbologyEnum.BCS_QRCODE_Model2 ||
                barcodeSetting.Symbology == BarcodeSymbologyEnum.BCS_QRCODE_Micro
                ))
            {
                int height = rect.Size.Height;                

                // Scales the ratio by new height over old height and truncates it to a multiple of
                // 0.5. With ratio 2, old height 50 and new height 60, this gives 2*60*2/50 = 4.8,
                // truncated to 4 and halved to 2.0. This branch reports an update even when the
                // ratio comes out unchanged.
                double ratio = (int)(barcodeElement.BarcodeRatio * height * 2.0 / oldBound.Height) / 2.0;
                barcodeElement.BarcodeRatio = ratio;

                updated = true;                
            }
            else if (maxNarrowBar != -1)
            {
                // resize NarrowBar : width
                int barcodeNarrowBar = barcodeElement.BarcodeNarrowBar;
                // Square 2D codes dragged by a top or bottom handle scale by new height over old
                // width instead of by the width ratio.
                if (horizontalAction && BarcodeNeoDynamicHelper.IsSquare2DBarcode(barcodeElement.BarcodeSymbology))
                {
                    barcodeNarrowBar = rect.Height * barcodeNarrowBar / oldBound.Width;
                }
                else
                {
                    // Integer arithmetic: a narrow bar of 3 with old width 120 and new width 200
                    // becomes 200*3/120 = 5, which is then clamped to the printhead's minimum and
                    // maximum.
                    barcodeNarrowBar = rect.Width * barcodeNarrowBar / oldBound.Width;
                }

                if (barcodeNarrowBar < minNarrowBar)
                    barcodeNarrowBar = minNarrowBar;
                if (barcodeNarrowBar > maxNarrowBar)
                    barcodeNarrowBar = maxNarrowBar;

                if (barcodeNarrowBar != barcodeElement.BarcodeNarrowBar)
                {
                    barcodeElement.BarcodeNarrowBar = barcodeNarrowBar;
                    updated = true;
                }
            }
            return updated;
        }

        /// <summary>
        /// The rectangle replaces the bound only when its width or height differ; a move that keeps
        /// the same size returns false and leaves Bound as it is.
        /// </summary>
        private static bool UpdateParaTextElementPropertiesToRectangle(ParaTextElementModel textElement, Rectangle rect,
            AdjustmentHandles handle)
        {
            bool updated = false;

            Rectangle oldBound = textElement.Bound;
            if (oldBound.Width != rect.Width || oldBound.Height != rect.Height)
            {
                updated = true;
                textElement.Bound = rect;
            }

            return updated;
        }

        /// <summary>
        /// Resizes text either through font size, when horizontalAction is set, or through the
        /// WidthX factor, comparing sizes in the element's unrotated orientation. Returns false
        /// without any change for a zero-size bound.
        /// </summary>
        private static bool UpdateTextElementPropertiesToRectangle(TextElementModel textElement, Rectangle rect,
            AdjustmentHandles handle)
        {
            if (textElement.Bound.Width == 0 || textElement.Bound.Height == 0)
            {
                return false;
            }

            bool horizontalAction = false;

            Rectangle oldBound = textElement.Bound;
            Size orgSize = oldBound.Size;
            Size newSize = rect.Size;
            // With a quarter-turn rotation, the left and right handles, corners included, change
            // the text's height, so they select the font-size path; without rotation the top and
            // bottom handles do. Corner handles therefore always select the font-size path.
            if (textElement.Rotation == 90 || textElement.Rotation == 270)
            {
                orgSize = new Size(oldBound.Height, oldBound.Width);
                newSize = new Size(rect.Height, rect.Width);

                if ((handle & (AdjustmentHandles.ResizeBottomLeft | AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.ResizeTopLeft |
                    AdjustmentHandles.ResizeBottomRight | AdjustmentHandles.ResizeMiddleRight | AdjustmentHandles.ResizeTopRight)) != 0)
                {
                    horizontalAction = true;
                }
            }
            else
            {
                if ((handle & (AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeTopRight |
                    AdjustmentHandles.ResizeBottomRight | AdjustmentHandles.ResizeBottomLeft |
                    AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeBottomCenter)) != 0)
                {
                    horizontalAction = true;
                }
            }

            bool updated = false;
            if (horizontalAction)
            {
                if (newSize.Height != orgSize.Height)
                {
                    // update fontsize
                    string text = textElement.GetDisplayData(Host.Settings.ElementDisplayFormat);

                    int lines = GetTextLines(text);

                    IFont font = textElement.GetFont();
                    int fontSize = textElement.FontData.Height;

                    int newFontSize = fontSize;
                    FontData fontData = null;

                    // Height growth is shared among lines. A font of 20 with old height 40, new
                    // height 70 and 2 lines gives 20 + 30/2 = 35. The result is then clamped
                    // between 8 and the maximum allowed for the printhead's jets.
                    if (font.FontType == FontTypeEnum.TrueType)
                    {
                        // ttf font, it can be zoom in\out with its size.
                        int maxFontSize = textElement.GetAllowedMaxElementHeight(textElement.PrintheadData.Printhead.Jets);
                        newFontSize = fontSize + (newSize.Height - orgSize.Height) / lines;
                        if (newFontSize < 8)
                            newFontSize = 8;
                        if (newFontSize > maxFontSize)
                            newFontSize = maxFontSize;
                    }
                    else
                    {
                        // bmp font, only get dimension from allowed font size value list.
                        int[] fontSizes = Host.FontManagerInstance.GetFontSizes(font);
                        // Starts at the first listed size not below the current font size; this
                        // scan expects fontSizes in ascending order.
                        int index = 0;
                        while (index < fontSizes.Length && fontSizes[index] < fontSize)
                            index++;

                        // Growing: advances while the extra height a size needs across all lines
                        // still fits, then steps back one, giving the largest size that fits.
                        // Example: sizes 7, 9, 12, 16, font 9, one line, 4 pixels taller. Sizes 9
                        // and 12 fit (0 and 3), 16 needs 7, so 12 is chosen.
                        if (newSize.Height > orgSize.Height)
                        {
                            while (index < fontSizes.Length)
                            {
                                if ((fontSizes[index] - fontSize) * lines > newSize.Height - orgSize.Height)
                                {
                                    break;
                                }
                                index++;
                            }
                            index--;
                            newFontSize = fontSizes[index];
                        }
                        else if (newSize.Height < orgSize.Height)
                        {
                            // Shrinking: steps down until a size frees at least the lost height,
                            // clamping at the smallest size. Example: font 12 in the same list, 2
                            // pixels shorter. Size 12 frees 0 and 9 frees 3, so 9 is chosen.
                            while (index >= 0 && index < fontSizes.Length)
                            {
                                if ((fontSize - fontSizes[index]) * lines >= orgSize.Height - newSize.Height)
                                {
                                    break;
                                }
                                index--;
                            }
                            if (index < 0) index = 0;
                            newFontSize = fontSizes[index];
                        }
                    }

                    // A new FontData is built only when the size actually changed, so an unchanged
                    // size reports no update.
                    if (newFontSize != fontSize)
                    {
                        fontData = Host.FontManagerInstance.CreateFontData(textElement.FontData, newFontSize);
                    }

                    if (fontData != null)
                    {
                        textElement.SetFontData(fontData);
                        updated = true;
                    }
                }
            }
            else
            {
                if (newSize.Width != orgSize.Width)
                {
                    // update WidthX
                    double widthX = textElement.WidthX;
                    // A WidthX of 0 is treated as 0.5 for the calculations below.
                    if (widthX == 0) widthX = 0.5;

                    // Whole-number WidthX is used unless the flexible setting is on, the font is
                    // TrueType and the text is not special.
                    if (!Host.Settings.TtfFlexibleWidthX || textElement.FontData.FontType != FontTypeEnum.TrueType
                        || TextBitmapGenerator.IsSpecialText(textElement.Data))
                    {
                        // value is the width of one WidthX unit, and dividing the new width by it
                        // is integer division because both are int. Example: width 100 at WidthX 2
                        // gives value 50, and a new width of 160 gives 160/50 = 3. A unit width of
                        // 0 sets widthX to 1.
                        int value = (int)(orgSize.Width / widthX);
                        if (value == 0)
                        {
                            widthX = 1;
                        }
                        else
                        {
                            widthX = newSize.Width / value;

                            if (widthX == 0) textElement.WidthX = 0.5;
                            if (widthX < 0.1) widthX = 0.1;
                            if (widthX > 10.0) widthX = 10.0;
                        }
                        // The result is truncated to an integer both for the comparison and for
                        // the stored value.
                        if ((int)widthX != textElement.WidthX)
                        {
                            textElement.WidthX = (int)widthX;
                            updated = true;
                        }
                    }
                    else
                    {
                        // flexible WidthX for ttf fonts
                        double w = orgSize.Width / widthX;
                        if (w == 0.0)
                        {
                            widthX = 1.0;
                        }
                        else
                        {
                            widthX = Math.Round(newSize.Width / w, 3);

                            if (widthX == 0) textElement.WidthX = 0.5;
                            if (widthX < 0.1) widthX = 0.1;
                            if (widthX > 10.0) widthX = 10.0;
                        }

                        // Changes no larger than the gap (0.01, or 0.1 on DOD printer types) leave
                        // WidthX unchanged and report no update.
                        double gap = 0.01;
                        if (textElement.PrintheadData.Printhead.Printer.PrinterType.IsDODPrinter())
                        {
                            gap = 0.1;
                        }

                        if (Math.Abs(widthX - textElement.WidthX) > gap)
                        {
                            textElement.WidthX = widthX;
                            updated = true;
                        }
                    }
                }
            }

            return updated;
        }

        /// <summary>
        /// Fits the size to the source graphic's aspect ratio, only when KeepAspectRatio is set and
        /// the format is neither EMF nor WMF. An empty source size becomes 1x1, a square ratio. The
        /// source size is swapped for quarter-turn rotations so its ratio matches the screen
        /// orientation.
        /// </summary>
        private static void UpdateSizeForKeepAspectRatio(GraphicElementModel graphicElement, AdjustmentHandles handle, ref Size size)
        {
            if (graphicElement.KeepAspectRatio)
            {
                // keep aspect ratio
                GraphicElementDataFormatEnum format = graphicElement.Format;
                if (format != GraphicElementDataFormatEnum.EMF &&
                    format != GraphicElementDataFormatEnum.WMF)
                {
                    // bme or bmp 1 bit monochrome
                    Size sourceGraphicSize = graphicElement.SourceGraphicSize;
                    if (sourceGraphicSize.IsEmpty) sourceGraphicSize = new Size(1, 1);
                    if (graphicElement.Rotation == 90 || graphicElement.Rotation == 270)
                    {
                        sourceGraphicSize = new Size(sourceGraphicSize.Height, sourceGraphicSize.Width);
                    }

                    // For edge handles, the dragged dimension drives the other one.
                    if (handle == AdjustmentHandles.ResizeTopCenter || handle == AdjustmentHandles.ResizeBottomCenter)
                        size.Width = (int)Math.Round((double)size.Height * sourceGraphicSize.Width / sourceGraphicSize.Height, 0);
                    else if (handle == AdjustmentHandles.ResizeMiddleLeft || handle == AdjustmentHandles.ResizeMiddleRight)
                        size.Height = (int)Math.Round((double)size.Width * sourceGraphicSize.Height / sourceGraphicSize.Width, 0);
                    else
                    {
                        // Corner handles shrink whichever side exceeds the source ratio. Example:
                        // a 100x50 source (ratio 2) and a 300x100 size (ratio 3) give a width of
                        // round(100*100/50) = 200, so the size becomes 200x100.
                        if ((double)size.Width / (double)size.Height > (double)sourceGraphicSize.Width / (double)sourceGraphicSize.Height)
                            size.Width = (int)Math.Round((double)size.Height * sourceGraphicSize.Width / sourceGraphicSize.Height, 0);
                        else
                            size.Height = (int)Math.Round((double)size.Width * sourceGraphicSize.Height / sourceGraphicSize.Width, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Called repeatedly during a drag. It records the latest request and starts the worker
        /// only when it is idle; a busy worker picks up the new values on its next pass. The return
        /// value is whatever the last finished or running pass set, not the result for this
        /// rectangle.
        /// </summary>
        public bool UpdateElementDisplayImageInRectangle(Rectangle rect, AdjustmentHandles handle)
        {
            _newRect = rect;
            _newHandle = handle;
            if (_worker == null)
            {
                _worker = new BackgroundWorker();
                _worker.DoWork += new DoWorkEventHandler(UpdateElementDisplayImageInRectangle_DoWork);
            }

            if (!_worker.IsBusy)
            {
                object[] args = new object[] { rect, handle, true };
                _worker.RunWorkerAsync(args);
            }

            return _nodeBitmapUpdated;
        }

        /// <summary>
        /// Loops until no newer request has arrived while a bitmap was being rendered. Requests
        /// made during rendering are thus merged into one final render of the latest values. The
        /// argument array's values are replaced by the fields on the first pass.
        /// </summary>
        private void UpdateElementDisplayImageInRectangle_DoWork(object sender, DoWorkEventArgs e)
        {
            _nodeBitmapUpdated = false;

            object[] args = e.Argument as object[];
            Rectangle rect = (Rectangle)args[0];
            AdjustmentHandles handle = (AdjustmentHandles)args[1];

            do
            {
                rect = _newRect;
                handle = _newHandle;

                Bitmap bitmap = GetElementDisplayImageInRectangle(rect, handle);
                // A null bitmap means no property changed or the bound is empty, and the node
                // image is then left as it is.
                if (bitmap != null)
                {
                    _elementNode.UpdateElementImage(bitmap, false);
                    _nodeBitmapUpdated = true;

                    bitmap = null;
                }
            }
            while (rect != _newRect || handle != _newHandle);
        }

        /// <summary>
        /// Renders a preview for the rectangle from the shadow element. Returns null for a
        /// zero-size bound or when the per-type update reports no change. Type checks run in the
        /// order shown, so an element matching several takes the first branch.
        /// </summary>
        public Bitmap GetElementDisplayImageInRectangle(Rectangle rect, AdjustmentHandles handle)
        {
            ElementModel element = _elementNode.Element;

            if (element.Bound.Width == 0 || element.Bound.Height == 0)
                return null;

            Bitmap bitmap = null;
            if (element is GraphicElementModel)
            {
                GraphicElementModel gmodel = _shadowElement as GraphicElementModel;

                // Width and height are raised to at least 1, so the requested bitmap size is never
                // zero or negative.
                if (rect.Width < 1) rect.Width = 1;
                if (rect.Height < 1) rect.Height = 1;
                Size newSize = rect.Size;
                UpdateSizeForKeepAspectRatio(gmodel, handle, ref newSize);
                bitmap = gmodel.GetBitmapForTemporaryDisplay(newSize);
            }
            else if (element is BarcodeElementModel)
            {
                BarcodeElementModel barcodeModel = _shadowElement as BarcodeElementModel;
                if (UpdateBarcodeElementPropertiesToRectangle(barcodeModel, rect, handle))
                {
                    bitmap = barcodeModel.GetBitmapForDisplay(Host.Settings.ElementDisplayFormat, true);
                }
            }
            else if (element is ParaTextElementModel)
            {
                ParaTextElementModel parxModel = _shadowElement as ParaTextElementModel;
                if (UpdateParaTextElementPropertiesToRectangle(parxModel, rect, handle))
                {
                    bitmap = parxModel.GetBitmapForDisplay(Host.Settings.ElementDisplayFormat, true);
                }
            }
            else if (element is TextElementModel)
            {
                TextElementModel textModel = _shadowElement as TextElementModel;
                if (UpdateTextElementPropertiesToRectangle(textModel, rect, handle))
                {
                    bitmap = textModel.GetBitmapForDisplay(Host.Settings.ElementDisplayFormat, true);
                }
            }

            return bitmap;
        }


        /// <summary>
        /// Commits the resize to the real element. The per-type updates and the location change are
        /// recorded in one undo batch. If the batch records no child actions, it is cancelled and
        /// false is returned; otherwise it is ended and true is returned. An empty rectangle or a
        /// zero-size bound changes nothing.
        /// </summary>
        public bool ResizeElementToRectangle(Rectangle rect, UndoManager undoManager, AdjustmentHandles handle)
        {
            ElementModel element = _elementNode.Element;

            if (element.Bound.Width == 0 || element.Bound.Height == 0)
                return false;

            bool updated = false;


            // Always do this to avoid nudged element not be marked as adjusted.         
            if (rect != Rectangle.Empty)
            {
                // batch record
                ActionItem actionItem = undoManager.BeginBatchRecord(ActionTypeEnum.None, element, null, null);

                if (element is GraphicElementModel)
                {
                    GraphicElementModel gmodel = element as GraphicElementModel;
                    UpdateGraphicElementPropertiesToRectangle(gmodel, rect, handle);
                }
                else if (element is BarcodeElementModel)
                {
                    BarcodeElementModel barcodeModel = element as BarcodeElementModel;
                    UpdateBarcodeElementPropertiesToRectangle(barcodeModel, rect, handle);
                }
                else if (element is ParaTextElementModel)
                {
                    ParaTextElementModel parxModel = element as ParaTextElementModel;
                    UpdateParaTextElementPropertiesToRectangle(parxModel, rect, handle);
                }
                else if (element is TextElementModel)
                {
                    TextElementModel textModel = element as TextElementModel;
                    UpdateTextElementPropertiesToRectangle(textModel, rect, handle);
                }

                // Location is set after the size-related properties for every element type; of the
                // per-type methods, only the paragraph update touches position, through Bound.
                element.Location = rect.Location;
                if (actionItem != null && actionItem.ChildActions.Count == 0)
                {
                    undoManager.CancelBatchRecord();
                }
                else
                {
                    undoManager.EndBatchRecord();
                    updated = true;
                }
            }

            return updated;
        }

    }
}
