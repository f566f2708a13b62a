/*
 * Binds named actions to two keys each, set A and set B, loaded lazily from PlayerPrefs over the
 * defaults and saved back after every change. Rebinding is two calls: ReassignKey arms it, then
 * IsReassigning, polled every frame, takes the next key pressed after the arming frame and stays
 * true until that frame ends.
 */
using System;
using UnityEngine;

public static class Kinput {
	/// <summary>
	/// Parallel arrays: index i in actions and both default arrays is the same action.
	/// </summary>
	static readonly string[] actions = {"Move", "Reload", "ShootFast", "ShootSlow", "Start", "up", "down", "left", "right"};
	static readonly KeyCode[] defaultKeysA = {KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V, KeyCode.Return, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow};
	static readonly KeyCode[] defaultKeysB = {KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.H, KeyCode.Tab, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D};
	static KeyCode[] keysA;
	static KeyCode[] keysB;

	static int reassignIndex = -1;
	static bool reassignA;
	static int reassignStartFrame;
	static int reassignEndFrame = -1;

	static void Load() {
		if (keysA != null) return;
		keysA = new KeyCode[actions.Length];
		keysB = new KeyCode[actions.Length];
		for (int i=0; i<actions.Length; i++) {
			keysA[i] = (KeyCode) Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Kinput_" + actions[i] + "_A", defaultKeysA[i].ToString()));
			keysB[i] = (KeyCode) Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Kinput_" + actions[i] + "_B", defaultKeysB[i].ToString()));
		}
	}

	static void Save() {
		for (int i=0; i<actions.Length; i++) {
			PlayerPrefs.SetString("Kinput_" + actions[i] + "_A", keysA[i].ToString());
			PlayerPrefs.SetString("Kinput_" + actions[i] + "_B", keysB[i].ToString());
		}
	}

	/// <summary>
	/// Load runs first, so every public entry point works without other setup; an unknown action
	/// gives -1 and the callers' array lookups then throw.
	/// </summary>
	static int Index(string action) {
		Load();
		return Array.IndexOf(actions, action);
	}

	public static bool GetKeyDown(string action) {
		int i = Index(action);
		return Input.GetKeyDown(keysA[i]) || Input.GetKeyDown(keysB[i]);
	}

	public static bool GetKey(string action) {
		int i = Index(action);
		return Input.GetKey(keysA[i]) || Input.GetKey(keysB[i]);
	}

	public static string GetKeyString(string action, bool a) {
		int i = Index(action);
		return (a ? keysA[i] : keysB[i]).ToString().ToUpper();
	}

	public static void ReassignKey(string action, bool a) {
		reassignIndex = Index(action);
		reassignA = a;
		reassignStartFrame = Time.frameCount;
	}

	public static bool IsReassigning() {
		if (reassignEndFrame == Time.frameCount) return true;
		if (reassignIndex == -1) return false;
		// The arming frame is skipped so the press that started the rebind is not taken as the new
		// key.
		if (reassignStartFrame == Time.frameCount) return true;
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) {
			// Takes the first KeyCode, in enum order, that went down this frame.
			if (key != KeyCode.None && Input.GetKeyDown(key)) {
				if (reassignA) keysA[reassignIndex] = key;
				else keysB[reassignIndex] = key;
				Save();
				reassignIndex = -1;
				reassignEndFrame = Time.frameCount;
				break;
			}
		}
		return true;
	}

	public static void RestoreDefaults() {
		Load();
		defaultKeysA.CopyTo(keysA, 0);
		defaultKeysB.CopyTo(keysB, 0);
		Save();
	}
}
