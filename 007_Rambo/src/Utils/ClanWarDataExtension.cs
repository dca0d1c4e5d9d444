/*
 * Extension helpers for clan war state and defs. Two period checks compare the current stage id,
 * and GetWarEndTime builds on the first-period check to find when the whole war ends. Further
 * helpers sum stage durations into a total, read a member's attack-material count, and look up
 * per-member attack usage by user id in the war's member dictionary.
 */
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

using Rambo.Models;

namespace Rambo.Utils
{
    public static class ClanWarDataExtension
    {
        #region Public methods

        public static bool IsFirstPeriod(this ClanWarData war)
        {
            // A stage id matching neither "firstPeriod" nor "secondPeriod" makes both checks
            // false.
            return war.stage.id == "firstPeriod";
        }

        public static bool IsSecondPeriod(this ClanWarData war)
        {
            return war.stage.id == "secondPeriod";
        }

        public static long GetWarEndTime (
            this ClanWarData war,
            ClanWarDef warDef
        ) {
            // In the second period the stage end is the war end. In the first period, the second
            // period's length is added: a stage end of 1000 plus a "secondPeriod" duration of 500
            // gives 1500.
            long endTime = (long)war.stage.endTime;
            if (war.IsFirstPeriod()) {
                endTime += (long) warDef.stageDurations["secondPeriod"];
            }

            return endTime;
        }

        public static long GetWarTotalDuration(this ClanWarDef war)
        {
            double duration = 0d;
            // Adds the def duration of every stage named in ClanManager.WAR_STAGES, then truncates
            // the double sum to a long.
            foreach (string stage in ClanManager.WAR_STAGES) {
                duration += war.stageDurations[stage];
            }

            return (long) duration;
        }

        public static int GetAttackMaterials(this ClanMember member)
        {
            const string attackMaterialsId = "clanwarconsumable";
            
            int count = 0;
            if (member.clanHeroBoostConsumables != null) {
                // A missing key makes TryGetValue set count to 0, so a member without these
                // consumables reports 0, just as a null dictionary does.
                member.clanHeroBoostConsumables.TryGetValue(attackMaterialsId, out count);
            }

            return count;
        }

        public static int GetUsedAttacksForMember(this ClanWarData war, string userId)
        {
            // Non-members report 0 attacks used rather than throwing.
            if (war.members.ContainsKey(userId)) {
                return war.members[userId].attacksUsed;
            } else {
                return 0;
            }
        }

        public static bool IsWarMember(this ClanWarData war, string userId)
        {
            return war.members.ContainsKey(userId);
        }
        #endregion
    }
}
