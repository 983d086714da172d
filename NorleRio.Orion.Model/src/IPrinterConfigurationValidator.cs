/*
 * Checks a printer configuration against its printer: one method normalizes the properties, the
 * other validates them, each returning bool.
 */
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public interface IPrinterConfigurationValidator
    {
        bool NormalizeConfigurationProperties(PrinterModel printer, PrinterConfigurationModel configuration);

        bool ValidateProperties(PrinterModel printer, PrinterConfigurationModel configuration);
    }
}
