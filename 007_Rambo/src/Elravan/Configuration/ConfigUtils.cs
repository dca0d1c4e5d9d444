namespace Elravan.Configuration
{
    /// <summary>
    /// Where the configs are among the engine's resources.
    /// </summary>
    public static class ConfigUtils
    {
        public static string GetMainConfigResourcePath()
        {
            return "Config/config";
        }

        /// <summary>
        /// The config of the platform this build is for, applied over the main one when present.
        /// </summary>
        public static string GetPlatformDependentConfigResourcePath()
        {
#if UNITY_ANDROID
            return "Config/config_android";
#else
            return "Config/config_ios";
#endif
        }
    }
}
