/*
 * Picks the string table for the terms dialog. The user's language comes from the saved "locale"
 * pref, or from the system language when that pref is empty, and is resolved against the languages
 * resource. That result selects one entry from the terms locales JSON, which maps a locale
 * shortcut to a key-to-text table. The lookup falls back first to "en" and then to an empty table.
 * Get echoes the key when a text is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Locales;
using Elravan.Utils;
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Gui.Controllers.TermsOfUse
{
    public class TermsOfUseLocales
    {
        private readonly Dictionary<string, string> _locales;

        private const string LocalesPath = "Gui/Terms/termsLocales";
        private const string LanguagesPath = "Locales/languagesAll";
        private const string DefaultLocale = "en";

        private LocaleInfo _localeInfo;

        public TermsOfUseLocales()
        {
            SetLocaleInfo();

            var textAsset = Resources.Load<TextAsset>(LocalesPath);
            var levelLocaleInfoDictionary = JsonReader.Deserialize<Dictionary<string, Dictionary<string, string>>>(textAsset.text);
            Resources.UnloadAsset(textAsset);

            // A shortcut absent from the file falls back to DefaultLocale; for example, a resolved
            // "de" with no "de" entry uses "en".
            var requiredLocale = levelLocaleInfoDictionary.ContainsKey(_localeInfo.Shortcut) ? _localeInfo.Shortcut : DefaultLocale;
            if (!levelLocaleInfoDictionary.ContainsKey(requiredLocale))
            {
                Debug.LogError($"Can't load locale {requiredLocale} for terms of use!");
                // An empty table makes every Get return its key.
                _locales = new Dictionary<string, string>();
                return;
            }

            _locales = levelLocaleInfoDictionary[requiredLocale];
        }

        public string Get(string key)
        {
            string value;
            // Returning the key shows something visible in place of a blank label.
            return _locales.TryGetValue(key, out value) ? value : key;
        }

        private void SetLocaleInfo()
        {
            // A saved locale pref takes precedence over the system language.
            var systemLocale = PlayerPrefs.GetString("locale", null);
            if (string.IsNullOrEmpty(systemLocale))
                systemLocale = Application.systemLanguage.ToString();
            var detected = new List<string>{systemLocale};

            // This sets a global right-to-left fixer on Locale, a side effect shared beyond this
            // class.
            Locale.RtlFixer = new ArabicFixerPro();
			
            var textAsset = Resources.Load<TextAsset>(LanguagesPath);
			var infos = JsonLanguageInfoParser.Parse(textAsset.text, detected);

			// If the detected language is not listed, the resource is parsed again requesting
			// DefaultLocale.
			if (!infos.Any())
				infos = JsonLanguageInfoParser.Parse(textAsset.text, new List<string>() { DefaultLocale });

            Resources.UnloadAsset(textAsset);
            _localeInfo = infos.FirstOrDefault();
        }
    }
}
