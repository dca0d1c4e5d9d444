using System;
using Elravan.Log;

namespace Elravan.Native.Dialogs
{
    /// <summary>
    /// Plain stand-in of the Android native dialogs: each dialog is logged and answered at once
    /// with its safe choice (ok, no, later).
    /// </summary>
    public class AndroidNativeDialogManager : INativeDialogManager
    {
        public void ShowOk(string title, string message, string buttonCaption, Action callback)
        {
            Log(title, message);
            if (callback != null)
                callback();
        }

        public void ShowYesNo(string title, string message, string yesCaption, string noCaption, Action<bool> callback)
        {
            Log(title, message);
            if (callback != null)
                callback(false);
        }

        public void ShowRateUs(string title, string message, string nowCaption, string laterCaption,
            string neverCaption, Action<RateUsResult> callback)
        {
            Log(title, message);
            if (callback != null)
                callback(RateUsResult.Later);
        }

        public void Dispose()
        {
        }

        private static void Log(string title, string message)
        {
            Tracer.Log(string.Format("Native dialog: {0}: {1}", title, message), TagType.Platform);
        }
    }
}
