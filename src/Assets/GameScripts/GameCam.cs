/*
 * Exposes the most recently awoken GameCam as the static main.
 */
using UnityEngine;

public class GameCam : MonoBehaviour {
	public static GameCam main;

	void Awake() {
		main = this;
	}
}
