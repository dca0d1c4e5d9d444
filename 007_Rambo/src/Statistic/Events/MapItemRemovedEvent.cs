/*
 * Map item removal event whose DeltaDNA form keeps the base parameters, then adds ClientVersion as
 * clientVersion.
 */
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.MapItemRemoved)]
	public class MapItemRemovedEvent : TrackEventRequest
	{
		public string ReasonType {get;set;}
		public string ReasonSubType {get;set;}
		
		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			base.AddDDnaParams(gameEvent,logic);
			gameEvent.AddParam("clientVersion", ClientVersion);
		}
	}
}
