// A stand-in for the Unity engine: plain physics. Colliders are axis-aligned boxes from position,
// scale and their size; rigidbodies move by their velocity (no gravity, no bounce); colliders that
// start to overlap send OnTriggerEnter or OnCollisionEnter; a character controller stops at the
// solid colliders it would enter.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;

		// Half the box's size, before the object's scale.
		internal virtual Vector3 half { get { return new Vector3(0.5f, 0.5f, 0.5f); } }

		internal bool live { get { return enabled && !destroyed && !isGone && !gameObject.destroyed; } }

		internal Vector3 min { get { return transform.position - extents; } }
		internal Vector3 max { get { return transform.position + extents; } }
		Vector3 extents {
			get {
				Vector3 s = transform.localScale;
				return new Vector3(Math.Abs(s.x) * half.x, Math.Abs(s.y) * half.y, Math.Abs(s.z) * half.z);
			}
		}

		internal bool Overlaps(Collider other) { return Overlaps(min, max, other); }
		internal static bool Overlaps(Vector3 lo, Vector3 hi, Collider other) {
			const float slack = 1e-4f;
			Vector3 otherLo = other.min, otherHi = other.max;
			for (int i = 0; i < 3; i++)
				if (lo[i] >= otherHi[i] - slack || hi[i] <= otherLo[i] + slack) return false;
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 half { get { return size / 2; } }
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override Vector3 half { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2;
		internal override Vector3 half { get { return new Vector3(radius, Math.Max(radius, height / 2), radius); } }
	}

	/// <summary>
	/// A mesh collider is a unit box scaled by its object, unlike Unity, which collides with the
	/// mesh's own shape.
	/// </summary>
	public class MeshCollider : Collider {
	}

	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded { get; private set; }
		internal override Vector3 half { get { return new Vector3(radius, Math.Max(radius, height / 2), radius); } }

		// Moves along y, x and z in turn, stopping at each solid collider it would enter; landing on
		// one sets isGrounded. Each collider it runs into gets OnControllerColliderHit sent to the mover.
		public void Move(Vector3 motion) {
			isGrounded = false;
			List<Collider> struck = new List<Collider>();
			foreach (int axis in new int[] { 1, 0, 2 }) {
				float step = motion[axis];
				if (step == 0) continue;
				List<Collider> before = Physics.Touching(this, min, max);
				Vector3 lo = min, hi = max;
				if (step > 0) hi[axis] += step; else lo[axis] += step;
				Collider blocker = null;
				foreach (Collider other in Physics.Touching(this, lo, hi)) {
					float room = step > 0 ? other.min[axis] - max[axis] : other.max[axis] - min[axis];
					if (!before.Contains(other) && Math.Abs(room) < Math.Abs(step)) {
						step = room;
						blocker = other;
					}
				}
				Vector3 p = transform.position;
				p[axis] += step;
				transform.position = p;
				if (blocker == null) continue;
				if (axis == 1 && motion.y < 0) isGrounded = true;
				if (!struck.Contains(blocker)) struck.Add(blocker);
			}
			foreach (Collider other in struck)
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = other.gameObject });
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	public class ControllerColliderHit {
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics {
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		static HashSet<KeyValuePair<Collider, Collider>> overlapping = new HashSet<KeyValuePair<Collider, Collider>>();

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) {
			if (ignore) {
				ignored.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
				ignored.Add(new KeyValuePair<Collider, Collider>(collider2, collider1));
			} else {
				ignored.Remove(new KeyValuePair<Collider, Collider>(collider1, collider2));
				ignored.Remove(new KeyValuePair<Collider, Collider>(collider2, collider1));
			}
		}

		// The nearest enabled collider on the ray within the distance, passing over those that hold
		// the ray's start.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			Vector3 d = Vector3.Normalize(direction);
			float nearest = float.MaxValue;
			foreach (Collider c in Colliders()) {
				Vector3 lo = c.min, hi = c.max;
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3 && enter <= exit; i++) {
					if (origin[i] <= lo[i] || origin[i] >= hi[i]) inside = false;
					if (Math.Abs(d[i]) < 1e-8f) {
						if (origin[i] < lo[i] || origin[i] > hi[i]) exit = -1;
						continue;
					}
					float t0 = (lo[i] - origin[i]) / d[i], t1 = (hi[i] - origin[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t0, t1));
					exit = Math.Min(exit, Math.Max(t0, t1));
				}
				if (inside || enter > exit || enter > distance || enter >= nearest) continue;
				nearest = enter;
				hitInfo = new RaycastHit { collider = c, point = origin + d * enter, distance = enter };
			}
			return hitInfo.collider != null;
		}

		internal static void Clear() {
			ignored.Clear();
			overlapping.Clear();
		}

		internal static List<Collider> Colliders() {
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.Scene())
				foreach (Collider c in go.transform.GetComponentsInChildren<Collider>())
					if (c.live) found.Add(c);
			return found;
		}

		// The solid colliders of other objects in the mover's way within the box, passing over ignored pairs.
		internal static List<Collider> Touching(Collider mover, Vector3 lo, Vector3 hi) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (c.gameObject != mover.gameObject && !c.isTrigger
					&& !ignored.Contains(new KeyValuePair<Collider, Collider>(mover, c)) && Collider.Overlaps(lo, hi, c))
					found.Add(c);
			return found;
		}

		// Moves the rigidbodies, then sends the messages for the pairs that began to overlap.
		internal static void Step() {
			foreach (GameObject go in Engine.Scene()) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic) go.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> began = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(all[i], all[j]);
					if (all[i].gameObject == all[j].gameObject || ignored.Contains(pair) || !all[i].Overlaps(all[j])) continue;
					now.Add(pair);
					if (!overlapping.Contains(pair)) began.Add(pair);
				}
			overlapping = now;
			// Only the Enter messages are sent. Pairs that stay overlapping or stop overlapping
			// send nothing, unlike Unity, which also sends the Stay and Exit messages.
			foreach (KeyValuePair<Collider, Collider> pair in began) {
				Collider a = pair.Key, b = pair.Value;
				if (a.gameObject.destroyed || b.gameObject.destroyed) continue;
				// Trigger messages go out whether or not either object has a Rigidbody, unlike
				// Unity, which sends them only when one of the pair has a Rigidbody or a
				// CharacterController.
				if (a.isTrigger || b.isTrigger) {
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				} else if (a.rigidbody != null || b.rigidbody != null) {
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}
	}
}
