// Stand-in for MindFusion.Diagramming (MindFusion Diagramming for WinForms): the enumerations
// the callers name.
using System;

namespace MindFusion.Diagramming
{
    /// <summary>Adjustment handles of a node, as flags.</summary>
    [Flags]
    public enum AdjustmentHandles
    {
        None = 0,
        ResizeTopLeft = 1,
        ResizeTopRight = 2,
        ResizeBottomRight = 4,
        ResizeBottomLeft = 8,
        ResizeTopCenter = 16,
        ResizeMiddleRight = 32,
        ResizeBottomCenter = 64,
        ResizeMiddleLeft = 128,
        Move = 256
    }

    /// <summary>
    /// Which handle a NodeAdjustmentHandle stands for. The resize values follow the order of the
    /// AdjustmentHandles bits.
    /// </summary>
    public enum NodeHandleType
    {
        ResizeTopLeft = 0,
        ResizeTopRight = 1,
        ResizeBottomRight = 2,
        ResizeBottomLeft = 3,
        ResizeTopCenter = 4,
        ResizeMiddleRight = 5,
        ResizeBottomCenter = 6,
        ResizeMiddleLeft = 7,
        Move = 8
    }

    /// <summary>
    /// How the selection handles of a node look. Custom leaves drawing and hit testing to the
    /// DrawAdjustmentHandles and HitTestAdjustmentHandles events; None, Invisible and InvisibleMove
    /// draw nothing or no frame. The values are bits, so styles can be combined.
    /// </summary>
    [Flags]
    public enum HandlesStyle
    {
        None = 0,
        SquareHandles = 1,
        EasyMove = 2,
        ShortArrowHandles = 4,
        SelectionLightHandles = 8,
        MoveHandle = 16,
        RotateHandle = 32,
        Invisible = 64,
        InvisibleMove = 128,
        Custom = 256,
        MouseTransform = 512
    }

    /// <summary>
    /// When the DrawNode event is raised for a node: None never; Default, Additional and
    /// NoHandlesAndLines after the node's own drawing (NoHandlesAndLines also hides its selection
    /// handles); Full instead of it.
    /// </summary>
    public enum CustomDraw
    {
        None,
        Default,
        Additional,
        Full,
        NoHandlesAndLines
    }

    /// <summary>Placement of a node's image: TopLeft at its natural size from the corner, Center centred.</summary>
    public enum ImageAlign
    {
        Center,
        TopLeft
    }

    public enum DirectionConstraint
    {
        None,
        Horizontal,
        Vertical
    }

    /// <summary>None draws no shadows; ZOrder draws each node's shadow just below it.</summary>
    public enum ShadowsStyle
    {
        None,
        ZOrder
    }

    public enum GridStyle
    {
        Points,
        Lines
    }

    /// <summary>AllDirections grows the diagram bounds to take in nodes moved outside them.</summary>
    public enum AutoResize
    {
        None,
        AllDirections
    }

    public enum LinkShape
    {
        Polyline
    }

    public enum SimpleShape
    {
        Rectangle
    }

    /// <summary>What an interaction does with its item.</summary>
    public enum Action
    {
        Modify
    }

    public enum GlassEffectType
    {
        Type4
    }

    /// <summary>Named by the callers; they use no values of it.</summary>
    public enum ItemLocatorType
    {
    }
}
