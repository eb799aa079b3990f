// Stand-in for the Unity engine: 2D colliders as plain geometry (boxes and circles under their
// transforms), ray, line and circle casts, and trigger/collision enter, stay and exit messages. There
// is no solver: a Rigidbody2D only moves by the forces added to it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual Vector2[] Polygon() { return null; }
		internal virtual float Radius(out Vector2 center) { center = transform.position; return 0f; }
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		internal override Vector2[] Polygon()
		{
			Vector2 h = size * 0.5f;
			return new Vector2[]
			{
				transform.TransformPoint(new Vector3(center.x - h.x, center.y - h.y)),
				transform.TransformPoint(new Vector3(center.x + h.x, center.y - h.y)),
				transform.TransformPoint(new Vector3(center.x + h.x, center.y + h.y)),
				transform.TransformPoint(new Vector3(center.x - h.x, center.y + h.y)),
			};
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center;

		internal override float Radius(out Vector2 c)
		{
			c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
	}

	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		internal Vector2 velocity;

		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public class HingeJoint2D : Behaviour
	{
		public Vector2 connectedAnchor;
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector2 point { get; internal set; }
		public float fraction { get; internal set; }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		private static Dictionary<KeyValuePair<Collider2D, Collider2D>, bool> touching = new Dictionary<KeyValuePair<Collider2D, Collider2D>, bool>();

		private static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider2D col = c as Collider2D;
					if (col != null && col.Live) list.Add(col);
				}
			}
			return list;
		}

		#region Geometry
		private static bool Inside(Collider2D c, Vector2 p)
		{
			Vector2[] poly = c.Polygon();
			if (poly == null)
			{
				Vector2 center;
				float r = c.Radius(out center);
				return (p - center).sqrMagnitude <= r * r;
			}
			bool inside = false;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			{
				if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x) inside = !inside;
			}
			return inside;
		}

		private static Vector2 Closest(Vector2 a, Vector2 b, Vector2 p)
		{
			Vector2 ab = b - a;
			float len = ab.sqrMagnitude;
			float t = len > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len) : 0f;
			return a + ab * t;
		}

		/// <summary>Whether the shape comes within r of p (r = 0: contains p).</summary>
		private static bool Near(Collider2D c, Vector2 p, float r)
		{
			if (Inside(c, p)) return true;
			Vector2[] poly = c.Polygon();
			if (poly == null)
			{
				Vector2 center;
				float cr = c.Radius(out center);
				return (p - center).magnitude <= cr + r;
			}
			for (int i = 0; i < poly.Length; i++)
			{
				if ((Closest(poly[i], poly[(i + 1) % poly.Length], p) - p).magnitude <= r) return true;
			}
			return false;
		}

		private static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector2[] pa = a.Polygon();
			Vector2[] pb = b.Polygon();
			Vector2 ca, cb;
			float ra = a.Radius(out ca), rb = b.Radius(out cb);
			if (pa == null && pb == null) return (ca - cb).magnitude <= ra + rb;
			if (pa == null) return Near(b, ca, ra);
			if (pb == null) return Near(a, cb, rb);
			return !Separated(pa, pb) && !Separated(pb, pa);
		}

		private static bool Separated(Vector2[] a, Vector2[] b)
		{
			for (int i = 0; i < a.Length; i++)
			{
				Vector2 e = a[(i + 1) % a.Length] - a[i];
				Vector2 n = new Vector2(-e.y, e.x);
				float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
				foreach (Vector2 p in a) { float d = Vector2.Dot(p, n); minA = Math.Min(minA, d); maxA = Math.Max(maxA, d); }
				foreach (Vector2 p in b) { float d = Vector2.Dot(p, n); minB = Math.Min(minB, d); maxB = Math.Max(maxB, d); }
				if (maxA < minB || maxB < minA) return true;
			}
			return false;
		}

		/// <summary>The first fraction of the segment a→b inside the shape, or -1.</summary>
		private static float SegmentFraction(Collider2D c, Vector2 a, Vector2 b)
		{
			if (Inside(c, a)) return 0f;
			float length = (b - a).magnitude;
			if (length <= 0f) return -1f;
			// Unity computes the exact crossing; here it is found by sampling. Samples are a
			// quarter of the shape's shortest edge or diameter apart, with 1 to 4096 of them,
			// followed by 20 halvings. For example, a 1×1 box and a segment of length 10 give
			// (int)(10 / 0.25) + 1 = 41 samples.
			int steps = Math.Max(1, Math.Min(4096, (int)(length / Math.Max(Size(c) * 0.25f, 1e-3f)) + 1));
			for (int i = 1; i <= steps; i++)
			{
				Vector2 p = a + (b - a) * ((float)i / steps);
				if (Inside(c, p))
				{
					// Narrow down between the last outside sample and this one.
					float lo = (float)(i - 1) / steps, hi = (float)i / steps;
					for (int k = 0; k < 20; k++)
					{
						float mid = (lo + hi) * 0.5f;
						if (Inside(c, a + (b - a) * mid)) hi = mid; else lo = mid;
					}
					return hi;
				}
			}
			return -1f;
		}

		private static float Size(Collider2D c)
		{
			Vector2[] poly = c.Polygon();
			if (poly == null)
			{
				Vector2 center;
				return c.Radius(out center) * 2f;
			}
			float min = float.MaxValue;
			for (int i = 0; i < poly.Length; i++) min = Math.Min(min, (poly[(i + 1) % poly.Length] - poly[i]).magnitude);
			return min;
		}
		#endregion

		#region Queries
		/// <summary>The collider under a point that is nearest the camera (lowest z), for mouse picking.</summary>
		internal static Collider2D TopmostAt(Vector2 p)
		{
			Collider2D best = null;
			foreach (Collider2D c in Colliders())
			{
				if (!Inside(c, p)) continue;
				if (best == null || c.transform.position.z <= best.transform.position.z) best = c;
			}
			return best;
		}

		/// <summary>
		/// With no distance given, the ray stops at 10000 units, where Unity's default is infinite.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = 10000f)
		{
			Vector2 end = origin + direction.normalized * distance;
			RaycastHit2D best = new RaycastHit2D();
			float bestFraction = float.MaxValue;
			foreach (Collider2D c in Colliders())
			{
				float f = SegmentFraction(c, origin, end);
				if (f >= 0f && f < bestFraction)
				{
					bestFraction = f;
					best = new RaycastHit2D { collider = c, fraction = f, point = origin + (end - origin) * f };
				}
			}
			return best;
		}

		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders())
			{
				float f = SegmentFraction(c, start, end);
				if (f >= 0f) hits.Add(new RaycastHit2D { collider = c, fraction = f, point = start + (end - start) * f });
			}
			return Fill(hits, results);
		}

		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = 10000f)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 dir = direction.normalized;
			foreach (Collider2D c in Colliders())
			{
				if (Near(c, origin, radius))
				{
					hits.Add(new RaycastHit2D { collider = c, point = origin });
					continue;
				}
				if (dir.sqrMagnitude == 0f) continue;
				// Unity sweeps the circle exactly, but here the circle is tested at points spaced
				// along the path, so the fraction is a multiple of 1/steps. For example, the
				// default distance 10000 with radius 0.5 gives 40000 steps, capped to 4096, so the
				// points are about 2.44 units apart.
				int steps = Math.Max(1, Math.Min(4096, (int)(distance / Math.Max(radius * 0.5f, 1e-3f))));
				for (int i = 1; i <= steps; i++)
				{
					Vector2 p = origin + dir * (distance * i / steps);
					if (Near(c, p, radius))
					{
						hits.Add(new RaycastHit2D { collider = c, fraction = (float)i / steps, point = p });
						break;
					}
				}
			}
			return Fill(hits, results);
		}

		private static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
		{
			hits.Sort((x, y) => x.fraction.CompareTo(y.fraction));
			int n = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = hits[i];
			return n;
		}
		#endregion

		#region Step
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				Rigidbody2D rb = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
				if (rb != null && rb.velocity.sqrMagnitude > 0f) go.transform.position += (Vector3)(rb.velocity * dt);
			}

			List<Collider2D> cols = Colliders();
			Dictionary<KeyValuePair<Collider2D, Collider2D>, bool> now = new Dictionary<KeyValuePair<Collider2D, Collider2D>, bool>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == (object)rb) continue;
					if (Overlap(a, b)) now[new KeyValuePair<Collider2D, Collider2D>(a, b)] = a.isTrigger || b.isTrigger;
				}
			}
			foreach (KeyValuePair<KeyValuePair<Collider2D, Collider2D>, bool> pair in now)
			{
				string phase = touching.ContainsKey(pair.Key) ? "Stay" : "Enter";
				Notify(pair.Key.Key, pair.Key.Value, pair.Value, phase);
			}
			foreach (KeyValuePair<KeyValuePair<Collider2D, Collider2D>, bool> pair in touching)
			{
				if (now.ContainsKey(pair.Key)) continue;
				Collider2D a = pair.Key.Key, b = pair.Key.Value;
				if (!a.destroyed && !b.destroyed) Notify(a, b, pair.Value, "Exit");
			}
			touching = now;
		}

		private static void Notify(Collider2D a, Collider2D b, bool trigger, string phase)
		{
			Deliver(a, b, trigger, phase);
			Deliver(b, a, trigger, phase);
		}

		/// <summary>Sent to the collider's object and to its rigidbody's object, disabled behaviours included.</summary>
		private static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			object arg = trigger ? (object)other : new Collision2D { collider = other };
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
			{
				if (!go.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				{
					if (!mb.destroyed) Messages.Call(mb, message, arg);
				}
			}
		}

		internal static void Clear() { touching.Clear(); }
		#endregion
	}
}
