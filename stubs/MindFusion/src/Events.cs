// Stand-in for MindFusion.Diagramming (MindFusion Diagramming for WinForms): event arguments of
// the Diagram events and the state of a mouse interaction.
using System;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    public class DiagramEventArgs : EventArgs
    {
        public DiagramEventArgs(MouseButtons mouseButton, PointF mousePosition)
        {
            MouseButton = mouseButton;
            MousePosition = mousePosition;
        }

        internal DiagramEventArgs(IGraphics graphics)
        {
            Graphics = graphics;
        }

        public MouseButtons MouseButton { get; private set; }
        /// <summary>In document coordinates.</summary>
        public PointF MousePosition { get; private set; }
        /// <summary>Set for drawing events; document coordinates.</summary>
        public IGraphics Graphics { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(DiagramNode node)
        {
            Node = node;
        }

        internal NodeEventArgs(DiagramNode node, PointF mousePosition, MouseButtons mouseButton, AdjustmentHandles adjustmentHandle)
        {
            Node = node;
            MousePosition = mousePosition;
            MouseButton = mouseButton;
            AdjustmentHandle = adjustmentHandle;
        }

        public DiagramNode Node { get; private set; }
        public PointF MousePosition { get; private set; }
        public MouseButtons MouseButton { get; private set; }
        public AdjustmentHandles AdjustmentHandle { get; private set; }
    }

    /// <summary>Raised before a change; setting Cancel refuses it.</summary>
    public class NodeValidationEventArgs : EventArgs
    {
        internal NodeValidationEventArgs(DiagramNode node, PointF mousePosition, AdjustmentHandles adjustmentHandle, RectangleF selectionRectangle)
        {
            Node = node;
            MousePosition = mousePosition;
            AdjustmentHandle = adjustmentHandle;
            SelectionRectangle = selectionRectangle;
        }

        public DiagramNode Node { get; private set; }
        public PointF MousePosition { get; private set; }
        public AdjustmentHandles AdjustmentHandle { get; private set; }
        /// <summary>The rubber band when selecting by dragging; empty for a click.</summary>
        public RectangleF SelectionRectangle { get; private set; }
        public bool Cancel { get; set; }
    }

    public class SelectionEventArgs : EventArgs
    {
        internal SelectionEventArgs(Selection selection, PointF mousePosition)
        {
            Selection = selection;
            MousePosition = mousePosition;
        }

        public Selection Selection { get; private set; }
        public PointF MousePosition { get; private set; }
    }

    public class SelectionValidationEventArgs : EventArgs
    {
        internal SelectionValidationEventArgs(Selection selection, PointF mousePosition)
        {
            Selection = selection;
            MousePosition = mousePosition;
        }

        public Selection Selection { get; private set; }
        public PointF MousePosition { get; private set; }
        public bool Cancel { get; set; }
    }

    public class DrawNodeEventArgs : EventArgs
    {
        internal DrawNodeEventArgs(DiagramNode node, IGraphics graphics, RectangleF bounds)
        {
            Node = node;
            Graphics = graphics;
            Bounds = bounds;
        }

        public DiagramNode Node { get; private set; }
        /// <summary>Node coordinates: the origin is the top-left corner of the node.</summary>
        public IGraphics Graphics { get; private set; }
        /// <summary>The node rectangle in node coordinates.</summary>
        public RectangleF Bounds { get; private set; }
    }

    public class DrawItemEventArgs : EventArgs
    {
        internal DrawItemEventArgs(DiagramItem item, IGraphics graphics)
        {
            Item = item;
            Graphics = graphics;
        }

        public DiagramItem Item { get; private set; }
        /// <summary>Document coordinates.</summary>
        public IGraphics Graphics { get; private set; }
    }

    /// <summary>Asks which adjustment handle of the item lies under the mouse; HitResult is the answer.</summary>
    public class HitTestEventArgs : EventArgs
    {
        internal HitTestEventArgs(DiagramItem item, PointF mousePosition)
        {
            Item = item;
            MousePosition = mousePosition;
        }

        public DiagramItem Item { get; private set; }
        public PointF MousePosition { get; private set; }
        public AdjustmentHandle HitResult { get; set; }
    }

    /// <summary>What a mouse press started: the item (a node or the Selection) and the handle dragged.</summary>
    public class InteractionState
    {
        public InteractionState(object currentItem, AdjustmentHandle adjustmentHandle, Action action)
        {
            CurrentItem = currentItem;
            AdjustmentHandle = adjustmentHandle;
            Action = action;
        }

        public object CurrentItem { get; private set; }
        public AdjustmentHandle AdjustmentHandle { get; private set; }
        internal Action Action { get; private set; }
        /// <summary>True once the mouse has moved; a state ending with it set is completed as a modification.</summary>
        public bool MouseMoved { get; set; }
    }

    /// <summary>Undo settings of a diagram; the stand-in keeps no undo history of its own.</summary>
    public class DiagramUndoManager
    {
        public bool UndoEnabled { get; set; }
    }
}
