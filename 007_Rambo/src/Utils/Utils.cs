/*
 * Shared static helpers: dictionary and array lookups with fallbacks, UI text for map item
 * counters and value deltas, random time picks, the clan war stage timer, query-string parsing for
 * URIs and deeplinks, and string trimming and filtering. Both parsers swallow every exception and
 * return whatever pairs they collected. Both pass keys and values through RemoveSpecialCharacters.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using Elravan.Log;
using Elravan.Locale;


using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services.ModelServices;

using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Utils
{
    public static class Utils
    {
        /// <summary>
        /// A missing key gives default(T), such as null or 0, instead of throwing.
        /// </summary>
        public static T Get<K, T>(this Dictionary<K, T> dictionary, K key)
        {
            T result;
            return dictionary.TryGetValue(key, out result)
                ? result
                : default(T);
        }

        public static T GetByIndexOrLast<T>(this T[] collection, int index)
        {
            // An index past the end gives the last element, so index 5 on a 3-item array returns
            // item 2. A negative index or an empty array throws.
            return collection[index < collection.Length ? index : collection.Length - 1];
        }

        public static void SetupTransientMapItemsCounters(Text defenseCounter, Text attackCounter, Text buffCounter,
                                                          ISharedLogic logic, IDataCenter dataCenter)
        {
            // The localized pattern is read once and reused. It receives the current count as
            // argument 0 and the limit as argument 1.
            var patternString = (string)"current_max_format".Localize();

            SetupTransientMapItemsCounter(MarketType.GuerillaDefense, defenseCounter, logic, dataCenter, patternString);
            SetupTransientMapItemsCounter(MarketType.GuerillaSupport, attackCounter, logic, dataCenter, patternString);
            SetupTransientMapItemsCounter(MarketType.GuerillaTemporaryBuff, buffCounter, logic, dataCenter,
                                          patternString);
        }

        private static void SetupTransientMapItemsCounter(MarketType type, Text text, ISharedLogic logic,
                                                          IDataCenter dataCenter, string pattern)
        {
            var marketType = type.ToString();

            int currentMax = logic.Queries.GetMarketTypeLimit(marketType);
            int currentCount = dataCenter.MapModel.GetMapItemsCountByMarketType(marketType);

            text.text = string.Format(pattern, currentCount, currentMax);
        }

        public static string GetTooltipValueStringWithDelta(int valueNext, int valueCurrent)
        {
            int deltaValue = valueNext - valueCurrent;
            if (deltaValue == 0)
                return valueCurrent.ToString();
            // Example: next 7 and current 10 give a delta of -3, which passes 10, "-" and 3. A
            // zero delta shows only the current value.
            return "tooltip_value_string_with_delta".Localize(valueCurrent, deltaValue >= 0 ? "+" : "-", Math.Abs(deltaValue));
        }

        public static string StripSurrogateSymbols(string input)
        {
            // \p{Cs} matches UTF-16 surrogate code units, so characters outside the Basic
            // Multilingual Plane, such as many emoji, are removed entirely.
            return Regex.Replace(input, @"\p{Cs}", string.Empty);
        }

        public static double GetRandomTime(double timeA, double timeB)
        {
            // Seeded from the current millisecond, so calls made in the same millisecond return
            // the same value.
            double doubleValue = new System.Random(DateTime.Now.Millisecond).NextDouble();

            var minTime = Math.Min(timeA, timeB);
            var maxTime = Math.Max(timeA, timeB);
            
            // Argument order does not matter: 5 and 2 give a value in [2, 5).
            var randomTimeValue = minTime + (maxTime - minTime) * doubleValue;

            return randomTimeValue;
        }

        public static double GetRandomTime(double timeA, double timeB, double minTime)
        {
            // Both ends are raised to at least minTime first, so (1, 4, 2) picks between 2 and 4.
            var originalTimeA = Math.Max(timeA, minTime);
            var originalTimeB = Math.Max(timeB, minTime);
            return GetRandomTime(originalTimeA, originalTimeB);
        }

        public static void SetClanWarStageEndTimer(ISharedLogic logic, TimeProgressBar remainingTimeProgress, string format)
        {
            if (logic.Clan == null || logic.Clan.war == null)
                return;

            // Time left in the current stage: the stage end minus now.
            var duration = logic.Clan.war.stage.endTime - logic.TimeProvider.GetTime();

            var stageType = logic.Clan.war.stage;
            long durationMillis = (long) logic.Defs.clanWar.stageDurations[stageType.id];

            remainingTimeProgress.gameObject.SetActive(true);
            remainingTimeProgress.SetFormat(format.Localize());
            // The bar gets the full stage length and the part already elapsed. With 60000 total
            // and 15000 left, it starts at 45000.
            remainingTimeProgress.StartTick(durationMillis, durationMillis - (long) duration);
        }

        public static Dictionary<string, string> ParseURI(string uri)
        {
            Dictionary<string, string> query_pairs = new Dictionary<string, string>();

            try
            {
                string rest = (uri.Contains("://")) ? uri.Substring((uri.IndexOf("://") + 3)) : uri;

                // Get query_string minus post-# anchor
                string query_string = rest.Substring((rest.IndexOf('?') + 1)).Split('#')[0];

                // Split query_string into array of key=value
                string[] key_value_pairs = query_string.Split('&');

                // Iterate over key=value array and populate return with key/value pairs
                foreach (string key_value_pair in key_value_pairs)
                {
                    string[] key_value = key_value_pair.Split('=');
                    // A key without '=' maps to an empty string. A null uri yields an empty result.
                    // Later duplicate keys overwrite earlier ones.
                    query_pairs[key_value[0].RemoveSpecialCharacters()] = key_value.Length > 1 ?
                        key_value[1].RemoveSpecialCharacters() : string.Empty;
                }
            }
            catch (Exception)
            {

            }

            // On any exception, the pairs parsed so far are returned.
            return query_pairs;
        }

        public static Dictionary<string, string> ParseDeeplink(string uri, out string address)
        {
            // Assigned first so the address is empty when parsing throws, for example on a null
            // uri.
            address = string.Empty;

            Dictionary<string, string> query_pairs = new Dictionary<string, string>();

            try
            {
                string rest = (uri.Contains("://")) ? uri.Substring((uri.IndexOf("://") + 3)) : uri;

                // Get query_string minus post-# anchor
                string fullAddress = rest.Split('#')[0];
                var uriParts = fullAddress.Split(new char[] { '?' });
                address = uriParts[0];
                
                if (uriParts.Length == 1)
                {
                    // No '?' means no query, so only the address is set.
                    return query_pairs;
                }

                string query_string = uriParts[1];

                // Split query_string into array of key=value
                string[] key_value_pairs = query_string.Split('&');

                // Iterate over key=value array and populate return with key/value pairs
                foreach (string key_value_pair in key_value_pairs)
                {
                    string[] key_value = key_value_pair.Split('=');
                    // A key without '=' maps to an empty string, and a later duplicate key
                    // overwrites an earlier one.
                    query_pairs[key_value[0].RemoveSpecialCharacters()] = key_value.Length > 1 ? 
                        key_value[1].RemoveSpecialCharacters() : string.Empty;
                }    
            }
            catch (Exception)
            {

            }

            return query_pairs;
        }

        /// <summary>
        /// The first count characters of the string, or the whole string when it is shorter.
        /// </summary>
        public static string TakeFirst(this string str, int count)
        {
            return str.Length <= count ? str : str.Substring(0, count);
        }

        public static string RemoveSpecialCharacters(this string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                // Keeps only ASCII letters, digits, '.' and '_', so "a-b c%" becomes "abc".
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
