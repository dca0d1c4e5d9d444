/*
 * Clan location view event that overrides BaseClanEvent's DeltaDNA parameters without calling the
 * base, passing warscount and winscount to AddAllParameters.
 */
using System.Collections.Generic;
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.ClanLocationView)]
	public class ClanLocationViewEvent : BaseClanEvent
	{
		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			AddAllParameters(gameEvent, new HashSet<string>
			{
				"warscount",
				"winscount"
			});
		}
	}
}
