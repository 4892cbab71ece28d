// Stand-in for the Unity engine (not the engine): plain physics. Bodies of mass 1 take forces,
// impulses, gravity and drag; axis-aligned box colliders are cast against and report when they
// start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Unity also has Acceleration and VelocityChange; this stub has only these two modes.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		public bool useGravity = true;
		internal Vector3 force, impulse;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (mode == ForceMode.Impulse) impulse += force;
			else this.force += force;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 half => new Vector3(
			Mathf.Abs(size.x * transform.localScale.x),
			Mathf.Abs(size.y * transform.localScale.y),
			Mathf.Abs(size.z * transform.localScale.z)) / 2;
	}

	public class Collision {
		public Collider collider;
	}

	public static class Physics {
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Cast(new Ray(origin, direction), maxDistance, out _);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Cast(ray, float.PositiveInfinity, out hitInfo);

		// The nearest box the ray enters; one that it starts inside is not hit.
		static bool Cast(Ray ray, float maxDistance, out RaycastHit hitInfo) {
			float nearest = float.PositiveInfinity;
			foreach (BoxCollider box in Boxes()) {
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 at = box.transform.position, half = box.half;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					float low = at[i] - half[i], high = at[i] + half[i];
					if (d == 0) {
						if (o < low || o > high) enter = float.PositiveInfinity;
						continue;
					}
					float t1 = (low - o) / d, t2 = (high - o) / d;
					enter = MathF.Max(enter, MathF.Min(t1, t2));
					exit = MathF.Min(exit, MathF.Max(t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= maxDistance && enter < nearest) nearest = enter;
			}
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * nearest };
			return nearest < float.PositiveInfinity;
		}

		static List<BoxCollider> Boxes() => EngineHost.All<BoxCollider>().Where(b => b.enabled).ToList();

		internal static void Simulate(float dt) {
			foreach (Rigidbody body in EngineHost.All<Rigidbody>()) {
				Vector3 acceleration = body.force + (body.useGravity ? gravity : Vector3.zero);
				body.velocity = (body.velocity + body.impulse + acceleration * dt) * (1 / (1 + body.drag * dt));
				body.force = body.impulse = Vector3.zero;
				body.transform.position += body.velocity * dt;
			}
			List<BoxCollider> boxes = Boxes();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if (!Overlap(a, b) || !a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>()) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.Send("OnTriggerEnter", b);
						b.gameObject.Send("OnTriggerEnter", a);
					}
					else {
						// Unlike Unity, overlapping solid boxes only receive this message; neither
						// is pushed apart or stopped.
						a.gameObject.Send("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.Send("OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}

		static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 apart = a.transform.position - b.transform.position, reach = a.half + b.half;
			for (int i = 0; i < 3; i++)
				if (Mathf.Abs(apart[i]) >= reach[i]) return false;
			return true;
		}
	}
}
