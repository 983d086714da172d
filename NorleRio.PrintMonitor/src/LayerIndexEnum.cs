/*
 * Names the label image, zone node and label image mask layers by index.
 */
namespace NorleRio.PrintMonitor
{
    public enum LayerIndexEnum
    {
        LAYERINDEX_LABELIMAGE = 0,
        LAYERINDEX_ZONENODES = 1,
        LAYERINDEX_LABELIMAGEMASK = 2,
    }
}
