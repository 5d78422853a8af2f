/*
 * Holds gesture action names as string constants whose values repeat the constant name in
 * PascalCase, without the prefix. They are grouped by kind: up/down and left/right swipes by
 * finger count, edge and thumb swipes, taps, clicks on corners, buttons, keyplate and touch strip,
 * double taps, rotate and pinch, and two Enable entries. Being const, each value is copied into
 * any code that uses it when that code is built.
 */
namespace FenleRix.Test
{
  /// <summary>
  /// The class has no access modifier, so it is internal to its assembly, and it holds only const
  /// string members.
  /// </summary>
  class GestureActionsConstants
  {
    /// <summary>
    /// Up/down swipes run from one finger to four, with OneOrTwo, OneOrMore, TwoOrMore and
    /// ThreeOrMore range variants; "SwipeUpDownOneFinger" and "SwipeUpDownOneOrTwoFingers" both
    /// begin with "SwipeUpDownOne", so only a whole-string match tells such names apart.
    /// </summary>
    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_ONE_FINGER = "SwipeUpDownOneFinger";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_ONE_OR_TWO_FINGERS = "SwipeUpDownOneOrTwoFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_ONE_OR_MORE_FINGERS = "SwipeUpDownOneOrMoreFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_TWO_FINGERS = "SwipeUpDownTwoFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_TWO_OR_MORE_FINGERS = "SwipeUpDownTwoOrMoreFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_THREE_FINGERS = "SwipeUpDownThreeFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_THREE_OR_MORE_FINGERS = "SwipeUpDownThreeOrMoreFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_DOWN_FOUR_FINGERS = "SwipeUpDownFourFingers";

    /// <summary>
    /// Unlike the entries above, these split up from down, and this first one joins a swipe and a
    /// tap in a single name.
    /// </summary>
    public const string GESTURE_ACTION_NAME_SWIPE_UP_OR_TAP_THREE_FINGERS = "SwipeUpOrTapThreeFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_THREE_FINGERS = "SwipeUpThreeFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_UP_FOUR_FINGERS = "SwipeUpFourFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_DOWN_THREE_FINGERS = "SwipeDownThreeFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_DOWN_FOUR_FINGERS = "SwipeDownFourFingers";

    /// <summary>
    /// The left/right family mirrors up/down, though TwoOrMore is listed after ThreeOrMore here.
    /// </summary>
    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_ONE_FINGER = "SwipeLeftRightOneFinger";

    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_ONE_OR_TWO_FINGERS = "SwipeLeftRightOneOrTwoFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_ONE_OR_MORE_FINGERS = "SwipeLeftRightOneOrMoreFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_TWO_FINGERS = "SwipeLeftRightTwoFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_THREE_FINGERS = "SwipeLeftRightThreeFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_THREE_OR_MORE_FINGERS = "SwipeLeftRightThreeOrMoreFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_TWO_OR_MORE_FINGERS = "SwipeLeftRightTwoOrMoreFingers";

    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_RIGHT_FOUR_FINGERS = "SwipeLeftRightFourFingers";

    /// <summary>
    /// Edge swipes come only with one finger, for the left, top and right edges.
    /// </summary>
    public const string GESTURE_ACTION_NAME_SWIPE_LEFT_EDGE_ONE_FINGER = "SwipeLeftEdgeOneFinger";

    public const string GESTURE_ACTION_NAME_SWIPE_TOP_EDGE_ONE_FINGER = "SwipeTopEdgeOneFinger";

    public const string GESTURE_ACTION_NAME_SWIPE_RIGHT_EDGE_ONE_FINGER = "SwipeRightEdgeOneFinger";

    public const string GESTURE_ACTION_NAME_THUMB_SWIPE = "ThumbSwipe";

    /// <summary>
    /// Plain taps cover fixed finger counts from one to four.
    /// </summary>
    public const string GESTURE_ACTION_NAME_TAP_ONE_FINGER = "TapOneFinger";

    public const string GESTURE_ACTION_NAME_TAP_TWO_FINGERS = "TapTwoFingers";

    public const string GESTURE_ACTION_NAME_TAP_THREE_FINGERS = "TapThreeFingers";

    public const string GESTURE_ACTION_NAME_TAP_FOUR_FINGERS = "TapFourFingers";

    /// <summary>
    /// TapOrClick names cover one to three fingers and several corners; "BottomLeftCorner" and
    /// "LowerLeftCornerOneFinger" are separate values, not spellings of one name.
    /// </summary>
    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_ONE_FINGER = "TapOrClickOneFinger";

    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_TWO_FINGERS = "TapOrClickTwoFingers";

    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_THREE_FINGERS = "TapOrClickThreeFingers";

    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_BOTTOM_LEFT_CORNER = "TapOrClickBottomLeftCorner";

    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_BOTTOM_RIGHT_CORNER = "TapOrClickBottomRightCorner";

    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_LOWER_LEFT_CORNER_ONE_FINGER = "TapOrClickLowerLeftCornerOneFinger";

    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_LOWER_RIGHT_CORNER_ONE_FINGER = "TapOrClickLowerRightCornerOneFinger";

    /// <summary>
    /// These values join a two-finger entry and a one-finger corner entry with "Or" into a single
    /// name.
    /// </summary>
    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_TWO_FINGERS_OR_LOWER_LEFT_CORNER_ONE_FINGER = "TapOrClickTwoFingersOrLowerLeftCornerOneFinger";

    public const string GESTURE_ACTION_NAME_TAP_OR_CLICK_TWO_FINGERS_OR_LOWER_RIGHT_CORNER_ONE_FINGER = "TapOrClickTwoFingersOrLowerRightCornerOneFinger";

    /// <summary>
    /// Click names mix buttons, keyplate, corners, finger counts and touch strip positions.
    /// </summary>
    public const string GESTURE_ACTION_NAME_CLICK_KEYPLATE_BACK = "ClickKeyplateBack";

    public const string GESTURE_ACTION_NAME_CLICK_LEFT_BUTTON_OR_TOUCH_STRIP_FRONT = "ClickLeftButtonOrTouchStripFront";

    public const string GESTURE_ACTION_NAME_CLICK_RIGHT_BUTTON = "ClickRightButton";

    public const string GESTURE_ACTION_NAME_CLICK_LEFT_BUTTON = "ClickLeftButton";

    public const string GESTURE_ACTION_NAME_CLICK_ONE_FINGER = "ClickOneFinger";

    public const string GESTURE_ACTION_NAME_CLICK_LOWER_LEFT_CORNER_ONE_FINGER = "ClickLowerLeftCornerOneFinger";

    public const string GESTURE_ACTION_NAME_CLICK_LOWER_RIGHT_CORNER_ONE_FINGER = "ClickLowerRightCornerOneFinger";

    public const string GESTURE_ACTION_NAME_CLICK_LOWER_ONE_FINGER = "ClickLowerOneFinger";

    public const string GESTURE_ACTION_NAME_CLICK_LOWER_TWO_FINGERS = "ClickLowerTwoFingers";

    public const string GESTURE_ACTION_NAME_CLICK_TWO_FINGERS = "ClickTwoFingers";

    public const string GESTURE_ACTION_NAME_CLICK_TWO_FINGERS_OR_LOWER_LEFT_CORNER_ONE_FINGER = "ClickTwoFingersOrLowerLeftCornerOneFinger";

    public const string GESTURE_ACTION_NAME_CLICK_TWO_FINGERS_OR_LOWER_RIGHT_CORNER_ONE_FINGER = "ClickTwoFingersOrLowerRightCornerOneFinger";

    /// <summary>
    /// These add a direction to the two-finger click, giving one value for left and one for right.
    /// </summary>
    public const string GESTURE_ACTION_NAME_CLICK_TWO_FINGERS_AND_MOVE_LEFT = "ClickTwoFingersAndMoveLeft";

    public const string GESTURE_ACTION_NAME_CLICK_TWO_FINGERS_AND_MOVE_RIGHT = "ClickTwoFingersAndMoveRight";

    public const string GESTURE_ACTION_NAME_CLICK_THREE_FINGERS = "ClickThreeFingers";

    public const string GESTURE_ACTION_NAME_CLICK_RIGHT_BUTTON_OR_TOUCH_STRIP_FRONT = "ClickRightButtonOrTouchStripFront";

    /// <summary>
    /// Touch strip names come in Front, Back and Anywhere sets, here for click and below for double
    /// tap.
    /// </summary>
    public const string GESTURE_ACTION_NAME_CLICK_TOUCH_STRIP_FRONT = "ClickTouchStripFront";

    public const string GESTURE_ACTION_NAME_CLICK_TOUCH_STRIP_BACK = "ClickTouchStripBack";

    public const string GESTURE_ACTION_NAME_CLICK_TOUCH_STRIP_ANYWHERE = "ClickTouchStripAnywhere";

    public const string GESTURE_ACTION_NAME_DOUBLE_TAP_TOUCH_STRIP_FRONT = "DoubleTapTouchStripFront";

    public const string GESTURE_ACTION_NAME_DOUBLE_TAP_TOUCH_STRIP_BACK = "DoubleTapTouchStripBack";

    public const string GESTURE_ACTION_NAME_DOUBLE_TAP_TOUCH_STRIP_ANYWHERE = "DoubleTapTouchStripAnywhere";

    /// <summary>
    /// Keyplate double taps cover the whole plate and its lower zone, with one or two fingers each.
    /// </summary>
    public const string GESTURE_ACTION_NAME_DOUBLE_TAP_KEYPLATE_ONE_FINGER = "DoubleTapKeyplateOneFinger";

    public const string GESTURE_ACTION_NAME_DOUBLE_TAP_KEYPLATE_TWO_FINGERS = "DoubleTapKeyplateTwoFingers";

    public const string GESTURE_ACTION_NAME_DOUBLE_TAP_KEYPLATE_LOWER_ZONE_ONE_FINGER = "DoubleTapKeyplateLowerZoneOneFinger";

    public const string GESTURE_ACTION_NAME_DOUBLE_TAP_KEYPLATE_LOWER_ZONE_TWO_FINGERS = "DoubleTapKeyplateLowerZoneTwoFingers";

    public const string GESTURE_ACTION_NAME_ROTATE_FINGER_ABOUT_THUMB = "RotateFingerAboutThumb";

    public const string GESTURE_ACTION_NAME_ROTATE_TWO_FINGERS = "RotateTwoFingers";

    public const string GESTURE_ACTION_NAME_PINCH_TWO_FINGERS = "PinchTwoFingers";

    /// <summary>
    /// "EnablePointerMovement" is also the value of GESTURE_ACTIVITY_ENABLE_POINTER_MOVEMENT, so
    /// the string alone does not show which of the two lists it came from.
    /// </summary>
    public const string GESTURE_ACTION_NAME_ENABLE_POINTER_MOVEMENT = "EnablePointerMovement";

    public const string GESTURE_ACTION_NAME_ENABLE_TAP_AND_DRAG = "EnableTapAndDrag";

  }
}
