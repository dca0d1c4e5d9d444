/*
 * Describes which social platforms take part in auth. There is one primary platform, which is
 * Facebook unless a subclass overrides it, and a list of secondary platforms that each subclass
 * supplies. The membership checks here route login events to the right handler.
 */
using System;
using System.Collections.Generic;

using Elravan.Server;
using Elravan.Social;

namespace Elravan.Auth
{
    public abstract class AuthConfig
    {
        public virtual SocialPlatform PrimaryPlatform
        {
            get
            {
                return SocialPlatform.Facebook;
            }
        }

        public abstract List<SocialPlatform> SecondaryPlatforms { get; }

        public bool IsPrimaryPlatform(SocialPlatform platform)
        {
            return PrimaryPlatform == platform;
        }

        public bool IsSecondaryPlatform(SocialPlatform platform)
        {
            return SecondaryPlatforms.Contains(platform);
        }

        /// <summary>
        /// This method is not virtual and returns true for every platform, so callers' linkability
        /// checks never filter anything out.
        /// </summary>
        public bool IsLinkable(SocialPlatform platform)
        {
            return true;
        }
    }
}
