/*
 * Holds a snapshot of the player's hero roster for a support-request event. It has roster-wide
 * totals, averages and maxima, then per-slot values for four squad slots and four base heroes. The
 * class has no logic of its own: its properties are set through the IHeroDataFillable contract.
 */
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using JsonFx.Json;
using PlayerData = lanvetor.rambo.gameData.PlayerData;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.SendSupportRequest)]
    internal class SendSupportRequestEvent : TrackEventRequest, IHeroDataFillable
    {
        public SendSupportRequestEvent()
            : base()
        {
        }

        #region IHeroDataFillable Implementation
        
        /// <summary>
        /// The roster-wide averages are float, so fractional values survive, while the counts and
        /// maxima next to them are whole ints.
        /// </summary>
        public float AvgHeroLevel { get; set; }

        public float AvgHeroRank { get; set; }

        public int HeroTotalCount { get; set; }

        public int MaxHeroLevel { get; set; }

        public int MaxHeroRank { get; set; }

        public int OneTalentHeroCount { get; set; }

        public int TwoTalentHeroCount { get; set; }

        public string Squad1HeroId { get; set; }

        /// <summary>
        /// The per-slot numbers are int?, so a slot value left unset stays null rather than reading
        /// as 0.
        /// </summary>
        public int? Squad1HeroLevel { get; set; }

        public int? Squad1HeroRank { get; set; }

        public string Squad2HeroId { get; set; }

        public int? Squad2HeroLevel { get; set; }

        public int? Squad2HeroRank { get; set; }

        public string Squad3HeroId { get; set; }

        public int? Squad3HeroLevel { get; set; }

        public int? Squad3HeroRank { get; set; }

        public string Squad4HeroId { get; set; }

        public int? Squad4HeroLevel { get; set; }

        public int? Squad4HeroRank { get; set; }

        public string Squad1UnitId { get; set; }

        public string Squad2UnitId { get; set; }

        public string Squad3UnitId { get; set; }

        public string Squad4UnitId { get; set; }

        /// <summary>
        /// Base hero slots 1 to 4 each carry a name, level and rank, and the level and rank are
        /// nullable like the squad slot numbers.
        /// </summary>
        public string BaseHero1Name { get; set; }

        public string BaseHero2Name { get; set; }

        public string BaseHero3Name { get; set; }

        public string BaseHero4Name { get; set; }

        public int? BaseHero1Level { get; set; }

        public int? BaseHero2Level { get; set; }

        public int? BaseHero3Level { get; set; }

        public int? BaseHero4Level { get; set; }

        public int? BaseHero1Rank { get; set; }

        public int? BaseHero2Rank { get; set; }

        public int? BaseHero3Rank { get; set; }

        public int? BaseHero4Rank { get; set; }

        /// <summary>
        /// Abilities come as one string per slot, so any list format must be encoded by whoever
        /// fills it.
        /// </summary>
        public string Squad1HeroAbilities{ get; set; }

        public string Squad2HeroAbilities { get; set; }

        public string Squad3HeroAbilities { get; set; }

        public string Squad4HeroAbilities { get; set; }

        public int? BoostHero1Count { get; set; }

        public int? BoostHero2Count { get; set; }

        public int? BoostHero3Count { get; set; }

        public int? BoostHero4Count { get; set; }

        /// <summary>
        /// Free-form text; nothing in this class limits what it holds.
        /// </summary>
        public string CustomInfo1 { get; set; }

        #endregion
    }
}
