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

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }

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

		private static void Write(LogType type, object message)
		{
			var text = message == null ? "Null" : message.ToString();
			// In this stub Log and Warning entries get an empty stack trace, while Unity's default
			// log settings give them a script stack trace as well.
			var trace = type == LogType.Log || type == LogType.Warning ? "" : new StackTrace(2, false).ToString();
			Emit(type, text, trace);
		}

		private static void Emit(LogType type, string condition, string stackTrace)
		{
			lock (_lock)
			{
				if (type == LogType.Log)
					Console.WriteLine(condition);
				else
					Console.WriteLine(type + ": " + (type == LogType.Exception ? stackTrace : condition));
			}
			Application.RaiseLog(condition, stackTrace, type);
		}
	}
}
