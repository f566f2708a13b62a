using UnityEngine;

public class MusicScript : MonoBehaviour 
{
	public AudioClip[] playlist;
	private int trackIndex;

	void Awake()
	{
		GlobalJunk.LoadSettings ();
		if(GlobalJunk.music != null)
		{
			GetComponent<AudioSource>().Stop ();
			Destroy (gameObject);
		}
		else
		{
			DontDestroyOnLoad(this);
			GlobalJunk.music = GetComponent<AudioSource>();
			PlayNow ();
		}
		if (GlobalJunk.muteMusic == true)
		{
			GetComponent<AudioSource>().Stop ();
		}
	}

	void Update()
	{
		if (GlobalJunk.muteMusic == true)
		{
			GetComponent<AudioSource>().Stop ();
		}
		if (GlobalJunk.muteMusic == false && GetComponent<AudioSource>().time >= playlist[trackIndex].length)
		{
			trackIndex ++;
			if (trackIndex >= playlist.Length)
			{
				trackIndex = 0;
			}
			PlayNow ();
		}
		if (GetComponent<AudioSource>().isPlaying == false && GlobalJunk.muteMusic == false)
		{
			PlayNow ();
		}
	}

	void PlayNow()
	{
		GetComponent<AudioSource>().clip = playlist[trackIndex];
		GetComponent<AudioSource>().Play ();
	}
}
