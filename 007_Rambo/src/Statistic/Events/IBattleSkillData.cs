/*
 * Declares read-write amount and level counters for each battle skill, kept as int pairs.
 */
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
    public interface IBattleSkillData
    {
        //  artillery //
        int ArtilleryAmt { get; set; }
        int ArtilleryLevel { get; set; }

        //  napalm //
        int NapalmAmt { get; set; }
        int NapalmLevel { get; set; }

        //  freeze //
        int FreezeAmt { get; set; }
        int FreezeLevel { get; set; }

        //  medkit //
        int MedkitAmt { get; set; }
        int MedkitLevel { get; set; }

        //  flare //
        int FlareAmtOne { get; set; }
        int FlareAmtAll { get; set; }
        int FlareLevel { get; set; }

        //  smoke //
        int SmokeAmt { get; set; }
        int SmokeLevel { get; set; }

        //  enrage //
        int EnrageAmt { get; set; }
        int EnrageLevel { get; set; }

        //  paratroopers //
        int ParatroopersAmt { get; set; }
        /// <summary>
        /// Named ParatrooperLevel, in the singular, unlike ParatroopersAmt above.
        /// </summary>
        int ParatrooperLevel { get; set; }
    }
}
