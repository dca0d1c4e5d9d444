/*
 * Carries the properties that every battle statistics event adds to TrackEventRequest. These are
 * the target and its defence, the attempt, quest and score context, clan war and naval data, and
 * up to four squads. Derived events add their own outcome fields on top.
 */
namespace Rambo.Statistic.Events
{
    /// <summary>
    /// What every battle event reports: the target, the squads sent and the battle's context. The
    /// launcher of each battle kind fills the target fields, BattleManagerBase the squads. Squad
    /// fields are nullable, so a slot with no squad or hero is not sent.
    /// </summary>
    public abstract class BattleEventBase : TrackEventRequest
    {
        public string ObjectType { get; set; }
        public string DefenceUserId { get; set; }
        public bool IsNpc { get; set; }
        public int BaseLevel { get; set; }
        public int BaseDefenseValue { get; set; }
        /// <summary>
        /// Unlike BaseLevel and the other target numbers, this one is nullable, so it can stay
        /// unset instead of reporting zero.
        /// </summary>
        public int? NpcMaxLevel { get; set; }
        public int ManaAmt { get; set; }
        public int AttemptNum { get; set; }
        public int UserScore { get; set; }
        public string ReasonType { get; set; }
        public string HeroId { get; set; }
        public string DefId { get; set; }
        public int Level { get; set; }
        public string Difficulty { get; set; }
        public string Stage { get; set; }
        public string QuestId { get; set; }
        public int WinsCount { get; set; }
        /// <summary>
        /// Starts with a lower-case letter, unlike every neighbouring property. Any code that sets
        /// or reads it must use this exact spelling.
        /// </summary>
        public string uniqueClanHHId { get; set; }

        /// <summary>
        /// Clan war and naval context. These stay at their defaults for battles outside those
        /// modes.
        /// </summary>
        public string UniqueClanWarId { get; set; }
        public string NavalId { get; set; }
        public int NavalHq { get; set; }
        public string WarDay { get; set; }
        public int MinClanLevel { get; set; }
        public int MinClanRating { get; set; }

        /// <summary>
        /// Four squad slots with the same seven fields each, numbered by slot. Unit and hero are
        /// ids, and the hero's abilities are one string.
        /// </summary>
        public string Squad1UnitId { get; set; }
        public int? Squad1UnitAmt { get; set; }
        public int? Squad1ArmyUpgrade { get; set; }
        public string Squad1HeroId { get; set; }
        public int? Squad1HeroLevel { get; set; }
        public int? Squad1HeroRank { get; set; }
        public string Squad1HeroAbilities { get; set; }
        public string Squad2UnitId { get; set; }
        public int? Squad2UnitAmt { get; set; }
        public int? Squad2ArmyUpgrade { get; set; }
        public string Squad2HeroId { get; set; }
        public int? Squad2HeroLevel { get; set; }
        public int? Squad2HeroRank { get; set; }
        public string Squad2HeroAbilities { get; set; }
        public string Squad3UnitId { get; set; }
        public int? Squad3UnitAmt { get; set; }
        public int? Squad3ArmyUpgrade { get; set; }
        public string Squad3HeroId { get; set; }
        public int? Squad3HeroLevel { get; set; }
        public int? Squad3HeroRank { get; set; }
        public string Squad3HeroAbilities { get; set; }
        public string Squad4UnitId { get; set; }
        public int? Squad4UnitAmt { get; set; }
        public int? Squad4ArmyUpgrade { get; set; }
        public string Squad4HeroId { get; set; }
        public int? Squad4HeroLevel { get; set; }
        public int? Squad4HeroRank { get; set; }
        public string Squad4HeroAbilities { get; set; }
        /// <summary>
        /// CohortName and TalentId belong to the event as a whole, not to a squad.
        /// </summary>
        public string CohortName { get; set; }
        public string TalentId { get; set; }
    }
}
