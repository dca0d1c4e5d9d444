/*
 * Declares the hero fields a statistics event fills in. These are overall counts and level and
 * rank figures, then per-slot values for four squads, four base heroes and four boost counts, and
 * one custom text field.
 */
using System;

using Rambo.Common;
using Rambo.Models;

namespace Rambo.Statistic.Events
{
    public interface IHeroDataFillable
    {
        int HeroTotalCount { get; set; }
        int MaxHeroLevel { get; set; }
        float AvgHeroLevel { get; set; }
        int MaxHeroRank { get; set; }
        float AvgHeroRank { get; set; }
        int OneTalentHeroCount { get; set; }
        int TwoTalentHeroCount { get; set; }
        /// <summary>
        /// From here on every member is set-only, so an implementation can be written to but not
        /// read back through this interface.
        /// </summary>
        string Squad1HeroId { set; }
        /// <summary>
        /// Nullable ints let a caller store null in place of a number for a slot.
        /// </summary>
        Nullable<int> Squad1HeroLevel { set; }
        Nullable<int> Squad1HeroRank { set; }
        string Squad2HeroId { set; }
        Nullable<int> Squad2HeroLevel { set; }
        Nullable<int> Squad2HeroRank { set; }
        string Squad3HeroId { set; }
        Nullable<int> Squad3HeroLevel { set; }
        Nullable<int> Squad3HeroRank { set; }
        string Squad4HeroId { set; }
        Nullable<int> Squad4HeroLevel { set; }
        Nullable<int> Squad4HeroRank { set; }
        string Squad1UnitId { set; }
        string Squad2UnitId { set; }
        string Squad3UnitId { set; }
        string Squad4UnitId { set; }
        string BaseHero1Name { set; }
        string BaseHero2Name { set; }
        string BaseHero3Name { set; }
        string BaseHero4Name { set; }
        Nullable<int> BaseHero1Level { set; }
        Nullable<int> BaseHero2Level { set; }
        Nullable<int> BaseHero3Level { set; }
        Nullable<int> BaseHero4Level { set; }
        Nullable<int> BaseHero1Rank { set; }
        Nullable<int> BaseHero2Rank { set; }
        Nullable<int> BaseHero3Rank { set; }
        Nullable<int> BaseHero4Rank { set; }
        /// <summary>
        /// Abilities are passed as a single string per squad slot.
        /// </summary>
        string Squad1HeroAbilities { set; }
        string Squad2HeroAbilities { set; }
        string Squad3HeroAbilities { set; }
        string Squad4HeroAbilities { set; }
        Nullable<int> BoostHero1Count { set; }
        Nullable<int> BoostHero2Count { set; }
        Nullable<int> BoostHero3Count { set; }
        Nullable<int> BoostHero4Count { set; }
        string CustomInfo1 { set; }
    }
}
