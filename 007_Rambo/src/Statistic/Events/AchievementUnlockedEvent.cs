/*
 * Statistics event for an unlocked achievement; the JsonName attributes set its serialized keys.
 * The DeltaDNA form adds Reward as rewardAmount, then calls AddAllParameters with the single name
 * "reward".
 */
using JsonFx.Json;
using Rambo.SharedLogic;
using System.Collections.Generic;
using DeltaDNA;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.AchievementUnlocked)]
	public class AchievementUnlockedEvent : TrackEventRequest
	{
		[JsonName("achievement_name")]
		public string AchievementId { get; set; }

		[JsonName("rank")]
		public int Level { get; set; }

		[JsonName("bucks_gained")]
		public int Reward { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			gameEvent.AddParam("rewardAmount", Reward);
			AddAllParameters(gameEvent, new HashSet<string> { "reward" });
		}
	}
}
