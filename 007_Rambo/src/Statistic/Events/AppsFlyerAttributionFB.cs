/*
 * Statistics event carrying a Facebook attribution source and campaign. The DeltaDNA form calls
 * AddAllParameters with source and compaign, then adds Source under acquisitionChannel and
 * afAttrMediaSource, and Compaign as afAttrCampaign.
 */
using System.Collections.Generic;
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.AppsFlyerAttributionFB)]
	public class AppsFlyerAttributionFB : TrackEventRequest
	{
		public string Source { get; set; }

		public string Compaign { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			AddAllParameters(gameEvent, new HashSet<string> { "source", "compaign" });
			
			gameEvent.AddParam("acquisitionChannel", Source);
			gameEvent.AddParam("afAttrMediaSource", Source);
			gameEvent.AddParam("afAttrCampaign", Compaign);
		}
	}
}
