/*
 * Adds how a battle ended to the shared battle event data: its length, the units lost, whether
 * this side started it, the destruction progress, the war points and a free text field. The second
 * group implements IBattleSkillData with an amount and a level for each battle skill.
 */
namespace Rambo.Statistic.Events
{
    /// <summary>
    /// A battle's end: how it went, what it cost and the battle actions used.
    /// </summary>
    public abstract class BattleEndEventBase : BattleEventBase, IBattleSkillData
    {
        public int Duration { get; set; }
        public string UnitsLost { get; set; }
        public bool IsInitiator { get; set; }
        public float DestroyProgress { get; set; }
        public int WarPoints { get; set; }
        public string CustomInfo1 { get; set; }

        public int ArtilleryAmt { get; set; }
        public int ArtilleryLevel { get; set; }
        public int NapalmAmt { get; set; }
        public int NapalmLevel { get; set; }
        public int FreezeAmt { get; set; }
        public int FreezeLevel { get; set; }
        public int MedkitAmt { get; set; }
        public int MedkitLevel { get; set; }
        /// <summary>
        /// Flares count single-target and all-target uses separately, but the two share one level
        /// field.
        /// </summary>
        public int FlareAmtOne { get; set; }
        public int FlareAmtAll { get; set; }
        public int FlareLevel { get; set; }
        public int SmokeAmt { get; set; }
        public int SmokeLevel { get; set; }
        public int EnrageAmt { get; set; }
        public int EnrageLevel { get; set; }
        public int ParatroopersAmt { get; set; }
        public int ParatrooperLevel { get; set; }
    }
}
