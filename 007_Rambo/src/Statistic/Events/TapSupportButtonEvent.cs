/*
 * Stores the hero-roster snapshot sent when the support button is tapped. It holds totals,
 * averages and maxima for the whole roster, plus per-slot data for four squad slots and four base
 * heroes. The class has no behaviour: its properties are set through IHeroDataFillable, with the
 * same field set as the support-request event.
 */
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using JsonFx.Json;
using PlayerData = lanvetor.rambo.gameData.PlayerData;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.TapSupportButton)]
    internal class TapSupportButtonEvent : TrackEventRequest, IHeroDataFillable
    {
        public TapSupportButtonEvent()
            : base()
        {
        }
        
        #region IHeroDataFillable Implementation

        /// <summary>
        /// Averages are float to keep fractions; counts and maxima stay whole ints.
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
        /// Nullable int, so a slot value that was never set is null instead of a misleading 0.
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
        /// Each base hero slot carries a name, level and rank, with nullable numbers like the squad
        /// slots.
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
        /// Abilities are held as one string per slot, so their inner format is up to whoever fills
        /// them.
        /// </summary>
        public string Squad1HeroAbilities{ get; set; }

        public string Squad2HeroAbilities { get; set; }

        public string Squad3HeroAbilities { get; set; }

        public string Squad4HeroAbilities { get; set; }

        /// <summary>
        /// Nullable per-slot counts: null means not set, which differs from a count of 0.
        /// </summary>
        public int? BoostHero1Count { get; set; }

        public int? BoostHero2Count { get; set; }

        public int? BoostHero3Count { get; set; }

        public int? BoostHero4Count { get; set; }

        public string CustomInfo1 { get; set; }

        #endregion
    }
}
