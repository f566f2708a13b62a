// Stand-ins for outside parts the game uses (not the parts themselves):
// NoiseEffect, the film-grain image effect of Unity's Standard Assets, of which the game sets only "enabled";
// Cappy, an outside capture tool: "cappy" stays null unless something creates one, and it drops the cues it is given.
using UnityEngine;

public class NoiseEffect : MonoBehaviour { }

public class Cappy : MonoBehaviour
{
	public static Cappy cappy;
	public void RecordAudioClip(string clipName, Vector3 position) { }
}
