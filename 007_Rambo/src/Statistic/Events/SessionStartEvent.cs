/*
 * Session-start statistics record filled from several sources. The caller sets LoadingTime,
 * SetTroopsTemplatesData reads the troop templates, and the IBaseSessionDataProvider and
 * IHeroDataFillable members receive base and hero data. Only LoadingTime carries a JsonName key.
 */
using System.Linq;
using Rambo.Services.ModelServices;
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    /// <summary>
    /// Sent on a session start after the first one: the loading time, the heroes and squads, the
    /// base around the player and the troops templates.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.SessionStart)]
    public class SessionStartEvent : TrackEventRequest, IHeroDataFillable, IBaseSessionDataProvider
    {
        public SessionStartEvent()
            : base()
        {
        }

        [JsonName("loading_time")]
        public int LoadingTime { get; set; }

        /// <summary>
        /// Slots counts the template slots the player can use, and Saved counts those holding a
        /// template.
        /// </summary>
        public int TroopsTemplatesSlots { get; set; }

        public int TroopsTemplatesSaved { get; set; }

        /// <summary>
        /// The template slots open to the player and how many of them hold a saved template.
        /// </summary>
        public void SetTroopsTemplatesData(IDataCenter dataCenter)
        {
            TroopsTemplatesSlots = dataCenter.TroopsTemplates.AvailableSlotsCount;
            // Counts every enumerated slot that isn't empty. For example, three available slots
            // with one template saved give Slots 3 and Saved 1. Saved is taken from the
            // enumeration, not limited to AvailableSlotsCount.
            TroopsTemplatesSaved = dataCenter.TroopsTemplates.Count(slot => !slot.IsEmpty);
        }

        #region IBaseSessionDataProvider Implementation

        /// <summary>
        /// Describes the base's surroundings: memory use, sector and occupied object counts, and
        /// for NPC and PvP bases their count, level, minimum and maximum.
        /// </summary>
        public int MemoryUsage { get; set; }

        public int SectorAmt { get; set; }

        public int ObjectOccupiedAmt { get; set; }

        public int NpcBaseAmt { get; set; }

        public int PvpBaseAmt { get; set; }

        /// <summary>
        /// The level is a float while its minimum and maximum are ints, so it can hold a value that
        /// is not whole.
        /// </summary>
        public float NpcBaseLevel { get; set; }

        public float PvpBaseLevel { get; set; }

        public int NpcMinLevel { get; set; }

        public int PvpMinLevel { get; set; }

        public int NpcMaxLevel { get; set; }

        public int PvpMaxLevel { get; set; }

        #endregion

        #region IHeroDataFillable Implementation
        
        /// <summary>
        /// Totals over all the player's heroes: average and maximum level and rank, the count, and
        /// how many heroes have one or two talents.
        /// </summary>
        public float AvgHeroLevel { get; set; }

        public float AvgHeroRank { get; set; }

        public int HeroTotalCount { get; set; }

        public int MaxHeroLevel { get; set; }

        public int MaxHeroRank { get; set; }

        public int OneTalentHeroCount { get; set; }

        public int TwoTalentHeroCount { get; set; }

        /// <summary>
        /// Per-squad hero and unit data. The nullable numbers can stay unset for a slot with no
        /// hero.
        /// </summary>
        public string Squad1HeroId { get; set; }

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
        /// Heroes of the base, separate from the squad heroes above. Name, level and rank are kept
        /// for each of four places.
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

        public string Squad1HeroAbilities{ get; set; }

        public string Squad2HeroAbilities { get; set; }

        public string Squad3HeroAbilities { get; set; }

        public string Squad4HeroAbilities { get; set; }

        /// <summary>
        /// A boost count per hero place, left null when not set.
        /// </summary>
        public int? BoostHero1Count { get; set; }

        public int? BoostHero2Count { get; set; }

        public int? BoostHero3Count { get; set; }

        public int? BoostHero4Count { get; set; }

        /// <summary>
        /// Free text field, also present on the battle end event.
        /// </summary>
        public string CustomInfo1 { get; set; }

        #endregion
    }
}
