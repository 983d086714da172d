/*
 * Groups the model's enumerations for data changes, printer override modes, log levels, measure
 * units, print document status and type, printer categories, product item progress, system images
 * and zone types.
 */
namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Unknown sits at -1 below None, the same placement used for Unknown in MeasureUnitEnum,
    /// PrintDocStatusEnum, PrintDocTypeEnum, PrinterCategoryEnum and ZoneTypeEnum.
    /// </summary>
    public enum DataChangeFlagEnum
    {
        Unknown = -1,
        None = 0,
        ItemAdded = 1,
        ItemUpdated = 2,
        ItemRemoved = 3,
        DataRefreshed = 4,
    }

    public enum DefaultPrinterOverrideEnum
    {
        NoOverride = 0,
        PromptUser = 1,
        ExternalFile = 2,
    }

    public enum LogTypeEnum
    {
        Information = 0,
        Warning = 1,
        Error = 2,
    }

    public enum MeasureUnitEnum
    {
        Unknown = -1,
        Inches = 0,
        Centimeters = 1,
        Millimeters = 2,
    }

    /// <summary>
    /// Internal, so only this assembly can use it; Error is set apart at -100, below Unknown.
    /// </summary>
    internal enum PrintDocStatusEnum
    {
        Error = -100,
        Unknown = -1,
        Waiting = 0,
        Pause = 1,
        Printing = 2,
        Complete = 3,
    }

    public enum PrintDocTypeEnum
    {
        Unknown = -1,
        ImageDoc = 0,
        ZplFile = 1,
    }

    public enum PrinterCategoryEnum
    {
        Unknown = -1,
        InkJet = 0,
        DOD = 1,
        CIJ = 2,
    }

    /// <summary>
    /// Values rise from WaitingForChecking at -1000 to DownloadComplete at 200 in the listed order,
    /// so a numeric comparison follows that order; only Downloading and DownloadComplete are zero
    /// or above.
    /// </summary>
    public enum ProductItemProgressEnum
    {
        WaitingForChecking = -1000,
        Checking = -800,
        CheckSkipped = -750,
        CheckError = -700,
        CheckCanceled = -600,
        UpToDate = -500,
        WaitingForDownload = -400,
        DownloadError = -300,
        DownloadCanceled = -200,
        Downloading = 0,
        DownloadComplete = 200,
    }

    /// <summary>
    /// NorleRioLogo is numbered apart from the other images, so adding images after
    /// PrintheadTexture leaves it unchanged.
    /// </summary>
    public enum SystemImageEnum
    {
        Photocell = 0,
        NotAvailable = 1,
        PrintheadTexture = 2,
        NorleRioLogo = 100,
    }

    /// <summary>
    /// Rectangle is the only shape value besides Unknown.
    /// </summary>
    public enum ZoneTypeEnum
    {
        Unknown = -1,
        Rectangle = 0,
    }
}
