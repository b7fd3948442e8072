// Stand-in for Unity (UnityEngine): colliders as spheres, boxes and triangle meshes, ray casts, and trigger callbacks checked each frame; not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		protected Collider() => StandInRunner.Ensure();

		public bool enabled { get; set; } = true;
		public abstract Bounds bounds { get; }
		internal bool Live => enabled && !destroyed && gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy;
		internal virtual bool Solid => true;
		internal virtual bool RayHit(Ray ray, out float distance)
		{
			var b = bounds;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) { distance = 0; return false; } continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = Mathf.Max(near, 0f);
			return near <= far && far >= 0f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal Vector3 WorldCenter => transform.TransformPoint(center);
		internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		public override Bounds bounds => new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius));
		internal override bool RayHit(Ray ray, out float distance)
		{
			var oc = ray.origin - WorldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
			distance = disc < 0f ? 0f : Mathf.Max(-b - Mathf.Sqrt(disc), 0f);
			return disc >= 0f && -b + Mathf.Sqrt(disc) >= 0f;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		/// <summary>
		/// Rays and overlaps test a box against the axis-aligned bounds of its eight transformed
		/// corners, so a rotated box reaches further than its real shape. Unity tests the oriented
		/// box itself.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
	}

	// A mesh collider is hit by rays on its mesh's triangles; it overlaps nothing.
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// A mesh collider's bounds are an empty box at its position in this stub, while in Unity
		/// they enclose the mesh in world space.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal override bool Solid => false;
		internal override bool RayHit(Ray ray, out float distance)
		{
			distance = float.PositiveInfinity;
			var v = sharedMesh != null ? sharedMesh.vertices : new Vector3[0];
			var t = sharedMesh != null ? sharedMesh.triangles : new int[0];
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				Vector3 a = transform.TransformPoint(v[t[i]]), ab = transform.TransformPoint(v[t[i + 1]]) - a, ac = transform.TransformPoint(v[t[i + 2]]) - a;
				var p = Vector3.Cross(ray.direction, ac);
				float det = Vector3.Dot(ab, p);
				if (Mathf.Abs(det) < 1e-8f) continue;
				var o = ray.origin - a;
				var q = Vector3.Cross(o, ab);
				float u = Vector3.Dot(o, p) / det, w = Vector3.Dot(ray.direction, q) / det, d = Vector3.Dot(ac, q) / det;
				if (u >= 0f && w >= 0f && u + w <= 1f && d >= 0f && d < distance) distance = d;
			}
			return distance < float.PositiveInfinity;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			float best = maxDistance;
			bool found = false;
			foreach (var c in StandInRunner.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.RayHit(ray, out float d) || d > best) continue;
				best = d;
				found = true;
				var point = ray.GetPoint(d);
				if (c is BoxCollider) { var b = c.bounds; point = Vector3.Max(b.min, Vector3.Min(b.max, point)); } // a box's hit lies on its surface, inside its bounds
				hitInfo = new RaycastHit { point = point, distance = d, collider = c };
			}
			return found;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return (sa.WorldCenter - sb.WorldCenter).magnitude <= sa.WorldRadius + sb.WorldRadius;
			if (a is SphereCollider s) return SphereBox(s, b.bounds);
			if (b is SphereCollider s2) return SphereBox(s2, a.bounds);
			return a.bounds.Intersects(b.bounds);
		}

		static bool SphereBox(SphereCollider s, Bounds box)
		{
			var c = s.WorldCenter;
			var closest = Vector3.Max(box.min, Vector3.Min(box.max, c));
			return (closest - c).magnitude <= s.WorldRadius;
		}
	}

	// Hidden object that plays the engine's physics and navigation steps each frame.
	[DefaultExecutionOrder(-32000)]
	internal sealed class StandInRunner : MonoBehaviour
	{
		static StandInRunner instance;
		readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Ensure()
		{
			if (instance != null || Engine.assetDepth > 0) return;
			var go = new GameObject("StandInRunner") { hideFlags = HideFlags.HideAndDontSave };
			instance = go.AddComponent<StandInRunner>();
			DontDestroyOnLoad(go);
		}

		internal static List<Collider> Colliders() => Engine.FindAll(typeof(Collider), false).ConvertAll(o => (Collider)o).FindAll(c => c.Live);

		/// <summary>
		/// Any overlapping pair of live sphere or box colliders on different objects gets
		/// OnTriggerEnter, OnTriggerStay and OnTriggerExit here, with no trigger flag or Rigidbody
		/// involved. Unity sends trigger messages only when one collider is a trigger and a
		/// Rigidbody takes part, and sends collision messages otherwise.
		/// </summary>
		void FixedUpdate()
		{
			var all = Colliders().FindAll(c => c.Solid);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].gameObject != all[j].gameObject && Physics.Overlap(all[i], all[j])) now.Add(all[i].GetInstanceID() < all[j].GetInstanceID() ? (all[i], all[j]) : (all[j], all[i]));
			foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching)
				if (!now.Contains(pair)) Send(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send((Collider a, Collider b) pair, string message)
		{
			if (!pair.a.Live || !pair.b.Live) return;
			foreach (var mb in pair.a.GetComponents<MonoBehaviour>()) Engine.Call(mb, message, pair.b);
			foreach (var mb in pair.b.GetComponents<MonoBehaviour>()) Engine.Call(mb, message, pair.a);
		}

		void LateUpdate()
		{
			foreach (AI.NavMeshAgent agent in Engine.FindAll(typeof(AI.NavMeshAgent), false)) agent.Step(Time.deltaTime);
		}
	}
}
