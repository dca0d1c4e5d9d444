/*
 * Helpers for right-to-left handling: reading a locale's RTL flag, classifying characters as
 * Arabic by code-point range, and testing strings for Arabic letters.
 */
using System.Collections.Generic;
using Elravan.Locale;

namespace Rambo.Locales
{
	public static class LocalesExtentions
	{

		private static readonly Dictionary<string, bool> _arabicStrings = new Dictionary<string, bool>();

		public static bool IsRtl(this LocaleInfo locale)
		{
			// A null locale counts as left-to-right.
			return locale != null && locale.RTL;
		}

		public static bool IsArabic(this char c)
		{
			return c.IsConvertedArabic() || c.IsGeneralArabic();
		}

		public static bool IsGeneralArabic(this char c)
		{
			return c >= 0x0600 && c <= 0x06FF;
		}

		public static bool IsConvertedArabic(this char c)
		{
			return c >= 0xFE81 && c <= 0xFFFF;
		}

		public static bool IsWhitespace(this char c)
		{
			return c == 0x00a0 // non-breaking space (NBSP)
			       || c == ' ';
		}

		/// <summary>
		/// Scans from the end, skipping spaces, punctuation, digits and symbols, and returns true
		/// at the first Arabic character; otherwise it returns false. Every result stays in a
		/// static cache, and a null string throws.
		/// </summary>
		public static bool IsArabic(this string s)
		{
			bool arabic;

			if (_arabicStrings.TryGetValue(s, out arabic))
			{
				return arabic;
			}

			int i = s.Length;
			while (--i >= 0)
			{
				var c = s[i];

				if (c.IsWhitespace() || char.IsPunctuation(c) || char.IsDigit(c) || char.IsNumber(c) || char.IsSymbol(c))
				{
					continue;
				}

				if (c.IsArabic())
				{
					arabic = true;
					break;
				}
			}

			_arabicStrings[s] = arabic;
			return arabic;
		}
	}
}
