/*
 * JSON shapes for player data, mapped by JsonFx through the JsonName keys. PlayerInfoBase holds
 * the name, experience and links. PlayerInfoResult adds rating, league, clan and tournament
 * values, plus per-event scores.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Rambo.Server
{
    public class PlayerInfoBase
    {
        [ JsonName( "name" ) ]
        public string Name { get; set; }

        [ JsonName( "xp" ) ]
        public int Experience { get; set; }

        [JsonName("links")]
        public Dictionary<string, string> Links { get; set; }
    }

    public class PlayerInfoResult : PlayerInfoBase
    {
        [ JsonName( "rating" ) ]
        public int Rating { get; set; }

        [JsonName("mapId")]
        public string MapId { get; set; }

        [ JsonName( "league" ) ]
        public int League { get; set; }

        [ JsonName( "clanDonateExp" ) ]
        public int ClanDonateExp { get; set; }

        [ JsonName( "clanName" ) ]
        public string ClanName { get; set; }

        [JsonName( "clanLogo" )]
        public int ClanLogo { get; set; }

        [ JsonName( "tournamentScore" )]
        public int TournamentScore { get; set; }

        /// <summary>
        /// Event entries are keyed by the strings the JSON object uses. Each holds the points and
        /// the time those points last changed, read as a double.
        /// </summary>
        [JsonName( "events" )]
        public Dictionary<string, Event> Events { get; set; }

        public class Event
        {
            [ JsonName( "points" ) ]
            public int Score { get; set; }

            [ JsonName( "pointsChangeTime" ) ]
            public double ScoreChangeTime { get; set; }
        }
    }
}
