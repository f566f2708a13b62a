/*
 * Reads gamepad buttons and axes for one pad or all connected pads, asking GinputMapper how a
 * logical button maps on a pad with a given joystick name. Slot any tries pads from 1 up and stops
 * at the first hit. Axis-mapped buttons get once-per-frame press tracking in three dictionaries,
 * so GetButtonDown works for them too.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Ginput {
	public static bool ouya = false;

	// for axis buttons: the frame each was last read, and whether it was pressed then and the frame before
	static Dictionary<int, int> readFrame = new Dictionary<int, int>();
	static Dictionary<int, bool> pressedNow = new Dictionary<int, bool>();
	static Dictionary<int, bool> pressedBefore = new Dictionary<int, bool>();

	public static bool GetButton(GamepadButton button) {
		return GetButton(button, GamepadSlot.any);
	}

	public static bool GetButtonDown(GamepadButton button) {
		return GetButtonDown(button, GamepadSlot.any);
	}

	public static bool GetButton(GamepadButton button, GamepadSlot slot) {
		return Read(button, slot, false);
	}

	public static bool GetButtonDown(GamepadButton button, GamepadSlot slot) {
		return Read(button, slot, true);
	}

	static bool Read(GamepadButton button, GamepadSlot slot, bool down) {
		string[] pads = Input.GetJoystickNames();
		if (slot == GamepadSlot.any) {
			for (int i=1; i<=pads.Length; i++) {
				if (Read(button, (GamepadSlot) i, down)) return true;
			}
			return false;
		}
		int pad = (int) slot;
		if (slot == GamepadSlot.keyboard || pad > pads.Length) return false;

		ButtonID id = GinputMapper.GetButtonIndex(button, pads[pad - 1]);
		if (id.compareType == 0) {
			if (id.index < 0) return false;
			string key = "joystick " + pad + " button " + id.index;
			return down ? Input.GetKeyDown(key) : Input.GetKey(key);
		}

		// One key per pad and button while button values stay below 32: pad 2, button 5 gives 69.
		int state = pad * 32 + (int) button;
		// Sampled at most once per frame, so repeated reads in a frame agree.
		if (!readFrame.ContainsKey(state) || readFrame[state] != Time.frameCount) {
			// A press only counts as held over if the last sample was the previous frame; after a
			// gap, a held axis reads as a new press.
			pressedBefore[state] = readFrame.ContainsKey(state) && readFrame[state] == Time.frameCount - 1 && pressedNow[state];
			pressedNow[state] = GetAxis(button, slot) > id.compareVal;
			readFrame[state] = Time.frameCount;
		}
		return pressedNow[state] && !(down && pressedBefore[state]);
	}

	public static float GetAxis(GamepadButton button, GamepadSlot slot) {
		string[] pads = Input.GetJoystickNames();
		if (slot == GamepadSlot.any) {
			float strongest = 0;
			for (int i=1; i<=pads.Length; i++) {
				float v = GetAxis(button, (GamepadSlot) i);
				// Keeps the largest magnitude, sign included: -0.8 wins over 0.5.
				if (Mathf.Abs(v) > Mathf.Abs(strongest)) strongest = v;
			}
			return strongest;
		}
		int pad = (int) slot;
		if (slot == GamepadSlot.keyboard || pad > pads.Length) return 0;

		AxisID axis = GinputMapper.GetAxisName(button, pads[pad - 1], pad);
		if (axis.nonExistant) return 0;
		float value = Input.GetAxisRaw(axis.name);
		if (axis.invert) value = -value;
		if (axis.clamp && value < 0) value = 0;
		return value;
	}
}
