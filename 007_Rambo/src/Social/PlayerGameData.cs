using System;
using System.Collections.Generic;
using Rambo.Server;
using lanvetor.rambo.clanData;
using lanvetor.rambo.gameData;

namespace Rambo.Social
{
    /// <summary>
    /// A player as the tops and clan lists show it: built from the server's player info, or from
    /// the own game data through Init. Levels are computed from experience by the converters the
    /// player info manager sets up.
    /// </summary>
    public class PlayerGameData : IComparable<PlayerGameData>
    {
        private static Func<int, int> _expToLevelConverter;
        private static Func<int, int> _clanDonateExpToLevelConverter;

        private Dictionary<string, PlayerInfoResult.Event> _events;
        private PlayerData _ownData;
        private string _eventId;
        private double _eventStartTime;

        public PlayerGameData()
        {
        }

        public PlayerGameData(string userId, PlayerInfoResult info)
        {
            UserId = userId;
            Name = info.Name;
            Experience = info.Experience;
            Rating = info.Rating;
            MapId = info.MapId;
            League = info.League;
            ClanDonateExp = info.ClanDonateExp;
            PlayerClanName = info.ClanName;
            PlayerClanLogo = info.ClanLogo;
            TournamentScore = info.TournamentScore;
            Links = info.Links;
            _events = info.Events;
        }

        public static void SetupLevelConverters(Func<int, int> expToLevelConverter, Func<int, int> clanDonateExpToLevelConverter)
        {
            _expToLevelConverter = expToLevelConverter;
            _clanDonateExpToLevelConverter = clanDonateExpToLevelConverter;
        }

        public string UserId { get; protected set; }
        public string Name { get; protected set; }
        public int Experience { get; protected set; }
        public int Rating { get; protected set; }
        public string MapId { get; protected set; }
        public int League { get; protected set; }
        public int ClanDonateExp { get; protected set; }
        public string PlayerClanName { get; protected set; }
        public int PlayerClanLogo { get; protected set; }
        public int TournamentScore { get; protected set; }
        public Dictionary<string, string> Links { get; protected set; }

        /// <summary>
        /// Places won (positive) or lost since the last top.
        /// </summary>
        public int TopPlacementChange { get; set; }

        /// <summary>
        /// The player was not in the last top.
        /// </summary>
        public bool NewInTop { get; set; }

        /// <summary>
        /// The points of the event chosen by SetEventParameters.
        /// </summary>
        public int EventScore { get; private set; }

        /// <summary>
        /// Zero-based; 0 until the converters are set up.
        /// </summary>
        public int Level
        {
            get { return _expToLevelConverter != null ? _expToLevelConverter(Experience) : 0; }
        }

        public int ClanDonateLevel
        {
            get { return _clanDonateExpToLevelConverter != null ? _clanDonateExpToLevelConverter(ClanDonateExp) : 0; }
        }

        /// <summary>
        /// Only players with a Facebook link have a picture.
        /// </summary>
        public string PictureUrl
        {
            get
            {
                return Links != null && Links.ContainsKey("FB")
                    ? string.Format("https://graph.facebook.com/{0}/picture?width=64&height=64", Links["FB"])
                    : null;
            }
        }

        /// <summary>
        /// By rating, then by name in ordinal order; sorting with it puts the lowest first.
        /// </summary>
        public virtual int CompareTo(PlayerGameData other)
        {
            if (other == null)
                return 1;

            var ratingComparison = Rating.CompareTo(other.Rating);
            return ratingComparison != 0 ? ratingComparison : string.CompareOrdinal(Name, other.Name);
        }

        /// <summary>
        /// Fills the data of the own player; the clan gives the clan's name and logo.
        /// </summary>
        public virtual void Init(PlayerData playerData, ClanData clanData = null)
        {
            _ownData = playerData;
            UserId = playerData.userId;
            Name = playerData.player.name;
            Experience = playerData.player.exp ?? 0;
            Rating = playerData.player.rating ?? 0;
            ClanDonateExp = playerData.player.clanDonateExp ?? 0;
            MapId = playerData.primaryMap;
            if (clanData != null)
            {
                PlayerClanName = clanData.name;
                PlayerClanLogo = clanData.logo;
            }

            UpdateEventScore();
        }

        /// <summary>
        /// Picks the event whose points EventScore shows; points scored before the event started
        /// belong to an earlier run of it and count as zero.
        /// </summary>
        public void SetEventParameters(string eventId, double startTime)
        {
            _eventId = eventId;
            _eventStartTime = startTime;
            UpdateEventScore();
        }

        private void UpdateEventScore()
        {
            EventScore = 0;
            if (_eventId == null)
                return;

            if (_ownData != null)
            {
                EventData eventData;
                if (_ownData.events != null && _ownData.events.TryGetValue(_eventId, out eventData) &&
                    (eventData.scoreChangeTime ?? 0) >= _eventStartTime)
                {
                    EventScore = eventData.score;
                }
                return;
            }

            PlayerInfoResult.Event info;
            if (_events != null && _events.TryGetValue(_eventId, out info) && info.ScoreChangeTime >= _eventStartTime)
            {
                EventScore = info.Score;
            }
        }
    }
}
