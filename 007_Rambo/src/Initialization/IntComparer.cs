using System.Collections.Generic;

namespace Rambo.Initialization
{
	/// <summary>
	/// Equality of ints for dictionaries keyed by int, shared by all of them.
	/// </summary>
	public sealed class IntComparer : IEqualityComparer<int>
	{
		public static readonly IntComparer Instance = new IntComparer();

		private IntComparer()
		{
		}

		public bool Equals(int x, int y)
		{
			return x == y;
		}

		public int GetHashCode(int value)
		{
			return value;
		}
	}
}
