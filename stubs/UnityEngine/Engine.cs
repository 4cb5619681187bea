// Stand-in for the Unity engine: its own surface for host and tests (frame loop, layouts, find/click/type, touches, dump).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly HashSet<AsyncOperation> inFlight = new HashSet<AsyncOperation>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<string, JsonElement?> layouts = new Dictionary<string, JsonElement?>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static float fixedAcc;
		static string assets;

		/// <summary>Set by Application.Quit(); the process keeps running.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>env UNITY_ASSETS, else the first "Assets" folder (holding bag/ or Resources/) found walking up from the
		/// program's folder, then from the current directory.</summary>
		public static string AssetsPath
		{
			get
			{
				if (assets != null) return assets;
				string env = Environment.GetEnvironmentVariable("UNITY_ASSETS");
				if (!string.IsNullOrEmpty(env)) return assets = env;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					{
						string a = Path.Combine(d.FullName, "Assets");
						if (Directory.Exists(Path.Combine(a, "bag")) || Directory.Exists(Path.Combine(a, "Resources"))) return assets = a;
					}
				return assets = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
			}
			set { assets = value; }
		}

		/// <summary>Drops every object (no messages sent), coroutine, request bookkeeping, input and time.</summary>
		public static void Reset()
		{
			foreach (GameObject g in All(false))
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			roots.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			lock (inFlight) inFlight.Clear();
			layouts.Clear();
			Physics2DWorld.Reset();
			Input.touching = false;
			Input.touch = new Touch();
			Input.mousePosition = Vector3.zero;
			Time.now = Time.realNow = Time.dt = Time.unscaledDt = 0;
			Time.frames = 0;
			Time.timeScale = 1f;
			Time.fixedDt = 0.02f;
			fixedAcc = 0;
			QuitRequested = false;
		}

		// ---- frame loop ----

		/// <summary>One frame of dt unscaled seconds: Start for new behaviours, FixedUpdate + physics steps, Update,
		/// LateUpdate, coroutines, then the pending destroys.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			Time.unscaledDt = dt;
			Time.realNow += dt;
			Time.dt = dt * Time.timeScale;
			Time.now += Time.dt;
			Time.frames++;
			List<MonoBehaviour> mbs = Behaviours();
			foreach (MonoBehaviour m in mbs)
				if (Runs(m) && !m.started)
				{
					AwakeOne(m);
					m.started = true;
					Call(m, "Start");
				}
			if (Time.dt > 0)
			{
				fixedAcc += Math.Min(Time.dt, 1f / 3f);
				while (fixedAcc >= Time.fixedDt)
				{
					fixedAcc -= Time.fixedDt;
					Time.inFixed = true;
					try
					{
						foreach (MonoBehaviour m in mbs)
							if (Runs(m) && m.started) Call(m, "FixedUpdate");
						Physics2DWorld.Step(All(true));
					}
					finally { Time.inFixed = false; }
				}
			}
			foreach (MonoBehaviour m in mbs)
				if (Runs(m) && m.started) Call(m, "Update");
			foreach (MonoBehaviour m in mbs)
				if (Runs(m) && m.started) Call(m, "LateUpdate");
			foreach (Coroutine r in routines.ToArray())
			{
				if (r.done || r.frame == Time.frames) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) r.done = true;
				else if (Ready(r)) Advance(r);
			}
			routines.RemoveAll(r => r.done);
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			if (Input.touching)
			{
				if (Input.touch.phase == TouchPhase.Ended) Input.touching = false;
				else { Touch t = Input.touch; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; Input.touch = t; }
			}
		}

		/// <summary>Whether a web request is in flight.</summary>
		public static bool Busy
		{
			get { lock (inFlight) return inFlight.Count > 0; }
		}

		public static void Step(int frames, float dt = 1f / 60f)
		{
			for (int i = 0; i < frames; i++) Frame(dt);
		}

		/// <summary>Steps frames until cond() holds (checked before each frame); sleeps ~5 ms a frame while HTTP is in flight.</summary>
		public static bool RunUntil(Func<bool> cond, int maxFrames = 600, float dt = 1f / 60f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (cond()) return true;
				bool busy;
				lock (inFlight) busy = inFlight.Count > 0;
				if (busy) Thread.Sleep(5);
				Frame(dt);
			}
			return cond();
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.go.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in All(true))
				foreach (Component c in g.components)
					if (c is MonoBehaviour m) list.Add(m);
			return list;
		}

		/// <summary>Every live object depth-first: roots in creation order, children in sibling order.</summary>
		internal static List<GameObject> All(bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) Collect(r, activeOnly, list);
			return list;
		}

		static void Collect(GameObject g, bool activeOnly, List<GameObject> list)
		{
			if (g.destroyed || activeOnly && !g.active) return;
			list.Add(g);
			foreach (Transform c in g.rt.children.ToArray()) Collect(c.go, activeOnly, list);
		}

		// ---- messages, awake, destroy, clone ----

		/// <summary>Calls a message method (public or private, declared on the behaviour's own types) if it has one;
		/// one that returns an IEnumerator (e.g. IEnumerator Start()) runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour m, string name, object arg = null)
		{
			Type type = m.GetType();
			if (!messages.TryGetValue((type, name), out MethodInfo mi))
			{
				for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo x in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (x.Name == name && x.GetParameters().Length <= 1) { mi = x; break; }
				messages[(type, name)] = mi;
			}
			if (mi == null) return;
			object[] args = mi.GetParameters().Length == 1 ? new[] { arg } : null;
			object ret = mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (ret is IEnumerator e) StartRoutine(m, e);
		}

		internal static void AwakeOne(Component c)
		{
			if (c is MonoBehaviour m && !m.awoken && !m.destroyed) { m.awoken = true; Call(m, "Awake"); }
		}

		/// <summary>Sends Awake to behaviours under g that are now active and have not had it.</summary>
		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (GameObject x in CollectFrom(g))
				foreach (Component c in x.components.ToArray()) AwakeOne(c);
		}

		static List<GameObject> CollectFrom(GameObject g)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(g, true, list);
			return list;
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(g, false, tree);
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray())
						if (c is MonoBehaviour m && m.awoken && !m.destroyed) Call(m, "OnDestroy");
				foreach (GameObject x in tree)
				{
					x.destroyed = true;
					foreach (Component c in x.components) c.destroyed = true;
				}
				if (g.rt.parentT != null) g.rt.parentT.children.Remove(g.rt);
				else roots.Remove(g);
			}
			else if (o is Transform) { }
			else if (o is Component c)
			{
				if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				c.destroyed = true;
				c.go?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		/// <summary>Copies the tree with field-by-field copies of its components; references are not re-pointed.</summary>
		internal static GameObject Clone(GameObject src, Transform parent)
		{
			if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject g = CloneNode(src, parent);
			Wake(g);
			return g;
		}

		static GameObject CloneNode(GameObject src, Transform parent)
		{
			GameObject g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			g.active = src.active;
			if (parent != null) g.rt.SetParent(parent, false);
			g.rt.localPosition = src.rt.localPosition;
			g.rt.localScale = src.rt.localScale;
			g.rt.localRotation = src.rt.localRotation;
			g.rt.sizeDelta = src.rt.sizeDelta;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component k = (Component)c.CloneRaw();
				k.go = g;
				k.Cloned();
				g.components.Add(k);
			}
			foreach (Transform ch in src.rt.children) CloneNode(ch.go, g.rt);
			return g;
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			if (e == null) throw new ArgumentNullException(nameof(e));
			Coroutine r = new Coroutine { owner = owner };
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return r;
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Coroutine r in routines)
				if (r.owner == owner) r.done = true;
		}

		static bool Ready(Coroutine r)
		{
			switch (r.wait)
			{
				case WaitForSeconds _: return Time.now >= r.until;
				case AsyncOperation a: return a.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}

		/// <summary>Runs the routine to its next yield; a yielded IEnumerator runs nested, at once. A routine resumes at
		/// most once a frame, so one started during a frame first resumes in the next.</summary>
		static void Advance(Coroutine r)
		{
			r.frame = Time.frames;
			while (r.stack.Count > 0 && !r.done)
			{
				IEnumerator e = r.stack.Peek();
				if (!e.MoveNext()) { r.stack.Pop(); continue; }
				object c = e.Current;
				if (c is IEnumerator n) { r.stack.Push(n); continue; }
				r.wait = c;
				if (c is WaitForSeconds w) r.until = Time.now + w.seconds;
				return;
			}
			r.done = true;
		}

		internal static void RequestStarted(AsyncOperation op) { lock (inFlight) inFlight.Add(op); }
		internal static void RequestEnded(AsyncOperation op) { lock (inFlight) inFlight.Remove(op); }

		// ---- find, click, type, touch ----

		/// <summary>The first active object with that name (depth-first, roots in creation order), or null.</summary>
		public static GameObject Find(string name) { return FindIn(name, true, null); }

		/// <summary>Like Find, ignoring active state.</summary>
		public static GameObject FindAny(string name) { return FindIn(name, false, null); }

		/// <summary>name may be a path "View_X/Button1": the node must lie under an ancestor of each earlier name;
		/// "Button1#2" is the second such node.</summary>
		static GameObject FindIn(string name, bool activeOnly, Func<GameObject, bool> ok)
		{
			int k = name.LastIndexOf('#'), count = 1;
			if (k > 0 && int.TryParse(name.Substring(k + 1), out count)) name = name.Substring(0, k);
			string[] path = name.Split('/');
			foreach (GameObject g in All(activeOnly))
				if (!g.dying && !Dying(g) && g.name == path[path.Length - 1] && Under(g, path) && (ok == null || ok(g)) && --count <= 0) return g;
			return null;
		}

		static bool Under(GameObject g, string[] path)
		{
			int i = path.Length - 2;
			for (Transform t = g.rt.parentT; t != null && i >= 0; t = t.parentT)
				if (t.go.name == path[i]) i--;
			return i < 0;
		}

		static bool Dying(GameObject g)
		{
			for (Transform t = g.rt; t != null; t = t.parentT)
				if (t.go.dying) return true;
			return false;
		}

		/// <summary>Invokes onClick of the first active node with that name whose Button is interactable and enabled;
		/// a node with a Toggle (and no Button) has its isOn flipped. False when there is no such node.</summary>
		public static bool Click(string name)
		{
			GameObject g = FindIn(name, true, x =>
			{
				Button b = x.GetComponent<Button>();
				if (b != null) return b.interactable && b.enabled;
				Toggle t = x.GetComponent<Toggle>();
				return t != null && t.interactable && t.enabled;
			});
			if (g == null) return false;
			Button btn = g.GetComponent<Button>();
			if (btn != null) btn.onClick.Invoke();
			else { Toggle t = g.GetComponent<Toggle>(); t.isOn = !t.isOn; }
			return true;
		}

		/// <summary>Sets the text of the InputField on the first active node with that name.</summary>
		public static bool Type(string name, string text)
		{
			GameObject g = FindIn(name, true, x => x.GetComponent<InputField>() != null);
			if (g == null) return false;
			g.GetComponent<InputField>().text = text;
			return true;
		}

		/// <summary>Moves the Slider of the first active node with that name to value (clamped to its range). False when there is none.</summary>
		public static bool Slide(string name, float value)
		{
			GameObject g = FindIn(name, true, x => x.GetComponent<Slider>() != null);
			if (g == null) return false;
			g.GetComponent<Slider>().value = value;
			return true;
		}

		/// <summary>One finger (id 0) at (x, y): Began on its first frame, then Moved/Stationary; mouse button 0 held there.</summary>
		public static void Touch(float x, float y)
		{
			Vector2 p = new Vector2(x, y);
			Touch t = Input.touch;
			if (!Input.touching || t.phase == TouchPhase.Ended)
				t = new Touch { position = p, fingerId = 0, phase = TouchPhase.Began };
			else
			{
				t.deltaPosition = t.deltaPosition + (p - t.position);
				if (t.phase != TouchPhase.Began) t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
				t.position = p;
			}
			Input.touch = t;
			Input.touching = true;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		/// <summary>Lifts the finger: Ended for one frame, then no touch.</summary>
		public static void Release()
		{
			if (!Input.touching) return;
			Touch t = Input.touch;
			t.phase = TouchPhase.Ended;
			Input.touch = t;
		}

		// ---- dump ----

		/// <summary>The active tree as text, two spaces per depth; nodes with nothing to show under them are left out.</summary>
		public static string Dump(GameObject root = null)
		{
			StringBuilder sb = new StringBuilder();
			if (root != null) { if (root.activeInHierarchy) DumpNode(root, 0, sb, true); }
			else
				foreach (GameObject r in roots.ToArray())
					if (r.active && !r.dying) DumpNode(r, 0, sb, true);
			return sb.ToString();
		}

		static bool DumpNode(GameObject g, int depth, StringBuilder sb, bool always)
		{
			string info = Describe(g);
			StringBuilder sub = new StringBuilder();
			foreach (Transform c in g.rt.children.ToArray())
				if (c.go.active && !c.go.dying) DumpNode(c.go, depth + 1, sub, false);
			// A bare image with nothing under it (a red dot, a mark, an icon) shows as such.
			if (info.Length == 0 && sub.Length == 0 && g.GetComponent<Image>() != null) info = " (image)";
			if (!always && info.Length == 0 && sub.Length == 0) return false;
			sb.Append(' ', depth * 2).Append(g.name).Append(info).Append('\n').Append(sub);
			return true;
		}

		static string Describe(GameObject g)
		{
			StringBuilder s = new StringBuilder();
			CultureInfo inv = CultureInfo.InvariantCulture;
			foreach (Component c in g.components)
			{
				if (c.destroyed) continue;
				if (c is Text t) s.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"');
				else if (c is Button b) s.Append(" [button]").Append(b.interactable ? "" : " (off)");
				else if (c is InputField f) s.Append(" <input:").Append(f.text).Append('>');
				else if (c is Toggle tg) s.Append(tg.isOn ? " (on)" : " (off)");
				else if (c is Slider sl) s.Append(" =").Append(sl.value.ToString(inv));
				else if (c is Image im && im.fillAmount < 1f) s.Append(" fill=").Append(im.fillAmount.ToString(inv));
			}
			return s.ToString();
		}

		// ---- layouts ----

		/// <summary>A new tree built from Assets/bag/&lt;bag&gt;/&lt;name&gt;.json, or a blank object named name when there is no such file.</summary>
		public static GameObject LoadLayout(string bag, string name)
		{
			return LoadLayoutFile(Path.Combine(AssetsPath, "bag", bag, name + ".json"), name);
		}

		internal static GameObject LoadLayoutFile(string file, string name)
		{
			if (!layouts.TryGetValue(file, out JsonElement? doc))
			{
				doc = null;
				if (File.Exists(file))
					using (JsonDocument d = JsonDocument.Parse(File.ReadAllText(file)))
						doc = d.RootElement.Clone();
				layouts[file] = doc;
			}
			if (doc == null) return new GameObject(name);
			GameObject g;
			try { g = Build(doc.Value, null); }
			catch (Exception e) { throw new InvalidDataException("Layout " + file + ": " + e.Message, e); }
			Wake(g);
			return g;
		}

		static GameObject Build(JsonElement e, Transform parent)
		{
			GameObject g = new GameObject(e.GetProperty("name").GetString());
			if (e.TryGetProperty("active", out JsonElement a)) g.active = a.GetBoolean();
			if (e.TryGetProperty("layer", out JsonElement l)) g.layer = l.GetInt32();
			if (parent != null) g.rt.SetParent(parent, false);
			if (e.TryGetProperty("pos", out JsonElement p)) g.rt.localPosition = (Vector3)Convert(p, typeof(Vector3));
			if (e.TryGetProperty("scale", out JsonElement s)) g.rt.localScale = (Vector3)Convert(s, typeof(Vector3));
			if (e.TryGetProperty("c", out JsonElement cs))
				foreach (JsonElement c in cs.EnumerateArray())
				{
					string typeName = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetProperty("type").GetString();
					Component comp = g.AddRaw(ResolveType(typeName));
					if (c.ValueKind == JsonValueKind.Object)
						foreach (JsonProperty f in c.EnumerateObject())
							if (f.Name != "type") SetMember(comp, f.Name, f.Value);
				}
			if (e.TryGetProperty("children", out JsonElement ch))
				foreach (JsonElement c in ch.EnumerateArray()) Build(c, g.rt);
			return g;
		}

		static Type ResolveType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			Assembly mine = typeof(Engine).Assembly;
			t = mine.GetType("UnityEngine." + name) ?? mine.GetType("UnityEngine.UI." + name);
			if (t == null)
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] all;
					try { all = asm.GetTypes(); }
					catch (ReflectionTypeLoadException ex) { all = ex.Types; }
					foreach (Type x in all)
						if (x != null && x.Name == name && !x.IsAbstract && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
					if (t != null) break;
				}
			if (t == null || !typeof(Component).IsAssignableFrom(t))
				throw new InvalidDataException("unknown component type '" + name + "' (not in UnityEngine, UnityEngine.UI or any loaded assembly)");
			return types[name] = t;
		}

		static void SetMember(Component comp, string name, JsonElement v)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = comp.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, all | BindingFlags.DeclaredOnly);
				if (fi != null) { fi.SetValue(comp, Convert(v, fi.FieldType)); return; }
				PropertyInfo pi = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
				if (pi != null && pi.CanWrite) { pi.SetValue(comp, Convert(v, pi.PropertyType)); return; }
			}
			throw new InvalidDataException(comp.GetType().Name + " has no field or property '" + name + "'");
		}

		static object Convert(JsonElement v, Type t)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive || t == typeof(decimal))
			{
				double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
				return System.Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
			}
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
			{
				List<float> f = new List<float>();
				foreach (JsonElement x in v.EnumerateArray()) f.Add(x.GetSingle());
				while (f.Count < 4) f.Add(f.Count == 3 ? 1f : 0f);
				if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
				if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
				return new Color(f[0], f[1], f[2], f[3]);
			}
			if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && v.ValueKind == JsonValueKind.String)
			{
				Object o = (Object)Activator.CreateInstance(t);
				o.name = v.GetString();
				return o;
			}
			return JsonSerializer.Deserialize(v.GetRawText(), t);
		}
	}
}
