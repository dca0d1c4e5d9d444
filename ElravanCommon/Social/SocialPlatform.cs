namespace Elravan.Social
{
    /// <summary>
    /// Where an account can be signed in or linked. ODIN is the device's own id; Google is Google
    /// Play Games Services.
    /// </summary>
    public enum SocialPlatform
    {
        ODIN,
        Facebook,
        GameCenter,
        Google,
        Apple,
        OfflineProfile,
        Test
    }
}
