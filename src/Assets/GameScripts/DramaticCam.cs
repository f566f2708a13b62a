/*
 * After every Update, moves the camera passed to ActivateNow onto this object's position and
 * rotation.
 */
using UnityEngine;

public class DramaticCam : MonoBehaviour {
	Camera activeCam;

	public void ActivateNow(Camera cam) {
		activeCam = cam;
	}

	void LateUpdate() {
		if (activeCam != null) {
			activeCam.transform.position = transform.position;
			activeCam.transform.rotation = transform.rotation;
		}
	}
}
