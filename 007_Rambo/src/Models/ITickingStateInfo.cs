/*
 * Timing of a ticking state: whether it ticks, elapsed, remaining and total duration, speed-up
 * cost now or for a given time, a duration setter, and dialog keys for speed-up and abort.
 */
using Rambo.Gui.Data;

namespace Rambo.Models {
    public interface ITickingStateInfo {
        bool Ticking { get; }
        DialogLocaleKeys SpeedUpLocaleKeys { get; }
        DialogLocaleKeys AbortLocaleKeys { get; }
        PlayerResources GetSpeedUpCost();
        PlayerResources GetSpeedUpCostByTime(long speedupTime);        
        long GetElapsedTime();
        long GetRemainingTime();
        long GetDuration();
        void SetDuration(long duration);
	}
}
