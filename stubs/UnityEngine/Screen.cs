// Stand-in of the Unity engine: Screen, Input, SystemInfo, QualitySettings and TouchScreenKeyboard of a headless device (sizes and ids from settings; no input arrives).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5,
		Landscape = 3
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	/// <summary>Settings: UNITY_SCREEN_WIDTH and UNITY_SCREEN_HEIGHT (default 1920 x 1080), UNITY_SCREEN_DPI (default 320).</summary>
	public static class Screen
	{
		public static int width { get { return Int("UNITY_SCREEN_WIDTH", 1920); } }
		public static int height { get { return Int("UNITY_SCREEN_HEIGHT", 1080); } }
		public static float dpi { get { return Int("UNITY_SCREEN_DPI", 320); } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; } = true;
		public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
		}

		internal static int Int(string setting, int fallback)
		{
			int value;
			return int.TryParse(Application.Setting(setting, ""), out value) ? value : fallback;
		}
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>No one touches a headless device: no touch, key or button is ever down.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static bool anyKey { get { return false; } }
		public static bool anyKeyDown { get { return false; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported { get { return true; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKey(string name) { return false; }
		public static bool GetKeyDown(string name) { return false; }
		public static bool GetKeyUp(string name) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum DeviceType
	{
		Unknown = 0,
		Handheld = 1,
		Console = 2,
		Desktop = 3
	}

	/// <summary>Settings: UNITY_DEVICE_ID (deviceUniqueIdentifier; default a hash of the machine name), UNITY_DEVICE_MODEL.</summary>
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
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static string graphicsDeviceName { get { return "Headless"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return "ARM64"; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsVibration { get { return false; } }
	}

	/// <summary>Setting: UNITY_QUALITY_LEVEL (default 0, the lowest).</summary>
	public static class QualitySettings
	{
		private static int? _level;

		public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }
		public static int vSyncCount { get; set; }
		public static int antiAliasing { get; set; }
		public static int pixelLightCount { get; set; }

		public static int GetQualityLevel()
		{
			return _level ?? Screen.Int("UNITY_QUALITY_LEVEL", 0);
		}

		public static void SetQualityLevel(int index)
		{
			_level = index;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			_level = index;
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7
	}

	/// <summary>The on-screen keyboard never shows on a headless device.</summary>
	public class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }
		public static bool isSupported { get { return false; } }
		public static bool hideInput { get; set; }

		public string text { get; set; } = "";
		public bool active { get; set; }
		public bool done { get { return true; } }

		public static TouchScreenKeyboard Open(string text)
		{
			return new TouchScreenKeyboard { text = text };
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return new TouchScreenKeyboard { text = text };
		}
	}
}
