// Stand-in for the Unity 4 engine, plain physics: colliders are spheres (radius) or boxes (size)
// around their object; rays hit the nearest enabled collider they cross (not one they start in);
// overlaps raise OnTriggerEnter/Exit, or OnCollisionEnter/Stay/Exit when neither is a trigger;
// a Rigidbody moves by the forces added to it. There is no gravity and no ground.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>Radius of a sphere collider, used when size is zero.</summary>
		public float radius = 0.5f;
		/// <summary>Size of a box collider, turned with its object.</summary>
		public Vector3 size;
		/// <summary>Where the shape's centre sits, local to its object.</summary>
		public Vector3 center;
		Vector3 Centre { get { return transform.position + transform.rotation * center; } }
		internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }

		Vector3 Local(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - Centre); }

		internal bool Contains(Vector3 p)
		{
			if (size == Vector3.zero) return Vector3.Distance(p, Centre) < radius;
			Vector3 l = Local(p);
			return Mathf.Abs(l.x) < size.x / 2 && Mathf.Abs(l.y) < size.y / 2 && Mathf.Abs(l.z) < size.z / 2;
		}

		internal float Extent { get { return size == Vector3.zero ? radius : size.magnitude / 2; } }

		internal float? Intersect(Ray ray)
		{
			if (size == Vector3.zero) {
				Vector3 m = ray.origin - Centre;
				float b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - radius * radius;
				float disc = b * b - c;
				if (disc < 0) return null;
				float t = -b - Mathf.Sqrt(disc);
				return t >= 0 ? t : (float?)null;
			}
			Vector3 o = Local(ray.origin), d = Quaternion.Inverse(transform.rotation) * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(ds[i]) < 1e-8f) { if (Mathf.Abs(os[i]) > hs[i]) return null; continue; }
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
			}
			return near <= far && near >= 0 ? near : (float?)null;
		}

		internal bool Overlaps(Collider other)
		{
			if (size != Vector3.zero && other.size == Vector3.zero) return other.Overlaps(this);
			if (other.size != Vector3.zero && size == Vector3.zero) {
				Vector3 l = other.Local(Centre);
				Vector3 closest = new Vector3(Mathf.Clamp(l.x, -other.size.x / 2, other.size.x / 2),
					Mathf.Clamp(l.y, -other.size.y / 2, other.size.y / 2), Mathf.Clamp(l.z, -other.size.z / 2, other.size.z / 2));
				return (l - closest).magnitude < radius;
			}
			return Vector3.Distance(Centre, other.Centre) < Extent + other.Extent;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public Vector3 velocity;

		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Engine.FixedStep; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Live() { return Engine.All<Collider>().Where(c => c.live).ToArray(); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in Live()) {
				if (c.Contains(ray.origin)) continue;
				float? t = c.Intersect(ray);
				if (t.HasValue && t.Value <= best) {
					best = t.Value;
					hitInfo = new RaycastHit { collider = c, distance = t.Value, point = ray.origin + ray.direction * t.Value };
				}
			}
			return hitInfo.collider != null;
		}

		internal static void Simulate()
		{
			foreach (Rigidbody body in Engine.All<Rigidbody>()) {
				body.velocity = body.velocity * Mathf.Clamp(1f - body.drag * Engine.FixedStep, 0f, 1f);
				body.transform.position = body.transform.position + body.velocity * Engine.FixedStep;
			}
			Collider[] live = Live();
			var now = new HashSet<(Collider, Collider)>();
			// Any two live colliders under different roots can raise events here, with or without
			// a Rigidbody, unlike Unity, which sends collision and trigger messages only when at
			// least one of the pair has a Rigidbody.
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
					if (live[i].transform.root != live[j].transform.root && live[i].Overlaps(live[j]))
						now.Add((live[i], live[j]));
			foreach (var pair in now) {
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				// A lasting trigger overlap sends nothing after OnTriggerEnter here, unlike Unity,
				// which keeps sending OnTriggerStay while the two overlap.
				if (!touching.Contains(pair)) Notify(pair, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				else if (!trigger) Notify(pair, "OnCollisionStay");
			}
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Item1.live && pair.Item2.live)
					Notify(pair, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerExit" : "OnCollisionExit");
			touching = now;
		}

		static void Notify((Collider, Collider) pair, string message)
		{
			bool trigger = message.StartsWith("OnTrigger");
			Engine.Send(pair.Item1.gameObject, message, trigger ? (object)pair.Item2 : new Collision { collider = pair.Item2 });
			Engine.Send(pair.Item2.gameObject, message, trigger ? (object)pair.Item1 : new Collision { collider = pair.Item1 });
		}
	}
}
