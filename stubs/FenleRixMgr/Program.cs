/*
 * Stand-in for FenleRixMgr.exe, the device-manager core, which drives the devices and can't be had
 * here. It registers a hidden window of the class that TaihoCore looks for and answers the UI's
 * window messages in the formats TaihoCore.WindowProc decodes (high word << 16 | low word). It
 * reports device 0x4032 and the generic device 0x4024 of the data files, or the hex ids given on
 * its command line, all connected, with a steady battery. With /pending on its command line it
 * starts with update packages pending, until the UI installs or skips them. Only one core runs at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace FenleRixMgr
{
    internal static class Program
    {
        private const string WindowClass = "LOGI_FENLERIXMGR";

        private const uint WM_DESTROY = 0x0002;
        private const uint DEVICE_ARRIVAL = 0x8001;
        private const uint ENUMERATE_DEVICES = 0x8003;
        private const uint ENUMERATE_DEVICES_BEGIN = 0x8004;
        private const uint ENUMERATE_DEVICES_END = 0x8005;
        private const uint CORE_SETTINGS_UPDATED = 0x8006;
        private const uint QUERY_BATTERY_STATUS = 0x8007;
        private const uint BATTERY_STATUS = 0x8008;
        private const uint UI_HWND_SET = 0x8009;
        private const uint UI_HWND_ACK = 0x800A;
        private const uint CONNECTION_STATUS = 0x800B;
        private const uint QUERY_FIRMWARE_VERSION = 0x800C;
        private const uint FIRMWARE_VERSION = 0x800D;
        private const uint CHECK_SOFTWARE_UPDATE = 0x800E;
        private const uint SOFTWARE_UPDATE_RESULT = 0x800F;

        // SoftwareId.ExistingPackages and FullSoftware, and the SoftwareUpdateResult values this core answers with.
        private const int EXISTING_PACKAGES = 5;
        private const int FULL_SOFTWARE = 6;
        private const int NO_UPDATE_AVAILABLE = 0;
        private const int READY_FOR_INSTALLATION = 8;
        private const int NONE_READY_FOR_INSTALLATION = 9;
        private const int PENDING_UPDATES_INSTALL_COMPLETE = 10;
        private const int PENDING_UPDATES_SKIPPED = 12;

        // A steady battery: discharging (status 0) at 75 percent; firmware 1.2, build 3.
        private const int BATTERY_STATUS_DISCHARGING = 0;
        private const int BATTERY_LEVEL = 75;
        private const int FIRMWARE_VERSION_MAJOR = 1;
        private const int FIRMWARE_REVISION = 2;
        private const int FIRMWARE_BUILD = 3;

        private delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WNDCLASS
        {
            public uint style;
            public WndProc lpfnWndProc;
            public int cbClsExtra;
            public int cbWndExtra;
            public IntPtr hInstance;
            public IntPtr hIcon;
            public IntPtr hCursor;
            public IntPtr hbrBackground;
            public string lpszMenuName;
            public string lpszClassName;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int ptX;
            public int ptY;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern ushort RegisterClass(ref WNDCLASS lpWndClass);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle,
            int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr DefWindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern int GetMessage(out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

        [DllImport("user32.dll")]
        private static extern bool TranslateMessage(ref MSG lpMsg);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr DispatchMessage(ref MSG lpMsg);

        [DllImport("user32.dll")]
        private static extern void PostQuitMessage(int nExitCode);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        private static readonly List<ushort> Devices = new List<ushort>();
        private static IntPtr _uiWindow = IntPtr.Zero;
        private static bool _pending;
        // Kept referenced for as long as the window class is registered.
        private static WndProc _wndProc;

        [STAThread]
        private static int Main(string[] args)
        {
            bool isFirst;
            using (new Mutex(true, "Local\\" + WindowClass, out isFirst))
            {
                if (!isFirst)
                {
                    return 0;
                }

                foreach (string arg in args)
                {
                    if (string.Equals(arg, "/pending", StringComparison.OrdinalIgnoreCase))
                    {
                        _pending = true;
                        continue;
                    }
                    string hex = arg.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? arg.Substring(2) : arg;
                    Devices.Add(ushort.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                }
                if (Devices.Count == 0)
                {
                    Devices.Add(0x4032);
                    Devices.Add(0x4024);
                }

                _wndProc = WindowProc;
                WNDCLASS windowClass = new WNDCLASS
                {
                    lpfnWndProc = _wndProc,
                    hInstance = GetModuleHandle(null),
                    lpszClassName = WindowClass
                };
                if (RegisterClass(ref windowClass) == 0 ||
                    CreateWindowEx(0, WindowClass, "FenleRixMgr", 0, 0, 0, 0, 0, IntPtr.Zero, IntPtr.Zero, windowClass.hInstance, IntPtr.Zero) == IntPtr.Zero)
                {
                    return 1;
                }

                MSG msg;
                while (GetMessage(out msg, IntPtr.Zero, 0, 0) > 0)
                {
                    TranslateMessage(ref msg);
                    DispatchMessage(ref msg);
                }
                return 0;
            }
        }

        private static IntPtr Words(int low, int high)
        {
            return (IntPtr)((low & 0xFFFF) | ((high & 0xFFFF) << 16));
        }

        private static void PostToUi(uint msg, IntPtr wParam, IntPtr lParam)
        {
            PostMessage(_uiWindow, msg, wParam, lParam);
        }

        private static IntPtr WindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            int request = (int)((long)wParam & 0xFFFF);
            IntPtr battery = Words(BATTERY_STATUS_DISCHARGING, BATTERY_LEVEL);
            switch (msg)
            {
                case UI_HWND_SET:
                    _uiWindow = wParam;
                    PostToUi(UI_HWND_ACK, wParam, IntPtr.Zero);
                    return IntPtr.Zero;

                case ENUMERATE_DEVICES:
                    PostToUi(ENUMERATE_DEVICES_BEGIN, IntPtr.Zero, IntPtr.Zero);
                    foreach (ushort id in Devices)
                    {
                        PostToUi(DEVICE_ARRIVAL, Words(id, 1), battery);
                        PostToUi(BATTERY_STATUS, Words(id, 0), battery);
                        PostToUi(CONNECTION_STATUS, Words(id, 0), (IntPtr)1);
                    }
                    PostToUi(ENUMERATE_DEVICES_END, IntPtr.Zero, IntPtr.Zero);
                    return IntPtr.Zero;

                case QUERY_BATTERY_STATUS:
                    PostToUi(BATTERY_STATUS, Words(request, 0), battery);
                    return IntPtr.Zero;

                case QUERY_FIRMWARE_VERSION:
                    PostToUi(FIRMWARE_VERSION, Words(request, FIRMWARE_REVISION), Words(FIRMWARE_BUILD, FIRMWARE_VERSION_MAJOR));
                    return IntPtr.Zero;

                case CHECK_SOFTWARE_UPDATE:
                    int softwareId = (int)((long)lParam & 0xFFFF);
                    int deviceId = request;
                    int result = _pending && FULL_SOFTWARE == softwareId ? READY_FOR_INSTALLATION : NO_UPDATE_AVAILABLE;
                    if (EXISTING_PACKAGES == softwareId)
                    {
                        // wParam 0, 1 and 2 ask to check, install and skip the pending packages; the last two leave none pending.
                        result = 1 == request ? PENDING_UPDATES_INSTALL_COMPLETE :
                            2 == request ? PENDING_UPDATES_SKIPPED :
                            _pending ? READY_FOR_INSTALLATION : NONE_READY_FOR_INSTALLATION;
                        _pending &= 0 == request;
                        deviceId = 0;
                    }
                    PostToUi(SOFTWARE_UPDATE_RESULT, Words(deviceId, 0), Words(softwareId, result));
                    return IntPtr.Zero;

                case CORE_SETTINGS_UPDATED:
                    return IntPtr.Zero;

                case WM_DESTROY:
                    PostQuitMessage(0);
                    return IntPtr.Zero;
            }
            return DefWindowProc(hWnd, msg, wParam, lParam);
        }
    }
}
