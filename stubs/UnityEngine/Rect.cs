// Stand-in of the Unity engine: Rect, RectOffset and Bounds (real geometry).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public Rect(Vector2 position, Vector2 size)
			: this(position.x, position.y, size.x, size.y)
		{
		}

		public Rect(Rect source)
			: this(source._x, source._y, source._width, source._height)
		{
		}

		public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }

		public float x { get { return _x; } set { _x = value; } }
		public float y { get { return _y; } set { _y = value; } }
		public float width { get { return _width; } set { _width = value; } }
		public float height { get { return _height; } set { _height = value; } }

		public Vector2 position
		{
			get { return new Vector2(_x, _y); }
			set { _x = value.x; _y = value.y; }
		}

		public Vector2 size
		{
			get { return new Vector2(_width, _height); }
			set { _width = value.x; _height = value.y; }
		}

		public Vector2 center
		{
			get { return new Vector2(_x + _width / 2f, _y + _height / 2f); }
			set { _x = value.x - _width / 2f; _y = value.y - _height / 2f; }
		}

		public Vector2 min { get { return new Vector2(xMin, yMin); } }
		public Vector2 max { get { return new Vector2(xMax, yMax); } }

		public float xMin
		{
			// Unity's xMin returns x as stored and xMax returns x + width even when width is
			// negative, and the same holds for yMin and yMax. The getters here give the smaller
			// and the larger edge, so x 10 with width -4 yields xMin 6 and xMax 10, where Unity
			// gives 10 and 6.
			get { return Math.Min(_x, _x + _width); }
			set { var oldMax = xMax; _x = value; _width = oldMax - _x; }
		}

		public float yMin
		{
			get { return Math.Min(_y, _y + _height); }
			set { var oldMax = yMax; _y = value; _height = oldMax - _y; }
		}

		public float xMax
		{
			get { return Math.Max(_x, _x + _width); }
			set { _width = value - _x; }
		}

		public float yMax
		{
			get { return Math.Max(_y, _y + _height); }
			set { _height = value - _y; }
		}

		public bool Contains(Vector2 point)
		{
			// With a negative width or height, Unity's Contains is always false because its xMin
			// exceeds its xMax. Here the ordered edges make such a rect contain points as if its
			// size were positive.
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains((Vector2)point);
		}

		public static bool operator ==(Rect a, Rect b) { return a._x == b._x && a._y == b._y && a._width == b._width && a._height == b._height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public bool Equals(Rect other) { return this == other; }
		public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
		public override int GetHashCode() { return _x.GetHashCode() ^ (_width.GetHashCode() << 2) ^ (_y.GetHashCode() >> 2) ^ (_height.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", _x, _y, _width, _height); }
	}

	[Serializable]
	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	[Serializable]
	public struct Bounds
	{
		private Vector3 _center;
		private Vector3 _extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			_center = center;
			_extents = size * 0.5f;
		}

		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
		public Vector3 min { get { return _center - _extents; } }
		public Vector3 max { get { return _center + _extents; } }

		public bool Contains(Vector3 point)
		{
			var lo = min;
			var hi = max;
			return point.x >= lo.x && point.y >= lo.y && point.z >= lo.z && point.x <= hi.x && point.y <= hi.y && point.z <= hi.z;
		}

		/// <summary>Slab test of a ray against the box.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			var lo = min;
			var hi = max;
			for (var i = 0; i < 3; i++)
			{
				var o = ray.origin[i];
				var d = ray.direction[i];
				if (Math.Abs(d) < 1E-12f)
				{
					if (o < lo[i] || o > hi[i])
						return false;
					continue;
				}
				var t1 = (lo[i] - o) / d;
				var t2 = (hi[i] - o) / d;
				if (t1 > t2)
				{
					var t = t1;
					t1 = t2;
					t2 = t;
				}
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax)
					return false;
			}
			if (tmax < 0f)
				return false;
			distance = tmin < 0f ? 0f : tmin;
			return true;
		}

		public bool IntersectRay(Ray ray)
		{
			return IntersectRay(ray, out _);
		}

		public override string ToString() { return string.Format("Center: {0}, Extents: {1}", _center, _extents); }
	}
}
