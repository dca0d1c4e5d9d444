/*
 * Plain holders for clan war battle statistics: win and loss counters, one battle record against
 * an enemy, and a player's attack and defence lists. Battle records are set only through their
 * constructor, and both statistic lists start empty and can be appended to but not replaced.
 */
using System.Collections.Generic;

namespace Rambo.Clan
{
    public class ClanWarBattlesStatisticData
    {
        public int WinsCount = 0;
        public int LooseCount = 0;
    }

    public class PlayerBattleInfo
    {
        /// <summary>
        /// isCarrier and carrierDamage default to false and zero.
        /// </summary>
        public PlayerBattleInfo(bool success, string userId, bool isCarrier = false, float carrierDamage = 0.0f)
        {
            Success = success;
            EnemyId = userId;
            IsCarrier = isCarrier;
            CarrierDamage = carrierDamage;
        }

        public bool Success { get; private set; }

        public string EnemyId { get; private set; }

        public bool IsCarrier { get; private set; }

        public float CarrierDamage { get; private set; }
    }

    public class PlayerBattlesStatistic
    {
        public PlayerBattlesStatistic()
        {
            PlayerAttacks = new List<PlayerBattleInfo>();
            PlayerDefends = new List<PlayerBattleInfo>();
        }

        public List<PlayerBattleInfo> PlayerAttacks { get; private set; }
        public List<PlayerBattleInfo> PlayerDefends { get; private set; }
    }
}
