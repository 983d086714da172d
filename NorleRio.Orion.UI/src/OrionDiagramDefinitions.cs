namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Diagram layers of the message view, in drawing order (MessageViewChildForm.CreateLayers adds them in this order).
    /// </summary>
    public enum OrionDiagramLayerIndex
    {
        Base = 0,
        Element = 1,
        Printhead = 2
    }

    /// <summary>
    /// Z-order of the fixed nodes of the base layer (the ZINDEX_PHOTOCELL/ZINDEX_SUBSTRATE values of MessageViewChildForm).
    /// </summary>
    public enum OrionDiagramZIndex
    {
        PrintheadLineZIndex = 3,
        SubstrateZIndex = 4
    }
}
