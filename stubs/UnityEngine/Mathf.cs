// Stand-in of the Unity engine: Mathf, float math helpers (real math).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Infinity = float.PositiveInfinity;
		public static readonly float Epsilon = float.Epsilon;
		/// <summary>
		/// Internal here, while Unity's Mathf.Deg2Rad and Mathf.Rad2Deg are public constants, so
		/// code outside this assembly can't reach them through this stub.
		/// </summary>
		internal const float Deg2Rad = PI / 180f;
		internal const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Min(params int[] values)
		{
			var result = values.Length > 0 ? values[0] : 0;
			for (var i = 1; i < values.Length; i++)
				if (values[i] < result) result = values[i];
			return result;
		}
		public static float Min(params float[] values)
		{
			var result = values.Length > 0 ? values[0] : 0f;
			for (var i = 1; i < values.Length; i++)
				if (values[i] < result) result = values[i];
			return result;
		}
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Max(params float[] values)
		{
			var result = values.Length > 0 ? values[0] : 0f;
			for (var i = 1; i < values.Length; i++)
				if (values[i] > result) result = values[i];
			return result;
		}
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float InverseLerp(float a, float b, float value)
		{
			return a != b ? Clamp01((value - a) / (b - a)) : 0f;
		}

		public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }

		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}

		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
		}
	}
}
