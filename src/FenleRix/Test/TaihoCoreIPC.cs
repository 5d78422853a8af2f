/*
 * Sends notices to another process's window by class name. Each public method finds the window
 * with FindWindow on a fixed class string and posts one TaihoCoreConstants message, with a 0/1
 * flag, a speed or a device id in wParam and lParam zero. PostMessage queues the message without
 * waiting, and each method returns void and ignores the result, so callers get no sign that it
 * arrived. The window is looked up on every call, not cached.
 */
using System;
using System.Runtime.InteropServices;

namespace FenleRix.Test
{
  static class TaihoCoreIPC
  {
    [DllImport("user32.dll")]
    private static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

    [DllImport("user32.dll")]
    private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    private static extern IntPtr PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Static, so one value is shared by every user of this class; it starts as "0".
    /// </summary>
    public static string ActiveDeviceBatteryStatus = "0";


    public static void SettingsUpdated()
    {
      IntPtr hWnd = FindTaihoCoreWindow();
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_SETINGS_UPDATED, IntPtr.Zero,IntPtr.Zero);
    }

    public static void GestureAppSwitchUpdated(bool enabled)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      // Convert.ToUInt16 gives 1 for true and 0 for false, so wParam is exactly 0 or 1; each
      // Gesture...Updated method repeats this pattern with its own message id.
      ushort enabledValue = Convert.ToUInt16(enabled);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_APP_SWITCH, new IntPtr(enabledValue), IntPtr.Zero);
    }

    public static void GestureShowHideDesktopUpdated(bool enabled)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      ushort enabledValue = Convert.ToUInt16(enabled);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_SHOW_HIDE_DESKTOP, new IntPtr(enabledValue), IntPtr.Zero);
    }

    public static void GestureStartScreenUpdated(bool enabled)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      ushort enabledValue = Convert.ToUInt16(enabled);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_START_SCREEN, new IntPtr(enabledValue), IntPtr.Zero);
    }

    public static void GestureBackForwardUpdated(bool enabled)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      ushort enabledValue = Convert.ToUInt16(enabled);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_BACK_FORWARD, new IntPtr(enabledValue), IntPtr.Zero);
    }

    public static void GesturePinchToZoomUpdated(bool enabled)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      ushort enabledValue = Convert.ToUInt16(enabled);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_PINCH_TO_ZOOM, new IntPtr(enabledValue), IntPtr.Zero);
    }

    public static void GestureSnapLeftRightUpdated(bool enabled)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      ushort enabledValue = Convert.ToUInt16(enabled);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_SNAP_LEFT_RIGHT, new IntPtr(enabledValue), IntPtr.Zero);
    }

    public static void GestureMaxMinUpdated(bool enabled)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      ushort enabledValue = Convert.ToUInt16(enabled);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_MAXIMIZE_MINIMIZE, new IntPtr(enabledValue), IntPtr.Zero);
    }

    public static void EnumerateDevices()
    {
      IntPtr hWnd = FindTaihoCoreWindow();
      PostMessage(hWnd, TaihoCoreConstants.LG_ENUMERATE_DEVICES, IntPtr.Zero,IntPtr.Zero);
    }

    public static void CursorSpeedUpdated(double speed)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      // Convert.ToUInt16 rounds to the nearest integer with halves going to even, so 2.5 becomes 2
      // and 3.5 becomes 4; a speed below 0 or above 65535 throws OverflowException before anything
      // is posted.
      ushort uspeed = Convert.ToUInt16(speed);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_CORE_UPDATED_CURSOR_SPEED, new IntPtr(uspeed), IntPtr.Zero);
    }

    public static void QueryBatteryStatus(int DeviceID)
    {
      IntPtr hWnd = FindTaihoCoreWindow();

      // An id below 0 or above 65535 throws OverflowException here; 0x4024 passes through as
      // 16420.
      ushort deviceId = Convert.ToUInt16(DeviceID);
      PostMessage(hWnd, TaihoCoreConstants.TAIHO_QUERY_BATTERY_STATUS, new IntPtr(deviceId), IntPtr.Zero);
    }

    static IntPtr FindTaihoCoreWindow()
    {
      const string windowClass = "LOGI_FENLERIXMGR";
      // With a null window name only the class is matched; when no such window exists the result
      // is IntPtr.Zero.
      IntPtr hWnd = FindWindow( windowClass, null );

      return hWnd;
    }

  }
}
