/*
 * Reports a deploy cooldown that ends with the current clan war stage, while its duration is
 * whatever the caller passed in or later set. The speed-up cost is an empty resource set. The
 * speed-up, abort, cost-by-time, dialog-key and button members throw NotImplementedException, so
 * the strategy only serves for reading timing.
 */
using System;
using Rambo.Gui.Data;
using Rambo.Models.ClanBase;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace Rambo.Models.MapItemTickStateStrategies
{
    class DeployCooldownStrategy : ITickingStateStrategy
    {
        private readonly ISharedLogic _logic;
        long _duration;

        public DeployCooldownStrategy(long duration, ISharedLogic logic)
        {
            _duration = duration;
            _logic = logic;
        }

        public void SpeedUp()
        {
            throw new NotImplementedException();
        }

        public void SpeedUpClanMapItem(long time, bool freeSpeedup)
        {
            throw new NotImplementedException();
        }

        public void Abort()
        {
            throw new NotImplementedException();
        }

        public bool Ticking { get { return true; } }
        public DialogLocaleKeys SpeedUpLocaleKeys { get { throw new NotImplementedException(); } }
        public DialogLocaleKeys AbortLocaleKeys { get { throw new NotImplementedException(); } }
        public ButtonEntry ExtraButtonEntry { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Returns an empty cost instead of throwing, unlike the other speed-up members.
        /// </summary>
        public PlayerResources GetSpeedUpCost()
        {
            return PlayerResources.Create();
        }

        public PlayerResources GetSpeedUpCostByTime(long speedupTime)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// For example, a duration of 60000 with the stage ending 15000 from now gives 15000
        /// remaining and 45000 elapsed.
        /// </summary>
        public long GetElapsedTime()
        {
            return _duration - GetRemainingTime();
        }

        public long GetRemainingTime()
        {
            // Counted from the war stage end rather than from this strategy's own start, so it can
            // disagree with the stored duration.
            return (long)_logic.Clan.war.stage.endTime - _logic.TimeProvider.GetTime();
        }

        public long GetDuration()
        {
            return _duration;
        }

        public void SetDuration(long duration)
        {
            _duration = duration;
        }

        public void Dispose()
        {
            
        }
    }
}
