/*
 * Passes each frame's movement, measured opposite to motion, to every material's _StretchDir and
 * eases it out over a few frames once motion stops.
 */
using UnityEngine;

public class StretchShaderTest : MonoBehaviour {

	Vector3 lastPos, lastDiff = Vector3.zero;
	Material[] materials;
	int steps;

	// Use this for initialization
	void Start () {
		lastPos = transform.position;
		materials = GetComponent<Renderer>().materials;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// After a move, steps is 4 and the raw offset is used. On the first still frame steps is
		// 3, giving 0.9 times the last offset. The next two frames give 0.25 times the previous
		// one each, and after that the raw offset is zero.
		if(transform.position != lastPos){
			steps = 4;
		}else if(steps > 0){
			steps--;
		}

		Vector3 diff = lastPos - transform.position;

		if(steps >= 3 && steps < 4){
			diff = lastDiff * 0.9f;
		}
		if(steps >= 1 && steps < 3){
			diff = lastDiff * 0.25f;
		}
		for(int i=0;i<materials.Length;i++){
			materials[i].SetVector("_StretchDir", new Vector4(diff.x, diff.y, diff.z, 0));
		}



		lastDiff = diff;
		lastPos = transform.position;
	}
}
