// GamepadSetup: GinputRemapper lists the connected pads and listens through each button and axis of one.
using TMPro;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// remapButtons and remapNames are parallel arrays: entry i of remapNames labels entry i of
	/// remapButtons. GamepadPrefab loops over remapButtons.Length and reads remapNames[i], so both
	/// arrays must keep the same length and order.
	/// </summary>
	static readonly GamepadButton[] remapButtons = {
		GamepadButton.A, GamepadButton.B, GamepadButton.X, GamepadButton.Y, GamepadButton.LB, GamepadButton.RB,
		GamepadButton.START, GamepadButton.BACK, GamepadButton.LSTICK_LEFT, GamepadButton.LSTICK_UP };
	static readonly string[] remapNames = { "A", "B", "X", "Y", "LB", "RB", "START", "BACK", "STICK-L LEFT", "STICK-L UP" };

	/// <summary>
	/// Builds the remapper scene: a tagged main camera, and a GinputRemapper that gets that camera,
	/// two empty text labels parented to it, the button list with its names, and a pad prefab built
	/// by GamepadPrefab.
	/// </summary>
	static void GamepadSetup()
	{
		GameObject camObj = Make("Main Camera", null, 2.5f, -1.25f, -10f);
		camObj.tag = "MainCamera";
		camObj.AddComponent<Camera>();

		GinputRemapper remapper = Make("GinputRemapper", null).AddComponent<GinputRemapper>();
		remapper.mainCam = camObj.transform;
		// camOrigin is a separate transform placed where the camera starts.
		remapper.camOrigin = Make("camOrigin", null, 2.5f, -1.25f, -10f).transform;
		remapper.topText = ProLabel("", camObj.transform, 0f, 2.5f);
		remapper.bottomText = ProLabel("", camObj.transform, 0f, -2.5f);
		// Moves both labels 6 units forward along the camera's local axis. This puts them in front
		// of the camera rather than at its position.
		remapper.topText.transform.localPosition += Vector3.forward * 6f;
		remapper.bottomText.transform.localPosition += Vector3.forward * 6f;
		remapper.buttonsToRemap = remapButtons;
		remapper.customButtonNames = remapNames;
		remapper.padObjectPrefab = Engine.MakePrefab(GamepadPrefab());
	}

	static GameObject GamepadPrefab()
	{
		GameObject pad = Make("GAMEPAD", null);
		pad.AddComponent<MeshRenderer>();
		GamepadVis vis = pad.AddComponent<GamepadVis>();
		// Gives the whole pad one 4 by 2 box collider for the mouse.
		vis.mouseCollider = Box(pad, 4f, 2f);
		vis.highlightoutlines = new Renderer[] { Sprite("(selected)", pad.transform, 0f, -0.6f, false) };
		vis.camTarget = Make("camTarget", pad.transform, 0f, 0f, -5f).transform;
		vis.backText = PadButton("BACK", pad.transform, -1.5f, out vis.backButton);
		vis.setText = PadButton("SET", pad.transform, 0f, out vis.setButton);
		vis.resetText = PadButton("RESET", pad.transform, 1.5f, out vis.resetButton);
		vis.buttonViss = new GamepadButtonVis[remapButtons.Length];
		for (int i = 0; i < remapButtons.Length; i++)
		{
			// Adds one hidden GamepadButtonVis child per remap entry. Every one shares the pad's
			// single camTarget.
			GamepadButtonVis buttonVis = vis.buttonViss[i] = Make("listen " + remapNames[i], pad.transform).AddComponent<GamepadButtonVis>();
			buttonVis.button = remapButtons[i];
			buttonVis.camTarget = vis.camTarget;
			// Indices 0 to 7 are the eight buttons and get "PRESS". Indices 8 and 9 are the two
			// stick directions and get "PUSH"; for example, i = 8 gives "PUSH STICK-L LEFT".
			string verb = i < 8 ? "PRESS " : "PUSH ";
			buttonVis.renderers = new Renderer[] { Label(verb + remapNames[i], buttonVis.transform, 0f, 0.6f).GetComponent<Renderer>() };
			buttonVis.Hide();
		}
		return pad;
	}

	/// <summary>
	/// Makes an empty TextMeshPro 1.4 below the pad at x and gives it a name. It returns a 1.4 by
	/// 0.5 collider on the same object through button, and hides the label's renderer.
	/// </summary>
	static TextMeshPro PadButton(string name, Transform pad, float x, out Collider button)
	{
		TextMeshPro text = ProLabel("", pad, x, -1.4f);
		text.name = name;
		button = Box(text.gameObject, 1.4f, 0.5f);
		text.renderer.enabled = false;
		return text;
	}
}
