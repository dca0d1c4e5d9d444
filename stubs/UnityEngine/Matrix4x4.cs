// Stand-in of the Unity engine: Matrix4x4 (real math, column-vector convention as in the engine).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public static Matrix4x4 identity
		{
			get
			{
				var m = new Matrix4x4();
				m.m00 = m.m11 = m.m22 = m.m33 = 1f;
				return m;
			}
		}

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }

		public float this[int row, int column]
		{
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
					case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
					case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
					case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
					case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
					case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
					case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		/// <summary>The inverse (Gauss-Jordan); zero when the matrix can't be inverted.</summary>
		public Matrix4x4 inverse
		{
			get
			{
				var a = new float[4, 8];
				for (var i = 0; i < 4; i++)
				{
					for (var j = 0; j < 4; j++)
						a[i, j] = this[i, j];
					a[i, i + 4] = 1f;
				}
				for (var c = 0; c < 4; c++)
				{
					var pivot = c;
					for (var r = c + 1; r < 4; r++)
						if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c]))
							pivot = r;
					if (Math.Abs(a[pivot, c]) < 1E-12f)
						return zero;
					for (var j = 0; j < 8; j++)
					{
						var t = a[c, j];
						a[c, j] = a[pivot, j];
						a[pivot, j] = t;
					}
					var d = a[c, c];
					for (var j = 0; j < 8; j++)
						a[c, j] /= d;
					for (var r = 0; r < 4; r++)
					{
						if (r == c)
							continue;
						var f = a[r, c];
						for (var j = 0; j < 8; j++)
							a[r, j] -= f * a[c, j];
					}
				}
				var m = new Matrix4x4();
				for (var i = 0; i < 4; i++)
					for (var j = 0; j < 4; j++)
						m[i, j] = a[i, j + 4];
				return m;
			}
		}

		/// <summary>Translation, then rotation, then scale, as the engine composes them.</summary>
		internal static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			// TRS is internal in this stub, whereas Unity's Matrix4x4.TRS is public.
			var m = identity;
			var x = q * new Vector3(s.x, 0f, 0f);
			var y = q * new Vector3(0f, s.y, 0f);
			var z = q * new Vector3(0f, 0f, s.z);
			m.m00 = x.x; m.m10 = x.y; m.m20 = x.z;
			m.m01 = y.x; m.m11 = y.y; m.m21 = y.z;
			m.m02 = z.x; m.m12 = z.y; m.m22 = z.z;
			m.m03 = pos.x; m.m13 = pos.y; m.m23 = pos.z;
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			var r = new Matrix4x4();
			for (var i = 0; i < 4; i++)
				for (var j = 0; j < 4; j++)
				{
					var sum = 0f;
					for (var k = 0; k < 4; k++)
						sum += a[i, k] * b[k, j];
					r[i, j] = sum;
				}
			return r;
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			var x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
			var y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
			var z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
			var w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			// When w is 0 the point comes back undivided here, while Unity's MultiplyPoint always
			// divides by w, so there a zero w gives infinite or NaN coordinates.
			if (w != 0f && w != 1f)
				return new Vector3(x / w, y / w, z / w);
			return new Vector3(x, y, z);
		}
	}
}
