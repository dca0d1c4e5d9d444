/*
 * Null-safe time checks on a clan's headhunting data. Null data counts as not active and not past
 * either bound. The active window is half-open: with start 100 and end 200, time 200 is inactive
 * but IsEndTimePassed is true.
 */
using System;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo.Models.Headhunting
{
    public static class HeadhuntingExtentions
    {
        public static bool IsActive(this ClanHeadhuntingData hh, double time)
        {
            if (hh == null)
            {
                return false;
            }

            return time >= hh.startTime && time < hh.endTime;
        }

        public static bool IsStartTimePassed(this ClanHeadhuntingData hh, double time)
        {
            if (hh == null)
            {
                return false;
            }

            return time >= hh.startTime;
        }

        public static bool IsEndTimePassed(this ClanHeadhuntingData hh, double time)
        {
            if (hh == null)
            {
                return false;
            }

            return time >= hh.endTime;
        }

        /// <summary>
        /// Counts milestone resets between the start time and now; hh must not be null here.
        /// </summary>
        public static int GetExpiredDaysCount(this ClanHeadhuntingData hh, ISharedLogic logic)
        {
            return logic.Queries.GetCurrentClanHeadhuntingMilestoneResetsCount(hh.startTime, logic.TimeProvider.GetTime());
        }

        /// <summary>
        /// A start time of zero or below counts as unset.
        /// </summary>
        public static bool HasStartTime(this ClanHeadhuntingData hh)
        {
            return hh != null && hh.startTime > 0;
        }

        public static bool HasHeadhunting(this ClanDataBase clan)
        {
            return clan != null && clan.headhunting != null;
        }
    }
}
