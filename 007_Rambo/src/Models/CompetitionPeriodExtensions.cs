/*
 * Treats only the Started and Finished competition periods as active, by checking a fixed set.
 */
using System.Collections.Generic;

namespace Rambo.Models
{
	public static class CompetitionPeriodExtensions
	{
		private static readonly HashSet<CompetitionPeriod> _activePeriods = new HashSet<CompetitionPeriod>
		{
			CompetitionPeriod.Started,
			CompetitionPeriod.Finished
		};

		public static bool IsActive(this CompetitionPeriod period)
		{
			return _activePeriods.Contains(period);
		}
	}
}
