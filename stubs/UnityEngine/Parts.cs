// Stand-in for the Unity engine (not Unity): cameras, colliders, renderers, text, sound, animation and IMGUI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go && go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
		float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Ray ViewportPointToRay(Vector3 p)
		{
			float x = p.x * 2f - 1f, y = p.y * 2f - 1f;
			if (orthographic)
				return new Ray(transform.position + transform.right * (x * orthographicSize * aspect) + transform.up * (y * orthographicSize), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(x * TanHalf * aspect, y * TanHalf, 1f));
		}

		public Ray ScreenPointToRay(Vector3 p) =>
			ViewportPointToRay(new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, 0f));

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float w = orthographic ? orthographicSize : v.z * TanHalf;
			return new Vector3((v.x / (w * aspect) + 1f) * 0.5f, (v.y / w + 1f) * 0.5f, v.z);
		}
	}

	public abstract class Collider : Component
	{
		public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!gameObject.activeInHierarchy) return false;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2f, size.y / 2f, size.z / 2f };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (Math.Abs(os[i]) > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0 || near > maxDistance) return false;
			// Only the hit point is filled in; distance, normal and collider keep their defaults,
			// where Unity would set them on a hit.
			hitInfo.point = ray.GetPoint(near);
			return true;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Color color { get => properties.TryGetValue("_Color", out object c) ? (Color)c : Color.white; set => properties["_Color"] = value; }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public void SetVector(string name, Vector4 value) { properties[name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared;
		/// <summary>
		/// The getter returns this renderer's array entry as it is, even if another renderer holds
		/// the same Material; Unity's getter first clones a shared material for this renderer.
		/// </summary>
		public Material material { get => materials[0]; set => shared = new[] { value }; }
		public Material[] materials { get => shared ??= new[] { new Material() }; set => shared = value; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Texture2D : Object { }

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play() { time = 0f; isPlaying = clip != null; }
		public void Stop() { time = 0f; isPlaying = false; }
		/// <summary>
		/// Plays nothing and leaves isPlaying and time unchanged, whereas Unity's PlayOneShot plays
		/// the clip over whatever is already playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }

		internal void Advance(float dt)
		{
			if (!isPlaying || !enabled) return;
			time += dt;
			if (time >= clip.length)
			{
				time = 0f;
				isPlaying = false;
			}
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
		public float normalizedTime;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { name = name, length = clip.length }; }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			if (playing != s) s.normalizedTime = 0f;
			playing = s;
			return true;
		}

		/// <summary>
		/// Both CrossFade overloads switch to the state at once and ignore any fade length, whereas
		/// Unity blends from the current animation over time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }

		internal override void OnCopied()
		{
			states = states.Values.ToDictionary(s => s.name, s => new AnimationState { name = s.name, length = s.length });
			playing = null;
		}

		internal void Advance(float dt)
		{
			if (playing == null || !enabled) return;
			playing.normalizedTime += dt * playing.speed / Math.Max(playing.length, 1e-3f);
			if (playing.normalizedTime >= 1f) playing = null;
		}
	}

	// Immediate-mode GUI: each control is listed for the screen; a Button or Toggle returns the click the host asked for.
	public static class GUILayout
	{
		internal static List<string> shown = new List<string>();
		static List<string> lines = new List<string>();
		static StringBuilder row;
		static string click;
		static int skip;

		// "TEXT" clicks the first control with that text, "TEXT #N" the N-th.
		public static void Click(string text)
		{
			int mark = text.LastIndexOf(" #", StringComparison.Ordinal);
			skip = 0;
			if (mark > 0 && int.TryParse(text.Substring(mark + 2), out int n)) { text = text.Substring(0, mark); skip = n - 1; }
			click = text.Trim();
		}

		internal static void BeginFrame() { lines = new List<string>(); row = null; }

		internal static void EndFrame()
		{
			shown = lines;
			click = null;
		}

		static void Add(string text)
		{
			if (row != null) row.Append(row.Length > 0 ? "  " : "").Append(text);
			else lines.Add(text);
		}

		static bool Clicked(string text)
		{
			if (click == null || text.Trim() != click) return false;
			if (skip-- > 0) return false;
			click = null;
			return true;
		}

		public static void Label(string text) { Add(text.Replace("\n", " ").Trim()); }

		/// <summary>
		/// Returns true only for the click the host named through Click, not for a real mouse click
		/// as in Unity.
		/// </summary>
		public static bool Button(string text)
		{
			Add("[" + text.Replace("\n", " ").Trim() + "]");
			return Clicked(text);
		}

		public static bool Toggle(bool value, string text)
		{
			bool result = Clicked(text) ? !value : value;
			Add((value ? "[x] " : "[ ] ") + text);
			return result;
		}

		public static void BeginHorizontal() { row = new StringBuilder(); }

		public static void EndHorizontal()
		{
			lines.Add(row.ToString());
			row = null;
		}

		/// <summary>
		/// The rectangle is ignored and controls are not placed inside it as Unity would place
		/// them; the area only adds a blank line to the listing.
		/// </summary>
		public static void BeginArea(Rect screenRect) { lines.Add(""); }
		public static void EndArea() { }
	}
}
