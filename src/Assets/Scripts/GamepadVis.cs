/*
 * Declares only fields and no methods: a pad's name and slot, colliders and labels for three
 * buttons, highlight outlines, a camera target and per-button visuals.
 */
using UnityEngine;
using TMPro;

public class GamepadVis : MonoBehaviour {
	public string padname;
	public GamepadSlot slot;
	public Collider mouseCollider;
	public Renderer[] highlightoutlines;

	public Collider backButton;
	public Collider setButton;
	public Collider resetButton;
	public TextMeshPro backText;
	public TextMeshPro setText;
	public TextMeshPro resetText;

	public Transform camTarget;
	public GamepadButtonVis[] buttonViss;
}
