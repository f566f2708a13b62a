using UnityEngine;


public enum GamepadButton {
	DPAD_UP,
	DPAD_DOWN,
	DPAD_LEFT,
	DPAD_RIGHT,
	A,
	B,
	X,
	Y,
	LEFT_SHOULDER,
	RIGHT_SHOULDER,
	LEFT_THUMB,
	RIGHT_THUMB,
	START,
	BACK,
	DEBUG
}

public struct ButtonID{
	public GamepadButton button;
	public int index;
	public string displayName;
	public int compareType;
	public float compareVal;
}

public struct AxisID{
	public GamepadButton button;
	public string name;
	public bool invert;
    public int axisIndex;
    public bool clamp;
    public bool nonExistant;
    public string displayName;
}
