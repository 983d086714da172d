/*
 * Padding choices: zeros as 0, spaces as 1, none as 2.
 */
namespace NorleRio.Orion.Model
{
    public enum PaddingEnum
    {
        Zero = 0,
        Space = 1,
        None = 2
    }
}
