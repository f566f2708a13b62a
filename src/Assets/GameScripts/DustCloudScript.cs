/*
 * Grows from scale 0.5 while fading to clear, then destroys itself once a second has passed.
 */
using UnityEngine;

public class DustCloudScript : MonoBehaviour {
	public float age;
	public Renderer cloud;

	void Update() {
		age += Time.deltaTime;
		transform.localScale = Vector3.one * (0.5f + age);
		cloud.material.color = new Color(1f, 1f, 1f, 1f - age);
		if (age >= 1f) {
			Destroy(gameObject);
		}
	}
}
