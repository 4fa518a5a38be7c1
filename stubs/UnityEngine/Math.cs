// Stand-in for Unity's vectors, Mathf and Random: they compute what Unity documents for them.
#pragma warning disable CS0660, CS0661
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public static class Mathf {
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Min(float a, float b) { return System.Math.Min(a, b); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }

		public static float SmoothStep(float from, float to, float t) {
			t = System.Math.Clamp(t, 0f, 1f);
			return from + (to - from) * t * t * (3f - 2f * t);
		}

		public static float PingPong(float t, float length) {
			float inCycle = t - (float)System.Math.Floor(t / (2 * length)) * 2 * length;
			return length - Abs(inCycle - length);
		}

		// A critically damped spring towards target over about smoothTime seconds, never overshooting.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			// Uses the exact exponential for the decay, where Unity's SmoothDamp uses a polynomial
			// approximation of it, so values differ slightly.
			float omega = 2f / System.Math.Max(0.0001f, smoothTime);
			float change = current - target;
			float decay = (float)System.Math.Exp(-omega * Time.deltaTime);
			float pull = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * pull) * decay;
			float output = target + (change + pull) * decay;
			if (target - current > 0 == output > target) {
				output = target;
				currentVelocity = 0;
			}
			return output;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		/// <summary>
		/// Never returns max here, while Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
