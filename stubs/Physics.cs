// Stand-in for the Unity engine's physics and cameras: raycasts, triggers and collisions against sphere and box
// colliders, OnMouseDown, pointer-down events, and Camera.main / ScreenPointToRay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
		internal virtual float Hit(Ray ray) => -1;
		internal virtual Vector3 Closest(Vector3 p) => transform.position;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal Vector3 WorldCenter => transform.position;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		internal override float Hit(Ray ray)
		{
			Vector3 oc = ray.origin - WorldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius;
			float disc = b * b - c;
			if (disc < 0) return -1;
			float root = (float)Math.Sqrt(disc);
			// A ray that starts inside the sphere hits it at distance 0. Unity does not report a
			// hit on a collider that contains the ray's origin.
			return -b + root < 0 ? -1 : Math.Max(0, -b - root);
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - WorldCenter;
			return d.magnitude <= WorldRadius ? p : WorldCenter + d.normalized * WorldRadius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }

		internal override float Hit(Ray ray)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - transform.position), d = inv * ray.direction, h = Half;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > h[i]) return -1; continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin || tmax < 0) return -1;
			return Math.Max(0, tmin);
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = transform.position, l = Quaternion.Inverse(transform.rotation) * (p - c), h = Half;
			for (int i = 0; i < 3; i++) l[i] = Mathf.Clamp(l[i], -h[i], h[i]);
			return c + transform.rotation * l;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders() => Engine.AllComponents().OfType<Collider>().Where(c => c.Live);

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Colliders()) {
				float d = c.Hit(ray);
				if (d >= 0 && d <= maxDistance) hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
			}
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			var hits = RaycastAll(ray, maxDistance).OrderBy(h => h.distance).ToArray();
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa) return (b.Closest(sa.WorldCenter) - sa.WorldCenter).magnitude <= sa.WorldRadius;
			if (b is SphereCollider) return Overlap(b, a);
			Vector3 pa = a.Closest(b.transform.position), pb = b.Closest(pa);
			return (pa - pb).magnitude < 1e-3f;
		}

		/// <summary>After each fixed step: pairs that start or stop overlapping get OnTriggerEnter/Exit or OnCollisionEnter/Exit.</summary>
		internal static void Step()
		{
			var list = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < list.Count; i++)
				for (int j = i + 1; j < list.Count; j++)
					if (list[i].gameObject != list[j].gameObject && Overlap(list[i], list[j])) now.Add((list[i], list[j]));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Notify(p, "Enter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) if (!p.Item1.destroyed && !p.Item2.destroyed) Notify(p, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Notify((Collider a, Collider b) p, string phase)
		{
			// Every overlapping pair of live colliders on different objects gets events here, with
			// no Rigidbody needed. Unity sends trigger and collision messages only when the pair
			// includes a Rigidbody.
			if (p.a.isTrigger || p.b.isTrigger) {
				Engine.Send(p.a.gameObject, "OnTrigger" + phase, p.b);
				Engine.Send(p.b.gameObject, "OnTrigger" + phase, p.a);
			} else {
				Engine.Send(p.a.gameObject, "OnCollision" + phase, new Collision { collider = p.b });
				Engine.Send(p.b.gameObject, "OnCollision" + phase, new Collision { collider = p.a });
			}
		}

		/// <summary>A press of mouse button 0 (or a touch) goes to the collider under it (OnMouseDown) and to the pointer-down handlers.</summary>
		internal static void PointerEvents()
		{
			if (!Input.MousePressedThisFrame) return;
			Camera cam = Camera.main;
			if (cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
				Engine.Send(hit.collider.gameObject, "OnMouseDown", null);
			var data = new PointerEventData(null) { position = Input.mousePosition };
			foreach (var h in Engine.AllComponents().OfType<IPointerDownHandler>().Where(h => ((Behaviour)h).isActiveAndEnabled))
				h.OnPointerDown(data);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main => Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera");

		public Ray ScreenPointToRay(Vector3 p)
		{
			float px = rect.x * Screen.width, py = rect.y * Screen.height, pw = rect.width * Screen.width, ph = rect.height * Screen.height;
			float nx = (p.x - px) / pw * 2 - 1, ny = (p.y - py) / ph * 2 - 1;
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 local = new Vector3(nx * tan * pw / ph, ny * tan, 1);
			// The ray starts at the camera's position. Unity starts it on the near clip plane.
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
