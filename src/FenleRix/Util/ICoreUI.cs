/*
 * Contract for the main window host: exposes MainWindow and its CoreViewModel, and lets callers
 * show modals, toggle areas and chrome, and report full device loading.
 */
using FenleRix.Models;

namespace FenleRix.Util
{
    public interface ICoreUI
    {
        MainWindow Actual { get; }
        CoreViewModel CoreModel { get; }

        void ShowModal(ModalTypes type, string message);
        void ShowDeviceListView();

        void DisableAreas();
        void EnableAreas();

        void LowerMainChrome();
        void RaiseMainChrome();

        void DeviceFullLoadComplete(ushort devid);

        void HideDeviceView();
    }
}
