// A plain stand-in for the Unity engine: axis-aligned box physics, with no rotation.
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode {
		VelocityChange
	}

	public class Collider : Component {
		public bool isTrigger;

		internal virtual bool Box(out Vector3 min, out Vector3 max) {
			min = max = Vector3.zero;
			return false;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The box around the object's position: size times the scales of the object and its
		/// parents. False for a box of zero size.
		/// </summary>
		internal override bool Box(out Vector3 min, out Vector3 max) {
			Vector3 scale = transform.lossyScale;
			Vector3 half = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
			min = transform.position - half;
			max = transform.position + half;
			return half.x != 0 && half.y != 0 && half.z != 0;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		internal List<Collider> touching = new List<Collider>();

		internal override void Cloned() {
			touching = new List<Collider>();
		}

		/// <summary>
		/// Adds force times 0.02 to the velocity with no mass, whereas Unity's default mode divides
		/// by the body's mass and scales by the fixed time step, so the two agree only for a mass
		/// of 1 and a step of 0.02.
		/// </summary>
		public void AddForce(Vector3 force) {
			velocity = velocity + force * 0.02f;
		}

		/// <summary>
		/// The mode is ignored and the force goes straight into the velocity, which is what Unity
		/// does for VelocityChange, the only mode this enum defines.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) {
			velocity = velocity + force;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		const float StepTime = 0.02f;
		const float Epsilon = 0.0001f;

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<int> ignored = new HashSet<int>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
			int key = Mathf.Min(layer1, layer2) * 32 + Mathf.Max(layer1, layer2);
			if (ignore) {
				ignored.Add(key);
			} else {
				ignored.Remove(key);
			}
		}

		static bool Ignored(int layer1, int layer2) {
			return ignored.Contains(Mathf.Min(layer1, layer2) * 32 + Mathf.Max(layer1, layer2));
		}

		static List<Collider> Colliders() {
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.objects) {
				Collider c = go.collider;
				if (c != null && go.activeInHierarchy) {
					found.Add(c);
				}
			}
			return found;
		}

		static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, int axis) {
			return aMin[axis] < bMax[axis] - Epsilon && aMax[axis] > bMin[axis] + Epsilon;
		}

		/// <summary>
		/// One step for every body: gravity, drag, then a move one axis at a time that stops flush
		/// against solid boxes; then OnTriggerEnter for every trigger box it starts to overlap.
		/// </summary>
		internal static void Step() {
			foreach (GameObject go in Engine.objects.ToArray()) {
				Rigidbody body = go.rigidbody;
				Collider own = go.collider;
				if (body == null || own == null || !go.activeInHierarchy) {
					continue;
				}
				body.velocity = (body.velocity + gravity * StepTime) * (1 - body.drag * StepTime);
				List<Collider> others = Colliders();
				others.Remove(own);
				for (int axis = 0; axis < 3; axis++) {
					Vector3 min, max, oMin, oMax;
					own.Box(out min, out max);
					float move = body.velocity[axis] * StepTime;
					bool blocked = false;
					foreach (Collider other in others) {
						if (other.isTrigger || Ignored(go.layer, other.gameObject.layer) || !other.Box(out oMin, out oMax)) {
							continue;
						}
						if (!Overlap(min, max, oMin, oMax, (axis + 1) % 3) || !Overlap(min, max, oMin, oMax, (axis + 2) % 3)) {
							continue;
						}
						if (move > 0 && oMin[axis] >= max[axis] - Epsilon && oMin[axis] - max[axis] < move) {
							move = Mathf.Max(0, oMin[axis] - max[axis]);
							blocked = true;
						} else if (move < 0 && oMax[axis] <= min[axis] + Epsilon && oMax[axis] - min[axis] > move) {
							move = Mathf.Min(0, oMax[axis] - min[axis]);
							blocked = true;
						}
					}
					Vector3 position = go.transform.position;
					position[axis] = position[axis] + move;
					go.transform.position = position;
					if (blocked) {
						Vector3 velocity = body.velocity;
						velocity[axis] = 0;
						body.velocity = velocity;
					}
				}
				Vector3 bMin, bMax, tMin, tMax;
				own.Box(out bMin, out bMax);
				List<Collider> touching = new List<Collider>();
				foreach (Collider other in others) {
					if (!other.isTrigger || Ignored(go.layer, other.gameObject.layer) || !other.Box(out tMin, out tMax)) {
						continue;
					}
					if (Overlap(bMin, bMax, tMin, tMax, 0) && Overlap(bMin, bMax, tMin, tMax, 1) && Overlap(bMin, bMax, tMin, tMax, 2)) {
						touching.Add(other);
						if (!body.touching.Contains(other)) {
							Notify(go, other);
							Notify(other.gameObject, own);
						}
					}
				}
				body.touching = touching;
			}
		}

		static void Notify(GameObject go, Collider other) {
			if (go == null) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null && go != null) {
					Engine.Call(script, "OnTriggerEnter", other);
				}
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, distance);
		}

		/// <summary>
		/// The nearest solid box along the ray within the distance, leaving out boxes that hold
		/// the origin; a box that the ray's end just touches is hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			float nearest = distance + Epsilon;
			foreach (Collider c in Colliders()) {
				Vector3 min, max;
				// Trigger boxes are skipped here, while Unity's raycasts hit triggers unless told
				// otherwise.
				if (c.isTrigger || !c.Box(out min, out max)) {
					continue;
				}
				float enter = 0;
				float exit = float.MaxValue;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++) {
					float o = ray.origin[axis];
					float d = ray.direction[axis];
					inside &= o > min[axis] && o < max[axis];
					if (d == 0) {
						if (o < min[axis] || o > max[axis]) {
							exit = -1;
						}
						continue;
					}
					float t1 = (min[axis] - o) / d;
					float t2 = (max[axis] - o) / d;
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (!inside && enter <= exit && enter <= nearest) {
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}
