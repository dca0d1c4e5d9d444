// Stand-in of the Unity engine: PlayerPrefs, the player's key-value store, kept in the file PlayerPrefs.txt under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>Every change is written through to the file, so what is set survives the process.</summary>
	public static class PlayerPrefs
	{
		private static readonly object _lock = new object();
		private static Dictionary<string, object> _values;
		private static string _loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static bool HasKey(string key)
		{
			lock (_lock)
				return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (_lock)
				if (Values.Remove(key))
					Write();
		}

		public static void Save()
		{
			lock (_lock)
				Write();
		}

		private static T Get<T>(string key, T defaultValue)
		{
			lock (_lock)
			{
				object value;
				return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
			}
		}

		private static void Set(string key, object value)
		{
			lock (_lock)
			{
				Values[key] = value;
				Write();
			}
		}

		/// <summary>The values of the current persistentDataPath (read again when the setting points elsewhere).</summary>
		private static Dictionary<string, object> Values
		{
			get
			{
				var path = FilePath;
				if (_values == null || _loadedFrom != path)
				{
					_values = Read(path);
					_loadedFrom = path;
				}
				return _values;
			}
		}

		private static Dictionary<string, object> Read(string path)
		{
			var values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return values;
			foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
			{
				var parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				var key = Unescape(parts[1]);
				var text = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i":
						values[key] = int.Parse(text, CultureInfo.InvariantCulture);
						break;
					case "f":
						values[key] = float.Parse(text, CultureInfo.InvariantCulture);
						break;
					default:
						values[key] = text;
						break;
				}
			}
			return values;
		}

		private static void Write()
		{
			var sb = new StringBuilder();
			foreach (var pair in Values)
			{
				var kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				var text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			var tmp = _loadedFrom + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			if (File.Exists(_loadedFrom))
				File.Delete(_loadedFrom);
			File.Move(tmp, _loadedFrom);
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (var i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					sb.Append(s[i]);
					continue;
				}
				var c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
