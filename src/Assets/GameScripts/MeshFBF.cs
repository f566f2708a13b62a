/*
 * Flip-book: shows each renderer of frames in turn for frameTime seconds, then hides them all and
 * clears playing so it can be restarted.
 */
using UnityEngine;

public class MeshFBF : MonoBehaviour {
	public Renderer[] frames;
	public float frameTime = 0.05f;
	public bool playing;
	float playTime;

	void Update() {
		int frame = -1;
		if (playing) {
			frame = (int) (playTime / frameTime);
			playTime += Time.deltaTime;
			if (frame >= frames.Length) {
				playing = false;
				playTime = 0;
			}
		}
		for (int i=0; i<frames.Length; i++) {
			frames[i].enabled = playing && i == frame;
		}
	}
}
