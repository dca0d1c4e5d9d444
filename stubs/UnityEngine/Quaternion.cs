// Stand-in of the Unity engine: Quaternion, rotations (real math; Euler angles in Unity's Z, X, Y order).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Quaternion : IEquatable<Quaternion>
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get { return ToEuler(this); }
			set { this = Euler(value); }
		}

		public Quaternion normalized
		{
			get
			{
				var m = (float)Math.Sqrt(Dot(this, this));
				return m < Mathf.Epsilon ? identity : new Quaternion(x / m, y / m, z / m, w / m);
			}
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			var hx = x * Mathf.Deg2Rad * 0.5f;
			var hy = y * Mathf.Deg2Rad * 0.5f;
			var hz = z * Mathf.Deg2Rad * 0.5f;
			float sx = (float)Math.Sin(hx), cx = (float)Math.Cos(hx);
			float sy = (float)Math.Sin(hy), cy = (float)Math.Cos(hy);
			float sz = (float)Math.Sin(hz), cz = (float)Math.Cos(hz);
			return new Quaternion(
				sx * cy * cz + cx * sy * sz,
				cx * sy * cz - sx * cy * sz,
				cx * cy * sz - sx * sy * cz,
				cx * cy * cz + sx * sy * sz);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		private static Vector3 ToEuler(Quaternion q)
		{
			var m12 = 2f * (q.y * q.z - q.w * q.x);
			float ex, ey, ez;
			if (Math.Abs(m12) < 0.999999f)
			{
				ex = (float)Math.Asin(-m12);
				ey = (float)Math.Atan2(2f * (q.x * q.z + q.w * q.y), 1f - 2f * (q.x * q.x + q.y * q.y));
				ez = (float)Math.Atan2(2f * (q.x * q.y + q.w * q.z), 1f - 2f * (q.x * q.x + q.z * q.z));
			}
			else
			{
				ex = m12 < 0 ? Mathf.PI * 0.5f : -Mathf.PI * 0.5f;
				ey = (float)Math.Atan2(-2f * (q.x * q.z - q.w * q.y), 1f - 2f * (q.y * q.y + q.z * q.z));
				ez = 0f;
			}
			return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
		}

		private static float Wrap(float angle)
		{
			angle %= 360f;
			return (angle < 0f ? angle + 360f : angle) + 0f;
		}

		/// <summary>
		/// Internal here, whereas Unity's Quaternion.AngleAxis is public.
		/// </summary>
		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			var h = angle * Mathf.Deg2Rad * 0.5f;
			var s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			var fz = forward.normalized;
			// A zero forward gives identity silently here; Unity also returns identity but logs
			// that the look rotation viewing vector is zero.
			if (fz.sqrMagnitude < Mathf.Epsilon)
				return identity;
			var fx = Vector3.Cross(upwards, fz).normalized;
			if (fx.sqrMagnitude < Mathf.Epsilon)
				return FromToRotation(Vector3.forward, fz);
			var fy = Vector3.Cross(fz, fx);
			return FromBasis(fx, fy, fz);
		}

		private static Quaternion FromBasis(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			float m00 = c0.x, m01 = c1.x, m02 = c2.x;
			float m10 = c0.y, m11 = c1.y, m12 = c2.y;
			float m20 = c0.z, m21 = c1.z, m22 = c2.z;
			var trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				var s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				var s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				var s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				var s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q.normalized;
		}

		/// <summary>
		/// Internal here, whereas Unity's Quaternion.FromToRotation is public.
		/// </summary>
		internal static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			var a = fromDirection.normalized;
			var b = toDirection.normalized;
			var d = Vector3.Dot(a, b);
			if (d > 0.999999f)
				return identity;
			if (d < -0.999999f)
			{
				var axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1E-06f)
					axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			var c = Vector3.Cross(a, b);
			return new Quaternion(c.x, c.y, c.z, 1f + d).normalized;
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static float Angle(Quaternion a, Quaternion b)
		{
			var d = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return d > 0.999999f ? 0f : (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			var n = Dot(q, q);
			return n < Mathf.Epsilon ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		private static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			var d = Dot(a, b);
			if (d < 0f)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				d = -d;
			}
			float wa, wb;
			if (d > 0.9995f)
			{
				wa = 1f - t;
				wb = t;
			}
			else
			{
				var theta = (float)Math.Acos(d);
				var s = (float)Math.Sin(theta);
				wa = (float)Math.Sin((1f - t) * theta) / s;
				wb = (float)Math.Sin(t * theta) / s;
			}
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).normalized;
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0f)
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).normalized;
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			var angle = Angle(from, to);
			if (angle == 0f)
				return to;
			return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
		public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
