/*
 * Turns a JSON array of string-to-string objects into LocaleInfo objects, optionally keeping only
 * entries whose name or shortcut matches a requested language. The string overload splits a
 * comma-separated list and passes it to the list overload, or parses every entry when that string
 * is null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using JsonFx.Json;

namespace Elravan.Utils
{
    public static class JsonLanguageInfoParser
    {
        public static List<LocaleInfo> Parse(string json, List<string> languages = null)
        {
            var entries = JsonReader.Deserialize<Dictionary<string, string> []>(json);

            var infos = new List<LocaleInfo>();

            foreach (Dictionary<string,string> localeInfo in entries)
            {
                if(languages != null && 
                   !languages.Contains(localeInfo["name"], System.StringComparer.InvariantCultureIgnoreCase) &&
                   !languages.Contains(localeInfo["shortcut"], System.StringComparer.InvariantCultureIgnoreCase)) continue;

                string facebookLocale = localeInfo.ContainsKey("fbLocale") ? localeInfo["fbLocale"] : null;
                // rtl defaults to false when the key is absent; bool.Parse accepts "true" or
                // "false" in any case and throws otherwise.
                bool rtl = localeInfo.ContainsKey("rtl") && bool.Parse(localeInfo["rtl"]);
                string zenDeskLocale = localeInfo.ContainsKey("zenDeskLocale") ? localeInfo["zenDeskLocale"] : null;
                string scientificRevenueLocale = localeInfo.ContainsKey("scientificRevenueLocale") ? localeInfo["scientificRevenueLocale"] : null;

                // name, shortcut, culture, native and inputRanges are required; a missing one
                // throws KeyNotFoundException.
                infos.Add(new LocaleInfo(localeInfo["name"], localeInfo["shortcut"], localeInfo["culture"], rtl, facebookLocale, localeInfo["native"], localeInfo["inputRanges"], zenDeskLocale, scientificRevenueLocale));
            }

            return infos;
        }

        public static List<LocaleInfo> Parse(string json, string languages)
        {
            return !string.IsNullOrEmpty(languages) ? Parse(json, languages.Split(',').ToList()) : Parse(json);
        }
    }
}
