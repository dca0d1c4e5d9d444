using System;
using UnityEngine;

namespace Elravan.Log
{
    /// <summary>
    /// Framework log front end: each line goes to the engine's log with its tag in front, e.g.
    /// "[Server] Sending batch (2)".
    /// </summary>
    public static class Tracer
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void Log(object message, TagType tag)
        {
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

        public static void LogException(Exception exception, TagType tag)
        {
            Debug.LogError(Format(exception, tag));
        }

        private static string Format(object message, TagType tag)
        {
            return "[" + tag + "] " + message;
        }
    }
}
