/*
 * Keeps this shadow only when GlobalBuildStuff.isOuya is set or the quality level is 0 or 1. It
 * detaches the shadow and lays it flat, then each frame places it just above the ground under
 * followObj. The shadow destroys itself once followObj is gone.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {

	public Transform followObj;

	void Start(){
		bool keepShadow = false;
		if(GlobalBuildStuff.isOuya){
			keepShadow = true;
		}

		if(QualitySettings.GetQualityLevel() <= 1){
			keepShadow = true;
		}

		if(keepShadow){
			transform.parent = null;
			transform.localEulerAngles = new Vector3(90, 0, 0);
		}else{
			GetComponent<Renderer>().enabled = false;
			Destroy(gameObject);
		}
	}
	
	void LateUpdate () {
	
		if(followObj != null){
			transform.position = new Vector3(followObj.position.x, 0.01f, followObj.position.z);
		}else{
			Destroy(gameObject);
		}
	}
}
