/*
 * Chat messaging statistics event whose reason type serializes as reason_type. Its DeltaDNA
 * parameters come only from AddAllParameters.
 */
using System.Collections.Generic;
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.ChatMessaging)]
	public class ChatMessagingEvent : TrackEventRequest
	{
		[JsonName("reason_type")]
		public string ReasonType { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			// woodamtmax and ironamtmax appear twice here; the HashSet keeps each name once,
			// leaving the nineteen names used by the other chat events.
			AddAllParameters(gameEvent, new HashSet<string>
			{
				"userrating",
				"userscore",
				"userxp",
				"realsamt",
				"productamt",
				"productamtmax",
				"bucksamt",
				"bucksamtmax",
				"stoneamt",
				"stoneamtmax",
				"woodamt",
				"woodamtmax",
				"ironamt",
				"ironamtmax",
				"woodamtmax",
				"ironamtmax",
				"hqlevel",
				"league",
				"clanid",
				"clanrole",
				"clanlevel"
			});
		}
	}
}
