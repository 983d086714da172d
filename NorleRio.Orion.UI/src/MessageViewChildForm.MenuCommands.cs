/*
 * Handles the element, printhead and substrate context-menu commands of a message view. Element
 * commands read the active element or the current selection, change flags, z-order, rotation,
 * reposition mode or do-not-print conditions, and then call NotifySelectionChangedEventHandler so
 * dependent views refresh. Commands that act on the whole editor, such as cut, copy, delete, paste
 * and element creation, are forwarded to the parent MessageEditorForm, and only while this view's
 * _viewIndex is the parent's selected view. Changes to several elements are wrapped in one
 * _undoManager batch so they undo as a single step. Printhead commands act on the head at
 * _selectedPrintheadIndex. Substrate create and paste commands use the point held in
 * substrateContextMenu.Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using MindFusion.Diagramming;
using System.Drawing;
using System.ComponentModel;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form
    {
        #region UI Event handlers

        /// <summary>
        /// Moves the active element's diagram node to the bottom of the z-order. ZBottom must run
        /// before UpdateElementZIndex, because the model value is read back from the node's new
        /// ZIndex.
        /// </summary>
        private void elementSendToBackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel model = GetActiveElement();
            if (model != null)
            {
                OrionElementNode node = GetElementNode(model);
                if (node != null)
                {
                    node.ZBottom(true);
                    UpdateElementZIndex(node);
                }
            }
        }

        /// <summary>
        /// Same as send-to-back, but raises the node to the top before copying its z-order into the
        /// model.
        /// </summary>
        private void elementBringToFrontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel model = GetActiveElement();
            if (model != null)
            {
                OrionElementNode node = GetElementNode(model);
                if (node != null)
                {
                    node.ZTop(true);
                    UpdateElementZIndex(node);
                }
            }
        }

        /// <summary>
        /// The model stores z-order relative to ZINDEX_ELEMENT_BOTTOM, so a node at that base gets
        /// 0. For example, with a base of 100, a node at ZIndex 103 stores 3.
        /// </summary>
        private void UpdateElementZIndex(OrionElementNode node)
        {
            node.Element.ZIndex = node.ZIndex - ZINDEX_ELEMENT_BOTTOM;
        }

        /// <summary>
        /// Resynchronises the stored z-order of every element node with the same offset. It writes
        /// through SetPropertySilent on the "Z" property rather than through the ZIndex setter used
        /// by the single-node overload.
        /// </summary>
        public void UpdateElementZIndex()
        {
            foreach (OrionElementNode node in GetElementNodes())
            {
                node.Element.SetPropertySilent("Z", node.ZIndex - ZINDEX_ELEMENT_BOTTOM);
            }
        }

        /// <summary>
        /// Duplicates the current selection, passing true to DuplicateSelection.
        /// </summary>
        private void elementDuplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateSelection(true);
        }

        /// <summary>
        /// The new span state is the opposite of the active element's PrintheadSpan, so the active
        /// element decides the direction for the whole call.
        /// </summary>
        private void allowPrintheadSpanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                AllowPrintheadSpanElements(!element.PrintheadSpan);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Passing false snaps to the bottom of the printhead; the top-snap handler below passes
        /// true.
        /// </summary>
        private void snapToPrintheadBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                SnapToPrinthead(false);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        private void snapToPrintheadTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                SnapToPrinthead(true);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Splits the active element across the heads it spans, and asks before creating any new
        /// copies.
        /// </summary>
        private void createSplitElementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            CreateOrAlignSplitElement(element, true);
        }

        /// <summary>
        /// Places one copy of the element on every printhead it spans, so the copies line up as one
        /// image. The base element stays on its own head, and each other head gets an existing copy
        /// moved into place or a new duplicate. All copies share one SpanId, and the changes form
        /// one undo batch. When prompt is true, the user must confirm before missing copies are
        /// created.
        /// </summary>
        private void CreateOrAlignSplitElement(ElementModel element, bool prompt)
        {
            // An empty span list means there is nothing to split or align.
            List<MessageModel.PrintheadData> spanDataList = GetSplitElementPrintheadDataList(element);
            if (spanDataList.Count == 0)
                return;

            MessageModel.PrintheadData baseData = element.PrintheadData;

            // The element's own head is expected in spanDataList, and its current Y is the anchor
            // for all other heads.
            int[] yPointList = new int[spanDataList.Count];
            int baseIndex = spanDataList.IndexOf(baseData);
            yPointList[baseIndex] = element.Location.Y;

            // Heads before the base stack upward: each Y is the next head's Y plus this head's
            // Jets. Heads after the base stack downward: each Y is the previous head's Y minus the
            // previous head's Jets. For example, with heads of 32, 64 and 32 jets and the base on
            // the middle head at Y=10, the first head gets 42 and the last gets 10-64=-54.
            int i = baseIndex - 1;
            for (; i >= 0; i--)
                yPointList[i] = yPointList[i + 1] + spanDataList[i].Jets;
            for (i = baseIndex + 1; i < yPointList.Length; i++)
                yPointList[i] = yPointList[i - 1] - spanDataList[i - 1].Jets;

            // Only checks whether any other head still lacks a copy. The scan stops at the first
            // missing one.
            bool hasMissingSpan = false;
            for (i = 0; i < spanDataList.Count; i++)
            {
                MessageModel.PrintheadData pData = spanDataList[i];
                if (pData == baseData)
                    continue;

                if (pData.FindSplitElement(element) == null)
                {
                    hasMissingSpan = true;
                    break;
                }
            }

            // Confirmation is asked only when new copies would be made. Existing copies are
            // realigned without asking.
            if (hasMissingSpan && prompt)
            {
                if (!GeneralUtility.YesToPrompt(this,
                    ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_SPLITELEMENT")))
                        return;
            }

            try
            {
                // The wait cursor is restored in the finally block, even if an exception escapes
                // the loop.
                this.Cursor = Cursors.WaitCursor;

                // An existing SpanId is reused so copies made earlier stay in the same group.
                // Otherwise a new GUID starts the group.
                string spanId = element.SpanId;
                if (string.IsNullOrEmpty(spanId))
                    spanId = GeneralUtility.GenerateGUID();

                // The batch opens before the base element's SpanId is set, so that assignment is
                // part of the same undo step.
                _undoManager.BeginBatchRecord();
                element.SpanId = spanId;

                List<ElementModel> createdElements = new List<ElementModel>();
                for (i = 0; i < spanDataList.Count; i++)
                {
                    MessageModel.PrintheadData pData = spanDataList[i];
                    if (pData == baseData)
                        continue;

                    // Each head has its own try block, so a failure on one head shows an error and
                    // the remaining heads are still processed.
                    try
                    {
                        // FindSplitElement returns this head's existing copy. When none exists, a
                        // duplicate of the base element is added to the head.
                        ElementModel el = pData.FindSplitElement(element);
                        if (el == null)
                        {
                            el = element.DuplicateObject();
                            pData.AddElement(el, true);
                        }
                        el.SpanId = spanId;
                        // X always follows the base element and Y comes from yPointList. The
                        // diagram node is refreshed only when the position actually changed.
                        if (el.Location.X != element.Location.X ||
                            el.Location.Y != yPointList[i])
                        {
                            el.Location = new Point(element.Location.X, yPointList[i]);
                            ForceUpdateElementNode(GetElementNode(el));
                        }
                        // Both found and newly created copies are collected; the base element
                        // itself is not in this list.
                        createdElements.Add(el);
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ex.Message);
                    }
                }

                // When at least one head was processed, its copies become the selection and the
                // batch is ended. If every head failed, the batch is cancelled instead.
                if (createdElements.Count > 0)
                {
                    SelectElements(createdElements);
                    _undoManager.EndBatchRecord();
                }
                else
                    _undoManager.CancelBatchRecord();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cut is a copy followed by a delete through the parent. It runs only when this view is
        /// the parent's selected view.
        /// </summary>
        private void elementCutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                parent.Copy();
                parent.Delete(true);
            }
        }

        /// <summary>
        /// Copies through the parent, and only while this view is the parent's selected view.
        /// </summary>
        private void elementCopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
                parent.Copy();
        }

        /// <summary>
        /// Deletes through the parent with false; the cut handler passes true to the same call.
        /// </summary>
        private void elementDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
                parent.Delete(false);
        }

        /// <summary>
        /// Toggles inverse print. The target value is the opposite of the active element's Inverse
        /// flag, and the selection change is then re-announced so menus and property views refresh.
        /// </summary>
        private void elementInversePrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                InverseElements(!element.Inverse);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Toggles inverse background the same way, driven by the active element's InverseBg.
        /// </summary>
        private void elementInverseBgPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                InverseBgElements(!element.InverseBg);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Toggles invert, driven by the active element's Invert flag.
        /// </summary>
        private void elementInvertPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                InvertElements(!element.Invert);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Toggles locking, driven by the active element's Locked flag.
        /// </summary>
        private void elementLockedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                LockElements(!element.Locked);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// The squid-check toggle goes through the parent form, with the opposite of the active
        /// element's SquidCheck.
        /// </summary>
        private void elementSquidCheckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                MessageEditorForm parent = ParentForm as MessageEditorForm;
                parent.EnableSquidCheck(!element.SquidCheck);
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Reads the menu item's own check state instead of an element property. Checked sets
        /// do-not-print off, while both Unchecked and Indeterminate (a mixed selection) set it on.
        /// </summary>
        private void elementDoNotPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                DoNotPrintElements(!(elementDoNotPrintToolStripMenuItem.CheckState == CheckState.Checked));
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Clears the do-not-print condition on every selected element in one undo step. An empty
        /// selection does nothing.
        /// </summary>
        private void elementDNPConditionClearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<ElementModel> elements = GetSelectedElements(true);
            if (elements.Count == 0)
                return;

            // The batch is recorded against the element list, so all the assignments below undo
            // together.
            ActionItem item = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements);
            foreach (ElementModel element in elements)
            {
                element.DoNotPrintCondition = string.Empty;
            }
            _undoManager.EndBatchRecord();
        }

        private void elementDNPConditionSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDoNotPrintCondition();
        }

        /// <summary>
        /// Lets the user edit a database-driven do-not-print condition for the selection. It needs
        /// a selection and an active element whose printer has a DataSource. The dialog starts from
        /// the active element's current condition. On confirmation, the same condition is applied
        /// to every selected element in one undo step.
        /// </summary>
        public void SetDoNotPrintCondition()
        {
            List<ElementModel> elements = GetSelectedElements(true);
            if (elements.Count == 0)
                return;
            ElementModel firstEl = GetActiveElement();
            if (firstEl == null || firstEl.PrintheadData.PrinterData.DataSource == null)
                return;

            using (DBConditionForm conditionForm = new DBConditionForm())
            {
                string descForDelete = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT");
                string descOfData = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT_DESC");
                string messageClearData = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT_CLEARDATA");

                // The column list comes only from the active element's printer data source, even
                // when the selection spans other heads.
                XmlSetting dataFields = firstEl.PrintheadData.PrinterData.DataSource.GetColumnsInfo(true);
                string oldCondition = firstEl.DoNotPrintCondition;
                if (conditionForm.SelectDataUI(this,
                    dataFields, oldCondition, descForDelete, descOfData, messageClearData, "ClearData"))
                {
                    // GetData is cast with as, so a result that is not a string becomes null.
                    string newCondition = conditionForm.GetData() as string;

                    ActionItem item = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements);
                    foreach (ElementModel element in elements)
                    {
                        // Each element is hidden as well as given the condition.
                        element.Visible = false;
                        element.DoNotPrintCondition = newCondition;
                    }
                    _undoManager.EndBatchRecord();
                }
            }
        }

        /// <summary>
        /// Uses the clicked menu item's Text as the condition itself. The sender must be a
        /// ToolStripItem and the selection must be non-empty.
        /// </summary>
        private void elementDNPConditionItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem mnu = sender as ToolStripItem;
            List<ElementModel> elements = GetSelectedElements(true);
            if (mnu == null || elements.Count == 0)
                return;

            // One batch covers all selected elements; each is hidden and gets the same condition
            // text.
            ActionItem item = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements);
            foreach (ElementModel element in elements)
            {
                element.Visible = false;
                element.DoNotPrintCondition = mnu.Text;
            }
            _undoManager.EndBatchRecord();
        }

        /// <summary>
        /// Rotates only the active element, by the given degrees (0, 90, 180 or 270 from the
        /// handlers below), through the parent form.
        /// </summary>
        void ChangeElementRotation(int rotation)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            ElementModel element = GetActiveElement();
            if (parent != null && parent.SelectedViewIndex == _viewIndex &&
                element != null)
            {
                parent.ChangeElementRotation(element, rotation);
                NotifySelectionChangedEventHandler(this, true);

            }
        }

        private void elementRotation0ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRotation(0);
        }

        private void elementRotation90ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRotation(90);
        }

        private void elementRotation180ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRotation(180);
        }

        private void elementRotation270ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRotation(270);
        }

        /// <summary>
        /// Replaces the graphic file through the parent, and only while this view is the parent's
        /// selected view.
        /// </summary>
        private void elementChangeGraphicFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
                parent.ChangeGraphicFile();
        }

        /// <summary>
        /// Converts the selected elements into one graphic element. It renders them to a bitmap,
        /// trims the blank border and applies the chosen rotation, then saves the result as a BMP
        /// in the temp folder. In one undo batch it then deletes the originals and creates a
        /// graphic from that file at the trimmed position.
        /// </summary>
        private void elementConvertToGraphicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<ElementModel> elements = GetSelectedElements(true);
            if (elements.Count == 0)
                return;

            // If any selected element spans printheads, the new graphic is created as spanning
            // too.
            bool spanMultiHeads = false;
            foreach (ElementModel element in elements)
            {
                spanMultiHeads |= element.PrintheadSpan;
            }
            // The last-used rotation and DPI correction prefill the dialog. They are written back
            // to settings only when the user confirms with OK.
            bool useDpi = Host.Settings.ConvertToGraphicDpiCorrection;
            float rotate = Host.Settings.ConvertToGraphicRotation;
            using (MessageConvertToGraphicForm dlg = new MessageConvertToGraphicForm())
            {
                dlg.Initialize(elements, rotate, useDpi);

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                dlg.GetData(out rotate, out useDpi);

                Host.Settings.ConvertToGraphicDpiCorrection = useDpi;
                Host.Settings.ConvertToGraphicRotation = rotate;
            }

            // Rendering uses the first element's printhead data. rect is passed by ref to receive
            // the area the rendered elements cover.
            MessageModel.PrintheadData data = elements[0].PrintheadData;
            Rectangle rect = Rectangle.Empty;
            Bitmap bmp = null;
            try
            {
                bool resolutionAdjust = !spanMultiHeads;
                resolutionAdjust = true; // always adjust for easy JCAM usage.
                bmp = elements[0].PrintheadData.SaveElementsBitmap(elements, resolutionAdjust, false, ref rect);

                // The bitmap is tagged with the head's horizontal and vertical DPI before
                // trimming.
                bmp.SetResolution(data.DpiX, data.DpiY);
                Rectangle r;

                // TrimBitmap returns a new bitmap plus r, the kept area inside the old one. rect
                // is shifted and resized to match. For example, rect at (50,20) with r at (3,4)
                // and size 10x8 becomes (53,24) with size 10x8.
                bmp = MonoBitmapDotMatrixHelper.TrimBitmap(bmp, out r);

                rect.Offset(r.Location);
                rect.Size = r.Size;

                // Multiples of 90 degrees rotate the bitmap in place. Other angles go through
                // RotateBmpAtDegrees with the angle negated (45 becomes -45), and that call
                // returns a new bitmap.
                if (rotate != 0)
                {
                    if (rotate % 90 == 0)
                    {
                        MonoBitmapDotMatrixHelper.RotateBitmap(bmp, (int)rotate);
                    }
                    else
                    {
                        bmp = MonoBitmapDotMatrixHelper.RotateBmpAtDegrees(bmp, -rotate);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while rendering, trimming or rotating shows the message and returns
                // before anything in the message is changed.
                GeneralUtility.ShowError(this, ex.Message);
                return;
            }


            if (bmp != null)
            {
                // The file name is built from the ElementConvertGraphicFileName format and today's
                // date. Any existing file at that path is deleted before saving.
                string strTempBmpFile = Host.TempFolder +
                    string.Format(GraphicElementModel.ElementConvertGraphicFileName, DateTime.Now.ToString("yyyyMMdd"));
                try
                {
                    FileIOUtility.TryDeleteFile(strTempBmpFile);
                    FileIOUtility.SaveBitmapFile(bmp, strTempBmpFile, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(this,
                        ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_ERROR_SAVECONVERTBMP",strTempBmpFile,ex.Message));
                    return;
                }
                finally
                {
                    // The bitmap is disposed whether or not the save succeeded. The new graphic
                    // element is created from the saved file, not from this bitmap.
                    bmp.Dispose();
                    bmp = null;
                }

                // Deletion of the originals and creation of the graphic are recorded as one undo
                // step.
                _undoManager.BeginBatchRecord();

                MessageEditorForm parent = ParentForm as MessageEditorForm;
                parent.DeleteElements(elements, true, true);

                // The graphic is placed on the first element's head at the trimmed area's top-left
                // corner.
                GraphicElementModel model = parent.CreateGraphicElement(data, rect.Location, strTempBmpFile,
                    spanMultiHeads);

                // DPI correction scales the width by DpiX/DpiY and turns off the aspect-ratio
                // lock. For example, with DpiX 300 and DpiY 150, a width of 100 becomes 200.
                if (useDpi)
                {
                    Size size = model.GraphicSize;
                    size.Width = (int)Math.Round(size.Width * (data.DpiX / data.DpiY));
                    model.KeepAspectRatio = false;
                    model.GraphicSize = size;
                }

                _undoManager.EndBatchRecord();
            }
        }

        /// <summary>
        /// Opens the property editor for the active element, and only while this view is the
        /// parent's selected view.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                if (GetActiveElement() != null)
                {
                    parent.NotifyDocumentItemBeginEdit(GetActiveElement(), false);
                }
            }
        }

        /// <summary>
        /// Delegates to the printhead command, so it configures the printer of the head at
        /// _selectedPrintheadIndex.
        /// </summary>
        private void elementConfigurePrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printheadConfigurePrinterToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Sets the check marks from the distinct Reposition values in the selection. With one
        /// distinct value, its item is Checked. With several, each value present is Indeterminate
        /// and the rest are Unchecked. For example, a NoChange element and a CenterAligned element
        /// make both of those items Indeterminate. An empty selection leaves every item Unchecked.
        /// </summary>
        private void elementRepositionToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            List<ElementModel> elements = GetSelectedElements(true);
            List<ElementRepositionEnum> repositions = new List<ElementRepositionEnum>();
            foreach (ElementModel element in elements)
            {
                if (!repositions.Contains(element.Reposition))
                    repositions.Add(element.Reposition);
            }

            CheckState checkState = repositions.Count > 1 ? CheckState.Indeterminate : CheckState.Checked;
            elementRepositionNoChangeToolStripMenuItem.CheckState = repositions.Contains(ElementRepositionEnum.NoChange) ? checkState : CheckState.Unchecked;
            elementRepositionRightAlignedMarginToolStripMenuItem.CheckState = repositions.Contains(ElementRepositionEnum.RightAligned) ? checkState : CheckState.Unchecked;
            elementRepositionCenterAlignedToolStripMenuItem.CheckState = repositions.Contains(ElementRepositionEnum.CenterAligned) ? checkState : CheckState.Unchecked;
            elementRepositionScaleToolStripMenuItem.CheckState = repositions.Contains(ElementRepositionEnum.ScaleRatio) ? checkState : CheckState.Unchecked;
        }

        private void elementRepositionNoChangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRepositionWay(ElementRepositionEnum.NoChange);
        }

        private void elementRepositionRightAlignedMarginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRepositionWay(ElementRepositionEnum.RightAligned);
        }

        private void elementRepositionCenterAlignedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRepositionWay(ElementRepositionEnum.CenterAligned);
        }

        private void elementRepositionScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeElementRepositionWay(ElementRepositionEnum.ScaleRatio);
        }

        /// <summary>
        /// Assigns the chosen reposition mode to every selected element in one undo step. An empty
        /// selection does nothing.
        /// </summary>
        private void ChangeElementRepositionWay(ElementRepositionEnum reposition)
        {
            List<ElementModel> elements = GetSelectedElements(true);
            if (elements.Count == 0)
                return;

            ActionItem item = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements);
            foreach (ElementModel element in elements)
            {
                element.Reposition = reposition;
            }
            _undoManager.EndBatchRecord();
        }

        #endregion
        #region Printhead Event Handlers

        /// <summary>
        /// Syncs the printhead menu items with the selected head's data. If no head is found at
        /// _selectedPrintheadIndex, the items keep their previous state.
        /// </summary>
        private void printheadContextMenu_Opening(object sender, CancelEventArgs e)
        {
            MessageModel.PrintheadData data = GetPrintheadDataByIndex(_selectedPrintheadIndex);
            if (data != null)
            {
                printheadEnablePrintToolStripMenuItem.Visible = Host.Settings.ShowEnablePrint;
                // Enable-print is shown only when the setting allows it. It can be clicked only if
                // the printer supports QueryInput.
                printheadEnablePrintToolStripMenuItem.Enabled = data.Printhead.Printer.IsFeatureSupported( PrinterFeatureEnum.QueryInput);
                printheadEnablePrintToolStripMenuItem.Checked = data.PrintEnable;
                printheadInversePrintToolStripMenuItem.Checked = data.InversePrint;
                printheadInvertPrintToolStripMenuItem.Checked = data.InvertPrint;

                // Each hits item's Tag holds its hit count, and a Tag that fails to parse counts
                // as 0. The item matching the head's MultipleHits is checked and shows no image;
                // the others show the submenu's image. Items above the printer's maximum are
                // hidden, and the whole submenu is hidden unless the maximum is above 1. For
                // example, with a maximum of 3, an item tagged 4 is hidden.
                int maxMultipleHits = data.Printhead.Printer.GetMaxXHitsSupported( );
                printheadXHitsToolStripSeparator.Visible = printheadMultipleHitsToolStripMenuItem.Visible = maxMultipleHits > 1;
                foreach( ToolStripMenuItem mnu in printheadMultipleHitsToolStripMenuItem.DropDownItems )
                {
                    int hits = 0;
                    Int32.TryParse( mnu.Tag.ToString( ), out hits );
                    mnu.Checked = data.MultipleHits == hits;
                    mnu.Image = mnu.Checked ? null : printheadMultipleHitsToolStripMenuItem.Image;
                    mnu.Visible = hits <= maxMultipleHits;
                }

                MessageEditorForm parent = ParentForm as MessageEditorForm;
                // Printer configuration and its separator appear only when the parent form allows
                // it.
                printheadConfigurePrinterToolStripSeparator.Visible = parent != null && parent.AllowConfigurePrinter;
                printheadConfigurePrinterToolStripMenuItem.Visible = parent != null && parent.AllowConfigurePrinter;
            }
        }

        /// <summary>
        /// Flips PrintEnable directly on the selected head's data, then refreshes the dependent
        /// views.
        /// </summary>
        private void printheadEnablePrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageModel.PrintheadData data = GetPrintheadDataByIndex(_selectedPrintheadIndex);
            if (data != null)
            {
                data.PrintEnable = !data.PrintEnable;
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Flips the head-level InversePrint flag; this acts on the head's data, not on element
        /// selection.
        /// </summary>
        private void printheadInversePrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageModel.PrintheadData data = GetPrintheadDataByIndex(_selectedPrintheadIndex);
            if (data != null)
            {
                data.InversePrint = !data.InversePrint;
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Flips the head-level InvertPrint flag in the same way.
        /// </summary>
        private void printheadInvertPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageModel.PrintheadData data = GetPrintheadDataByIndex(_selectedPrintheadIndex);
            if (data != null)
            {
                data.InvertPrint = !data.InvertPrint;
                NotifySelectionChangedEventHandler(this, true);
            }
        }

        /// <summary>
        /// Sets the hit count from the clicked item's Tag, where an unparsable Tag gives 0. It
        /// notifies only when the value actually changes.
        /// </summary>
        private void printheadXHitToolStripMenuItem_Click( object sender, EventArgs e )
        {
            ToolStripMenuItem mnu = sender as ToolStripMenuItem;
            if( mnu != null )
            {
                // select Hits
                int hits = 0;
                Int32.TryParse( mnu.Tag.ToString( ), out hits );
                MessageModel.PrintheadData data = GetPrintheadDataByIndex( _selectedPrintheadIndex );
                if( data != null )
                {
                    if( data.MultipleHits != hits )
                    {
                        data.MultipleHits = hits;
                        NotifySelectionChangedEventHandler( this, true );
                    }
                }
            }
        }

        /// <summary>
        /// Opens printer configuration for the selected head's printer through the parent form.
        /// </summary>
        private void printheadConfigurePrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageModel.PrintheadData data = GetPrintheadDataByIndex(_selectedPrintheadIndex);
            if (data != null)
            {
                MessageEditorForm parent = ParentForm as MessageEditorForm;
                parent.ConfigurePrinter(data.Printhead.Printer);
            }
        }

        #endregion

        #region SubStrate Event Handlers

        /// <summary>
        /// Prepares the substrate menu, and only while this view is the parent's selected view. The
        /// three paste items are enabled together when the clipboard has data. Barcode creation
        /// depends on the selected head's printer type.
        /// </summary>
        private void substrateContextMenu_Opening(object sender, CancelEventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                substratePasteAndScaleToolStripMenuItem.Enabled =
                    substratePasteByJetsToolStripMenuItem.Enabled =
                    substratePasteToolStripMenuItem.Enabled = parent.IsClipboardDataAvailable();

                createBarcodeToolStripMenuItem.Enabled = SelectedPrintheadData.Printhead.Printer.PrinterType.SupportBarcode();

                while (_graphicGalleryItems == null)
                {
                    System.Threading.Thread.Sleep(100);
                }
                // Gallery items are added only while the drop-down is still empty, so reopening
                // the menu does not add them twice.
                if (_graphicGalleryItems.Length > 0 && createGraphicFromGalleryToolStripMenuItem.DropDownItems.Count == 0)
                {
                    createGraphicFromGalleryToolStripMenuItem.DropDownItems.AddRange(_graphicGalleryItems);
                }
                createGraphicFromGalleryToolStripMenuItem.Visible = createGraphicFromGalleryToolStripMenuItem.DropDownItems.Count > 0;

                // When the selected head is a copy of another head, every item from the top down
                // to and including substratePropertiesToolStripSeparator is hidden. The check
                // comes after setting visibility, so the separator itself is included, and items
                // below it keep their visibility.
                bool visible = !SelectedPrintheadData.IsCopyOfHead;
                for (int i = 0; i < substrateContextMenu.Items.Count; i++)
                {
                    substrateContextMenu.Items[i].Visible = visible;
                    if (substrateContextMenu.Items[i] == substratePropertiesToolStripSeparator)
                        break;
                }

                // Printer configuration items follow the parent form's permission.
                substrateConfigurePrinterToolStripSeparator.Visible = parent.AllowConfigurePrinter;
                substrateConfigurePrinterToolStripMenuItem.Visible = parent.AllowConfigurePrinter;
            }
        }

        /// <summary>
        /// Enables VP-code creation only for printers with the Indicator feature, and calculation
        /// fields only for printers with InternalData.
        /// </summary>
        private void createCalculationFieldToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                createVPCodeToolStripMenuItem.Enabled = SelectedPrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.Indicator);
                createCalcFieldToolStripMenuItem.Enabled = SelectedPrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.InternalData);
            }
        }

        /// <summary>
        /// A plain paste turns into a paste by jets when Shift is held.
        /// </summary>
        private void substratePasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool byJets = Host.IsShiftKeyPressed();
            PasteElements(MessageAutoScaleModeEnum.AutoScaleOff, byJets);
        }

        /// <summary>
        /// Checks the scale item that matches the stored PasteScaleMode. The AutoScaleOff mode
        /// matches none of them.
        /// </summary>
        private void substratePasteAndScaleToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            MessageAutoScaleModeEnum scaleMode = Host.Settings.PasteScaleMode;
            substratePasteScaleFitPrintheadToolStripMenuItem.Checked = scaleMode == MessageAutoScaleModeEnum.AutoScaleFit;
            substratePasteScaleSameWidthToolStripMenuItem.Checked = scaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidth;
            substratePasteScaleSameHeightToolStripMenuItem.Checked = scaleMode == MessageAutoScaleModeEnum.AutoScaleSameHeight;
            substratePasteScaleSameWidthHeightToolStripMenuItem.Checked = scaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidthHeight;
        }

        private void substratePasteByJetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteElements(MessageAutoScaleModeEnum.AutoScaleOff, true);
        }

        /// <summary>
        /// Each scale item stores its mode as the new default before pasting with it. These scaled
        /// pastes are never by jets.
        /// </summary>
        private void substratePasteScaleFitTheTargetPrintheadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Host.Settings.PasteScaleMode = MessageAutoScaleModeEnum.AutoScaleFit;
            PasteElements(MessageAutoScaleModeEnum.AutoScaleFit, false);
        }

        private void substratePasteScaleSameWidthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Host.Settings.PasteScaleMode = MessageAutoScaleModeEnum.AutoScaleSameWidth;
            PasteElements(MessageAutoScaleModeEnum.AutoScaleSameWidth, false);
        }

        private void substratePasteScaleSameHeightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Host.Settings.PasteScaleMode = MessageAutoScaleModeEnum.AutoScaleSameHeight;
            PasteElements(MessageAutoScaleModeEnum.AutoScaleSameHeight, false);
        }

        private void substratePasteScaleSameWidthAndHeightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Host.Settings.PasteScaleMode = MessageAutoScaleModeEnum.AutoScaleSameWidthHeight;
            PasteElements(MessageAutoScaleModeEnum.AutoScaleSameWidthHeight, false);
        }

        /// <summary>
        /// Pastes at the point held in substrateContextMenu.Tag. The unboxing cast requires Tag to
        /// hold a Point.
        /// </summary>
        void PasteElements(MessageAutoScaleModeEnum scaleMode, bool byJets)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                Point pt = (Point)substrateContextMenu.Tag;
                parent.Paste( pt, scaleMode, byJets );
            }
        }

        /// <summary>
        /// Creates a text element at the context-menu point, and only while this view is the
        /// parent's selected view.
        /// </summary>
        private void createTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                Point pt = (Point)substrateContextMenu.Tag;
                parent.CreateTextElement(pt);
            }
        }

        /// <summary>
        /// Creates a paragraph-text element at the context-menu point.
        /// </summary>
        private void createParaTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                Point pt = (Point)substrateContextMenu.Tag;
                parent.CreateParaTextElement(pt);
            }
        }

        /// <summary>
        /// Creates a counter element at the context-menu point.
        /// </summary>
        private void createCounterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                Point pt = (Point)substrateContextMenu.Tag;
                parent.CreateCounterElement(pt);
            }
        }

        /// <summary>
        /// Creates a date element at the context-menu point.
        /// </summary>
        private void createDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm parent = ParentForm as MessageEditorForm;
            if (parent != null && parent.SelectedViewIndex == _viewIndex)
            {
                Point pt = (Point)substrateContextMenu.Tag;
                parent.CreateDateElement(pt);
            }
        }

        #endregion
    }
}
