/*
 * Registers its camera with ScreenScaler on start, then each frame copies GlobalJunk.grainEffect
 * into the noise effect's enabled flag.
 */
using UnityEngine;

public class MenuCamScript : MonoBehaviour
{
	public float motionBlurEnableTime;
	public NoiseEffect noise;

	void Start ()
	{
		motionBlurEnableTime = 0f;
		ScreenScaler.AddCam(GetComponent<Camera>());
	}

	void Update () 
	{
		noise.enabled = GlobalJunk.grainEffect;
	}
}
