/*
 * Holds a user's id and auth key, plus a map from each platform's link code string to the account
 * id on that platform. The map is created lazily by SetLink, and because the code string is the
 * key, each platform holds at most one link.
 */
using System.Collections.Generic;

using Elravan.Social;

namespace Elravan.Auth
{
	public class AuthData
	{
		public AuthData() {}

		public AuthData(string userId, string authKey)
		{
			AuthKey = authKey;
			UserId = userId;
		}

		public string AuthKey { get; private set; }

		public string UserId { get; private set; }

        public Dictionary<string, string> Links { get; private set; }

        public void SetLink(LinkData linkData)
        {
            if (Links == null)
            {
                Links = new Dictionary<string, string>();
            }

            Links[linkData.LinkCodeStr] = linkData.LinkId;
        }

        public bool HasLink(SocialPlatform platform)
        {
            // Only the code string of a throwaway LinkData is needed, so its id is passed as null.
            string code = new LinkData(platform, null).LinkCodeStr;

            if (Links == null) return false;

            if (!Links.ContainsKey(code)) return false;

            return true;
        }

        public string GetLink(SocialPlatform platform)
        {
            // Returns null both when no link exists and when the stored id is itself null.
            if (!HasLink(platform)) return null;

            string code = new LinkData(platform, null).LinkCodeStr;

            return Links[code];
        }

        public void ClearLinks()
        {
            Links = new Dictionary<string, string>();
        }

        public override string ToString()
        {
            return string.Format("[userId: {0}, authKey: {1}]", UserId, AuthKey);
        }
    }
}
