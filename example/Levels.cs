// The levels the game loads, built as a Unity scene would hold them: GameObjects, the game's components and their fields.
// Art and sound are blank placeholders: a renderer shows as its text, or else as its object's name.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Lists every registered level name in registration order. Program checks the level named on
	/// the command line against this list.
	/// </summary>
	public static readonly List<string> names = new List<string>();

	/// <summary>
	/// Each entry records its name and passes its build method to Engine.RegisterLevel. The match
	/// level is registered under the name "asdf".
	/// </summary>
	public static void Register()
	{
		Level("MenuScene", MenuScene);
		Level("GamepadSetup", GamepadSetup);
		Level("asdf", MatchLevel);
		Level("MatchSetup", MatchSetupLevel);
		Level("SResolutionExample", SResolutionExample);
	}

	static void Level(string name, System.Action build)
	{
		names.Add(name);
		Engine.RegisterLevel(name, build);
	}

	/// <summary>
	/// Parents the object first, then sets its local position. For a root object (null parent), the
	/// local position is the world position.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Label and ProLabel name the new object after its text, so an empty text gives an empty name.
	/// Callers that need a name set it afterwards, as PadButton does.
	/// </summary>
	static TextMesh Label(string text, Transform parent, float x, float y)
	{
		GameObject go = Make(text, parent, x, y);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static TextMeshPro ProLabel(string text, Transform parent, float x, float y)
	{
		GameObject go = Make(text, parent, x, y);
		go.AddComponent<MeshRenderer>();
		TextMeshPro pro = go.AddComponent<TextMeshPro>();
		pro.text = text;
		return pro;
	}

	/// <summary>
	/// Pass enabled = false for sprites that start hidden, such as highlights and animation frames.
	/// </summary>
	static SpriteRenderer Sprite(string name, Transform parent, float x, float y, bool enabled = true)
	{
		SpriteRenderer sprite = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
		sprite.enabled = enabled;
		return sprite;
	}

	/// <summary>
	/// Every collider made here is 0.2 deep; only its width and height vary.
	/// </summary>
	static BoxCollider Box(GameObject go, float width, float height)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 0.2f);
		return box;
	}

	static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);

	/// <summary>
	/// Each call adds its own root "Music" object with an AudioSource and a MusicScript. The
	/// playlist holds two blank clips of 10 and 8 seconds.
	/// </summary>
	static void Music()
	{
		GameObject music = Make("Music", null);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicScript>().playlist = new[] { Clip("Track 1 (blank)", 10f), Clip("Track 2 (blank)", 8f) };
	}
}
