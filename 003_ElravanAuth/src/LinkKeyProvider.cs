/*
 * Produces the key that proves a link. For ODIN links it is an MD5 hash of the link id joined to a
 * fixed salt, computed locally. For other platforms it is an access token fetched from the social
 * manager.
 */
using System;
using JsonFx.Json;
using Elravan.Social;
using Elravan.Utils;

namespace Elravan.Auth
{
    public class LinkKeyProvider
    {
        private readonly ISocialManager _socialManager;

        public LinkKeyProvider(ISocialManager socialManager)
        {
            _socialManager = socialManager;
        }

        public void GetLinkKey(LinkData linkData, Action<object> onLinkKeyReceived)
        {
            if (linkData.IsODIN())
            {
                object linkKey = Md5.GetHash(linkData.LinkId + "<ODIN_LINK_SALT_PLACEHOLDER>");
                // This callback runs synchronously, before GetLinkKey returns.
                onLinkKeyReceived(linkKey);
            }
            else
            {
                _socialManager.GetAccessToken(linkData.LinkCode, onLinkKeyReceived);
            }
        }
    }
}
