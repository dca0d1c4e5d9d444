using System;
using Elravan.Log;

namespace Rambo.Tools
{
    /// <summary>
    /// Asks the player for an Android permission, with an explanation and a way to the app's
    /// settings, and reports the answer through PermissionRequestCallback. Plain: the device
    /// dialog is not shown; the request is logged and answered as granted.
    /// </summary>
    public static class PermissionsTool
    {
        public enum AndroidPermission
        {
            WRITE_EXTERNAL_STORAGE
        }

        /// <summary>
        /// True when the permission is granted.
        /// </summary>
        public static event Action<bool> PermissionRequestCallback;

        public static void GrantPermission(AndroidPermission permission, string title, string okButton,
            string explanation, string appName)
        {
            Tracer.Log("Permission " + permission + " requested: " + title, TagType.Platform);
            if (PermissionRequestCallback != null)
                PermissionRequestCallback(true);
        }
    }
}
