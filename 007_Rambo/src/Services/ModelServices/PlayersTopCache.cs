/*
 * Persists a leaderboard's hash and its ordered list of ids in PlayerPrefs, under "<key>.Hash" and
 * "<key>.Top". Values are kept in memory after the first read, and setters write and save
 * immediately.
 */
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Services.ModelServices
{
    public class PlayersTopCache
    {
        private readonly string _prefsKey;
        private string _hash;
        private List<string> _top;

        public PlayersTopCache(string prefsKey)
        {
            _prefsKey = prefsKey;
        }

        private string HashKey
        {
            get { return string.Format("{0}.Hash", _prefsKey); }
        }

        private string TopKey
        {
            get { return string.Format("{0}.Top", _prefsKey); }
        }

        public string Hash
        {
            // A missing hash reads as an empty string. That value is not null, so it is cached and
            // not read again.
            get { return _hash ?? (_hash = GetString(HashKey)); }
            set { SetString(HashKey, _hash = value); }
        }

        public List<string> Top
        {
            // Null when nothing is stored. A null result is not cached, so each get reads
            // PlayerPrefs again until a list is set.
            get { return _top ?? (_top = GetList(TopKey)); }
            set { SetList(TopKey, _top = value); }
        }

        private static string GetString(string key)
        {
            return PlayerPrefs.GetString(key, string.Empty);
        }

        private static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The list is stored as a JSON string array.
        /// </summary>
        private static List<string> GetList(string key)
        {
            var json = PlayerPrefs.GetString(key, string.Empty);
            return string.IsNullOrEmpty(json)
                ? null
                : JsonReader.Deserialize<string[]>(json).ToList();
        }

        private static void SetList(string key, List<string> value)
        {
            SetString(key, JsonWriter.Serialize(value));
        }

        /// <summary>
        /// Deletes the stored keys but not the in-memory fields, so an instance used after Clear
        /// can still return old values. PlayersTop discards its instance after calling it.
        /// </summary>
        public void Clear()
        {
            PlayerPrefs.DeleteKey(HashKey);
            PlayerPrefs.DeleteKey(TopKey);
            PlayerPrefs.Save();
        }
    }
}
