/*
 * Reports availability, activity, remaining attempts and localized status text for the free
 * recruiting and free speedup feature, reading each value from the shared logic's queries at the
 * current time. The recruit and speedup variants share one status path and differ only in the
 * localization key set they use.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.ServcieContainer;

namespace Rambo.Models
{
    public class FreeRecruitingModel: ModelBase
    {
        /// <summary>
        /// Four keys per variant: not active, attempts left, unlimited, and none left.
        /// </summary>
        const string noVipRecruitKey = "free_recruiting_no_subscription_description";
        const string hasAttemptsRecruitKey = "free_recruiting_description_format";
        const string unlimitedAttempsRecruitKey = "free_recruiting_unimited_description";
        const string hasNoAttemptsRecruitKey = "free_recruiting_description_no_attempts";
        
        const string noVipSpeedupKey = "free_speedup_no_subscription_description";
        const string hasAttemptsSpeedupKey = "free_speedup_description_format";
        const string unlimitedAttempsSpeedupKey = "free_speedup_unimited_description";
        const string hasNoAttemptsSpeedupKey = "free_speedup_description_no_attempts";

        public FreeRecruitingModel() : base()
        {
        }
        
        public LocalizedString GetRecruitStatus()
        {
            return GetFeatureStatus(true);
        }
        
        public LocalizedString GetSpeedupStatus()
        {
            return GetFeatureStatus(false);
        }

        /// <summary>
        /// Order of checks: not active gives the no-VIP text and no attempts left gives the
        /// no-attempts text. Otherwise a positive cost gives the counted text, and any other cost
        /// gives the unlimited text.
        /// </summary>
        private LocalizedString GetFeatureStatus(bool recruit)
        {
            // Time is read once so every query in this call sees the same instant.
            long time = Logic.TimeProvider.GetTime();
            
            if (Logic.Queries.CheckFreeRecruitmentSpeedupActive(time))
            {
                int attemptsCount = Logic.Queries.GetFreeRecruitmentSpeedUpAttemptsCount(time);

                if (attemptsCount > 0)
                {
                    int milliseconds = Logic.Queries.GetFreeRecruitmentMaxAttempts(time);
                    int attemptDuration = Logic.Queries.GetFreeRecruitmentAttemptCost(time);
                    
                    // Both arguments are integer divisions by the cost: 7 left, cost 2 and max 10
                    // give 3 and 5. A cost of zero or less skips the division and shows the
                    // unlimited text.
                    return attemptDuration > 0 ? 
                        GetHasAttemptsKey(recruit).Localize(attemptsCount / attemptDuration, milliseconds / attemptDuration) : 
                        GetUnlimitedAttemptsKey(recruit).Localize();
                }
                
                return GetNoAttemptsKey(recruit).Localize();
            }
            
            return GetNoVipKey(recruit).Localize();
        }

        string GetNoVipKey(bool recruit)
        {
            return recruit ? noVipRecruitKey : noVipSpeedupKey;
        }
        string GetHasAttemptsKey(bool recruit)
        {
            return recruit ? hasAttemptsRecruitKey : hasAttemptsSpeedupKey;
        }
        string GetUnlimitedAttemptsKey(bool recruit)
        {
            return recruit ? unlimitedAttempsRecruitKey : unlimitedAttempsSpeedupKey;
        }
        string GetNoAttemptsKey(bool recruit)
        {
            return recruit ? hasNoAttemptsRecruitKey : hasNoAttemptsSpeedupKey;
        }

        /// <summary>
        /// Availability takes no time argument, while activity below depends on the current time.
        /// </summary>
        public bool FeatureAvailable
        {
            get
            {
                return Logic.Queries.CheckFreeRecruitmentSpeedupAvailable();
            }
        }
        
        public bool FeatureActive
        {
            get
            {
                return Logic.Queries.CheckFreeRecruitmentSpeedupActive(Logic.TimeProvider.GetTime());
            }
        }

        public bool CanFeatureBeUsed
        {
            get
            {
                long time = Logic.TimeProvider.GetTime();
                // Short-circuits, so attempts are counted only when the feature is both available
                // and active.
                return Logic.Queries.CheckFreeRecruitmentSpeedupAvailable() &&
                       Logic.Queries.CheckFreeRecruitmentSpeedupActive(time) &&
                       Logic.Queries.GetFreeRecruitmentSpeedUpAttemptsCount(time) > 0;
            }
        }
        
        public double FeatureAttemptsResetTime
        {
            get
            {
                long time = Logic.TimeProvider.GetTime();
                // Result of the next-day-start query for the current time, widened to double.
                return Logic.Queries.GetNextDayStartTimeCurrentOffset(time);
            }
        }

        public long PromoTooltipCooldown => (long) Logic.Queries.GetFreeRecruitmentPromoCooldown();
    }
}
