// Stand-in for the Unity engine: renderers, animator, audio, camera, assets, Resources, Time, Input, Debug, Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public override string ToString() { return text; }
	}

	/// <summary>Stores the values set on it; nothing is drawn.</summary>
	public class Material : Object
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { name = source.name; foreach (var kv in source.values) values[kv.Key] = kv.Value; }
		public void SetInt(string key, int value) { values[key] = value; }
		public void SetFloat(string key, float value) { values[key] = value; }
		public void SetColor(string key, Color value) { values[key] = value; }
		public int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material { get { return mat ?? (mat = new Material { name = "Default-Material" }); } set { mat = value; } }
		internal override void Cloned() { if (mat != null) mat = new Material(mat); }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		/// <summary>The last state played: name (null when played by hash) and hash.</summary>
		public string stateName { get; private set; }
		public int stateHash { get; private set; }
		public void Play(string state) { stateName = state; stateHash = StringToHash(state); }
		public void Play(int hash) { stateName = null; stateHash = hash; }
		public static int StringToHash(string s) { int h = 17; foreach (char c in s ?? "") h = h * 31 + c; return h; }
	}

	/// <summary>A non-looping clip counts as playing for one second of unscaled time.</summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public AudioClip clip { get; set; }
		public bool isPlaying { get { return playing && (loop || Time.realtimeSinceStartup - startedAt < 1f); } }
		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		/// <summary>First camera on an active object tagged MainCamera or named "Main Camera", else the first active camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in Engine.All(true))
				{
					Camera c = g.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					// Unity's Camera.main looks only for an enabled camera tagged MainCamera and
					// gives null when there is none. This stub also accepts the name "Main
					// Camera", and otherwise falls back to the first enabled camera found.
					if (g.tag == "MainCamera" || g.name == "Main Camera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>A TextAsset from Assets/Resources/path.*, a GameObject from its layout, any other asset a blank placeholder.</summary>
		public static Object Load(string path, Type type)
		{
			string file = FindFile(path);
			if (type == typeof(TextAsset) || type == typeof(Object) && file != null && !file.EndsWith(".json"))
			{
				if (file == null) return null;
				return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
			}
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				string json = Path.Combine(Engine.AssetsPath, "Resources", path + ".json");
				return Engine.LoadLayoutFile(json, Path.GetFileName(path));
			}
			// A Material, Sprite or AudioClip comes back for any path, even when no such file
			// exists, where Unity gives null.
			if (type == typeof(Material)) return new Material { name = Path.GetFileName(path) };
			if (type == typeof(Sprite) || type == typeof(AudioClip))
			{
				Object o = (Object)Activator.CreateInstance(type);
				o.name = Path.GetFileName(path);
				return o;
			}
			return null;
		}

		static string FindFile(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Engine.AssetsPath, "Resources", path));
			if (!Directory.Exists(dir)) return null;
			string want = Path.GetFileName(path);
			List<string> files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
				if (Path.GetFileNameWithoutExtension(f) == want && !f.EndsWith(".meta")) return f;
			return null;
		}
	}

	public static class Time
	{
		internal static float fixedDt = 0.02f, dt, unscaledDt, now, realNow;
		internal static int frames;
		internal static bool inFixed;

		public static float time { get { return now; } }
		/// <summary>Inside FixedUpdate this is fixedDeltaTime, like the engine.</summary>
		public static float deltaTime { get { return inFixed ? fixedDt : dt; } }
		public static float unscaledDeltaTime { get { return unscaledDt; } }
		public static float realtimeSinceStartup { get { return realNow; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get { return fixedDt; } set { fixedDt = value > 0.0001f ? value : 0.0001f; } }
		public static int frameCount { get { return frames; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Values come from Engine.Touch / Engine.Release.</summary>
	public static class Input
	{
		internal static bool touching;
		internal static Touch touch;

		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || !touching) throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
			return touch;
		}
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return button == 0 && touching && touch.phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touching && touch.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touching && touch.phase == TouchPhase.Ended; }
	}

	public static class Debug
	{
		/// <summary>
		/// Log, LogWarning and LogError print only when UNITY_LOG is "1" and otherwise do nothing,
		/// unlike Unity, which always logs.
		/// </summary>
		static bool On { get { return Environment.GetEnvironmentVariable("UNITY_LOG") == "1"; } }
		public static void Log(object message) { if (On) Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { if (On) Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { if (On) Console.Out.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 600 by 300, whereas Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 600; } }
		public static int height { get { return 300; } }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static void Quit() { Engine.QuitRequested = true; }

		/// <summary>env UNITY_PERSISTENT or /tmp/unity-persistent; created on use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "unity-persistent");
				Directory.CreateDirectory(p);
				return p;
			}
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// This is a plain in-memory string; Unity's systemCopyBuffer reads and writes the system
		/// clipboard.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
