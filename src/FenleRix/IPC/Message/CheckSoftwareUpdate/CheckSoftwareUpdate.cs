/*
 * Codes for which software component an update check concerns and what outcome it reports. Neither
 * enum sets values after its first member, so each value follows declaration order from zero.
 */
namespace FenleRix.IPC.Message.CheckSoftwareUpdate
{
    public enum SoftwareId
    {
        Software = 0,
        DeviceFirmware,
        DeviceVideo,
        DeviceUI,
        Unifying,
        ExistingPackages,
        FullSoftware,
        UnknownDevice
    }

    public enum SoftwareUpdateResult
    {
        NoUpdateAvailable = 0,
        DownloadSuccess,
        DownloadFailure,
        InstallSuccess,
        InstallFailure,
        DownloadInProgress,
        InstallInProgress,
        NoInternetConnection,
        ReadyForInstallation,
        NoneReadyForInstallation,
        PendingUpdatesInstallComplete,
        InstallCancelled,
        PendingUpdatesSkipped,
        ForceInstallUpdate
    }
}
