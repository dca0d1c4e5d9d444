/*
 * Carries one donation history row: the donor's top-list entry, plus the elapsed time and donated
 * resources that SetValues fills in after construction.
 */
using UnityEngine;
using Rambo.Models;
using Rambo.Clans.Data;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Donate history data
    /// </summary>
    public class DonateHistoryData
    {
        public long Time;
        public PlayerResources Resources;

        public ClanBankTopMemberData MemberData;

        public DonateHistoryData(ClanBankTopMemberData memberData)
        {
            MemberData = memberData;
        }

        public void SetValues(long time, Models.PlayerResources resources)
        {
            Time = time;
            Resources = resources;
        }
    }
}
