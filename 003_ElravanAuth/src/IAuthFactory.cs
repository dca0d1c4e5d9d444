/*
 * Supplies the auth configuration, the social provider set and the social platform set that auth
 * components are built from.
 */
using System.Collections.Generic;
using Elravan.Social;

namespace Elravan.Auth
{
    /// <summary>
    /// Provides methods for creation of auth-related componenst.
    /// </summary>
    public interface IAuthFactory
    {
        AuthConfig CreateAuthConfig();
        ISocialProviders CreateSocialProviders();
        HashSet<SocialPlatform> CreateSocialPlatforms();
    }
}
