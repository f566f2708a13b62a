// Stand-in for the Unity engine (not Unity): keyboard, mouse and gamepads, fed by the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// This is only a subset of Unity's key codes, numbered in order from zero. In Unity, Space is
	/// 32 and A is 97, so code that casts numbers to KeyCode gets different keys here.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
		JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
		JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19,
		Joystick2Button0, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5, Joystick2Button6, Joystick2Button7, Joystick2Button8, Joystick2Button9, Joystick2Button10, Joystick2Button11, Joystick2Button12, Joystick2Button13, Joystick2Button14, Joystick2Button15, Joystick2Button16, Joystick2Button17, Joystick2Button18, Joystick2Button19,
		Joystick3Button0, Joystick3Button1, Joystick3Button2, Joystick3Button3, Joystick3Button4, Joystick3Button5, Joystick3Button6, Joystick3Button7, Joystick3Button8, Joystick3Button9, Joystick3Button10, Joystick3Button11, Joystick3Button12, Joystick3Button13, Joystick3Button14, Joystick3Button15, Joystick3Button16, Joystick3Button17, Joystick3Button18, Joystick3Button19,
		Joystick4Button0, Joystick4Button1, Joystick4Button2, Joystick4Button3, Joystick4Button4, Joystick4Button5, Joystick4Button6, Joystick4Button7, Joystick4Button8, Joystick4Button9, Joystick4Button10, Joystick4Button11, Joystick4Button12, Joystick4Button13, Joystick4Button14, Joystick4Button15, Joystick4Button16, Joystick4Button17, Joystick4Button18, Joystick4Button19,
		Joystick5Button0, Joystick5Button1, Joystick5Button2, Joystick5Button3, Joystick5Button4, Joystick5Button5, Joystick5Button6, Joystick5Button7, Joystick5Button8, Joystick5Button9, Joystick5Button10, Joystick5Button11, Joystick5Button12, Joystick5Button13, Joystick5Button14, Joystick5Button15, Joystick5Button16, Joystick5Button17, Joystick5Button18, Joystick5Button19,
		Joystick6Button0, Joystick6Button1, Joystick6Button2, Joystick6Button3, Joystick6Button4, Joystick6Button5, Joystick6Button6, Joystick6Button7, Joystick6Button8, Joystick6Button9, Joystick6Button10, Joystick6Button11, Joystick6Button12, Joystick6Button13, Joystick6Button14, Joystick6Button15, Joystick6Button16, Joystick6Button17, Joystick6Button18, Joystick6Button19,
		Joystick7Button0, Joystick7Button1, Joystick7Button2, Joystick7Button3, Joystick7Button4, Joystick7Button5, Joystick7Button6, Joystick7Button7, Joystick7Button8, Joystick7Button9, Joystick7Button10, Joystick7Button11, Joystick7Button12, Joystick7Button13, Joystick7Button14, Joystick7Button15, Joystick7Button16, Joystick7Button17, Joystick7Button18, Joystick7Button19,
		Joystick8Button0, Joystick8Button1, Joystick8Button2, Joystick8Button3, Joystick8Button4, Joystick8Button5, Joystick8Button6, Joystick8Button7, Joystick8Button8, Joystick8Button9, Joystick8Button10, Joystick8Button11, Joystick8Button12, Joystick8Button13, Joystick8Button14, Joystick8Button15, Joystick8Button16, Joystick8Button17, Joystick8Button18, Joystick8Button19,
	}

	public static class Input
	{
		static readonly Dictionary<string, KeyCode> codes = Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>().ToDictionary(KeyName);
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mouse, lastMouse;
		static string[] joysticks = new string[0];

		// Unity's name of a key: "space", "up", "4", "f2", "left shift", "mouse 0", "joystick 1 button 0".
		internal static string KeyName(KeyCode key)
		{
			string s = key.ToString();
			if (s.StartsWith("Alpha")) return s.Substring(5);
			if (s.EndsWith("Arrow")) return s.Substring(0, s.Length - 5).ToLowerInvariant();
			if (s.Length > 1 && s[0] == 'F' && char.IsDigit(s[1])) return s.ToLowerInvariant();
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (i > 0 && (char.IsUpper(s[i]) || (char.IsDigit(s[i]) && !char.IsDigit(s[i - 1])))) sb.Append(' ');
				sb.Append(char.ToLowerInvariant(s[i]));
			}
			return sb.ToString();
		}

		static KeyCode Code(string name)
		{
			if (name != null && codes.TryGetValue(name, out KeyCode key)) return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		static bool Is(HashSet<KeyCode> set, KeyCode key)
		{
			if (key < KeyCode.JoystickButton0 || key > KeyCode.JoystickButton19) return set.Contains(key);
			for (int n = 1; n <= 8; n++) if (set.Contains(Code("joystick " + n + " button " + (key - KeyCode.JoystickButton0)))) return true;
			return false;
		}

		public static bool GetKey(KeyCode key) => Is(held, key);
		public static bool GetKeyDown(KeyCode key) => Is(held, key) && !Is(before, key);
		public static bool GetKey(string name) => GetKey(Code(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
		public static bool anyKeyDown => held.Except(before).Any();

		public static float GetAxisRaw(string name)
		{
			// An axis that SetAxis never set reads as 0 here, whereas Unity throws an
			// ArgumentException for an axis that is not set up.
			float v = axes.TryGetValue(name, out float a) ? a : 0f;
			if (name == "Mouse X") v += (mouse.x - lastMouse.x) * 0.1f;
			if (name == "Mouse Y") v += (mouse.y - lastMouse.y) * 0.1f;
			return v;
		}

		/// <summary>
		/// There is no smoothing: the raw value is returned at once, whereas Unity's GetAxis eases
		/// keyboard and joystick input toward it over several frames.
		/// </summary>
		public static float GetAxis(string name) => GetAxisRaw(name);
		public static Vector3 mousePosition => mouse;
		public static string[] GetJoystickNames() => (string[])joysticks.Clone();

		// Called by the host program between frames.
		public static void SetKey(string name, bool down) { if (down) held.Add(Code(name)); else held.Remove(Code(name)); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void MoveMouse(float x, float y) { mouse = new Vector3(x, y, 0f); }
		public static void PlugJoysticks(params string[] names) { joysticks = names; }

		internal static void EndFrame()
		{
			before.Clear();
			before.UnionWith(held);
			lastMouse = mouse;
		}
	}
}
