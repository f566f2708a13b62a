/*
 * Describes one menu entry: per-direction action strings and neighbour items, optional mouse
 * colliders, and a highlight renderer that follows the highlighted flag each frame.
 */
using UnityEngine;

public class SMenuItem : MonoBehaviour {
	public bool highlighted;

	public string upAction = "";
	public string downAction = "";
	public string leftAction = "";
	public string rightAction = "";
	public string selectAction = "";

	public SMenuItem upItem;
	public SMenuItem downItem;
	public SMenuItem leftItem;
	public SMenuItem rightItem;

	public Collider mouseCollider;
	public Collider mouseColliderLeft;
	public Collider mouseColliderRight;

	public Renderer highlight;

	void Update() {
		if (highlight != null) {
			highlight.enabled = highlighted;
		}
	}
}
