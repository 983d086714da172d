/*
 * Turns a Ctrl-drag in the diagram view into a copy followed by a move. When a drag starts with
 * Ctrl held, StartDraw opens a Copy undo batch, asks the message view to duplicate the selection
 * into two paired lists, and starts a move of the current selection. OnMouseUp runs after the base
 * release handling. It renumbers auto-data copies that ended up on another printer, clears the
 * pairs and closes the batch. StartDraw also closes any batch left open by an earlier interaction
 * before it starts a new one.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.WinForms.Behaviors;
using NorleRio.Orion.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorleRio.Orion.UI
{
    public class ControlToCopyBehavior : ModifyBehavior
    {
        private MessageViewChildForm _messageView = null;
        /// <summary>
        /// Filled by DuplicateSelection. Entry i of _duplicatedElements is the copy of entry i of
        /// _sourceElements, and OnMouseUp relies on that pairing when it compares printers.
        /// </summary>
        private List<ElementModel> _sourceElements = new List<ElementModel>();
        private List<ElementModel> _duplicatedElements = new List<ElementModel>();
        /// <summary>
        /// The Copy batch that is open between StartDraw and OnMouseUp; null when no batch is open.
        /// </summary>
        private ActionItem _undoAction = null;
        private UndoManager _undoManager = null;

        protected internal ControlToCopyBehavior(DiagramView diagramView, UndoManager undoManager, MessageViewChildForm messageView)
            : base(diagramView)
        {
            _undoManager = undoManager;
            _messageView = messageView;
            diagramView.ModifierKeyActions.Shift = ModifierKeyAction.Select;
            // Ctrl gets no built-in modifier action, so a drag with Ctrl held reaches StartDraw
            // and ShouldMoveSelection, which treat it as a copy.
            diagramView.ModifierKeyActions.Control = ModifierKeyAction.None;
        }

        protected OrionElementNode GetElementNode(ElementModel element)
        {
            return _messageView.GetElementNode(element);
        }
        public override bool ShouldMoveSelection(PointF point)
        {
            // Returns true unless Ctrl is held; with Ctrl held, StartDraw supplies its own move
            // state instead.
            if ((Control.ModifierKeys & Keys.Control) == 0)
                return true;

            return false;
        }

        protected override void OnMouseUp(Point mousePosition, MouseButtons mouseButton)
        {
            // The base handling runs first, so the printer data compared below is read after the
            // release has been processed.
            base.OnMouseUp(mousePosition, mouseButton);

            if (_sourceElements.Count > 0)
            {
                for(int i=0; i<_sourceElements.Count; i++) {
                    // Example: an auto-data original with index 5 whose copy now belongs to
                    // another printer gets that printer's GetNextAutoDataIndex(5); copies on the
                    // same printer are left unchanged.
                    if (_sourceElements[i].ElementType == ElementTypeEnum.AutoData && _sourceElements[i].PrintheadData.PrinterData != _duplicatedElements[i].PrintheadData.PrinterData)
                    {
                        //This element has been moved to a different head. Maintain its serial number
                        _duplicatedElements[i].AutoDataIndex = _duplicatedElements[i].PrintheadData.PrinterData.GetNextAutoDataIndex(_sourceElements[i].AutoDataIndex);
                    }
                }
                _sourceElements.Clear();
                _duplicatedElements.Clear();
            }

            if (_undoAction != null)
            {
                // A batch with no child actions is cancelled rather than committed, so a Ctrl-drag
                // that recorded nothing leaves no undo step.
                if (_undoAction.ChildActions.Count > 0)
                    _undoManager.EndBatchRecord();
                else
                    _undoManager.CancelBatchRecord();

                _undoAction = null;
            }
        }

        public override InteractionState StartDraw(PointF point)
        {
            // if we don't finish the ECO properly, in some cases, the batch recording never ends, and we gonna have a problem
            if (_undoAction != null && _undoManager != null)
            {
                if (_undoAction.ChildActions.Count > 0)
                    _undoManager.EndBatchRecord();
                else
                    _undoManager.CancelBatchRecord();

                _undoAction = null;
            }

            if((Control.ModifierKeys & Keys.Control) != 0)
            {
                _undoAction = _undoManager.BeginBatchRecord(ActionTypeEnum.Copy, null, null, null);
                // DuplicateSelection fills both lists. If it returns false, the batch stays open
                // until the next OnMouseUp or StartDraw closes it.
                if (_messageView.DuplicateSelection(true, _sourceElements, _duplicatedElements))
                {
                    _undoAction.AffectedObject = _sourceElements;
                    Selection selection = DiagramView.Diagram.Selection;
                    if (selection != null && selection.Items.Count > 0)
                    {
                        // Moves the whole current selection as one modify interaction.
                        return new InteractionState(
                            selection,
                            NodeAdjustmentHandle.Move,
                            MindFusion.Diagramming.Action.Modify);
                    }
                }
            }

            return base.StartDraw(point);
        }
    }
}
