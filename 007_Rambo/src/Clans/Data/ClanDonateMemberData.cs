/*
 * A bank top row for weekly donation experience. It shows the donation level plus one and the
 * weekly experience split into digit groups, and it orders members by that experience.
 */
using System;
using Elravan.Locale;
using Rambo.Server;
using Rambo.Utils;
using Rambo.Social;
using lanvetor.rambo.gameData;
using lanvetor.rambo.clanData;
using UnityEngine.UI;

namespace Rambo.Clans.Data
{
    public class ClanDonateMemberData : ClanBankTopMemberData
    {
        public int WeekDonateExp { get; private set; }

        public ClanDonateMemberData(string userId, int donateExp, PlayerInfoResult res) : base(userId, res)
        {
            WeekDonateExp = donateExp;
        }

        public override void SetValues(Text donateText, Text valueText, out string valueIconKey, out LocalizedString tooltipMessage)
        {
            // The stored level is shown one higher, so level 0 displays as 1.
            donateText.text = (_donateLevel + 1).ToString();
            valueText.text = Formatter.SplitNumber(WeekDonateExp);
            valueIconKey = "save";
            tooltipMessage = "clan_bank_top_donation_exp_tooltip".Localize();
        }

        public override int CompareTo(PlayerGameData o)
        {
            var otherData = o as ClanDonateMemberData;
            // Any other kind of player data compares as equal.
            if (otherData == null)
            {
                return 0;
            }

            var weekDonateExpComparison = WeekDonateExp.CompareTo(otherData.WeekDonateExp);
            if (weekDonateExpComparison != 0)
            {
                return weekDonateExpComparison;
            }

            // Ties on experience fall back to names in reverse ordinal order, so "Ann" compares
            // greater than "Bob".
            return -String.Compare(Name, otherData.Name, StringComparison.Ordinal);
        }
    }
}
