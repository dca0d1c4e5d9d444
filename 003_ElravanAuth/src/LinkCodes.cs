/*
 * Maps each social platform to the short code string used for links on the server, and maps codes
 * back to platforms. An unknown platform falls back to the ODIN code, and an unknown code logs an
 * error and returns -1 cast to SocialPlatform.
 */
using System.Collections.Generic;
using System.Linq;

using Elravan.Log;
using Elravan.Social;

namespace Elravan.Auth
{
    internal static class LinkCodes
    {
        private const string ODIN = "ODIN";
        private static readonly Dictionary<SocialPlatform, string> _linkCodes = new Dictionary<SocialPlatform, string>
            {
                { SocialPlatform.ODIN, ODIN },
                { SocialPlatform.Facebook, "FB" },
                { SocialPlatform.GameCenter, "GC" },
                { SocialPlatform.Google, "GGS" },
                { SocialPlatform.Apple, "Apple" },
            };

        public static string Get(SocialPlatform platform)
        {
            if (_linkCodes.ContainsKey(platform))
            {
                return _linkCodes[platform];
            }

            // пока будем возвращать один в случае ошибки
            return ODIN;
        }

        public static SocialPlatform GetPlatform(string linkCode)
        {
            if (!_linkCodes.ContainsValue(linkCode))
            {
                Tracer.LogError("No platform for link code: " + linkCode, TagType.Error);
                return (SocialPlatform)(-1);
            }

            // Codes in the table are distinct, and ContainsValue above guarantees a match, so
            // First returns the single platform for this code.
            return _linkCodes.First(kvp => kvp.Value == linkCode).Key;
        }
    }
}
