using Elravan.Auth;
using Elravan.Social;
using Rambo.Server;

namespace Rambo.Auth
{
    /// <summary>
    /// One side of a link conflict: the account, its player info (null for a progress not yet
    /// made) and the platform it is known by. Two records are equal when they name the same user.
    /// </summary>
    public class ConflictResolverPlayerData
    {
        private static readonly SocialPlatform[] SocialPlatforms =
        {
            SocialPlatform.Facebook, SocialPlatform.Google, SocialPlatform.GameCenter, SocialPlatform.Apple
        };

        public ConflictResolverPlayerData()
        {
        }

        /// <summary>
        /// The platform is the first social platform the account is linked to, else the device.
        /// </summary>
        public ConflictResolverPlayerData(AuthData authData, PrivateInfoResult infoData)
        {
            AuthData = authData;
            InfoData = infoData;
            Platform = SocialPlatform.ODIN;
            foreach (var platform in SocialPlatforms)
            {
                if (authData.HasLink(platform))
                {
                    Platform = platform;
                    break;
                }
            }
        }

        public AuthData AuthData { get; private set; }
        public PrivateInfoResult InfoData { get; private set; }
        public SocialPlatform Platform { get; private set; }

        private string UserId
        {
            get { return AuthData != null ? AuthData.UserId : null; }
        }

        public override bool Equals(object obj)
        {
            var other = obj as ConflictResolverPlayerData;
            return other != null && other.UserId == UserId;
        }

        public override int GetHashCode()
        {
            return UserId != null ? UserId.GetHashCode() : 0;
        }
    }
}
