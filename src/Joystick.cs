/// <summary>
/// Two enums listing axis and joystick type choices, not used elsewhere here.
/// </summary>
public enum AxisOptions { Both, Horizontal, Vertical }
public enum JoystickType { Fixed, Floating, Dynamic }
