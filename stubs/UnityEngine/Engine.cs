// Stand-in for the Unity engine (not Unity): the player loop, levels, the text view of the screen,
// and Application, Time, Debug, Screen, Cursor, QualitySettings and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine
{
	// What the host program calls: it registers a builder for each level and runs frames.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;
		internal static bool building;
		public static bool quit;
		public static string loadedLevel = "";
		public static readonly List<string> exceptions = new List<string>();

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }
		internal static bool HasLevel(string name) => levels.ContainsKey(name);
		internal static void RequestLevel(string name) { pendingLevel = name; }

		// Takes a GameObject and its children out of the level: an asset that Instantiate copies.
		public static GameObject MakePrefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
			return go;
		}

		public static void LoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			building = true;
			try { levels[name](); }
			finally { building = false; }
			loadedLevel = name;
			foreach (GameObject go in objects.ToArray()) Awaken(go);
		}

		internal static void Awaken(GameObject go)
		{
			if (!go.inScene || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
			{
				if (b.awoken) continue;
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		static List<T> Live<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go && go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list;
		}

		static void Send(MonoBehaviour b, string message)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e)
			{
				string text = type.Name + "." + message + ": " + e.InnerException;
				exceptions.Add(text);
				Console.Error.WriteLine(text);
			}
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b && b.enabled && b.started && b.gameObject.activeInHierarchy) Send(b, message);
		}

		public static void Frame()
		{
			foreach (GameObject go in objects.ToArray()) Awaken(go);
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				if (!b || !b.enabled || b.started || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Send(b, "Start");
			}
			SendAll("Update");
			SendAll("LateUpdate");
			GUILayout.BeginFrame();
			// OnGUI runs once per frame here, unlike Unity, which calls it once per GUI event,
			// several times a frame.
			SendAll("OnGUI");
			GUILayout.EndFrame();
			foreach (AudioSource a in Live<AudioSource>()) a.Advance(Time.deltaTime);
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadLevel(name);
			}
			Input.EndFrame();
			Time.frameCount++;
		}

		static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.SetParentLocal(null);
				objects.Remove(go);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "OnApplicationQuit");
			quit = true;
		}

		// The text view: for each enabled camera in depth order, the renderers in its view, top to bottom, then the IMGUI controls.
		public static string Screen()
		{
			var sb = new StringBuilder();
			sb.AppendLine("== " + loadedLevel + " (frame " + Time.frameCount + ", " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height
				+ (UnityEngine.Screen.fullScreen ? " full screen" : " windowed") + ") ==");
			foreach (Camera cam in Live<Camera>().Where(c => c.enabled).OrderBy(c => c.depth))
			{
				var rows = new SortedDictionary<int, List<(float, string)>>();
				foreach (Renderer r in Live<Renderer>())
				{
					if (!r.enabled || (cam.cullingMask & (1 << r.gameObject.layer)) == 0) continue;
					Vector3 v = cam.WorldToViewportPoint(r.transform.position);
					if (v.z < cam.nearClipPlane || v.z > cam.farClipPlane || v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1) continue;
					string text = r.gameObject.name.Replace("(Clone)", "");
					TextMesh mesh = r.GetComponent<TextMesh>();
					TMPro.TextMeshPro pro = r.GetComponent<TMPro.TextMeshPro>();
					if (mesh != null) text = mesh.text;
					if (pro != null) text = pro.text;
					text = (text ?? "").Replace("\n", " ").Trim();
					if (text == "") continue;
					float y = cam.rect.y + v.y * cam.rect.height;
					if (r.GetComponent<Collider>() != null)
						text += " <" + Mathf.RoundToInt((cam.rect.x + v.x * cam.rect.width) * UnityEngine.Screen.width) + ","
							+ Mathf.RoundToInt(y * UnityEngine.Screen.height) + ">";
					int row = Math.Min(47, (int)((1f - y) * 48f));
					if (!rows.ContainsKey(row)) rows[row] = new List<(float, string)>();
					rows[row].Add((v.x, text));
				}
				if (rows.Count == 0) continue;
				sb.AppendLine("-- " + cam.name + " --");
				foreach (var row in rows.Values)
					sb.AppendLine("  " + string.Join("   ", row.OrderBy(i => i.Item1).Select(i => i.Item2)));
			}
			foreach (AudioSource a in Live<AudioSource>())
				if (a.enabled && a.isPlaying) sb.AppendLine("-- playing: " + a.clip.name + " --");
			if (GUILayout.shown.Count > 0)
			{
				sb.AppendLine("-- gui --");
				foreach (string line in GUILayout.shown) sb.AppendLine("  " + line);
			}
			return sb.ToString();
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, Android }
	public enum CameraClearFlags { Skybox, SolidColor }
	public enum CursorLockMode { None, Locked }

	public static class Application
	{
		/// <summary>
		/// Reports only a desktop player for the host OS, never an editor or Android, unlike Unity.
		/// </summary>
		public static RuntimePlatform platform =>
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer :
			RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(string name)
		{
			if (Engine.HasLevel(name)) Engine.RequestLevel(name);
			else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		public static void Quit() { Engine.Quit(); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 second here, unlike Unity, where it is the measured length of the last
		/// frame; time likewise counts frames at 60 per second.
		/// </summary>
		public static float deltaTime => 1f / 60f;
		public static float time => frameCount / 60f;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }

		/// <summary>
		/// A fixed list here, unlike Unity, which lists the modes the monitor supports.
		/// </summary>
		public static Resolution[] resolutions => new[] { (640, 480), (800, 600), (1024, 768), (1280, 720), (1920, 1080) }
			.Select(m => new Resolution { width = m.Item1, height = m.Item2 }).ToArray();

		/// <summary>
		/// preferredRefreshRate is ignored in this stub.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() => level;
		public static void IncreaseLevel() { level = Math.Min(5, level + 1); }
		public static void DecreaseLevel() { level = Math.Max(0, level - 1); }
	}

	// Kept in the file that UNITY_PLAYERPREFS names, else in the user's local application data.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is string p && p != "" ? p
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shootout", "playerprefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string v = parts[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
					values[parts[0]] = parts[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
						: parts[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
				return values;
			}
		}

		/// <summary>
		/// Writes the whole file on every Set here, unlike Unity, which writes to disk on
		/// PlayerPrefs.Save or when the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
		}

		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
