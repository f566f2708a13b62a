/*
 * Keeps the background camera across scene loads and enables it only while shutoffFrameCount,
 * decremented each frame, is above zero.
 */
using UnityEngine;

public class ScreenScalerBGCam : MonoBehaviour {

	public int shutoffFrameCount = 3;

	void Start(){
		DontDestroyOnLoad(this.gameObject);
	}

	void Update(){
		if(shutoffFrameCount > 0){
			shutoffFrameCount--;
			GetComponent<Camera>().enabled = true;

		}else{
			GetComponent<Camera>().enabled = false;
		}
	}


}
