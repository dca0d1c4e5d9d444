// Stand-in for the Haxe runtime (C# target): the methods of Haxe's String.
using System;
using haxe.root;

namespace haxe.lang
{
	public static class StringExt
	{
		public static bool eq(string a, string b)
		{
			return string.Equals(a, b);
		}

		public static string identity(string s)
		{
			return s;
		}

		public static string charAt(string me, int index)
		{
			return (uint) index < (uint) me.Length ? me[index].ToString() : "";
		}

		public static int indexOf(string me, string str, object startIndex)
		{
			int start = startIndex == null ? 0 : Runtime.toInt(startIndex);
			if (start < 0)
			{
				start = Math.Max(0, me.Length + start);
			}
			return start > me.Length ? -1 : me.IndexOf(str, start, StringComparison.Ordinal);
		}

		public static int lastIndexOf(string me, string str, object startIndex)
		{
			int start = startIndex == null ? me.Length : Math.Min(Runtime.toInt(startIndex), me.Length);
			if (start < 0)
			{
				return -1;
			}
			for (int i = Math.Min(start, me.Length - str.Length); i >= 0; i--)
			{
				if (string.CompareOrdinal(me, i, str, 0, str.Length) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The pieces between the delimiters; an empty delimiter gives each character.
		/// </summary>
		public static Array<object> split(string me, string delimiter)
		{
			if (delimiter.Length == 0)
			{
				object[] chars = new object[me.Length];
				for (int i = 0; i < me.Length; i++)
				{
					chars[i] = me[i].ToString();
				}
				return new Array<object>(chars);
			}
			return new Array<object>(me.Split(new string[]{delimiter}, StringSplitOptions.None));
		}

		/// <summary>
		/// len characters from pos (a negative pos counts from the end; no len, to the end).
		/// </summary>
		public static string substr(string me, int pos, object len)
		{
			int length = me.Length;
			int n = len == null ? length : Runtime.toInt(len);
			if (pos < 0)
			{
				pos = Math.Max(0, length + pos);
			}
			else if (n < 0)
			{
				n = length + n - pos;
			}
			if (pos + n > length)
			{
				n = length - pos;
			}
			return pos < 0 || n <= 0 ? "" : me.Substring(pos, n);
		}
	}
}
