/*
 * Whether a printer's existing messages are kept and overwritten or all removed.
 */
namespace NorleRio.Orion.Model
{
    public enum PrinterMessagesOperationEnum
    {
        KeepAndOverwrite = 0,
        RemoveAll = 1,
    }
}
