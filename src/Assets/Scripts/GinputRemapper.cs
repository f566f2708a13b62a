/*
 * Runs a gamepad remapping screen: Start builds one display per connected joystick, and each
 * Update steps a string state machine (viewAll → padOverview → buttonListen or axisListen) that is
 * driven by mouse raycasts against each display's colliders. Bindings are written through the
 * static GinputMapper into the map whose index comes back from NewEmptyMap. A remap series walks
 * buttonsToRemap in order, using customButtonNames at the same index. frameWait delays listening
 * after each step, and axis detection compares live axis values against a snapshot taken during
 * that delay. Each frame ends by easing the camera toward the target for the current state.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GinputRemapper : MonoBehaviour {
	public GameObject padObjectPrefab;
	/// <summary>
	/// Index i matches joystick i from Input.GetJoystickNames, and each display's slot is i + 1.
	/// </summary>
	List<GamepadVis> padDisplays = new List<GamepadVis>();
	public Transform mainCam;
	// camtarget when view all pads
	public Transform camOrigin;
	/// <summary>
	/// Index into padDisplays, set when a pad is clicked in viewAll. Every later state reads the
	/// selected pad through it.
	/// </summary>
	public int currentPad = 0;
	public string remapState = "viewAll"; // viewAll, padOverview, buttonListen, axisListen
	/// <summary>
	/// Map index returned by GinputMapper.NewEmptyMap. SetCustomButton and SetCustomAxis write into
	/// this map while listening.
	/// </summary>
	int currentMappingIndex = 0;
	/// <summary>
	/// When true, each successful capture advances through buttonsToRemap via NextInRemapSeries
	/// instead of returning straight to padOverview.
	/// </summary>
	bool remapSeries = false;
	public TextMeshPro topText;
	public TextMeshPro bottomText;

	// when on button listen mode - what button to seek confrimation
	GamepadButton listenButton;
	//where each axis was when remapping started
	float[] axisStartingPoints;
	// added to give some time to remap axis data
	int frameWait = 2;

	public GamepadButton[] buttonsToRemap;
	/// <summary>
	/// Read with the same index as buttonsToRemap, so it needs at least as many entries.
	/// </summary>
	public string[] customButtonNames;
	int seriesRemapIndex = 0;
	/// <summary>
	/// Label passed to SetCustomButton for the button currently being captured.
	/// </summary>
	string currentButtonNameString = "";

	void Start() {
		Cursor.visible = true;
		RefreshDisplay();
	}

	/// <summary>
	/// Destroys any existing displays, then lays out one new display per joystick name in rows of
	/// two, 5 units apart and 2.5 units lower per row.
	/// </summary>
	void RefreshDisplay() {
		for (int i=0; i<padDisplays.Count; i++) {
			Destroy(padDisplays[i].gameObject);
		}

		padDisplays = new List<GamepadVis>();
		string[] padnames = Input.GetJoystickNames();
		for (int i=0; i<padnames.Length; i++) {
			GameObject padObj = Instantiate(padObjectPrefab);
			padObj.transform.position = Vector3.right * i * 5f;
			// Worked layout: i = 3 gives x = (3-2)*5 = 5 and y = -2.5. Because the i > 3 branch
			// overrides this one, i = 6 lands at x = 10, y = -5, so pads past the sixth stay in
			// the third row.
			if (i > 1) {
				padObj.transform.position = Vector3.right * (i-2) * 5f - (Vector3.up * 2.5f);

			}
			if (i > 3) {
				padObj.transform.position = Vector3.right * (i-4) * 5f - (Vector3.up * 5f);

			}
			GamepadVis pvis = padObj.GetComponent<GamepadVis>();
			// Uppercased here, and CheckPadType is also given the uppercased name, so stored
			// mappings are looked up case-insensitively.
			pvis.padname = padnames[i].ToUpper();

			Debug.Log(pvis.padname);
			// Slots start at 1: joystick 0 maps to GamepadSlot value 1.
			pvis.slot = (GamepadSlot) (i + 1);
			padDisplays.Add(pvis);
		}
	}

	void OnGUI() {
	}

	void AdjustAxisData(GamepadButton axisbutton) {
		bool[] axisData = GinputMapper.GetMappedAxisData((int) padDisplays[currentPad].slot, axisbutton);
		bool[] newAxisData = new bool[2];
		newAxisData[0] = GUILayout.Toggle(axisData[0], "Invert");
		newAxisData[1] = GUILayout.Toggle(axisData[1], "Clamp");
		if (axisData[0] != newAxisData[0] || axisData[1] != newAxisData[1]) {
			GinputMapper.UpdateCustomAxisData(currentMappingIndex, axisbutton, newAxisData[0], newAxisData[1]);
		}
	}
	/// <summary>
	/// Returns the enum's text label, or a marker string for any value not listed.
	/// </summary>
	string GetButtonName(GamepadButton button) {
		if (button == GamepadButton.A) return "A";
		if (button == GamepadButton.B) return "B";
		if (button == GamepadButton.X) return "X";
		if (button == GamepadButton.Y) return "Y";
		if (button == GamepadButton.LB) return "LB";
		if (button == GamepadButton.RB) return "RB";
		if (button == GamepadButton.LT) return "LT";
		if (button == GamepadButton.RT) return "RT";
		if (button == GamepadButton.L3) return "L3";
		if (button == GamepadButton.R3) return "R3";
		if (button == GamepadButton.DPAD_LEFT) return "DPAD_LEFT";
		if (button == GamepadButton.DPAD_RIGHT) return "DPAD_RIGHT";
		if (button == GamepadButton.DPAD_UP) return "DPAD_UP";
		if (button == GamepadButton.DPAD_DOWN) return "DPAD_DOWN";
		if (button == GamepadButton.LSTICK_LEFT) return "LSTICK_LEFT";
		if (button == GamepadButton.LSTICK_RIGHT) return "LSTICK_RIGHT";
		if (button == GamepadButton.LSTICK_UP) return "LSTICK_UP";
		if (button == GamepadButton.LSTICK_DOWN) return "LSTICK_DOWN";
		if (button == GamepadButton.RSTICK_LEFT) return "RSTICK_LEFT";
		if (button == GamepadButton.RSTICK_RIGHT) return "RSTICK_RIGHT";
		if (button == GamepadButton.RSTICK_UP) return "RSTICK_UP";
		if (button == GamepadButton.RSTICK_DOWN) return "RSTICK_DOWN";
		if (button == GamepadButton.START) return "START";
		if (button == GamepadButton.BACK) return "BACK";
		if (button == GamepadButton.HOME) return "HOME";
		if (button == GamepadButton.DPAD_X) return "DPAD_X";
		if (button == GamepadButton.DPAD_Y) return "DPAD_Y";
		if (button == GamepadButton.LSTICK_X) return "LSTICK_X";
		if (button == GamepadButton.LSTICK_Y) return "LSTICK_Y";
		if (button == GamepadButton.RSTICK_X) return "RSTICK_X";
		if (button == GamepadButton.RSTICK_Y) return "RSTICK_Y";
		return "?? unknown button ??";
	}
	/// <summary>
	/// The order of steps matters: state transitions from clicks happen first, then the frameWait
	/// countdown, then polling for the listen states, and the camera is placed last so it follows
	/// the state set earlier in the same frame.
	/// </summary>
	void Update() {
		// if no pads in list
		if (padDisplays.Count == 0) {
			topText.text = "No gamepads detected.\n\nQuit the game, connect gamepads, and restart the game.";
			bottomText.text = "Press 'Escape' to go back";
			if (Input.GetKeyDown("escape")) {
				Application.LoadLevel("MenuScene");
			}
			// Returning early keeps every later step from indexing padDisplays[currentPad] when
			// the list is empty.
			return;
		}
		// check for escape press
		if (Input.GetKeyDown("escape")) {
			// Escape only leaves the scene from viewAll. In the listen states it is handled
			// further down, and in padOverview it does nothing.
			if (remapState == "viewAll") {
				Application.LoadLevel("MenuScene");
			}
		}

		Ray ray = mainCam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		if (remapState == "viewAll") {
			topText.text = "Listing connected gamepads, select one to edit.";
			bottomText.text = "Press 'Escape' to go back";
			RaycastHit hit;
			hit = new RaycastHit();
			int matchedPad = -1;
			for (int i=0; i<padDisplays.Count; i++) {
				// Every collider is tested, so if several are hit, the last pad in the list wins.
				if (padDisplays[i].mouseCollider.Raycast(ray, out hit, 999f)) {
					matchedPad = i;
				}
			}
			for (int i=0; i<padDisplays.Count; i++) {
				for (int j=0; j<padDisplays[i].highlightoutlines.Length; j++) {
					if (matchedPad == i) {
						padDisplays[i].highlightoutlines[j].enabled = true;
					} else {
						padDisplays[i].highlightoutlines[j].enabled = false;
					}
				}
			}

			if (matchedPad != -1) {
				if (Input.GetKeyDown("mouse 0")) {
					remapState = "padOverview";
					currentPad = matchedPad;
				}
			}
		} else {
			topText.text = "";
			bottomText.text = "";
			// Outside viewAll, all highlight outlines are turned off so no pad stays highlighted
			// after it has been selected.
			for (int j=0; j<padDisplays.Count; j++) {
				for (int i=0; i<padDisplays[j].highlightoutlines.Length; i++) {
					padDisplays[j].highlightoutlines[i].enabled = false;
				}
			}
		}

		if (remapState == "padOverview") {
			RaycastHit hit;
			hit = new RaycastHit();

			if (padDisplays[currentPad].backButton.Raycast(ray, out hit, 999f)) {
				padDisplays[currentPad].backText.text = "> BACK <";
				if (Input.GetKeyDown("mouse 0")) {
					remapState = "viewAll";
				}
			} else {
				padDisplays[currentPad].backText.text = "BACK";
			}
			padDisplays[currentPad].backButton.GetComponent<Renderer>().enabled = true;

			// From the prompts: 0 = no data, 1 = preset only, 2 = custom only, anything else =
			// preset and custom.
			int padMapType = GinputMapper.CheckPadType(padDisplays[currentPad].padname.ToUpper());
			if (padMapType == 0) {
				topText.text = "There is no mapping data for this gamepad.";
				padDisplays[currentPad].setText.text = "SET MAPPING";
				padDisplays[currentPad].setButton.GetComponent<Renderer>().enabled = true;
				padDisplays[currentPad].resetText.text = "";
				padDisplays[currentPad].resetButton.GetComponent<Renderer>().enabled = false;

				hit = new RaycastHit();
				if (padDisplays[currentPad].setButton.Raycast(ray, out hit, 999f)) {
					padDisplays[currentPad].setText.text = "> SET MAPPING <";
					if (Input.GetKeyDown("mouse 0")) {
						// Starts a fresh custom map and begins the series at the first entry. For
						// a first entry that is a button, frameWait is left unchanged here, so if
						// it is already 0, polling starts later in this same Update.
						currentMappingIndex = GinputMapper.NewEmptyMap(padDisplays[currentPad].padname);
						if (buttonsToRemap.Length > 0) {
							remapState = "buttonListen";
							if (ButtonIsAxis(buttonsToRemap[0])) {
								remapState = "axisListen";
								// 30 frames during which axisStartingPoints keeps being resampled
								// before motion is judged.
								frameWait = 30;
							}

							currentButtonNameString = customButtonNames[0];
							listenButton = buttonsToRemap[0];
							remapSeries = true;
							seriesRemapIndex = 0;
						}
					}
				}
			} else if (padMapType == 1) {
				topText.text = "There is already preset mapping data for this gamepad.";
				topText.text += "\nReplace preset with custom data?";
				padDisplays[currentPad].setText.text = "SET NEW\nMAPPING";
				padDisplays[currentPad].setButton.GetComponent<Renderer>().enabled = true;
				padDisplays[currentPad].resetText.text = "";
				padDisplays[currentPad].resetButton.GetComponent<Renderer>().enabled = false;

				hit = new RaycastHit();
				if (padDisplays[currentPad].setButton.Raycast(ray, out hit, 999f)) {
					padDisplays[currentPad].setText.text = "> SET NEW\nMAPPING <";
					if (Input.GetKeyDown("mouse 0")) {
						currentMappingIndex = GinputMapper.NewEmptyMap(padDisplays[currentPad].padname);
						if (buttonsToRemap.Length > 0) {
							remapState = "buttonListen";
							if (ButtonIsAxis(buttonsToRemap[0])) {
								remapState = "axisListen";
								frameWait = 30;
							}

							currentButtonNameString = customButtonNames[0];
							listenButton = buttonsToRemap[0];
							remapSeries = true;
							seriesRemapIndex = 0;
						}
					}
				}
			} else if (padMapType == 2) {
				topText.text = "There is custom mapping data for this gamepad.";
				topText.text += "\nClear mapping data?";
				padDisplays[currentPad].setText.text = "RESET MAPPING";
				padDisplays[currentPad].setButton.GetComponent<Renderer>().enabled = true;
				padDisplays[currentPad].resetText.text = "EDIT MAPPING";
				padDisplays[currentPad].resetButton.GetComponent<Renderer>().enabled = true;
				hit = new RaycastHit();
				if (padDisplays[currentPad].setButton.Raycast(ray, out hit, 999f)) {
					padDisplays[currentPad].setText.text = "> RESET MAPPING <";
					if (Input.GetKeyDown("mouse 0")) {
						// Removing the custom map and saving at once moves the pad to type 0 or 1
						// on the next frame.
						GinputMapper.RemoveCustomMap(padDisplays[currentPad].padname);
						GinputMapper.SaveCustomMappings();
					}
				}
				// Cleared each frame in this branch. It only ends up true if the edit click below
				// starts a new series.
				remapSeries = false;
				if (buttonsToRemap.Length > 0) {
					hit = new RaycastHit();
					if (padDisplays[currentPad].resetButton.Raycast(ray, out hit, 999f)) {
						padDisplays[currentPad].resetText.text = "> EDIT MAPPING <";
						if (Input.GetKeyDown("mouse 0")) {
							// Editing discards the existing custom map before creating an empty
							// one, so a new series always starts from nothing.
							GinputMapper.RemoveCustomMap(padDisplays[currentPad].padname);
							currentMappingIndex = GinputMapper.NewEmptyMap(padDisplays[currentPad].padname);
							remapState = "buttonListen";
							if (ButtonIsAxis(buttonsToRemap[0])) {
								remapState = "axisListen";
								frameWait = 30;
							}

							currentButtonNameString = customButtonNames[0];
							listenButton = buttonsToRemap[0];
							remapSeries = true;
							seriesRemapIndex = 0;
						}
					}
				}
			} else {
				//3
				topText.text = "There is already preset mapping data AND custom mapping data for this gamepad.";
				topText.text += "\nReset mapping data?";
				padDisplays[currentPad].setText.text = "RESET MAPPING";
				padDisplays[currentPad].setButton.GetComponent<Renderer>().enabled = true;
				padDisplays[currentPad].resetText.text = "EDIT MAPPING";
				padDisplays[currentPad].resetButton.GetComponent<Renderer>().enabled = true;
				hit = new RaycastHit();
				if (padDisplays[currentPad].setButton.Raycast(ray, out hit, 999f)) {
					padDisplays[currentPad].setText.text = "> RESET MAPPING <";
					if (Input.GetKeyDown("mouse 0")) {
						GinputMapper.RemoveCustomMap(padDisplays[currentPad].padname);
						GinputMapper.SaveCustomMappings();
					}
				}
				remapSeries = false;
				if (buttonsToRemap.Length > 0) {
					hit = new RaycastHit();
					if (padDisplays[currentPad].resetButton.Raycast(ray, out hit, 999f)) {
						padDisplays[currentPad].resetText.text = "> EDIT MAPPING <";
						if (Input.GetKeyDown("mouse 0")) {
							GinputMapper.RemoveCustomMap(padDisplays[currentPad].padname);
							currentMappingIndex = GinputMapper.NewEmptyMap(padDisplays[currentPad].padname);
							remapState = "buttonListen";
							if (ButtonIsAxis(buttonsToRemap[0])) {
								remapState = "axisListen";
								frameWait = 30;
							}

							currentButtonNameString = customButtonNames[0];
							listenButton = buttonsToRemap[0];
							remapSeries = true;
							seriesRemapIndex = 0;
						}
					}
				}
			}
		} else {
			// Outside padOverview, the back, set and reset controls on every pad are hidden and
			// their labels cleared.
			for (int i=0; i<padDisplays.Count; i++) {
				padDisplays[i].backButton.GetComponent<Renderer>().enabled = false;
				padDisplays[i].backText.text = "";
				padDisplays[i].setButton.GetComponent<Renderer>().enabled = false;
				padDisplays[i].setText.text = "";
				padDisplays[i].resetButton.GetComponent<Renderer>().enabled = false;
				padDisplays[i].resetText.text = "";
			}
		}

		// check for escape press
		if (remapState == "buttonListen" || remapState == "axisListen") {
			if (Input.GetKeyDown("escape")) {
				// Escape while listening throws away the partly built custom map and saves that
				// removal.
				GinputMapper.RemoveCustomMap(padDisplays[currentPad].padname);
				GinputMapper.SaveCustomMappings();
				remapState = "padOverview";
			}
		}

		// The decrement happens before the listen checks, so with frameWait = 1 polling starts in
		// the same frame.
		if (frameWait > 0) frameWait--;

		if (remapState == "buttonListen" && frameWait <= 0) {
			// poll controller for input
			bool registered = GinputMapper.SetCustomButton(currentMappingIndex, listenButton, ((int) padDisplays[currentPad].slot), currentButtonNameString);
			if (registered) {
				// swap back to padOverview
				if (remapSeries) {
					bool ok = NextInRemapSeries();
					if (!ok) {
						remapState = "padOverview";
					}
				} else {
					remapState = "padOverview";
				}
			}
		}
		if (remapState == "axisListen" && frameWait > 0) {
			// Resampled every waiting frame, so the baseline is the axis state from the last frame
			// before listening begins.
			axisStartingPoints = GinputMapper.GetAxisStates((int) padDisplays[currentPad].slot);
		} else if (remapState == "axisListen" && frameWait <= 0) {
			float[] axisStates = GinputMapper.GetAxisStates((int) padDisplays[currentPad].slot);
			int foundAxis = -1;
			bool foundInvert = false;
			// The change from the baseline is made absolute and compared with 0.35. If several
			// axes pass, the last one wins. Example: baseline 0, now -0.8 gives diff 0.8, so the
			// axis is taken with invert true.
			for (int i=0; i<axisStates.Length; i++) {
				float diff = axisStates[i] - axisStartingPoints[i];
				if (diff < 0) {
					diff *= -1;
				}
				if (diff > 0.35f) {
					foundAxis = i;
					foundInvert = axisStates[i] < axisStartingPoints[i];
				}
			}
			if (foundAxis != -1) {
				// axis is different to start of this remap listen
				GinputMapper.SetCustomAxis(currentMappingIndex, listenButton, ((int) padDisplays[currentPad].slot), foundAxis, foundInvert);
				
				if (remapSeries) {
					bool ok = NextInRemapSeries();
					if (!ok) {
						remapState = "padOverview";
					}
				} else {
					remapState = "padOverview";
				}
			}
		}

		// Keeps the current pose, writes the target pose onto the transform, then blends back from
		// the kept pose toward that target below.
		Vector3 mainCampos = mainCam.position;
		Quaternion mainCamrot = mainCam.rotation;
		if (remapState == "viewAll") {
			mainCam.position = camOrigin.position;
			mainCam.rotation = camOrigin.rotation;
		} else {
			mainCam.position = padDisplays[currentPad].camTarget.position;
			mainCam.rotation = padDisplays[currentPad].camTarget.rotation;
		}
		if (remapState == "axisListen" || remapState == "buttonListen") {
			for (int i=0; i<padDisplays[currentPad].buttonViss.Length; i++) {
				// In the listen states, the camera target is the display of the button being
				// captured.
				if (padDisplays[currentPad].buttonViss[i].button == listenButton) {
					mainCam.position = padDisplays[currentPad].buttonViss[i].camTarget.position;
					mainCam.rotation = padDisplays[currentPad].buttonViss[i].camTarget.rotation;
				}
				// That button's display is only shown once the wait has run out, so it also
				// signals when input is being read.
				if (padDisplays[currentPad].buttonViss[i].button == listenButton && frameWait <= 0) {
					padDisplays[currentPad].buttonViss[i].Show();
				} else {
					padDisplays[currentPad].buttonViss[i].Hide();
				}
			}
		} else {
			for (int i=0; i<padDisplays[currentPad].buttonViss.Length; i++) {
				padDisplays[currentPad].buttonViss[i].Hide();
			}
		}
		// At a rate of deltaTime*5 (about 0.083 at 60 fps), the camera covers roughly 8% of the
		// remaining distance each frame.
		mainCam.position = Vector3.Lerp(mainCampos, mainCam.position, Time.deltaTime * 5f);
		mainCam.rotation = Quaternion.Slerp(mainCamrot, mainCam.rotation, Time.deltaTime * 5f);
	}

	/// <summary>
	/// Advances the series. Past the last entry it saves the mappings and returns false, and the
	/// caller then goes back to padOverview. Example: with 3 entries, finishing the third makes the
	/// index 3, so the series ends.
	/// </summary>
	bool NextInRemapSeries() {
		seriesRemapIndex += 1;
		if (seriesRemapIndex >= buttonsToRemap.Length) {
			GinputMapper.SaveCustomMappings();
			return false;
		}
		currentButtonNameString = customButtonNames[seriesRemapIndex];
		listenButton = buttonsToRemap[seriesRemapIndex];
		
		if (!ButtonIsAxis(listenButton)) {
			remapState = "buttonListen";
			// Buttons wait 10 frames and axes wait 30, which gives the baseline time to be
			// sampled.
			frameWait = 10;
		} else {
			remapState = "axisListen";
			frameWait = 30;
		}
		return true;
	}

	/// <summary>
	/// Only the 11 digital buttons listed return false. Every other value, including triggers,
	/// d-pad and stick directions, is captured by axis motion.
	/// </summary>
	bool ButtonIsAxis(GamepadButton button) {
		switch (button) {
			case GamepadButton.A:
			case GamepadButton.B:
			case GamepadButton.X:
			case GamepadButton.Y:
			case GamepadButton.LB:
			case GamepadButton.RB:
			case GamepadButton.L3:
			case GamepadButton.R3:
			case GamepadButton.START:
			case GamepadButton.HOME:
			case GamepadButton.BACK:
			return false;
			default :
			return true;
		}
	}
}
