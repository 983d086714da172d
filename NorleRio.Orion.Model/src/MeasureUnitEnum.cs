/*
 * Length units: after Unknown at -1 the rest count on as 0, 1 and 2.
 */
namespace NorleRio.Orion.Model
{

    public enum MeasureUnitEnum
    {
        Unknown = -1,
        Inches,
        Centimeters,
        Millimeters
    }
}
