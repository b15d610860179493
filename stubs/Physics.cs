// Stand-in for the Unity engine's physics on axis-aligned boxes: colliders, ray and sphere casts, and
// trigger enter/exit. Rotation is ignored and nothing is simulated (no gravity, no rigid bodies).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center, size;
		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }
	}
	public class BoxCollider : Collider { }
	public class CharacterController : Collider { }
	public class Rigidbody : Component {
		public bool isKinematic;
	}
	public class Collision { }

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		/// <summary>
		/// The hit's transform is always the collider's transform here; Unity gives the attached
		/// rigidbody's transform when there is one.
		/// </summary>
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			return Cast(origin, direction, out hit, maxDistance, 0);
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			return Cast(ray.origin, ray.direction, out hit, maxDistance, 0);
		}
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance) {
			return Cast(origin, direction, out hit, maxDistance, radius);
		}

		static IEnumerable<Collider> Live() {
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
		}

		// The nearest solid box (grown by grow) that the ray enters within max; a box holding the origin is not hit.
		static bool Cast(Vector3 o, Vector3 d, out RaycastHit hit, float max, float grow) {
			hit = new RaycastHit();
			d = d.normalized;
			Vector3 g = new Vector3(grow, grow, grow);
			// Trigger colliders are never hit in this stub, while Unity's casts hit them by
			// default.
			foreach (Collider c in Live().Where(c => !c.isTrigger)) {
				Vector3 lo = c.min - g, hi = c.max + g;
				float near = 0, far = max;
				int axis = -1;
				for (int i = 0; i < 3; i++) {
					if (d[i] == 0) {
						if (o[i] < lo[i] || o[i] > hi[i])
							far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					if (t1 > t2)
						(t1, t2) = (t2, t1);
					if (t1 > near) { near = t1; axis = i; }
					far = Math.Min(far, t2);
				}
				if (axis < 0 || near > far || (hit.collider != null && near >= hit.distance))
					continue;
				Vector3 n = new Vector3();
				n[axis] = -Math.Sign(d[axis]);
				hit = new RaycastHit { collider = c, point = o + d * near, normal = n, distance = near };
			}
			return hit.collider != null;
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
			for (int i = 0; i < 3; i++)
				if (alo[i] >= bhi[i] || blo[i] >= ahi[i])
					return false;
			return true;
		}

		// Each frame: tells a trigger's object when another object's collider starts or stops overlapping it.
		internal static void Triggers() {
			List<Collider> live = Live().ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in live.Where(c => c.isTrigger))
				foreach (Collider c in live)
					if (c.gameObject != t.gameObject && Overlap(t, c))
						now.Add((t, c));
			// Only the trigger's object is told here; Unity also sends the trigger message to the
			// other collider's object.
			foreach (var (t, c) in now.Except(touching))
				Engine.SendAll(t.gameObject, "OnTriggerEnter", c);
			foreach (var (t, c) in touching.Except(now))
				if (live.Contains(t) && live.Contains(c))
					Engine.SendAll(t.gameObject, "OnTriggerExit", c);
			touching = now;
		}
	}
}
