// Stand-in for the Haxe runtime (C# target): Haxe's Std, printing and parsing of numbers.
using System.Globalization;
using haxe.lang;

namespace haxe.root
{
	public static class Std
	{
		public static string @string(object s)
		{
			return s == null ? "null" : Runtime.toString(s);
		}

		/// <summary>
		/// The int that starts the string (after blanks, with a sign, decimal or 0x hex), or null when none does.
		/// </summary>
		public static object parseInt(string x)
		{
			if (x == null)
			{
				return null;
			}
			int i = 0;
			while (i < x.Length && char.IsWhiteSpace(x[i]))
			{
				i++;
			}
			bool negative = false;
			if (i < x.Length && (x[i] == '-' || x[i] == '+'))
			{
				negative = x[i] == '-';
				i++;
			}
			bool hex = i + 1 < x.Length && x[i] == '0' && (x[i + 1] == 'x' || x[i + 1] == 'X');
			if (hex)
			{
				i += 2;
			}
			int start = i;
			long value = 0;
			while (i < x.Length)
			{
				int digit = hex ? "0123456789abcdef".IndexOf(char.ToLowerInvariant(x[i])) : x[i] >= '0' && x[i] <= '9' ? x[i] - '0' : -1;
				if (digit < 0)
				{
					break;
				}
				value = unchecked(value * (hex ? 16 : 10) + digit);
				i++;
			}
			if (i == start)
			{
				return null;
			}
			return unchecked((int) (negative ? -value : value));
		}

		/// <summary>
		/// The number that starts the string, or NaN when none does.
		/// </summary>
		public static double parseFloat(string x)
		{
			if (x == null)
			{
				return double.NaN;
			}
			string s = x.Trim();
			int end = 0;
			if (end < s.Length && (s[end] == '-' || s[end] == '+'))
			{
				end++;
			}
			while (end < s.Length && char.IsDigit(s[end]))
			{
				end++;
			}
			if (end < s.Length && s[end] == '.')
			{
				end++;
				while (end < s.Length && char.IsDigit(s[end]))
				{
					end++;
				}
			}
			if (end < s.Length && (s[end] == 'e' || s[end] == 'E'))
			{
				int e = end + 1;
				if (e < s.Length && (s[e] == '-' || s[e] == '+'))
				{
					e++;
				}
				if (e < s.Length && char.IsDigit(s[e]))
				{
					while (e < s.Length && char.IsDigit(s[e]))
					{
						e++;
					}
					end = e;
				}
			}
			double d;
			return double.TryParse(s.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
		}
	}
}
