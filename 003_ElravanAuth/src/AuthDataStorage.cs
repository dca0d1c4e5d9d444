/*
 * Persists a single AuthData as JSON in PlayerPrefs under one key and keeps the last loaded or
 * saved instance in memory. The constructor loads and deserializes it once. Save writes both the
 * prefs and the cache and then raises AuthDataSaved, while Clear drops both. GetLastSession reads
 * only the cache and never re-reads prefs.
 */
using System;

using UnityEngine;

using Elravan.Log;

namespace Elravan.Auth
{
    public class AuthDataStorage
    {
        public event Action AuthDataSaved;

        private const string _prefsKey = "authData";

        private AuthData _cachedData;

        public AuthDataStorage()
        {
            // A missing key yields null, and an empty stored string is also treated as no session.
            string dataStr = PlayerPrefs.GetString(_prefsKey, null);

            if (!String.IsNullOrEmpty(dataStr))
            {
                try
                {
                    _cachedData = JsonFx.Json.JsonReader.Deserialize<AuthData>(dataStr);
                    Tracer.Log("Cached auth data:\n" + dataStr, TagType.Auth);
                }
                catch (Exception)
                {
                    // Unreadable data is deleted so the next launch starts without a cached
                    // session instead of failing on the same data again.
                    PlayerPrefs.DeleteKey(_prefsKey);
                    _cachedData = null;

                    Tracer.LogWarning("Error deserializing last session info. Deleted cached info", TagType.Auth);
                }
            }
        }

        public void Save(AuthData data)
        {
            if (data == null) throw new ArgumentNullException("data");

            string dataStr = null;

            try
            {
                dataStr = JsonFx.Json.JsonWriter.Serialize(data);
            }
            catch (Exception)
            {
                Tracer.LogWarning("Error serializing last session info", TagType.Error);
            }

            PlayerPrefs.SetString(_prefsKey, dataStr);
            PlayerPrefs.Save();

            _cachedData = data;

            Tracer.Log("AuthData saved to cache: " + dataStr, TagType.Auth);

            if (AuthDataSaved != null) AuthDataSaved();
        }

        public AuthData GetLastSession()
        {
            return _cachedData;
        }

        public void Clear()
        {
            _cachedData = null;

            PlayerPrefs.DeleteKey(_prefsKey);
        }
    }
}
