/*
 * Clan member data for a ranking list, built from player data and a role with null and false for
 * the remaining base arguments. It adds donated experience, speed-up and clan war damage totals,
 * and includes them in its string form.
 */
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Social;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanTopMemberData : ClanMemberData
    {
        public ClanTopMemberData(PlayerGameData playerData, ClanMemberRole role) : base(playerData, role, null, false)
        {
        }

        public long DonateExp { get; set; }
        public long SpeedUpValue { get; set; }
        public long ClanWarDamage { get; set; }
        
        public override string ToString()
        {
            return "[ClanTopMemberData] " +
                $"DonateExp: {DonateExp} " +
                $"SpeedUpValue: {SpeedUpValue} " +
                $"ClanWarDamage: {ClanWarDamage}";
        }
    }
}
