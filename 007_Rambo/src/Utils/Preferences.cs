/*
 * Typed static accessors over Unity PlayerPrefs for the loading screen, rate-us prompt counters,
 * audio mute states, locale, the first-session flag, per-hero local data and market data. Reads go
 * directly to PlayerPrefs with defaults, and writes go through PlayerPrefsExtended with a trailing
 * true flag. Dictionaries are stored as JSON through JsonFx. Their enum or int keys are read back
 * as strings and parsed into numbers.
 */
using System;
using Elravan.Audio;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using static Rambo.Models.HeroModel;
using UnityEngine;
using Elravan.Common;
using Assets.Scripts.Rambo.Audio;

namespace Rambo.Utils
{
    static class Preferences
    {
        private const string _rateShowTimesKey = "rateShowTimes";
        private const string _rateShowLastTime = "lastRateShow";
        private const string _muteStatuses = "muteStatuses";
        private const string _locale = "locale";
        private const string _secondTimeLoading = "secondTimeLoading";
        private const string _localHeroesData = "localHeroesData";
        private const string _marketData = "MarketManager";

        private const string _loadingScreenId = "LoadingScreenId";
        public const string DefaultLoadingScreen = "default";

        public static string LoadingScreenId
        {
            get { return PlayerPrefs.GetString(_loadingScreenId, DefaultLoadingScreen); }
            set { PlayerPrefsExtended.SetString(_loadingScreenId, value, true); }
        }

        public static int RateUsShowTimes
        {
            get { return PlayerPrefs.GetInt(_rateShowTimesKey, 0); }
            set { PlayerPrefsExtended.SetInt(_rateShowTimesKey, value, true); }
        }

        public static long LastRateUsShowTime
        {
            get
            {
                // Missing or non-numeric stored text leaves the result at zero.
                long value = 0;
                long.TryParse(PlayerPrefs.GetString(_rateShowLastTime, string.Empty), out value);

                return value;
            }
            // Stored as decimal text, which the getter parses back with long.TryParse.
            set { PlayerPrefsExtended.SetString(_rateShowLastTime, value.ToString(), true); }
        }

        public static Dictionary<AudioTags, MuteStatus> MuteStatuses
        {
            get
            {
                // A missing key, an empty string or a parse failure all give an empty dictionary.
                // A failure is logged, not thrown.
                var value = new Dictionary<AudioTags, MuteStatus>();
                var stringData = PlayerPrefs.GetString(_muteStatuses);
                if (!string.IsNullOrEmpty(stringData))
                {
                    try
                    {
                        var data = JsonReader.Deserialize<Dictionary<string, int>>(stringData);
                        // Keys and values are numeric enum values, so "2": 1 maps to (AudioTags)2
                        // and (MuteStatus)1.
                        value = data.ToDictionary(s => (AudioTags) int.Parse(s.Key), s => (MuteStatus) s.Value);
                    }
                    catch (Exception)
                    {
                        Tracer.LogError("Can't parse muteStatuses property," +
                                        "\nstringData: " + stringData);
                    }
                }
                return value;
            }
            set
            {
                var data = value.ToDictionary(status => (int)status.Key, status => (int)status.Value);
                PlayerPrefsExtended.SetString(_muteStatuses, JsonWriter.Serialize(data), true);
            }
        }

        public static string Locale
        {
            get { return PlayerPrefs.GetString(_locale); }
            set { PlayerPrefsExtended.SetString(_locale, value, true); }
        }

        public static bool IsFirstSession
        {
            // An absent key reads as 0, so a fresh install counts as a first session.
            get { return PlayerPrefs.GetInt(_secondTimeLoading) == 0; }
            // The stored flag is inverted: setting false writes true under the second-time key.
            set { PlayerPrefsExtended.SetBool(_secondTimeLoading, !value, true); }
        }

        public static Dictionary<int, HeroLocalData> LocalHeroesData
        {
            get
            {
                var stringData = PlayerPrefs.GetString(_localHeroesData);
                Dictionary<string, HeroLocalData> sourceData = null;
                Dictionary<int, HeroLocalData> convertedData = null;
                if (!string.IsNullOrEmpty(stringData))
                {
                    sourceData = JsonReader.Deserialize<Dictionary<string, HeroLocalData>>(stringData);
                    convertedData = new Dictionary<int, HeroLocalData>();
                    foreach (var data in sourceData)
                    {
                        convertedData.Add(int.Parse(data.Key), data.Value);
                    }
                }
                // Returns null, not an empty dictionary, when nothing is stored. Bad JSON or a
                // non-numeric key throws here, because this getter has no catch.
                return convertedData;
            }
            set
            {
                // The getter expects the keys back as strings and converts them with int.Parse.
                PlayerPrefsExtended.SetString(_localHeroesData, JsonWriter.Serialize(value), true);
            }
        }

        public static string MarketData
        {
            get { return PlayerPrefs.GetString(_marketData); }
            set { PlayerPrefsExtended.SetString(_marketData, value, true); }
        }
    }
}
