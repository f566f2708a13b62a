/*
 * Holds a button, a camera target and renderers that Show and Hide switch on or off together.
 */
using UnityEngine;

public class GamepadButtonVis : MonoBehaviour {
	public GamepadButton button;
	public Transform camTarget;
	public Renderer[] renderers;

	public void Show() {
		for (int i=0; i<renderers.Length; i++) {
			renderers[i].enabled = true;
		}
	}

	public void Hide() {
		for (int i=0; i<renderers.Length; i++) {
			renderers[i].enabled = false;
		}
	}
}
