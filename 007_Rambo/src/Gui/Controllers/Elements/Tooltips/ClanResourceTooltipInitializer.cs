/*
 * Fills a resource tooltip from clan data. An absent resource reads as 0, and passing -1 as both
 * rates and as saved hides those rows in ResourceTooltip.Init.
 */
using Elravan.Common;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class ClanResourceTooltipInitializer : ResourceTooltipInitializer
    {
        public ClanResourceTooltipInitializer(IContainerDependent containerDependent, string resourceType) : base(containerDependent, resourceType)
        {
        }

        public override void Initialize(ResourceTooltip tooltip)
        {
            int currentValue;
            Use<ISharedLogic>().Clan.resources.TryGetValue(ResourceType, out currentValue);
            var capacity = Use<IDataCenter>().ClanManager.GetResourceCapacity(ResourceType);
            tooltip.Init(ResourceType, -1, -1, currentValue, capacity, -1);
        }
    }
}
