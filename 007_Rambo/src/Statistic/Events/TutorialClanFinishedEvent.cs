/*
 * Clan tutorial finish event whose DeltaDNA parameters come only from AddAllParameters, given
 * clanlevel and clanrole.
 */
using System.Collections.Generic;
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.TutorialClanFinished)]
	public class TutorialClanFinishedEvent : TrackEventRequest
	{
		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			AddAllParameters(gameEvent, new HashSet<string> { "clanlevel", "clanrole" });
		}
	}
}
