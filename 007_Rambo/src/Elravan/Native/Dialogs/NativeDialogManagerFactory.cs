namespace Elravan.Native.Dialogs
{
    /// <summary>
    /// Makes the native dialog manager of the platform the client is built for.
    /// </summary>
    public static class NativeDialogManagerFactory
    {
        public static INativeDialogManager Create()
        {
            return new AndroidNativeDialogManager();
        }
    }
}
