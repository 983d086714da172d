/*
 * Enums for printhead side, printer product and category, and the progress states of product item
 * checks and downloads, plus a contract for server modules that can be unloaded and raise loaded
 * and unloaded events.
 */
namespace NorleRio.Orion.Model
{
    using NorleRio.Orion.Utility;

    using System;

    public enum PrintheadSideEnum
    {
        Left,
        Right
    }

    public enum PrinterProductEnum
    {
        Jetline = 0,
        CoPilot = 1,
        CoPilotTurbo = 2,
        CoPilotDOD = 3,
        SoloPilot = 4,
        CIJ = 5
    }

    public enum PrinterCategoryEnum
    {
        Unknown = -1,
        InkJet = 0,
        DOD = 1,
        CIJ = 2
    }

    public interface IServerModule
    {
        event EventHandler ModuleLoaded;

        event EventHandler ModuleUnloaded;

        void Unload();
    }

    /// <summary>
    /// Values rise from -1000 to DownloadComplete at 200 with Downloading at 0, so comparing values
    /// follows this order.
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

        // Names Orion's update checker (001 AppUpdateChecker) uses for the states above.
        WaitUpdate = WaitingForChecking,
        VersionNotFound = CheckSkipped,
        DownloadSuccess = UpToDate,
        UpdateAvailable = WaitingForDownload,
        DownloadFailed = DownloadError,
        DownloadCancelled = DownloadCanceled,
        DownloadProgressing = Downloading,
    }
}
