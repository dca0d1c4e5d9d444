using System.Collections.Generic;

namespace Elravan.Social
{
    /// <summary>
    /// The set of social providers a game's auth factory makes, one for each platform.
    /// </summary>
    public interface ISocialProviders
    {
        Dictionary<SocialPlatform, ISocialProvider> Providers { get; }
    }
}
