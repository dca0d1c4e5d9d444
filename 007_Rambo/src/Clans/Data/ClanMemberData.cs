/*
 * Holds one clan member's display data: player data, rank, chest points, and whether the member
 * sits out clan wars or headhunting. The skip-wars state is parsed from its name and defaults to
 * Participate when absent. GetNextSkipWarsState works out the state a member moves to when the
 * option is toggled. Members sort by role rank and then by rating.
 */
using Elravan.Common;
using Rambo.Clan;
using Rambo.Social;
using Rambo.Extension;
using lanvetor.rambo.clanData;
using System;

namespace Rambo.Clans.Data
{
    public class ClanMemberData : IComparable<ClanMemberData>
    {
        public PlayerGameData PlayerData { get; private set; }
        public int Place { get; set; }
        public ClanMemberRole Role { get; private set; }
        public int ClanChestPoints { get; set; }
        public SkipWarsState SkipClanWarsState { get; private set; }
        public bool SkipHeadhunting { get; private set; }

        /// <summary>
        /// The Next variants are chosen only while the clan has a war.
        /// </summary>
        public enum SkipWarsState
        {
            Skip = 0,
            SkipNext = 1,
            Participate = 2,
            ParticipateNext = 3,
        }

        public static SkipWarsState ParseSkipWarsState(string skipWarsState)
        {
		    if (!String.IsNullOrEmpty(skipWarsState))
		    {
			    // This parse is case-sensitive and throws on an unknown name.
			    return (SkipWarsState)Enum.Parse(typeof(SkipWarsState), skipWarsState);
		    }

            return SkipWarsState.Participate;
        }

        public static SkipWarsState GetNextSkipWarsState(ClanData clan, TimeProvider timeProvider, string memberId, bool value)
        {
            // The indexer requires memberId to be among the clan's members.
            var member = clan.members[memberId];
            var warExist = false;
            if (clan.war != null)
            {
                warExist = true;
            }

            SkipWarsState skipWarsState;

            // A true value asks to skip. During a war the result is SkipNext, unless the member is
            // already ParticipateNext, which goes straight to Skip. For example, Participate
            // becomes SkipNext and ParticipateNext becomes Skip. Without a war the result is Skip.
            if (value)
            {
                if (warExist && ParseSkipWarsState(member.skipWarsState) != SkipWarsState.ParticipateNext)
                {
                    skipWarsState = SkipWarsState.SkipNext;
                }
                else
                {
                    skipWarsState = SkipWarsState.Skip;
                }
            }
            else
            {
                // Mirror case: during a war, SkipNext goes back to Participate and any other state
                // goes to ParticipateNext. Without a war the result is Participate.
                if (warExist && ParseSkipWarsState(member.skipWarsState) != SkipWarsState.SkipNext)
                {
                    skipWarsState = SkipWarsState.ParticipateNext;
                }
                else
                {
                    skipWarsState = SkipWarsState.Participate;
                }
            }

            return skipWarsState;
        }

        public ClanMemberData(PlayerGameData playerData, ClanMemberRole role, string skipClanWars = null, bool skipHeadhunting = false)
	    {
	        SkipClanWarsState = ParseSkipWarsState(skipClanWars);
		    SkipHeadhunting = skipHeadhunting;
	        PlayerData = playerData;
	        Role = role;
	    }

        public int CompareTo(ClanMemberData other)
        {
            // Role decides first, with a higher rank comparing as greater. Equal roles compare by
            // rating, so an ascending sort lists lower ranks and then lower ratings first.
            var comparisionResult = Role.CompareTo(other.Role);
            return comparisionResult != 0 ? comparisionResult : PlayerData.Rating.CompareTo(other.PlayerData.Rating);
        }

        public override string ToString()
        {
            return $"\t{PlayerData.Name}\n\t{PlayerData.PictureUrl}\n\tExp:{PlayerData.Experience}\n\tRating: {PlayerData.Rating}\n\tRole: {Role}";
        }
    }
}
