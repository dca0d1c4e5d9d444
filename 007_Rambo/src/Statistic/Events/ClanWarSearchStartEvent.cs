/*
 * Clan war search start event whose behaviour is inherited from BaseClanEvent.
 */
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.ClanWarSearchStart)]
	public class ClanWarSearchStartEvent : BaseClanEvent {}
}
