/*
 * Value type pairing a platform with the account id on it. Equals and the == and != operators
 * compare both the platform and the id, and LinkCodeStr gives the platform's server code through
 * LinkCodes.
 */
using Elravan.Social;

namespace Elravan.Auth
{
    public struct LinkData
    {
        /// <summary>
        /// Chaining to this() initializes the struct, which C# requires before a struct constructor
        /// sets auto-properties.
        /// </summary>
        public LinkData(SocialPlatform linkCode, string linkId)
            : this()
        {
            LinkCode = linkCode;
            LinkId = linkId;
        }

        public SocialPlatform LinkCode { get; private set; }

        public string LinkId { get; private set; }

        /// <summary>
        /// Parses a server code string through LinkCodes.GetPlatform, so an unknown code yields the
        /// platform value -1 instead of throwing.
        /// </summary>
        public static LinkData Create(string linkCode, string linkId)
        {
            return new LinkData(LinkCodes.GetPlatform(linkCode), linkId);
        }

        public string LinkCodeStr
        {
            get { return LinkCodes.Get(LinkCode); }
        }

        public bool IsODIN()
        {
            return LinkCode == SocialPlatform.ODIN;
        }

        public override string ToString()
        {
            return string.Format("[LinkCode: {0}, LinkId: {1}]", LinkCode, LinkId);
        }

        public override bool Equals(object obj)
        {
            if (obj is LinkData)
            {
                LinkData other = (LinkData)obj;
                return LinkCode == other.LinkCode && LinkId == other.LinkId;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(LinkData d1, LinkData d2)
        {
            return d1.LinkCode == d2.LinkCode && d1.LinkId == d2.LinkId;
        }

        public static bool operator !=(LinkData d1, LinkData d2)
        {
            return d1.LinkCode != d2.LinkCode || d1.LinkId != d2.LinkId;
        }
    }
}
