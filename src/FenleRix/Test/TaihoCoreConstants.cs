/*
 * Gives the integer message ids that TaihoCoreIPC posts and that TestWindow's hook matches in a
 * switch, so both sides depend on these same values. They run without gaps from 10001 to 10017.
 */
namespace FenleRix.Test
{
  /// <summary>
  /// DESCRIPTION:
  /// Defines the window messages exchanged with the TaihoCore app.
  /// </summary>
  class TaihoCoreConstants
  {
    /// <summary>
    /// EnumerateDevices posts 10003, and the window hook handles 10001, 10002, 10004 and 10005; as
    /// case labels there, they must stay distinct or the switch will not compile.
    /// </summary>
    public const int LG_DEVICE_ARRIVAL = 10001;
    public const int LG_DEVICE_REMOVAL = 10002;
    public const int LG_ENUMERATE_DEVICES = 10003;
    public const int LG_ENUMERATE_DEVICES_BEGIN = 10004;
    public const int LG_ENUMERATE_DEVICES_END = 10005;

    public const int QUIT_TAIHO_UI = 10006;                     // quit the UI
    public const int TAIHO_CORE_SETINGS_UPDATED = 10007;        // settings updated
    public const int TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_APP_SWITCH = 10008;
    public const int TAIHO_CORE_UPDATED_CURSOR_SPEED = 10009;
    public const int TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_SHOW_HIDE_DESKTOP = 10010;
    public const int TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_START_SCREEN = 10011;
    public const int TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_BACK_FORWARD = 10012;
    public const int TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_PINCH_TO_ZOOM = 10013;
    public const int TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_SNAP_LEFT_RIGHT = 10014;
    public const int TAIHO_CORE_UPDATED_GESTURE_ACTIVITY_MAXIMIZE_MINIMIZE = 10015;

    /// <summary>
    /// 10016 carries a device id in wParam, posted by QueryBatteryStatus.
    /// </summary>
    public const int TAIHO_QUERY_BATTERY_STATUS = 10016;        // request battery status notification
    public const int TAIHO_BATTERY_STATUS = 10017;              // battery status notification
  }
}
