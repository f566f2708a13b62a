/*
 * Moves a tumbleweed in the +x wind, bouncing it at height 0.3, spinning it, and fading it through
 * the material's _Cutoff. The fade runs out while the match is inactive or one player at most is
 * alive, and back in otherwise. Past x = 10 the tumbleweed jumps back 20 units with a new z and a
 * random mesh rotation.
 */
using UnityEngine;

public class TumbleWeed : MonoBehaviour {
	Vector3 forces;
	Vector3 wind = Vector3.right;
	/// <summary>
	/// Zero or above means grounded; it starts at 0, so the first frame takes the grounded branch.
	/// </summary>
	float groundTime = 0;
	float rotationStrength = 1;
	float opacity = 0.5f;
	float lastOpacity = 0.5f;
	public Transform weedmesh;
	public MatchManager match;
	public Renderer rendererr;
	public AnimationCurve distOpacityCurve;

	void Start(){
		transform.LookAt (transform.position + wind);
		weedmesh.transform.localEulerAngles = new Vector3(Random.Range(-180f, 180f), Random.Range(-180f, 180f), Random.Range(-180f, 180f));
	}
	void Update () {
		if(!match.action || match.totalAlive <= 1){
			opacity -= Time.deltaTime;
		}else{
			opacity += Time.deltaTime;
		}
		opacity = Mathf.Clamp(opacity, 0f, 0.5f);

		// The cutoff ranges from 0.5 to 1.5: a curve value of 0.5 plus a full fade of 0.5 gives
		// 1.0, which hides the renderer.
		float newOpacity = Mathf.Clamp(distOpacityCurve.Evaluate(transform.position.x), 0.5f, 1f) + opacity;

		if(newOpacity != lastOpacity){
			lastOpacity = newOpacity;
			rendererr.material.SetFloat("_Cutoff", newOpacity);
			if(newOpacity > 0.99f){
				rendererr.enabled = false;
			}else{
				rendererr.enabled = true;
			}
		}

		forces += wind * Time.deltaTime * 2;
		// Caps the accumulated force at length 4.
		if(forces.magnitude > 4){
			forces = forces.normalized * 4;
		}


		// Airborne: gravity pulls at 4 per second squared and the spin weakens. On reaching 0.3 it
		// lands for 0.2 to 1.5 seconds and gets an upward force of 1 to 4.
		if(groundTime < 0){
			rotationStrength -= Time.deltaTime * 0.6f;

			forces.y -= 4 * Time.deltaTime;
			if(transform.position.y <= 0.3f){
				groundTime = Random.Range(0.2f, 1.5f);
				transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
				forces.y = Random.Range(1f, 4f);
			}
		}else{
			rotationStrength += Time.deltaTime * 4;
			groundTime -= Time.deltaTime;
			transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
		}

		rotationStrength = Mathf.Clamp(rotationStrength, 0f, 1f);
		transform.Rotate(Time.deltaTime * 90 * rotationStrength * 3, 0, 0);

		Vector3 newForces = forces;

		// While grounded, the vertical part is removed but the full speed is kept along the x-z
		// direction.
		if(groundTime > 0){
			newForces = new Vector3(forces.x, 0f, forces.z).normalized * forces.magnitude;
		}

		transform.position += newForces * Time.deltaTime;

		if(transform.position.x > 10){
			transform.position = new Vector3(transform.position.x - 20, transform.position.y, Random.Range(10f, -10f));
			weedmesh.transform.localEulerAngles = new Vector3(Random.Range(-180f, 180f), Random.Range(-180f, 180f), Random.Range(-180f, 180f));
		}
	}
}
