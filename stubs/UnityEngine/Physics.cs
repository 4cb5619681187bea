// Stand-in for the Unity engine: 2D bodies and circle colliders that report trigger overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>position is the transform's position; velocity is applied every fixed step.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { transform.rotation = Quaternion.Euler(0, 0, value); }
		}
		/// <summary>
		/// The position changes at once here; Unity moves the body during the next physics step.
		/// </summary>
		public void MovePosition(Vector2 p) { position = p; }
		public void MoveRotation(float angle) { rotation = angle; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		internal virtual float Radius { get { return 0f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	/// <summary>Overlaps as a circle of radius max(size)/2.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override float Radius { get { return Math.Max(size.x, size.y) / 2f; } }
	}

	static class Physics2DWorld
	{
		static Dictionary<(int, int), (Collider2D, Collider2D)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

		internal static void Reset() { touching.Clear(); }

		/// <summary>One fixed step: moves bodies by velocity, then sends trigger enter/exit messages.</summary>
		internal static void Step(List<GameObject> live)
		{
			List<Collider2D> cols = new List<Collider2D>();
			foreach (GameObject g in live)
			{
				if (!g.activeInHierarchy) continue;
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				if (rb != null && rb.velocity != Vector2.zero) rb.position = rb.position + rb.velocity * Time.fixedDt;
				foreach (Component c in g.components)
					if (c is Collider2D col && col.enabled && !col.destroyed) cols.Add(col);
			}
			int n = cols.Count;
			Vector2[] at = new Vector2[n];
			float[] rad = new float[n];
			for (int i = 0; i < n; i++)
			{
				Transform t = cols[i].transform;
				float s = 1f;
				for (Transform p = t; p != null; p = p.parentT) s *= p.localScale.x;
				s = Math.Abs(s);
				at[i] = (Vector2)t.position + cols[i].offset * s;
				rad[i] = cols[i].Radius * s;
			}
			Dictionary<(int, int), (Collider2D, Collider2D)> now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					// A pair here needs a trigger but no Rigidbody2D. Unity sends trigger messages
					// only when one of the two has a body, and non-trigger pairs here never
					// collide.
					if (!a.isTrigger && !b.isTrigger || a.go == b.go) continue;
					float r = rad[i] + rad[j];
					if ((at[i] - at[j]).sqrMagnitude >= r * r) continue;
					if (a.id > b.id) { Collider2D x = a; a = b; b = x; }
					now[(a.id, b.id)] = (a, b);
				}
			List<(Collider2D, Collider2D)> exits = new List<(Collider2D, Collider2D)>(), enters = new List<(Collider2D, Collider2D)>();
			foreach (var kv in touching)
				if (!now.ContainsKey(kv.Key)) exits.Add(kv.Value);
			foreach (var kv in now)
				if (!touching.ContainsKey(kv.Key)) enters.Add(kv.Value);
			touching = now;
			// Only enter and exit are sent; Unity also sends OnTriggerStay2D on each step that an
			// overlap lasts.
			foreach (var (a, b) in exits) { Send(a, b, "OnTriggerExit2D"); Send(b, a, "OnTriggerExit2D"); }
			foreach (var (a, b) in enters) { Send(a, b, "OnTriggerEnter2D"); Send(b, a, "OnTriggerEnter2D"); }
		}

		static void Send(Collider2D self, Collider2D other, string message)
		{
			GameObject g = self.go;
			if (g == null || g.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && m.enabled)
					Engine.Call(m, message, other);
		}
	}
}
