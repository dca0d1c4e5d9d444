/*
 * Forwards log messages to a Java logger class on Android through a static handle created on first
 * use of this class.
 */
using UnityEngine;

namespace Rambo.Common
{
    public class AndroidLogger
    {
        static AndroidJavaClass cls_Logger = new AndroidJavaClass("com.elravan.common.Logger");

        public AndroidLogger ()
	    {

	    }

        public static void LogMessage(string tag, string message, LogType type)
        {
            // Level codes: 2 for warnings, 3 for errors and 1 for every other type. The message is
            // passed before the tag.
            var l = 1;
            if (type == LogType.Warning) l = 2;
            if (type == LogType.Error) l = 3;
            cls_Logger.CallStatic("LogMessage", message, tag, l);
        }
    }
}
