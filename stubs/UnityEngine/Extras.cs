// Stand-ins for outside parts the game uses (not the parts themselves):
// NoiseEffect, the film-grain image effect of Unity's Standard Assets, of which the game sets only "enabled";
// Cappy, an outside capture tool: "cappy" stays null unless something creates one, and it records the cues it is given.
using System.Collections.Generic;
using UnityEngine;

public class NoiseEffect : MonoBehaviour { }

public class Cappy : MonoBehaviour
{
	public static Cappy cappy;
	public readonly List<(string, Vector3)> recorded = new List<(string, Vector3)>();

	public void RecordAudioClip(string clipName, Vector3 position) { recorded.Add((clipName, position)); }
}
