using System.Collections.Generic;
using Elravan.Auth;
using UnityEngine;

namespace Elravan.Social
{
    /// <summary>
    /// The auth factory of this build (Android): Google Play Games and Facebook as the social
    /// providers, with the auth config of the Android build.
    /// </summary>
    public static class AuthFactoryCreator
    {
        public static IAuthFactory Create()
        {
            return new AndroidAuthFactory();
        }

        private class AndroidAuthFactory : IAuthFactory, ISocialProviders
        {
            private static ISocialProvider _google;
            private static ISocialProvider _facebook;

            public AuthConfig CreateAuthConfig()
            {
                return new AndroidAuthManager();
            }

            public ISocialProviders CreateSocialProviders()
            {
                return this;
            }

            public HashSet<SocialPlatform> CreateSocialPlatforms()
            {
                return new HashSet<SocialPlatform>(Providers.Keys);
            }

            /// <summary>
            /// Each provider is made once; the Google one lives on a GameObject of its own.
            /// </summary>
            public Dictionary<SocialPlatform, ISocialProvider> Providers
            {
                get
                {
                    if (_google == null || (_google as Object) == null)
                    {
                        var gameObject = new GameObject("GoogleServicesProvider");
                        Object.DontDestroyOnLoad(gameObject);
                        _google = gameObject.AddComponent<GoogleServicesProvider>();
                    }

                    if (_facebook == null)
                    {
                        _facebook = new FacebookProvider();
                    }

                    return new Dictionary<SocialPlatform, ISocialProvider> { { SocialPlatform.Google, _google }, { SocialPlatform.Facebook, _facebook } };
                }
            }
        }
    }
}
