// Stand-in for Unity's physics and camera: Rigidbody moved each fixed step by velocity, gravity,
// drag and forces; box colliders whose new overlaps raise OnTriggerEnter; Physics.Raycast
// and Physics2D.OverlapPoint; an orthographic Camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public float drag;
		internal Vector3 force;

		/// <summary>A force (mass times acceleration) applied over the next fixed step.</summary>
		public void AddForce(Vector3 f) { force += f / mass; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 abs = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
				return new Bounds(transform.TransformPoint(center), Vector3.Scale(abs, size));
			}
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = Vector2.one;
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x * size.x), System.Math.Abs(s.y * size.y), 0));
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> ActiveColliders(IEnumerable<GameObject> objects)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		static List<GameObject> ActiveObjects() { return Engine.LiveObjects().Where(go => go.activeInHierarchy).ToList(); }

		internal static void Step(float dt)
		{
			List<GameObject> active = ActiveObjects();
			foreach (GameObject go in active)
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) { if (rb != null) rb.force = Vector3.zero; continue; }
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.velocity += rb.force * dt;
				rb.force = Vector3.zero;
				if (rb.drag > 0) rb.velocity = rb.velocity * (1f / (1f + rb.drag * dt));
				go.transform.position = go.transform.position + rb.velocity * dt;
			}
			DetectTriggers(active);
		}

		static void DetectTriggers(List<GameObject> active)
		{
			List<Collider> cols = ActiveColliders(active);
			Bounds[] b = cols.Select(c => c.bounds).ToArray();
			Rigidbody[] rb = cols.Select(c => c.attachedRigidbody).ToArray();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], c = cols[j];
					if (!a.isTrigger && !c.isTrigger) continue;
					if (rb[i] == null && rb[j] == null) continue;
					if (rb[i] != null && rb[i] == rb[j]) continue;
					// Overlap is tested on axis-aligned bounds only, so rotated boxes can count as
					// touching where Unity's shape test would find no contact.
					if (b[i].Intersects(b[j])) now.Add((a, c));
				}
			HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>(now);
			// Only OnTriggerEnter is sent, and pairs that separate are simply dropped. Unity also
			// sends OnTriggerStay and OnTriggerExit.
			foreach (var p in now)
				if (!touching.Contains(p))
				{
					p.Item1.gameObject.SendMessage("OnTriggerEnter", p.Item2, SendMessageOptions.DontRequireReceiver);
					p.Item2.gameObject.SendMessage("OnTriggerEnter", p.Item1, SendMessageOptions.DontRequireReceiver);
				}
			touching = current;
		}

		internal static void Reset() { touching.Clear(); }

		/// <summary>
		/// A mask of -1 takes in every layer, Ignore Raycast included, whereas Unity's default
		/// raycast mask leaves that layer out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in ActiveColliders(ActiveObjects()))
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (Slab(ray, c.bounds, out d) && d <= maxDistance && d < best)
				{
					best = d;
					hit = new RaycastHit { collider = c };
				}
			}
			return hit.collider != null;
		}

		static bool Slab(Ray r, Bounds b, out float dist)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { dist = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = System.Math.Max(tmin, System.Math.Min(t1, t2));
				tmax = System.Math.Min(tmax, System.Math.Max(t1, t2));
			}
			// A ray that starts inside a box hits it at distance 0. Unity's raycast does not
			// report colliders that contain the ray's origin.
			dist = System.Math.Max(tmin, 0);
			return tmax >= tmin && tmax >= 0;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point, int layerMask, float minDepth, float maxDepth)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				Collider2D c = go.GetComponent<Collider2D>();
				if (c == null || !c.enabled) continue;
				float z = go.transform.position.z;
				Bounds bb = c.bounds;
				if (z >= minDepth && z <= maxDepth && point.x >= bb.min.x && point.x <= bb.max.x && point.y >= bb.min.y && point.y <= bb.max.y) return c;
			}
			return null;
		}
	}

	/// <summary>An orthographic camera: the screen maps onto 2 × orthographicSize world units of height.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public int cullingMask = -1;
		public float nearClipPlane = -10f;
		public float farClipPlane = 10f;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 local = new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, transform.forward);
		}
	}
}
