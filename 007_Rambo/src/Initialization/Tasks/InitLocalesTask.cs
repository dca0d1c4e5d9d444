/*
 * Chooses the supported languages and the current locale, then loads that locale's strings into
 * the locale system. On the initial load, a stored locale narrows the candidates to that one
 * language, and the first parsed language becomes current. Otherwise the stored locale is passed
 * to SetCurrent, and a changed result is written back to player prefs. Afterwards the config's
 * language is updated and, when a container was given, a LocaleInitedEvent is dispatched.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Locales;
using Elravan.Utils;
using UnityEngine;
using Rambo.Services.ModelServices.Events;
using JsonFx.Json;

namespace Rambo.Initialization.Tasks
{
    public class InitLocalesTask : LoadingNode
    {
        private const string LocaleKey = "locale";

        private List<string> _languagesNames;
        private bool _initialLoad;
        private IServiceContainer _container;
        public InitLocalesTask(IServiceContainer conatiner, List<string> languagesNames, bool initialLoad)
        {
            _container = conatiner;
            _languagesNames = languagesNames;
            _initialLoad = initialLoad;
        }

        public override string ErrorCode
        {
            get { return "ILT"; }
        }

        /// <summary>
        /// Reads the fallback language list from the Locales/defaultLanguages resource; only its
        /// defaultLanguage field is used, so the returned list always has exactly one entry.
        /// </summary>
        private List<string> GetDefaultSupportedLanguagesNames()
        {
            var defaultLanguages= Resources.Load<TextAsset>("Locales/defaultLanguages").text; 
            var reader = new JsonReader(defaultLanguages);
            var languagesFromPriority = reader.Deserialize<Dictionary<string, object>>();
            var asd = new List<string> { languagesFromPriority["defaultLanguage"] as string };

            return asd;
        }
        protected override void OnExecute()
        {
            // get previous locale
            var prevLocale = PlayerPrefs.GetString(LocaleKey, null);
            TextAsset json = null;

            var languages = _languagesNames;

            // Example: an initial load with "de" stored gives a candidate list of just "de",
            // ignoring the names passed to the constructor.
            if (_initialLoad && !string.IsNullOrEmpty(prevLocale))
            {
                languages = new List<string> { prevLocale };
            }

            Elravan.Locale.Locale.RtlFixer = new ArabicFixerPro();
       
            json = Resources.Load<TextAsset>("Locales/languagesAll");                       

            // A null candidate list falls back to the default language; when parsing yields no
            // languages, SetSupported below receives the default language's parse instead.
            var newLanguages = JsonLanguageInfoParser.Parse(json.text, languages ?? GetDefaultSupportedLanguagesNames());
            // init locale system
            Elravan.Locale.Locale.SetSupported(newLanguages.Count > 0 ? newLanguages : JsonLanguageInfoParser.Parse(json.text, GetDefaultSupportedLanguagesNames()));
            Resources.UnloadAsset(json);

            if (_initialLoad && newLanguages.Count > 0)
            {
                var languageShortcut = newLanguages.First().Shortcut;
                Elravan.Locale.Locale.SetCurrent(languageShortcut, Config.Instance.Build.DefaultLocale);
            }
            else
            {
                Elravan.Locale.Locale.SetCurrent(prevLocale, Config.Instance.Build.DefaultLocale);
            }

            // Only non-initial loads persist the locale, and only when it differs from the stored
            // value.
            if (prevLocale != Elravan.Locale.Locale.Current.Shortcut && !_initialLoad)
            {
                PlayerPrefs.SetString(LocaleKey, Elravan.Locale.Locale.Current.Shortcut);
                PlayerPrefs.Save();
            }

            Config.Instance.Lang = Elravan.Locale.Locale.Current.Shortcut;

            // load current locale with main strings
            var stringsJson = Resources.Load<TextAsset>("Locales/" + Elravan.Locale.Locale.Current.Shortcut);

            // A locale without its own strings resource falls back to the English strings.
            if (stringsJson == null)
            {
                stringsJson = Resources.Load<TextAsset>("Locales/en");
            }
            
            // set locale for gui components
            Elravan.Locale.Locale.AddStrings(JsonReader.Deserialize<Dictionary<string, string>>(stringsJson.text));
            Resources.UnloadAsset(stringsJson);

            if (_container != null)
            {
                _container.Use<IEventDispatcher>().Dispatch(new LocaleInitedEvent());
            }
        }
    }
}
