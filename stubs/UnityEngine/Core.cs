// Stand-in for the Unity engine: objects, game objects, components, transforms, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's object model: object lifetime and null comparison, game objects holding
	/// components, a transform tree whose roots Engine keeps, and the coroutine and yield types.
	/// </summary>
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		string objName = "";
		/// <summary>Really destroyed: compares equal to null from now on.</summary>
		internal bool destroyed;
		/// <summary>Destroy was called; the object goes at the end of the frame.</summary>
		internal bool dying;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string v) { objName = v ?? ""; }

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Marks for destruction at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.dying) return;
			obj.dying = true;
			Engine.pendingDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static GameObject Instantiate(GameObject original) { return Engine.Clone(original, null); }
		public static GameObject Instantiate(GameObject original, Transform parent) { return Engine.Clone(original, parent); }
		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject g) return (T)(Object)Engine.Clone(g, null);
			if (original is Component c) return (T)(Object)Engine.Clone(c.gameObject, null).GetComponent(c.GetType());
			return (T)original.CloneRaw();
		}

		/// <summary>A field-by-field copy with its own id and a fresh life.</summary>
		internal Object CloneRaw()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			o.destroyed = o.dying = false;
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly RectTransform rt;
		internal bool active = true;

		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			rt = new RectTransform();
			rt.go = this;
			components.Add(rt);
			Engine.roots.Add(this);
		}

		public Transform transform { get { return rt; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = rt; t != null; t = t.parentT)
					if (!t.go.active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return rt;
			Component c = AddRaw(type);
			if (activeInHierarchy) Engine.AwakeOne(c);
			return c;
		}

		/// <summary>Adds without sending Awake (layouts and clones send it once the tree is built).</summary>
		internal Component AddRaw(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return rt;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: " + type.FullName + " is not a concrete Component");
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			object c = GetComponent(typeof(T));
			if (c != null) return (T)c;
			foreach (Transform ch in rt.children)
			{
				T r = ch.go.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return default(T);
		}

		/// <summary>The first active object with that name, or a path "a/b" from a root.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject r in Engine.roots)
				{
					if (r.name != parts[0] || r.dying) continue;
					Transform t = r.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.Find(name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.rt; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		internal override string GetName() { return go == null ? base.GetName() : go.name; }
		internal override void SetName(string v) { if (go == null) base.SetName(v); else go.name = v; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		/// <summary>Fixes up a fresh field-by-field copy made by Instantiate.</summary>
		internal virtual void Cloned() { }
	}

	/// <summary>Position math ignores rotation and scale: position = parent.position + localPosition.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Vector3 eulerAngles
		{
			// Child angles are simply added to the parent's Euler angles here, unlike Unity, which
			// composes the rotations as quaternions.
			get { return parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentT == null ? value : value - parentT.eulerAngles; }
		}
		public Quaternion rotation
		{
			get { Vector3 e = eulerAngles; return Quaternion.Euler(e.x, e.y, e.z); }
			set { eulerAngles = value.eulerAngles; }
		}
		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform p = parentT; p != null; p = p.parentT)
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				return s;
			}
		}

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		/// <summary>Keeps the world position (local position adjusted), like the engine.</summary>
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, this) || ReferenceEquals(p, parentT)) return;
			for (Transform a = p; a != null; a = a.parentT)
				if (a == this) throw new InvalidOperationException("SetParent would make a cycle");
			Vector3 world = position;
			if (parentT != null) parentT.children.Remove(this);
			else Engine.roots.Remove(go);
			parentT = p;
			if (p != null) p.children.Add(this);
			else if (!go.destroyed) Engine.roots.Add(go);
			if (worldPositionStays) position = world;
			if (go.activeInHierarchy) Engine.Wake(go);
		}

		/// <summary>
		/// Only the names of direct children are compared, so a path such as "a/b" finds nothing in
		/// this stub, unlike Unity, whose Transform.Find follows the path.
		/// </summary>
		public Transform Find(string n)
		{
			foreach (Transform c in children)
				if (c.name == n) return c;
			return null;
		}

		List<Transform> Siblings() { return parentT != null ? parentT.children : null; }
		public int GetSiblingIndex()
		{
			if (parentT != null) return parentT.children.IndexOf(this);
			return Engine.roots.IndexOf(go);
		}
		public void SetSiblingIndex(int index)
		{
			List<Transform> s = Siblings();
			// A root object is left where it is in this stub, unlike Unity, which reorders root
			// objects within the scene.
			if (s == null) return;
			s.Remove(this);
			s.Insert(Math.Clamp(index, 0, s.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		/// <summary>
		/// The anchored position is just the local position here, with anchors and pivot ignored,
		/// unlike Unity, which measures it from the anchors.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled { get { return enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal override void Cloned() { awoken = started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { Engine.StopRoutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal volatile bool finished;
		public bool isDone { get { return finished; } }
		/// <summary>
		/// Progress is only 0 or 1 in this stub, while Unity reports values in between as the
		/// operation runs.
		/// </summary>
		public float progress { get { return finished ? 1f : 0f; } }
	}
}
