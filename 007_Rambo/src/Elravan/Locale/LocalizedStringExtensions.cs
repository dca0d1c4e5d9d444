namespace Elravan.Locale
{
    /// <summary>
    /// Turns keys into text of the current language.
    /// </summary>
    public static class LocalizedStringExtensions
    {
        public static LocalizedString Localize(this string key, params object[] args)
        {
            return new LocalizedString(key.TryGet(args));
        }

        /// <summary>
        /// The plural form of the key for the count, with the suffix after it: the key itself for
        /// 1, 21, ...; key + "2" for 2-4, 22-24, ...; key + "5" otherwise. A form with no string
        /// falls back to the key. The count is the format argument.
        /// </summary>
        public static LocalizedString LocalizeAsPlural(this string key, int count, string suffix = "")
        {
            var n = System.Math.Abs(count);
            var form = n % 10 == 1 && n % 100 != 11 ? ""
                : n % 10 >= 2 && n % 10 <= 4 && (n % 100 < 12 || n % 100 > 14) ? "2"
                : "5";

            var pluralKey = key + form + suffix;
            if (!Locale.ContainsKey(pluralKey))
                pluralKey = key + suffix;

            return pluralKey.Localize(count);
        }

        /// <summary>
        /// The key's text with the value as its format argument.
        /// </summary>
        public static LocalizedString THashAutoLocalize<T>(this string key, T value)
        {
            return key.Localize(value);
        }

        /// <summary>
        /// Marks text as already in the player's language.
        /// </summary>
        public static LocalizedString AsLocalized(this string text)
        {
            return new LocalizedString(text);
        }
    }
}
