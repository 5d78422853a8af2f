/*
 * Lists gesture activity names as internal string constants, each value the PascalCase form of its
 * constant name after the prefix; nothing here links them to the action names.
 */
namespace FenleRix.Test
{
  class GestureActivitiesConstants
  {
    public const string GESTURE_ACTIVITY_LEFT_CLICK = "LeftClick";
    public const string GESTURE_ACTIVITY_RIGHT_CLICK = "RightClick";
    public const string GESTURE_ACTIVITY_MIDDLE_CLICK = "MiddleClick";
    public const string GESTURE_ACTIVITY_START_SCREEN = "StartScreen";
    public const string GESTURE_ACTIVITY_APP_SWITCH = "AppSwitch";
    public const string GESTURE_ACTIVITY_SHOW_DESKTOP = "ShowDesktop";
    public const string GESTURE_ACTIVITY_SHOW_CHARMS = "ShowCharms";
    public const string GESTURE_ACTIVITY_SHOW_APP_MENU = "ShowAppMenu";
    public const string GESTURE_ACTIVITY_SNAP_WINDOWS_LEFT_RIGHT = "SnapWindowsLeftRight";
    public const string GESTURE_ACTIVITY_SCROLL_VERTICAL = "ScrollVertical";
    public const string GESTURE_ACTIVITY_SCROLL_HORIZONTAL = "ScrollHorizontal";
    public const string GESTURE_ACTIVITY_BACK_FORWARD = "BackForward";
    /// <summary>
    /// Both this and "BackForward" begin with "BackForward", so only a whole-string match separates
    /// them.
    /// </summary>
    public const string GESTURE_ACTIVITY_BACK_FORWARD_HORZ_SCROLL = "BackForwardHorzScroll";
    public const string GESTURE_ACTIVITY_SEMANTIC_ZOOM = "SemanticZoom";
    public const string GESTURE_ACTIVITY_ZOOM_IN_OUT = "ZoomInOut";
    public const string GESTURE_ACTIVITY_ROTATE = "Rotate";
    public const string GESTURE_ACTIVITY_MAX_MIN_WINDOWS = "MaxMinWindows";
    /// <summary>
    /// Same string as GESTURE_ACTION_NAME_ENABLE_POINTER_MOVEMENT, so the value alone cannot show
    /// whether it names an action or an activity.
    /// </summary>
    public const string GESTURE_ACTIVITY_ENABLE_POINTER_MOVEMENT = "EnablePointerMovement";
    public const string GESTURE_ACTIVITY_PAGE_UP_DOWN = "PageUpDown";
    public const string GESTURE_ACTIVITY_SWAP_BUTTONS = "SwapButtons";
    /// <summary>
    /// "AltTabAppSwitch" and "AppSwitch" are distinct values and are not matched to each other.
    /// </summary>
    public const string GESTURE_ACTIVITY_ALT_TAB_APP_SWITCH = "AltTabAppSwitch";
    public const string GESTURE_ACTIVITY_ENABLE_DRAGGING = "EnableDragging";

    public const string GESTURE_ACTIVITY_APP_BAR = "AppBar";
  }
}
