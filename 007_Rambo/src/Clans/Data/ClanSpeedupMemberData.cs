/*
 * A bank top row for weekly speedup totals. It shows the donation level plus one and the weekly
 * speedup amount as formatted time, and it orders members by that amount.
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
    public class ClanSpeedupMemberData : ClanBankTopMemberData
    {
        public long WeekSpeedupAmount { get; private set; }

        public ClanSpeedupMemberData(string userId, long speedupAmount, PlayerInfoResult res) : base(userId, res)
        {
            WeekSpeedupAmount = speedupAmount;
        }

        public override void SetValues(Text donateText, Text valueText, out string valueIconKey, out LocalizedString tooltipMessage)
        {
            // The stored level is shown one higher, so level 0 displays as 1.
            donateText.text = (_donateLevel + 1).ToString();
            // The amount is treated as milliseconds, with days, hours and minutes switched off in
            // the formatting.
            valueText.text = WeekSpeedupAmount.MsToFormatedString(showDays: false, showHours: false, showMinutes: false);
            valueIconKey = "speedup";
            tooltipMessage = "clan_bank_top_donation_total_speedup_time_tooltip".Localize();
        }

        public override int CompareTo(PlayerGameData o)
        {
            var otherData = o as ClanSpeedupMemberData;
            // Any other kind of player data compares as equal.
            if (otherData == null)
            {
                return 0;
            }

            var weekSpeedupAmountComparison = WeekSpeedupAmount.CompareTo(otherData.WeekSpeedupAmount);
            if (weekSpeedupAmountComparison != 0)
            {
                return weekSpeedupAmountComparison;
            }

            // Ties on amount fall back to names in reverse ordinal order.
            return -String.Compare(Name, otherData.Name, StringComparison.Ordinal);
        }
    }
}
