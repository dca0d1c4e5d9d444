// Stand-in of the Unity engine: Application (an Android player; persistentDataPath, identifier and version from settings; OpenURL and Quit logged).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	/// <summary>
	/// Settings (environment variables): UNITY_PERSISTENT_DATA_PATH (default: a folder "unity-persistent" in the
	/// temp folder), UNITY_APP_IDENTIFIER, UNITY_APP_VERSION, UNITY_SYSTEM_LANGUAGE (a SystemLanguage name).
	/// </summary>
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string identifier { get { return Setting("UNITY_APP_IDENTIFIER", "com.example.client"); } }
		public static string version { get { return Setting("UNITY_APP_VERSION", "1.0.0"); } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(Setting("UNITY_SYSTEM_LANGUAGE", "English"), true, out language) ? language : SystemLanguage.English;
			}
		}

		/// <summary>The folder the player may write to (created on first use).</summary>
		public static string persistentDataPath
		{
			get
			{
				var path = Setting("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "unity-persistent"));
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The player opens no browser: the URL is logged.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		/// <summary>Logged; the host's frame loop ends the player at the end of the frame (HeadlessPlayer.QuitRequested).</summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			HeadlessPlayer.QuitRequested = true;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			var handler = logMessageReceived;
			if (handler != null)
				handler(condition, stackTrace, type);
		}

		internal static string Setting(string name, string fallback)
		{
			var value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}
	}
}
