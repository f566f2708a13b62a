using UnityEngine;

public class MenuCamScript : MonoBehaviour
{
	public float motionBlurEnableTime;
	public NoiseEffect noise;

	void Start ()
	{
		motionBlurEnableTime = 0f;
	}

	void Update () 
	{
		noise.enabled = GlobalJunk.grainEffect;
	}
}
