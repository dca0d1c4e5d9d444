using System.Collections.Generic;
using Elravan.Auth;
using UnityEngine;

namespace Elravan.Social
{
    /// <summary>
    /// The auth factory of this build (Android): Google Play Games as the one social provider,
    /// with the auth config of the Android build.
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
            /// The Google provider lives on a GameObject of its own, made once.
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

                    return new Dictionary<SocialPlatform, ISocialProvider> { { SocialPlatform.Google, _google } };
                }
            }
        }
    }
}
