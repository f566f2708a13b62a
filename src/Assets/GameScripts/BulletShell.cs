/*
 * Flies a shell casing, or a whole cartridge when unshot, under hand-rolled gravity, then freezes
 * it at height 0.02; only one of the two renderers shows.
 */
using UnityEngine;

public class BulletShell : MonoBehaviour {
	public Vector3 forces;
	public bool unshot;
	public Renderer shellRenderer;
	public Renderer cartridgeRenderer;
	public float gravity = 2f;
	bool resting;

	void Start() {
		shellRenderer.enabled = !unshot;
		cartridgeRenderer.enabled = unshot;
	}

	void Update() {
		if (resting) return;
		forces.y -= gravity * Time.deltaTime;
		transform.position += forces * Time.deltaTime * 10f;
		if (transform.position.y <= 0.02f) {
			transform.position = new Vector3(transform.position.x, 0.02f, transform.position.z);
			resting = true;
		}
	}
}
