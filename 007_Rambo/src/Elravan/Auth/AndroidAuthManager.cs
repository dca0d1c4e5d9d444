/*
 * Fixes the Android sign-in choices for the auth configuration: Google is the primary platform,
 * with an offline profile and Facebook as secondary options.
 */
using System.Collections.Generic;
using UnityEngine;
using Elravan.Social;
using Object = UnityEngine.Object;

namespace Elravan.Auth
{
    public class AndroidAuthManager : AuthConfig
    {

        public AndroidAuthManager()
            : base()
        {
        }

        #region AuthManager implementation

        public override SocialPlatform PrimaryPlatform
        {
            get { return SocialPlatform.Google; }
        }

        public override List<SocialPlatform> SecondaryPlatforms
        {
            // A new list is built on every read, so a caller that edits it leaves later reads
            // unchanged.
            get { return new List<SocialPlatform>() { SocialPlatform.OfflineProfile, SocialPlatform.Facebook }; }
        }

        #endregion


    }


}
