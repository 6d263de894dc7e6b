// Stand-in for the Unity engine's maths types: vectors, quaternions in Unity's Z-X-Y Euler order, colours, rects.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt (sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
		/// <summary>
		/// The "0.##" format in this stub drops trailing zeros, so 33 prints as "33", whereas Unity
		/// prints a fixed number of decimals.
		/// </summary>
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		const float Deg = 180f / MathF.PI;

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			// v + 2w(u x v) + 2u x (u x v), u being the vector part
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		static Quaternion Axis (float angle, float ax, float ay, float az)
		{
			float h = angle / Deg / 2, s = MathF.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (h));
		}

		/// <summary>Rotates z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler (float x, float y, float z) => Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				// Read back from the rotation matrix of Ry * Rx * Rz.
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3 (Wrap (MathF.Asin (Math.Clamp (-m12, -1, 1)) * Deg), Wrap (MathF.Atan2 (m02, m22) * Deg), Wrap (MathF.Atan2 (m10, m11) * Deg));
			}
		}

		static float Wrap (float a) { a %= 360; if (a < 0) a += 360; return a >= 359.9999f ? 0 : a; }

		public static Quaternion LookRotation (Vector3 forward)
		{
			if (forward.sqrMagnitude < 1e-10f)
				return identity;
			return Euler (-MathF.Asin (Math.Clamp (forward.normalized.y, -1, 1)) * Deg, MathF.Atan2 (forward.x, forward.z) * Deg, 0);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { b = new Quaternion (-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				float th = MathF.Acos (dot), s = MathF.Sin (th);
				wa = MathF.Sin ((1 - t) * th) / s;
				wb = MathF.Sin (t * th) / s;
			}
			Quaternion r = new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = MathF.Sqrt (r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			return new Quaternion (r.x / n, r.y / n, r.z / n, r.w / n);
		}
	}

	public static class Mathf
	{
		public static int RoundToInt (float f) => (int)Math.Round (f, MidpointRounding.ToEven);
		public static float Clamp (float v, float min, float max) => Math.Clamp (v, min, max);

		/// <summary>Eases current toward target by the shorter way round, a critically damped spring
		/// whose speed stays under maxSpeed.</summary>
		public static float SmoothDampAngle (float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
		{
			float diff = ((target - current) % 360 + 540) % 360 - 180;
			float dt = Time.deltaTime, omega = 2 / Math.Max (0.0001f, smoothTime);
			if (dt <= 0)
				return current;
			// Exact step of x'' = -omega^2 x - 2 omega x' for the offset x = current - goal.
			float x = Math.Clamp (-diff, -maxSpeed * smoothTime, maxSpeed * smoothTime), v = currentVelocity;
			// This stub steps the spring exactly with Exp. Unity's SmoothDamp uses a polynomial
			// approximation of that exponential, so the same step gives slightly different values.
			float e = MathF.Exp (-omega * dt), k = v + omega * x;
			float nx = (x + k * dt) * e;
			currentVelocity = (v - omega * k * dt) * e;
			// Never step past the goal.
			if (Math.Sign (nx) != Math.Sign (x) && x != 0) { nx = 0; currentVelocity = 0; }
			return current + diff + nx;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color clear => new Color (0, 0, 0, 0);
		public static Color black => new Color (0, 0, 0, 1);
		public static Color white => new Color (1, 1, 1, 1);
		public static Color blue => new Color (0, 0, 1, 1);
		public static Color Lerp (Color a, Color b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}
}
