/*
 * Holds two optional integer ends and prints them as "n" or "min-max". ToText collapses a sequence
 * of integers into comma-separated runs, so 1, 2, 3, 5 becomes "1-3, 5".
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Rambo.Utils
{
	public struct Range
	{
		public Range(int a, int b)
		{
			this = new Range();
			A = a;
			B = b;
		}

		public int? A { get; set; }

		public int? B { get; set; }

		public int Min
		{
			get
			{
				// An unset end counts as zero.
				return Math.Min(A ?? 0, B ?? 0);
			}
		}

		public int Max
		{
			get
			{
				return Math.Max(A ?? 0, B ?? 0);
			}
		}

		public bool HasValue
		{
			get
			{
				return A.HasValue && B.HasValue;
			}
		}

		public override string ToString()
		{
			int min = Min;
			int max = Max;
			if (min == max) return min.ToString();
			else return string.Format("{0}{2}{1}", min, max, "-");
		}

		public static string ToText(IEnumerable<int> positions)
		{
			var range = new Range();
			var list = new List<string>();
			foreach (var i in positions)
			{
				if (!range.A.HasValue) range.A = i;
				// A step of more than one from the previous value closes the current run. On the
				// first item B is unset, so the difference is zero and no run is closed.
				if (i - range.B.GetValueOrDefault(i) > 1)
				{
					list.Add(range.ToString());
					range.A = i;
				}
				range.B = i;
			}
			// Empty input leaves the range unset and yields an empty string.
			if (range.HasValue) list.Add(range.ToString());
			return string.Join(", ", list.ToArray());
		}

		public static string ToText(int a, int b)
		{
			return new Range(a, b).ToString();
		}
	}
}
