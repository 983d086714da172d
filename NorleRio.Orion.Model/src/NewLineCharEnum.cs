/*
 * Line-ending choices: CR, LF, and both in either order.
 */
namespace NorleRio.Orion.Model
{
    public enum NewLineCharEnum
    {
        CR = 0,
        LF = 1,
        CRLF = 2,
        LFCR = 3
    }
}
