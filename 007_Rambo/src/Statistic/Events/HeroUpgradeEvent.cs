using System.Linq;
using lanvetor.rambo.gameData;

namespace Rambo.Statistic.Events
{
    /// <summary>
    /// Sent when a hero is improved; ReasonType names how (Boost, Fuse, Expertise, SlotSkill,
    /// RareSkill) and ReasonSubType the step reached.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.HeroUpgrade)]
    public class HeroUpgradeEvent : HeroEventBase
    {
        public int ExpertiseLevel { get; set; }

        /// <summary>
        /// Levels are reported from 1; expertise is stored from 0 with null meaning none, so no
        /// expertise reports 0.
        /// </summary>
        public void SetData(Hero hero)
        {
            HeroId = hero.defId;
            HeroLevel = hero.level + 1;
            HeroRank = hero.fusionCounter;
            ExpertiseLevel = hero.expertiseLevel.GetValueOrDefault(-1) + 1;
        }

        /// <summary>
        /// The hero's skill slots as skillId;level entries joined by "|", levels from 1; empty when
        /// the hero has no slots.
        /// </summary>
        public string GetHeroSlotSkills(Hero hero)
        {
            if (hero.skillSlots == null)
            {
                return string.Empty;
            }

            return string.Join("|", hero.skillSlots.Select(slot => slot.skillId + ";" + (slot.level + 1)).ToArray());
        }
    }
}
