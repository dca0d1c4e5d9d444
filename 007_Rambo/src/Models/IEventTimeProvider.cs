/*
 * Event timing: start, finish and end times, remaining time, an optional stage index, the active
 * stage count and the period.
 */
using evtedor.modules;

namespace Rambo.Models {
	public interface IEventTimeProvider  {
		double StartTime { get; }
		double FinishTime { get; }
		double EndTime { get; }
		double RemainingTime { get; }
		int? StageIndex { get; }
		int ActiveStagesCount { get; }
		EventPeriod Period { get; }
	}
}
