/*
 * The program's entry point. Start-up shows MainWindow and, once its window handle exists, hands
 * that handle to the core (starting FenleRixMgr.exe when its window is missing) and asks it to
 * enumerate the devices. While a keystroke box waits for its key, a low-level keyboard hook takes
 * the first key press that is not a modifier, with the modifiers held, hands it to MainWindow and
 * swallows it, so that combinations the system would act on itself are captured too.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using FenleRix.IPC;

namespace FenleRix
{
	public partial class App : Application
	{
		private const int WH_KEYBOARD_LL = 13;
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_SYSKEYDOWN = 0x0104;
		private const int VK_SHIFT = 0x10;
		private const int VK_CONTROL = 0x11;
		private const int VK_MENU = 0x12;
		private const int VK_LWIN = 0x5B;
		private const int VK_RWIN = 0x5C;
		private const int VK_LSHIFT = 0xA0;
		private const int VK_RMENU = 0xA5;

		private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool UnhookWindowsHookEx(IntPtr hhk);

		[DllImport("user32.dll")]
		private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern short GetAsyncKeyState(int vKey);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr GetModuleHandle(string lpModuleName);

		// Kept referenced while the hook is installed, so the collector can't free it.
		private LowLevelKeyboardProc _keyHookProc;
		private IntPtr _keyHook = IntPtr.Zero;

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);

			MainWindow mainWindow = new MainWindow();
			MainWindow = mainWindow;
			mainWindow.SourceInitialized += MainWindow_SourceInitialized;
			mainWindow.Show();
		}

		private void MainWindow_SourceInitialized(object sender, EventArgs e)
		{
			TaihoCore.SendUiWindowHandle();
			TaihoCore.SendEnumerateDevices();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			KeyHookDisable();
			base.OnExit(e);
		}

		public void KeyHookEnable()
		{
			if (_keyHook != IntPtr.Zero)
				return;

			_keyHookProc = KeyHookCallback;
			using (ProcessModule module = Process.GetCurrentProcess().MainModule)
			{
				_keyHook = SetWindowsHookEx(WH_KEYBOARD_LL, _keyHookProc, GetModuleHandle(module.ModuleName), 0);
			}
		}

		public void KeyHookDisable()
		{
			if (_keyHook == IntPtr.Zero)
				return;

			UnhookWindowsHookEx(_keyHook);
			_keyHook = IntPtr.Zero;
		}

		private static bool IsKeyDown(int vKey)
		{
			return (GetAsyncKeyState(vKey) & 0x8000) != 0;
		}

		private IntPtr KeyHookCallback(int nCode, IntPtr wParam, IntPtr lParam)
		{
			int message = (int)wParam;
			if (nCode >= 0 && (WM_KEYDOWN == message || WM_SYSKEYDOWN == message))
			{
				// The first member of KBDLLHOOKSTRUCT is the virtual-key code.
				int vkCode = Marshal.ReadInt32(lParam);
				bool isModifier = (vkCode >= VK_SHIFT && vkCode <= VK_MENU) ||
					(vkCode >= VK_LSHIFT && vkCode <= VK_RMENU) ||
					VK_LWIN == vkCode || VK_RWIN == vkCode;

				if (!isModifier)
				{
					bool shift = IsKeyDown(VK_SHIFT);
					bool control = IsKeyDown(VK_CONTROL);
					bool alt = IsKeyDown(VK_MENU);
					bool win = IsKeyDown(VK_LWIN) || IsKeyDown(VK_RWIN);

					// Only the first key is taken; the feeder runs outside the hook call.
					KeyHookDisable();
					MainWindow mainWindow = MainWindow as MainWindow;
					if (mainWindow != null)
					{
						Dispatcher.BeginInvoke(DispatcherPriority.Input,
							new Action(() => mainWindow.ExternalKeyFeeder(vkCode, shift, control, alt, win)));
					}

					return (IntPtr)1;
				}
			}

			return CallNextHookEx(_keyHook, nCode, wParam, lParam);
		}
	}
}
