/*
 * Manages the diagram nodes for the substrate, the printheads and the elements in a message view.
 * It converts between document pixels (at Host.ScreenDpiX/Y), physical inches and printhead jet
 * units, and ties each printhead node's horizontal position to its PrintDelay in both directions.
 * It checks element positions against the printhead rows and reassigns elements to printheads by
 * their vertical position. Substrate property and size changes go through
 * UpdateSubstrateNodeWithNewProperties, usually inside a BeginBatchRecord/EndBatchRecord pair on
 * _undoManager. The code shares _substrate, _printheadDataList, _printheadNodes, _undoManager and
 * _message with the rest of the form, and on close it tears the diagram down.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

using MindFusion.Common;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Lanes;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.WinForms.Behaviors;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        /// <summary>
        /// Disposes the background worker once it has finished and clears the field, so the form no
        /// longer keeps a reference to it.
        /// </summary>
        private void _backgroundInitializer_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            _backgroundInitializer.Dispose();
            _backgroundInitializer = null;
        }

        /// <summary>
        /// Builds the gallery menu items only once, because later calls find _graphicGalleryItems
        /// already set. If the library returns no bitmaps, or the drop-down already holds items, an
        /// empty array is stored and the method never tries again.
        /// </summary>
        private void InitializeGraphicGalleryMenuItem()
        {
            if (_graphicGalleryItems == null)
            {
                List<ToolStripItem> tmpList = new List<ToolStripItem>();
                IList<Bitmap> galleryItems = Host.GetGraphicLibraryGalleryItems();

                if (galleryItems.Count > 0)
                    if (createGraphicFromGalleryToolStripMenuItem.DropDownItems.Count == 0)
                    {
                        string name;
                        ToolStripMenuItem item;
                        foreach (Bitmap bmp in galleryItems)
                        {
                            // Each bitmap's Tag is read as its file path; a Tag that isn't a
                            // string gives a null name. The Tag is also copied onto the menu item,
                            // where createGraphicFromGalleryItem_Click can read it.
                            name = bmp.Tag as string;
                            item = new ToolStripMenuItem(bmp);
                            item.ImageScaling = ToolStripItemImageScaling.None;
                            item.Text = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(name);
                            item.Tag = bmp.Tag;
                            item.Click += new EventHandler(createGraphicFromGalleryItem_Click);
                            tmpList.Add(item);
                        }
                    }

                _graphicGalleryItems = tmpList.ToArray();
            }
        }

        /// <summary>
        /// Sizes the ruler to the client area, then shows a scroll bar on each axis where the
        /// visible document area does not cover the diagram bounds. Example: the view shows
        /// document x 0..500 and the diagram spans 0..800, so vd.Right &lt; Bounds.Right and the
        /// horizontal bar is shown. Scroll bars are only switched on here, never hidden.
        /// </summary>
        private void MessageViewChildForm_Resize(object sender, EventArgs e)
        {
            ruler.Size = this.ClientSize;

            // ClientToDoc turns the client rectangle into document units, so it can be compared
            // directly with diagram.Bounds.
            RectangleF vd = diagramView.ClientToDoc(diagramView.ClientRectangle);
            if ((vd.Left > diagram.Bounds.Left || vd.Right < diagram.Bounds.Right) &&
                !diagramView.HScrollBar.Visible)
            {
                diagramView.HScrollBar.Visible = true;
            }

            if ((vd.Top > diagram.Bounds.Top || vd.Bottom < diagram.Bounds.Bottom)
                && !diagramView.VScrollBar.Visible)
            {
                diagramView.VScrollBar.Visible = true;
            }
        }

        /// <summary>
        /// Tears the view down on close. Event handlers are detached before the diagram is cleared.
        /// Then the tooltip is disposed, the printhead data is reset, the brushes, node effects,
        /// custom behavior and lane row headers are dropped, and the mouse wheel and ruler handlers
        /// are unhooked.
        /// </summary>
        private void MessageViewChildForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DetachEventHandlers();

            _rulerTooltip.Dispose();

            ResetPrintheadDataList();

            _substrateNode.Brush = null;

            diagram.ClearAll();
            diagram.NodeEffects.Clear();
            diagram.BackBrush = null;
            diagramView.CustomBehavior = null;
            Grid grid = diagram.LaneGrid;
            grid.RowHeaders.Clear();

            // Removing a new delegate instance still detaches the handler, because .NET matches
            // delegates by target and method.
            diagramView.MouseWheel -= new MouseEventHandler(diagramView_MouseWheel);

            this.HandleEventHandlerForRuler(ruler, false);
        }

        /// <summary>
        /// Puts two or more nodes into a fixed container that cannot be printed, resized, linked or
        /// folded, and adds it to the diagram. With zero or one node it adds nothing and returns
        /// null. Every node in the list must be an OrionElementNode, or the foreach cast throws.
        /// </summary>
        private ContainerNode GroupNodes(List<DiagramNode> nodes)
        {
            ContainerNode groupNode = null;

            if (nodes.Count > 1)
            {
                groupNode = new ContainerNode(diagram);
                groupNode.AllowAddChildren = false;
                groupNode.AllowIncomingLinks = false;
                groupNode.AllowOutgoingLinks = false;
                groupNode.AllowRemoveChildren = false;
                groupNode.CaptionHeight = (float)0;
                groupNode.AutoShrink = false;
                groupNode.EnabledHandles = AdjustmentHandles.Move;
                groupNode.Expandable = false;
                groupNode.Expanded = true;
                groupNode.Foldable = false;
                groupNode.HandlesStyle = HandlesStyle.EasyMove;
                groupNode.Margin = (float)0;
                groupNode.Printable = false;
                groupNode.ShadowOffsetX = 0;
                groupNode.ShadowOffsetY = 0;
                groupNode.Shape = SimpleShape.Rectangle;
                groupNode.Constraints.KeepInsideParent = true;
                groupNode.Constraints.DisableMirroring = true;
                groupNode.ClipChildren = false;
                groupNode.MinimumSize = new SizeF(0.1F, 0.1F);
                // The container bounds start from the first node and are unioned with every node.
                // Example: nodes at (10,10,20,5) and (40,30,10,5) give a group of (10,10,40,25).
                RectangleF groupBound = nodes[0].Bounds;

                foreach (OrionElementNode orionNode in nodes)
                {
                    groupBound = RectangleF.Union(groupBound, orionNode.Bounds);
                }

                groupNode.Bounds = groupBound;
                RectangleF nodeBound;

                foreach (OrionElementNode orionNode in nodes)
                {
                    groupNode.Add(orionNode);
                    nodeBound = orionNode.Bounds;
                    // Each child's bounds are stored relative to the group's top-left corner after
                    // it is added. In the example, the second node becomes (30,20,10,5).
                    nodeBound.Offset(-groupBound.Left, -groupBound.Top);
                    orionNode.Bounds = nodeBound;
                    orionNode.HandlesStyle = HandlesStyle.Custom;
                }

                diagram.Nodes.Add(groupNode);
            }

            return groupNode;
        }

        private void UngroupNode(ContainerNode containerNode)
        {
        }

        /// <summary>
        /// Scans the top-level nodes and returns true as soon as any container holds the node at
        /// any depth. The cost grows with the number of diagram nodes.
        /// </summary>
        private bool IsNodeGrouped(DiagramNode nodeToCheck)
        {
            foreach (DiagramNode node in diagram.Nodes)
            {
                ContainerNode parentNode = node as ContainerNode;
                if (parentNode != null)
                {
                    if (parentNode.ContainsRecursively(nodeToCheck))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether an element node may stay where it was dropped. In both branches the
        /// element is rejected if it lies fully outside the band from _printheadAreaTop to
        /// _printheadAreaBottom or fully outside the substrate node. An element that spans
        /// printheads only has to overlap a widened substrate band. Any other element also needs
        /// its centre inside the row band of a head that is not a copy.
        /// </summary>
        private bool IsElementNodePositionValid(OrionElementNode elementNode)
        {
            RectangleF elementBound = elementNode.Bounds;
            RectangleF printheadBound = _substrateNode.Bounds;

            if (elementNode.Element.PrintheadSpan)
            {
                // Widens the substrate band by the element height minus one, above and below, so a
                // spanning element can hang over either edge while still overlapping by at least
                // 1. Example: substrate Y 100..300 and an element 21 high give a band of 80..320.
                printheadBound.Y -= elementBound.Height - 1; // 1 pixel overlay allowed
                printheadBound.Height += 2 * (elementBound.Height - 1);

                // Touching the left or right edge counts as outside (<=, >=), while an element
                // whose bottom sits exactly on the band top still counts as inside.
                if (elementBound.Bottom < _printheadAreaTop || elementBound.Top >= _printheadAreaBottom ||
                    elementBound.Bottom < printheadBound.Top || elementBound.Top > printheadBound.Bottom ||
                    elementBound.Right <= printheadBound.Left || elementBound.Left >= printheadBound.Right)
                    return false;

                return true;
            }
            else
            {
                if (elementBound.Bottom < _printheadAreaTop || elementBound.Top >= _printheadAreaBottom ||
                    elementBound.Bottom < printheadBound.Top || elementBound.Top > printheadBound.Bottom ||
                    elementBound.Right <= printheadBound.Left || elementBound.Left >= printheadBound.Right)
                {
                    return false;
                }

                // make sure the mid-point of the element is located on the face of a printhead
                PointF p = new PointF((elementBound.Left + elementBound.Right) / 2, (elementBound.Top + elementBound.Bottom) / 2);
                RectangleF printheadRec;
                foreach (MessageModel.PrintheadData printheadData in _printheadDataList)
                {
                    if (!printheadData.IsCopyOfHead)
                    {
                        // Each head's band spans the substrate width and runs from ElementOffsetY
                        // to ElementOffsetY2. Copy heads are skipped. RectangleF.Contains includes
                        // the top and left edges but excludes the right and bottom edges.
                        printheadRec = new RectangleF(printheadBound.Left, (float)printheadData.ElementOffsetY, printheadBound.Width, (float)(printheadData.ElementOffsetY2 - printheadData.ElementOffsetY));
                        if (printheadRec.Contains(p))
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the last printhead whose ElementOffsetY is at or above y. The list must be
        /// non-empty and sorted by ascending ElementOffsetY, and copy heads are not skipped.
        /// Example: heads start at 100, 250 and 400 with y = 300; the test fails at index 1,
        /// succeeds at index 2 (300 &lt; 400), and index 1 is returned. A y beyond the last start
        /// returns the last head.
        /// </summary>
        private MessageModel.PrintheadData GetPrintheadDataByYPosition(double y)
        {
            if (y <= _printheadAreaTop)
                return _printheadDataList[0];

            for (int phNo = 1; phNo < _printheadDataList.Count; phNo++)
            {
                if (y < _printheadDataList[phNo].ElementOffsetY)
                    return _printheadDataList[phNo - 1];
            }

            return _printheadDataList[_printheadDataList.Count - 1];
        }

        /// <summary>
        /// Converts screen coordinates to client coordinates and then to document coordinates. Only
        /// the document Y is used to choose the head.
        /// </summary>
        private MessageModel.PrintheadData GetPrintheadDataByScreenPosition(int x, int y)
        {
            Point localPos = diagramView.PointToClient(new Point(x, y));
            PointF docPos = diagramView.ClientToDoc(localPos);

            return GetPrintheadDataByYPosition(docPos.Y);
        }

        /// <summary>
        /// Moves an element onto the given printhead, or onto the head under its vertical midpoint
        /// when targetPrintheadData is null. A change of head is recorded as a ChangePrinthead undo
        /// batch. If AddElement succeeds, the node is looked up again for the element and its jet
        /// location is set, so callers should use the returned node. If AddElement fails, the node
        /// is put back and the batch is cancelled. When the head stays the same, only the jet
        /// location is updated and no batch is opened.
        /// </summary>
        private OrionElementNode UpdateElementNodePosition(OrionElementNode oldElementNode, MessageModel.PrintheadData targetPrintheadData)
        {
            OrionElementNode elementNode = oldElementNode;
            RectangleF elementBound = elementNode.Bounds;
            double midY = (elementBound.Top + elementBound.Bottom) / 2;

            ElementModel element = elementNode.Element;
            MessageModel.PrintheadData oldPrintheadData = elementNode.Element.PrintheadData;
            MessageModel.PrintheadData newPrintheadData = targetPrintheadData;

            if (newPrintheadData == null)
                newPrintheadData = GetPrintheadDataByYPosition(midY);

            if (newPrintheadData != oldPrintheadData)
            {
                _undoManager.BeginBatchRecord(ActionTypeEnum.ChangePrinthead, element, oldPrintheadData, newPrintheadData);

                if (newPrintheadData.AddElement(element, true))
                {
                    elementNode = GetElementNode(element);
                    // Uses the document location captured before the head change and converts it
                    // into the new head's jet coordinates.
                    Point loc = DocumentLocationToPrintheadJetLocation(newPrintheadData, elementBound.Location);
                    UpdateElementNodeJetLocation(elementNode, loc);

                    _undoManager.EndBatchRecord();
                }
                else
                {
                    RepositionElementNode(elementNode);
                    _undoManager.CancelBatchRecord();
                }
            }
            else
            {
                Point loc = DocumentLocationToPrintheadJetLocation(newPrintheadData, elementBound.Location);
                UpdateElementNodeJetLocation(elementNode, loc);
            }

            return elementNode;
        }

        /// <summary>
        /// Turns the printhead node's horizontal centre into a print delay. The centre in pixels
        /// divided by ScreenDpiX gives inches, the sign is flipped when the head is not on the
        /// right, and the result is multiplied by the head's DPI and divided by DotScale. Example:
        /// a left-side head centred at x = -960 at 96 DPI gives 10 in, which at 300 DPI with
        /// DotScale 1 gives a delay of 3000. The message is marked modified only if the delay
        /// changed.
        /// </summary>
        private void CalculateAndUpdatePrintheadPrintDelay(OrionPrintheadNode printheadNode)
        {
            RectangleF phBound = printheadNode.Bounds;
            float phCenterX = (phBound.Left + phBound.Width / 2) / Host.ScreenDpiX;
            if (!IsPrintheadOnRight())
            {
                phCenterX = -phCenterX;
            }

            MessageModel.PrintheadData data = printheadNode.PrintheadData;
            float newPrintDelay = phCenterX * GetPrintheadDpiX(data) / data.DotScale;
            if (UpdatePrintheadPrintDelay(printheadNode, newPrintDelay))
            {
                _message.SetModifiedFlag(true);
            }
        }

        /// <summary>
        /// Compares the delay exactly. A new delay is stored and the node is repositioned from it,
        /// which snaps the node to the position the delay implies and refreshes its tooltip.
        /// Returns whether anything changed.
        /// </summary>
        private bool UpdatePrintheadPrintDelay(OrionPrintheadNode printheadNode, float printDelay)
        {
            MessageModel.PrintheadData data = printheadNode.PrintheadData;

            if (data.PrintDelay != printDelay)
            {
                data.PrintDelay = printDelay;

                RepositionPrintheadNode(printheadNode);
                return true;
            }

            return false;
        }

        private void UpdatePrintheadToolTip(OrionPrintheadNode printheadNode)
        {
            MessageModel.PrintheadData data = printheadNode.PrintheadData;

            // Dividing the delay by the head's DPI without dot scale gives inches. Example: 3000
            // at 300 DPI is 10 in, shown as 10, 254 mm or 25.4 cm. For any other measure unit the
            // text stays empty.
            double printDelay = data.PrintDelay / GetPrintheadDpiXWithoutDotScale(data);
            string showDelay = string.Empty;

            if (Host.Settings.MeasureUnit == MeasureUnitEnum.Inches)
            {
                printDelay = Math.Round(printDelay, 3);
                showDelay = ThisUtils.GetResourceString("MEASUREMENT_VALUE_INCH", printDelay.ToString());
            }
            else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Millimeters)
            {
                printDelay = Math.Round(printDelay * 25.4, 2);
                showDelay = ThisUtils.GetResourceString("MEASUREMENT_VALUE_MM", printDelay.ToString());
            }
            else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Centimeters)
            {
                printDelay = Math.Round(printDelay * 2.54, 3);
                showDelay = ThisUtils.GetResourceString("MEASUREMENT_VALUE_CM", printDelay.ToString());
            }

            PrintheadTypeModel phType = data.Printhead.GetPrintheadType();
            string phInfo = ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO", data.PrinterData.PrinterId, data.Printhead.Index);

            // The tooltip has three lines: the head type's display name, the printer ID and head
            // index, and the delay in the chosen unit followed by the raw delay rounded to a whole
            // number.
            printheadNode.ToolTip = phType.DisplayName + "\n" + phInfo + "\n" + 
                ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_PRINTDELAYTOOLTIP", showDelay, (int)Math.Round((double)data.PrintDelay, 0));
        }

        /// <summary>
        /// Does the reverse of CalculateAndUpdatePrintheadPrintDelay. X is ScreenDpiX / DPI ×
        /// PrintDelay × DotScale, negated when the head is not on the right, and Y is the head's
        /// ElementOffsetY. Example: 96/300 × 3000 × 1 = 960, so a left-side head sits at -960. A
        /// null node is ignored.
        /// </summary>
        private void RepositionPrintheadNode(OrionPrintheadNode printheadNode)
        {
            if (printheadNode != null)
            {
                MessageModel.PrintheadData data = printheadNode.PrintheadData;
                float phCenterX = Host.ScreenDpiX / GetPrintheadDpiX(data) * data.PrintDelay * data.DotScale;
                float phTopY = data.ElementOffsetY;

                if (!IsPrintheadOnRight())
                    phCenterX = -phCenterX;

                printheadNode.SetOrificePosition(phCenterX, phTopY);

                UpdatePrintheadToolTip(printheadNode);
            }
        }

        /// <summary>
        /// Applies a substrate from another source to this view. Both substrates are turned into
        /// property lists. The current printhead side is kept when the setting asks for it, and the
        /// printhead offsets are written into both lists in the same text form. The old bitmap file
        /// is removed from the message's graphics, the new one is copied in, and the property
        /// change is then applied if the lists differ.
        /// </summary>
        public void SyncPrintNodeProperties(SubstrateModel newSubstrate)
        {
            PropertyList memoryData = _substrate.SaveConfigurationData();
            PropertyList fileData = newSubstrate.SaveConfigurationData();

            if (Host.Settings.UpdateSubstratePrintheadSide)
            {
                // Override a property of the new substrate with the existing value of a property in the substrate
                fileData.SetProperty("Printhead Side", memoryData.GetProperty("Printhead Side"));
            }

            StringBuilder s = new StringBuilder();
            for (int i = 0; i < _substrate.PrintheadOffsets.Count; i++)
            {
                if (s.Length > 0) s.Append(";");
                // Offsets are joined with ';', the separator UpdateSubstrateNodeWithNewProperties
                // splits on. "#0.0##" keeps one to three decimals, so 2 becomes "2.0" and 1.23456
                // becomes "1.235".
                s.Append(_substrate.PrintheadOffsets[i].ToString("#0.0##"));
            }
            memoryData.SetProperty("Printhead Offsets",s.ToString());

            s.Clear();
            for (int i = 0; i < newSubstrate.PrintheadOffsets.Count; i++)
            {
                if (s.Length > 0) s.Append(";");
                s.Append(newSubstrate.PrintheadOffsets[i].ToString("#0.0##"));
            }
            fileData.SetProperty("Printhead Offsets", s.ToString());

            // The old bitmap is deleted before the new one is copied, so a substrate reusing the
            // same file name still ends up with its file present.
            if (_substrate.IsBitmapSubstrate())
            {
                string targetFilePath = _message.GetMessageGraphicFile(_substrate.SubstrateBmpFileName);
                FileIOUtility.TryDeleteFile(targetFilePath);
            }

            if (newSubstrate.IsBitmapSubstrate())
            {
                string sourceFilePath = Host.PrintNodeStorageAgentInstance.GetRelatedGraphicFileFullPath(newSubstrate.SubstrateBmpFileName);
                string targetFilePath = _message.GetMessageGraphicFile(newSubstrate.SubstrateBmpFileName);
                FileIOUtility.SafeCopyFile(sourceFilePath, targetFilePath);
            }

            // If the lists differ only in the file hint and file name, copying those two into the
            // current list makes them equal. The update is then applied without an undo record and
            // with null old properties, which skips width-based element repositioning. Any other
            // difference is applied inside a Modify undo batch holding the old and new XML.
            if (!fileData.ContainsSameProperties(memoryData))
            {
                memoryData.SetProperty("Substrate File Hint", fileData.GetProperty("Substrate File Hint"));
                memoryData.SetProperty("Substrate File Name", fileData.GetProperty("Substrate File Name"));

                if (fileData.ContainsSameProperties(memoryData))
                {
                    UpdateSubstrateNodeWithNewProperties(fileData, null);
                }
                else
                {
                    _undoManager.BeginBatchRecord(ActionTypeEnum.Modify, _substrate, memoryData.SaveXml(), fileData.SaveXml());
                    UpdateSubstrateNodeWithNewProperties(fileData, memoryData);
                    _undoManager.EndBatchRecord();
                }
                    
                _message.SetNonUndoModifiedFlag(true);
            }

            // The ruler's X axis is negated when the printheads are on the right, the same side on
            // which DocumentBoundToSubstrateBound negates X.
            if (IsPrintheadOnRight())
                ruler.NegatedX = true;
            else
                ruler.NegatedX = false;
        }

        /// <summary>
        /// Applies a new size only when a value differs. If the substrate type syncs the opposite
        /// side, the same size is pushed to the opposite view, which does its own check and undo
        /// batch. The parent form must be a MessageEditorForm.
        /// </summary>
        private void UpdateSubstrateSizeAndSyncOpposite(double newWidth, double newWidth2, double newHeight, double newOffsetY)
        {
            if (_substrate.Width != newWidth || _substrate.Width2 != newWidth2 ||
                _substrate.Height != newHeight || _substrate.ElementYOffset != newOffsetY)
            {
                UpdateSubstrateSize(newWidth, newWidth2, newHeight, newOffsetY);

                if (_message.PrintNode.SubstrateType.SyncOpSizeInEditor)
                {
                    // Make sure Opposite Side have same size
                    MessageEditorForm form = this.ParentForm as MessageEditorForm;
                    MessageViewChildForm view = form.GetOppositeSubstrateView(_substrate);
                    if (view != null)
                        view.UpdateSubstrateSize(newWidth, newWidth2, newHeight, newOffsetY);
                }

                _message.SetModifiedFlag(true);
            }
        }

        private void UpdateSubstrateSize(double newWidth, double newWidth2, double newHeight, double newOffsetY)
        {
            if (_substrate.Width != newWidth || _substrate.Width2 != newWidth2 ||
                _substrate.Height != newHeight || _substrate.ElementYOffset != newOffsetY)
            {
                // Snapshots of the properties before and after the values are rounded to three
                // decimals go into one Modify undo batch. All element nodes are refreshed after
                // the batch is closed.
                PropertyList oldProperties = _substrate.SaveConfigurationData();
                _substrate.Width = Math.Round(newWidth, 3);
                _substrate.Width2 = Math.Round(newWidth2, 3);
                _substrate.Height = Math.Round(newHeight, 3);
                _substrate.ElementYOffset = Math.Round(newOffsetY, 3);
                PropertyList newProperties = _substrate.SaveConfigurationData();

                _undoManager.BeginBatchRecord(ActionTypeEnum.Modify, _substrate, oldProperties.SaveXml(), newProperties.SaveXml());
                UpdateSubstrateNodeWithNewProperties(newProperties, oldProperties);
                _undoManager.EndBatchRecord();
                UpdateAllElementNodes(true);
            }
        }

        /// <summary>
        /// Only when the printheads are on the left and the width shrinks, every element's X is
        /// shifted by the negative width change converted to jet units. During the conversion the
        /// substrate width is set to oldWidth, and it is restored afterwards. Only the Width of the
        /// converted size is used.
        /// </summary>
        private void RepositionElementForSmallerSubstrateSizePrintLtoR(PrintheadSideEnum printheadSide, float newWidth, float oldWidth)
        {
            float deltaWidth = newWidth - oldWidth;

            if (printheadSide == PrintheadSideEnum.Left && deltaWidth < 0)
            {
                double oldSubWidth = _substrate.Width;
                _substrate.Width = oldWidth;

                foreach (OrionElementNode elementNode in GetElementNodes())
                {
                    ElementModel elementModel = elementNode.Element;

                    Point loc = elementModel.Location;
                    int offsetX = PhysicalSizeToPrintheadJetSize(elementModel.PrintheadData, new SizeF(newWidth - oldWidth, 5)).Width;

                    loc.X = loc.X + PhysicalSizeToPrintheadJetSize(elementModel.PrintheadData, new SizeF(newWidth - oldWidth, 5)).Width;

                    elementModel.Location = loc;
                }

                _substrate.Width = oldSubWidth;
            }
        }

        /// <summary>
        /// Shifts each element by the width change in jet units according to its Reposition mode:
        /// the full change for right-aligned, half for centred, and a share matching its left
        /// margin for ScaleRatio. Other modes leave it alone. Centred shifts use integer division,
        /// so -5 becomes -2.
        /// </summary>
        private void RepositionElementForSubstrateSizeChange(float newWidth, float oldWidth)
        {
            float deltaWidth = newWidth - oldWidth;

            foreach (OrionElementNode elementNode in GetElementNodes())
            {
                ElementModel element = elementNode.Element;

                Point loc = element.Location;
                int oriWidthPx = PhysicalSizeToPrintheadJetSize(element.PrintheadData, new SizeF(oldWidth, 1)).Width;
                int offsetxPx = PhysicalSizeToPrintheadJetSize(element.PrintheadData, new SizeF(deltaWidth, 1)).Width;

                if (element.Reposition == ElementRepositionEnum.RightAligned)
                {
                    loc.X += offsetxPx;
                }
                else if (element.Reposition == ElementRepositionEnum.CenterAligned)
                {
                    loc.X += offsetxPx / 2;
                }
                else if (element.Reposition == ElementRepositionEnum.ScaleRatio)
                {
                    // ScaleRatio example: an old width of 1000 px with x = 100 and Bound.Right =
                    // 700 gives rx = 300. A change of 200 then gives 100/400 × 200 = 50. When both
                    // margins are 0, rx is set to 1 to avoid dividing by zero, and the shift is 0.
                    int lx = loc.X;
                    int rx = oriWidthPx - element.Bound.Right;
                    if (lx + rx == 0)
                    {
                        rx = 1;
                    }
                    float p = ((float)lx / (lx + rx)) * offsetxPx;
                    loc.X += (int)Math.Round(p);
                }

                element.Location = loc;
            }
        }

        /// <summary>
        /// Refreshes the whole view from a substrate property list, in this order. The model is
        /// loaded first, so the ruler side and the rebuilt substrate and photocell nodes use the
        /// new values. Offsets follow, and printheads are rebuilt only if one actually changed.
        /// Then printhead nodes are repositioned from their delays, elements are shifted for a
        /// width change, element nodes are placed, and the diagram bounds are updated.
        /// </summary>
        public void UpdateSubstrateNodeWithNewProperties(PropertyList newProperties, PropertyList oldProperties)
        {
            _substrate.LoadConfigurationData(newProperties);

            if (IsPrintheadOnRight())
                ruler.NegatedX = true;
            else
                ruler.NegatedX = false;

            CreateSubstrate();
            CreatePhotocell();

            string offsetsStr = newProperties.GetProperty("Printhead Offsets", string.Empty);
            if (offsetsStr != string.Empty)
            {
                // Offsets are applied only when their count equals the printhead count. An entry
                // that does not parse leaves that offset unchanged. Parsing and the earlier
                // formatting both use the current culture.
                string[] offsets = offsetsStr.Split(new char[] { ';' });
                if (offsets.Length == _printheadDataList.Count)
                {
                    bool changed = false;
                    for (int i = 0; i < offsets.Length; i++)
                    {
                        double d = 0;
                        if (double.TryParse(offsets[i], out d))
                        {
                            if (_substrate.PrintheadOffsets[i] != d)
                            {
                                changed = true;
                                _substrate.PrintheadOffsets[i] = d;
                            }
                        }
                    }
                    if (changed)
                    {
                        CreatePrintheads();
                        UpdateHighlightLane();
                    }
                }
            }

            foreach (OrionPrintheadNode phNode in _printheadNodes)
            {
                RepositionPrintheadNode(phNode);
            }

            float oldWidth = 0.0F, newWidth = 0.0F;
            if (oldProperties != null)
                oldWidth = oldProperties.GetFloatProperty("Substrate Width", 0.0F);
            if (newProperties != null)
                newWidth = newProperties.GetFloatProperty("Substrate Width", 0.0F);
            // The width shift runs only when both widths are positive, so null or missing old
            // properties skip it.
            if (oldWidth > 0.0F && newWidth > 0.0F)
            {
                _message.RepositionElementForSubstrateSizeChange(_substrate, oldWidth);
            }

            List<OrionElementNode> nodes = GetElementNodes();
            Point pos;
            foreach (OrionElementNode elementNode in nodes)
            {
                ElementModel element = elementNode.Element;
                pos = element.Location;
                UpdateElementNodeJetLocation(elementNode, element.Location);
                // When placing the node leaves the element's location unchanged, the element image
                // is redrawn explicitly.
                if (pos == element.Location)
                {
                    elementNode.UpdateElementImage(null, true);
                }
            }

            UpdateDiagramBound();

            // Selects the substrate node when no element is active, so a node always has the
            // selection.
            if (GetActiveElement() == null)
            {
                SelectDiagramItem(_substrateNode);
            }
        }

        /// <summary>
        /// Converts a document rectangle to inches using the screen DPI. Example: (192,96,96,48) at
        /// 96 DPI gives (2,1,1,0.5). When the heads are on the right, X becomes -2 and the width
        /// stays positive.
        /// </summary>
        private RectangleF DocumentBoundToSubstrateBound(MessageModel.PrintheadData printheadData, RectangleF docRect)
        {
            float x = (float)(docRect.X / Host.ScreenDpiX);
            float y = (float)(docRect.Y / Host.ScreenDpiY);
            float width = (float)(docRect.Width / Host.ScreenDpiX);
            float height = (float)(docRect.Height / Host.ScreenDpiY);

            if (IsPrintheadOnRight())
            {
                x = -x;
            }

            return new RectangleF(x, y, width, height);
        }

        /// <summary>
        /// True for each of the eight resize handles; the move handle and every other value give
        /// false.
        /// </summary>
        private bool IsResizingHandle(AdjustmentHandles handle)
        {
            return handle == AdjustmentHandles.ResizeBottomCenter ||
                handle == AdjustmentHandles.ResizeBottomLeft ||
                handle == AdjustmentHandles.ResizeBottomRight ||
                handle == AdjustmentHandles.ResizeMiddleLeft ||
                handle == AdjustmentHandles.ResizeMiddleRight ||
                handle == AdjustmentHandles.ResizeTopCenter ||
                handle == AdjustmentHandles.ResizeTopLeft ||
                handle == AdjustmentHandles.ResizeTopRight;
        }

        /// <summary>
        /// Returns false when rect2 meets rect1 in one of the listed edge arrangements: rect2's top
        /// on rect1's bottom, rect2's bottom on rect1's top, shared tops or shared bottoms, each
        /// with a matching left or right edge. Otherwise it returns true. Example: rect1
        /// (0,0,10,10) and rect2 (0,10,10,5) share the edge at y = 10 and the left side, so the
        /// result is false.
        /// </summary>
        private bool IsRectangleInverted(Rectangle rect1, Rectangle rect2)
        {
            bool inverted = true;

            if (rect2.Top == rect1.Bottom && ((rect2.Left == rect1.Left && rect2.Right >= rect1.Left) || (rect2.Right == rect1.Right && rect2.Right >= rect1.Right)))
            {
                inverted = false;
            }
            else if (rect2.Bottom == rect1.Top && ((rect2.Right == rect1.Left && rect2.Left < rect1.Left) || (rect2.Left == rect1.Right && rect2.Right >= rect1.Right)))
            {
                inverted = false;
            }
            else if (rect2.Top == rect1.Top && ((rect2.Left == rect1.Left && rect2.Right >= rect1.Left) || (rect2.Right == rect1.Right && rect2.Left < rect1.Right)))
            {
                inverted = false;
            }
            else if (rect2.Bottom == rect1.Bottom && ((rect2.Left == rect1.Left && rect2.Right >= rect1.Left) || (rect2.Right == rect1.Right && rect2.Left < rect1.Right)))
            {
                inverted = false;
            }

            return inverted;
        }

        /// <summary>
        /// Sets MouseMoved on the diagram's interaction as soon as a node starts being modified.
        /// </summary>
        private void diagram_NodeStartModifying(object sender, NodeValidationEventArgs e)
        {
            diagram.Interaction.MouseMoved = true;
        }

    }
}
