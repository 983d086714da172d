using NorleRio.Orion.Utility;
using System;

namespace NorleRio.Orion.Model
{
    public enum MessageViewModeEnum
    {
        Auto = 0,
        SplitView = 1,
        TabView = 2
    }

    public enum MessageExportModeEnum
    {
        USBStickMode,
        ShareFolderMode
    }

    /// <summary>
    /// Values are implicit 0–4, so inserting a member shifts those after it.
    /// </summary>
    public enum MessageAutoScaleModeEnum
    {
        AutoScaleOff,
        AutoScaleFit,
        AutoScaleSameWidth,
        AutoScaleSameHeight,
        AutoScaleSameWidthHeight,
    }

    /// <summary>
    /// Explicit values 0–8 keep each member's number fixed if members are reordered.
    /// </summary>
    public enum MessageViewZoomEnum
    {
        Scale50 = 0,
        Scale100 = 1,
        Scale200 = 2,
        SubstrateTopLeftScale100 = 3,

        /// <summary>
        /// fit it view
        /// </summary>
        MessageView = 4,

        /// <summary>
        /// fit substrate view
        /// </summary>
        SubstrateView = 5,

        /// <summary>
        /// fit printhead and refit when selected element out of view
        /// </summary>
        PrintheadView = 6,

        WholeLayoutView = 7,

        /// <summary>
        /// fit the selected element
        /// </summary>
        SelectionView = 8
    }

    public interface IZoomView
    {
        event EventHandler ZoomFactorChanged;

        float ZoomFactor { get; set; }

        void ZoomIn();

        void ZoomOut();

        void ZoomTo(MessageViewZoomEnum view);

        float ScrollX { get; set; }

        float ScrollY { get; set; }
    }
}
