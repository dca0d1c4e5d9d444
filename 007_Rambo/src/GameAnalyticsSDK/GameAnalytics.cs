/*
 * Two platform enums: GAPlatform counts None as zero; GAPlatformSignUp starts at iOS.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None = 0,
        iOS = 1,
        Android = 2,
    }

    public enum GAPlatformSignUp
    {
        iOS,
        Android,
    }
}
