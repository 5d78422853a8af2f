/*
 * Links the UI to a separate manager process through posted window messages. StartTaihoCore looks
 * for the manager's window by class name, launches the executable when the window is absent, then
 * polls for the window and caches its handle in shared static state. Each Send method packs a
 * device id and selectors into wParam and lParam and posts through PostMessageToTaihoCoreWindow.
 * That method redoes start-up and resends the UI handle whenever the cached handle is no longer a
 * window. WindowProc handles the reverse direction, decoding the manager's messages and raising
 * them as routed events on the main window.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using FenleRix.IPC.Message;
using CheckSoftwareUpdate = FenleRix.IPC.Message.CheckSoftwareUpdate;
using FenleRix.IPC.Types;
using Calbelia;

namespace FenleRix.IPC
{
    public static class TaihoCore
    {
        /// <summary>
        /// Kept across calls so a later launch reuses the same Process object; it is created only
        /// when no manager window is found.
        /// </summary>
        private static Process taihoCoreProcess = null;
        /// <summary>
        /// Target of every outbound post; zero until a manager window is found, and overwritten by
        /// each StartTaihoCore call.
        /// </summary>
        private static IntPtr _TaihoCoreWindowHandle = IntPtr.Zero;

        /// <summary>
        /// Returns true when the window already exists or Start succeeded; a true result does not
        /// guarantee a handle, because the window may not appear within the polling time.
        /// </summary>
        public static bool StartTaihoCore()
        {
            var processStarted = true;

            // Looking for the window first avoids launching a second manager when one is already
            // running.
            _TaihoCoreWindowHandle = FindTaihoCoreWindow();
            if (_TaihoCoreWindowHandle == IntPtr.Zero)
            {
                if (taihoCoreProcess == null)
                {
                    var taihoCoreExecutablePath = string.Format(@"{0}\FenleRixMgr.exe", SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.InstallLocation));
                    taihoCoreProcess = new Process();
                    taihoCoreProcess.StartInfo.FileName = taihoCoreExecutablePath;
                }

                // If Start throws, for example because the executable is missing, the result
                // becomes false.
                try
                {
                    processStarted = taihoCoreProcess.Start();
                }
                catch
                {
                    processStarted = false;
                }

                _TaihoCoreWindowHandle = FindTaihoCoreWindow();
                if (processStarted)
                {
                    // Polls up to 500 times with 10 ms sleeps, blocking the calling thread for
                    // about 5 seconds at most.
                    for (var i = 0; i < 500 && _TaihoCoreWindowHandle == IntPtr.Zero; ++i)
                    {
                        Thread.Sleep(10);
                        _TaihoCoreWindowHandle = FindTaihoCoreWindow();
                    }
                }
            }

            return processStarted;
        }

        /// <summary>
        /// Starts the manager if needed, then tells it which window to post replies to; without an
        /// argument the main window's handle is used, which needs Application.Current.MainWindow to
        /// be a MainWindow.
        /// </summary>
        public static void SendUiWindowHandle(IntPtr? uiWindowHandle = null)
        {
            TaihoCore.StartTaihoCore();
            var ptr = uiWindowHandle != null ? uiWindowHandle.Value : ((MainWindow)Application.Current.MainWindow).WindowHandle;
            Interop.PostMessage(_TaihoCoreWindowHandle, (uint)WindowMessages.LDEVICEMGR_UI_HWND_SET, ptr, IntPtr.Zero);
        }

        public static void SendLDeviceManagerUpdateCheck()
        {
            // All update requests share one message: lParam names the software and wParam carries
            // an action code or a device id. Here wParam 0 asks for a plain check.
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CHECK_SOFTWARE_UPDATE, IntPtr.Zero, (IntPtr)(int)CheckSoftwareUpdate.SoftwareId.Software);
        }

        public static void SendFullSoftwareUpdateCheck()
        {
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CHECK_SOFTWARE_UPDATE, IntPtr.Zero, (IntPtr)(int)CheckSoftwareUpdate.SoftwareId.FullSoftware);
        }

        public static void SendPendingUpdatesAvailableCheck()
        {
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CHECK_SOFTWARE_UPDATE, IntPtr.Zero, (IntPtr)(int)CheckSoftwareUpdate.SoftwareId.ExistingPackages);
        }

        public static void SendInstallPendingUpdates()
        {
            // wParam 1 on the pending-packages check asks for them to be installed rather than
            // only reported.
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CHECK_SOFTWARE_UPDATE, (IntPtr)1, (IntPtr)(int)CheckSoftwareUpdate.SoftwareId.ExistingPackages);
        }

        public static void SendSkipAvailablePendingUpdates()
        {
            // wParam 2 asks for the pending packages to be skipped.
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CHECK_SOFTWARE_UPDATE, (IntPtr)2, (IntPtr)(int)CheckSoftwareUpdate.SoftwareId.ExistingPackages);
        }

        public static void SendBatteryStatusQuery(ushort deviceId)
        {
            // The 16-bit id fills the low word of wParam and the high word stays zero, so id 7
            // becomes wParam 0x0007.
            var wParam = new DeviceId(deviceId).WParam;
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_QUERY_BATTERY_STATUS, wParam, IntPtr.Zero);
        }

        public static void SendDeviceFirmwareVersionQuery(ushort deviceId)
        {
            var wParam = new DeviceId(deviceId).WParam;
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_QUERY_FIRMWARE_VERSION, wParam, IntPtr.Zero);
        }

        public static void SendDeviceFirmwareUpdateCheck(ushort deviceId)
        {
            // For device checks wParam holds the device id instead of an action code.
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CHECK_SOFTWARE_UPDATE, new DeviceId(deviceId).WParam, (IntPtr)(int)CheckSoftwareUpdate.SoftwareId.DeviceFirmware);
        }

        public static void SendDeviceVideoUpdateCheck(ushort deviceId)
        {
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CHECK_SOFTWARE_UPDATE, new DeviceId(deviceId).WParam, (IntPtr)(int)CheckSoftwareUpdate.SoftwareId.DeviceVideo);
        }

        public static void SendEnumerateDevices()
        {
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_ENUMERATE_DEVICES, IntPtr.Zero, IntPtr.Zero);
        }

        public static void SendGlobalSettingsChange()
        {
            // The settings-updated message is shared: zero wParam and lParam mean global settings,
            // a device id with zero lParam is what SendRestoreDefaults sends, and a nonzero lParam
            // names a feature.
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CORE_SETTINGS_UPDATED, IntPtr.Zero, IntPtr.Zero);
        }

        public static void SendRestoreDefaults(ushort deviceId)
        {
            var wParam = new DeviceId(deviceId).WParam;
            // A deviceId of 0 yields exactly the message SendGlobalSettingsChange posts.
            PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CORE_SETTINGS_UPDATED, wParam, IntPtr.Zero);
        }

        /// <summary>
        /// Posts nothing when featureId is 0 and returns true either way, so the result does not
        /// show whether a message went out.
        /// </summary>
        public static bool SendFeatureSettingsChange(ushort deviceId, ushort featureId, ushort featureHint)
        {
            if (featureId > 0)
            {
                var wParam = new DeviceId(deviceId).WParam;
                // Feature id goes in the low word and the hint in the high word: featureId 0x12
                // with hint 3 gives lParam 0x00030012.
                var lParam = (IntPtr)(featureId + (featureHint << 16));

                PostMessageToTaihoCoreWindow((uint)WindowMessages.LDEVICEMGR_CORE_SETTINGS_UPDATED, wParam, lParam);
            }
            return true;
        }

        public static void OnUiWindowHandleAck(IntPtr uiWindowHandle)
        {
            var myHandle = ((MainWindow)Application.Current.MainWindow).WindowHandle;
            var same = myHandle == uiWindowHandle;
        }

        /// <summary>
        /// Each On method raises a routed event on the application's main window with the decoded
        /// fields; the level here is already capped at 100 by BatteryInfo.
        /// </summary>
        public static void OnBatteryStatus(DeviceId deviceId, BatteryInfo batteryInfo)
        {
            Application.Current.MainWindow.RaiseEvent(new BatteryStatusChangedEventArgs(deviceId.Id, batteryInfo.batteryStatus, batteryInfo.BatteryLevel));

        }

        public static void OnConnectionStatus(DeviceId deviceId, bool connectionStatus)
        {
            Application.Current.MainWindow.RaiseEvent(new ConnectivityStatusChangedEventArgs(deviceId.Id, connectionStatus));
        }

        public static void OnDeviceArrival(DeviceId deviceId, bool connectionStatus, BatteryInfo batteryInfo)
        {
            Application.Current.MainWindow.RaiseEvent(new DeviceArrivedEventArgs(deviceId.Id, connectionStatus, batteryInfo.batteryStatus, batteryInfo.BatteryLevel));
        }

        public static void OnDeviceRemoval(DeviceId deviceId)
        {
            Application.Current.MainWindow.RaiseEvent(new DeviceDepartedEventArgs(deviceId.Id));
        }

        public static void OnDeviceFirmwareVersion(DeviceId deviceId, FirmwareVersion firmwareVersion)
        {
            Application.Current.MainWindow.RaiseEvent(new FirmwareVersionChangedEventArgs(deviceId.Id, firmwareVersion.Value));
        }

        public static void OnEnumerateDevicesBegin()
        {
            Application.Current.MainWindow.RaiseEvent(new EnumerateDeviceBeginEventArgs());
        }

        public static void OnEnumerateDevicesEnd()
        {
            Application.Current.MainWindow.RaiseEvent(new EnumerateDeviceEndEventArgs());
        }

        public static void OnSoftwareUpdateResult(DeviceId deviceId, CheckSoftwareUpdate.SoftwareId softwareId, bool automaticCheck, CheckSoftwareUpdate.SoftwareUpdateResult result)
        {
            Application.Current.MainWindow.RaiseEvent(new SoftwareUpdateResultsEventArgs(deviceId.Id, softwareId, automaticCheck, result));
        }

        /// <summary>
        /// Dispatches the manager's messages by id; unknown ids fall through, and zero is returned
        /// for every message.
        /// </summary>
        public static IntPtr WindowProc(IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam)
        {
            if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_UI_HWND_ACK)
            {
                TaihoCore.OnUiWindowHandleAck(wParam);
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_BATTERY_STATUS)
            {
                TaihoCore.OnBatteryStatus(new DeviceId(wParam), new BatteryInfo(lParam));
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_CONNECTION_STATUS)
            {
                // Any nonzero lParam counts as connected.
                var connectionStatus = lParam != IntPtr.Zero;
                TaihoCore.OnConnectionStatus(new DeviceId(wParam), connectionStatus);
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_DEVICE_ARRIVAL)
            {
                // Arrival packs a connection flag into the high word of wParam beside the device
                // id in the low word, so wParam 0x00010007 means device 7, connected.
                var connectionStatus = (((int)wParam & 0xffff0000) >> 16) != 0;
                TaihoCore.OnDeviceArrival(new DeviceId(wParam), connectionStatus, new BatteryInfo(lParam));
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_DEVICE_REMOVAL)
            {
                TaihoCore.OnDeviceRemoval(new DeviceId(wParam));
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_FIRMWARE_VERSION)
            {
                // wParam supplies both the device id in its low word and the firmware revision in
                // its high word.
                TaihoCore.OnDeviceFirmwareVersion(new DeviceId(wParam), new FirmwareVersion(wParam, lParam));
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_ENUMERATE_DEVICES_BEGIN)
            {
                TaihoCore.OnEnumerateDevicesBegin();
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_ENUMERATE_DEVICES_END)
            {
                TaihoCore.OnEnumerateDevicesEnd();
            }
            else if ((WindowMessages)msg == WindowMessages.LDEVICEMGR_SOFTWARE_UPDATE_RESULT)
            {
                // h wraps lParam, whose low word is the software id and high word the result code;
                // l wraps wParam, whose low word is the device id and high word is 1 for an
                // automatic check. So wParam 0x00010003 with lParam 0x00020001 gives device 3,
                // software id 1, automatic, result 2.
                var h = new Dword(lParam);
                var l = new Dword(wParam);
                TaihoCore.OnSoftwareUpdateResult(new DeviceId(wParam), (CheckSoftwareUpdate.SoftwareId)h.LoWord, l.HiWord == 0x1, (CheckSoftwareUpdate.SoftwareUpdateResult)h.HiWord);
            }
            return IntPtr.Zero;
        }

        // Window handle discovery

        private static IntPtr FindTaihoCoreWindow()
        {
            // Matches by window class only, since a null title matches any title; returns zero
            // when no such window exists.
            return Interop.FindWindow("LOGI_FENLERIXMGR", null);
        }


        /// <summary>
        /// IsWindow is false for a zero or stale handle, so the first post, or the first after the
        /// manager exits, restarts it and resends the UI handle before posting. PostMessage queues
        /// the message without waiting for it to be handled.
        /// </summary>
        private static IntPtr PostMessageToTaihoCoreWindow(UInt32 Msg, IntPtr wParam, IntPtr lParam)
        {
            if (!Interop.IsWindow(_TaihoCoreWindowHandle))
            {
                SendUiWindowHandle();
            }
            return Interop.PostMessage(_TaihoCoreWindowHandle, Msg, wParam, lParam);
        }
    }
}
