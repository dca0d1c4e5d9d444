/*
 * Statistics event for a chat hide, with a reason type and subtype. Its DeltaDNA parameters come
 * only from AddAllParameters, given the same nineteen stat names as ChatComplaintEvent, from
 * userrating through clanlevel.
 */
using System.Collections.Generic;
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.ChatHide)]
	public class ChatHideEvent : TrackEventRequest
	{
		public string ReasonType { get; set; }

		public string ReasonSubType { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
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
				"ironamt",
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
