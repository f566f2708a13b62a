/*
 * Keeps one persistent music player whose source is shared through GlobalJunk.music; the first
 * instance survives scene loads, and later duplicates stop and destroy themselves. While muted,
 * each frame stops playback; otherwise it keeps the playlist going.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour 
{
	public AudioClip[] playlist;
	private int trackIndex;
	private bool wasPlaying;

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
		// wasPlaying tells a track that just ended, which advances and wraps (index 2 of 3 goes to
		// 0), apart from a stop caused by muting, which the next check restarts on the same track.
		if (GlobalJunk.muteMusic == false && wasPlaying && GetComponent<AudioSource>().isPlaying == false)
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
		wasPlaying = GetComponent<AudioSource>().isPlaying;
	}

	void PlayNow()
	{
		GetComponent<AudioSource>().clip = playlist[trackIndex];
		GetComponent<AudioSource>().Play ();
	}
}
