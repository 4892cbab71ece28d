// Stand-in for the Unity engine (not the engine): the maths types the game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		/// <summary>
		/// Unity's indexer can also set and throws for an index outside 0 to 2; this one only reads
		/// and gives z for any other index.
		/// </summary>
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// As in Unity, vectors closer than 1e-5 are equal.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 towards = target - current;
			return towards.magnitude <= maxDistanceDelta ? target : current + towards / towards.magnitude * maxDistanceDelta;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Mathf {
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Abs(float f) => MathF.Abs(f);
		/// <summary>
		/// Unity also clamps the result to 0..length; this stub does not.
		/// </summary>
		public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

		// Takes the short way round, as Unity does.
		public static float LerpAngle(float a, float b, float t) {
			float delta = Repeat(b - a, 360);
			if (delta > 180) delta -= 360;
			return a + delta * Math.Clamp(t, 0, 1);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
