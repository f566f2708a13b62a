/*
 * Declares shared input types: GamepadButton names buttons, stick directions and axes, two structs
 * pair one with binding data, and GamepadSlot picks a player or the keyboard.
 */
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
	LB,
	RB,
	L3,
	R3,
	START,
	BACK,
	LT,
	RT,
	HOME,
	DPAD_X,
	DPAD_Y,
	LSTICK_LEFT,
	LSTICK_RIGHT,
	LSTICK_UP,
	LSTICK_DOWN,
	RSTICK_LEFT,
	RSTICK_RIGHT,
	RSTICK_UP,
	RSTICK_DOWN,
	LSTICK_X,
	LSTICK_Y,
	RSTICK_X,
	RSTICK_Y,
	/// <summary>
	/// Last value, after every button and axis.
	/// </summary>
	NOBUTTON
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

/// <summary>
/// any is 0, player1 to player11 are 1 to 11, and keyboard is 12.
/// </summary>
public enum GamepadSlot {
	any,
	player1,
	player2,
	player3,
	player4,
	player5,
	player6,
	player7,
	player8,
	player9,
	player10,
	player11,
	keyboard
}
