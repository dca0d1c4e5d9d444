/*
 * Level-up statistics event: JSON carries the level as new_level, while DeltaDNA receives it as
 * levelUp, built from a name set holding level.
 */
namespace Rambo.Statistic.Events
{
	using System.Collections.Generic;
	using DeltaDNA;
	using Rambo.SharedLogic;
	using JsonFx.Json;

	[StatisticsEventType(StatisticsEventType.UserLevelup)]
	public class UserLevelupEvent : TrackEventRequest
	{
		public UserLevelupEvent()
		{
		}

		[JsonName("new_level")]
		public int Level { get; set; }

		public override string DDnaEventName()
		{
			return "levelUp";
		}

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			AddAllParameters(gameEvent, new HashSet<string> {"level"});
			// The level is also sent as text under levelUpName, so level 7 goes out as "7".
			gameEvent.AddParam("levelUpName", Level.ToString());
		}
	}
}
