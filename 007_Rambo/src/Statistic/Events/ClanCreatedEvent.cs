/*
 * Clan-created event that, when it fills a DeltaDNA game event, passes the base class's
 * AddAllParameters a set naming warscount and winscount.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.ClanCreated)]
    public class ClanCreatedEvent : BaseClanEvent
    {
        public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, ISharedLogic logic)
        {
            base.AddAllParameters(gameEvent, new HashSet<string>()
            {
                "warscount",
                "winscount",
            });
        }
    }
}
