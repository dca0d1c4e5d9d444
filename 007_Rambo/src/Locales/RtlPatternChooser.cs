/*
 * Returns the first pattern for right-to-left locales, otherwise the second.
 */
using Elravan.Locale;

namespace Rambo.Locales
{
	class RtlPatternChooser
	{
		public static string GetPattern(string rtlLocale, string ltrLocale)
		{
			return Locale.Current.IsRtl() ? 
				rtlLocale : ltrLocale;
		}
	}
}
