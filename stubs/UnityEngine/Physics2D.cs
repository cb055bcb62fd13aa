// Plain stand-in for the Unity engine, written for this project: 2D physics on axis-aligned boxes, contacts, messages and casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum ForceMode2D { Force, Impulse }
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1f, mass = 1f, drag, angularDrag = 0.05f;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public RigidbodyConstraints2D constraints;
		internal Vector2 force;
		public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		public bool freezeRotation { get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force) { if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f; }
		internal bool dynamic => bodyType == RigidbodyType2D.Dynamic;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger, usedByEffector;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody2D>(); if (r != null) return r; }
				return null;
			}
		}
		internal virtual IEnumerable<Vector2> Shape() { yield return offset; }
		/// <summary>
		/// Every collider is reduced to the axis-aligned box around its transformed shape points,
		/// whatever its shape or rotation, and the physics step and casts use only that box. Unity
		/// uses the exact shapes.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
				var t = transform;
				foreach (var p in Shape())
				{
					Vector3 w = t.TransformPoint(p);
					x0 = Math.Min(x0, w.x); y0 = Math.Min(y0, w.y); x1 = Math.Max(x1, w.x); y1 = Math.Max(y1, w.y);
				}
				return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, t.position.z), new Vector3(x1 - x0, y1 - y0, 0));
			}
		}
		internal bool live => !destroyed && enabled && gameObject.activeInHierarchy;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override IEnumerable<Vector2> Shape()
		{
			Vector2 h = size / 2;
			yield return offset - h; yield return offset + h;
			yield return offset + new Vector2(h.x, -h.y); yield return offset + new Vector2(-h.x, h.y);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// A circle collides as its bounding square, so its corners meet things that Unity's round
		/// shape would miss.
		/// </summary>
		internal override IEnumerable<Vector2> Shape()
		{
			yield return offset - new Vector2(radius, radius); yield return offset + new Vector2(radius, radius);
			yield return offset + new Vector2(radius, -radius); yield return offset + new Vector2(-radius, radius);
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
		internal override IEnumerable<Vector2> Shape() => points.Select(p => p + offset);
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override IEnumerable<Vector2> Shape() => points.Select(p => p + offset);
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody => collider.attachedRigidbody;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
		public Rigidbody2D rigidbody => collider?.attachedRigidbody;
		public static implicit operator bool(RaycastHit2D h) => h.collider != null;
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name)) return -1;
			// An unknown name gets the next free layer from 8 up instead of -1 as in Unity, so a
			// layer name is never reported missing.
			if (!layers.TryGetValue(name, out int l)) layers[name] = l = Math.Max(8, layers.Values.Max() + 1);
			return l;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();
		const float Skin = 0.01f, Eps = 1e-4f;

		internal static void Reset() { gravity = new Vector2(0, -9.81f); ignored.Clear(); touching.Clear(); }

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			var k = a < b ? (a, b) : (b, a);
			if (ignore) ignored.Add(k); else ignored.Remove(k);
		}
		public static bool GetIgnoreLayerCollision(int a, int b) => ignored.Contains(a < b ? (a, b) : (b, a));
		// Colliders of one transform hierarchy (a carried stick or ball) don't meet each other.
		static bool Ignores(Collider2D a, Collider2D b) => GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || Within(a.transform, b.transform) || Within(b.transform, a.transform);
		/// <summary>
		/// In Unity, only colliders that share one Rigidbody2D skip each other. Here, a child with
		/// its own body also never collides with its parent.
		/// </summary>
		static bool Within(Transform t, Transform root) { for (; t != null; t = t.parent) if (t == root) return true; return false; }

		struct Box { public float x0, y0, x1, y1; }
		static Box Aabb(Collider2D c) { var b = c.bounds; return new Box { x0 = b.min.x, y0 = b.min.y, x1 = b.max.x, y1 = b.max.y }; }
		static float Ox(Box a, Box b) => Math.Min(a.x1, b.x1) - Math.Max(a.x0, b.x0);
		static float Oy(Box a, Box b) => Math.Min(a.y1, b.y1) - Math.Max(a.y0, b.y0);

		internal static void Step(float dt)
		{
			var cols = World.physics.OfType<Collider2D>().Where(c => c.live).ToList();
			var owner = cols.ToDictionary(c => c, c => { var r = c.attachedRigidbody; return r != null && !r.destroyed ? r : null; });
			var bodies = World.physics.OfType<Rigidbody2D>().Where(r => !r.destroyed && r.gameObject.activeInHierarchy).ToList();
			foreach (var r in bodies.Where(b => !b.dynamic))
			{
				if (r.bodyType == RigidbodyType2D.Static) continue;
				r.transform.position += (Vector3)(r.velocity * dt);
				if (!r.freezeRotation && r.angularVelocity != 0) r.transform.Rotate(0, 0, r.angularVelocity * dt);
			}
			var boxes = cols.ToDictionary(c => c, Aabb);
			foreach (var r in bodies.Where(b => b.dynamic))
			{
				Move(r, dt, cols, owner, boxes);
				foreach (var c in cols) if (owner[c] == r) boxes[c] = Aabb(c);
			}
			Contacts(cols, owner, boxes);
		}

		static void Move(Rigidbody2D r, float dt, List<Collider2D> cols, Dictionary<Collider2D, Rigidbody2D> owner, Dictionary<Collider2D, Box> boxes)
		{
			var k = r.constraints;
			r.velocity += (gravity * r.gravityScale + r.force / r.mass) * dt;
			r.force = Vector2.zero;
			if (r.drag > 0) r.velocity *= 1f / (1f + r.drag * dt);
			if ((k & RigidbodyConstraints2D.FreezePositionX) != 0) r.velocity.x = 0;
			if ((k & RigidbodyConstraints2D.FreezePositionY) != 0) r.velocity.y = 0;
			if ((k & RigidbodyConstraints2D.FreezeRotation) != 0) r.angularVelocity = 0;
			else if (r.angularVelocity != 0) r.transform.Rotate(0, 0, r.angularVelocity * dt);
			var mine = cols.Where(c => owner[c] == r && !c.isTrigger).ToList();
			var others = cols.Where(c => owner[c] != r && !c.isTrigger).Select(c => (c, boxes[c])).ToList();
			if (mine.Count == 0) { r.transform.position += (Vector3)(r.velocity * dt); return; }
			// push out of anything already overlapping, along the axis of least penetration
			foreach (var c in mine)
			{
				Box a = Aabb(c);
				foreach (var (o, b) in others)
				{
					float ox = Ox(a, b), oy = Oy(a, b);
					if (ox <= Eps || oy <= Eps || Ignores(c, o)) continue;
					if (ox < oy)
					{
						float s = a.x0 + a.x1 < b.x0 + b.x1 ? -1 : 1;
						r.transform.position += new Vector3(s * (s < 0 ? a.x1 - b.x0 : b.x1 - a.x0), 0, 0);
						if (r.velocity.x * s < 0) r.velocity.x = 0;
					}
					else
					{
						float s = a.y0 + a.y1 < b.y0 + b.y1 ? -1 : 1;
						r.transform.position += new Vector3(0, s * (s < 0 ? a.y1 - b.y0 : b.y1 - a.y0), 0);
						if (r.velocity.y * s < 0) r.velocity.y = 0;
					}
					a = Aabb(c);
				}
			}
			Sweep(r, mine, others, 0, r.velocity.x * dt);
			Sweep(r, mine, others, 1, r.velocity.y * dt);
		}

		static void Sweep(Rigidbody2D r, List<Collider2D> mine, List<(Collider2D, Box)> others, int axis, float d)
		{
			if (d == 0) return;
			r.transform.position += axis == 0 ? new Vector3(d, 0, 0) : new Vector3(0, d, 0);
			float back = 0;
			foreach (var c in mine)
			{
				Box a = Aabb(c);
				foreach (var (o, b) in others)
				{
					if (Ox(a, b) <= Eps || Oy(a, b) <= Eps || Ignores(c, o)) continue;
					float pen = axis == 0 ? (d > 0 ? a.x1 - b.x0 : b.x1 - a.x0) : (d > 0 ? a.y1 - b.y0 : b.y1 - a.y0);
					back = Math.Max(back, Math.Min(pen, Math.Abs(d)));
				}
			}
			if (back <= 0) return;
			float s = -Math.Sign(d) * back;
			r.transform.position += axis == 0 ? new Vector3(s, 0, 0) : new Vector3(0, s, 0);
			// A hit stops movement along that axis and zeroes that velocity component. There is no
			// bounce or friction, and the other body is not pushed, as it would be under Unity's
			// solver.
			if (axis == 0) r.velocity.x = 0; else r.velocity.y = 0;
		}

		static void Contacts(List<Collider2D> cols, Dictionary<Collider2D, Rigidbody2D> owner, Dictionary<Collider2D, Box> boxes)
		{
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			var order = Enumerable.Range(0, cols.Count).OrderBy(i => boxes[cols[i]].x0).ToArray();
			for (int oi = 0; oi < order.Length; oi++)
				for (int oj = oi + 1; oj < order.Length && boxes[cols[order[oj]]].x0 <= boxes[cols[order[oi]]].x1 + Skin; oj++)
				{
					int i = Math.Min(order[oi], order[oj]), j = Math.Max(order[oi], order[oj]);
					Collider2D a = cols[i], b = cols[j];
					Rigidbody2D ra = owner[a], rb = owner[b];
					bool trig = a.isTrigger || b.isTrigger;
					// a carried object's own trigger still meets its carrier (the held ball's Down to drop)
					if (ra == null && rb == null || ra == rb || (trig ? GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) : Ignores(a, b))) continue;
					if (!trig && !(ra != null && ra.dynamic || rb != null && rb.dynamic)) continue;
					Box x = boxes[a], y = boxes[b];
					float tol = trig ? 0 : Skin;
					if (Ox(x, y) < -tol || Oy(x, y) < -tol) continue;
					now[(a, b)] = trig;
				}
			var old = touching;
			touching = now;
			foreach (var p in now) Send(p.Key.Item1, p.Key.Item2, p.Value, old.ContainsKey(p.Key) ? "Stay2D" : "Enter2D", boxes, owner);
			foreach (var p in old) if (!now.ContainsKey(p.Key)) Send(p.Key.Item1, p.Key.Item2, p.Value, "Exit2D", boxes, owner);
		}

		static void Send(Collider2D a, Collider2D b, bool trig, string what, Dictionary<Collider2D, Box> boxes, Dictionary<Collider2D, Rigidbody2D> owner)
		{
			if (trig) { Deliver(a, "OnTrigger" + what, b); Deliver(b, "OnTrigger" + what, a); return; }
			Box x = boxes.TryGetValue(a, out var bx) ? bx : Aabb(a), y = boxes.TryGetValue(b, out var by) ? by : Aabb(b);
			Vector2 n;
			if (Ox(x, y) < Oy(x, y)) n = new Vector2(x.x0 + x.x1 < y.x0 + y.x1 ? -1 : 1, 0);
			else n = new Vector2(0, x.y0 + x.y1 < y.y0 + y.y1 ? -1 : 1);
			// A single contact point at the centre of the box overlap is reported, unlike Unity,
			// which gives the actual contact points.
			var pt = new Vector2((Math.Max(x.x0, y.x0) + Math.Min(x.x1, y.x1)) / 2, (Math.Max(x.y0, y.y0) + Math.Min(x.y1, y.y1)) / 2);
			Deliver(a, "OnCollision" + what, new Collision2D { collider = b, otherCollider = a, contacts = new[] { new ContactPoint2D { point = pt, normal = n } } });
			Deliver(b, "OnCollision" + what, new Collision2D { collider = a, otherCollider = b, contacts = new[] { new ContactPoint2D { point = pt, normal = -n } } });
		}

		static void Deliver(Collider2D self, string msg, object arg)
		{
			if (self.destroyed) return;
			var targets = new List<GameObject> { self.gameObject };
			var r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) targets.Add(r.gameObject);
			foreach (var g in targets)
				foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
					if (!m.destroyed && m.awoken && g.activeInHierarchy) World.Call(m, msg, arg);
		}

		/// <summary>
		/// The angle argument is ignored, so the box is always cast unrotated, unlike Unity.
		/// </summary>
		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, size, direction, distance, layerMask).FirstOrDefault();
		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, size, direction, distance, layerMask);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, Vector2.zero, direction, distance, layerMask).FirstOrDefault();
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, Vector2.zero, direction, distance, layerMask);

		static RaycastHit2D[] Cast(Vector2 o, Vector2 size, Vector2 dir, float dist, int mask)
		{
			Vector2 d = dir.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (var c in World.physics.OfType<Collider2D>())
			{
				if (!c.live || (mask & (1 << c.gameObject.layer)) == 0) continue;
				Box b = Aabb(c);
				b.x0 -= size.x / 2; b.x1 += size.x / 2; b.y0 -= size.y / 2; b.y1 += size.y / 2;
				float t0 = 0, t1 = dist;
				Vector2 n = -d;
				if (!Slab(o.x, d.x, b.x0, b.x1, ref t0, ref t1, ref n, new Vector2(-1, 0)) || !Slab(o.y, d.y, b.y0, b.y1, ref t0, ref t1, ref n, new Vector2(0, -1))) continue;
				Box a = Aabb(c);
				Vector2 p = o + d * t0;
				hits.Add(new RaycastHit2D { collider = c, distance = t0, normal = n, point = new Vector2(Mathf.Clamp(p.x, a.x0, a.x1), Mathf.Clamp(p.y, a.y0, a.y1)) });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1, ref Vector2 n, Vector2 axisNeg)
		{
			if (Math.Abs(d) < 1e-8f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			Vector2 na = axisNeg;
			if (a > b) { (a, b) = (b, a); na = -axisNeg; }
			if (a > t0) { t0 = a; n = na; }
			if (b < t1) t1 = b;
			return t0 <= t1;
		}
	}
}
