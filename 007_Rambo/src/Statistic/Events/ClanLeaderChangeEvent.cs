/*
 * Clan leader change event whose behaviour is inherited from BaseClanEvent.
 */
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.ClanLeaderChange)]
	public class ClanLeaderChangeEvent : BaseClanEvent {}
}
