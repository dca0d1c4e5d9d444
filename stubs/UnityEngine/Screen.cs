// Stand-in of the Unity engine: Screen, Input, SystemInfo, QualitySettings and TouchScreenKeyboard of a headless device (sizes and ids from settings; no input arrives but a tap the host makes, HeadlessPlayer.Tap).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	/// <summary>Settings: UNITY_SCREEN_WIDTH and UNITY_SCREEN_HEIGHT (default 1920 x 1080).</summary>
	public static class Screen
	{
		public static int width { get { return Int("UNITY_SCREEN_WIDTH", 1920); } }
		public static int height { get { return Int("UNITY_SCREEN_HEIGHT", 1080); } }

		internal static int Int(string setting, int fallback)
		{
			int value;
			return int.TryParse(Application.Setting(setting, ""), out value) ? value : fallback;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	/// <summary>
	/// No one touches a headless device: no touch or button is down but on the frame of a tap the host makes
	/// (HeadlessPlayer.Tap), when the first mouse button goes down and up and one touch is at the tap's position.
	/// </summary>
	public static class Input
	{
		internal static Vector2? _tap;

		public static Vector3 mousePosition { get { return _tap ?? Vector2.zero; } }
		public static int touchCount { get { return _tap != null ? 1 : 0; } }
		public static Touch[] touches { get { return _tap != null ? new[] { new Touch { position = _tap.Value } } : new Touch[0]; } }

		public static bool GetMouseButton(int button) { return button == 0 && _tap != null; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _tap != null; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _tap != null; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>Settings: UNITY_DEVICE_ID (deviceUniqueIdentifier; default a hash of the machine and user names), UNITY_DEVICE_MODEL.</summary>
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				var configured = Application.Setting("UNITY_DEVICE_ID", "");
				if (configured.Length > 0)
					return configured;
				using (var sha = SHA1.Create())
				{
					var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					var sb = new StringBuilder();
					foreach (var b in hash)
						sb.Append(b.ToString("x2"));
					return sb.ToString();
				}
			}
		}

		public static string deviceModel { get { return Application.Setting("UNITY_DEVICE_MODEL", "Headless Android Device"); } }
		public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
		public static int systemMemorySize { get { return 4096; } }
	}

	/// <summary>Setting: UNITY_QUALITY_LEVEL (default 0, the lowest).</summary>
	public static class QualitySettings
	{
		public static int GetQualityLevel()
		{
			return Screen.Int("UNITY_QUALITY_LEVEL", 0);
		}
	}

	/// <summary>The on-screen keyboard never shows on a headless device.</summary>
	public class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }
	}
}
