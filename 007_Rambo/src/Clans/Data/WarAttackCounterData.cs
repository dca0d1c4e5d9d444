/*
 * Summarises a member's war attacks for display: player data, war damage, and one success-or-fail
 * mark per attack in the order given.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Clan;
using Rambo.Gui.Data;
using Rambo.Social;
using lanvetor.rambo.clanData;

namespace Rambo.Clans.Data
{
    public class WarAttackCounterData
    {
        public PlayerGameData PlayerData { get; private set; }
        public int Place { get; set; }
        public int Damage { get; private set; }
        public List<ClanDeployState> Deploys { get; private set; }

        public WarAttackCounterData(PlayerGameData playerData, ClanWarMember warMember, List<PlayerBattleInfo> attacksInfo)
        {
            PlayerData = playerData;
            Damage = warMember.warDamage;

            // Without attack info Deploys stays null, so readers must check it.
            if (attacksInfo == null)
            {
                return;
            }

            Deploys = attacksInfo
                .Select(i => i.Success ? ClanDeployState.Success : ClanDeployState.Fail)
                .ToList();
        }

        public override string ToString()
        {
            return $"\t{PlayerData.Name}\n\t{PlayerData.PictureUrl}\n\tExp:{PlayerData.Experience}\n\tDamage: {Damage}\n\t";
        }
    }
}
