/*
 * Each frame, shows the squirt renderer exactly when squirting is set.
 */
using UnityEngine;

public class BloodSquirter : MonoBehaviour {
	public bool squirting;
	public Renderer squirt;

	void Update() {
		squirt.enabled = squirting;
	}
}
