/*
 * Keeps the diagram's element nodes in step with the element models of each printhead, and
 * custom-draws the substrate node and element overlays. CreateElementNode builds one
 * OrionElementNode per element, subscribes to the element's validation event, records an undo
 * action if the element's location is changed on assignment, converts the jet location to document
 * coordinates and sets which move and resize handles the node offers. RemoveElementNode undoes
 * that subscription, so creation and removal must stay paired. The update methods collect the
 * affected elements, extend them along element references, and rebuild each node's image before
 * moving it back to its element's jet location. The toggle methods react to display settings by
 * changing visibility or the ruler unit, or by refreshing the affected nodes.
 */
namespace NorleRio.Orion.UI
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using NorleRio.Orion.Model;
    using NorleRio.Orion.Utility;
    using SubstrateModel = NorleRio.Orion.Model.SubstrateModel;

    using MindFusion.Diagramming;
    using MindFusion.Diagramming.WinForms;
    using ElementTypeEnum = NorleRio.Orion.Model.ElementTypeEnum;

    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        #region Toggle options

        private void ToggleGrid(bool visible)
        {
            if (this.diagram.ShowGrid == visible) return;
            this.diagram.ShowGrid = visible;
        }

        private void TogglePrinthead(bool visible, bool force)
        {
            // The first printhead node's visibility stands for all of them. With force set the
            // check is skipped, and with no nodes the loop does nothing but the diagram bound is
            // still updated.
            if (!force && _printheadNodes.Count > 0 && _printheadNodes[0].Visible == visible) return;
            for (int i = 0; i < _printheadNodes.Count; i++)
            {
                _printheadNodes[i].Visible = visible;
            }
            // Called after every visibility change so the diagram bound is recalculated with the
            // new printhead node state.
            this.UpdateDiagramBound();
        }

        private void TogglePhotocell(bool visible)
        {
            if (_photocellNode.Visible == visible) return;
            _photocellNode.Visible = visible;
        }

        private void ToggleElementDisplayFormat(ElementDisplayFormatEnum format)
        {
            // Only datetime and shift elements whose display data changes under
            // Host.Settings.ElementDisplayFormat are refreshed, together with the elements reached
            // from them through references.
            this.UpdateAllDatetimeElementNodes();
        }

        private void ToggleMeasureUnit(MeasureUnitEnum unit)
        {
            switch (unit)
            {
                // Each unit sets both the ruler's scale and its one-letter label. Inches is also
                // used for any value not listed.
                case MeasureUnitEnum.Millimeters:
                    this.ruler.Unit = MessageViewChildForm.MillimeterMeasureUnit;
                    this.ruler.Text = "M";
                    break;
                case MeasureUnitEnum.Centimeters:
                    this.ruler.Unit = MessageViewChildForm.CentimeterMeasureUnit;
                    this.ruler.Text = "C";
                    break;
                case MeasureUnitEnum.Inches:
                default:
                    this.ruler.Unit = MessageViewChildForm.InchMeasureUnit;
                    this.ruler.Text = "I";
                    break;
            }
            // The active item is announced again after the unit switch, so any position reported
            // for it is expressed in the new ruler unit.
            this.NotifyElementSelectionMovingByMouse(this.diagram.ActiveItem);
        }

        #endregion Toggle options

        #region Message

        protected void CreateMessageObjects()
        {
            this.CreateAllElementNodes();
        }

        #region messages objects

        private void CreateAllElementNodes()
        {
            // Existing element nodes are removed first, so calling this again rebuilds the set
            // instead of adding a second node for each element.
            RemoveAllElementNodes();

            // Warnings from every printhead are gathered into one list, so the user sees a single
            // dialog rather than one per element.
            IList<string> warnings = new List<string>();

            for (int i = 0; i < _printheadDataList.Count; i++)
            {
                List<ElementModel> elements = _printheadDataList[i].GetElementList();
                foreach (ElementModel element in elements)
                {
                    // CreateElementNode adds a warning to this list only when assigning the
                    // element's location changed it.
                    CreateElementNode(element, warnings);
                }
            }

            //show warmings
            if (warnings.Count > 0)
            {
                StringBuilder str = new StringBuilder();
                foreach (string warning in warnings)
                {
                    // Each warning becomes one bulleted line, e.g. two warnings "a" and "b" give
                    // "* a\n* b\n".
                    str.Append("* " + warning + "\n");
                }
                // Always true when there is at least one warning, because every line adds "* " and
                // a newline.
                if (str.Length > 0)
                {
                    // The bulleted text is inserted as the argument of the localised warning
                    // message.
                    string msg = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNINGS_ELEMENTCHANGES", str.ToString());
                    GeneralUtility.ShowWarning(this, msg, null);
                }
            }
        }

        /// <summary>
        /// Converts the element's own min and max sizes, computed in jet units, into document-unit
        /// constraints on the node, so the diagram limits resizing to what the element allows.
        /// </summary>
        protected void UpdateElementNodeResizingMinMax(OrionElementNode elementNode)
        {
            ElementModel element = elementNode.Element;
            if(element==null) return;

            Rectangle r = element.PrintheadData.GetSubstrateJetBound();
            Size s = r.Size;
            // With PrintheadSpan set the available height is doubled before the element computes
            // its limits, e.g. a 200 x 16 jet bound becomes 200 x 32.
            if (element.PrintheadSpan) s.Height *= 2;

            // Both limits go through PrintheadJetSizeToDocumentSize because the diagram
            // constraints are in document units, not jets.
            SizeF minSizeF = this.PrintheadJetSizeToDocumentSize(element.PrintheadData, element.GetResizingMinSize(s));
            SizeF maxSizeF = this.PrintheadJetSizeToDocumentSize(element.PrintheadData, element.GetResizingMaxSize(s));

            elementNode.Constraints.MinWidth = minSizeF.Width;
            elementNode.Constraints.MinHeight = minSizeF.Height;
            elementNode.Constraints.MaxWidth = maxSizeF.Width;
            elementNode.Constraints.MaxHeight = maxSizeF.Height;
        }

        protected void UpdateElementNodeHandlersStatus(OrionElementNode elementNode)
        {
            ElementModel element = elementNode.Element;
            if(element==null) return;

            // Locked elements get no handles at all, and their handles and selection lines are not
            // drawn.
            if (element.Locked)
            {
                elementNode.EnabledHandles = AdjustmentHandles.None;
                elementNode.CustomDraw = CustomDraw.NoHandlesAndLines;
            }
            else if(element.SquidCheck || element.ExternalVerification!= ElementModel.ExternalVerificationEnum.None)
            {
                // Elements under SquidCheck or external verification keep whatever EnabledHandles
                // they already had. Only the drawing of handles and lines is turned off.
                elementNode.CustomDraw = CustomDraw.NoHandlesAndLines;
            }
            else if(elementNode.Parent == this.diagram)
            {
                // Only nodes whose parent is the diagram itself get handles here; a node with
                // another parent keeps its current settings. Every unlocked node in this branch
                // can be moved, and resize handles are added by element type.
                AdjustmentHandles ah = AdjustmentHandles.Move;
                if (element is GraphicElementModel)
                {
                    // Graphic elements can be resized from all eight handles.
                    ah |= AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeTopRight |
                        AdjustmentHandles.ResizeBottomRight | AdjustmentHandles.ResizeBottomLeft |
                        AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeMiddleRight |
                        AdjustmentHandles.ResizeBottomCenter | AdjustmentHandles.ResizeMiddleLeft;
                }
                else if (element is BarcodeElementModel)
                {
                    var barcodeElement = element as BarcodeElementModel;
                    // Barcode width and height handles are granted separately, each by its own
                    // flag in the barcode setting.
                    if (barcodeElement.BarcodeSetting.AllowResizeWidth)
                    {
                        ah |= AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.ResizeMiddleRight;
                    }
                    if (barcodeElement.BarcodeSetting.AllowResizeHeight)
                    {
                        ah |= AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeBottomCenter;
                    }
                }
                else if (element is ParaTextElementModel)
                {
                    var paraTextElement = element as ParaTextElementModel;
                    // With AllowSetHeight all four edge handles are offered. Otherwise only the
                    // handles along the text's running direction are offered: top and bottom for
                    // rotation 90 or 270, left and right for any other rotation.
                    if (paraTextElement.AllowSetHeight)
                    {
                        ah |= AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeBottomCenter | AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.ResizeMiddleRight;
                    }
                    else
                    {
                        if (paraTextElement.Rotation == 90 || paraTextElement.Rotation == 270) ah |= AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeBottomCenter;
                        else ah |= AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.ResizeMiddleRight;
                    }
                }
                else if (element is TextElementModel)
                {
                    var textElement = element as TextElementModel;
                    IFont font = textElement.GetFont();
                    // The font manager's size list decides whether a non-TrueType font gets height
                    // handles.
                    int[] sizes = Host.FontManagerInstance.GetFontSizes(font);
                    // Text width is always adjustable. Height handles are added only for TrueType
                    // fonts or fonts that report more than one size.
                    ah |= AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.ResizeMiddleRight;
                    if (font.FontType == FontTypeEnum.TrueType || sizes.Length > 1)
                    {
                        ah |= AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeBottomCenter;
                    }
                }
                // Because the locked branch sets None, this assignment is what restores handles
                // and default drawing once an element is unlocked and updated again.
                elementNode.EnabledHandles =  ah;
                elementNode.CustomDraw = CustomDraw.Default;
            }
        }

        /// <summary>
        /// Shades every jet whose raster byte is zero, merging each run of consecutive zero bytes
        /// into one rectangle. For example, with 8 jets, data 1,0,0,1,0,1,1,1 and a band 80 high,
        /// the run at jets 1–2 gives Y = top+10, height 20, and jet 4 gives Y = top+40, height 10.
        /// </summary>
        private void ApplyRasterModeData(MindFusion.Drawing.IGraphics gs, byte[] rasterModeData, RectangleF rect, MessageModel.PrintheadData printheadData)
        {
            List<RectangleF> rs = new List<RectangleF>();

            int from = 0;
            int to;
            int jets = printheadData.Jets;
            // The data is read for printheadData.Jets entries, so it must hold at least that many
            // bytes.
            while (from < jets)
            {
                if (rasterModeData[from] == 0x00)
                {
                    to = from;
                    while (to < jets - 1 && rasterModeData[to + 1] == 0x00)
                    {
                        to++;
                    }

                    RectangleF r = rect;
                    r.Y = rect.Top + from * rect.Height / jets;
                    r.Height = (to - from + 1) * rect.Height / jets;

                    rs.Add(r);
                    // Setting from to the run's last jet and then incrementing it continues
                    // scanning just past the run, so each run is added once.
                    from = to;
                }

                from++;
            }

            if (rs.Count > 0)
            {
                // All runs are filled in one call with the raster-mode brush.
                gs.FillRectangles(MessageDrawingStyle.RasterModeBrush, rs.ToArray());
            }
        }

        /// <summary>
        /// Shades the overlay jets reported by the printhead type for this head's index. A value of
        /// zero or less draws nothing.
        /// </summary>
        private void ApplyOverlayDisplay(MindFusion.Drawing.IGraphics gs,RectangleF rect, MessageModel.PrintheadData printheadData)
        {
            PrintheadTypeModel printheadType = printheadData.Printhead.GetPrintheadType();
            int overlayDisplay = printheadType.GetOverlayDisplay(printheadData.Printhead.Index);
            if (!(overlayDisplay > 0)) return;

            int jets = printheadData.Jets;
            int jetsBase = printheadData.Printhead.Jets;
            // m is the first overlay jet within the head's own jet count. The band height is
            // divided by printheadData.Jets, which can differ from the head's jet count.
            int m = jetsBase - overlayDisplay;

            RectangleF r = rect;
            r.Y = rect.Top + m * rect.Height / jets;
            // Example: jets = 32, jetsBase = 32, overlay 4, band 64 high gives m = 28, Y = top+56
            // and height (32−28+1)×2 = 10. The bottom at top+66 passes the band, so the height is
            // clipped to 8.
            r.Height = (jetsBase - m + 1) * rect.Height / jets;
            if (r.Bottom > rect.Bottom) r.Height = rect.Bottom - r.Top;
            if (r.Height > 0)
            {
                gs.FillRectangle(MessageDrawingStyle.RasterModeBrush, r);
            }
        }

        #endregion messages objects

        #endregion Message

        #region creating content

        /// <summary>
        /// Draws the substrate node's printhead bands and jet shading, and the lock and
        /// verification overlays for element nodes.
        /// </summary>
        private void diagram_DrawNode(object sender, DrawNodeEventArgs e)
        {
            if (e.Node == _substrateNode)
            {
                Brush brush = null;
                // Drawing here is local to the node: X is shifted by −Left now, and Y by −Top
                // through substrateOffsetBase below. The band is shrunk by 0.75 on every side.
                float substrateOffsetBase = -_substrateNode.Bounds.Top;
                float marginLeft = -_substrateNode.Bounds.Left;
                RectangleF r = _substrateNode.Bounds;
                r.Offset(marginLeft, 0);
                r.Inflate(-0.75f, -0.75f);

                foreach (MessageModel.PrintheadData printheadData in _printheadDataList)
                {
                    // Each printhead's band spans ElementOffsetY to ElementOffsetY2 in document
                    // units, raised by 0.25.
                    r.Y = printheadData.ElementOffsetY + substrateOffsetBase - 0.25f;
                    r.Height = printheadData.ElementOffsetY2 - printheadData.ElementOffsetY;
                    // Copies of a head (IsCopyOfHead) get no band fill, grid or jet shading.
                    if (!printheadData.IsCopyOfHead)
                    {
                        // Bitmap substrates skip the band fill and grid, but raster-mode and
                        // overlay shading are still drawn.
                        if (!_substrate.IsBitmapSubstrate())
                        {
                            if (printheadData.Printhead.Printer.PrinterType.IsDODPrinter())
                            {
                                brush = MessageDrawingStyle.DODPrintheadBrush;
                            }
                            else
                            {
                                brush = MessageDrawingStyle.InkjetPrintheadBrush;
                            }
                            e.Graphics.FillRectangle(brush, r);

                            // The jet grid is drawn only for DOD printers with ShowGrid on. Lines
                            // are drawn at jet boundaries 1 to count−1, e.g. a jet height of 16
                            // gives 15 horizontal lines.
                            if (Host.Settings.ShowGrid && printheadData.Printhead.Printer.PrinterType.IsDODPrinter())
                            {
                                Pen pen = new Pen(Host.PaintTheme.WorkspaceGridColor, 0.25F);
                                try
                                {
                                    Size jetSize = printheadData.GetSubstrateJetSize();
                                    PointF p;
                                    for (int j = 1; j < jetSize.Height; j++)
                                    {
                                        // The jet boundary is converted to document coordinates,
                                        // then made local by subtracting the node's top (or left)
                                        // plus 0.5.
                                        p = this.PrintheadJetLocationToDocumentLocation(printheadData, new Point(0, j));
                                        p.Y -= (this._substrateNode.Bounds.Top + 0.5F);
                                        e.Graphics.DrawLine(pen, r.Left, p.Y, r.Right, p.Y);
                                    }
                                    for (int j = 1; j < jetSize.Width; j++)
                                    {
                                        p = this.PrintheadJetLocationToDocumentLocation(printheadData, new Point(j, 0));
                                        p.X -= (this._substrateNode.Bounds.Left + 0.5F);
                                        e.Graphics.DrawLine(pen, p.X, r.Top, p.X, r.Bottom);
                                    }
                                }
                                finally
                                {
                                    if (pen != null) pen.Dispose();
                                }
                            }
                        }
                        //-------------------------show raster mode jets
                        byte[] rasterModeData = printheadData.GetRasterModeData();
                        // Raster shading runs only when the head returns non-empty raster data.
                        if (rasterModeData != null && rasterModeData.Length > 0)
                        {
                            this.ApplyRasterModeData(e.Graphics, rasterModeData, r, printheadData);
                        }
                        //-------------------------show overlay display jets
                        this.ApplyOverlayDisplay(e.Graphics, r, printheadData);
                    }
                }
            }
            else if (e.Node is OrionElementNode)
            {
                ElementModel element = (e.Node as OrionElementNode).Element;
                // A locked element gets the lock icon at the node's top-left corner, and then the
                // whole node is filled with LockedElementBrush over it.
                if (element.Locked)
                {
                    Image img = ThisUtils.GetResourceImage(@"Lock");
                    try
                    {
                        if (img != null)
                        {
                            Size size = img.Size;
                            if (size.Width > e.Bounds.Width || size.Height > e.Bounds.Height)
                            {
                                // An icon that does not fit is drawn as a square of the node's
                                // smaller side, rounded up by adding 0.9: a 12.3 x 30 node draws a
                                // 13 x 13 icon, and a 12 x 30 node draws 12 x 12.
                                size.Width = size.Height = (int)(Math.Min(e.Bounds.Width, e.Bounds.Height) + 0.9f);
                                e.Graphics.DrawImage(img, 0, 0, size.Width, size.Height);
                            }
                            else
                            {
                                e.Graphics.DrawImage(img, 0, 0);
                            }
                        }
                        e.Graphics.FillRectangle(MessageDrawingStyle.LockedElementBrush, e.Bounds);
                    }
                    finally
                    {
                        // The resource image is obtained on every draw and disposed here, even if
                        // drawing throws.
                        if (img != null) img.Dispose();
                    }
                }
                // The verification icon is drawn for every element node, whether it is locked or
                // not.
                this.DrawSquidCheckIconOnElement(e.Graphics, element, e.Bounds, false, null);
            }
        }

        /// <summary>
        /// Picks the standard icon for SquidCheck, or the blue icon for external verification
        /// unless skipExternalVerification is set, and draws it at the bottom-right corner of
        /// bound. With no icon nothing is drawn.
        /// </summary>
        private void DrawSquidCheckIconOnElement(MindFusion.Drawing.IGraphics g, ElementModel element, RectangleF bound, bool skipExternalVerification, System.Drawing.Imaging.ImageAttributes ia)
        {
            string icon = null;
            if (element.SquidCheck)
            {
                icon = @"SquidCheckIcon";
            }
            else if (!skipExternalVerification &&
                element.ExternalVerification != ElementModel.ExternalVerificationEnum.None)
            {
                icon = @"SquidCheckIconBlue";
            }
            if (!string.IsNullOrEmpty(icon))
            {
                using (Bitmap img = ThisUtils.GetResourceImage(icon) as Bitmap)
                {
                    if (img != null)
                    {
                        // The scale ratio compares the icon with the element's size in dots times
                        // DotScale. It defaults to 0.75, becomes 1.0 if the icon exceeds 75% of
                        // that size in either dimension, and becomes 0.5 if the icon is under half
                        // of it in both. Example: a 40 x 20 element at DotScale 2 is 80 x 40, so a
                        // 32 x 32 icon is above 30 and gets ratio 1.0.
                        float ratio = 0.75f;
                        Size s = element.Bound.Size;
                        s.Width *= element.PrintheadData.DotScale;
                        s.Height *= element.PrintheadData.DotScale;
                        if (img.Width > s.Width * 0.75 || img.Height > s.Height * 0.75)
                        {
                            ratio = 1.0f;
                        }
                        else if (img.Width * 2 < s.Width && img.Height * 2 < s.Height)
                        {
                            ratio = 0.5f;
                        }
                        if (element.PrintheadData.DotScale > 1) ratio *= WORKSPACE_MARGIN_X;

                        // The icon's drawn size is its pixel size × screen dpi ÷ (printhead dpi ×
                        // ratio), so a smaller ratio draws a larger icon. With a 192 dpi head, a
                        // 96 dpi screen and a 32 px icon, ratio 1 gives 16 and ratio 0.5 gives 32.
                        // The horizontal dpi is used for both axes.
                        float dpiX = GetPrintheadDpiX(element.PrintheadData)*ratio;
                        float dpiY = dpiX;
                        img.SetResolution(dpiX, dpiY);
                        SizeF sf = new SizeF(
                            img.Width * Host.ScreenDpiX / dpiX,
                            img.Height * Host.ScreenDpiY / dpiY);
                        // Without ImageAttributes the float overload is used. With them, the
                        // Rectangle overload needs the position and size truncated to integers.
                        if (ia == null)
                        {
                            g.DrawImage(img,
                                bound.Right - sf.Width,
                                bound.Bottom - sf.Height,
                                sf.Width, sf.Height);
                        }
                        else
                        {
                            Rectangle r = new Rectangle(
                                (int)(bound.Right - sf.Width),
                                (int)(bound.Bottom - sf.Height),
                                (int)sf.Width, (int)sf.Height);
                            g.DrawImage(img, r, 0, 0, img.Width,
                              img.Height, GraphicsUnit.Pixel, ia);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds, validates, places and adds the node for one element. Pass null warnings to skip
        /// both the warning and the undo record.
        /// </summary>
        protected OrionElementNode CreateElementNode(ElementModel element, IList<string> warnings)
        {
            Point p0 = element.Location;
            // This subscription is removed in RemoveElementNode. A node created any other way
            // would leave the handler attached.
            element.ElementValidatingWarningAndErrorHandler += this.element_ElementValidatingWarningAndErrorHandler;
            OrionElementNode node = new OrionElementNode(this.diagram, element);
            // Assigning Location to itself passes it through the setter. Any change the setter
            // makes is detected by comparing the result with p0.
            element.Location = element.Location;
            if(p0!=element.Location && warnings!=null)
            {
                string msg = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_LOCATIONVALIDATED", string.Format("[{0}].[{1}]", element.PrintheadData.Printhead.DisplayName, element.Id), p0.X, p0.Y, element.Location.X, element.Location.Y);
                warnings.Add(msg);
                NorleRio.Orion.Utility.PropertyList oldList = new PropertyList();
                NorleRio.Orion.Utility.PropertyList newList = new PropertyList();
                // Only the coordinates that changed are recorded, e.g. (5,3) becoming (5,0) stores
                // only the Y Position.
                if (p0.X != element.Location.X)
                {
                    oldList.SetProperty("X Position", p0.X);
                    newList.SetProperty("X Position", element.Location.X);
                }
                if (p0.Y != element.Location.Y)
                {
                    oldList.SetProperty("Y Position", p0.Y);
                    newList.SetProperty("Y Position", element.Location.Y);
                }
                // The adjustment is stored as a Location action with the old and new values as
                // XML, so the user can undo it.
                ActionItem action = new NorleRio.Orion.Model.ActionItem(NorleRio.Orion.Model.ActionTypeEnum.Location, element, oldList.SaveXml(), newList.SaveXml(), element.PrintheadData);
                this._undoManager.AddAction(action);
            }
            
            node.LayerIndex = LAYERINDEX_ELEMENT;
            // A negative ZIndex falls back to ZINDEX_ELEMENT. Otherwise the element's ZIndex is
            // offset by ZINDEX_ELEMENT_BOTTOM.
            if (element.ZIndex < 0) node.ZIndex = ZINDEX_ELEMENT;
            else node.ZIndex = element.ZIndex + ZINDEX_ELEMENT_BOTTOM;//to show handles on top, don't set zindex to which bellow zero


            // Element locations are in jets, so they are converted to document coordinates before
            // the node is moved.
            PointF p = this.PrintheadJetLocationToDocumentLocation(element.PrintheadData, element.Location);
            node.Move(p.X, p.Y);
            // Handles are set before the node joins the diagram; the node only gets them there if
            // its Parent is already the diagram.
            this.UpdateElementNodeHandlersStatus(node);

            this.diagram.Nodes.Add(node);
            return node;
        }

        #endregion creating content

        #region element node operation

        /// <summary>
        /// Scans every diagram item, not only nodes, and returns a new list on each call.
        /// </summary>
        protected List<OrionElementNode> GetElementNodes()
        {
            List<OrionElementNode> nodes = new List<OrionElementNode>();
            foreach (DiagramItem item in diagram.Items)
            {
                if (item is OrionElementNode) nodes.Add(item as OrionElementNode);
            }
            return nodes;
        }

        protected List<OrionElementNode> GetElementNodes(PrintheadModel printhead)
        {
            List<OrionElementNode> nodes = new List<OrionElementNode>();
            // A printhead with no matching PrintheadData yields an empty list. Matching is by
            // reference to the same PrintheadData object.
            MessageModel.PrintheadData printheadData = this.GetPrintheadData(printhead);
            if (printheadData != null)
            {
                foreach (DiagramItem item in diagram.Items)
                {
                    if (item is OrionElementNode)
                    {
                        OrionElementNode node = item as OrionElementNode;
                        if (node.Element.PrintheadData == printheadData) nodes.Add(node);
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Linear search over the diagram's nodes that returns the first node holding this exact
        /// element, or null. Each call costs one pass, and the update methods call it inside loops.
        /// </summary>
        public OrionElementNode GetElementNode(ElementModel element)
        {
            foreach (DiagramNode n in diagram.Nodes)
            {
                if (n is OrionElementNode)
                {
                    OrionElementNode node = n as OrionElementNode;
                    if (node.Element == element)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        //-----------------------------

        protected bool RemoveElementNode(ElementModel element)
        {
            // Returns false when the element has no node in the diagram.
            OrionElementNode node = this.GetElementNode(element);
            if (node != null)
            {
                this.RemoveElementNode(node);
                return true;
            }
            else return false;
        }

        protected void RemoveElementNode(OrionElementNode node)
        {
            if (node != null)
            {
                // The handler is detached before Element is cleared, since the element can no
                // longer be reached from the node afterwards.
                node.Element.ElementValidatingWarningAndErrorHandler -= this.element_ElementValidatingWarningAndErrorHandler;
                node.Element = null;
                diagram.Nodes.Remove(node);
            }
        }

        protected void UpdateAllDatetimeElementNodes()
        {
            List<ElementModel> elements = new List<ElementModel>();
            foreach (DiagramNode n in diagram.Nodes)
            {
                if (n is OrionElementNode)
                {
                    ElementModel element = (n as OrionElementNode).Element;
                    // Only datetime and shift elements are checked. The cast assumes both types
                    // derive from TextElementModel.
                    if (element is DatetimeElementModel || element is ShiftElementModel)
                    {
                        TextElementModel e = element as TextElementModel;
                        if (e.IsDisplayDataChanged(Host.Settings.ElementDisplayFormat))
                        {
                            elements.Add(element);
                        }
                    }
                }
            }
            this.UpdateImageForElementList(elements);
        }

        protected void UpdateAllGraphicElementNodes()
        {
            List<ElementModel> elements = new List<ElementModel>();
            foreach (DiagramNode n in diagram.Nodes)
            {
                if (n is OrionElementNode)
                {
                    ElementModel element = (n as OrionElementNode).Element;
                    if (element is GraphicElementModel)
                    {
                        elements.Add(element);
                    }
                }
            }
            this.UpdateImageForElementList(elements);
        }

        protected void UpdateAllQRCodeDataMatrixNodes()
        {
            List<ElementModel> elements = new List<ElementModel>();
            foreach (DiagramNode n in diagram.Nodes)
            {
                if (n is OrionElementNode)
                {
                    ElementModel element = (n as OrionElementNode).Element;
                    if (element is BarcodeElementModel)
                    {
                        // Only square 2D barcodes are affected. Each is flagged to force an image
                        // rebuild before it is collected, so UpdateImageForElementList rebuilds
                        // it.
                        if (BarcodeNeoDynamicHelper.IsSquare2DBarcode((element as BarcodeElementModel).BarcodeSymbology))
                        {
                            (n as OrionElementNode).SetToForceUpdateElementImage();
                            elements.Add(element);
                        }
                    }
                }
            }
            this.UpdateImageForElementList(elements);
        }

        /// <summary>
        /// Orders the nodes to refresh by walking, level by level, the elements returned by
        /// GetReferencedElementList. A node reached again is moved to the end of the list and not
        /// expanded a second time, so the walk ends even when references form a loop, and each node
        /// is updated once.
        /// </summary>
        private void UpdateImageForElementList(IList<ElementModel> elements)
        {
            // The caller's list is copied because currentLevel is consumed level by level below.
            List<ElementModel> currentLevel = new List<ElementModel>();
            currentLevel.AddRange(elements);
            List<OrionElementNode> nodes = new List<OrionElementNode>();
            foreach (ElementModel element in currentLevel)
            {
                OrionElementNode node = this.GetElementNode(element);
                // The starting nodes are deduplicated; elements without a node are left out.
                if(node!=null && nodes.IndexOf(node)<0) nodes.Add(node);
            }
            List<ElementModel> nextLevel = new List<ElementModel>();
            while(currentLevel.Count>0)
            {
                nextLevel.Clear();
                foreach (ElementModel levelElement in currentLevel)
                {
                    List<ElementModel> refElements = levelElement.PrintheadData.GetReferencedElementList(levelElement);
                    foreach (ElementModel element in refElements)
                    {
                        OrionElementNode node = this.GetElementNode(element);
                        // Example: the start order is [B, A] and A's list returns B. B is moved
                        // behind A, giving [A, B], and B is not added to the next level.
                        if (nodes.IndexOf(node) >= 0)
                        {
                            nodes.Remove(node);
                        }
                        else
                        {
                            nextLevel.Add(element);
                        }
                        nodes.Add(node);
                    }
                }
                currentLevel.Clear();
                currentLevel.AddRange(nextLevel);
            }

            foreach (OrionElementNode node in nodes)
            {
                // Each collected node is updated once, in the final order.
                node.UpdateElementImage(null, true);
            }
        }

        protected void ForceUpdateElementNode(OrionElementNode elementNode)
        {
            ElementModel element = elementNode.Element;
            // The location is read before the forced image rebuild and assigned back after it,
            // then the node is moved to that point in document coordinates.
            Point p = element.Location;
            elementNode.SetToForceUpdateElementImage();
            elementNode.UpdateElementImage(null, true);
            element.Location = p;//to make sure node's location and element's location are the same
            PointF p2 = PrintheadJetLocationToDocumentLocation(element.PrintheadData, element.Location);
            elementNode.Move(p2.X, p2.Y);
        }

        protected void UpdateAllElementNodes(bool skipEmptyTooltipElement)
        {
            foreach (DiagramNode n in diagram.Nodes)
            {
                OrionElementNode node = n as OrionElementNode;
                if (node != null)
                {
                    // When skipping, only nodes whose ToolTip is not exactly string.Empty are
                    // updated; a null ToolTip still counts as non-empty.
                    if (!skipEmptyTooltipElement || n.ToolTip != string.Empty)
                    {
                        this.ForceUpdateElementNode(node);
                    }
                }
            }
        }

        public void UpdateAllElementNodesInPrinthead(MessageModel.PrintheadData printheadData)
        {
            foreach (DiagramNode n in diagram.Nodes)
            {
                OrionElementNode node = n as OrionElementNode;
                if (node != null)
                {
                    // Matches by reference to the same PrintheadData object.
                    if (node.Element.PrintheadData == printheadData)
                    {
                        this.ForceUpdateElementNode(node);
                    }
                }
            }
        }

        public void UpdateAllDBElementNodesInPrinthead(MessageModel.PrintheadData printheadData)
        {
            List<ElementModel> elements = new List<ElementModel>();
            foreach (DiagramNode n in diagram.Nodes)
            {
                OrionElementNode node = n as OrionElementNode;
                if (node != null && node.Element.PrintheadData == printheadData)
                {
                    ElementModel element = node.Element;
                    // Selects database fields and elements with a DoNotPrintCondition. The
                    // recursive reference lists of these are then appended, each element once,
                    // after the selected ones.
                    if (element.ElementType == ElementTypeEnum.DatabaseField ||
                        !string.IsNullOrEmpty(element.DoNotPrintCondition)) elements.Add(element);
                }
            }
            List<ElementModel> elementsToUpdate = new List<ElementModel>();
            elementsToUpdate.AddRange(elements);
            foreach (ElementModel element in elements)
            {
                foreach (ElementModel e in printheadData.GetRecursivedReferenceElementList(element))
                {
                    if (!elementsToUpdate.Contains(e)) elementsToUpdate.Add(e);
                }
            }
            foreach (ElementModel element in elementsToUpdate)
            {
                // Each element in elementsToUpdate is looked up again by its node before the
                // forced update.
                this.ForceUpdateElementNode(this.GetElementNode(element));
            }
        }

        public void UpdateAllElementNodesLocation(MessageModel.PrintheadData printheadData)
        {
            foreach (DiagramNode n in diagram.Nodes)
            {
                OrionElementNode node = n as OrionElementNode;
                if (node != null)
                {
                    // A null printheadData updates every element node.
                    if (printheadData == null || node.Element.PrintheadData == printheadData)
                    {
                        // Self-assignment runs the location through the setter again before the
                        // node is moved to match it.
                        node.Element.Location = node.Element.Location;
                        this.RepositionElementNode(node);
                    }
                }
            }
        }

        private void UpdateElementNodeJetLocation(OrionElementNode elementNode, Point location)
        {
            ElementModel element = elementNode.Element;
            // The jet location is set on the model first; the node is then positioned from the
            // model, not the other way round.
            element.Location = location;
            this.RepositionElementNode(elementNode);
        }

        protected void RepositionElementNode(OrionElementNode elementNode)
        {
            ElementModel element = elementNode.Element;
            PointF p = this.PrintheadJetLocationToDocumentLocation(element.PrintheadData, element.Location);
            elementNode.Move(p.X, p.Y);
            // Every reposition raises the selection-changed notification, so
            // UpdateAllElementNodesLocation raises one for each node it moves.
            this.NotifySelectionChangedEventHandler(this, true);
        }

        protected void RemoveAllElementNodes()
        {
            // A null printhead means the nodes of all printheads are removed.
            RemoveElementNodesForPrinthead(null);
        }
        #endregion element node operation
    }
}
