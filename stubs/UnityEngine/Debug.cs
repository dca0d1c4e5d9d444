// Stand-in of the Unity engine: Debug, the engine log (to the console and to Application.logMessageReceived).
using System;
using System.Diagnostics;

namespace UnityEngine
{
	/// <summary>Setting: UNITY_DEBUG_BUILD=1 makes isDebugBuild true.</summary>
	public static class Debug
	{
		private static readonly object _lock = new object();

		public static bool isDebugBuild
		{
			get { return Application.Setting("UNITY_DEBUG_BUILD", "0") == "1"; }
		}

		public static bool developerConsoleVisible { get; set; }

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogAssertion(object message) { Write(LogType.Assert, message); }

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			if (exception == null)
				return;
			Emit(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.ToString());
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				Write(LogType.Assert, "Assertion failed");
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
				Write(LogType.Assert, message);
		}

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }

		private static void Write(LogType type, object message)
		{
			var text = message == null ? "Null" : message.ToString();
			var trace = type == LogType.Log || type == LogType.Warning ? "" : new StackTrace(2, false).ToString();
			Emit(type, text, trace);
		}

		private static void Emit(LogType type, string condition, string stackTrace)
		{
			lock (_lock)
			{
				var line = type == LogType.Log ? condition : type + ": " + condition;
				if (type == LogType.Exception)
					Console.WriteLine(line + Environment.NewLine + stackTrace);
				else
					Console.WriteLine(line);
			}
			Application.RaiseLog(condition, stackTrace, type);
		}
	}
}
