/*
 * Collects the player's base rate from shared logic, the tribute rate from the global map,
 * capacity and current amount from the player model, and the safe amount from shared logic.
 * ResourceTooltip then shows their sum and a breakdown when the tribute rate is above 0.
 */
using Elravan.Common;
using Rambo.Models;
using Rambo.Scenarios;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class PlayerResourceTooltipInitializer : ResourceTooltipInitializer
    {
        public PlayerResourceTooltipInitializer(IContainerDependent containerDependent, string resourceType) : base(containerDependent, resourceType)
        {
        }

        public override void Initialize(ResourceTooltip tooltip)
        {
            var dataCenter = Use<IDataCenter>();

            var playerModel = dataCenter.PlayerModel;
            var rateBase = Use<ISharedLogic>().Queries.GetPlayerResourceRate(ResourceType);
            var rateOther = dataCenter.GlobalMapModel.GetResTributeRate(ResourceType);
            var capacity = playerModel.GetCapacity(ResourceType);
            var current = playerModel.GetResource(ResourceType);
            var saved = Use<ISharedLogic>().Queries.GetPlayerSafeResources(ResourceType);

            tooltip.Init(ResourceType, rateBase, rateOther, current, capacity, saved);
        }
    }
}
