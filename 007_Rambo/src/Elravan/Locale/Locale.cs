using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using StoreArabicSupport;

namespace Elravan.Locale
{
    /// <summary>
    /// The client's texts: the supported languages, the current one, and its strings by key.
    /// TryGet gives the key itself when there is no string for it.
    /// </summary>
    public static class Locale
    {
        private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        private static List<LocaleInfo> _supported = new List<LocaleInfo>();

        public static LocaleInfo Current { get; private set; }

        public static List<LocaleInfo> Supported
        {
            get { return _supported; }
        }

        public static IRtlTextFixer RtlFixer { get; set; }

        /// <summary>
        /// True once a current language is set.
        /// </summary>
        public static bool IsInited
        {
            get { return Current != null; }
        }

        public static void SetSupported(List<LocaleInfo> supported)
        {
            _supported = supported ?? new List<LocaleInfo>();
        }

        /// <summary>
        /// Makes the language of the shortcut current; an unsupported one falls back to the
        /// default, then to the first supported language.
        /// </summary>
        public static void SetCurrent(string shortcut, string defaultShortcut)
        {
            var current = _supported.FirstOrDefault(l => l.Shortcut == shortcut)
                          ?? _supported.FirstOrDefault(l => l.Shortcut == defaultShortcut)
                          ?? _supported.FirstOrDefault();

            if (current == null)
            {
                Tracer.LogError("No supported language for " + shortcut, TagType.LOCALE);
                return;
            }

            Current = current;
        }

        /// <summary>
        /// Adds the strings, replacing those with the same keys.
        /// </summary>
        public static void AddStrings(Dictionary<string, string> strings)
        {
            if (strings == null)
                return;

            foreach (var pair in strings)
                _strings[pair.Key] = pair.Value;
        }

        public static bool ContainsKey(string key)
        {
            return key != null && _strings.ContainsKey(key);
        }

        /// <summary>
        /// The string of the key, formatted with the arguments; the key itself when it has none.
        /// </summary>
        public static string TryGet(this string key, params object[] args)
        {
            string text;
            if (key == null || !_strings.TryGetValue(key, out text))
                text = key;

            if (text == null || args == null || args.Length == 0)
                return text;

            try
            {
                return string.Format(text, args);
            }
            catch (System.FormatException)
            {
                Tracer.LogWarning("Bad format of the string " + key, TagType.LOCALE);
                return text;
            }
        }

        public static void Uninit()
        {
            _strings.Clear();
            Current = null;
        }
    }
}
