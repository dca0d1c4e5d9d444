using UnityEngine;

namespace Elravan.Common
{
    /// <summary>
    /// PlayerPrefs with bools (stored as 1 and 0) and an optional save to disk right after the
    /// write.
    /// </summary>
    public static class PlayerPrefsExtended
    {
        public static void SetString(string key, string value, bool save = false)
        {
            PlayerPrefs.SetString(key, value);
            if (save)
                PlayerPrefs.Save();
        }

        public static void SetInt(string key, int value, bool save = false)
        {
            PlayerPrefs.SetInt(key, value);
            if (save)
                PlayerPrefs.Save();
        }

        public static void SetBool(string key, bool value, bool save = false)
        {
            SetInt(key, value ? 1 : 0, save);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }
    }
}
