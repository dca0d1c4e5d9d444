/*
 * Chat complaint statistics event holding a reason type. Its DeltaDNA parameters come only from
 * AddAllParameters, which is given a fixed set of lowercase player, resource and clan stat names.
 */
using System.Collections.Generic;
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.ChatComplaint)]
	public class ChatComplaintEvent : TrackEventRequest
	{
		public string ReasonType { get; set; }
		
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
