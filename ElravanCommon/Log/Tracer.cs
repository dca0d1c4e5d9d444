using System;
using UnityEngine;

namespace Elravan.Log
{
    /// <summary>
    /// Framework log front end: each line goes to the engine's log with its tag in front, e.g.
    /// "[Server] Sending batch (2)". In urgent mode only warnings and errors are written.
    /// </summary>
    public static class Tracer
    {
        private static bool _urgentMode;

        public static void SetUrgentMode(bool urgentMode)
        {
            _urgentMode = urgentMode;
        }

        public static void Log(object message)
        {
            if (!_urgentMode)
                Debug.Log(message);
        }

        public static void Log(object message, TagType tag)
        {
            if (!_urgentMode)
                Debug.Log(Format(message, tag));
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogWarning(object message, TagType tag)
        {
            Debug.LogWarning(Format(message, tag));
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }

        public static void LogError(object message, TagType tag)
        {
            Debug.LogError(Format(message, tag));
        }

        /// <summary>
        /// The exception, or a message about one, logged as an error.
        /// </summary>
        public static void LogException(object exception, TagType tag)
        {
            Debug.LogError(Format(exception, tag));
        }

        private static string Format(object message, TagType tag)
        {
            return "[" + tag + "] " + message;
        }
    }
}
