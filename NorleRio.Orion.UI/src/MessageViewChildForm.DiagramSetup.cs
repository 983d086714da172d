/*
 * Builds and paints the diagram used to edit a message laid out on a substrate with printheads.
 * SetupDiagramProperties sets the diagram, view and ruler options and hooks the foreground
 * painter. CreateSubstrate, CreatePhotocell and CreatePrintheads build the substrate node, the
 * photocell arrow, the printhead nodes, the guide lines and the lane rows from _substrate and
 * _message, and each reuses or clears what an earlier call added so the layout can be rebuilt. At
 * paint time diagram_DrawForeground overlays element info labels, a faded grayscale copy of
 * another head's elements for heads flagged as copies, and the photocell (Width2) line.
 * Copy-of-head drawing reaches across forms: it gets the source head's view through the parent
 * MessageEditorForm and reads that view's substrate bounds and element nodes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.VisualBasic;
using C1.Win.C1Ribbon;

using MindFusion.Diagramming;
using MindFusion.Drawing;
using MindFusion.Diagramming.Lanes;
using MindFusion.Diagramming.WinForms;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        /// <summary>
        /// Applies the fixed diagram, view and ruler settings and attaches the paint, mouse-wheel
        /// and ruler handlers; the other methods in this file then add nodes to the configured
        /// diagram.
        /// </summary>
        protected void SetupDiagramProperties()
        {
            // setup diagram
            AeroEffect overlayEffect = new AeroEffect() {
                Opacity = WORKSPACE_MARGIN_X
            };
            // The effect list is cleared before the overlay is added, so calling this setup again
            // leaves one effect rather than a growing stack.
            diagram.NodeEffects.Clear();
            diagram.NodeEffects.Add(overlayEffect);
            diagram.EnableShadowEffects = false;

            // The diagram's built-in undo is turned off; edits are recorded through the form's own
            // _undoManager, which is handed to the custom behavior below.
            diagram.UndoManager.UndoEnabled = false;
            diagram.SelectionOnTop = false;
            diagram.AutoResize = AutoResize.AllDirections;
            diagram.MeasureUnit = MessageViewChildForm.EditorMeasureUnit;
            diagram.ShowGrid = Host.Settings.ShowGrid;
            diagram.GridStyle = GridStyle.Lines;
            diagram.AlignToGrid = false;
            diagram.AutoAlignNodes = false;
            diagram.AllowSelfLoops = false;
            diagram.AdjustmentHandlesSize = (float) Host.PaintTheme.AdjustmentHandleSize;
            diagram.EnableLanes = true;
            diagram.ShadowsStyle = ShadowsStyle.ZOrder;
            diagram.DefaultShape = Shape.FromId("Rectangle");
            diagram.MinimumNodeSize = new SizeF(0.1f, 0.1f);

            // This must be called before the printheads are placed and after substrate has been created.
            SetupDiagramProperties_UpdatePaintTheme();

            // AllowDrop on the view is what lets a dragged item be dropped onto the diagram to
            // create an element.
            diagramView.AllowDrop = true; // used in drag-drop to create element
            diagramView.ShowToolTips = true;
            diagramView.ToolTipControl.IsBalloon = false;
            diagramView.ToolTipControl.AutoPopDelay = 10000; // 10 seconds
            diagramView.RightButtonActions = MouseButtonActions.None;
            diagramView.DelKeyAction = DelKeyAction.DeleteSelectedItems;
            // Behavior.Custom makes the view use the CustomBehavior object assigned on the next
            // line instead of a built-in mouse behavior.
            diagramView.Behavior = Behavior.Custom;
            diagramView.CustomBehavior = new ControlToCopyBehavior(diagramView, _undoManager, this);
            diagramView.MouseWheel += new MouseEventHandler(diagramView_MouseWheel);
            diagram.DrawForeground += new EventHandler<DiagramEventArgs>(diagram_DrawForeground);
            // On a tablet PC the touch threshold is raised to 5, so a small finger jitter is not
            // taken as a drag.
            if (Host.IsTabletPC) diagram.TouchThreshold = 5;

            // Guide must be disabled because there's no interface for it.
            ruler.EnableGuides = false;
            // The ruler always shows inches, whatever unit the diagram itself measures in.
            ruler.Unit = MessageViewChildForm.InchMeasureUnit;
            // When printheads sit on the right the ruler's X axis is negated, so its numbers
            // follow the print direction from that side.
            if (IsPrintheadOnRight()) ruler.NegatedX = true;
            else ruler.NegatedX = false;
            // Attaches the drag, double-click and hover handlers to the ruler and, recursively, to
            // its child controls.
            HandleEventHandlerForRuler(ruler, true);
        }

        /// <summary>
        /// Paints over the diagram after the nodes, in three independent passes: element info
        /// labels (only when the setting is on), a copy of another head for each head flagged as a
        /// copy, and the photocell line when Width2 is positive.
        /// </summary>
        private void diagram_DrawForeground(object sender, DiagramEventArgs e)
        {

            // Draw Message Element Info

            bool showElementInfo = Host.Settings.ShowDynaElementInfo;
            // The node list is fetched before the setting is checked, so it is read on every paint
            // even when labels are hidden.
            IList<OrionElementNode> elementNodes = GetElementNodes(); // Dyna Message Info

            if (showElementInfo)
            {
                // The 7-point Arial font is created once per paint and disposed after the loop,
                // not once per node.
                using (Font infoFont = new Font("Arial", 7.0f))
                {

                    foreach (OrionElementNode node in elementNodes)
                    {
                        String fieldText; // text for this field

                        ElementModel element = node.Element;
                        ElementTypeEnum elementType = element.ElementType;
                        // Label text depends on element type: a database field shows its field
                        // name, user data shows its prompt, and auto data shows a resource label
                        // plus index and length, e.g. index 5 and length 12 give "... #05: 12".
                        // Other types get null and draw nothing.
                        if (elementType == ElementTypeEnum.DatabaseField)
                            fieldText = element.DatabaseField;
                        else if (elementType == ElementTypeEnum.UserData)
                            fieldText = element.UserDataPrompt;
                        else if (elementType == ElementTypeEnum.AutoData)
                            fieldText = ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_AUTODATA")
                                      + " #" + element.AutoDataIndex.ToString("00")
                                      + ": " + element.AutoDataLength;
                        else
                            fieldText = null;

                        // Empty or null text skips the label entirely, so a database field with no
                        // name shows no box.
                        if (!String.IsNullOrEmpty(fieldText))
                        {
                            SizeF titleSize = e.Graphics.MeasureString(fieldText, infoFont);
                            int fieldSpacer = 1; // 1 pixel spacer

                            // The label box sits 2 units below the node's bottom edge,
                            // left-aligned with the node, and is exactly as large as the measured
                            // text.
                            RectangleF fieldRect = new RectangleF(
                                node.Bounds.Left,
                                node.Bounds.Bottom + (2), // use pixel, 2 pixels spacer
                                titleSize.Width,
                                titleSize.Height);

                            // The background is the element's display fore color at alpha 144 of
                            // 255, so the node beneath stays partly visible.
                            Color bgcolor = Color.FromArgb(144, element.GetDisplayForeColor());

                            using (System.Drawing.SolidBrush bgbrush = new System.Drawing.SolidBrush(bgcolor))
                            {
                                e.Graphics.FillRectangle(bgbrush, fieldRect);
                            }

                            // Text is drawn 1 unit in from the box's top-left corner, inside the
                            // filled background.
                            e.Graphics.DrawString(fieldText, infoFont, Brushes.WhiteSmoke, fieldRect.Left + fieldSpacer, fieldRect.Top + fieldSpacer);
                        }
                    } // for each Orion Element (Node)
                }
            }

            // Draw Copy of Head

            for (int i = 0; i < _substrate.Printheads.Count; i++)
            {
                // Every head flagged IsCopyOfHead gets its copy overlay, in the order the heads
                // appear on the substrate.
                PrintheadModel head = _substrate.Printheads[i];
                MessageModel.PrintheadData printheadData = GetPrintheadData(head);
                if (printheadData.IsCopyOfHead)
                {
                    DrawCopyOfHead(e.Graphics, printheadData);
                }
            }

            // Draw Photocell Location (Width2)

            if (_substrate.Width2 > 0)
            {
                // The photocell line is placed Width2 multiplied by ScreenDpiX to the left of the
                // substrate's right edge; e.g. Width2 = 2 and ScreenDpiX = 96 put it 192 units
                // from that edge.
                PointF x2Top = new PointF(
                    _substrateNode.Bounds.Right - (float)(_substrate.Width2 * Host.ScreenDpiX),
                    _substrateNode.Bounds.Top + 1);
                // The line is inset 1 unit from the substrate's top and bottom so it stays inside
                // the substrate outline.
                PointF x2Bottom = new PointF(
                    x2Top.X,
                    _substrateNode.Bounds.Bottom - 1);

                // A 4-wide red pen at alpha 80 keeps the marker translucent over the elements it
                // crosses.
                using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(80, Color.Red), 4))
                {
                    e.Graphics.DrawLine(pen, x2Top, x2Bottom);
                }
            }
        }

        /// <summary>
        /// Builds the copy-offset caption from CopyOffset, which the conversions treat as inches,
        /// in the user's unit plus the offset in dots. E.g. 1.5 in with DpiX 300 gives 3.81 cm,
        /// 38.1 mm or 1.5 in, and 450 dots.
        /// </summary>
        public string GetCopyOffsetString(MessageModel.PrintheadData printheadData)
        {
            string offsetText = String.Empty;
            MeasureUnitEnum measureUnit = Host.Settings.MeasureUnit;
            if( measureUnit == MeasureUnitEnum.Centimeters ) {
                offsetText = ThisUtils.GetResourceString( "MEASUREMENT_VALUE_CM" 
                                                            , Math.Round(printheadData.CopyOffset * 2.54f, 2) 
                                                            );
            } else if( measureUnit == MeasureUnitEnum.Millimeters ) {
                offsetText = ThisUtils.GetResourceString( "MEASUREMENT_VALUE_MM" 
                                                            , Math.Round(printheadData.CopyOffset * 25.4f, 1) 
                                                            );
            } else {
                offsetText = ThisUtils.GetResourceString( "MEASUREMENT_VALUE_INCH" 
                                                            , Math.Round(printheadData.CopyOffset, 2) 
                                                            );
            }

            // The dot count is rounded to the nearest whole dot: 1.5 × 300 = 450, and 1.502 × 300
            // = 450.6 becomes 451.
            int offset = (int)Math.Round(printheadData.CopyOffset * printheadData.DpiX, 0);

            return ThisUtils.GetResourceString( "MESSAGEVIEWCHILDFORM_COPYOFFSET"
                                                , offsetText
                                                , offset );
        }


        /// <summary>
        /// Expects the parent form to be a MessageEditorForm, which maps a printhead to the view
        /// that edits it.
        /// </summary>
        private MessageViewChildForm GetMessageView(PrintheadModel printhead)
        {
            MessageEditorForm form = ParentForm as MessageEditorForm;
            return form.GetMessageView(printhead);
        }

        /// <summary>
        /// Finds the first head in the same printer data that copies this head's index and
        /// invalidates that head's view, so its copy overlay repaints with this head's current
        /// content.
        /// </summary>
        private void RefreshCopyOfHead(MessageModel.PrintheadData printheadData)
        {
            MessageModel.PrintheadData copyOfPrintheadData = null;
            foreach (MessageModel.PrintheadData otherPrintheadData in printheadData.PrinterData.PrintheadData)
            {
                // The match is made on the head index stored in CopyOfHead, and only heads flagged
                // IsCopyOfHead count; the loop stops at the first match.
                if (otherPrintheadData.IsCopyOfHead && otherPrintheadData.CopyOfHead == printheadData.Printhead.Index)
                {
                    copyOfPrintheadData = otherPrintheadData;
                    break;
                }
            }

            // When no head copies this one, nothing is repainted.
            if (copyOfPrintheadData != null)
            {
                MessageViewChildForm form = GetMessageView(copyOfPrintheadData.Printhead);
                form.diagramView.Invalidate();
            }
        }

        /// <summary>
        /// Draws, inside this view, a faded grayscale replica of the source head's visible
        /// elements, shifted right by the copy offset, with boundary lines and a centered caption
        /// giving the source head and the offset.
        /// </summary>
        private void DrawCopyOfHead(MindFusion.Drawing.IGraphics g, MessageModel.PrintheadData printheadData)
        {
            if (!printheadData.IsCopyOfHead) return;

            PrintheadModel printhead = printheadData.Printhead;
            // Without a source head nothing is drawn; this guard and the flag check above both
            // return before any painting.
            MessageModel.PrintheadData sourcePrintHeadData = _message.GetCopyOfHeadSourcePrintheadData(printhead);
            if (sourcePrintHeadData == null) return;

            MessageViewChildForm form = GetMessageView(sourcePrintHeadData.Printhead);

            // The rectangle keeps this substrate's X and the source substrate's width. Its Y is
            // the head's ElementOffsetY measured from this substrate's top, raised 0.25, and its
            // height is the head's element band (ElementOffsetY2 minus ElementOffsetY).
            float relativeTopOffset = -_substrateNode.Bounds.Top;
            RectangleF rectCopyOf = _substrateNode.Bounds;
            rectCopyOf.Y = printheadData.ElementOffsetY + relativeTopOffset - 0.25f;
            rectCopyOf.Width = form._substrateNode.Bounds.Width;
            rectCopyOf.Height = (float)(printheadData.ElementOffsetY2 - printheadData.ElementOffsetY);
            // The copy offset is turned into whole dots using this head's DpiX, then into document
            // units, so the shift follows this head's resolution.
            Size offset = new Size((int)Math.Round(printheadData.CopyOffset * printheadData.DpiX), 0);

            SizeF size = PrintheadJetSizeToDocumentSize(printheadData, offset);

            rectCopyOf.Offset(size.Width, 0);

            // The two IndianRed edge lines are drawn only when the copy is actually shifted; with
            // a zero offset the copy lines up with the substrate and no edges are marked.
            if (offset.Width != 0)
            {
                using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.IndianRed, 2))
                {
                    g.DrawLine(pen, rectCopyOf.Left, rectCopyOf.Top, rectCopyOf.Left, rectCopyOf.Bottom);
                    g.DrawLine(pen, rectCopyOf.Right, rectCopyOf.Top, rectCopyOf.Right, rectCopyOf.Bottom);
                }
            }
            
            // create the background
            g.FillRectangle(MessageDrawingStyle.RasterModeBrush, rectCopyOf);

            // The first three rows hold the usual luminance weights (0.3 red, 0.59 green, 0.11
            // blue) in every output channel, which turns colors into gray; the fourth row scales
            // alpha to 0.3 so the copy looks faded.
            ColorMatrix cm = new ColorMatrix(new float[][] {
                new float[] { 0.3f , 0.3f, 0.3f, 0, 0 },
                new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
                new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
                new float[] { 0, 0, 0, 0.3f, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });
            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(cm);

            // Elements come from the source head's view, but each location is mapped with this
            // head's printhead data, so a source element lands where the same jet position falls
            // on this head.
            List<OrionElementNode> elementNodes = form.GetElementNodes(sourcePrintHeadData.Printhead);
            foreach (OrionElementNode elementNode in elementNodes)
            {
                if (elementNode.Visible)
                {
                    PointF loc = PrintheadJetLocationToDocumentLocation(printheadData, elementNode.Element.Location);
                    loc.X += size.Width; // offset

                    Image image = elementNode.Image;
                    if (image != null)
                    {
                        // The destination keeps the element's on-screen size from GetBounds; all
                        // four values are truncated to whole units.
                        RectangleF b = elementNode.GetBounds();
                        Rectangle destRect = new Rectangle(
                            (int)loc.X,
                            (int)loc.Y,
                            (int)b.Width,
                            (int)b.Height);
                            
                        // The whole source image is stretched into the destination rectangle,
                        // drawn through the grayscale and alpha attributes.
                        g.DrawImage(
                            elementNode.Image,
                            destRect,
                            0, 0, image.Width, image.Height,
                            GraphicsUnit.Pixel,
                            ia);

                        // Draw SquidCheck Icon if option is set
                        if (printheadData.CopySquidCheck && elementNode.Element is BarcodeElementModel)
                        {
                            b = (RectangleF)destRect;
                            DrawSquidCheckIconOnElement( g, elementNode.Element, b, true, ia );
                        }
                    }
                }
            }
            
            
            string copyOfMessage = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_COPYOFHEAD", printheadData.CopyOfHead) + Environment.NewLine +
                GetCopyOffsetString(printheadData);
            // Font size is at least 24 and grows with the band: a 300-high rectangle gives size
            // 50, a 90-high one stays at 24.
            using (Font font = new Font(MessageDrawingStyle.BigTitleFont.FontFamily, Math.Max(24, rectCopyOf.Height / 6)))
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                // Shrinks the rectangle vertically around its center to two font lines: with
                // height 300 and font height 60 it inflates by -90 on each side, leaving 120 for
                // the two caption lines.
                rectCopyOf.Inflate(0, -(rectCopyOf.Height - (font.Height * 2)) / 2);
                g.DrawString(copyOfMessage, font, Brushes.Black, rectCopyOf, sf);
                // The text is drawn black first, then again in WhiteSmoke one unit up and left,
                // giving a drop shadow that stays readable on light and dark content.
                rectCopyOf.Offset(-1, -1);
                g.DrawString(copyOfMessage, font, Brushes.WhiteSmoke, rectCopyOf, sf);
            }
        }

        /// <summary>
        /// Adds or removes the drag-over, double-click and hover handlers on a control and all of
        /// its children, recursively; the same flag must be passed to undo an earlier attach.
        /// </summary>
        protected void HandleEventHandlerForRuler(Control control, bool attachHandler)
        {
            // A DiagramView or ScrollBar is skipped together with everything under it, because the
            // return comes before the recursion.
            if( (control is DiagramView) || (control is ScrollBar) ) return;

            // AllowDrop is set even when detaching, so a detached control still accepts drops but
            // has no DragOver handler.
            control.AllowDrop = true;

            if( attachHandler ) {
                control.DragOver += new DragEventHandler(diagramView_DragOver);
                control.DoubleClick += new EventHandler(ruler_DoubleClick);
                control.MouseHover += new EventHandler(ruler_MouseHover);
            } else {
                control.DragOver -= new DragEventHandler(diagramView_DragOver);
                control.DoubleClick -= new EventHandler(ruler_DoubleClick);
                control.MouseHover -= new EventHandler(ruler_MouseHover);
            }

            foreach( Control subControl in control.Controls ) {
                HandleEventHandlerForRuler(subControl, attachHandler);
            }
        }

        /// <summary>
        /// Creates the substrate node on the first call and reuses it after that; each call resets
        /// its bounds, image, handles and constraints from the current _substrate.
        /// </summary>
        protected void CreateSubstrate()
        {
            // The layer, z-order and mirroring settings are applied only when the node is first
            // created.
            if (_substrateNode == null)
            {
                _substrateNode = new ShapeNode(diagram);
                _substrateNode.LayerIndex = (int) OrionDiagramLayerIndex.Base;
                _substrateNode.ZIndex = (int) OrionDiagramZIndex.SubstrateZIndex; // make sure nothing covers the substrate
                _substrateNode.Constraints.DisableMirroring = true;
            }
            
            _substrateNode.Bounds = GetSubstrateBounds();

            // Any image from a previous call is released before the substrate is redrawn,
            // whichever branch runs next.
            OrionElementNode.DisposeShapeNodeImage(_substrateNode);

            // Show substrate bitmap in editor if substrate type is bitmap
            if (_substrate.IsBitmapSubstrate())
            {
                string fullPathSubstrateBmpFile = _message.GetMessageGraphicFile(_substrate.SubstrateBmpFileName);
                // Redraw the bitmap substrate if setting is change
                // Well, always reload the bitmap substrate
                    Bitmap srcImage = null;

                    // Any load failure, including a missing file, ends in the catch, which shows
                    // one error naming the file and the reason; the node is then left without a
                    // new image.
                    try
                    {
                        // A missing file is turned into an exception so it reaches the same error
                        // dialog as a load failure.
                        if (!System.IO.File.Exists(fullPathSubstrateBmpFile)) throw new Exception(ThisUtils.GetResourceString("GLOBAL_FILENOTFOUND"));

                        using (Image image = MonoBitmapDotMatrixHelper.LoadGraphicFile(fullPathSubstrateBmpFile))
                        {
                            // The loaded image is copied into a new Bitmap so the copy outlives
                            // the disposed source image.
                            srcImage = new Bitmap(image);
                        }

                        if (_substrate.SubstrateBmpTransparency)
                        {
                            // The tolerance is stored as a percentage and passed as a fraction,
                            // e.g. 25 becomes 0.25.
                            MonoBitmapDotMatrixHelper.MakeBitmapTransparent(srcImage, _substrate.SubstrateBmpTransparencyColor, _substrate.SubstrateBmpTransparencyTollerance / 100f);
                        }

                        // Resolution is set to pixels per substrate unit in each axis, e.g. 1200
                        // pixels over a width of 4 gives 300, so the image spans the substrate
                        // exactly.
                        srcImage.SetResolution((float)(srcImage.Width / _substrate.Width), (float)(srcImage.Height / _substrate.Height));

                        ((ShapeNode)_substrateNode).Image = srcImage;
                        _substrateNode.Transparent = true;
                        // The node now owns the bitmap; clearing the local stops the catch block
                        // from disposing an image that is already in use.
                        srcImage = null;

                    }
                    catch (Exception ex)
                    {
                        // Only a bitmap not yet handed to the node is disposed here.
                        if (srcImage != null) srcImage.Dispose();

                        GeneralUtility.ShowError(this, 
                            ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_ERROR_SUBSTRATEBMP", fullPathSubstrateBmpFile, ex.Message)
                            );
                    }
                _substrateNode.CustomDraw = CustomDraw.None;
                _substrateNode.EnabledHandles = AdjustmentHandles.None;
                _substrateNode.HandlesStyle = HandlesStyle.SquareHandles;
            }
            else
            {
                // Set substrate properties
                _substrateNode.Brush = new MindFusion.Drawing.SolidBrush(Host.PaintTheme.SubstrateSurfaceColor);
                // Polish: Disable RQM (Resize in Quadrant Mode)
                if (IsPrintheadOnRight()) _substrateNode.EnabledHandles = AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.ResizeBottomLeft | AdjustmentHandles.ResizeBottomCenter | AdjustmentHandles.ResizeTopCenter;
                else _substrateNode.EnabledHandles = AdjustmentHandles.ResizeTopRight | AdjustmentHandles.ResizeMiddleRight | AdjustmentHandles.ResizeBottomRight | AdjustmentHandles.ResizeBottomCenter | AdjustmentHandles.ResizeTopCenter;
                _substrateNode.CustomDraw = CustomDraw.Additional; // Fix: color bleeding on edge in Draft Mode
                _substrateNode.Transparent = false;
                _substrateNode.HandlesStyle = HandlesStyle.Custom;
                
            }

            _substrateNode.CustomDraw = CustomDraw.Additional;
            // The minimum width is WORKSPACE_SUBSTRATE_MINWIDTH multiplied by ScreenDpiX, and the
            // minimum height is 1 unit.
            _substrateNode.Constraints.MinWidth = WORKSPACE_SUBSTRATE_MINWIDTH * Host.ScreenDpiX;
            _substrateNode.Constraints.MinHeight = 1;

            Layer layer = new Layer();
            // The node is added only if it is not already present, because later calls reuse the
            // same node.
            if( diagram.Nodes.IndexOf(_substrateNode) < 0 ) {
                diagram.Nodes.Add(_substrateNode);
            }
        }

        /// <summary>
        /// Creates the locked, non-printing photocell arrow once, then on every call moves it to a
        /// spot set by the substrate's element Y offset.
        /// </summary>
        protected void CreatePhotocell()
        {
            if (_photocellNode == null)
            {
                _photocellNode = new ShapeNode(diagram);

                _photocellNode.Locked = true;
                _photocellNode.Visible = true;
                _photocellNode.LayerIndex = (int) OrionDiagramLayerIndex.Base;
                _photocellNode.ZIndex = (int) OrionDiagramZIndex.PrintheadLineZIndex;
                _photocellNode.Printable = false;

                // The arrow is a new Bitmap built from the host's system image.
                Bitmap srcImage = new Bitmap(Host.GetSystemImage(SystemImageEnum.Other_Arrow));
                // Setting the resolution equal to the pixel size makes the image measure one inch
                // each way, so ResizeToFitImage gives a node one inch square.
                srcImage.SetResolution(srcImage.Width / 1f, srcImage.Height / 1f);
                OrionElementNode.DisposeShapeNodeImage(_photocellNode);
                _photocellNode.Image = srcImage;
                _photocellNode.Transparent = true;
                _photocellNode.ImageAlign = ImageAlign.Center;
                _photocellNode.ResizeToFitImage();
            }

            // The arrow sits half an inch left of the origin and (2.5 + ElementYOffset) inches
            // above it; e.g. ElementYOffset 0.5 and ScreenDpiY 96 give y = -288.
            double x = -0.5f * Host.ScreenDpiX;
            double y = ((-(2.5 + _substrate.ElementYOffset) * Host.ScreenDpiY));
            _photocellNode.Move((float)x, (float)y);
            
            if (diagram.Nodes.IndexOf(_photocellNode) < 0)
            {
                diagram.Nodes.Add(_photocellNode);
            }
        }

        /// <summary>
        /// Rebuilds every printhead node, guide line and lane row from scratch, in substrate order,
        /// after clearing what an earlier call created.
        /// </summary>
        protected void CreatePrintheads()
        {
            // create printhead edit control panels
            _printheadAreaTop = 0;
            // Called before the per-head loop reads each head's ElementOffsetY and
            // ElementOffsetY2; its return value becomes the bottom of the printhead area.
            _printheadAreaBottom = _message.UpdatePrintheadDataElementOffset(_substrate);

            Grid grid = diagram.LaneGrid;
            grid.RowHeaders.Clear();

            // Only nodes tracked in _printheadNodes are removed, so the substrate and photocell
            // nodes stay in the diagram.
            foreach (OrionPrintheadNode node in _printheadNodes)
                ((CollectionBase<DiagramNode>)diagram.Nodes).Remove(node);

            _printheadNodes.Clear();

            // Every link in the diagram is removed, since all links here are guide lines that the
            // loop below recreates.
            while (diagram.Links.Count > 0) {
                diagram.Links.RemoveAt(0);
            }

            // One StringFormat instance is shared as the title format of every lane row.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;
 
            // setup lane grid
            grid.AlignCells = false;
            grid.HookHeaders = true;
            grid.HeadersOnTop = false;
            grid.AllowResizeHeaders = false;
            grid.MinHeaderSize = 1;

            // ------------------------
            // setup printheads
            // ------------------------
            
            for (int i = 0; i < _substrate.Printheads.Count; i++)
            {
                PrintheadModel printhead = _substrate.Printheads[i];
                double printheadOffset = _substrate.PrintheadOffsets[i];
                MessageModel.PrintheadData printheadData = GetPrintheadData(printhead);
                MessageModel.PrintheadData printheadPreviousData = null;
                if (i > 0) printheadPreviousData = GetPrintheadData(_substrate.Printheads[i - 1]);
                float printheadTop = printheadData.ElementOffsetY;
                float printheadBottom = printheadData.ElementOffsetY2;

                OrionPrintheadNode node = new OrionPrintheadNode(diagram, printheadData, _substrate.PrintheadSide);
                node.SetOrificePosition( 0, printheadTop);

                node.LayerIndex = (int) OrionDiagramLayerIndex.Printhead;
                // Z-order rises with each added head, so a later head draws above an earlier one.
                node.ZIndex = ZINDEX_PRINTHEAD_START + _printheadNodes.Count;

                ((CollectionBase<DiagramNode>)diagram.Nodes).Add(node);
                _printheadNodes.Add(node);

                // Called after the node is in the diagram and in _printheadNodes.
                RepositionPrintheadNode(node);

                // draw a divisor line between printheads

                if (i == 0 || printheadOffset > 0)
                {
                    PointF start = new PointF(diagram.Bounds.Left, printheadTop);
                    PointF end = new PointF(diagram.Bounds.Right, printheadTop);
                    DiagramLink link = new DiagramLink(diagram, start, end);



                    link.AllowMoveStart = false;
                    link.AllowMoveEnd = false;
                    link.SegmentCount = 1;
                    link.Shape = LinkShape.Polyline;
                    link.AutoSnapToNode = false;
                    link.HeadShape = null;
                    link.BaseShape = null;

                    ((DiagramItem)link).Pen = (i > 0 && printhead.Printer.Id == _substrate.Printheads[i - 1].Printer.Id) ?
                        MessageDrawingStyle.PrinterSeperatorPen : MessageDrawingStyle.PrinterSeperatorPen;

                    ((DiagramItem)link).Locked = true;

                    ((DiagramItem)link).LayerIndex = (int)OrionDiagramLayerIndex.Printhead;
                    ((DiagramItem)link).ZIndex = ZINDEX_PRINTHEAD_LINE_START + diagram.Links.Count;
                    diagram.Links.Add(link);
                }

                // draw stitch lines (when enabled)

                int stitchLineJets = printhead.GetPrintheadType().StitchLineJets;

                // A stitch-line jet count of zero or less means the head type has no stitch lines.
                if (stitchLineJets > 0)
                {
                    // Lines go every stitchLineJets jets but never on the bottom edge: with 128
                    // jets and a step of 32, (127) / 32 = 3 lines at jets 32, 64 and 96, and y1 =
                    // top + height × 32 × j / 128.
                    for (int j = 1; j <= (printhead.Jets - 1) / stitchLineJets; j++)
                    {
                        float y1 = printheadTop + (printheadBottom - printheadTop) * stitchLineJets * j / printhead.Jets;

                        PointF start = new PointF(diagram.Bounds.Left, y1);
                        PointF end = new PointF(diagram.Bounds.Right, y1);
                        DiagramLink link = new DiagramLink(diagram, start, end);

                        link.AllowMoveStart = false;
                        link.AllowMoveEnd = false;
                        link.SegmentCount = 1;
                        link.Shape = LinkShape.Polyline;
                        link.AutoSnapToNode = false;
                        link.HeadShape = null;
                        link.BaseShape = null;

                        ((DiagramItem)link).Pen = MessageDrawingStyle.PrintheadStitchLinePen;

                        ((DiagramItem)link).Locked = true;

                        ((DiagramItem)link).LayerIndex = (int)OrionDiagramLayerIndex.Printhead;
                        ((DiagramItem)link).ZIndex = ZINDEX_PRINTHEAD_LINE_START + diagram.Links.Count;
                        diagram.Links.Add(link);
                    }
                }

                // draw lower limit

                {
                    PointF start = new PointF(diagram.Bounds.Left, printheadBottom);
                    PointF end = new PointF(diagram.Bounds.Right, printheadBottom);
                    DiagramLink link = new DiagramLink(diagram, start, end);

                    link.AllowMoveStart = false;
                    link.AllowMoveEnd = false;
                    link.SegmentCount = 1;
                    link.Shape = LinkShape.Polyline;
                    link.AutoSnapToNode = false;
                    link.HeadShape = null;
                    link.BaseShape = null;

                    ((DiagramItem)link).Locked = true;

                    // The lighter head separator is used only when the next head belongs to the
                    // same printer and follows with no offset; a printer change, a gap or the last
                    // head gets the printer separator.
                    if (i < _substrate.Printheads.Count - 1 &&
                        printhead.Printer.Id == _substrate.Printheads[i + 1].Printer.Id &&
                        _substrate.PrintheadOffsets[i + 1] == 0)

                        ((DiagramItem)link).Pen = MessageDrawingStyle.PrintheadSeperatorPen;
                    else
                        ((DiagramItem)link).Pen = MessageDrawingStyle.PrinterSeperatorPen;

                    ((DiagramItem)link).Pen.Color = Host.PaintTheme.PrintheadDivisionLineColor;

                    ((DiagramItem)link).LayerIndex = (int)OrionDiagramLayerIndex.Printhead;
                    ((DiagramItem)link).ZIndex = ZINDEX_PRINTHEAD_LINE_START + diagram.Links.Count;
                    diagram.Links.Add(link);
                }

                // draw an excluded area above the head if project defines the top of
                // the printable area

                if (printheadOffset > 0)
                {
                    // if this is not the first head, the space between the previous and this
                    // is not overlapped

                    Header excludedLane = new Header("");
                    // The excluded lane fills the gap above this head: from the previous head's
                    // bottom, or from 0 for the first head, e.g. previous bottom 100 and top 130
                    // give height 30.
                    if (printheadPreviousData != null)
                        excludedLane.Height = printheadTop - printheadPreviousData.ElementOffsetY2;
                    else
                        excludedLane.Height = printheadTop;
                    excludedLane.Width = diagram.Bounds.Width;
                    excludedLane.Style = MessageDrawingStyle.ExcludedAreaLaneStyle;

                    grid.RowHeaders.Add(excludedLane);
                }

                // create an area above/below every head that is mapped to the head serial number
                Header lane = new Header();
                // Lanes are stacked in order, so row header indices line up with heads only while
                // no excluded lane is inserted. UpdateLanePrintheadInfo skips excluded lanes when
                // it maps heads to row headers.
                lane.Height = printheadBottom - printheadTop;
                // Lane titles list the head's printer and resolution, built by
                // GeneratePrintheadInfo, drawn near the top-left without rotation.
                lane.TitleFormat = sf;
                lane.Width = diagram.Bounds.Width;
                lane.TitleColor = Color.DarkRed;
                lane.RotateTitle = false;
                lane.Style = MessageDrawingStyle.RegularAreaLaneStyle;
                lane.TitleFont = MessageDrawingStyle.TitleFont;
                lane.Title = GeneratePrintheadInfo(printhead);
                grid.RowHeaders.Add(lane);

            } // for( int i = 0; i < _substrate.Printheads.Count; i++ )

            // show/hide the lane header area according to the application settings

            TogglePrinthead(Host.Settings.ShowPrinthead, true);
            
        }

        /// <summary>
        /// Rewrites the title of each head's lane in place without rebuilding the grid; the rows
        /// must have been built by CreatePrintheads from the same offsets. E.g. offsets [0, 0.3, 0]
        /// put head 0 in row 0, head 1 in row 2 and head 2 in row 3.
        /// </summary>
        public void UpdateLanePrintheadInfo()
        {
            Grid grid = diagram.LaneGrid;

            int row = 0;
            for (int i = 0; i < _substrate.Printheads.Count; i++)
            {
                if (_substrate.PrintheadOffsets[i] > 0) row++;
                grid.RowHeaders[row++].Title = 
                        GeneratePrintheadInfo(_substrate.Printheads[i]);
            }
        }

        public void RefreshDiagramView()
        {
            // Invalidate marks the view dirty and Update paints it at once, instead of waiting for
            // the next paint message.
            diagramView.Invalidate();
            diagramView.Update();
        }

        /// <summary>
        /// Builds a lane title from printer type, serial number, head index, horizontal and
        /// vertical dpi, and jet count.
        /// </summary>
        protected string GeneratePrintheadInfo(PrintheadModel printhead)
        {
            MessageModel.PrintheadData printheadData = GetPrintheadData(printhead);
            string printerSerialNo = printhead.Printer.SerialNo;
            // A serial number from a temporary printer is wrapped in asterisks, e.g. "*1234*".
            if (printhead.Printer.IsTemporary) printerSerialNo = "*" + printerSerialNo + "*";
            PrintheadTypeModel printheadType = printhead.GetPrintheadType();
            float realDpi = printheadType.GetPrettyDpiX(printheadData.DpiX);
            // The shown dpi is divided by the dot scale and rounded: 300 with DotScale 2 shows
            // "150"; with the encoder-divider setting the raw DpiX follows in brackets to three
            // decimals, e.g. "150(299.874)".
            string dpiPurposedPrinthead = Math.Round(realDpi / printheadData.DotScale, 0).ToString();
            if (Host.Settings.UseEncoderDividerDpi) dpiPurposedPrinthead =
                dpiPurposedPrinthead +
                    "(" + Math.Round(printheadData.DpiX, 3) + ")";
            return ThisUtils.GetResourceString(@"MESSAGEVIEWCHILDFORM_PRINTHEADINFO_LANE"
                , printhead.Printer.PrinterType.Id
                , printerSerialNo
                , printhead.Index
                , dpiPurposedPrinthead
                , Math.Round((printheadData.DpiY / printheadData.DotScale), 0)
                , printheadData.Jets
                );
        }

        /// <summary>
        /// Shows or hides the ruler by binding it to the diagram view or unbinding it, then docks
        /// the view to fill the space the ruler leaves.
        /// </summary>
        private void ToggleRuler(bool visible)
        {
            // The early return applies only while the form is visible; while it is hidden the
            // state is always re-applied.
            if (this.Visible && ruler.Visible == visible) return;

            if (visible)
            {
                ruler.DiagramView = diagramView;
                ruler.Visible = true;
            }
            else
            {
                ruler.DiagramView = null;
                ruler.Visible = false;
            }

            // The view is re-docked after every change so it takes up the space the ruler frees or
            // gives back what it now needs.
            diagramView.Dock = System.Windows.Forms.DockStyle.Fill;
        }
    }
}
