/*
 * Invite-taken statistics event reported to DeltaDNA as inviteReceived. The sender ids can be set
 * only through SetInviterIds, which joins them with commas, so ["a","b"] gives "a,b", and stores
 * an empty string for null or empty input. The DeltaDNA parameters fix the invite type and
 * acceptance, map the sender and taken ids, then call AddAllParameters with both id field names.
 */
using System.Collections.Generic;
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.RequestTaken)]
	public class RequestTakenEvent : TrackEventRequest
	{
		[JsonName("sent_app_user_id")]
		public string SentAppUserId { get; private set; } // set from SetInviterIds

		public void SetInviterIds(string[] ids)
		{
			if (ids == null || ids.Length == 0)
			{
				SentAppUserId = string.Empty;
			}
			else
			{
				SentAppUserId = string.Join(",", ids);
			}
		}

		[JsonName("taken_app_user_id")]
		public string TakenAppUserId { get; set; }

		public override string DDnaEventName() => "inviteReceived";

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			gameEvent.AddParam("inviteType", "FACEBOOK");
			gameEvent.AddParam("isInviteAccepted", true);
			gameEvent.AddParam("senderID", SentAppUserId);
			gameEvent.AddParam("uniqueTracking", TakenAppUserId);

			AddAllParameters(gameEvent, new HashSet<string> { "takenappuserid", "sentappuserid" });
		}
	}
}
