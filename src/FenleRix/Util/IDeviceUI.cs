/*
 * Contract for a per-device view: a UserControl identified by a ushort device id, holding a
 * DeviceViewModel and a link back to its ICoreUI host. It exposes the device image as bitmap,
 * brush, point and size, and takes calls for being added to or removed from view, area toggling,
 * keyboard input from outside, video playback, modal round trips and each device event args type
 * defined alongside it.
 */
using FenleRix.Models;
using FenleRix.Models.Device.VideoInfo;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FenleRix.Util
{
    public interface IDeviceUI
    {
        ushort DeviceId { get; }

        #region Rendering
        BitmapImage DeviceImage { get; }
        ImageBrush DeviceImageBrush { get; }
        Point DeviceImagePoint { get; }
        Size DeviceImageSize { get; }
        #endregion

        UserControl Actual { get; }

        DeviceViewModel DeviceModel { get; }

        ICoreUI CoreWindow { get; }

        /// <summary>
        /// DeviceModel has only a getter, so the model is assigned through this method.
        /// </summary>
        void SetDeviceModel(DeviceViewModel model);
        void SetVideoInfo(VideoInfo vInfo);

        void AddedToView();
        void RemovedFromView();

        void EnableAreas();
        void DisableAreas();

        void RestoreDefaults();

        /// <summary>
        /// Takes a key as a virtual-key code plus one flag for each modifier, not as a WPF key
        /// event.
        /// </summary>
        void ExternalKeyFeeder(int vkCode, bool shift, bool control, bool alt, bool win);

        void StopVideo();
        void UpdateVideoPlayback();

        KeyEventArgs ExternalKeyDown(KeyEventArgs e);

        void ShowModal(ModalTypes type, string message);
        /// <summary>
        /// Receives both the modal kind and the chosen button, so one handler can serve every
        /// modal.
        /// </summary>
        void ReturnFromModal(ModalTypes type, ButtonTypes button);

        void ManualUpdateStarted();

        void ConnectivityChanged(ConnectivityStatusChangedEventArgs e);
        void BatteryChanged(BatteryStatusChangedEventArgs e);
        void FirmwareChanged(FirmwareVersionChangedEventArgs e);
        void DeviceArrived(DeviceArrivedEventArgs e);
        void DeviceDeparted(DeviceDepartedEventArgs e);
        void SoftwareUpdates(SoftwareUpdateResultsEventArgs e);
    }
}
