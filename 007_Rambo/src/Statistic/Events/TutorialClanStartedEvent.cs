/*
 * Clan tutorial start event whose DeltaDNA parameters come only from AddAllParameters, given
 * clanlevel and clanrole.
 */
using System.Collections.Generic;
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.TutorialClanStarted)]
	public class TutorialClanStartedEvent : TrackEventRequest
	{
		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			AddAllParameters(gameEvent, new HashSet<string> { "clanlevel", "clanrole" });
		}
	}
}
