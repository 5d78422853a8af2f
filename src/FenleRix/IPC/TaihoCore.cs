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
        private static Process taihoCoreProcess = null;
        private static IntPtr _TaihoCoreWindowHandle = IntPtr.Zero;

        public static bool StartTaihoCore()
        {
            var processStarted = true;

            _TaihoCoreWindowHandle = FindTaihoCoreWindow();
            if (_TaihoCoreWindowHandle == IntPtr.Zero)
            {
                if (taihoCoreProcess == null)
                {
                    var taihoCoreExecutablePath = string.Format(@"{0}\FenleRixMgr.exe", SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.InstallLocation));
                    taihoCoreProcess = new Process();
                    taihoCoreProcess.StartInfo.FileName = taihoCoreExecutablePath;
                }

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
                    for (var i = 0; i < 500 && _TaihoCoreWindowHandle == IntPtr.Zero; ++i)
                    {
                        Thread.Sleep(10);
                        _TaihoCoreWindowHandle = FindTaihoCoreWindow();
                    }
                }
            }

            return processStarted;
        }

        public static void SendUiWindowHandle(IntPtr? uiWindowHandle = null)
        {
            TaihoCore.StartTaihoCore();
            var ptr = uiWindowHandle != null ? uiWindowHandle.Value : ((MainWindow)Application.Current.MainWindow).WindowHandle;
            Interop.PostMessage(_TaihoCoreWindowHandle, 0x8009, ptr, IntPtr.Zero);
        }

        public static void SendLDeviceManagerUpdateCheck()
        {
            PostMessageToTaihoCoreWindow(0x800E, IntPtr.Zero, (IntPtr)0);
        }

        public static void SendFullSoftwareUpdateCheck()
        {
            PostMessageToTaihoCoreWindow(0x800E, IntPtr.Zero, (IntPtr)6);
        }

        public static void SendPendingUpdatesAvailableCheck()
        {
            PostMessageToTaihoCoreWindow(0x800E, IntPtr.Zero, (IntPtr)5);
        }

        public static void SendInstallPendingUpdates()
        {
            PostMessageToTaihoCoreWindow(0x800E, (IntPtr)1, (IntPtr)5);
        }

        public static void SendSkipAvailablePendingUpdates()
        {
            PostMessageToTaihoCoreWindow(0x800E, (IntPtr)2, (IntPtr)5);
        }

        public static void SendBatteryStatusQuery(ushort deviceId)
        {
            var wParam = new DeviceId(deviceId).WParam;
            PostMessageToTaihoCoreWindow(0x8007, wParam, IntPtr.Zero);
        }

        public static void SendDeviceFirmwareVersionQuery(ushort deviceId)
        {
            var wParam = new DeviceId(deviceId).WParam;
            PostMessageToTaihoCoreWindow(0x800C, wParam, IntPtr.Zero);
        }

        public static void SendDeviceFirmwareUpdateCheck(ushort deviceId)
        {
            PostMessageToTaihoCoreWindow(0x800E, new DeviceId(deviceId).WParam, (IntPtr)1);
        }

        public static void SendDeviceVideoUpdateCheck(ushort deviceId)
        {
            PostMessageToTaihoCoreWindow(0x800E, new DeviceId(deviceId).WParam, (IntPtr)2);
        }

        public static void SendEnumerateDevices()
        {
            PostMessageToTaihoCoreWindow(0x8003, IntPtr.Zero, IntPtr.Zero);
        }

        public static void SendGlobalSettingsChange()
        {
            PostMessageToTaihoCoreWindow(0x8006, IntPtr.Zero, IntPtr.Zero);
        }

        public static void SendRestoreDefaults(ushort deviceId)
        {
            var wParam = new DeviceId(deviceId).WParam;
            PostMessageToTaihoCoreWindow(0x8006, wParam, IntPtr.Zero);
        }

        public static bool SendFeatureSettingsChange(ushort deviceId, ushort featureId, ushort featureHint)
        {
            if (featureId > 0)
            {
                var wParam = new DeviceId(deviceId).WParam;
                var lParam = (IntPtr)(featureId + (featureHint << 16));

                PostMessageToTaihoCoreWindow(0x8006, wParam, lParam);
            }
            return true;
        }

        public static void OnUiWindowHandleAck(IntPtr uiWindowHandle)
        {
            var myHandle = ((MainWindow)Application.Current.MainWindow).WindowHandle;
            var same = myHandle == uiWindowHandle;
        }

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

        public static IntPtr WindowProc(IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam)
        {
            if ((UInt32)(msg) == 0x800A)
            {
                TaihoCore.OnUiWindowHandleAck(wParam);
            }
            else if ((UInt32)(msg) == 0x8008)
            {
                TaihoCore.OnBatteryStatus(new DeviceId(wParam), new BatteryInfo(lParam));
            }
            else if ((UInt32)(msg) == 0x800B)
            {
                var connectionStatus = (lParam == IntPtr.Zero ? false : true);
                TaihoCore.OnConnectionStatus(new DeviceId(wParam), connectionStatus);
            }
            else if ((UInt32)(msg) == (0x0001 + 0x8000))
            {
                var connectionStatus = ((((int)wParam & 0xffff0000) >> 16) == 0 ? false : true);
                TaihoCore.OnDeviceArrival(new DeviceId(wParam), connectionStatus, new BatteryInfo(lParam));
            }
            else if ((UInt32)(msg) == (0x0002 + 0x8000))
            {
                TaihoCore.OnDeviceRemoval(new DeviceId(wParam));
            }
            else if ((UInt32)(msg) == 0x800D)
            {
                TaihoCore.OnDeviceFirmwareVersion(new DeviceId(wParam), new FirmwareVersion(wParam, lParam));
            }
            else if ((UInt32)(msg) == 0x8004)
            {
                TaihoCore.OnEnumerateDevicesBegin();
            }
            else if ((UInt32)(msg) == 0x8005)
            {
                TaihoCore.OnEnumerateDevicesEnd();
            }
            else if ((UInt32)(msg) == 0x800F)
            {
                var h = new Dword(lParam);
                var l = new Dword(wParam);
                TaihoCore.OnSoftwareUpdateResult(new DeviceId(wParam), (CheckSoftwareUpdate.SoftwareId)h.LoWord, l.HiWord == 0x1, (CheckSoftwareUpdate.SoftwareUpdateResult)h.HiWord);
            }
            return IntPtr.Zero;
        }

        // Window handle discovery

        private static IntPtr FindTaihoCoreWindow()
        {
            return Interop.FindWindow("LOGI_FENLERIXMGR", null);
        }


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
